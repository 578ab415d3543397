/*
 * Finds USB-connected machines the proxy cannot serve by opening each one's printer handle and
 * probing for PJL or PML support on a background task.
 */
using Library.Network.P9100;
using BelriRo.Utils.APPLib.ApplicationLog;
using BelriRo.Utils.CommonLib.PJL;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using System.Threading.Tasks;

namespace BelriRo.Utils.Function.Proxy
{
    /// <summary>
    /// 处理和Proxy相关准备的工具类.
    /// </summary>
    public class ProxyUtil
    {
        /// <summary>
        /// Returns the MachineIds of USB machines that cannot be opened or that support neither
        /// belriro PJL nor PML; other communication types are never included.
        /// </summary>
        public static async Task<List<string>> GetProxyUnsupportedDevicesForDiscover(List<MachineData> list)
        {
            var unsupportDevices = new List<string>();
            // The blocking USB probes run inside Task.Run, and the list is returned only after
            // that task has finished filling it.
            await Task.Run(() =>
            {
                var usbMachines = list.Where(x => x.CommunicationType == CommunicationType.Usb);
                foreach (var machine in usbMachines)
                {
                    // The wrapper is addressed by model name joined directly to serial, e.g. model
                    // "X" and serial "12" give "X12".
                    var pjlUsbWrapper = new PjlUsbWrapper(machine.ModelName + machine.Serial);
                    if (!pjlUsbWrapper.IsOpenPrinterHandler())
                    {
                        unsupportDevices.Add(machine.MachineId);
                        continue;
                    }

                    // Because of short-circuit evaluation, PML is probed only when PJL support is
                    // absent; a machine is listed only if both checks fail.
                    if (!PjlUtil.IsSupportedBelriRoPjl(pjlUsbWrapper) && !CommonLib.PML.PmlUtil.IsSupportedPml(pjlUsbWrapper))
                    {
                        unsupportDevices.Add(machine.MachineId);
                        continue;
                    }
                }
            });

            return unsupportDevices;
        }
    }
}
