namespace renteBex.UI
{
    partial class FolderForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FolderForm));
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.chkEnabled = new System.Windows.Forms.CheckBox();
            this.customTabControl1 = new NETCommon.UI.Controls.CustomTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panelDeleteOldArchive = new System.Windows.Forms.Panel();
            this.chkDeleteOldArchiveFiles = new System.Windows.Forms.CheckBox();
            this.labelDays = new System.Windows.Forms.Label();
            this.updDeleteOldArchiveFilesDays = new System.Windows.Forms.NumericUpDown();
            this.chkArchiveFolder = new System.Windows.Forms.CheckBox();
            this.chkGeneralOutputFolder = new System.Windows.Forms.CheckBox();
            this.btnOutputFolder = new System.Windows.Forms.Button();
            this.txtOutputFolder = new System.Windows.Forms.TextBox();
            this.panelPdfa = new System.Windows.Forms.Panel();
            this.panelZugferd = new System.Windows.Forms.Panel();
            this.panelZugferdOptions = new System.Windows.Forms.Panel();
            this.cmbZugferdLevel = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.btnAttachments = new System.Windows.Forms.Button();
            this.chkDeleteZugferdFile = new System.Windows.Forms.CheckBox();
            this.btnZugferd = new System.Windows.Forms.Button();
            this.txtZugferdXML = new System.Windows.Forms.TextBox();
            this.rFixZugferd = new System.Windows.Forms.RadioButton();
            this.chkZugferd = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.labelPdfAResolution = new System.Windows.Forms.Label();
            this.cmbPdfAImageRes = new System.Windows.Forms.ComboBox();
            this.chkPdfAConvertToImageIfFail = new System.Windows.Forms.CheckBox();
            this.cmbPdfALevel = new System.Windows.Forms.ComboBox();
            this.btnConvertStatFiles = new System.Windows.Forms.Button();
            this.btnOpenStatFolder = new System.Windows.Forms.Button();
            this.chkPDFA = new System.Windows.Forms.CheckBox();
            this.groupHeaderControl8 = new NETCommon.UI.Controls.GroupHeaderControl();
            this.chkSubfolders = new System.Windows.Forms.CheckBox();
            this.groupHeaderControl4 = new NETCommon.UI.Controls.GroupHeaderControl();
            this.txtFolderName = new System.Windows.Forms.TextBox();
            this.groupHeaderControl3 = new NETCommon.UI.Controls.GroupHeaderControl();
            this.groupHeaderControl1 = new NETCommon.UI.Controls.GroupHeaderControl();
            this.btnErrorFolder = new System.Windows.Forms.Button();
            this.txtErrorFolder = new System.Windows.Forms.TextBox();
            this.btnArchiveFolder = new System.Windows.Forms.Button();
            this.txtArchiveFolder = new System.Windows.Forms.TextBox();
            this.btnFolderPath = new System.Windows.Forms.Button();
            this.txtFolderPath = new System.Windows.Forms.TextBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.actionSettingsControl1 = new renteBex.Core.UI.ActionSettingsControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.txtNrCopiesPrefix = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.chkStopAfterFirstError = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbFileTypes = new System.Windows.Forms.ComboBox();
            this.groupHeaderControl6 = new NETCommon.UI.Controls.GroupHeaderControl();
            this.chkDeleteBatchPages = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmdErrorAction = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbProcessAction = new System.Windows.Forms.ComboBox();
            this.groupHeaderControl5 = new NETCommon.UI.Controls.GroupHeaderControl();
            this.pageEmail = new System.Windows.Forms.TabPage();
            this.chkAttachXML = new System.Windows.Forms.CheckBox();
            this.btnBody = new System.Windows.Forms.Button();
            this.btnSubject = new System.Windows.Forms.Button();
            this.chkAttachLog = new System.Windows.Forms.CheckBox();
            this.chkAttachDocument = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.txtBody = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtSubject = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtEmailTo = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtEmailFrom = new System.Windows.Forms.TextBox();
            this.chkSendErrorEmail = new System.Windows.Forms.CheckBox();
            this.groupHeaderControl7 = new NETCommon.UI.Controls.GroupHeaderControl();
            this.fdInput = new NETCommon.FileFolderBrowserExtension();
            this.fdArchive = new NETCommon.FileFolderBrowserExtension();
            this.fdError = new NETCommon.FileFolderBrowserExtension();
            this.varSubject = new NETCommon.VariableExtension();
            this.varBody = new NETCommon.VariableExtension();
            this.fileFolderBrowserExtension1 = new NETCommon.FileFolderBrowserExtension();
            this.fileFolderBrowserExtension2 = new NETCommon.FileFolderBrowserExtension();
            this.customTabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panelDeleteOldArchive.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.updDeleteOldArchiveFilesDays)).BeginInit();
            this.panelPdfa.SuspendLayout();
            this.panelZugferd.SuspendLayout();
            this.panelZugferdOptions.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.pageEmail.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // chkEnabled
            // 
            resources.ApplyResources(this.chkEnabled, "chkEnabled");
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.UseVisualStyleBackColor = true;
            // 
            // customTabControl1
            // 
            resources.ApplyResources(this.customTabControl1, "customTabControl1");
            this.customTabControl1.Controls.Add(this.tabPage1);
            this.customTabControl1.Controls.Add(this.tabPage3);
            this.customTabControl1.Controls.Add(this.tabPage2);
            this.customTabControl1.Controls.Add(this.pageEmail);
            this.customTabControl1.Name = "customTabControl1";
            this.customTabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Controls.Add(this.panelDeleteOldArchive);
            this.tabPage1.Controls.Add(this.chkArchiveFolder);
            this.tabPage1.Controls.Add(this.chkGeneralOutputFolder);
            this.tabPage1.Controls.Add(this.btnOutputFolder);
            this.tabPage1.Controls.Add(this.txtOutputFolder);
            this.tabPage1.Controls.Add(this.panelPdfa);
            this.tabPage1.Controls.Add(this.chkPDFA);
            this.tabPage1.Controls.Add(this.groupHeaderControl8);
            this.tabPage1.Controls.Add(this.chkSubfolders);
            this.tabPage1.Controls.Add(this.groupHeaderControl4);
            this.tabPage1.Controls.Add(this.txtFolderName);
            this.tabPage1.Controls.Add(this.groupHeaderControl3);
            this.tabPage1.Controls.Add(this.groupHeaderControl1);
            this.tabPage1.Controls.Add(this.btnErrorFolder);
            this.tabPage1.Controls.Add(this.txtErrorFolder);
            this.tabPage1.Controls.Add(this.btnArchiveFolder);
            this.tabPage1.Controls.Add(this.txtArchiveFolder);
            this.tabPage1.Controls.Add(this.btnFolderPath);
            this.tabPage1.Controls.Add(this.txtFolderPath);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // panelDeleteOldArchive
            // 
            resources.ApplyResources(this.panelDeleteOldArchive, "panelDeleteOldArchive");
            this.panelDeleteOldArchive.Controls.Add(this.chkDeleteOldArchiveFiles);
            this.panelDeleteOldArchive.Controls.Add(this.labelDays);
            this.panelDeleteOldArchive.Controls.Add(this.updDeleteOldArchiveFilesDays);
            this.panelDeleteOldArchive.Name = "panelDeleteOldArchive";
            // 
            // chkDeleteOldArchiveFiles
            // 
            resources.ApplyResources(this.chkDeleteOldArchiveFiles, "chkDeleteOldArchiveFiles");
            this.chkDeleteOldArchiveFiles.Name = "chkDeleteOldArchiveFiles";
            this.chkDeleteOldArchiveFiles.UseVisualStyleBackColor = true;
            this.chkDeleteOldArchiveFiles.CheckedChanged += new System.EventHandler(this.chkDeleteOldArchiveFiles_CheckedChanged);
            // 
            // labelDays
            // 
            resources.ApplyResources(this.labelDays, "labelDays");
            this.labelDays.Name = "labelDays";
            // 
            // updDeleteOldArchiveFilesDays
            // 
            resources.ApplyResources(this.updDeleteOldArchiveFilesDays, "updDeleteOldArchiveFilesDays");
            this.updDeleteOldArchiveFilesDays.Maximum = new decimal(new int[] {
            3650,
            0,
            0,
            0});
            this.updDeleteOldArchiveFilesDays.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.updDeleteOldArchiveFilesDays.Name = "updDeleteOldArchiveFilesDays";
            this.updDeleteOldArchiveFilesDays.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // chkArchiveFolder
            // 
            resources.ApplyResources(this.chkArchiveFolder, "chkArchiveFolder");
            this.chkArchiveFolder.Name = "chkArchiveFolder";
            this.chkArchiveFolder.UseVisualStyleBackColor = true;
            this.chkArchiveFolder.CheckedChanged += new System.EventHandler(this.chkArchiveFolder_CheckedChanged);
            // 
            // chkGeneralOutputFolder
            // 
            resources.ApplyResources(this.chkGeneralOutputFolder, "chkGeneralOutputFolder");
            this.chkGeneralOutputFolder.Name = "chkGeneralOutputFolder";
            this.chkGeneralOutputFolder.UseVisualStyleBackColor = true;
            this.chkGeneralOutputFolder.CheckedChanged += new System.EventHandler(this.chkGeneralOutputFolder_CheckedChanged);
            // 
            // btnOutputFolder
            // 
            resources.ApplyResources(this.btnOutputFolder, "btnOutputFolder");
            this.btnOutputFolder.Name = "btnOutputFolder";
            this.btnOutputFolder.UseVisualStyleBackColor = true;
            // 
            // txtOutputFolder
            // 
            resources.ApplyResources(this.txtOutputFolder, "txtOutputFolder");
            this.txtOutputFolder.Name = "txtOutputFolder";
            // 
            // panelPdfa
            // 
            resources.ApplyResources(this.panelPdfa, "panelPdfa");
            this.panelPdfa.Controls.Add(this.panelZugferd);
            this.panelPdfa.Controls.Add(this.label10);
            this.panelPdfa.Controls.Add(this.labelPdfAResolution);
            this.panelPdfa.Controls.Add(this.cmbPdfAImageRes);
            this.panelPdfa.Controls.Add(this.chkPdfAConvertToImageIfFail);
            this.panelPdfa.Controls.Add(this.cmbPdfALevel);
            this.panelPdfa.Controls.Add(this.btnConvertStatFiles);
            this.panelPdfa.Controls.Add(this.btnOpenStatFolder);
            this.panelPdfa.Name = "panelPdfa";
            // 
            // panelZugferd
            // 
            resources.ApplyResources(this.panelZugferd, "panelZugferd");
            this.panelZugferd.Controls.Add(this.panelZugferdOptions);
            this.panelZugferd.Controls.Add(this.chkZugferd);
            this.panelZugferd.Name = "panelZugferd";
            // 
            // panelZugferdOptions
            // 
            resources.ApplyResources(this.panelZugferdOptions, "panelZugferdOptions");
            this.panelZugferdOptions.Controls.Add(this.cmbZugferdLevel);
            this.panelZugferdOptions.Controls.Add(this.label12);
            this.panelZugferdOptions.Controls.Add(this.btnAttachments);
            this.panelZugferdOptions.Controls.Add(this.chkDeleteZugferdFile);
            this.panelZugferdOptions.Controls.Add(this.btnZugferd);
            this.panelZugferdOptions.Controls.Add(this.txtZugferdXML);
            this.panelZugferdOptions.Controls.Add(this.rFixZugferd);
            this.panelZugferdOptions.Name = "panelZugferdOptions";
            // 
            // cmbZugferdLevel
            // 
            resources.ApplyResources(this.cmbZugferdLevel, "cmbZugferdLevel");
            this.cmbZugferdLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbZugferdLevel.FormattingEnabled = true;
            this.cmbZugferdLevel.Items.AddRange(new object[] {
            resources.GetString("cmbZugferdLevel.Items"),
            resources.GetString("cmbZugferdLevel.Items1"),
            resources.GetString("cmbZugferdLevel.Items2")});
            this.cmbZugferdLevel.Name = "cmbZugferdLevel";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // btnAttachments
            // 
            resources.ApplyResources(this.btnAttachments, "btnAttachments");
            this.btnAttachments.Name = "btnAttachments";
            this.btnAttachments.UseVisualStyleBackColor = true;
            this.btnAttachments.Click += new System.EventHandler(this.btnAttachments_Click);
            // 
            // chkDeleteZugferdFile
            // 
            resources.ApplyResources(this.chkDeleteZugferdFile, "chkDeleteZugferdFile");
            this.chkDeleteZugferdFile.Name = "chkDeleteZugferdFile";
            this.chkDeleteZugferdFile.UseVisualStyleBackColor = true;
            // 
            // btnZugferd
            // 
            resources.ApplyResources(this.btnZugferd, "btnZugferd");
            this.btnZugferd.Name = "btnZugferd";
            this.btnZugferd.UseVisualStyleBackColor = true;
            // 
            // txtZugferdXML
            // 
            resources.ApplyResources(this.txtZugferdXML, "txtZugferdXML");
            this.txtZugferdXML.Name = "txtZugferdXML";
            // 
            // rFixZugferd
            // 
            resources.ApplyResources(this.rFixZugferd, "rFixZugferd");
            this.rFixZugferd.Checked = true;
            this.rFixZugferd.Name = "rFixZugferd";
            this.rFixZugferd.TabStop = true;
            this.rFixZugferd.UseVisualStyleBackColor = true;
            // 
            // chkZugferd
            // 
            resources.ApplyResources(this.chkZugferd, "chkZugferd");
            this.chkZugferd.Name = "chkZugferd";
            this.chkZugferd.UseVisualStyleBackColor = true;
            this.chkZugferd.CheckedChanged += new System.EventHandler(this.chkZugferd_CheckedChanged);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // labelPdfAResolution
            // 
            resources.ApplyResources(this.labelPdfAResolution, "labelPdfAResolution");
            this.labelPdfAResolution.Name = "labelPdfAResolution";
            // 
            // cmbPdfAImageRes
            // 
            resources.ApplyResources(this.cmbPdfAImageRes, "cmbPdfAImageRes");
            this.cmbPdfAImageRes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPdfAImageRes.FormattingEnabled = true;
            this.cmbPdfAImageRes.Items.AddRange(new object[] {
            resources.GetString("cmbPdfAImageRes.Items"),
            resources.GetString("cmbPdfAImageRes.Items1"),
            resources.GetString("cmbPdfAImageRes.Items2")});
            this.cmbPdfAImageRes.Name = "cmbPdfAImageRes";
            // 
            // chkPdfAConvertToImageIfFail
            // 
            resources.ApplyResources(this.chkPdfAConvertToImageIfFail, "chkPdfAConvertToImageIfFail");
            this.chkPdfAConvertToImageIfFail.Name = "chkPdfAConvertToImageIfFail";
            this.chkPdfAConvertToImageIfFail.UseVisualStyleBackColor = true;
            this.chkPdfAConvertToImageIfFail.CheckedChanged += new System.EventHandler(this.chkPdfAConvertToImageIfFail_CheckedChanged);
            // 
            // cmbPdfALevel
            // 
            resources.ApplyResources(this.cmbPdfALevel, "cmbPdfALevel");
            this.cmbPdfALevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPdfALevel.FormattingEnabled = true;
            this.cmbPdfALevel.Items.AddRange(new object[] {
            resources.GetString("cmbPdfALevel.Items"),
            resources.GetString("cmbPdfALevel.Items1")});
            this.cmbPdfALevel.Name = "cmbPdfALevel";
            this.cmbPdfALevel.SelectedIndexChanged += new System.EventHandler(this.cmbPdfALevel_SelectedIndexChanged);
            // 
            // btnConvertStatFiles
            // 
            resources.ApplyResources(this.btnConvertStatFiles, "btnConvertStatFiles");
            this.btnConvertStatFiles.Name = "btnConvertStatFiles";
            this.btnConvertStatFiles.UseVisualStyleBackColor = true;
            this.btnConvertStatFiles.Click += new System.EventHandler(this.btnConvertStatFiles_Click);
            // 
            // btnOpenStatFolder
            // 
            resources.ApplyResources(this.btnOpenStatFolder, "btnOpenStatFolder");
            this.btnOpenStatFolder.Name = "btnOpenStatFolder";
            this.btnOpenStatFolder.UseVisualStyleBackColor = true;
            this.btnOpenStatFolder.Click += new System.EventHandler(this.btnOpenStatFolder_Click);
            // 
            // chkPDFA
            // 
            resources.ApplyResources(this.chkPDFA, "chkPDFA");
            this.chkPDFA.Name = "chkPDFA";
            this.chkPDFA.UseVisualStyleBackColor = true;
            this.chkPDFA.CheckedChanged += new System.EventHandler(this.chkPDFA_CheckedChanged);
            // 
            // groupHeaderControl8
            // 
            resources.ApplyResources(this.groupHeaderControl8, "groupHeaderControl8");
            this.groupHeaderControl8.Name = "groupHeaderControl8";
            // 
            // chkSubfolders
            // 
            resources.ApplyResources(this.chkSubfolders, "chkSubfolders");
            this.chkSubfolders.Name = "chkSubfolders";
            this.chkSubfolders.UseVisualStyleBackColor = true;
            // 
            // groupHeaderControl4
            // 
            resources.ApplyResources(this.groupHeaderControl4, "groupHeaderControl4");
            this.groupHeaderControl4.Name = "groupHeaderControl4";
            // 
            // txtFolderName
            // 
            resources.ApplyResources(this.txtFolderName, "txtFolderName");
            this.txtFolderName.Name = "txtFolderName";
            // 
            // groupHeaderControl3
            // 
            resources.ApplyResources(this.groupHeaderControl3, "groupHeaderControl3");
            this.groupHeaderControl3.Name = "groupHeaderControl3";
            // 
            // groupHeaderControl1
            // 
            resources.ApplyResources(this.groupHeaderControl1, "groupHeaderControl1");
            this.groupHeaderControl1.Name = "groupHeaderControl1";
            // 
            // btnErrorFolder
            // 
            resources.ApplyResources(this.btnErrorFolder, "btnErrorFolder");
            this.btnErrorFolder.Name = "btnErrorFolder";
            this.btnErrorFolder.UseVisualStyleBackColor = true;
            // 
            // txtErrorFolder
            // 
            resources.ApplyResources(this.txtErrorFolder, "txtErrorFolder");
            this.txtErrorFolder.Name = "txtErrorFolder";
            // 
            // btnArchiveFolder
            // 
            resources.ApplyResources(this.btnArchiveFolder, "btnArchiveFolder");
            this.btnArchiveFolder.Name = "btnArchiveFolder";
            this.btnArchiveFolder.UseVisualStyleBackColor = true;
            // 
            // txtArchiveFolder
            // 
            resources.ApplyResources(this.txtArchiveFolder, "txtArchiveFolder");
            this.txtArchiveFolder.Name = "txtArchiveFolder";
            // 
            // btnFolderPath
            // 
            resources.ApplyResources(this.btnFolderPath, "btnFolderPath");
            this.btnFolderPath.Name = "btnFolderPath";
            this.btnFolderPath.UseVisualStyleBackColor = true;
            // 
            // txtFolderPath
            // 
            resources.ApplyResources(this.txtFolderPath, "txtFolderPath");
            this.txtFolderPath.Name = "txtFolderPath";
            // 
            // tabPage3
            // 
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.Controls.Add(this.actionSettingsControl1);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // actionSettingsControl1
            // 
            resources.ApplyResources(this.actionSettingsControl1, "actionSettingsControl1");
            this.actionSettingsControl1.IgnoreStationeryAction = false;
            this.actionSettingsControl1.IsServer = false;
            this.actionSettingsControl1.LoadDefaultActions = true;
            this.actionSettingsControl1.Name = "actionSettingsControl1";
            // 
            // tabPage2
            // 
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Controls.Add(this.txtNrCopiesPrefix);
            this.tabPage2.Controls.Add(this.label11);
            this.tabPage2.Controls.Add(this.chkStopAfterFirstError);
            this.tabPage2.Controls.Add(this.label3);
            this.tabPage2.Controls.Add(this.cmbFileTypes);
            this.tabPage2.Controls.Add(this.groupHeaderControl6);
            this.tabPage2.Controls.Add(this.chkDeleteBatchPages);
            this.tabPage2.Controls.Add(this.label2);
            this.tabPage2.Controls.Add(this.cmdErrorAction);
            this.tabPage2.Controls.Add(this.label1);
            this.tabPage2.Controls.Add(this.cmbProcessAction);
            this.tabPage2.Controls.Add(this.groupHeaderControl5);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // txtNrCopiesPrefix
            // 
            resources.ApplyResources(this.txtNrCopiesPrefix, "txtNrCopiesPrefix");
            this.txtNrCopiesPrefix.Name = "txtNrCopiesPrefix";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // chkStopAfterFirstError
            // 
            resources.ApplyResources(this.chkStopAfterFirstError, "chkStopAfterFirstError");
            this.chkStopAfterFirstError.Name = "chkStopAfterFirstError";
            this.chkStopAfterFirstError.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // cmbFileTypes
            // 
            resources.ApplyResources(this.cmbFileTypes, "cmbFileTypes");
            this.cmbFileTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFileTypes.FormattingEnabled = true;
            this.cmbFileTypes.Items.AddRange(new object[] {
            resources.GetString("cmbFileTypes.Items"),
            resources.GetString("cmbFileTypes.Items1")});
            this.cmbFileTypes.Name = "cmbFileTypes";
            // 
            // groupHeaderControl6
            // 
            resources.ApplyResources(this.groupHeaderControl6, "groupHeaderControl6");
            this.groupHeaderControl6.Name = "groupHeaderControl6";
            // 
            // chkDeleteBatchPages
            // 
            resources.ApplyResources(this.chkDeleteBatchPages, "chkDeleteBatchPages");
            this.chkDeleteBatchPages.Checked = true;
            this.chkDeleteBatchPages.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDeleteBatchPages.Name = "chkDeleteBatchPages";
            this.chkDeleteBatchPages.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cmdErrorAction
            // 
            resources.ApplyResources(this.cmdErrorAction, "cmdErrorAction");
            this.cmdErrorAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmdErrorAction.FormattingEnabled = true;
            this.cmdErrorAction.Items.AddRange(new object[] {
            resources.GetString("cmdErrorAction.Items"),
            resources.GetString("cmdErrorAction.Items1")});
            this.cmdErrorAction.Name = "cmdErrorAction";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cmbProcessAction
            // 
            resources.ApplyResources(this.cmbProcessAction, "cmbProcessAction");
            this.cmbProcessAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProcessAction.FormattingEnabled = true;
            this.cmbProcessAction.Items.AddRange(new object[] {
            resources.GetString("cmbProcessAction.Items"),
            resources.GetString("cmbProcessAction.Items1")});
            this.cmbProcessAction.Name = "cmbProcessAction";
            // 
            // groupHeaderControl5
            // 
            resources.ApplyResources(this.groupHeaderControl5, "groupHeaderControl5");
            this.groupHeaderControl5.Name = "groupHeaderControl5";
            // 
            // pageEmail
            // 
            resources.ApplyResources(this.pageEmail, "pageEmail");
            this.pageEmail.Controls.Add(this.chkAttachXML);
            this.pageEmail.Controls.Add(this.btnBody);
            this.pageEmail.Controls.Add(this.btnSubject);
            this.pageEmail.Controls.Add(this.chkAttachLog);
            this.pageEmail.Controls.Add(this.chkAttachDocument);
            this.pageEmail.Controls.Add(this.label9);
            this.pageEmail.Controls.Add(this.label8);
            this.pageEmail.Controls.Add(this.label7);
            this.pageEmail.Controls.Add(this.txtBody);
            this.pageEmail.Controls.Add(this.label6);
            this.pageEmail.Controls.Add(this.txtSubject);
            this.pageEmail.Controls.Add(this.label5);
            this.pageEmail.Controls.Add(this.txtEmailTo);
            this.pageEmail.Controls.Add(this.label4);
            this.pageEmail.Controls.Add(this.txtEmailFrom);
            this.pageEmail.Controls.Add(this.chkSendErrorEmail);
            this.pageEmail.Controls.Add(this.groupHeaderControl7);
            this.pageEmail.Name = "pageEmail";
            this.pageEmail.UseVisualStyleBackColor = true;
            // 
            // chkAttachXML
            // 
            resources.ApplyResources(this.chkAttachXML, "chkAttachXML");
            this.chkAttachXML.Name = "chkAttachXML";
            this.chkAttachXML.UseVisualStyleBackColor = true;
            // 
            // btnBody
            // 
            resources.ApplyResources(this.btnBody, "btnBody");
            this.btnBody.Name = "btnBody";
            this.btnBody.UseVisualStyleBackColor = true;
            // 
            // btnSubject
            // 
            resources.ApplyResources(this.btnSubject, "btnSubject");
            this.btnSubject.Name = "btnSubject";
            this.btnSubject.UseVisualStyleBackColor = true;
            // 
            // chkAttachLog
            // 
            resources.ApplyResources(this.chkAttachLog, "chkAttachLog");
            this.chkAttachLog.Name = "chkAttachLog";
            this.chkAttachLog.UseVisualStyleBackColor = true;
            // 
            // chkAttachDocument
            // 
            resources.ApplyResources(this.chkAttachDocument, "chkAttachDocument");
            this.chkAttachDocument.Name = "chkAttachDocument";
            this.chkAttachDocument.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // txtBody
            // 
            this.txtBody.AcceptsReturn = true;
            resources.ApplyResources(this.txtBody, "txtBody");
            this.txtBody.Name = "txtBody";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // txtSubject
            // 
            resources.ApplyResources(this.txtSubject, "txtSubject");
            this.txtSubject.Name = "txtSubject";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // txtEmailTo
            // 
            resources.ApplyResources(this.txtEmailTo, "txtEmailTo");
            this.txtEmailTo.Name = "txtEmailTo";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // txtEmailFrom
            // 
            resources.ApplyResources(this.txtEmailFrom, "txtEmailFrom");
            this.txtEmailFrom.Name = "txtEmailFrom";
            // 
            // chkSendErrorEmail
            // 
            resources.ApplyResources(this.chkSendErrorEmail, "chkSendErrorEmail");
            this.chkSendErrorEmail.Name = "chkSendErrorEmail";
            this.chkSendErrorEmail.UseVisualStyleBackColor = true;
            // 
            // groupHeaderControl7
            // 
            resources.ApplyResources(this.groupHeaderControl7, "groupHeaderControl7");
            this.groupHeaderControl7.Name = "groupHeaderControl7";
            // 
            // fdInput
            // 
            this.fdInput.Button = this.btnFolderPath;
            this.fdInput.Filter = "";
            this.fdInput.TextBox = this.txtFolderPath;
            this.fdInput.Type = NETCommon.FileFolderBrowserExtensionType.Folder;
            // 
            // fdArchive
            // 
            this.fdArchive.Button = this.btnArchiveFolder;
            this.fdArchive.Filter = "";
            this.fdArchive.TextBox = this.txtArchiveFolder;
            this.fdArchive.Type = NETCommon.FileFolderBrowserExtensionType.Folder;
            // 
            // fdError
            // 
            this.fdError.Button = this.btnErrorFolder;
            this.fdError.Filter = "";
            this.fdError.TextBox = this.txtErrorFolder;
            this.fdError.Type = NETCommon.FileFolderBrowserExtensionType.Folder;
            // 
            // varSubject
            // 
            this.varSubject.Button = this.btnSubject;
            this.varSubject.TextBox = this.txtSubject;
            this.varSubject.Variables = new string[] {
        "DATE",
        "TIME",
        "WSNAME",
        "NTUSER",
        "FOLDER_NAME",
        "FOLDER_PATH",
        "FILENAME",
        "FILEPATH",
        "ERROR_PATH",
        "ACTION"};
            this.varSubject.VariableSeparator = '%';
            // 
            // varBody
            // 
            this.varBody.Button = this.btnBody;
            this.varBody.TextBox = this.txtBody;
            this.varBody.Variables = new string[] {
        "DATE",
        "TIME",
        "WSNAME",
        "NTUSER",
        "FOLDER_NAME",
        "FOLDER_PATH",
        "FILENAME",
        "FILEPATH",
        "ERROR_PATH",
        "ACTION"};
            this.varBody.VariableSeparator = '%';
            // 
            // fileFolderBrowserExtension1
            // 
            this.fileFolderBrowserExtension1.Button = this.btnZugferd;
            this.fileFolderBrowserExtension1.Filter = "ZUGFeRD|*.xml";
            this.fileFolderBrowserExtension1.TextBox = this.txtZugferdXML;
            this.fileFolderBrowserExtension1.Type = NETCommon.FileFolderBrowserExtensionType.File;
            // 
            // fileFolderBrowserExtension2
            // 
            this.fileFolderBrowserExtension2.Button = this.btnOutputFolder;
            this.fileFolderBrowserExtension2.Filter = "";
            this.fileFolderBrowserExtension2.TextBox = this.txtOutputFolder;
            this.fileFolderBrowserExtension2.Type = NETCommon.FileFolderBrowserExtensionType.Folder;
            // 
            // FolderForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkEnabled);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.customTabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FolderForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.customTabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.panelDeleteOldArchive.ResumeLayout(false);
            this.panelDeleteOldArchive.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.updDeleteOldArchiveFilesDays)).EndInit();
            this.panelPdfa.ResumeLayout(false);
            this.panelPdfa.PerformLayout();
            this.panelZugferd.ResumeLayout(false);
            this.panelZugferd.PerformLayout();
            this.panelZugferdOptions.ResumeLayout(false);
            this.panelZugferdOptions.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.pageEmail.ResumeLayout(false);
            this.pageEmail.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private NETCommon.UI.Controls.CustomTabControl customTabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox txtFolderPath;
        private NETCommon.UI.Controls.GroupHeaderControl groupHeaderControl3;
        private NETCommon.UI.Controls.GroupHeaderControl groupHeaderControl1;
        private System.Windows.Forms.Button btnErrorFolder;
        private System.Windows.Forms.TextBox txtErrorFolder;
        private System.Windows.Forms.Button btnArchiveFolder;
        private System.Windows.Forms.TextBox txtArchiveFolder;
        private System.Windows.Forms.Button btnFolderPath;
        private System.Windows.Forms.CheckBox chkEnabled;
        private NETCommon.FileFolderBrowserExtension fdInput;
        private NETCommon.FileFolderBrowserExtension fdArchive;
        private NETCommon.FileFolderBrowserExtension fdError;
        private NETCommon.UI.Controls.GroupHeaderControl groupHeaderControl4;
        private System.Windows.Forms.TextBox txtFolderName;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmdErrorAction;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbProcessAction;
        private NETCommon.UI.Controls.GroupHeaderControl groupHeaderControl5;
        private System.Windows.Forms.CheckBox chkSubfolders;
        private NETCommon.UI.Controls.GroupHeaderControl groupHeaderControl6;
        private System.Windows.Forms.CheckBox chkDeleteBatchPages;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbFileTypes;
        private System.Windows.Forms.TabPage tabPage3;
        private Core.UI.ActionSettingsControl actionSettingsControl1;
        private System.Windows.Forms.TabPage pageEmail;
        private System.Windows.Forms.Button btnSubject;
        private System.Windows.Forms.CheckBox chkAttachLog;
        private System.Windows.Forms.CheckBox chkAttachDocument;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtBody;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtSubject;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtEmailTo;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtEmailFrom;
        private System.Windows.Forms.CheckBox chkSendErrorEmail;
        private NETCommon.UI.Controls.GroupHeaderControl groupHeaderControl7;
        private System.Windows.Forms.Button btnBody;
        private NETCommon.VariableExtension varSubject;
        private NETCommon.VariableExtension varBody;
        private System.Windows.Forms.CheckBox chkAttachXML;
        private System.Windows.Forms.CheckBox chkStopAfterFirstError;
        private System.Windows.Forms.ComboBox cmbPdfALevel;
        private System.Windows.Forms.CheckBox chkPDFA;
        private NETCommon.UI.Controls.GroupHeaderControl groupHeaderControl8;
        private System.Windows.Forms.Button btnOpenStatFolder;
        private System.Windows.Forms.Button btnConvertStatFiles;
        private System.Windows.Forms.Panel panelPdfa;
        private System.Windows.Forms.Label labelPdfAResolution;
        private System.Windows.Forms.ComboBox cmbPdfAImageRes;
        private System.Windows.Forms.CheckBox chkPdfAConvertToImageIfFail;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Panel panelZugferd;
        private System.Windows.Forms.Panel panelZugferdOptions;
        private System.Windows.Forms.Button btnAttachments;
        private System.Windows.Forms.CheckBox chkDeleteZugferdFile;
        private System.Windows.Forms.Button btnZugferd;
        private System.Windows.Forms.TextBox txtZugferdXML;
        private System.Windows.Forms.RadioButton rFixZugferd;
        private System.Windows.Forms.CheckBox chkZugferd;
        private NETCommon.FileFolderBrowserExtension fileFolderBrowserExtension1;
        private System.Windows.Forms.Button btnOutputFolder;
        private System.Windows.Forms.TextBox txtOutputFolder;
        private NETCommon.FileFolderBrowserExtension fileFolderBrowserExtension2;
        private System.Windows.Forms.CheckBox chkGeneralOutputFolder;
        private System.Windows.Forms.TextBox txtNrCopiesPrefix;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.CheckBox chkArchiveFolder;
        private System.Windows.Forms.Label labelDays;
        private System.Windows.Forms.NumericUpDown updDeleteOldArchiveFilesDays;
        private System.Windows.Forms.CheckBox chkDeleteOldArchiveFiles;
        private System.Windows.Forms.Panel panelDeleteOldArchive;
        private System.Windows.Forms.ComboBox cmbZugferdLevel;
        private System.Windows.Forms.Label label12;
    }
}
