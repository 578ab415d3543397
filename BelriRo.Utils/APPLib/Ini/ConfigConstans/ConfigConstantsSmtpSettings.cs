/*
 * Holds SMTP setting key names for the server, port, authentication and SSL options as
 * compile-time string constants, all under the 'smtp.' prefix.
 */
namespace BelriRo.Utils.APPLib.Ini.ConfigConstans
{
    //----------------------------------------------------------
    // Smtp Settings
    //----------------------------------------------------------
    public class ConfigConstantsSmtpSettings
    {
        public const string SmtpServerName = "smtp.server.name";
        public const string SmtpServerPort = "smtp.server.port";
        public const string SmtpAuth = "smtp.auth";
        public const string SmtpAuthUserName = "smtp.auth.username";
        public const string SmtpAuthPassword = "smtp.auth.password";
        public const string SmtpSsl = "smtp.ssl";
        /// <summary>
        /// Nested under 'smtp.ssl.', alongside the SmtpSsl switch key.
        /// </summary>
        public const string SmtpSslVerifyCertificate = "smtp.ssl.verify_certificate";
    }
}
