/*
 * An SNMP settings panel that loads the SNMP protocol choice, community names and timeout from the
 * shared configuration objects on Form_Configuration into its controls, and writes each edit back
 * as soon as a control is clicked or left. _mode is read once at construction and decides whether
 * Config or ConfigProxy is read and written; only BelriRo mode shows and saves the timeout. The
 * constructor lays out the controls for the mode before loading values. Protocol clicks recompute
 * which groups are enabled and store the v1/v3 flags. The text box handlers filter typed keys,
 * handle Ctrl+C/A/V themselves, and check for ASCII before storing a community name.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using BelriRo.Gui.Forms;
using BelriRo.Gui.Strings;
using BelriRo.Utils.APPLib.Ini;
using Keys = System.Windows.Forms.Keys;

namespace BelriRo.Gui.ConfigurationPanels
{
    public partial class UserControlSnmpSetting : UserControl
    {
        /// <summary>
        /// Every choice between Config and ConfigProxy tests this against BelriRo, so any other
        /// mode value goes to ConfigProxy.
        /// </summary>
        private readonly CommonUtil.Mode _mode;
        /// <summary>
        /// Vertical gap in pixels that SetGuiLocation leaves between stacked controls.
        /// </summary>
        private const int SpaceLinkTop = 20;

        public UserControlSnmpSetting()
        {
            // Must run first because SetGuiLocation and InitSnmpSettings use the controls it
            // creates.
            InitializeComponent();

            _mode = CommonUtil.GetMode();
            // Layout runs even at design time; only the loading of configuration values below is
            // skipped there.
            SetGuiLocation();

            // DesignMode is not yet reliable inside a constructor, so LicenseManager.UsageMode is
            // checked as well.
            if (!DesignMode && LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                InitSnmpSettings();
            }
        }

        /// <summary>
        ///     設定ファイルの設定内容を画面に反映します。
        /// </summary>
        public void InitSnmpSettings()
        {
            //// Control inits
            // SNMP settings
            radioButton_V1Only.Checked = _mode == CommonUtil.Mode.BelriRo
                ? Form_Configuration.Config.SectionEtc.Snmpv1Enable && !Form_Configuration.Config.SectionEtc.Snmpv3Enable
                : Form_Configuration.ConfigProxy.SectionEtc.Snmpv1Enable && !Form_Configuration.ConfigProxy.SectionEtc.Snmpv3Enable;

            radioButton_V3Only.Checked = _mode == CommonUtil.Mode.BelriRo
                ? !Form_Configuration.Config.SectionEtc.Snmpv1Enable && Form_Configuration.Config.SectionEtc.Snmpv3Enable
                : !Form_Configuration.ConfigProxy.SectionEtc.Snmpv1Enable && Form_Configuration.ConfigProxy.SectionEtc.Snmpv3Enable;

            radioButton_V1V3.Checked = _mode == CommonUtil.Mode.BelriRo
                ? Form_Configuration.Config.SectionEtc.Snmpv1Enable && Form_Configuration.Config.SectionEtc.Snmpv3Enable
                : Form_Configuration.ConfigProxy.SectionEtc.Snmpv1Enable && Form_Configuration.ConfigProxy.SectionEtc.Snmpv3Enable;

            // The timeout is loaded only in BelriRo (normal) mode; otherwise its controls are hidden and keep
            // the designer value of 3.
            if (_mode == CommonUtil.Mode.BelriRo) numericUpDown_SnmpTimeOut.Value = Form_Configuration.Config.SectionDeviceTarget.Timeout;
            // The write community name goes to the Set box and the read community name goes to the
            // Get box.
            textBox_CommNameSet.Text = _mode == CommonUtil.Mode.BelriRo ? Form_Configuration.Config.SectionEtc.Snmpv1WriteCommunityName : Form_Configuration.ConfigProxy.SectionEtc.Snmpv1WriteCommunityName;
            textBox_CommNameGet.Text = _mode == CommonUtil.Mode.BelriRo ? Form_Configuration.Config.SectionEtc.Snmpv1ReadCommunityName : Form_Configuration.ConfigProxy.SectionEtc.Snmpv1ReadCommunityName;

            // If both flags are false, all three radios end up unchecked and SetGuiEnable disables
            // both the v1 and the v3 groups.
            SetGuiEnable();
        }

        private void SetGuiEnable()
        {
            // V1V3 counts toward both groups; for example, with V1V3 checked, v1Enable and
            // v3Enable are both true.
            bool v1Enable = radioButton_V1Only.Checked || radioButton_V1V3.Checked;
            bool v3Enable = radioButton_V3Only.Checked || radioButton_V1V3.Checked;

            label_V1_Setting.Enabled = v1Enable;
            label_CommName.Enabled = v1Enable;
            label_CommNameSet.Enabled = v1Enable;
            textBox_CommNameSet.Enabled = v1Enable;
            label_CommNameGet.Enabled = v1Enable;
            textBox_CommNameGet.Enabled = v1Enable;

            label_V3_Setting.Enabled = v3Enable;
            button_EditV3Setting.Enabled = v3Enable;
        }

        private void SetGuiLocation()
        {
            // The chained assignment gives all three timeout controls one shared visibility.
            label_SnmpTimeOut.Visible =
            numericUpDown_SnmpTimeOut.Visible =
            label_SnmpTimeOutSeconds.Visible = _mode == CommonUtil.Mode.BelriRo;
            // When the timeout row is hidden, the v1 section starts below the V1V3 radio instead.
            // Each later Top is derived from the Bottom of the control just placed, so these
            // assignments must stay in this order.
            label_V1_Setting.Top = label_SnmpTimeOut.Visible ? label_SnmpTimeOut.Bottom + SpaceLinkTop : radioButton_V1V3.Bottom + SpaceLinkTop;
            label_CommName.Top = label_V1_Setting.Bottom + SpaceLinkTop;
            label_CommNameGet.Top = label_CommName.Bottom + SpaceLinkTop;
            // Each text box shares its label's Top, and the next row is measured from the text
            // box's Bottom.
            textBox_CommNameGet.Top = label_CommNameGet.Top;
            label_CommNameSet.Top = textBox_CommNameGet.Bottom + SpaceLinkTop;
            textBox_CommNameSet.Top = label_CommNameSet.Top;
            label_V3_Setting.Top = textBox_CommNameSet.Bottom + SpaceLinkTop;
            button_EditV3Setting.Top = label_V3_Setting.Bottom + SpaceLinkTop;
        }

        /// <summary>
        ///     SNMP プロトコル選択
        /// </summary>
        private void radioButton_SnmpProtocol_Click(object sender, EventArgs e)
        {
            // The flags below use the same formula as SetGuiEnable and are written at once, so the
            // shared configuration follows each click.
            SetGuiEnable();
            if(_mode == CommonUtil.Mode.BelriRo)
                {
                    Form_Configuration.Config.SectionEtc.Snmpv1Enable = radioButton_V1Only.Checked || radioButton_V1V3.Checked;
                    Form_Configuration.Config.SectionEtc.Snmpv3Enable = radioButton_V3Only.Checked || radioButton_V1V3.Checked;
                }
            else
                {
                    Form_Configuration.ConfigProxy.SectionEtc.Snmpv1Enable = radioButton_V1Only.Checked || radioButton_V1V3.Checked;
                    Form_Configuration.ConfigProxy.SectionEtc.Snmpv3Enable = radioButton_V3Only.Checked || radioButton_V1V3.Checked;
                }
        }

        /// <summary>
        ///     タイムアウト入力時
        /// </summary>
        private void numericUpDown_SnmpTimeOut_Leave(object sender, EventArgs e)
        {
            // Always writes to Config, because the timeout controls are visible only in BelriRo (normal) mode.
            ConfigurationPropertySetHelper.CheckAndSet<ConfigurationSectionDeviceTarget, int>(Form_Configuration.Config.SectionDeviceTarget, x => x.Timeout, (int)numericUpDown_SnmpTimeOut.Value);
        }

        /// <summary>
        ///     テキストボックス Leave
        /// </summary>
        private void textBox_CommName_Leave(object sender, EventArgs e)
        {
            // Skipped while the configuration form is cancelling, so leaving the box then neither
            // shows the error nor stores the value.
            if (Form_Configuration.IsCancel) return;
            var txt = (TextBox)sender;

            // An empty text is accepted. A non-empty text that fails ValidCheckAscii shows the
            // error, puts focus back and returns without storing, so the configuration keeps its
            // previous value.
            if (!CommonUtil.ValidCheckAscii(txt.Text) && txt.Text.Length >= 1)
            {
                using (var form = new Form_Message_Error(StringTable_Main.Error_InvalidCommName, "PelroFen"))
                {
                    form.ShowDialog();
                }
                txt.Focus();
                return;
            }

            // Both boxes share this handler, so the sender's Name tells which community name to
            // store.
            if (txt.Name == textBox_CommNameGet.Name)
            {
                if (_mode == CommonUtil.Mode.BelriRo)
                {
                    ConfigurationPropertySetHelper.CheckAndSet<ConfigurationSectionEtc, string>(Form_Configuration.Config.SectionEtc, x => x.Snmpv1ReadCommunityName, textBox_CommNameGet.Text);
                }
                else
                {
                    ConfigurationPropertySetHelper.CheckAndSet<ConfigurationSectionEtcProxy, string>(Form_Configuration.ConfigProxy.SectionEtc, x => x.Snmpv1ReadCommunityName, textBox_CommNameGet.Text);
                }
            }
            else
            {
                if (_mode == CommonUtil.Mode.BelriRo)
                {
                    ConfigurationPropertySetHelper.CheckAndSet<ConfigurationSectionEtc, string>(Form_Configuration.Config.SectionEtc, x => x.Snmpv1WriteCommunityName, textBox_CommNameSet.Text);
                }
                else
                {
                    ConfigurationPropertySetHelper.CheckAndSet<ConfigurationSectionEtcProxy, string>(Form_Configuration.ConfigProxy.SectionEtc, x => x.Snmpv1WriteCommunityName, textBox_CommNameSet.Text);
                }
            }
        }

        private void textBox_CommName_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete and the arrow keys pass through. Any other key is marked handled unless
            // CommName_CopyPaste returns true, which happens only after it has applied a paste
            // itself.
            if ( e.KeyCode == Keys.Delete ||
                e.KeyCode == Keys.Left ||
                e.KeyCode == Keys.Right)
            {
                e.Handled = false;
                return;
            }
            
            if ( !CommName_CopyPaste(sender, e.KeyCode) )
            {
                e.Handled = true;
            }
        }

        private void textBox_CommName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Characters that pass ValidCheckAscii are allowed.
            if (CommonUtil.ValidCheckAscii(e.KeyChar.ToString()))
            {
                e.Handled = false;
                return;
            }

            // Backspace (character code 8) is let through by its own test; every other character
            // is dropped.
            if (e.KeyChar == (char)8)
            {
                e.Handled = false;
                return;
            }

            e.Handled = true;
        }

        /// <summary>
        ///     [SNMP v3設定変更] ボタン 
        /// </summary>
        private void button_EditV3Setting_Click(object sender, EventArgs e)
        {
            // The v3 settings open in a modal dialog that is disposed on close; nothing is read
            // back from it here.
            using (var form = new Form_EditSNMPv3())
            {
                form.ShowDialog();
            }
        }

        private bool CommName_CopyPaste(object sender, Keys key)
        {
            bool returnVal = false;
            var txt = (TextBox)sender;

            try
            {
                // ModifierKeys gives the current modifier state, so only Ctrl combinations are
                // handled; without Ctrl the method returns false.
                if ((ModifierKeys & Keys.Control) == Keys.Control)
                {
                    int start = txt.SelectionStart;
                    var clip = Clipboard.GetText();
                    var text = txt.Text;
                    var select = txt.SelectedText;

                    switch (key)
                    {
                        case Keys.C:
                            // Copies only a non-empty selection; otherwise the clipboard is left
                            // as it was.
                            if (!string.IsNullOrEmpty(select))
                               Clipboard.SetText(select);
                            break;

                        case Keys.A:
                            txt.SelectAll();
                            break;

                        case Keys.V:
                            // Replaces the selection at the caret with the clipboard text. For
                            // example, text "abcd" with start 1, selection "bc" and clip "XY"
                            // gives "aXYd".
                            var aft = text.Substring(0, start) + clip + text.Substring(start + select.Length);
                            if (CommonUtil.ValidCheckAscii(aft))
                            {

                                // The result is cut to SnmpStringLength255 characters, and the
                                // caret is placed after the pasted text (1 + 2 = 3 in the
                                // example). Invalid text leaves the box unchanged and the method
                                // returns false.
                                if (aft.Length > CommonUtil.SnmpStringLength255)
                                    aft = aft.Substring(0, CommonUtil.SnmpStringLength255);

                                returnVal = true;
                                txt.Text = aft;
                                txt.SelectionStart = start + clip.Length;
                            }
                            break;

                        default:
                            break;
                    }
                }
            }
            catch (Exception) { }

            return returnVal;
        }

        /// <summary>
        ///     各テキストボックスが空欄または、正しいフォーマットかをチェックします。
        /// </summary>
        /// <returns>チェック結果</returns>
        public bool textBox_CommName_Format()
        {
            // True only when each box is empty or passes ValidCheckAscii, which is the same rule
            // the Leave handler applies.
            return (CommonUtil.ValidCheckAscii(textBox_CommNameGet.Text) || textBox_CommNameGet.Text.Length < 1) &&
                (CommonUtil.ValidCheckAscii(textBox_CommNameSet.Text) || textBox_CommNameSet.Text.Length < 1);
        }
    }
}
