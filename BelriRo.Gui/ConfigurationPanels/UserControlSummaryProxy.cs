/*
 * Fills a read-only summary of proxy settings from the static Form_Configuration.ConfigProxy
 * sections and the machine name, then restacks the SNMP and "other" rows so hidden rows leave no
 * gap. SetSummaryItems runs four fillers in a fixed order. The SNMP step sets row visibility
 * before positions. The "other" step places its rows under the bottom of the SNMP block, so it has
 * to run after that block is laid out. WndProc moves focus to the contents panel on parent-notify
 * messages.
 */
using System;
using System.Windows.Forms;

using BelriRo.Utils.APPLib.Ini;
using BelriRo.Gui.Strings;

namespace BelriRo.Gui.ConfigurationPanels
{
    public partial class UserControlSummaryProxy : UserControl
    {
        /// <summary>
        /// Windows message a child window sends its parent when it is created or destroyed or gets
        /// a mouse click.
        /// </summary>
        const int WM_PARENTNOTIFY = 0x0210;

        /// <summary>
        /// Vertical gap in pixels between the bottom of one row and the top of the next.
        /// </summary>
        const int SpaceLinkTop = 20;

        /// <summary>
        /// Static, so every instance shares it, and each new instance overwrites it with its own
        /// label text.
        /// </summary>
        public static string LabelMonitDevice = String.Empty;

        public UserControlSummaryProxy()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the label text comes from the resources
            // applied there. It is read before SetSummaryItems replaces it with a serial.
            UserControlSummaryProxy.LabelMonitDevice = label_MonitDevice_Proxy.Text;
        }

        /// <summary>
        /// SNMP must come before Other, because SetOtherGui reads the Visible and Bottom values
        /// that SetSnmpGui sets.
        /// </summary>
        public void SetSummaryItems()
        {
            SetSummaryItems_TargetDeviceSearchSettings();
            SetSummaryItems_ProxySettings();
            SetSummaryItems_SNMPSettings();
            SetSummaryItems_Other();
        }

        private void SetSummaryItems_TargetDeviceSearchSettings()
        {
            label_MonitDevice_Proxy.Text = Form_Configuration.GetMonitoringDeviceSerial();
        }

        private void SetSummaryItems_ProxySettings()
        {
            label_NodeName_Proxy.Text   = System.Environment.MachineName;
            label_CollectDataCycle_Proxy.Text = Form_Configuration.ConfigProxy.SectionProxy.PeriodUsb.ToString();
        }

        private void SetSummaryItems_SNMPSettings()
        {
            label_EnableV1_Proxy.Text = Form_Configuration.ConfigProxy.SectionEtc.Snmpv1Enable ? StringTable_Main.Status_On : StringTable_Main.Status_Off;
            label_CommNameGet_Proxy.Text = Form_Configuration.ConfigProxy.SectionEtc.Snmpv1ReadCommunityName;
            label_CommNameSet_Proxy.Text = Form_Configuration.ConfigProxy.SectionEtc.Snmpv1WriteCommunityName;
            label_EnableV3_Proxy.Text = Form_Configuration.ConfigProxy.SectionEtc.Snmpv3Enable ? StringTable_Main.Status_On : StringTable_Main.Status_Off;
            label_SnmpUserName_Proxy.Text = Form_Configuration.ConfigProxy.SectionEtc.Snmpv3UserName;
            // Every hash type other than Md5 is shown as SHA1.
            label_SnmpAuthMethod_Proxy.Text = Form_Configuration.ConfigProxy.SectionEtc.Snmpv3Hash == ConfigurationSectionEtcProxy.Snmpv3HashType.Md5 ? StringTable_Main.AuthenticationMethod_MD5 : StringTable_Main.AuthenticationMethod_SHA1;
            label_SnmpContextName_Proxy.Text = Form_Configuration.ConfigProxy.SectionEtc.Snmpv3ContextName;

            SetSnmpGui();
        }

        private void SetSummaryItems_Other()
        {
            // Shows On whenever any password hash is stored, meaning it is neither null nor empty.
            label_PasswordLock_Proxy.Text = !String.IsNullOrEmpty(Form_Configuration.ConfigProxy.SectionEtc.LockPasswordHash) ? StringTable_Main.Status_On : StringTable_Main.Status_Off;

            SetOtherGui();
        }

