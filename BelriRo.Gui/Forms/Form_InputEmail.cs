/*
 * Runs a modal dialog that takes one or more e-mail addresses and screens them as they are typed
 * and when OK is pressed. Key handlers reject characters, pastes and edits that would break the
 * address shape. The OK handler checks format and duplicates against OldListEmail and leaves its
 * outcome in DialogResult, with Retry meaning the input was refused. The closing handler turns
 * Retry into a cancelled close, so the user can correct the text. Callers fill OldListEmail before
 * showing the dialog, then read AddListEmail in Add mode or InputAddress in Edit mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Drawing;

namespace BelriRo.Gui.Forms
{
    public class Form_InputEmail : Form
    {
        /// <summary>
        /// Add accepts a ';'-separated list of addresses; Edit accepts exactly one address and
        /// compares it with the value it started from.
        /// </summary>
        public enum InputMode
        {
            Add,
            Edit
        }

        /// <summary>
        /// Address passed in at construction; in Edit mode, CheckDuplicate treats an unchanged
        /// entry as a cancel instead of a duplicate.
        /// </summary>
        public string OldText;
        /// <summary>
        /// Existing addresses to test new input against; the caller fills it after construction,
        /// and CheckDuplicate reports a match as Retry.
        /// </summary>
        public List<string> OldListEmail;
        /// <summary>
        /// Addresses accepted by the last OK press in Add mode; it is cleared at the start of each
        /// press, so it never carries entries over from a refused attempt.
        /// </summary>
        public List<string> AddListEmail;

        private IContainer components;
        private Label label1;
        private Button button_Cancel;
        private Button button_OK;
        private TextBox textBox_Address;

        public Form_InputEmail(InputMode argmode = InputMode.Add,string argaddress = "")
        {
            InitializeComponent();
            Mode = argmode;
            InputAddress = argaddress;
            // In Add mode the box starts empty whatever address is passed; in Edit mode it shows
            // the address to change.
            this.textBox_Address.Text = Mode == InputMode.Add ? string.Empty : argaddress;
            OldText = argaddress;
            OldListEmail = new List<string>();
            AddListEmail = new List<string>();
        }

        /// <summary>
        /// Holds the caller's address until OK succeeds; Edit mode then stores the new text, and
        /// Add mode with ';' stores the input with spaces removed.
        /// </summary>
        public string InputAddress { get; set; }

        /// <summary>
        /// Set only in the constructor, so one dialog instance stays in a single mode.
        /// </summary>
        InputMode Mode { get; }

        /// <summary>
        /// The OK button sets no result (Mono closes a dialog as soon as a button's result is set).
        /// The checks work on a local result, OK unless one fails; a failure that returns sets
        /// Retry on the form, and the rest set the form's result at the end.
        /// </summary>
        void button_OK_Click(object sender, EventArgs e)
        {
            var result = DialogResult.OK;
            // Emptying the list here means a press that ends in Retry leaves only the addresses
            // handled before the stop.
            AddListEmail.Clear();
            if (string.IsNullOrEmpty(this.textBox_Address.Text))
            {
                using (var m = new Form_Message_Error(Strings.StringTable_Main.Error_EmailTooShort, "Contoso BelriRo Tool"))
                {
                    m.ShowDialog();
                }
                DialogResult = DialogResult.Retry;
                textBox_Address.Focus();
                return;
            }
            switch (Mode)
            {
                case InputMode.Add:
                    if (textBox_Address.Text.Contains(";"))
                    {
                        var invalidAddresses = new List<string>();
                        InputAddress = textBox_Address.Text.Replace(" ", string.Empty);
                        foreach (var address in InputAddress.Split((';')))
                        {
                            var trimmed = address;
                            if (string.IsNullOrEmpty(address)) continue;

                            if (address.IndexOf(" ", StringComparison.Ordinal) == 0)
                            {
                                trimmed = address.Remove(0, 1);
                            }
                            if (address.LastIndexOf(" ", StringComparison.Ordinal) == address.Length - 1)// Check 
                            {
                                trimmed = address.Remove(address.Length - 1, 1); //eliminate blank 
                            }
                            if (trimmed.IndexOf(" ", StringComparison.Ordinal) >= 0)
                            {
                                // there is blank 
                                using (var m = new Form_Message_Error(Strings.StringTable_Main.Error_InvalidEmail, "Contoso BelriRo Tool"))
                                {
                                    m.ShowDialog();
                                }
                                result = DialogResult.Retry;
                                textBox_Address.Focus();
                                // Leaves the loop at the first bad address; result stays Retry and
                                // is applied to DialogResult at the end of the handler.
                                break;
                            }
                            if (trimmed.Length == 0) continue;

                            if (!EmailAddress_Check(trimmed))
                            {//format error
                                using (var m = new Form_Message_Error(Strings.StringTable_Main.Error_IncludeInvalidEmail, "Contoso BelriRo Tool"))
                                {
                                    m.ShowDialog();
                                }
                                result = DialogResult.Retry;
                                textBox_Address.Focus();
                                break;
                            }
                            if (!AddListEmail.Contains(address))
                            {
                                AddListEmail.Add(address);
                            }
                            // Duplicates do not stop the loop; they are collected so that all of
                            // them can be listed in one message afterwards.
                            result = CheckDuplicate(address);
                            if (result == DialogResult.Retry)
                            {
                                invalidAddresses.Add(address);
                            }
                        }
                        // Builds one message with the invalid-address text followed by each
                        // duplicate on its own line, e.g. two duplicates give three lines.
                        if(invalidAddresses.Count > 0)
                        {
                            string errmsg = Strings.StringTable_Main.Error_InvalidEmail;
                            foreach (var invalidAddress in invalidAddresses)
                            {
                                errmsg = errmsg + "\r\n" +invalidAddress;
                            }
                            using (var m = new Form_Message_Error(errmsg, "Contoso BelriRo Tool"))
                            {
                                m.ShowDialog();
                            }
                            DialogResult = DialogResult.Retry;
                            textBox_Address.Focus();
                            return;
                        }
                    }
                    else
                    {
                        // Without ';' the whole text is taken as one address, unchanged.
                        var address = textBox_Address.Text;
                        if (!EmailAddress_Check(address))
                        {//format error
                            using (var m = new Form_Message_Error(Strings.StringTable_Main.Error_InvalidEmail, "Contoso BelriRo Tool"))
                            {
                                m.ShowDialog();
                            }
                            DialogResult = DialogResult.Retry;
                            textBox_Address.Focus();
                            return;
                        }

                        result = CheckDuplicate(address);
                        if (result == DialogResult.Retry)
                        {
                            using (var m = new Form_Message_Error(Strings.StringTable_Main.Error_DuplicateEmail, "Contoso BelriRo Tool"))
                            {
                                m.ShowDialog();
                            }
                            textBox_Address.Focus();
                            return;
                        }
                        // Only an OK verdict adds the address; a result of None cannot occur here
                        // because empty text was turned away earlier.
                        if (result == DialogResult.OK)
                        {
                            AddListEmail.Add(address);
                        }
                    }
                    break;
                case InputMode.Edit:
                {
                    var targettext = textBox_Address.Text;
                    // Edit mode refuses a list, since it replaces exactly one stored address.
                    if (targettext.Contains(";"))
                    {
                        using (var m = new Form_Message_Error(Strings.StringTable_Main.Error_InvalidEmail, "Contoso BelriRo Tool"))
                        {
                            m.ShowDialog();
                        }
                        result = DialogResult.Retry;
                    }
                    else if (!EmailAddress_Check(targettext))
                    {//format error
                        using (var m = new Form_Message_Error(Strings.StringTable_Main.Error_InvalidEmail, "Contoso BelriRo Tool"))
                        {
                            m.ShowDialog();
                        }
                        result = DialogResult.Retry;
                    }
                    else
                    {
                        result = CheckDuplicate(targettext);
                        if (result == DialogResult.Retry)
                        {
                            using (var m = new Form_Message_Error(Strings.StringTable_Main.Error_DuplicateEmail, "Contoso BelriRo Tool"))
                            {
                                m.ShowDialog();
                            }
                        }
                        else if (result == DialogResult.OK)
                        {
                            InputAddress = targettext;
                        }
                    }
                    textBox_Address.Focus();
                }
                    break;
            }
            // Retry keeps the form open through the FormClosing handler; OK or Cancel closes it
            // with that result.
            DialogResult = result;
        }

        bool EmailAddress_Check(string emailaddress)
        {
            return Regex.IsMatch(emailaddress.ToUpper(),
                @"\A[a-zA-Z0-9._%+-]+@[a-zA-Z0-9.-]+\.[a-zA-Z0-9-]+\z");
        }

        /// <summary>
        /// Returns None for empty data, Cancel for an unchanged edit, Retry when the address is
        /// already in OldListEmail and OK otherwise; the comparison is exact, so letter case
        /// matters.
        /// </summary>
        DialogResult CheckDuplicate(string data)
        {
            DialogResult result = DialogResult.None;
            if (data.Length > 0)
            {
                if (Mode == InputMode.Edit)
                {
                    if (OldText == data)
                    {
                        // Same value before change
                        result = DialogResult.Cancel;
                        return result;
                    }
                }
                result = OldListEmail.Contains(data) == true ? DialogResult.Retry : DialogResult.OK;
            }
            return result;
        }

        /// <summary>
        /// Cancelling the close is what keeps the dialog on screen after a refused OK press.
        /// </summary>
        void Form_InputEmail_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.Retry)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Runs before the character reaches the box; setting Handled drops the keystroke.
        /// </summary>
        void textBox_Address_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Allowing '-' and '+'
            if (!Regex.IsMatch(e.KeyChar.ToString(), "^[a-zA-Z0-9_.;%+-@\b]+$"))
            {
                e.Handled = true;
                return;
            }
            // Tests the text as it would look after this key replaces the current selection, not
            // the current text.
            if (!EmailAddress_Check(textBox_Address.Text,
                textBox_Address.SelectedText,
                textBox_Address.SelectionStart,
                e.KeyChar.ToString()))
            {
                e.Handled = true;
            }
        }

        internal bool EmailAddress_Check(string emailaddress,
            string seltext,
            int selpos,
            string text)
        {
            bool result = true;
            string targettext =
                    emailaddress.Substring(0, selpos) + text 
                            + emailaddress.Substring(selpos + seltext.Length);
            var list = targettext.Split((';'));
            if (targettext == ";" || targettext.Contains("..")
                    || targettext.Contains(";;"))
            {
                return false;
            }
            foreach (var item in list)
            {
                // Empty pieces, such as the one after a trailing ';', are skipped so that a list
                // can still be typed.
                if (item == string.Empty) continue;

                var atcount = Regex.Matches(item, "@").Count;
                var emailchar = item.Substring(0, 1);
                if (emailchar == "@" || emailchar == ".")
                {
                    result = false;
                    break;
                }
                if (item.Length > 255 || atcount > 1)
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        void textBox_Address_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Reads the live modifier state, so this branch runs for every key pressed while
                // Ctrl is held.
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                {
                    // Ctrl key pressed
                    int cursorposition = textBox_Address.SelectionStart;
                    // Read for every Ctrl combination, not only paste; a clipboard failure here
                    // lands in the catch below.
                    string textforpaste = Clipboard.GetText();
                    string targettext = textBox_Address.Text;
                    string seltext = textBox_Address.SelectedText;
                    switch (e.KeyCode)
                    {
                        case Keys.C:
                            if (string.IsNullOrEmpty(seltext)) break;
                            // Copy
                            Clipboard.SetText(seltext);
                            break;
                        case Keys.A:
                            // Select All
                            textBox_Address.SelectAll();
                            break;
                        // Paste is checked with the same splice as typed keys, and on success the
                        // caret is placed after the pasted text, e.g. caret 3 plus 5 pasted
                        // characters gives position 8.
                        case Keys.V:
                            // Paste
                            string rTxt = targettext.Substring(0, cursorposition) + textforpaste
                                 + targettext.Substring(cursorposition + seltext.Length);
                            if(!EmailAddress_Check(targettext,seltext,cursorposition,textforpaste))
                            {
                                e.Handled = false;
                            }
                            else
                            {
                                this.textBox_Address.Text = rTxt;
                                textBox_Address.SelectionStart = cursorposition + textforpaste.Length;
                            }
                            break;
                        // Marks every other Ctrl combination as handled so the text box ignores
                        // it.
                        default:
                            e.Handled = true;
                            break;
                    }
                }
            }
            catch (Exception) {
                return;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: texts and positions come from the form's resources. Cancel carries a
        /// DialogResult and closes with no handler, while OK has none and relies on its click
        /// handler. Because OK is the AcceptButton, Enter runs the same checks.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form_InputEmail));
            this.label1 = new Label();
            this.button_Cancel = new Button();
            this.button_OK = new Button();
            this.textBox_Address = new TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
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
            // textBox_Address
            // 
            resources.ApplyResources(this.textBox_Address, "textBox_Address");
            this.textBox_Address.Name = "textBox_Address";
            this.textBox_Address.KeyDown += new KeyEventHandler(this.textBox_Address_KeyDown);
            this.textBox_Address.KeyPress += new KeyPressEventHandler(this.textBox_Address_KeyPress);
            // 
            // Form_InputEmail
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
            this.Name = "Form_InputEmail";
            this.FormClosing += new FormClosingEventHandler(this.Form_InputEmail_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
