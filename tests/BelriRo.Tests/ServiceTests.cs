using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Timers;
using BelriRo.Service;
using BelriRo.Utils.APPLib.ApplicationLog;
using BelriRo.Utils.APPLib.Ini;
using Xunit;

namespace BelriRo.Tests
{
    /// <summary>
    /// The service's schedules, its catch-up rule and its start with a faulty settings file. The
    /// start moves the user folder, so it shares the collection of the other tests that do.
    /// </summary>
    [Collection("UserFolder")]
    public class ServiceTests
    {
        // Wednesday 4 March 2026, 09:30.
        private static readonly DateTime At = new DateTime(2026, 3, 4, 9, 30, 0);

        private static Schedule Weekly(Weekday day, DateTime start)
        {
            var schedule = new Schedule { Type = Schedule.ScheduleType.Weekly, StartTime = start };
            schedule.SetWeekDay(day);
            return schedule;
        }

        [Fact]
        public void Schedule_MatchesItsDailyWeeklyMonthlyAndCyclicTimes_NotTheMinuteAfter()
        {
            // The daily time was read on an earlier day: only the time of day counts.
            var daily = new Schedule { Type = Schedule.ScheduleType.Everyday, StartTime = At.AddDays(-3) };
            var weekly = Weekly(Weekday.Wed, At);
            var monthly = new Schedule { Type = Schedule.ScheduleType.Monthly, Day = 4, StartTime = At };
            foreach (var schedule in new[] { daily, weekly, monthly })
            {
                Assert.Equal(Schedule.MatchedType.Matched, schedule.is_matched(At));
                Assert.Equal(Schedule.MatchedType.NotMatched, schedule.is_matched(At.AddMinutes(1)));
                Assert.Equal(Schedule.MatchedType.NotMatched, schedule.is_matched(At.AddDays(1).AddMinutes(-1)));
            }

            Assert.Equal(Schedule.MatchedType.NotMatched, weekly.is_matched(At.AddDays(1)));
            // Day 31 after a 30-day month runs on the 1st; after a 31-day month it does not.
            var day31 = new Schedule { Type = Schedule.ScheduleType.Monthly, Day = 31, StartTime = At };
            Assert.Equal(Schedule.MatchedType.Matched, day31.is_matched(new DateTime(2026, 5, 1, 9, 30, 0)));
            Assert.Equal(Schedule.MatchedType.NotMatched, day31.is_matched(new DateTime(2026, 4, 1, 9, 30, 0)));

            // Every 48 hours, loaded at At: not a day later at the same time, then every 48 hours.
            var cycle = new Schedule { Type = Schedule.ScheduleType.Cycle, Hour = 48, StartTime = At.AddHours(48) };
            Assert.Equal(Schedule.MatchedType.NotMatched, cycle.is_matched(At.AddHours(24)));
            Assert.Equal(Schedule.MatchedType.Matched, cycle.is_matched(At.AddHours(48)));
            Assert.Equal(Schedule.MatchedType.NotMatched, cycle.is_matched(At.AddHours(48).AddMinutes(1)));
            Assert.Equal(Schedule.MatchedType.NotMatched, cycle.is_matched(At.AddHours(72)));
            Assert.Equal(Schedule.MatchedType.Matched, cycle.is_matched(At.AddHours(96)));
        }

        [Fact]
        public void CatchUp_OnlyWhenAScheduledTimePassedSinceTheLastRecordedRun()
        {
            // Every schedule is due at 09:00; the service starts at At, Wednesday 09:30.
            var nine = At.Date.AddHours(9);
            var schedules = new[]
            {
                new Schedule { Type = Schedule.ScheduleType.Everyday, StartTime = nine },
                Weekly(Weekday.Wed, nine),
                new Schedule { Type = Schedule.ScheduleType.Monthly, Day = 4, StartTime = nine },
            };
            var periods = new Func<DateTime, DateTime>[] { x => x.AddDays(-1), x => x.AddDays(-7), x => x.AddMonths(-1) };
            for (var i = 0; i < schedules.Length; i++)
            {
                // Last run at today's 09:00: nothing missed. Last run one period earlier: missed.
                Assert.False(schedules[i].CheckUpdateTime(At, nine.AddSeconds(5)));
                Assert.True(schedules[i].CheckUpdateTime(At, periods[i](nine).AddSeconds(5)));
                Assert.False(schedules[i].CheckUpdateTime(At, new DateTime(1974, 1, 1)));
            }

            // Before today's 10:00, yesterday's 10:00 is the one that may have been missed.
            var ten = new Schedule { Type = Schedule.ScheduleType.Everyday, StartTime = At.Date.AddHours(10) };
            Assert.False(ten.CheckUpdateTime(At, At.Date.AddDays(-1).AddHours(10).AddSeconds(5)));
            Assert.True(ten.CheckUpdateTime(At, At.Date.AddDays(-2).AddHours(10).AddSeconds(5)));
        }

        private class StartedService : BelriRoService
        {
            public void Start() => OnStart(new string[0]);

            public void Halt() => OnStop();
        }

        [Fact]
        public void SettingsError_IsLoggedWithItsMessage_AndTheTimersStayOff()
        {
            var savedFolder = AppInfo.UserFolder;
            var folder = Path.Combine(Path.GetTempPath(), "belriro-service-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var service = new StartedService();
            try
            {
                AppInfo.UserFolder = folder;
                // A key before any section. The mode (registry) picks the file, so both get it.
                File.WriteAllLines(Path.Combine(folder, "BelriRo.ini"), new[] { "logformat=CSV" });
                File.WriteAllLines(Path.Combine(folder, "BelriRoProxy.ini"), new[] { "logformat=CSV" });

                service.Start();

                var timers = typeof(BelriRoService).GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                    .Where(x => x.FieldType == typeof(Timer)).Select(x => (Timer)x.GetValue(service)).ToList();
                Assert.Equal(5, timers.Count);
                Assert.All(timers, x => Assert.False(x.Enabled));
                var message = IniErrorMessageUtil.MakeMessage(ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition,
                    new[] { "logformat=CSV" }.ToList(), CommonUtil.GetMode());
                Assert.Contains(message, File.ReadAllText(ApplicationLogger.GetFilePath()));
            }
            finally
            {
                service.Halt();
                AppInfo.UserFolder = savedFolder;
                Directory.Delete(folder, true);
            }
        }
    }
}
