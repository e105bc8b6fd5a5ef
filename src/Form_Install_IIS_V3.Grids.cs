/*
 * Fills and colors the form's Infragistics grids from the loaded product, client and install-log
 * data. SetWebSitesGrid walks every web-site row and marks its state icon, folder presence and
 * application-pool settings with colors and tooltips. The load methods copy nested model lists
 * into UltraDataSource rows, growing each source one row at a time. The product comes from the
 * active row of UG_PRODUCTS. LoadInstallLogsData hands over to SetIntallLogGrid once its rows
 * exist. Every method catches its own exceptions and writes them to the event log as warnings
 * instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using SyraZo.SplashScreen;
using Microsoft.VisualBasic;
using System.Security.Principal;
using Newtonsoft.Json;
using Microsoft.Web.Administration;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinDataSource;


namespace SyraZo.Tools.ConfigDeployIIS
{
    public partial class Form_Install_IIS_V3 : Form
    {
        /// <summary>
        /// Decorates each row of UG_WEB_SITES in place without changing its values. A null cell
        /// value makes ToString throw, and the catch then stops the loop for all remaining rows.
        /// </summary>
        private void SetWebSitesGrid()
        {
            try
            {
                DirectoryInfo folder;
                foreach (UltraGridRow row in UG_WEB_SITES.Rows)
                {
                    UltraGridCell stateCell = row.Cells["STATE_IMG"];
                    string folderState = row.Cells["FolderState"].Value.ToString();
                    Bitmap stateImage = null;
                    string stateToolTip = null;

                    // A non-empty FolderState other than these three strings matches no branch, so
                    // the state cell keeps whatever image and tooltip it already had.
                    if (folderState == "Converted")
                    {
                        stateImage = converted;
                        stateToolTip = "Folder converted to Application!!";
                    }
                    else if (folderState == "NotConverted")
                    {
                        stateImage = not_converted;
                        stateToolTip = "Folder not converted to Application!!";
                    }
                    else if (folderState == "ErroConverting")
                    {
                        stateImage = error_converting;
                        stateToolTip = "Error converting to Application!!";
                    }
                    else if (string.IsNullOrEmpty(folderState))
                    {
                        stateImage = not_converted;
                        stateToolTip = "Folder not converted to Application!!";
                    }

                    // The tooltip doubles as the "a branch matched" flag, because every branch
                    // sets a non-null one.
                    if (stateToolTip != null)
                    {
                        stateCell.ButtonAppearance.ImageBackground = stateImage;
                        stateCell.ButtonAppearance.Image = stateImage;
                        stateCell.Appearance.ImageBackground = stateImage;
                        stateCell.ActiveAppearance.ImageBackground = stateImage;
                        stateCell.ToolTipText = stateToolTip;
                    }

                    // Builds INSTALL_FOLDER\TO_INSTALL_FOLDER\<active product>\000_ToInstall\<row
                    // Name>. For example, with "C:\Inst", "ToInst", product "P1" and name "WS",
                    // the path is C:\Inst\ToInst\P1\000_ToInstall\WS. UG_PRODUCTS must have an
                    // active row, or the whole method ends in the catch.
                    folder = new DirectoryInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + UG_PRODUCTS.ActiveRow.Cells["Product"].Value.ToString() + "\\000_ToInstall\\" + row.Cells["Name"].Value.ToString());
                    if (folder.Exists)
                    {
                        SetCellForeColor(row.Cells["Name"], Color.Blue, "Webservice in folder to install!!");
                    }
                    else
                    {
                        SetCellForeColor(row.Cells["Name"], Color.Black, "Webservice not in folder to install!!");
                    }

                    string poolName = row.Cells["ApplicationPool"].Value.ToString();
                    if (VerifyPoolExists(poolName, " [] "))
                    {
                        SetCellForeColor(row.Cells["ApplicationPool"], Color.Orange, "Application Pool exists!!");
                    }
                    else
                    {
                        SetCellForeColor(row.Cells["ApplicationPool"], Color.Blue, "Application Pool does not exists!!");
                    }

                    // The pool cell's color, set just above, is read back as the existence result.
                    // Orange means the pool exists and blue means it does not. The three checks
                    // below depend on SetCellForeColor having written ActiveAppearance, and on
                    // these two colors staying distinct.
                    Color poolColor = row.Cells["ApplicationPool"].ActiveAppearance.ForeColor;

                    // When the pool is missing, there is nothing to compare the Framework value
                    // against, so it is shown blue with the missing-pool tooltip.
                    if (poolColor == Color.Blue)
                    {
                        SetCellForeColor(row.Cells["Framework"], Color.Blue, "Application Pool does not exists!!");
                    }
                    else if (poolColor == Color.Orange)
                    {
                        // Only an existing pool is queried. Blue means the row's Framework matches
                        // the pool and red means it differs.
                        if (VerifyPoolFrameWorkV2(poolName, row.Cells["Framework"].Value.ToString()))
                        {
                            SetCellForeColor(row.Cells["Framework"], Color.Blue, "Framework match the definition for the pool!!");
                        }
                        else
                        {
                            SetCellForeColor(row.Cells["Framework"], Color.Red, "Framework doet not match de definition for the pool!!");
                        }
                    }

                    if (poolColor == Color.Blue)
                    {
                        SetCellForeColor(row.Cells["Architecture"], Color.Blue, "Application Pool does not exists!!");
                    }
                    else if (poolColor == Color.Orange)
                    {
                        // Like Framework and identity, architecture uses the row's own cell value.
                        if (VerifyPoolArchitectureV2(poolName, row.Cells["Architecture"].Value.ToString()))
                        {
                            SetCellForeColor(row.Cells["Architecture"], Color.Blue, "Architecture match the definition for the pool!!");
                        }
                        else
                        {
                            SetCellForeColor(row.Cells["Architecture"], Color.Red, "Architecture doet not match de definition for the pool!!");
                        }
                    }

                    // The identity type follows the same missing/match/mismatch coloring as
                    // Framework and Architecture.
                    if (poolColor == Color.Blue)
                    {
                        SetCellForeColor(row.Cells["PoolIdentityType"], Color.Blue, "Application Pool does not exists!!");
                    }
                    else if (poolColor == Color.Orange)
                    {
                        if (VerifyPoolIdentityV2(poolName, row.Cells["PoolIdentityType"].Value.ToString()))
                        {
                            SetCellForeColor(row.Cells["PoolIdentityType"], Color.Blue, "Pool Identity Type match the definition for the pool!!");
                        }
                        else
                        {
                            SetCellForeColor(row.Cells["PoolIdentityType"], Color.Red, "Pool Identity Type doet not match de definition for the pool!!");
                        }
                    }
                }
                // Columns are auto-resized once after all rows have their final colors and
                // tooltips.
                UG_WEB_SITES.DisplayLayout.Bands["WebSitesBand"].PerformAutoResizeColumns(false, PerformAutoSizeType.None);
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.OracleCompiler.SetWebSitesData.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Writes the same color to the normal, active and selected appearances, so the cell keeps
        /// its color whatever its selection state. It also replaces any earlier tooltip on that
        /// cell.
        /// </summary>
        private static void SetCellForeColor(UltraGridCell cell, Color color, string toolTip)
        {
            cell.ActiveAppearance.ForeColor = color;
            cell.Appearance.ForeColor = color;
            cell.SelectedAppearance.ForeColor = color;
            cell.ToolTipText = toolTip;
        }

        /// <summary>
        /// Flattens the matching configuration into one UDS_DATA_BASE row per company, per
        /// credential, per database. For example, two databases with one credential each, each
        /// having three companies, gives six rows at indexes 0 to 5. Server, user, catalog and
        /// similar fields repeat on every company row of the same credential.
        /// </summary>
        private void LoadDataBasesData(string ClientName, string ConfigurationType)
        {
            List<DeployClient> clients;
            int rowIndex;
            UltraDataRow dataRow;
            try
            {
                string product = UG_PRODUCTS.ActiveRow.Cells["Product"].Value.ToString();
                // FindIndex returns -1 when no product has this name. Indexing with it throws,
                // which the catch logs.
                clients = productList[productList.FindIndex(x => x.product_name == product)].deployClient;
                foreach (DeployClient client in clients)
                {
                    if (client.client_name == ClientName)
                    {
                        foreach (DeployClientConfiguration configuration in client.configurationList)
                        {
                            if (configuration.conf_type == ConfigurationType)
                            {
                                rowIndex = 0;
                                foreach (DeployClientConfigurationDataBase dataBase in configuration.dbList)
                                {
                                    foreach (DeployClientConfigurationDataBaseCred credential in dataBase.credentialList)
                                    {
                                        foreach (DeployClientConfigurationDataBaseCompany company in credential.companyList)
                                        {
                                            // The data source is grown to exactly rowIndex + 1
                                            // rows before the new last row is filled.
                                            UDS_DATA_BASE.Rows.SetCount(rowIndex + 1);
                                            dataRow = UDS_DATA_BASE.Rows[rowIndex];
                                            dataRow["Server"] = credential.server;
                                            dataRow["User"] = credential.user;
                                            dataRow["Password"] = credential.password;
                                            dataRow["ToConnectionString"] = credential.toConnectionString;
                                            dataRow["Company"] = company.company;
                                            dataRow["Type"] = dataBase.type;
                                            dataRow["Catalog"] = credential.catalog;
                                            dataRow["Link"] = credential.linq;
                                            dataRow["DBCredential"] = credential.databaseCredentialId;
                                            rowIndex++;
                                        }
                                    }
                                }
                                // Only the first configuration with a matching conf_type is
                                // loaded.
                                break;
                            }
                        }
                        // The resize and the outer break run only for the first client whose name
                        // matches. When no client matches, the grid is neither filled nor resized.
                        UG_DATA_BASES.DisplayLayout.Bands["DataBasesBand"].PerformAutoResizeColumns(false, PerformAutoSizeType.None);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadDataBasesData.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Same lookup as LoadDataBasesData (active product, then client name, then configuration
        /// type), but it yields one UDS_DICTIONARY row per key/value entry.
        /// </summary>
        private void LoadDictionaryData(string ClientName, string ConfigurationType)
        {
            List<DeployClient> clients;
            int rowIndex;
            UltraDataRow dataRow;
            try
            {
                string product = UG_PRODUCTS.ActiveRow.Cells["Product"].Value.ToString();
                clients = productList[productList.FindIndex(x => x.product_name == product)].deployClient;
                foreach (DeployClient client in clients)
                {
                    if (client.client_name == ClientName)
                    {
                        foreach (DeployClientConfiguration configuration in client.configurationList)
                        {
                            if (configuration.conf_type == ConfigurationType)
                            {
                                rowIndex = 0;
                                // Rows are written from index 0 upward, overwriting any rows left
                                // from an earlier load at the same positions.
                                foreach (DeployClientConfigurationDictionaryEntry entry in configuration.dictionaryList)
                                {
                                    UDS_DICTIONARY.Rows.SetCount(rowIndex + 1);
                                    dataRow = UDS_DICTIONARY.Rows[rowIndex];
                                    dataRow["Key"] = entry.key;
                                    dataRow["Value"] = entry.value;
                                    rowIndex++;
                                }
                                break;
                            }
                        }
                        UG_DICTIONARY.DisplayLayout.Bands["DictionaryBand"].PerformAutoResizeColumns(false, PerformAutoSizeType.None);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadDataBasesData.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Collects the details of every InstallLog whose product equals Product into
        /// UDS_INSTALL_LOGS.
        /// </summary>
        private void LoadInstallLogsData(string Product)
        {
            try
            {
                // rowIndex is declared outside the loop, so details from several logs of the same
                // product are appended one after another rather than restarting at row 0.
                int rowIndex = 0;
                UltraDataRow dataRow;
                foreach (InstallLog installLog in installLogList)
                {
                    if (installLog.product == Product)
                    {
                        foreach (InstallLogDet logDetail in installLog.installLogDetList)
                        {
                            UDS_INSTALL_LOGS.Rows.SetCount(rowIndex + 1);
                            dataRow = UDS_INSTALL_LOGS.Rows[rowIndex];
                            dataRow["LogId"] = logDetail.log_id;
                            dataRow["LogType"] = logDetail.log_type;
                            dataRow["LogMsg"] = logDetail.log_msg;
                            dataRow["LogDate"] = logDetail.log_date;
                            dataRow["LogUser"] = logDetail.log_user;
                            dataRow["LogStatus"] = logDetail.log_status;
                            rowIndex++;
                        }
                    }
                }
                // A product with no log details leaves no rows of the previous product.
                UDS_INSTALL_LOGS.Rows.SetCount(rowIndex);
                UG_WEB_SITES.DisplayLayout.PerformAutoResizeColumns(false, PerformAutoSizeType.None, true);
                // Runs after the data source has its final row count, so the grid rows it colors
                // match the loaded details.
                SetIntallLogGrid();
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadInstallLogsData.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Colors all six columns of each install-log row as a unit. A LogStatus of exactly "E"
        /// turns the whole row red, and any other value turns it black.
        /// </summary>
        private void SetIntallLogGrid()
        {
            try
            {
                string[] logColumns = new string[] { "LogId", "LogType", "LogMsg", "LogDate", "LogUser", "LogStatus" };
                foreach (UltraGridRow row in UG_INSTALL_LOGS.Rows)
                {
                    Color logColor = row.Cells["LogStatus"].Value.ToString() == "E" ? Color.Red : Color.Black;
                    foreach (string column in logColumns)
                    {
                        // Every cell gets the same tooltip text whatever the color chosen, and it
                        // replaces any tooltip set before.
                        SetCellForeColor(row.Cells[column], logColor, "Log Notification For Error!!");
                    }
                }
                // Resizes the columns only after every row has been recolored.
                UG_INSTALL_LOGS.DisplayLayout.Bands["InstallLogsBand"].PerformAutoResizeColumns(false, PerformAutoSizeType.None);
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.OracleCompiler.SetIntallLogGrid.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }
    }

}
