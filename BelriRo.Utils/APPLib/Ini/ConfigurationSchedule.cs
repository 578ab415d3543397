/*
 * Models one schedule section whose Period picks one of four modes, daily, weekly, monthly or
 * cyclic, each with its own keys. Unset keys are marked by sentinels: an empty string for the
 * times, Weekday.UnInitialized for the weekday and -1 for the day of month. OutputIniKeySection
 * emits the period key plus only the active mode's keys. CheckSectionSetting demands those keys
 * and rejects keys of other modes. Equals and GetHashCode compare only the active mode's fields,
 * so leftover values in inactive fields never make two schedules differ.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

namespace BelriRo.Utils.APPLib.Ini
{
    /// <summary>
    ///     schedule設定　クラス
    /// </summary>
    [Serializable]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public class ConfigurationSchedule : ConfigurationSectionBase
    {
        /// <summary>
        /// Has no initializer, so it starts at the enum's zero value. CheckSectionSetting reports
        /// period as missing when the value is not a defined member, and the other switches match
        /// no mode for such a value.
        /// </summary>
        [SectionKey("period", false)]
        public SchedulePeriod Period { get; set; }

        /// <summary>
        /// Empty means not given. The checks test only IsNullOrEmpty, so any non-empty text counts
        /// as present.
        /// </summary>
        [SectionKey("daily.time", false)]
        [TimeKey]
        public string DailyTime { get; private set; } = string.Empty;

        /// <summary>
        /// Under the same empty-means-unset rule, a Daily, Monthly or Cyclic schedule is rejected
        /// when this is non-empty.
        /// </summary>
        [SectionKey("weekly.time", false)]
        [TimeKey]
        public string WeeklyTime { get; private set; } = string.Empty;

        /// <summary>
        /// Rejected when non-empty under Daily, Weekly or Cyclic.
        /// </summary>
        [SectionKey("monthly.time", false)]
        [TimeKey]
        public string MonthlyTime { get; private set; } = string.Empty;

        /// <summary>
        /// UnInitialized marks the key as absent: Weekly requires some other value, while Daily,
        /// Monthly and Cyclic reject any other value.
        /// </summary>
        [SectionKey("weekly.weekday", false)]
        public Weekday WeeklyWeekday { get; set; } = Weekday.UnInitialized;

        /// <summary>
        /// -1 marks the key as absent, and the checks look only at the sign. So 0 counts as given:
        /// Monthly accepts it, while Daily, Weekly and Cyclic report monthly.day=0.
        /// </summary>
        [SectionKey("monthly.day", false)]
        [ValidationValue(31, 1)]
        public int MonthlyDay { get; private set; } = -1;

        /// <summary>
        /// The default of 24 lies inside the 1 to 99999 range that CheckSectionSetting enforces for
        /// Cyclic, and matches the attribute arguments. No other mode inspects this value.
        /// </summary>
        [SectionKey("cyclic.hour", false)]
        [ValidationValue(99999, 1)]
        public int CyclicHour { get; set; } = 24;

        /// <summary>
        ///     セクション毎のiniファイル項目一覧を返す
        /// </summary>
        public override List<string> OutputIniKeySection()
        {
            // Builds one entry per key through the base OutputIniKey, always starting with period
            // and then adding the active mode's keys in a fixed order. Example: Weekly yields
            // period, weekly.time, weekly.weekday; Cyclic yields period, cyclic.hour; a Period
            // outside the four modes yields only period.
            var ret = new List<string>();
            var s = OutputIniKey("period");
            ret.Add(s);

            switch (Period)
            {
                case SchedulePeriod.Daily:
                    s = OutputIniKey("daily.time");
                    ret.Add(s);
                    break;
                case SchedulePeriod.Weekly:
                    s = OutputIniKey("weekly.time");
                    ret.Add(s);

                    s = OutputIniKey("weekly.weekday");
                    ret.Add(s);
                    break;
                case SchedulePeriod.Monthly:
                    s = OutputIniKey("monthly.time");
                    ret.Add(s);

                    s = OutputIniKey("monthly.day");
                    ret.Add(s);
                    break;
                case SchedulePeriod.Cyclic:
                    s = OutputIniKey("cyclic.hour");
                    ret.Add(s);
                    break;
            }
            return ret;
        }

        /// <summary>
        ///     セクションの設定チェック
        /// </summary>
        public override ConfigurationControlBase.ParseIniFileError CheckSectionSetting(ref string errorItem)
        {
            // Stops at the first failing test because each mode uses an else-if chain. A missing
            // key of the active mode gives MissingIndispensableKeyDefinition with the bare key
            // name. A key from another mode gives SyntaxErrorInvalidKeyDefinition with key=value.
            // Required keys are always tested before stray ones. For the four modes, errorItem is
            // left untouched when nothing fails.
            var ret = ConfigurationControlBase.ParseIniFileError.Normal;

            // 見つからなければErrorとする
            if (Enum.IsDefined(Period.GetType(), Period) == false)
            {
                // Enum.IsDefined checks against the runtime enum type, so only a value equal to a
                // declared member gets past this point.
                errorItem = "period";
                ret = ConfigurationControlBase.ParseIniFileError.MissingIndispensableKeyDefinition;
                return ret;
            }

            switch (Period)
            {
                // Example: Daily with DailyTime set and MonthlyDay 5 skips the empty weekly and
                // monthly times and the uninitialized weekday. It returns
                // SyntaxErrorInvalidKeyDefinition with errorItem monthly.day=5.
                case SchedulePeriod.Daily:
                    if (string.IsNullOrEmpty(DailyTime))
                    {
                        errorItem = "daily.time";
                        ret = ConfigurationControlBase.ParseIniFileError.MissingIndispensableKeyDefinition;
                    }
                    else if (string.IsNullOrEmpty(WeeklyTime) == false)
                    {
                        errorItem = string.Concat("weekly.time=", WeeklyTime);
                        ret = ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
                    }
                    else if (string.IsNullOrEmpty(MonthlyTime) == false)
                    {
                        errorItem = string.Concat("monthly.time=", MonthlyTime);
                        ret = ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
                    }
                    else if (WeeklyWeekday != Weekday.UnInitialized)
                    {
                        // Concat uses the enum's ToString name, so errorItem reads weekly.weekday=
                        // followed by the member name.
                        errorItem = string.Concat("weekly.weekday=", WeeklyWeekday);
                        ret = ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
                    }
                    else if (MonthlyDay >= 0)
                    {
                        errorItem = string.Concat("monthly.day=", MonthlyDay);
                        ret = ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
                    }
                    break;
                // Example: Weekly with WeeklyTime set, the weekday uninitialized and a stray
                // DailyTime reports weekly.weekday as missing. The daily.time conflict surfaces
                // only once a weekday is given.
                case SchedulePeriod.Weekly:
                    if (string.IsNullOrEmpty(WeeklyTime))
                    {
                        errorItem = "weekly.time";
                        ret = ConfigurationControlBase.ParseIniFileError.MissingIndispensableKeyDefinition;
                    }
                    else if (WeeklyWeekday == Weekday.UnInitialized)
                    {
                        errorItem = "weekly.weekday";
                        ret = ConfigurationControlBase.ParseIniFileError.MissingIndispensableKeyDefinition;
                    }
                    else if (string.IsNullOrEmpty(DailyTime) == false)
                    {
                        errorItem = string.Concat("daily.time=", DailyTime);
                        ret = ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
                    }
                    else if (string.IsNullOrEmpty(MonthlyTime) == false)
                    {
                        errorItem = string.Concat("monthly.time=", MonthlyTime);
                        ret = ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
                    }
                    else if (MonthlyDay >= 0)
                    {
                        errorItem = string.Concat("monthly.day=", MonthlyDay);
                        ret = ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
                    }
                    break;
                case SchedulePeriod.Monthly:
                    if (string.IsNullOrEmpty(MonthlyTime))
                    {
                        errorItem = "monthly.time";
                        ret = ConfigurationControlBase.ParseIniFileError.MissingIndispensableKeyDefinition;
                    }
                    else if (MonthlyDay < 0)
                    {
                        errorItem = "monthly.day";
                        ret = ConfigurationControlBase.ParseIniFileError.MissingIndispensableKeyDefinition;
                    }
                    else if (string.IsNullOrEmpty(DailyTime) == false)
                    {
                        errorItem = string.Concat("daily.time=", DailyTime);
                        ret = ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
                    }
                    else if (string.IsNullOrEmpty(WeeklyTime) == false)
                    {
                        errorItem = string.Concat("weekly.time=", WeeklyTime);
                        ret = ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
                    }
                    else if (WeeklyWeekday != Weekday.UnInitialized)
                    {
                        errorItem = string.Concat("weekly.weekday=", WeeklyWeekday);
                        ret = ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
                    }
                    break;
                case SchedulePeriod.Cyclic:
                    // An out-of-range hour is reported as a missing key, not a syntax error:
                    // cyclic.hour=0 gives errorItem cyclic.hour with
                    // MissingIndispensableKeyDefinition.
                    if (CyclicHour <= 0 || CyclicHour > 99999)
                    {
                        errorItem = "cyclic.hour";
                        ret = ConfigurationControlBase.ParseIniFileError.MissingIndispensableKeyDefinition;
                    }
                    else if (string.IsNullOrEmpty(DailyTime) == false)
                    {
                        errorItem = string.Concat("daily.time=", DailyTime);
                        ret = ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
                    }
                    else if (string.IsNullOrEmpty(WeeklyTime) == false)
                    {
                        errorItem = string.Concat("weekly.time=", WeeklyTime);
                        ret = ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
                    }
                    else if (string.IsNullOrEmpty(MonthlyTime) == false)
                    {
                        errorItem = string.Concat("monthly.time=", MonthlyTime);
                        ret = ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
                    }
                    else if (WeeklyWeekday != Weekday.UnInitialized)
                    {
                        errorItem = string.Concat("weekly.weekday=", WeeklyWeekday);
                        ret = ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
                    }
                    else if (MonthlyDay >= 0)
                    {
                        errorItem = string.Concat("monthly.day=", MonthlyDay);
                        ret = ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition;
                    }
                    break;
                default:
                    errorItem = "period=";
                    break;
            }

            return ret;
        }

        #region オーバーライドメソッド

        /// <summary>
        /// Hashes Period with only the fields Equals compares for that mode, so equal schedules
        /// hash alike. A Period outside the four modes hashes to -1. The properties are settable
        /// and changing them alters the hash, so an instance must not be changed while it is a key
        /// in a hashed collection.
        /// </summary>
        [SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode")]
        public override int GetHashCode()
        {
            switch (Period)
            {
                case SchedulePeriod.Daily:
                    return Tuple.Create(Period, DailyTime).GetHashCode();
                case SchedulePeriod.Weekly:
                    return Tuple.Create(Period, WeeklyWeekday, WeeklyTime).GetHashCode();
                case SchedulePeriod.Monthly:
                    return Tuple.Create(Period, MonthlyDay, MonthlyTime).GetHashCode();
                case SchedulePeriod.Cyclic:
                    return Tuple.Create(Period, CyclicHour).GetHashCode();
            }
            return -1;
        }

        /// <summary>
        /// Requires the exact same runtime type, then the same Period, then compares only that
        /// mode's fields. Example: two Daily schedules with the same DailyTime are equal even if
        /// their CyclicHour values are 48 and 24. Any other Period returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType()) { return false; }

            var targetConfiguration = (ConfigurationSchedule) obj;
            if (Period != targetConfiguration.Period) { return false; }

            switch (Period)
            {
                case SchedulePeriod.Daily:
                    return DailyTime == targetConfiguration.DailyTime;
                case SchedulePeriod.Weekly:
                    return WeeklyTime == targetConfiguration.WeeklyTime && WeeklyWeekday == targetConfiguration.WeeklyWeekday;
                case SchedulePeriod.Monthly:
                    return MonthlyTime == targetConfiguration.MonthlyTime && MonthlyDay == targetConfiguration.MonthlyDay;
                case SchedulePeriod.Cyclic:
                    return CyclicHour == targetConfiguration.CyclicHour;
            }
            return false;
        }

        #endregion
    }
}
