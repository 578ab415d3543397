/*
 * Carries out the service's timer jobs and the GUI's device actions around one device list held in
 * MachineBasicInfoManager: discovery, refresh, device log files, status mails, connection-error
 * mails and proxy MIB collection. Every public Do... job and UpdateProxyMibDb run their work
 * through RunLocked, so only one of them touches the list at a time. Most jobs load the list of
 * the current mode, read the devices through the discovery classes or ForEachDevice, record who
 * answered with UpdateConnection and write the list back with one of the two SaveDeviceList
 * overloads. Status mails come from the static StatusItems table, and the mail marks kept in
 * DeviceStatusManager between runs decide which alerts have started or ended.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Library.Network.Snmp;
using BelriRo.Utils.APPLib.ApplicationLog;
using BelriRo.Utils.APPLib.Ini;
using BelriRo.Utils.APPLib.MachineInfoManager;
using BelriRo.Utils.CommonLib.Mib;
using BelriRo.Utils.CommonLib.Smtp;
using BelriRo.Utils.Data.DeviceProxyMibData;
using BelriRo.Utils.Data.OtherDeviceDefinitionData;
using BelriRo.Utils.Function.ConnectionErrorDevice;
using BelriRo.Utils.Function.DeviceLog;
using BelriRo.Utils.Function.DeviceStatus;
using BelriRo.Utils.Function.Discovery;
using BelriRo.Utils.Function.Proxy;
using BelriRo.Utils.Function.Refresh;

namespace BelriRo.Utils.Controller
{
    /// <summary>
    /// Runs every timer job of the service and every device action of the GUI. Each job takes the
    /// system-wide ControllerSemaphore, loads the device list, runs the scenario classes, saves what
    /// they found and reports a ControllerError: CannotLock when another job holds the semaphore,
    /// Unknown when the job threw. Cancellation of a discovery or refresh is passed on as
    /// OperationCanceledException after the semaphore is released.
    /// A trywait of true waits for the semaphore; false gives up after 100 ms.
    /// </summary>
    public static class Controller
    {
        /// <summary>
        /// Device list of the normal mode and of the proxy mode, in the user folder.
        /// </summary>
        public const string MachineInfoFile = "MachineBasicInfoManager.data";
        /// <summary>
        /// GetDeviceListFile picks this name in proxy mode. UpdateProxyMibDb writes it directly,
        /// whatever the mode. Every save also writes a CSV copy named after the file with ".csv"
        /// appended.
        /// </summary>
        public const string ProxyMachineInfoFile = "ProxyMachineBasicInfoManager.data";

        /// <summary>
        /// Last read status of each device with the marks of the alerts already mailed.
        /// </summary>
        public const string DeviceStatusFile = "DeviceStatusManager.data";

        /// <summary>
        /// Used when [DeviceLog] logfilename is empty; GetLogFileName adds ".csv" or ".xml" to it.
        /// </summary>
        private const string DefaultLogFileName = "machinelog";
        private const string DefaultLogSubject = "Device log";
        private const string DefaultStatusSubject = "Device status notification";
        private const string DefaultStatusResolvedSubject = "Device status notification (resolved)";
        /// <summary>
        /// Put in front of the subject of the test mails of both the device log and the device
        /// status jobs.
        /// </summary>
        private const string TestSubjectPrefix = "[Test] ";
        /// <summary>
        /// Written into the ConnectionError column of a device whose log read failed; a successful
        /// read writes an empty string there instead.
        /// </summary>
        private const string ConnectionErrorMark = "*";

        /// <summary>
        /// Log categories of the columns in logitem_mr.csv: "CM" common device data and "PC" page
        /// counts are always written, the rest follow the [DeviceLog] logitem keys.
        /// </summary>
        public static HashSet<string> GetLogCategories(ConfigurationSectionDeviceLog section)
        {
            // With every logitem flag false the result is just {"CM", "PC"}. Because it is a set,
            // the two jam flags being on together still add "JC" only once.
            var categories = new HashSet<string> { "CM", "PC" };
            if (section.LogitemStatus) categories.Add("ST");
            if (section.LogitemConsumableMeter) categories.Add("CRD");
            if (section.LogitemConsumableReplace) categories.Add("CRC");
            // The GUI keeps the two jam boxes equal; either one selects the jam counters.
            if (section.LogitemPaperJams || section.LogitemJamCount) categories.Add("JC");
            if (section.LogitemErrorHistories) categories.Add("EH");
            if (section.LogItemInkTonerRemainingLife) categories.Add("ITRL");
            if (section.LogItemCoverage) categories.Add("CCV");
            return categories;
        }

        #region Discovery and device list

        /// <summary>
        /// Searches USB, broadcast, unicast (addresses and [DeviceTarget.IPRange] ranges) and
        /// agents as param enables them, in parallel, through DiscoverUsb, DiscoverNetwork and
        /// DiscoverAgent. Returns each device once, by machine id.
        /// allMakers false keeps the maker's own devices only.
        /// </summary>
        public static Task<Tuple<ControllerError, List<MachineData>>> DoDiscoverScenario(DiscoverParam<int> param, ConfigurationControl config, bool trywait = false, bool allMakers = true)
        {
            // On CannotLock or Unknown the caller gets the empty list. Nothing is merged or saved
            // here; the caller decides what to do with the result.
            return RunLocked(trywait, "Discover", new List<MachineData>(), () => Discover(param, config, allMakers));
        }

        /// <summary>
        /// The service's scheduled discovery: discovers, merges the result into the saved device
        /// list and saves it.
        /// </summary>
        public static Task<Tuple<ControllerError, List<MachineData>>> DoAutoDiscoverScenario(DiscoverParam<int> param, ConfigurationControl config, bool trywait = true)
        {
            // Unlike DoDiscoverScenario it always searches all makers and by default waits for the
            // semaphore. devList starts as the loaded list, so devices not found this time stay in
            // it, and SaveDeviceList(devices) then makes the saved file exactly the merged list.
            return RunLocked(trywait, "AutoDiscover", new List<MachineData>(), async () =>
            {
                var devList = LoadDeviceList();
                var found = await Discover(param, config, true);
                UpdateDevList(devList, found, config.SectionInstallation.UsbLocation, config.SectionInstallation.UsbContact);
                SaveDeviceList(devList.Values);
                return found;
            });
        }

        /// <summary>
        /// Merges discovered devices into devList. A known device keeps its monitor choice, its
        /// dates and, over USB, its location and contact; a new one takes over the monitor choice of
        /// a matching hand-added entry, which is then removed. A USB device without location or
        /// contact gets the given ones ([Installation] usb.location / usb.contact).
        /// </summary>
        public static void UpdateDevList(Dictionary<string, MachineData> devList, List<MachineData> found, string location, string contact)
        {
            // Processed in list order, so if found held one machine id twice, the second copy
            // would be treated as an already known device and take over the fields of the first.
            foreach (var dev in found)
            {
                MachineData known;
                if (devList.TryGetValue(dev.MachineId, out known))
                {
                    // dev replaces the known entry below, so only the fields copied here survive
                    // from it; everything else comes from the fresh discovery. A default date
                    // means the known entry never had one, so the discovered date is kept.
                    dev.MonitorSelected = known.MonitorSelected;
                    if (known.AddDeviceDate != default(DateTimeOffset)) dev.AddDeviceDate = known.AddDeviceDate;
                    if (known.InitialDiscoveryDate != default(DateTimeOffset)) dev.InitialDiscoveryDate = known.InitialDiscoveryDate;
                    // For network devices location and contact are the ones discovery read; only
                    // USB devices keep the stored ones.
                    if (dev.CommunicationType == CommunicationType.Usb)
                    {
                        dev.Location = known.Location;
                        dev.LocationHex = known.LocationHex;
                        dev.Contact = known.Contact;
                        dev.ContactHex = known.ContactHex;
                    }

                    devList[dev.MachineId] = dev;
                }
                else
                {
                    // Added before ChangeAddDeviceData runs so that call sees the new device in
                    // devList next to any hand-added entry it matches.
                    devList.Add(dev.MachineId, dev);
                    CommonUtil.ChangeAddDeviceData(dev, devList);
                }

                // Runs for both known and new devices: a known USB device whose stored location is
                // empty still gets the configured usb.location here.
                if (dev.CommunicationType == CommunicationType.Usb)
                {
                    if (string.IsNullOrEmpty(dev.Location)) dev.Location = location ?? string.Empty;
                    if (string.IsNullOrEmpty(dev.Contact)) dev.Contact = contact ?? string.Empty;
                }
            }
        }

        /// <summary>
        /// Adds or updates the given devices in the loaded device list; saving is left to the
        /// caller.
        /// </summary>
        public static Task AddOrUpdateInfosScenario(List<MachineData> infos)
        {
            // Runs on the thread pool and only updates the manager in memory; it neither writes a
            // file nor takes the controller semaphore.
            return Task.Run(() => infos.ForEach(x => MachineBasicInfoManager.Instance.AddOrUpdate(x)));
        }

        /// <summary>
        /// Makes the device list exactly the given devices and saves it to the file of the current
        /// mode.
        /// </summary>
        public static void UpdateSaveDeviceInfosScenario(List<MachineData> infos)
        {
            // Thin wrapper: the list is replaced, reloaded into the manager and written out with
            // its CSV copy.
            SaveDeviceList(infos);
        }

        /// <summary>
        /// Reads the connection state of the listed devices of target again and updates devList
        /// in place. updatePrinterNickname false keeps the node names the list had; saveDeviceList
        /// also writes the refreshed list to the saved device list.
        /// </summary>
        public static async Task<ControllerError> DoRefreshScenario(Dictionary<string, MachineData> devList, DiscoverParam<int> param, ConfigurationControl config, RefreshTarget target = RefreshTarget.Both, bool updatePrinterNickname = true, bool saveDeviceList = false)
        {
            // Always a non-waiting lock, so a refresh started while another job runs returns
            // CannotLock after the short wait. The device count returned by the job is dropped;
            // only the error reaches the caller.
            var result = await RunLocked(false, "Refresh", 0, async () =>
            {
                // Taken before the refresh, because the node names are put back from it afterwards
                // when updatePrinterNickname is false.
                var nodeNames = devList.ToDictionary(x => x.Key, x => x.Value.NodeName);
                var found = await DeviceRefresh.RefreshDevices(devList.Values.ToList(), param, config, target);
                CommonUtil.ChangeMainListStatus(found, devList, target);
                if (!updatePrinterNickname)
                {
                    foreach (var dev in devList)
                    {
                        string name;
                        // Only non-empty old names are restored: a device that had no name keeps
                        // the one the refresh read.
                        if (nodeNames.TryGetValue(dev.Key, out name) && !string.IsNullOrEmpty(name)) dev.Value.NodeName = name;
                    }
                }

                if (saveDeviceList)
                {
                    // The refreshed devices go into the manager and the parameterless
                    // SaveDeviceList writes the whole manager list, so devices loaded in the
                    // manager but absent from devList stay saved, unlike with the overload that
                    // takes a list.
                    devList.Values.ToList().ForEach(x => MachineBasicInfoManager.Instance.AddOrUpdate(x));
                    SaveDeviceList();
                }

                return found.Count;
            });
            return result.Item1;
        }

        private static async Task<List<MachineData>> Discover(DiscoverParam<int> param, ConfigurationControl config, bool allMakers)
        {
            // One SNMP setting built from [Etc] serves every search started below.
            var snmpcfg = GetSnmpConfig(config);
            // allMakers false narrows every network and agent search to the one maker type; USB
            // search has no maker filter.
            var maker = allMakers ? DiscoverMakerType.All : DiscoverMakerType.Brother;
            var searches = new List<Task<Tuple<int, List<MachineData>>>>();

            if (param.EnableUsb)
            {
                // The searches list order is the order of results from Task.WhenAll, so USB
                // results come first when duplicates are resolved below.
                searches.Add(DiscoverUsb.Discover());
            }

            // Progress counts the unicast addresses only, as the GUI's counter does.
            if (param.EnableBroadcast && param.Broadcast.Any())
            {
                // Broadcast gets no progress reporter; only the unicast address search below gets
                // param.Progress.
                searches.Add(Task.Run(() => new DiscoverNetwork(param.Timeout, maker).SearchNetworkMachine_Broadcast(param.Broadcast, param.Cancel, snmpcfg, null, param.MaxTask)));
            }

            if (param.EnableUnicast && param.Unicast.Any())
            {
                searches.Add(Task.Run(() => new DiscoverNetwork(param.Timeout, maker).SearchNetworkMachine_Unicast(param.Unicast, param.Cancel, snmpcfg, param.Progress, param.MaxTask)));
            }

            // IP ranges are searched under the unicast switch but separately from the address
            // list; Iprange is null-checked because it may be unset while the other lists are
            // checked with Any directly.
            if (param.EnableUnicast && param.Iprange != null && param.Iprange.Any())
            {
                searches.Add(Task.Run(() => new DiscoverNetwork(param.Timeout, maker).SearchNetworkMachine_IpRange(param.Iprange, param.Cancel, snmpcfg, null, param.MaxTask)));
            }

            if (param.EnableAgent && param.Agent.Any())
            {
                searches.Add(Task.Run(() => new DiscoverAgent(param.Timeout, maker, param.AgentPort).SearchBrAgent(param.Agent, snmpcfg)));
            }

            // A cancel ends the wait at once; the searches still running are left behind.
            var all = Task.WhenAll(searches);
            // With a token that never cancels the delay never finishes, so this simply waits for
            // all searches.
            await Task.WhenAny(all, Task.Delay(Timeout.Infinite, param.Cancel));
            // The OperationCanceledException goes up through RunLocked, which logs it, releases
            // the semaphore and rethrows it.
            param.Cancel.ThrowIfCancellationRequested();

            var found = new Dictionary<string, MachineData>();
            // all has finished at this point; if one search threw, awaiting it rethrows here and
            // RunLocked reports Unknown. Null entries a search may return are skipped.
            foreach (var dev in (await all).SelectMany(x => x.Item2).Where(x => x != null))
            {
                // The first search that reports a device wins; USB comes first.
                if (!found.ContainsKey(dev.MachineId)) found.Add(dev.MachineId, dev);
            }

            ApplicationLogger.Inform(LogCategory.Discover, "Discovered {0} devices.", found.Count);
            return found.Values.ToList();
        }

        #endregion

        #region Device log

        /// <summary>
        /// Collects the counters of every monitored device, keeps them in DeviceLogManager, writes
        /// the log file of [DeviceLog] logformat (CSV or XML) to the user folder, copies it to
        /// device_log_file_folder when set, and mails it when sendMail is set and [DeviceLog] is
        /// enabled: to email.to, or with isTest to [Etc] test.device.log.to.
        /// </summary>
        public static Task<Tuple<ControllerError, MachineLogMainResult>> DoDeviceLogScenario(bool trywait, ConfigurationControl config, bool isTest = false, bool sendMail = true)
        {
            // trywait is the caller's: the service and the GUI choose whether to wait for the
            // semaphore.
            return RunLocked(trywait, "DeviceLog", new MachineLogMainResult(), async () =>
            {
                var result = new MachineLogMainResult();
                var section = config.SectionDeviceLog;
                var categories = GetLogCategories(section);
                var snmpcfg = GetSnmpConfig(config);
                var timeout = config.SectionDeviceTarget.Timeout;
                // Loads the definitions of other makers' devices first; ReadLog looks a device up
                // in them and skips it when none is found.
                OtherDeviceDefinitionDataManager.GetFile(AppInfo.OtherDeviceDefinitionDataFolder);

                // The returned dictionary is not needed here; the call only refreshes the manager
                // from the file of the current mode.
                LoadDeviceList();
                // Only discovered and monitored devices are read, and this same list later chooses
                // the rows of the written log file.
                var devices = MachineBasicInfoManager.Instance.GetAll().Where(x => x.Discovered && x.MonitorSelected).ToList();
                var logs = DeviceLogManager.Instance;
                // Loaded before any Update or Set so the stored counters of earlier runs are there
                // for devices that fail now.
                logs.Load();

                // Each result comes back paired with its device, in the order of devices.
                var reads = await ForEachDevice(devices, config.SectionEtc.MaxTask, d => ReadLog(d, categories, snmpcfg, timeout));
                foreach (var read in reads)
                {
                    var dev = read.Item1;
                    // A null result means no scenario ran for the device (no definition data) and
                    // is counted as an internal error.
                    var status = read.Item2?.Status ?? MachineLogScenarioStatus.InternalErrorUnknonw;
                    result.CollectionResult[dev.MachineId] = status;
                    // The base columns are rebuilt from the device list on every run, so a renamed
                    // or moved device shows its current data even when it fails.
                    var entry = GetLogBaseInfo(dev);
                    if (status == MachineLogScenarioStatus.Success)
                    {
                        // An empty value never blanks a base column: with SysLocation "Room" in
                        // the entry and "" in the response, "Room" stays. A key the entry lacks is
                        // added even when its value is empty.
                        foreach (var kv in read.Item2.Response.Where(kv => !entry.ContainsKey(kv.Key) || !string.IsNullOrEmpty(kv.Value)))
                        {
                            entry[kv.Key] = kv.Value;
                        }

                        entry[MachineLogData.MachineLogConstants.ConnectionError] = string.Empty;
                        // Uses the date the scenario reported under "date" when it parses,
                        // otherwise the current time, written in [DeviceLog] dateformat.
                        entry[MachineLogData.MachineLogConstants.Date] = FormatLogDate(entry.ContainsKey("date") ? entry["date"] : null, section.DateFormat);
                        logs.Update(dev.MachineId, entry);
                    }
                    else
                    {
                        // The counters of the last good reading stay; the row is marked.
                        entry[MachineLogData.MachineLogConstants.ConnectionError] = ConnectionErrorMark;
                        entry[MachineLogData.MachineLogConstants.Date] = FormatLogDate(null, section.DateFormat);
                        logs.Set(dev.MachineId, entry);
                    }

                    // Only ConnectionError and Timeout count as lost; other failures leave
                    // Connected and the manager entry as they were.
                    UpdateConnection(dev, status == MachineLogScenarioStatus.Success, status == MachineLogScenarioStatus.ConnectionError || status == MachineLogScenarioStatus.Timeout);
                }

                // Saved before the file is written, so the stored counters and connection states
                // survive a write failure below.
                logs.Save();
                SaveDeviceList();

                // Example: logfilename "report" with XML gives "report.xml"; an empty name with
                // CSV gives "machinelog.csv".
                var fileName = GetLogFileName(section);
                var written = section.LogFormat == DeviceLogFormat.Xml
                    ? logs.WriteXml(devices, categories, section.DisableConnectionErrorDevice, fileName)
                    : logs.WriteCsv(devices, categories, section.DisableConnectionErrorDevice, section.ConnectionErrorDeviceWithoutLogitem, fileName);
                // A failed write ends the job here: no copy, no checksum file and no mail.
                if (!written)
                {
                    result.OtherResult = MachineLogOtherError.FileWriteError;
                    return result;
                }

                var filePath = AppInfo.UserFolder + "\\" + fileName;
                // Computed once from the user-folder copy and reused for the checksum file and the
                // mail body; null when no checksum is chosen.
                var checksumLine = section.Checksum == ChecksumType.None ? null : Checksum.GetFileChecksum(filePath, section.Checksum);
                if (!string.IsNullOrEmpty(section.LogFolder))
                {
                    // TrimEnd lets the folder be given with or without a trailing backslash and
                    // yields one separator either way.
                    var folder = section.LogFolder.TrimEnd('\\') + "\\";
                    // A failed copy sets FileWriteError but does not stop the job; the mail below
                    // is still sent with the user-folder file.
                    if (FileUtil.FileCopy(filePath, folder + fileName) != FileUtil.FileState.NoError)
                    {
                        ApplicationLogger.Error(LogCategory.DeviceLog, "Can't copy the log file to {0}.", section.LogFolder);
                        result.OtherResult = MachineLogOtherError.FileWriteError;
                    }
                    else if (checksumLine != null)
                    {
                        // The checksum file is written only next to a successful copy, named after
                        // the log file plus the lower-case checksum type, holding the checksum, a
                        // space and the file name; the parameterless UTF8Encoding writes no byte
                        // order mark.
                        FileUtil.FileWrite(folder + fileName + "." + section.Checksum.ToString().ToLower(), checksumLine + " " + fileName, new UTF8Encoding());
                    }
                }

                // Test mails also need [DeviceLog] enabled; sendMail false lets a caller write and
                // copy the file without mailing.
                if (sendMail && section.Enable)
                {
                    // A test goes to the single [Etc] test address instead of the profile list.
                    var recipients = isTest ? new List<string> { config.SectionEtc.TestDeviceLogTo } : section.EmailTo;
                    var subject = (isTest ? TestSubjectPrefix : string.Empty) + (section.EmailSubject ?? DefaultLogSubject);
                    // Without a checksum the body is empty; the log itself travels as the
                    // attachment.
                    var body = checksumLine == null ? string.Empty : section.Checksum.ToString().ToUpper() + ": " + checksumLine + " " + fileName;
                    // Empty addresses are skipped and repeated ones mailed once; SmtpResult is
                    // keyed by address, so one entry per recipient.
                    foreach (var to in recipients.Where(x => !string.IsNullOrEmpty(x)).Distinct())
                    {
                        result.SmtpResult[to] = SendMail(LogCategory.DeviceLog, subject, body, section.EmailFrom, to, DeviceStatusEmailLanguage.English, config, filePath);
                    }
                }

                ApplicationLogger.Inform(LogCategory.DeviceLog, "Device log: {0} devices, {1} errors.", devices.Count, result.CountCollectionError());
                return result;
            });
        }

        /// <summary>
        /// USB is checked before the maker, so a USB device always takes the USB scenario. A
        /// network device of another maker needs definition data; without it the method returns a
        /// null task rather than a Task, which ForEachDevice turns into a null result.
        /// </summary>
        private static Task<MachineLogScenarioResult> ReadLog(MachineData dev, HashSet<string> categories, SnmpConfig cfg, int timeout)
        {
            if (dev.CommunicationType == CommunicationType.Usb)
            {
                return MachineLogScenario.DoScenario(MachineLogScenario.ScenarioId.UsbBroGeneral, categories, cfg, dev.ModelName, dev.Serial);
            }

            if (dev.DeviceMaker == DeviceMaker.Brother)
            {
                return MachineLogScenario.DoScenario(MachineLogScenario.ScenarioId.NetBroGeneral, categories, cfg, dev.ModelName, dev.Serial, dev.Ip, dev.CharsetRfc, timeout);
            }

            var definition = OtherDeviceDefinitionDataManager.GetData(dev.ModelName, dev.DeviceMaker);
            if (definition == null)
            {
                ApplicationLogger.Error(LogCategory.DeviceLog, "No definition data for {0}.", dev.ModelName);
                return null;
            }

            return MachineLogScenario.DoScenario(MachineLogScenario.ScenarioId.NetOtherGeneral, categories, cfg, dev.ModelName, dev.Serial, dev.Ip, dev.CharsetRfc, timeout, definition);
        }

        /// <summary>
        /// The columns a log row shows whether or not the device answered.
        /// </summary>
        private static Dictionary<string, string> GetLogBaseInfo(MachineData dev)
        {
            // USB devices show "USB" in the address column, and the MAC address has its dashes
            // turned into colons.
            return new Dictionary<string, string>
            {
                { MachineLogData.MachineLogConstants.SysName, dev.NodeName },
                { MachineLogData.MachineLogConstants.DeviceType, dev.ModelName },
                { MachineLogData.MachineLogConstants.SerialNumber, dev.Serial },
                { MachineLogData.MachineLogConstants.Ipaddress, dev.CommunicationType == CommunicationType.Usb ? "USB" : dev.Ip },
                { MachineLogData.MachineLogConstants.Macaddress, dev.MacAddress.Replace("-", ":") },
                { MachineLogData.MachineLogConstants.SysLocation, dev.Location },
                { MachineLogData.MachineLogConstants.SysContact, dev.Contact },
            };
        }

        /// <summary>
        /// The scenarios write "yyyy/MM/dd HH:mm:ss"; the log shows [DeviceLog] dateformat.
        /// </summary>
        private static string FormatLogDate(string scenarioDate, string dateFormat)
        {
            // A fixed culture keeps parsing and formatting independent of the regional settings of
            // the machine.
            var culture = new CultureInfo("en-US");
            DateTime date;
            // A null, empty or differently formatted scenario date falls back to the current local
            // time.
            if (scenarioDate == null || !DateTime.TryParseExact(scenarioDate, CommonUtil.CommonDateFormat, culture, DateTimeStyles.None, out date))
            {
                date = DateTime.Now;
            }

            // An empty dateformat writes the same common format the scenarios use.
            return date.ToString(string.IsNullOrEmpty(dateFormat) ? CommonUtil.CommonDateFormat : dateFormat, culture);
        }

        private static string GetLogFileName(ConfigurationSectionDeviceLog section)
        {
            var extension = section.LogFormat == DeviceLogFormat.Xml ? ".xml" : ".csv";
            var name = string.IsNullOrEmpty(section.Logfilename) ? DefaultLogFileName : section.Logfilename;
            // The extension test ignores case, so "report.CSV" is kept as it is instead of
            // becoming "report.CSV.csv".
            return name.EndsWith(extension, StringComparison.OrdinalIgnoreCase) ? name : name + extension;
        }

        #endregion

        #region Device status

        /// <summary>
        /// Reads the status of the monitored devices of target, applies [DeviceStatus.Threshold],
        /// and mails each [DeviceStatus.EmailProfile] whose status flags match: once when an alert
        /// starts (email.subject) and once when it ends (email.subject.resolved). The alerts mailed
        /// are marked in DeviceStatusManager. isTest mails the current alerts of each device to
        /// [Etc] test.device.status.to and leaves the marks alone.
        /// </summary>
        public static Task<Tuple<ControllerError, DeviceStatusMainResult>> DoDeviceStatusScenario(bool trywait, ConfigurationControl config, bool isTest = false, GetDeviceStatusTarget target = GetDeviceStatusTarget.Network)
        {
            // The same job serves the timer and the GUI's test button; the target picks network,
            // USB or both kinds of device.
            return RunLocked(trywait, "DeviceStatus", new DeviceStatusMainResult(), async () =>
            {
                var result = new DeviceStatusMainResult();
                var profiles = config.SectionDeviceStatusEmailProfile;
                // Without profiles the job stops before loading anything: no device is read, and
                // neither the device list nor the status file is written.
                if (!profiles.Any())
                {
                    ApplicationLogger.Error(LogCategory.DeviceStatus, "No e-mail profile is set.");
                    result.OtherResult = DeviceStatusOtherResult.NoPrifileSetting;
                    return result;
                }

                var snmpcfg = GetSnmpConfig(config);
                var timeout = config.SectionDeviceTarget.Timeout;
                // Built once from [DeviceStatus.Threshold] and applied to every device's response
                // below.
                var threshold = new StatusThreshold(config.SectionDeviceStatusThreshold);
                OtherDeviceDefinitionDataManager.GetFile(AppInfo.OtherDeviceDefinitionDataFolder);

                LoadDeviceList();
                var devices = MachineBasicInfoManager.Instance.GetAll()
                    .Where(x => x.Discovered && x.MonitorSelected && IsStatusTarget(x, target)).ToList();
                var statuses = DeviceStatusManager.Instance;
                // Loaded from its own file so the mail marks of earlier runs decide which alerts
                // are new.
                statuses.Load(DeviceStatusFile);

                var reads = await ForEachDevice(devices, config.SectionEtc.MaxTask, d => ReadStatus(d, snmpcfg, timeout, target));
                foreach (var read in reads)
                {
                    var dev = read.Item1;
                    var scenarioStatus = read.Item2?.Status ?? DeviceStatusScenarioStatus.InternalErrorUnknonw;
                    result.CollectionResult[dev.MachineId] = scenarioStatus;
                    UpdateConnection(dev, scenarioStatus == DeviceStatusScenarioStatus.Success, scenarioStatus == DeviceStatusScenarioStatus.ConnectionError || scenarioStatus == DeviceStatusScenarioStatus.Timeout);
                    // A failed read sends no mail and leaves the marks alone, so an alert neither
                    // starts nor ends until a good read.
                    if (scenarioStatus != DeviceStatusScenarioStatus.Success)
                    {
                        continue;
                    }

                    // Turns the raw response into the per-key labels (near ended, ended, stopped,
                    // error) that StatusItems matches against.
                    var status = threshold.ConvertDeviceStatus(dev.ModelName, read.Item2.Response);
                    var active = GetActiveAlerts(status, config.SectionDeviceStatus.SendReplaceDrumOnceForAllColor);
                    if (isTest)
                    {
                        foreach (var profile in profiles)
                        {
                            // isTest true makes SendStatusMail send even when the device has no
                            // alert wanted by the profile; the body then says "No error".
                            SendStatusMail(result, config, profile, dev, status, active.Where(x => x.Wanted(profile)).ToList(), false, new List<string> { config.SectionEtc.TestDeviceStatusTo }, true);
                        }

                        // Skips the marks: a test never changes what the next real run sees as
                        // started or ended.
                        continue;
                    }

                    // A device with no stored entry gets an empty one, so on its first good read
                    // every active alert counts as started.
                    var previous = statuses.GetSome(new List<string> { dev.MachineId }).FirstOrDefault() ?? new Dictionary<string, string>();
                    // Example: cover open was mailed last run (its mark exists) and is still open,
                    // so it is not in started; paper jam is new and is.
                    var started = active.Where(x => !previous.ContainsKey(x.AlertKey + MailedSuffix)).ToList();
                    // Example: the cover mark exists but the cover alert is no longer active, so
                    // it ends and a resolved mail goes out. The GroupBy keeps one item per alert
                    // key.
                    var ended = StatusItems.Where(x => previous.ContainsKey(x.AlertKey + MailedSuffix) && active.All(a => a.AlertKey != x.AlertKey))
                        .GroupBy(x => x.AlertKey).Select(x => x.First()).ToList();

                    foreach (var profile in profiles)
                    {
                        SendStatusMail(result, config, profile, dev, status, started.Where(x => x.Wanted(profile)).ToList(), false, profile.EmailTo, false);
                        SendStatusMail(result, config, profile, dev, status, ended.Where(x => x.Wanted(profile)).ToList(), true, profile.EmailTo, false);
                    }

                    // Null values and keys starting with "tmp_" are not stored; the marks of newly
                    // started alerts are added to this copy.
                    var stored = status.Where(x => x.Value != null && !x.Key.StartsWith("tmp_", StringComparison.Ordinal)).ToDictionary(x => x.Key, x => x.Value);
                    var now = DateTime.Now.ToString(CommonUtil.CommonDateFormat, new CultureInfo("en-US"));
                    // The mark holds the time of this run in the common date format.
                    started.ForEach(x => stored[x.AlertKey + MailedSuffix] = now);
                    statuses.Set(dev.MachineId, stored);
                    // Ended alerts lose their marks after the Set, so the same alert mails again
                    // if it comes back.
                    statuses.Remove(dev.MachineId, ended.Select(x => x.AlertKey + MailedSuffix).ToList());
                }

                // The device list is still saved below in a test, so the connection states read
                // there are kept.
                if (!isTest)
                {
                    statuses.Save(DeviceStatusFile);
                }

                SaveDeviceList();
                ApplicationLogger.Inform(LogCategory.DeviceStatus, "Device status: {0} devices, {1} errors.", devices.Count, result.CountCollectionError());
                return result;
            });
        }

        /// <summary>
        /// Any target other than Network or Usb takes both kinds, leaving out devices whose
        /// communication type is unknown.
        /// </summary>
        private static bool IsStatusTarget(MachineData dev, GetDeviceStatusTarget target)
        {
            switch (target)
            {
                case GetDeviceStatusTarget.Network:
                    return dev.CommunicationType == CommunicationType.Network;
                case GetDeviceStatusTarget.Usb:
                    return dev.CommunicationType == CommunicationType.Usb;
                default:
                    return dev.CommunicationType != CommunicationType.Unknown;
            }
        }

        /// <summary>
        /// Same dispatch as ReadLog, with target passed on to the scenario as well; a missing
        /// definition gives a null task.
        /// </summary>
        private static Task<DeviceStatusScenarioResult> ReadStatus(MachineData dev, SnmpConfig cfg, int timeout, GetDeviceStatusTarget target)
        {
            if (dev.CommunicationType == CommunicationType.Usb)
            {
                return DeviceStatusScenario.DoScenario(DeviceStatusScenario.ScenarioId.UsbBroGeneral, cfg, dev.ModelName, dev.Serial, target: target);
            }

            if (dev.DeviceMaker == DeviceMaker.Brother)
            {
                return DeviceStatusScenario.DoScenario(DeviceStatusScenario.ScenarioId.NetBroGeneral, cfg, dev.ModelName, dev.Serial, dev.Ip, dev.CharsetRfc, timeout, target);
            }

            var definition = OtherDeviceDefinitionDataManager.GetData(dev.ModelName, dev.DeviceMaker);
            if (definition == null)
            {
                ApplicationLogger.Error(LogCategory.DeviceStatus, "No definition data for {0}.", dev.ModelName);
                return null;
            }

            return DeviceStatusScenario.DoScenario(DeviceStatusScenario.ScenarioId.NetOtherGeneral, cfg, dev.ModelName, dev.Serial, dev.Ip, dev.CharsetRfc, timeout, target, definition);
        }

        /// <summary>
        /// Marks an alert as mailed: alert key + "_sendmail_date" holds the date of the mail.
        /// </summary>
        private const string MailedSuffix = DeviceStatusConstants.DevicestatusConstants.DateOfSendMailSuffix;

        /// <summary>
        /// One alert a profile can ask for: it is on while the status key holds one of the values.
        /// </summary>
        private class StatusItem
        {
            /// <summary>
            /// Used as the mark key (with MailedSuffix), as the XML key attribute and to compare
            /// started and ended alerts.
            /// </summary>
            public string AlertKey;
            public string Label;
            /// <summary>
            /// Key in the converted status whose value turns the alert on.
            /// </summary>
            public string StatusKey;
            /// <summary>
            /// Labels of ConvertDeviceStatus; a match with any one of them makes the alert active.
            /// </summary>
            public string[] Values;
            /// <summary>
            /// Picks the profile flag that asks for the alert; several items share one flag.
            /// </summary>
            public Func<ConfigurationDeviceStatusEmailProfile, bool> Wanted;
        }

        /// <summary>
        /// Built once when the class is first used; its order is the order of the alerts in each
        /// mail.
        /// </summary>
        private static readonly List<StatusItem> StatusItems = GetStatusItems();

        private static List<StatusItem> GetStatusItems()
        {
            const string nearEnded = DeviceStatusConstants.DevicestatusLabelConstants.NearEnded;
            const string ended = DeviceStatusConstants.DevicestatusLabelConstants.Ended;
            const string stopped = DeviceStatusConstants.DevicestatusLabelConstants.Stopped;
            const string error = DeviceStatusConstants.DevicestatusLabelConstants.Error;
            var items = new List<StatusItem>();
            // Note the argument order: the profile flag comes before the values, unlike the field
            // order of StatusItem.
            Action<string, string, string, Func<ConfigurationDeviceStatusEmailProfile, bool>, string[]> add =
                (alertKey, label, statusKey, wanted, values) => items.Add(new StatusItem { AlertKey = alertKey, Label = label, StatusKey = statusKey, Wanted = wanted, Values = values });
            // Pairs of status key fragment and display name; the same four colors serve toner, ink
            // and the color drums.
            var colors = new[] { Tuple.Create("bk", "Black"), Tuple.Create("c", "Cyan"), Tuple.Create("m", "Magenta"), Tuple.Create("y", "Yellow") };

            foreach (var c in colors)
            {
                // Both items of a color read the same status key; near ended and ended are
                // different labels, so at most one of them is on.
                add("inktoner_" + c.Item1 + "_appstatus_near_ended", "Toner/Ink low (" + c.Item2 + ")", "inktoner_" + c.Item1 + "_devicestatus", p => p.StatusTonerInkLow, new[] { nearEnded });
                add("inktoner_" + c.Item1 + "_appstatus_ended", "Replace toner/ink (" + c.Item2 + ")", "inktoner_" + c.Item1 + "_devicestatus", p => p.StatusReplaceTonerInk, new[] { ended });
            }

            // The color-less drum items come before the color ones; GetActiveAlerts adds the
            // "Replace drum" item back when it merges the color drums.
            add("drum_appstatus_ended", "Replace drum", "drum_devicestatus", p => p.StatusReplaceDrum, new[] { ended });
            add("drum_appstatus_stopped", "Drum stopped", "drum_devicestatus", p => p.StatusStopDrum, new[] { stopped });
            foreach (var c in colors)
            {
                add("drum_" + c.Item1 + "_appstatus_ended", "Replace drum (" + c.Item2 + ")", "drum_" + c.Item1 + "_devicestatus", p => p.StatusReplaceDrum, new[] { ended });
                add("drum_" + c.Item1 + "_appstatus_stopped", "Drum stopped (" + c.Item2 + ")", "drum_" + c.Item1 + "_devicestatus", p => p.StatusStopDrum, new[] { stopped });
            }

            add("belt_appstatus_near_ended", "Belt unit near end of life", "belt_devicestatus", p => p.StatusBeltNearEnd, new[] { nearEnded });
            add("belt_appstatus_ended", "Replace belt unit", "belt_devicestatus", p => p.StatusReplaceBelt, new[] { ended });
            add("wastebox_appstatus_near_ended", "Waste toner box near full", "wastebox_devicestatus", p => p.StatusWasteboxNearEnd, new[] { nearEnded });
            add("wastebox_appstatus_ended", "Replace waste toner box", "wastebox_devicestatus", p => p.StatusreplaceWastebox, new[] { ended });
            add("fuser_appstatus_ended", "Replace fuser unit", "fuser_devicestatus", p => p.StatusReplaceFuser, new[] { ended });
            add("laser_appstatus_ended", "Replace laser unit", "laser_devicestatus", p => p.StatusReplaceLaser, new[] { ended });
            // Six kits; ToUpper turns "mp" into "MP" in the label and leaves the digits as they
            // are.
            foreach (var kit in new[] { "1", "2", "3", "4", "5", "mp" })
            {
                add("pfkit" + kit + "_appstatus_ended", "Replace paper feeding kit " + kit.ToUpper(), "pfkit" + kit + "_devicestatus", p => p.StatusReplacePfkit, new[] { ended });
            }

            // The developer threshold turns a low reading into "ended" (StatusThresholdData).
            add("developer_appstatus_near_ended", "Developer near end of life", "developer_devicestatus", p => p.StatusDeveloperNearEnd, new[] { nearEnded, ended });

            // For the error groups the status key and the alert key are the same string, and the
            // alert is on when the value is the error label.
            add("consumable_warning_user_repairable_appstatus", "Consumable warning (user repairable)", "consumable_warning_user_repairable_appstatus", p => p.StatusConsumableWarningsUserRepairable, new[] { error });
            add("consumable_error_user_repairable_appstatus", "Consumable error (user repairable)", "consumable_error_user_repairable_appstatus", p => p.StatusConsumableErrorsUserRepairable, new[] { error });
            add("consumable_warning_requrires_service_engineer_appstatus", "Consumable warning (requires service engineer)", "consumable_warning_requrires_service_engineer_appstatus", p => p.StatusConsumableWarningsRequiresServiceEnginner, new[] { error });
            add("consumable_error_requrires_service_engineer_appstatus", "Consumable error (requires service engineer)", "consumable_error_requrires_service_engineer_appstatus", p => p.StatusConsumableErrorsRequiresServiceEnginner, new[] { error });
            add("cover_open_appstatus", "Cover open", "cover_open_appstatus", p => p.StatusCoverOpen, new[] { error });
            add("paper_jams_appstatus", "Paper jam", "paper_jams_appstatus", p => p.StatusPaperJam, new[] { error });
            add("memory_errors_appstatus", "Memory error", "memory_errors_appstatus", p => p.StatusMemoryErrors, new[] { error });
            add("paper_input_erros_appstatus", "Paper input error", "paper_input_erros_appstatus", p => p.StatusPaperInputErrors, new[] { error });
            add("paper_output_erros_appstatus", "Paper output error", "paper_output_erros_appstatus", p => p.StatusPaperOutputErrors, new[] { error });
            add("installation_errors_appstatus", "Installation error", "installation_errors_appstatus", p => p.StatusInstallationErrors, new[] { error });
            add("hardware_mechanical_errors_appstatus", "Hardware/mechanical error", "hardware_mechanical_errors_appstatus", p => p.StatusHardwareErrors, new[] { error });
            add("miscellaneous_errors_appstatus", "Miscellaneous error", "miscellaneous_errors_appstatus", p => p.StatusMiscErrors, new[] { error });
            return items;
        }

        /// <summary>
        /// The alerts that are on in status. With send.replace_drum.once_for_allcolor the drums of
        /// all colors make one "Replace drum" alert.
        /// </summary>
        private static List<StatusItem> GetActiveAlerts(Dictionary<string, string> status, bool drumOnceForAllColor)
        {
            // Example: if "cover_open_appstatus" holds the error label and
            // "inktoner_c_devicestatus" holds near ended, the result is [Toner/Ink low (Cyan),
            // Cover open] in table order.
            var active = StatusItems.Where(x => status.ContainsKey(x.StatusKey) && x.Values.Contains(status[x.StatusKey])).ToList();
            // The pattern also matches the color-less "drum_appstatus_ended" item, so with cyan
            // and magenta drums ended both color items and any color-less one are removed (count 2
            // or 3) and exactly one "Replace drum" item is added back at the end.
            if (drumOnceForAllColor && active.RemoveAll(x => x.AlertKey.StartsWith("drum_", StringComparison.Ordinal) && x.AlertKey.EndsWith("_appstatus_ended", StringComparison.Ordinal)) > 0)
            {
                active.Add(StatusItems.First(x => x.AlertKey == DeviceStatusConstants.DevicestatusConstants.DrumAppstatusEnded));
            }

            return active;
        }

        private static void SendStatusMail(DeviceStatusMainResult result, ConfigurationControl config, ConfigurationDeviceStatusEmailProfile profile, MachineData dev,
            Dictionary<string, string> status, List<StatusItem> alerts, bool resolved, List<string> recipients, bool isTest)
        {
            // A real run with nothing new to report sends nothing; a test always sends.
            if (!alerts.Any() && !isTest)
            {
                return;
            }

            // Without a sender address nothing is sent and no SmtpResult entry is made for this
            // device and profile.
            if (string.IsNullOrEmpty(config.SectionDeviceStatus.EmailFrom))
            {
                ApplicationLogger.Error(LogCategory.DeviceStatus, "Can't send email because of not setting \"From\" E-mail setting.");
                return;
            }

            // A profile without its own subject falls back to the default one for started or
            // resolved mails.
            var subject = (isTest ? TestSubjectPrefix : string.Empty)
                + (resolved ? profile.SubjectResolved ?? DefaultStatusResolvedSubject : profile.Subject ?? DefaultStatusSubject);
            var body = profile.Format == DeviceStatusEmailFormat.Xml ? GetStatusXml(dev, status, alerts, resolved) : GetStatusText(dev, status, alerts, resolved);
            foreach (var to in recipients.Where(x => !string.IsNullOrEmpty(x)).Distinct())
            {
                // The key joins device, profile, address and ":resolved" so the start and the
                // resolved mail to one address in one run both keep their result.
                result.SmtpResult[dev.MachineId + ":" + profile.Name + ":" + to + (resolved ? ":resolved" : string.Empty)] =
                    SendMail(LogCategory.DeviceStatus, subject, body, config.SectionDeviceStatus.EmailFrom, to, profile.Lang, config, null);
            }
        }

        private static List<Tuple<string, string>> GetStatusDeviceInfo(MachineData dev, Dictionary<string, string> status)
        {
            string pageCount;
            // A missing page count leaves pageCount null, shown as an empty string.
            status.TryGetValue(DeviceStatusConstants.DevicestatusConstants.TotalPageCount, out pageCount);
            return new List<Tuple<string, string>>
            {
                Tuple.Create("ModelName", dev.ModelName),
                Tuple.Create("SerialNumber", dev.Serial),
                Tuple.Create("IPAddress", dev.CommunicationType == CommunicationType.Usb ? "USB" : dev.Ip),
                Tuple.Create("NodeName", dev.NodeName),
                Tuple.Create("Location", dev.Location),
                Tuple.Create("Contact", dev.Contact),
                Tuple.Create("PageCount", pageCount ?? string.Empty),
                Tuple.Create("Date", DateTime.Now.ToString(CommonUtil.CommonDateFormat, new CultureInfo("en-US"))),
            };
        }

        /// <summary>
        /// Example with one alert, not resolved: "Status:", "  Cover open", an empty line, then
        /// "ModelName: ..." and the other device lines.
        /// </summary>
        private static string GetStatusText(MachineData dev, Dictionary<string, string> status, List<StatusItem> alerts, bool resolved)
        {
            var body = new StringBuilder();
            body.AppendLine(resolved ? "Resolved:" : "Status:");
            alerts.ForEach(x => body.AppendLine("  " + x.Label));
            if (!alerts.Any()) body.AppendLine("  No error");
            body.AppendLine();
            GetStatusDeviceInfo(dev, status).ForEach(x => body.AppendLine(x.Item1 + ": " + x.Item2));
            return body.ToString();
        }

        /// <summary>
        /// Device data first, then an Alerts element holding one Alert per item, each with its key
        /// attribute and label text.
        /// </summary>
        private static string GetStatusXml(MachineData dev, Dictionary<string, string> status, List<StatusItem> alerts, bool resolved)
        {
            var root = new XElement("DeviceStatus", new XAttribute("resolved", resolved ? "true" : "false"));
            GetStatusDeviceInfo(dev, status).ForEach(x => root.Add(new XElement(x.Item1, x.Item2 ?? string.Empty)));
            root.Add(new XElement("Alerts", alerts.Select(x => new XElement("Alert", new XAttribute("key", x.AlertKey), x.Label))));
            // The declaration's string form is put in front because converting the element to a
            // string alone writes no XML declaration.
            return new XDeclaration("1.0", "UTF-8", null) + Environment.NewLine + root;
        }

        #endregion

        #region Connection error

        /// <summary>
        /// Mails [ConnectionErrorDevice] email.to the monitored devices that have not answered for
        /// connection_error_duration_day days and were not mailed yet, then saves their marks.
        /// refresh first reads the connection state of the devices of target again.
        /// </summary>
        public static Task<Tuple<ControllerError, ConnectionErrorDeviceResult>> DoConnectionErrorScenario(ConfigurationControl config, bool refresh = false, RefreshTarget target = RefreshTarget.Network)
        {
            // Always waits for the semaphore, since the connection-error mail has no GUI that
            // could retry.
            return RunLocked(true, "ConnectionError", new ConnectionErrorDeviceResult(), async () =>
            {
                var devList = LoadDeviceList();
                if (refresh)
                {
                    // Built without a cancellation token, so the refresh here cannot be canceled.
                    var param = new DiscoverParam<int> { Timeout = config.SectionDeviceTarget.Timeout, MaxTask = config.SectionEtc.MaxTask };
                    var found = await DeviceRefresh.RefreshDevices(devList.Values.ToList(), param, config, target);
                    CommonUtil.ChangeMainListStatus(found, devList, target);
                    // The refreshed list is saved and reloaded before ConnectionErrorDeviceMain
                    // runs.
                    SaveDeviceList(devList.Values);
                }

                var result = ConnectionErrorDevice.ConnectionErrorDeviceMain(config);
                // The devices handed back carry their new mail marks; they go into the manager and
                // are written by the parameterless save.
                result.Item2.ForEach(x => MachineBasicInfoManager.Instance.AddOrUpdate(x));
                SaveDeviceList();
                return result.Item1;
            });
        }

        #endregion

        #region Proxy

        /// <summary>
        /// Collects the proxy MIB data of the monitored devices (all devices with monitoredOnly
        /// false) into ProxyMib.data, answering as proxyModelName, and marks the devices that
        /// answered as connected in the proxy device list.
        /// </summary>
        public static Task<Tuple<ControllerError, List<ProxyMibDataCollectorMainResult>>> UpdateProxyMibDb(bool trywait, bool monitoredOnly, string proxyModelName)
        {
            return RunLocked(trywait, "UpdateProxyMibDb", new List<ProxyMibDataCollectorMainResult>(), async () =>
            {
                var results = await ProxyMibDataCollectorMain.UpdateProxyMibDb(monitoredOnly, proxyModelName);
                // A device counts as answered unless it has no machine id or its collection ended
                // in ConnectionError or InternalErrorUnknown; any other status counts.
                var answered = results.Where(x => !string.IsNullOrEmpty(x.MachineId)
                    && x.CollectorResult.Status != ProxyMibDataCollectorStatus.ConnectionError
                    && x.CollectorResult.Status != ProxyMibDataCollectorStatus.InternalErrorUnknown).Select(x => x.MachineId).ToList();
                var infos = MachineBasicInfoManager.Instance;
                // Works on the manager as already loaded; this job does not load the device list
                // first.
                foreach (var dev in infos.GetAll().Where(x => answered.Contains(x.MachineId)))
                {
                    UpdateConnection(dev, true, false);
                    infos.AddOrUpdate(dev);
                }

                // The proxy list files are written only when some device answered, and they are
                // always the proxy ones, whatever the mode.
                if (answered.Any())
                {
                    infos.SaveCsv(ProxyMachineInfoFile + ".csv");
                    infos.Save(ProxyMachineInfoFile);
                }

                return results;
            });
        }

        /// <summary>
        /// Writes the location and contact of each device into ProxyMib.data as the sysLocation and
        /// sysContact the proxy answers with.
        /// </summary>
        public static void SaveLocationContactToProxyMibDb(List<MachineData> devices)
        {
            // A device that cannot be stored is logged and the loop goes on with the next one.
            foreach (var dev in devices)
            {
                var oids = new List<OidData>
                {
                    GetStringOid(MibUtil.MibId.SysLocation, dev.Location),
                    GetStringOid(MibUtil.MibId.SysContact, dev.Contact)
                };
                if (!DeviceProxyMibDataManager.Instance.SetAfterMibDbLoad(dev.MachineId, oids))
                {
                    ApplicationLogger.Error(LogCategory.Proxy, "Can't save location and contact of {0}.", dev.MachineId);
                }
            }
        }

        private static OidData GetStringOid(MibUtil.MibId id, string value)
        {
            // A null location or contact is stored as an empty string with an empty HexVal.
            value = value ?? string.Empty;
            return new OidData
            {
                Oid = MibUtil.ConvertMibId2Oid(id),
                MessType = (int)MessNum.STRING,
                Ostring = value,
                HexVal = BitConverter.ToString(Encoding.UTF8.GetBytes(value)).Replace("-", string.Empty)
            };
        }

        #endregion

        #region Common

        /// <summary>
        /// Takes the controller semaphore, runs job and releases it. A job that throws is logged
        /// and reported as Unknown with the empty result.
        /// </summary>
        private static async Task<Tuple<ControllerError, T>> RunLocked<T>(bool trywait, string name, T empty, Func<Task<T>> job)
        {
            // TryWait(true) waits for the semaphore; TryWait(false) gives up after the short wait
            // the class summary gives.
            if (!ControllerSemaphore.Instance.TryWait(trywait))
            {
                ApplicationLogger.Inform(LogCategory.Run, "{0}: another task is running.", name);
                // The caller's empty object is returned as is, so callers always get a result of
                // the expected type.
                return Tuple.Create(new ControllerError(ControllerError.Type.CannotLock), empty);
            }

            try
            {
                ApplicationLogger.Inform(LogCategory.Run, "{0} started.", name);
                // Awaited inside the try so a job's exception, thrown at once or later, is caught
                // here.
                var result = await job();
                ApplicationLogger.Inform(LogCategory.Run, "{0} finished.", name);
                return Tuple.Create(new ControllerError(ControllerError.Type.Success), result);
            }
            catch (OperationCanceledException)
            {
                ApplicationLogger.Inform(LogCategory.Run, "{0} canceled.", name);
                throw;
            }
            catch (Exception e)
            {
                // The whole exception, stack trace included, goes into the application log.
                ApplicationLogger.Error(LogCategory.Run, "{0} failed: {1}", name, e);
                return Tuple.Create(new ControllerError(ControllerError.Type.Unknown), empty);
            }
            finally
            {
                // Runs on every path, including the rethrown cancellation.
                ControllerSemaphore.Instance.Release();
            }
        }

        /// <summary>
        /// Runs read for every device: network devices up to maxTask at once, USB devices one after
        /// another. A read that has no scenario for the device gives null.
        /// </summary>
        private static async Task<List<Tuple<MachineData, T>>> ForEachDevice<T>(List<MachineData> devices, int maxTask, Func<MachineData, Task<T>> read) where T : class
        {
            // A maxTask of 0 or below still allows one network read at a time. Example: maxTask 4
            // with ten network devices keeps at most four reads running.
            var network = new SemaphoreSlim(Math.Max(1, maxTask));
            var usb = new SemaphoreSlim(1);
            // Every device starts at once and waits at its gate; USB devices wait on their own
            // gate of one, so they never block the network reads.
            var reads = devices.Select(async dev =>
            {
                var gate = dev.CommunicationType == CommunicationType.Usb ? usb : network;
                await gate.WaitAsync();
                try
                {
                    // StartNew does not unwrap, so a read without a scenario stays a null task.
                    var task = await Task.Factory.StartNew(() => read(dev), CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
                    // The outer await gives the Task that read returned, or null when read had no
                    // scenario; only a real task is awaited for the result.
                    return Tuple.Create(dev, task == null ? null : await task);
                }
                finally
                {
                    // Released in finally so a throwing read frees its slot; the exception then
                    // comes out of Task.WhenAll.
                    gate.Release();
                }
            });
            return (await Task.WhenAll(reads)).ToList();
        }

        /// <summary>
        /// answered takes precedence over lost. When neither is set nothing is changed and nothing
        /// is written back to the manager.
        /// </summary>
        private static void UpdateConnection(MachineData dev, bool answered, bool lost)
        {
            if (answered)
            {
                dev.Connected = true;
                dev.LastUpdateDate = DateTime.Now;
                // Mailed again when it is lost the next time.
                dev.SendConnectionError = false;
            }
            else if (lost)
            {
                dev.Connected = false;
            }

            if (answered || lost)
            {
                MachineBasicInfoManager.Instance.AddOrUpdate(dev);
            }
        }

        private static SnmpConfig GetSnmpConfig(ConfigurationControl config)
        {
            var snmpcfg = new SnmpConfig();
            config.SectionEtc.ConvertToSnmpConfig(snmpcfg);
            return snmpcfg;
        }

        private static string GetDeviceListFile()
        {
            // The mode decides which of the two device list files every load and save uses.
            return CommonUtil.GetMode() == CommonUtil.Mode.Proxy ? ProxyMachineInfoFile : MachineInfoFile;
        }

        /// <summary>
        /// Loads the device list of the current mode (user folder) and returns it by machine id.
        /// </summary>
        private static Dictionary<string, MachineData> LoadDeviceList()
        {
            try
            {
                // Reading from the user folder of the current mode replaces what the manager holds
                // when it succeeds.
                MachineBasicInfoManager.Instance.Load(GetDeviceListFile());
            }
            catch (Exception e)
            {
                // As in the GUI, an unreadable list leaves the one already loaded.
                ApplicationLogger.Warning(LogCategory.Run, "Can't load the device list: {0}", e.Message);
            }

            var devList = new Dictionary<string, MachineData>();
            // The indexer is used, so a machine id listed twice keeps its last entry instead of
            // throwing.
            MachineBasicInfoManager.Instance.GetAll().ForEach(x => devList[x.MachineId] = x);
            return devList;
        }

        /// <summary>
        /// Makes the saved device list of the current mode exactly these devices and loads it
        /// back, so devices left out are gone from it.
        /// </summary>
        private static void SaveDeviceList(IEnumerable<MachineData> devices)
        {
            var file = GetDeviceListFile();
            var list = new Dictionary<string, MachineData>();
            foreach (var dev in devices)
            {
                // Repeated machine ids collapse to the last device given.
                list[dev.MachineId] = dev;
            }

            ManagerUtils.Save(file, list);
            // Reloaded so the manager holds exactly the saved devices; the CSV copy is then
            // written from that reloaded list.
            MachineBasicInfoManager.Instance.Load(file);
            MachineBasicInfoManager.Instance.SaveCsv(file + ".csv");
        }

        private static void SaveDeviceList()
        {
            var file = GetDeviceListFile();
            // Writes whatever the manager holds, including devices updated through AddOrUpdate
            // since the last load.
            MachineBasicInfoManager.Instance.SaveCsv(file + ".csv");
            MachineBasicInfoManager.Instance.Save(file);
        }

        private static SmtpWrapperResult SendMail(LogCategory category, string subject, string body, string from, string to, DeviceStatusEmailLanguage lang, ConfigurationControl config, string attachedFile)
        {
            // Item1 of DoSend's result is the SMTP outcome; the rest is not used.
            var result = EmailUtil.DoSend(subject, body, from, to, lang, config, attachedFile).Item1;
            var text = string.Format("Sending email [{0}]: {1} To: {2}", subject, result.ToLoggerString(), to);
            // Success is logged as information, every other outcome as an error, and the outcome
            // goes back to fill the job's SmtpResult.
            if (result == SmtpWrapperResult.Success)
            {
                ApplicationLogger.Inform(category, "{0}", text);
            }
            else
            {
                ApplicationLogger.Error(category, "{0}", text);
            }

            return result;
        }

        #endregion
    }
}
