/*
 * Turns a product's deployment settings into text substitutions and applies them to files on disk.
 * GetDictionaryGlobalVars gathers the product's global vars into one dictionary with uppercase
 * keys, together with machine, IIS, protocol, server, proxy and install-path defaults, and keeps
 * the first value stored for each key. ApplyGloBalVarsToDeployClient replaces #KEY# tokens in a
 * deploy-client file and writes it back, then reloads it and stores the result on the product in
 * productList. ApplyDictionaryToFolder walks a directory tree and replaces raw keys in .config,
 * .xml and .ssdl files, and GetValueFromDictionary is a case-insensitive lookup. Failures are
 * logged rather than rethrown, so callers get an empty dictionary or no further changes instead of
 * an exception.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.IO.Compression;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Web.Services.Protocols;
using System.ServiceProcess;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Ionic.Zip;
using Microsoft.Web.Administration;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices.ComTypes;
using System.Data.SqlClient;
using System.Diagnostics.Eventing.Reader;

namespace SyraZo.Tools.ConfigDeployIIS
{
    public partial class Form_Install_IIS_V3 : Form
    {
        #region Implementacao logica

        /// <summary>
        /// Builds the name-to-value map for one product, keyed by uppercase name. Every Add is
        /// guarded by ContainsKey, so the first source that supplies a key wins. The product's own
        /// global vars come first and therefore override every default added later. Example: a
        /// global var "Port" = "9090" stores PORT = "9090", and the IIS port read further down is
        /// ignored for PORT, while AI_PORT still takes the IIS port unless it is also defined. If
        /// the product, the environment's configuration, the first deploy client or its first IIS
        /// entry cannot be found, the outer catch returns an empty dictionary.
        /// </summary>
        private Dictionary<string, string> GetDictionaryGlobalVars(string product)
        {
            try
            {
                Dictionary<string, string> tmpGlobalVars = new Dictionary<string, string>();
                // Stays empty when none of the three radio buttons is checked. Then no
                // configuration matches below, FindIndex gives -1 and the indexer throws, so the
                // method ends in the outer catch with an empty result.
                string ConfigurationType = "";
                if (RB_PRODUTION.Checked)
                {
                    ConfigurationType = "ProductionEnvironment";
                }
                else if (RB_UPGRADE.Checked)
                {
                    ConfigurationType = "QualityEnvironment";
                }
                else if (RB_DEV.Checked)
                {
                    ConfigurationType = "DevelopmentEnvironment";
                }


                // Looks the product up by exact, case-sensitive product_name. An unknown product
                // gives index -1 and an exception that the outer catch handles.
                Product tmpProduct = productList[productList.FindIndex(x => x.product_name == product)];
                DeployDefinition deployDefinition = tmpProduct.deployDefinition;
                // Failures while reading the global vars, such as a null list or a null key, are
                // swallowed here. Entries added before the failure stay, and building continues
                // with the defaults below.
                try
                {
                    // Each entry is stored under its uppercase key and again with _PROD, _DEV and
                    // _QUAL suffixes, all with the same value, so templates written for any
                    // environment resolve to it. Example: key "Db_Host" with value "srv01" yields
                    // DB_HOST, DB_HOST_PROD, DB_HOST_DEV and DB_HOST_QUAL, each "srv01". Keys that
                    // differ only by case collapse into one, and the earliest entry keeps it. An
                    // explicit entry DB_HOST_PROD that comes later in the list is ignored, because
                    // the derived key already exists.
                    foreach (DeployDefinitionGlobalVarsEntry entry in deployDefinition.globalVarsEntryList)
                    {
                        if (!tmpGlobalVars.ContainsKey(entry.key.ToUpper()))
                        {
                            tmpGlobalVars.Add(entry.key.ToUpper(), entry.value);
                        }
                        if (!tmpGlobalVars.ContainsKey(entry.key.ToUpper() + "_PROD"))
                        {
                            tmpGlobalVars.Add(entry.key.ToUpper() + "_PROD", entry.value);
                        }
                        if (!tmpGlobalVars.ContainsKey(entry.key.ToUpper() + "_DEV"))
                        {
                            tmpGlobalVars.Add(entry.key.ToUpper() + "_DEV", entry.value);
                        }
                        if (!tmpGlobalVars.ContainsKey(entry.key.ToUpper() + "_QUAL"))
                        {
                            tmpGlobalVars.Add(entry.key.ToUpper() + "_QUAL", entry.value);
                        }
                        // The database user for this product also fills the generic DB_USER_QUAL,
                        // DB_USER_PROD and DB_USER_DEV keys. Example: product "Portal" with key
                        // "db_user_portal" = "appuser" sets all three to "appuser", unless an
                        // earlier entry already claimed them.
                        if (entry.key.ToUpper() == "DB_USER_" + product.ToUpper())
                        {
                            if (!tmpGlobalVars.ContainsKey("DB_USER_QUAL"))
                            {
                                tmpGlobalVars.Add("DB_USER_QUAL", entry.value);
                            }
                            if (!tmpGlobalVars.ContainsKey("DB_USER_PROD"))
                            {
                                tmpGlobalVars.Add("DB_USER_PROD", entry.value);
                            }
                            if (!tmpGlobalVars.ContainsKey("DB_USER_DEV"))
                            {
                                tmpGlobalVars.Add("DB_USER_DEV", entry.value);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }

                tmpProduct = productList[productList.FindIndex(x => x.product_name == product)];
                List<DeployClient> deployClient = tmpProduct.deployClient;
                // Only the first deploy client is used; an empty list throws and ends in the outer
                // catch.
                DeployClient deployClientCur = deployClient[0];
                // Picks the configuration whose conf_type equals the environment name chosen by
                // the radio buttons. The match is exact and case-sensitive, and the first match
                // wins.
                DeployClientConfiguration curDeployClientConfiguration = deployClientCur.configurationList[deployClientCur.configurationList.FindIndex(x => x.conf_type == ConfigurationType)];
                // Only the first IIS entry of that configuration supplies the port and application
                // pool used below.
                DeployClientConfigurationIIS curDeployClientConfigurationIIS = curDeployClientConfiguration.iisList[0];

                // Each default is added twice, once plain and once with an AI_ prefix, both with
                // the same value. Each name is checked on its own, so a global var can override
                // one name of the pair while the other keeps the default.
                if (!tmpGlobalVars.ContainsKey("MACHINE_FQN"))
                {
                    tmpGlobalVars.Add("MACHINE_FQN", GetMachineFQN());
                }
                if (!tmpGlobalVars.ContainsKey("AI_MACHINE_FQN"))
                {
                    tmpGlobalVars.Add("AI_MACHINE_FQN", GetMachineFQN());
                }
                if (!tmpGlobalVars.ContainsKey("MACHINE_NAME"))
                {
                    tmpGlobalVars.Add("MACHINE_NAME", GetMachineName());
                }
                if (!tmpGlobalVars.ContainsKey("AI_MACHINE_NAME"))
                {
                    tmpGlobalVars.Add("AI_MACHINE_NAME", GetMachineName());
                }

                // The port is stored as the text found in the IIS entry, without parsing or
                // validation.
                if (!tmpGlobalVars.ContainsKey("PORT"))
                {
                    tmpGlobalVars.Add("PORT", curDeployClientConfigurationIIS.port);
                }
                if (!tmpGlobalVars.ContainsKey("AI_PORT"))
                {
                    tmpGlobalVars.Add("AI_PORT", curDeployClientConfigurationIIS.port);
                }

                if (!tmpGlobalVars.ContainsKey("DEFAULTPOOLNAME"))
                {
                    tmpGlobalVars.Add("DEFAULTPOOLNAME", curDeployClientConfigurationIIS.applicationPool);
                }
                if (!tmpGlobalVars.ContainsKey("AI_DEFAULTPOOLNAME"))
                {
                    tmpGlobalVars.Add("AI_DEFAULTPOOLNAME", curDeployClientConfigurationIIS.applicationPool);
                }

                // The local time down to the millisecond, zero-padded. Example: 2024-03-05
                // 14:05:07.042 gives "20240305140507042".
                string tmpDTS = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                // This timestamp is taken when the dictionary is built.
                // ApplyGloBalVarsToDeployClient takes its own, so the two values differ unless
                // both calls fall in the same millisecond.
                if (!tmpGlobalVars.ContainsKey("NUMBER_GUID"))
                {
                    tmpGlobalVars.Add("NUMBER_GUID", tmpDTS);
                }
                if (!tmpGlobalVars.ContainsKey("AI_NUMBER_GUID"))
                {
                    tmpGlobalVars.Add("AI_NUMBER_GUID", tmpDTS);
                }
                // The value keeps the #PROTOCOL# and #SERVER# tokens literally and fills in only
                // the port, so a later replacement pass has to expand them. Example: port "8080"
                // gives "#PROTOCOL#://#SERVER#:8080/".
                if (!tmpGlobalVars.ContainsKey("SERVER_KEY"))
                {
                    tmpGlobalVars.Add("SERVER_KEY", "#PROTOCOL#://#SERVER#:" + curDeployClientConfigurationIIS.port + "/");
                }
                if (!tmpGlobalVars.ContainsKey("AI_SERVER_KEY"))
                {
                    tmpGlobalVars.Add("AI_SERVER_KEY", "#PROTOCOL#://#SERVER#:" + curDeployClientConfigurationIIS.port + "/");
                }


                // A global var named PROTOCOL, AI_PROTOCOL, SERVER or AI_SERVER already added above
                // keeps its value, like every other key here.
                if (curDeployClientConfiguration.dictionaryList.Exists(d => d.key.ToUpper() == "PROTOCOL_DEV".ToUpper()))
                {
                    // The first key found in the fixed order PROTOCOL_DEV, PROTOCOL_PROD,
                    // PROTOCOL_QUAL, PROTOCOL decides, whichever environment is selected. Key
                    // comparison ignores case, and FindIndex takes the first entry with that key.
                    // Example: a configuration holding both PROTOCOL_PROD = "https" and PROTOCOL =
                    // "http" yields "https".
                    if (!tmpGlobalVars.ContainsKey("PROTOCOL")) tmpGlobalVars.Add("PROTOCOL", curDeployClientConfiguration.dictionaryList[curDeployClientConfiguration.dictionaryList.FindIndex(d => d.key.ToUpper() == "PROTOCOL_DEV".ToUpper())].value);
                    if (!tmpGlobalVars.ContainsKey("AI_PROTOCOL")) tmpGlobalVars.Add("AI_PROTOCOL", curDeployClientConfiguration.dictionaryList[curDeployClientConfiguration.dictionaryList.FindIndex(d => d.key.ToUpper() == "PROTOCOL_DEV".ToUpper())].value);
                }
                else if (curDeployClientConfiguration.dictionaryList.Exists(d => d.key.ToUpper() == "PROTOCOL_PROD".ToUpper()))
                {
                    if (!tmpGlobalVars.ContainsKey("PROTOCOL")) tmpGlobalVars.Add("PROTOCOL", curDeployClientConfiguration.dictionaryList[curDeployClientConfiguration.dictionaryList.FindIndex(d => d.key.ToUpper() == "PROTOCOL_PROD".ToUpper())].value);
                    if (!tmpGlobalVars.ContainsKey("AI_PROTOCOL")) tmpGlobalVars.Add("AI_PROTOCOL", curDeployClientConfiguration.dictionaryList[curDeployClientConfiguration.dictionaryList.FindIndex(d => d.key.ToUpper() == "PROTOCOL_PROD".ToUpper())].value);
                }
                else if (curDeployClientConfiguration.dictionaryList.Exists(d => d.key.ToUpper() == "PROTOCOL_QUAL".ToUpper()))
                {
                    if (!tmpGlobalVars.ContainsKey("PROTOCOL")) tmpGlobalVars.Add("PROTOCOL", curDeployClientConfiguration.dictionaryList[curDeployClientConfiguration.dictionaryList.FindIndex(d => d.key.ToUpper() == "PROTOCOL_QUAL".ToUpper())].value);
                    if (!tmpGlobalVars.ContainsKey("AI_PROTOCOL")) tmpGlobalVars.Add("AI_PROTOCOL", curDeployClientConfiguration.dictionaryList[curDeployClientConfiguration.dictionaryList.FindIndex(d => d.key.ToUpper() == "PROTOCOL_QUAL".ToUpper())].value);
                }
                else if (curDeployClientConfiguration.dictionaryList.Exists(d => d.key.ToUpper() == "PROTOCOL".ToUpper()))
                {
                    if (!tmpGlobalVars.ContainsKey("PROTOCOL")) tmpGlobalVars.Add("PROTOCOL", curDeployClientConfiguration.dictionaryList[curDeployClientConfiguration.dictionaryList.FindIndex(d => d.key.ToUpper() == "PROTOCOL".ToUpper())].value);
                    if (!tmpGlobalVars.ContainsKey("AI_PROTOCOL")) tmpGlobalVars.Add("AI_PROTOCOL", curDeployClientConfiguration.dictionaryList[curDeployClientConfiguration.dictionaryList.FindIndex(d => d.key.ToUpper() == "PROTOCOL".ToUpper())].value);
                }
                else
                {
                    // With none of the four keys present in the configuration, plain http is
                    // assumed.
                    if (!tmpGlobalVars.ContainsKey("PROTOCOL")) tmpGlobalVars.Add("PROTOCOL", "http");
                    if (!tmpGlobalVars.ContainsKey("AI_PROTOCOL")) tmpGlobalVars.Add("AI_PROTOCOL", "http");
                }

                // The server follows the same order and rules as the protocol: SERVER_DEV,
                // SERVER_PROD, SERVER_QUAL, then SERVER, else localhost.
                if (curDeployClientConfiguration.dictionaryList.Exists(d => d.key.ToUpper() == "SERVER_DEV".ToUpper()))
                {
                    if (!tmpGlobalVars.ContainsKey("SERVER")) tmpGlobalVars.Add("SERVER", curDeployClientConfiguration.dictionaryList[curDeployClientConfiguration.dictionaryList.FindIndex(d => d.key.ToUpper() == "SERVER_DEV".ToUpper())].value);
                    if (!tmpGlobalVars.ContainsKey("AI_SERVER")) tmpGlobalVars.Add("AI_SERVER", curDeployClientConfiguration.dictionaryList[curDeployClientConfiguration.dictionaryList.FindIndex(d => d.key.ToUpper() == "SERVER_DEV".ToUpper())].value);
                }
                else if (curDeployClientConfiguration.dictionaryList.Exists(d => d.key.ToUpper() == "SERVER_PROD".ToUpper()))
                {
                    if (!tmpGlobalVars.ContainsKey("SERVER")) tmpGlobalVars.Add("SERVER", curDeployClientConfiguration.dictionaryList[curDeployClientConfiguration.dictionaryList.FindIndex(d => d.key.ToUpper() == "SERVER_PROD".ToUpper())].value);
                    if (!tmpGlobalVars.ContainsKey("AI_SERVER")) tmpGlobalVars.Add("AI_SERVER", curDeployClientConfiguration.dictionaryList[curDeployClientConfiguration.dictionaryList.FindIndex(d => d.key.ToUpper() == "SERVER_PROD".ToUpper())].value);
                }
                else if (curDeployClientConfiguration.dictionaryList.Exists(d => d.key.ToUpper() == "SERVER_QUAL".ToUpper()))
                {
                    if (!tmpGlobalVars.ContainsKey("SERVER")) tmpGlobalVars.Add("SERVER", curDeployClientConfiguration.dictionaryList[curDeployClientConfiguration.dictionaryList.FindIndex(d => d.key.ToUpper() == "SERVER_QUAL".ToUpper())].value);
                    if (!tmpGlobalVars.ContainsKey("AI_SERVER")) tmpGlobalVars.Add("AI_SERVER", curDeployClientConfiguration.dictionaryList[curDeployClientConfiguration.dictionaryList.FindIndex(d => d.key.ToUpper() == "SERVER_QUAL".ToUpper())].value);
                }
                else if (curDeployClientConfiguration.dictionaryList.Exists(d => d.key.ToUpper() == "SERVER".ToUpper()))
                {
                    if (!tmpGlobalVars.ContainsKey("SERVER")) tmpGlobalVars.Add("SERVER", curDeployClientConfiguration.dictionaryList[curDeployClientConfiguration.dictionaryList.FindIndex(d => d.key.ToUpper() == "SERVER".ToUpper())].value);
                    if (!tmpGlobalVars.ContainsKey("AI_SERVER")) tmpGlobalVars.Add("AI_SERVER", curDeployClientConfiguration.dictionaryList[curDeployClientConfiguration.dictionaryList.FindIndex(d => d.key.ToUpper() == "SERVER".ToUpper())].value);
                }
                else
                {
                    if (!tmpGlobalVars.ContainsKey("SERVER")) tmpGlobalVars.Add("SERVER", "localhost");
                    if (!tmpGlobalVars.ContainsKey("AI_SERVER")) tmpGlobalVars.Add("AI_SERVER", "localhost");
                }

                // The proxy defaults use the default web proxy and leave every explicit proxy
                // setting empty, so tokens for them resolve to nothing rather than staying in the
                // text.
                if (!tmpGlobalVars.ContainsKey("DEFAULT_WEBPROXY"))
                {
                    tmpGlobalVars.Add("DEFAULT_WEBPROXY", "true");
                }
                if (!tmpGlobalVars.ContainsKey("PROXY_USER"))
                {
                    tmpGlobalVars.Add("PROXY_USER", string.Empty);
                }
                if (!tmpGlobalVars.ContainsKey("PROXY_DOMAIN"))
                {
                    tmpGlobalVars.Add("PROXY_DOMAIN", string.Empty);
                }
                if (!tmpGlobalVars.ContainsKey("PROXY_URI"))
                {
                    tmpGlobalVars.Add("PROXY_URI", string.Empty);
                }
                if (!tmpGlobalVars.ContainsKey("PROXY_SERVER"))
                {
                    tmpGlobalVars.Add("PROXY_SERVER", string.Empty);
                }
                if (!tmpGlobalVars.ContainsKey("PROXY_PORT"))
                {
                    tmpGlobalVars.Add("PROXY_PORT", string.Empty);
                }
                // All install-path names share one value, the INSTALL_FOLDER setting joined to the
                // product name with a backslash. Example: INSTALL_FOLDER "D:\Sites" and product
                // "Portal" give "D:\Sites\Portal". GetConfigValue is called again for every key.
                if (!tmpGlobalVars.ContainsKey("CAMINHO_IIS"))
                {
                    tmpGlobalVars.Add("CAMINHO_IIS", GetConfigValue("INSTALL_FOLDER") + @"\" + product);
                }
                if (!tmpGlobalVars.ContainsKey("CAMINHO_IIS_PROD"))
                {
                    tmpGlobalVars.Add("CAMINHO_IIS_PROD", GetConfigValue("INSTALL_FOLDER") + @"\" + product);
                }
                if (!tmpGlobalVars.ContainsKey("CAMINHO_IIS_DEV"))
                {
                    tmpGlobalVars.Add("CAMINHO_IIS_DEV", GetConfigValue("INSTALL_FOLDER") + @"\" + product);
                }
                if (!tmpGlobalVars.ContainsKey("CAMINHO_IIS_QUAL"))
                {
                    tmpGlobalVars.Add("CAMINHO_IIS_QUAL", GetConfigValue("INSTALL_FOLDER") + @"\" + product);
                }
                if (!tmpGlobalVars.ContainsKey("AI_CAMINHO_IIS"))
                {
                    tmpGlobalVars.Add("AI_CAMINHO_IIS", GetConfigValue("INSTALL_FOLDER") + @"\" + product);
                }

                if (!tmpGlobalVars.ContainsKey("INSTALL_PATH_IIS"))
                {
                    tmpGlobalVars.Add("INSTALL_PATH_IIS", GetConfigValue("INSTALL_FOLDER") + @"\" + product);
                }
                if (!tmpGlobalVars.ContainsKey("INSTALL_PATH_IIS_PROD"))
                {
                    tmpGlobalVars.Add("INSTALL_PATH_IIS_PROD", GetConfigValue("INSTALL_FOLDER") + @"\" + product);
                }
                if (!tmpGlobalVars.ContainsKey("INSTALL_PATH_IIS_DEV"))
                {
                    tmpGlobalVars.Add("INSTALL_PATH_IIS_DEV", GetConfigValue("INSTALL_FOLDER") + @"\" + product);
                }
                if (!tmpGlobalVars.ContainsKey("INSTALL_PATH_IIS_QUAL"))
                {
                    tmpGlobalVars.Add("INSTALL_PATH_IIS_QUAL", GetConfigValue("INSTALL_FOLDER") + @"\" + product);
                }
                if (!tmpGlobalVars.ContainsKey("AI_INSTALL_PATH_IIS"))
                {
                    tmpGlobalVars.Add("AI_INSTALL_PATH_IIS", GetConfigValue("INSTALL_FOLDER") + @"\" + product);
                }

                // Every known product, not only the current one, maps its uppercase name, and AI_
                // plus that name, to the uppercase name itself, so tokens naming other products
                // resolve too. A global var already using such a name keeps its value.
                foreach (Product tmpProductCur in productList){
                    if (!tmpGlobalVars.ContainsKey(tmpProductCur.product_name.ToUpper() ))
                    {
                        tmpGlobalVars.Add(tmpProductCur.product_name.ToUpper(), tmpProductCur.product_name.ToUpper());
                    }
                    if (!tmpGlobalVars.ContainsKey("AI_" + tmpProductCur.product_name.ToUpper()))
                    {
                        tmpGlobalVars.Add("AI_" + tmpProductCur.product_name.ToUpper(), tmpProductCur.product_name.ToUpper());
                    }
                }
                
                return tmpGlobalVars;
            }
            catch (Exception err)
            {
                // Errors go to the form log and, as a warning, to the Windows event log. The line
                // number comes from frame 0 of a StackTrace built inside this catch block, so it
                // points at the catch rather than at the throwing statement, and it is 0 when no
                // symbol file is available.
                InsertLog(product, LogLevel.ERROR.ToString(), err.Message, LogColor.E.ToString());
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.GetDictionaryGlobalVars.001 (Line:" + new StackTrace(new StackFrame(0, true)).GetFrame(0).GetFileLineNumber() + ") - " + err.Message, EventLogEntryType.Warning, "ERR");
                // Callers receive an empty dictionary rather than null, so a failure shows up as
                // missing keys instead of a null reference.
                return new Dictionary<string, string>();
            }
        }


        /// <summary>
        /// Rewrites the given deploy-client file in place and then reloads it into the product.
        /// Substitution is sequential string replacement on the whole text, so a value that itself
        /// contains a token such as #SERVER# can be expanded by a later step. Unlike
        /// GetDictionaryGlobalVars, this method fixes the protocol and server to http and localhost
        /// instead of reading them from the configuration. If an exception occurs before the write,
        /// the file stays untouched. If LoadDeployClient fails after the write, the file is already
        /// changed but the product keeps its old deploy client list.
        /// </summary>
        private void ApplyGloBalVarsToDeployClient(string product, FileInfo file)
        {
            string tmpLogLevel = LogLevel.PREPARE_INSTALL_APPLY_GLOBAL_VARS.ToString();
            try
            {
                FileInfo tmpFileSource = new FileInfo(file.FullName);
                // The whole file is handled as one string. File.WriteAllText writes it back as
                // UTF-8 without a byte order mark, whatever encoding it was read in.
                string str = File.ReadAllText(tmpFileSource.FullName);
                Product tmpProduct = productList[productList.FindIndex(x => x.product_name == product)];
                DeployDefinition deployDefinition = tmpProduct.deployDefinition;
                // The global vars run first, so a global var named like a fixed token, for example
                // PROTOCOL, replaces that token before the fixed values below get the chance.
                // Within the loop an earlier entry consumes its tokens, so for duplicate keys the
                // first entry wins, as in GetDictionaryGlobalVars.
                foreach (DeployDefinitionGlobalVarsEntry entry in deployDefinition.globalVarsEntryList)
                {
                    InsertLog(product, tmpLogLevel, "APPLY KEY " + entry.key + " WITH VALUE " + entry.value + " TO FILE " + tmpFileSource.FullName, LogColor.S.ToString());
                    // Three spellings are tried: as written, all uppercase and all lowercase.
                    // String.Replace is ordinal and case-sensitive. Example: key "DbHost" matches
                    // #DbHost#, #DBHOST# and #dbhost#, but not #Dbhost#.
                    str = str.Replace("#" + entry.key + "#", entry.value);
                    str = str.Replace("#" + entry.key.ToUpper() + "#", entry.value);
                    str = str.Replace("#" + entry.key.ToLower() + "#", entry.value);

                    // The suffixes stay uppercase in all three spellings. Example: for key
                    // "DbHost" the token #dbhost_PROD# matches, but #dbhost_prod# does not.
                    str = str.Replace("#" + entry.key + "_PROD#", entry.value);
                    str = str.Replace("#" + entry.key.ToUpper() + "_PROD#", entry.value);
                    str = str.Replace("#" + entry.key.ToLower() + "_PROD#", entry.value);

                    str = str.Replace("#" + entry.key + "_DEV#", entry.value);
                    str = str.Replace("#" + entry.key.ToUpper() + "_DEV#", entry.value);
                    str = str.Replace("#" + entry.key.ToLower() + "_DEV#", entry.value);

                    str = str.Replace("#" + entry.key + "_QUAL#", entry.value);
                    str = str.Replace("#" + entry.key.ToUpper() + "_QUAL#", entry.value);
                    str = str.Replace("#" + entry.key.ToLower() + "_QUAL#", entry.value);

                    // Follows the same rule as GetDictionaryGlobalVars: the product's own database
                    // user also fills the generic DB_USER tokens for all three environments.
                    if (entry.key.ToUpper() == "DB_USER_" + product.ToUpper())
                    {
                        str = str.Replace("#DB_USER_QUAL#", entry.value);
                        str = str.Replace("#DB_USER_DEV#", entry.value);
                        str = str.Replace("#DB_USER_PROD#", entry.value);
                    }
                }

                // GetMachineFQN and GetMachineName are called once per token rather than cached.
                str = str.Replace("#MACHINE_FQN#", GetMachineFQN());
                str = str.Replace("#AI_MACHINE_FQN#", GetMachineFQN());
                str = str.Replace("#MACHINE_NAME#", GetMachineName());
                str = str.Replace("#AI_MACHINE_NAME#", GetMachineName());

                // The timestamp is taken once, so every #NUMBER_GUID# and #AI_NUMBER_GUID# in this
                // file gets the same value.
                string tmpDTS = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                str = str.Replace("#NUMBER_GUID#", tmpDTS );
                str = str.Replace("#AI_NUMBER_GUID#", tmpDTS );
                // Every protocol token, with or without a suffix or the AI_ prefix, becomes http
                // here.
                str = str.Replace("#PROTOCOL#", "http" );
                str = str.Replace("#PROTOCOL_DEV#", "http");
                str = str.Replace("#PROTOCOL_PROD#", "http");
                str = str.Replace("#PROTOCOL_QUAL#", "http");
                str = str.Replace("#AI_PROTOCOL#", "http");
                str = str.Replace("#AI_PROTOCOL_DEV#", "http");
                str = str.Replace("#AI_PROTOCOL_PROD#", "http");
                str = str.Replace("#AI_PROTOCOL_QUAL#", "http");
                // Only the unsuffixed server tokens are replaced. #SERVER_DEV# and similar tokens
                // stay in the text unless a global var of that name handled them above.
                str = str.Replace("#SERVER#", "localhost");
                str = str.Replace("#AI_SERVER#", "localhost");
                str = str.Replace("#DEFAULT_WEBPROXY#", "true");
                str = str.Replace("#PROXY_USER#", string.Empty);
                str = str.Replace("#PROXY_DOMAIN#", string.Empty);
                str = str.Replace("#PROXY_URI#", string.Empty);
                str = str.Replace("#PROXY_SERVER#", string.Empty);
                str = str.Replace("#PROXY_PORT#", string.Empty);
                // Path tokens get the same INSTALL_FOLDER\product value that
                // GetDictionaryGlobalVars uses.
                str = str.Replace("#CAMINHO_IIS#", GetConfigValue("INSTALL_FOLDER") + @"\" + product);
                str = str.Replace("#CAMINHO_IIS_PROD#", GetConfigValue("INSTALL_FOLDER") + @"\" + product);
                str = str.Replace("#CAMINHO_IIS_DEV#", GetConfigValue("INSTALL_FOLDER") + @"\" + product);
                str = str.Replace("#CAMINHO_IIS_QUAL#", GetConfigValue("INSTALL_FOLDER") + @"\" + product);
                str = str.Replace("#AI_CAMINHO_IIS#", GetConfigValue("INSTALL_FOLDER") + @"\" + product);

                str = str.Replace("#INSTALL_PATH_IIS#", GetConfigValue("INSTALL_FOLDER") + @"\" + product);
                str = str.Replace("#INSTALL_PATH_IIS_PROD#", GetConfigValue("INSTALL_FOLDER") + @"\" + product);
                str = str.Replace("#INSTALL_PATH_IIS_DEV#", GetConfigValue("INSTALL_FOLDER") + @"\" + product);
                str = str.Replace("#INSTALL_PATH_IIS_QUAL#", GetConfigValue("INSTALL_FOLDER") + @"\" + product);
                str = str.Replace("#AI_INSTALL_PATH_IIS#", GetConfigValue("INSTALL_FOLDER") + @"\" + product);
                // Tokens naming any known product, plain or with the AI_ prefix, become that
                // product's name in uppercase.
                foreach (Product tmpProductCur in productList)
                {
                    str = str.Replace("#" + tmpProductCur.product_name.ToUpper() + "#", tmpProductCur.product_name.ToUpper());
                    str = str.Replace("#AI_" + tmpProductCur.product_name.ToUpper() + "#", tmpProductCur.product_name.ToUpper());
                }
                // The file is overwritten before the reload, so LoadDeployClient parses the
                // substituted text.
                File.WriteAllText(tmpFileSource.FullName, str);

                List<DeployClient> tmpNewDeployClient = LoadDeployClient(file);
                tmpProduct = productList[productList.FindIndex(x => x.product_name == product)];
                tmpProduct.deployClient = tmpNewDeployClient;
                // Writing the updated item back through the indexer keeps the change whether
                // Product is a class or a struct.
                productList[productList.FindIndex(x => x.product_name == product)] = tmpProduct;
            }
            catch (Exception err)
            {
                // Failures are logged and swallowed, and no return value shows the caller that the
                // file or product was not updated.
                InsertLog(product, LogLevel.ERROR.ToString(), err.Message, LogColor.E.ToString());
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ApplyGloBalVarsToFile.001 (Line:" + new StackTrace(new StackFrame(0, true)).GetFrame(0).GetFileLineNumber() + ") - " + err.Message, EventLogEntryType.Warning, "ERR");
            }
        }
        
        /// <summary>
        /// Does a case-insensitive, linear search over dictionary.Entry and returns the first
        /// matching value. It returns an empty string both when no key matches and when the search
        /// throws, for example on a null dictionary, entry list or key. An existing entry with an
        /// empty value therefore looks the same as a missing one.
        /// </summary>
        private string GetValueFromDictionary(string replaceWith, EnvironmentTypeDictionary dictionary)
        {
            try
            {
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
        /// Recursively replaces every key of inDictionaryList with its value in each .config, .xml
        /// and .ssdl file of inDirToApply and its subfolders, writing the files in place. Keys are
        /// matched literally and case-sensitively, without # delimiters, in list order, so a short
        /// key that is part of a longer one changes the longer one first. Example: with keys "DB"
        /// then "DB_HOST", and "DB" mapping to "x", the text "DB_HOST" becomes "x_HOST", and
        /// "DB_HOST" no longer matches.
        /// </summary>
        private void ApplyDictionaryToFolder(DirectoryInfo inDirToApply, List<Dictionary> inDictionaryList,string product, EnvironmentType environmentCur)
        {
            string tmpLogLevel = LogLevel.PREPARE_INSTALL_APPLY_DICTIONARY.ToString();

            try
            {
                // Each file is read once, gets every replacement, and is written back once, even
                // when nothing changed.
                foreach (FileInfo tmpFile in inDirToApply.GetFiles("*.config"))
                {
                    string str = File.ReadAllText(tmpFile.FullName);
                    foreach (Dictionary item in inDictionaryList)
                    {
                        InsertLog(product, tmpLogLevel, "APPLY KEY " + item.key + " WITH VALUE " + item.value + " TO FILE " + tmpFile.FullName, LogColor.S.ToString());
                        // Every occurrence is replaced. A value that contains a later key is
                        // rewritten by that later key in turn.
                        str = str.Replace(item.key, item.value);
                    }
                    File.WriteAllText(tmpFile.FullName, str);
                }
                foreach (FileInfo tmpFile in inDirToApply.GetFiles("*.xml"))
                {
                    string str = File.ReadAllText(tmpFile.FullName);
                    foreach (Dictionary item in inDictionaryList)
                    {
                        InsertLog(product, tmpLogLevel, "APPLY KEY " + item.key + " WITH VALUE " + item.value + " TO FILE " + tmpFile.FullName, LogColor.S.ToString());
                        str = str.Replace(item.key, item.value);
                    }
                    File.WriteAllText(tmpFile.FullName, str);
                }
                foreach (FileInfo tmpFile in inDirToApply.GetFiles("*.ssdl"))
                {
                    string str = File.ReadAllText(tmpFile.FullName);
                    foreach (Dictionary item in inDictionaryList)
                    {
                        InsertLog(product, tmpLogLevel, "APPLY KEY " + item.key + " WITH VALUE " + item.value + " TO FILE " + tmpFile.FullName, LogColor.S.ToString());
                        str = str.Replace(item.key, item.value);
                    }
                    File.WriteAllText(tmpFile.FullName, str);
                }

                // Each recursive call has its own try block. A failure inside one subfolder is
                // logged there, and this loop goes on with the next subfolder. A failure in this
                // folder's own files skips its remaining files and all of its subfolders.
                foreach (DirectoryInfo tmpDirectory in inDirToApply.GetDirectories())
                {
                    ApplyDictionaryToFolder(tmpDirectory, inDictionaryList,product, environmentCur);
                }
            }
            catch (Exception err)
            {
                // Files rewritten before the failure keep their changes; nothing is rolled back.
                InsertLog(product, LogLevel.ERROR.ToString(), err.Message, LogColor.E.ToString());
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ApplyDictionaryToFolder.001 (Line:" + new StackTrace(new StackFrame(0, true)).GetFrame(0).GetFileLineNumber() + ") - " + err.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        #endregion Implementacao logica
    }
}
