namespace BelriRo.Gui.ConfigurationPanels
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Text;
	using System.Security.Cryptography;

	partial class UserControlTargetDevices : UserControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlTargetDevices));
			this.toolStrip3 = new System.Windows.Forms.ToolStrip();
			this.toolStripButton_DiscoveryDevice = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton_SearchSetting = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton_Refresh = new System.Windows.Forms.ToolStripButton();
			this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
			this.serialNumberToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.iPAddressToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mACAddressToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.modelNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.panel_TargetDeviceListView = new System.Windows.Forms.Panel();
			this.textBox_LocationContact = new System.Windows.Forms.TextBox();
			this.listView_Device = new BelriRo.Gui.ConfigurationPanels.ListViewDevice();
			this.Monitoring = new System.Windows.Forms.ColumnHeader();
			this.Status = new System.Windows.Forms.ColumnHeader();
			this.IPAddress = new System.Windows.Forms.ColumnHeader();
			this.ModelName = new System.Windows.Forms.ColumnHeader();
			this.NodeName = new System.Windows.Forms.ColumnHeader();
			this.SeriaNumber = new System.Windows.Forms.ColumnHeader();
			this.MacAddress = new System.Windows.Forms.ColumnHeader();
			this.HLocation = new System.Windows.Forms.ColumnHeader();
			this.HContact = new System.Windows.Forms.ColumnHeader();
			this.UpdatedDate = new System.Windows.Forms.ColumnHeader();
			this.DiscoveredDate = new System.Windows.Forms.ColumnHeader();
			this.imageList_SelectStatus = new System.Windows.Forms.ImageList(this.components);
			this.panel_TargetDevice_Filter = new System.Windows.Forms.Panel();
			this.groupBox_SeparationLine2 = new System.Windows.Forms.GroupBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.MonitoringOff_Button = new System.Windows.Forms.Button();
			this.MonitoringOn_Button = new System.Windows.Forms.Button();
			this.button_Search = new System.Windows.Forms.Button();
			this.textBox_Search = new System.Windows.Forms.TextBox();
			this.comboBox_Filtering = new System.Windows.Forms.ComboBox();
			this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
			this.imageList_SearchStatus = new System.Windows.Forms.ImageList(this.components);
			this.groupBox_SeparationLine = new System.Windows.Forms.GroupBox();
			this.timer_SelectedIndexChanged = new System.Windows.Forms.Timer(this.components);
			this.toolStrip3.SuspendLayout();
			this.panel_TargetDeviceListView.SuspendLayout();
			this.panel_TargetDevice_Filter.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip3
			// 
			resources.ApplyResources(this.toolStrip3, "toolStrip3");
			this.toolStrip3.BackColor = System.Drawing.Color.White;
			this.toolStrip3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton_DiscoveryDevice,
            this.toolStripButton_SearchSetting,
            this.toolStripButton_Refresh,
            this.toolStripDropDownButton1});
			this.toolStrip3.Name = "toolStrip3";
			this.toolStrip3.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.toolStrip3.TabStop = true;
			// 
			// toolStripButton_DiscoveryDevice
			// 
			resources.ApplyResources(this.toolStripButton_DiscoveryDevice, "toolStripButton_DiscoveryDevice");
			this.toolStripButton_DiscoveryDevice.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
			this.toolStripButton_DiscoveryDevice.Name = "toolStripButton_DiscoveryDevice";
			this.toolStripButton_DiscoveryDevice.Click += new System.EventHandler(this.toolStripButton_DiscoveryDevice_Click);
			// 
			// toolStripButton_SearchSetting
			// 
			resources.ApplyResources(this.toolStripButton_SearchSetting, "toolStripButton_SearchSetting");
			this.toolStripButton_SearchSetting.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
			this.toolStripButton_SearchSetting.Name = "toolStripButton_SearchSetting";
			this.toolStripButton_SearchSetting.Click += new System.EventHandler(this.toolStripButton_Search_Click);
			// 
			// toolStripButton_Refresh
			// 
			resources.ApplyResources(this.toolStripButton_Refresh, "toolStripButton_Refresh");
			this.toolStripButton_Refresh.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
			this.toolStripButton_Refresh.Name = "toolStripButton_Refresh";
			this.toolStripButton_Refresh.Click += new System.EventHandler(this.toolStripButton_Refresh_Click);
			// 
			// toolStripDropDownButton1
			// 
			resources.ApplyResources(this.toolStripDropDownButton1, "toolStripDropDownButton1");
			this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.serialNumberToolStripMenuItem,
            this.iPAddressToolStripMenuItem,
            this.mACAddressToolStripMenuItem,
            this.modelNameToolStripMenuItem});
			this.toolStripDropDownButton1.Margin = new System.Windows.Forms.Padding(5, 1, 5, 2);
			this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
			// 
			// serialNumberToolStripMenuItem
			// 
			this.serialNumberToolStripMenuItem.Name = "serialNumberToolStripMenuItem";
			resources.ApplyResources(this.serialNumberToolStripMenuItem, "serialNumberToolStripMenuItem");
			this.serialNumberToolStripMenuItem.Click += new System.EventHandler(this.serialNumberToolStripMenuItem_Click);
			// 
			// iPAddressToolStripMenuItem
			// 
			this.iPAddressToolStripMenuItem.Name = "iPAddressToolStripMenuItem";
			resources.ApplyResources(this.iPAddressToolStripMenuItem, "iPAddressToolStripMenuItem");
			this.iPAddressToolStripMenuItem.Click += new System.EventHandler(this.iPAddressToolStripMenuItem_Click);
			// 
			// mACAddressToolStripMenuItem
			// 
			this.mACAddressToolStripMenuItem.Name = "mACAddressToolStripMenuItem";
			resources.ApplyResources(this.mACAddressToolStripMenuItem, "mACAddressToolStripMenuItem");
			this.mACAddressToolStripMenuItem.Click += new System.EventHandler(this.mACAddressToolStripMenuItem_Click);
			// 
			// modelNameToolStripMenuItem
			// 
			this.modelNameToolStripMenuItem.Name = "modelNameToolStripMenuItem";
			resources.ApplyResources(this.modelNameToolStripMenuItem, "modelNameToolStripMenuItem");
			this.modelNameToolStripMenuItem.Click += new System.EventHandler(this.modelNameToolStripMenuItem_Click);
			// 
			// panel_TargetDeviceListView
			// 
			resources.ApplyResources(this.panel_TargetDeviceListView, "panel_TargetDeviceListView");
			this.panel_TargetDeviceListView.BackColor = System.Drawing.Color.White;
			this.panel_TargetDeviceListView.Controls.Add(this.textBox_LocationContact);
			this.panel_TargetDeviceListView.Controls.Add(this.listView_Device);
			this.panel_TargetDeviceListView.Name = "panel_TargetDeviceListView";
			// 
			// textBox_LocationContact
			// 
			this.textBox_LocationContact.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.textBox_LocationContact, "textBox_LocationContact");
			this.textBox_LocationContact.Name = "textBox_LocationContact";
			this.textBox_LocationContact.TabStop = false;
			this.textBox_LocationContact.TextChanged += new System.EventHandler(this.textBox_LocationContact_TextChanged);
			this.textBox_LocationContact.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_LocationContact_KeyDown);
			this.textBox_LocationContact.Leave += new System.EventHandler(this.textBox_LocationContact_Leave);
			this.textBox_LocationContact.MouseDown += new System.Windows.Forms.MouseEventHandler(this.textBox_LocationContact_MouseDown);
			// 
			// listView_Device
			// 
			this.listView_Device.AutoArrange = false;
			this.listView_Device.BackColor = System.Drawing.SystemColors.Window;
			this.listView_Device.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listView_Device.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Monitoring,
            this.Status,
            this.IPAddress,
            this.ModelName,
            this.NodeName,
            this.SeriaNumber,
            this.MacAddress,
            this.HLocation,
            this.HContact,
            this.UpdatedDate,
            this.DiscoveredDate});
			resources.ApplyResources(this.listView_Device, "listView_Device");
			this.listView_Device.FullRowSelect = true;
			this.listView_Device.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView_Device.Items"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView_Device.Items1")))});
			this.listView_Device.Name = "listView_Device";
			this.listView_Device.SmallImageList = this.imageList_SelectStatus;
			this.listView_Device.UseCompatibleStateImageBehavior = false;
			this.listView_Device.View = System.Windows.Forms.View.Details;
			this.listView_Device.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView_Device_ColumnClick);
			this.listView_Device.SelectedIndexChanged += new System.EventHandler(this.listView_Device_SelectedIndexChanged);
			this.listView_Device.Enter += new System.EventHandler(this.listView_Device_Enter);
			this.listView_Device.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView_Device_KeyDown);
			this.listView_Device.MouseDoubleClick += new MouseEventHandler(this.listView_Device_MouseDoubleClick);
			// 
			// Monitoring
			// 
			resources.ApplyResources(this.Monitoring, "Monitoring");
			// 
			// Status
			// 
			resources.ApplyResources(this.Status, "Status");
			// 
			// IPAddress
			// 
			resources.ApplyResources(this.IPAddress, "IPAddress");
			// 
			// ModelName
			// 
			resources.ApplyResources(this.ModelName, "ModelName");
			// 
			// NodeName
			// 
			resources.ApplyResources(this.NodeName, "NodeName");
			// 
			// SeriaNumber
			// 
			resources.ApplyResources(this.SeriaNumber, "SeriaNumber");
			// 
			// MacAddress
			// 
			resources.ApplyResources(this.MacAddress, "MacAddress");
			// 
			// HLocation
			// 
			resources.ApplyResources(this.HLocation, "HLocation");
			// 
			// HContact
			// 
			resources.ApplyResources(this.HContact, "HContact");
			// 
			// UpdatedDate
			// 
			resources.ApplyResources(this.UpdatedDate, "UpdatedDate");
			// 
			// DiscoveredDate
			// 
			resources.ApplyResources(this.DiscoveredDate, "DiscoveredDate");
			// 
			// imageList_SelectStatus
			// 
			this.imageList_SelectStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_SelectStatus.ImageStream")));
			this.imageList_SelectStatus.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList_SelectStatus.Images.SetKeyName(0, "off_15.png");
			this.imageList_SelectStatus.Images.SetKeyName(1, "on_15.png");
			// 
			// panel_TargetDevice_Filter
			// 
			resources.ApplyResources(this.panel_TargetDevice_Filter, "panel_TargetDevice_Filter");
			this.panel_TargetDevice_Filter.BackColor = System.Drawing.Color.White;
			this.panel_TargetDevice_Filter.Controls.Add(this.groupBox_SeparationLine2);
			this.panel_TargetDevice_Filter.Controls.Add(this.label8);
			this.panel_TargetDevice_Filter.Controls.Add(this.label1);
			this.panel_TargetDevice_Filter.Controls.Add(this.MonitoringOff_Button);
			this.panel_TargetDevice_Filter.Controls.Add(this.MonitoringOn_Button);
			this.panel_TargetDevice_Filter.Controls.Add(this.button_Search);
			this.panel_TargetDevice_Filter.Controls.Add(this.textBox_Search);
			this.panel_TargetDevice_Filter.Controls.Add(this.comboBox_Filtering);
			this.panel_TargetDevice_Filter.Name = "panel_TargetDevice_Filter";
			// 
			// groupBox_SeparationLine2
			// 
			resources.ApplyResources(this.groupBox_SeparationLine2, "groupBox_SeparationLine2");
			this.groupBox_SeparationLine2.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this.groupBox_SeparationLine2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.groupBox_SeparationLine2.Name = "groupBox_SeparationLine2";
			this.groupBox_SeparationLine2.TabStop = false;
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// MonitoringOff_Button
			// 
			resources.ApplyResources(this.MonitoringOff_Button, "MonitoringOff_Button");
			this.MonitoringOff_Button.Name = "MonitoringOff_Button";
			this.MonitoringOff_Button.UseVisualStyleBackColor = true;
			this.MonitoringOff_Button.Click += new System.EventHandler(this.MonitoringOff_Button_Click);
			// 
			// MonitoringOn_Button
			// 
			this.MonitoringOn_Button.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.MonitoringOn_Button, "MonitoringOn_Button");
			this.MonitoringOn_Button.Name = "MonitoringOn_Button";
			this.MonitoringOn_Button.UseVisualStyleBackColor = false;
			this.MonitoringOn_Button.Click += new System.EventHandler(this.MonitoringOn_Button_Click);
			// 
			// button_Search
			// 
			resources.ApplyResources(this.button_Search, "button_Search");
			this.button_Search.Name = "button_Search";
			this.button_Search.UseVisualStyleBackColor = true;
			this.button_Search.Click += new System.EventHandler(this.button_Search_Click);
			// 
			// textBox_Search
			// 
			resources.ApplyResources(this.textBox_Search, "textBox_Search");
			this.textBox_Search.Name = "textBox_Search";
			this.textBox_Search.TextChanged += new System.EventHandler(this.textBox_Search_TextChanged);
			this.textBox_Search.Enter += new EventHandler(this.textBox_Search_Enter);
			this.textBox_Search.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_Search_KeyDown);
			// 
			// comboBox_Filtering
			// 
			this.comboBox_Filtering.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBox_Filtering, "comboBox_Filtering");
			this.comboBox_Filtering.FormattingEnabled = true;
			this.comboBox_Filtering.Items.AddRange(new object[] {
            resources.GetString("comboBox_Filtering.Items"),
            resources.GetString("comboBox_Filtering.Items1"),
            resources.GetString("comboBox_Filtering.Items2")});
			this.comboBox_Filtering.Name = "comboBox_Filtering";
			this.comboBox_Filtering.SelectedIndexChanged += new System.EventHandler(this.comboBox_Filtering_SelectedIndexChanged);
			// 
			// backgroundWorker1
			// 
			this.backgroundWorker1.WorkerReportsProgress = true;
			this.backgroundWorker1.WorkerSupportsCancellation = true;
			this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
			this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
			this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
			// 
			// imageList_SearchStatus
			// 
			this.imageList_SearchStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_SearchStatus.ImageStream")));
			this.imageList_SearchStatus.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList_SearchStatus.Images.SetKeyName(0, "search.png");
			this.imageList_SearchStatus.Images.SetKeyName(1, "X_17.png");
			// 
			// groupBox_SeparationLine
			// 
			resources.ApplyResources(this.groupBox_SeparationLine, "groupBox_SeparationLine");
			this.groupBox_SeparationLine.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this.groupBox_SeparationLine.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.groupBox_SeparationLine.Name = "groupBox_SeparationLine";
			this.groupBox_SeparationLine.TabStop = false;
			// 
			// timer_SelectedIndexChanged
			// 
			this.timer_SelectedIndexChanged.Tick += new System.EventHandler(this.timer_SelectedIndexChanged_Tick);
			// 
			// UserControlTargetDevices
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.groupBox_SeparationLine);
			this.Controls.Add(this.panel_TargetDeviceListView);
			this.Controls.Add(this.panel_TargetDevice_Filter);
			this.Controls.Add(this.toolStrip3);
			this.Name = "UserControlTargetDevices";
			this.SizeChanged += new System.EventHandler(this.UserControlTargetDevices_SizeChanged);
			this.toolStrip3.ResumeLayout(false);
			this.toolStrip3.PerformLayout();
			this.panel_TargetDeviceListView.ResumeLayout(false);
			this.panel_TargetDeviceListView.PerformLayout();
			this.panel_TargetDevice_Filter.ResumeLayout(false);
			this.panel_TargetDevice_Filter.PerformLayout();
			this.ResumeLayout(false);
		}
		private ToolStrip toolStrip3;
		private ToolStripButton toolStripButton_SearchSetting;
		private Panel panel_TargetDeviceListView;
		private Panel panel_TargetDevice_Filter;
		private Label label8;
		private Label label1;
		private Button MonitoringOff_Button;
		private Button MonitoringOn_Button;
		private Button button_Search;
		private TextBox textBox_Search;
		private System.ComponentModel.BackgroundWorker backgroundWorker1;
		private ImageList imageList_SearchStatus;
		private ToolStripButton toolStripButton_DiscoveryDevice;
		private System.Windows.Forms.Timer timer_SelectedIndexChanged;
		private ToolStripButton toolStripButton_Refresh;
		private GroupBox groupBox_SeparationLine;
		private ToolStripDropDownButton toolStripDropDownButton1;
		private ToolStripMenuItem serialNumberToolStripMenuItem;
		private ToolStripMenuItem iPAddressToolStripMenuItem;
		private ToolStripMenuItem mACAddressToolStripMenuItem;
		private ToolStripMenuItem modelNameToolStripMenuItem;
		private GroupBox groupBox_SeparationLine2;
		#endregion
		private ImageList imageList_SelectStatus;
		private ColumnHeader Monitoring;
		private ColumnHeader Status;
		private ColumnHeader IPAddress;
		private ColumnHeader ModelName;
		private ColumnHeader NodeName;
		private ColumnHeader SeriaNumber;
		private ColumnHeader MacAddress;
		private ColumnHeader HLocation;
		private ColumnHeader HContact;
		private ColumnHeader UpdatedDate;
		private ColumnHeader DiscoveredDate;
		private ListViewDevice listView_Device;
		private TextBox textBox_LocationContact;
		private ComboBox comboBox_Filtering;

		private readonly Color _backColorOffline = Color.FromArgb(205, 201, 201);
		private readonly Color _foreColorOffline = Color.FromArgb(139, 137, 137);
		private readonly Color _backColorNotDiscovered = Color.FromArgb(205, 201, 201);
		private readonly Color _foreColorNotDiscovered = Color.FromArgb(139, 137, 137);
		private readonly Color _backColorNoColor = Color.FromArgb(255, 255, 255);
		private readonly Color _backColorErrorStatus = Color.FromArgb(255, 132, 120);
		private readonly Color _backColorWarningStatus = Color.FromArgb(255, 215, 107);
		private readonly Color _backColorReadyStatus = Color.FromArgb(158, 240, 150);
	}
}
