using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using BelriRo.Gui.Strings;
using BelriRo.Utils;
using BelriRo.Utils.APPLib.Ini;

namespace BelriRo.Gui.Forms
{
    /// <summary>
    /// Adds monitoring targets of one kind (serial number, IP address, MAC address or model name):
    /// one value typed and checked as in Form_AddDevice, or the valid values of a text file, one a
    /// line, read with CommonUtil.GetAddTypeFileData. ListAddData holds the result after OK.
    /// </summary>
    public class Form_MonitoringTarget : Form_AddDevice
    {
        private const string MessageTitle = "Example BelriRo Tool";

        private readonly AddDeviceType _addType;
        private Button button_File;

        /// <summary>
        /// The typed value, or the normalised, distinct values of the file.
        /// </summary>
        public List<string> ListAddData = new List<string>();

        public Form_MonitoringTarget(AddDeviceType addType) : base(false, addType)
        {
            _addType = addType;
            InitializeComponent();
        }

        /// <summary>
        /// Form_AddDevice's handler cancels the close after a rejected value; a close with OK that
        /// is not cancelled takes the typed value unless a file has filled the list.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (!e.Cancel && DialogResult == DialogResult.OK && ListAddData.Count == 0)
            {
                ListAddData.Add(InputData);
            }
        }

        /// <summary>
        /// Closes with OK once the file gave at least one value. Values that are not valid for the
        /// kind are left out; the user decides whether to add the rest.
        /// </summary>
        private void button_File_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = StringTable_Main.DlgFilter_AllFiles + @"|*.*" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                var read = CommonUtil.GetAddTypeFileData(dialog.FileName, _addType);
                string error = read.Item3 != FileUtil.FileState.NoError ? StringTable_Main.Error_ListFileNotRead
                    : read.Item2.Count == 0 ? StringTable_Main.Error_NoValidDataInFile : null;
                if (error != null)
                {
                    using (var message = new Form_Message_Error(error, MessageTitle))
                    {
                        message.ShowDialog();
                    }
                    return;
                }

                if (read.Item1)
                {
                    using (var warning = new Form_Message_Warning(StringTable_Main.Warning_InvalidLinesSkipped + "\n" + StringTable_Main.TipInfo_ToContinue, MessageTitle, false))
                    {
                        if (warning.ShowDialog() != DialogResult.Yes)
                        {
                            return;
                        }
                    }
                }

                ListAddData = read.Item2;
                DialogResult = DialogResult.OK;
            }
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form_MonitoringTarget));
            this.button_File = new Button();
            this.SuspendLayout();
            // 
            // button_File
            // 
            resources.ApplyResources(this.button_File, "button_File");
            this.button_File.Name = "button_File";
            this.button_File.UseVisualStyleBackColor = true;
            this.button_File.Click += new EventHandler(this.button_File_Click);
            // 
            // Form_MonitoringTarget
            // 
            this.Controls.Add(this.button_File);
            this.Name = "Form_MonitoringTarget";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
