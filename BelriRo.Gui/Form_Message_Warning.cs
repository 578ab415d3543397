/*
 * Asks a yes-or-no question in a fixed-size dialog with the system question icon. The caller reads
 * DialogResult.Yes or DialogResult.No from ShowDialog, because each button closes the dialog with
 * its own DialogResult, and Escape answers No through CancelButton.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BelriRo.Gui
{
    public class Form_Message_Warning : Form
    {
        private IContainer components;
        private PictureBox pictureBox_Query;
        private Label label_StopMoniter;
        private Button button_No;
        private Button button_Yes;

        /// <summary>
        /// With noIsDefault, No holds the focus and answers Enter, so a step that acts on the
        /// devices needs a deliberate Yes; otherwise Yes does.
        /// </summary>
        public Form_Message_Warning(string message, string title, bool noIsDefault)
        {
            InitializeComponent();
            Text = title;
            if (!string.IsNullOrEmpty(message))
            {
                // An empty or null message keeps the label text loaded from the form's resources.
                label_StopMoniter.Text = message;
            }
            // InitializeComponent sets no AcceptButton, so the choice made here is the only one.
            var defaultButton = noIsDefault ? button_No : button_Yes;
            AcceptButton = defaultButton;
            ActiveControl = defaultButton;
        }

        /// <summary>
        /// Sealed, so setting Text in the constructor can never run an override from a derived
        /// form.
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
            pictureBox_Query.Image = SystemIcons.Question.ToBitmap();
            pictureBox_Query.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBox_Query.Name = "pictureBox_Query";
            pictureBox_Query.TabStop = false;
            // 
            // Form_Message_Warning
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            // Escape answers No.
            CancelButton = button_No;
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
