/*
 * Backs up deployed files that a new package would overwrite, checks a product's install folder
 * against its newest hash file, and drives IIS sites and application pools by name through
 * Microsoft.Web.Administration. CopyAllFilesExist walks the package tree recursively and copies
 * matching live files into a parallel backup tree. ValidateHashIntall keeps a single hash file,
 * then returns an empty string on success and a readable report or message otherwise. Each site
 * and pool helper opens its own ServerManager, acts on the object with the given name, and writes
 * outcomes to the event log. None of these methods throws: every failure is caught and logged,
 * then reported through the return value, or only logged for the backup.
 */
using System;
using System.IO;
using System.Windows.Forms;

using System.Resources;
using System.Reflection;
using System.Diagnostics;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;

using Infragistics.Win.UltraWinGrid;
using Ionic.Zip;

using Microsoft.Win32;
using Microsoft.VisualBasic.FileIO;
using Microsoft.Web.Administration;

namespace SyraZo.Tools.ConfigDeployIIS
{
    public partial class Form_Install_IIS_V3: Form
    {
	
        /// <summary>
        /// Uses dirPreInstall, the new package, only as a template: for each file in it, the file
        /// of the same name in dirMain is copied into dirBackup, overwriting any earlier backup.
        /// Files that exist only in dirMain are never backed up. Subfolders are visited depth
        /// first, with matching child paths built under dirMain and dirBackup.
        /// </summary>
        private void CopyAllFilesExist(string product, DirectoryInfo dirPreInstall, DirectoryInfo dirMain, DirectoryInfo dirBackup)
        {
            // Tag attached to each copy entry written by InsertLog for this backup step.
            string Loc = "INSTALL_IIS_DO_BACKUP";
            try
            {
                foreach (FileInfo file in dirPreInstall.GetFiles())
                {
                    if (File.Exists(dirMain.FullName + "\\" + file.Name) == true)
                    {
                        // The entry is logged before the copy, so a failed copy still leaves a
                        // record of what was attempted, followed by the error entry from the
                        // catch.
                        InsertLog(product, Loc, "COPY FILE " + dirMain.FullName + "\\" + file.Name + " TO " + dirBackup.FullName + "\\" + file.Name, "S");
                        FileSystem.CopyFile(dirMain.FullName + "\\" + file.Name, dirBackup.FullName + "\\" + file.Name, true);
                    }
                }
                foreach (DirectoryInfo dir in dirPreInstall.GetDirectories())
                {
                    // These child paths need not exist; if the live subfolder is absent,
                    // File.Exists simply returns false for every file at the next level and
                    // nothing is copied there.
                    DirectoryInfo dirSourceSub = new DirectoryInfo(dirMain + "\\" + dir.Name);
                    DirectoryInfo dirBackupSub = new DirectoryInfo(dirBackup + "\\" + dir.Name);
                    // Each recursive call has its own try/catch, so an error inside one subfolder
                    // is logged there and the loop here carries on with the remaining sibling
                    // folders.
                    CopyAllFilesExist(product, dir, dirSourceSub, dirBackupSub);
                }
            }
            catch (Exception e)
            {
                // An error at this level ends the walk of this folder only; files and subfolders
                // after the failing item are skipped.
                InsertLog(product, "ERROR", e.Message, "E");
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.CopyAllFilesExist.001 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - " + e.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Works on the folder TB_INSTALL_FOLDER.Text + "\\" + product. Callers must treat an empty
        /// return as success; any other text, whether a hash report, the missing-file message or an
        /// exception message, means the check did not pass.
        /// </summary>
        private string ValidateHashIntall(string product)
        {
            string result;
            try
            {
                DirectoryInfo Folder = new DirectoryInfo(TB_INSTALL_FOLDER.Text + "\\" + product);
                Version Higher = new Version();
                Version Value = new Version();
                string File_Hash = "";
                // Picks the hash file whose name, with the extension removed, is the highest
                // version, compared part by part. For example, "3.1.hash" beats "2.10.hash", and
                // "2.10.hash" beats "2.9.hash"; a plain number such as "12.hash" counts as 12.0.
                // Names that don't parse as a version score 0.0.
                foreach (FileInfo file in Folder.GetFiles("*.hash"))
                {
                    string File_Name = Path.GetFileNameWithoutExtension(file.Name);
                    try
                    {
                        // Version(string) rejects a single number, so ".0" is appended when the
                        // name has no dot.
                        Value = new Version(File_Name.Contains(".") ? File_Name : File_Name + ".0");
                    }
                    catch
                    {
                        // Names such as "release" or ones with more than four parts throw here and
                        // fall back to 0.0.
                        Value = new Version();
                    }
                    // The >= lets a later file win a tie. Because a non-numeric name scores 0.0,
                    // which equals the starting Higher, such a file can still be picked when no
                    // name parses.
                    if (Value >= Higher)
                    {
                        Higher = Value;
                        File_Hash = file.Name;
                    }
                }
                // Removes every other .hash file so only the chosen one stays in the folder. When
                // the folder has no .hash file at all, File_Hash stays empty and nothing is
                // deleted.
                foreach (FileInfo file in Folder.GetFiles("*.hash"))
                {
                    if (file.Name != File_Hash)
                    {
                        file.Delete();
                    }
                }
                // With an empty File_Hash this path names the folder itself, and File.Exists
                // returns false for a directory, so the missing-hash message is returned.
                if (File.Exists(TB_INSTALL_FOLDER.Text + "\\" + product + "\\" + File_Hash))
                {
                    FileHasher.HashValidator validator = new FileHasher.HashValidator();
                    // Checks the files under the product folder against the chosen hash file and
                    // reports mismatched entries, errors and missing files as separate lists.
                    FileHasher.HashValidateResult valid = validator.ValidateByHashFile(TB_INSTALL_FOLDER.Text + "\\" + product + "\\" + File_Hash, TB_INSTALL_FOLDER.Text + "\\" + product);
                    string change_log = "";
                    if (valid.IsValid == false)
                    {
                        change_log = change_log + valid.InvalidHash + "\n";

                        // Three sections follow in a fixed order, invalid, errors and missing,
                        // each between banner lines. A section is written even when its list is
                        // empty, so the report always has the same shape.
                        change_log += "*********************************\n";
                        change_log += "******  INI INVALID HASH ********\n";
                        foreach (string item_change in valid.InvalidHash)
                        {
                            change_log = change_log + item_change + "\n";
                        }
                        change_log += "******  END INVALID HASH ********\n";
                        change_log += "*********************************\n";

                        change_log += "*********************************\n";
                        change_log += "******  INI ERRORS HASH  ********\n";
                        foreach (string item_err in valid.ErrorList)
                        {
                            change_log = change_log + item_err + "\n";
                        }
                        change_log += "******  END ERRORS HASH  ********\n";
                        change_log += "*********************************\n";

                        change_log += "*********************************\n";
                        change_log += "******  INI MISSING HASH  ********\n";
                        foreach (string item_miss in valid.MissingFile)
                        {
                            change_log = change_log + item_miss + "\n";
                        }
                        change_log += "******  END MISSING HASH  ********\n";
                        change_log += "*********************************\n";
                        result = change_log;
                    }
                    else
                    {
                        result = "";
                    }
                }
                else
                {
                    result = "Missing hash file for validation!!";
                }
            }
            catch (Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ChangeSiteId.001 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - " + e.Message, EventLogEntryType.Warning, "ERR");
                // Returning the exception text makes an unexpected failure look like a failed
                // validation to the caller, since the result is not empty.
                result = e.Message;
            }

            return result;
        }

        /// <summary>
        /// Looks up the site by exact, case-sensitive name. True only means no exception occurred:
        /// a site that is not found, or that is still running after Stop, is logged as an error but
        /// still returns true.
        /// </summary>
        private bool StopWebSite(string site_name)
        {
            try
            {
                using (ServerManager sitecontrol = new ServerManager())
                {
                    Site startsite = sitecontrol.Sites.FirstOrDefault(s => s.Name == site_name);
                    if (startsite != null)
                    {
                        startsite.Stop();
                        // The state is read right after Stop; a site that is still stopping is
                        // logged as a failure.
                        if (startsite.State == ObjectState.Stopped)
                        { LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.StopWebSite.002 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - Website " + site_name + " stoped!", EventLogEntryType.Warning, "DBG"); }
                        else
                        { LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.StopWebSite.003 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - Could not stop website " + site_name + " !", EventLogEntryType.Warning, "ERR"); }
                    }
                    else
                    {
                        LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.StopWebSite.004 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - Could not find website " + site_name + " !", EventLogEntryType.Warning, "ERR");
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.StopWebSite.001 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - " + e.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /// <summary>
        /// Mirrors StopWebSite: a missing site or one not in the Started state is logged, and only
        /// an exception returns false.
        /// </summary>
        private bool StartWebSite(string site_name)
        {
            try
            {
                using (ServerManager sitecontrol = new ServerManager())
                {
                    Site startsite = sitecontrol.Sites.FirstOrDefault(s => s.Name == site_name);
                    if (startsite != null)
                    {
                        startsite.Start();
                        if (startsite.State == ObjectState.Started)
                        { LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.StartWebSite.002 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - Website " + site_name + " started!", EventLogEntryType.Warning, "DBG"); }
                        else
                        { LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.StartWebSite.003 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - Could not star website " + site_name + " !", EventLogEntryType.Warning, "ERR"); }
                    }
                    else
                    {
                        LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.StartWebSite.004 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - Could not find website " + site_name + " !", EventLogEntryType.Warning, "ERR");
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.StartWebSite.001 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - " + e.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /// <summary>
        /// Stops every pool whose name matches exactly and returns true even when none matches.
        /// Only an exception from IIS, such as stopping a pool that is already stopped, gives
        /// false.
        /// </summary>
        private bool StopPool(string pool_name)
        {
            bool result;
            try
            {
                using (ServerManager manager = new ServerManager())
                {
                    ApplicationPoolCollection appPools = manager.ApplicationPools;
                    foreach (ApplicationPool pool in appPools)
                    {
                        if (pool.Name == pool_name)
                        {
                            pool.Stop();
                        }
                    }
                    // Commits the pending changes for all pools in this ServerManager instance.
                    manager.CommitChanges();
                    manager.Dispose();
                    GC.Collect();
                }
                result = true;
            }
            catch (Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.StopPool.001 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - " + e.Message, EventLogEntryType.Warning, "ERR");
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Same pattern as StopPool, calling Start on every matching pool; no match still gives
        /// true.
        /// </summary>
        private bool StartPool(string pool_name)
        {
            bool result;
            try
            {
                using (ServerManager manager = new ServerManager())
                {
                    ApplicationPoolCollection appPools = manager.ApplicationPools;
                    foreach (ApplicationPool pool in appPools)
                    {
                        if (pool.Name == pool_name)
                        {
                            pool.Start();
                        }
                    }
                    manager.CommitChanges();
                    manager.Dispose();
                    GC.Collect();
                }
                result = true;
            }
            catch (Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.StartPool.001 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - " + e.Message, EventLogEntryType.Warning, "ERR");
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Same pattern as StopPool, calling Recycle on every matching pool; a name with no match
        /// is not reported and returns true.
        /// </summary>
        private bool RecyclePool(string pool_name)
        {
            bool result;
            try
            {
                using (ServerManager manager = new ServerManager())
                {
                    ApplicationPoolCollection appPools = manager.ApplicationPools;
                    foreach (ApplicationPool pool in appPools)
                    {
                        if (pool.Name == pool_name)
                        {
                            pool.Recycle();
                        }
                    }
                    manager.CommitChanges();
                    manager.Dispose();
                    GC.Collect();
                }
                result = true;
            }
            catch (Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.RecyclePool.001 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - " + e.Message, EventLogEntryType.Warning, "ERR");
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Returns the pool of the first application listed for the site, or an empty string when
        /// the site is missing, has no applications, or an error occurs.
        /// </summary>
        private string GetPoolNameForSite(string site_name)
        {
            string result;
            try
            {
                using (ServerManager siteControl = new ServerManager())
                {

                    Site appSite = siteControl.Sites.FirstOrDefault(s => s.Name == site_name);
                    if (appSite != null)
                    {
                        foreach (Microsoft.Web.Administration.Application app in appSite.Applications)
                        {
                            // Returning inside the loop stops at the first application; pools used
                            // by later applications of the site are ignored.
                            return app.ApplicationPoolName;
                        }
                    }
                    else
                    {
                        LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.GetPoolNameForSite.004 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - Could not find website " + site_name + " !", EventLogEntryType.Warning, "ERR");
                    }

                }
                result = "";
            }
            catch (Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.GetPoolNameForSite.001 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - " + e.Message, EventLogEntryType.Warning, "ERR");
                result = "";
            }

            return result;
        }

        /// <summary>
        /// Turns on 32-bit mode for every pool with the given name. The setting is stored only
        /// through CommitChanges below, and the pool is neither recycled nor restarted here. A name
        /// with no match still returns true.
        /// </summary>
        private bool ChangePoolTo32Bits(string pool_name)
        {
            bool result;
            try
            {
                using (ServerManager manager = new ServerManager())
                {
                    ApplicationPoolCollection appPools = manager.ApplicationPools;
                    foreach (ApplicationPool pool in appPools)
                    {
                        if (pool.Name == pool_name)
                        {
                            pool.Enable32BitAppOnWin64 = true;
                        }
                    }
                    // Without this commit the Enable32BitAppOnWin64 change would stay in memory
                    // and be lost when the manager is disposed.
                    manager.CommitChanges();
                    manager.Dispose();
                    GC.Collect();
                }
                result = true;
            }
            catch (Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ChangePoolTo32Bits.001 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - " + e.Message, EventLogEntryType.Warning, "ERR");
                result = false;
            }
            return result;
        }
    }
}
