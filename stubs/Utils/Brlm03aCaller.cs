// Stand-in for the vendor's USB port monitor DLL, which opens a USB printer by its spooler queue
// name, writes jobs to it, reads back what it answers and reads its IEEE 1284 device id. Here the
// one printer is StandInUsbPrinter (usb-printer.txt); it answers at once, so the timeouts only
// bound a wait that never happens. Result codes: Success 0, SuccessMultiFf 1 (a read held more
// than one form-feed-ended reply), errors below 0.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace BelriRo.Utils.CommonLib.USB
{
    internal static class Brlm03aCaller
    {
        public const int Success = 0;
        public const int SuccessMultiFf = 1;
        public const int ErrTimeout = -1;
        public const int ErrBrGetLmPort = -2;
        public const int ErrBrOpenLmPrinter = -3;
        public const int ErrBrReadPort = -4;

        private static readonly object Lock = new object();
        private static readonly Dictionary<IntPtr, List<string>> Pending = new Dictionary<IntPtr, List<string>>();
        private static int _lastHandle;

        /// <summary>
        /// Opens the USB printer of a spooler queue; IntPtr(-1) when the queue is not a USB
        /// printer of the port monitor.
        /// </summary>
        public static IntPtr BrOpenLmPrinter(string printerName)
        {
            var printer = StandInUsbPrinter.Attached;
            if (printer == null || !string.Equals(printer.Name, printerName, StringComparison.OrdinalIgnoreCase))
            {
                return new IntPtr(-1);
            }

            lock (Lock)
            {
                var handle = new IntPtr(++_lastHandle);
                Pending[handle] = new List<string>();
                return handle;
            }
        }

        public static bool BrCloseLmPrinter(IntPtr hPrinter)
        {
            lock (Lock)
            {
                return Pending.Remove(hPrinter);
            }
        }

        /// <summary>
        /// Writes a job; what the printer answers waits to be read.
        /// </summary>
        public static bool WriteToPrinter(string driverName, IntPtr hPrinter, byte[] data, out int errNum)
        {
            lock (Lock)
            {
                if (!Pending.TryGetValue(hPrinter, out var pending))
                {
                    errNum = ErrBrOpenLmPrinter;
                    return false;
                }

                pending.AddRange(StandInUsbPrinter.Attached.Process(data));
                errNum = Success;
                return true;
            }
        }

        /// <summary>
        /// Writes a job and reads the replies to its queries. readData is null (with Success)
        /// when the job asks nothing; ErrTimeout when a query is not answered.
        /// </summary>
        public static bool GetReadbackFromPrinter(string driverName, IntPtr hPrinter, byte[] data, out byte[] readData,
            out int errNum, int timeout)
        {
            readData = null;
            var queries = QueryLines(data);
            if (!WriteToPrinter(driverName, hPrinter, data, out errNum))
            {
                return false;
            }

            if (queries.Count == 0)
            {
                return true;
            }

            var replies = Take(hPrinter, queries);
            if (replies.Count == 0)
            {
                errNum = ErrTimeout;
                return false;
            }

            readData = Encoding.UTF8.GetBytes(string.Concat(replies));
            return true;
        }

        /// <summary>
        /// Reads what the printer has sent and keeps the replies to any of the given jobs' queries.
        /// Item1 is SuccessMultiFf when more than one such reply came, ErrTimeout when none did.
        /// </summary>
        public static Tuple<int, byte[]> CheckIfRecievedDataIsTheResponseToAnyOfCommandsAssigned(IntPtr hPrinter,
            List<byte[]> commands, int timeout)
        {
            lock (Lock)
            {
                if (!Pending.ContainsKey(hPrinter))
                {
                    return new Tuple<int, byte[]>(ErrBrReadPort, null);
                }
            }

            var replies = Take(hPrinter, commands.SelectMany(QueryLines).ToList());
            if (replies.Count == 0)
            {
                return new Tuple<int, byte[]>(ErrTimeout, null);
            }

            return new Tuple<int, byte[]>(replies.Count > 1 ? SuccessMultiFf : Success,
                Encoding.UTF8.GetBytes(string.Concat(replies)));
        }

        /// <summary>
        /// The fields of the printer's IEEE 1284 device id ("KEY:value;").
        /// </summary>
        public static Tuple<int, Dictionary<string, string>> Get1284Ids(IntPtr hPrinter)
        {
            var ids = new Dictionary<string, string>();
            lock (Lock)
            {
                if (!Pending.ContainsKey(hPrinter))
                {
                    return new Tuple<int, Dictionary<string, string>>(ErrBrOpenLmPrinter, ids);
                }
            }

            foreach (var field in StandInUsbPrinter.Attached.DeviceId.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var colon = field.IndexOf(':');
                if (colon > 0)
                {
                    ids[field.Substring(0, colon).Trim()] = field.Substring(colon + 1).Trim();
                }
            }

            return new Tuple<int, Dictionary<string, string>>(Success, ids);
        }

        /// <summary>
        /// Sends PML requests (PJL DMINFO lines) and reads the answers: readback holds the ASCII
        /// hex of each answer, the answers separated by CR LF form feed. result is 0 when every
        /// request was answered.
        /// </summary>
        public static bool GetReadbackFromPml(string driverName, IntPtr hPrinter, byte[] request, int count,
            out byte[] readback, out int result, uint timeout)
        {
            readback = null;
            if (!WriteToPrinter(driverName, hPrinter, request, out result))
            {
                return false;
            }

            var answers = Take(hPrinter, new List<string> { "DMINFO" })
                .Select(x => Regex.Match(x, "ASCIIHEX=\"([0-9A-Fa-f]*)\"").Groups[1].Value)
                .ToList();
            if (answers.Count == 0)
            {
                result = ErrTimeout;
                return false;
            }

            readback = Encoding.ASCII.GetBytes(string.Join("\r\n\f", answers) + "\r\n\f");
            result = answers.Count == count ? Success : ErrBrReadPort;
            return true;
        }

        /// <summary>
        /// Query lines of a job without "@PJL ", normalized.
        /// </summary>
        private static List<string> QueryLines(byte[] job)
        {
            return Encoding.UTF8.GetString(job ?? new byte[0])
                .Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(x => x.Replace("\x1b%-12345X", string.Empty).Trim())
                .Where(x => x.StartsWith("@PJL ", StringComparison.OrdinalIgnoreCase))
                .Select(x => StandInUsbPrinter.Normalize(x.Substring(5)))
                .Where(x => !x.StartsWith("SET ", StringComparison.Ordinal) && !x.StartsWith("DEFAULT ", StringComparison.Ordinal))
                .ToList();
        }

        /// <summary>
        /// Removes and returns the pending replies that answer one of the queries (a USTATUS
        /// request is answered by its notice, whose echo lacks "= ON"); other pending data is
        /// dropped, as a read consumes it.
        /// </summary>
        private static List<string> Take(IntPtr hPrinter, List<string> queries)
        {
            var keys = queries.Select(q => q.Split(new[] { " = " }, StringSplitOptions.None)[0]).ToList();
            lock (Lock)
            {
                if (!Pending.TryGetValue(hPrinter, out var pending))
                {
                    return new List<string>();
                }

                var taken = pending.Where(reply =>
                {
                    var echo = StandInUsbPrinter.Normalize(reply.Substring(5, reply.IndexOf('\r') - 5));
                    return keys.Contains(echo) || (echo.StartsWith("DMINFO", StringComparison.Ordinal) &&
                                                   keys.Any(k => k.StartsWith("DMINFO", StringComparison.Ordinal)));
                }).ToList();
                pending.Clear();
                return taken;
            }
        }
    }
}
