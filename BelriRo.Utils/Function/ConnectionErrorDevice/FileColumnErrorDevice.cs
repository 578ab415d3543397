/*
 * Columns of a connection error device file, each with a Description holding its header text;
 * declaration order gives values from 0 (IpAddress) to 8 (Discovered).
 */
#region

using System.ComponentModel;

#endregion

namespace BelriRo.Utils.Function.ConnectionErrorDevice
{
    public enum FileColumnErrorDevice
    {
        /// <summary>
        /// A single column covers both IP address and USB connections, as its header text shows.
        /// </summary>
        [Description("IP address/USB")]
        IpAddress,

        [Description("Model Name")]
        ModelName,

        [Description("Node Name")]
        NodeName,

        [Description("Serial No.")]
        SerialNumber,

        [Description("MAC Address")]
        MacAddress,

        [Description("Location")]
        Loaction,

        [Description("Contact")]
        Contact,

        [Description("Updated")]
        Updated,

        [Description("Discovered")]
        Discovered
    }
}
