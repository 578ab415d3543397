/*
 * Device status options and results: the scenario outcome, whether to query network devices, USB
 * devices or both, and a separate result for a missing profile setting.
 */
namespace BelriRo.Utils.Function.DeviceStatus
{
    public enum DeviceStatusScenarioStatus
    {
        Success,

        ConnectionError,

        Timeout,

        InternalErrorMibStatus,
        InternalErrorUnknonw
    }

    public enum GetDeviceStatusTarget
    {
        Network,

        Usb,

        Both
    }

    public enum DeviceStatusOtherResult
    {
        Success,

        NoPrifileSetting
    }
}
