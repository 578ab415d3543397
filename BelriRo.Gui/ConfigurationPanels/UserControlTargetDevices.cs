/*
 * Shows the shared device dictionary Form_Configuration.MachineList as rows of a details list,
 * with each row's Tag holding the dictionary key, and lets the user filter, search, mark devices
 * monitored, delete them, edit Location and Contact in place, and open the discovery, refresh and
 * add-device dialogs. Changes are written to MachineList first, and then UpdateListItem rebuilds
 * the rows, either from the whole dictionary or only from the keys currently shown. Text search
 * runs on a background worker that reads the rows and removes non-matching ones through Invoke,
 * while _searching moves the search button through its states. In-place edits use one overlay text
 * box whose target row and column are stored on the list control.
 */
namespace BelriRo.Gui.ConfigurationPanels
{
	using BelriRo.Gui.Forms;
	using BelriRo.Gui.Strings;
	using BelriRo.Utils;
	using BelriRo.Utils.APPLib.ApplicationLog;
	using BelriRo.Utils.APPLib.Ini;
	using BelriRo.Utils.APPLib.Message;
	using BelriRo.Utils.CommonLib.Utility;
	using BelriRo.Utils.Controller;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;

	public partial class UserControlTargetDevices : UserControl
	{
		/// <summary>
		/// Format for the Updated and Discovered columns: hour and minute, abbreviated month with a
		/// period, day, and four-digit year.
		/// </summary>
		private const string DateFormatString = "HH:mm MMM. dd, yyyy";
		/// <summary>
		/// Milliseconds the selection timer waits after the last selection change before the
		/// monitoring buttons are re-evaluated, so a burst of changes such as Ctrl+A over 200 rows
		/// causes one update instead of 200.
		/// </summary>
		private const int SelectedIndexChanged_DelayTime = 100;
		/// <summary>
		/// Checked before F5 and Delete are handled in the list; while it is true, both keys are
		/// ignored.
		/// </summary>
		private bool bRefresh;
		/// <summary>
		/// Current step of the text search, starting at BeforeSearch. It is read and changed by
		/// button_Search_Click, the search box's key handler and the worker's completion handler.
		/// </summary>
		private TextSearchStatus _searching;
		/// <summary>
		/// Field that the add-device dialog and ChangeDeviceStatus match on; each drop-down menu
		/// item sets it before opening the dialog.
		/// </summary>
		private AddDeviceType _addDeviceType = AddDeviceType.SerialNumber;

		public UserControlTargetDevices()
		{
			InitializeComponent();

			if (IsInDesignMode)
				return;

			// Setting index 0 raises comboBox_Filtering_SelectedIndexChanged, so the first list
			// build happens here; this step is skipped when the control is hosted in the designer.
			comboBox_Filtering.SelectedIndex = 0;
			backgroundWorker1.WorkerSupportsCancellation = true;
		}

		/// <summary>
		/// Checks both sources because DesignMode is still false inside the constructor, before a
		/// site is assigned, while LicenseManager already reports design time there.
		/// </summary>
		protected bool IsInDesignMode
		{
			get { return DesignMode || LicenseManager.UsageMode == LicenseUsageMode.Designtime; }
		}

		/// <summary>
		/// Opens the schedule dialog and copies the edited schedules back only when OK is pressed
		/// and every entry passes CheckSectionSetting; a single failing entry discards the whole
		/// edit.
		/// </summary>
		private void toolStripButton_Search_Click(object sender, EventArgs e)
		{
			var searchForm = new Form_SearchSetting(Form_Configuration.Config.SectionDeviceTargetSchedule)
			{ StartPosition = FormStartPosition.CenterParent };

			if (searchForm.ShowDialog() == DialogResult.OK)
			{
				string errorItem = string.Empty;

				// check whether all schedule is OK.
				if (searchForm.SchedulesGuiCopy.FindIndex(item => item.CheckSectionSetting(ref errorItem) !=
					ConfigurationControlBase.ParseIniFileError.Normal) >= 0)
					return;

				Form_Configuration.Config.SectionDeviceTargetSchedule = searchForm.SchedulesGuiCopy;
			}
		}

		private void comboBox_Filtering_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Rebuilding from the whole MachineList also drops any search narrowing. Clearing a
			// non-empty box afterwards raises TextChanged, which runs button_Search_Click with
			// empty text.
			UpdateListItem(RefreshType.RefreshAll);
			textBox_Search.Clear();
		}

		/// <summary>
		/// Delegates used with Invoke so the background worker can reach listView_Device on the UI
		/// thread.
		/// </summary>
		private delegate void ListViewRemoveItemDelegate(int index);
		private void ListViewRemoveItem(int index)
		{
			listView_Device.Items.RemoveAt(index);
		}

		private delegate List<ListViewItem> ListViewGetItemListDelegate();
		/// <summary>
		/// Copies the current rows into a new list that the worker then enumerates on its own
		/// thread.
		/// </summary>
		private List<ListViewItem> ListViewGetItemList()
		{
			List<ListViewItem> listItem = new List<ListViewItem>();
			foreach (ListViewItem item in listView_Device.Items)
				listItem.Add(item);
			return listItem;
		}

