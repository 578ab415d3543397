using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Library.Network.Snmp;
using Xunit;

namespace BelriRo.Tests
{
    public class SnmpTests
    {
        private const string SysName = "1.3.6.1.2.1.1.5.0";
        private const string MarkerLifeCount = "1.3.6.1.2.1.43.10.2.1.4.1.1";
        /// <summary>An OID whose encoded content is 147 bytes, so its length takes the long form.</summary>
        private static readonly string LongIndexOid = "1.3.6.1.4.1.2435." + string.Join(".", Enumerable.Repeat("200", 70));

        /// <summary>A UDP port of 127.0.0.1 that nothing holds at the moment.</summary>
        internal static int FreeUdpPort()
        {
            // The probe is closed on return, so the caller can bind the port next.
            using (var probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                return ((IPEndPoint)probe.Client.LocalEndPoint).Port;
        }

        /// <summary>The project's own agent on a free port of 127.0.0.1, answering two objects.</summary>
        private static SnmpAgent StartAgent(int authProto, int privProto, out int port)
        {
            port = FreeUdpPort();
            var mib = new List<OidData>
            {
                new OidData { Oid = SysName, MessType = SnmpBase.OctetString, Ostring = "printer-1" },
                new OidData { Oid = MarkerLifeCount, MessType = SnmpBase.Counter32, Integer = 12345 },
            };
            var config = new SnmpConfig
            {
                Snmpv1Enable = true, Snmpv3Enable = true, SnmpPort = port, ReadCommunity = "public",
                UserName = "printer", AuthenticationPassword = "printer-auth", PrivacyPassword = "printer-priv",
                V3AuthProto = authProto, V3PrivacyProto = privProto,
                EngineId = new byte[] { 0x80, 0, 0x1f, 0x88, 0x80, 1, 2, 3, 4, 5, 6, 7 },
            };
            var agent = new SnmpAgent("127.0.0.1", config)
            {
                GetFunc = (id, oid, ip, mac) => mib.FirstOrDefault(d => d.Oid == oid),
                GetNextFunc = (id, oid, ip, mac) => mib.SkipWhile(d => d.Oid != oid).Skip(1).FirstOrDefault(),
                SetFunc = (id, data, write) => SnmpBase.SnmpErrNoError,
            };
            Assert.Equal(SnmpAgent.SnmpAgentStartError.NoError, agent.AsyncStart());
            return agent;
        }

        /// <summary>The service disposes an agent whose start failed, here on an address this host lacks.</summary>
        [Fact]
        public void AgentThatCouldNotBindIsDisposed()
        {
            var agent = new SnmpAgent("192.0.2.1", new SnmpConfig { Snmpv1Enable = true, ReadCommunity = "public" })
            {
                GetFunc = (id, oid, ip, mac) => null,
                GetNextFunc = (id, oid, ip, mac) => null,
                SetFunc = (id, data, write) => SnmpBase.SnmpErrNoError,
            };
            Assert.Equal(SnmpAgent.SnmpAgentStartError.InvalidIpAddress, agent.AsyncStart());
            agent.Dispose();
        }

        private static SnmpManager V3Manager(int port, int authProto, int privProto, string authPassword)
        {
            // Retry 0 lets a missing answer fail after one 2-second timeout.
            var manager = new SnmpManager { IpAddress = "127.0.0.1", Port = port, Timeout = 2000, Retry = 0 };
            manager.SetVer(SnmpBase.Ver3);
            manager.SetV3UserName("printer");
            manager.SetV3AuthProto(authProto);
            manager.SetV3PrivacyProto(privProto);
            manager.SetV3AuthPassword(authPassword);
            manager.SetV3PrivacyPassword("printer-priv");
            // In SNMPv3 msgFlags, 0x07 sets the authentication, privacy and reportable bits.
            // Requests are therefore signed and encrypted, and the agent may answer a failed check
            // with a Report, which the wrong-password tests expect.
            manager.SetV3GlobalDataMsgFlag(0x07);
            return manager;
        }

        /// <summary>Get of sysName, then GetNext from it; returns both values.</summary>
        private static string[] GetAndGetNext(SnmpManager manager)
        {
            // Clears OIDs left from earlier requests so the Get carries only sysName.
            manager.OidMessClear();
            manager.AddRequestOid(SysName);
            Assert.Equal(SnmpManager.ErrNone, manager.Load());
            Assert.Equal(0, manager.GetErrorStatus());
            var get = manager.GetResponseOid(0);
            Assert.Equal(SnmpBase.OctetString, get.MessType);

            // The request list still holds sysName, so this GetNext asks for the object after it.
            manager.SetOperation(SnmpBase.GetNextRequest);
            Assert.Equal(SnmpManager.ErrNone, manager.Load());
            var next = manager.GetResponseOid(0);
            Assert.Equal(MarkerLifeCount, next.Oid);
            return new[] { get.Ostring, next.Integer.ToString() };
        }

        [Fact]
        public void V1GetAndGetNextFromOwnAgent_WrongCommunityGetsNoValue()
        {
            using (StartAgent(SnmpConfig.ProtoAuthsha1, SnmpConfig.ProtoAes, out var port))
            using (var manager = new SnmpManager { IpAddress = "127.0.0.1", Port = port, Timeout = 1000, Retry = 0 })
            {
                manager.SetVer(SnmpBase.Ver1);
                manager.SetReadCommunity("public");
                Assert.Equal(new[] { "printer-1", "12345" }, GetAndGetNext(manager));

                // GetAndGetNext left the manager on GetNext, so the operation is reset here. The
                // agent gives no answer for an unknown community, so Load ends in a timeout.
                manager.SetReadCommunity("private");
                manager.SetOperation(SnmpBase.GetRequest);
                Assert.Equal(SnmpManager.ErrTimeout, manager.Load());
            }
        }

        /// <summary>
        /// A printer whose ifHCInOctets.1 (Counter64) is 2^40 + 12345: the response is decoded and
        /// the int value keeps the counter's low 32 bits.
        /// </summary>
        [Fact]
        public void V2cGetOfACounter64AboveTwoTo32()
        {
            using (var printer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            using (var manager = new SnmpManager { IpAddress = "127.0.0.1", Port = ((IPEndPoint)printer.Client.LocalEndPoint).Port, Timeout = 2000, Retry = 0 })
            {
                var answer = Task.Run(() =>
                {
                    IPEndPoint from = null;
                    // The request with its GetRequest tag made GetResponse and its NULL value a Counter64.
                    var message = printer.Receive(ref from).ToList();
                    // With the 6-byte community public and short-form lengths, the PDU tag sits at
                    // 13, its length at 14 and the request-id length at 16. The error status and
                    // error index follow the request id, three bytes each, so list is the offset
                    // of the varbind list tag.
                    var list = 17 + message[16] + 6;
                    message[13] = 0xA2;
                    // Offsets 1, 14, list + 1 and list + 3 hold the lengths of the message, PDU,
                    // varbind list and varbind. Each grows by the 6 bytes the value gains.
                    foreach (var at in new[] { 1, 14, list + 1, list + 3 })
                        message[at] += 6;
                    // Drops the two-byte NULL value and appends a Counter64 whose six content
                    // bytes 01 00 00 00 30 39 make 2^40 + 12345; 8 bytes go in for the 2 removed.
                    message.RemoveRange(message.Count - 2, 2);
                    message.AddRange(new byte[] { 0x46, 6, 0x01, 0, 0, 0, 0x30, 0x39 });
                    printer.Send(message.ToArray(), message.Count, from);
                });
                manager.SetVer(SnmpBase.Ver2);
                manager.SetReadCommunity("public");
                manager.AddRequestOid("1.3.6.1.2.1.31.1.1.1.6.1");
                Assert.Equal(SnmpManager.ErrNone, manager.Load());
                answer.Wait();
                // The low 32 bits of 2^40 + 12345 are 12345.
                Assert.Equal(12345, manager.GetResponseOid(0).Integer);
            }
        }

        [Theory]
        [InlineData(SnmpConfig.ProtoAuthsha1, SnmpConfig.ProtoAes)]
        [InlineData(SnmpConfig.ProtoAuthmd5, SnmpConfig.ProtoDES)]
        public void V3AuthPrivGetAndGetNextFromOwnAgent_WrongPasswordIsReported(int authProto, int privProto)
        {
            using (StartAgent(authProto, privProto, out var port))
            {
                using (var manager = V3Manager(port, authProto, privProto, "printer-auth"))
                    Assert.Equal(new[] { "printer-1", "12345" }, GetAndGetNext(manager));
                using (var manager = V3Manager(port, authProto, privProto, "printer-wrong"))
                {
                    manager.AddRequestOid(SysName);
                    // With the reportable flag set, the agent answers the failed authentication
                    // with a Report, which Loadv3 returns as ErrReport.
                    Assert.Equal(SnmpManager.ErrReport, manager.Loadv3());
                }
            }
        }

        /// <summary>
        /// Debian's snmpd as started by stubs/start-services.sh (udp:127.0.0.1:1161,
        /// stubs/snmpd/snmpd.conf): an independent implementation of the wire format.
        /// </summary>
        [Fact]
        public void V3GetAndWalkOfSnmpd_WrongPasswordIsReported()
        {
            using (var manager = V3Manager(1161, SnmpConfig.ProtoAuthsha1, SnmpConfig.ProtoAes, "printer-auth"))
            {
                manager.AddRequestOid(SysName);
                Assert.Equal(SnmpManager.ErrNone, manager.Loadv3());
                Assert.Equal("printer-1", manager.GetResponseOid(0).Ostring);

                // Changing only the password on the same manager turns the next request into an
                // authentication failure.
                manager.SetV3AuthPassword("printer-wrong");
                Assert.Equal(SnmpManager.ErrReport, manager.Loadv3());
            }

            // DES pads what it encrypts: the walk reads answers of many lengths.
            using (var manager = V3Manager(1161, SnmpConfig.ProtoAuthmd5, SnmpConfig.ProtoDES, "printer-auth"))
            {
                manager.SetV3UserName("printer-md5");
                var system = new List<OidData>();
                Assert.Equal(SnmpManager.ErrNone, manager.Walk("1.3.6.1.2.1.1", system));
                Assert.Equal("Test lab", system.Single(d => d.Oid == "1.3.6.1.2.1.1.6.0").Ostring);
            }
        }

        /// <summary>snmpd reads a request for an OID whose content needs the long length form.</summary>
        [Fact]
        public void V2cGetOfAnOidOfMoreThan127BytesFromSnmpd()
        {
            using (var manager = new SnmpManager { IpAddress = "127.0.0.1", Port = 1161, Timeout = 2000, Retry = 0 })
            {
                manager.SetVer(SnmpBase.Ver2);
                manager.SetReadCommunity("public");
                manager.AddRequestOid(LongIndexOid);
                Assert.Equal(SnmpManager.ErrNone, manager.Load());
                // snmpd echoes the OID with a noSuchObject value, which shows it parsed the
                // long-form length and the whole OID.
                Assert.Equal(LongIndexOid, manager.GetResponseOid(0).Oid);
                Assert.Equal(NetworkTypeCode.SnmpNoSuchObject, manager.GetResponseOid(0).MessType);
            }
        }

        /// <summary>The printer stand-in on 127.0.0.1:161: its interface table read over v3 MD5/DES equals v2c's.</summary>
        [Fact]
        public void V3DesWalkOfPrinterEqualsV2c()
        {
            var v2c = new List<OidData>();
            var v3 = new List<OidData>();
            using (var manager = new SnmpManager { IpAddress = "127.0.0.1", Port = 161, Timeout = 2000, Retry = 0 })
            {
                manager.SetVer(SnmpBase.Ver2);
                manager.SetReadCommunity("public");
                Assert.Equal(SnmpManager.ErrNone, manager.Walk("1.3.6.1.2.1.2", v2c));
            }
            using (var manager = V3Manager(161, SnmpConfig.ProtoAuthmd5, SnmpConfig.ProtoDES, "printer-auth"))
            {
                manager.SetV3UserName("printer-md5");
                Assert.Equal(SnmpManager.ErrNone, manager.Walk("1.3.6.1.2.1.2", v3));
            }
            // Single throws unless exactly one entry matches, so an empty v3 walk cannot pass by
            // equalling an empty v2c walk.
            Assert.Equal(1, v3.Single(d => d.Oid == "1.3.6.1.2.1.2.2.1.1.1").Integer);
            // Pairs each OID with its Integer, so both walks must return the same objects in the
            // same order; string values are not compared.
            Assert.Equal(v2c.Select(d => d.Oid + "=" + d.Integer), v3.Select(d => d.Oid + "=" + d.Integer));
        }
    }
}
