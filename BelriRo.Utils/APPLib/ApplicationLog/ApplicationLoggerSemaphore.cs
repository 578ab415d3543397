/*
 * Wraps one machine-wide named semaphore with a count of one, so every process opening that name
 * takes turns at the application log. Lock and TryWait acquire it and set _held; Unlock and
 * Dispose give it back.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

namespace BelriRo.Utils.APPLib.ApplicationLog
{
    /// <summary>
    /// https://support.microsoft.com/en-us/kb/317605
    /// </summary>
    public class ApplicationLoggerSemaphore : IDisposable
    {
        private readonly Semaphore _sem;
        /// <summary>
        /// True while this instance holds the single slot, so Dispose knows a Release is owed
        /// before closing.
        /// </summary>
        private bool _held;

        public ApplicationLoggerSemaphore()
        {
            // Granting the world SID full control lets processes under other accounts open the
            // same global semaphore.
            var securityIdentifier = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
            var semaphoreSecurity = new SemaphoreSecurity();
            semaphoreSecurity.AddAccessRule(new SemaphoreAccessRule(securityIdentifier,
                SemaphoreRights.FullControl, AccessControlType.Allow));
            bool createNew;

            _sem = new Semaphore(1, 1, "Global\\BelriRoTool.ApplicationLogger", out createNew, semaphoreSecurity);
        }


        public void Lock()
        {
            _sem.WaitOne();
            _held = true;
        }

        public void Unlock()
        {
            _sem.Release();
            _held = false;
        }


        public bool TryWait(bool trywait)
        {
            // True waits without limit; false waits up to 100 milliseconds and returns false if
            // the slot stays taken.
            if (trywait)
            {
                _sem.WaitOne();
                _held = true;
                return true;
            }
            if (!_sem.WaitOne(new TimeSpan(0, 0, 0, 0, 100), false))
            {
                return false;
            }
            _held = true;
            return true;
        }


        ~ApplicationLoggerSemaphore()
        {
            // Passing false means finalization neither releases nor closes the semaphore.
            Dispose(false);
        }

        [SuppressMessage("Microsoft.Usage", "CA2213:Disposable fields should be disposed.")]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_held)
                {
                    _sem.Release();
                    _held = false;
                }
                _sem.Close();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
