namespace SyraZo.Tools.ConfigDeployIIS
{
    partial class DownloadPackage
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox GB_ACTIONS;
        private Infragistics.Win.UltraWinDataSource.UltraDataSource UDS_SITES;
        private System.Windows.Forms.Button BT_EXIT;
        private System.Windows.Forms.Button BT_DOWNLOAD;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager;
        private System.Windows.Forms.GroupBox GB_PACKAGE_DOWLOAD_INFO;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox CB_END_PATCH;
        private System.Windows.Forms.ComboBox CB_END_VERSION;
        private System.Windows.Forms.ComboBox CB_INI_PATCH;
        private System.Windows.Forms.ComboBox CB_INI_VERSION;
        private System.Windows.Forms.RadioButton CH_PRE_REL;
        private System.Windows.Forms.RadioButton CH_WEB;
        private System.Windows.Forms.CheckBox CH_CLEAN_TO_INSTALL_FOLDER;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DownloadPackage));
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Exit...", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo2 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Download Binaries...", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn1 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("SiteName");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn2 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("SiteId");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn3 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("SitePort");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn4 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("SitePath");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn5 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("SiteState");
            this.GB_ACTIONS = new System.Windows.Forms.GroupBox();
            this.BT_EXIT = new System.Windows.Forms.Button();
            this.BT_DOWNLOAD = new System.Windows.Forms.Button();
            this.UDS_SITES = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
            this.ultraToolTipManager = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.GB_PACKAGE_DOWLOAD_INFO = new System.Windows.Forms.GroupBox();
            this.CH_WEB = new System.Windows.Forms.RadioButton();
            this.CH_PRE_REL = new System.Windows.Forms.RadioButton();
            this.CB_END_PATCH = new System.Windows.Forms.ComboBox();
            this.CB_END_VERSION = new System.Windows.Forms.ComboBox();
            this.CB_INI_PATCH = new System.Windows.Forms.ComboBox();
            this.CB_INI_VERSION = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.CH_CLEAN_TO_INSTALL_FOLDER = new System.Windows.Forms.CheckBox();
            this.GB_ACTIONS.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UDS_SITES)).BeginInit();
            this.GB_PACKAGE_DOWLOAD_INFO.SuspendLayout();
            this.SuspendLayout();
            // 
            // GB_ACTIONS
            // 
            this.GB_ACTIONS.Controls.Add(this.BT_EXIT);
            this.GB_ACTIONS.Controls.Add(this.BT_DOWNLOAD);
            this.GB_ACTIONS.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.GB_ACTIONS.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GB_ACTIONS.Location = new System.Drawing.Point(0, 70);
            this.GB_ACTIONS.Name = "GB_ACTIONS";
            this.GB_ACTIONS.Size = new System.Drawing.Size(857, 64);
            this.GB_ACTIONS.TabIndex = 1;
            this.GB_ACTIONS.TabStop = false;
            this.GB_ACTIONS.Text = "Actions";
            // 
            // BT_EXIT
            // 
            this.BT_EXIT.Image = ((System.Drawing.Image)(resources.GetObject("BT_EXIT.Image")));
            this.BT_EXIT.Location = new System.Drawing.Point(52, 15);
            this.BT_EXIT.Name = "BT_EXIT";
            this.BT_EXIT.Size = new System.Drawing.Size(40, 43);
            this.BT_EXIT.TabIndex = 6;
            this.BT_EXIT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            ultraToolTipInfo1.ToolTipText = "Exit...";
            this.ultraToolTipManager.SetUltraToolTip(this.BT_EXIT, ultraToolTipInfo1);
            this.BT_EXIT.UseVisualStyleBackColor = true;
            this.BT_EXIT.Visible = false;
            // 
            // BT_DOWNLOAD
            // 
            this.BT_DOWNLOAD.Image = ((System.Drawing.Image)(resources.GetObject("BT_DOWNLOAD.Image")));
            this.BT_DOWNLOAD.Location = new System.Drawing.Point(6, 15);
            this.BT_DOWNLOAD.Name = "BT_DOWNLOAD";
            this.BT_DOWNLOAD.Size = new System.Drawing.Size(40, 43);
            this.BT_DOWNLOAD.TabIndex = 5;
            this.BT_DOWNLOAD.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            ultraToolTipInfo2.ToolTipText = "Download Binaries...";
            this.ultraToolTipManager.SetUltraToolTip(this.BT_DOWNLOAD, ultraToolTipInfo2);
            this.BT_DOWNLOAD.UseVisualStyleBackColor = true;
            this.BT_DOWNLOAD.Click += new System.EventHandler(this.BT_DOWNLOAD_Click);
            // 
            // UDS_SITES
            // 
            this.UDS_SITES.Band.Columns.AddRange(new object[] {
            ultraDataColumn1,
            ultraDataColumn2,
            ultraDataColumn3,
            ultraDataColumn4,
            ultraDataColumn5});
            this.UDS_SITES.Band.Key = "SitesBand";
            // 
            // ultraToolTipManager
            // 
            this.ultraToolTipManager.ContainingControl = this;
            // 
            // GB_PACKAGE_DOWLOAD_INFO
            // 
            this.GB_PACKAGE_DOWLOAD_INFO.Controls.Add(this.CH_CLEAN_TO_INSTALL_FOLDER);
            this.GB_PACKAGE_DOWLOAD_INFO.Controls.Add(this.CH_WEB);
            this.GB_PACKAGE_DOWLOAD_INFO.Controls.Add(this.CH_PRE_REL);
            this.GB_PACKAGE_DOWLOAD_INFO.Controls.Add(this.CB_END_PATCH);
            this.GB_PACKAGE_DOWLOAD_INFO.Controls.Add(this.CB_END_VERSION);
            this.GB_PACKAGE_DOWLOAD_INFO.Controls.Add(this.CB_INI_PATCH);
            this.GB_PACKAGE_DOWLOAD_INFO.Controls.Add(this.CB_INI_VERSION);
            this.GB_PACKAGE_DOWLOAD_INFO.Controls.Add(this.label4);
            this.GB_PACKAGE_DOWLOAD_INFO.Controls.Add(this.label3);
            this.GB_PACKAGE_DOWLOAD_INFO.Controls.Add(this.label2);
            this.GB_PACKAGE_DOWLOAD_INFO.Controls.Add(this.label1);
            this.GB_PACKAGE_DOWLOAD_INFO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GB_PACKAGE_DOWLOAD_INFO.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GB_PACKAGE_DOWLOAD_INFO.Location = new System.Drawing.Point(0, 0);
            this.GB_PACKAGE_DOWLOAD_INFO.Name = "GB_PACKAGE_DOWLOAD_INFO";
            this.GB_PACKAGE_DOWLOAD_INFO.Size = new System.Drawing.Size(857, 70);
            this.GB_PACKAGE_DOWLOAD_INFO.TabIndex = 2;
            this.GB_PACKAGE_DOWLOAD_INFO.TabStop = false;
            this.GB_PACKAGE_DOWLOAD_INFO.Text = "Download Package Filters";
            // 
            // CH_WEB
            // 
            this.CH_WEB.AutoSize = true;
            this.CH_WEB.Location = new System.Drawing.Point(120, 15);
            this.CH_WEB.Name = "CH_WEB";
            this.CH_WEB.Size = new System.Drawing.Size(57, 17);
            this.CH_WEB.TabIndex = 13;
            this.CH_WEB.TabStop = true;
            this.CH_WEB.Text = "SVN?";
            this.CH_WEB.UseVisualStyleBackColor = true;
            this.CH_WEB.CheckedChanged += new System.EventHandler(this.CH_WEB_CheckedChanged);
            // 
            // CH_PRE_REL
            // 
            this.CH_PRE_REL.AutoSize = true;
            this.CH_PRE_REL.Location = new System.Drawing.Point(13, 15);
            this.CH_PRE_REL.Name = "CH_PRE_REL";
            this.CH_PRE_REL.Size = new System.Drawing.Size(101, 17);
            this.CH_PRE_REL.TabIndex = 12;
            this.CH_PRE_REL.TabStop = true;
            this.CH_PRE_REL.Text = "Pre Release?";
            this.CH_PRE_REL.UseVisualStyleBackColor = true;
            this.CH_PRE_REL.CheckedChanged += new System.EventHandler(this.CH_PRE_REL_CheckedChanged);
            // 
            // CB_END_PATCH
            // 
            this.CB_END_PATCH.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_END_PATCH.FormattingEnabled = true;
            this.CB_END_PATCH.Location = new System.Drawing.Point(727, 41);
            this.CB_END_PATCH.Name = "CB_END_PATCH";
            this.CB_END_PATCH.Size = new System.Drawing.Size(121, 21);
            this.CB_END_PATCH.TabIndex = 11;
            // 
            // CB_END_VERSION
            // 
            this.CB_END_VERSION.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_END_VERSION.FormattingEnabled = true;
            this.CB_END_VERSION.Location = new System.Drawing.Point(515, 41);
            this.CB_END_VERSION.Name = "CB_END_VERSION";
            this.CB_END_VERSION.Size = new System.Drawing.Size(121, 21);
            this.CB_END_VERSION.TabIndex = 10;
            this.CB_END_VERSION.SelectedIndexChanged += new System.EventHandler(this.CB_END_VERSION_SelectedIndexChanged);
            // 
            // CB_INI_PATCH
            // 
            this.CB_INI_PATCH.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_INI_PATCH.FormattingEnabled = true;
            this.CB_INI_PATCH.Location = new System.Drawing.Point(308, 41);
            this.CB_INI_PATCH.Name = "CB_INI_PATCH";
            this.CB_INI_PATCH.Size = new System.Drawing.Size(121, 21);
            this.CB_INI_PATCH.TabIndex = 9;
            // 
            // CB_INI_VERSION
            // 
            this.CB_INI_VERSION.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_INI_VERSION.FormattingEnabled = true;
            this.CB_INI_VERSION.Location = new System.Drawing.Point(89, 40);
            this.CB_INI_VERSION.Name = "CB_INI_VERSION";
            this.CB_INI_VERSION.Size = new System.Drawing.Size(121, 21);
            this.CB_INI_VERSION.TabIndex = 8;
            this.CB_INI_VERSION.SelectedValueChanged += new System.EventHandler(this.CB_INI_VERSION_SelectedValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(650, 44);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(71, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Final Patch";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(457, 44);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Final Vs";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(227, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(75, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Initial Patch";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Initial Vs";
            // 
            // CH_CLEAN_TO_INSTALL_FOLDER
            // 
            this.CH_CLEAN_TO_INSTALL_FOLDER.AutoSize = true;
            this.CH_CLEAN_TO_INSTALL_FOLDER.Location = new System.Drawing.Point(737, 15);
            this.CH_CLEAN_TO_INSTALL_FOLDER.Name = "CH_CLEAN_TO_INSTALL_FOLDER";
            this.CH_CLEAN_TO_INSTALL_FOLDER.Size = new System.Drawing.Size(111, 17);
            this.CH_CLEAN_TO_INSTALL_FOLDER.TabIndex = 14;
            this.CH_CLEAN_TO_INSTALL_FOLDER.Text = "Clean ToInstall";
            this.CH_CLEAN_TO_INSTALL_FOLDER.UseVisualStyleBackColor = true;
            // 
            // DownloadPackage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(857, 134);
            this.Controls.Add(this.GB_PACKAGE_DOWLOAD_INFO);
            this.Controls.Add(this.GB_ACTIONS);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DownloadPackage";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Download Binaries For Product";
            this.GB_ACTIONS.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.UDS_SITES)).EndInit();
            this.GB_PACKAGE_DOWLOAD_INFO.ResumeLayout(false);
            this.GB_PACKAGE_DOWLOAD_INFO.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
