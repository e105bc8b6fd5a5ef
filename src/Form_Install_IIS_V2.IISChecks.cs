/*
 * Reads the local IIS configuration and the machine's TCP state so the installer form can tell
 * whether a port, site, application pool, virtual directory or install folder is already in use or
 * matches what the user chose. It also colors the install log grid by row status. Most checks open
 * their own ServerManager, scan its sites or pools, dispose it and return a bool. Every Verify
 * method writes an exception to the event log as a warning and returns false. Existence checks
 * return false for a missing item, while the 32-bit, framework and identity checks return true
 * when no pool has the name. The plain pool checks read the wanted value from UT_FRAMEWORK or
 * UT_POOL_IDENTITY, the V2 ones take it as a parameter, and none needs another to run first.
 */
using System;
using System.Net.NetworkInformation;
using Microsoft.Web.Administration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Misc;
using Newtonsoft.Json;


namespace SyraZo.Tools.ConfigDeployIIS
{
    public partial class Form_Install_IIS_V2 : Form
    {

        /// <summary>
        /// SetIntallLogGrid
        /// </summary>
        private void SetIntallLogGrid()
        {
            // Colors each row of the install log grid by its LogStatus text. "E" turns all six log
            // columns red, while "S" and any other value set them black, so a row whose status
            // moves away from "E" loses its red on the next call. Each cell gets the same color in
            // its normal, active and selected appearance, so the color holds when the user clicks
            // or selects the row. Every branch sets the same tooltip text.
            try
            {
                // Set font Color by StatusLOG
                foreach (UltraGridRow ugr in UG_INSTALL_LOGS.Rows)
                {
                    // Status is compared as exact text, so "e" or " E" fall to the black branch. A
                    // null Value makes ToString throw, which ends the loop in the catch and leaves
                    // the later rows as they were.
                    if (ugr.Cells["LogStatus"].Value.ToString() == "S")
                    {
                        ugr.Cells["LogId"].ActiveAppearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogId"].Appearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogId"].SelectedAppearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogId"].ToolTipText = "Log Notification For Error!!";

                        ugr.Cells["LogType"].ActiveAppearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogType"].Appearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogType"].SelectedAppearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogType"].ToolTipText = "Log Notification For Error!!";

                        ugr.Cells["LogMsg"].ActiveAppearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogMsg"].Appearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogMsg"].SelectedAppearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogMsg"].ToolTipText = "Log Notification For Error!!";

                        ugr.Cells["LogDate"].ActiveAppearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogDate"].Appearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogDate"].SelectedAppearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogDate"].ToolTipText = "Log Notification For Error!!";

                        ugr.Cells["LogUser"].ActiveAppearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogUser"].Appearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogUser"].SelectedAppearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogUser"].ToolTipText = "Log Notification For Error!!";

