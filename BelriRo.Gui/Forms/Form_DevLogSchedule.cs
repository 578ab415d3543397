/*
 * Edits one device-log schedule in a modal dialog, working on deep copies of the given schedule
 * and of the existing schedule list. On load, edit mode copies the stored schedule into the radio
 * buttons, time picker, weekday box and numeric boxes, and then only the controls of the chosen
 * mode are enabled. OK builds a new schedule from those controls into ScheduleGuiCopy, which the
 * caller reads afterwards, and picks the dialog result: Cancel for an unchanged edit, Retry for a
 * duplicate, OK otherwise. A Retry result cancels the close in FormClosing, so the dialog stays
 * open for correction.
 */
using BelriRo.Gui.Strings;
using BelriRo.Utils.APPLib.Ini;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace BelriRo.Gui.Forms
{
    public partial class Form_DevLogSchedule : Form
    {
        /// <summary>
        /// Replaced by a freshly built schedule on every OK click, so after the dialog closes it
        /// holds what the controls showed rather than the input.
        /// </summary>
        public ConfigurationScheduleWrapper ScheduleGuiCopy;
        /// <summary>
        /// Deep copy of the existing schedules, read only by the duplicate check on OK.
        /// </summary>
        private readonly List<ConfigurationSchedule> _schedules;
        private readonly bool _editMode;
        /// <summary>
        /// The caller's own schedule object, not a copy; it stays null when the two-argument
        /// constructor is used.
        /// </summary>
        private readonly ConfigurationSchedule _oldSchedule;

        /// <summary>
        /// Add mode: _editMode stays false, so InitContents leaves the designer defaults of
        /// specified time and every day, with Monday selected here.
        /// </summary>
        public Form_DevLogSchedule(ConfigurationScheduleWrapper inputSchedule, List<ConfigurationSchedule> orgSchedules)
        {
            InitializeComponent();

            _schedules = (List<ConfigurationSchedule>)DeepCopyUtils.DeepCopy(orgSchedules);
            ScheduleGuiCopy = (ConfigurationScheduleWrapper)DeepCopyUtils.DeepCopy(inputSchedule);

            // The items must exist before a weekday is selected, because the selection is found by
            // searching them.
            SetScheduleComboBoxData();

            SetWeekdayComboBoxSelectedItem(Weekday.Mon);
        }

        public Form_DevLogSchedule(ConfigurationScheduleWrapper inputSchedule, List<ConfigurationSchedule> orgSchedules, bool editMode)
        {
            InitializeComponent();

            _schedules = (List<ConfigurationSchedule>)DeepCopyUtils.DeepCopy(orgSchedules);
            ScheduleGuiCopy = (ConfigurationScheduleWrapper)DeepCopyUtils.DeepCopy(inputSchedule);
            // Kept so that OK can tell whether an edit changed anything.
            _oldSchedule = inputSchedule.ConfigSchedule;

            SetScheduleComboBoxData();

            SetWeekdayComboBoxSelectedItem(Weekday.Mon);

            // Set here, and read later in Load when InitContents runs.
            _editMode = editMode;
        }

        private void SetScheduleComboBoxData()
        {
            comboBox_Weekday.Items.Add(new Tuple<Weekday, string>(Weekday.Mon, ConstDeviceLog.WeekdayMon));
            comboBox_Weekday.Items.Add(new Tuple<Weekday, string>(Weekday.Tue, ConstDeviceLog.WeekdayTue));
            comboBox_Weekday.Items.Add(new Tuple<Weekday, string>(Weekday.Wed, ConstDeviceLog.WeekdayWed));
            comboBox_Weekday.Items.Add(new Tuple<Weekday, string>(Weekday.Thu, ConstDeviceLog.WeekdayThu));
            comboBox_Weekday.Items.Add(new Tuple<Weekday, string>(Weekday.Fri, ConstDeviceLog.WeekdayFri));
            comboBox_Weekday.Items.Add(new Tuple<Weekday, string>(Weekday.Sat, ConstDeviceLog.WeekdaySat));
            comboBox_Weekday.Items.Add(new Tuple<Weekday, string>(Weekday.Sun, ConstDeviceLog.WeekdaySun));

            // Each item is a (weekday, label) tuple; the box shows the label, and the OK handler
            // reads the weekday back from SelectedItem.
            comboBox_Weekday.DisplayMember = "Item2";
            comboBox_Weekday.ValueMember = "Item1";
        }

        private void SetWeekdayComboBoxSelectedItem(Weekday weekday)
        {
            // Finds the item's position by weekday, e.g. Wed gives index 2; a weekday not in the
            // list gives -1, which clears the selection.
            comboBox_Weekday.SelectedIndex = comboBox_Weekday.Items.Cast<Tuple<Weekday, string>>().ToList()
                .FindIndex(x => x.Item1 == weekday);
        }

        private void InitContents()
        {
            // Only edit mode loads a stored schedule; add mode keeps the designer defaults.
            if (!_editMode)
            {
                return;
            }

            if (ScheduleGuiCopy != null)
            {
                if (ScheduleGuiCopy.ConfigSchedule.Period == SchedulePeriod.Daily)
                {
                    radioButton_SpecifiedTime.Checked = true;
                    radioButton_SpecifiedCycle.Checked = false;
                    radioButton_EveryDay.Checked = true;
                    dateTimePicker_StartTime.Text = ScheduleGuiCopy.ConfigSchedule.DailyTime;
                }
                else if (ScheduleGuiCopy.ConfigSchedule.Period == SchedulePeriod.Monthly)
                {
                    radioButton_SpecifiedTime.Checked = true;
                    radioButton_SpecifiedCycle.Checked = false;
                    radioButton_EveryMonth.Checked = true;
                    dateTimePicker_StartTime.Text = ScheduleGuiCopy.ConfigSchedule.MonthlyTime;
                    numericUpDown_MonthlyDay.Value = ScheduleGuiCopy.ConfigSchedule.MonthlyDay;
                }
                else if (ScheduleGuiCopy.ConfigSchedule.Period == SchedulePeriod.Weekly)
                {
                    radioButton_SpecifiedTime.Checked = true;
                    radioButton_SpecifiedCycle.Checked = false;
                    radioButton_EveryWeek.Checked = true;
                    dateTimePicker_StartTime.Text = ScheduleGuiCopy.ConfigSchedule.WeeklyTime;
                    SetWeekdayComboBoxSelectedItem(ScheduleGuiCopy.ConfigSchedule.WeeklyWeekday);
                }
                else if (ScheduleGuiCopy.ConfigSchedule.Period == SchedulePeriod.Cyclic)
                {
                    // Only the mode radios change here; the pattern radios keep their defaults and
                    // are disabled later by SetSpecCyclicGuiStatus.
                    radioButton_SpecifiedTime.Checked = false;
                    radioButton_SpecifiedCycle.Checked = true;

                    numericUpDown_CyclicHour.Value = ScheduleGuiCopy.ConfigSchedule.CyclicHour;
                }
            }
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            // Starts from a new empty schedule, so only the fields of the chosen mode are set and
            // the rest stay as the new object has them.
            ScheduleGuiCopy = new ConfigurationScheduleWrapper(new ConfigurationSchedule());

            if (radioButton_SpecifiedTime.Checked)
            {
                if (radioButton_EveryDay.Checked)
                {
                    ScheduleGuiCopy.ConfigSchedule.Period = SchedulePeriod.Daily;
                    ConfigurationPropertySetHelper.CheckAndSet(ScheduleGuiCopy.ConfigSchedule, x => x.DailyTime, dateTimePicker_StartTime.Text);
                }
                else if (radioButton_EveryWeek.Checked)
                {
                    ScheduleGuiCopy.ConfigSchedule.Period = SchedulePeriod.Weekly;
                    ConfigurationPropertySetHelper.CheckAndSet(ScheduleGuiCopy.ConfigSchedule, x => x.WeeklyTime, dateTimePicker_StartTime.Text);
                    // Reads the weekday from the tuple selected in the box; the constructors
                    // select Monday first.
                    var weekday = (Tuple<Weekday, string>)comboBox_Weekday.SelectedItem;
                    ScheduleGuiCopy.ConfigSchedule.WeeklyWeekday = weekday.Item1;
                }
                else if (radioButton_EveryMonth.Checked)
                {
                    ScheduleGuiCopy.ConfigSchedule.Period = SchedulePeriod.Monthly;
                    ConfigurationPropertySetHelper.CheckAndSet(ScheduleGuiCopy.ConfigSchedule, x => x.MonthlyTime, dateTimePicker_StartTime.Text);
                    // The decimal value goes through an invariant-culture string to an int, e.g. a
                    // value of 15 gives "15" and then 15; the control's 1 to 31 range bounds the
                    // result.
                    var monthlyDayValue = numericUpDown_MonthlyDay.Value.ToString(CultureInfo.InvariantCulture);
                    ConfigurationPropertySetHelper.CheckAndSet(ScheduleGuiCopy.ConfigSchedule, x => x.MonthlyDay, int.Parse(monthlyDayValue.Trim()));
                }
            }
            else if (radioButton_SpecifiedCycle.Checked)
            {
                ScheduleGuiCopy.ConfigSchedule.Period = SchedulePeriod.Cyclic;

                // The cast drops any fraction; the control allows 1 to 99999 hours.
                ConfigurationPropertySetHelper.CheckAndSet(ScheduleGuiCopy.ConfigSchedule,
                x => x.CyclicHour, (int)numericUpDown_CyclicHour.Value);
            }

            // Each branch below sets the result; the button sets none (Mono closes a dialog as soon
            // as a button's result is set). The unchanged check comes first, so an edit that keeps the old
            // values closes as Cancel before the duplicate check runs.
            if (_editMode && ScheduleGuiCopy.ConfigSchedule.Equals(_oldSchedule))
            {
                this.DialogResult = DialogResult.Cancel;
            }
            else if (_schedules.Any(item => item.Equals(ScheduleGuiCopy.ConfigSchedule)))
            {
                // Retry is set before the error box is shown, so FormClosing keeps this dialog
                // open and the user can change the values.
                DialogResult = DialogResult.Retry;
                using (var f = new Form_Message_Error(StringTable_Main.Error_DuplicateSchedule, "Contoso BelriRo Tool"))
                {
                    f.ShowDialog();
                }
                // Returns focus to the day-of-month box once the error box closes.
                numericUpDown_MonthlyDay.Focus();
            }
            else
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        private void Form_DevLogSchedule_Load(object sender, EventArgs e)
        {
            // Controls are filled first so the enable states below match the loaded schedule; both
            // status methods are also called directly because the designer defaults raise no
            // CheckedChanged event.
            InitContents();

            SetPatternGuiStatus();

            SetSpecCyclicGuiStatus();
        }

        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Shared by the three pattern radios; both the radio turning off and the one turning
            // on raise it, and each call sets the same state.
            SetPatternGuiStatus();
        }

        //Enable/Disable Gui Group
        private void SetPatternGuiStatus()
        {
            // Each input is live only for its own pattern: the weekday box for weekly, the day box
            // and its label for monthly; daily uses only the time picker.
            comboBox_Weekday.Enabled = radioButton_EveryWeek.Checked;

            numericUpDown_MonthlyDay.Enabled = radioButton_EveryMonth.Checked;
            this.label2.Enabled = radioButton_EveryMonth.Checked;
        }

        //Enable/Disable Gui Group
        private void SetSpecCyclicGuiStatus()
        {
            // The two modes exclude each other: the specified-time controls are enabled exactly
            // when the cycle radio is off, the hour controls exactly when it is on.
            this.label1.Enabled = !radioButton_SpecifiedCycle.Checked;
            dateTimePicker_StartTime.Enabled = !radioButton_SpecifiedCycle.Checked;
            groupBox_Pattern.Enabled = !radioButton_SpecifiedCycle.Checked;

            label_Every.Enabled = radioButton_SpecifiedCycle.Checked;
            numericUpDown_CyclicHour.Enabled = radioButton_SpecifiedCycle.Checked;
            label_Hours.Enabled = radioButton_SpecifiedCycle.Checked;
        }

        private void Form_DevLogSchedule_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Retry comes only from the duplicate branch of the OK handler; cancelling the close
            // keeps the dialog up.
            if (DialogResult == DialogResult.Retry)
            {
                e.Cancel = true;
            }
        }

        private void numericUpDown_MonthlyDay_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Lets through digits and backspace (character code 8) and swallows every other key
            // typed into the day box.
            if (char.IsNumber(e.KeyChar) || e.KeyChar == 8)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        private void numericUpDown_MonthlyDay_Leave(object sender, EventArgs e)
        {
            // Typing can clear the box; on leaving, empty text is reset to 1, the control's
            // minimum.
            if (numericUpDown_MonthlyDay.Text == string.Empty)
            {
                numericUpDown_MonthlyDay.Text = "1";
            }
        }

        private void radioButton_SpecCyclic_CheckedChanged(object sender, EventArgs e)
        {
            // Wired only to the cycle radio; the time radio shares its container, so switching to
            // it also unchecks the cycle radio and comes through here.
            SetSpecCyclicGuiStatus();
        }
    }
}
