using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using BelriRo.Installer.Strings;
using BelriRo.Utils;
using BelriRo.Utils.APPLib.ApplicationLog;
using BelriRo.Utils.APPLib.Ini;
using BelriRo.Utils.APPLib.MachineInfoManager;
using BelriRo.Utils.CommonLib.Smtp;
using BelriRo.Utils.CommonLib.Utility;
using BelriRo.Utils.Controller;
using BelriRo.Utils.Function.DeviceStatus;
using BelriRo.Utils.Function.Proxy;

namespace BelriRo.Installer
{
    /// <summary>
    /// Runs the installation steps once the dialog is shown and closes itself when they are done;
    /// Result then holds the outcome. The steps: create the user folder; in test mode discover the
    /// devices the settings target, hold them against the filter list copied beside the settings,
    /// save the device list and send the test mails (proxy mode: the USB devices, the USB and the
    /// SNMP agent test); without the test a filter list only adds its devices to the device list.
    /// Each step is written to the report box and to the log. With noGui the dialog stays
    /// invisible.
    /// </summary>
    public class DialogInstallationProgress : Form
    {
        private readonly InstallPathUtil _iPath;
        private readonly bool _test;
        private readonly ConfigurationControl _cc;
        private readonly ConfigurationControlProxy _ccp;
        private bool _finished;
        private IContainer components;
        private Label label1;
        private ProgressBar progressBar_Install;
        private Label label_Report;
        private TextBox textBox_Report;

        /// <summary>
        /// ErrorUnknown until the steps have run.
        /// </summary>
        public InstallerResult Result { get; private set; } = InstallerResult.ErrorUnknown;

        public DialogInstallationProgress(InstallPathUtil iPath, bool test, ConfigurationControl cc, bool noGui)
            : this(iPath, test, noGui)
        {
            _cc = cc;
        }

        public DialogInstallationProgress(InstallPathUtil iPath, bool test, ConfigurationControlProxy ccp, bool noGui)
            : this(iPath, test, noGui)
        {
            _ccp = ccp;
        }

        private DialogInstallationProgress(InstallPathUtil iPath, bool test, bool noGui)
        {
            InitializeComponent();
            _iPath = iPath;
            _test = test;
            Text = StringTable_Installer.DlgTitle_Installer;

            if (noGui)
            {
                // ShowDialog still runs the steps; the window is just never seen: Opacity does not
                // hide it everywhere (not under Mono/X11), so it also lies off-screen.
                Opacity = 0;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.Manual;
                Location = new Point(-32000, -32000);
            }
        }

        private async void DialogInstallationProgress_Shown(object sender, EventArgs e)
        {
            try
            {
                Result = _ccp != null ? await InstallProxy() : await Install();
            }
            catch (Exception ex)
            {
                ApplicationLogger.Error(LogCategory.Installation, "{0}", ex);
                Result = InstallerResult.ErrorUnknown;
            }

            if (Result.ToString().StartsWith("Error", StringComparison.Ordinal))
            {
                ApplicationLogger.Error(LogCategory.Installation, "{0}", Result.ToLoggerString());
                Report(StringTable_Installer.Report_InstallationFailed);
            }
            else if (Result != InstallerResult.Success)
            {
                ApplicationLogger.Warning(LogCategory.Installation, "{0}", Result.ToLoggerString());
                Report(StringTable_Installer.Report_FinishWithWarning);
            }
            else
            {
                Report(StringTable_Installer.Report_FinishSuccess);
            }

            progressBar_Install.Value = progressBar_Install.Maximum;
            _finished = true;
            DialogResult = DialogResult.OK;
        }

        private void DialogInstallationProgress_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The steps cannot be broken off halfway.
            if (!_finished)
            {
                e.Cancel = true;
            }
        }

