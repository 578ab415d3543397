/*
 * Shows a single-button error box with a warning icon and the given message and title, forced
 * top-most through Installer.SetFormTopMost. Closing it with the button returns DialogResult.OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelriRo.Installer
{
    public class Form_Message_Error : Form
    {
        private IContainer components;
        private Button button_Yes;
        private Label label_StopMoniter;
        private PictureBox pictureBox_Query;
        private Label label1;

        public Form_Message_Error(string message, string title = "Fabrikam BelriRo Tool Installer")
        {
            InitializeComponent();
            Text = title;
            Installer.SetFormTopMost(this);
            // A null or empty message leaves the label's resource text in place.
            if (!string.IsNullOrEmpty(message))
            {
                label_StopMoniter.Text = message;
            }
        }

        /// <summary>
        /// Sealing Text means the constructor's assignment can never reach an override in a derived
        /// class.
        /// </summary>
        public sealed override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        private void Form_Message_Error_Load(object sender, EventArgs e)
        {
            label1.Visible = false;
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form_Message_Error));
            button_Yes = new Button();
            label_StopMoniter = new Label();
            pictureBox_Query = new PictureBox();
            label1 = new Label();
            ((ISupportInitialize)pictureBox_Query).BeginInit();
            SuspendLayout();
            // 
            // button_Yes
            // 
            button_Yes.DialogResult = DialogResult.OK;
            resources.ApplyResources(button_Yes, "button_Yes");
            button_Yes.Name = "button_Yes";
            button_Yes.UseVisualStyleBackColor = true;
            // 
            // label_StopMoniter
            // 
            resources.ApplyResources(label_StopMoniter, "label_StopMoniter");
            label_StopMoniter.Name = "label_StopMoniter";
            // 
            // pictureBox_Query
            // 
            resources.ApplyResources(pictureBox_Query, "pictureBox_Query");
            pictureBox_Query.Image = Properties.Resources.warning_54;
            pictureBox_Query.Name = "pictureBox_Query";
            pictureBox_Query.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // Form_Message_Error
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(label1);
            Controls.Add(button_Yes);
            Controls.Add(label_StopMoniter);
            Controls.Add(pictureBox_Query);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Form_Message_Error";
            Load += new EventHandler(Form_Message_Error_Load);
            ((ISupportInitialize)pictureBox_Query).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
