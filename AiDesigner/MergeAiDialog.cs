/*
 * Shows twenty checkable side-and-class groups and merges the merge design's weights and limits
 * into the current design's matching units. Checking a group previews, as 64-pixel pictures, the
 * current design's units that group would change. Pressing OK applies every checked group at once.
 * Both steps read Model.CurrentAi and Model.MergeAi and look up each current unit's key in the
 * merge design, so Model must be assigned before the panel loads.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System;

namespace AiDesigner
{
  public class MergeAiDialog : BasePanel
  {
    /// <summary>
    /// Owns the image list, so disposing this container in Dispose releases it as well.
    /// </summary>
    private IContainer components;
    private ImageList smallIconsImageList;
    private Button cancelButton;
    private Button okButton;
    private Label label1;
    private ListView mainListView;
    private Label label2;
    private FlowLayoutPanel mainFlowLayout;
    private bool LastChecked = false;
    
    /// <summary>
    /// Must be set before Load runs, because Load's first preview already walks both designs.
    /// </summary>
    internal AiDesign Model
    {
      get { return m_Model; }
      set { m_Model = value; }
    }
    private AiDesign m_Model = new AiDesign();
    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }
    /// <summary>
    /// The list view shows its items as a plain list with checkboxes. ItemChecked drives the
    /// preview and SelectedIndexChanged drives the OK button.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.smallIconsImageList = new System.Windows.Forms.ImageList(this.components);
      this.okButton = new System.Windows.Forms.Button();
      this.cancelButton = new System.Windows.Forms.Button();
      this.label1 = new System.Windows.Forms.Label();
      this.mainListView = new System.Windows.Forms.ListView();
      this.label2 = new System.Windows.Forms.Label();
      this.mainFlowLayout = new System.Windows.Forms.FlowLayoutPanel();
      this.SuspendLayout();
      // 
      // smallIconsImageList
      // 
      this.smallIconsImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
      this.smallIconsImageList.ImageSize = new System.Drawing.Size(16, 16);
      this.smallIconsImageList.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // okButton
      // 
      this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.okButton.Location = new System.Drawing.Point(438, 372);
      this.okButton.Name = "okButton";
      this.okButton.Size = new System.Drawing.Size(75, 23);
      this.okButton.TabIndex = 4;
      this.okButton.Text = "&OK";
      this.okButton.UseVisualStyleBackColor = true;
      this.okButton.Click += new System.EventHandler(this.OkButton_Click);
      // 
      // cancelButton
      // 
      this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancelButton.Location = new System.Drawing.Point(524, 372);
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.Size = new System.Drawing.Size(75, 23);
      this.cancelButton.TabIndex = 5;
      this.cancelButton.Text = "&Cancel";
      this.cancelButton.UseVisualStyleBackColor = true;
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(8, 9);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(247, 20);
      this.label1.TabIndex = 0;
      this.label1.Text = "Select the units to merge into the current AI design";
      // 
      // mainListView
      // 
      this.mainListView.CheckBoxes = true;
      this.mainListView.FullRowSelect = true;
      this.mainListView.ImeMode = System.Windows.Forms.ImeMode.On;
      this.mainListView.Location = new System.Drawing.Point(11, 32);
      this.mainListView.Name = "mainListView";
      this.mainListView.Size = new System.Drawing.Size(588, 93);
      this.mainListView.TabIndex = 1;
      this.mainListView.UseCompatibleStateImageBehavior = false;
      this.mainListView.View = System.Windows.Forms.View.List;
      this.mainListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.MainListView_ItemChecked);
      this.mainListView.SelectedIndexChanged += new System.EventHandler(this.MainListView_SelectedIndexChanged);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(13, 128);
      this.label2.Name = "affectedLabel";
      this.label2.Size = new System.Drawing.Size(115, 13);
      this.label2.TabIndex = 2;
      this.label2.Text = "Affected Units Preview";
      // 
      // mainFlowLayout
      // 
      this.mainFlowLayout.AutoScroll = true;
      this.mainFlowLayout.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.mainFlowLayout.Location = new System.Drawing.Point(16, 145);
      this.mainFlowLayout.Name = "mainFlowLayout";
      this.mainFlowLayout.Size = new System.Drawing.Size(583, 221);
      this.mainFlowLayout.TabIndex = 3;
      // 
      // MergeAiDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.mainFlowLayout);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.mainListView);
      this.Controls.Add(this.okButton);
      this.Controls.Add(this.cancelButton);
      this.Controls.Add(this.label1);
      this.Name = "MergeAiWindowPanel";
      this.Size = new System.Drawing.Size(607, 402);
      this.Load += new System.EventHandler(this.MergeAiDialog_Load);
      this.Controls.SetChildIndex(this.label1, 0);
      this.Controls.SetChildIndex(this.cancelButton, 0);
      this.Controls.SetChildIndex(this.okButton, 0);
      this.Controls.SetChildIndex(this.mainListView, 0);
      this.Controls.SetChildIndex(this.label2, 0);
      this.Controls.SetChildIndex(this.mainFlowLayout, 0);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    public MergeAiDialog()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// Builds one string from every checked group. For example, checking "Arm Navy" and "Core
    /// Kbots" gives "ARM SHIP;ARM WATER;CORE KBOT;".
    /// </summary>
    private void OkButton_Click(object sender, EventArgs e)
    {
      string list = "";
      string side;
      foreach (ListViewItem item in this.mainListView.CheckedItems)
      {
        // The first four characters give the side, "Arm" or "Core" after trimming, so each entry
        // reads like "ARM KBOT;" once uppercased.
        side = item.Text.Substring(0, 4).Trim();
        list += string.Format("{0} {1};", side, item.Tag);
      }
      // Uppercased to match the uppercased side-and-class text built for each unit below.
      list = list.ToUpper();

      UnitEntry mergeUnit; 
      string sideAndClass;
      foreach (UnitEntry u in this.Model.CurrentAi.Units.Values)
      {
        // Every unit in the current design must also exist in the merge design, or the indexer
        // throws.
        mergeUnit = this.Model.MergeAi.Units[u.Key];
        // A unit with neither side nor class gives a single space, which any non-empty list
        // contains. Such a unit is therefore merged whenever at least one group is checked.
        sideAndClass = string.Format("{0} {1}", u.Faction, u.UnitClass).ToUpper();
        // A substring test against the whole list, so one tag such as "SHIP;ARM WATER" matches
        // both "ARM SHIP" and "ARM WATER".
        if (list.Contains(sideAndClass))
        {
          u.Weight = mergeUnit.Weight;
          u.Limit = mergeUnit.Limit;
        }
      }
    }
    /// <summary>
    /// Rebuilds the preview from scratch for one group. A null item leaves the heading unchanged
    /// and empties the list, so only units without side or class are shown.
    /// </summary>
    private void PreviewAffectedUnits(ListViewItem item)
    {
    
      if (item != null)
      {
        this.label2.Text = string.Format("Preview - {0} that will be merged", item.Text);
      }
      // Counting down keeps each index in range while the boxes are disposed.
      for (int i = this.mainFlowLayout.Controls.Count - 1; i >= 0; i--)
      {
        // The pictures are the units' own, so only the boxes are disposed.
        this.mainFlowLayout.Controls[i].Dispose();
      }
      this.mainFlowLayout.Controls.Clear();
      
      string list = "";
      string side = "";
      if (item != null )
      {
        // Only the group passed in is used, so the preview shows the group just checked, not every
        // checked group.
        side = item.Text.Substring(0, 4).Trim();
        list += string.Format("{0} {1};", side, item.Tag);
      }
      list = list.ToUpper();

      UnitEntry mergeUnit;
      string sideAndClass;
      PictureBox pb;

      foreach (UnitEntry u in this.Model.CurrentAi.Units.Values)
      {
        mergeUnit = this.Model.MergeAi.Units[u.Key];
        sideAndClass = string.Format("{0} {1}", u.Faction, u.UnitClass).ToUpper();
        // Units with neither side nor class always appear; others appear only if selected and the
        // merge design gives them a weight or limit.
        if (sideAndClass.Trim().Length == 0 || ((list.Contains(sideAndClass)) && (mergeUnit.Weight > 0 || mergeUnit.Limit > 0)))
        {
          // Each box stretches the unit's image to a fixed 64 by 64 size, and the flow panel wraps
          // and scrolls the boxes.
          pb = new PictureBox();
          pb.Width = 64;
          pb.Height = 64;
          pb.BackgroundImage = u.Image;
          pb.BackgroundImageLayout = ImageLayout.Stretch;
          this.mainFlowLayout.Controls.Add(pb);
        }
      }
    }
    /// <summary>
    /// Adds ten Arm groups followed by the same ten Core groups. Each text starts with a
    /// four-character side prefix, which OkButton_Click and PreviewAffectedUnits cut back out.
    /// </summary>
    private void MergeAiDialog_Load(object sender, EventArgs e)
    {
      ListViewItem li = new ListViewItem("Arm Aircraft");
      li.Tag = "VTOL";
      this.mainListView.Items.Add(li);

      li = new ListViewItem("Arm Commanders");
      li.Tag = "COMMANDER";
      this.mainListView.Items.Add(li);

      li = new ListViewItem("Arm Defenses");
      li.Tag = "FORT";
      this.mainListView.Items.Add(li);

      li = new ListViewItem("Arm Kbots");
      li.Tag = "KBOT";
      this.mainListView.Items.Add(li);

      li = new ListViewItem("Arm Navy");
      // The side is repeated inside the tag because the side prefix is only added before the first
      // class.
      li.Tag = "SHIP;ARM WATER";
      this.mainListView.Items.Add(li);

      li = new ListViewItem("Arm Plants");
      li.Tag = "PLANT";
      this.mainListView.Items.Add(li);

      li = new ListViewItem("Arm Resources");
      li.Tag = "ENERGY;ARM METAL";
      this.mainListView.Items.Add(li);

      li = new ListViewItem("Arm Special");
      li.Tag = "SPECIAL";
      this.mainListView.Items.Add(li);

      li = new ListViewItem("Arm Vehicles");
      li.Tag = "TANK";
      this.mainListView.Items.Add(li);


      li = new ListViewItem("Arm Workers");
      li.Tag = "CNSTR";
      this.mainListView.Items.Add(li);

      li = new ListViewItem("Core Aircraft");
      li.Tag = "VTOL";
      this.mainListView.Items.Add(li);

      li = new ListViewItem("Core Commanders");
      li.Tag = "COMMANDER";
      this.mainListView.Items.Add(li);

      li = new ListViewItem("Core Defenses");
      li.Tag = "FORT";
      this.mainListView.Items.Add(li);

      li = new ListViewItem("Core Kbots");
      li.Tag = "KBOT";
      this.mainListView.Items.Add(li);

      li = new ListViewItem("Core Navy");
      li.Tag = "SHIP;CORE WATER";
      this.mainListView.Items.Add(li);

      li = new ListViewItem("Core Plants");
      li.Tag = "PLANT";
      this.mainListView.Items.Add(li);

      li = new ListViewItem("Core Resources");
      li.Tag = "ENERGY;CORE METAL";
      this.mainListView.Items.Add(li);

      li = new ListViewItem("Core Special");
      li.Tag = "SPECIAL";
      this.mainListView.Items.Add(li);

      li = new ListViewItem("Core Vehicles");
      li.Tag = "TANK";
      this.mainListView.Items.Add(li);

      li = new ListViewItem("Core Workers");
      li.Tag = "CNSTR";
      this.mainListView.Items.Add(li);

      // With no item, the list is empty, so the preview shows only units with neither side nor
      // class.
      this.PreviewAffectedUnits(null);
    }

    /// <summary>
    /// Fires for every check change, including those made by clicking a row in
    /// MainListView_SelectedIndexChanged.
    /// </summary>
    private void MainListView_ItemChecked(object sender, System.Windows.Forms.ItemCheckedEventArgs e)
    {
      // Reset just before the test, so the test always passes.
      this.LastChecked = false;
      if (!this.LastChecked)
      {
        if (e.Item.Checked)
        {
          try
          {
            // Layout is suspended while the boxes are added, so the panel arranges them once when
            // ResumeLayout runs in the finally block.
            this.mainFlowLayout.SuspendLayout();
            this.Cursor = Cursors.WaitCursor;
            this.PreviewAffectedUnits(e.Item);
          }
          finally
          {
            this.mainFlowLayout.ResumeLayout(true);
            this.Cursor = Cursors.Default;
            this.LastChecked = false;
          }
        }
        else
        {
          // An unchecked group is no longer merged, so its units leave the preview.
          this.PreviewAffectedUnits(null);
        }
      }
    }

    /// <summary>
    /// A click both selects and toggles the row, so a single click is enough to check or uncheck a
    /// group.
    /// </summary>
    private void MainListView_SelectedIndexChanged(object sender, EventArgs e)
    {
      foreach (ListViewItem item in mainListView.SelectedItems)
      {
        // Clicking a row toggles its check, which raises ItemChecked and updates the preview.
        item.Checked = !item.Checked;
        // Reselected so the row stays highlighted after its check changes.
        item.Selected = true;
      }
      // OK is enabled while a row is selected or any row is checked.
      if (mainListView.SelectedItems.Count == 0 && mainListView.CheckedItems.Count == 0)
      {
        this.okButton.Enabled = false;
        return;
      }
      this.okButton.Enabled = true;
    }
  }
}