        private async Task<InstallerResult> Install()
        {
            if (!CreateUserFolder())
            {
                return InstallerResult.ErrorCannotCreateFolder;
            }

            var filter = _cc.SectionInstallation.TargeFilter;
            var found = new List<MachineData>();
            var warning = InstallerResult.Success;
            if (_test)
            {
                var param = new DiscoverParam<int>
                {
                    Broadcast = IpUtil.CheckIpv4AddressList(_cc.SectionDeviceTarget.BroadcastAddresses, true).Item2,
                    Unicast = IpUtil.CheckIpv4AddressList(_cc.SectionDeviceTarget.UnicastAddresses, true).Item2,
                    Iprange = _cc.SectionDeviceTargetIpRanges,
                    Agent = IpUtil.CheckIpv4AddressList(_cc.SectionDeviceTarget.BragentAddresses, true).Item2,
                    AgentPort = _cc.SectionDeviceTarget.BragentPort,
                    EnableBroadcast = _cc.SectionDeviceTarget.EnableBroadcast,
                    EnableUnicast = _cc.SectionDeviceTarget.EnableUnicast,
                    EnableAgent = _cc.SectionDeviceTarget.EnableBragent,
                    EnableUsb = _cc.SectionDeviceTarget.EnableUsb,
                    Timeout = _cc.SectionDeviceTarget.Timeout,
                    MaxTask = _cc.SectionEtc.MaxTask
                };
                var discovered = await Discover(param, _cc, filter != TargetFilter.BrotherAll);
                if (discovered.Item1 != InstallerResult.Success)
                {
                    return discovered.Item1;
                }

                found = discovered.Item2;
            }

            // The filter list lies in the user folder, where Installer copied it from beside the
            // settings file.
            var addType = ToAddDeviceType(filter);
            var listed = addType == AddDeviceType.None ? new List<string>()
                : CommonUtil.GetAddTypeFileData(_iPath.Path + AppInfo.UserFolderName + GetFilterFileName(filter), addType).Item2;

            var devList = new Dictionary<string, MachineData>();
            MachineBasicInfoManager.Instance.Load(Controller.MachineInfoFile);
            MachineBasicInfoManager.Instance.GetAll().ForEach(x => devList[x.MachineId] = x);
            Controller.UpdateDevList(devList, found, _cc.SectionInstallation.UsbLocation, _cc.SectionInstallation.UsbContact);

            if (_test)
            {
                var held = ApplyTargetFilter(filter, listed, found);
                if (held.Item1 != InstallerResult.Success)
                {
                    Report(held.Item1.ToDialogString());
                }

                if (held.Item1.ToString().StartsWith("Error", StringComparison.Ordinal))
                {
                    return held.Item1;
                }

                warning = held.Item1;
                Report(StringTable_Installer.Report_DiscoverOK);
                AddPending(devList, addType == AddDeviceType.ModelName ? listed : held.Item2, addType);
            }
            else if (listed.Count > 0)
            {
                // Without the test the list's known devices are held against the filter list: the
                // ones it names are monitored as well, none is left out that was monitored before.
                var known = devList.Values.Where(x => x.Discovered).ToList();
                var monitored = known.Where(x => x.MonitorSelected).ToList();
                var held = ApplyTargetFilter(filter, listed, known);
                monitored.ForEach(x => x.MonitorSelected = true);
                AddPending(devList, addType == AddDeviceType.ModelName ? listed : held.Item2, addType);
            }
            else
            {
                // No test and no filter list: the device list is left as it is.
                progressBar_Install.PerformStep();
                Report(StringTable_Installer.Report_TestStart + " " + StringTable_Installer.Report_TestSkip);
                return InstallerResult.Success;
            }

            Controller.UpdateSaveDeviceInfosScenario(devList.Values.ToList());
            progressBar_Install.PerformStep();

            if (!_test)
            {
                Report(StringTable_Installer.Report_TestStart + " " + StringTable_Installer.Report_TestSkip);
                return InstallerResult.Success;
            }

            Report(StringTable_Installer.Report_TestStart);
            // The device log reads its column table (logitem_mr.csv) from the current folder, as
            // in the service: the tool's own folder, whatever folder the setup started us in.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            var mail = await TestDeviceLogMail();
            progressBar_Install.PerformStep();
            var statusMail = await TestDeviceStatusMail();
            progressBar_Install.PerformStep();

            return mail != InstallerResult.Success ? mail : statusMail != InstallerResult.Success ? statusMail : warning;
        }

