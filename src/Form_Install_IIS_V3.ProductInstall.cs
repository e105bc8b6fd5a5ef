/*
 * Installs one product into IIS from a staged package. It checks that the product folder, base
 * configs and deploy definition exist, then prepares or reuses a 000_PreInstall folder and can zip
 * a backup before copying the prepared files over the install folder. Around that copy it recycles
 * and stops the pools of replaced virtual dirs, and it creates or updates the main, product and
 * per-folder application pools and the site using the IIS entry of the selected environment. After
 * that it runs the product's tasks, mime types and IIS definitions, starts the site and pools,
 * refreshes the base configs and validates hashes. Every stage writes to the log through
 * InsertLog, and any exception ends the run with an ERROR log and an event-viewer entry.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Web;
using System.Security.Principal;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;

using Microsoft.VisualBasic.FileIO;
using Ionic.Zip;

namespace SyraZo.Tools.ConfigDeployIIS
{
    public partial class Form_Install_IIS_V3 : Form
    {
        /// <summary>
        /// Runs the whole install for the product whose product_name equals the argument. Each
        /// validation failure closes the splash screen, shows a warning and returns before anything
        /// on disk or in IIS is changed. Only the exception handler at the end stops a run once the
        /// copy has started.
        /// </summary>
        private void ProductInstall(string product)
        {
            // The log category for every message of this run. The closing hash step also writes
            // under this value with "_VAL_HASH" appended.
            string logType = "";
            // These stay empty unless a deploy client has a configuration for the chosen
            // environment with at least one IIS entry. Otherwise the pool and site calls below
            // receive empty strings.
            string installFolder = "";
            string webSiteName = "";
            string webSitePort = "";
            string netFramework = "";
            string poolType = "";
            string poolAppProductName = "";
            string pollidentityType = "";
            string pollUserName = "";
            string poolPassword = "";
            string architecture = "";

            // Both are reset at the start of each virtual-dir iteration. Without that, a failed
            // lookup for one folder would reuse the id or permission found for the folder before
            // it.
            string pool_id_app = "";
            string pool_sp_special_perm = "";

            // The replacer folders of the product's TaskIISDefinition task, indexed by the lookups
            // below; when the product or the task is missing it stays null and each lookup falls
            // into its own catch.
            System.Collections.Generic.List<DeployDefinitionTasksReplacerFolders> prodDefs = null;
            // FindIndex returns -1 when no product or task matches, and indexing a List with -1
            // throws. The task type is compared case-insensitively by upper-casing both sides.
            try { prodDefs = productList[productList.FindIndex(x => x.product_name == product)].deployDefinition.tasksList[productList[productList.FindIndex(y => y.product_name == product)].deployDefinition.tasksList.FindIndex(y => y.task_type.ToUpper() == ("TaskIISDefinition").ToUpper())].deployDefinitionTasksReplacerFoldersList; }
            catch (Exception) { }

            // Shown before the checks. Each early exit closes it before its message box.
            SyraZo.SplashScreen.SplashScreen.ShowSplashScreen(User_LOGIN);
            logType = "INSTALL_IIS";
            try
            {
                InsertLog(product, logType, "************** STARTING **************", "S");
                // The product must already have its install folder. For example, INSTALL_FOLDER
                // "D:\Sites" and product "Portal" give "D:\Sites\Portal", and this method never
                // creates it.
                DirectoryInfo dirOrigem = new DirectoryInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + product);
                if (!dirOrigem.Exists)
                {
                    InsertLog(product, logType, "Directory " + dirOrigem.FullName + " doesn't exists!!", "S");
                    InsertLog(product, logType, "**************** END ****************", "S");
                    SyraZo.SplashScreen.SplashScreen.CloseForm();
                    MessageBox.Show("Directory " + dirOrigem.FullName + " doesn't exists!!", "Validation!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }
                // Staging layout is INSTALL_FOLDER\TO_INSTALL_FOLDER\product. With
                // TO_INSTALL_FOLDER "Deploy" this checks "D:\Sites\Deploy\Portal\000_BaseConfigs".
                dirOrigem = new DirectoryInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + product + "\\000_BaseConfigs");
                if (!dirOrigem.Exists)
                {
                    InsertLog(product, logType, "Directory " + dirOrigem.FullName + " doesn't exists!!", "S");
                    InsertLog(product, logType, "**************** END ****************", "S");
                    SyraZo.SplashScreen.SplashScreen.CloseForm();
                    MessageBox.Show("Directory " + dirOrigem.FullName + " doesn't exists!!", "Validation!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }
                // Only the presence of DEPLOY_CLIENT.XML is checked here. The IIS values used
                // later come from productList's deployClient entries.
                FileInfo fileXMLDeploy = new FileInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + product + "\\000_BaseConfigs\\DEPLOY_CLIENT.XML");
                if (!fileXMLDeploy.Exists)
                {
                    InsertLog(product, logType, "File deploy " + fileXMLDeploy.FullName + " doesn't exists!!", "S");
                    InsertLog(product, logType, "**************** END ****************", "S");
                    SyraZo.SplashScreen.SplashScreen.CloseForm();
                    MessageBox.Show("File deploy " + fileXMLDeploy.FullName + " doesn't exists!!", "Validation!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }
                //Validar se existe o deploy_definition
                FileInfo fileXMLDefinition = new FileInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + product + "\\000_BaseConfigs\\DEPLOY_DEFINITION.XML");
                // The package's own base configs folder. Near the end of the run it is copied over
                // the 000_BaseConfigs folder checked above.
                FileInfo fileXMLDefinitionNew = new FileInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + product + "\\000_ToInstall\\000_BaseConfigs\\DEPLOY_DEFINITION.XML");
                // One DEPLOY_DEFINITION.XML is enough, either in the base configs or in the
                // package's own base configs. Unlike the other checks, this exit writes no log.
                if (!fileXMLDefinition.Exists && !fileXMLDefinitionNew.Exists)
                {
                    SyraZo.SplashScreen.SplashScreen.CloseForm();
                    MessageBox.Show("O ficheiro deploy_definition " + GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + product + "\\000_BaseConfigs\\DEPLOY_DEFINITION.XML não existe para o produto!!!!!"
                        , "Ficheiro Deploy Definition!", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                    return;
                }
                //Criar Directoria ToInstall, caso não exista.
                dirOrigem = new DirectoryInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + product + "\\000_ToInstall");
                // A missing 000_ToInstall is created and the run goes on. A folder that exists but
                // holds no files and no subfolders aborts the run instead.
                if (!dirOrigem.Exists)
                {
                    dirOrigem.Create();
                }
                else
                {
                    if (dirOrigem.GetDirectories().Count() < 1 && dirOrigem.GetFiles().Count() < 1)
                    {
                        InsertLog(product, logType, "Directory " + dirOrigem.FullName + " is empty!!", "S");
                        InsertLog(product, logType, "**************** END ****************", "S");
                        SyraZo.SplashScreen.SplashScreen.CloseForm();
                        MessageBox.Show("Noting to intall in folder " + dirOrigem.FullName + " !!", "Validation!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        return;
                    }
                }
                //Validar todos os ficheiros de configuração antes do restart fazendo pre-install
                dirOrigem = new DirectoryInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + product + "\\000_PreInstall");
                // Decision on the prepared folder. If it is absent, the product is prepared. If it
                // has content, an interactive run asks: Yes keeps it and No deletes and
                // re-prepares, while silent multi-product mode always deletes and re-prepares. If
                // it exists but is empty, it is deleted and re-prepared.
                if (!dirOrigem.Exists)
                {
                    PrepareProduct(product);
                }
                else
                {
                    if (dirOrigem.GetFiles().Count() > 0 || dirOrigem.GetDirectories().Count() > 0)
                    {

                        if (!this.CH_SILENT_MODE_MULTI_PRODUCT.Checked)
                        {
                            // Closed so the question can be answered. It is shown again after this
                            // block on every path.
                            SyraZo.SplashScreen.SplashScreen.CloseForm();
                            DialogResult resInst = MessageBox.Show("Directory " + dirOrigem.FullName + " already exists with a preparation to install!!\n"
                                          + "Do you want to use this preparation for install??"
                                          , "Validation?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (resInst == DialogResult.No)
                            {
                                // Recursive delete, so the whole earlier preparation is discarded
                                // before a fresh one.
                                dirOrigem.Delete(true);
                                PrepareProduct(product);
                            }
                        }
                        else
                        {
                            dirOrigem.Delete(true);
                            PrepareProduct(product);
                        }
                    }
                    else
                    {
                        dirOrigem.Delete(true);
                        PrepareProduct(product);
                    }
                }
                SyraZo.SplashScreen.SplashScreen.ShowSplashScreen(User_LOGIN);
                // dirPrepare is the source of every copy below and dirInstall is its target. The
                // virtual-dir passes compare their subfolders by name.
                DirectoryInfo dirPrepare = new DirectoryInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + product + "\\000_PreInstall");
                DirectoryInfo dirInstall = new DirectoryInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + product);
                // Matched exactly against conf_type below. If no radio button is checked it stays
                // empty, and only a configuration with an empty conf_type would match.
                string ambiente = "";
                if (RB_PRODUTION.Checked)
                {
                    ambiente = "ProductionEnvironment";
                }
                else if (RB_UPGRADE.Checked)
                {
                    ambiente = "QualityEnvironment";
                }
                else if (RB_DEV.Checked)
                {
                    ambiente = "DevelopmentEnvironment";
                }
                // Verificar se faz backup, override e produção não faz backup sempre, versão dev e upg segunda o checkbox, 
                // override verifica se não faz backup mesmo que o verifica esteja selecionado ou não
                bool doBackup = true;
                if (RB_PRODUTION.Checked)
                {
                    doBackup = true;
                }
                else
                {
                    if (CH_DO_BACKUP_ON_DEV_UPG.Checked)
                    {
                        doBackup = true;
                    }
                    else
                    {
                        doBackup = false;
                    }
                }
                // Upper-cased before comparing, so "true" or "True" also switch backups off. This
                // applies to every environment, not only production.
                if (GetConfigValue("OVERRIDE_BACKUP_PROD").ToUpper() == "TRUE")
                {
                    doBackup = false;
                }
                //BACKUP INSTALL FOLDER
                if (doBackup)
                {//Backup DIR
                    InsertLog(product, logType, "BEGIN BACKUP INSTALL", "S");
                    // Every backup zip of the product is kept in 000_BACKUPS, which is created on
                    // first use.
                    DirectoryInfo dirBackup = new DirectoryInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + product + "\\000_BACKUPS");
                    if (!dirBackup.Exists)
                    {
                        dirBackup.Create();
                    }
                    // The folder name is the login followed by year, month and day padded to 4, 2
                    // and 2 digits, then 24-hour hour, minute and second run together, for example
                    // login_YYYY_MM_DD_hhmmss. Two runs by the same login within one second get
                    // the same name.
                    DirectoryInfo dirOrigemBackup = new DirectoryInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + product + "\\000_BACKUPS\\"
                              + User_LOGIN + "_" + System.DateTime.Now.Year.ToString().PadLeft(4, '0') + "_" + System.DateTime.Now.Month.ToString().PadLeft(2, '0') + "_" + System.DateTime.Now.Day.ToString().PadLeft(2, '0') + "_"
                              + System.DateTime.Now.Hour.ToString().PadLeft(2, '0') + System.DateTime.Now.Minute.ToString().PadLeft(2, '0') + System.DateTime.Now.Second.ToString().PadLeft(2, '0') + "");
                    if (!dirOrigemBackup.Exists)
                    {
                        dirOrigemBackup.Create();
                    }
                    // The zip below is made only if the backup folder holds files or subfolders
                    // after this call.
                    CopyAllFilesExist(product, dirPrepare, dirInstall, dirOrigemBackup);
                    InsertLog(product, logType, "BEGIN ZIP BACKUP", "S");
                    if (dirOrigemBackup.GetFiles().Count() > 0 || dirOrigemBackup.GetDirectories().Count() > 0)
                    {
                        using (ZipFile zip = new ZipFile())
                        {
                            // The second argument sets the path inside the archive, so the zip's
                            // root holds one folder named after the timestamp folder.
                            // ParallelDeflateThreshold -1 turns off DotNetZip's parallel
                            // compression and is set before Save, where the compression happens.
                            zip.AddDirectory(dirOrigemBackup.FullName, dirOrigemBackup.Name);
                            zip.ParallelDeflateThreshold = -1;
                            zip.Save(dirBackup.FullName + "\\" + dirOrigemBackup.Name + ".zip");
                        }
                    }
                    // The timestamp folder is removed only once the zip exists on disk. Directory
                    // deletion fails on read-only files, and RecursiveSetAtri is run on the tree
                    // before Delete(true).
                    FileInfo fileZip = new FileInfo(dirBackup.FullName + "\\" + dirOrigemBackup.Name + ".zip");
                    if (fileZip.Exists)
                    {
                        InsertLog(product, logType, "ZIP " + fileZip.FullName + " CREATED", "S");
                        RecursiveSetAtri(dirOrigemBackup.FullName);
                        dirOrigemBackup.Delete(true);
                    }
                    // When no zip was made, an empty timestamp folder is removed. One that still
                    // has content is left in place.
                    if (dirOrigemBackup.Exists)
                    {
                        if (dirOrigemBackup.GetFiles().Count() <= 0 && dirOrigemBackup.GetDirectories().Count() <= 0)
                        {
                            dirOrigemBackup.Delete(true);
                        }
                    }
                    InsertLog(product, logType, "END ZIP BACKUP", "S");
                    InsertLog(product, logType, "END BACKUP INSTALL", "S");
                }

                // No guard here: a product missing from productList makes FindIndex return -1, and
                // the indexer throws into the outer catch.
                Product prod = productList[productList.FindIndex(x => x.product_name == product)];
                // Each deploy client contributes its first configuration whose conf_type equals
                // the environment. Within it every IIS entry overwrites the variables, so with
                // entries A then B the values of B are used. The break leaves only the
                // configuration loop, so a later client that also matches overwrites again.
                foreach (DeployClient depClient in prod.deployClient)
                {
                    foreach (DeployClientConfiguration conf in depClient.configurationList)
                    {
                        if (conf.conf_type == ambiente)
                        {
                            foreach (DeployClientConfigurationIIS iis in conf.iisList)
                            {
                                // installFolder does not depend on the IIS entry and is always
                                // INSTALL_FOLDER\product once any entry is read.
                                webSiteName = iis.name;
                                installFolder = GetConfigValue("INSTALL_FOLDER") + "\\" + product;
                                webSitePort = iis.port;
                                netFramework = iis.framework;
                                poolType = iis.poolType;
                                pollidentityType = iis.poolIdentityType;
                                pollUserName = iis.poolUserName;
                                poolPassword = iis.poolPassword;
                                poolAppProductName = iis.applicationPool;
                                architecture = iis.architecture;
                            }
                            break;
                        }
                    }
                }
                InsertLog(product, logType, "BEGIN RECYCLE AND STOP POOL", "S");
                // The product pool is recycled before the copy only when the site already exists.
                // On a first install there is nothing to recycle.
                if (VerifyWebSiteExists(webSiteName))
                {
                    InsertLog(product, logType, "RECYCLE POOL " + poolAppProductName, "S");
                    RecyclePool(poolAppProductName);
                }
                InsertLog(product, logType, "END RECYCLE AND STOP POOL", "S");

                //Copiar os ficheiros
                InsertLog(product, logType, "BEGIN COPY PREPARED FOLDER", "S");
                InsertLog(product, logType, "COPY FOLDER " + dirPrepare.FullName + " TO " + dirInstall.FullName, "S");
                // Run on both trees before any copy, the same step the backup folder gets before
                // it is deleted.
                RecursiveSetAtri(dirPrepare.FullName);
                RecursiveSetAtri(dirInstall.FullName);

                // This target is built from the TB_INSTALL_FOLDER text box, not from the
                // INSTALL_FOLDER setting. It goes under GPLATFORM and is created if missing.
                DirectoryInfo servDescInstallationFolder = new DirectoryInfo(TB_INSTALL_FOLDER.Text + @"\GPLATFORM\Evtatec.GPlatform.ServiceDiscovery.WebAPI");
                if (!servDescInstallationFolder.Exists)
                {
                    servDescInstallationFolder.Create();
                }
                // A prepared top-level folder with this name, matched case-insensitively, is
                // copied with overwrite to the shared folder and then deleted from the
                // preparation. That keeps the main copy below from also placing it under the
                // product folder. GetDirectories returns an array, so deleting inside the loop
                // does not disturb the iteration.
                foreach (DirectoryInfo dir in dirPrepare.GetDirectories())
                {
                    if (dir.Name.ToUpper() == "Evtatec.GPlatform.ServiceDiscovery.WebAPI".ToUpper())
                    {
                        FileSystem.CopyDirectory(dir.FullName, servDescInstallationFolder.FullName, true);
                        dir.Delete(true);
                    }
                }
                //Verificar se precisa de fazer recycle aos pools caso as pastas virtuais existam e estejam a correr
                InsertLog(product, logType, "BEGIN RECYCLE POOLS FOR VIRTUAL DIRS", "S");
                // First pass, before the copy. Only installed folders that are also in the
                // preparation and already published as a virtual dir of the site have their pools
                // recycled and stopped.
                foreach (DirectoryInfo dirVir in dirInstall.GetDirectories())
                {
                    pool_id_app = "";
                    pool_sp_special_perm = "";

                    if (System.IO.Directory.Exists(dirPrepare.FullName + "/" + dirVir.Name) && VerifyVirtualDirExists(webSiteName, product + "/" + dirVir.Name))
                    {
                        try
                        {
                            // The folder is found in the task's replacer-folder list by
                            // case-insensitive name, and the index is applied to prodDefs, which
                            // is that same list. An unknown folder gives -1, an empty app list
                            // fails at [0] and a null prodDefs throws. Each case lands in the
                            // catch, and the pool then falls back to the product pool. Only the
                            // first app's idApp is used.
                            pool_id_app = prodDefs[productList[productList.FindIndex(x => x.product_name == product)].deployDefinition.tasksList[productList[productList.FindIndex(y => y.product_name == product)].deployDefinition.tasksList.FindIndex(y => y.task_type.ToUpper() == ("TaskIISDefinition").ToUpper())].deployDefinitionTasksReplacerFoldersList.FindIndex(t => t.name.ToUpper() == dirVir.Name.ToUpper())].deployDefinitionTasksReplacerAppsList[0].idApp;
                        }
                        catch (Exception err)
                        {
                            InsertLog(product, logType, "Theres no list of id_app's for virtual dir " + product + "/" + dirVir.Name, "S");
                        }
                        try
                        {
                            pool_sp_special_perm = prodDefs[productList[productList.FindIndex(x => x.product_name == product)].deployDefinition.tasksList[productList[productList.FindIndex(y => y.product_name == product)].deployDefinition.tasksList.FindIndex(y => y.task_type.ToUpper() == ("TaskIISDefinition").ToUpper())].deployDefinitionTasksReplacerFoldersList.FindIndex(t => t.name.ToUpper() == dirVir.Name.ToUpper())].specialPermission;
                        }
                        catch (Exception err)
                        {
                            InsertLog(product, logType, "Theres no list of special_perm for virtual dir " + product + "/" + dirVir.Name, "S");
                        }

                        // The pool name is the product pool plus an optional app id. For example,
                        // "PortalPool" with idApp "12" gives "PortalPool.12", and with no id it
                        // stays "PortalPool".
                        string poolNameForConfig = poolAppProductName;
                        if (!String.IsNullOrEmpty(pool_id_app))
                        {
                            poolNameForConfig = poolNameForConfig + "." + pool_id_app;
                        }
                        // Pools that do not exist yet are skipped. They are created in the
                        // verification pass after the copy.
                        if (VerifyPoolExists(poolNameForConfig, product))
                        {
                            InsertLog(product, logType, "RECYCLE POOL " + poolNameForConfig, "S");
                            RecyclePool(poolNameForConfig);
                            InsertLog(product, logType, "STOP POOL " + poolNameForConfig, "S");
                            StopPool(poolNameForConfig);
                        }
                    }
                }
                InsertLog(product, logType, "END RECYCLE POOLS FOR VIRTUAL DIRS", "S");
                // CopyDirectory with overwrite merges into the install folder. Files with the same
                // name are replaced, and files that exist only in the install folder are kept.
                FileSystem.CopyDirectory(dirPrepare.FullName, dirInstall.FullName, true);
                InsertLog(product, logType, "END COPY PREPARED FOLDER", "S");
                //Verificar nomes e pools IIS
                InsertLog(product, logType, "BEGIN VERIFY POOLS", "S");
                InsertLog(product, logType, "BEGIN VERIFY MAIN POOL", "S");
                // The main pool carries the site's name, and the site is bound to it below. The
                // id, product and special-permission arguments are passed empty for this pool.
                if (VerifyPoolExists(webSiteName, product))
                {
                    InsertLog(product, logType, "POOL " + webSiteName + " EXISTS! VERIFY PROPERTIES FOR POOL...", "S");
                    ChangePool(webSiteName, architecture, netFramework, poolType, pollidentityType, pollUserName, poolPassword, "", "", "");
                }
                else
                {
                    InsertLog(product, logType, "POOL " + webSiteName + " DOESN'T EXISTS! CREATING POOL...", "S");
                    CreateNewPool(webSiteName, architecture, netFramework, poolType, pollidentityType, pollUserName, poolPassword, "", "", "");
                }
                InsertLog(product, logType, "END VERIFY MAIN POOL", "S");
                InsertLog(product, logType, "BEGIN VERIFY PRODUCT POOL", "S");
                // The product pool gets the product name as an argument. A newly created one is
                // stopped at once and started only after the site and tasks are set up.
                if (VerifyPoolExists(poolAppProductName, product))
                {
                    InsertLog(product, logType, "POOL " + webSiteName + " EXISTS! VERIFY PROPERTIES FOR POOL...", "S");
                    ChangePool(poolAppProductName, architecture, netFramework, poolType, pollidentityType, pollUserName, poolPassword, "", product, "");
                }
                else
                {
                    InsertLog(product, logType, "POOL " + webSiteName + " DOESN'T EXISTS! CREATING POOL...", "S");
                    CreateNewPool(poolAppProductName, architecture, netFramework, poolType, pollidentityType, pollUserName, poolPassword, "", product, "");
                    StopPool(poolAppProductName);
                }
                InsertLog(product, logType, "END VERIFY PRODUCT POOL", "S");
                //Verificar se existe virtual dirs para puder criar ou alterar poll
                InsertLog(product, logType, "BEGIN VERIFY POOLS FOR VIRTUAL DIRS", "S");
                // Second pass, after the copy. It now sees folders that arrived with this package
                // and gives each qualifying folder a pool with its app id and special permission.
                foreach (DirectoryInfo dirVir in dirInstall.GetDirectories())
                {
                    pool_id_app = "";
                    pool_sp_special_perm = "";
                    // A folder not yet published gets its pool here as well, because
                    // ProcessVirtualDir below converts it into an application.
                    if (VerifyVirtualDirExists(webSiteName, product + "/" + dirVir.Name) || VerifyVirtualDirExistsLocaly(product, installFolder, dirVir.Name))
                    {
                        try
                        {
                            pool_id_app = prodDefs[productList[productList.FindIndex(x => x.product_name == product)].deployDefinition.tasksList[productList[productList.FindIndex(y => y.product_name == product)].deployDefinition.tasksList.FindIndex(y => y.task_type.ToUpper() == ("TaskIISDefinition").ToUpper())].deployDefinitionTasksReplacerFoldersList.FindIndex(t => t.name.ToUpper() == dirVir.Name.ToUpper())].deployDefinitionTasksReplacerAppsList[0].idApp;
                        }
                        catch (Exception err)
                        {
                            InsertLog(product, logType, "Theres no list of id_app's for virtual dir " + product + "/" + dirVir.Name, "S");
                        }
                        try
                        {
                            pool_sp_special_perm = prodDefs[productList[productList.FindIndex(x => x.product_name == product)].deployDefinition.tasksList[productList[productList.FindIndex(y => y.product_name == product)].deployDefinition.tasksList.FindIndex(y => y.task_type.ToUpper() == ("TaskIISDefinition").ToUpper())].deployDefinitionTasksReplacerFoldersList.FindIndex(t => t.name.ToUpper() == dirVir.Name.ToUpper())].specialPermission;
                        }
                        catch (Exception err)
                        {
                            InsertLog(product, logType, "Theres no list of special_perm for virtual dir " + product + "/" + dirVir.Name, "S");
                        }
                        string poolNameForConfig = poolAppProductName;
                        if (!String.IsNullOrEmpty(pool_id_app))
                        {
                            poolNameForConfig = poolNameForConfig + "." + pool_id_app;
                        }
                        if (VerifyPoolExists(poolNameForConfig, product))
                        {
                            InsertLog(product, logType, "POOL " + poolNameForConfig + " FOR VIRTUAL DIR " + product + "/" + dirVir.Name + " EXISTS! VERIFY PROPERTIES FOR POOL...", "S");
                            // Unlike the main and product pools, this call passes the folder's app
                            // id and special permission, so each virtual-dir pool gets its own
                            // settings.
                            ChangePool(poolNameForConfig, architecture, netFramework, poolType, pollidentityType, pollUserName, poolPassword, pool_id_app, product, pool_sp_special_perm);
                        }
                        else
                        {
                            InsertLog(product, logType, "POOL " + poolNameForConfig + " FOR VIRTUAL DIR " + product + "/" + dirVir.Name + " DOESN'T EXISTS! CREATING POOL...", "S");
                            CreateNewPool(poolNameForConfig, architecture, netFramework, poolType, pollidentityType, pollUserName, poolPassword, pool_id_app, product, pool_sp_special_perm);
                        }
                    }
                }
                InsertLog(product, logType, "END VERIFY POOLS FOR VIRTUAL DIRs", "S");
                InsertLog(product, logType, "END VERIFY POOLS", "S");

                //Verificar nomes e sites IIS
                InsertLog(product, logType, "BEGIN VERIFY SITES", "S");
                InsertLog(product, logType, "BEGIN VERIFY MAIN SITE", "S");
                if (VerifyWebSiteExists(webSiteName))
                {
                    InsertLog(product, logType, "SITE " + webSiteName + " EXIXTS!! VERIFY SITE...", "S");
                    // An existing site has its folder and id reset only when the folder check
                    // fails. A missing site is created with an http binding on the configured port
                    // and then gets its id. The port is passed to ChangeSiteId in both cases.
                    if (!VerifyWebSiteInstallFolderForSiteExists(webSiteName, GetConfigValue("INSTALL_FOLDER")))
                    {
                        ChangeSiteInstallFolder(webSiteName, GetConfigValue("INSTALL_FOLDER"));
                        ChangeSiteId(product, webSiteName, webSitePort);
                    }
                }
                else
                {
                    InsertLog(product, logType, "SITE " + webSiteName + " DOESN'T EXIXTS!! CREATING SITE...", "S");
                    CreateNewWebSite(webSiteName, "http", webSitePort, GetConfigValue("INSTALL_FOLDER"));
                    ChangeSiteId(product, webSiteName, webSitePort);
                }
                InsertLog(product, logType, "VERIFY POOL " + webSiteName + " FOR SITE " + webSiteName, "S");
                // Runs on every install, so the site is always reassigned to the pool named after
                // it.
                ChangePoolForWebSite(webSiteName, webSiteName);
                InsertLog(product, logType, "END VERIFY MAIN SITE", "S");
                //Verificar se existe virtual dirs
                foreach (DirectoryInfo dirVir in dirInstall.GetDirectories())
                {
                    // Third pass, with no existence filter: every installed subfolder is
                    // processed. Here the id is stored with its leading dot, so "PortalPool" and
                    // "12" give "PortalPool.12". A failed lookup leaves it empty and the folder
                    // goes to the product pool.
                    pool_id_app = "";
                    try
                    {
                        pool_id_app = "." + prodDefs[productList[productList.FindIndex(x => x.product_name == product)].deployDefinition.tasksList[productList[productList.FindIndex(y => y.product_name == product)].deployDefinition.tasksList.FindIndex(y => y.task_type.ToUpper() == ("TaskIISDefinition").ToUpper())].deployDefinitionTasksReplacerFoldersList.FindIndex(t => t.name.ToUpper() == dirVir.Name.ToUpper())].deployDefinitionTasksReplacerAppsList[0].idApp;
                    }
                    catch (Exception err)
                    {
                        InsertLog(product, logType, "Theres no list of id_app's for virtual dir " + product + "/" + dirVir.Name, "S");
                    }
                    ProcessVirtualDir(product, installFolder, webSiteName, dirVir.Name);
                    ChangePoolForVirtualDir(product, webSiteName, dirVir.Name, poolAppProductName + pool_id_app);
                }
                InsertLog(product, logType, "END VERIFY SITES", "S");
                InsertLog(product, logType, "BEGIN RUN TASKS", "S");
                // The product tasks run after sites and pools exist and before mime types and IIS
                // definitions are applied.
                RunTaskForProduct(product);
                InsertLog(product, logType, "END RUN TASKS", "S");
                InsertLog(product, logType, "BEGIN CONFIG MIMETYPES FOR SITE " + webSiteName, "S");
                ConfigureMimeTypesForProduct(product, webSiteName);
                InsertLog(product, logType, "END CONFIG MIMETYPES FOR SITE " + webSiteName, "S");
                InsertLog(product, logType, "Set IIS Configuration FOR SITE " + webSiteName, "S");
                ConfigureIISDefForProduct(product, webSiteName);
                InsertLog(product, logType, "Set IIS Configuration FOR SITE " + webSiteName, "S");
                InsertLog(product, logType, "BEGIN START MAIN SITE " + webSiteName, "S");
                // The site and the product pool are started only if the site is found. Both checks
                // repeat the same site lookup.
                if (VerifyWebSiteExists(webSiteName))
                {
                    StartWebSite(webSiteName);
                }
                InsertLog(product, logType, "END START MAIN SITE " + webSiteName, "S");
                InsertLog(product, logType, "BEGIN START POOL SITE " + poolAppProductName, "S");
                if (VerifyWebSiteExists(webSiteName))
                {
                    StartPool(poolAppProductName);
                }
                InsertLog(product, logType, "END START POOL SITE " + poolAppProductName, "S");
                InsertLog(product, logType, "BEGIN RECYCLE AND START POOLS FOR VIRTUAL DIRS", "S");
                // Last pass, with the same filter as the first one. It has to run before the
                // preparation folder is deleted below, because it checks dirPrepare for each
                // folder name. The shared service-discovery folder was already removed from the
                // preparation, so it is never matched here.
                foreach (DirectoryInfo dirVir in dirInstall.GetDirectories())
                {
                    pool_id_app = "";
                    pool_sp_special_perm = "";

                    if (System.IO.Directory.Exists(dirPrepare.FullName + "/" + dirVir.Name) && VerifyVirtualDirExists(webSiteName, product + "/" + dirVir.Name))
                    {
                        try
                        {
                            pool_id_app = prodDefs[productList[productList.FindIndex(x => x.product_name == product)].deployDefinition.tasksList[productList[productList.FindIndex(y => y.product_name == product)].deployDefinition.tasksList.FindIndex(y => y.task_type.ToUpper() == ("TaskIISDefinition").ToUpper())].deployDefinitionTasksReplacerFoldersList.FindIndex(t => t.name.ToUpper() == dirVir.Name.ToUpper())].deployDefinitionTasksReplacerAppsList[0].idApp;
                        }
                        catch (Exception err)
                        {
                            InsertLog(product, logType, "Theres no list of id_app's for virtual dir " + product + "/" + dirVir.Name, "S");
                        }
                        try
                        {
                            pool_sp_special_perm = prodDefs[productList[productList.FindIndex(x => x.product_name == product)].deployDefinition.tasksList[productList[productList.FindIndex(y => y.product_name == product)].deployDefinition.tasksList.FindIndex(y => y.task_type.ToUpper() == ("TaskIISDefinition").ToUpper())].deployDefinitionTasksReplacerFoldersList.FindIndex(t => t.name.ToUpper() == dirVir.Name.ToUpper())].specialPermission;
                        }
                        catch (Exception err)
                        {
                            InsertLog(product, logType, "Theres no list of special_perm for virtual dir " + product + "/" + dirVir.Name, "S");
                        }
                        string poolNameForConfig = poolAppProductName;
                        if (!String.IsNullOrEmpty(pool_id_app))
                        {
                            poolNameForConfig = poolNameForConfig + "." + pool_id_app;
                        }
                        if (VerifyPoolExists(poolNameForConfig, product))
                        {
                            InsertLog(product, logType, "RECYCLE POOL " + poolNameForConfig, "S");
                            RecyclePool(poolNameForConfig);
                            InsertLog(product, logType, "STOP POOL " + poolNameForConfig, "S");
                            StartPool(poolNameForConfig);
                        }
                    }
                }
                InsertLog(product, logType, "END RECYCLE AND START POOLS FOR VIRTUAL DIRS", "S");
                //Apagar PreInstall Folder
                if (this.CH_CLEAN_PREPARATION_AFTI.Checked)
                {
                    // When the checkbox is unchecked, the preparation stays on disk, and the next
                    // run finds it and offers to reuse it.
                    dirPrepare.Delete(true);
                }
                //Copiar os ficheiros de deploy para a PASTA DE BASE CONFIGS da aplicação.
                try
                {
                    InsertLog(product, logType, "BEGIN UPDATE MAIN FOLDER BASE CONFIGS", "S");
                    // Has its own try, so a failure while copying the package's base configs logs
                    // an "E" entry and the install still finishes. Both folders must exist for the
                    // copy to happen.
                    DirectoryInfo dirOrigemDeployFolder = new DirectoryInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + product + "\\000_ToInstall\\000_BaseConfigs");
                    DirectoryInfo dirDestinoDeployFolder = new DirectoryInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + product + "\\000_BaseConfigs");
                    if (dirOrigemDeployFolder.Exists && dirDestinoDeployFolder.Exists)
                    {
                        InsertLog(product, logType, "BEGIN COPY FOLDER " + dirOrigemDeployFolder.FullName + " TO " + dirDestinoDeployFolder.FullName, "S");
                        FileSystem.CopyDirectory(dirOrigemDeployFolder.FullName, dirDestinoDeployFolder.FullName, true);
                        InsertLog(product, logType, "END COPY FOLDER " + dirOrigemDeployFolder.FullName + " TO " + dirDestinoDeployFolder.FullName, "S");
                    }
                    InsertLog(product, logType, "END UPDATE MAIN FOLDER BASE CONFIGS", "S");
                }
                catch
                {
                    InsertLog(product, logType, "ERROR ON UPDATE MAIN FOLDER BASE CONFIGS", "E");
                }
                //Verificar pasta dos HASHs
                InsertLog(product, logType, "BEGIN Validate Hash Install", "S");
                // An empty or null result means the hashes match. Any other text is the list of
                // mismatches.
                string hashBadList = ValidateHashIntall(product);
                if (!String.IsNullOrEmpty(hashBadList))
                {
                    // Interactive runs show a stop dialog and log the list. Silent multi-product
                    // mode only sets the shared hasValidationSilentMode field to false.
                    if (!this.CH_SILENT_MODE_MULTI_PRODUCT.Checked)
                    {
                        SyraZo.SplashScreen.SplashScreen.CloseForm();
                        MessageBox.Show("Hash validations doesn't match with the install folder for product " + product + "!!\n Consult log type " + logType + "_VAL_HASH"
                                                        + "  errors to get details list.", "Hash Validation!", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
                        InsertLog(product, logType, hashBadList, "S");
                        SyraZo.SplashScreen.SplashScreen.ShowSplashScreen(User_LOGIN);
                    }
                    else
                    {
                        hasValidationSilentMode = false;
                    }
                }
                // This END line goes to the "_VAL_HASH" category, unlike the BEGIN line above it.
                InsertLog(product, logType + "_VAL_HASH", "END Validate Hash Install", "S");
                SyraZo.SplashScreen.SplashScreen.CloseForm();
                // The completion message is skipped in silent multi-product mode, where the run
                // ends with only the log entry.
                if (!this.CH_SILENT_MODE_MULTI_PRODUCT.Checked)
                {
                    MessageBox.Show("Installation completed for product " + product + "!!", "Completed!", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                }
                InsertLog(product, logType, "**************** END ****************", "S");
            }
            catch (Exception ex)
            {
                // Logs under the "ERROR" category rather than logType and writes no END marker. No
                // message box is shown.
                SyraZo.SplashScreen.SplashScreen.CloseForm();
                InsertLog(product, "ERROR", ex.Message, "E");
                // The line number comes from a StackFrame built at this statement.
                // GetFileLineNumber returns 0 when no symbol file is available.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ProductInstall.001 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber()
                             + ") - " + ex.Message, System.Diagnostics.EventLogEntryType.Warning, "ERR");
            }
        }
    }
}
