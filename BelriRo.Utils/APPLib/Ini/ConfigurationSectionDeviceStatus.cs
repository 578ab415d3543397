/*
 * Holds the device-status polling and sender settings as SectionKey-tagged properties;
 * NetworkPeriod and EmailFrom have private setters, so they can be assigned only from inside the
 * class.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace BelriRo.Utils.APPLib.Ini
{
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [Serializable]
    public class ConfigurationSectionDeviceStatus : ConfigurationSectionBase
    {
        [SectionKey("enable", true)]
        public bool Enable { get; set; } = true;

        /// <summary>
        /// The defaults sit inside the ValidationValue numbers: 5 for network lies between 1 and
        /// 1440, and 60 for USB lies between 5 and 1440.
        /// </summary>
        [SectionKey("period.network", true)]
        [ValidationValue(1440, 1)]
        public int NetworkPeriod { get; private set; } = 5;

        [SectionKey("period.usb", true)]
        [ValidationValue(1440, 5)]
        public int UsbPeriod { get; set; } = 60;

        [SectionKey("email.from", true)]
        [ValidationRegEx(@"\A[a-zA-Z0-9._%+-]+@[a-zA-Z0-9.-]+\.[a-zA-Z0-9-]+\z")]
        [ValidationLength(255, 0)]
        public string EmailFrom { get; private set; } = string.Empty;

        [SectionKey("send.replace_drum.once_for_allcolor")]
        public bool SendReplaceDrumOnceForAllColor { get; set; } = false;
    }
}
