/*
 * Holds key names for general settings, such as the log folder, language, lock password and SNMP
 * credentials, as public string constants. Because they are const, each value is copied into
 * referencing code at compile time, so a renamed key takes effect in other assemblies only after
 * they are rebuilt.
 */
namespace BelriRo.Utils.APPLib.Ini.ConfigConstans
{
    //----------------------------------------------------------
    // 他Attribute
    //----------------------------------------------------------
    public class ConfigConstantsEtc
    {
        public const string LockPassword = "lock.password";
        public const string LogFolder = "log.folder";
        public const string TestDevicelogTo = "test.device.log.to";
        public const string TestDeviceStatusTo = "test.device.status.to";
        public const string Language = "lang";
        public const string SnmpV3PriKey = "snmpv3.pri_key";

        /// <summary>
        /// The SNMPv1 switch and community names share the 'snmpv1.' prefix.
        /// </summary>
        public const string SnmpV1Enable = "snmpv1.enable";
        public const string SnmpV1ReadCommunityName = "snmpv1.read_community_name";
        public const string SnmpV1WriteCommunityName = "snmpv1.write_community_name";

        /// <summary>
        /// The SNMPv3 keys share the 'snmpv3.' prefix, as SnmpV3PriKey above does.
        /// </summary>
        public const string SnmpV3Enable = "snmpv3.enable";
        public const string SnmpV3Username = "snmpv3.username";
        public const string SnmpV3Hash = "snmpv3.hash";
        public const string SnmpV3PriProtocol = "snmpv3.pri_protocol";
        public const string SnmpV3KeyType = "snmpv3.keytype";
        public const string SnmpV3AuthPassword = "snmpv3.auth_password";
        public const string SnmpV3PriPassword = "snmpv3.pri_password";
        public const string SnmpV3AuthKey = "snmpv3.auth_key";
        public const string SnmpV3ContextName = "snmpv3.contextname";
        public const string ConnectionMaxTask = "connection.max_task";
    }
}
