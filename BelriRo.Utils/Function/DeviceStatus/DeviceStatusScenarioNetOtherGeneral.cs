/*
 * Reads a printer's supply levels and general details over SNMP and returns them as a string
 * dictionary wrapped in a DeviceStatusScenarioResult. ScenarioNetOtherGeneral walks the marker
 * supplies and colorant tables and turns each supported supply row into a percentage and a colour.
 * It writes these into a dictionary whose known keys start as null. It then passes that dictionary
 * and the same SnmpWrapper to GetDeviceInfo, which reads single OIDs one by one and can reject the
 * device when the model name or serial differs. Any failure returns a result that carries only a
 * status and drops the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BelriRo.Utils.CommonLib.Mib;
using BelriRo.Utils.CommonLib.SNMP;
using BelriRo.Utils.APPLib.ApplicationLog;
using Library.Network.Snmp;
using BelriRo.Data.OtherDeviceDefinitionData;

namespace BelriRo.Utils.Function.DeviceStatus
{
    /// <summary>
    /// Device Status Scenario &lt; OtherModel &gt;
    /// </summary>
    public class DeviceStatusScenarioNetOtherGeneral
    {
        #region sensible data

        /// <summary>
        /// Lower-case prefixes that SetPrtMarkerColorantValue tests against the lower-cased
        /// colorant text. A value matches when it starts with one of them, so "Cyan Toner" maps to
        /// Cyan.
        /// </summary>
        private const string Cyan = "cyan";
        private const string Magenta = "magenta";
        private const string Yellow = "yellow";
        private const string Black = "black";

        #endregion

        /// <summary>
        /// Device status scenario of net printer.
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="modelname"></param>
        /// <param name="serial"></param>
        /// <param name="rfc"></param>
        /// <param name="timeout"></param>
        /// <param name="cfg"></param>
        /// <param name="definitionData"></param>
        /// <returns></returns>
        public static async Task<DeviceStatusScenarioResult> ScenarioNetOtherGeneral(string ip, string modelname, string serial, CharsetRfc3808 rfc, int timeout, SnmpConfig cfg, OtherDeviceDefinitionData definitionData)
        {
            // These are the only two tables walked. Every later lookup of type, description, unit,
            // capacity, level, colorant index and colorant value searches these walk results, so a
            // column outside these entries is never found.
            var walkKeys = new[]{
                MibUtil.MibId.PrtMarkerSuppliesEntry,        
                MibUtil.MibId.PrtMarkerColorantEntry         
            }.Select(MibUtil.ConvertMibId2Oid);

            // Keys are preset to null so callers get every listed key even when the printer does
            // not report that supply. SetDeviceStatusToDic and SetDeviceInfoToDic overwrite them
            // and also add keys not listed here, such as sys_name and page_count. The appstatus
            // keys are not written anywhere in this class.
            var deviceStatus = new Dictionary<string, string>
            {
                {"tmp_ipaddress", ip}, // ip address
                
                // inktoner
                {"inktoner_bk_remain", null},
                {"inktoner_c_remain", null},
                {"inktoner_m_remain", null},
                {"inktoner_y_remain", null},
                {"drum_remain", null},
                {"wastebox_remain", null},
                {"fuser_remain", null},
                {"developer_remain", null},

                //Consumables trouble Status information
                {"inktoner_bk_devicestatus", null},
                {"inktoner_c_devicestatus", null},
                {"inktoner_m_devicestatus", null},
                {"inktoner_y_devicestatus", null},
                {"drum_devicestatus", null},
                {"wastebox_devicestatus", null},
                {"fuser_devicestatus", null},
                {"developer_devicestatus", null},

                //Device Status information
                {"consumable_warning_user_repairable_appstatus", null},
                {"consumable_error_user_repairable_appstatus", null},
                {"consumable_warning_requrires_service_engineer_appstatus", null},
                {"consumable_error_requrires_service_engineer_appstatus", null},
                {"cover_open_appstatus", null},
                {"paper_jams_appstatus", null},
                {"memory_errors_appstatus", null},
                {"paper_input_erros_appstatus", null},
                {"paper_output_erros_appstatus", null},
                {"installation_errors_appstatus", null},
                {"hardware_mechanical_errors_appstatus", null},
                {"miscellaneous_errors_appstatus", null},
            };

            // The timeout parameter is in seconds and is converted to milliseconds here. The same
            // wrapper is reused by GetDeviceInfo for every single-OID read.
            var snmpWrapper = new SnmpWrapper(cfg, timeout * 1000, 1);
            var mibvals = new List<MibValue>();
            //Get mib information by using Snmp walk.
            foreach (var val in walkKeys)
            {
                // A walk that reports -1 in Item1 is skipped, so a failing table does not stop the
                // other table from being used.
                var stat = await snmpWrapper.GetTreeData(ip, val, 3);
                if (stat.Item1 == -1) continue;
                mibvals.AddRange(stat.Item2);
            }

            // The device counts as unreachable only when neither walk returned any value. A
            // partial result carries on.
            if (mibvals.Count == 0)
            {
                return new DeviceStatusScenarioResult(DeviceStatusScenarioStatus.ConnectionError);
            }

            //prtMarkerSuppliesType
            var typeMibs = mibvals.Where(x => x.Oid.IndexOf(MibUtil.ConvertMibId2Oid(MibUtil.MibId.PrtMarkerSuppliesType), StringComparison.Ordinal) == 0);

            var parts = new List<DeviceStatusPrinterMibAnalysisData>();
            foreach (var mib in typeMibs)
            {
                int typeVal;
                // Type values that are not integers are skipped rather than failing the scenario.
                if (!int.TryParse(mib.Value, out typeVal)) continue;

                // Unsupported types are dropped before any other column is looked up.
                if (!CheckSupportPrtMarkerSuppliesType(typeVal)) continue;

                var data = new DeviceStatusPrinterMibAnalysisData { Type = typeVal };

                // The row index is whatever follows the type column's OID. For example, if the
                // column OID is "X" and the row OID is "X.1.2", the index is ".1.2". That suffix
                // is appended to the other columns' OIDs to find the same row.
                var indexSetOid = MibUtil.ConvertMibId2Oid(MibUtil.MibId.PrtMarkerSuppliesType);
                var indexSetOidLen = indexSetOid.Length;
                var mibLen = mib.Oid.Length;

                // Guards the Substring below against a returned OID that is no longer than the
                // column OID itself.
                if (mibLen <= indexSetOidLen) continue;

                var index = mib.Oid.Substring(indexSetOidLen, mibLen - indexSetOidLen);

                // The prefix filter narrows the candidates, but only the exact OID match below
                // decides which value is used.
                var descMib = mibvals.Where(x => x.Oid.IndexOf(MibUtil.ConvertMibId2Oid(MibUtil.MibId.PrtMarkerSuppliesDescription), StringComparison.Ordinal) == 0)
                    .FirstOrDefault(x => x.Oid == MibUtil.ConvertMibId2Oid(MibUtil.MibId.PrtMarkerSuppliesDescription) + index);
                var unitMib = mibvals.Where(x => x.Oid.IndexOf(MibUtil.ConvertMibId2Oid(MibUtil.MibId.PrtMarkerSuppliesSupplyUnit), StringComparison.Ordinal) == 0)
                    .FirstOrDefault(x => x.Oid == MibUtil.ConvertMibId2Oid(MibUtil.MibId.PrtMarkerSuppliesSupplyUnit) + index);
                var capacityMib = mibvals.Where(x => x.Oid.IndexOf(MibUtil.ConvertMibId2Oid(MibUtil.MibId.PrtMarkerSuppliesMaxCapacity), StringComparison.Ordinal) == 0)
                    .FirstOrDefault(x => x.Oid == MibUtil.ConvertMibId2Oid(MibUtil.MibId.PrtMarkerSuppliesMaxCapacity) + index);
                var valueMib = mibvals.Where(x => x.Oid.IndexOf(MibUtil.ConvertMibId2Oid(MibUtil.MibId.PrtMarkerSuppliesLevel), StringComparison.Ordinal) == 0)
                    .FirstOrDefault(x => x.Oid == MibUtil.ConvertMibId2Oid(MibUtil.MibId.PrtMarkerSuppliesLevel) + index);

                // A row that lacks any one of description, unit, capacity or level is dropped, and
                // its dictionary keys stay null.
                if (descMib == null || unitMib == null || capacityMib == null || valueMib == null) continue;

                data.Desc = descMib.Value;
                data.Value = SetPrtMarkerSuppliesLevelValue(unitMib, valueMib, capacityMib);
                
                // SetPrtMarkerSuppliesLevelValue returns -1 for an unsupported unit, for
                // unparsable numbers and for special level codes. Such rows are dropped, so a
                // supply reporting an unknown level leaves its keys null.
                if (data.Value == -1) continue;

                if (data.Type == PrtMarkerSuppliesTypeTc.Toner ||
                    data.Type == PrtMarkerSuppliesTypeTc.TonerCartridge ||
                    data.Type == PrtMarkerSuppliesTypeTc.Ink ||
                    data.Type == PrtMarkerSuppliesTypeTc.InkCartridge)
                {
                    // The colorant row is the supply's prtMarkerSuppliesColorantIndex (column 3) under
                    // the same device index, not the supply's own row.
                    var colorantIndex = mibvals.FirstOrDefault(x => x.Oid == MibUtil.ConvertMibId2Oid(MibUtil.MibId.PrtMarkerSuppliesEntry) + ".3" + index);
                    // When the colorant index exists, the last component of the supply index is
                    // replaced by it. For example, index ".1.2" with colorant index "4" becomes
                    // ".1.4". When it is missing, the supply's own index is used.
                    data.Color = SetPrtMarkerColorantValue(mibvals, colorantIndex == null ? index : index.Substring(0, index.LastIndexOf('.') + 1) + colorantIndex.Value);
                }
                else
                {
                    // Supplies other than toner and ink are keyed by type alone in
                    // SetDeviceStatusToDic, so their colour is never examined.
                    data.Color = PrtMarkerColorantValue.Unknown;
                }

                // Rows stay in walk order. If two rows map to the same dictionary key, the later
                // one overwrites the earlier.
                parts.Add(data);
            }

            // Items acquired with the device are edited in a dictionary format.
            parts.ForEach(x => SetDeviceStatusToDic(deviceStatus, x));

            //Other Items
            var otherStat = await GetDeviceInfo(deviceStatus, ip, modelname, serial, rfc, snmpWrapper, definitionData);
            // On any failure, the supply values already parsed are discarded along with the
            // dictionary.
            if (otherStat != DeviceStatusScenarioStatus.Success) return new DeviceStatusScenarioResult(otherStat);

            return new DeviceStatusScenarioResult(deviceStatus);
        }

        /// <summary>
        /// Get remain supply value.
        /// </summary>
        /// <param name="prtMarkerSuppliesSupplyUnit"></param>
        /// <param name="prtMarkerSuppliesLevel"></param>
        /// <param name="prtMarkerSuppliesMaxCapacity"></param>
        /// <returns></returns>
        private static int SetPrtMarkerSuppliesLevelValue(MibValue prtMarkerSuppliesSupplyUnit, MibValue prtMarkerSuppliesLevel, MibValue prtMarkerSuppliesMaxCapacity)
        {
            // -1 means "not convertible" and is the result for every path that does not produce a
            // level.
            var value = -1;

            int unitVal;
            if (!int.TryParse(prtMarkerSuppliesSupplyUnit.Value, out unitVal)) return value;

            switch (unitVal)
            {
                // A percent unit takes the level as it stands. The three special codes -1, -2 and
                // -3 all become -1.
                case PrtMarkerSuppliesSupplyUnitTc.Percent:
                    if (!int.TryParse(prtMarkerSuppliesLevel.Value, out value))
                    {
                        value = -1;
                    }
                    //the value to percent convert is not supported
                    if (value == PrtMarkerSuppliesSpecificallyValue.Other || 
                        value == PrtMarkerSuppliesSpecificallyValue.Some || 
                        value == PrtMarkerSuppliesSpecificallyValue.Unknown)
                    {
                        value = -1;
                    }
                    break;
                // Absolute units are converted to a percentage with integer division. For example,
                // level 350 and capacity 1000 give 350*100/1000 = 35. A level above capacity gives
                // more than 100.
                case PrtMarkerSuppliesSupplyUnitTc.Micrometers:
                case PrtMarkerSuppliesSupplyUnitTc.Impressions:
                case PrtMarkerSuppliesSupplyUnitTc.TenthsOfMilliliters: 
                    int capacityVal;
                    int levelRemainVal;
                    // If either capacity or level fails to parse, value keeps its initial -1.
                    if (int.TryParse(prtMarkerSuppliesMaxCapacity.Value, out capacityVal) && 
                        int.TryParse(prtMarkerSuppliesLevel.Value, out levelRemainVal))
                    {
                        // Negative levels, which are the special codes, and a capacity of zero or
                        // less give -1. The capacity check also keeps the division from dividing
                        // by zero.
                        if (levelRemainVal  > -1 && capacityVal > 0)
                        {
                            value = levelRemainVal * 100 / capacityVal;
                        }
                        else
                        {
                            value = -1;
                        }
                    }
                    break;
                // Any other unit code gives -1, so the row is dropped by the caller.
                default:
                    return value;
            }

            return value;
        }

        /// <summary>
        /// Get prtMarkerColorantValue value.
        /// </summary>
        /// <param name="mibvals"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private static PrtMarkerColorantValue SetPrtMarkerColorantValue(IEnumerable<MibValue> mibvals, string index)
        {
            // The result is Unknown when no colorant value exists at the index. It is Other when
            // the text starts with none of the four colours, for example "red".
            // SetDeviceStatusToDic writes nothing for either.
            var result = PrtMarkerColorantValue.Other;

            var prtMarkerColorantValueMib = mibvals.Where(x => x.Oid.IndexOf(MibUtil.ConvertMibId2Oid(MibUtil.MibId.PrtMarkerColorantValue), StringComparison.Ordinal) == 0)
                .FirstOrDefault(x => x.Oid == MibUtil.ConvertMibId2Oid(MibUtil.MibId.PrtMarkerColorantValue) + index);
            if (prtMarkerColorantValueMib == null) return PrtMarkerColorantValue.Unknown;

            // Checks run in order cyan, magenta, yellow, black, and the first prefix match wins.
            // Matching is on the start of the text, not anywhere inside it.
            if (prtMarkerColorantValueMib.Value.ToLower().IndexOf(Cyan, StringComparison.Ordinal) == 0)
            {
                result = PrtMarkerColorantValue.Cyan;
            }
            else if (prtMarkerColorantValueMib.Value.ToLower().IndexOf(Magenta, StringComparison.Ordinal) == 0)
            {
                result = PrtMarkerColorantValue.Magenta;
            }
            else if (prtMarkerColorantValueMib.Value.ToLower().IndexOf(Yellow, StringComparison.Ordinal) == 0)
            {
                result = PrtMarkerColorantValue.Yellow;
            }
            else if (prtMarkerColorantValueMib.Value.ToLower().IndexOf(Black, StringComparison.Ordinal) == 0)
            {
                result = PrtMarkerColorantValue.Black;
            }

            return result;
        }

        /// <summary>
        /// Set parsed Device Status to dictionary.
        /// </summary>
        /// <param name="deviceStatus"></param>
        /// <param name="data"></param>
        private static void SetDeviceStatusToDic(IDictionary<string, string> deviceStatus, DeviceStatusPrinterMibAnalysisData data)
        {
            // Each handled type stores the percentage as a string and sets its devicestatus key to
            // "stable". Types or colours without a case leave their keys unchanged.
            switch (data.Type)
            {
                case PrtMarkerSuppliesTypeTc.WasteToner:
                case PrtMarkerSuppliesTypeTc.WasteInk:
                    deviceStatus["wastebox_remain"] = data.Value.ToString();
                    deviceStatus["wastebox_devicestatus"] = "stable";
                    break;
                case PrtMarkerSuppliesTypeTc.Developer:
                    deviceStatus["developer_remain"] = data.Value.ToString();
                    deviceStatus["developer_devicestatus"] = "stable";
                    break;
                case PrtMarkerSuppliesTypeTc.Fuser:
                    deviceStatus["fuser_remain"] = data.Value.ToString();
                    deviceStatus["fuser_devicestatus"] = "stable";
                    break;
                case PrtMarkerSuppliesTypeTc.Opc:
                    deviceStatus["drum_remain"] = data.Value.ToString();
                    deviceStatus["drum_devicestatus"] = "stable";
                    break;
                case PrtMarkerSuppliesTypeTc.Ink:
                case PrtMarkerSuppliesTypeTc.Toner:
                case PrtMarkerSuppliesTypeTc.InkCartridge:
                case PrtMarkerSuppliesTypeTc.TonerCartridge:
                    // Colours Other, Unknown, White, Red, Green and Blue have no case here, so
                    // such toner or ink rows are parsed but not stored.
                    switch (data.Color)
                    {
                        case PrtMarkerColorantValue.Cyan:
                            deviceStatus["inktoner_c_remain"] = data.Value.ToString();
                            deviceStatus["inktoner_c_devicestatus"] = "stable";
                            break;
                        case PrtMarkerColorantValue.Black:
                            deviceStatus["inktoner_bk_remain"] = data.Value.ToString();
                            deviceStatus["inktoner_bk_devicestatus"] = "stable";
                            break;
                        case PrtMarkerColorantValue.Magenta:
                            deviceStatus["inktoner_m_remain"] = data.Value.ToString();
                            deviceStatus["inktoner_m_devicestatus"] = "stable";
                            break;
                        case PrtMarkerColorantValue.Yellow:
                            deviceStatus["inktoner_y_remain"] = data.Value.ToString();
                            deviceStatus["inktoner_y_devicestatus"] = "stable";
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Get device information.
        /// </summary>
        /// <param name="deviceStatus"></param>
        /// <param name="ip"></param>
        /// <param name="modelname"></param>
        /// <param name="serial"></param>
        /// <param name="rfc"></param>
        /// <param name="snmpWrapper"></param>
        /// <param name="definitionData"></param>
        /// <returns></returns>
        private static async Task<DeviceStatusScenarioStatus> GetDeviceInfo(IDictionary<string, string> deviceStatus, string ip, string modelname, string serial, CharsetRfc3808 rfc, SnmpWrapper snmpWrapper,OtherDeviceDefinitionData definitionData)
        {
            // OIDs are read in this order, and the loop stops at the first error or mismatch, so
            // later OIDs are then not read. The model check at HrDeviceDescr comes after
            // StatusStrings and SysName have already been stored, but the caller discards the
            // dictionary on failure.
            var mibKeys = new[]
                              {
                                  MibUtil.MibId.StatusStrings,
                                  MibUtil.MibId.SysName,
                                  MibUtil.MibId.HrDeviceDescr,
                                  MibUtil.MibId.SysLocation,
                                  MibUtil.MibId.SysContact,
                                  MibUtil.MibId.PrtGeneralSerialNumber, // Definition serial number
                                  MibUtil.MibId.PageCount,
                              }.Select(MibUtil.ConvertMibId2Oid);

            foreach (var oid in mibKeys)
            {
                var mibval = await snmpWrapper.GetData(ip, oid, 3);
                // Success stores the value. ConnectionError ends with Timeout. The four "not
                // present" codes skip the OID and leave its key absent or null. Every other code
                // ends with InternalErrorMibStatus.
                switch (mibval.Item2.Error)
                {
                    case MibConnectResult.Success:
                        if (!await SetDeviceInfoToDic(deviceStatus, mibval.Item2, ip, modelname, serial, rfc, snmpWrapper, definitionData))
                        {
                            // SetDeviceInfoToDic returns false only for a model name or serial
                            // mismatch.
                            return DeviceStatusScenarioStatus.InternalErrorUnknonw;
                        }
                        break;
                    case MibConnectResult.ConnectionError:
                        ApplicationLogger.Error(LogCategory.DeviceStatus, "Timeout error with ip:{0}, oid{1}.", ip, oid);
                        return DeviceStatusScenarioStatus.Timeout;
                    case MibConnectResult.NoSuchName:
                    case MibConnectResult.NoSuchObject:
                    case MibConnectResult.NoSuchInstance:
                    case MibConnectResult.EndofMibView:
                        break;
                    case MibConnectResult.Initialize:
                    case MibConnectResult.TooBig:
                    default:
                        ApplicationLogger.Error(LogCategory.DeviceStatus, "Connetion error with ip:{0}, oid{1} ({2}).", ip, oid, mibval.Item2.Error.ToString("G"));
                        return DeviceStatusScenarioStatus.InternalErrorMibStatus;
                }
            }

            return DeviceStatusScenarioStatus.Success;
        }

        /// <summary>
        /// Set device Status to dictionary.
        /// </summary>
        /// <param name="deviceStatus"></param>
        /// <param name="mibval"></param>
        /// <param name="ip"></param>
        /// <param name="modelname"></param>
        /// <param name="serial"></param>
        /// <param name="rfc"></param>
        /// <param name="snmpWrapper"></param>
        /// <param name="definitionData"></param>
        /// <returns></returns>
        private static async Task<bool> SetDeviceInfoToDic(IDictionary<string, string> deviceStatus, MibValue mibval, string ip, string modelname, string serial, CharsetRfc3808 rfc, SnmpWrapper snmpWrapper, OtherDeviceDefinitionData definitionData)
        {
            // Dispatch is by the OID the agent returned, mapped back to a MibId. Ids without a
            // case change nothing and still count as success.
            switch (MibUtil.Oid2Id(mibval.Oid))
            {
                case MibUtil.MibId.StatusStrings:
                    deviceStatus["tmp_status_string"] = mibval.Value;
                    break;
                case MibUtil.MibId.SysName:
                    deviceStatus["sys_name"] = mibval.Value;
                    break;
                case MibUtil.MibId.HrDeviceDescr: //modelname
                    // The comparison is exact and case-sensitive against the model name passed in,
                    // and the value itself is not stored.
                    if (mibval.Value != modelname)
                    {
                        //non permission error
                        ApplicationLogger.Error(LogCategory.DeviceStatus, "Internal error with ip:{0},  modelname does not match.in:{1},get:{2}", ip, modelname, mibval.Value);
                        return false;
                    }
                    break;
                case MibUtil.MibId.SysLocation: //trying conv localization
                    // Location and contact are decoded from both the text value and its hex form
                    // using the supplied charset, rather than being stored raw.
                    deviceStatus["sys_location"] = MibUtil.ConvLocalizationCharsetString(mibval.Value, mibval.HexString, rfc);
                    break;
                case MibUtil.MibId.SysContact: //trying conv localization
                    deviceStatus["sys_contact"] = MibUtil.ConvLocalizationCharsetString(mibval.Value, mibval.HexString, rfc);
                    break;
                case MibUtil.MibId.PrtGeneralSerialNumber:
                    // Definition serial number
                    if (mibval.Value != serial)
                    {
                        // When the standard serial differs, a second read from the definition's
                        // own serial OID gets a chance to match. That read happens only when the
                        // definition supplies a non-empty OID.
                        var info = string.IsNullOrEmpty(definitionData.SerialNumberOid) ? null : await snmpWrapper.GetData(ip, definitionData.SerialNumberOid, 3);
                        // No serial OID in the definition, a failed read and a different value all
                        // count as a mismatch.
                        if (info == null || info.Item1 != 0 || info.Item2.Value != serial)
                        {
                            //non permission error
                            ApplicationLogger.Error(LogCategory.DeviceStatus, "Internal error with ip:{0}. SerialNumber does not match,in:{1},get:{2}", ip, serial, mibval.Value);
                            return false;
                        }
                    }
                    break;
                case MibUtil.MibId.PageCount:
                    deviceStatus["page_count"] = mibval.Value;
                    break;
                // SerialNumber is not among the ids GetDeviceInfo reads, and this case ignores it
                // in any case.
                case MibUtil.MibId.SerialNumber:
                    break;

            }

            return true;
        }

        /// <summary>
        /// Check to support PrtMarkerSuppliesType
        /// </summary>
        /// <param name="typeVal"></param>
        /// <returns></returns>
        private static bool CheckSupportPrtMarkerSuppliesType(int typeVal)
        {
            // The accepted types must match the cases in SetDeviceStatusToDic. A type accepted
            // here without a case there is parsed but never written.
            switch (typeVal)
            {
                //Support
                case PrtMarkerSuppliesTypeTc.Toner:
                case PrtMarkerSuppliesTypeTc.WasteToner:
                case PrtMarkerSuppliesTypeTc.Ink:
                case PrtMarkerSuppliesTypeTc.InkCartridge:
                case PrtMarkerSuppliesTypeTc.WasteInk:
                case PrtMarkerSuppliesTypeTc.Opc:
                case PrtMarkerSuppliesTypeTc.Developer:
                case PrtMarkerSuppliesTypeTc.Fuser:
                case PrtMarkerSuppliesTypeTc.TonerCartridge:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// SetPrtMarkerColorantValue produces only Other, Unknown, Cyan, Magenta, Yellow and Black.
        /// The remaining members are never assigned in this class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "UnusedMember.Local")]
        private enum PrtMarkerColorantValue
        {
            Other = 0,
            Unknown = 1,
            White = 2,
            Red = 3,
            Green = 4,
            Blue = 5,
            Cyan = 6,
            Magenta = 7,
            Yellow = 8,
            Black = 9
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "NotAccessedField.Local")]
        private class DeviceStatusPrinterMibAnalysisData
        {
            public int Type;
            public string Desc;
            public PrtMarkerColorantValue Color;
            public int Value;
        }

        /// <summary>
        /// Integer codes compared against the parsed supplies type column.
        /// </summary>
        private static class PrtMarkerSuppliesTypeTc
        {
            public const int Toner = 3;
            public const int WasteToner = 4;
            public const int Ink = 5;
            public const int InkCartridge = 6;
            public const int WasteInk = 8;
            public const int Opc = 9;
            public const int Developer = 10;
            public const int Fuser = 15;
            public const int TonerCartridge = 21;
        }

        /// <summary>
        /// Unit codes that decide how SetPrtMarkerSuppliesLevelValue derives a percentage.
        /// </summary>
        private static class PrtMarkerSuppliesSupplyUnitTc
        {
            public const int Micrometers = 4;
            public const int Impressions = 7;
            public const int TenthsOfMilliliters = 15;
            public const int Percent = 19;
        }

        /// <summary>
        /// Special level values that are reported instead of a real level and are mapped to -1 in
        /// the percent case.
        /// </summary>
        private static class PrtMarkerSuppliesSpecificallyValue
        {
            public const int Other = -1;
            public const int Unknown = -2;
            public const int Some = -3;
        }
    }
}
