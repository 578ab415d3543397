/*
 * Turns a ConfigurationSchedule into one line of text chosen by its period. Daily adds the time,
 * weekly the weekday label and time, monthly the day number and time, and cyclic only the hour
 * count. All fixed words come from ConstDeviceLog.
 */
using System;
using System.Windows.Forms;

using BelriRo.Utils.APPLib.Ini;

namespace BelriRo.Gui
{
    public static class ScheduleDataUtils
    {
        public static String ScheduleData2Str_OneLine(ConfigurationSchedule schedule)
        {
            // A period not matched below leaves this empty, so an empty string is returned.
            String strText = String.Empty;

            switch (schedule.Period)
            {
                case SchedulePeriod.Daily:       // every day

                    strText = ConstDeviceLog.Everyday + ", ";

                    strText += schedule.DailyTime;

                    break;

                case SchedulePeriod.Weekly:       // every week

                    // No separator is added after EveryWeek, so the weekday label is joined
                    // straight onto it.
                    strText = ConstDeviceLog.EveryWeek;

                    // A weekday not listed here adds no label and no comma, so the time follows
                    // EveryWeek directly.
                    switch (schedule.WeeklyWeekday)
                    {
                        case Weekday.Sun:       // Sunday

                            strText += ConstDeviceLog.WeekdaySun + ", ";

                            break;

                        case Weekday.Mon:       // Monday

                            strText += ConstDeviceLog.WeekdayMon + ", ";

                            break;

                        case Weekday.Tue:       // Tuesday

                            strText += ConstDeviceLog.WeekdayTue + ", ";

                            break;

                        case Weekday.Wed:       // Wednesday

                            strText += ConstDeviceLog.WeekdayWed + ", ";

                            break;

                        case Weekday.Thu:       // Thursday

                            strText += ConstDeviceLog.WeekdayThu + ", ";

                            break;

                        case Weekday.Fri:       // Friday

                            strText += ConstDeviceLog.WeekdayFri + ", ";

                            break;

                        case Weekday.Sat:       // Saturday

                            strText += ConstDeviceLog.WeekdaySat + ", ";

                            break;
                    }

                    strText += schedule.WeeklyTime;

                    break;

                case SchedulePeriod.Monthly:       // every month

                    // For example, with MonthlyDay 15 the text is EveryMonth, then " 15, ", then
                    // MonthlyTime.
                    strText = ConstDeviceLog.EveryMonth + " " + schedule.MonthlyDay.ToString() + ", ";

                    strText += schedule.MonthlyTime;

                    break;

                case SchedulePeriod.Cyclic:       // every few hours

                    // For example, with CyclicHour 6 the text is Every, then " 6 ", then Hours; no
                    // time of day is added for this period.
                    strText = ConstDeviceLog.Every + " " + schedule.CyclicHour.ToString() + " " + ConstDeviceLog.Hours;

                    break;
            }

            return strText;
        }
    }
}
