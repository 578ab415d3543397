/*
 * Binds the device-log page of the configuration form to `Form_Configuration.Config`: it builds
 * its controls, loads them from `SectionDeviceLog` and `SectionDeviceLogSchedule`, and writes each
 * edit straight back into those sections. The To-address list box is kept index-aligned with the
 * shared `UserControlSummary.DeviceLogToAddresses` list, so every add, edit, delete and reload
 * changes both at the same positions. Schedules pass through modal dialogs and are stored only
 * when all of them pass validation. The "send device log" checkbox switches the whole page on or
 * off. The paper-jam and jam-count boxes mirror each other, and the consumables box follows its
 * two sub-boxes. A parent-notify hook moves focus to the scroll panel so that it receives wheel
 * input.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using BelriRo.Gui.Forms;
using BelriRo.Gui.Strings;
using BelriRo.Utils.APPLib.Ini;


namespace BelriRo.Gui.ConfigurationPanels
{
    public class UserControlDeviceLog : UserControl
    {
        #region [Constants]
        /// <summary>
        /// Win32 message a child window sends its parent when it is created, destroyed or clicked;
        /// `WndProc` watches for it.
        /// </summary>
        private const int WM_PARENTNOTIFY = 0x210;
        #endregion

        #region [fields]
        /// <summary>
        /// Designer component container, released in `Dispose` when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private CheckBox checkBox_LofInf_Consumables_ReplaceCount;
        private CheckBox checkBox_LogInf_Consumables;
        private CheckBox checkBox_LogInf_PaperJams;
        private CheckBox checkBox_LogInf_ErrHist;
        private CheckBox checkBox_LogInf_JamCount;
        private ComboBox comboBox_LogFormat;
        private Button button_EmailOption_Edit;
        private Button button_EmailOption_Add;
        private Button button_EmailOption_Delete;
        /// <summary>
        /// Its items must stay at the same indices as `UserControlSummary.DeviceLogToAddresses`,
        /// because edits and deletes address both lists by the list box's selected index.
        /// </summary>
        private ListBox listBox_ToAddress;
        private Label label17;
        private Panel panel_DeviceLog;
        /// <summary>
        /// Master switch: its `CheckedChanged` handler writes `SectionDeviceLog.Enable` and enables
        /// or disables every other control on the panel.
        /// </summary>
        private CheckBox checkBox_SendDeviceLog;
        private Label label28;
        private TextBox textBox_FromAddress;
        private Label label15;
        private CheckBox checkBox_LofInf_ConsumablesMeter;
        private CheckBox checkBox_LogInf_Status;
        private Label label_EmailOption;
        private Button button_Schedule_Edit;
        private Button button_Schedule_Delete;
        private Label label_Schedule;
        private Button button_Schedule_Add;
        /// <summary>
        /// Unlike the other controls this one is protected internal, so code elsewhere in the
        /// assembly can reach it; each item is a `ConfigurationScheduleWrapper`.
        /// </summary>
        protected internal ListBox listBox_Schedule;
        private Label label_LogOption;
        private Label label1;
        #endregion

        #region [Constructor & Destructor]
        /// <summary>
        /// Constructor
        /// </summary>
        public UserControlDeviceLog()
        {
            // In Proxy mode the constructor returns before InitializeComponent, so every child
            // control field stays null and nothing on this panel is built.
            if(CommonUtil.GetMode() == CommonUtil.Mode.Proxy)
            {
                return;
            }

            // `InitializeComponent` sets the master checkbox to checked before its handler is
            // attached, so building the controls raises no enable or disable pass.
            InitializeComponent();

            // The configuration is not read when the control is hosted by the designer.
            if(!IsInDesignMode)
            {
                InitDeviceLogSettings();
            }

            // After loading, no list item is selected, so this turns Edit and Delete off. It is
            // needed when `Enable` is true in the config: the master checkbox then keeps its
            // designer value, no `CheckedChanged` fires, and those buttons would otherwise stay
            // on.
            SetEditDeleteButtonStatus();
        }
        #endregion

        #region [properties]
        /// <summary>
        /// `DesignMode` is still false inside a constructor, so the `LicenseManager` usage-mode
        /// check is what detects the designer during construction.
        /// </summary>
        protected bool IsInDesignMode
        {
            get
            {
                return DesignMode || LicenseManager.UsageMode == LicenseUsageMode.Designtime;
            }

        }

        #endregion

        #region[Events]

        /// <summary>
        /// Event Handler when Send Log checkbox status is changed
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        void checkBox_SendDeviceLog_CheckedChanged(object sender, EventArgs e)
        {
            // Runs on user clicks and also when `InitDeviceLogSettings` changes the checkbox from
            // its designer default of checked.
            SetDeviceLogGuiEnabled(checkBox_SendDeviceLog.Checked);
        }

        /// <summary>
        /// Event Handler when From Address textbox text is changed
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        void textBox_FromAddress_TextChanged(object sender, EventArgs e)
        {
            // Runs on every keystroke and also when `InitDeviceLogSettings` assigns the text, so
            // the stored sender address follows the box character by character.
            Form_Configuration.Config.SectionDeviceLog.CheckAndSet(_ => _.EmailFrom, textBox_FromAddress.Text);
        }

        /// <summary>
        /// Set GUI in Schedule and EmailOption group enabled
        /// </summary>
        /// <param name="enable">true/false</param>
        void SetDeviceLogGuiEnabled(bool enable)
        {
            // The flag is written before the controls change, so the stored setting follows the
            // checkbox even if a later control update throws.
            Form_Configuration.Config.SectionDeviceLog.Enable = enable;

            label15.Enabled = enable;
            label17.Enabled = enable;
            label28.Enabled = enable;
            label_Schedule.Enabled = enable;
            label_LogOption.Enabled = enable;
            label_EmailOption.Enabled = enable;

            textBox_FromAddress.Enabled = enable;
            listBox_Schedule.Enabled = enable;
            listBox_ToAddress.Enabled = enable;


            button_Schedule_Add.Enabled = enable;
            button_Schedule_Edit.Enabled = enable;
            button_Schedule_Delete.Enabled = enable;
            button_EmailOption_Add.Enabled = enable;
            button_EmailOption_Edit.Enabled = enable;
            button_EmailOption_Delete.Enabled = enable;

            checkBox_LogInf_Status.Enabled = enable;
            checkBox_LofInf_ConsumablesMeter.Enabled = enable;
            checkBox_LofInf_Consumables_ReplaceCount.Enabled = enable;
            checkBox_LogInf_Consumables.Enabled = enable;
            checkBox_LogInf_ErrHist.Enabled = enable;
            checkBox_LogInf_JamCount.Enabled = enable;
            checkBox_LogInf_PaperJams.Enabled = enable;

            comboBox_LogFormat.Enabled = enable;

            // Enabling everything above also turned on Edit and Delete. These are recalculated so
            // they stay off while their list has no selection. When disabling, they simply stay
            // off.
            if(enable)
            {
                SetEditDeleteButtonStatus();
            }
        }

        /// <summary>
        /// Set Edit/Delete button enable by tof selected item existing
        /// </summary>
        private void SetEditDeleteButtonStatus()
        {
            // Edit and Delete in each group depend only on whether that group's list has at least
            // one selected item.
            button_Schedule_Edit.Enabled = listBox_Schedule.SelectedItems.Count > 0;
            button_Schedule_Delete.Enabled = listBox_Schedule.SelectedItems.Count > 0;

            button_EmailOption_Edit.Enabled = listBox_ToAddress.SelectedItems.Count > 0;
            button_EmailOption_Delete.Enabled = listBox_ToAddress.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Event Handler when Add button in Schedule group is pushed
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        void button_Schedule_Add_Click(object sender, EventArgs e)
        {
            // A new wrapper around an empty schedule is edited in the dialog, together with the
            // current stored schedule list. Only the dialog's `ScheduleGuiCopy` is added, and only
            // after OK.
            using (var dlg = new Form_DevLogSchedule(new ConfigurationScheduleWrapper(new ConfigurationSchedule()),
                                                     Form_Configuration.Config.SectionDeviceLogSchedule))
            {
                if(dlg.ShowDialog() == DialogResult.OK)
                {
                    listBox_Schedule.Items.Add(dlg.ScheduleGuiCopy);
                    // The list box is the source for the stored schedules, so the configuration is
                    // rebuilt from all of its items after each change.
                    UpdateConfigSchedule();
                }
            }

            SetEditDeleteButtonStatus();
        }

        /// <summary>
        /// Event Handler when Edit button in Schedule group is pushed
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        void button_Schedule_Edit_Click(object sender, EventArgs e)
        {
            // Guard for a call with nothing selected; the dialog needs the selected wrapper.
            if(listBox_Schedule.SelectedItems.Count == 0)
            {
                return;
            }

            using (var dlg = new Form_DevLogSchedule(listBox_Schedule.SelectedItem as ConfigurationScheduleWrapper,
                                                     Form_Configuration.Config.SectionDeviceLogSchedule, true))
            {
                if(dlg.ShowDialog() == DialogResult.OK)
                {
                    // The selected row is replaced with the dialog's copy, and only on OK; on
                    // cancel the list item is left as it was.
                    listBox_Schedule.Items[listBox_Schedule.SelectedIndex] = dlg.ScheduleGuiCopy;
                    UpdateConfigSchedule();
                }
            }
        }

        /// <summary>
        /// Event Handler when Delete button in Schedule group is pushed
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        void button_Schedule_Delete_Click(object sender, EventArgs e)
        {
            // The user must answer Yes in the warning dialog; any other result leaves the list
            // unchanged.
            using(Form_Message_Warning msg = new Form_Message_Warning(StringTable_Main.Warning_DeleteSchedule, "BelriRo Tool", false))
            {
                if(msg.ShowDialog() != DialogResult.Yes)
                {
                    return;
                }
            }

            // Assumes a selected item, which the button's enabled state guarantees because it is
            // off while nothing is selected.
            listBox_Schedule.Items.RemoveAt(listBox_Schedule.SelectedIndex);
            UpdateConfigSchedule();

            SetEditDeleteButtonStatus();
            listBox_Schedule.Focus();
        }

        /// <summary>
        /// Event Handler when Add button in Email to group is pushed
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        void button_EmailOption_Add_Click(object sender, EventArgs e)
        {
            // Add mode opens with an empty address. The dialog receives the current addresses and
            // may return several new ones in `AddListEmail`.
            using (var dlg = new Form_InputEmail(Form_InputEmail.InputMode.Add, ""))
            {
                dlg.StartPosition = FormStartPosition.CenterParent;
                dlg.OldListEmail = GetListData.GetListBoxData(listBox_ToAddress);

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    foreach (var addEntry in dlg.AddListEmail)
                    {
                        // Each new address is appended to the list box and to the shared list in
                        // the same order, so the two lists stay index-aligned.
                        listBox_ToAddress.Items.Add(addEntry);
                        UserControlSummary.DeviceLogToAddresses.Add(addEntry);

                        // Rebuilds and stores the whole To list from the list box; it is called
                        // once per added entry.
                        remake_EmailTo();
                    }
                }
            }

            SetEditDeleteButtonStatus();
        }

        /// <summary>
        /// Event Handler when Edit button in Email to group is pushed
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        void button_EmailOption_Edit_Click(object sender, EventArgs e)
        {
            string curAddress = listBox_ToAddress.Items[listBox_ToAddress.SelectedIndices[0]].ToString();
            if(listBox_ToAddress.SelectedItems.Count <= 0)
            {
                return;
            }

            using (var dlg = new Form_InputEmail(Form_InputEmail.InputMode.Edit, curAddress))
            {
                dlg.StartPosition = FormStartPosition.CenterParent;
                dlg.OldListEmail = GetListData.GetListBoxData(listBox_ToAddress);

                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                var editAddress = dlg.InputAddress;
                listBox_ToAddress.BeginUpdate();
                // The list box and the shared list are updated at the same index, and
                // `BeginUpdate`/`EndUpdate` hold off repainting between the two writes.
                listBox_ToAddress.Items[listBox_ToAddress.SelectedIndices[0]] = editAddress;
                UserControlSummary.DeviceLogToAddresses[listBox_ToAddress.SelectedIndices[0]] = editAddress;
                listBox_ToAddress.EndUpdate();

                remake_EmailTo();
            }
        }

        /// <summary>
        /// Event Handler when Delete button in Email to group is pushed
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        void button_EmailOption_Delete_Click(object sender, EventArgs e)
        {
            using (Form_Message_Warning msg = new Form_Message_Warning(StringTable_Main.Warning_DeleteEmail, "BelriRo Tool", false))
            {
                if (msg.ShowDialog() != DialogResult.Yes)
                {
                    return;
                }
            }

            listBox_ToAddress.BeginUpdate();

            // Handles multiple selection. Each pass removes the entry at the lowest selected
            // index, reading that index from the shared list before the list box changes, and
            // stops when `SelectedIndex` is -1. If rows 1 and 3 are selected, row 1 goes first,
            // then the old row 3, now at index 2.
            while (listBox_ToAddress.SelectedIndex > -1)
            {
                UserControlSummary.DeviceLogToAddresses.RemoveAt(listBox_ToAddress.SelectedIndex);
                listBox_ToAddress.Items.RemoveAt(listBox_ToAddress.SelectedIndex);
            }

            listBox_ToAddress.EndUpdate();

            // The stored To list is rebuilt once, after all removals.
            remake_EmailTo();

            SetEditDeleteButtonStatus();
            listBox_ToAddress.Focus();
        }

        /// <summary>
        /// Event Handler when Status checkbox in Log information group is clicked
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        void checkBox_LogInf_Status_CheckedChanged(object sender, EventArgs e)
        {
            Form_Configuration.Config.SectionDeviceLog.LogitemStatus = checkBox_LogInf_Status.Checked;
        }

        /// <summary>
        /// Event Handler when Paper Jams checkbox in Log information group is checked
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        void checkBox_LogInf_PaperJams_CheckedChanged(object sender, EventArgs e)
        {
            // Paper jams and jam count mirror each other. Setting the other box raises its
            // handler, which assigns back the value this box already has; an unchanged `Checked`
            // raises no further event, so the exchange stops after one step and both config flags
            // end up equal.
            checkBox_LogInf_JamCount.Checked = checkBox_LogInf_PaperJams.Checked;
            Form_Configuration.Config.SectionDeviceLog.LogitemPaperJams = checkBox_LogInf_PaperJams.Checked;
        }

        /// <summary>
        /// Event Handler when Jam Count checkbox in Log information group is checked
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        void checkBox_LogInf_JamCount_CheckedChanged(object sender, EventArgs e)
        {
            checkBox_LogInf_PaperJams.Checked = checkBox_LogInf_JamCount.Checked;
            Form_Configuration.Config.SectionDeviceLog.LogitemJamCount = checkBox_LogInf_JamCount.Checked;
        }

        /// <summary>
        /// Event Handler when ErrorHistory checkbox in Log information group is clicked
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        void checkBox_LogInf_ErrHist_CheckedChanged(object sender, EventArgs e)
        {
            Form_Configuration.Config.SectionDeviceLog.LogitemErrorHistories = checkBox_LogInf_ErrHist.Checked;
        }

        /// <summary>
        /// Event Handler when selection of Device Log format combobox is changed
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        void comboBox_LogFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 means XML and anything else means CSV. This must match the mapping at load
            // and the order of the combo items, XML first.
            Form_Configuration.Config.SectionDeviceLog.LogFormat = comboBox_LogFormat.SelectedIndex == 0 ? DeviceLogFormat.Xml : DeviceLogFormat.Csv;
        }

        /// <summary>
        /// Initialize log settings widget from config file
        /// </summary>
        /// <returns>Success: 0, Failure: -1</returns>
        public int InitDeviceLogSettings()
        {
            // Nothing below sets `result` to another value, so the method returns 0 on every path
            // that completes.
            int result = 0; // Success

            // send log settings
            checkBox_SendDeviceLog.Checked = Form_Configuration.Config.SectionDeviceLog.Enable;
            textBox_FromAddress.Text = Form_Configuration.Config.SectionDeviceLog.EmailFrom;

            checkBox_LogInf_Status.Checked = Form_Configuration.Config.SectionDeviceLog.LogitemStatus;

            // The parent consumables box shows checked when either sub-item is stored as on. For
            // example, meter true and replace false gives parent checked, meter checked and
            // replace-count unchecked.
            if(Form_Configuration.Config.SectionDeviceLog.LogitemConsumableMeter || Form_Configuration.Config.SectionDeviceLog.LogitemConsumableReplace)
            {
                checkBox_LogInf_Consumables.Checked = true;
            }
            else
            {
                checkBox_LogInf_Consumables.Checked = false;
            }
            checkBox_LofInf_ConsumablesMeter.Checked = Form_Configuration.Config.SectionDeviceLog.LogitemConsumableMeter;
            checkBox_LofInf_Consumables_ReplaceCount.Checked = Form_Configuration.Config.SectionDeviceLog.LogitemConsumableReplace;

            // Because the two jam boxes mirror each other through their handlers, the assignment
            // below decides both. With `LogitemPaperJams` true and `LogitemJamCount` false, both
            // boxes and both stored flags end up false.
            if(Form_Configuration.Config.SectionDeviceLog.LogitemPaperJams)
            {
                checkBox_LogInf_PaperJams.Checked = true;
                checkBox_LogInf_JamCount.Checked = true;
            }
            else
            {
                checkBox_LogInf_PaperJams.Checked = false;
                checkBox_LogInf_JamCount.Checked = false;
            }

            checkBox_LogInf_JamCount.Checked = Form_Configuration.Config.SectionDeviceLog.LogitemJamCount;
            checkBox_LogInf_ErrHist.Checked = Form_Configuration.Config.SectionDeviceLog.LogitemErrorHistories;

            // Setting `SelectedIndex` raises `SelectedIndexChanged`, which writes the same format
            // back to the section.
            comboBox_LogFormat.SelectedIndex = Form_Configuration.Config.SectionDeviceLog.LogFormat == DeviceLogFormat.Xml ? 0 : 1;

            // Both lists are cleared before refilling, so calling this method again does not
            // duplicate entries.
            listBox_Schedule.Items.Clear();
            Form_Configuration.Config.SectionDeviceLogSchedule.ForEach(delegate(ConfigurationSchedule schedule)
                                                                        {
                                                                            ConfigurationScheduleWrapper scheduleGui = new ConfigurationScheduleWrapper(schedule);
                                                                            listBox_Schedule.Items.Add(scheduleGui);
                                                                        });

            listBox_ToAddress.Items.Clear();
            // The shared list is refilled in the same order as the list box, which restores the
            // index alignment that edit and delete depend on.
            UserControlSummary.DeviceLogToAddresses.Clear();
            foreach (string strAddress in Form_Configuration.Config.SectionDeviceLog.EmailTo)
            {
                listBox_ToAddress.Items.Add(strAddress);
                UserControlSummary.DeviceLogToAddresses.Add(strAddress);
            }

            return result;
        }

        /// <summary>
        /// Update schedule setting in current configuration if input schedule settings are valid. Otherwise not changing
        /// </summary>
        void UpdateConfigSchedule()
        {
             // Collects the `ConfigSchedule` of every wrapper in list order to form the candidate
             // stored list.
             List<ConfigurationSchedule> schedules = (listBox_Schedule.Items.Cast<ConfigurationScheduleWrapper>().Select(x => x.ConfigSchedule)).ToList();

            string errorItem = string.Empty;
            // Validation is all-or-nothing. If any schedule's `CheckSectionSetting` returns a
            // nonzero value, the stored list keeps its previous contents, even though the list box
            // already shows the change.
            if (schedules.FindIndex(item => item.CheckSectionSetting(ref errorItem) != 0) >= 0)
            {
                return;
            }

             Form_Configuration.Config.SectionDeviceLogSchedule = schedules;
        }

        /// <summary>
        /// Remake EmailTo property and save configuration settings
        /// </summary>
        void remake_EmailTo()
        {
            // The list box is the source of truth: the To list is rebuilt from its items in
            // display order, converting each with `ToString`.
            List<string> listTo = new List<string>();
            foreach(object o in listBox_ToAddress.Items)
            {
                listTo.Add(o.ToString());
            }

            Form_Configuration.Config.SectionDeviceLog.CheckAndSet(_ => _.EmailTo, listTo);
        }

        /// <summary>
        /// Check if email address in email from is empty
        /// </summary>
        /// <returns>Success: true, Failure: false</returns>
        internal bool textBox_Address_Length()
        {
            // Passes when sending is off or the sender address is non-empty. Unchecked gives true
            // whatever the text; checked with "" gives false.
            return !checkBox_SendDeviceLog.Checked || !(textBox_FromAddress.Text.Length < 1);
        }

        /// <summary>
        /// Check form of email address in email from
        /// </summary>
        /// <returns>Success: true, Failure: false</returns>
        internal bool textBox_Address_Format()
        {
            bool result = true;

            if(checkBox_SendDeviceLog.Checked &&
               !Regex.IsMatch(textBox_FromAddress.Text, @"\A[a-zA-Z0-9._%+-]+@[a-zA-Z0-9.-]+\.[a-zA-Z0-9-]+\z"))
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Event Handler when information listbox is selected
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void listBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shared by both list boxes; a selection change in either one recalculates all four
            // Edit and Delete buttons.
            SetEditDeleteButtonStatus();
        }

        /// <summary>
        /// Event Handler when Oils/Rollers/Belts checkbox in Log information group is clicked
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void checkBox_LogInf_Consumables_Click(object sender, EventArgs e)
        {
            // Shared by the parent consumables box and its two sub-boxes. A click on the parent
            // copies its state to both children. Then, for any of the three, the children's states
            // are stored and the parent is recalculated as checked when at least one child is
            // checked.
            if(((CheckBox)sender).Name == checkBox_LogInf_Consumables.Name)
            {
                checkBox_LofInf_ConsumablesMeter.Checked = checkBox_LogInf_Consumables.Checked;
                checkBox_LofInf_Consumables_ReplaceCount.Checked = checkBox_LogInf_Consumables.Checked;
            }

            // `Click` is used instead of `CheckedChanged`, so the programmatic assignments during
            // loading do not reach this code. By the time `Click` fires, the clicked box's
            // `Checked` already shows its new state.
            Form_Configuration.Config.SectionDeviceLog.LogitemConsumableMeter = checkBox_LofInf_ConsumablesMeter.Checked;
            Form_Configuration.Config.SectionDeviceLog.LogitemConsumableReplace = checkBox_LofInf_Consumables_ReplaceCount.Checked;

            if(checkBox_LofInf_ConsumablesMeter.Checked || checkBox_LofInf_Consumables_ReplaceCount.Checked)
            {
                checkBox_LogInf_Consumables.Checked = true;
            }
            else
            {
                checkBox_LogInf_Consumables.Checked = false;
            }
        }

        /// <summary>
        /// Event handler for Mouse Wheel
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">MouseEventArgs</param>
        private void panel_DeviceLog_MouseWheel(object sender, MouseEventArgs e)
        {
            // Acts only while the vertical scrollbar is shown, and skips the case where the panel
            // is already at the top and the wheel turns upward (positive `Delta`).
            if(panel_DeviceLog.VerticalScroll.Visible)//垂直スクロールが表示されているか。
            {
                if((panel_DeviceLog.VerticalScroll.Value != 0) || (e.Delta <= 0))
                {//スクロール量が最上部(0)じゃないor下方向にスクロールしている。
                    if(e.Delta >= 0)
                    {//マウスホイールが上方向
                        //マウスホイールが上に動いた量を小さくする
                        panel_DeviceLog.VerticalScroll.Value += 10;
                        //再描画
                        panel_DeviceLog.Refresh();
                        panel_DeviceLog.Invalidate();
                        panel_DeviceLog.Update();
                    }
                }
            }
        }

        /// <summary>
        /// 元のウィンドウ プロシージャを呼び出す。
        /// (コントロールの上でホイールすると下になんか色々来るからそれを抑制する。)
        /// 各ControlのParentControlに Messageが投げられてるっぽい
        /// TOP⇒FORM⇒TABCONTROL⇒TABPAGE⇒PANEL⇒USERCONTROL⇒OPERATION⇒COMBOBOX...
        /// </summary>
        /// <param name="m">Message</param>
        protected override void WndProc(ref Message m)
        {
            if(m.Msg == WM_PARENTNOTIFY)
            {
                // Wheel input goes to the focused control, so moving focus to the panel when a
                // child is clicked lets its `MouseWheel` handler run.
                panel_DeviceLog.Focus(); //ここでParentにメッセージ届いたらフォーカス飛ばす
            }
            // The message is always passed on to the base procedure, so normal child-notification
            // handling is kept.
            base.WndProc(ref m);
        }
        #endregion

        #region [IDisposable Support]
        /// <summary>
        /// Clean up used resource
        /// </summary>
        /// <param name="disposing">resource in using</param>
        protected override void Dispose(bool disposing)
        {
            // Managed resources are released only on an explicit dispose, not when the call comes
            // from finalization.
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region [InitializeComponent]
        /// <summary>
        /// Initialize component
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlDeviceLog));
            checkBox_LofInf_Consumables_ReplaceCount = new CheckBox();
            checkBox_LogInf_Consumables = new CheckBox();
            checkBox_LogInf_PaperJams = new CheckBox();
            checkBox_LogInf_ErrHist = new CheckBox();
            checkBox_LogInf_JamCount = new CheckBox();
            comboBox_LogFormat = new ComboBox();
            button_EmailOption_Edit = new Button();
            button_EmailOption_Add = new Button();
            button_EmailOption_Delete = new Button();
            listBox_ToAddress = new ListBox();
            label17 = new Label();
            panel_DeviceLog = new Panel();
            label1 = new Label();
            label_LogOption = new Label();
            checkBox_LofInf_ConsumablesMeter = new CheckBox();
            textBox_FromAddress = new TextBox();
            checkBox_LogInf_Status = new CheckBox();
            label_EmailOption = new Label();
            label28 = new Label();
            button_Schedule_Edit = new Button();
            button_Schedule_Delete = new Button();
            label_Schedule = new Label();
            button_Schedule_Add = new Button();
            label15 = new Label();
            listBox_Schedule = new ListBox();
            checkBox_SendDeviceLog = new CheckBox();
            panel_DeviceLog.SuspendLayout();
            SuspendLayout();
            // 
            // checkBox_LofInf_Consumables_ReplaceCount
            // 
            resources.ApplyResources(checkBox_LofInf_Consumables_ReplaceCount, "checkBox_LofInf_Consumables_ReplaceCount");
            checkBox_LofInf_Consumables_ReplaceCount.Name = "checkBox_LofInf_Consumables_ReplaceCount";
            checkBox_LofInf_Consumables_ReplaceCount.UseVisualStyleBackColor = true;
            checkBox_LofInf_Consumables_ReplaceCount.Click += new EventHandler(checkBox_LogInf_Consumables_Click);
            // 
            // checkBox_LogInf_Consumables
            // 
            resources.ApplyResources(checkBox_LogInf_Consumables, "checkBox_LogInf_Consumables");
            checkBox_LogInf_Consumables.Name = "checkBox_LogInf_Consumables";
            checkBox_LogInf_Consumables.UseVisualStyleBackColor = true;
            checkBox_LogInf_Consumables.Click += new EventHandler(checkBox_LogInf_Consumables_Click);
            // 
            // checkBox_LogInf_PaperJams
            // 
            resources.ApplyResources(checkBox_LogInf_PaperJams, "checkBox_LogInf_PaperJams");
            checkBox_LogInf_PaperJams.Name = "checkBox_LogInf_PaperJams";
            checkBox_LogInf_PaperJams.UseVisualStyleBackColor = true;
            checkBox_LogInf_PaperJams.CheckedChanged += new EventHandler(checkBox_LogInf_PaperJams_CheckedChanged);
            // 
            // checkBox_LogInf_ErrHist
            // 
            resources.ApplyResources(checkBox_LogInf_ErrHist, "checkBox_LogInf_ErrHist");
            checkBox_LogInf_ErrHist.Name = "checkBox_LogInf_ErrHist";
            checkBox_LogInf_ErrHist.UseVisualStyleBackColor = true;
            checkBox_LogInf_ErrHist.CheckedChanged += new EventHandler(checkBox_LogInf_ErrHist_CheckedChanged);
            // 
            // checkBox_LogInf_JamCount
            // 
            resources.ApplyResources(checkBox_LogInf_JamCount, "checkBox_LogInf_JamCount");
            checkBox_LogInf_JamCount.Name = "checkBox_LogInf_JamCount";
            checkBox_LogInf_JamCount.UseVisualStyleBackColor = true;
            checkBox_LogInf_JamCount.CheckedChanged += new EventHandler(checkBox_LogInf_JamCount_CheckedChanged);
            // 
            // comboBox_LogFormat
            // 
            comboBox_LogFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(comboBox_LogFormat, "comboBox_LogFormat");
            comboBox_LogFormat.FormattingEnabled = true;
            comboBox_LogFormat.Items.AddRange(new object[] {
            resources.GetString("comboBox_LogFormat.Items"),
            resources.GetString("comboBox_LogFormat.Items1")});
            comboBox_LogFormat.Name = "comboBox_LogFormat";
            comboBox_LogFormat.Tag = "";
            comboBox_LogFormat.SelectedIndexChanged += new EventHandler(comboBox_LogFormat_SelectedIndexChanged);
            // 
            // button_EmailOption_Edit
            // 
            resources.ApplyResources(button_EmailOption_Edit, "button_EmailOption_Edit");
            button_EmailOption_Edit.Name = "button_EmailOption_Edit";
            button_EmailOption_Edit.UseVisualStyleBackColor = true;
            button_EmailOption_Edit.Click += new EventHandler(button_EmailOption_Edit_Click);
            // 
            // button_EmailOption_Add
            // 
            resources.ApplyResources(button_EmailOption_Add, "button_EmailOption_Add");
            button_EmailOption_Add.Name = "button_EmailOption_Add";
            button_EmailOption_Add.UseVisualStyleBackColor = true;
            button_EmailOption_Add.Click += new EventHandler(button_EmailOption_Add_Click);
            // 
            // button_EmailOption_Delete
            // 
            resources.ApplyResources(button_EmailOption_Delete, "button_EmailOption_Delete");
            button_EmailOption_Delete.Name = "button_EmailOption_Delete";
            button_EmailOption_Delete.UseVisualStyleBackColor = true;
            button_EmailOption_Delete.Click += new EventHandler(button_EmailOption_Delete_Click);
            // 
            // listBox_ToAddress
            // 
            resources.ApplyResources(listBox_ToAddress, "listBox_ToAddress");
            listBox_ToAddress.FormattingEnabled = true;
            listBox_ToAddress.Name = "listBox_ToAddress";
            listBox_ToAddress.SelectedIndexChanged += new EventHandler(listBox_SelectedIndexChanged);
            // 
            // label17
            // 
            resources.ApplyResources(label17, "label17");
            label17.Name = "label17";
            // 
            // panel_DeviceLog
            // 
            resources.ApplyResources(panel_DeviceLog, "panel_DeviceLog");
            panel_DeviceLog.BackColor = System.Drawing.Color.White;
            panel_DeviceLog.Controls.Add(label1);
            panel_DeviceLog.Controls.Add(label_LogOption);
            panel_DeviceLog.Controls.Add(checkBox_LofInf_ConsumablesMeter);
            panel_DeviceLog.Controls.Add(textBox_FromAddress);
            panel_DeviceLog.Controls.Add(checkBox_LogInf_Status);
            panel_DeviceLog.Controls.Add(checkBox_LofInf_Consumables_ReplaceCount);
            panel_DeviceLog.Controls.Add(label_EmailOption);
            panel_DeviceLog.Controls.Add(button_EmailOption_Edit);
            panel_DeviceLog.Controls.Add(checkBox_LogInf_Consumables);
            panel_DeviceLog.Controls.Add(button_EmailOption_Add);
            panel_DeviceLog.Controls.Add(checkBox_LogInf_PaperJams);
            panel_DeviceLog.Controls.Add(button_EmailOption_Delete);
            panel_DeviceLog.Controls.Add(checkBox_LogInf_ErrHist);
            panel_DeviceLog.Controls.Add(label28);
            panel_DeviceLog.Controls.Add(checkBox_LogInf_JamCount);
            panel_DeviceLog.Controls.Add(button_Schedule_Edit);
            panel_DeviceLog.Controls.Add(button_Schedule_Delete);
            panel_DeviceLog.Controls.Add(label_Schedule);
            panel_DeviceLog.Controls.Add(label17);
            panel_DeviceLog.Controls.Add(button_Schedule_Add);
            panel_DeviceLog.Controls.Add(listBox_ToAddress);
            panel_DeviceLog.Controls.Add(label15);
            panel_DeviceLog.Controls.Add(listBox_Schedule);
            panel_DeviceLog.Controls.Add(comboBox_LogFormat);
            panel_DeviceLog.Controls.Add(checkBox_SendDeviceLog);
            panel_DeviceLog.Name = "panel_DeviceLog";
            panel_DeviceLog.MouseWheel += new MouseEventHandler(panel_DeviceLog_MouseWheel);
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // label_LogOption
            // 
            resources.ApplyResources(label_LogOption, "label_LogOption");
            label_LogOption.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            label_LogOption.Name = "label_LogOption";
            // 
            // checkBox_LofInf_ConsumablesMeter
            // 
            resources.ApplyResources(checkBox_LofInf_ConsumablesMeter, "checkBox_LofInf_ConsumablesMeter");
            checkBox_LofInf_ConsumablesMeter.Name = "checkBox_LofInf_ConsumablesMeter";
            checkBox_LofInf_ConsumablesMeter.UseVisualStyleBackColor = true;
            checkBox_LofInf_ConsumablesMeter.Click += new EventHandler(checkBox_LogInf_Consumables_Click);
            // 
            // textBox_FromAddress
            // 
            resources.ApplyResources(textBox_FromAddress, "textBox_FromAddress");
            textBox_FromAddress.Name = "textBox_FromAddress";
            textBox_FromAddress.TextChanged += new EventHandler(textBox_FromAddress_TextChanged);
            // 
            // checkBox_LogInf_Status
            // 
            resources.ApplyResources(checkBox_LogInf_Status, "checkBox_LogInf_Status");
            checkBox_LogInf_Status.Name = "checkBox_LogInf_Status";
            checkBox_LogInf_Status.UseVisualStyleBackColor = true;
            checkBox_LogInf_Status.CheckedChanged += new EventHandler(checkBox_LogInf_Status_CheckedChanged);
            // 
            // label_EmailOption
            // 
            resources.ApplyResources(label_EmailOption, "label_EmailOption");
            label_EmailOption.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            label_EmailOption.Name = "label_EmailOption";
            // 
            // label28
            // 
            resources.ApplyResources(label28, "label28");
            label28.Name = "label28";
            // 
            // button_Schedule_Edit
            // 
            resources.ApplyResources(button_Schedule_Edit, "button_Schedule_Edit");
            button_Schedule_Edit.Name = "button_Schedule_Edit";
            button_Schedule_Edit.UseVisualStyleBackColor = true;
            button_Schedule_Edit.Click += new EventHandler(button_Schedule_Edit_Click);
            // 
            // button_Schedule_Delete
            // 
            resources.ApplyResources(button_Schedule_Delete, "button_Schedule_Delete");
            button_Schedule_Delete.Name = "button_Schedule_Delete";
            button_Schedule_Delete.UseVisualStyleBackColor = true;
            button_Schedule_Delete.Click += new EventHandler(button_Schedule_Delete_Click);
            // 
            // label_Schedule
            // 
            resources.ApplyResources(label_Schedule, "label_Schedule");
            label_Schedule.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            label_Schedule.Name = "label_Schedule";
            // 
            // button_Schedule_Add
            // 
            resources.ApplyResources(button_Schedule_Add, "button_Schedule_Add");
            button_Schedule_Add.Name = "button_Schedule_Add";
            button_Schedule_Add.UseVisualStyleBackColor = true;
            button_Schedule_Add.Click += new EventHandler(button_Schedule_Add_Click);
            // 
            // label15
            // 
            resources.ApplyResources(label15, "label15");
            label15.Name = "label15";
            // 
            // listBox_Schedule
            // 
            resources.ApplyResources(listBox_Schedule, "listBox_Schedule");
            listBox_Schedule.FormattingEnabled = true;
            listBox_Schedule.Name = "listBox_Schedule";
            listBox_Schedule.SelectedIndexChanged += new EventHandler(listBox_SelectedIndexChanged);
            // 
            // checkBox_SendDeviceLog
            // 
            checkBox_SendDeviceLog.Checked = true;
            checkBox_SendDeviceLog.CheckState = CheckState.Checked;
            resources.ApplyResources(checkBox_SendDeviceLog, "checkBox_SendDeviceLog");
            checkBox_SendDeviceLog.Name = "checkBox_SendDeviceLog";
            checkBox_SendDeviceLog.UseVisualStyleBackColor = true;
            checkBox_SendDeviceLog.CheckedChanged += new EventHandler(checkBox_SendDeviceLog_CheckedChanged);
            // 
            // UserControlDeviceLog
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panel_DeviceLog);
            Name = "UserControlDeviceLog";
            panel_DeviceLog.ResumeLayout(false);
            panel_DeviceLog.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }
        #endregion

    }
}
