namespace AiDesigner
{
    partial class DesignNameDialog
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
            this.newAiWindowPanel = new AiDesigner.NewAiWindowPanel();
            this.SuspendLayout();

            // 
            // newAiWindowPanel
            // 
            this.newAiWindowPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.newAiWindowPanel.Location = new System.Drawing.Point(0, 0);
            this.newAiWindowPanel.Name = "newAiWindowPanel";
            this.newAiWindowPanel.Size = new System.Drawing.Size(296, 119);
            this.newAiWindowPanel.TabIndex = 0;
            // 
            // NewAiForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(296, 119);
            this.Controls.Add(this.newAiWindowPanel);
            this.Name = "NewAiForm";
            this.Text = "New AI Design";
            this.ResumeLayout(false);

        }
        private NewAiWindowPanel newAiWindowPanel;

        #endregion
    }
}
