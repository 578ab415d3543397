using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BelriRo.Gui.Strings;
using BelriRo.Utils;
using BelriRo.Utils.APPLib.Ini;
using BelriRo.Utils.CommonLib.Utility;

namespace BelriRo.Gui.Forms
{
    /// <summary>
    /// Modal add/edit dialog for the unicast search list: one host name or IPv4 address, an IPv4
    /// range "start-end", or, when adding, the IPv4 addresses of a text file (one a line). OK
    /// checks the chosen input and, for one address or a range, that ListData does not hold it
    /// yet; a failure keeps the dialog open.
    /// </summary>
    public class Form_IPUnicast : Form
    {
        private const string MessageTitle = "Example BelriRo Tool";

        public enum AddrInputType
        {
            AddrInputOne,
            AddrInputRange,
            AddrInputFile
        }

        private readonly bool _isEditMode;

        /// <summary>
        /// The entries already in the list. OK rejects an address or range found here.
        /// </summary>
        public List<string> ListData = new List<string>();

        /// <summary>
        /// The entry being edited. OK with the same entry returns Cancel.
        /// </summary>
        public string OldText = string.Empty;

        /// <summary>
        /// The normalised, distinct addresses of the file; filled by OK in file mode.
        /// </summary>
        public List<string> ListFileReadData = new List<string>();

        private IContainer components;
        private RadioButton radioButton_AddrOne;
        private TextBox textBox_AddrOne;
        private RadioButton radioButton_AddrRange;
        private TextBox textBox_RangeStart;
        private Label label_RangeDash;
        private TextBox textBox_RangeEnd;
        private RadioButton radioButton_AddrFile;
        private TextBox textBox_FilePath;
        private Button button_Browse;
        private Button button_OK;
        private Button button_Cancel;

        /// <summary>
        /// A file adds many entries at once, so it cannot stand in for the one entry being edited:
        /// the file choice is off in edit mode.
        /// </summary>
        public Form_IPUnicast(bool edit)
        {
            InitializeComponent();

            _isEditMode = edit;
            radioButton_AddrFile.Enabled = !edit;
            InputType = AddrInputType.AddrInputOne;
        }

        /// <summary>
        /// An IPv4 text comes back without blanks and leading zeros, a host name trimmed.
        /// </summary>
        public string AddrOne
        {
            get { return IpUtil.IPAddress_InvalidDataDelete(textBox_AddrOne.Text); }
            set { textBox_AddrOne.Text = value; }
        }

        /// <summary>
        /// "start-end" of the two boxes, each end normalised; setting splits the text at '-'.
        /// </summary>
        public string AddrRange
        {
            get { return IpUtil.IPAddress_InvalidDataDelete(textBox_RangeStart.Text) + "-" + IpUtil.IPAddress_InvalidDataDelete(textBox_RangeEnd.Text); }
            set
            {
                var ends = (value ?? string.Empty).Split('-');
                textBox_RangeStart.Text = ends[0];
                textBox_RangeEnd.Text = ends.Length > 1 ? ends[1] : string.Empty;
            }
        }

        public AddrInputType InputType
        {
            get
            {
                if (radioButton_AddrRange.Checked)
                {
                    return AddrInputType.AddrInputRange;
                }

                return radioButton_AddrFile.Checked ? AddrInputType.AddrInputFile : AddrInputType.AddrInputOne;
            }
            set
            {
                radioButton_AddrOne.Checked = value == AddrInputType.AddrInputOne;
                radioButton_AddrRange.Checked = value == AddrInputType.AddrInputRange;
                radioButton_AddrFile.Checked = value == AddrInputType.AddrInputFile;
                SetInputEnabled();
            }
        }

        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            SetInputEnabled();
        }

        /// <summary>
        /// Only the boxes of the chosen input take text.
        /// </summary>
        private void SetInputEnabled()
        {
            textBox_AddrOne.Enabled = radioButton_AddrOne.Checked;
            textBox_RangeStart.Enabled = textBox_RangeEnd.Enabled = radioButton_AddrRange.Checked;
            textBox_FilePath.Enabled = button_Browse.Enabled = radioButton_AddrFile.Checked;
        }

        /// <summary>
        /// The range boxes take digits and dots that keep an IPv4 address possible, and Backspace.
        /// </summary>
        private void textBox_Range_KeyPress(object sender, KeyPressEventArgs e)
        {
            var box = (TextBox)sender;
            if (Regex.IsMatch(e.KeyChar.ToString(), "[0-9.]"))
            {
                e.Handled = !Form_InputAddr.IPAddress_InputCheck(box.Text, box.SelectedText, box.SelectionStart, e.KeyChar);
                return;
            }

            e.Handled = e.KeyChar != (char)8;
        }

