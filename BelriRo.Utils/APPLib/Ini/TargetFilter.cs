/*
 * Ways to select target devices, each tagged with a snake_case key text: two broad device sets, or
 * a match on serial number, model name, IP address or MAC address.
 */
namespace BelriRo.Utils.APPLib.Ini
{
    public enum TargetFilter
    {
        [EnumKeyValInfo("brother_all")]
        BrotherAll,

        [EnumKeyValInfo("brother_competitor_all")] 
        BrotherCompetitorAll,

        [EnumKeyValInfo("serial_number")] 
        SerialNumber,

        [EnumKeyValInfo("model_name")]
        ModelName,

        [EnumKeyValInfo("ip_address")]
        IpAddress,

        [EnumKeyValInfo("mac_address")]
        MacAddress
    }
}
