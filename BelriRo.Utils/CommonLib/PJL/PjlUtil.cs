using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using BelriRo.Utils.CommonLib.USB;

namespace BelriRo.Utils.CommonLib.PJL
{
    /// <summary>
    /// Builds the PJL queries sent over USB and reads their replies. A reply starts with the
    /// echoed command line ("@PJL INFO STATUS"), then one or more payload lines, and ends with a
    /// form feed; the payload lines are either KEY=VALUE or a bare value, quoted or not.
    /// </summary>
    public class PjlUtil
    {
        /// <summary>
        /// The items that can be queried. Unknown is what GetPjlId gives for a command that is not
        /// in the table.
        /// </summary>
        public enum PjlId
        {
            Unknown = -1,
            BelriRo, Status, BrDevStatus, RomVersion,
            NotificationGroupId, MentenaceInfo, MultiStatus, TotalPageCount,
            PrintPageCount, ErrorHistory, DrumCount, DrumCountBk,
            DrumCountC, DrumCountM, DrumCountY, ColorPageCount,
            MonoPageCount, Total2SidedPrintCount, TotalPagesPrintedFax, TotalPagesPrintedColorFax,
            TotalPagesPrintedMonoFax, TotalPagesPrinted2SidedFax, TotalPagesPrintedCopy, TotalPagesPrintedColorCopy,
            TotalPagesPrintedMonoCopy, TotalPagesPrinted2SidedCopy, TotalPagesPrintedPcPrint, TotalPagesPrintedColorPcPrint,
            TotalPagesPrintedMonoPcPrint, TotalPagesPrinted2SidedPcPrint, TotalPagesPrintedOtherPrint, TotalPagesPrinted2SidedOtherPrint,
            TotalPagesScanned, TotalPagesScannedAdf1Sided, TotalPagesScannedAdf2Sided, TotalPagesScannedFlatbed,
            DrumUnitRemainingLife, DrumUnitBkRemainingLife, DrumUnitCRemainingLife, DrumUnitMRemainingLife,
            DrumUnitYRemainingLife, PaperFeedingKit1RemainingLife, PaperFeedingKit2RemainingLife, PaperFeedingKit3RemainingLife,
            PaperFeedingKit4RemainingLife, PaperFeedingKit5RemainingLife, PaperFeedingKitMpRemainingLife, FuserUnitRemainingLife,
            BeltUnitRemainingLife, LaserUnitRemainingLife, TonerInkReplaceCount, BkTonerInkReplaceCount,
            CTonerInkReplaceCount, MTonerInkReplaceCount, YTonerInkReplaceCount, DrumUnitReplaceCount,
            DrumUnitBkReplaceCount, DrumUnitCReplaceCount, DrumUnitMReplaceCount, DrumUnitYReplaceCount,
            PaperFeedingKit1ReplaceCount, PaperFeedingKit2ReplaceCount, PaperFeedingKit3ReplaceCount, PaperFeedingKit4ReplaceCount,
            PaperFeedingKit5ReplaceCount, PaperFeedingKitMpReplaceCount, FuserUnitReplaceCount, WasteTonerBoxReplaceCount,
            WasteTankReplaceCount, BeltUnitReplaceCount, LaserUnitReplaceCount, JamMpManual,
            JamTray1, JamTray2, JamTray3, JamTray4,
            JamTray5, JamInside, JamRear, Jam2Sided,
            JamTotal, JamAdf1Sided, JamAdf2Sided, JamMxRearCover,
            JamMx1, JamMx2, JamMx3, JamMx4,
            TonerInkRemainingLife, KTonerInkRemainingLife, CTonerInkRemainingLife, MTonerInkRemainingLife,
            YTonerInkRemainingLife, Coverage, BkCoverage, CCoverage,
            MCoverage, YCoverage
        }

