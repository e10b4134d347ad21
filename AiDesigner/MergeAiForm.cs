using System;
using System.Windows.Forms;
namespace AiDesigner
{
 /// <summary>
 /// Hosts MergeAiDialog for the design being merged into.
 /// </summary>
 public class MergeAiForm : BaseForm
 {
  #region Constructor/Finalizers
  public MergeAiForm(AiDesign model)
  {
   this.InitializeComponent();
   // The panel reads the design when it loads, so it is handed over before the form is shown.
   this.mergeAiWindow.Model = model;
  }
  #endregion
  #region Methods
  void InitializeComponent()
  {
   this.mergeAiWindow = new AiDesigner.MergeAiDialog();
   this.SuspendLayout();
   // 
   // mergeAiWindow
   //
   this.mergeAiWindow.Dock = System.Windows.Forms.DockStyle.Fill;
   this.mergeAiWindow.Location = new System.Drawing.Point(0, 0);
   this.mergeAiWindow.Name = "mergeAiWindow";
   this.mergeAiWindow.Size = new System.Drawing.Size(607, 402);
   this.mergeAiWindow.TabIndex = 0;
   // 
   // MergeAiForm
   //
   this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
   this.ClientSize = new System.Drawing.Size(607, 402);
   this.Controls.Add(this.mergeAiWindow);
   this.Name = "MergeAiForm";
   this.Text = "Merge AI Design";
   this.ResumeLayout(false);
  }
  #endregion
  #region Fields
  private AiDesigner.MergeAiDialog mergeAiWindow;
  #endregion
 }
}
