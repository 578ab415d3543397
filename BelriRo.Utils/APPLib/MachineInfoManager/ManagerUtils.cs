using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using BelriRo.Utils.APPLib.Ini;

namespace BelriRo.Utils.APPLib.MachineInfoManager
{
    /// <summary>
    /// File helpers of the data managers. Every file lives in the user folder
    /// (AppInfo.UserFolder), which the GUI, the service and the proxy collector share.
    /// </summary>
    public static class ManagerUtils
    {
        /// <summary>
        /// Writes data with BinaryFormatter, so its whole object graph must be serializable. The
        /// data is serialized in memory first, so a failure leaves the previous file whole; the
        /// user folder is created when missing.
        /// </summary>
        public static void Save(string filename, object data)
        {
            byte[] bytes;
            using (var ms = new MemoryStream())
            {
                new BinaryFormatter().Serialize(ms, data);
                bytes = ms.ToArray();
            }

            Directory.CreateDirectory(AppInfo.UserFolder);
            File.WriteAllBytes(GetPath(filename), bytes);
        }

        /// <summary>
        /// Reads what Save wrote. Returns null when the file does not exist or does not hold
        /// saved data; each manager decides what null means for the data it holds.
        /// </summary>
        public static object Load(string filename)
        {
            var path = GetPath(filename);
            if (!File.Exists(path))
            {
                return null;
            }

            try
            {
                using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    return new BinaryFormatter().Deserialize(fs);
                }
            }
            catch (SerializationException)
            {
                return null;
            }
            catch (IOException)
            {
                return null;
            }
        }

        /// <summary>
        /// Writes a readable CSV copy of per-machine key/value data: one row per machine id, one
        /// column per key in first-seen order, every field quoted. A key a machine lacks gives an
        /// empty field.
        /// </summary>
        public static void SaveToText(string filename, Dictionary<string, Dictionary<string, string>> data)
        {
            var keys = new List<string>();
            foreach (var key in data.Values.SelectMany(x => x.Keys))
            {
                if (!keys.Contains(key))
                {
                    keys.Add(key);
                }
            }

            var lines = new List<string> { string.Join(",", new[] { "MachineId" }.Concat(keys).Select(AddDoubleQuotes)) };
            foreach (var machine in data)
            {
                var fields = new[] { machine.Key }.Concat(keys.Select(k => machine.Value.TryGetValue(k, out var v) ? v : string.Empty));
                lines.Add(string.Join(",", fields.Select(AddDoubleQuotes)));
            }

            Directory.CreateDirectory(AppInfo.UserFolder);
            File.WriteAllLines(GetPath(filename), lines, new UTF8Encoding(false));
        }

        /// <summary>
        /// Makes one CSV field: the value in double quotes with inner quotes doubled, so commas and
        /// quotes stay inside the field. Null gives "".
        /// </summary>
        public static string AddDoubleQuotes(string value)
        {
            return "\"" + (value ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Joined the way the callers build user-folder paths, so they name the same file.
        /// </summary>
        private static string GetPath(string filename)
        {
            return AppInfo.UserFolder + @"\" + filename;
        }
    }
}
