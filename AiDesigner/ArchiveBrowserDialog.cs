/*
 * Window hosting an archive panel that fills it. OpenArchive sets the panel's archive path and the
 * window title, and the Load event then tells the panel to load, so OpenArchive must be called
 * before the window is shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
namespace AiDesigner
{
 public class ArchiveBrowserDialog : BaseForm
 {
  #region EXTERNAL METHOD CALLS
  #endregion
  #region Constructor/Finalizers
  #region Public
  public ArchiveBrowserDialog()
  {
   this.InitializeComponent();
  }
  #endregion
  #endregion
  #region Event Handler Methods
  void HpiManagerWindowLoad(object sender, EventArgs e)
  {
   hpiManagerWindowPanel.LoadArchive();
  }
  #endregion
  #region Methods
  internal void OpenArchive(string hpiFileName)
  {
   hpiManagerWindowPanel.ArchiveFileName = hpiFileName;
   // The greedy directory prefix leaves the last segment: "C:\games\data.hpi" gives "data.hpi", a
   // path with no backslash gives itself, and an empty path leaves the title ending in "- ".
   string rePattern = @"^((?:[^\\]+\\)+)*(?<file>.+)";
   string file = String.Empty;
   Match match = Regex.Match(hpiFileName, rePattern);
   if (match.Groups["file"].Value.Trim().Length > 0)
   { file = match.Groups["file"].ToString(); }
   this.Text = String.Format("HPI Reader - {0}", file);

  }
  protected override void Dispose(bool disposing)
  {
   if (disposing && components != null) { components.Dispose(); }
   base.Dispose(disposing);
  }

  void InitializeComponent()
  {
   this.hpiManagerWindowPanel = new AiDesigner.HpiManagerPanel();
   this.SuspendLayout();
   // 
   // hpiManagerWindowPanel
   //
   this.hpiManagerWindowPanel.ArchiveFileName = "";
   this.hpiManagerWindowPanel.Dock = System.Windows.Forms.DockStyle.Fill;
   this.hpiManagerWindowPanel.Location = new System.Drawing.Point(0, 0);
   this.hpiManagerWindowPanel.Name = "hpiManagerWindowPanel";
   this.hpiManagerWindowPanel.Size = new System.Drawing.Size(328, 343);
   this.hpiManagerWindowPanel.TabIndex = 0;
   // 
   // HpiManagerForm
   //
   this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
   this.ClientSize = new System.Drawing.Size(328, 343);
   this.Controls.Add(this.hpiManagerWindowPanel);
   this.Name = "HpiManagerForm";
   this.Text = "HPI Reader";
   this.Load += new System.EventHandler(this.HpiManagerWindowLoad);
   this.ResumeLayout(false);
  }
  #endregion
  #region Fields
  System.ComponentModel.IContainer components;
  private HpiManagerPanel hpiManagerWindowPanel;
  #endregion
  #region Event Handlers
  #endregion
 }
}
