/*
 * Holds one shared, lock-guarded map from machine ID to that device's status values, reached
 * through Instance. Set merges new values into an entry, Remove deletes named keys, and Clear and
 * Load reset the map. Save writes the map through ManagerUtils along with a text copy.
 */
using System.Collections.Generic;
using System.Linq;

namespace BelriRo.Utils.APPLib.MachineInfoManager
{
    public class DeviceStatusManager
    {
        public static DeviceStatusManager Instance { get; } = new DeviceStatusManager();

        private Dictionary<string, Dictionary<string, string>> _deviceStatuses = new Dictionary<string, Dictionary<string, string>>();

        private DeviceStatusManager() { }

        public List<Dictionary<string, string>> GetSome(List<string> machineIds)
        {
            lock (_deviceStatuses)
            {
                return machineIds.Where(x => _deviceStatuses.ContainsKey(x)).Select(x => _deviceStatuses[x]).ToList();
            }
        }

        public void Set(string machineId, Dictionary<string, string> deviceStatus)
        {
            lock (_deviceStatuses)
            {
                if (_deviceStatuses.ContainsKey(machineId))
                {
                    // ToList forces the lazy Select so each key is added or overwritten, while
                    // keys not in deviceStatus stay.
                    deviceStatus.Select(x => _deviceStatuses[machineId][x.Key] = x.Value).ToList();
                }
                else
                {
                    _deviceStatuses[machineId] = new Dictionary<string, string>(deviceStatus);
                }
            }
        }

        public void Remove(string machineId, List<string> deviceStatusKeys)
        {
            lock (_deviceStatuses)
            {
                if (_deviceStatuses.ContainsKey(machineId))
                {
                    // Unknown machines and absent keys are ignored, and ToList forces the removals
                    // to run.
                    deviceStatusKeys.Select(x => _deviceStatuses[machineId].Remove(x)).ToList();
                }
            }
        }

        public void Save(string filename)
        {
            lock (_deviceStatuses)
            {
                ManagerUtils.Save(filename, _deviceStatuses);
                // The text copy sits beside the data file; e.g. saving to status.dat also writes
                // status.dat.csv.
                ManagerUtils.SaveToText(filename + ".csv", _deviceStatuses);
            }
        }

        public void Load(string filename)
        {
            lock (_deviceStatuses)
            {
                var loadData = (Dictionary<string, Dictionary<string, string>>)ManagerUtils.Load(filename);
                // Unlike DeviceLogManager.Load, this empties the map even when nothing loads, so a
                // null result leaves no statuses at all.
                _deviceStatuses.Clear();
                if (loadData != null) foreach (var kv in loadData) _deviceStatuses[kv.Key] = kv.Value;
            }
        }

        public void Clear()
        {
            lock (_deviceStatuses)
            {
                _deviceStatuses.Clear();
            }
        }
    }
}
