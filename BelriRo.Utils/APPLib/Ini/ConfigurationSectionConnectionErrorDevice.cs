/*
 * Declares one INI section's settings: an on/off switch, a recipient address list, a sender
 * address and a day count. Each setting is bound to its key, range, length or address pattern
 * through attributes read by ConfigurationSectionBase.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace BelriRo.Utils.APPLib.Ini
{
    /// <summary>
    /// Notification settings for devices with connection errors
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [System.Serializable]
    public class ConfigurationSectionConnectionErrorDevice : ConfigurationSectionBase
    {
        #region Field

        [SectionKey("enable", false)]
        public bool Enable { get; set; }

        [SectionKey("email.to", false)]
        [ValidationRegEx("\\A[a-zA-Z0-9._%+-]+@[a-zA-Z0-9.-]+\\.[a-zA-Z0-9-]+\\z")]
        [ValidationLength(255, 5)]
        public List<string> EmailTo
        {
            // Returns a deep copy, so ConfigurationSectionBase assigns the list back through the
            // private setter after adding.
            get => (List<string>)DeepCopyUtils.DeepCopy(_emailTo);
            private set => _emailTo = value;
        }

        private List<string> _emailTo { get; set; } = new List<string>();

        [SectionKey("connection_error_duration_day", false)]
        [ValidationValue(100, 1)]
        public int ConnectionErrorDurationDay { get; set; } = 7;

        /// <summary>
        /// Empty by default; an empty value skips the address pattern.
        /// </summary>
        [SectionKey("email.from", true)]
        [ValidationRegEx("\\A[a-zA-Z0-9._%+-]+@[a-zA-Z0-9.-]+\\.[a-zA-Z0-9-]+\\z")]
        [ValidationLength(255, 0)]
        public string EmailFrom { get; set; } = string.Empty;
        #endregion

    }
}
