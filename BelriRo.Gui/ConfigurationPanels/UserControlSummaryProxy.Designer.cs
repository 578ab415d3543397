namespace BelriRo.Gui.ConfigurationPanels
{
    partial class UserControlSummaryProxy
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlSummaryProxy));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton_Import = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Export = new System.Windows.Forms.ToolStripButton();
            this.groupBox_SeparationLine = new System.Windows.Forms.GroupBox();
            this.panel_SummaryContents = new System.Windows.Forms.Panel();
            this.label_Null = new System.Windows.Forms.Label();
            this.label_SnmpContextName_Proxy = new System.Windows.Forms.Label();
            this.label_SnmpAuthMethod_Proxy = new System.Windows.Forms.Label();
            this.label_Title_SnmpContextName_Proxy = new System.Windows.Forms.Label();
            this.label_Title_SnmpAuthMethod_Proxy = new System.Windows.Forms.Label();
            this.linkLabel_SnmpSetting_Proxy = new System.Windows.Forms.LinkLabel();
            this.label_SnmpUserName_Proxy = new System.Windows.Forms.Label();
            this.label_EnableV3_Proxy = new System.Windows.Forms.Label();
            this.label_EnableV1_Proxy = new System.Windows.Forms.Label();
            this.label_Title_CommunityName_Proxy = new System.Windows.Forms.Label();
            this.label_CommNameSet_Proxy = new System.Windows.Forms.Label();
            this.label_CommNameGet_Proxy = new System.Windows.Forms.Label();
            this.label_Title_SnmpUserName_Proxy = new System.Windows.Forms.Label();
            this.label_Title_EnableV3_Proxy = new System.Windows.Forms.Label();
            this.label_Title_CommNameSet_Proxy = new System.Windows.Forms.Label();
            this.label_Title_CommNameGet_Proxy = new System.Windows.Forms.Label();
            this.label_Title_EnableV1_Proxy = new System.Windows.Forms.Label();
            this.label_BG_SNMP_Proxy = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.linkLabel_Other = new System.Windows.Forms.LinkLabel();
            this.linkLabel_ProxySetting = new System.Windows.Forms.LinkLabel();
            this.label_BG_Other = new System.Windows.Forms.Label();
            this.label_BG_Proxy = new System.Windows.Forms.Label();
            this.linkLabel_TargetDevices = new System.Windows.Forms.LinkLabel();
            this.label4 = new System.Windows.Forms.Label();
            this.label_MonitDevice_Proxy = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lable_BG_Proxy = new System.Windows.Forms.Label();
            this.label_PasswordLock_Proxy = new System.Windows.Forms.Label();
            this.label_NodeName_Proxy = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label_CollectDataCycle_Proxy = new System.Windows.Forms.Label();
            this.label_Password_Proxy = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.toolStrip1.SuspendLayout();
            this.panel_SummaryContents.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.BackColor = System.Drawing.Color.White;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton_Import,
            this.toolStripButton_Export});
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.TabStop = true;
            // 
            // toolStripButton_Import
            // 
            resources.ApplyResources(this.toolStripButton_Import, "toolStripButton_Import");
            this.toolStripButton_Import.Margin = new System.Windows.Forms.Padding(5, 5, 0, 5);
            this.toolStripButton_Import.Name = "toolStripButton_Import";
            // 
            // toolStripButton_Export
            // 
            resources.ApplyResources(this.toolStripButton_Export, "toolStripButton_Export");
            this.toolStripButton_Export.Margin = new System.Windows.Forms.Padding(5, 5, 0, 5);
            this.toolStripButton_Export.Name = "toolStripButton_Export";
            // 
            // groupBox_SeparationLine
            // 
            resources.ApplyResources(this.groupBox_SeparationLine, "groupBox_SeparationLine");
            this.groupBox_SeparationLine.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.groupBox_SeparationLine.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.groupBox_SeparationLine.Name = "groupBox_SeparationLine";
            this.groupBox_SeparationLine.TabStop = false;
            this.groupBox_SeparationLine.UseWaitCursor = true;
            // 
            // panel_SummaryContents
            // 
            resources.ApplyResources(this.panel_SummaryContents, "panel_SummaryContents");
            this.panel_SummaryContents.Controls.Add(this.label_Null);
            this.panel_SummaryContents.Controls.Add(this.label_SnmpContextName_Proxy);
            this.panel_SummaryContents.Controls.Add(this.label_SnmpAuthMethod_Proxy);
            this.panel_SummaryContents.Controls.Add(this.label_Title_SnmpContextName_Proxy);
            this.panel_SummaryContents.Controls.Add(this.label_Title_SnmpAuthMethod_Proxy);
            this.panel_SummaryContents.Controls.Add(this.linkLabel_SnmpSetting_Proxy);
            this.panel_SummaryContents.Controls.Add(this.label_SnmpUserName_Proxy);
            this.panel_SummaryContents.Controls.Add(this.label_EnableV3_Proxy);
            this.panel_SummaryContents.Controls.Add(this.label_EnableV1_Proxy);
            this.panel_SummaryContents.Controls.Add(this.label_Title_CommunityName_Proxy);
            this.panel_SummaryContents.Controls.Add(this.label_CommNameSet_Proxy);
            this.panel_SummaryContents.Controls.Add(this.label_CommNameGet_Proxy);
            this.panel_SummaryContents.Controls.Add(this.label_Title_SnmpUserName_Proxy);
            this.panel_SummaryContents.Controls.Add(this.label_Title_EnableV3_Proxy);
            this.panel_SummaryContents.Controls.Add(this.label_Title_CommNameSet_Proxy);
            this.panel_SummaryContents.Controls.Add(this.label_Title_CommNameGet_Proxy);
            this.panel_SummaryContents.Controls.Add(this.label_Title_EnableV1_Proxy);
            this.panel_SummaryContents.Controls.Add(this.label_BG_SNMP_Proxy);
            this.panel_SummaryContents.Controls.Add(this.label1);
            this.panel_SummaryContents.Controls.Add(this.linkLabel_Other);
            this.panel_SummaryContents.Controls.Add(this.linkLabel_ProxySetting);
            this.panel_SummaryContents.Controls.Add(this.label_BG_Other);
            this.panel_SummaryContents.Controls.Add(this.label_BG_Proxy);
            this.panel_SummaryContents.Controls.Add(this.linkLabel_TargetDevices);
            this.panel_SummaryContents.Controls.Add(this.label4);
            this.panel_SummaryContents.Controls.Add(this.label_MonitDevice_Proxy);
            this.panel_SummaryContents.Controls.Add(this.label7);
            this.panel_SummaryContents.Controls.Add(this.lable_BG_Proxy);
            this.panel_SummaryContents.Controls.Add(this.label_PasswordLock_Proxy);
            this.panel_SummaryContents.Controls.Add(this.label_NodeName_Proxy);
            this.panel_SummaryContents.Controls.Add(this.label5);
            this.panel_SummaryContents.Controls.Add(this.label_CollectDataCycle_Proxy);
            this.panel_SummaryContents.Controls.Add(this.label_Password_Proxy);
            this.panel_SummaryContents.Controls.Add(this.label8);
            this.panel_SummaryContents.Controls.Add(this.label6);
            this.panel_SummaryContents.Name = "panel_SummaryContents";
            // 
            // label_Null
            // 
            resources.ApplyResources(this.label_Null, "label_Null");
            this.label_Null.Name = "label_Null";
            // 
            // label_SnmpContextName_Proxy
            // 
            resources.ApplyResources(this.label_SnmpContextName_Proxy, "label_SnmpContextName_Proxy");
            this.label_SnmpContextName_Proxy.Name = "label_SnmpContextName_Proxy";
            // 
            // label_SnmpAuthMethod_Proxy
            // 
            resources.ApplyResources(this.label_SnmpAuthMethod_Proxy, "label_SnmpAuthMethod_Proxy");
            this.label_SnmpAuthMethod_Proxy.Name = "label_SnmpAuthMethod_Proxy";
            // 
            // label_Title_SnmpContextName_Proxy
            // 
            resources.ApplyResources(this.label_Title_SnmpContextName_Proxy, "label_Title_SnmpContextName_Proxy");
            this.label_Title_SnmpContextName_Proxy.Name = "label_Title_SnmpContextName_Proxy";
            // 
            // label_Title_SnmpAuthMethod_Proxy
            // 
            resources.ApplyResources(this.label_Title_SnmpAuthMethod_Proxy, "label_Title_SnmpAuthMethod_Proxy");
            this.label_Title_SnmpAuthMethod_Proxy.Name = "label_Title_SnmpAuthMethod_Proxy";
            // 
            // linkLabel_SnmpSetting_Proxy
            // 
            resources.ApplyResources(this.linkLabel_SnmpSetting_Proxy, "linkLabel_SnmpSetting_Proxy");
            this.linkLabel_SnmpSetting_Proxy.BackColor = System.Drawing.Color.FromArgb(237, 237, 237);
            this.linkLabel_SnmpSetting_Proxy.Name = "linkLabel_SnmpSetting_Proxy";
            this.linkLabel_SnmpSetting_Proxy.TabStop = true;
            // 
            // label_SnmpUserName_Proxy
            // 
            resources.ApplyResources(this.label_SnmpUserName_Proxy, "label_SnmpUserName_Proxy");
            this.label_SnmpUserName_Proxy.Name = "label_SnmpUserName_Proxy";
            // 
            // label_EnableV3_Proxy
            // 
            resources.ApplyResources(this.label_EnableV3_Proxy, "label_EnableV3_Proxy");
            this.label_EnableV3_Proxy.Name = "label_EnableV3_Proxy";
            // 
            // label_EnableV1_Proxy
            // 
            resources.ApplyResources(this.label_EnableV1_Proxy, "label_EnableV1_Proxy");
            this.label_EnableV1_Proxy.Name = "label_EnableV1_Proxy";
            // 
            // label_Title_CommunityName_Proxy
            // 
            resources.ApplyResources(this.label_Title_CommunityName_Proxy, "label_Title_CommunityName_Proxy");
            this.label_Title_CommunityName_Proxy.Name = "label_Title_CommunityName_Proxy";
            // 
            // label_CommNameSet_Proxy
            // 
            resources.ApplyResources(this.label_CommNameSet_Proxy, "label_CommNameSet_Proxy");
            this.label_CommNameSet_Proxy.Name = "label_CommNameSet_Proxy";
            // 
            // label_CommNameGet_Proxy
            // 
            resources.ApplyResources(this.label_CommNameGet_Proxy, "label_CommNameGet_Proxy");
            this.label_CommNameGet_Proxy.Name = "label_CommNameGet_Proxy";
            // 
            // label_Title_SnmpUserName_Proxy
            // 
            resources.ApplyResources(this.label_Title_SnmpUserName_Proxy, "label_Title_SnmpUserName_Proxy");
            this.label_Title_SnmpUserName_Proxy.Name = "label_Title_SnmpUserName_Proxy";
            // 
            // label_Title_EnableV3_Proxy
            // 
            resources.ApplyResources(this.label_Title_EnableV3_Proxy, "label_Title_EnableV3_Proxy");
            this.label_Title_EnableV3_Proxy.Name = "label_Title_EnableV3_Proxy";
            // 
            // label_Title_CommNameSet_Proxy
            // 
            resources.ApplyResources(this.label_Title_CommNameSet_Proxy, "label_Title_CommNameSet_Proxy");
            this.label_Title_CommNameSet_Proxy.Name = "label_Title_CommNameSet_Proxy";
            // 
            // label_Title_CommNameGet_Proxy
            // 
            resources.ApplyResources(this.label_Title_CommNameGet_Proxy, "label_Title_CommNameGet_Proxy");
            this.label_Title_CommNameGet_Proxy.Name = "label_Title_CommNameGet_Proxy";
            // 
            // label_Title_EnableV1_Proxy
            // 
            resources.ApplyResources(this.label_Title_EnableV1_Proxy, "label_Title_EnableV1_Proxy");
            this.label_Title_EnableV1_Proxy.Name = "label_Title_EnableV1_Proxy";
            // 
            // label_BG_SNMP_Proxy
            // 
            resources.ApplyResources(this.label_BG_SNMP_Proxy, "label_BG_SNMP_Proxy");
            this.label_BG_SNMP_Proxy.BackColor = System.Drawing.Color.FromArgb(237, 237, 237);
            this.label_BG_SNMP_Proxy.Name = "label_BG_SNMP_Proxy";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // linkLabel_Other
            // 
            resources.ApplyResources(this.linkLabel_Other, "linkLabel_Other");
            this.linkLabel_Other.BackColor = System.Drawing.Color.FromArgb(237, 237, 237);
            this.linkLabel_Other.Name = "linkLabel_Other";
            this.linkLabel_Other.TabStop = true;
            // 
            // linkLabel_ProxySetting
            // 
            resources.ApplyResources(this.linkLabel_ProxySetting, "linkLabel_ProxySetting");
            this.linkLabel_ProxySetting.BackColor = System.Drawing.Color.FromArgb(237, 237, 237);
            this.linkLabel_ProxySetting.Name = "linkLabel_ProxySetting";
            this.linkLabel_ProxySetting.TabStop = true;
            // 
            // label_BG_Other
            // 
            resources.ApplyResources(this.label_BG_Other, "label_BG_Other");
            this.label_BG_Other.BackColor = System.Drawing.Color.FromArgb(237, 237, 237);
            this.label_BG_Other.Name = "label_BG_Other";
            // 
            // label_BG_Proxy
            // 
            resources.ApplyResources(this.label_BG_Proxy, "label_BG_Proxy");
            this.label_BG_Proxy.BackColor = System.Drawing.Color.FromArgb(237, 237, 237);
            this.label_BG_Proxy.Name = "label_BG_Proxy";
            // 
            // linkLabel_TargetDevices
            // 
            resources.ApplyResources(this.linkLabel_TargetDevices, "linkLabel_TargetDevices");
            this.linkLabel_TargetDevices.BackColor = System.Drawing.Color.FromArgb(237, 237, 237);
            this.linkLabel_TargetDevices.Name = "linkLabel_TargetDevices";
            this.linkLabel_TargetDevices.TabStop = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label_MonitDevice_Proxy
            // 
            resources.ApplyResources(this.label_MonitDevice_Proxy, "label_MonitDevice_Proxy");
            this.label_MonitDevice_Proxy.Name = "label_MonitDevice_Proxy";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // lable_BG_Proxy
            // 
            resources.ApplyResources(this.lable_BG_Proxy, "lable_BG_Proxy");
            this.lable_BG_Proxy.BackColor = System.Drawing.Color.FromArgb(237, 237, 237);
            this.lable_BG_Proxy.Name = "lable_BG_Proxy";
            // 
            // label_PasswordLock_Proxy
            // 
            resources.ApplyResources(this.label_PasswordLock_Proxy, "label_PasswordLock_Proxy");
            this.label_PasswordLock_Proxy.Name = "label_PasswordLock_Proxy";
            // 
            // label_NodeName_Proxy
            // 
            resources.ApplyResources(this.label_NodeName_Proxy, "label_NodeName_Proxy");
            this.label_NodeName_Proxy.Name = "label_NodeName_Proxy";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label_CollectDataCycle_Proxy
            // 
            resources.ApplyResources(this.label_CollectDataCycle_Proxy, "label_CollectDataCycle_Proxy");
            this.label_CollectDataCycle_Proxy.Name = "label_CollectDataCycle_Proxy";
            // 
            // label_Password_Proxy
            // 
            resources.ApplyResources(this.label_Password_Proxy, "label_Password_Proxy");
            this.label_Password_Proxy.Name = "label_Password_Proxy";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // UserControlSummaryProxy
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.panel_SummaryContents);
            this.Controls.Add(this.groupBox_SeparationLine);
            this.Controls.Add(this.toolStrip1);
            this.Name = "UserControlSummaryProxy";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel_SummaryContents.ResumeLayout(false);
            this.panel_SummaryContents.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.GroupBox groupBox_SeparationLine;
        public System.Windows.Forms.ToolStripButton toolStripButton_Import;
        public System.Windows.Forms.ToolStripButton toolStripButton_Export;
        private System.Windows.Forms.Panel panel_SummaryContents;
        private System.Windows.Forms.Label label_SnmpContextName_Proxy;
        private System.Windows.Forms.Label label_SnmpAuthMethod_Proxy;
        private System.Windows.Forms.Label label_Title_SnmpContextName_Proxy;
        private System.Windows.Forms.Label label_Title_SnmpAuthMethod_Proxy;
        public System.Windows.Forms.LinkLabel linkLabel_SnmpSetting_Proxy;
        private System.Windows.Forms.Label label_SnmpUserName_Proxy;
        private System.Windows.Forms.Label label_EnableV3_Proxy;
        private System.Windows.Forms.Label label_EnableV1_Proxy;
        private System.Windows.Forms.Label label_Title_CommunityName_Proxy;
        private System.Windows.Forms.Label label_CommNameSet_Proxy;
        private System.Windows.Forms.Label label_CommNameGet_Proxy;
        private System.Windows.Forms.Label label_Title_SnmpUserName_Proxy;
        private System.Windows.Forms.Label label_Title_EnableV3_Proxy;
        private System.Windows.Forms.Label label_Title_CommNameSet_Proxy;
        private System.Windows.Forms.Label label_Title_CommNameGet_Proxy;
        private System.Windows.Forms.Label label_Title_EnableV1_Proxy;
        private System.Windows.Forms.Label label_BG_SNMP_Proxy;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.LinkLabel linkLabel_Other;
        public System.Windows.Forms.LinkLabel linkLabel_ProxySetting;
        private System.Windows.Forms.Label label_BG_Other;
        private System.Windows.Forms.Label label_BG_Proxy;
        public System.Windows.Forms.LinkLabel linkLabel_TargetDevices;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label_MonitDevice_Proxy;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lable_BG_Proxy;
        private System.Windows.Forms.Label label_PasswordLock_Proxy;
        private System.Windows.Forms.Label label_NodeName_Proxy;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label_CollectDataCycle_Proxy;
        private System.Windows.Forms.Label label_Password_Proxy;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label_Null;
    }
}
