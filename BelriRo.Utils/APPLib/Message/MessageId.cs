/*
 * Identifiers for application messages: a mail group of thirteen members, a notification group of
 * forty-five, and None last. Values are implicit and count up from 0 in declaration order, so
 * within the mail group each value is the number in its name minus one, for example MAIL_MES0001
 * is 0.
 */
#region

using System.Diagnostics.CodeAnalysis;

#endregion

namespace BelriRo.Utils.APPLib.Message
{
    /// <summary>
    /// The uppercase names with underscores break the inspection's naming rule, so that warning is
    /// silenced for this enum.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    internal enum MessageId
    {
        // mail
        MAIL_MES0001,
        MAIL_MES0002,
        MAIL_MES0003,
        MAIL_MES0004,
        MAIL_MES0005,
        MAIL_MES0006,

        MAIL_MES0007,
        MAIL_MES0008,
        MAIL_MES0009,


        MAIL_MES0010,

        MAIL_MES0011,

        MAIL_MES0012,

        MAIL_MES0013,
        /// <summary>
        /// Values continue from the mail group: NTFID_MES0001 is 13 and NTFID_MES0045 is 57.
        /// </summary>
        NTFID_MES0001,
        NTFID_MES0002,
        NTFID_MES0003,
        NTFID_MES0004,
        NTFID_MES0005,
        NTFID_MES0006,
        NTFID_MES0007,
        NTFID_MES0008,
        NTFID_MES0009,
        NTFID_MES0010,
        NTFID_MES0011,
        NTFID_MES0012,
        NTFID_MES0013,
        NTFID_MES0014,
        NTFID_MES0015,
        NTFID_MES0016,
        NTFID_MES0017,
        NTFID_MES0018,
        NTFID_MES0019,
        NTFID_MES0020,
        NTFID_MES0021,
        NTFID_MES0022,
        NTFID_MES0023,
        NTFID_MES0024,
        NTFID_MES0025,
        NTFID_MES0026,
        NTFID_MES0027,
        NTFID_MES0028,
        NTFID_MES0029,
        NTFID_MES0030,
        NTFID_MES0031,
        NTFID_MES0032,
        NTFID_MES0033,
        NTFID_MES0034,
        NTFID_MES0035,
        NTFID_MES0036,
        NTFID_MES0037,
        NTFID_MES0038,
        NTFID_MES0039,
        NTFID_MES0040,
        NTFID_MES0041,
        NTFID_MES0042,
        NTFID_MES0043,
        NTFID_MES0044,
        NTFID_MES0045,

        /// <summary>
        /// Last member with value 58; adding a member anywhere before it changes this number.
        /// </summary>
        None
    }
}