		/// <summary>
		/// Steps the search state machine. BeforeSearch with text starts the worker and switches
		/// the button to image 1. Searching requests cancellation. SearchCompleted restores every
		/// device and image 0. SearchContinue runs another pass. Canceled rebuilds from the rows
		/// shown.
		/// </summary>
		private void button_Search_Click(object sender, EventArgs e)
		{
			string strText = textBox_Search.Text;
			switch (_searching)
			{
				case TextSearchStatus.BeforeSearch:
					// Empty text starts no search; the shown rows are rebuilt, which re-applies
					// the combo-box filter.
					if (strText.Equals(string.Empty))
					{
						UpdateListItem(RefreshType.RefreshListedFiltering);
						return;
					}

					_searching = TextSearchStatus.Searching;
					// The box is locked while the worker runs so the searched text cannot change
					// mid-pass; RunWorkerCompleted unlocks it.
					textBox_Search.Enabled = false;
					button_Search.Image = imageList_SearchStatus.Images[1];
					backgroundWorker1.RunWorkerAsync(strText);
					break;

				case TextSearchStatus.Searching:
					// The state is set before CancelAsync so that RunWorkerCompleted, seeing
					// Canceled, clears the box, rebuilds from all of MachineList and resets the
					// button image.
					_searching = TextSearchStatus.Canceled;
					backgroundWorker1.CancelAsync();
					break;

				case TextSearchStatus.SearchCompleted:
					textBox_Search.Enabled = true;
					textBox_Search.Clear();
					UpdateListItem(RefreshType.RefreshAll);
					button_Search.Image = imageList_SearchStatus.Images[0];
					_searching = TextSearchStatus.BeforeSearch;
					break;

				// Reached from the Return key after a finished search, once the list has been
				// rebuilt from MachineList, so the new text is matched against every device; the
				// button keeps image 1.
				case TextSearchStatus.SearchContinue:
					_searching = TextSearchStatus.Searching;
					textBox_Search.Enabled = false;
					backgroundWorker1.RunWorkerAsync(strText);
					break;

				case TextSearchStatus.Canceled:
					// Reached by a second click after cancellation was requested but before the
					// worker reported completion.
					textBox_Search.Enabled = true;
					textBox_Search.Clear();
					UpdateListItem(RefreshType.RefreshListed);
					_searching = TextSearchStatus.BeforeSearch;
					break;
			}

			return;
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
		/// Sets the flag on each selected device in MachineList and rebuilds from the shown rows.
		/// It then reselects the same devices by key, because the rebuild replaces every row object
		/// and loses the selection. Under the Monitored or Unmonitored filter, changed rows drop
		/// out during the rebuild and are not reselected.
		/// </summary>
		private void SetMonitoringStatus(bool monitored)
		{
			List<string> listCheckedKey = new List<string>();

			// Change selected item status
			foreach (ListViewItem item in listView_Device.SelectedItems)
			{
				// A row whose key is no longer in MachineList is skipped.
				if (Form_Configuration.MachineList.ContainsKey(item.Tag.ToString()))
					Form_Configuration.MachineList[item.Tag.ToString()].MonitorSelected = monitored;

				// Keys are remembered instead of rows, since UpdateListItem creates new
				// ListViewItem instances.
				listCheckedKey.Add(item.Tag.ToString());
			}

			// Refresh main list in case will do again
			UpdateListItem(RefreshType.RefreshListed);

			// Set focus on main list again.
			listView_Device.Focus();

			// Set selected item to power-on target device.
			foreach (ListViewItem item in listView_Device.Items)
			{
				if (listCheckedKey.Contains(item.Tag.ToString()))
					item.Selected = true;
			}
		}

		/// <summary>
		/// Debounce: each change restarts the 100 ms timer, and the tick handler updates the
		/// buttons and restores the cursor, so the wait cursor stays until changes pause for 100
		/// ms.
		/// </summary>
		private void listView_Device_SelectedIndexChanged(object sender, EventArgs e)
		{
			Cursor = Cursors.WaitCursor;
			timer_SelectedIndexChanged.Stop();
			timer_SelectedIndexChanged.Interval = SelectedIndexChanged_DelayTime;
			timer_SelectedIndexChanged.Start();
		}

		private void listView_Device_Enter(object sender, EventArgs e)
		{
			// Entering the list re-enables, according to the current selection, the buttons that
			// textBox_Search_Enter disabled.
			monitoringButtons_toggle();
		}

		private bool _columnSort;
		private void listView_Device_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// One direction flag is shared by all columns, so clicking a different column sorts it
			// opposite to the last click rather than always ascending. Assigning a new comparer
			// makes the list re-sort.
			_columnSort = !_columnSort;
			listView_Device.ListViewItemSorter =
				new ListViewItemCompare(e.Column, _columnSort);
		}

