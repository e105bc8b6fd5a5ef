using SyraZo.SplashScreen;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics.Eventing.Reader;
using Ionic.Zip;
using System.Security.Cryptography;
using System.Security.AccessControl;
using Microsoft.Web.Administration;
using Infragistics.Win.UltraWinToolTip;
using System.Security.Principal;
using System.Net.NetworkInformation;

namespace SyraZo.Tools.ConfigDeployIIS
{
    public partial class Form_Install_IIS_V3 : Form
    {

        /// <summary>
        /// Sends one replace function to the helper that produces its replacement text. None yields
        /// an empty string, and any enum value without a case throws, so a new enum member needs a
        /// case here. Only GetGlobalVar uses globalVars and only GetDerivedVariableValue uses
        /// installer_folder; replaceWith is the key or text each helper interprets.
        /// </summary>
        private string ReplaceFunction(InstallerDeploymentDescriptorTaskFileReplacerReplaceConfigurationReplaceArgsReplaceFunction replaceFunction, EnvironmentType environment, string replaceWith, InstallerGlobalVars globalVars, string installer_folder)
        {

            switch (replaceFunction)
            {
                case InstallerDeploymentDescriptorTaskFileReplacerReplaceConfigurationReplaceArgsReplaceFunction.None:
                    return string.Empty;
                case InstallerDeploymentDescriptorTaskFileReplacerReplaceConfigurationReplaceArgsReplaceFunction.GetSessionStateSection:
                    return GetSessionStateSection(environment);
                case InstallerDeploymentDescriptorTaskFileReplacerReplaceConfigurationReplaceArgsReplaceFunction.ReplaceKeyWithVariables:
                    return ReplaceKeyWithVariables(environment, replaceWith);
                case InstallerDeploymentDescriptorTaskFileReplacerReplaceConfigurationReplaceArgsReplaceFunction.GetDerivedVariableValue:
                    return GetDerivedVariableValue(environment, replaceWith, installer_folder);
                case InstallerDeploymentDescriptorTaskFileReplacerReplaceConfigurationReplaceArgsReplaceFunction.GetGlobalVar:
                    return GetGlobalVar(environment, replaceWith, globalVars);

                default:
                    // The message carries the enum value's name, so an unmapped member can be
                    // identified from the exception text.
                    throw new Exception("Invalid Function " + replaceFunction.ToString());
            }

        }
        /// <summary>
        /// Returns the first credential whose Company contains company as a case-sensitive
        /// substring, so list order decides when several match: with Companies "SessionStateOld"
        /// then "SessionState", a search for "SessionState" returns the first one. An empty list or
        /// no match returns null.
        /// </summary>
        private CredencialType GetSessionStateDataBase(List<CredencialType> credencials, string company)
        {

            foreach (CredencialType item in credencials)
            {
                if (item.Company.Contains(company))
                {
                    return item;
                }

            }

            return null;

        }
        /// <summary>
        /// Maps a fixed set of keys to generated values by exact, case-sensitive comparison.
        /// Because res starts as replaceWith, an unknown key comes back unchanged. A
        /// connection-string key whose database type is neither Oracle nor SQLServer also returns
        /// the key text, because neither branch assigns res.
        /// </summary>
        private string GetDerivedVariableValue(EnvironmentType environment, string replaceWith, string installer_folder)
        {
            string res = replaceWith;

            // Putting the literal first makes a null replaceWith compare as false instead of
            // throwing; null then flows through every test and is returned as null.
            if (("INFARMEDPROVIDERTYPE").Equals(replaceWith))
            {
                // Every database type other than Oracle gets the SQL Server provider fragment
                // here, while the connection-string keys below handle only the two named types.
                if (environment.Database.Type == EnvironmentTypeDatabaseType.Oracle)
                {
                    res = @"<DalName>ORACLE</DalName><DalTypeName>Syrazo.Infarmed.Dal.Oracle, Syrazo.Infarmed.Dal.Oracle</DalTypeName>";
                }
                else
                {
                    res = @"<DalName>SQLSERVER</DalName><DalTypeName>Syrazo.Infarmed.Dal.SqlServer, Syrazo.Infarmed.Dal.SqlServer</DalTypeName>";
                }
            }
            else if (("INFARMEDCONNECTIONSTRING").Equals(replaceWith))
            {
                // Uses the first credential whose Company contains "Infarmed".
                CredencialType credential = GetSessionStateDataBase(environment.Database.Credencial, "Infarmed");

                if (environment.Database.Type == EnvironmentTypeDatabaseType.Oracle)
                {
                    // The Oracle form carries only server, user and password; the credential's
                    // Catalog is not used.
                    res = @"data source=" + credential.Server + ";user id=" + credential.User + ";password=" + credential.Password;
                }
                else if (environment.Database.Type == EnvironmentTypeDatabaseType.SQLServer)
                {
                    res = "Data Source=" + credential.Server + ";Initial Catalog=" + credential.Catalog + ";User ID=" + credential.User + ";Password=" + credential.Password + ";MultipleActiveResultSets=True";
                }
            }
            else if (("PEM_DATAENTITIES_FULLPATH_CONNECTIONSTRING").Equals(replaceWith))
            {

                // The builder collects the Entity Framework metadata part: three model file paths
                // joined by '|', each rooted at fullPath.
                StringBuilder str = new StringBuilder();
                CredencialType credential = GetSessionStateDataBase(environment.Database.Credencial, "PEMDataEntities");
                // Resolves the synchronizer folder against the installer folder. For example,
                // installer_folder "C:\Inst" and folder "..\Pem" combine to "C:\Inst\..\Pem",
                // which GetFullPath normalises to "C:\Pem". A rooted folder value replaces
                // installer_folder entirely.
                string fullPath = Path.GetFullPath(Path.Combine(installer_folder, environment.PemSynchronizerInstalationFolder));

                if (environment.Database.Type == EnvironmentTypeDatabaseType.Oracle)
                {
                    str.Append(@"<add name=""PEMDataEntities"" connectionString=""metadata=");
                    str.Append(fullPath);
                    str.Append(@"\PEMDataModel.csdl|");
                    str.Append(fullPath);
                    str.Append(@"\PEMDataModel.ssdl|");
                    str.Append(fullPath);
                    str.Append(@"\PEMDataModel.msl");
                    // The quotes around the data source are written as &quot; because this text
                    // sits inside the double-quoted connectionString attribute, where a literal
                    // quote would end the attribute early. The trailing newline keeps the next
                    // config line on its own line.
                    res = str.ToString() + @";provider=Oracle.DataAccess.Client;provider connection string='data source=&quot;" + credential.Server + @"&quot;;password=" + credential.Password + @";persist security info=True;user id=" + credential.User + "'\" providerName=\"System.Data.EntityClient\" />" +
                        "\n";
                }
                else if (environment.Database.Type == EnvironmentTypeDatabaseType.SQLServer)
                {

                    // The SQL Server branch points at the _sqlserver model files in the same
                    // folder and takes its inner connection string from PEMGetConnectionString.
                    str.Append(@"<add name=""PEMDataEntities"" connectionString=""metadata=");
                    str.Append(fullPath);
                    str.Append(@"\PEMDataModel_sqlserver.csdl|");
                    str.Append(fullPath);
                    str.Append(@"\PEMDataModel_sqlserver.ssdl|");
                    str.Append(fullPath);
                    str.Append(@"\PEMDataModel_sqlserver.msl");
                    // The inner provider connection string is wrapped in &quot; for the same
                    // reason, since it is nested inside the XML attribute value.
                    res = str.ToString() + @";provider=System.Data.SqlClient;provider connection string=&quot;" + PEMGetConnectionString(GetDatabaseType(environment.Database.Type), credential.Server, credential.User, credential.Password, credential.Catalog) + @";App=EntityFramework&quot;"" providerName=""System.Data.EntityClient"" />";
                }
            }
            else if (("PEMSYNCHRONIZERSERVICENAME").Equals(replaceWith))
            {
                // The environment's service name is returned as stored, with no formatting.
                res = environment.PemSynchronizerServiceName;
            }
            else if (("SEARCH_PROVIDER_CONNECTIONSTRING").Equals(replaceWith))
            {
                // The four SEARCH_PROVIDER keys share the first credential whose Company contains
                // "SEARCH_PROVIDER". This key builds the connection string with
                // PEMGetConnectionString after GetDatabaseType converts the environment's type,
                // and that call throws for anything other than Oracle or SQLServer.
                CredencialType credential = GetSessionStateDataBase(environment.Database.Credencial, "SEARCH_PROVIDER");
                res = PEMGetConnectionString(GetDatabaseType(environment.Database.Type), credential.Server, credential.User, credential.Password, credential.Catalog);
            }
            else if (("SEARCH_PROVIDER_DB_USER").Equals(replaceWith))
            {
                CredencialType credential = GetSessionStateDataBase(environment.Database.Credencial, "SEARCH_PROVIDER");
                res = credential.User;
            }
            else if (("SEARCH_PROVIDER_DB_PASSWORD").Equals(replaceWith))
            {
                CredencialType credential = GetSessionStateDataBase(environment.Database.Credencial, "SEARCH_PROVIDER");
                res = credential.Password;
            }
            else if (("SEARCH_PROVIDER_DB_TYPE").Equals(replaceWith))
            {
                // Uses the same fallback as INFARMEDPROVIDERTYPE: every non-Oracle type reports
                // "SqlServer".
                if (environment.Database.Type == EnvironmentTypeDatabaseType.Oracle)
                {
                    res = "Oracle";
                }
                else
                {
                    res = "SqlServer";
                }
            }

            return res;
        }
        /// <summary>
        /// Builds the ASP.NET sessionState element for the environment. It returns an empty string
        /// when no credential's Company contains "SessionState" or when the type is neither Oracle
        /// nor SQLServer. The timeout of 2880 minutes is 48 hours.
        /// </summary>
        private string GetSessionStateSection(EnvironmentType environment)
        {
            string section = string.Empty;
            CredencialType sessionStateCredential = GetSessionStateDataBase(environment.Database.Credencial, "SessionState");

            if (environment.Database.Type.Equals(EnvironmentTypeDatabaseType.Oracle))
            {
                // The Oracle element names a connection string "SessionState" instead of embedding
                // credentials, so the credential here only decides whether the section is written.
                // That named connection string must be defined elsewhere in the target
                // configuration.
                if (sessionStateCredential != null)
                {
                    section = "<sessionState mode=\"Custom\" customProvider=\"MyOracleSessionStateStore\" timeout=\"2880\" cookieless=\"false\">";
                    section += @"<providers>";
                    section += @"<add name=""MyOracleSessionStateStore""";
                    section += @" type=""Oracle.Web.SessionState.OracleSessionStateStore, Oracle.Web, Version=2.111.6.20, Culture=neutral, PublicKeyToken=89b483f429c47342""";
                    section += @" connectionStringName=""SessionState"" />";
                    section += @"</providers>";
                    section += @"</sessionState>";
                }
            }
            else if (environment.Database.Type == EnvironmentTypeDatabaseType.SQLServer)
            {
                // The SQL Server element embeds the credential directly.
                // allowCustomSqlDatabase="true" is what lets the initial catalog in
                // sqlConnectionString select the session database.
                if (sessionStateCredential != null)
                {
                    section = "<sessionState";
                    section += " mode=\"SQLServer\"";
                    section += " allowCustomSqlDatabase=\"true\"";
                    section += " sqlConnectionString=\"data source=" + sessionStateCredential.Server + @";initial catalog=" + sessionStateCredential.Catalog + @";persist security info=True;user id=" + sessionStateCredential.User + @";password=" + sessionStateCredential.Password + @";MultipleActiveResultSets=True""";
                    section += " cookieless=\"false\" timeout=\"2880\"/>";
                }
            }

            return section;
        }
        /// <summary>
        /// Oracle gets server/uid/pwd keywords and ignores catalog; SQL Server gets the full form;
        /// any other type throws. Example: SQLServer, "db1", "u", "p", "PEM" gives "Data
        /// Source=db1;Initial Catalog=PEM;User ID=u;Password=p;MultipleActiveResultSets=True".
        /// Values are concatenated as given.
        /// </summary>
        public static string PEMGetConnectionString(DatabaseType type, string server, string user, string password, string catalog)
        {
            string result = "";
            if (type == DatabaseType.Oracle)
            {
                result = "server=" + server + ";uid=" + user + ";pwd=" + password;
            }
            else
            {
                if (type != DatabaseType.SQLServer)
                {
                    throw new Exception("Invalid Database");
                }
                result = "Data Source=" + server + ";Initial Catalog=" + catalog + ";User ID=" + user + ";Password=" + password + ";MultipleActiveResultSets=True";
            }
            return result;
        }
        /// <summary>
        /// Reads up to the first four bytes and matches them against byte-order marks in a fixed
        /// order. A file with no recognised mark, including UTF-8 without a BOM, is reported as
        /// ASCII. A missing file makes the FileStream constructor throw to the caller, because this
        /// method has no try block.
        /// </summary>
        public static Encoding GetEncoding(string filename)
        {
            // Read the BOM
            var bom = new byte[4];

            // The file is opened read-only and closed by the using block before analysis. For a
            // file shorter than four bytes, Read fills fewer slots and the rest stay zero from the
            // array's initialisation.
            using (var file = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                file.Read(bom, 0, 4);
            }

            // Analyze the BOM
            if (bom[0] == 0x2b && bom[1] == 0x2f && bom[2] == 0x76) return Encoding.UTF7;
            if (bom[0] == 0xef && bom[1] == 0xbb && bom[2] == 0xbf) return Encoding.UTF8;
            if (bom[0] == 0xff && bom[1] == 0xfe) return Encoding.Unicode; //UTF-16LE
            if (bom[0] == 0xfe && bom[1] == 0xff) return Encoding.BigEndianUnicode; //UTF-16BE
            // The UTF32Encoding arguments select big-endian byte order and emission of a
            // byte-order mark.
            if (bom[0] == 0 && bom[1] == 0 && bom[2] == 0xfe && bom[3] == 0xff) return new UTF32Encoding(true, true); //UTF-32BE
            // ASCII is the fallback for anything unmatched, including an empty file, which leaves
            // all four bytes zero.
            return Encoding.ASCII;
        }
        /// <summary>
        /// For each subfolder of LOGS, gathers non-zip files whose creation or last-write time is
        /// at least 24 hours old and zips them. The archive is saved in that subfolder, and a
        /// second pass then deletes files by the same test. Files directly in LOGS are not touched.
        /// Because either timestamp qualifies a file, one created two days ago but written a minute
        /// ago is still archived and removed.
        /// </summary>
        private void ZipOldLogs()
        {
            try
            {

                // The folder is resolved from the executing assembly's directory. A missing LOGS
                // folder makes GetDirectories throw, and the catch below logs it.
                DirectoryInfo folder = new DirectoryInfo(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\LOGS");

                foreach (DirectoryInfo subFolder in folder.GetDirectories())
                {
                    ZipFile file = new ZipFile();
                    // Builds a timestamp of the form yyyy_MM_dd_HHmmss with each part zero-padded;
                    // hour 9, minute 5 and second 3 give "090503" as the time part.
                    String dataTime = DateTime.Now.Year.ToString().PadLeft(4, '0') + "_" + DateTime.Now.Month.ToString().PadLeft(2, '0') + "_" + DateTime.Now.Day.ToString().PadLeft(2, '0') + "_" + DateTime.Now.Hour.ToString().PadLeft(2, '0') + DateTime.Now.Minute.ToString().PadLeft(2, '0') + DateTime.Now.Second.ToString().PadLeft(2, '0');
                    // canSave stays false when nothing qualifies, so no empty archive is written
                    // for a subfolder.
                    bool canSave = false;
                    foreach (FileInfo fileLog in subFolder.GetFiles())
                    {
                        // Existing zips are skipped, so earlier archives are neither re-archived
                        // nor deleted.
                        if (fileLog.Extension != ".zip")
                        {
                            DateTime creationTime = File.GetCreationTime(fileLog.FullName);
                            DateTime lastWriteTime = File.GetLastWriteTime(fileLog.FullName);
                            if (creationTime <= DateTime.Now.AddHours(-24) || lastWriteTime <= DateTime.Now.AddHours(-24))
                            {
                                // The second argument places each entry under a folder inside the
                                // archive named after the subfolder.
                                file.AddFile(fileLog.FullName, subFolder.Name);
                                canSave = true;
                            }
                        }
                    }

                    if (canSave)
                    {
                        // A threshold of -1 turns off DotNetZip's parallel deflate for every
                        // entry.
                        file.ParallelDeflateThreshold = -1;
                        // The archive is saved inside the same subfolder as
                        // <name>_<timestamp>.zip, and its .zip extension keeps later runs from
                        // packing it again.
                        file.Save(subFolder.FullName + "\\" + subFolder.Name + "_" + dataTime + ".zip");
                    }

                    // Deletion runs only after Save returns, so a failed save jumps to the catch
                    // and leaves the original logs in place.
                    foreach (FileInfo fileLog in subFolder.GetFiles())
                    {
                        if (fileLog.Extension != ".zip")
                        {
                            DateTime creationTime = File.GetCreationTime(fileLog.FullName);
                            DateTime lastWriteTime = File.GetLastWriteTime(fileLog.FullName);
                            if (creationTime <= DateTime.Now.AddHours(-24) || lastWriteTime <= DateTime.Now.AddHours(-24))
                            {
                                fileLog.Delete();
                            }
                        }
                    }
                }
            }
            catch (Exception error)
            {
                // The warning joins a fixed identifier, the position reported by a StackFrame for
                // this method, and the exception message.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ZipOldLogs.001" + " (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + error.Message, EventLogEntryType.Warning, "ERR");
            }
        }
        /// <summary>
        /// Runs two age-based deletions: zips in the LOGS subfolders older than
        /// CLEAN_ZIP_LOGS_IN_DAYS, then .zip files in 000_BACKUPS folders under
        /// INSTALL_FOLDER\TO_INSTALL_FOLDER older than CLEAN_ZIP_BACKUPS_IN_DAYS. As in ZipOldLogs,
        /// either the creation or the last-write time can qualify a file.
        /// </summary>
        private void CleanOldZip()
        {
            try
            {

                DirectoryInfo folder = new DirectoryInfo(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\LOGS");

                // Example: 30 puts the cutoff at 30 days before now, so a zip last written 31 days
                // ago is deleted. A value of 0 puts the cutoff at the current moment, so every zip
                // qualifies. Non-numeric text throws here, and the catch logs it before anything
                // is deleted.
                int numberOfDays = Convert.ToInt32(GetConfigValue("CLEAN_ZIP_LOGS_IN_DAYS"));
                foreach (DirectoryInfo subFolder in folder.GetDirectories())
                {
                    foreach (FileInfo fileLog in subFolder.GetFiles("*zip"))
                    {
                        DateTime creationTime = File.GetCreationTime(fileLog.FullName);
                        DateTime lastWriteTime = File.GetLastWriteTime(fileLog.FullName);
                        if (creationTime <= DateTime.Now.AddDays(numberOfDays * -1) || lastWriteTime <= DateTime.Now.AddDays(numberOfDays * -1))
                        {
                            fileLog.Delete();
                        }
                    }
                }

                //cleanBackUps
                DirectoryInfo folder2 = new DirectoryInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER"));


                // A bad backup day count throws only after the log zips have already been cleaned,
                // because the value is read at this point.
                numberOfDays = Convert.ToInt32(GetConfigValue("CLEAN_ZIP_BACKUPS_IN_DAYS"));
                foreach (DirectoryInfo subFolder in folder2.GetDirectories())
                {
                    // Only direct children of each folder under the install path are checked. A
                    // pattern without wildcards matches the exact name 000_BACKUPS.
                    foreach (DirectoryInfo subFolder2 in subFolder.GetDirectories("000_BACKUPS"))
                    {
                        foreach (FileInfo fileLog in subFolder2.GetFiles("*.zip"))
                        {
                            DateTime creationTime = File.GetCreationTime(fileLog.FullName);
                            DateTime lastWriteTime = File.GetLastWriteTime(fileLog.FullName);
                            if (creationTime <= DateTime.Now.AddDays(numberOfDays * -1) || lastWriteTime <= DateTime.Now.AddDays(numberOfDays * -1))
                            {
                                fileLog.Delete();
                            }
                        }
                    }


                }

            }
            catch (Exception error)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.CleanOldZip.001" + " (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + error.Message, EventLogEntryType.Warning, "ERR");
            }
        }
        /// <summary>
        /// Lays out the top panel's controls with fixed pixel offsets from PN_INSTALL_TOP's width.
        /// The radio buttons sit 300, 190 and 100 px from the right edge, and each group box gets
        /// half the width minus 105. For a 1200 px panel, TB_INSTALL_FOLDER becomes 490, each group
        /// box 495 and the text boxes inside them 375.
        /// </summary>
        private void Form_Install_IIS_V3_Resize(object sender, EventArgs e)
        {
            try
            {
                TB_INSTALL_FOLDER.Width = PN_INSTALL_TOP.Width - 710;
                RB_PRODUTION.Left = PN_INSTALL_TOP.Width - 300;
                RB_UPGRADE.Left = PN_INSTALL_TOP.Width - 190;
                RB_DEV.Left = PN_INSTALL_TOP.Width - 100;

                GB_FILL_TOP_SITE_INFO.Width = PN_INSTALL_TOP.Width / 2 - 105;
                GB_FILL_TOP_POOL_INFO.Width = PN_INSTALL_TOP.Width / 2 - 105;
                // These widths are derived from the group box widths, so the group boxes must be
                // resized first.
                UT_SITE_NAME.Width = GB_FILL_TOP_SITE_INFO.Width - 120;
                UT_INSTALL_FOLDER.Width = GB_FILL_TOP_SITE_INFO.Width - 120;
                UT_POOL_NAME.Width = GB_FILL_TOP_POOL_INFO.Width - 120;
            }
            catch (Exception error)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.Form_Install_IIS_V2_Resize.001" + " (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + error.Message, EventLogEntryType.Warning, "ERR");
            }
        }
        /// <summary>
        /// Acts only on clicks in the Product column. It shows a splash screen and then runs three
        /// steps in order: clear product-dependent state, download the selected product's
        /// deployment, and load its deploy info.
        /// </summary>
        private void UG_PRODUCTS_ClickCell(object sender, ClickCellEventArgs e)
        {
            try
            {
                if (e.Cell.Column.Key == "Product")
                {
                    SyraZo.SplashScreen.SplashScreen.ShowSplashScreen(User_LOGIN);

                    CleanFromProductChange();
                    DownloadDeployForProduct(UG_PRODUCTS.ActiveRow.Cells["Product"].Value.ToString());
                    LoadDeployInfo(UG_PRODUCTS.ActiveRow.Cells["Product"].Value.ToString());

                    SyraZo.SplashScreen.SplashScreen.CloseForm();
                }
            }
            catch (Exception error)
            {
                // Closing the splash in the catch keeps it from staying on screen when any of the
                // three steps throws.
                SyraZo.SplashScreen.SplashScreen.CloseForm();
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.UG_PRODUCTS_ClickCell.001" + " (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + error.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Loads the selected client's configurations and clears the form. It then maps the checked
        /// radio button to an environment key and reloads the IIS, web site, database and
        /// dictionary data for that client and environment. With no radio button checked, the key
        /// is an empty string. This handler has no try block, so exceptions reach the caller of the
        /// event.
        /// </summary>
        private void UC_CLIENTS_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadConfigurations(UC_CLIENTS.Text);
            CleanFrom();
            string conf = "";
            if (this.RB_PRODUTION.Checked)
            {
                conf = "ProductionEnvironment";
            }
            else if (this.RB_UPGRADE.Checked)
            {
                conf = "QualityEnvironment";
            }
            else if (this.RB_DEV.Checked)
            {
                conf = "DevelopmentEnvironment";
            }
            LoadIISData(UC_CLIENTS.Text, conf);
            LoadWebSitesData(UC_CLIENTS.Text, conf);
            LoadDataBasesData(UC_CLIENTS.Text, conf);
            LoadDictionaryData(UC_CLIENTS.Text, conf);

            // The web sites band's columns are auto-resized after the reload, so they fit the new
            // rows.
            UG_WEB_SITES.DisplayLayout.Bands["WebSitesBand"].PerformAutoResizeColumns(false, PerformAutoSizeType.None);


        }

        /// <summary>
        /// Repeats the client handler's reload sequence without calling LoadConfigurations. The
        /// loaders are still keyed by UC_CLIENTS.Text plus the environment chosen by the radio
        /// buttons.
        /// </summary>
        private void UC_CONFIGURATION_SelectedIndexChanged(object sender, EventArgs e)
        {
            CleanFrom();
            string conf = "";
            if (this.RB_PRODUTION.Checked)
            {
                conf = "ProductionEnvironment";
            }
            else if (this.RB_DEV.Checked)
            {
                conf = "DevelopmentEnvironment";
            }
            else if (this.RB_UPGRADE.Checked)
            {
                conf = "QualityEnvironment";
            }
            LoadIISData(UC_CLIENTS.Text, conf);
            LoadWebSitesData(UC_CLIENTS.Text, conf);
            LoadDataBasesData(UC_CLIENTS.Text, conf);
            LoadDictionaryData(UC_CLIENTS.Text, conf);

            UG_WEB_SITES.DisplayLayout.Bands["WebSitesBand"].PerformAutoResizeColumns(false, PerformAutoSizeType.None);
        }
        /// <summary>
        /// A site name that does not yet exist gets the converted image, black text and a "does not
        /// exist" tooltip. An existing name gets the not_converted image, orange text and an
        /// "exists" tooltip. The same text is set on the icon, the text box and the label, so
        /// hovering any of them shows it.
        /// </summary>
        private void UT_SITE_NAME_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!VerifyWebSiteExists(UT_SITE_NAME.Text))
                {
                    this.UI_STATE_SITE_NAME.Image = this.converted;
                    UT_SITE_NAME.Appearance.ForeColor = Color.Black;
                    UL_SITE_NAME.Appearance.ForeColor = Color.Black;
                    UltraToolTipInfo toolInfo = ultraToolTipManager.GetUltraToolTip(UI_STATE_SITE_NAME);
                    toolInfo.ToolTipText = "Site name não existe!!!";
                    toolInfo = ultraToolTipManager.GetUltraToolTip(UT_SITE_NAME);
                    toolInfo.ToolTipText = "Site name não existe!!!";
                    toolInfo = ultraToolTipManager.GetUltraToolTip(UL_SITE_NAME);
                    toolInfo.ToolTipText = "Site name não existe!!!";
                }
                else
                {
                    this.UI_STATE_SITE_NAME.Image = this.not_converted;
                    UT_SITE_NAME.Appearance.ForeColor = Color.Orange;
                    UL_SITE_NAME.Appearance.ForeColor = Color.Orange;
                    UltraToolTipInfo toolInfo = ultraToolTipManager.GetUltraToolTip(UI_STATE_SITE_NAME);
                    toolInfo.ToolTipText = "Site name existe!!!";
                    toolInfo = ultraToolTipManager.GetUltraToolTip(UT_SITE_NAME);
                    toolInfo.ToolTipText = "Site name existe!!!";
                    toolInfo = ultraToolTipManager.GetUltraToolTip(UL_SITE_NAME);
                    toolInfo.ToolTipText = "Site name existe!!!";
                }
            }
            catch (Exception error)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.UT_SITE_NAME_ValueChanged.001" + " (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + error.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        private void UT_INSTALL_FOLDER_ValueChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Shows one of three states for the entered port. A free port gets the converted image and
        /// black text. A port in use by the site named in UT_SITE_NAME gets the converted image and
        /// blue text. Any other port gets the error image and red text, and the tooltip on each of
        /// the three controls matches the state.
        /// </summary>
        private void UT_SITE_PORT_ValueChanged(object sender, EventArgs e)
        {
            try
            {


                if (VerifyPortIsAvaible(UT_SITE_PORT.Text))
                {
                    this.UI_STATE_PORT.Image = this.converted;
                    UltraToolTipInfo toolInfo = ultraToolTipManager.GetUltraToolTip(UI_STATE_PORT);
                    toolInfo.ToolTipText = "Port is free!!!";
                    UT_SITE_PORT.Appearance.ForeColor = Color.Black;
                    toolInfo = ultraToolTipManager.GetUltraToolTip(UT_SITE_PORT);
                    toolInfo.ToolTipText = "Port is free!!!";
                    UL_SITE_PORT.Appearance.ForeColor = Color.Black;
                    toolInfo = ultraToolTipManager.GetUltraToolTip(UL_SITE_PORT);
                    toolInfo.ToolTipText = "Port is free!!!";

                }
                else
                {
                    // Runs only when the port is not free, and checks it against UT_SITE_NAME's
                    // current text, so the result depends on the site name entered at that moment.
                    if (VerifyPortForSite(UT_SITE_PORT.Text, UT_SITE_NAME.Text))
                    {

                        this.UI_STATE_PORT.Image = converted;
                        this.UT_SITE_PORT.Appearance.ForeColor = Color.Blue;
                        this.UL_SITE_PORT.Appearance.ForeColor = Color.Blue;
                        UltraToolTipInfo toolInfo = ultraToolTipManager.GetUltraToolTip(UI_STATE_PORT);
                        toolInfo.ToolTipText = "Port used for the selected site!!!";
                        toolInfo = ultraToolTipManager.GetUltraToolTip(UT_SITE_PORT);
                        toolInfo.ToolTipText = "Port used for the selected site!!!";
                        toolInfo = ultraToolTipManager.GetUltraToolTip(UL_SITE_PORT);
                        toolInfo.ToolTipText = "Port used for the selected site!!!";
                    }
                    else
                    {

                        this.UI_STATE_PORT.Image = this.error_converting;
                        UT_SITE_PORT.Appearance.ForeColor = Color.Red;
                        this.UL_SITE_PORT.Appearance.ForeColor = Color.Red;
                        UltraToolTipInfo toolInfo = ultraToolTipManager.GetUltraToolTip(UI_STATE_PORT);
                        toolInfo.ToolTipText = "Port in use!!!";
                        toolInfo = ultraToolTipManager.GetUltraToolTip(UT_SITE_PORT);
                        toolInfo.ToolTipText = "Port in use!!!";
                        toolInfo = ultraToolTipManager.GetUltraToolTip(UL_SITE_PORT);
                        toolInfo.ToolTipText = "Port in use!!!";
                    }
                }
            }
            catch (Exception error)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.UT_SITE_PORT_TextChanged.001" + " (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + error.Message, EventLogEntryType.Warning, "ERR");
            }
        }


    }



}
