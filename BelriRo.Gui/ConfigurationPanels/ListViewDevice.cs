using System.Windows.Forms;

namespace BelriRo.Gui.ConfigurationPanels
{
    /// <summary>
    /// Device list of the target-devices page. It remembers which row and column the inline
    /// Location/Contact editor is over, so the editor's text goes back to that cell when it is
    /// committed.
    /// </summary>
    public class ListViewDevice : ListView
    {
        /// <summary>
        /// The row being edited; null when a double-click hit no row.
        /// </summary>
        public ListViewItem EditItem { get; set; }

        /// <summary>
        /// Index of the sub-item (column) being edited: DeviceListIndex.Location or Contact.
        /// </summary>
        public int EditHeader { get; set; }

        public ListViewDevice()
        {
            // The list is rebuilt on every refresh; double buffering keeps it from flickering.
            DoubleBuffered = true;
        }
    }
}
