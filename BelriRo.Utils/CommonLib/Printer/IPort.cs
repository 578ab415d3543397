/*
 * Describes a printer port by name, connection kind (USB, network or other) and destination;
 * network destinations come as an IP address or a node name.
 */
namespace BelriRo.Utils.CommonLib.Printer
{
    public interface IPort
    {
        string Name { get; }
        PortType Type { get; }
        string Destination { get; }
    }

    public enum PortType
    {
        Usb,
        Net,
        Etc
    }

    public enum NetworkPortDestinationType
    {
        IpAddress,
        NodeName
    }
}
