/*
 * Panel that edits the AI name and author kept in a SettingsStore. Load fills the two boxes from
 * the stored settings, and OK writes both back and saves them before the base refresh runs.
 * GetDisplayName builds a title from the name box.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
namespace AiDesigner
{
 public class NewAiWindowPanel : BasePanel
 {
  #region EXTERNAL METHOD CALLS
  #endregion
  #region Constructor/Finalizers
  #region Public
  public NewAiWindowPanel() { this.InitializeComponent(); }
  #endregion
  #endregion
  #region Event Handler Methods
  void FormLoad(object sender, EventArgs e)
  {
   // Skipped in the designer, so the settings are not read while the panel is laid out there.
   if (!this.DesignMode)
   {
    settings.LoadDefaults();
    settings.LoadSettings();
    aiNameTextBox.Text = settings.GetSetting("AI Name");
    authorTextBox.Text = settings.GetSetting("Author");
   }
  }
  void OkButtonClick(object sender, EventArgs e)
  {
   this.OnPanelRefresh();
  }
  #endregion
  #region Methods
  #region Public Methods

  public String GetDisplayName()
  {
   // Appends " AI" without checking for an existing suffix, so "Tank " gives "Tank AI".
   return String.Format("{0} AI", aiNameTextBox.Text.Trim());
  }
  public override void OnPanelRefresh()
  {
   settings.SetSetting("Author", authorTextBox.Text);
   settings.SetSetting("AI Name", aiNameTextBox.Text);
   settings.SaveSettings();
   base.OnPanelRefresh();
  }
   
  protected override void Dispose(bool disposing)
  {
   if (disposing && components != null) { components.Dispose(); }
   base.Dispose(disposing);
  }

  void InitializeComponent()
  {
   this.aiNameTextBox = new System.Windows.Forms.TextBox();
   this.authorTextBox = new System.Windows.Forms.TextBox();
   this.authorLabel = new System.Windows.Forms.Label();
   this.aiNameLabel = new System.Windows.Forms.Label();
   this.okButton = new System.Windows.Forms.Button();
   this.cancelButton = new System.Windows.Forms.Button();
   this.SuspendLayout();
   // 
   // aiNameTextBox
   //
   this.aiNameTextBox.Location = new System.Drawing.Point(102, 16);
   this.aiNameTextBox.Name = "aiNameTextBox";
   this.aiNameTextBox.Size = new System.Drawing.Size(161, 20);
   this.aiNameTextBox.TabIndex = 0;
   // 
   // authorTextBox
   //
   this.authorTextBox.Location = new System.Drawing.Point(102, 48);
   this.authorTextBox.Name = "authorTextBox";
   this.authorTextBox.Size = new System.Drawing.Size(161, 20);
   this.authorTextBox.TabIndex = 1;
   // 
   // authorLabel
   //
   this.authorLabel.AutoSize = true;
   this.authorLabel.Location = new System.Drawing.Point(31, 51);
   this.authorLabel.Name = "label2";
   this.authorLabel.Size = new System.Drawing.Size(41, 13);
   this.authorLabel.TabIndex = 1;
   this.authorLabel.Text = "Author:";
   // 
   // aiNameLabel
   //
   this.aiNameLabel.AutoSize = true;
   this.aiNameLabel.Location = new System.Drawing.Point(12, 19);
   this.aiNameLabel.Name = "label1";
   this.aiNameLabel.Size = new System.Drawing.Size(57, 13);
   this.aiNameLabel.TabIndex = 0;
   this.aiNameLabel.Text = "A.I. Name:";
   // 
   // okButton
   //
   this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
   this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
   this.okButton.Location = new System.Drawing.Point(102, 74);
   this.okButton.Name = "okButton";
   this.okButton.Size = new System.Drawing.Size(75, 23);
   this.okButton.TabIndex = 2;
   this.okButton.Text = "&OK";
   this.okButton.UseVisualStyleBackColor = true;
   this.okButton.Click += new System.EventHandler(this.OkButtonClick);
   // 
   // cancelButton
   //
   this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
   this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
   this.cancelButton.Location = new System.Drawing.Point(188, 74);
   this.cancelButton.Name = "cancelButton";
   this.cancelButton.Size = new System.Drawing.Size(75, 23);
   this.cancelButton.TabIndex = 3;
   this.cancelButton.Text = "&Cancel";
   this.cancelButton.UseVisualStyleBackColor = true;
   // 
   // NewAiWindowPanel
   //
   this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
   this.Controls.Add(this.okButton);
   this.Controls.Add(this.cancelButton);
   this.Controls.Add(this.authorTextBox);
   this.Controls.Add(this.aiNameLabel);
   this.Controls.Add(this.authorLabel);
   this.Controls.Add(this.aiNameTextBox);
   this.Name = "NewAiWindowPanel";
   this.Size = new System.Drawing.Size(274, 112);
   this.Load += new System.EventHandler(this.FormLoad);
   this.Controls.SetChildIndex(this.aiNameTextBox, 0);
   this.Controls.SetChildIndex(this.authorLabel, 0);
   this.Controls.SetChildIndex(this.aiNameLabel, 0);
   this.Controls.SetChildIndex(this.authorTextBox, 0);
   this.Controls.SetChildIndex(this.cancelButton, 0);
   this.Controls.SetChildIndex(this.okButton, 0);
   this.ResumeLayout(false);
   this.PerformLayout();
  }
  #endregion
  #endregion
  #region Fields
  SettingsStore settings = new SettingsStore();
  System.ComponentModel.IContainer components;
  System.Windows.Forms.TextBox aiNameTextBox;
  System.Windows.Forms.TextBox authorTextBox;
  System.Windows.Forms.Label authorLabel;
  System.Windows.Forms.Label aiNameLabel;
  System.Windows.Forms.Button okButton;
  System.Windows.Forms.Button cancelButton;
  #endregion
 }
}
