/*
 * Card that paints one UnitEntry's label, image, description, limit and weight through an
 * off-screen bitmap. A click or a value change enters edit mode, which shows two numeric editors
 * over the painted value boxes and rebuilds them if they were disposed; Leave calls Disable, which
 * removes and disposes them. The editors write into the unit, and the unit's change event pushes
 * values back into them. The limit editor's ReadOnly flag serves as the edit-mode flag for
 * painting and change notification.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
namespace AiDesigner
{
 public class UnitControl : UserControl
 {
  #region EXTERNAL METHOD CALLS
  #endregion
  #region Constructor/Finalizers
  /// <summary>
  /// Keeps the field's default UnitEntry, so painting has a unit to read.
  /// </summary>
  public UnitControl()
  {
   this.InitializeComponent();
   this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
  }
  /// <summary>
  /// Unit is assigned after InitializeComponent because the setter loads values into the editors,
  /// which must already exist.
  /// </summary>
  public UnitControl(UnitEntry unit)
  {
   this.InitializeComponent();
   this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
   this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
   this.SetStyle(ControlStyles.UserPaint, true);
   this.Unit = unit;
  }
  #endregion
  #region Event Handler Methods
  void UiViewClick(object sender, EventArgs e)
  {
   this.EnterEditMode();
  }

  void UnitViewResize(object sender, EventArgs e)
  {
  }

  /// <summary>
  /// Raised by both editors; only a value changed while the card is editable is reported, so a
  /// value loaded into the editors leaves the card as it is.
  /// </summary>
  void UnitViewValueChanged(object sender, EventArgs e)
  {
   if (this.buildUpDown.ReadOnly) { return; }
   if (this.unitModifiedValue != null) { this.unitModifiedValue(this, new EventArgs()); }
   this.EnterEditMode();
  }

  void UnitViewControlRemoved(object sender, EventArgs e)
  {
   this.Disable();
  }

  /// <summary>
  /// Mono raises Enter again from inside Select, before the card is active; the flag keeps that
  /// from recursing.
  /// </summary>
  void UnitViewEnter(object sender, EventArgs e)
  {
   if (this.selecting) { return; }
   this.selecting = true;
   base.Select();
   this.selecting = false;
  }
  #endregion
  #region Methods

  public void AddChangedHandler(EventHandler handler)
  {
   this.unitModifiedValue += handler;
  }

  public void RemoveChangedHandler(EventHandler handler)
  {
   this.unitModifiedValue -= handler;
  }

  /// <summary>
  /// Read-only editors mark the card as not editing, so the header turns grey and value changes are
  /// no longer reported. The editors are then disposed, which forces EnterEditMode to rebuild them
  /// next time.
  /// </summary>
  public void Disable()
  {
   this.BorderStyle = BorderStyle.None;
   this.BackColor = SystemColors.ControlLight;
   this.priorityUpDown.ReadOnly = true;
   this.buildUpDown.ReadOnly = true;
   this.Controls.Remove(this.priorityUpDown);
   this.Controls.Remove(this.buildUpDown);
   this.priorityUpDown.Dispose();
   this.buildUpDown.Dispose();
   this.Invalidate();
  }
  void UnitViewMouseEnter(object sender, System.EventArgs e)
  {
   // Hover lightens only a card whose grandparent is a UnitPanel, and never one in edit mode,
   // whose ButtonHighlight colour comes from EnterEditMode.
   UnitPanel unitPanel = this.Parent.Parent as UnitPanel;
   if ((unitPanel != null) && (this.BackColor != SystemColors.ButtonHighlight))
   {
    this.BackColor = SystemColors.ControlLightLight;
   }
  }
  void UnitViewMouseLeave(object sender, System.EventArgs e)
  {
   UnitPanel unitPanel = this.Parent.Parent as UnitPanel;
   if ((unitPanel != null) && (this.BackColor != SystemColors.ButtonHighlight))
   {
    this.BackColor = SystemColors.ControlLight;
   }
  }
  void UnitViewLeave(object sender, System.EventArgs e)
  {
   this.Disable();
  }

  internal void EnterEditMode()
  {
   this.BorderStyle = BorderStyle.None;
   this.BackColor = SystemColors.ButtonHighlight;

   // After Disable the editors are disposed, so the container is disposed and InitializeComponent
   // runs again to create fresh ones.
   if (this.priorityUpDown.IsDisposed || this.buildUpDown.IsDisposed)
   {
    this.components.Dispose();
    this.InitializeComponent();
    // The init routine also resets the card's colour and name.
    this.BackColor = SystemColors.ButtonHighlight;
    this.Name = this.Unit.Name;
    // Values are loaded while the new editors are still read-only, so UnitViewValueChanged ignores
    // them; ReadOnly is cleared only below.
    this.buildUpDown.Value = this.Unit.Limit;
    this.priorityUpDown.Value = this.Unit.Weight;
   }
   this.priorityUpDown.ReadOnly = false;
   this.buildUpDown.ReadOnly = false;
   this.priorityUpDown.Visible = true;
   this.buildUpDown.Visible = true;
   // After Disable the editors are out of Controls, but after a rebuild InitializeComponent has
   // already added them, hence the checks.
   if (!this.Controls.Contains(this.priorityUpDown)) this.Controls.Add(this.priorityUpDown);
   if (!this.Controls.Contains(this.buildUpDown)) this.Controls.Add(this.buildUpDown);
   // Focuses the value box the mouse last passed over, as recorded by UnitViewMouseMove.
   if (focusedEditor != null) { this.focusedEditor.Focus(); }
   ControlArranger.RefreshAll(this.Parent.Controls);
  }

  /// <summary>
  /// Runs when the unit reports a change. Setting Value raises ValueChanged only when the value
  /// differs, and the write-back handlers then store the same values on the unit.
  /// </summary>
  void AttributeValueChanged(object sender, EventArgs e)
  {
   UnitEntry changedUnit = sender as UnitEntry;
   if (changedUnit != null)
   {
    this.buildUpDown.Value = changedUnit.Limit;
    this.priorityUpDown.Value = changedUnit.Weight;
   }
   this.Invalidate();
  }

  public override void Refresh()
  {
   base.Refresh();
  }
   
  void UnitViewMouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
  {
  }
  void UiViewTextChanged(object sender, EventArgs e)
  {
  }
  void UiViewPaint(object sender, System.Windows.Forms.PaintEventArgs e)
  {
  }
  protected override void OnPaint(PaintEventArgs e)
  {
   base.OnPaint(e);
   // Paints only when the card overlaps the parent vertically. At Y = -50 with a height of 132,
   // -50 + 132 = 82 is not negative, so the card is drawn; at Y = -200 the sum is -68 and the card
   // is skipped.
   if ((this.Bounds.Y + this.ClientSize.Height >= 0 || this.Bounds.Y >= 0) && this.Bounds.Y <= this.Parent.Height)
   {
    this.DrawView(e);
   }
  }
  void DrawView(PaintEventArgs e)
  {
   // Everything is drawn into a bitmap the size of the client area and copied to the screen in one
   // call at the end.
   using (Image image = new Bitmap(this.ClientSize.Width, this.ClientSize.Height))
   using (Graphics gfx = Graphics.FromImage(image))
   {
    SolidBrush headerBrush = null;
    if (!this.buildUpDown.ReadOnly)
    {
     headerBrush = new SolidBrush(Color.RoyalBlue);
    }
    else
    {
     headerBrush = new SolidBrush(SystemColors.ControlDarkDark);
    }
    gfx.FillRectangle(headerBrush, 0, 0, 259, 22);

    Rectangle rect = new Rectangle(0, 0, 259, 22);
    StringFormat stringFormat = new StringFormat();
    stringFormat.Alignment = StringAlignment.Center;
    stringFormat.LineAlignment = StringAlignment.Center;
    SolidBrush drawBrush = new SolidBrush(this.BackColor);

    using (Font drawFont = new Font("Microsoft Sans Serif", 10, FontStyle.Regular, GraphicsUnit.Point))
    {
     gfx.DrawString(this.Unit.Label, drawFont, Brushes.White, rect, stringFormat);

     rect = new Rectangle(104, 27, 154, 35);
     gfx.FillRectangle(drawBrush, rect);
     stringFormat.Alignment = StringAlignment.Near;
     gfx.DrawString(this.Unit.Description, drawFont, SystemBrushes.WindowText, rect, stringFormat);

     using (Font valueFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point))
     {
      // The value frames at 106,97 and 173,97 sit under the editors at 107,98 and 174,98, so the
      // painted values show where the editors appear in edit mode; UnitViewMouseMove tests the
      // same frames.
      rect = new Rectangle(104, 73, 49, 17);
      TextRenderer.DrawText(gfx, "Limit #", drawFont, rect, Color.Black, this.BackColor);

      rect = new Rectangle(107, 98, 61, 20);
      gfx.FillRectangle(SystemBrushes.Control, rect);
      rect = new Rectangle(106, 97, 60, 19);
      gfx.DrawRectangle(SystemPens.ControlDark, rect);
      TextRenderer.DrawText(gfx, this.Unit.Limit.ToString(), valueFont, rect, Color.Black, this.buildUpDown.BackColor, TextFormatFlags.VerticalCenter);

      rect = new Rectangle(171, 73, 68, 17);
      TextRenderer.DrawText(gfx, "Priority %", drawFont, rect, Color.Black, this.BackColor);

      rect = new Rectangle(174, 98, 61, 20);
      gfx.FillRectangle(SystemBrushes.Control, rect);
      rect = new Rectangle(173, 97, 60, 19);
      gfx.DrawRectangle(SystemPens.ControlDark, rect);
      // Two decimals, matching the editor's DecimalPlaces: a weight of 1.5 shows as "1.50".
      string priorityValue = String.Format("{0:0.00}", this.Unit.Weight);
      TextRenderer.DrawText(gfx, priorityValue, valueFont, rect, Color.Black, this.priorityUpDown.BackColor, TextFormatFlags.VerticalCenter);
     }
    }
    if (this.Unit.Image != null)
    {
     gfx.DrawImage(this.Unit.Image, 3, 27, 88, 93);
    }
    // Subtracting one from the width and height keeps the right and bottom border lines inside the
    // bitmap.
    gfx.DrawRectangle(SystemPens.ControlDarkDark, 0, 0, this.ClientSize.Width - 1, this.ClientSize.Height - 1);
    e.Graphics.DrawImage(image, 0, 0);
    drawBrush.Dispose();
    stringFormat.Dispose();
    headerBrush.Dispose();
   }
  }
  void UnitViewMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
  {
   Rectangle textBoxUpDown = new Rectangle(173, 97, 60, 19);
   // Edges are inclusive, so the weight frame covers X from 173 to 233 and Y from 97 to 116.
   if ((e.X >= textBoxUpDown.Left && e.X <= textBoxUpDown.Right) && (e.Y >= textBoxUpDown.Top && e.Y <= textBoxUpDown.Bottom))
   {
    this.focusedEditor = this.priorityUpDown;
   }
   textBoxUpDown = new Rectangle(106, 97, 60, 19);
   if ((e.X >= textBoxUpDown.Left && e.X <= textBoxUpDown.Right) && (e.Y >= textBoxUpDown.Top && e.Y <= textBoxUpDown.Bottom))
   {
    this.focusedEditor = this.buildUpDown;
   }
  }

  void UnitViewLoad(object sender, System.EventArgs e)
  {
  }
  /// <summary>
  /// Runs for user edits and for values set in code alike, so the unit always follows the editor.
  /// </summary>
  void UnitViewWeightChanged(object sender, EventArgs e)
  {
   this.Unit.Weight = this.priorityUpDown.Value;
  }
  void UnitViewLimitChanged(object sender, EventArgs e)
  {
   this.Unit.Limit = this.buildUpDown.Value;
  }
  /// <summary>
  /// Assigning null through the setter writes the editor values back to the unit once more before
  /// the reference is dropped.
  /// </summary>
  protected override void Dispose(bool disposing)
  {
   this.Unit.RemoveChanged(this.AttributeValueChanged);
   this.Unit = null;
   if (disposing && components != null) { components.Dispose(); }
   base.Dispose(disposing);
  }

  /// <summary>
  /// Recreates the container, tooltip and both editors, hidden and read-only. Each editor's
  /// write-back handler is attached before its notification handler, so the unit holds the new
  /// value before subscribers hear of it. It also resets BackColor and Name, which EnterEditMode
  /// restores.
  /// </summary>
  void InitializeComponent()
  {
   this.components = new System.ComponentModel.Container();
   this.toolTip = new System.Windows.Forms.ToolTip(components);
   this.buildUpDown = new System.Windows.Forms.NumericUpDown();
   this.priorityUpDown = new System.Windows.Forms.NumericUpDown();
   ((System.ComponentModel.ISupportInitialize)(this.buildUpDown)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.priorityUpDown)).BeginInit();
   this.SuspendLayout();
   // 
   // toolTip
   //
   this.toolTip.AutomaticDelay = 1;
   this.toolTip.AutoPopDelay = 5000;
   this.toolTip.InitialDelay = 1;
   this.toolTip.ReshowDelay = 0;
   // 
   // buildUpDown
   //
   this.buildUpDown.Location = new System.Drawing.Point(107, 98);
   this.buildUpDown.Name = "buildUpDown";
   this.buildUpDown.ReadOnly = true;
   this.buildUpDown.Size = new System.Drawing.Size(61, 20);
   this.buildUpDown.TabIndex = 14;
   this.buildUpDown.Visible = false;
   this.buildUpDown.ValueChanged += new System.EventHandler(this.UnitViewLimitChanged);
   this.buildUpDown.ValueChanged += new System.EventHandler(this.UnitViewValueChanged);
   // 
   // priorityUpDown
   //
   this.priorityUpDown.DecimalPlaces = 2;
   this.priorityUpDown.Increment = new decimal(new int[] {
   2,
   0,
   0,
   65536});
   this.priorityUpDown.Location = new System.Drawing.Point(174, 98);
   this.priorityUpDown.Name = "priorityUpDown";
   this.priorityUpDown.ReadOnly = true;
   this.priorityUpDown.Size = new System.Drawing.Size(61, 20);
   this.priorityUpDown.TabIndex = 15;
   this.priorityUpDown.Visible = false;
   this.priorityUpDown.ValueChanged += new System.EventHandler(this.UnitViewWeightChanged);
   this.priorityUpDown.ValueChanged += new System.EventHandler(this.UnitViewValueChanged);
   // 
   // UnitView
   //
   this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
   this.BackColor = System.Drawing.SystemColors.ControlLight;
   this.Controls.Add(this.buildUpDown);
   this.Controls.Add(this.priorityUpDown);
   this.Name = "UnitView";
   this.Size = new System.Drawing.Size(259, 132);
   this.Click += new System.EventHandler(this.UiViewClick);
   this.Paint += new System.Windows.Forms.PaintEventHandler(this.UiViewPaint);
   this.Enter += new System.EventHandler(this.UnitViewEnter);
   this.Leave += new System.EventHandler(this.UnitViewLeave);
   this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.UnitViewMouseClick);
   this.MouseEnter += new System.EventHandler(this.UnitViewMouseEnter);
   this.MouseLeave += new System.EventHandler(this.UnitViewMouseLeave);
   this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UnitViewMouseMove);
   this.Load += new System.EventHandler(this.UnitViewLoad);
   ((System.ComponentModel.ISupportInitialize)(this.buildUpDown)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.priorityUpDown)).EndInit();
   this.ResumeLayout(false);
  }
  #endregion
  #region Properties

  internal UnitEntry Unit
  {
   get { return this.unit; }
   set
   {
    // Reassigning the same unit does nothing; a replaced unit is unsubscribed and receives the
    // editor values first.
    if (this.unit != value)
    {
     if (this.unit != null)
     {
      this.unit.RemoveChanged(AttributeValueChanged);
      this.unit.Limit = this.buildUpDown.Value;
      this.unit.Weight = this.priorityUpDown.Value;
     }
     // The field changes before the editors are loaded, so their write-back handlers store the new
     // unit's own values on it. A Value outside the editor's range throws; no range is set here,
     // so the NumericUpDown default of 0 to 100 applies.
     this.unit = value;
     if (value != null)
     {
      this.Invalidate();
      this.unit.AddChanged(AttributeValueChanged);
      this.Name = value.Name;
      this.buildUpDown.Value = value.Limit;
      this.priorityUpDown.Value = value.Weight;
     }
    }
   }
  }
  #endregion
  #region Fields

  private UnitEntry unit = new UnitEntry();
  /// <summary>
  /// The last value editor under the mouse; EnterEditMode gives it focus.
  /// </summary>
  Control focusedEditor;
  bool selecting;
  IContainer components;
  ToolTip toolTip;
  NumericUpDown buildUpDown;
  NumericUpDown priorityUpDown;
  #endregion
  #region Event Handlers

  /// <summary>
  /// Raised from UnitViewValueChanged and managed through AddChangedHandler and
  /// RemoveChangedHandler.
  /// </summary>
  private EventHandler unitModifiedValue;
  #endregion
 }
}
