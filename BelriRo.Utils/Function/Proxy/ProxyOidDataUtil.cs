/*
 * Loads a CSV table that describes SNMP OIDs for a proxy collector and turns it into ProxyOidData
 * objects. ReadProxyCollectOidList reads the file into rows of fields. GetOidList then finds the
 * header row by column name and maps each later row, using ParseType and ParseRw to turn text into
 * numeric codes. ConvertFromProxyOidDataToOidData reduces that list to the library's OidData form.
 */
using Library.Network.Snmp;
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BelriRo.Utils.Function.Proxy
{
    public static class ProxyOidDataUtil
    {
        private static string csvFileName = "ProxyOidData.csv";

        /// <summary>
        /// Reads "ProxyOidData.csv" in the folder path (the working folder when empty). Returns null
        /// if the file cannot be read or holds no rows.
        /// </summary>
        public static List<ProxyOidData> ReadProxyCollectOidList(string path = "")
        {
            // Holds raw string[] rows; GetOidList casts each element back to string[].
            ArrayList arrayList = new ArrayList();
            // Only the file reading is inside the try, so any read failure, such as a missing
            // file, yields null; the conversion after it runs outside the try.
            try
            {
                using (TextFieldParser csvReader = new TextFieldParser(System.IO.Path.Combine(path, csvFileName), Encoding.UTF8))
                {
                    csvReader.TextFieldType = FieldType.Delimited;
                    csvReader.Delimiters = new string[] { "," };
                    // Quotes get no special handling, so a comma inside quotes still splits the
                    // field.
                    csvReader.HasFieldsEnclosedInQuotes = false;
                    csvReader.TrimWhiteSpace = true;

                    while (!csvReader.EndOfData)
                    {
                        string[] str = csvReader.ReadFields();
                        // blank column cannot be omitted.
                        if (str == null || !string.IsNullOrEmpty(str[0]))
                        {
                            // Together the two checks keep a row only when it is non-null and its
                            // trimmed first field is non-empty; a row like ",x,y" is dropped, so
                            // the header and every data row need something in the first column.
                            if (str != null && str[0] != string.Empty)
                            {
                                arrayList.Add(str);
                            }
                        }
                    }
                }
            }
            catch
            {
                return null;
            }
            return GetOidList(arrayList);
        }

        /// <summary>
        /// Works in two phases over the rows. Until all eight column names have been seen, it
        /// treats rows as header candidates; after that it maps each following row to a
        /// ProxyOidData. Returns null for no rows and an empty list if the header is never
        /// completed.
        /// </summary>
        static List<ProxyOidData> GetOidList(ArrayList stringTable)
        {
            if (stringTable.Count == 0)
                return null;

            List<ProxyOidData> oidList = new List<ProxyOidData>();
            // -1 means the column has not been found yet.
            int cOid = -1;
            int cType = -1;
            int cRw = -1;
            int cMin = -1;
            int cMax = -1;
            int cHasIndex = -1;
            int cValue = -1;
            int cSource = -1;
            bool isFound = false;

            foreach (string[] str in stringTable)
            {
                // The indexes are not reset between rows, so names spread over several leading
                // rows also combine; a header-candidate row is never turned into data.
                if (!isFound)
                {
                    var columns = str.Select((val, idx) => new { val, idx });
                    foreach (var column in columns)
                    {
                        // Names compare case-insensitively, and if a name appears twice the later
                        // column wins.
                        if (column.val.ToLower() == "oid".ToLower())
                        {
                            cOid = column.idx;
                        }
                        else if (column.val.ToLower() == "type".ToLower())
                        {
                            cType = column.idx;
                        }
                        else if (column.val.ToLower() == "readwriteProperty".ToLower())
                        {
                            cRw = column.idx;
                        }
                        else if (column.val.ToLower() == "minimumsize".ToLower())
                        {
                            cMin = column.idx;
                        }
                        else if (column.val.ToLower() == "maxsize".ToLower())
                        {
                            cMax = column.idx;
                        }
                        else if (column.val.ToLower() == "hasIndex".ToLower())
                        {
                            cHasIndex = column.idx;
                        }
                        else if (column.val.ToLower() == "value".ToLower())
                        {
                            cValue = column.idx;
                        }
                        else if (column.val.ToLower() == "source".ToLower())
                        {
                            cSource = column.idx;
                        }
                    }

                    // All eight must be present; for example, a header without "source" leaves
                    // isFound false, every row is scanned as a header, and the result is an empty
                    // list.
                    if (cOid >= 0 && cType >= 0 && cRw >= 0 && cMin >= 0 && cMax >= 0 && cHasIndex >= 0 && cValue >= 0 && cSource >= 0)
                        isFound = true;
                }
                else
                {
                    ProxyOidData Value = new ProxyOidData
                    {
                        Oid = str[cOid],
                        Type = ParseType(str[cType]),
                        ReadWriteProperty = ParseRw(str[cRw]),
                    };
                    // A size that does not parse keeps its default bound (int.MinValue or
                    // int.MaxValue), so an empty cell leaves that side of the range open.
                    if (int.TryParse(str[cMin], out int mintemp))
                    {
                        Value.MinimumSize = mintemp;
                    }
                    if (int.TryParse(str[cMax], out int maxtemp))
                    {
                        Value.MaxSize = maxtemp;
                    }

                    // Any text that contains "true" in any letter case, such as TRUE or True, sets
                    // HasIndex; all other text gives false.
                    Value.HasIndex = str[cHasIndex].ToLower().Contains("true");
                    Value.Value = str[cValue];
                    // Source names must match exactly, including case; anything else, such as
                    // "fix" or "dynamic", leaves Source at InvalidEod.
                    switch ((str[cSource]))
                    {
                        case "MRPJL":
                            {
                                Value.Source = ProxyOidData.EnumSourceKind.Mrpjl;
                                break;
                            }
                        case "PML":
                            {
                                Value.Source = ProxyOidData.EnumSourceKind.Pml;
                                break;
                            }
                        case "FIX":
                            {
                                Value.Source = ProxyOidData.EnumSourceKind.Fix;
                                break;
                            }
                        case "Dynamic":
                            {
                                Value.Source = ProxyOidData.EnumSourceKind.Dynamic;
                                break;
                            }
                    }


                    oidList.Add(Value);
                }
            }

            return oidList;
        }

        /// <summary>
        /// Maps access text case-insensitively: readonly gives 0, readwrite 1, writeonly 2, and
        /// anything else -1.
        /// </summary>
        static int ParseRw(string rw)
        {
            int Val = -1;
            switch (rw.ToLower())
            {
                case "readonly":
                    {
                        Val = 0;
                        break;
                    }
                case "readwrite":
                    {
                        Val = 1;
                        break;
                    }
                case "writeonly":
                    {
                        Val = 2;
                        break;
                    }
            }

            return Val;
        }

        /// <summary>
        /// Maps type names case-insensitively to the SNMP BER type tags in decimal, for example
        /// ipaddress 64 = 0x40 and counter64 70 = 0x46; unknown names give -1.
        /// </summary>
        static int ParseType(string type)
        {
            int Val = -1;
            switch (type.ToLower())
            {
                case "integer":
                    {
                        Val = 2;
                        break;
                    }
                case "octetstring":
                    {
                        Val = 4;
                        break;
                    }
                case "objectidentifier":
                    {
                        Val = 6;
                        break;
                    }
                case "ipaddress":
                    {
                        Val = 64;
                        break;
                    }
                case "counter":
                    {
                        Val = 65;
                        break;
                    }
                case "gauge":
                    {
                        Val = 66;
                        break;
                    }
                case "timeticks":
                    {
                        Val = 67;
                        break;
                    }
                case "counter64":
                    {
                        Val = 70;
                        break;
                    }
            }

            return Val;
        }

        /// <summary>
        /// Keeps only Oid and Type (copied into MessType), one OidData per item in order; the list
        /// must not be null, because a foreach over null throws.
        /// </summary>
        public static List<OidData> ConvertFromProxyOidDataToOidData(List<ProxyOidData> proxyOidList)
        {
            List<OidData> oidList = new List<OidData>();
            foreach (ProxyOidData item in proxyOidList)
            {
                OidData v = new OidData
                {
                    Oid = item.Oid,
                    MessType = item.Type
                };

                oidList.Add(v);
            }
            return oidList;
        }
    }

    /// <summary>
    /// proxy collector software device list data.
    /// </summary>
    public class ProxyOidData
    {
        public string Oid { get; set; }

        public int Type { get; set; }

        /// <summary>
        /// Access code from ParseRw: 0 read-only, 1 read-write, 2 write-only, -1 unknown.
        /// </summary>
        public int ReadWriteProperty { get; set; }

        public bool HasIndex { get; set; }

        public int MaxSize { get; set; } = int.MaxValue;

        public int MinimumSize { get; set; } = int.MinValue;

        public string Value { get; set; } = string.Empty;

        /// <summary>
        /// Stays InvalidEod unless the source column holds one of the four exact names.
        /// </summary>
        public EnumSourceKind Source { get; set; } = EnumSourceKind.InvalidEod;

        public enum EnumSourceKind
        {
            Mrpjl,
            Pml,
            /// <summary>
            /// FIXED VALUE
            /// </summary>
            Fix,
            /// <summary>
            /// DYNAMIC VALUE
            /// </summary>
            Dynamic,
            /// <summary>
            /// The explicit 0xFF keeps it apart from the members numbered 0 to 3.
            /// </summary>
            InvalidEod = 0xFF,
        }
    }
}
