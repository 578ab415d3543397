namespace BelriRo.Gui.ConfigurationPanels
{
    /// <summary>
    /// Device list of the proxy target-devices page: the same inline Location/Contact editing as
    /// ListViewDevice, with the proxy page's column numbers (4 and 5) in EditHeader.
    /// </summary>
    public class ListViewDevice_Proxy : ListViewDevice
    {
    }
}
