/*
 * Languages for the user interface, with the same fifteen members, key texts and declaration order
 * as DeviceStatusEmailLanguage, so both enums share the numeric values 0 to 14.
 */
namespace BelriRo.Utils.APPLib.Ini
{
    public enum UiLanguage
    {
        [EnumKeyValInfo("Danish")]
        Danish,

        [EnumKeyValInfo("Dutch")]
        Dutch,

        [EnumKeyValInfo("English")]
        English,

        [EnumKeyValInfo("Finnish")]
        Finnish,

        [EnumKeyValInfo("French")]
        French,

        /// <summary>
        /// The key text is the word Germany, matching the member name rather than the language
        /// name.
        /// </summary>
        [EnumKeyValInfo("Germany")]
        Germany,

        [EnumKeyValInfo("Italian")]
        Italian,

        [EnumKeyValInfo("Japanese")]
        Japanese,

        [EnumKeyValInfo("Norwegian")]
        Norwegian,

        [EnumKeyValInfo("Portuguese")]
        Portuguese,

        [EnumKeyValInfo("Brazilian")]
        Brazilian,

        [EnumKeyValInfo("Russian")]
        Russian,

        [EnumKeyValInfo("ChineseSimple")]
        ChineseSimple,

        [EnumKeyValInfo("Spanish")]
        Spanish,

        [EnumKeyValInfo("Swedish")]
        Swedish
    }
}
