namespace AiDesigner
{
    partial class BasePanel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {

            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);

        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.westLabel = new System.Windows.Forms.Label();
            this.northLabel = new System.Windows.Forms.Label();
            this.eastLabel = new System.Windows.Forms.Label();
            this.southLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // westLabel
            // 
            this.westLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.westLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this.westLabel.Location = new System.Drawing.Point(0, 2);
            this.westLabel.Name = "westLabel";
            this.westLabel.Size = new System.Drawing.Size(2, 146);
            this.westLabel.TabIndex = 21;
            // 
            // northLabel
            // 
            this.northLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.northLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.northLabel.Location = new System.Drawing.Point(0, 0);
            this.northLabel.Name = "northLabel";
            this.northLabel.Size = new System.Drawing.Size(148, 2);
            this.northLabel.TabIndex = 20;
            // 
            // eastLabel
            // 
            this.eastLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.eastLabel.Dock = System.Windows.Forms.DockStyle.Right;
            this.eastLabel.Location = new System.Drawing.Point(148, 0);
            this.eastLabel.Name = "eastLabel";
            this.eastLabel.Size = new System.Drawing.Size(2, 148);
            this.eastLabel.TabIndex = 22;
            // 
            // southLabel
            // 
            this.southLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.southLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.southLabel.Location = new System.Drawing.Point(0, 148);
            this.southLabel.Name = "southLabel";
            this.southLabel.Size = new System.Drawing.Size(150, 2);
            this.southLabel.TabIndex = 19;
            // 
            // WindowPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.westLabel);
            this.Controls.Add(this.northLabel);
            this.Controls.Add(this.eastLabel);
            this.Controls.Add(this.southLabel);
            this.Name = "WindowPanel";
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.Label westLabel;
        private System.Windows.Forms.Label northLabel;
        private System.Windows.Forms.Label eastLabel;
        private System.Windows.Forms.Label southLabel;

        #endregion
    }
}
