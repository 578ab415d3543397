/*
 * Contract that reports whether a printer, looked up by name, is online.
 */
namespace BelriRo.Utils.CommonLib.Printer
{
    public interface IPrinterStatusGetter
    {
        bool IsOnline(string printerName);
    }
}
