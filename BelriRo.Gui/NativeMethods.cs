/*
 * Declares Win32 functions called through P/Invoke: system-menu editing, setting the process's
 * explicit AppUserModelID, and restoring and focusing another window by its handle. Names and
 * signatures must match the native exports, because the runtime binds them by name when they are
 * first called.
 */
using System.Runtime.InteropServices;

// ReSharper disable once CheckNamespace
namespace BelriRo.Gui
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once IdentifierTypo
    internal class NativeMethods
    {
        [DllImport("USER32.DLL")]
        internal static extern System.IntPtr GetSystemMenu(System.IntPtr hWnd, System.UInt32 bRevert);

        [DllImport("USER32.DLL")]
        internal static extern System.UInt32 RemoveMenu(System.IntPtr hMenu, System.UInt32 nPosition, System.UInt32 wFlags);

        [DllImport("shell32.dll")]
        internal static extern int SetCurrentProcessExplicitAppUserModelID([MarshalAs(UnmanagedType.LPWStr)] string appid);

        [DllImport("user32.dll")]
        internal static extern bool SetForegroundWindow(System.IntPtr hWnd);

        [DllImport("user32.dll")]
        internal static extern bool ShowWindowAsync(System.IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        internal static extern bool IsIconic(System.IntPtr hWnd);
    }
}
