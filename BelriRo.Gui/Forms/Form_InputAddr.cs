/*
 * Shows a modal dialog for entering an IPv4 address or, when built with isAgent, a node name or
 * IPv4 address of up to 32 characters. KeyPress filters typed characters, and in IP mode keeps
 * each dot-separated part at most three digits and 255. KeyDown passes deletion and arrow keys and
 * carries out Ctrl shortcuts through the copy-and-paste helpers. The caller sets OldText, EditMode
 * and ListData before showing the form. The OK handler validates through IpUtil, returns Cancel
 * for an unchanged edit, and rejects invalid or duplicate input with Retry, which FormClosing
 * cancels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using BelriRo.Gui.Forms;
using BelriRo.Utils.CommonLib.Utility;
using BelriRo.Gui.Strings;

namespace BelriRo.Gui.Forms
{
    public class Form_InputAddr : Form
    {
        private const string MessageTitle = "Example BelriRo Tool";

        private IContainer components;
        private TextBox textBox_Address;
        private Button button_Cancel;
        private Button button_OK;
        private Label label1;

        public Form_InputAddr(bool isAgent = false)
        {
            InitializeComponent();

            if (isAgent)
            {
                this.Text = StringTable_Main.FormTitle_AgentSetting;
                this.label1.Text = StringTable_Main.LabelTitle_AgentAddress;
                // Agent mode widens the characters KeyPress accepts and switches validation and
                // error texts to their host-or-IP versions.
                this.textBox_Address.MaxLength = 32;
                this.BrAgentMode = true;
            }
        }

        /// <summary>
        /// When EditMode is set, this is compared with the string IpUtil.GetIpv4Address returns,
        /// not with the raw text.
        /// </summary>
        public string OldText;
        public bool EditMode;
        public bool BrAgentMode;
        /// <summary>
        /// Existing entries, matched exactly with List.Contains against that same returned string.
        /// </summary>
        public List<string> ListData = new List<string>();
        public static char CharDot = '.';

        /// <summary>
        /// Sealing the override means no subclass version runs when the constructor assigns Text.
        /// </summary>
        public sealed override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// Returns and sets the raw text box content, without the IpUtil processing done in the OK
        /// handler.
        /// </summary>
        public string InputAddress
        {
            get { return this.textBox_Address.Text; }
            set { this.textBox_Address.Text = value; }
        }

        /// <summary>
        /// Each character is tested on its own. In agent mode, letters, digits, underscore, hyphen
        /// and dot pass. In IP mode, digits and dots pass only if IPAddress_InputCheck accepts the
        /// text they would produce. Backspace always passes, and every other character is marked
        /// handled so it is not inserted.
        /// </summary>
        private void InputAddr_KeyPress(object sender, KeyPressEventArgs e)
        {
            //ignore the full-width character in this control.
            if (this.BrAgentMode && Regex.IsMatch(e.KeyChar.ToString(), "([0-9a-zA-Z_\\x2d])|([0-9.])"))
            {
                e.Handled = false;
                return;
            }

            if (!this.BrAgentMode && Regex.IsMatch(e.KeyChar.ToString(), "[0-9.]"))
            {
                // e.KeyChar is [0-9.]
                if (!IPAddress_InputCheck(this.textBox_Address.Text, this.textBox_Address.SelectedText, this.textBox_Address.SelectionStart, e.KeyChar))
                {
                    e.Handled = true;
                }

                else
                {
                    e.Handled = false;
                }
                return;
            }

            if (e.KeyChar == (char)8)
            {
                e.Handled = false;
                return;
            }

            else
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Delete and the arrow keys always pass. A Ctrl shortcut passes only when its helper
        /// returns true, which only a successful paste does. Ctrl+A, C and X have already acted
        /// inside the helper and are then marked handled, like every other key.
        /// </summary>
        private void InputAddr_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete ||
                e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
            {
                e.Handled = false;
                return;
            }

            if (this.BrAgentMode && NodeName_IPAddress_CopyPaste(sender, e.KeyCode))
            {
                e.Handled = false;
                return;
            }

            if (!this.BrAgentMode && IPAddress_CopyPaste(sender, e.KeyCode))
            {
                e.Handled = false;
                return;
            }

            e.Handled = true;
        }

        internal static bool NodeName_IPAddress_CopyPaste(object sender, Keys key)
        {
            bool retval = false;
            TextBox textbox = (TextBox)sender;

            try
            {
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                {
                    int selpos;
                    string clipString, oldText, seltext;
                    string newText;
                    selpos = textbox.SelectionStart;
                    clipString = Clipboard.GetText();
                    oldText = textbox.Text;
                    seltext = textbox.SelectedText;
                    int clipEndPos = selpos + seltext.Length;
                    switch (key)
                    {
                        case Keys.V:
                            newText = oldText.Substring(0, selpos) + clipString + oldText.Substring(selpos + seltext.Length);
                            if (IpUtil.NodeName_ValidCheck(newText) || IpUtil.IPv4Address_ValidCheck(newText))
                            {
                                retval = true;
                                textbox.Text = newText;
                                textbox.SelectionStart = selpos + clipString.Length;
                            }
                            break;

                        case Keys.C:
                            if (!String.IsNullOrEmpty(seltext)) { Clipboard.SetText(seltext); }
                            break;

                        case Keys.X:
                            if (!String.IsNullOrEmpty(seltext)) { Clipboard.SetText(seltext); }
                            string cutText;
                            cutText = oldText.Substring(0, selpos) + oldText.Substring(clipEndPos, (oldText.Length - clipEndPos));
                            textbox.Text = cutText;
                            textbox.SelectionStart = selpos;
                            break;

                        case Keys.A:
                            textbox.SelectAll();
                            break;
                    }
                }
            }
            catch (System.Exception)
            {
                //do nothing
            }

            return retval;
        }

        /// <summary>
        /// Narrower than the node-name helper: only Ctrl+C, Ctrl+A and Ctrl+V are handled, and a
        /// paste is kept only if the whole resulting text is a valid IPv4 address. With no Ctrl+X
        /// case, a cut returns false and KeyDown marks it handled.
        /// </summary>
        internal static bool IPAddress_CopyPaste(object sender, Keys key)
        {
            bool retval = false;
            TextBox textbox = (TextBox)sender;

            try
            {
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                {
                    int selpos;
                    string clipString, oldText, seltext;
                    string newText;
                    selpos = textbox.SelectionStart;
                    clipString = Clipboard.GetText();
                    oldText = textbox.Text;
                    seltext = textbox.SelectedText;

                    switch (key)
                    {
                        case Keys.C:
                            if (!String.IsNullOrEmpty(seltext)) { Clipboard.SetText(seltext); }
                            break;

                        case Keys.A:
                            textbox.SelectAll();
                            break;

                        case Keys.V:
                            newText = oldText.Substring(0, selpos) + clipString + oldText.Substring(selpos + seltext.Length);
                            if (IpUtil.IPv4Address_ValidCheck(newText))
                            {
                                retval = true;
                                textbox.Text = newText;
                                textbox.SelectionStart = selpos + clipString.Length;
                            }
                            break;
                    }
                }
            }
            catch (System.Exception)
            {
                //do nothing
            }

            return retval;
        }

        internal static bool IPAddress_InputCheck(string ipaddress, string seltext, int selpos, char keychar)
        {
            bool retval = true;

            //no char dot case
            string selaftertext;
            string test_text;
            selaftertext = ipaddress.Substring(selpos + (seltext.Length));
            test_text = ipaddress.Substring(0, selpos) + keychar.ToString() + selaftertext;

            //dot key
            if (keychar == Form_InputAddr.CharDot)
            {
                // Each dot becomes # and the # matches are counted, giving the number of dots.
                string tmp = test_text.Replace(CharDot, '#');
                if (test_text == "." || test_text.IndexOf("..", StringComparison.Ordinal) != -1 || System.Text.RegularExpressions.Regex.Matches(tmp, "#").Count > 3)
                {
                    retval = false;
                }
            }
            //number key                
            else
            {
                string[] ip_element_array = test_text.Split(Form_InputAddr.CharDot);
                foreach (string element in ip_element_array)
                {
                    if (element.Length > 3) { retval = false; break; }
                    else
                    {
                        int num;
                        if (int.TryParse(element, out num))
                        {
                            if (num < 0 || num > 255) { retval = false; }
                        }

                    }
                }
            }
            return retval;
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            // Item1 tells whether the text is a valid IPv4 address; Item2 is the string every
            // later check and comparison uses.
            Tuple<bool, string> result_array = IpUtil.GetIpv4Address(this.textBox_Address.Text);

            if (!(result_array.Item1))
            {
                // In IP mode any invalid address is refused; in agent mode it is refused only if
                // Item2 is not a valid node name either. Retry is set before the message so that
                // FormClosing keeps the dialog open.
                if (!IpUtil.NodeName_ValidCheck(result_array.Item2) || !this.BrAgentMode)
                {
                    this.DialogResult = DialogResult.Retry;
                    using (Form_Message_Error Form_Msg = new Form_Message_Error(this.BrAgentMode ? StringTable_Main.Error_InvalidHost_IP : StringTable_Main.Error_InvalidIPAddress, MessageTitle))
                    {
                        Form_Msg.ShowDialog();
                    }

                    this.textBox_Address.Focus();
                    return;
                }
            }

            // Placed after validation, so only a valid unchanged edit returns Cancel, and before
            // the duplicate check, so that value is not refused as a duplicate of itself.
            if (this.EditMode && this.OldText == result_array.Item2)
            {
                this.DialogResult = DialogResult.Cancel;
                return;
            }

            if (this.ListData.Contains(result_array.Item2))
            {
                this.DialogResult = DialogResult.Retry;
                using (Form_Message_Error Form_Msg = new Form_Message_Error(this.BrAgentMode ? StringTable_Main.Error_DuplicateHost_IP : StringTable_Main.Error_DuplicateIPAddress, MessageTitle))
                {
                    Form_Msg.ShowDialog();
                }
                this.textBox_Address.Focus();
                return;
            }

            // Reached only for a valid, changed, non-duplicate entry; the caller then reads it
            // through InputAddress.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The click handler sets the result, the OK button none (Mono closes a dialog as soon as
        /// a button's result is set); a Retry from the handler is turned into a cancelled close.
        /// </summary>
        private void Form_InputAddr_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.Retry)
            {
                e.Cancel = true;
            }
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
        /// Both key handlers are attached to the text box and to the form itself, and AcceptButton
        /// makes Enter run button_OK_Click.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form_InputAddr));
            this.textBox_Address = new TextBox();
            this.button_Cancel = new Button();
            this.button_OK = new Button();
            this.label1 = new Label();
            this.SuspendLayout();
            // 
            // textBox_Address
            // 
            resources.ApplyResources(this.textBox_Address, "textBox_Address");
            this.textBox_Address.Name = "textBox_Address";
            this.textBox_Address.KeyDown += new KeyEventHandler(this.InputAddr_KeyDown);
            this.textBox_Address.KeyPress += new KeyPressEventHandler(this.InputAddr_KeyPress);
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.button_Cancel, "button_Cancel");
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // button_OK
            // 
            resources.ApplyResources(this.button_OK, "button_OK");
            this.button_OK.Name = "button_OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new EventHandler(this.button_OK_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // Form_InputAddr
            // 
            this.AcceptButton = this.button_OK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.textBox_Address);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_InputAddr";
            this.FormClosing += new FormClosingEventHandler(this.Form_InputAddr_FormClosing);
            this.KeyDown += new KeyEventHandler(this.InputAddr_KeyDown);
            this.KeyPress += new KeyPressEventHandler(this.InputAddr_KeyPress);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
