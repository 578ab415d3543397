/*
 * Describes one recurring collection schedule and decides whether a run is due. is_matched tests a
 * single clock time against the schedule: it always compares hour and minute, and adds the date,
 * weekday or day of month depending on Type. For Cycle schedules it moves StartTime forward after
 * a hit, so its result depends on earlier calls. CheckUpdateTime instead tells whether a scheduled
 * run fell between a last-update time and now. SetWeekDay fills Week, which both weekly checks
 * read.
 */
using System;
using BelriRo.Utils.APPLib.Ini;

namespace BelriRo.Service
{
    class Schedule
    {
        /// <summary>
        /// DailyCollection marks a hit at the start time on a non-scheduled day, and only weekly or
        /// monthly schedules with the DailyCollection flag set return it.
        /// </summary>
        public enum MatchedType
        {
            NotMatched,
            Matched,
            DailyCollection
        }

        public enum ScheduleType
        {
            Everyday,
            Weekly,
            Monthly,
            Cycle,
        }

        public ScheduleType Type { get; set; }

        public DateTime StartTime { get; set; }

        public DayOfWeek Week { get; set; }

        public int Day { get; set; }

        /// <summary>
        /// Hour is read only by the Cycle case, as the hours to advance StartTime after each hit.
        /// For example, StartTime 02:00 with Hour 6 makes the next hit 08:00.
        /// </summary>
        public int Hour { get; set; }

        public bool DailyCollection { get; set; }

        public MatchedType is_matched(DateTime time)
        {
            switch (Type)
            {
                // A hit moves StartTime ahead, so a second call in the same minute no longer
                // matches unless Hour is 0.
                case ScheduleType.Cycle:
                    if (time.Date == StartTime.Date && time.Hour == StartTime.Hour && time.Minute == StartTime.Minute)
                    {
                        StartTime = StartTime.AddHours(Hour);
                        return MatchedType.Matched;
                    }
                    break;

                case ScheduleType.Everyday:
                    if (time.Hour == StartTime.Hour && time.Minute == StartTime.Minute)
                    {
                        return MatchedType.Matched;
                    }
                    break;                  

                case ScheduleType.Weekly:
                    if (time.DayOfWeek == Week && time.Hour == StartTime.Hour && time.Minute == StartTime.Minute)
                    {
                        return MatchedType.Matched;
                    }
                    // This runs only after the weekday test fails, so the scheduled weekday still
                    // reports Matched.
                    if (DailyCollection && time.Hour == StartTime.Hour && time.Minute == StartTime.Minute)
                    {
                        return MatchedType.DailyCollection;
                    }
                    break;

                case ScheduleType.Monthly:
                    if (time.Day == Day && time.Hour == StartTime.Hour && time.Minute == StartTime.Minute)
                    {
                        return MatchedType.Matched;
                    }
                    // On the 1st, this makes up a run for a previous month with no day Day. With
                    // Day 31 on March 1, "2/31" fails to parse, so the call returns Matched. With
                    // Day 15, "2/15" parses and the case breaks to NotMatched, skipping the
                    // daily-collection check. The parse follows the current culture's date order.
                    if (time.Day == 1 && time.Hour == StartTime.Hour && time.Minute == StartTime.Minute)
                    {
                        if (DateTime.TryParse(String.Format("{0}/{1}", time.AddMonths(-1).Month, Day), out time))
                        {
                            break;
                        }
                        return MatchedType.Matched;
                    }
                    if (DailyCollection && time.Hour == StartTime.Hour && time.Minute == StartTime.Minute)
                    {
                        return MatchedType.DailyCollection;
                    }
                    break;
            }
            return MatchedType.NotMatched;
        }

