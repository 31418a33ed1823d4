namespace renteBex.Core.UI
{
	partial class GeneralSettingsForm
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneralSettingsForm));
			this.customTabControl1 = new NETCommon.UI.Controls.CustomTabControl();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.cmbTimeFormat = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.cmbDateFormat = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.groupHeaderControl9 = new NETCommon.UI.Controls.GroupHeaderControl();
			this.chkStopServiceOnError = new System.Windows.Forms.CheckBox();
			this.btnServiceConfiguration = new System.Windows.Forms.Button();
			this.chkAutoStartApp = new System.Windows.Forms.CheckBox();
			this.chkAutoStartProcessing = new System.Windows.Forms.CheckBox();
			this.groupHeaderControl3 = new NETCommon.UI.Controls.GroupHeaderControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.chkEnableLog = new System.Windows.Forms.CheckBox();
			this.btnOpenLog = new System.Windows.Forms.Button();
			this.btnOpenStat = new System.Windows.Forms.Button();
			this.btnLogFolder = new System.Windows.Forms.Button();
			this.txtLogFolder = new System.Windows.Forms.TextBox();
			this.groupHeaderControl2 = new NETCommon.UI.Controls.GroupHeaderControl();
			this.btnStationeryFolder = new System.Windows.Forms.Button();
			this.txtStationeryFolder = new System.Windows.Forms.TextBox();
			this.groupHeaderControl1 = new NETCommon.UI.Controls.GroupHeaderControl();
			this.pageEmail = new System.Windows.Forms.TabPage();
			this.label6 = new System.Windows.Forms.Label();
			this.txtTestFrom = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.groupHeaderControl5 = new NETCommon.UI.Controls.GroupHeaderControl();
			this.txtTestTo = new System.Windows.Forms.TextBox();
			this.btnTest = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.txtSMTPPassword = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtSMTPUser = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtSMTPPort = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtSMTPServer = new System.Windows.Forms.TextBox();
			this.groupHeaderControl4 = new NETCommon.UI.Controls.GroupHeaderControl();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.commonAboutControl1 = new NETCommon.UI.Controls.CommonAboutControl();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.fileFolderBrowserExtension1 = new NETCommon.FileFolderBrowserExtension();
			this.fileFolderBrowserExtension2 = new NETCommon.FileFolderBrowserExtension();
			this.btnExportSettings = new System.Windows.Forms.Button();
			this.btnImportSettings = new System.Windows.Forms.Button();
			this.chkDebugLog = new System.Windows.Forms.CheckBox();
			this.customTabControl1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.pageEmail.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.SuspendLayout();
			// 
			// customTabControl1
			// 
			this.customTabControl1.Controls.Add(this.tabPage2);
			this.customTabControl1.Controls.Add(this.tabPage1);
			this.customTabControl1.Controls.Add(this.pageEmail);
			this.customTabControl1.Controls.Add(this.tabPage3);
			resources.ApplyResources(this.customTabControl1, "customTabControl1");
			this.customTabControl1.Name = "customTabControl1";
			this.customTabControl1.SelectedIndex = 0;
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.cmbTimeFormat);
			this.tabPage2.Controls.Add(this.label7);
			this.tabPage2.Controls.Add(this.cmbDateFormat);
			this.tabPage2.Controls.Add(this.label8);
			this.tabPage2.Controls.Add(this.groupHeaderControl9);
			this.tabPage2.Controls.Add(this.chkStopServiceOnError);
			this.tabPage2.Controls.Add(this.btnServiceConfiguration);
			this.tabPage2.Controls.Add(this.chkAutoStartApp);
			this.tabPage2.Controls.Add(this.chkAutoStartProcessing);
			this.tabPage2.Controls.Add(this.groupHeaderControl3);
			resources.ApplyResources(this.tabPage2, "tabPage2");
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// cmbTimeFormat
			// 
			this.cmbTimeFormat.FormattingEnabled = true;
			this.cmbTimeFormat.Items.AddRange(new object[] {
            resources.GetString("cmbTimeFormat.Items"),
            resources.GetString("cmbTimeFormat.Items1")});
			resources.ApplyResources(this.cmbTimeFormat, "cmbTimeFormat");
			this.cmbTimeFormat.Name = "cmbTimeFormat";
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// cmbDateFormat
			// 
			this.cmbDateFormat.FormattingEnabled = true;
			this.cmbDateFormat.Items.AddRange(new object[] {
            resources.GetString("cmbDateFormat.Items"),
            resources.GetString("cmbDateFormat.Items1"),
            resources.GetString("cmbDateFormat.Items2"),
            resources.GetString("cmbDateFormat.Items3"),
            resources.GetString("cmbDateFormat.Items4")});
			resources.ApplyResources(this.cmbDateFormat, "cmbDateFormat");
			this.cmbDateFormat.Name = "cmbDateFormat";
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// groupHeaderControl9
			// 
			resources.ApplyResources(this.groupHeaderControl9, "groupHeaderControl9");
			this.groupHeaderControl9.Name = "groupHeaderControl9";
			// 
			// chkStopServiceOnError
			// 
			resources.ApplyResources(this.chkStopServiceOnError, "chkStopServiceOnError");
			this.chkStopServiceOnError.Name = "chkStopServiceOnError";
			this.chkStopServiceOnError.UseVisualStyleBackColor = true;
			// 
			// btnServiceConfiguration
			// 
			resources.ApplyResources(this.btnServiceConfiguration, "btnServiceConfiguration");
			this.btnServiceConfiguration.Name = "btnServiceConfiguration";
			this.btnServiceConfiguration.UseVisualStyleBackColor = true;
			this.btnServiceConfiguration.Click += new System.EventHandler(this.btnServiceConfiguration_Click);
			// 
			// chkAutoStartApp
			// 
			resources.ApplyResources(this.chkAutoStartApp, "chkAutoStartApp");
			this.chkAutoStartApp.Name = "chkAutoStartApp";
			this.chkAutoStartApp.UseVisualStyleBackColor = true;
			// 
			// chkAutoStartProcessing
			// 
			resources.ApplyResources(this.chkAutoStartProcessing, "chkAutoStartProcessing");
			this.chkAutoStartProcessing.Name = "chkAutoStartProcessing";
			this.chkAutoStartProcessing.UseVisualStyleBackColor = true;
			// 
			// groupHeaderControl3
			// 
			resources.ApplyResources(this.groupHeaderControl3, "groupHeaderControl3");
			this.groupHeaderControl3.Name = "groupHeaderControl3";
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.chkDebugLog);
			this.tabPage1.Controls.Add(this.chkEnableLog);
			this.tabPage1.Controls.Add(this.btnOpenLog);
			this.tabPage1.Controls.Add(this.btnOpenStat);
			this.tabPage1.Controls.Add(this.btnLogFolder);
			this.tabPage1.Controls.Add(this.txtLogFolder);
			this.tabPage1.Controls.Add(this.groupHeaderControl2);
			this.tabPage1.Controls.Add(this.btnStationeryFolder);
			this.tabPage1.Controls.Add(this.txtStationeryFolder);
			this.tabPage1.Controls.Add(this.groupHeaderControl1);
			resources.ApplyResources(this.tabPage1, "tabPage1");
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// chkEnableLog
			// 
			resources.ApplyResources(this.chkEnableLog, "chkEnableLog");
			this.chkEnableLog.Name = "chkEnableLog";
			this.chkEnableLog.UseVisualStyleBackColor = true;
			this.chkEnableLog.CheckedChanged += new System.EventHandler(this.chkEnableLog_CheckedChanged);
			// 
			// btnOpenLog
			// 
			resources.ApplyResources(this.btnOpenLog, "btnOpenLog");
			this.btnOpenLog.Name = "btnOpenLog";
			this.btnOpenLog.UseVisualStyleBackColor = true;
			this.btnOpenLog.Click += new System.EventHandler(this.btnOpenLog_Click);
			// 
			// btnOpenStat
			// 
			resources.ApplyResources(this.btnOpenStat, "btnOpenStat");
			this.btnOpenStat.Name = "btnOpenStat";
			this.btnOpenStat.UseVisualStyleBackColor = true;
			this.btnOpenStat.Click += new System.EventHandler(this.btnOpenStat_Click);
			// 
			// btnLogFolder
			// 
			resources.ApplyResources(this.btnLogFolder, "btnLogFolder");
			this.btnLogFolder.Name = "btnLogFolder";
			this.btnLogFolder.UseVisualStyleBackColor = true;
			// 
			// txtLogFolder
			// 
			resources.ApplyResources(this.txtLogFolder, "txtLogFolder");
			this.txtLogFolder.Name = "txtLogFolder";
			// 
			// groupHeaderControl2
			// 
			resources.ApplyResources(this.groupHeaderControl2, "groupHeaderControl2");
			this.groupHeaderControl2.Name = "groupHeaderControl2";
			// 
			// btnStationeryFolder
			// 
			resources.ApplyResources(this.btnStationeryFolder, "btnStationeryFolder");
			this.btnStationeryFolder.Name = "btnStationeryFolder";
			this.btnStationeryFolder.UseVisualStyleBackColor = true;
			// 
			// txtStationeryFolder
			// 
			resources.ApplyResources(this.txtStationeryFolder, "txtStationeryFolder");
			this.txtStationeryFolder.Name = "txtStationeryFolder";
			// 
			// groupHeaderControl1
			// 
			resources.ApplyResources(this.groupHeaderControl1, "groupHeaderControl1");
			this.groupHeaderControl1.Name = "groupHeaderControl1";
			// 
			// pageEmail
			// 
			this.pageEmail.Controls.Add(this.label6);
			this.pageEmail.Controls.Add(this.txtTestFrom);
			this.pageEmail.Controls.Add(this.label5);
			this.pageEmail.Controls.Add(this.groupHeaderControl5);
			this.pageEmail.Controls.Add(this.txtTestTo);
			this.pageEmail.Controls.Add(this.btnTest);
			this.pageEmail.Controls.Add(this.label4);
			this.pageEmail.Controls.Add(this.txtSMTPPassword);
			this.pageEmail.Controls.Add(this.label3);
			this.pageEmail.Controls.Add(this.txtSMTPUser);
			this.pageEmail.Controls.Add(this.label2);
			this.pageEmail.Controls.Add(this.txtSMTPPort);
			this.pageEmail.Controls.Add(this.label1);
			this.pageEmail.Controls.Add(this.txtSMTPServer);
			this.pageEmail.Controls.Add(this.groupHeaderControl4);
			resources.ApplyResources(this.pageEmail, "pageEmail");
			this.pageEmail.Name = "pageEmail";
			this.pageEmail.UseVisualStyleBackColor = true;
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// txtTestFrom
			// 
			resources.ApplyResources(this.txtTestFrom, "txtTestFrom");
			this.txtTestFrom.Name = "txtTestFrom";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// groupHeaderControl5
			// 
			resources.ApplyResources(this.groupHeaderControl5, "groupHeaderControl5");
			this.groupHeaderControl5.Name = "groupHeaderControl5";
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
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// txtSMTPPassword
			// 
			resources.ApplyResources(this.txtSMTPPassword, "txtSMTPPassword");
			this.txtSMTPPassword.Name = "txtSMTPPassword";
			this.txtSMTPPassword.UseSystemPasswordChar = true;
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// txtSMTPUser
			// 
			resources.ApplyResources(this.txtSMTPUser, "txtSMTPUser");
			this.txtSMTPUser.Name = "txtSMTPUser";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// txtSMTPPort
			// 
			resources.ApplyResources(this.txtSMTPPort, "txtSMTPPort");
			this.txtSMTPPort.Name = "txtSMTPPort";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// txtSMTPServer
			// 
			resources.ApplyResources(this.txtSMTPServer, "txtSMTPServer");
			this.txtSMTPServer.Name = "txtSMTPServer";
			// 
			// groupHeaderControl4
			// 
			resources.ApplyResources(this.groupHeaderControl4, "groupHeaderControl4");
			this.groupHeaderControl4.Name = "groupHeaderControl4";
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.commonAboutControl1);
			resources.ApplyResources(this.tabPage3, "tabPage3");
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// commonAboutControl1
			// 
			resources.ApplyResources(this.commonAboutControl1, "commonAboutControl1");
			this.commonAboutControl1.Name = "commonAboutControl1";
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// fileFolderBrowserExtension1
			// 
			this.fileFolderBrowserExtension1.Button = this.btnStationeryFolder;
			this.fileFolderBrowserExtension1.Filter = "";
			this.fileFolderBrowserExtension1.TextBox = this.txtStationeryFolder;
			this.fileFolderBrowserExtension1.Type = NETCommon.FileFolderBrowserExtensionType.FolderModern;
			this.fileFolderBrowserExtension1.FileFolderSelected += new System.EventHandler(this.fileFolderBrowserExtension1_FileFolderSelected);
			// 
			// fileFolderBrowserExtension2
			// 
			this.fileFolderBrowserExtension2.Button = this.btnLogFolder;
			this.fileFolderBrowserExtension2.Filter = "";
			this.fileFolderBrowserExtension2.TextBox = this.txtLogFolder;
			this.fileFolderBrowserExtension2.Type = NETCommon.FileFolderBrowserExtensionType.FolderModern;
			// 
			// btnExportSettings
			// 
			resources.ApplyResources(this.btnExportSettings, "btnExportSettings");
			this.btnExportSettings.Name = "btnExportSettings";
			this.btnExportSettings.UseVisualStyleBackColor = true;
			this.btnExportSettings.Click += new System.EventHandler(this.btnExportSettings_Click);
			// 
			// btnImportSettings
			// 
			resources.ApplyResources(this.btnImportSettings, "btnImportSettings");
			this.btnImportSettings.Name = "btnImportSettings";
			this.btnImportSettings.UseVisualStyleBackColor = true;
			this.btnImportSettings.Click += new System.EventHandler(this.btnImportSettings_Click);
			// 
			// chkDebugLog
			// 
			resources.ApplyResources(this.chkDebugLog, "chkDebugLog");
			this.chkDebugLog.Name = "chkDebugLog";
			this.chkDebugLog.UseVisualStyleBackColor = true;
			// 
			// GeneralSettingsForm
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnImportSettings);
			this.Controls.Add(this.btnExportSettings);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.customTabControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GeneralSettingsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.customTabControl1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.pageEmail.ResumeLayout(false);
			this.pageEmail.PerformLayout();
			this.tabPage3.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
