using Library.Network.Snmp;
using BelriRo.Utils.APPLib.Ini;
using BelriRo.Utils.APPLib.Message;
using BelriRo.Utils.CommonLib.Mib;
using BelriRo.Utils.CommonLib.PJL;
using BelriRo.Utils.CommonLib.PML;
using BelriRo.Utils.CommonLib.USB;
using BelriRo.Utils.Data.DeviceProxyMibData;
using BelriRo.Utils.Function.Proxy;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using BelriRo.Utils.APPLib.ApplicationLog;

namespace BelriRo.Utils.Function.Proxy
{
    /// <summary>
    /// Acquire oid from PJL and PML, and then conduct a conversion of Oid
    /// </summary>
    public class ProxyMibDataCollector
    {
        /// <summary>
        /// Pml index increment
        /// </summary>
        private class IndexOidParameter
        {
            /// <summary>
            /// Set index template
            /// </summary>
            public readonly List<OidData> TemplateOidDatas;

            /// <summary>
            /// Index request start
            /// </summary>
            public int IndexStart = 1;

            /// <summary>
            /// Index request end
            /// </summary>
            public int IndexEnd = 10;

            /// <summary>
            /// Set index template
            /// </summary>
            /// <param name="templateOidDatas">index oid template</param>
            public IndexOidParameter(List<OidData> templateOidDatas)
            {
                TemplateOidDatas = templateOidDatas;
            }
        }

        //Error history description OID
        private const string ErrorHistoryDescriptionOid = "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.51.2.1.2";

        #region DronMax(BelriRo.PJL)

        private const int MrPjlMaxIndex = 50;

        #endregion

        #region DronMax(PML)

        /// <summary>
        /// Initial number of indexes of OID containing index
        /// </summary>
        private const int PmlInitialMaxIndex = 10;

        /// <summary>
        /// Index increment number
        /// </summary>
        private const int IndexIncrementCount = 10;

        /// <summary>
        /// TimeOut
        /// </summary>
        private const int DefaultTimeOut = 30;
        #endregion

        /// <summary>
        /// You can export any information of a printer whose model name is known as OID
        /// </summary>
        /// <param name="proxyOidDataList">Target oid list</param>
        /// <param name="modelName">Printer model name</param>
        /// <param name="serial">Serial number</param>
        /// <param name="modelType">model type</param>
        /// <param name="brInfoMaintenanceHexString">Laser ink information (if ink, null)</param>
        /// <param name="proxyModelname">Models to be imitated</param>
        /// <returns>Oid Collection</returns>
        public static async Task<ProxyMibDataCollectorResult> Collect(List<ProxyOidData> proxyOidDataList, string modelName,
            string serial, ModelType modelType, string brInfoMaintenanceHexString, string proxyModelname)
        {
            // machineID is the model name followed by the serial, and it keys the USB wrapper. The
            // return value of MakeMachineId is not used.
            var machineID = modelName + serial;
            CommonUtil.MakeMachineId(serial, modelName);

            List<OidData> outputOidList = new List<OidData>();
            if (proxyOidDataList == null)
            {
                return new ProxyMibDataCollectorResult(ProxyMibDataCollectorStatus.InternalErrorUnknown, outputOidList);
            }

            var pjlHandler = new PjlUsbWrapper(machineID);

            //this process is only comping from snmpget, getnext and so on. 
            //no need to call closePrinterHandler
            if (!pjlHandler.IsOpenPrinterHandler())
            {
                return new ProxyMibDataCollectorResult(ProxyMibDataCollectorStatus.ConnectionError, null);
            }

            List<ProxyOidData> mrPjlRequestOids = proxyOidDataList.FindAll(x => x.Source == ProxyOidData.EnumSourceKind.Mrpjl);
            ProxyMibDataCollectorResult resMrPjl = await ProxyMibDataCollector.CollectBelriRoPjl(pjlHandler, mrPjlRequestOids, modelType);
            // When PJL succeeds fully or partly, its rows become the base output and the OIDs
            // PJL already covered are taken off the PJL request list, so PML does not ask again.
            if (resMrPjl.Status == ProxyMibDataCollectorStatus.Success
                || resMrPjl.Status == ProxyMibDataCollectorStatus.PartialSuccess)
            {
                outputOidList = resMrPjl.Response;
                mrPjlRequestOids.RemoveAll(x => outputOidList.Any(o => o.Oid == x.Oid || x.HasIndex && o.Oid.StartsWith(x.Oid + ".")));
            }

            ApplicationLogger.Inform(LogCategory.ProxyDataCollector, string.Format("{0}, {1}, MRPjl:{2}", modelName, serial, resMrPjl.Status));

            PjlUtil pjlUtil = new PjlUtil();
            List<ProxyOidData> resCheckListPml = proxyOidDataList.FindAll(x => x.Source == ProxyOidData.EnumSourceKind.Pml);
            // PML runs when PML items are configured, or when the device does not support PJL
            // belriro. In the second case every PJL item falls back to PML.
            if (resCheckListPml.Count > 0 || resMrPjl.Status == ProxyMibDataCollectorStatus.Unsupported)
            {
                ProxyMibDataCollectorResult proxyMibNonIndex = await MakeRequestForPmlAndDoRequest(outputOidList, mrPjlRequestOids, resCheckListPml, pjlHandler);
                outputOidList.AddRange(proxyMibNonIndex.Response);
                // When PJL is unsupported and PML also fails, the collection is reported as
                // Unsupported. Whatever rows were gathered are still returned.
                if (resMrPjl.Status == ProxyMibDataCollectorStatus.Unsupported 
                    && proxyMibNonIndex.Status == ProxyMibDataCollectorStatus.InternalErrorUnknown)
                {
                    if (!pjlUtil.WriteStatus(pjlHandler))
                    {
                        ApplicationLogger.Warning(LogCategory.ProxyDataCollector, string.Format("WriteStatus error:{0}", pjlHandler.PrinterHandler));
                    }

                    return new ProxyMibDataCollectorResult(ProxyMibDataCollectorStatus.Unsupported, outputOidList);
                }
            }

            // The printer status is written back whether or not PML ran. A failure here is only
            // logged and does not change the result.
            if (!pjlUtil.WriteStatus(pjlHandler))
            {
                ApplicationLogger.Warning(LogCategory.ProxyDataCollector, string.Format("WriteStatus error:{0}", pjlHandler.PrinterHandler));
            }

            List<OidData> outputOidListForDynamic = SetDynamicOid(proxyOidDataList, outputOidList, modelType, modelName, proxyModelname, brInfoMaintenanceHexString);
            List<OidData> fixOidlist = SetFixOidDataValues(proxyOidDataList);
            outputOidList.AddRange(outputOidListForDynamic);
            outputOidList.AddRange(fixOidlist);
            // Rows with no value of any kind are removed before SetEmptyValue runs, so the blank
            // placeholders it adds next are kept.
            outputOidList.RemoveAll(CheckRemoveOid);
            SetEmptyValue(outputOidList, proxyOidDataList);
            // The range filter runs last, so fixed, dynamic and placeholder rows are checked
            // against their configured size limits too.
            outputOidList = RemoveOutOfRangeOidData(outputOidList, proxyOidDataList);

            // If any row is left without a usable value, the result is PartialSuccess. Otherwise
            // it is Success.
            return FilterOidDataListByValidity(outputOidList, false).Any() ?
                new ProxyMibDataCollectorResult(ProxyMibDataCollectorStatus.PartialSuccess, outputOidList)
                : new ProxyMibDataCollectorResult(outputOidList);
        }

