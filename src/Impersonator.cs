using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace SyraZo.Tools.ConfigDeployIIS
{
    /// <summary>
    /// Runs the code inside its using block as the given Windows user: logs the user on with
    /// LogonUser and impersonates the token until Dispose. The logon keeps the desktop identity
    /// locally and uses the given credentials for outbound connections (remote IIS).
    /// </summary>
    public class Impersonator : IDisposable
    {
        private const int LOGON32_LOGON_NEW_CREDENTIALS = 9;
        private const int LOGON32_PROVIDER_WINNT50 = 3;

        private WindowsImpersonationContext impersonationContext;

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, out IntPtr phToken);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr hObject);

        public Impersonator(string userName, string domainName, string password)
        {
            IntPtr token = IntPtr.Zero;
            try
            {
                if (!LogonUser(userName, domainName, password, LOGON32_LOGON_NEW_CREDENTIALS, LOGON32_PROVIDER_WINNT50, out token))
                    throw new Win32Exception(Marshal.GetLastWin32Error());

                using (WindowsIdentity identity = new WindowsIdentity(token))
                {
                    impersonationContext = identity.Impersonate();
                }
            }
            finally
            {
                if (token != IntPtr.Zero) CloseHandle(token);
            }
        }

        public void Dispose()
        {
            if (impersonationContext != null)
            {
                impersonationContext.Undo();
                impersonationContext = null;
            }
        }
    }

    /// <summary>
    /// COM security setup for the process (ole32 CoInitializeSecurity), used before remote IIS reads.
    /// </summary>
    public static class Unmanaged
    {
        public enum RpcAuthnLevel
        {
            Connect = 2
        }

        public enum RpcImpLevel
        {
            Anonymous = 1
        }

        public enum EoAuthnCap
        {
            None = 0x00
        }

        // Returns the HRESULT; RPC_E_TOO_LATE when COM security was already set for the process.
        [DllImport("ole32.dll")]
        public static extern int CoInitializeSecurity(IntPtr pVoid, int cAuthSvc, IntPtr asAuthSvc, IntPtr pReserved1, RpcAuthnLevel level, RpcImpLevel impers, IntPtr pAuthList, EoAuthnCap dwCapabilities, IntPtr pReserved3);
    }
}
