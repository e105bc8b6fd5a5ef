/*
 * Builds the text of a ConnectionStrings.config file, a generated marker comment followed by a
 * connectionStrings element of add entries, from deployment credential data, and writes it to
 * disk. The two Generate methods look up the product in productList and take each client's first
 * configuration whose conf_type matches the checked environment radio button. They emit plain
 * ADO.NET entries or EntityClient entries, skipping a name already present in the text built so
 * far. The Append methods build similar entries from an EnvironmentType onto a ref string, and
 * GetGlobalVar, ReplaceKeyWithVariables and ReplaceVariables resolve values with #TOKEN#
 * placeholders. Most failures are logged to the event viewer as warnings instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Web.Services.Description;
using System.Windows.Forms;
using System.Data.SqlClient;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinEditors;
using Ionic.Zip;
using Infragistics.Win.UltraWinTabControl;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using Microsoft.Win32;
using Newtonsoft.Json;
using Microsoft.Web.Administration;

using FileHasher;

namespace SyraZo.Tools.ConfigDeployIIS
{
    public partial class Form_Install_IIS_V3 : Form
    {
        #region GenerateStaticFiles

        /// <summary>
        /// Writes installer_folder\folder\ConnectionStrings.config with non-LINQ entries only. With
        /// an empty Credlist it uses credentials that have no databaseCredentialId. Otherwise it
        /// uses credentials whose id matches an entry of Credlist, compared case-insensitively. Any
        /// exception, including an unknown database type, is logged by the catch and not passed to
        /// the caller.
        /// </summary>
        private void GenerateSimpleConnString(string product, string installer_folder, string folder, List<DeployDefinitionTasksGenConnFoldersCred> Credlist)
        {
            try
            {
                List<DeployClient> client;

                string environmentType = "";

                // The radio buttons are tested in this order, so the first checked one wins, and
                // RB_UPGRADE selects the quality environment. If none is checked, environmentType
                // stays empty and matches only a configuration whose conf_type is itself empty.
                if (RB_PRODUTION.Checked)
                {
                    environmentType = "ProductionEnvironment";                  
                }
                else if (RB_UPGRADE.Checked)
                {
                    environmentType = "QualityEnvironment";
                    
                }
                else if (RB_DEV.Checked)
                {
                    environmentType = "DevelopmentEnvironment";              
                }

                // The existing file is deleted before anything is built. If a later step throws,
                // the catch only logs it, and the folder is left with no ConnectionStrings.config
                // at all.
                FileInfo connectionStringsGenerateInfo = new FileInfo(installer_folder + "\\" + folder + "\\ConnectionStrings.config");

                if (connectionStringsGenerateInfo.Exists)
                {
                    connectionStringsGenerateInfo.Delete();
                }

                // FindIndex returns -1 when no product has this name, and indexing the list with
                // -1 throws ArgumentOutOfRangeException, which ends up in the catch below.
                client = productList[productList.FindIndex(x => x.product_name == product)].deployClient;

                string strConGenerated = string.Empty;


                // Every add element is appended to this one string. Later duplicate checks search
                // it, so the order of appends decides which credential wins a name.
                strConGenerated = "<!--***GENERATED***-->\n";

                strConGenerated += "<connectionStrings>\n";

                #region Without custom folder
                // Credlist must not be null, because reading Count on null throws before any
                // output is built.
                if (Credlist.Count <= 0)
                {

                    foreach (DeployClient tempclient in client)
                    {
                        foreach (var configuration in tempclient.configurationList)
                        {
                            // conf_type is compared with ordinal, case-sensitive equality, so
                            // "productionenvironment" would not match.
                            if (configuration.conf_type == environmentType)
                            {                               
                                foreach (DeployClientConfigurationDataBase dataBase in configuration.dbList)
                                {
                                    foreach (DeployClientConfigurationDataBaseCred cred in dataBase.credentialList)
                                    {
                                        // In this branch only default credentials are used,
                                        // meaning those with a null or empty id. Credentials that
                                        // carry an id are handled only when Credlist names them.
                                        if (string.IsNullOrEmpty(cred.databaseCredentialId))//DefaultCredencial
                                        {
                                            // A null, empty or "FALSE" (any case) linq value marks
                                            // a plain ADO.NET credential. Credentials with "TRUE"
                                            // are left to GenerateLinkConnString.
                                            if (String.IsNullOrEmpty(cred.linq) || cred.linq.ToUpper() == "FALSE")
                                            {

                                                // The type is matched case-insensitively. Any type
                                                // other than ORACLE or SQLSERVER throws "Invalid
                                                // Database", which abandons the whole file rather
                                                // than just this database.
                                                if (dataBase.type.ToUpper() == "ORACLE")
                                                {
                                                    foreach (var com in cred.companyList)
                                                    {

                                                        // The static object Equals compares the two strings
                                                        // by value. A company called SessionState gets a raw
                                                        // User Id, Password and Data Source string with no
                                                        // providerName instead of the OracleClient form.
                                                        if (!Equals(com.company, "SessionState"))
                                                        {
                                                            // The check searches the text built so far for the
                                                            // exact opening of an entry with this name and
                                                            // provider, so the first credential to claim a
                                                            // company name wins. For example, if two credentials
                                                            // both list company X, only the first one's server
                                                            // is written. Names differing only in case are both
                                                            // written, and empty company names are skipped.
                                                            if (!strConGenerated.Contains("<add name=\"" + com.company + "\" providerName=\"System.Data.OracleClient\" connectionString=\"") && !string.IsNullOrEmpty(com.company))
                                                            {

                                                                // SecurityElement.Escape turns &, <, >, " and ' into
                                                                // XML entities so the value fits inside the
                                                                // double-quoted attribute. The Oracle form of
                                                                // GetConnectionString ignores cred.catalog.
                                                                strConGenerated += "<add name=\"" + com.company + "\" providerName=\"System.Data.OracleClient\" connectionString=\"" + SecurityElement.Escape(GetConnectionString(GetDatabaseType(EnvironmentTypeDatabaseType.Oracle), cred.server, cred.user, cred.password, cred.catalog)) + "\" />\n";
                                                            }

                                                        }
                                                        else
                                                        {

                                                            // The duplicate check for SessionState entries looks
                                                            // for a different opening text, without
                                                            // providerName. It therefore only guards against a
                                                            // second SessionState entry.
                                                            if (!strConGenerated.Contains("<add name=\"" + com.company + "\" connectionString=\"User Id=") && !string.IsNullOrEmpty(com.company))
                                                            {

                                                                strConGenerated += "<add name=\"" + com.company + "\" connectionString=\"" + SecurityElement.Escape("User Id=" + cred.user + ";Password=" + cred.password + ";Data Source=" + cred.server) + "\" />";
                                                            }

                                                        }
                                                    }
                                                }
                                                else if (dataBase.type.ToUpper() == "SQLSERVER")
                                                {
                                                    foreach (var com in cred.companyList)
                                                    {
                                                        // The SQL Server form includes cred.catalog as
                                                        // Initial Catalog. Duplicates are detected by name
                                                        // together with the SqlClient provider text.
                                                        if (!strConGenerated.Contains("<add name=\"" + com.company + "\" providerName=\"System.Data.SqlClient\" connectionString=\"") && !string.IsNullOrEmpty(com.company))
                                                            strConGenerated += "<add name=\"" + com.company + "\" providerName=\"System.Data.SqlClient\" connectionString=\"" + SecurityElement.Escape(GetConnectionString(GetDatabaseType(EnvironmentTypeDatabaseType.SQLServer), cred.server, cred.user, cred.password, cred.catalog)) + "\"/>\n";
                                                    }
                                                }
                                                else
                                                {
                                                    // This throw is caught by the method's own catch, so
                                                    // the caller sees no exception, only a logged
                                                    // warning and a missing file.
                                                    throw new Exception("Invalid Database");
                                                }
                                            }
                                        }
                                        
                                    }
                                }
                                // Only the first configuration of the chosen environment type in
                                // each client is used. Any later configuration with the same
                                // conf_type is ignored.
                                break;
                            }
                        }
                    }
                }
                #endregion
                #region With Custom folder
                else
                {
                    // The outer loop runs over Credlist, so entries appear grouped in Credlist
                    // order. The full client tree is walked again for each requested credential
                    // id.
                    foreach (DeployDefinitionTasksGenConnFoldersCred custem in Credlist)
                    {
                        
                        foreach (DeployClient tempclient in client)
                        {
                            foreach (var configuration in tempclient.configurationList)
                            {
                                if (configuration.conf_type == environmentType)
                                {
                                    foreach (DeployClientConfigurationDataBase dataBase in configuration.dbList)
                                    {
                                        foreach (DeployClientConfigurationDataBaseCred cred in dataBase.credentialList)
                                        {
                                            // Both ids are upper-cased before comparing, so every
                                            // credential in a matching configuration must have a
                                            // non-null databaseCredentialId here, or ToUpper
                                            // throws and the file is abandoned.
                                            if (cred.databaseCredentialId.ToUpper() == custem.databaseCredentialId.ToUpper())
                                            {

                                                if (String.IsNullOrEmpty(cred.linq) || cred.linq.ToUpper() == "FALSE")
                                                {
                                                    // The Oracle and SessionState handling below matches
                                                    // the default-credential branch, so the same
                                                    // first-wins duplicate rules apply across all
                                                    // Credlist entries in one file.
                                                    if (dataBase.type.ToUpper() == "ORACLE")
                                                    {
                                                        foreach (var com in cred.companyList)
                                                        {

                                                            if (!Equals(com.company, "SessionState"))
                                                            {
                                                                if (!strConGenerated.Contains("<add name=\"" + com.company + "\" providerName=\"System.Data.OracleClient\" connectionString=\"") && !string.IsNullOrEmpty(com.company))
                                                                {

                                                                    strConGenerated += "<add name=\"" + com.company + "\" providerName=\"System.Data.OracleClient\" connectionString=\"" + SecurityElement.Escape(GetConnectionString(GetDatabaseType(EnvironmentTypeDatabaseType.Oracle), cred.server, cred.user, cred.password, cred.catalog)) + "\" />\n";
                                                                }


                                                            }
                                                            else
                                                            {
                                                                if (!strConGenerated.Contains("<add name=\"" + com.company + "\" connectionString=\"User Id=") && !string.IsNullOrEmpty(com.company))
                                                                {

                                                                    strConGenerated += "<add name=\"" + com.company + "\" connectionString=\"" + SecurityElement.Escape("User Id=" + cred.user + ";Password=" + cred.password + ";Data Source=" + cred.server) + "\" />";
                                                                }


                                                            }
                                                        }
                                                    }
                                                    else if (dataBase.type.ToUpper() == "SQLSERVER")
                                                    {
                                                        foreach (var com in cred.companyList)
                                                        {
                                                            if (!strConGenerated.Contains("<add name=\"" + com.company + "\" providerName=\"System.Data.SqlClient\" connectionString=\""))
                                                                strConGenerated += "<add name=\"" + com.company + "\" providerName=\"System.Data.SqlClient\" connectionString=\"" + SecurityElement.Escape(GetConnectionString(GetDatabaseType(EnvironmentTypeDatabaseType.SQLServer), cred.server, cred.user, cred.password, cred.catalog)) + "\"/>\n";
                                                        }
                                                    }
                                                    else
                                                    {
                                                        throw new Exception("Invalid Database");
                                                    }
                                                }

                                               
                                            }
                                           
                                        }
                                    }
                                    // As in the default branch, only the first matching
                                    // configuration per client contributes for each Credlist
                                    // entry.
                                    break;
                                }
                            }
                         }

                     }


                }
                #endregion

               

                // The closing tag is appended only after every branch has completed. A throw
                // earlier leaves no file, because of the delete above.
                strConGenerated += "</connectionStrings>";

                // The V2 writer takes the absolute path from connectionStringsGenerateInfo instead
                // of resolving a path relative to the installer directory.
                CreateConnectionStringsFileV2(strConGenerated, connectionStringsGenerateInfo.FullName);
               

            }
            catch (Exception ex)
            {
                //To Register in log
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.GenerateSimpleConnString.001 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, System.Diagnostics.EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Writes the EntityClient (LINQ) entries for the credentials named in Credlist. Each
        /// Credlist entry also supplies the prefix, prefixOnly flag and connectionStringMetadata.
        /// With an empty Credlist the file still gets written, holding only the marker and an empty
        /// connectionStrings element.
        /// </summary>
        private void GenerateLinkConnString(string product, string installer_folder, string folder, List<DeployDefinitionTasksGenConnFoldersCred> Credlist)
        {
            try
            {
                List<DeployClient> client;

                string environmentType = "";

                // The environment choice follows the same radio-button order as
                // GenerateSimpleConnString, so both files come from the same configuration type.
                if (RB_PRODUTION.Checked)
                {
                    environmentType = "ProductionEnvironment";
                }
                else if (RB_UPGRADE.Checked)
                {
                    environmentType = "QualityEnvironment";

                }
                else if (RB_DEV.Checked)
                {
                    environmentType = "DevelopmentEnvironment";
                }



                FileInfo connectionStringsGenerateInfo = new FileInfo(installer_folder + "\\\\" + folder + "\\ConnectionStrings.config");

                // As in GenerateSimpleConnString, the old file is removed first, so a failure
                // further on leaves no file behind.
                if (connectionStringsGenerateInfo.Exists)
                {
                    connectionStringsGenerateInfo.Delete();
                }

                // A product name missing from productList makes FindIndex return -1, and the
                // indexer throws into the catch below.
                client = productList[productList.FindIndex(x => x.product_name == product)].deployClient;

                string strConGenerated = string.Empty;
                
                strConGenerated = "<!--***GENERATED***-->\n";

                strConGenerated += "<connectionStrings>\n";              

                #region With custom folder
                // Unlike the simple generator, there is no default-credential pass here. Entries
                // exist only for credentials selected through Credlist.
                if (Credlist.Count > 0)
                {
                    foreach (DeployDefinitionTasksGenConnFoldersCred custem in Credlist)
                    {
                        foreach (DeployClient tempclient in client)
                        {
                            foreach (var configuration in tempclient.configurationList)
                            {
                                if (configuration.conf_type == environmentType)
                                {
                                    foreach (DeployClientConfigurationDataBase dataBase in configuration.dbList)
                                    {
                                        foreach (DeployClientConfigurationDataBaseCred cred in dataBase.credentialList)
                                        {

                                            // Only credentials whose linq is "TRUE" in any case
                                            // are used. A null linq or a null id on any credential
                                            // visited here makes ToUpper throw and abandons the
                                            // file.
                                            if (cred.databaseCredentialId.ToUpper() == custem.databaseCredentialId.ToUpper() && cred.linq.ToUpper() == "TRUE")
                                            {

                                                // A type other than ORACLE or SQLSERVER throws
                                                // "Invalid Database" below, ending generation for
                                                // every remaining Credlist entry.
                                                if (dataBase.type.ToUpper() == "ORACLE")
                                                {
                                                    
                                                    #region Generate prefix and prefix prefix
                                                    // Any prefixOnly value other than "FALSE" in any
                                                    // case, including "TRUE", adds an entry named just
                                                    // by the prefix, once per file because of the
                                                    // Contains check. A null prefixOnly throws, since it
                                                    // is upper-cased before the other tests.
                                                    if (custem.prefixOnly.ToUpper() != "FALSE" && !strConGenerated.Contains("<add name=\"" + custem.prefix + "\" connectionString=\"metadata=") && !string.IsNullOrEmpty(custem.prefix))
                                                    {
                                                        // Inner quotes are written as &quot; because the
                                                        // whole value sits inside a double-quoted XML
                                                        // attribute. The single quotes around the provider
                                                        // string need no escaping.
                                                        strConGenerated += "<add name=\"" + custem.prefix + "\" connectionString=\"metadata=" + custem.connectionStringMetadata + ";provider=Oracle.DataAccess.Client;provider connection string='data source=&quot;" + SecurityElement.Escape(cred.server) + "&quot;;password=" + SecurityElement.Escape(cred.password) + ";persist security info=True;user id=" + SecurityElement.Escape(cred.user) + "'\" providerName=\"System.Data.EntityClient\" />\n";
                                                    }
                                                    // Per-company entries are written even when
                                                    // prefixOnly is set. For example, prefix "M" with
                                                    // companies A and B yields entries "M", "M_A" and
                                                    // "M_B", while an empty prefix yields just "A" and
                                                    // "B".
                                                    foreach (var com in cred.companyList)
                                                    {
                                                        var prefValue = "";
                                                        
                                                        
                                                        if (!String.IsNullOrEmpty(custem.prefix))
                                                        {
                                                            prefValue = custem.prefix + "_" + com.company;
                                                        }
                                                        else
                                                        {
                                                            prefValue = com.company;
                                                        }
                                                        
                                                        
                                                        // Duplicates are detected by name plus the start of
                                                        // the metadata value, regardless of provider. A
                                                        // second credential producing the same prefValue is
                                                        // therefore skipped.
                                                        if (!strConGenerated.Contains("<add name=\"" + prefValue + "\" connectionString=\"metadata=") && !string.IsNullOrEmpty(prefValue))
                                                        {
                            
                                                        // The provider connection string is wrapped in
                                                        // single quotes, with the data source between &quot;
                                                        // entities. Only server, password and user are
                                                        // escaped, and the catalog is not written.
                                                        strConGenerated += "<add name=\"" + prefValue + "\" connectionString=\"metadata=" + custem.connectionStringMetadata + ";provider=Oracle.DataAccess.Client;provider connection string='data source=&quot;" + SecurityElement.Escape(cred.server) + "&quot;;password=" + SecurityElement.Escape(cred.password) + ";persist security info=True;user id=" + SecurityElement.Escape(cred.user) + "'\" providerName=\"System.Data.EntityClient\" />\n";
                                                        }

                                                    }
                                                    #endregion
                                                }
                                                else if (dataBase.type.ToUpper() == "SQLSERVER")
                                                {
                                                    #region Generate prefix and prefix prefix
                                                    // The SQL Server path has the same prefix logic as
                                                    // Oracle. Only the provider name inside the
                                                    // connection string changes.
                                                    if (custem.prefixOnly.ToUpper() != "FALSE" && !strConGenerated.Contains("<add name=\"" + custem.prefix + "\" connectionString=\"metadata=") && !string.IsNullOrEmpty(custem.prefix))
                                                    {
                                                        strConGenerated += "<add name=\"" + custem.prefix + "\" connectionString=\"metadata=" + custem.connectionStringMetadata + ";provider=System.Data.SqlClient;provider connection string='data source=&quot;" + SecurityElement.Escape(cred.server) + "&quot;;password=" + SecurityElement.Escape(cred.password) + ";persist security info=True;user id=" + SecurityElement.Escape(cred.user) + "'\" providerName=\"System.Data.EntityClient\" />\n";
                                                    }
                                                    foreach (var com in cred.companyList)
                                                    {
                                                        var prefValue = "";


                                                        if (!String.IsNullOrEmpty(custem.prefix))
                                                        {
                                                            prefValue = custem.prefix + "_" + com.company;
                                                        }
                                                        else
                                                        {
                                                            prefValue = com.company;
                                                        }


                                                        if (!strConGenerated.Contains("<add name=\"" + prefValue + "\" connectionString=\"metadata=") && !string.IsNullOrEmpty(prefValue))
                                                        {

                                                            // The SQL Server EntityClient entry also omits
                                                            // Initial Catalog, so the database used comes only
                                                            // from the server and login defaults.
                                                            strConGenerated += "<add name=\"" + prefValue + "\" connectionString=\"metadata=" + custem.connectionStringMetadata + ";provider=System.Data.SqlClient;provider connection string='data source=&quot;" + SecurityElement.Escape(cred.server) + "&quot;;password=" + SecurityElement.Escape(cred.password) + ";persist security info=True;user id=" + SecurityElement.Escape(cred.user) + "'\" providerName=\"System.Data.EntityClient\" />\n";
                                                        }

                                                    }
                                                    #endregion
                                                }
                                                else
                                                {
                                                    throw new Exception("Invalid Database");
                                                }
                                            }                                        
                                        }
                                    }
                                    // Each client contributes only its first configuration of the
                                    // selected environment type for each Credlist entry.
                                    break;
                                }
                            }
                        }
                    }
                }
                #endregion



                strConGenerated += "</connectionStrings>";

                // The full path from FileInfo is passed unchanged, so no installer-relative
                // resolution happens here.
                CreateConnectionStringsFileV2(strConGenerated, connectionStringsGenerateInfo.FullName);


            }
            catch (Exception ex)
            {
                //To Register in log
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.GenerateSimpleConnString.001 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, System.Diagnostics.EventLogEntryType.Warning, "ERR");
            }
        }


        /// <summary>
        /// Writes the text to item\ConnectionStrings.config, with item taken as relative to the
        /// installer's directory. GetFullPath resolves any "." or ".." segments. A failure is
        /// logged with the item name and not rethrown.
        /// </summary>
        private void CreateConnectionStringsFile(string connectionString, string item)
        {
            try
            {
                string normalized = Path.GetFullPath(Path.Combine(GetInstallerPath(), Path.Combine(item, "ConnectionStrings.config")));
                if (File.Exists(normalized))
                {
                    // Setting Normal clears ReadOnly and the other attributes. Without this,
                    // WriteAllText on a read-only file throws UnauthorizedAccessException.
                    File.SetAttributes(normalized, FileAttributes.Normal);
                }
                // WriteAllText creates the file or truncates an existing one and writes UTF-8
                // without a byte order mark.
                File.WriteAllText(normalized, connectionString);
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("Error write connection strings file" + item + " err:" + ex.Message, System.Diagnostics.EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Same write as CreateConnectionStringsFile, but item is the complete file path as given,
        /// used by the Generate methods, which already build an absolute path.
        /// </summary>
        private void CreateConnectionStringsFileV2(string connectionString, string item)
        {
            try
            {
                if (File.Exists(item))
                {
                    File.SetAttributes(item, FileAttributes.Normal);
                }
                File.WriteAllText(item, connectionString);
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("Error write connection strings file" + item + " err:" + ex.Message, System.Diagnostics.EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Appends entries for credentials marked ToConnectionString that have no custom credential
        /// id. When linq is true, only Linq credentials produce EntityClient entries. When linq is
        /// false, only non-Linq credentials produce ADO.NET entries, so mismatched pairs add
        /// nothing. There is no duplicate check and no opening or closing tag; the caller supplies
        /// those. An unknown database type throws out of this method.
        /// </summary>
        private void AppendConnectionStrings(EnvironmentType env, bool linq, ref string content, InstallerGlobalVars globalVars)
        {

           

            foreach (CredencialType cred in env.Database.Credencial)
            {
                

                if (cred.ToConnectionString && String.IsNullOrEmpty(cred.CustomDatabaseCredentialId))
                {
                    foreach (string company in cred.Company)
                    {
                        if (linq && cred.Linq)
                        {
                            string metadata = string.Empty;

                            // The metadata comes from a global variable keyed by the database
                            // type. Any exception during the lookup, for example First finding no
                            // entry for the key, falls back to the fixed values in the catch.
                            try
                            {
                                if (env.Database.Type == EnvironmentTypeDatabaseType.Oracle)
                                {
                                    metadata = GetGlobalVar(env, "LINQ_METADATA_ORACLE", globalVars);
                                }
                                else if (env.Database.Type == EnvironmentTypeDatabaseType.SQLServer)
                                {
                                    metadata = GetGlobalVar(env, "LINQ_METADATA_TSQL", globalVars);
                                }
                            }
                            catch
                            {
                                if (env.Database.Type == EnvironmentTypeDatabaseType.Oracle)
                                {
                                    // The fallback values start with their own "metadata=" prefix,
                                    // and the entries below append metadata directly after
                                    // connectionString=". A global variable used here therefore
                                    // has to carry that prefix too.
                                    metadata = @"metadata=~\bin\PEMDataModel.csdl|~\bin\PEMDataModel.ssdl|~\bin\PEMDataModel.msl";
                                }
                                else if (env.Database.Type == EnvironmentTypeDatabaseType.SQLServer)
                                {
                                    metadata = @"metadata=~\bin\PEMDataModel_sqlserver.csdl|~\bin\PEMDataModel_sqlserver.ssdl|~\bin\PEMDataModel_sqlserver.msl";
                                }
                            }

                            // For a database type that is neither Oracle nor SQL Server, metadata
                            // stays empty and the throw below fires for the first company.
                            if (env.Database.Type == EnvironmentTypeDatabaseType.Oracle)
                            {
                                // The Oracle EntityClient entry uses the same layout as
                                // GenerateLinkConnString: data source in &quot; pairs and the
                                // whole provider string in single quotes.
                                content += @"<add name=""" + company + @""" " + @"connectionString=""" + metadata + @";provider=Oracle.DataAccess.Client;provider connection string='data source=&quot;" + SecurityElement.Escape(cred.Server) + @"&quot;;password=" + SecurityElement.Escape(cred.Password) + @";persist security info=True;user id=" + SecurityElement.Escape(cred.User) + @"'"" " + @"providerName=""System.Data.EntityClient"" />" + "\n";
                            }
                            else if (env.Database.Type == EnvironmentTypeDatabaseType.SQLServer)
                            {
                                // The SQL Server provider string reuses the full plain connection
                                // string and appends App=EntityFramework inside the &quot; pair.
                                content += "<add name=\"" + company + "\" " + "connectionString=\"" + metadata + ";provider=System.Data.SqlClient;provider connection string=&quot;" + SecurityElement.Escape(GetConnectionString(GetDatabaseType(env.Database.Type), cred.Server, cred.User, cred.Password, cred.Catalog)) + ";App=EntityFramework&quot;\" " + "providerName=\"System.Data.EntityClient\" />";
                            }
                            else
                            {
                                throw new Exception("Invalid Database");
                            }
                        }
                        else if ((linq == false) && (cred.Linq == false))
                        {
                            // The non-LINQ output matches GenerateSimpleConnString, including the
                            // SessionState special case, but duplicates are not filtered here.
                            if (env.Database.Type == EnvironmentTypeDatabaseType.Oracle)
                            {
                                if (Equals(company, "SessionState"))
                                    content += "<add name=\"" + company + "\" connectionString=\"" + SecurityElement.Escape("User Id=" + cred.User + ";Password=" + cred.Password + ";Data Source=" + cred.Server) + "\" />";
                                else
                                {
                                    content += "<add name=\"" + company + "\" " + "providerName=\"System.Data.OracleClient\" " + "connectionString=\"" + SecurityElement.Escape(GetConnectionString(GetDatabaseType(env.Database.Type), cred.Server, cred.User, cred.Password, cred.Catalog)) + "\" />\n";
                                }
                            }
                            else if (env.Database.Type == EnvironmentTypeDatabaseType.SQLServer)
                            {
                                // The SQL Server entry writes the full GetConnectionString result,
                                // including Initial Catalog and MultipleActiveResultSets.
                                content += "<add name=\"" + company + "\" providerName=\"System.Data.SqlClient\" connectionString=\"" + SecurityElement.Escape(GetConnectionString(GetDatabaseType(env.Database.Type), cred.Server, cred.User, cred.Password, cred.Catalog)) + "\"/>\n";
                            }
                            else
                            {
                                throw new Exception("Invalid Database");
                            }
                        }
                    }
                }
            }
        }

       
        /// <summary>
        /// Builds a provider-specific ADO.NET connection string by plain concatenation. For
        /// example, SQLServer with server "db1", user "u", password "p" and catalog "Sales" gives
        /// "Data Source=db1;Initial Catalog=Sales;User
        /// ID=u;Password=p;MultipleActiveResultSets=True". The Oracle form ignores catalog.
        /// </summary>
        public static string GetConnectionString(DatabaseType type, string server,
                    string user, string password, string catalog)
        {
            if (type == DatabaseType.Oracle)
            {
                return "server=" + server + ";uid=" + user + ";pwd=" + password;
            }
            else if (type == DatabaseType.SQLServer)
            {
                return "Data Source=" + server + ";Initial Catalog=" + catalog + ";User ID=" + user + ";Password=" + password + ";MultipleActiveResultSets=True";
            }
            else
            {
                // DatabaseType.Other, which GetDatabaseType returns for unmapped values, ends up
                // here, so callers throw for unknown database kinds.
                throw new Exception("Invalid Database");
            }
        }

        /// <summary>
        /// Maps the environment model's database enum onto DatabaseType. Every unmapped value
        /// becomes Other, which GetConnectionString rejects.
        /// </summary>
        protected static DatabaseType GetDatabaseType(EnvironmentTypeDatabaseType databaseType)
        {
            switch (databaseType)
            {
                case EnvironmentTypeDatabaseType.Oracle:
                    return DatabaseType.Oracle;
                case EnvironmentTypeDatabaseType.SQLServer:
                    return DatabaseType.SQLServer;
                default:
                    return DatabaseType.Other;
            }
        }



        /// <summary>
        /// Resolves the global variable whose Key equals replaceWith. If that entry names a
        /// LocalConfig key that exists in the environment dictionary, the environment's value is
        /// used instead. Either value then goes through ReplaceVariables. For example, an entry
        /// with Value "x#PORT#" and no LocalConfig on an IIS port of 80 returns "x80".
        /// </summary>
        public string GetGlobalVar(EnvironmentType environment, string replaceWith, InstallerGlobalVars globalVars)
        {
            InstallerGlobalVarsEntry entry;
            string tempConnString;
            // First throws InvalidOperationException when no entry has this key.
            // AppendConnectionStrings relies on that exception to fall back to its built-in
            // metadata.
            entry = globalVars.Entry.First(a => a.Key == replaceWith);


            tempConnString = entry.Value;

            if (!String.IsNullOrEmpty(entry.LocalConfig))
            {

                // A LocalConfig naming a key that is missing from the environment dictionary is
                // ignored, and the global value is used.
                if (environment.Dictionary.Entry.Exists(a => a.Key == entry.LocalConfig))
                {
                    return ReplaceKeyWithVariables(environment, entry.LocalConfig);
                }

            }


            return ReplaceVariables(environment, tempConnString);
        }


        /// <summary>
        /// Returns the environment dictionary value for the given key after placeholder
        /// substitution. First throws when the key is absent, and the exception propagates to the
        /// caller.
        /// </summary>
        public string ReplaceKeyWithVariables(EnvironmentType environment, string replaceWith)
        {


            string value;
            value = environment.Dictionary.Entry.First(a => a.Key == replaceWith).Value;



            return ReplaceVariables(environment, value);
        }




        /// <summary>
        /// Replaces each known #TOKEN# in turn and returns the result. Any exception, including an
        /// environment with no IIS entry, is logged and turned into an empty string.
        /// </summary>
        private string ReplaceVariables(EnvironmentType environment, string keyWithVariables)
        {
            try
            {

                // IIS[0] is read before the empty-input test, so even a null or empty input
                // returns "" through the catch when the IIS collection is empty.
                var iis = environment.IIS[0];

                if (string.IsNullOrEmpty(keyWithVariables)) return keyWithVariables;
                string finalKey = keyWithVariables;

                // Machine name and FQN come from static caches, so they are looked up only once
                // per process.
                if (finalKey.Contains("#MACHINE_FQN#")) finalKey = finalKey.Replace("#MACHINE_FQN#", GetMachineFQN());
                if (finalKey.Contains("#MACHINE_NAME#")) finalKey = finalKey.Replace("#MACHINE_NAME#", GetMachineName());


                if (finalKey.Contains("#PORT#")) finalKey = finalKey.Replace("#PORT#", iis.Port);
                if (finalKey.Contains("#DEFAULTPOOLNAME#"))
                {

                    finalKey = finalKey.Replace("#DEFAULTPOOLNAME#", iis.ApplicationPool);
                }
                // #NUMBER_GUID# becomes the current local hour and minute in 24-hour form. For
                // example, 14:05 gives "1405", so values produced in the same minute are equal.
                if (finalKey.Contains("#NUMBER_GUID#")) finalKey = finalKey.Replace("#NUMBER_GUID#", string.Format("{0:HHmm}", DateTime.Now));

                // The IIS installation folder is taken as relative to the installer directory and
                // normalized to an absolute path.
                if (finalKey.Contains("#IISFullPath#")) finalKey = finalKey.Replace("#IISFullPath#",
                    Path.GetFullPath(Path.Combine(GetInstallerPath(), iis.InstalationFolder)));

                // #SERVER# is resolved through the environment's SERVER dictionary entry, which is
                // itself substituted. A missing SERVER key makes First throw, and the whole result
                // becomes "".
                if (finalKey.Contains("#SERVER#")) finalKey = finalKey.Replace("#SERVER#", ReplaceKeyWithVariables(environment, "SERVER"));


                // Clears eval vars (if they were set to evaluate before)..
                finalKey = finalKey.Replace("#DEFAULT_WEBPROXY#", "true");
                finalKey = finalKey.Replace("#PROXY_USER#", string.Empty);
                finalKey = finalKey.Replace("#PROXY_PASSWORD#", string.Empty);
                finalKey = finalKey.Replace("#PROXY_DOMAIN#", string.Empty);
                finalKey = finalKey.Replace("#PROXY_URI#", string.Empty);
                finalKey = finalKey.Replace("#PROXY_SERVER#", string.Empty);
                finalKey = finalKey.Replace("#PROXY_PORT#", string.Empty);


                return finalKey;


            }
            catch (Exception ex)
            {
                //To Register in log
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ReplaceVariables.001 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, System.Diagnostics.EventLogEntryType.Warning, "ERR");
                // Returning an empty string means a caller cannot tell a failed substitution from
                // an empty value.
                return "";
            }

        }

        /// <summary>
        /// Returns the host name qualified with the machine's DNS domain and caches it in the
        /// static machineFQN. For example, host "web01" in domain "corp.local" gives
        /// "web01.corp.local". With an empty domain name, Contains("") is true, so the bare host
        /// name is used.
        /// </summary>
        public static string GetMachineFQN()
        {
            if (machineFQN != null) return machineFQN;

            string fqn;
            string domainName = IPGlobalProperties.GetIPGlobalProperties().DomainName;
            string machineName = Dns.GetHostName();
            // Contains is a plain substring test, so a host name that already includes the domain
            // text anywhere is returned unchanged.
            if (!machineName.Contains(domainName))
                fqn = machineName + "." + domainName;
            else
                fqn = machineName;

   
                Form_Install_IIS_V3.machineFQN = fqn;
            return Form_Install_IIS_V3.machineFQN;
        }

        /// <summary>
        /// Caches Dns.GetHostName in the static machineName on first use. Later calls return the
        /// cached value even if the host is renamed.
        /// </summary>
        public static string GetMachineName()
        {
            if (machineName != null) return machineName;
            machineName = Dns.GetHostName();
            return machineName;
        }

        private void DecodeProxyUriServerAndPort(string proxyUri, out string server, out string port)
        {
            server = string.Empty;
            port = string.Empty;
            if (string.IsNullOrEmpty(proxyUri)) return;


            string _proxyUri = proxyUri;
            int idx = _proxyUri.IndexOf("://");
            if (idx > -1)
                _proxyUri = _proxyUri.Substring(idx + 3);

            idx = _proxyUri.IndexOf(':');
            string[] proxyUriParts = _proxyUri.Split(':');

            if (proxyUriParts.Length > 0) server = proxyUriParts[0];
            if (proxyUriParts.Length > 1) port = proxyUriParts[1];
        }

        /// <summary>
        /// Lazily caches the directory holding the executing assembly. All installer-relative paths
        /// in this class are combined onto this value.
        /// </summary>
        public string GetInstallerPath()
        {
            if (string.IsNullOrEmpty(installerPath))
            {
                installerPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            }

            return installerPath;
        }

        /// <summary>
        /// Appends entries for non-LINQ default credentials marked ToConnectionString, using the
        /// Oracle.DataAccess.Client provider name and a Data Source, User Id, Password string. Any
        /// non-Oracle database throws at its first non-LINQ company, and the exception is not
        /// caught here.
        /// </summary>
        private void AppendConnectionStringsOracleProvider(EnvironmentType env, ref string content)
        {
            foreach (CredencialType cred in env.Database.Credencial)
            {
                if (cred.ToConnectionString && String.IsNullOrEmpty(cred.CustomDatabaseCredentialId))
                {
                    foreach (string company in cred.Company)
                    {
                        if (cred.Linq == false)
                        {
                            if (env.Database.Type == EnvironmentTypeDatabaseType.Oracle)
                            {
                                content += "<add name=\"" + company + "\" providerName=\"Oracle.DataAccess.Client\" connectionString=\"" + SecurityElement.Escape("Data Source=" + cred.Server + ";User Id=" + cred.User + ";Password=" + cred.Password) + "\" />" + "\n";
                            }
                            else
                            {
                                throw new Exception("Invalid Database");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends non-LINQ Oracle entries only for credentials whose CustomDatabaseCredentialId is
        /// in credencialIdList. The match uses ordinal, case-sensitive Contains. SessionState gets
        /// the raw form, and a non-Oracle database throws to the caller.
        /// </summary>
        private void AppendConnectionStringCustomFolder(EnvironmentType env, ref string content, List<string> credencialIdList)
        {
            List<CredencialType> creList = env.Database.Credencial.Where(x => !string.IsNullOrEmpty(x.CustomDatabaseCredentialId) && credencialIdList.Contains(x.CustomDatabaseCredentialId)).ToList();


            foreach (CredencialType cred in creList)
            {
                if (cred.ToConnectionString)
                {
                    foreach (string company in cred.Company)
                    {
                        if (cred.Linq == false)
                        {
                            if (env.Database.Type == EnvironmentTypeDatabaseType.Oracle)
                            {
                                if (Equals(company, "SessionState"))
                                    content += "<add name=\"" + company + "\" connectionString=\"" + SecurityElement.Escape("User Id=" + cred.User + ";Password=" + cred.Password + ";Data Source=" + cred.Server) + "\" />";
                                else
                                {
                                    content += "<add name=\"" + company + "\" " + "providerName=\"System.Data.OracleClient\" " + "connectionString=\"" + SecurityElement.Escape(GetConnectionString(GetDatabaseType(env.Database.Type), cred.Server, cred.User, cred.Password, cred.Catalog)) + "\" />\n";
                                }
                            }
                            else
                            {
                                throw new Exception("Invalid Database");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each requested LINQ connection string, picks the Linq credentials with a matching
        /// DatabaseCredentialId and appends Oracle EntityClient entries. Unlike
        /// GenerateLinkConnString, PrefixOnly emits only the prefix entry, with no per-company
        /// entries. Errors are logged, and content keeps whatever was appended before the failure.
        /// </summary>
        private void LinqConnectionStrings_AppendConnectionStrings(EnvironmentType env, List<InstallerDeploymentDescriptorTaskGenerateLinqConnectionStringsConnectionString> connectionsStringList, ref string content)
        {
            try
            {
                foreach (InstallerDeploymentDescriptorTaskGenerateLinqConnectionStringsConnectionString conString in connectionsStringList)
                {
                    
                    // The query is lazy and runs when the foreach below enumerates it. Each match
                    // is reduced to its companies, server, user and password.
                    IEnumerable<CredentialInfo<List<string>, string, string, string>> creList = env.Database.Credencial.Where(x => x.DatabaseCredentialId == conString.DatabaseCredentialId && x.Linq == true)
                        .Select(x => new CredentialInfo<List<string>, string, string, string>(x.Company, x.Server, x.User, x.Password));
                   
                    foreach (CredentialInfo<List<string>, string, string, string> cred in creList)
                    {
                        List<string> company = cred.Company;

                        // The single placeholder element makes the loop run exactly once. Its text
                        // never appears, because the prefix replaces it below.
                        if (conString.PrefixOnly)
                            company = new List<string> { "DEFAULT" };

                        foreach (string comp in company)
                        {
                            string prefix = comp;

                            // With PrefixOnly the name is just Prefix. Otherwise, for example,
                            // prefix "M" and company "A" give "M_A", and an empty prefix gives
                            // "A".
                            if (conString.PrefixOnly)
                                prefix = conString.Prefix;
                            else if (!string.IsNullOrEmpty(conString.Prefix))
                                prefix = conString.Prefix + "_" + prefix;
                            if (env.Database.Type == EnvironmentTypeDatabaseType.Oracle)
                            {
                                content += "<add name=\"" + prefix + "\" connectionString=\"metadata=" + conString.ConnectionStringMetadata + ";provider=Oracle.DataAccess.Client;provider connection string='data source=&quot;" + SecurityElement.Escape(cred.Server) + "&quot;;password=" + SecurityElement.Escape(cred.Password) + ";persist security info=True;user id=" + SecurityElement.Escape(cred.User) + "'\" providerName=\"System.Data.EntityClient\" />" + "\n";
                            }
                            else
                            {
                                // This is thrown for any non-Oracle database and caught below.
                                // Entries already added to content for earlier credentials stay in
                                // place.
                                throw new Exception("Tipo de BD não suportado.");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                //To Register in log
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LinqConnectionStrings_AppendConnectionStrings.001 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, System.Diagnostics.EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Performs the same installer-relative write as CreateConnectionStringsFile, differing
        /// only in the logged message.
        /// </summary>
        private void LinqConnectionStrings_CreateConnectionStringsFile(string connectionString, string item)
        {
            try
            {
                string normalized = Path.GetFullPath(Path.Combine(GetInstallerPath(), Path.Combine(item, "ConnectionStrings.config")));
                if (File.Exists(normalized))
                {
                    File.SetAttributes(normalized, FileAttributes.Normal);
                }
                File.WriteAllText(normalized, connectionString);
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LinqConnectionStrings_CreateConnectionStringsFile.001 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, System.Diagnostics.EventLogEntryType.Warning, "ERR");  
            }
        }

        /// <summary>
        /// searchFor is a regular expression; '$' in replaceWith is doubled so that the value is
        /// written as it stands. Returns false on any read or write error instead of throwing.
        /// </summary>
        private bool Replace(string fileRelativePath, string searchFor, string replaceWith, string installer_folder)
        {
            // fileRelativePath is resolved against installer_folder and normalized, so ".."
            // segments can leave that folder.
            string relFilePathNormalized = Path.GetFullPath(Path.Combine(installer_folder, fileRelativePath));

            try
            {
                // The whole file is read and the reader closed before the writer opens the same
                // path. The writer truncates on open, so the text must already be in memory.
                StreamReader reader = new StreamReader(relFilePathNormalized);
                string content = reader.ReadToEnd();
                reader.Close();
                reader.Dispose();
                // Doubling "$" stops Regex treating it as a group reference. For example,
                // replaceWith "p$1" becomes "p$$1", which inserts the literal text "p$1".
                content = Regex.Replace(content, searchFor, replaceWith.Replace("$", "$$"));
                // StreamWriter(path) overwrites the file and writes UTF-8 without a byte order
                // mark, whatever encoding the reader detected.
                StreamWriter sw = new StreamWriter(relFilePathNormalized);
                sw.Write(content);
                sw.Close();
                sw.Dispose();
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion
    }
}
