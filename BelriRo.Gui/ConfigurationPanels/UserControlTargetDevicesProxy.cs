/*
 * Shows the proxy's known devices in a details list view, one row per device, built from
 * Form_Configuration.MachineList plus location and contact values read from
 * DeviceProxyMibDataManager, with each row's Tag holding the device key. The user can switch
 * monitoring on or off, delete rows, edit the location and contact columns in place through an
 * overlay text box, and filter rows with a text search. The search runs on a BackgroundWorker that
 * removes non-matching rows through Invoke. Monitoring changes and location or contact edits are
 * saved through Controller and announced to the service with ChangeProxyDeviceSettings.
 * UpdateListItem rebuilds the rows, and the monitoring buttons are re-evaluated after each rebuild
 * and, through a short timer, after selection changes.
 */
using BelriRo.Utils;
using BelriRo.Utils.APPLib.ApplicationLog;
using BelriRo.Utils.APPLib.Ini;
using BelriRo.Utils.APPLib.Message;
using BelriRo.Utils.CommonLib.Mib;
using BelriRo.Utils.Controller;
using BelriRo.Utils.Data.DeviceProxyMibData;
using BelriRo.Gui.Forms;
using BelriRo.Gui.Strings;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BelriRo.Gui.ConfigurationPanels
{
    public class UserControlTargetDevicesProxy : UserControl
    {
        /// <summary>
        /// Used with Control.Invoke so the background search can read the list view's items on the
        /// UI thread.
        /// </summary>
        private delegate List<ListViewItem> ListViewGetItemListDelegate();
        /// <summary>
        /// Used with Control.Invoke so the background search can remove one row by index on the UI
        /// thread.
        /// </summary>
        private delegate void ListViewRemoveItemDelegate(int index);

        /// <summary>
        /// RefreshAll rebuilds from every device in MachineList; the other two rebuild only the
        /// devices currently shown, and only RefreshListed restores the scroll position afterwards.
        /// </summary>
        public enum RefreshType
        {
            RefreshAll,
            RefreshListed,
            RefreshListedFiltering
        }

        /// <summary>
        /// State of the search button, which acts as start, cancel and clear depending on this
        /// value.
        /// </summary>
        private enum TextSearchStatus
        {
            BeforeSearch,
            Searching,
            Canceled,
            SearchCompleted,
            SearchContinue,
        }

        private const string DateFormatString = "HH:mm MMM. dd, yyyy";
        private readonly Color _backColorOffline = Color.FromArgb(205, 201, 201);
        private readonly Color _foreColorOffline = Color.FromArgb(139, 137, 137);

        private readonly Color _backColorNotDiscovered = Color.FromArgb(205, 201, 201);
        private readonly Color _foreColorNotDiscovered = Color.FromArgb(139, 137, 137);

        private readonly Color _backColorNoColor = Color.FromArgb(255, 255, 255);
        private readonly Color _backColorErrorStatus = Color.FromArgb(255, 132, 120);
        private readonly Color _backColorWarningStatus = Color.FromArgb(255, 215, 107);
        private readonly Color _backColorReadyStatus = Color.FromArgb(158, 240, 150);

        /// <summary>
        /// When true, F5 refresh and Delete in the list view are ignored; the shown code only reads
        /// it.
        /// </summary>
        private bool bRefresh = false;
        /// <summary>
        /// Sort direction passed to ListViewItemCompare, flipped on every header click whatever the
        /// column.
        /// </summary>
        private bool _columnSort = false;
        private TextSearchStatus _searching = TextSearchStatus.BeforeSearch;

        public UserControlTargetDevicesProxy()
        {
            // In BelriRo (normal) mode InitializeComponent is skipped, so every control field stays null and
            // no handler here may run.
            if (CommonUtil.GetMode() == CommonUtil.Mode.BelriRo)
            {
                return;
            }
            InitializeComponent();
            if (!IsInDesignMode) // デザイナー対応
            {
                this.backgroundWorker1.WorkerSupportsCancellation = true;
            }
        }

        /// <summary>
        /// DesignMode is not yet set while a constructor runs, so the LicenseManager usage mode is
        /// checked as well.
        /// </summary>
        protected bool IsInDesignMode => this.DesignMode || (LicenseManager.UsageMode == LicenseUsageMode.Designtime);

        // -------------------------------------------- PRIVATE :DELEGATED METHOD -----------------------------------------
        private void ListViewRemoveItem(int index)
        {
            this.listView_Device.Items.RemoveAt(index);
        }

        /// <summary>
        /// Copies the items into a plain list so the worker thread can iterate a snapshot instead
        /// of the live collection.
        /// </summary>
        private List<ListViewItem> ListViewGetItemList()
        {
            var list = new List<ListViewItem>();
            foreach (ListViewItem item in this.listView_Device.Items)
            {
                list.Add(item);
            }
            return list;
        }

        // -------------------------------------------- PRIVATE :Event Handler -----------------------------------------
        private void button_Search_Click(object sender, EventArgs e)
        {
            var text = this.textBox_Search.Text;
            // Before a search the button image is index 0 and the text box is editable; while
            // searching and after completion the image is index 1, so the same button cancels or
            // clears.
            switch (_searching)
            {
                case TextSearchStatus.BeforeSearch: // texBox does not have text yet.
                    {
                        // An empty search rebuilds only the rows already shown, so rows removed by
                        // an earlier filter stay removed.
                        if (text.Equals(string.Empty))
                        {
                            UpdateListItem(RefreshType.RefreshListedFiltering);
                            return;
                        }
                        _searching = TextSearchStatus.Searching;
                        this.textBox_Search.Enabled = false;
                        this.button_Search.Image = this.imageList_SearchStatus.Images[1];
                        // Now search text and remove all item not containing the text.
                        this.backgroundWorker1.RunWorkerAsync(text);
                        break;
                    }
                // Only the state changes here; the worker's completion handler sees Canceled and
                // restores the full list.
                case TextSearchStatus.Searching:
                    {
                        _searching = TextSearchStatus.Canceled;
                        this.backgroundWorker1.CancelAsync();
                        break;
                    }
                // Clearing a completed search restores every device through a full rebuild and
                // returns to the start state.
                case TextSearchStatus.SearchCompleted:
                    {
                        this.textBox_Search.Enabled = true;
                        this.textBox_Search.Clear();
                        UpdateListItem();
                        this.button_Search.Image = this.imageList_SearchStatus.Images[0];
                        _searching = TextSearchStatus.BeforeSearch;
                        break;
                    }
                // Reached from Enter in the text box after a completed search, once the full list
                // has been rebuilt, so the new text is searched across all devices.
                case TextSearchStatus.SearchContinue:
                    {
                        _searching = TextSearchStatus.Searching;
                        this.textBox_Search.Enabled = false;

                        // Now search text and remove all item not containing the text.
                        this.backgroundWorker1.RunWorkerAsync(text);
                        break;
                    }
                // Rebuilds only the shown rows and keeps the scroll position.
                case TextSearchStatus.Canceled:
                    {
                        this.textBox_Search.Enabled = true;
                        this.textBox_Search.Clear();
                        UpdateListItem(RefreshType.RefreshListed);
                        _searching = TextSearchStatus.BeforeSearch;
                        break;
                    }
            } // end switch
        }

        private void MonitoringOn_Button_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            SetMonitoringStatus(true);

            this.Cursor = Cursors.Default;
        }

        private void MonitoringOff_Button_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            SetMonitoringStatus(false);

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Sets MonitorSelected on the MachineData of every selected row, rebuilds the shown rows
        /// so their icons update, then saves all devices and notifies the service.
        /// </summary>
        private void SetMonitoringStatus(bool monitored)
        {
            var selectedIndex = new List<int>();
            foreach (ListViewItem item in this.listView_Device.SelectedItems)
            {
                if (Form_Configuration.MachineList.ContainsKey(item.Tag.ToString()))
                {
                    Form_Configuration.MachineList[item.Tag.ToString()].MonitorSelected = monitored;
                }
                // Indices are recorded because the rebuild clears the items and with them the
                // selection, which is restored by index afterwards.
                selectedIndex.Add(item.Index);
            }
            UpdateListItem(RefreshType.RefreshListed);
            this.listView_Device.Focus();
            selectedIndex.ForEach(index =>
            {
                this.listView_Device.Items[index].Selected = true;
            });
            Controller.UpdateSaveDeviceInfosScenario(Form_Configuration.MachineList.Values.ToList());
            SendMessage2Service.SendMessage(SendMessage2Service.ServiceCustomCommands.ChangeProxyDeviceSettings);
        }

        /// <summary>
        /// Each selection change restarts a 100 ms timer, so the button update in the tick runs
        /// once after a burst of changes rather than for every item, and the wait cursor stays
        /// until then.
        /// </summary>
        private void listView_Device_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            this.timer_SelectedIndexChanged.Stop();
            this.timer_SelectedIndexChanged.Interval = 100;
            this.timer_SelectedIndexChanged.Start();
        }

        private void listView_Device_Enter(object sender, EventArgs e)
        {
            monitoringButtons_toggle();
        }

        private void listView_Device_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            _columnSort = !_columnSort;
            // Assigning a new sorter makes the list view sort its rows immediately.
            this.listView_Device.ListViewItemSorter = new ListViewItemCompare(e.Column, _columnSort);
        }

        /// <summary>
        /// Rebuilds every row from MachineList data, reloading the proxy MIB data first so location
        /// and contact come from there. Each row's sub-items run in column order: status at 1,
        /// model name at 2, serial at 3, location at 4, contact at 5, updated date at 6, discovered
        /// date at 7; index 0 only carries the monitoring icon.
        /// </summary>
        public void UpdateListItem(RefreshType type = RefreshType.RefreshAll)
        {
            int topItemIndex = 0;
            var listDevice = new Dictionary<string, MachineData>();

            if (this.listView_Device.Items.Count > 0)
            {
                // The top row index is read before the items are cleared, since TopItem is lost by
                // the rebuild.
                topItemIndex = this.listView_Device.TopItem.Index;
            }

            // Collects the devices of the rows shown now; rows whose key is no longer in
            // MachineList, for example after Delete, drop out here.
            GetMainListDevice(listDevice);

            var deviceDictionary = ((type == RefreshType.RefreshListed) || (type == RefreshType.RefreshListedFiltering)) ? listDevice : Form_Configuration.MachineList;

            this.listView_Device.BeginUpdate();
            this.listView_Device.Items.Clear();

            var manager = DeviceProxyMibDataManager.Instance;
            manager.Load(true);

            foreach (var dev in deviceDictionary)
            {
                var machine = dev.Value;

                var item = new ListViewItem();
                item.SubItems.Add(GetDeviceStatus(machine, item));
                SetDeviceStatusColor(machine, item);

                item.SubItems.Add(GetDeviceModelName(machine));
                item.SubItems.Add(machine.Serial);

                var locationSetting = manager.Get(dev.Key, MibUtil.ConvertMibId2Oid(MibUtil.MibId.LocationSetting));
                var location = locationSetting?.Ostring ?? string.Empty;
                // The MIB value overwrites the MachineData field, so an empty string replaces any
                // earlier location when the MIB holds none.
                machine.Location = location;
                item.SubItems.Add(location);

                var contactSetting = manager.Get(dev.Key, MibUtil.ConvertMibId2Oid(MibUtil.MibId.ContactSetting));
                var contact = contactSetting?.Ostring ?? string.Empty;
                machine.Contact = contact;
                item.SubItems.Add(contact);

                item.SubItems.Add(GetDeviceUpdatedDate(machine));
                item.SubItems.Add(GetDeviceDiscoveredDate(machine));
                item.Tag = dev.Key;

                this.listView_Device.Items.Add(item);
            }

            this.listView_Device.EndUpdate();

            monitoringButtons_toggle();

            // Treat Top Item position
            if ((type == RefreshType.RefreshListed) && (topItemIndex > 0) && (topItemIndex < this.listView_Device.Items.Count))
            {
                this.listView_Device.TopItem = this.listView_Device.Items[topItemIndex];
            }
        }
        /// <summary>
        /// Fills listDevice with the MachineList entry for each shown row, in row order. It stops
        /// at the first row without a Tag, and adds nothing when MachineList is empty.
        /// </summary>
        private void GetMainListDevice(Dictionary<string, MachineData> listDevice)
        {
            if (Form_Configuration.MachineList.Count == 0) return;
            foreach (ListViewItem item in this.listView_Device.Items)
            {
                if (item.Tag == null) return;
                if (Form_Configuration.MachineList.ContainsKey(item.Tag.ToString()))
                {
                    listDevice.Add(
                        item.Tag.ToString(),
                        Form_Configuration.MachineList
                          .FirstOrDefault(x => x.Key == item.Tag.ToString())
                          .Value);
                }
            }
        }
        /// <summary>
        /// Sets the row icon (1 monitored, 0 not) and returns the status text. Undiscovered and
        /// offline devices both show the connection-error text with grey row colours; connected
        /// devices show the Err2Str status or, when that is empty, the connected text.
        /// </summary>
        private string GetDeviceStatus(MachineData device, ListViewItem item)
        {
            item.ImageIndex = device.MonitorSelected ? 1 : 0;

            string status;
            if (!device.Discovered)
            {
                status = StringTable_Main.DeviceStatus_ConnectionError;
                item.BackColor = _backColorNotDiscovered;
                item.ForeColor = _foreColorNotDiscovered;
            }
            else if (device.Connected)
            {
                var br_device_status
                    = Err2Str.GetStatusString(
                        device.UstatusCode,
                        CommonUtil.Err2StrLang,
                        device.ModelType,
                        device.BrInfoMaintenanceHexString).Item2;

                status = (string.IsNullOrEmpty(br_device_status))
                    ? StringTable_Main.DeviceStatus_Connected
                    : br_device_status;
            }
            else
            {
                status = StringTable_Main.DeviceStatus_ConnectionError;
                item.BackColor = _backColorOffline;
                item.ForeColor = _foreColorOffline;
            }
            return status;
        }
        /// <summary>
        /// Colours only the status cell and only for discovered, connected devices;
        /// UseItemStyleForSubItems must be false or the list view would draw the row colour over
        /// the sub-item colour. Any unlisted DeviceStatusColor falls back to the ready colour.
        /// </summary>
        private void SetDeviceStatusColor(MachineData device, ListViewItem item)
        {
            if (device.Discovered && device.Connected)
            {
                item.UseItemStyleForSubItems = false;
                switch (device.DeviceStatusColor)
                {
                    case DeviceStatusColor.NoColor:
                        item.SubItems[1].BackColor = _backColorNoColor;
                        break;
                    case DeviceStatusColor.ErrorColor:
                        item.SubItems[1].BackColor = _backColorErrorStatus;
                        break;
                    case DeviceStatusColor.WarningColor:
                        item.SubItems[1].BackColor = _backColorWarningStatus;
                        break;
                    case DeviceStatusColor.ReadyColor:
                        item.SubItems[1].BackColor = _backColorReadyStatus;
                        break;
                    default:
                        item.SubItems[1].BackColor = _backColorReadyStatus;
                        break;
                }
            }
        }
        /// <summary>
        /// AddModelName is shown only for an undiscovered device that has one; otherwise ModelName
        /// is shown.
        /// </summary>
        private string GetDeviceModelName(MachineData device)
        {
            return
                (device.Discovered) || string.IsNullOrEmpty(device.AddModelName)
                ? device.ModelName
                : device.AddModelName;
        }
        /// <summary>
        /// A default DateTimeOffset means no discovery date was stored, so the current time is
        /// shown instead; undiscovered devices show "-".
        /// </summary>
        private string GetDeviceDiscoveredDate(MachineData device)
        {
            return
                device.Discovered
                ? device.InitialDiscoveryDate.CompareTo(new DateTimeOffset()) == 0
                    ? device.ChangeDateFormat(DateTime.Now, DateFormatString)
                    : device.ChangeDateFormat(device.InitialDiscoveryDate, DateFormatString)
                : "-";
        }
        /// <summary>
        /// Without a stored update date the initial discovery date is shown; undiscovered devices
        /// show "-".
        /// </summary>
        private string GetDeviceUpdatedDate(MachineData device)
        {
            return
                device.Discovered
                ? device.LastUpdateDate.CompareTo(new DateTimeOffset()) == 0
                    ? device.ChangeDateFormat(device.InitialDiscoveryDate, DateFormatString)
                    : device.ChangeDateFormat(device.LastUpdateDate, DateFormatString)
                : "-";
        }

        /// <summary>
        /// Enables the monitoring buttons from the selection and the first row with the monitored
        /// icon. With anything but one selected row both are disabled; with no monitored row only
        /// On is enabled; otherwise Off is enabled only when the selected row is the monitored one,
        /// and both are disabled for any other row.
        /// </summary>
        private void monitoringButtons_toggle()
        {
            var isSelectedItem = this.listView_Device.SelectedItems;
            // A fresh ListViewItem belongs to no list view, so a null ListView below means no
            // monitored row was found.
            var monitoredItem = new ListViewItem();
            foreach (ListViewItem item in this.listView_Device.Items)
            {
                if (item.ImageIndex == 1)
                {
                    monitoredItem = item;
                    break;
                }
            }
            if (isSelectedItem.Count != 1)
            {
                MonitoringOff_Button.Enabled = false;
                MonitoringOn_Button.Enabled = false;
            }
            else if (monitoredItem.ListView == null)
            {
                MonitoringOff_Button.Enabled = false;
                MonitoringOn_Button.Enabled = true;
            }
            else
            {
                foreach (var item in isSelectedItem)
                {
                    if ((ListViewItem)item == monitoredItem)
                    {
                        MonitoringOff_Button.Enabled = true;
                        MonitoringOn_Button.Enabled = false;
                    }
                    else
                    {
                        MonitoringOff_Button.Enabled = false;
                        MonitoringOn_Button.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread: takes a snapshot of the rows through Invoke, collects the
        /// indices of rows where no sub-item contains the search text, ignoring case through
        /// ToUpper, and removes those rows one by one through Invoke.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            var text = (string)e.Argument;
            var items = (List<ListViewItem>)this.Invoke(new ListViewGetItemListDelegate(ListViewGetItemList));
            var list = new int[0];
            int count = 0;
            int index = 0;
            foreach (ListViewItem item in items)
            {
                var result = true;
                foreach (ListViewItem.ListViewSubItem subcolumn in item.SubItems)
                {
                    if (subcolumn.Text.ToUpper().Contains(text.ToUpper()))
                    {
                        result = false;
                        break;
                    }
                }
                if (result)
                {
                    Array.Resize<int>(ref list, count + 1);
                    list[count++] = index;
                }
                index++;
            }

            if (list.Any())
            {
                // Removing from the highest index first keeps the lower indices valid; with
                // indices 1 and 3, removing 1 first would move the row at 3 to 2.
                for (int i = list.Length - 1; i >= 0; i--) // We must remove items from bottom.
                {
                    this.Invoke(new ListViewRemoveItemDelegate(ListViewRemoveItem), new object[] { list[i] });
                }
            }
        }

        private void backgroundWorker1_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            var index = e.ProgressPercentage;

            this.listView_Device.BeginUpdate();
            this.listView_Device.Items.RemoveAt(index);
            this.listView_Device.EndUpdate();
        }

        /// <summary>
        /// After a cancel the full list is rebuilt and the search resets; otherwise the search is
        /// marked complete and the button keeps image 1, so the next click clears the filter.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (_searching == TextSearchStatus.Canceled)
            {
                this.textBox_Search.Clear();
                UpdateListItem();
                this.textBox_Search.Enabled = true;
                _searching = TextSearchStatus.BeforeSearch;
                this.button_Search.Image = this.imageList_SearchStatus.Images[0];
            }
            else
            {
                this.textBox_Search.Enabled = true;
                _searching = TextSearchStatus.SearchCompleted;
                this.button_Search.Image = this.imageList_SearchStatus.Images[1];
            }
        }

        /// <summary>
        /// Enter after a completed search first restores the full list and switches to
        /// SearchContinue, so the following click searches all devices again instead of clearing.
        /// </summary>
        private void textBox_Search_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                if (_searching == TextSearchStatus.SearchCompleted)
                {
                    _searching = TextSearchStatus.SearchContinue;
                    UpdateListItem();
                }
                button_Search_Click(sender, e);
            }
        }

        private void textBox_Search_TextChanged(object sender, EventArgs e)
        {
            // Emptying the box acts like a button click, which also clears or cancels a search in
            // progress; Clear calls elsewhere raise this event too when the box held text.
            if (this.textBox_Search.Text.Trim().Length == 0)
            {
                button_Search_Click(sender, e);
            }
        }

        /// <summary>
        /// The monitoring buttons are disabled while the search box has focus, and re-evaluated
        /// when the list view is entered again.
        /// </summary>
        private void textBox_Search_Enter(object sender, EventArgs e)
        {
            MonitoringOff_Button.Enabled = false;
            MonitoringOn_Button.Enabled = false;
        }

        private void listView_Device_KeyDown(object sender, KeyEventArgs e)
        {
            // The selected keys are captured before any handling, so Delete removes the rows
            // selected when the key was pressed.
            var selectedItem = this.listView_Device.SelectedItems.Cast<ListViewItem>()
                .Select(x => x.Tag.ToString()).ToList();
            if ((e.KeyCode == Keys.A) && e.Control)
            {
                foreach (ListViewItem item in this.listView_Device.Items.Cast<ListViewItem>().ToList())
                {
                    item.Selected = true;
                }
            }

            if (e.KeyCode == Keys.F5 && !bRefresh)
            {
                toolStripButton_Refresh_Click(sender, e);
            }

            // Delete asks for confirmation and removes the selected devices from MachineList only
            // on Yes; the rebuild of shown rows then drops them from the list.
            if (selectedItem.Count != 0)
            {
                if (e.KeyData == Keys.Delete)
                {
                    if (bRefresh) return;
                    using (var form = new Form_Message_Warning(StringTable_Main.Warning_DeleteDevice, "Contoso BelriRo Tool", false))
                    {
                        if (form.ShowDialog() != DialogResult.Yes)
                        {
                            return;
                        }
                    }
                    selectedItem.ForEach(x =>
                    {
                        Form_Configuration.MachineList.Remove(x);
                    });
                    UpdateListItem(RefreshType.RefreshListed);
                }
            }
        }

        /// <summary>
        /// Double-click with the left button on the location (sub-item 4) or contact (sub-item 5)
        /// column of the single selected row places the overlay text box over that cell with its
        /// text; clicks on other columns do nothing after EditItem is set.
        /// </summary>
        private void listView_Device_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (listView_Device.SelectedItems.Count != 1)
            {
                return;
            }
            var info = this.listView_Device.HitTest(e.X, e.Y);
            // EditItem and EditHeader are held on the list view and read later by
            // GetLocationContactTextWidth and SaveContactLocationData.
            this.listView_Device.EditItem = info.Item;

            if (e.Button == MouseButtons.Left)
            {
                if (info.Item == null) return;
                var locationRect = info.Item.SubItems[4].Bounds;
                var contactRect = info.Item.SubItems[5].Bounds;
                if ((e.X >= locationRect.X) && (e.X <= (locationRect.X + locationRect.Width)))
                {
                    this.listView_Device.EditHeader = 4;
                }
                else if ((e.X >= contactRect.X) && (e.X <= (contactRect.X + contactRect.Width)))
                {
                    this.listView_Device.EditHeader = 5;
                }
                else
                {
                    return;
                }

                this.textBox_LocationContact.AutoSize = false;
                this.textBox_LocationContact.Bounds = info.Item.SubItems[this.listView_Device.EditHeader].Bounds;
                this.textBox_LocationContact.Text = info.Item.SubItems[this.listView_Device.EditHeader].Text;
                this.textBox_LocationContact.Width = GetLocationContactTextWidth(this.textBox_LocationContact.Text);
                this.textBox_LocationContact.Visible = true;
                this.textBox_LocationContact.Focus();
            }
        }

        /// <summary>
        /// A resize would leave the overlay box misplaced, so an open edit is saved first.
        /// </summary>
        private void UserControlTargetDevices_SizeChanged(object sender, EventArgs e)
        {
            if (this.textBox_LocationContact.Visible)
            {
                SaveContactLocationData();
            }
        }

        private void textBox_LocationContact_TextChanged(object sender, EventArgs e)
        {
            this.textBox_LocationContact.Width = GetLocationContactTextWidth(this.textBox_LocationContact.Text);
        }

        /// <summary>
        /// The box is at least as wide as the edited cell and grows past it with 10 extra pixels
        /// once the text needs more; for a 120-pixel cell, text 80 wide gives 120 and text 150 wide
        /// gives 160. Without an edit item it returns 0.
        /// </summary>
        private int GetLocationContactTextWidth(string text)
        {
            var locationContactWidth = 0;
            if (listView_Device.EditItem != null)
            {
                var subItemWidth = this.listView_Device.EditItem.SubItems[listView_Device.EditHeader].Bounds.Width;
                var textSize = TextRenderer.MeasureText(text, this.textBox_LocationContact.Font);
                locationContactWidth =
                    (textSize.Width >= subItemWidth)
                    ? textSize.Width + 10
                    : subItemWidth;
            }
            return locationContactWidth;
        }

        /// <summary>
        /// Return and Tab commit the edit; there is no key that discards it, and Leave also
        /// commits.
        /// </summary>
        private void textBox_LocationContact_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return ||
                e.KeyData == Keys.Tab)
            {
                SaveContactLocationData();
            }
        }

        private void textBox_LocationContact_Leave(object sender, EventArgs e)
        {
            SaveContactLocationData();
        }

        private void textBox_LocationContact_MouseDown(object sender, MouseEventArgs e)
        {
            this.textBox_LocationContact.Visible = true;
            this.textBox_LocationContact.Focus();
        }

        /// <summary>
        /// Writes the box text into the edited cell and into the matching MachineData field, hides
        /// the box, reselects and focuses the edited row, then saves location and contact for all
        /// devices and notifies the service. Any exception thrown along the way is caught and
        /// ignored.
        /// </summary>
        private void SaveContactLocationData()
        {
            try
            {
                if (listView_Device.EditItem != null)
                {
                    this.listView_Device.EditItem.SubItems[this.listView_Device.EditHeader].Text = this.textBox_LocationContact.Text;
                    // EditHeader is cast to DeviceListIndexProxy to pick the MachineData field;
                    // any other column changes only the cell text.
                    switch ((DeviceListIndexProxy)this.listView_Device.EditHeader)
                    {
                        case DeviceListIndexProxy.Location:
                            Form_Configuration.MachineList[this.listView_Device.EditItem.Tag.ToString()].Location = textBox_LocationContact.Text;
                            break;
                        case DeviceListIndexProxy.Contact:
                            Form_Configuration.MachineList[this.listView_Device.EditItem.Tag.ToString()].Contact = textBox_LocationContact.Text;
                            break;
                    }
                }
                this.textBox_LocationContact.Visible = false;
                if (listView_Device.EditItem != null)
                {
                    this.listView_Device.Items[this.listView_Device.EditItem.Index].Selected = true;
                }
                this.listView_Device.Focus();
                Controller.SaveLocationContactToProxyMibDb(Form_Configuration.MachineList.Values.ToList());
                SendMessage2Service.SendMessage(SendMessage2Service.ServiceCustomCommands.ChangeProxyDeviceSettings);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs a discovery dialog with USB enabled and a Timeout of 3, then, unless cancelled, a
        /// second dialog in Refresh mode with default parameters; the list is rebuilt and the
        /// search box cleared after each dialog that was not cancelled. The service is notified
        /// only after both finish, exceptions are caught and ignored, and the finish message is
        /// logged in every case.
        /// </summary>
        private void toolStripButton_Refresh_Click(object sender, EventArgs e)
        {
            ApplicationLogger.Inform(LogCategory.Refresh, "Refresh started.");
            try
            {
                var searchDeviceParam = new DiscoverParam<int>();
                searchDeviceParam.EnableUsb = true;
                searchDeviceParam.Timeout = 3;
                using (var searchingWindow = new Form_SearchDevice(searchDeviceParam, OperateMode.Discover))
                {
                    searchingWindow.ShowDialog();
                    if (!searchingWindow.SearchCanceled)
                    {
                        UpdateListItem();
                        this.textBox_Search.Clear();
                        this.listView_Device.Focus();
                        using (var refreshWindow = new Form_SearchDevice(new DiscoverParam<int>(), OperateMode.Refresh))
                        {
                            refreshWindow.ShowDialog();
                            if (!refreshWindow.SearchCanceled)
                            {
                                UpdateListItem();
                                this.textBox_Search.Clear();
                                this.listView_Device.Focus();
                                SendMessage2Service.SendMessage(SendMessage2Service.ServiceCustomCommands.ChangeProxyDeviceSettings);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            ApplicationLogger.Inform(LogCategory.Refresh, "Refresh finished.");
        }

        /// <summary>
        /// Runs only the discovery dialog; if it was not cancelled and no device is monitored, the
        /// device in the first row becomes monitored and all devices are saved, without notifying
        /// the service.
        /// </summary>
        public void RefreshAndDiscovery()
        {
            ApplicationLogger.Inform(LogCategory.Refresh, "Refresh started.");
            try
            {
                var searchDeviceParam = new DiscoverParam<int>();
                searchDeviceParam.EnableUsb = true;
                searchDeviceParam.Timeout = 3;
                using (var searchingWindow = new Form_SearchDevice(searchDeviceParam, OperateMode.Discover))
                {
                    searchingWindow.ShowDialog();
                    if (!searchingWindow.SearchCanceled)
                    {
                        UpdateListItem();
                        this.textBox_Search.Clear();
                        this.listView_Device.Focus();

                        if (this.listView_Device.Items.Count > 0
                            && Form_Configuration.GetMonitoringDeviceCount() == 0)
                        {
                            Form_Configuration.MachineList[this.listView_Device.Items[0].Tag.ToString()].MonitorSelected = true;
                            this.listView_Device.Items[0].ImageIndex = 1;

                            Controller.UpdateSaveDeviceInfosScenario(Form_Configuration.MachineList.Values.ToList());
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            ApplicationLogger.Inform(LogCategory.Refresh, "Refresh finished.");
        }

        #region Timer
        /// <summary>
        /// Stopping first makes the timer fire once per restart in
        /// listView_Device_SelectedIndexChanged.
        /// </summary>
        private void timer_SelectedIndexChanged_Tick(object sender, EventArgs e)
        {
            this.timer_SelectedIndexChanged.Stop();
            monitoringButtons_toggle();
            this.Cursor = Cursors.Default;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Column order here fixes the sub-item indices used throughout the class.
        /// imageList_SelectStatus index 0 is the not-monitored icon and index 1 the monitored icon,
        /// matching ImageIndex in GetDeviceStatus, and imageList_SearchStatus index 0 is the search
        /// image and index 1 the cancel image.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlTargetDevicesProxy));
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton_Refresh = new System.Windows.Forms.ToolStripButton();
            this.panel_TargetDeviceListView = new System.Windows.Forms.Panel();
            this.textBox_LocationContact = new System.Windows.Forms.TextBox();
            this.listView_Device = new ListViewDevice_Proxy();
            this.Monitoring = new System.Windows.Forms.ColumnHeader();
            this.Status = new System.Windows.Forms.ColumnHeader();
            this.ModelName = new System.Windows.Forms.ColumnHeader();
            this.SeriaNumber = new System.Windows.Forms.ColumnHeader();
            this.HLocation = new System.Windows.Forms.ColumnHeader();
            this.HContact = new System.Windows.Forms.ColumnHeader();
            this.UpdatedDate = new System.Windows.Forms.ColumnHeader();
            this.DiscoveredDate = new System.Windows.Forms.ColumnHeader();
            this.imageList_SelectStatus = new System.Windows.Forms.ImageList(this.components);
            this.panel_TargetDevice_Filter = new System.Windows.Forms.Panel();
            this.groupBox_SeparationLine2 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.MonitoringOff_Button = new System.Windows.Forms.Button();
            this.MonitoringOn_Button = new System.Windows.Forms.Button();
            this.button_Search = new System.Windows.Forms.Button();
            this.textBox_Search = new System.Windows.Forms.TextBox();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.imageList_SearchStatus = new System.Windows.Forms.ImageList(this.components);
            this.groupBox_SeparationLine = new System.Windows.Forms.GroupBox();
            this.timer_SelectedIndexChanged = new System.Windows.Forms.Timer(this.components);
            this.toolStrip3.SuspendLayout();
            this.panel_TargetDeviceListView.SuspendLayout();
            this.panel_TargetDevice_Filter.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip3
            // 
            resources.ApplyResources(this.toolStrip3, "toolStrip3");
            this.toolStrip3.BackColor = System.Drawing.Color.White;
            this.toolStrip3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton_Refresh});
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip3.TabStop = true;
            // 
            // toolStripButton_Refresh
            // 
            resources.ApplyResources(this.toolStripButton_Refresh, "toolStripButton_Refresh");
            this.toolStripButton_Refresh.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.toolStripButton_Refresh.Name = "toolStripButton_Refresh";
            this.toolStripButton_Refresh.Click += new System.EventHandler(this.toolStripButton_Refresh_Click);
            // 
            // panel_TargetDeviceListView
            // 
            resources.ApplyResources(this.panel_TargetDeviceListView, "panel_TargetDeviceListView");
            this.panel_TargetDeviceListView.BackColor = System.Drawing.Color.White;
            this.panel_TargetDeviceListView.Controls.Add(this.textBox_LocationContact);
            this.panel_TargetDeviceListView.Controls.Add(this.listView_Device);
            this.panel_TargetDeviceListView.Name = "panel_TargetDeviceListView";
            // 
            // textBox_LocationContact
            // 
            this.textBox_LocationContact.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.textBox_LocationContact, "textBox_LocationContact");
            this.textBox_LocationContact.Name = "textBox_LocationContact";
            this.textBox_LocationContact.TabStop = false;
            this.textBox_LocationContact.TextChanged += new System.EventHandler(this.textBox_LocationContact_TextChanged);
            this.textBox_LocationContact.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_LocationContact_KeyDown);
            this.textBox_LocationContact.Leave += new System.EventHandler(this.textBox_LocationContact_Leave);
            this.textBox_LocationContact.MouseDown += new System.Windows.Forms.MouseEventHandler(this.textBox_LocationContact_MouseDown);
            // 
            // listView_Device
            // 
            this.listView_Device.AutoArrange = false;
            this.listView_Device.BackColor = System.Drawing.SystemColors.Window;
            this.listView_Device.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listView_Device.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Monitoring,
            this.Status,
            this.ModelName,
            this.SeriaNumber,
            this.HLocation,
            this.HContact,
            this.UpdatedDate,
            this.DiscoveredDate});
            resources.ApplyResources(this.listView_Device, "listView_Device");
            this.listView_Device.FullRowSelect = true;
            this.listView_Device.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView_Device.Items"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView_Device.Items1")))});
            this.listView_Device.Name = "listView_Device";
            this.listView_Device.SmallImageList = this.imageList_SelectStatus;
            this.listView_Device.UseCompatibleStateImageBehavior = false;
            this.listView_Device.View = System.Windows.Forms.View.Details;
            this.listView_Device.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView_Device_ColumnClick);
            this.listView_Device.SelectedIndexChanged += new System.EventHandler(this.listView_Device_SelectedIndexChanged);
            this.listView_Device.Enter += new System.EventHandler(this.listView_Device_Enter);
            this.listView_Device.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView_Device_KeyDown);
            this.listView_Device.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView_Device_MouseDoubleClick);
            // 
            // Monitoring
            // 
            resources.ApplyResources(this.Monitoring, "Monitoring");
            // 
            // Status
            // 
            resources.ApplyResources(this.Status, "Status");
            // 
            // ModelName
            // 
            resources.ApplyResources(this.ModelName, "ModelName");
            // 
            // SeriaNumber
            // 
            resources.ApplyResources(this.SeriaNumber, "SeriaNumber");
            // 
            // HLocation
            // 
            resources.ApplyResources(this.HLocation, "HLocation");
            // 
            // HContact
            // 
            resources.ApplyResources(this.HContact, "HContact");
            // 
            // UpdatedDate
            // 
            resources.ApplyResources(this.UpdatedDate, "UpdatedDate");
            // 
            // DiscoveredDate
            // 
            resources.ApplyResources(this.DiscoveredDate, "DiscoveredDate");
            // 
            // imageList_SelectStatus
            // 
            this.imageList_SelectStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_SelectStatus.ImageStream")));
            this.imageList_SelectStatus.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList_SelectStatus.Images.SetKeyName(0, "off_15.png");
            this.imageList_SelectStatus.Images.SetKeyName(1, "on_15.png");
            // 
            // panel_TargetDevice_Filter
            // 
            resources.ApplyResources(this.panel_TargetDevice_Filter, "panel_TargetDevice_Filter");
            this.panel_TargetDevice_Filter.BackColor = System.Drawing.Color.White;
            this.panel_TargetDevice_Filter.Controls.Add(this.groupBox_SeparationLine2);
            this.panel_TargetDevice_Filter.Controls.Add(this.label1);
            this.panel_TargetDevice_Filter.Controls.Add(this.MonitoringOff_Button);
            this.panel_TargetDevice_Filter.Controls.Add(this.MonitoringOn_Button);
            this.panel_TargetDevice_Filter.Controls.Add(this.button_Search);
            this.panel_TargetDevice_Filter.Controls.Add(this.textBox_Search);
            this.panel_TargetDevice_Filter.Name = "panel_TargetDevice_Filter";
            // 
            // groupBox_SeparationLine2
            // 
            resources.ApplyResources(this.groupBox_SeparationLine2, "groupBox_SeparationLine2");
            this.groupBox_SeparationLine2.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.groupBox_SeparationLine2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.groupBox_SeparationLine2.Name = "groupBox_SeparationLine2";
            this.groupBox_SeparationLine2.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // MonitoringOff_Button
            // 
            resources.ApplyResources(this.MonitoringOff_Button, "MonitoringOff_Button");
            this.MonitoringOff_Button.Name = "MonitoringOff_Button";
            this.MonitoringOff_Button.UseVisualStyleBackColor = true;
            this.MonitoringOff_Button.Click += new System.EventHandler(this.MonitoringOff_Button_Click);
            // 
            // MonitoringOn_Button
            // 
            this.MonitoringOn_Button.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.MonitoringOn_Button, "MonitoringOn_Button");
            this.MonitoringOn_Button.Name = "MonitoringOn_Button";
            this.MonitoringOn_Button.UseVisualStyleBackColor = false;
            this.MonitoringOn_Button.Click += new System.EventHandler(this.MonitoringOn_Button_Click);
            // 
            // button_Search
            // 
            resources.ApplyResources(this.button_Search, "button_Search");
            this.button_Search.Name = "button_Search";
            this.button_Search.UseVisualStyleBackColor = true;
            this.button_Search.Click += new System.EventHandler(this.button_Search_Click);
            // 
            // textBox_Search
            // 
            resources.ApplyResources(this.textBox_Search, "textBox_Search");
            this.textBox_Search.Name = "textBox_Search";
            this.textBox_Search.TextChanged += new System.EventHandler(this.textBox_Search_TextChanged);
            this.textBox_Search.Enter += new System.EventHandler(this.textBox_Search_Enter);
            this.textBox_Search.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_Search_KeyDown);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // imageList_SearchStatus
            // 
            this.imageList_SearchStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_SearchStatus.ImageStream")));
            this.imageList_SearchStatus.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList_SearchStatus.Images.SetKeyName(0, "search.png");
            this.imageList_SearchStatus.Images.SetKeyName(1, "X_17.png");
            // 
            // groupBox_SeparationLine
            // 
            resources.ApplyResources(this.groupBox_SeparationLine, "groupBox_SeparationLine");
            this.groupBox_SeparationLine.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.groupBox_SeparationLine.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.groupBox_SeparationLine.Name = "groupBox_SeparationLine";
            this.groupBox_SeparationLine.TabStop = false;
            // 
            // timer_SelectedIndexChanged
            // 
            this.timer_SelectedIndexChanged.Tick += new System.EventHandler(this.timer_SelectedIndexChanged_Tick);
            // 
            // UserControlTargetDevicesProxy
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.groupBox_SeparationLine);
            this.Controls.Add(this.panel_TargetDeviceListView);
            this.Controls.Add(this.panel_TargetDevice_Filter);
            this.Controls.Add(this.toolStrip3);
            this.Name = "UserControlTargetDevicesProxy";
            this.SizeChanged += new System.EventHandler(this.UserControlTargetDevices_SizeChanged);
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.panel_TargetDeviceListView.ResumeLayout(false);
            this.panel_TargetDeviceListView.PerformLayout();
            this.panel_TargetDevice_Filter.ResumeLayout(false);
            this.panel_TargetDevice_Filter.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.Panel panel_TargetDeviceListView;
        private System.Windows.Forms.Panel panel_TargetDevice_Filter;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button MonitoringOff_Button;
        private System.Windows.Forms.Button MonitoringOn_Button;
        private System.Windows.Forms.Button button_Search;
        private System.Windows.Forms.TextBox textBox_Search;
        private System.Windows.Forms.ImageList imageList_SelectStatus;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.ImageList imageList_SearchStatus;
        private System.Windows.Forms.GroupBox groupBox_SeparationLine;
        private System.Windows.Forms.GroupBox groupBox_SeparationLine2;
        private System.Windows.Forms.TextBox textBox_LocationContact;
        private System.Windows.Forms.ToolStripButton toolStripButton_Refresh;
        private System.Windows.Forms.Timer timer_SelectedIndexChanged;
        /// <summary>
        /// ListViewDevice_Proxy supplies the EditItem and EditHeader properties used by in-place
        /// editing.
        /// </summary>
        private ListViewDevice_Proxy listView_Device;
        private System.Windows.Forms.ColumnHeader Monitoring;
        private System.Windows.Forms.ColumnHeader Status;
        private System.Windows.Forms.ColumnHeader ModelName;
        private System.Windows.Forms.ColumnHeader SeriaNumber;
        private System.Windows.Forms.ColumnHeader HLocation;
        private System.Windows.Forms.ColumnHeader HContact;
        private System.Windows.Forms.ColumnHeader UpdatedDate;
        private System.Windows.Forms.ColumnHeader DiscoveredDate;
    }
}
