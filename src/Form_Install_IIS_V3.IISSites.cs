/*
 * Drives IIS through Microsoft.Web.Administration to set up a product's web site. It creates
 * sites, moves root folders, turns folders into applications under "/product/...", assigns
 * application pools and site ids, and writes static-content MIME maps and per-application
 * settings. InsertLog records each step in a shared in-memory list and in a daily text file per
 * user and product. Each IIS method opens its own ServerManager and commits before it returns, so
 * every call stands alone, but applications must exist before the pool and settings methods look
 * them up by the same "/product/folder" path. Exceptions are caught and written to the event log:
 * bool methods then return false and void methods just return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Web.Services;
using System.Web.Services.Description;
using Microsoft.Web.Administration;
using Ionic.Zip;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SyraZo.Tools.ConfigDeployIIS
{
    public partial class Form_Install_IIS_V3 : Form
    {
        #region *** IIS FUNCS ***

        /// <summary>
        /// Registers a new IIS site with a single binding on every IP address, the given port and
        /// no host header, and returns true once the change is committed; any exception is logged
        /// and gives false.
        /// </summary>
        private bool CreateNewWebSite(string site_name, string protocol, string site_port, string site_install_folder)
        {
            try
            {
                using (ServerManager serverManager = new ServerManager())
                {
                    // The binding string has the form "address:port:host", so port "8080" yields
                    // "*:8080:".
                    serverManager.Sites.Add(site_name, protocol, "*:" + site_port + ":", site_install_folder);
                    // Nothing reaches the server configuration until CommitChanges; without it the
                    // added site would be dropped when the manager is disposed.
                    serverManager.CommitChanges();
                }
                GC.Collect();

                return true;
            }
            catch (Exception ex)
            {
                // The line number comes from the current stack frame and is only filled in when
                // debug symbols are present.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.CreateNewWebSite.001 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, System.Diagnostics.EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /// <summary>
        /// Points an existing site's root at a new physical folder. A site that can't be found is
        /// only logged and still returns true; false comes only from an exception.
        /// </summary>
        private bool ChangeSiteInstallFolder(string site_name, string site_install_folder)
        {
            try
            {
                using (ServerManager serverManager = new ServerManager())
                {
                    // *** GET WEBSITE WITH COREECT NAME ***
                    Site site = serverManager.Sites.FirstOrDefault(s => s.Name == site_name);

                    // The null check guards the indexer below, which looks the site up a second
                    // time by the same name.
                    if (site != null)
                    {
                        // Modify the physical path of the web root virtual directory
                        serverManager.Sites[site_name].Applications[0].VirtualDirectories[0].PhysicalPath = site_install_folder;

                        // The change goes to the first application's first virtual directory,
                        // which for a site is normally its root "/".
                        serverManager.CommitChanges();
                    }
                    else
                    {
                        LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ChangeSiteInstallFolder.004 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - Could not find website " + site_name + " !", System.Diagnostics.EventLogEntryType.Warning, "ERR");
                    }
                }

                // Reached both after a successful change and after the not-found branch.
                return true;
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ChangeSiteInstallFolder.001 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, System.Diagnostics.EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /// <summary>
        /// Makes sure the folder product/virtual_dir is served by the site. If IIS already knows
        /// it, its install folder is checked and changed when needed. If not, but the folder exists
        /// on disk, it is made into an application. Otherwise only an error line is logged. The
        /// helpers' bool results are not checked, so true means only that no exception reached this
        /// method.
        /// </summary>
        private bool ProcessVirtualDir(string product, string intall_folder, string site_name, string virtual_dir)
        {
            string log_type = "INSTALL_IIS_VIRTUAL_DIR";

            try
            {
                // The path checked in IIS is product + "/" + virtual_dir, the same prefix that
                // ConvertVirtualDir uses when it creates the application.
                if (this.VerifyVirtualDirExists(site_name, product + "/" + virtual_dir))
                {
                    this.InsertLog(product, log_type, "VIRTUAL DIR " + virtual_dir + " EXIXTS IN SITE " + site_name + "!! VERIFY VIRTUAL DIR...", "S");

                    // The install-folder check and change use virtual_dir without the product
                    // prefix.
                    if (!this.VerifyVirtualDirInstallFolderExists(site_name, virtual_dir, intall_folder))
                    {
                        this.ChangeInstallFolderForVirtualDir(site_name, virtual_dir, intall_folder);
                    }
                }
                else
                {
                    ///THIS VERIFY ALSO IS NEDD CAUSE VIRTUAL DIRS OVERT WEBSERVICES NOT VISIBLE IN WEB OBJECTS
                    if (this.VerifyVirtualDirExistsLocaly(product, intall_folder, virtual_dir))
                    {
                        this.InsertLog(product, log_type, "VIRTUAL DIR " + virtual_dir + " DOESN'T EXIXTS IN SITE " + site_name + "!! CONVERT TO APPLICATION...", "S");
                        // Creates the application at "/product/virtual_dir" and any missing parent
                        // folders on disk.
                        this.ConvertVirtualDir(product, intall_folder, site_name, virtual_dir);
                    }
                    else
                    {
                        // Status "E" marks the entry as an error in the install log; the method
                        // still returns true.
                        this.InsertLog(product, log_type, "VIRTUAL DIR " + virtual_dir + " DOESN'T EXIXTS IN PHYSICAL PATH " + intall_folder + "\\" + virtual_dir + " FOR SITE " + site_name + "!!...", "E");
                    }
                }

                // The outcome of each branch is reported only through InsertLog, not through the
                // return value.
                return true;
            }
            catch (Exception ex)
            {
                this.InsertLog(product, "ERROR", ex.Message, "E");
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ProcessVirtualDir.001 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, System.Diagnostics.EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /// <summary>
        /// Opens its own ServerManager, looks for the site named site_name among all sites, commits
        /// and returns true; any exception is logged and gives false.
        /// </summary>
        private bool ChangeInstallFolderForVirtualDir(string site_name, string virtual_dir, string intall_folder)
        {
            try
            {
                using (ServerManager serverManager = new ServerManager())
                {
                    // Get Web Site collection
                    SiteCollection siteColletion = serverManager.Sites;
                    // Find Web Site by name
                    foreach (Site webSite in siteColletion)
                    {
                        if (webSite.Name == site_name)
                        {
                            foreach (Microsoft.Web.Administration.Application application in webSite.Applications)
                            {
                            }
                        }
                    }

                    // Commit modifications
                    serverManager.CommitChanges();

                    serverManager.Dispose();
                    GC.Collect();
                }

                return true;
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ChangeInstallFolderForVirtualDir.001 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, System.Diagnostics.EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /// <summary>
        /// Turns the folder intall_folder\virtual_dir into an IIS application on the site under
        /// "/product/". virtual_dir may name nested folders separated by backslashes. Returns false
        /// after logging if anything throws, for instance when site_name does not resolve to a
        /// site.
        /// </summary>
        private bool ConvertVirtualDir(string product, string intall_folder, string site_name, string virtual_dir)
        {
            try
            {

                // For "web" this gives one segment; for "api\v1" it gives two, which takes the
                // nested branch.
                string[] virtual_dir_items = virtual_dir.Split(new char[] { '\\' });

                using (ServerManager mgr = new ServerManager())
                {
                    Site site = mgr.Sites[site_name];

                    int my_cont = virtual_dir_items.Count();
                    // A single segment maps directly: "web" under C:\app becomes application
                    // "/product/web" with physical path C:\app\web.
                    if (virtual_dir_items.Count() == 1)
                    {
                        if (site.Name == site_name)
                        {
                            // The physical folder itself is not created here; ProcessVirtualDir
                            // only calls this after the folder has been found on disk.
                            site.Applications.Add("/" + product + "/" + virtual_dir, intall_folder + "\\" + virtual_dir);
                        }
                    }
                    else
                    {
                        // folder_path and app_bind grow together, one segment at a time, so the
                        // disk path and the IIS path stay in step.
                        string folder_path = intall_folder;
                        string app_bind = "/" + product;
                        // Every parent folder except the last segment is created on disk if it is
                        // missing. For "a\b\c" under C:\app it creates C:\app\a and C:\app\a\b,
                        // and the application is then added at "/product/a/b/c" pointing to
                        // C:\app\a\b\c.
                        for (int i = 0; i < (virtual_dir_items.Count() - 1); i++)
                        {
                            folder_path = folder_path + "\\" + virtual_dir_items[i];
                            app_bind = app_bind + "/" + virtual_dir_items[i];

                            DirectoryInfo v_dir_aux = new DirectoryInfo(folder_path);

                            if (!v_dir_aux.Exists)
                            {
                                v_dir_aux.Create();
                            }
                        }

                        if (site.Name == site_name)
                        {
                            // The physical path uses the original backslash form of virtual_dir,
                            // while the IIS path is built with forward slashes from the segments.
                            site.Applications.Add(app_bind + "/" + virtual_dir_items[my_cont - 1], intall_folder + "\\" + virtual_dir);
                        }
                    }

                    // One commit covers the new application; folders created on disk above stay in
                    // place even if the commit throws.
                    mgr.CommitChanges();

                    mgr.Dispose();
                    GC.Collect();
                }

                return true;
            }
            catch (Exception ex)
            {
                this.InsertLog(product, "ERROR", ex.Message, "E");
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ConvertVirtualDir.001 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, System.Diagnostics.EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /// <summary>
        /// Sets the pool that the site's applications use when they don't name their own pool, as a
        /// site-level default. A site or pool name that resolves to nothing ends in the catch,
        /// which logs and returns false.
        /// </summary>
        private bool ChangePoolForWebSite(string site_name, string site_pool_name)
        {
            try
            {
                using (ServerManager mgr = new ServerManager())
                {
                    // Get Web Site
                    Site web_site = mgr.Sites[site_name];
                    // The pool is looked up only so that its Name can be copied below; it is not
                    // changed.
                    Microsoft.Web.Administration.ApplicationPool ap_pool = mgr.ApplicationPools[site_pool_name];

                    if (web_site.Name == site_name)
                    {
                        // Applications that already have an explicit pool keep it; only the
                        // default changes.
                        web_site.ApplicationDefaults.ApplicationPoolName = ap_pool.Name;
                    }

                    mgr.CommitChanges();

                    mgr.Dispose();
                    GC.Collect();
                }

                return true;
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ChangePoolForWebSite.001 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, System.Diagnostics.EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /// <summary>
        /// Moves one application, created by ConvertVirtualDir, to the named pool. Its IIS path is
        /// rebuilt from virtual_dir by turning backslashes into slashes, so "api\v1" for product
        /// "P" finds "/P/api/v1".
        /// </summary>
        private bool ChangePoolForVirtualDir(string product, string site_name, string virtual_dir_name, string site_pool_name)
        {
            try
            {
                using (ServerManager mgr = new ServerManager())
                {
                    // Get Web Site
                    Site web_site = mgr.Sites[site_name];
                    Microsoft.Web.Administration.ApplicationPool ap_pool = mgr.ApplicationPools[site_pool_name];

                    // Get virtual directory
                    Microsoft.Web.Administration.Application web_site_app = web_site.Applications["/" + product + "/" + virtual_dir_name.Replace("\\", "/")];

                    // If the application path or pool doesn't exist the lookup yields nothing and
                    // this line throws, so the method logs and returns false without committing.
                    web_site_app.ApplicationPoolName = ap_pool.Name;

                    mgr.CommitChanges();

                    mgr.Dispose();
                    GC.Collect();
                }

                return true;
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ChangePoolForVirtualDir.001 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, System.Diagnostics.EventLogEntryType.Warning, "ERR");
                return false;
            }
        }


        /// <summary>
        /// Gives a site an id derived from its port: "3", the port padded on the left with '9' to
        /// six characters, then "001". Port "8080" gives "3" + "998080" + "001" = 3998080001. A
        /// port longer than six characters is not cut, and a non-numeric port makes Convert.ToInt64
        /// throw, which the outer catch logs.
        /// </summary>
        private void ChangeSiteId(string product, string site_name, string site_port)
        {
            try
            {
                string log_type = "INSTALL_IIS_VERIFY_ID";

                // change site id
                long site_id = Convert.ToInt64("3" + site_port.PadLeft(6, '9') + "001");


                using (ServerManager mgr = new ServerManager())
                {

                    // *** VERIFY ALL IDS ***
                    bool id_in_use = false;
                    // Every site is checked, not just the first clash; each other site already
                    // holding the id logs its own error line. The site being changed may already
                    // have the id, which is not a clash.
                    foreach (Site s in mgr.Sites)
                    {
                        if (s.Id == site_id && s.Name != site_name)
                        {
                            this.InsertLog(product, log_type, "ID: " + site_id + " for SITE " + site_name + " already exists!!Please verify site id...", "E");
                            id_in_use = true;
                        }
                    }

                    // The id is written only when no other site holds it, so two sites never end
                    // up with the same id through this method.
                    if (!id_in_use)
                    {
                        this.InsertLog(product, log_type, "Begin apply ID: " + site_id + " for SITE " + site_name, "S");
                        Site site_chg_id = mgr.Sites[site_name];
                        // The site is found by name here; if none has that name the exception goes
                        // to the outer catch and nothing is committed.
                        site_chg_id.Id = site_id;
                        // *** COMMIT CHANGES ***
                        mgr.CommitChanges();
                        this.InsertLog(product, log_type, "End apply ID: " + site_id + " for SITE " + site_name, "S");
                    }

                    mgr.Dispose();
                    GC.Collect();
                }

            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ChangeSiteId.001 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, System.Diagnostics.EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Applies the MIME types listed for product in mimeTypesForProductList to the site-level
        /// staticContent section. The whole batch is committed once at the end, so an exception
        /// partway means none of it is saved.
        /// </summary>
        private void ConfigureMimeTypesForProduct(string product, string site_name)
        {

            string log_type = "INSTALL_IIS_CONFIG_MIME_TYPES";
            try
            {

                using (ServerManager serverManager = new ServerManager())
                {
                    // Get Web Site
                    Site site = serverManager.Sites.FirstOrDefault(s => s.Name == site_name);
                    // GetWebConfiguration gives the site's own configuration, so the maps apply to
                    // the site and below rather than server-wide.
                    Microsoft.Web.Administration.Configuration config = site.GetWebConfiguration();
                    ConfigurationSection staticContentSection = config.GetSection("system.webServer/staticContent");
                    ConfigurationElementCollection staticContentCollection = staticContentSection.GetCollection();

                    // Only lists whose product matches exactly, including case, are applied. A
                    // pair is added only when no entry has the same extension and MIME type, so
                    // running this again does not add duplicates of pairs that are already there.
                    // The extension is the collection's key: an entry with the same extension and
                    // another MIME type is removed first.
                    foreach (MimeTypesForProduct m in mimeTypesForProductList)
                    {
                        if (m.product == product)
                        {
                            foreach (MimeTypes x in m.mimeTypesList)
                            {

                                bool already_present = false;

                                foreach (ConfigurationElement ce in staticContentCollection)
                                {
                                    if (ce["fileExtension"].ToString() == x.fileExtension)
                                    {
                                        already_present = ce["mimeType"].ToString() == x.mimeType;
                                        if (!already_present) staticContentCollection.Remove(ce);
                                        break;
                                    }
                                }

                                // Reached either when the extension was absent or when a clashing
                                // entry was just removed, so the add never meets an existing key.
                                if (!already_present)
                                {
                                    this.InsertLog(product, log_type, "Begin Apply MimeType: " + x.fileExtension + " - " + x.mimeType + " for SITE " + site_name, "S");
                                    ConfigurationElement mimeElement = staticContentCollection.CreateElement("mimeMap");
                                    mimeElement["fileExtension"] = x.fileExtension;
                                    mimeElement["mimeType"] = x.mimeType;
                                    site.GetWebConfiguration().GetSection("system.webServer/staticContent").GetCollection().Add(mimeElement);
                                    this.InsertLog(product, log_type, "End Apply MimeType: " + x.fileExtension + " - " + x.mimeType + " for SITE " + site_name, "S");
                                }
                            }
                        }
                    }

                    // Writes every removal and addition made in the loops above in a single
                    // commit.
                    serverManager.CommitChanges();
                }
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ConfigureMimeTypesForProduct.001 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, System.Diagnostics.EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Applies per-webservice settings from the product's entry in iISConfigsList to the
        /// applications at "/product/folder". Supported names are "directoryBrowse" and "mimeType";
        /// a failure in one setting is logged and the rest continue. All changes are committed
        /// together at the end.
        /// </summary>
        private void ConfigureIISDefForProduct(string product, string site_name)
        {
            string log_type = "INSTALL_IIS_CONFIG_DEF";
            try
            {
                using (ServerManager serverManager = new ServerManager())
                {
                    // Get Web Site
                    Site site = serverManager.Sites.FirstOrDefault(s => s.Name == site_name);

                    // The product is matched ignoring case here, unlike the exact match used for
                    // the MIME type lists.
                    IISConfigs iISConfigs = iISConfigsList[iISConfigsList.FindIndex(x => x.product.ToUpper() == product.ToUpper())];
                    // Returning inside the using disposes the manager before any change is made,
                    // so nothing is committed.
                    if (iISConfigs.iISConfigsWebservicesList.Count <= 0)
                    {
                        return;
                    }

                    foreach (IISConfigsWebservices webserv in iISConfigs.iISConfigsWebservicesList)
                    {

                        // The predicate builds the same "/product/folder" path that
                        // ConvertVirtualDir gives the application.
                        Predicate<Microsoft.Web.Administration.Application> pred = x => { return x.Path == "/" + product + "/" + webserv.folder; };

                        int app_index = site.Applications.ToList().FindIndex(pred);
                        if (app_index > 0)
                        {
                            foreach (IISConfigsWebservicesConfig ci in webserv.iISConfigsWebservicesConfigList)
                            {
                                // Any other name falls to the default branch and is ignored apart
                                // from a console line.
                                switch (ci.name)
                                {
                                    case "directoryBrowse":
                                        try
                                        {
                                            this.InsertLog(product, log_type, "Setting " + ci.name + " with value " + ci.value + " for webservice /" + product + "/" + webserv.folder, "S");
                                            Microsoft.Web.Administration.Configuration config = site.Applications[app_index].GetWebConfiguration();
                                            ConfigurationSection this_section = config.GetSection("system.webServer/" + ci.name);
                                            ConfigurationElementCollection this_section_collection = this_section.GetCollection();
                                            // Convert.ToBoolean accepts only "true" or "false" in
                                            // any case; a value such as "1" throws and is logged
                                            // by the inner catch.
                                            this_section["enabled"] = Convert.ToBoolean(ci.value);
                                        }
                                        catch (Exception ex)
                                        {
                                            this.InsertLog(product, log_type, "Error Setting " + ci.name + " with value " + ci.value + " for webservice /" + product + "/" + webserv.folder, "S");
                                            LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ConfigureIISDefForProduct.002 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, System.Diagnostics.EventLogEntryType.Warning, "ERR");
                                        }
                                        break;
                                    case "mimeType":
                                        try
                                        {
                                            bool already_present = false;

                                            Microsoft.Web.Administration.Configuration config = site.Applications[app_index].GetWebConfiguration();
                                            ConfigurationSection staticContentSection = config.GetSection("system.webServer/staticContent");
                                            ConfigurationElementCollection staticContentCollection = staticContentSection.GetCollection();

                                            // The value holds extension and type joined by "_#_":
                                            // ".json_#_application/json" splits into ".json" and
                                            // "application/json".
                                            string[] my_val_split = ci.value.Split(new string[] { "_#_" }, StringSplitOptions.RemoveEmptyEntries);

                                            // Empty parts are dropped by the split, so a value
                                            // without exactly two non-empty parts is skipped
                                            // without a log line.
                                            if (my_val_split.Count() == 2)
                                            {
                                                string fileExtension = my_val_split[0];
                                                string mimeType = my_val_split[1];

                                                foreach (ConfigurationElement ce in staticContentCollection)
                                                {
                                                    // An entry counts as present only when both the
                                                    // extension and the MIME type match. The extension
                                                    // is the collection's key, so an entry with the same
                                                    // extension and another MIME type is removed before
                                                    // the new one is added.
                                                    if (ce["fileExtension"].ToString() == fileExtension)
                                                    {
                                                        already_present = ce["mimeType"].ToString() == mimeType;
                                                        if (!already_present) staticContentCollection.Remove(ce);
                                                        break;
                                                    }
                                                }

                                                if (!already_present)
                                                {
                                                    this.InsertLog(product, log_type, "Begin Apply MimeType: " + fileExtension + " - " + mimeType + " for webservice /" + product + "/" + webserv.folder, "S");
                                                    ConfigurationElement mimeElement = staticContentCollection.CreateElement("mimeMap");
                                                    mimeElement["fileExtension"] = fileExtension;
                                                    mimeElement["mimeType"] = mimeType;
                                                    config.GetSection("system.webServer/staticContent").GetCollection().Add(mimeElement);
                                                    this.InsertLog(product, log_type, "End Apply MimeType: " + fileExtension + " - " + mimeType + " for webservice /" + product + "/" + webserv.folder, "S");
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            this.InsertLog(product, log_type, "Error Setting " + ci.name + " with value " + ci.value + " for webservice /" + product + "/" + webserv.folder, "S");
                                            LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ConfigureIISDefForProduct.002 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, System.Diagnostics.EventLogEntryType.Warning, "ERR");
                                        }
                                        break;
                                    // Unknown setting names are not treated as errors.
                                    default:
                                        Console.WriteLine("Default case");
                                        break;
                                }
                            }
                        }

                    }

                    // Covers changes made in every application's configuration during the loops.
                    serverManager.CommitChanges();
                }
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ConfigureIISDefForProduct.001 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, System.Diagnostics.EventLogEntryType.Warning, "ERR");
            }
        }

        #endregion

        /// <summary>
        /// Adds a log entry for product to the in-memory installLogList and appends the same text
        /// to a daily file. The entry is added to memory before any file work, so a file error
        /// loses only the file line; that error goes to the event log and is not rethrown.
        /// </summary>
        private void InsertLog(string product, string log_type, string log_msg, string log_status = "S")
        {
            try
            {

                // *** SEARCH PRODUCT IN LIST ***
                if (!installLogList.Exists(x => x.product == product))
                {
                    // The first entry for a product also creates its group; later entries join
                    // that group.
                    InstallLog installLog = new InstallLog();
                    installLog.product = product;
                    installLog.installLogDetList = new List<InstallLogDet>();
                    InstallLogDet installLogDet = new InstallLogDet();
                    // log_id_cur is shared by every product, so ids rise across the whole run
                    // rather than per product.
                    installLogDet.log_id = log_id_cur++;
                    installLogDet.log_type = log_type;
                    installLogDet.log_msg = log_msg;
                    installLogDet.log_user = User_LOGIN;
                    installLogDet.log_date = DateTime.Now;
                    installLogDet.log_status = log_status;
                    installLog.installLogDetList.Add(installLogDet);
                    installLogList.Add(installLog);
                }
                else
                {
                    // my_ct tracks the position of l so the same list item can be reached by
                    // index; only the first group with that product receives the entry.
                    int my_ct = 0;
                    foreach (InstallLog l in installLogList)
                    {
                        if (l.product == product)
                        {
                            InstallLogDet installLogDet = new InstallLogDet();
                            installLogDet.log_id = log_id_cur++;
                            installLogDet.log_type = log_type;
                            installLogDet.log_msg = log_msg;
                            installLogDet.log_user = User_LOGIN;
                            installLogDet.log_date = DateTime.Now;
                            installLogDet.log_status = log_status;

                            installLogList[my_ct].installLogDetList.Add(installLogDet);
                            break;
                        }
                        my_ct++;
                    }
                }

                // Logs live beside the running assembly in a LOGS folder, with one subfolder per
                // User_LOGIN created below.
                DirectoryInfo dir_to_log_win_service = new DirectoryInfo(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\LOGS");
                if (!dir_to_log_win_service.Exists)
                {
                    dir_to_log_win_service.Create();
                }


                dir_to_log_win_service = new DirectoryInfo(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\LOGS" + @"\" + User_LOGIN + "");
                if (!dir_to_log_win_service.Exists)
                {
                    dir_to_log_win_service.Create();
                }

                // The file name is product plus the date as _YYYY_MM_DD, with no extension, so
                // each product gets one file per user per day.
                FileInfo fileInfo = new FileInfo(dir_to_log_win_service + @"\" + product + @"_" + DateTime.Now.Year.ToString().PadLeft(4, '0') + @"_" + DateTime.Now.Month.ToString().PadLeft(2, '0') + @"_" + DateTime.Now.Day.ToString().PadLeft(2, '0') + "");

                StreamWriter w;
                // Both branches end with a writer that adds to the end of the file; the file is
                // opened and closed on every call.
                if (!System.IO.File.Exists(fileInfo.FullName))
                    w = new StreamWriter(fileInfo.FullName);
                else
                    w = System.IO.File.AppendText(fileInfo.FullName);

                // Each line starts with a YYYY_MM_DD_HHMMSS stamp, then user, product, log type,
                // the status in parentheses and the message.
                String Log_err_msg = DateTime.Now.Year.ToString().PadLeft(4, '0') + "_"
                    + DateTime.Now.Month.ToString().PadLeft(2, '0') + "_"
                    + DateTime.Now.Day.ToString().PadLeft(2, '0') + "_"
                    + DateTime.Now.Hour.ToString().PadLeft(2, '0')
                    + DateTime.Now.Minute.ToString().PadLeft(2, '0')
                    + DateTime.Now.Second.ToString().PadLeft(2, '0')
                    + " - " + User_LOGIN + " - " + product + " - " + log_type + " ( " + log_status + " ) - " + log_msg;

                w.WriteLine(Log_err_msg);
                w.Close();

            }
            catch (Exception ex)
            {
                // Failures here are only sent to the event log, so callers never see an exception
                // from logging.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.InsertLog.001 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, System.Diagnostics.EventLogEntryType.Warning, "ERR");
            }
        }


    }
}
