using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace BelriRo.Utils.CommonLib.Utility
{
    /// <summary>
    /// Checks and conversions for the address, name and identifier texts that users type or the
    /// settings file holds: IPv4 addresses and "start-end" ranges, node (host) names, MAC
    /// addresses, serial numbers and model names.
    /// </summary>
    public static class IpUtil
    {
        /// <summary>
        /// Dotted-decimal IPv4, each part 0-255; leading zeros are allowed ("192.168.001.010").
        /// </summary>
        public const string Ipv4Pattern = @"^(0*(25[0-5]|2[0-4][0-9]|1[0-9][0-9]|[1-9]?[0-9])\.){3}0*(25[0-5]|2[0-4][0-9]|1[0-9][0-9]|[1-9]?[0-9])$";

        /// <summary>
        /// Host name after RFC 1123: dot-separated labels of letters, digits and inner hyphens, up
        /// to 63 characters each. At least one letter is required, so dotted numbers and address
        /// ranges ("10.0.0.1-10.0.0.9") are never taken for a name.
        /// </summary>
        public const string NodeNamePattern = @"^(?=.*[A-Za-z])[A-Za-z0-9]([A-Za-z0-9-]{0,61}[A-Za-z0-9])?(\.[A-Za-z0-9]([A-Za-z0-9-]{0,61}[A-Za-z0-9])?)*$";

        /// <summary>
        /// Either of the two above, for lists that take addresses and names.
        /// </summary>
        public const string Ipv4OrNodeNamePattern = @"(" + Ipv4Pattern + @")|(" + NodeNamePattern + @")";

        private const string MacPattern = @"^[0-9A-Fa-f]{2}((:[0-9A-Fa-f]{2}){5}|(-[0-9A-Fa-f]{2}){5})$";

        private const string SerialAndModelPattern = @"^[\x20-\x7E]+$";

        private const int NodeNameMaxLength = 253;

        private const int SerialAndModelMaxLength = 255;

        /// <summary>
        /// True for a usable IPv4 address text. Addresses in 0.0.0.0/8 ("this network", also the
        /// input placeholder 0.0.0.0) are not usable targets and fail.
        /// </summary>
        public static bool IPv4Address_ValidCheck(string address)
        {
            return TryParseIpv4(address, out var value) && (value >> 24) != 0;
        }

        /// <summary>
        /// Normalises an IPv4 text: surrounding blanks and leading zeros of each part are removed,
        /// so " 192.168.001.010" gives "192.168.1.10". Text that is not an IPv4 address comes back
        /// trimmed but otherwise unchanged.
        /// </summary>
        public static string IPAddress_InvalidDataDelete(string address)
        {
            return TryParseIpv4(address, out var value) ? ToText(value) : (address ?? string.Empty).Trim();
        }

        /// <summary>
        /// Item1 tells whether text is a usable IPv4 address; Item2 is the normalised address, or
        /// the trimmed text when it is not one (so it can be checked as a node name).
        /// </summary>
        public static Tuple<bool, string> GetIpv4Address(string text)
        {
            var valid = IPv4Address_ValidCheck(text);
            return new Tuple<bool, string>(valid, IPAddress_InvalidDataDelete(text));
        }

        public static bool NodeName_ValidCheck(string nodeName)
        {
            return !string.IsNullOrEmpty(nodeName) && nodeName.Length <= NodeNameMaxLength &&
                   Regex.IsMatch(nodeName, NodeNamePattern);
        }

        /// <summary>
        /// Six hex pairs joined by ':' ("00:1B:A9:12:34:56"), the form hand-added devices are
        /// matched in, or by '-' as discovery shows them; either letter case.
        /// </summary>
        public static bool MacAddress_ValidCheck(string macAddress)
        {
            return !string.IsNullOrEmpty(macAddress) && Regex.IsMatch(macAddress, MacPattern);
        }

        /// <summary>
        /// Printable ASCII, blanks allowed inside ("HL-S7000DN series"), at most 255 characters and
        /// not blank. Model names may hold the '?' and '*' wildcards.
        /// </summary>
        public static bool SerialAndModel_ValidCheck(string value)
        {
            return !string.IsNullOrWhiteSpace(value) && value.Length <= SerialAndModelMaxLength &&
                   Regex.IsMatch(value, SerialAndModelPattern);
        }

        /// <summary>
        /// Checks a "start-end" range text. Item1 is true when both ends are usable IPv4 addresses
        /// and start is not past end; Item2 and Item3 are then the normalised ends, otherwise
        /// empty.
        /// </summary>
        public static Tuple<bool, string, string> CheckIPv4AddressRange(string range)
        {
            var failed = new Tuple<bool, string, string>(false, string.Empty, string.Empty);
            var ends = (range ?? string.Empty).Split('-');
            if (ends.Length != 2 || !IPv4Address_ValidCheck(ends[0]) || !IPv4Address_ValidCheck(ends[1]))
            {
                return failed;
            }

            TryParseIpv4(ends[0], out var start);
            TryParseIpv4(ends[1], out var end);
            return start <= end ? new Tuple<bool, string, string>(true, ToText(start), ToText(end)) : failed;
        }

        /// <summary>
        /// Turns a target list into the addresses to contact. Single addresses are normalised,
        /// "start-end" ranges are expanded to every address in them, and node names are kept as
        /// they are when allowNodeName is set. Blank entries are skipped and each target appears
        /// once, in first-seen order. Item1 is false when any entry was neither of these; such
        /// entries are left out of Item2.
        /// </summary>
        public static Tuple<bool, List<string>> CheckIpv4AddressList(List<string> addressList, bool allowNodeName)
        {
            var allValid = true;
            var seen = new HashSet<string>();
            var result = new List<string>();
            void Add(string target)
            {
                if (seen.Add(target))
                {
                    result.Add(target);
                }
            }

            foreach (var entry in (addressList ?? new List<string>()).Select(x => (x ?? string.Empty).Trim()))
            {
                if (entry == string.Empty)
                {
                    continue;
                }

                if (IPv4Address_ValidCheck(entry))
                {
                    Add(IPAddress_InvalidDataDelete(entry));
                    continue;
                }

                var range = CheckIPv4AddressRange(entry);
                if (range.Item1)
                {
                    TryParseIpv4(range.Item2, out var start);
                    TryParseIpv4(range.Item3, out var end);
                    for (var value = (ulong)start; value <= end; value++)
                    {
                        Add(ToText((uint)value));
                    }

                    continue;
                }

                if (allowNodeName && NodeName_ValidCheck(entry))
                {
                    Add(entry);
                    continue;
                }

                allValid = false;
            }

            return new Tuple<bool, List<string>>(allValid, result);
        }

        /// <summary>
        /// Unicast addresses of this host's working network adapters, loopback left out.
        /// </summary>
        public static List<IPAddress> GetLocalIpAddress()
        {
            var result = new List<IPAddress>();
            foreach (var adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (adapter.OperationalStatus != OperationalStatus.Up ||
                    adapter.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                {
                    continue;
                }

                result.AddRange(adapter.GetIPProperties().UnicastAddresses
                    .Select(x => x.Address)
                    .Where(x => !IPAddress.IsLoopback(x) &&
                                (x.AddressFamily == AddressFamily.InterNetwork || x.AddressFamily == AddressFamily.InterNetworkV6)));
            }

            return result.Distinct().ToList();
        }

        private static bool TryParseIpv4(string text, out uint value)
        {
            value = 0;
            var trimmed = (text ?? string.Empty).Trim();
            if (!Regex.IsMatch(trimmed, Ipv4Pattern))
            {
                return false;
            }

            foreach (var part in trimmed.Split('.'))
            {
                value = (value << 8) | uint.Parse(part);
            }

            return true;
        }

        private static string ToText(uint value)
        {
            return string.Join(".", new[] { 24, 16, 8, 0 }.Select(shift => ((value >> shift) & 0xFF).ToString()));
        }
    }
}
