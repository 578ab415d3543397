/*
 * Contract for a printer device: its basic information, plus a blocking and a task-based check of
 * whether it is online.
 */
#region

using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

#endregion

namespace BelriRo.Utils.CommonLib.Printer
{
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    public interface IPrinterDevice
    {
        PrinterDeviceBasicInformation BasicInformation { get; }
        bool IsOnline();
        Task<bool> IsOnlineAsync();
    }
}
