/*
 * Lays out a 588 by 500 panel with a "Unit Class" label, a combo box offering "Arm" and "Core",
 * and two equal 263 by 327 flow panels side by side beneath them. The layout is built once, in
 * InitializeComponent, which the constructor calls. Nothing here fills the flow panels or reacts
 * to the combo box.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace AiDesigner
{
	public class EqualizerUnitView:BasePanel
	{
		private IContainer components;
		private Label sideLabel;
		private ComboBox unitClassComboBox;
		private FlowLayoutPanel flowLayoutPanel1;
		private FlowLayoutPanel flowLayoutPanel2;
		public EqualizerUnitView ( )
		{
			this.InitializeComponent();
		}
		/// <summary>
		/// Disposes the components container only on an explicit Dispose call, and only when the
		/// container exists, then lets the base class release its own resources.
		/// </summary>
		protected override void Dispose ( bool disposing )
		{
			if ( disposing && this.components != null )
			{
				this.components.Dispose();
			}
			base.Dispose ( disposing );
		}
		private void InitializeComponent ( )
		{
			this.sideLabel = new Label();
			this.unitClassComboBox = new ComboBox();
			this.flowLayoutPanel1 = new FlowLayoutPanel();
			this.flowLayoutPanel2 = new FlowLayoutPanel();
			// Layout is suspended while positions and sizes are set, so the panel lays out once at
			// PerformLayout rather than after every change.
			this.SuspendLayout();
			this.sideLabel.AutoSize = true;
			this.sideLabel.Location = new System.Drawing.Point(7, 35);
			this.sideLabel.Name = "sideLabel";
			this.sideLabel.Size = new System.Drawing.Size(54, 13);
			this.sideLabel.TabIndex = 0;
			this.sideLabel.Text = "Unit Class";
			this.unitClassComboBox.FormattingEnabled = true;
			this.unitClassComboBox.Items.AddRange(new object[]
			{
				"Arm",
				"Core"
			});
			this.unitClassComboBox.Location = new System.Drawing.Point(76, 35);
			this.unitClassComboBox.Name = "unitClassComboBox";
			this.unitClassComboBox.Size = new System.Drawing.Size(121, 21);
			this.unitClassComboBox.TabIndex = 23;
			this.flowLayoutPanel1.Location = new System.Drawing.Point(10, 62);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(263, 327);
			this.flowLayoutPanel1.TabIndex = 24;
			this.flowLayoutPanel2.Location = new System.Drawing.Point(317, 62);
			this.flowLayoutPanel2.Name = "flowLayoutPanel2";
			this.flowLayoutPanel2.Size = new System.Drawing.Size(263, 327);
			this.flowLayoutPanel2.TabIndex = 25;
			// The coordinates above assume a 6 by 13 font and are scaled in proportion when the
			// panel's real font differs.
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.flowLayoutPanel2);
			this.Controls.Add(this.flowLayoutPanel1);
			this.Controls.Add(this.sideLabel);
			this.Controls.Add(this.unitClassComboBox);
			this.Name = "EqualizerUnitView";
			this.Size = new System.Drawing.Size(588, 500);
			// Each call moves a control to index 0, so afterwards flowLayoutPanel2 is frontmost,
			// then flowLayoutPanel1, sideLabel and the combo box, ahead of any other children.
			this.Controls.SetChildIndex(this.unitClassComboBox, 0);
			this.Controls.SetChildIndex(this.sideLabel, 0);
			this.Controls.SetChildIndex(this.flowLayoutPanel1, 0);
			this.Controls.SetChildIndex(this.flowLayoutPanel2, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
