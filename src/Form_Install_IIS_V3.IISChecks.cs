/*
 * Runs read-only checks against IIS configuration through Microsoft.Web.Administration's
 * ServerManager. The checks answer whether a port is free or bound to a site, whether an
 * application pool, site or application exists, and whether a pool's runtime version, bitness or
 * identity matches a requested value. Most methods open their own ServerManager, scan one
 * collection, dispose it and force a garbage collection, so no manager is shared between calls.
 * The pool, site and application existence checks switch to a remote server when the
 * VIRTUAL_SERVER config value is set, opening it under an Impersonator built from the
 * VIRTUAL_CRED_* values. Every method catches all exceptions, writes a warning to the event log
 * and returns false, so an error looks the same as a negative answer. Some checks read the form
 * controls UT_FRAMEWORK and UT_POOL_IDENTITY, while their V2 counterparts take the expected value
 * as a parameter.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.AccessControl;
using System.Web;
using System.Web.Hosting;
using System.Windows.Forms;

using GlintthHS.Tools.ConnectionGenerator;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;

using Microsoft.CSharp;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.Logging;
using Microsoft.Web.Administration;
using Microsoft.Win32;

using Newtonsoft.Json;

namespace SyraZo.Tools.ConfigDeployIIS
{
    public partial class Form_Install_IIS_V3 : Form
    {
        #region IIS
        /// <summary>
        /// Returns true only when no active TCP connection or listener and no IIS site binding uses
        /// the given port. Empty input, an invalid number or any error makes it return false.
        /// </summary>
        private bool VerifyPortIsAvaible(string Port)
        {
            // Convert.ToInt32 throws on text such as "abc" or on a number beyond the int range,
            // and the catch below turns that into false, the same answer as "port in use".
            try
            {
                if (String.IsNullOrEmpty(Port)) return false;
                // Example: "8080" becomes 8080. A number above 65535 still parses but can never
                // equal a real endpoint port, so it passes all three scans and returns true.
                int VPort = Convert.ToInt32(Port);

                // Starts as available, and each of the three scans below can only clear it, never
                // set it back.
                bool Verify = true;

                //SERVICOS E APPLICATION POOLS
                IPGlobalProperties ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
                // Any active TCP connection or listener whose local port matches makes the port
                // count as taken. This covers ports used by services and by running pools, not
                // just by configured IIS bindings.
                TcpConnectionInformation[] tcpConnInfoArray = ipGlobalProperties.GetActiveTcpConnections();
                // Every entry returned by GetActiveTcpConnections is checked, whatever its
                // connection state, and only its local port is compared.
                foreach (TcpConnectionInformation tcpi in tcpConnInfoArray)
                {
                    if (tcpi.LocalEndPoint.Port == VPort)
                    {
                        Verify = false;
                        break;
                    }
                }
                // Listeners are checked separately, because a port that is bound and listening
                // with no connection yet still counts as taken.
                foreach (IPEndPoint tcpl in ipGlobalProperties.GetActiveTcpListeners())
                {
                    if (tcpl.Port == VPort)
                    {
                        Verify = false;
                        break;
                    }
                }

                //SITES
                using (ServerManager iisManager = new ServerManager())
                {
                    // The break below leaves only the bindings loop. Later sites are still
                    // scanned, but once Verify is false nothing sets it back to true.
                    foreach (Site site in iisManager.Sites)
                    {
                        foreach (Microsoft.Web.Administration.Binding website in site.Bindings)
                        {
                            // Bindings without an endpoint are skipped. Example: port "80" against
                            // a binding on *:80 clears Verify.
                            if (website.EndPoint != null && website.EndPoint.Port == VPort)
                            {
                                Verify = false;
                                break;
                            }
                        }
                    }

                    // The manager is disposed here and then again when the using block ends.
                    iisManager.Dispose();
                    GC.Collect();
                }

                // Reached with true only if no connection, listener or site binding matched the
                // port.
                return Verify;
            }
            catch (Exception ex)
            {
                // StackFrame(0, true) reports the line of this catch only when debug symbols are
                // available, and reports 0 otherwise.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.VerifyPortIsAvaible.001" + " (Line:" + (new StackFrame(0, true)).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /// <summary>
        /// Returns true when the named site has a binding on the given port, which is the opposite
        /// sense to VerifyPortIsAvaible. Empty input or any error gives false.
        /// </summary>
        private bool VerifyPortForSite(string Port, string SiteName)
        {
            try
            {
                // Both values are required, so one empty argument is enough to answer false.
                if (String.IsNullOrEmpty(Port) || String.IsNullOrEmpty(SiteName)) return false;
                int VPort = Convert.ToInt32(Port);

                // Starts as not found, and only a matching binding sets it.
                bool Verify = false;

                //SITES
                using (ServerManager iisManager = new ServerManager())
                {
                    // The site is looked up by exact name. A name with no matching site ends in
                    // the catch, which returns false.
                    Site site = iisManager.Sites[SiteName];

                    foreach (Microsoft.Web.Administration.Binding website in site.Bindings)
                    {
                        // Example: port "443" with the site bound to *:443 gives true. A site
                        // bound only to 80 gives false.
                        if (website.EndPoint != null && website.EndPoint.Port == VPort)
                        {
                            Verify = true;
                            break;
                        }
                    }

                    iisManager.Dispose();
                    GC.Collect();
                }

                return Verify;
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.VerifyPortIsAvaible.001" + " (Line:" + (new StackFrame(0, true)).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /// <summary>
        /// Checks whether an application pool exists, locally or on VIRTUAL_SERVER, comparing names
        /// without regard to case. It writes BEGIN, END or ERROR rows through InsertLog under the
        /// POOL_EXISTS step for the given product.
        /// </summary>
        private bool VerifyPoolExists(string PoolName, string product)
        {
            string log_step = "POOL_EXISTS";
            try
            {
                // BEGIN is logged before the empty-name check, so an empty name leaves a BEGIN row
                // with no matching END.
                this.InsertLog(product, log_step, "BEGIN VERIFY POOL EXISTS " + PoolName, "S");

                if (String.IsNullOrEmpty(PoolName)) return false;
                bool VPoolName = false;

                // An empty VIRTUAL_SERVER setting selects the local IIS configuration. Any other
                // value is treated as a remote server name.
                if(String.IsNullOrEmpty(GetConfigValue("VIRTUAL_SERVER")))
                {
                    //Verifica POOL

                    using (ServerManager iisManager = new ServerManager())
                    {
                        GC.Collect();
                        // Both names are upper-cased, so "DefaultAppPool" matches
                        // "defaultapppool".
                        VPoolName = iisManager.ApplicationPools.Any(t => t.Name.ToUpper() == PoolName.ToUpper());

                        iisManager.Dispose();
                        GC.Collect();
                    }
                }
                else
                {
                    // The impersonator is created before OpenRemote, so the remote connection runs
                    // under the VIRTUAL_CRED_* account. The using blocks close the manager first
                    // and the impersonation last.
                    using (Impersonator imp = new Impersonator(GetConfigValue("VIRTUAL_CRED_USER"), GetConfigValue("VIRTUAL_CRED_DOMAIN"), GetConfigValue("VIRTUAL_CRED_PWD")))
                    {
                        //Verifica POOL
                        using (ServerManager iisManager = ServerManager.OpenRemote(GetConfigValue("VIRTUAL_SERVER")))
                        {
                            GC.Collect();
                            VPoolName = iisManager.ApplicationPools.Any(t => t.Name.ToUpper() == PoolName.ToUpper());

                            iisManager.Dispose();
                            GC.Collect();
                        }
                    }
                }
                
                this.InsertLog(product, log_step, "END VERIFY POOL EXISTS " + PoolName, "S");

                return VPoolName;
            }
            catch (Exception ex)
            {
                // The error row goes to InsertLog in addition to the event log, so the product log
                // shows that the check failed.
                this.InsertLog(product, log_step, "ERROR VERIFY POOL EXISTS " + PoolName, "S");
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.VerifyPoolExists.001" + " (Line:" + (new StackFrame(0, true)).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /// <summary>
        /// Checks whether a site with the given name exists, locally or on VIRTUAL_SERVER, ignoring
        /// case. Empty input or any error gives false.
        /// </summary>
        private bool VerifyWebSiteExists(string SiteName)
        {
            try
            {
                if (String.IsNullOrEmpty(SiteName)) return false;
                bool VWebSite = false;

                if(String.IsNullOrEmpty(GetConfigValue("VIRTUAL_SERVER")))
                {
                    using (ServerManager iisManager = new ServerManager())
                    {
                        // The sites are copied into a List so that Exists can take a
                        // case-insensitive predicate. Example: "Default Web Site" matches "DEFAULT
                        // WEB SITE".
                        List<Site> collection = iisManager.Sites.ToList();
                        if (collection.Exists(x => x.Name.ToUpper() == SiteName.ToUpper()))
                        {
                            VWebSite = true;
                        }

                        iisManager.Dispose();
                        GC.Collect();
                    }
                }
                else
                {
                    // Only this remote branch sets process-wide COM security before connecting. It
                    // uses Connect authentication and the Anonymous impersonation level.
                    Unmanaged.CoInitializeSecurity(
                                        IntPtr.Zero,
                                        -1,
                                        IntPtr.Zero,
                                        IntPtr.Zero,
                                        Unmanaged.RpcAuthnLevel.Connect,
                                        Unmanaged.RpcImpLevel.Anonymous,
                                        IntPtr.Zero,
                                        Unmanaged.EoAuthnCap.None,
                                        IntPtr.Zero);


                    // The impersonator is created before OpenRemote, so the remote connection uses
                    // the VIRTUAL_CRED_* account.
                    using (Impersonator imp = new Impersonator(GetConfigValue("VIRTUAL_CRED_USER"), GetConfigValue("VIRTUAL_CRED_DOMAIN"), GetConfigValue("VIRTUAL_CRED_PWD")))
                    {

                        using (ServerManager iisManager = ServerManager.OpenRemote(GetConfigValue("VIRTUAL_SERVER")))
                        {
                            List<Site> collection = iisManager.Sites.ToList();
                            if (collection.Exists(x => x.Name.ToUpper() == SiteName.ToUpper()))
                            {
                                VWebSite = true;
                            }


                            iisManager.Dispose();
                            GC.Collect();
                        }
                    }
                }
                

                return VWebSite;
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.VerifyWebSiteExists.001" + " (Line:" + (new StackFrame(0, true)).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /// <summary>
        /// Checks whether the named site, matched ignoring case, has an application at the path
        /// built from VirtualDir. The local or remote server is chosen the same way as in
        /// VerifyWebSiteExists.
        /// </summary>
        private bool VerifyVirtualDirExists(string SiteName, string VirtualDir)
        {
            try
            {
                // Returns false here only when both values are empty. One empty value still goes
                // on to the lookup.
                if (String.IsNullOrEmpty(SiteName) && String.IsNullOrEmpty(VirtualDir)) return false;
                bool VWebSite = false;

                if(String.IsNullOrEmpty(GetConfigValue("VIRTUAL_SERVER")))
                {
                    using (ServerManager iisManager = new ServerManager())
                    {
                        List<Site> collection = iisManager.Sites.ToList();
                        if (collection.Exists(x => x.Name.ToUpper() == SiteName.ToUpper()))
                        {
                            // The index from FindIndex in the copied list is reused as a position
                            // in iisManager.Sites. This depends on ToList keeping the collection's
                            // order.
                            var col = iisManager.Sites[collection.FindIndex(x => x.Name.ToUpper() == SiteName.ToUpper())].Applications;
                            var Apps = col.ToList();
                            // Backslashes become slashes and a leading slash is added. Example:
                            // "App\Sub" becomes "/App/Sub" and matches an application path
                            // "/app/sub", because both sides are upper-cased.
                            if (Apps.Exists(x => x.Path.ToUpper() == ("/" + VirtualDir.Replace("\\", "/")).ToUpper()))
                            {
                                VWebSite = true;
                            }
                        }

                        iisManager.Dispose();
                        GC.Collect();
                    }
                }
                else
                {
                    // OpenRemote
                    using (Impersonator imp = new Impersonator(GetConfigValue("VIRTUAL_CRED_USER"), GetConfigValue("VIRTUAL_CRED_DOMAIN"), GetConfigValue("VIRTUAL_CRED_PWD")))
                    {
                        // The remote branch repeats the local lookup under the impersonated
                        // account.
                        using (ServerManager iisManager = ServerManager.OpenRemote(GetConfigValue("VIRTUAL_SERVER")))
                        {
                            List<Site> collection = iisManager.Sites.ToList();
                            if (collection.Exists(x => x.Name.ToUpper() == SiteName.ToUpper()))
                            {
                                var col = iisManager.Sites[collection.FindIndex(x => x.Name.ToUpper() == SiteName.ToUpper())].Applications;
                                var Apps = col.ToList();
                                if (Apps.Exists(x => x.Path.ToUpper() == ("/" + VirtualDir.Replace("\\", "/")).ToUpper()))
                                {
                                    VWebSite = true;
                                }
                            }

                            iisManager.Dispose();
                            GC.Collect();
                        }
                    }
                }

                return VWebSite;
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.VerifyVirtualDirExists.001" + " (Line:" + (new StackFrame(0, true)).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /// <summary>
        /// Reports whether the named pool has Enable32BitAppOnWin64 set. The name must match
        /// exactly, including case.
        /// </summary>
        private bool VerifyPool32Bits(string PoolName)
        {
            try
            {
                if (String.IsNullOrEmpty(PoolName)) return false;
                // Starts as true, so a pool name that matches no pool returns true.
                bool VPoolName = true;

                //Verifica POOL
                using (ServerManager iisManager = new ServerManager())
                {
                    foreach (ApplicationPool pool in iisManager.ApplicationPools)
                    {
                        if (pool.Name == PoolName)
                        {
                            // Example: a pool with the flag set gives true, and one without it
                            // gives false. The break stops at the first pool with that name.
                            if (pool.Enable32BitAppOnWin64 == true)
                            {
                                VPoolName = true;
                            }
                            else
                            {
                                VPoolName = false;
                            }
                            break;
                        }
                    }

                    iisManager.Dispose();
                    GC.Collect();
                }

                return VPoolName;
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.VerifyPool32Bits.001" + " (Line:" + (new StackFrame(0, true)).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /// <summary>
        /// Compares the named pool's managed runtime version with the value chosen in UT_FRAMEWORK.
        /// It returns true when they match or when no pool has that exact name.
        /// </summary>
        private bool VerifyPoolFrameWork(string PoolName)
        {
            try
            {
                if (String.IsNullOrEmpty(PoolName)) return false;
                bool strFrameWork = true;
                string strFrameWorkValue = "";

                // Maps the combo text to the string IIS stores as the runtime version. Only these
                // exact, case-sensitive texts are recognised.
                if (UT_FRAMEWORK.Text == "v4.0")
                {
                    strFrameWorkValue = "v4.0";
                }
                else if (UT_FRAMEWORK.Text == "v2.0")
                {
                    strFrameWorkValue = "v2.0";
                }
                else if (UT_FRAMEWORK.Text == "No Managed Code")
                {
                    // IIS stores No Managed Code as an empty runtime version.
                    strFrameWorkValue = "";
                }
                else
                {
                    // The placeholder matches no runtime version IIS uses, so any unrecognised
                    // selection makes an existing pool fail the check.
                    strFrameWorkValue = "UNDIFINED";
                }

                //Verifica POOL
                using (ServerManager iisManager = new ServerManager())
                {
                    foreach (ApplicationPool pool in iisManager.ApplicationPools)
                    {
                        if (pool.Name == PoolName)
                        {
                            // Example: "v4.0" is selected and the pool runs "v4.0", giving true.
                            // If the pool runs "v2.0", the result is false.
                            if (pool.ManagedRuntimeVersion == strFrameWorkValue)
                            {
                                strFrameWork = true;
                            }
                            else
                            {
                                strFrameWork = false;
                            }
                            break;
                        }
                    }

                    iisManager.Dispose();
                    GC.Collect();
                }

                return strFrameWork;
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.VerifyPoolFrameWork.001" + " (Line:" + (new StackFrame(0, true)).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /// <summary>
        /// Works like VerifyPoolFrameWork but takes the expected framework as a parameter instead
        /// of reading UT_FRAMEWORK. The same exact texts are recognised.
        /// </summary>
        private bool VerifyPoolFrameWorkV2(string PoolName, string Framework)
        {
            try
            {
                if (String.IsNullOrEmpty(PoolName)) return false;
                bool strFrameWork = true;
                string strFrameWorkValue = "";

                // A null Framework matches none of the texts and falls through to the placeholder,
                // so an existing pool then gives false.
                if (Framework == "v4.0")
                {
                    strFrameWorkValue = "v4.0";
                }
                else if (Framework == "v2.0")
                {
                    strFrameWorkValue = "v2.0";
                }
                else if (Framework == "No Managed Code")
                {
                    // "No Managed Code" is stored by IIS as an empty runtime version.
                    strFrameWorkValue = "";
                }
                else
                {
                    strFrameWorkValue = "UNDIFINED";
                }

                //Verifica POOL
                using (ServerManager iisManager = new ServerManager())
                {
                    foreach (ApplicationPool pool in iisManager.ApplicationPools)
                    {
                        if (pool.Name == PoolName)
                        {
                            // Example: Framework "No Managed Code" and a pool with an empty
                            // runtime version give true.
                            if (pool.ManagedRuntimeVersion == strFrameWorkValue)
                            {
                                strFrameWork = true;
                            }
                            else
                            {
                                strFrameWork = false;
                            }
                            break;
                        }
                    }

                    iisManager.Dispose();
                    GC.Collect();
                }

                return strFrameWork;
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.VerifyPoolFrameWorkV2.001" + " (Line:" + (new StackFrame(0, true)).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        private bool VerifyPoolArchitecture(string PoolName)
        {
            try
            {
                return false;
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.VerifyPoolArchitecture.001" + " (Line:" + (new StackFrame(0, true)).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }
        
        /// <summary>
        /// Returns false when the pool's 32-bit flag disagrees with the requested architecture. The
        /// value is compared ignoring case, and any value other than "x86" is treated as "x64". A
        /// pool that is not found gives true.
        /// </summary>
        private bool VerifyPoolArchitectureV2(string PoolName, string Architecture)
        {
            try
            {
                // A null Architecture makes ToUpper throw, and the catch returns false.
                if (String.IsNullOrEmpty(PoolName)) return false;
                string strArchitectureValue = "";

                // Example: "x86", "X86" and "x86 " are all possible inputs. Only the first two map
                // to x86, and "x86 " with its trailing space falls to x64.
                if (Architecture.ToUpper() == "X86")
                {
                    strArchitectureValue = "x86";
                }
                else if (Architecture.ToUpper() == "X64")
                {
                    strArchitectureValue = "x64";
                }
                else
                {
                    strArchitectureValue = "x64";
                }

                //Verifica POOL
                using (ServerManager iisManager = new ServerManager())
                {
                    // There is no break, so every pool is scanned. A mismatch returns from inside
                    // the using block, which still disposes the manager.
                    foreach (ApplicationPool pool in iisManager.ApplicationPools)
                    {
                        if (pool.Name == PoolName)
                        {
                            // A pool marked 32-bit fails a request for x64.
                            if (pool.Enable32BitAppOnWin64 == true && strArchitectureValue == "x64")
                            {
                                return false;
                            }

                            // A pool not marked 32-bit fails a request for x86. Example: "X86"
                            // against such a pool gives false.
                            if (pool.Enable32BitAppOnWin64 == false && strArchitectureValue == "x86")
                            {
                                return false;
                            }

                        }
                    }

                    iisManager.Dispose();
                    GC.Collect();
                }

                // Reached when no pool has that exact name or when its flag agrees with the
                // request.
                return true;
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.VerifyPoolArchitectureV2.001" + " (Line:" + (new StackFrame(0, true)).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /// <summary>
        /// Compares the named pool's identity type with the value chosen in UT_POOL_IDENTITY. A
        /// pool that is not found gives true.
        /// </summary>
        private bool VerifyPoolIdentity(string PoolName)
        {
            try
            {
                if (String.IsNullOrEmpty(PoolName)) return false;
                bool strIdentity = true;
                string strIdentityValue = "";

                // The combo text is upper-cased before comparing, then mapped to the exact casing
                // of the ProcessModelIdentityType member names. Example: "applicationpoolidentity"
                // maps to "ApplicationPoolIdentity".
                if (UT_POOL_IDENTITY.Text.ToUpper() == "LOCALSYSTEM")
                {
                    strIdentityValue = "LocalSystem";
                }
                else if (UT_POOL_IDENTITY.Text.ToUpper() == "SPECIFICUSER")
                {
                    strIdentityValue = "SpecificUser";
                }
                else if (UT_POOL_IDENTITY.Text.ToUpper() == "APPLICATIONPOOLIDENTITY")
                {
                    strIdentityValue = "ApplicationPoolIdentity";
                }
                else if (UT_POOL_IDENTITY.Text.ToUpper() == "LOCALSERVICE")
                {
                    strIdentityValue = "LocalService";
                }
                else if (UT_POOL_IDENTITY.Text.ToUpper() == "NETWORKSERVICE")
                {
                    strIdentityValue = "NetworkService";
                }
                else
                {
                    // The placeholder equals no identity type name, so an unrecognised text makes
                    // an existing pool fail.
                    strIdentityValue = "UNDIFINED";
                }

                //Verifica POOL
                using (ServerManager iisManager = new ServerManager())
                {
                    foreach (ApplicationPool pool in iisManager.ApplicationPools)
                    {
                        if (pool.Name == PoolName)
                        {
                            // IdentityType.ToString() gives the enum member name. Example: a pool
                            // running as NetworkService yields "NetworkService", which must equal
                            // the mapped value.
                            if (pool.ProcessModel.IdentityType.ToString() == strIdentityValue)
                            {
                                strIdentity = true;
                            }
                            else
                            {
                                strIdentity = false;
                            }
                            break;
                        }
                    }

                    iisManager.Dispose();
                    GC.Collect();
                }

                return strIdentity;
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.VerifyPoolIdentity.001" + " (Line:" + (new StackFrame(0, true)).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /// <summary>
        /// Works like VerifyPoolIdentity but takes the expected identity as a parameter, and
        /// compares it with exact case rather than upper-casing it.
        /// </summary>
        private bool VerifyPoolIdentityV2(string PoolName, string PoolIdentity)
        {
            try
            {
                if (String.IsNullOrEmpty(PoolName)) return false;
                bool strIdentity = true;
                string strIdentityValue = "";

                // Example: "NetworkService" is recognised, but "networkservice" falls through to
                // the placeholder and makes an existing pool give false.
                if (PoolIdentity == "LocalSystem")
                {
                    strIdentityValue = "LocalSystem";
                }
                else if (PoolIdentity == "SpecificUser")
                {
                    strIdentityValue = "SpecificUser";
                }
                else if (PoolIdentity == "ApplicationPoolIdentity")
                {
                    strIdentityValue = "ApplicationPoolIdentity";
                }
                else if (PoolIdentity == "LocalService")
                {
                    strIdentityValue = "LocalService";
                }
                else if (PoolIdentity == "NetworkService")
                {
                    strIdentityValue = "NetworkService";
                }
                else
                {
                    strIdentityValue = "UNDIFINED";
                }

                //Verifica POOL
                using (ServerManager iisManager = new ServerManager())
                {
                    foreach (ApplicationPool pool in iisManager.ApplicationPools)
                    {
                        if (pool.Name == PoolName)
                        {
                            // The pool name is also compared with exact case. A name with no
                            // matching pool leaves the initial true.
                            if (pool.ProcessModel.IdentityType.ToString() == strIdentityValue)
                            {
                                strIdentity = true;
                            }
                            else
                            {
                                strIdentity = false;
                            }
                            break;
                        }
                    }

                    iisManager.Dispose();
                    GC.Collect();
                }

                return strIdentity;
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.VerifyPoolIdentity.001" + " (Line:" + (new StackFrame(0, true)).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /// <summary>
        /// Checks that a site with exactly this name has its first application's first virtual
        /// directory pointing at InstallFolder. Empty input or any error gives false.
        /// </summary>
        private bool VerifyWebSiteInstallFolderForSiteExists(string SiteName, string InstallFolder)
        {
            try
            {
                // Returns false here only when both values are empty.
                if (String.IsNullOrEmpty(SiteName) && String.IsNullOrEmpty(InstallFolder)) return false;
                bool VWebSite = false;

                using (ServerManager iisManager = new ServerManager())
                {

                    foreach (Site site in iisManager.Sites)
                    {
                        GC.Collect();

                        // Both comparisons are exact and case-sensitive, with no path
                        // normalisation. Example: "C:\inetpub\app" does not match
                        // "C:\inetpub\app\" or "c:\inetpub\app".
                        if (site.Name == SiteName && site.Applications[0].VirtualDirectories[0].PhysicalPath == InstallFolder)
                        {
                            VWebSite = true;
                            break;
                        }
                    }
                    iisManager.Dispose();
                    GC.Collect();
                }

                return VWebSite;
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.VerifyWebSiteExists.001" + " (Line:" + (new StackFrame(0, true)).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }
        #endregion
    }
}