		/// <summary>
		/// RefreshAll builds rows from every MachineList entry. RefreshListed and
		/// RefreshListedFiltering rebuild only devices whose keys are in the current rows, and only
		/// RefreshListed tries to keep the scroll position.
		/// </summary>
		public enum RefreshType
		{
			RefreshAll, RefreshListed, RefreshListedFiltering
		}

		#region === UpdateListItem ===
		/// <summary>
		/// Rebuilds every row from scratch, applying the monitored filter from comboBox_Filtering
		/// to each candidate device.
		/// </summary>
		public void UpdateListItem(RefreshType type = RefreshType.RefreshAll)
		{
			int previousTopIndex = 0;
			var listDevice = new Dictionary<string, MachineData>();

			// TopItem is read only when rows exist; it is restored after the rebuild.
			if (listView_Device.Items.Count > 0)
				previousTopIndex = listView_Device.TopItem.Index;

			// Must run before Items.Clear because it reads keys from the rows about to be
			// replaced; keys no longer in MachineList are dropped.
			GetMainListDevice(listDevice);

			// Example: with 10 devices in MachineList and 3 rows left by a search, RefreshListed
			// rebuilds those 3 and RefreshAll rebuilds all 10, each still passing the filter.
			Dictionary<string, MachineData> machines = (type == RefreshType.RefreshListed
				|| type == RefreshType.RefreshListedFiltering) ? listDevice : Form_Configuration.MachineList;

			listView_Device.BeginUpdate();
			listView_Device.Items.Clear();
			foreach (var machine in machines)
			{
				MachineData device = machine.Value;
				var item = new ListViewItem();

				// GetDeviceStatus also sets the monitor image and the row colours, which
				// SetDeviceStatusColor and the filter below rely on; the empty first column shows
				// only that image.
				item.SubItems.Add(GetDeviceStatus(device, item));
				SetDeviceStatusColor(device, item);
				item.SubItems.Add(GetDeviceCommunicationType(device));
				item.SubItems.Add(GetDeviceModelName(device));
				item.SubItems.Add(device.NodeName);
				item.SubItems.Add(device.Serial);
				// Dashes become colons, e.g. 0A-1B-2C-3D-4E-5F is shown as 0A:1B:2C:3D:4E:5F.
				item.SubItems.Add(device.MacAddress.Replace("-", ":"));
				item.SubItems.Add(device.Location);
				item.SubItems.Add(device.Contact);
				item.SubItems.Add(GetDeviceUpdatedDate(device));
				item.SubItems.Add(GetDeviceDiscoveredDate(device));
				// The MachineList key is the only link from a row back to its device; every
				// handler that edits or removes devices uses it.
				item.Tag = machine.Key;

				if (GetDeviceMonitoredStatus(item))
				{
					listView_Device.Items.Add(item);
				}
				else  // unsearched targetdevice is looked after when the instance index becomes discordant
				{
					if (item.Index == previousTopIndex)
						previousTopIndex = -1;
				}
			}
			listView_Device.EndUpdate();
			// Buttons are re-evaluated because the rebuild cleared the selection. Below, the old
			// top row is restored only for RefreshListed and only when its index lies between 1
			// and Count-1.
			monitoringButtons_toggle();

			// MainList is refreshed and the last item is automatically selected.But it seems to stop TopItem.Index by this, so M121847 recovered.
			if (type == RefreshType.RefreshListed && (0 < previousTopIndex && previousTopIndex < listView_Device.Items.Count))
				listView_Device.TopItem = listView_Device.Items[previousTopIndex];

		}

		/// <summary>
		/// Fills listDevice, in row order, with the MachineList entries whose keys appear in the
		/// current rows; an empty MachineList leaves it empty. Each key must appear in at most one
		/// row, or Add throws.
		/// </summary>
		private void GetMainListDevice(Dictionary<string, MachineData> listDevice)
		{
			if (Form_Configuration.MachineList.Count == 0)
				return;

			foreach (ListViewItem item in listView_Device.Items)
			{
				if (Form_Configuration.MachineList.ContainsKey(item.Tag.ToString()))
				{
					listDevice.Add(item.Tag.ToString(), Form_Configuration.MachineList.Where(x => x.Key == item.Tag.ToString()).First().Value);
				}
			}
		}

