using System;
using System.ComponentModel;
using System.Windows.Forms;
using BelriRo.Gui.Strings;
using BelriRo.Utils.APPLib.Ini;
using BelriRo.Utils.CommonLib.Utility;

namespace BelriRo.Gui.Forms
{
    /// <summary>
    /// Asks for the lock password before the settings window opens. OK closes with OK only when
    /// PasswordHash.Verify accepts the password against the stored hash; a wrong one is refused
    /// and the dialog stays open. Cancel closes with Cancel.
    /// </summary>
    public class Form_LockPassword : Form
    {
        private readonly string _passwordHash;

        private IContainer components;
        private Label label1;
        private TextBox textBox_Password;
        private Button button_OK;
        private Button button_Cancel;

        public Form_LockPassword(string passwordHash)
        {
            InitializeComponent();
            _passwordHash = passwordHash;
        }

        /// <summary>
        /// The button sets no result of its own (Mono closes a dialog as soon as a button's result
        /// is set), so a refused password leaves the dialog open.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            if (PasswordHash.Verify(textBox_Password.Text, _passwordHash))
            {
                DialogResult = DialogResult.OK;
                return;
            }

            using (var message = new Form_Message_Error(StringTable_Main.Error_PasswordIncorrect, AppInfo.GetProductName()))
            {
                message.ShowDialog();
            }
            textBox_Password.Clear();
            textBox_Password.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form_LockPassword));
            this.label1 = new Label();
            this.textBox_Password = new TextBox();
            this.button_OK = new Button();
            this.button_Cancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // textBox_Password
            // 
            resources.ApplyResources(this.textBox_Password, "textBox_Password");
            this.textBox_Password.Name = "textBox_Password";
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
            // Form_LockPassword
            // 
            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button_Cancel;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox_Password);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_LockPassword";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
