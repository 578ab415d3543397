/*
 * Two enumerations: three severity levels ordered Inform, Warning, Error (values 0 to 2), and
 * fourteen categories naming areas of the application for log entries.
 */
namespace BelriRo.Utils.APPLib.ApplicationLog
{
    public enum LogLevel
    {
        Inform,
        Warning,
        Error
    }

    public enum LogCategory
    {
        BasicInfo,

        Discover,

        Installation,

        Run,

        Config,

        Test,

        DeviceStatus,

        DeviceLog,

        AddDevice,

        Service,

        Refresh,

        ConnectionErrorDevice,

        ProxyDataCollector,

        Proxy
    }
}
