/*
 * Shows the installer's final result dialog, setting its message, icon and log-file path in the
 * constructor from an InstallerResult and a test flag. A success gets the first icon and a
 * completion text. Any other result gets the second icon and the ToDialogString text. Its buttons
 * open Explorer on the log file, relaunch the tool from the path kept in _iPath, or close with
 * DialogResult.Yes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BelriRo.Installer.Strings;
using BelriRo.Utils.APPLib.ApplicationLog;

namespace BelriRo.Installer
{
    public class DialogResultSuccess : Form
    {
        private readonly InstallPathUtil _iPath;
        private IContainer components;
        private PictureBox pictureBox_Result;
        private Label label1;
        private Label label2;
        private Button button_OpenFolder;
        private Button button_OpenTool;
        private Button button_Finish;
        private ImageList imageList_Result;
        private Label label3;

        /// <summary>
        /// test changes only the success wording, to the verified text; when the result is not
        /// Success it is ignored.
        /// </summary>
        public DialogResultSuccess(InstallPathUtil iPath, InstallerResult result, bool test)
        {
            InitializeComponent();
            _iPath = iPath;

            if (result == InstallerResult.Success)
            {
                if (test)
                {
                    label1.Text = StringTable_Installer.Installer_CompleteAndVerified + Environment.NewLine +
                                  StringTable_Installer.Installer_SaveReport;
                }
                else
                {
                    label1.Text = StringTable_Installer.Installer_InstallationComplete + Environment.NewLine +
                                  StringTable_Installer.Installer_SaveReport;
                }
                // Index 0 is the image keyed check_54 and index 1 the one keyed warning_54 in
                // InitializeComponent, so their order in the image stream decides which icon each
                // outcome shows.
                pictureBox_Result.Image = imageList_Result.Images[0];
                label2.Text = ApplicationLogger.GetFilePath();
            }
            else
            {
                label1.Text = result.ToDialogString();
                pictureBox_Result.Image = imageList_Result.Images[1];
                label2.Text = ApplicationLogger.GetFilePath();
            }
        }

        private void button_OpenFolder_Click(object sender, EventArgs e)
        {
            // The /select switch opens the folder holding the log file with that file highlighted;
            // the quotes keep a path with spaces as one argument.
            Process.Start("EXPLORER.EXE", "/select,\"" + ApplicationLogger.GetFilePath() + "\"");
        }

        private void button_Finish_Click(object sender, EventArgs e)
        {
            // Set before Dispose so a caller reading DialogResult after the dialog closes gets
            // Yes.
            DialogResult = DialogResult.Yes;
            Dispose();
        }

        private void button_OpenTool_Click(object sender, EventArgs e)
        {
            ShowLauncherWindow();
        }

        public void ShowLauncherWindow()
        {
            ProcessUtil.Kill();
            try
            {
                // The launcher in the install directory is started with -show; any exception from
                // the start is caught and dropped, so the dialog stays open.
                Process.Start(Path.Combine(_iPath.Path, InstallerInfo.BelriRoGuiLauncherExeName), "-show");
            }
            catch (Exception)
            {
            }
        }

        private void label1_Click(object sender, EventArgs e)
        {
        }

        private void DialogResultSuccess_Load(object sender, EventArgs e)
        {
            label3.Visible = false;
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DialogResultSuccess));
            label1 = new Label();
            label2 = new Label();
            button_OpenFolder = new Button();
            button_OpenTool = new Button();
            button_Finish = new Button();
            imageList_Result = new ImageList(components);
            pictureBox_Result = new PictureBox();
            label3 = new Label();
            ((ISupportInitialize)pictureBox_Result).BeginInit();
            SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            label1.Click += new EventHandler(label1_Click);
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.ForeColor = Color.FromArgb(16, 16, 254);
            label2.Name = "label2";
            // 
            // button_OpenFolder
            // 
            resources.ApplyResources(button_OpenFolder, "button_OpenFolder");
            button_OpenFolder.Name = "button_OpenFolder";
            button_OpenFolder.UseVisualStyleBackColor = true;
            button_OpenFolder.Click += new EventHandler(button_OpenFolder_Click);
            // 
            // button_OpenTool
            // 
            resources.ApplyResources(button_OpenTool, "button_OpenTool");
            button_OpenTool.Name = "button_OpenTool";
            button_OpenTool.UseVisualStyleBackColor = true;
            button_OpenTool.Click += new EventHandler(button_OpenTool_Click);
            // 
            // button_Finish
            // 
            resources.ApplyResources(button_Finish, "button_Finish");
            button_Finish.Name = "button_Finish";
            button_Finish.UseVisualStyleBackColor = true;
            button_Finish.Click += new EventHandler(button_Finish_Click);
            // 
            // imageList_Result
            // 
            imageList_Result.ImageStream = (ImageListStreamer)resources.GetObject("imageList_Result.ImageStream");
            imageList_Result.TransparentColor = Color.Transparent;
            imageList_Result.Images.SetKeyName(0, "check_54.png");
            imageList_Result.Images.SetKeyName(1, "warning_54.png");
            // 
            // pictureBox_Result
            // 
            pictureBox_Result.Image = Properties.Resources.check_54;
            resources.ApplyResources(pictureBox_Result, "pictureBox_Result");
            pictureBox_Result.Name = "pictureBox_Result";
            pictureBox_Result.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // DialogResultSuccess
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(label3);
            Controls.Add(button_Finish);
            Controls.Add(button_OpenTool);
            Controls.Add(button_OpenFolder);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(pictureBox_Result);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DialogResultSuccess";
            Load += new EventHandler(DialogResultSuccess_Load);
            ((ISupportInitialize)pictureBox_Result).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
