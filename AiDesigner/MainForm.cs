/*
 * Builds the main window around one DesignerController. The constructor wires the unit panel and
 * the status label to the design, then fills the File and Filter menus with items that each call
 * one controller command. When the window is shown, the game-folder check runs on the window's
 * thread. Loading then runs on a background thread while the window stays disabled. The status
 * label shows the unit count once the design reports its data loaded.
 */
using System;
using System.Threading;
using System.Windows.Forms;
namespace AiDesigner
{
 /// <summary>
 /// The main window: the unit cards of the design, a menu of the controller's commands and a filter
 /// menu. Once shown it asks for the game folder if none is stored and loads the game's data.
 /// </summary>
 public class MainForm : Form
 {
  #region Constructor/Finalizers
  public MainForm(AiDesign design)
  {
   // Controls must exist before the unit panel's Model is set below.
   this.InitializeComponent();
   this.controller = new DesignerController(design);
   this.controller.SetOwnerForm(this);
   // Setting Model subscribes the panel to the design's DataLoaded and PropertyChanged events. The
   // panel therefore builds its cards when startup finishes and again on each filter command.
   this.unitPanel.Model = design;
   design.AddDataLoaded(this.DataLoaded);

   ToolStripMenuItem menu = this.AddMenu("&File");
   this.AddItem(menu, "&New AI Design...", this.controller.NewAiDesign);
   // OpenDesign returns a DialogResult, so it is wrapped in an anonymous method to fit
   // MethodInvoker.
   this.AddItem(menu, "&Open...", delegate { this.controller.OpenDesign(); });
   this.AddItem(menu, "&Save...", this.controller.SaveDesign);
   this.AddItem(menu, "&Merge...", this.controller.MergeAiDesign);
   menu.DropDownItems.Add(new ToolStripSeparator());
   this.AddItem(menu, "AI &Name...", this.controller.SetAiName);
   this.AddItem(menu, "&View as Text", this.controller.OpenTempDesign);
   this.AddItem(menu, "&Randomize...", this.controller.RandomizeWeights);
   this.AddItem(menu, "&Play Test...", this.controller.ShowPlayTest);
   menu.DropDownItems.Add(new ToolStripSeparator());
   this.AddItem(menu, "Open &Archive...", this.controller.OpenArchive);
   this.AddItem(menu, "Pr&operties...", this.controller.OpenAiProperties);
   this.AddItem(menu, "&Help", this.controller.OpenHelp);
   this.AddItem(menu, "&Donate", this.controller.OpenDonatePage);
   menu.DropDownItems.Add(new ToolStripSeparator());
   this.AddItem(menu, "E&xit", this.Close);

   menu = this.AddMenu("F&ilter");
   // The side items (Arm, Core, All Sides) and the class items below form two filters that
   // combine. For example, Arm then Vehicles shows ARMFLASH alone in the tests.
   this.AddItem(menu, "Arm", this.controller.SelectArm);
   this.AddItem(menu, "Core", this.controller.SelectCore);
   this.AddItem(menu, "All Sides", this.controller.SelectAllFactions);
   menu.DropDownItems.Add(new ToolStripSeparator());
   this.AddItem(menu, "All", this.controller.SelectAllClasses);
   this.AddItem(menu, "Changed", this.controller.SelectChangedClass);
   this.AddItem(menu, "Aircraft", this.controller.SelectVtol);
   this.AddItem(menu, "Commanders", this.controller.SelectCommanders);
   this.AddItem(menu, "Defenses", this.controller.SelectFortifications);
   this.AddItem(menu, "Kbots", this.controller.SelectKbots);
   this.AddItem(menu, "Navy", this.controller.SelectShipsWater);
   this.AddItem(menu, "Plants", this.controller.SelectPlants);
   this.AddItem(menu, "Resources", this.controller.SelectEnergyMetal);
   this.AddItem(menu, "Special", this.controller.SelectSpecial);
   this.AddItem(menu, "Vehicles", this.controller.SelectTanks);
   this.AddItem(menu, "Workers", this.controller.SelectConstructors);
  }
  #endregion
  #region Event Handler Methods
  /// <summary>
  /// The splash is queued on this window's thread while the game's data loads on another; the
  /// window stays disabled until RunStartup enables it again.
  /// </summary>
  protected override void OnShown(EventArgs e)
  {
   base.OnShown(e);
   // The check runs before the window is disabled and before loading starts, so loading uses
   // whatever folder the check leaves stored.
   this.controller.CheckTaDirectory();
   this.Enabled = false;
   Thread loader = new Thread(this.controller.RunStartup);
   // As a background thread, the loader does not keep the process alive if the window is closed
   // while data is still loading.
   loader.IsBackground = true;
   loader.Start();
  }
  /// <summary>
  /// Raised on the loading thread.
  /// </summary>
  void DataLoaded(object sender, EventArgs e)
  {
   // BeginInvoke queues the label update without blocking the loader. The label is touched only on
   // the window's thread.
   this.BeginInvoke(new MethodInvoker(delegate
   {
    this.statusLabel.Text = String.Format("{0} units", this.controller.GetUnitCount());
   }));
  }
  #endregion
  #region Methods
  ToolStripMenuItem AddMenu(string text)
  {
   ToolStripMenuItem menu = new ToolStripMenuItem(text);
   this.mainMenu.Items.Add(menu);
   return menu;
  }
  /// <summary>
  /// Items are appended in call order. The click handler ignores sender and arguments and just runs
  /// the command.
  /// </summary>
  void AddItem(ToolStripMenuItem menu, string text, MethodInvoker command)
  {
   ToolStripMenuItem item = new ToolStripMenuItem(text);
   item.Click += delegate { command(); };
   menu.DropDownItems.Add(item);
  }

