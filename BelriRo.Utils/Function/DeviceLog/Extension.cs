/*
 * Device log file extensions, with explicit values Csv 0 and Xml 1.
 */
namespace BelriRo.Utils.Function.DeviceLog
{
    internal enum Extension
    {
        Csv = 0,
        Xml = 1
    }
}