        private async Task<InstallerResult> InstallProxy()
        {
            if (!CreateUserFolder())
            {
                return InstallerResult.ErrorCannotCreateFolder;
            }

            if (!_test)
            {
                Report(StringTable_Installer.Report_TestStart + " " + StringTable_Installer.Report_TestSkip);
                return InstallerResult.Success;
            }

            // The proxy answers for USB devices only.
            var param = new DiscoverParam<int> { EnableUsb = true, EnableBroadcast = false, EnableUnicast = false, EnableAgent = false };
            var discovered = await Discover(param, new ConfigurationControl(), true);
            if (discovered.Item1 != InstallerResult.Success)
            {
                return discovered.Item1 == InstallerResult.ErrorNoDevices ? InstallerResult.ErrorNoDevicesSnmpAgent : discovered.Item1;
            }

            // The proxy serves one device: the one monitored before, or else the first found.
            var devList = ManagerUtils.Load(Controller.ProxyMachineInfoFile) as Dictionary<string, MachineData> ?? new Dictionary<string, MachineData>();
            Controller.UpdateDevList(devList, discovered.Item2, _ccp.SectionInstallation.UsbLocation, _ccp.SectionInstallation.UsbContact);
            if (!devList.Values.Any(x => x.MonitorSelected))
            {
                discovered.Item2[0].MonitorSelected = true;
            }

            ManagerUtils.Save(Controller.ProxyMachineInfoFile, devList);
            MachineBasicInfoManager.Instance.Load(Controller.ProxyMachineInfoFile);
            MachineBasicInfoManager.Instance.SaveCsv(Controller.ProxyMachineInfoFile + ".csv");
            Report(StringTable_Installer.Report_DiscoverOK);
            progressBar_Install.PerformStep();

            Report(StringTable_Installer.Report_TestStart);
            var usb = await ProxyTest.UsbPjlTest(_ccp.SectionProxy.ProxyModelName);
            var usbOk = usb.Any(x => x.CollectorResult.Status == ProxyMibDataCollectorStatus.Success || x.CollectorResult.Status == ProxyMibDataCollectorStatus.PartialSuccess);
            Report(StringTable_Installer.Report_UsbCommunicationTest + " : " + (usbOk ? StringTable_Installer.Report_TestOK : StringTable_Installer.Report_TestError));
            progressBar_Install.PerformStep();
            if (!usbOk)
            {
                return InstallerResult.ErrorNoDevicesSnmpAgent;
            }

            // The service's agent answers for the device list just saved once it has reloaded.
            SendMessage2Service.SendMessage(SendMessage2Service.ServiceCustomCommands.ChangeProxyDeviceSettings);
            var snmpOk = await Task.Run(() => ProxyTest.SnmpAgentTest(_ccp));
            Report(StringTable_Installer.Report_SnmpCommunicationTest + " : " + (snmpOk ? StringTable_Installer.Report_TestOK : StringTable_Installer.Report_TestError));
            progressBar_Install.PerformStep();
            return snmpOk ? InstallerResult.Success : InstallerResult.ErrorSnmpAgent;
        }

        /// <summary>
        /// A listed value no device answered to yet stays in the list as an added device, so the
        /// device that later answers to it is monitored (a model name: every later match).
        /// </summary>
        private static void AddPending(Dictionary<string, MachineData> devList, List<string> values, AddDeviceType addType)
        {
            foreach (var device in values.Select(v => CommonUtil.MakeNewDevice(v, addType)).Where(d => !devList.ContainsKey(d.MachineId)))
            {
                devList.Add(device.MachineId, device);
            }
        }

        private bool CreateUserFolder()
        {
            try
            {
                Directory.CreateDirectory(_iPath.Path + AppInfo.UserFolderName);
                progressBar_Install.PerformStep();
                return true;
            }
            catch (Exception ex)
            {
                ApplicationLogger.Error(LogCategory.Installation, "{0}: {1}", _iPath.Path + AppInfo.UserFolderName, ex.Message);
                Report(InstallerResult.ErrorCannotCreateFolder.ToDialogString());
                return false;
            }
        }

