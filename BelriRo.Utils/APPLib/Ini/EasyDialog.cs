/*
 * Shows a WinForms file-open dialog on a dedicated STA thread and blocks the caller until it
 * closes, returning the chosen path or null. The nested StaTask starts the thread and completes a
 * task with the dialog's result.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BelriRo.Utils.APPLib.Ini
{
    internal static class EasyDialog // All staff for STA thread.
    {
        /// <summary>
        /// file open dialog
        /// </summary>
        /// <returns>selection file path</returns>
        public static string FileDialog()
        {
            // .Result blocks the calling thread until the dialog closes; an exception inside the
            // dialog code surfaces as an AggregateException.
            return StaTask.Run(() => 
            {
                string filePath = null;
                var ofDialog = new OpenFileDialog()
                {
                    Filter = "csvファイル(*.csv)|*.csv|すべてのファイル(*.*)|*.*",
                    Title = "test pjlファイルを選択してください",
                    RestoreDirectory = true,
                    CheckFileExists = true,
                    CheckPathExists = true
                };

                // The path is kept only when the user confirms; cancelling leaves null.
                if (ofDialog.ShowDialog() == DialogResult.OK)
                {
                    filePath = ofDialog.FileName;
                }
                ofDialog.Dispose();
                return filePath;
            }).Result;
        }


        /// <summary>
        /// Starts a new thread for one function and exposes its result or exception through a
        /// TaskCompletionSource.
        /// </summary>
        private static class StaTask
        {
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
                        tcs.SetException(ex);
                    }
                });

                // WinForms common dialogs need a single-threaded apartment, which must be set
                // before Start.
                thread.SetApartmentState(ApartmentState.STA);

                thread.Start();

                return tcs.Task;
            }
        }
    }
}
