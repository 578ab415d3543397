namespace BelriRo.Gui.Forms
{
    partial class Form_AddProfile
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_AddProfile));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.label3 = new System.Windows.Forms.Label();
            this.listBox_ToAddress = new System.Windows.Forms.ListBox();
            this.comboBox_Lang = new System.Windows.Forms.ComboBox();
            this.label_Language = new System.Windows.Forms.Label();
            this.groupBox_NotifyItem = new System.Windows.Forms.GroupBox();
            this.checkBox_ReplaceToner = new System.Windows.Forms.CheckBox();
            this.checkBox_MisErr = new System.Windows.Forms.CheckBox();
            this.checkBox_HW_MEC_Err = new System.Windows.Forms.CheckBox();
            this.checkBox_InstallationErr = new System.Windows.Forms.CheckBox();
            this.checkBox_PaperOutputErr = new System.Windows.Forms.CheckBox();
            this.checkBox_PaperInputErr = new System.Windows.Forms.CheckBox();
            this.checkBox_MemoryErr = new System.Windows.Forms.CheckBox();
            this.checkBox_PaperJams = new System.Windows.Forms.CheckBox();
            this.checkBox_CoverOpen = new System.Windows.Forms.CheckBox();
            this.checkBox_ConsumableErr_RSE = new System.Windows.Forms.CheckBox();
            this.checkBox_ConsumableWarn_RSE = new System.Windows.Forms.CheckBox();
            this.checkBox_ConsumableErr_UR = new System.Windows.Forms.CheckBox();
            this.checkBox_ConsumableWarn_UR = new System.Windows.Forms.CheckBox();
            this.checkBox_ReplaceDrum = new System.Windows.Forms.CheckBox();
            this.checkBox_TonerLow = new System.Windows.Forms.CheckBox();
            this.checkBox_All = new System.Windows.Forms.CheckBox();
            this.button_Delete = new System.Windows.Forms.Button();
            this.button_Edit = new System.Windows.Forms.Button();
            this.button_Add = new System.Windows.Forms.Button();
            this.textBox_ProfileName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_OK = new System.Windows.Forms.Button();
            this.Format = new System.Windows.Forms.ColumnHeader();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox_NotifyItem.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            this.splitContainer1.Panel1.Controls.Add(this.label3);
            this.splitContainer1.Panel1.Controls.Add(this.listBox_ToAddress);
            this.splitContainer1.Panel1.Controls.Add(this.comboBox_Lang);
            this.splitContainer1.Panel1.Controls.Add(this.label_Language);
            this.splitContainer1.Panel1.Controls.Add(this.groupBox_NotifyItem);
            this.splitContainer1.Panel1.Controls.Add(this.button_Delete);
            this.splitContainer1.Panel1.Controls.Add(this.button_Edit);
            this.splitContainer1.Panel1.Controls.Add(this.button_Add);
            this.splitContainer1.Panel1.Controls.Add(this.textBox_ProfileName);
            this.splitContainer1.Panel1.Controls.Add(this.label2);
            this.splitContainer1.Panel1.Controls.Add(this.label1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.button_Cancel);
            this.splitContainer1.Panel2.Controls.Add(this.button_OK);
            this.splitContainer1.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.SystemColors.Control;
            this.label3.Name = "label3";
            // 
            // listBox_ToAddress
            // 
            resources.ApplyResources(this.listBox_ToAddress, "listBox_ToAddress");
            this.listBox_ToAddress.FormattingEnabled = true;
            this.listBox_ToAddress.Name = "listBox_ToAddress";
            this.listBox_ToAddress.SelectedIndexChanged += new System.EventHandler(this.listBox_ToAddress_SelectedIndexChanged);
            // 
            // comboBox_Lang
            // 
            this.comboBox_Lang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_Lang, "comboBox_Lang");
            this.comboBox_Lang.FormattingEnabled = true;
            this.comboBox_Lang.Name = "comboBox_Lang";
            // 
            // label_Language
            // 
            resources.ApplyResources(this.label_Language, "label_Language");
            this.label_Language.Name = "label_Language";
            // 
            // groupBox_NotifyItem
            // 
            this.groupBox_NotifyItem.Controls.Add(this.checkBox_ReplaceToner);
            this.groupBox_NotifyItem.Controls.Add(this.checkBox_MisErr);
            this.groupBox_NotifyItem.Controls.Add(this.checkBox_HW_MEC_Err);
            this.groupBox_NotifyItem.Controls.Add(this.checkBox_InstallationErr);
            this.groupBox_NotifyItem.Controls.Add(this.checkBox_PaperOutputErr);
            this.groupBox_NotifyItem.Controls.Add(this.checkBox_PaperInputErr);
            this.groupBox_NotifyItem.Controls.Add(this.checkBox_MemoryErr);
            this.groupBox_NotifyItem.Controls.Add(this.checkBox_PaperJams);
            this.groupBox_NotifyItem.Controls.Add(this.checkBox_CoverOpen);
            this.groupBox_NotifyItem.Controls.Add(this.checkBox_ConsumableErr_RSE);
            this.groupBox_NotifyItem.Controls.Add(this.checkBox_ConsumableWarn_RSE);
            this.groupBox_NotifyItem.Controls.Add(this.checkBox_ConsumableErr_UR);
            this.groupBox_NotifyItem.Controls.Add(this.checkBox_ConsumableWarn_UR);
            this.groupBox_NotifyItem.Controls.Add(this.checkBox_ReplaceDrum);
            this.groupBox_NotifyItem.Controls.Add(this.checkBox_TonerLow);
            this.groupBox_NotifyItem.Controls.Add(this.checkBox_All);
            resources.ApplyResources(this.groupBox_NotifyItem, "groupBox_NotifyItem");
            this.groupBox_NotifyItem.Name = "groupBox_NotifyItem";
            this.groupBox_NotifyItem.TabStop = false;
            // 
            // checkBox_ReplaceToner
            // 
            resources.ApplyResources(this.checkBox_ReplaceToner, "checkBox_ReplaceToner");
            this.checkBox_ReplaceToner.Name = "checkBox_ReplaceToner";
            this.checkBox_ReplaceToner.UseVisualStyleBackColor = true;
            this.checkBox_ReplaceToner.CheckedChanged += new System.EventHandler(this.checkBox_Specific_CheckedChanged);
            // 
            // checkBox_MisErr
            // 
            resources.ApplyResources(this.checkBox_MisErr, "checkBox_MisErr");
            this.checkBox_MisErr.Name = "checkBox_MisErr";
            this.checkBox_MisErr.UseVisualStyleBackColor = true;
            this.checkBox_MisErr.CheckedChanged += new System.EventHandler(this.checkBox_Specific_CheckedChanged);
            // 
            // checkBox_HW_MEC_Err
            // 
            resources.ApplyResources(this.checkBox_HW_MEC_Err, "checkBox_HW_MEC_Err");
            this.checkBox_HW_MEC_Err.Name = "checkBox_HW_MEC_Err";
            this.checkBox_HW_MEC_Err.UseVisualStyleBackColor = true;
            this.checkBox_HW_MEC_Err.CheckedChanged += new System.EventHandler(this.checkBox_Specific_CheckedChanged);
            // 
            // checkBox_InstallationErr
            // 
            resources.ApplyResources(this.checkBox_InstallationErr, "checkBox_InstallationErr");
            this.checkBox_InstallationErr.Name = "checkBox_InstallationErr";
            this.checkBox_InstallationErr.UseVisualStyleBackColor = true;
            this.checkBox_InstallationErr.CheckedChanged += new System.EventHandler(this.checkBox_Specific_CheckedChanged);
            // 
            // checkBox_PaperOutputErr
            // 
            resources.ApplyResources(this.checkBox_PaperOutputErr, "checkBox_PaperOutputErr");
            this.checkBox_PaperOutputErr.Name = "checkBox_PaperOutputErr";
            this.checkBox_PaperOutputErr.UseVisualStyleBackColor = true;
            this.checkBox_PaperOutputErr.CheckedChanged += new System.EventHandler(this.checkBox_Specific_CheckedChanged);
            // 
            // checkBox_PaperInputErr
            // 
            resources.ApplyResources(this.checkBox_PaperInputErr, "checkBox_PaperInputErr");
            this.checkBox_PaperInputErr.Name = "checkBox_PaperInputErr";
            this.checkBox_PaperInputErr.UseVisualStyleBackColor = true;
            this.checkBox_PaperInputErr.CheckedChanged += new System.EventHandler(this.checkBox_Specific_CheckedChanged);
            // 
            // checkBox_MemoryErr
            // 
            resources.ApplyResources(this.checkBox_MemoryErr, "checkBox_MemoryErr");
            this.checkBox_MemoryErr.Name = "checkBox_MemoryErr";
            this.checkBox_MemoryErr.UseVisualStyleBackColor = true;
            this.checkBox_MemoryErr.CheckedChanged += new System.EventHandler(this.checkBox_Specific_CheckedChanged);
            // 
            // checkBox_PaperJams
            // 
            resources.ApplyResources(this.checkBox_PaperJams, "checkBox_PaperJams");
            this.checkBox_PaperJams.Name = "checkBox_PaperJams";
            this.checkBox_PaperJams.UseVisualStyleBackColor = true;
            this.checkBox_PaperJams.CheckedChanged += new System.EventHandler(this.checkBox_Specific_CheckedChanged);
            // 
            // checkBox_CoverOpen
            // 
            resources.ApplyResources(this.checkBox_CoverOpen, "checkBox_CoverOpen");
            this.checkBox_CoverOpen.Name = "checkBox_CoverOpen";
            this.checkBox_CoverOpen.UseVisualStyleBackColor = true;
            this.checkBox_CoverOpen.CheckedChanged += new System.EventHandler(this.checkBox_Specific_CheckedChanged);
            // 
            // checkBox_ConsumableErr_RSE
            // 
            resources.ApplyResources(this.checkBox_ConsumableErr_RSE, "checkBox_ConsumableErr_RSE");
            this.checkBox_ConsumableErr_RSE.Name = "checkBox_ConsumableErr_RSE";
            this.checkBox_ConsumableErr_RSE.UseVisualStyleBackColor = true;
            this.checkBox_ConsumableErr_RSE.CheckedChanged += new System.EventHandler(this.checkBox_Specific_CheckedChanged);
            // 
            // checkBox_ConsumableWarn_RSE
            // 
            resources.ApplyResources(this.checkBox_ConsumableWarn_RSE, "checkBox_ConsumableWarn_RSE");
            this.checkBox_ConsumableWarn_RSE.Name = "checkBox_ConsumableWarn_RSE";
            this.checkBox_ConsumableWarn_RSE.UseVisualStyleBackColor = true;
            this.checkBox_ConsumableWarn_RSE.CheckedChanged += new System.EventHandler(this.checkBox_Specific_CheckedChanged);
            // 
            // checkBox_ConsumableErr_UR
            // 
            resources.ApplyResources(this.checkBox_ConsumableErr_UR, "checkBox_ConsumableErr_UR");
            this.checkBox_ConsumableErr_UR.Name = "checkBox_ConsumableErr_UR";
            this.checkBox_ConsumableErr_UR.UseVisualStyleBackColor = true;
            this.checkBox_ConsumableErr_UR.CheckedChanged += new System.EventHandler(this.checkBox_Specific_CheckedChanged);
            // 
            // checkBox_ConsumableWarn_UR
            // 
            resources.ApplyResources(this.checkBox_ConsumableWarn_UR, "checkBox_ConsumableWarn_UR");
            this.checkBox_ConsumableWarn_UR.Name = "checkBox_ConsumableWarn_UR";
            this.checkBox_ConsumableWarn_UR.UseVisualStyleBackColor = true;
            this.checkBox_ConsumableWarn_UR.CheckedChanged += new System.EventHandler(this.checkBox_Specific_CheckedChanged);
            // 
            // checkBox_ReplaceDrum
            // 
            resources.ApplyResources(this.checkBox_ReplaceDrum, "checkBox_ReplaceDrum");
            this.checkBox_ReplaceDrum.Name = "checkBox_ReplaceDrum";
            this.checkBox_ReplaceDrum.UseVisualStyleBackColor = true;
            this.checkBox_ReplaceDrum.CheckedChanged += new System.EventHandler(this.checkBox_Specific_CheckedChanged);
            // 
            // checkBox_TonerLow
            // 
            resources.ApplyResources(this.checkBox_TonerLow, "checkBox_TonerLow");
            this.checkBox_TonerLow.Name = "checkBox_TonerLow";
            this.checkBox_TonerLow.UseVisualStyleBackColor = true;
            this.checkBox_TonerLow.CheckedChanged += new System.EventHandler(this.checkBox_Specific_CheckedChanged);
            // 
            // checkBox_All
            // 
            resources.ApplyResources(this.checkBox_All, "checkBox_All");
            this.checkBox_All.Name = "checkBox_All";
            this.checkBox_All.UseVisualStyleBackColor = true;
            this.checkBox_All.Click += new System.EventHandler(this.checkBox_All_Click);
            // 
            // button_Delete
            // 
            resources.ApplyResources(this.button_Delete, "button_Delete");
            this.button_Delete.Name = "button_Delete";
            this.button_Delete.UseVisualStyleBackColor = true;
            this.button_Delete.Click += new System.EventHandler(this.button_Delete_Click);
            // 
            // button_Edit
            // 
            resources.ApplyResources(this.button_Edit, "button_Edit");
            this.button_Edit.Name = "button_Edit";
            this.button_Edit.UseVisualStyleBackColor = true;
            this.button_Edit.Click += new System.EventHandler(this.button_Edit_Click);
            // 
            // button_Add
            // 
            resources.ApplyResources(this.button_Add, "button_Add");
            this.button_Add.Name = "button_Add";
            this.button_Add.UseVisualStyleBackColor = true;
            this.button_Add.Click += new System.EventHandler(this.button_Add_Click);
            // 
            // textBox_ProfileName
            // 
            resources.ApplyResources(this.textBox_ProfileName, "textBox_ProfileName");
            this.textBox_ProfileName.Name = "textBox_ProfileName";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.button_Cancel, "button_Cancel");
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // button_OK
            // 
            resources.ApplyResources(this.button_OK, "button_OK");
            this.button_OK.Name = "button_OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // Form_AddProfile
            // 
            this.AcceptButton = this.button_OK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_AddProfile";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_AddProfile_FormClosing);
            this.Load += new System.EventHandler(this.Form_AddProfile_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.groupBox_NotifyItem.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.GroupBox groupBox_NotifyItem;
        private System.Windows.Forms.CheckBox checkBox_ReplaceToner;
        private System.Windows.Forms.CheckBox checkBox_MisErr;
        private System.Windows.Forms.CheckBox checkBox_HW_MEC_Err;
        private System.Windows.Forms.CheckBox checkBox_InstallationErr;
        private System.Windows.Forms.CheckBox checkBox_PaperOutputErr;
        private System.Windows.Forms.CheckBox checkBox_PaperInputErr;
        private System.Windows.Forms.CheckBox checkBox_MemoryErr;
        private System.Windows.Forms.CheckBox checkBox_PaperJams;
        private System.Windows.Forms.CheckBox checkBox_CoverOpen;
        private System.Windows.Forms.CheckBox checkBox_ConsumableErr_RSE;
        private System.Windows.Forms.CheckBox checkBox_ConsumableWarn_RSE;
        private System.Windows.Forms.CheckBox checkBox_ConsumableErr_UR;
        private System.Windows.Forms.CheckBox checkBox_ConsumableWarn_UR;
        private System.Windows.Forms.CheckBox checkBox_ReplaceDrum;
        private System.Windows.Forms.CheckBox checkBox_TonerLow;
        private System.Windows.Forms.CheckBox checkBox_All;
        private System.Windows.Forms.Button button_Delete;
        private System.Windows.Forms.Button button_Edit;
        private System.Windows.Forms.Button button_Add;
        private System.Windows.Forms.TextBox textBox_ProfileName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.ColumnHeader Format;
        private System.Windows.Forms.ComboBox comboBox_Lang;
        private System.Windows.Forms.Label label_Language;
        private System.Windows.Forms.ListBox listBox_ToAddress;
        private System.Windows.Forms.Label label3;
    }
}