        /// <summary>
        /// Create a Pml getNext request and request the Pml
        /// </summary>
        /// <param name="acquiredOidList">Acquired Oid list</param>
        /// <param name="mrPjlRequestOidDataList">Candidate Oid for Pml getNext request (PJL request failed)</param>
        /// <param name="pmlRequestOidDataList">Candidate Oid for Pml getNext request (PJL request unsupported)</param>
        /// <param name="pjlHandler">usb Handler</param>
        /// <returns>Result Oid Collection for pml</returns>
        private static async Task<ProxyMibDataCollectorResult> MakeRequestForPmlAndDoRequest(List<OidData> acquiredOidList, List<ProxyOidData> mrPjlRequestOidDataList, List<ProxyOidData> pmlRequestOidDataList, PjlUsbWrapper pjlHandler)
        {
            // Requested PJL OIDs that are missing from the acquired list are added to the PML
            // request. The caller's PML list is changed in place.
            string[] resMrpjlWithValidData = acquiredOidList.Select(a => a.Oid).ToArray();
            var resMrPjlFails = mrPjlRequestOidDataList.FindAll(x => !(resMrpjlWithValidData).Contains(x.Oid));
            pmlRequestOidDataList.AddRange(resMrPjlFails);
            // Error-history text is converted to UTF-8 only when PJL did not already supply a
            // non-empty error-history row.
            bool isNotErrorOid = (acquiredOidList.FindIndex(x => x.Oid.Contains(ErrorHistoryDescriptionOid) && !string.IsNullOrEmpty(x.HexVal)) == -1);

            return await CollectPml(pjlHandler, pmlRequestOidDataList, isNotErrorOid);
        }

        /// <summary>
        /// Correlation request for Dynamic type and oid items on AcquiredOidList
        /// </summary>
        /// <param name="proxyOidDataList">Target entire proxy list</param>
        /// <param name="acquiredOidList">List of all acquired oids</param>
        /// <param name="modelType">model type</param>
        /// <param name="modelName">Configured model name</param>
        /// <param name="proxyModelName">Proxy model name of configured value</param>
        /// <param name="brInfoMaintenanceHexString">Laser ink information (if ink, null)</param>
        /// <returns>Oid Collection of returned results</returns>
        private static List<OidData> SetDynamicOid(List<ProxyOidData> proxyOidDataList, List<OidData> acquiredOidList,
                                            ModelType modelType, string modelName, string proxyModelName, string brInfoMaintenanceHexString)
        {
            //Extract only the OidProxyData whose type is dynamically generated
            List<ProxyOidData> proxyOidDataListForDynamic = proxyOidDataList.FindAll(x => x.Source == ProxyOidData.EnumSourceKind.Dynamic);

            //Convert to OidData format
            List<OidData> outputOidListForDynamic = ProxyOidDataUtil.ConvertFromProxyOidDataToOidData(proxyOidDataListForDynamic);

            OidData currentOidData;
            if ((currentOidData = outputOidListForDynamic.Find(
                x => x.Oid == MibUtil.ConvertMibId2Oid(MibUtil.MibId.PrtMarkerMarkTech))) != null)
            {
                currentOidData.Integer = TakeMarkTech(modelType, brInfoMaintenanceHexString);
                // This looks up the same row that was just set, so the test below checks the
                // mark-tech value computed by TakeMarkTech.
                OidData dataType = outputOidListForDynamic.Find(
                    x => x.Oid == MibUtil.ConvertMibId2Oid(MibUtil.MibId.PrtMarkerMarkTech));
                // When mark tech is 12, the alert-version row is cleared to "no value" so that it
                // is dropped later.
                if (dataType != null && dataType.Integer == 12)
                {
                    if ((currentOidData = outputOidListForDynamic.Find(
                        x => x.Oid == MibUtil.ConvertMibId2Oid(MibUtil.MibId.BrInfoAlertVersion))) != null)
                    {
                        currentOidData.Integer = int.MinValue;
                    }
                }
            }

            if ((currentOidData = outputOidListForDynamic.Find(
                x => x.Oid == MibUtil.ConvertMibId2Oid(MibUtil.MibId.PrtMarkerIndex))) != null)
            {
                // The marker index is set to the number of mark-tech rows that hold a value.
                currentOidData.Integer = outputOidListForDynamic.Count(IsTakeMarkTech);
            }

            if ((currentOidData = outputOidListForDynamic.Find(
                x => x.Oid == MibUtil.ConvertMibId2Oid(MibUtil.MibId.HpMibAuditVersion))) != null)
            {
                currentOidData.Ostring = AppInfo.GetDisplayVersion();
            }

            if ((currentOidData = outputOidListForDynamic.Find(
                x => x.Oid == MibUtil.ConvertMibId2Oid(MibUtil.MibId.HrDeviceDescr))) != null)
            {
                // The %MODELNAME% placeholder is replaced with the real model name, and the result
                // is stored as uppercase hex of its UTF-8 bytes. Example: "AB" becomes "4142".
                string replaceModelName = proxyModelName.Replace(@"%MODELNAME%", modelName);
                byte[] tmp = Encoding.UTF8.GetBytes(replaceModelName);
                currentOidData.HexVal = BitConverter.ToString(tmp).Replace("-", string.Empty);
            }

            currentOidData = acquiredOidList.Find(x => x.Oid.Contains(MibUtil.ConvertMibId2Oid(MibUtil.MibId.PrtAlertIndex)));
            // Alert index rows are made only when none were acquired. Each alert location with a
            // value gets the next number, starting at 1. Rows without a value are skipped and do
            // not take a number.
            if (currentOidData == null || currentOidData.Integer == int.MinValue)
            {
                List<OidData> currentOidDatas = acquiredOidList.FindAll(x => x.Oid.Contains(MibUtil.ConvertMibId2Oid(MibUtil.MibId.PrtAlertLocation)));
                int indexCount = 1;
                currentOidDatas.ForEach(data =>
                {
                    if (data.Integer == int.MinValue)
                    {
                        return;
                    }

                    outputOidListForDynamic.Add(new OidData
                    {
                        Oid = MibUtil.ConvertMibId2Oid(MibUtil.MibId.PrtAlertIndex) + "." + indexCount,
                        MessType = (int)MessNum.INTEGER,
                        Integer = indexCount++
                    });
                });
            }

            return outputOidListForDynamic;
        }

