namespace Library.Network.Snmp
{
    /// <summary>
    /// BER tags of the values a variable binding carries (RFC 1155, RFC 2578, RFC 3416).
    /// </summary>
    public static class NetworkTypeCode
    {
        public const int OctetString = 0x04;
        public const int Null = 0x05;
        public const int ObjectIdentifier = 0x06;
        public const int Counter32 = 0x41;
        public const int Gauge32 = 0x42;
        public const int TimeTicks = 0x43;
        public const int Opaque = 0x44;
        public const int SnmpNoSuchObject = 0x80;
        public const int SnmpNoSuchInstance = 0x81;
        public const int SnmpEndOfMibView = 0x82;
    }
}
