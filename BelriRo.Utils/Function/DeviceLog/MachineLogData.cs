/*
 * Translates device-reported PJL identifiers into string log keys and collects one device's log
 * values under those keys. Pjlid2Logid maps each PjlUtil.PjlId to a key from MachineLogConstants,
 * and LogPjlPropeties tags the same ids with the category names they belong to. Both tables are
 * static, so every MachineLogData instance shares them. Only the Data dictionary is per instance:
 * Set inserts or replaces a value, Clear empties it, and Size counts it. A caller can look up an
 * id's key in Pjlid2Logid and its categories in LogPjlPropeties, then store the value with Set.
 */
using BelriRo.Utils.CommonLib.PJL;
using System.Collections.Generic;

namespace BelriRo.Utils.Function.DeviceLog
{
    /// <summary>
    /// One instance holds the values gathered for one log. The static lookup tables are initialised
    /// once, the first time the type is used, and never change unless a caller edits them, since
    /// they are public mutable fields.
    /// </summary>
    public class MachineLogData
    {
        /// <summary>
        /// Maps a PJL id to the string key under which its value is stored in Data. The collection
        /// initializer calls Add for each entry, so a repeated PjlId would throw ArgumentException
        /// during type initialisation, and the first use of MachineLogData would then fail with
        /// TypeInitializationException. Several ids share one key: TonerInkReplaceCount and
        /// BkTonerInkReplaceCount both give "replace_toner_black", WasteTonerBoxReplaceCount and
        /// WasteTankReplaceCount both give "replace_wastetonerbox", TonerInkRemainingLife and
        /// KTonerInkRemainingLife both give "remain_toner_black", and Coverage and BkCoverage both
        /// give "coverage_black". The map therefore cannot be inverted without losing ids, and
        /// values for paired ids land on the same Data entry.
        /// </summary>
        public static Dictionary<PjlUtil.PjlId, string> Pjlid2Logid = new Dictionary<PjlUtil.PjlId, string> {
            { PjlUtil.PjlId.RomVersion, MachineLogConstants.RomVersion },
            { PjlUtil.PjlId.MultiStatus, MachineLogConstants.Multistatus },
            { PjlUtil.PjlId.TotalPageCount, MachineLogConstants.TotalPageCount },
            { PjlUtil.PjlId.ColorPageCount, MachineLogConstants.ColorPageCount } ,
			{ PjlUtil.PjlId.MonoPageCount, MachineLogConstants.MonoPageCount },
            { PjlUtil.PjlId.Total2SidedPrintCount, MachineLogConstants.Total2SidedPrintCount },
            { PjlUtil.PjlId.TotalPagesPrintedFax, MachineLogConstants.TotalPagesPrintedFax },
            { PjlUtil.PjlId.TotalPagesPrintedColorFax, MachineLogConstants.TotalPagesPrintedColorFax },
            { PjlUtil.PjlId.TotalPagesPrintedMonoFax, MachineLogConstants.TotalPagesPrintedMonoFax },
            { PjlUtil.PjlId.TotalPagesPrinted2SidedFax, MachineLogConstants.TotalPagesPrinted2SidedFax },
            { PjlUtil.PjlId.TotalPagesPrintedCopy, MachineLogConstants.TotalPagesPrintedCopy },
            { PjlUtil.PjlId.TotalPagesPrintedColorCopy, MachineLogConstants.TotalPagesPrintedColorCopy },
            { PjlUtil.PjlId.TotalPagesPrintedMonoCopy, MachineLogConstants.TotalPagesPrintedMonoCopy },
            { PjlUtil.PjlId.TotalPagesPrinted2SidedCopy, MachineLogConstants.TotalPagesPrinted2SidedCopy },
            { PjlUtil.PjlId.TotalPagesPrintedPcPrint, MachineLogConstants.TotalPagesPrintedPcPrint },
            { PjlUtil.PjlId.TotalPagesPrintedColorPcPrint, MachineLogConstants.TotalPagesPrintedColorPcPrint },
            { PjlUtil.PjlId.TotalPagesPrintedMonoPcPrint, MachineLogConstants.TotalPagesPrintedMonoPcPrint },
            { PjlUtil.PjlId.TotalPagesPrinted2SidedPcPrint, MachineLogConstants.TotalPagesPrinted2SidedPcPrint },
            { PjlUtil.PjlId.TotalPagesPrintedOtherPrint, MachineLogConstants.TotalPagesPrintedOtherPrint },
            { PjlUtil.PjlId.TotalPagesPrinted2SidedOtherPrint, MachineLogConstants.TotalPagesPrinted2SidedOtherPrint },
            { PjlUtil.PjlId.TotalPagesScanned, MachineLogConstants.TotalPagesScanned },
            { PjlUtil.PjlId.TotalPagesScannedAdf1Sided, MachineLogConstants.TotalPagesScannedAdf1Sided },
            { PjlUtil.PjlId.TotalPagesScannedAdf2Sided, MachineLogConstants.TotalPagesScannedAdf2Sided },
            { PjlUtil.PjlId.TotalPagesScannedFlatbed, MachineLogConstants.TotalPagesScannedFlatbed },
			{ PjlUtil.PjlId.PrintPageCount, MachineLogConstants.PrintPageCount },
            { PjlUtil.PjlId.DrumUnitRemainingLife, MachineLogConstants.DrumUnitRemainingLife },
            { PjlUtil.PjlId.DrumUnitBkRemainingLife, MachineLogConstants.DrumUnitBkRemainingLife },
            { PjlUtil.PjlId.DrumUnitCRemainingLife, MachineLogConstants.DrumUnitCRemainingLife },
            { PjlUtil.PjlId.DrumUnitMRemainingLife, MachineLogConstants.DrumUnitMRemainingLife },
            { PjlUtil.PjlId.DrumUnitYRemainingLife, MachineLogConstants.DrumUnitYRemainingLife },
            { PjlUtil.PjlId.PaperFeedingKit1RemainingLife, MachineLogConstants.PaperFeedingKit1RemainingLife },
            { PjlUtil.PjlId.PaperFeedingKit2RemainingLife, MachineLogConstants.PaperFeedingKit2RemainingLife },
            { PjlUtil.PjlId.PaperFeedingKit3RemainingLife, MachineLogConstants.PaperFeedingKit3RemainingLife },
            { PjlUtil.PjlId.PaperFeedingKit4RemainingLife, MachineLogConstants.PaperFeedingKit4RemainingLife },
            { PjlUtil.PjlId.PaperFeedingKit5RemainingLife, MachineLogConstants.PaperFeedingKit5RemainingLife },
            { PjlUtil.PjlId.PaperFeedingKitMpRemainingLife, MachineLogConstants.PaperFeedingKitMpRemainingLife },
            { PjlUtil.PjlId.FuserUnitRemainingLife, MachineLogConstants.FuserUnitRemainingLife },
            { PjlUtil.PjlId.BeltUnitRemainingLife, MachineLogConstants.BeltUnitRemainingLife },
            { PjlUtil.PjlId.LaserUnitRemainingLife, MachineLogConstants.LaserUnitRemainingLife },
            { PjlUtil.PjlId.DrumCount, MachineLogConstants.DrumCount },
            { PjlUtil.PjlId.DrumCountBk, MachineLogConstants.DrumCountBk },
            { PjlUtil.PjlId.DrumCountC, MachineLogConstants.DrumCountC },
            { PjlUtil.PjlId.DrumCountM, MachineLogConstants.DrumCountM },
            { PjlUtil.PjlId.DrumCountY, MachineLogConstants.DrumCountY },
            { PjlUtil.PjlId.TonerInkReplaceCount, MachineLogConstants.TonerInkBkReplaceCount },
            { PjlUtil.PjlId.BkTonerInkReplaceCount, MachineLogConstants.TonerInkBkReplaceCount },
            { PjlUtil.PjlId.CTonerInkReplaceCount, MachineLogConstants.TonerInkCReplaceCount },
            { PjlUtil.PjlId.MTonerInkReplaceCount, MachineLogConstants.TonerInkMReplaceCount },
            { PjlUtil.PjlId.YTonerInkReplaceCount, MachineLogConstants.TonerInkYReplaceCount },
            { PjlUtil.PjlId.DrumUnitReplaceCount, MachineLogConstants.DrumUnitReplaceCount },
            { PjlUtil.PjlId.DrumUnitBkReplaceCount, MachineLogConstants.DrumUnitBkReplaceCount },
            { PjlUtil.PjlId.DrumUnitCReplaceCount, MachineLogConstants.DrumUnitCReplaceCount },
            { PjlUtil.PjlId.DrumUnitMReplaceCount, MachineLogConstants.DrumUnitMReplaceCount },
            { PjlUtil.PjlId.DrumUnitYReplaceCount, MachineLogConstants.DrumUnitYReplaceCount },
            { PjlUtil.PjlId.PaperFeedingKit1ReplaceCount, MachineLogConstants.PaperFeedingKit1ReplaceCount },
            { PjlUtil.PjlId.PaperFeedingKit2ReplaceCount, MachineLogConstants.PaperFeedingKit2ReplaceCount },
            { PjlUtil.PjlId.PaperFeedingKit3ReplaceCount, MachineLogConstants.PaperFeedingKit3ReplaceCount },
            { PjlUtil.PjlId.PaperFeedingKit4ReplaceCount, MachineLogConstants.PaperFeedingKit4ReplaceCount },
            { PjlUtil.PjlId.PaperFeedingKit5ReplaceCount, MachineLogConstants.PaperFeedingKit5ReplaceCount },
            { PjlUtil.PjlId.PaperFeedingKitMpReplaceCount, MachineLogConstants.PaperFeedingKitMpReplaceCount },
            { PjlUtil.PjlId.FuserUnitReplaceCount, MachineLogConstants.FuserUnitReplaceCount },
            { PjlUtil.PjlId.WasteTonerBoxReplaceCount, MachineLogConstants.WasteTonerBoxWasteTankReplaceCount },
            { PjlUtil.PjlId.WasteTankReplaceCount, MachineLogConstants.WasteTonerBoxWasteTankReplaceCount },
            { PjlUtil.PjlId.BeltUnitReplaceCount, MachineLogConstants.BeltUnitReplaceCount },
            { PjlUtil.PjlId.LaserUnitReplaceCount, MachineLogConstants.LaserUnitReplaceCount },
            { PjlUtil.PjlId.JamMpManual, MachineLogConstants.JamMpManual },
            { PjlUtil.PjlId.JamTray1, MachineLogConstants.JamTray1 },
            { PjlUtil.PjlId.JamTray2, MachineLogConstants.JamTray2 },
            { PjlUtil.PjlId.JamTray3, MachineLogConstants.JamTray3 },
            { PjlUtil.PjlId.JamTray4, MachineLogConstants.JamTray4 },
            { PjlUtil.PjlId.JamTray5, MachineLogConstants.JamTray5 },
            { PjlUtil.PjlId.JamInside, MachineLogConstants.JamInside },
            { PjlUtil.PjlId.JamRear, MachineLogConstants.JamRear },
            { PjlUtil.PjlId.Jam2Sided, MachineLogConstants.Jam2Sided },
            { PjlUtil.PjlId.JamTotal, MachineLogConstants.JamTotal },
            { PjlUtil.PjlId.JamAdf1Sided, MachineLogConstants.JamAdf1Sided },
            { PjlUtil.PjlId.JamAdf2Sided, MachineLogConstants.JamAdf2Sided },
            { PjlUtil.PjlId.JamMxRearCover, MachineLogConstants.JamMxRearCover },
            { PjlUtil.PjlId.JamMx1, MachineLogConstants.JamMx1 },
            { PjlUtil.PjlId.JamMx2, MachineLogConstants.JamMx2 },
            { PjlUtil.PjlId.JamMx3, MachineLogConstants.JamMx3 },
            { PjlUtil.PjlId.JamMx4, MachineLogConstants.JamMx4 },
            { PjlUtil.PjlId.ErrorHistory, MachineLogConstants.ErrorHistory },
            { PjlUtil.PjlId.TonerInkRemainingLife, MachineLogConstants.TonerInkBkRemainingLife },
            { PjlUtil.PjlId.KTonerInkRemainingLife, MachineLogConstants.TonerInkBkRemainingLife },
            { PjlUtil.PjlId.CTonerInkRemainingLife, MachineLogConstants.TonerInkCRemainingLife },
            { PjlUtil.PjlId.MTonerInkRemainingLife, MachineLogConstants.TonerInkMRemainingLife },
            { PjlUtil.PjlId.YTonerInkRemainingLife, MachineLogConstants.TonerInkYRemainingLife },
            { PjlUtil.PjlId.Coverage, MachineLogConstants.CoverageBk },
            { PjlUtil.PjlId.BkCoverage, MachineLogConstants.CoverageBk },
            { PjlUtil.PjlId.CCoverage, MachineLogConstants.CoverageC },
            { PjlUtil.PjlId.MCoverage, MachineLogConstants.CoverageM },
            { PjlUtil.PjlId.YCoverage, MachineLogConstants.CoverageY },
            { PjlUtil.PjlId.Status, MachineLogConstants.Status }
        };
        /// <summary>
        /// Gives each PJL id the set of category names it belongs to. The categories are RomVersion
        /// in "CM", status ids in "ST", page and scan counters in "PC", remaining-life ids in
        /// "CRD", drum and replacement counters in "CRC", jams in "JC", error history in "EH",
        /// toner or ink remaining life in "ITRL", and coverage in "CCV". Every entry here holds
        /// exactly one category, though the HashSet type would allow several. The keys are the same
        /// ids, in the same order, as in Pjlid2Logid. When adding an id, add it to both tables:
        /// reading a missing key through the indexer throws KeyNotFoundException, while TryGetValue
        /// returns false.
        /// </summary>
        public static Dictionary<PjlUtil.PjlId, PjlProperty> LogPjlPropeties = new Dictionary<PjlUtil.PjlId, PjlProperty>
        {
            { PjlUtil.PjlId.RomVersion, new PjlProperty() {LogCategories=new HashSet<string>(){  "CM"}} },
            { PjlUtil.PjlId.MultiStatus, new PjlProperty() {LogCategories=new HashSet<string>(){  "ST"}} },
            { PjlUtil.PjlId.TotalPageCount, new PjlProperty() {LogCategories=new HashSet<string>(){  "PC"}} },
            { PjlUtil.PjlId.ColorPageCount, new PjlProperty() {LogCategories=new HashSet<string>(){  "PC"}} } ,
            { PjlUtil.PjlId.MonoPageCount, new PjlProperty() {LogCategories=new HashSet<string>(){  "PC"}} },
            { PjlUtil.PjlId.Total2SidedPrintCount, new PjlProperty() {LogCategories=new HashSet<string>(){  "PC"}} },
            { PjlUtil.PjlId.TotalPagesPrintedFax, new PjlProperty() {LogCategories=new HashSet<string>(){  "PC"}} },
            { PjlUtil.PjlId.TotalPagesPrintedColorFax, new PjlProperty() {LogCategories=new HashSet<string>(){  "PC"}} },
            { PjlUtil.PjlId.TotalPagesPrintedMonoFax, new PjlProperty() {LogCategories=new HashSet<string>(){  "PC"}} },
            { PjlUtil.PjlId.TotalPagesPrinted2SidedFax, new PjlProperty() {LogCategories=new HashSet<string>(){  "PC"}} },
            { PjlUtil.PjlId.TotalPagesPrintedCopy, new PjlProperty() {LogCategories=new HashSet<string>(){  "PC"}} },
            { PjlUtil.PjlId.TotalPagesPrintedColorCopy, new PjlProperty() {LogCategories=new HashSet<string>(){  "PC"}} },
            { PjlUtil.PjlId.TotalPagesPrintedMonoCopy, new PjlProperty() {LogCategories=new HashSet<string>(){  "PC"}} },
            { PjlUtil.PjlId.TotalPagesPrinted2SidedCopy, new PjlProperty() {LogCategories=new HashSet<string>(){  "PC"}} },
            { PjlUtil.PjlId.TotalPagesPrintedPcPrint, new PjlProperty() {LogCategories=new HashSet<string>(){  "PC"}} },
            { PjlUtil.PjlId.TotalPagesPrintedColorPcPrint, new PjlProperty() {LogCategories=new HashSet<string>(){  "PC"}} },
            { PjlUtil.PjlId.TotalPagesPrintedMonoPcPrint, new PjlProperty() {LogCategories=new HashSet<string>(){  "PC"}} },
            { PjlUtil.PjlId.TotalPagesPrinted2SidedPcPrint, new PjlProperty() {LogCategories=new HashSet<string>(){  "PC"}} },
            { PjlUtil.PjlId.TotalPagesPrintedOtherPrint, new PjlProperty() {LogCategories=new HashSet<string>(){  "PC"}} },
            { PjlUtil.PjlId.TotalPagesPrinted2SidedOtherPrint, new PjlProperty() {LogCategories=new HashSet<string>(){  "PC"}} },
            { PjlUtil.PjlId.TotalPagesScanned, new PjlProperty() {LogCategories=new HashSet<string>(){  "PC"}} },
            { PjlUtil.PjlId.TotalPagesScannedAdf1Sided, new PjlProperty() {LogCategories=new HashSet<string>(){  "PC"}} },
            { PjlUtil.PjlId.TotalPagesScannedAdf2Sided, new PjlProperty() {LogCategories=new HashSet<string>(){  "PC"}} },
            { PjlUtil.PjlId.TotalPagesScannedFlatbed, new PjlProperty() {LogCategories=new HashSet<string>(){  "PC"}} },
            { PjlUtil.PjlId.PrintPageCount, new PjlProperty() { LogCategories=new HashSet<string>(){ "PC" } } },
            { PjlUtil.PjlId.DrumUnitRemainingLife, new PjlProperty() {LogCategories=new HashSet<string>(){  "CRD"}} },
            { PjlUtil.PjlId.DrumUnitBkRemainingLife, new PjlProperty() {LogCategories=new HashSet<string>(){  "CRD"}} },
            { PjlUtil.PjlId.DrumUnitCRemainingLife, new PjlProperty() {LogCategories=new HashSet<string>(){  "CRD"}} },
            { PjlUtil.PjlId.DrumUnitMRemainingLife, new PjlProperty() {LogCategories=new HashSet<string>(){  "CRD"}} },
            { PjlUtil.PjlId.DrumUnitYRemainingLife, new PjlProperty() {LogCategories=new HashSet<string>(){  "CRD"}} },
            { PjlUtil.PjlId.PaperFeedingKit1RemainingLife, new PjlProperty() {LogCategories=new HashSet<string>(){  "CRD"}} },
            { PjlUtil.PjlId.PaperFeedingKit2RemainingLife, new PjlProperty() {LogCategories=new HashSet<string>(){  "CRD"}} },
            { PjlUtil.PjlId.PaperFeedingKit3RemainingLife, new PjlProperty() {LogCategories=new HashSet<string>(){  "CRD"}} },
            { PjlUtil.PjlId.PaperFeedingKit4RemainingLife, new PjlProperty() {LogCategories=new HashSet<string>(){  "CRD"}} },
            { PjlUtil.PjlId.PaperFeedingKit5RemainingLife, new PjlProperty() {LogCategories=new HashSet<string>(){  "CRD"}} },
            { PjlUtil.PjlId.PaperFeedingKitMpRemainingLife, new PjlProperty() {LogCategories=new HashSet<string>(){  "CRD"}} },
            { PjlUtil.PjlId.FuserUnitRemainingLife, new PjlProperty() {LogCategories=new HashSet<string>(){  "CRD"}} },
            { PjlUtil.PjlId.BeltUnitRemainingLife, new PjlProperty() {LogCategories=new HashSet<string>(){  "CRD"}} },
            { PjlUtil.PjlId.LaserUnitRemainingLife, new PjlProperty() {LogCategories=new HashSet<string>(){  "CRD"}} },
            { PjlUtil.PjlId.DrumCount, new PjlProperty() {LogCategories=new HashSet<string>(){  "CRC"}} },
            { PjlUtil.PjlId.DrumCountBk, new PjlProperty() {LogCategories=new HashSet<string>(){  "CRC"}} },
            { PjlUtil.PjlId.DrumCountC, new PjlProperty() {LogCategories=new HashSet<string>(){  "CRC"}} },
            { PjlUtil.PjlId.DrumCountM, new PjlProperty() {LogCategories=new HashSet<string>(){  "CRC"}} },
            { PjlUtil.PjlId.DrumCountY, new PjlProperty() { LogCategories = new HashSet<string>() { "CRC" } } },
            { PjlUtil.PjlId.TonerInkReplaceCount, new PjlProperty() { LogCategories = new HashSet<string>() { "CRC" } } },
            { PjlUtil.PjlId.BkTonerInkReplaceCount, new PjlProperty() { LogCategories = new HashSet<string>() { "CRC" } } },
            { PjlUtil.PjlId.CTonerInkReplaceCount, new PjlProperty() { LogCategories = new HashSet<string>() { "CRC" } } },
            { PjlUtil.PjlId.MTonerInkReplaceCount, new PjlProperty() { LogCategories = new HashSet<string>() { "CRC" } } },
            { PjlUtil.PjlId.YTonerInkReplaceCount, new PjlProperty() { LogCategories = new HashSet<string>() { "CRC" } } },
            { PjlUtil.PjlId.DrumUnitReplaceCount, new PjlProperty() {LogCategories=new HashSet<string>(){  "CRC"}} },
            { PjlUtil.PjlId.DrumUnitBkReplaceCount, new PjlProperty() {LogCategories=new HashSet<string>(){  "CRC"}} },
            { PjlUtil.PjlId.DrumUnitCReplaceCount, new PjlProperty() {LogCategories=new HashSet<string>(){  "CRC"}} },
            { PjlUtil.PjlId.DrumUnitMReplaceCount, new PjlProperty() {LogCategories=new HashSet<string>(){  "CRC"}} },
            { PjlUtil.PjlId.DrumUnitYReplaceCount, new PjlProperty() {LogCategories=new HashSet<string>(){  "CRC"}} },
            { PjlUtil.PjlId.PaperFeedingKit1ReplaceCount, new PjlProperty() {LogCategories=new HashSet<string>(){  "CRC"}} },
            { PjlUtil.PjlId.PaperFeedingKit2ReplaceCount, new PjlProperty() {LogCategories=new HashSet<string>(){  "CRC"}} },
            { PjlUtil.PjlId.PaperFeedingKit3ReplaceCount, new PjlProperty() {LogCategories=new HashSet<string>(){  "CRC"}} },
            { PjlUtil.PjlId.PaperFeedingKit4ReplaceCount, new PjlProperty() {LogCategories=new HashSet<string>(){  "CRC"}} },
            { PjlUtil.PjlId.PaperFeedingKit5ReplaceCount, new PjlProperty() {LogCategories=new HashSet<string>(){  "CRC"}} },
            { PjlUtil.PjlId.PaperFeedingKitMpReplaceCount, new PjlProperty() {LogCategories=new HashSet<string>(){  "CRC"}} },
            { PjlUtil.PjlId.FuserUnitReplaceCount, new PjlProperty() { LogCategories = new HashSet<string>() { "CRC" } } },
            { PjlUtil.PjlId.WasteTonerBoxReplaceCount, new PjlProperty() { LogCategories = new HashSet<string>() { "CRC" } } },
            { PjlUtil.PjlId.WasteTankReplaceCount, new PjlProperty() { LogCategories = new HashSet<string>() { "CRC" } } },
            { PjlUtil.PjlId.BeltUnitReplaceCount, new PjlProperty() {LogCategories=new HashSet<string>(){  "CRC"}} },
            { PjlUtil.PjlId.LaserUnitReplaceCount, new PjlProperty() {LogCategories=new HashSet<string>(){  "CRC"}} },
            { PjlUtil.PjlId.JamMpManual, new PjlProperty() {LogCategories=new HashSet<string>(){  "JC"}} },
            { PjlUtil.PjlId.JamTray1, new PjlProperty() {LogCategories=new HashSet<string>(){  "JC"}} },
            { PjlUtil.PjlId.JamTray2, new PjlProperty() {LogCategories=new HashSet<string>(){  "JC"}} },
            { PjlUtil.PjlId.JamTray3, new PjlProperty() {LogCategories=new HashSet<string>(){  "JC"}} },
            { PjlUtil.PjlId.JamTray4, new PjlProperty() {LogCategories=new HashSet<string>(){  "JC"}} },
            { PjlUtil.PjlId.JamTray5, new PjlProperty() {LogCategories=new HashSet<string>(){  "JC"}} },
            { PjlUtil.PjlId.JamInside, new PjlProperty() {LogCategories=new HashSet<string>(){  "JC"}} },
            { PjlUtil.PjlId.JamRear, new PjlProperty() {LogCategories=new HashSet<string>(){  "JC"}} },
            { PjlUtil.PjlId.Jam2Sided, new PjlProperty() {LogCategories=new HashSet<string>(){  "JC"}} },
            { PjlUtil.PjlId.JamTotal, new PjlProperty() {LogCategories=new HashSet<string>(){  "JC"}} },
            { PjlUtil.PjlId.JamAdf1Sided, new PjlProperty() {LogCategories=new HashSet<string>(){  "JC"}} },
            { PjlUtil.PjlId.JamAdf2Sided, new PjlProperty() {LogCategories=new HashSet<string>(){  "JC"}} },
            { PjlUtil.PjlId.JamMxRearCover, new PjlProperty() {LogCategories=new HashSet<string>(){  "JC"}} },
            { PjlUtil.PjlId.JamMx1, new PjlProperty() { LogCategories = new HashSet<string>() { "JC" } } },
            { PjlUtil.PjlId.JamMx2, new PjlProperty() { LogCategories = new HashSet<string>() { "JC" } } },
            { PjlUtil.PjlId.JamMx3, new PjlProperty() { LogCategories = new HashSet<string>() { "JC" } } },
            { PjlUtil.PjlId.JamMx4, new PjlProperty() {LogCategories=new HashSet<string>(){  "JC"}} },
            { PjlUtil.PjlId.ErrorHistory, new PjlProperty() { LogCategories = new HashSet<string>() { "EH" } } },
            { PjlUtil.PjlId.TonerInkRemainingLife, new PjlProperty() { LogCategories = new HashSet<string>() { "ITRL" } } },
            { PjlUtil.PjlId.KTonerInkRemainingLife, new PjlProperty() { LogCategories = new HashSet<string>() { "ITRL" } } },
            { PjlUtil.PjlId.CTonerInkRemainingLife, new PjlProperty() { LogCategories = new HashSet<string>() { "ITRL" } } },
            { PjlUtil.PjlId.MTonerInkRemainingLife, new PjlProperty() { LogCategories = new HashSet<string>() { "ITRL" } } },
            { PjlUtil.PjlId.YTonerInkRemainingLife, new PjlProperty() { LogCategories = new HashSet<string>() { "ITRL" } } },
            { PjlUtil.PjlId.Coverage, new PjlProperty() { LogCategories = new HashSet<string>() { "CCV" } } },
            { PjlUtil.PjlId.BkCoverage, new PjlProperty() { LogCategories = new HashSet<string>() { "CCV" } } },
            { PjlUtil.PjlId.CCoverage, new PjlProperty() { LogCategories = new HashSet<string>() { "CCV" } } },
            { PjlUtil.PjlId.MCoverage, new PjlProperty() { LogCategories = new HashSet<string>() { "CCV" } } },
            { PjlUtil.PjlId.YCoverage, new PjlProperty() { LogCategories = new HashSet<string>() { "CCV" } } },
            { PjlUtil.PjlId.Status, new PjlProperty() {LogCategories=new HashSet<string>(){  "ST"}} }
        };

