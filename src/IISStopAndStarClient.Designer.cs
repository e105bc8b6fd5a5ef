namespace SyraZo.Tools.ConfigDeployIIS
{
    partial class IISStopAndStarClient
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IISStopAndStarClient));
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Recycle all pools for sites selected...", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo2 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Start all sites selected...", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo3 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Stop all sites selected...", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("SitesBand", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SiteName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SiteId");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SitePort");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SitePath");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SiteState");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SELECTED", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("STOP_START_SITE", 1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RECICLE_POOLS_SITE", 2);
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn1 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("SiteName");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn2 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("SiteId");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn3 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("SitePort");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn4 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("SitePath");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn5 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("SiteState");
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo4 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Select/Unselect all sites...", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            this.GB_FILTER_CLIENT = new System.Windows.Forms.GroupBox();
            this.TB_CLIENT_NAME = new System.Windows.Forms.TextBox();
            this.LA_CLIENT = new System.Windows.Forms.Label();
            this.GB_ACTIONS = new System.Windows.Forms.GroupBox();
            this.BT_RECYCLE_IIS = new System.Windows.Forms.Button();
            this.BT_START_IIS = new System.Windows.Forms.Button();
            this.BT_STOP_IIS = new System.Windows.Forms.Button();
            this.GB_LIST_SITES = new System.Windows.Forms.GroupBox();
            this.UG_SITES_LIST = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.UDS_SITES = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
            this.ultraToolTipManager = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.CH_CHECK_ALL = new System.Windows.Forms.CheckBox();
            this.GB_FILTER_CLIENT.SuspendLayout();
            this.GB_ACTIONS.SuspendLayout();
            this.GB_LIST_SITES.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UG_SITES_LIST)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UDS_SITES)).BeginInit();
            this.SuspendLayout();
            // 
            // GB_FILTER_CLIENT
            // 
            this.GB_FILTER_CLIENT.Controls.Add(this.TB_CLIENT_NAME);
            this.GB_FILTER_CLIENT.Controls.Add(this.LA_CLIENT);
            this.GB_FILTER_CLIENT.Dock = System.Windows.Forms.DockStyle.Top;
            this.GB_FILTER_CLIENT.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GB_FILTER_CLIENT.Location = new System.Drawing.Point(0, 0);
            this.GB_FILTER_CLIENT.Name = "GB_FILTER_CLIENT";
            this.GB_FILTER_CLIENT.Size = new System.Drawing.Size(1085, 52);
            this.GB_FILTER_CLIENT.TabIndex = 0;
            this.GB_FILTER_CLIENT.TabStop = false;
            this.GB_FILTER_CLIENT.Text = "Filter Client Name";
            // 
            // TB_CLIENT_NAME
            // 
            this.TB_CLIENT_NAME.Location = new System.Drawing.Point(89, 19);
            this.TB_CLIENT_NAME.Name = "TB_CLIENT_NAME";
            this.TB_CLIENT_NAME.Size = new System.Drawing.Size(993, 20);
            this.TB_CLIENT_NAME.TabIndex = 3;
            this.TB_CLIENT_NAME.TextChanged += new System.EventHandler(this.TB_CLIENT_NAME_TextChanged);
            this.TB_CLIENT_NAME.Leave += new System.EventHandler(this.TB_CLIENT_NAME_Leave);
            // 
            // LA_CLIENT
            // 
            this.LA_CLIENT.AutoSize = true;
            this.LA_CLIENT.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LA_CLIENT.Location = new System.Drawing.Point(12, 22);
            this.LA_CLIENT.Name = "LA_CLIENT";
            this.LA_CLIENT.Size = new System.Drawing.Size(63, 13);
            this.LA_CLIENT.TabIndex = 2;
            this.LA_CLIENT.Text = "Client like";
            // 
            // GB_ACTIONS
            // 
            this.GB_ACTIONS.Controls.Add(this.BT_RECYCLE_IIS);
            this.GB_ACTIONS.Controls.Add(this.BT_START_IIS);
            this.GB_ACTIONS.Controls.Add(this.BT_STOP_IIS);
            this.GB_ACTIONS.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.GB_ACTIONS.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GB_ACTIONS.Location = new System.Drawing.Point(0, 440);
            this.GB_ACTIONS.Name = "GB_ACTIONS";
            this.GB_ACTIONS.Size = new System.Drawing.Size(1085, 64);
            this.GB_ACTIONS.TabIndex = 1;
            this.GB_ACTIONS.TabStop = false;
            this.GB_ACTIONS.Text = "Actions";
            // 
            // BT_RECYCLE_IIS
            // 
            this.BT_RECYCLE_IIS.Image = ((System.Drawing.Image)(resources.GetObject("BT_RECYCLE_IIS.Image")));
            this.BT_RECYCLE_IIS.Location = new System.Drawing.Point(98, 15);
            this.BT_RECYCLE_IIS.Name = "BT_RECYCLE_IIS";
            this.BT_RECYCLE_IIS.Size = new System.Drawing.Size(40, 43);
            this.BT_RECYCLE_IIS.TabIndex = 7;
            this.BT_RECYCLE_IIS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            ultraToolTipInfo1.ToolTipText = "Recycle all pools for sites selected...";
            this.ultraToolTipManager.SetUltraToolTip(this.BT_RECYCLE_IIS, ultraToolTipInfo1);
            this.BT_RECYCLE_IIS.UseVisualStyleBackColor = true;
            this.BT_RECYCLE_IIS.Click += new System.EventHandler(this.BT_RECYCLE_IIS_Click);
            // 
            // BT_START_IIS
            // 
            this.BT_START_IIS.Image = ((System.Drawing.Image)(resources.GetObject("BT_START_IIS.Image")));
            this.BT_START_IIS.Location = new System.Drawing.Point(52, 15);
            this.BT_START_IIS.Name = "BT_START_IIS";
            this.BT_START_IIS.Size = new System.Drawing.Size(40, 43);
            this.BT_START_IIS.TabIndex = 6;
            this.BT_START_IIS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            ultraToolTipInfo2.ToolTipText = "Start all sites selected...";
            this.ultraToolTipManager.SetUltraToolTip(this.BT_START_IIS, ultraToolTipInfo2);
            this.BT_START_IIS.UseVisualStyleBackColor = true;
            this.BT_START_IIS.Click += new System.EventHandler(this.BT_START_IIS_Click);
            // 
            // BT_STOP_IIS
            // 
            this.BT_STOP_IIS.Image = ((System.Drawing.Image)(resources.GetObject("BT_STOP_IIS.Image")));
            this.BT_STOP_IIS.Location = new System.Drawing.Point(6, 15);
            this.BT_STOP_IIS.Name = "BT_STOP_IIS";
            this.BT_STOP_IIS.Size = new System.Drawing.Size(40, 43);
            this.BT_STOP_IIS.TabIndex = 5;
            this.BT_STOP_IIS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            ultraToolTipInfo3.ToolTipText = "Stop all sites selected...";
            this.ultraToolTipManager.SetUltraToolTip(this.BT_STOP_IIS, ultraToolTipInfo3);
            this.BT_STOP_IIS.UseVisualStyleBackColor = true;
            this.BT_STOP_IIS.Click += new System.EventHandler(this.BT_STOP_IIS_Click);
            // 
            // GB_LIST_SITES
            // 
            this.GB_LIST_SITES.Controls.Add(this.CH_CHECK_ALL);
            this.GB_LIST_SITES.Controls.Add(this.UG_SITES_LIST);
            this.GB_LIST_SITES.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GB_LIST_SITES.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GB_LIST_SITES.Location = new System.Drawing.Point(0, 52);
            this.GB_LIST_SITES.Name = "GB_LIST_SITES";
            this.GB_LIST_SITES.Size = new System.Drawing.Size(1085, 388);
            this.GB_LIST_SITES.TabIndex = 2;
            this.GB_LIST_SITES.TabStop = false;
            this.GB_LIST_SITES.Text = "Sites List";
            // 
            // UG_SITES_LIST
            // 
            this.UG_SITES_LIST.DataSource = this.UDS_SITES;
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.UG_SITES_LIST.DisplayLayout.Appearance = appearance1;
            ultraGridColumn1.Header.Caption = "Site Name";
            ultraGridColumn1.Header.VisiblePosition = 1;
            ultraGridColumn2.Header.Caption = "Site Id";
            ultraGridColumn2.Header.VisiblePosition = 2;
            ultraGridColumn3.Header.Caption = "Site Port";
            ultraGridColumn3.Header.VisiblePosition = 3;
            ultraGridColumn4.Header.Caption = "Site Path";
            ultraGridColumn4.Header.VisiblePosition = 4;
            ultraGridColumn4.Width = 209;
            ultraGridColumn5.Header.Caption = "Site State";
            ultraGridColumn5.Header.VisiblePosition = 5;
            ultraGridColumn6.ButtonDisplayStyle = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;
            ultraGridColumn6.Header.VisiblePosition = 0;
            ultraGridColumn6.MaxWidth = 18;
            ultraGridColumn6.MinWidth = 18;
            ultraGridColumn6.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
            ultraGridColumn6.Width = 18;
            ultraGridColumn7.ButtonDisplayStyle = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;
            ultraGridColumn7.Header.VisiblePosition = 6;
            ultraGridColumn7.MaxWidth = 18;
            ultraGridColumn7.MinWidth = 18;
            ultraGridColumn7.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Button;
            ultraGridColumn7.Width = 18;
            ultraGridColumn8.ButtonDisplayStyle = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;
            ultraGridColumn8.Header.VisiblePosition = 7;
            ultraGridColumn8.MaxWidth = 18;
            ultraGridColumn8.MinWidth = 18;
            ultraGridColumn8.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Button;
            ultraGridColumn8.Width = 18;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7,
            ultraGridColumn8});
            this.UG_SITES_LIST.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.UG_SITES_LIST.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.UG_SITES_LIST.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.UG_SITES_LIST.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.UG_SITES_LIST.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.UG_SITES_LIST.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.UG_SITES_LIST.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.UG_SITES_LIST.DisplayLayout.MaxColScrollRegions = 1;
            this.UG_SITES_LIST.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.UG_SITES_LIST.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.UG_SITES_LIST.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.UG_SITES_LIST.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.UG_SITES_LIST.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.UG_SITES_LIST.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.UG_SITES_LIST.DisplayLayout.Override.CellAppearance = appearance8;
            this.UG_SITES_LIST.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.UG_SITES_LIST.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.UG_SITES_LIST.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.UG_SITES_LIST.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.UG_SITES_LIST.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.UG_SITES_LIST.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.UG_SITES_LIST.DisplayLayout.Override.RowAppearance = appearance11;
            this.UG_SITES_LIST.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.UG_SITES_LIST.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.UG_SITES_LIST.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.UG_SITES_LIST.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.UG_SITES_LIST.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UG_SITES_LIST.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UG_SITES_LIST.Location = new System.Drawing.Point(3, 16);
            this.UG_SITES_LIST.Name = "UG_SITES_LIST";
            this.UG_SITES_LIST.Size = new System.Drawing.Size(1079, 369);
            this.UG_SITES_LIST.TabIndex = 3;
            this.UG_SITES_LIST.Text = "ultraGrid1";
            this.UG_SITES_LIST.ClickCellButton += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.UG_SITES_LIST_ClickCellButton);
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
            // CH_CHECK_ALL
            // 
            this.CH_CHECK_ALL.AutoSize = true;
            this.CH_CHECK_ALL.Location = new System.Drawing.Point(89, -1);
            this.CH_CHECK_ALL.Name = "CH_CHECK_ALL";
            this.CH_CHECK_ALL.Size = new System.Drawing.Size(109, 17);
            this.CH_CHECK_ALL.TabIndex = 5;
            this.CH_CHECK_ALL.Text = "Select all sites";
            ultraToolTipInfo4.ToolTipText = "Select/Unselect all sites...";
            this.ultraToolTipManager.SetUltraToolTip(this.CH_CHECK_ALL, ultraToolTipInfo4);
            this.CH_CHECK_ALL.UseVisualStyleBackColor = true;
            this.CH_CHECK_ALL.CheckedChanged += new System.EventHandler(this.CH_CHECK_ALL_CheckedChanged);
            // 
            // IISStopAndStarClient
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1085, 504);
            this.Controls.Add(this.GB_LIST_SITES);
            this.Controls.Add(this.GB_ACTIONS);
            this.Controls.Add(this.GB_FILTER_CLIENT);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "IISStopAndStarClient";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Stop And Star IIS for Client";
            this.Resize += new System.EventHandler(this.IISStopAndStarClient_Resize);
            this.GB_FILTER_CLIENT.ResumeLayout(false);
            this.GB_FILTER_CLIENT.PerformLayout();
            this.GB_ACTIONS.ResumeLayout(false);
            this.GB_LIST_SITES.ResumeLayout(false);
            this.GB_LIST_SITES.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UG_SITES_LIST)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UDS_SITES)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox GB_FILTER_CLIENT;
        private System.Windows.Forms.GroupBox GB_ACTIONS;
        private System.Windows.Forms.GroupBox GB_LIST_SITES;
        private Infragistics.Win.UltraWinGrid.UltraGrid UG_SITES_LIST;
        private Infragistics.Win.UltraWinDataSource.UltraDataSource UDS_SITES;
        private System.Windows.Forms.TextBox TB_CLIENT_NAME;
        private System.Windows.Forms.Label LA_CLIENT;
        private System.Windows.Forms.Button BT_START_IIS;
        private System.Windows.Forms.Button BT_STOP_IIS;
        private System.Windows.Forms.Button BT_RECYCLE_IIS;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager;
        private System.Windows.Forms.CheckBox CH_CHECK_ALL;
    }
}
