/*
 * Terminates every running process named BelriRo.Gui, then every one named BelriRo.Gui.Launcher.
 * The names are looked up without an .exe extension.
 */
namespace BelriRo.Installer
{
    using System.Diagnostics;
    using System.Linq;

    public static class ProcessUtil
    {
        public static void Kill()
        {
            //! Search BelriRo.Gui
            {
                Process[] processes = Process.GetProcessesByName("BelriRo.Gui");
                // An exception from Kill is not caught here, so the remaining processes are
                // skipped and the exception reaches the caller.
                processes.ToList().ForEach(p => p.Kill());
            }
            //! Search BelriRo.Gui.Launcher
            {
                Process[] processes = Process.GetProcessesByName("BelriRo.Gui.Launcher");
                processes.ToList().ForEach(p => p.Kill());
            }
        }
    }
}
