/*
 * Shows a modal dialog for entering or editing one device identifier: a serial number, IPv4
 * address, MAC address or model name. The AddDeviceType given at construction chooses which, and
 * also fixes the title and label. Before showing the dialog, the caller fills OldText with the
 * value being edited and ListOldItem with the entries already present. After an OK result, the
 * caller reads the normalised value from InputData. The OK handler validates through IpUtil and
 * checks ListOldItem; on failure it shows an error and sets Retry, which FormClosing turns into a
 * cancelled close so the user can correct the input.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using BelriRo.Gui.Forms;
using BelriRo.Utils;
using BelriRo.Utils.CommonLib.Utility;
using BelriRo.Gui.Strings;

namespace BelriRo.Gui.Forms
{
    public class Form_AddDevice : Form
    {
        private const string MessageTitle = "Example BelriRo Tool";

        /// <summary>
        /// Both are fixed by the constructor; _inputType selects the title, the normalisation in
        /// InputData, the validator and the error strings.
        /// </summary>
        private readonly bool _isEditMode;
        private readonly AddDeviceType _inputType;
        /// <summary>
        /// Compared with the normalised InputData in edit mode, so it must hold the value in that
        /// same form (for a MAC, upper case with colons) for an unchanged entry to be recognised.
        /// </summary>
        public string OldText = string.Empty;
        /// <summary>
        /// Matched with List.Contains, an exact case-sensitive comparison against the normalised
        /// input.
        /// </summary>
        public List<string> ListOldItem = new List<string>();

        private IContainer components;
        private Button button_OK;
        private Label label1;
        private TextBox textBox_InputData;
        private Button button_Cancel;


        public Form_AddDevice(bool editmode = false, AddDeviceType addType = AddDeviceType.SerialNumber)
        {
            this.InitializeComponent();

            this._isEditMode = editmode;
            this._inputType = addType;
            // Must follow InitializeComponent, which creates label1 and the text box this call
            // writes to.
            this.SetFormTitleText();
        }

        /// <summary>
        /// Normalised value: IP text is trimmed and passed through IPAddress_InvalidDataDelete, Mac
        /// and Serial are trimmed and upper-cased (a Mac's dashes become colons), Model is only trimmed.
        /// Recomputed on every read.
        /// </summary>
        public string InputData
        {
            get
            {
                if (_inputType == AddDeviceType.IpAddress)
                {
                    return IpUtil.IPAddress_InvalidDataDelete(this.textBox_InputData.Text.Trim());
                }
                else if (_inputType == AddDeviceType.MacAddress || _inputType == AddDeviceType.SerialNumber)
                {
                    var text = this.textBox_InputData.Text.Trim().ToUpper();
                    return _inputType == AddDeviceType.MacAddress ? text.Replace("-", ":") : text;
                }
                else
                {
                    return this.textBox_InputData.Text.Trim();
                }
            }
            set { this.textBox_InputData.Text = (value); }
        }


        private void SetFormTitleText()
        {
            switch (_inputType)
            {
                case AddDeviceType.SerialNumber:
                    this.Text = this._isEditMode ? StringTable_Main.FormTitle_EditSerial : StringTable_Main.FormTitle_AddSerial;
                    this.label1.Text = StringTable_Main.LabelText_label1_InputSerial;
                    break;

                case AddDeviceType.IpAddress:
                    this.Text = this._isEditMode ? StringTable_Main.FormTitle_EditIP : StringTable_Main.FormTitle_AddIP;
                    this.label1.Text = StringTable_Main.LabelText_label1_InputIP;
                    // Only the IP type starts with a placeholder; the caller can still replace it
                    // through the InputData setter.
                    this.textBox_InputData.Text = "0.0.0.0";
                    break;

                case AddDeviceType.MacAddress:
                    this.Text = this._isEditMode ? StringTable_Main.FormTitle_EditMac : StringTable_Main.FormTitle_AddMac;
                    this.label1.Text = StringTable_Main.LabelText_label1_InputMac;
                    break;

                case AddDeviceType.ModelName:
                    this.Text = this._isEditMode ? StringTable_Main.FormTitle_EditModel : StringTable_Main.FormTitle_AddModel;
                    this.label1.Text = StringTable_Main.LabelText_label1_InputModel;
                    break;
                default:
                    // An unlisted type keeps the title and label set by the designer resources.
                    break;
            }
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            // Checked before validation, so an unchanged value is never rejected as invalid or as
            // a duplicate of itself, even when ListOldItem contains it; Cancel tells the caller
            // nothing changed.
            if (this._isEditMode && this.OldText == this.InputData)
            {
                this.DialogResult = DialogResult.Cancel;
                return;
            }

            ErrorMessageType errorType;

            // && binds tighter than ||, so each clause pairs one input type with its validator. A
            // MAC typed as aa-bb-cc-dd-ee-ff reaches MacAddress_ValidCheck as AA:BB:CC:DD:EE:FF.
            if ((this._inputType == AddDeviceType.MacAddress && !IpUtil.MacAddress_ValidCheck(InputData)) ||
                 this._inputType == AddDeviceType.IpAddress && !IpUtil.IPv4Address_ValidCheck(this.InputData) ||
                 (this._inputType == AddDeviceType.SerialNumber || this._inputType == AddDeviceType.ModelName) && !IpUtil.SerialAndModel_ValidCheck(this.InputData))
            {
                errorType = ErrorMessageType.DataInvalid;
            }
            else if (this.ListOldItem.Contains(this.InputData))
            {
                errorType = ErrorMessageType.DataDuplication;
            }

            else
            {
                this.DialogResult = DialogResult.OK;
                return;
            }

            string msg = this.GetErrorMessage(errorType);
            // GetErrorMessage returns an empty string for None or an unlisted input type; then no
            // message is shown, but Retry still keeps the dialog open.
            if (!string.IsNullOrEmpty(msg))
            {
                using (Form_Message_Error Form_Msg = new Form_Message_Error(msg, MessageTitle))
                {
                    Form_Msg.ShowDialog();
                }
            }

            this.textBox_InputData.Focus();
            // The button sets no result of its own (Mono closes a dialog as soon as a button's
            // result is set), so only this Retry asks to close, and FormClosing cancels it.
            this.DialogResult = DialogResult.Retry;
        }

        private string GetErrorMessage(ErrorMessageType errorType)
        {
            string result = string.Empty;

            if (errorType == ErrorMessageType.None)
            {
                return result;
            }

            switch (this._inputType)
            {
                case AddDeviceType.SerialNumber:

                    if (errorType == ErrorMessageType.DataInvalid)
                    {
                        result = StringTable_Main.Error_InvalidSerial;
                    }
                    else if (errorType == ErrorMessageType.DataDuplication)
                    {
                        result = StringTable_Main.Error_DuplicateSerial;
                    }

                    break;

                case AddDeviceType.IpAddress:
                    if (errorType == ErrorMessageType.DataInvalid)
                    {
                        result = StringTable_Main.Error_InvalidIP;
                    }
                    else if (errorType == ErrorMessageType.DataDuplication)
                    {
                        result = StringTable_Main.Error_DuplicateIP;
                    }

                    break;

                case AddDeviceType.MacAddress:
                    if (errorType == ErrorMessageType.DataInvalid)
                    {
                        // Only the MAC error joins three lines, adding input hints below the error
                        // text.
                        result = StringTable_Main.Error_IncorrectMac + "\n"
                            + StringTable_Main.ErrorTip_MacInput + "\n"
                            + StringTable_Main.ErrorTip_MacFormat;
                    }
                    else if (errorType == ErrorMessageType.DataDuplication)
                    {
                        result = StringTable_Main.Error_DuplicateMac;
                    }

                    break;

                case AddDeviceType.ModelName:

                    if (errorType == ErrorMessageType.DataInvalid)
                    {
                        result = StringTable_Main.Error_InvalidModel;
                    }
                    else if (errorType == ErrorMessageType.DataDuplication)
                    {
                        result = StringTable_Main.Error_DuplicateModel;
                    }

                    break;
                default:
                    break;
            }

            return result;
        }

        private void Form_InputSerial_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only Retry is blocked; OK and Cancel, including the Cancel button's own result,
            // close normally.
            if (this.DialogResult == DialogResult.Retry)
            {
                e.Cancel = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AcceptButton makes Enter run button_OK_Click, while the Cancel button's DialogResult
        /// closes the dialog without any validation.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form_AddDevice));
            this.button_OK = new Button();
            this.label1 = new Label();
            this.textBox_InputData = new TextBox();
            this.button_Cancel = new Button();
            this.SuspendLayout();
            // 
            // button_OK
            // 
            resources.ApplyResources(this.button_OK, "button_OK");
            this.button_OK.Name = "button_OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new EventHandler(this.button_OK_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // textBox_InputData
            // 
            resources.ApplyResources(this.textBox_InputData, "textBox_InputData");
            this.textBox_InputData.Name = "textBox_InputData";
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.button_Cancel, "button_Cancel");
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // Form_AddDevice
            // 
            this.AcceptButton = this.button_OK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.textBox_InputData);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button_OK);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_AddDevice";
            this.FormClosing += new FormClosingEventHandler(this.Form_InputSerial_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The click handler never assigns None; it gives GetErrorMessage an empty case.
        /// </summary>
        private enum ErrorMessageType
        {
            None = 0,

            DataInvalid = 1,

            DataDuplication = 2
        }
    }
}