		#region ==== check device info for making device list ====
		/// <summary>
		/// Sets the monitor image (1 monitored, 0 not) and picks the status text. Entries created
		/// by the add-device dialog (AddDeviceType not None) show the discover-target text in grey.
		/// Undiscovered or disconnected devices show the connection error, greyed. Connected
		/// devices show a decoded or reported status, falling back to the connected text when that
		/// is empty.
		/// </summary>
		private string GetDeviceStatus(MachineData device, ListViewItem item)
		{
			item.ImageIndex = device.MonitorSelected ? 1 : 0;
			string statusStr;

			if (device.AddDeviceType != AddDeviceType.None)
			{
				statusStr = StringTable_Main.DeviceStatus_DiscoverTarget;
				item.ForeColor = _foreColorNotDiscovered;
			}
			else if (!device.Discovered)
			{
				statusStr = StringTable_Main.DeviceStatus_ConnectionError;
				item.BackColor = _backColorNotDiscovered;
				item.ForeColor = _foreColorNotDiscovered;
			}
			else if (device.Connected)
			{
				// about Display String
				if (device.DeviceMaker == DeviceMaker.Brother)
				{
					// For this maker, the text comes from Item2 of the decoded status code, model
					// type and maintenance data.
					string strErr = Err2Str.GetStatusString(device.UstatusCode,
							CommonUtil.Err2StrLang, device.ModelType,
							device.BrInfoMaintenanceHexString).Item2;

					statusStr = string.IsNullOrEmpty(strErr) ? StringTable_Main.DeviceStatus_Connected : strErr;
				}
				else
					statusStr = string.IsNullOrEmpty(device.StatusString) ? StringTable_Main.DeviceStatus_Connected : device.StatusString;

			}
			else
			{
				statusStr = StringTable_Main.DeviceStatus_ConnectionError;
				item.BackColor = _backColorOffline;
				item.ForeColor = _foreColorOffline;
			}
			return statusStr;
		}

		/// <summary>
		/// Only discovered and connected devices get a coloured status cell.
		/// UseItemStyleForSubItems is turned off so that subitem 1's own BackColor shows instead of
		/// the row's. Unknown colour values use the ready colour.
		/// </summary>
		private void SetDeviceStatusColor(MachineData device, ListViewItem item)
		{
			if (!device.Discovered || !device.Connected)
				return;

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

		/// <summary>
		/// Network devices show their IP, USB devices the USB label, and others the unknown label,
		/// except add-dialog placeholders, which stay empty. listView_Device_MouseDoubleClick tests
		/// for the USB text.
		/// </summary>
		private string GetDeviceCommunicationType(MachineData device)
		{
			var typeStr = string.Empty;
			switch (device.CommunicationType)
			{
				case CommunicationType.Network:
					typeStr = device.Ip;
					break;

				case CommunicationType.Usb:
					typeStr = StringTable_Main.DeviceType_USB;
					break;
				default:
					if (device.AddDeviceType == AddDeviceType.None)
						typeStr = StringTable_Main.DeviceType_Unknown;
					break;
			}
			return typeStr;
		}

		private string GetDeviceModelName(MachineData device)
		{
			// Undiscovered devices show the model name typed in the add-device dialog when one
			// exists, and otherwise the stored ModelName.
			return device.Discovered ? device.ModelName
				: (String.IsNullOrEmpty(device.AddModelName) ? device.ModelName : device.AddModelName);
		}

		/// <summary>
		/// Order must match the combo-box items, because SelectedIndex is cast directly to this
		/// enum.
		/// </summary>
		private enum ViewFilterType
		{
			AllDevices, MonitoredDevices, UnmonitoredDevices
		}

		/// <summary>
		/// Decides from the image index set by GetDeviceStatus, so it must be called after that
		/// method; out-of-range selections keep the row.
		/// </summary>
		private bool GetDeviceMonitoredStatus(ListViewItem item)
		{
			bool checkAdd;
			switch ((ViewFilterType)comboBox_Filtering.SelectedIndex)
			{
				case ViewFilterType.AllDevices:
					checkAdd = true;
					break;
				case ViewFilterType.MonitoredDevices:
					checkAdd = (item.ImageIndex == 1);
					break;
				case ViewFilterType.UnmonitoredDevices:
					checkAdd = (item.ImageIndex == 0);
					break;
				default:
					checkAdd = true;
					break;
			}
			return checkAdd;

		}
		/// <summary>
		/// Undiscovered devices show "-". A discovered device whose InitialDiscoveryDate is still
		/// the default value shows the current time instead.
		/// </summary>
		private string GetDeviceDiscoveredDate(MachineData device)
		{
			return device.Discovered
				? (device.InitialDiscoveryDate.CompareTo(default(DateTimeOffset)) == 0
				? device.ChangeDateFormat(DateTime.Now,
					DateFormatString) : device.ChangeDateFormat(device.InitialDiscoveryDate,
					DateFormatString)) : "-";
		}

		/// <summary>
		/// A discovered device with no LastUpdateDate falls back to InitialDiscoveryDate, so both
		/// columns match until the first update.
		/// </summary>
		private string GetDeviceUpdatedDate(MachineData device)
		{
			return device.Discovered
				? (device.LastUpdateDate.CompareTo(default(DateTimeOffset)) == 0
				? device.ChangeDateFormat(device.InitialDiscoveryDate,
					DateFormatString) : device.ChangeDateFormat(device.LastUpdateDate,
					DateFormatString)) : "-";
		}
		#endregion ==== check device info for making device list ====

		/// <summary>
		/// Enables the buttons based on the selection's monitor images. No selection disables both;
		/// all monitored enables only Off; none monitored enables only On; a mix enables both.
		/// Example: 3 selected with 2 monitored enables both.
		/// </summary>
		private void monitoringButtons_toggle()
		{
			System.Windows.Forms.ListView.SelectedListViewItemCollection selectedDevices = listView_Device.SelectedItems;

			UInt32 CountCheckedItem = 0;
			foreach (var item in selectedDevices)
			{
				if (((ListViewItem)item).ImageIndex == 1)
					CountCheckedItem++;
			}

			if (selectedDevices.Count == 0)
			{
				MonitoringOff_Button.Enabled = false;
				MonitoringOn_Button.Enabled = false;
			}
			else if (selectedDevices.Count == CountCheckedItem)
			{
				MonitoringOff_Button.Enabled = true;
				MonitoringOff_Button.BackColor = Color.Transparent;
				MonitoringOn_Button.Enabled = false;
			}
			else if (CountCheckedItem == 0)
			{
				MonitoringOff_Button.Enabled = false;
				MonitoringOn_Button.Enabled = true;
				MonitoringOn_Button.BackColor = Color.Transparent;
			}
			else
			{
				MonitoringOff_Button.Enabled = true;
				MonitoringOff_Button.BackColor = Color.Transparent;
				MonitoringOn_Button.Enabled = true;
				MonitoringOn_Button.BackColor = Color.Transparent;
			}
		}
		#endregion === UpdateListItem ===


		/// <summary>
		/// Runs off the UI thread. It fetches the rows through Invoke and records every row where
		/// no subitem contains the search text, ignoring case. It then removes those rows through
		/// Invoke from the highest index down, so each removal leaves the lower indices valid.
		/// Example: of rows 0 to 4, with 1 and 3 unmatched, row 3 goes first, then row 1.
		/// </summary>
		private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
		{
			string strCompare = (string)e.Argument;
			var listItem = (List<ListViewItem>)Invoke(
				new ListViewGetItemListDelegate(ListViewGetItemList));

			int[] deleteIndex = new int[0];
			int nCnt = 0;
			int nIndex = 0;
			foreach (ListViewItem item in listItem)
			{
				bool checkSearch = true;
				// A row is kept if any subitem's text contains the search text, comparing both
				// upper-cased; rows with no hit are queued for removal.
				foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
				{
					if (subItem.Text.ToUpper().Contains(strCompare.ToUpper()))
					{
						checkSearch = false;
						break;
					}
				}
				if (checkSearch)
				{
					// The array grows by one slot for each unmatched row.
					Array.Resize(ref deleteIndex, nCnt + 1);
					deleteIndex[nCnt++] = nIndex;
				}
				nIndex++;
			}
			if (deleteIndex.Any())
			{
				for (int index = deleteIndex.Length - 1; index >= 0; index--)
				{
					Invoke(new ListViewRemoveItemDelegate(ListViewRemoveItem), deleteIndex[index]);
				}
			}
		}

		private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			int nDeleteIndex = e.ProgressPercentage;
			listView_Device.BeginUpdate();
			listView_Device.Items.RemoveAt(nDeleteIndex);
			listView_Device.EndUpdate();
		}

