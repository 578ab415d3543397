/*
 * Collects a printer's machine log as a flat string dictionary and wraps it, or a failure status,
 * in a MachineLogScenarioResult. The log is read over SNMP for a networked device or over PJL
 * through a USB handle, and DoScenario and DoDebugScenario pick the path from a ScenarioId; the
 * third id is handed to MachineLogScenarioNetOtherGeneral. The SNMP path builds an OID list and
 * fetches each OID in turn, stopping on a connection error or an unexpected status. It then maps
 * the answers to log keys, holding print, scan and paper-size counters aside until their pairs can
 * be joined. The USB path first tries one combined BelriRo PJL query and otherwise sends one query
 * per log item, decoding the replies in AnalysisPjls. Both paths share the same index-to-key
 * helpers and merge partial dictionaries through DicAdd, where a later write to a key replaces the
 * earlier one.
 */
using BelriRo.Utils.APPLib.ApplicationLog;
using BelriRo.Utils.APPLib.Ini;
using BelriRo.Utils.CommonLib.Mib;
using BelriRo.Utils.CommonLib.PJL;
using BelriRo.Utils.CommonLib.SNMP;
using BelriRo.Utils.CommonLib.USB;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Library.Network.Snmp;
using BelriRo.Data.OtherDeviceDefinitionData;

namespace BelriRo.Utils.Function.DeviceLog
{
    /// <summary>
    /// Holds only static members and keeps no per-call state between scenarios; the lookup tables
    /// are static read-only dictionaries that are only read.
    /// </summary>
    public class MachineLogScenario
    {
        /// <summary>
        /// Selects the collection path. DoScenario accepts all three values, while DoDebugScenario
        /// handles only the first two and returns null for NetOtherGeneral.
        /// </summary>
        public enum ScenarioId
        {
            NetBroGeneral,
            UsbBroGeneral,
            NetOtherGeneral
        }

