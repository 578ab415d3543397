using System.Collections.Generic;

namespace BelriRo.Utils.Function.DeviceLog
{
    /// <summary>
    /// Outcome of a device log collection step: either a failure status with no response, or
    /// Success with the values read.
    /// </summary>
    public class MachineLogScenarioResult
    {
       public MachineLogScenarioStatus Status;
       public Dictionary<string, string> Response;

       /// <summary>
       /// When Got Task Status if task with Failed Status
       /// </summary>
       /// <param name="status">Failed status of the function</param>
       public MachineLogScenarioResult(MachineLogScenarioStatus status)
       {
           Status = status;
           // Response stays null for failures, so callers must check Status before reading it.
           Response = null;
       }

       
       /// <summary>
       /// When Got Task Status if task with success Status
       /// </summary>
       /// <param name="mibVal">Value of the Response get from the device.</param>
       public MachineLogScenarioResult(Dictionary<string, string> mibVal)
       {
           Status = MachineLogScenarioStatus.Success;
           Response = mibVal;
       }
   }
}
