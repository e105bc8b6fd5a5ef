/*
 * Rewrites deployment files in place by replacing placeholder text in every .config, .xml and
 * .ssdl file under a folder tree, then drives installation of the products ticked in the product
 * grid. The three Apply methods work the same way: read each matching file whole, run a sequence
 * of string replacements, write it back, then recurse into each subfolder with the same arguments.
 * They differ only in where the replacement pairs come from: a plain key/value list, the
 * installer's global variables filtered by the selected environment radio button, or a fixed set
 * of machine and site tokens resolved through ReplaceVariables. Progress and errors go through
 * InsertLog, and errors also go to the Windows event log.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using SyraZo.SplashScreen;
using Infragistics.Win.UltraWinGrid;
using Microsoft.Web.Administration;
using Application = System.Windows.Forms.Application;
using TreeView = System.Windows.Forms.TreeView;
using static SyraZo.Tools.ConfigDeployIIS.Form_Install_IIS_V3;

namespace SyraZo.Tools.ConfigDeployIIS
{
    public partial class Form_Install_IIS_V2 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Looks up a value by key without regard to case, by comparing upper-cased strings, and
        /// returns the first matching entry. It returns an empty string both when nothing matches
        /// and when any exception occurs, such as a null dictionary, Entry list or key. So a caller
        /// cannot tell "missing" from "failed".
        /// </summary>
        private string GetValueFromDictionary(string replaceWith, EnvironmentTypeDictionary dictionary)
        {
            try
            {
                // Entries are scanned in list order, so if two keys differ only by case, the
                // earlier one wins.
                foreach (EnvironmentTypeDictionaryEntry entry in dictionary.Entry)
                {
                    if (entry.Key.ToUpper() == replaceWith.ToUpper())
                    {
                        return entry.Value;
                    }
                }

                return "";
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Replaces each dictionary key with its value in the matching files of this folder and
        /// then of every subfolder. Keys are matched exactly and case-sensitively, as literal text,
        /// with no '#' delimiters added. Each file is rewritten even if nothing changed.
        /// </summary>
        private void ApplyDictionaryToFolder(DirectoryInfo inDirToApply, List<Dictionary> inDictionaryList, string product, EnvironmentType environmentCur)
        {
            string processoStep = "PREPARE_INSTALL_APPLY_DICTIONARY";

            try
            {
                string fileData;

                // File types are handled in the fixed order .config, .xml, .ssdl, and then
                // subfolders are processed. An exception in this folder skips its remaining files
                // and all of its subfolders.
                foreach (FileInfo f in inDirToApply.GetFiles("*.config")) //Getting Config files
                {
                    fileData = File.ReadAllText(f.FullName);
                    // Pairs are applied in list order, and each replacement works on the output of
                    // the previous one. For example, keys "A"→"B" then "B"→"C" turn "A" into "C",
                    // while the reverse order leaves "B".
                    foreach (Dictionary dict in inDictionaryList)
                    {
                        // One log row is written per key per file, whether or not the key appears
                        // in that file.
                        InsertLog(product, processoStep, "APPLY KEY " + dict.key + " WITH VALUE " + dict.value + " TO FILE " + f.FullName, "S");
                        // String.Replace throws ArgumentException for an empty key; the catch
                        // below would then stop work on this folder.
                        fileData = fileData.Replace(dict.key, dict.value);
                    }
                    File.WriteAllText(f.FullName, fileData);
                }


                foreach (FileInfo f in inDirToApply.GetFiles("*.xml")) //Getting Config files
                {
                    fileData = File.ReadAllText(f.FullName);
                    foreach (Dictionary dict in inDictionaryList)
                    {
                        InsertLog(product, processoStep, "APPLY KEY " + dict.key + " WITH VALUE " + dict.value + " TO FILE " + f.FullName, "S");
                        fileData = fileData.Replace(dict.key, dict.value);
                    }
                    File.WriteAllText(f.FullName, fileData);
                }

                foreach (FileInfo f in inDirToApply.GetFiles("*.ssdl")) //Getting Config files
                {
                    fileData = File.ReadAllText(f.FullName);
                    foreach (Dictionary dict in inDictionaryList)
                    {
                        InsertLog(product, processoStep, "APPLY KEY " + dict.key + " WITH VALUE " + dict.value + " TO FILE " + f.FullName, "S");
                        fileData = fileData.Replace(dict.key, dict.value);
                    }
                    File.WriteAllText(f.FullName, fileData);
                }

                // Each recursive call has its own try/catch, so a failure in one subfolder is
                // logged there and the loop carries on with its sibling folders.
                foreach (DirectoryInfo d in inDirToApply.GetDirectories()) //Getting all directorys to make the recursive
                {
                    ApplyDictionaryToFolder(d, inDictionaryList, product, environmentCur);
                }
            }
            catch (Exception ex)
            {
                InsertLog(product, "ERROR", ex.Message, "E");

                // StackFrame(0, true) reports the line of this catch block only when debug symbols
                // are available; without them the number is 0.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ApplyDictionaryToFolder.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }


        /// <summary>
        /// Applies installer global variables to the matching files of this folder tree.
        /// Placeholders take the form #Key#. Depending on which environment radio button is
        /// checked, #LocalConfig# and a _QUAL variant of the key may also be replaced.
        /// </summary>
        private void ApplyGlobalVarsToFolder(DirectoryInfo inDirToApply, InstallerGlobalVars glovalVars, string product, EnvironmentType environmentCur)
        {
            // This is the same step name used by ApplyGeneralVarToFolder, so the two methods' log
            // rows can only be told apart by their message text.
            string processoStep = "PREPARE_INSTALL_APPLY_GLOBALV";
            try
            {
                string fileData;
                string replaceWith;

                foreach (FileInfo f in inDirToApply.GetFiles("*.config")) //Getting Config files
                {
                    fileData = File.ReadAllText(f.FullName);
                    // Entries are processed in order, and once a placeholder has been replaced a
                    // later entry cannot match it. When several entries share a LocalConfig, the
                    // first one whose mode condition holds decides the value.
                    foreach (InstallerGlobalVarsEntry entry in glovalVars.Entry)
                    {
                        // The log shows the raw entry.Value, not the resolved replaceWith that is
                        // actually written.
                        InsertLog(product, processoStep, "APPLY KEY #" + entry.Key + "# WITH VALUE " + entry.Value + " TO FILE " + f.FullName, "S");
                        // The entry's value is first passed through ReplaceVariables for the
                        // current environment. The resolved text is used when it is non-empty;
                        // otherwise the raw value is used in the else branch.
                        replaceWith = ReplaceVariables(environmentCur, entry.Value);
                        if (!String.IsNullOrEmpty(replaceWith))
                        {
                            // The key's own placeholder is replaced in every mode; the mode checks
                            // below only add further replacements.
                            fileData = fileData.Replace("#" + entry.Key + "#", replaceWith);
                            // Only one branch can apply: the production button with a key
                            // containing "_PROD", the dev button with "_DEV", or the upgrade
                            // button with "_DEV". A key containing neither suffix only replaces
                            // #Key#.
                            if (RB_PRODUTION.Checked && entry.Key.Contains("_PROD"))
                            {
                                fileData = fileData.Replace("#" + entry.LocalConfig + "#", replaceWith);
                            }
                            else if (RB_DEV.Checked && entry.Key.Contains("_DEV"))
                            {
                                fileData = fileData.Replace("#" + entry.LocalConfig + "#", replaceWith);
                            }
                            else if (RB_UPGRADE.Checked && entry.Key.Contains("_DEV"))
                            {
                                // For example, in upgrade mode, Key "DB_DEV" with LocalConfig "DB"
                                // replaces #DB_DEV# (above), then #DB_QUAL#, then #DB#, all with
                                // the same value. Replace swaps every "_DEV" in the key, not just
                                // a trailing one.
                                fileData = fileData.Replace("#" + entry.Key.Replace("_DEV", "_QUAL") + "#", replaceWith);
                                fileData = fileData.Replace("#" + entry.LocalConfig + "#", replaceWith);
                            }
                        }
                        else
                        {
                            // Here replaceWith is null or empty, so #Key# and the LocalConfig
                            // placeholders below get the raw entry.Value, as it stands.
                            fileData = fileData.Replace("#" + entry.Key + "#", entry.Value);

                            if (RB_PRODUTION.Checked && entry.Key.Contains("_PROD"))
                            {
                                fileData = fileData.Replace("#" + entry.LocalConfig + "#", entry.Value);
                            }
                            else if (RB_DEV.Checked && entry.Key.Contains("_DEV"))
                            {
                                fileData = fileData.Replace("#" + entry.LocalConfig + "#", entry.Value);
                            }
                            else if (RB_UPGRADE.Checked && entry.Key.Contains("_DEV"))
                            {
                                fileData = fileData.Replace("#" + entry.Key.Replace("_DEV", "_QUAL") + "#", entry.Value);
                                fileData = fileData.Replace("#" + entry.LocalConfig + "#", entry.Value);
                            }
                        }



                    }
                    // The file is written back after all entries have run, even if no placeholder
                    // was found.
                    File.WriteAllText(f.FullName, fileData);
                }

                // This loop applies the same per-entry logic as the .config loop above to .xml
                // files.
                foreach (FileInfo f in inDirToApply.GetFiles("*.xml")) //Getting Config files
                {
                    fileData = File.ReadAllText(f.FullName);
                    foreach (InstallerGlobalVarsEntry entry in glovalVars.Entry)
                    {
                        InsertLog(product, processoStep, "APPLY KEY #" + entry.Key + "# WITH VALUE " + entry.Value + " TO FILE " + f.FullName, "S");
                        replaceWith = ReplaceVariables(environmentCur, entry.Value);
                        if (!String.IsNullOrEmpty(replaceWith))
                        {
                            fileData = fileData.Replace("#" + entry.Key + "#", replaceWith);
                            if (RB_PRODUTION.Checked && entry.Key.Contains("_PROD"))
                            {
                                fileData = fileData.Replace("#" + entry.LocalConfig + "#", replaceWith);
                            }
                            else if (RB_DEV.Checked && entry.Key.Contains("_DEV"))
                            {
                                fileData = fileData.Replace("#" + entry.LocalConfig + "#", replaceWith);
                            }
                            else if (RB_UPGRADE.Checked && entry.Key.Contains("_DEV"))
                            {
                                fileData = fileData.Replace("#" + entry.Key.Replace("_DEV", "_QUAL") + "#", replaceWith);
                                fileData = fileData.Replace("#" + entry.LocalConfig + "#", replaceWith);
                            }
                        }
                        else
                        {
                            fileData = fileData.Replace("#" + entry.Key + "#", entry.Value);
                            if (RB_PRODUTION.Checked && entry.Key.Contains("_PROD"))
                            {
                                fileData = fileData.Replace("#" + entry.LocalConfig + "#", entry.Value);
                            }
                            else if (RB_DEV.Checked && entry.Key.Contains("_DEV"))
                            {
                                fileData = fileData.Replace("#" + entry.LocalConfig + "#", entry.Value);
                            }
                            else if (RB_UPGRADE.Checked && entry.Key.Contains("_DEV"))
                            {
                                fileData = fileData.Replace("#" + entry.Key.Replace("_DEV", "_QUAL") + "#", entry.Value);
                                fileData = fileData.Replace("#" + entry.LocalConfig + "#", entry.Value);
                            }
                        }
                    }
                    File.WriteAllText(f.FullName, fileData);
                }

                // This loop applies the same per-entry logic to .ssdl files.
                foreach (FileInfo f in inDirToApply.GetFiles("*.ssdl")) //Getting Config files
                {
                    fileData = File.ReadAllText(f.FullName);
                    foreach (InstallerGlobalVarsEntry entry in glovalVars.Entry)
                    {
                        InsertLog(product, processoStep, "APPLY KEY #" + entry.Key + "# WITH VALUE " + entry.Value + " TO FILE " + f.FullName, "S");
                        replaceWith = ReplaceVariables(environmentCur, entry.Value);
                        if (!String.IsNullOrEmpty(replaceWith))
                        {
                            fileData = fileData.Replace("#" + entry.Key + "#", replaceWith);
                            if (RB_PRODUTION.Checked && entry.Key.Contains("_PROD"))
                            {
                                fileData = fileData.Replace("#" + entry.LocalConfig + "#", replaceWith);
                            }
                            else if (RB_DEV.Checked && entry.Key.Contains("_DEV"))
                            {
                                fileData = fileData.Replace("#" + entry.LocalConfig + "#", replaceWith);
                            }
                            else if (RB_UPGRADE.Checked && entry.Key.Contains("_DEV"))
                            {
                                fileData = fileData.Replace("#" + entry.Key.Replace("_DEV", "_QUAL") + "#", replaceWith);
                                fileData = fileData.Replace("#" + entry.LocalConfig + "#", replaceWith);
                            }
                        }
                        else
                        {
                            fileData = fileData.Replace("#" + entry.Key + "#", entry.Value);
                            if (RB_PRODUTION.Checked && entry.Key.Contains("_PROD"))
                            {
                                fileData = fileData.Replace("#" + entry.LocalConfig + "#", entry.Value);
                            }
                            else if (RB_DEV.Checked && entry.Key.Contains("_DEV"))
                            {
                                fileData = fileData.Replace("#" + entry.LocalConfig + "#", entry.Value);
                            }
                            else if (RB_UPGRADE.Checked && entry.Key.Contains("_DEV"))
                            {
                                fileData = fileData.Replace("#" + entry.Key.Replace("_DEV", "_QUAL") + "#", entry.Value);
                                fileData = fileData.Replace("#" + entry.LocalConfig + "#", entry.Value);
                            }
                        }
                    }
                    File.WriteAllText(f.FullName, fileData);
                }

                foreach (DirectoryInfo d in inDirToApply.GetDirectories()) //Getting all directorys to make the recursive
                {
                    // The radio-button states are read again at each level. They are expected to
                    // stay unchanged while the recursion runs.
                    ApplyGlobalVarsToFolder(d, glovalVars, product, environmentCur);
                }
            }
            catch (Exception ex)
            {
                InsertLog(product, "ERROR", ex.Message, "E");

                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ApplyGlobalVarsToFolder.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }

        }

        /// <summary>
        /// Replaces a fixed set of seven machine and site tokens in the matching files of this
        /// folder tree. Each token's value comes from ReplaceVariables for the current environment.
        /// The glovalVars argument is only passed on to the recursive calls.
        /// </summary>
        private void ApplyGeneralVarToFolder(DirectoryInfo inDirToApply, InstallerGlobalVars glovalVars, string product, EnvironmentType environmentCur)
        {
            String processoStep = "PREPARE_INSTALL_APPLY_GLOBALV";

            // Tokens are given with their '#' delimiters, because each one is both passed to
            // ReplaceVariables and searched for literally in the file text.
            List<String> varToReplace = new List<string>();

            varToReplace.Add("#MACHINE_FQN#");
            varToReplace.Add("#MACHINE_NAME#");
            varToReplace.Add("#PORT#");
            varToReplace.Add("#DEFAULTPOOLNAME#");
            varToReplace.Add("#NUMBER_GUID#");
            varToReplace.Add("#IISFullPath#");
            varToReplace.Add("#SERVER#");

            try
            {
                string fileData;
                string replaceWith;

                foreach (FileInfo f in inDirToApply.GetFiles("*.config")) //Getting Config files
                {
                    fileData = File.ReadAllText(f.FullName);

                    foreach (String varReplace in varToReplace)
                    {
                        // ReplaceVariables runs again for every token in every file, so a value
                        // that changes between calls, such as a generated GUID, can differ from
                        // file to file.
                        replaceWith = ReplaceVariables(environmentCur, varReplace);
                        // A token whose resolved value is null or empty is left untouched in the
                        // file and is not logged. This is unlike ApplyGlobalVarsToFolder, which
                        // falls back to the raw value.
                        if (!String.IsNullOrEmpty(replaceWith))
                        {
                            InsertLog(product, processoStep, "APPLY KEY " + varReplace + " WITH VALUE " + replaceWith + " TO FILE " + f.FullName, "S");
                            fileData = fileData.Replace(varReplace, replaceWith);

                        }
                    }

                    // The file is rewritten even when none of the tokens resolved.
                    File.WriteAllText(f.FullName, fileData);
                }

                foreach (FileInfo f in inDirToApply.GetFiles("*.xml")) //Getting Config files
                {
                    fileData = File.ReadAllText(f.FullName);

                    foreach (String varReplace in varToReplace)
                    {
                        replaceWith = ReplaceVariables(environmentCur, varReplace);
                        if (!String.IsNullOrEmpty(replaceWith))
                        {
                            InsertLog(product, processoStep, "APPLY KEY " + varReplace + " WITH VALUE " + replaceWith + " TO FILE " + f.FullName, "S");
                            fileData = fileData.Replace(varReplace, replaceWith);
                        }
                    }

                    File.WriteAllText(f.FullName, fileData);
                }

                foreach (FileInfo f in inDirToApply.GetFiles("*.ssdl")) //Getting Config files
                {
                    fileData = File.ReadAllText(f.FullName);

                    foreach (String varReplace in varToReplace)
                    {
                        replaceWith = ReplaceVariables(environmentCur, varReplace);
                        if (!String.IsNullOrEmpty(replaceWith))
                        {
                            InsertLog(product, processoStep, "APPLY KEY " + varReplace + " WITH VALUE " + replaceWith + " TO FILE " + f.FullName, "S");
                            fileData = fileData.Replace(varReplace, replaceWith);
                        }
                    }

                    File.WriteAllText(f.FullName, fileData);
                }

                // Same recursion pattern as the other Apply methods: each subfolder call catches
                // its own errors.
                foreach (DirectoryInfo d in inDirToApply.GetDirectories()) //Getting all directorys to make the recursive
                {
                    ApplyGeneralVarToFolder(d, glovalVars, product, environmentCur);
                }
            }
            catch (Exception ex)
            {
                InsertLog(product, "ERROR", ex.Message, "E");

                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ApplyGeneralVarToFolder.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Installs every product whose SELECTED cell is ticked in the grid, one by one in grid row
        /// order, by calling ProductInstall with the Product cell text.
        /// </summary>
        void ProductsIISInstall()
        {
            try
            {
                // Records whether at least one row was selected, to choose the message shown
                // afterwards.
                bool productSelect = false;

                foreach (UltraGridRow row in UG_PRODUCTS.Rows)
                {
                    // A cell counts as selected only when its value's string form is exactly
                    // "True". Null, "False" and other casings do not count.
                    if (row.Cells["SELECTED"].Value != null && row.Cells["SELECTED"].Value.ToString() == "True")
                    {
                        // ProductInstall runs synchronously. If it throws for one product, the
                        // rows after it are not processed, and control jumps to the catch below.
                        ProductInstall(row.Cells["Product"].Value.ToString());
                        productSelect = true;
                    }
                }

                // The warning appears only when no row was ticked. Rows that were ticked but
                // failed still count as selected.
                if (!productSelect)
                {
                    MessageBox.Show("No product as selected to install!!", "Validation!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    // The summary box is shown only in multi-product silent mode; otherwise the
                    // method ends with no message.
                    if (CH_SILENT_MODE_MULTI_PRODUCT.Checked)
                    {
                        MessageBox.Show("Installation completed for all products !!", "Completed!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    }

                }

            }
            catch (Exception ex)
            {
                // Errors here are written only to the event log. No InsertLog row is added and no
                // message box is shown.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ProductsIISInstall.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }

    }
}
