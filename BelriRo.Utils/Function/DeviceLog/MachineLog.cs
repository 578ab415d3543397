/*
 * Outcomes of a machine log run: the scenario's result by cause, and a separate result for writing
 * the file.
 */
namespace BelriRo.Utils.Function.DeviceLog
{
    public enum MachineLogScenarioStatus
    {
        Success,

        Timeout,

        ConnectionError,

        DisConnect,

        InternalErrorMibStatus,


        InternalErrorUnknonw
    }

    public enum MachineLogOtherError
    {
        Success,

        FileWriteError
    }
}
