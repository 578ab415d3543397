/*
 * Holds the outcome of a device status scenario: either a bare status with a null response, or
 * Success together with the string-to-string response map it was given.
 */
using System.Collections.Generic;

namespace BelriRo.Utils.Function.DeviceStatus
{
    public class DeviceStatusScenarioResult
    {
        public DeviceStatusScenarioStatus Status;
        public Dictionary<string, string> Response;

        public DeviceStatusScenarioResult(DeviceStatusScenarioStatus status)
        {
            this.Status = status;
            this.Response = null;
        }

        public DeviceStatusScenarioResult(Dictionary<string, string> mibVal)
        {
            this.Status = DeviceStatusScenarioStatus.Success;
            this.Response = mibVal;
        }
    }
}
