/*
 * Wraps one named system semaphore with a count of one, so threads and processes on the machine
 * take turns on the proxy MIB table.
 */
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

namespace BelriRo.Utils.Data.DeviceProxyMibData
{
    public class DeviceProxyMibDataSemaphore
    {
        public static DeviceProxyMibDataSemaphore Instance { get; } = new DeviceProxyMibDataSemaphore();

        private static Semaphore _sem;
        private DeviceProxyMibDataSemaphore()
        {
            SecurityIdentifier identifier = new SecurityIdentifier(WellKnownSidType.WorldSid, null);

            //access rule
            SemaphoreSecurity semaphoreSecurity = new SemaphoreSecurity();
            semaphoreSecurity.AddAccessRule(new SemaphoreAccessRule(identifier,
                SemaphoreRights.FullControl, AccessControlType.Allow));

            bool isNew;
            // The Global prefix and the allow-everyone rule let other sessions and accounts open
            // the same semaphore. If it already exists, it is opened as it stands.
            _sem = new Semaphore(1, 1, "Global\\BelriRoTool.DeviceProxyMibDataSemaphore", out isNew, semaphoreSecurity);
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
