/*
 * Turns a device's PJL reply of KEY=VALUE rows into the public properties of this object and
 * reports whether parsing worked. AnalysisBrBelriRo calls ConvertPjltags to keep only rows whose
 * key names an MrTag. When the default encoding is not one of four listed code pages and a hex
 * string is given, ConvertPjltags replaces the error history with the same data decoded from that
 * hex string. AnalysisBrBelriRo then routes each value by tag to a string, a list, a key/value
 * dictionary or a LogMibParser conversion. Properties are never reset, so tags missing from a
 * later call keep their earlier values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelriRo.Data.OtherDeviceDefinitionData;
using BelriRo.Utils.CommonLib.Mib;
using System.Text;

namespace BelriRo.Utils.CommonLib.PJL
{
    /// <summary>
    /// PJLプロトコルパースクラス
    /// </summary>
    public class BelriRoPjl
    {
        /// <summary>
        /// パース結果
        /// </summary>
        public enum PjlParseResult
        {
            /// <summary>
            /// パース成功
            /// </summary>
            Success,
            /// <summary>
            /// パースエラー
            /// </summary>
            ParseError,
            /// <summary>
            /// パース対象外
            /// </summary>
            NotSupport,
        }

        /// <summary>
        /// PJLで使用するデータ項目名の定義
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
        enum MrTag
        {
            /// <summary>
            /// Each member name is compared with the text left of '=' exactly, case included, so
            /// renaming a member changes which key is read.
            /// </summary>
            MODEL,
            SERIAL,
            MAINVERSION,
            CODE,
            GROUPID,
            BRINFOCOUNTER,
            BRINFOMAINTENANCE,
            BRINFOMAINTENANCE2,
            BRINFONEXTCARE,
            BRINFOCOVERAGE,
            BRINFOREPLACECOUNT,
            BRINFOJAMCOUNT,
            BRPRINTPAGESCLASSIFIEDSXDX,
            BRPRINTPAGESCLASSIFIEDSX,
            BRPRINTPAGESCLASSIFIEDDX,
            BRPRINTPAGESFUNCCOUNT,
            BRSCANCOUNT,
            BRPRINTPAGES,
            ERRORHISTORYUSER
        }

        /// <summary>
        /// 機種名
        /// </summary>
        public string Model { get; set; } = string.Empty;

        /// <summary>
        /// シリアル番号
        /// </summary>
        public string Serial { get; set; } = string.Empty;

        /// <summary>
        /// ファームウェアバージョン
        /// </summary>
        public string MainVersion { get; set; } = string.Empty;

        /// <summary>
        /// エラー履歴数
        /// </summary>
        public int ErrorHistoryCount { get; set; } = int.MinValue;

        /// <summary>
        /// SC
        /// </summary>
        public List<string> Code { get; set; } = new List<string>();

        /// <summary>
        /// グループID
        /// </summary>
        public List<string> GroupId { get; set; } = new List<string>();

        /// <summary>
        /// メンテナンスカウンタ
        /// </summary>
        public Dictionary<int, string> BrInfoCounter { get; set; } = new Dictionary<int, string>();

        /// <summary>
        /// メンテナンス時カウンタ(使用回数)
        /// </summary>
        public Dictionary<int, string> BrInfoMaintenance { get; set; } = new Dictionary<int, string>();

        /// <summary>
        /// メンテナンス時カウンタ(使用ページ)
        /// </summary>
        public Dictionary<int, string> BrInfoMaintenance2 { get; set; } = new Dictionary<int, string>();

        /// <summary>
        /// 次回メンテナンス実施枚数
        /// </summary>
        public Dictionary<int, string> BrInfoNextCare { get; set; } = new Dictionary<int, string>();

        /// <summary>
        /// トナー残量比率
        /// </summary>
        public Dictionary<int, string> BrInfoCoverage { get; set; } = new Dictionary<int, string>();

        /// <summary>
        /// 交換回数
        /// </summary>
        public Dictionary<int, string> BrInfoReplaceCount { get; set; } = new Dictionary<int, string>();

        /// <summary>
        /// ジャム回数
        /// </summary>
        public Dictionary<int, string> BrInfoJamCount { get; set; } = new Dictionary<int, string>();

        /// <summary>
        /// 使用ページ数(エンジンカウンタ)
        /// </summary>
        public Dictionary<int, string> BrPrintPagesClassifiedsxdx { get; set; } = new Dictionary<int, string>();

        /// <summary>
        /// 使用ページ数(コピー)
        /// </summary>
        public Dictionary<int, string> BrPrintPagesClassifiedsx { get; set; } = new Dictionary<int, string>();

        /// <summary>
        /// 使用ページ数(プリント)
        /// </summary>
        public Dictionary<int, string> BrPrintPagesClassifieddx { get; set; } = new Dictionary<int, string>();

        /// <summary>
        /// 使用ページ数(機能)
        /// </summary>
        public Dictionary<uint, string> BrPrintPagesFuncCount { get; set; } = new Dictionary<uint, string>();

        /// <summary>
        /// スキャン回数(機能)
        /// </summary>
        public Dictionary<uint, string> BrScanCount { get; set; } = new Dictionary<uint, string>();

        /// <summary>
        /// カラーベタ面積の50%以上で印刷したページ数
        /// </summary>
        public Dictionary<uint, string> BrPrintPages { get; set; } = new Dictionary<uint, string>();

        /// <summary>
        /// 最近のエラー履歴のエラーコード
        /// </summary>
        public Dictionary<int, string> ErrorHistoryDescription { get; set; } = new Dictionary<int, string>();

        /// <summary>
        /// 最近のエラー履歴のエラーコードに対応したカウンタ
        /// </summary>
        public Dictionary<int, string> ErrorHistoryDescriptionPageCount { get; set; } = new Dictionary<int, string>();

        /// <summary>
        /// Pjlタグパース
        /// </summary>
        /// <param name="pjlText">Pjl文字列</param>
        /// <param name="hexString">拡張PJL情報文字列(文字コードが日本語以外の場合に通信で受信した生の文字列を渡してください)</param>
        private static Dictionary<MrTag, string> ConvertPjltags(string pjlText, string hexString)
        {
            // Keyed by tag, so when a tag appears on several rows the last row wins.
            var pjltags = new Dictionary<MrTag, string>();

            // Splitting on PjlUtil.DelimiterChars gives one KEY=VALUE row per element, and empty
            // pieces are dropped so blank lines never reach the checks below.
            var resData = pjlText.Split(PjlUtil.DelimiterChars, StringSplitOptions.RemoveEmptyEntries);
            foreach (var row in resData)
            {
                if (row.Contains("="))
                {
                    // The limit of 2 splits only at the first '=', so a value that contains '='
                    // stays whole: MODEL=A=B gives key MODEL and value A=B.
                    var keyVal = row.Split(new[] { '=' }, 2);

                    // Rows whose key is not an MrTag name are skipped without error, including
                    // keys in other case or with surrounding spaces.
                    if (Enum.IsDefined(typeof(MrTag), keyVal[0]))
                    {
                        var value = keyVal[1];
                        // Only one pair of enclosing quotes is removed: "ABC" becomes ABC, while a
                        // value quoted on one side only, such as "ABC, is kept as it is.
                        if (keyVal[1].IndexOf("\"", StringComparison.Ordinal) == 0
                            && keyVal[1].LastIndexOf("\"", StringComparison.Ordinal) == keyVal[1].Length - 1)
                        {
                            value = keyVal[1].Remove(0, 1);
                            value = value.Remove(value.Length - 1, 1);
                        }
                        pjltags[(MrTag)Enum.Parse(typeof(MrTag), keyVal[0])] = value;
                    }
                }
            }

            // SIZE_16 Encoding用
            if (IsSpecialEncodingNeeded() && hexString != null)
            {
                // The raw device text is decoded again here with the system default encoding,
                // through ConvertHexStringFromDevice.
                var manual = ConvertHexStringFromDevice(hexString);
                var resDataManual = manual.Split(PjlUtil.DelimiterChars, StringSplitOptions.RemoveEmptyEntries);
                foreach (var row in resDataManual)
                {
                    if (row.Contains("="))
                    {
                        var keyVal = row.Split(new[] { '=' }, 2);
                        // Every other tag keeps the value read from pjlText, so the two inputs can
                        // disagree on anything except the error history.
                        if (Enum.IsDefined(typeof(MrTag), keyVal[0]) && Enum.Parse(typeof(MrTag), keyVal[0]).Equals(MrTag.ERRORHISTORYUSER))
                        {
                            // This value replaces the one read from pjlText. Trim removes every
                            // leading and trailing quote, not just one pair.
                            pjltags[(MrTag)Enum.Parse(typeof(MrTag), keyVal[0])] = keyVal[1].Trim('"');
                        }
                    }
                }
            }

            // An empty result means no row had a known key, which AnalysisBrBelriRo reports as
            // NotSupport.
            return pjltags;
        }

        /// <summary>
        /// Pjlのパース
        /// </summary>
        /// <param name="pjlText">Pjl文字列</param>
        /// <param name="hexString">拡張PJL情報文字列(文字コードが日本語以外の場合に通信で受信した生の文字列を渡してください)</param>
        public PjlParseResult AnalysisBrBelriRo(string pjlText, string hexString = null)
        {
            // Any exception thrown while splitting or converting, including one from LogMibParser,
            // ends in ParseError. Properties assigned before the throw keep their new values, and
            // the rest keep what they held before the call.
            try
            {
                var pjltags = ConvertPjltags(pjlText, hexString);

                // Telling "no recognised tag at all" apart from a malformed value lets callers
                // separate a reply in another format from a broken one.
                if (pjltags.Count == 0)
                {
                    return PjlParseResult.NotSupport;
                }

                // Each tag sets only its own properties. Properties of tags absent from this text
                // are left untouched.
                foreach (var tag in pjltags)
                {
                    var key = tag.Key;
                    List<Logmib> mibs;
                    switch (key)
                    {
                        case MrTag.BRINFOCOUNTER:
                            // Commas are removed so the whole value reaches ValParser as one
                            // unbroken string. The second argument is true for this tag, the two
                            // maintenance tags and BRINFONEXTCARE, and false for coverage, replace
                            // and jam counts.
                            mibs = LogMibParser.ValParser(tag.Value.Replace(",", string.Empty), true);
                            BrInfoCounter = LogMibParser.ConvertCounter(mibs);
                            break;
                        case MrTag.BRINFOMAINTENANCE:
                            mibs = LogMibParser.ValParser(tag.Value.Replace(",", string.Empty), true);
                            BrInfoMaintenance = LogMibParser.ConvertCounter(mibs);
                            break;
                        case MrTag.BRINFOMAINTENANCE2:
                            mibs = LogMibParser.ValParser(tag.Value.Replace(",", string.Empty), true);
                            BrInfoMaintenance2 = LogMibParser.ConvertCounter(mibs);
                            break;
                        case MrTag.BRINFONEXTCARE:
                            mibs = LogMibParser.ValParser(tag.Value.Replace(",", string.Empty), true);
                            BrInfoNextCare = LogMibParser.ConvertCounter(mibs);
                            break;
                        case MrTag.BRINFOCOVERAGE:
                            // Coverage is the only tag converted with ConvertCoverage instead of
                            // ConvertCounter.
                            mibs = LogMibParser.ValParser(tag.Value.Replace(",", string.Empty), false);
                            BrInfoCoverage = LogMibParser.ConvertCoverage(mibs);
                            break;
                        case MrTag.BRINFOREPLACECOUNT:
                            mibs = LogMibParser.ValParser(tag.Value.Replace(",", string.Empty), false);
                            BrInfoReplaceCount = LogMibParser.ConvertCounter(mibs);
                            break;
                        case MrTag.BRINFOJAMCOUNT:
                            mibs = LogMibParser.ValParser(tag.Value.Replace(",", string.Empty), false);
                            BrInfoJamCount = LogMibParser.ConvertCounter(mibs);
                            break;
                        case MrTag.BRSCANCOUNT:
                            // The flat list is read as key,value pairs by position.
                            // "1,100,2,200,1,300,3" gives [1,100], [2,200], [1,300] and [3]. The
                            // lone [3], pairs with an empty side, and keys that are not unsigned
                            // integers (such as -1) are dropped. A repeated key keeps its last
                            // pair, so the result is {1:300, 2:200}.
                            BrScanCount = tag.Value.Split(',')
                                .Select((v, i) => new { v, i })
                                .GroupBy(v => v.i / 2)
                                .Select(g => g.Select(v => v.v).ToList()).ToList()
                                .Where(x => x.Count >= 2 && !string.IsNullOrEmpty(x[0]) && !string.IsNullOrEmpty(x[1]))
                                .Where(x => uint.TryParse(x[0], out _))
                                .GroupBy(x => x[0])
                                .Select(g => g.Last())
                                .ToDictionary(x => uint.Parse(x[0]), x => x[1]);
                            break;
                        case MrTag.BRPRINTPAGES:
                            // Same pairing as BRSCANCOUNT. Grouping uses the key text, so keys
                            // that are equal only after parsing, such as 1 and 01, both survive;
                            // ToDictionary then throws on the duplicate, which ends in ParseError.
                            BrPrintPages = tag.Value.Split(',')
                                .Select((v, i) => new { v, i })
                                .GroupBy(v => v.i / 2)
                                .Select(g => g.Select(v => v.v).ToList()).ToList()
                                .Where(x => x.Count >= 2 && !string.IsNullOrEmpty(x[0]) && !string.IsNullOrEmpty(x[1]))
                                .Where(x => uint.TryParse(x[0], out _))
                                .GroupBy(x => x[0])
                                .Select(g => g.Last())
                                .ToDictionary(x => uint.Parse(x[0]), x => x[1]);
                            break;
                        case MrTag.BRPRINTPAGESFUNCCOUNT:
                            // Same pairing as BRSCANCOUNT, so a value with no valid pair replaces
                            // any earlier dictionary with an empty one.
                            BrPrintPagesFuncCount = tag.Value.Split(',')
                                .Select((v, i) => new { v, i })
                                .GroupBy(v => v.i / 2)
                                .Select(g => g.Select(v => v.v).ToList()).ToList()
                                .Where(x => x.Count >= 2 && !string.IsNullOrEmpty(x[0]) && !string.IsNullOrEmpty(x[1]))
                                .Where(x => uint.TryParse(x[0], out _))
                                .GroupBy(x => x[0])
                                .Select(g => g.Last())
                                .ToDictionary(x => uint.Parse(x[0]), x => x[1]);
                            break;
                        case MrTag.CODE:
                            // Empty items from doubled or trailing commas are dropped, so "A,,B,"
                            // yields [A, B]. Order is kept and duplicates are not removed.
                            Code = tag.Value.Split(',').Where(x => !string.IsNullOrEmpty(x)).ToList();
                            break;
                        case MrTag.GROUPID:
                            GroupId = tag.Value.Split(',').Where(x => !string.IsNullOrEmpty(x)).ToList();
                            break;
                        case MrTag.MODEL:
                            // Model, serial and version take the value as given, after the single
                            // quote pair is stripped in ConvertPjltags.
                            Model = tag.Value;
                            break;
                        case MrTag.SERIAL:
                            Serial = tag.Value;
                            break;
                        case MrTag.MAINVERSION:
                            MainVersion = tag.Value;
                            break;
                        case MrTag.ERRORHISTORYUSER:
                            var value = tag.Value;
                            // A value with exactly ten items equal to "0" stores nothing, and
                            // ErrorHistoryCount stays int.MinValue. Any other number of zeros,
                            // even eleven, goes on to be parsed.
                            if (value.Split(',').Count(x => x == "0") != 10)
                            {
                                // The pair form is used only if every complete pair has an integer
                                // second item. A trailing unpaired item is not checked.
                                if (value.Split(',').Select((v, i) => new { v, i })
                                    .GroupBy(v => v.i / 2)
                                    .Select(g => g.Select(v => v.v).ToList()).ToList()
                                    .Where(x => x.Count == 2)
                                    .All(x => int.TryParse(x[1], out _)))
                                {
                                    // i is the pair's position among complete pairs, so stored
                                    // indices follow the slot order of the value and may have
                                    // gaps.
                                    var res = value.Split(',').Select((v, i) => new { v, i })
                                        .GroupBy(v => v.i / 2)
                                        .Select(g => g.Select(v => v.v).ToList())
                                        .Where(x => x.Count == 2).ToList()
                                        .Select((v, i) => new { v, i });

                                    foreach (var strval in res)
                                    {
                                        // Trace of "E1,100,0,0,,5,E2,300": pair 0 stores E1 and
                                        // 100, and pair 1 has code "0" and is skipped. Pair 2 has
                                        // an empty code and stores an empty description with count
                                        // "0", dropping its 5. Pair 3 stores E2 and 300.
                                        if (strval.v.Count == 2 && !string.IsNullOrEmpty(strval.v[0]))
                                        {
                                            if (strval.v[0] != "0")
                                            {
                                                // Add throws on an index already present, for
                                                // example one left by an earlier call on the same
                                                // instance, and the catch turns that into
                                                // ParseError.
                                                ErrorHistoryDescription.Add(strval.i, strval.v[0]);
                                                ErrorHistoryDescriptionPageCount.Add(strval.i, strval.v[1]);
                                            }
                                        }
                                        if (string.IsNullOrEmpty(strval.v[0]))
                                        {
                                            ErrorHistoryDescription.Add(strval.i, string.Empty);
                                            ErrorHistoryDescriptionPageCount.Add(strval.i, "0");
                                        }
                                    }

                                    // Counts every stored entry, empty-code slots included, and
                                    // any entries already in the dictionary; in the trace above,
                                    // on a fresh instance, this is 3.
                                    ErrorHistoryCount = ErrorHistoryDescription.Count;
                                }
                                else
                                {
                                    // When some second item is not an integer, the value is read
                                    // as a plain list of codes. Empties are dropped and the rest
                                    // are numbered from 0, so "E1,E2,,E3" gives {0:E1, 1:E2,
                                    // 2:E3}. Items equal to "0" are kept here. The description
                                    // dictionary is replaced, while the page counts and
                                    // ErrorHistoryCount stay unchanged.
                                    ErrorHistoryDescription = value.Split(',').Where(x => !string.IsNullOrEmpty(x)).Select((v, i) => new { v, i })
                                        .ToDictionary(x => x.i, x => x.v);
                                }
                            }
                            break;
                        case MrTag.BRPRINTPAGESCLASSIFIEDSXDX:
                            // Same pairing as BRSCANCOUNT, but keys are parsed as int, so negative
                            // keys such as -1 are kept rather than dropped.
                            BrPrintPagesClassifiedsxdx = tag.Value.Split(',')
                                .Select((v, i) => new { v, i })
                                .GroupBy(v => v.i / 2)
                                .Select(g => g.Select(v => v.v).ToList()).ToList()
                                .Where(x => x.Count >= 2 && !string.IsNullOrEmpty(x[0]) && !string.IsNullOrEmpty(x[1]))
                                .Where(x => int.TryParse(x[0], out _))
                                .GroupBy(x => x[0])
                                .Select(g => g.Last())
                                .ToDictionary(x => int.Parse(x[0]), x => x[1]);
                            break;
                        case MrTag.BRPRINTPAGESCLASSIFIEDSX:
                            BrPrintPagesClassifiedsx = tag.Value.Split(',')
                                .Select((v, i) => new { v, i })
                                .GroupBy(v => v.i / 2)
                                .Select(g => g.Select(v => v.v).ToList()).ToList()
                                .Where(x => x.Count >= 2 && !string.IsNullOrEmpty(x[0]) && !string.IsNullOrEmpty(x[1]))
                                .Where(x => int.TryParse(x[0], out _))
                                .GroupBy(x => x[0])
                                .Select(g => g.Last())
                                .ToDictionary(x => int.Parse(x[0]), x => x[1]);
                            break;
                        case MrTag.BRPRINTPAGESCLASSIFIEDDX:
                            BrPrintPagesClassifieddx = tag.Value.Split(',')
                                .Select((v, i) => new { v, i })
                                .GroupBy(v => v.i / 2)
                                .Select(g => g.Select(v => v.v).ToList()).ToList()
                                .Where(x => x.Count >= 2 && !string.IsNullOrEmpty(x[0]) && !string.IsNullOrEmpty(x[1]))
                                .Where(x => int.TryParse(x[0], out _))
                                .GroupBy(x => x[0])
                                .Select(g => g.Last())
                                .ToDictionary(x => int.Parse(x[0]), x => x[1]);
                            break;
                    }
                }

                // Success means only that no exception occurred. A tag whose value held no usable
                // pair still counts and leaves an empty dictionary.
                return PjlParseResult.Success;
            }
            catch (Exception)
            {
                return PjlParseResult.ParseError;
            }
        }

        /// <summary>
        /// 既定の文字コードが日本語・中国語・韓国語以外の場合に特殊な変換が必要かを判定
        /// </summary>
        public static bool IsSpecialEncodingNeeded()
        {
            // 932, 936, 950 and 949 are the Windows code pages for Japanese, Simplified Chinese,
            // Traditional Chinese and Korean. For any other default encoding this returns true,
            // and ConvertPjltags rereads the error history from the hex string.
            if (Encoding.Default.Equals(Encoding.GetEncoding(932))
                || Encoding.Default.Equals(Encoding.GetEncoding(936))
                || Encoding.Default.Equals(Encoding.GetEncoding(950))
                || Encoding.Default.Equals(Encoding.GetEncoding(949)))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// デバイスから受信した16進文字列を既定の文字コードの文字列に変換
        /// </summary>
        public static string ConvertHexStringFromDevice(string hexString)
        {
            // Stays null when no hex string is given, so callers get null rather than an empty
            // string.
            string converted = null;
            if (hexString != null)
            {
                // Each item from ConvBytes passes through MibUtil.ConvertCharacter before
                // decoding.
                var bytes = LogMibParser.ConvBytes(hexString).ToList().Select(x => MibUtil.ConvertCharacter(x, false, CharsetRfc3808.Unknown)).ToArray();
                // Decoding uses the system default encoding, so the same hex input can give
                // different text on machines set to different code pages.
                converted = Encoding.Default.GetString(bytes);
            }
            return converted;
        }
    }
}
