/*
 * Holds schedule setting key names: one period key, plus time and day keys for the daily, weekly,
 * monthly and cyclic variants, grouped by prefix.
 */
namespace BelriRo.Utils.APPLib.Ini.ConfigConstans
{
    //----------------------------------------------------------
    // Schedule Settings
    //----------------------------------------------------------
    public class ConfigConstantsSchedule
    {
        public const string Period = "period";

        public const string DailyTime = "daily.time";

        public const string WeeklyWeekday = "weekly.weekday";
        public const string WeeklyTime = "weekly.time";

        public const string MonthlyDay = "monthly.day";
        public const string MonthlyTime = "monthly.time";

        /// <summary>
        /// The cyclic variant uses an hour key rather than a time key.
        /// </summary>
        public const string CyclicHour = "cyclic.hour";
    }
}
