/*
 * Runs one device discovery or refresh pass when the form loads, then closes itself. The
 * constructor places its cancellation token into the shared DiscoverParam, and in Refresh mode it
 * counts the network machines to get the total. On Load, the mode picks Searching or
 * RefreshDevice. Each of these passes _param to the Controller, whose progress reports advance the
 * count label through SetProgress. Each ends in PostProcessing, which stops the animation and
 * closes the form. The Cancel button and closing the form both cancel the token, and
 * SearchCanceled records a Cancel press for code that reads it after the form closes.
 */
using BelriRo.Gui.Strings;
using BelriRo.Utils;
using BelriRo.Utils.APPLib.Ini;
using BelriRo.Utils.Controller;
using BelriRo.Utils.Function.Proxy;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BelriRo.Gui.Forms
{
    public sealed class Form_SearchDevice : Form
    {
        /// <summary>
        /// Total shown after the slash: network machines in Refresh mode, unicast targets in
        /// Discover mode.
        /// </summary>
        private int _searchCount;
        /// <summary>
        /// Raised by one for each progress report, whatever value is reported.
        /// </summary>
        private int _searchedCount;
        private readonly OperateMode _operateMode;
        public bool SearchCanceled;
        readonly DiscoverParam<int> _param;
        private IContainer components;
        private Label label1;
        private ProgressBar progressBar_Searching;
        private Label label_SearchNumber;
        private Button button_Cancel;
        private System.Windows.Forms.Timer timer_Searching;
        /// <summary>
        /// Set to null in PostProcessing, so later Cancel and Dispose calls through ?. do nothing.
        /// </summary>
        private CancellationTokenSource _cancelSrc = new CancellationTokenSource();
        public Form_SearchDevice(DiscoverParam<int> param, OperateMode mode = OperateMode.Discover)
        {
            InitializeComponent();
            Cursor = Cursors.WaitCursor;
            timer_Searching.Start();
            _param = param;
            // Replaces any token the caller set, so the Cancel button and form closing reach the
            // running scenario.
            _param.Cancel = _cancelSrc.Token;
            _operateMode = mode;
            if (mode == OperateMode.Refresh)
            {
                label1.Visible = false;
                // Example: five listed machines with three on Network gives "0/3". With none, the
                // label stays hidden.
                _searchCount = Form_Configuration.MachineList.Values.Count(x => x.CommunicationType == CommunicationType.Network);
                label_SearchNumber.Visible = _searchCount > 0;
            }
        }

        private async Task Searching()
        {
            // Example: four unicast entries makes the label read "<tip>  0/4".
            _searchCount = _param.Unicast.Count;
            // Progress<T> captures the UI synchronization context when it is built here, so
            // SetProgress runs on the UI thread and may touch controls.
            _param.Progress = new Progress<int>(SetProgress);
            // Without unicast, the label keeps its designer text until the first report arrives.
            if (_param.EnableUnicast)
            {
                label_SearchNumber.Text = string.Format("{0}  {1}/{2}", StringTable_Main.TipInfo_UnicastType, _searchedCount, _searchCount);
            }
            try
            {
                Tuple<ControllerError, List<MachineData>> res;
                if (CommonUtil.GetMode() == CommonUtil.Mode.Proxy)
                {
                    // Proxy mode hands the scenario a new ConfigurationControl instead of the
                    // shared Config.
                    res = await Controller.DoDiscoverScenario(_param, new ConfigurationControl(), false, true);
                }
                else
                {
                    res = await Controller.DoDiscoverScenario(_param, Form_Configuration.Config, false, true);
                }

                // Results are merged only on success with at least one machine. An empty success
                // leaves MachineList unchanged.
                if (res.Item1.ErrorType == ControllerError.Type.Success && res.Item2.Count > 0)
                {
                    if (CommonUtil.GetMode() == CommonUtil.Mode.Proxy)
                    {
                        foreach (var machineId in await ProxyUtil.GetProxyUnsupportedDevicesForDiscover(res.Item2))
                        {
                            // Drops each machine the proxy reports as unsupported before the list
                            // is merged.
                            res.Item2.Remove(res.Item2.First(x => x.MachineId == machineId));
                        }
                    }

                    string location;
                    string contact;
                    if (CommonUtil.GetMode() == CommonUtil.Mode.Proxy)
                    {
                        location = Form_Configuration.ConfigProxy.SectionInstallation.UsbLocation;
                        contact = Form_Configuration.ConfigProxy.SectionInstallation.UsbContact;
                    }
                    else
                    {
                        location = Form_Configuration.Config.SectionInstallation.UsbLocation;
                        contact = Form_Configuration.Config.SectionInstallation.UsbContact;
                    }
                    // The USB location and contact from the active configuration are passed into
                    // the merge.
                    Controller.UpdateDevList(Form_Configuration.MachineList, res.Item2, location, contact);

                    await Controller.AddOrUpdateInfosScenario(
                        Form_Configuration.MachineList.Values.ToList());

                    // Saved after the info update, so the file holds the merged list.
                    Utils.APPLib.MachineInfoManager.MachineBasicInfoManager.Instance.Save(Form_Configuration.MachineInfoFile);
                }
                else if (res.Item1.ErrorType == ControllerError.Type.CannotLock)
                {
                    using (var form = new Form_Message_Error(
                        StringTable_Main.Error_TaskRunning,
                        "Fabrikam BelriRo Tool"))
                    {
                        form.ShowDialog();
                    }
                }

                // Runs even when discovery failed or found nothing, so the proxy database and
                // service are still refreshed.
                if (CommonUtil.GetMode() == CommonUtil.Mode.Proxy)
                {
                    Controller.SaveLocationContactToProxyMibDb(Form_Configuration.MachineList.Values.ToList());
                    // 保存配置完毕，通知服务重新加载配置
                    await Controller.UpdateProxyMibDb(false, false, Form_Configuration.ConfigProxy.SectionProxy.ProxyModelName);
                    SendMessage2Service.SendMessage(SendMessage2Service.ServiceCustomCommands.ChangeProxyDeviceSettings);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Exceptions are swallowed above, so this is the path that always closes the form.
                PostProcessing();
            }
        }

        private async Task RefreshDevice()
        {
            _param.Progress = new Progress<int>(SetProgress);
            // Example: three network machines shows "0/3" before the first report.
            label_SearchNumber.Text = string.Format("{0}/{1}", _searchedCount, _searchCount);
            try
            {
                ControllerError res;
                if (CommonUtil.GetMode() == CommonUtil.Mode.Proxy)
                {
                    res = await Controller.DoRefreshScenario(Form_Configuration.MachineList, _param,
                        new ConfigurationControl(), Utils.Function.Refresh.RefreshTarget.Both, updatePrinterNickname: false, saveDeviceList: true);
                }
                else
                {
                    res = await Controller.DoRefreshScenario(Form_Configuration.MachineList, _param,
                      Form_Configuration.Config, Utils.Function.Refresh.RefreshTarget.Both, updatePrinterNickname: false, saveDeviceList: true);
                }

             
                // The "task running" box appears only in BelriRo (normal) mode; in other modes the refresh
                // ends silently when the lock is taken.
                if (res.ErrorType == ControllerError.Type.CannotLock && CommonUtil.GetMode() == CommonUtil.Mode.BelriRo)
                {
                    using (var form = new Form_Message_Error(
                        StringTable_Main.Error_TaskRunning,
                        "Fabrikam BelriRo Tool"))
                    {
                        form.ShowDialog();
                    }
                    // Logged only in the same BelriRo-mode case that shows the box.
                    Utils.APPLib.ApplicationLog.ApplicationLogger.Error(Utils.APPLib.ApplicationLog.LogCategory.Refresh, "Can not lock.");
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                PostProcessing();
            }
        }

        /// <summary>
        /// Close raises FormClosing, whose Cancel call finds _cancelSrc already null and does
        /// nothing.
        /// </summary>
        private void PostProcessing()
        {
            timer_Searching.Stop();
            Cursor = Cursors.Default;
            _cancelSrc = null;
            Close();
        }

        private void timer_Searching_Tick(object sender, EventArgs e)
        {
            // Pure animation, unrelated to real progress: the value climbs 1 to 100, then resets,
            // so 100 becomes 0 and then 1.
            if (progressBar_Searching.Value == 100)
            {
                progressBar_Searching.Value = 0;
            }
            progressBar_Searching.Value += 1;
            progressBar_Searching.Refresh();
        }

        /// <summary>
        /// The reported number is ignored; only the number of reports matters.
        /// </summary>
        private void SetProgress(int dummy)
        {
            ++_searchedCount;
            label_SearchNumber.Text = _operateMode == OperateMode.Discover
                ? string.Format("{0}  {1}/{2}", StringTable_Main.TipInfo_UnicastType, _searchedCount, _searchCount)
                : string.Format("{0}/{1}", _searchedCount, _searchCount);
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            // Set before cancelling, so it is already true when the scenario returns and the form
            // closes.
            SearchCanceled = true;
            _cancelSrc?.Cancel();
        }

        private void Form_SearchDevice_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing from the title bar also stops a running scenario.
            _cancelSrc?.Cancel();
        }

        /// <summary>
        /// Exceptions from the awaited tasks are caught inside them, so none escape this async void
        /// handler.
        /// </summary>
        private async void Form_SearchDevice_Load(object sender, EventArgs e)
        {
            switch (_operateMode)
            {
                case OperateMode.Discover:
                    await Searching();
                    break;
                case OperateMode.Refresh:
                    await RefreshDevice();
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();

                _cancelSrc?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The resource manager supplies text, sizes and positions. Cancel, Tick, FormClosing and
        /// Load are wired to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form_SearchDevice));
            this.label1 = new Label();
            this.progressBar_Searching = new ProgressBar();
            this.label_SearchNumber = new Label();
            this.button_Cancel = new Button();
            this.timer_Searching = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // progressBar_Searching
            // 
            resources.ApplyResources(this.progressBar_Searching, "progressBar_Searching");
            this.progressBar_Searching.Name = "progressBar_Searching";
            this.progressBar_Searching.Step = 1;
            // 
            // label_SearchNumber
            // 
            resources.ApplyResources(this.label_SearchNumber, "label_SearchNumber");
            this.label_SearchNumber.Name = "label_SearchNumber";
            // 
            // button_Cancel
            // 
            resources.ApplyResources(this.button_Cancel, "button_Cancel");
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new EventHandler(this.button_Cancel_Click);
            // 
            // timer_Searching
            // 
            this.timer_Searching.Tick += new EventHandler(this.timer_Searching_Tick);
            // 
            // Form_SearchDevice
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.label_SearchNumber);
            this.Controls.Add(this.progressBar_Searching);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_SearchDevice";
            this.FormClosing += new FormClosingEventHandler(this.Form_SearchDevice_FormClosing);
            this.Load += new EventHandler(this.Form_SearchDevice_Load);
            this.ResumeLayout(false);
        }
    }
}
