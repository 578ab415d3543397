namespace Library.Network.Snmp
{
    /// <summary>
    /// Tags, PDU types, message flags and privacy protocol numbers used by the encoders.
    /// </summary>
    public static class SnmpConstant
    {
        /// <summary>Returned by the encoders when a value cannot be encoded.</summary>
        public const int SNMP_CLASS_ERROR = -1;

        // Value tags of a variable binding (RFC 2578).
        public const byte SMI_INT = 0x02;
        public const byte SMI_BITSSTR = 0x03;
        public const byte SMI_OCTSTR = 0x04;
        public const byte SMI_NULLOBJ = 0x05;
        public const byte SMI_OBJID = 0x06;
        public const byte SMI_SEQUENCE = 0x30;
        public const byte SMI_IPADDR = 0x40;
        public const byte SMI_COUNTER32 = 0x41;
        public const byte SMI_GAUGE32 = 0x42;
        public const byte SMI_TIMETICKS = 0x43;
        public const byte SMI_OPAQUE = 0x44;
        /// <summary>UInteger32, [APPLICATION 7] of RFC 1442.</summary>
        public const byte SMI_UNSIGNED32 = 0x47;
        /// <summary>
        /// Integer32 travels with the INTEGER tag (SMI_INT). This number is only a distinct label
        /// for the encoders' case lists; no value is given this type.
        /// </summary>
        public const byte SMI_INT32 = 0x4F;
        public const byte SMI_EXCEPTION_NOSUCHOBJ = 0x80;
        public const byte SMI_EXCEPTION_NOSUCHINS = 0x81;
        public const byte SMI_ENDOFMIBVIEW = 0x82;

        // Universal tags written around the message.
        public const byte SNMP_SYNTAX_INT = 0x02;
        public const byte SNMP_SYNTAX_OCTETS = 0x04;
        public const byte SNMP_SYNTAX_SEQUENCE = 0x30;

        /// <summary>Context-specific constructed class; OR-ed with the PDU type.</summary>
        public const int SNMP_CONTEXT = 0xA0;

        public const int SNMP_PDU_SET = 3;
        public const int SNMP_PDU_V1TRAP = 4;
        public const int SNMP_PDU_BULK = 5;

        // msgFlags of SNMPv3 (RFC 3412).
        public const int SNMP_MSG_FLAGS_AUTH = 0x01;
        public const int SNMP_MSG_FLAGS_PRIVACY = 0x02;
        public const int SNMP_MSG_FLAGS_REPORTABLE_WITHOUT_PRIVACY = 0x04;

        // Privacy protocols, numbered as SnmpConfig numbers them.
        public const int SNMP_PRIV_ERR = -1;
        public const int SNMP_PRIV_NONE = 0;
        public const int SNMP_PRIV_DES = 3;
        public const int SNMP_PRIV_AES_128 = 4;
    }
}
