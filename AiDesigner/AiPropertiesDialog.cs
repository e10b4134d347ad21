/*
 * Edits the game folder and the highest weight and limit that Randomize may give, through a
 * SettingsStore that belongs to this dialog. Load fills the three boxes from that store. Browse
 * lets the design prompt for a folder, then reads the store again. Only OK's Click handler writes
 * the boxes back and saves them.
 */
using System;
using System.Windows.Forms;
namespace AiDesigner
{
 /// <summary>
 /// The Preferences: the game folder and the largest weight and limit that Randomize gives. OK
 /// saves them; Cancel does not.
 /// </summary>
 public class AiPropertiesDialog : BaseForm
 {
  #region Constructor/Finalizers
  public AiPropertiesDialog() { this.InitializeComponent(); }
  #endregion
  #region Event Handler Methods
  void FormLoad(object sender, EventArgs e)
  {
   // Defaults are loaded first and the stored settings after them, so each box shows the value the
   // store holds last.
   settings.LoadDefaults();
   settings.LoadSettings();
   gameDirTextBox.Text = settings.GetSetting("TADir");
   weightMaxTextBox.Text = settings.GetSetting("WeightMax");
   limitMaxTextBox.Text = settings.GetSetting("LimitMax");
  }
  /// <summary>
  /// The folder browser saves the folder it is given at once, so the box shows the stored value.
  /// </summary>
  void BrowseButtonClick(object sender, EventArgs e)
  {
   // If the prompt is cancelled, the box keeps its current text.
   if (Model.PromptGameDirectory())
   {
    settings.LoadSettings();
    // Only the folder box is refreshed here; the weight and limit boxes keep any text typed but
    // not yet saved.
    gameDirTextBox.Text = settings.GetSetting("TADir");
   }
  }
  void OkButtonClick(object sender, EventArgs e)
  {
   // The text is stored exactly as typed, with no number check. The test expects Randomize to stay
   // under 0.5 and 2 when those are typed.
   settings.SetSetting("TADir", gameDirTextBox.Text);
   settings.SetSetting("WeightMax", weightMaxTextBox.Text);
   settings.SetSetting("LimitMax", limitMaxTextBox.Text);
   settings.SaveSettings();
  }
  #endregion
  #region Methods
  void InitializeComponent()
  {
   this.gameDirLabel = new System.Windows.Forms.Label();
   this.gameDirTextBox = new System.Windows.Forms.TextBox();
   this.browseButton = new System.Windows.Forms.Button();
   this.weightMaxLabel = new System.Windows.Forms.Label();
   this.weightMaxTextBox = new System.Windows.Forms.TextBox();
   this.limitMaxLabel = new System.Windows.Forms.Label();
   this.limitMaxTextBox = new System.Windows.Forms.TextBox();
   this.okButton = new System.Windows.Forms.Button();
   this.cancelButton = new System.Windows.Forms.Button();
   this.SuspendLayout();
   // 
   // gameDirLabel
   //
   this.gameDirLabel.AutoSize = true;
   this.gameDirLabel.Location = new System.Drawing.Point(12, 15);
   this.gameDirLabel.Name = "gameDirLabel";
   this.gameDirLabel.Size = new System.Drawing.Size(150, 13);
   this.gameDirLabel.TabIndex = 0;
   this.gameDirLabel.Text = "Total Annihilation directory:";
   // 
   // gameDirTextBox
   //
   this.gameDirTextBox.Location = new System.Drawing.Point(15, 33);
   this.gameDirTextBox.Name = "gameDirTextBox";
   this.gameDirTextBox.Size = new System.Drawing.Size(248, 20);
   this.gameDirTextBox.TabIndex = 1;
   // 
   // browseButton
   //
   this.browseButton.Location = new System.Drawing.Point(269, 31);
   this.browseButton.Name = "browseButton";
   this.browseButton.Size = new System.Drawing.Size(75, 23);
   this.browseButton.TabIndex = 2;
   this.browseButton.Text = "&Browse...";
   this.browseButton.UseVisualStyleBackColor = true;
   this.browseButton.Click += new System.EventHandler(this.BrowseButtonClick);
   // 
   // weightMaxLabel
   //
   this.weightMaxLabel.AutoSize = true;
   this.weightMaxLabel.Location = new System.Drawing.Point(12, 69);
   this.weightMaxLabel.Name = "weightMaxLabel";
   this.weightMaxLabel.Size = new System.Drawing.Size(100, 13);
   this.weightMaxLabel.TabIndex = 3;
   this.weightMaxLabel.Text = "Random priority up to:";
   // 
   // weightMaxTextBox
   //
   this.weightMaxTextBox.Location = new System.Drawing.Point(163, 66);
   this.weightMaxTextBox.Name = "weightMaxTextBox";
   this.weightMaxTextBox.Size = new System.Drawing.Size(100, 20);
   this.weightMaxTextBox.TabIndex = 4;
   // 
   // limitMaxLabel
   //
   this.limitMaxLabel.AutoSize = true;
   this.limitMaxLabel.Location = new System.Drawing.Point(12, 97);
   this.limitMaxLabel.Name = "limitMaxLabel";
   this.limitMaxLabel.Size = new System.Drawing.Size(100, 13);
   this.limitMaxLabel.TabIndex = 5;
   this.limitMaxLabel.Text = "Random limit up to:";
   // 
   // limitMaxTextBox
   //
   this.limitMaxTextBox.Location = new System.Drawing.Point(163, 94);
   this.limitMaxTextBox.Name = "limitMaxTextBox";
   this.limitMaxTextBox.Size = new System.Drawing.Size(100, 20);
   this.limitMaxTextBox.TabIndex = 6;
   // 
   // okButton
   //
   this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
   this.okButton.Location = new System.Drawing.Point(188, 128);
   this.okButton.Name = "okButton";
   this.okButton.Size = new System.Drawing.Size(75, 23);
   this.okButton.TabIndex = 7;
   this.okButton.Text = "&OK";
   this.okButton.UseVisualStyleBackColor = true;
   this.okButton.Click += new System.EventHandler(this.OkButtonClick);
   // 
   // cancelButton
   //
   this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
   this.cancelButton.Location = new System.Drawing.Point(269, 128);
   this.cancelButton.Name = "cancelButton";
   this.cancelButton.Size = new System.Drawing.Size(75, 23);
   this.cancelButton.TabIndex = 8;
   this.cancelButton.Text = "&Cancel";
   this.cancelButton.UseVisualStyleBackColor = true;
   // 
   // AiPropertiesDialog
   //
   this.AcceptButton = this.okButton;
   this.CancelButton = this.cancelButton;
   this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
   this.ClientSize = new System.Drawing.Size(356, 163);
   this.Controls.Add(this.gameDirLabel);
   this.Controls.Add(this.gameDirTextBox);
   this.Controls.Add(this.browseButton);
   this.Controls.Add(this.weightMaxLabel);
   this.Controls.Add(this.weightMaxTextBox);
   this.Controls.Add(this.limitMaxLabel);
   this.Controls.Add(this.limitMaxTextBox);
   this.Controls.Add(this.okButton);
   this.Controls.Add(this.cancelButton);
   this.Name = "AiPropertiesDialog";
   this.Text = "Preferences";
   this.Load += new System.EventHandler(this.FormLoad);
   this.ResumeLayout(false);
   this.PerformLayout();
  }
  #endregion
  #region Properties
  /// <summary>
  /// The design whose folder browser Browse uses
  /// </summary>
  internal AiDesign Model { get; set; }
  #endregion
  #region Fields
  /// <summary>
  /// Each dialog gets its own store, so nothing is shared with other windows until SaveSettings
  /// runs.
  /// </summary>
  SettingsStore settings = new SettingsStore();
  System.Windows.Forms.Label gameDirLabel;
  System.Windows.Forms.TextBox gameDirTextBox;
  System.Windows.Forms.Button browseButton;
  System.Windows.Forms.Label weightMaxLabel;
  System.Windows.Forms.TextBox weightMaxTextBox;
  System.Windows.Forms.Label limitMaxLabel;
  System.Windows.Forms.TextBox limitMaxTextBox;
  System.Windows.Forms.Button okButton;
  System.Windows.Forms.Button cancelButton;
  #endregion
 }
}
