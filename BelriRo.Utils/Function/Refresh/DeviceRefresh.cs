/*
 * Refreshes known devices by finding them again. It runs a USB scan when the list holds any USB
 * device, and a unicast network search over the distinct network addresses, both at the same time.
 * It waits until all searches finish or the caller cancels, then merges what they returned. The
 * output is newly discovered data, not the input objects.
 */
using BelriRo.Utils.Controller;
using BelriRo.Utils.APPLib.Ini;
using BelriRo.Utils.APPLib.ApplicationLog;
using BelriRo.Utils.Function.Discovery;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Library.Network.Snmp;

namespace BelriRo.Utils.Function.Refresh
{
    public static class DeviceRefresh
    {
        /// <summary>
        /// list devices refresh.
        /// </summary>
        /// <param name="listDevice">input list devices.</param>
        /// <param name="param">refresh parameter/param.</param>
        /// <param name="config">config.</param>
        /// <param name="target">RefreshTargetType.</param>
        public async static Task<List<MachineData>> RefreshDevices(List<MachineData> listDevice, DiscoverParam<int> param, ConfigurationControl config, RefreshTarget target = RefreshTarget.Both)
        {
            // config
            SnmpConfig snmpcfg = new SnmpConfig();
            config.SectionEtc.ConvertToSnmpConfig(snmpcfg);

            List<System.Threading.Tasks.Task<System.Tuple<int, List<MachineData>>>> taskDiscover = new List<System.Threading.Tasks.Task<System.Tuple<int, List<MachineData>>>>();

            // Network skips the USB scan, Usb skips the network search, and Both runs each.
            if (target != RefreshTarget.Network)
            {
                if (listDevice.Where(x => x.CommunicationType == CommunicationType.Usb).ToList().Count > 0)
                {
                    taskDiscover.Add(System.Threading.Tasks.Task.Run(async () =>
                {
                    // Discover takes no device list, so the input only decides whether this scan
                    // runs.
                    return await Discovery.DiscoverUsb.Discover();
                }));
                }
            }

            if (target != RefreshTarget.Usb)
            {
                // Distinct makes two entries with the same Ip produce one unicast target.
                List<string> iplist = listDevice.Where(x => x.CommunicationType == CommunicationType.Network).Select(x => x.Ip).Distinct().ToList();

                if (iplist.Count > 0)
                {
                    taskDiscover.Add(System.Threading.Tasks.Task.Run(async () =>
                    {
                        DiscoverNetwork discoverNetwork = new DiscoverNetwork(param.Timeout, DiscoverMakerType.All);
                        // The task limit comes from config.SectionEtc.MaxTask, while the timeout,
                        // cancellation and progress come from param.
                        return await discoverNetwork.SearchNetworkMachine_Unicast(iplist, param.Cancel, snmpcfg, param.Progress, config.SectionEtc.MaxTask);
                    }));
                }
            }

            // Races the completion of all searches against an infinite delay that ends only on
            // cancellation; with no tasks, WhenAll completes at once and the result is empty.
            await System.Threading.Tasks.Task.WhenAny(System.Threading.Tasks.Task.WhenAll(taskDiscover.ToArray()),
            System.Threading.Tasks.Task.Delay(System.Threading.Timeout.Infinite, param.Cancel));

            // Cancellation throws OperationCanceledException even if the searches had already
            // finished, and unfinished searches are not awaited.
            if (param.Cancel.IsCancellationRequested)
                param.Cancel.ThrowIfCancellationRequested();

            List<MachineData> result = new List<MachineData>();

            foreach (Task<System.Tuple<int, List<MachineData>>> t in taskDiscover)
            {
                // Item1 of each tuple is ignored; if a search faulted, reading Result throws an
                // AggregateException.
                result.AddRange(t.Result.Item2.ToList());
            }

            ApplicationLogger.Inform(LogCategory.Refresh, "Found {0} devices.", result.Count);

            return result;
        }
    }
}
