/*
 * Declares Win32 interop calls for sending a window message and for setting the process's explicit
 * taskbar application ID.
 */
namespace BelriRo.Gui.Launcher
{
    using System;
    using System.Runtime.InteropServices;
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member

    internal class NativeMethods
    {
        /// <summary>
        /// Button message that shows or hides the elevation shield icon on a button.
        /// </summary>
        public const uint BcmSetshield = 0x0000160C;
        [DllImport("user32.dll")]
        internal static extern IntPtr SendMessage(HandleRef hWnd, uint msg, IntPtr wParam, IntPtr lParam);
        [DllImport("shell32.dll")]
        internal static extern int SetCurrentProcessExplicitAppUserModelID([MarshalAs(UnmanagedType.LPWStr)] string appid);
    }
#pragma warning restore CS1591

}
