/*
 * Runs a dialog that edits one notification profile: a name, a list of recipient addresses, a
 * language and fifteen status checkboxes plus a select-all box. The constructor takes the object
 * returned by DeepCopyUtils.DeepCopy of the passed profile, fills the controls from its
 * ConfigProfile, and the user edits them. Only a fully successful OK writes the controls back into
 * ProfileGui.ConfigProfile through SaveNotificationInf and sets DialogResult.OK, so the caller
 * should read ProfileGui only after that result. The select-all box and the fifteen boxes update
 * each other through event handlers, and DialogResult.Retry together with FormClosing keeps the
 * dialog open after a failed check.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BelriRo.Gui.Strings;
using StrCulture = System.Globalization.CultureInfo;
using BelriRo.Utils.APPLib.Ini;
using System.Linq;

namespace BelriRo.Gui.Forms
{
    public partial class Form_AddProfile : Form
    {
        /// <summary>
        /// The profile being edited; it is the object DeepCopyUtils.DeepCopy returned, not
        /// profileGuiPara itself, and SaveNotificationInf writes into its ConfigProfile.
        /// </summary>
        public DeviceStatusEmailProfileGui ProfileGui { get; private set; }
        /// <summary>
        /// Pairs each language value with its localized display name; the list order is the combo
        /// box index order, so index 0 (Danish) is what Form_AddProfile_Load falls back to.
        /// </summary>
        private readonly List<Tuple<DeviceStatusEmailLanguage, string>> _langs = new List<Tuple<DeviceStatusEmailLanguage, string>>();
        /// <summary>
        /// Existing profile names that a new name must not match; it is only read in
        /// button_OK_Click.
        /// </summary>
        private readonly List<string> _listProfile;

        /// <summary>
        /// Call order matters: the language list must be filled before LoadNotificationInf selects
        /// a language by index, and _listSubItem must be built first because setting a checkbox to
        /// true raises CheckedChanged, whose handler walks _listSubItem.
        /// </summary>
        public Form_AddProfile(DeviceStatusEmailProfileGui profileGuiPara, bool editMode = false, List<string> profileNames = null)
        {
            this.InitializeComponent();
            this.ProfileGui = (DeviceStatusEmailProfileGui)DeepCopyUtils.DeepCopy(profileGuiPara);
            _editMode = editMode;
            _listProfile = profileNames;
            this.SetLanguageComboBoxData();
            _listSubItem = new List<CheckBox>();
            this.AddSubItemToList();
            this.LoadNotificationInf();
            // Runs after the addresses are loaded so Edit and Delete start out matching the
            // current selection, normally disabled.
            this.SetEditDeleteButtonStatus();
        }

        /// <summary>
        /// Adds the Tuple objects themselves to the combo box; SaveNotificationInf casts
        /// SelectedItem back to this Tuple type, so items must stay Tuples.
        /// </summary>
        private void SetLanguageComboBoxData()
        {
            _langs.Add(new Tuple<DeviceStatusEmailLanguage, string>(DeviceStatusEmailLanguage.Danish, StringTable_Main.Language_Danish));
            _langs.Add(new Tuple<DeviceStatusEmailLanguage, string>(DeviceStatusEmailLanguage.Dutch, StringTable_Main.Language_Dutch));
            _langs.Add(new Tuple<DeviceStatusEmailLanguage, string>(DeviceStatusEmailLanguage.English, StringTable_Main.Language_English));
            _langs.Add(new Tuple<DeviceStatusEmailLanguage, string>(DeviceStatusEmailLanguage.Finnish, StringTable_Main.Language_Finnish));
            _langs.Add(new Tuple<DeviceStatusEmailLanguage, string>(DeviceStatusEmailLanguage.French, StringTable_Main.Language_French));
            _langs.Add(new Tuple<DeviceStatusEmailLanguage, string>(DeviceStatusEmailLanguage.Germany, StringTable_Main.Language_German));
            _langs.Add(new Tuple<DeviceStatusEmailLanguage, string>(DeviceStatusEmailLanguage.Italian, StringTable_Main.Language_Italian));
            _langs.Add(new Tuple<DeviceStatusEmailLanguage, string>(DeviceStatusEmailLanguage.Japanese, StringTable_Main.Language_Japanese));
            _langs.Add(new Tuple<DeviceStatusEmailLanguage, string>(DeviceStatusEmailLanguage.Norwegian, StringTable_Main.Language_Norwegian));
            _langs.Add(new Tuple<DeviceStatusEmailLanguage, string>(DeviceStatusEmailLanguage.Portuguese, StringTable_Main.Language_Portuguese));
            _langs.Add(new Tuple<DeviceStatusEmailLanguage, string>(DeviceStatusEmailLanguage.Brazilian, StringTable_Main.Language_Brazil));
            _langs.Add(new Tuple<DeviceStatusEmailLanguage, string>(DeviceStatusEmailLanguage.Russian, StringTable_Main.Language_Russian));
            _langs.Add(new Tuple<DeviceStatusEmailLanguage, string>(DeviceStatusEmailLanguage.ChineseSimple, StringTable_Main.Language_SimpleChinese));
            _langs.Add(new Tuple<DeviceStatusEmailLanguage, string>(DeviceStatusEmailLanguage.Spanish, StringTable_Main.Language_Spanish));
            _langs.Add(new Tuple<DeviceStatusEmailLanguage, string>(DeviceStatusEmailLanguage.Swedish, StringTable_Main.Language_Swedish));

            foreach (var lang in _langs)
            {
                this.comboBox_Lang.Items.Add(lang);
            }

            // Tuple exposes Item1 and Item2 properties, so the box shows the localized name while
            // the enum value is the item's value.
            this.comboBox_Lang.DisplayMember = "Item2";
            this.comboBox_Lang.ValueMember = "Item1";
        }

        /// <summary>
        /// FindIndex returns -1 for a language not in _langs, which clears the selection;
        /// Form_AddProfile_Load then picks index 0.
        /// </summary>
        private void SetLanguageComboBoxSelectedItem(DeviceStatusEmailLanguage lang)
        {
            this.comboBox_Lang.SelectedIndex = _langs.FindIndex(x => x.Item1 == lang);
        }

        /// <summary>
        /// The fifteen individual status boxes, deliberately without checkBox_All, so its Count of
        /// 15 is the "all checked" threshold in GetAllSubItemStatus.
        /// </summary>
        private List<CheckBox> _listSubItem;

        private void AddSubItemToList()
        {
            _listSubItem.Add(this.checkBox_TonerLow);
            _listSubItem.Add(this.checkBox_ReplaceToner);
            _listSubItem.Add(this.checkBox_ReplaceDrum);
            _listSubItem.Add(this.checkBox_ConsumableWarn_UR);
            _listSubItem.Add(this.checkBox_ConsumableErr_UR);
            _listSubItem.Add(this.checkBox_ConsumableWarn_RSE);
            _listSubItem.Add(this.checkBox_ConsumableErr_RSE);
            _listSubItem.Add(this.checkBox_CoverOpen);
            _listSubItem.Add(this.checkBox_PaperJams);
            _listSubItem.Add(this.checkBox_MemoryErr);
            _listSubItem.Add(this.checkBox_PaperInputErr);
            _listSubItem.Add(this.checkBox_PaperOutputErr);
            _listSubItem.Add(this.checkBox_InstallationErr);
            _listSubItem.Add(this.checkBox_HW_MEC_Err);
            _listSubItem.Add(this.checkBox_MisErr);
        }

        #region Control Ini File

        /// <summary>
        /// Set once in the constructor; when true, keeping the loaded name lets OK skip the
        /// duplicate-name check.
        /// </summary>
        private readonly bool _editMode = false;
        /// <summary>
        /// Holds the language chosen at the last save; it is only written in SaveNotificationInf.
        /// </summary>
        private DeviceStatusEmailLanguage _lang;

        #endregion

        /// <summary>
        /// Guarantees a selected language before the user can press OK, since SaveNotificationInf
        /// relies on SelectedItem being set.
        /// </summary>
        private void Form_AddProfile_Load(object sender, EventArgs e)
        {
            if (this.comboBox_Lang.SelectedIndex == -1)
            {
                this.comboBox_Lang.SelectedIndex = 0;
            }
        }

        public string ProfileName
        {
            get { return this.textBox_ProfileName.Text; }
        }

        /// <summary>
        /// Builds a new list of the addresses shown in the list box on every read, in list order.
        /// </summary>
        public List<string> EmailAddress
        {
            get
            {
                List<string> _list = new List<string>();
                foreach (var d in this.listBox_ToAddress.Items)
                {
                    _list.Add(d.ToString());
                }
                return _list;
            }
        }

        /// <summary>
        /// Copies every control into ProfileGui.ConfigProfile; name, addresses and language go
        /// through ConfigurationPropertySetHelper.CheckAndSet, while the fifteen flags are assigned
        /// directly.
        /// </summary>
        private void SaveNotificationInf()
        {
            ConfigurationPropertySetHelper.CheckAndSet(this.ProfileGui.ConfigProfile, x => x.Name, this.textBox_ProfileName.Text);
            this.ProfileGui.ConfigProfile.StatusTonerInkLow = this.checkBox_TonerLow.Checked;
            this.ProfileGui.ConfigProfile.StatusReplaceTonerInk = this.checkBox_ReplaceToner.Checked;
            this.ProfileGui.ConfigProfile.StatusReplaceDrum = this.checkBox_ReplaceDrum.Checked;
            this.ProfileGui.ConfigProfile.StatusConsumableWarningsUserRepairable = this.checkBox_ConsumableWarn_UR.Checked;
            this.ProfileGui.ConfigProfile.StatusConsumableErrorsUserRepairable = this.checkBox_ConsumableErr_UR.Checked;
            this.ProfileGui.ConfigProfile.StatusConsumableWarningsRequiresServiceEnginner = this.checkBox_ConsumableWarn_RSE.Checked;
            this.ProfileGui.ConfigProfile.StatusConsumableErrorsRequiresServiceEnginner = this.checkBox_ConsumableErr_RSE.Checked;
            this.ProfileGui.ConfigProfile.StatusCoverOpen = this.checkBox_CoverOpen.Checked;
            this.ProfileGui.ConfigProfile.StatusPaperJam = this.checkBox_PaperJams.Checked;
            this.ProfileGui.ConfigProfile.StatusMemoryErrors = this.checkBox_MemoryErr.Checked;
            this.ProfileGui.ConfigProfile.StatusPaperInputErrors = this.checkBox_PaperInputErr.Checked;
            this.ProfileGui.ConfigProfile.StatusPaperOutputErrors = this.checkBox_PaperOutputErr.Checked;
            this.ProfileGui.ConfigProfile.StatusInstallationErrors = this.checkBox_InstallationErr.Checked;
            this.ProfileGui.ConfigProfile.StatusHardwareErrors = this.checkBox_HW_MEC_Err.Checked;
            this.ProfileGui.ConfigProfile.StatusMiscErrors = this.checkBox_MisErr.Checked;

            // The list box only ever receives strings from this form, so Cast<string> holds for
            // every item.
            List<string> emailList = this.listBox_ToAddress.Items.Cast<string>().Select(x => x.ToString()).ToList();
            ConfigurationPropertySetHelper.CheckAndSet(this.ProfileGui.ConfigProfile, x => x.EmailTo, emailList);

            // Needs a selected item; Form_AddProfile_Load makes sure one exists.
            var selectedLang = (Tuple<DeviceStatusEmailLanguage, string>) this.comboBox_Lang.SelectedItem;
            _lang = selectedLang.Item1;
            ConfigurationPropertySetHelper.CheckAndSet(this.ProfileGui.ConfigProfile, x => x.Lang, _lang);
        }

        /// <summary>
        /// Stays null when the loaded profile has an empty name, so in edit mode an empty loaded
        /// name never counts as unchanged.
        /// </summary>
        private string _oldProfileName;

        /// <summary>
        /// Mirror of SaveNotificationInf: each flag maps to the same checkbox in both methods, so a
        /// new status needs a line in both, in _listSubItem and in SetSelectAllCheckBoxValue.
        /// </summary>
        private void LoadNotificationInf()
        {
            if (this.ProfileGui.ConfigProfile.Name != string.Empty)
            {
                this.textBox_ProfileName.Text = this.ProfileGui.ConfigProfile.Name;
                _oldProfileName = this.ProfileGui.ConfigProfile.Name;
            }
            this.checkBox_TonerLow.Checked = this.ProfileGui.ConfigProfile.StatusTonerInkLow;
            this.checkBox_ReplaceToner.Checked = this.ProfileGui.ConfigProfile.StatusReplaceTonerInk;
            this.checkBox_ReplaceDrum.Checked = this.ProfileGui.ConfigProfile.StatusReplaceDrum;
            this.checkBox_ConsumableWarn_UR.Checked = this.ProfileGui.ConfigProfile.StatusConsumableWarningsUserRepairable;
            this.checkBox_ConsumableErr_UR.Checked = this.ProfileGui.ConfigProfile.StatusConsumableErrorsUserRepairable;
            this.checkBox_ConsumableWarn_RSE.Checked = this.ProfileGui.ConfigProfile.StatusConsumableWarningsRequiresServiceEnginner;
            this.checkBox_ConsumableErr_RSE.Checked = this.ProfileGui.ConfigProfile.StatusConsumableErrorsRequiresServiceEnginner;
            this.checkBox_CoverOpen.Checked = this.ProfileGui.ConfigProfile.StatusCoverOpen;
            this.checkBox_PaperJams.Checked = this.ProfileGui.ConfigProfile.StatusPaperJam;
            this.checkBox_MemoryErr.Checked = this.ProfileGui.ConfigProfile.StatusMemoryErrors;
            this.checkBox_PaperInputErr.Checked = this.ProfileGui.ConfigProfile.StatusPaperInputErrors;
            this.checkBox_PaperOutputErr.Checked = this.ProfileGui.ConfigProfile.StatusPaperOutputErrors;
            this.checkBox_InstallationErr.Checked = this.ProfileGui.ConfigProfile.StatusInstallationErrors;
            this.checkBox_HW_MEC_Err.Checked = this.ProfileGui.ConfigProfile.StatusHardwareErrors;
            this.checkBox_MisErr.Checked = this.ProfileGui.ConfigProfile.StatusMiscErrors;
            // BeginUpdate and EndUpdate stop the list box repainting for each address while the
            // range is added.
            this.listBox_ToAddress.BeginUpdate();
                this.listBox_ToAddress.Items.AddRange(ProfileGui.ConfigProfile.EmailTo.ToArray());
            this.listBox_ToAddress.EndUpdate();
            this.SetLanguageComboBoxSelectedItem(this.ProfileGui.ConfigProfile.Lang);
            // Sets the select-all box from the profile's flags once all boxes are loaded, so its
            // final state does not depend on the order the handlers fired in.
            this.SetSelectAllCheckBoxValue(this.ProfileGui.ConfigProfile);
        }

        /// <summary>
        /// Passes the current addresses to the input dialog as OldListEmail and appends every
        /// address it returns in AddListEmail, in order.
        /// </summary>
        private void button_Add_Click(object sender, EventArgs e)
        {
            using (var addMailForm = new Form_InputEmail(Form_InputEmail.InputMode.Add, "")
            {
                StartPosition = FormStartPosition.CenterParent,
                OldListEmail = this.listBox_ToAddress.Items.Cast<string>().Select(x => x.ToString()).ToList()
            })
            {
                if (addMailForm.ShowDialog() == DialogResult.OK)
                {
                    this.listBox_ToAddress.BeginUpdate();
                    foreach (string mail in addMailForm.AddListEmail)
                    {
                        this.listBox_ToAddress.Items.Add(mail);
                    }
                    this.listBox_ToAddress.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Edits only the first selected address: SelectedItem supplies the starting text and
        /// SelectedIndices[0] is the slot that gets the new value.
        /// </summary>
        private void button_Edit_Click(object sender, EventArgs e)
        {
            if (this.listBox_ToAddress.SelectedItems.Count > 0)
            {
                using (var editMailForm = new Form_InputEmail(Form_InputEmail.InputMode.Edit, listBox_ToAddress.SelectedItem.ToString())
                {
                    StartPosition = FormStartPosition.CenterParent,
                    OldListEmail = this.listBox_ToAddress.Items.Cast<string>().Select(x => x).ToList()
                })
                {
                    if (editMailForm.ShowDialog() == DialogResult.OK)
                    {
                        this.listBox_ToAddress.BeginUpdate();
                        this.listBox_ToAddress.Items[this.listBox_ToAddress.SelectedIndices[0]] = editMailForm.InputAddress;
                        this.listBox_ToAddress.EndUpdate();
                    }
                }
            }
        }

        /// <summary>
        /// Nothing is removed unless the confirmation dialog returns Yes; any other result returns
        /// at once.
        /// </summary>
        private void button_Delete_Click(object sender, EventArgs e)
        {
            if (this.listBox_ToAddress.SelectedItems.Count > 0)
            {
                using (var confirmForm = new Form_Message_Warning(StringTable_Main.Warning_DeleteEmail, "Fabrikam BelriRo Tool", false))
                {
                    if (confirmForm.ShowDialog() != DialogResult.Yes)
                    {
                        return;
                    }
                }
                this.listBox_ToAddress.BeginUpdate();
                // SelectedIndex gives the first selected index, so this removes selected items one
                // at a time; with items 1 and 3 selected, item 1 goes, the old item 3 moves to
                // index 2 and is removed next, then SelectedIndex is -1.
                while (listBox_ToAddress.SelectedIndex > -1)
                {
                    this.listBox_ToAddress.Items.RemoveAt(listBox_ToAddress.SelectedIndex);
                }
                this.listBox_ToAddress.EndUpdate();
            }
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            // Retry is set before validating, so FormClosing cancels the close on any failed check
            // and only the paths that set OK close the dialog. button_OK sets no result itself:
            // Mono closes a dialog as soon as a button's result is set.
            this.DialogResult = DialogResult.Retry;
            // The checks run in this order: no addresses, empty name, no status chosen, then the
            // duplicate name; the first failure shows its message and returns with Retry still
            // set.
            if (this.listBox_ToAddress.Items.Count == 0)
            {
                using (var warningForm = new Form_Message_Error(StringTable_Main.Error_NoEmailAddress, "Fabrikam BelriRo Tool"))
                {
                    warningForm.ShowDialog();
                }
                this.button_Add.Focus();
                return;
            }
            if (this.textBox_ProfileName.Text.Length < 1)
            {
                using (var warningForm = new Form_Message_Error(StringTable_Main.Error_ProfileNameTooShort, "Fabrikam BelriRo Tool"))
                {
                    warningForm.ShowDialog();
                }
                this.textBox_ProfileName.Focus();
                return;
            }
            // Only -1, meaning none of the fifteen boxes is checked, blocks saving; a partial
            // choice (0) is accepted.
            if (this.GetAllSubItemStatus() == -1)
            {
                using (var warningForm = new Form_Message_Error(StringTable_Main.Error_NoErrorTypes, "Fabrikam BelriRo Tool"))
                {
                    warningForm.ShowDialog();
                }
                return;
            }
            // An unchanged name in edit mode saves without looking in _listProfile.
            if (_editMode && _oldProfileName == this.textBox_ProfileName.Text)
            {
                this.SaveNotificationInf();
                this.DialogResult = DialogResult.OK;
                return;
            }
            // List.Contains compares strings exactly, so "Office" and "office" count as different
            // names.
            if (_listProfile.Contains(this.textBox_ProfileName.Text))
            {
                this.DialogResult = DialogResult.Retry;
                using (var warningForm = new Form_Message_Error(StringTable_Main.Error_DuplicateProfileName, "Fabrikam BelriRo Tool"))
                {
                    warningForm.ShowDialog();
                }
                this.textBox_ProfileName.Focus();
                return;
            }
            this.SaveNotificationInf();
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The designer gives this button DialogResult.Cancel, which replaces any Retry left by a
        /// failed OK, so FormClosing lets the dialog close.
        /// </summary>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        #region MySelf CheckBox Functions

        /// <summary>
        /// Each assignment raises CheckedChanged on that box, so checkBox_All is recomputed fifteen
        /// times and ends true only after the last box is set to true.
        /// </summary>
        private void SetAllSubItemStatus(bool bEnabled)
        {
            foreach (CheckBox box in _listSubItem)
            {
                box.Checked = bEnabled;
            }
        }

        /// <summary>
        /// Returns true for the select-all box only when all fifteen profile flags are true; a
        /// profile with fourteen set leaves it unchecked.
        /// </summary>
        private void SetSelectAllCheckBoxValue(ConfigurationDeviceStatusEmailProfile profile)
        {
            if (profile.StatusTonerInkLow && profile.StatusReplaceTonerInk && profile.StatusReplaceDrum &&
                profile.StatusConsumableWarningsUserRepairable && profile.StatusConsumableErrorsUserRepairable &&
                profile.StatusConsumableWarningsRequiresServiceEnginner &&
                profile.StatusConsumableErrorsRequiresServiceEnginner &&
                profile.StatusCoverOpen && profile.StatusPaperJam && profile.StatusMemoryErrors &&
                profile.StatusPaperInputErrors && profile.StatusPaperOutputErrors && 
                profile.StatusInstallationErrors && profile.StatusHardwareErrors && profile.StatusMiscErrors)
            {
                this.checkBox_All.Checked = true;
                return;
            }
            this.checkBox_All.Checked = false;
        }

        /// <summary>
        /// Are all sub-items checked?
        /// </summary>
        /// <returns>
        ///   1 - all,
        ///   0 - partial,
        ///  -1 = none
        /// </returns>
        private int GetAllSubItemStatus()
        {
            // With fifteen boxes: fifteen checked gives 1, none gives -1, and for example three
            // checked gives 0.
            int allState;
            int _checkedBoxCount = 0;     // 被选中的项总数
            int _uncheckedBoxCount = 0;   // 没被选中的项总数

            foreach (CheckBox e in _listSubItem)
                if (e.Checked)
                {
                    _checkedBoxCount++;
                }
                else
                {
                    _uncheckedBoxCount++;
                }

            if (_checkedBoxCount == _listSubItem.Count)
            {
                allState = 1;     // 所有项被全选中
            }
            else if (_uncheckedBoxCount == _listSubItem.Count)
            {
                allState = -1;     // 所有项都没被选中
            }
            else
            {
                allState = 0;     // 只有部分项被选中
            }

            return allState;
        }

        /// <summary>
        /// Shared by all fifteen boxes; setting checkBox_All.Checked in code raises no Click, so
        /// this cannot loop back into checkBox_All_Click.
        /// </summary>
        private void checkBox_Specific_CheckedChanged(object sender, EventArgs e)
        {
            checkBox_All.Checked = GetAllSubItemStatus() == 1;
        }

        /// <summary>
        /// Uses Click rather than CheckedChanged so that clearing one box, which clears
        /// checkBox_All in code, does not go on to clear every other box; Checked already holds the
        /// new state when Click is raised.
        /// </summary>
        private void checkBox_All_Click(object sender, EventArgs e)
        {
            SetAllSubItemStatus(checkBox_All.Checked);
        }

        #endregion

        /// <summary>
        /// This is the other half of the Retry scheme in button_OK_Click: any close attempt while
        /// DialogResult is Retry is cancelled.
        /// </summary>
        private void Form_AddProfile_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.Retry)
            {
                e.Cancel = true;
            }
        }

        private void listBox_ToAddress_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SetEditDeleteButtonStatus();
        }

        /// <summary>
        /// Edit and Delete are enabled only while at least one address is selected, which keeps
        /// their handlers' checks for an empty selection from ever being needed from the buttons.
        /// </summary>
        private void SetEditDeleteButtonStatus()
        {
            bool result = this.listBox_ToAddress.SelectedItems.Count > 0;
            this.button_Edit.Enabled = result;
            this.button_Delete.Enabled = result;
        }
    }
}
