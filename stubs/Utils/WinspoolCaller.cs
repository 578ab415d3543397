// Stand-in for the Windows spooler calls (winspool.drv OpenPrinterW, GetPrinterW,
// GetPrinterDriverW, ClosePrinter). Any queue name the host lists can be opened; the stand-in USB
// printer of usb-printer.txt reports its driver, port and driver provider, other queues report
// none. The structures are written into the caller's buffer as the spooler does: the fixed part
// first, its strings after it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using BelriRo.Utils.CommonLib.Printer;
using BelriRo.Utils.CommonLib.USB;

namespace BelriRo.Utils.CommonLib.Utility.NativeMethods
{
    internal static class WinspoolCaller
    {
        private static readonly object Lock = new object();
        private static readonly Dictionary<IntPtr, string> Open = new Dictionary<IntPtr, string>();
        private static int _lastHandle;

        public static bool OpenPrinterW(string pPrinterName, out IntPtr phPrinter, IntPtr pDefault)
        {
            phPrinter = IntPtr.Zero;
            if (string.IsNullOrEmpty(pPrinterName))
            {
                return false;
            }

            lock (Lock)
            {
                phPrinter = new IntPtr(++_lastHandle);
                Open[phPrinter] = pPrinterName;
                return true;
            }
        }

        public static bool ClosePrinter(IntPtr hPrinter)
        {
            lock (Lock)
            {
                return Open.Remove(hPrinter);
            }
        }

        /// <summary>
        /// Level 2 (PRINTER_INFO_2) only. pcbNeeded is the size the buffer must have; false when
        /// cbBuf is smaller.
        /// </summary>
        public static bool GetPrinterW(IntPtr hPrinter, int dwLevel, IntPtr pPrinter, int cbBuf, out int pcbNeeded)
        {
            pcbNeeded = 0;
            var name = NameOf(hPrinter);
            if (name == null || dwLevel != 2)
            {
                return false;
            }

            var printer = Printer(name);
            var values = new Dictionary<string, object>
            {
                { "pServerName", string.Empty },
                { "pPrinterName", name },
                { "pShareName", string.Empty },
                { "pPortName", printer?.Port ?? string.Empty },
                { "pDriverName", printer?.Driver ?? string.Empty },
                { "pComment", string.Empty },
                { "pLocation", string.Empty },
                { "pSepFile", string.Empty },
                { "pPrintProcessor", "winprint" },
                { "pDatatype", "RAW" },
                { "pParameters", string.Empty },
                { "Priority", 1u },
                { "DefaultPriority", 1u },
            };
            return Write(typeof(Win32PrinterInfoGetter.PRINTER_INFO_2), values, pPrinter, cbBuf, out pcbNeeded);
        }

        /// <summary>
        /// Level 6 (DRIVER_INFO_6) only. Returns 0 on failure, as the spooler does.
        /// </summary>
        public static int GetPrinterDriverW(IntPtr hPrinter, string pEnvironment, uint level, IntPtr pDriverInfo, int cbBuf,
            out int pcbNeeded)
        {
            pcbNeeded = 0;
            var name = NameOf(hPrinter);
            if (name == null || level != 6)
            {
                return 0;
            }

            var printer = Printer(name);
            var values = new Dictionary<string, object>
            {
                { "Version", 3u },
                { "Name", printer?.Driver ?? string.Empty },
                { "Environment", "Windows x64" },
                { "MfgName", printer?.Provider ?? string.Empty },
                { "Provider", printer?.Provider ?? string.Empty },
            };
            return Write(typeof(Win32PrinterInfoGetter.DRIVER_INFO_6), values, pDriverInfo, cbBuf, out pcbNeeded) ? 1 : 0;
        }

        private static string NameOf(IntPtr hPrinter)
        {
            lock (Lock)
            {
                return Open.TryGetValue(hPrinter, out var name) ? name : null;
            }
        }

        private static StandInUsbPrinter Printer(string name)
        {
            var printer = StandInUsbPrinter.Attached;
            return printer != null && string.Equals(printer.Name, name, StringComparison.OrdinalIgnoreCase) ? printer : null;
        }

        /// <summary>
        /// Writes a structure of the given layout: string fields point to UTF-16 text after the
        /// fixed part, uint fields take the given values, every other field is zero.
        /// </summary>
        private static bool Write(Type layout, Dictionary<string, object> values, IntPtr buffer, int size, out int needed)
        {
            var fields = layout.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            var fixedSize = Marshal.SizeOf(layout);
            var strings = fields.Where(f => f.FieldType == typeof(string))
                .Select(f => values.TryGetValue(f.Name, out var v) ? (string)v : string.Empty).ToList();
            needed = fixedSize + strings.Sum(s => (s.Length + 1) * 2);
            if (buffer == IntPtr.Zero || size < needed)
            {
                return false;
            }

            for (var i = 0; i < fixedSize; i++)
            {
                Marshal.WriteByte(buffer, i, 0);
            }

            var tail = fixedSize;
            foreach (var field in fields)
            {
                var offset = Marshal.OffsetOf(layout, field.Name).ToInt32();
                if (field.FieldType == typeof(string))
                {
                    var text = values.TryGetValue(field.Name, out var v) ? (string)v : string.Empty;
                    var bytes = System.Text.Encoding.Unicode.GetBytes(text + "\0");
                    Marshal.Copy(bytes, 0, buffer + tail, bytes.Length);
                    Marshal.WriteIntPtr(buffer, offset, buffer + tail);
                    tail += bytes.Length;
                }
                else if (field.FieldType == typeof(uint) && values.TryGetValue(field.Name, out var n))
                {
                    Marshal.WriteInt32(buffer, offset, unchecked((int)(uint)n));
                }
            }

            return true;
        }
    }
}
