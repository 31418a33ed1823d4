namespace renteBex.Actions.Email
{
    partial class SettingsControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsControl));
            this.customTabControl1 = new NETCommon.UI.Controls.CustomTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.btnBcc = new System.Windows.Forms.Button();
            this.btnCC = new System.Windows.Forms.Button();
            this.btnTo = new System.Windows.Forms.Button();
            this.btnFrom = new System.Windows.Forms.Button();
            this.txtReadRecipient = new System.Windows.Forms.TextBox();
            this.chkReadRecipient = new System.Windows.Forms.CheckBox();
            this.labelFrom = new System.Windows.Forms.Label();
            this.txtFrom = new System.Windows.Forms.TextBox();
            this.labelBcc = new System.Windows.Forms.Label();
            this.txtBcc = new System.Windows.Forms.TextBox();
            this.labelCc = new System.Windows.Forms.Label();
            this.txtCc = new System.Windows.Forms.TextBox();
            this.labelTo = new System.Windows.Forms.Label();
            this.txtTo = new System.Windows.Forms.TextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.groupBody = new System.Windows.Forms.GroupBox();
            this.chkEmbedImages = new System.Windows.Forms.CheckBox();
            this.btnEditBody = new System.Windows.Forms.Button();
            this.radioHtml = new System.Windows.Forms.RadioButton();
            this.radioPlainText = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbEncoding = new System.Windows.Forms.ComboBox();
            this.btnSubject = new System.Windows.Forms.Button();
            this.labelSubject = new System.Windows.Forms.Label();
            this.txtSubject = new System.Windows.Forms.TextBox();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.btnRemoveAtt = new System.Windows.Forms.Button();
            this.btnAddAtt = new System.Windows.Forms.Button();
            this.labelAtt = new System.Windows.Forms.Label();
            this.gridAtt = new NETCommon.DataAccessLayer.BasicDbGrid();
            this.btnAttName = new System.Windows.Forms.Button();
            this.labelAttachment = new System.Windows.Forms.Label();
            this.txtAttName = new System.Windows.Forms.TextBox();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.chkWaitForOutlook = new System.Windows.Forms.CheckBox();
            this.labelTestTo = new System.Windows.Forms.Label();
            this.groupTest = new NETCommon.UI.Controls.GroupHeaderControl();
            this.txtTestTo = new System.Windows.Forms.TextBox();
            this.btnTest = new System.Windows.Forms.Button();
            this.chkEmailSilent = new System.Windows.Forms.CheckBox();
            this.labelEmailEngine = new System.Windows.Forms.Label();
            this.cmbEmail = new System.Windows.Forms.ComboBox();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.labelSMTPPort = new System.Windows.Forms.Label();
            this.labelSMTPServer = new System.Windows.Forms.Label();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.labelSMTPSender = new System.Windows.Forms.Label();
            this.labelSMTPUserName = new System.Windows.Forms.Label();
            this.txtSenderAddres = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.labelSMTPPassword = new System.Windows.Forms.Label();
            this.variableExtensionSubject = new NETCommon.VariableExtension();
            this.variableExtensionAttName = new NETCommon.VariableExtension();
            this.variableExtensionTo = new NETCommon.VariableExtension();
            this.variableExtensionFrom = new NETCommon.VariableExtension();
            this.variableExtensionCc = new NETCommon.VariableExtension();
            this.variableExtensionBcc = new NETCommon.VariableExtension();
            this.customTabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBody.SuspendLayout();
            this.tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridAtt)).BeginInit();
            this.tabPage5.SuspendLayout();
            this.SuspendLayout();
            // 
            // customTabControl1
            // 
            resources.ApplyResources(this.customTabControl1, "customTabControl1");
            this.customTabControl1.Controls.Add(this.tabPage1);
            this.customTabControl1.Controls.Add(this.tabPage2);
            this.customTabControl1.Controls.Add(this.tabPage4);
            this.customTabControl1.Controls.Add(this.tabPage5);
            this.customTabControl1.Name = "customTabControl1";
            this.customTabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.btnBcc);
            this.tabPage1.Controls.Add(this.btnCC);
            this.tabPage1.Controls.Add(this.btnTo);
            this.tabPage1.Controls.Add(this.btnFrom);
            this.tabPage1.Controls.Add(this.txtReadRecipient);
            this.tabPage1.Controls.Add(this.chkReadRecipient);
            this.tabPage1.Controls.Add(this.labelFrom);
            this.tabPage1.Controls.Add(this.txtFrom);
            this.tabPage1.Controls.Add(this.labelBcc);
            this.tabPage1.Controls.Add(this.txtBcc);
            this.tabPage1.Controls.Add(this.labelCc);
            this.tabPage1.Controls.Add(this.txtCc);
            this.tabPage1.Controls.Add(this.labelTo);
            this.tabPage1.Controls.Add(this.txtTo);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // btnBcc
            // 
            resources.ApplyResources(this.btnBcc, "btnBcc");
            this.btnBcc.Name = "btnBcc";
            this.btnBcc.UseVisualStyleBackColor = true;
            // 
            // btnCC
            // 
            resources.ApplyResources(this.btnCC, "btnCC");
            this.btnCC.Name = "btnCC";
            this.btnCC.UseVisualStyleBackColor = true;
            // 
            // btnTo
            // 
            resources.ApplyResources(this.btnTo, "btnTo");
            this.btnTo.Name = "btnTo";
            this.btnTo.UseVisualStyleBackColor = true;
            // 
            // btnFrom
            // 
            resources.ApplyResources(this.btnFrom, "btnFrom");
            this.btnFrom.Name = "btnFrom";
            this.btnFrom.UseVisualStyleBackColor = true;
            // 
            // txtReadRecipient
            // 
            resources.ApplyResources(this.txtReadRecipient, "txtReadRecipient");
            this.txtReadRecipient.Name = "txtReadRecipient";
            // 
            // chkReadRecipient
            // 
            resources.ApplyResources(this.chkReadRecipient, "chkReadRecipient");
            this.chkReadRecipient.Name = "chkReadRecipient";
            this.chkReadRecipient.UseVisualStyleBackColor = true;
            this.chkReadRecipient.CheckedChanged += new System.EventHandler(this.chkReadRecipient_CheckedChanged);
            // 
            // labelFrom
            // 
            resources.ApplyResources(this.labelFrom, "labelFrom");
            this.labelFrom.Name = "labelFrom";
            // 
            // txtFrom
            // 
            resources.ApplyResources(this.txtFrom, "txtFrom");
            this.txtFrom.Name = "txtFrom";
            // 
            // labelBcc
            // 
            resources.ApplyResources(this.labelBcc, "labelBcc");
            this.labelBcc.Name = "labelBcc";
            // 
            // txtBcc
            // 
            resources.ApplyResources(this.txtBcc, "txtBcc");
            this.txtBcc.Name = "txtBcc";
            // 
            // labelCc
            // 
            resources.ApplyResources(this.labelCc, "labelCc");
            this.labelCc.Name = "labelCc";
            // 
            // txtCc
            // 
            resources.ApplyResources(this.txtCc, "txtCc");
            this.txtCc.Name = "txtCc";
            // 
            // labelTo
            // 
            resources.ApplyResources(this.labelTo, "labelTo");
            this.labelTo.Name = "labelTo";
            // 
            // txtTo
            // 
            resources.ApplyResources(this.txtTo, "txtTo");
            this.txtTo.Name = "txtTo";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.groupBody);
            this.tabPage2.Controls.Add(this.label1);
            this.tabPage2.Controls.Add(this.cmbEncoding);
            this.tabPage2.Controls.Add(this.btnSubject);
            this.tabPage2.Controls.Add(this.labelSubject);
            this.tabPage2.Controls.Add(this.txtSubject);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // groupBody
            // 
            this.groupBody.Controls.Add(this.chkEmbedImages);
            this.groupBody.Controls.Add(this.btnEditBody);
            this.groupBody.Controls.Add(this.radioHtml);
            this.groupBody.Controls.Add(this.radioPlainText);
            resources.ApplyResources(this.groupBody, "groupBody");
            this.groupBody.Name = "groupBody";
            this.groupBody.TabStop = false;
            // 
            // chkEmbedImages
            // 
            resources.ApplyResources(this.chkEmbedImages, "chkEmbedImages");
            this.chkEmbedImages.Name = "chkEmbedImages";
            this.chkEmbedImages.UseVisualStyleBackColor = true;
            // 
            // btnEditBody
            // 
            resources.ApplyResources(this.btnEditBody, "btnEditBody");
            this.btnEditBody.Name = "btnEditBody";
            this.btnEditBody.UseVisualStyleBackColor = true;
            this.btnEditBody.Click += new System.EventHandler(this.btnEditBody_Click);
            // 
            // radioHtml
            // 
            resources.ApplyResources(this.radioHtml, "radioHtml");
            this.radioHtml.Name = "radioHtml";
            this.radioHtml.TabStop = true;
            this.radioHtml.UseVisualStyleBackColor = true;
            this.radioHtml.CheckedChanged += new System.EventHandler(this.radioHtml_CheckedChanged);
            // 
            // radioPlainText
            // 
            resources.ApplyResources(this.radioPlainText, "radioPlainText");
            this.radioPlainText.Name = "radioPlainText";
            this.radioPlainText.TabStop = true;
            this.radioPlainText.UseVisualStyleBackColor = true;
            this.radioPlainText.CheckedChanged += new System.EventHandler(this.radioPlainText_CheckedChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cmbEncoding
            // 
            this.cmbEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEncoding.FormattingEnabled = true;
            this.cmbEncoding.Items.AddRange(new object[] {
            resources.GetString("cmbEncoding.Items"),
            resources.GetString("cmbEncoding.Items1")});
            resources.ApplyResources(this.cmbEncoding, "cmbEncoding");
            this.cmbEncoding.Name = "cmbEncoding";
            // 
            // btnSubject
            // 
            resources.ApplyResources(this.btnSubject, "btnSubject");
            this.btnSubject.Name = "btnSubject";
            this.btnSubject.UseVisualStyleBackColor = true;
            // 
            // labelSubject
            // 
            resources.ApplyResources(this.labelSubject, "labelSubject");
            this.labelSubject.Name = "labelSubject";
            // 
            // txtSubject
            // 
            resources.ApplyResources(this.txtSubject, "txtSubject");
            this.txtSubject.Name = "txtSubject";
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.btnRemoveAtt);
            this.tabPage4.Controls.Add(this.btnAddAtt);
            this.tabPage4.Controls.Add(this.labelAtt);
            this.tabPage4.Controls.Add(this.gridAtt);
            this.tabPage4.Controls.Add(this.btnAttName);
            this.tabPage4.Controls.Add(this.labelAttachment);
            this.tabPage4.Controls.Add(this.txtAttName);
            resources.ApplyResources(this.tabPage4, "tabPage4");
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // btnRemoveAtt
            // 
            resources.ApplyResources(this.btnRemoveAtt, "btnRemoveAtt");
            this.btnRemoveAtt.Name = "btnRemoveAtt";
            this.btnRemoveAtt.UseVisualStyleBackColor = true;
            this.btnRemoveAtt.Click += new System.EventHandler(this.btnRemoveAtt_Click);
            // 
            // btnAddAtt
            // 
            resources.ApplyResources(this.btnAddAtt, "btnAddAtt");
            this.btnAddAtt.Name = "btnAddAtt";
            this.btnAddAtt.UseVisualStyleBackColor = true;
            this.btnAddAtt.Click += new System.EventHandler(this.btnAddAtt_Click);
            // 
            // labelAtt
            // 
            resources.ApplyResources(this.labelAtt, "labelAtt");
            this.labelAtt.Name = "labelAtt";
            // 
            // gridAtt
            // 
            this.gridAtt.AllowUserToAddRows = false;
            this.gridAtt.AllowUserToDeleteRows = false;
            this.gridAtt.AllowUserToResizeRows = false;
            resources.ApplyResources(this.gridAtt, "gridAtt");
            this.gridAtt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gridAtt.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridAtt.Name = "gridAtt";
            this.gridAtt.ReadOnly = true;
            this.gridAtt.RowHeadersVisible = false;
            this.gridAtt.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // btnAttName
            // 
            resources.ApplyResources(this.btnAttName, "btnAttName");
            this.btnAttName.Name = "btnAttName";
            this.btnAttName.UseVisualStyleBackColor = true;
            // 
            // labelAttachment
            // 
            resources.ApplyResources(this.labelAttachment, "labelAttachment");
            this.labelAttachment.Name = "labelAttachment";
            // 
            // txtAttName
            // 
            resources.ApplyResources(this.txtAttName, "txtAttName");
            this.txtAttName.Name = "txtAttName";
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.chkWaitForOutlook);
            this.tabPage5.Controls.Add(this.labelTestTo);
            this.tabPage5.Controls.Add(this.groupTest);
            this.tabPage5.Controls.Add(this.txtTestTo);
            this.tabPage5.Controls.Add(this.btnTest);
            this.tabPage5.Controls.Add(this.chkEmailSilent);
            this.tabPage5.Controls.Add(this.labelEmailEngine);
            this.tabPage5.Controls.Add(this.cmbEmail);
            this.tabPage5.Controls.Add(this.txtServer);
            this.tabPage5.Controls.Add(this.labelSMTPPort);
            this.tabPage5.Controls.Add(this.labelSMTPServer);
            this.tabPage5.Controls.Add(this.txtPort);
            this.tabPage5.Controls.Add(this.txtUserName);
            this.tabPage5.Controls.Add(this.labelSMTPSender);
            this.tabPage5.Controls.Add(this.labelSMTPUserName);
            this.tabPage5.Controls.Add(this.txtSenderAddres);
            this.tabPage5.Controls.Add(this.txtPassword);
            this.tabPage5.Controls.Add(this.labelSMTPPassword);
            resources.ApplyResources(this.tabPage5, "tabPage5");
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // chkWaitForOutlook
            // 
            resources.ApplyResources(this.chkWaitForOutlook, "chkWaitForOutlook");
            this.chkWaitForOutlook.Checked = true;
            this.chkWaitForOutlook.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkWaitForOutlook.Name = "chkWaitForOutlook";
            this.chkWaitForOutlook.UseVisualStyleBackColor = true;
            // 
            // labelTestTo
            // 
            resources.ApplyResources(this.labelTestTo, "labelTestTo");
            this.labelTestTo.Name = "labelTestTo";
            // 
            // groupTest
            // 
            resources.ApplyResources(this.groupTest, "groupTest");
            this.groupTest.Name = "groupTest";
            // 
            // txtTestTo
            // 
            resources.ApplyResources(this.txtTestTo, "txtTestTo");
            this.txtTestTo.Name = "txtTestTo";
            // 
            // btnTest
            // 
            resources.ApplyResources(this.btnTest, "btnTest");
            this.btnTest.Name = "btnTest";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // chkEmailSilent
            // 
            resources.ApplyResources(this.chkEmailSilent, "chkEmailSilent");
            this.chkEmailSilent.Name = "chkEmailSilent";
            this.chkEmailSilent.UseVisualStyleBackColor = true;
            // 
            // labelEmailEngine
            // 
            resources.ApplyResources(this.labelEmailEngine, "labelEmailEngine");
            this.labelEmailEngine.Name = "labelEmailEngine";
            // 
            // cmbEmail
            // 
            this.cmbEmail.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEmail.FormattingEnabled = true;
            this.cmbEmail.Items.AddRange(new object[] {
            resources.GetString("cmbEmail.Items"),
            resources.GetString("cmbEmail.Items1"),
            resources.GetString("cmbEmail.Items2")});
            resources.ApplyResources(this.cmbEmail, "cmbEmail");
            this.cmbEmail.Name = "cmbEmail";
            this.cmbEmail.SelectedIndexChanged += new System.EventHandler(this.cmbEmail_SelectedIndexChanged);
            // 
            // txtServer
            // 
            resources.ApplyResources(this.txtServer, "txtServer");
            this.txtServer.Name = "txtServer";
            // 
            // labelSMTPPort
            // 
            resources.ApplyResources(this.labelSMTPPort, "labelSMTPPort");
            this.labelSMTPPort.Name = "labelSMTPPort";
            // 
            // labelSMTPServer
            // 
            resources.ApplyResources(this.labelSMTPServer, "labelSMTPServer");
            this.labelSMTPServer.Name = "labelSMTPServer";
            // 
            // txtPort
            // 
            resources.ApplyResources(this.txtPort, "txtPort");
            this.txtPort.Name = "txtPort";
            this.txtPort.TextChanged += new System.EventHandler(this.txtPort_TextChanged);
            // 
            // txtUserName
            // 
            resources.ApplyResources(this.txtUserName, "txtUserName");
            this.txtUserName.Name = "txtUserName";
            // 
            // labelSMTPSender
            // 
            resources.ApplyResources(this.labelSMTPSender, "labelSMTPSender");
            this.labelSMTPSender.Name = "labelSMTPSender";
            // 
            // labelSMTPUserName
            // 
            resources.ApplyResources(this.labelSMTPUserName, "labelSMTPUserName");
            this.labelSMTPUserName.Name = "labelSMTPUserName";
            // 
            // txtSenderAddres
            // 
            resources.ApplyResources(this.txtSenderAddres, "txtSenderAddres");
            this.txtSenderAddres.Name = "txtSenderAddres";
            // 
            // txtPassword
            // 
            resources.ApplyResources(this.txtPassword, "txtPassword");
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // labelSMTPPassword
            // 
            resources.ApplyResources(this.labelSMTPPassword, "labelSMTPPassword");
            this.labelSMTPPassword.Name = "labelSMTPPassword";
            // 
            // variableExtensionSubject
            // 
            this.variableExtensionSubject.Button = this.btnSubject;
            this.variableExtensionSubject.TextBox = this.txtSubject;
            this.variableExtensionSubject.Variables = new string[] {
        "DATE",
        "TIME",
        "WSNAME",
        "NTUSER",
        "FILENAME",
        "FILEEXT"};
            this.variableExtensionSubject.VariableSeparator = '%';
            this.variableExtensionSubject.AddingCustomVariables += new System.EventHandler<NETCommon.CustomVariablesEventArgs>(this.variableExtensionSubject_AddingCustomVariables);
            // 
            // variableExtensionAttName
            // 
            this.variableExtensionAttName.Button = this.btnAttName;
            this.variableExtensionAttName.TextBox = this.txtAttName;
            this.variableExtensionAttName.Variables = new string[] {
        "DATE",
        "TIME",
        "WSNAME",
        "NTUSER",
        "ORIGNAME",
        "ORIGEXT"};
            this.variableExtensionAttName.VariableSeparator = '%';
            this.variableExtensionAttName.AddingCustomVariables += new System.EventHandler<NETCommon.CustomVariablesEventArgs>(this.variableExtensionAttName_AddingCustomVariables);
            // 
            // variableExtensionTo
            // 
            this.variableExtensionTo.Button = this.btnTo;
            this.variableExtensionTo.TextBox = this.txtTo;
            this.variableExtensionTo.Variables = new string[] {
        "DUMMY"};
            this.variableExtensionTo.VariableSeparator = '%';
            this.variableExtensionTo.AddingCustomVariables += new System.EventHandler<NETCommon.CustomVariablesEventArgs>(this.variableExtensionTo_AddingCustomVariables);
            // 
            // variableExtensionFrom
            // 
            this.variableExtensionFrom.Button = this.btnFrom;
            this.variableExtensionFrom.TextBox = this.txtFrom;
            this.variableExtensionFrom.Variables = new string[] {
        "DUMMY"};
            this.variableExtensionFrom.VariableSeparator = '%';
            this.variableExtensionFrom.AddingCustomVariables += new System.EventHandler<NETCommon.CustomVariablesEventArgs>(this.variableExtensionTo_AddingCustomVariables);
            // 
            // variableExtensionCc
            // 
            this.variableExtensionCc.Button = this.btnCC;
            this.variableExtensionCc.TextBox = this.txtCc;
            this.variableExtensionCc.Variables = new string[] {
        "DUMMY"};
            this.variableExtensionCc.VariableSeparator = '%';
            this.variableExtensionCc.AddingCustomVariables += new System.EventHandler<NETCommon.CustomVariablesEventArgs>(this.variableExtensionTo_AddingCustomVariables);
            // 
            // variableExtensionBcc
            // 
            this.variableExtensionBcc.Button = this.btnBcc;
            this.variableExtensionBcc.TextBox = this.txtBcc;
            this.variableExtensionBcc.Variables = new string[] {
        "DUMMY"};
            this.variableExtensionBcc.VariableSeparator = '%';
            this.variableExtensionBcc.AddingCustomVariables += new System.EventHandler<NETCommon.CustomVariablesEventArgs>(this.variableExtensionTo_AddingCustomVariables);
            // 
            // SettingsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.customTabControl1);
            this.Name = "SettingsControl";
            this.customTabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.groupBody.ResumeLayout(false);
            this.groupBody.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridAtt)).EndInit();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TextBox txtServer;
        private System.Windows.Forms.Label labelSMTPServer;
        private System.Windows.Forms.Label labelSMTPUserName;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.Label labelSMTPPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label labelSMTPSender;
        private System.Windows.Forms.TextBox txtSenderAddres;
        private System.Windows.Forms.Label labelSMTPPort;
        private System.Windows.Forms.TextBox txtPort;
        private NETCommon.UI.Controls.CustomTabControl customTabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TabPage tabPage5;

        private System.Windows.Forms.Label labelBcc;
        private System.Windows.Forms.TextBox txtBcc;
        private System.Windows.Forms.Label labelCc;
        private System.Windows.Forms.TextBox txtCc;
        private System.Windows.Forms.Label labelTo;
        private System.Windows.Forms.TextBox txtTo;

        private System.Windows.Forms.Button btnSubject;
        private System.Windows.Forms.Label labelSubject;
        private System.Windows.Forms.TextBox txtSubject;
        private NETCommon.VariableExtension variableExtensionSubject;
        private System.Windows.Forms.Label labelFrom;
        private System.Windows.Forms.TextBox txtFrom;

        private System.Windows.Forms.Button btnAttName;
        private System.Windows.Forms.Label labelAttachment;
        private System.Windows.Forms.TextBox txtAttName;
        private NETCommon.VariableExtension variableExtensionAttName;

        private System.Windows.Forms.Label labelEmailEngine;
        private System.Windows.Forms.ComboBox cmbEmail;
        private System.Windows.Forms.CheckBox chkEmailSilent;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbEncoding;

        private System.Windows.Forms.Button btnRemoveAtt;
        private System.Windows.Forms.Button btnAddAtt;
        private System.Windows.Forms.Label labelAtt;
        private NETCommon.DataAccessLayer.BasicDbGrid gridAtt;
        private System.Windows.Forms.Label labelTestTo;
        private NETCommon.UI.Controls.GroupHeaderControl groupTest;
        private System.Windows.Forms.TextBox txtTestTo;
        private System.Windows.Forms.Button btnTest;

        private System.Windows.Forms.GroupBox groupBody;
        private System.Windows.Forms.Button btnEditBody;
        private System.Windows.Forms.RadioButton radioHtml;
        private System.Windows.Forms.RadioButton radioPlainText;

        private System.Windows.Forms.TextBox txtReadRecipient;
        private System.Windows.Forms.CheckBox chkReadRecipient;

        private System.Windows.Forms.Button btnBcc;
        private System.Windows.Forms.Button btnCC;
        private System.Windows.Forms.Button btnTo;
        private System.Windows.Forms.Button btnFrom;

        private NETCommon.VariableExtension variableExtensionTo;
        private NETCommon.VariableExtension variableExtensionFrom;
        private NETCommon.VariableExtension variableExtensionCc;
        private NETCommon.VariableExtension variableExtensionBcc;
        private System.Windows.Forms.CheckBox chkEmbedImages;
        private System.Windows.Forms.CheckBox chkWaitForOutlook;
    }
}
