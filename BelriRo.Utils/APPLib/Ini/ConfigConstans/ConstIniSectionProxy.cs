/*
 * Key names of the Proxy section (SNMP port, USB period, proxy model name), referenced by
 * ConfigurationSectionProxy's SectionKey attributes.
 */
namespace BelriRo.Utils.APPLib.Ini.ConfigConstans
{
    // iniのフィールド要素
    public class ConstIniSectionProxy
    {
        public const string SnmpPortNumber = "snmp.port";
        public const string PeriodUsb = "period.usb";
        public const string ProxyModelName = "proxy_modelname";
    }
}
