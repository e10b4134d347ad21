namespace AiDesigner
{
    partial class ArchiveSelectDialog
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
            this.mutipleAiSelect = new AiDesigner.ArchiveFileSelectPanel();
            this.SuspendLayout();
            // 
            // mutipleAiSelect
            // 
            this.mutipleAiSelect.CurrentDirectory = "";
            this.mutipleAiSelect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mutipleAiSelect.FileName = null;
            this.mutipleAiSelect.Location = new System.Drawing.Point(0, 0);
            this.mutipleAiSelect.Name = "mutipleAiSelect";
            this.mutipleAiSelect.Size = new System.Drawing.Size(284, 262);
            this.mutipleAiSelect.TabIndex = 0;
            // 
            // ArchiveForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.mutipleAiSelect);
            this.Name = "ArchiveForm";
            this.Text = "Total Annihilaton Archive";
            this.ResumeLayout(false);

        }
        private ArchiveFileSelectPanel mutipleAiSelect;

        #endregion
    }
}
