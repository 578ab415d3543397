/*
 * Builds and parses the hex text of a DMINFO request or reply. ToAsciiHex encodes a Get as a
 * command byte, a prefix flag, the count of remaining OID parts and each part as four hex digits.
 * FromAsciiHex reads the same layout back. In a reply, an extra error byte follows the command and
 * shifts every later offset by two characters. Each parsing helper re-reads the command at the
 * start of the string to choose its offsets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BelriRo.Utils.CommonLib.PML
{
	public class DmInfoParam
	{
		public SettingConverter.CommandType Command { get; set; }
		public ErrorType Error { get; set; }

		public string Oid { get; set; }

		/// <summary>
		/// Decoded payload of a reply: an int for the signed-integer type, otherwise the remaining
		/// hex characters as a string; stays null when the text holds no OID.
		/// </summary>
		public object Value;

		public enum ErrorType
		{
			None = 0,
			UnknownCommand = 1,
			BufferOverflow = 2,
			ExecutionError = 3,
			UnknownOid = 4,
			UnsupportedOperation = 5,
			InvalidValue = 6,
			InvalidSyntax = 7,
		}

		/// <summary>
		/// Maps the reply's error byte to ErrorType; a byte not listed makes the lookup throw,
		/// which FromAsciiHex turns into a null result.
		/// </summary>
		public static readonly Dictionary<byte, ErrorType> ErrorDic = new Dictionary<byte, ErrorType>()
		{
			{0x00, ErrorType.None},
			{0x80, ErrorType.UnknownCommand},
			{0x81, ErrorType.BufferOverflow},
			{0x82, ErrorType.ExecutionError},
			{0x83, ErrorType.UnknownOid},
			{0x84, ErrorType.UnsupportedOperation},
			{0x85, ErrorType.InvalidValue},
			{0x88, ErrorType.InvalidSyntax},
		};

		public static readonly byte CommandGet = 0x00;

		public static readonly byte TypeSignedInteger = 0x08;
		public static readonly byte TypeString = 0x10;
		public static readonly byte TypeBinary = 0x14;

		public static readonly byte ReplyGet = 0x80;

		/// <summary>
		/// Each flag pairs with the prefix string in the same position below, and GenerateOidString
		/// and GetOid test them in the same order.
		/// </summary>
		public static readonly byte OidflagBrotherMib = 0x00;
		public static readonly byte OidflagStandardMib = 0x01;
		public static readonly byte OidflagXcdMib = 0x02;
		public static readonly byte OidflagHpMib = 0x03;

		public static readonly string OidBrotherMib = "1.3.6.1.4.1.2435.";
		public static readonly string OidStandardMib = "1.3.6.1.2.1.";
		public static readonly string OidXcdMib = "1.3.6.1.4.1.1240.";
		public static readonly string OidHpMib = "1.3.6.1.4.1.11.";

		public string ToAsciiHex()
		{
			// Example: Oid 1.3.6.1.2.1.25.3.2 gives 00 (command), 01 (flag), 03 (three parts),
			// then 0019 0003 0002, so the result is 000103001900030002.
			return new StringBuilder().Append(GenerateCommandString()).Append(GenerateOidString()).ToString();
		}

		internal string GenerateCommandString()
		{
			// Command is not consulted; every request is encoded with the Get code.
			return ((int) CommandGet).ToString("X2");
		}

		internal string GenerateOidString()
		{
			var returnValue = new StringBuilder();

			string oidFlagHex;
			string oidValue;
			// The first matching prefix is stripped; an OID matching none of the four throws, so
			// callers must pass a full OID under one of them.
			if (Oid.StartsWith(OidBrotherMib))
			{
				oidFlagHex = OidflagBrotherMib.ToString("X2");
				oidValue = Oid.Replace(OidBrotherMib, string.Empty);
			}
			else if (Oid.StartsWith(OidStandardMib))
			{
				oidFlagHex = OidflagStandardMib.ToString("X2");
				oidValue = Oid.Replace(OidStandardMib, string.Empty);
			}
			else if (Oid.StartsWith(OidXcdMib))
			{
				oidFlagHex = OidflagXcdMib.ToString("X2");
				oidValue = Oid.Replace(OidXcdMib, string.Empty);
			}
			else if (Oid.StartsWith(OidHpMib))
			{
				oidFlagHex = OidflagHpMib.ToString("X2");
				oidValue = Oid.Replace(OidHpMib, string.Empty);
			}
			else
			{
				throw new Exception("Invalid OID was specified.");
			}

			// The part count goes out as two hex digits and each part as four; parts are read as
			// decimal ints, so a non-numeric part makes int.Parse throw.
			var oidLengthHex = oidValue.Split('.').Length.ToString("X2");

			var items = oidValue.Split('.').ToList();
			var oidItemHex = items.Select(item => int.Parse(item).ToString("X4"));
			var oidHex = string.Join(string.Empty, oidItemHex.ToArray());

			returnValue.Append(oidFlagHex).Append(oidLengthHex).Append(oidHex);

			return returnValue.ToString();
		}

		public static DmInfoParam FromAsciiHex(string asciihex)
		{
			// Below four characters there is not even a command plus one more byte to read.
			if (asciihex.Length < 4) return null;

			var param = new DmInfoParam();
			// Any parse failure, such as an unknown command byte, an unlisted error byte or text
			// too short for an offset, yields null rather than a partial result.
			try
			{
				param.Command = GetCommand(asciihex);
				param.Error = IsReplyCommand(asciihex) ? GetErrorType(asciihex) : ErrorType.None;
				param.Oid = GetOid(asciihex);
				// Text under eight characters carries only the command and error, so the result is
				// returned without OID or Value.
				if (param.Oid == null) return param;
				param.Value = GetValue(asciihex);
			}
			catch (Exception)
			{
				return null;
			}

			return param;
		}

		internal static bool IsReplyCommand(string asciihex)
		{
			// GetCommand throws on any byte other than the Get or reply code, so an unrecognised
			// command surfaces as an exception, not false.
			if (GetCommand(asciihex) == SettingConverter.CommandType.ReplyGet) return true;
			return false;
		}

		internal static SettingConverter.CommandType GetCommand(string asciihex)
		{
			var commandCode = Convert.ToByte(asciihex.Substring(0, 2), 16);
			if (commandCode == ReplyGet) return SettingConverter.CommandType.ReplyGet;
			if (commandCode == CommandGet) return SettingConverter.CommandType.Get;

			throw new Exception("PML command parse error!");
		}

		internal static ErrorType GetErrorType(string asciihex)
		{
			var errorCharCode = Convert.ToByte(asciihex.Substring(2, 2), 16);
			return ErrorDic[errorCharCode];
		}

		internal static string GetOid(string asciihex)
		{
			if (asciihex.Length < 8) return null; // No contains OID & Value information.

			var index = 2;
			// In a reply the error byte sits at offset 2, pushing the flag to offset 4.
			if (IsReplyCommand(asciihex)) index += 2;

			var charCode = Convert.ToByte(asciihex.Substring(index, 2), 16);
			var returnValue = new StringBuilder();
			// An unknown flag appends no prefix, leaving only the numeric parts.
			if (charCode == OidflagBrotherMib) returnValue.Append(OidBrotherMib);
			else if (charCode == OidflagStandardMib) returnValue.Append(OidStandardMib);
			else if (charCode == OidflagXcdMib) returnValue.Append(OidXcdMib);
			else if (charCode == OidflagHpMib) returnValue.Append(OidHpMib);

			var oidLength = GetOidLength(asciihex);

			var offset = 6;
			if (IsReplyCommand(asciihex)) offset += 2;

			// Each part is four hex digits from offset 6, or 8 in a reply; parts 0019 0003 0002
			// append 25.3.2 after the prefix.
			for (var i = 0; i < oidLength; i++)
			{
				var oidPart = Convert.ToInt32(asciihex.Substring(offset + 4 * i, 4), 16);
				returnValue.Append(oidPart);

				if (i == oidLength - 1) break;
				returnValue.Append(".");
			}

			return returnValue.ToString();
		}

		internal static int GetOidLength(string asciihex)
		{
			// The part count follows command and flag at offset 4, or 6 in a reply.
			var index = 4;
			if (IsReplyCommand(asciihex)) index += 2;

			return Convert.ToByte(asciihex.Substring(index, 2), 16);
		}

		internal static int GetValuePartIndex(string asciihex)
		{
			var valuePartIndex = 6;
			if (IsReplyCommand(asciihex)) valuePartIndex += 2;

			var oidLength = GetOidLength(asciihex);

			// Example: a reply with three parts gives 8 + 12 = 20; at that index the type byte
			// comes first, then a length byte, then the data.
			return valuePartIndex + 4 * oidLength;
		}

		internal static Type GetValueType(string asciihex)
		{
			var valuePartIndex = GetValuePartIndex(asciihex);
			var valueTypeCode = Convert.ToByte(asciihex.Substring(valuePartIndex, 2), 16);
			if (valueTypeCode == TypeString) return typeof (string);
			if (valueTypeCode == TypeSignedInteger) return typeof (int);

			// Any type code other than string or signed integer, binary included, is reported as
			// byte[].
			return typeof (byte[]);
		}

		internal static int GetValueLength(string asciihex)
		{
			var valuePartIndex = GetValuePartIndex(asciihex);

			return Convert.ToByte(asciihex.Substring(valuePartIndex + 2, 2), 16);
		}

		internal static  object GetValue(string asciihex)
		{
			// Skips the two-character type and length codes to reach the data.
			var valuePartIndex = GetValuePartIndex(asciihex) + 4;

			var valueType = GetValueType(asciihex);

			object value = null;

			if (valueType == typeof (string))
			{
				// String and binary data are both returned as their raw hex characters, undecoded.
				value = asciihex.Substring(valuePartIndex);
			}
			else if (valueType == typeof (int))
			{
				// Every hex pair to the end of the text is converted; an odd count of characters
				// makes Substring throw, so FromAsciiHex returns null.
				var valuepart = asciihex.Substring(valuePartIndex);
				var valueLength = GetValueLength(asciihex);

				var bytes = new List<byte>();
				for (var i = 0; i < valuepart.Length; i += 2)
				{
					var part = valuepart.Substring(i, 2);
					var convert = Convert.ToByte(part, 16);
					bytes.Add(convert);
				}
				value = ByteArrayToInteger(bytes.ToArray());
			}
			else if (valueType == typeof (byte[]))
			{
				value = asciihex.Substring(valuePartIndex);
			}

			return value;
		}

		internal static int ByteArrayToInteger(byte[] bytes)
		{
			var returnValue = 0;
			foreach (var t in bytes.Select((v, i) => new {v, i}))
			{
				// Big-endian: bytes 01 02 give 1 * 256 + 2 = 258.
				returnValue += t.v*(int) Math.Pow(256, bytes.Length - 1 - t.i);
			}

			return returnValue;
		}
	}
}
