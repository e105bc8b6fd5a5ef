/*
 * Fills the client part of the IIS deployment form from the loaded installer configuration and
 * shows how each configured web application compares with the local IIS. A client name and an
 * environment name of Production, Quality or Development select one environment of the matching
 * client in installer.Clients.Client. Its first IIS entry fills the site and pool text boxes, and
 * its applications, database credentials and dictionary entries fill UDS_WEBSITES, UDS_DATA_BASE
 * and UDS_DICTIONARY. LoadWebSitesData reads UT_SITE_NAME.Text, so LoadIISData must run first for
 * the same client and environment; LoadWebSitesData then calls SetWebSitesGrid, which styles cells
 * from IIS lookups and the install folder. Every method catches its own exceptions and writes them
 * to the event log as warnings instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using Ionic.Zip;
using Newtonsoft.Json;
using Infragistics.Win;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Microsoft.Web.Administration;
using static SyraZo.Tools.ConfigDeployIIS.Form_Install_IIS_V3;

namespace SyraZo.Tools.ConfigDeployIIS
{
    public partial class Form_Install_IIS_V2 : Form
    {
        #region ClientsFormControl
        /// <summary>
        /// Empties every text box and all four data sources, including the install logs, and leaves
        /// the client selection as it is. CleanFromProductChange also drops the client selection
        /// but keeps the install logs.
        /// </summary>
        private void CleanFrom()
        {
            try
            {
                UT_SITE_NAME.Text = "";
                UT_INSTALL_FOLDER.Text = "";
                UT_POOL_NAME.Text = "";
                UT_SITE_PORT.Text = "";
                UT_SITE_ID.Text = "";
                UT_FRAMEWORK.Text = "";
                UT_POOL_TYPE.Text = "";
                UT_POOL_IDENTITY.Text = "";
                UT_POOL_USER.Text = "";
                UT_POOL_PASSWORD.Text = "";

                // Clearing rows here matters because the loaders below start writing at row zero
                // and only shrink the source when their list has at least one item, so an empty
                // list would otherwise leave the previous client's rows on screen.
                UDS_WEBSITES.Rows.Clear();
                UDS_DATA_BASE.Rows.Clear();
                UDS_DICTIONARY.Rows.Clear();
                UDS_INSTALL_LOGS.Rows.Clear();
            }
            catch (Exception ex)
            {
                // Any exception is only logged. The tag, the line number from StackFrame (0 when
                // no symbol file is present) and the message go to the event viewer as a warning,
                // and the form stays as far as the reset got.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.CleanFrom.001 (Line:" +
                    new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Resets the client part of the form when another product is picked. The client combo
        /// loses its selection, the text boxes and the three client data sources are emptied, and
        /// UDS_INSTALL_LOGS is left for LoadInstallLogsData to replace.
        /// </summary>
        private void CleanFromProductChange()
        {
            try
            {
                // Setting -1 leaves UC_CLIENTS with no selected item, so no client is shown as
                // chosen for the newly picked product.
                UC_CLIENTS.SelectedIndex = -1;
                UT_SITE_NAME.Text = "";
                UT_INSTALL_FOLDER.Text = "";
                UT_POOL_NAME.Text = "";
                UT_SITE_PORT.Text = "";
                UT_SITE_ID.Text = "";
                UT_FRAMEWORK.Text = "";
                UT_POOL_TYPE.Text = "";
                UT_POOL_IDENTITY.Text = "";
                UT_POOL_USER.Text = "";
                UT_POOL_PASSWORD.Text = "";

                UDS_WEBSITES.Rows.Clear();
                UDS_DATA_BASE.Rows.Clear();
                UDS_DICTIONARY.Rows.Clear();
            }
            catch (Exception ex)
            {
                // The tag text is the same as in CleanFrom, so only the line number in the entry
                // tells the two resets apart.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.CleanFrom.001 (Line:" +
                    new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Copies the first IIS definition of the chosen environment into the site and pool text
        /// boxes. Each client whose Name equals ClientName exactly is handled in turn, so with
        /// duplicate names the last one's values remain. An environment name other than the three
        /// checked values leaves the boxes unchanged.
        /// </summary>
        private void LoadIISData(string ClientName, string ConfigurationType)
        {
            try
            {
                // If installer or its client list is null, the loop throws and the catch logs it,
                // with no box changed.
                foreach (InstallerClientsClient client in installer.Clients.Client)
                {
                    if (client.Name == ClientName)
                    {
                        // The three branches are separate ifs on exact, case-sensitive strings, so
                        // for example "production" matches none of them.
                        if (ConfigurationType == "Production")
                        {
                            // Only IIS[0] is read. An empty IIS collection throws here, and the
                            // catch leaves every box as it was. UT_SITE_NAME set here is the site
                            // that LoadWebSitesData later looks up in IIS.
                            UT_SITE_NAME.Text = client.Configuration.ProductionEnvironment.IIS[0].Name;
                            UT_INSTALL_FOLDER.Text = client.Configuration.ProductionEnvironment.IIS[0].InstalationFolder;
                            UT_SITE_PORT.Text = client.Configuration.ProductionEnvironment.IIS[0].Port;
                            UT_SITE_ID.Text = client.Configuration.ProductionEnvironment.IIS[0].Id;
                            // Framework, PoolType and PoolIdentityType go through ToString, while
                            // the other fields are assigned directly as text.
                            UT_FRAMEWORK.Text = client.Configuration.ProductionEnvironment.IIS[0].Framework.ToString();
                            UT_POOL_TYPE.Text = client.Configuration.ProductionEnvironment.IIS[0].PoolType.ToString();
                            UT_POOL_IDENTITY.Text = client.Configuration.ProductionEnvironment.IIS[0].PoolIdentityType.ToString();
                            UT_POOL_USER.Text = client.Configuration.ProductionEnvironment.IIS[0].PoolUserName;
                            UT_POOL_PASSWORD.Text = client.Configuration.ProductionEnvironment.IIS[0].PoolPassword;
                            UT_POOL_NAME.Text = client.Configuration.ProductionEnvironment.IIS[0].ApplicationPool;
                        }
                        // Mirrors the Production branch field for field, reading
                        // QualityEnvironment instead.
                        if (ConfigurationType == "Quality")
                        {
                            UT_SITE_NAME.Text = client.Configuration.QualityEnvironment.IIS[0].Name;
                            UT_INSTALL_FOLDER.Text = client.Configuration.QualityEnvironment.IIS[0].InstalationFolder;
                            UT_SITE_PORT.Text = client.Configuration.QualityEnvironment.IIS[0].Port;
                            UT_SITE_ID.Text = client.Configuration.QualityEnvironment.IIS[0].Id;
                            UT_FRAMEWORK.Text = client.Configuration.QualityEnvironment.IIS[0].Framework.ToString();
                            UT_POOL_TYPE.Text = client.Configuration.QualityEnvironment.IIS[0].PoolType.ToString();
                            UT_POOL_IDENTITY.Text = client.Configuration.QualityEnvironment.IIS[0].PoolIdentityType.ToString();
                            UT_POOL_USER.Text = client.Configuration.QualityEnvironment.IIS[0].PoolUserName;
                            UT_POOL_PASSWORD.Text = client.Configuration.QualityEnvironment.IIS[0].PoolPassword;
                            UT_POOL_NAME.Text = client.Configuration.QualityEnvironment.IIS[0].ApplicationPool;
                        }
                        // Same mapping again, read from DevelopmentEnvironment.
                        if (ConfigurationType == "Development")
                        {
                            UT_SITE_NAME.Text = client.Configuration.DevelopmentEnvironment.IIS[0].Name;
                            UT_INSTALL_FOLDER.Text = client.Configuration.DevelopmentEnvironment.IIS[0].InstalationFolder;
                            UT_SITE_PORT.Text = client.Configuration.DevelopmentEnvironment.IIS[0].Port;
                            UT_SITE_ID.Text = client.Configuration.DevelopmentEnvironment.IIS[0].Id;
                            UT_FRAMEWORK.Text = client.Configuration.DevelopmentEnvironment.IIS[0].Framework.ToString();
                            UT_POOL_TYPE.Text = client.Configuration.DevelopmentEnvironment.IIS[0].PoolType.ToString();
                            UT_POOL_IDENTITY.Text = client.Configuration.DevelopmentEnvironment.IIS[0].PoolIdentityType.ToString();
                            UT_POOL_USER.Text = client.Configuration.DevelopmentEnvironment.IIS[0].PoolUserName;
                            UT_POOL_PASSWORD.Text = client.Configuration.DevelopmentEnvironment.IIS[0].PoolPassword;
                            UT_POOL_NAME.Text = client.Configuration.DevelopmentEnvironment.IIS[0].ApplicationPool;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The logged tag says LoadClients rather than this method's name, so search the
                // event log by that text.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadClients.001 (Line:" +
                    new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Writes one UDS_WEBSITES row for each application of the chosen environment's first IIS
        /// entry, together with its FolderState. The state is Converted when the site named in
        /// UT_SITE_NAME exists and has a virtual directory for the application's folder, and
        /// NotConverted otherwise. SetWebSitesGrid then turns these rows into images, colours and
        /// tooltips.
        /// </summary>
        private void LoadWebSitesData(string ClientName, string ConfigurationType)
        {
            try
            {
                // The resize and SetWebSitesGrid calls sit inside this loop but outside the name
                // test, so they run once for every client in the list, whether or not its name
                // matches.
                foreach (InstallerClientsClient client in installer.Clients.Client)
                {
                    if (client.Name == ClientName)
                    {
                        if (ConfigurationType == "Production")
                        {
                            // index counts the rows written so far. SetCount(index + 1) grows the
                            // source by one row before each write, and the first call cuts it to a
                            // single row, which drops the rows of an earlier load. Example: two
                            // applications give SetCount(1), write row 0, then SetCount(2), write
                            // row 1. An empty Application list leaves the earlier rows in place.
                            int index = 0;
                            foreach (IISDefinitionType iisDefinition in client.Configuration.ProductionEnvironment.IIS[0].Application)
                            {
                                UDS_WEBSITES.Rows.SetCount(index + 1);

                                UltraDataRow rowObj = UDS_WEBSITES.Rows[index];
                                rowObj["Name"] = iisDefinition.Name;
                                rowObj["InstalationFolder"] = iisDefinition.InstalationFolder;
                                rowObj["ApplicationPool"] = iisDefinition.ApplicationPool;
                                // These values come from each application, so a row can differ
                                // from the site-level framework and pool shown in the text boxes.
                                rowObj["Framework"] = iisDefinition.Framework;
                                rowObj["Architecture"] = iisDefinition.Architecture;
                                rowObj["PoolType"] = iisDefinition.PoolType;
                                rowObj["PoolIdentityType"] = iisDefinition.PoolIdentityType;
                                rowObj["PoolUserName"] = iisDefinition.PoolUserName;
                                rowObj["PoolPassword"] = iisDefinition.PoolPassword;
                                // The site name is read from the text box, not from the client
                                // data, so it reflects whatever LoadIISData last wrote there.
                                if (VerifyWebSiteExists(UT_SITE_NAME.Text))
                                {
                                    // The application's InstalationFolder value is the directory
                                    // looked for under that site.
                                    if (VerifyVirtualDirExists(UT_SITE_NAME.Text, iisDefinition.InstalationFolder))
                                    {
                                        rowObj["FolderState"] = "Converted";
                                    }
                                    else
                                    {
                                        rowObj["FolderState"] = "NotConverted";
                                    }
                                }
                                else
                                {
                                    // When the site itself is missing, no application can sit
                                    // under it, so the row is marked NotConverted without a
                                    // virtual-directory check.
                                    rowObj["FolderState"] = "NotConverted";
                                }
                                index++;
                            }
                        }

                        // Same row mapping and IIS checks as the Production branch, over
                        // QualityEnvironment.
                        if (ConfigurationType == "Quality")
                        {
                            int index = 0;
                            foreach (IISDefinitionType iisDefinition in client.Configuration.QualityEnvironment.IIS[0].Application)
                            {
                                UDS_WEBSITES.Rows.SetCount(index + 1);

                                UltraDataRow rowObj = UDS_WEBSITES.Rows[index];
                                rowObj["Name"] = iisDefinition.Name;
                                rowObj["InstalationFolder"] = iisDefinition.InstalationFolder;
                                rowObj["ApplicationPool"] = iisDefinition.ApplicationPool;
                                rowObj["Framework"] = iisDefinition.Framework;
                                rowObj["Architecture"] = iisDefinition.Architecture;
                                rowObj["PoolType"] = iisDefinition.PoolType;
                                rowObj["PoolIdentityType"] = iisDefinition.PoolIdentityType;
                                rowObj["PoolUserName"] = iisDefinition.PoolUserName;
                                rowObj["PoolPassword"] = iisDefinition.PoolPassword;
                                if (VerifyWebSiteExists(UT_SITE_NAME.Text))
                                {
                                    if (VerifyVirtualDirExists(UT_SITE_NAME.Text, iisDefinition.InstalationFolder))
                                    {
                                        rowObj["FolderState"] = "Converted";
                                    }
                                    else
                                    {
                                        rowObj["FolderState"] = "NotConverted";
                                    }
                                }
                                else
                                {
                                    rowObj["FolderState"] = "NotConverted";
                                }
                                index++;
                            }
                        }
                        // Same again, over DevelopmentEnvironment.
                        if (ConfigurationType == "Development")
                        {
                            int index = 0;
                            foreach (IISDefinitionType iisDefinition in client.Configuration.DevelopmentEnvironment.IIS[0].Application)
                            {
                                UDS_WEBSITES.Rows.SetCount(index + 1);

                                UltraDataRow rowObj = UDS_WEBSITES.Rows[index];
                                rowObj["Name"] = iisDefinition.Name;
                                rowObj["InstalationFolder"] = iisDefinition.InstalationFolder;
                                rowObj["ApplicationPool"] = iisDefinition.ApplicationPool;
                                rowObj["Framework"] = iisDefinition.Framework;
                                rowObj["Architecture"] = iisDefinition.Architecture;
                                rowObj["PoolType"] = iisDefinition.PoolType;
                                rowObj["PoolIdentityType"] = iisDefinition.PoolIdentityType;
                                rowObj["PoolUserName"] = iisDefinition.PoolUserName;
                                rowObj["PoolPassword"] = iisDefinition.PoolPassword;
                                if (VerifyWebSiteExists(UT_SITE_NAME.Text))
                                {
                                    if (VerifyVirtualDirExists(UT_SITE_NAME.Text, iisDefinition.InstalationFolder))
                                    {
                                        rowObj["FolderState"] = "Converted";
                                    }
                                    else
                                    {
                                        rowObj["FolderState"] = "NotConverted";
                                    }
                                }
                                else
                                {
                                    rowObj["FolderState"] = "NotConverted";
                                }
                                index++;
                            }
                        }
                    }

                    // Columns are sized to the new content before SetWebSitesGrid restyles the
                    // cells, and SetWebSitesGrid sizes them again at its end.
                    UG_WEB_SITES.DisplayLayout.Bands["WebSitesBand"].PerformAutoResizeColumns(false, PerformAutoSizeType.None);
                    SetWebSitesGrid();
                }
            }
            catch (Exception ex)
            {
                // A failure on any row stops the load there. Rows written before it stay, and
                // SetWebSitesGrid is not reached.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadWebSitesData.001 (Line:" +
                    new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Styles each row of UG_WEB_SITES. The row gets a state image and tooltip from its
        /// FolderState cell, a Name colour showing whether the application's folder is waiting in
        /// the product's install folder, and colours for the pool, framework, architecture and
        /// identity cells. The colour first given to the ApplicationPool cell is read back to
        /// choose how the three dependent cells are checked.
        /// </summary>
        private void SetWebSitesGrid()
        {
            try
            {
                // Rows are read from the grid, so this needs the Name, FolderState,
                // ApplicationPool, Framework, PoolIdentityType and STATE_IMG columns to be present
                // in UG_WEB_SITES.
                foreach (UltraGridRow row in UG_WEB_SITES.Rows)
                {
                    // A null FolderState value makes ToString throw, which the catch logs and
                    // which leaves the remaining rows unstyled. A string matching none of the
                    // branches leaves the image and tooltip as they were.
                    if (row.Cells["FolderState"].Value.ToString() == "Converted")
                    {
                        // The same image goes on the button and on the normal and active
                        // appearances, so it shows whether or not the cell is active.
                        row.Cells["STATE_IMG"].ButtonAppearance.ImageBackground = converted;
                        row.Cells["STATE_IMG"].ButtonAppearance.Image = converted;
                        row.Cells["STATE_IMG"].Appearance.ImageBackground = converted;
                        row.Cells["STATE_IMG"].ActiveAppearance.ImageBackground = converted;
                        row.Cells["STATE_IMG"].ToolTipText = "Folder converted to Application!!";
                    }
                    else if (row.Cells["FolderState"].Value.ToString() == "NotConverted")
                    {
                        row.Cells["STATE_IMG"].ButtonAppearance.ImageBackground = not_converted;
                        row.Cells["STATE_IMG"].ButtonAppearance.Image = not_converted;
                        row.Cells["STATE_IMG"].Appearance.ImageBackground = not_converted;
                        row.Cells["STATE_IMG"].ActiveAppearance.ImageBackground = not_converted;
                        row.Cells["STATE_IMG"].ToolTipText = "Folder not converted to Application!!";
                    }
                    else if (row.Cells["FolderState"].Value.ToString() == "ErroConverting")
                    {
                        row.Cells["STATE_IMG"].ButtonAppearance.ImageBackground = error_converting;
                        row.Cells["STATE_IMG"].ButtonAppearance.Image = error_converting;
                        row.Cells["STATE_IMG"].Appearance.ImageBackground = error_converting;
                        row.Cells["STATE_IMG"].ActiveAppearance.ImageBackground = error_converting;
                        row.Cells["STATE_IMG"].ToolTipText = "Error converting to Application!!";
                    }
                    else if (string.IsNullOrEmpty(row.Cells["FolderState"].Value.ToString()))
                    {
                        row.Cells["STATE_IMG"].ButtonAppearance.ImageBackground = not_converted;
                        row.Cells["STATE_IMG"].ButtonAppearance.Image = not_converted;
                        row.Cells["STATE_IMG"].Appearance.ImageBackground = not_converted;
                        row.Cells["STATE_IMG"].ActiveAppearance.ImageBackground = not_converted;
                        row.Cells["STATE_IMG"].ToolTipText = "Folder not converted to Application!!";
                    }

                    // The path is built by plain concatenation of the install folder, the active
                    // product, 000_ToInstall and the application name. Example: C:\Deploy, product
                    // Portal and name Api give C:\Deploy\Portal\000_ToInstall\Api. With no active
                    // product row, ActiveRow is null and the call throws.
                    DirectoryInfo dir = new DirectoryInfo(TB_INSTALL_FOLDER.Text + "\\" + UG_PRODUCTS.ActiveRow.Cells["Product"].Value.ToString() + "\\000_ToInstall\\" +
                        row.Cells["Name"].Value.ToString());
                    // A blue Name means the application's files are present to be installed, and
                    // black means they are not.
                    if (dir.Exists)
                    {
                        row.Cells["Name"].ActiveAppearance.ForeColor = Color.Blue;
                        row.Cells["Name"].Appearance.ForeColor = Color.Blue;
                        row.Cells["Name"].SelectedAppearance.ForeColor = Color.Blue;
                        row.Cells["Name"].ToolTipText = "Webservice in folder to install!!";
                    }
                    else
                    {
                        row.Cells["Name"].ActiveAppearance.ForeColor = Color.Black;
                        row.Cells["Name"].Appearance.ForeColor = Color.Black;
                        row.Cells["Name"].SelectedAppearance.ForeColor = Color.Black;
                        row.Cells["Name"].ToolTipText = "Webservice not in folder to install!!";
                    }

                    // The pool name is taken from the row's ApplicationPool cell, not from
                    // UT_POOL_NAME.
                    if (VerifyPoolExists(row.Cells["ApplicationPool"].Value.ToString()))
                    {
                        // orange for pool exists -- verify pool configuration
                        row.Cells["ApplicationPool"].ActiveAppearance.ForeColor = Color.Orange;
                        row.Cells["ApplicationPool"].Appearance.ForeColor = Color.Orange;
                        row.Cells["ApplicationPool"].SelectedAppearance.ForeColor = Color.Orange;
                        row.Cells["ApplicationPool"].ToolTipText = "Application Pool exists!!";
                    }
                    else
                    {
                        // blue for pool does not exists
                        row.Cells["ApplicationPool"].ActiveAppearance.ForeColor = Color.Blue;
                        row.Cells["ApplicationPool"].Appearance.ForeColor = Color.Blue;
                        row.Cells["ApplicationPool"].SelectedAppearance.ForeColor = Color.Blue;
                        row.Cells["ApplicationPool"].ToolTipText = "Application Pool does not exists!!";
                    }

                    // The ApplicationPool colour serves as the stored result of the existence
                    // check. Blue skips the comparison and marks Framework as having no pool,
                    // while Orange runs the comparison against the existing pool.
                    if (row.Cells["ApplicationPool"].ActiveAppearance.ForeColor == Color.Blue)
                    {
                        row.Cells["Framework"].ActiveAppearance.ForeColor = Color.Blue;
                        row.Cells["Framework"].Appearance.ForeColor = Color.Blue;
                        row.Cells["Framework"].SelectedAppearance.ForeColor = Color.Blue;
                        row.Cells["Framework"].ToolTipText = "Application Pool does not exists!!";
                    }
                    else if (row.Cells["ApplicationPool"].ActiveAppearance.ForeColor == Color.Orange)
                    {
                        // Verify if pool configuration matches configuration
                        if (VerifyPoolFrameWorkV2(row.Cells["ApplicationPool"].Value.ToString(), row.Cells["Framework"].Value.ToString()))
                        {
                            // A match is blue, just like a missing pool, so only red stands out as
                            // a mismatch; the tooltip tells the two blue cases apart.
                            row.Cells["Framework"].ActiveAppearance.ForeColor = Color.Blue;
                            row.Cells["Framework"].Appearance.ForeColor = Color.Blue;
                            row.Cells["Framework"].SelectedAppearance.ForeColor = Color.Blue;
                            row.Cells["Framework"].ToolTipText = "Framework match the definition for the pool!!";
                        }
                        else
                        {
                            row.Cells["Framework"].ActiveAppearance.ForeColor = Color.Red;
                            row.Cells["Framework"].Appearance.ForeColor = Color.Red;
                            row.Cells["Framework"].SelectedAppearance.ForeColor = Color.Red;
                            row.Cells["Framework"].ToolTipText = "Framework doet not match de definition for the pool!!";
                        }
                    }

                    // Architecture uses the same Blue/Orange test as Framework.
                    if (row.Cells["ApplicationPool"].ActiveAppearance.ForeColor == Color.Blue)
                    {
                        row.Cells["Architecture"].ActiveAppearance.ForeColor = Color.Blue;
                        row.Cells["Architecture"].Appearance.ForeColor = Color.Blue;
                        row.Cells["Architecture"].SelectedAppearance.ForeColor = Color.Blue;
                        row.Cells["Architecture"].ToolTipText = "Application Pool does not exists!!";
                    }
                    else if (row.Cells["ApplicationPool"].ActiveAppearance.ForeColor == Color.Orange)
                    {
                        // Only the pool name is passed, so blue or red here follows
                        // VerifyPool32Bits's answer for that pool alone. The row's Architecture
                        // value is not part of the test.
                        if (VerifyPool32Bits(row.Cells["ApplicationPool"].Value.ToString()))
                        {
                            row.Cells["Architecture"].ActiveAppearance.ForeColor = Color.Blue;
                            row.Cells["Architecture"].Appearance.ForeColor = Color.Blue;
                            row.Cells["Architecture"].SelectedAppearance.ForeColor = Color.Blue;
                            row.Cells["Architecture"].ToolTipText = "Architecture match the definition for the pool!!";
                        }
                        else
                        {
                            row.Cells["Architecture"].ActiveAppearance.ForeColor = Color.Red;
                            row.Cells["Architecture"].Appearance.ForeColor = Color.Red;
                            row.Cells["Architecture"].SelectedAppearance.ForeColor = Color.Red;
                            row.Cells["Architecture"].ToolTipText = "Architecture doet not match de definition for the pool!!";
                        }
                    }

                    // PoolIdentityType follows the same pattern, comparing the row's identity text
                    // with the existing pool through VerifyPoolIdentityV2.
                    if (row.Cells["ApplicationPool"].ActiveAppearance.ForeColor == Color.Blue)
                    {
                        row.Cells["PoolIdentityType"].ActiveAppearance.ForeColor = Color.Blue;
                        row.Cells["PoolIdentityType"].Appearance.ForeColor = Color.Blue;
                        row.Cells["PoolIdentityType"].SelectedAppearance.ForeColor = Color.Blue;
                        row.Cells["PoolIdentityType"].ToolTipText = "Application Pool does not exists!!";
                    }
                    else if (row.Cells["ApplicationPool"].ActiveAppearance.ForeColor == Color.Orange)
                    {
                        if (VerifyPoolIdentityV2(row.Cells["ApplicationPool"].Value.ToString(), row.Cells["PoolIdentityType"].Value.ToString()))
                        {
                            row.Cells["PoolIdentityType"].ActiveAppearance.ForeColor = Color.Blue;
                            row.Cells["PoolIdentityType"].Appearance.ForeColor = Color.Blue;
                            row.Cells["PoolIdentityType"].SelectedAppearance.ForeColor = Color.Blue;
                            row.Cells["PoolIdentityType"].ToolTipText = "Pool Identity Type match the definition for the pool!!";
                        }
                        else
                        {
                            row.Cells["PoolIdentityType"].ActiveAppearance.ForeColor = Color.Red;
                            row.Cells["PoolIdentityType"].Appearance.ForeColor = Color.Red;
                            row.Cells["PoolIdentityType"].SelectedAppearance.ForeColor = Color.Red;
                            row.Cells["PoolIdentityType"].ToolTipText = "Pool Identity Type doet not match de definition for the pool!!";
                        }
                    }
                }

                UG_WEB_SITES.DisplayLayout.Bands["WebSitesBand"].PerformAutoResizeColumns(false, PerformAutoSizeType.None);
            }
            catch (Exception ex)
            {
                // This tag names OracleCompiler and SetWebSitesData rather than this form and
                // method, so search the event log by that text.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.OracleCompiler.SetWebSitesData.001 (Line:" +
                    new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Writes one UDS_DATA_BASE row for each credential of the chosen environment's Database
        /// section, with server, user, password, the ToConnectionString value and the first
        /// company. It uses the same SetCount pattern as LoadWebSitesData, so an empty credential
        /// list leaves earlier rows in place.
        /// </summary>
        private void LoadDataBasesData(string ClientName, string ConfigurationType)
        {
            try
            {
                foreach (InstallerClientsClient client in installer.Clients.Client)
                {
                    if (client.Name == ClientName)
                    {
                        if (ConfigurationType == "Production")
                        {
                            int index = 0;
                            // A null Database or Credencial throws when the loop starts, and the
                            // catch logs it with nothing written.
                            foreach (CredencialType databaseDefinition in client.Configuration.ProductionEnvironment.Database.Credencial)
                            {
                                UDS_DATA_BASE.Rows.SetCount(index + 1);

                                UltraDataRow rowObj = UDS_DATA_BASE.Rows[index];
                                rowObj["Server"] = databaseDefinition.Server;
                                rowObj["User"] = databaseDefinition.User;
                                rowObj["Password"] = databaseDefinition.Password;
                                rowObj["ToConnectionString"] = databaseDefinition.ToConnectionString;
                                // Only the first Company entry is shown, as text. An empty Company
                                // collection throws here and stops the load at this row.
                                rowObj["Company"] = databaseDefinition.Company[0].ToString();
                                index++;
                            }
                        }

                        if (ConfigurationType == "Quality")
                        {
                            int index = 0;
                            foreach (CredencialType databaseDefinition in client.Configuration.QualityEnvironment.Database.Credencial)
                            {
                                UDS_DATA_BASE.Rows.SetCount(index + 1);

                                UltraDataRow rowObj = UDS_DATA_BASE.Rows[index];
                                rowObj["Server"] = databaseDefinition.Server;
                                rowObj["User"] = databaseDefinition.User;
                                rowObj["Password"] = databaseDefinition.Password;
                                rowObj["ToConnectionString"] = databaseDefinition.ToConnectionString;
                                rowObj["Company"] = databaseDefinition.Company[0].ToString();
                                index++;
                            }
                        }
                        if (ConfigurationType == "Development")
                        {
                            int index = 0;
                            foreach (CredencialType databaseDefinition in client.Configuration.DevelopmentEnvironment.Database.Credencial)
                            {
                                UDS_DATA_BASE.Rows.SetCount(index + 1);

                                UltraDataRow rowObj = UDS_DATA_BASE.Rows[index];
                                rowObj["Server"] = databaseDefinition.Server;
                                rowObj["User"] = databaseDefinition.User;
                                rowObj["Password"] = databaseDefinition.Password;
                                rowObj["ToConnectionString"] = databaseDefinition.ToConnectionString;
                                rowObj["Company"] = databaseDefinition.Company[0].ToString();
                                index++;
                            }

                        }
                    }
                    // This resize sits inside the client loop, so it runs after every client,
                    // matching or not.
                    UG_DATA_BASES.DisplayLayout.Bands["DataBasesBand"].PerformAutoResizeColumns(false, PerformAutoSizeType.None);
                }
            }
            catch (Exception ex)
            {
                // Rows written before a failure stay in UDS_DATA_BASE.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadDataBasesData.001 (Line:" +
                    new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Lists the key and value of each entry in the chosen environment's Dictionary in
        /// UDS_DICTIONARY, in source order. Row growth and the handling of unknown environment
        /// names match the other loaders.
        /// </summary>
        private void LoadDictionaryData(string ClientName, string ConfigurationType)
        {
            try
            {
                foreach (InstallerClientsClient client in installer.Clients.Client)
                {
                    if (client.Name == ClientName)
                    {
                        if (ConfigurationType == "Production")
                        {
                            int index = 0;
                            // Entries are copied as they stand, so duplicate keys appear as
                            // separate rows.
                            foreach (EnvironmentTypeDictionaryEntry entry in client.Configuration.ProductionEnvironment.Dictionary.Entry)
                            {
                                UDS_DICTIONARY.Rows.SetCount(index + 1);

                                UltraDataRow rowObj = UDS_DICTIONARY.Rows[index];
                                rowObj["Key"] = entry.Key;
                                rowObj["Value"] = entry.Value;
                                index++;
                            }
                        }

                        if (ConfigurationType == "Quality")
                        {
                            int index = 0;
                            foreach (EnvironmentTypeDictionaryEntry entry in client.Configuration.QualityEnvironment.Dictionary.Entry)
                            {
                                UDS_DICTIONARY.Rows.SetCount(index + 1);

                                UltraDataRow rowObj = UDS_DICTIONARY.Rows[index];
                                rowObj["Key"] = entry.Key;
                                rowObj["Value"] = entry.Value;
                                index++;
                            }
                        }
                        if (ConfigurationType == "Development")
                        {
                            int index = 0;
                            foreach (EnvironmentTypeDictionaryEntry entry in client.Configuration.DevelopmentEnvironment.Dictionary.Entry)
                            {
                                UDS_DICTIONARY.Rows.SetCount(index + 1);

                                UltraDataRow rowObj = UDS_DICTIONARY.Rows[index];
                                rowObj["Key"] = entry.Key;
                                rowObj["Value"] = entry.Value;
                                index++;
                            }

                        }
                    }
                    // As in the other loaders, the resize sits inside the client loop.
                    UG_DICTIONARY.DisplayLayout.Bands["DictionaryBand"].PerformAutoResizeColumns(false, PerformAutoSizeType.None);
                }
            }
            catch (Exception ex)
            {
                // The tag repeats LoadDataBasesData, so failures here appear under that name in
                // the event log.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadDataBasesData.001 (Line:" +
                    new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// This shows the install history of one product from installLogList, matched by exact
        /// product name. Rows already present are removed first, so no match leaves the grid empty.
        /// </summary>
        private void LoadInstallLogsData(string Product)
        {
            try
            {
                // count runs across all matching InstallLog records. When several records share
                // the product name, their details are appended one after another rather than
                // overwriting each other.
                int count = 0;
                // CleanFromProductChange does not empty UDS_INSTALL_LOGS, so the previous
                // product's rows are removed here before the new list is filled.
                UDS_INSTALL_LOGS.Rows.Clear();
                foreach (InstallLog install in installLogList)
                {
                    // Product names are compared exactly and case-sensitively.
                    if (install.product == Product)
                    {
                        foreach (InstallLogDet det in install.installLogDetList)
                        {
                            // Because the rows were just cleared, growing one row per detail
                            // leaves no stale rows behind, even when there are fewer details than
                            // before.
                            UDS_INSTALL_LOGS.Rows.SetCount(count + 1);

                            UltraDataRow rowObj = UDS_INSTALL_LOGS.Rows[count];
                            rowObj["LogId"] = det.log_id;
                            rowObj["LogType"] = det.log_type;
                            rowObj["LogMsg"] = det.log_msg;
                            rowObj["LogDate"] = det.log_date;
                            rowObj["LogUser"] = det.log_user;
                            rowObj["LogStatus"] = det.log_status;
                            count++;
                        }
                    }
                }
                // The column widths of UG_WEB_SITES are recomputed here, and SetIntallLogGrid runs
                // only once all log rows are in place.
                UG_WEB_SITES.DisplayLayout.PerformAutoResizeColumns(false, PerformAutoSizeType.None, true);
                SetIntallLogGrid();
            }
            catch (Exception ex)
            {
                // Rows added before a failure stay in UDS_INSTALL_LOGS, and SetIntallLogGrid is
                // skipped.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadInstallLogsData.001 (Line:" +
                    new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }
        #endregion
    }
}
