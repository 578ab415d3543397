/*
 * Writes application log entries as HTML table rows into one log file, choosing between a primary
 * and a fallback folder, and moves old entries into monthly archive files. Init stores the caller
 * name and both folder paths and must run first. Every public writer goes through LogDecorator,
 * which takes ApplicationLoggerSemaphore's lock, picks the folder through CheckAvailableLogFile,
 * opens the shared _log writer, runs the write action and then rotates. Each row carries a seconds
 * timestamp in its datetime attribute, and both rotation and the merge of two log files parse that
 * timestamp back out. CheckAvailableLogFile can create folders and files and can merge a fallback
 * log into the primary one, so even path queries have side effects.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;
using System.Globalization;
using System.Runtime.CompilerServices;
using BelriRo.Utils.CommonLib.Utility;
using BelriRo.Utils.APPLib.Ini;

namespace BelriRo.Utils.APPLib.ApplicationLog
{
    public static class ApplicationLogger
    {
        /// <summary>
        /// Result of a folder check as callers see it: FolderAccessWarning means the primary log
        /// file is read-only but the fallback folder works. NoSpecifiedFolder means the primary
        /// path is empty or failed in another way while the fallback works. Error means neither
        /// folder is usable or an exception escaped the action.
        /// </summary>
        public enum IsFolderAccessResult
        {
            Success,
            NoSpecifiedFolder,
            FolderAccessWarning,
            Error
        }

        /// <summary>
        /// Per-folder outcome from IsAvailable; CheckAvailableLogFile combines the results for both
        /// folders into an IsFolderAccessResult.
        /// </summary>
        private enum IsAvailableResult
        {
            Success,
            AccessError,
            NullOrEmptyError,
            Error
        }

        /// <summary>
        /// GetFilePath, IsAvailable and MakeLogPath build the log file path from it.
        /// </summary>
        public const string LogFilename = @"Application.log.html";
        /// <summary>
        /// Its length, 16 characters, is the offset at which CanbeDeleted reads the year and month
        /// digits of an archive file name.
        /// </summary>
        private const string RotatedApplicationLogPrefix = @"Application.log.";
        /// <summary>
        /// An entry whose timestamp is at least this many days old (30 × 86400 = 2,592,000 seconds)
        /// leaves the live log and goes to a monthly archive.
        /// </summary>
        private const int RotationDay = 30;
        /// <summary>
        /// An archive file whose month lies more than this many months before the current month is
        /// deleted.
        /// </summary>
        private const int RotationMonth = 6;
        /// <summary>
        /// Last result from Init or ChangeFolder; BaseDecorator returns it, while LogDecorator
        /// reports only Success or Error.
        /// </summary>
        private static IsFolderAccessResult _folderAccessResult = IsFolderAccessResult.Success;

        /// <summary>
        /// Written into every log row, in square brackets after the level.
        /// </summary>
        public static string CallerName;
        public static string LogFolderPath1St;
        public static string LogFolderPath2Nd;

        /// <summary>
        /// Timestamp, in GetNow seconds, of the last rotation or of Init; RotateIfNeeded does its
        /// work only once 86400 seconds have passed since it.
        /// </summary>
        private static long _rotateDt;
        /// <summary>
        /// Single writer shared by every method that writes; IsAvailable, AppendDeleteFile and
        /// RotateIfNeeded each reassign and dispose it, so none of them may run while a caller is
        /// still writing through an earlier instance.
        /// </summary>
        private static StreamWriter _log;

        // 機種別分岐用
        private const int OsAnyserver = 29;

        /// <summary>
        /// Keys have the form 'major.minor_SERVER' or 'major.minor_WS', as built by LogOsVersion; a
        /// key that is not present is logged as 'Unknown OS'.
        /// </summary>
        private static readonly Dictionary<string, string> VerOsDic = new Dictionary<string, string>()
        {
            {"10.0_WS", "Windows 10"},
            {"10.0_SERVER", "Windows Server2016"},
            {"6.3_WS", "Window 8.1"},
            {"6.3_SERVER", "Windows Servev2012 R2"},
            {"6.2_WS", "Windows 8"},
            {"6.2_SERVER", "Windows 2012"},
            {"6.1_WS", "Windows 7"},
            {"6.1_SERVER", "Windows Server 2008 R2"},
        };

        //*************** Public Methods
        /// <summary>
        ///     ログ用フォルダを調べ、ログファイルが書き込み可能なことを確認、なければ作成する
        /// </summary>
        /// <addition>引数でチェックするフォルダを指定。</addition>
        /// <result>IsFolderAccessResult enum
        /// Error 未指定・エラー
        /// AccessWarning Access権限エラー。ただし代替フォルダの指定がある
        /// </result>
        public static IsFolderAccessResult Init(string caller, string logFolderPath1St,
            string logFolderPath2Nd) => BaseDecorator(() =>
        {
            // These statics are shared by all later calls, so calling Init again replaces the
            // paths and caller name for every user.
            CallerName = caller;
            LogFolderPath1St = logFolderPath1St;
            LogFolderPath2Nd = logFolderPath2Nd;
            // Setting this to now means the first rotation can happen only a day after Init,
            // unless SetRotateDt moves it back.
            _rotateDt = GetNow();

            // This check can create the primary folder and an empty log file, or merge an existing
            // fallback log into the primary one.
            _folderAccessResult = CheckAvailableLogFile();
        });

        /// <summary>
        ///     ログフォルダを指定する
        /// </summary>
        /// <addition>
        ///     指定ログフォルダがログを書き込み可能でない場合、書き込み可能な代替フォルダにログを書き込む。
        ///     指定ログフォルダ・代替フォルダのいずれにも書き込めない場合はエラーを返す。
        ///     代替フォルダのみに書き込み可能な場合は警告を返す。
        /// </addition>
        /// <result>IsFolderAccessResult enum
        /// Success 成功
        /// AccessWarning アクセス警告。代替フォルダで処理を継続する。ユーザは指定フォルダへのアクセス権を確認すること。
        /// </result>
        // メーター読取ツールで使われる。ログフォルダを変更し、古いフォルダからログを削除する
        public static IsFolderAccessResult ChangeFolder(string logFolderPath1St, string logFolderPath2Nd)
            => BaseDecorator(() =>
            {
                // Stays null when the old paths yield NoSpecifiedFolder or Error, or when the
                // check throws; in those cases no old log is moved.
                string logFolderPast = null;
                // This check runs against the old paths still held in the statics, before they are
                // replaced below; a failure here is swallowed so the switch still proceeds.
                try
                {
                    _folderAccessResult = CheckAvailableLogFile();
                    if (_folderAccessResult == IsFolderAccessResult.Success)
                    {
                        logFolderPast = LogFolderPath1St;
                    }
                    else if (_folderAccessResult == IsFolderAccessResult.FolderAccessWarning)
                    {
                        logFolderPast = LogFolderPath2Nd;
                    }
                }
                catch
                {
                    ;
                }

                LogFolderPath1St = logFolderPath1St;
                LogFolderPath2Nd = logFolderPath2Nd;

                string logFolderNew = string.Empty;
                // The check on the new paths also creates the new log file if it is missing, so
                // AppendDeleteFile below finds a file to read.
                _folderAccessResult = CheckAvailableLogFile();
                // NoSpecifiedFolder and FolderAccessWarning both resolve to the new fallback path;
                // on Error, logFolderNew stays empty.
                if (_folderAccessResult == IsFolderAccessResult.Success)
                {
                    logFolderNew = LogFolderPath1St;
                }
                else if (_folderAccessResult == IsFolderAccessResult.FolderAccessWarning ||
                         _folderAccessResult == IsFolderAccessResult.NoSpecifiedFolder)
                {
                    logFolderNew = LogFolderPath2Nd;
                }

                // The old log is merged into the new location and deleted only when it exists and
                // the resolved folder has changed. For example, when the primary moves from folder
                // A to folder B, A's entries are merged into B's file by timestamp.
                if (logFolderPast != null && File.Exists(MakeLogPath(logFolderPast)) && logFolderNew != logFolderPast)
                {
                    AppendDeleteFile(MakeLogPath(logFolderNew), MakeLogPath(logFolderPast));
                }

                // Rotation obeys the one-day gate in _rotateDt, so right after Init it usually
                // does nothing.
                RotateIfNeeded(logFolderNew);
            });


        /// <summary>
        /// Writes one block of environment rows, all tagged Inform and BasicInfo: local time, OS,
        /// .NET release, network interfaces and application details.
        /// </summary>
        public static IsFolderAccessResult LogBasicInfo() => LogDecorator(() =>
        {
            // The invariant culture makes this timestamp read the same whatever the thread's
            // culture is.
            WriteBasicInfoLine(DateTime.Now.ToString(CultureInfo.InvariantCulture));
            LogOsVersion();
            WriteBasicInfoLine(".Net: {0}", GetDotNetVer());
            LogNetworkInfo();
            WriteBasicInfoLine(@"App: {0} Version {1}", AppInfo.GetProductName(),
                AppInfo.GetProductVersion());
            WriteBasicInfoLine(@"App Path: {0}", AppInfo.GetInstallationFolder() ?? "(Unknown)");
            WriteBasicInfoLine(@"App Mode: {0}", AppInfo.GetMode() ?? "(Unknown)");
        });


        /// <summary>
        /// Each ini line is passed as an argument to a '{0}' format, so any braces inside the line
        /// are written unchanged.
        /// </summary>
        public static IsFolderAccessResult LogIni(ConfigurationControl cc) => LogDecorator(() =>
        {
            WriteLine(LogLevel.Inform, LogCategory.Config, "IniFile:");
            cc.IniFileLines.ToList().ForEach(l => WriteLine(LogLevel.Inform, LogCategory.Config, "{0}", l));
        });

        /// <summary>
        /// Produces the same output as the overload above, for the proxy configuration type.
        /// </summary>
        public static IsFolderAccessResult LogIni(ConfigurationControlProxy cc) => LogDecorator(() =>
        {
            WriteLine(LogLevel.Inform, LogCategory.Config, "IniFile:");
            cc.IniFileLines.ToList().ForEach(l => WriteLine(LogLevel.Inform, LogCategory.Config, "{0}", l));
        });

        /// <summary>
        /// Identical in output to the LogIni overload that takes ConfigurationControlProxy.
        /// </summary>
        public static IsFolderAccessResult LogProxyIni(ConfigurationControlProxy cc) => LogDecorator(() =>
        {
            WriteLine(LogLevel.Inform, LogCategory.Config, "IniFile:");
            cc.IniFileLines.ToList().ForEach(l => WriteLine(LogLevel.Inform, LogCategory.Config, "{0}", l));
        });


        /// <summary>
        /// format and pp go to string.Format; a malformed format throws inside the action, and the
        /// call returns Error.
        /// </summary>
        public static IsFolderAccessResult LogMsg(LogLevel logLevel, LogCategory logCategory, string format,
            params object[] pp) => LogDecorator(() => { WriteLine(logLevel, logCategory, format, pp); });

        /// <summary>
        /// Each entry is itself used as a format string with no arguments, so any brace in it must
        /// form a valid placeholder. A FormatException stops the remaining entries, and the call
        /// returns Error.
        /// </summary>
        public static IsFolderAccessResult LogMsg(LogLevel logLevel, LogCategory logCategory, List<string> formats) =>
            LogDecorator(() => { formats.ForEach(s => WriteLine(logLevel, logCategory, s)); });

        /// <summary>
        /// Inform, Error and Warning discard the IsFolderAccessResult that LogMsg returns.
        /// </summary>
        public static void Inform(LogCategory logCategory, string format, params object[] pp)
        {
            LogMsg(LogLevel.Inform, logCategory, format, pp);
        }

        public static void Inform(LogCategory logCategory, List<string> formats)
        {
            LogMsg(LogLevel.Inform, logCategory, formats);
        }

        public static void Error(LogCategory logCategory, string format, params object[] pp)
        {
            LogMsg(LogLevel.Error, logCategory, format, pp);
        }

        public static void Warning(LogCategory logCategory, string format, params object[] pp)
        {
            LogMsg(LogLevel.Warning, logCategory, format, pp);
        }

        /// <summary>
        /// Returns the primary folder only when the check succeeds and the fallback path otherwise,
        /// even on Error; '(Unknown)' is returned only if the check throws.
        /// </summary>
        public static string GetFolderPath()
        {
            using (ApplicationLoggerSemaphore s = new ApplicationLoggerSemaphore())
            {
                s.Lock();
                try
                {
                    return CheckAvailableLogFile() == IsFolderAccessResult.Success ? LogFolderPath1St : LogFolderPath2Nd;
                }
                catch (Exception)
                {
                    return "(Unknown)";
                }
            }
        }

        /// <summary>
        /// Makes the same choice as GetFolderPath but returns the full file path built by
        /// MakeLogPath.
        /// </summary>
        public static string GetFilePath()
        {
            using (ApplicationLoggerSemaphore s = new ApplicationLoggerSemaphore())
            {
                s.Lock();
                try
                {
                    return CheckAvailableLogFile() == IsFolderAccessResult.Success
                        ? MakeLogPath(LogFolderPath1St)
                        : MakeLogPath(LogFolderPath2Nd);
                }
                catch (Exception)
                {
                    return "(Unknown)";
                }
            }
        }

        /// <summary>
        /// Runs a configuration action under the lock and returns the stored _folderAccessResult,
        /// so the action has to refresh that field itself; any exception becomes Error.
        /// </summary>
        public static IsFolderAccessResult BaseDecorator(Action action,
            [CallerMemberName] string callerMethod = "Unknown")
        {
            // 排他制御
            using (ApplicationLoggerSemaphore s = new ApplicationLoggerSemaphore())
            {
                s.Lock();
                try
                {
                    action();
                    return _folderAccessResult;
                }
                catch (Exception)
                {
                    return IsFolderAccessResult.Error;
                }
            }
        }

        /// <summary>
        /// Any exception from the check, the writer or the action becomes Error; otherwise the
        /// result is Success, even when the fallback folder was used.
        /// </summary>
        public static IsFolderAccessResult LogDecorator(Action action, [CallerMemberName] string callerMethod = "Unknown")
        {
            // 排他制御
            using (ApplicationLoggerSemaphore s = new ApplicationLoggerSemaphore())
            {
                s.Lock();
                try
                {
                    // ログファイルが書き込み可能なことを確認
                    string logFolderPath =
                        (CheckAvailableLogFile() == IsFolderAccessResult.Success ? LogFolderPath1St : LogFolderPath2Nd);
                    // Append mode keeps earlier rows; the action writes through _log while this
                    // instance is open.
                    using (_log = new StreamWriter(MakeLogPath(logFolderPath), true))
                    {
                        action();
                    }

                    // Rotation runs after the writer is closed because it rereads and overwrites
                    // the same file and reassigns _log.
                    RotateIfNeeded(logFolderPath);
                    return IsFolderAccessResult.Success;
                }
                catch (Exception)
                {
                    return IsFolderAccessResult.Error;
                }
            }
        }

        //*************** Private Methods 
        /// <summary>
        ///     OSのバーションをログに書く
        /// </summary>
        private static void LogOsVersion()
        {
            OperatingSystem os = Environment.OSVersion;
            // NativeMethods.IsOS with OsAnyserver decides whether the key ends in SERVER or WS;
            // for example, version 6.1 on a workstation gives the key '6.1_WS'.
            string serverWs = NativeMethods.IsOS(OsAnyserver) ? "SERVER" : "WS";
            string osVersion = $@"{os.Version.Major}.{os.Version.Minor}_{serverWs}";
            WriteBasicInfoLine("OS: {0} {1} ({2})", (VerOsDic.ContainsKey(osVersion) ? VerOsDic[osVersion] : "Unknown OS"),
                Environment.Is64BitOperatingSystem ? "64bit" : "32bit",
                Environment.OSVersion.VersionString);
        }

        /// <summary>
        ///     ネットワークインターフェイスに関する情報をログに書く
        /// </summary>
        private static void LogNetworkInfo()
        {
            WriteBasicInfoLine("=== Network Information ===");
            WriteBasicInfoLine("Hostname: {0}", System.Net.Dns.GetHostName());
            System.Net.NetworkInformation.NetworkInterface[] nis =
                System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
            // i advances only after the loopback and tunnel skip, so listed interfaces are
            // numbered without gaps.
            int i = 1;
            foreach (System.Net.NetworkInformation.NetworkInterface ni in nis)
            {
                if (ni.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Loopback ||
                    ni.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Tunnel)
                {
                    continue;
                }

                WriteBasicInfoLine("#{0}: Name: {1}", i, ni.Name);
                WriteBasicInfoLine("#{0}: Description: {1}", i, ni.Description);
                WriteBasicInfoLine("#{0}: Type: {1}", i, ni.NetworkInterfaceType.ToString());
                WriteBasicInfoLine("#{0}: MAC address:{1}", i, ni.GetPhysicalAddress());

                System.Net.NetworkInformation.IPInterfaceProperties ip = ni.GetIPProperties();
                if (ip != null)
                {
                    WriteBasicInfoLine("#{0}: DnsSuffix:{1}", i, ip.DnsSuffix);
                    // p4 is null when the interface does not support IPv4, and the DHCP row then
                    // shows an empty value.
                    System.Net.NetworkInformation.IPv4InterfaceProperties p4 =
                        ni.Supports(System.Net.NetworkInformation.NetworkInterfaceComponent.IPv4) ? ip.GetIPv4Properties() : null;
                    WriteBasicInfoLine("#{0}: DHCP enabled:{1}", i, p4?.IsDhcpEnabled);

                    foreach (System.Net.NetworkInformation.UnicastIPAddressInformation uni in ip.UnicastAddresses)
                    {
                        WriteBasicInfoLine("#{0}: Unicast address: {1}", i, uni.Address);
                        WriteBasicInfoLine("#{0}: IPv4Mask: {1}", i, uni.IPv4Mask);
                    }

                    foreach (System.Net.IPAddress dns in ip.DnsAddresses)
                    {
                        WriteBasicInfoLine("#{0}: DNS:{1}", i, dns);
                    }

                    foreach (System.Net.IPAddress dhcp in ip.DhcpServerAddresses)
                    {
                        WriteBasicInfoLine("#{0}: DHCP:{1}", i, dhcp);
                    }

                    foreach (System.Net.NetworkInformation.GatewayIPAddressInformation gate in
                        ip.GatewayAddresses)
                    {
                        WriteBasicInfoLine("#{0}: Gateway:{1}", i, gate?.Address);
                    }

                    foreach (System.Net.IPAddress wins in ip.WinsServersAddresses)
                    {
                        WriteBasicInfoLine("#{0}: WINS:{1}", i, wins);
                    }
                }

                i++;
            }
        }

        /// <summary>
        ///     .Net Frameworkのバージョンを取得する
        /// </summary>
        /// <returns>.Net Frameworkのバージョン</returns>
        private static string GetDotNetVer()
        {
            // Reads the Release value under the 32-bit view of the local machine hive; if the key
            // or the value is absent, the null-conditional check returns the not-detected text.
            using (Microsoft.Win32.RegistryKey ndpKey = Microsoft.Win32.RegistryKey
                       .OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32)
                       .OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\"))
            {
                // .Net 4.5未対応など
                if (ndpKey?.GetValue("Release") == null)
                {
                    return "Version 4.5 or later is not detected.";
                }

                // The cast requires the stored value to be an int; any other type throws, and the
                // surrounding LogDecorator turns that into Error.
                int releaseKey = (int)ndpKey.GetValue("Release");
                // Thresholds are tested from highest to lowest, so the first match wins; for
                // example, a Release of 379893 fails the first test and returns '4.5.2 or later'.
                if (releaseKey >= 393295)
                {
                    return "4.6 or later";
                }

                if (releaseKey >= 379893)
                {
                    return "4.5.2 or later";
                }

                if (releaseKey >= 378675)
                {
                    return "4.5.1";
                }

                if (releaseKey >= 378389)
                {
                    return "4.5";
                }

                // 上記以外 (不明)
                return "No 4.5 or later version detected";
            }
        }

        /// <summary>
        ///     1ヶ月・6ヶ月経過したログファイルを退避・削除する
        /// </summary>
        /// <param name="folderPath">処理対象のログファイルを含むフォルダ</param>
        private static void RotateIfNeeded(string folderPath)
        {
            // now and the stored timestamps share GetNow's unit, seconds counted from DateTime's
            // zero point in local time, so their difference is elapsed seconds.
            long now = GetNow();

            // 本日、ログローテート済みなら何もしない。
            if (now - _rotateDt < 1 * 24 * 3600)
            {
                return;
            }

            string[] lines;
            using (StreamReader sr = new StreamReader(MakeLogPath(folderPath)))
            {
                // Rows are split on CRLF; lines without a datetime attribute, including the old
                // header, are dropped by the regex test below, and a new header is written.
                lines = sr.ReadToEnd().Split(new[] {"\r\n"}, StringSplitOptions.RemoveEmptyEntries);
            }

            // The pattern needs the space that WriteLineHead writes after the closing quote; the
            // lazy digit group still captures every digit because a quote must follow it.
            Regex reg = new Regex(@"<tr datetime=""(?<timestamp>\d+?)"" ");

            // 過去のログを月別バケットに分割、現在のログはcurrentLogListに入れる。
            Dictionary<string, List<string>> monthYearLogList = new Dictionary<string, List<string>>();
            List<string> currentLogList = new List<string>();
            lines.ToList().ForEach(l =>
            {
                Match m = reg.Match(l);
                if (!m.Success)
                {
                    return;
                }

                // For example, a row written 2,592,000 seconds or more before now goes into the
                // archive bucket keyed by its yyyyMM, while a younger row stays in the live file.
                if (now - long.Parse(m.Groups["timestamp"].Value) < RotationDay * 24 * 3600)
                {
                    currentLogList.Add(l);
                }
                else
                {
                    // 現在より過去のログは月別バケットに入れる
                    DateTime dt = GetDataTime(long.Parse(m.Groups["timestamp"].Value));
                    if (!monthYearLogList.ContainsKey(dt.ToString(@"yyyyMM")))
                    {
                        monthYearLogList.Add(dt.ToString(@"yyyyMM"), new List<string>());
                    }

                    monthYearLogList[dt.ToString(@"yyyyMM")].Add(l);
                }
            });

            // 現在のログを新しいログファイルに書くと同時に、過去のログを分割対象外のファイルに書く。
            using (_log = new StreamWriter(MakeLogPath(folderPath), false))
            {
                // The live file is truncated and rebuilt from a header plus only the recent rows,
                // so any line the regex rejected is gone from it.
                WriteHtmlHeader();
                currentLogList.ToList().ForEach(l => _log.WriteLine(@"{0}", l));
            }

            foreach (KeyValuePair<string, List<string>> m in monthYearLogList)
            {
                // Archives always go to AppInfo.UserFolder, whatever folderPath is; the header is
                // written only when the archive file did not exist yet, and later rows are
                // appended.
                bool exists = File.Exists(MakePastLogPath(AppInfo.UserFolder, m.Key));

                using (_log = new StreamWriter(MakePastLogPath(AppInfo.UserFolder, m.Key), true))
                {
                    if (!exists)
                    {
                        WriteHtmlHeader();
                    }

                    m.Value.ForEach(l => _log.WriteLine(@"{0}", l));
                }
            }

            // 削除対象となったバックアップファイルを削除する。
            Directory.GetFiles(AppInfo.UserFolder, @"Application.log.*.html")
                .Where(x => CanbeDeleted(Path.GetFileName(x), DateTime.Now)).ToList().ForEach(File.Delete);

            // Updated only after every step succeeds; if any step throws, the gate stays open and
            // rotation is tried again on the next logged message.
            _rotateDt = now;
        }

        /// <summary>
        /// Reads four year digits and two month digits after the prefix and compares month counts.
        /// With the current month counted as N, an archive from month N−7 is deleted and one from
        /// N−6 is kept. Digits that fail to parse leave 0, which counts as older, so such a file is
        /// deleted.
        /// </summary>
        private static bool CanbeDeleted(string targetFileName, DateTime now)
        {
            int.TryParse(targetFileName.Substring(RotatedApplicationLogPrefix.Length, 4), out int year);
            int.TryParse(targetFileName.Substring(RotatedApplicationLogPrefix.Length + 4, 2), out int month);
            if (year * 12 + month < now.Year * 12 + now.Month - RotationMonth)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        ///     ログ用フォルダを調べ、ログファイルが書き込み可能なことを確認、なければ作成する
        /// </summary>
        /// <returns>IsFolderAccessResult enum
        /// Success 成功
        /// AccessWarning Access権限エラー。ただし代替フォルダの指定がある
        /// Error 未指定・それ以外のエラー
        /// </returns>
        /// <exception cref="Exception">System.Exception</exception>
        private static IsFolderAccessResult CheckAvailableLogFile()
        {
            // ログファイルを書き込むフォルダが書き込み可能なことを確認、なければ作成する
            if (IsAvailable(LogFolderPath1St) == IsAvailableResult.Success)
            {
                // 指定フォルダにログ出力可能な場合
                if (File.Exists(MakeLogPath(LogFolderPath2Nd)) && LogFolderPath1St != LogFolderPath2Nd)
                {
                    // Whenever the primary works, a fallback log is merged back into it and the
                    // fallback file is deleted unless it is read-only.
                    AppendDeleteFile(MakeLogPath(LogFolderPath1St), MakeLogPath(LogFolderPath2Nd));
                }

                return IsFolderAccessResult.Success;
            }

            // 指定フォルダにログ出力できないかつ代替フォルダにログ出力可能な場合
            if (IsAvailable(LogFolderPath1St) ==
                IsAvailableResult.NullOrEmptyError &&
                IsAvailable(LogFolderPath2Nd) == IsAvailableResult.Success)
            {
                // Reached when the primary path is empty; each IsAvailable call in these branches
                // can create a folder or file as a side effect.
                return IsFolderAccessResult.NoSpecifiedFolder;
            }

            // 指定フォルダにログ出力できないかつ代替フォルダにログ出力可能な場合
            if (IsAvailable(LogFolderPath1St) ==
                IsAvailableResult.AccessError &&
                IsAvailable(LogFolderPath2Nd) == IsAvailableResult.Success)
            {
                return IsFolderAccessResult.FolderAccessWarning;
            }

            if (IsAvailable(LogFolderPath1St) ==
                IsAvailableResult.Error &&
                IsAvailable(LogFolderPath2Nd) == IsAvailableResult.Success)
            {
                // Any other primary failure with a working fallback is also reported as
                // NoSpecifiedFolder, not as a warning.
                return IsFolderAccessResult.NoSpecifiedFolder;
            }

            // Reached when the fallback folder is unusable or empty as well; callers that choose a
            // path still pick the fallback one in this case.
            return IsFolderAccessResult.Error;
        }

        /// <summary>
        ///     ログファイル書き込み可の確認
        /// </summary>
        /// <param name="folderPath">検査対象のフォルダ</param>
        /// <returns>IsAvailableResultenum
        /// Success 成功
        /// AccessError 「アクセスの試行が、ファイル システムによって拒否されました」
        /// NullOrEmptyError Folder未指定
        /// Error その他のエラー
        /// </returns>
        private static IsAvailableResult IsAvailable(string folderPath)
        {
            // A missing file is created with a fresh header, after its folder is created if
            // needed. An existing file counts as usable unless its ReadOnly attribute is set;
            // other permission problems show up only as exceptions, which map to Error.
            if (string.IsNullOrEmpty(folderPath))
            {
                return IsAvailableResult.NullOrEmptyError;
            }

            try
            {
                // ログファイルが存在しない場合は新規にファイルを作成する
                // 対象フォルダが存在しない場合はフォルダを作成する
                if (!File.Exists(MakeLogPath(folderPath)))
                {
                    if (!Directory.Exists(folderPath))
                    {
                        Directory.CreateDirectory(folderPath);
                    }

                    // Opening _log here replaces the shared writer, which is why LogDecorator runs
                    // this check before it opens its own writer.
                    using (_log = new StreamWriter(MakeLogPath(folderPath), false))
                    {
                        // できればヘッダも書いてしまう
                        WriteHtmlHeader();
                    }

                    return IsAvailableResult.Success;
                }

                if ((File.GetAttributes(MakeLogPath(folderPath)) & FileAttributes.ReadOnly) ==
                    FileAttributes.ReadOnly)
                {
                    return IsAvailableResult.AccessError;
                }


                return IsAvailableResult.Success;
            }
            catch (Exception)
            {
                return IsAvailableResult.Error;
            }
        }

        /// <summary>
        ///     log要素を含む行を抜き出す。
        /// </summary>
        /// <param name="filePath">対象となるログファイルのフルパス</param>
        /// <returns>log要素を含む行のリスト</returns>
        private static List<string> ExtractLogLine(string filePath)
        {
            // Keeps only the lines that carry a datetime attribute, after splitting on CRLF and
            // removing empty entries.
            using (StreamReader sr = new StreamReader(filePath))
            {
                Regex reg = new Regex(@"<tr datetime=""(?<datetime>\d+?)"" ");
                return sr.ReadToEnd().Split(new[] {"\r\n"}, StringSplitOptions.RemoveEmptyEntries).Where(l =>
                    reg.Match(l).Success).ToList();
            }
        }

        /// <summary>
        ///     行からdatetimeを取り出す
        /// </summary>
        /// <param name="l">対象行</param>
        /// <returns>timestamp(unix時間)</returns>
        private static long GetDt(string l)
        {
            // Returns 0 when the line has no attribute or when the digits do not fit in a long.
            Regex reg = new Regex(@"<tr datetime=""(?<datetime>\d+?)"" ");
            Match m = reg.Match(l);
            if (!m.Success)
            {
                return 0;
            }

            long.TryParse(m.Groups["datetime"].Value, out long dt);
            return dt;
        }

        /// <summary>
        ///     srcFileをログとして追加してdstfileに書く。
        /// </summary>
        private static void AppendDeleteFile(string dstFile, string srcFile)
        {
            // Both files are read in full before the destination is reopened, because the false
            // append flag truncates it.
            var srcFileLogLines =
                ExtractLogLine(srcFile).Select(l => new { dt = GetDt(l), line = l }).ToList();
            var dstFileLogLines =
                ExtractLogLine(dstFile).Select(l => new { dt = GetDt(l), line = l }).ToList();

            var clEnum = srcFileLogLines.GetEnumerator();
            var pcEnum = dstFileLogLines.GetEnumerator();

            // マージのような処理をする
            using (_log = new StreamWriter(dstFile, false))
            {
                WriteHtmlHeader();
                // Two-way merge by timestamp: for source rows [10, 30] and destination rows [20],
                // the output is 10, 20, 30. Equal timestamps write the destination row first.
                bool srcHasNextData = srcFileLogLines.Any() && clEnum.MoveNext();
                bool dstHasNextData = dstFileLogLines.Any() && pcEnum.MoveNext();
                while (srcHasNextData && dstHasNextData)
                {
                    if (clEnum.Current == null || pcEnum.Current == null)
                    {
                        break;
                    }

                    if (clEnum.Current.dt < pcEnum.Current.dt)
                    {
                        _log.Write(clEnum.Current.line + "\r\n");
                        srcHasNextData = clEnum.MoveNext();
                    }
                    else
                    {
                        _log.Write(pcEnum.Current.line + "\r\n");
                        dstHasNextData = pcEnum.MoveNext();
                    }
                }

                // Only one side can still have data here; the do-while writes the current row
                // before advancing because MoveNext has already positioned it.
                if (srcHasNextData)
                {
                    // cl側に残っているログを書く
                    do
                    {
                        _log.Write(clEnum.Current?.line + "\r\n");
                    } while (clEnum.MoveNext());
                }

                if (dstHasNextData)
                {
                    // pc側に残っているログを書く
                    do
                    {
                        _log.Write(pcEnum.Current?.line + "\r\n");
                    } while (pcEnum.MoveNext());
                }
            }

            clEnum.Dispose();
            pcEnum.Dispose();

            // srcFileが削除できる(readonlyでない)場合は削除する。
            if ((File.GetAttributes(srcFile) & FileAttributes.ReadOnly) != FileAttributes.ReadOnly)
            {
                // A read-only source stays in place, so the next check that finds it merges its
                // rows again.
                File.Delete(srcFile);
            }
        }

        /// <summary>
        /// Opens the html document and the table that rows go into; no closing tags are written,
        /// and every rewrite of a file starts from this header.
        /// </summary>
        private static void WriteHtmlHeader()
        {
            _log.Write(@"<html>
<head>
    <title>Contoso BelriRoTool: ApplicationLog</title>
    <meta http-equiv=""Content-Type""content=""text/html; charset=UTF-8"">
    <style type=""text/css"">
    <!--
        tr         {color: black;}
        tr#inform  {color: black;}
        tr#warning {color: blue;}
        tr#error   {color: red;}
        tr#other   {color: red;}
    ---></style >
    </head>
    <body>
        <table>
");
        }

        /// <summary>
        /// The datetime attribute holds GetNow seconds and must keep this exact form, because the
        /// rotation and merge regexes parse it; id carries the level name.
        /// </summary>
        private static void WriteLineHead(StreamWriter log, long now, string id)
        {
            log.Write(@"<tr datetime=""{0}"" id=""{1}""><td>", now, id);
        }

        private static void WriteLineTail(StreamWriter log)
        {
            log.Write(@"</td></tr>
");
        }

        /// <summary>
        /// Precondition: _log is open and the lock is held, which LogDecorator provides. The row
        /// text reads as local time, [level], [CallerName], category: message.
        /// </summary>
        private static void WriteLine(LogLevel logLevel, LogCategory logCategory, string format, params object[] pp)
        {
            long now = GetNow();
            WriteLineHead(_log, now, logLevel.ToString(@"G"));
            _log.Write(@"{0} [{1:G}] [{4}] {2:G}: {3}",
                DateTime.Now, logLevel, logCategory, string.Format(format, pp), CallerName);
            WriteLineTail(_log);
        }


        private static void WriteBasicInfoLine(string format, params object[] pp)
        {
            WriteLine(LogLevel.Inform, LogCategory.BasicInfo, format, pp);
        }

        private static long GetNow()
        {
            // Converts ticks since DateTime's zero point into truncated whole seconds of local
            // time, so a change of the system clock shifts every comparison.
            return (long)new TimeSpan(DateTime.Now.Ticks).TotalSeconds;
        }

        private static DateTime GetDataTime(long timestamp)
        {
            // Inverse of GetNow, used to find an old row's archive month.
            return new DateTime(1, 1, 1, 0, 0, 0).AddSeconds(timestamp);
        }

        /// <summary>
        /// Moves _rotateDt back one day so the next logged message passes the rotation gate.
        /// </summary>
        public static void SetRotateDt(int hour)
        {
            _rotateDt = GetNow() - 24 * 3600;
        }

        /// <summary>
        /// Joins with a backslash, so 'Logs' becomes 'Logs\Application.log.html'; an empty folder
        /// gives a path that starts with a backslash.
        /// </summary>
        public static string MakeLogPath(this string folderPath)
        {
            return folderPath + @"\" + LogFilename;
        }

        /// <summary>
        /// Produces names of the form 'Application.log.yyyyMM.html' in folderPath, which match the
        /// deletion pattern and the offsets CanbeDeleted reads.
        /// </summary>
        private static string MakePastLogPath(this string folderPath, string monthYear)
        {
            return folderPath + @"\Application.log." + monthYear + @".html";
        }
    }
}
