/*
 * Key names for one device status e-mail profile. It has a profile name, recipient, language,
 * format and two subject keys, followed by one status.* switch for each device condition the
 * profile may cover. The constants are plain strings, so a profile key's text in the file must
 * match these literals character for character.
 */
namespace BelriRo.Utils.APPLib.Ini.ConfigConstans
{
    public class ConfigConstantsDeviceStatusEmailProfile
    {
        public const string Name = "name";
        public const string To = "to";
        public const string Lang = "lang";
        public const string Format = "format";
        public const string EmailSubject = "email.subject";
        /// <summary>
        /// Adds a .resolved suffix to the EmailSubject key, so email.subject and
        /// email.subject.resolved are two distinct keys.
        /// </summary>
        public const string EmailSubjectResolved = "email.subject.resolved";
        /// <summary>
        /// The constant names and their key strings can differ in wording. Renaming a constant
        /// leaves the key text unchanged, while editing the string changes the key name the code
        /// works with.
        /// </summary>
        public const string StatusTonerInkLow = "status.tonerink_low";
        public const string StatusReplaceTonerInk = "status.replace_tonerink";
        public const string StatusReplaceDrum = "status.replace_drum";
        public const string StatusConsumableWarningsUserRepairable = "status.consumable_warnings_user_repairable";
        public const string StatusConsumableErrorsUserRepairable = "status.consumable_errors_user_repairable";
        /// <summary>
        /// Consumable warnings and errors each come in two keys, one ending in user_repairable and
        /// one in requires_service_enginner.
        /// </summary>
        public const string StatusConsumableWarningsRequiresServiceEnginner = "status.consumable_warnings_requires_service_enginner";
        public const string StatusConsumableErrorsRequiresServiceEnginner = "status.consumable_errors_requires_service_enginner";
        public const string StatusCoverOpen = "status.cover_open";
        public const string StatusPaperJam = "status.paper_jam";
        public const string StatusMemoryErrors = "status.memory_errors";
        public const string StatusPaperInputErrors = "status.paper_input_errors";
        public const string StatusPaperOutputErrors = "status.paper_output_errors";
        public const string StatusInstallationErrors = "status.installation_erros";
        public const string StatusHardwareErrors = "status.hardware_errors";
        public const string StatusMiscErrors = "status.misc_errors";
        public const string StatusStopDrum = "status.stop_drum";
        public const string StatusBeltNearend = "status.belt_nearend";
        public const string StatusReplaceBelt = "status.replace_belt";
        public const string StatusWasteboxNearend = "status.wastebox_nearend";
        public const string StatusReplaceWastebox = "status.replace_wastebox";
        public const string StatusReplaceFuser = "status.replace_fuser";
        public const string StatusReplaceLaser = "status.replace_laser";
        public const string StatusReplacePfkit = "status.replace_pfkit";
        public const string StatusDeveloperNearend = "status.developer_nearend";
    }
}
