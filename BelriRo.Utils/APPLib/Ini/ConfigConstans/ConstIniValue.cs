/*
 * Allowed values for settings keys, grouped by section in the comments. They cover yes/no
 * switches, device target filters, log output formats, SMTP authentication and mail encryption
 * modes, schedule periods and weekdays, e-mail languages, checksum algorithms, and SNMPv3 hash,
 * privacy protocol and key types. Values are plain strings with mixed casing, so anything compared
 * against them has to use exactly this spelling.
 */
namespace BelriRo.Utils.APPLib.Ini.ConfigConstans
{
    public class ConstIniValue
    {
        // ----- 共通
        public const string Yes = "yes";
        public const string No = "no";

        // ----- [DeviceTarget]
        public const string FilterBrotherAll = "brother_all";
        public const string FilterBrotherCompetitorAll = "brother_competitor_all";
        public const string FilterSerial = "serial_number";
        public const string FilterModelname = "model_name";
        public const string FilterIpAddress = "ip_address";
        public const string FilterMacAddress = "mac_address";

        // ----- [DeviceLog]
        public const string FormatCsv = "CSV";
        public const string FormatXml = "XML";
        /// <summary>
        /// The format values are upper case (CSV, XML) or mixed case with an embedded space (Plain
        /// Text), unlike the lowercase yes and no.
        /// </summary>
        public const string FormatPlainText = "Plain Text";

        // ----- [SMTPSettings]
        public const string SmtpAuthSmtp = "smtp-auth"; // smtpauthenticationに設定する値
        /// <summary>
        /// SmtpAuthNone and AuthNone below both hold "None" with a capital N, while the other SMTP
        /// and encryption values are lowercase.
        /// </summary>
        public const string SmtpAuthNone = "None"; // smtpauthenticationに設定する値

        // ----- [DeviceLog] [DeviceStatus] 共通 EMail
        public const string AuthSsl = "ssl";
        public const string AuthTls = "tls";
        public const string AuthNone = "None";

        // ----- [DeviceStatus.Schedule]
        // 上の"Yes","No"使用
        public const string SchedulePeriodDaily = "daily";
        /// <summary>
        /// These four period strings correspond by name to the SchedulePeriod cases Daily, Weekly,
        /// Monthly and Cyclic that ConfigurationSchedule switches on.
        /// </summary>
        public const string SchedulePeriodWeekly = "weekly";
        public const string SchedulePeriodMonthly = "monthly";
        public const string SchedulePeriodCyclic = "cyclic";
        /// <summary>
        /// Weekdays are three-letter English abbreviations with an initial capital.
        /// </summary>
        public const string WeekdayMon = "Mon";
        public const string WeekdayTue = "Tue";
        public const string WeekdayWed = "Wed";
        public const string WeekdayThu = "Thu";
        public const string WeekdayFri = "Fri";
        public const string WeekdaySat = "Sat";
        public const string WeekdaySun = "Sun";

        // ----- [DeviceStatus] [DeviceStatus.EmailProfile] Email

        // "Yes","No"使用
        public const string LangEnglish = "English";
        public const string LangDanish = "Danish";
        public const string LangFrench = "French";
        public const string LangGermany = "Germany";
        public const string LangItalian = "Italian";
        public const string LangSpanish = "Spanish";
        public const string LangPortuguese = "Portuguese";
        public const string LangBrazilian = "Brazilian";
        public const string LangDutch = "Dutch";
        public const string LangFinnish = "Finnish";
        public const string LangRussian = "Russian";
        public const string LangChinesesimple = "ChineseSimple";
        public const string LangSwedish = "Swedish";
        public const string LangJapanese = "Japanese";
        public const string LangNorwegian = "Norwegian";

        // 共通・・・
        public const string ChecksumTypeNone = "";
        /// <summary>
        /// Checksum types are lowercase algorithm names for MD5, SHA-1 and SHA-256.
        /// </summary>
        public const string ChecksumTypeMd5 = "md5";
        public const string ChecksumTypeSha1 = "sha1";
        public const string ChecksumTypeSha256 = "sha256";

        // snmp.v3.hash
        public const string Snmpv3HashTypeMd5 = "md5";
        /// <summary>
        /// Same strings as ChecksumTypeMd5 and ChecksumTypeSha1, but separate constants, so editing
        /// one set leaves the other unchanged.
        /// </summary>
        public const string Snmpv3HashTypeSha1 = "sha1";
        // snmp.v3.pri.protocol
        public const string Snmpv3PriProtocolTypeDes = "des";
        /// <summary>
        /// DES and AES are the two SNMPv3 privacy protocol values defined here.
        /// </summary>
        public const string Snmpv3PriProtocolTypeAes = "aes";
        // snmp.v3.pri.key
        public const string Snmpv3KeyTypeDefault = "default";
        public const string Snmpv3KeyTypePassword = "password";
        public const string Snmpv3KeyTypeBinaryKey = "binary_key";
    }
}
