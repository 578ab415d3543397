/*
 * Runs the settings window for two tool modes, normal and proxy, picked from CommonUtil.GetMode.
 * The constructor picks the matching configuration object and UI language. It then fills a static
 * device dictionary from the saved machine file, and from discovery when that yields nothing. On
 * load, the mode's panels move out of the hidden tab control into one host panel, and the
 * tool-strip buttons and summary links switch between them; each switch first validates the page
 * being left. Apply and Close validate, save the device list and INI file, notify the service, and
 * log monitoring on/off changes against a deep-copied snapshot.
 */
using BelriRo.Gui.ConfigurationPanels;
using BelriRo.Gui.Forms;
using BelriRo.Gui.Strings;
using BelriRo.Utils;
using BelriRo.Utils.APPLib;
using BelriRo.Utils.APPLib.ApplicationLog;
using BelriRo.Utils.APPLib.Ini;
using BelriRo.Utils.APPLib.MachineInfoManager;
using BelriRo.Utils.Controller;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BelriRo.Gui
{
    public partial class Form_Configuration : Form
    {
        /// <summary>
        /// Read once when the type is first used; the save, import and export paths call
        /// CommonUtil.GetMode again instead of reading this field.
        /// </summary>
        private static readonly CommonUtil.Mode ToolMode = CommonUtil.GetMode();
        /// <summary>
        /// The proxy-mode constructor overwrites this with the proxy machine file name; being
        /// static, every later load of the machine file in the process uses that name.
        /// </summary>
        public static string MachineInfoFile = Controller.MachineInfoFile;
        /// <summary>
        /// Devices keyed by machine ID, shared by all instances and read from outside through the
        /// public static helpers below.
        /// </summary>
        public static Dictionary<string, MachineData> MachineList = new Dictionary<string, MachineData>();
        /// <summary>
        /// Deep copy of MachineList taken when InitListView finishes and after each Apply, Close or
        /// Cancel. It is the baseline WriteAppLogForMonitoredOnOff compares against, and it is null
        /// until InitListView completes.
        /// </summary>
        private static Dictionary<string, MachineData> _machineListBackup;
        /// <summary>
        /// The constructor assigns only one of Config and ConfigProxy, according to the mode; an
        /// import replaces it with the newly parsed object.
        /// </summary>
        public static ConfigurationControl Config;
        public static ConfigurationControlProxy ConfigProxy;
        /// <summary>
        /// SearchDevices returns RetSuccess even when discovery throws; SaveConfigFile treats only
        /// RetFailed from SetFile as a failed write, so any other value counts as success.
        /// </summary>
        public const int RetSuccess = 0;
        public const int RetFailed = -1;
        /// <summary>
        /// Replaced by each SearchDevices call; FormClosing cancels the most recent one so that a
        /// discovery still running is told to stop.
        /// </summary>
        private static CancellationTokenSource _cancelSrc;
        /// <summary>
        /// True only while the mouse pointer is over the Cancel button, set by its MouseEnter and
        /// MouseLeave handlers.
        /// </summary>
        public static bool IsCancel;

        /// <summary>
        /// cfg must be a ConfigurationControlProxy in proxy mode and a ConfigurationControl
        /// otherwise, or the cast throws InvalidCastException.
        /// </summary>
        public Form_Configuration(object cfg)
        {
            // Each new instance starts from an empty list; the static dictionary is replaced
            // rather than cleared, so any holder of the old reference keeps the old entries.
            MachineList = new Dictionary<string, MachineData>();
            if (ToolMode == CommonUtil.Mode.Proxy)
            {
                MachineInfoFile = Controller.ProxyMachineInfoFile;
                ConfigProxy = (ConfigurationControlProxy)cfg;
                // The language is set before InitializeComponent because
                // ComponentResourceManager.ApplyResources reads the current UI culture, so the
                // controls load their texts for the configured language; StringTable_Main and the
                // status-error language follow the same setting.
                StringTable_Main.Culture = CommonUtil.SetUiLanguage(ConfigProxy.SectionEtc.Lang);
                Thread.CurrentThread.CurrentUICulture = CommonUtil.SetUiLanguage(ConfigProxy.SectionEtc.Lang);
                CommonUtil.Err2StrLang = CommonUtil.UiLang2StatusLang(ConfigProxy.SectionEtc.Lang);
            }
            else
            {
                Config = (ConfigurationControl)cfg;
                StringTable_Main.Culture = CommonUtil.SetUiLanguage(Config.SectionEtc.Lang);
                Thread.CurrentThread.CurrentUICulture = CommonUtil.SetUiLanguage(Config.SectionEtc.Lang);
                CommonUtil.Err2StrLang = CommonUtil.UiLang2StatusLang(Config.SectionEtc.Lang);
            }

            // InitListView must follow InitializeComponent because it uses the device-list
            // controls. It is async void, so the constructor can return while a first discovery is
            // still being awaited.
            InitializeComponent();
            InitListView();
        }

        /// <summary>
        /// Counts entries flagged MonitorSelected; a null list gives 0. Example: three devices with
        /// two selected returns 2.
        /// </summary>
        public static int GetMonitoringDeviceCount()
        {
            if (MachineList == null) return 0;
            return MachineList.Count(kv => kv.Value.MonitorSelected);
        }

        /// <summary>
        /// Gives the serial of the first monitor-selected entry in the dictionary's enumeration
        /// order, or UserControlSummaryProxy.LabelMonitDevice when no entry is selected.
        /// </summary>
        public static string GetMonitoringDeviceSerial()
        {
            return MachineList.Any(x => x.Value.MonitorSelected) ? MachineList.FirstOrDefault(x => x.Value.MonitorSelected).Value.Serial : UserControlSummaryProxy.LabelMonitDevice;
        }

        /// <summary>
        /// Runs discovery with the normal-mode settings in Config, so Config must be set. Found
        /// devices are merged into MachineList, stored monitor flags are reapplied, and the list is
        /// written back. Any exception is caught and RetSuccess is still returned.
        /// </summary>
        public static async Task<int> SearchDevices()
        {
            _cancelSrc = new CancellationTokenSource();

            try
            {
                // Item1 carries the error type and Item2 the discovered devices; the token lets
                // FormClosing stop a search that is still running.
                var discovered = await Controller.DoDiscoverScenario(new DiscoverParam<int>
                {
                    Broadcast = Config.SectionDeviceTarget.BroadcastAddresses,
                    Unicast = Config.SectionDeviceTarget.UnicastAddresses,
                    Iprange = Config.SectionDeviceTargetIpRanges,
                    MaxTask = Config.SectionEtc.MaxTask,
                    Agent = Config.SectionDeviceTarget.BragentAddresses,
                    AgentPort = Config.SectionDeviceTarget.BragentPort,
                    EnableBroadcast = Config.SectionDeviceTarget.EnableBroadcast,
                    EnableUnicast = Config.SectionDeviceTarget.EnableUnicast,
                    EnableAgent = Config.SectionDeviceTarget.EnableBragent,
                    EnableUsb = Config.SectionDeviceTarget.EnableUsb,
                    Timeout = Config.SectionDeviceTarget.Timeout,
                    Cancel = _cancelSrc.Token
                }, Config, false, true);
                
                // The merge happens only when discovery succeeded and found at least one device;
                // otherwise MachineList is left as is, but the flag reapply and the save below
                // still run.
                if (discovered.Item1.ErrorType == ControllerError.Type.Success && discovered.Item2.Count > 0)
                {
                    Controller.UpdateDevList(MachineList, discovered.Item2, Config.SectionInstallation.UsbLocation, Config.SectionInstallation.UsbContact);
                    await Controller.AddOrUpdateInfosScenario(discovered.Item2);
                }
                // Entries take back the MonitorSelected value stored in the machine file before
                // the whole list is persisted.
                CheckMonitoringDevice();
                Controller.UpdateSaveDeviceInfosScenario(MachineList.Values.ToList());
            }
            catch (Exception) 
            { }

            return RetSuccess;
        }

        /// <summary>
        /// Merges the machine file into MachineList. An entry already present only takes the file's
        /// MonitorSelected value; an unknown ID is added whole.
        /// </summary>
        private static void CheckMonitoringDevice()
        {
            // Without the machine file there are no stored flags to reapply, so the list is left
            // untouched.
            if (!File.Exists(AppInfo.UserFolder + @"\" + MachineInfoFile))
            {
                return;
            }

            // The manager is a shared singleton. If Load throws, the exception is ignored and
            // GetAll returns whatever the instance already held.
            MachineBasicInfoManager file = MachineBasicInfoManager.Instance;
            try
            {
                file.Load(MachineInfoFile);
            }
            catch (Exception)
            {
            }

            foreach (var data in file.GetAll())
            {
                // Only the flag is copied, so the other details of the existing entry stay as they
                // were merged from discovery.
                if (MachineList.ContainsKey(data.MachineId))
                {
                    MachineList[data.MachineId].MonitorSelected = data.MonitorSelected;
                }
                else MachineList.Add(data.MachineId, data);
            }
        }

        /// <summary>
        /// Fills MachineList from the machine file, keeping any entry already present. When the
        /// list is still empty, it starts discovery: proxy mode lets its user control refresh and
        /// discover, normal mode awaits SearchDevices. It then redraws the mode's device list and
        /// snapshots the list as the baseline for monitor-change logging.
        /// </summary>
        private async void InitListView()
        {
            MachineBasicInfoManager file = MachineBasicInfoManager.Instance;
            if (File.Exists(AppInfo.UserFolder + @"\" + MachineInfoFile))
            {
                try
                {
                    file.Load(MachineInfoFile);
                }
                catch (Exception)
                {
                }
            }
            
            // If the file is missing or fails to load, the singleton's existing contents are still
            // merged here.
            foreach (var data in file.GetAll())
            {
                if (!MachineList.ContainsKey(data.MachineId))
                {
                    MachineList.Add(data.MachineId, data);
                }
            }
            // Example: a first run with no machine file leaves the dictionary empty, so discovery
            // runs; once the file holds devices, opening the form shows them without searching.
            if (MachineList.Count == 0)
            {
                if (ToolMode == CommonUtil.Mode.Proxy)
                {
                    userControlTargetDevices_Proxy1.RefreshAndDiscovery();
                }
                else
                {
                    await SearchDevices();
                }
            }

            // The list view is redrawn whether the devices came from the file or from discovery.
            if (ToolMode == CommonUtil.Mode.Proxy)
            {
                userControlTargetDevices_Proxy1.UpdateListItem(UserControlTargetDevicesProxy.RefreshType.RefreshAll);
            }
            else
            {
                userControlTargetDevices1.UpdateListItem(UserControlTargetDevices.RefreshType.RefreshAll);    
            }
            // Taken last, so devices found by the first discovery are part of the baseline and are
            // not logged as newly added on the first Apply.
            _machineListBackup = (Dictionary<string, MachineData>)DeepCopyUtils.DeepCopy(MachineList);
        }

        /// <summary>
        /// Hides the tab control and moves the mode's panels onto panel_SubForm. The tab pages
        /// therefore only hold the panels at design time, and SetTabPageEnabled switches pages by
        /// toggling Visible. Buttons and tool-strip entries of the other mode are hidden.
        /// </summary>
        private void Form_Main_Load(object sender, EventArgs e)
        {
            label1.Visible = false;
            tabControl1.Visible = false;
            switch (ToolMode)
            {
                case CommonUtil.Mode.BelriRo:
                {
                    // The proxy-only panels (Summary_Proxy, TargetDevices_Proxy and ProxySetting)
                    // stay inside the hidden tab control in this mode.
                    panel_Summary.Parent = panel_SubForm;
                    panel_TargetDevices.Parent = panel_SubForm;
                    panel_DeviceLog.Parent = panel_SubForm;
                    panel_SMTPServerSetting.Parent = panel_SubForm;
                    panel_SnmpSetting.Parent = panel_SubForm;
                    panel_Other.Parent = panel_SubForm;
                    panel_Notification.Parent = panel_SubForm;

                    toolStripButton_Summary_Proxy.Visible = false;
                    toolStripButton_TargetDevices_Proxy.Visible = false;
                    toolStripButton_ProxySetting.Visible = false;
                    button_Test_Proxy.Visible = false;

                    // Checked here directly rather than through SetTabPageEnabled, so which panels
                    // show at start comes from the designer resources.
                    toolStripButton_Summary.Checked = true;
                    userControlSummary1.SetSummaryItems();

                    // Each summary link is wired to the same handler as its tool-strip button, so
                    // following a link goes through the same validation before the page changes;
                    // the indexes used below must match the order of this list.
                    List<Control> ctrlist = new List<Control>
                    {
                        userControlSummary1.linkLabel_TargetDevices,
                        userControlSummary1.linkLabel_DeviceLog,
                        userControlSummary1.linkLabel_Notification,
                        userControlSummary1.linkLabel_SMTPServerSetting,
                        userControlSummary1.linkLabel_SnmpSetting,
                        userControlSummary1.linkLabel_Other
                    };

                    ((LinkLabel)ctrlist[0]).Click += toolStripButton_TargetDevices_Click;
                    ((LinkLabel)ctrlist[1]).Click += toolStripButton_DeviceLog_Click;
                    ((LinkLabel)ctrlist[2]).Click += toolStripButton_DeviceStatus_Click;
                    ((LinkLabel)ctrlist[3]).Click += toolStripButton_SMTPServerSetting_Click;
                    ((LinkLabel)ctrlist[4]).Click += toolStripButton_SnmpSetting_Click;
                    ((LinkLabel)ctrlist[5]).Click += toolStripButton_Other_Click;
                    // Mono stacks child windows in the order they were made, which can leave the grey
                    // header bars over these links; raise the links above them. Their text is
                    // top-aligned in the .resx, as Mono cuts off the top of a vertically centred link.
                    ctrlist.ForEach(x => x.BringToFront());

                    // The summary panel's Import and Export buttons load or write an INI file
                    // through this form, which then reinitialises the other panels.
                    List<ToolStripButton> toolbuttons = new List<ToolStripButton>
                    {
                        userControlSummary1.toolStripButton_Import,
                        userControlSummary1.toolStripButton_Export
                    };

                    toolbuttons[0].Click += toolStripButton_Import_Click;
                    toolbuttons[1].Click += toolStripButton_Export_Click;
                    break;
                }
                // Proxy mode shares the SnmpSetting and Other panels with normal mode but uses its
                // own summary, device and proxy-setting panels; the DeviceLog, Notification and
                // SMTP panels stay in the hidden tab control.
                case CommonUtil.Mode.Proxy:
                    panel_Summary_Proxy.Parent = panel_SubForm;
                    panel_TargetDevices_Proxy.Parent = panel_SubForm;
                    panel_ProxySetting.Parent = panel_SubForm;
                    panel_SnmpSetting.Parent = panel_SubForm;
                    panel_Other.Parent = panel_SubForm;

                    toolStripButton_DeviceLog.Visible = false;
                    toolStripButton_Notification.Visible = false;
                    toolStripButton_SMTPServerSetting.Visible = false;
                    toolStripButton_Summary.Visible = false;
                    toolStripButton_TargetDevices.Visible = false;
                    button_Test.Visible = false;

                    toolStripButton_Summary_Proxy.Checked = true;
                    userControlSummary_Proxy.SetSummaryItems();

                    // The proxy SNMP link reuses toolStripButton_SnmpSetting_Click, since both
                    // modes share the SNMP page.
                    List<Control> ctrlistproxy = new List<Control>
                    {
                        userControlSummary_Proxy.linkLabel_TargetDevices,
                        userControlSummary_Proxy.linkLabel_ProxySetting,
                        userControlSummary_Proxy.linkLabel_SnmpSetting_Proxy,
                        userControlSummary_Proxy.linkLabel_Other
                    };

                    ((LinkLabel)ctrlistproxy[0]).Click += toolStripButton_TargetDevices_Proxy_Click;
                    ((LinkLabel)ctrlistproxy[1]).Click += toolStripButton_ProxySetting_Click;
                    ((LinkLabel)ctrlistproxy[2]).Click += toolStripButton_SnmpSetting_Click;
                    ((LinkLabel)ctrlistproxy[3]).Click += toolStripButton_Other_Click;
                    ctrlistproxy.ForEach(x => x.BringToFront()); // above the grey header bars, as in normal mode

                    List<ToolStripButton> toolbuttonsproxy = new List<ToolStripButton>
                    {
                        userControlSummary_Proxy.toolStripButton_Import,
                        userControlSummary_Proxy.toolStripButton_Export
                    };

                    // The proxy import and export handlers work on ConfigProxy and reinitialise
                    // only the proxy, SNMP, Other and proxy summary panels.
                    toolbuttonsproxy[0].Click += toolStripButton_Import_Proxy_Click;
                    toolbuttonsproxy[1].Click += toolStripButton_Export_Proxy_Click;
                    break;
            }
        }

        /// <summary>
        /// Checks exactly the one tool-strip button and shows exactly the one panel that match
        /// tabtype; a value with no match, such as ConfigurationTab.None, would uncheck and hide
        /// all of them. form_Validation_Check later reads the checked button to know which page is
        /// being left.
        /// </summary>
        private void SetTabPageEnabled(ConfigurationTab tabtype)
        {
            toolStripButton_Summary.Checked = tabtype == ConfigurationTab.Summary;
            toolStripButton_Summary_Proxy.Checked = tabtype == ConfigurationTab.SummaryProxy;
            toolStripButton_TargetDevices.Checked = tabtype == ConfigurationTab.TargetDevices;
            toolStripButton_TargetDevices_Proxy.Checked = tabtype == ConfigurationTab.TargetDevicesProxy;
            toolStripButton_DeviceLog.Checked = tabtype == ConfigurationTab.DeviceLog;
            toolStripButton_ProxySetting.Checked = tabtype == ConfigurationTab.ProxySetting;
            toolStripButton_Notification.Checked = tabtype == ConfigurationTab.Notification;
            toolStripButton_SMTPServerSetting.Checked = tabtype == ConfigurationTab.EmailServer;
            toolStripButton_SnmpSetting.Checked = tabtype == ConfigurationTab.Snmp;
            toolStripButton_Other.Checked = tabtype == ConfigurationTab.Other;

            panel_Summary.Visible = tabtype == ConfigurationTab.Summary;
            panel_Summary_Proxy.Visible = tabtype == ConfigurationTab.SummaryProxy;
            panel_TargetDevices.Visible = tabtype == ConfigurationTab.TargetDevices;
            panel_TargetDevices_Proxy.Visible = tabtype == ConfigurationTab.TargetDevicesProxy;
            panel_DeviceLog.Visible = tabtype == ConfigurationTab.DeviceLog;
            panel_ProxySetting.Visible = tabtype == ConfigurationTab.ProxySetting;
            panel_Notification.Visible = tabtype == ConfigurationTab.Notification;
            panel_SMTPServerSetting.Visible = tabtype == ConfigurationTab.EmailServer; 
            panel_SnmpSetting.Visible = tabtype == ConfigurationTab.Snmp;
            panel_Other.Visible = tabtype == ConfigurationTab.Other;
        }

        /// <summary>
        /// Each page handler first validates the page being left, passing its own tab so that
        /// clicking the page already shown skips that page's checks; the page changes only when
        /// validation passes.
        /// </summary>
        private void toolStripButton_Summary_Click(object sender, EventArgs e)
        {
            if (form_Validation_Check(ConfigurationTab.Summary))
            { SetTabPageEnabled(ConfigurationTab.Summary);}
            // The summary text is refreshed whether or not the switch happened.
            userControlSummary1.SetSummaryItems();
        }

        private void toolStripButton_Summary_Proxy_Click(object sender, EventArgs e)
        {
            if (form_Validation_Check(ConfigurationTab.SummaryProxy))
            { SetTabPageEnabled(ConfigurationTab.SummaryProxy); }
            userControlSummary_Proxy.SetSummaryItems();
        }

        private void toolStripButton_TargetDevices_Click(object sender, EventArgs e)
        {
            if (form_Validation_Check(ConfigurationTab.TargetDevices))
            { SetTabPageEnabled(ConfigurationTab.TargetDevices); }
        }

        private void toolStripButton_TargetDevices_Proxy_Click(object sender, EventArgs e)
        {
            if (form_Validation_Check(ConfigurationTab.TargetDevicesProxy))
            { SetTabPageEnabled(ConfigurationTab.TargetDevicesProxy); }
        }


        private void toolStripButton_ProxySetting_Click(object sender, EventArgs e)
        {
            if (form_Validation_Check(ConfigurationTab.ProxySetting))
            { SetTabPageEnabled(ConfigurationTab.ProxySetting); }
        }

        private void toolStripButton_DeviceLog_Click(object sender, EventArgs e)
        {
            if (form_Validation_Check(ConfigurationTab.DeviceLog))
            { SetTabPageEnabled(ConfigurationTab.DeviceLog); }
        }

        /// <summary>
        /// Wired to the Notification button and summary link; it switches to the Notification page.
        /// </summary>
        private void toolStripButton_DeviceStatus_Click(object sender, EventArgs e)
        {
            if (form_Validation_Check(ConfigurationTab.Notification))
            { SetTabPageEnabled(ConfigurationTab.Notification); }
        }

        private void toolStripButton_SMTPServerSetting_Click(object sender, EventArgs e)
        {
            if (form_Validation_Check(ConfigurationTab.EmailServer))
            { SetTabPageEnabled(ConfigurationTab.EmailServer); }
        }

        private void toolStripButton_SnmpSetting_Click(object sender, EventArgs e)
        {
            if (form_Validation_Check(ConfigurationTab.Snmp))
            { SetTabPageEnabled(ConfigurationTab.Snmp); }
        }

        private void toolStripButton_Other_Click(object sender, EventArgs e)
        {
            if (form_Validation_Check(ConfigurationTab.Other))
            { SetTabPageEnabled(ConfigurationTab.Other); }
        }

        /// <summary>
        /// Hides the form without saving the configuration. MachineList is not reverted, so monitor
        /// changes made in the device list are logged against the baseline, and the baseline is
        /// reset to the current list.
        /// </summary>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            Hide();
            WriteAppLogForMonitoredOnOff(_machineListBackup, MachineList);
            _machineListBackup = (Dictionary<string, MachineData>)DeepCopyUtils.DeepCopy(MachineList);
        }

        /// <summary>
        /// &amp;&amp; short-circuits, so the Other password check is skipped when the SMTP confirm
        /// check fails.
        /// </summary>
        private bool PasswordValidationCheck()
        {
            return CheckSmtpAuthPasswordConfirm()
                  && userControlOther1.CheckAndSetPassword();
        }

        /// <summary>
        /// Proxy mode has no SMTP page, so only the Other panel's password is checked.
        /// </summary>
        private bool PasswordValidationCheckProxy()
        {
            return userControlOther1.CheckAndSetPassword();
        }


        /// <summary>
        /// Saves through the mode's save method, logs monitor changes and hides the form. The save
        /// methods return nothing, so the form is hidden even when a No answer or failed validation
        /// stopped the save.
        /// </summary>
        private void button_Close_Click(object sender, EventArgs e)
        {
            if (CommonUtil.GetMode() == CommonUtil.Mode.Proxy)
            {
                SaveConfigurationSetting_Proxy();
            }
            else
            {
                SaveConfigurationSetting();
            }
            // Logging compares against the old snapshot before it is replaced; reversing these two
            // steps would log nothing.
            WriteAppLogForMonitoredOnOff(_machineListBackup, MachineList);
            _machineListBackup = (Dictionary<string, MachineData>)DeepCopyUtils.DeepCopy(MachineList);
            Hide();
        }

        /// <summary>
        /// Does the same as Close but leaves the form open.
        /// </summary>
        private void button_Apply_Click(object sender, EventArgs e)
        {
            if (CommonUtil.GetMode() == CommonUtil.Mode.Proxy)
            {
                SaveConfigurationSetting_Proxy();
            }
            else
            {
                SaveConfigurationSetting();
            }
            WriteAppLogForMonitoredOnOff(_machineListBackup, MachineList);
            _machineListBackup = (Dictionary<string, MachineData>)DeepCopyUtils.DeepCopy(MachineList);
        }

        /// <summary>
        /// Normal-mode save. Empty-field warnings come first, and a No answer aborts. Validation
        /// follows with doFromCheck false, since the from-address lengths were just warned about.
        /// Then come the passwords, the device file, the log folder, the INI file and the service
        /// notification.
        /// </summary>
        private void SaveConfigurationSetting()
        {
            if (!userControlSMTPServerSetting1.textBox_SMTPServer_Length())
            {
                // Any answer other than No lets the save go on with the field still short.
                using (var msg = new Form_Message_Warning(StringTable_Main.Warning_ServerNameTooShort, @"Sample BelriRo Tool", false))
                {
                    if (msg.ShowDialog() == DialogResult.No)
                    {
                        return;
                    }
                }
            }
            if (!userControlDeviceLog1.textBox_Address_Length())
            {
                using (var msg = new Form_Message_Warning(StringTable_Main.Warning_DevLogEmailFromNotSet, @"Sample BelriRo Tool", false))
                {
                    if (msg.ShowDialog() == DialogResult.No)
                    {
                        return;
                    }
                }
            }
            if (!userControlNotification1.textBox_NotificationFromAddress_Length())
            {
                using (var msg = new Form_Message_Warning(StringTable_Main.Warning_DevStatusEmailFromNotSet, @"Sample BelriRo Tool", false))
                {
                    if (msg.ShowDialog() == DialogResult.No)
                    {
                        return;
                    }
                }
            }

            // ConfigurationTab.None never matches the current page, so the checks for whichever
            // page is showing always run.
            if (form_Validation_Check(ConfigurationTab.None, false))
            {
                if (!PasswordValidationCheck()) return;
                #region SaveDataFile
                {
                    // The device list is written before the INI file, so it is saved even if the
                    // INI write later fails.
                    Controller.UpdateSaveDeviceInfosScenario(MachineList.Values.ToList());
                }
                #endregion SaveDataFile

                // The new log folder is applied now; a folder warning or error is shown but does
                // not stop the save.
                var configFolderAccessResult = ApplicationLogger.ChangeFolder(Config.SectionEtc.LogFolder, AppInfo.UserFolder);
                if (configFolderAccessResult == ApplicationLogger.IsFolderAccessResult.FolderAccessWarning)
                {
                    using (var msg = new Form_Message_Warning(StringTable_Main.Error_NotAccessLogFolder + "\r\n" +
                        StringTable_Main.TipInfo_MakeSureStorage + "\r\n" +
                        ApplicationLogger.MakeLogPath(Config.SectionEtc.LogFolder), @"Sample BelriRo Tool", false))
                    {
                        msg.ShowDialog();
                    }
                }
                else if (configFolderAccessResult == ApplicationLogger.IsFolderAccessResult.Error)
                {
                    using (var msg = new Form_Message_Error(StringTable_Main.Error_NotAccessLogFolder + "\r\n" +
                        StringTable_Main.TipInfo_MakeSureStorage + "\r\n" +
                        ApplicationLogger.MakeLogPath(Config.SectionEtc.LogFolder), @"Sample BelriRo Tool"))
                    {
                        msg.ShowDialog();
                    }
                }

                ApplicationLogger.Inform(LogCategory.Config, @"configuration changed on GUI.");
                int ret;
                // The INI write, the read-back and the service notification happen while this
                // semaphore is held, and the finally block releases it even if one of them throws.
                IniProfileAndDeviceStatusDataSemaphore.WaitOne();
                try
                {
                    SaveConfigFile();

                    // A fresh ConfigurationControl reads the just-written file back, so the log
                    // records what is on disk rather than the in-memory object.
                    ConfigurationControl config = new ConfigurationControl();
                    config.GetFile();
                    ApplicationLogger.LogIni(config);

                    // A non-zero result is reported only after the semaphore is released, so the
                    // error dialog does not keep it held.
                    ret = SendMessage2Service.SendMessage(SendMessage2Service.ServiceCustomCommands.ChangeNotificationSettings);
                }
                finally
                {
                    IniProfileAndDeviceStatusDataSemaphore.Release();
                }
                if (ret != 0)//Service return !0 letting error dialog.
                {
                    using (var msg = new Form_Message_Error(StringTable_Main.Error_ServiceError + "\n" +
                        StringTable_Main.TipInfo_CheckService, @"Sample BelriRo Tool"))
                    {
                        msg.ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// Proxy-mode save. It validates with the from-address checks on, checks the Other
        /// password, saves devices, applies the log folder, writes the proxy INI, logs it, and
        /// tells the service to reload its other settings. It shows no empty-field warnings, takes
        /// no semaphore and does not use the result of SendMessage.
        /// </summary>
        private void SaveConfigurationSetting_Proxy()
        {
            if (form_Validation_Check(ConfigurationTab.None, true))
            {
                if (!PasswordValidationCheckProxy()) return;
                #region SaveDataFile
                {
                    Controller.UpdateSaveDeviceInfosScenario(MachineList.Values.ToList());
                }
                #endregion SaveDataFile

                var configFolderAccessResult = ApplicationLogger.ChangeFolder(ConfigProxy.SectionEtc.LogFolder, AppInfo.UserFolder);
                if (configFolderAccessResult == ApplicationLogger.IsFolderAccessResult.FolderAccessWarning)
                {
                    using (var msg = new Form_Message_Warning(StringTable_Main.Error_NotAccessLogFolder + "\r\n" +
                        StringTable_Main.TipInfo_MakeSureStorage + "\r\n" +
                        ApplicationLogger.MakeLogPath(ConfigProxy.SectionEtc.LogFolder), @"Sample BelriRo Tool", false))
                    {
                        msg.ShowDialog();
                    }
                }
                else if (configFolderAccessResult == ApplicationLogger.IsFolderAccessResult.Error)
                {
                    using (var msg = new Form_Message_Error(StringTable_Main.Error_NotAccessLogFolder + "\r\n" +
                        StringTable_Main.TipInfo_MakeSureStorage + "\r\n" +
                        ApplicationLogger.MakeLogPath(ConfigProxy.SectionEtc.LogFolder), @"Sample BelriRo Tool"))
                    {
                        msg.ShowDialog();
                    }
                }

                ApplicationLogger.Inform(LogCategory.Config, @"configuration changed on GUI.");

                SaveConfigFile();

                // The saved file is read back through ConfigurationControl for logging, as in
                // normal mode.
                ConfigurationControl config = new ConfigurationControl();
                config.GetFile();
                ApplicationLogger.LogIni(config);
                SendMessage2Service.SendMessage(SendMessage2Service.ServiceCustomCommands.ChangeOtherSettings);
            }
        }

        /// <summary>
        /// Applies only when SMTP authentication is selected: the stored password must be non-empty
        /// and equal to the confirm box by case-sensitive ordinal comparison. Example: stored "abc"
        /// with confirm "ABC" shows the mismatch error and returns false. With any other auth
        /// setting it returns true.
        /// </summary>
        private bool CheckSmtpAuthPasswordConfirm()
        {
            var ret = true;
            var smtppassword = Config.SectionSmtpSettings.AuthPassword;

            var sTitle = StringTable_Main.FormTitle_SMTPSettings;
            var sMsg = StringTable_Main.TipInfo_Menu + ": " + StringTable_Main.FormTitle_SMTPSettings + "\n" + StringTable_Main.Error_SMTPPWNotMatch;

            if (Config.SectionSmtpSettings.Auth == SmtpSettingAuth.SmtpAuth)
            {
                //password check
                if (string.IsNullOrEmpty(smtppassword) || !smtppassword.Equals(userControlSMTPServerSetting1.StrSmtpAuthPasswordConfirm))
                {
                    using (var errorForm = new Form_Message_Error(sMsg, sTitle))
                    {
                        errorForm.ShowDialog();
                    }
                    ret = false;
                }
            }
            return ret;
        }


        /// <summary>
        /// Parses the chosen file into a new ConfigurationControl and installs it only if parsing
        /// succeeds and no plain lock password is assigned; otherwise an error is shown and Config
        /// stays unchanged. Nothing is written to disk here; Apply or Close saves the imported
        /// settings.
        /// </summary>
        private void toolStripButton_Import_Click(object sender, EventArgs e)
        {
            var openFileDialog = new OpenFileDialog
            {
                Title = StringTable_Main.DlgTitle_ImportINIFile,
                Filter = StringTable_Main.DlgFilter_INIFiles + @"|*.ini|" + StringTable_Main.DlgFilter_AllFiles + @"|*.*",
                FilterIndex = 1
            };
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                var fileName = openFileDialog.FileName;

                var ctrl = new ConfigurationControl();
                var ret = ctrl.GetFileWithErrorCode(fileName);
                // Item2 goes with Item1 into IniErrorMessageUtil.MakeMessage to build the error
                // text.
                if (ret.Item1 != ConfigurationControl.ParseIniFileError.Normal)
                {
                    using (var se = new Form_Message_Error(IniErrorMessageUtil.MakeMessage(ret.Item1, ret.Item2, CommonUtil.GetMode()), @"Sample BelriRo Tool"))
                    {
                        se.ShowDialog();
                    }
                    return;
                }

                // A file whose lock password is assigned in plain form is rejected whole.
                if (ctrl.SectionEtc.IslockPasswordPlainAssigned)
                {
                    using (var se = new Form_Message_Error(StringTable_Main.Error_PasswordNotAccepted, @"Sample BelriRo Tool"))
                    {
                        se.ShowDialog();
                    }
                    return;
                }

                // Config is replaced before the panels reinitialise, and the SMTP panel receives
                // it as an argument. An import does not touch MachineList.
                Config = ctrl;
                userControlDeviceLog1.InitDeviceLogSettings();
                userControlSMTPServerSetting1.InitSmtpServerSettings(Config);
                userControlNotification1.InitNotificationSettings();
                userControlSnmpSetting1.InitSnmpSettings();
                userControlOther1.InitOtherSettings();
                userControlSummary1.SetSummaryItems();
            }
        }

        private void toolStripButton_Import_Proxy_Click(object sender, EventArgs e)
        {
            var openFileDialog = new OpenFileDialog
            {
                Title = StringTable_Main.DlgTitle_ImportINIFile,
                Filter = StringTable_Main.DlgFilter_INIFiles + @"|*.ini|" + StringTable_Main.DlgFilter_AllFiles + @"|*.*",
                FilterIndex = 1
            };
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                var fileName = openFileDialog.FileName;

                var ctrl = new ConfigurationControlProxy();
                var ret = ctrl.GetFileWithErrorCode(fileName);
                // The proxy parser reports errors with the same
                // ConfigurationControl.ParseIniFileError values.
                if (ret.Item1 != ConfigurationControl.ParseIniFileError.Normal)
                {
                    using (var se = new Form_Message_Error(IniErrorMessageUtil.MakeMessage(ret.Item1, ret.Item2, CommonUtil.GetMode()), @"Sample BelriRo Tool"))
                    {
                        se.ShowDialog();
                    }
                    return;
                }

                if (ctrl.SectionEtc.IslockPasswordPlainAssigned)
                {
                    using (var se = new Form_Message_Error(StringTable_Main.Error_PasswordNotAccepted, @"Sample BelriRo Tool"))
                    {
                        se.ShowDialog();
                    }
                    return;
                }

                ConfigProxy = ctrl;
                userControlProxySetting1.InitProxySettings();
                userControlSnmpSetting1.InitSnmpSettings();
                userControlOther1.InitOtherSettings();
                userControlSummary_Proxy.SetSummaryItems();
            }
        }

        /// <summary>
        /// Export gives the same three empty-field warnings as the normal save, then asks for a
        /// target file. The password checks run after the dialog closes, even when it was
        /// cancelled. The file is written only for OK with a non-empty name.
        /// </summary>
        private void toolStripButton_Export_Click(object sender, EventArgs e)
        {
            if (!userControlSMTPServerSetting1.textBox_SMTPServer_Length())
            {
                using (var msg = new Form_Message_Warning(StringTable_Main.Warning_ServerNameTooShort, @"Sample BelriRo Tool", false))
                {
                    if (msg.ShowDialog() == DialogResult.No)
                    {
                        return;
                    }
                }
            }
            if (!userControlDeviceLog1.textBox_Address_Length())
            {
                using (var msg = new Form_Message_Warning(StringTable_Main.Warning_DevLogEmailFromNotSet, @"Sample BelriRo Tool", false))
                {
                    if (msg.ShowDialog() == DialogResult.No)
                    {
                        return;
                    }
                }
            }
            if (!userControlNotification1.textBox_NotificationFromAddress_Length())
            {
                using (var msg = new Form_Message_Warning(StringTable_Main.Warning_DevStatusEmailFromNotSet, @"Sample BelriRo Tool", false))
                {
                    if (msg.ShowDialog() == DialogResult.No)
                    {
                        return;
                    }
                }
            }
            var saveFileDialog = new SaveFileDialog
            {
                Title = StringTable_Main.DlgTitle_ExportINIFile,
                Filter = StringTable_Main.DlgFilter_INIFiles + @"|*.ini|" + StringTable_Main.DlgFilter_AllFiles + @"|*.*",
                FilterIndex = 1
            };
            var dr = saveFileDialog.ShowDialog();
            // A failed password check stops the export after the user has already picked a file.
            if (!PasswordValidationCheck()) return;
            if (dr == DialogResult.OK && saveFileDialog.FileName != string.Empty)
            {
                // With a file name, SaveConfigFile writes the current Config there and skips
                // RenameProfileFiles, which runs only for the default save.
                SaveConfigFile(saveFileDialog.FileName);
            }
        }

        /// <summary>
        /// Proxy export: no empty-field warnings, and only the Other password check runs before
        /// ConfigProxy is written.
        /// </summary>
        private void toolStripButton_Export_Proxy_Click(object sender, EventArgs e)
        {
            var saveFileDialog = new SaveFileDialog
            {
                Title = StringTable_Main.DlgTitle_ExportINIFile,
                Filter = StringTable_Main.DlgFilter_INIFiles + @"|*.ini|" + StringTable_Main.DlgFilter_AllFiles + @"|*.*",
                FilterIndex = 1
            };
            var dr = saveFileDialog.ShowDialog();
            if (!PasswordValidationCheckProxy()) return;
            if (dr == DialogResult.OK && saveFileDialog.FileName != string.Empty)
            {
                SaveConfigFile(saveFileDialog.FileName);
            }
        }


        /// <summary>
        /// null means the default INI location used by Apply and Close; a file name means an
        /// export. In normal mode, profile files are renamed only for the default save, before the
        /// INI is written. A return of RetFailed shows an error and logs it, and the method returns
        /// normally either way.
        /// </summary>
        private void SaveConfigFile(string fileName = null)
        {
            int ret;
            if (CommonUtil.GetMode() == CommonUtil.Mode.Proxy)
            {
                ret = ConfigProxy.SetFile(fileName);
            }
            else
            {
                if (fileName == null)
                    userControlNotification1.RenameProfileFiles();
                ret = Config.SetFile(fileName);
            }

            // Only RetFailed counts as failure; any other return code from SetFile passes
            // silently.
            if (ret == RetFailed)
            {
                using (var msg = new Form_Message_Error(StringTable_Main.Error_SaveINIFailed, @"Sample BelriRo Tool"))
                {
                    msg.ShowDialog();
                }

                ApplicationLogger.Error(LogCategory.Config, @"Failed to save ini file.");
            }
        }

        /// <summary>
        /// Validates each page whose button is checked, skipping the target tab; each failing check
        /// sets result to false without stopping the rest. Leaving a device-list page also saves
        /// the device list. doFromCheck false skips the from-address checks of the DeviceLog and
        /// Notification pages.
        /// </summary>
        private bool form_Validation_Check(ConfigurationTab tab = ConfigurationTab.None, bool doFromCheck = true)
        {
            var result = true;

            // Saving the device list when leaving it is not a validation step and happens even if
            // another check fails.
            if (toolStripButton_TargetDevices.Checked && tab != ConfigurationTab.TargetDevices)
            {
                Controller.UpdateSaveDeviceInfosScenario(MachineList.Values.ToList());
            }

            if (toolStripButton_TargetDevices_Proxy.Checked && tab != ConfigurationTab.TargetDevicesProxy)
            {
                Controller.UpdateSaveDeviceInfosScenario(MachineList.Values.ToList());
            }

            // A false result from numericUpDown_Proxy_Value fails validation without any dialog
            // from this method.
            if (toolStripButton_ProxySetting.Checked && tab != ConfigurationTab.ProxySetting
                && !userControlProxySetting1.numericUpDown_Proxy_Value())
            {
                result = false;
            }

            // Length is checked before format, so an empty address gets the not-set error rather
            // than the invalid-email one.
            if (toolStripButton_DeviceLog.Checked && tab != ConfigurationTab.DeviceLog)
            {
                if (doFromCheck)
                {
                    if (!userControlDeviceLog1.textBox_Address_Length())
                    {
                        using (var msg = new Form_Message_Error(StringTable_Main.Error_DevLogEmailFromNotSet, @"Sample BelriRo Tool"))
                        {
                            msg.ShowDialog();
                        }
                        result = false;
                    }
                    else if (!userControlDeviceLog1.textBox_Address_Format())
                    {
                        using (var msg = new Form_Message_Error(StringTable_Main.Error_InvalidEmail, @"Sample BelriRo Tool"))
                        {
                            msg.ShowDialog();
                        }
                        result = false;
                    }
                }
            }

            if (toolStripButton_Notification.Checked && tab != ConfigurationTab.Notification)
            {
                if (doFromCheck)
                {
                    if (!userControlNotification1.textBox_NotificationFromAddress_Length())
                    {
                        using (var msg = new Form_Message_Error(StringTable_Main.Error_DevStatusEmailFromNotSet, @"Sample BelriRo Tool"))
                        {
                            msg.ShowDialog();
                        }
                        result = false;
                    }
                    else if (!userControlNotification1.textBox_NotificationFromAddress_Format())
                    {
                        using (var msg = new Form_Message_Error(StringTable_Main.Error_InvalidEmail, @"Sample BelriRo Tool"))
                        {
                            msg.ShowDialog();
                        }
                        result = false;
                    }
                }
            }

            // The SMTP port check does not depend on doFromCheck; an empty port gets the too-short
            // error, and otherwise the format is checked.
            if (toolStripButton_SMTPServerSetting.Checked && tab != ConfigurationTab.EmailServer)
            {
                if (!userControlSMTPServerSetting1.textBox_SMTPPort_Length())
                {
                    using (var msg = new Form_Message_Error(StringTable_Main.Error_ServerPortTooShort, @"Sample BelriRo Tool"))
                    {
                        msg.ShowDialog();
                    }
                    result = false;
                }
                else if (!userControlSMTPServerSetting1.textBox_SMTPPort_Format())
                {
                    using (var msg = new Form_Message_Error(StringTable_Main.Error_InvalidPort, @"Sample BelriRo Tool"))
                    {
                        msg.ShowDialog();
                    }
                    result = false;
                }
            }

            // The SNMP page is shared by both modes, so this community-name check runs in either.
            if (toolStripButton_SnmpSetting.Checked && tab != ConfigurationTab.Snmp
              && !userControlSnmpSetting1.textBox_CommName_Format())
            {
                using (var msg = new Form_Message_Error(StringTable_Main.Error_InvalidCommName, @"Sample BelriRo Tool"))
                {
                    msg.ShowDialog();
                }
                result = false;
            }

            // The Other page's password check runs here only when leaving that page; the save and
            // test paths call it again through the password checks.
            if (toolStripButton_Other.Checked && tab != ConfigurationTab.Other)
            {
                if (!userControlOther1.CheckAndSetPassword())
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Proxy test: the current page must validate, at least one device must be discovered, and
        /// at least one must be both discovered and monitor-selected; the test dialog opens only on
        /// a Yes to the confirmation. Example: A discovered but unselected and B selected but
        /// undiscovered gives the no-monitor error.
        /// </summary>
        private void button_Test_Proxy_Click(object sender, EventArgs e)
        {
            if (form_Validation_Check())
            {
                if (!MachineList.Values.Any(x => x.Discovered))
                {
                    using (var msg = new Form_Message_Error(StringTable_Main.Error_NoDeviceFound, @"Sample BelriRo Tool"))
                    {
                        msg.ShowDialog();
                    }
                }
                else if (!MachineList.Values.Any(x => x.Discovered && x.MonitorSelected))
                {
                    using (var msg = new Form_Message_Error(StringTable_Main.Error_NoDeviceMonitor, @"Sample BelriRo Tool"))
                    {
                        msg.ShowDialog();
                    }
                }
                else
                {
                    using (var msg = new Form_Message_Warning(StringTable_Main.Warning_ProxyAgentTest, @"Sample BelriRo Tool", true))
                    {
                        if (msg.ShowDialog() == DialogResult.Yes)
                        {
                            Forms.Form_TestDialog form = new Forms.Form_TestDialog
                            {
                                StartPosition = FormStartPosition.CenterParent
                            };
                            form.ShowDialog();
                            // The modal dialog is disposed once it has closed.
                            form.Dispose();
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Normal test. A missing SMTP server, device-log from address or notification from address
        /// is an error here, not a warning, and stops the test. Next come the same validation and
        /// device checks as the proxy test, the password checks, and an input dialog; the test runs
        /// only on OK. The configuration is not saved first.
        /// </summary>
        private void button_Test_Click(object sender, EventArgs e)
        {
            if (!userControlSMTPServerSetting1.textBox_SMTPServer_Length())
            {
                using (var msg = new Form_Message_Error(StringTable_Main.Error_ServerNameTooShort, @"Sample BelriRo Tool"))
                {
                    msg.ShowDialog();
                }
                return;
            }
            if (!userControlDeviceLog1.textBox_Address_Length())
            {
                using (var msg = new Form_Message_Error(StringTable_Main.Error_DevLogEmailFromNotSet, @"Sample BelriRo Tool"))
                {
                    msg.ShowDialog();
                }
                return;
            }
            if (!userControlNotification1.textBox_NotificationFromAddress_Length())
            {
                using (var msg = new Form_Message_Error(StringTable_Main.Error_DevStatusEmailFromNotSet, @"Sample BelriRo Tool"))
                {
                    msg.ShowDialog();
                }
                return;
            }
            if (form_Validation_Check())
            {
                if (!MachineList.Values.Any(x => x.Discovered))
                {
                    using (var msg = new Form_Message_Error(StringTable_Main.Error_NoDiscoveredDevice, @"Sample BelriRo Tool"))
                    {
                        msg.ShowDialog();
                    }
                    return;
                }
                else if (!MachineList.Values.Any(x => x.Discovered && x.MonitorSelected))
                {
                    using (var msg = new Form_Message_Error(StringTable_Main.Error_NoMonitorDevice, @"Sample BelriRo Tool"))
                    {
                        msg.ShowDialog();
                    }
                    return;
                }
                if (!PasswordValidationCheck()) return;
                Form_TestDataInputDlg addressform = new Form_TestDataInputDlg
                {
                    StartPosition = FormStartPosition.CenterParent
                };
                // Cancelling the input dialog ends the test without running it.
                if (addressform.ShowDialog() != DialogResult.OK) return;

                Forms.Form_TestDialog form = new Forms.Form_TestDialog
                {
                    StartPosition = FormStartPosition.CenterParent
                };
                form.ShowDialog();
                form.Dispose();
            }

        }

        /// <summary>
        /// Closing the window, unlike Cancel or Close, which only hide it, cancels any running
        /// discovery and exits the whole application; the null check covers the case where no
        /// search was ever started.
        /// </summary>
        private void Form_Configuration_FormClosing(object sender, FormClosingEventArgs e)
        {
            _cancelSrc?.Cancel();
            System.Windows.Forms.Application.Exit();
        }

        /// <summary>
        /// For each device in the current list, builds "model, ip, serial, mac." and adds Add or
        /// Remove when MonitorSelected differs from the baseline. A device missing from the
        /// baseline, or any device when the baseline is null, is logged only if now selected;
        /// devices dropped from the list are not logged. Example: baseline {A off, B on}, current
        /// {A on, B on, C on} logs an Add for A and one for C.
        /// </summary>
        private static void WriteAppLogForMonitoredOnOff(Dictionary<string, MachineData> originalList, Dictionary<string, MachineData> mainListDevice)
        {
            List<string> strlist = new List<string>();
            foreach (KeyValuePair<string, MachineData> perDevice in mainListDevice)
            {
                var strMachineInfoForAppLog = perDevice.Value.ModelName + ", " +
                           perDevice.Value.Ip + ", " +
                           perDevice.Value.Serial + ", " +
                           perDevice.Value.MacAddress + ".";
                if (originalList != null && originalList.ContainsKey(perDevice.Key))
                {
                    if (perDevice.Value.MonitorSelected != originalList[perDevice.Key].MonitorSelected)
                    {
                        strlist.Add(
                        perDevice.Value.MonitorSelected
                            ? strMachineInfoForAppLog + "Add monitored device"
                            : strMachineInfoForAppLog + "Remove monitored device");
                    }
                }
                else if (perDevice.Value.MonitorSelected)
                {
                    strlist.Add(strMachineInfoForAppLog + "Add monitored device");
                }
            }
            // The list is passed to the logger even when it is empty.
            ApplicationLogger.Inform(LogCategory.AddDevice, strlist);
        }

        private void button_Cancel_MouseEnter(object sender, EventArgs e)
        {
            IsCancel = true;
        }

        private void button_Cancel_MouseLeave(object sender, EventArgs e)
        {
            IsCancel = false;
        }
    }
}
