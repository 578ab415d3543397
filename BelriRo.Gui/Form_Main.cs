using BelriRo.Gui.Forms;
using BelriRo.Utils.APPLib.ApplicationLog;
using BelriRo.Utils.APPLib.Ini;
using System;
using System.Windows.Forms;

namespace BelriRo.Gui
{
    /// <summary>
    /// Main window of the GUI and of the launcher. When first shown it starts the application log,
    /// reads the settings file of the product mode and opens the settings window with them. The
    /// settings window's Close and Cancel only hide it; the button here shows it again. Closing
    /// this window ends the program.
    /// </summary>
    public partial class Form_Main : Form
    {
        private static readonly CommonUtil.Mode ToolMode = CommonUtil.GetMode();
        private Form_Configuration _formConfiguration;

        public Form_Main()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the settings file of the mode: a ConfigurationControlProxy in Proxy mode, a
        /// ConfigurationControl otherwise, as Form_Configuration expects. message is null when the
        /// file read cleanly. A missing file leaves the defaults, which the message announces, and
        /// they are still returned; any other error returns null, so a broken file is not edited.
        /// </summary>
        public static ConfigurationControlBase LoadSettings(CommonUtil.Mode mode, out string message)
        {
            ConfigurationControlBase cfg;
            if (mode == CommonUtil.Mode.Proxy)
            {
                cfg = new ConfigurationControlProxy();
            }
            else
            {
                cfg = new ConfigurationControl();
            }

            var ret = cfg.GetFileWithErrorCode();
            message = null;
            if (ret.Item1 == ConfigurationControlBase.ParseIniFileError.Normal)
            {
                return cfg;
            }

            message = IniErrorMessageUtil.MakeMessage(ret.Item1, ret.Item2, mode);
            return ret.Item1 == ConfigurationControlBase.ParseIniFileError.FileNotFound ? cfg : null;
        }

        private void Form_Main_Load(object sender, EventArgs e)
        {
            Text = AppInfo.GetProductName();
            label_Version.Text = AppInfo.GetDisplayVersion();
            label_Mode.Text = label_Mode.Text + " " + AppInfo.GetMode();
        }

        private void Form_Main_Shown(object sender, EventArgs e)
        {
            // Messages go to the user folder until the settings name the log folder.
            ApplicationLogger.Init("GUI", AppInfo.UserFolder, null);

            var cfg = LoadSettings(ToolMode, out var message);
            if (message != null)
            {
                ApplicationLogger.Error(LogCategory.Config, message);
                using (var form = new Form_Message_Error(message, Text))
                {
                    form.ShowDialog(this);
                }
            }
            if (cfg == null)
            {
                Close();
                return;
            }

            var logFolder = cfg is ConfigurationControlProxy proxy ? proxy.SectionEtc.LogFolder : ((ConfigurationControl)cfg).SectionEtc.LogFolder;
            ApplicationLogger.ChangeFolder(logFolder, AppInfo.UserFolder);
            ApplicationLogger.Inform(LogCategory.Run, "GUI start.");

            _formConfiguration = new Form_Configuration(cfg);
            ShowConfiguration();
        }

        private void button_Settings_Click(object sender, EventArgs e)
        {
            ShowConfiguration();
        }

        private void button_Exit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The settings window is made once and only hidden afterwards, so its pages keep what
        /// the user entered until Close or Apply writes it, or Cancel leaves the file as it was.
        /// With a lock password set, a hidden settings window opens only after the password is
        /// given; Cancel there leaves it closed.
        /// </summary>
        private void ShowConfiguration()
        {
            if (_formConfiguration == null || _formConfiguration.IsDisposed)
            {
                return;
            }
            var lockPasswordHash = ToolMode == CommonUtil.Mode.Proxy ? Form_Configuration.ConfigProxy.SectionEtc.LockPasswordHash : Form_Configuration.Config.SectionEtc.LockPasswordHash;
            if (!_formConfiguration.Visible && !string.IsNullOrEmpty(lockPasswordHash))
            {
                using (var form = new Form_LockPassword(lockPasswordHash))
                {
                    if (form.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }
                }
            }
            _formConfiguration.Show();
            _formConfiguration.Activate();
        }
    }
}
