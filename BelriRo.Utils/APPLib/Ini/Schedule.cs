/*
 * Schedule settings: how often a task repeats, and on which weekday.
 */
namespace BelriRo.Utils.APPLib.Ini
{
    public enum SchedulePeriod
    {
        [EnumKeyValInfo("daily")]
        Daily = 1,
        [EnumKeyValInfo("weekly")]
        Weekly,
        [EnumKeyValInfo("monthly")]
        Monthly,
        [EnumKeyValInfo("cyclic")]
        Cyclic
    }

    public enum Weekday
    {
        [EnumKeyValInfo("Sun")]
        Sun = 1,

        [EnumKeyValInfo("Mon")]
        Mon,

        [EnumKeyValInfo("Tue")]
        Tue,

        [EnumKeyValInfo("Wed")]
        Wed,

        [EnumKeyValInfo("Thu")]
        Thu,

        [EnumKeyValInfo("Fri")] 
        Fri,

        [EnumKeyValInfo("Sat")]
        Sat,

        /// <summary>
        /// Declared last but valued -1, outside the 1 to 7 range that Sun through Sat take, and it
        /// has no key text.
        /// </summary>
        UnInitialized = -1,
    }
}
