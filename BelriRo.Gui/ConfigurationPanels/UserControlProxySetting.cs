/*
 * Edits the USB period in minutes, stored in
 * Form_Configuration.ConfigProxy.SectionProxy.PeriodUsb, through one NumericUpDown. The
 * constructor loads the stored value. Each ValueChanged or LostFocus then range-checks the control
 * and writes its value back under the ini key "period.usb".
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;

using CommonUtil = BelriRo.Utils.APPLib.Ini.CommonUtil;

namespace BelriRo.Gui.ConfigurationPanels
{
    public class UserControlProxySetting : UserControl
    {
        private IContainer components;
        private Label label2;
        private Label label3;
        private NumericUpDown numericUpDown_Proxy;
        /// <summary>
        /// Only numericUpDown_Proxy_Value enforces this 5–1440 range. The control allows up to
        /// 1500, so 1441–1500 can be entered and are then reverted.
        /// </summary>
        private const int UsbPeriodMin = 5; //USB Period Min [Mins] 
        private const int UsbPeriodMax = 1440; //USB Period Max [Mins]= 1 Day

        public UserControlProxySetting()
        {
            // In BelriRo (normal) mode the panel stays empty: no child controls are created and the
            // configuration is not read.
            if(CommonUtil.GetMode() == CommonUtil.Mode.BelriRo){
                return;
            }
            this.InitializeComponent();
            if(this.IsInDesignMode == false){
                this.InitProxySettings();
            }
        }

        protected bool IsInDesignMode
        {
            get
            {
                // The LicenseManager check covers the constructor, where DesignMode is still
                // false.
                return DesignMode || LicenseManager.UsageMode == LicenseUsageMode.Designtime;
            }
        }

        public int InitProxySettings()
        {
            int nRet = 0;
            // Assigning a different Value raises ValueChanged, so loading also writes the key. A
            // stored value outside the control's Minimum/Maximum makes this assignment throw
            // ArgumentOutOfRangeException.
            numericUpDown_Proxy.Value = Form_Configuration.ConfigProxy.SectionProxy.PeriodUsb;
            return nRet;
        }

        /// <summary>
        /// Check value of Proxy Settings
        /// </summary>
        internal bool numericUpDown_Proxy_Value()
        {
            bool result = true;
            int oldUsbPeriod = Form_Configuration.ConfigProxy.SectionProxy.PeriodUsb; 
            int currentUsbPeriod = (int)this.numericUpDown_Proxy.Value;
            if(currentUsbPeriod > UsbPeriodMax || currentUsbPeriod < UsbPeriodMin)
            {
                // Example: 1500 fails the 1440 limit and is reset to the stored PeriodUsb. That
                // reset raises ValueChanged again, so the handler re-runs with the restored value.
                numericUpDown_Proxy.Value = oldUsbPeriod;
                result = false;
            }
            
            return result;
        }

        private void numericUpDown_Proxy_ValueChanged(object sender, EventArgs e)
        {
            this.numericUpDown_Proxy_Value();
            // This runs after the check, so a rejected entry writes the restored value. Because
            // the handler is also wired to LostFocus, leaving the box rewrites the key.
            Form_Configuration.ConfigProxy.SectionProxy.CheckAndSetIniKey("period.usb",
                numericUpDown_Proxy.Value.ToString(CultureInfo.InvariantCulture));
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UserControlProxySetting));
            this.label2 = new Label();
            this.label3 = new Label();
            this.numericUpDown_Proxy = new NumericUpDown();
            ((ISupportInitialize)(this.numericUpDown_Proxy)).BeginInit();
            base.SuspendLayout();
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            resources.ApplyResources(this.numericUpDown_Proxy, "numericUpDown_Proxy");
            numericUpDown_Proxy.Maximum = new decimal(new int[]{1500, 0, 0, 0});
            this.numericUpDown_Proxy.Name = "numericUpDown_Proxy";
            numericUpDown_Proxy.Value = new decimal(new int[]{60, 0, 0, 0});
            this.numericUpDown_Proxy.ValueChanged += new EventHandler(this.numericUpDown_Proxy_ValueChanged);
            this.numericUpDown_Proxy.LostFocus += new EventHandler(this.numericUpDown_Proxy_ValueChanged);
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            base.Controls.Add(this.numericUpDown_Proxy);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.label2);
            base.Name = "UserControlProxySetting";
            ((ISupportInitialize)(this.numericUpDown_Proxy)).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