        /// <summary>
        /// Item1 is ErrorConnectDevices when the discovery could not run, ErrorNoDevices when it
        /// found nothing.
        /// </summary>
        private async Task<Tuple<InstallerResult, List<MachineData>>> Discover(DiscoverParam<int> param, ConfigurationControl config, bool allMakers)
        {
            Report(StringTable_Installer.Report_DiscoverStart);
            var res = await Controller.DoDiscoverScenario(param, config, true, allMakers);
            progressBar_Install.PerformStep();
            if (res.Item1.ErrorType != ControllerError.Type.Success)
            {
                Report(StringTable_Installer.Report_DiscoverFailed + " (" + res.Item1.ErrorType + ")");
                return Tuple.Create(InstallerResult.ErrorConnectDevices, res.Item2);
            }

            Report(StringTable_Installer.Report_DiscoverFinish + " (" + res.Item2.Count + ")");
            foreach (var dev in res.Item2)
            {
                Report("  " + dev.ModelName + ", " + dev.Serial + ", "
                    + (dev.CommunicationType == CommunicationType.Usb ? "USB" : dev.Ip + ", " + dev.MacAddress));
            }

            if (res.Item2.Count == 0)
            {
                Report(InstallerResult.ErrorNoDevices.ToDialogString());
                return Tuple.Create(InstallerResult.ErrorNoDevices, res.Item2);
            }

            return Tuple.Create(InstallerResult.Success, res.Item2);
        }

        private async Task<InstallerResult> TestDeviceLogMail()
        {
            var line = StringTable_Installer.Report_LogTest + " (" + StringTable_Installer.Report_To + ": " + _cc.SectionEtc.TestDeviceLogTo + ") : ";
            if (!_cc.SectionDeviceLog.Enable || string.IsNullOrEmpty(_cc.SectionEtc.TestDeviceLogTo))
            {
                Report(line + StringTable_Installer.Report_TestSkip);
                return InstallerResult.Success;
            }

            var res = await Controller.DoDeviceLogScenario(true, _cc, true);
            var result = res.Item1.ErrorType != ControllerError.Type.Success ? InstallerResult.ErrorUnknown
                : MailResult(res.Item2.SmtpResult.Values, res.Item2.CollectionResult.Count > 0 && res.Item2.IsCollectionResultAllError());
            Report(line + (result == InstallerResult.Success ? StringTable_Installer.Report_TestOK : StringTable_Installer.Report_TestError));
            return result;
        }

        private async Task<InstallerResult> TestDeviceStatusMail()
        {
            var line = StringTable_Installer.Report_StatusTest + " (" + StringTable_Installer.Report_To + ": " + _cc.SectionEtc.TestDeviceStatusTo + ") : ";
            if (!_cc.SectionDeviceStatus.Enable || string.IsNullOrEmpty(_cc.SectionEtc.TestDeviceStatusTo))
            {
                Report(line + StringTable_Installer.Report_TestSkip);
                return InstallerResult.Success;
            }

            var res = await Controller.DoDeviceStatusScenario(true, _cc, true, GetDeviceStatusTarget.Both);
            var result = res.Item1.ErrorType != ControllerError.Type.Success || res.Item2.ContainOtherError() ? InstallerResult.ErrorUnknown
                : MailResult(res.Item2.SmtpResult.Values, res.Item2.CollectionResult.Count > 0 && res.Item2.IsCollectionResultAllError());
            Report(line + (result == InstallerResult.Success ? StringTable_Installer.Report_TestOK : StringTable_Installer.Report_TestError));
            return result;
        }

        /// <summary>
        /// A mail the server refused or could not take fails the test; no mail at all means the
        /// devices did not answer (noAnswer) or the scenario stopped before mailing.
        /// </summary>
        private static InstallerResult MailResult(ICollection<SmtpWrapperResult> sent, bool noAnswer)
        {
            if (sent.Any(x => x != SmtpWrapperResult.Success))
            {
                return InstallerResult.ErrorConnectEmailServer;
            }

            if (sent.Count == 0)
            {
                return noAnswer ? InstallerResult.ErrorConnectDevices : InstallerResult.ErrorUnknown;
            }

            return InstallerResult.Success;
        }

