/*
 * Event handlers for the IIS install form: they react to the pool name, the environment radio
 * buttons, the grids and the buttons by calling the form's own helpers. The pool name handler
 * checks whether the typed pool exists for the active product and paints the pool name,
 * architecture, framework and identity fields with a state image, a text colour and matching
 * tooltips. Each environment radio button refreshes configs from central, clears the form and
 * reloads the IIS, web site, database and dictionary data for the chosen client and environment.
 * Closing asks for confirmation and ends the process on Yes.
 */
using System;
using System.Drawing;
using Infragistics.Win;
using System.Windows.Forms;
using System.Data.SqlClient;
using Microsoft.Win32;
using System.Security.Cryptography.X509Certificates;
using Ionic.Zip;
using Microsoft.Web.Administration;

namespace SyraZo.Tools.ConfigDeployIIS
{
    public partial class Form_Install_IIS_V3 : Form
    {
        #region Form Changes

        /// <summary>
        /// Re-runs all four pool checks on every change of the pool name text, so each keystroke
        /// calls VerifyPoolExists four times, plus GetPoolDefinition and the per-setting verify
        /// methods whenever the pool exists. Each of the four blocks sets the state image, the text
        /// colours and the tooltips on its own controls, so no block depends on another's outcome.
        /// </summary>
        private void UT_POOL_NAME_ValueChanged(object sender, EventArgs e)
        {
            // With no active row in UG_PRODUCTS, or an empty product cell, the checks run for an
            // empty product name.
            var product = UG_PRODUCTS.ActiveRow?.Cells["Product"].Value?.ToString() ?? string.Empty;

            // A pool that does not exist gets the converted image with black text. An existing
            // pool gets the not_converted image with orange text.
            if (!VerifyPoolExists(UT_POOL_NAME.Text, product))
            {
                this.UI_STATE_POOL_NAME.Image = converted;
                this.UT_POOL_NAME.Appearance.ForeColor = Color.Black;
                this.UL_POOL_NAME.Appearance.ForeColor = Color.Black;

                // The same message goes on the state image, the text box and the label, so
                // hovering any of the three shows it.
                Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolInfo = ultraToolTipManager.GetUltraToolTip(UI_STATE_POOL_NAME);
                toolInfo.ToolTipText = "Pool name não existe!!!";

                Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolInfo2 = ultraToolTipManager.GetUltraToolTip(UT_POOL_NAME);
                toolInfo2.ToolTipText = "Pool name não existe!!!";

                Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolInfo3 = ultraToolTipManager.GetUltraToolTip(UL_POOL_NAME);
                toolInfo3.ToolTipText = "Pool name não existe!!!";
            }
            else
            {
                this.UI_STATE_POOL_NAME.Image = not_converted;
                this.UT_POOL_NAME.Appearance.ForeColor = Color.Orange;
                this.UL_POOL_NAME.Appearance.ForeColor = Color.Orange;

                Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolInfo = ultraToolTipManager.GetUltraToolTip(UI_STATE_POOL_NAME);
                toolInfo.ToolTipText = "Pool name existe!!!";

                Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolInfo2 = ultraToolTipManager.GetUltraToolTip(UT_POOL_NAME);
                toolInfo2.ToolTipText = "Pool name existe!!!";

                Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolInfo3 = ultraToolTipManager.GetUltraToolTip(UL_POOL_NAME);
                toolInfo3.ToolTipText = "Pool name existe!!!";
            }

            // Verificar pArchitecture
            if (VerifyPoolExists(UT_POOL_NAME.Text, product))
            {
                // This must run before the check below, because VerifyPoolArchitectureV2 is given
                // the label text that this line has just filled from the product's pArchitecture
                // definition.
                this.UL_POOL_ARCHITECTURE.Text = GetPoolDefinition("pArchitecture", "DEFAULT", product, "");

                // A failed match shows the error_converting image and red text. A match shows
                // converted with black text.
                if (VerifyPoolArchitectureV2(UT_POOL_NAME.Text, UL_POOL_ARCHITECTURE.Text))
                {
                    this.UI_STATE_ARCHITECTURE.Image = converted;
                    this.UL_POOL_ARCHITECTURE.Appearance.ForeColor = Color.Black;

                    Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolInfo = ultraToolTipManager.GetUltraToolTip(UI_STATE_ARCHITECTURE);
                    toolInfo.ToolTipText = "Pool está com definição correta!!!";

                    Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolInfo3 = ultraToolTipManager.GetUltraToolTip(UL_POOL_ARCHITECTURE);
                    toolInfo3.ToolTipText = "Pool está com definição correta!!!";
                }
                else
                {
                    this.UI_STATE_ARCHITECTURE.Image = error_converting;
                    this.UL_POOL_ARCHITECTURE.Appearance.ForeColor = Color.Red;

                    Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolInfo = ultraToolTipManager.GetUltraToolTip(UI_STATE_ARCHITECTURE);
                    toolInfo.ToolTipText = "Pool não esta com definição correta!!!";

                    Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolInfo3 = ultraToolTipManager.GetUltraToolTip(UL_POOL_ARCHITECTURE);
                    toolInfo3.ToolTipText = "Pool não esta com definição correta!!!";
                }
            }
            else
            {
                // When the pool does not exist, the label text is left as it was and only the
                // image, colour and tooltip are reset.
                this.UI_STATE_ARCHITECTURE.Image = converted;
                this.UL_POOL_ARCHITECTURE.Appearance.ForeColor = Color.Black;

                Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolInfo = ultraToolTipManager.GetUltraToolTip(UI_STATE_ARCHITECTURE);
                toolInfo.ToolTipText = "Pool não existe!!!";

                Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolInfo3 = ultraToolTipManager.GetUltraToolTip(UL_POOL_ARCHITECTURE);
                toolInfo3.ToolTipText = "Pool não existe!!";
            }

            // Verificar pFrameWork
            if (VerifyPoolExists(UT_POOL_NAME.Text, product))
            {
                // UT_FRAMEWORK is filled from the product's pFrameWork definition.
                // VerifyPoolFrameWork is given only the pool name.
                this.UT_FRAMEWORK.Text = GetPoolDefinition("pFrameWork", "DEFAULT", product, "");

                if (VerifyPoolFrameWork(UT_POOL_NAME.Text))
                {
                    this.UI_STATE_FRAMEWORK.Image = converted;
                    this.UL_POOL_FRAMEWORK.Appearance.ForeColor = Color.Black;
                    this.UT_FRAMEWORK.Appearance.ForeColor = Color.Black;

                    Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolInfo = ultraToolTipManager.GetUltraToolTip(UI_STATE_FRAMEWORK);
                    toolInfo.ToolTipText = "Pool existente tem a mesma versão de framework!!!";

                    Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolInfo2 = ultraToolTipManager.GetUltraToolTip(UL_POOL_FRAMEWORK);
                    toolInfo2.ToolTipText = "Pool existente tem a mesma versão de framework!!!";

                    Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolInfo3 = ultraToolTipManager.GetUltraToolTip(UT_FRAMEWORK);
                    toolInfo3.ToolTipText = "Pool existente tem a mesma versão de framework!!!";
                }
                else
                {
                    this.UI_STATE_FRAMEWORK.Image = error_converting;
                    this.UL_POOL_FRAMEWORK.Appearance.ForeColor = Color.Red;
                    this.UT_FRAMEWORK.Appearance.ForeColor = Color.Red;

                    Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolInfo = ultraToolTipManager.GetUltraToolTip(UI_STATE_FRAMEWORK);
                    toolInfo.ToolTipText = "Pool existente não tem a mesma versão de framework!!!";

                    Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolInfo2 = ultraToolTipManager.GetUltraToolTip(UL_POOL_FRAMEWORK);
                    toolInfo2.ToolTipText = "Pool existente não tem a mesma versão de framework!!!";

                    Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolInfo3 = ultraToolTipManager.GetUltraToolTip(UT_FRAMEWORK);
                    toolInfo3.ToolTipText = "Pool existente não tem a mesma versão de framework!!!";
                }
            }
            else
            {
                this.UI_STATE_FRAMEWORK.Image = converted;
                this.UL_POOL_FRAMEWORK.Appearance.ForeColor = Color.Black;
                this.UT_FRAMEWORK.Appearance.ForeColor = Color.Black;

                Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolInfo = ultraToolTipManager.GetUltraToolTip(UI_STATE_FRAMEWORK);
                toolInfo.ToolTipText = "Pool não existe!!!";

                Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolInfo2 = ultraToolTipManager.GetUltraToolTip(UL_POOL_FRAMEWORK);
                toolInfo2.ToolTipText = "Pool não existe!!";

                Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolInfo3 = ultraToolTipManager.GetUltraToolTip(UT_FRAMEWORK);
                toolInfo3.ToolTipText = "Pool não existe!!!";
            }

            // Verificar Identidade do AplicationPool
            if (VerifyPoolExists(UT_POOL_NAME.Text, product))
            {
                // The identity text is set before the SpecificUser test below reads it.
                this.UT_POOL_IDENTITY.Text = GetPoolDefinition("pIdentity", "DEFAULT", product, "");

                // The comparison ignores case because both sides are upper-cased, so
                // "specificuser" or "SPECIFICUSER" also loads the domain user and password
                // definitions.
                if (UT_POOL_IDENTITY.Text.ToUpper() == "SpecificUser".ToUpper())
                {
                    UT_POOL_USER.Text = GetPoolDefinition("pIdentityDomainUser", "DEFAULT", product, "");
                    UT_POOL_PASSWORD.Text = GetPoolDefinition("pIdentityPassword", "DEFAULT", product, "");
                }
                else
                {
                    // Any other identity clears the user and password boxes, so credentials from
                    // an earlier product do not stay on screen.
                    UT_POOL_USER.Text = "";
                    UT_POOL_PASSWORD.Text = "";
                }

                // VerifyPoolIdentity is given only the pool name. Its result picks between the
                // converted and error_converting states.
                if (VerifyPoolIdentity(UT_POOL_NAME.Text))
                {
                    this.UI_STATE_POOL_IDENTITY.Image = converted;
                    this.UL_POOL_IDENTITY.Appearance.ForeColor = Color.Black;
                    this.UT_POOL_IDENTITY.Appearance.ForeColor = Color.Black;

                    Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolInfo = ultraToolTipManager.GetUltraToolTip(UI_STATE_POOL_IDENTITY);
                    toolInfo.ToolTipText = "Pool existente tem a mesma versão de identificação!!!";

                    Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolInfo2 = ultraToolTipManager.GetUltraToolTip(UL_POOL_IDENTITY);
                    toolInfo2.ToolTipText = "Pool existente tem a mesma versão de identificação!!!";

                    Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolInfo3 = ultraToolTipManager.GetUltraToolTip(UT_POOL_IDENTITY);
                    toolInfo3.ToolTipText = "Pool existente tem a mesma versão de identificação!!!";
                }
                else
                {
                    this.UI_STATE_POOL_IDENTITY.Image = error_converting;
                    this.UL_POOL_IDENTITY.Appearance.ForeColor = Color.Red;
                    this.UT_POOL_IDENTITY.Appearance.ForeColor = Color.Red;

                    Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolInfo = ultraToolTipManager.GetUltraToolTip(UI_STATE_POOL_IDENTITY);
                    toolInfo.ToolTipText = "Pool existente não tem a mesma versão de identificação!!!";

                    Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolInfo2 = ultraToolTipManager.GetUltraToolTip(UL_POOL_IDENTITY);
                    toolInfo2.ToolTipText = "Pool existente não tem a mesma versão de identificação!!!";

                    Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolInfo3 = ultraToolTipManager.GetUltraToolTip(UT_POOL_IDENTITY);
                    toolInfo3.ToolTipText = "Pool existente não tem a mesma versão de identificação!!!";
                }
            }
            else
            {
                this.UI_STATE_POOL_IDENTITY.Image = converted;
                this.UL_POOL_IDENTITY.Appearance.ForeColor = Color.Black;
                this.UT_POOL_IDENTITY.Appearance.ForeColor = Color.Black;

                Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolInfo = ultraToolTipManager.GetUltraToolTip(UI_STATE_POOL_IDENTITY);
                toolInfo.ToolTipText = "Pool não existe!!!";

                Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolInfo2 = ultraToolTipManager.GetUltraToolTip(UL_POOL_IDENTITY);
                toolInfo2.ToolTipText = "Pool não existe!!";

                Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolInfo3 = ultraToolTipManager.GetUltraToolTip(UT_POOL_IDENTITY);
                toolInfo3.ToolTipText = "Pool não existe!!!";
            }
        }

