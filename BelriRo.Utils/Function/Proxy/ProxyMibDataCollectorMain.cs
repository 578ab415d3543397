/*
 * Refreshes the proxy MIB store from machines listed in the saved machine-info file and returns
 * one result per machine processed. The MIB manager and machine list are loaded first, then each
 * target's supported OIDs are collected in turn, one awaited call at a time. A connection error
 * marks the machine disconnected and rewrites both the CSV and data files. Any other status except
 * Unsupported stores the response and reapplies the location and contact entries read beforehand.
 * Early exits return a single result with no MachineId.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BelriRo.Utils.Data.DeviceProxyMibData;
using BelriRo.Utils.APPLib.MachineInfoManager;
using BelriRo.Utils.CommonLib.Mib;
using Library.Network.Snmp;

namespace BelriRo.Utils.Function.Proxy
{
    public class ProxyMibDataCollectorMainResult
    {
        public string MachineId { get; set; } = string.Empty;
        public ProxyMibDataCollectorResult CollectorResult;

        public ProxyMibDataCollectorMainResult()
        {
            // A result built without a status, such as the empty-target case below, reports
            // InternalErrorUnknown.
            this.CollectorResult = new ProxyMibDataCollectorResult(ProxyMibDataCollectorStatus.InternalErrorUnknown);
        }
    }

    public class ProxyMibDataCollectorMain
    {
        public static async System.Threading.Tasks.Task<List<ProxyMibDataCollectorMainResult>> UpdateProxyMibDb(bool monitoredOnly = true, string proxyModelName = "%MODELNAME%")
        {
            var mibDbMgr = DeviceProxyMibDataManager.Instance;
            mibDbMgr.Load(true);
            var result = new List<ProxyMibDataCollectorMainResult>();

            var infos = MachineBasicInfoManager.Instance;
            infos.Load("ProxyMachineBasicInfoManager.data");
            var machines = infos.GetAll();
            var targets = machines;
            if (monitoredOnly)
            {
                // When only monitored machines are wanted but none is selected, a single
                // NoMonitoredDevice result is returned instead of an empty list.
                if (!machines.Any(x => x.MonitorSelected))
                {
                    return new List<ProxyMibDataCollectorMainResult>() { new ProxyMibDataCollectorMainResult() { CollectorResult = { Status = ProxyMibDataCollectorStatus.NoMonitoredDevice } } };
                }

                targets = machines.Where(x => x.MonitorSelected).ToList();
            }

            // Only reachable with monitoredOnly false and no machines at all; the single result
            // keeps the default InternalErrorUnknown status.
            if (!targets.Any())
            {
                return new List<ProxyMibDataCollectorMainResult>() { new ProxyMibDataCollectorMainResult() };
            }

            foreach (var machine in targets)
            {
                var taskResultConnection = await ProxyMibDataCollector.Collect(mibDbMgr.GetSupportedOidList(), machine.ModelName, machine.Serial, machine.ModelType, machine.BrInfoMaintenanceHexString, proxyModelName);

                if (taskResultConnection.Status == ProxyMibDataCollectorStatus.ConnectionError)
                {
                    machine.Connected = false;

                    infos.AddOrUpdate(machine);
                    infos.SaveCsv("ProxyMachineBasicInfoManager.data.csv");
                    infos.Save("ProxyMachineBasicInfoManager.data");
                }
                else if (taskResultConnection.Status != ProxyMibDataCollectorStatus.Unsupported)
                {
                    // Location and contact are read before the collected response is stored, so
                    // the values held before this collection are the ones handed to
                    // SetAfterMibDbLoad.
                    var locationContactOid = StoreLocationContact(machine.MachineId);

                    mibDbMgr.SetFromProxyMibDataCollector(taskResultConnection.Response, machine.MachineId);
                    mibDbMgr.SetAfterMibDbLoad(machine.MachineId, locationContactOid);
                }

                // The nested initializer sets Status on the CollectorResult created by the
                // constructor rather than replacing that object.
                var mainResult = new ProxyMibDataCollectorMainResult() { MachineId = machine.MachineId, CollectorResult = { Status = taskResultConnection.Status } };
                result.Add(mainResult);
            }
            return result;
        }

        /// <summary>
        /// Returns the stored sysLocation and sysContact entries for the device in that order,
        /// skipping any that are missing, so the list holds 0, 1 or 2 items.
        /// </summary>
        private static List<OidData> StoreLocationContact(string deviceId)
        {
            var resultList = new List<OidData>();
            var locationOid = DeviceProxyMibDataManager.Instance.Get(deviceId, MibUtil.ConvertMibId2Oid(MibUtil.MibId.SysLocation));
            if (locationOid != null)
            {
                resultList.Add(locationOid);
            }
            var contactOid = DeviceProxyMibDataManager.Instance.Get(deviceId, MibUtil.ConvertMibId2Oid(MibUtil.MibId.SysContact));
            if (contactOid != null)
            {
                resultList.Add(contactOid);
            }
            return resultList;
        }
    }
}
