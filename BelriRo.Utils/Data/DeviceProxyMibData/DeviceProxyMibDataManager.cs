/*
 * Keeps a per-device table of SNMP OID values, validates writes against a supported-OID list,
 * answers exact and next-in-order lookups, and persists the table to disk. The singleton
 * constructor loads the saved table and the supported list. After that, Get, GetNext and the Set
 * family run against the in-memory dictionary. Every touch of that dictionary is serialized
 * through the cross-process DeviceProxyMibDataSemaphore, which allows one holder at a time and
 * cannot be re-entered. Any caller that already holds it must therefore pass semaphoreLock false
 * to SetAndSave, Save and Load.
 */
using Library.Network.Snmp;
using BelriRo.Utils.APPLib.Ini;
using BelriRo.Utils.APPLib.MachineInfoManager;
using System;
using System.Collections.Generic;
using System.Linq;
using BelriRo.Utils.APPLib;
using Newtonsoft.Json;
using BelriRo.Utils.Function.Proxy;

namespace BelriRo.Utils.Data.DeviceProxyMibData
{
    public class DeviceProxyMibDataManager
    {
        /// <summary>
        /// Created on first access, so the saved table and the supported list are read before any
        /// caller can query them.
        /// </summary>
        public static DeviceProxyMibDataManager Instance { get; } = new DeviceProxyMibDataManager();
        private const string MibDbFileName = "ProxyMib.data";
        private const string MibDbDebugFileName = "ProxyMib.csv";
        /// <summary>
        /// Entries with HasIndex match any OID that starts with their Oid; the others need an exact
        /// match.
        /// </summary>
        private List<ProxyOidData> _supportedMibList = new List<ProxyOidData>();

        /// <summary>
        /// Keyed by device id; each list holds that device's OID values in insertion order, not
        /// sorted.
        /// </summary>
        private Dictionary<string, List<OidData>> _deviceProxyMibs = new Dictionary<string, List<OidData>>();

        private DeviceProxyMibDataManager()
        {
            Load();
            GetSupportedOidList();
        }

        public OidData Get(string id, string oid, string ip = null, string mac = null)
        {
            if (string.IsNullOrEmpty(id)) return null;
            // An OID outside the supported list returns null before the semaphore is taken, so
            // unsupported requests never wait on the lock.
            if (!_supportedMibList.Any(x => (!x.HasIndex && x.Oid == oid) || (x.HasIndex && oid.StartsWith(x.Oid)))) return null;

            DeviceProxyMibDataSemaphore.WaitOne();
            try
            {

                OidData data = _deviceProxyMibs.ContainsKey(id) ? _deviceProxyMibs[id].FirstOrDefault(x => x.Oid == oid) : null;
                // A filter function registered for this OID replaces the stored value with one
                // computed from the OID, ip and mac, but only when the device already stores that
                // OID.
                if (data != null && DeviceProxyMibDataFilter.Instance.OidFuncList.ContainsKey(data.Oid))
                    return DeviceProxyMibDataFilter.Instance.OidFuncList[oid](oid, ip, mac);
                return data;
            }
            finally
            {
                DeviceProxyMibDataSemaphore.Release();
            }
        }

        public OidData GetNext(string id, string oid, string ip, string mac)
        {
            if (string.IsNullOrEmpty(id)) return null;

            DeviceProxyMibDataSemaphore.WaitOne();
            try
            {
                // A probe OidData carries the requested OID, and the private overload picks the
                // smallest stored OID that sorts after it.
                OidData data = _deviceProxyMibs.ContainsKey(id) ? GetNext(new OidData { Oid = oid }, _deviceProxyMibs[id]) : null;
                if (data != null && DeviceProxyMibDataFilter.Instance.OidFuncList.ContainsKey(data.Oid))
                    return DeviceProxyMibDataFilter.Instance.OidFuncList[data.Oid](data.Oid, ip, mac);
                return data;
            }
            finally
            {
                DeviceProxyMibDataSemaphore.Release();
            }
        }

        private OidData GetNext(OidData oidData, IEnumerable<OidData> devMibs)
        {
            var datas = devMibs.Where(x => CompareOid(oidData.OidArray, x.OidArray) == -1).ToArray();
            if (!datas.Any()) return null;

            for (int i = 0;; i++)
            {
                // Narrows the candidates one arc at a time to those with the smallest value at
                // position i.
                int min = datas.Select(x => x.OidArray[i]).Min();

                //if minimum oid hit
                if ((datas = datas.Where(x => x.OidArray[i] == min).ToArray()).Length == 1)
                    return datas[0];

                int tmpIndex = i;
                // If several candidates share the prefix so far, one that ends at this position
                // sorts before its longer siblings.
                var dataTmp = datas.Where(x => x.OidArray.Length == (tmpIndex + 1)).ToList();
                if (dataTmp.Count == 1)
                    return dataTmp.FirstOrDefault();
            }

        }

