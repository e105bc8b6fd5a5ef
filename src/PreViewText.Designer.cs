namespace SyraZo.Tools.ConfigDeployIIS
{
    partial class PreViewText
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox TB_TEXT;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.TB_TEXT = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // TB_TEXT
            // 
            this.TB_TEXT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TB_TEXT.Location = new System.Drawing.Point(0, 0);
            this.TB_TEXT.Multiline = true;
            this.TB_TEXT.Name = "TB_TEXT";
            this.TB_TEXT.ReadOnly = true;
            this.TB_TEXT.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.TB_TEXT.Size = new System.Drawing.Size(684, 461);
            this.TB_TEXT.TabIndex = 0;
            // 
            // PreViewText
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 461);
            this.Controls.Add(this.TB_TEXT);
            this.MinimizeBox = false;
            this.Name = "PreViewText";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Preview";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
