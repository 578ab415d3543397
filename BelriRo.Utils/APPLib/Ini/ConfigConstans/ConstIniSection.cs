/*
 * Section names used in the ini file. Sub-section names are built from their parent's constant at
 * compile time, e.g. DeviceTarget + ".IPRange" gives "DeviceTarget.IPRange", so renaming a parent
 * renames every child with it.
 */
namespace BelriRo.Utils.APPLib.Ini.ConfigConstans
{
    public class ConstIniSection
    {
        public const string Installation = "Installation";
        public const string DeviceTarget = "DeviceTarget";
        public const string DeviceTargetIpRange = DeviceTarget + ".IPRange";
        public const string DeviceLog = "DeviceLog";
        public const string DeviceLogSchedule = DeviceLog + ".Schedule";
        public const string DeviceStatus = "DeviceStatus";
        public const string DeviceStatusEmailProfile = DeviceStatus + ".EmailProfile";
        public const string SmtpSettings = "SMTPSettings";
        public const string Etc = "Etc";
        public const string ConnectionErrorDevice = "ConnectionErrorDevice";
        public const string DeviceTargetSchedule = DeviceTarget + ".Schedule";
        public const string DeviceStatusThreshold = DeviceStatus + ".Threshold";
        /// <summary>
        /// Installation, Etc and Proxy equal the literal names on ConfigurationControlProxy's
        /// SectionName attributes.
        /// </summary>
        public const string Proxy = "Proxy";
        
    }
}