        private void BT_PREPARE_PRODUCTS_Click(System.Object sender, System.EventArgs e)
        {
            PrepareProductsForInstall();
        }

        private void BT_INSTALL_ALL_Click(object sender, EventArgs e)
        {
            ProductsIISInstall();
        }

        /// <summary>
        /// Answering Yes ends the whole process with Environment.Exit(0) rather than just closing
        /// the form. Answering No cancels the close.
        /// </summary>
        private void Form_Install_IIS_V3_FormClosing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // If anything in this block throws before e.Cancel is set, the exception is logged as
            // a warning and the close is not cancelled.
            try
            {
                System.Windows.Forms.DialogResult iExit;

                iExit = MessageBox.Show("Tem a certeza que pretende abandonar o aplicação?\n", "Sair da Aplicação?", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);

                if (iExit == System.Windows.Forms.DialogResult.Yes)
                    Environment.Exit(0);
                else
                    e.Cancel = true;
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.OracleCompiler.Form_Install_IIS_V2_FormClosing.001 - " + ex.Message, System.Diagnostics.EventLogEntryType.Warning, "ERR");
            }
        }

        private void RB_PRODUTION_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            // CheckedChanged also fires on the button being unchecked, so this guard keeps the
            // reload to the button that became checked.
            if (RB_PRODUTION.Checked == true)
            {
                // Configs are refreshed and the form cleared before any load, so the loads below
                // run on refreshed configs and an empty form.
                UpdateLocalConfigsFromCentral();

                CleanFrom();

                // Mode maps RB_PRODUTION to "ProductionEnvironment", RB_UPGRADE to
                // "QualityEnvironment" and RB_DEV to "DevelopmentEnvironment". If no button is
                // checked, mode stays empty, but the outer check guarantees one is.
                var mode = String.Empty;

                if (RB_PRODUTION.Checked == true)
                {
                    mode = "ProductionEnvironment";
                }
                else if (RB_UPGRADE.Checked == true)
                {
                    mode = "QualityEnvironment";
                }
                else if (RB_DEV.Checked == true)
                {
                    mode = "DevelopmentEnvironment";
                }

                // The four loads all take the same client text and mode. An empty client selection
                // is passed through as it is.
                LoadIISData(UC_CLIENTS.Text, mode);
                LoadWebSitesData(UC_CLIENTS.Text, mode);
                LoadDataBasesData(UC_CLIENTS.Text, mode);
                LoadDictionaryData(UC_CLIENTS.Text, mode);

                // Sizes the web site columns to the data just loaded.
                UG_WEB_SITES.DisplayLayout.Bands["WebSitesBand"].PerformAutoResizeColumns(false, Infragistics.Win.UltraWinGrid.PerformAutoSizeType.None);
            }
        }

        private void RB_UPGRADE_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            // Same sequence as the production handler, but here RB_UPGRADE is the guard.
            if (RB_UPGRADE.Checked == true)
            {
                UpdateLocalConfigsFromCentral();

                CleanFrom();

                var mode = String.Empty;

                if (RB_PRODUTION.Checked == true)
                {
                    mode = "ProductionEnvironment";
                }
                else if (RB_UPGRADE.Checked == true)
                {
                    mode = "QualityEnvironment";
                }
                else if (RB_DEV.Checked == true)
                {
                    mode = "DevelopmentEnvironment";
                }

                LoadIISData(UC_CLIENTS.Text, mode);
                LoadWebSitesData(UC_CLIENTS.Text, mode);
                LoadDataBasesData(UC_CLIENTS.Text, mode);
                LoadDictionaryData(UC_CLIENTS.Text, mode);

                UG_WEB_SITES.DisplayLayout.Bands["WebSitesBand"].PerformAutoResizeColumns(false, Infragistics.Win.UltraWinGrid.PerformAutoSizeType.None);
            }
        }

        private void RB_DEV_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            // Same sequence as the other two environment handlers, guarded on RB_DEV.
            if (RB_DEV.Checked == true)
            {
                UpdateLocalConfigsFromCentral();

                CleanFrom();

                var mode = String.Empty;

                if (RB_PRODUTION.Checked == true)
                {
                    mode = "ProductionEnvironment";
                }
                else if (RB_UPGRADE.Checked == true)
                {
                    mode = "QualityEnvironment";
                }
                else if (RB_DEV.Checked == true)
                {
                    mode = "DevelopmentEnvironment";
                }

                LoadIISData(UC_CLIENTS.Text, mode);
                LoadWebSitesData(UC_CLIENTS.Text, mode);
                LoadDataBasesData(UC_CLIENTS.Text, mode);
                LoadDictionaryData(UC_CLIENTS.Text, mode);

                UG_WEB_SITES.DisplayLayout.Bands["WebSitesBand"].PerformAutoResizeColumns(false, Infragistics.Win.UltraWinGrid.PerformAutoSizeType.None);
            }
        }

        private void UG_INSTALL_LOGS_DoubleClickCell(object sender, Infragistics.Win.UltraWinGrid.DoubleClickCellEventArgs e)
        {
            try
            {
                // Only a double click in the LogMsg column opens the preview. Other columns do
                // nothing.
                if (e.Cell.Column.Key == "LogMsg")
                {
                    // The value is read from the active row, not from e.Cell. A missing active row
                    // throws, and the catch below logs it as a warning.
                    if (UG_INSTALL_LOGS.ActiveRow.Cells["LogMsg"].Value != null)
                    {
                        // The preview opens modally with this form as owner, so the grid is
                        // blocked until it closes.
                        var frm = new PreViewText((UG_INSTALL_LOGS.ActiveRow.Cells["LogMsg"].Value.ToString()));
                        frm.ShowDialog(this);
                    }
                }
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.OracleCompiler.UG_INSTALL_LOGS_DoubleClickCell.001 - " + ex.Message, System.Diagnostics.EventLogEntryType.Warning, "ERR");
            }
        }

        private void UG_DICTIONARY_DoubleClickCell(object sender, Infragistics.Win.UltraWinGrid.DoubleClickCellEventArgs e)
        {
            try
            {
                // Same pattern as the install log preview, applied to the dictionary Value column.
                if (e.Cell.Column.Key == "Value")
                {
                    if (UG_DICTIONARY.ActiveRow.Cells["Value"].Value != null)
                    {
                        var frm = new PreViewText((UG_DICTIONARY.ActiveRow.Cells["Value"].Value.ToString()));
                        frm.ShowDialog(this);
                    }
                }
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.OracleCompiler.UG_DICTIONARY_DoubleClickCell.001 - " + ex.Message, System.Diagnostics.EventLogEntryType.Warning, "ERR");
            }
        }

        private void BT_OPEN_WEB_DEPLOY_CONFIG_Click(object sender, EventArgs e)
        {
            try
            {
                // The URL comes from the SYRAZO_TOOLS_WEB_URL config value and is handed to
                // Process.Start. A failure to start is only logged, not shown to the user.
                System.Diagnostics.Process.Start(GetConfigValue("SYRAZO_TOOLS_WEB_URL"));
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.OracleCompiler.BT_OPEN_WEB_DEPLOY_CONFIG_Click.001 - " + ex.Message, System.Diagnostics.EventLogEntryType.Warning, "ERR");
            }
        }

        private void BT_OPEN_CLIENT_IIS_MANAGER_Click(object sender, EventArgs e)
        {
            // Opens the client's IIS stop and start dialog modally for the selected client. Unlike
            // the other buttons, there is no try/catch here.
            var sStopAndStart = new IISStopAndStarClient(UC_CLIENTS.Text);
            sStopAndStart.ShowDialog(this);
        }

        private void CB_CLIENT_CHOOSE_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the client here only refreshes configs from central. The grids are reloaded
            // only by the environment radio handlers.
            UpdateLocalConfigsFromCentral();
        }

        private void BT_DOWNLOAD_PACKAGE_PRODUCT_Click(object sender, EventArgs e)
        {
            // Like the pool name handler, no active row or an empty product cell gives an empty
            // product name. The product is read before configs are refreshed, so it reflects the
            // current grid selection.
            var product = UG_PRODUCTS.ActiveRow?.Cells["Product"].Value?.ToString() ?? string.Empty;

            UpdateLocalConfigsFromCentral();

            // The dialog gets the client text, the product read before the refresh and the
            // logged-in user, and opens modally.
            var formDownloadPackage = new DownloadPackage(this.UC_CLIENTS.Text, product, User_LOGIN);
            formDownloadPackage.ShowDialog(this);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Managed components are disposed only on an explicit Dispose call, not from the
            // finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
