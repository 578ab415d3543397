namespace BelriRo.Utils.Function.DeviceLog
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading.Tasks;

    using Library.Network.Snmp;

    using BelriRo.Data.OtherDeviceDefinitionData;
    using BelriRo.Utils.APPLib.ApplicationLog;
    using BelriRo.Utils.APPLib.Ini;
    using BelriRo.Utils.CommonLib.Mib;
    using BelriRo.Utils.CommonLib.SNMP;

    /// <summary>
    /// Generic logic of Function SendMachineLog
    /// </summary>
    public class MachineLogScenarioNetOtherGeneral
    {
        /// <summary>
        /// [Send Machine Log by SNMP for new target]
        /// </summary>
        /// <param name="ip">
        /// IP of this device
        /// </param>
        /// <param name="modelname">
        /// Model name of this device
        /// </param>
        /// <param name="serial">
        /// Serial Number of this device
        /// </param>
        /// <param name="rfc">CharsetRfc3808
        /// Rfc3808</param>
        /// <param name="timeout">
        /// Timeout value[s]
        /// </param>
        /// <param name="cfg">
        /// SNMP configuration
        /// </param>
        /// <param name="data">OtherDeviceDefinitionData</param>
        /// <returns>
        /// <para> Status : Retval</para>
        /// <para> Succeed : Dictionary of MachineLog</para>
        /// <para> FailConnect: null </para>
        /// <para> FailUnknown: null </para></returns>
        public static async Task<MachineLogScenarioResult> ScenarioNetOtherGeneral(string ip, string modelname, string serial, CharsetRfc3808 rfc, int timeout, SnmpConfig cfg, OtherDeviceDefinitionData data)
        {
            // OID リスト
            var mibIds =
                new[]
                    {
                          MibUtil.MibId.SysName, 
                          MibUtil.MibId.HrDeviceDescr,
                          MibUtil.MibId.SysLocation,
                          MibUtil.MibId.SysContact,
                          MibUtil.MibId.PrtGeneralSerialNumber,
                          MibUtil.MibId.PageCount,
                          MibUtil.MibId.IfPhysAddress1,
                          MibUtil.MibId.IfPhysAddress2,
                    };

            // The OID list above is built before this check but nothing is sent until data is
            // known to be non-null.
            if (null == data)
            {
                return new MachineLogScenarioResult(MachineLogScenarioStatus.InternalErrorUnknonw);
            }

            // snmpwrapper
            var snmpwrapper = new SnmpWrapper(cfg, timeout * 1000, 1);
            // Date uses a fixed en-US culture so the log format does not change with the machine's
            // regional settings; rom_version and macaddress start empty so later steps can test
            // for empty.
            var machinelog = new Dictionary<string, string>
                                 {
                                    { "date", DateTime.Now.ToString(CommonUtil.CommonDateFormat, new CultureInfo("en-US")) },
                                    { "rom_version", string.Empty },
                                    { "ipaddress", ip },
                                    { "macaddress", string.Empty }
                                 };

            // Shared cache of tree walks keyed by OID, so total, color and mono counters that
            // reuse the same index or value tree walk it only once per call.
            var getNextData = new Dictionary<string, List<MibValue>>();

            // Get Mib Lower Level Counter Total
            var value = await GetCounterMib(
                                 data.TotalPageCounterOidList,
                                 data.TotalPageCounterIndexOidList,
                                 data.TotalPageCounterValueOidList,
                                 data.TotalPageCounterIndexKeyList,
                                 snmpwrapper,
                                 ip,
                                 getNextData);
            // Only the total counter is mandatory: no total means the whole scenario fails as a
            // connection error, while missing color or mono counts just leave their keys absent.
            if (null == value)
            {
                return new MachineLogScenarioResult(MachineLogScenarioStatus.ConnectionError);
            }

            machinelog["page_count"] = value;

            // Get Mib Lower Level Counter Color
            value = await GetCounterMib(
                                 data.TotalColorPageCounterOidList,
                                 data.TotalColorPageCounterIndexOidList,
                                 data.TotalColorPageCounterValueOidList,
                                 data.TotalColorPageCounterIndexKeyList,
                                 snmpwrapper,
                                 ip,
                                 getNextData);
            if (null != value)
            {
                machinelog["color_page_count"] = value;
            }

            // Get Mib Lower Level Counter Mono
            value = await GetCounterMib(
                                 data.TotalMonoPageCounterOidList,
                                 data.TotalMonoPageCounterIndexOidList,
                                 data.TotalMonoPageCounterValueOidList,
                                 data.TotalMonoPageCounterIndexKeyList,
                                 snmpwrapper,
                                 ip,
                                 getNextData);
            if (null != value)
            {
                machinelog["mono_page_count"] = value;
            }

            var mibvals = new List<MibValue>();
            // Each identity OID is read one at a time; the first connection error or unexpected
            // status aborts the whole scenario and discards counters already read.
            foreach (var oid in Array.ConvertAll(mibIds, MibUtil.ConvertMibId2Oid))
            {
                var snmpresult = await snmpwrapper.GetData(ip, oid, 3);
                switch (snmpresult.Item2.Error)
                {
                    case MibConnectResult.Success:
                        mibvals.Add(snmpresult.Item2);
                        break;
                    // Missing-object replies are kept, not treated as failures, so a device
                    // lacking one of these objects still produces a log.
                    case MibConnectResult.NoSuchObject:
                    case MibConnectResult.NoSuchInstance:
                    case MibConnectResult.EndofMibView:
                    case MibConnectResult.NoSuchName:
                        mibvals.Add(snmpresult.Item2);
                        break;
                    case MibConnectResult.ConnectionError:
                        ApplicationLogger.Error(LogCategory.DeviceStatus, "Timeout error with ip:{0}, oid{1}.", ip, oid);
                        return new MachineLogScenarioResult(MachineLogScenarioStatus.Timeout);
                    case MibConnectResult.Initialize:
                    case MibConnectResult.TooBig:
                    default:
                        ApplicationLogger.Error(LogCategory.DeviceStatus, "Connetion error with ip:{0}, oid{1} ({2}).", ip, oid, snmpresult.Item2.Error.ToString("G"));
                        return new MachineLogScenarioResult(MachineLogScenarioStatus.InternalErrorMibStatus);
                }
            }

            foreach (var mibval in mibvals)
            {
                // Values are matched by their OID, not by list position, so the order of mibIds
                // does not matter except that IfPhysAddress1 must be handled before IfPhysAddress2
                // for the fallback below.
                switch (MibUtil.Oid2Id(mibval.Oid))
                {
                    case MibUtil.MibId.IfPhysAddress1:
                        machinelog["macaddress"] = mibval.HexString.ToLower();
                        break;
                    case MibUtil.MibId.IfPhysAddress2:
                        // The second interface address is used only when the first left the MAC
                        // empty.
                        if (machinelog["macaddress"] == string.Empty)
                        {
                            machinelog["macaddress"] = mibval.HexString.ToLower();
                        }
                        break;
                    case MibUtil.MibId.SysName:
                        machinelog["sys_name"] = mibval.Value;
                        break;
                    case MibUtil.MibId.SysLocation:
                        machinelog["sys_location"] = MibUtil.ConvLocalizationCharsetString(mibval.Value, mibval.HexString, rfc);
                        break;
                    case MibUtil.MibId.SysContact:
                        machinelog["sys_contact"] = MibUtil.ConvLocalizationCharsetString(mibval.Value, mibval.HexString, rfc);
                        break;
                    case MibUtil.MibId.PrtGeneralSerialNumber:
                        // A serial mismatch is tolerated only if the device-specific serial OID
                        // returns the expected serial; with no such OID defined, a mismatch fails
                        // the scenario.
                        if (mibval.Value != serial)
                        {
                            var snmpresult = string.IsNullOrEmpty(data.SerialNumberOid) ? null : await snmpwrapper.GetData(ip, data.SerialNumberOid, 3);
                            if (snmpresult == null || snmpresult.Item1 != 0 || snmpresult.Item2.Value != serial)
                            {
                                ApplicationLogger.Error(LogCategory.DeviceStatus, "Internal error with ip:{0}. SerialNumber does not match,in:{1},get:{2}", ip, serial, mibval.Value);

                                return new MachineLogScenarioResult(MachineLogScenarioStatus.InternalErrorUnknonw);
                            }
                        }

                        break;
                    case MibUtil.MibId.HrDeviceDescr:
                        // Unlike the serial, a model name mismatch has no fallback and always
                        // fails the scenario.
                        if (mibval.Value != modelname)
                        {
                            ApplicationLogger.Error(
                                LogCategory.DeviceStatus, 
                                "Internal error with ip:{0},  modelname does not match.in:{1},get:{2}", 
                                ip, 
                                modelname, 
                                mibval.Value);

                            return new MachineLogScenarioResult(MachineLogScenarioStatus.InternalErrorUnknonw);
                        }
                        break;
                }
            }

            // complete
            return new MachineLogScenarioResult(machinelog);
        }

        /// <summary>
        /// Get counter mib value.
        /// </summary>
        /// <param name="oidList">
        /// oid list.
        /// </param>
        /// <param name="indexOidList">
        /// index oid list.
        /// </param>
        /// <param name="valueOidList">
        /// value oid list.
        /// </param>
        /// <param name="keyList">
        /// key index list.
        /// </param>
        /// <param name="snmpWrapper">
        /// The snmp access wrapper.
        /// </param>
        /// <param name="ip">
        /// IP of this device.
        /// </param>
        /// <param name="dic">
        /// The Dictionary to get a next data.
        /// </param>
        /// <returns>
        /// The get counter mib value.
        /// </returns>
        private static async Task<string> GetCounterMib(
            List<string> oidList, 
            List<string> indexOidList, 
            List<string> valueOidList, 
            List<string> keyList, 
            SnmpWrapper snmpWrapper, 
            string ip, 
            Dictionary<string, List<MibValue>> dic)
        {
            string result = null;
            var count = 0;
            // A non-empty plain OID list takes priority; the indexed lists are used only when all
            // three are non-null, non-empty and the same length, otherwise the result is null.
            if (null != oidList && oidList.Count > 0)
            {
                result = await GetNonIndexCounterMib(oidList, snmpWrapper, ip);
            }
            else if (indexOidList != null && valueOidList != null && keyList != null && indexOidList.Any() && indexOidList.Count == valueOidList.Count && indexOidList.Count == keyList.Count)
            {
                var getOk = false;
                for (int i = 0; i < indexOidList.Count; i++)
                {
                    // Entries that fail or do not parse as int are skipped; the sum is returned if
                    // at least one entry succeeded, e.g. values 120 and 30 with one failure give
                    // "150".
                    result = await GetIndexCounterMib(indexOidList[i], valueOidList[i], keyList[i], snmpWrapper, ip, dic);
                    int eachData;
                    if (null != result && int.TryParse(result, out eachData))
                    {
                        getOk = true;
                        count += eachData;
                    }
                }

                // int addition is unchecked here, so a very large sum wraps around instead of
                // failing.
                result = getOk ? count.ToString() : null;
            }

            return result;
        }

        /// <summary>
        /// Get Mib data that third layer does not interpose in snmp getTree.
        /// </summary>
        /// <param name="list">
        /// The list.
        /// </param>
        /// <param name="snmpWrapper">
        /// The snmp Wrapper.
        /// </param>
        /// <param name="ip">
        /// IP of this device.
        /// </param>
        /// <returns>
        /// The get Non Index Counter Mib.
        /// </returns>
        private static async Task<string> GetNonIndexCounterMib(List<string> list, SnmpWrapper snmpWrapper, string ip)
        {
            var count = 0;
            var getOk = false;
            foreach (var eachOid in list)
            {
                var snmpresult = await snmpWrapper.GetData(ip, eachOid, 3);
                int eachData;
                // Only replies with a zero status and an integer value count toward the sum; if
                // none qualify the result is null rather than "0".
                if (0 == snmpresult.Item1 && int.TryParse(snmpresult.Item2.Value, out eachData))
                {
                    getOk = true;
                    count += eachData;
                }
            }

            return getOk ? count.ToString() : null;
        }

        /// <summary>
        /// Get Mib data that third layer interposes in snmp getTree.
        /// </summary>
        /// <param name="indexOid">
        /// The index Oid.
        /// </param>
        /// <param name="valueOid">
        /// The value Oid.
        /// </param>
        /// <param name="key">
        /// The key.
        /// </param>
        /// <param name="snmpWrapper">
        /// The snmp Wrapper.
        /// </param>
        /// <param name="ip">
        /// IP of this device.
        /// </param>
        /// <param name="dic">
        /// The Dictionary to get a next data.
        /// </param>
        /// <returns>
        /// The get Index Counter Mib.
        /// </returns>
        private static async Task<string> GetIndexCounterMib(string indexOid, string valueOid, string key, SnmpWrapper snmpWrapper, string ip, Dictionary<string, List<MibValue>> dic)
        {
            List<MibValue> indexOidData;
            List<MibValue> valueData;

            // key検索のOIDを取得
            if (!dic.TryGetValue(indexOid, out indexOidData))
            {
                var indexOidResult = await snmpWrapper.GetTreeData(ip, indexOid, 3);
                if (0 != indexOidResult.Item1)
                {
                    return null;
                }
                else
                {
                    indexOidData = indexOidResult.Item2;
                    dic.Add(indexOid, indexOidData);
                }
            }

            // 実数値が格納されたOIDを取得
            if (!dic.TryGetValue(valueOid, out valueData))
            {
                var valueResult = await snmpWrapper.GetTreeData(ip, valueOid, 3);
                if (0 != valueResult.Item1)
                {
                    return null;
                }
                else
                {
                    valueData = valueResult.Item2;
                    dic.Add(valueOid, valueResult.Item2);
                }
            }

            // Finds the row whose index-table value equals the key, ignoring surrounding
            // whitespace; the first match wins.
            var eachresult = indexOidData.FirstOrDefault(x => x.Value.Trim() == key.Trim());
            if (null == eachresult)
            {
                return null;
            }

            var index = eachresult.Oid.LastIndexOf(".", StringComparison.Ordinal);
            if (-1 == index)
            {
                return null;
            }

            // The suffix keeps the leading dot, e.g. ".3" from "1.2.3", so matching on ".3" does
            // not also match an OID ending in "13".
            var eachindex = eachresult.Oid.Substring(index, eachresult.Oid.Length - index);
            // Returns null if no value OID ends with that suffix, like the null returns above.
            var valueresult = valueData.FirstOrDefault(x => x.Oid.LastIndexOf(eachindex, StringComparison.Ordinal) == x.Oid.Length - eachindex.Length);
            return null == valueresult ? null : valueresult.Value;
        }
    }
}
