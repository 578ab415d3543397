/*
 * Device log output formats, each tagged with its key text, CSV or XML.
 */
namespace BelriRo.Utils.APPLib.Ini
{
    public enum DeviceLogFormat
    {
        [EnumKeyValInfo("CSV")]
        Csv,

        [EnumKeyValInfo("XML")]
        Xml
    }
}
