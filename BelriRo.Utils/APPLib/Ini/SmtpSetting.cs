/*
 * Mail server connection choices: transport encryption (None, ssl, tls) and authentication (None
 * or smtp-auth), each tagged with its key text.
 */
namespace BelriRo.Utils.APPLib.Ini
{
    public enum SmtpSettingSsl
    {
        [EnumKeyValInfo("None")]
        None,
        [EnumKeyValInfo("ssl")]
        Ssl,
        [EnumKeyValInfo("tls")]
        Tls
    }

    public enum SmtpSettingAuth
    {
        [EnumKeyValInfo("None")]
        None,
        [EnumKeyValInfo("smtp-auth")]
        SmtpAuth
    }


}
