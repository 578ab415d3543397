namespace BelriRo.Gui
{
    partial class Form_Configuration
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_Configuration));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage_Summary = new System.Windows.Forms.TabPage();
            this.panel_Summary = new System.Windows.Forms.Panel();
            this.userControlSummary1 = new BelriRo.Gui.ConfigurationPanels.UserControlSummary();
            this.tabPage_Summary_Proxy = new System.Windows.Forms.TabPage();
            this.panel_Summary_Proxy = new System.Windows.Forms.Panel();
            this.userControlSummary_Proxy = new BelriRo.Gui.ConfigurationPanels.UserControlSummaryProxy();
            this.tabPage_TargetDevices = new System.Windows.Forms.TabPage();
            this.panel_TargetDevices = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel_TargetDeviceListView = new System.Windows.Forms.Panel();
            this.userControlTargetDevices1 = new BelriRo.Gui.ConfigurationPanels.UserControlTargetDevices();
            this.tabPage_TargetDevices_Proxy = new System.Windows.Forms.TabPage();
            this.panel_TargetDevices_Proxy = new System.Windows.Forms.Panel();
            this.panel1_Proxy = new System.Windows.Forms.Panel();
            this.panel_TargetDeviceListView_Proxy = new System.Windows.Forms.Panel();
            this.userControlTargetDevices_Proxy1 = new BelriRo.Gui.ConfigurationPanels.UserControlTargetDevicesProxy();
            this.tabPage_DeviceLog = new System.Windows.Forms.TabPage();
            this.panel_DeviceLog = new System.Windows.Forms.Panel();
            this.userControlDeviceLog1 = new BelriRo.Gui.ConfigurationPanels.UserControlDeviceLog();
            this.tabPage_ProxySetting = new System.Windows.Forms.TabPage();
            this.panel_ProxySetting = new System.Windows.Forms.Panel();
            this.userControlProxySetting1 = new BelriRo.Gui.ConfigurationPanels.UserControlProxySetting();
            this.tabPage_Notification = new System.Windows.Forms.TabPage();
            this.panel_Notification = new System.Windows.Forms.Panel();
            this.userControlNotification1 = new BelriRo.Gui.ConfigurationPanels.UserControlNotification();
            this.tabPage_SMTPServerSetting = new System.Windows.Forms.TabPage();
            this.panel_SMTPServerSetting = new System.Windows.Forms.Panel();
            this.userControlSMTPServerSetting1 = new BelriRo.Gui.ConfigurationPanels.UserControlSMTPServerSetting();
            this.tabPage_SnmpSetting = new System.Windows.Forms.TabPage();
            this.panel_SnmpSetting = new System.Windows.Forms.Panel();
            this.userControlSnmpSetting1 = new BelriRo.Gui.ConfigurationPanels.UserControlSnmpSetting();
            this.tabPage_Other = new System.Windows.Forms.TabPage();
            this.panel_Other = new System.Windows.Forms.Panel();
            this.userControlOther1 = new BelriRo.Gui.ConfigurationPanels.UserControlOther();
            this.panel_Bottom = new System.Windows.Forms.Panel();
            this.button_Test_Proxy = new System.Windows.Forms.Button();
            this.button_Apply = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_Close = new System.Windows.Forms.Button();
            this.button_Test = new System.Windows.Forms.Button();
            this.panel_Menu = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton_Summary = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Summary_Proxy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_TargetDevices = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_TargetDevices_Proxy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_DeviceLog = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_ProxySetting = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Notification = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_SMTPServerSetting = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_SnmpSetting = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Other = new System.Windows.Forms.ToolStripButton();
            this.panel_SubForm = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabPage_Summary.SuspendLayout();
            this.panel_Summary.SuspendLayout();
            this.tabPage_Summary_Proxy.SuspendLayout();
            this.panel_Summary_Proxy.SuspendLayout();
            this.tabPage_TargetDevices.SuspendLayout();
            this.panel_TargetDevices.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel_TargetDeviceListView.SuspendLayout();
            this.tabPage_TargetDevices_Proxy.SuspendLayout();
            this.panel_TargetDevices_Proxy.SuspendLayout();
            this.panel1_Proxy.SuspendLayout();
            this.panel_TargetDeviceListView_Proxy.SuspendLayout();
            this.tabPage_DeviceLog.SuspendLayout();
            this.panel_DeviceLog.SuspendLayout();
            this.tabPage_ProxySetting.SuspendLayout();
            this.panel_ProxySetting.SuspendLayout();
            this.tabPage_Notification.SuspendLayout();
            this.panel_Notification.SuspendLayout();
            this.tabPage_SMTPServerSetting.SuspendLayout();
            this.panel_SMTPServerSetting.SuspendLayout();
            this.tabPage_SnmpSetting.SuspendLayout();
            this.panel_SnmpSetting.SuspendLayout();
            this.tabPage_Other.SuspendLayout();
            this.panel_Other.SuspendLayout();
            this.panel_Bottom.SuspendLayout();
            this.panel_Menu.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panel_SubForm.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage_Summary);
            this.tabControl1.Controls.Add(this.tabPage_Summary_Proxy);
            this.tabControl1.Controls.Add(this.tabPage_TargetDevices);
            this.tabControl1.Controls.Add(this.tabPage_TargetDevices_Proxy);
            this.tabControl1.Controls.Add(this.tabPage_DeviceLog);
            this.tabControl1.Controls.Add(this.tabPage_ProxySetting);
            this.tabControl1.Controls.Add(this.tabPage_Notification);
            this.tabControl1.Controls.Add(this.tabPage_SMTPServerSetting);
            this.tabControl1.Controls.Add(this.tabPage_SnmpSetting);
            this.tabControl1.Controls.Add(this.tabPage_Other);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage_Summary
            // 
            this.tabPage_Summary.Controls.Add(this.panel_Summary);
            resources.ApplyResources(this.tabPage_Summary, "tabPage_Summary");
            this.tabPage_Summary.Name = "tabPage_Summary";
            this.tabPage_Summary.UseVisualStyleBackColor = true;
            // 
            // panel_Summary
            // 
            this.panel_Summary.BackColor = System.Drawing.Color.Transparent;
            this.panel_Summary.Controls.Add(this.userControlSummary1);
            resources.ApplyResources(this.panel_Summary, "panel_Summary");
            this.panel_Summary.Name = "panel_Summary";
            // 
            // userControlSummary1
            // 
            resources.ApplyResources(this.userControlSummary1, "userControlSummary1");
            this.userControlSummary1.BackColor = System.Drawing.Color.White;
            this.userControlSummary1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.userControlSummary1.Name = "userControlSummary1";
            // 
            // tabPage_Summary_Proxy
            // 
            this.tabPage_Summary_Proxy.Controls.Add(this.panel_Summary_Proxy);
            resources.ApplyResources(this.tabPage_Summary_Proxy, "tabPage_Summary_Proxy");
            this.tabPage_Summary_Proxy.Name = "tabPage_Summary_Proxy";
            this.tabPage_Summary_Proxy.UseVisualStyleBackColor = true;
            // 
            // panel_Summary_Proxy
            // 
            this.panel_Summary_Proxy.BackColor = System.Drawing.Color.Transparent;
            this.panel_Summary_Proxy.Controls.Add(this.userControlSummary_Proxy);
            resources.ApplyResources(this.panel_Summary_Proxy, "panel_Summary_Proxy");
            this.panel_Summary_Proxy.Name = "panel_Summary_Proxy";
            // 
            // userControlSummary_Proxy
            // 
            resources.ApplyResources(this.userControlSummary_Proxy, "userControlSummary_Proxy");
            this.userControlSummary_Proxy.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.userControlSummary_Proxy.BackColor = System.Drawing.Color.White;
            this.userControlSummary_Proxy.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.userControlSummary_Proxy.Name = "userControlSummary_Proxy";
            // 
            // tabPage_TargetDevices
            // 
            this.tabPage_TargetDevices.Controls.Add(this.panel_TargetDevices);
            resources.ApplyResources(this.tabPage_TargetDevices, "tabPage_TargetDevices");
            this.tabPage_TargetDevices.Name = "tabPage_TargetDevices";
            this.tabPage_TargetDevices.UseVisualStyleBackColor = true;
            // 
            // panel_TargetDevices
            // 
            this.panel_TargetDevices.BackColor = System.Drawing.Color.Transparent;
            this.panel_TargetDevices.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_TargetDevices.Controls.Add(this.panel1);
            resources.ApplyResources(this.panel_TargetDevices, "panel_TargetDevices");
            this.panel_TargetDevices.Name = "panel_TargetDevices";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel_TargetDeviceListView);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel_TargetDeviceListView
            // 
            this.panel_TargetDeviceListView.Controls.Add(this.userControlTargetDevices1);
            resources.ApplyResources(this.panel_TargetDeviceListView, "panel_TargetDeviceListView");
            this.panel_TargetDeviceListView.Name = "panel_TargetDeviceListView";
            // 
            // userControlTargetDevices1
            // 
            this.userControlTargetDevices1.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.userControlTargetDevices1, "userControlTargetDevices1");
            this.userControlTargetDevices1.Name = "userControlTargetDevices1";
            // 
            // tabPage_TargetDevices_Proxy
            // 
            this.tabPage_TargetDevices_Proxy.Controls.Add(this.panel_TargetDevices_Proxy);
            resources.ApplyResources(this.tabPage_TargetDevices_Proxy, "tabPage_TargetDevices_Proxy");
            this.tabPage_TargetDevices_Proxy.Name = "tabPage_TargetDevices_Proxy";
            this.tabPage_TargetDevices_Proxy.UseVisualStyleBackColor = true;
            // 
            // panel_TargetDevices_Proxy
            // 
            this.panel_TargetDevices_Proxy.BackColor = System.Drawing.Color.Transparent;
            this.panel_TargetDevices_Proxy.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_TargetDevices_Proxy.Controls.Add(this.panel1_Proxy);
            resources.ApplyResources(this.panel_TargetDevices_Proxy, "panel_TargetDevices_Proxy");
            this.panel_TargetDevices_Proxy.Name = "panel_TargetDevices_Proxy";
            // 
            // panel1_Proxy
            // 
            this.panel1_Proxy.Controls.Add(this.panel_TargetDeviceListView_Proxy);
            resources.ApplyResources(this.panel1_Proxy, "panel1_Proxy");
            this.panel1_Proxy.Name = "panel1_Proxy";
            // 
            // panel_TargetDeviceListView_Proxy
            // 
            this.panel_TargetDeviceListView_Proxy.Controls.Add(this.userControlTargetDevices_Proxy1);
            resources.ApplyResources(this.panel_TargetDeviceListView_Proxy, "panel_TargetDeviceListView_Proxy");
            this.panel_TargetDeviceListView_Proxy.Name = "panel_TargetDeviceListView_Proxy";
            // 
            // userControlTargetDevices_Proxy1
            // 
            this.userControlTargetDevices_Proxy1.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.userControlTargetDevices_Proxy1, "userControlTargetDevices_Proxy1");
            this.userControlTargetDevices_Proxy1.Name = "userControlTargetDevices_Proxy1";
            // 
            // tabPage_DeviceLog
            // 
            this.tabPage_DeviceLog.Controls.Add(this.panel_DeviceLog);
            resources.ApplyResources(this.tabPage_DeviceLog, "tabPage_DeviceLog");
            this.tabPage_DeviceLog.Name = "tabPage_DeviceLog";
            this.tabPage_DeviceLog.UseVisualStyleBackColor = true;
            // 
            // panel_DeviceLog
            // 
            this.panel_DeviceLog.BackColor = System.Drawing.Color.Transparent;
            this.panel_DeviceLog.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_DeviceLog.Controls.Add(this.userControlDeviceLog1);
            resources.ApplyResources(this.panel_DeviceLog, "panel_DeviceLog");
            this.panel_DeviceLog.Name = "panel_DeviceLog";
            // 
            // userControlDeviceLog1
            // 
            resources.ApplyResources(this.userControlDeviceLog1, "userControlDeviceLog1");
            this.userControlDeviceLog1.Name = "userControlDeviceLog1";
            // 
            // tabPage_ProxySetting
            // 
            this.tabPage_ProxySetting.Controls.Add(this.panel_ProxySetting);
            resources.ApplyResources(this.tabPage_ProxySetting, "tabPage_ProxySetting");
            this.tabPage_ProxySetting.Name = "tabPage_ProxySetting";
            this.tabPage_ProxySetting.UseVisualStyleBackColor = true;
            // 
            // panel_ProxySetting
            // 
            this.panel_ProxySetting.BackColor = System.Drawing.Color.Transparent;
            this.panel_ProxySetting.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_ProxySetting.Controls.Add(this.userControlProxySetting1);
            resources.ApplyResources(this.panel_ProxySetting, "panel_ProxySetting");
            this.panel_ProxySetting.Name = "panel_ProxySetting";
            // 
            // userControlProxySetting1
            // 
            this.userControlProxySetting1.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.userControlProxySetting1, "userControlProxySetting1");
            this.userControlProxySetting1.Name = "userControlProxySetting1";
            // 
            // tabPage_Notification
            // 
            this.tabPage_Notification.Controls.Add(this.panel_Notification);
            resources.ApplyResources(this.tabPage_Notification, "tabPage_Notification");
            this.tabPage_Notification.Name = "tabPage_Notification";
            this.tabPage_Notification.UseVisualStyleBackColor = true;
            // 
            // panel_Notification
            // 
            this.panel_Notification.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_Notification.Controls.Add(this.userControlNotification1);
            resources.ApplyResources(this.panel_Notification, "panel_Notification");
            this.panel_Notification.Name = "panel_Notification";
            // 
            // userControlNotification1
            // 
            resources.ApplyResources(this.userControlNotification1, "userControlNotification1");
            this.userControlNotification1.BackColor = System.Drawing.Color.White;
            this.userControlNotification1.Name = "userControlNotification1";
            // 
            // tabPage_SMTPServerSetting
            // 
            this.tabPage_SMTPServerSetting.Controls.Add(this.panel_SMTPServerSetting);
            resources.ApplyResources(this.tabPage_SMTPServerSetting, "tabPage_SMTPServerSetting");
            this.tabPage_SMTPServerSetting.Name = "tabPage_SMTPServerSetting";
            this.tabPage_SMTPServerSetting.UseVisualStyleBackColor = true;
            // 
            // panel_SMTPServerSetting
            // 
            this.panel_SMTPServerSetting.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_SMTPServerSetting.Controls.Add(this.userControlSMTPServerSetting1);
            resources.ApplyResources(this.panel_SMTPServerSetting, "panel_SMTPServerSetting");
            this.panel_SMTPServerSetting.Name = "panel_SMTPServerSetting";
            // 
            // userControlSMTPServerSetting1
            // 
            resources.ApplyResources(this.userControlSMTPServerSetting1, "userControlSMTPServerSetting1");
            this.userControlSMTPServerSetting1.BackColor = System.Drawing.Color.White;
            this.userControlSMTPServerSetting1.Name = "userControlSMTPServerSetting1";
            // 
            // tabPage_SnmpSetting
            // 
            this.tabPage_SnmpSetting.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tabPage_SnmpSetting.Controls.Add(this.panel_SnmpSetting);
            resources.ApplyResources(this.tabPage_SnmpSetting, "tabPage_SnmpSetting");
            this.tabPage_SnmpSetting.Name = "tabPage_SnmpSetting";
            this.tabPage_SnmpSetting.UseVisualStyleBackColor = true;
            // 
            // panel_SnmpSetting
            // 
            this.panel_SnmpSetting.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_SnmpSetting.Controls.Add(this.userControlSnmpSetting1);
            resources.ApplyResources(this.panel_SnmpSetting, "panel_SnmpSetting");
            this.panel_SnmpSetting.Name = "panel_SnmpSetting";
            // 
            // userControlSnmpSetting1
            // 
            resources.ApplyResources(this.userControlSnmpSetting1, "userControlSnmpSetting1");
            this.userControlSnmpSetting1.BackColor = System.Drawing.Color.White;
            this.userControlSnmpSetting1.Name = "userControlSnmpSetting1";
            // 
            // tabPage_Other
            // 
            this.tabPage_Other.Controls.Add(this.panel_Other);
            resources.ApplyResources(this.tabPage_Other, "tabPage_Other");
            this.tabPage_Other.Name = "tabPage_Other";
            this.tabPage_Other.UseVisualStyleBackColor = true;
            // 
            // panel_Other
            // 
            this.panel_Other.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_Other.Controls.Add(this.userControlOther1);
            resources.ApplyResources(this.panel_Other, "panel_Other");
            this.panel_Other.Name = "panel_Other";
            // 
            // userControlOther1
            // 
            resources.ApplyResources(this.userControlOther1, "userControlOther1");
            this.userControlOther1.BackColor = System.Drawing.Color.White;
            this.userControlOther1.Name = "userControlOther1";
            // 
            // panel_Bottom
            // 
            this.panel_Bottom.BackColor = System.Drawing.SystemColors.MenuBar;
            this.panel_Bottom.Controls.Add(this.label1);
            this.panel_Bottom.Controls.Add(this.button_Test_Proxy);
            this.panel_Bottom.Controls.Add(this.button_Apply);
            this.panel_Bottom.Controls.Add(this.button_Cancel);
            this.panel_Bottom.Controls.Add(this.button_Close);
            this.panel_Bottom.Controls.Add(this.button_Test);
            resources.ApplyResources(this.panel_Bottom, "panel_Bottom");
            this.panel_Bottom.Name = "panel_Bottom";
            // 
            // button_Test_Proxy
            // 
            this.button_Test_Proxy.BackColor = System.Drawing.SystemColors.ButtonFace;
            resources.ApplyResources(this.button_Test_Proxy, "button_Test_Proxy");
            this.button_Test_Proxy.Name = "button_Test_Proxy";
            this.button_Test_Proxy.UseVisualStyleBackColor = true;
            this.button_Test_Proxy.Click += new System.EventHandler(this.button_Test_Proxy_Click);
            // 
            // button_Apply
            // 
            resources.ApplyResources(this.button_Apply, "button_Apply");
            this.button_Apply.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.button_Apply.Name = "button_Apply";
            this.button_Apply.UseVisualStyleBackColor = true;
            this.button_Apply.Click += new System.EventHandler(this.button_Apply_Click);
            // 
            // button_Cancel
            // 
            resources.ApplyResources(this.button_Cancel, "button_Cancel");
            this.button_Cancel.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            this.button_Cancel.MouseEnter += new System.EventHandler(this.button_Cancel_MouseEnter);
            this.button_Cancel.MouseLeave += new System.EventHandler(this.button_Cancel_MouseLeave);
            // 
            // button_Close
            // 
            resources.ApplyResources(this.button_Close, "button_Close");
            this.button_Close.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.button_Close.Name = "button_Close";
            this.button_Close.UseVisualStyleBackColor = true;
            this.button_Close.Click += new System.EventHandler(this.button_Close_Click);
            // 
            // button_Test
            // 
            this.button_Test.BackColor = System.Drawing.SystemColors.ButtonFace;
            resources.ApplyResources(this.button_Test, "button_Test");
            this.button_Test.Name = "button_Test";
            this.button_Test.UseVisualStyleBackColor = true;
            this.button_Test.Click += new System.EventHandler(this.button_Test_Click);
            // 
            // panel_Menu
            // 
            resources.ApplyResources(this.panel_Menu, "panel_Menu");
            this.panel_Menu.BackColor = System.Drawing.SystemColors.MenuBar;
            this.panel_Menu.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_Menu.Controls.Add(this.toolStrip1);
            this.panel_Menu.Name = "panel_Menu";
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.BackColor = System.Drawing.Color.White;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton_Summary,
            this.toolStripButton_Summary_Proxy,
            this.toolStripButton_TargetDevices,
            this.toolStripButton_TargetDevices_Proxy,
            this.toolStripButton_DeviceLog,
            this.toolStripButton_ProxySetting,
            this.toolStripButton_Notification,
            this.toolStripButton_SMTPServerSetting,
            this.toolStripButton_SnmpSetting,
            this.toolStripButton_Other});
            this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.TabStop = true;
            // 
            // toolStripButton_Summary
            // 
            resources.ApplyResources(this.toolStripButton_Summary, "toolStripButton_Summary");
            this.toolStripButton_Summary.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_Summary.Margin = new System.Windows.Forms.Padding(0, 6, 6, 0);
            this.toolStripButton_Summary.Name = "toolStripButton_Summary";
            this.toolStripButton_Summary.Click += new System.EventHandler(this.toolStripButton_Summary_Click);
            // 
            // toolStripButton_Summary_Proxy
            // 
            resources.ApplyResources(this.toolStripButton_Summary_Proxy, "toolStripButton_Summary_Proxy");
            this.toolStripButton_Summary_Proxy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_Summary_Proxy.Margin = new System.Windows.Forms.Padding(0, 6, 6, 0);
            this.toolStripButton_Summary_Proxy.Name = "toolStripButton_Summary_Proxy";
            this.toolStripButton_Summary_Proxy.Click += new System.EventHandler(this.toolStripButton_Summary_Proxy_Click);
            // 
            // toolStripButton_TargetDevices
            // 
            resources.ApplyResources(this.toolStripButton_TargetDevices, "toolStripButton_TargetDevices");
            this.toolStripButton_TargetDevices.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_TargetDevices.Name = "toolStripButton_TargetDevices";
            this.toolStripButton_TargetDevices.Click += new System.EventHandler(this.toolStripButton_TargetDevices_Click);
            // 
            // toolStripButton_TargetDevices_Proxy
            // 
            resources.ApplyResources(this.toolStripButton_TargetDevices_Proxy, "toolStripButton_TargetDevices_Proxy");
            this.toolStripButton_TargetDevices_Proxy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_TargetDevices_Proxy.Name = "toolStripButton_TargetDevices_Proxy";
            this.toolStripButton_TargetDevices_Proxy.Click += new System.EventHandler(this.toolStripButton_TargetDevices_Proxy_Click);
            // 
            // toolStripButton_DeviceLog
            // 
            resources.ApplyResources(this.toolStripButton_DeviceLog, "toolStripButton_DeviceLog");
            this.toolStripButton_DeviceLog.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_DeviceLog.Name = "toolStripButton_DeviceLog";
            this.toolStripButton_DeviceLog.Click += new System.EventHandler(this.toolStripButton_DeviceLog_Click);
            // 
            // toolStripButton_ProxySetting
            // 
            resources.ApplyResources(this.toolStripButton_ProxySetting, "toolStripButton_ProxySetting");
            this.toolStripButton_ProxySetting.Name = "toolStripButton_ProxySetting";
            this.toolStripButton_ProxySetting.Click += new System.EventHandler(this.toolStripButton_ProxySetting_Click);
            // 
            // toolStripButton_Notification
            // 
            resources.ApplyResources(this.toolStripButton_Notification, "toolStripButton_Notification");
            this.toolStripButton_Notification.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_Notification.Name = "toolStripButton_Notification";
            this.toolStripButton_Notification.Click += new System.EventHandler(this.toolStripButton_DeviceStatus_Click);
            // 
            // toolStripButton_SMTPServerSetting
            // 
            resources.ApplyResources(this.toolStripButton_SMTPServerSetting, "toolStripButton_SMTPServerSetting");
            this.toolStripButton_SMTPServerSetting.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_SMTPServerSetting.Name = "toolStripButton_SMTPServerSetting";
            this.toolStripButton_SMTPServerSetting.Click += new System.EventHandler(this.toolStripButton_SMTPServerSetting_Click);
            // 
            // toolStripButton_SnmpSetting
            // 
            resources.ApplyResources(this.toolStripButton_SnmpSetting, "toolStripButton_SnmpSetting");
            this.toolStripButton_SnmpSetting.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_SnmpSetting.Name = "toolStripButton_SnmpSetting";
            this.toolStripButton_SnmpSetting.Click += new System.EventHandler(this.toolStripButton_SnmpSetting_Click);
            // 
            // toolStripButton_Other
            // 
            resources.ApplyResources(this.toolStripButton_Other, "toolStripButton_Other");
            this.toolStripButton_Other.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_Other.Name = "toolStripButton_Other";
            this.toolStripButton_Other.Click += new System.EventHandler(this.toolStripButton_Other_Click);
            // 
            // panel_SubForm
            // 
            resources.ApplyResources(this.panel_SubForm, "panel_SubForm");
            this.panel_SubForm.BackColor = System.Drawing.SystemColors.MenuBar;
            this.panel_SubForm.Controls.Add(this.tabControl1);
            this.panel_SubForm.Name = "panel_SubForm";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // Form_Configuration
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel_SubForm);
            this.Controls.Add(this.panel_Menu);
            this.Controls.Add(this.panel_Bottom);
            this.Name = "Form_Configuration";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_Configuration_FormClosing);
            this.Load += new System.EventHandler(this.Form_Main_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage_Summary.ResumeLayout(false);
            this.panel_Summary.ResumeLayout(false);
            this.panel_Summary.PerformLayout();
            this.tabPage_Summary_Proxy.ResumeLayout(false);
            this.panel_Summary_Proxy.ResumeLayout(false);
            this.panel_Summary_Proxy.PerformLayout();
            this.tabPage_TargetDevices.ResumeLayout(false);
            this.panel_TargetDevices.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel_TargetDeviceListView.ResumeLayout(false);
            this.tabPage_TargetDevices_Proxy.ResumeLayout(false);
            this.panel_TargetDevices_Proxy.ResumeLayout(false);
            this.panel1_Proxy.ResumeLayout(false);
            this.panel_TargetDeviceListView_Proxy.ResumeLayout(false);
            this.tabPage_DeviceLog.ResumeLayout(false);
            this.panel_DeviceLog.ResumeLayout(false);
            this.tabPage_ProxySetting.ResumeLayout(false);
            this.panel_ProxySetting.ResumeLayout(false);
            this.tabPage_Notification.ResumeLayout(false);
            this.panel_Notification.ResumeLayout(false);
            this.tabPage_SMTPServerSetting.ResumeLayout(false);
            this.panel_SMTPServerSetting.ResumeLayout(false);
            this.tabPage_SnmpSetting.ResumeLayout(false);
            this.panel_SnmpSetting.ResumeLayout(false);
            this.tabPage_Other.ResumeLayout(false);
            this.panel_Other.ResumeLayout(false);
            this.panel_Bottom.ResumeLayout(false);
            this.panel_Bottom.PerformLayout();
            this.panel_Menu.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel_SubForm.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage_Summary;
        private System.Windows.Forms.TabPage tabPage_Summary_Proxy;
        private System.Windows.Forms.TabPage tabPage_TargetDevices;
        private System.Windows.Forms.Panel panel_Summary;
        private System.Windows.Forms.Panel panel_Summary_Proxy;
        private System.Windows.Forms.Panel panel_TargetDevices;
        private System.Windows.Forms.Panel panel_Bottom;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_Close;
        private System.Windows.Forms.Button button_Test;
        private System.Windows.Forms.Panel panel_Menu;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton_Summary;
        private System.Windows.Forms.ToolStripButton toolStripButton_Summary_Proxy;
        private System.Windows.Forms.ToolStripButton toolStripButton_TargetDevices;
        private System.Windows.Forms.ToolStripButton toolStripButton_TargetDevices_Proxy;
        private System.Windows.Forms.ToolStripButton toolStripButton_DeviceLog;
        private System.Windows.Forms.ToolStripButton toolStripButton_ProxySetting;
        private System.Windows.Forms.ToolStripButton toolStripButton_Notification;
        private System.Windows.Forms.ToolStripButton toolStripButton_SMTPServerSetting;
        private System.Windows.Forms.Panel panel_SubForm;
        private System.Windows.Forms.TabPage tabPage_DeviceLog;
        private System.Windows.Forms.Panel panel_DeviceLog;
        private System.Windows.Forms.TabPage tabPage_ProxySetting;
        private System.Windows.Forms.Panel panel_ProxySetting;
        private System.Windows.Forms.ToolStripButton toolStripButton_Other;
        private System.Windows.Forms.TabPage tabPage_Notification;
        private System.Windows.Forms.TabPage tabPage_SMTPServerSetting;
        private System.Windows.Forms.TabPage tabPage_Other;
        private System.Windows.Forms.TabPage tabPage_TargetDevices_Proxy;
        private System.Windows.Forms.Panel panel_Notification;
        private System.Windows.Forms.Panel panel_Other;
        private System.Windows.Forms.Panel panel_SMTPServerSetting;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel_TargetDeviceListView;
        private System.Windows.Forms.Panel panel1_Proxy;
        private System.Windows.Forms.Panel panel_TargetDevices_Proxy;
        private System.Windows.Forms.Panel panel_TargetDeviceListView_Proxy;
        private BelriRo.Gui.ConfigurationPanels.UserControlOther userControlOther1;
        private BelriRo.Gui.ConfigurationPanels.UserControlSummary userControlSummary1;
        private BelriRo.Gui.ConfigurationPanels.UserControlSummaryProxy userControlSummary_Proxy;
        private BelriRo.Gui.ConfigurationPanels.UserControlDeviceLog userControlDeviceLog1;
        private BelriRo.Gui.ConfigurationPanels.UserControlSMTPServerSetting userControlSMTPServerSetting1;
        private BelriRo.Gui.ConfigurationPanels.UserControlTargetDevices userControlTargetDevices1;
        private BelriRo.Gui.ConfigurationPanels.UserControlTargetDevicesProxy userControlTargetDevices_Proxy1;
        private BelriRo.Gui.ConfigurationPanels.UserControlNotification userControlNotification1;
        private BelriRo.Gui.ConfigurationPanels.UserControlProxySetting userControlProxySetting1;
        private System.Windows.Forms.Button button_Apply;
        private System.Windows.Forms.Button button_Test_Proxy;
        private System.Windows.Forms.ToolStripButton toolStripButton_SnmpSetting;
        private System.Windows.Forms.TabPage tabPage_SnmpSetting;
        private System.Windows.Forms.Panel panel_SnmpSetting;
        private BelriRo.Gui.ConfigurationPanels.UserControlSnmpSetting userControlSnmpSetting1;
        private System.Windows.Forms.Label label1;
    }
}
