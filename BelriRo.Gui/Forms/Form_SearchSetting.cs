/*
 * Runs a modal dialog for editing device-search settings: which transports are enabled, broadcast
 * addresses, unicast addresses and ranges, agent addresses with their port, and log schedules. The
 * constructor deep-copies the schedules and fills the controls from the shared configuration
 * object. The Add, Edit and Delete handlers change only the controls. Nothing is written back
 * until OK runs UpdateConfigData, so Cancel leaves the configuration untouched. Agent reachability
 * is checked on a BackgroundWorker, while a pumping wait loop keeps the UI responsive and the
 * form's controls stay locked until the check finishes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.ComponentModel;
using BelriRo.Gui.Strings;
using BelriRo.Utils.APPLib.ApplicationLog;
using BelriRo.Utils.APPLib.Ini;
using BelriRo.Utils.CommonLib.Utility;
using BelriRo.Utils.Function.Discovery;

namespace BelriRo.Gui.Forms
{
    /// <summary>
    /// The dialog's result lives in two places: the shared configuration object, written by
    /// UpdateConfigData, and the public SchedulesGuiCopy list, which the caller can read once the
    /// dialog closes with OK.
    /// </summary>
    public class Form_SearchSetting : Form
    {
        /// <summary>
        /// Shared configuration instance taken from Form_Configuration. LoadConfigData only reads
        /// it, and UpdateConfigData writes to it in place.
        /// </summary>
        private readonly ConfigurationControl _config = Form_Configuration.Config;

        /// <summary>
        /// Address-to-reachability results from the latest agent check. DoWork replaces the whole
        /// dictionary each time, so after checking a single new agent it holds only that one
        /// address.
        /// </summary>
        private Dictionary<string, bool> _brAgentStatusDict = new Dictionary<string, bool>();
        /// <summary>
        /// Cursor saved before an agent check switches to the wait cursor, and restored in
        /// RunWorkerCompleted.
        /// </summary>
        private Cursor _preCursor = Cursor.Current;
        /// <summary>
        /// Working copy of the schedules, separate from the caller's list. UpdateConfigData
        /// rebuilds it from the schedule list box.
        /// </summary>
        public List<ConfigurationSchedule> SchedulesGuiCopy;

        private IContainer components;
        private TabControl tabControl_SearchSetting;
        private TabPage tabPage_General;
        private GroupBox groupBox1;
        private CheckBox checkBox_Network;
        private CheckBox checkBox_IP_Unicast;
        private CheckBox checkBox_IP_Broadcast;
        private CheckBox checkBox_USB;
        private TabPage tabPage_IP_Broadcast;
        private Button button_IPBroadcast_Delete;
        private Button button_IPBroadcast_Edit;
        private Button button_IPBroadcast_Add;
        private ListBox listBox_IPBroadcast;
        private TabPage tabPage_IP_Unicast;
        private Button button_OK;
        private Button button_Cancel;
        private Button button_IPUnicast_Delete;
        private Button button_IPUnicast_Edit;
        private Button button_IPUnicast_Add;
        private ListBox listBox_IPList;
        private TabPage tabPage_Agent;
        private GroupBox groupBox_Agent;
        private Button button_Agent_Delete;
        private Button button_Agent_Edit;
        private Button button_Agent_Add;
        private NumericUpDown numericUpDown_AgentPortNo;
        private Label label2;
        private CheckBox checkBox_Agent;
        private ListView listView_AgentBroadcast;
        private ColumnHeader agentAddress;
        private ColumnHeader Status;
        private Label label_IP_Broadcast;
        private Label label_IP_Unicast;
        private TabPage tabPage_Schedule;
        private Label label_Schedule;
        private Button button_Schedule_Delete;
        private Button button_Schedule_Edit;
        private ListBox listBox_Schedule;
        private Button button_Schedule_Add;
        private BackgroundWorker backgroundWorker1;

        /// <summary>
        /// InitializeComponent must run first so the controls exist. SchedulesGuiCopy must be set
        /// before LoadConfigData, because LoadConfigData fills the schedule list from it.
        /// </summary>
        public Form_SearchSetting(List<ConfigurationSchedule> configSchedule)
        {
            InitializeComponent();
            // The deep copy means that editing schedules in the dialog cannot touch the caller's
            // objects.
            SchedulesGuiCopy = (List<ConfigurationSchedule>)DeepCopyUtils.DeepCopy(configSchedule);
            LoadConfigData();
            SetEditDeleteButtonStatus();
            backgroundWorker1.DoWork += backgroundWorker1_DoWork;
            backgroundWorker1.RunWorkerCompleted += backgroundWorker1_RunWorkerCompleted;
        }

        /// <summary>
        /// Set the wneabled status of the edit and delete button.
        /// </summary>
        private void SetEditDeleteButtonStatus()
        {
            // Called after every list change and from the shared SelectedIndexChanged handler, so
            // Edit and Delete are enabled only while their list has a selection.
            button_IPBroadcast_Edit.Enabled = listBox_IPBroadcast.SelectedItems.Count > 0;
            button_IPBroadcast_Delete.Enabled = listBox_IPBroadcast.SelectedItems.Count > 0;
            button_IPUnicast_Edit.Enabled = listBox_IPList.SelectedItems.Count > 0;
            button_IPUnicast_Delete.Enabled = listBox_IPList.SelectedItems.Count > 0;
            button_Agent_Edit.Enabled = listView_AgentBroadcast.SelectedItems.Count > 0;
            button_Agent_Delete.Enabled = listView_AgentBroadcast.SelectedItems.Count > 0;
            button_Schedule_Edit.Enabled = listBox_Schedule.SelectedItems.Count > 0;
            button_Schedule_Delete.Enabled = listBox_Schedule.SelectedItems.Count > 0;
        }
        /// <summary>
        /// Init date to controlls.
        /// </summary>
        private void LoadConfigData()
        {
            // Fills the controls from the configuration. It only reads the configuration and
            // writes nothing back.
            checkBox_USB.Checked = _config.SectionDeviceTarget.EnableUsb;
            checkBox_IP_Broadcast.Checked = _config.SectionDeviceTarget.EnableBroadcast;
            checkBox_IP_Unicast.Checked = _config.SectionDeviceTarget.EnableUnicast;
            // Network is not stored on its own; it is derived. If broadcast is on and unicast is
            // off, Network shows checked.
            checkBox_Network.Checked = _config.SectionDeviceTarget.EnableBroadcast || _config.SectionDeviceTarget.EnableUnicast;
            checkBox_Agent.Checked = _config.SectionDeviceTarget.EnableBragent;

            foreach (var tmpAddress in _config.SectionDeviceTarget.BroadcastAddresses)
            {
                listBox_IPBroadcast.Items.Add(tmpAddress);
            }

            // The unicast list box holds mixed item types: plain address strings, and the range
            // objects added just below. button_OK_Click and UpdateConfigData handle both kinds.
            foreach (var tmpIprange in _config.SectionDeviceTarget.UnicastAddresses)
            {
                listBox_IPList.Items.Add(tmpIprange);
            }

            // Range objects go into the list box as they are, without being converted to strings.
            foreach (ConfigurationTargetIpRange tmpIpRanges in _config.SectionDeviceTargetIpRanges)
            {
                listBox_IPList.Items.Add(tmpIpRanges);
            }


            foreach (var tmpAddress in _config.SectionDeviceTarget.BragentAddresses)
            {
                // The second column holds the reachability status. It starts empty and is filled
                // in when the Agent tab is opened.
                var str = new[] { tmpAddress, String.Empty };
                listView_AgentBroadcast.Items.Add(new ListViewItem(str));
            }
            // The spinner's maximum is 65535. A stored port outside the spinner's range makes the
            // Value setter throw.
            numericUpDown_AgentPortNo.Value = _config.SectionDeviceTarget.BragentPort;

            // Each list entry wraps a schedule. Every later read casts the items back to
            // ConfigurationScheduleWrapper, so only wrappers may be added.
            listBox_Schedule.Items.Clear();
            SchedulesGuiCopy.ForEach(schedule =>
            {
                var tmpSchedule = new ConfigurationScheduleWrapper(schedule);
                listBox_Schedule.Items.Add(tmpSchedule);
            });
        }

        /// <summary>
        /// Update connection config data.
        /// </summary>
        private void UpdateConfigData()
        {
            //UDP,Unicast
            _config.SectionDeviceTarget.EnableUsb = checkBox_USB.Checked;
            // Writes each transport flag straight from its check box. The derived Network box is
            // not saved.
            _config.SectionDeviceTarget.EnableBroadcast = checkBox_IP_Broadcast.Checked;
            _config.SectionDeviceTarget.EnableUnicast = checkBox_IP_Unicast.Checked;
            _config.SectionDeviceTarget.EnableBragent = checkBox_Agent.Checked;
            // Agent
            _config.SectionDeviceTarget.CheckAndSet(x => x.BragentPort, (int)numericUpDown_AgentPortNo.Value);
            //Store the IP unicast data.
            List<ConfigurationTargetIpRange> tmpIpRange = new List<ConfigurationTargetIpRange>();
            // Splits the unicast entries by kind. Node names and single IPv4 addresses go to
            // UnicastAddresses. Entries that pass CheckIPv4AddressRange become range objects.
            // Anything matching neither is dropped.
            List<string> tmpAddressList = new List<string>();
            foreach (var itemStr in listBox_IPList.Items)
            {
                if (IpUtil.NodeName_ValidCheck(itemStr.ToString()) || IpUtil.IPv4Address_ValidCheck(itemStr.ToString()))
                {
                    tmpAddressList.Add(itemStr.ToString());
                }
                else
                {
                    var IpCheckResultTuple = IpUtil.CheckIPv4AddressRange(itemStr.ToString());

                    if (IpCheckResultTuple.Item1)
                    {
                        var tmpIpStrs = itemStr.ToString().Split(new char[] { '-' });
                        ConfigurationTargetIpRange configTarget = new ConfigurationTargetIpRange();
                        configTarget.CheckAndSet(x => x.Start, tmpIpStrs[0]);
                        configTarget.CheckAndSet(x => x.End, tmpIpStrs[1]);
                        tmpIpRange.Add(configTarget);
                    }
                }
            }
            _config.SectionDeviceTarget.CheckAndSet(x => x.UnicastAddresses, tmpAddressList);

            if (tmpIpRange.Count >= 0)
            {
                string errorItem = string.Empty;

                // FindIndex returns -1 only when every range passes CheckSectionSetting. In that
                // case the range list is replaced, and an empty list also replaces it. If any
                // range fails, the previously stored ranges stay.
                if (tmpIpRange.FindIndex(item => item.CheckSectionSetting(ref errorItem) != ConfigurationControlBase.ParseIniFileError.Normal) < 0)
                {
                    _config.SectionDeviceTargetIpRanges = tmpIpRange;
                }
            }
            tmpAddressList.Clear();

            //Store the IP broadcast data.
            tmpAddressList = GetListData.GetListBoxData(listBox_IPBroadcast);
            if (tmpAddressList.Count >= 0)
            {
                _config.SectionDeviceTarget.CheckAndSet(x => x.BroadcastAddresses, tmpAddressList);
            }
            tmpAddressList.Clear();

            //Store the agent serch data.
            tmpAddressList = GetListData.GetListviewData(listView_AgentBroadcast);
            if (tmpAddressList.Count >= 0)
            {
                _config.SectionDeviceTarget.CheckAndSet(x => x.BragentAddresses, tmpAddressList);
            }


            if (listBox_Schedule.Items.Count >= 0)
            {
                // Rebuilds SchedulesGuiCopy from the wrappers shown in the list box, in display
                // order, including any added, edited or deleted entries.
                SchedulesGuiCopy = listBox_Schedule.Items.Cast<ConfigurationScheduleWrapper>().Select(x => x.ConfigSchedule).ToList();
            }
        }
        #region Checkbox event
        /// <summary>
        /// Shared Click handler for the Network, IP broadcast and IP unicast boxes; the sender is
        /// identified by Name. Clicking Network sets both IP boxes to its state. Clicking either IP
        /// box sets Network to the OR of the two.
        /// </summary>
        private void checkBox_Network_Click(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Name == checkBox_Network.Name)
            {
                checkBox_IP_Broadcast.Checked = checkBox_Network.Checked;
                checkBox_IP_Unicast.Checked = checkBox_Network.Checked;
            }
            else
            {
                checkBox_Network.Checked = (checkBox_IP_Broadcast.Checked || checkBox_IP_Unicast.Checked);
            }
        }
        #endregion

        private void button_IPUnicast_Add_Click(object sender, EventArgs e)
        {
            // The dialog receives the current entries through ListData. A file import may yield
            // several addresses, and each is added separately.
            using (Form_IPUnicast dialog = new Form_IPUnicast(false))
            {
                dialog.ListData = GetListData.GetListBoxData(listBox_IPList);
                
                if (DialogResult.OK == dialog.ShowDialog())
                {
                    Form_IPUnicast.AddrInputType type = dialog.InputType;
                    switch (type)
                    {
                        case Form_IPUnicast.AddrInputType.AddrInputOne:

                            Store_IPListDataToListBox(dialog.AddrOne);
                            break;
                        case Form_IPUnicast.AddrInputType.AddrInputRange:
                            Store_IPListDataToListBox(dialog.AddrRange);
                            break;
                        case Form_IPUnicast.AddrInputType.AddrInputFile:

                            foreach (var addrdata in dialog.ListFileReadData)
                            {
                                Store_IPListDataToListBox(addrdata);
                            }
                            break;
                    }

                }

            }
            SetEditDeleteButtonStatus();
        }

        private void Store_IPListDataToListBox(string ipdata)
        {
            // Skips an entry that equals an existing item, so repeated adds or file imports
            // produce no duplicate lines.
            if (!listBox_IPList.Items.Contains(ipdata))
            {
                listBox_IPList.Items.Add(ipdata);
            }
        }

        private void button_IPUnicast_Delete_Click(object sender, EventArgs e)
        {
            // Deletion asks for confirmation and proceeds only on Yes. Only the first selected
            // index is removed.
            if (listBox_IPList.SelectedItems.Count > 0)
            {
                // send warning message
                using (Form_Message_Warning warning = new Form_Message_Warning(StringTable_Main.Warning_DeleteIPAddress, "Contoso BelriRo Tool", false))
                {
                    if (warning.ShowDialog() != DialogResult.Yes)
                        return;
                }

                //Delete the selected ip address
                listBox_IPList.BeginUpdate();
                listBox_IPList.Items.RemoveAt(listBox_IPList.SelectedIndices[0]);
                listBox_IPList.EndUpdate();

            }
            SetEditDeleteButtonStatus();
        }

        private void button_IPUnicast_Edit_Click(object sender, EventArgs e)
        {
            if (listBox_IPList.SelectedItems.Count > 0)
            {
                // The selected entry is classified the same way UpdateConfigData does, so the
                // dialog opens in single-address or range mode with the old value filled in. An
                // entry matching neither keeps the dialog's default input type.
                var tmpIpAddStr = listBox_IPList.Items[listBox_IPList.SelectedIndices[0]].ToString();
                using (Form_IPUnicast dialog = new Form_IPUnicast(true))
                {
                    dialog.ListData = GetListData.GetListBoxData(listBox_IPList);
                    dialog.OldText = tmpIpAddStr;
                    if (IpUtil.NodeName_ValidCheck(tmpIpAddStr) || IpUtil.IPv4Address_ValidCheck(tmpIpAddStr))
                    {
                        dialog.AddrOne = tmpIpAddStr;
                        dialog.InputType = Form_IPUnicast.AddrInputType.AddrInputOne;
                    }
                    else
                    {
                        var IpCheckResultTuple = IpUtil.CheckIPv4AddressRange(tmpIpAddStr);

                        if (IpCheckResultTuple.Item1)
                        {
                            dialog.AddrRange = tmpIpAddStr;
                            dialog.InputType = Form_IPUnicast.AddrInputType.AddrInputRange;
                        }
                    }

                    if (DialogResult.OK == dialog.ShowDialog())
                    {
                        // Only single and range results are applied, and only when non-empty. The
                        // selected row is replaced in place, so its position in the list is kept.
                        switch (dialog.InputType)
                        {
                            case Form_IPUnicast.AddrInputType.AddrInputOne:
                                if (!String.IsNullOrEmpty(dialog.AddrOne))
                                {
                                    listBox_IPList.Items[listBox_IPList.SelectedIndex] = dialog.AddrOne;
                                }
                                break;
                            case Form_IPUnicast.AddrInputType.AddrInputRange:
                                if (!String.IsNullOrEmpty(dialog.AddrRange))
                                {
                                    listBox_IPList.Items[listBox_IPList.SelectedIndex] = dialog.AddrRange;
                                }
                                break;

                        }
                    }
                }
            }
        }

        private void button_IPBroadcast_Add_Click(object sender, EventArgs e)
        {
            using (Form_InputAddr dialog = new Form_InputAddr(false))
            {
                // The new address is appended exactly as the dialog returns it. The existing list
                // is passed through ListData.
                dialog.ListData = GetListData.GetListBoxData(listBox_IPBroadcast);
                if (DialogResult.OK == dialog.ShowDialog())
                {
                    listBox_IPBroadcast.BeginUpdate();
                    listBox_IPBroadcast.Items.Add(dialog.InputAddress);
                    listBox_IPBroadcast.EndUpdate();
                }
            }
            SetEditDeleteButtonStatus();
        }

        private void button_IPBroadcast_Edit_Click(object sender, EventArgs e)
        {
            string tmpNewText;
            // Reads the selected index before the selection count is checked.
            string tmpOldText = listBox_IPBroadcast.Items[listBox_IPBroadcast.SelectedIndices[0]].ToString();
            if (listBox_IPBroadcast.SelectedItems.Count > 0)
            {
                using (Form_InputAddr frmInputAddress = new Form_InputAddr(false))
                {
                    frmInputAddress.EditMode = true;
                    frmInputAddress.OldText = tmpOldText;
                    frmInputAddress.InputAddress = tmpOldText;
                    frmInputAddress.ListData = GetListData.GetListBoxData(listBox_IPBroadcast);
                    // On OK, the edited address replaces the selected row, keeping its position.
                    if (DialogResult.OK == frmInputAddress.ShowDialog())
                    {
                        tmpNewText = frmInputAddress.InputAddress;
                        listBox_IPBroadcast.BeginUpdate();
                        listBox_IPBroadcast.Items[listBox_IPBroadcast.SelectedIndices[0]] = tmpNewText;
                        listBox_IPBroadcast.EndUpdate();

                    }
                }
            }
        }

        private void button_IPBroadcast_Delete_Click(object sender, EventArgs e)
        {
            // Same confirm-then-remove sequence as the unicast delete.
            if (listBox_IPBroadcast.SelectedItems.Count > 0)
            {
                // send warning message
                using (Form_Message_Warning warning = new Form_Message_Warning(StringTable_Main.Warning_DeleteIPAddress, "Contoso BelriRo Tool", false))
                {
                    if (warning.ShowDialog() != DialogResult.Yes)
                        return;
                }

                //Delete the selected ip address
                listBox_IPBroadcast.BeginUpdate();
                listBox_IPBroadcast.Items.RemoveAt(listBox_IPBroadcast.SelectedIndices[0]);
                listBox_IPBroadcast.EndUpdate();

            }
            SetEditDeleteButtonStatus();
        }



        private void button_Agent_Add_Click(object sender, EventArgs e)
        {
            using (Form_InputAddr dialog = new Form_InputAddr(true))
            {
                dialog.ListData = GetListData.GetListviewData(listView_AgentBroadcast);
                if (DialogResult.OK == dialog.ShowDialog())
                {
                    var tmpAddress = dialog.InputAddress;
                    // The new agent is checked on its own, and the check blocks until done. It is
                    // marked OK only if the result dictionary holds true for exactly this address.
                    // Any other outcome stores the connection-error text.
                    if (tmpAddress.Length > 0)
                    {
                        List<string> tmpAgent = new List<string> { tmpAddress };
                        CheckBrAgentsStatus(tmpAgent, (Int32)numericUpDown_AgentPortNo.Value);
                        if (_brAgentStatusDict.ContainsKey(tmpAddress) && _brAgentStatusDict[tmpAddress])
                        {
                            var row = new[] { tmpAddress, StringTable_Main.AgentStatus_OK };
                            listView_AgentBroadcast.BeginUpdate();
                            listView_AgentBroadcast.Items.Add(new ListViewItem(row));
                            listView_AgentBroadcast.EndUpdate();
                        }
                        else
                        {
                            var row = new[] { tmpAddress, StringTable_Main.AgentStatus_ConnectionError };
                            listView_AgentBroadcast.BeginUpdate();
                            listView_AgentBroadcast.Items.Add(new ListViewItem(row));
                            listView_AgentBroadcast.EndUpdate();
                        }
                    }
                }
            }
            SetEditDeleteButtonStatus();
        }

        private void button_Agent_Delete_Click(object sender, EventArgs e)
        {
            // The agent list view has MultiSelect off, so SelectedIndices[0] is the only selected
            // row.
            if (listView_AgentBroadcast.SelectedItems.Count > 0)
            {
                // Send warning message
                using (Form_Message_Warning warning = new Form_Message_Warning(StringTable_Main.Warning_DeleteAgent, "Contoso BelriRo Tool", false))
                {
                    if (warning.ShowDialog() != DialogResult.Yes)
                        return;
                }

                // Delect the agent.
                listView_AgentBroadcast.BeginUpdate();
                listView_AgentBroadcast.Items.RemoveAt(listView_AgentBroadcast.SelectedIndices[0]);
                listView_AgentBroadcast.EndUpdate();

            }
            SetEditDeleteButtonStatus();
        }

        private void button_Agent_Edit_Click(object sender, EventArgs e)
        {
            if (listView_AgentBroadcast.SelectedItems.Count > 0)
            {
                // Editing rechecks reachability for the new address and rewrites both the address
                // and the status column of the selected row.
                var tmpAddressOld = listView_AgentBroadcast.Items[listView_AgentBroadcast.SelectedIndices[0]].Text;

                using (Form_InputAddr dialog = new Form_InputAddr(true))
                {
                    dialog.EditMode = true;
                    dialog.OldText = tmpAddressOld;
                    dialog.InputAddress = tmpAddressOld;
                    dialog.ListData = GetListData.GetListviewData(listView_AgentBroadcast);
                    if (DialogResult.OK == dialog.ShowDialog())
                    {
                        var tmpAddressNew = dialog.InputAddress;
                        if (tmpAddressNew.Length > 0)
                        {
                            List<string> tmpAgent = new List<string> { tmpAddressNew };
                            CheckBrAgentsStatus(tmpAgent, (Int32)numericUpDown_AgentPortNo.Value);
                            if (_brAgentStatusDict.ContainsKey(tmpAddressNew) && _brAgentStatusDict[tmpAddressNew])
                            {
                                listView_AgentBroadcast.BeginUpdate();
                                listView_AgentBroadcast.Items[listView_AgentBroadcast.SelectedIndices[0]].Text = tmpAddressNew;
                                listView_AgentBroadcast.Items[listView_AgentBroadcast.SelectedIndices[0]].SubItems[1].Text = StringTable_Main.AgentStatus_OK;
                                listView_AgentBroadcast.EndUpdate();
                            }
                            else
                            {
                                listView_AgentBroadcast.BeginUpdate();
                                listView_AgentBroadcast.Items[listView_AgentBroadcast.SelectedIndices[0]].Text = tmpAddressNew;
                                listView_AgentBroadcast.Items[listView_AgentBroadcast.SelectedIndices[0]].SubItems[1].Text = StringTable_Main.AgentStatus_ConnectionError;
                                listView_AgentBroadcast.EndUpdate();
                            }

                        }
                    }
                }
            }
        }



        private void button_Schedule_Add_Click(object sender, EventArgs e)
        {
            // A fresh schedule is wrapped and passed in together with the current schedules. The
            // dialog's ScheduleGuiCopy is what gets added, and it must be a
            // ConfigurationScheduleWrapper because of the later casts.
            var scheduleWrapper = new ConfigurationScheduleWrapper(new ConfigurationSchedule());
            var scheduleList = listBox_Schedule.Items.Cast<ConfigurationScheduleWrapper>().Select(x => x.ConfigSchedule).ToList();
            using (var schedulewindow = new Form_DevLogSchedule(scheduleWrapper, scheduleList))
            {
                if (DialogResult.OK == schedulewindow.ShowDialog())
                {
                    listBox_Schedule.Items.Add(schedulewindow.ScheduleGuiCopy);
                }

            }
            SetEditDeleteButtonStatus();
        }

        private void button_Schedule_Edit_Click(object sender, EventArgs e)
        {
            // Returns early when nothing is selected. On OK, the dialog's copy replaces the
            // selected wrapper at the same index.
            if (listBox_Schedule.SelectedItems.Count == 0) return;
            var scheduleWrapper = listBox_Schedule.SelectedItem as ConfigurationScheduleWrapper;
            List<ConfigurationSchedule> list = listBox_Schedule.Items.Cast<ConfigurationScheduleWrapper>().Select(x => x.ConfigSchedule).ToList();
            using (var schedulewindow = new Form_DevLogSchedule(scheduleWrapper, list, true))
            {
                if (DialogResult.OK == schedulewindow.ShowDialog())
                {
                    listBox_Schedule.Items[listBox_Schedule.SelectedIndex] = schedulewindow.ScheduleGuiCopy;

                }
            }
        }

        private void button_Schedule_Delete_Click(object sender, EventArgs e)
        {
            if (listBox_Schedule.SelectedItems.Count > 0)
            {
                // send warning message
                using (Form_Message_Warning warning = new Form_Message_Warning(StringTable_Main.Warning_DeleteSchedule, "Contoso BelriRo Tool", false))
                {
                    if (warning.ShowDialog() != DialogResult.Yes)
                        return;
                }


                // Removes only the first selected schedule, after a Yes confirmation.
                listBox_Schedule.Items.RemoveAt(listBox_Schedule.SelectedIndices[0]);
                SetEditDeleteButtonStatus();
            }

        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            //Store the new informanton.
            List<String> tmpConfigIpRangeList = new List<String>();

            // Range objects are turned into "start-end" strings so the whole unicast list can be
            // passed to CheckIpv4AddressList as strings. Items are matched by exact type.
            foreach (var item in listBox_IPList.Items)
            {
                if (item.GetType() == typeof(ConfigurationTargetIpRange))
                {
                    tmpConfigIpRangeList.Add(ConvertIpRangeToString((ConfigurationTargetIpRange)item));
                    continue;
                }
                tmpConfigIpRangeList.Add((string)item);
            }
            var tmpAddressInvalidList = IpUtil.CheckIpv4AddressList(tmpConfigIpRangeList, true).Item2;

            // When the second element of the check result holds 10000 or more entries, a
            // too-many-devices warning is shown before saving.
            if (tmpAddressInvalidList.Count >= 10000)
            {
                using (Form_Message_Warning warning = new Form_Message_Warning(StringTable_Main.Warning_TooManyDevice + "\n" + StringTable_Main.TipInfo_ToContinue, "Contoso BelriRo Tool", false))
                {
                    if (warning.ShowDialog() == DialogResult.No)
                    {
                        // Returning before the result is set keeps the dialog open: button_OK sets
                        // none (Mono closes a dialog as soon as a button's result is set). Only an
                        // explicit No cancels; any other answer goes on to save.
                        return;
                    }
                }
            }



            // Writes the controls back into the configuration. Setting DialogResult to OK then
            // closes the modal dialog.
            UpdateConfigData();
            DialogResult = DialogResult.OK;
        }

        private string ConvertIpRangeToString(ConfigurationTargetIpRange iprange)
        {
            return (iprange.Start + '-' + iprange.End);
        }

        private void SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shared by all list controls, so Edit and Delete stay in step with the current
            // selection.
            SetEditDeleteButtonStatus();
        }

        #region - BackgroundWorker -

        /// <summary>
        /// Go to check the agents connection status.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // The argument is the address list and port tuple built in CheckBrAgentsStatus. This
            // runs on the worker thread, and its result replaces the shared dictionary.
            var tmpArgument = (Tuple<List<String>, Int32>)e.Argument;
            // The discovery object is built with the saved timeout and port, while the check
            // itself uses the port passed in, which is the spinner value.
            var agentDiscovery = new DiscoverAgent(_config.SectionDeviceTarget.Timeout, default(DiscoverMakerType), _config.SectionDeviceTarget.BragentPort);
            _brAgentStatusDict = agentDiscovery.CheckBrAgentStatus(tmpArgument.Item1, tmpArgument.Item2);
        }

        void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs when the worker finishes. It undoes what CheckBrAgentsStatus did before
            // starting the worker, which also ends that method's wait loop. A failed check is only
            // logged, and the dictionary keeps its previous contents.
            Cursor = _preCursor;
            button_OK.Enabled = true;
            button_Cancel.Enabled = true;
            tabControl_SearchSetting.Enabled = true;
            if (e.Error != null)
            {
                ApplicationLogger.Error(LogCategory.Discover, string.Format("Failed to check agent connection:{0}", e.Error));
            }

        }
        #endregion - BackgroundWorker -
        /// <summary>
        /// Tab selected event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabControl_SearchSetting_Selected(object sender, TabControlEventArgs e)
        {
            // Index 3 is the Agent tab, by the order tabs are added in InitializeComponent. The
            // old status text is cleared there unless a check is already running.
            if (e.TabPageIndex != 3)
                return;
            //Check if it has been run or not.
            if (backgroundWorker1.IsBusy)
            {
                return;
            }
            // Blanking the status column stops results from an earlier check from showing until
            // fresh ones arrive.
            for (int i = 0; i < listView_AgentBroadcast.Items.Count; i++)
            {
                listView_AgentBroadcast.BeginUpdate();
                listView_AgentBroadcast.Items[i].SubItems[1].Text = string.Empty;
                listView_AgentBroadcast.EndUpdate();
            }
        }


        /// <summary>
        /// Check that the address connected to the brAgent are normal.
        /// </summary>
        /// <param name="agentList"></param>
        /// <param name="port"></param>
        private void CheckBrAgentsStatus(List<string> agentList, int port)
        {
            // Does nothing for an empty list or while a check is running. In both cases callers go
            // on to read whatever the dictionary already holds.
            if (agentList.Count == 0)
            {
                return;
            }

            if (backgroundWorker1.IsBusy)
            {
                return;
            }

            // The buttons and tabs are disabled so the user cannot start another action or leave
            // the tab while the loop below pumps messages.
            _preCursor = Cursor;
            Cursor = Cursors.WaitCursor;
            button_OK.Enabled = false;
            button_Cancel.Enabled = false;
            tabControl_SearchSetting.Enabled = false;
            backgroundWorker1.RunWorkerAsync(new Tuple<List<string>, int>(agentList, port));
            // Busy-waits while pumping the message loop. This makes the call effectively
            // synchronous, so callers can read _brAgentStatusDict right after it returns.
            while (backgroundWorker1.IsBusy)
            {
                Application.DoEvents();
            }
        }


        private void tabControl_SearchSetting_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (((TabControl)sender).SelectedIndex != 3)
                return;
            // Opening the Agent tab checks every listed agent against the spinner's port. Rows
            // whose address appears in the results get OK or connection-error text, and all other
            // rows stay blank.
            var tmpAddressList = listView_AgentBroadcast.Items.Cast<ListViewItem>().Select(x => x.Text).ToList();
            CheckBrAgentsStatus(tmpAddressList, Decimal.ToInt32(numericUpDown_AgentPortNo.Value));
            if (_brAgentStatusDict.Count > 0)
            {
                for (int i = 0; i < listView_AgentBroadcast.Items.Count; i++)
                {
                    if (_brAgentStatusDict.ContainsKey(listView_AgentBroadcast.Items[i].SubItems[0].Text))
                    {
                        if (_brAgentStatusDict[listView_AgentBroadcast.Items[i].SubItems[0].Text])
                        {
                            listView_AgentBroadcast.BeginUpdate();
                            listView_AgentBroadcast.Items[i].SubItems[1].Text = StringTable_Main.AgentStatus_OK;
                            listView_AgentBroadcast.EndUpdate();
                        }
                        else
                        {
                            listView_AgentBroadcast.BeginUpdate();
                            listView_AgentBroadcast.Items[i].SubItems[1].Text = StringTable_Main.AgentStatus_ConnectionError;
                            listView_AgentBroadcast.EndUpdate();
                        }
                    }
                }
            }
        }

        private void Form_SearchSetting_FormClosing(Object sender, FormClosingEventArgs e)
        {
            // Refuses to close while an agent check runs, so the worker never outlives the form.
            if (backgroundWorker1.IsBusy)
            {
                e.Cancel = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Frees the designer's component container along with the form.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and wires the controls. Tabs are added in the order General, Broadcast, Unicast,
        /// Agent, Schedule, which fixes the Agent tab at index 3. Cancel carries
        /// DialogResult.Cancel, so it closes the dialog without running any handler. OK is the
        /// AcceptButton, so pressing Enter runs button_OK_Click.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form_SearchSetting));
            tabControl_SearchSetting = new TabControl();
            tabPage_General = new TabPage();
            groupBox1 = new GroupBox();
            checkBox_Network = new CheckBox();
            checkBox_Agent = new CheckBox();
            checkBox_IP_Unicast = new CheckBox();
            checkBox_IP_Broadcast = new CheckBox();
            checkBox_USB = new CheckBox();
            tabPage_IP_Broadcast = new TabPage();
            label_IP_Broadcast = new Label();
            button_IPBroadcast_Delete = new Button();
            button_IPBroadcast_Edit = new Button();
            listBox_IPBroadcast = new ListBox();
            button_IPBroadcast_Add = new Button();
            tabPage_IP_Unicast = new TabPage();
            label_IP_Unicast = new Label();
            button_IPUnicast_Delete = new Button();
            button_IPUnicast_Edit = new Button();
            listBox_IPList = new ListBox();
            button_IPUnicast_Add = new Button();
            tabPage_Agent = new TabPage();
            numericUpDown_AgentPortNo = new NumericUpDown();
            label2 = new Label();
            groupBox_Agent = new GroupBox();
            listView_AgentBroadcast = new ListView();
            agentAddress = new ColumnHeader();
            Status = new ColumnHeader();
            button_Agent_Delete = new Button();
            button_Agent_Edit = new Button();
            button_Agent_Add = new Button();
            tabPage_Schedule = new TabPage();
            label_Schedule = new Label();
            button_Schedule_Delete = new Button();
            button_Schedule_Edit = new Button();
            listBox_Schedule = new ListBox();
            button_Schedule_Add = new Button();
            button_OK = new Button();
            button_Cancel = new Button();
            backgroundWorker1 = new BackgroundWorker();
            tabControl_SearchSetting.SuspendLayout();
            tabPage_General.SuspendLayout();
            groupBox1.SuspendLayout();
            tabPage_IP_Broadcast.SuspendLayout();
            tabPage_IP_Unicast.SuspendLayout();
            tabPage_Agent.SuspendLayout();
            ((ISupportInitialize)numericUpDown_AgentPortNo).BeginInit();
            groupBox_Agent.SuspendLayout();
            tabPage_Schedule.SuspendLayout();
            SuspendLayout();
            // 
            // tabControl_SearchSetting
            // 
            tabControl_SearchSetting.Controls.Add(tabPage_General);
            tabControl_SearchSetting.Controls.Add(tabPage_IP_Broadcast);
            tabControl_SearchSetting.Controls.Add(tabPage_IP_Unicast);
            tabControl_SearchSetting.Controls.Add(tabPage_Agent);
            tabControl_SearchSetting.Controls.Add(tabPage_Schedule);
            resources.ApplyResources(tabControl_SearchSetting, "tabControl_SearchSetting");
            tabControl_SearchSetting.Name = "tabControl_SearchSetting";
            tabControl_SearchSetting.SelectedIndex = 0;
            tabControl_SearchSetting.TabStop = false;
            tabControl_SearchSetting.SelectedIndexChanged += tabControl_SearchSetting_SelectedIndexChanged;
            tabControl_SearchSetting.Selected += tabControl_SearchSetting_Selected;
            // 
            // tabPage_General
            // 
            tabPage_General.Controls.Add(groupBox1);
            resources.ApplyResources(tabPage_General, "tabPage_General");
            tabPage_General.Name = "tabPage_General";
            tabPage_General.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(checkBox_Network);
            groupBox1.Controls.Add(checkBox_Agent);
            groupBox1.Controls.Add(checkBox_IP_Unicast);
            groupBox1.Controls.Add(checkBox_IP_Broadcast);
            groupBox1.Controls.Add(checkBox_USB);
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            // 
            // checkBox_Network
            // 
            resources.ApplyResources(checkBox_Network, "checkBox_Network");
            checkBox_Network.Name = "checkBox_Network";
            checkBox_Network.UseVisualStyleBackColor = true;
            checkBox_Network.Click += checkBox_Network_Click;
            // 
            // checkBox_Agent
            // 
            resources.ApplyResources(checkBox_Agent, "checkBox_Agent");
            checkBox_Agent.Name = "checkBox_Agent";
            checkBox_Agent.UseVisualStyleBackColor = true;
            // 
            // checkBox_IP_Unicast
            // 
            resources.ApplyResources(checkBox_IP_Unicast, "checkBox_IP_Unicast");
            checkBox_IP_Unicast.Name = "checkBox_IP_Unicast";
            checkBox_IP_Unicast.UseVisualStyleBackColor = true;
            checkBox_IP_Unicast.Click += checkBox_Network_Click;
            // 
            // checkBox_IP_Broadcast
            // 
            resources.ApplyResources(checkBox_IP_Broadcast, "checkBox_IP_Broadcast");
            checkBox_IP_Broadcast.Name = "checkBox_IP_Broadcast";
            checkBox_IP_Broadcast.UseVisualStyleBackColor = true;
            checkBox_IP_Broadcast.Click += checkBox_Network_Click;
            // 
            // checkBox_USB
            // 
            resources.ApplyResources(checkBox_USB, "checkBox_USB");
            checkBox_USB.Name = "checkBox_USB";
            checkBox_USB.UseVisualStyleBackColor = true;
            // 
            // tabPage_IP_Broadcast
            // 
            tabPage_IP_Broadcast.Controls.Add(label_IP_Broadcast);
            tabPage_IP_Broadcast.Controls.Add(button_IPBroadcast_Delete);
            tabPage_IP_Broadcast.Controls.Add(button_IPBroadcast_Edit);
            tabPage_IP_Broadcast.Controls.Add(listBox_IPBroadcast);
            tabPage_IP_Broadcast.Controls.Add(button_IPBroadcast_Add);
            resources.ApplyResources(tabPage_IP_Broadcast, "tabPage_IP_Broadcast");
            tabPage_IP_Broadcast.Name = "tabPage_IP_Broadcast";
            tabPage_IP_Broadcast.UseVisualStyleBackColor = true;
            // 
            // label_IP_Broadcast
            // 
            resources.ApplyResources(label_IP_Broadcast, "label_IP_Broadcast");
            label_IP_Broadcast.Name = "label_IP_Broadcast";
            // 
            // button_IPBroadcast_Delete
            // 
            resources.ApplyResources(button_IPBroadcast_Delete, "button_IPBroadcast_Delete");
            button_IPBroadcast_Delete.Name = "button_IPBroadcast_Delete";
            button_IPBroadcast_Delete.UseVisualStyleBackColor = true;
            button_IPBroadcast_Delete.Click += button_IPBroadcast_Delete_Click;
            // 
            // button_IPBroadcast_Edit
            // 
            resources.ApplyResources(button_IPBroadcast_Edit, "button_IPBroadcast_Edit");
            button_IPBroadcast_Edit.Name = "button_IPBroadcast_Edit";
            button_IPBroadcast_Edit.UseVisualStyleBackColor = true;
            button_IPBroadcast_Edit.Click += button_IPBroadcast_Edit_Click;
            // 
            // listBox_IPBroadcast
            // 
            listBox_IPBroadcast.FormattingEnabled = true;
            resources.ApplyResources(listBox_IPBroadcast, "listBox_IPBroadcast");
            listBox_IPBroadcast.Name = "listBox_IPBroadcast";
            listBox_IPBroadcast.SelectedIndexChanged += SelectedIndexChanged;
            // 
            // button_IPBroadcast_Add
            // 
            resources.ApplyResources(button_IPBroadcast_Add, "button_IPBroadcast_Add");
            button_IPBroadcast_Add.Name = "button_IPBroadcast_Add";
            button_IPBroadcast_Add.UseVisualStyleBackColor = true;
            button_IPBroadcast_Add.Click += button_IPBroadcast_Add_Click;
            // 
            // tabPage_IP_Unicast
            // 
            tabPage_IP_Unicast.Controls.Add(label_IP_Unicast);
            tabPage_IP_Unicast.Controls.Add(button_IPUnicast_Delete);
            tabPage_IP_Unicast.Controls.Add(button_IPUnicast_Edit);
            tabPage_IP_Unicast.Controls.Add(listBox_IPList);
            tabPage_IP_Unicast.Controls.Add(button_IPUnicast_Add);
            resources.ApplyResources(tabPage_IP_Unicast, "tabPage_IP_Unicast");
            tabPage_IP_Unicast.Name = "tabPage_IP_Unicast";
            tabPage_IP_Unicast.UseVisualStyleBackColor = true;
            // 
            // label_IP_Unicast
            // 
            resources.ApplyResources(label_IP_Unicast, "label_IP_Unicast");
            label_IP_Unicast.Name = "label_IP_Unicast";
            // 
            // button_IPUnicast_Delete
            // 
            resources.ApplyResources(button_IPUnicast_Delete, "button_IPUnicast_Delete");
            button_IPUnicast_Delete.Name = "button_IPUnicast_Delete";
            button_IPUnicast_Delete.UseVisualStyleBackColor = true;
            button_IPUnicast_Delete.Click += button_IPUnicast_Delete_Click;
            // 
            // button_IPUnicast_Edit
            // 
            resources.ApplyResources(button_IPUnicast_Edit, "button_IPUnicast_Edit");
            button_IPUnicast_Edit.Name = "button_IPUnicast_Edit";
            button_IPUnicast_Edit.UseVisualStyleBackColor = true;
            button_IPUnicast_Edit.Click += button_IPUnicast_Edit_Click;
            // 
            // listBox_IPList
            // 
            listBox_IPList.FormattingEnabled = true;
            resources.ApplyResources(listBox_IPList, "listBox_IPList");
            listBox_IPList.Name = "listBox_IPList";
            listBox_IPList.SelectedIndexChanged += SelectedIndexChanged;
            // 
            // button_IPUnicast_Add
            // 
            resources.ApplyResources(button_IPUnicast_Add, "button_IPUnicast_Add");
            button_IPUnicast_Add.Name = "button_IPUnicast_Add";
            button_IPUnicast_Add.UseVisualStyleBackColor = true;
            button_IPUnicast_Add.Click += button_IPUnicast_Add_Click;
            // 
            // tabPage_Agent
            // 
            tabPage_Agent.Controls.Add(numericUpDown_AgentPortNo);
            tabPage_Agent.Controls.Add(label2);
            tabPage_Agent.Controls.Add(groupBox_Agent);
            resources.ApplyResources(tabPage_Agent, "tabPage_Agent");
            tabPage_Agent.Name = "tabPage_Agent";
            tabPage_Agent.UseVisualStyleBackColor = true;
            // 
            // numericUpDown_AgentPortNo
            // 
            resources.ApplyResources(numericUpDown_AgentPortNo, "numericUpDown_AgentPortNo");
            numericUpDown_AgentPortNo.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            numericUpDown_AgentPortNo.Name = "numericUpDown_AgentPortNo";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // groupBox_Agent
            // 
            groupBox_Agent.Controls.Add(listView_AgentBroadcast);
            groupBox_Agent.Controls.Add(button_Agent_Delete);
            groupBox_Agent.Controls.Add(button_Agent_Edit);
            groupBox_Agent.Controls.Add(button_Agent_Add);
            resources.ApplyResources(groupBox_Agent, "groupBox_Agent");
            groupBox_Agent.Name = "groupBox_Agent";
            groupBox_Agent.TabStop = false;
            // 
            // listView_AgentBroadcast
            // 
            listView_AgentBroadcast.Columns.AddRange(new ColumnHeader[] { agentAddress, Status });
            listView_AgentBroadcast.FullRowSelect = true;
            listView_AgentBroadcast.HideSelection = false;
            resources.ApplyResources(listView_AgentBroadcast, "listView_AgentBroadcast");
            listView_AgentBroadcast.MultiSelect = false;
            listView_AgentBroadcast.Name = "listView_AgentBroadcast";
            listView_AgentBroadcast.UseCompatibleStateImageBehavior = false;
            listView_AgentBroadcast.View = View.Details;
            listView_AgentBroadcast.SelectedIndexChanged += SelectedIndexChanged;
            // 
            // agentAddress
            // 
            resources.ApplyResources(agentAddress, "agentAddress");
            // 
            // Status
            // 
            resources.ApplyResources(Status, "Status");
            // 
            // button_Agent_Delete
            // 
            resources.ApplyResources(button_Agent_Delete, "button_Agent_Delete");
            button_Agent_Delete.Name = "button_Agent_Delete";
            button_Agent_Delete.UseVisualStyleBackColor = true;
            button_Agent_Delete.Click += button_Agent_Delete_Click;
            // 
            // button_Agent_Edit
            // 
            resources.ApplyResources(button_Agent_Edit, "button_Agent_Edit");
            button_Agent_Edit.Name = "button_Agent_Edit";
            button_Agent_Edit.UseVisualStyleBackColor = true;
            button_Agent_Edit.Click += button_Agent_Edit_Click;
            // 
            // button_Agent_Add
            // 
            resources.ApplyResources(button_Agent_Add, "button_Agent_Add");
            button_Agent_Add.Name = "button_Agent_Add";
            button_Agent_Add.UseVisualStyleBackColor = true;
            button_Agent_Add.Click += button_Agent_Add_Click;
            // 
            // tabPage_Schedule
            // 
            tabPage_Schedule.Controls.Add(label_Schedule);
            tabPage_Schedule.Controls.Add(button_Schedule_Delete);
            tabPage_Schedule.Controls.Add(button_Schedule_Edit);
            tabPage_Schedule.Controls.Add(listBox_Schedule);
            tabPage_Schedule.Controls.Add(button_Schedule_Add);
            resources.ApplyResources(tabPage_Schedule, "tabPage_Schedule");
            tabPage_Schedule.Name = "tabPage_Schedule";
            tabPage_Schedule.UseVisualStyleBackColor = true;
            // 
            // label_Schedule
            // 
            resources.ApplyResources(label_Schedule, "label_Schedule");
            label_Schedule.Name = "label_Schedule";
            // 
            // button_Schedule_Delete
            // 
            resources.ApplyResources(button_Schedule_Delete, "button_Schedule_Delete");
            button_Schedule_Delete.Name = "button_Schedule_Delete";
            button_Schedule_Delete.UseVisualStyleBackColor = true;
            button_Schedule_Delete.Click += button_Schedule_Delete_Click;
            // 
            // button_Schedule_Edit
            // 
            resources.ApplyResources(button_Schedule_Edit, "button_Schedule_Edit");
            button_Schedule_Edit.Name = "button_Schedule_Edit";
            button_Schedule_Edit.UseVisualStyleBackColor = true;
            button_Schedule_Edit.Click += button_Schedule_Edit_Click;
            // 
            // listBox_Schedule
            // 
            listBox_Schedule.FormattingEnabled = true;
            resources.ApplyResources(listBox_Schedule, "listBox_Schedule");
            listBox_Schedule.Name = "listBox_Schedule";
            listBox_Schedule.SelectedIndexChanged += SelectedIndexChanged;
            // 
            // button_Schedule_Add
            // 
            resources.ApplyResources(button_Schedule_Add, "button_Schedule_Add");
            button_Schedule_Add.Name = "button_Schedule_Add";
            button_Schedule_Add.UseVisualStyleBackColor = true;
            button_Schedule_Add.Click += button_Schedule_Add_Click;
            // 
            // button_OK
            // 
            resources.ApplyResources(button_OK, "button_OK");
            button_OK.Name = "button_OK";
            button_OK.UseVisualStyleBackColor = true;
            button_OK.Click += button_OK_Click;
            // 
            // button_Cancel
            // 
            button_Cancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(button_Cancel, "button_Cancel");
            button_Cancel.Name = "button_Cancel";
            button_Cancel.UseVisualStyleBackColor = true;
            // 
            // Form_SearchSetting
            // 
            AcceptButton = button_OK;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(button_Cancel);
            Controls.Add(button_OK);
            Controls.Add(tabControl_SearchSetting);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Form_SearchSetting";
            FormClosing += Form_SearchSetting_FormClosing;
            tabControl_SearchSetting.ResumeLayout(false);
            tabPage_General.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            tabPage_IP_Broadcast.ResumeLayout(false);
            tabPage_IP_Broadcast.PerformLayout();
            tabPage_IP_Unicast.ResumeLayout(false);
            tabPage_IP_Unicast.PerformLayout();
            tabPage_Agent.ResumeLayout(false);
            ((ISupportInitialize)numericUpDown_AgentPortNo).EndInit();
            groupBox_Agent.ResumeLayout(false);
            tabPage_Schedule.ResumeLayout(false);
            tabPage_Schedule.PerformLayout();
            ResumeLayout(false);
        }
    }


}
