/*
 * Window for play-testing the current AI. The constructor keeps the controller and its model; on
 * Load the window titles itself after the model's current AI, hands the model and controller to
 * the docked play-test panel, and asks it to list maps.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
namespace AiDesigner
{
 public class PlayTestDialog : BaseForm
 {
  #region EXTERNAL METHOD CALLS
  #endregion
  #region Constructor/Finalizers
  #region Public
  public PlayTestDialog(DesignerController viewController)
  {
   this.viewController = viewController;
   // Taken before InitializeComponent, so the model is set by the time Load runs; a null
   // controller throws here.
   this.Model = viewController.Model;
   this.InitializeComponent();
  }

  #endregion
  #endregion
  #region Event Handler Methods
  void FormLoad(object sender, EventArgs e)
  {
   this.Text = String.Format("Play Test - {0}", Model.CurrentAi.Name);
   playTestAiWindow.Model = Model;
   playTestAiWindow.Controller = viewController;
   playTestAiWindow.PopulateMaps();
  }
  #endregion
  #region Methods
  protected override void Dispose(bool disposing)
  {
   if (disposing && components != null) { components.Dispose(); }
   base.Dispose(disposing);
  }

  void InitializeComponent()
  {
   this.playTestAiWindow = new AiDesigner.AiPlayTestPanel();
   this.SuspendLayout();
   // 
   // playTestAiWindow
   //
   this.playTestAiWindow.Dock = System.Windows.Forms.DockStyle.Fill;
   this.playTestAiWindow.Location = new System.Drawing.Point(0, 0);
   this.playTestAiWindow.Name = "playTestAiWindow";
   this.playTestAiWindow.Size = new System.Drawing.Size(321, 308);
   this.playTestAiWindow.TabIndex = 1;
   // 
   // PlayTestForm
   //
   this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
   this.ClientSize = new System.Drawing.Size(321, 308);
   this.Controls.Add(this.playTestAiWindow);
   this.Name = "PlayTestForm";
   this.Text = "Play Test";
   this.Load += new System.EventHandler(this.FormLoad);
   this.ResumeLayout(false);
  }
  #endregion
  #region Fields
  AiDesign Model = new AiDesign();
  System.ComponentModel.IContainer components;
  private AiDesigner.AiPlayTestPanel playTestAiWindow;
  DesignerController viewController = new DesignerController();
  #endregion
 }
}
