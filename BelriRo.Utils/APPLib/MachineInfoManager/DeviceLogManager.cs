/*
 * Keeps one in-memory map from machine ID to a per-device log of string values by column key,
 * shared through the single Instance and guarded by locking that map. Set, Update and Load fill
 * the map, GetSome reads from it, and Save persists it through ManagerUtils. WriteCsv and WriteXml
 * export the logs of the requested machines into AppInfo.UserFolder. The CSV columns come from the
 * rows of logitem_mr.csv in the current directory whose category is requested, while the XML
 * layout comes from XmlMaker. Status codes in both exports become text through Err2Str, using each
 * machine's ModelType.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using BelriRo.Utils.APPLib.ApplicationLog;
using BelriRo.Utils.APPLib.Ini;
using BelriRo.Utils.APPLib.Message;

namespace BelriRo.Utils.APPLib.MachineInfoManager
{
    /// <summary>
    /// Every method that touches _deviceLogs locks it, so reads, updates and exports from different
    /// threads run one at a time.
    /// </summary>
    public class DeviceLogManager
    {
        public static DeviceLogManager Instance { get; } = new DeviceLogManager();
        public const string DefaultFileName = "DeviceLogManager.data";
        private const string DefaultDebugFileName = "DeviceLogManager.csv";
        /// <summary>
        /// The outer key is the machine ID, and the inner map holds that device's values by column
        /// key, such as CONNECTION_ERROR. The order in which the outer map enumerates sets the row
        /// order and the ID numbers in the CSV export.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> _deviceLogs = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// These are the only columns still filled when connectionErrorWithoutLog is set and a
        /// device's CONNECTION_ERROR value is "*". Every other column is left empty for such a
        /// device.
        /// </summary>
        private readonly HashSet<string> _connErrorColumn = new HashSet<string>(new string[] { "ID", "sys_name", "sys_modelname", "ipaddress", "sys_location", "sys_contact", "serial_number", "rom_version", "macaddress", "date", "CONNECTION_ERROR" });

        private DeviceLogManager() { }

        /// <summary>
        /// IDs with no stored log are skipped, so the result can be shorter than machineIds and is
        /// not index-aligned with it. The inner dictionaries are returned by reference, so later
        /// Set calls show through them.
        /// </summary>
        public List<Dictionary<string, string>> GetSome(List<string> machineIds)
        {
            lock (_deviceLogs)
            {
                return machineIds.Where(x => _deviceLogs.ContainsKey(x)).Select(x => _deviceLogs[x]).ToList();
            }
        }

        public void Set(string machineId, Dictionary<string, string> deviceLog)
        {
            lock (_deviceLogs)
            {
                if (_deviceLogs.ContainsKey(machineId))
                {
                    // Merges into the existing entry: keys in deviceLog are added or overwritten,
                    // and other keys stay. ToList forces the lazy Select so the assignments
                    // actually run.
                    deviceLog.Select(x => _deviceLogs[machineId][x.Key] = x.Value).ToList();
                }
                else
                {
                    // A copy is stored so later changes to the caller's dictionary do not reach
                    // the map.
                    _deviceLogs[machineId] = new Dictionary<string, string>(deviceLog);
                }
            }
        }

        /// <summary>
        /// Unlike Set, this replaces the whole entry and drops keys the new log lacks; e.g. an
        /// entry {A, B} updated with {A} keeps only A.
        /// </summary>
        public void Update(string machineId, Dictionary<string, string> deviceLog)
        {
            lock (_deviceLogs)
            {
                _deviceLogs[machineId] = new Dictionary<string, string>(deviceLog);
            }
        }

        public void Save(string filename = DefaultFileName)
        {
            lock (_deviceLogs)
            {
                ManagerUtils.Save(filename, _deviceLogs);
                // The text copy always goes to DefaultDebugFileName, whatever filename is passed.
                ManagerUtils.SaveToText(DefaultDebugFileName, _deviceLogs);
            }
        }

        public void Load(string filename = DefaultFileName)
        {
            lock (_deviceLogs)
            {
                // The cast throws if the loaded object is of some other type.
                var loadData = (Dictionary<string, Dictionary<string, string>>)ManagerUtils.Load(filename);
                // On a null result the current map is kept unchanged. Otherwise it is cleared and
                // refilled with the loaded inner dictionaries themselves.
                if (loadData != null)
                {
                    _deviceLogs.Clear();
                    foreach (var kv in loadData)
                    {
                        _deviceLogs[kv.Key] = kv.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Logs and returns false when the folder cannot be created or the export throws, and
        /// returns true once the file is written.
        /// </summary>
        public bool WriteCsv(List<MachineData> devInfos, HashSet<string> categories, bool disableConnectionError, bool connectionErrorWithoutLog, string logfilename = "machinelog.csv")
        {
            // _writeCsv looks for the column definition file logitem_mr.csv here, in the current
            // directory, not in the user folder.
            var appDirectory = Environment.CurrentDirectory;

            // フォルダが無い場合は作る
            try
            {
                if (!Directory.Exists(AppInfo.UserFolder))
                {
                    Directory.CreateDirectory(AppInfo.UserFolder);
                }
            }
            catch (Exception e)
            {
                ApplicationLogger.Error(LogCategory.DeviceLog, "Logfile write error. : " + e);
                return false;
            }

            // This runs outside the try, so a duplicate MachineId makes ToDictionary throw to the
            // caller instead of returning false.
            var devInfoDic = devInfos.ToDictionary(x => x.MachineId, x => x);
            try
            {
                _writeCsv(devInfoDic, categories, disableConnectionError, connectionErrorWithoutLog, logfilename, appDirectory);
            }
            catch (PathTooLongException e)
            {
                ApplicationLogger.Error(LogCategory.DeviceLog, "Logfile write error. : " + e.Message);
                return false;
            }
            catch (Exception e)
            {
                ApplicationLogger.Error(LogCategory.DeviceLog, "Logfile write error. : " + e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only devices present both in _deviceLogs and in devInfoDic get a row. devInfoDic
        /// supplies each row's ModelType for status text.
        /// </summary>
        private void _writeCsv(Dictionary<string, MachineData> devInfoDic, HashSet<string> categories, bool disableConnectionError, bool connectionErrorWithoutLog, string logfilename, string csvDir)
        {
            var tablename = "logitem_mr.csv";    // ファイル名
            // The Jet text driver treats the folder as the database and each file in it as a
            // table. HDR=No makes the first line a data row, so columns are read by position.
            var conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + csvDir + ";Extended Properties=\"text;HDR=No;FMT=Delimited\"");     // 接続オブジェクト
            var sql = new OleDbDataAdapter("SELECT * FROM [" + tablename + "]", conn);  // 指定したファイルから全件取得
            var table = new DataTable();    // 出力用のデータテーブル

            // CSVファイルから、データテーブルにデータをセット
            sql.Fill(table);
            // Each definition row holds the column key at index 0, the category at 1 and the
            // header text at 2. Only requested categories are kept, in file order, and this list
            // drives both the header line and every data row.
            var heads = table.AsEnumerable().Select(r => new { LogCategory = r[1].ToString(), Id = r[0].ToString(), ColumnName = r[2].ToString() }).Where(c => categories.Contains(c.LogCategory)).ToList();

            using (var sw = new StreamWriter(AppInfo.UserFolder + "\\" + logfilename, false, Encoding.Default))
            {
                foreach (var dr in heads)
                {
                    // Anonymous objects compare by value, so the last header is matched by content
                    // and gets no trailing comma.
                    if (dr.Equals(heads.Last()))
                    {
                        sw.Write("\"" + dr.ColumnName + "\"");
                    }
                    else
                    {
                        sw.Write("\"" + dr.ColumnName + "\",");
                    }
                }
                sw.Write(Environment.NewLine);

                lock (_deviceLogs)      // 受信スレッドで更新されるため、ロックを取る
                {
                    // i counts every map entry, including devices skipped below, so ID numbers can
                    // have gaps; e.g. if the second entry is skipped, the rows are numbered 1 and
                    // 3.
                    foreach (var dev in _deviceLogs.Select((deviceid, i) => new { deviceid, i }))
                    {
                        bool isConnectionError;
                        if (devInfoDic.ContainsKey(dev.deviceid.Key))
                        {
                            // This is true whenever CONNECTION_ERROR is anything other than "*".
                            // The indexer throws if that key is missing, which WriteCsv turns into
                            // false.
                            isConnectionError = dev.deviceid.Value["CONNECTION_ERROR"] != "*";
                            // With disableConnectionError set, devices whose CONNECTION_ERROR is
                            // "*" get no row at all.
                            if (disableConnectionError)
                            {
                                if (dev.deviceid.Value["CONNECTION_ERROR"] == "*")
                                {
                                    continue;
                                }
                            }

                            foreach (var hdr in heads)
                            {
                                // The ID cell always carries its own comma and skips the separator
                                // step below.
                                if (hdr.Id == "ID")
                                {
                                    sw.Write("\"" + (dev.i + 1) + "\",");
                                    continue;
                                }

                                // A key missing from this device's log writes an empty quoted
                                // cell. When neither branch applies, nothing is written and the
                                // cell is left empty.
                                if (!dev.deviceid.Value.ContainsKey(hdr.Id))
                                {
                                    sw.Write("\"\"");
                                }
                                else if (isConnectionError || !connectionErrorWithoutLog || _connErrorColumn.Contains(hdr.Id))
                                {
                                    // The "status" prefix check is case-sensitive here. Err2Str
                                    // turns the code into English text for this device's model,
                                    // and only its Item2 text is written.
                                    if (hdr.Id.IndexOf("status", StringComparison.Ordinal) == 0)
                                    {
                                        var ret = Err2Str.GetStatusString(dev.deviceid.Value[hdr.Id], Err2Str.LanguageId.English, devInfoDic[dev.deviceid.Key].ModelType, null);
                                        // Status cells are written whenever this branch is reached.
                                        sw.Write(ManagerUtils.AddDoubleQuotes(ret.Item2));
                                    }
                                    else
                                    {
                                        sw.Write(ManagerUtils.AddDoubleQuotes(dev.deviceid.Value[hdr.Id]));
                                    }
                                }

                                if (!hdr.Equals(heads.Last()))
                                {
                                    sw.Write(",");
                                }
                            }

                            sw.Write(Environment.NewLine);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shares WriteCsv's folder creation, duplicate-ID behaviour and error handling, but has no
        /// connectionErrorWithoutLog option and needs no definition file.
        /// </summary>
        public bool WriteXml(List<MachineData> devInfos, HashSet<string> categories, bool disableConnectionError, string logfilename = "machinelog.xml")
        {
            if (!Directory.Exists(AppInfo.UserFolder))
            {
                try
                {
                    Directory.CreateDirectory(AppInfo.UserFolder);
                }
                catch (Exception e)
                {
                    ApplicationLogger.Error(LogCategory.DeviceLog, "Logfile write error. : " + e);
                    return false;
                }
            }

            var devInfoDic = devInfos.ToDictionary(x => x.MachineId, x => x);
            try
            {
                _writeXML(devInfoDic, categories, disableConnectionError, logfilename);
            }
            catch (PathTooLongException e)
            {
                ApplicationLogger.Error(LogCategory.DeviceLog, "Logfile write error. : " + e.Message);
                return false;
            }
            catch (Exception e)
            {
                ApplicationLogger.Error(LogCategory.DeviceLog, "Logfile write error. : " + e);
                return false;
            }

            return true;
        }

        private void _writeXML(Dictionary<string, MachineData> devInfoDic, HashSet<string> categories, bool disableConnectionError, string logfilename)
        {
            // Overwrites the file using StreamWriter's default UTF-8 encoding, matching the
            // declaration written next.
            using (var sw = new StreamWriter(AppInfo.UserFolder + "\\" + logfilename))
            {
                sw.Write("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n");
                sw.Write("<xbpsdManagedInfos:xbpsdManagedInfo\r\n");
                sw.Write("xmlns:xbpsdManagedInfos=\"http://schemas.vendor.example/mfc/mailreports/\"\r\n");
                sw.Write("xmlns:bpsdm=\"http://schemas.vendor.example/mfc/mailreports/1.00\">\r\n");
                // Each pair from XmlMaker holds literal tag text in Item1 and, in Item2, the log
                // key whose value fills it, or null for a structural tag.
                var xml = new XmlMaker(categories);

                lock (_deviceLogs)
                {
                    foreach (var dev in _deviceLogs.Select((deviceid, i) => new { deviceid, i }))
                    {
                        if (devInfoDic.ContainsKey(dev.deviceid.Key))
                        {
                            // CONNECTION_ERROR is read only in this case, so without
                            // disableConnectionError a log lacking that key is still exported.
                            if (disableConnectionError)
                            {
                                // 接続エラー
                                if (dev.deviceid.Value["CONNECTION_ERROR"] == "*")
                                {
                                    continue;
                                }
                            }
                            // Every matched device repeats the whole tag sequence, and all devices
                            // sit inside one root element.
                            foreach (var tag in xml.GetXmlSendData())
                            {
                                // Structural tags are written as they are, on their own line, with
                                // no closing tag.
                                if (tag.Item2 == null)
                                {
                                    sw.Write(tag.Item1 + "\r\n");
                                }
                                else
                                {
                                    if (dev.deviceid.Value.ContainsKey(tag.Item2))
                                    {
                                        sw.Write(tag.Item1);
                                        // The key is lowercased first, so "Status…" keys match
                                        // here, unlike in the CSV export. The text is written only
                                        // when Err2Str's Item1 flag is true; otherwise the element
                                        // stays empty.
                                        if (tag.Item2.ToLower().IndexOf("status", StringComparison.Ordinal) == 0)
                                        {
                                            var ret = Err2Str.GetStatusString(dev.deviceid.Value[tag.Item2], Err2Str.LanguageId.English, devInfoDic[dev.deviceid.Key].ModelType, null);
                                            sw.Write(ret.Item1 ? WebUtility.HtmlEncode(ret.Item2) : string.Empty);
                                        }
                                        else
                                        {
                                            // Values are HTML-encoded so characters such as < and
                                            // & become entities.
                                            sw.Write(WebUtility.HtmlEncode(dev.deviceid.Value[tag.Item2]));
                                        }

                                        // The closing tag is built from the opening text: "<name>"
                                        // gives "</name>", while "<item type=\"a\">" is split at
                                        // the space and gives "</item>".
                                        var openTags = tag.Item1.Split(' ');
                                        var closeTags = "</" + tag.Item1.Substring(1);
                                        if (openTags.Length > 1)
                                        {
                                            closeTags = "</" + openTags[0].Substring(1) + ">";
                                        }
                                        sw.Write(closeTags + "\r\n");
                                    }
                                    else
                                    {
                                        // Send Tag only
                                        sw.Write(tag.Item1);
                                        // A key missing from the log still yields an empty
                                        // element, closed by the same rule.
                                        var openTags = tag.Item1.Split(' ');
                                        var closeTags = "</" + tag.Item1.Substring(1);
                                        if (openTags.Length > 1)
                                        {
                                            closeTags = "</" + openTags[0].Substring(1) + ">";
                                        }
                                        sw.Write(closeTags + "\r\n");
                                    }
                                }
                            }
                        }
                    }
                }

                // The root is closed once after all devices, so an export with no matching devices
                // contains just the root.
                sw.Write("</xbpsdManagedInfos:xbpsdManagedInfo>\r\n");
            }
        }
    }
}