        /// <summary>
        /// Command word and option of each item; the command word is also its type (INFO,
        /// DINQUIRE, RVERSION, USTATUS). A request is "@PJL command option".
        /// </summary>
        private static readonly Dictionary<PjlId, string[]> PjlCommands = new Dictionary<PjlId, string[]>
        {
            { PjlId.BelriRo, new[] { "INFO", "BELRIRO" } }, // all items at once, as KEY=VALUE lines (BelriRoPjl)
            { PjlId.Status, new[] { "INFO", "STATUS" } }, // PJL standard: CODE=, DISPLAY=, ONLINE=
            { PjlId.BrDevStatus, new[] { "USTATUS", "BRDEVSTATUS = ON" } }, // turns on device status notices for the status monitor
            { PjlId.RomVersion, new[] { "RVERSION", "" } },
            { PjlId.NotificationGroupId, new[] { "INFO", "BRNOTIFICATIONGROUP" } },
            { PjlId.MentenaceInfo, new[] { "INFO", "BRINFOMAINTENANCE" } }, // maintenance log as hex
            { PjlId.MultiStatus, new[] { "INFO", "BRMULTISTATUS" } }, // all current status codes
            { PjlId.TotalPageCount, new[] { "INFO", "PAGECOUNT" } }, // PJL standard
            { PjlId.PrintPageCount, new[] { "INFO", "BRPRINTPAGES" } }, // pages per paper size, one SIZE=count line each
            { PjlId.ErrorHistory, new[] { "INFO", "BRERRORHISTORY" } }, // one "text",page line per entry
            { PjlId.DrumCount, new[] { "INFO", "BRDRUMCOUNT" } },
            { PjlId.DrumCountBk, new[] { "INFO", "BRDRUMCOUNTBK" } },
            { PjlId.DrumCountC, new[] { "INFO", "BRDRUMCOUNTC" } },
            { PjlId.DrumCountM, new[] { "INFO", "BRDRUMCOUNTM" } },
            { PjlId.DrumCountY, new[] { "INFO", "BRDRUMCOUNTY" } },
            { PjlId.ColorPageCount, new[] { "DINQUIRE", "BRCOLORPAGECOUNT" } },
            { PjlId.MonoPageCount, new[] { "DINQUIRE", "BRMONOPAGECOUNT" } },
            { PjlId.Total2SidedPrintCount, new[] { "DINQUIRE", "BRDUPLEXPAGECOUNT" } },
            { PjlId.TotalPagesPrintedFax, new[] { "DINQUIRE", "BRFAXPAGES" } },
            { PjlId.TotalPagesPrintedColorFax, new[] { "DINQUIRE", "BRCOLORFAXPAGES" } },
            { PjlId.TotalPagesPrintedMonoFax, new[] { "DINQUIRE", "BRMONOFAXPAGES" } },
            { PjlId.TotalPagesPrinted2SidedFax, new[] { "DINQUIRE", "BRDUPLEXFAXPAGES" } },
            { PjlId.TotalPagesPrintedCopy, new[] { "DINQUIRE", "BRCOPYPAGES" } },
            { PjlId.TotalPagesPrintedColorCopy, new[] { "DINQUIRE", "BRCOLORCOPYPAGES" } },
            { PjlId.TotalPagesPrintedMonoCopy, new[] { "DINQUIRE", "BRMONOCOPYPAGES" } },
            { PjlId.TotalPagesPrinted2SidedCopy, new[] { "DINQUIRE", "BRDUPLEXCOPYPAGES" } },
            { PjlId.TotalPagesPrintedPcPrint, new[] { "DINQUIRE", "BRPCPRINTPAGES" } },
            { PjlId.TotalPagesPrintedColorPcPrint, new[] { "DINQUIRE", "BRCOLORPCPRINTPAGES" } },
            { PjlId.TotalPagesPrintedMonoPcPrint, new[] { "DINQUIRE", "BRMONOPCPRINTPAGES" } },
            { PjlId.TotalPagesPrinted2SidedPcPrint, new[] { "DINQUIRE", "BRDUPLEXPCPRINTPAGES" } },
            { PjlId.TotalPagesPrintedOtherPrint, new[] { "DINQUIRE", "BROTHERPRINTPAGES" } },
            { PjlId.TotalPagesPrinted2SidedOtherPrint, new[] { "DINQUIRE", "BRDUPLEXOTHERPRINTPAGES" } },
            { PjlId.TotalPagesScanned, new[] { "DINQUIRE", "BRSCANPAGES" } },
            { PjlId.TotalPagesScannedAdf1Sided, new[] { "DINQUIRE", "BRADFSCANPAGES" } },
            { PjlId.TotalPagesScannedAdf2Sided, new[] { "DINQUIRE", "BRADFDUPLEXSCANPAGES" } },
            { PjlId.TotalPagesScannedFlatbed, new[] { "DINQUIRE", "BRFLATBEDSCANPAGES" } },
            { PjlId.DrumUnitRemainingLife, new[] { "DINQUIRE", "BRDRUMLIFE" } },
            { PjlId.DrumUnitBkRemainingLife, new[] { "DINQUIRE", "BRDRUMLIFEBK" } },
            { PjlId.DrumUnitCRemainingLife, new[] { "DINQUIRE", "BRDRUMLIFEC" } },
            { PjlId.DrumUnitMRemainingLife, new[] { "DINQUIRE", "BRDRUMLIFEM" } },
            { PjlId.DrumUnitYRemainingLife, new[] { "DINQUIRE", "BRDRUMLIFEY" } },
            { PjlId.PaperFeedingKit1RemainingLife, new[] { "DINQUIRE", "BRPFKIT1LIFE" } },
            { PjlId.PaperFeedingKit2RemainingLife, new[] { "DINQUIRE", "BRPFKIT2LIFE" } },
            { PjlId.PaperFeedingKit3RemainingLife, new[] { "DINQUIRE", "BRPFKIT3LIFE" } },
            { PjlId.PaperFeedingKit4RemainingLife, new[] { "DINQUIRE", "BRPFKIT4LIFE" } },
            { PjlId.PaperFeedingKit5RemainingLife, new[] { "DINQUIRE", "BRPFKIT5LIFE" } },
            { PjlId.PaperFeedingKitMpRemainingLife, new[] { "DINQUIRE", "BRPFKITMPLIFE" } },
            { PjlId.FuserUnitRemainingLife, new[] { "DINQUIRE", "BRFUSERLIFE" } },
            { PjlId.BeltUnitRemainingLife, new[] { "DINQUIRE", "BRBELTLIFE" } },
            { PjlId.LaserUnitRemainingLife, new[] { "DINQUIRE", "BRLASERLIFE" } },
            { PjlId.TonerInkReplaceCount, new[] { "DINQUIRE", "BRTONERREPLACE" } }, // mono models
            { PjlId.BkTonerInkReplaceCount, new[] { "DINQUIRE", "BRTONERREPLACEBK" } }, // colour models
            { PjlId.CTonerInkReplaceCount, new[] { "DINQUIRE", "BRTONERREPLACEC" } },
            { PjlId.MTonerInkReplaceCount, new[] { "DINQUIRE", "BRTONERREPLACEM" } },
            { PjlId.YTonerInkReplaceCount, new[] { "DINQUIRE", "BRTONERREPLACEY" } },
            { PjlId.DrumUnitReplaceCount, new[] { "DINQUIRE", "BRDRUMREPLACE" } },
            { PjlId.DrumUnitBkReplaceCount, new[] { "DINQUIRE", "BRDRUMREPLACEBK" } },
            { PjlId.DrumUnitCReplaceCount, new[] { "DINQUIRE", "BRDRUMREPLACEC" } },
            { PjlId.DrumUnitMReplaceCount, new[] { "DINQUIRE", "BRDRUMREPLACEM" } },
            { PjlId.DrumUnitYReplaceCount, new[] { "DINQUIRE", "BRDRUMREPLACEY" } },
            { PjlId.PaperFeedingKit1ReplaceCount, new[] { "DINQUIRE", "BRPFKIT1REPLACE" } },
            { PjlId.PaperFeedingKit2ReplaceCount, new[] { "DINQUIRE", "BRPFKIT2REPLACE" } },
            { PjlId.PaperFeedingKit3ReplaceCount, new[] { "DINQUIRE", "BRPFKIT3REPLACE" } },
            { PjlId.PaperFeedingKit4ReplaceCount, new[] { "DINQUIRE", "BRPFKIT4REPLACE" } },
            { PjlId.PaperFeedingKit5ReplaceCount, new[] { "DINQUIRE", "BRPFKIT5REPLACE" } },
            { PjlId.PaperFeedingKitMpReplaceCount, new[] { "DINQUIRE", "BRPFKITMPREPLACE" } },
            { PjlId.FuserUnitReplaceCount, new[] { "DINQUIRE", "BRFUSERREPLACE" } },
            { PjlId.WasteTonerBoxReplaceCount, new[] { "DINQUIRE", "BRWASTETONERREPLACE" } }, // laser models
            { PjlId.WasteTankReplaceCount, new[] { "DINQUIRE", "BRWASTETANKREPLACE" } }, // ink models
            { PjlId.BeltUnitReplaceCount, new[] { "DINQUIRE", "BRBELTREPLACE" } },
            { PjlId.LaserUnitReplaceCount, new[] { "DINQUIRE", "BRLASERREPLACE" } },
            { PjlId.JamMpManual, new[] { "DINQUIRE", "BRJAMMP" } },
            { PjlId.JamTray1, new[] { "DINQUIRE", "BRJAMTRAY1" } },
            { PjlId.JamTray2, new[] { "DINQUIRE", "BRJAMTRAY2" } },
            { PjlId.JamTray3, new[] { "DINQUIRE", "BRJAMTRAY3" } },
            { PjlId.JamTray4, new[] { "DINQUIRE", "BRJAMTRAY4" } },
            { PjlId.JamTray5, new[] { "DINQUIRE", "BRJAMTRAY5" } },
            { PjlId.JamInside, new[] { "DINQUIRE", "BRJAMINSIDE" } },
            { PjlId.JamRear, new[] { "DINQUIRE", "BRJAMREAR" } },
            { PjlId.Jam2Sided, new[] { "DINQUIRE", "BRJAMDUPLEX" } },
            { PjlId.JamTotal, new[] { "DINQUIRE", "BRJAMTOTAL" } },
            { PjlId.JamAdf1Sided, new[] { "DINQUIRE", "BRJAMADF" } },
            { PjlId.JamAdf2Sided, new[] { "DINQUIRE", "BRJAMADFDUPLEX" } },
            { PjlId.JamMxRearCover, new[] { "DINQUIRE", "BRJAMMXREARCOVER" } },
            { PjlId.JamMx1, new[] { "DINQUIRE", "BRJAMMX1" } },
            { PjlId.JamMx2, new[] { "DINQUIRE", "BRJAMMX2" } },
            { PjlId.JamMx3, new[] { "DINQUIRE", "BRJAMMX3" } },
            { PjlId.JamMx4, new[] { "DINQUIRE", "BRJAMMX4" } },
            { PjlId.TonerInkRemainingLife, new[] { "DINQUIRE", "BRTONERLIFE" } }, // mono models
            { PjlId.KTonerInkRemainingLife, new[] { "DINQUIRE", "BRTONERLIFEK" } }, // colour models
            { PjlId.CTonerInkRemainingLife, new[] { "DINQUIRE", "BRTONERLIFEC" } },
            { PjlId.MTonerInkRemainingLife, new[] { "DINQUIRE", "BRTONERLIFEM" } },
            { PjlId.YTonerInkRemainingLife, new[] { "DINQUIRE", "BRTONERLIFEY" } },
            { PjlId.Coverage, new[] { "DINQUIRE", "BRCOVERAGE" } }, // mono models
            { PjlId.BkCoverage, new[] { "DINQUIRE", "BRCOVERAGEBK" } }, // colour models
            { PjlId.CCoverage, new[] { "DINQUIRE", "BRCOVERAGEC" } },
            { PjlId.MCoverage, new[] { "DINQUIRE", "BRCOVERAGEM" } },
            { PjlId.YCoverage, new[] { "DINQUIRE", "BRCOVERAGEY" } },
        };

