namespace BelriRo.Utils
{
    //--------------------------------------
    // Snmpプロトコルの定数
    //--------------------------------------

    /// <summary>
    /// hrDeviceStatus - The status of the device.
    /// </summary>
    /// <url>https://tools.ietf.org/html/rfc1514#page-7</url>
    public enum HrDeviceStatus
    {
        /// <summary>
        /// Members 1 to 5 follow hrDeviceStatus. Zero is a local value for when no table is
        /// returned.
        /// </summary>
        NoSuch = 0, // 0(Null C/ table なしの場合)
        Unknown = 1, // 1: unknown SPEC上未定義
        Running = 2, // 2: rynning, last measurement was OK
        Warning = 3, // 3: warning 警告 (ex: Cover Open/Paper Jam/Out of Paper)
        Testing = 4, // 4: testing 測定中 (装置を稼動できない。ex: Ink Count測定に入る)
        Down = 5
    } // 5: down    ダウン

    /// <summary>
    /// hrPrinterDetectedErrorStateValue - A vendor-specific, 8-bit string
    ///representing various printer error states.
    ///When none of the error state bits are set the printer state must be
    /// one of idle, printing, or warmup.
    /// These bits are defined in [RFC1759], 3.2.5.1.
    /// There may be additional Printer MIB extensions for specifying
    ///more detailed information aboout the error state.
    /// </summary>
    /// <url>https://tools.ietf.org/html/rfc1514#page-10</url>
    public enum HrPrinterDetectedErrorStateValue
    {
        /// <summary>
        /// Each value is a single bit and values may be combined. Without [Flags], ToString of a
        /// combination prints the number.
        /// </summary>
        ServiceCall = 0x01, // 0x01 Service Call
        Jam = 0x04, // 0x04 Jam
        CoverOpen = 0x08, // 0x08 Cover Open
        NoToner = 0x10, // 0x10 No Toner
        TonerLow = 0x20, // 0x20 Toner Low
        NoPaper = 0x40 // 0x40 Out of Paper
    }

    /// <summary>
    /// hrPrinterStatus - The current status of this printer device.
    /// </summary>
    /// <url>https://tools.ietf.org/html/rfc1514#page-8</url>
    public enum HrPrinterStatusValue
    {
        /// <summary>
        /// Only printing and warmup are named. Other hrPrinterStatus values cast to this type have
        /// no name.
        /// </summary>
        Print = 0x04, // printing(4)
        Wait = 0x05 // warmup(5)
    }
}
