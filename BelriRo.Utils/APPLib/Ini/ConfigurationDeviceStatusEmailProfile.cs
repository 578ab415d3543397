/*
 * Holds one device-status email profile as properties, each tied by a SectionKey attribute to a
 * key such as name, to or status.paper_jam, with length or pattern checks on some of them. The
 * class has no methods of its own, so values start from the initializers and change only through
 * the setters, several of them private. The status.* flags are plain booleans: some start true,
 * the rest false.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace BelriRo.Utils.APPLib.Ini
{
    [Serializable]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class ConfigurationDeviceStatusEmailProfile : ConfigurationSectionBase
    {
        /// <summary>
        /// Name's setter is private, so outside this class it can be read but not assigned; it
        /// starts as an empty string, not null.
        /// </summary>
        [SectionKey("name", true)]
        [ValidationLength(255, 0)]
        public string Name { get; private set; } = string.Empty;

        [SectionKey("lang", true)]
        public DeviceStatusEmailLanguage Lang { get; set; } = DeviceStatusEmailLanguage.English;

        [SectionKey("format", true)]
        public DeviceStatusEmailFormat Format { get; set; } = DeviceStatusEmailFormat.Plain;

        [SectionKey("to", true)]
        [ValidationRegEx(@"\A[a-zA-Z0-9._%+-]+@[a-zA-Z0-9.-]+\.[a-zA-Z0-9-]+\z")]
        [ValidationLength(255, 5)]
        public List<string> EmailTo
        {
            // Returns what DeepCopyUtils.DeepCopy gives for _emailTo, cast to List<string>; a
            // result of any other type makes the cast throw InvalidCastException.
            get { return (List<string>) DeepCopyUtils.DeepCopy(_emailTo); }
            private set { _emailTo = value; }
        }

        /// <summary>
        /// Backing store for EmailTo: a private auto-property that starts as an empty list and is
        /// replaced as a whole by the EmailTo setter.
        /// </summary>
        private List<string> _emailTo { get; set; } = new List<string>();

        /// <summary>
        /// Subject and SubjectResolved have no initializer, so they stay null until assigned.
        /// </summary>
        [SectionKey("email.subject")]
        [ValidationLength(255, 1)]
        public string Subject { get; set; }

        [SectionKey("email.subject.resolved")]
        [ValidationLength(255, 1)]
        public string SubjectResolved { get; set; }

        [SectionKey("status.tonerink_low", true)]
        public bool StatusTonerInkLow { get; set; } = true;

        [SectionKey("status.replace_tonerink", true)]
        public bool StatusReplaceTonerInk { get; set; } = true;

        [SectionKey("status.replace_drum", true)]
        public bool StatusReplaceDrum { get; set; } = true;

        /// <summary>
        /// From here through StatusDeveloperNearEnd the flags have no initializer and so start
        /// false, while the consumable, cover, paper, memory, installation, hardware and misc flags
        /// below start true.
        /// </summary>
        [SectionKey("status.stop_drum", true)]
        public bool StatusStopDrum { get; set; }

        [SectionKey("status.belt_nearend", true)]
        public bool StatusBeltNearEnd { get; set; }

        [SectionKey("status.replace_belt", true)]
        public bool StatusReplaceBelt { get; set; }

        [SectionKey("status.wastebox_nearend", true)]
        public bool StatusWasteboxNearEnd { get; set; }

        [SectionKey("status.replace_wastebox", true)]
        public bool StatusreplaceWastebox { get; set; }

        [SectionKey("status.replace_fuser", true)]
        public bool StatusReplaceFuser { get; set; }

        [SectionKey("status.replace_laser", true)]
        public bool StatusReplaceLaser { get; set; }

        [SectionKey("status.replace_pfkit", true)]
        public bool StatusReplacePfkit { get; set; }

        [SectionKey("status.developer_nearend", true)]
        public bool StatusDeveloperNearEnd { get; set; }

        [SectionKey("status.consumable_warnings_user_repairable", true)]
        public bool StatusConsumableWarningsUserRepairable { get; set; } = true;

        [SectionKey("status.consumable_errors_user_repairable", true)]
        public bool StatusConsumableErrorsUserRepairable { get; set; } = true;

        [SectionKey("status.consumable_warnings_requires_service_enginner", true)]
        public bool StatusConsumableWarningsRequiresServiceEnginner { get; set; } = true;

        [SectionKey("status.consumable_errors_requires_service_enginner", true)]
        public bool StatusConsumableErrorsRequiresServiceEnginner { get; set; } = true;

        [SectionKey("status.cover_open", true)]
        public bool StatusCoverOpen { get; set; } = true;

        [SectionKey("status.paper_jam", true)]
        public bool StatusPaperJam { get; set; } = true;

        [SectionKey("status.memory_errors", true)]
        public bool StatusMemoryErrors { get; set; } = true;

        [SectionKey("status.paper_input_errors", true)]
        public bool StatusPaperInputErrors { get; set; } = true;

        [SectionKey("status.paper_output_errors", true)]
        public bool StatusPaperOutputErrors { get; set; } = true;

        [SectionKey("status.installation_erros", true)]
        public bool StatusInstallationErrors { get; set; } = true;

        [SectionKey("status.hardware_errors", true)]
        public bool StatusHardwareErrors { get; set; } = true;

        [SectionKey("status.misc_errors", true)]
        public bool StatusMiscErrors { get; set; } = true;
    }
}