        /// <summary>
        /// Separators of reply lines and of replies (CR, LF, form feed).
        /// </summary>
        public static readonly char[] DelimiterChars = { '\r', '\n', '\f' };

        private const string PjlEcho = "@PJL";

        /// <summary>
        /// Returns command word and option as a new two-item list.
        /// </summary>
        public static List<string> GetPjlCommand(PjlId id)
        {
            return new List<string>(PjlCommands[id]);
        }

        public static string GetPjlCommandType(PjlId id)
        {
            string[] command;
            return PjlCommands.TryGetValue(id, out command) ? command[0] : string.Empty;
        }

        /// <summary>
        /// Finds the item a command word and option belong to, ignoring case and outer blanks.
        /// </summary>
        public static PjlId GetPjlId(string command, string option)
        {
            var cmd = (command ?? string.Empty).Trim();
            var opt = (option ?? string.Empty).Trim();
            foreach (var kv in PjlCommands)
            {
                if (string.Equals(kv.Value[0], cmd, StringComparison.OrdinalIgnoreCase) &&
                    string.Equals(kv.Value[1], opt, StringComparison.OrdinalIgnoreCase))
                {
                    return kv.Key;
                }
            }
            return PjlId.Unknown;
        }

        /// <summary>
        /// Sends one query per id, in order, and returns the replies in the same order. When the
        /// printer cannot be used at all, every entry carries that error code as its Result.
        /// </summary>
        public Tuple<int, List<PjlValue>> Get(List<PjlId> pjlIds, PjlUsbWrapper pjlHandler)
        {
            var pjls = pjlIds.Select(id => new PjlValue(PjlCommands[id][0], PjlCommands[id][1])).ToList();
            var ret = pjlHandler.GetCommandResponse(pjls);
            if (ret.Item2 == null)
            {
                pjls.ForEach(x => x.Result = ret.Item1);
                return new Tuple<int, List<PjlValue>>(ret.Item1, pjls);
            }
            return ret;
        }

