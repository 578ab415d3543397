/*
 * Shows whether a lock password is set and lets the user enter a new one, reading and writing
 * SectionEtc.LockPasswordHash. An empty stored value means no lock. The lock checkbox drives the
 * new-password checkbox through SetGuiEnabled, which in turn drives the text box through
 * SetNewPasswordGui. CheckAndSetPassword is called by other code to commit the choice and returns
 * false when a new password is required but the box is empty.
 */
using BelriRo.Gui.Forms;
using BelriRo.Gui.Strings;
using BelriRo.Utils.APPLib.Ini;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BelriRo.Gui.ConfigurationPanels
{
    /// <summary>
    /// Lock password panel. In Proxy mode every read and write goes to ConfigProxy; otherwise
    /// it goes to Config.
    /// </summary>
    public class UserControlOther : UserControl
    {
        private IContainer components;
        private TextBox textBox_NewPassword;
        private CheckBox checkBox_PasswordLock;
        private CheckBox checkBox_NewPassword;

        /// <summary>
        /// DesignMode is not yet set during construction, so the usage mode is checked too.
        /// </summary>
        protected bool IsInDesignMode
        {
            get
            {
                return DesignMode || LicenseManager.UsageMode == LicenseUsageMode.Designtime;
            }
        }

        #region Initialize
        public UserControlOther()
        {
            InitializeComponent();

            if (IsInDesignMode == false)
            {
                InitOtherSettings();
            }
        }
        #endregion

        #region Other
        public Int32 InitOtherSettings()
        {
            Boolean blankPass =
                 String.IsNullOrEmpty(CommonUtil.GetMode() == CommonUtil.Mode.Proxy ? Form_Configuration.ConfigProxy.SectionEtc.LockPasswordHash : Form_Configuration.Config.SectionEtc.LockPasswordHash);

            // This can fire CheckedChanged, which runs SetGuiEnabled; the lines below then set the
            // new-password controls explicitly whatever the handler did.
            checkBox_PasswordLock.Checked = !blankPass;

            textBox_NewPassword.Enabled = false;
            checkBox_NewPassword.Checked = false;
            // A new password can only be requested while the lock is ticked.
            checkBox_NewPassword.Enabled = checkBox_PasswordLock.Checked;
            
            return 0;
        }
        #endregion

        #region Event method

        private void checkBox_PasswordLock_CheckedChanged(object sender, EventArgs e)
        {
            SetGuiEnabled();
        }

        private void SetGuiEnabled()
        {
            checkBox_NewPassword.Enabled = checkBox_PasswordLock.Checked;

            Boolean currentBlank =
                String.IsNullOrEmpty(CommonUtil.GetMode() == CommonUtil.Mode.Proxy ? Form_Configuration.ConfigProxy.SectionEtc.LockPasswordHash  : Form_Configuration.Config.SectionEtc.LockPasswordHash);

            // Ticking the lock with nothing stored forces new-password entry, because there is no
            // password to keep; with a stored value the box is unticked and the stored one is
            // kept.
            if (checkBox_PasswordLock.Checked && currentBlank)
            {
                checkBox_NewPassword.Checked = true;
            }
            else
            {
                checkBox_NewPassword.Checked = false;
            }
            // Called directly because assigning an unchanged Checked value does not fire
            // CheckedChanged.
            SetNewPasswordGui();
        }

        private void checkBox_NewPassword_CheckedChanged(object sender, EventArgs e)
        {
            SetNewPasswordGui();
        }

        private void SetNewPasswordGui()
        {
            textBox_NewPassword.Enabled = checkBox_NewPassword.Checked;
            if (!checkBox_NewPassword.Checked)
            {
                // Clearing on untick means ticking again starts from an empty box.
                textBox_NewPassword.Text = String.Empty;
            }
        }
        #endregion

        #region Common methods
        /// <summary>
        /// Set Ini Password
        /// </summary>
        /// <returns>true : OK/ false : NG(password is blank)</returns>
        public Boolean CheckAndSetPassword()
        {
            // With the lock unticked an empty string is written, which InitOtherSettings reads
            // back as unlocked.
            if (!checkBox_PasswordLock.Checked) //Blank
            {
                if (CommonUtil.GetMode() == CommonUtil.Mode.Proxy)
                {
                    ConfigurationPropertySetHelper.CheckAndSet(Form_Configuration.ConfigProxy.SectionEtc, _ => _.LockPasswordHash, String.Empty);
                }
                else
                {
                    ConfigurationPropertySetHelper.CheckAndSet(Form_Configuration.Config.SectionEtc, _ => _.LockPasswordHash, String.Empty);
                }

                return true;
            }

            // With the lock ticked but no new password requested, nothing is written and the
            // stored value is kept.
            if (checkBox_NewPassword.Checked)
            {
                if (String.IsNullOrEmpty(textBox_NewPassword.Text))
                {
                    // not password
                    using (var form = new Form_Message_Error(StringTable_Main.Error_PasswordIsBlank, "BelriRo Tool"))
                    {
                        form.ShowDialog();
                    }
                    textBox_NewPassword.Focus();
                    // Returns false after the error dialog and refocusing the box, so the caller
                    // can stop the save.
                    return false;
                }
                if (CommonUtil.GetMode() == CommonUtil.Mode.Proxy)
                {
                    // The text box content is passed as is to LockPasswordHash.
                    ConfigurationPropertySetHelper.CheckAndSet(Form_Configuration.ConfigProxy.SectionEtc, _ => _.LockPasswordHash, textBox_NewPassword.Text);
                }
                else
                {
                    ConfigurationPropertySetHelper.CheckAndSet(Form_Configuration.Config.SectionEtc, _ => _.LockPasswordHash, textBox_NewPassword.Text);
                }
            }           
            return true;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the three controls, applies localized resources and wires both checkbox
        /// handlers; it must run before InitOtherSettings.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UserControlOther));
            this.textBox_NewPassword = new TextBox();
            this.checkBox_PasswordLock = new CheckBox();
            this.checkBox_NewPassword = new CheckBox();
            this.SuspendLayout();
            // 
            // textBox_NewPassword
            // 
            resources.ApplyResources(this.textBox_NewPassword, "textBox_NewPassword");
            this.textBox_NewPassword.Name = "textBox_NewPassword";
            // 
            // checkBox_PasswordLock
            // 
            resources.ApplyResources(this.checkBox_PasswordLock, "checkBox_PasswordLock");
            this.checkBox_PasswordLock.Name = "checkBox_PasswordLock";
            this.checkBox_PasswordLock.UseVisualStyleBackColor = true;
            this.checkBox_PasswordLock.CheckedChanged += new EventHandler(this.checkBox_PasswordLock_CheckedChanged);
            // 
            // checkBox_NewPassword
            // 
            resources.ApplyResources(this.checkBox_NewPassword, "checkBox_NewPassword");
            this.checkBox_NewPassword.Name = "checkBox_NewPassword";
            this.checkBox_NewPassword.UseVisualStyleBackColor = true;
            this.checkBox_NewPassword.CheckedChanged += new EventHandler(this.checkBox_NewPassword_CheckedChanged);
            // 
            // UserControlOther
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.checkBox_NewPassword);
            this.Controls.Add(this.textBox_NewPassword);
            this.Controls.Add(this.checkBox_PasswordLock);
            this.Name = "UserControlOther";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
