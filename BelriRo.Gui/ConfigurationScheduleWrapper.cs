/*
 * Wraps a ConfigurationSchedule so that its ToString gives the one-line schedule summary from
 * ScheduleDataUtils.
 */
using System;
using BelriRo.Utils.APPLib.Ini;

namespace BelriRo.Gui
{
    [Serializable]
    public class ConfigurationScheduleWrapper
    {
        public ConfigurationSchedule ConfigSchedule;

        public ConfigurationScheduleWrapper(ConfigurationSchedule inputSchedule)
        {
            ConfigSchedule = inputSchedule;
        }

        /// <summary>
        /// The text is rebuilt from ConfigSchedule on each call, so it follows later edits to that
        /// schedule.
        /// </summary>
        public override string ToString()
        {
            return ScheduleDataUtils.ScheduleData2Str_OneLine(ConfigSchedule);
        }
    }
}
