/*
 * Device status email formats; Plain is tagged with the key text Plain Text.
 */
namespace BelriRo.Utils.APPLib.Ini
{
    public enum DeviceStatusEmailFormat
    {
        [EnumKeyValInfo("XML")]
        Xml,

        [EnumKeyValInfo("Plain Text")]
        Plain
    }
}
