/*
 * Lets the user set the recipients of the two test mails, prefilled from the shared
 * configuration's Etc section. OK trims both boxes and refuses the input when both are empty or
 * when either is rejected by CheckAndSet on a scratch ConfigurationSectionEtc. Only after both
 * pass does it write them into Form_Configuration.Config and close with OK. Cancel closes through
 * the button's own DialogResult and writes nothing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using BelriRo.Gui.Strings;
using BelriRo.Utils.APPLib.Ini;

namespace BelriRo.Gui.Forms
{
    /// <summary>
    /// Asks where the test mails go: the device log test to [Etc] test.device.log.to and the
    /// notification test to test.device.status.to. One of the two may stay empty, and its test then
    /// mails nobody. OK stores both only when both pass the section's own address rule.
    /// </summary>
    public class Form_TestDataInputDlg : Form
    {
        private const string MessageTitle = "Example BelriRo Tool";

        private IContainer components;
        private Label label_Description;
        private Label label_DevLogTo;
        private TextBox textBox_DevLogTo;
        private Label label_DevStatusTo;
        private TextBox textBox_DevStatusTo;
        private Button button_OK;
        private Button button_Cancel;

        public Form_TestDataInputDlg()
        {
            InitializeComponent();

            textBox_DevLogTo.Text = Form_Configuration.Config.SectionEtc.TestDeviceLogTo;
            textBox_DevStatusTo.Text = Form_Configuration.Config.SectionEtc.TestDeviceStatusTo;
        }

        /// <summary>
        /// Stores both addresses and closes with OK; a refused address leaves the dialog open.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            var logTo = textBox_DevLogTo.Text.Trim();
            var statusTo = textBox_DevStatusTo.Text.Trim();
            // A scratch section takes the trial calls, so the live configuration is only touched
            // once both addresses pass.
            var check = new ConfigurationSectionEtc();
            string error = null;
            if (logTo.Length == 0 && statusTo.Length == 0)
            {
                error = StringTable_Main.Error_NoEmailAddress;
            }
            else if (check.CheckAndSet(x => x.TestDeviceLogTo, logTo) != 0 || check.CheckAndSet(x => x.TestDeviceStatusTo, statusTo) != 0)
            {
                error = StringTable_Main.Error_InvalidEmail;
            }

            if (error != null)
            {
                using (var message = new Form_Message_Error(error, MessageTitle))
                {
                    message.ShowDialog();
                }
                // Returning without setting DialogResult keeps the dialog open, because the OK
                // button has no DialogResult of its own.
                return;
            }

            // The results are not checked here, since these same values just passed on the scratch
            // section.
            Form_Configuration.Config.SectionEtc.CheckAndSet(x => x.TestDeviceLogTo, logTo);
            Form_Configuration.Config.SectionEtc.CheckAndSet(x => x.TestDeviceStatusTo, statusTo);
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

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form_TestDataInputDlg));
            this.label_Description = new Label();
            this.label_DevLogTo = new Label();
            this.textBox_DevLogTo = new TextBox();
            this.label_DevStatusTo = new Label();
            this.textBox_DevStatusTo = new TextBox();
            this.button_OK = new Button();
            this.button_Cancel = new Button();
            this.SuspendLayout();
            // 
            // label_Description
            // 
            resources.ApplyResources(this.label_Description, "label_Description");
            this.label_Description.Name = "label_Description";
            // 
            // label_DevLogTo
            // 
            resources.ApplyResources(this.label_DevLogTo, "label_DevLogTo");
            this.label_DevLogTo.Name = "label_DevLogTo";
            // 
            // textBox_DevLogTo
            // 
            resources.ApplyResources(this.textBox_DevLogTo, "textBox_DevLogTo");
            this.textBox_DevLogTo.Name = "textBox_DevLogTo";
            // 
            // label_DevStatusTo
            // 
            resources.ApplyResources(this.label_DevStatusTo, "label_DevStatusTo");
            this.label_DevStatusTo.Name = "label_DevStatusTo";
            // 
            // textBox_DevStatusTo
            // 
            resources.ApplyResources(this.textBox_DevStatusTo, "textBox_DevStatusTo");
            this.textBox_DevStatusTo.Name = "textBox_DevStatusTo";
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
            // Form_TestDataInputDlg
            // 
            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button_Cancel;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label_Description);
            this.Controls.Add(this.label_DevLogTo);
            this.Controls.Add(this.textBox_DevLogTo);
            this.Controls.Add(this.label_DevStatusTo);
            this.Controls.Add(this.textBox_DevStatusTo);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_TestDataInputDlg";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
