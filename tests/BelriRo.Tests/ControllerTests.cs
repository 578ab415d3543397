using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using BelriRo.Utils;
using BelriRo.Utils.APPLib.Ini;
using BelriRo.Utils.APPLib.Message;
using BelriRo.Utils.APPLib.MachineInfoManager;
using BelriRo.Utils.Controller;
using BelriRo.Utils.Function.Refresh;
using Xunit;

namespace BelriRo.Tests
{
    /// <summary>
    /// The Controller jobs against the stand-in printers of stubs/ (started by .ci/run) and an
    /// in-process mail server. The jobs share the user folder and the controller semaphore, so the
    /// tests of this class run one after another.
    /// </summary>
    [Collection("UserFolder")]
    public class ControllerTests
    {
        // Stand-in printers (stubs/printers): one ready, one stopped by a paper jam, and a ready one
        // of another maker, read through its definition (data/dev/example-printing.json).
        private const string ReadyPrinter = "127.0.0.1";
        private const string ErrorPrinter = "127.0.0.2";
        private const string OtherPrinter = "127.0.0.3";
        private const string ReadySerial = "E00000001A";
        private const string ErrorSerial = "E00000002B";
        private const string OtherSerial = "OC710-000003";

        public ControllerTests()
        {
            // The scenarios read their data files from the working folder, as the service sets it.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            // The other makers' definitions lie in dev/ beside the programs, which the test runner's
            // shadow copy of BelriRo.Utils.dll lacks.
            AppInfo.OtherDeviceDefinitionDataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dev");
        }

        private static ConfigurationControl Settings(int smtpPort)
        {
            var ini = Path.GetTempFileName();
            File.WriteAllLines(ini, new[]
            {
                "[SMTPSettings]", "smtp.server.name=127.0.0.1", "smtp.server.port=" + smtpPort,
                "[DeviceLog]", "email.from=log@example.com", "email.to=meter@example.com", "logformat=CSV",
                "[DeviceStatus]", "email.from=status@example.com",
                "[DeviceStatus.EmailProfile]", "name=ops", "to=ops@example.com", "format=Plain Text",
            });
            var config = new ConfigurationControl();
            Assert.Equal(0, config.GetFile(ini));
            return config;
        }

        /// <summary>
        /// Discovers the printers (one by address, two by range) and saves them as monitored.
        /// </summary>
        private static async Task<List<MachineData>> DiscoverAndMonitor(ConfigurationControl config)
        {
            var param = new DiscoverParam<int>
            {
                EnableBroadcast = false, EnableUsb = false, EnableUnicast = true,
                Unicast = new List<string> { ReadyPrinter },
                Iprange = new List<ConfigurationTargetIpRange> { Range(ErrorPrinter, OtherPrinter) },
            };
            var found = await Controller.DoDiscoverScenario(param, config, true);
            Assert.Equal(ControllerError.Type.Success, found.Item1.ErrorType);
            found.Item2.ForEach(x => x.MonitorSelected = true);
            Controller.UpdateSaveDeviceInfosScenario(found.Item2);
            return found.Item2;
        }

        private static ConfigurationTargetIpRange Range(string start, string end)
        {
            var range = new ConfigurationTargetIpRange();
            range.CheckAndSet(x => x.Start, start);
            range.CheckAndSet(x => x.End, end);
            return range;
        }

        /// <summary>
        /// The mail text with its base64 body and attachment decoded.
        /// </summary>
        private static string Text(SmtpSink.Mail mail)
        {
            var text = new StringBuilder(mail.Data);
            var block = new StringBuilder();
            foreach (var line in mail.Data.Split('\n').Select(x => x.TrimEnd('\r')).Concat(new[] { string.Empty }))
            {
                if (Regex.IsMatch(line, "^[A-Za-z0-9+/=]{4,}$"))
                {
                    block.Append(line);
                    continue;
                }

                if (block.Length > 0 && block.Length % 4 == 0)
                {
                    text.Append(Encoding.UTF8.GetString(Convert.FromBase64String(block.ToString())));
                }

                block.Clear();
            }

            return text.ToString();
        }

        [Fact]
        public async Task Discovery_ByUnicastAndRange_FindsThePrintersWithTheirSerials()
        {
            var found = await DiscoverAndMonitor(new ConfigurationControl());

            Assert.Equal(new[] { ReadySerial, ErrorSerial, OtherSerial }, found.OrderBy(x => x.Ip).Select(x => x.Serial));
            Assert.All(found, x => Assert.Equal(CommunicationType.Network, x.CommunicationType));
            Assert.Equal(DeviceMaker.Other, found.Single(x => x.Ip == OtherPrinter).DeviceMaker);
        }

        [Fact]
        public async Task Refresh_ReadsTheStatusOfTheListedPrinters()
        {
            var config = new ConfigurationControl();
            var list = (await DiscoverAndMonitor(config)).ToDictionary(x => x.MachineId);
            list.Values.ToList().ForEach(x => { x.Connected = false; x.DeviceStatusColor = DeviceStatusColor.NoColor; });
            var param = new DiscoverParam<int> { EnableBroadcast = false, EnableUsb = false, EnableUnicast = true };

            Assert.Equal(ControllerError.Type.Success, (await Controller.DoRefreshScenario(list, param, config, RefreshTarget.Network)).ErrorType);

            Assert.Equal(3, list.Count);
            Assert.All(list.Values, x => Assert.True(x.Connected));
            Assert.Equal(DeviceStatusColor.ReadyColor, list.Values.Single(x => x.Ip == ReadyPrinter).DeviceStatusColor);
            var jammed = list.Values.Single(x => x.Ip == ErrorPrinter);
            Assert.Equal(DeviceStatusColor.ErrorColor, jammed.DeviceStatusColor);
            // The device list shows this maker's status text from the status code.
            Assert.Equal("Paper Jam", Err2Str.GetStatusString(jammed.UstatusCode, Err2Str.LanguageId.English, jammed.ModelType,
                jammed.BrInfoMaintenanceHexString).Item2);
        }

