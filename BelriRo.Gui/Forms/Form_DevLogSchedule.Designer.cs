namespace BelriRo.Gui.Forms
{
    partial class Form_DevLogSchedule
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_DevLogSchedule));
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.groupBox_Pattern = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.numericUpDown_MonthlyDay = new System.Windows.Forms.NumericUpDown();
            this.comboBox_Weekday = new System.Windows.Forms.ComboBox();
            this.radioButton_EveryMonth = new System.Windows.Forms.RadioButton();
            this.radioButton_EveryWeek = new System.Windows.Forms.RadioButton();
            this.radioButton_EveryDay = new System.Windows.Forms.RadioButton();
            this.radioButton_SpecifiedTime = new System.Windows.Forms.RadioButton();
            this.radioButton_SpecifiedCycle = new System.Windows.Forms.RadioButton();
            this.numericUpDown_CyclicHour = new System.Windows.Forms.NumericUpDown();
            this.label_Hours = new System.Windows.Forms.Label();
            this.label_Every = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.dateTimePicker_StartTime = new System.Windows.Forms.DateTimePicker();
            this.groupBox_Pattern.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MonthlyDay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CyclicHour)).BeginInit();
            this.SuspendLayout();
            // 
            // button_OK
            // 
            resources.ApplyResources(this.button_OK, "button_OK");
            this.button_OK.Name = "button_OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.button_Cancel, "button_Cancel");
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // groupBox_Pattern
            // 
            this.groupBox_Pattern.Controls.Add(this.label2);
            this.groupBox_Pattern.Controls.Add(this.numericUpDown_MonthlyDay);
            this.groupBox_Pattern.Controls.Add(this.comboBox_Weekday);
            this.groupBox_Pattern.Controls.Add(this.radioButton_EveryMonth);
            this.groupBox_Pattern.Controls.Add(this.radioButton_EveryWeek);
            this.groupBox_Pattern.Controls.Add(this.radioButton_EveryDay);
            resources.ApplyResources(this.groupBox_Pattern, "groupBox_Pattern");
            this.groupBox_Pattern.Name = "groupBox_Pattern";
            this.groupBox_Pattern.TabStop = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // numericUpDown_MonthlyDay
            // 
            this.numericUpDown_MonthlyDay.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.numericUpDown_MonthlyDay, "numericUpDown_MonthlyDay");
            this.numericUpDown_MonthlyDay.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numericUpDown_MonthlyDay.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_MonthlyDay.Name = "numericUpDown_MonthlyDay";
            this.numericUpDown_MonthlyDay.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_MonthlyDay.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericUpDown_MonthlyDay_KeyPress);
            this.numericUpDown_MonthlyDay.Leave += new System.EventHandler(this.numericUpDown_MonthlyDay_Leave);
            // 
            // comboBox_Weekday
            // 
            this.comboBox_Weekday.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Weekday.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox_Weekday, "comboBox_Weekday");
            this.comboBox_Weekday.Name = "comboBox_Weekday";
            // 
            // radioButton_EveryMonth
            // 
            resources.ApplyResources(this.radioButton_EveryMonth, "radioButton_EveryMonth");
            this.radioButton_EveryMonth.Name = "radioButton_EveryMonth";
            this.radioButton_EveryMonth.TabStop = true;
            this.radioButton_EveryMonth.UseVisualStyleBackColor = true;
            this.radioButton_EveryMonth.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButton_EveryWeek
            // 
            resources.ApplyResources(this.radioButton_EveryWeek, "radioButton_EveryWeek");
            this.radioButton_EveryWeek.Name = "radioButton_EveryWeek";
            this.radioButton_EveryWeek.TabStop = true;
            this.radioButton_EveryWeek.UseVisualStyleBackColor = true;
            this.radioButton_EveryWeek.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButton_EveryDay
            // 
            this.radioButton_EveryDay.Checked = true;
            resources.ApplyResources(this.radioButton_EveryDay, "radioButton_EveryDay");
            this.radioButton_EveryDay.Name = "radioButton_EveryDay";
            this.radioButton_EveryDay.TabStop = true;
            this.radioButton_EveryDay.UseVisualStyleBackColor = true;
            this.radioButton_EveryDay.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButton_SpecifiedTime
            // 
            resources.ApplyResources(this.radioButton_SpecifiedTime, "radioButton_SpecifiedTime");
            this.radioButton_SpecifiedTime.Checked = true;
            this.radioButton_SpecifiedTime.Name = "radioButton_SpecifiedTime";
            this.radioButton_SpecifiedTime.TabStop = true;
            this.radioButton_SpecifiedTime.UseVisualStyleBackColor = true;
            // 
            // radioButton_SpecifiedCycle
            // 
            resources.ApplyResources(this.radioButton_SpecifiedCycle, "radioButton_SpecifiedCycle");
            this.radioButton_SpecifiedCycle.Name = "radioButton_SpecifiedCycle";
            this.radioButton_SpecifiedCycle.UseVisualStyleBackColor = true;
            this.radioButton_SpecifiedCycle.CheckedChanged += new System.EventHandler(this.radioButton_SpecCyclic_CheckedChanged);
            // 
            // numericUpDown_CyclicHour
            // 
            resources.ApplyResources(this.numericUpDown_CyclicHour, "numericUpDown_CyclicHour");
            this.numericUpDown_CyclicHour.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.numericUpDown_CyclicHour.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_CyclicHour.Name = "numericUpDown_CyclicHour";
            this.numericUpDown_CyclicHour.Value = new decimal(new int[] {
            24,
            0,
            0,
            0});
            // 
            // label_Hours
            // 
            resources.ApplyResources(this.label_Hours, "label_Hours");
            this.label_Hours.Name = "label_Hours";
            // 
            // label_Every
            // 
            resources.ApplyResources(this.label_Every, "label_Every");
            this.label_Every.Name = "label_Every";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // dateTimePicker_StartTime
            // 
            resources.ApplyResources(this.dateTimePicker_StartTime, "dateTimePicker_StartTime");
            this.dateTimePicker_StartTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_StartTime.Name = "dateTimePicker_StartTime";
            this.dateTimePicker_StartTime.ShowUpDown = true;
            this.dateTimePicker_StartTime.Value = new System.DateTime(2016, 6, 8, 13, 0, 0, 0);
            // 
            // Form_DevLogSchedule
            // 
            this.AcceptButton = this.button_OK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dateTimePicker_StartTime);
            this.Controls.Add(this.label_Every);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label_Hours);
            this.Controls.Add(this.numericUpDown_CyclicHour);
            this.Controls.Add(this.radioButton_SpecifiedCycle);
            this.Controls.Add(this.radioButton_SpecifiedTime);
            this.Controls.Add(this.groupBox_Pattern);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_DevLogSchedule";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_DevLogSchedule_FormClosing);
            this.Load += new System.EventHandler(this.Form_DevLogSchedule_Load);
            this.groupBox_Pattern.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MonthlyDay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CyclicHour)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.GroupBox groupBox_Pattern;
        private System.Windows.Forms.RadioButton radioButton_EveryWeek;
        private System.Windows.Forms.RadioButton radioButton_EveryDay;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numericUpDown_MonthlyDay;
        private System.Windows.Forms.ComboBox comboBox_Weekday;
        private System.Windows.Forms.RadioButton radioButton_EveryMonth;
        private System.Windows.Forms.RadioButton radioButton_SpecifiedTime;
        private System.Windows.Forms.RadioButton radioButton_SpecifiedCycle;
        private System.Windows.Forms.NumericUpDown numericUpDown_CyclicHour;
        private System.Windows.Forms.Label label_Hours;
        private System.Windows.Forms.Label label_Every;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker dateTimePicker_StartTime;
    }
}
