/*
 * Reads the SNMPv3 keys of the mode's [Etc] section through its property table and enables only
 * the fields that the chosen key type uses. On OK, GetEntries turns the controls into key and
 * value pairs twice: first to test them on a fresh section of the same type, then to write them
 * into the live section. Both passes set keys through SetKey. Nothing is written to disk here; the
 * values land in the settings object that Form_Configuration shares, and Cancel sets no key at
 * all.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BelriRo.Gui.Strings;
using BelriRo.Utils.APPLib.Ini;

namespace BelriRo.Gui.Forms
{
    /// <summary>
    /// Edits the SNMPv3 keys of [Etc] (of the proxy settings in proxy mode): key type, user name,
    /// context name, authentication method and password or key, privacy protocol and password or
    /// key. OK checks every value against the section's own rules on a blank section first, so a
    /// rejected value leaves the settings as they were and keeps the dialog open.
    /// </summary>
    public class Form_EditSNMPv3 : Form
    {
        private const string MessageTitle = "Example BelriRo Tool";

        /// <summary>
        /// INI key names of [Etc]. They index KeyPropertyTable for reading and are passed to
        /// CheckAndSetIniKey for writing.
        /// </summary>
        private const string KeyKeyType = "snmpv3.keytype";
        private const string KeyUserName = "snmpv3.username";
        private const string KeyContextName = "snmpv3.contextname";
        private const string KeyHash = "snmpv3.hash";
        private const string KeyAuthPassword = "snmpv3.auth_password";
        private const string KeyAuthKey = "snmpv3.auth_key";
        private const string KeyPriProtocol = "snmpv3.pri_protocol";
        private const string KeyPriPassword = "snmpv3.pri_password";
        private const string KeyPriKey = "snmpv3.pri_key";

        /// <summary>
        /// The file values of the key type, hash and privacy enums, in the order of their members
        /// and of the radio buttons and combo box items.
        /// </summary>
        private static readonly string[] KeyTypeValues = { "default", "password", "binary_key" };
        /// <summary>
        /// Index 0 is MD5 and 1 is SHA1, matching the items added to comboBox_AuthMethod in the
        /// constructor and the entries of AuthKeyLength.
        /// </summary>
        private static readonly string[] HashValues = { "md5", "sha1" };
        /// <summary>
        /// Index order matches the two items of comboBox_PriProtocol.
        /// </summary>
        private static readonly string[] PriProtocolValues = { "des", "aes" };

        /// <summary>
        /// Hex digits of a binary authentication key: 16 bytes for MD5, 20 for SHA1.
        /// </summary>
        private static readonly int[] AuthKeyLength = { 32, 40 };

        /// <summary>
        /// Keys that SetKey empties before it sets them: the passwords and binary keys of
        /// authentication and privacy.
        /// </summary>
        private static readonly HashSet<string> CipherKeys = new HashSet<string> { KeyAuthPassword, KeyAuthKey, KeyPriPassword, KeyPriKey };

        /// <summary>
        /// Live [Etc] section of the mode's shared settings. The constructor reads it, and only an
        /// accepted OK writes it.
        /// </summary>
        private readonly ConfigurationSectionBase _etc;

        private IContainer components;
        private RadioButton radioButton_Default;
        private RadioButton radioButton_Password;
        private RadioButton radioButton_BinaryKey;
        private Label label_UserName;
        private TextBox textBox_UserName;
        private Label label_ContextName;
        private TextBox textBox_ContextName;
        private Label label_AuthMethod;
        private ComboBox comboBox_AuthMethod;
        private Label label_AuthPassword;
        private TextBox textBox_AuthPassword;
        private Label label_AuthKey;
        private TextBox textBox_AuthKey;
        private Label label_PriProtocol;
        private ComboBox comboBox_PriProtocol;
        private Label label_PriPassword;
        private TextBox textBox_PriPassword;
        private Label label_PriKey;
        private TextBox textBox_PriKey;
        private Button button_OK;
        private Button button_Cancel;

        public Form_EditSNMPv3()
        {
            InitializeComponent();
            comboBox_AuthMethod.Items.AddRange(new object[] { StringTable_Main.AuthenticationMethod_MD5, StringTable_Main.AuthenticationMethod_SHA1 });

            _etc = CommonUtil.GetMode() == CommonUtil.Mode.Proxy
                ? Form_Configuration.ConfigProxy.SectionEtc
                : Form_Configuration.Config.SectionEtc;

            // The stored values are enum members, so Convert.ToInt32 gives their position. For
            // example, a stored hash of sha1 gives 1 and selects the SHA1 item.
            var keyType = Convert.ToInt32(GetValue(KeyKeyType));
            radioButton_Default.Checked = keyType == 0;
            radioButton_Password.Checked = keyType == 1;
            radioButton_BinaryKey.Checked = keyType == 2;
            textBox_UserName.Text = (string)GetValue(KeyUserName);
            textBox_ContextName.Text = (string)GetValue(KeyContextName);
            comboBox_AuthMethod.SelectedIndex = Convert.ToInt32(GetValue(KeyHash));
            textBox_AuthPassword.Text = (string)GetValue(KeyAuthPassword);
            textBox_AuthKey.Text = (string)GetValue(KeyAuthKey);
            comboBox_PriProtocol.SelectedIndex = Convert.ToInt32(GetValue(KeyPriProtocol));
            textBox_PriPassword.Text = (string)GetValue(KeyPriPassword);
            textBox_PriKey.Text = (string)GetValue(KeyPriKey);
            // Runs the enable rules once explicitly instead of relying on CheckedChanged having
            // fired during the assignments above.
            SetGuiEnable();
        }

        /// <summary>
        /// Reads the property behind an INI key from the live section, boxed as object.
        /// </summary>
        private object GetValue(string key)
        {
            return _etc.KeyPropertyTable[key].GetValue(_etc);
        }

        /// <summary>
        /// Position in KeyTypeValues taken from the radio buttons. Binary key is the fallback when
        /// neither of the first two is checked.
        /// </summary>
        private int KeyTypeIndex
        {
            get { return radioButton_Default.Checked ? 0 : radioButton_Password.Checked ? 1 : 2; }
        }

        /// <summary>
        /// The default key type uses the device's factory user and passwords, so nothing else is
        /// entered; passwords and binary keys exclude each other.
        /// </summary>
        private void SetGuiEnable()
        {
            // With Password checked both key boxes are off, and with Binary key both password
            // boxes are off.
            var custom = !radioButton_Default.Checked;
            label_UserName.Enabled = textBox_UserName.Enabled = custom;
            label_ContextName.Enabled = textBox_ContextName.Enabled = custom;
            label_AuthMethod.Enabled = comboBox_AuthMethod.Enabled = custom;
            label_PriProtocol.Enabled = comboBox_PriProtocol.Enabled = custom;
            label_AuthPassword.Enabled = textBox_AuthPassword.Enabled = radioButton_Password.Checked;
            label_PriPassword.Enabled = textBox_PriPassword.Enabled = radioButton_Password.Checked;
            label_AuthKey.Enabled = textBox_AuthKey.Enabled = radioButton_BinaryKey.Checked;
            label_PriKey.Enabled = textBox_PriKey.Enabled = radioButton_BinaryKey.Checked;
        }

        private void radioButton_KeyType_CheckedChanged(object sender, EventArgs e)
        {
            SetGuiEnable();
        }

        /// <summary>
        /// The keys to write with their file values and the message shown when one is refused.
        /// Passwords and binary keys are written only for their own key type, so switching type
        /// keeps the other pair.
        /// </summary>
        private List<Tuple<string, string, string>> GetEntries()
        {
            // The key type is always the first entry. Its value comes from a fixed table, so a
            // refusal of it can only be an internal error.
            var entries = new List<Tuple<string, string, string>>
            {
                Tuple.Create(KeyKeyType, KeyTypeValues[KeyTypeIndex], StringTable_Main.Error_Internal)
            };
            // With the default key type every other key keeps its stored value.
            if (radioButton_Default.Checked)
            {
                return entries;
            }

            entries.Add(Tuple.Create(KeyUserName, textBox_UserName.Text, StringTable_Main.Error_SnmpV3UserName));
            entries.Add(Tuple.Create(KeyContextName, textBox_ContextName.Text, StringTable_Main.Error_SnmpV3ContextName));
            // Both combo boxes are drop-down lists, so the selected position always picks an entry
            // of the matching value table.
            entries.Add(Tuple.Create(KeyHash, HashValues[comboBox_AuthMethod.SelectedIndex], StringTable_Main.Error_Internal));
            entries.Add(Tuple.Create(KeyPriProtocol, PriProtocolValues[comboBox_PriProtocol.SelectedIndex], StringTable_Main.Error_Internal));
            if (radioButton_Password.Checked)
            {
                entries.Add(Tuple.Create(KeyAuthPassword, textBox_AuthPassword.Text, StringTable_Main.Error_SnmpV3Password));
                entries.Add(Tuple.Create(KeyPriPassword, textBox_PriPassword.Text, StringTable_Main.Error_SnmpV3Password));
            }
            else
            {
                // Binary keys are trimmed exactly as CheckInput checks them. Passwords are written
                // as typed, spaces included.
                entries.Add(Tuple.Create(KeyAuthKey, textBox_AuthKey.Text.Trim(), StringTable_Main.Error_SnmpV3Key));
                entries.Add(Tuple.Create(KeyPriKey, textBox_PriKey.Text.Trim(), StringTable_Main.Error_SnmpV3Key));
            }
            return entries;
        }

        /// <summary>
        /// Returns the message for the first value the section refuses, or null. Binary keys must
        /// be hex, the authentication key as long as the hash; the privacy key length and the weak
        /// DES keys are the section's own check, run with SNMPv3 on.
        /// </summary>
        private string CheckInput()
        {
            var authKey = textBox_AuthKey.Text.Trim();
            // The two keys are joined before the hex test, so a bad digit in either one refuses
            // both with the same message. Two empty keys also fail, because the pattern needs at
            // least one digit. Example: with SHA1 selected, a 32-digit authentication key fails
            // the length test, which needs 40.
            if (radioButton_BinaryKey.Checked && (!Regex.IsMatch(authKey + textBox_PriKey.Text.Trim(), "^[0-9A-Fa-f]+$") ||
                                                  authKey.Length != AuthKeyLength[comboBox_AuthMethod.SelectedIndex]))
            {
                return StringTable_Main.Error_SnmpV3Key;
            }

            var entries = GetEntries();
            // A fresh section of the live section's type, so the checks run without touching the
            // settings. Activator needs the type to have a public parameterless constructor.
            var blank = (ConfigurationSectionBase)Activator.CreateInstance(_etc.GetType());
            // FirstOrDefault stops at the first refused entry, so later entries are never set on
            // the blank section.
            var refused = entries.FirstOrDefault(x => SetKey(blank, x.Item1, x.Item2) != ConfigurationControlBase.ParseIniFileError.Normal);
            if (refused != null)
            {
                return refused.Item3;
            }

            // Set after the entries so that the whole-section check sees them together.
            blank.CheckAndSetIniKey("snmpv3.enable", "yes");
            // CheckSectionSetting can report the offending item through errorItem, but only the
            // returned code is used here.
            var errorItem = string.Empty;
            switch (blank.CheckSectionSetting(ref errorItem))
            {
                case ConfigurationControlBase.ParseIniFileError.Normal:
                    return null;
                // Only the weak DES key result has its own message; every other failure shows the
                // generic key message.
                case ConfigurationControlBase.ParseIniFileError.SnmpV3WellKnownSimpleDesKeyError:
                    return StringTable_Main.Error_SpecKeyDES;
                default:
                    return StringTable_Main.Error_SnmpV3Key;
            }
        }

        /// <summary>
        /// A ciphered key refuses a new value while it holds one, and an empty value empties it, so
        /// it is emptied first.
        /// </summary>
        private static ConfigurationControlBase.ParseIniFileError SetKey(ConfigurationSectionBase etc, string key, string value)
        {
            if (CipherKeys.Contains(key))
            {
                etc.CheckAndSetIniKey(key, string.Empty);
            }
            // CheckInput tests this result. button_OK_Click ignores it because the same entries
            // have already passed on the blank section.
            return etc.CheckAndSetIniKey(key, value);
        }

        /// <summary>
        /// Writes the keys and closes with OK; a refused value leaves the dialog open.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            // Validation finishes before any write, so a refusal leaves _etc unchanged.
            var error = CheckInput();
            if (error != null)
            {
                using (var message = new Form_Message_Error(error, MessageTitle))
                {
                    message.ShowDialog();
                }
                return;
            }

            // The entries are rebuilt from the same controls, so they match what CheckInput
            // accepted.
            foreach (var entry in GetEntries())
            {
                SetKey(_etc, entry.Item1, entry.Item2);
            }
            // Setting DialogResult closes the modal dialog. button_OK has no DialogResult of its
            // own, so only this line closes it.
            DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// button_Cancel closes through its DialogResult and CancelButton without setting any key.
        /// The three radio buttons sit directly on the form, so they form one group and share one
        /// CheckedChanged handler.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form_EditSNMPv3));
            this.radioButton_Default = new RadioButton();
            this.radioButton_Password = new RadioButton();
            this.radioButton_BinaryKey = new RadioButton();
            this.label_UserName = new Label();
            this.textBox_UserName = new TextBox();
            this.label_ContextName = new Label();
            this.textBox_ContextName = new TextBox();
            this.label_AuthMethod = new Label();
            this.comboBox_AuthMethod = new ComboBox();
            this.label_AuthPassword = new Label();
            this.textBox_AuthPassword = new TextBox();
            this.label_AuthKey = new Label();
            this.textBox_AuthKey = new TextBox();
            this.label_PriProtocol = new Label();
            this.comboBox_PriProtocol = new ComboBox();
            this.label_PriPassword = new Label();
            this.textBox_PriPassword = new TextBox();
            this.label_PriKey = new Label();
            this.textBox_PriKey = new TextBox();
            this.button_OK = new Button();
            this.button_Cancel = new Button();
            this.SuspendLayout();
            // 
            // radioButton_Default
            // 
            resources.ApplyResources(this.radioButton_Default, "radioButton_Default");
            this.radioButton_Default.Name = "radioButton_Default";
            this.radioButton_Default.UseVisualStyleBackColor = true;
            this.radioButton_Default.CheckedChanged += new EventHandler(this.radioButton_KeyType_CheckedChanged);
            // 
            // radioButton_Password
            // 
            resources.ApplyResources(this.radioButton_Password, "radioButton_Password");
            this.radioButton_Password.Name = "radioButton_Password";
            this.radioButton_Password.UseVisualStyleBackColor = true;
            this.radioButton_Password.CheckedChanged += new EventHandler(this.radioButton_KeyType_CheckedChanged);
            // 
            // radioButton_BinaryKey
            // 
            resources.ApplyResources(this.radioButton_BinaryKey, "radioButton_BinaryKey");
            this.radioButton_BinaryKey.Name = "radioButton_BinaryKey";
            this.radioButton_BinaryKey.UseVisualStyleBackColor = true;
            this.radioButton_BinaryKey.CheckedChanged += new EventHandler(this.radioButton_KeyType_CheckedChanged);
            // 
            // label_UserName
            // 
            resources.ApplyResources(this.label_UserName, "label_UserName");
            this.label_UserName.Name = "label_UserName";
            // 
            // textBox_UserName
            // 
            resources.ApplyResources(this.textBox_UserName, "textBox_UserName");
            this.textBox_UserName.Name = "textBox_UserName";
            // 
            // label_ContextName
            // 
            resources.ApplyResources(this.label_ContextName, "label_ContextName");
            this.label_ContextName.Name = "label_ContextName";
            // 
            // textBox_ContextName
            // 
            resources.ApplyResources(this.textBox_ContextName, "textBox_ContextName");
            this.textBox_ContextName.Name = "textBox_ContextName";
            // 
            // label_AuthMethod
            // 
            resources.ApplyResources(this.label_AuthMethod, "label_AuthMethod");
            this.label_AuthMethod.Name = "label_AuthMethod";
            // 
            // comboBox_AuthMethod
            // 
            this.comboBox_AuthMethod.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_AuthMethod, "comboBox_AuthMethod");
            this.comboBox_AuthMethod.Name = "comboBox_AuthMethod";
            // 
            // label_AuthPassword
            // 
            resources.ApplyResources(this.label_AuthPassword, "label_AuthPassword");
            this.label_AuthPassword.Name = "label_AuthPassword";
            // 
            // textBox_AuthPassword
            // 
            resources.ApplyResources(this.textBox_AuthPassword, "textBox_AuthPassword");
            this.textBox_AuthPassword.Name = "textBox_AuthPassword";
            this.textBox_AuthPassword.UseSystemPasswordChar = true;
            // 
            // label_AuthKey
            // 
            resources.ApplyResources(this.label_AuthKey, "label_AuthKey");
            this.label_AuthKey.Name = "label_AuthKey";
            // 
            // textBox_AuthKey
            // 
            resources.ApplyResources(this.textBox_AuthKey, "textBox_AuthKey");
            this.textBox_AuthKey.Name = "textBox_AuthKey";
            this.textBox_AuthKey.UseSystemPasswordChar = true;
            // 
            // label_PriProtocol
            // 
            resources.ApplyResources(this.label_PriProtocol, "label_PriProtocol");
            this.label_PriProtocol.Name = "label_PriProtocol";
            // 
            // comboBox_PriProtocol
            // 
            this.comboBox_PriProtocol.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_PriProtocol.Items.AddRange(new object[] {
            resources.GetString("comboBox_PriProtocol.Items"),
            resources.GetString("comboBox_PriProtocol.Items1")});
            resources.ApplyResources(this.comboBox_PriProtocol, "comboBox_PriProtocol");
            this.comboBox_PriProtocol.Name = "comboBox_PriProtocol";
            // 
            // label_PriPassword
            // 
            resources.ApplyResources(this.label_PriPassword, "label_PriPassword");
            this.label_PriPassword.Name = "label_PriPassword";
            // 
            // textBox_PriPassword
            // 
            resources.ApplyResources(this.textBox_PriPassword, "textBox_PriPassword");
            this.textBox_PriPassword.Name = "textBox_PriPassword";
            this.textBox_PriPassword.UseSystemPasswordChar = true;
            // 
            // label_PriKey
            // 
            resources.ApplyResources(this.label_PriKey, "label_PriKey");
            this.label_PriKey.Name = "label_PriKey";
            // 
            // textBox_PriKey
            // 
            resources.ApplyResources(this.textBox_PriKey, "textBox_PriKey");
            this.textBox_PriKey.Name = "textBox_PriKey";
            this.textBox_PriKey.UseSystemPasswordChar = true;
            // 
            // button_OK
            // 
            resources.ApplyResources(this.button_OK, "button_OK");
            this.button_OK.Name = "button_OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.button_Cancel, "button_Cancel");
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // Form_EditSNMPv3
            // 
            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button_Cancel;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.radioButton_Default);
            this.Controls.Add(this.radioButton_Password);
            this.Controls.Add(this.radioButton_BinaryKey);
            this.Controls.Add(this.label_UserName);
            this.Controls.Add(this.textBox_UserName);
            this.Controls.Add(this.label_ContextName);
            this.Controls.Add(this.textBox_ContextName);
            this.Controls.Add(this.label_AuthMethod);
            this.Controls.Add(this.comboBox_AuthMethod);
            this.Controls.Add(this.label_AuthPassword);
            this.Controls.Add(this.textBox_AuthPassword);
            this.Controls.Add(this.label_AuthKey);
            this.Controls.Add(this.textBox_AuthKey);
            this.Controls.Add(this.label_PriProtocol);
            this.Controls.Add(this.comboBox_PriProtocol);
            this.Controls.Add(this.label_PriPassword);
            this.Controls.Add(this.textBox_PriPassword);
            this.Controls.Add(this.label_PriKey);
            this.Controls.Add(this.textBox_PriKey);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_EditSNMPv3";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