        /// <summary>
        /// Returns an ErrorCode value. When write is false, only validation runs and nothing is
        /// stored.
        /// </summary>
        public int Set(string id, OidData oidData, bool write)
        {
            if (string.IsNullOrEmpty(id)) return (int)ErrorCode.GeneralError;

            int ret = CheckSetdata(oidData);
            if (ret != (int)ErrorCode.Success)
                return ret;

            if (write)
                SetAndSave(new List<OidData> { oidData }, id);

            return (int)ErrorCode.Success;
        }

        public bool SetFromProxyMibDataCollector(List<OidData> oidDataList, string id)
        {
            if (string.IsNullOrEmpty(id)) return false;

            // Read-only OIDs are accepted here because readwriteCheck is false. A single invalid
            // item rejects the whole list before anything changes.
            if (oidDataList.Any(x => CheckSetdata(x, false) != (int)ErrorCode.Success))
                return false;

            DeviceProxyMibDataSemaphore.WaitOne();

            //clear old data
            if (_deviceProxyMibs.ContainsKey(id))
                _deviceProxyMibs[id].Clear();

            // The lock is already held, so SetAndSave must not wait on it again. Its list is empty
            // at this point, so every item is appended.
            SetAndSave(oidDataList, id, false);

            DeviceProxyMibDataSemaphore.Release();
            return true;
        }
        //for proxy mib collect
        public bool SetAfterMibDbLoad(string id, List<OidData> oidDataList)
        {
            if (string.IsNullOrEmpty(id)) return false;

            if (oidDataList.Any(x => CheckSetdata(x, false) != (int)ErrorCode.Success))
                return false;

            DeviceProxyMibDataSemaphore.WaitOne();

            // Reloads the saved table first, so the new values merge into the file's contents
            // rather than into in-memory state. Errors are swallowed and the method still returns
            // true.
            try
            {
                //mib db, mib db to list<OidData>
                Load(false);

                SetAndSave(oidDataList, id, false);
            }
            catch (Exception) { }
            finally
            {
                DeviceProxyMibDataSemaphore.Release();
            }


            return true;
        }

        /// <summary>
        /// Merges by OID. Matching entries get their values overwritten, and unknown OIDs are
        /// appended as the same objects that were passed in.
        /// </summary>
        private void SetAndSave(List<OidData> oidDataList, string id, bool semaphoreLock = true)
        {
            if (semaphoreLock)
                DeviceProxyMibDataSemaphore.WaitOne();

            //if get exist data then set
            if (_deviceProxyMibs.ContainsKey(id))
            {
                foreach (var newData in oidDataList)
                {
                    OidData data = _deviceProxyMibs[id].FirstOrDefault(x => x.Oid == newData.Oid);

                    // OstringByte is replaced only when the new value carries bytes; a null keeps
                    // the old array.
                    if (data != null)
                    {
                        //set data
                        data.Integer = newData.Integer;
                        data.Ostring = newData.Ostring;
                        data.HexVal = newData.HexVal;

                        //if bytearray data eixts then overwrite
                        if (newData.OstringByte != null)
                            data.OstringByte = (byte[])DeepCopyUtils.DeepCopy(newData.OstringByte);
                        continue;
                    }

                    _deviceProxyMibs[id].Add(newData);
                }
            }
            else
                _deviceProxyMibs[id] = new List<OidData>(oidDataList);

            // The lock is released before Save because Save takes it again when semaphoreLock is
            // true. The semaphore has a count of one, so holding it across that call would block
            // forever.
            if (semaphoreLock) DeviceProxyMibDataSemaphore.Release();

            Save(semaphoreLock);
        }

