using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace AiDesigner
{
 /// <summary>
 /// Shows a UnitControl card for each unit of the current design that passes the design's filter,
 /// and builds them again whenever the design loads or its filter changes.
 /// </summary>
 public class UnitPanel : BasePanel
 {
  #region Constructor/Finalizers
  public UnitPanel() { this.InitializeComponent(); }
  #endregion
  #region Event Handler Methods
  /// <summary>
  /// DataLoaded is raised on the loading thread, so the cards are built on the panel's own thread.
  /// </summary>
  void ModelChanged(object sender, EventArgs e)
  {
   if (this.InvokeRequired)
   {
    this.BeginInvoke(new MethodInvoker(this.OnPanelRefresh));
   }
   else
   {
    this.OnPanelRefresh();
   }
  }
  #endregion
  #region Methods
  /// <summary>
  /// Disposes the old cards and adds one for each unit whose MatchesFilter holds.
  /// </summary>
  public override void OnPanelRefresh()
  {
   unitFlowLayout.SuspendLayout();
   List<Control> oldCards = new List<Control>();
   foreach (Control card in unitFlowLayout.Controls) { oldCards.Add(card); }
   unitFlowLayout.Controls.Clear();
   foreach (Control card in oldCards) { card.Dispose(); }
   foreach (UnitEntry unit in this.Model.CurrentAi.Units.Values)
   {
    if (unit.MatchesFilter())
    {
     unitFlowLayout.Controls.Add(new UnitControl(unit));
    }
   }
   unitFlowLayout.ResumeLayout(true);
   base.OnPanelRefresh();
  }

  void InitializeComponent()
  {
   this.unitFlowLayout = new System.Windows.Forms.FlowLayoutPanel();
   this.SuspendLayout();
   // 
   // unitFlowLayout
   //
   this.unitFlowLayout.AutoScroll = true;
   this.unitFlowLayout.Dock = System.Windows.Forms.DockStyle.Fill;
   this.unitFlowLayout.Location = new System.Drawing.Point(2, 2);
   this.unitFlowLayout.Name = "unitFlowLayout";
   this.unitFlowLayout.Size = new System.Drawing.Size(146, 146);
   this.unitFlowLayout.TabIndex = 0;
   // 
   // UnitPanel
   //
   this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
   this.Controls.Add(this.unitFlowLayout);
   this.Name = "UnitPanel";
   this.Controls.SetChildIndex(this.unitFlowLayout, 0);
   this.ResumeLayout(false);
  }
  #endregion
  #region Properties
  /// <summary>
  /// The design whose units are shown; the panel follows its DataLoaded and PropertyChanged.
  /// </summary>
  internal AiDesign Model
  {
   get { return this.model; }
   set
   {
    this.model = value;
    this.model.AddDataLoaded(this.ModelChanged);
    this.model.AddPropertyChanged(this.ModelChanged);
   }
  }
  #endregion
  #region Fields
  AiDesign model;
  FlowLayoutPanel unitFlowLayout;
  #endregion
 }
}
