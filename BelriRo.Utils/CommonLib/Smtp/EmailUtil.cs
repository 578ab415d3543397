using System;
using BelriRo.Utils.APPLib.Ini;

namespace BelriRo.Utils.CommonLib.Smtp
{
    /// <summary>
    /// Sends one mail with the [smtp] settings of the configuration.
    /// </summary>
    public static class EmailUtil
    {
        /// <summary>
        /// Time allowed for each answer of the mail server, in milliseconds.
        /// </summary>
        public const int SendTimeout = 30000;

        /// <summary>
        /// Sends body text, or the attached file when a path is given, to one address. The mail
        /// encoding follows the mail language. The result text comes from the mail library.
        /// </summary>
        public static Tuple<SmtpWrapperResult, string> DoSend(string subject, string body, string from, string to,
            DeviceStatusEmailLanguage language, ConfigurationControl config, string attachedFilePath = "")
        {
            var smtp = config.SectionSmtpSettings;
            var wrapper = new SmtpWrapper(smtp.ServerName, smtp.ServerPort,
                smtp.Auth == SmtpSettingAuth.None ? SmtpWrapper.AuthMethodType.None : SmtpWrapper.AuthMethodType.Smtp,
                ToEncryptionType(smtp.Ssl), smtp.SslVerifyCertificate, smtp.AuthUsername, smtp.AuthPassword);
            return wrapper.SendMail_TextAndAttached(subject, to, from, GetEncoding(language), SendTimeout, body ?? string.Empty,
                attachedFilePath ?? string.Empty);
        }

        private static SmtpWrapper.EncryptionType ToEncryptionType(SmtpSettingSsl ssl)
        {
            switch (ssl)
            {
                case SmtpSettingSsl.Ssl:
                    return SmtpWrapper.EncryptionType.Ssl;
                case SmtpSettingSsl.Tls:
                    return SmtpWrapper.EncryptionType.Tls;
                default:
                    return SmtpWrapper.EncryptionType.None;
            }
        }

        /// <summary>
        /// Japanese mails use ISO-2022-JP, Russian Windows-1251, simplified Chinese GB2312, and the
        /// Western European languages ISO-8859-1.
        /// </summary>
        public static SmtpWrapper.BrSmtpEncoding GetEncoding(DeviceStatusEmailLanguage language)
        {
            switch (language)
            {
                case DeviceStatusEmailLanguage.Japanese:
                    return SmtpWrapper.BrSmtpEncoding.Iso2022Jp;
                case DeviceStatusEmailLanguage.Russian:
                    return SmtpWrapper.BrSmtpEncoding.Windows1251;
                case DeviceStatusEmailLanguage.ChineseSimple:
                    return SmtpWrapper.BrSmtpEncoding.Gb2312;
                default:
                    return SmtpWrapper.BrSmtpEncoding.Iso8859_1;
            }
        }
    }
}
