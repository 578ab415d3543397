/*
 * Lists the installed printers, keeps those the USB PJL wrapper accepts, and opens each one
 * through a Brlm03aCaller handle. It then reads the model name, serial, model type, status code,
 * status colour and maintenance info from the device, and builds a connected, discovered USB
 * MachineData from them. Discover runs this blocking search on a thread-pool task so that callers
 * can await it.
 */
namespace BelriRo.Utils.Function.Discovery
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using BelriRo.Utils.APPLib.Ini;
    using BelriRo.Utils.APPLib.Message;
    using BelriRo.Utils.CommonLib.Printer;
    using BelriRo.Utils.CommonLib.PJL;
    using BelriRo.Utils.CommonLib.USB;

    /// <summary>
    /// This class discovers USB
    /// </summary>
    public static class DiscoverUsb
    {
        /// <summary>
        /// This method discovers USB devices
        /// </summary>
        /// <returns>A result of discovery</returns>
        public static async Task<System.Tuple<int, List<MachineData>>> Discover()
        {
            // Gives the variable a definite value before the lambda replaces it; an exception
            // inside the task is rethrown by the await instead.
            var usbdevices = new System.Tuple<int, List<MachineData>>(0, new List<MachineData>());
            await Task.Run(
                () =>
                    {
                        // The lambda writes the captured variable, and the method reads it only
                        // after the await completes.
                        usbdevices = SearchUsbDevices();
                    });

            return usbdevices;
        }

        /// <summary>
        /// Search a USB device.
        /// </summary>
        /// <returns> only usb device.</returns>
        private static System.Tuple<int, List<MachineData>> SearchUsbDevices()
        {
            var returnListmachines = new List<MachineData>();
            var printerEnumerator = new PrinterEnumerator();
            var instprinters = printerEnumerator.EnumInstalledPrinterNames();
            foreach (var eachPrinter in instprinters)
            {
                // To select that are regard print spooler.
                var printerInfo = Win32PrinterInfoGetter.GetPrinterInfo(eachPrinter);
                // Printers the wrapper rejects are skipped before any handle is opened, so nothing
                // needs closing.
                if (!PjlUsbWrapper.IsUsbSupportedDevice(printerInfo))
                {
                    continue;
                }

                var sPrinterHandle = Brlm03aCaller.BrOpenLmPrinter(eachPrinter);
                // A handle equal to -1 means the open failed, so there is no handle to close
                // before skipping.
                if (sPrinterHandle == new System.IntPtr(-1))
                {
                    continue;
                }

                var modelNameTuple = PjlUsbWrapper.GetModelName(sPrinterHandle);

                // Every early exit after a successful open closes the handle before continuing to
                // the next printer.
                if (!modelNameTuple.Item1)
                {
                    Brlm03aCaller.BrCloseLmPrinter(sPrinterHandle);
                    continue;
                }

                var eachSerialNumber = PjlUsbWrapper.GetSerialNumber(eachPrinter, sPrinterHandle);
                // A device that returns a null or empty serial is dropped from the result.
                if (string.IsNullOrEmpty(eachSerialNumber))
                {
                    Brlm03aCaller.BrCloseLmPrinter(sPrinterHandle);
                    continue;
                }

                var eachModelType = PjlUsbWrapper.GetModelType(eachPrinter, sPrinterHandle);

                var eachUstatusCodeString = PjlUsbWrapper.GetUstatusCode(eachPrinter, sPrinterHandle);
                // The colour is derived from the status code read just above, so these two calls
                // must stay in this order.
                var eachDeviceStatusColor = PjlUsbWrapper.GetUstatusColor(eachPrinter, sPrinterHandle, eachUstatusCodeString);
                var getEachBrMaintenanceInfo = PjlUsbWrapper.GetBrMaintenanceInfo(eachPrinter, sPrinterHandle);
                var eachStatus = Err2Str.GetStatusString(eachUstatusCodeString, CommonUtil.Err2StrLang, eachModelType, getEachBrMaintenanceInfo);

                // Each date calls DateTime.Now separately, so the three values can differ by a few
                // ticks.
                returnListmachines.Add(
                    new MachineData
                        {
                            PortName = printerInfo.pPortName,
                            ModelName = modelNameTuple.Item2,
                            Serial = eachSerialNumber,
                            DeviceMaker = DeviceMaker.Brother,
                            ModelType = eachModelType,
                            UstatusCode = eachUstatusCodeString,
                            DeviceStatusColor = eachDeviceStatusColor,
                            StatusString = eachStatus.Item2,
                            BrInfoMaintenanceHexString = getEachBrMaintenanceInfo,
                            CommunicationType = CommunicationType.Usb,
                            Connected = true,
                            Discovered = true,
                            AddDeviceDate = System.DateTime.Now,
                            InitialDiscoveryDate = System.DateTime.Now,
                            LastUpdateDate = System.DateTime.Now
                        });

                int lastError;
                // Sends PjlStatus after all data is gathered and before the handle is closed;
                // lastError is never checked.
                Brlm03aCaller.WriteToPrinter(eachPrinter, sPrinterHandle, PjlSendData.PjlStatus, out lastError);
                Brlm03aCaller.BrCloseLmPrinter(sPrinterHandle);
            }
            // The first tuple item is always 0 here.
            return new System.Tuple<int, List<MachineData>>(0, returnListmachines);
        }
    }
}
