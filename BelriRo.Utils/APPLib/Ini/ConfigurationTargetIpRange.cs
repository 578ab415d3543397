using System;
using System.Diagnostics.CodeAnalysis;
using BelriRo.Utils.APPLib.Ini.ConfigConstans;
using BelriRo.Utils.CommonLib.Utility;

namespace BelriRo.Utils.APPLib.Ini
{
    /// <summary>
    /// One [DeviceTarget.IPRange] section: an inclusive IPv4 range for unicast discovery. Both
    /// ends are required and the start may not lie past the end.
    /// </summary>
    [Serializable]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public class ConfigurationTargetIpRange : ConfigurationSectionBase
    {
        [SectionKey(ConfigConstantsDeviceTargetIpRange.RangeStart, true)]
        [ValidationRegEx(IpUtil.Ipv4Pattern)]
        [ValidationLength(255, 7)]
        public string Start { get; private set; } = string.Empty;

        [SectionKey(ConfigConstantsDeviceTargetIpRange.RangeEnd, true)]
        [ValidationRegEx(IpUtil.Ipv4Pattern)]
        [ValidationLength(255, 7)]
        public string End { get; private set; } = string.Empty;

        /// <summary>
        /// A missing end is reported with its key name, an unusable one as "key=value", a reversed
        /// range with "start-end" as the item.
        /// </summary>
        public override ConfigurationControlBase.ParseIniFileError CheckSectionSetting(ref string errorItem)
        {
            if (string.IsNullOrEmpty(Start))
            {
                errorItem = ConfigConstantsDeviceTargetIpRange.RangeStart;
                return ConfigurationControlBase.ParseIniFileError.MissingIndispensableKeyDefinition;
            }

            if (string.IsNullOrEmpty(End))
            {
                errorItem = ConfigConstantsDeviceTargetIpRange.RangeEnd;
                return ConfigurationControlBase.ParseIniFileError.MissingIndispensableKeyDefinition;
            }

            // The key rule lets 0.x.x.x through; such an end is no usable address.
            if (!IpUtil.IPv4Address_ValidCheck(Start) || !IpUtil.IPv4Address_ValidCheck(End))
            {
                errorItem = !IpUtil.IPv4Address_ValidCheck(Start)
                    ? ConfigConstantsDeviceTargetIpRange.RangeStart + "=" + Start
                    : ConfigConstantsDeviceTargetIpRange.RangeEnd + "=" + End;
                return ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
            }

            // With both ends usable, a failed range check means start > end.
            if (!IpUtil.CheckIPv4AddressRange(Start + "-" + End).Item1)
            {
                errorItem = Start + "-" + End;
                return ConfigurationControlBase.ParseIniFileError.RangeStartLargerValueThanRangeEnd;
            }

            return ConfigurationControlBase.ParseIniFileError.Normal;
        }

        #region オーバーライドメソッド

        /// <summary>
        /// Ranges are compared by their normalised ends, so "10.0.0.01" equals "10.0.0.1"; two
        /// equal ranges in one file are reported as duplicate sections.
        /// </summary>
        [SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode")]
        public override int GetHashCode()
        {
            return Tuple.Create(IpUtil.IPAddress_InvalidDataDelete(Start), IpUtil.IPAddress_InvalidDataDelete(End)).GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType()) { return false; }

            var target = (ConfigurationTargetIpRange)obj;
            return IpUtil.IPAddress_InvalidDataDelete(Start) == IpUtil.IPAddress_InvalidDataDelete(target.Start) &&
                   IpUtil.IPAddress_InvalidDataDelete(End) == IpUtil.IPAddress_InvalidDataDelete(target.End);
        }

        #endregion
    }
}
