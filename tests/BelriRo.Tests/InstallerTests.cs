using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using BelriRo.Installer;
using BelriRo.Utils;
using BelriRo.Utils.APPLib.Ini;
using Xunit;

namespace BelriRo.Tests
{
    /// <summary>
    /// The installer's settings check (run as its own process, as the setup runs it) and the
    /// target filter it holds discovered devices against.
    /// </summary>
    public class InstallerTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "belriro-installer-" + Guid.NewGuid().ToString("N"));

        // Where --checkini writes its answer; the setup creates the folder beforehand.
        private static readonly string ResultFile = Path.Combine(Path.GetTempPath(), "folder_temp", "checkresult.txt");

        public InstallerTests()
        {
            Directory.CreateDirectory(_folder);
            Directory.CreateDirectory(Path.GetDirectoryName(ResultFile));
            File.Delete(ResultFile);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private string WriteSettings(string extraLine = null)
        {
            var config = new ConfigurationControl();
            config.SectionInstallation.CheckAndSet(x => x.Folder, "/opt/belriro-test");
            config.SectionInstallation.NoGui = true;
            config.SectionInstallation.Test = false;
            config.SectionEtc.Lang = UiLanguage.French;
            var file = Path.Combine(_folder, "BelriRo.ini");
            Assert.Equal(0, config.SetFile(file));
            if (extraLine != null)
            {
                File.AppendAllText(file, extraLine + "\r\n");
            }

            return file;
        }

        /// <summary>
        /// Runs the installer with --checkini and returns the result file once it is written
        /// anew; the result of an earlier run may still lie there.
        /// </summary>
        private static string CheckIni(string iniFile)
        {
            var earlier = File.Exists(ResultFile) ? File.ReadAllText(ResultFile) : string.Empty;
            RunInstaller("--checkini \"" + iniFile + "\"", () => File.Exists(ResultFile) && File.ReadAllText(ResultFile) != earlier);

            Assert.True(File.Exists(ResultFile), "no checkresult.txt");
            return File.ReadAllText(ResultFile, Encoding.UTF8);
        }

        /// <summary>
        /// Runs the installer on a display of its own (xvfb-run) until done or it exits. A file
        /// with an error also opens the error dialog, and an install its windows, which nobody
        /// closes here: timeout passes the TERM on to the installer and the display.
        /// </summary>
        private static void RunInstaller(string arguments, Func<bool> done)
        {
            // Beside the tests' own output, not in the shadow copy the runner loads from.
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BelriRo.Installer.exe");
            var info = new ProcessStartInfo("timeout", "60 xvfb-run -a mono \"" + exe + "\" " + arguments) { UseShellExecute = false };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var process = Process.Start(info))
            {
                for (var i = 0; i < 300 && !process.HasExited && !done(); i++)
                {
                    Thread.Sleep(100);
                }

                if (!process.WaitForExit(1000))
                {
                    Process.Start("kill", "-TERM " + process.Id).WaitForExit();
                    process.WaitForExit(10000);
                }
            }
        }

        [Fact]
        public void CheckIni_GoodFile_WritesFolderNoGuiAndLanguage()
        {
            File.WriteAllText(ResultFile, "folder=/opt/belriro-test-of-an-earlier-run\nshow_eula=True\nnogui=True\nlang=German\n");

            var text = CheckIni(WriteSettings());

            Assert.Equal("folder=/opt/belriro-test\nshow_eula=True\nnogui=True\nlang=French\n", text);
        }

        [Fact]
        public void CheckIni_FileWithAnError_WritesNo()
        {
            File.WriteAllText(ResultFile, "folder=/opt/belriro-test\nshow_eula=True\nnogui=True\nlang=French\n");

            var text = CheckIni(WriteSettings("[Installation]"));

            Assert.Equal("check_result=no\n", text);
        }

        [Fact]
        public void NotPre_ProxyDefaultsThatDoNotParse_GiveWayToTheBuiltInOnes()
        {
            var user = Path.Combine(_folder, "user");
            Directory.CreateDirectory(user);
            var defaults = new ConfigurationControlProxy();
            defaults.SectionProxy.SnmpPortNumber = 16161;
            Assert.Equal(0, defaults.SetFile(Path.Combine(user, "BelriRoProxyDefault.ini")));
            File.AppendAllText(Path.Combine(user, "BelriRoProxyDefault.ini"), "no key here\r\n");
            var installed = Path.Combine(user, "BelriRoProxy.ini");

            RunInstaller("--notpre \"" + _folder + "\" lang=French \"productmode=BelriRo Proxy\"", () => File.Exists(installed));

            var lines = File.ReadAllLines(installed);
            Assert.Contains("lang=French", lines);
            Assert.Contains("snmp.port=161", lines);
        }

        [Fact]
        public void TargetFilter_NoneFoundIsAnError_SomeFoundAWarning()
        {
            var a = new MachineData { Serial = "E0001", ModelName = "HL-L2350DW", Ip = "127.0.0.1", CommunicationType = CommunicationType.Network };
            var b = new MachineData { Serial = "E0002", ModelName = "MFC-J6945DW", Ip = "127.0.0.2", CommunicationType = CommunicationType.Network };
            var found = new List<MachineData> { a, b };

            var some = DialogInstallationProgress.ApplyTargetFilter(TargetFilter.SerialNumber, new List<string> { "e0001", "E0009" }, found);
            Assert.Equal(InstallerResult.WarningNotEnoughDevicesSerial, some.Item1);
            Assert.Equal(new[] { "E0009" }, some.Item2);
            Assert.True(a.MonitorSelected);
            Assert.False(b.MonitorSelected);

            var none = DialogInstallationProgress.ApplyTargetFilter(TargetFilter.IpAddress, new List<string> { "127.0.0.9" }, found);
            Assert.Equal(InstallerResult.ErrorNoDevicesIp, none.Item1);
            Assert.False(a.MonitorSelected);

            var all = DialogInstallationProgress.ApplyTargetFilter(TargetFilter.ModelName, new List<string> { "HL-L2*", "MFC-J6945DW" }, found);
            Assert.Equal(InstallerResult.Success, all.Item1);
            Assert.True(a.MonitorSelected && b.MonitorSelected);
        }

        [Fact]
        public void TargetFilter_MacListInDashForm_KeepsItsDevices()
        {
            var file = Path.Combine(_folder, "macaddress.txt");
            File.WriteAllText(file, "02-a0-00-00-00-01\r\n02-A0-00-00-00-09\r\n");
            var a = new MachineData { MacAddress = "02-A0-00-00-00-01", Ip = "127.0.0.1", CommunicationType = CommunicationType.Network };

            var listed = CommonUtil.GetAddTypeFileData(file, AddDeviceType.MacAddress).Item2;
            var held = DialogInstallationProgress.ApplyTargetFilter(TargetFilter.MacAddress, listed, new List<MachineData> { a });

            Assert.Equal(InstallerResult.WarningNotEnoughDevicesMac, held.Item1);
            Assert.True(a.MonitorSelected);
            // The unanswered one waits as an added device, in the ':' form later discoveries match.
            Assert.Equal(new[] { "02:A0:00:00:00:09" }, held.Item2);
        }
    }
}
