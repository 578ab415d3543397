/*
 * Finds network devices by talking to remote agents over TCP with short byte commands, then passes
 * the results to base-class lookups that take an SNMP configuration. SearchBrAgent runs the main
 * path for each agent in parallel. Discover sends a version command and, if the agent asks for it,
 * uploads the local Agentoid.dat file. After a wait, ListGet asks for a record count and reads
 * that many records, parsing each with DeviceDataAnalyze. CheckBrAgentStatus probes agents on its
 * own path with a reachability test and a status command. TimeOut and AgentPort are instance state
 * that every connection reads, and SingleStatusCheck overwrites AgentPort.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Library.Network.Snmp;
using BelriRo.Utils.APPLib.ApplicationLog;

namespace BelriRo.Utils.Function.Discovery
{
    public class DiscoverAgent : DiscoverNetwork
    {
        /// <summary>
        /// Seconds. Used as NetworkStream read and write timeouts (multiplied by 1000 ms) and as
        /// the connect wait in IsTcpConnectable.
        /// </summary>
        public int TimeOut { set; get; } = 3;

        /// <summary>
        /// SearchBrAgent uses this port for both of its connections to each agent.
        /// </summary>
        public int AgentPort { set; get; } = 11561;

        /// <summary>
        /// Set only by the three-argument constructor. When it is Brother, SearchBrAgent keeps only
        /// devices whose OID marked them as Brother; otherwise it returns all devices.
        /// </summary>
        private DiscoverMakerType MakerType { get; }

        /// <summary>
        /// Compared as exact ASCII text against the OID carried in each device record.
        /// </summary>
        private const string BrotherSubOid = "1.3.6.1.4.1.2435.2.3.9.1";

        /// <summary>
        /// DeviceDataAnalyze accepts a record only if its first byte is this value.
        /// </summary>
        private const int AgentDataId = 153;

        /// <summary>
        /// A relative path, so it resolves against the process working directory. The file is both
        /// the settings source for ReadDataItem and the payload that Discover uploads.
        /// </summary>
        private const string DataFile = "Agentoid.dat";

        /// <summary>
        /// Marker lines in the data file; each value is the line right after its marker.
        /// </summary>
        private const string Version = "<Version>";
        private const string DiscoverNum = "<Discover Number>";

        public DiscoverAgent()
        {
        }

        public DiscoverAgent(int timeout, DiscoverMakerType makerType, int agentPort)
        {
            TimeOut = timeout;
            MakerType = makerType;
            AgentPort = agentPort;
        }

        /// <summary>
        /// Scans for a line that exactly matches item and returns the next line, or null if there
        /// is no match. A marker on the last line also gives null, because ReadLine returns null at
        /// end of file. The file is reopened on every call, and a missing file throws to the
        /// caller.
        /// </summary>
        private static string ReadDataItem(string item)
        {
            using (var sr = new StreamReader(DataFile))
            {
                while (sr.Peek() > -1)
                {
                    if (sr.ReadLine() != item)
                    {
                        continue;
                    }

                    return sr.ReadLine();
                }
            }

            return null;
        }

        public async Task<Tuple<int, List<MachineData>> > SearchBrAgent(IEnumerable<string> agentList, SnmpConfig cfg)
        {
            var ret = 0;
            var devs = new Dictionary<string, MachineData>();

            // Seconds to wait between the upload and the list fetch. A Discover Number of 4 gives
            // 12 s; a missing or unparsable entry keeps 15.
            var waitTime = 15;
            var value = ReadDataItem(DiscoverNum);
            if (value != null)
            {
                if (int.TryParse(value, out var num))
                {
                    waitTime = num * 3;
                }
            }

            var tmpdevlist = new List<MachineData>();
            // Each agent runs on its own task, and the call blocks until all of them finish. An
            // agent whose Discover returns nonzero adds nothing.
            Task.WaitAll(agentList.Select(agent => Task.Run(() =>
            {
                if (Discover(agent, AgentPort) != 0)
                {
                    return;
                }

                // Gives the agent time before its list is fetched on a fresh connection.
                Thread.Sleep(waitTime * 1000);
                var devlist = ListGet(agent, AgentPort);
                // tmpdevlist is shared by all the tasks, so appends are serialized.
                lock (tmpdevlist)
                {
                    tmpdevlist.AddRange(devlist);
                }
            })).ToArray());

            foreach (var dev in tmpdevlist)
            {
                // ListGet adds null entries for records that DeviceDataAnalyze rejected.
                if (dev == null)
                {
                    continue;
                }

                dev.Connected = true;
                dev.CommunicationType = CommunicationType.Network;
                dev.Discovered = true;
                dev.AddDeviceDate = DateTime.Now;
                dev.InitialDiscoveryDate = DateTime.Now;
                dev.LastUpdateDate = DateTime.Now;
                // Keyed by IP, so a device reported by two agents collapses to one entry; the
                // later one in tmpdevlist wins.
                devs[dev.Ip] = dev;
            }

            var ipLists = devs.Keys.ToList();
            // A default-constructed token can never be cancelled.
            await GetDeviceInfo(devs, ipLists, new CancellationToken(), cfg);

            await ConvertLocalCharsetStrings(devs, cfg);

            var devices = MakerType == DiscoverMakerType.Brother
                ? devs.Values.ToList().Where(x => x.DeviceMaker == DeviceMaker.Brother).ToList()
                : devs.Values.ToList();

            ApplicationLogger.Inform(LogCategory.Discover, $@"BRAgent found {devices.Count} devices.");
            // ret is never changed, so the first item is always 0.
            return new Tuple<int, List<MachineData>>(ret, devices);
        }

        public Dictionary<string, bool> CheckBrAgentStatus(IEnumerable<string> agentList, int port)
        {
            var agentsStatus = new ConcurrentDictionary<string, bool>();
            Task.WaitAll(agentList.Select(agent => Task.Run(() =>
            {
                // TryAdd keeps the first result if an agent appears twice in the list.
                agentsStatus.TryAdd(agent, SingleStatusCheck(agent, port));
            })).ToArray());
            return agentsStatus.ToDictionary(entry => entry.Key, entry => entry.Value);
        }

        /// <summary>
        /// Returns 0 when the file was uploaded, and also when the agent's first reply byte is not
        /// 1 and nothing is sent. Returns -1 when the version entry is missing or outside 0–255, or
        /// on any socket or file error.
        /// </summary>
        private int Discover(string ip, int port)
        {
            // Command 2, followed by the version byte read from the data file.
            var cmd = new byte[] { 2, 0 };

            var value = ReadDataItem(Version);
            if (value == null)
            {
                return -1;
            }

            if (!byte.TryParse(value, out var tmp))
            {
                return -1;
            }

            cmd[1] = tmp;

            TcpClient tcp = null;
            NetworkStream ns = null;
            FileStream fs = null;

            try
            {
                tcp = new TcpClient(ip, port);
                ns = tcp.GetStream();

                DataSend(ns, cmd);

                var ret = DataRevOnce(ns);

                if (ret == null)
                {
                    return -1;
                }

                if (ret[0] != 1)
                {
                    return 0;
                }

                var fileInfo = new FileInfo(DataFile);
                // A 4-byte length in reversed byte order, which is big-endian on little-endian
                // hosts; a 300-byte file is sent as 00 00 01 2C.
                var fileLength = BitConverter.GetBytes((int)fileInfo.Length).Reverse().ToArray();
                DataSend(ns, fileLength);

                fs = new FileStream(DataFile, FileMode.Open, FileAccess.Read);
                var contents = new byte[fs.Length];
                fs.Read(contents, 0, contents.Length);
                // Written straight to the stream; the timeouts set by the earlier DataSend still
                // apply.
                ns.Write(contents, 0, contents.Length);
            }
            catch (Exception)
            {
                return -1;
            }
            finally
            {
                tcp?.Close();
                ns?.Close();
                fs?.Close();
            }

            return 0;
        }

        private void DataSend(NetworkStream ns, byte[] buf)
        {
            ns.ReadTimeout = TimeOut * 1000;
            ns.WriteTimeout = TimeOut * 1000;
            ns.Write(buf, 0, buf.Length);
        }

        /// <summary>
        /// Does a single Read of at most 256 bytes but returns the whole 256-byte array. Bytes
        /// beyond what arrived stay zero, so callers always see a Length of 256, and a closed
        /// connection yields an all-zero array.
        /// </summary>
        private byte[] DataRevOnce(NetworkStream ns)
        {
            ns.ReadTimeout = TimeOut * 1000;
            ns.WriteTimeout = TimeOut * 1000;

            var ms = new MemoryStream();

            var data = new byte[256];
            var numBytesRead = ns.Read(data, 0, data.Length);
            ms.Write(data, 0, numBytesRead);
            ms.Close();
            return data;
        }

        /// <summary>
        /// A timeout of -1 selects TimeOut seconds; any other value is taken as milliseconds. Reads
        /// in 256-byte chunks while more data is already available, stops on a zero-byte read, and
        /// returns null on any exception.
        /// </summary>
        private byte[] DataSendRev(string ip, int agentPort, byte[] buf, int timeout = -1)
        {
            byte[] returnBytes = null;
            TcpClient tcp = null;
            try
            {
                tcp = new TcpClient(ip, agentPort);

                var ns = tcp.GetStream();
                if (timeout == -1)
                {
                    ns.ReadTimeout = TimeOut * 1000;
                    ns.WriteTimeout = TimeOut * 1000;
                }
                else
                {
                    ns.ReadTimeout = timeout;
                    ns.WriteTimeout = timeout;
                }

                ns.Write(buf, 0, buf.Length);

                var ms = new MemoryStream();

                do
                {
                    var data = new byte[256];
                    var numBytesRead = ns.Read(data, 0, data.Length);
                    if (numBytesRead == 0)
                    {
                        break;
                    }

                    ms.Write(data, 0, numBytesRead);
                } while (ns.DataAvailable);

                // GetBuffer returns the stream's internal array, which can be longer than the
                // bytes received and is zero-padded at the end.
                returnBytes = ms.GetBuffer();

                ms.Close();
                ns.Close();
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                tcp?.Close();
            }

            return returnBytes;
        }

        public bool SingleStatusCheck(string ip, int port)
        {
            const int cmdLen = 2;

            // Command 5 is the status query.
            var cmd = new byte[cmdLen] { 5, 0 };
            if (!IsTcpConnectable(ip, port))
            {
                return false;
            }
            // Stored so that later calls on this instance, including SearchBrAgent, use this port.
            AgentPort = port;
            // check if br agent capable
            var retbyte = DataSendRev(ip, AgentPort, cmd, 100);
            if (retbyte == null)
            {
                return false;
            }
            // Trailing zero padding does not affect the test, which only requires the reply to
            // begin with OK.
            var ret = Encoding.ASCII.GetString(retbyte);
            return ret.IndexOf("OK", StringComparison.Ordinal) == 0;
        }

        /// <summary>
        /// Waits up to TimeOut seconds for an asynchronous connect. The handle also signals when
        /// the attempt fails, in which case EndConnect throws and the catch turns the result into
        /// false. The client is disposed either way.
        /// </summary>
        internal bool IsTcpConnectable(string ip, int port)
        {
            using (var client = new TcpClient())
            {
                try
                {
                    var result = client.BeginConnect(ip, port, null, null);
                    if (result.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(TimeOut)))
                    {
                        ApplicationLogger.Inform(LogCategory.Discover, $"BRAgent: {ip}: connected.");
                        client.EndConnect(result);
                        return true;
                    }
                }
                catch (Exception)
                {
                }
            }
            ApplicationLogger.Inform(LogCategory.Discover, $"BRAgent: {ip}: connection timeout.");
            return false;
        }

        private MachineData DeviceDataAnalyze(byte[] buf)
        {
            // 22 bytes is the record size when the OID is empty: 16 fixed bytes, 2 skipped, and 4
            // for the MAC length.
            if (buf == null || buf.Length < 22 || buf[0] != AgentDataId)
            {
                return null;
            }

            var device = new MachineData();
            // Bytes 5–8 form the IPv4 address in dotted order.
            var IpStr = buf[5] + "." + buf[6] + "." + buf[7] + "." + buf[8];
            device.Ip = IpStr;

            // OID length, big-endian in bytes 12–15.
            uint oidLength = (uint)buf[12] << 24;
            oidLength += (uint)buf[13] << 16;
            oidLength += (uint)buf[14] << 8;
            oidLength += buf[15];

            // Compared as unsigned, so a huge length is rejected rather than wrapping. Passing
            // this check also keeps the MAC length field at bytes 18+L to 21+L inside the buffer.
            if (oidLength > (uint)(buf.Length - 22))
            {
                return null;
            }

            var oidBytes = new byte[oidLength];
            Buffer.BlockCopy(buf, 16, oidBytes, 0, (int)oidLength);

            var oidText = Encoding.ASCII.GetString(oidBytes);
            if (BrotherSubOid == oidText)
            {
                device.DeviceMaker = DeviceMaker.Brother;
            }

            // With the 24-character Brother OID, the OID fills bytes 16–39 and bytes 40–41 are
            // skipped. The MAC length then sits at 42–45 and the MAC at 46–51, so at least 52
            // bytes are needed.
            var oidLengthInt = (int)oidLength;
            uint macLen = (uint)buf[18 + oidLengthInt] << 24;
            macLen += (uint)buf[19 + oidLengthInt] << 16;
            macLen += (uint)buf[20 + oidLengthInt] << 8;
            macLen += buf[21 + oidLengthInt];

            // mac is 6 byte
            if (6 != macLen)
            {
                return null;
            }

            if (22 + oidLengthInt + (int)macLen > buf.Length)
            {
                return null;
            }

            // Formatted as six uppercase hex pairs joined by hyphens.
            var macStr = BitConverter.ToString(buf, 22 + oidLengthInt, (int)macLen);

            device.MacAddress = macStr;

            return device;
        }

        /// <summary>
        /// Reads exactly nListMaxSize records, one per message, and answers each with a single zero
        /// byte before the next. Rejected records are still added as null, and a count of zero or
        /// less reads nothing.
        /// </summary>
        private void AddDeviceAddress(NetworkStream ns, int nListMaxSize, ref List<MachineData> list)
        {
            int i;

            var ack = new byte[1];
            for (i = 0; i < nListMaxSize; i++)
            {
                var buf = DataRevOnce(ns);

                var device = DeviceDataAnalyze(buf);

                list.Add(device);

                DataSend(ns, ack);
            }
        }

        private int AgentSend(NetworkStream ns)
        {
            var cmd = new byte[] { 4, 0 };

            DataSend(ns, cmd);

            var ret = DataRevOnce(ns);

            // A reply starting with 0 means no records; otherwise bytes 1–4 hold the count
            // big-endian, so 01 00 00 00 03 gives 3. A first count byte of 128 or more makes the
            // result negative.
            return ret[0] == 0 || ret.Length < 5 ? 0 : (ret[1] << 24) + (ret[2] << 16) + (ret[3] << 8) + ret[4];
        }

        /// <summary>
        /// The count query and the record reads share one connection. Any exception discards
        /// records already read and returns an empty list.
        /// </summary>
        private List<MachineData> ListGet(string ip, int port)
        {
            var list = new List<MachineData>();

            try
            {
                using (var tcp = new TcpClient(ip, port))
                {
                    var ns = tcp.GetStream();

                    var nListMaxSize = AgentSend(ns);

                    AddDeviceAddress(ns, nListMaxSize, ref list);
                }
            }
            catch (Exception)
            {
                return new List<MachineData>();
            }

            return list;
        }
    }
}
