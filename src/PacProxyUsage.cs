/*
 * Declares the WinHTTP calls and structures for asking which proxy serves a URL: a session handle
 * from WinHttpOpen goes with a filled WINHTTP_AUTOPROXY_OPTIONS into WinHttpGetProxyForUrl, which
 * fills WINHTTP_PROXY_INFO, and the handle is then released with WinHttpCloseHandle.
 */
using System;
using System.Runtime.InteropServices;

namespace PacProxyUsage
{
    /// <summary>
    /// The WinHTTP calls used to ask a PAC file which proxy serves a url.
    /// </summary>
    public static class Win32Api
    {
        /// <summary>
        /// Goes in dwFlags; the two detect types below belong in dwAutoDetectFlags instead.
        /// </summary>
        public const int WINHTTP_AUTOPROXY_CONFIG_URL = 0x00000002;
        public const int WINHTTP_AUTO_DETECT_TYPE_DHCP = 0x00000001;
        public const int WINHTTP_AUTO_DETECT_TYPE_DNS_A = 0x00000002;

        /// <summary>
        /// Sequential layout and Unicode strings make the fields line up with the native struct
        /// that WinHTTP reads through the ref argument.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WINHTTP_AUTOPROXY_OPTIONS
        {
            public int dwFlags;
            public int dwAutoDetectFlags;
            public string lpszAutoConfigUrl;
            public IntPtr lpvReserved;
            public int dwReserved;
            /// <summary>
            /// A C# bool field marshals by default as a 4-byte Win32 BOOL, the size of this native
            /// field.
            /// </summary>
            public bool fAutoLogonIfChallenged;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WINHTTP_PROXY_INFO
        {
            public int dwAccessType;
            public string lpszProxy;
            public string lpszProxyBypass;
        }

        [DllImport("winhttp.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern IntPtr WinHttpOpen(string pwszUserAgent, int dwAccessType, IntPtr pwszProxyName, IntPtr pwszProxyBypass, int dwFlags);

        [DllImport("winhttp.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern bool WinHttpGetProxyForUrl(IntPtr hSession, string lpcwszUrl, ref WINHTTP_AUTOPROXY_OPTIONS pAutoProxyOptions, ref WINHTTP_PROXY_INFO pProxyInfo);

        [DllImport("winhttp.dll", SetLastError = true)]
        public static extern bool WinHttpCloseHandle(IntPtr hInternet);

        [DllImport("kernel32.dll")]
        public static extern int GetLastError();
    }
}
