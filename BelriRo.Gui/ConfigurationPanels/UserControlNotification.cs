/*
 * Edits the device status notification settings: the enable flag, the sender address, the polling
 * period and the list of email recipient profiles, all read from and written to the shared
 * Form_Configuration.Config. Three lists are kept index-aligned: the list view rows, _profilesGui
 * and Config.SectionDeviceStatusEmailProfile, and Add, Edit and Delete change all three at the
 * same index. RenameProfileFiles, called from outside, brings the profile.<save name>.data files
 * in the user folder into line with the current GUI profiles. The length and format checks are
 * called by other code to validate the sender address before saving.
 */
using BelriRo.Gui.Forms;
using BelriRo.Gui.Strings;
using BelriRo.Utils.APPLib;
using BelriRo.Utils.APPLib.Ini;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace BelriRo.Gui.ConfigurationPanels
{
    public class UserControlNotification : UserControl
    {
        private IContainer components;
        private ListView listView_ProfileSetting;
        private ColumnHeader ProfileName;
        private ColumnHeader Recipients;
        private Button button_Edit;
        private Button button_Add;
        private Button button_Delete;
        private Label label24;
        private Label label5;
        private TextBox textBox_NotificationFromAddress;
        private CheckBox checkBox_SendNotification;
        private Label label1;
        private NumericUpDown numericUpDown_Period;
        private Label label3;
        private Label label2;

        /// <summary>
        /// DesignMode is not yet set while a constructor runs, so the LicenseManager usage mode is
        /// checked too; this keeps the constructor from reading configuration inside the designer.
        /// </summary>
        protected bool IsInDesignMode
        {
            get
            {
                return DesignMode || LicenseManager.UsageMode == LicenseUsageMode.Designtime;
            }
        }

        /// <summary>
        /// Entry i describes list view row i and config profile i; every selected index from the
        /// list view is used directly as an index here.
        /// </summary>
        private readonly List<DeviceStatusEmailProfileGui> _profilesGui = new List<DeviceStatusEmailProfileGui>();

        #region Initialize
        public UserControlNotification()
        {
            // In Proxy mode this returns before InitializeComponent, so the control stays
            // empty and every control field stays null. No other member may be called in that
            // mode.
            if (CommonUtil.GetMode() == CommonUtil.Mode.Proxy) return;

            InitializeComponent();

            if (IsInDesignMode == false)
            {
                // Loads the configuration into the controls; assigning control values fires their
                // change handlers, which write the same values back to the configuration.
                InitNotificationSettings();
            }

            // No row is selected right after construction, so Edit and Delete start disabled.
            SetEditDeleteButtonStatus();
        }
        #endregion

        #region Notification
        #region CheckBox send notification
        /// <summary>
        /// Notification enable
        /// </summary>
        private void checkBox_SendNotification_CheckedChanged(object sender, EventArgs e)
        {
            SetNotificationGuiEnabled(checkBox_SendNotification.Checked);
        }

        private void SetNotificationGuiEnabled(bool enable)
        {
            // The enable flag is written to the configuration here as well as on the form, so
            // InitNotificationSettings also writes back the value it just read.
            Form_Configuration.Config.SectionDeviceStatus.Enable = enable;
            label1.Enabled = enable;
            label5.Enabled = enable;
            label24.Enabled = enable;
            button_Add.Enabled = enable;
            button_Edit.Enabled = enable;
            button_Delete.Enabled = enable;
            listView_ProfileSetting.Enabled = enable;
            textBox_NotificationFromAddress.Enabled = enable;
            label2.Enabled = enable;
            label3.Enabled = enable;
            numericUpDown_Period.Enabled = enable;
            // Enabling sets Edit and Delete to true a few lines above; this call then disables
            // them again unless a row is selected. When disabling they simply stay off.
            if (enable)
            {
                SetEditDeleteButtonStatus();
            }
        }
        #endregion

        #region TextBox email from address
        private void textBox_NotificationFromAddress_TextChanged(object sender, EventArgs e)
        {
            // Runs on every text change, so each keystroke passes the full current text to
            // CheckAndSet for EmailFrom.
            ConfigurationPropertySetHelper.CheckAndSet(Form_Configuration.Config.SectionDeviceStatus, _ => _.EmailFrom, textBox_NotificationFromAddress.Text);
        }
        #endregion

        #region Profile Setting operation

        /// <summary>
        /// Set Edit & Delete buttons Enable / Disable status
        /// </summary>
        private void SetEditDeleteButtonStatus()
        {
            // MultiSelect is off, so the count is 0 or 1.
            bool flag = listView_ProfileSetting.SelectedItems.Count > 0;
            button_Edit.Enabled = flag;
            button_Delete.Enabled = flag;
        }

        /// <summary>
        /// Value set for [ConfigurationDeviceStatusEmailProfile]
        /// </summary>
        /// <param name="profiles">
        /// ConfigurationDeviceStatusEmailProfile list
        /// </param>
        private void SetConfigurationDeviceStatusEmailProfiles(List<ConfigurationDeviceStatusEmailProfile> profiles)
        {
            string errorItem = String.Empty;
            // If any profile's CheckSectionSetting returns anything other than Normal, the
            // configuration property is not assigned; errorItem is filled but not used.
            if (profiles.FindIndex(p => p.CheckSectionSetting(ref errorItem) != ConfigurationControlBase.ParseIniFileError.Normal) >= 0)
            {
                return;
            }
            Form_Configuration.Config.SectionDeviceStatusEmailProfile = profiles;
        }

        /// <summary>
        /// Add button Click
        /// </summary>
        private void button_Add_Click(object sender, EventArgs e)
        {
            DeviceStatusEmailProfileGui editProfileGui = new DeviceStatusEmailProfileGui();
            List<string> profileNames = _profilesGui.Select(x => x.ConfigProfile.Name).ToList();
            Form_AddProfile formAddProfile = new Form_AddProfile(editProfileGui, false, profileNames) { StartPosition = FormStartPosition.CenterParent };
            if (formAddProfile.ShowDialog() == DialogResult.OK)
            {
                // Profile setting Add
                ListViewItem ProfileSettingItem = new ListViewItem(formAddProfile.ProfileName);
                List<string> sentAddress = formAddProfile.EmailAddress;
                // The count label uses the plural string only for two or more addresses: 3 gives
                // "3 " + EmailAddress_Many, while 0 or 1 use EmailAddress_Single.
                if (sentAddress.Count > 1)
                {
                    ProfileSettingItem.SubItems.Add(sentAddress.Count + " " + StringTable_Main.EmailAddress_Many);
                }
                else
                {
                    ProfileSettingItem.SubItems.Add(sentAddress.Count + " " + StringTable_Main.EmailAddress_Single);
                }
                // The new profile is appended to the end of all three lists, which keeps their
                // indices aligned.
                listView_ProfileSetting.Items.Add(ProfileSettingItem);

                // add new profile GUI
                _profilesGui.Add(formAddProfile.ProfileGui);

                // Save
                var lp = Form_Configuration.Config.SectionDeviceStatusEmailProfile;
                lp.Add(formAddProfile.ProfileGui.ConfigProfile);
                SetConfigurationDeviceStatusEmailProfiles(lp);
            }
            // Disposed whether the dialog returned OK or not.
            formAddProfile.Dispose();

            SetEditDeleteButtonStatus();
        }

        /// <summary>
        /// Edit button Click
        /// </summary>
        private void button_Edit_Click(object sender, EventArgs e)
        {
            // check be selected item.
            if (listView_ProfileSetting.SelectedItems.Count <= 0)
            {
                return;
            }

            // This index addresses the list view, _profilesGui and the config list alike, which
            // depends on their alignment.
            Int32 currentIndex = listView_ProfileSetting.SelectedIndices[0];

            List<string> profileNames = _profilesGui.Select(x => x.ConfigProfile.Name).ToList();

            // The existing GUI profile is handed to the dialog with the edit flag set; the result
            // replaces it only on OK.
            Form_AddProfile editProfile = new Form_AddProfile(_profilesGui[currentIndex], true, profileNames) { StartPosition = FormStartPosition.CenterParent };

            if (editProfile.ShowDialog() == DialogResult.OK)
            {
                // Profile setting edit
                listView_ProfileSetting.Items[currentIndex].Text = editProfile.ProfileName;
                List<String> sentAddress = editProfile.EmailAddress;
                if (sentAddress.Count > 1)
                {
                    // SubItems[1] is the Recipients column; SubItems[0] is the row text set above.
                    listView_ProfileSetting.Items[currentIndex].SubItems[1].Text = sentAddress.Count + " " + StringTable_Main.EmailAddress_Many;
                }
                else
                {
                    listView_ProfileSetting.Items[currentIndex].SubItems[1].Text = sentAddress.Count + " " + StringTable_Main.EmailAddress_Single;
                }

                // edit GUI profile
                _profilesGui[currentIndex] = editProfile.ProfileGui;

                // Save
                var lp = Form_Configuration.Config.SectionDeviceStatusEmailProfile;
                // The edited profile replaces the entry at the same index rather than being
                // appended.
                lp[currentIndex] = editProfile.ProfileGui.ConfigProfile;
                SetConfigurationDeviceStatusEmailProfiles(lp);
            }
            editProfile.Dispose();
        }

        // Double click to edit profile
        private void listView_ProfileSetting_DoubleClick(object sender, EventArgs e)
        {
            // Reuses the Edit handler, which returns at once if no row is selected.
            button_Edit_Click(sender, e);
        }

        /// <summary>
        /// Delete button Click
        /// </summary>
        private void button_Delete_Click(object sender, EventArgs e)
        {
            // check be selected item.
            if (listView_ProfileSetting.SelectedItems.Count > 0)
            {
                // message for delete confirm
                using (var form = new Form_Message_Warning(StringTable_Main.Warning_DeleteProfile, "BelriRo Tool", false))
                {
                    // Any answer other than Yes returns before the button state and focus updates
                    // below.
                    if (form.ShowDialog() != DialogResult.Yes)
                    {
                        return;
                    }
                }

                // get deleting index
                Int32 currentIndex = listView_ProfileSetting.SelectedIndices[0];

                // delete in Profile setting
                listView_ProfileSetting.BeginUpdate();
                // The row is removed between BeginUpdate and EndUpdate so the list view redraws
                // once.
                listView_ProfileSetting.Items.RemoveAt(currentIndex);
                listView_ProfileSetting.EndUpdate();

                // delete GUI profile
                _profilesGui.RemoveAt(currentIndex);

                // Save
                var lp = Form_Configuration.Config.SectionDeviceStatusEmailProfile;
                // Removing the same index from the config list keeps all three lists aligned.
                lp.RemoveAt(currentIndex);
                SetConfigurationDeviceStatusEmailProfiles(lp);
            }

            // After a removal no row is selected, so Edit and Delete become disabled.
            SetEditDeleteButtonStatus();
            listView_ProfileSetting.Focus();
        }
        #endregion

        #region Notification common methods
        /// <summary>
        /// Make Gui profiles from ini profiles
        /// </summary>
        private void MakeProfilesGui()
        {
            // Cleared first so rebuilding from the configuration does not append to stale entries.
            _profilesGui.Clear();

            var lp = Form_Configuration.Config.SectionDeviceStatusEmailProfile;
            foreach (ConfigurationDeviceStatusEmailProfile profile in lp)
            {
                DeviceStatusEmailProfileGui profileGui = new DeviceStatusEmailProfileGui(profile);
                _profilesGui.Add(profileGui);
            }
        }

        /// <summary>
        /// Profile Name change check
        /// </summary>
        public void RenameProfileFiles()
        {
            // Step one deletes the file of each GUI profile whose OldProfileName is null, unless a
            // renamed profile's OldProfileSaveName equals that save name, since that file is moved
            // by the rename stages below. Any exception stops the remaining steps.
            try
            {
                // Delete that was Deleted Profile(Profile.Gui.OldProfileName == null)
                _profilesGui
                    .Where(guiProfile => guiProfile.OldProfileName == null)
                    .Where(guiProfile => !_profilesGui.Any(p => p.OldProfileName != null && p.OldProfileName != p.ConfigProfile.Name && p.OldProfileSaveName == guiProfile.ProfileSaveName))
                    .Select(guiProfile => AppInfo.UserFolder + @"\profile." + guiProfile.ProfileSaveName + ".data")
                    .Where(File.Exists)
                    .ToList()
                    .ForEach(File.Delete);

                // Rename that changed Profile Name - Stage 1
                List<DeviceStatusEmailProfileGui> renamedGuiProfiles =
                    _profilesGui
                        .Where(guiProfile => guiProfile.OldProfileName != null)
                        .Where(guiProfile => guiProfile.OldProfileName != guiProfile.ConfigProfile.Name)
                        .ToList();

                // Every renamed profile's old file is first moved aside to .tmp before any file
                // gets its new name, so that swapped names (A to B while B becomes A) do not
                // overwrite each other.
                foreach (DeviceStatusEmailProfileGui guiProfile in renamedGuiProfiles)
                {
                    String fileName = AppInfo.UserFolder + @"\profile." + guiProfile.OldProfileSaveName + ".data";
                    if (File.Exists(fileName))
                    {
                        // Copy with overwrite and then delete acts as a move that also replaces a
                        // leftover .tmp file.
                        File.Copy(fileName, fileName + ".tmp", true);
                        File.Delete(fileName);
                    }
                }

                // Rename that changed Profile Name - Stage 2
                foreach (DeviceStatusEmailProfileGui guiProfile in renamedGuiProfiles)
                {
                    // Stage two moves each .tmp file to the profile's new save name, overwriting
                    // any file already there.
                    String fileName = AppInfo.UserFolder + @"\profile." + guiProfile.OldProfileSaveName + ".data.tmp";
                    String newFileName = AppInfo.UserFolder + @"\profile." + guiProfile.ProfileSaveName + ".data";
                    if (File.Exists(fileName))
                    {
                        File.Copy(fileName, AppInfo.UserFolder + @"\profile." + guiProfile.ProfileSaveName + ".data", true);
                        File.Delete(fileName);
                    }
                    else
                    {
                        // With no .tmp file, any file at the new name is removed so the renamed
                        // profile does not take over another file; File.Delete does not throw when
                        // the file is absent.
                        File.Delete(newFileName);
                    }
                }

                // Delete that was created on previous versions
                List<String> newDeviceStatusFiles =
                    _profilesGui
                        .Select(profile => "profile." + profile.ProfileSaveName + ".data")
                        .ToList();

                // Any profile.*.data file whose name is not one of the current profiles' file
                // names is removed. Names are compared, as Mono joins the folder and the name with
                // '/'. The comparison is exact string equality.
                Directory
                    .GetFiles(AppInfo.UserFolder, "profile.*.data")
                    .Where(fileName => !newDeviceStatusFiles.Contains(Path.GetFileName(fileName)))
                    .ToList()
                    .ForEach(File.Delete);

                // Change OldProfileName
                _profilesGui.ForEach(delegate(DeviceStatusEmailProfileGui guiProfile)
                {
                    // Runs only after every file step succeeded; an exception earlier skips it.
                    guiProfile.SetOldProfileName();
                });
            }
            catch (Exception)
            {
                // The exception is swallowed and a fixed message is logged, so callers see a
                // normal return.
                Utils.APPLib.ApplicationLog.ApplicationLogger.Error(Utils.APPLib.ApplicationLog.LogCategory.Config, @"File IO Error. (ex.Message)");
            }
        }
        #endregion
        #endregion

        #region コマンドのメソッド
        /// <summary>
        /// Notification setting update
        /// </summary>
        public Int32 InitNotificationSettings()
        {
            // Notification send status
            checkBox_SendNotification.Checked = Form_Configuration.Config.SectionDeviceStatus.Enable;
            // Assigning Checked fires CheckedChanged only when the value changes, so the enabled
            // state is applied explicitly here in either case.
            SetNotificationGuiEnabled(checkBox_SendNotification.Checked);

            // from address setting set
            textBox_NotificationFromAddress.Text = Form_Configuration.Config.SectionDeviceStatus.EmailFrom;

            // Polling period
            numericUpDown_Period.Value = Form_Configuration.Config.SectionDeviceStatus.NetworkPeriod;

            // Profile setting update
            MakeProfilesGui();
            // Both MakeProfilesGui and ListViewUpdate build from the same config list, so
            // _profilesGui and the rows start out aligned.
            ListViewUpdate();

            // Always returns 0.
            return 0;
        }

        /// <summary>
        /// Profile listView リスト更新
        /// </summary>
        public void ListViewUpdate()
        {
            // Rebuilds the rows from the config list only; _profilesGui is not rebuilt, so calling
            // this alone relies on the two already matching.
            listView_ProfileSetting.Items.Clear();
            foreach (ConfigurationDeviceStatusEmailProfile profile in Form_Configuration.Config.SectionDeviceStatusEmailProfile)
            {
                String[] ary =
                {
                    profile.Name,
                    profile.EmailTo.Count + (profile.EmailTo.Count > 1 ? " " + StringTable_Main.EmailAddress_Many : " " + StringTable_Main.EmailAddress_Single)
                };
                // Each row holds the profile name and the recipient count label, using the same
                // plural rule as Add and Edit.
                listView_ProfileSetting.Items.Add(new ListViewItem(ary));
            }
            listView_ProfileSetting.Update();
        }
        #endregion

        #region Check Length and Format

        /// <summary>
        /// Returns true whenever notification is off; otherwise the sender address must be at least
        /// one character.
        /// </summary>
        internal bool textBox_NotificationFromAddress_Length()
        {
            bool flag = true;
            // Check notification from address (only if enabled)
            if (checkBox_SendNotification.Checked && (textBox_NotificationFromAddress.Text.Length < 1))
            {
                flag = false;
            }

            return flag;
        }

        /// <summary>
        /// Also true whenever notification is off.
        /// </summary>
        internal bool textBox_NotificationFromAddress_Format()
        {
            bool flag = true;
            // Check notification from address (only if enabled)
            if (checkBox_SendNotification.Checked &&
                (!Regex.IsMatch(textBox_NotificationFromAddress.Text, @"\A[a-zA-Z0-9._%+-]+@[a-zA-Z0-9.-]+\.[a-zA-Z0-9-]+\z")))
            {
                flag = false;
            }

            return flag;
        }
        #endregion

        #region Private methods

        private void listView_ProfileSetting_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetEditDeleteButtonStatus();
        }
        #endregion

        private void numericUpDown_Period_ValueChanged(object sender, EventArgs e)
        {
            // The control has no decimal places and its range is 1 to 1440, so the cast to Int32
            // always fits.
            Int32 value = (Int32)numericUpDown_Period.Value;
            ConfigurationPropertySetHelper.CheckAndSet(Form_Configuration.Config.SectionDeviceStatus, _ => _.NetworkPeriod, value);

        }

        /// <summary>
        /// Disposes the component container before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control, applies localized resources, wires the event handlers and limits
        /// the period to 1 to 1440 with a start value of 1; it must run before any other member
        /// touches a control.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UserControlNotification));
            this.listView_ProfileSetting = new ListView();
            this.ProfileName = new ColumnHeader();
            this.Recipients = new ColumnHeader();
            this.button_Edit = new Button();
            this.button_Add = new Button();
            this.button_Delete = new Button();
            this.label24 = new Label();
            this.label5 = new Label();
            this.textBox_NotificationFromAddress = new TextBox();
            this.checkBox_SendNotification = new CheckBox();
            this.label1 = new Label();
            this.numericUpDown_Period = new NumericUpDown();
            this.label3 = new Label();
            this.label2 = new Label();
            ((ISupportInitialize)(this.numericUpDown_Period)).BeginInit();
            this.SuspendLayout();
            // 
            // listView_ProfileSetting
            // 
            resources.ApplyResources(this.listView_ProfileSetting, "listView_ProfileSetting");
            this.listView_ProfileSetting.Columns.AddRange(new ColumnHeader[] {
            this.ProfileName,
            this.Recipients});
            this.listView_ProfileSetting.FullRowSelect = true;
            this.listView_ProfileSetting.HideSelection = false;
            this.listView_ProfileSetting.MultiSelect = false;
            this.listView_ProfileSetting.Name = "listView_ProfileSetting";
            this.listView_ProfileSetting.UseCompatibleStateImageBehavior = false;
            this.listView_ProfileSetting.View = View.Details;
            this.listView_ProfileSetting.SelectedIndexChanged += new EventHandler(this.listView_ProfileSetting_SelectedIndexChanged);
            this.listView_ProfileSetting.DoubleClick += new EventHandler(this.listView_ProfileSetting_DoubleClick);
            // 
            // ProfileName
            // 
            resources.ApplyResources(this.ProfileName, "ProfileName");
            // 
            // Recipients
            // 
            resources.ApplyResources(this.Recipients, "Recipients");
            // 
            // button_Edit
            // 
            resources.ApplyResources(this.button_Edit, "button_Edit");
            this.button_Edit.Name = "button_Edit";
            this.button_Edit.UseVisualStyleBackColor = true;
            this.button_Edit.Click += new EventHandler(this.button_Edit_Click);
            // 
            // button_Add
            // 
            resources.ApplyResources(this.button_Add, "button_Add");
            this.button_Add.Name = "button_Add";
            this.button_Add.UseVisualStyleBackColor = true;
            this.button_Add.Click += new EventHandler(this.button_Add_Click);
            // 
            // button_Delete
            // 
            resources.ApplyResources(this.button_Delete, "button_Delete");
            this.button_Delete.Name = "button_Delete";
            this.button_Delete.UseVisualStyleBackColor = true;
            this.button_Delete.Click += new EventHandler(this.button_Delete_Click);
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // textBox_NotificationFromAddress
            // 
            resources.ApplyResources(this.textBox_NotificationFromAddress, "textBox_NotificationFromAddress");
            this.textBox_NotificationFromAddress.Name = "textBox_NotificationFromAddress";
            this.textBox_NotificationFromAddress.TextChanged += new EventHandler(this.textBox_NotificationFromAddress_TextChanged);
            // 
            // checkBox_SendNotification
            // 
            resources.ApplyResources(this.checkBox_SendNotification, "checkBox_SendNotification");
            this.checkBox_SendNotification.Name = "checkBox_SendNotification";
            this.checkBox_SendNotification.UseVisualStyleBackColor = true;
            this.checkBox_SendNotification.CheckedChanged += new EventHandler(this.checkBox_SendNotification_CheckedChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = Color.FromArgb(237, 237, 237);
            this.label1.Name = "label1";
            // 
            // numericUpDown_Period
            // 
            resources.ApplyResources(this.numericUpDown_Period, "numericUpDown_Period");
            this.numericUpDown_Period.Maximum = new decimal(new int[] {
            1440,
            0,
            0,
            0});
            this.numericUpDown_Period.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_Period.Name = "numericUpDown_Period";
            this.numericUpDown_Period.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_Period.ValueChanged += new EventHandler(this.numericUpDown_Period_ValueChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // UserControlNotification
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.BackColor = Color.White;
            this.Controls.Add(this.numericUpDown_Period);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label24);
            this.Controls.Add(this.button_Add);
            this.Controls.Add(this.button_Edit);
            this.Controls.Add(this.listView_ProfileSetting);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textBox_NotificationFromAddress);
            this.Controls.Add(this.button_Delete);
            this.Controls.Add(this.checkBox_SendNotification);
            this.Name = "UserControlNotification";
            ((ISupportInitialize)(this.numericUpDown_Period)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
