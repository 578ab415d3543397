namespace Library.Network.Snmp
{
    /// <summary>
    /// PDU types as the decoders read them: the low five bits of the context tag (0xA0 | type).
    /// </summary>
    public static class SnmpTypes
    {
        public const int RESPONSE = 2;
        public const int SET = 3;
        public const int GETBULKREQUEST = 5;
        public const int REPORT = 8;
    }
}
