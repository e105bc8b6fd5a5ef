/*
 * Part of a Windows Forms installer form that builds configuration text, tidies log and backup
 * folders, and reacts to user input. ReplaceFunction takes a replace-function value from a
 * deployment descriptor and sends it to a producer. GetSessionStateSection and
 * GetDerivedVariableValue both build their text from the environment's database type and from a
 * credential that GetSessionStateDataBase picks by company name. ZipOldLogs archives and removes
 * per-client log files older than a day, and CleanOldZip deletes archives past configured ages.
 * The event handlers resize controls, reload client and product data, and mark site-name and
 * install-folder fields with icons, colours and tooltips based on IIS lookups.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Linq;
using System.Diagnostics;
using Ionic.Zip;
using System.Reflection;
using Microsoft.Web.Administration;
using System.Security.Cryptography;
using FileHasher;
using System.Text;
using SyraZo.SplashScreen;
using System.Data.Odbc;
namespace SyraZo.Tools.ConfigDeployIIS
{
    /// <summary>
    /// Class Form_Install_IIS_V2.
    /// Implements the <see cref="System.Windows.Forms.Form" />
    /// </summary>
    /// <seealso cref="System.Windows.Forms.Form" />
    public partial class Form_Install_IIS_V2 : Form
    {
        #region Diversos

        #region ConectionString
        /// <summary>
        /// Linq_s the connection strings_ create connection strings file.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        private void LinqConnectionStrings_CreateConnectionStringsFile(string connectionString, string item)
        {
            // Any failure while building the path or writing the file is logged as a warning, and
            // the caller is not told that the file was not written.
            try
            {
                // The target is the installer path, then the item subfolder, then
                // ConnectionStrings.config. GetFullPath resolves any ".." segments. For example,
                // installer path C:\Inst with item "Web" gives
                // C:\Inst\Web\ConnectionStrings.config.
                string file = Path.GetFullPath(Path.Combine(this.GetInstallerPath(), Path.Combine(item, "ConnectionStrings.config")));

                // An existing file has its attributes reset to Normal first, because WriteAllText
                // throws UnauthorizedAccessException on a read-only file.
                if (File.Exists(file))
                {
                    File.SetAttributes(file, FileAttributes.Normal);
                }

                // WriteAllText replaces the whole file, or creates it if it is missing. The item
                // folder must already exist, or the write throws DirectoryNotFoundException, which
                // the catch logs.
                File.WriteAllText(
                                            file,
                                            connectionString);
            }
            catch (Exception ex)
            {
                // StackFrame(0, true) reports the line of this catch statement, not the line that
                // threw, and gives 0 when no symbol file is available.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LinqConnectionStrings_CreateConnectionStringsFile.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }
        #endregion
        #region Replace Actions

        /// <summary>
        /// Replaces the specified text in a file.
        /// </summary>
        /// <param name="fileRelativePath">The file relative path.</param>
        /// <param name="searchFor">The search for.</param>
        /// <param name="replaceWith">The replace with.</param>
        /// <param name="installer_folder">The installer folder.</param>
        /// <returns>System.Boolean.</returns>
        private bool Replace(String fileRelativePath, String searchFor, String replaceWith, string installer_folder)
        {
            // The path is resolved outside the try, so an invalid path throws to the caller
            // instead of returning false. If fileRelativePath is already rooted, Path.Combine
            // returns it unchanged and installer_folder is ignored.
            var fileFullPath = Path.GetFullPath(Path.Combine(installer_folder, fileRelativePath));

            // Any read, regex or write failure is turned into a false result, and the exception
            // detail is lost.
            try
            {
                // The whole file is read into memory before the pattern is applied. StreamReader
                // detects the encoding from a byte order mark and falls back to UTF-8 when there
                // is none.
                StreamReader reader = new StreamReader(fileFullPath);
                string content = reader.ReadToEnd();
                reader.Close();
                reader.Dispose();

                // searchFor is used as a regular expression. Metacharacters such as '.', '(' or
                // '$' in the search text are interpreted rather than taken literally; '$' in the
                // replacement is doubled so that the value is written as it stands.
                content = Regex.Replace(content, searchFor, replaceWith.Replace("$", "$$"));

                // This StreamWriter constructor truncates the file and writes UTF-8 without a byte
                // order mark.
                StreamWriter sw = new StreamWriter(fileFullPath);
                sw.Write(content);




                // Close flushes the buffered text to disk, and the file holds its new content only
                // after this call. Dispose after Close has no further effect.
                sw.Close();
                sw.Dispose();

                // Success means the file was read and written, not that anything matched. A
                // pattern with no match still rewrites the file and returns true.
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Replaces the function.
        /// </summary>
        /// <param name="replaceFunction">The replace function.</param>
        /// <param name="environment">The environment.</param>
        /// <param name="replaceWith">The replace with.</param>
        /// <param name="globalVars">The global vars.</param>
        /// <returns>System.String.</returns>
        /// <exception cref="System.Exception"></exception>
        private string ReplaceFunction(InstallerDeploymentDescriptorTaskFileReplacerReplaceConfigurationReplaceArgsReplaceFunction replaceFunction, EnvironmentType environment, string replaceWith, InstallerGlobalVars globalVars, string installer_folder)
        {

            // replaceWith is the input to three of the producers. globalVars is used only by
            // GetGlobalVar, and installer_folder only by GetDerivedVariableValue. None produces an
            // empty string.
            switch (replaceFunction)
            {
                case InstallerDeploymentDescriptorTaskFileReplacerReplaceConfigurationReplaceArgsReplaceFunction.None:
                    return string.Empty;

                case InstallerDeploymentDescriptorTaskFileReplacerReplaceConfigurationReplaceArgsReplaceFunction.GetSessionStateSection:
                    return this.GetSessionStateSection(environment);

                case InstallerDeploymentDescriptorTaskFileReplacerReplaceConfigurationReplaceArgsReplaceFunction.ReplaceKeyWithVariables:
                    return this.ReplaceKeyWithVariables(environment, replaceWith);

                case InstallerDeploymentDescriptorTaskFileReplacerReplaceConfigurationReplaceArgsReplaceFunction.GetDerivedVariableValue:
                    return this.GetDerivedVariableValue(environment, replaceWith, installer_folder);

                case InstallerDeploymentDescriptorTaskFileReplacerReplaceConfigurationReplaceArgsReplaceFunction.GetGlobalVar:
                    return this.GetGlobalVar(environment, replaceWith, globalVars);
                default:
                    // Any enum value not listed above, such as a number cast into the enum, stops
                    // the replacement with an exception instead of producing text.
                    throw new Exception("Invalid Function " + replaceFunction.ToString());
            }
        }

        /// <summary>
        /// Gets the session state data base.
        /// </summary>
        /// <param name="credencials">The credencials.</param>
        /// <param name="company">The company.</param>
        /// <returns>CredencialType.</returns>
        private CredencialType GetSessionStateDataBase(List<CredencialType> credencials, string company)
        {
            // Linear scan that returns the first credential whose Company contains the given text
            // as a case-sensitive substring. With company "Infarmed", both "Infarmed" and
            // "InfarmedReports" match, and list order decides which is returned. A null list or a
            // null Company throws NullReferenceException.
            foreach (CredencialType item in credencials)
            {
                if (item.Company.Contains(company))
                {
                    return item;
                }
            }
            // Null means no credential matched. GetSessionStateSection checks for null and returns
            // an empty section. The credential branches of GetDerivedVariableValue read Server,
            // User and so on directly, so they need a match to exist.
            return null;
        }

        /// <summary>
        /// Gets the derived variable value.
        /// </summary>
        /// <param name="environment">The environment.</param>
        /// <param name="replaceWith">The replace with.</param>
        /// <returns>System.String.</returns>
        private string GetDerivedVariableValue(EnvironmentType environment, string replaceWith, string installer_folder)
        {
            // An unrecognised key is returned as it stands, so it is written literally. A
            // recognised key whose database branch does not apply also comes back unchanged.
            string str = replaceWith;

            // The constant is placed on the left of Equals, so a null replaceWith matches no
            // branch and null is returned. All comparisons are exact and case-sensitive.
            if ("INFARMEDPROVIDERTYPE".Equals(replaceWith))
            {
                // Only Oracle selects the Oracle data-access layer; every other database type
                // falls to the SQL Server XML fragment.
                if (environment.Database.Type == EnvironmentTypeDatabaseType.Oracle)
                {
                    str = @"<DalName>ORACLE</DalName><DalTypeName>Syrazo.Infarmed.Dal.Oracle, Syrazo.Infarmed.Dal.Oracle</DalTypeName>";
                }
                else
                {
                    str = @"<DalName>SQLSERVER</DalName><DalTypeName>Syrazo.Infarmed.Dal.SqlServer, Syrazo.Infarmed.Dal.SqlServer</DalTypeName>";
                }

            }
            else if ("INFARMEDCONNECTIONSTRING".Equals(replaceWith))
            {
                // The credential is the first one whose Company contains "Infarmed".
                CredencialType stateDataBase = this.GetSessionStateDataBase(environment.Database.Credencial, "Infarmed");

                // The Oracle form has no catalog, while the SQL Server form adds Initial Catalog
                // and MultipleActiveResultSets. Any other database type leaves str as the key
                // text.
                if (environment.Database.Type == EnvironmentTypeDatabaseType.Oracle)
                {
                    str = "data source=" + stateDataBase.Server + ";user id=" + stateDataBase.User + ";password=" + stateDataBase.Password;
                }
                else if (environment.Database.Type == EnvironmentTypeDatabaseType.SQLServer)
                {
                    str = @"Data Source=" + stateDataBase.Server + ";Initial Catalog=" + stateDataBase.Catalog + ";User ID=" + stateDataBase.User + ";Password=" + stateDataBase.Password + ";MultipleActiveResultSets=True";

                }
            }
            else if ("PEM_DATAENTITIES_FULLPATH_CONNECTIONSTRING".Equals(replaceWith))
            {

                // The metadata part lists three model files (csdl, ssdl, msl), separated by '|'.
                // Each file is given by its absolute path under the PEM folder.
                StringBuilder sb = new StringBuilder();
                CredencialType stateDataBase = this.GetSessionStateDataBase(environment.Database.Credencial, "PEMDataEntities");

                // The PEM folder is resolved against installer_folder unless
                // PemSynchronizerInstalationFolder is rooted. For example, C:\Inst with "PEM"
                // gives
                // metadata=C:\Inst\PEM\PEMDataModel.csdl|C:\Inst\PEM\PEMDataModel.ssdl|C:\Inst\PEM\PEMDataModel.msl.
                string folder = Path.GetFullPath(Path.Combine(installer_folder, environment.PemSynchronizerInstalationFolder));

                if (environment.Database.Type == EnvironmentTypeDatabaseType.Oracle)
                {
                    sb.Append("<add name=\"PEMDataEntities\" connectionString=\"metadata=");
                    sb.Append(folder);
                    sb.Append("\\PEMDataModel.csdl|");
                    sb.Append(folder);
                    sb.Append("\\PEMDataModel.ssdl|");
                    sb.Append(folder);
                    sb.Append("\\PEMDataModel.msl");
                    // Inside the provider connection string, the data source is wrapped in &quot;
                    // entities because the whole value sits within an XML attribute in double
                    // quotes. The Oracle branch ends with a newline and the SQL Server branch does
                    // not.
                    str = sb.ToString() + ";provider=Oracle.DataAccess.Client;provider connection string='data source=&quot;" + stateDataBase.Server + "&quot;;password=" + stateDataBase.Password + ";persist security info=True;user id=" + stateDataBase.User + "'\" providerName=\"System.Data.EntityClient\" />\n";
                }
                else if (environment.Database.Type == EnvironmentTypeDatabaseType.SQLServer)
                {
                    // The SQL Server branch points to the "_sqlserver" variants of the same three
                    // model files. A database type that is neither Oracle nor SQLServer leaves str
                    // as the key.
                    sb.Append("<add name=\"PEMDataEntities\" connectionString=\"metadata=");
                    sb.Append(folder);
                    sb.Append("\\PEMDataModel_sqlserver.csdl|");
                    sb.Append(folder);
                    sb.Append("\\PEMDataModel_sqlserver.ssdl|");
                    sb.Append(folder);
                    sb.Append("\\PEMDataModel_sqlserver.msl");
                    // The SqlClient string is wrapped in &quot; and gets App=EntityFramework
                    // appended. It comes from PEMGetConnectionString, which throws for database
                    // types other than Oracle and SQLServer.
                    str = sb.ToString() + ";provider=System.Data.SqlClient;provider connection string=&quot;" + PEMGetConnectionString(GetDatabaseType(environment.Database.Type), stateDataBase.Server, stateDataBase.User, stateDataBase.Password, stateDataBase.Catalog) + ";App=EntityFramework&quot;\" providerName=\"System.Data.EntityClient\" />";
                }
            }
            else if ("PEMSYNCHRONIZERSERVICENAME".Equals(replaceWith))
            {
                // Returns the configured service name directly, with no credential lookup.
                str = environment.PemSynchronizerServiceName;
            }
            else if ("SEARCH_PROVIDER_CONNECTIONSTRING".Equals(replaceWith))
            {
                // The credential is the first whose Company contains "SEARCH_PROVIDER". The same
                // formatter as the PEM SQL Server branch is used, so an Oracle environment gets
                // the "server=;uid=;pwd=" form.
                CredencialType stateDataBase = this.GetSessionStateDataBase(environment.Database.Credencial, "SEARCH_PROVIDER");
                str = PEMGetConnectionString(GetDatabaseType(environment.Database.Type), stateDataBase.Server, stateDataBase.User, stateDataBase.Password, stateDataBase.Catalog);
            }
            else if ("SEARCH_PROVIDER_DB_USER".Equals(replaceWith))
            {
                // Returns only the user of the SEARCH_PROVIDER credential, taken from the same
                // first-match lookup.
                CredencialType stateDataBase = this.GetSessionStateDataBase(environment.Database.Credencial, "SEARCH_PROVIDER");
                str = stateDataBase.User;
            }
            else if ("SEARCH_PROVIDER_DB_PASSWORD".Equals(replaceWith))
            {
                // Returns the password of the SEARCH_PROVIDER credential as plain text.
                CredencialType stateDataBase = this.GetSessionStateDataBase(environment.Database.Credencial, "SEARCH_PROVIDER");
                str = stateDataBase.Password;
            }
            else if ("SEARCH_PROVIDER_DB_TYPE".Equals(replaceWith))
            {
                // Only Oracle gives "Oracle"; any other database type reports "SqlServer".
                if (environment.Database.Type == EnvironmentTypeDatabaseType.Oracle)
                {
                    str = "Oracle";
                }
                else
                {
                    str = "SqlServer";
                }
            }

            // str is either the derived value or, when no branch assigned it, the original key.
            return str;
        }

        /// <summary>
        /// Gets the session state section.
        /// </summary>
        /// <param name="environment">The environment.</param>
        /// <returns>System.String.</returns>
        private string GetSessionStateSection(EnvironmentType environment)
        {
            // Stays empty when no SessionState credential exists or when the database type is
            // neither Oracle nor SQLServer, so the target text is replaced with nothing.
            string section = string.Empty;
            // Picks the first credential whose Company contains "SessionState".
            CredencialType stateDataBase = this.GetSessionStateDataBase(environment.Database.Credencial, "SessionState");


            if (environment.Database.Type.Equals(EnvironmentTypeDatabaseType.Oracle))
            {
                if (stateDataBase != null)
                {
                    // In Custom mode the provider reads its connection through
                    // connectionStringName "SessionState", so the credential values themselves do
                    // not appear in the Oracle section. The timeout is 2880 minutes, which is 48
                    // hours.
                    section = "<sessionState mode=\"Custom\" customProvider=\"MyOracleSessionStateStore\" timeout=\"2880\" cookieless=\"false\">";

                    section += "<providers>";

                    section += "<add name=\"MyOracleSessionStateStore\"";
                    // The provider type is a fully qualified assembly name, so the assembly
                    // installed on the server must match this version and public key token
                    // exactly.
                    section += " type=\"Oracle.Web.SessionState.OracleSessionStateStore, Oracle.Web, Version=2.111.6.20, Culture=neutral, PublicKeyToken=89b483f429c47342\"";
                    section += " connectionStringName=\"SessionState\" />";

                    section += "</providers>";
                    section += "</sessionState>";

                }

            }
            else if (environment.Database.Type == EnvironmentTypeDatabaseType.SQLServer)
            {
                if (stateDataBase != null)
                {

                    // SQLServer mode puts the credential's server, catalog, user and password
                    // directly into the sqlConnectionString attribute. The timeout is the same
                    // 2880 minutes as the Oracle branch.
                    section = "<sessionState";
                    section += " mode=\"SQLServer\"";
                    section += " allowCustomSqlDatabase=\"true\"";
                    section += " sqlConnectionString=\"data source=" + stateDataBase.Server + ";initial catalog=" + stateDataBase.Catalog + ";persist security info=True;user id=" + stateDataBase.User + ";password=" + stateDataBase.Password + ";MultipleActiveResultSets=True\"";
                    section += " cookieless=\"false\" timeout=\"2880\"/>";

                }
            }
            return section;
        }
        #endregion
        #region IIS

        /// <summary>
        /// PEMs the get connection string.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="server">server.</param>
        /// <param name="user">user.</param>
        /// <param name="password">password.</param>
        /// <param name="catalog">catalog.</param>
        /// <returns>System.String.</returns>
        /// <exception cref="System.Exception">Invalid Database</exception>
        public static string PEMGetConnectionString(Form_Install_IIS_V3.DatabaseType type, string server, string user, string password, string catalog)
        {
            // The Oracle form ignores catalog. For example, server "db1", user "u" and password
            // "p" give "server=db1;uid=u;pwd=p".
            if (Form_Install_IIS_V3.DatabaseType.Oracle.Equals(type))
            {
                return "server=" + server + ";uid=" + user + ";pwd=" + password;
            }

            // SQL Server example: server "db1", catalog "Cat", user "u" and password "p" give
            // "Data Source=db1;Initial Catalog=Cat;User
            // ID=u;Password=p;MultipleActiveResultSets=True".
            if (Form_Install_IIS_V3.DatabaseType.SQLServer.Equals(type))
            {
                return "Data Source=" + server + ";Initial Catalog=" + catalog + ";User ID=" + user + ";Password=" + password + ";MultipleActiveResultSets=True";
            }

            // Any database type other than these two ends the calculation with an exception.
            // GetDerivedVariableValue lets this exception propagate.
            throw new Exception("Invalid Database");
        }
        #endregion
        #region File

        /// <summary>
        /// Gets the encoding.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <returns>System.Text.Encoding.</returns>
        public static System.Text.Encoding GetEncoding(string filename)
        {
            // Read the bytes of the file.
            var bom = new byte[4];
            // The file is opened read-only and closed before the bytes are checked. A missing file
            // throws FileNotFoundException to the caller.
            using (var file = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                // A file shorter than four bytes leaves the remaining array entries at zero, so an
                // empty file matches no signature.
                file.Read(bom, 0, 4);
            }

            // Analyze the BOM
            if (bom[0] == 0x2b && bom[1] == 0x2f && bom[2] == 0x76) return System.Text.Encoding.UTF7;
            // The checks run in order. A file starting FF FE is reported as UTF-16 little-endian
            // before the four-byte check is reached.
            if (bom[0] == 0xef && bom[1] == 0xbb && bom[2] == 0xbf) return System.Text.Encoding.UTF8;
            if (bom[0] == 0xff && bom[1] == 0xfe) return System.Text.Encoding.Unicode; //UTF-16LE
            if (bom[0] == 0xfe && bom[1] == 0xff) return System.Text.Encoding.BigEndianUnicode; //UTF-16BE
            // This branch needs all four bytes to match: two zero bytes followed by FE FF.
            if (bom[0] == 0 && bom[1] == 0 && bom[2] == 0xfe && bom[3] == 0xff) return System.Text.Encoding.UTF32;
            // A file with no recognised byte order mark is treated as ASCII.
            return System.Text.Encoding.ASCII;
        }

        /// <summary>
        /// Zips the old logs.
        /// </summary>
        private void ZipOldLogs()
        {
            try
            {
                // The LOGS folder sits beside the executing assembly, and each subfolder is
                // handled as a separate client folder. If LOGS is missing, GetDirectories throws,
                // and the catch logs it.
                DirectoryInfo DIClientFolder = new DirectoryInfo(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\LOGS");

                foreach (var client_info in DIClientFolder.GetDirectories())
                {
                    // Each client folder gets its own archive, which collects only the files that
                    // qualify below.
                    ZipFile zip = new ZipFile();

                    // The timestamp has the form year_month_day_HHmmss, with each part
                    // zero-padded. For example, hour 9, minute 5 and second 7 give "090507".
                    // DateTime.Now is read separately for each part.
                    string filename_datetime = DateTime.Now.Year.ToString().PadLeft(4, '0') + "_" + DateTime.Now.Month.ToString().PadLeft(2, '0') + "_" + DateTime.Now.Day.ToString().PadLeft(2, '0') + "_" + DateTime.Now.Hour.ToString().PadLeft(2, '0') + DateTime.Now.Minute.ToString().PadLeft(2, '0') + DateTime.Now.Second.ToString().PadLeft(2, '0');
                    // This flag ensures an archive is saved only when at least one file was added,
                    // so no empty zips are written.
                    bool there_are_files_to_zip = false;

                    foreach (var file_info in client_info.GetFiles())
                    {

                        // Files that are already zips are never added to a new archive.
                        if (file_info.Extension != ".zip")
                        {
                            DateTime creation = File.GetCreationTime(file_info.FullName);
                            DateTime lastwrite = File.GetLastWriteTime(file_info.FullName);

                            // A file qualifies if either its creation time or its last-write time
                            // is at least 24 hours old. A file created two days ago but written a
                            // minute ago therefore still qualifies.
                            if (creation <= DateTime.Now.AddHours(-24) || lastwrite <= DateTime.Now.AddHours(-24))
                            {
                                // The second argument stores each entry inside a folder named
                                // after the client folder within the archive.
                                zip.AddFile(file_info.FullName, client_info.Name);
                                there_are_files_to_zip = true;
                            }
                        }
                    }

                    if (there_are_files_to_zip)
                    {
                        // A threshold of -1 turns off DotNetZip's parallel deflate, so compression
                        // runs on a single thread.
                        zip.ParallelDeflateThreshold = -1;
                        // The archive is saved inside the client folder itself. For a folder
                        // "ClientA" it is named ClientA_<timestamp>.zip.
                        zip.Save(client_info.FullName + "\\" + client_info.Name + "_" + filename_datetime + ".zip");
                    }

                    // The second pass runs after the save and deletes non-zip files by the same
                    // 24-hour rule. If Save throws, the catch skips the deletions and every
                    // remaining client folder.
                    foreach (var file_info in client_info.GetFiles())
                    {
                        if (file_info.Extension != ".zip")
                        {
                            DateTime creation = File.GetCreationTime(file_info.FullName);
                            DateTime lastwrite = File.GetLastWriteTime(file_info.FullName);

                            if (creation <= DateTime.Now.AddHours(-24) || lastwrite <= DateTime.Now.AddHours(-24))
                            {
                                file_info.Delete();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A single failure ends the whole run. Client folders not yet reached are left for
                // the next call.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ZipOldLogs.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }


        /// <summary>
        /// Cleans the old zip.
        /// </summary>
        private void CleanOldZip()
        {
            try
            {
                // The same LOGS folder as ZipOldLogs is used, and each subfolder is scanned for
                // archives.
                DirectoryInfo DIClientsFolder = new DirectoryInfo(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\LOGS");

                // The retention period is a number of days. A value that cannot be converted
                // throws, so neither logs nor backups are cleaned. For example, 7 makes the
                // cut-off seven days before now.
                int CLEAN_ZIP_LOGS_IN_DAYS = Convert.ToInt32(this.GetConfigValue("CLEAN_ZIP_LOGS_IN_DAYS"));

                foreach (DirectoryInfo client_folder in DIClientsFolder.GetDirectories())
                {

                    // The pattern "*zip" has no dot, so any file name ending in "zip" matches,
                    // including the timestamped archives written by ZipOldLogs.
                    foreach (FileInfo zip_file_info in client_folder.GetFiles("*zip"))
                    {

                        DateTime creation = File.GetCreationTime(zip_file_info.FullName);
                        DateTime lastwrite = File.GetLastWriteTime(zip_file_info.FullName);

                        // As in ZipOldLogs, either an old creation time or an old last-write time
                        // is enough for the file to be deleted.
                        if (creation <= DateTime.Now.AddDays(-1 * CLEAN_ZIP_LOGS_IN_DAYS) || lastwrite <= DateTime.Now.AddDays(-1 * CLEAN_ZIP_LOGS_IN_DAYS))
                        {
                            zip_file_info.Delete();
                        }
                    }
                }


                // Backup cleanup starts from the configured INSTALL_FOLDER. It runs only if the
                // log cleanup above finished without an exception, because both are in the same
                // try.
                DirectoryInfo DIInstallerFolder = new DirectoryInfo(GetConfigValue("INSTALL_FOLDER"));

                int CLEAN_ZIP_BACKUPS_IN_DAYS = Convert.ToInt32(this.GetConfigValue("CLEAN_ZIP_BACKUPS_IN_DAYS"));

                // Each subfolder of the install folder is checked for a "000_BACKUPS" child.
                // Folders without one are skipped with no error.
                foreach (DirectoryInfo client_folder in DIInstallerFolder.GetDirectories())
                {
                    // A name given without wildcards matches at most that one subfolder.
                    foreach (DirectoryInfo bck_folder in client_folder.GetDirectories("000_BACKUPS"))
                    {
                        foreach (FileInfo zip_file_info in bck_folder.GetFiles("*.zip"))
                        {

                            DateTime creation = File.GetCreationTime(zip_file_info.FullName);
                            DateTime lastwrite = File.GetLastWriteTime(zip_file_info.FullName);

                            // Backups have their own day count, separate from the log archives.
                            // Zips newer than the cut-off are kept.
                            if (creation <= DateTime.Now.AddDays(-1 * CLEAN_ZIP_BACKUPS_IN_DAYS) || lastwrite <= DateTime.Now.AddDays(-1 * CLEAN_ZIP_BACKUPS_IN_DAYS))
                            {
                                zip_file_info.Delete();
                            }
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                // Logged as a warning, so the caller continues as if cleanup had finished.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.CleanOldZip.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }
        #endregion
        #region Form Actions
        #region Resize Form
        /// <summary>
        /// Handles the 1 event of the Form_Install_IIS_V2_Resize control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void Form_Install_IIS_V2_Resize(object sender, EventArgs e)
        {
            try
            {
                // Every position is derived from the top panel's width. For a 1000-pixel panel,
                // the text box becomes 590 wide and the three radio buttons sit at 700, 810 and
                // 900.
                TB_INSTALL_FOLDER.Width = PN_INSTALL_TOP.Width - 410;
                RB_PRODUTION.Left = PN_INSTALL_TOP.Width - 300;

                RB_UPGRADE.Left = PN_INSTALL_TOP.Width - 190;
                RB_DEV.Left = PN_INSTALL_TOP.Width - 100;


                // The two group boxes share half the panel each, minus 105. At 1000 pixels each is
                // 395 wide.
                GB_FILL_TOP_SITE_INFO.Width = PN_INSTALL_TOP.Width / 2 - 105;
                GB_FILL_TOP_POOL_INFO.Width = PN_INSTALL_TOP.Width / 2 - 105;


                // These widths are read from the group boxes, so the group boxes must be resized
                // first. At 1000 pixels the site-name and install-folder text boxes become 275
                // wide.
                UT_SITE_NAME.Width = GB_FILL_TOP_SITE_INFO.Width - 120;
                UT_INSTALL_FOLDER.Width = GB_FILL_TOP_SITE_INFO.Width - 120;

                // The pool name text box follows the pool group box width by the same 120-pixel
                // margin.
                UT_POOL_NAME.Width = GB_FILL_TOP_POOL_INFO.Width - 120;
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.Form_Install_IIS_V2_Resize.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }
        #endregion 
        #region Selection Changed
        /// <summary>
        /// Handles the 1 event of the UG_PRODUCTS_ClickCell control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Infragistics.Win.UltraWinGrid.ClickCellEventArgs" /> instance containing the event data.</param>
        private void UG_PRODUCTS_ClickCell(object sender, Infragistics.Win.UltraWinGrid.ClickCellEventArgs e)
        {
            try
            {
                // Only clicks on the Product column reload anything. Clicks on other cells are
                // ignored.
                if (e.Cell.Column.Key == "Product")
                {
                    // The form is cleared before the new product's deploy information is loaded,
                    // and the splash screen covers both steps.
                    SyraZo.SplashScreen.SplashScreen.ShowSplashScreen();
                    CleanFromProductChange();
                    // The product name is read from the grid's active row, not from the clicked
                    // cell.
                    LoadDeployInfo(UG_PRODUCTS.ActiveRow.Cells["Product"].Value.ToString());
                    SyraZo.SplashScreen.SplashScreen.CloseForm();
                }
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.UG_PRODUCTS_ClickCell.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }

        }

        /// <summary>
        /// Handles the 1 event of the UC_CLIENTS_SelectedIndexChanged control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void UC_CLIENTS_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The client's configurations are loaded before the form is cleared and the client
            // data is reloaded.
            LoadConfigurations(UC_CLIENTS.Text);
            CleanFrom();
            // The environment name comes from whichever radio button is checked. If none is
            // checked, it stays empty and the loaders receive "".
            var environmentname = "";
            if(RB_PRODUTION.Checked)
            {
                environmentname = "Production";
            }
            else if(RB_UPGRADE.Checked)
            {
                environmentname = "Quality";
            }
            else if(RB_DEV.Checked)
            {
                environmentname = "Development";
            }
            
            // All four loaders receive the same client text and environment name, in the same
            // order as the configuration handler below.
            LoadIISData(UC_CLIENTS.Text, environmentname);
            LoadWebSitesData(UC_CLIENTS.Text, environmentname);
            LoadDataBasesData(UC_CLIENTS.Text, environmentname);
            LoadDictionaryData(UC_CLIENTS.Text, environmentname);
            // Column widths are fitted only after the web-site data has been loaded into the grid.
            UG_WEB_SITES.DisplayLayout.Bands["WebSitesBand"].PerformAutoResizeColumns(false, Infragistics.Win.UltraWinGrid.PerformAutoSizeType.None);
        }

        /// <summary>
        /// Handles the 1 event of the UC_CONFIGURATION_SelectedIndexChanged control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void UC_CONFIGURATION_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Unlike the client handler, this one does not call LoadConfigurations. It only clears
            // the form and reloads the data for the current client text.
            CleanFrom();

            // The environment is chosen the same way as in the client handler: Production, then
            // Quality, then Development, or empty if none is checked.
            var environmentname = "";
            if (RB_PRODUTION.Checked)
            {
                environmentname = "Production";
            }
            else if (RB_UPGRADE.Checked)
            {
                environmentname = "Quality";
            }
            else if (RB_DEV.Checked)
            {
                environmentname = "Development";
            }

            // The data is reloaded with UC_CLIENTS.Text, not with the selected configuration.
            LoadIISData(UC_CLIENTS.Text, environmentname);
            LoadWebSitesData(UC_CLIENTS.Text, environmentname);
            LoadDataBasesData(UC_CLIENTS.Text, environmentname);
            LoadDictionaryData(UC_CLIENTS.Text, environmentname);
            // Column widths are refitted once the web-site grid has been refilled.
            UG_WEB_SITES.DisplayLayout.Bands["WebSitesBand"].PerformAutoResizeColumns(false, Infragistics.Win.UltraWinGrid.PerformAutoSizeType.None);
        }
        #endregion
        #region Value Changed

        /// <summary>
        /// Handles the 1 event of the UT_SITE_NAME_ValueChanged control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void UT_SITE_NAME_ValueChanged(object sender, EventArgs e)
        {
            //Verificar se o site_name existe
            if (!VerifyWebSiteExists(UT_SITE_NAME.Text))
            {
                // A site name not yet in IIS is shown as the normal state: the converted icon,
                // black text, and a tooltip saying the site does not exist.
                UI_STATE_SITE_NAME.Image = converted;
                UT_SITE_NAME.Appearance.ForeColor = Color.Black;
                UL_SITE_NAME.Appearance.ForeColor = Color.Black;
                Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolTipInfo = ultraToolTipManager.GetUltraToolTip(UI_STATE_SITE_NAME);
                toolTipInfo.ToolTipText = "Site name não existe!!!";
                toolTipInfo = ultraToolTipManager.GetUltraToolTip(UT_SITE_NAME);
                toolTipInfo.ToolTipText = "Site name não existe!!!";
                toolTipInfo = ultraToolTipManager.GetUltraToolTip(UL_SITE_NAME);
                toolTipInfo.ToolTipText = "Site name não existe!!!";
            }
            else
            {
                // A name that already exists is marked orange with the not_converted icon, and all
                // three controls get the same tooltip.
                UI_STATE_SITE_NAME.Image = not_converted;
                UT_SITE_NAME.Appearance.ForeColor = Color.Orange;
                UL_SITE_NAME.Appearance.ForeColor = Color.Orange;
                Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolTipInfo = ultraToolTipManager.GetUltraToolTip(UI_STATE_SITE_NAME);
                toolTipInfo.ToolTipText = "Site name existe!!!";
                toolTipInfo = ultraToolTipManager.GetUltraToolTip(UT_SITE_NAME);
                toolTipInfo.ToolTipText = "Site name existe!!!";
                toolTipInfo = ultraToolTipManager.GetUltraToolTip(UL_SITE_NAME);
                toolTipInfo.ToolTipText = "Site name existe!!!";
            }
        }

        /// <summary>
        /// Handles the 1 event of the UT_INSTALL_FOLDER_ValueChanged control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void UT_INSTALL_FOLDER_ValueChanged(object sender, EventArgs e)
        {
            // An empty install folder leaves the icon, colours and tooltips as they were.
            if (!String.IsNullOrEmpty(UT_INSTALL_FOLDER.Text))
            {
                // Primeiro testar se o folder esta corretamente configurado
                if (UT_INSTALL_FOLDER.Text != TB_INSTALL_FOLDER.Text + "\\" + UG_PRODUCTS.ActiveRow.Cells["Product"].Value.ToString() + "\\IIS")
                {
                    // The expected path is TB_INSTALL_FOLDER, then the product of the active row,
                    // then "IIS". For example, "D:\Sites" and "Portal" give "D:\Sites\Portal\IIS".
                    // The comparison is an exact string match, so differences in case or a
                    // trailing backslash also fail. The active row must exist.
                    MessageBox.Show("A pasta de instalação configurada no deploy não esta correta com as novas regras para os sites!!!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    UI_STATE_SITE_INSTALL_FOLDER.Image = error_converting;
                    UT_INSTALL_FOLDER.Appearance.ForeColor = Color.Red;
                    UL_INSTALL_FOLDER.Appearance.ForeColor = Color.Red;
                    var toolTipInfo = ultraToolTipManager.GetUltraToolTip(UI_STATE_SITE_INSTALL_FOLDER);
                    toolTipInfo.ToolTipText = "Pasta de instalação mal configurada!!!";
                    toolTipInfo = ultraToolTipManager.GetUltraToolTip(UT_INSTALL_FOLDER);
                    toolTipInfo.ToolTipText = "Pasta de instalação mal configurada!!!";
                    toolTipInfo = ultraToolTipManager.GetUltraToolTip(UL_INSTALL_FOLDER);
                    toolTipInfo.ToolTipText = "Pasta de instalação mal configurada!!!";
                    // A path that breaks the folder rule stops here, so the IIS checks below run
                    // only for a path in the expected form.
                    return;
                }
                else
                {

                    //Verificar se o site_name e a mesma localizacao de pasta
                    if (VerifyWebSiteExists(UT_SITE_NAME.Text))
                    {
                        // For an existing site, the folder is acceptable only if that same site
                        // already uses it. Any other folder is marked red.
                        if (VerifyWebSiteInstallFolderForSiteExists(UT_SITE_NAME.Text, UT_INSTALL_FOLDER.Text))
                        {
                            UI_STATE_SITE_INSTALL_FOLDER.Image = converted;
                            UT_INSTALL_FOLDER.Appearance.ForeColor = Color.Black;
                            UL_INSTALL_FOLDER.Appearance.ForeColor = Color.Black;
                            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolTipInfo = ultraToolTipManager.GetUltraToolTip(UI_STATE_SITE_INSTALL_FOLDER);
                            toolTipInfo.ToolTipText = "Site tem o mesmo caminho de instalação!!!";
                            toolTipInfo = ultraToolTipManager.GetUltraToolTip(UT_INSTALL_FOLDER);
                            toolTipInfo.ToolTipText = "Site tem o mesmo caminho de instalação!!!";
                            toolTipInfo = ultraToolTipManager.GetUltraToolTip(UL_INSTALL_FOLDER);
                            toolTipInfo.ToolTipText = "Site tem o mesmo caminho de instalação!!!";
                        }
                        else
                        {
                            UI_STATE_SITE_INSTALL_FOLDER.Image = error_converting;
                            UT_INSTALL_FOLDER.Appearance.ForeColor = Color.Red;
                            UL_INSTALL_FOLDER.Appearance.ForeColor = Color.Red;
                            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolTipInfo = ultraToolTipManager.GetUltraToolTip(UI_STATE_SITE_INSTALL_FOLDER);
                            toolTipInfo.ToolTipText = "O site não tem o mesmo caminho de instalação!!!";
                            toolTipInfo = ultraToolTipManager.GetUltraToolTip(UT_INSTALL_FOLDER);
                            toolTipInfo.ToolTipText = "O site não tem o mesmo caminho de instalação!!!";
                            toolTipInfo = ultraToolTipManager.GetUltraToolTip(UL_INSTALL_FOLDER);
                            toolTipInfo.ToolTipText = "O site não tem o mesmo caminho de instalação!!!";
                        }
                    }
                    else
                    {
                        // For a new site name, a folder already used by another site is marked
                        // red. A folder no site uses gets the converted icon and empty tooltips.
                        if (VerifyWebSiteInstallFolderExists(UT_INSTALL_FOLDER.Text))
                        {
                            UI_STATE_SITE_INSTALL_FOLDER.Image = error_converting;
                            UT_INSTALL_FOLDER.Appearance.ForeColor = Color.Red;
                            UL_INSTALL_FOLDER.Appearance.ForeColor = Color.Red;
                            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolTipInfo = ultraToolTipManager.GetUltraToolTip(UI_STATE_SITE_INSTALL_FOLDER);
                            toolTipInfo.ToolTipText = "Não existe site, mas já existe um site com o mesmo caminho de instalação!!!";
                            toolTipInfo = ultraToolTipManager.GetUltraToolTip(UT_INSTALL_FOLDER);
                            toolTipInfo.ToolTipText = "Não existe site, mas já existe um site com o mesmo caminho de instalação!!!";
                            toolTipInfo = ultraToolTipManager.GetUltraToolTip(UL_INSTALL_FOLDER);
                            toolTipInfo.ToolTipText = "Não existe site, mas já existe um site com o mesmo caminho de instalação!!!";
                        }
                        else
                        {
                            UI_STATE_SITE_INSTALL_FOLDER.Image = converted;
                            UT_INSTALL_FOLDER.Appearance.ForeColor = Color.Black;
                            UL_INSTALL_FOLDER.Appearance.ForeColor = Color.Black;
                            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo toolTipInfo = ultraToolTipManager.GetUltraToolTip(UI_STATE_SITE_INSTALL_FOLDER);
                            toolTipInfo.ToolTipText = "";
                            toolTipInfo = ultraToolTipManager.GetUltraToolTip(UT_INSTALL_FOLDER);
                            toolTipInfo.ToolTipText = "";
                            toolTipInfo = ultraToolTipManager.GetUltraToolTip(UL_INSTALL_FOLDER);
                            toolTipInfo.ToolTipText = "";
                        }
                    }


                }
            }
        }
        #endregion 
        #endregion
    }
    #endregion
}