        /// <summary>
        /// Turns the printer's status notices back on after a reading, so its status monitor
        /// keeps receiving them.
        /// </summary>
        public bool WriteStatus(PjlUsbWrapper pjlHandler)
        {
            return pjlHandler.SendNotifyStatusForStatusMonitor();
        }

        /// <summary>
        /// True when the printer answers the combined query with tags BelriRoPjl knows, even if a
        /// value then fails to parse.
        /// </summary>
        public static bool IsSupportedBelriRoPjl(PjlUsbWrapper pjlHandler)
        {
            var ret = new PjlUtil().Get(new List<PjlId> { PjlId.BelriRo }, pjlHandler);
            var reply = ret.Item2.FirstOrDefault();
            if (reply == null || reply.Result != Brlm03aCaller.Success || string.IsNullOrEmpty(reply.Value))
            {
                return false;
            }
            return new BelriRoPjl().AnalysisBrBelriRo(reply.Value, reply.HexString) != BelriRoPjl.PjlParseResult.NotSupport;
        }

        /// <summary>
        /// The first payload value of an INFO, RVERSION or USTATUS reply: "CODE=10001" gives
        /// "10001", "\"1.04\"" gives "1.04". A reply without the echoed command line or without a
        /// payload, or answered with "?" (not supported), gives an empty string.
        /// </summary>
        public static string AnalysisInfo(string value)
        {
            var lines = PayloadLines(value);
            return lines.Count == 0 ? string.Empty : LineValue(lines[0]);
        }