        /// <summary>
        /// Set for which value is not obtained May reply on String(ObjectIdentifier, IpAddress), Integer type
        /// </summary>
        /// <param name="outputOidList">Output oid list</param>
        /// <param name="proxyOidDataList">target oid list</param>
        private static void SetEmptyValue(List<OidData> outputOidList, List<ProxyOidData> proxyOidDataList)
        {
            //IPv4 Format
            if (proxyOidDataList.Any(x
                => x.Oid == MibUtil.ConvertMibId2Oid(MibUtil.MibId.PsTcpIpAddress)))
            {
                // These empty placeholder rows are added whenever the OID is requested, even if an
                // acquired row with the same OID is already in the list.
                outputOidList.Add(new OidData
                {
                    Oid = MibUtil.ConvertMibId2Oid(MibUtil.MibId.PsTcpIpAddress)
                ,
                    MessType = (int)MessNum.IpAdress
                ,
                    Ostring = string.Empty
                });
            }

            //MAC Address
            if (proxyOidDataList.Any(x
                => x.Oid == MibUtil.ConvertMibId2Oid(MibUtil.MibId.IfPhysAddress1)))
            {
                outputOidList.Add(new OidData
                {
                    Oid = MibUtil.ConvertMibId2Oid(MibUtil.MibId.IfPhysAddress1)
                ,
                    MessType = (int)MessNum.STRING
                ,
                    HexVal = string.Empty
                });
            }

            //Device Name
            if (proxyOidDataList.Any(x
                => x.Oid == MibUtil.ConvertMibId2Oid(MibUtil.MibId.SysName)))
            {
                outputOidList.Add(new OidData
                {
                    Oid = MibUtil.ConvertMibId2Oid(MibUtil.MibId.SysName)
                ,
                    MessType = (int)MessNum.STRING
                ,
                    HexVal = string.Empty
                });
            }

            //Device Location
            if (proxyOidDataList.Any(x
                => x.Oid == MibUtil.ConvertMibId2Oid(MibUtil.MibId.SysLocation)))
            {
                outputOidList.Add(new OidData
                {
                    Oid = MibUtil.ConvertMibId2Oid(MibUtil.MibId.SysLocation)
                ,
                    MessType = (int)MessNum.STRING
                ,
                    HexVal = string.Empty
                });
            }

            //Device Contact
            if (proxyOidDataList.Any(x
                => x.Oid == MibUtil.ConvertMibId2Oid(MibUtil.MibId.SysContact)))
            {
                outputOidList.Add(new OidData
                {
                    Oid = MibUtil.ConvertMibId2Oid(MibUtil.MibId.SysContact)
                ,
                    MessType = (int)MessNum.STRING
                ,
                    HexVal = string.Empty
                });
            }

            //Error history description and coverage without value are set to empty
            outputOidList.ForEach(x =>
            {
                // Setting HexVal and Ostring to empty strings, not null, gives the row a value.
                // This keeps it in the output and counts it as valid.
                if ((x.Oid.Contains(ErrorHistoryDescriptionOid) && string.IsNullOrEmpty(x.HexVal)) ||
                    (x.Oid == MibUtil.ConvertMibId2Oid(MibUtil.MibId.InfoCoverage) && string.IsNullOrEmpty(x.HexVal)))
                {
                    x.HexVal = string.Empty;
                    x.Ostring = string.Empty;
                }
            });
        }

        /// <summary>
        /// Remove unnecessary OIDs determined to be out of range by ScanApp
        /// </summary>
        /// <param name="outputOidList">Output oid list</param>
        /// <param name="proxyOidDataList">Target Proxy Data</param>
        /// <returns>Filtered OidDataList</returns>
        private static List<OidData> RemoveOutOfRangeOidData(List<OidData> outputOidList, List<ProxyOidData> proxyOidDataList)
        {
            List<OidData> resultOidDataList = new List<OidData>();

            foreach (OidData x in outputOidList)
            {
                // The first configured entry whose OID is a prefix of this row's OID supplies the
                // limits. With no match, the OID is not served and the row is dropped.
                ProxyOidData data = proxyOidDataList.Find(y => x.Oid.StartsWith(y.Oid));
                if (data == null)
                {
                    continue;
                }
                switch (x.MessType)
                {
                    case (int)MessNum.INTEGER:
                    case (int)MessNum.Counter:
                        // Integer and counter values must lie within the configured minimum and
                        // maximum, inclusive. A "no value" integer (int.MinValue) fails this
                        // unless the minimum is int.MinValue.
                        if (x.Integer <= data.MaxSize && x.Integer >= data.MinimumSize)
                        {
                            resultOidDataList.Add(x);
                        }
                        continue;
                    case (int)MessNum.STRING:
                        // For octet strings the limits apply to the hex string length, which is
                        // two characters per byte. Empty or null hex values always pass.
                        if (!string.IsNullOrEmpty(x.HexVal) && (x.HexVal.Length > data.MaxSize
                            || x.HexVal.Length < data.MinimumSize))
                        {
                            continue;
                        }
                        resultOidDataList.Add(x);
                        continue;
                    default:
                        resultOidDataList.Add(x);
                        continue;
                }
            }

            return resultOidDataList;
        }

        /// <summary>
        /// Value setting for fixed type
        /// </summary>
        /// <param name="proxyOidList">Target ProxyOidList</param>
        /// <returns>Result OidList</returns>
        private static List<OidData> SetFixOidDataValues(List<ProxyOidData> proxyOidList)
        {
            List<ProxyOidData> fixProxyOidData = proxyOidList.FindAll(x => x.Source == ProxyOidData.EnumSourceKind.Fix);

            var outputOidDataList = new List<OidData>();

            fixProxyOidData.ForEach(x =>
            {
                // A fixed item without a configured value is logged and left out of the output
                // entirely.
                if (string.IsNullOrEmpty(x.Value) == true)
                {
                    ApplicationLogger.Warning(LogCategory.ProxyDataCollector, "setFixOidDataValues: No-FixValue specified in ProxyOidData.csv:Oid=" + x.Oid);
                    return;
                }

                var outputOidData = new OidData
                {
                    Oid = x.Oid,
                    MessType = x.Type
                };

                switch (x.Type)
                {
                    case (int)MessNum.INTEGER:
                    case (int)MessNum.Counter:
                        // If the value does not parse, TryParse sets Integer to 0, so a bad fixed
                        // number is reported as 0.
                        int.TryParse(x.Value, out outputOidData.Integer);
                        break;
                    case (int)MessNum.STRING:
                        outputOidData.HexVal = x.Value;
                        break;
                    case (int)MessNum.OID:
                        outputOidData.Ostring = BelriRoPjl.ConvertHexStringFromDevice(x.Value);
                        break;

                    default:
                        break;
                }

                outputOidDataList.Add(outputOidData);
            });

            return outputOidDataList;
        }