        [Fact]
        public async Task DeviceLog_WritesTheChosenFormatAndMailsIt()
        {
            using (var sink = new SmtpSink())
            {
                var config = Settings(sink.Port);
                await DiscoverAndMonitor(config);

                var result = await Controller.DoDeviceLogScenario(true, config);

                Assert.Equal(ControllerError.Type.Success, result.Item1.ErrorType);
                Assert.False(result.Item2.ContainError());
                var csv = File.ReadAllText(Path.Combine(AppInfo.UserFolder, "machinelog.csv"));
                Assert.Contains(ReadySerial, csv);
                Assert.Contains(ErrorSerial, csv);
                // The other maker's page, colour and monochrome counts, read through its definition.
                var other = csv.Split('\n').Single(x => x.Contains(OtherSerial)).Trim();
                Assert.Contains("\"30500\",\"18200\",\"12300\"", other);
                var mail = Assert.Single(sink.WaitFor(1));
                Assert.Equal(new[] { "<meter@example.com>" }, mail.To);
                Assert.Contains(ErrorSerial, Text(mail));
                Assert.Contains(other, Text(mail));

                config.SectionDeviceLog.LogFormat = DeviceLogFormat.Xml;
                Assert.Equal(ControllerError.Type.Success, (await Controller.DoDeviceLogScenario(true, config)).Item1.ErrorType);
                Assert.Contains(ErrorSerial, File.ReadAllText(Path.Combine(AppInfo.UserFolder, "machinelog.xml")));
                var xmlMail = sink.WaitFor(2)[1];
                Assert.Contains("filename=\"machinelog.xml\"", xmlMail.Data);
                Assert.Contains("<bpsdm:SerialNumber>" + ErrorSerial + "</bpsdm:SerialNumber>", Text(xmlMail));
            }
        }

        [Fact]
        public async Task DeviceLog_WithoutLogItemsForConnectionErrors_KeepsTheStatusOfTheOthers()
        {
            using (var sink = new SmtpSink())
            {
                var config = Settings(sink.Port);
                config.SectionDeviceLog.ConnectionErrorDeviceWithoutLogitem = true;
                await DiscoverAndMonitor(config);

                Assert.Equal(ControllerError.Type.Success, (await Controller.DoDeviceLogScenario(true, config)).Item1.ErrorType);

                // Only rows marked as connection errors lose their log items; the jammed printer
                // answered, so its status cells stay.
                var jammed = File.ReadAllLines(Path.Combine(AppInfo.UserFolder, "machinelog.csv")).Single(x => x.Contains(ErrorSerial));
                Assert.Contains("\"Paper Jam\",\"Toner Low\"", jammed);
            }
        }

        [Fact]
        public async Task DeviceStatus_MailsTheProfileOnceForThePrinterInError()
        {
            using (var sink = new SmtpSink())
            {
                var config = Settings(sink.Port);
                var other = (await DiscoverAndMonitor(config)).Single(x => x.Ip == OtherPrinter);
                DeviceStatusManager.Instance.Clear();
                DeviceStatusManager.Instance.Save(Controller.DeviceStatusFile);

                var first = await Controller.DoDeviceStatusScenario(true, config);
                // The alert is marked as mailed, so the next run stays quiet.
                var second = await Controller.DoDeviceStatusScenario(true, config);

                Assert.Equal(ControllerError.Type.Success, first.Item1.ErrorType);
                Assert.Equal(ControllerError.Type.Success, second.Item1.ErrorType);
                var mail = Assert.Single(sink.WaitFor(2, 3000));
                Assert.Equal(new[] { "<ops@example.com>" }, mail.To);
                Assert.Contains(ErrorSerial, Text(mail));
                Assert.Contains("Paper jam", Text(mail));
                Assert.DoesNotContain(ReadySerial, Text(mail));
                // The other maker's toners, each found by its colorant index, not by its row.
                var read = DeviceStatusManager.Instance.GetSome(new List<string> { other.MachineId }).Single();
                Assert.Equal(new[] { "64", "81" }, new[] { read["inktoner_bk_remain"], read["inktoner_y_remain"] });
            }
        }

        [Fact]
        public async Task AJobStartedWhileAnotherRuns_GetsCannotLock()
        {
            // Nothing answers on this address, so the discovery holds the semaphore for its timeout.
            var running = Controller.DoDiscoverScenario(new DiscoverParam<int>
            {
                EnableBroadcast = false, EnableUsb = false, EnableUnicast = true, Timeout = 2,
                Unicast = new List<string> { "127.0.0.99" },
            }, new ConfigurationControl());

            var refused = await Controller.DoRefreshScenario(new Dictionary<string, MachineData>(), new DiscoverParam<int>(),
                new ConfigurationControl(), RefreshTarget.Both);

            Assert.Equal(ControllerError.Type.CannotLock, refused.ErrorType);
            Assert.Equal(ControllerError.Type.Success, (await running).Item1.ErrorType);
        }
    }
}
