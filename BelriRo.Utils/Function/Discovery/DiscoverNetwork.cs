/*
 * Discovers devices over SNMP and builds a MachineData entry for each one that answers. All three
 * public searches end in SearchNetworkMachine_Unicast: the range search first expands its ranges
 * into single addresses, and the broadcast search first collects the addresses that answer a
 * hand-built SNMPv1 request. The unicast path reads addresses concurrently through GetDeviceInfo
 * and ReadDevice into a dictionary keyed by IPv4 address. ConvertLocalCharsetStrings then
 * re-decodes location and contact, and FilterMaker keeps the makers chosen at construction. The
 * constructor's timeout sets both the SnmpWrapper wait and the broadcast listening window.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Library.Network.Snmp;
using BelriRo.Utils.APPLib.ApplicationLog;
using BelriRo.Utils.APPLib.Ini;
using BelriRo.Utils.CommonLib.Mib;
using BelriRo.Utils.CommonLib.PJL;
using BelriRo.Utils.CommonLib.SNMP;

namespace BelriRo.Utils.Function.Discovery
{
    /// <summary>
    /// Finds network devices over SNMP: by broadcast, by a list of addresses or host names, or by
    /// address ranges, and reads what a device list shows of each one (maker, model, serial, MAC
    /// address, location, contact, status).
    /// </summary>
    public class DiscoverNetwork
    {
        // Standard MIB objects that MibUtil does not name.
        private const string SysObjectIdOid = "1.3.6.1.2.1.1.2.0";
        private const string HrDeviceStatusOid = "1.3.6.1.2.1.25.3.2.1.5.1";
        private const string HrPrinterStatusOid = "1.3.6.1.2.1.25.3.5.1.1.1";
        private const string HrPrinterDetectedErrorStateOid = "1.3.6.1.2.1.25.3.5.1.2.1";
        private const string PrtConsoleDisplayBufferTextOid = "1.3.6.1.2.1.43.16.5.1.2.1.1";
        private const string EnterprisesOid = "1.3.6.1.4.1.";

        /// <summary>
        /// IANA private enterprise numbers of the makers the device list names.
        /// </summary>
        private static readonly Dictionary<int, DeviceMaker> EnterpriseMakers = new Dictionary<int, DeviceMaker>
        {
            { 2435, DeviceMaker.Brother },
            { 11, DeviceMaker.Hp },
            { 641, DeviceMaker.Lexmark },
            { 2385, DeviceMaker.Sharp },
            { 1248, DeviceMaker.Epson },
            { 367, DeviceMaker.Ricoh },
            { 1347, DeviceMaker.Kyocera },
            { 2001, DeviceMaker.Oki },
            { 236, DeviceMaker.Samsung },
            { 253, DeviceMaker.Xerox },
            { 1129, DeviceMaker.Toshiba },
            { 674, DeviceMaker.Dell },
        };

        /// <summary>
        /// Seconds; multiplied by 1000 for SnmpWrapper and used as the whole receive window in
        /// FindResponders.
        /// </summary>
        private readonly int _timeout = 3;
        private readonly DiscoverMakerType _makerType = DiscoverMakerType.All;

        /// <summary>
        /// Leaves the defaults: 3 seconds per answer, and every maker kept.
        /// </summary>
        public DiscoverNetwork()
        {
        }

        /// <summary>
        /// Searches with the given patience, keeping the devices of the given makers.
        /// </summary>
        /// <param name="timeout">Seconds to wait for each answer.</param>
        /// <param name="makerType">Makers kept in the results.</param>
        public DiscoverNetwork(int timeout, DiscoverMakerType makerType)
        {
            _timeout = timeout;
            _makerType = makerType;
        }

        /// <summary>
        /// Asks each address or host name in turn, at most maxTask at a time, and returns the
        /// devices that answer. progress gets one report for each address done. Item1 is 0, or -1
        /// when cancel stopped the search before every address was asked.
        /// </summary>
        public async Task<Tuple<int, List<MachineData>>> SearchNetworkMachine_Unicast(List<string> addresses,
            CancellationToken cancel, SnmpConfig cfg, IProgress<int> progress, int maxTask)
        {
            // Keyed by the resolved IPv4 string, so host names and literals that reach the same
            // address share one entry.
            var devs = new Dictionary<string, MachineData>();
            // Blank entries and exact duplicate strings are dropped before any request is sent, so
            // no address is asked twice.
            var found = await GetDeviceInfo(devs, addresses.Where(x => !string.IsNullOrWhiteSpace(x)).Distinct().ToList(),
                cancel, cfg, progress, maxTask);
            // Must run after every read has finished, because it needs CurrentLocalization,
            // LocationHex and ContactHex from ReadDevice.
            await ConvertLocalCharsetStrings(devs, cfg);
            var ret = FilterMaker(devs.Values);
            ApplicationLogger.Inform(LogCategory.Discover, $"Unicast found {ret.Count} devices.");
            // Cancellation still returns the devices read so far, with -1 in Item1.
            return new Tuple<int, List<MachineData>>(found ? 0 : -1, ret);
        }

        /// <summary>
        /// Asks every address from Start to End of each range, both included, as the unicast search
        /// does. A range given backwards is read from the lower address.
        /// </summary>
        public Task<Tuple<int, List<MachineData>>> SearchNetworkMachine_IpRange(List<ConfigurationTargetIpRange> ranges,
            CancellationToken cancel, SnmpConfig cfg, IProgress<int> progress, int maxTask)
        {
            var addresses = new List<string>();
            foreach (var range in ranges)
            {
                // ExpandRange yields nothing for an unparsable or non-IPv4 bound, so a bad range
                // is skipped silently.
                addresses.AddRange(ExpandRange(range.Start, range.End));
            }

            return SearchNetworkMachine_Unicast(addresses, cancel, cfg, progress, maxTask);
        }

        /// <summary>
        /// Sends one SNMP request to each broadcast address and waits the timeout for answers;
        /// every device that answers is then read as in the unicast search, with the protocol the
        /// settings choose. The broadcast request is SNMPv1 with the read community; SNMPv3 needs
        /// each agent's engine, so it cannot be asked by broadcast.
        /// </summary>
        public async Task<Tuple<int, List<MachineData>>> SearchNetworkMachine_Broadcast(List<string> broadcastAddresses,
            CancellationToken cancel, SnmpConfig cfg, IProgress<int> progress, int maxTask)
        {
            var responders = new ConcurrentDictionary<string, bool>();
            // FindResponders blocks on a UDP socket, so each broadcast address gets its own pool
            // task and they listen in parallel.
            await Task.WhenAll(broadcastAddresses.Distinct().Select(address => Task.Run(() =>
            {
                foreach (var ip in FindResponders(address, cfg, cancel))
                {
                    // Used as a set: a device that answers on more than one broadcast address is
                    // kept once.
                    responders[ip] = true;
                }
            })));

            ApplicationLogger.Inform(LogCategory.Discover, $"Broadcast: {responders.Count} answers.");
            return await SearchNetworkMachine_Unicast(responders.Keys.ToList(), cancel, cfg, progress, maxTask);
        }

        /// <summary>
        /// Reads each address and adds or fills its entry in devs, keyed by IP address. An address
        /// that does not answer leaves devs as it was. Returns false when cancel stopped it early.
        /// </summary>
        protected async Task<bool> GetDeviceInfo(Dictionary<string, MachineData> devs, List<string> ipLists,
            CancellationToken cancel, SnmpConfig cfg, IProgress<int> progress = null, int maxTask = 1500)
        {
            // Both readers build their own wrapper with the same timeout in milliseconds.
            var wrapper = new SnmpWrapper(cfg, _timeout * 1000, 1);
            var complete = true;
            // Limits how many reads run at once; Math.Max keeps a zero or negative maxTask from
            // making a semaphore that never lets anything through.
            using (var slots = new SemaphoreSlim(Math.Max(1, maxTask)))
            {
                var tasks = new List<Task>();
                foreach (var address in ipLists)
                {
                    try
                    {
                        // A slot is taken before the task starts and given back in its finally
                        // block. Cancellation only stops new addresses from being started; reads
                        // already running finish and are awaited below.
                        await slots.WaitAsync(cancel);
                    }
                    catch (OperationCanceledException)
                    {
                        complete = false;
                        break;
                    }

                    tasks.Add(Task.Run(async () =>
                    {
                        try
                        {
                            // DNS lookups happen inside the task, so a slow name does not hold up
                            // the loop that starts the other addresses.
                            var ip = ResolveIpv4(address);
                            if (ip == null)
                            {
                                ApplicationLogger.Warning(LogCategory.Discover, $"{address}: no IPv4 address.");
                                return;
                            }

                            MachineData dev;
                            // Tasks write devs concurrently, so every access is under this lock.
                            // Reusing an existing entry lets ReadDevice keep older values for
                            // objects that fail this time.
                            lock (devs)
                            {
                                devs.TryGetValue(ip, out dev);
                            }

                            // The network read runs outside the lock; only the lookup and the
                            // store are guarded.
                            dev = await ReadDevice(wrapper, ip, dev ?? new MachineData { Ip = ip });
                            if (dev == null)
                            {
                                return;
                            }

                            lock (devs)
                            {
                                // Stored only when the device answered, so an address that does
                                // not answer never gets an entry.
                                devs[ip] = dev;
                            }
                        }
                        catch (Exception e)
                        {
                            ApplicationLogger.Error(LogCategory.Discover, $"{address}: {e.Message}");
                        }
                        finally
                        {
                            // Runs on every outcome, including no IPv4 address, no answer or an
                            // exception. Progress therefore rises by exactly one for each address
                            // started.
                            slots.Release();
                            progress?.Report(1);
                        }
                    }));
                }

                await Task.WhenAll(tasks);
            }

            return complete;
        }

        /// <summary>
        /// Reads each device's character set (prtLocalizationCharacterSet of its current
        /// localization) and decodes location and contact with it.
        /// </summary>
        protected async Task ConvertLocalCharsetStrings(Dictionary<string, MachineData> devs, SnmpConfig cfg)
        {
            // Works on a snapshot of the entries so the devices can be handled concurrently
            // without holding the lock.
            var wrapper = new SnmpWrapper(cfg, _timeout * 1000, 1);
            List<MachineData> list;
            lock (devs)
            {
                list = devs.Values.ToList();
            }

            await Task.WhenAll(list.Select(async dev =>
            {
                // An empty CurrentLocalization means ReadDevice could not read
                // prtGeneralCurrentLocalization, so no character set is asked for. CharsetRfc then
                // keeps whatever value it had.
                if (!string.IsNullOrEmpty(dev.CurrentLocalization))
                {
                    // The localization index is appended as the row index. For example,
                    // localization "1" asks the character-set OID followed by ".1".
                    var charset = await wrapper.GetData(dev.Ip,
                        MibUtil.ConvertMibId2Oid(MibUtil.MibId.PrtLocalizationCharacterSet) + "." + dev.CurrentLocalization, 1);
                    if (charset.Item2.Error == MibConnectResult.Success)
                    {
                        dev.CharsetRfc = MibUtil.GetCharCode(charset.Item2.Value);
                    }
                }

                // Runs even without a new character set, passing the raw hex read by ReadDevice
                // together with the charset that dev holds.
                dev.Location = MibUtil.ConvLocalizationCharsetString(dev.Location, dev.LocationHex, dev.CharsetRfc);
                dev.Contact = MibUtil.ConvLocalizationCharsetString(dev.Contact, dev.ContactHex, dev.CharsetRfc);
            }));
        }

        /// <summary>
        /// Fills dev from the device at ip; null when it does not answer.
        /// </summary>
        private static async Task<MachineData> ReadDevice(SnmpWrapper wrapper, string ip, MachineData dev)
        {
            // sysObjectID doubles as the reachability probe: if it fails, no other object is asked
            // and the caller leaves devs unchanged.
            var objectId = await wrapper.GetData(ip, SysObjectIdOid, 1);
            if (objectId.Item2.Error != MibConnectResult.Success)
            {
                ApplicationLogger.Inform(LogCategory.Discover, $"{ip}: {objectId.Item2.Error}.");
                return null;
            }

            // Turns any failed read into null, so each "?? dev.X" below keeps the earlier value
            // instead of clearing it.
            async Task<MibValue> Get(string oid)
            {
                var ret = await wrapper.GetData(ip, oid, 1);
                return ret.Item2.Error == MibConnectResult.Success ? ret.Item2 : null;
            }

            async Task<MibValue> GetId(MibUtil.MibId id) => await Get(MibUtil.ConvertMibId2Oid(id));

            dev.Ip = ip;
            dev.DeviceMaker = GetMaker(objectId.Item2.Value);
            var brother = dev.DeviceMaker == DeviceMaker.Brother;
            // Trimmed, because descriptions can carry padding that would otherwise show in the
            // device list.
            dev.ModelName = (await GetId(MibUtil.MibId.HrDeviceDescr))?.Value.Trim() ?? dev.ModelName;
            dev.NodeName = (await GetId(MibUtil.MibId.SysName))?.Value ?? dev.NodeName;

            // DeviceMaker.Brother devices are tried on their own serial object first; for the
            // others this stays null and only the standard printer serial is read.
            var serial = brother ? await GetId(MibUtil.MibId.SerialNumber) : null;
            // Also falls back when the maker-specific object answers with an empty string, not
            // only when it fails.
            if (string.IsNullOrEmpty(serial?.Value))
            {
                serial = await GetId(MibUtil.MibId.PrtGeneralSerialNumber);
            }

            dev.Serial = serial?.Value.Trim() ?? dev.Serial;

            var mac = await GetId(MibUtil.MibId.IfPhysAddress1);
            // Only a 6-byte address (12 hex digits) is formatted; hex 0011223344AA becomes
            // 00-11-22-33-44-AA. Any other length keeps the old MacAddress.
            if (mac != null && mac.HexString.Length == 12)
            {
                dev.MacAddress = string.Join("-", Enumerable.Range(0, 6).Select(i => mac.HexString.Substring(i * 2, 2)));
            }

            var location = await GetId(MibUtil.MibId.SysLocation);
            if (location != null)
            {
                dev.Location = location.Value;
                // The raw hex is kept so ConvertLocalCharsetStrings can decode the text again once
                // the character set is known.
                dev.LocationHex = location.HexString;
            }

            var contact = await GetId(MibUtil.MibId.SysContact);
            if (contact != null)
            {
                dev.Contact = contact.Value;
                dev.ContactHex = contact.HexString;
            }

            // Empty on failure, which tells ConvertLocalCharsetStrings not to read a character set
            // for this device.
            dev.CurrentLocalization = (await GetId(MibUtil.MibId.PrtGeneralCurrentLocalization))?.Value ?? string.Empty;
            dev.ModelType = GetModelType((await GetId(MibUtil.MibId.PrtMarkerMarkTech))?.Value);

            // Only the first octet of the error-state bit string is passed on; hex "8000" gives
            // "80", and a shorter string is passed as it is.
            var errorState = (await Get(HrPrinterDetectedErrorStateOid))?.HexString ?? string.Empty;
            dev.DeviceStatusColor = MachineData.GetDeviceStatusColor(dev.DeviceMaker,
                (await Get(HrDeviceStatusOid))?.Value, (await Get(HrPrinterStatusOid))?.Value,
                errorState.Length >= 2 ? errorState.Substring(0, 2) : errorState);
            dev.StatusString = (await Get(PrtConsoleDisplayBufferTextOid))?.Value.Trim() ?? string.Empty;
            if (brother)
            {
                // These two objects are read only for DeviceMaker.Brother devices, and are set to
                // empty when they fail.
                dev.BrInfoMaintenanceHexString = (await GetId(MibUtil.MibId.MaintenanceInfo))?.HexString ?? string.Empty;
                dev.UstatusCode = (await Get(BelriRoPjlExtensions.Id2Oid[BelriRoPjlExtensions.MrMibId.BrInfoPrinterUStatus]))?.Value ?? string.Empty;
            }

            dev.CommunicationType = CommunicationType.Network;
            dev.Connected = true;
            dev.Discovered = true;
            var now = DateTime.Now;
            // A default date marks a device never seen before, so both first-seen dates are set
            // only on the first successful read. Later reads move only LastUpdateDate.
            if (dev.AddDeviceDate == default(DateTimeOffset))
            {
                dev.AddDeviceDate = now;
                dev.InitialDiscoveryDate = now;
            }

            dev.LastUpdateDate = now;
            return dev;
        }

        private List<MachineData> FilterMaker(IEnumerable<MachineData> devs)
        {
            // Other keeps every device not recognised as DeviceMaker.Brother, including those
            // whose maker is DeviceMaker.Other.
            switch (_makerType)
            {
                case DiscoverMakerType.Brother:
                    return devs.Where(x => x.DeviceMaker == DeviceMaker.Brother).ToList();
                case DiscoverMakerType.Other:
                    return devs.Where(x => x.DeviceMaker != DeviceMaker.Brother).ToList();
                default:
                    return devs.ToList();
            }
        }

        /// <summary>
        /// Maker from the enterprise number of sysObjectID (1.3.6.1.4.1.N...).
        /// </summary>
        internal static DeviceMaker GetMaker(string sysObjectId)
        {
            // Ordinal comparison on the dotted string; a non-enterprise or null sysObjectID has no
            // maker number.
            if (sysObjectId == null || !sysObjectId.StartsWith(EnterprisesOid, StringComparison.Ordinal))
            {
                return DeviceMaker.Other;
            }

            // Takes the arc after the prefix. For example, "1.3.6.1.4.1.2435.2.3.9.1" gives
            // "2435", which the table maps to DeviceMaker.Brother; an unknown or unparsable number
            // gives Other.
            var number = sysObjectId.Substring(EnterprisesOid.Length).Split('.')[0];
            return int.TryParse(number, out var enterprise) && EnterpriseMakers.TryGetValue(enterprise, out var maker)
                ? maker
                : DeviceMaker.Other;
        }

        /// <summary>
        /// prtMarkerMarkTech: the electrophotographic kinds (3 to 5) are laser, the ink jet kinds
        /// (10 to 12) ink.
        /// </summary>
        private static ModelType GetModelType(string markTech)
        {
            // Null, empty or non-numeric values, such as a failed read, give Unknown.
            if (!int.TryParse(markTech, out var tech))
            {
                return ModelType.Unknown;
            }

            if (tech >= 3 && tech <= 5)
            {
                return ModelType.Laser;
            }

            return tech >= 10 && tech <= 12 ? ModelType.Ink : ModelType.Unknown;
        }

        private static string ResolveIpv4(string address)
        {
            if (IPAddress.TryParse(address, out var ip))
            {
                // An IPv6 literal is refused here without any DNS lookup.
                return ip.AddressFamily == AddressFamily.InterNetwork ? ip.ToString() : null;
            }

            try
            {
                // A host name gives the first IPv4 address DNS returns; one with only IPv6
                // addresses gives null. Exceptions other than SocketException reach the catch in
                // GetDeviceInfo.
                return Dns.GetHostAddresses(address).FirstOrDefault(x => x.AddressFamily == AddressFamily.InterNetwork)?.ToString();
            }
            catch (SocketException)
            {
                return null;
            }
        }

        /// <summary>
        /// Every IPv4 address from start to end, both included; none when either is not an IPv4
        /// address.
        /// </summary>
        internal static IEnumerable<string> ExpandRange(string start, string end)
        {
            if (!IPAddress.TryParse(start ?? string.Empty, out var first) || !IPAddress.TryParse(end ?? string.Empty, out var last) ||
                first.AddressFamily != AddressFamily.InterNetwork || last.AddressFamily != AddressFamily.InterNetwork)
            {
                // A yield break in an iterator means the caller simply gets an empty sequence.
                yield break;
            }

            var from = ToNumber(first);
            var to = ToNumber(last);
            // Bounds are swapped so a backwards range covers the same addresses as a forward one.
            if (from > to)
            {
                var swap = from;
                from = to;
                to = swap;
            }

            for (var n = from; n <= to; n++)
            {
                yield return new IPAddress(new[] { (byte)(n >> 24), (byte)(n >> 16), (byte)(n >> 8), (byte)n }).ToString();
            }
        }

        private static long ToNumber(IPAddress address)
        {
            var b = address.GetAddressBytes();
            return ((long)b[0] << 24) | ((long)b[1] << 16) | ((long)b[2] << 8) | b[3];
        }

        /// <summary>
        /// Addresses that answer an SNMPv1 GetRequest for sysObjectID sent with the read community
        /// to a broadcast address within the timeout. SnmpManager talks to one address at a time,
        /// so the request and the check of the answers are done here.
        /// </summary>
        private List<string> FindResponders(string broadcastAddress, SnmpConfig cfg, CancellationToken cancel)
        {
            var found = new List<string>();
            if (!IPAddress.TryParse(broadcastAddress, out var address))
            {
                ApplicationLogger.Warning(LogCategory.Discover, $"{broadcastAddress}: not a broadcast address.");
                return found;
            }

            // A random request id lets IsResponse ignore datagrams that do not answer this
            // request.
            var id = new Random().Next(1, 0x3FFFFFFF);
            var request = EncodeGetRequest(cfg.ReadCommunity ?? string.Empty, id, SysObjectIdOid);
            try
            {
                // Port 0 binds an ephemeral local port. EnableBroadcast is needed before a
                // broadcast address can be a send target.
                using (var udp = new UdpClient(0, AddressFamily.InterNetwork) { EnableBroadcast = true })
                {
                    udp.Send(request, request.Length, new IPEndPoint(address, cfg.SnmpPort));
                    var deadline = DateTime.UtcNow.AddSeconds(_timeout);
                    while (!cancel.IsCancellationRequested)
                    {
                        // The time left is recomputed each loop, so the whole listen never runs
                        // past _timeout seconds however many replies arrive.
                        var left = (int)(deadline - DateTime.UtcNow).TotalMilliseconds;
                        if (left <= 0)
                        {
                            break;
                        }

                        // A receive that times out throws SocketException, which ends the loop
                        // below.
                        udp.Client.ReceiveTimeout = left;
                        IPEndPoint from = null;
                        byte[] reply;
                        try
                        {
                            reply = udp.Receive(ref from);
                        }
                        catch (SocketException)
                        {
                            // Cancellation is only checked between receives, so a stop can wait
                            // for the current receive to time out.
                            break;
                        }

                        var ip = from.Address.ToString();
                        // Replies that do not match are dropped, and an address that answers twice
                        // is listed once.
                        if (IsResponse(reply, id) && !found.Contains(ip))
                        {
                            found.Add(ip);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Addresses found before the error are still returned.
                ApplicationLogger.Error(LogCategory.Discover, $"Broadcast {broadcastAddress}: {e.Message}");
            }

            return found;
        }

        /// <summary>
        /// BER of an SNMPv1 GetRequest for one OID with a NULL value.
        /// </summary>
        internal static byte[] EncodeGetRequest(string community, int requestId, string oid)
        {
            // Each arc after the first two becomes base-128 digits, high digits first with bit 7
            // set. For example, 2435 = 19*128 + 3 gives 0x93 0x03, and an arc below 128 stays one
            // byte.
            var arcs = oid.Split('.').Select(uint.Parse).ToArray();
            // The first two arcs share one byte, so "1.3" gives 43 (0x2B).
            var oidBytes = new List<byte> { (byte)(arcs[0] * 40 + arcs[1]) };
            foreach (var arc in arcs.Skip(2))
            {
                var part = new List<byte> { (byte)(arc & 0x7F) };
                for (var rest = arc >> 7; rest > 0; rest >>= 7)
                {
                    part.Insert(0, (byte)(0x80 | (rest & 0x7F)));
                }

                oidBytes.AddRange(part);
            }

            // One varbind: the OID followed by a NULL value (05 00), since a get carries no value.
            var binding = Tlv(0x30, Tlv(0x06, oidBytes.ToArray()).Concat(new byte[] { 0x05, 0x00 }).ToArray());
            // GetRequest PDU (0xA0): request id, then error-status 0 and error-index 0, then the
            // varbind list.
            var pdu = Tlv(0xA0, Integer(requestId).Concat(Integer(0)).Concat(Integer(0)).Concat(Tlv(0x30, binding)).ToArray());
            // Outer message: version 0 (SNMPv1), community as ASCII bytes, then the PDU.
            return Tlv(0x30, Integer(0).Concat(Tlv(0x04, System.Text.Encoding.ASCII.GetBytes(community))).Concat(pdu).ToArray());
        }

        /// <summary>
        /// True for an SNMPv1 or v2c GetResponse that carries requestId.
        /// </summary>
        internal static bool IsResponse(byte[] message, int requestId)
        {
            try
            {
                var pos = 0;
                // The version and community contents are skipped unchecked, so v1 and v2c replies
                // with any community both pass.
                if (!ReadHeader(message, ref pos, 0x30, out _) || !ReadHeader(message, ref pos, 0x02, out var len))
                {
                    return false;
                }

                pos += len;
                if (!ReadHeader(message, ref pos, 0x04, out len))
                {
                    return false;
                }

                pos += len;
                // 0xA2 is GetResponse. An id longer than four bytes cannot equal an int, so it is
                // refused.
                if (!ReadHeader(message, ref pos, 0xA2, out _) || !ReadHeader(message, ref pos, 0x02, out len) || len > 4)
                {
                    return false;
                }

                // Starts from all ones when the top bit is set, which sign-extends the id; bytes
                // FF FE give -2.
                long id = (message[pos] & 0x80) != 0 ? -1 : 0;
                for (var i = 0; i < len; i++)
                {
                    id = (id << 8) | message[pos + i];
                }

                return (int)id == requestId;
            }
            catch (IndexOutOfRangeException)
            {
                // A truncated datagram indexes past its end and is treated as no match.
                return false;
            }
        }

        /// <summary>
        /// Reads one BER tag and length and leaves pos at the first content byte. Short form is a
        /// single byte below 0x80; long form 0x82 0x01 0x2C gives 300.
        /// </summary>
        private static bool ReadHeader(byte[] message, ref int pos, byte tag, out int length)
        {
            length = 0;
            if (message[pos++] != tag)
            {
                return false;
            }

            int first = message[pos++];
            if (first < 0x80)
            {
                length = first;
                return true;
            }

            var count = first & 0x7F;
            // Zero length bytes (indefinite form) and more than three length bytes are refused.
            if (count == 0 || count > 3)
            {
                return false;
            }

            for (var i = 0; i < count; i++)
            {
                length = (length << 8) | message[pos++];
            }

            return true;
        }

        private static byte[] Integer(int value)
        {
            var bytes = BitConverter.GetBytes(value);
            Array.Reverse(bytes);
            // Shortest two's complement form: leading bytes that only repeat the sign go.
            var skip = 0;
            // Up to three leading bytes are dropped while they only repeat the sign of the next
            // byte. So 5 gives 02 01 05, 200 gives 02 02 00 C8, and -1 gives 02 01 FF.
            while (skip < 3 && ((bytes[skip] == 0 && (bytes[skip + 1] & 0x80) == 0) ||
                                (bytes[skip] == 0xFF && (bytes[skip + 1] & 0x80) != 0)))
            {
                skip++;
            }

            return Tlv(0x02, bytes.Skip(skip).ToArray());
        }

        private static byte[] Tlv(byte tag, byte[] content)
        {
            var header = new List<byte> { tag };
            // Short length below 128; otherwise 0x81 with one length byte, or 0x82 with two bytes
            // high first, as 300 becomes 82 01 2C.
            if (content.Length < 0x80)
            {
                header.Add((byte)content.Length);
            }
            else if (content.Length <= 0xFF)
            {
                header.Add(0x81);
                header.Add((byte)content.Length);
            }
            else
            {
                header.Add(0x82);
                header.Add((byte)(content.Length >> 8));
                header.Add((byte)content.Length);
            }

            return header.Concat(content).ToArray();
        }
    }
}
