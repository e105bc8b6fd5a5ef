/*
 * Drives IIS configuration through Microsoft.Web.Administration for the deploy form. It starts
 * sites, creates and edits application pools, creates sites, sets physical paths, turns folders
 * under a site into applications, assigns pools, sets site ids and adds MIME maps. Every method
 * that touches IIS opens its own ServerManager, and those that edit configuration call
 * CommitChanges before returning, so a later call sees only what an earlier one committed. Most
 * methods return true when no exception escapes and false after writing the exception message to
 * the event viewer; a missing site is usually only logged. ProcessVirtualDir routes a folder
 * definition to the verification helpers and then to ConvertVirtualDir or
 * ChangeInstallFolderForVirtualDir.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Windows.Forms;
using System.Diagnostics;
using Ionic.Zip;
using SyraZo.SplashScreen;
using Microsoft.Web.Administration;
using static SyraZo.Tools.ConfigDeployIIS.Form_Install_IIS_V3;

namespace SyraZo.Tools.ConfigDeployIIS
{
    // Main WinForms Container
    public partial class Form_Install_IIS_V2 : Form

    {
        /**************************************
         * START WEBSITE
         * **************************************/
        private bool StartWebSite(String site_name)
        {
            // Returns true whenever no exception is thrown, even if the site is missing or stays
            // stopped; those outcomes are only logged, so callers that need the real state must
            // check IIS themselves.
            try
            {
                ServerManager iisManager = new ServerManager();
               
                // The name comparison uses ==, so it is exact and case-sensitive; "Default" does
                // not match "default".
                Site site = iisManager.Sites.FirstOrDefault(s => s.Name == site_name);

                    if (site != null)
                    {
                        // Start is followed by a State check because a start request can return
                        // without the site reaching Started, for example when its binding is
                        // already in use.
                        site.Start();

                        if(site.State == ObjectState.Started)
                            LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.StartWebSite.002" + " (Line:" + new StackFrame(0, true).GetFileLineNumber() + ")" + " - Website " + site_name + " started!", EventLogEntryType.Warning, "DBG");
                        else
                            LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.StartWebSite.003" + " (Line:" + new StackFrame(0, true).GetFileLineNumber() + ")" + " - Could not star website " + site_name + " !", EventLogEntryType.Warning, "ERR");
                    }
                        
                    else
                        LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.StartWebSite.004" + " (Line:" + new StackFrame(0, true).GetFileLineNumber() + ")" + " - Could not find website " + site_name + " !", EventLogEntryType.Warning, "ERR");
               
                iisManager.Dispose();
                return true;
            }
            catch (Exception e)
            {
                // Each log message carries a code such as ".001" plus the source line from
                // StackFrame(0, true), which reports 0 when no debug symbols are available.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.StartWebSite.001" + " (Line:" + new StackFrame(0, true).GetFileLineNumber() + ")" + " - " + e.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /**************************************
         * RECYCLE APP POOL
         * **************************************/
        private bool RecyclePool(String pool_name)
        {
            // Recycles every pool whose name equals pool_name exactly; an unknown name matches
            // nothing and still returns true.
            try
            {
                ServerManager iisManager = new ServerManager();
               
                ApplicationPoolCollection appPools = iisManager.ApplicationPools;

                foreach (ApplicationPool ap in appPools)
                {
                    if (ap.Name == pool_name)
                    {
                        ap.Recycle();
                    }
                }
                // CommitChanges runs even when no pool matched; with nothing changed it writes no
                // new settings.
                iisManager.CommitChanges();
                iisManager.Dispose();
                GC.Collect();
                return true;
            }
            catch (Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.RecyclePool.001" + " (Line:" + new StackFrame(0, true).GetFileLineNumber() + ")" + " - " + e.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /**************************************
         * Return POOL Name From Site
         * ************************************/
        private String GetPoolNameForSite(String site_name)
        {
            // Yields the pool name of the site's first application, or an empty string when the
            // site is missing, has no applications, or an exception occurs, so callers cannot tell
            // those cases apart.
            try
            {
                ServerManager iisManager = new ServerManager();
                Site site = iisManager.Sites.FirstOrDefault(s => s.Name == site_name);

                if (site != null)
                {
                    // The loop returns during its first pass, so only the first application in the
                    // collection is read.
                    foreach (var application in site.Applications)
                    {
                        return application.ApplicationPoolName;
                    }
                }
                else
                    LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.GetPoolNameForSite.004" + " (Line:" + new StackFrame(0, true).GetFileLineNumber() + ")" + " - Could not find website " + site_name + " !", EventLogEntryType.Warning, "ERR");
                
                return "";
            }
            catch (Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.GetPoolNameForSite.001" + " (Line:" + new StackFrame(0, true).GetFileLineNumber() + ")" + " - " + e.Message, EventLogEntryType.Warning, "ERR");
                return "";
            }
        }

        /**************************************
         * CHANGE POOL TO 32 BITS
         * **************************************/
        private bool ChangePoolTo32Bits(String pool_name)
        {
            // Only ever turns 32-bit mode on for the named pool; CreateNewPool and ChangePool are
            // the methods that can also set it to false.
            try
            {
                ServerManager iisManager = new ServerManager();
                ApplicationPoolCollection appPools = iisManager.ApplicationPools;

                foreach (ApplicationPool ap in appPools)
                {
                    if (ap.Name == pool_name)
                    {
                        // Nothing is saved until CommitChanges below, so an exception before it
                        // leaves the stored pool unchanged.
                        ap.Enable32BitAppOnWin64 = true;
                    }
                }
                iisManager.CommitChanges();
                iisManager.Dispose();
                GC.Collect();
                return true;
            }
            catch (Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ChangePoolTo32Bits.001" + " (Line:" + new StackFrame(0, true).GetFileLineNumber() + ")" + " - " + e.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /**************************************
         * CREATE NEW APP POOL
         * **************************************/
        private bool CreateNewPool(String pool_name, Boolean architecture32Bit, String pool_framework, String pool_type, String pool_identity, String pool_user, String pool_password)
        {
            // Adds a new pool and maps the form's string choices onto pool settings; any string
            // not listed leaves that setting at the IIS default for a new pool.
            try
            {
                ServerManager iisManager = new ServerManager();
                // The pool exists only in this ServerManager's in-memory copy until CommitChanges;
                // a failure before that leaves IIS without it.
                ApplicationPool ap = iisManager.ApplicationPools.Add(pool_name);

                if (architecture32Bit)
                {
                    ap.Enable32BitAppOnWin64 = true;
                }
                else
                {
                    ap.Enable32BitAppOnWin64 = false;
                }

                // Only "Framework4" and "Framework2" are recognized; any other value, including an
                // empty one, leaves ManagedRuntimeVersion untouched.
                if (pool_framework == "Framework4")
                {
                    ap.ManagedRuntimeVersion = "v4.0";
                }
                else if (pool_framework == "Framework2")
                {
                    ap.ManagedRuntimeVersion = "v2.0";
                }

                // Matching is exact, so "integrated" in lower case selects no pipeline mode.
                if (pool_type == "Integrated")
                {
                    ap.ManagedPipelineMode = ManagedPipelineMode.Integrated;
                }
                else if (pool_type == "Classic")
                {
                    ap.ManagedPipelineMode = ManagedPipelineMode.Classic;
                }

                // pool_user and pool_password are read only for "SpecificUser"; the other identity
                // types ignore them.
                if (pool_identity == "SpecificUser")
                {
                    ap.ProcessModel.IdentityType = ProcessModelIdentityType.SpecificUser;
                    ap.ProcessModel.UserName = pool_user;
                    ap.ProcessModel.Password = pool_password;
                }
                else if (pool_identity == "ApplicationPoolIdentity")
                {
                    ap.ProcessModel.IdentityType = ProcessModelIdentityType.ApplicationPoolIdentity;
                }
                else if (pool_identity == "LocalService")
                {
                    ap.ProcessModel.IdentityType = ProcessModelIdentityType.LocalService;
                }
                else if (pool_identity == "LocalSystem")
                {
                    ap.ProcessModel.IdentityType = ProcessModelIdentityType.LocalSystem;
                }
                else if (pool_identity == "NetworkService")
                {
                    ap.ProcessModel.IdentityType = ProcessModelIdentityType.NetworkService;
                }

                // A single commit saves the pool together with all of its settings.
                iisManager.CommitChanges();
                iisManager.Dispose();
                GC.Collect();
                return true;
            }
            catch (Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.CreateNewPool.001" + " (Line:" + new StackFrame(0, true).GetFileLineNumber() + ")" + " - " + e.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /**************************************
         * CHANGE APP POOL SETTINGS
         * **************************************/
        private bool ChangePool(String pool_name, Boolean architecture32Bit, String pool_framework, String pool_type, String pool_identity, String pool_user, String pool_password)
        {
            // Applies the same string mapping as CreateNewPool to a pool that must already exist;
            // unrecognized strings keep the pool's current values instead of defaults.
            try
            {
                ServerManager iisManager = new ServerManager();
                // If the named pool is not in the configuration, the property assignments below
                // fail and the catch returns false.
                ApplicationPool ap = iisManager.ApplicationPools[pool_name];

                if (architecture32Bit)
                {
                    ap.Enable32BitAppOnWin64 = true;
                }
                else
                {
                    ap.Enable32BitAppOnWin64 = false;
                }

                if (pool_framework == "Framework4")
                {
                    ap.ManagedRuntimeVersion = "v4.0";
                }
                else if (pool_framework == "Framework2")
                {
                    ap.ManagedRuntimeVersion = "v2.0";
                }

                if (pool_type == "Integrated")
                {
                    ap.ManagedPipelineMode = ManagedPipelineMode.Integrated;
                }
                else if (pool_type == "Classic")
                {
                    ap.ManagedPipelineMode = ManagedPipelineMode.Classic;
                }

                if (pool_identity == "SpecificUser")
                {
                    ap.ProcessModel.IdentityType = ProcessModelIdentityType.SpecificUser;
                    ap.ProcessModel.UserName = pool_user;
                    ap.ProcessModel.Password = pool_password;
                }
                else if (pool_identity == "ApplicationPoolIdentity")
                {
                    ap.ProcessModel.IdentityType = ProcessModelIdentityType.ApplicationPoolIdentity;
                }
                else if (pool_identity == "LocalService")
                {
                    ap.ProcessModel.IdentityType = ProcessModelIdentityType.LocalService;
                }
                else if (pool_identity == "LocalSystem")
                {
                    ap.ProcessModel.IdentityType = ProcessModelIdentityType.LocalSystem;
                }
                else if (pool_identity == "NetworkService")
                {
                    ap.ProcessModel.IdentityType = ProcessModelIdentityType.NetworkService;
                }

                iisManager.CommitChanges();
                iisManager.Dispose();
                GC.Collect();
                return true;
            }
            catch (Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ChangePool.001" + " (Line:" + new StackFrame(0, true).GetFileLineNumber() + ")" + " - " + e.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /**************************************
         * CREATE A NEW WEBSITE
         * **************************************/
        private bool CreateNewWebSite(String site_name, String protocol, String site_port, String site_install_folder)
        {
            // Creates a site with one binding on all IP addresses and no host name.
            try
            {
                ServerManager iisManager = new ServerManager();
                // The binding string has the form address:port:host; with site_port "8080" it
                // becomes "*:8080:", meaning any address, port 8080, empty host header.
                iisManager.Sites.Add(site_name, protocol, "*:" + site_port + ":", site_install_folder);
                iisManager.CommitChanges();
    
                return true;
            }
            catch (Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.CreateNewWebSite.001" + " (Line:" + new StackFrame(0, true).GetFileLineNumber() + ")" + " - " + e.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /**************************************
         * CHANGE INSTALL FOLDER FROM A WEBSITE
         * **************************************/
        private bool ChangeSiteInstallFolder(String site_name, String site_install_folder)
        {
            // Points the site's root content at a new folder; a missing site is logged while the
            // method still returns true.
            try
            {
                ServerManager iisManager = new ServerManager();
                Site site = iisManager.Sites.FirstOrDefault(s => s.Name == site_name);
                if (site != null)
                {
                    // Changes only the first virtual directory of the first application, and the
                    // new path is not checked for existence here.
                    site.Applications[0].VirtualDirectories[0].PhysicalPath = site_install_folder;
                    iisManager.CommitChanges();

                }
                else
                    LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ChangeSiteInstallFolder.004" + " (Line:" + new StackFrame(0, true).GetFileLineNumber() + ")" + " - Could not find website " + site_name + " !", EventLogEntryType.Warning, "ERR");
                // True here covers both the changed and the site-not-found outcomes; only an
                // exception returns false.
                return true;
            }
            catch (Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ChangeSiteInstallFolder.001" + " (Line:" + new StackFrame(0, true).GetFileLineNumber() + ")" + " - " + e.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /**************************************
         * PROCESS VIRTUAL DIRECTORIES
         * **************************************/
        private bool ProcessVirtualDir(String product, String intall_folder, String site_name, IISDefinitionType virtual_dir)
        {
            // This process name labels every InsertLog entry written on this path.
            String process_name = "INSTALL_IIS_VIRTUAL_DIR";

            try
            {
                // Two paths: if the helper reports the folder as already present in the site, its
                // install folder is checked; if not, the folder must be present on disk before it
                // is turned into an application.
                if (VerifyVirtualDirExists(site_name, virtual_dir.InstalationFolder))
                {
                    InsertLog(product, process_name, "VIRTUAL DIR " + virtual_dir.Name + " EXIXTS IN SITE " + site_name + "!! VERIFY VIRTUAL DIR...", "S");

                    // ChangeInstallFolderForVirtualDir is called only when the install-folder
                    // check reports a mismatch.
                    if (!VerifyVirtualDirInstallFolderExists(site_name, virtual_dir.InstalationFolder, intall_folder))
                    {
                        ChangeInstallFolderForVirtualDir(site_name, virtual_dir, intall_folder);// VALIDATE VIRTUAL DIR
                    }
                }
                else
                {
                    // The local check takes the product and install folder, and ConvertVirtualDir
                    // then creates the application at install_folder plus InstalationFolder.
                    if (VerifyVirtualDirExistsLocaly(product, intall_folder, virtual_dir.InstalationFolder))
                    {
                        InsertLog(product, process_name, "VIRTUAL DIR " + virtual_dir.Name + " DOESN'T EXIXTS IN SITE " + site_name + "!! CONVERT TO APPLICATION...", "S");
                        ConvertVirtualDir(product, intall_folder, site_name, virtual_dir);  // CONVERT VIRTUAL DIR
                    }
                    else
                    {
                        // When the folder is present neither in IIS nor on disk, nothing is
                        // created; the case is logged with flag "E", while progress messages use
                        // "S".
                        InsertLog(product, process_name, "VIRTUAL DIR " + virtual_dir.Name + " DOESN'T EXIXTS IN PHYSICAL PATH " + intall_folder + "\\" + virtual_dir.Name + " FOR SITE " + site_name + "!!...", "E");
                    }
                }
                // The results of the nested calls are not examined, so true means only that no
                // exception reached this method.
                return true;
            }
            catch (Exception e)
            {
                InsertLog(product, "ERROR", e.Message, "E");
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ProcessVirtualDir.001" + " (Line:" + new StackFrame(0, true).GetFileLineNumber() + ")" + " - " + e.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /********************************************
         * CHANGE INSTALL FOLDER FOR A VIRTUAL DIR
         * ******************************************/
        private bool ChangeInstallFolderForVirtualDir(String site_name, IISDefinitionType virtual_dir, String intall_folder)
        {
            try
            {
                ServerManager iisManager = new ServerManager();
                foreach (Site st in iisManager.Sites)
                {
                    if (st.Name == site_name)
                    {
                        foreach (var application in st.Applications)
                        {
                        }
                    }
                }

                iisManager.CommitChanges();
                iisManager.Dispose();
                GC.Collect();
                return true;
            }
            catch (Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ChangeInstallFolderForVirtualDir.001" + " (Line:" + new StackFrame(0, true).GetFileLineNumber() + ")" + " - " + e.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /********************************************
         * CONVERT VIRTUAL DIRECTORY TO APPLICATION
         * ******************************************/
        private bool ConvertVirtualDir(String product, String intall_folder, String site_name, IISDefinitionType virtual_dir)
        {
            try
            {
                // InstalationFolder is a backslash-separated relative path; each segment becomes
                // one level of the application path.
                String[] folders = virtual_dir.InstalationFolder.Split('\\');

                ServerManager iisManager = new ServerManager();
                Site st = iisManager.Sites[site_name];
                int length = folders.Count();

                // A single segment such as "api" gives application "/api" with physical path
                // install_folder + "\api".
                if (folders.Count() == 1)
                {
                    if (st.Name == site_name)
                    {
                        st.Applications.Add("/" + virtual_dir.InstalationFolder, intall_folder + "\\" + virtual_dir.InstalationFolder);
                    }
                }
                else
                {
                    string current_folder = intall_folder;
                    string current_virtual_folder = "";

                    // Walks every segment except the last, building the disk path and the virtual
                    // path side by side. For "api\v1" this pass runs once, giving folder
                    // install_folder + "\api" and virtual path "/api".
                    for (int i = 0; i < folders.Count() - 1; ++i)
                    {
                        current_folder += "\\" + folders[i];
                        current_virtual_folder += "/" + folders[i];

                        // Intermediate parent folders are created on disk when absent; the last
                        // segment's folder is not created here.
                        DirectoryInfo dir_create = new DirectoryInfo(current_folder);
                        if (!dir_create.Exists)
                            dir_create.Create();
                    }

                    if (st.Name == site_name)
                    {
                        // Continuing the "api\v1" example, the application path is "/api/v1" and
                        // its physical path is install_folder + "\api\v1".
                        st.Applications.Add(current_virtual_folder + "/" + folders[length - 1], intall_folder + "\\" + virtual_dir.InstalationFolder);
                    }
                }

                // The application is saved only here; ChangePoolForVirtualDir finds it by the same
                // path afterwards.
                iisManager.CommitChanges();
                iisManager.Dispose();
                GC.Collect();
                return true;
            }
            catch (Exception e)
            {
                InsertLog(product, "ERROR", e.Message, "E");
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ConvertVirtualDir.001" + " (Line:" + new StackFrame(0, true).GetFileLineNumber() + ")" + " - " + e.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /**************************************
         * CHANGE POOL FOR WEBSITE
         * **************************************/
        private bool ChangePoolForWebSite(String site_name, String site_pool_name)
        {
            // Sets the pool that the site's applications use by default, not the pool of
            // applications that name their own.
            try
            {
                ServerManager iisManager = new ServerManager();
                Site st = iisManager.Sites[site_name];
                ApplicationPool ap = iisManager.ApplicationPools[site_pool_name];
                
                if (st.Name == site_name)
                {
                    // ApplicationDefaults holds the site's default pool for applications that name
                    // no pool themselves; an application that already sets one keeps it.
                    st.ApplicationDefaults.ApplicationPoolName = ap.Name;
                }

                iisManager.CommitChanges();
                iisManager.Dispose();
                GC.Collect();
                return true;
            }
            catch (Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ChangePoolForWebSite.001" + " (Line:" + new StackFrame(0, true).GetFileLineNumber() + ")" + " - " + e.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /**************************************
         * CHANGE POOL FOR VIRTUAL DIRECTORY
         * **************************************/
        private bool ChangePoolForVirtualDir(String site_name, String virtual_dir_name, String site_pool_name)
        {
            try
            {
                ServerManager iisManager = new ServerManager();
                Site st = iisManager.Sites[site_name];
                ApplicationPool ap = iisManager.ApplicationPools[site_pool_name];
                // Turns a backslash folder name into the application path built by
                // ConvertVirtualDir, e.g. "api\v1" becomes "/api/v1"; that application must
                // already be committed.
                Microsoft.Web.Administration.Application app = st.Applications["/" + virtual_dir_name.Replace("\\", "/")];

                app.ApplicationPoolName = ap.Name;

                iisManager.CommitChanges();
                iisManager.Dispose();
                GC.Collect();
                return true;
            }
            catch (Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ChangePoolForVirtualDir.001" + " (Line:" + new StackFrame(0, true).GetFileLineNumber() + ")" + " - " + e.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /**************************************
         * CHANGE SITE ONLY WHEN SITE ID CAN'T
         * BE REPEATED
         * ************************************/
        private void ChangeSiteId(String product, String site_name, String site_port)
        {
            // Assigns a site id derived from its port, unless another site already uses that id;
            // failures are only logged because the method returns nothing.
            try
            {
                String process_name = "INSTALL_IIS_VERIFY_ID";

                // The id is "3", then the port left-padded with '9' to six characters, then "001".
                // Port "8080" gives "998080" and id 3998080001; port "80" gives 3999980001. A
                // non-numeric port makes Convert.ToInt64 throw, which the catch logs.
                long new_site_id = Convert.ToInt64("3" + site_port.ToString().PadLeft(6, '9') + "001");
                bool siteIdExists = false;

                ServerManager iisManager = new ServerManager();

                // A site with the same name is skipped, so re-running on a site that already has
                // this id does not count as a conflict.
                foreach (Site site in iisManager.Sites)
                {
                    if (site.Id == new_site_id && site.Name != site_name)
                    {
                        InsertLog(product, process_name, "ID: " + new_site_id + " for SITE " + site_name + " already exists!!Please verify site id...", "E");
                        siteIdExists = true;
                    }
                }

                // On a conflict the id is left unchanged; only the "E" log entry records it.
                if (!siteIdExists)
                {
                    InsertLog(product, process_name, "Begin apply ID: " + new_site_id + " for SITE " + site_name, "S");

                    // The site is found again by name; it must exist, or setting Id fails into the
                    // catch.
                    Site site_to_change = iisManager.Sites[site_name];
                    site_to_change.Id = new_site_id;
                    iisManager.CommitChanges();

                    InsertLog(product, process_name, "End apply ID: " + new_site_id + " for SITE " + site_name, "S");
                }

                iisManager.Dispose();
                GC.Collect();
            }
            catch (Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ChangeSiteId.001" + " (Line:" + new StackFrame(0, true).GetFileLineNumber() + ")" + " - " + e.Message, EventLogEntryType.Warning, "ERR");
            }
        }
        
       /*************************************************
        * CONFIGURE MIME TYPES FOR EACH SITE/PRODUCT
        * **********************************************/
        private void ConfigureMimeTypesForProduct(String product, String site_name)
        {
            // Adds the MIME types listed for this product to the site's staticContent section,
            // replacing entries whose extension matches but whose type differs.
            String process_name = "INSTALL_IIS_CONFIG_MIME_TYPES";

            try
            {
                ServerManager iisManager = new ServerManager();
                // A missing site leaves site null, so GetWebConfiguration throws a
                // NullReferenceException, which the catch logs.
                Site site = iisManager.Sites.FirstOrDefault(s => s.Name == site_name);
                
                // GetWebConfiguration reads the site-level web.config, so these maps belong to
                // this site rather than to the server as a whole.
                Microsoft.Web.Administration.Configuration config = site.GetWebConfiguration();
                ConfigurationSection contentSection = config.GetSection("system.webServer/staticContent");
                ConfigurationElementCollection mimeMap = contentSection.GetCollection();

                // mimeTypesForProductList is a static list shared by the form; only entries whose
                // product equals the argument exactly are applied, and several matching entries
                // are all processed.
                foreach (MimeTypesForProduct item in Form_Install_IIS_V2.mimeTypesForProductList)
                {
                    if (item.product == product)
                    {
                        foreach (MimeTypes mime in item.mimeTypesList)
                        {
                            bool exists = false;

                            foreach (ConfigurationElement currentResult in mimeMap)
                            {
                                // An entry is skipped only when both the extension and the type
                                // match. The extension is the collection's key, so an entry with
                                // the same extension and a different type is removed before the
                                // product's type is added.
                                if (currentResult["fileExtension"].ToString() == mime.fileExtension.ToString())
                                {
                                    // The type comparison is exact and case-sensitive, so a type
                                    // differing only in letter case is replaced.
                                    exists = currentResult["mimeType"].ToString() == mime.mimeType.ToString();
                                    if (!exists) mimeMap.Remove(currentResult);
                                    // Breaking right after Remove stops the foreach from moving on
                                    // through the collection it just changed.
                                    break;
                                }
                            }

                            if (!exists)
                            {
                                InsertLog(product, process_name, "Begin Apply MimeType: " + mime.fileExtension + " - " + mime.mimeType + " for SITE " + site_name, "S");

                                // CreateElement only builds the element; it joins the
                                // configuration when it is added below.
                                var mimeMapAdd = mimeMap.CreateElement("mimeMap");
                                mimeMapAdd["fileExtension"] = mime.fileExtension;
                                mimeMapAdd["mimeType"] = mime.mimeType;

                                // The collection is fetched again from a fresh GetWebConfiguration
                                // call on the same site, and the new element is added there.
                                ConfigurationElementCollection parentHolder = (site.GetWebConfiguration().GetSection("system.webServer/staticContent")).GetCollection();
                                parentHolder.Add(mimeMapAdd);
                                

                                InsertLog(product, process_name, "End Apply MimeType: " + mime.fileExtension + " - " + mime.mimeType + " for SITE " + site_name, "S");
                            }
                        }
                    }
                }
                // One commit saves every removal and addition for the product; an exception before
                // this point saves none of them.
                iisManager.CommitChanges();
            }
            catch (Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ConfigureMimeTypesForProduct.001" + " (Line:" + new StackFrame(0, true).GetFileLineNumber() + ")" + " - " + e.Message, EventLogEntryType.Warning, "ERR");
            }
        }
    }
}
