/*
 * Proxy section keys with defaults set at construction: SNMP port 161 (the standard SNMP agent
 * port), USB period 60 and model name Proxy_%MODELNAME%.
 */
using BelriRo.Utils.APPLib.Ini.ConfigConstans;

namespace BelriRo.Utils.APPLib.Ini
{
    public class ConfigurationSectionProxy : ConfigurationSectionBase
    {
        [SectionKey(ConstIniSectionProxy.SnmpPortNumber, true)]
        [ValidationValue(65535, 1)]
        public int SnmpPortNumber { get; set; } = 161;

        [SectionKey(ConstIniSectionProxy.PeriodUsb, true)]
        [ValidationValue(1440, 5)]
        public int PeriodUsb { get; set; } = 60;

        [SectionKey(ConstIniSectionProxy.ProxyModelName, false)]
        [ValidationRegEx("^[\\x20-\\x7F\\s]+$")]
        [ValidationLength(200, 1)]
        public string ProxyModelName { get; set; } = "Proxy_%MODELNAME%";
    }
}
