/*
 * Releases one count on each of five named semaphores in the Global\ namespace, which is shared
 * across sessions. Each semaphore is opened, or created with full control granted to everyone. A
 * failure on one name is swallowed, and the next name is still tried.
 */
using System;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

namespace BelriRo.Installer
{
    public static class ReleaseSemaphore
    {

        public static void Release()
        {
            ReleaseSemaphoreDo("Global\\BelriRoTool.Controller");
            ReleaseSemaphoreDo("Global\\BelriRoTool.MachineBasicInfo");
            ReleaseSemaphoreDo("Global\\BelriRoTool.IniAndDeviceStatusFile");
            ReleaseSemaphoreDo("Global\\BelriRoTool.ApplicationLogger");
            ReleaseSemaphoreDo("Global\\BelriRoTool.DeviceProxyMibDataSemaphore");
        }
        
        private static void ReleaseSemaphoreDo(string semname)
        {
            try
            {
                // Allow everyone in...
                SecurityIdentifier everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                SemaphoreSecurity sem_sa = new SemaphoreSecurity();
                sem_sa.AddAccessRule(new SemaphoreAccessRule(everyone, SemaphoreRights.FullControl, AccessControlType.Allow));

                // Create/Open semaphore...
                bool initiallyOwned;
                // When the name already exists, the existing semaphore is opened and the count and
                // security arguments do not apply to it. With a maximum of 1, releasing a
                // semaphore whose count is already 1 throws SemaphoreFullException, which the
                // catch absorbs.
                Semaphore sem = new Semaphore(1, 1, semname, out initiallyOwned, sem_sa);

                sem.Release();
            }
            catch (Exception)
            {
                //Do not care
            }
        }
    }
}
