/*
 * Keeps the GUI to a single instance. It sets the taskbar app ID when supported and takes a named
 * mutex keyed on the assembly name. If another instance holds the mutex, it shows an error dialog
 * and exits. Otherwise it runs the main form until it closes, then releases the mutex.
 */
namespace BelriRo.Gui.Launcher
{
    using BelriRo.Utils.APPLib.Ini;
    using System;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;

    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            if (AppInfo.IsAppUserModelIdAvailable())
            {
                NativeMethods.SetCurrentProcessExplicitAppUserModelID("IxsaLio.BelriRoTool.Gui");
            }

            Assembly currentAssembly = Assembly.GetExecutingAssembly();

            // Requests initial ownership; isAppSingle is false when a mutex with this name already
            // exists, so another instance is running.
            Mutex mutex = new Mutex(true, currentAssembly.GetName().Name, out bool isAppSingle);
            Application.EnableVisualStyles();

            // Display error because applications is already running
            if (!isAppSingle)
            {
                using (Form_Message_Error form_Message_Error = new Form_Message_Error(BelriRo.Gui.Launcher.Strings.StringTable_Lanucher.Error_AlreadyRunning,
                                                                   "Fabrikam BelriRo Tool"))
                {
                    form_Message_Error.ShowDialog();
                }
                // Only closes the handle, because this process never gained ownership.
                mutex.Close();
                return;
            }
            // Run application form
            try
            {
                if(AppInfo.IsAppUserModelIdAvailable())
                {
                    NativeMethods.SetCurrentProcessExplicitAppUserModelID("IxsaLio.BelriRoTool.Gui");
                }
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new Form_Main());
            }
            finally
            {
                // Runs in finally so the mutex is released even if the form throws.
                mutex.ReleaseMutex();  // ミューテックスを解放する
                mutex.Close();
            }
        }
    }
}