        /// <summary>
        /// The value of a DINQUIRE reply; same rules as AnalysisInfo.
        /// </summary>
        public static string AnalysisDinquire(string value)
        {
            return AnalysisInfo(value);
        }

        /// <summary>
        /// The number in a counter-like INFO reply: "BRDRUMCOUNT=1234" or "1234 PAGES" gives
        /// "1234"; no digits give an empty string.
        /// </summary>
        public static string AnalysisInfoLikeCountervalue(string value)
        {
            return Regex.Match(AnalysisInfo(value), @"\d+").Value;
        }

        /// <summary>
        /// The hex text of a log reply (such as BRINFOMAINTENANCE) with quotes, commas and blanks
        /// removed, ready for LogMibParser; the payload may span several lines. Hex digits are not
        /// checked here: LogMibParser reports bad ones.
        /// </summary>
        public static string ConvHexsString(string value)
        {
            var hex = string.Concat(PayloadLines(value).Select(LineValue));
            return new string(hex.Where(c => c != ',' && c != '"' && !char.IsWhiteSpace(c)).ToArray());
        }

        /// <summary>
        /// Pages per paper size from "SIZE=count" lines: "A4_LETTER=120" gives
        /// print_page_count_a4_letter = "120". Sizes are lower-cased with other characters turned
        /// into '_'; lines without a number are left out.
        /// </summary>
        public Dictionary<string, string> AnalysisPages(string value)
        {
            var ret = new Dictionary<string, string>();
            foreach (var line in PayloadLines(value))
            {
                var eq = line.IndexOf('=');
                if (eq <= 0) continue;
                var count = Regex.Match(LineValue(line), @"\d+").Value;
                var size = Regex.Replace(line.Substring(0, eq).Trim().ToLowerInvariant(), "[^a-z0-9]+", "_").Trim('_');
                if (count.Length == 0 || size.Length == 0) continue;
                ret["print_page_count_" + size] = count;
            }
            return ret;
        }

