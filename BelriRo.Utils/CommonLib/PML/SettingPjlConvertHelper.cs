/*
 * Turns a list of OIDs into one UTF-8 PJL job of DMINFO Get lines, and turns reply bytes back into
 * a map from OID to value by parsing each chunk with DmInfoParam.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static BelriRo.Utils.CommonLib.PML.DmInfoParam;

namespace BelriRo.Utils.CommonLib.PML
{
	public class SettingPjlConvertHelper
	{
		public class PjlConvertOptions
		{
			public List<PjlConversionTableItem> PjlConversionTable;
			public string Schema;
		}

		public PjlConvertOptions ConvertOptions;

		public SettingPjlConvertHelper(PjlConvertOptions options)
		{
			ConvertOptions = options;
		}

		/// <summary>
		/// Each OID's request hex is placed in this line template.
		/// </summary>
		public static readonly string PmlFormat = "@PJL DMINFO ASCIIHEX=\"{0}\"";
		public static readonly string PjlUelStart = "\x1b%-12345X@PJL\r\n";
		public static readonly string PjlUelEnd = "\x1b%-12345X\r\n";

		public byte[] ConvertForGetPml(List<string> mibs)
		{
			var pjlConversionItem = new PjlConversionTableItem();
			var commandLines = new List<string>();
			foreach (var mib in mibs)
			{
				   // A single item is reused; each line is built before Target is overwritten.
				   pjlConversionItem.Target = mib;
				   commandLines.Add(GetDmInfoPjl(pjlConversionItem));
			}

			// Lines are CR LF separated with a trailing CR LF, then placed between the start and
			// end sequences; an OID without a known prefix throws out of this method.
			var commandLinesText = string.Join("\r\n", commandLines) + "\r\n";
			
			return Encoding.UTF8.GetBytes(PjlUelStart).Concat(Encoding.UTF8.GetBytes(commandLinesText)).Concat(Encoding.UTF8.GetBytes(PjlUelEnd)).ToArray();
		}

		public Dictionary<string, object> AnalyzeAcquiredDataPml(byte[] input)
		{
			if (input == null) return null;

			var returnValue = new Dictionary<string, object>();
			// Replies are split at CR LF form-feed; each trimmed chunk is parsed directly as hex.
			foreach (var pjlDataAsciiHex in Encoding.UTF8.GetString(input).Split(new string[]{"\r\n\x0c"}, StringSplitOptions.RemoveEmptyEntries))
			{
				var param = DmInfoParam.FromAsciiHex(pjlDataAsciiHex.Trim());
				// Chunks that fail to parse or carry no OID or value are skipped; a repeated OID
				// keeps its last value.
				if (param?.Oid == null || param.Value == null) continue;
				
				returnValue[param.Oid] = param.Value;
			}

			return returnValue;
		}

		internal string GetDmInfoPjl(PjlConversionTableItem pjlConversionItem)
		{
			var mib = pjlConversionItem.Target;
			var text = new DmInfoParam {Command = SettingConverter.CommandType.Get, Oid = mib}.ToAsciiHex();
			return string.Format(PmlFormat, text);
		}
	}
}
