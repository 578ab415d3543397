/*
 * Builds the full set of per-part thresholds from a device status threshold configuration section.
 * Each configured value is paired with the fixed status and remaining-life key names used in the
 * raw device status dictionary. Toner/ink, belt and waste box get the NearEnd rule; drums, the
 * pfkit entries, fuser, laser and developer get the Replace rule. Every property is set once in
 * the constructor and then only read. A part whose configured value is zero is created disabled,
 * so its CheckCondition returns false.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using BelriRo.Utils.APPLib.Ini;

namespace BelriRo.Utils.Function.DeviceStatus
{
    /// <summary>
    /// Exposes twenty read-only thresholds, one per tracked part. The key strings set in the
    /// constructor must match the keys in the device status dictionary, or CheckCondition returns
    /// false for that part.
    /// </summary>
    public class StatusThresholdData
    {
        public PartsThreshold TonerInkLowC { get; }
        public PartsThreshold TonerInkLowM { get; }
        public PartsThreshold TonerInkLowY { get; }
        public PartsThreshold TonerInkLowBk { get; }
        public PartsThreshold DrumUnitReplace { get; }
        public PartsThreshold DrumReplaceBk { get; }
        public PartsThreshold DrumReplaceY { get; }
        public PartsThreshold DrumReplaceM { get; }
        public PartsThreshold DrumReplaceC { get; }
        public PartsThreshold PfKit1Replace { get; }
        public PartsThreshold PfKit2Replace { get; }
        public PartsThreshold PfKit3Replace { get; }
        public PartsThreshold PfKit4Replace { get; }
        public PartsThreshold PfKit5Replace { get; }
        public PartsThreshold PfKitMpReplace { get; }
        public PartsThreshold FuserReplace { get; }
        public PartsThreshold LaserReplace { get; }
        public PartsThreshold BeltNearend { get; }
        public PartsThreshold DeveloperNearend { get; }
        public PartsThreshold WasteTonerInktankNearend { get; }
        [SuppressMessage("ReSharper", "RedundantArgumentDefaultValue")]
        public StatusThresholdData(ConfigurationSectionDeviceStatusThreshold configStatusThreshold)
        {
            // The four toner/ink colours use NearEnd, so only their "stable" and "near ended"
            // statuses are rewritten, based on the remain value compared against the configured
            // threshold.
            TonerInkLowC = new PartsThreshold(configStatusThreshold.ThresholdTonerinkLowCyan,
                "inktoner_c_devicestatus", "inktoner_c_remain"
                , ConvertType.NearEnd);

            TonerInkLowM = new PartsThreshold(configStatusThreshold.ThresholdTonerinkLowMagenta,
                "inktoner_m_devicestatus", "inktoner_m_remain"
                , ConvertType.NearEnd);

            TonerInkLowY = new PartsThreshold(configStatusThreshold.ThresholdTonerinkLowYellow,
                "inktoner_y_devicestatus", "inktoner_y_remain"
                , ConvertType.NearEnd);

            TonerInkLowBk = new PartsThreshold(configStatusThreshold.ThresholdTonerinkLowBlack,
                "inktoner_bk_devicestatus", "inktoner_bk_remain"
                , ConvertType.NearEnd);

            // The drum unit and the four per-colour drums use the Replace rule, switching between
            // "stable" and "ended".
            DrumUnitReplace = new PartsThreshold(configStatusThreshold.ThresholdDrumunitReplace,
                "drum_devicestatus", "drum_remain"
                , ConvertType.Replace);

            DrumReplaceBk = new PartsThreshold(configStatusThreshold.ThresholdDrumReplaceBlack,
                "drum_bk_devicestatus", "drum_bk_remain"
                , ConvertType.Replace);

            DrumReplaceY = new PartsThreshold(configStatusThreshold.ThresholdDrumReplaceeYellow,
                "drum_y_devicestatus", "drum_y_remain"
                , ConvertType.Replace);

            DrumReplaceM = new PartsThreshold(configStatusThreshold.ThresholdDrumReplaceMagenta,
                "drum_m_devicestatus", "drum_m_remain"
                , ConvertType.Replace);

            DrumReplaceC = new PartsThreshold(configStatusThreshold.ThresholdDrumReplaceCyan,
                "drum_c_devicestatus", "drum_c_remain"
                , ConvertType.Replace);

            // The pfkit entries 1 to 5 and mp follow the same Replace pattern, differing only in
            // config value and key prefix.
            PfKit1Replace = new PartsThreshold(configStatusThreshold.ThresholdPfKit1Replace,
                "pfkit1_devicestatus", "pfkit1_remain"
                , ConvertType.Replace);

            PfKit2Replace = new PartsThreshold(configStatusThreshold.ThresholdPfKit2Replace,
                "pfkit2_devicestatus", "pfkit2_remain"
                , ConvertType.Replace);

            PfKit3Replace = new PartsThreshold(configStatusThreshold.ThresholdPfKit3Replace,
                "pfkit3_devicestatus", "pfkit3_remain"
                , ConvertType.Replace);

            PfKit4Replace = new PartsThreshold(configStatusThreshold.ThresholdPfKit4Replace,
                "pfkit4_devicestatus", "pfkit4_remain"
                , ConvertType.Replace);

            PfKit5Replace = new PartsThreshold(configStatusThreshold.ThresholdPfKit5Replace,
                "pfkit5_devicestatus", "pfkit5_remain"
                , ConvertType.Replace);

            PfKitMpReplace = new PartsThreshold(configStatusThreshold.ThresholdPfKitMpReplace,
                "pfkitmp_devicestatus", "pfkitmp_remain"
                , ConvertType.Replace);

            // Fuser and laser also use Replace, reading their fuser and laser status and remain
            // keys.
            FuserReplace = new PartsThreshold(configStatusThreshold.ThresholdFuserReplace,
                "fuser_devicestatus", "fuser_remain"
                , ConvertType.Replace);

            LaserReplace = new PartsThreshold(configStatusThreshold.ThresholdLaserReplace,
                "laser_devicestatus", "laser_remain"
                , ConvertType.Replace);

            // The belt uses NearEnd, so its status moves between "stable" and "near ended".
            BeltNearend = new PartsThreshold(configStatusThreshold.ThresholdBeltNearEnd,
                "belt_devicestatus", "belt_remain"
                , ConvertType.NearEnd);

            // Despite its property name, the developer threshold is built with the Replace rule,
            // so its statuses are rewritten between "stable" and "ended", not "near ended".
            DeveloperNearend = new PartsThreshold(configStatusThreshold.ThresholdDeveloperNearEnd,
                "developer_devicestatus", "developer_remain"
                , ConvertType.Replace);

            // The waste box reads its value from ThresholdWestBoxNearEnd and uses the NearEnd rule
            // with the wastebox key prefix.
            WasteTonerInktankNearend = new PartsThreshold(configStatusThreshold.ThresholdWestBoxNearEnd,
                "wastebox_devicestatus", "wastebox_remain"
                , ConvertType.NearEnd);
        }
    }
}
