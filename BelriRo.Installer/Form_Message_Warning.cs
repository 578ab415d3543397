/*
 * Asks a yes-or-no question in a box with a question icon, returning DialogResult.Yes or
 * DialogResult.No from its two buttons when shown modally. Unlike the error box it is not made
 * top-most.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace BelriRo.Installer
{
    public class Form_Message_Warning : Form
    {
        private IContainer components;
        private PictureBox pictureBox_Query;
        private Label label_StopMoniter;
        private Button button_No;
        private Button button_Yes;

        public Form_Message_Warning(string message, string title = "Fabrikam BelriRo Tool Installer")
        {
            InitializeComponent();
            Text = title;
            // A null or empty message keeps the label text loaded from resources.
            if (!string.IsNullOrEmpty(message))
            {
                label_StopMoniter.Text = message;
            }
        }

        /// <summary>
        /// Sealed so setting Text in the constructor cannot run a derived override.
        /// </summary>
        public sealed override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form_Message_Warning));
            label_StopMoniter = new Label();
            button_No = new Button();
            button_Yes = new Button();
            pictureBox_Query = new PictureBox();
            ((ISupportInitialize)pictureBox_Query).BeginInit();
            SuspendLayout();
            // 
            // label_StopMoniter
            // 
            resources.ApplyResources(label_StopMoniter, "label_StopMoniter");
            label_StopMoniter.Name = "label_StopMoniter";
            // 
            // button_No
            // 
            button_No.DialogResult = DialogResult.No;
            resources.ApplyResources(button_No, "button_No");
            button_No.Name = "button_No";
            button_No.UseVisualStyleBackColor = true;
            // 
            // button_Yes
            // 
            button_Yes.DialogResult = DialogResult.Yes;
            resources.ApplyResources(button_Yes, "button_Yes");
            button_Yes.Name = "button_Yes";
            button_Yes.UseVisualStyleBackColor = true;
            // 
            // pictureBox_Query
            // 
            resources.ApplyResources(pictureBox_Query, "pictureBox_Query");
            pictureBox_Query.Image = Properties.Resources.Q_54;
            pictureBox_Query.Name = "pictureBox_Query";
            pictureBox_Query.TabStop = false;
            // 
            // Form_Message_Warning
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(button_No);
            Controls.Add(button_Yes);
            Controls.Add(label_StopMoniter);
            Controls.Add(pictureBox_Query);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Form_Message_Warning";
            ((ISupportInitialize)pictureBox_Query).EndInit();
            ResumeLayout(false);
        }
    }
}
