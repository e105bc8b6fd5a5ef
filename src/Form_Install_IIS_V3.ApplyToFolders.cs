/*
 * Fills #NAME# placeholders in the .config, .xml and .ssdl files of a deployment folder tree, and
 * installs the products ticked in a grid. ApplyGlobalVarsToFolder substitutes a list of key/value
 * entries and picks extra placeholders based on which of the production, development or upgrade
 * radio buttons is checked. ApplyGeneralVarToFolder substitutes a fixed set of machine and site
 * tokens that it resolves through ReplaceVariables. Both walk the tree depth-first, rewrite each
 * file in place and log through InsertLog. ProductsIISInstall resets the hasValidationSilentMode
 * field, runs download, load and install for each selected product, then reports based on that
 * field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Microsoft.Web.Administration;
using Newtonsoft.Json;
using Ionic.Zip;
using System.Linq;
using System.Net.Mail;
using System.Web;
using System.Web.Management;
using System.Diagnostics;
using FileHasher;
using System.Data.SqlClient;

namespace SyraZo.Tools.ConfigDeployIIS
{
    public partial class Form_Install_IIS_V3 : Form
    {
        #region PREPARE METHODS

        /// <summary>
        /// Files in a directory are handled before its subdirectories. Within a file, entries are
        /// applied in list order, and each Replace works on the text the previous one left. So a
        /// value that contains another entry's #Key# is expanded by a later entry. Once one entry
        /// replaces a LocalConfig placeholder, a later entry with the same LocalConfig finds
        /// nothing left to replace.
        /// </summary>
        private void ApplyGlobalVarsToFolder(DirectoryInfo inDirToApply, InstallerGlobalVars glovalVars, string product, EnvironmentType environmentCur)
        {
            const string typeStep = "PREPARE_INSTALL_APPLY_GLOBALV";
            try
            {
                foreach (FileInfo currFileControl in inDirToApply.GetFiles("*.config"))
                {
                    string fileCont = File.ReadAllText(currFileControl.FullName);

                    foreach (InstallerGlobalVarsEntry currEntry in glovalVars.Entry)
                    {
                        // Logged once per entry per file, before it is known whether the
                        // placeholder occurs or which value will be used; the logged value is
                        // always the raw entry value.
                        InsertLog(product, typeStep, "APPLY KEY #" + currEntry.Key + "# WITH VALUE " + currEntry.Value + " TO FILE " + currFileControl.FullName, "S");

                        // The entry value is first resolved against the current environment. If
                        // that gives null or empty, the literal value is used for the #Key# and
                        // LocalConfig placeholders below.
                        string replaceIt = ReplaceVariables(environmentCur, currEntry.Value);
                        if (!string.IsNullOrEmpty(replaceIt))
                        {

                            fileCont = fileCont.Replace("#" + currEntry.Key + "#", replaceIt);

                            // Only the first branch whose checked button and key test both pass
                            // runs. Example, with only the upgrade button checked and an entry
                            // with Key DB_DEV and LocalConfig DB: #DB_DEV#, then #DB_QUAL#, then
                            // #DB# all receive the value. With only the production button checked,
                            // the same entry replaces just #DB_DEV#.
                            if (RB_PRODUTION.Checked && currEntry.Key.Contains("_PROD"))
                            {
                                // An entry whose key lacks the current mode's marker never fills
                                // its LocalConfig placeholder; only its own #Key# is replaced.
                                fileCont = fileCont.Replace("#" + currEntry.LocalConfig + "#", replaceIt);
                            }
                            else if (RB_DEV.Checked && currEntry.Key.Contains("_DEV"))
                            {
                                fileCont = fileCont.Replace("#" + currEntry.LocalConfig + "#", replaceIt);
                            }
                            else if (RB_UPGRADE.Checked && currEntry.Key.Contains("_DEV"))
                            {
                                // Contains and Replace act anywhere in the key, not just at its
                                // end, so a key such as A_DEV_X_DEV yields the placeholder
                                // #A_QUAL_X_QUAL#.
                                fileCont = fileCont.Replace("#" + currEntry.Key.Replace("_DEV", "_QUAL") + "#", replaceIt);
                                fileCont = fileCont.Replace("#" + currEntry.LocalConfig + "#", replaceIt);
                            }
                        }
                        else
                        {
                            // Fallback when resolution yields nothing: the raw value is written.
                            // If Value is null, string.Replace with a null replacement deletes the
                            // placeholder. A null Key makes Contains throw, which ends work on
                            // this directory.
                            fileCont = fileCont.Replace("#" + currEntry.Key + "#", currEntry.Value);

                            if (RB_PRODUTION.Checked && currEntry.Key.Contains("_PROD"))
                            {
                                fileCont = fileCont.Replace("#" + currEntry.LocalConfig + "#", currEntry.Value);
                            }
                            else if (RB_DEV.Checked && currEntry.Key.Contains("_DEV"))
                            {
                                fileCont = fileCont.Replace("#" + currEntry.LocalConfig + "#", currEntry.Value);
                            }
                            else if (RB_UPGRADE.Checked && currEntry.Key.Contains("_DEV"))
                            {
                                fileCont = fileCont.Replace("#" + currEntry.Key.Replace("_DEV", "_QUAL") + "#", currEntry.Value);
                                fileCont = fileCont.Replace("#" + currEntry.LocalConfig + "#", currEntry.Value);
                            }
                        }
                    }

                    // The file is rewritten even when nothing was replaced. File.WriteAllText
                    // writes UTF-8 without a byte order mark, so a file saved with another
                    // encoding or a BOM can change on disk.
                    File.WriteAllText(currFileControl.FullName, fileCont);
                }

                // Same substitution as for .config files. A three-letter extension pattern also
                // matches extensions that begin with it, such as .xmlx.
                foreach (FileInfo currFileControl in inDirToApply.GetFiles("*.xml"))
                {
                    string fileCont = File.ReadAllText(currFileControl.FullName);
                    foreach (InstallerGlobalVarsEntry currEntry in glovalVars.Entry)
                    {
                        InsertLog(product, typeStep, "APPLY KEY #" + currEntry.Key + "# WITH VALUE " + currEntry.Value + " TO FILE " + currFileControl.FullName, "S");

                        string replaceIt = ReplaceVariables(environmentCur, currEntry.Value);
                        if (!string.IsNullOrEmpty(replaceIt))
                        {
                            fileCont = fileCont.Replace("#" + currEntry.Key + "#", replaceIt);
                            if (RB_PRODUTION.Checked && currEntry.Key.Contains("_PROD"))
                            {
                                fileCont = fileCont.Replace("#" + currEntry.LocalConfig + "#", replaceIt);
                            }
                            else if (RB_DEV.Checked && currEntry.Key.Contains("_DEV"))
                            {
                                fileCont = fileCont.Replace("#" + currEntry.LocalConfig + "#", replaceIt);
                            }
                            else if (RB_UPGRADE.Checked && currEntry.Key.Contains("_DEV"))
                            {

                                fileCont = fileCont.Replace("#" + currEntry.Key.Replace("_DEV", "_QUAL") + "#", replaceIt);
                                fileCont = fileCont.Replace("#" + currEntry.LocalConfig + "#", replaceIt);
                            }
                        }
                        else
                        {
                            fileCont = fileCont.Replace("#" + currEntry.Key + "#", currEntry.Value);
                            if (RB_PRODUTION.Checked && currEntry.Key.Contains("_PROD"))
                            {
                                fileCont = fileCont.Replace("#" + currEntry.LocalConfig + "#", currEntry.Value);
                            }
                            else if (RB_DEV.Checked && currEntry.Key.Contains("_DEV"))
                            {
                                fileCont = fileCont.Replace("#" + currEntry.LocalConfig + "#", currEntry.Value);
                            }
                            else if (RB_UPGRADE.Checked && currEntry.Key.Contains("_DEV"))
                            {
                                fileCont = fileCont.Replace("#" + currEntry.Key.Replace("_DEV", "_QUAL") + "#", currEntry.Value);
                                fileCont = fileCont.Replace("#" + currEntry.LocalConfig + "#", currEntry.Value);
                            }
                        }

                    }

                    File.WriteAllText(currFileControl.FullName, fileCont);
                }
                // Same substitution again; a pattern with a longer extension like .ssdl matches
                // that extension exactly.
                foreach (FileInfo currFileControl in inDirToApply.GetFiles("*.ssdl"))
                {
                    string fileCont = File.ReadAllText(currFileControl.FullName);
                    foreach (InstallerGlobalVarsEntry currEntry in glovalVars.Entry)
                    {
                        InsertLog(product, typeStep, "APPLY KEY #" + currEntry.Key + "# WITH VALUE " + currEntry.Value + " TO FILE " + currFileControl.FullName, "S");

                        string replaceIt = ReplaceVariables(environmentCur, currEntry.Value);
                        if (!string.IsNullOrEmpty(replaceIt))
                        {
                            fileCont = fileCont.Replace("#" + currEntry.Key + "#", replaceIt);
                            if (RB_PRODUTION.Checked && currEntry.Key.Contains("_PROD"))
                            {
                                fileCont = fileCont.Replace("#" + currEntry.LocalConfig + "#", replaceIt);
                            }
                            else if (RB_DEV.Checked && currEntry.Key.Contains("_DEV"))
                            {
                                fileCont = fileCont.Replace("#" + currEntry.LocalConfig + "#", replaceIt);
                            }
                            else if (RB_UPGRADE.Checked && currEntry.Key.Contains("_DEV"))
                            {

                                fileCont = fileCont.Replace("#" + currEntry.Key.Replace("_DEV", "_QUAL") + "#", replaceIt);
                                fileCont = fileCont.Replace("#" + currEntry.LocalConfig + "#", replaceIt);
                            }
                        }
                        else
                        {
                            fileCont = fileCont.Replace("#" + currEntry.Key + "#", currEntry.Value);
                            if (RB_PRODUTION.Checked && currEntry.Key.Contains("_PROD"))
                            {
                                fileCont = fileCont.Replace("#" + currEntry.LocalConfig + "#", currEntry.Value);
                            }
                            else if (RB_DEV.Checked && currEntry.Key.Contains("_DEV"))
                            {
                                fileCont = fileCont.Replace("#" + currEntry.LocalConfig + "#", currEntry.Value);
                            }
                            else if (RB_UPGRADE.Checked && currEntry.Key.Contains("_DEV"))
                            {
                                fileCont = fileCont.Replace("#" + currEntry.Key.Replace("_DEV", "_QUAL") + "#", currEntry.Value);
                                fileCont = fileCont.Replace("#" + currEntry.LocalConfig + "#", currEntry.Value);
                            }
                        }

                    }

                    File.WriteAllText(currFileControl.FullName, fileCont);
                }

                // Depth-first recursion with the same entries and mode, after all three file types
                // of this directory are done.
                foreach (DirectoryInfo currSubDir in inDirToApply.GetDirectories())
                {
                    ApplyGlobalVarsToFolder(currSubDir, glovalVars, product, environmentCur);
                }
            }
            catch (Exception ex)
            {
                // Files already written keep their changes, and files or subdirectories not yet
                // reached stay untouched. Because each recursive call has its own catch, a failing
                // subdirectory does not stop its siblings.
                InsertLog(product, "ERROR", ex.Message, "E");
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ApplyGlobalVarsToFolder.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Works like ApplyGlobalVarsToFolder but uses a fixed token list and no mode-dependent
        /// branches. Each token, hashes included, is passed whole to ReplaceVariables. When the
        /// result is null or empty, the token stays in the file unchanged and nothing is logged for
        /// it.
        /// </summary>
        private void ApplyGeneralVarToFolder(DirectoryInfo inDirToApply, InstallerGlobalVars glovalVars, string product, EnvironmentType environmentCur)
        {
            const string typeStep = "PREPARE_INSTALL_APPLY_GLOBALV";
            // The hash delimiters keep tokens from overlapping: #PORT# cannot match inside
            // #AI_PORT#, because PORT there follows an underscore, not a hash.
            var varsToAppply = new List<string> {"#MACHINE_FQN#", "#MACHINE_NAME#", "#PORT#", "#DEFAULTPOOLNAME#", "#NUMBER_GUID#", "#IISFullPath#", "#SERVER#", "#AI_MACHINE_FQN#", "#AI_MACHINE_NAME#", "#AI_PORT#", "#AI_DEFAULTPOOLNAME#", "#AI_NUMBER_GUID#", "#AI_IISFullPath#", "#AI_SERVER#"};
            try
            {
                foreach (FileInfo currFileControl in inDirToApply.GetFiles("*.config"))
                {
                    string fileCont = File.ReadAllText(currFileControl.FullName);
                    foreach (string currEntry in varsToAppply)
                    {
                        // Resolved again for every token in every file of every folder; nothing is
                        // cached between files.
                        string replaceIt = ReplaceVariables(environmentCur, currEntry);
                        if (!string.IsNullOrEmpty(replaceIt))
                        {
                            InsertLog(product, typeStep, "APPLY KEY " + currEntry + " WITH VALUE " + replaceIt + " TO FILE " + currFileControl.FullName, "S");
                            fileCont = fileCont.Replace(currEntry, replaceIt);
                        }
                    }
                    // Written back even when no token resolved.
                    File.WriteAllText(currFileControl.FullName, fileCont);
                }

                foreach (FileInfo currFileControl in inDirToApply.GetFiles("*.xml"))
                {
                    string fileCont = File.ReadAllText(currFileControl.FullName);
                    foreach (string currEntry in varsToAppply)
                    {
                        string replaceIt = ReplaceVariables(environmentCur, currEntry);
                        if (!string.IsNullOrEmpty(replaceIt))
                        {
                            InsertLog(product, typeStep, "APPLY KEY " + currEntry + " WITH VALUE " + replaceIt + " TO FILE " + currFileControl.FullName, "S");
                            fileCont = fileCont.Replace(currEntry, replaceIt);
                        }
                    }
                    File.WriteAllText(currFileControl.FullName, fileCont);
                }



                foreach (FileInfo currFileControl in inDirToApply.GetFiles("*.ssdl"))
                {
                    string fileCont = File.ReadAllText(currFileControl.FullName);
                    foreach (string currEntry in varsToAppply)
                    {
                        string replaceIt = ReplaceVariables(environmentCur, currEntry);
                        if (!string.IsNullOrEmpty(replaceIt))
                        {
                            InsertLog(product, typeStep, "APPLY KEY " + currEntry + " WITH VALUE " + replaceIt + " TO FILE " + currFileControl.FullName, "S");
                            fileCont = fileCont.Replace(currEntry, replaceIt);
                        }
                    }
                    File.WriteAllText(currFileControl.FullName, fileCont);
                }

                foreach (DirectoryInfo currSubDir in inDirToApply.GetDirectories())
                {
                    // The glovalVars argument is only handed on to the recursive call.
                    ApplyGeneralVarToFolder(currSubDir, glovalVars, product, environmentCur);
                }
            }
            catch (Exception ex)
            {
                InsertLog(product, "ERROR", ex.Message, "E");
                // Same handling as in ApplyGlobalVarsToFolder: this directory's remaining files
                // and subfolders are skipped, while the caller continues with the next sibling.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ApplyGeneralVarToFolder.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        #endregion PREPARE METHODS

        /// <summary>
        /// Installs each ticked product one after another, in grid row order, running download,
        /// deploy info load and install for each. hasValidationSilentMode is set true before the
        /// loop and read only after it, so anything that clears it during any product's steps
        /// switches the final message to the warning variant.
        /// </summary>
        private void ProductsIISInstall()
        {
            try
            {
                bool hasSelected = false;
                hasValidationSilentMode = true;

                foreach (UltraGridRow grdRow in UG_PRODUCTS.Rows)
                {
                    // Compared as text: a bool true cell prints as True, and a null cell counts as
                    // not ticked.
                    if (grdRow.Cells["SELECTED"].Value != null && grdRow.Cells["SELECTED"].Value.ToString() == "True")
                    {
                        // All three steps take the product name from the same cell. A null name
                        // makes ToString throw. That exception, or any other that escapes these
                        // calls, goes to the outer catch, and the later rows are never installed.
                        DownloadDeployForProduct(grdRow.Cells["Product"].Value.ToString());
                        LoadDeployInfoBase(grdRow.Cells["Product"].Value.ToString());
                        ProductInstall(grdRow.Cells["Product"].Value.ToString());
                        hasSelected = true;
                    }
                }
                // When silent multi-product mode is off, a run with selections ends without any
                // summary message.
                if (!hasSelected)
                {
                    MessageBox.Show("No product as selected to install!!", "Validation!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
                else if (CH_SILENT_MODE_MULTI_PRODUCT.Checked && hasValidationSilentMode)
                {
                    MessageBox.Show("Installation completed for all products !!", "Completed!", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                }
                else if (CH_SILENT_MODE_MULTI_PRODUCT.Checked && !hasValidationSilentMode)
                {
                    MessageBox.Show("Installation completed for all products, but some products failed in the hash validation process!\nConsult de log for details !!", "Completed With Warnings!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }
            catch (Exception ex)
            {
                // Recorded only in the event log; no message box appears, and hasSelected plays no
                // further part.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ProductsIISInstall.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }

        }
    }
}
