/*
 * Column identifiers in declared order, Header 0 through Discovered 10; reordering members shifts
 * every later value.
 */
namespace BelriRo.Gui
{
    /// <summary>
    /// DeviceListView項目判別用
    /// </summary>
    public enum DeviceListIndex
    {
        Header,
        Connection,
        Ipaddress,
        Model,
        Nodename,
        SerailNum,
        MacAddress,
        Location,
        Contact,
        Updated,
        Discovered,
    }
}
