/*
 * Shared option enums for authentication method, message charset and connection encryption, plus
 * two process-wide size settings.
 */
namespace Library.Network.Smtp
{
    public static class Util
    {
        public enum AuthMethodType
        {
            SmtpAuthmethodNone = 0,		// no authentication
            SmtpAuthmethodSmtp = 1,		// SMTP authentication
            SmtpAuthmethodPop3 = 2,		// POP3 authentication
        }

        public enum Charset
        {
            UsAscii = 0,		// US-ASCII
            Iso2022Jp = 1,		// ISO-2022-JP
            Iso8859_1 = 2,		// ISO-8859-1
            Iso8859_2 = 3,		// ISO-8859-2
            Windows1251 = 4,		// Windows-1251
            Gb2312 = 5,       // GB2312
            Utf8 = 6		// UTF-8
        }

        public enum EncryptionType
        {
            EncryptNone = 0,
            EncryptSsl = 1,
            EncryptTls = 2
        }

        /// <summary>
        /// Both sizes are mutable static fields, so an assignment changes the value for every user
        /// in the process.
        /// </summary>
        public static int MailBuffsize = 1500;
        public static int HeadLen = 2048;
    }
}