        /// <summary>
        /// Holds the collected values for this instance, keyed by MachineLogConstants strings. The
        /// default string comparer is ordinal and case-sensitive, so "remain_toner_Yellow" and
        /// "remain_toner_yellow" would be two different entries. The field is public, so code that
        /// calls Data.Add directly skips Set and throws on a key that is already present.
        /// </summary>
        public Dictionary<string, string> Data = new Dictionary<string, string>();

        /// <summary>
        /// Inserts or overwrites. A repeated key keeps a single entry holding the newest value. For
        /// example, Set("coverage_black", "10") followed by Set("coverage_black", "12") leaves one
        /// entry, "12", and Size() returns 1. This is what happens when both Coverage and
        /// BkCoverage are stored through Pjlid2Logid. A null key makes ContainsKey throw
        /// ArgumentNullException, while a null value is stored as is.
        /// </summary>
        public void Set(string key, string value)
        {
            // The lookup decides between replacing and adding, because Add alone would throw
            // ArgumentException on a key that already exists.
            if (Data.ContainsKey(key))
            {
                Data[key] = value;
            }
            else
            {
                // This is reached only when the key is absent, so Add cannot throw for a duplicate
                // here.
                Data.Add(key, value);
            }
        }

        /// <summary>
        /// Empties only this instance's values. The shared static tables Pjlid2Logid and
        /// LogPjlPropeties are left as they are, so they stay usable for the next collection.
        /// </summary>
        public void Clear()
        {
            Data.Clear();
        }

