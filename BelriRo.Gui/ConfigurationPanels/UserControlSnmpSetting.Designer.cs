namespace BelriRo.Gui.ConfigurationPanels
{
    partial class UserControlSnmpSetting
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を破棄しない場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlSnmpSetting));
            this.label_CommNameSet = new System.Windows.Forms.Label();
            this.textBox_CommNameGet = new System.Windows.Forms.TextBox();
            this.textBox_CommNameSet = new System.Windows.Forms.TextBox();
            this.label_V3_Setting = new System.Windows.Forms.Label();
            this.label_CommNameGet = new System.Windows.Forms.Label();
            this.label_V1_Setting = new System.Windows.Forms.Label();
            this.radioButton_V1Only = new System.Windows.Forms.RadioButton();
            this.radioButton_V3Only = new System.Windows.Forms.RadioButton();
            this.radioButton_V1V3 = new System.Windows.Forms.RadioButton();
            this.numericUpDown_SnmpTimeOut = new System.Windows.Forms.NumericUpDown();
            this.label_SnmpTimeOutSeconds = new System.Windows.Forms.Label();
            this.label_SnmpTimeOut = new System.Windows.Forms.Label();
            this.label_CommName = new System.Windows.Forms.Label();
            this.button_EditV3Setting = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SnmpTimeOut)).BeginInit();
            this.SuspendLayout();
            // 
            // label_CommNameSet
            // 
            resources.ApplyResources(this.label_CommNameSet, "label_CommNameSet");
            this.label_CommNameSet.Name = "label_CommNameSet";
            // 
            // textBox_CommNameGet
            // 
            resources.ApplyResources(this.textBox_CommNameGet, "textBox_CommNameGet");
            this.textBox_CommNameGet.Name = "textBox_CommNameGet";
            this.textBox_CommNameGet.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_CommName_KeyDown);
            this.textBox_CommNameGet.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_CommName_KeyPress);
            this.textBox_CommNameGet.Leave += new System.EventHandler(this.textBox_CommName_Leave);
            // 
            // textBox_CommNameSet
            // 
            resources.ApplyResources(this.textBox_CommNameSet, "textBox_CommNameSet");
            this.textBox_CommNameSet.Name = "textBox_CommNameSet";
            this.textBox_CommNameSet.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_CommName_KeyDown);
            this.textBox_CommNameSet.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_CommName_KeyPress);
            this.textBox_CommNameSet.Leave += new System.EventHandler(this.textBox_CommName_Leave);
            // 
            // label_V3_Setting
            // 
            resources.ApplyResources(this.label_V3_Setting, "label_V3_Setting");
            this.label_V3_Setting.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.label_V3_Setting.Name = "label_V3_Setting";
            // 
            // label_CommNameGet
            // 
            resources.ApplyResources(this.label_CommNameGet, "label_CommNameGet");
            this.label_CommNameGet.Name = "label_CommNameGet";
            // 
            // label_V1_Setting
            // 
            resources.ApplyResources(this.label_V1_Setting, "label_V1_Setting");
            this.label_V1_Setting.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.label_V1_Setting.Name = "label_V1_Setting";
            // 
            // radioButton_V1Only
            // 
            resources.ApplyResources(this.radioButton_V1Only, "radioButton_V1Only");
            this.radioButton_V1Only.Checked = true;
            this.radioButton_V1Only.Name = "radioButton_V1Only";
            this.radioButton_V1Only.TabStop = true;
            this.radioButton_V1Only.UseVisualStyleBackColor = true;
            this.radioButton_V1Only.Click += new System.EventHandler(this.radioButton_SnmpProtocol_Click);
            // 
            // radioButton_V3Only
            // 
            resources.ApplyResources(this.radioButton_V3Only, "radioButton_V3Only");
            this.radioButton_V3Only.Name = "radioButton_V3Only";
            this.radioButton_V3Only.UseVisualStyleBackColor = true;
            this.radioButton_V3Only.Click += new System.EventHandler(this.radioButton_SnmpProtocol_Click);
            // 
            // radioButton_V1V3
            // 
            resources.ApplyResources(this.radioButton_V1V3, "radioButton_V1V3");
            this.radioButton_V1V3.Name = "radioButton_V1V3";
            this.radioButton_V1V3.UseVisualStyleBackColor = true;
            this.radioButton_V1V3.Click += new System.EventHandler(this.radioButton_SnmpProtocol_Click);
            // 
            // numericUpDown_SnmpTimeOut
            // 
            resources.ApplyResources(this.numericUpDown_SnmpTimeOut, "numericUpDown_SnmpTimeOut");
            this.numericUpDown_SnmpTimeOut.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numericUpDown_SnmpTimeOut.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_SnmpTimeOut.Name = "numericUpDown_SnmpTimeOut";
            this.numericUpDown_SnmpTimeOut.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDown_SnmpTimeOut.Leave += new System.EventHandler(this.numericUpDown_SnmpTimeOut_Leave);
            // 
            // label_SnmpTimeOutSeconds
            // 
            resources.ApplyResources(this.label_SnmpTimeOutSeconds, "label_SnmpTimeOutSeconds");
            this.label_SnmpTimeOutSeconds.Name = "label_SnmpTimeOutSeconds";
            // 
            // label_SnmpTimeOut
            // 
            resources.ApplyResources(this.label_SnmpTimeOut, "label_SnmpTimeOut");
            this.label_SnmpTimeOut.Name = "label_SnmpTimeOut";
            // 
            // label_CommName
            // 
            resources.ApplyResources(this.label_CommName, "label_CommName");
            this.label_CommName.Name = "label_CommName";
            // 
            // button_EditV3Setting
            // 
            resources.ApplyResources(this.button_EditV3Setting, "button_EditV3Setting");
            this.button_EditV3Setting.Name = "button_EditV3Setting";
            this.button_EditV3Setting.UseVisualStyleBackColor = true;
            this.button_EditV3Setting.Click += new System.EventHandler(this.button_EditV3Setting_Click);
            // 
            // UserControlSnmpSetting
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.button_EditV3Setting);
            this.Controls.Add(this.label_CommName);
            this.Controls.Add(this.numericUpDown_SnmpTimeOut);
            this.Controls.Add(this.label_SnmpTimeOutSeconds);
            this.Controls.Add(this.label_SnmpTimeOut);
            this.Controls.Add(this.radioButton_V1V3);
            this.Controls.Add(this.radioButton_V3Only);
            this.Controls.Add(this.radioButton_V1Only);
            this.Controls.Add(this.label_CommNameSet);
            this.Controls.Add(this.textBox_CommNameGet);
            this.Controls.Add(this.textBox_CommNameSet);
            this.Controls.Add(this.label_V3_Setting);
            this.Controls.Add(this.label_CommNameGet);
            this.Controls.Add(this.label_V1_Setting);
            this.Name = "UserControlSnmpSetting";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SnmpTimeOut)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label_CommNameSet;
        private System.Windows.Forms.TextBox textBox_CommNameGet;
        private System.Windows.Forms.TextBox textBox_CommNameSet;
        private System.Windows.Forms.Label label_V3_Setting;
        private System.Windows.Forms.Label label_CommNameGet;
        private System.Windows.Forms.Label label_V1_Setting;
        private System.Windows.Forms.RadioButton radioButton_V1Only;
        private System.Windows.Forms.RadioButton radioButton_V3Only;
        private System.Windows.Forms.RadioButton radioButton_V1V3;
        private System.Windows.Forms.NumericUpDown numericUpDown_SnmpTimeOut;
        private System.Windows.Forms.Label label_SnmpTimeOutSeconds;
        private System.Windows.Forms.Label label_SnmpTimeOut;
        private System.Windows.Forms.Label label_CommName;
        private System.Windows.Forms.Button button_EditV3Setting;
    }
}
