/*
 * Installs one product into IIS from the folder TB_INSTALL_FOLDER\product and reports each step
 * through InsertLog. ProductInstall first checks that the product has an IIS folder, a
 * 000_BaseConfigs folder and a 000_BaseConfigs\DEPLOY.XML file. It then makes sure 000_ToInstall
 * exists and builds or reuses the 000_PreInstall folder. Next it reads DEPLOY.XML and picks an
 * environment from the radio buttons. Then it backs up, stops the site, copies the prepared files
 * over IIS, brings the pools, site and applications in line, runs tasks and MIME setup, and starts
 * the site again. StopWebSite is the helper that stops a site through ServerManager.
 */
#region

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using SyraZo.Tools.ConfigDeployIIS.Properties;
using SyraZo.SplashScreen;
using Microsoft.VisualBasic.FileIO;
using Microsoft.Web.Administration;
using Microsoft.Win32;
using Newtonsoft.Json;

#endregion

namespace SyraZo.Tools.ConfigDeployIIS
{
  /// <summary>
  ///   Form_Install_IIS_V2.
  /// </summary>
  public partial class Form_Install_IIS_V2 : Form
  {
    #region Internal

    /// <summary>
    /// Runs the whole install for one product folder name. Every validation failure logs END,
    /// closes the splash and shows a message, then returns. Any exception ends the run in the outer
    /// catch, and steps already done are not undone.
    /// </summary>
    private void ProductInstall(string product)
    {
      // The splash stays open across the long steps below. Each exit path and the reuse prompt
      // close it before showing a dialog.
      SplashScreen.SplashScreen.ShowSplashScreen();
      // Tag that marks every log line written by this run; the fourth InsertLog argument is "S"
      // for steps and "E" for errors.
      string PARENT_FUNCTION = "INSTALL_IIS";
      try
      {
        InsertLog(product, PARENT_FUNCTION, "************** STARTING **************", "S");
        // Paths are built by joining strings with backslashes, so TB_INSTALL_FOLDER is expected to
        // have no trailing backslash.
        DirectoryInfo DIR_PROD_IIS = new DirectoryInfo(TB_INSTALL_FOLDER.Text + "\\" + product + "\\IIS");
        if (!DIR_PROD_IIS.Exists)
        {
          InsertLog(product, PARENT_FUNCTION, "Directory " + DIR_PROD_IIS.FullName + " doesn't exists!!", "S");
          InsertLog(product, PARENT_FUNCTION, "**************** END ****************", "S");
          SplashScreen.SplashScreen.CloseForm();
          MessageBox.Show("Directory " + DIR_PROD_IIS.FullName + " doesn't exists!!", "Validation!",
                          MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
          return;
        }

        // The same variable is reused for each checked folder; after the ToInstall check below it
        // points at 000_PreInstall.
        DIR_PROD_IIS = new DirectoryInfo(TB_INSTALL_FOLDER.Text + "\\" + product + "\\000_BaseConfigs");
        if (!DIR_PROD_IIS.Exists)
        {
          InsertLog(product, PARENT_FUNCTION, "Directory " + DIR_PROD_IIS.FullName + " doesn't exists!!", "S");
          InsertLog(product, PARENT_FUNCTION, "**************** END ****************", "S");
          SplashScreen.SplashScreen.CloseForm();
          MessageBox.Show("Directory " + DIR_PROD_IIS.FullName + " doesn't exists!!", "Validation!",
                          MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
          return;
        }

        // DEPLOY.XML holds the client, environment, site, pool and application settings that drive
        // everything after preparation.
        FileInfo FILE_DEPLOY = new FileInfo(TB_INSTALL_FOLDER.Text + "\\" + product + "\\000_BaseConfigs\\DEPLOY.XML");
        if (!FILE_DEPLOY.Exists)
        {
          InsertLog(product, PARENT_FUNCTION, "File deploy " + FILE_DEPLOY.FullName + " doesn't exists!!", "S");
          InsertLog(product, PARENT_FUNCTION, "**************** END ****************", "S");
          SplashScreen.SplashScreen.CloseForm();
          MessageBox.Show("File deploy " + FILE_DEPLOY.FullName + " doesn't exists!!", "Validation!",
                          MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
          return;
        }

        DIR_PROD_IIS = new DirectoryInfo(TB_INSTALL_FOLDER.Text + "\\" + product + "\\000_ToInstall");

        // A missing 000_ToInstall is created and the run goes on without the emptiness check. Only
        // a folder that already exists with no files and no subfolders stops the install.
        if (!DIR_PROD_IIS.Exists)
        {
          DIR_PROD_IIS.Create();
        }
        else
        {
          if (DIR_PROD_IIS.GetDirectories().Count() < 1 && DIR_PROD_IIS.GetFiles().Count() < 1)
          {
            InsertLog(product, PARENT_FUNCTION, "Directory " + DIR_PROD_IIS.FullName + " is empty!!", "S");
            InsertLog(product, PARENT_FUNCTION, "**************** END ****************", "S");
            SplashScreen.SplashScreen.CloseForm();
            MessageBox.Show("Noting to intall in folder " + DIR_PROD_IIS.FullName + " !!", "Validation!",
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            return;
          }
        }

        /// Preparar os sites
        DIR_PROD_IIS = new DirectoryInfo(TB_INSTALL_FOLDER.Text + "\\" + product + "\\000_PreInstall");

        // Decides whether to reuse 000_PreInstall. A missing or empty folder is always rebuilt. A
        // non-empty one is rebuilt in silent multi-product mode, and otherwise the user chooses:
        // Yes keeps the existing preparation as it is, No deletes and rebuilds it.
        if (!DIR_PROD_IIS.Exists)
        {
          PrepareProduct(product);
        }
        else
        {
          if (DIR_PROD_IIS.GetFiles().Count() > 0 || DIR_PROD_IIS.GetDirectories().Count() > 0)
          {
            if (!CH_SILENT_MODE_MULTI_PRODUCT.Checked)
            {
              SplashScreen.SplashScreen.CloseForm();
              DialogResult msgbox =
                MessageBox.Show(
                  "Directory " + DIR_PROD_IIS.FullName +
                  " already exists with a preparation to install!!\nDo you want to use this preparation for install??",
                  "Validation?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
              if (msgbox == DialogResult.No)
              {
                // Deleting recursively first means PrepareProduct starts from an empty preparation
                // rather than merging into stale files.
                DIR_PROD_IIS.Delete(true);
                PrepareProduct(product);
              }
            }
            else
            {
              DIR_PROD_IIS.Delete(true);
              PrepareProduct(product);
            }
          }
          else
          {
            DIR_PROD_IIS.Delete(true);
            PrepareProduct(product);
          }
        }

        // The splash is shown again because the reuse prompt branch closed it.
        SplashScreen.SplashScreen.ShowSplashScreen();
        InsertLog(product, PARENT_FUNCTION, "BEGIN LOAD DEPLOY", "S");

        // The result goes to the form-level installer rather than a local variable.
        installer = new Installer();
        XmlSerializer serializer = new XmlSerializer(typeof(Installer));
        using (StreamReader reader = new StreamReader(FILE_DEPLOY.FullName))
        {
          // XmlSerializer maps DEPLOY.XML onto the Installer type; malformed XML throws and ends
          // the run in the outer catch.
          installer = (Installer)serializer.Deserialize(System.Xml.XmlReader.Create(reader));
          reader.Close();
        }

        InsertLog(product, PARENT_FUNCTION, "END LOAD DEPLOY", "S");

        // Only more than one client is rejected; otherwise the run carries on with the first
        // client.
        if (installer.Clients.Client.Count() > 1)
        {
          InsertLog(product, PARENT_FUNCTION,
                    "DICTIONARY AS MORE THEN ONE CLIENT IN THE CONFIGURATION!! ERROR IN CONFIG", "S");
          SplashScreen.SplashScreen.CloseForm();
          MessageBox.Show("Deploys has more than one client in the configuration!!\nThere can be only one!",
                          "Validation!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
          return;
        }
        else
        {
          InsertLog(product, PARENT_FUNCTION, "DICTIONARY AS ONE CLIENT IN THE CONFIGURATION!! OK", "S");
          InstallerClientsClient installerClientsClient = installer.Clients.Client[0];
          // preInstall is the source and production (the product's IIS folder) is the target for
          // both the backup and the copy below.
          DirectoryInfo preInstall = new DirectoryInfo(TB_INSTALL_FOLDER.Text + "\\" + product + "\\000_PreInstall");
          DirectoryInfo production = new DirectoryInfo(TB_INSTALL_FOLDER.Text + "\\" + product + "\\IIS");
          String actType = "";
          // Maps the radio buttons to an environment: RB_PRODUTION gives Production, RB_UPGRADE
          // gives Quality and RB_DEV gives Development. With none checked, actType stays empty, no
          // environment values load and every site and pool name stays empty.
          if (RB_PRODUTION.Checked)
          {
            actType = "Production";
          }
          else if (RB_UPGRADE.Checked)
          {
            actType = "Quality";
          }
          else if (RB_DEV.Checked)
          {
            actType = "Development";
          }

          bool doBackup = true;
          // BACKUP
          if (RB_PRODUTION.Checked)
          {
            doBackup = true;
          }
          else if (CH_DO_BACKUP_ON_DEV_UPG.Checked)
          {
            doBackup = true;
          }
          else
          {
            doBackup = false;
          }

          if (doBackup == true)
          {
            InsertLog(product, PARENT_FUNCTION, "BEGIN BACKUP INSTALL", "S");
            DirectoryInfo backupFolder = new DirectoryInfo(TB_INSTALL_FOLDER.Text + "\\" + product + "\\000_BACKUPS");
            if (!backupFolder.Exists) backupFolder.Create();
            // The backup subfolder name is the login plus a zero-padded local timestamp:
            // login_YYYY_MM_DD_HHMMSS. For example, month 3 becomes 03 and 9:07:02 becomes 090702.
            // Two runs by one user in the same second share a name.
            DirectoryInfo subBackupDir = new DirectoryInfo(TB_INSTALL_FOLDER.Text + "\\" + product + "\\000_BACKUPS\\" + this.User_LOGIN + "_" + DateTime.Now.Year.ToString().PadLeft(4, '0') + "_" + DateTime.Now.Month.ToString().PadLeft(2, '0') + "_" + DateTime.Now.Day.ToString().PadLeft(2, '0') + "_" + DateTime.Now.Hour.ToString().PadLeft(2, '0') + DateTime.Now.Minute.ToString().PadLeft(2, '0') + DateTime.Now.Second.ToString().PadLeft(2, '0'));
            if (!subBackupDir.Exists) subBackupDir.Create();

            // Backs up only the production subfolders whose name matches a top-level folder in the
            // preparation, so only folders that are about to be overwritten get saved. The inner
            // break stops at the first match.
            foreach (DirectoryInfo prepareDir in preInstall.GetDirectories())
            {
              foreach (DirectoryInfo productionDir in production.GetDirectories())
              {
                if (prepareDir.Name == productionDir.Name)
                {
                  InsertLog(product, PARENT_FUNCTION, "COPY FOLDER " + productionDir.FullName + " TO " + subBackupDir.FullName + "\\" + productionDir.Name, "S");
                  FileSystem.CopyDirectory(productionDir.FullName, subBackupDir.FullName + "\\" + productionDir.Name, true);
                  break;
                }
              }
            }

            InsertLog(product, PARENT_FUNCTION, "BEGIN ZIP BACKUP", "S");
            // Zips only when something was copied, so a run with no matching folders leaves an
            // empty subfolder and no zip.
            if (subBackupDir.GetFiles().Count() > 0 || subBackupDir.GetDirectories().Count() > 0)
            {
              using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile())
              {
                zip.AddDirectory(subBackupDir.FullName, subBackupDir.Name);
                // A threshold of -1 turns off DotNetZip's parallel deflate, so the archive is
                // compressed on one thread.
                zip.ParallelDeflateThreshold = -1;
                zip.Save(backupFolder.FullName + "\\" + subBackupDir.Name + ".zip");
              }
            }

            // The unzipped copy is removed only after the zip file is confirmed on disk, so a
            // failed save keeps the plain folder as the backup.
            FileInfo backupZip = new FileInfo(backupFolder.FullName + "\\" + subBackupDir.Name + ".zip");
            if (backupZip.Exists)
            {
              InsertLog(product, PARENT_FUNCTION, "ZIP " + backupZip.FullName + " CREATED", "S");
              RecursiveSetAtri(subBackupDir.FullName);
              subBackupDir.Delete(true);
            }
            InsertLog(product, PARENT_FUNCTION, "END ZIP BACKUP", "S");
            InsertLog(product, PARENT_FUNCTION, "END BACKUP INSTALL", "S");
          }

          // INSTALL
          string site_pool1_old = "";
          string site_name = "";
          string site_folder = "";
          string site_port = "";
          string site_appid = "";
          string site_framework = "";
          string site_pool1 = "";
          string site_pool1_type = "";
          string site_pool1_identity_type = "";
          string site_pool1_username = "";
          string site_pool1_password = "";
          bool site_is_x86 = true;
          string site_architecture = "";

          // Loads settings from the first IIS entry of the chosen environment only. Enum fields
          // such as Framework, PoolType and Architecture are turned into strings for the pool and
          // site helpers.
          if (actType == "Production")
          {
            InsertLog(product, PARENT_FUNCTION, "LOAD VAR PRODUCTION", "S");
            site_name = installerClientsClient.Configuration.ProductionEnvironment.IIS[0].Name;
            site_folder = installerClientsClient.Configuration.ProductionEnvironment.IIS[0].InstalationFolder;
            site_port = installerClientsClient.Configuration.ProductionEnvironment.IIS[0].Port;
            site_appid = installerClientsClient.Configuration.ProductionEnvironment.IIS[0].Id;
            site_framework = installerClientsClient.Configuration.ProductionEnvironment.IIS[0].Framework.ToString();
            site_pool1_type = installerClientsClient.Configuration.ProductionEnvironment.IIS[0].PoolType.ToString();
            site_pool1_identity_type = installerClientsClient.Configuration.ProductionEnvironment.IIS[0].PoolIdentityType.ToString();
            site_pool1_username = installerClientsClient.Configuration.ProductionEnvironment.IIS[0].PoolUserName;
            site_pool1_password = installerClientsClient.Configuration.ProductionEnvironment.IIS[0].PoolPassword;
            site_pool1 = installerClientsClient.Configuration.ProductionEnvironment.IIS[0].ApplicationPool;
            site_architecture = installerClientsClient.Configuration.ProductionEnvironment.IIS[0].Architecture.ToString();
          }
          if (actType == "Quality")
          {
            InsertLog(product, PARENT_FUNCTION, "LOAD VAR QUALITY", "S");
            site_name = installerClientsClient.Configuration.QualityEnvironment.IIS[0].Name;
            site_folder = installerClientsClient.Configuration.QualityEnvironment.IIS[0].InstalationFolder;
            site_port = installerClientsClient.Configuration.QualityEnvironment.IIS[0].Port;
            site_appid = installerClientsClient.Configuration.QualityEnvironment.IIS[0].Id;
            site_framework = installerClientsClient.Configuration.QualityEnvironment.IIS[0].Framework.ToString();
            site_pool1_type = installerClientsClient.Configuration.QualityEnvironment.IIS[0].PoolType.ToString();
            site_pool1_identity_type = installerClientsClient.Configuration.QualityEnvironment.IIS[0].PoolIdentityType.ToString();
            site_pool1_username = installerClientsClient.Configuration.QualityEnvironment.IIS[0].PoolUserName;
            site_pool1_password = installerClientsClient.Configuration.QualityEnvironment.IIS[0].PoolPassword;
            site_pool1 = installerClientsClient.Configuration.QualityEnvironment.IIS[0].ApplicationPool;
            site_architecture = installerClientsClient.Configuration.QualityEnvironment.IIS[0].Architecture.ToString();
          }
          if (actType == "Development")
          {
            InsertLog(product, PARENT_FUNCTION, "LOAD VAR DEVLOPMENT", "S");
            site_name = installerClientsClient.Configuration.DevelopmentEnvironment.IIS[0].Name;
            site_folder = installerClientsClient.Configuration.DevelopmentEnvironment.IIS[0].InstalationFolder;
            site_port = installerClientsClient.Configuration.DevelopmentEnvironment.IIS[0].Port;
            site_appid = installerClientsClient.Configuration.DevelopmentEnvironment.IIS[0].Id;
            site_framework = installerClientsClient.Configuration.DevelopmentEnvironment.IIS[0].Framework.ToString();
            site_pool1_type = installerClientsClient.Configuration.DevelopmentEnvironment.IIS[0].PoolType.ToString();
            site_pool1_identity_type = installerClientsClient.Configuration.DevelopmentEnvironment.IIS[0].PoolIdentityType.ToString();
            site_pool1_username = installerClientsClient.Configuration.DevelopmentEnvironment.IIS[0].PoolUserName;
            site_pool1_password = installerClientsClient.Configuration.DevelopmentEnvironment.IIS[0].PoolPassword;
            site_pool1 = installerClientsClient.Configuration.DevelopmentEnvironment.IIS[0].ApplicationPool;
            site_architecture = installerClientsClient.Configuration.DevelopmentEnvironment.IIS[0].Architecture.ToString();
          }

          try
          {
            // Compares case-insensitively and treats only x64 as 64-bit. Any other value,
            // including an empty string when no environment was chosen, selects x86. So an
            // architecture of X64 gives site_is_x86 false, and AnyCPU gives true.
            if (site_architecture.ToUpper() == "x86".ToUpper())
            {
              site_is_x86 = true;
            }
            else if (site_architecture.ToUpper() == "x64".ToUpper())
            {
              site_is_x86 = false;
            }
            else
            {
              site_is_x86 = true;
            }
          }
          catch
          {
            site_is_x86 = true;
          }

          InsertLog(product, PARENT_FUNCTION, "BEGIN STOP SITE " + site_name, "S");
          // The site is stopped before its files are overwritten. Its pool is read at this point
          // so that the pool used before this install can be recycled as well.
          if (VerifyWebSiteExists(site_name))
          {
            StopWebSite(site_name);
            site_pool1_old = GetPoolNameForSite(site_name);
          }
          InsertLog(product, PARENT_FUNCTION, "END STOP SITE " + site_name, "S");

          InsertLog(product, PARENT_FUNCTION, "BEGIN RECYCLE POOLS ", "S");

          // Both pools are recycled only when the site already exists. On a first install,
          // site_pool1_old stays empty and nothing is recycled.
          if (VerifyWebSiteExists(site_name))
          {
            InsertLog(product, PARENT_FUNCTION, "RECYCLE POOL " + site_pool1, "S");
            RecyclePool(site_pool1);
            InsertLog(product, PARENT_FUNCTION, "RECYCLE POOL " + site_pool1_old, "S");
            RecyclePool(site_pool1_old);
          }

          InsertLog(product, PARENT_FUNCTION, "END RECYCLE POOLS ", "S");

          InsertLog(product, PARENT_FUNCTION, "BEGIN COPY PREPARED FOLDER", "S");

          InsertLog(product, PARENT_FUNCTION, "COPY FOLDER " + preInstall.FullName + " TO " + production.FullName, "S");
          // RecursiveSetAtri runs on both trees before the copy, which then overwrites files in
          // place.
          RecursiveSetAtri(preInstall.FullName);
          RecursiveSetAtri(production.FullName);
          // FileSystem.CopyDirectory merges the preparation into the IIS folder with overwrite on.
          // Files in the IIS folder that are missing from the preparation are left where they are.
          FileSystem.CopyDirectory(preInstall.FullName, production.FullName, true);

          InsertLog(product, PARENT_FUNCTION, "END COPY PREPARED FOLDER", "S");

          InsertLog(product, PARENT_FUNCTION, "BEGIN VERIFY POOLS", "S");

          InsertLog(product, PARENT_FUNCTION, "BEGIN VERIFY MAIN POOL", "S");
          // The main pool is created or updated before any site or application points at it. That
          // way ChangePoolForWebSite below always names a pool that has been handled.
          if (VerifyPoolExists(site_pool1))
          {
            InsertLog(product, PARENT_FUNCTION, "POOL " + site_pool1 + " EXISTS! VERIFY PROPERTIES FOR POOL...", "S");

            // An existing pool gets its bitness, framework, pipeline type and identity set again
            // from DEPLOY.XML, so edits in the file take effect on a reinstall.
            ChangePool(site_pool1, site_is_x86, site_framework, site_pool1_type, site_pool1_identity_type, site_pool1_username, site_pool1_password);
          }
          else
          {
            InsertLog(product, PARENT_FUNCTION, "POOL " + site_pool1 + " DOESN'T EXISTS! CREATING POOL...", "S");

            CreateNewPool(site_pool1, site_is_x86, site_framework, site_pool1_type, site_pool1_identity_type,
                site_pool1_username, site_pool1_password);
          }
          InsertLog(product, PARENT_FUNCTION, "END VERIFY MAIN POOL", "S");

          InsertLog(product, PARENT_FUNCTION, "BEGIN VERIFY POOLS FOR VIRTUAL DIRS", "S");
          // Each application of the chosen environment gets its own pool created or updated.
          // site_is_x86 is reused here and set again for each application from its own
          // Architecture, using the same x64-only rule as the main site.
          if (actType == "Production")
          {
            foreach (var virtDir in installerClientsClient.Configuration.ProductionEnvironment.IIS[0].Application)
            {
              try
              {
                if (virtDir.Architecture.ToString().ToUpper() == "x86".ToUpper())
                {
                  site_is_x86 = true;
                }
                else if (virtDir.Architecture.ToString().ToUpper() == "x64".ToUpper())
                {
                  site_is_x86 = false;
                }
                else
                {
                  site_is_x86 = true;
                }
              }
              catch
              {
                site_is_x86 = true;
              }

              if (VerifyPoolExists(virtDir.ApplicationPool))
              {
                InsertLog(product, PARENT_FUNCTION, "POOL " + virtDir.ApplicationPool + " FOR VIRTUAL DIR " + virtDir.Name + " EXISTS! VERIFY PROPERTIES FOR POOL...", "S");

                ChangePool(virtDir.ApplicationPool, site_is_x86, virtDir.Framework.ToString(), virtDir.PoolType.ToString(),
                    virtDir.PoolIdentityType.ToString(), virtDir.PoolUserName, virtDir.PoolPassword);
              }
              else
              {
                InsertLog(product, PARENT_FUNCTION, "POOL " + virtDir.ApplicationPool + " FOR VIRTUAL DIR " + virtDir.Name + " DOESN'T EXISTS! CREATING POOL...", "S");

                CreateNewPool(virtDir.ApplicationPool, site_is_x86, virtDir.Framework.ToString(), virtDir.PoolType.ToString(),
                    virtDir.PoolIdentityType.ToString(), virtDir.PoolUserName, virtDir.PoolPassword);
              }
            }
          }
          if (actType == "Quality")
          {
            foreach (var virtDir in installerClientsClient.Configuration.QualityEnvironment.IIS[0].Application)
            {
              try
              {
                if (virtDir.Architecture.ToString().ToUpper() == "x86".ToUpper())
                {
                  site_is_x86 = true;
                }
                else if (virtDir.Architecture.ToString().ToUpper() == "x64".ToUpper())
                {
                  site_is_x86 = false;
                }
                else
                {
                  site_is_x86 = true;
                }
              }
              catch
              {
                site_is_x86 = true;
              }
              if (VerifyPoolExists(virtDir.ApplicationPool))
              {
                InsertLog(product, PARENT_FUNCTION, "POOL " + virtDir.ApplicationPool + " FOR VIRTUAL DIR " + virtDir.Name + " EXISTS! VERIFY PROPERTIES FOR POOL...", "S");

                ChangePool(virtDir.ApplicationPool, site_is_x86, virtDir.Framework.ToString(), virtDir.PoolType.ToString(),
                    virtDir.PoolIdentityType.ToString(), virtDir.PoolUserName, virtDir.PoolPassword);
              }
              else
              {
                InsertLog(product, PARENT_FUNCTION, "POOL " + virtDir.ApplicationPool + " FOR VIRTUAL DIR " + virtDir.Name + " DOESN'T EXISTS! CREATING POOL...", "S");

                CreateNewPool(virtDir.ApplicationPool, site_is_x86, virtDir.Framework.ToString(), virtDir.PoolType.ToString(),
                    virtDir.PoolIdentityType.ToString(), virtDir.PoolUserName, virtDir.PoolPassword);
              }
            }
          }
          if (actType == "Development")
          {
            foreach (var virtDir in installerClientsClient.Configuration.DevelopmentEnvironment.IIS[0].Application)
            {
              try
              {
                if (virtDir.Architecture.ToString().ToUpper() == "x86".ToUpper())
                {
                  site_is_x86 = true;
                }
                else if (virtDir.Architecture.ToString().ToUpper() == "x64".ToUpper())
                {
                  site_is_x86 = false;
                }
                else
                {
                  site_is_x86 = true;
                }
              }
              catch
              {
                site_is_x86 = true;
              }
              if (VerifyPoolExists(virtDir.ApplicationPool))
              {
                InsertLog(product, PARENT_FUNCTION, "POOL " + virtDir.ApplicationPool + " FOR VIRTUAL DIR " + virtDir.Name + " EXISTS! VERIFY PROPERTIES FOR POOL...", "S");

                ChangePool(virtDir.ApplicationPool, site_is_x86, virtDir.Framework.ToString(), virtDir.PoolType.ToString(),
                    virtDir.PoolIdentityType.ToString(), virtDir.PoolUserName, virtDir.PoolPassword);
              }
              else
              {
                InsertLog(product, PARENT_FUNCTION, "POOL " + virtDir.ApplicationPool + " FOR VIRTUAL DIR " + virtDir.Name + " DOESN'T EXISTS! CREATING POOL...", "S");

                CreateNewPool(virtDir.ApplicationPool, site_is_x86, virtDir.Framework.ToString(), virtDir.PoolType.ToString(),
                    virtDir.PoolIdentityType.ToString(), virtDir.PoolUserName, virtDir.PoolPassword);
              }
            }
          }

          InsertLog(product, PARENT_FUNCTION, "END VERIFY POOLS FOR VIRTUAL DIRs", "S");

          InsertLog(product, PARENT_FUNCTION, "END VERIFY POOLS", "S");

          InsertLog(product, PARENT_FUNCTION, "BEGIN VERIFY SITES", "S");

          InsertLog(product, PARENT_FUNCTION, "BEGIN VERIFY MAIN SITE", "S");

          // SITES
          if (VerifyWebSiteExists(site_name))
          {
            InsertLog(product, PARENT_FUNCTION, "SITE " + site_name + " EXIXTS!! VERIFY SITE...", "S");
            // An existing site is changed only when its install folder differs from DEPLOY.XML. In
            // that case ChangeSiteInstallFolder and ChangeSiteId both run. A site whose folder
            // already matches keeps its current id and bindings.
            if (!VerifyWebSiteInstallFolderForSiteExists(site_name, site_folder))
            {
              ChangeSiteInstallFolder(site_name, site_folder);
              ChangeSiteId(product, site_name, site_port);
            }
          }
          else
          {
            InsertLog(product, PARENT_FUNCTION, "SITE " + site_name + " DOESN'T EXIXTS!! CREATING SITE...", "S");
            // A new site gets an http binding on the configured port and then has its id set
            // through ChangeSiteId.
            CreateNewWebSite(site_name, "http", site_port, site_folder);
            ChangeSiteId(product, site_name, site_port);
          }
          InsertLog(product, PARENT_FUNCTION, "VERIFY POOL " + site_pool1 + " FOR SITE " + site_name, "S");
          // The pool assignment is applied on every run, whether the site is new or already
          // existed.
          ChangePoolForWebSite(site_name, site_pool1);
          InsertLog(product, PARENT_FUNCTION, "END VERIFY MAIN SITE", "S");

          // Each application is set up by ProcessVirtualDir with the main site folder and name,
          // then linked to the pool created earlier. The path handed to ChangePoolForVirtualDir is
          // the application's InstalationFolder.
          if (actType == "Production")
          {
            foreach (var virtDir in installerClientsClient.Configuration.ProductionEnvironment.IIS[0].Application)
            {
              ProcessVirtualDir(product, site_folder, site_name, virtDir);
              ChangePoolForVirtualDir(site_name, virtDir.InstalationFolder, virtDir.ApplicationPool.ToString());
            }
          }
          if (actType == "Quality")
          {
            foreach (var virtDir in installerClientsClient.Configuration.QualityEnvironment.IIS[0].Application)
            {
              ProcessVirtualDir(product, site_folder, site_name, virtDir);
              ChangePoolForVirtualDir(site_name, virtDir.InstalationFolder, virtDir.ApplicationPool.ToString());
            }
          }
          if (actType == "Development")
          {
            foreach (var virtDir in installerClientsClient.Configuration.DevelopmentEnvironment.IIS[0].Application)
            {
              ProcessVirtualDir(product, site_folder, site_name, virtDir);
              ChangePoolForVirtualDir(site_name, virtDir.InstalationFolder, virtDir.ApplicationPool.ToString());
            }
          }

          InsertLog(product, PARENT_FUNCTION, "END VERIFY SITES", "S");

          // INSTALL - TASKS
          InsertLog(product, PARENT_FUNCTION, "BEGIN RUN TASKS", "S");
          // Tasks and MIME types are applied while the site is still stopped, after its structure
          // is complete.
          RunTaskForProduct(product);
          InsertLog(product, PARENT_FUNCTION, "END RUN TASKS", "S");

          // INSTALL - MIME_TYPES
          InsertLog(product, PARENT_FUNCTION, "BEGIN CONFIG MIMETYPES FOR SITE " + site_name, "S");
          ConfigureMimeTypesForProduct(product, site_name);
          InsertLog(product, PARENT_FUNCTION, "END CONFIG MIMETYPES FOR SITE " + site_name, "S");

          // START PRODUCT SITE
          InsertLog(product, PARENT_FUNCTION, "BEGIN START SITE " + site_name, "S");
          // The site is started only if it exists by now; a failed creation leaves this step as a
          // no-op.
          if (VerifyWebSiteExists(site_name))
          {
            StartWebSite(site_name);
          }
          InsertLog(product, PARENT_FUNCTION, "END START SITE " + site_name, "S");

          // The preparation is deleted only when CH_CLEAN_PREPARATION_AFTI is checked and only
          // after the site is running again. If it is kept, the next run can offer it for reuse.
          if (CH_CLEAN_PREPARATION_AFTI.Checked) preInstall.Delete(true);

          // UPDATE BASE CONFIGS
          try
          {
            // Copies 000_ToInstall\000_BaseConfigs over the product's 000_BaseConfigs when both
            // folders exist. A DEPLOY.XML in that source therefore becomes the one the next run
            // reads. Errors here are logged with "E" and do not fail the install.
            InsertLog(product, PARENT_FUNCTION, "BEGIN UPDATE MAIN FOLDER BASE CONFIGS", "S");
            // SOURCE
            DirectoryInfo sourceDir = new DirectoryInfo(TB_INSTALL_FOLDER.Text + "\\" + product + "\\000_ToInstall" + "\\" + "000_BaseConfigs");
            // TARGET
            DirectoryInfo targetDir = new DirectoryInfo(TB_INSTALL_FOLDER.Text + "\\" + product + "\\" + "000_BaseConfigs");
            if (sourceDir.Exists && targetDir.Exists)
            {
              InsertLog(product, PARENT_FUNCTION, "BEGIN COPY FOLDER " + sourceDir.FullName + " TO " + targetDir.FullName, "S");
              FileSystem.CopyDirectory(sourceDir.FullName, targetDir.FullName, true);
              InsertLog(product, PARENT_FUNCTION, "END COPY FOLDER " + sourceDir.FullName + " TO " + targetDir.FullName, "S");
            }
            InsertLog(product, PARENT_FUNCTION, "END UPDATE MAIN FOLDER BASE CONFIGS", "S");
          }
          catch (Exception ex)
          {
            InsertLog(product, PARENT_FUNCTION, "ERROR ON UPDATE MAIN FOLDER BASE CONFIGS: " + ex.Message, "E");
          }

          SplashScreen.SplashScreen.CloseForm();
          // Silent multi-product mode skips the completion dialog so that several products can run
          // without stopping.
          if (!CH_SILENT_MODE_MULTI_PRODUCT.Checked) MessageBox.Show("Installation completed for product " + product + "!!", "Completed!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
          InsertLog(product, PARENT_FUNCTION, "**************** END ****************", "S");
        }
      }
      catch (Exception ex)
      {
        // Any exception ends the run here. The error is logged to both InsertLog and the event
        // log, and no dialog is shown. Whatever was already stopped, copied or changed stays as it
        // is, so a failure after the site stop can leave it stopped.
        SplashScreen.SplashScreen.CloseForm();
        InsertLog(product, "ERROR", ex.Message, "E");
        // StackFrame(0, true) reports the line within this method; it gives 0 when no debug
        // symbols are available.
        LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ProductInstall.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
      }
    }

    /// <summary>
    /// Stops the named site through a fresh ServerManager and writes the outcome to the event log.
    /// It returns true whenever no exception occurs, including when the site is not found or does
    /// not reach Stopped, and false only on an exception. ProductInstall ignores the result.
    /// </summary>
    private bool StopWebSite(string site_name)
    {
      try
      {
        ServerManager iisManager = new ServerManager();

        // The name match is exact and case-sensitive; the first site with that name is used.
        Site site = iisManager.Sites.FirstOrDefault(s => s.Name == site_name);
        if (site != null)
        {
          site.Stop();
          // The state is read once, straight after Stop, and is only logged: a site that is still
          // stopping is reported as not stopped, and the method still returns true.
          if (site.State == ObjectState.Stopped)
          {
            LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.StopWebSite.002 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + "Website " + site_name + " stoped!", EventLogEntryType.Warning, "DBG");
          }
          else
          {
            LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.StopWebSite.003 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + "Could not stop website " + site_name + " !", EventLogEntryType.Warning, "ERR");
          }
        }
        else
        {
          LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.StopWebSite.004 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + "Could not find website " + site_name + " !", EventLogEntryType.Warning, "ERR");
        }
        iisManager.Dispose();
        return true;
      }
      catch (Exception ex)
      {
        LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.StopWebSite.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
        return false;
      }
    }
    #endregion
  }
}
