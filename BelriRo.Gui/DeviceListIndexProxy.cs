/*
 * Column identifiers lacking Ipaddress, Nodename and MacAddress, so values differ from
 * DeviceListIndex.
 */
using System.Diagnostics.CodeAnalysis;

namespace BelriRo.Gui
{
    /// <summary>
    /// DeviceListView項目判別用
    /// </summary>
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    public enum DeviceListIndexProxy
    {
        Header,
        Connection, 
        /// <summary>
        /// Model is 2 here, but 3 in DeviceListIndex.
        /// </summary>
        Model, 
        SerialNum, 
        Location,
        Contact,
        Updated,
        Discovered,
    }
}
