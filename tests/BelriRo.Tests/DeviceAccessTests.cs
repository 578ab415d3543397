/*
 * Exercises the SNMP wrapper, network discovery, the machine-log and device-status scenarios and
 * the SMTP wrapper against agents on loopback addresses, agents started inside the test process
 * and a local mail sink. Each test builds its own wrapper or scenario object and checks the tuple
 * or status it returns, so the tests share no state beyond the fixed addresses and the SNMP v1
 * settings that Config builds anew for each call. Device starts an agent on a free UDP port and
 * hands back a config that points at that port; disposing the agent ends it. Failures are checked
 * through result codes, not exceptions.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BelriRo.Data.OtherDeviceDefinitionData;
using BelriRo.Utils;
using BelriRo.Utils.APPLib.Ini;
using BelriRo.Utils.CommonLib.SNMP;
using BelriRo.Utils.CommonLib.Smtp;
using BelriRo.Utils.Function.DeviceLog;
using BelriRo.Utils.Function.DeviceStatus;
using BelriRo.Utils.Function.Discovery;
using Library.Network.Snmp;
using Xunit;

namespace BelriRo.Tests
{
    /// <summary>
    /// Device access of BelriRo.Utils against the network printer stand-ins that
    /// stubs/start-services.sh starts (stubs/printers: printer1 on 127.0.0.1, printer2 on
    /// 127.0.0.2, printer3 on 127.0.0.3, port 161), in-process devices and an in-process mail
    /// server. Nothing answers SNMP on 127.0.0.99.
    /// </summary>
    public class DeviceAccessTests
    {
        private const string Printer = "127.0.0.1";
        private const string Printer2 = "127.0.0.2";
        private const string Printer3 = "127.0.0.3";
        /// <summary>
        /// Tests that use this address pass 300 and 0 as the wrapper's second and third arguments,
        /// where the answering tests pass 2000 and 1, so the unanswered request ends quickly.
        /// </summary>
        private const string Silent = "127.0.0.99";

        /// <summary>
        /// A new config on each call, so no test can change the settings another test sees; only
        /// SNMP v1 on port 161 is turned on.
        /// </summary>
        private static SnmpConfig Config() => new SnmpConfig { Snmpv1Enable = true, SnmpPort = 161 };

        [Fact]
        public async Task SnmpWrapper_GetData_ReadsOneValue()
        {
            // Item1 is a numeric result code and Item2 the object read; a 0 in Item1 goes with
            // MibConnectResult.Success in the checks below.
            var ret = await new SnmpWrapper(Config(), 2000, 1).GetData(Printer, "1.3.6.1.2.1.1.5.0", 3);

            Assert.Equal(0, ret.Item1);
            Assert.Equal(MibConnectResult.Success, ret.Item2.Error);
            Assert.Equal("printer-1", ret.Item2.Value);
        }

        [Fact]
        public async Task SnmpWrapper_GetData_SilentAddressIsAConnectionError()
        {
            var ret = await new SnmpWrapper(Config(), 300, 0).GetData(Silent, "1.3.6.1.2.1.1.5.0", 3);

            // With no answer, the code in Item1 equals the numeric value of the error in Item2,
            // and the value is an empty string rather than null.
            Assert.Equal(MibConnectResult.ConnectionError, ret.Item2.Error);
            Assert.Equal((int)MibConnectResult.ConnectionError, ret.Item1);
            Assert.Equal(string.Empty, ret.Item2.Value);
        }

        [Fact]
        public async Task SnmpWrapper_GetData_MissingObjectIsNotAValue()
        {
            // No object answers this OID under the system group; a non-zero Item1 with NoSuchName
            // lets a caller tell a missing object apart from a silent device.
            var ret = await new SnmpWrapper(Config(), 2000, 1).GetData(Printer, "1.3.6.1.2.1.1.99.0", 3);

            Assert.NotEqual(0, ret.Item1);
            Assert.Equal(MibConnectResult.NoSuchName, ret.Item2.Error);
        }

        [Fact]
        public async Task SnmpWrapper_GetTreeData_WalksOnlyTheSubtree()
        {
            // Every returned OID must start with the prefix plus a dot, so the walk stops at the
            // end of the subtree instead of running on into the next branch.
            var ret = await new SnmpWrapper(Config(), 2000, 1).GetTreeData(Printer, "1.3.6.1.2.1.43.5", 3);

            Assert.Equal(0, ret.Item1);
            Assert.All(ret.Item2, x => Assert.StartsWith("1.3.6.1.2.1.43.5.", x.Oid));
            Assert.Equal("E00000001A", ret.Item2.Single(x => x.Oid == "1.3.6.1.2.1.43.5.1.1.17.1").Value);
            // A walk against the silent address gives -1 in Item1, while GetData against the same
            // address gives the ConnectionError value.
            Assert.Equal(-1, (await new SnmpWrapper(Config(), 300, 0).GetTreeData(Silent, "1.3.6.1.2.1.43.5", 3)).Item1);
        }

        [Fact]
        public async Task DiscoverNetwork_Unicast_FindsThePrinterAndSkipsTheSilentAddress()
        {
            // The silent address must not show up in Item2 at all, so exactly one device comes
            // back from the two addresses asked.
            var ret = await new DiscoverNetwork(1, DiscoverMakerType.All).SearchNetworkMachine_Unicast(
                new List<string> { Printer, Silent }, CancellationToken.None, Config(), null, 10);

            var dev = Assert.Single(ret.Item2);
            Assert.Equal(Printer, dev.Ip);
            // Model name, serial, dash-form MAC, maker and communication type all come from the
            // agent on 127.0.0.1.
            Assert.Equal("Mono Laser 2100", dev.ModelName);
            Assert.Equal("E00000001A", dev.Serial);
            Assert.Equal("02-A0-00-00-00-01", dev.MacAddress);
            Assert.Equal(DeviceMaker.Brother, dev.DeviceMaker);
            Assert.Equal(CommunicationType.Network, dev.CommunicationType);
        }

        [Fact]
        public async Task DiscoverNetwork_Range_AsksEveryAddressOfABackwardRangeAndKeepsTheMaker()
        {
            var range = new ConfigurationTargetIpRange();
            range.CheckAndSet(x => x.Start, Printer2);
            range.CheckAndSet(x => x.End, Printer);
            // The Other maker type over the same range finds nothing, because both agents answer
            // as the maker that the second search's type keeps.
            var others = await new DiscoverNetwork(1, DiscoverMakerType.Other).SearchNetworkMachine_IpRange(
                new List<ConfigurationTargetIpRange> { range }, CancellationToken.None, Config(), null, 10);
            var brother = await new DiscoverNetwork(1, DiscoverMakerType.Brother).SearchNetworkMachine_IpRange(
                new List<ConfigurationTargetIpRange> { range }, CancellationToken.None, Config(), null, 10);

            Assert.Empty(others.Item2);
            // The serials are sorted before the comparison, so the order in which the two
            // addresses answer does not matter.
            Assert.Equal(new[] { "E00000001A", "E00000002B" }, brother.Item2.Select(x => x.Serial).OrderBy(x => x));
        }

        /// <summary>
        /// An in-process device that answers SNMP v1 gets from the given objects, on a free port.
        /// </summary>
        private static SnmpAgent Device(IEnumerable<OidData> objects, out SnmpConfig config)
        {
            // Config carries this port out to the caller, so the scenario under test reaches this
            // agent rather than the agents on port 161.
            var port = SnmpTests.FreeUdpPort();

            config = new SnmpConfig { Snmpv1Enable = true, SnmpPort = port };
            // ToDictionary throws on a duplicate OID, so each list may name an OID only once; a
            // get must then match the requested OID exactly.
            var served = objects.ToDictionary(x => x.Oid);
            // GetNextFunc always returns null, so the agent answers only exact gets and any walk
            // finds nothing; SetFunc accepts every write by returning 0.
            var agent = new SnmpAgent(Printer, config)
            {
                GetFunc = (id, oid, ip, mac) => served.TryGetValue(oid, out var x) ? x : null,
                GetNextFunc = (id, oid, ip, mac) => null,
                SetFunc = (id, data, write) => 0,
            };
            // The status is set to Online before AsyncStart; the start must report NoError, or the
            // test fails here before any scenario runs.
            agent.SetStatus(SnmpAgent.SnmpAgentStatus.Online);
            Assert.Equal(SnmpAgent.SnmpAgentStartError.NoError, agent.AsyncStart());
            return agent;
        }

        [Fact]
        public async Task MachineLog_KeepsTheCountersPastAnUnreadableCounterLogAndAnUnusedFunctionSlot()
        {
            const string funcType = "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.2.";
            const string funcCounter = "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.";
            SnmpConfig config;
            // The using block disposes the agent when the test ends, also when an assertion fails.
            using (Device(new[]
            {
                // The counter log (brInfoCounter) ends after the first record's id and flag.
                new OidData { Oid = "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.10.0", MessType = 0x04, HexVal = "0000" },
                // Function slot 1 is unused (type 0); slot 2 counts PC prints (type 1).
                new OidData { Oid = funcType + 1, MessType = 0x02, Integer = 0 },
                new OidData { Oid = funcCounter + 1, MessType = 0x02, Integer = 0 },
                new OidData { Oid = funcType + 2, MessType = 0x02, Integer = 1 },
                new OidData { Oid = funcCounter + 2, MessType = 0x02, Integer = 500 },
            }, out config))
            {
                // Slot 1 has type 0 and counter 0, and slot 2 has type 1 and counter 500. The log
                // must still succeed past the cut-off counter log and report 500 for PC prints.
                var log = await MachineLogScenario.DoScenario(MachineLogScenario.ScenarioId.NetBroGeneral, new HashSet<string>(), config,
                    "Mono Laser 2100", "E00000001A", Printer, CharsetRfc3808.Unknown, 2);

                Assert.Equal(MachineLogScenarioStatus.Success, log.Status);
                Assert.Equal("500", log.Response["total_pages_printed_pc_print"]);
            }
        }

        [Fact]
        public async Task MachineLog_OtherMaker_AnIndexRowWithoutAValueRowLeavesOnlyThatCounterOut()
        {
            // Supply row 1.5 ("Yellow Toner") has no row in the colorant table.
            var definition = new OtherDeviceDefinitionData();
            // The index, value and key lists each get one entry here, which together make up the
            // one colour counter whose value row is missing.
            definition.TotalPageCounterOidList.Add("1.3.6.1.2.1.43.10.2.1.4.1.1");
            definition.TotalColorPageCounterIndexOidList.Add("1.3.6.1.2.1.43.11.1.1.6.1");
            definition.TotalColorPageCounterValueOidList.Add("1.3.6.1.2.1.43.12.1.1.5.1");
            definition.TotalColorPageCounterIndexKeyList.Add("Yellow Toner");

            var log = await MachineLogScenario.DoScenario(MachineLogScenario.ScenarioId.NetOtherGeneral, new HashSet<string>(), Config(),
                "Office Colour 710", "OC710-000003", Printer3, CharsetRfc3808.Unknown, 2, definition);

            Assert.Equal(MachineLogScenarioStatus.Success, log.Status);
            // The page counter still comes through as 30500, while the colour counter is left out
            // altogether rather than reported as empty or zero.
            Assert.Equal("30500", log.Response["page_count"]);
            Assert.False(log.Response.ContainsKey("color_page_count"));
        }

        [Fact]
        public async Task OtherMaker_ASerialOfAnotherDevice_FailsLogAndStatusWithoutASerialOidInTheDefinition()
        {
            var definition = new OtherDeviceDefinitionData();
            definition.TotalPageCounterOidList.Add("1.3.6.1.2.1.43.10.2.1.4.1.1");

            var log = await MachineLogScenario.DoScenario(MachineLogScenario.ScenarioId.NetOtherGeneral, new HashSet<string>(), Config(),
                "Office Colour 710", "OC710-999999", Printer3, CharsetRfc3808.Unknown, 2, definition);
            var status = await DeviceStatusScenario.DoScenario(DeviceStatusScenario.ScenarioId.NetOtherGeneral, Config(),
                "Office Colour 710", "OC710-999999", Printer3, CharsetRfc3808.Unknown, 2, data: definition);

            Assert.NotEqual(MachineLogScenarioStatus.Success, log.Status);
            Assert.NotEqual(DeviceStatusScenarioStatus.Success, status.Status);
        }

        [Fact]
        public void SmtpWrapper_SendsTheAttachedFileToTheServer()
        {
            // Uses a fixed name in the temp folder and overwrites the file on each run; the
            // attachment's filename header is checked against this name.
            var file = Path.Combine(Path.GetTempPath(), "ConnectionErrorDevices.csv");
            File.WriteAllText(file, "\"Ip\"\r\n\"127.0.0.9\"\r\n");
            using (var sink = new SmtpSink())
            {
                // No authentication, no encryption, and an empty user and password.
                var ret = new SmtpWrapper("127.0.0.1", sink.Port, SmtpWrapper.AuthMethodType.None,
                    SmtpWrapper.EncryptionType.None, false, string.Empty, string.Empty).SendMail_TextAndAttached(
                    "Errors", "admin@example.com", "tool@example.com", SmtpWrapper.BrSmtpEncoding.Iso8859_1, 5000, string.Empty, file);

                Assert.Equal(SmtpWrapperResult.Success, ret.Item1);
                // WaitFor(1) waits for one message at the sink, and exactly one must arrive.
                var mail = Assert.Single(sink.WaitFor(1));
                Assert.Contains("<admin@example.com>", mail.To);
                Assert.Contains("filename=\"ConnectionErrorDevices.csv\"", mail.Data);
                Assert.Contains("IklwIg0KIjEyNy4wLjAuOSINCg==", mail.Data); // the file, in base64
            }
        }

        [Fact]
        public void SmtpWrapper_NoServerIsAConnectError()
        {
            // Nothing listens on port 1 on loopback, so the connect fails; SendMail returns the
            // result code directly, while SendMail_TextAndAttached returns a tuple.
            var ret = new SmtpWrapper("127.0.0.1", 1, SmtpWrapper.AuthMethodType.None, SmtpWrapper.EncryptionType.None,
                false, string.Empty, string.Empty).SendMail("b", "s", "a@example.com", "b@example.com", SmtpWrapper.BrSmtpEncoding.Utf8, 2000);

            Assert.Equal(SmtpWrapperResult.ErrorSmtpConnect, ret);
        }
    }
}
