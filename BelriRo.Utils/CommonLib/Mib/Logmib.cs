namespace BelriRo.Utils.CommonLib.Mib
{
    /// <summary>
    /// One record of a maintenance log read by LogMibParser.ValParser: an item id, the optional
    /// flag byte that counter logs carry after the id, and the data bytes.
    /// </summary>
    public class Logmib
    {
        public int Id { get; set; }

        /// <summary>
        /// Stays 0 for logs without a flag byte (replace counts, jam counts, coverage).
        /// </summary>
        public byte Flag { get; set; }

        public byte[] Data { get; set; } = new byte[0];

        /// <summary>
        /// Reads the data bytes as one big-endian unsigned number, whatever their count: 0A gives
        /// 10, 00 00 01 2C gives 300, and no bytes give 0. More than four significant bytes do
        /// not fit and throw OverflowException, which the parsers turn into a parse error.
        /// </summary>
        public uint SmartIntConverter()
        {
            uint value = 0;
            foreach (var b in Data)
            {
                value = checked(value * 256 + b);
            }
            return value;
        }
    }
}
