/*
 * Outcomes of proxy MIB data collection, ranging from full or partial success to unsupported,
 * connection, no-device and unknown errors.
 */
namespace BelriRo.Utils.Function.Proxy
{
    public enum ProxyMibDataCollectorStatus
    {
        Success,

        PartialSuccess,

        Unsupported,

        ConnectionError,

        NoMonitoredDevice,

        InternalErrorUnknown
    }
}
