/*
 * Builds the dialog for an installation that ended in an error or warning. The constructor fills
 * the message and the report path from the InstallerResult and the log. The open-folder button
 * selects the report in Explorer, and the close button ends the dialog with OK. Enter and Escape
 * both act as close.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using BelriRo.Installer.Strings;
using BelriRo.Utils.APPLib.ApplicationLog;

namespace BelriRo.Installer
{
    /// <summary>
    /// Shows an installation that ended in an error or a warning: the result's dialog string, the
    /// report file and a button that opens its folder. Warnings get the warning icon, errors the
    /// error icon.
    /// </summary>
    public class DialogResultError : Form
    {
        private IContainer components;
        private PictureBox pictureBox_Result;
        private Label label1;
        private Label label2;
        private Button button_OpenFolder;
        private Button button_Close;

        public DialogResultError(InstallerResult result)
        {
            InitializeComponent();
            Text = StringTable_Installer.DlgTitle_Installer;
            Installer.SetFormTopMost(this);

            label1.Text = result.ToDialogString() + Environment.NewLine + StringTable_Installer.Installer_SaveReport;
            // The icon depends on the result's name: a name starting with "Warning" (ordinal,
            // case-sensitive) gets the warning icon, and any other name gets the error icon,
            // replacing the designer's default.
            pictureBox_Result.Image = result.ToString().StartsWith("Warning", StringComparison.Ordinal)
                ? Properties.Resources.warning_54
                : Properties.Resources.error_54;
            // This is the same path the open-folder button selects.
            label2.Text = ApplicationLogger.GetFilePath();
        }

        private void button_OpenFolder_Click(object sender, EventArgs e)
        {
            // Quoted as in DialogResultSuccess, so a path with spaces still selects the file.
            Process.Start("EXPLORER.EXE", "/select,\"" + ApplicationLogger.GetFilePath() + "\"");
        }

        private void button_Close_Click(object sender, EventArgs e)
        {
            // Setting DialogResult before Close lets a ShowDialog caller see OK, whether the user
            // clicked Close or pressed Enter or Escape.
            DialogResult = DialogResult.OK;
            Close();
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
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DialogResultError));
            pictureBox_Result = new PictureBox();
            label1 = new Label();
            label2 = new Label();
            button_OpenFolder = new Button();
            button_Close = new Button();
            ((ISupportInitialize)pictureBox_Result).BeginInit();
            SuspendLayout();
            // 
            // pictureBox_Result
            // 
            pictureBox_Result.Image = Properties.Resources.error_54;
            resources.ApplyResources(pictureBox_Result, "pictureBox_Result");
            pictureBox_Result.Name = "pictureBox_Result";
            pictureBox_Result.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.ForeColor = System.Drawing.Color.FromArgb(16, 16, 254);
            label2.Name = "label2";
            // 
            // button_OpenFolder
            // 
            resources.ApplyResources(button_OpenFolder, "button_OpenFolder");
            button_OpenFolder.Name = "button_OpenFolder";
            button_OpenFolder.UseVisualStyleBackColor = true;
            button_OpenFolder.Click += new EventHandler(button_OpenFolder_Click);
            // 
            // button_Close
            // 
            resources.ApplyResources(button_Close, "button_Close");
            button_Close.Name = "button_Close";
            button_Close.UseVisualStyleBackColor = true;
            button_Close.Click += new EventHandler(button_Close_Click);
            // 
            // DialogResultError
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            AcceptButton = button_Close;
            CancelButton = button_Close;
            Controls.Add(button_Close);
            Controls.Add(button_OpenFolder);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(pictureBox_Result);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DialogResultError";
            ((ISupportInitialize)pictureBox_Result).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