        /// <summary>
        /// Error history from one "text",page line per entry, newest first. Entry n (from 1) gives
        /// "string" and, when a page is given, "page"; entries with no text are left out but keep
        /// their number. Where the system code page needs it, the text is read again from the
        /// raw bytes in hexString, as BelriRoPjl does.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> AnalysisErrors(string value, string hexString)
        {
            if (BelriRoPjl.IsSpecialEncodingNeeded() && !string.IsNullOrEmpty(hexString))
            {
                value = BelriRoPjl.ConvertHexStringFromDevice(hexString);
            }
            var ret = new Dictionary<string, Dictionary<string, string>>();
            var number = 0;
            foreach (var line in PayloadLines(value).Take(10))
            {
                number++;
                var entry = LineValue(line);
                var page = string.Empty;
                var comma = entry.LastIndexOf(',');
                if (comma >= 0 && Regex.IsMatch(entry.Substring(comma + 1).Trim(), @"^\d+$"))
                {
                    page = entry.Substring(comma + 1).Trim();
                    entry = Unquote(entry.Substring(0, comma).Trim());
                }
                if (entry.Length == 0) continue;
                var item = new Dictionary<string, string> { { "string", entry } };
                if (page.Length > 0) item["page"] = page;
                ret[number.ToString()] = item;
            }
            return ret;
        }

        /// <summary>
        /// All status codes of a multi-status reply, numbered from "1" (at most ten). Codes may
        /// come one per line or comma-separated: "CODE=10001,40000" gives {"1":"10001",
        /// "2":"40000"}.
        /// </summary>
        public Dictionary<string, string> AnalysisStatus(string value)
        {
            return PayloadLines(value)
                .SelectMany(x => LineValue(x).Split(','))
                .Select(x => Unquote(x.Trim()))
                .Where(x => x.Length > 0)
                .Take(10)
                .Select((v, i) => new { v, i })
                .ToDictionary(x => (x.i + 1).ToString(), x => x.v);
        }

        /// <summary>
        /// The lines after the echoed command line, up to the next reply. Text before the echo
        /// (such as a leftover exit sequence) is skipped; no echo gives no lines.
        /// </summary>
        private static List<string> PayloadLines(string reply)
        {
            var ret = new List<string>();
            var start = string.IsNullOrEmpty(reply) ? -1 : reply.IndexOf(PjlEcho, StringComparison.Ordinal);
            if (start < 0) return ret;

            var lines = reply.Substring(start).Split(DelimiterChars, StringSplitOptions.RemoveEmptyEntries)
                .Select(x => x.Trim('\0', ' ', '\t'))
                .Where(x => x.Length > 0);
            foreach (var line in lines.Skip(1))
            {
                if (line.StartsWith(PjlEcho, StringComparison.Ordinal)) break;
                ret.Add(line);
            }
            return ret;
        }

        /// <summary>
        /// The value of one line: the part after '=' when the line is KEY=VALUE (the key holding
        /// no quote), unquoted; "?" (not supported) gives an empty string.
        /// </summary>
        private static string LineValue(string line)
        {
            var eq = line.IndexOf('=');
            var quote = line.IndexOf('"');
            var val = eq > 0 && (quote < 0 || quote > eq) ? Unquote(line.Substring(eq + 1).Trim()) : Unquote(line);
            return val == "?" ? string.Empty : val;
        }

        private static string Unquote(string val)
        {
            if (val.Length >= 2 && val[0] == '"' && val[val.Length - 1] == '"')
            {
                return val.Substring(1, val.Length - 2);
            }
            return val;
        }
    }
}
