using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BelriRo.Utils.CommonLib.Mib
{
    /// <summary>
    /// The MIB objects the scenarios and the proxy read, their OIDs, and the conversions of the
    /// strings read from them.
    /// </summary>
    public static class MibUtil
    {
        /// <summary>
        /// The objects read by id. Unknown is what Oid2Id gives for an OID not in Id2Oid.
        /// </summary>
        public enum MibId
        {
            Unknown = -1,
            SysName = 0,
            SysLocation,
            SysContact,
            HrDeviceDescr,
            SerialNumber,
            PageCount,
            IfPhysAddress1,
            IfPhysAddress2,
            BrInfoDeviceRomVersion,
            PrtInterpreterVersion,
            NortificationGroup,
            MaintenanceInfo,
            ReplaceCount,
            StatusStrings,
            InfoCounter,
            InfoNextCare,
            InfoJamCount,
            InfoCoverage,
            PrtGeneralSerialNumber,
            PrtMarkerSuppliesEntry,
            PrtMarkerColorantEntry,
            PrtMarkerSuppliesType,
            PrtMarkerSuppliesDescription,
            PrtMarkerSuppliesSupplyUnit,
            PrtMarkerSuppliesMaxCapacity,
            // MachineLogScenario pairs counter N with type N by subtracting 25: types must be
            // 25..49 and counters 50..74.
            PrintPagesFuncType1 = 25, PrintPagesFuncType2, PrintPagesFuncType3, PrintPagesFuncType4, PrintPagesFuncType5,
            PrintPagesFuncType6, PrintPagesFuncType7, PrintPagesFuncType8, PrintPagesFuncType9, PrintPagesFuncType10,
            PrintPagesFuncType11, PrintPagesFuncType12, PrintPagesFuncType13, PrintPagesFuncType14, PrintPagesFuncType15,
            PrintPagesFuncType16, PrintPagesFuncType17, PrintPagesFuncType18, PrintPagesFuncType19, PrintPagesFuncType20,
            PrintPagesFuncType21, PrintPagesFuncType22, PrintPagesFuncType23, PrintPagesFuncType24, PrintPagesFuncType25,
            PrintPagesFuncCounter1 = 50, PrintPagesFuncCounter2, PrintPagesFuncCounter3, PrintPagesFuncCounter4, PrintPagesFuncCounter5,
            PrintPagesFuncCounter6, PrintPagesFuncCounter7, PrintPagesFuncCounter8, PrintPagesFuncCounter9, PrintPagesFuncCounter10,
            PrintPagesFuncCounter11, PrintPagesFuncCounter12, PrintPagesFuncCounter13, PrintPagesFuncCounter14, PrintPagesFuncCounter15,
            PrintPagesFuncCounter16, PrintPagesFuncCounter17, PrintPagesFuncCounter18, PrintPagesFuncCounter19, PrintPagesFuncCounter20,
            PrintPagesFuncCounter21, PrintPagesFuncCounter22, PrintPagesFuncCounter23, PrintPagesFuncCounter24, PrintPagesFuncCounter25,
            PrtMarkerSuppliesLevel,
            PrtMarkerColorantValue,
            AlertLocationStatus1, AlertLocationStatus2, AlertLocationStatus3, AlertLocationStatus4, AlertLocationStatus5,
            AlertLocationStatus6, AlertLocationStatus7, AlertLocationStatus8, AlertLocationStatus9, AlertLocationStatus10,
            ErrorHistoryDescription1, ErrorHistoryDescription2, ErrorHistoryDescription3, ErrorHistoryDescription4, ErrorHistoryDescription5,
            ErrorHistoryDescription6, ErrorHistoryDescription7, ErrorHistoryDescription8, ErrorHistoryDescription9, ErrorHistoryDescription10,
            ErrorHistoryDescriptionPageCount1, ErrorHistoryDescriptionPageCount2, ErrorHistoryDescriptionPageCount3, ErrorHistoryDescriptionPageCount4, ErrorHistoryDescriptionPageCount5,
            ErrorHistoryDescriptionPageCount6, ErrorHistoryDescriptionPageCount7, ErrorHistoryDescriptionPageCount8, ErrorHistoryDescriptionPageCount9, ErrorHistoryDescriptionPageCount10,
            PrintPagesPaperSize1, PrintPagesPaperSize2, PrintPagesPaperSize3, PrintPagesPaperSize4, PrintPagesPaperSize5,
            PrintPagesPaperSize6, PrintPagesPaperSize7, PrintPagesPaperSize8, PrintPagesPaperSize9, PrintPagesPaperSize10,
            PrintPages1, PrintPages2, PrintPages3, PrintPages4, PrintPages5,
            PrintPages6, PrintPages7, PrintPages8, PrintPages9, PrintPages10,
            ScanCountType1, ScanCountType2, ScanCountType3, ScanCountType4,
            ScanCountCounter1, ScanCountCounter2, ScanCountCounter3, ScanCountCounter4,
            BrScanCountIndexCount,
            PrtAlertIndex,
            PrtAlertLocation,
            PrtGeneralCurrentLocalization,
            PrtLocalizationCharacterSet,
            PrtMarkerIndex,
            PrtMarkerMarkTech,
            PsTcpIpAddress,
            BrInfoAlertVersion,
            HpMibAuditVersion,
            LocationSetting,
            ContactSetting
        }

        /// <summary>
        /// Object id to OID. Standard objects carry their instance; the enterprise objects follow
        /// the OIDs of BelriRoPjlExtensions.Id2Oid. Table columns (Entry, column and "Location"
        /// ids without an instance) are prefixes to which callers append a row index.
        /// LocationSetting and ContactSetting are the same objects as SysLocation and SysContact,
        /// so Oid2Id gives those two for their OIDs.
        /// </summary>
        private static readonly Dictionary<MibId, string> Id2Oid = new Dictionary<MibId, string>
        {
            { MibId.SysName, "1.3.6.1.2.1.1.5.0" }, // SNMPv2-MIB sysName.0
            { MibId.SysLocation, "1.3.6.1.2.1.1.6.0" }, // SNMPv2-MIB sysLocation.0
            { MibId.SysContact, "1.3.6.1.2.1.1.4.0" }, // SNMPv2-MIB sysContact.0
            { MibId.HrDeviceDescr, "1.3.6.1.2.1.25.3.2.1.3.1" }, // HOST-RESOURCES-MIB hrDeviceDescr.1
            { MibId.SerialNumber, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.1.0" }, // brInfoSerialNumber.0 (BelriRoPjlExtensions)
            { MibId.PageCount, "1.3.6.1.2.1.43.10.2.1.4.1.1" }, // Printer-MIB prtMarkerLifeCount.1.1
            { MibId.IfPhysAddress1, "1.3.6.1.2.1.2.2.1.6.1" }, // IF-MIB ifPhysAddress.1
            { MibId.IfPhysAddress2, "1.3.6.1.2.1.2.2.1.6.2" }, // IF-MIB ifPhysAddress.2
            { MibId.BrInfoDeviceRomVersion, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.17.0" }, // brInfoDeviceRomVersion.0 (BelriRoPjlExtensions)
            { MibId.PrtInterpreterVersion, "1.3.6.1.2.1.43.15.1.1.6.1.1" }, // Printer-MIB prtInterpreterVersion.1.1
            { MibId.NortificationGroup, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.58.1.1.2.1" }, // first row of the notification group table (BelriRoPjlExtensions)
            { MibId.MaintenanceInfo, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0" }, // brInfoMaintenance.0 (BelriRoPjlExtensions)
            { MibId.ReplaceCount, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.20.0" }, // replace count log (BelriRoPjlExtensions)
            { MibId.StatusStrings, "1.3.6.1.2.1.43.18.1.1.8.1.1" }, // Printer-MIB prtAlertDescription.1.1, the text of the first alert
            { MibId.InfoCounter, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.10.0" }, // brInfoCounter.0 (BelriRoPjlExtensions)
            { MibId.InfoNextCare, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.11.0" }, // next care log (BelriRoPjlExtensions)
            { MibId.InfoJamCount, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.21.0" }, // jam count log (BelriRoPjlExtensions)
            { MibId.InfoCoverage, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.18.0" }, // coverage log (BelriRoPjlExtensions)
            { MibId.PrtGeneralSerialNumber, "1.3.6.1.2.1.43.5.1.1.17.1" }, // Printer-MIB prtGeneralSerialNumber.1
            { MibId.PrtMarkerSuppliesEntry, "1.3.6.1.2.1.43.11.1.1" }, // Printer-MIB prtMarkerSuppliesEntry, walked as a subtree
            { MibId.PrtMarkerColorantEntry, "1.3.6.1.2.1.43.12.1.1" }, // Printer-MIB prtMarkerColorantEntry, walked as a subtree
            { MibId.PrtMarkerSuppliesType, "1.3.6.1.2.1.43.11.1.1.5" }, // column; callers append the row index ".1.n"
            { MibId.PrtMarkerSuppliesDescription, "1.3.6.1.2.1.43.11.1.1.6" }, // column
            { MibId.PrtMarkerSuppliesSupplyUnit, "1.3.6.1.2.1.43.11.1.1.7" }, // column
            { MibId.PrtMarkerSuppliesMaxCapacity, "1.3.6.1.2.1.43.11.1.1.8" }, // column
            { MibId.PrintPagesFuncType1, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.2.1" }, // function count table (BelriRoPjlExtensions)
            { MibId.PrintPagesFuncType2, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.2.2" },
            { MibId.PrintPagesFuncType3, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.2.3" },
            { MibId.PrintPagesFuncType4, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.2.4" },
            { MibId.PrintPagesFuncType5, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.2.5" },
            { MibId.PrintPagesFuncType6, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.2.6" },
            { MibId.PrintPagesFuncType7, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.2.7" },
            { MibId.PrintPagesFuncType8, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.2.8" },
            { MibId.PrintPagesFuncType9, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.2.9" },
            { MibId.PrintPagesFuncType10, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.2.10" },
            { MibId.PrintPagesFuncType11, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.2.11" },
            { MibId.PrintPagesFuncType12, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.2.12" },
            { MibId.PrintPagesFuncType13, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.2.13" },
            { MibId.PrintPagesFuncType14, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.2.14" },
            { MibId.PrintPagesFuncType15, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.2.15" },
            { MibId.PrintPagesFuncType16, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.2.16" },
            { MibId.PrintPagesFuncType17, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.2.17" },
            { MibId.PrintPagesFuncType18, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.2.18" },
            { MibId.PrintPagesFuncType19, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.2.19" },
            { MibId.PrintPagesFuncType20, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.2.20" },
            { MibId.PrintPagesFuncType21, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.2.21" },
            { MibId.PrintPagesFuncType22, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.2.22" },
            { MibId.PrintPagesFuncType23, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.2.23" },
            { MibId.PrintPagesFuncType24, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.2.24" },
            { MibId.PrintPagesFuncType25, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.2.25" },
            { MibId.PrintPagesFuncCounter1, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.1" },
            { MibId.PrintPagesFuncCounter2, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2" },
            { MibId.PrintPagesFuncCounter3, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.3" },
            { MibId.PrintPagesFuncCounter4, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.4" },
            { MibId.PrintPagesFuncCounter5, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.5" },
            { MibId.PrintPagesFuncCounter6, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.6" },
            { MibId.PrintPagesFuncCounter7, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.7" },
            { MibId.PrintPagesFuncCounter8, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.8" },
            { MibId.PrintPagesFuncCounter9, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.9" },
            { MibId.PrintPagesFuncCounter10, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.10" },
            { MibId.PrintPagesFuncCounter11, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.11" },
            { MibId.PrintPagesFuncCounter12, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.12" },
            { MibId.PrintPagesFuncCounter13, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.13" },
            { MibId.PrintPagesFuncCounter14, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.14" },
            { MibId.PrintPagesFuncCounter15, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.15" },
            { MibId.PrintPagesFuncCounter16, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.16" },
            { MibId.PrintPagesFuncCounter17, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.17" },
            { MibId.PrintPagesFuncCounter18, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.18" },
            { MibId.PrintPagesFuncCounter19, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.19" },
            { MibId.PrintPagesFuncCounter20, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.20" },
            { MibId.PrintPagesFuncCounter21, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.21" },
            { MibId.PrintPagesFuncCounter22, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.22" },
            { MibId.PrintPagesFuncCounter23, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.23" },
            { MibId.PrintPagesFuncCounter24, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.24" },
            { MibId.PrintPagesFuncCounter25, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.25" },
            { MibId.PrtMarkerSuppliesLevel, "1.3.6.1.2.1.43.11.1.1.9" }, // column
            { MibId.PrtMarkerColorantValue, "1.3.6.1.2.1.43.12.1.1.4" }, // column
            { MibId.AlertLocationStatus1, "1.3.6.1.2.1.43.18.1.1.6.1.1" }, // Printer-MIB prtAlertLocation.1.1, holds the status code
            { MibId.AlertLocationStatus2, "1.3.6.1.2.1.43.18.1.1.6.1.2" },
            { MibId.AlertLocationStatus3, "1.3.6.1.2.1.43.18.1.1.6.1.3" },
            { MibId.AlertLocationStatus4, "1.3.6.1.2.1.43.18.1.1.6.1.4" },
            { MibId.AlertLocationStatus5, "1.3.6.1.2.1.43.18.1.1.6.1.5" },
            { MibId.AlertLocationStatus6, "1.3.6.1.2.1.43.18.1.1.6.1.6" },
            { MibId.AlertLocationStatus7, "1.3.6.1.2.1.43.18.1.1.6.1.7" },
            { MibId.AlertLocationStatus8, "1.3.6.1.2.1.43.18.1.1.6.1.8" },
            { MibId.AlertLocationStatus9, "1.3.6.1.2.1.43.18.1.1.6.1.9" },
            { MibId.AlertLocationStatus10, "1.3.6.1.2.1.43.18.1.1.6.1.10" },
            { MibId.ErrorHistoryDescription1, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.51.2.1.2.1" }, // error history table (BelriRoPjlExtensions)
            { MibId.ErrorHistoryDescription2, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.51.2.1.2.2" },
            { MibId.ErrorHistoryDescription3, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.51.2.1.2.3" },
            { MibId.ErrorHistoryDescription4, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.51.2.1.2.4" },
            { MibId.ErrorHistoryDescription5, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.51.2.1.2.5" },
            { MibId.ErrorHistoryDescription6, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.51.2.1.2.6" },
            { MibId.ErrorHistoryDescription7, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.51.2.1.2.7" },
            { MibId.ErrorHistoryDescription8, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.51.2.1.2.8" },
            { MibId.ErrorHistoryDescription9, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.51.2.1.2.9" },
            { MibId.ErrorHistoryDescription10, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.51.2.1.2.10" },
            { MibId.ErrorHistoryDescriptionPageCount1, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.51.2.1.3.1" },
            { MibId.ErrorHistoryDescriptionPageCount2, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.51.2.1.3.2" },
            { MibId.ErrorHistoryDescriptionPageCount3, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.51.2.1.3.3" },
            { MibId.ErrorHistoryDescriptionPageCount4, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.51.2.1.3.4" },
            { MibId.ErrorHistoryDescriptionPageCount5, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.51.2.1.3.5" },
            { MibId.ErrorHistoryDescriptionPageCount6, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.51.2.1.3.6" },
            { MibId.ErrorHistoryDescriptionPageCount7, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.51.2.1.3.7" },
            { MibId.ErrorHistoryDescriptionPageCount8, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.51.2.1.3.8" },
            { MibId.ErrorHistoryDescriptionPageCount9, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.51.2.1.3.9" },
            { MibId.ErrorHistoryDescriptionPageCount10, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.51.2.1.3.10" },
            { MibId.PrintPagesPaperSize1, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2.1" }, // print pages table (BelriRoPjlExtensions, MachineLogScenario)
            { MibId.PrintPagesPaperSize2, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2.2" },
            { MibId.PrintPagesPaperSize3, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2.3" },
            { MibId.PrintPagesPaperSize4, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2.4" },
            { MibId.PrintPagesPaperSize5, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2.5" },
            { MibId.PrintPagesPaperSize6, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2.6" },
            { MibId.PrintPagesPaperSize7, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2.7" },
            { MibId.PrintPagesPaperSize8, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2.8" },
            { MibId.PrintPagesPaperSize9, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2.9" },
            { MibId.PrintPagesPaperSize10, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2.10" },
            { MibId.PrintPages1, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.1" },
            { MibId.PrintPages2, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.2" },
            { MibId.PrintPages3, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.3" },
            { MibId.PrintPages4, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.4" },
            { MibId.PrintPages5, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.5" },
            { MibId.PrintPages6, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.6" },
            { MibId.PrintPages7, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.7" },
            { MibId.PrintPages8, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.8" },
            { MibId.PrintPages9, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.9" },
            { MibId.PrintPages10, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.10" },
            { MibId.ScanCountType1, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.2.1" }, // scan count table (BelriRoPjlExtensions)
            { MibId.ScanCountType2, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.2.2" },
            { MibId.ScanCountType3, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.2.3" },
            { MibId.ScanCountType4, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.2.4" },
            { MibId.ScanCountCounter1, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.1" },
            { MibId.ScanCountCounter2, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.2" },
            { MibId.ScanCountCounter3, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.3" },
            { MibId.ScanCountCounter4, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.4" },
            { MibId.BrScanCountIndexCount, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.1.0" }, // (BelriRoPjlExtensions)
            { MibId.PrtAlertIndex, "1.3.6.1.2.1.43.18.1.1.1.1" }, // Printer-MIB prtAlertIndex column of device 1; callers append ".n"
            { MibId.PrtAlertLocation, "1.3.6.1.2.1.43.18.1.1.6.1" }, // Printer-MIB prtAlertLocation column of device 1
            { MibId.PrtGeneralCurrentLocalization, "1.3.6.1.2.1.43.5.1.1.2.1" }, // Printer-MIB prtGeneralCurrentLocalization.1
            { MibId.PrtLocalizationCharacterSet, "1.3.6.1.2.1.43.7.1.1.4.1" }, // Printer-MIB prtLocalizationCharacterSet column of device 1; callers append ".n"
            { MibId.PrtMarkerIndex, "1.3.6.1.2.1.43.10.2.1.1.1.1" }, // Printer-MIB prtMarkerIndex.1.1
            { MibId.PrtMarkerMarkTech, "1.3.6.1.2.1.43.10.2.1.2.1.1" }, // Printer-MIB prtMarkerMarkTech.1.1
            { MibId.PsTcpIpAddress, "1.3.6.1.4.1.1240.2.3.4.5.2.3.0" }, // print server IP address (DeviceProxyMibDataFilter)
            { MibId.BrInfoAlertVersion, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.90.0" }, // no OID in the code: placed in the same enterprise subtree
            { MibId.HpMibAuditVersion, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.91.0" }, // no OID in the code: placed in the same enterprise subtree
            { MibId.LocationSetting, "1.3.6.1.2.1.1.6.0" }, // the location stored for a proxied device is its sysLocation
            { MibId.ContactSetting, "1.3.6.1.2.1.1.4.0" }, // the contact stored for a proxied device is its sysContact
        };

        // First id wins for an OID listed twice (the Setting aliases).
        private static readonly Dictionary<string, MibId> Oid2IdTable = Id2Oid
            .GroupBy(x => x.Value)
            .ToDictionary(g => g.Key, g => g.First().Key);

        /// <summary>
        /// HP Roman-8 bytes 0xA0..0xFF as ISO-8859-1 bytes. Characters that Latin-1 lacks become
        /// '?'. Bytes below 0xA0 are the same in both.
        /// </summary>
        private static readonly byte[] Roman8ToLatin1 =
        {
            0xA0, 0xC0, 0xC2, 0xC8, 0xCA, 0xCB, 0xCE, 0xCF, 0xB4, 0x3F, 0x3F, 0xA8, 0x3F, 0xD9, 0xDB, 0x3F,
            0xAF, 0xDD, 0xFD, 0xB0, 0xC7, 0xE7, 0xD1, 0xF1, 0xA1, 0xBF, 0xA4, 0xA3, 0xA5, 0xA7, 0x3F, 0xA2,
            0xE2, 0xEA, 0xF4, 0xFB, 0xE1, 0xE9, 0xF3, 0xFA, 0xE0, 0xE8, 0xF2, 0xF9, 0xE4, 0xEB, 0xF6, 0xFC,
            0xC5, 0xEE, 0xD8, 0xC6, 0xE5, 0xED, 0xF8, 0xE6, 0xC4, 0xEC, 0xD6, 0xDC, 0xC9, 0xEF, 0xDF, 0xD4,
            0xC1, 0xC3, 0xE3, 0xD0, 0xF0, 0xCD, 0xCC, 0xD3, 0xD2, 0xD5, 0xF5, 0x3F, 0x3F, 0xDA, 0x3F, 0xFF,
            0xDE, 0xFE, 0xB7, 0xB5, 0xB6, 0xBE, 0x3F, 0xBC, 0xBD, 0xAA, 0xBA, 0xAB, 0x3F, 0xBB, 0xB1, 0x3F,
        };

        public static string ConvertMibId2Oid(MibId id)
        {
            return Id2Oid[id];
        }

        /// <summary>
        /// Exact match only: a row OID below a column prefix gives Unknown. A leading dot is
        /// ignored.
        /// </summary>
        public static MibId Oid2Id(string oid)
        {
            MibId id;
            if (oid != null && Oid2IdTable.TryGetValue(oid.TrimStart('.'), out id))
            {
                return id;
            }
            return MibId.Unknown;
        }

        /// <summary>
        /// Reads a decimal integer such as a notification group id. Null or text that is not a
        /// number gives -1, which the callers treat as "no alert".
        /// </summary>
        public static int ConvInt(string value)
        {
            int ret;
            if (value != null && int.TryParse(value.Trim().Trim('"'), out ret))
            {
                return ret;
            }
            return -1;
        }

        /// <summary>
        /// Turns a prtLocalizationCharacterSet value (an IANA charset number) into the enum; a
        /// number the enum does not name gives Unknown.
        /// </summary>
        public static CharsetRfc3808 GetCharCode(string charCode)
        {
            int code;
            if (charCode != null && int.TryParse(charCode.Trim(), out code) && Enum.IsDefined(typeof(CharsetRfc3808), code))
            {
                return (CharsetRfc3808)code;
            }
            return CharsetRfc3808.Unknown;
        }

        /// <summary>
        /// Converts one byte between HP Roman-8 and ISO-8859-1 when the charset is Roman8: from
        /// the device (toDevice false) Roman-8 becomes Latin-1, and toDevice true goes back. Any
        /// other charset leaves the byte as it is.
        /// </summary>
        public static byte ConvertCharacter(byte c, bool toDevice, CharsetRfc3808 charset)
        {
            if (charset != CharsetRfc3808.Roman8 || c < 0xA0)
            {
                return c;
            }
            if (!toDevice)
            {
                return Roman8ToLatin1[c - 0xA0];
            }
            var index = Array.IndexOf(Roman8ToLatin1, c);
            return index < 0 ? (byte)'?' : (byte)(index + 0xA0);
        }

        /// <summary>
        /// Decodes a string the device sent in its own charset. With the charset unknown the
        /// text as read (value) is kept; otherwise the raw bytes in hexString are decoded, and if
        /// they cannot be, value is kept.
        /// </summary>
        public static string ConvLocalizationCharsetString(string value, string hexString, CharsetRfc3808 rfc)
        {
            if (rfc == CharsetRfc3808.Unknown)
            {
                return value;
            }
            return ConvLocalizationCharsetStringByDeviceEncoding(value, hexString, rfc);
        }

        /// <summary>
        /// Always decodes hexString, in the charset given; an unknown charset uses the system
        /// code page, as the PJL text does. Trailing NULs are dropped. Empty or broken hex gives
        /// value back.
        /// </summary>
        public static string ConvLocalizationCharsetStringByDeviceEncoding(string value, string hexString, CharsetRfc3808 charset)
        {
            if (string.IsNullOrEmpty(hexString) || hexString.Length % 2 != 0)
            {
                return value;
            }
            byte[] bytes;
            try
            {
                bytes = LogMibParser.ConvBytes(hexString);
            }
            catch (FormatException)
            {
                return value;
            }
            bytes = bytes.Select(x => ConvertCharacter(x, false, charset)).ToArray();
            return GetEncoding(charset).GetString(bytes).TrimEnd('\0');
        }

        private static Encoding GetEncoding(CharsetRfc3808 charset)
        {
            switch (charset)
            {
                case CharsetRfc3808.IsoLatin1:
                case CharsetRfc3808.Roman8:
                    return Encoding.GetEncoding(28591);
                case CharsetRfc3808.IsoLatin2:
                    return Encoding.GetEncoding(28592);
                case CharsetRfc3808.IsoLatinCyrillic:
                    return Encoding.GetEncoding(28595);
                case CharsetRfc3808.IsoLatin5:
                    return Encoding.GetEncoding(28599);
                case CharsetRfc3808.Shiftjis:
                    return Encoding.GetEncoding(932);
                case CharsetRfc3808.Utf8:
                    return Encoding.UTF8;
                default:
                    return Encoding.Default;
            }
        }
    }
}