		/// <summary>
		/// After cancellation, restores the full list and the search image. Otherwise the state
		/// becomes SearchCompleted and the button keeps image 1, so the next click clears the
		/// search.
		/// </summary>
		private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (_searching == TextSearchStatus.Canceled)
			{
				textBox_Search.Clear();
				UpdateListItem(RefreshType.RefreshAll);
				textBox_Search.Enabled = true;
				_searching = TextSearchStatus.BeforeSearch;
				button_Search.Image = imageList_SearchStatus.Images[0];
			}
			else
			{
				textBox_Search.Enabled = true;
				_searching = TextSearchStatus.SearchCompleted;
				button_Search.Image = imageList_SearchStatus.Images[1];
			}
		}

		private enum TextSearchStatus
		{
			BeforeSearch = 0, Searching = 1, Canceled = 2, SearchCompleted = 3, SearchContinue = 4,
		}

		/// <summary>
		/// Return after a finished search first rebuilds from all of MachineList and moves to
		/// SearchContinue, so the new text is matched against every device rather than against the
		/// previous results.
		/// </summary>
		private void textBox_Search_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Return)
			{
				if (_searching == TextSearchStatus.SearchCompleted)
				{
					_searching = TextSearchStatus.SearchContinue;
					UpdateListItem(RefreshType.RefreshAll);
				}
				button_Search_Click(sender, e);
			}
		}

		private void textBox_Search_TextChanged(object sender, EventArgs e)
		{
			// Emptying the box, or leaving only whitespace, runs the click path for the current
			// state; for example, after a finished search it restores every device.
			if (textBox_Search.Text.Trim().Length == 0)
				button_Search_Click(sender, e);
		}

		private void textBox_Search_Enter(object sender, EventArgs e)
		{
			// The monitoring buttons stay disabled while the search box has focus;
			// listView_Device_Enter re-enables them.
			MonitoringOff_Button.Enabled = false;
			MonitoringOn_Button.Enabled = false;
		}


		private void listView_Device_KeyDown(object sender, KeyEventArgs e)
		{
			// Keys are captured first so that Delete removes exactly the devices selected when the
			// key was pressed.
			var selectedDevice = listView_Device.SelectedItems.Cast<ListViewItem>().Select(x => x.Tag.ToString()).ToList();
			if (e.KeyCode == Keys.A && e.Control)
			{
				foreach (ListViewItem item in listView_Device.Items.Cast<ListViewItem>().ToList())
					item.Selected = true;
			}

			if (e.KeyCode == Keys.F5 && !bRefresh)
			{
				toolStripButton_Refresh_Click(sender, e);
			}

			// Delete asks for confirmation, removes the selected keys from MachineList, then
			// rebuilds from the shown rows, which drops the removed ones because their keys no
			// longer resolve.
			if (selectedDevice.Count != 0 && e.KeyData == Keys.Delete)
			{
				if (bRefresh)
					return;

				using (Form_Message_Warning msgform = new Form_Message_Warning(StringTable_Main.Warning_DeleteDevice, @"BelriRo Tool", false))
				{
					if (msgform.ShowDialog() != DialogResult.Yes)
						return;
				}

				selectedDevice.ForEach(x => Form_Configuration.MachineList.Remove(x));
				UpdateListItem(RefreshType.RefreshListed);
			}
		}

		private void listView_Device_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// Only a single selected USB row, recognised by its IP column holding the USB label,
			// can be edited in place.
			if (listView_Device.SelectedItems.Count != 1 ||
                listView_Device.SelectedItems[0].SubItems[(int)DeviceListIndex.Ipaddress].Text != StringTable_Main.DeviceType_USB)
				return;

			ListViewHitTestInfo info = listView_Device.HitTest(e.X, e.Y);
			// EditItem is set before the column test, so SaveContactLocationData knows the row
			// even when the click falls outside both editable cells.
			listView_Device.EditItem = info.Item;

			if (e.Button == MouseButtons.Left && info.Item != null)
			{
				Rectangle subItemLocationBound = info.Item.SubItems[(int)DeviceListIndex.Location].Bounds;
				Rectangle subItemContactBound = info.Item.SubItems[(int)DeviceListIndex.Contact].Bounds;

				// The click's X position picks the column: inside the Location cell edits
				// Location, inside the Contact cell edits Contact, and anywhere else leaves the
				// overlay hidden.
				if (e.X >= subItemLocationBound.X && e.X <= subItemLocationBound.X + subItemLocationBound.Width)
				{
					listView_Device.EditHeader = (int)DeviceListIndex.Location;
				}
                else if (e.X >= subItemContactBound.X && e.X <= subItemContactBound.X + subItemContactBound.Width)
				{
                    listView_Device.EditHeader = (int)DeviceListIndex.Contact;
				}
				else
				{
					return;
				}

                // The overlay is laid over the chosen cell with its current text, then shown and
                // focused.
                textBox_LocationContact.AutoSize = false;
                textBox_LocationContact.Bounds = info.Item.SubItems[listView_Device.EditHeader].Bounds;
                textBox_LocationContact.Text = info.Item.SubItems[listView_Device.EditHeader].Text;
                textBox_LocationContact.Width = GetLocationContactTextWidth(textBox_LocationContact.Text);
                textBox_LocationContact.Visible = true;
                textBox_LocationContact.Focus();
            }
		}

		private void UserControlTargetDevices_SizeChanged(object sender, EventArgs e)
		{
			// A pending edit is committed on resize, because the overlay keeps its bounds while
			// the cell may move.
			if (textBox_LocationContact.Visible)
			{
				SaveContactLocationData();
			}
		}

		private void textBox_LocationContact_TextChanged(object sender, EventArgs e)
		{
			textBox_LocationContact.Width = GetLocationContactTextWidth(textBox_LocationContact.Text);
		}

		/// <summary>
		/// Returns the cell width, or the measured text width plus 10 pixels once the text is at
		/// least as wide as the cell. Example: a 120 px cell with 150 px text gives 160; with 80 px
		/// text it gives 120. Returns 0 when no row is being edited.
		/// </summary>
		private int GetLocationContactTextWidth(string text)
		{
			int textWidth = 0;
            if (listView_Device.EditItem != null)
			{
				SizeF textSize = TextRenderer.MeasureText(text, textBox_LocationContact.Font);
                if ((int)textSize.Width >= listView_Device.EditItem.SubItems[listView_Device.EditHeader].Bounds.Width)
				{
					textWidth = (int)textSize.Width + 10;
				}
				else
				{
					textWidth = listView_Device.EditItem.SubItems[listView_Device.EditHeader].Bounds.Width;
				}
			}

			return textWidth;
		}

		private void textBox_LocationContact_KeyDown(object sender, KeyEventArgs e)
		{
			// Return and Tab commit the edit; other keys are left to the text box.
			if (e.KeyData == Keys.Return)
			{
				SaveContactLocationData();
			}
			else if (e.KeyData == Keys.Tab)
			{
				SaveContactLocationData();
			}
			else
			{
				return;
			}
		}

		private void textBox_LocationContact_Leave(object sender, EventArgs e)
		{
			SaveContactLocationData();
		}

		private void textBox_LocationContact_MouseDown(object sender, MouseEventArgs e)
		{
			textBox_LocationContact.Visible = true;
			textBox_LocationContact.Focus();
		}

		/// <summary>
		/// Writes the text to the edited cell and to the matching MachineList field, hides the box,
		/// reselects the edited row and returns focus to the list. It can run more than once per
		/// edit, and each run writes the same text again. Exceptions are caught and ignored.
		/// </summary>
		private void SaveContactLocationData()
		{
			try
			{
                if (listView_Device.EditItem != null)
				{
                    listView_Device.EditItem.SubItems[listView_Device.EditHeader].Text = textBox_LocationContact.Text;

                    switch ((DeviceListIndex)listView_Device.EditHeader)
					{
						case DeviceListIndex.Location:
                           Form_Configuration.MachineList[listView_Device.EditItem.Tag.ToString()].Location = textBox_LocationContact.Text;
							break;
						case DeviceListIndex.Contact:
                            Form_Configuration.MachineList[listView_Device.EditItem.Tag.ToString()].Contact = textBox_LocationContact.Text;
							break;
					}
				}

				textBox_LocationContact.Visible = false;

                if (listView_Device.EditItem != null)
				{
                    listView_Device.Items[listView_Device.EditItem.Index].Selected = true;
				}
				listView_Device.Focus();
			}
			catch (Exception)
			{

			}
		}

		/// <summary>
		/// Win32 message a parent window receives when a child window is created, destroyed or
		/// clicked; while the overlay is shown, it commits the edit before default handling runs.
		/// </summary>
		private const int WM_PARENTNOTIFY = 0x210;
		protected override void WndProc(ref Message m)
		{
			if (textBox_LocationContact.Visible == true && m.Msg == WM_PARENTNOTIFY)
			{
				SaveContactLocationData();
			}

			base.WndProc(ref m);
		}

		private void toolStripButton_DiscoveryDevice_Click(object sender, EventArgs e)
		{
			ConfigurationControl config = Form_Configuration.Config;
			// The unicast list is deep-copied so the appended Start-End range strings do not
			// change the saved configuration.
			var unicastAddress = (List<string>)DeepCopyUtils.DeepCopy(config.SectionDeviceTarget.UnicastAddresses);

			foreach (ConfigurationTargetIpRange range in config.SectionDeviceTargetIpRanges)
			{
				var rangeStr = range.Start + @"-" + range.End;
				unicastAddress.Add(rangeStr);
			}

			// All three address lists pass through CheckIpv4AddressList, keeping only Item2 of its
			// result.
			var listTargetv4 = IpUtil.CheckIpv4AddressList(unicastAddress, true).Item2;
			var broadcastv4 = IpUtil.CheckIpv4AddressList(config.SectionDeviceTarget.BroadcastAddresses, true).Item2;
			var agentv4 = IpUtil.CheckIpv4AddressList(config.SectionDeviceTarget.BragentAddresses, true).Item2;

			try
			{
				using (var search = new Form_SearchDevice(new DiscoverParam<int>
				{
					Broadcast = broadcastv4,
					Unicast = listTargetv4,
					MaxTask = config.SectionEtc.MaxTask,
					Agent = agentv4,
					AgentPort = config.SectionDeviceTarget.BragentPort,
					EnableBroadcast = config.SectionDeviceTarget.EnableBroadcast,
					EnableUnicast = config.SectionDeviceTarget.EnableUnicast,
					EnableAgent = config.SectionDeviceTarget.EnableBragent,
					EnableUsb = config.SectionDeviceTarget.EnableUsb,
					Timeout = config.SectionDeviceTarget.Timeout,
				}, OperateMode.Discover))
				{
					search.ShowDialog();

					// The list is rebuilt from all of MachineList only when discovery was not
					// canceled; exceptions from the dialog are ignored.
					if (search.SearchCanceled == false)
					{
						UpdateListItem(RefreshType.RefreshAll);
						textBox_Search.Clear();
						listView_Device.Focus();
					}
				}
			}
			catch
			{
				// ignored
			}
		}

		/// <summary>
		/// For each entered value, finds devices by the field in _addDeviceType. Serial, IP and MAC
		/// take the first match; model name takes every match. Matches are flagged monitored. A
		/// value with no match becomes a new placeholder from MakeNewDevice, and a model name
		/// always adds one as well. MAC input is upper-cased and compared with stored MACs after
		/// dashes become colons.
		/// </summary>
		private void ChangeDeviceStatus(List<string> listData)
		{
			foreach (string data in listData)
			{
				var monitoredDevice = new MachineData();

				List<MachineData> matches = new List<MachineData>();
				switch (_addDeviceType)
				{
					case AddDeviceType.SerialNumber:
						var deviceSerialNumber = Form_Configuration.MachineList.Values.FirstOrDefault(m => m.Serial == data);

						if (deviceSerialNumber != null)
							matches.Add(deviceSerialNumber);
						break;

					case AddDeviceType.IpAddress:
						var deviceIpAddress = Form_Configuration.MachineList.Values.FirstOrDefault(m => m.Ip == data);

						if (deviceIpAddress != null)
							matches.Add(deviceIpAddress);
						break;

					case AddDeviceType.MacAddress:
						var deviceMacAddress = Form_Configuration.MachineList.Values.FirstOrDefault(m => m.MacAddress.Replace("-", ":") == data.ToUpper());

						if (deviceMacAddress != null)
							matches.Add(deviceMacAddress);
						break;

					case AddDeviceType.ModelName:
						matches = Form_Configuration.MachineList.Values
							.Where(m => CommonUtil.CompareModelName(m.ModelName, data, true)).ToList();
						break;

					default:
						break;
				}

				if (matches.Count > 0)
				{
					ApplicationLogger.Inform(LogCategory.AddDevice, _addDeviceType + @"=" + data + @" exist in MainList. Add monitored device.");

					foreach (MachineData device in matches)
					{
						device.MonitorSelected = true;
						ApplicationLogger.Inform(LogCategory.AddDevice, device.MachineId + @", " + device.ModelName + @", " + device.Serial + @", " + device.Ip + @", " + device.MacAddress);
					}

					if (_addDeviceType == AddDeviceType.ModelName)
						monitoredDevice = CommonUtil.MakeNewDevice(data, _addDeviceType);
				}
				else
				{
					monitoredDevice = CommonUtil.MakeNewDevice(data, _addDeviceType);

					ApplicationLogger.Inform(LogCategory.AddDevice, _addDeviceType + @"=" + data + @" does not exist in MainList. Add monitored device.");
				}

				// The indexer replaces any entry with the same MachineId instead of throwing on a
				// duplicate.
				if (monitoredDevice.AddDeviceType != AddDeviceType.None)
					Form_Configuration.MachineList[monitoredDevice.MachineId] = monitoredDevice;
			}
		}
		private void serialNumberToolStripMenuItem_Click(object sender, EventArgs e)
		{
			_addDeviceType = AddDeviceType.SerialNumber;
			ShowAddDeviceDialog();
		}

		private void iPAddressToolStripMenuItem_Click(object sender, EventArgs e)
		{
			_addDeviceType = AddDeviceType.IpAddress;
			ShowAddDeviceDialog();
		}

		private void mACAddressToolStripMenuItem_Click(object sender, EventArgs e)
		{
			_addDeviceType = AddDeviceType.MacAddress;
			ShowAddDeviceDialog();
		}

		private void modelNameToolStripMenuItem_Click(object sender, EventArgs e)
		{
			_addDeviceType = AddDeviceType.ModelName;
			ShowAddDeviceDialog();
		}

		/// <summary>
		/// Cancel leaves the list unchanged and disables both monitoring buttons. OK applies the
		/// entered values and rebuilds from all of MachineList so that new placeholders appear.
		/// </summary>
		private void ShowAddDeviceDialog()
		{
			using (var addDeviceDialog = new Form_MonitoringTarget(_addDeviceType) { StartPosition = FormStartPosition.CenterParent })
			{
				if (addDeviceDialog.ShowDialog() != DialogResult.OK)
				{
					MonitoringOn_Button.Enabled = false;
					MonitoringOff_Button.Enabled = false;
					return;
				}
				ChangeDeviceStatus(addDeviceDialog.ListAddData);
				UpdateListItem(RefreshType.RefreshAll);
				textBox_Search.Clear();
			}
		}

		private void toolStripButton_Refresh_Click(object sender, EventArgs e)
		{
			// Does nothing when MachineList is empty.
			if (Form_Configuration.MachineList.Count == 0)
				return;

			ApplicationLogger.Inform(LogCategory.Refresh, @"Refresh started.");

			try
			{
				// Runs the search dialog in refresh mode with default parameters and rebuilds the
				// list unless the dialog was canceled; exceptions are ignored, and the finish is
				// always logged.
				using (var searchDialog = new Form_SearchDevice(new DiscoverParam<int>(), OperateMode.Refresh))
				{
					searchDialog.ShowDialog();
					if (searchDialog.SearchCanceled == false)
					{
						UpdateListItem(RefreshType.RefreshAll);
						textBox_Search.Clear();
						listView_Device.Focus();
					}
				}
			}
			catch (Exception)
			{

			}
			ApplicationLogger.Inform(LogCategory.Refresh, @"Refresh finished.");
		}
		private void timer_SelectedIndexChanged_Tick(object sender, EventArgs e)
		{
			// Stopped first so the tick fires once per burst of selection changes.
			timer_SelectedIndexChanged.Stop();
			monitoringButtons_toggle();
			Cursor = Cursors.Default;
		}
	}
}