        /// <summary>
        /// Counts distinct keys, not Set calls. Ids that share a log key count once, so Size can be
        /// lower than the number of values written.
        /// </summary>
        public int Size()
        {
            return Data.Count;
        }
        /// <summary>
        /// Carries per-id metadata for LogPjlPropeties. Its only member is the category set.
        /// </summary>
        public class PjlProperty
        {
            /// <summary>
            /// Left null when a PjlProperty is created without an initializer, so code that reads
            /// it on such an instance must check for null. Every entry in LogPjlPropeties assigns a
            /// set containing one category name.
            /// </summary>
            public HashSet<string> LogCategories;
        }
        /// <summary>
        /// Holds the string keys stored in Data. These are const fields, so their values are copied
        /// into any assembly that uses them at compile time, and changing a value requires
        /// recompiling those callers. Many keys here, such as the image counts, the numbered status
        /// and error-history keys and the paper-size page counts, have no PjlId in Pjlid2Logid, so
        /// they reach Data only through a direct Set call.
        /// </summary>
        public class MachineLogConstants
        {
            /// <summary>
            /// Not a measured value. Its upper-case spelling sets it apart from the lower-case data
            /// keys.
            /// </summary>
            public const string ConnectionError = "CONNECTION_ERROR";
            public const string ImageCountBk = "imagecount_black";
            public const string ImageCountC = "imagecount_cyan";
            public const string ImageCountM = "imagecount_magenta";
            public const string ImageCountOfthisdrum = "imagecount_ofthisdrum";
            public const string ImageCountTotal = "imagecount_total";
            public const string ImageCountYellow = "imagecount_yellow";
            public const string ReplacePickupRoller = "replace_pickup_roller";
            public const string ReplaceReverseRoller = "replace_reverse_roller";
            public const string ReplaceSeparationPad = "replace_separation_pad";
            public const string RemainWastetonerbox = "remain_wastetonerbox";
            public const string SysContact = "sys_contact";
            public const string SysLocation = "sys_location";
            public const string SysName = "sys_name";
            public const string Ipaddress = "ipaddress";
            public const string SerialNumber = "serial_number";
            public const string RomVersion = "rom_version";
            public const string Macaddress = "macaddress";
            /// <summary>
            /// The single MultiStatus id maps here. Status1 to Status10 below are separate keys
            /// that share this prefix and add a number.
            /// </summary>
            public const string Multistatus = "status_string";
            public const string Status1 = "status_string1";
            public const string Status2 = "status_string2";
            public const string Status3 = "status_string3";
            public const string Status4 = "status_string4";
            public const string Status5 = "status_string5";
            public const string Status6 = "status_string6";
            public const string Status7 = "status_string7";
            public const string Status8 = "status_string8";
            public const string Status9 = "status_string9";
            public const string Status10 = "status_string10";
            /// <summary>
            /// TotalPageCount maps to this key. PrintPageCount uses the different key
            /// "print_page_count", defined at the end of the class.
            /// </summary>
            public const string TotalPageCount = "page_count";
            public const string ColorPageCount = "color_page_count";
            public const string MonoPageCount = "mono_page_count";
            public const string Total2SidedPrintCount = "total_duplex_print_count";
            public const string TotalCutCount = "cutcount";
            public const string TotalFullCutCount = "full_cutcount";
            /// <summary>
            /// The capitalisation differs from "cutcount" and "full_cutcount" above. Because
            /// lookups are case-sensitive, callers must use this exact string.
            /// </summary>
            public const string TotalHalfCutCount = "Halfcutcount";
            /// <summary>
            /// Mixed case like the line above, and also compared exactly.
            /// </summary>
            public const string TotalPrintLength = "PrintLength";
            public const string TotalPagesPrintedFax = "total_pages_printed_fax";
            public const string TotalPagesPrintedColorFax = "total_pages_printed_color_fax";
            public const string TotalPagesPrintedMonoFax = "total_pages_printed_mono_fax";
            public const string TotalPagesPrinted2SidedFax = "total_pages_printed_2_sided_fax";
            public const string TotalPagesPrintedCopy = "total_pages_printed_copy";
            public const string TotalPagesPrintedColorCopy = "total_pages_printed_color_copy";
            public const string TotalPagesPrintedMonoCopy = "total_pages_printed_mono_copy";
            public const string TotalPagesPrinted2SidedCopy = "total_pages_printed_2_sided_copy";
            public const string TotalPagesPrintedPcPrint = "total_pages_printed_pc_print";
            public const string TotalPagesPrintedColorPcPrint = "total_pages_printed_color_pc_print";
            public const string TotalPagesPrintedMonoPcPrint = "total_pages_printed_mono_pc_print";
            public const string TotalPagesPrinted2SidedPcPrint = "total_pages_printed_2_sided_pc_print";
            public const string TotalPagesPrintedOtherPrint = "total_pages_printed_other_print";
            /// <summary>
            /// The colour and mono other-print keys have no entry in Pjlid2Logid, while
            /// TotalPagesPrintedOtherPrint and TotalPagesPrinted2SidedOtherPrint do.
            /// </summary>
            public const string TotalPagesPrintedColorOtherPrint = "total_pages_printed_color_other_print";
            public const string TotalPagesPrintedMonoOtherPrint = "total_pages_printed_mono_other_print";
            public const string TotalPagesPrinted2SidedOtherPrint = "total_pages_printed_2_sided_other_print";
            public const string TotalPagesPrintedColor2SidedCopy = "total_pages_printed_color_2_sided_copy";
            public const string TotalPagesPrintedMono2SidedCopy = "total_pages_printed_mono_2_sided_copy";
            public const string TotalPagesPrintedColor2SidedPcPrint = "total_pages_printed_color_2_sided_pc_print";
            public const string TotalPagesPrintedMono2SidedPcPrint = "total_pages_printed_mono_2_sided_pc_print";
            public const string TotalPagesPrintedColor2SidedOtherPrint = "total_pages_printed_color_2_sided_other_print";
            public const string TotalPagesPrintedMono2SidedOtherPrint = "total_pages_printed_mono_2_sided_other_print";
            public const string TotalPagesScanned = "total_pages_scanned";
            public const string TotalPagesScannedAdf1Sided = "total_pages_scanned_adf_1_sided";
            public const string TotalPagesScannedAdf2Sided = "total_pages_scanned_adf_2_sided";
            public const string TotalPagesScannedFlatbed = "total_pages_scanned_flatbed";
            /// <summary>
            /// The paper-size page counts are separate keys. The PrintPageCount id maps only to the
            /// general "print_page_count" key.
            /// </summary>
            public const string PrintPageCountA4Letter = "print_page_count_a4_letter";
            public const string PrintPageCountLegalFolio = "print_page_count_legal_folio";
            public const string PrintPageCountB5Exe = "print_page_count_b5_exe";
            public const string PrintPageCountEnvelopes = "print_page_count_envelopes";
            public const string PrintPageCountA5A5L = "print_page_count_a5_a5l";
            public const string PrintPageCountOthers = "print_page_count_others";
            public const string PrintPageCountA3LedgerMono = "print_page_count_a3_ledger_mono";
            public const string PrintPageCountA3LedgerColor = "print_page_count_a3_ledger_color";
            public const string PrintPageCountOtherSizeMono = "print_page_count_other_size_mono";
            public const string PrintPageCountOtherSizeColor = "print_page_count_other_size_color";
            /// <summary>
            /// The remaining-life keys for drum, feeding kits, fuser, belt and laser map from the
            /// ids in the "CRD" category of LogPjlPropeties.
            /// </summary>
            public const string DrumUnitRemainingLife = "remain_drumunit";
            public const string DrumUnitBkRemainingLife = "remain_drumunit_black";
            public const string DrumUnitCRemainingLife = "remain_drumunit_cyan";
            public const string DrumUnitMRemainingLife = "remain_drumunit_magenta";
            public const string DrumUnitYRemainingLife = "remain_drumunit_yellow";
            public const string PaperFeedingKit1RemainingLife = "remain_pfkit1";
            public const string PaperFeedingKit2RemainingLife = "remain_pfkit2";
            public const string PaperFeedingKit3RemainingLife = "remain_pfkit3";
            public const string PaperFeedingKit4RemainingLife = "remain_pfkit4";
            public const string PaperFeedingKit5RemainingLife = "remain_pfkit5";
            public const string PaperFeedingKitMpRemainingLife = "remain_pfkitmp";
            public const string FuserUnitRemainingLife = "remain_fuserunit";
            public const string BeltUnitRemainingLife = "remain_beltunit";
            /// <summary>
            /// Spelled with a capital L, unlike "replace_laserunit". An exact-match lookup with any
            /// other casing will not find it.
            /// </summary>
            public const string LaserUnitRemainingLife = "remain_Laserunit";
            public const string PickupRollerRemainingLife = "remain_pickup_roller";
            public const string SeparationPadRemainingLife = "remain_separation_pad";
            public const string ReverseRollerRemainingLife = "remain_reverse_roller";
            /// <summary>
            /// The drum counts are in the "CRC" category together with the replacement counts, not
            /// in "CRD" with the remaining-life keys.
            /// </summary>
            public const string DrumCount = "drum_count";
            public const string DrumCountBk = "drum_count_bk";
            public const string DrumCountC = "drum_count_c";
            public const string DrumCountM = "drum_count_m";
            public const string DrumCountY = "drum_count_y";
            /// <summary>
            /// Two ids map to this key, TonerInkReplaceCount and BkTonerInkReplaceCount, so
            /// whichever is stored last through Set wins.
            /// </summary>
            public const string TonerInkBkReplaceCount = "replace_toner_black";
            public const string TonerInkCReplaceCount = "replace_toner_cyan";
            public const string TonerInkMReplaceCount = "replace_toner_magenta";
            public const string TonerInkYReplaceCount = "replace_toner_yellow";
            public const string DrumUnitReplaceCount = "replace_drumunit";
            public const string DrumUnitBkReplaceCount = "replace_drumunit_black";
            public const string DrumUnitCReplaceCount = "replace_drumunit_cyan";
            public const string DrumUnitMReplaceCount = "replace_drumunit_magenta";
            public const string DrumUnitYReplaceCount = "replace_drumunit_yellow";
            public const string PaperFeedingKit1ReplaceCount = "replace_pfkit1";
            public const string PaperFeedingKit2ReplaceCount = "replace_pfkit2";
            public const string PaperFeedingKit3ReplaceCount = "replace_pfkit3";
            public const string PaperFeedingKit4ReplaceCount = "replace_pfkit4";
            public const string PaperFeedingKit5ReplaceCount = "replace_pfkit5";
            public const string PaperFeedingKitMpReplaceCount = "replace_pfkitmp";
            public const string FuserUnitReplaceCount = "replace_fuserunit";
            /// <summary>
            /// Both WasteTonerBoxReplaceCount and WasteTankReplaceCount map to this single key.
            /// </summary>
            public const string WasteTonerBoxWasteTankReplaceCount = "replace_wastetonerbox";
            public const string BeltUnitReplaceCount = "replace_beltunit";
            public const string LaserUnitReplaceCount = "replace_laserunit";
            /// <summary>
            /// The jam keys map from the ids in the "JC" category. JamMailboxJamOpOutputTray has no
            /// PjlId in Pjlid2Logid.
            /// </summary>
            public const string JamMpManual = "jam_mp_tray";
            public const string JamTray1 = "jam_tray1";
            public const string JamTray2 = "jam_tray2";
            public const string JamTray3 = "jam_tray3";
            public const string JamTray4 = "jam_tray4";
            public const string JamTray5 = "jam_tray5";
            public const string JamInside = "jam_inside";
            public const string JamRear = "jam_rear";
            public const string Jam2Sided = "jam_duplex";
            public const string JamMailboxJamOpOutputTray = "jam_mailbox";
            public const string JamTotal = "jam_total";
            /// <summary>
            /// JamAdf1Sided stores under "jam_adf", and JamAdf2Sided stores under the different key
            /// on the next line.
            /// </summary>
            public const string JamAdf1Sided = "jam_adf";
            public const string JamAdf2Sided = "jam_adrdx";
            public const string JamMxRearCover = "jam_mx_rear_cover";
            public const string JamMx1 = "jam_mx1";
            public const string JamMx2 = "jam_mx2";
            public const string JamMx3 = "jam_mx3";
            public const string JamMx4 = "jam_mx4";
            /// <summary>
            /// The ErrorHistory id maps to this single key. The numbered entry keys and page-count
            /// keys below are separate strings with no PjlId mapping here.
            /// </summary>
            public const string ErrorHistory = "errorhistory";
            /// <summary>
            /// The page-count keys run from 1 to 10 and pair by number with ErrorHistory1 to
            /// ErrorHistory10.
            /// </summary>
            public const string ErrorHistory1PageCount = "errorhistory_page1";
            public const string ErrorHistory2PageCount = "errorhistory_page2";
            public const string ErrorHistory3PageCount = "errorhistory_page3";
            public const string ErrorHistory4PageCount = "errorhistory_page4";
            public const string ErrorHistory5PageCount = "errorhistory_page5";
            public const string ErrorHistory6PageCount = "errorhistory_page6";
            public const string ErrorHistory7PageCount = "errorhistory_page7";
            public const string ErrorHistory8PageCount = "errorhistory_page8";
            public const string ErrorHistory9PageCount = "errorhistory_page9";
            public const string ErrorHistory10PageCount = "errorhistory_page10";
            public const string ErrorHistory1 = "errorhistory1";
            public const string ErrorHistory2 = "errorhistory2";
            public const string ErrorHistory3 = "errorhistory3";
            public const string ErrorHistory4 = "errorhistory4";
            public const string ErrorHistory5 = "errorhistory5";
            public const string ErrorHistory6 = "errorhistory6";
            public const string ErrorHistory7 = "errorhistory7";
            public const string ErrorHistory8 = "errorhistory8";
            public const string ErrorHistory9 = "errorhistory9";
            public const string ErrorHistory10 = "errorhistory10";
            /// <summary>
            /// Both TonerInkRemainingLife and KTonerInkRemainingLife map here, so they share one
            /// Data entry.
            /// </summary>
            public const string TonerInkBkRemainingLife = "remain_toner_black";
            public const string TonerInkCRemainingLife = "remain_toner_cyan";
            public const string TonerInkMRemainingLife = "remain_toner_magenta";
            /// <summary>
            /// Capital Y, unlike the other colour keys. Case-sensitive lookups must use this exact
            /// spelling.
            /// </summary>
            public const string TonerInkYRemainingLife = "remain_toner_Yellow";
            /// <summary>
            /// Coverage and BkCoverage both map here. The other three colours each have their own
            /// key.
            /// </summary>
            public const string CoverageBk = "coverage_black";
            public const string CoverageC = "coverage_cyan";
            public const string CoverageM = "coverage_magenta";
            public const string CoverageY = "coverage_yellow";
            /// <summary>
            /// The Status id maps here, while MultiStatus maps to "status_string". Both ids are in
            /// the "ST" category.
            /// </summary>
            public const string Status = "status";
            /// <summary>
            /// Target of the PrintPageCount id, distinct from "page_count" used by TotalPageCount.
            /// </summary>
            public const string PrintPageCount = "print_page_count";
            /// <summary>
            /// Has no PjlId in Pjlid2Logid, so it is stored only by a direct Set call.
            /// </summary>
            public const string DeviceType = "sys_modelname";
            /// <summary>
            /// Also has no PjlId mapping, and its value is whatever string the caller passes to
            /// Set.
            /// </summary>
            public const string Date = "date";
        }
    }
}
