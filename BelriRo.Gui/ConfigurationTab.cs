/*
 * Lists configuration tabs, some with proxy variants; None, value 0, is the default.
 */
namespace BelriRo.Gui
{
    public enum ConfigurationTab
    {
        None,
        Summary,
        SummaryProxy,
        TargetDevices,
        TargetDevicesProxy,
        DeviceLog,
        Notification,
        EmailServer,
        Snmp,
        ProxySetting,
        Other,
    }
}