        /// <summary>
        /// Only the arguments that the chosen path uses are read. The USB path ignores ip, rfc,
        /// timeout and cfg, and both network paths ignore logCategories. Only NetOtherGeneral reads
        /// data, and timeout is given in seconds.
        /// </summary>
        public static Task<MachineLogScenarioResult> DoScenario(ScenarioId scenarioId, HashSet<string> logCategories, SnmpConfig cfg, string modelname = "", string serial = "", string ip = "", CharsetRfc3808 rfc = CharsetRfc3808.Unknown, int timeout = 3,
                                                                OtherDeviceDefinitionData data = default(OtherDeviceDefinitionData))
        {
           switch (scenarioId)
            {
                case ScenarioId.NetBroGeneral:
                    return ScenarioNetBroGeneral(ip, modelname, serial, rfc, timeout, cfg);
                case ScenarioId.UsbBroGeneral:
                    // The USB device is addressed by modelname followed directly by serial, so
                    // "ModelX" and "S01" give "ModelXS01"; the literal true makes this entry point
                    // always try the combined BelriRo query first.
                    return ScenarioUsbBroGeneral(modelname, serial, modelname + serial, logCategories, true);
                case ScenarioId.NetOtherGeneral:
                    return MachineLogScenarioNetOtherGeneral.ScenarioNetOtherGeneral(ip, modelname, serial, rfc, timeout, cfg, data);
                // An id without a case yields null instead of a task, so a caller that awaits the
                // return value must check for null first.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Handles only the Bro scenarios. For the USB path, the caller can turn the single
        /// belriro PJL query off.
        /// </summary>
        public static Task<MachineLogScenarioResult> DoDebugScenario(ScenarioId scenarioId, HashSet<string> logCategories, SnmpConfig cfg, string modelname = "", string serial = "", string ip = "", CharsetRfc3808 rfc = CharsetRfc3808.Unknown, int timeout = 3, bool useBelriRoPjl = true)
        {
            // Setting useBelriRoPjl to false skips the combined query, so the USB path goes
            // straight to the per-item PJL queries.
            switch (scenarioId)
            {
                case ScenarioId.NetBroGeneral:
                    return ScenarioNetBroGeneral(ip, modelname, serial, rfc, timeout, cfg);
                case ScenarioId.UsbBroGeneral:
                    return ScenarioUsbBroGeneral(modelname, serial, modelname + serial, logCategories, useBelriRoPjl);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Reads the device over SNMP one OID at a time and turns the answers into log keys. Some
        /// conditions end the pass early: a connection error, an unexpected MIB status, or a model
        /// name or serial number that differs from the registered value. In those cases the method
        /// returns a status-only result and drops everything read so far. Objects the device lacks
        /// are skipped, so their keys are left out or stay empty.
        /// </summary>
        private static async Task<MachineLogScenarioResult> ScenarioNetBroGeneral(string ip, string modelname, string serial, CharsetRfc3808 rfc, int timeout, SnmpConfig cfg)
        {
            // Group names decide which MIB arrays are appended to the request list. A name that
            // has no case of its own falls to the default branch of the switch below. Reordering
            // this list reorders the requests and therefore the order in which the answers are
            // parsed.
            var oidGroupNames = new List<string> {"Status", "Pagecount", "DrumCount_Remainlife", "ReplaceCount", "JamCount", "ErrorHistory", "Other"};

            // Identity and version MIBs are requested ahead of every group. Their order matters
            // later: IfPhysAddress1 comes before IfPhysAddress2, and BrInfoDeviceRomVersion before
            // PrtInterpreterVersion, so the second of each pair acts only as a fallback.
            var snmpBaseInfoList = new MibUtil.MibId[]
            {
                MibUtil.MibId.SysName, MibUtil.MibId.HrDeviceDescr, MibUtil.MibId.SysLocation, MibUtil.MibId.SysContact, MibUtil.MibId.SerialNumber, MibUtil.MibId.PageCount,
                MibUtil.MibId.IfPhysAddress1, MibUtil.MibId.IfPhysAddress2, MibUtil.MibId.BrInfoDeviceRomVersion, MibUtil.MibId.PrtInterpreterVersion
            };
            var snmpStatusMib = new[]
            {
                MibUtil.MibId.AlertLocationStatus1, MibUtil.MibId.AlertLocationStatus2, MibUtil.MibId.AlertLocationStatus3, MibUtil.MibId.AlertLocationStatus4,
                MibUtil.MibId.AlertLocationStatus5, MibUtil.MibId.AlertLocationStatus6, MibUtil.MibId.AlertLocationStatus7, MibUtil.MibId.AlertLocationStatus8,
                MibUtil.MibId.AlertLocationStatus9, MibUtil.MibId.AlertLocationStatus10
            };
            // The 25 function types come before the 25 function counters, and each scan type sits
            // just before its counter; both kinds of pair are joined after all answers are in.
            // Paper sizes come before the page counts that PaperSizeMib2Logvalue joins them with.
            // InfoCounter is also in the drum-count set, so it is requested twice when both groups
            // are used.
            var snmpPagecountMib = new[]
            {
                MibUtil.MibId.InfoCounter,
                MibUtil.MibId.PrintPagesFuncType1,
                MibUtil.MibId.PrintPagesFuncType2,
                MibUtil.MibId.PrintPagesFuncType3,
                MibUtil.MibId.PrintPagesFuncType4,
                MibUtil.MibId.PrintPagesFuncType5,
                MibUtil.MibId.PrintPagesFuncType6,
                MibUtil.MibId.PrintPagesFuncType7,
                MibUtil.MibId.PrintPagesFuncType8,
                MibUtil.MibId.PrintPagesFuncType9,
                MibUtil.MibId.PrintPagesFuncType10,
                MibUtil.MibId.PrintPagesFuncType11,
                MibUtil.MibId.PrintPagesFuncType12,
                MibUtil.MibId.PrintPagesFuncType13,
                MibUtil.MibId.PrintPagesFuncType14,
                MibUtil.MibId.PrintPagesFuncType15,
                MibUtil.MibId.PrintPagesFuncType16,
                MibUtil.MibId.PrintPagesFuncType17,
                MibUtil.MibId.PrintPagesFuncType18,
                MibUtil.MibId.PrintPagesFuncType19,
                MibUtil.MibId.PrintPagesFuncType20,
                MibUtil.MibId.PrintPagesFuncType21,
                MibUtil.MibId.PrintPagesFuncType22,
                MibUtil.MibId.PrintPagesFuncType23,
                MibUtil.MibId.PrintPagesFuncType24,
                MibUtil.MibId.PrintPagesFuncType25,
                MibUtil.MibId.PrintPagesFuncCounter1,
                MibUtil.MibId.PrintPagesFuncCounter2,
                MibUtil.MibId.PrintPagesFuncCounter3,
                MibUtil.MibId.PrintPagesFuncCounter4,
                MibUtil.MibId.PrintPagesFuncCounter5,
                MibUtil.MibId.PrintPagesFuncCounter6,
                MibUtil.MibId.PrintPagesFuncCounter7,
                MibUtil.MibId.PrintPagesFuncCounter8,
                MibUtil.MibId.PrintPagesFuncCounter9,
                MibUtil.MibId.PrintPagesFuncCounter10,
                MibUtil.MibId.PrintPagesFuncCounter11,
                MibUtil.MibId.PrintPagesFuncCounter12,
                MibUtil.MibId.PrintPagesFuncCounter13,
                MibUtil.MibId.PrintPagesFuncCounter14,
                MibUtil.MibId.PrintPagesFuncCounter15,
                MibUtil.MibId.PrintPagesFuncCounter16,
                MibUtil.MibId.PrintPagesFuncCounter17,
                MibUtil.MibId.PrintPagesFuncCounter18,
                MibUtil.MibId.PrintPagesFuncCounter19,
                MibUtil.MibId.PrintPagesFuncCounter20,
                MibUtil.MibId.PrintPagesFuncCounter21,
                MibUtil.MibId.PrintPagesFuncCounter22,
                MibUtil.MibId.PrintPagesFuncCounter23,
                MibUtil.MibId.PrintPagesFuncCounter24,
                MibUtil.MibId.PrintPagesFuncCounter25,
                MibUtil.MibId.ScanCountType1,
                MibUtil.MibId.ScanCountCounter1,
                MibUtil.MibId.ScanCountType2,
                MibUtil.MibId.ScanCountCounter2,
                MibUtil.MibId.ScanCountType3,
                MibUtil.MibId.ScanCountCounter3,
                MibUtil.MibId.ScanCountType4,
                MibUtil.MibId.ScanCountCounter4,
                MibUtil.MibId.PrintPagesPaperSize1,
                MibUtil.MibId.PrintPagesPaperSize2,
                MibUtil.MibId.PrintPagesPaperSize3,
                MibUtil.MibId.PrintPagesPaperSize4,
                MibUtil.MibId.PrintPagesPaperSize5,
                MibUtil.MibId.PrintPagesPaperSize6,
                MibUtil.MibId.PrintPagesPaperSize7,
                MibUtil.MibId.PrintPagesPaperSize8,
                MibUtil.MibId.PrintPagesPaperSize9,
                MibUtil.MibId.PrintPagesPaperSize10,
                MibUtil.MibId.PrintPages1,
                MibUtil.MibId.PrintPages2,
                MibUtil.MibId.PrintPages3,
                MibUtil.MibId.PrintPages4,
                MibUtil.MibId.PrintPages5,
                MibUtil.MibId.PrintPages6,
                MibUtil.MibId.PrintPages7,
                MibUtil.MibId.PrintPages8,
                MibUtil.MibId.PrintPages9,
                MibUtil.MibId.PrintPages10
            };
            // InfoNextCare and InfoCounter appear in other sets as well. A repeated id means a
            // second request and a second parse, and the later answer rewrites the same keys.
            var snmpDrumCountMib = new[]
            {
                MibUtil.MibId.InfoNextCare, MibUtil.MibId.MaintenanceInfo, MibUtil.MibId.InfoCounter
            };
            var snmpReplaceCountMib = new[]
            {
                MibUtil.MibId.ReplaceCount
            };
            var snmpJamCountMib = new[]
            {
                MibUtil.MibId.InfoJamCount
            };
            // Ten descriptions are followed by their ten page counts. Description n and page count
            // n end up under errorhistory{n} and errorhistory_page{n}.
            var snmpErrorLogMib = new[]
            {
                MibUtil.MibId.ErrorHistoryDescription1,
                MibUtil.MibId.ErrorHistoryDescription2,
                MibUtil.MibId.ErrorHistoryDescription3,
                MibUtil.MibId.ErrorHistoryDescription4,
                MibUtil.MibId.ErrorHistoryDescription5,
                MibUtil.MibId.ErrorHistoryDescription6,
                MibUtil.MibId.ErrorHistoryDescription7,
                MibUtil.MibId.ErrorHistoryDescription8,
                MibUtil.MibId.ErrorHistoryDescription9,
                MibUtil.MibId.ErrorHistoryDescription10,
                MibUtil.MibId.ErrorHistoryDescriptionPageCount1,
                MibUtil.MibId.ErrorHistoryDescriptionPageCount2,
                MibUtil.MibId.ErrorHistoryDescriptionPageCount3,
                MibUtil.MibId.ErrorHistoryDescriptionPageCount4,
                MibUtil.MibId.ErrorHistoryDescriptionPageCount5,
                MibUtil.MibId.ErrorHistoryDescriptionPageCount6,
                MibUtil.MibId.ErrorHistoryDescriptionPageCount7,
                MibUtil.MibId.ErrorHistoryDescriptionPageCount8,
                MibUtil.MibId.ErrorHistoryDescriptionPageCount9,
                MibUtil.MibId.ErrorHistoryDescriptionPageCount10
            };
            var snmpOtherMib = new[]
            {
                MibUtil.MibId.InfoCoverage, MibUtil.MibId.InfoNextCare
            };

            // The list starts with the base information and grows group by group. Its order is the
            // order in which requests are sent and answers stored. With the groups as listed it
            // holds 126 OIDs.
            var oids = snmpBaseInfoList.Select(MibUtil.ConvertMibId2Oid).ToList();
            foreach (var grp in oidGroupNames)
            {
                // Each group appends the OIDs converted from its MIB array; a group name that is
                // not matched by a case still appends the default array.
                switch (grp)
                {
                    case "Status":
                        oids.AddRange(snmpStatusMib.Select(MibUtil.ConvertMibId2Oid));
                        break;

                    case "Pagecount":
                        oids.AddRange(snmpPagecountMib.Select(MibUtil.ConvertMibId2Oid));
                        break;

                    case "DrumCount_Remainlife":
                        oids.AddRange(snmpDrumCountMib.Select(MibUtil.ConvertMibId2Oid));
                        break;

                    case "ReplaceCount":
                        oids.AddRange(snmpReplaceCountMib.Select(MibUtil.ConvertMibId2Oid));
                        break;

                    case "JamCount":
                        oids.AddRange(snmpJamCountMib.Select(MibUtil.ConvertMibId2Oid));
                        break;

                    case "Other":
                        oids.AddRange(snmpErrorLogMib.Select(MibUtil.ConvertMibId2Oid));
                        break;

                    default:
                        oids.AddRange(snmpOtherMib.Select(MibUtil.ConvertMibId2Oid));
                        break;
                }
            }

            // The timeout argument is in seconds and is converted to milliseconds here, so the
            // default of 3 gives 3000.
            var snmpHandler = new SnmpWrapper(cfg, timeout * 1000, 1);
            List<MibValue> mibvals = new List<MibValue>();
            // Requests are awaited one after another, so the total run time grows with the number
            // of OIDs, and any single OID can end the scenario.
            foreach (var oid in oids)
            {
                var mibRet = await snmpHandler.GetData(ip, oid, 3, 0);
                // Only successful answers are kept in mibvals; the other statuses decide whether
                // to skip the OID or to stop.
                switch (mibRet.Item2.Error)
                {
                    case MibConnectResult.Success:
                        mibvals.Add(mibRet.Item2);
                        continue;

                    // A connection error on any one OID ends the whole scenario as Timeout, and
                    // the values already collected are discarded.
                    case MibConnectResult.ConnectionError:
                        ApplicationLogger.Error(LogCategory.DeviceLog, "Timeout error with ip:{0}, oid{1}.", ip, oid);
                        return new MachineLogScenarioResult(MachineLogScenarioStatus.Timeout);
                    // These SNMP statuses report that the object is absent from the device's MIB.
                    // The OID is skipped and produces no key.
                    case MibConnectResult.NoSuchName:
                    case MibConnectResult.NoSuchObject:
                    case MibConnectResult.NoSuchInstance:
                    case MibConnectResult.EndofMibView:
                        continue;

                    // Any other status stops the scenario with InternalErrorMibStatus;
                    // ToString("G") writes the enum member name into the log.
                    default:
                        ApplicationLogger.Error(LogCategory.DeviceLog, "Connetion error with ip:{0}, oid{1} ({2}).", ip, oid, mibRet.Item2.Error.ToString("G"));
                        return new MachineLogScenarioResult(MachineLogScenarioStatus.InternalErrorMibStatus);
                }
            }
            // Four keys are seeded so that they exist even when their MIBs are absent. The date is
            // the local time formatted with en-US culture. rom_version and macaddress start empty
            // because the fallback cases below test them against string.Empty.
            var ret = new Dictionary<string, string>
            {
                {"date", DateTime.Now.ToString(CommonUtil.CommonDateFormat, new CultureInfo("en-US"))},
                {"rom_version", string.Empty},
                {"ipaddress", ip},
                {"macaddress", string.Empty}
            };
            // These collections hold answers that only make sense in pairs, type with counter and
            // size with count. They are keyed by OID string and resolved after the loop.
            var scanCounts = new Dictionary<string, string>();
            var funcTypeCounts = new Dictionary<string, string>();
            var papersize = new Dictionary<string, uint>();
            var pagedata = new Dictionary<string, string>();

            // mibvals is in request order, and the fallback cases below depend on that order.
            foreach (var mib in mibvals)
            {
                if (mib.Error != MibConnectResult.Success)
                {
                    continue;
                }
                // Oid2Id maps the returned OID back to the MibId it was requested for; an id with
                // no case in this switch adds nothing.
                var id = MibUtil.Oid2Id(mib.Oid);
                switch (id)
                {
                    // The first interface address always overwrites macaddress. The second fills
                    // it only while it is still empty, so when both answer the first wins. The hex
                    // is lowercased.
                    case MibUtil.MibId.IfPhysAddress1:
                        ret["macaddress"] = mib.HexString.ToLower();
                        break;

                    case MibUtil.MibId.IfPhysAddress2:
                        if (ret["macaddress"] != string.Empty) continue;
                        ret["macaddress"] = mib.HexString.ToLower();
                        break;

                    // The device ROM version always sets rom_version. The interpreter version is
                    // used only when rom_version is still empty.
                    case MibUtil.MibId.BrInfoDeviceRomVersion:
                        ret["rom_version"] = mib.Value;
                        break;

                    case MibUtil.MibId.PrtInterpreterVersion:
                        if (ret["rom_version"] != string.Empty) continue;
                        ret["rom_version"] = mib.Value;
                        break;

                    // Alert location n goes to status_string{n}, one key per OID.
                    case MibUtil.MibId.AlertLocationStatus1:
                        ret["status_string1"] = mib.Value;
                        break;

                    case MibUtil.MibId.AlertLocationStatus2:
                        ret["status_string2"] = mib.Value;
                        break;

                    case MibUtil.MibId.AlertLocationStatus3:
                        ret["status_string3"] = mib.Value;
                        break;

                    case MibUtil.MibId.AlertLocationStatus4:
                        ret["status_string4"] = mib.Value;
                        break;

                    case MibUtil.MibId.AlertLocationStatus5:
                        ret["status_string5"] = mib.Value;
                        break;

                    case MibUtil.MibId.AlertLocationStatus6:
                        ret["status_string6"] = mib.Value;
                        break;

                    case MibUtil.MibId.AlertLocationStatus7:
                        ret["status_string7"] = mib.Value;
                        break;

                    case MibUtil.MibId.AlertLocationStatus8:
                        ret["status_string8"] = mib.Value;
                        break;

                    case MibUtil.MibId.AlertLocationStatus9:
                        ret["status_string9"] = mib.Value;
                        break;

                    case MibUtil.MibId.AlertLocationStatus10:
                        ret["status_string10"] = mib.Value;
                        break;

                    case MibUtil.MibId.SysName:
                        ret["sys_name"] = mib.Value;
                        break;

                    // A device description that differs from modelname aborts the scenario, which
                    // keeps answers from another device at this ip out of the result. The
                    // comparison is exact and case-sensitive, and with the default empty modelname
                    // any non-empty description aborts.
                    case MibUtil.MibId.HrDeviceDescr:
                        if (mib.Value != modelname)
                        {
                            ApplicationLogger.Error(LogCategory.DeviceLog, "Internal error (Model name " + mib.Value + " didn't match.(IP Address: " + ip + ", Registered info: " + modelname + ", hexval:" + mib.HexString + ")");
                            return new MachineLogScenarioResult(MachineLogScenarioStatus.InternalErrorUnknonw);
                        }
                        break;

                    // Location and contact are produced by MibUtil from both the text and the raw
                    // hex, using the rfc charset argument.
                    case MibUtil.MibId.SysLocation:
                        var tmp = MibUtil.ConvLocalizationCharsetString(mib.Value, mib.HexString, rfc);
                        ret["sys_location"] = tmp;
                        break;

                    case MibUtil.MibId.SysContact:
                        tmp = MibUtil.ConvLocalizationCharsetString(mib.Value, mib.HexString, rfc);
                        ret["sys_contact"] = tmp;
                        break;

                    // The serial number must match the registered serial exactly, as the model
                    // name must; a mismatch discards the whole result.
                    case MibUtil.MibId.SerialNumber:
                        if (mib.Value != serial)
                        {
                            ApplicationLogger.Error(LogCategory.DeviceLog, "Internal error (Serial number " + mib.Value + " didn't match.(IP Address: " + ip + ", Registered info: " + serial + ", hexval:" + mib.HexString + ")");
                            return new MachineLogScenarioResult(MachineLogScenarioStatus.InternalErrorUnknonw);
                        }
                        break;

                    // This page_count survives the later InfoCounter merge, because
                    // InfoCounter2Log is called there with isUsb false and does not write
                    // page_count.
                    case MibUtil.MibId.PageCount:
                        ret["page_count"] = mib.Value;
                        break;

                    // Binary MIBs are parsed from their hex string into index-to-value
                    // dictionaries and then named by the *2Log helpers. A null parse logs the raw
                    // hex and leaves those keys untouched.
                    case MibUtil.MibId.ReplaceCount:
                        var replaceDic = LogMibParser.ConvLikeReplaceCount(mib.HexString);
                        if (replaceDic != null) ret = DicAdd(ret, ReplaceCount2Log(replaceDic));
                        else ApplicationLogger.Error(LogCategory.DeviceLog, "MIB Parse Error with ip:" + ip + ", oid:" + mib.Oid + ", hexval:" + mib.HexString + ".");
                        break;

                    // Next care and maintenance both use the InfoCounter layout parser; only the
                    // index-to-key table applied afterwards differs.
                    case MibUtil.MibId.InfoNextCare:
                        var remainDic = LogMibParser.ConvLikeInfoCounter(mib.HexString);
                        if (remainDic != null) ret = DicAdd(ret, Remaining2Log(remainDic));
                        else ApplicationLogger.Error(LogCategory.DeviceLog, "MIB Parse Error with ip:" + ip + ", oid:" + mib.Oid + ", hexval:" + mib.HexString + ".");
                        break;

                    case MibUtil.MibId.MaintenanceInfo:
                        var drumDic = LogMibParser.ConvLikeInfoCounter(mib.HexString);
                        if (drumDic != null) ret = DicAdd(ret, InfoMaintenance2Log(drumDic));
                        else ApplicationLogger.Error(LogCategory.DeviceLog, "MIB Parse Error with ip:" + ip + ", oid:" + mib.Oid + ", hexval:" + mib.HexString + ".");
                        break;

                    case MibUtil.MibId.InfoJamCount:
                        var jamDic = LogMibParser.ConvLikeReplaceCount(mib.HexString);
                        if (jamDic != null) ret = DicAdd(ret, JamCount2Log(jamDic));
                        else ApplicationLogger.Error(LogCategory.DeviceLog, "MIB Parse Error with ip:" + ip + ", oid:" + mib.Oid + ", hexval:" + mib.HexString + ".");
                        break;

                    case MibUtil.MibId.InfoCounter:
                        // The parser result is checked for null here, as for the other binary
                        // MIBs.
                        var counterDic = LogMibParser.ConvLikeInfoCounter(mib.HexString);
                        if (counterDic != null) ret = DicAdd(ret, InfoCounter2Log(counterDic, false));
                        else ApplicationLogger.Error(LogCategory.DeviceLog, "MIB Parse Error with ip:" + ip + ", oid:" + mib.Oid + ", hexval:" + mib.HexString + ".");
                        break;

                    // A function counter cannot be named until its type is known, so these entries
                    // are stored raw by OID and paired by FuncTypeMib2LogValue after the loop.
                    case MibUtil.MibId.PrintPagesFuncType1:
                    case MibUtil.MibId.PrintPagesFuncType2:
                    case MibUtil.MibId.PrintPagesFuncType3:
                    case MibUtil.MibId.PrintPagesFuncType4:
                    case MibUtil.MibId.PrintPagesFuncType5:
                    case MibUtil.MibId.PrintPagesFuncType6:
                    case MibUtil.MibId.PrintPagesFuncType7:
                    case MibUtil.MibId.PrintPagesFuncType8:
                    case MibUtil.MibId.PrintPagesFuncType9:
                    case MibUtil.MibId.PrintPagesFuncType10:
                    case MibUtil.MibId.PrintPagesFuncType11:
                    case MibUtil.MibId.PrintPagesFuncType12:
                    case MibUtil.MibId.PrintPagesFuncType13:
                    case MibUtil.MibId.PrintPagesFuncType14:
                    case MibUtil.MibId.PrintPagesFuncType15:
                    case MibUtil.MibId.PrintPagesFuncType16:
                    case MibUtil.MibId.PrintPagesFuncType17:
                    case MibUtil.MibId.PrintPagesFuncType18:
                    case MibUtil.MibId.PrintPagesFuncType19:
                    case MibUtil.MibId.PrintPagesFuncType20:
                    case MibUtil.MibId.PrintPagesFuncType21:
                    case MibUtil.MibId.PrintPagesFuncType22:
                    case MibUtil.MibId.PrintPagesFuncType23:
                    case MibUtil.MibId.PrintPagesFuncType24:
                    case MibUtil.MibId.PrintPagesFuncType25:
                    case MibUtil.MibId.PrintPagesFuncCounter1:
                    case MibUtil.MibId.PrintPagesFuncCounter2:
                    case MibUtil.MibId.PrintPagesFuncCounter3:
                    case MibUtil.MibId.PrintPagesFuncCounter4:
                    case MibUtil.MibId.PrintPagesFuncCounter5:
                    case MibUtil.MibId.PrintPagesFuncCounter6:
                    case MibUtil.MibId.PrintPagesFuncCounter7:
                    case MibUtil.MibId.PrintPagesFuncCounter8:
                    case MibUtil.MibId.PrintPagesFuncCounter9:
                    case MibUtil.MibId.PrintPagesFuncCounter10:
                    case MibUtil.MibId.PrintPagesFuncCounter11:
                    case MibUtil.MibId.PrintPagesFuncCounter12:
                    case MibUtil.MibId.PrintPagesFuncCounter13:
                    case MibUtil.MibId.PrintPagesFuncCounter14:
                    case MibUtil.MibId.PrintPagesFuncCounter15:
                    case MibUtil.MibId.PrintPagesFuncCounter16:
                    case MibUtil.MibId.PrintPagesFuncCounter17:
                    case MibUtil.MibId.PrintPagesFuncCounter18:
                    case MibUtil.MibId.PrintPagesFuncCounter19:
                    case MibUtil.MibId.PrintPagesFuncCounter20:
                    case MibUtil.MibId.PrintPagesFuncCounter21:
                    case MibUtil.MibId.PrintPagesFuncCounter22:
                    case MibUtil.MibId.PrintPagesFuncCounter23:
                    case MibUtil.MibId.PrintPagesFuncCounter24:
                    case MibUtil.MibId.PrintPagesFuncCounter25:
                        // Add needs distinct keys; each of these ids is listed once in the request
                        // list, so each OID arrives at most once.
                        funcTypeCounts.Add(mib.Oid, mib.Value);
                        break;

                    // Scan type and counter entries are held back in the same way and resolved by
                    // ScanMib2LogValue.
                    case MibUtil.MibId.ScanCountType1:
                    case MibUtil.MibId.ScanCountCounter1:
                    case MibUtil.MibId.ScanCountType2:
                    case MibUtil.MibId.ScanCountCounter2:
                    case MibUtil.MibId.ScanCountType3:
                    case MibUtil.MibId.ScanCountCounter3:
                    case MibUtil.MibId.ScanCountType4:
                    case MibUtil.MibId.ScanCountCounter4:
                        scanCounts.Add(mib.Oid, mib.Value);
                        break;

                    case MibUtil.MibId.PrintPagesPaperSize1:
                    case MibUtil.MibId.PrintPagesPaperSize2:
                    case MibUtil.MibId.PrintPagesPaperSize3:
                    case MibUtil.MibId.PrintPagesPaperSize4:
                    case MibUtil.MibId.PrintPagesPaperSize5:
                    case MibUtil.MibId.PrintPagesPaperSize6:
                    case MibUtil.MibId.PrintPagesPaperSize7:
                    case MibUtil.MibId.PrintPagesPaperSize8:
                    case MibUtil.MibId.PrintPagesPaperSize9:
                    case MibUtil.MibId.PrintPagesPaperSize10:
                        // Paper sizes are numeric codes. A value that does not parse as uint is
                        // dropped, so the page count of the same slot is skipped later too.
                        uint code;
                        if (!uint.TryParse(mib.Value, out code)) break;
                        papersize.Add(mib.Oid, code);
                        break;

                    // These are page counts per paper-size slot; PaperSizeMib2Logvalue names them
                    // from the size code of the same slot.
                    case MibUtil.MibId.PrintPages1:
                    case MibUtil.MibId.PrintPages2:
                    case MibUtil.MibId.PrintPages3:
                    case MibUtil.MibId.PrintPages4:
                    case MibUtil.MibId.PrintPages5:
                    case MibUtil.MibId.PrintPages6:
                    case MibUtil.MibId.PrintPages7:
                    case MibUtil.MibId.PrintPages8:
                    case MibUtil.MibId.PrintPages9:
                    case MibUtil.MibId.PrintPages10:
                        pagedata.Add(mib.Oid, mib.Value);
                        break;

                    // Descriptions pass through ErrorHistoryStrMib2LogValue, which blanks text of
                    // two characters or fewer and text that fails to decode.
                    case MibUtil.MibId.ErrorHistoryDescription1:
                        ret["errorhistory1"] = ErrorHistoryStrMib2LogValue(mib.Value, mib.HexString, rfc);
                        break;

                    case MibUtil.MibId.ErrorHistoryDescription2:
                        ret["errorhistory2"] = ErrorHistoryStrMib2LogValue(mib.Value, mib.HexString, rfc);
                        break;

                    case MibUtil.MibId.ErrorHistoryDescription3:
                        ret["errorhistory3"] = ErrorHistoryStrMib2LogValue(mib.Value, mib.HexString, rfc);
                        break;

                    case MibUtil.MibId.ErrorHistoryDescription4:
                        ret["errorhistory4"] = ErrorHistoryStrMib2LogValue(mib.Value, mib.HexString, rfc);
                        break;

                    case MibUtil.MibId.ErrorHistoryDescription5:
                        ret["errorhistory5"] = ErrorHistoryStrMib2LogValue(mib.Value, mib.HexString, rfc);
                        break;

                    case MibUtil.MibId.ErrorHistoryDescription6:
                        ret["errorhistory6"] = ErrorHistoryStrMib2LogValue(mib.Value, mib.HexString, rfc);
                        break;

                    case MibUtil.MibId.ErrorHistoryDescription7:
                        ret["errorhistory7"] = ErrorHistoryStrMib2LogValue(mib.Value, mib.HexString, rfc);
                        break;

                    case MibUtil.MibId.ErrorHistoryDescription8:
                        ret["errorhistory8"] = ErrorHistoryStrMib2LogValue(mib.Value, mib.HexString, rfc);
                        break;

                    case MibUtil.MibId.ErrorHistoryDescription9:
                        ret["errorhistory9"] = ErrorHistoryStrMib2LogValue(mib.Value, mib.HexString, rfc);
                        break;

                    case MibUtil.MibId.ErrorHistoryDescription10:
                        ret["errorhistory10"] = ErrorHistoryStrMib2LogValue(mib.Value, mib.HexString, rfc);
                        break;

                    // A page count of exactly "0" is stored as empty, so an unused history slot
                    // shows no page; any other text, such as "00", is kept as it is.
                    case MibUtil.MibId.ErrorHistoryDescriptionPageCount1:
                        ret["errorhistory_page1"] = mib.Value == "0" ? string.Empty : mib.Value;
                        break;

                    case MibUtil.MibId.ErrorHistoryDescriptionPageCount2:
                        ret["errorhistory_page2"] = mib.Value == "0" ? string.Empty : mib.Value;
                        break;

                    case MibUtil.MibId.ErrorHistoryDescriptionPageCount3:
                        ret["errorhistory_page3"] = mib.Value == "0" ? string.Empty : mib.Value;
                        break;

                    case MibUtil.MibId.ErrorHistoryDescriptionPageCount4:
                        ret["errorhistory_page4"] = mib.Value == "0" ? string.Empty : mib.Value;
                        break;

                    case MibUtil.MibId.ErrorHistoryDescriptionPageCount5:
                        ret["errorhistory_page5"] = mib.Value == "0" ? string.Empty : mib.Value;
                        break;

                    case MibUtil.MibId.ErrorHistoryDescriptionPageCount6:
                        ret["errorhistory_page6"] = mib.Value == "0" ? string.Empty : mib.Value;
                        break;

                    case MibUtil.MibId.ErrorHistoryDescriptionPageCount7:
                        ret["errorhistory_page7"] = mib.Value == "0" ? string.Empty : mib.Value;
                        break;

                    case MibUtil.MibId.ErrorHistoryDescriptionPageCount8:
                        ret["errorhistory_page8"] = mib.Value == "0" ? string.Empty : mib.Value;
                        break;

                    case MibUtil.MibId.ErrorHistoryDescriptionPageCount9:
                        ret["errorhistory_page9"] = mib.Value == "0" ? string.Empty : mib.Value;
                        break;

                    case MibUtil.MibId.ErrorHistoryDescriptionPageCount10:
                        ret["errorhistory_page10"] = mib.Value == "0" ? string.Empty : mib.Value;
                        break;

                    // Coverage has its own parser; indexes 0 to 3 become coverage_black through
                    // coverage_yellow.
                    case MibUtil.MibId.InfoCoverage:
                        var coverageDic = LogMibParser.ConvLikeCoverage(mib.HexString);
                        if (coverageDic != null) ret = DicAdd(ret, Coverage2Log(coverageDic));
                        else ApplicationLogger.Error(LogCategory.DeviceLog, "MIB Parse Error with ip:" + ip + ", oid:" + mib.Oid + ", hexval:" + mib.HexString + ".");
                        break;
                }
            }
            // The deferred pairs are resolved last, so their keys overwrite any same-named key set
            // during the loop.
            ret = DicAdd(ret, ScanMib2LogValue(scanCounts));
            ret = DicAdd(ret, FuncTypeMib2LogValue(funcTypeCounts));
            ret = DicAdd(ret, PaperSizeMib2Logvalue(papersize, pagedata));
            return new MachineLogScenarioResult(ret);
        }

        /// <summary>
        /// Copies every entry of add into src in place and returns src itself. A key present in
        /// both ends up with the value from add, so the order of calls decides which source wins.
        /// </summary>
        private static Dictionary<string, string> DicAdd(Dictionary<string, string> src, Dictionary<string, string> add)
        {
            foreach (var kv in add) src[kv.Key] = kv.Value;
            return src;
        }

        /// <summary>
        /// Scan type codes 1 to 4 map to log keys; any other code has no entry here.
        /// </summary>
        private static readonly Dictionary<uint, string> ScanInt2String = new Dictionary<uint, string>
        {
            {1, "total_pages_scanned_adf_1_sided"},
            {2, "total_pages_scanned_flatbed"},
            {3, "total_pages_scanned_adf_2_sided"},
            {4, "total_pages_scanned"}
        };

        /// <summary>
        /// Pairs each ScanCountCounter n with the code read from ScanCountType n earlier in the
        /// same loop, so a type must be enumerated before its counter. Otherwise, or when the type
        /// is absent or does not parse, the code stays 0 and the counter is dropped. For example,
        /// Type1 "2" followed by Counter1 "150" gives total_pages_scanned_flatbed = "150". A
        /// nonzero code outside the table stores the counter under the empty-string key.
        /// </summary>
        private static Dictionary<string, string> ScanMib2LogValue(Dictionary<string, string> mibdata)
        {
            uint scan1 = 0;
            uint scan2 = 0;
            uint scan3 = 0;
            uint scan4 = 0;

            var ret = new Dictionary<string, string>();
            foreach (var kv in mibdata)
            {
                switch (MibUtil.Oid2Id(kv.Key))
                {
                    case MibUtil.MibId.ScanCountType1:
                        // TryParse leaves 0 on failure, and the counter cases treat 0 as no type.
                        uint.TryParse(kv.Value, out scan1);
                        break;

                    case MibUtil.MibId.ScanCountType2:
                        uint.TryParse(kv.Value, out scan2);
                        break;

                    case MibUtil.MibId.ScanCountType3:
                        uint.TryParse(kv.Value, out scan3);
                        break;

                    case MibUtil.MibId.ScanCountType4:
                        uint.TryParse(kv.Value, out scan4);
                        break;

                    case MibUtil.MibId.ScanCountCounter1:
                        if (scan1 == 0) break;
                        var s1 = ScanInt2String.ContainsKey(scan1)? ScanInt2String[scan1] : string.Empty;
                        ret[s1] = kv.Value;
                        break;

                    case MibUtil.MibId.ScanCountCounter2:
                        if (scan2 == 0) break;
                        var s2 = ScanInt2String.ContainsKey(scan2) ? ScanInt2String[scan2] : string.Empty;
                        ret[s2] = kv.Value;
                        break;

                    case MibUtil.MibId.ScanCountCounter3:
                        if (scan3 == 0) break;
                        var s3 = ScanInt2String.ContainsKey(scan3) ? ScanInt2String[scan3] : string.Empty;
                        ret[s3] = kv.Value;
                        break;

                    case MibUtil.MibId.ScanCountCounter4:
                        if (scan4 == 0) break;
                        var s4 = ScanInt2String.ContainsKey(scan4) ? ScanInt2String[scan4] : string.Empty;
                        ret[s4] = kv.Value;
                        break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Maps paper size codes to page-count keys. PaperSizeMib2Logvalue and BelriRoPjlValue2Log
        /// both drop codes that are not listed here.
        /// </summary>
        private static readonly Dictionary<uint, string> PaperSizeInt2String = new Dictionary<uint, string>
        {
            {25, "print_page_count_a5_a5l"},
            {898, "print_page_count_a4_letter"},
            {899, "print_page_count_b5_exe"},
            {909, "print_page_count_legal_folio"},
            {900, "print_page_count_envelopes"},
            {999, "print_page_count_others"},
            {700, "print_page_count_a3_ledger_mono"},
            {701, "print_page_count_a3_ledger_color"},
            {702, "print_page_count_other_size_mono"},
            {703, "print_page_count_other_size_color"},
            {1, "print_page_count_executive"},
            {2, "print_page_count_letter"},
            {3, "print_page_count_legal"},
            {24, "print_page_count_a6"},
            {26, "print_page_count_a4"},
            {27, "print_page_count_a3iso"},
            {45, "print_page_count_b5jis"},
            {46, "print_page_count_b4jis"},
            {80, "print_page_count_monarch"},
            {81, "print_page_count_com10"},
            {90, "print_page_count_dl"},
            {91, "print_page_count_c5"},
            {99, "print_page_count_b6"},
            {100, "print_page_count_b5"},
            {704, "print_page_count_a4lettermono"},
            {705, "print_page_count_a4lettercolor"},
            {706, "print_page_count_a5b5"},
            {707, "print_page_count_a5b5mono"},
            {708, "print_page_count_a5b5color"},
            {709, "print_page_count_legalb4"},
            {710, "print_page_count_legalb4mono"},
            {711, "print_page_count_legalb4color"},
            {712, "print_page_count_4x6postcardmono"},
            {713, "print_page_count_4x6postcardcolor"},
            {890, "print_page_count_ledger"},
            {891, "print_page_count_a3plus"},
            {892, "print_page_count_lettershortedge"},
            {893, "print_page_count_a4shortedge"},
            {894, "print_page_count_a4long"},
            {895, "print_page_count_executiveshortedge"},
            {896, "print_page_count_b5isoshortedge"},
            {897, "print_page_count_custom"},
            {901, "print_page_count_dll"},
            {902, "print_page_count_postcard"},
            {903, "print_page_count_folio"},
            {904, "print_page_count_organaizerj"},
            {905, "print_page_count_organaizerk"},
            {906, "print_page_count_organaizerl"},
            {907, "print_page_count_organaizerm"},
            {908, "print_page_count_userdefined"},
            {910, "print_page_count_b6a5a6"},
            {911, "print_page_count_detect_sensor"},
            {912, "print_page_count_a3ledger"},
            {913, "print_page_count_4x6postcard"},
            {920, "print_page_count_3x5inches"},
            {921, "print_page_count_envelopesy4"},
            {922, "print_page_count_largestenvelopes"},
            {923, "print_page_count_a5l"},
            {924, "print_page_count_b6jis"},
            {925, "print_page_count_16k195x270"},
            {926, "print_page_count_16k184x260"},
            {927, "print_page_count_16k197x273"},
            {928, "print_page_count_4x6"},
            {929, "print_page_count_a3"},
            {930, "print_page_count_photol"},
            {931, "print_page_count_photo2l"},
            {932, "print_page_count_a4short"},
            {933, "print_page_count_a5true"},
            {934, "print_page_count_oufukuhagaki"},
            {935, "print_page_count_kakukei_2"},
            {936, "print_page_count_tyoukei_4"},
            {937, "print_page_count_youkei_2"},
            {938, "print_page_count_index"},
            {939, "print_page_count_jenvchou3"},
            {940, "print_page_count_jenvchou4"},
            {941, "print_page_count_mexicanlegal"},
            {942, "print_page_count_indialegal"},
            {998, "print_page_count_unsupported"},
            {1000, "print_page_count_nocasette"},
            {1001, "print_page_count_auto"}
        };

        /// <summary>
        /// Maps function type codes to print-count keys. FuncTypeMib2LogValue stores an unknown
        /// nonzero code under the empty key, while BelriRoPjlValue2Log drops it.
        /// </summary>
        private static readonly Dictionary<uint, string> FuncTypeInt2String = new Dictionary<uint, string>
        {
            {1, "total_pages_printed_pc_print"},
            {2, "total_pages_printed_fax"},
            {3, "total_pages_printed_copy"},
            {4, "total_pages_printed_color_copy"},
            {5, "total_pages_printed_color_pc_print"},
            {6, "total_pages_printed_color_fax"},
            {7, "total_pages_printed_mono_pc_print"},
            {8, "total_pages_printed_mono_fax"},
            {9, "total_pages_printed_mono_copy"},
            {10, "total_pages_printed_media"},
            {11, "total_pages_printed_2_sided_pc_print"},
            {12, "total_pages_printed_2_sided_copy"},
            {13, "total_pages_printed_2_sided_fax"},
            {14, "total_pages_printed_mono_2_sided_pc_print"},
            {15, "total_pages_printed_color_2_sided_pc_print"},
            {16, "total_pages_printed_mono_2_sided_copy"},
            {17, "total_pages_printed_color_2_sided_copy"},
            {91, "total_pages_printed_other_print"},
            {92, "total_pages_printed_mono_other_print"},
            {93, "total_pages_printed_color_other_print"},
            {94, "total_pages_printed_2_sided_other_print"},
            {95, "total_pages_printed_mono_2_sided_other_print"},
            {96, "total_pages_printed_color_2_sided_other_print"}
        };

        /// <summary>
        /// Joins each page count with the paper size stored under the matching size OID. That OID
        /// is found by replacing the page-count column prefix with the size column prefix and
        /// keeping the rest. For example, a count under ...52.1.1.3.4 looks up the size under
        /// ...52.1.1.2.4, and size 26 yields print_page_count_a4. A count whose size is missing,
        /// failed to parse or is absent from PaperSizeInt2String is dropped.
        /// </summary>
        private static Dictionary<string, string> PaperSizeMib2Logvalue(Dictionary<string, uint> papersize, Dictionary<string, string> pageCount)
        {
            var ret = new Dictionary<string, string>();
            foreach (var kv in pageCount)
            {
                var oid = kv.Key.Replace("1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3", "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2");
                uint size;
                if (papersize.TryGetValue(oid, out size) && PaperSizeInt2String.ContainsKey(size)) ret.Add(PaperSizeInt2String[size], kv.Value);
            }
            return ret;
        }

        /// <summary>
        /// Pairs function counters with function types by the integer value of their MibId. Ids 25
        /// to 49 are parsed as type codes and kept by id; ids 50 to 74 look up the type stored 25
        /// lower, so a type must be enumerated before its counter. For example, id 52 with "900"
        /// uses the code stored for id 27, and if that code is 3 the result holds
        /// total_pages_printed_copy = "900".
        /// </summary>
        private static Dictionary<string, string> FuncTypeMib2LogValue(Dictionary<string, string> mibdata)
        {
            var ret = new Dictionary<string, string>();
            var mibDic = new Dictionary<int, uint>();

            foreach (var kv in mibdata)
            {
                uint code;
                // The ranges are numeric positions in MibUtil.MibId, so adding enum members ahead
                // of these ids shifts which entries count as types and which as counters.
                if (((int)MibUtil.Oid2Id(kv.Key) >= 25) && ((int)MibUtil.Oid2Id(kv.Key) <= 49))
                {
                    if (!uint.TryParse(kv.Value, out code)) continue;
                    mibDic.Add((int)MibUtil.Oid2Id(kv.Key), code);
                    continue;
                }
                if (((int)MibUtil.Oid2Id(kv.Key) >= 50) && ((int)MibUtil.Oid2Id(kv.Key) <= 74))
                {
                    // Counter id minus 25 gives its type id: 50 pairs with 25 and 74 with 49. A
                    // counter whose type is missing or did not parse is skipped.
                    if (!mibDic.TryGetValue((int)MibUtil.Oid2Id(kv.Key) - 25, out code)) continue;
                    // A type code of 0 marks an unused slot, and its counter is dropped.
                    if (code == 0) continue;
                    var key = FuncTypeInt2String.ContainsKey(code) ? FuncTypeInt2String[code] : string.Empty;
                    ret[key] = kv.Value;
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the charset-decoded text from MibUtil, or an empty string. Any exception, a null
        /// str included, is caught, so a bad history entry yields an empty value instead of ending
        /// the scenario.
        /// </summary>
        private static string ErrorHistoryStrMib2LogValue(string str, string hexstr, CharsetRfc3808 rfc)
        {
            var ret = string.Empty;
            try
            {
                // Text of two characters or fewer is treated as no entry and is not decoded.
                if (str.Length <= 2) return string.Empty;

                ret = MibUtil.ConvLocalizationCharsetString(str, hexstr, rfc);
            }
            catch
            {
            }
            return ret;
        }

        /// <summary>
        /// Tries the combined belriro PJL query first, then falls back to one query per log
        /// item. Both paths run the blocking PJL calls on the thread pool.
        /// </summary>
        private static async Task<MachineLogScenarioResult> ScenarioUsbBroGeneral(string modelname, string serialnumber, string specifiedId, HashSet<string> logCategories, bool useBelriRoPjl)
        {
            // Do usb all pjl get.
            var util = new PjlUtil();
            // Starts as Success with an empty reply list and is replaced by each PJL call. The
            // lambdas assign it on a pool thread, and the awaits complete before it is read.
            var ret = new Tuple<int, List<PjlValue>>(Brlm03aCaller.Success, new List<PjlValue>());
            // The handle is looked up by specifiedId. If no printer handle could be opened,
            // nothing is queried and the result is ConnectionError.
            var pjlHandler = new PjlUsbWrapper(specifiedId);
            if (!pjlHandler.IsOpenPrinterHandler())
            {
                ApplicationLogger.Error(LogCategory.DeviceLog, "Connection Error (GetPrinterHandler Failed) (Modelname:" + modelname + ", Serial Number:" + serialnumber + ")");
                return new MachineLogScenarioResult(MachineLogScenarioStatus.ConnectionError);
            }

            // With useBelriRoPjl false the combined query is skipped and only the per-item queries
            // run.
            if (useBelriRoPjl)
            {
                // The PJL call blocks, so it runs on the thread pool and leaves the caller's
                // context free while the device answers.
                await Task.Run(() =>
                {
                    ret = util.Get(new List<PjlUtil.PjlId> { PjlUtil.PjlId.BelriRo }, pjlHandler);
                });
                // This path expects exactly one reply, for the BelriRo id, at index 0. If the
                // belriro parses, its data is returned directly. A parse error is logged, and
                // any other failure moves silently on to the per-item PJL queries below.
                if (ret.Item2[0].Result == Brlm03aCaller.Success)
                {
                    // On a successful parse the combined reply alone supplies the log, and the
                    // per-item queries are never sent.
                    var belriRoPjl = new BelriRoPjl();
                    var parseret = belriRoPjl.AnalysisBrBelriRo(ret.Item2[0].Value, ret.Item2[0].HexString);
                    if (parseret == BelriRoPjl.PjlParseResult.Success) 
                    {
                        var logData = BelriRoPjlValue2Log(belriRoPjl);
                        logData["date"] = DateTime.Now.ToString(CommonUtil.CommonDateFormat, new CultureInfo("en-US"));
                        // The status write comes after the data has been read. Its failure only
                        // logs a warning, and the collected log is still returned.
                        if (!util.WriteStatus(pjlHandler))
                        {
                            ApplicationLogger.Warning(LogCategory.DeviceLog, "WriteStatus error:" + specifiedId);
                        }
                        return new MachineLogScenarioResult(logData);
                    }
                    else if (parseret == BelriRoPjl.PjlParseResult.ParseError)
                    {
                        ApplicationLogger.Error(LogCategory.DeviceLog, "PJL Parse Error.(PJL ID: " + ret.Item2[0].Command + ":" + ret.Item2[0].Option + ") (Modelname:" + modelname + ", Serial Number:" + serialnumber + ", PJL Value:" + ret.Item2[0].Value + ")");
                    }
                }
            }

            // Picks every PJL id in the log table whose properties share at least one category
            // with logCategories, so the requested categories decide how many queries go out; an
            // empty set selects none.
            var pjlIds = MachineLogData.Pjlid2Logid.Keys.Where(p => MachineLogData.LogPjlPropeties[p].LogCategories.Intersect(logCategories).Any()).ToList();
            // Runs on the pool for the same reason as the combined query; afterwards ret holds the
            // per-item replies.
            await Task.Run(() =>
            {
                ret = util.Get(pjlIds, pjlHandler);
            });

            // The overall result code is checked before any single reply. Timeout is tested first,
            // then the three port errors as a connection error, then any other non-success as an
            // internal error.
            if (ret.Item1 == Brlm03aCaller.ErrTimeout)
            {
                ApplicationLogger.Error(LogCategory.DeviceLog, string.Format("Timeout Error ({0}) (Modelname:{1}, Serial Number:{2})", ret.Item1, modelname, serialnumber));
                return new MachineLogScenarioResult(MachineLogScenarioStatus.Timeout);
            }

            if (ret.Item1 == Brlm03aCaller.ErrBrGetLmPort || ret.Item1 == Brlm03aCaller.ErrBrOpenLmPrinter || ret.Item1 == Brlm03aCaller.ErrBrReadPort)
            {
                ApplicationLogger.Error(LogCategory.DeviceLog, string.Format("Connection Error ({0}) (Modelname:{1}, Serial Number:{2})", ret.Item1, modelname, serialnumber));
                return new MachineLogScenarioResult(MachineLogScenarioStatus.ConnectionError);
            }

            if (ret.Item1 != Brlm03aCaller.Success)
            {
                ApplicationLogger.Error(LogCategory.DeviceLog, string.Format("Internal Error ({0}) (Modelname:{1}, Serial Number:{2})", ret.Item1, modelname, serialnumber));
                return new MachineLogScenarioResult(MachineLogScenarioStatus.InternalErrorUnknonw);
            }

            // Even when the overall result is success, single replies can carry their own error
            // codes. AnalysisPjls reports the first failing reply, and its Result is what gets
            // logged here.
            var anaRet = AnalysisPjls(ret.Item2);
            if (anaRet.Item1 == MachineLogScenarioStatus.Timeout)
            {
                ApplicationLogger.Error(LogCategory.DeviceLog, string.Format("Timeout Error ({0}) (Modelname:{1}, Serial Number:{2})", anaRet.Item2.Result, modelname, serialnumber));
                return new MachineLogScenarioResult(MachineLogScenarioStatus.Timeout);
            }

            if (anaRet.Item1 == MachineLogScenarioStatus.ConnectionError)
            {
                ApplicationLogger.Error(LogCategory.DeviceLog, string.Format("Connection Error ({0}) (Modelname:{1}, Serial Number:{2})", anaRet.Item2.Result, modelname, serialnumber));
                return new MachineLogScenarioResult(MachineLogScenarioStatus.ConnectionError);
            }

            if (anaRet.Item1 == MachineLogScenarioStatus.InternalErrorUnknonw)
            {
                ApplicationLogger.Error(LogCategory.DeviceLog, string.Format("Internal Error ({0}) (Modelname:{1}, Serial Number:{2})", anaRet.Item2.Result, modelname, serialnumber));
                return new MachineLogScenarioResult(MachineLogScenarioStatus.InternalErrorUnknonw);
            }

            // The date is set first and the decoded values are merged over it.
            var logdata = new MachineLogData();
            logdata.Set("date", DateTime.Now.ToString(CommonUtil.CommonDateFormat, new CultureInfo("en-US")));
            logdata.Data = DicAdd(logdata.Data, anaRet.Item3);
            if (!util.WriteStatus(pjlHandler))
            {
                ApplicationLogger.Warning(LogCategory.DeviceLog, "WriteStatus error:" + specifiedId);
            }
            return new MachineLogScenarioResult(logdata.Data);
        }

        /// <summary>
        /// Builds the whole log from one parsed BelriRo reply, using the key names of the SNMP
        /// path. Merges run in order, so a later source overwrites an earlier key with the same
        /// name. Indexed lists move to 1-based keys: the first status code becomes status_string1
        /// and history entry 0 becomes errorhistory1. A history page is kept only when its
        /// description exists and is non-empty, so descriptions {0: "X"} with pages {0: "120", 1:
        /// "55"} give only errorhistory1 and errorhistory_page1.
        /// </summary>
        private static Dictionary<string, string> BelriRoPjlValue2Log(BelriRoPjl belriRoValue)
        {
            var ret = new Dictionary<string, string> { { "rom_version", belriRoValue.MainVersion } };
            ret = DicAdd(ret, belriRoValue.Code.Select((v, i) => new { v, i }).ToDictionary(x => "status_string" + (x.i + 1).ToString(), x => x.v));
            ret = DicAdd(ret, ReplaceCount2Log(belriRoValue.BrInfoReplaceCount));
            ret = DicAdd(ret, Remaining2Log(belriRoValue.BrInfoNextCare));
            ret = DicAdd(ret, InfoMaintenance2Log(belriRoValue.BrInfoMaintenance));
            ret = DicAdd(ret, JamCount2Log(belriRoValue.BrInfoJamCount));
            // isUsb true makes page_count come from counter index 0, because this path has no
            // separate PageCount answer.
            ret = DicAdd(ret, InfoCounter2Log(belriRoValue.BrInfoCounter, true));
            ret = DicAdd(ret, Coverage2Log(belriRoValue.BrInfoCoverage));
            // Page, scan and function counters keep only codes that appear in their lookup tables;
            // the others are dropped.
            ret = DicAdd(ret, belriRoValue.BrPrintPages.Where(x => PaperSizeInt2String.ContainsKey(x.Key)).ToDictionary(y => PaperSizeInt2String[y.Key], y => y.Value));
            ret = DicAdd(ret, belriRoValue.BrScanCount.Where(x => ScanInt2String.ContainsKey(x.Key)).ToDictionary(y => ScanInt2String[y.Key], y => y.Value));
            ret = DicAdd(ret, belriRoValue.BrPrintPagesFuncCount.Where(x => FuncTypeInt2String.ContainsKey(x.Key)).ToDictionary(y => FuncTypeInt2String[y.Key], y => y.Value));
            ret = DicAdd(ret, belriRoValue.ErrorHistoryDescription.ToDictionary(y => "errorhistory" + (y.Key + 1).ToString(), y => y.Value));
            return DicAdd(ret, belriRoValue.ErrorHistoryDescriptionPageCount
                                             .Where(x => belriRoValue.ErrorHistoryDescription.ContainsKey(x.Key) &&
                                                         !string.IsNullOrEmpty(belriRoValue.ErrorHistoryDescription[x.Key]))
                                             .ToDictionary(y => "errorhistory_page" + (y.Key + 1).ToString(), y => y.Value));
        }

        /// <summary>
        /// Maps jam counter indexes to keys. Every key is emitted, with an empty value for an index
        /// the device did not report. For example, {1: "3", 161: "9"} gives jam_tray1 "3",
        /// jam_total "9" and sixteen empty keys. Because empty values are emitted as well, merging
        /// this over earlier data clears those keys.
        /// </summary>
        private static Dictionary<string, string> JamCount2Log(Dictionary<int, string> tmp)
        {
            return new Dictionary<string, string>
            {
                {"jam_mp_tray", tmp.ContainsKey(0) ? tmp[0] : string.Empty},
                {"jam_tray1", tmp.ContainsKey(1) ? tmp[1] : string.Empty},
                {"jam_tray2", tmp.ContainsKey(2) ? tmp[2] : string.Empty},
                {"jam_tray3", tmp.ContainsKey(3) ? tmp[3] : string.Empty},
                {"jam_tray4", tmp.ContainsKey(4) ? tmp[4] : string.Empty},
                {"jam_tray5", tmp.ContainsKey(5) ? tmp[5] : string.Empty},
                {"jam_inside", tmp.ContainsKey(33) ? tmp[33] : string.Empty},
                {"jam_rear", tmp.ContainsKey(34) ? tmp[34] : string.Empty},
                {"jam_duplex", tmp.ContainsKey(35) ? tmp[35] : string.Empty},
                {"jam_mailbox", tmp.ContainsKey(36) ? tmp[36] : string.Empty},
                {"jam_adf", tmp.ContainsKey(37) ? tmp[37] : string.Empty},
                {"jam_adrdx", tmp.ContainsKey(38) ? tmp[38] : string.Empty},
                {"jam_mx_rear_cover", tmp.ContainsKey(48) ? tmp[48] : string.Empty},
                {"jam_mx1", tmp.ContainsKey(49) ? tmp[49] : string.Empty},
                {"jam_mx2", tmp.ContainsKey(50) ? tmp[50] : string.Empty},
                {"jam_mx3", tmp.ContainsKey(51) ? tmp[51] : string.Empty},
                {"jam_mx4", tmp.ContainsKey(52) ? tmp[52] : string.Empty},
                {"jam_total", tmp.ContainsKey(161) ? tmp[161] : string.Empty}
            };
        }

        /// <summary>
        /// Maps replace-count indexes to replace_* keys, emitting every key and an empty string for
        /// each missing index. Three indexes come from BrInfoReplaceCountConst and the rest are
        /// literals.
        /// </summary>
        private static Dictionary<string, string> ReplaceCount2Log(Dictionary<int, string> tmp)
        {
            return new Dictionary<string, string>
            {
                {"replace_toner_black", tmp.ContainsKey(BrInfoReplaceCountConst.TonerInkBlackId) ? tmp[BrInfoReplaceCountConst.TonerInkBlackId] : string.Empty},
                {"replace_toner_cyan", tmp.ContainsKey(161) ? tmp[161] : string.Empty},
                {"replace_toner_magenta", tmp.ContainsKey(162) ? tmp[162] : string.Empty},
                {"replace_toner_yellow", tmp.ContainsKey(163) ? tmp[163] : string.Empty},
                {"replace_drum", tmp.ContainsKey(65) ? tmp[65] : string.Empty},
                {"replace_drumunit", tmp.ContainsKey(BrInfoReplaceCountConst.DrumId) ? tmp[BrInfoReplaceCountConst.DrumId] : string.Empty},
                {"replace_drumunit_cyan", tmp.ContainsKey(164) ? tmp[164] : string.Empty},
                {"replace_drumunit_magenta", tmp.ContainsKey(165) ? tmp[165] : string.Empty},
                {"replace_drumunit_yellow", tmp.ContainsKey(166) ? tmp[166] : string.Empty},
                {"replace_drumunit_black", tmp.ContainsKey(167) ? tmp[167] : string.Empty},
                {"replace_wastetonerbox", tmp.ContainsKey(BrInfoReplaceCountConst.WasteBoxId) ? tmp[BrInfoReplaceCountConst.WasteBoxId] : string.Empty},
                {"replace_beltunit", tmp.ContainsKey(136) ? tmp[136] : string.Empty},
                {"replace_laserunit", tmp.ContainsKey(137) ? tmp[137] : string.Empty},
                {"replace_pickup_roller", tmp.ContainsKey(193) ? tmp[193] : string.Empty},
                {"replace_separation_pad", tmp.ContainsKey(194) ? tmp[194] : string.Empty},
                {"replace_reverse_roller", tmp.ContainsKey(195) ? tmp[195] : string.Empty},
                {"replace_fuserunit", tmp.ContainsKey(115) ? tmp[115] : string.Empty},
                {"replace_pfkit1", tmp.ContainsKey(119) ? tmp[119] : string.Empty},
                {"replace_pfkit2", tmp.ContainsKey(120) ? tmp[120] : string.Empty},
                {"replace_pfkit3", tmp.ContainsKey(121) ? tmp[121] : string.Empty},
                {"replace_pfkit4", tmp.ContainsKey(132) ? tmp[132] : string.Empty},
                {"replace_pfkit5", tmp.ContainsKey(144) ? tmp[144] : string.Empty},
                {"replace_pfkitmp", tmp.ContainsKey(134) ? tmp[134] : string.Empty}
            };
        }

        /// <summary>
        /// Maps next-care indexes to remain_* keys under the same rule: every key is emitted, and a
        /// missing index gives an empty string. Most indexes match those in ReplaceCount2Log, so a
        /// part's replace and remain values share an index.
        /// </summary>
        private static Dictionary<string, string> Remaining2Log(Dictionary<int, string> tmp)
        {
            return new Dictionary<string, string>
            {
                {"remain_drum", tmp.ContainsKey(65) ? tmp[65] : string.Empty},
                {"remain_drumunit", tmp.ContainsKey(130) ? tmp[130] : string.Empty},
                {"remain_drumunit_cyan", tmp.ContainsKey(164) ? tmp[164] : string.Empty},
                {"remain_drumunit_magenta", tmp.ContainsKey(165) ? tmp[165] : string.Empty},
                {"remain_drumunit_yellow", tmp.ContainsKey(166) ? tmp[166] : string.Empty},
                {"remain_drumunit_black", tmp.ContainsKey(167) ? tmp[167] : string.Empty},
                {"remain_wastetonerbox", tmp.ContainsKey(135) ? tmp[135] : string.Empty},
                {"remain_beltunit", tmp.ContainsKey(136) ? tmp[136] : string.Empty},
                {"remain_Laserunit", tmp.ContainsKey(137) ? tmp[137] : string.Empty},
                {"remain_pickup_roller", tmp.ContainsKey(193) ? tmp[193] : string.Empty},
                {"remain_separation_pad", tmp.ContainsKey(194) ? tmp[194] : string.Empty},
                {"remain_reverse_roller", tmp.ContainsKey(195) ? tmp[195] : string.Empty},
                {"remain_fuserunit", tmp.ContainsKey(115) ? tmp[115] : string.Empty},
                {"remain_pfkit1", tmp.ContainsKey(119) ? tmp[119] : string.Empty},
                {"remain_pfkit2", tmp.ContainsKey(120) ? tmp[120] : string.Empty},
                {"remain_pfkit3", tmp.ContainsKey(121) ? tmp[121] : string.Empty},
                {"remain_pfkit4", tmp.ContainsKey(132) ? tmp[132] : string.Empty},
                {"remain_pfkit5", tmp.ContainsKey(144) ? tmp[144] : string.Empty},
                {"remain_pfkitmp", tmp.ContainsKey(134) ? tmp[134] : string.Empty}
            };
        }

        /// <summary>
        /// Drum counts are copied as text. Toner remainders are parsed as decimal hundredths and
        /// scaled by 0.01, so "4550" becomes 45.5 before formatting. A missing index, or text that
        /// does not parse under the current culture, gives an empty string.
        /// </summary>
        private static Dictionary<string, string> InfoMaintenance2Log(Dictionary<int, string> tmp)
        {
            // A single out variable is shared by the four toner parses; each parse overwrites it
            // before its value is used.
            decimal hundredths;
            return new Dictionary<string, string>
            {
                {"drum_count", tmp.ContainsKey(17) ? tmp[17] : string.Empty},
                {"drum_count_bk", tmp.ContainsKey(126) ? tmp[126] : string.Empty},
                {"drum_count_c", tmp.ContainsKey(115) ? tmp[115] : string.Empty},
                {"drum_count_m", tmp.ContainsKey(116) ? tmp[116] : string.Empty},
                {"drum_count_y", tmp.ContainsKey(117) ? tmp[117] : string.Empty},
                {"remain_toner_black", tmp.ContainsKey(111) ? decimal.TryParse(tmp[111], out hundredths) ? (hundredths*0.01M).ToString("G0") : string.Empty : string.Empty},
                {"remain_toner_cyan", tmp.ContainsKey(112) ? decimal.TryParse(tmp[112], out hundredths) ? (hundredths*0.01M).ToString("G0") : string.Empty : string.Empty},
                {"remain_toner_magenta", tmp.ContainsKey(113) ? decimal.TryParse(tmp[113], out hundredths) ? (hundredths*0.01M).ToString("G0") : string.Empty : string.Empty},
                {"remain_toner_Yellow", tmp.ContainsKey(114) ? decimal.TryParse(tmp[114], out hundredths) ? (hundredths*0.01M).ToString("G0") : string.Empty : string.Empty}
            };
        }

        /// <summary>
        /// Maps counter indexes to page, image, length and cut counts, with an empty string for
        /// each missing index.
        /// </summary>
        private static Dictionary<string, string> InfoCounter2Log(Dictionary<int, string> tmp, bool isUsb)
        {
            var ret = new Dictionary<string, string>();
            // page_count is written only on the USB path. On the SNMP path it is left out so that
            // the value from the PageCount MIB survives the merge.
            if (isUsb) ret["page_count"] = tmp.ContainsKey(0) ? tmp[0] : string.Empty;
            ret["mono_page_count"] = tmp.ContainsKey(1) ? tmp[1] : string.Empty;
            ret["color_page_count"] = tmp.ContainsKey(2) ? tmp[2] : string.Empty;
            ret["total_duplex_print_count"] = tmp.ContainsKey(6) ? tmp[6] : string.Empty;
            ret["imagecount_black"] = tmp.ContainsKey(18) ? tmp[18] : string.Empty;
            ret["imagecount_cyan"] = tmp.ContainsKey(19) ? tmp[19] : string.Empty;
            ret["imagecount_magenta"] = tmp.ContainsKey(20) ? tmp[20] : string.Empty;
            ret["imagecount_yellow"] = tmp.ContainsKey(21) ? tmp[21] : string.Empty;
            ret["imagecount_total"] = tmp.ContainsKey(22) ? tmp[22] : string.Empty;
            ret["imagecount_ofthisdrum"] = tmp.ContainsKey(33) ? tmp[33] : string.Empty;
            ret["PrintLength"] = tmp.ContainsKey(96) ? tmp[96] : string.Empty;
            ret["cutcount"] = tmp.ContainsKey(208) ? tmp[208] : string.Empty;
            ret["Halfcutcount"] = tmp.ContainsKey(209) ? tmp[209] : string.Empty;
            ret["full_cutcount"] = tmp.ContainsKey(210) ? tmp[210] : string.Empty;
            return ret;
        }

        private static Dictionary<string, string> Coverage2Log(Dictionary<int, string> tmp)
        {
            return new Dictionary<string, string>()
            {
                {"coverage_black", tmp.ContainsKey(0) ? tmp[0] : string.Empty},
                {"coverage_cyan", tmp.ContainsKey(1) ? tmp[1] : string.Empty},
                {"coverage_magenta", tmp.ContainsKey(2) ? tmp[2] : string.Empty},
                {"coverage_yellow", tmp.ContainsKey(3) ? tmp[3] : string.Empty},
            };
        }

        /// <summary>
        /// Decodes the per-item PJL replies into log keys. A reply with no value is judged by its
        /// result code alone, and a failure stops the loop and returns that reply as the second
        /// item for the caller to log. Replies with a value are routed first by log id, then by
        /// command type, and a reply matching no branch adds nothing. On success the second item is
        /// null.
        /// </summary>
        private static Tuple<MachineLogScenarioStatus, PjlValue, Dictionary<string, string>> AnalysisPjls(List<PjlValue> value)
        {
            var ret = new Dictionary<string, string>();
            foreach (var pjl in value)
            {
                if (string.IsNullOrEmpty(pjl.Value))
                {
                    // An empty value with a timeout code ends the decoding as Timeout.
                    if (pjl.Result == Brlm03aCaller.ErrTimeout)
                        return new Tuple<MachineLogScenarioStatus, PjlValue, Dictionary<string, string>>(MachineLogScenarioStatus.Timeout,
                            pjl, new Dictionary<string, string>());
                    // The same three port errors as the overall check end it as ConnectionError.
                    if (pjl.Result == Brlm03aCaller.ErrBrGetLmPort || pjl.Result == Brlm03aCaller.ErrBrOpenLmPrinter ||
                        pjl.Result == Brlm03aCaller.ErrBrReadPort)
                        return new Tuple<MachineLogScenarioStatus, PjlValue, Dictionary<string, string>>(MachineLogScenarioStatus.ConnectionError,
                            pjl, new Dictionary<string, string>());
                    // An empty value with a success code carries no data; it is skipped and does
                    // not count as an error.
                    if (pjl.Result == Brlm03aCaller.Success) continue;
                    return new Tuple<MachineLogScenarioStatus, PjlValue, Dictionary<string, string>>(MachineLogScenarioStatus.InternalErrorUnknonw,
                            pjl, new Dictionary<string, string>());
                }
                // The reply's command and option identify its PJL id, which must be a key of
                // Pjlid2Logid for the lookups below.
                var pjlid = PjlUtil.GetPjlId(pjl.Command, pjl.Option);
                var util = new PjlUtil();
                // A page-count reply expands into several keys named by AnalysisPages.
                if (MachineLogData.Pjlid2Logid[pjlid] == "print_page_count")
                {
                    var anaret = util.AnalysisPages(pjl.Value);
                    foreach (var p in anaret)
                    {
                        ret[p.Key] = p.Value;
                    }
                    continue;
                }

                // Each history entry can give a page, a string or both; entry key k becomes
                // errorhistory_page{k} and errorhistory{k}.
                if (MachineLogData.Pjlid2Logid[pjlid] == "errorhistory")
                {
                    var anaret = util.AnalysisErrors(pjl.Value, pjl.HexString);
                    foreach (var p in anaret)
                    {
                        if (p.Value.ContainsKey("page")) ret[MachineLogData.Pjlid2Logid[pjlid] + "_page" + p.Key] = p.Value["page"];
                        if (p.Value.ContainsKey("string")) ret[MachineLogData.Pjlid2Logid[pjlid] + p.Key] = p.Value["string"];
                    }
                    continue;
                }

                // Status strings are stored as status_string{k} for each key k that AnalysisStatus
                // returns.
                if (MachineLogData.Pjlid2Logid[pjlid] == "status_string")
                {
                    var anaret = util.AnalysisStatus(pjl.Value);
                    foreach (var p in anaret)
                    {
                        ret[MachineLogData.Pjlid2Logid[pjlid] + p.Key] = p.Value;
                    }
                    continue;
                }

                // The plain status reply fills status_string1 only when no earlier reply has set
                // it.
                if (MachineLogData.Pjlid2Logid[pjlid] == "status")
                {
                    if (!ret.ContainsKey("status_string1")) ret["status_string1"] = PjlUtil.AnalysisInfo(pjl.Value);
                    continue;
                }

                // For these four log ids a value is written only while the key is absent or empty.
                // Once an earlier reply has stored a non-empty value, later replies are ignored,
                // so the first non-empty answer is kept.
                if (MachineLogData.Pjlid2Logid[pjlid] == "replace_toner_black")
                {
                    if (!ret.ContainsKey("replace_toner_black") || ret["replace_toner_black"] == string.Empty)
                        ret[MachineLogData.Pjlid2Logid[pjlid]] = PjlUtil.AnalysisDinquire(pjl.Value);
                    continue;
                }

                if (MachineLogData.Pjlid2Logid[pjlid] == "replace_wastetonerbox")
                {
                    if (!ret.ContainsKey("replace_wastetonerbox") || ret["replace_wastetonerbox"] == string.Empty)
                        ret[MachineLogData.Pjlid2Logid[pjlid]] = PjlUtil.AnalysisDinquire(pjl.Value);
                    continue;
                }

                if (MachineLogData.Pjlid2Logid[pjlid] == "remain_toner_black")
                {
                    if (!ret.ContainsKey("remain_toner_black") || ret["remain_toner_black"] == string.Empty)
                        ret[MachineLogData.Pjlid2Logid[pjlid]] = PjlUtil.AnalysisDinquire(pjl.Value);
                    continue;
                }

                if (MachineLogData.Pjlid2Logid[pjlid] == "coverage_black")
                {
                    if (!ret.ContainsKey("coverage_black") || ret["coverage_black"] == string.Empty)
                        ret[MachineLogData.Pjlid2Logid[pjlid]] = PjlUtil.AnalysisDinquire(pjl.Value);
                    continue;
                }

                // Drum counts use the counter-style parser rather than the DINQUIRE one, so they
                // are matched before the generic command-type branches.
                if (MachineLogData.Pjlid2Logid[pjlid] == "drum_count_bk" ||
                    MachineLogData.Pjlid2Logid[pjlid] == "drum_count_c" ||
                    MachineLogData.Pjlid2Logid[pjlid] == "drum_count_m" ||
                    MachineLogData.Pjlid2Logid[pjlid] == "drum_count_y" ||
                    MachineLogData.Pjlid2Logid[pjlid] == "drum_count")
                {
                    ret[MachineLogData.Pjlid2Logid[pjlid]] = PjlUtil.AnalysisInfoLikeCountervalue(pjl.Value);
                    continue;
                }

                // Remaining ids get a parser chosen by command type, with DINQUIRE tested before
                // INFO and RVERSION.
                if (PjlUtil.GetPjlCommandType(pjlid) == "DINQUIRE")
                {
                    ret[MachineLogData.Pjlid2Logid[pjlid]] = PjlUtil.AnalysisDinquire(pjl.Value);
                    continue;
                }
         
                // INFO and RVERSION replies share the INFO parser; a reply with any other command
                // type is left out of the result.
                if (PjlUtil.GetPjlCommandType(pjlid) == "INFO" || PjlUtil.GetPjlCommandType(pjlid) == "RVERSION")
                {
                    ret[MachineLogData.Pjlid2Logid[pjlid]] = PjlUtil.AnalysisInfo(pjl.Value);
                    continue;
                }
            }
            // Reached only when no reply failed; the second item is null because there is no
            // failing reply to report.
            return new Tuple<MachineLogScenarioStatus, PjlValue, Dictionary<string, string>>(MachineLogScenarioStatus.Success, null, ret);
        }
    }
}
