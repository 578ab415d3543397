/*
 * Key strings for the device log settings: the on/off switch, one logitem.* switch per kind of
 * logged data, and the output format, date format, checksum, file name, folder, e-mail addresses
 * and subject. The values are compile-time constants. A caller's assembly copies each value in
 * when it is built, so a changed key string reaches another assembly only after that assembly is
 * rebuilt.
 */
namespace BelriRo.Utils.APPLib.Ini.ConfigConstans
{
    public class ConfigConstantsDeviceLog
    {
        public const string Enable = "enable";
        public const string LogItemStatus = "logitem.status";
        public const string LogItemConsumableMeter = "logitem.consumable_meter";
        public const string LogItemConsumableReplace = "logitem.consumable_replace";
        public const string LogItemPaperJams = "logitem.paper_jams";
        public const string LogItemJamCount = "logitem.jam_count";
        public const string LogItemErrorhistories = "logitem.error_histories";
        public const string LogItemInkTonerRemainingLife = "logitem.ink_toner_remaining_life";
        public const string LogItemCoverage = "logitem.coverage";
        public const string Logformat = "logformat";
        public const string EmailFrom = "email.from";
        public const string Emailto = "email.to";
        public const string DisableConnectionErrorDevice = "disable_connection_error_device";
        public const string DailyCollection = "daily_collection";
        public const string Checksum = "checksum";
        public const string DateFormat = "dateformat";
        public const string ConnectionErrorDeviceWithoutLogitem = "connection_error_device_without_logitem";
        public const string EmailSubject = "email.subject";
        public const string Logfilename = "logfilename";
        public const string DeviceLogFileFolder = "device_log_file_folder";
    }
}
