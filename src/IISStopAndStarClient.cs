/*
 * Finds IIS sites whose names contain a client filter and lets the user stop, start or recycle
 * them, either one row at a time through grid buttons or in bulk for checked rows. When the filter
 * box loses focus, LoadSitesForClient reads the sites through ServerManager into the static
 * sitesStructList, copies them into the UDS_SITES data source bound to the grid, and
 * SetWebSitesGrid then picks each row's button images from the site state. After each action the
 * handlers reload the grid and reapply the select-all checkbox, so the checkmarks follow that box
 * again. Failures inside the helper methods go to the event log instead of the screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using System.Linq;
using Microsoft.Win32;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.Misc;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using Microsoft.Web.Administration;

namespace SyraZo.Tools.ConfigDeployIIS
{
    public partial class IISStopAndStarClient : Form
    {
        /// <summary>
        /// Button images for the grid cells, filled by LoadImagesIcons; they remain null when the
        /// parameterless constructor is used or when loading fails before reaching them.
        /// </summary>
        Bitmap stop_iis_16x16;
        Bitmap start_iis_16x16;
        Bitmap recycle_iis_16x16;

        /// <summary>
        /// One site's values, all held as strings so they can be written straight into grid cells.
        /// </summary>
        public struct SitesStruct
        {
            public string  siteName;
            public string  siteID;
            /// <summary>
            /// Semicolon-terminated list of binding ports, e.g. "80;443;" for a site bound on both.
            /// </summary>
            public string  sitePort;
            public string  sitePath;
            /// <summary>
            /// Name of the IIS ObjectState value; SetWebSitesGrid and the row-button handler
            /// compare it against "Started" and "Stopped".
            /// </summary>
            public string  siteState;
        }


        /// <summary>
        /// Static, so every instance of this form shares one list; each LoadSitesForClient call
        /// replaces it, even when the filter is empty.
        /// </summary>
        public static List<SitesStruct> sitesStructList;

        /// <summary>
        /// Builds the controls only: no icons, no grid style and no filter text, so the grid's cell
        /// buttons get no images.
        /// </summary>
        public IISStopAndStarClient()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting the text does not load any sites, because the TextChanged handler is empty; the
        /// grid is filled only once the box loses focus and its Leave handler runs.
        /// </summary>
        public IISStopAndStarClient(string clientName)
        {
            InitializeComponent();

            // Load images System Icons
            LoadImagesIcons();

            // Load Grid Style
            LoadGridStyle();

            // Set Text Box
            TB_CLIENT_NAME.Text = clientName;
        }

        /// <summary>
        /// Wraps each resource's ToBitmap result in a new Bitmap; if one conversion throws, the
        /// fields after it stay null and only a warning is logged.
        /// </summary>
        private void LoadImagesIcons()
        {
            try
            {
                stop_iis_16x16 = new Bitmap(Properties.Resources.stop_iis_16x16.ToBitmap());
                start_iis_16x16 = new Bitmap(Properties.Resources.start_iis_16x16.ToBitmap());
                recycle_iis_16x16 = new Bitmap(Properties.Resources.recycle_iis_16x16.ToBitmap());
            }
            catch (Exception _Exception)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.IISStopAndStarClient.LoadImagesIcons.001 - " + _Exception.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Applies the style library and then per-column behaviour on top of the designer layout;
        /// an exception such as an unknown column key or a missing style file skips every later
        /// step and is only logged.
        /// </summary>
        private void LoadGridStyle()
        {
            try
            {
                // Set Color for Main UserControl
                this.BackColor = Color.FromArgb(222, 241, 255);

                // The file name has no folder, so it is resolved against the process's current
                // directory.
                Infragistics.Win.AppStyling.StyleManager.Load("MyStyle.isl", true, "MyStyle");
                UG_SITES_LIST.StyleLibraryName = "MyStyle";

                this.UG_SITES_LIST.DisplayLayout.Override.SelectedRowAppearance.ForeColor = Color.Black;
                // This layout-wide False is overridden further down, because the column blocks set
                // AllowUpdate True on the SitesBand band override, and a band setting takes
                // precedence over the layout one.
                this.UG_SITES_LIST.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
                this.UG_SITES_LIST.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
                // Replaces the SortMulti header click action set in the designer.
                this.UG_SITES_LIST.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.Select;
                this.UG_SITES_LIST.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.True;

                /************************* SELECTED Column *************************/
                UG_SITES_LIST.DisplayLayout.Bands["SitesBand"].Columns["SELECTED"].MaxWidth   = 18;
                UG_SITES_LIST.DisplayLayout.Bands["SitesBand"].Columns["SELECTED"].MinWidth   = 18;
                // AllowEdit lets the checkbox cell be toggled; the five data columns use
                // ActivateOnly instead, which keeps them read-only even though the band allows
                // updates.
                UG_SITES_LIST.DisplayLayout.Bands["SitesBand"].Columns["SELECTED"].CellActivation = Activation.AllowEdit;
                UG_SITES_LIST.DisplayLayout.Bands["SitesBand"].Columns["SELECTED"].CellClickAction = CellClickAction.EditAndSelectText;
                UG_SITES_LIST.DisplayLayout.Bands["SitesBand"].Columns["SELECTED"].Band.Override.AllowUpdate = DefaultableBoolean.True;
                UG_SITES_LIST.DisplayLayout.Bands["SitesBand"].Columns["SELECTED"].Header.ToolTipText = "Select/UnSelect";

                /************************* STOP_START_SITE Column *************************/
                UG_SITES_LIST.DisplayLayout.Bands["SitesBand"].Columns["STOP_START_SITE"].MaxWidth = 18;
                UG_SITES_LIST.DisplayLayout.Bands["SitesBand"].Columns["STOP_START_SITE"].MinWidth = 18;
                // This button column and the recycle column are unbound grid columns: they have no
                // UltraDataColumn in UDS_SITES, so their cells carry only what SetWebSitesGrid
                // assigns.
                UG_SITES_LIST.DisplayLayout.Bands["SitesBand"].Columns["STOP_START_SITE"].CellActivation = Activation.AllowEdit;
                UG_SITES_LIST.DisplayLayout.Bands["SitesBand"].Columns["STOP_START_SITE"].CellClickAction = CellClickAction.EditAndSelectText;
                UG_SITES_LIST.DisplayLayout.Bands["SitesBand"].Columns["STOP_START_SITE"].Band.Override.AllowUpdate = DefaultableBoolean.True;
                UG_SITES_LIST.DisplayLayout.Bands["SitesBand"].Columns["STOP_START_SITE"].Header.ToolTipText = "Stop/Start";

                /************************* RECICLE_POOLS_SITE Column *************************/
                UG_SITES_LIST.DisplayLayout.Bands["SitesBand"].Columns["RECICLE_POOLS_SITE"].MaxWidth = 18;
                UG_SITES_LIST.DisplayLayout.Bands["SitesBand"].Columns["RECICLE_POOLS_SITE"].MinWidth = 18;
                UG_SITES_LIST.DisplayLayout.Bands["SitesBand"].Columns["RECICLE_POOLS_SITE"].CellActivation = Activation.AllowEdit;
                UG_SITES_LIST.DisplayLayout.Bands["SitesBand"].Columns["RECICLE_POOLS_SITE"].CellClickAction = CellClickAction.EditAndSelectText;
                UG_SITES_LIST.DisplayLayout.Bands["SitesBand"].Columns["RECICLE_POOLS_SITE"].Band.Override.AllowUpdate = DefaultableBoolean.True;
                UG_SITES_LIST.DisplayLayout.Bands["SitesBand"].Columns["RECICLE_POOLS_SITE"].Header.ToolTipText = "Recycle";

                /************************* SiteName Column *************************/
                UG_SITES_LIST.DisplayLayout.Bands["SitesBand"].Columns["SiteName"].CellActivation = Activation.ActivateOnly;
                UG_SITES_LIST.DisplayLayout.Bands["SitesBand"].Columns["SiteName"].CellClickAction = CellClickAction.EditAndSelectText;
                UG_SITES_LIST.DisplayLayout.Bands["SitesBand"].Columns["SiteName"].Header.ToolTipText = "Site Name";

                /************************* SiteId Column *************************/
                UG_SITES_LIST.DisplayLayout.Bands["SitesBand"].Columns["SiteId"].CellActivation = Activation.ActivateOnly;
                // Like SiteName, this column can be activated and its text selected but not
                // changed.
                UG_SITES_LIST.DisplayLayout.Bands["SitesBand"].Columns["SiteId"].CellClickAction = CellClickAction.EditAndSelectText;
                UG_SITES_LIST.DisplayLayout.Bands["SitesBand"].Columns["SiteId"].Header.ToolTipText = "Site Id";

                /************************* SitePort Column *************************/
                UG_SITES_LIST.DisplayLayout.Bands["SitesBand"].Columns["SitePort"].CellActivation = Activation.ActivateOnly;
                UG_SITES_LIST.DisplayLayout.Bands["SitesBand"].Columns["SitePort"].CellClickAction = CellClickAction.EditAndSelectText;
                UG_SITES_LIST.DisplayLayout.Bands["SitesBand"].Columns["SitePort"].Header.ToolTipText = "Site Port";

                /************************* SitePath Column *************************/
                UG_SITES_LIST.DisplayLayout.Bands["SitesBand"].Columns["SitePath"].CellActivation = Activation.ActivateOnly;
                UG_SITES_LIST.DisplayLayout.Bands["SitesBand"].Columns["SitePath"].CellClickAction = CellClickAction.EditAndSelectText;
                UG_SITES_LIST.DisplayLayout.Bands["SitesBand"].Columns["SitePath"].Header.ToolTipText = "Site Port";

                /************************* SiteState Column *************************/
                UG_SITES_LIST.DisplayLayout.Bands["SitesBand"].Columns["SiteState"].CellActivation = Activation.ActivateOnly;
                UG_SITES_LIST.DisplayLayout.Bands["SitesBand"].Columns["SiteState"].CellClickAction = CellClickAction.EditAndSelectText;
                UG_SITES_LIST.DisplayLayout.Bands["SitesBand"].Columns["SiteState"].Header.ToolTipText = "Site State";
            }
            catch (Exception _Exception)
            {
                // StackFrame(0, true) reports a file line only when debug symbols are present;
                // otherwise GetFileLineNumber gives 0.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.IISStopAndStarClient.LoadGridStyle.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + _Exception.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Rebuilds the site list and grid for a name filter; a null or empty filter resets
        /// sitesStructList but leaves the grid rows untouched.
        /// </summary>
        private void LoadSitesForClient(string client_name)
        {
            try
            {
                sitesStructList = new List<SitesStruct>();

                if (!String.IsNullOrEmpty(client_name))
                {
                    // Reads the site configuration of the local IIS through
                    // Microsoft.Web.Administration.
                    ServerManager serverManager = new ServerManager();
                    SitesStruct sitesStruct = new SitesStruct();
                    foreach (Site site in serverManager.Sites)
                    {
                        // Match is a case-insensitive substring test: the filter "acme" matches
                        // both "ACME_Web" and "OldAcme".
                        if (site.Name.ToUpper().Contains(client_name.ToUpper()))
                        {
                            // A fresh struct for each match, so values from an earlier site do not
                            // carry over.
                            sitesStruct = new SitesStruct();
                            sitesStruct.siteName = site.Name;
                            sitesStruct.siteID = site.Id.ToString();
                            // Starting from an empty string lets the loop below append each port;
                            // bindings on 80 and 443 give "80;443;".
                            sitesStruct.sitePort = "";
                            // Bindings without an IP endpoint (e.g. net.tcp) have no port to show.
                            foreach (Microsoft.Web.Administration.Binding binding in site.Bindings)
                            { if (binding.EndPoint != null) sitesStruct.sitePort = sitesStruct.sitePort + binding.EndPoint.Port.ToString() + ";"; }
                            // The path comes from the first application's first virtual directory,
                            // which is taken to be the site root. A site with no applications or
                            // directories gets an empty path.
                            sitesStruct.sitePath = site.Applications.Count > 0 && site.Applications[0].VirtualDirectories.Count > 0 ? site.Applications[0].VirtualDirectories[0].PhysicalPath : "";
                            // ToString yields the enum name, e.g. "Started" or "Stopped"; any
                            // other state gets no button images in SetWebSitesGrid.
                            sitesStruct.siteState = site.State.ToString();

                            sitesStructList.Add(sitesStruct);
                        }
                    }
                    // The strings have already been copied into the list, so the manager is no
                    // longer needed for the grid fill.
                    serverManager.Dispose();
                    GC.Collect();

                    // A filter that matches no site empties the grid too.
                    this.UDS_SITES.Rows.SetCount(sitesStructList.Count);
                    // Position in UDS_SITES, kept in step with the order of sitesStructList.
                    int row_index = 0;
                    foreach (SitesStruct site in sitesStructList)
                    {
                        // Each pass sets the row count to row_index + 1, so the row written next
                        // always exists; after the last pass the count equals the list's count.
                        this.UDS_SITES.Rows.SetCount(row_index + 1);
                        // Cell keys must match the UltraDataColumn names declared for UDS_SITES in
                        // the designer.
                        UltraDataRow row = UDS_SITES.Rows[row_index];
                        row["SiteName"] = site.siteName;
                        row["SiteId"] = site.siteID;
                        row["SitePort"] = site.sitePort;
                        row["SitePath"] = site.sitePath;
                        row["SiteState"] = site.siteState;
                        row_index++;
                    }

                    // SELECTED is an unbound grid column, so its value lives only in the grid
                    // rows; every reload clears it, and callers then use SelectUnselectAll to set
                    // it again.
                    foreach (UltraGridRow row in UG_SITES_LIST.Rows)
                    { row.Cells["SELECTED"].Value = false; }

                    // Runs after the rows exist, because button images are assigned per grid row.
                    SetWebSitesGrid();
                }
            }
            catch (Exception _Exception)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.IISStopAndStarClient.LoadSitesForClient.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + _Exception.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Stopped sites get the start icon and started sites get the stop icon, so the button
        /// shows the action a click will perform; the recycle button gets the same image in both
        /// cases.
        /// </summary>
        private void SetWebSitesGrid()
        {
            try
            {
                foreach (UltraGridRow row in UG_SITES_LIST.Rows)
                {
                    // SiteState is filled for every row by LoadSitesForClient, so ToString has a
                    // value to work on here.
                    if (row.Cells["SiteState"].Value.ToString() == "Stopped")
                    {
                        row.Cells["STOP_START_SITE"].ButtonAppearance.ImageBackground = start_iis_16x16;
                        row.Cells["STOP_START_SITE"].ButtonAppearance.Image = start_iis_16x16;
                        row.Cells["STOP_START_SITE"].ButtonAppearance.ImageVAlign = VAlign.Middle;
                        row.Cells["STOP_START_SITE"].ButtonAppearance.ImageHAlign = HAlign.Center;
                        row.Cells["STOP_START_SITE"].ToolTipText = "Start Site...";
                        row.Cells["RECICLE_POOLS_SITE"].ButtonAppearance.ImageBackground = recycle_iis_16x16;
                        row.Cells["RECICLE_POOLS_SITE"].ButtonAppearance.Image = recycle_iis_16x16;
                        row.Cells["RECICLE_POOLS_SITE"].ButtonAppearance.ImageVAlign = VAlign.Middle;
                        row.Cells["RECICLE_POOLS_SITE"].ButtonAppearance.ImageHAlign = HAlign.Center;
                        row.Cells["RECICLE_POOLS_SITE"].ToolTipText = "Recycle Site...";
                    }
                    else if (row.Cells["SiteState"].Value.ToString() == "Started")
                    {
                        row.Cells["STOP_START_SITE"].ButtonAppearance.ImageBackground = stop_iis_16x16;
                        row.Cells["STOP_START_SITE"].ButtonAppearance.Image = stop_iis_16x16;
                        row.Cells["STOP_START_SITE"].ButtonAppearance.ImageVAlign = VAlign.Middle;
                        row.Cells["STOP_START_SITE"].ButtonAppearance.ImageHAlign = HAlign.Center;
                        row.Cells["STOP_START_SITE"].ToolTipText = "Stop Site...";
                        row.Cells["RECICLE_POOLS_SITE"].ButtonAppearance.ImageBackground = recycle_iis_16x16;
                        row.Cells["RECICLE_POOLS_SITE"].ButtonAppearance.Image = recycle_iis_16x16;
                        row.Cells["RECICLE_POOLS_SITE"].ButtonAppearance.ImageVAlign = VAlign.Middle;
                        row.Cells["RECICLE_POOLS_SITE"].ButtonAppearance.ImageHAlign = HAlign.Center;
                        row.Cells["RECICLE_POOLS_SITE"].ToolTipText = "Recycle Site...";
                    }
                }

                UG_SITES_LIST.DisplayLayout.Bands["SitesBand"].PerformAutoResizeColumns(false, PerformAutoSizeType.None);
            }
            catch (Exception _Exception)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.IISStopAndStarClient.SetWebSitesGrid.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + _Exception.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Stops the site whose name equals site_name exactly (case-sensitive). Returns true
        /// whenever no exception occurs, including when the site is missing or stays running; it
        /// returns false only from the catch. Callers ignore the result.
        /// </summary>
        private bool StopWebSite(string site_name)
        {
            try
            {
                ServerManager serverManager = new ServerManager();

                Site website = serverManager.Sites.FirstOrDefault(s => s.Name == site_name);
                if (website != null)
                {
                    website.Stop();

                    // State is read right after Stop, so the log records the state IIS reports at
                    // that moment.
                    if (website.State == ObjectState.Stopped)
                    {
                        LogClassWriter.WriteInEventViewer("SyraZo.Tools.IISStopAndStarClient.StopWebSite.002 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - Website " + site_name + " stoped!", EventLogEntryType.Warning, "DBG");
                    }
                    else
                    {
                        LogClassWriter.WriteInEventViewer("SyraZo.Tools.IISStopAndStarClient.StopWebSite.003 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - Could not stop website " + site_name + " !", EventLogEntryType.Warning, "ERR");
                    }
                }
                else
                {
                    LogClassWriter.WriteInEventViewer("SyraZo.Tools.IISStopAndStarClient.StopWebSite.004 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - Could not find website " + site_name + " !", EventLogEntryType.Warning, "ERR");
                }
                return true;
            }
            catch (Exception _Exception)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.IISStopAndStarClient.StopWebSite.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + _Exception.Message, EventLogEntryType.Warning, "ERR");

                return false;
            }          
        }

        /// <summary>
        /// Mirror of StopWebSite: exact-name lookup, log on success, missing site or a site that is
        /// not started, true unless an exception occurs.
        /// </summary>
        private bool StartWebSite(string site_name)
        {
            try
            {
                ServerManager serverManager = new ServerManager();

                Site website = serverManager.Sites.FirstOrDefault(s => s.Name == site_name);
                if (website != null)
                {
                    website.Start();

                    if (website.State == ObjectState.Started)
                    {
                        LogClassWriter.WriteInEventViewer("SyraZo.Tools.IISStopAndStarClient.StartWebSite.002 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - Website " + site_name + " started!", EventLogEntryType.Warning, "DBG");
                    }
                    else
                    {
                        LogClassWriter.WriteInEventViewer("SyraZo.Tools.IISStopAndStarClient.StartWebSite.003 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - Could not star website " + site_name + " !", EventLogEntryType.Warning, "ERR");
                    }
                }
                else
                {
                    LogClassWriter.WriteInEventViewer("SyraZo.Tools.IISStopAndStarClient.StartWebSite.004 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - Could not find website " + site_name + " !", EventLogEntryType.Warning, "ERR");
                }
                return true;
            }
            catch (Exception _Exception)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.IISStopAndStarClient.StartWebSite.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + _Exception.Message, EventLogEntryType.Warning, "ERR");

                return false;
            }
        }

        /// <summary>
        /// Recycles every application pool whose name equals pool_name exactly; if none matches,
        /// for instance for the empty string GetPoolNameForSite returns on failure, nothing happens
        /// and the result is still true.
        /// </summary>
        private bool RecyclePool(string pool_name)
        {
            try
            {
                ServerManager serverManager = new ServerManager();

                ApplicationPoolCollection appPools = serverManager.ApplicationPools;

                foreach (ApplicationPool oPool in appPools)
                {
                    if (oPool.Name == pool_name)
                    {
                        oPool.Recycle();
                    }
                }
                // Commit and dispose run only after the loop, once every matching pool has been
                // recycled.
                serverManager.CommitChanges();
                serverManager.Dispose();
                GC.Collect();

                return true;
            }
            catch (Exception _Exception)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.IISStopAndStarClient.RecyclePool.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + _Exception.Message, EventLogEntryType.Warning, "ERR");

                return false;
            }
        }

        /// <summary>
        /// Returns the pool name of the first application in the site's Applications collection,
        /// because the loop returns on its first pass; it returns an empty string for a missing
        /// site, a site without applications, or an error.
        /// </summary>
        private string GetPoolNameForSite(string site_name)
        {
            try
            {
                ServerManager serverManager = new ServerManager();

                Site website = serverManager.Sites.FirstOrDefault(s => s.Name == site_name);
                if (website != null)
                {
                    foreach (Microsoft.Web.Administration.Application app in website.Applications)
                    {
                        return app.ApplicationPoolName;
                    }
                }
                else
                {
                    LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.GetPoolNameForSite.004 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - Could not find website " + site_name + " !", EventLogEntryType.Warning, "ERR");
                }
                return "";
            }
            catch (Exception _Exception)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.GetPoolNameForSite.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + _Exception.Message, EventLogEntryType.Warning, "ERR");
                return "";
            }
        }
        
        /// <summary>
        /// Same logic as CH_CHECK_ALL_CheckedChanged; the action handlers call it after a reload,
        /// which cleared SELECTED, so when the box is checked every reloaded row becomes checked
        /// again.
        /// </summary>
        private void SelectUnselectAll()
        {
            try
            {
                if (CH_CHECK_ALL.Checked == true)
                {
                    foreach (UltraGridRow row in UG_SITES_LIST.Rows)
                    { row.Cells["SELECTED"].Value = true; }
                    CH_CHECK_ALL.Text = "Unselect all sites";
                }
                else
                {
                    foreach (UltraGridRow row in UG_SITES_LIST.Rows)
                    { row.Cells["SELECTED"].Value = false; }
                    CH_CHECK_ALL.Text = "Select all sites";
                }
            }
            catch (Exception _Exception)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.SelectUnselectAll.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + _Exception.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Typing does not filter anything; the list is reloaded only when the box loses focus.
        /// </summary>
        private void TB_CLIENT_NAME_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Fires when focus moves away from the box, e.g. on Tab or on a click into the grid or a
        /// button.
        /// </summary>
        private void TB_CLIENT_NAME_Leave(object sender, EventArgs e)
        {
            LoadSitesForClient(TB_CLIENT_NAME.Text);
        }

        /// <summary>
        /// Stops every checked site, then reloads so the SiteState column and the button icons show
        /// the new states.
        /// </summary>
        private void BT_STOP_IIS_Click(object sender, EventArgs e)
        {
            bool someSelect = false;
            foreach (UltraGridRow row in UG_SITES_LIST.Rows)
            {               
                // The checkbox cell holds a bool, so the test compares its text with "True"; rows
                // whose SELECTED value was never set hold null and are skipped.
                if (row.Cells["SELECTED"].Value != null && row.Cells["SELECTED"].Value.ToString() == "True")
                {
                    // StopWebSite catches its own exceptions, so a failure on one site does not
                    // end the loop.
                    StopWebSite(row.Cells["SiteName"].Value.ToString());
                    someSelect = true;
                }                    
            }

            // Reload and reselect run even when no row was checked, before the warning appears.
            LoadSitesForClient(TB_CLIENT_NAME.Text);
            SelectUnselectAll();
            if (someSelect == false)
            {
                MessageBox.Show("No site has selected to stop!!", "Validation!",
                  MessageBoxButtons.OK, MessageBoxIcon.Warning,
                  MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Same flow as the stop handler, calling StartWebSite for each checked row.
        /// </summary>
        private void BT_START_IIS_Click(object sender, EventArgs e)
        {
            bool someSelect = false;
            foreach (UltraGridRow row in UG_SITES_LIST.Rows)
            {
                if (row.Cells["SELECTED"].Value != null && row.Cells["SELECTED"].Value.ToString() == "True")
                {
                    StartWebSite(row.Cells["SiteName"].Value.ToString());
                    someSelect = true;
                }
            }

            LoadSitesForClient(TB_CLIENT_NAME.Text);
            SelectUnselectAll();
            if (someSelect == false)
            {
                MessageBox.Show("No site has selected to start!!", "Validation!",
                  MessageBoxButtons.OK, MessageBoxIcon.Warning,
                  MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Each checked row causes two ServerManager lookups: one finds the site's first pool name,
        /// the other recycles that pool.
        /// </summary>
        private void BT_RECYCLE_IIS_Click(object sender, EventArgs e)
        {
            bool someSelect = false;
            foreach (UltraGridRow row in UG_SITES_LIST.Rows)
            {
                if (row.Cells["SELECTED"].Value != null && row.Cells["SELECTED"].Value.ToString() == "True")
                {
                    RecyclePool(GetPoolNameForSite(row.Cells["SiteName"].Value.ToString()));
                    someSelect = true;
                }
            }

            LoadSitesForClient(TB_CLIENT_NAME.Text);
            SelectUnselectAll();
            if (someSelect == false)
            {
                MessageBox.Show("No site has selected to recycle!!", "Validation!",
                  MessageBoxButtons.OK, MessageBoxIcon.Warning,
                  MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// The state of the active row decides the action: a "Stopped" site is started, a "Started"
        /// site is stopped, and other states do nothing; the recycle button acts whatever the
        /// state.
        /// </summary>
        private void UG_SITES_LIST_ClickCellButton(object sender, CellEventArgs e)
        {
            if (e.Cell.Column.Key == "STOP_START_SITE" && UG_SITES_LIST.ActiveRow.Cells["SiteState"].Value.ToString() == "Stopped")
            { StartWebSite(UG_SITES_LIST.ActiveRow.Cells["SiteName"].Value.ToString()); }

            else if (e.Cell.Column.Key == "STOP_START_SITE" && UG_SITES_LIST.ActiveRow.Cells["SiteState"].Value.ToString() == "Started")
            { StopWebSite(UG_SITES_LIST.ActiveRow.Cells["SiteName"].Value.ToString()); }
                
            else if (e.Cell.Column.Key == "RECICLE_POOLS_SITE")
            { RecyclePool(GetPoolNameForSite(UG_SITES_LIST.ActiveRow.Cells["SiteName"].Value.ToString())); }

            // The grid is reloaded after every button click, even when no branch above matched.
            LoadSitesForClient(TB_CLIENT_NAME.Text);
            SelectUnselectAll();
        }

        /// <summary>
        /// Fires whenever Checked changes, including programmatic changes, and sets SELECTED on
        /// every current row; the label shows what the next click will do.
        /// </summary>
        private void CH_CHECK_ALL_CheckedChanged(object sender, EventArgs e)
        {
            if (CH_CHECK_ALL.Checked == true)
            {
                foreach (UltraGridRow row in UG_SITES_LIST.Rows)
                { row.Cells["SELECTED"].Value = true; }
                CH_CHECK_ALL.Text = "Unselect all sites";
            }
            else
            {
                foreach (UltraGridRow row in UG_SITES_LIST.Rows)
                { row.Cells["SELECTED"].Value = false; }
                CH_CHECK_ALL.Text = "Select all sites";
            }
        }

        private void IISStopAndStarClient_Resize(object sender, EventArgs e)
        {
            // Keeps the filter box width in step with the form's outer width; a form 1200 pixels
            // wide gives a box 1080 pixels wide.
            TB_CLIENT_NAME.Width = this.Width - 120;
        }
    }
}
