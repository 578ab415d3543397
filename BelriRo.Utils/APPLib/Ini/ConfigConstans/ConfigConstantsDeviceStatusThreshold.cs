/*
 * Key names for the device status thresholds, with one key per watched part. Toner or ink low and
 * drum replacement have one key per colour: cyan, magenta, yellow and black. The other keys cover
 * the drum unit, paper feed kits 1 to 5 and MP, the fuser, the laser, the belt, the developer and
 * the waste box.
 */
namespace BelriRo.Utils.APPLib.Ini.ConfigConstans
{
    public class ConfigConstantsDeviceStatusThreshold
    {
        /// <summary>
        /// Each colour key is a shared prefix plus the colour, e.g. threshold.tonerink_low followed
        /// by .cyan gives ThresholdTonerinkLowCyan.
        /// </summary>
        public const string ThresholdTonerinkLowCyan = "threshold.tonerink_low.cyan";
        public const string ThresholdTonerinkLowMagenta = "threshold.tonerink_low.magenta";
        public const string ThresholdTonerinkLowYellow = "threshold.tonerink_low.yellow";
        public const string ThresholdTonerinkLowBlack = "threshold.tonerink_low.black";
        /// <summary>
        /// One key for the whole drum unit, separate from the four per-colour
        /// threshold.drum_replace.* keys below.
        /// </summary>
        public const string ThresholdDrumunitReplace = "threshold.drumunit_replace";
        public const string ThresholdDrumReplaceBlack = "threshold.drum_replace.black";
        public const string ThresholdDrumReplaceYellow = "threshold.drum_replace.yellow";
        public const string ThresholdDrumReplaceMagenta = "threshold.drum_replace.magenta";
        public const string ThresholdDrumReplaceCyan = "threshold.drum_replace.cyan";
        /// <summary>
        /// The feed kit number sits inside the key, from pfkit1_replace to pfkit5_replace, and the
        /// MP variant is written in mixed case as pfkitMP_replace.
        /// </summary>
        public const string ThresholdPfkit1Replace = "threshold.pfkit1_replace";
        public const string ThresholdPfkit2Replace = "threshold.pfkit2_replace";
        public const string ThresholdPfkit3Replace = "threshold.pfkit3_replace";
        public const string ThresholdPfkit4Replace = "threshold.pfkit4_replace";
        public const string ThresholdPfkit5Replace = "threshold.pfkit5_replace";
        public const string ThresholdPfkitMpReplace = "threshold.pfkitMP_replace";
        public const string ThresholdFuserReplace = "threshold.fuser_replace";
        public const string ThresholdLaserReplace = "threshold.laser_replace";
        public const string ThresholdBeltNearend = "threshold.belt_nearend";
        public const string ThresholdDeveloperNearend = "threshold.developer_nearend";
        public const string ThresholdWasteboxNearend = "threshold.wastebox_nearend";
    }
}
