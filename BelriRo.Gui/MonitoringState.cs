/*
 * Monitoring on or off; MonitoringOff is 0, the default value.
 */
namespace BelriRo.Gui
{
    public enum MonitoringState
    {
        MonitoringOff,
        MonitoringOn,
    }
}