        /// <summary>
        /// Check if it is an OID that takes markTech
        /// </summary>
        /// <param name="oidData">OidData</param>
        /// <returns>Return false is not retrieved</returns>
        private static bool IsTakeMarkTech(OidData oidData)
        {
            return oidData.Oid.Contains(MibUtil.ConvertMibId2Oid(MibUtil.MibId.PrtMarkerMarkTech))
                && oidData.Integer != int.MinValue;
        }

        /// <summary>
        /// Filter according to isValid(valid or invalid)
        /// </summary>
        /// <param name="oidDataList">Target list</param>
        /// <param name="isValid">valid or invalid</param>
        /// <returns>Filtered List</returns>
        private static List<OidData> FilterOidDataListByValidity(List<OidData> oidDataList, bool isValid)
        {
            return oidDataList.Where(x =>
            {
                switch (x.MessType)
                {
                    case (int)MessNum.STRING:
                        // An empty hex string counts as valid for octet strings. Only null counts
                        // as missing.
                        return (x.HexVal != null) == isValid;
                    case (int)MessNum.IpAdress:
                    case (int)MessNum.OID:
                        return !string.IsNullOrEmpty(x.Ostring) == isValid;
                    case (int)MessNum.INTEGER:
                    case (int)MessNum.Counter:
                        return (x.Integer != int.MinValue) == isValid;
                    default:
                        // Types that are not handled here count as neither valid nor invalid. They
                        // are dropped from either filter.
                        return isValid;
                }
            }).ToList();
        }

        /// <summary>
        /// Collected by PJL command
        /// </summary>
        /// <param name="pjlHandler">usb Handler</param>
        /// <param name="proxyOidDataList">Target oid list</param>
        /// <param name="modelType">Device model type</param>
        /// <returns>Oid Collection of returned results</returns>
        private static async Task<ProxyMibDataCollectorResult> CollectBelriRoPjl(PjlUsbWrapper pjlHandler, List<ProxyOidData> proxyOidDataList, ModelType modelType)
        {
            List<OidData> mrPjlOidDataList = ProxyOidDataUtil.ConvertFromProxyOidDataToOidData(proxyOidDataList);

            // OIDs marked as indexed are looked up as a table with rows .1 through .50, not as
            // single values.
            List<string> indexOidBase = proxyOidDataList.FindAll(x => x.HasIndex).Select(y => y.Oid).ToList();

            var pjlUtil = new PjlUtil();
            Tuple<int, List<PjlValue>> ret = new Tuple<int, List<PjlValue>>(Brlm03aCaller.Success, new List<PjlValue>());
            await Task.Run(() => { ret = pjlUtil.Get(new List<PjlUtil.PjlId> { PjlUtil.PjlId.BelriRo }, pjlHandler); });

            // Only the first result is checked, because exactly one PJL id was requested.
            if(ret.Item2[0].Result != Brlm03aCaller.Success)
            {
                if (!pjlUtil.WriteStatus(pjlHandler))
                {
                    ApplicationLogger.Warning(LogCategory.ProxyDataCollector, string.Format("WriteStatus error:{0}", pjlHandler.PrinterHandler));
                }

                // This returns the requested rows with no values set. The caller does not use
                // them, because it only takes the rows on success.
                return new ProxyMibDataCollectorResult(ProxyMibDataCollectorStatus.InternalErrorUnknown, mrPjlOidDataList);
            }

            List<OidData> resultOidDataList = new List<OidData>();
            BelriRoPjl belriRoValue = new BelriRoPjl();
            BelriRoPjl.PjlParseResult res = belriRoValue.AnalysisBrBelriRo(ret.Item2[0].Value, ret.Item2[0].HexString);
            if (res == BelriRoPjl.PjlParseResult.Success)
            {
                Tuple<bool, Dictionary<string, string>> belriromibvalue = belriRoValue.ToMibFormat();

                mrPjlOidDataList.ForEach(x =>
                {
                    var dataOid = x.Oid;
                    if (indexOidBase.Contains(dataOid))
                    {
                        for (var i = 1; i <= MrPjlMaxIndex; i++)
                        {
                            string oid = dataOid + "." + i;
                            bool flg = false;

                            var outputOidData = new OidData
                            {
                                Oid = oid,
                                MessType = x.MessType
                            };
                            // For the status-string table, row i is the English text for the i-th
                            // device status code, stored as ASCII hex. Rows exist only while codes
                            // remain.
                            if (MibUtil.ConvertMibId2Oid(MibUtil.MibId.StatusStrings).Contains(dataOid)
                                && belriRoValue.Code.Count >= i)
                            {
                                outputOidData.HexVal = BitConverter.ToString(System.Text.Encoding.ASCII.GetBytes(Err2Str.GetStatusString(belriRoValue.Code[i - 1], Err2Str.LanguageId.English, modelType, null).Item2)).Replace("-", string.Empty);
                                flg = true;
                            }

                            // The table scan stops at the first index that has neither a
                            // belriro value nor a status string. Gaps end the table early.
                            if (!(belriromibvalue.Item2.Keys.Contains(outputOidData.Oid) || flg))
                            {
                                break;
                            }
                            if (flg == false)
                            {
                                SetOidDataVal(outputOidData, belriromibvalue.Item2[outputOidData.Oid]);
                            }
                            resultOidDataList.Add(outputOidData);
                        }
                        return;
                    }
                    if (belriromibvalue.Item2.Keys.Contains(dataOid))
                    {
                        SetOidDataVal(x, belriromibvalue.Item2[x.Oid]);
                        resultOidDataList.Add(x);
                        return;
                    }
                    // The general serial number is taken from the belriro serial entry when
                    // present. Otherwise the row is kept empty and removed by the validity filter.
                    if (dataOid == MibUtil.ConvertMibId2Oid(MibUtil.MibId.PrtGeneralSerialNumber))
                    {
                        if (belriromibvalue.Item2.ContainsKey(MibUtil.ConvertMibId2Oid(MibUtil.MibId.SerialNumber)))
                        {
                            x.HexVal = belriromibvalue.Item2[MibUtil.ConvertMibId2Oid(MibUtil.MibId.SerialNumber)].ToString();
                        }
                        resultOidDataList.Add(x);
                        return;
                    }
                });

                // Only rows with usable values are passed back. The caller sends the missing ones
                // to PML.
                resultOidDataList = FilterOidDataListByValidity(resultOidDataList, true);
                return new ProxyMibDataCollectorResult(resultOidDataList);
            }

            if (res == BelriRoPjl.PjlParseResult.ParseError)
            {
                ApplicationLogger.Error(LogCategory.ProxyDataCollector, "Internal error (PJL Parse Error.(PJL ID: " + ret.Item2[0].Command + ":" + ret.Item2[0].Option + ")");
                return new ProxyMibDataCollectorResult(ProxyMibDataCollectorStatus.InternalErrorUnknown, null);
            }
            // A parse result other than success or parse error means the device does not support
            // belriro.
            return new ProxyMibDataCollectorResult(ProxyMibDataCollectorStatus.Unsupported, null);
        }

