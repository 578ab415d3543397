using System;
using System.Runtime.InteropServices;

namespace BelriRo.Utils.APPLib.ApplicationLog
{
    /// <summary>
    /// Operating system queries for the basic-info log.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Answers an IsOS question (an OS_* value such as OS_ANYSERVER, 29) for the running
        /// system. On Windows the shell's own IsOS answers. Other systems have none of the Windows
        /// editions these questions name, so every question answers false there.
        /// </summary>
        public static bool IsOS(int os)
        {
            return Environment.OSVersion.Platform == PlatformID.Win32NT && ShellIsOS(os);
        }

        /// <summary>
        /// IsOS is exported from shlwapi by ordinal only.
        /// </summary>
        [DllImport("shlwapi.dll", EntryPoint = "#437")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool ShellIsOS(int os);
    }
}
