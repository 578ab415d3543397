/*
 * Contract for listing printers as device objects, either all of them or the set
 * EnumBrotherPrinterDevices selects, or as basic information records alone.
 */
#region

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

#endregion

namespace BelriRo.Utils.CommonLib.Printer
{
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    public interface IPrinterEnumerator
    {
        IEnumerable<PrinterDevice> EnumBrotherPrinterDevices();
        IEnumerable<PrinterDevice> EnumPrinterDevices();
        IEnumerable<PrinterDeviceBasicInformation> EnumPrinterBasicInformations();
    }
}