        /// <summary>
        /// Take the value for PrtMarkerMarkTech
        /// </summary>
        /// <param name="modelType">device ModelType</param>
        /// <param name="brInfoMaintenanceHexString">Maintenance item</param>
        /// <returns>Take result</returns>
        private static int TakeMarkTech(ModelType modelType, string brInfoMaintenanceHexString)
        {

            // Any model type not listed below keeps the default value of 4.
            int markTech = 4;

            switch (modelType)
            {
                case ModelType.Ink:
                case ModelType.Cobra:
                    markTech = 12;
                    break;

                case ModelType.Ads:
                case ModelType.Cds:
                    markTech = 2;
                    break;

                case ModelType.Laser:
                    markTech = CalculatePrtMarkerMarkTech(brInfoMaintenanceHexString);
                    break;

                default:
                    break;
            }

            return markTech;
        }

        /// <summary>
        /// Update OidData file according to data type
        /// </summary>
        /// <param name="data">Target OidData</param>
        /// <param name="value">configuration value</param>
        private static void SetOidDataVal(OidData data, string value)
        {
            switch (data.MessType)
            {
                case (int)MessNum.INTEGER:
                case (int)MessNum.Counter:
                    // If the value does not parse, TryParse leaves Integer at 0. Types other than
                    // 2, 65 and 4 are left unchanged.
                    int.TryParse(value, out data.Integer);
                    break;
                case (int)MessNum.STRING:
                    data.HexVal = value;
                    break;
            }
        }

        /// <summary>
        /// Check if OID should be deleted from list
        /// </summary>
        /// <param name="oidDataList">target oid data</param>
        /// <returns>returned value (trueif Remove, otherwise FALSE)</returns>
        private static bool CheckRemoveOid(OidData oidDataList)
        {
            // A row counts as empty only when all three value fields are unset: both strings null
            // and Integer equal to int.MinValue.
            return (oidDataList.HexVal == null
                    && oidDataList.Ostring == null
                    && oidDataList.Integer == int.MinValue);
        }

        /// <summary>
        /// Ink model, except PrtMarkTech calculation
        /// </summary>
        /// <param name="brMaintenanceInfoHexString">Maintenance item</param>
        /// <returns>mark TEC</returns>
        private static int CalculatePrtMarkerMarkTech(string brMaintenanceInfoHexString)
        {
            Dictionary<int, string> brMaintenanceInfoDic = LogMibParser.ConvLikeMaintenanceInfo(brMaintenanceInfoHexString);

            if (brMaintenanceInfoDic == null)
            {
                // If the maintenance data cannot be read, the default of 4 is returned.
                return 4;
            }

            int numOfDrums = CountDrums(brMaintenanceInfoDic);

            // Exactly four drum entries gives 3. Any other count, including a single drum, gives
            // the default of 4.
            if (numOfDrums != 4)
            {
                return 4;
            }

            return 3;
        }

        /// <summary>
        /// Drum count
        /// </summary>
        /// <param name="brMaintenanceInfoDic">Maintenance item dictionary</param>
        /// <returns>Drum count</returns>
        private static int CountDrums(Dictionary<int, string> brMaintenanceInfoDic)
        {
            int count = 0;
            List<int> ids = new List<int>() { 127, 118, 119, 120 };

            // Key 99 makes the count 1 whatever other keys are present, so 3 is then never
            // returned.
            if (brMaintenanceInfoDic.ContainsKey(BrInfoMaintenanceConst.DrumId))
            {
                return 1;
            }

            brMaintenanceInfoDic.Keys.ToList().ForEach(x => { if (ids.Contains(x)) { count++; } });

            return count;
        }

        /// <summary>
        /// Collected by PML request
        /// </summary>
        /// <param name="pjlHandler">usb Handler</param>
        /// <param name="pmlRequestProxyOidList">Proxy request data list for PML</param>
        /// <param name="encodeErrorHistory">Whether to convert the error history description to UTF-8</param>
        /// <returns>Oid Collection of returned results</returns>
        private static async Task<ProxyMibDataCollectorResult> CollectPml(PjlUsbWrapper pjlHandler, List<ProxyOidData> pmlRequestProxyOidList, bool encodeErrorHistory)
        {
            var ret = new ProxyMibDataCollectorResult(ProxyMibDataCollectorStatus.InternalErrorUnknown, new List<OidData>());
            List<OidData> langOidList = new List<OidData>();
            await Task.Run(() =>
            {
                List<OidData> langOid = CollectPmlLangInfo(pjlHandler.DriverName, pjlHandler.PrinterHandler);
                if (!(langOid == null))
                {
                    langOidList = langOid;
                }
            });
            // PML values are requested only when the language query succeeded. Otherwise
            // InternalErrorUnknown is returned with an empty list.
            if (langOidList.Count > 0)
            {
                await Task.Run(() => { ret = CollectPmlValue(pjlHandler.DriverName, pjlHandler.PrinterHandler, pmlRequestProxyOidList, langOidList, encodeErrorHistory); });
            }
            return ret;
        }

