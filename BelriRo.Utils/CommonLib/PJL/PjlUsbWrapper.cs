/*
 * Finds an installed USB printer whose model name plus serial number equals a given identifier,
 * keeps its handle open, and exchanges PJL commands with it through Brlm03aCaller. The constructor
 * runs the search, and IsOpenPrinterHandler gates each instance method so they refuse to talk to a
 * printer that was not matched. Instance methods frame each PjlValue as prefix, command, space,
 * option and suffix bytes before sending it. The static helpers take a printer name and a raw
 * handle, so they also work during the search before DriverName is set. The handle is closed in
 * the finalizer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using BelriRo.Utils.CommonLib.Printer;
using BelriRo.Utils.CommonLib.USB;

namespace BelriRo.Utils.CommonLib.PJL
{
    public class PjlUsbWrapper
    {
        /// <summary>
        /// Holds the installed printer name of the matched device, not a driver name; it stays
        /// empty until the search in GetPrinterHandler finds a match.
        /// </summary>
        public string DriverName { private set; get; } = string.Empty;
        /// <summary>
        /// Set by BrOpenLmPrinter during the search and reset to zero after each rejected
        /// candidate.
        /// </summary>
        public IntPtr PrinterHandler { private set; get; } = IntPtr.Zero;
        private const int DefaultTimeOut = 30;

        /// <summary>
        /// The search runs here and does not throw when nothing matches, so callers must check
        /// IsOpenPrinterHandler before relying on the instance.
        /// </summary>
        public PjlUsbWrapper(string specifiedId)
        {
            GetPrinterHandler(specifiedId);
        }
        /// <summary>
        /// Within this class the handle is released only here, at finalization, so it stays open
        /// for as long as the object is reachable; the -1 check skips a handle left by a failed
        /// open.
        /// </summary>
        ~PjlUsbWrapper()
        {
            if (PrinterHandler != IntPtr.Zero && PrinterHandler != new IntPtr(-1))
            {
                Brlm03aCaller.BrCloseLmPrinter(PrinterHandler);
            }
        }

        public bool IsOpenPrinterHandler()
        {
            // Both must be set: PrinterHandler can hold -1 after a failed search, so DriverName
            // is the real sign of a match.
            if (DriverName == string.Empty || PrinterHandler == IntPtr.Zero)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends each command separately and stores the outcome on the PjlValue itself: Value,
        /// HexString and a per-item Result. The returned code is Success whenever the handle is
        /// open, even if individual items failed, so callers must inspect each Result.
        /// </summary>
        public Tuple<int, List<PjlValue>> GetCommandResponse(List<PjlValue> pjls, int timeout = DefaultTimeOut)
        {
            if (!IsOpenPrinterHandler())
            {
                return new Tuple<int, List<PjlValue>>(Brlm03aCaller.ErrBrOpenLmPrinter, null);
            }
            foreach (PjlValue pjlValue in pjls)
            {
                // For Command "A" and Option "B", the frame is the prefix bytes, then "A B" as
                // UTF-8, then the suffix bytes.
                byte[] pjlData = PjlSendData.PjlPrefix.Concat(Encoding.UTF8.GetBytes(pjlValue.Command + " ")).ToArray();
                pjlData = pjlData.Concat(Encoding.UTF8.GetBytes(pjlValue.Option)).ToArray();
                pjlData = pjlData.Concat(PjlSendData.PjlSuffix).ToArray();

                int errNum;
                byte[] readData;
                Brlm03aCaller.GetReadbackFromPrinter(DriverName, PrinterHandler, pjlData, out readData, out errNum, timeout);

                // Cleared before reading so a failed item never keeps the Value from an earlier
                // call.
                pjlValue.Value = string.Empty;
                if (errNum == Brlm03aCaller.Success)
                {
                    if (readData != null)
                    {
                        pjlValue.Value = Encoding.UTF8.GetString(readData);
                        // Hex form of the raw reply with the dashes removed, e.g. bytes 0x4F 0x4B
                        // give "4F4B".
                        pjlValue.HexString = BitConverter.ToString(readData).Replace("-", string.Empty);
                    }
                    else if (!pjlValue.CanGetUnsupported() && !pjlValue.CanGetUnsupported())
                    {
                        // A successful call with no data counts as a timeout unless the PjlValue
                        // reports it can accept an unsupported reply.
                        errNum = Brlm03aCaller.ErrTimeout;
                    }
                }
                pjlValue.Result = errNum;
            }
            return new Tuple<int, List<PjlValue>>(Brlm03aCaller.Success, pjls);
        }
        /// <summary>
        /// Unlike GetCommandResponse, all frames go to a single call that reports which reply
        /// arrived, and only that reply's text is returned. A non-negative code other than Success,
        /// such as SuccessMultiFf, is passed through unchanged for the caller to interpret.
        /// </summary>
        public Tuple<int, string> ReadPjlCommandResponse(List<PjlValue> pjlValueList, int timeout = DefaultTimeOut)
        {
            if (!IsOpenPrinterHandler())
            {
                return new Tuple<int, string>(Brlm03aCaller.ErrBrOpenLmPrinter, null);
            }
            List<byte[]> pjlBytesList = new List<byte[]>();

            foreach (PjlValue pjlValue in pjlValueList)
            {
                byte[] pjlData = PjlSendData.PjlPrefix.Concat(Encoding.UTF8.GetBytes(pjlValue.Command + " ")).ToArray();
                pjlData = pjlData.Concat(Encoding.UTF8.GetBytes(pjlValue.Option)).ToArray();
                pjlData = pjlData.Concat(PjlSendData.PjlSuffix).ToArray();
                pjlBytesList.Add(pjlData);
            }

            var tuple = Brlm03aCaller.CheckIfRecievedDataIsTheResponseToAnyOfCommandsAssigned(PrinterHandler, pjlBytesList, timeout);
            if (tuple.Item1 < Brlm03aCaller.Success)
            {
                return new Tuple<int, string>(tuple.Item1, null);
            }
            // A success code with no data is reported as a timeout so that callers can rely on a
            // non-null string whenever Item2 is set.
            if (tuple.Item2 == null)
            {
                return new Tuple<int, string>(Brlm03aCaller.ErrTimeout, null);
            }
            string received = Encoding.UTF8.GetString(tuple.Item2);
            return new Tuple<int, string>(tuple.Item1, received);

        }

        /// <summary>
        /// Sends both notify and status requests, then reads whichever reply arrives first. If that
        /// reply is the device-status notification and was not returned as SuccessMultiFf, it reads
        /// once more for the pending status reply before continuing. Finally it re-sends the
        /// command matching the reply that was seen, and the result of that last write is returned.
        /// </summary>
        public bool SendNotifyStatusForStatusMonitor(int timeOut = DefaultTimeOut)
        {
            if (!IsOpenPrinterHandler())
            {
                return false;
            }
            int errNum;
            Brlm03aCaller.WriteToPrinter(DriverName, PrinterHandler, PjlSendData.PjlNotifyBrDevStatus, out errNum);
            if (errNum != Brlm03aCaller.Success)
            {
                return false;
            }
            Brlm03aCaller.WriteToPrinter(DriverName, PrinterHandler, PjlSendData.PjlStatus, out errNum);
            if (errNum != Brlm03aCaller.Success)
            {
                return false;
            }
            List<PjlValue> pjlValueList = new List<PjlValue>();
            // GetPjlCommand returns a two-element list, with the command at index 0 and the option
            // at index 1.
            List<string> status = PjlUtil.GetPjlCommand(PjlUtil.PjlId.Status);
            PjlValue pjlStatus = new PjlValue
            {
                Command = status[0],
                Option = status[1]
            };
            pjlValueList.Add(pjlStatus);
            status = PjlUtil.GetPjlCommand(PjlUtil.PjlId.BrDevStatus);
            PjlValue pjlNotifyBrStatus = new PjlValue
            {
                Command = status[0],
                Option = status[1]
            };
            pjlValueList.Add(pjlNotifyBrStatus);
            // This reuses the instance's own frame builder so the expected replies match the two
            // commands written above.
            var tuple = ReadPjlCommandResponse(pjlValueList, DefaultTimeOut);
            if (tuple.Item1 < Brlm03aCaller.Success)
            {
                return false;
            }
            if (tuple.Item2.Contains("BRDEVSTATUS"))
            {
                if (tuple.Item1 != Brlm03aCaller.SuccessMultiFf)
                {
                    // Only the status command is expected this time, and any code other than plain
                    // Success ends the call with false.
                    tuple = ReadPjlCommandResponse(new List<PjlValue> { pjlStatus }, DefaultTimeOut);
                    if (tuple.Item1 != Brlm03aCaller.Success)
                    {
                        return false;
                    }
                }

                return Brlm03aCaller.WriteToPrinter(DriverName, PrinterHandler, PjlSendData.PjlNotifyBrDevStatus, out errNum);
            }
            return Brlm03aCaller.WriteToPrinter(DriverName, PrinterHandler, PjlSendData.PjlStatus, out errNum);
        }

        /// <summary>
        /// Opens each USB candidate in turn and asks for its 1284 model name and serial. On a match
        /// it keeps the handle and records the printer name; otherwise it closes the handle before
        /// trying the next printer. When nothing matches, DriverName stays empty, which
        /// IsOpenPrinterHandler treats as not open.
        /// </summary>
        private void GetPrinterHandler(string specifiedId)
        {
            PrinterEnumerator printerEnumerator = new PrinterEnumerator();

            foreach (string printerName in printerEnumerator.EnumInstalledPrinterNames())
            {
                Win32PrinterInfoGetter.PRINTER_INFO_2 pInfo = Win32PrinterInfoGetter.GetPrinterInfo(printerName);
                if (IsUsbSupportedDevice(pInfo))
                {
                    PrinterHandler = Brlm03aCaller.BrOpenLmPrinter(printerName);
                    if (PrinterHandler != new IntPtr(-1))
                    {
                        var tuple = GetModelName(PrinterHandler);
                        if (!tuple.Item1)
                        {
                            Brlm03aCaller.BrCloseLmPrinter(PrinterHandler);
                            PrinterHandler = IntPtr.Zero;
                            continue;
                        }

                        string serial = GetSerialNumber(printerName, PrinterHandler);
                        // The identifier is model name and serial concatenated with no separator,
                        // e.g. "M N" and "123" give "M N123".
                        if (specifiedId == tuple.Item2 + serial)
                        {
                            DriverName = printerName;
                            return;
                        }
                        Brlm03aCaller.BrCloseLmPrinter(PrinterHandler);
                        PrinterHandler = IntPtr.Zero;
                    }
                }
            }
        }

        /// <summary>
        /// Matches on three conditions: the driver name contains the vendor text, it also contains
        /// one of the model family markers hl, mfc or dcp (case-insensitive), and the port name
        /// starts with "USB".
        /// </summary>
        public static bool IsUsbSupportedDevice(Win32PrinterInfoGetter.PRINTER_INFO_2 printerInfo)
        {
            if (printerInfo.pDriverName.ToLower().IndexOf("brother", StringComparison.Ordinal) >= 0 &&
                    (printerInfo.pDriverName.ToLower().Contains("hl") || printerInfo.pDriverName.ToLower().Contains("mfc") || printerInfo.pDriverName.ToLower().Contains("dcp")) &&
                    printerInfo.pPortName.Substring(0, 3) == "USB")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds "MFG MDL" from the IEEE 1284 device ID keys and reports false unless both keys
        /// are present and the read succeeded; zero and -1 handles are rejected before any I/O.
        /// </summary>
        public static Tuple<bool, string> GetModelName(IntPtr hPrinter)
        {
            if (hPrinter == IntPtr.Zero || hPrinter == new IntPtr(-1))
            {
                return new Tuple<bool, string>(false, null);
            }
            var retTuple = Brlm03aCaller.Get1284Ids(hPrinter);
            if (retTuple.Item1 == Brlm03aCaller.Success && retTuple.Item2.ContainsKey("MDL") && retTuple.Item2.ContainsKey("MFG"))
            {
                return new Tuple<bool, string>(true, retTuple.Item2["MFG"] + " " + retTuple.Item2["MDL"]);
            }
            return new Tuple<bool, string>(false, null);
        }

        /// <summary>
        /// Returns an empty string on any read failure, which makes the concatenated identifier in
        /// GetPrinterHandler unlikely to match.
        /// </summary>
        public static string GetSerialNumber(string driverName, IntPtr hPrinter)
        {
            int errNum;
            byte[] readBackData;
            Brlm03aCaller.GetReadbackFromPrinter(driverName, hPrinter, PjlSendData.PjlSerialNumPrn, out readBackData, out errNum, DefaultTimeOut);
            if (errNum != Brlm03aCaller.Success || readBackData == null)
            {
                return string.Empty;
            }
            var ret = Encoding.UTF8.GetString(readBackData);
            return PjlUtil.AnalysisDinquire(ret);
        }

        /// <summary>
        /// Laser is the default, returned when the read fails, the ENGINETYPE field is missing, or
        /// its value is not recognised.
        /// </summary>
        public static ModelType GetModelType(string driverName, IntPtr hPrinter)
        {
            ModelType modelType = ModelType.Laser;
            int errNum;
            byte[] readBackData;
            Brlm03aCaller.GetReadbackFromPrinter(driverName, hPrinter, PjlSendData.PjlModelinfo, out readBackData, out errNum, DefaultTimeOut);

            if (errNum != Brlm03aCaller.Success || readBackData == null)
            {
                return modelType;
            }
            string reply = Encoding.UTF8.GetString(readBackData);
            string[] workArray = reply.Split(PjlUtil.DelimiterChars);
            // The value keeps its quotes, so a field ENGINETYPE="INK" yields "\"INK\"" and selects
            // Ink; the null-conditional leaves null when no field contains the key.
            string engineTypeString = workArray.FirstOrDefault(x => x.IndexOf("ENGINETYPE=", StringComparison.Ordinal) >= 0)?.Split('=')[1];
            switch (engineTypeString)
            {
                case "\"INK\"":
                    modelType = ModelType.Ink;
                    break;
                case "\"COBRA\"":
                    modelType = ModelType.Cobra;
                    break;
                case "\"LASER\"":
                    break;
            }

            return modelType;
        }

        /// <summary>
        /// Returns null on failure, unlike the other getters, which fall back to empty strings or
        /// defaults.
        /// </summary>
        public static string GetBrMaintenanceInfo(string driverName, IntPtr hPrinter)
        {
            int errNum;
            byte[] readBackData;
            Brlm03aCaller.GetReadbackFromPrinter(driverName, hPrinter, PjlSendData.PjlBrinfomaintenance, out readBackData, out errNum, DefaultTimeOut);
            if (errNum != Brlm03aCaller.Success || readBackData == null)
            {
                return null;
            }

            var strInfo = Encoding.UTF8.GetString(readBackData);
            return PjlUtil.ConvHexsString(strInfo);
        }

        public static string GetUstatusCode(string driverName, IntPtr hPrinter)
        {
            string ustatus = string.Empty;
            int errNum;
            byte[] readBackData;
            Brlm03aCaller.GetReadbackFromPrinter(driverName, hPrinter, PjlSendData.PjlStatus, out readBackData, out errNum, DefaultTimeOut);
            if (errNum != Brlm03aCaller.Success || readBackData == null)
            {
                return ustatus;
            }
            var str = Encoding.UTF8.GetString(readBackData);
            ustatus = PjlUtil.AnalysisInfo(str);
            return ustatus;
        }

        /// <summary>
        /// Prefers the DEVICESTATUS value from the notify reply; when the read fails or the field
        /// is absent, it falls back to the given status code, and an empty code means ready.
        /// </summary>
        public static DeviceStatusColor GetUstatusColor(string driverName, IntPtr hPrinter, string ustatus)
        {
            int errNum;
            byte[] readBackData;
            Brlm03aCaller.GetReadbackFromPrinter(driverName, hPrinter, PjlSendData.PjlNotifyBrDevStatus, out readBackData, out errNum, DefaultTimeOut);
            if (errNum != Brlm03aCaller.Success || readBackData == null)
            {
                return ustatus == string.Empty ? DeviceStatusColor.ReadyColor : MachineData.GetDeviceStatusColorByStatusCode(ustatus);
            }

            var str = Encoding.UTF8.GetString(readBackData);
            string[] workArray = str.Split(PjlUtil.DelimiterChars);
            string[] errNumString = workArray.FirstOrDefault(x => x.IndexOf("DEVICESTATUS=", StringComparison.Ordinal) >= 0)?.Split('=');
            // The field must split into exactly two parts, so a value containing another '=' falls
            // through to the status-code fallback.
            if (errNumString != null && errNumString.Length == 2)
            {
                return MachineData.GetErrorStatusBro(errNumString[1]);
            }
            return ustatus == string.Empty ? DeviceStatusColor.ReadyColor : MachineData.GetDeviceStatusColorByStatusCode(ustatus);
        }
    }
}