        /// <summary>
        /// Exact non-indexed matches win over indexed prefix matches. Checks run in order:
        /// supported OID, read-only, type, then size or range.
        /// </summary>
        private int CheckSetdata(OidData data, bool readwriteCheck = true)
        {
            //if not match oid then error
            ProxyOidData mibdata = _supportedMibList.FirstOrDefault(x => !x.HasIndex && x.Oid == data.Oid);
            if (mibdata == null)
            {
                mibdata = _supportedMibList.FirstOrDefault(x => x.HasIndex && data.Oid.StartsWith(x.Oid));
                if (mibdata == null)
                    return (int)ErrorCode.OutOfRangeOID;
            }

            // A read-only OID is refused only on the Set path; collector loads skip this check.
            if (readwriteCheck && mibdata.ReadWriteProperty == (int)OidDataManager.Read)
                return (int)ErrorCode.GeneralError;

            //if type differ then error
            if (data.MessType != mibdata.Type)
                return (int)ErrorCode.InconsistentSyntaxType;

            //if string type and out of max length, then return error
            if (data.MessType == (int)MessNum.STRING && data.Ostring != null)
                if (data.Ostring.Length > mibdata.MaxSize
                    || data.Ostring.Length < mibdata.MinimumSize) return (int)ErrorCode.InconsistentVALUE;

            //if integer type and out of range, then return error
            if (data.MessType == (int)MessNum.INTEGER)
                if (data.Integer > mibdata.MaxSize
                    || data.Integer < mibdata.MinimumSize)
                    return (int)ErrorCode.WrongValue;

            return (int)ErrorCode.Success;
        }

        public List<ProxyOidData> GetSupportedOidList()
        {
            //supported mib list
            _supportedMibList = ProxyOidDataUtil.ReadProxyCollectOidList(AppDomain.CurrentDomain.SetupInformation.ApplicationBase);
            // The field keeps whatever the reader returned, but callers get null for an empty list
            // as well as a missing one.
            if (_supportedMibList != null && _supportedMibList.Any())
                return _supportedMibList;
            return null;
        }

        private void Save(bool semaphoreLock = true)
        {
            if (semaphoreLock)
                DeviceProxyMibDataSemaphore.WaitOne();

            try
            {
                // Writes the binary table first, then a readable text copy that maps device to OID
                // to value text.
                ManagerUtils.Save(MibDbFileName, _deviceProxyMibs);

                //debug csv
                Dictionary<string, Dictionary<string, string>> tempDevices = new Dictionary<string, Dictionary<string, string>>();
                foreach (var dev in _deviceProxyMibs.Keys)
                {
                    var oidDatas = _deviceProxyMibs[dev];

                    Dictionary<string, string> tempOidDatas = new Dictionary<string, string>();
                    oidDatas.ForEach(x =>
                    {

                        // INTEGER and Counter are written as numbers, STRING as HexVal, and OID
                        // and IpAdress as Ostring. Other types are left out of the text copy.
                        switch (x.MessType)
                        {
                            case (int)MessNum.INTEGER:
                            case (int)MessNum.Counter:
                                tempOidDatas.Add(x.Oid, x.Integer.ToString());
                                break;

                            case (int)MessNum.STRING:
                                tempOidDatas.Add(x.Oid, x.HexVal);
                                break;
                            case (int)MessNum.OID:
                            case (int)MessNum.IpAdress:
                                tempOidDatas.Add(x.Oid, x.Ostring);
                                break;
                        }
                    });

                    // A device OID repeated in one list makes Add throw; the catch then leaves the
                    // text copy unwritten.
                    tempDevices.Add(dev, tempOidDatas);
                }

                ManagerUtils.SaveToText(MibDbDebugFileName, tempDevices);
            }
            catch (Exception) { }
            finally
            {
                if (semaphoreLock)
                    DeviceProxyMibDataSemaphore.Release();
            }
        }

        public void Load(bool semaphoreLock = true)
        {
            if (semaphoreLock)
                DeviceProxyMibDataSemaphore.WaitOne();


            try
            {
                var devMibsTmp = (Dictionary<string, List<OidData>>)ManagerUtils.Load(MibDbFileName);
                // A null load keeps the current table. A failed load or cast also leaves it
                // unchanged, because the exception is swallowed.
                _deviceProxyMibs = devMibsTmp ?? _deviceProxyMibs;
            }
            catch (Exception) { }
            finally
            {
                if (semaphoreLock)
                    DeviceProxyMibDataSemaphore.Release();
            }

        }

        //is 1 larger then 2?
        private static int CompareOid(int[] oid1, int[] oid2)
        {
            // Returns 1, 0 or -1, comparing arc by arc; a strict prefix sorts first. Example:
            // [1,3] against [1,3,6] runs out of arcs and returns -1, while [1,3,6] against [1,3]
            // returns 1 at index 2.
            int index = 0, lenOid1 = oid1.Length, lenOid2 = oid2.Length;

            foreach (int arc in oid1)
            {
                //2 is short
                if (lenOid2 < index + 1) return 1;

                //1 is larger
                if (arc > oid2[index]) return 1;

                //2 is larger
                if (arc < oid2[index]) return -1;

                index++;
            }

            //1 is short
            if (lenOid1 != lenOid2) return -1;

            //if same length = same oid
            return 0;
        }

    }
}
