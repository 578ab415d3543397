// Stand-in for a USB printer attached to this computer, shared by the stand-ins for the vendor's
// USB port monitor (Brlm03aCaller) and the Windows spooler (WinspoolCaller). Its identity, PJL
// replies and PML objects come from usb-printer.txt beside BelriRo.Utils.dll. It takes PJL jobs
// as a printer does: each query in a job is answered with the echoed query line, the reply lines
// and a form feed; "@PJL USTATUS <name> = ON" makes it send that status notice; PJL DMINFO
// requests are answered with PML replies in ASCII hex.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace BelriRo.Utils.CommonLib.USB
{
    internal sealed class StandInUsbPrinter
    {
        public const string DataFileName = "usb-printer.txt";

        private static readonly object LoadLock = new object();
        private static StandInUsbPrinter _loaded;

        public string Name = string.Empty;
        public string Driver = string.Empty;
        public string Port = string.Empty;
        public string Provider = string.Empty;
        public string DeviceId = string.Empty;
        public readonly Dictionary<string, string> PjlReplies = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public readonly Dictionary<string, string> PmlObjects = new Dictionary<string, string>();

        /// <summary>
        /// The printer described by usb-printer.txt beside BelriRo.Utils.dll; null when there is
        /// none, as on a computer without a USB printer.
        /// </summary>
        public static StandInUsbPrinter Attached
        {
            get
            {
                lock (LoadLock)
                {
                    if (_loaded == null)
                    {
                        // CodeBase, not Location: a shadow copy (as the test runner makes) lies
                        // elsewhere, without the data file.
                        var path = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath) ?? ".", DataFileName);
                        _loaded = File.Exists(path) ? Load(path) : new StandInUsbPrinter();
                    }

                    return _loaded.Name.Length > 0 ? _loaded : null;
                }
            }
        }

        public static StandInUsbPrinter Load(string path)
        {
            var printer = new StandInUsbPrinter();
            var section = string.Empty;
            foreach (var raw in File.ReadAllLines(path, Encoding.UTF8))
            {
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
                {
                    continue;
                }

                if (line.StartsWith("[", StringComparison.Ordinal) && line.EndsWith("]", StringComparison.Ordinal))
                {
                    section = line.Substring(1, line.Length - 2).Trim().ToLowerInvariant();
                    continue;
                }

                var eq = line.IndexOf(" = ", StringComparison.Ordinal);
                if (eq <= 0)
                {
                    continue;
                }

                var key = line.Substring(0, eq).Trim();
                var value = line.Substring(eq + 3).Trim();
                switch (section)
                {
                    case "printer":
                        switch (key.ToLowerInvariant())
                        {
                            case "name": printer.Name = value; break;
                            case "driver": printer.Driver = value; break;
                            case "port": printer.Port = value; break;
                            case "provider": printer.Provider = value; break;
                            case "device_id": printer.DeviceId = value; break;
                        }

                        break;
                    case "pjl":
                        printer.PjlReplies[Normalize(key)] = value;
                        break;
                    case "pml":
                        printer.PmlObjects[key] = value;
                        break;
                }
            }

            return printer;
        }

        /// <summary>
        /// Answers a job: the replies to its queries, in order, each ending with a form feed.
        /// </summary>
        public List<string> Process(byte[] job)
        {
            var replies = new List<string>();
            var text = Encoding.UTF8.GetString(job ?? new byte[0]);
            foreach (var raw in text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var line = raw.Replace("\x1b%-12345X", string.Empty).Trim();
                if (!line.StartsWith("@PJL ", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                var query = Normalize(line.Substring(5));
                var words = query.Split(' ');
                switch (words[0])
                {
                    case "INFO":
                    case "DINQUIRE":
                    case "INQUIRE":
                    case "RVERSION":
                        replies.Add(Reply(query, PjlReplies.TryGetValue(query, out var body) ? body : "?"));
                        break;
                    case "USTATUS":
                        // "USTATUS NAME = ON" turns the notice on; the printer sends it at once.
                        var m = Regex.Match(query, @"^USTATUS (\S+) ?= ?ON$");
                        if (m.Success && PjlReplies.TryGetValue("USTATUS " + m.Groups[1].Value, out var notice))
                        {
                            replies.Add(Reply("USTATUS " + m.Groups[1].Value, notice));
                        }

                        break;
                    case "DMINFO":
                        replies.Add(PmlReply(line.Substring(5).Trim()));
                        break;
                }
            }

            return replies;
        }

        /// <summary>
        /// Upper case, single spaces, no blanks around '='.
        /// </summary>
        public static string Normalize(string query)
        {
            var q = Regex.Replace(query.Trim(), @"\s+", " ").ToUpperInvariant();
            return Regex.Replace(q, @" ?= ?", " = ");
        }

        private static string Reply(string query, string body)
        {
            return "@PJL " + query + "\r\n" + string.Join("\r\n", body.Split('|')) + "\r\n\f";
        }

        /// <summary>
        /// PML get: 00, OID flag, part count, parts (4 hex digits each). Reply: 80, error, the same
        /// OID, then type, length and value; error 83 (unknown OID) carries no value.
        /// </summary>
        private string PmlReply(string dminfo)
        {
            var m = Regex.Match(dminfo, "ASCIIHEX\\s*=\\s*\"([0-9A-Fa-f]*)\"");
            var request = m.Success ? m.Groups[1].Value.ToUpperInvariant() : string.Empty;
            string answer;
            if (request.Length < 6 || !request.StartsWith("00", StringComparison.Ordinal))
            {
                answer = "8080";
            }
            else
            {
                var oidPart = request.Substring(2);
                var oid = PmlOid(oidPart);
                answer = oid != null && PmlObjects.TryGetValue(oid, out var value)
                    ? "8000" + oidPart + PmlValue(value)
                    : "8083" + oidPart;
            }

            return "@PJL DMINFO ASCIIHEX=\"" + answer + "\"\r\n\f";
        }

        private static readonly string[] PmlPrefixes = { "1.3.6.1.4.1.2435.", "1.3.6.1.2.1.", "1.3.6.1.4.1.1240.", "1.3.6.1.4.1.11." };

        private static string PmlOid(string hex)
        {
            try
            {
                var flag = Convert.ToInt32(hex.Substring(0, 2), 16);
                var count = Convert.ToInt32(hex.Substring(2, 2), 16);
                if (flag >= PmlPrefixes.Length || hex.Length < 4 + count * 4)
                {
                    return null;
                }

                var parts = Enumerable.Range(0, count).Select(i => Convert.ToInt32(hex.Substring(4 + i * 4, 4), 16).ToString());
                return PmlPrefixes[flag] + string.Join(".", parts);
            }
            catch (FormatException)
            {
                return null;
            }
        }

        private static string PmlValue(string value)
        {
            var space = value.IndexOf(' ');
            var type = space < 0 ? value : value.Substring(0, space);
            var text = space < 0 ? string.Empty : value.Substring(space + 1);
            byte[] bytes;
            string typeCode;
            switch (type.ToLowerInvariant())
            {
                case "integer":
                    bytes = BitConverter.GetBytes(int.Parse(text));
                    Array.Reverse(bytes);
                    typeCode = "08";
                    break;
                case "hex":
                    bytes = Enumerable.Range(0, text.Length / 2).Select(i => Convert.ToByte(text.Substring(i * 2, 2), 16)).ToArray();
                    typeCode = "14";
                    break;
                default:
                    bytes = Encoding.UTF8.GetBytes(text);
                    typeCode = "10";
                    break;
            }

            return typeCode + bytes.Length.ToString("X2") + BitConverter.ToString(bytes).Replace("-", string.Empty);
        }
    }
}