        /// <summary>
        /// Returns 0 after setting Week, or -1 for any other value, leaving Week unchanged.
        /// </summary>
        public int SetWeekDay(Weekday wd)
        {
            int err = 0;

            switch (wd)
            {
                case Weekday.Sun:
                    Week = DayOfWeek.Sunday;
                    break;

                case Weekday.Mon:
                    Week = DayOfWeek.Monday;
                    break;

                case Weekday.Tue:
                    Week = DayOfWeek.Tuesday;
                    break;

                case Weekday.Wed:
                    Week = DayOfWeek.Wednesday;
                    break;

                case Weekday.Thu:
                    Week = DayOfWeek.Thursday;
                    break;

                case Weekday.Fri:
                    Week = DayOfWeek.Friday;
                    break;

                case Weekday.Sat:
                    Week = DayOfWeek.Saturday;
                    break;

                default:
                    err = -1;
                    break;
            }
            return err;
        }

        /// <summary>
        /// Returns true when a scheduled run falls strictly between lastUpdateTime and nowTime.
        /// Cycle schedules, and a last update in year 1974, give false.
        /// </summary>
        public bool CheckUpdateTime(DateTime nowTime, DateTime lastUpdateTime)
        {
            int limit = 0;

            if (lastUpdateTime.Year == 1974)
            {
                return false;
            }

            switch (Type)
            {
                case ScheduleType.Everyday:
                    // Before today's time the last due run was yesterday's.
                    var due = StartTime > nowTime ? StartTime.AddDays(-1) : StartTime;
                    if (nowTime > due && due > lastUpdateTime)
                    {
                        return true;
                    }
                    break;
                
                case ScheduleType.Weekly:
                    // limit is the number of days, 0 to 6, from the last update's weekday forward
                    // to Week. For example, a Monday (1) schedule after a Friday (5) update gives
                    // 7 + (1 - 5) = 3.
                    if (Week < lastUpdateTime.DayOfWeek) limit = 7 + (Week - lastUpdateTime.DayOfWeek);
                    else limit = Week - lastUpdateTime.DayOfWeek;
                    DateTime tmpTime = new DateTime(lastUpdateTime.Year, lastUpdateTime.Month, lastUpdateTime.Day, StartTime.Hour, StartTime.Minute, 0);
                    tmpTime = tmpTime.AddDays(limit);
                    // Same-day case: when limit is 0 and the start time was not after the last
                    // update, that run was done and the next one is a week later.
                    if (tmpTime <= lastUpdateTime) tmpTime = tmpTime.AddDays(7);
                    if (nowTime > tmpTime && tmpTime > lastUpdateTime)
                    {
                        return true;
                    }
                    break;
                
                case ScheduleType.Monthly:
                    string dueText = String.Format("{0}/{1}/{2} {3}:{4}:00", lastUpdateTime.Year, lastUpdateTime.Month, Day, StartTime.Hour, StartTime.Minute);
                    DateTime dueTime = new DateTime();
                    // The last update came at or after this month's run, so the next due run is Day
                    // of the following month.
                    if (lastUpdateTime.Day > Day || (lastUpdateTime.Day == Day && lastUpdateTime.TimeOfDay >= StartTime.TimeOfDay))
                    {
                        dueTime = lastUpdateTime.AddMonths(1);
                        dueText = String.Format("{0}/{1}/{2} {3}:{4}:00", dueTime.Year, dueTime.Month, Day, StartTime.Hour, StartTime.Minute);
                        limit =1;
                    }
                    
                    // If the text does not parse, for instance Day 31 in April, the due time falls
                    // back to the 1st of the next month, or the one after when limit is 1, at the
                    // start time. A last update on April 10 with Day 31 gives May 1, in line with
                    // the day-1 make-up run in is_matched.
                    if (!DateTime.TryParse(dueText, out tmpTime))
                    {
                        tmpTime = new DateTime(lastUpdateTime.Year, lastUpdateTime.Month, 1, StartTime.Hour, StartTime.Minute, 0);
                        dueTime = tmpTime.AddMonths(1 + limit);
                    }
                    else
                    {
                        dueTime = tmpTime;
                    }
                    if (nowTime > dueTime && dueTime > lastUpdateTime)
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }
    }
}