        /// <summary>
        /// PML request parameter generation/request implementation
        /// Store the received value in the return value object
        /// </summary>
        /// <param name="driverName">USB drive name</param>
        /// <param name="hPrinter">The handle of the printer
        /// To get the handle, you need to call the <make/>fpBreOpenPrinter ()</make> method in advance</param>
        /// <param name="proxyOidDataList">Proxy request data list for PML</param>
        /// <param name="langOidList">language</param>
        /// <param name="encodeErrorHistory">Whether to convert the error history description to UTF-8</param>
        /// <returns>Obtained Oid list</returns>
        private static ProxyMibDataCollectorResult CollectPmlValue(string driverName, IntPtr hPrinter, List<ProxyOidData> proxyOidDataList, List<OidData> langOidList, bool encodeErrorHistory)
        {
            List<OidData> outputOidDataFromNonIndexMib = new List<OidData>();
            List<OidData> requestOidData = ProxyOidDataUtil.ConvertFromProxyOidDataToOidData(proxyOidDataList);

            //Extract only the OIDs to be acquired for OIDs without Index.
            List<string> nonIndexOidList = proxyOidDataList.FindAll(x => !x.HasIndex).Select(y => y.Oid).ToList();

            //Extract OidData to be acquired.
            List<OidData> nonIndexRequestDataList = requestOidData.FindAll(x => nonIndexOidList.Contains(x.Oid));

            //PML request
            var nonIndexResult = CollectPmlSub(driverName, hPrinter, nonIndexOidList, nonIndexRequestDataList);
            // Each stage stops the whole PML collection on failure, and rows gathered in earlier
            // stages are discarded.
            if (nonIndexResult.Status != ProxyMibDataCollectorStatus.Success)
            {
                //PML Network disconnected or startup failed
                return nonIndexResult;
            }
            outputOidDataFromNonIndexMib.AddRange(nonIndexResult.Response);

            //Extract only the Oid to be acquired for Oid with Index.
            List<string> indexOidBase = proxyOidDataList.FindAll(x => x.HasIndex).Select(y => y.Oid).ToList();

            //Extract target OidData for Index Oid.
            List<OidData> indexRequestDataList = requestOidData.FindAll(x => indexOidBase.Contains(x.Oid));

            //Index Request generation
            Tuple<List<string>, List<OidData>> indexRequest = SynthesizeTableIndexOids(new IndexOidParameter(indexRequestDataList));
            List<string> indexRequestOidList = indexRequest.Item1;
            var outputOidDataForIndex = indexRequest.Item2;

            var indexResult = CollectPmlSub(driverName, hPrinter, indexRequestOidList, outputOidDataForIndex);
            if (indexResult.Status != ProxyMibDataCollectorStatus.Success)
            {
                //PML Network disconnected or startup failed
                return indexResult;
            }
            outputOidDataFromNonIndexMib.AddRange(indexResult.Response);

            // The first window covers indexes 1 through 10. This step keeps extending each table
            // by windows of ten until an empty row appears.
            var incrementalDoRequestResult = CheckPmlResponseAndDoIncrementalRequest(driverName, hPrinter, indexOidBase, outputOidDataForIndex);
            if (incrementalDoRequestResult.Status != ProxyMibDataCollectorStatus.Success)
            {
                //PML Network disconnected or startup failed
                return incrementalDoRequestResult;
            }

            outputOidDataFromNonIndexMib.AddRange(incrementalDoRequestResult.Response);
            if (encodeErrorHistory == true)
            {
                outputOidDataFromNonIndexMib = ConvertErrorHistoryDescriptionStringToUtf8(langOidList, outputOidDataFromNonIndexMib);
            }
            return new ProxyMibDataCollectorResult(outputOidDataFromNonIndexMib);
        }

        /// <summary>
        /// PML Request data generation and return the request data and stored value object
        /// </summary>
        /// <param name="indexOidPara">Index template and index range</param>
        /// <returns>Request oid list and stored value objects</returns>
        private static Tuple<List<string>, List<OidData>> SynthesizeTableIndexOids(IndexOidParameter indexOidPara)
        {
            List<string> baseOids = indexOidPara.TemplateOidDatas.Select(x => x.Oid).ToList();

            var oidList = new List<string>();
            var outputOidDataFromIndexMib = new List<OidData>();

            baseOids.ForEach(data =>
            {
                for (var j = indexOidPara.IndexStart; j <= indexOidPara.IndexEnd; j++)
                {
                    oidList.Add(data + "." + j);
                }
            });

            List<OidData> outputOidDataTemp = AddIndexOidDataToOutputOidData(indexOidPara.TemplateOidDatas, oidList);
            if (outputOidDataTemp.Count > 0)
            {
                outputOidDataFromIndexMib.AddRange(outputOidDataTemp);
            }

            return new Tuple<List<string>, List<OidData>>(oidList, outputOidDataFromIndexMib);
        }

