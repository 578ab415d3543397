using System;
using System.Collections.Generic;
using BelriRo.Utils.Function.DeviceStatus;

namespace BelriRo.Utils.APPLib.Message
{
    /// <summary>
    /// Turns a device status code (the PJL USTATUS "CODE=" value, as read over USB or from the
    /// belriro MIB) into the status text shown in the device list and written to logs and mails.
    /// The text follows the notification group of the code (DeviceStatusData.NtfCode), so it
    /// names the same condition the notification settings do; codes outside every group get the
    /// text of their PJL status category (the first two digits). Only English texts exist; every
    /// other language falls back to them.
    /// </summary>
    public static class Err2Str
    {
        /// <summary>
        /// Status text languages. The names match UiLanguage member for member, because
        /// CommonUtil.UiLang2StatusLang converts by name.
        /// </summary>
        public enum LanguageId
        {
            Danish,
            Dutch,
            English,
            Finnish,
            French,
            Germany,
            Italian,
            Japanese,
            Norwegian,
            Portuguese,
            Brazilian,
            Russian,
            ChineseSimple,
            Spanish,
            Swedish
        }

        /// <summary>
        /// Placeholder for the consumable name, which depends on the model type.
        /// </summary>
        private const string Consumable = "{0}";

        /// <summary>
        /// Codes whose text is more exact than their group's.
        /// </summary>
        private static readonly Dictionary<int, string> CodeTextEnglish = new Dictionary<int, string>
        {
            { 10001, "Ready" },
            { 10002, "Offline" },
            { 10003, "Warming Up" },
            { 10023, "Printing" },
            { 40000, "Sleep" },
            { 30016, "Memory Full" },
            { 40021, "Cover Open" },
            { 40022, "Paper Jam" },
        };

        /// <summary>
        /// Index = notification group id of DeviceStatusData.NtfCode.
        /// </summary>
        private static readonly string[] GroupTextEnglish =
        {
            "Ready",
            "Cover Open",
            "Paper Jam",
            Consumable + " Low",
            "Replace " + Consumable,
            "Consumable Warning",
            "Consumable Error",
            "Consumable Warning (Call Service)",
            "Consumable Error (Call Service)",
            "Replace Drum",
            "Memory Error",
            "Paper Input Error",
            "Paper Output Error",
            "Installation Error",
            "Hardware Error",
            "Error"
        };

        /// <summary>
        /// PJL status categories: first and last code, text.
        /// </summary>
        private static readonly Tuple<int, int, string>[] CategoryTextEnglish =
        {
            Tuple.Create(10000, 10999, "Ready"),
            Tuple.Create(11000, 11999, "Tray Empty"),
            Tuple.Create(12000, 12999, "Tray Warning"),
            Tuple.Create(15000, 15999, "Paper Output Error"),
            Tuple.Create(20000, 29999, "Command Error"),
            Tuple.Create(30000, 31999, "Warning"),
            Tuple.Create(32000, 32999, "File System Error"),
            Tuple.Create(35000, 35999, "Warning"),
            Tuple.Create(40000, 40999, "Check Device"),
            Tuple.Create(41000, 41999, "Paper Input Error"),
            Tuple.Create(42000, 42999, "Paper Jam"),
            Tuple.Create(43000, 43999, "Paper Handling Option Error"),
            Tuple.Create(44000, 44999, "Paper Jam"),
            Tuple.Create(50000, 54999, "Hardware Error"),
            Tuple.Create(55000, 55999, "Personality Error"),
        };

        /// <summary>
        /// Item1 is false, and Item2 empty, when statusCode is empty, not a number or unknown.
        /// Ink models name their consumable "Ink", all others "Toner". The texts do not name a
        /// colour, so they do not depend on the maintenance data (brInfoMaintenanceHexString),
        /// which may be null.
        /// </summary>
        public static Tuple<bool, string> GetStatusString(string statusCode, LanguageId language, ModelType modelType, string brInfoMaintenanceHexString)
        {
            if (!int.TryParse((statusCode ?? string.Empty).Trim(), out var code))
            {
                return new Tuple<bool, string>(false, string.Empty);
            }

            // English is the only table; other languages use it as they are.
            if (!CodeTextEnglish.TryGetValue(code, out var text))
            {
                var group = DeviceStatusData.NtfCode.GetNtfGroupId(code.ToString());
                if (group >= 0 && group < GroupTextEnglish.Length)
                {
                    text = GroupTextEnglish[group];
                }
                else
                {
                    foreach (var category in CategoryTextEnglish)
                    {
                        if (code >= category.Item1 && code <= category.Item2)
                        {
                            text = category.Item3;
                            break;
                        }
                    }
                }
            }

            if (text == null)
            {
                return new Tuple<bool, string>(false, string.Empty);
            }

            return new Tuple<bool, string>(true, string.Format(text, modelType == ModelType.Ink ? "Ink" : "Toner"));
        }
    }
}
