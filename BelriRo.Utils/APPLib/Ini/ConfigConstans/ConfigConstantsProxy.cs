/*
 * Holds three proxy setting key names as compile-time string constants.
 */
namespace BelriRo.Utils.APPLib.Ini.ConfigConstans
{
    public class ConfigConstantsProxy
    {
        public const string SnmpPort = "snmp.port";
        public const string PeriodUsb = "period.usb";
        public const string ProxyModelname = "proxy_modelname";
    }
}
