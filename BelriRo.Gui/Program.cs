/*
 * Starts the GUI as a single instance. If another process with the same name runs from the same
 * executable path, its window is restored and brought forward, and this process exits. Otherwise
 * the AppUserModelID is set when available and the main form runs until it closes.
 */
using BelriRo.Utils.APPLib.Ini;
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace BelriRo.Gui
{

    static class Program
    {
        /// <summary>
        /// Win32 ShowWindow command that restores a minimized window.
        /// </summary>
        public const int SW_RESTORE = 9;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            try
            {
                var existing_process = GetExistingProcess();
                if (existing_process != null)
                {
                    WakeupWindow(existing_process.MainWindowHandle);
                    return;
                }
                if (AppInfo.IsAppUserModelIdAvailable())
                {
                    NativeMethods.SetCurrentProcessExplicitAppUserModelID("IxsaLio.BelriRoTool.Gui");
                }

                // Must run before any window is created, so it has to stay ahead of
                // Application.Run.
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new Form_Main());
            }
            catch (Exception)
            {

            }
        }

        private static Process GetExistingProcess()
        {
            var current = Process.GetCurrentProcess();
            var processes = Process.GetProcessesByName(current.ProcessName);
            foreach (var process in processes)
            {
                if (process.Id == current.Id)
                    continue;
                try
                {
                    // Reading another process's MainModule can throw, for example without access
                    // rights, and such processes are skipped.
                    if (string.Compare(process.MainModule.FileName, current.MainModule.FileName, StringComparison.OrdinalIgnoreCase) != 0)
                        continue;
                }
                catch (Exception)
                {
                    continue;
                }
                return process;
            }
            return null;
        }
        private static void WakeupWindow(IntPtr hWnd)
        {
            // Restores the window only when it is minimized, so a normal or maximized window keeps
            // its state when brought forward.
            if (NativeMethods.IsIconic(hWnd))
            {
                NativeMethods.ShowWindowAsync(hWnd, SW_RESTORE);
            }

            NativeMethods.SetForegroundWindow(hWnd);
        }

    }
}