        private void button_Browse_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = StringTable_Main.DlgFilter_AllFiles + @"|*.*" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    textBox_FilePath.Text = dialog.FileName;
                }
            }
        }

        /// <summary>
        /// Closes with OK on an accepted input and with Cancel on an unchanged edit; a rejected
        /// input leaves the dialog open.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            string entry;
            switch (InputType)
            {
                case AddrInputType.AddrInputOne:
                    entry = AddrOne;
                    if (!IpUtil.IPv4Address_ValidCheck(entry) && !IpUtil.NodeName_ValidCheck(entry))
                    {
                        Reject(StringTable_Main.Error_InvalidHost_IP, textBox_AddrOne);
                        return;
                    }
                    break;

                case AddrInputType.AddrInputRange:
                    entry = AddrRange;
                    // Both ends must be usable addresses and the start must not be past the end.
                    if (!IpUtil.CheckIPv4AddressRange(entry).Item1)
                    {
                        Reject(StringTable_Main.Error_InvalidIPRange, textBox_RangeStart);
                        return;
                    }
                    break;

                default:
                    ReadFile();
                    return;
            }

            // An unchanged edit returns Cancel before the duplicate check, which would otherwise
            // find the entry itself in ListData.
            if (_isEditMode && entry == OldText)
            {
                DialogResult = DialogResult.Cancel;
            }
            else if (ListData.Contains(entry))
            {
                Reject(InputType == AddrInputType.AddrInputOne ? StringTable_Main.Error_DuplicateHost_IP : StringTable_Main.Error_DuplicateIPAddress,
                    InputType == AddrInputType.AddrInputOne ? textBox_AddrOne : textBox_RangeStart);
            }
            else
            {
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Takes the valid IPv4 addresses of the file. A file that cannot be read or holds none
        /// keeps the dialog open; when some lines were not addresses, the user decides whether to
        /// add the rest.
        /// </summary>
        private void ReadFile()
        {
            var read = CommonUtil.GetAddTypeFileData(textBox_FilePath.Text.Trim(), AddDeviceType.IpAddress);
            if (read.Item3 != FileUtil.FileState.NoError)
            {
                Reject(StringTable_Main.Error_ListFileNotRead, textBox_FilePath);
                return;
            }

            if (read.Item2.Count == 0)
            {
                Reject(StringTable_Main.Error_NoValidDataInFile, textBox_FilePath);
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

            ListFileReadData = read.Item2;
            DialogResult = DialogResult.OK;
        }

        private void Reject(string message, Control focus)
        {
            using (var error = new Form_Message_Error(message, MessageTitle))
            {
                error.ShowDialog();
            }

            focus.Focus();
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form_IPUnicast));
            this.radioButton_AddrOne = new RadioButton();
            this.textBox_AddrOne = new TextBox();
            this.radioButton_AddrRange = new RadioButton();
            this.textBox_RangeStart = new TextBox();
            this.label_RangeDash = new Label();
            this.textBox_RangeEnd = new TextBox();
            this.radioButton_AddrFile = new RadioButton();
            this.textBox_FilePath = new TextBox();
            this.button_Browse = new Button();
            this.button_OK = new Button();
            this.button_Cancel = new Button();
            this.SuspendLayout();
            // 
            // radioButton_AddrOne
            // 
            resources.ApplyResources(this.radioButton_AddrOne, "radioButton_AddrOne");
            this.radioButton_AddrOne.Name = "radioButton_AddrOne";
            this.radioButton_AddrOne.UseVisualStyleBackColor = true;
            this.radioButton_AddrOne.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
            // 
            // textBox_AddrOne
            // 
            resources.ApplyResources(this.textBox_AddrOne, "textBox_AddrOne");
            this.textBox_AddrOne.Name = "textBox_AddrOne";
            // 
            // radioButton_AddrRange
            // 
            resources.ApplyResources(this.radioButton_AddrRange, "radioButton_AddrRange");
            this.radioButton_AddrRange.Name = "radioButton_AddrRange";
            this.radioButton_AddrRange.UseVisualStyleBackColor = true;
            this.radioButton_AddrRange.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
            // 
            // textBox_RangeStart
            // 
            resources.ApplyResources(this.textBox_RangeStart, "textBox_RangeStart");
            this.textBox_RangeStart.Name = "textBox_RangeStart";
            this.textBox_RangeStart.KeyPress += new KeyPressEventHandler(this.textBox_Range_KeyPress);
            // 
            // label_RangeDash
            // 
            resources.ApplyResources(this.label_RangeDash, "label_RangeDash");
            this.label_RangeDash.Name = "label_RangeDash";
            // 
            // textBox_RangeEnd
            // 
            resources.ApplyResources(this.textBox_RangeEnd, "textBox_RangeEnd");
            this.textBox_RangeEnd.Name = "textBox_RangeEnd";
            this.textBox_RangeEnd.KeyPress += new KeyPressEventHandler(this.textBox_Range_KeyPress);
            // 
            // radioButton_AddrFile
            // 
            resources.ApplyResources(this.radioButton_AddrFile, "radioButton_AddrFile");
            this.radioButton_AddrFile.Name = "radioButton_AddrFile";
            this.radioButton_AddrFile.UseVisualStyleBackColor = true;
            this.radioButton_AddrFile.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
            // 
            // textBox_FilePath
            // 
            resources.ApplyResources(this.textBox_FilePath, "textBox_FilePath");
            this.textBox_FilePath.Name = "textBox_FilePath";
            // 
            // button_Browse
            // 
            resources.ApplyResources(this.button_Browse, "button_Browse");
            this.button_Browse.Name = "button_Browse";
            this.button_Browse.UseVisualStyleBackColor = true;
            this.button_Browse.Click += new EventHandler(this.button_Browse_Click);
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
            // Form_IPUnicast
            // 
            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button_Cancel;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.radioButton_AddrOne);
            this.Controls.Add(this.textBox_AddrOne);
            this.Controls.Add(this.radioButton_AddrRange);
            this.Controls.Add(this.textBox_RangeStart);
            this.Controls.Add(this.label_RangeDash);
            this.Controls.Add(this.textBox_RangeEnd);
            this.Controls.Add(this.radioButton_AddrFile);
            this.Controls.Add(this.textBox_FilePath);
            this.Controls.Add(this.button_Browse);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_IPUnicast";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
