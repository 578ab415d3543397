/*
 * Builds descriptions of installed Windows printers and decides whether each one is online.
 * PrinterEnumerator takes each installed printer name and reads its PRINTER_INFO_2 and
 * DRIVER_INFO_6 from the spooler through Win32PrinterInfoGetter. PortGetter turns the port name
 * into an IPort by trying WSD, Standard TCP/IP and USB resolution in that order, falling back to a
 * generic port. WSD resolution links a port's container ID in the registry to a WSD provider entry
 * and pulls an IPv4 address out of that entry's location text. PrinterDevice chooses the status
 * source by port type: WMI for USB ports and the spooler status bits for network ports.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using BelriRo.Utils.CommonLib.Utility.NativeMethods;
using static BelriRo.Utils.CommonLib.Printer.Win32PrinterInfoGetter;

namespace BelriRo.Utils.CommonLib.Printer;

/// <summary>
/// Base for the port kinds; Destination is where the port points and equals the port name unless a
/// subclass supplies a separate target.
/// </summary>
public abstract class CommomPort : IPort
{
    /// <summary>
    /// Used by ports with no separate target, so Destination falls back to the port name itself.
    /// </summary>
    protected CommomPort(string portName, PortType portType)
    {
        this.Name = portName;
        this.Type = portType;
        this.Destination = portName;
    }

    protected CommomPort(string portName, string destination, PortType portType)
    {
        this.Name = portName;
        this.Type = portType;
        this.Destination = destination;
    }

    public virtual string Destination { get; }

    public string Name { get; }

    public PortType Type { get; }

    public override string ToString() => this.Name;
}

/// <summary>
/// Fallback port that PortGetter returns when no other resolver recognises the name.
/// </summary>
public class ETCPort : CommomPort
{
    public ETCPort(string portName)
        : base(portName, PortType.Etc)
    {
    }
}

/// <summary>
/// Port backed by a network address; both a registry host name or IP and a WSD-derived IPv4 address
/// end up here, told apart by NetworkPortDestinationType.
/// </summary>
public class NetworkPort : CommomPort
{
    public NetworkPort(string portName, string destination, NetworkPortDestinationType type)
        : base(portName, destination, PortType.Net)
    {
        this.NetworkPortDestinationType = type;
    }

    public NetworkPortDestinationType NetworkPortDestinationType { get; }
}

public class PortGetter
{
    /// <summary>
    /// Resolvers run in order and the first non-null result wins, so a name known as WSD is never
    /// treated as TCP/IP or USB; the final ETCPort means the result is never null.
    /// </summary>
    public static IPort Get(string portName) =>
            WsdPortGetter.Get(portName)
            ?? NetworkPortGetter.Get(portName)
            ?? UsbPortGetter.Get(portName)
            ?? new ETCPort(portName);
}

public class NetworkPortGetter
{
    /// <summary>
    /// The Standard TCP/IP port monitor keeps one subkey per port, named after the port, under this
    /// key.
    /// </summary>
    private const string RegistryBaseKey = 
        @"HKEY_LOCAL_MACHINE\System\CurrentControlSet\control\Print\Monitors\Standard TCP/IP Port\Ports\";

    private const string RegistryValueNameIPaddress = "IPAddress";
    private const string RegistryValueNameHostName = "HostName";

    /// <summary>
    /// HostName is tried first and IPAddress only when HostName is missing or empty; either way the
    /// port is typed NodeName.
    /// </summary>
    public static IPort Get(string portName) => 
        GetFromRegistry(portName, RegistryValueNameHostName) ?? GetFromRegistry(
            portName,
            RegistryValueNameIPaddress);

    /// <summary>
    /// Reads one string value from the port's subkey; a missing key, a missing, empty or non-string
    /// value, or any exception gives null, so the next resolver can try.
    /// </summary>
    private static IPort GetFromRegistry(string portName, string entryName)
    {
        try
        {
            if (portName == null)
            {
                return null;
            }

            string name;
            return !string.IsNullOrEmpty(
                       name = Microsoft.Win32.Registry.GetValue(RegistryBaseKey + portName, entryName, null) as string)
                ? new NetworkPort(
                    portName,
                    name,
                    NetworkPortDestinationType.NodeName)
                : null;
        }
        catch
        {
            return null;
        }
    }
}

public class WsdPortGetter
{
    /// <summary>
    /// Per-port key whose ContainerID value is used to match the port with a WSD provider device
    /// entry.
    /// </summary>
    private const string RegistryBaseKey = @"HKEY_LOCAL_MACHINE\System\ControlSet001\Enum\SWD\PRINTENUM\";
    private const string RegistryValueNameContainerId = "ContainerID";

    /// <summary>
    /// Any failure, such as a missing container ID, no matching provider entry or a null
    /// enumeration result, ends in null rather than an exception.
    /// </summary>
    public static IPort Get(string portName)
    {
        try
        {
            var containerId = GetContainerId(portName);
            if (containerId == null)
            {
                return null;
            }

            // Several provider entries can share a container ID; only the one whose Service is
            // WSDPrintDevice is used for the address.
            var wsdPortResigtryInformation = WsdPortResigtryInformationEnumrator
                .Enum().Where(info => info.ContainerId == containerId)
                .FirstOrDefault(info => info.Service == "WSDPrintDevice");
            return wsdPortResigtryInformation?.IpAddressString != null
                ? new NetworkPort(
                    portName,
                    wsdPortResigtryInformation.IpAddressString,
                    NetworkPortDestinationType.IpAddress)
                : null;
        }
        catch
        {
            return null;
        }
    }

    private static string GetContainerId(string portName) =>
        Microsoft.Win32.Registry.GetValue(RegistryBaseKey + portName, RegistryValueNameContainerId, null) as string;
}

public class UsbPortGetter
{
    /// <summary>
    /// Accepts only six-character names that contain USB followed by three digits: USB001 passes,
    /// USB0012 fails the length check and USB01 fails the pattern.
    /// </summary>
    public static IPort Get(string portName)
    {
        if (portName == null)
        {
            return null;
        }

        return !Regex.IsMatch(portName, "USB\\d{3}") || portName.Length != 6 ? null : new USBPort(portName);
    }
}

/// <summary>
/// Holds the basic information and answers online status on demand; nothing is cached, so each call
/// queries the system again.
/// </summary>
public class PrinterDevice : IPrinterDevice
{
    public PrinterDevice(PrinterDeviceBasicInformation printerDeviceBasicInformation)
    {
        this.BasicInformation = printerDeviceBasicInformation;
    }

    public PrinterDeviceBasicInformation BasicInformation { get; }

    /// <summary>
    /// The port type picks the status source; ports of any other type, such as the generic
    /// fallback, count as offline.
    /// </summary>
    public bool IsOnline()
    {
        var printerName = this.BasicInformation.PrinterName;
        if (this.BasicInformation.Port.Type == PortType.Usb)
        {
            return new PrinterStatusGetterFromWMI().IsOnline(printerName);
        }

        return this.BasicInformation.Port.Type == PortType.Net
               && new PrinterStatusGetterFromPrinterInfo().IsOnline(printerName);
    }

    /// <summary>
    /// Runs the blocking WMI or spooler query on the thread pool.
    /// </summary>
    public async Task<bool> IsOnlineAsync() => await Task.Run(() => this.IsOnline());
}

public class PrinterDeviceBasicInformation
{
    public PrinterDeviceBasicInformation(string printerName, string driverName, IPort port, string vendor)
    {
        this.PrinterName = printerName;
        this.DriverName = driverName;
        this.Port = port;
        this.Vendor = vendor;
    }

    public string PrinterName { get; }

    public string DriverName { get; }

    public IPort Port { get; }

    public string Vendor { get; }

    /// <summary>
    /// Case-insensitive match of the driver provider against a fixed vendor name; a null Vendor
    /// gives false.
    /// </summary>
    public bool IsBrother() => this.Vendor?.ToLower() == "brother";
}

public class PrinterEnumerator : IPrinterEnumerator
{
    public IEnumerable<string> EnumInstalledPrinterNames()
    {
        foreach (var printer in PrinterSettings.InstalledPrinters)
        {
            yield return printer.ToString();
        }
    }

    /// <summary>
    /// Deferred query: when it is enumerated, each printer is opened twice, once for PRINTER_INFO_2
    /// and once for the driver, and a Win32Exception from either call stops the enumeration. The
    /// stored name is the one the spooler returns, and Vendor is the driver's Provider field.
    /// </summary>
    public IEnumerable<PrinterDeviceBasicInformation> EnumPrinterBasicInformations()
    {
        return from printer in EnumInstalledPrinterNames()
               select new { printer, info = Win32PrinterInfoGetter.GetPrinterInfo(printer) }
               into a
               select new { a, driver = Win32PrinterInfoGetter.GetDriverInfo(a.printer) } into a
               select new PrinterDeviceBasicInformation(
                   a.a.info.pPrinterName, 
                   a.a.info.pDriverName, 
                   PortGetter.Get(a.a.info.pPortName),
                   a.driver.Provider);
    }

    public IEnumerable<PrinterDevice> EnumPrinterDevices() => 
        this.EnumPrinterBasicInformations().Select(info => new PrinterDevice(info));

    /// <summary>
    /// The filter runs after each device is built, so every installed printer still gets its
    /// spooler and registry lookups.
    /// </summary>
    public IEnumerable<PrinterDevice> EnumBrotherPrinterDevices() =>
        this.EnumPrinterDevices().Where(p => p.BasicInformation.IsBrother());
}

public class PrinterStatusGetterFromPrinterInfo : IPrinterStatusGetter
{
    /// <summary>
    /// Online means the spooler status lacks the Offline bit; a failure to open the printer
    /// propagates as an exception.
    /// </summary>
    public bool IsOnline(string printerName)
    {
        var printerInfo = Win32PrinterInfoGetter.GetPrinterInfo(printerName);
        var source = ConvertToPrinterInfoStatusList(printerInfo.Status);
        return !source.Contains(Win32PrinterInfoGetter.PrinterInfoStatus.Offline);
    }

    /// <summary>
    /// Splits the status bit mask into flags, and zero maps to Ready alone. Ready is excluded
    /// otherwise, because its value 0 would pass the mask test for every status. Example: status
    /// 0x81 yields Paused (0x1) and Offline (0x80).
    /// </summary>
    public IEnumerable<PrinterInfoStatus> ConvertToPrinterInfoStatusList(uint status)
    {
        if (status == 0)
        {
            return new[] { PrinterInfoStatus.Ready };
        }

        return from e in this.EnumratePrinterInfoStatus()
               where e != PrinterInfoStatus.Ready
               where ((uint)e & status) == (uint)e
               select e;
    }

    /// <summary>
    /// Enum.GetValues orders the values by number, so flags come out lowest bit first.
    /// </summary>
    private IEnumerable<PrinterInfoStatus> EnumratePrinterInfoStatus()
    {
        foreach (PrinterInfoStatus val in Enum.GetValues(typeof(PrinterInfoStatus)))
        {
            yield return val;
        }
    }
}

public class PrinterStatusGetterFromWMI : IPrinterStatusGetter
{
    /// <summary>
    /// LIKE with a leading % matches any printer whose name ends with the given name, and only the
    /// first returned object is inspected; no match returns false.
    /// </summary>
    public bool IsOnline(string printerName)
    {
        using (var managementObjectSearcher = new ManagementObjectSearcher(
                   "SELECT * from Win32_Printer WHERE Name LIKE '%" + EscapeWqlString(printerName) + "'"))
        {
            using (var objectCollection = managementObjectSearcher.Get())
            {
                foreach (ManagementBaseObject managementBaseObject in objectCollection)
                {
                    // A missing property or a value that is not a bool counts as online.
                    try
                    {
                        var propertyValue = managementBaseObject.GetPropertyValue("WorkOffline");
                        return !(bool)propertyValue;
                    }
                    catch
                    {
                        return true;
                    }
                    finally
                    {
                        managementBaseObject.Dispose();
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Doubles backslashes and escapes single quotes so the name stays inside the WQL string
    /// literal; null becomes an empty string, and the pattern then matches every printer.
    /// </summary>
    private static string EscapeWqlString(string value) =>
        (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
}

public class USBPort : CommomPort
{
    public USBPort(string portName)
        : base(portName, PortType.Usb)
    {
    }
}

/// <summary>
/// Spooler helpers that open a printer by name, copy one info structure out and close the printer
/// again.
/// </summary>
public class Win32PrinterInfoGetter
{
    /// <summary>
    /// Bit values of the spooler status field; Ready is 0 and has no bit of its own.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "UnusedMember.Global")]
    public enum PrinterInfoStatus
    {
        Ready = 0,
        Busy = 0x200,
        DoorOpen = 0x400000,
        Error = 0x2,
        Inifializing = 0x8000,
        IoActive = 0x100,
        ManualFeed = 0x20,
        NotAvailable = 0x1000,
        NoToner = 0x40000,
        Offline = 0x80,
        OutputBinFull = 0x800,
        OutOfMemory = 0x200000,
        PagePunt = 0x80000,
        PaperJam = 0x8,
        PaperOut = 0x10,
        PaperProblem = 0x40,
        Paused = 0x1,
        PendingDeletion = 0x4,
        PowerSave = 0x1000000,
        Printing = 0x400,
        Processing = 0x4000,
        ServerOffline = 0x2000000,
        ServerUnknown = 0x800000,
        TonerLow = 0x20000,
        UserIntervention = 0x100000,
        StatusWaiting = 0x2000,
        WarmingUp = 0x10000
    }

    /// <summary>
    /// Field order and types mirror the native PRINTER_INFO_2 layout; the private pointer fields
    /// are kept only so that later fields land at the right offsets.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct PRINTER_INFO_2
    {
        public string pServerName;

        public string pPrinterName;

        public string pShareName;

        public string pPortName;

        public string pDriverName;

        public string pComment;

        public string pLocation;

        private readonly IntPtr pDevMode;

        public string pSepFile;

        public string pPrintProcessor;

        public string pDatatype;

        public string pParameters;

        private readonly IntPtr pSecurityDescriptor;

        public uint Attributes;

        public uint Priority;

        public uint DefaultPriority;

        public uint StartTime;

        public uint UntilTime;

        public uint Status;

        public uint cJobs;

        public uint AveragePPM;
    }

    /// <summary>
    /// Mirrors the native DRIVER_INFO_6 layout; the FILETIME and ulong fields must stay in place
    /// for Provider, the last field, to be read correctly.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct DRIVER_INFO_6
    {
        public uint Version;

        public string Name;

        public string Environment;

        public string DriverPath;

        public string DataFile;

        public string ConfigFile;

        public string HelpFile;

        public string DependentFiles;

        public string MonitorName;

        public string DefaultDataType;

        public string szzPreviousNames;

        public FILETIME DriverDate;

        public ulong lDriverVersion;

        public string MfgName;

        public string OEMUrl;

        public string HardwareID;

        public string Provider;
    }

    /// <summary>
    /// Two-call pattern: the first GetPrinterW call, with no buffer, only reports the size needed,
    /// and a buffer of that size is then filled at level 2.
    /// </summary>
    public static PRINTER_INFO_2 GetPrinterInfo(string printerName)
    {
        if (!WinspoolCaller.OpenPrinterW(printerName, out var hPrinter, IntPtr.Zero))
        {
            throw new Win32Exception(Marshal.GetLastWin32Error());
        }

        IntPtr intPtr = IntPtr.Zero;
        try
        {
            // The return value is ignored because this call is expected to fail with only the size
            // set; a size of zero means the printer could not be queried.
            WinspoolCaller.GetPrinterW(hPrinter, 2, IntPtr.Zero, 0, out var needed);
            if (needed <= 0)
            {
                throw new System.Exception("失敗しました。");
            }

            intPtr = Marshal.AllocHGlobal(needed);
            if (!WinspoolCaller.GetPrinterW(hPrinter, 2, intPtr, needed, out _))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }

            // The structure's strings point inside the unmanaged buffer, so they are copied into
            // managed strings here, before the finally block frees that buffer.
            return (PRINTER_INFO_2)Marshal.PtrToStructure(intPtr, typeof(PRINTER_INFO_2));
        }
        finally
        {
            // After a successful open, the handle is closed and the buffer freed on every path;
            // FreeHGlobal does nothing when no buffer was allocated.
            WinspoolCaller.ClosePrinter(hPrinter);
            Marshal.FreeHGlobal(intPtr);
        }
    }

    /// <summary>
    /// Same two-call pattern as GetPrinterInfo, at level 6; an empty environment string is passed,
    /// and this API reports failure as 0.
    /// </summary>
    public static DRIVER_INFO_6 GetDriverInfo(string printerName)
    {
        if (!WinspoolCaller.OpenPrinterW(printerName, out var hPrinter, IntPtr.Zero))
        {
            throw new Win32Exception(Marshal.GetLastWin32Error());
        }

        IntPtr intPtr = IntPtr.Zero;
        try
        {
            WinspoolCaller.GetPrinterDriverW(hPrinter, string.Empty, 6u, IntPtr.Zero, 0, out var needed);
            if (needed <= 0)
            {
                throw new System.Exception("失敗しました。");
            }

            intPtr = Marshal.AllocHGlobal(needed);
            if (WinspoolCaller.GetPrinterDriverW(hPrinter, string.Empty, 6u, intPtr, needed, out _) == 0)
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }

            return (DRIVER_INFO_6)Marshal.PtrToStructure(intPtr, typeof(DRIVER_INFO_6));
        }
        finally
        {
            WinspoolCaller.ClosePrinter(hPrinter);
            Marshal.FreeHGlobal(intPtr);
        }
    }
}

/// <summary>
/// One device entry under the WSD provider registry key; any of its values may be null when absent.
/// </summary>
public class WsdPortResigtryInformation
{
    public string FriendlyName { get; }

    public string LocationInformation { get; }

    public string Service { get; }

    public string ContainerId { get; }

    public string IpAddressString => WsdLocationInformationToIpAddressString.ToIpAddressString(this.LocationInformation);

    public WsdPortResigtryInformation(
        string friendlyName,
        string locationInformation,
        string service,
        string containerId)
    {
        this.FriendlyName = friendlyName;
        this.LocationInformation = locationInformation;
        this.Service = service;
        this.ContainerId = containerId;
    }
}

public class WsdPortResigtryInformationEnumrator
{
    /// <summary>
    /// Relative to HKEY_LOCAL_MACHINE; Get builds the same location as a full registry path.
    /// </summary>
    private const string RegistryBaseKey = 
        @"System\CurrentControlSet\Enum\SWD\DAFWSDProvider\";

    /// <summary>
    /// Returns null when the key does not exist or reading fails. Otherwise it returns a list,
    /// built before the key is disposed, of the entries that have a ContainerID.
    /// </summary>
    public static IEnumerable<WsdPortResigtryInformation> Enum()
    {
        try
        {
            using (Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                       RegistryBaseKey, false))
            {
                var result = registryKey?.GetSubKeyNames()
                    .Select(new Func<string, WsdPortResigtryInformation>(Get))
                    .Where(info => info != null)
                    .Where(info => info.ContainerId != null)
                    .ToList();
                return result;
            }
        }
        catch (System.Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Reads four values from one subkey by absolute path; a non-string value makes a cast throw,
    /// and the entry becomes null.
    /// </summary>
    public static WsdPortResigtryInformation Get(string subKeyName)
    {
        try
        {
            var keyName = @"HKEY_LOCAL_MACHINE\System\CurrentControlSet\Enum\SWD\DAFWSDProvider\" + subKeyName;
            return new WsdPortResigtryInformation(
                (string)Microsoft.Win32.Registry.GetValue(keyName, "FriendlyName", null),
                (string)Microsoft.Win32.Registry.GetValue(keyName, "LocationInformation", null),
                (string)Microsoft.Win32.Registry.GetValue(keyName, "Service", null),
                (string)Microsoft.Win32.Registry.GetValue(keyName, "ContainerID", null));
        }
        catch (System.Exception)
        {
            return null;
        }
    }
}

public class WsdLocationInformationToIpAddressString
{
    /// <summary>
    /// Returns the first dotted group of four 1-3 digit numbers in the text, without checking each
    /// part's range, or an empty string when there is none; a null input throws inside Match and is
    /// also turned into an empty string.
    /// </summary>
    public static string ToIpAddressString(string locationInformation)
    {
        try
        {
            return Regex.Match(locationInformation, "\\d{1,3}\\.\\d{1,3}\\.\\d{1,3}\\.\\d{1,3}").Value;
        }
        catch (System.Exception)
        {
            return string.Empty;
        }
    }
}
