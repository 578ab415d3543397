using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BelriRo.Utils.APPLib.Ini;

namespace BelriRo.Utils.APPLib.MachineInfoManager
{
    /// <summary>
    /// The device list, keyed by MachineId. The GUI, the service and the proxy collector share it
    /// through files in the user folder: MachineBasicInfoManager.data for monitored devices and
    /// ProxyMachineBasicInfoManager.data for the proxy mode's devices. One instance serves both,
    /// so each Load replaces the whole list with the named file's content.
    /// </summary>
    public class MachineBasicInfoManager
    {
        public static MachineBasicInfoManager Instance { get; } = new MachineBasicInfoManager();

        /// <summary>
        /// Guarded by lock(_lock); Load swaps in a new dictionary, so it cannot be its own lock.
        /// </summary>
        private Dictionary<string, MachineData> _machines = new Dictionary<string, MachineData>();

        private readonly object _lock = new object();

        private MachineBasicInfoManager() { }

        /// <summary>
        /// The stored devices, in the order they were first added. The list is new, the devices
        /// are the stored instances.
        /// </summary>
        public List<MachineData> GetAll()
        {
            lock (_lock)
            {
                return _machines.Values.ToList();
            }
        }

        /// <summary>
        /// Adds the device, or replaces the stored one with the same MachineId.
        /// </summary>
        public void AddOrUpdate(MachineData machine)
        {
            lock (_lock)
            {
                _machines[machine.MachineId] = machine;
            }
        }

        public void Save(string filename)
        {
            lock (_lock)
            {
                ManagerUtils.Save(filename, _machines);
            }
        }

        /// <summary>
        /// A missing or unreadable file gives an empty list, since the file is the shared truth.
        /// </summary>
        public void Load(string filename)
        {
            var loadData = ManagerUtils.Load(filename) as Dictionary<string, MachineData>;
            lock (_lock)
            {
                _machines = loadData ?? new Dictionary<string, MachineData>();
            }
        }

        /// <summary>
        /// Writes the list as CSV (MachineData.GetCsvHeader and ToCsvValue) to the user folder.
        /// </summary>
        public void SaveCsv(string filename)
        {
            var lines = new List<string> { MachineData.GetCsvHeader() };
            lock (_lock)
            {
                lines.AddRange(_machines.Values.Select(x => x.ToCsvValue()));
            }

            Directory.CreateDirectory(AppInfo.UserFolder);
            File.WriteAllLines(AppInfo.UserFolder + @"\" + filename, lines, new UTF8Encoding(false));
        }
    }
}
