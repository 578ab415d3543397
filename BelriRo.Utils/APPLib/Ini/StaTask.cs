/*
 * Runs a function on a new STA thread and returns a task completed with its result or exception.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace BelriRo.Utils.APPLib.Ini
{
    internal class StaTask
    {
        /// <summary>
        /// Returns at once; the task completes when the thread finishes, and waiting on .Result
        /// blocks the caller.
        /// </summary>
        public static Task<T> Run<T>(Func<T> func)
        {
            var tcs = new TaskCompletionSource<T>();
            var thread = new Thread(() =>
            {
                try
                {
                    tcs.SetResult(func.Invoke());
                }
                catch (Exception ex)
                {
                    // Passes the exception to the task so waiters see it instead of it ending the
                    // thread unhandled.
                    tcs.SetException(ex);
                }
            });

            // Must be set before Start; STA is needed for COM-based UI such as common dialogs.
            thread.SetApartmentState(ApartmentState.STA);

            thread.Start();

            return tcs.Task;
        }
    }
}
