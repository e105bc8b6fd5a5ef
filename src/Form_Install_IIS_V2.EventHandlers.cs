/*
 * Event handlers for the IIS deployment form. They check the site port and the application pool
 * name as the user edits them, and show each result on a status image, in a text colour and in a
 * tooltip for the matching label and field. Every handler shares the `converted`, `not_converted`
 * and `error_converting` images and the single `ultraToolTipManager`. The environment radio
 * buttons clear the form and reload client data. Grid double-clicks open a text preview, and
 * closing the form asks for confirmation before the process exits.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using SyraZo.SplashScreen;
using Infragistics.Win.UltraWinTabControl;

namespace SyraZo.Tools.ConfigDeployIIS
{
    public partial class Form_Install_IIS_V2 : Form
    {
        /// <summary>
        /// Sorts the typed port into one of three states. Free gives black with the success image.
        /// Bound to the site named in `UT_SITE_NAME` gives blue with the success image. Otherwise
        /// it gives red with the error image. Any exception from the checks is written to the event
        /// log as a warning, and the previous indicator state stays as it was.
        /// </summary>
        private void UT_SITE_PORT_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // The free check runs first, so a free port never reaches the site check. For
                // example, if "8080" is unused it shows black here, whatever site name is entered.
                if (VerifyPortIsAvaible(UT_SITE_PORT.Text))
                {
                    UI_STATE_PORT.Image = converted;
                    ultraToolTipManager.GetUltraToolTip(UI_STATE_PORT).ToolTipText = "Port is free!!!";
                    UT_SITE_PORT.Appearance.ForeColor = Color.Black;
                    ultraToolTipManager.GetUltraToolTip(UT_SITE_PORT).ToolTipText = "Port is free!!!";
                    UL_SITE_PORT.Appearance.ForeColor = Color.Black;
                    ultraToolTipManager.GetUltraToolTip(UL_SITE_PORT).ToolTipText = "Port is free!!!";
                }
                else if (VerifyPortForSite(UT_SITE_PORT.Text, UT_SITE_NAME.Text))
                {
                    UI_STATE_PORT.Image = converted;
                    UT_SITE_PORT.Appearance.ForeColor = Color.Blue;
                    UL_SITE_PORT.Appearance.ForeColor = Color.Blue;
                    ultraToolTipManager.GetUltraToolTip(UI_STATE_PORT).ToolTipText = "Port used for the selected site!!!";
                    ultraToolTipManager.GetUltraToolTip(UT_SITE_PORT).ToolTipText = "Port used for the selected site!!!";
                    ultraToolTipManager.GetUltraToolTip(UL_SITE_PORT).ToolTipText = "Port used for the selected site!!!";
                }
                else
                {
                    // Used both when a different site holds the port and when the site check
                    // returns false for any other reason.
                    UI_STATE_PORT.Image = error_converting;
                    UT_SITE_PORT.Appearance.ForeColor = Color.Red;
                    UL_SITE_PORT.Appearance.ForeColor = Color.Red;
                    ultraToolTipManager.GetUltraToolTip(UI_STATE_PORT).ToolTipText = "Port in use!!!";
                    ultraToolTipManager.GetUltraToolTip(UT_SITE_PORT).ToolTipText = "Port in use!!!";
                    ultraToolTipManager.GetUltraToolTip(UL_SITE_PORT).ToolTipText = "Port in use!!!";
                }

                
            }
            catch (Exception ex)
            {
                // `StackFrame(0, true)` reports the line inside this method. It yields 0 when no
                // debug symbols are present, so the logged line can be 0 in release deployments.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.UT_SITE_PORT_TextChanged.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Refreshes four indicator groups from the pool name: existence, 32-bit mode, framework
        /// and identity. There is no try/catch, so an exception from any Verify call propagates out
        /// of the event handler. `VerifyPoolExists` is called separately for each group, so it runs
        /// up to four times per change with the same text.
        /// </summary>
        private void UT_POOL_NAME_ValueChanged(object sender, EventArgs e)
        {
            // A new pool name is the expected case and is shown black with the success image. An
            // existing name gets the `not_converted` image in orange, a warning rather than the
            // red error state.
            if (!VerifyPoolExists(UT_POOL_NAME.Text))
            {
                UI_STATE_POOL_NAME.Image = converted;
                UT_POOL_NAME.Appearance.ForeColor = Color.Black;
                UL_POOL_NAME.Appearance.ForeColor = Color.Black;
                ultraToolTipManager.GetUltraToolTip(UI_STATE_POOL_NAME).ToolTipText = "Pool name não existe!!!";
                ultraToolTipManager.GetUltraToolTip(UT_POOL_NAME).ToolTipText = "Pool name não existe!!!";
                ultraToolTipManager.GetUltraToolTip(UL_POOL_NAME).ToolTipText = "Pool name não existe!!!";
            }
            else
            {
                UI_STATE_POOL_NAME.Image = not_converted;
                UT_POOL_NAME.Appearance.ForeColor = Color.Orange;
                UL_POOL_NAME.Appearance.ForeColor = Color.Orange;
                ultraToolTipManager.GetUltraToolTip(UI_STATE_POOL_NAME).ToolTipText = "Pool name existe!!!";
                ultraToolTipManager.GetUltraToolTip(UT_POOL_NAME).ToolTipText = "Pool name existe!!!";
                ultraToolTipManager.GetUltraToolTip(UL_POOL_NAME).ToolTipText = "Pool name existe!!!";
            }


            // The attribute checks run only for an existing pool. For example, an existing pool
            // that is not 32-bit shows an orange name and a red 32-bit indicator.
            if (VerifyPoolExists(UT_POOL_NAME.Text))
            {
                if (VerifyPool32Bits(UT_POOL_NAME.Text))
                {
                    UI_STATE_32BITS.Image = converted;
                    UL_32Bits.Appearance.ForeColor = Color.Black;
                    ultraToolTipManager.GetUltraToolTip(UI_STATE_32BITS).ToolTipText = "Pool esta a 32 Bits!!!";
                    ultraToolTipManager.GetUltraToolTip(UL_32Bits).ToolTipText = "Pool esta a 32 Bits!!!";
                }
                else
                {
                    UI_STATE_32BITS.Image = error_converting;
                    UL_32Bits.Appearance.ForeColor = Color.Red;
                    ultraToolTipManager.GetUltraToolTip(UI_STATE_32BITS).ToolTipText = "Pool não esta a 32Bits!!!";
                    ultraToolTipManager.GetUltraToolTip(UL_32Bits).ToolTipText = "Pool não esta a 32Bits!!!";
                }
            }
            else
            {
                // A pool that does not exist has no 32-bit setting to conflict with, so the
                // indicator is reset to black with the success image.
                UI_STATE_32BITS.Image = converted;
                UL_32Bits.Appearance.ForeColor = Color.Black;
                ultraToolTipManager.GetUltraToolTip(UI_STATE_32BITS).ToolTipText = "Pool não existe!!!";
                ultraToolTipManager.GetUltraToolTip(UL_32Bits).ToolTipText = "Pool não existe!!";
            }


            // When the existing pool's framework check fails, both the label and the
            // `UT_FRAMEWORK` field turn red. This makes it visible which input disagrees with the
            // pool.
            if (VerifyPoolExists(UT_POOL_NAME.Text))
            {
                if (VerifyPoolFrameWork(UT_POOL_NAME.Text))
                {
                    UI_STATE_FRAMEWORK.Image = converted;
                    UL_POOL_FRAMEWORK.Appearance.ForeColor = Color.Black;
                    UT_FRAMEWORK.Appearance.ForeColor = Color.Black;
                    ultraToolTipManager.GetUltraToolTip(UI_STATE_FRAMEWORK).ToolTipText = "Pool existente tem a mesma versão de framework!!!";
                    ultraToolTipManager.GetUltraToolTip(UL_POOL_FRAMEWORK).ToolTipText = "Pool existente tem a mesma versão de framework!!!";
                    ultraToolTipManager.GetUltraToolTip(UT_FRAMEWORK).ToolTipText = "Pool existente tem a mesma versão de framework!!!";
                }
                else
                {
                    UI_STATE_FRAMEWORK.Image = error_converting;
                    UL_POOL_FRAMEWORK.Appearance.ForeColor = Color.Red;
                    UT_FRAMEWORK.Appearance.ForeColor = Color.Red;
                    ultraToolTipManager.GetUltraToolTip(UI_STATE_FRAMEWORK).ToolTipText = "Pool existente não tem a mesma versão de framework!!!";
                    ultraToolTipManager.GetUltraToolTip(UL_POOL_FRAMEWORK).ToolTipText = "Pool existente não tem a mesma versão de framework!!!";
                    ultraToolTipManager.GetUltraToolTip(UT_FRAMEWORK).ToolTipText = "Pool existente não tem a mesma versão de framework!!!";
                }
            }
            else
            {
                // Resets the framework indicator to the neutral success state when no pool exists,
                // as the 32-bit group does.
                UI_STATE_FRAMEWORK.Image = converted;
                UL_POOL_FRAMEWORK.Appearance.ForeColor = Color.Black;
                UT_FRAMEWORK.Appearance.ForeColor = Color.Black;
                ultraToolTipManager.GetUltraToolTip(UI_STATE_FRAMEWORK).ToolTipText = "Pool não existe!!!";
                ultraToolTipManager.GetUltraToolTip(UL_POOL_FRAMEWORK).ToolTipText = "Pool não existe!!";
                ultraToolTipManager.GetUltraToolTip(UT_FRAMEWORK).ToolTipText = "Pool não existe!!!";
            }

            // Same pattern for identity. The field `UT_POOL_IDENTITY` is coloured along with its
            // label, and a missing pool leaves both black.
            if (VerifyPoolExists(UT_POOL_NAME.Text))
            {
                if (VerifyPoolIdentity(UT_POOL_NAME.Text))
                {
                    UI_STATE_POOL_IDENTITY.Image = converted;
                    UL_POOL_IDENTITY.Appearance.ForeColor = Color.Black;
                    UT_POOL_IDENTITY.Appearance.ForeColor = Color.Black;
                    ultraToolTipManager.GetUltraToolTip(UI_STATE_POOL_IDENTITY).ToolTipText = "Pool existente tem a mesma versão de identificação!!!";
                    ultraToolTipManager.GetUltraToolTip(UL_POOL_IDENTITY).ToolTipText = "Pool existente tem a mesma versão de identificação!!!";
                    ultraToolTipManager.GetUltraToolTip(UT_POOL_IDENTITY).ToolTipText = "Pool existente tem a mesma versão de identificação!!!";
                }
                else
                {
                    UI_STATE_POOL_IDENTITY.Image = error_converting;
                    UL_POOL_IDENTITY.Appearance.ForeColor = Color.Red;
                    UT_POOL_IDENTITY.Appearance.ForeColor = Color.Red;
                    ultraToolTipManager.GetUltraToolTip(UI_STATE_POOL_IDENTITY).ToolTipText = "Pool existente não tem a mesma versão de identificação!!!";
                    ultraToolTipManager.GetUltraToolTip(UL_POOL_IDENTITY).ToolTipText = "Pool existente não tem a mesma versão de identificação!!!";
                    ultraToolTipManager.GetUltraToolTip(UT_POOL_IDENTITY).ToolTipText = "Pool existente não tem a mesma versão de identificação!!!";
                }
            }
            else
            {
                UI_STATE_POOL_IDENTITY.Image = converted;
                UL_POOL_IDENTITY.Appearance.ForeColor = Color.Black;
                UT_POOL_IDENTITY.Appearance.ForeColor = Color.Black;
                ultraToolTipManager.GetUltraToolTip(UI_STATE_POOL_IDENTITY).ToolTipText = "Pool não existe!!!";
                ultraToolTipManager.GetUltraToolTip(UL_POOL_IDENTITY).ToolTipText = "Pool não existe!!";
                ultraToolTipManager.GetUltraToolTip(UT_POOL_IDENTITY).ToolTipText = "Pool não existe!!!";
            }
        }

        /// <summary>
        /// Button handler that delegates straight to the preparation step. It adds no error
        /// handling of its own.
        /// </summary>
        private void BT_PREPARE_PRODUCTS_Click(object sender, EventArgs e)
        {
            PrepareProductsForInstall();
        }

        /// <summary>
        /// Button handler that delegates straight to the install step. It adds no error handling of
        /// its own.
        /// </summary>
        private void BT_INSTALL_ALL_Click(object sender, EventArgs e)
        {
            ProductsIISInstall();
        }

        /// <summary>
        /// Every close attempt, including the window's close button, passes through this
        /// confirmation.
        /// </summary>
        private void Form_Install_IIS_V2_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                DialogResult dialogResult = MessageBox.Show("Tem a certeza que pretende abandonar o aplicação?\n", "Sair da Aplicação?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dialogResult == DialogResult.Yes)
                {
                    // `Environment.Exit` ends the whole process at once instead of letting this
                    // close finish normally. Code placed after it, or in later closing handlers,
                    // does not run.
                    System.Environment.Exit(0);
                }
                else
                {
                    // Setting `Cancel` keeps the form open when the user answers No.
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                // If the message box or the exit throws, the exception is only logged. The close
                // then goes ahead, since `Cancel` was not set.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.OracleCompiler.Form_Install_IIS_V2_FormClosing.001 - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// `CheckedChanged` fires on the button being unchecked as well as the one being checked.
        /// The guard means that switching environments reloads data once, from the newly checked
        /// button only.
        /// </summary>
        private void RB_PRODUTION_CheckedChanged(object sender, EventArgs e)
        {
            if (RB_PRODUTION.Checked == true)
            {
                // The form is cleared before reloading so values from the previous environment do
                // not remain.
                CleanFrom();

                string environment = "";
                // Because of the guard above, this chain always resolves to "Production" here. The
                // same chain in the sibling handlers maps upgrade to "Quality" and dev to
                // "Development".
                if (RB_PRODUTION.Checked == true)
                {
                    environment = "Production";
                }
                else if (RB_UPGRADE.Checked == true)
                {
                    environment = "Quality";
                }
                else if (RB_DEV.Checked == true)
                {
                    environment = "Development";
                }

                // All four loaders take the client text and the environment name. They run in this
                // order, and the web sites grid is resized after its data is loaded.
                LoadIISData(UC_CLIENTS.Text, environment);
                LoadWebSitesData(UC_CLIENTS.Text, environment);
                LoadDataBasesData(UC_CLIENTS.Text, environment);
                LoadDictionaryData(UC_CLIENTS.Text, environment);
                // Sizes the columns of the "WebSitesBand" band to the newly loaded content.
                UG_WEB_SITES.DisplayLayout.Bands["WebSitesBand"].PerformAutoResizeColumns(false, Infragistics.Win.UltraWinGrid.PerformAutoSizeType.None);
            }
        }

        /// <summary>
        /// Same reload as the production handler, guarded so it runs only when this button becomes
        /// checked.
        /// </summary>
        private void RB_UPGRADE_CheckedChanged(object sender, EventArgs e)
        {
            if (RB_UPGRADE.Checked == true)
            {
                CleanFrom();
                string environment = "";
                if (RB_PRODUTION.Checked == true)
                {
                    environment = "Production";
                }
                else if (RB_UPGRADE.Checked == true)
                {
                    // Reached here for the upgrade button, giving "Quality".
                    environment = "Quality";
                }
                else if (RB_DEV.Checked == true)
                {
                    environment = "Development";
                }

                LoadIISData(UC_CLIENTS.Text, environment);
                LoadWebSitesData(UC_CLIENTS.Text, environment);
                LoadDataBasesData(UC_CLIENTS.Text, environment);
                LoadDictionaryData(UC_CLIENTS.Text, environment);
                UG_WEB_SITES.DisplayLayout.Bands["WebSitesBand"].PerformAutoResizeColumns(false, Infragistics.Win.UltraWinGrid.PerformAutoSizeType.None);
            }
        }

        /// <summary>
        /// Same reload as the production handler, guarded so it runs only when this button becomes
        /// checked.
        /// </summary>
        private void RB_DEV_CheckedChanged(object sender, EventArgs e)
        {
            if (RB_DEV.Checked == true)
            {
                CleanFrom();
                string environment = "";
                if (RB_PRODUTION.Checked == true)
                {
                    environment = "Production";
                }
                else if (RB_UPGRADE.Checked == true)
                {
                    environment = "Quality";
                }
                else if (RB_DEV.Checked == true)
                {
                    // Reached here for the dev button, giving "Development".
                    environment = "Development";
                }
                LoadIISData(UC_CLIENTS.Text, environment);
                LoadWebSitesData(UC_CLIENTS.Text, environment);
                LoadDataBasesData(UC_CLIENTS.Text, environment);
                LoadDictionaryData(UC_CLIENTS.Text, environment);
                UG_WEB_SITES.DisplayLayout.Bands["WebSitesBand"].PerformAutoResizeColumns(false, Infragistics.Win.UltraWinGrid.PerformAutoSizeType.None);
            }
        }

        /// <summary>
        /// Opens a modal preview of a log message so long text can be read in full. Only the
        /// "LogMsg" column reacts. The value is read from the grid's active row, and a null value
        /// opens nothing.
        /// </summary>
        private void UG_INSTALL_LOGS_DoubleClickCell(object sender, Infragistics.Win.UltraWinGrid.DoubleClickCellEventArgs e)
        {
            try
            {
                if ((e.Cell.Column.Key == "LogMsg") && (UG_INSTALL_LOGS.ActiveRow.Cells["LogMsg"].Value != null))
                {
                    // The `using` disposes the preview dialog after `ShowDialog` returns. Passing
                    // `this` makes the form its owner.
                    using (PreViewText preViewText = new PreViewText(UG_INSTALL_LOGS.ActiveRow.Cells["LogMsg"].Value.ToString()))
                        preViewText.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                // A missing active row or column lookup failure is caught and logged rather than
                // shown to the user.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.OracleCompiler.UG_INSTALL_LOGS_DoubleClickCell.001 - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Same preview behaviour as the log grid, for the "Value" column of the dictionary grid.
        /// </summary>
        private void UG_DICTIONARY_DoubleClickCell(object sender, Infragistics.Win.UltraWinGrid.DoubleClickCellEventArgs e)
        {
            try
            {
                if ((e.Cell.Column.Key == "Value") && (UG_DICTIONARY.ActiveRow.Cells["Value"].Value != null))
                {
                    using (PreViewText preViewText = new PreViewText(UG_DICTIONARY.ActiveRow.Cells["Value"].Value.ToString()))
                        preViewText.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.OracleCompiler.UG_DICTIONARY_DoubleClickCell.001 - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        private void BT_OPEN_WEB_DEPLOY_CONFIG_Click(object sender, EventArgs e)
        {
            try
            {
                // The URL comes from the config key "SYRAZO_TOOLS_WEB_URL". `Process.Start` with a
                // URL string hands it to the shell, which opens the default browser. A missing or
                // invalid value ends up in the catch and is logged.
                Process.Start(GetConfigValue("SYRAZO_TOOLS_WEB_URL"));
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.OracleCompiler.BT_OPEN_WEB_DEPLOY_CONFIG_Click.001 - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        private void BT_OPEN_CLIENT_IIS_MANAGER_Click(object sender, EventArgs e)
        {
            // Opens the client IIS dialog modally for the client currently selected in
            // `UC_CLIENTS`. It is disposed when closed, and unlike the other handlers it has no
            // try/catch.
            using (IISStopAndStarClient iISStopAndStarClient = new IISStopAndStarClient(UC_CLIENTS.Text))
                iISStopAndStarClient.ShowDialog(this);
        }

        /// <summary>
        /// Standard disposal pattern. The designer-created `components` container is disposed only
        /// on an explicit dispose, not during finalization, and base disposal always runs
        /// afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
