using Library.Network.P9100;
using Library.Network.Snmp;
using BelriRo.Utils.APPLib.Ini;

namespace BelriRo.Utils
{
    public enum CommunicationType
    {
        Network,
        Usb,
        Unknown
    }

    /// <summary>
    /// 文字コードコード系列 (RFC3808)
    /// </summary>
    /// <url>http://www.iana.org/assignments/ianacharset-mib/ianacharset-mib</url>
    public enum CharsetRfc3808
    {
        /// <summary>
        /// Values are IANA charset numbers rather than a sequence. Keep them as they are.
        /// </summary>
        Unknown = 0, // デフォルト値 確認なし/その他
        IsoLatin1 = 4, // ISO-8859-1(ISO Latin-1 (Western))
        IsoLatin2 = 5, // ISO-8859-2(ISO Latin-2 (Central Europe))
        IsoLatinCyrillic = 8, // ISO Latin/Cyrillic
        IsoLatin5 = 12, // ISO Latin 5 (Turkish)
        Shiftjis = 17, // IANA/IETFシリアルナンバー=17 Shift_JIS(JIS X 0208)
        Utf8 = 106, // IANA/IETFシリアルナンバー=106 UTF-8 Unicode
        Roman8 = 2004 // ISO-8859-1に寄せる
    }
    
    public enum DeviceStatusColor
    {
        NoColor,
        ErrorColor,
        WarningColor,
        ReadyColor
    }

    public enum AddDeviceType
    {
        None,
        SerialNumber,
        IpAddress,
        MacAddress,
        ModelName
    }

    public enum DeviceMaker
    {
        /// <summary>
        /// Members after Brother take 1, 2 and so on in order, so inserting one shifts every later
        /// value. Other stays at 999.
        /// </summary>
        Brother = 0,
        Hp,
        Lexmark,
        Sharp,
        Epson,
        Ricoh,
        Kyocera,
        Oki,
        Samsung,
        Xerox,
        Toshiba,
        Dell,
        Other = 999
    }
}
