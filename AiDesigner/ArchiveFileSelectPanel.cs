/*
 * Lists .txt scripts as FileInfo items and hands the chosen one's full path back through FileName.
 * The folder is CurrentDirectory, or the extracted-scripts folder under ApplicationData when that
 * is empty. The OK button is enabled only while an item is selected, so OK always has a FileInfo
 * to read.
 */
using System;
using System.IO;
using System.Windows.Forms;
namespace AiDesigner
{
 /// <summary>
 /// Lists the AI scripts that HpiArchive.ExtractAiScripts has put in %APPDATA%\SAID2\Ai, or those
 /// in CurrentDirectory when it is set. OK sets FileName to the chosen script's full path; Cancel
 /// leaves it null.
 /// </summary>
 public class ArchiveFileSelectPanel : BasePanel
 {
  #region Constructor/Finalizers
  public ArchiveFileSelectPanel() { this.InitializeComponent(); }
  #endregion
  #region Event Handler Methods
  void PanelLoad(object sender, EventArgs e)
  {
   string folder = this.CurrentDirectory;
   if (String.IsNullOrEmpty(folder))
   {
    // An example folder is "...\AppData\Roaming\SAID2\Ai". This is built from the user's
    // ApplicationData folder.
    folder = String.Format("{0}\\SAID2\\Ai", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
   }
   // A folder that does not exist leaves the list empty, and OK stays disabled.
   if (Directory.Exists(folder))
   {
    foreach (string script in Directory.GetFiles(folder, "*.txt"))
    {
     // DisplayMember is "Name", so an item for "...\Rush.txt" shows as "Rush.txt".
     scriptListBox.Items.Add(new FileInfo(script));
    }
   }
  }
  void ScriptSelectionChanged(object sender, EventArgs e)
  {
   // This keeps the cast in OkButtonClick from meeting a null selection.
   okButton.Enabled = (scriptListBox.SelectedItem != null);
  }
  /// <summary>
  /// okButton carries DialogResult.OK, so the hosting form closes with OK.
  /// </summary>
  void OkButtonClick(object sender, EventArgs e)
  {
   // FullName gives the absolute path, which the caller passes straight to LoadFromFile.
   this.FileName = ((FileInfo)scriptListBox.SelectedItem).FullName;
  }
  #endregion
  #region Methods
  void InitializeComponent()
  {
   this.scriptLabel = new System.Windows.Forms.Label();
   this.scriptListBox = new System.Windows.Forms.ListBox();
   this.okButton = new System.Windows.Forms.Button();
   this.cancelButton = new System.Windows.Forms.Button();
   this.SuspendLayout();
   // 
   // scriptLabel
   //
   this.scriptLabel.AutoSize = true;
   this.scriptLabel.Location = new System.Drawing.Point(8, 9);
   this.scriptLabel.Name = "scriptLabel";
   this.scriptLabel.Size = new System.Drawing.Size(150, 13);
   this.scriptLabel.TabIndex = 0;
   this.scriptLabel.Text = "Select the AI design to open:";
   // 
   // scriptListBox
   //
   this.scriptListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
   this.scriptListBox.DisplayMember = "Name";
   this.scriptListBox.Location = new System.Drawing.Point(11, 28);
   this.scriptListBox.Name = "scriptListBox";
   this.scriptListBox.Size = new System.Drawing.Size(262, 186);
   this.scriptListBox.TabIndex = 1;
   this.scriptListBox.SelectedIndexChanged += new System.EventHandler(this.ScriptSelectionChanged);
   // 
   // okButton
   //
   this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
   this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
   this.okButton.Enabled = false;
   this.okButton.Location = new System.Drawing.Point(117, 228);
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
   this.cancelButton.Location = new System.Drawing.Point(198, 228);
   this.cancelButton.Name = "cancelButton";
   this.cancelButton.Size = new System.Drawing.Size(75, 23);
   this.cancelButton.TabIndex = 3;
   this.cancelButton.Text = "&Cancel";
   this.cancelButton.UseVisualStyleBackColor = true;
   // 
   // ArchiveFileSelectPanel
   //
   this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
   this.Controls.Add(this.scriptLabel);
   this.Controls.Add(this.scriptListBox);
   this.Controls.Add(this.okButton);
   this.Controls.Add(this.cancelButton);
   this.Name = "ArchiveFileSelectPanel";
   this.Size = new System.Drawing.Size(284, 262);
   this.Load += new System.EventHandler(this.PanelLoad);
   this.Controls.SetChildIndex(this.cancelButton, 0);
   this.Controls.SetChildIndex(this.okButton, 0);
   this.Controls.SetChildIndex(this.scriptListBox, 0);
   this.Controls.SetChildIndex(this.scriptLabel, 0);
   this.ResumeLayout(false);
   this.PerformLayout();
  }
  #endregion
  #region Properties
  /// <summary>
  /// The folder to list; empty for the extracted scripts' folder.
  /// </summary>
  public string CurrentDirectory { get; set; }
  /// <summary>
  /// The chosen script's full path, null until OK is clicked.
  /// </summary>
  public string FileName { get; set; }
  #endregion
  #region Fields
  Label scriptLabel;
  ListBox scriptListBox;
  Button okButton;
  Button cancelButton;
  #endregion
 }
}
