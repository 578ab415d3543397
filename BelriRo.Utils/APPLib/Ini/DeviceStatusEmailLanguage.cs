/*
 * Languages offered for device status emails, each tagged with a key text equal to its member
 * name. Values follow declaration order from 0 (Danish) to 14 (Swedish), so inserting a member in
 * the middle renumbers every later one.
 */
namespace BelriRo.Utils.APPLib.Ini
{
    public enum DeviceStatusEmailLanguage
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
        Swedish,
    }
}
