/*
 * Lists and extracts the entries of one archive through a single HpiArchive reader. LoadArchive
 * subscribes to the reader's ArchiveEntryFound only while ReadArchiveEntries runs, and each event
 * adds one entry name to the list. Extract asks for a target file, starting from the entry's short
 * name, and reports failure when ExtractArchiveFile returns 0. ArchiveFileName must be set before
 * LoadArchive or Extract is used.
 */
using System;
using System.Text;
using System.Windows.Forms;
namespace AiDesigner
{
 /// <summary>
 /// Lists the files of the archive named by ArchiveFileName and extracts the selected one to a file
 /// the user picks.
 /// </summary>
 public class HpiManagerPanel : BasePanel
 {
  #region Constructor/Finalizers
  public HpiManagerPanel() { this.InitializeComponent(); }
  #endregion
  #region Event Handler Methods
  /// <summary>
  /// The archive raises one event for each file, with the file's name as the sender.
  /// </summary>
  void ArchiveEntryFound(object sender, EventArgs e)
  {
   // The sender is stored as is. ExtractButtonClick later casts it back to string.
   entryListBox.Items.Add(sender);
  }
  void EntrySelectionChanged(object sender, EventArgs e)
  {
   // Extract is enabled only while an entry is selected, so the cast below never sees null.
   extractButton.Enabled = (entryListBox.SelectedItem != null);
  }
  void ExtractButtonClick(object sender, EventArgs e)
  {
   string entry = (string)entryListBox.SelectedItem;
   SaveFileDialog sfd = new SaveFileDialog();
   sfd.Title = "Extract File";
   // The entry's name after its last folder, e.g. "armpw.fbi" for "units\armpw.fbi".
   sfd.FileName = entry.Substring(entry.LastIndexOf('\\') + 1);
   if (sfd.ShowDialog() == DialogResult.OK)
   {
    // A return of 0 means failure. The tests expect 0 both for a file that is no archive and for a
    // missing entry, and no output file in either case.
    if (archive.ExtractArchiveFile(this.ArchiveFileName, new StringBuilder(entry), new StringBuilder(sfd.FileName)) == 0)
    {
     MessageBox.Show(String.Format("{0} could not be extracted.", entry), "HPI Reader", MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }
   }
  }
  #endregion
  #region Methods
  /// <summary>
  /// Lists the archive's files; a file that is no archive lists nothing.
  /// </summary>
  internal void LoadArchive()
  {
   // Clearing first means a repeated load does not list entries twice.
   entryListBox.Items.Clear();
   archive.ArchiveEntryFound += new EventHandler(this.ArchiveEntryFound);
   archive.ReadArchiveEntries(this.ArchiveFileName);
   // Removing with a new delegate works because delegates compare by target and method. This stops
   // later reads by the shared reader from adding to the list.
   archive.ArchiveEntryFound -= new EventHandler(this.ArchiveEntryFound);
  }

  void InitializeComponent()
  {
   this.entryListBox = new System.Windows.Forms.ListBox();
   this.extractButton = new System.Windows.Forms.Button();
   this.closeButton = new System.Windows.Forms.Button();
   this.SuspendLayout();
   // 
   // entryListBox
   //
   this.entryListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
   this.entryListBox.Location = new System.Drawing.Point(11, 11);
   this.entryListBox.Name = "entryListBox";
   this.entryListBox.Size = new System.Drawing.Size(306, 290);
   this.entryListBox.TabIndex = 0;
   this.entryListBox.SelectedIndexChanged += new System.EventHandler(this.EntrySelectionChanged);
   // 
   // extractButton
   //
   this.extractButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
   this.extractButton.Enabled = false;
   this.extractButton.Location = new System.Drawing.Point(161, 309);
   this.extractButton.Name = "extractButton";
   this.extractButton.Size = new System.Drawing.Size(75, 23);
   this.extractButton.TabIndex = 1;
   this.extractButton.Text = "&Extract...";
   this.extractButton.UseVisualStyleBackColor = true;
   this.extractButton.Click += new System.EventHandler(this.ExtractButtonClick);
   // 
   // closeButton
   //
   this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
   this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
   this.closeButton.Location = new System.Drawing.Point(242, 309);
   this.closeButton.Name = "closeButton";
   this.closeButton.Size = new System.Drawing.Size(75, 23);
   this.closeButton.TabIndex = 2;
   this.closeButton.Text = "&Close";
   this.closeButton.UseVisualStyleBackColor = true;
   // 
   // HpiManagerPanel
   //
   this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
   this.Controls.Add(this.entryListBox);
   this.Controls.Add(this.extractButton);
   this.Controls.Add(this.closeButton);
   this.Name = "HpiManagerPanel";
   this.Size = new System.Drawing.Size(328, 343);
   this.Controls.SetChildIndex(this.closeButton, 0);
   this.Controls.SetChildIndex(this.extractButton, 0);
   this.Controls.SetChildIndex(this.entryListBox, 0);
   this.ResumeLayout(false);
  }
  #endregion
  #region Properties
  /// <summary>
  /// The archive to list
  /// </summary>
  public string ArchiveFileName { get; set; }
  #endregion
  #region Fields
  /// <summary>
  /// One reader serves both listing and extracting for the panel's whole life.
  /// </summary>
  HpiArchive archive = new HpiArchive();
  ListBox entryListBox;
  Button extractButton;
  Button closeButton;
  #endregion
 }
}
