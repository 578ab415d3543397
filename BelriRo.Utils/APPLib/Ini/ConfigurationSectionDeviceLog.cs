/*
 * Describes the device-log settings: whether logging is on, which log items are written, date and
 * file naming, email addressing, and the output format and checksum type. Every setting is a
 * property keyed by a SectionKey attribute, with length, pattern or date-format attributes on the
 * string ones. Values start from the initializers, and LogFolder and EmailTo can be set only from
 * inside the class.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace BelriRo.Utils.APPLib.Ini
{
    [Serializable]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class ConfigurationSectionDeviceLog : ConfigurationSectionBase
    {
        [SectionKey("enable", true)]
        public bool Enable { get; set; } = true;

        [SectionKey("logitem.status", true)]
        public bool LogitemStatus { get; set; } = true;

        /// <summary>
        /// Log item: ink_toner_remaining_life
        /// </summary>
        [SectionKey("logitem.ink_toner_remaining_life")]
        public bool LogItemInkTonerRemainingLife { get; set; } = false;

        /// <summary>
        /// Log item: coverage
        /// </summary>
        [SectionKey("logitem.coverage")]
        public bool LogItemCoverage { get; set; } = false;

        [SectionKey("logitem.consumable_meter", true)]
        public bool LogitemConsumableMeter { get; set; } = true;

        [SectionKey("logitem.consumable_replace", true)]
        public bool LogitemConsumableReplace { get; set; } = true;

        [SectionKey("logitem.paper_jams", true)]
        public bool LogitemPaperJams { get; set; } = true;

        [SectionKey("logitem.jam_count", true)]
        public bool LogitemJamCount { get; set; } = true;

        /// <summary>
        /// Log item: errorhistories.#
        /// </summary>
        [SectionKey("logitem.error_histories", true)]
        public bool LogitemErrorHistories { get; set; } = true;

        [SectionKey("daily_collection")]
        public bool DailyCollection { get; set; } = false;

        /// <summary>
        /// The default is a .NET custom format: abbreviated day name, abbreviated month name,
        /// two-digit day, 24-hour HH:mm:ss, then a four-digit year, so the day and month names
        /// follow the formatting culture.
        /// </summary>
        [SectionKey("dateformat", true)]
        [DateFormat]
        [ValidationLength(50, 1)]
        public string DateFormat { get; set; } = "ddd MMM dd HH:mm:ss yyyy";

        [SectionKey("email.from", true)]
        [ValidationRegEx(@"\A[a-zA-Z0-9._%+-]+@[a-zA-Z0-9.-]+\.[a-zA-Z0-9-]+\z")]
        [ValidationLength(255, 0)]
        public string EmailFrom { get; set; } = string.Empty;

        [SectionKey("email.to")]
        [ValidationRegEx(@"\A[a-zA-Z0-9._%+-]+@[a-zA-Z0-9.-]+\.[a-zA-Z0-9-]+\z")]
        [ValidationLength(255, 5)]
        public List<string> EmailTo
        {
            // Same getter pattern as the email profile: DeepCopyUtils.DeepCopy's result for
            // _emailTo is cast to List<string>, so a result of any other type throws.
            get { return (List<string>) DeepCopyUtils.DeepCopy(_emailTo); }
            private set { _emailTo = value; }
        }
        private List<string> _emailTo { get; set; } = new List<string>();

        [SectionKey("email.subject")]
        [ValidationRegEx("^[\\x20-\\x7F\\s]+$")]        // Printable Ascii + space characters
        [ValidationLength(255, 1)]
        public string EmailSubject { get; set; }

        /// <summary>
        /// Both parts are zero-width lookaheads. The first fails if any character from the
        /// bracketed set appears anywhere, and the second needs every character to be in 0x20–0x7F
        /// or whitespace. For example report.csv passes, while a:b fails on the colon.
        /// </summary>
        [SectionKey("logfilename")]
        [ValidationRegEx("^(?!.*[\\\\/:*?\" <>|])(?=^[\\x20-\\x7F\\s]+$)")]     // Printable Ascii + space characters + illegal windows file
        [ValidationLength(128, 1)]
        public string Logfilename { get; set; }

        [SectionKey("device_log_file_folder")]
        [ValidationLength(234, 0)]
        public string LogFolder { get; private set; } = string.Empty;

        /// <summary>
        /// LogFormat and Checksum have no initializer, so each holds its enum's value 0 until set.
        /// </summary>
        [SectionKey("logformat", true)]
        public DeviceLogFormat LogFormat { get; set; }

        [SectionKey("disable_connection_error_device", true)]
        public bool DisableConnectionErrorDevice { get; set; } = false;

        [SectionKey("connection_error_device_without_logitem", true)]
        public bool ConnectionErrorDeviceWithoutLogitem { get; set; } = false;

        [SectionKey("checksum")]
        public ChecksumType Checksum { get; set; }
    }
}
