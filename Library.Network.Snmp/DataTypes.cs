namespace Library.Network.Snmp
{
    /// <summary>
    /// Value types of an OidMess. OidMess casts them to int and compares them with the BER tag of
    /// a binding, so every value is its tag on the wire.
    /// </summary>
    public enum DataTypes
    {
        INTEGER = 0x02,
        SNMP_INTEGER = 0x02,
        BITSTRING = 0x03,
        SNMP_STRING = 0x04,
        NULLOBJ = 0x05,
        OID = 0x06,
        SNMP_OID = 0x06,
        IPADDR = 0x40,
        COUNTER = 0x41,
        GAUGE = 0x42,
        TIMETICKS = 0x43,
        OPAQUE = 0x44,
        NSAP = 0x45,
        COUNTER64 = 0x46,
        ENDOFMIBVIEW = 0x82
    }
}
