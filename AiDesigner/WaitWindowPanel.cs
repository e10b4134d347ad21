/*
 * Progress panel with a status label, a progress bar and a Cancel button. Callers drive the bar
 * and label through the Progress and Status properties, and the button's Cancel result closes a
 * modal dialog that hosts the panel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace AiDesigner
{
 public class WaitWindowPanel : BasePanel
 {
  #region EXTERNAL METHOD CALLS
  #endregion
  #region Constructor/Finalizers
  public WaitWindowPanel() { this.InitializeComponent(); }
  #endregion
  #region Event Handler Methods
  #endregion
  #region Methods
  protected override void Dispose(bool disposing)
  {
   if (disposing && (components != null)) { components.Dispose(); }
   base.Dispose(disposing);
  }

  void InitializeComponent()
  {
   this.components = new System.ComponentModel.Container();
   this.toolTip = new System.Windows.Forms.ToolTip(components);
   this.progressBar = new System.Windows.Forms.ProgressBar();
   this.cancelButton = new System.Windows.Forms.Button();
   this.statusLabel = new System.Windows.Forms.Label();
   this.SuspendLayout();
   // 
   // toolTip
   //
   this.toolTip.AutomaticDelay = 1;
   this.toolTip.AutoPopDelay = 5000;
   this.toolTip.InitialDelay = 1;
   this.toolTip.ReshowDelay = 0;
   // 
   // progressBar
   //
   this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
   this.progressBar.Location = new System.Drawing.Point(12, 67);
   this.progressBar.Name = "progressBar";
   this.progressBar.Size = new System.Drawing.Size(244, 23);
   this.progressBar.TabIndex = 1;
   // 
   // cancelButton
   //
   this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
   this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
   this.cancelButton.Location = new System.Drawing.Point(262, 67);
   this.cancelButton.Name = "cancelButton";
   this.cancelButton.Size = new System.Drawing.Size(75, 23);
   this.cancelButton.TabIndex = 2;
   this.cancelButton.Text = "&Cancel";
   this.cancelButton.UseVisualStyleBackColor = true;
   // 
   // statusLabel
   //
   this.statusLabel.AutoEllipsis = true;
   this.statusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
   this.statusLabel.Location = new System.Drawing.Point(8, 23);
   this.statusLabel.Name = "statusLabel";
   this.statusLabel.Size = new System.Drawing.Size(248, 25);
   this.statusLabel.TabIndex = 0;
   this.statusLabel.Text = "Loading...";
   // 
   // WaitWindowPanel
   //
   this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
   this.Controls.Add(this.statusLabel);
   this.Controls.Add(this.cancelButton);
   this.Controls.Add(this.progressBar);
   this.Name = "WaitWindowPanel";
   this.Size = new System.Drawing.Size(345, 115);
   this.Controls.SetChildIndex(this.progressBar, 0);
   this.Controls.SetChildIndex(this.cancelButton, 0);
   this.Controls.SetChildIndex(this.statusLabel, 0);
   this.ResumeLayout(false);
  }
  #endregion
  #region Properties
  public ProgressBar Progress { get { return this.progressBar; } }
  public Label Status { get { return this.statusLabel; } }
  #endregion
  #region Fields
  IContainer components;
  ToolTip toolTip;
  ProgressBar progressBar;
  Button cancelButton;
  Label statusLabel;
  #endregion
 }
}
