/*
 * Holds per-model status thresholds: a Model list and one integer per consumable, each tagged with
 * a threshold.* key and ValidationValue(100, 1). Every threshold has a private setter and no
 * initializer, so it reads 0 until code inside the class, or reflection, assigns it.
 * Colour-specific items come as separate cyan, magenta, yellow and black keys, and paper-feed kits
 * as pfkit1 to pfkit5 plus pfkitMP.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace BelriRo.Utils.APPLib.Ini
{
    [Serializable]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [SuppressMessage("ReSharper", "UnusedMember.Local")]
    public class ConfigurationSectionDeviceStatusThreshold : ConfigurationSectionBase
    {
        [SectionKey("model")]
        [ValidationLength(255, 0)]
        public List<string> Model
        {
            // Returns DeepCopyUtils.DeepCopy's result for _model cast to List<string>, as in the
            // other sections; a result of any other type makes the cast throw.
            get { return (List<string>) DeepCopyUtils.DeepCopy(_model); }
            private set { _model = value; }
        }
        /// <summary>
        /// Unlike the email lists, _model is a plain field that starts as an empty list, and the
        /// private setter replaces it as a whole.
        /// </summary>
        private List<string> _model = new List<string>();

        /// <summary>
        /// Each threshold's SectionKey passes only the key name, unlike the email profile's status
        /// flags, which also pass true.
        /// </summary>
        [SectionKey("threshold.tonerink_low.cyan")]
        [ValidationValue(100, 1)]
        public int ThresholdTonerinkLowCyan { get; private set; }

        [SectionKey("threshold.tonerink_low.magenta")]
        [ValidationValue(100, 1)]
        public int ThresholdTonerinkLowMagenta { get; private set; }

        [SectionKey("threshold.tonerink_low.yellow")]
        [ValidationValue(100, 1)]
        public int ThresholdTonerinkLowYellow { get; private set; }

        [SectionKey("threshold.tonerink_low.black")]
        [ValidationValue(100, 1)]
        public int ThresholdTonerinkLowBlack { get; private set; }

        /// <summary>
        /// threshold.drumunit_replace is a single value for the drum unit, beside the four
        /// per-colour drum_replace keys that follow.
        /// </summary>
        [SectionKey("threshold.drumunit_replace")]
        [ValidationValue(100, 1)]
        public int ThresholdDrumunitReplace { get; private set; }

        [SectionKey("threshold.drum_replace.black")]
        [ValidationValue(100, 1)]
        public int ThresholdDrumReplaceBlack { get; private set; }

        [SectionKey("threshold.drum_replace.yellow")]
        [ValidationValue(100, 1)]
        public int ThresholdDrumReplaceeYellow { get; private set; }

        [SectionKey("threshold.drum_replace.magenta")]
        [ValidationValue(100, 1)]
        public int ThresholdDrumReplaceMagenta { get; private set; }

        [SectionKey("threshold.drum_replace.cyan")]
        [ValidationValue(100, 1)]
        public int ThresholdDrumReplaceCyan { get; private set; }

        [SectionKey("threshold.pfkit1_replace")]
        [ValidationValue(100, 1)]
        public int ThresholdPfKit1Replace { get; private set; }

        [SectionKey("threshold.pfkit2_replace")]
        [ValidationValue(100, 1)]
        public int ThresholdPfKit2Replace { get; private set; }

        [SectionKey("threshold.pfkit3_replace")]
        [ValidationValue(100, 1)]
        public int ThresholdPfKit3Replace { get; private set; }

        [SectionKey("threshold.pfkit4_replace")]
        [ValidationValue(100, 1)]
        public int ThresholdPfKit4Replace { get; private set; }

        [SectionKey("threshold.pfkit5_replace")]
        [ValidationValue(100, 1)]
        public int ThresholdPfKit5Replace { get; private set; }

        [SectionKey("threshold.pfkitMP_replace")]
        [ValidationValue(100, 1)]
        public int ThresholdPfKitMpReplace { get; private set; }

        /// <summary>
        /// The fuser, laser, belt, developer and waste-box thresholds are single values with no
        /// colour or slot suffix.
        /// </summary>
        [SectionKey("threshold.fuser_replace")]
        [ValidationValue(100, 1)]
        public int ThresholdFuserReplace { get; private set; }

        [SectionKey("threshold.laser_replace")]
        [ValidationValue(100, 1)]
        public int ThresholdLaserReplace { get; private set; }

        [SectionKey("threshold.belt_nearend")]
        [ValidationValue(100, 1)]
        public int ThresholdBeltNearEnd { get; private set; }

        [SectionKey("threshold.developer_nearend")]
        [ValidationValue(100, 1)]
        public int ThresholdDeveloperNearEnd { get; private set; }

        [SectionKey("threshold.wastebox_nearend")]
        [ValidationValue(100, 1)]
        public int ThresholdWestBoxNearEnd { get; private set; }
    }
}
