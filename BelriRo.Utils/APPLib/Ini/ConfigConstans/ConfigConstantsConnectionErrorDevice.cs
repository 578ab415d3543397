// ReSharper disable InconsistentNaming
namespace BelriRo.Utils.APPLib.Ini.ConfigConstans
{
    /// <summary>
    /// Key names for the connection-error device settings; Enable, EmailFrom and Emailto hold the
    /// same strings as the matching ConfigConstantsDeviceLog keys.
    /// </summary>
    public class ConfigConstantsConnectionErrorDevice
    {
        public const string Enable = "enable";
        public const string DurationDay = "connection_error_duration_day";
        public const string EmailFrom = "email.from";
        public const string Emailto = "email.to";
    }
}
