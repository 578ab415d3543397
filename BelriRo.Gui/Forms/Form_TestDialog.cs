using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using BelriRo.Gui.Strings;
using BelriRo.Utils.APPLib.Ini;
using BelriRo.Utils.CommonLib.Smtp;
using BelriRo.Utils.Controller;
using BelriRo.Utils.Function.DeviceLog;
using BelriRo.Utils.Function.DeviceStatus;
using BelriRo.Utils.Function.Proxy;

namespace BelriRo.Gui.Forms
{
    /// <summary>
    /// Runs the test of the settings window as soon as it is shown and lists each result. In the
    /// normal mode the device log and the notification jobs run in test mode with the settings
    /// being edited, mailing the [Etc] test recipients; in proxy mode the computer's SNMP agent and
    /// the collection of the monitored devices' proxy data are tried. Close is enabled when done.
    /// </summary>
    public class Form_TestDialog : Form
    {
        private IContainer components;
        private Label label_Result;
        private TextBox textBox_Result;
        private Button button_Close;

        public Form_TestDialog()
        {
            InitializeComponent();
        }

        private async void Form_TestDialog_Shown(object sender, EventArgs e)
        {
            button_Close.Enabled = false;
            UseWaitCursor = true;
            textBox_Result.Text = StringTable_Main.TestResult_Running;
            var lines = new List<string>();
            try
            {
                if (CommonUtil.GetMode() == CommonUtil.Mode.Proxy)
                {
                    await RunProxyTest(lines);
                }
                else
                {
                    await RunTest(lines);
                }
            }
            catch (Exception ex)
            {
                lines.Add(StringTable_Main.Error_Internal + " " + ex.Message);
            }

            textBox_Result.Lines = lines.ToArray();
            UseWaitCursor = false;
            button_Close.Enabled = true;
            button_Close.Focus();
        }

        /// <summary>
        /// The window stays open while the test runs, since the results are written into it.
        /// </summary>
        private void Form_TestDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = !button_Close.Enabled;
        }

        private static async Task RunTest(List<string> lines)
        {
            var config = Form_Configuration.Config;
            var log = await Controller.DoDeviceLogScenario(false, config, true);
            lines.Add(StringTable_Main.TestTitle_DeviceLog);
            if (AddControllerError(lines, log.Item1))
            {
                AddDevices(lines, log.Item2.CollectionResult.Count, log.Item2.CountCollectionError());
                if (log.Item2.ContainOtherError())
                {
                    lines.Add(StringTable_Main.TestResult_LogFileNotWritten);
                }
                AddMails(lines, log.Item2.SmtpResult.Select(x => Tuple.Create(x.Key, x.Value)));
            }

            lines.Add(string.Empty);
            var status = await Controller.DoDeviceStatusScenario(false, config, true, GetDeviceStatusTarget.Both);
            lines.Add(StringTable_Main.TestTitle_DeviceStatus);
            if (AddControllerError(lines, status.Item1))
            {
                if (status.Item2.OtherResult == DeviceStatusOtherResult.NoPrifileSetting)
                {
                    lines.Add(StringTable_Main.TestResult_NoProfile);
                    return;
                }
                AddDevices(lines, status.Item2.CollectionResult.Count, status.Item2.CountCollectionError());
                // The keys are "machine id:profile:recipient"; the recipient is the last part.
                AddMails(lines, status.Item2.SmtpResult.Select(x => Tuple.Create(x.Key.Substring(x.Key.LastIndexOf(':') + 1), x.Value)));
            }
        }

        /// <summary>
        /// The proxy collection does not take the controller semaphore itself, so it is taken here
        /// to keep the service's own collection out while the test runs.
        /// </summary>
        private static async Task RunProxyTest(List<string> lines)
        {
            var config = Form_Configuration.ConfigProxy;
            var agent = await Task.Run(() => ProxyTest.SnmpAgentTest(config));
            lines.Add(StringTable_Main.TestTitle_ProxyAgent);
            lines.Add(agent ? StringTable_Main.AgentStatus_OK : StringTable_Main.AgentStatus_ConnectionError);
            lines.Add(string.Empty);
            lines.Add(StringTable_Main.TestTitle_ProxyDevices);
            if (!ControllerSemaphore.Instance.TryWait(false))
            {
                lines.Add(StringTable_Main.Error_TaskRunning);
                return;
            }

            List<ProxyMibDataCollectorMainResult> results;
            try
            {
                results = await ProxyTest.UsbPjlTest(config.SectionProxy.ProxyModelName);
            }
            finally
            {
                ControllerSemaphore.Instance.Release();
            }

            // A single result without a machine id means that no device was monitored.
            var devices = results.Where(x => !string.IsNullOrEmpty(x.MachineId)).ToList();
            AddDevices(lines, devices.Count, devices.Count(x => x.CollectorResult.Status == ProxyMibDataCollectorStatus.ConnectionError
                                                              || x.CollectorResult.Status == ProxyMibDataCollectorStatus.InternalErrorUnknown));
        }

        /// <summary>
        /// Adds the reason a job did not run and returns false, or returns true when it ran.
        /// </summary>
        private static bool AddControllerError(List<string> lines, ControllerError error)
        {
            if (error.ErrorType == ControllerError.Type.Success)
            {
                return true;
            }

            lines.Add(error.ErrorType == ControllerError.Type.CannotLock ? StringTable_Main.Error_TaskRunning : StringTable_Main.Error_Internal);
            return false;
        }

        private static void AddDevices(List<string> lines, int count, int errors)
        {
            lines.Add(string.Format(StringTable_Main.TestResult_Devices, count - errors, count));
        }

        /// <summary>
        /// One line a recipient: OK only when every mail to it went out.
        /// </summary>
        private static void AddMails(List<string> lines, IEnumerable<Tuple<string, SmtpWrapperResult>> mails)
        {
            var byRecipient = mails.GroupBy(x => x.Item1).ToList();
            if (!byRecipient.Any())
            {
                lines.Add(StringTable_Main.TestResult_NoMail);
            }

            foreach (var recipient in byRecipient)
            {
                var sent = recipient.All(x => x.Item2 == SmtpWrapperResult.Success);
                lines.Add(string.Format(StringTable_Main.TestResult_Mail, recipient.Key, sent ? StringTable_Main.AgentStatus_OK : StringTable_Main.Value_Failed));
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

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form_TestDialog));
            this.label_Result = new Label();
            this.textBox_Result = new TextBox();
            this.button_Close = new Button();
            this.SuspendLayout();
            // 
            // label_Result
            // 
            resources.ApplyResources(this.label_Result, "label_Result");
            this.label_Result.Name = "label_Result";
            // 
            // textBox_Result
            // 
            resources.ApplyResources(this.textBox_Result, "textBox_Result");
            this.textBox_Result.Name = "textBox_Result";
            this.textBox_Result.ReadOnly = true;
            // 
            // button_Close
            // 
            this.button_Close.DialogResult = DialogResult.OK;
            resources.ApplyResources(this.button_Close, "button_Close");
            this.button_Close.Name = "button_Close";
            this.button_Close.UseVisualStyleBackColor = true;
            // 
            // Form_TestDialog
            // 
            this.AcceptButton = this.button_Close;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label_Result);
            this.Controls.Add(this.textBox_Result);
            this.Controls.Add(this.button_Close);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_TestDialog";
            this.FormClosing += new FormClosingEventHandler(this.Form_TestDialog_FormClosing);
            this.Shown += new EventHandler(this.Form_TestDialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
