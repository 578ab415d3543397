/*
 * Turns a parsed BelriRoPjl record into SNMP-style data: a dictionary from OID strings to value
 * strings. ToMibFormat is the entry point; it reads each group of fields on the record and looks
 * up the base OID for each in the Id2Oid table through the MrMibId enum. Numeric counter groups
 * are packed into one hex string per OID by the two private formatters, while list-like groups
 * become table rows whose OID is a base ending in "." plus a 1-based row index. The only shared
 * state is the static Id2Oid table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using BelriRo.Data;
using BelriRo.Utils;
using BelriRo.Utils.CommonLib;


namespace BelriRo.Utils.CommonLib.PJL {
    /// <summary>
    /// Extension helpers that map BelriRoPjl fields onto OIDs and encode the packed hex records
    /// some of those OIDs carry.
    /// </summary>
    internal static class BelriRoPjlExtensions {
        /// <summary>
        /// Encodes one record as hex: a two-digit id, an optional "01" marker when flag is true, a
        /// two-digit byte count, then the value as zero-padded hex of that many bytes. The byte
        /// count is the number of bytes needed for the value's hex form, raised to mindigits when
        /// mindigits is not zero. Example: id 0x10, value "300", mindigits 4, flag true gives hex
        /// "12C" (3 digits, so 2 bytes), raised to 4 bytes, so the result is "10" + "01" + "04" +
        /// "0000012C". The value must parse as an int, or Convert throws.
        /// </summary>
        private static string ToMibDataFormat(int id, string value, int mindigits = 0, bool flag=false) {
            // id, len, data
            var vlen = (Convert.ToInt32(value).ToString("X").Length+1) / 2;          
            if(mindigits != 0) {
                vlen = vlen > mindigits ? vlen : mindigits;
            }            
            // Two hex digits per byte, so "X8" for 4 bytes; a value wider than this is still
            // printed in full, so the data can run longer than the length byte states.
            string format = string.Format("X{0}", vlen * 2);  
            return string.Format("{0:X2}{1}{2:X2}{3}", id, flag?"01":string.Empty, vlen, Convert.ToInt32(value).ToString(format));
        }
        /// <summary>
        /// Encodes a whole.fraction pair as id, length, then the whole part and the fraction part,
        /// each printed as hex padded to vlen digits. vlen comes from the decimal digit counts of
        /// both parts, with a floor of mindigits. Example: id 1, whole "12", fraction "00",
        /// mindigits 2 gives vlen (2+2+1)/2 = 2, so the result is "01" + "02" + "0C" + "00".
        /// </summary>
        private static string ToMibDecimalDataLikeCoverageFormat(int id, string value, string fraction, int mindigits = 0) {
            // id, len, data
            var vlen = (value.Length + fraction.Length + 1) / 2;
            if(mindigits != 0) {
                vlen = vlen > mindigits ? vlen : mindigits;
            }            
            // Unlike ToMibDataFormat, the width here is vlen hex digits per part and not vlen * 2,
            // so the length byte equals the total bytes only while vlen is 2.
            string format = string.Format("X{0}", vlen);  
            return string.Format("{0:X2}{1:X2}{2}", id, vlen, Convert.ToInt32(value).ToString(format) + Convert.ToInt32(fraction).ToString(format));
        }
        /// <summary>
        /// Fills the dictionary one group at a time, and each group is skipped when its source is
        /// empty. Dictionary.Add throws on a repeated key, so the OIDs built from different groups
        /// must not collide. The returned flag is true on every path that returns; any failure
        /// surfaces as an exception instead.
        /// </summary>
        public static Tuple<bool, Dictionary<string,string>> ToMibFormat(this BelriRoPjl m) {      
            // ASCII hex with the dashes from BitConverter removed, e.g. "AB" becomes "4142".
            Func<string,string> ToHexString = (str) => {
                return BitConverter.ToString(System.Text.Encoding.ASCII.GetBytes(str)).Replace("-", string.Empty);
            };
            Func<string,string> ToHexStringUtf8 = (str) => {
                return BitConverter.ToString(System.Text.Encoding.UTF8.GetBytes(str)).Replace("-", string.Empty);
            };

            // supported oid only
            var snmpData = new Dictionary<string,string>();
       
            // info
            if(!string.IsNullOrEmpty(m.Model)) {
                // The model is sent as text with a fixed prefix, and the device index is set only
                // when a model is present.
                snmpData.Add(Id2Oid[MrMibId.HrDeviceDescr], ToHexString("Brother " + m.Model));
                snmpData.Add(Id2Oid[MrMibId.HrDeviceIndex], "1");
            }
            
            if (!string.IsNullOrEmpty(m.Serial)) {
                snmpData.Add(Id2Oid[MrMibId.BrInfoSerialNumber], ToHexString(m.Serial));
            }
            if (!string.IsNullOrEmpty(m.MainVersion)) {
                snmpData.Add(Id2Oid[MrMibId.BrInfoDeviceRomVersion], ToHexString(m.MainVersion));
            }

            // alert
            foreach (var pair in m.Code.Select((v, i) => new {v, i})) {
                // Alert rows use 1-based indexes, so the first code is stored under the location
                // OID with "1" appended, and the index column holds the same number.
                snmpData.Add(string.Format("{0}{1}",Id2Oid[MrMibId.PrtAlertLocation], pair.i + 1), pair.v);
                snmpData.Add(string.Format("{0}{1}", Id2Oid[MrMibId.PrtAlertIndex], pair.i + 1), (pair.i + 1).ToString());
                if(pair.i==0) {
                    // The first alert code is also stored as the single unit-status value.
                    snmpData.Add(Id2Oid[Utils.CommonLib.PJL.BelriRoPjlExtensions.MrMibId.BrInfoPrinterUStatus] ?? "",pair.v);
                }
            }
            // notification
            foreach (var pair in m.GroupId.Select((v, i) => new { v, i })) {
                snmpData.Add(string.Format("{0}{1}",Id2Oid[MrMibId.BrNotificationGroup], pair.i + 1), pair.v);
            }

            // BR info counter
            if (m.BrInfoCounter.Any()) {
                // Each counter entry is a 4-byte record with the "01" marker, and the concatenated
                // records end with "FF". Any() guards Aggregate, which throws on an empty
                // sequence.
                snmpData.Add(Id2Oid[MrMibId.BrInfoCounter], m.BrInfoCounter.Select(x => ToMibDataFormat(x.Key, x.Value, 4, true)).Aggregate((a, b) => a + b) + "FF");
                // The life count takes the value stored under key 0, so a counter set without that
                // key throws here.
                snmpData.Add(Id2Oid[MrMibId.PrtMarkerLifeCount], m.BrInfoCounter[0]);
            }

            // BR maintenance
            if (m.BrInfoMaintenance.Any()) {
                snmpData.Add(Id2Oid[MrMibId.BrInfoMaintenance], m.BrInfoMaintenance.Select(x => ToMibDataFormat(x.Key, x.Value, 4, true)).Aggregate((a, b) => a + b) + "FF");
            }
            // BR maintenance2
            if(m.BrInfoMaintenance2.Any()) {
                 // Same record layout as BrInfoMaintenance, only under its own OID.
                 snmpData.Add(Id2Oid[MrMibId.BrInfoMaintenance2], m.BrInfoMaintenance2.Select(x => ToMibDataFormat(x.Key, x.Value, 4, true)).Aggregate((a, b) => a + b) + "FF");
            }

            // BR Nextcare
            if (m.BrInfoNextCare.Any()) {
                snmpData.Add(Id2Oid[MrMibId.BrInfoNextCare], m.BrInfoNextCare.Select(x => ToMibDataFormat(x.Key, x.Value, 4, true)).Aggregate((a, b) => a + b) + "FF");
            }

            // BR Coverage
            if (m.BrInfoCoverage.Any()) {
                // Coverage values are decimal strings such as "12.5", so they go through the
                // whole/fraction encoder instead of ToMibDataFormat.
                var str = string.Empty;
                foreach(var kv in m.BrInfoCoverage) {

                    // Stays "00" when the value has no dot, or more than one, so only a value with
                    // exactly one dot gets its fraction from the input.
                    var fraction = "00";
                    var parts = kv.Value.Split('.');
                    // Parsing and reprinting strips leading zeros and throws on non-numeric text.
                    var whole =Convert.ToInt32(parts[0]).ToString();
                    if(parts.Length == 2) {
                        // The fraction is reprinted as an integer, so "5.25" sends 25, which is
                        // hex 19.
                        fraction = Convert.ToInt32(parts[1]).ToString();
                    }
                    // Each coverage entry uses a floor of two digits, so each part takes at least
                    // two hex digits.
                    str += ToMibDecimalDataLikeCoverageFormat(kv.Key, whole,fraction, 2);
                    
                }
                // The "FF" terminator is appended once after all coverage records.
                snmpData.Add(Id2Oid[MrMibId.BrInfoCoverage], str + "FF");
            }

            // BR ReplaceCount
            if (m.BrInfoReplaceCount.Any()) {
                // Replace counts use no minimum width and no marker byte, so each record is only
                // as wide as its value needs.
                snmpData.Add(Id2Oid[MrMibId.BrInfoReplaceCount], m.BrInfoReplaceCount.Select(x => ToMibDataFormat(x.Key, x.Value)).Aggregate((a, b) => a + b) + "FF");
            }

            // BR JamCount
            if (m.BrInfoJamCount.Any()) {
                /// FF in the last      
                snmpData.Add(Id2Oid[MrMibId.BrInfoJamCount], m.BrInfoJamCount.Select(x => ToMibDataFormat(x.Key, x.Value, x.Key == 0xa1 ?4:2)).Aggregate((a, b) => a + b) + "FF");
            }

            // BR Scan
            foreach(var pair in m.BrScanCount.Select((v, i) => new { v, i })) {
                // Each scan entry becomes one row of three columns: index, type (the entry key)
                // and counter, all sharing the same 1-based suffix.
                snmpData.Add(string.Format("{0}{1}",Id2Oid[MrMibId.BrScanCountIndex], pair.i + 1), (pair.i + 1).ToString());
                snmpData.Add(string.Format("{0}{1}",Id2Oid[MrMibId.BrScanCountType], pair.i + 1), pair.v.Key.ToString());
                snmpData.Add(string.Format("{0}{1}",Id2Oid[MrMibId.BrScanCountCounter], pair.i + 1), pair.v.Value);
            }
            if (m.BrScanCount.Any()) {
                // The row total is written only when rows exist, and it equals the number of rows
                // added above.
                snmpData.Add(Id2Oid[MrMibId.BrScanCountIndexCount], m.BrScanCount.Count.ToString()); 
            }
      
            // BR PrintPage Paper size
            foreach(var pair in m.BrPrintPages.Select((v, i) => new { v, i })) {                
                // The paper-size column holds the entry key and the pages column holds its value.
                snmpData.Add(string.Format("{0}{1}",Id2Oid[MrMibId.BrPrintPagesPaperSize], pair.i + 1), pair.v.Key.ToString());
                snmpData.Add(string.Format("{0}{1}",Id2Oid[MrMibId.BrPrintPages], pair.i + 1), pair.v.Value);
                snmpData.Add(string.Format("{0}{1}",Id2Oid[MrMibId.BrPrintPagesIndex], pair.i + 1), (pair.i + 1).ToString());
                                 
            }

            // BR PrintPageFuncCount
            foreach(var pair in m.BrPrintPagesFuncCount.Select((v, i) => new { v, i })) {                
                // Function-count rows follow the same index, type and counter layout as the scan
                // rows.
                snmpData.Add(string.Format("{0}{1}",Id2Oid[MrMibId.BrPrintPagesFuncIndex], pair.i + 1), (pair.i + 1).ToString());
                snmpData.Add(string.Format("{0}{1}",Id2Oid[MrMibId.BrPrintPagesFuncType], pair.i + 1), pair.v.Key.ToString());
                snmpData.Add(string.Format("{0}{1}",Id2Oid[MrMibId.BrPrintPagesFuncCounter], pair.i + 1), pair.v.Value);
                                 
            }
            // brErrorHistory
            if (m.ErrorHistoryDescriptionPageCount.Any()) {
                // Page counts are keyed by position in the sequence, not by the entry key.
                foreach(var pair in m.ErrorHistoryDescriptionPageCount.Select((v, i) => new { v, i })) {
                    snmpData.Add(string.Format("{0}{1}", Id2Oid[MrMibId.BrErrorHistoryDescriptionPageCount], pair.i + 1), pair.v.Value);
                }
            }
            // int.MinValue marks an error-history count that was never set; in that case neither
            // the entries, descriptions nor the count are written.
            if(m.ErrorHistoryCount != int.MinValue) {
                foreach(var pair in m.ErrorHistoryDescription.Select((v,i) => new  { v, i})) {
                    // description is in Utf8
                    snmpData.Add(string.Format("{0}{1}",Id2Oid[MrMibId.BrErrorHistoryEntry], pair.i + 1), (pair.i + 1).ToString());
                    // Descriptions are encoded as UTF-8 hex rather than ASCII, so non-ASCII text
                    // keeps its bytes.
                    snmpData.Add(string.Format("{0}{1}", Id2Oid[MrMibId.BrErrorHistoryDescription], pair.i +1), ToHexStringUtf8(pair.v.Value));
                }
                // The count written is the record's own value, not the number of descriptions
                // added.
                snmpData.Add(Id2Oid[MrMibId.BrErrorHistoryCount], m.ErrorHistoryCount.ToString());

            }

            // Classified print: SxDx
            foreach(var pair in m.BrPrintPagesClassifiedsxdx.Select((v,i)=>new {v,i})) {
                // The three classified tables share one layout, index, paper size (entry key) and
                // counter, and differ only in their OID branch.
                snmpData.Add(string.Format("{0}{1}",Id2Oid[MrMibId.BrPrintPagesClassifiedSxDxIndex],pair.i+1),(pair.i+1).ToString());
                snmpData.Add(string.Format("{0}{1}",Id2Oid[MrMibId.BrPrintPagesClassifiedSxDxPaperSize],pair.i+1),pair.v.Key.ToString());
                snmpData.Add(string.Format("{0}{1}",Id2Oid[MrMibId.BrPrintPagesClassifiedSxDxCounter],pair.i+1),pair.v.Value);


            }
            // Classified print: Sx
            foreach(var pair in m.BrPrintPagesClassifiedsx.Select((v,i)=>new {v,i})) {
                // Same row layout as the SxDx table, under its own OIDs.
                snmpData.Add(string.Format("{0}{1}",Id2Oid[MrMibId.BrPrintPagesClassifiedSxIndex],pair.i+1),(pair.i+1).ToString());
                snmpData.Add(string.Format("{0}{1}",Id2Oid[MrMibId.BrPrintPagesClassifiedSxPaperSize],pair.i+1),pair.v.Key.ToString());
                snmpData.Add(string.Format("{0}{1}",Id2Oid[MrMibId.BrPrintPagesClassifiedSxCounter],pair.i+1),pair.v.Value);


            }
            // Classified print: Dx
            foreach(var pair in m.BrPrintPagesClassifieddx.Select((v,i)=>new {v,i})) {
                // Same row layout as the SxDx table, under its own OIDs.
                snmpData.Add(string.Format("{0}{1}",Id2Oid[MrMibId.BrPrintPagesClassifiedDxIndex],pair.i+1),(pair.i+1).ToString());
                snmpData.Add(string.Format("{0}{1}",Id2Oid[MrMibId.BrPrintPagesClassifiedDxPaperSize],pair.i+1),pair.v.Key.ToString());
                snmpData.Add(string.Format("{0}{1}",Id2Oid[MrMibId.BrPrintPagesClassifiedDxCounter],pair.i+1),pair.v.Value);


            }

            // Reached only when no Add or conversion threw.
            return new Tuple<bool, Dictionary<string, string>>(true, snmpData);
        }

        // To Mib Oid
        public enum MrMibId {
            HrDeviceIndex, // hrDeviceIndex An arbitrary value which uniquely identifies the device
            HrDeviceDescr,    // hrDeviceDescr A textual description of this device. This value should include the full name and version
            BrInfoSerialNumber, // BR-MIB::brInfoSerialNumber.0
            BrInfoDeviceRomVersion, // BR-MIB::brInfoDeviceRomVersion.0
            BrInfoPrinterUStatus, // BR-MIB::brInfoPrinterUStatus.0 return unit status      
            PrtAlertIndex, // Prt-MIB
            PrtAlertLocation,// Prt-MIB
            BrNotificationGroup,
            BrInfoCounter, // BR-MIB::brInfoCounter.0
            PrtMarkerLifeCount, // PRT-MIB:: prtMarkerLifeCount return number of exchange unit 
            BrInfoMaintenance,
            BrInfoMaintenance2,
            BrInfoNextCare, //next care
            BrInfoCoverage, // Coverage
            BrInfoReplaceCount, // replace count
            BrInfoJamCount, // jam count
            BrPrintPagesClassifiedSxDxIndex, 
            BrPrintPagesClassifiedSxDxPaperSize,
            BrPrintPagesClassifiedSxDxCounter,
            BrPrintPagesClassifiedSxIndex,
            BrPrintPagesClassifiedSxPaperSize,
            BrPrintPagesClassifiedSxCounter,
            BrPrintPagesClassifiedDxIndex,
            BrPrintPagesClassifiedDxPaperSize,
            BrPrintPagesClassifiedDxCounter,
            BrPrintPagesFuncIndex,
            BrPrintPagesFuncType,
            BrPrintPagesFuncCounter,
            BrScanCountIndexCount,
            BrScanCountIndex,
            BrScanCountType,
            BrScanCountCounter,
            BrPrintPagesIndex,
            BrPrintPagesPaperSize,
            BrPrintPages,
            BrErrorHistoryEntry,
            BrErrorHistoryDescription,
            BrErrorHistoryDescriptionPageCount,
            BrErrorHistoryCount,

        }

        /// <summary>
        /// Maps each MrMibId to its OID. Entries ending in "." are table-column bases that
        /// ToMibFormat completes with a 1-based row index. The others are full OIDs used as they
        /// are. Every enum member has an entry, so the lookups in ToMibFormat find a key; the table
        /// is public and mutable, so a change made elsewhere affects every later call.
        /// </summary>
        public static Dictionary<MrMibId, string> Id2Oid = new Dictionary<MrMibId, string>() {
            { MrMibId.HrDeviceIndex, "1.3.6.1.2.1.25.3.2.1.1.1"},
            { MrMibId.HrDeviceDescr, "1.3.6.1.2.1.25.3.2.1.3.1"},
            { MrMibId.BrInfoSerialNumber, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.1.0"},
            { MrMibId.BrInfoDeviceRomVersion, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.17.0" },
            { MrMibId.BrInfoPrinterUStatus, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.6.0" },
            { MrMibId.PrtAlertIndex, "1.3.6.1.2.1.43.18.1.1.1.1." },
            { MrMibId.PrtAlertLocation, "1.3.6.1.2.1.43.18.1.1.6.1." },
            { MrMibId.BrNotificationGroup, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.58.1.1.2." },
            { MrMibId.BrInfoCounter, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.10.0" },
            { MrMibId.PrtMarkerLifeCount, "1.3.6.1.2.1.43.10.2.1.4.1.1" },
            { MrMibId.BrInfoMaintenance, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0" },
            { MrMibId.BrInfoMaintenance2, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.78.0" },
            { MrMibId.BrInfoNextCare, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.11.0" },
            { MrMibId.BrInfoCoverage, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.18.0" },
            { MrMibId.BrInfoReplaceCount, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.20.0" }, 
            { MrMibId.BrInfoJamCount, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.21.0" }, 
            { MrMibId.BrPrintPagesClassifiedSxDxIndex, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.2.1.1." }, 
            { MrMibId.BrPrintPagesClassifiedSxDxPaperSize, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.2.1.2." }, 
            { MrMibId.BrPrintPagesClassifiedSxDxCounter, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.2.1.3." },
            { MrMibId.BrPrintPagesClassifiedSxIndex, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.3.1.1." },
            { MrMibId.BrPrintPagesClassifiedSxPaperSize, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.3.1.2." },
            { MrMibId.BrPrintPagesClassifiedSxCounter, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.3.1.3." },
            { MrMibId.BrPrintPagesClassifiedDxIndex, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.4.1.1." },
            { MrMibId.BrPrintPagesClassifiedDxPaperSize, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.4.1.2." },
            { MrMibId.BrPrintPagesClassifiedDxCounter, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.4.1.3." },
            { MrMibId.BrPrintPagesFuncIndex, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.1." },
            { MrMibId.BrPrintPagesFuncType, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.2." },
            { MrMibId.BrPrintPagesFuncCounter, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3." },
            { MrMibId.BrScanCountIndexCount, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.1.0" }, 
            { MrMibId.BrScanCountIndex, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.1." }, 
            { MrMibId.BrScanCountType, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.2." }, 
            { MrMibId.BrScanCountCounter, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3." },
            { MrMibId.BrPrintPagesIndex, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.1." },
            { MrMibId.BrPrintPagesPaperSize, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." },
            { MrMibId.BrPrintPages, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." },
            { MrMibId.BrErrorHistoryEntry, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.51.2.1.1." },
            { MrMibId.BrErrorHistoryDescription, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.51.2.1.2." },
            { MrMibId.BrErrorHistoryDescriptionPageCount, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.51.2.1.3." },
            { MrMibId.BrErrorHistoryCount, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.51.1.0" }

        };
    }
}
