/*
 * Dialog that shows a message in a read-only, scrolling text box beside an icon, with Abort and
 * Ignore buttons whose DialogResult values close it when shown modally, so the caller reads the
 * choice from the result.
 */
using System.Windows.Forms;
namespace AiDesigner
{
 public class ErrorForm : BaseForm
 {
  #region EXTERNAL METHOD CALLS
  #endregion
  #region Constructor/Finalizers

  public ErrorForm() { this.InitializeComponent(); }

  /// <summary>
  /// The text is set after InitializeComponent because the box exists only once that has run.
  /// </summary>
  public ErrorForm(string errorText)
  {
   this.InitializeComponent(); 
   this.errorTextBox.Text = errorText;
  }
  #endregion
  #region EVENT HANDLER METHODS
  void ErrorFormLoad(object sender, System.EventArgs e)
  {
  
  }
  void CancelButtonClick(object sender, System.EventArgs e)
  {
  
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
   this.cancelButton = new System.Windows.Forms.Button();
   this.ignoreButton = new System.Windows.Forms.Button();
   this.pictureBox1 = new System.Windows.Forms.PictureBox();
   this.errorTextBox = new System.Windows.Forms.TextBox();
   ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
   this.SuspendLayout();
   // 
   // cancelButton
   //
   this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Abort;
   this.cancelButton.Location = new System.Drawing.Point(188, 82);
   this.cancelButton.Name = "cancelButton";
   this.cancelButton.Size = new System.Drawing.Size(75, 23);
   this.cancelButton.TabIndex = 0;
   this.cancelButton.Text = "&Abort";
   this.cancelButton.UseVisualStyleBackColor = true;
   this.cancelButton.Click += new System.EventHandler(this.CancelButtonClick);
   // 
   // ignoreButton
   //
   this.ignoreButton.DialogResult = System.Windows.Forms.DialogResult.Ignore;
   this.ignoreButton.Location = new System.Drawing.Point(110, 82);
   this.ignoreButton.Name = "ignoreButton";
   this.ignoreButton.Size = new System.Drawing.Size(75, 23);
   this.ignoreButton.TabIndex = 1;
   this.ignoreButton.Text = "&Ignore";
   this.ignoreButton.UseVisualStyleBackColor = true;
   // 
   // pictureBox1
   //
   this.pictureBox1.BackgroundImage = global::AiDesigner.ImageResources.W95MBX01;
   this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
   this.pictureBox1.Location = new System.Drawing.Point(12, 12);
   this.pictureBox1.Name = "pictureBox1";
   this.pictureBox1.Size = new System.Drawing.Size(32, 32);
   this.pictureBox1.TabIndex = 2;
   this.pictureBox1.TabStop = false;
   // 
   // errorTextBox
   //
   this.errorTextBox.BackColor = System.Drawing.Color.Beige;
   this.errorTextBox.Location = new System.Drawing.Point(62, 12);
   this.errorTextBox.Multiline = true;
   this.errorTextBox.Name = "errorTextBox";
   this.errorTextBox.ReadOnly = true;
   this.errorTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
   this.errorTextBox.Size = new System.Drawing.Size(201, 64);
   this.errorTextBox.TabIndex = 3;
   // 
   // ErrorForm
   //
   this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
   this.ClientSize = new System.Drawing.Size(275, 117);
   this.Controls.Add(this.errorTextBox);
   this.Controls.Add(this.pictureBox1);
   this.Controls.Add(this.ignoreButton);
   this.Controls.Add(this.cancelButton);
   this.Name = "ErrorForm";
   this.Text = "Error";
   this.Load += new System.EventHandler(this.ErrorFormLoad);
   ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
   this.ResumeLayout(false);
   this.PerformLayout();
  }
  #endregion
  #region Fields
  System.ComponentModel.IContainer components;
  System.Windows.Forms.Button cancelButton;
  System.Windows.Forms.Button ignoreButton;
  System.Windows.Forms.PictureBox pictureBox1;
  System.Windows.Forms.TextBox errorTextBox;
  #endregion
 }
}
