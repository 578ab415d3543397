using System;
using BelriRo.Utils.APPLib.MachineInfoManager;

namespace BelriRo.Utils.APPLib
{
    /// <summary>
    /// When the service last ran its scheduled device-log collection and discovery. At start the
    /// service compares these with the schedules to catch up on runs it missed while stopped.
    /// </summary>
    [Serializable]
    public class ServiceData
    {
        /// <summary>
        /// Stands for "never": the schedule check treats a time in 1974 as no recorded run.
        /// </summary>
        private static readonly DateTime NotRecorded = new DateTime(1974, 1, 1);

        public DateTime LastUpDateTime { get; set; } = NotRecorded;

        public DateTime LastDiscoverTime { get; set; } = NotRecorded;
    }

    /// <summary>
    /// Keeps ServiceData in ServiceData.data in the user folder.
    /// </summary>
    public static class ServiceDataManager
    {
        private const string FileName = "ServiceData.data";

        private static readonly object FileLock = new object();

        /// <summary>
        /// The stored times, or null when the file is missing or unreadable.
        /// </summary>
        public static ServiceData Read()
        {
            lock (FileLock)
            {
                return ManagerUtils.Load(FileName) as ServiceData;
            }
        }

        /// <summary>
        /// Creates the file with both times unrecorded.
        /// </summary>
        public static void Make()
        {
            lock (FileLock)
            {
                ManagerUtils.Save(FileName, new ServiceData());
            }
        }

        public static void WriteLastUpdateTime(DateTime time)
        {
            Update(data => data.LastUpDateTime = time);
        }

        public static void WriteLastDiscoverTime(DateTime time)
        {
            Update(data => data.LastDiscoverTime = time);
        }

        /// <summary>
        /// Changes one time and keeps the other as stored.
        /// </summary>
        private static void Update(Action<ServiceData> change)
        {
            lock (FileLock)
            {
                var data = ManagerUtils.Load(FileName) as ServiceData ?? new ServiceData();
                change(data);
                ManagerUtils.Save(FileName, data);
            }
        }
    }
}
