/*
 * Result codes for sending mail over SMTP, with POP codes too; the high byte groups the errors:
 * 0x01xx authentication, 0x02xx SMTP, 0x03xx POP, 0x04xx message body.
 */
namespace BelriRo.Utils.CommonLib.Smtp
{
    public enum SmtpWrapperResult
    {
        /// <summary>
        /// ErrorFailure is -1; every other failure code is positive, and Success is 0.
        /// </summary>
        ErrorFailure = -1,
        Success = 0x0000,
        ErrorMemory = 0x0001,
        ErrorParameter = 0x0002,
        ErrorWin32Api = 0x0003,
        ErrorException = 0x0004,

        ErrorBody = 0x0400,

        /// <summary>
        /// Encryption codes are 0x0050 and 0x0051 (decimal 80 and 81), which sit in the low byte
        /// rather than in a group of their own.
        /// </summary>
        ErrorCryptNotsupported = 0x0050,
        ErrorCryptCertFailed = 0x0051,

        ErrorAuthNotsupported = 0x0100,
        ErrorAuthNotsupported1 = 0x0101,
        ErrorAuthFailSmtp = 0x0102,
        ErrorAuthFailPop = 0x0103,
        ErrorAuthNotsupportedApop = 0x0104,

        ErrorSmtpName = 0x0200,
        ErrorSmtpSocket = 0x0201,
        ErrorSmtpAccess = 0x0202,
        ErrorSmtpConnect = 0x0203,

        ErrorPopName = 0x0300,
        ErrorPopSocket = 0x0301,
        ErrorPopAccess = 0x0302,
        ErrorPopConnect = 0x0303
    }
}
