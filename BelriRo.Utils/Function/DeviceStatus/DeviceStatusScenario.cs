/*
 * Collects a printer's status into one flat string dictionary and wraps it in a
 * DeviceStatusScenarioResult, reading over SNMP for network devices or over PJL on USB; when a
 * query or parse fails, the result holds only an error status. DoScenario and DoDebugScenario
 * choose a path from the scenario id and the requested target, and the NetOtherGeneral case is
 * handed to another class. Both local paths first set the same part and group keys to null. They
 * then fill them through shared helpers that turn notification group ids, maintenance items and
 * remaining-life counters into status strings. The only shared state is the read-only
 * PartsStatusKeys list, so calls do not depend on one another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using BelriRo.Utils.CommonLib.Mib;
using BelriRo.Utils.CommonLib.SNMP;
using BelriRo.Utils.CommonLib.USB;
using BelriRo.Utils.CommonLib.PJL;
using Library.Network.Snmp;
using BelriRo.Utils.APPLib.ApplicationLog;
using BelriRo.Data.OtherDeviceDefinitionData;

namespace BelriRo.Utils.Function.DeviceStatus
{
    /// <summary>
    /// Every member is static, and each call builds its own connection, parser objects and result
    /// dictionary.
    /// </summary>
    public static class DeviceStatusScenario
    {
        /// <summary>
        /// The twenty part-status keys that both local paths set to null before parsing, so each
        /// key is in the result even when the device sends nothing for that part.
        /// </summary>
        private static readonly List<string> PartsStatusKeys = new List<string>()
        {
            "inktoner_bk_devicestatus", "inktoner_c_devicestatus", "inktoner_m_devicestatus", "inktoner_y_devicestatus",
            "drum_devicestatus", "drum_bk_devicestatus", "drum_c_devicestatus", "drum_m_devicestatus", "drum_y_devicestatus",
            "belt_devicestatus", 
            "wastebox_alert_devicestatus", "wastebox_devicestatus",
            "fuser_devicestatus", "laser_devicestatus",
            "pfkit1_devicestatus", "pfkit2_devicestatus", "pfkit3_devicestatus", "pfkit4_devicestatus", "pfkit5_devicestatus", "pfkitmp_devicestatus",
        };
        /// <summary>
        /// Selects the data source and protocol for DoScenario; DoDebugScenario serves only the
        /// first two values.
        /// </summary>
        public enum ScenarioId
        {
            /// <summary>
            /// Network device read through SNMP by ScenarioNetBroGeneral.
            /// </summary>
            NetBroGeneral = 0,
            /// <summary>
            /// USB device read through PJL by ScenarioUsbBroGeneral.
            /// </summary>
            UsbBroGeneral,
            /// <summary>
            /// Network device handled by DeviceStatusScenarioNetOtherGeneral, which also receives
            /// the OtherDeviceDefinitionData argument.
            /// </summary>
            NetOtherGeneral,
        }
        /// <summary>
        /// Returns the task of the matching scenario, or null instead of a task when the id and
        /// target disagree, e.g. UsbBroGeneral with target Network, so callers must check for null
        /// before awaiting. timeout is in seconds and is passed only to the network paths; data is
        /// passed on only for NetOtherGeneral.
        /// </summary>
        public static Task<DeviceStatusScenarioResult> DoScenario(ScenarioId scenarioId,
                                        SnmpConfig cfg,
                                        string modelname = "", string serial = "",
                                        string ip = "",
                                        CharsetRfc3808 rfc = CharsetRfc3808.Unknown,
                                        int timeout = 3,
                                        GetDeviceStatusTarget target = GetDeviceStatusTarget.Both,
                                        OtherDeviceDefinitionData data = null)
        {
            // Both admits every scenario; Network admits only the two network scenarios and Usb
            // only the USB one.
            if (scenarioId == ScenarioId.NetBroGeneral && (target == GetDeviceStatusTarget.Both || target == GetDeviceStatusTarget.Network))
            {
                // ip, rfc, timeout and cfg matter only here and in the NetOtherGeneral branch; the
                // USB branch does not use them.
                return ScenarioNetBroGeneral(ip, modelname, serial, rfc, timeout, cfg);
            }
            else if (scenarioId == ScenarioId.UsbBroGeneral && (target == GetDeviceStatusTarget.Both || target == GetDeviceStatusTarget.Usb))
            {
                // The USB device is opened by model name and serial joined with no separator, e.g.
                // "ModelX" + "123" gives "ModelX123". The belriro PJL request is always tried
                // first here.
                return ScenarioUsbBroGeneral(modelname + serial, modelname, serial, true);
            }
            else if (scenarioId == ScenarioId.NetOtherGeneral && (target == GetDeviceStatusTarget.Both || target == GetDeviceStatusTarget.Network))
            {
                // The OtherDeviceDefinitionData is forwarded as given, including null when the
                // caller omits it.
                return DeviceStatusScenarioNetOtherGeneral.ScenarioNetOtherGeneral(ip, modelname, serial, rfc, timeout, cfg, data);
            }
            else
            {
                // Also returned for an id outside the enum, since each branch tests the id
                // explicitly.
                return null;
            }
        }

        /// <summary>
        /// Same dispatch as DoScenario, but the caller chooses whether to try the belriro PJL
        /// first. NetOtherGeneral is not served here and falls through to null.
        /// </summary>
        public static Task<DeviceStatusScenarioResult> DoDebugScenario(ScenarioId scenarioId,
                                                    SnmpConfig cfg,
                                                    string modelname = "", string serial = "",
                                                    string ip = "",
                                                    CharsetRfc3808 rfc = CharsetRfc3808.Unknown,
                                                    int timeout = 3,
                                                    GetDeviceStatusTarget target = GetDeviceStatusTarget.Both,
                                                    bool useBelriRoPjl = true)
        {
            if (scenarioId == ScenarioId.NetBroGeneral && (target == GetDeviceStatusTarget.Both || target == GetDeviceStatusTarget.Network))
            {
                return ScenarioNetBroGeneral(ip, modelname, serial, rfc, timeout, cfg);
            }
            else if (scenarioId == ScenarioId.UsbBroGeneral && (target == GetDeviceStatusTarget.Both || target == GetDeviceStatusTarget.Usb))
            {
                // With useBelriRoPjl false, the USB path goes straight to the per-item PJL
                // queries.
                return ScenarioUsbBroGeneral(modelname + serial, modelname, serial, useBelriRoPjl);
            }
            else
            {
                // Callers must handle this null the same way as for DoScenario.
                return null;
            }
        }

        /// <summary>
        /// Sends a separate SNMP get for each listed object, in array order, then walks the
        /// successful replies and fills the dictionary. A connection error, an unexpected SNMP
        /// error, an unparsable maintenance or replace-count blob, or a model name or serial number
        /// that differs from the registered one ends the scenario with an error status and no
        /// partial data. Objects the device reports as absent are skipped, so their keys stay null
        /// or are missing.
        /// </summary>
        private static async Task<DeviceStatusScenarioResult> ScenarioNetBroGeneral(string ip, string modelname, string serial, CharsetRfc3808 rfc, int timeout, SnmpConfig cfg)
        {
            // Order matters: NortificationGroup comes before AlertLocationStatus1, and replies are
            // parsed in this same order. A group reply therefore sets isCompleteStatusHandle
            // before the alert reply is reached, and the alert is then ignored.
            var getData = new MibUtil.MibId[]
            {
                MibUtil.MibId.NortificationGroup, MibUtil.MibId.MaintenanceInfo,
                MibUtil.MibId.ReplaceCount,
                MibUtil.MibId.AlertLocationStatus1, MibUtil.MibId.StatusStrings,
                MibUtil.MibId.SysName, MibUtil.MibId.HrDeviceDescr, MibUtil.MibId.SysLocation, MibUtil.MibId.SysContact,
                MibUtil.MibId.SerialNumber, MibUtil.MibId.PageCount,
                MibUtil.MibId.IfPhysAddress1,
            };
            // The wrapper takes milliseconds, so the default timeout of 3 seconds becomes 3000.
            SnmpWrapper snmpWrapper = new SnmpWrapper(cfg, timeout * 1000, 1);

            // 全データ取得
            List<MibValue> mibvals = new List<MibValue>();
            // Requests go out one at a time and each is awaited; the first failing object ends the
            // method, so the objects after it are never requested.
            foreach (string oid in getData.Select(m => MibUtil.ConvertMibId2Oid(m)))
            {
                // Item2 carries the parsed value and its error code; the other tuple items are not
                // read here.
                Tuple<int, MibValue, string> ret = await snmpWrapper.GetData(ip, oid, 3, 0);
                // Each object is kept, skipped, or ends the scenario.
                switch (ret.Item2.Error)
                {
                    // Only successful replies reach the parse step below.
                    case MibConnectResult.Success:
                        mibvals.Add(ret.Item2);
                        break;
                    // Reported to the caller as Timeout, not as a connection error.
                    case MibConnectResult.ConnectionError:
                        ApplicationLogger.Error(LogCategory.DeviceStatus, "Timeout error with ip:{0}, oid{1}.",  ip, oid);
                        // Nothing gathered so far is returned with this status.
                        return new DeviceStatusScenarioResult(DeviceStatusScenarioStatus.Timeout);
                    // Initialize, TooBig and any code not listed here end the scenario with
                    // InternalErrorMibStatus.
                    case MibConnectResult.Initialize:
                    case MibConnectResult.TooBig:
                    default:
                        ApplicationLogger.Error(LogCategory.DeviceStatus, "Connetion error with ip:{0}, oid{1} ({2}).",  ip, oid, ret.Item2.Error.ToString("G"));
                        // Kept apart from InternalErrorUnknonw, which the parse step below uses
                        // for bad content.
                        return new DeviceStatusScenarioResult(DeviceStatusScenarioStatus.InternalErrorMibStatus);
                    // These codes mean the device lacks the object. It is dropped and the scenario
                    // goes on, so a device without, for example, the replace-count object still
                    // yields a result.
                    case MibConnectResult.NoSuchName:
                    case MibConnectResult.NoSuchObject:
                    case MibConnectResult.NoSuchInstance:
                    case MibConnectResult.EndofMibView:
                        break;
                }
            }

            // 全データ解析
            bool isCompleteStatusHandle = false;
            // tmp_ipaddress is always present in the network result and holds the queried address.
            var deviceStatus = new Dictionary<string, string>()
            {
                {  "tmp_ipaddress", ip },
            };
            // Setting these to null keeps every part and group key present even when the matching
            // object was skipped or carried no entry for that part.
            PartsStatusKeys.ForEach(k => deviceStatus[k] = null);
            // These twelve keys are the ones NotificationGroupId2StatusDictionary writes; renaming
            // one there needs the same change here and in the USB path.
            deviceStatus["consumable_warning_user_repairable_appstatus"] = null;
            deviceStatus["consumable_error_user_repairable_appstatus"] = null;
            deviceStatus["consumable_warning_requrires_service_engineer_appstatus"] = null;
            deviceStatus["consumable_error_requrires_service_engineer_appstatus"] = null;
            deviceStatus["cover_open_appstatus"] = null;
            deviceStatus["paper_jams_appstatus"] = null;
            deviceStatus["memory_errors_appstatus"] = null;
            deviceStatus["paper_input_erros_appstatus"] = null;
            deviceStatus["paper_output_erros_appstatus"] = null;
            deviceStatus["installation_errors_appstatus"] = null;
            deviceStatus["hardware_mechanical_errors_appstatus"] = null;
            deviceStatus["miscellaneous_errors_appstatus"] = null;
            // mibvals holds only successful replies, in request order.
            foreach (var oid in mibvals)
            {
                // Oid2Id maps the reply's OID back to the MibId it was requested for.
                var mib = MibUtil.Oid2Id(oid.Oid);
                switch (mib)
                {
                    // A group reply marks the status as handled, so a later AlertLocationStatus1
                    // reply is skipped, and it writes all twelve group keys.
                    case MibUtil.MibId.NortificationGroup:
                        isCompleteStatusHandle = true;
                        foreach (var kv in NotificationGroupId2StatusDictionary(oid.Value))
                        {
                            deviceStatus[kv.Key] = kv.Value;
                        }
                        break;
                    case MibUtil.MibId.MaintenanceInfo:
                        // The same hex blob is parsed twice: here as per-item status strings, and
                        // below as counters for the remain keys. A null from either parse ends the
                        // scenario with InternalErrorUnknonw.
                        var maintenanceInfo = LogMibParser.ConvLikeMaintenanceInfo(oid.HexString);
                        if (maintenanceInfo != null)
                        {
                            // The numeric keys are item ids in the parsed maintenance log. This
                            // table must match InfoMaintenance2Status, which the USB path uses.
                            // wastebox_alert_devicestatus has no source and stays null.
                            deviceStatus["inktoner_bk_devicestatus"] = maintenanceInfo.ContainsKey(BrInfoMaintenanceConst.TonerInkBlackId) ? maintenanceInfo[BrInfoMaintenanceConst.TonerInkBlackId] : null;
                            deviceStatus["inktoner_c_devicestatus"] = maintenanceInfo.ContainsKey(50) ? maintenanceInfo[50] : null;
                            deviceStatus["inktoner_m_devicestatus"] = maintenanceInfo.ContainsKey(51) ? maintenanceInfo[51] : null;
                            deviceStatus["inktoner_y_devicestatus"] = maintenanceInfo.ContainsKey(52) ? maintenanceInfo[52] : null;
                            deviceStatus["drum_devicestatus"] = maintenanceInfo.ContainsKey(BrInfoMaintenanceConst.DrumId) ? maintenanceInfo[BrInfoMaintenanceConst.DrumId] : null;
                            deviceStatus["drum_bk_devicestatus"] = maintenanceInfo.ContainsKey(127) ? maintenanceInfo[127] : null;
                            deviceStatus["drum_c_devicestatus"] = maintenanceInfo.ContainsKey(118) ? maintenanceInfo[118] : null;
                            deviceStatus["drum_m_devicestatus"] = maintenanceInfo.ContainsKey(119) ? maintenanceInfo[119] : null;
                            deviceStatus["drum_y_devicestatus"] = maintenanceInfo.ContainsKey(120) ? maintenanceInfo[120] : null;
                            deviceStatus["belt_devicestatus"] = maintenanceInfo.ContainsKey(BrInfoMaintenanceConst.BeltId) ? maintenanceInfo[BrInfoMaintenanceConst.BeltId] : null;
                            deviceStatus["wastebox_devicestatus"] = maintenanceInfo.ContainsKey(BrInfoMaintenanceConst.WasteBoxId) ? maintenanceInfo[BrInfoMaintenanceConst.WasteBoxId] : null;
                            deviceStatus["fuser_devicestatus"] = maintenanceInfo.ContainsKey(BrInfoMaintenanceConst.FuserId) ? maintenanceInfo[BrInfoMaintenanceConst.FuserId] : null;
                            deviceStatus["laser_devicestatus"] = maintenanceInfo.ContainsKey(BrInfoMaintenanceConst.LaserId) ? maintenanceInfo[BrInfoMaintenanceConst.LaserId] : null;
                            deviceStatus["pfkit1_devicestatus"] = maintenanceInfo.ContainsKey(BrInfoMaintenanceConst.PfKit1Id) ? maintenanceInfo[BrInfoMaintenanceConst.PfKit1Id] : null;
                            deviceStatus["pfkit2_devicestatus"] = maintenanceInfo.ContainsKey(54) ? maintenanceInfo[54] : null;
                            deviceStatus["pfkit3_devicestatus"] = maintenanceInfo.ContainsKey(55) ? maintenanceInfo[55] : null;
                            deviceStatus["pfkit4_devicestatus"] = maintenanceInfo.ContainsKey(100) ? maintenanceInfo[100] : null;
                            deviceStatus["pfkit5_devicestatus"] = maintenanceInfo.ContainsKey(145) ? maintenanceInfo[145] : null;
                            deviceStatus["pfkitmp_devicestatus"] = maintenanceInfo.ContainsKey(102) ? maintenanceInfo[102] : null;
                        }
                        else
                        {
                            // A maintenance blob that fails to parse ends the whole scenario
                            // instead of leaving the part keys null.
                            ApplicationLogger.Error(LogCategory.DeviceStatus, "MIB Parse Error with ip:" + ip + ", oid:" + oid.Oid + ", hexval:" + oid.HexString + ".");
                            return new DeviceStatusScenarioResult(DeviceStatusScenarioStatus.InternalErrorUnknonw);
                        }
                        // 部品パーセンテージ
                        maintenanceInfo = LogMibParser.ConvLikeInfoCounter(oid.HexString);
                        // If the counter blob parses but lacks an item, that remain key gets an
                        // empty string, not null; the same happens when the value is not a
                        // decimal.
                        if (maintenanceInfo != null)
                        {
                            // hundredths is shared by every line below; each TryParse overwrites
                            // it before it is read.
                            decimal hundredths;
                            // The raw counter is scaled by 0.01, so 8500 becomes 85.00, and is
                            // then formatted with G0. Item 111 feeds the bk key and 112 to 114 the
                            // c, m and y keys. This table must stay in step with
                            // InfoMaintenanceRemain2Status, which the USB path uses.
                            deviceStatus["inktoner_bk_remain"] = maintenanceInfo.ContainsKey(111) ? (decimal.TryParse(maintenanceInfo[111], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty;
                            deviceStatus["inktoner_c_remain"] = maintenanceInfo.ContainsKey(112) ? (decimal.TryParse(maintenanceInfo[112], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty;
                            deviceStatus["inktoner_m_remain"] = maintenanceInfo.ContainsKey(113) ? (decimal.TryParse(maintenanceInfo[113], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty;
                            deviceStatus["inktoner_y_remain"] = maintenanceInfo.ContainsKey(114) ? (decimal.TryParse(maintenanceInfo[114], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty;
                            deviceStatus["drum_remain"] = maintenanceInfo.ContainsKey(65) ? (decimal.TryParse(maintenanceInfo[65], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty;
                            deviceStatus["drum_bk_remain"] = maintenanceInfo.ContainsKey(128) ? (decimal.TryParse(maintenanceInfo[128], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty;
                            deviceStatus["drum_c_remain"] = maintenanceInfo.ContainsKey(121) ? (decimal.TryParse(maintenanceInfo[121], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty;
                            deviceStatus["drum_m_remain"] = maintenanceInfo.ContainsKey(122) ? (decimal.TryParse(maintenanceInfo[122], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty;
                            deviceStatus["drum_y_remain"] = maintenanceInfo.ContainsKey(123) ? (decimal.TryParse(maintenanceInfo[123], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty;
                            deviceStatus["belt_remain"] = maintenanceInfo.ContainsKey(105) ? (decimal.TryParse(maintenanceInfo[105], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty;
                            deviceStatus["wastebox_remain"] = maintenanceInfo.ContainsKey(133) ? (decimal.TryParse(maintenanceInfo[133], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty;
                            deviceStatus["fuser_remain"] = maintenanceInfo.ContainsKey(106) ? (decimal.TryParse(maintenanceInfo[106], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty;
                            deviceStatus["laser_remain"] = maintenanceInfo.ContainsKey(107) ? (decimal.TryParse(maintenanceInfo[107], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty;
                            deviceStatus["pfkit1_remain"] = maintenanceInfo.ContainsKey(109) ? (decimal.TryParse(maintenanceInfo[109], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty;
                            deviceStatus["pfkit2_remain"] = maintenanceInfo.ContainsKey(110) ? (decimal.TryParse(maintenanceInfo[110], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty;
                            deviceStatus["pfkit3_remain"] = maintenanceInfo.ContainsKey(124) ? (decimal.TryParse(maintenanceInfo[124], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty;
                            deviceStatus["pfkit4_remain"] = maintenanceInfo.ContainsKey(125) ? (decimal.TryParse(maintenanceInfo[125], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty;
                            deviceStatus["pfkit5_remain"] = maintenanceInfo.ContainsKey(144) ? (decimal.TryParse(maintenanceInfo[144], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty;
                            deviceStatus["pfkitmp_remain"] = maintenanceInfo.ContainsKey(108) ? (decimal.TryParse(maintenanceInfo[108], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty;
                        }
                        else
                        {
                            ApplicationLogger.Error(LogCategory.DeviceStatus, "MIB Parse Error with ip:" + ip + ", oid:" + oid.Oid + ", hexval:" + oid.HexString + ".");
                            return new DeviceStatusScenarioResult(DeviceStatusScenarioStatus.InternalErrorUnknonw);
                        }
                        // Both parses of the maintenance blob succeeded.
                        break;
                    case MibUtil.MibId.ReplaceCount:
                        // Only the four toner counts and the waste box count are read, and other
                        // items in the blob are ignored. A missing item gives null here, whereas
                        // the USB path writes an empty string.
                        var replaceCounts = LogMibParser.ConvLikeReplaceCount(oid.HexString);
                        if (replaceCounts != null)
                        {
                            deviceStatus["inktoner_bk_replacecount"] = replaceCounts.ContainsKey(BrInfoReplaceCountConst.TonerInkBlackId) ? replaceCounts[BrInfoReplaceCountConst.TonerInkBlackId] : null;
                            deviceStatus["inktoner_c_replacecount"] = replaceCounts.ContainsKey(161) ? replaceCounts[161] : null;
                            deviceStatus["inktoner_m_replacecount"] = replaceCounts.ContainsKey(162) ? replaceCounts[162] : null;
                            deviceStatus["inktoner_y_replacecount"] = replaceCounts.ContainsKey(163) ? replaceCounts[163] : null;
                            deviceStatus["wastebox_replacecount"] = replaceCounts.ContainsKey(BrInfoReplaceCountConst.WasteBoxId) ? replaceCounts[BrInfoReplaceCountConst.WasteBoxId] : null;
                        }
                        else
                        {
                            ApplicationLogger.Error(LogCategory.DeviceStatus, "MIB Parse Error with ip:" + ip + ", oid:" + oid.Oid + ", hexval:" + oid.HexString + ".");
                            return new DeviceStatusScenarioResult(DeviceStatusScenarioStatus.InternalErrorUnknonw);
                        }
                        break;
                    // Used only when no group reply was handled: the alert value is turned into a
                    // group id and fed through the same mapping as a group reply.
                    case MibUtil.MibId.AlertLocationStatus1:
                        if (!isCompleteStatusHandle)
                        {
                            // GetNtfGroupId yields a number, which is turned back into a string
                            // because NotificationGroupId2StatusDictionary does its own parsing.
                            foreach (var kv in NotificationGroupId2StatusDictionary(DeviceStatusData.NtfCode.GetNtfGroupId(oid.Value).ToString()))
                            {
                                deviceStatus[kv.Key] = kv.Value;
                            }
                        }
                        break;
                    case MibUtil.MibId.StatusStrings:
                        // The status text is stored exactly as received.
                        deviceStatus["tmp_status_string"] = oid.Value;
                        break;
                    case MibUtil.MibId.SysName:
                        deviceStatus["sys_name"] = oid.Value;
                        break;
                    case MibUtil.MibId.HrDeviceDescr:
                        // The comparison is exact string equality. A difference in case or
                        // spacing, or the default empty modelname against any non-empty
                        // description, ends the whole scenario.
                        if (oid.Value != modelname)
                        {
                            ApplicationLogger.Error(LogCategory.DeviceStatus, "Internal error (Model name " + oid.Value + " didn't match.(IP Address: " + ip + ", Registered info: " + modelname + ", hexval:" + oid.HexString + ")");
                            return new DeviceStatusScenarioResult(DeviceStatusScenarioStatus.InternalErrorUnknonw);
                        }
                        break;
                    case MibUtil.MibId.SysLocation:
                        // Location and contact are decoded with the caller's charset hint rfc,
                        // using both the text and raw hex forms of the reply.
                        deviceStatus["sys_location"] = MibUtil.ConvLocalizationCharsetString(oid.Value, oid.HexString, rfc);
                        break;
                    case MibUtil.MibId.SysContact:
                        deviceStatus["sys_contact"] = MibUtil.ConvLocalizationCharsetString(oid.Value, oid.HexString, rfc);
                        break;
                    case MibUtil.MibId.SerialNumber:
                        // Same exact-match rule as the model name; a mismatch discards everything
                        // gathered so far.
                        if (oid.Value != serial)
                        {
                            ApplicationLogger.Error(LogCategory.DeviceStatus, "Internal error (Serial number " + oid.Value + " didn't match.(IP Address: " + ip + ", Registered info: " + serial + ", hexval:" + oid.HexString + ")");
                            return new DeviceStatusScenarioResult(DeviceStatusScenarioStatus.InternalErrorUnknonw);
                        }
                        break;
                    case MibUtil.MibId.PageCount:
                        deviceStatus["page_count"] = oid.Value;
                        break;
                }
            }

            // Reached only when every requested object either succeeded or was reported absent,
            // and every blob that arrived parsed.
            return new DeviceStatusScenarioResult(deviceStatus);
        }

        /// <summary>
        /// Reads status over USB with PJL. It tries the single belriro query first if allowed,
        /// and falls back to per-item queries when that query fails or cannot be parsed.
        /// </summary>
        private static async Task<DeviceStatusScenarioResult> ScenarioUsbBroGeneral(string specifiedId, string modelname, string serialnumber, bool useBelriRoPjl)
        {
            PjlUtil pjlUtil = new PjlUtil();
            // DeviceStatusData keeps the result in its Data dictionary, which Set, DicSet and
            // direct indexing below all write into.
            DeviceStatusData data = new DeviceStatusData();

            // Same setup as the network path, so both transports return the same part and group
            // keys.
            PartsStatusKeys.ForEach(k => data.Data[k] = null);
            data.Data["consumable_warning_user_repairable_appstatus"] = null;
            data.Data["consumable_error_user_repairable_appstatus"] = null;
            data.Data["consumable_warning_requrires_service_engineer_appstatus"] = null;
            data.Data["consumable_error_requrires_service_engineer_appstatus"] = null;
            data.Data["cover_open_appstatus"] = null;
            data.Data["paper_jams_appstatus"] = null;
            data.Data["memory_errors_appstatus"] = null;
            data.Data["paper_input_erros_appstatus"] = null;
            data.Data["paper_output_erros_appstatus"] = null;
            data.Data["installation_errors_appstatus"] = null;
            data.Data["hardware_mechanical_errors_appstatus"] = null;
            data.Data["miscellaneous_errors_appstatus"] = null;

            // specifiedId is the model name and serial joined together, as built by both callers.
            PjlUsbWrapper pjlHandler = new PjlUsbWrapper(specifiedId);
            // When no printer is opened, nothing is queried and ConnectionError is returned.
            if (!pjlHandler.IsOpenPrinterHandler())
            {
                return new DeviceStatusScenarioResult(DeviceStatusScenarioStatus.ConnectionError);   //specified Id is not Printer.
            }

            // Starts as success with an empty list so rets is defined when the belriro step is
            // skipped.
            var rets = new Tuple<int, List<PjlValue>>(Brlm03aCaller.Success, new List<PjlValue>());
            // When the single query succeeds and parses, its data is returned at once. Any other
            // outcome continues to the per-item queries below, which replace rets.
            if (useBelriRoPjl)
            {
                // pjlUtil.Get returns its tuple directly, so it runs on a pool thread while this
                // method awaits.
                await Task.Run(() =>
                {
                    rets =
                        pjlUtil.Get(new List<PjlUtil.PjlId>() { PjlUtil.PjlId.BelriRo }, pjlHandler);
                });
                // Only the first reply is inspected, since the request asked for the single
                // BelriRo id; a non-success result skips parsing and falls back.
                if (rets.Item2[0].Result == Brlm03aCaller.Success)
                {
                    BelriRoPjl pjl = new BelriRoPjl();
                    var parseRet = pjl.AnalysisBrBelriRo(rets.Item2[0].Value, null);

                    // Success fills everything from this one reply. Maintenance items are kept
                    // only when their id is in LogMibParser.StatusSet and their value parses as
                    // uint, and are then turned into text through StatusInt2String. A part whose
                    // value is not numeric therefore gets null from InfoMaintenance2Status.
                    if (parseRet == BelriRoPjl.PjlParseResult.Success)
                    {
                        // グループ情報
                        data.DicSet(NotificationGroupId2StatusDictionary(pjl.GroupId.FirstOrDefault()));

                        // 保守情報
                        data.DicSet(InfoMaintenance2Status(pjl.BrInfoMaintenance.Where(x => LogMibParser.StatusSet.Contains(x.Key)).Where(x => uint.TryParse(x.Value, out uint res)).ToDictionary(x => x.Key, x => LogMibParser.StatusInt2String[uint.Parse(x.Value)])));

                        // 部品パーセンテージ
                        data.DicSet(InfoMaintenanceRemain2Status(pjl.BrInfoMaintenance));

                        // メンテ回数
                        data.Set("inktoner_bk_replacecount", pjl.BrInfoReplaceCount.ContainsKey(BrInfoReplaceCountConst.TonerInkBlackId) ? pjl.BrInfoReplaceCount[BrInfoReplaceCountConst.TonerInkBlackId] : string.Empty);
                        // Ids 161 to 163 feed the c, m and y keys; these are the same ids the
                        // network path reads.
                        data.Set("inktoner_c_replacecount", pjl.BrInfoReplaceCount.ContainsKey(161) ? pjl.BrInfoReplaceCount[161] : string.Empty);
                        data.Set("inktoner_m_replacecount", pjl.BrInfoReplaceCount.ContainsKey(162) ? pjl.BrInfoReplaceCount[162] : string.Empty);
                        data.Set("inktoner_y_replacecount", pjl.BrInfoReplaceCount.ContainsKey(163) ? pjl.BrInfoReplaceCount[163] : string.Empty);
                        data.Set("wastebox_replacecount", pjl.BrInfoReplaceCount.ContainsKey(BrInfoReplaceCountConst.WasteBoxId) ? pjl.BrInfoReplaceCount[BrInfoReplaceCountConst.WasteBoxId] : string.Empty);

                        // ページカウンタ
                        data.Set("page_count", pjl.BrInfoCounter.ContainsKey(0) ? pjl.BrInfoCounter[0] : string.Empty);

                        // メインバージョン
                        data.Set("rom_version", pjl.MainVersion);

                        // The status write goes out on the same handle after reading and before
                        // returning.
                        if (!pjlUtil.WriteStatus(pjlHandler))
                        {
                            ApplicationLogger.Warning(LogCategory.DeviceStatus, "WriteStatus error:" + specifiedId);
                        }
                        // This early return skips the per-item queries and the no-percentage
                        // fallback, so group and toner keys come only from the single reply.
                        return new DeviceStatusScenarioResult(data.Data);
                    }
                    else if (parseRet == BelriRoPjl.PjlParseResult.ParseError)
                    {
                        // The full raw value is logged, and then the per-item queries run.
                        ApplicationLogger.Error(LogCategory.DeviceStatus, "PJL Parse Error.(PJL ID: " + rets.Item2[0].Command + ":" + rets.Item2[0].Option + ") (Modelname:" + modelname + ", Serial Number:" + serialnumber + ", PJL Value:" + rets.Item2[0].Value + ")");
                    }
                }
            }

            // Every PJL id in Pjlid2Statusid is requested in one call on the same handle. Because
            // rets is replaced, a failed single query leaves no trace in the result.
            await Task.Run(() =>
            {
                rets =
                    pjlUtil.Get(DeviceStatusData.Pjlid2Statusid.Keys.ToList(), pjlHandler);
            });

            // The overall code is checked first: timeout as Timeout, then the three port errors as
            // ConnectionError, then any other non-success as InternalErrorUnknonw.
            if (rets.Item1 == Brlm03aCaller.ErrTimeout)
            {
                ApplicationLogger.Error(LogCategory.DeviceStatus, string.Format("Timeout Error ({0}) (Modelname:{1}, Serial Number:{2})", rets.Item1, modelname, serialnumber));
                return new DeviceStatusScenarioResult(DeviceStatusScenarioStatus.Timeout);
            }
            // These three port-level codes are all reported as ConnectionError.
            if (rets.Item1 == Brlm03aCaller.ErrBrGetLmPort ||
                rets.Item1 == Brlm03aCaller.ErrBrOpenLmPrinter ||
                rets.Item1 == Brlm03aCaller.ErrBrReadPort)
            {
                ApplicationLogger.Error(LogCategory.DeviceStatus, string.Format("Connection Error ({0}) (Modelname:{1}, Serial Number:{2})", rets.Item1, modelname, serialnumber));
                return new DeviceStatusScenarioResult(DeviceStatusScenarioStatus.ConnectionError);
            }
            if (rets.Item1 != Brlm03aCaller.Success)
            {
                ApplicationLogger.Error(LogCategory.DeviceStatus, string.Format("Internal Error ({0}) (Modelname:{1}, Serial Number:{2})", rets.Item1, modelname, serialnumber));
                return new DeviceStatusScenarioResult(DeviceStatusScenarioStatus.InternalErrorUnknonw);
            }

            // プリンタステータスを分解
            bool isCompleteStatusHandle = false;
            // -2 means no group id has been seen. It matches no case in the fallback switch, so
            // toner and drum become unknown.
            int ntfgrpId = -2;
            // Set only when a maintenance reply's counter blob parses. A failed parse returns
            // early, so false here means no maintenance reply with a value was handled.
            bool isExistPercentage = false;
            foreach (var pjlRet in rets.Item2)
            {
                // An empty value is judged by its own result code. Success means the device sent
                // nothing for that item and it is skipped; timeouts and port errors map as for the
                // overall code; anything else ends with InternalErrorUnknonw.
                if (string.IsNullOrEmpty(pjlRet.Value))
                {
                    if (pjlRet.Result == Brlm03aCaller.ErrTimeout)
                    {
                        ApplicationLogger.Error(LogCategory.DeviceStatus, string.Format("Timeout Error ({0}) (Modelname:{1}, Serial Number:{2})", pjlRet.Result, modelname, serialnumber));
                        return new DeviceStatusScenarioResult(DeviceStatusScenarioStatus.Timeout);
                    }
                    if (pjlRet.Result == Brlm03aCaller.ErrBrGetLmPort ||
                        pjlRet.Result == Brlm03aCaller.ErrBrOpenLmPrinter ||
                        pjlRet.Result == Brlm03aCaller.ErrBrReadPort)
                    {
                        ApplicationLogger.Error(LogCategory.DeviceStatus, string.Format("Connection Error ({0}) (Modelname:{1}, Serial Number:{2})", pjlRet.Result, modelname, serialnumber));
                        return new DeviceStatusScenarioResult(DeviceStatusScenarioStatus.ConnectionError);
                    }
                    if (pjlRet.Result == Brlm03aCaller.Success)
                    {
                        continue;
                    }
                    ApplicationLogger.Error(LogCategory.DeviceStatus, string.Format("Internal Error ({0}) (Modelname:{1}, Serial Number:{2})", pjlRet.Result, modelname, serialnumber));
                    return new DeviceStatusScenarioResult(DeviceStatusScenarioStatus.InternalErrorUnknonw);
                }

                // Command and option are mapped back to a PjlId, and replies whose id is not in
                // Pjlid2Statusid are ignored.
                PjlUtil.PjlId pjlId = PjlUtil.GetPjlId(pjlRet.Command, pjlRet.Option);
                if (DeviceStatusData.Pjlid2Statusid.ContainsKey(pjlId))
                {
                    // Group and status replies are checked before the generic command-type
                    // branches, because their values go through
                    // NotificationGroupId2StatusDictionary instead of being stored as is.
                    if (pjlId == PjlUtil.PjlId.NotificationGroupId)
                    {
                        string val = PjlUtil.AnalysisInfo(pjlRet.Value);
                        if (!string.IsNullOrEmpty(val))
                        {
                            // An empty analysed value leaves the flag unset, so a later Status
                            // reply can still supply the group keys.
                            isCompleteStatusHandle = true;
                            // ConvInt reads the same text that
                            // NotificationGroupId2StatusDictionary parses, so ntfgrpId agrees with
                            // the group keys just written.
                            ntfgrpId = MibUtil.ConvInt(val);
                            foreach (var kv in NotificationGroupId2StatusDictionary(val))
                            {
                                data.Set(kv.Key, kv.Value);
                            }
                        }
                    }
                    else if (pjlId == PjlUtil.PjlId.Status)
                    {
                        // Whether Status is used depends on reply order: it is skipped only when a
                        // non-empty group reply came earlier in rets.Item2.
                        if (!isCompleteStatusHandle)
                        {
                            // ntfgrpId is kept for the no-percentage fallback after the loop.
                            ntfgrpId = DeviceStatusData.NtfCode.GetNtfGroupId(PjlUtil.AnalysisInfo(pjlRet.Value));
                            foreach (var kv in NotificationGroupId2StatusDictionary(DeviceStatusData.NtfCode.GetNtfGroupId(PjlUtil.AnalysisInfo(pjlRet.Value)).ToString()))
                            {
                                data.Set(kv.Key, kv.Value);
                            }
                        }
                    }
                    else if (DeviceStatusData.Pjlid2Statusid[pjlId] == "ntf_maintenance")
                    {
                        // 保守情報
                        if (string.IsNullOrEmpty(pjlRet.Value)) continue;
                        // The PJL value is turned into a hex string so the same LogMibParser
                        // routines used for the SNMP blob can parse it.
                        var maintenanceInfo = LogMibParser.ConvLikeMaintenanceInfo(PjlUtil.ConvHexsString(pjlRet.Value));
                        if (maintenanceInfo != null)
                        {
                            // Values are taken as parsed here, without the StatusSet filter and
                            // uint lookup used for the single reply.
                            data.DicSet(InfoMaintenance2Status(maintenanceInfo));
                        }
                        else
                        {
                            ApplicationLogger.Error(LogCategory.DeviceStatus, "PJL Parse Error.(PJL ID: " + pjlRet.Command + ":" + pjlRet.Option + ") (Modelname:" + modelname + ", Serial Number:" + serialnumber + ", PJL Value:" + pjlRet.Value + ")");
                            return new DeviceStatusScenarioResult(DeviceStatusScenarioStatus.InternalErrorUnknonw);
                        }

                        // 部品パーセンテージ
                        maintenanceInfo = LogMibParser.ConvLikeInfoCounter(PjlUtil.ConvHexsString(pjlRet.Value));
                        if (maintenanceInfo != null)
                        {
                            data.DicSet(InfoMaintenanceRemain2Status(maintenanceInfo));
                            isExistPercentage = true;
                        }
                        else
                        {
                            ApplicationLogger.Error(LogCategory.DeviceStatus, "PJL Parse Error.(PJL ID: " + pjlRet.Command + ":" + pjlRet.Option + ") (Modelname:" + modelname + ", Serial Number:" + serialnumber + ", PJL Value:" + pjlRet.Value + ")");
                            return new DeviceStatusScenarioResult(DeviceStatusScenarioStatus.InternalErrorUnknonw);
                        }
                    }
                    else if (DeviceStatusData.Pjlid2Statusid[pjlId] == "inktoner_bk_replacecount")
                    {
                        // Written unless the key already holds a value other than the empty
                        // string. If several PJL ids map to this key, the first value stored that
                        // is not empty wins.
                        if (!(data.Data.ContainsKey("inktoner_bk_replacecount") && data.Data["inktoner_bk_replacecount"] != string.Empty))
                        {
                            data.Set(DeviceStatusData.Pjlid2Statusid[pjlId],
                                 PjlUtil.AnalysisDinquire(pjlRet.Value));
                        }
                    }
                    else if (PjlUtil.GetPjlCommandType(pjlId) == "DINQUIRE")
                    {
                        // DINQUIRE replies are unpacked by AnalysisDinquire, and INFO and RVERSION
                        // replies by AnalysisInfo; a reply of any other command type is dropped.
                        data.Set(DeviceStatusData.Pjlid2Statusid[pjlId],
                                 PjlUtil.AnalysisDinquire(pjlRet.Value));
                    }
                    else if (PjlUtil.GetPjlCommandType(pjlId) == "INFO" || PjlUtil.GetPjlCommandType(pjlId) == "RVERSION")
                    {
                        data.Set(DeviceStatusData.Pjlid2Statusid[pjlId],
                                 PjlUtil.AnalysisInfo(pjlRet.Value));
                    }
                }
            }

            // 部品パーセンテージ取得出来なかった場合
            if (!isExistPercentage)
            {
                // Worked cases: group 0 or -1 gives stable for both keys; 3 gives near ended
                // toner; 4 gives ended toner; 9 gives an ended drum; 1, 2, -2 and any other id
                // give unknown for both. Only the bk toner and drum keys are derived, and all
                // other part keys keep what the loop stored.
                switch (ntfgrpId)
                {
                    case -1:
                    case 0:
                        // These writes go to Data directly and replace any value stored earlier
                        // for the two keys.
                        data.Data["inktoner_bk_devicestatus"] = "stable";
                        data.Data["drum_devicestatus"] = "stable";
                        break;
                    case 3:
                        data.Data["inktoner_bk_devicestatus"] = "near ended";
                        data.Data["drum_devicestatus"] = "unknown";
                        break;
                    case 4:
                        data.Data["inktoner_bk_devicestatus"] = "ended";
                        data.Data["drum_devicestatus"] = "unknown";
                        break;
                    case 9:
                        data.Data["inktoner_bk_devicestatus"] = "unknown";
                        data.Data["drum_devicestatus"] = "ended";
                        break;
                    case 1:
                    case 2:
                    default:
                        data.Data["inktoner_bk_devicestatus"] = "unknown";
                        data.Data["drum_devicestatus"] = "unknown";
                        break;
                }
            }

            // A failed status write is only logged, as in the belriro branch.
            if (!pjlUtil.WriteStatus(pjlHandler))
            {
                ApplicationLogger.Warning(LogCategory.DeviceStatus, "WriteStatus error:" + specifiedId);
            }
            // Reaching here means every per-item reply was usable, empty with a success code, or
            // ignored.
            return new DeviceStatusScenarioResult(data.Data);
        }

        /// <summary>
        /// Turns a parsed counter blob into the nineteen remain keys, all of which are always
        /// present. Each value is divided by 100, so "8500" gives 85.00 before G0 formatting. A
        /// missing or non-decimal item yields an empty string.
        /// </summary>
        private static Dictionary<string, string> InfoMaintenanceRemain2Status(Dictionary<int, string> maintenanceInfo)
        {
            decimal hundredths;
            return new Dictionary<string, string>()
            {
                { "inktoner_bk_remain", maintenanceInfo.ContainsKey(111) ? (decimal.TryParse(maintenanceInfo[111], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty },
                { "inktoner_c_remain", maintenanceInfo.ContainsKey(112) ? (decimal.TryParse(maintenanceInfo[112], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty },
                { "inktoner_m_remain", maintenanceInfo.ContainsKey(113) ? (decimal.TryParse(maintenanceInfo[113], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty },
                { "inktoner_y_remain", maintenanceInfo.ContainsKey(114) ? (decimal.TryParse(maintenanceInfo[114], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty },
                { "drum_remain", maintenanceInfo.ContainsKey(65) ? (decimal.TryParse(maintenanceInfo[65], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty },
                { "drum_bk_remain", maintenanceInfo.ContainsKey(128) ? (decimal.TryParse(maintenanceInfo[128], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty },
                { "drum_c_remain", maintenanceInfo.ContainsKey(121) ? (decimal.TryParse(maintenanceInfo[121], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty },
                { "drum_m_remain", maintenanceInfo.ContainsKey(122) ? (decimal.TryParse(maintenanceInfo[122], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty },
                { "drum_y_remain", maintenanceInfo.ContainsKey(123) ? (decimal.TryParse(maintenanceInfo[123], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty },
                { "belt_remain", maintenanceInfo.ContainsKey(105) ? (decimal.TryParse(maintenanceInfo[105], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty },
                { "wastebox_remain", maintenanceInfo.ContainsKey(133) ? (decimal.TryParse(maintenanceInfo[133], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty },
                { "fuser_remain", maintenanceInfo.ContainsKey(106) ? (decimal.TryParse(maintenanceInfo[106], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty },
                { "laser_remain", maintenanceInfo.ContainsKey(107) ? (decimal.TryParse(maintenanceInfo[107], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty },
                { "pfkit1_remain", maintenanceInfo.ContainsKey(109) ? (decimal.TryParse(maintenanceInfo[109], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty },
                { "pfkit2_remain", maintenanceInfo.ContainsKey(110) ? (decimal.TryParse(maintenanceInfo[110], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty },
                { "pfkit3_remain", maintenanceInfo.ContainsKey(124) ? (decimal.TryParse(maintenanceInfo[124], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty },
                { "pfkit4_remain", maintenanceInfo.ContainsKey(125) ? (decimal.TryParse(maintenanceInfo[125], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty },
                { "pfkit5_remain", maintenanceInfo.ContainsKey(144) ? (decimal.TryParse(maintenanceInfo[144], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty },
                { "pfkitmp_remain", maintenanceInfo.ContainsKey(108) ? (decimal.TryParse(maintenanceInfo[108], out hundredths) ? (hundredths * 0.01m).ToString("G0") : string.Empty) : string.Empty },
            };
        }

        /// <summary>
        /// Picks the per-part status strings out of a parsed maintenance blob. All nineteen keys
        /// are always present, and a missing item maps to null.
        /// </summary>
        private static Dictionary<string, string> InfoMaintenance2Status(Dictionary<int, string> maintenanceInfo)
        {
            return new Dictionary<string, string>()
            {
                { "inktoner_bk_devicestatus", maintenanceInfo.ContainsKey(BrInfoMaintenanceConst.TonerInkBlackId) ? maintenanceInfo[BrInfoMaintenanceConst.TonerInkBlackId] : null },
                { "inktoner_c_devicestatus", maintenanceInfo.ContainsKey(50) ? maintenanceInfo[50] : null },
                { "inktoner_m_devicestatus", maintenanceInfo.ContainsKey(51) ? maintenanceInfo[51] : null },
                { "inktoner_y_devicestatus", maintenanceInfo.ContainsKey(52) ? maintenanceInfo[52] : null },
                { "drum_devicestatus", maintenanceInfo.ContainsKey(BrInfoMaintenanceConst.DrumId) ? maintenanceInfo[BrInfoMaintenanceConst.DrumId] : null },
                { "drum_bk_devicestatus", maintenanceInfo.ContainsKey(127) ? maintenanceInfo[127] : null },
                { "drum_c_devicestatus", maintenanceInfo.ContainsKey(118) ? maintenanceInfo[118] : null },
                { "drum_m_devicestatus", maintenanceInfo.ContainsKey(119) ? maintenanceInfo[119] : null },
                { "drum_y_devicestatus", maintenanceInfo.ContainsKey(120) ? maintenanceInfo[120] : null },
                { "belt_devicestatus", maintenanceInfo.ContainsKey(BrInfoMaintenanceConst.BeltId) ? maintenanceInfo[BrInfoMaintenanceConst.BeltId] : null },
                { "wastebox_devicestatus", maintenanceInfo.ContainsKey(BrInfoMaintenanceConst.WasteBoxId) ? maintenanceInfo[BrInfoMaintenanceConst.WasteBoxId] : null },
                { "fuser_devicestatus", maintenanceInfo.ContainsKey(BrInfoMaintenanceConst.FuserId) ? maintenanceInfo[BrInfoMaintenanceConst.FuserId] : null },
                { "laser_devicestatus", maintenanceInfo.ContainsKey(BrInfoMaintenanceConst.LaserId) ? maintenanceInfo[BrInfoMaintenanceConst.LaserId] : null },
                { "pfkit1_devicestatus", maintenanceInfo.ContainsKey(BrInfoMaintenanceConst.PfKit1Id) ? maintenanceInfo[BrInfoMaintenanceConst.PfKit1Id] : null },
                { "pfkit2_devicestatus", maintenanceInfo.ContainsKey(54) ? maintenanceInfo[54] : null },
                { "pfkit3_devicestatus", maintenanceInfo.ContainsKey(55) ? maintenanceInfo[55] : null },
                { "pfkit4_devicestatus", maintenanceInfo.ContainsKey(100) ? maintenanceInfo[100] : null },
                { "pfkit5_devicestatus", maintenanceInfo.ContainsKey(145) ? maintenanceInfo[145] : null },
                { "pfkitmp_devicestatus", maintenanceInfo.ContainsKey(102) ? maintenanceInfo[102] : null },
            };
        }

        /// <summary>
        /// Expands one notification group id into all twelve group keys. An empty string becomes
        /// -2, which matches no entry, so every key is unknown; 0 or -1 mark every key stable. Any
        /// other id marks its own key error and the rest unknown, e.g. "2" gives
        /// paper_jams_appstatus error; an id with no entry, such as 3, gives unknown for all.
        /// </summary>
        private static Dictionary<string, string> NotificationGroupId2StatusDictionary(string val)
        {
            Dictionary<string, string> ret = new Dictionary<string, string>();

            // Each group id appears once. A new entry also needs its key set to null in both
            // scenario methods so the key is present before parsing.
            var target2 = new[]
            {
                new { grp = 5, key = "consumable_warning_user_repairable_appstatus" },
                new { grp = 6, key = "consumable_error_user_repairable_appstatus" },
                new { grp = 7, key = "consumable_warning_requrires_service_engineer_appstatus" },
                new { grp = 8, key = "consumable_error_requrires_service_engineer_appstatus" },
                new { grp = 1, key = "cover_open_appstatus" },
                new { grp = 2, key = "paper_jams_appstatus" },
                new { grp = 10, key = "memory_errors_appstatus" },
                new { grp = 11, key = "paper_input_erros_appstatus" },
                new { grp = 12, key = "paper_output_erros_appstatus" },
                new { grp = 13, key = "installation_errors_appstatus" },
                new { grp = 14, key = "hardware_mechanical_errors_appstatus" },
                new { grp = 15, key = "miscellaneous_errors_appstatus" },
            };

            var grp = (val == string.Empty)
                      ? -2
                      : MibUtil.ConvInt(val);
            if (grp == 0 ||
                grp == -1)
            {
                foreach (var item in target2)
                {
                    ret[item.key] = "stable";
                }
            }
            else
            {
                foreach (var item in target2)
                {
                    if (item.grp == grp)
                    {
                        ret[item.key] = "error";
                    }
                    else
                    {
                        ret[item.key] = "unknown";
                    }
                }
            }

            return ret;
        }
    }
}
