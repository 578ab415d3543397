/*
 * Edits the SMTP server, port, authentication and SSL/TLS settings held in
 * Form_Configuration.Config.SectionSmtpSettings. In Proxy mode the constructor returns before any
 * control exists. Otherwise it builds the controls, copies the stored settings into them with
 * InitSmtpServerSettings, and then sets the enabled state of the credential fields. After that,
 * each TextChanged, CheckedChanged or Click handler writes its control's value straight back to
 * the section. The password confirmation is the exception: it is kept only in
 * StrSmtpAuthPasswordConfirm. The internal Length and Format methods only report on the current
 * text, so a caller can validate before saving.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using BelriRo.Utils.APPLib.Ini;

using CommonUtil = BelriRo.Utils.APPLib.Ini.CommonUtil;

namespace BelriRo.Gui.ConfigurationPanels
{
    public class UserControlSMTPServerSetting : UserControl
    {
        /// <summary>
        /// InitSmtpServerSettings seeds this with the stored password, and each edit of the
        /// confirmation box replaces it. This class never writes it to the configuration.
        /// </summary>
        public string StrSmtpAuthPasswordConfirm =  string.Empty; // Smtp Auth Password Confirm

        // Smtp Server port[Default] :Non SSL/SSL/TLS
        private const string DefineSmtpPortNormal = "25";
        /// <summary>
        /// Clicking an SSL mode button writes one of these into the port box, which through
        /// textBox_SMTPPort_TextChanged also sets ServerPort.
        /// </summary>
        private const string DefineSmtpPortSsl = "465"; 
        private const string DefineSmtpPortTls = "587";

        private IContainer components;
        private RadioButton radioButton_SmtpSslTls;
        private RadioButton radioButton_SmtpSslNone;
        private RadioButton radioButton_SmtpSslSsl;
        private CheckBox checkBox_VerifyServerCertification;
        private Label label_ESS_SmtpUserName;
        private TextBox textBox_SmtpPasswordConfirm;
        private TextBox textBox_SmtpUserName;
        private TextBox textBox_SmtpPassword;
        private Label label_ESS_SmtpPasswordConfirm;
        private Label label_ESS_SmtpPassword;
        private RadioButton radioButton_SmtpAuthSmtpAuth;
        private RadioButton radioButton_SmtpAuthNone;
        private TextBox textBox_SMTPPort;
        private TextBox textBox_SMTPServer;
        private Label label33;
        private Label label41;
        private Label label42;
        private Label label1;
        private Label label3;
        private Panel panel1;

        public UserControlSMTPServerSetting()
        {
            // In Proxy mode the panel stays empty: no child controls are created and the
            // configuration is not read.
            if(CommonUtil.GetMode() == CommonUtil.Mode.Proxy){
                return;
            }
            this.InitializeComponent();
            if(this.IsInDesignMode == false){
                this.InitSmtpServerSettings(Form_Configuration.Config);
            }
            // This also runs in design mode, where loading is skipped and the designer's default
            // (no authentication) disables the credential fields. After loading, it disables the
            // text boxes, which the None case in InitSmtpServerSettings leaves enabled.
            this.SetSmtpAuthStatus(radioButton_SmtpAuthSmtpAuth.Checked);
        }

        protected bool IsInDesignMode
        {
            get
            {
                // DesignMode alone is still false inside the constructor, hence the LicenseManager
                // check.
                return DesignMode || LicenseManager.UsageMode == LicenseUsageMode.Designtime;
            }
        }

 
        private void checkBox_VerifyServerCertification_CheckedChanged(object sender, EventArgs e)
        {
            // This also fires when InitSmtpServerSettings changes Checked, writing the loaded flag
            // back.
            Form_Configuration.Config.SectionSmtpSettings.SslVerifyCertificate = checkBox_VerifyServerCertification.Checked;
        }

        private void textBox_SMTPServer_TextChanged(object sender, EventArgs e)
        {
            Form_Configuration.Config.SectionSmtpSettings.CheckAndSet(x => x.ServerName, textBox_SMTPServer.Text);
        }

        private void textBox_SMTPPort_TextChanged(object sender, EventArgs e)
        {
            int port;
            // Example: "70000" parses but is out of range, so nothing is written. Text that does
            // not parse, such as an empty box, leaves port at 0, and 0 is written.
            if (int.TryParse(textBox_SMTPPort.Text, out port))
            {
                if (port < 0 || port > 65535)
                    return;
            }
            Form_Configuration.Config.SectionSmtpSettings.CheckAndSet(x => x.ServerPort, port);
        }


        private void radioButton_SmtpAuth_CheckedChanged(object sender, EventArgs e)
        {
            // Only radioButton_SmtpAuthNone raises this event. It fires both when that button is
            // checked and when choosing SMTP Auth unchecks it, so both choices arrive here.
            if (radioButton_SmtpAuthNone.Checked)
            {
                Form_Configuration.Config.SectionSmtpSettings.Auth = SmtpSettingAuth.None;
                SetSmtpAuthStatus(false);
            }
            else
            {
                Form_Configuration.Config.SectionSmtpSettings.Auth = SmtpSettingAuth.SmtpAuth;
                SetSmtpAuthStatus(true);
            }
        }

        /// <summary>
        /// Set Smtp Auth Enable/Disable
        /// </summary>
        private void SetSmtpAuthStatus(bool bEnabled)
        {
            // Only Enabled changes; the box texts and the stored credentials stay as they are.
            label_ESS_SmtpUserName.Enabled = bEnabled;
            label_ESS_SmtpPassword.Enabled = bEnabled;
            label_ESS_SmtpPasswordConfirm.Enabled = bEnabled;
            textBox_SmtpUserName.Enabled = bEnabled;
            textBox_SmtpPassword.Enabled = bEnabled;
            textBox_SmtpPasswordConfirm.Enabled = bEnabled;
        }

        private void radioButton_SmtpSsl_Click(object sender, EventArgs e)
        {
            // All three SSL buttons share this Click handler, and a radio button is already
            // checked when Click is raised. Click fires even on the button already selected, so
            // re-clicking still resets the port, e.g. TLS writes 587. InitSmtpServerSettings sets
            // Checked without Click, so loading never resets the port.
            SmtpSettingSsl ssl = SmtpSettingSsl.None;
            if (radioButton_SmtpSslNone.Checked)
            {
                ssl = SmtpSettingSsl.None;
                checkBox_VerifyServerCertification.Enabled = false;
                textBox_SMTPPort.Text = DefineSmtpPortNormal; // Default(No SSL)
            }
            else if (radioButton_SmtpSslSsl.Checked)
            {
                ssl = SmtpSettingSsl.Ssl;
                checkBox_VerifyServerCertification.Enabled = true;
                textBox_SMTPPort.Text = DefineSmtpPortSsl; // Default(SSL)
            }
            else if (radioButton_SmtpSslTls.Checked)
            {
                ssl = SmtpSettingSsl.Tls;
                checkBox_VerifyServerCertification.Enabled = true;
                textBox_SMTPPort.Text = DefineSmtpPortTls; //Default(TLS)
            }
            Form_Configuration.Config.SectionSmtpSettings.Ssl = ssl;
            // The checkbox keeps its Checked state while disabled, so choosing no SSL still stores
            // whatever it last showed.
            Form_Configuration.Config.SectionSmtpSettings.SslVerifyCertificate = checkBox_VerifyServerCertification.Checked;
        }


        private void textBox_SmtpUserName_TextChanged(object sender, EventArgs e)
        {
            Form_Configuration.Config.SectionSmtpSettings.CheckAndSet(x => x.AuthUsername, textBox_SmtpUserName.Text);
        }

        private void textBox_SmtpPassword_TextChanged(object sender, EventArgs e)
        {
            Form_Configuration.Config.SectionSmtpSettings.CheckAndSet(x => x.AuthPassword, textBox_SmtpPassword.Text);
        }

        private void textBox_SmtpPasswordConfirm_TextChanged(object sender, EventArgs e)
        {
            this.StrSmtpAuthPasswordConfirm = textBox_SmtpPasswordConfirm.Text;
        }

        /// <summary>
        /// Smtp Server Setup[Set Init Value]
        /// </summary>
        public int InitSmtpServerSettings(ConfigurationControl config)
        {
            // Always returns 0. Assigning texts and Checked states raises the same handlers a user
            // edit would, so any assignment that changes a control is written back to the section.
            int nRet = 0;

            textBox_SMTPServer.Text = config.SectionSmtpSettings.ServerName;
            // Server and port come from the config argument. Every other field below is read from
            // Form_Configuration.Config, whatever argument is passed.
            textBox_SMTPPort.Text = config.SectionSmtpSettings.ServerPort.ToString();

            textBox_SmtpUserName.Text = Form_Configuration.Config.SectionSmtpSettings.AuthUsername;
            string strPassWord = Form_Configuration.Config.SectionSmtpSettings.AuthPassword;
            textBox_SmtpPassword.Text = strPassWord;
            this.StrSmtpAuthPasswordConfirm = strPassWord;
            // The field is seeded before the box is cleared. If clearing changes the box's text,
            // its TextChanged handler replaces the field with an empty string.
            textBox_SmtpPasswordConfirm.Text = string.Empty;

            // Unknown Auth values are shown as no authentication. The SmtpAuth case enables
            // nothing itself; it relies on the CheckedChanged handler and the later
            // SetSmtpAuthStatus call.
            switch (Form_Configuration.Config.SectionSmtpSettings.Auth)
            {
                case SmtpSettingAuth.None:
                    radioButton_SmtpAuthNone.Checked = true;
                    radioButton_SmtpAuthSmtpAuth.Checked = false;
                    label_ESS_SmtpUserName.Enabled = false;
                    label_ESS_SmtpPassword.Enabled = false;
                    label_ESS_SmtpPasswordConfirm.Enabled = false;
                    break;
                case SmtpSettingAuth.SmtpAuth:
                    radioButton_SmtpAuthNone.Checked = false;
                    radioButton_SmtpAuthSmtpAuth.Checked = true;
                    break;
                default:
                    radioButton_SmtpAuthNone.Checked = true;
                    radioButton_SmtpAuthSmtpAuth.Checked = false;
                    label_ESS_SmtpUserName.Enabled = false;
                    label_ESS_SmtpPassword.Enabled = false;
                    label_ESS_SmtpPasswordConfirm.Enabled = false;
                    break;
            }

            // Unknown Ssl values are shown as no SSL, with the certificate box disabled.
            switch (Form_Configuration.Config.SectionSmtpSettings.Ssl)
            {
                case SmtpSettingSsl.None:
                    radioButton_SmtpSslNone.Checked = true;
                    radioButton_SmtpSslSsl.Checked = false;
                    radioButton_SmtpSslTls.Checked = false;
                    checkBox_VerifyServerCertification.Enabled = false;
                    break;
                case SmtpSettingSsl.Ssl:
                    radioButton_SmtpSslNone.Checked = false;
                    radioButton_SmtpSslSsl.Checked = true;
                    radioButton_SmtpSslTls.Checked = false;
                    checkBox_VerifyServerCertification.Enabled = true;
                    break;
                case SmtpSettingSsl.Tls:
                    radioButton_SmtpSslNone.Checked = false;
                    radioButton_SmtpSslSsl.Checked = false;
                    radioButton_SmtpSslTls.Checked = true;
                    checkBox_VerifyServerCertification.Enabled = true;
                    break;
                default:
                    radioButton_SmtpSslNone.Checked = true;
                    radioButton_SmtpSslSsl.Checked = false;
                    radioButton_SmtpSslTls.Checked = false;
                    checkBox_VerifyServerCertification.Enabled = false;
                    break;
            }
            checkBox_VerifyServerCertification.Checked = Form_Configuration.Config.SectionSmtpSettings.SslVerifyCertificate;
            return nRet;
        }

        private void textBox_SMTPPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Keys outside '0'–'9' are swallowed, except Backspace (0x08), so typing never puts
            // letters or signs in the box.
            if (e.KeyChar < 0x30 || 0x39 < e.KeyChar)
            {
                // If not Backspace
                if(e.KeyChar != 0x08)
                {
                    e.Handled = true;                
                }                
                return;
            }

            // A digit is blocked when SMTPPort_InputCheck rejects the text it would produce.
            if (SMTPPort_InputCheck(this.textBox_SMTPPort.Text, textBox_SMTPPort.SelectionStart, textBox_SMTPPort.SelectionLength, e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Check Input Data of SMTP Port
        /// </summary>
        private bool SMTPPort_InputCheck(string input, int selpos, int sellength, char keychar)
        {
            // Returns true to reject the key. It builds the text the key would produce by
            // replacing the selection with the digit. Example: "6553" with the caret at 4 and no
            // selection gives "65536", which exceeds 65535 and is rejected.
            bool result = false;
            // Reject a leading zero
            if ((input == "0") || ((selpos == 0) && (sellength != input.Length) && (keychar == '0')))
            {
                return true;
            }
            var numBuf = input.Substring(0, selpos) + keychar.ToString() + input.Substring(selpos + sellength);
            int num = int.Parse(numBuf);

            if (num < 0 || num > 65535)
                result = true;

            return result;

        }


        /// <summary>
        /// SMTP Server - Text Length Check
        /// </summary>
        internal bool textBox_SMTPServer_Length()
        {
            // True for any non-empty text, including text of whitespace only.
            return this.textBox_SMTPServer.Text.Length >= 1;
        }

        /// <summary>
        /// SMTP Port - Text Length Check
        /// </summary>
        internal bool textBox_SMTPPort_Length()
        {
            // Only checks that the text is non-empty; textBox_SMTPPort_Format checks digits and
            // range.
            return this.textBox_SMTPPort.Text.Length >= 1;
        }

        /// <summary>
        /// SMTP Port - Text Format Check
        /// </summary>
        internal bool textBox_SMTPPort_Format()
        {
            int portnum;
            // Returns false for empty or non-integer text and for values above 65535, such as
            // "65536".
            if (string.IsNullOrEmpty(this.textBox_SMTPPort.Text) ||
                int.TryParse(this.textBox_SMTPPort.Text, out portnum) == false)
                return false;

            return portnum <= 65535;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the components container when present; base.Dispose disposes the child
            // controls along with this control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UserControlSMTPServerSetting));
            this.radioButton_SmtpSslTls = new RadioButton();
            this.radioButton_SmtpSslNone = new RadioButton();
            this.radioButton_SmtpSslSsl = new RadioButton();
            this.checkBox_VerifyServerCertification = new CheckBox();
            this.label_ESS_SmtpUserName = new Label();
            this.textBox_SmtpPasswordConfirm = new TextBox();
            this.textBox_SmtpUserName = new TextBox();
            this.textBox_SmtpPassword = new TextBox();
            this.label_ESS_SmtpPasswordConfirm = new Label();
            this.label_ESS_SmtpPassword = new Label();
            this.radioButton_SmtpAuthSmtpAuth = new RadioButton();
            this.radioButton_SmtpAuthNone = new RadioButton();
            this.textBox_SMTPPort = new TextBox();
            this.textBox_SMTPServer = new TextBox();
            this.label33 = new Label();
            this.label41 = new Label();
            this.label42 = new Label();
            this.label1 = new Label();
            this.label3 = new Label();
            this.panel1 = new Panel();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            resources.ApplyResources(this.radioButton_SmtpSslTls, "radioButton_SmtpSslTls");
            this.radioButton_SmtpSslTls.Name = "radioButton_SmtpSslTls";
            this.radioButton_SmtpSslTls.TabStop = true;
            this.radioButton_SmtpSslTls.UseVisualStyleBackColor = true;
            this.radioButton_SmtpSslTls.Click += new EventHandler(this.radioButton_SmtpSsl_Click);
            this.radioButton_SmtpSslNone.Checked = true;
            resources.ApplyResources(this.radioButton_SmtpSslNone, "radioButton_SmtpSslNone");
            this.radioButton_SmtpSslNone.Name = "radioButton_SmtpSslNone";
            this.radioButton_SmtpSslNone.TabStop = true;
            this.radioButton_SmtpSslNone.UseVisualStyleBackColor = true;
            this.radioButton_SmtpSslNone.Click += new EventHandler(this.radioButton_SmtpSsl_Click);
            resources.ApplyResources(this.radioButton_SmtpSslSsl, "radioButton_SmtpSslSsl");
            this.radioButton_SmtpSslSsl.Name = "radioButton_SmtpSslSsl";
            this.radioButton_SmtpSslSsl.TabStop = true;
            this.radioButton_SmtpSslSsl.UseVisualStyleBackColor = true;
            this.radioButton_SmtpSslSsl.Click += new EventHandler(this.radioButton_SmtpSsl_Click);
            resources.ApplyResources(this.checkBox_VerifyServerCertification, "checkBox_VerifyServerCertification");
            this.checkBox_VerifyServerCertification.Name = "checkBox_VerifyServerCertification";
            this.checkBox_VerifyServerCertification.UseVisualStyleBackColor = true;
            this.checkBox_VerifyServerCertification.CheckedChanged += new EventHandler(this.checkBox_VerifyServerCertification_CheckedChanged);
            resources.ApplyResources(this.label_ESS_SmtpUserName, "label_ESS_SmtpUserName");
            this.label_ESS_SmtpUserName.Name = "label_ESS_SmtpUserName";
            resources.ApplyResources(this.textBox_SmtpPasswordConfirm, "textBox_SmtpPasswordConfirm");
            this.textBox_SmtpPasswordConfirm.Name = "textBox_SmtpPasswordConfirm";
            this.textBox_SmtpPasswordConfirm.TextChanged += new EventHandler(this.textBox_SmtpPasswordConfirm_TextChanged);
            resources.ApplyResources(this.textBox_SmtpUserName, "textBox_SmtpUserName");
            this.textBox_SmtpUserName.Name = "textBox_SmtpUserName";
            this.textBox_SmtpUserName.TextChanged += new EventHandler(this.textBox_SmtpUserName_TextChanged);
            resources.ApplyResources(this.textBox_SmtpPassword, "textBox_SmtpPassword");
            this.textBox_SmtpPassword.Name = "textBox_SmtpPassword";
            this.textBox_SmtpPassword.TextChanged += new EventHandler(this.textBox_SmtpPassword_TextChanged);
            resources.ApplyResources(this.label_ESS_SmtpPasswordConfirm, "label_ESS_SmtpPasswordConfirm");
            this.label_ESS_SmtpPasswordConfirm.Name = "label_ESS_SmtpPasswordConfirm";
            resources.ApplyResources(this.label_ESS_SmtpPassword, "label_ESS_SmtpPassword");
            this.label_ESS_SmtpPassword.Name = "label_ESS_SmtpPassword";
            resources.ApplyResources(this.radioButton_SmtpAuthSmtpAuth, "radioButton_SmtpAuthSmtpAuth");
            this.radioButton_SmtpAuthSmtpAuth.Name = "radioButton_SmtpAuthSmtpAuth";
            this.radioButton_SmtpAuthSmtpAuth.TabStop = true;
            this.radioButton_SmtpAuthSmtpAuth.UseVisualStyleBackColor = true;
            this.radioButton_SmtpAuthNone.Checked = true;
            resources.ApplyResources(this.radioButton_SmtpAuthNone, "radioButton_SmtpAuthNone");
            this.radioButton_SmtpAuthNone.Name = "radioButton_SmtpAuthNone";
            this.radioButton_SmtpAuthNone.TabStop = true;
            this.radioButton_SmtpAuthNone.UseVisualStyleBackColor = true;
            this.radioButton_SmtpAuthNone.CheckedChanged += new EventHandler(this.radioButton_SmtpAuth_CheckedChanged);
            resources.ApplyResources(this.textBox_SMTPPort, "textBox_SMTPPort");
            this.textBox_SMTPPort.Name = "textBox_SMTPPort";
            this.textBox_SMTPPort.TextChanged += new EventHandler(this.textBox_SMTPPort_TextChanged);
            this.textBox_SMTPPort.KeyPress += new KeyPressEventHandler(this.textBox_SMTPPort_KeyPress);
            resources.ApplyResources(this.textBox_SMTPServer, "textBox_SMTPServer");
            this.textBox_SMTPServer.Name = "textBox_SMTPServer";
            this.textBox_SMTPServer.TextChanged += new EventHandler(this.textBox_SMTPServer_TextChanged);
            resources.ApplyResources(this.label33, "label33");
            this.label33.BackColor = System.Drawing.Color.FromArgb(237, 237, 237);
            this.label33.Name = "label33";
            resources.ApplyResources(this.label41, "label41");
            this.label41.Name = "label41";
            resources.ApplyResources(this.label42, "label42");
            this.label42.Name = "label42";
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.FromArgb(237, 237, 237);
            this.label1.Name = "label1";
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.FromArgb(237, 237, 237);
            this.label3.Name = "label3";
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.radioButton_SmtpSslNone);
            this.panel1.Controls.Add(this.radioButton_SmtpSslSsl);
            this.panel1.Controls.Add(this.radioButton_SmtpSslTls);
            this.panel1.Controls.Add(this.checkBox_VerifyServerCertification);
            this.panel1.Name = "panel1";
            base.AutoScaleMode = AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.White;
            base.Controls.Add(this.panel1);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.textBox_SmtpPasswordConfirm);
            base.Controls.Add(this.label_ESS_SmtpUserName);
            base.Controls.Add(this.textBox_SmtpPassword);
            base.Controls.Add(this.textBox_SmtpUserName);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.label_ESS_SmtpPasswordConfirm);
            base.Controls.Add(this.label_ESS_SmtpPassword);
            base.Controls.Add(this.radioButton_SmtpAuthSmtpAuth);
            base.Controls.Add(this.radioButton_SmtpAuthNone);
            base.Controls.Add(this.textBox_SMTPPort);
            base.Controls.Add(this.textBox_SMTPServer);
            base.Controls.Add(this.label33);
            base.Controls.Add(this.label41);
            base.Controls.Add(this.label42);
            base.Name = "UserControlSMTPServerSetting";
            this.panel1.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
