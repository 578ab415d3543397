/*
 * Key names for choosing target devices by USB, network broadcast, unicast or bragent, with the
 * related addresses, the bragent port and the SNMP timeout. A second class holds the start and end
 * keys of an IP range.
 */
namespace BelriRo.Utils.APPLib.Ini.ConfigConstans
{
    public class ConfigConstantsDeviceTarget
    {
        public const string TargetRangeUsb = "target_range.usb";
        public const string TargetRangeNetworkBroadcast = "target_range.network.broadcast";
        /// <summary>
        /// Each .address key is its mode key with .address appended, e.g.
        /// target_range.network.broadcast becomes target_range.network.broadcast.address.
        /// </summary>
        public const string TargetRangeNetworkBroadcastaddress = "target_range.network.broadcast.address";
        public const string TargetRangeNetworkUnicast = "target_range.network.unicast";
        public const string TargetRangeNetworkUnicastaddress = "target_range.network.unicast.address";
        public const string TargetrangeNetworkBragent = "target_range.network.bragent";
        public const string TargetrangeNetworkBragentAddress = "target_range.network.bragent.address";
        public const string TargetrangeNetworkBragentPort = "target_range.network.bragent.port";
        public const string SnmpTimeout = "snmp_timeout";
    }

    public class ConfigConstantsDeviceTargetIpRange
    {
        public const string RangeStart = "range.start";
        public const string RangeEnd = "range.end";
    }
}
