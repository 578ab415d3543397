namespace Library.Network.Snmp
{
    /// <summary>
    /// Results of the BER decoders. GetInstance returns ErrDecode in place of a binding count, and
    /// BerDecode tests that count against -1, so ErrDecode must stay -1.
    /// </summary>
    public static class DecodeTypes
    {
        public const int OK = 0;
        public const int ErrDecode = -1;
    }
}