        /// <summary>
        /// Verification of PML response results and execution of necessary additional requests
        /// </summary>
        /// <param name="driverName">USB drive name</param>
        /// <param name="hPrinter">The handle of the printer</param>
        /// <param name="indexOidBase">Index Oid List for Proxy</param>
        /// <param name="acquiredOidDataList">Previous request and response data</param>
        /// <returns>Oid Collection of additionally acquired results</returns>
        private static ProxyMibDataCollectorResult CheckPmlResponseAndDoIncrementalRequest(string driverName, IntPtr hPrinter, List<string> indexOidBase, List<OidData> acquiredOidDataList)
        {
            List<string> checkedOid = new List<string>();
            List<string> checkOid = new List<string>();
            List<OidData> outputOidDataFromIndexMib = new List<OidData>();

            var checkOidData = new List<OidData>();   //Data array used during check processing
            checkOidData.AddRange(acquiredOidDataList);

            // This loop ends only when every base has been retired by an empty row. A base whose
            // rows are all missing never gets retired, so the loop depends on each probe
            // eventually returning an empty row.
            while (indexOidBase.Count > 0)
            {
                foreach (var oidBase in indexOidBase)
                {
                    List<OidData> oidcheckOids = checkOidData.FindAll(x => x.Oid.StartsWith(oidBase));
                    if (oidcheckOids.Count == 0)
                    {
                        continue;
                    }

                    // A row with no value of any kind means the table has ended, so this base
                    // needs no further probing and is retired after the pass.
                    if (oidcheckOids.FindAll(CheckRemoveOid).Count > 0)
                    {
                        checkedOid.Add(oidBase);
                        continue;
                    }

                    try
                    {
                        // The highest numeric last arc among the collected rows sets where the
                        // next window of ten starts. A non-numeric arc throws, and the catch below
                        // skips this base for the current pass.
                        int lastIndex = oidcheckOids.Select(x => int.Parse(x.Oid.Split('.').Last())).Max();
                        var templateData = new OidData
                        {
                            Oid = oidBase,
                            MessType = oidcheckOids.First().MessType
                        };
                        var indexOidPara = new IndexOidParameter(new List<OidData> { templateData });
                        indexOidPara.IndexStart = lastIndex + 1;
                        // Example: if the last index found is 10, the next probe asks for indexes
                        // 11 through 20 (IndexIncrementCount is 10).
                        indexOidPara.IndexEnd = indexOidPara.IndexStart + IndexIncrementCount - 1;
                        Tuple<List<string>, List<OidData>> checkData = SynthesizeTableIndexOids(indexOidPara);
                        checkOid.AddRange(checkData.Item1);
                        // The new placeholder rows are added to checkOidData so that the next pass
                        // finds them by prefix and sees where the table now ends.
                        checkOidData.AddRange(checkData.Item2);
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                }

                checkedOid.ForEach(x => indexOidBase.Remove(x));

                //When additional requests and additional responses are populated add them to the list that requests the request
                if (checkOid.Count > 0)
                {
                    ProxyMibDataCollectorResult ret = CollectPmlSub(driverName, hPrinter, checkOid, checkOidData);
                    if (ret.Status != ProxyMibDataCollectorStatus.Success)
                    {
                        //PML Network disconnected or startup failed
                        return ret;
                    }
                    outputOidDataFromIndexMib.AddRange(ret.Response);
                }
            }
            return new ProxyMibDataCollectorResult(outputOidDataFromIndexMib);
        }

        /// <summary>
        /// Run PML request and get response (pre-process and post-process are different)
        /// </summary>
        /// <param name="driverName">USB drive name</param>
        /// <param name="hPrinter">The handle of the printer
        /// To get the handle, you need to call the <make/>fpBreOpenPrinter ()</make> method in advance</param>
        /// <param name="pmlReqOidList">PML request OIDList
        /// You can pass a list that exceeds the number of OIDs at once to the I/F
        /// The PML query has a limit on the number of OIDs passable (max 300 OID per query)
        /// Here, OIDs exceeding the above upper limit will be removed.
        /// CollectPmlSub() is called at the higher level to process the removed one</param>
        /// <param name="requestedOidDataList">Request data array</param>
        /// <returns>Oid Collection of returned results (Result and Proxy OidData list)</returns>
        private static ProxyMibDataCollectorResult CollectPmlSub
            (string driverName, IntPtr hPrinter, List<string> pmlReqOidList, List<OidData> requestedOidDataList)
        {
            var pmlWrapper = new PmlWrapper();
            var outputOidDataList = new List<OidData>();

            while (!(pmlReqOidList.Count == 0))
            {
                // At most 300 OIDs are sent per PML query. Each batch is taken off the front of
                // the request list, and the loop runs until the list is empty. The caller's list
                // is consumed.
                List<string> pmlOids = pmlReqOidList.Where((name, index) => index < 300).ToList();
                // Removal is by value, so a duplicate OID beyond position 300 is also dropped with
                // this batch.
                pmlReqOidList.RemoveAll(x => pmlOids.Contains(x));

                var requestData = pmlWrapper.ConvertOidsForPml(pmlOids);
                byte[] recvpmldata;
                int pmlResponseResult;
                if (!Brlm03aCaller.GetReadbackFromPml(driverName, hPrinter, requestData, pmlOids.Count, out recvpmldata, out pmlResponseResult, DefaultTimeOut))
                {
                    return new ProxyMibDataCollectorResult(ProxyMibDataCollectorStatus.InternalErrorUnknown, outputOidDataList);
                }

                var pmlresults = pmlWrapper.AnalyzeDataForPml(recvpmldata);

                // Every requested row is checked against each batch's results. A row matched in
                // more than one batch is therefore added to the output more than once.
                requestedOidDataList.ForEach(x =>
                {
                    if (pmlresults.Keys.Contains(x.Oid))
                    {
                        switch (x.MessType)
                        {
                            case (int)MessNum.STRING:
                                x.HexVal = pmlresults[x.Oid].ToString();
                                break;
                            case (int)MessNum.IpAdress:
                                x.Ostring = pmlresults[x.Oid].ToString();
                                break;
                            case (int)MessNum.OID:
                                x.Ostring = pmlresults[x.Oid].ToString();
                                break;
                            case (int)MessNum.INTEGER:
                            case (int)MessNum.Counter:
                                // A string result holds ASCII digits as hex pairs. Each pair is
                                // decoded to a character before parsing. Example: "3132" becomes
                                // "12", which parses to 12.
                                if (!(pmlresults[x.Oid] is string))
                                {
                                    int.TryParse(pmlresults[x.Oid].ToString(), out x.Integer);
                                    break;
                                }
                                var builder = new StringBuilder();
                                for (var j = 0; j < pmlresults[x.Oid].ToString().Length; j += 2)
                                {
                                    string str = ((char)Convert.ToByte(pmlresults[x.Oid].ToString().Substring(j, 2), 16)).ToString();
                                    builder.Append(str);
                                }

                                int.TryParse(builder.ToString(), out x.Integer);
                                break;

                            default:
                                break;
                        }

                        outputOidDataList.Add(x);
                    }
                });

                // in the case of fiotfzw specific process
                OidData convertBrScanCount = requestedOidDataList.Find(
                    x => x.Oid == MibUtil.ConvertMibId2Oid(MibUtil.MibId.BrScanCountIndexCount));
                // A zero count is turned into "no value", so CheckRemoveOid later drops it instead
                // of reporting 0.
                if (convertBrScanCount != null && convertBrScanCount.Integer == 0)
                {
                    convertBrScanCount.Integer = int.MinValue;
                } // End of fiotfzw
            }
            return new ProxyMibDataCollectorResult(outputOidDataList);
        }

        /// <summary>
        /// Save the acquired request result (OIdData type) in the list of terminal object
        /// Considering the generation of dynamic OID within the tree structure
        /// </summary>
        /// <param name="oidDataTemplate">Target Oid list</param>
        /// <param name="oidList">Target Oid</param>
        /// <returns>Created list </returns>
        private static List<OidData> AddIndexOidDataToOutputOidData(List<OidData> oidDataTemplate, List<string> oidList)
        {
            List<OidData> resultOidData = new List<OidData>();

            if (oidDataTemplate == null || oidList == null)
            {
                return resultOidData; //exit.
            }
            foreach (OidData oidData in oidDataTemplate)
            {
                // Matching by substring can attach one template to OIDs of another base that
                // contains this one.
                List<string> matchOids = oidList.Where(x => x.Contains(oidData.Oid)).ToList();

                if ((matchOids != null) && (matchOids.Any()))
                {       //Look for an existing OID under the corresponding OID                    
                    foreach (string matchOid in matchOids)
                    {    //Found it, then keep on the list
                        resultOidData.Add(new OidData
                        {
                            Oid = matchOid,
                            MessType = oidData.MessType,
                            HexVal = oidData.HexVal,
                            Ostring = oidData.Ostring,
                            Integer = oidData.Integer
                        });
                    }
                }
            }

            return resultOidData;
        }

        /// <summary>
        /// The value of the acquired ErrorHistoryDecsription is converted to a character code on the screen and stored in OidData
        /// </summary>
        /// <param name="langOidList">Current display language</param>
        /// <param name="acquiredOidDataList">List of acquired OidData values</param>
        /// <returns>OidData value</returns>
        private static List<OidData> ConvertErrorHistoryDescriptionStringToUtf8(List<OidData> langOidList, List<OidData> acquiredOidDataList)
        {
            List<OidData> resultOidData = new List<OidData>();
            resultOidData.AddRange(acquiredOidDataList);
            OidData outputOidData = langOidList.FirstOrDefault(x => x.Oid == MibUtil.ConvertMibId2Oid(MibUtil.MibId.PrtGeneralCurrentLocalization));
            if (outputOidData == null)
            {
                return resultOidData;
            }
            // The current localization value is the row number in the character-set table.
            // Example: a value of 3 selects charSet.3.
            string langEncodeOid = MibUtil.ConvertMibId2Oid(MibUtil.MibId.PrtLocalizationCharacterSet) + "." + outputOidData.Integer;

            //If prtLocalizationCharacterSet on the device is a supported Oid
            if (langOidList.Any(x => x.Oid == langEncodeOid))
            {
                int charCode = langOidList.Find(x => x.Oid == langEncodeOid).Integer;

                //Convert to string in language code
                CharsetRfc3808 charset = MibUtil.GetCharCode(charCode.ToString());
                resultOidData.ForEach(x =>
                {
                    if (x.Oid.Contains(ErrorHistoryDescriptionOid) && !string.IsNullOrEmpty(x.HexVal))
                    {
                        string errorDescription = MibUtil.ConvLocalizationCharsetStringByDeviceEncoding(x.HexVal, x.HexVal, charset);
                        // The converted text is stored as hex of its UTF-8 bytes, replacing the
                        // device-encoded hex.
                        x.HexVal = BitConverter.ToString(Encoding.UTF8.GetBytes(errorDescription)).Replace("-", string.Empty);
                    }
                });
            }

            return resultOidData;
        }

        /// <summary>
        /// Generate OID required for L10 aware processing front-end request
        /// </summary>
        /// <returns>OidList</returns>
        private static List<OidData> MakeLangOidDataList()
        {
            var charSet = MibUtil.ConvertMibId2Oid(MibUtil.MibId.PrtLocalizationCharacterSet);
            List<OidData> outputOidData = new List<OidData>
            {
                //Current language settings
                new OidData
                {
                    Oid = MibUtil.ConvertMibId2Oid(MibUtil.MibId.PrtGeneralCurrentLocalization),
                    MessType = (int)MessNum.INTEGER
                }
            };

            // Target OID for language settings (22 pieces)
            outputOidData.AddRange(Enumerable.Range(1, 22).Select(x => new OidData
            {
                Oid = charSet + "." + x,
                MessType = (int)MessNum.INTEGER,
            }));

            return outputOidData;
        }

        /// <summary>
        /// Get current language and get language character code
        /// </summary>
        /// <param name="driverName">USB driver name</param>
        /// <param name="hPrinter">Printer handler</param>
        /// <returns>OidData list of results</returns>
        private static List<OidData> CollectPmlLangInfo(string driverName, IntPtr hPrinter)
        {
            List<OidData> langOidList = MakeLangOidDataList();
            //Execute PML
            PmlWrapper pmlWrapper = new PmlWrapper();
            List<string> pmlOids = langOidList.Select(x => x.Oid).ToList();
            byte[] requestData = pmlWrapper.ConvertOidsForPml(pmlOids);
            byte[] recvpmldata;
            int pmlResponseResult;
            if (!Brlm03aCaller.GetReadbackFromPml(driverName, hPrinter, requestData, pmlOids.Count, out recvpmldata, out pmlResponseResult, DefaultTimeOut))
            {
                return null;
            }

            // A nonzero PML result or no data means the language cannot be determined, so PML
            // collection is skipped.
            if (pmlResponseResult != 0 || recvpmldata == null)
            {
                return null;
            }

            var pmlresults = pmlWrapper.AnalyzeDataForPml(recvpmldata);

            langOidList.ForEach(x =>
            {
                if (pmlresults.Keys.Contains(x.Oid))
                {
                    if (!(pmlresults[x.Oid] is string))
                    {
                        int.TryParse(pmlresults[x.Oid].ToString(), out x.Integer);
                    }
                    else
                    {
                        var builder = new StringBuilder();
                        for (int i = 0; i < pmlresults[x.Oid].ToString().Length; i += 2)
                        {
                            string str = ((char)Convert.ToByte(pmlresults[x.Oid].ToString().Substring(i, 2), 16)).ToString();
                            builder.Append(str);
                        }

                        int.TryParse(builder.ToString(), out x.Integer);
                    }
                }
            });

            return langOidList;
        }

        /// <summary>
        /// Output Oid data for debugging
        /// </summary>
        /// <param name="deviceId">Unique ID of device</param>
        /// <param name="fileId">File ID</param>
        /// <param name="oidDataList">Target data</param>
        [Conditional("DEBUG")]
        private static void DebugOutputOidList(string deviceId, string fileId, List<OidData> oidDataList)
        {
            string fileName = "ProxyMib_" + deviceId + "_" + fileId + ".csv";
            // Open output file
            using (var writer = new StreamWriter(AppInfo.UserFolder + @"\" + fileName, false))
            {
                // header line
                writer.WriteLine("Oid,MessType,Integer,Ostring,HexVal");

                // Enter each Oid
                foreach (OidData data in oidDataList)
                {
                    writer.Write(data.Oid + ",");
                    writer.Write(ConvertMessType(data.MessType) + ",");
                    writer.Write(data.Integer + ",");
                    if (string.IsNullOrEmpty(data.Ostring))
                    {
                        writer.Write(",");
                    }
                    else
                    {
                        // Ostring is round-tripped through the system default encoding, and its
                        // bytes are read back as UTF-8 for the debug file.
                        writer.Write(Encoding.UTF8.GetString(Encoding.Default.GetBytes(data.Ostring)) + ",");
                    }
                    writer.Write(data.HexVal);
                    writer.Write(Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// Convert Oiddata type
        /// </summary>
        /// <param name="type">Convert target type</param>
        /// <returns>returned string</returns>
        private static string ConvertMessType(int type)
        {
            switch (type)
            {
                case 2:
                    return "Integer";
                case 4:
                    return "OctetString";
                case 6:
                    return "ObjectIdentifier";
                case 64:
                    return "IpAddress";
                case 65:
                    return "Counter";
                case 66:
                    return "Gauge";
                case 67:
                    return "Timeticks";
                case 70:
                    return "Counter64";
                default:
                    return string.Empty;
            }
        }
    }
}
