using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using BelriRo.Utils.APPLib.Ini.ConfigConstans;
using BelriRo.Utils.CommonLib.Utility;

namespace BelriRo.Utils.APPLib.Ini
{
    /// <summary>
    /// Holds the [DeviceTarget] section: which discovery methods run (USB, network broadcast,
    /// network unicast, agents), their targets, the agent port and the SNMP timeout. Address
    /// ranges for unicast are in the [DeviceTarget.IPRange] sections. The defaults match
    /// DiscoverParam's.
    /// </summary>
    [Serializable]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public class ConfigurationSectionDeviceTarget : ConfigurationSectionBase
    {
        [SectionKey(ConfigConstantsDeviceTarget.TargetRangeUsb, true)]
        public bool EnableUsb { get; set; } = true;

        [SectionKey(ConfigConstantsDeviceTarget.TargetRangeNetworkBroadcast, true)]
        public bool EnableBroadcast { get; set; } = true;

        /// <summary>
        /// Broadcast addresses, one key line each; IPv4 only.
        /// </summary>
        [SectionKey(ConfigConstantsDeviceTarget.TargetRangeNetworkBroadcastaddress)]
        [ValidationRegEx(IpUtil.Ipv4Pattern)]
        [ValidationLength(255, 7)]
        public List<string> BroadcastAddresses { get; private set; } = new List<string>();

        [SectionKey(ConfigConstantsDeviceTarget.TargetRangeNetworkUnicast, true)]
        public bool EnableUnicast { get; set; }

        /// <summary>
        /// Single unicast targets: IPv4 addresses or node names.
        /// </summary>
        [SectionKey(ConfigConstantsDeviceTarget.TargetRangeNetworkUnicastaddress)]
        [ValidationRegEx(IpUtil.Ipv4OrNodeNamePattern)]
        [ValidationLength(253, 1)]
        public List<string> UnicastAddresses { get; private set; } = new List<string>();

        [SectionKey(ConfigConstantsDeviceTarget.TargetrangeNetworkBragent, true)]
        public bool EnableBragent { get; set; }

        /// <summary>
        /// Agents to ask for their device lists: IPv4 addresses or node names.
        /// </summary>
        [SectionKey(ConfigConstantsDeviceTarget.TargetrangeNetworkBragentAddress)]
        [ValidationRegEx(IpUtil.Ipv4OrNodeNamePattern)]
        [ValidationLength(253, 1)]
        public List<string> BragentAddresses { get; private set; } = new List<string>();

        [SectionKey(ConfigConstantsDeviceTarget.TargetrangeNetworkBragentPort, true)]
        [ValidationValue(65535, 1)]
        public int BragentPort { get; private set; } = 11561;

        /// <summary>
        /// Seconds, 1 to 999 as the settings screen allows.
        /// </summary>
        [SectionKey(ConfigConstantsDeviceTarget.SnmpTimeout, true)]
        [ValidationValue(999, 1)]
        public int Timeout { get; private set; } = 3;
    }
}