                        ugr.Cells["LogStatus"].ActiveAppearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogStatus"].Appearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogStatus"].SelectedAppearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogStatus"].ToolTipText = "Log Notification For Error!!";
                    }
                    else if (ugr.Cells["LogStatus"].Value.ToString() == "E")
                    {
                        ugr.Cells["LogId"].ActiveAppearance.ForeColor = System.Drawing.Color.Red;
                        ugr.Cells["LogId"].Appearance.ForeColor = System.Drawing.Color.Red;
                        ugr.Cells["LogId"].SelectedAppearance.ForeColor = System.Drawing.Color.Red;
                        ugr.Cells["LogId"].ToolTipText = "Log Notification For Error!!";

                        ugr.Cells["LogType"].ActiveAppearance.ForeColor = System.Drawing.Color.Red;
                        ugr.Cells["LogType"].Appearance.ForeColor = System.Drawing.Color.Red;
                        ugr.Cells["LogType"].SelectedAppearance.ForeColor = System.Drawing.Color.Red;
                        ugr.Cells["LogType"].ToolTipText = "Log Notification For Error!!";

                        ugr.Cells["LogMsg"].ActiveAppearance.ForeColor = System.Drawing.Color.Red;
                        ugr.Cells["LogMsg"].Appearance.ForeColor = System.Drawing.Color.Red;
                        ugr.Cells["LogMsg"].SelectedAppearance.ForeColor = System.Drawing.Color.Red;
                        ugr.Cells["LogMsg"].ToolTipText = "Log Notification For Error!!";

                        ugr.Cells["LogDate"].ActiveAppearance.ForeColor = System.Drawing.Color.Red;
                        ugr.Cells["LogDate"].Appearance.ForeColor = System.Drawing.Color.Red;
                        ugr.Cells["LogDate"].SelectedAppearance.ForeColor = System.Drawing.Color.Red;
                        ugr.Cells["LogDate"].ToolTipText = "Log Notification For Error!!";

                        ugr.Cells["LogUser"].ActiveAppearance.ForeColor = System.Drawing.Color.Red;
                        ugr.Cells["LogUser"].Appearance.ForeColor = System.Drawing.Color.Red;
                        ugr.Cells["LogUser"].SelectedAppearance.ForeColor = System.Drawing.Color.Red;
                        ugr.Cells["LogUser"].ToolTipText = "Log Notification For Error!!";

                        ugr.Cells["LogStatus"].ActiveAppearance.ForeColor = System.Drawing.Color.Red;
                        ugr.Cells["LogStatus"].Appearance.ForeColor = System.Drawing.Color.Red;
                        ugr.Cells["LogStatus"].SelectedAppearance.ForeColor = System.Drawing.Color.Red;
                        ugr.Cells["LogStatus"].ToolTipText = "Log Notification For Error!!";
                    }
                    else
                    {
                        ugr.Cells["LogId"].ActiveAppearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogId"].Appearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogId"].SelectedAppearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogId"].ToolTipText = "Log Notification For Error!!";

                        ugr.Cells["LogType"].ActiveAppearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogType"].Appearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogType"].SelectedAppearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogType"].ToolTipText = "Log Notification For Error!!";

                        ugr.Cells["LogMsg"].ActiveAppearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogMsg"].Appearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogMsg"].SelectedAppearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogMsg"].ToolTipText = "Log Notification For Error!!";

                        ugr.Cells["LogDate"].ActiveAppearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogDate"].Appearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogDate"].SelectedAppearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogDate"].ToolTipText = "Log Notification For Error!!";

                        ugr.Cells["LogUser"].ActiveAppearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogUser"].Appearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogUser"].SelectedAppearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogUser"].ToolTipText = "Log Notification For Error!!";

                        ugr.Cells["LogStatus"].ActiveAppearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogStatus"].Appearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogStatus"].SelectedAppearance.ForeColor = System.Drawing.Color.Black;
                        ugr.Cells["LogStatus"].ToolTipText = "Log Notification For Error!!";
                    }
                }

                // Runs once after every row is styled and addresses the band by the key
                // "InstallLogsBand". If the grid has no band with that key, this line throws and
                // lands in the catch.
                UG_INSTALL_LOGS.DisplayLayout.Bands["InstallLogsBand"].PerformAutoResizeColumns(false, PerformAutoSizeType.None);
            }
            catch (Exception ex)
            {
                // The line number comes from the current stack frame and reads 0 when no debug
                // symbols are present. The exception is only logged, so the caller cannot tell
                // that styling stopped partway.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.OracleCompiler.SetIntallLogGrid.001 (Line:" + new StackTrace(new StackFrame(0, true)).GetFrame(0).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// VerifyPortIsAvaible
        /// </summary>
        private bool VerifyPortIsAvaible(string Port)
        {
            // Returns true only when no active TCP connection, no listener and no IIS binding uses
            // the port. An empty port, a non-numeric port, or any failure returns false, so false
            // does not prove the port is taken.
            try
            {
                // Null or empty text returns false before anything is logged.
                if (string.IsNullOrEmpty(Port))
                    return false;

                // Text such as "80a", or a number beyond the int range, makes Convert.ToInt32
                // throw and the catch return false. Values such as "-1" or "70000" parse, match no
                // connection, listener or binding, and so come back true.
                int InPort = Convert.ToInt32(Port);

                bool IsAvailable = true;

                // Evaluate current system tcp connections. This is the same information provided
                // by the netstat command line application, just in .Net strongly-typed object
                // form.  We will look through the list, and if our port we would like to use
                // in our TcpClient is occupied, we will set isAvailable to false.
                IPGlobalProperties ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
                // The list covers TCP connections of every process on the machine, not just this
                // one, so any program on the host can make the port unavailable.
                TcpConnectionInformation[] tcpConnInfoArray = ipGlobalProperties.GetActiveTcpConnections();

                foreach (TcpConnectionInformation tcpi in tcpConnInfoArray)
                {
                    // Only the local end is compared. A connection to a remote server's port 80
                    // does not block 80, but an outgoing connection whose local ephemeral port has
                    // the number does.
                    if (tcpi.LocalEndPoint.Port == InPort)
                    {
                        IsAvailable = false;
                        break;
                    }
                }

                // Listening sockets are not connections, so a server waiting on the port with no
                // client connected is found only here.
                foreach (System.Net.IPEndPoint listener in ipGlobalProperties.GetActiveTcpListeners())
                {
                    if (listener.Port == InPort)
                    {
                        IsAvailable = false;
                        break;
                    }
                }

                // IIS bindings are read from configuration, so a stopped site with nothing
                // listening still claims its port here. If reading the configuration fails, the
                // catch returns false.
                ServerManager serverManager = new ServerManager();

                foreach (Site site in serverManager.Sites)
                {
                    foreach (Microsoft.Web.Administration.Binding iisBinding in site.Bindings)
                    {
                        // Bindings without an IP endpoint are skipped. Example: a site bound to
                        // "*:8080:" has endpoint port 8080, so asking for "8080" returns false
                        // even while that site is stopped.
                        if (iisBinding.EndPoint != null && iisBinding.EndPoint.Port == InPort)
                        {
                            IsAvailable = false;
                            // This break leaves only the bindings loop. The remaining sites are
                            // still scanned, but nothing sets IsAvailable back to true.
                            break;
                        }
                    }
                }
                serverManager.Dispose();
                // Forces a full garbage collection on every call. The checks below repeat this
                // dispose-then-collect step.
                GC.Collect();

                return IsAvailable;
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.VerifyPortIsAvaible.001 (Line:" + new StackTrace(new StackFrame(0, true)).GetFrame(0).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");

                return false;
            }
        }

        /// <summary>
        /// VerifyPortForSite
        /// </summary>
        private bool VerifyPortForSite(string Port, string SiteName)
        {
            try
            {
                // Asks the reverse question of VerifyPortIsAvaible: true means the named site
                // itself has a binding on the port. Both texts must be non-empty. False covers an
                // unbound port, an unknown site, bad port text and an IIS read failure alike.
                if (string.IsNullOrEmpty(Port) || string.IsNullOrEmpty(SiteName))
                    return false;

                int InPort = Convert.ToInt32(Port);
                bool IsBoundToSite = false;

                ServerManager serverManager = new ServerManager();

                // The site is found through the collection's name indexer, not by a scan. When no
                // site has that name, this lookup or the Bindings access below fails into the
                // catch and returns false.
                Site site = serverManager.Sites[SiteName];

                foreach (Microsoft.Web.Administration.Binding iisBinding in site.Bindings)
                {
                    // Only the port is compared, not protocol or host header. Example: a site with
                    // bindings "*:80:" and "*:443:" returns true for "443" and false for "8443".
                    if (iisBinding.EndPoint != null && iisBinding.EndPoint.Port == InPort)
                    {
                        IsBoundToSite = true;
                        break;
                    }
                }

                serverManager.Dispose();
                GC.Collect();

                return IsBoundToSite;
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.VerifyPortIsAvaible.001 (Line:" + new StackTrace(new StackFrame(0, true)).GetFrame(0).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");

                return false;
            }
        }

        /// <summary>
        /// VerifyPoolExists
        /// </summary>
        private bool VerifyPoolExists(string PoolName)
        {
            try
            {
                // Empty names and missing pools both give false. That makes this the call that
                // tells whether a pool is there at all, unlike the pool setting checks below.
                if (string.IsNullOrEmpty(PoolName))
                    return false;

                bool Exists = false;

                ServerManager serverManager = new ServerManager();

                foreach (ApplicationPool appPool in serverManager.ApplicationPools)
                {
                    // Names are compared with ordinal, case-sensitive ==, so "AppPool" does not
                    // find "apppool".
                    if (appPool.Name == PoolName)
                    {
                        Exists = true;
                        break;
                    }
                }

                serverManager.Dispose();
                GC.Collect();
                return Exists;
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.VerifyPoolExists.001 (Line:" + new StackTrace(new StackFrame(0, true)).GetFrame(0).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");

                return false;
            }
        }

        /// <summary>
        /// VerifyWebSiteExists
        /// </summary>
        private bool VerifyWebSiteExists(string SiteName)
        {
            try
            {
                if (string.IsNullOrEmpty(SiteName))
                    return false;

                bool Exists = false;

                ServerManager serverManager = new ServerManager();

                // Stops at the first site whose name matches exactly, letter case included.
                foreach (Site webSite in serverManager.Sites)
                {
                    if (webSite.Name == SiteName)
                    {
                        Exists = true;
                        break;
                    }
                }

                serverManager.Dispose();
                GC.Collect();
                return Exists;
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.VerifyWebSiteExists.001 (Line:" + new StackTrace(new StackFrame(0, true)).GetFrame(0).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");

                return false;
            }
        }

        /// <summary>
        /// VerifyVirtualDirExists
        /// </summary>
        private bool VerifyVirtualDirExists(string SiteName, string VirtualDir)
        {
            try
            {
                // The early return needs both texts empty. With only VirtualDir null, the Replace
                // call below throws and the catch returns false.
                if (string.IsNullOrEmpty(SiteName) && string.IsNullOrEmpty(VirtualDir))
                    return false;

                bool Exists = false;

                ServerManager serverManager = new ServerManager();

                foreach (Site site in serverManager.Sites)
                {
                    if (site.Name == SiteName)
                    {
                        foreach (Microsoft.Web.Administration.Application app in site.Applications)
                        {
                            // The application path is built from the folder text by turning
                            // backslashes into slashes and adding a leading slash, so "api\v1" is
                            // compared with "/api/v1". A trailing separator, as in "api\", gives
                            // "/api/" and does not match. An empty VirtualDir gives "/", which
                            // matches the site's root application.
                            if (app.Path == "/" + VirtualDir.Replace("\\", "/"))
                            {
                                Exists = true;
                                break;
                            }
                        }
                        // The inner break ends only the application scan, so this check is needed
                        // to stop the site loop once a match is found.
                        if (Exists)
                            break;
                    }
                }
                serverManager.Dispose();
                GC.Collect();
                return Exists;
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.VerifyVirtualDirExists.001 (Line:" + new StackTrace(new StackFrame(0, true)).GetFrame(0).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");

                return false;
            }
        }

        /// <summary>
        /// VerifyPool32Bits
        /// </summary>
        private bool VerifyPool32Bits(string PoolName)
        {
            try
            {
                if (string.IsNullOrEmpty(PoolName))
                    return false;

                // Matches stays true when no pool has the name. True therefore means the pool runs
                // 32-bit applications on a 64-bit host or the pool was not found; VerifyPoolExists
                // tells the two apart.
                bool Matches = true;

                ServerManager serverManager = new ServerManager();

                foreach (ApplicationPool appPool in serverManager.ApplicationPools)
                {
                    if (appPool.Name == PoolName)
                    {
                        // Example: a pool named as asked with Enable32BitAppOnWin64 off sets
                        // Matches to false and ends the loop, so the method returns false.
                        if (appPool.Enable32BitAppOnWin64)
                        {
                            Matches = true;
                            break;
                        }
                        else
                        {
                            Matches = false;
                            break;
                        }
                    }
                }
                serverManager.Dispose();
                GC.Collect();
                return Matches;
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.VerifyPool32Bits.001 (Line:" + new StackTrace(new StackFrame(0, true)).GetFrame(0).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");

                return false;
            }
        }

        /// <summary>
        /// VerifyPoolFrameWork
        /// </summary>
        private bool VerifyPoolFrameWork(string PoolName)
        {
            try
            {
                if (string.IsNullOrEmpty(PoolName))
                    return false;

                // As in VerifyPool32Bits, a pool that is not found leaves Matches true.
                bool Matches = true;

                string Framework = "";

                // Reads the form's current UT_FRAMEWORK text at call time. "Framework4" maps to
                // "v4.0" and "Framework2" to "v2.0". Any other text gets the placeholder
                // "UNDIFINED", which a found pool matches only if its runtime version is that
                // exact text.
                if (UT_FRAMEWORK.Text == "Framework4")
                {
                    Framework = "v4.0";
                }
                else if (UT_FRAMEWORK.Text == "Framework2")
                {
                    Framework = "v2.0";
                }
                else
                {
                    Framework = "UNDIFINED";
                }

                ServerManager serverManager = new ServerManager();

                foreach (ApplicationPool appPool in serverManager.ApplicationPools)
                {
                    if (appPool.Name == PoolName)
                    {
                        // ManagedRuntimeVersion is compared as plain text. A pool set to an empty
                        // version fails against either choice, and "V4.0" differs from "v4.0".
                        if (appPool.ManagedRuntimeVersion == Framework)
                        {
                            Matches = true;
                            break;
                        }
                        else
                        {
                            Matches = false;
                            break;
                        }
                    }
                }
                serverManager.Dispose();
                GC.Collect();
                return Matches;
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.VerifyPoolFrameWork.001 (Line:" + new StackTrace(new StackFrame(0, true)).GetFrame(0).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");

                return false;
            }
        }

        /// <summary>
        /// VerifyPoolFrameWorkV2
        /// </summary>
        private bool VerifyPoolFrameWorkV2(string PoolName, string Framework)
        {
            try
            {
                // Same check as VerifyPoolFrameWork, but the framework choice comes in as a
                // parameter rather than from UT_FRAMEWORK, so it does not depend on the form's
                // controls. It uses the same mapping and the same true result for a pool that is
                // not found.
                if (string.IsNullOrEmpty(PoolName))
                    return false;

                bool Matches = true;

                string FrameworkV = "";

                if (Framework == "Framework4")
                {
                    FrameworkV = "v4.0";
                }
                else if (Framework == "Framework2")
                {
                    FrameworkV = "v2.0";
                }
                else
                {
                    FrameworkV = "UNDIFINED";
                }

                ServerManager serverManager = new ServerManager();

                foreach (ApplicationPool appPool in serverManager.ApplicationPools)
                {
                    if (appPool.Name == PoolName)
                    {
                        if (appPool.ManagedRuntimeVersion == FrameworkV)
                        {
                            Matches = true;
                            break;
                        }
                        else
                        {
                            Matches = false;
                            break;
                        }
                    }
                }
                serverManager.Dispose();
                GC.Collect();
                return Matches;
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.VerifyPoolFrameWorkV2.001 (Line:" + new StackTrace(new StackFrame(0, true)).GetFrame(0).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");

                return false;
            }
        }

        /// <summary>
        /// VerifyPoolArchitecture
        /// </summary>
        private bool VerifyPoolArchitecture(string PoolName)
        {
            try
            {
                return false;
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.VerifyPoolArchitecture.001 (Line:" + new StackTrace(new StackFrame(0, true)).GetFrame(0).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");

                return false;
            }
        }

        /// <summary>
        /// VerifyPoolIdentity
        /// </summary>
        private bool VerifyPoolIdentity(string PoolName)
        {
            try
            {
                if (string.IsNullOrEmpty(PoolName))
                    return false;

                // A pool that is not found leaves Matches true, as in the other pool setting
                // checks.
                bool Matches = true;

                string IdentityType = "";

                // The chain maps each of five accepted UT_POOL_IDENTITY texts to itself and any
                // other text to "UNDIFINED". The five texts are the member names of the process
                // model identity enum compared below. Example: with "NetworkService" chosen and
                // the pool running as ApplicationPoolIdentity, the result is false.
                if (UT_POOL_IDENTITY.Text == "LocalSystem")
                {
                    IdentityType = "LocalSystem";
                }
                else if (UT_POOL_IDENTITY.Text == "SpecificUser")
                {
                    IdentityType = "SpecificUser";
                }
                else if (UT_POOL_IDENTITY.Text == "ApplicationPoolIdentity")
                {
                    IdentityType = "ApplicationPoolIdentity";
                }
                else if (UT_POOL_IDENTITY.Text == "LocalService")
                {
                    IdentityType = "LocalService";
                }
                else if (UT_POOL_IDENTITY.Text == "NetworkService")
                {
                    IdentityType = "NetworkService";
                }
                else
                {
                    IdentityType = "UNDIFINED";
                }

                ServerManager serverManager = new ServerManager();

                foreach (ApplicationPool appPool in serverManager.ApplicationPools)
                {
                    if (appPool.Name == PoolName)
                    {
                        // ToString on the enum gives its member name, so only those exact names
                        // can match. Numeric or differently cased text never does.
                        if (appPool.ProcessModel.IdentityType.ToString() == IdentityType)
                        {
                            Matches = true;
                            break;
                        }
                        else
                        {
                            Matches = false;
                            break;
                        }
                    }
                }
                serverManager.Dispose();
                GC.Collect();
                return Matches;
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.VerifyPoolIdentity.001 (Line:" + new StackTrace(new StackFrame(0, true)).GetFrame(0).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");

                return false;
            }
        }

        /// <summary>
        /// VerifyPoolIdentityV2
        /// </summary>
        private bool VerifyPoolIdentityV2(string PoolName, string PoolIdentity)
        {
            try
            {
                // Same check as VerifyPoolIdentity, but the wanted identity is passed in instead
                // of read from UT_POOL_IDENTITY. The same five names are accepted, and a pool that
                // is not found still yields true.
                if (string.IsNullOrEmpty(PoolName))
                    return false;

                bool Matches = true;

                string IdentityType = "";

                if (PoolIdentity == "LocalSystem")
                {
                    IdentityType = "LocalSystem";
                }
                else if (PoolIdentity == "SpecificUser")
                {
                    IdentityType = "SpecificUser";
                }
                else if (PoolIdentity == "ApplicationPoolIdentity")
                {
                    IdentityType = "ApplicationPoolIdentity";
                }
                else if (PoolIdentity == "LocalService")
                {
                    IdentityType = "LocalService";
                }
                else if (PoolIdentity == "NetworkService")
                {
                    IdentityType = "NetworkService";
                }
                else
                {
                    IdentityType = "UNDIFINED";
                }

                ServerManager serverManager = new ServerManager();

                foreach (ApplicationPool appPool in serverManager.ApplicationPools)
                {
                    if (appPool.Name == PoolName)
                    {
                        if (appPool.ProcessModel.IdentityType.ToString() == IdentityType)
                        {
                            Matches = true;
                            break;
                        }
                        else
                        {
                            Matches = false;
                            break;
                        }
                    }
                }
                serverManager.Dispose();
                GC.Collect();
                return Matches;
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.VerifyPoolIdentity.001 (Line:" + new StackTrace(new StackFrame(0, true)).GetFrame(0).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");

                return false;
            }
        }

        /// <summary>
        /// VerifyWebSiteInstallFolderForSiteExists
        /// </summary>
        private bool VerifyWebSiteInstallFolderForSiteExists(string SiteName, string InstallFolder)
        {
            try
            {
                // The early return needs both texts empty. With only SiteName empty, no name
                // matches in the scan below and the result is false.
                if (string.IsNullOrEmpty(SiteName) && string.IsNullOrEmpty(InstallFolder))
                    return false;

                bool Exists = false;

                ServerManager serverManager = new ServerManager();

                foreach (Site site in serverManager.Sites)
                {
                    if (site.Name == SiteName)
                    {
                        // Reads the physical path of the first virtual directory of the first
                        // application listed for the site. A site with no applications makes the
                        // index throw, and the catch returns false. The comparison is exact text,
                        // so "C:\web\shop" matches neither "C:\web\shop\" nor "c:\web\shop". A
                        // path stored with a variable such as %SystemDrive% is compared as it is
                        // stored.
                        if (site.Applications[0].VirtualDirectories[0].PhysicalPath == InstallFolder)
                        {
                            Exists = true;
                            break;
                        }
                    }
                }
                serverManager.Dispose();
                GC.Collect();
                return Exists;
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.VerifyWebSiteExists.001 (Line:" + new StackTrace(new StackFrame(0, true)).GetFrame(0).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");

                return false;
            }
        }

        /// <summary>
        /// VerifyVirtualDirInstallFolderExists
        /// </summary>
        private bool VerifyVirtualDirInstallFolderExists(string SiteName, string VirtualDir, string InstallFolder)
        {
            try
            {
                // The early return needs all three texts empty. A missing SiteName or VirtualDir
                // makes a lookup or Replace below fail into the catch. An empty InstallFolder only
                // makes the expected path start with a backslash.
                if (string.IsNullOrEmpty(SiteName) && string.IsNullOrEmpty(InstallFolder) && string.IsNullOrEmpty(VirtualDir))
                    return false;

                ServerManager serverManager = new ServerManager();

                Site site = serverManager.Sites[SiteName];

                // The application path is built as in VerifyVirtualDirExists. An unknown site or
                // path makes this lookup or the access that follows fail into the catch, which
                // returns false.
                Microsoft.Web.Administration.Application app = site.Applications["/" + VirtualDir.Replace("\\", "/")];

                // Only an application with exactly one virtual directory can match. One with more
                // returns false without any path being checked.
                if (app.VirtualDirectories.Count == 1)
                {
                    // The expected folder is InstallFolder, a backslash and the raw VirtualDir
                    // text. Example: "D:\Sites\Shop" and "api\v1" look up "/api/v1" and expect
                    // "D:\Sites\Shop\api\v1". An InstallFolder ending in a backslash doubles the
                    // separator and fails the exact comparison.
                    bool samePath = app.VirtualDirectories[0].PhysicalPath == InstallFolder + "\\" + VirtualDir;
                    serverManager.Dispose();
                    return samePath;
                }

                serverManager.Dispose();
                GC.Collect();
                return false;
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.VerifyWebSiteExists.001 (Line:" + new StackTrace(new StackFrame(0, true)).GetFrame(0).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");

                return false;
            }
        }
    }
}
