/*
 * Runs as a Windows service in one of two modes read at start. In the main mode it parses the ini
 * settings, rebuilds the device log and discovery schedules, and enables timers whose Elapsed
 * handlers check those schedules or periods and call Controller scenarios, saving last run times
 * through ServiceDataManager. In proxy mode it starts one SNMP agent per local IPv4 address, each
 * answering from DeviceProxyMibDataManager, and a periodic timer refreshes the proxy MIB data and
 * switches the agents online or offline. Custom commands re-read the settings and, in proxy mode,
 * restart the agents. The log, discovery and two notification handlers each use their own busy
 * flag to skip a tick while the previous run is still awaiting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Timers;
using Library.Network.Snmp;
using BelriRo.Utils;
using BelriRo.Utils.APPLib;
using BelriRo.Utils.APPLib.ApplicationLog;
using BelriRo.Utils.APPLib.Ini;
using BelriRo.Utils.APPLib.MachineInfoManager;
using BelriRo.Utils.CommonLib.Utility;
using BelriRo.Utils.Controller;
using BelriRo.Utils.Data.DeviceProxyMibData;
using BelriRo.Utils.Function.DeviceStatus;
using BelriRo.Utils.Function.Refresh;

namespace BelriRo.Service
{
    /// <summary>
    /// The mode field set in OnStart decides which settings object and timers are used: _config is
    /// only assigned in main mode and _configProxy only in proxy mode, so each stays null in the
    /// other mode.
    /// </summary>
    public class BelriRoService : ServiceBase
    {
        // 定期取得スケジュール
        private static readonly List<Schedule> LogSchedules = new List<Schedule>();

        // 端末検出スケジュール
        private static readonly List<Schedule> DiscoverSchedules = new List<Schedule>();

        // 定期取得スケジュール中かどうか
        private bool _nowUpdateDeviceLog;

        // 端末検出（定期）中かどうか
        private bool _nowDoSearch;

        // 端末検出パラメータ
        private DiscoverParam<int> _param;

        // ネットワーク定期通知中
        private bool _nowDoNotificationNetwork;

        // USB定期通知中かどうか
        private bool _nowDoNotificationUsb;

        // 端末検出（時間指定、まとめて検出）中かどうか
        private bool _nowDoDiscover;

        // 定期取得対象かどうか
        private bool _nowDoDeviceLog;

        // 設定値ファイル
        private ConfigurationControl _config;
        /// <summary>
        /// Proxy-mode settings, read by StartSnmpAgent and pjl_usb_timer_Elapsed; that timer is
        /// only enabled after this object has parsed successfully.
        /// </summary>
        private ConfigurationControlProxy _configProxy;

        // Mode
        private CommonUtil.Mode _mode;

        // 現在の監視対象装置のデバイスID
        private string _nowDeviceId = string.Empty;

        // 動作中のプロキシデバイスのリスト
        private readonly List<SnmpAgent> _agentList = new List<SnmpAgent>();
        /// <summary>
        /// SNMPv3 engine boot counter starting at 0. ProxyStop saves the running agents' count here
        /// and StartSnmpAgent pre-increments it, so the first start passes 1 and each restart
        /// passes one more than the agents last reported.
        /// </summary>
        private int _proxyEngineBoots;

        // 必要なデザイナ変数。
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Ticks every 60000 ms (set in InitializeComponent) so log_timer_Elapsed can test
        /// LogSchedules against the clock; enabled only when device log collection is on.
        /// </summary>
        private System.Timers.Timer log_timer;
        /// <summary>
        /// Interval is NetworkPeriod minutes converted to milliseconds; drives network device
        /// status notification.
        /// </summary>
        private System.Timers.Timer notification_network_timer;
        /// <summary>
        /// Interval is UsbPeriod minutes converted to milliseconds; drives USB device status
        /// notification.
        /// </summary>
        private System.Timers.Timer notification_usb_timer;
        /// <summary>
        /// Ticks every 60000 ms so discover_timer_Elapsed can test DiscoverSchedules each minute.
        /// </summary>
        private System.Timers.Timer discover_timer;
        /// <summary>
        /// Proxy-mode timer; its interval becomes PeriodUsb minutes once proxy settings load,
        /// replacing the 60000 ms default.
        /// </summary>
        private Timer pjl_usb_timer;

        /// <summary>
        /// Only creates the timers and wires their handlers; System.Timers.Timer starts disabled,
        /// so nothing runs until settings are read.
        /// </summary>
        public BelriRoService()
        {
            InitializeComponent();
        }

        /// <summary>
        /// スケジュールデータ読み込み
        /// </summary>
        private int SetScheduleDataAndMore()
        {
            // OnStart has already set the working directory to the application base, so this path
            // is the user folder under it; logging starts here so ini read errors can be written
            // before ChangeFolder moves logging to the configured folder.
            var serviceFolderPath = Environment.CurrentDirectory + AppInfo.UserFolderName;
            ApplicationLogger.Init("Service", serviceFolderPath, null);

            // Main mode builds schedules and notification timers; every other mode, including
            // Proxy, takes the else branch.
            if (_mode == CommonUtil.Mode.BelriRo)
            {
                _config = new ConfigurationControl();
                // タイマー無効化
                log_timer.Enabled = false;
                // Both schedule timers are off while settings are read, so a failed read leaves
                // them disabled.
                discover_timer.Enabled = false;

                // Last run times from earlier runs; when none exist a data file is made and an
                // empty ServiceData is used, so the catch-up checks below compare against its
                // default times.
                var data = ServiceDataManager.Read();
                if (data == null)
                {
                    ServiceDataManager.Make();
                    data = new ServiceData();
                }

                // Item1 is the parse result; Item2 goes with it into the error message.
                var readData = _config.GetFileWithErrorCode();
                if (readData.Item1 != ConfigurationControl.ParseIniFileError.Normal)
                {
                    var message = IniErrorMessageUtil.MakeMessage(readData.Item1, readData.Item2,
                        CommonUtil.GetMode());
                    ApplicationLogger.Error(LogCategory.Config, message);
                    // All four main-mode timers stop on failure, so a bad ini loaded through a
                    // custom command halts every scheduled job until a later read succeeds.
                    log_timer.Enabled = false;
                    discover_timer.Enabled = false;
                    notification_network_timer.Enabled = false;
                    notification_usb_timer.Enabled = false;

                    // -1 makes OnStart and OnCustomCommand skip their remaining start work.
                    return -1;
                }

				// One timestamp shared by the log and discovery catch-up checks.
				var dtNow = DateTime.Now;


                // 定期取得スケジュール作成
                if (_config.SectionDeviceLog.Enable)
                {
                    var configLogSchedules = _config.SectionDeviceLogSchedule;
                    // The list is static, so it is cleared and refilled under its lock.
                    lock (LogSchedules)
                    {
                        LogSchedules.Clear();
                        foreach (var schedule in configLogSchedules)
                        {
                            var logSchedule = Config2Schedule(schedule);
                            // DailyCollection is a single setting of the device log section,
                            // copied onto every schedule.
                            logSchedule.DailyCollection = _config.SectionDeviceLog.DailyCollection;
                            LogSchedules.Add(logSchedule);
                        }
                    }

                    // If CheckUpdateTime is true for any schedule given now and the saved last
                    // update, the next log_timer tick runs a full collection at once instead of
                    // waiting for a schedule match.
                    _nowUpdateDeviceLog = LogSchedules.Any(s => s.CheckUpdateTime(dtNow, data.LastUpDateTime));

                    // When collection is disabled the timer keeps the disabled state set above.
                    log_timer.Enabled = true;
                }

                // ネットワーク定期通知スケジュール作成
                if (_config.SectionDeviceStatus.Enable)
                {
                    // ネットワーク通知と、USB通知で間隔を変える
                    notification_network_timer.Enabled = false;
                    // Minutes to milliseconds, e.g. NetworkPeriod 5 gives 5 * 1000 * 60 = 300000
                    // ms; toggling Enabled around the change restarts the countdown with the new
                    // interval.
                    notification_network_timer.Interval = _config.SectionDeviceStatus.NetworkPeriod * 1000 * 60;
                    notification_network_timer.Enabled = true;

                    notification_usb_timer.Enabled = false;
                    // Same conversion for USB, e.g. UsbPeriod 30 gives 1800000 ms.
                    notification_usb_timer.Interval = _config.SectionDeviceStatus.UsbPeriod * 1000 * 60;
                    notification_usb_timer.Enabled = true;

                }
                else
                {
                    // With device status off, neither notification timer runs.
                    notification_network_timer.Enabled = false;
                    notification_usb_timer.Enabled = false;
                }

                // 端末検出（定期のみ）スケジュール作成
                _param = new DiscoverParam<int>
                {
                    // 端末検出パラメータ
                    Broadcast = IpUtil.CheckIpv4AddressList(_config.SectionDeviceTarget.BroadcastAddresses, true).Item2,
                    Agent = IpUtil.CheckIpv4AddressList(_config.SectionDeviceTarget.BragentAddresses, true).Item2,
                    AgentPort = _config.SectionDeviceTarget.BragentPort,
                    EnableBroadcast = _config.SectionDeviceTarget.EnableBroadcast,
                    EnableUnicast = _config.SectionDeviceTarget.EnableUnicast,
                    EnableAgent = _config.SectionDeviceTarget.EnableBragent,
                    EnableUsb = _config.SectionDeviceTarget.EnableUsb,
                    Timeout = _config.SectionDeviceTarget.Timeout,
                    Unicast = IpUtil.CheckIpv4AddressList(_config.SectionDeviceTarget.UnicastAddresses, true).Item2,
                    Iprange = _config.SectionDeviceTargetIpRanges,
                    MaxTask = _config.SectionEtc.MaxTask
                };

                // Discovery schedules are rebuilt and discover_timer enabled on every successful
                // main-mode read, with no enable setting checked here.
                var configDiscoverSchedules = _config.SectionDeviceTargetSchedule;
                lock (DiscoverSchedules)
                {
                    DiscoverSchedules.Clear();
                    foreach (var schedule in configDiscoverSchedules)
                        DiscoverSchedules.Add(Config2Schedule(schedule));
                }
                // Same catch-up rule as the log schedules, measured against the saved
                // LastDiscoverTime.
                _nowDoSearch = DiscoverSchedules.Any(s => s.CheckUpdateTime(dtNow, data.LastDiscoverTime));
                discover_timer.Enabled = true;

                // Logging moves to the configured folder only after a successful read.
                ApplicationLogger.ChangeFolder(_config.SectionEtc.LogFolder, serviceFolderPath);
                ApplicationLogger.Inform(LogCategory.Service, "Service start.");
                ApplicationLogger.LogBasicInfo();
                // Writes the loaded settings into the log after the basic information.
                ApplicationLogger.LogIni(_config);
            }
            else
            {
                // Proxy branch: only the PJL USB timer and SNMP settings are handled; main-mode
                // timers are untouched.
                _configProxy = new ConfigurationControlProxy();
                // Off while reading, so a failed read leaves the proxy refresh stopped.
                pjl_usb_timer.Enabled = false;

                var readData = _configProxy.GetFileWithErrorCode();
                if (readData.Item1 != ConfigurationControlProxy.ParseIniFileError.Normal)
                {
                    var message = IniErrorMessageUtil.MakeMessage(readData.Item1, readData.Item2,
                        CommonUtil.GetMode());
                    ApplicationLogger.Error(LogCategory.Config, message);

                    // Running agents are left as they are; OnCustomCommand skips ProxyRestart on
                    // this result.
                    return -1;
                }

                // Minutes to milliseconds, e.g. PeriodUsb 10 gives 600000 ms.
                pjl_usb_timer.Interval = _configProxy.SectionProxy.PeriodUsb * 1000 * 60;
                pjl_usb_timer.Enabled = true;

                ApplicationLogger.ChangeFolder(_configProxy.SectionEtc.LogFolder, serviceFolderPath);
                ApplicationLogger.Inform(LogCategory.Service, "BelriRo Proxy Service start.");
                ApplicationLogger.LogBasicInfo();
                ApplicationLogger.LogProxyIni(_configProxy);
            }

            // 0 tells callers the settings loaded and timers were set.
            return 0;
        }

        /// <summary>
        /// 設定値のスケジュールをスケジュールデータに変換
        /// </summary>
        private Schedule Config2Schedule(ConfigurationSchedule schedule)
        {
            // Start times are applied only when they parse; otherwise StartTime keeps the Schedule
            // default.
            var result = new Schedule();
            switch (schedule.Period)
            {
                case SchedulePeriod.Daily:
                    result.Type = Schedule.ScheduleType.Everyday;
                    if (StartTimeCheck(schedule.DailyTime))
                    {
                        // A time-only string parses to today's date at that time, e.g. "08:30"
                        // becomes today 08:30.
                        result.StartTime = DateTime.Parse(schedule.DailyTime);
                    }
                    break;
                case SchedulePeriod.Weekly:
                    result.Type = Schedule.ScheduleType.Weekly;
                    // SetWeekDay receives the configured weekday value.
                    result.SetWeekDay(schedule.WeeklyWeekday);
                    if (StartTimeCheck(schedule.WeeklyTime))
                    {
                        result.StartTime = DateTime.Parse(schedule.WeeklyTime);
                    }
                    break;
                case SchedulePeriod.Monthly:
                    result.Type = Schedule.ScheduleType.Monthly;
                    // Day comes straight from MonthlyDay.
                    result.Day = schedule.MonthlyDay;
                    if (StartTimeCheck(schedule.MonthlyTime))
                    {
                        result.StartTime = DateTime.Parse(schedule.MonthlyTime);
                    }
                    break;
                case SchedulePeriod.Cyclic:
                    result.Type = Schedule.ScheduleType.Cycle;
                    result.Hour = schedule.CyclicHour;
                    // Cyclic schedules start CyclicHour hours from the moment of conversion, e.g.
                    // at 09:00 with CyclicHour 3 the start is 12:00, so each settings reread
                    // pushes the next cyclic run forward.
                    var startTime = DateTime.Now.AddHours(schedule.CyclicHour);
                    result.StartTime = startTime;
                    break;
            }
            // A Period outside the four cases yields a Schedule with only default values.
            return result;
        }

        /// <summary>
        /// 開始時刻が日時として解釈できるか確認
        /// </summary>
        private bool StartTimeCheck(string startTime)
        {
            DateTime parsed;
            // The parsed value is discarded; only whether the text parses matters.
            return DateTime.TryParse(startTime, out parsed);
        }

        /// <summary>
        /// GUIが起動中かどうか
        /// </summary>
        private static bool IsBelriRoGuiActive()
        {
            // Any running process of that name on this machine counts as the GUI being active.
            return Process.GetProcessesByName("BelriRo.Gui").Length != 0;
        }

        /// <summary>
        /// Returns the MAC of the first adapter that is up and has a unicast address whose text
        /// equals ip, or null when none does.
        /// </summary>
        private static PhysicalAddress GetLocalPhysicalAddress(string ip)
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(adapter => adapter.OperationalStatus == OperationalStatus.Up)
                .Select(adapter => new { adapter, properties = adapter.GetIPProperties() })
                .Select(e => new { e, address = e.properties.UnicastAddresses.FirstOrDefault(unicast => unicast.Address.ToString() == ip) })
                .Where(e => e.address != null)
                .Select(e => e.e.adapter.GetPhysicalAddress())
                .FirstOrDefault();
        }

        /// <summary>
        /// Builds one SnmpConfig and starts an agent for each local IPv4 address; any early exit
        /// leaves _agentList as it was, with no agent started.
        /// </summary>
        private void StartSnmpAgent(string deviceId)
        {

            // snmpエージェントの起動
            var snmpConfig = new SnmpConfig();
            // The ini's SNMP settings are copied into the config before the port and boot count
            // are applied.
            _configProxy.SectionEtc.ConvertToSnmpConfig(snmpConfig);
            snmpConfig.SnmpPort = _configProxy.SectionProxy.SnmpPortNumber;
            // Pre-increment, so the new agents report one boot more than the value ProxyStop
            // saved.
            snmpConfig.V3AuthEngineBoots = ++_proxyEngineBoots;

            // With both SNMPv1 and SNMPv3 off there is nothing to serve, so no agent starts.
            if (!snmpConfig.Snmpv1Enable && !snmpConfig.Snmpv3Enable)
            {
                ApplicationLogger.Error(LogCategory.Proxy, "BelriRo Proxy Service start Error (" +
                                                                    "All snmp protocols are disabled).");
                return;
            }

            // 全ての非ループバックのアドレスで待ち受けを行う
            List<string> ipaddresses =
                IpUtil.GetLocalIpAddress().Where(x => x.AddressFamily == AddressFamily.InterNetwork)
                    .Select(x => x.ToString()).ToList();

            // Only IPv4 addresses are listened on; with none, no agent starts.
            if (!ipaddresses.Any())
            {
                ApplicationLogger.Error(LogCategory.Proxy, "BelriRo Proxy Service start Error (No IF).");
                return;
            }

            if (snmpConfig.Snmpv3Enable)
            {
                // The engine ID is derived from the MAC of the first listening address.
                var physicalAddress = GetLocalPhysicalAddress(ipaddresses[0]);
                // With no MAC available, a fixed engine ID is used.
                if (physicalAddress == null || physicalAddress.GetAddressBytes().Length == 0)
                    snmpConfig.EngineId = new byte[] {0, 0, 0, 0, 0, 0x80, 0x77, 0x3d, 0xa2, 0x3b, 0, 1};
                else
                {
                    // MAC bytes are copied into snmpConfig's EngineId starting at offset 4, so a
                    // six-byte MAC fills offsets 4 to 9, and byte 11 is then set to 1.
                    Buffer.BlockCopy(physicalAddress.GetAddressBytes(), 0, snmpConfig.EngineId, 4,
                        physicalAddress.GetAddressBytes().Length);
                    snmpConfig.EngineId[11] = 1;
                }
            }

            try
            {
                // MIB data is loaded once before any agent starts; if loading throws, the error is
                // logged and no agent starts.
                DeviceProxyMibDataManager.Instance.Load(true);
            }
            catch (Exception e)
            {
                ApplicationLogger.Error(LogCategory.Proxy, e.ToString());
                return;
            }

            // Every agent shares the same snmpConfig and MIB callbacks and differs only in address
            // and MAC.
            foreach (var ipaddress in ipaddresses)
            {
                var snmpAgent = new SnmpAgent(ipaddress, snmpConfig)
                {
                    GetFunc = DeviceProxyMibDataManager.Instance.Get,
                    GetNextFunc = DeviceProxyMibDataManager.Instance.GetNext,
                    SetFunc = DeviceProxyMibDataManager.Instance.Set
                };
                snmpAgent.SetMibDbId(deviceId);
                snmpAgent.SetMacAddress(GetLocalPhysicalAddress(ipaddress).ToString());
                // Initial status comes from whether a device id was given; ProxyStart then
                // overrides it from the device's Connected flag.
                snmpAgent.SetStatus(!string.IsNullOrEmpty(deviceId)
                    ? SnmpAgent.SnmpAgentStatus.Online
                    : SnmpAgent.SnmpAgentStatus.Offline);

                // Agents that fail to start are disposed and left out of _agentList, so ProxyStop
                // and status updates only reach agents that started.
                var error = snmpAgent.AsyncStart();
                if (error != SnmpAgent.SnmpAgentStartError.NoError)
                {
                    ApplicationLogger.Error(LogCategory.Proxy, "BelriRo Proxy Service start Error {0} {1}.",
                        error, ipaddress);
                    snmpAgent.Dispose();
                }
                else
                {
                    ApplicationLogger.Inform(LogCategory.Proxy, "BelriRo Proxy Service started {0}.", ipaddress);
                    _agentList.Add(snmpAgent);
                }
            }
        }

        /// <summary>
        /// Reads the proxy machine info file and looks for devices marked MonitorSelected: exactly
        /// one starts the agents with that device's id, zero or several start them with a null id,
        /// which leaves them offline.
        /// </summary>
        private void ProxyStart()
        {
            var infos = MachineBasicInfoManager.Instance;
            infos.Load(Controller.ProxyMachineInfoFile);
            var machData = infos.GetAll();
            int selCnt = machData.FindAll(x => x.MonitorSelected).Count;
            if (selCnt == 1)
            {
                // 対象が一つ選択されている状態 -> DiscoveryProxyタブのListViewで選択されたデバイスが対象
                MachineData selected = machData.First(x => x.MonitorSelected);
                _nowDeviceId = selected.MachineId;
                StartSnmpAgent(_nowDeviceId);
                // Connected decides the status of every running agent.
                if (selected.Connected)
                {
                    _agentList.ForEach(x => { x.SetStatus(SnmpAgent.SnmpAgentStatus.Online); });
                    ApplicationLogger.Inform(LogCategory.Service, "Proxy Online: " + _nowDeviceId);
                }
                else
                {
                    _agentList.ForEach(x => { x.SetStatus(SnmpAgent.SnmpAgentStatus.Offline); });
                    ApplicationLogger.Inform(LogCategory.Service, "Proxy Offline: " + _nowDeviceId);
                }
            }
            else if (selCnt > 1)
            {
                ApplicationLogger.Error(LogCategory.Proxy,
                    "Internal Error. There is two or more Monitored Devices.");
                // Several selected devices are logged as an error, but agents still start with no
                // device.
                StartSnmpAgent(null);
            }
            else
            {
                StartSnmpAgent(null);
            }
        }

        /// <summary>
        /// サービスを開始するときに実行されます。
        /// </summary>
        /// <param name="args">サービスの引数</param>
        protected override void OnStart(string[] args)
        {
            // Sets the working directory to the application base before anything uses relative
            // paths, including the logger path in SetScheduleDataAndMore.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.SetupInformation.ApplicationBase);
            _mode = CommonUtil.GetMode();
            // With -suspend the mode is known but no settings load and no timer runs; a later
            // custom command can still load them.
            if (args.Any(x => x == "-suspend")) return;

            // Proxy agents start only after proxy settings have loaded.
            if (SetScheduleDataAndMore() != 0) return;
            if (_mode == CommonUtil.Mode.Proxy)
            {
                ProxyStart();
            }
        }

        /// <summary>
        /// Saves the boot count before disposing, so the next StartSnmpAgent can continue the
        /// sequence.
        /// </summary>
        private void ProxyStop()
        {
            if (_agentList.Count != 0)
            {
                // Only the first agent's count is kept; all agents were started from one shared
                // config.
                _proxyEngineBoots = _agentList.First().GetSnmpEngineBoots();
            }
            // Disposing and clearing empties the list before a following ProxyStart adds new
            // agents.
            _agentList.ForEach(x => x.Dispose());
            _agentList.Clear();
        }

        /// <summary>
        /// サービスを停止するときに実行されます。
        /// </summary>
        protected override void OnStop()
        {
            // Main mode turns off all four timers and empties the static schedule lists.
            if (_mode == CommonUtil.Mode.BelriRo)
            {
                // タイマー無効化
                log_timer.Enabled = false;
                discover_timer.Enabled = false;
                notification_network_timer.Enabled = false;
                notification_usb_timer.Enabled = false;
                LogSchedules.Clear();
                DiscoverSchedules.Clear();
            }
            else if (_mode == CommonUtil.Mode.Proxy)
            {
                // Proxy mode stops the refresh timer before disposing the agents it updates.
                pjl_usb_timer.Enabled = false;
                ProxyStop();
            }
            ApplicationLogger.Inform(LogCategory.Service, "Service stop.");
        }

        /// <summary>
        /// Calls to this method are kept only in DEBUG builds, where it asks to attach a debugger.
        /// </summary>
        [Conditional("DEBUG")]
        private void DebuggerLaunch()
        {
            Debugger.Launch();
        }

        // ネットワーク端末情報通知
        private async void notification_timer_Elapsed(object sender, ElapsedEventArgs e)
        {

            // Elapsed fires on the thread pool and does not wait for this async void handler, so
            // this flag is what stops overlapping runs.
            if (_nowDoNotificationNetwork)
            {
                ApplicationLogger.Inform(LogCategory.DeviceStatus,
                    "notification_timer_Elapsed: Canceled the execution because the previous operation is running.");
                return;
            }

            try
            {
                // Set inside try so the finally clears it even on the early return below.
                _nowDoNotificationNetwork = true;

                // サービスからは呼び出し用の相対パスが設定されていないため自アプリディレクトリを指定する
                Directory.SetCurrentDirectory(AppDomain.CurrentDomain.SetupInformation.ApplicationBase);
                MachineBasicInfoManager.Instance.Load(Controller.MachineInfoFile);
                // _config is null until main-mode settings have been read once.
                if(_config == null)
                {
                    ApplicationLogger.Error(LogCategory.Service,
                    "notification_timer_Elapsed: Can not get config data.");
                    return;
                }

                // Status notification always runs first; the connection error scenario follows
                // only when the GUI is not running and its section is enabled.
                await Controller.DoDeviceStatusScenario(true,_config);

                // When the GUI is running the connection error step is skipped and logged; when it
                // isn't running and the section is disabled, nothing is logged.
                if (!IsBelriRoGuiActive() && _config.SectionConnectionErrorDevice.Enable)
                {
                    await Controller.DoConnectionErrorScenario(_config);
                }
                else if (IsBelriRoGuiActive())
                {
                    ApplicationLogger.Inform(LogCategory.DeviceStatus,
                        "notification_timer_Elapsed: Canceled the connection error operation because the BelriRo.Gui.exe is running.");
                }

            }
            catch (Exception ex)
            {
                ApplicationLogger.Error(LogCategory.Service, ex.ToString());
            }
            finally
            {
                _nowDoNotificationNetwork = false;
            }
        }

        // 定期取得（全レポートセット＆カウンタ取得→解析）
        private async void log_timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Overlapping ticks are skipped and logged, not queued.
            if (_nowDoDeviceLog)
            {
                ApplicationLogger.Inform(LogCategory.DeviceLog,
                    "log_timer_Elapsed: Canceled the execution because the previous operation is running.");
                return;
            }

            // Checked before try, so the busy flag is never set when settings are missing.
            if (_config == null)
            {
                ApplicationLogger.Error(LogCategory.Service,
                    "log_timer_Elapsed: Can not get config data.");
                return;
            }

            try
            {
                _nowDoDeviceLog = true;

                var dtNow = DateTime.Now;
                var matched = Schedule.MatchedType.NotMatched;

                // Without a pending catch-up, the saved schedules are matched against the current
                // time.
                if (!_nowUpdateDeviceLog)
                {
                    // 通常のスケジュール確認
                    foreach (var schedule in LogSchedules)
                    {
                        // Matched on any schedule wins and stops the scan; DailyCollection only
                        // holds if no schedule fully matches, e.g. DailyCollection then Matched
                        // gives Matched.
                        var matchResult = schedule.is_matched(dtNow);
                        if (matchResult == Schedule.MatchedType.Matched)
                        {
                            matched = Schedule.MatchedType.Matched;
                            break;
                        }
                        if (matchResult == Schedule.MatchedType.DailyCollection)
                        {
                            matched = Schedule.MatchedType.DailyCollection;
                        }
                    }
                }
                else
                {
                    // 定期取得スケジュール設定が有効になった場合のみ作動する
                    // レポートセットを取得したスケジュールを作るため起動時のみ実行され次動作時間は更新時時間で決定される
                    // 判定される可能性としてGUIで定期取得の更新した後次の稼働までにサービスが再起動される必要がある
                    _nowUpdateDeviceLog = false;
                    // The startup catch-up runs once as a full collection, then normal matching
                    // resumes.
                    matched = Schedule.MatchedType.Matched;
                }

                // Full runs pass true as the last DoDeviceLogScenario argument and daily
                // collection passes false; the other arguments are the same.
                if (matched == Schedule.MatchedType.Matched)
				{
					Directory.SetCurrentDirectory(AppDomain.CurrentDomain.SetupInformation.ApplicationBase);
					MachineBasicInfoManager.Instance.Load(Controller.MachineInfoFile);
					// Iniファイル有効時の定期取得処理 通常のスケジュール
					await
						Controller.DoDeviceLogScenario(true, _config, false, true);
				}
                else if (matched == Schedule.MatchedType.DailyCollection)
                {
                    // Iniファイル有効時の毎日収集処理
                    Directory.SetCurrentDirectory(AppDomain.CurrentDomain.SetupInformation.ApplicationBase);
                    MachineBasicInfoManager.Instance.Load(Controller.MachineInfoFile);
                    await Controller.DoDeviceLogScenario(true, _config, false, false);
                }
                else
                    return;

                // 最終更新時間記録/書き込み
                var data = ServiceDataManager.Read() ?? new ServiceData();
                data.LastUpDateTime = dtNow;
                // The tick's start time, not its end, is saved after either kind of run;
                // SetScheduleDataAndMore compares it on the next read.
                ServiceDataManager.WriteLastUpdateTime(dtNow);
            }
            catch (Exception ex)
            {
                ApplicationLogger.Error(LogCategory.DeviceLog, ex.ToString());
            }
            finally
            {
                _nowDoDeviceLog = false;
            }
        }

        // 定期検出
        private async void discover_timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Overlapping ticks are skipped and logged, not queued.
            if (_nowDoDiscover)
            {
                ApplicationLogger.Inform(LogCategory.Discover,
                    "discover_timer_Elapsed: Canceled the execution because the previous operation is running.");
                return;
            }

            if (_config == null)
            {
                ApplicationLogger.Error(LogCategory.Service,
                    "discover_timer_Elapsed: Can not get config data.");
                return;
            }

            try
            {
                _nowDoDiscover = true;

                var dtNow = DateTime.Now;
                var matched = Schedule.MatchedType.NotMatched;

                // Unlike the log handler, only a full Matched triggers discovery; DailyCollection
                // results are ignored.
                if (!_nowDoSearch)
                {
                    // 通常のスケジュール確認
                    if (DiscoverSchedules.Select(schedule => schedule.is_matched(dtNow))
                        .Any(match => match == Schedule.MatchedType.Matched))
                    {
                        matched = Schedule.MatchedType.Matched;
                    }
                }
                else
                {
                    // 端末検出（定期のみ）スケジュール設定が有効になった場合のみ作動する
                    _nowDoSearch = false;
                    // The startup catch-up flag is cleared here, before the GUI check below.
                    matched = Schedule.MatchedType.Matched;
                }

                if (matched != Schedule.MatchedType.Matched)
                    return;

                // A matched tick skipped because the GUI is running is not retried and does not
                // update the last discover time.
                if (IsBelriRoGuiActive())
                {
                    ApplicationLogger.Inform(LogCategory.Service,
                            "discover_timer_Elapsed: Canceled the auto discover operation because the BelriRo.Gui.exe is running.");
                    return;
                }

                // Iniファイル有効時の定期自動検出処理
                await Controller.DoAutoDiscoverScenario(_param, _config, true);

                // 最終更新時間記録/書き込み
                var data = ServiceDataManager.Read() ?? new ServiceData();
                data.LastDiscoverTime = dtNow;
                // Saved only after the discovery scenario returns without throwing.
                ServiceDataManager.WriteLastDiscoverTime(dtNow);
            }
            catch (Exception ex)
            {
                ApplicationLogger.Error(LogCategory.Discover, ex.ToString());
            }
            finally
            {
                _nowDoDiscover = false;
            }

        }

        /// <summary>
        /// プロキシの再起動
        /// </summary>
        private void ProxyRestart()
        {
            // Stop comes first so the boot count is saved and the agents are disposed before new
            // ones start on the same addresses.
            ProxyStop();
            ProxyStart();
        }

        /// <summary>
        /// サービスが受け取ったカスタム コマンドを実行できるようにします。
        /// </summary>
        /// <param name="cmd"></param>
        protected override void OnCustomCommand(int cmd)
        {
            // The int from the service controller is cast to the command enum without checking it.
            var commandid = (SendMessage2Service.ServiceCustomCommands) cmd;

            switch (commandid)
            {
                // PROXYモードの時にやりたい処理
                case SendMessage2Service.ServiceCustomCommands.ChangeNotificationSettings:
                case SendMessage2Service.ServiceCustomCommands.ChangeProxyDeviceSettings:
                case SendMessage2Service.ServiceCustomCommands.ChangeLogSettings:
                case SendMessage2Service.ServiceCustomCommands.ChangeOtherSettings:
                {
                    // All four commands do the same thing: re-read settings, which in main mode
                    // rebuilds schedules and timers; on failure in proxy mode the current agents
                    // keep running while the refresh timer is off.
                    if (SetScheduleDataAndMore() != 0)
                    {
                        break;
                    }

                    if (_mode == CommonUtil.Mode.Proxy)
                    {
                        // Only proxy mode restarts agents, so they pick up the new settings and
                        // selected device.
                        ProxyRestart();
                    }
                }
                    break;
                default:
                    // Any other command value throws.
                    throw new ArgumentOutOfRangeException("cmd", cmd, null);
            }
        }

        // USB端末情報通知
        private async void notification_usb_timer_Elapsed(object sender, ElapsedEventArgs e)
        {

            // Overlapping ticks are skipped and logged, not queued.
            if (_nowDoNotificationUsb)
            {
                ApplicationLogger.Inform(LogCategory.DeviceStatus,
                    "notification_usb_timer_Elapsed: Canceled the execution because the previous operation is running.");
                return;
            }

            try
            {
                _nowDoNotificationUsb = true;

                // サービスからは呼び出し用の相対パスが設定されていないため自アプリディレクトリを指定する
                Directory.SetCurrentDirectory(AppDomain.CurrentDomain.SetupInformation.ApplicationBase);
                // Machine info is loaded before the settings check, like the network handler.
                MachineBasicInfoManager.Instance.Load(Controller.MachineInfoFile);

                if (_config == null)
                {
                    ApplicationLogger.Error(LogCategory.Service,
                    "notification_usb_timer_Elapsed: Can not get config data.");
                    return;
                }

				// Same flow as the network handler, but both the status and connection error
				// scenarios target USB devices.
				await Controller.DoDeviceStatusScenario(true, _config, false, GetDeviceStatusTarget.Usb);


				if (!IsBelriRoGuiActive() && _config.SectionConnectionErrorDevice.Enable)
                {
                    await Controller.DoConnectionErrorScenario(_config,true,RefreshTarget.Usb);
                }
                else if (IsBelriRoGuiActive())
                {
                    ApplicationLogger.Inform(LogCategory.Service, "Canceled the connection error operation because the BelriRo.Gui.exe is running.");
                }

            }
            catch (Exception ex)
            {
                ApplicationLogger.Error(LogCategory.DeviceStatus, ex.ToString());
            }
            finally
            {
                _nowDoNotificationUsb = false;
            }
        }

        /// <summary>
        /// Has no busy flag; each tick refreshes proxy MIB data and then updates every agent's
        /// status.
        /// </summary>
        private async void pjl_usb_timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                Directory.SetCurrentDirectory(AppDomain.CurrentDomain.SetupInformation.ApplicationBase);

                // _configProxy is set before this timer can be enabled.
                var result = await Controller.UpdateProxyMibDb(true,true, _configProxy.SectionProxy.ProxyModelName);

                if (result.Item1.ErrorType == ControllerError.Type.Success)
                {
                    var infos = MachineBasicInfoManager.Instance;
                    infos.Load(Controller.ProxyMachineInfoFile);

                    var machData = infos.GetAll();

                    // Online needs the refreshed data to still show _nowDeviceId as selected and
                    // connected; anything else sets every agent offline.
                    if (machData.Any(x => x.MonitorSelected && x.MachineId == _nowDeviceId && x.Connected))
                    {
                        _agentList.ForEach(x => { x.SetStatus(SnmpAgent.SnmpAgentStatus.Online); });
                        ApplicationLogger.Inform(LogCategory.Service, "Online: " + _nowDeviceId);
                    }
                    else
                    {
                        ApplicationLogger.Inform(LogCategory.Service, "Offline: " + _nowDeviceId);
                        _agentList.ForEach(x => { x.SetStatus(SnmpAgent.SnmpAgentStatus.Offline); });
                    }
                }
                else
                {
                    // Any non-success refresh result marks all agents offline; a thrown exception
                    // is only logged and leaves their status unchanged.
                    _agentList.ForEach(x => { x.SetStatus(SnmpAgent.SnmpAgentStatus.Offline); });
                }
            }
            catch (Exception ex)
            {
                ApplicationLogger.Error(LogCategory.Service,ex.ToString());
            }
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            // Managed parts are disposed only when disposing is true and components exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The base ServiceBase cleanup runs in every case.
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
			this.log_timer = new System.Timers.Timer();
			this.notification_network_timer = new System.Timers.Timer();
			this.discover_timer = new System.Timers.Timer();
			this.notification_usb_timer = new System.Timers.Timer();
			this.pjl_usb_timer = new System.Timers.Timer();
			((System.ComponentModel.ISupportInitialize)(this.log_timer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.notification_network_timer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.discover_timer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.notification_usb_timer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pjl_usb_timer)).BeginInit();
			// 
			// log_timer
			// 
			this.log_timer.Interval = 60000D;
			this.log_timer.Elapsed += new System.Timers.ElapsedEventHandler(this.log_timer_Elapsed);
			// 
			// notification_network_timer
			// 
			this.notification_network_timer.Elapsed += new System.Timers.ElapsedEventHandler(this.notification_timer_Elapsed);
			// 
			// discover_timer
			// 
			this.discover_timer.Interval = 60000D;
			this.discover_timer.Elapsed += new System.Timers.ElapsedEventHandler(this.discover_timer_Elapsed);
			// 
			// notification_usb_timer
			// 
			this.notification_usb_timer.Elapsed += new System.Timers.ElapsedEventHandler(this.notification_usb_timer_Elapsed);
			// 
			// pjl_usb_timer
			// 
			this.pjl_usb_timer.Interval = 60000D;
			this.pjl_usb_timer.Elapsed += new System.Timers.ElapsedEventHandler(this.pjl_usb_timer_Elapsed);
			// 
			// BelriRoService
			// 
			this.ServiceName = "BelriRoService";
			((System.ComponentModel.ISupportInitialize)(this.log_timer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.notification_network_timer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.discover_timer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.notification_usb_timer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pjl_usb_timer)).EndInit();

        }

        #endregion
    }
}
