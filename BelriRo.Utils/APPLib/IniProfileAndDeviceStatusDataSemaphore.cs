using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

namespace BelriRo.Utils.APPLib
{
    /// <summary>
    /// Cross-process lock around writing the settings file (its email profiles) and the device
    /// status data that depends on them, so the GUI's save and the service's reading do not
    /// interleave.
    /// </summary>
    public class IniProfileAndDeviceStatusDataSemaphore
    {
        public static IniProfileAndDeviceStatusDataSemaphore Instance { get; } = new IniProfileAndDeviceStatusDataSemaphore();

        private static Semaphore _sem;

        private IniProfileAndDeviceStatusDataSemaphore()
        {
            // Everyone gets full control so the service and a user's GUI, running under different
            // accounts, open the same semaphore.
            var semaphoreSecurity = new SemaphoreSecurity();
            semaphoreSecurity.AddAccessRule(new SemaphoreAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null),
                SemaphoreRights.FullControl, AccessControlType.Allow));

            bool isNew;
            // Global: one semaphore for all sessions; count 1, so one holder at a time.
            _sem = new Semaphore(1, 1, "Global\\BelriRoTool.IniProfileAndDeviceStatusData", out isNew, semaphoreSecurity);
        }

        public static void WaitOne()
        {
            _sem.WaitOne();
        }

        public static void Release()
        {
            _sem.Release();
        }
    }
}
