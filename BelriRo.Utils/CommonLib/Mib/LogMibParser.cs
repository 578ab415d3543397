/*
 * Decodes hex strings of id, optional flag, length and data records into Logmib entries, then
 * turns those entries into dictionaries of strings keyed by id. Each public ConvLike method
 * returns an empty dictionary for null input and null if any step throws. Otherwise it passes
 * ValParser's record list to one of three converters. ValParser gets its bytes from ConvBytes and
 * reads records until it meets an 0xFF byte or runs out of bytes. The converters differ in how
 * they format a value: ConvertStatus maps it through StatusInt2String, ConvertCoverage builds a
 * two-part decimal and ConvertCounter writes the integer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace BelriRo.Utils.CommonLib.Mib
{
    public static class LogMibParser
    {
        /// <summary>
        /// These are the only ids ConvertStatus keeps; a record with any other id is dropped before
        /// its value is looked up.
        /// </summary>
        public static readonly HashSet<int> StatusSet =
            new HashSet<int>() {
                 49 // BLACK
                ,50 // CYAN
                ,51 // MAGNENTA
                ,52 // YELLOW
                ,99 // Drum
                ,127 // FeedRoller
                ,118 // ToneCartC
                ,119 // ToneCartM
                ,120 // ToneCartY
                ,104 // Belt
                ,85 // WasteBox
                ,84 // FUser
                ,103 // Laser
                ,53 // PF Kit1
                ,54 // PF Kit2
                ,55 // PF Kit MP
                ,100 // IU
                ,145 // TranRoller
                ,102 // TransUnit
            };
        
        /// <summary>
        /// 上記、メンテナンス情報の固定値
        /// </summary>
        public static readonly Dictionary<uint, string> StatusInt2String = new Dictionary<uint, string>() {
            {1, "stable"},
            {2, "near ended"},
            {3, "ended"},
            {4, "no unit"},
            {5, "empty(warning)"},
            {6, "stopped"},
            {7, "remaining life error(warning)"}
        };

        /// <summary>
        /// メンテナンス情報Logmibのパーサ
        /// </summary>
        public static Dictionary<int, string> ConvertStatus(List<Logmib> logmib) {

            // When an id repeats, the last record in input order wins. A converted value with no
            // key in StatusInt2String throws KeyNotFoundException, and the ConvLike caller turns
            // that into null.
            return logmib
                .FindAll(x => StatusSet.Contains(x.Id)) // 上記以外の情報は取らない
                .GroupBy(x => x.Id) // 基本的にこの時点では重複は除かれているので無くても問題は無さそう。念のため残す
                .Select(g => g.Last())
                .ToDictionary(x => x.Id, x => StatusInt2String[x.SmartIntConverter()]);
        }

        /// <summary>
        /// 消耗品被覆率Logmibのパーサ
        /// </summary>
        public static Dictionary<int, string> ConvertCoverage(List<Logmib> logmib) {

            // The first data byte is the whole part and the second, padded to two digits, is the
            // fraction, so bytes 12 and 5 give "12.05". Invariant culture keeps the dot as the
            // separator whatever the machine locale is. A record with fewer than two data bytes
            // throws.
            return logmib
                .GroupBy(x => x.Id) // 基本的にこの時点では重複は除かれているので無くても問題は無さそう。念のため残す
                .Select(g => g.Last())
                .ToDictionary(
                    x => x.Id,
                    x => decimal.Parse(x.Data[0].ToString() + "." + x.Data[1].ToString("D2"), CultureInfo.InvariantCulture).ToString("G0", CultureInfo.InvariantCulture)
                );
        }

        /// <summary>
        /// 交換回数、
        /// 印刷枚数Logmibのパーサ
        /// </summary>
        public static Dictionary<int, string> ConvertCounter(List<Logmib> logmib) {

            // Each value becomes a decimal string through SmartIntConverter, and a later record
            // with the same id replaces an earlier one.
            return logmib
                .GroupBy(x => x.Id) // 基本的にこの時点では重複は除かれているので無くても問題は無さそう。念のため残す
                .Select(g => g.Last())
                .ToDictionary(x => x.Id, x => x.SmartIntConverter().ToString());
        }

        #region Publicメソッドとしてデータ変換

        /// <summary>
        /// Logmib DeviceCmon2.2 準拠の パーサ その１
        /// </summary>
        public static Dictionary<int, string> ConvLikeInfoCounter(string hexstring) {
            // The catch swallows any failure, such as a bad hex digit or a record running past the
            // end of the data, and returns null. Callers can therefore tell a failure (null) apart
            // from no input (empty).
            try {
                // 空を渡されたらエラーではなく、空の返事を返す
                if (hexstring == null) {
                    return new Dictionary<int, string>();
                }

                // Info counter records carry a flag byte after their id.
                return ConvertCounter(ValParser(hexstring, true));    
            } catch {
                // エラー時の値はnull
                return null;
            }
        }

        /// <summary>
        /// Logmib DeviceCmon2.2 準拠の パーサ その２
        /// </summary>
        public static Dictionary<int, string> ConvLikeMaintenanceInfo(string hexstring) {
            try {
                // 空を渡されたらエラーではなく、空の返事を返す
                if (hexstring == null) {
                    return new Dictionary<int, string>();
                }

                // Maintenance status records also carry a flag byte.
                return ConvertStatus(ValParser(hexstring, true));
            } catch {
                // エラー時の値はnull
                return null;
            }
        }

        /// <summary>
        /// Logmib DeviceCmon2.2 準拠の パーサ その３
        /// </summary>
        public static Dictionary<int, string> ConvLikeReplaceCount(string hexstring) {
            try {
                // 空を渡されたらエラーではなく、空の返事を返す
                if (hexstring == null) {
                    return new Dictionary<int, string>();
                }

                // Replace-count records have no flag byte, so the length byte follows the id
                // directly.
                return ConvertCounter(ValParser(hexstring, false));
            } catch {
                // エラー時の値はnull
                return null;
            }
        }

        /// <summary>
        /// Logmib DeviceCmon2.2 準拠の パーサ その４
        /// </summary>
        public static Dictionary<int, string> ConvLikeCoverage(string hexstring) {
            try {
                // 空を渡されたらエラーではなく、空の返事を返す
                if (hexstring == null) {
                    return new Dictionary<int, string>();
                }

                // Coverage records have no flag byte either.
                return ConvertCoverage(ValParser(hexstring, false));
            }
            catch {
                // エラー時の値はnull
                return null;
            }
        }
        #endregion

        /// <summary>
        /// ROMが返す情報から、案件ごとの処理をしない、仕様の範囲で共通のパーサ
        /// </summary>
        public static List<Logmib> ValParser(string hexstring, bool hasFlag) {
            List<Logmib> res = new List<Logmib>();

            var bytes = ConvBytes(hexstring).AsEnumerable().ToList(); 

            // endOffset is the read cursor, and each pass consumes one record. For example, with
            // hasFlag true the bytes 31 00 02 01 F4 FF give id 49, flag 0, length 2 and data {1,
            // 244`}, and the FF then ends the loop.
            int endOffset = 0;
            while(endOffset<bytes.Count) {
                // FFで終端される
                if (bytes[endOffset] == 0xff) {
                    break;
                }

                int id = bytes[endOffset++];
                byte flag = 0;
                if (hasFlag) {
                    flag = bytes[endOffset++];
                }
                int length = bytes[endOffset++];

                List<byte> datas = new List<byte>();
                // If the declared length runs past the end of the bytes, the List indexer throws
                // ArgumentOutOfRangeException instead of yielding a short record.
                for (int i = 0; i < length; i++) {
                    datas.Add(bytes[endOffset++]);
                }

                res.Add(new Logmib() { Id= id, Flag = flag, Data = datas.ToArray() });
            }

            return res;
        }

        /// <summary>
        /// 16進文字列を1バイトずつ読み取ってバイト配列に変換する
        /// </summary>
        public static byte[] ConvBytes(string hexstring) {
            // Each pair of hex characters becomes one byte, so "1F" gives 31. A null string throws
            // here, which is why the ConvLike methods test for null first.
            byte[] bytes = new byte[(hexstring.Length + 1) / 2];
            for (int i = 0; i < bytes.Length; i++) {
                bytes[i] = Convert.ToByte(hexstring.Substring(i * 2, 2), 16);
            }
            return bytes;
        }
    }
}
