/*
 * Holds the localized labels used to build text that describes a device log schedule: daily,
 * weekly on a given weekday, monthly, or every so many hours. Each value is read from the string
 * table once, when the class is first used, and keeps that value afterwards.
 */
using BelriRo.Gui.Strings;

namespace BelriRo.Gui
{
    /// <summary>
    /// Save Information of Device Log's schedule
    /// </summary>
    public class ConstDeviceLog
    {
        public static string Everyday = StringTable_Main.LogSchedule_Everyday;
        /// <summary>
        /// Ends in a space so that a following word can be appended directly without adding a
        /// separator.
        /// </summary>
        public static string EveryWeek = StringTable_Main.LogSchedule_Every + " ";
        public static string EveryMonth = StringTable_Main.LogSchedule_EveryMonth;

        public static string WeekdaySun = StringTable_Main.WeekSchedule_Sunday;
        public static string WeekdayMon = StringTable_Main.WeekSchedule_Monday;
        public static string WeekdayTue = StringTable_Main.WeekSchedule_Tuesday;
        public static string WeekdayWed = StringTable_Main.WeekSchedule_Wednesday;
        public static string WeekdayThu = StringTable_Main.WeekSchedule_Thursday;
        public static string WeekdayFri = StringTable_Main.WeekSchedule_Friday;
        public static string WeekdaySat = StringTable_Main.WeekSchedule_Saturday;

        public static string Every = StringTable_Main.LogSchedule_Every2+ " ";
        public static string Hours = StringTable_Main.LogSchedule_Hours;
    }
}