        /// <summary>
        /// Marks each found device monitored when the target filter takes it: every device for
        /// brother_all and brother_competitor_all (discovery already left other makers out for
        /// brother_all), otherwise a device whose serial number, IP address, MAC address or model
        /// name (with * and ? wildcards) is listed. Item1 is Success when each listed value
        /// matched a device, WarningNotEnoughDevices* when some did and ErrorNoDevices* when none
        /// did or the list is empty; Item2 holds the listed values no device matched.
        /// </summary>
        public static Tuple<InstallerResult, List<string>> ApplyTargetFilter(TargetFilter filter, List<string> listed, List<MachineData> found)
        {
            Func<MachineData, string, bool> match;
            InstallerResult none;
            InstallerResult some;
            switch (filter)
            {
                case TargetFilter.SerialNumber:
                    match = (d, v) => string.Equals(d.Serial, v, StringComparison.OrdinalIgnoreCase);
                    none = InstallerResult.ErrorNoDevicesSerial;
                    some = InstallerResult.WarningNotEnoughDevicesSerial;
                    break;
                case TargetFilter.IpAddress:
                    match = (d, v) => d.CommunicationType != CommunicationType.Usb && d.Ip == v;
                    none = InstallerResult.ErrorNoDevicesIp;
                    some = InstallerResult.WarningNotEnoughDevicesIp;
                    break;
                case TargetFilter.MacAddress:
                    match = (d, v) => string.Equals(d.MacAddress.Replace("-", ":"), v.Replace("-", ":"), StringComparison.OrdinalIgnoreCase);
                    none = InstallerResult.ErrorNoDevicesMac;
                    some = InstallerResult.WarningNotEnoughDevicesMac;
                    break;
                case TargetFilter.ModelName:
                    match = (d, v) => CommonUtil.CompareModelName(d.ModelName, v, true);
                    none = InstallerResult.ErrorNoDevicesModelName;
                    some = InstallerResult.WarningNotEnoughDevicesModelName;
                    break;
                default:
                    found.ForEach(d => d.MonitorSelected = true);
                    return Tuple.Create(found.Count > 0 ? InstallerResult.Success : InstallerResult.ErrorNoDevices, new List<string>());
            }

            found.ForEach(d => d.MonitorSelected = listed.Any(v => match(d, v)));
            var missing = listed.Where(v => !found.Any(d => match(d, v))).ToList();
            var result = missing.Count == listed.Count ? none : missing.Count > 0 ? some : InstallerResult.Success;
            return Tuple.Create(result, missing);
        }

        private static AddDeviceType ToAddDeviceType(TargetFilter filter)
        {
            switch (filter)
            {
                case TargetFilter.SerialNumber:
                    return AddDeviceType.SerialNumber;
                case TargetFilter.IpAddress:
                    return AddDeviceType.IpAddress;
                case TargetFilter.MacAddress:
                    return AddDeviceType.MacAddress;
                case TargetFilter.ModelName:
                    return AddDeviceType.ModelName;
                default:
                    return AddDeviceType.None;
            }
        }

        private static string GetFilterFileName(TargetFilter filter)
        {
            switch (filter)
            {
                case TargetFilter.SerialNumber:
                    return InstallerInfo.FilterFileSerials;
                case TargetFilter.IpAddress:
                    return InstallerInfo.FilterFileIpAddress;
                case TargetFilter.MacAddress:
                    return InstallerInfo.FilterFileMacAddress;
                default:
                    return InstallerInfo.FilterFileModelNames;
            }
        }

        /// <summary>
        /// One line of the installation report: shown in the dialog and kept in the log, where
        /// the success and error dialogs point.
        /// </summary>
        private void Report(string line)
        {
            ApplicationLogger.Inform(LogCategory.Installation, "{0}", line);
            textBox_Report.AppendText(line + Environment.NewLine);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DialogInstallationProgress));
            label1 = new Label();
            progressBar_Install = new ProgressBar();
            label_Report = new Label();
            textBox_Report = new TextBox();
            SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // progressBar_Install
            // 
            resources.ApplyResources(progressBar_Install, "progressBar_Install");
            progressBar_Install.Name = "progressBar_Install";
            // Folder, discovery, device list and the two tests.
            progressBar_Install.Maximum = 5;
            progressBar_Install.Step = 1;
            // 
            // label_Report
            // 
            resources.ApplyResources(label_Report, "label_Report");
            label_Report.Name = "label_Report";
            // 
            // textBox_Report
            // 
            resources.ApplyResources(textBox_Report, "textBox_Report");
            textBox_Report.Multiline = true;
            textBox_Report.ReadOnly = true;
            textBox_Report.ScrollBars = ScrollBars.Vertical;
            textBox_Report.Name = "textBox_Report";
            // 
            // DialogInstallationProgress
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(textBox_Report);
            Controls.Add(label_Report);
            Controls.Add(progressBar_Install);
            Controls.Add(label1);
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DialogInstallationProgress";
            Shown += new EventHandler(DialogInstallationProgress_Shown);
            FormClosing += new FormClosingEventHandler(DialogInstallationProgress_FormClosing);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
