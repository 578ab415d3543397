/*
 * Writes CSV rows by appending quoted, comma-separated fields to a file.
 */
using System.IO;
using System.Linq;

namespace BelriRo.Utils.APPLib.Ini
{
    public static class EasyCsv
    {
        public static StreamWriter Open(string filePath)
        {
            // Opens in append mode, creating the file if needed; the caller owns and must dispose
            // the writer.
            return new StreamWriter(filePath, true);
        }

        public static void WriteRow(StreamWriter sw, string[] items)
        {
            // Backslashes are doubled, then quotes doubled and each field wrapped in quotes, e.g.
            // a"b\c becomes "a""b\\c". A null item throws, and an empty array makes Aggregate
            // throw.
            string concatenatedRows = items
                .Select(item => item.Replace(@"\", @"\\") )
                .Select(item => "\"" + item.Replace("\"", "\"\"") + "\"")
                .Aggregate((a, b) => a + "," + b);

            sw.WriteLine(concatenatedRows);
        }
    }
}