        private void SetSnmpGui()
        {
            // Community-name rows appear only when v1 is on. User, auth and context rows appear
            // only when v3 is on.
            label_Title_CommunityName_Proxy.Visible = Form_Configuration.ConfigProxy.SectionEtc.Snmpv1Enable;
            label_Title_CommNameGet_Proxy.Visible = Form_Configuration.ConfigProxy.SectionEtc.Snmpv1Enable;
            label_Title_CommNameSet_Proxy.Visible = Form_Configuration.ConfigProxy.SectionEtc.Snmpv1Enable;
            label_CommNameGet_Proxy.Visible = Form_Configuration.ConfigProxy.SectionEtc.Snmpv1Enable;
            label_CommNameSet_Proxy.Visible = Form_Configuration.ConfigProxy.SectionEtc.Snmpv1Enable;

            label_Title_SnmpUserName_Proxy.Visible = Form_Configuration.ConfigProxy.SectionEtc.Snmpv3Enable;
            label_Title_SnmpAuthMethod_Proxy.Visible = Form_Configuration.ConfigProxy.SectionEtc.Snmpv3Enable;
            label_Title_SnmpContextName_Proxy.Visible = Form_Configuration.ConfigProxy.SectionEtc.Snmpv3Enable;
            label_SnmpUserName_Proxy.Visible = Form_Configuration.ConfigProxy.SectionEtc.Snmpv3Enable;
            label_SnmpAuthMethod_Proxy.Visible = Form_Configuration.ConfigProxy.SectionEtc.Snmpv3Enable;
            label_SnmpContextName_Proxy.Visible = Form_Configuration.ConfigProxy.SectionEtc.Snmpv3Enable;

            // Each value label takes its title's Top. For example, with v1 off the CommNameSet
            // title is hidden, so the EnableV3 title goes 20 px below the EnableV1 title's bottom.
            // The v3 rows are positioned even while hidden.
            label_Title_EnableV3_Proxy.Top = label_Title_CommNameSet_Proxy.Visible ? label_Title_CommNameSet_Proxy.Bottom + SpaceLinkTop : label_Title_EnableV1_Proxy.Bottom + SpaceLinkTop;
            label_EnableV3_Proxy.Top = label_Title_EnableV3_Proxy.Top;

            label_Title_SnmpUserName_Proxy.Top = label_EnableV3_Proxy.Bottom + SpaceLinkTop;
            label_SnmpUserName_Proxy.Top = label_Title_SnmpUserName_Proxy.Top;

            label_Title_SnmpAuthMethod_Proxy.Top = label_SnmpUserName_Proxy.Bottom + SpaceLinkTop;
            label_SnmpAuthMethod_Proxy.Top = label_Title_SnmpAuthMethod_Proxy.Top;

            label_Title_SnmpContextName_Proxy.Top = label_SnmpAuthMethod_Proxy.Bottom + SpaceLinkTop;
            label_SnmpContextName_Proxy.Top = label_Title_SnmpContextName_Proxy.Top;
        }

        private void SetOtherGui()
        {
            // When the v3 rows are hidden, the Other link goes 20 px below the EnableV3 title
            // instead.
            linkLabel_Other.Top = label_Title_SnmpContextName_Proxy.Visible ? label_Title_SnmpContextName_Proxy.Bottom + SpaceLinkTop : label_Title_EnableV3_Proxy.Bottom + SpaceLinkTop;
            label_BG_Other.Top = linkLabel_Other.Top;

            label7.Top = linkLabel_Other.Bottom + SpaceLinkTop;
            label_PasswordLock_Proxy.Top = label7.Top;

            label8.Top = label_PasswordLock_Proxy.Bottom + SpaceLinkTop;
            label_Password_Proxy.Top = label8.Top;

            // label_Null is placed below the last row.
            label_Null.Top = label_Password_Proxy.Bottom + SpaceLinkTop;
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // Focus moves to the panel first, and the message is still passed on to the base
            // handler.
            if (m.Msg == WM_PARENTNOTIFY)
            {
                panel_SummaryContents.Focus();
            }
            base.WndProc(ref m);
        }
    }
}