  /// <summary>
  /// unitPanel is added before the status strip and the menu. With Fill docking, it takes the space
  /// those two leave once they are docked.
  /// </summary>
  void InitializeComponent()
  {
   this.mainMenu = new System.Windows.Forms.MenuStrip();
   this.statusStrip = new System.Windows.Forms.StatusStrip();
   this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
   this.unitPanel = new AiDesigner.UnitPanel();
   this.SuspendLayout();
   // 
   // mainMenu
   //
   this.mainMenu.Location = new System.Drawing.Point(0, 0);
   this.mainMenu.Name = "mainMenu";
   this.mainMenu.TabIndex = 0;
   // 
   // statusStrip
   //
   this.statusStrip.Items.Add(this.statusLabel);
   this.statusStrip.Name = "statusStrip";
   this.statusStrip.TabIndex = 2;
   this.statusLabel.Name = "statusLabel";
   this.statusLabel.Text = "Loading...";
   // 
   // unitPanel
   //
   this.unitPanel.Dock = System.Windows.Forms.DockStyle.Fill;
   this.unitPanel.Name = "unitPanel";
   this.unitPanel.TabIndex = 1;
   // 
   // MainForm
   //
   this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
   this.ClientSize = new System.Drawing.Size(820, 560);
   this.Controls.Add(this.unitPanel);
   this.Controls.Add(this.statusStrip);
   this.Controls.Add(this.mainMenu);
   this.MainMenuStrip = this.mainMenu;
   this.Name = "MainForm";
   this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
   this.Text = "AI Designer";
   this.ResumeLayout(false);
   this.PerformLayout();
  }
  #endregion
  #region Fields
  /// <summary>
  /// Shared by every menu item and by OnShown; it is given this form as its owner.
  /// </summary>
  DesignerController controller;
  MenuStrip mainMenu;
  StatusStrip statusStrip;
  ToolStripStatusLabel statusLabel;
  UnitPanel unitPanel;
  #endregion
 }
}
