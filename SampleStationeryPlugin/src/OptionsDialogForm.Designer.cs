namespace SampleStationeryPlugin
{
    partial class OptionsDialogForm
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
            this.txtAttachmentName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.cmbStat = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnSetStat = new System.Windows.Forms.Button();
            this.btnLoadActionsFromXML = new System.Windows.Forms.Button();
            this.chkShowOptions = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbActionProfiles = new System.Windows.Forms.ComboBox();
            this.btnSelectActionProfile = new System.Windows.Forms.Button();
            this.btnConfigureStat = new System.Windows.Forms.Button();
            this.previewControl1 = new renteBex.Interface.PreviewControl();
            this.chkRepeatLastNPages = new System.Windows.Forms.CheckBox();
            this.updRepeatLastNPages = new System.Windows.Forms.NumericUpDown();
            this.btnSaveStatSettings = new System.Windows.Forms.Button();
            this.grpStatSettings = new System.Windows.Forms.GroupBox();
            this.chkOverlay = new System.Windows.Forms.CheckBox();
            this.chkDoNotApplyDifferentOrient = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtSkipPageRange = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.updRepeatLastNPages)).BeginInit();
            this.grpStatSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtAttachmentName
            // 
            this.txtAttachmentName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAttachmentName.Location = new System.Drawing.Point(111, 12);
            this.txtAttachmentName.Name = "txtAttachmentName";
            this.txtAttachmentName.Size = new System.Drawing.Size(412, 20);
            this.txtAttachmentName.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(93, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Attachment name:";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOK.Location = new System.Drawing.Point(189, 585);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 13;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.Location = new System.Drawing.Point(270, 585);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 14;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // cmbStat
            // 
            this.cmbStat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStat.FormattingEnabled = true;
            this.cmbStat.Location = new System.Drawing.Point(111, 119);
            this.cmbStat.Name = "cmbStat";
            this.cmbStat.Size = new System.Drawing.Size(250, 21);
            this.cmbStat.TabIndex = 8;
            this.cmbStat.SelectedIndexChanged += new System.EventHandler(this.cmbStat_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 122);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Stationery:";
            // 
            // btnSetStat
            // 
            this.btnSetStat.Location = new System.Drawing.Point(448, 118);
            this.btnSetStat.Name = "btnSetStat";
            this.btnSetStat.Size = new System.Drawing.Size(75, 23);
            this.btnSetStat.TabIndex = 10;
            this.btnSetStat.Text = "Select";
            this.btnSetStat.UseVisualStyleBackColor = true;
            this.btnSetStat.Click += new System.EventHandler(this.btnSetStat_Click);
            // 
            // btnLoadActionsFromXML
            // 
            this.btnLoadActionsFromXML.Location = new System.Drawing.Point(111, 90);
            this.btnLoadActionsFromXML.Name = "btnLoadActionsFromXML";
            this.btnLoadActionsFromXML.Size = new System.Drawing.Size(166, 23);
            this.btnLoadActionsFromXML.TabIndex = 6;
            this.btnLoadActionsFromXML.Text = "Load Actions From XML";
            this.btnLoadActionsFromXML.UseVisualStyleBackColor = true;
            this.btnLoadActionsFromXML.Click += new System.EventHandler(this.btnLoadActionsFromXML_Click);
            // 
            // chkShowOptions
            // 
            this.chkShowOptions.AutoSize = true;
            this.chkShowOptions.Location = new System.Drawing.Point(111, 38);
            this.chkShowOptions.Name = "chkShowOptions";
            this.chkShowOptions.Size = new System.Drawing.Size(172, 17);
            this.chkShowOptions.TabIndex = 2;
            this.chkShowOptions.Text = "Show renteBex Ask Options Form";
            this.chkShowOptions.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 64);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(76, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Action profiles:";
            // 
            // cmbActionProfiles
            // 
            this.cmbActionProfiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbActionProfiles.FormattingEnabled = true;
            this.cmbActionProfiles.Location = new System.Drawing.Point(111, 61);
            this.cmbActionProfiles.Name = "cmbActionProfiles";
            this.cmbActionProfiles.Size = new System.Drawing.Size(331, 21);
            this.cmbActionProfiles.TabIndex = 4;
            // 
            // btnSelectActionProfile
            // 
            this.btnSelectActionProfile.Location = new System.Drawing.Point(448, 60);
            this.btnSelectActionProfile.Name = "btnSelectActionProfile";
            this.btnSelectActionProfile.Size = new System.Drawing.Size(75, 23);
            this.btnSelectActionProfile.TabIndex = 5;
            this.btnSelectActionProfile.Text = "Select";
            this.btnSelectActionProfile.UseVisualStyleBackColor = true;
            this.btnSelectActionProfile.Click += new System.EventHandler(this.btnSelectActionProfile_Click);
            // 
            // btnConfigureStat
            // 
            this.btnConfigureStat.Enabled = false;
            this.btnConfigureStat.Location = new System.Drawing.Point(367, 118);
            this.btnConfigureStat.Name = "btnConfigureStat";
            this.btnConfigureStat.Size = new System.Drawing.Size(75, 23);
            this.btnConfigureStat.TabIndex = 9;
            this.btnConfigureStat.Text = "Configure";
            this.btnConfigureStat.UseVisualStyleBackColor = true;
            this.btnConfigureStat.Click += new System.EventHandler(this.btnConfigureStat_Click);
            // 
            // previewControl1
            // 
            this.previewControl1.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.previewControl1.Location = new System.Drawing.Point(15, 268);
            this.previewControl1.Name = "previewControl1";
            this.previewControl1.Size = new System.Drawing.Size(508, 311);
            this.previewControl1.TabIndex = 12;
            // 
            // chkRepeatLastNPages
            // 
            this.chkRepeatLastNPages.AutoSize = true;
            this.chkRepeatLastNPages.Location = new System.Drawing.Point(6, 20);
            this.chkRepeatLastNPages.Name = "chkRepeatLastNPages";
            this.chkRepeatLastNPages.Size = new System.Drawing.Size(80, 17);
            this.chkRepeatLastNPages.TabIndex = 0;
            this.chkRepeatLastNPages.Text = "Repeat last";
            this.chkRepeatLastNPages.UseVisualStyleBackColor = true;
            // 
            // updRepeatLastNPages
            // 
            this.updRepeatLastNPages.Location = new System.Drawing.Point(92, 19);
            this.updRepeatLastNPages.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.updRepeatLastNPages.Name = "updRepeatLastNPages";
            this.updRepeatLastNPages.Size = new System.Drawing.Size(39, 20);
            this.updRepeatLastNPages.TabIndex = 1;
            this.updRepeatLastNPages.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.updRepeatLastNPages.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // btnSaveStatSettings
            // 
            this.btnSaveStatSettings.Location = new System.Drawing.Point(331, 87);
            this.btnSaveStatSettings.Name = "btnSaveStatSettings";
            this.btnSaveStatSettings.Size = new System.Drawing.Size(75, 23);
            this.btnSaveStatSettings.TabIndex = 7;
            this.btnSaveStatSettings.Text = "Save";
            this.btnSaveStatSettings.UseVisualStyleBackColor = true;
            this.btnSaveStatSettings.Click += new System.EventHandler(this.btnSaveStatSettings_Click);
            // 
            // grpStatSettings
            // 
            this.grpStatSettings.Controls.Add(this.label5);
            this.grpStatSettings.Controls.Add(this.txtSkipPageRange);
            this.grpStatSettings.Controls.Add(this.label4);
            this.grpStatSettings.Controls.Add(this.chkDoNotApplyDifferentOrient);
            this.grpStatSettings.Controls.Add(this.chkOverlay);
            this.grpStatSettings.Controls.Add(this.chkRepeatLastNPages);
            this.grpStatSettings.Controls.Add(this.btnSaveStatSettings);
            this.grpStatSettings.Controls.Add(this.updRepeatLastNPages);
            this.grpStatSettings.Enabled = false;
            this.grpStatSettings.Location = new System.Drawing.Point(111, 147);
            this.grpStatSettings.Name = "grpStatSettings";
            this.grpStatSettings.Size = new System.Drawing.Size(412, 115);
            this.grpStatSettings.TabIndex = 11;
            this.grpStatSettings.TabStop = false;
            this.grpStatSettings.Text = "Stationery settings";
            // 
            // chkOverlay
            // 
            this.chkOverlay.AutoSize = true;
            this.chkOverlay.Location = new System.Drawing.Point(6, 43);
            this.chkOverlay.Name = "chkOverlay";
            this.chkOverlay.Size = new System.Drawing.Size(62, 17);
            this.chkOverlay.TabIndex = 3;
            this.chkOverlay.Text = "Overlay";
            this.chkOverlay.UseVisualStyleBackColor = true;
            // 
            // chkDoNotApplyDifferentOrient
            // 
            this.chkDoNotApplyDifferentOrient.AutoSize = true;
            this.chkDoNotApplyDifferentOrient.Location = new System.Drawing.Point(6, 66);
            this.chkDoNotApplyDifferentOrient.Name = "chkDoNotApplyDifferentOrient";
            this.chkDoNotApplyDifferentOrient.Size = new System.Drawing.Size(296, 17);
            this.chkDoNotApplyDifferentOrient.TabIndex = 4;
            this.chkDoNotApplyDifferentOrient.Text = "Do not apply stationery on pages with different orientation";
            this.chkDoNotApplyDifferentOrient.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 92);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(63, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "Skip pages:";
            // 
            // txtSkipPageRange
            // 
            this.txtSkipPageRange.Location = new System.Drawing.Point(75, 89);
            this.txtSkipPageRange.Name = "txtSkipPageRange";
            this.txtSkipPageRange.Size = new System.Drawing.Size(250, 20);
            this.txtSkipPageRange.TabIndex = 6;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(137, 21);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(226, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "page(s) from the stationery for remaining pages";
            // 
            // OptionsDialogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(535, 620);
            this.Controls.Add(this.grpStatSettings);
            this.Controls.Add(this.btnConfigureStat);
            this.Controls.Add(this.btnSelectActionProfile);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cmbActionProfiles);
            this.Controls.Add(this.chkShowOptions);
            this.Controls.Add(this.btnLoadActionsFromXML);
            this.Controls.Add(this.previewControl1);
            this.Controls.Add(this.btnSetStat);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmbStat);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtAttachmentName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsDialogForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Options";
            ((System.ComponentModel.ISupportInitialize)(this.updRepeatLastNPages)).EndInit();
            this.grpStatSettings.ResumeLayout(false);
            this.grpStatSettings.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtAttachmentName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ComboBox cmbStat;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnSetStat;
        private renteBex.Interface.PreviewControl previewControl1;
        private System.Windows.Forms.Button btnLoadActionsFromXML;
        private System.Windows.Forms.CheckBox chkShowOptions;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbActionProfiles;
        private System.Windows.Forms.Button btnSelectActionProfile;
        private System.Windows.Forms.Button btnConfigureStat;
        private System.Windows.Forms.CheckBox chkRepeatLastNPages;
        private System.Windows.Forms.NumericUpDown updRepeatLastNPages;
        private System.Windows.Forms.Button btnSaveStatSettings;
        private System.Windows.Forms.GroupBox grpStatSettings;
        private System.Windows.Forms.CheckBox chkOverlay;
        private System.Windows.Forms.CheckBox chkDoNotApplyDifferentOrient;
        private System.Windows.Forms.TextBox txtSkipPageRange;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
    }
}
