/*
 * Wraps one system-wide named semaphore with a single slot, so at most one holder across processes
 * owns the controller at a time. The private constructor creates or opens it when the type first
 * initializes. Callers take the slot with one of the wait methods and pair each success with
 * Release.
 */
using System;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

namespace BelriRo.Utils.Controller
{
    public class ControllerSemaphore
    {
        private static Semaphore _sem;
        public static ControllerSemaphore ControllerSem = new ControllerSemaphore();

        public static ControllerSemaphore Instance => ControllerSem;

        private ControllerSemaphore()
        {
            SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
            SemaphoreSecurity semSec = new SemaphoreSecurity();
            SemaphoreAccessRule semAr = new SemaphoreAccessRule(sid, SemaphoreRights.FullControl, AccessControlType.Allow);
            semSec.AddAccessRule(semAr);
            bool b = false;
            // If the name already exists, the existing semaphore is opened and its current count
            // is kept; the created flag is not read.
            _sem = new Semaphore(1, 1, "Global\\BelriRoTool.Controller", out b, semSec);
        }

        public void WaitOne()
        {
            _sem.WaitOne();
        }

        public void Release()
        {
            // With a maximum count of 1, releasing while the slot is already free throws
            // SemaphoreFullException.
            _sem.Release();
        }

        public void Wait()
        {
            _sem.WaitOne();
        }

        public bool TryWait(bool trywait)
        {
            if (trywait)
                return _sem.WaitOne();
            // True blocks until the slot is free; false gives up after 100 ms and returns false.
            return _sem.WaitOne(new TimeSpan(0, 0, 0, 0, 100), false);
        }

        public bool WaitTime(TimeSpan waittime)
        {
            return _sem.WaitOne(waittime, false);
        }
    }
}
