namespace PDFCompress
{
    partial class ProfilesControl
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProfilesControl));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.buttonClear = new System.Windows.Forms.Button();
            this.buttonOutput = new System.Windows.Forms.Button();
            this.verticalFlowPanel1 = new VerticalFlow.VerticalFlowPanel();
            this.resizingPanelResults = new VerticalFlow.ResizingPanel();
            this.textBoxResults = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.resizingPanelDrop = new VerticalFlow.ResizingPanel();
            this.labelDrop = new System.Windows.Forms.Label();
            this.radioButtonSuffix = new System.Windows.Forms.RadioButton();
            this.textBoxOutput = new System.Windows.Forms.TextBox();
            this.textBoxSuffix = new System.Windows.Forms.TextBox();
            this.radioButtonOverwrite = new System.Windows.Forms.RadioButton();
            this.radioButtonFolder = new System.Windows.Forms.RadioButton();
            this.resizingPanelMain = new VerticalFlow.ResizingPanel();
            this.checkBoxDuplicateResources = new System.Windows.Forms.CheckBox();
            this.checkBoxResourcesCompressionUncompressed = new System.Windows.Forms.CheckBox();
            this.checkBoxResourcesCompressionLzw = new System.Windows.Forms.CheckBox();
            this.checkBoxResourcesCompressionAll = new System.Windows.Forms.CheckBox();
            this.buttonDepth = new System.Windows.Forms.Button();
            this.comboBoxDepth = new System.Windows.Forms.ComboBox();
            this.checkBoxDepth = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBoxRemoveAtts = new System.Windows.Forms.CheckBox();
            this.checkBoxRemoveInfo = new System.Windows.Forms.CheckBox();
            this.checkBoxRemoveAnnotations = new System.Windows.Forms.CheckBox();
            this.checkBoxRemoveMetadata = new System.Windows.Forms.CheckBox();
            this.checkBoxRemoveBookmarks = new System.Windows.Forms.CheckBox();
            this.checkBoxBinary = new System.Windows.Forms.CheckBox();
            this.checkBoxXref = new System.Windows.Forms.CheckBox();
            this.comboBoxFormat = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxEmbeddedThumbs = new System.Windows.Forms.CheckBox();
            this.checkBoxParallel = new System.Windows.Forms.CheckBox();
            this.buttonCompressImages = new System.Windows.Forms.Button();
            this.labelMemory = new System.Windows.Forms.Label();
            this.comboBoxCompressImages = new System.Windows.Forms.ComboBox();
            this.numericUpDownMemory = new System.Windows.Forms.NumericUpDown();
            this.checkBoxCompressImages = new System.Windows.Forms.CheckBox();
            this.checkBoxDefault = new System.Windows.Forms.CheckBox();
            this.checkBoxSubsetFonts = new System.Windows.Forms.CheckBox();
            this.checkBoxInvalidBookmarks = new System.Windows.Forms.CheckBox();
            this.checkBoxResourcesCompression = new System.Windows.Forms.CheckBox();
            this.checkBoxInvalidLinks = new System.Windows.Forms.CheckBox();
            this.checkBoxUnusedPages = new System.Windows.Forms.CheckBox();
            this.checkBoxUnusedNames = new System.Windows.Forms.CheckBox();
            this.checkBoxUnusedResources = new System.Windows.Forms.CheckBox();
            this.resizingPanelToolstrip = new VerticalFlow.ResizingPanel();
            this.toolStripMain = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBoxProfiles = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripButtonRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonNew = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRename = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAbout = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonImport = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonExportAll = new System.Windows.Forms.ToolStripButton();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.verticalFlowPanel1.SuspendLayout();
            this.resizingPanelResults.SuspendLayout();
            this.resizingPanelDrop.SuspendLayout();
            this.resizingPanelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMemory)).BeginInit();
            this.resizingPanelToolstrip.SuspendLayout();
            this.toolStripMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonClear
            // 
            resources.ApplyResources(this.buttonClear, "buttonClear");
            this.buttonClear.Name = "buttonClear";
            this.toolTip1.SetToolTip(this.buttonClear, resources.GetString("buttonClear.ToolTip"));
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // buttonOutput
            // 
            resources.ApplyResources(this.buttonOutput, "buttonOutput");
            this.buttonOutput.Name = "buttonOutput";
            this.toolTip1.SetToolTip(this.buttonOutput, resources.GetString("buttonOutput.ToolTip"));
            this.buttonOutput.UseVisualStyleBackColor = true;
            this.buttonOutput.Click += new System.EventHandler(this.buttonOutput_Click);
            // 
            // verticalFlowPanel1
            // 
            this.verticalFlowPanel1.Controls.Add(this.resizingPanelResults);
            this.verticalFlowPanel1.Controls.Add(this.resizingPanelDrop);
            this.verticalFlowPanel1.Controls.Add(this.resizingPanelMain);
            this.verticalFlowPanel1.Controls.Add(this.resizingPanelToolstrip);
            resources.ApplyResources(this.verticalFlowPanel1, "verticalFlowPanel1");
            this.verticalFlowPanel1.Name = "verticalFlowPanel1";
            // 
            // resizingPanelResults
            // 
            this.resizingPanelResults.AllowVerticalresize = true;
            resources.ApplyResources(this.resizingPanelResults, "resizingPanelResults");
            this.resizingPanelResults.Controls.Add(this.textBoxResults);
            this.resizingPanelResults.Controls.Add(this.buttonClear);
            this.resizingPanelResults.Controls.Add(this.label4);
            this.resizingPanelResults.Name = "resizingPanelResults";
            // 
            // textBoxResults
            // 
            resources.ApplyResources(this.textBoxResults, "textBoxResults");
            this.textBoxResults.Name = "textBoxResults";
            this.textBoxResults.ReadOnly = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // resizingPanelDrop
            // 
            this.resizingPanelDrop.AllowVerticalresize = true;
            resources.ApplyResources(this.resizingPanelDrop, "resizingPanelDrop");
            this.resizingPanelDrop.Controls.Add(this.buttonOutput);
            this.resizingPanelDrop.Controls.Add(this.labelDrop);
            this.resizingPanelDrop.Controls.Add(this.radioButtonSuffix);
            this.resizingPanelDrop.Controls.Add(this.textBoxOutput);
            this.resizingPanelDrop.Controls.Add(this.textBoxSuffix);
            this.resizingPanelDrop.Controls.Add(this.radioButtonOverwrite);
            this.resizingPanelDrop.Controls.Add(this.radioButtonFolder);
            this.resizingPanelDrop.Name = "resizingPanelDrop";
            // 
            // labelDrop
            // 
            this.labelDrop.AllowDrop = true;
            resources.ApplyResources(this.labelDrop, "labelDrop");
            this.labelDrop.BackColor = System.Drawing.SystemColors.Info;
            this.labelDrop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDrop.Name = "labelDrop";
            this.labelDrop.DragDrop += new System.Windows.Forms.DragEventHandler(this.labelDrop_DragDrop);
            this.labelDrop.DragEnter += new System.Windows.Forms.DragEventHandler(this.labelDrop_DragEnter);
            this.labelDrop.DragOver += new System.Windows.Forms.DragEventHandler(this.labelDrop_DragOver);
            // 
            // radioButtonSuffix
            // 
            resources.ApplyResources(this.radioButtonSuffix, "radioButtonSuffix");
            this.radioButtonSuffix.Checked = true;
            this.radioButtonSuffix.Name = "radioButtonSuffix";
            this.radioButtonSuffix.TabStop = true;
            this.radioButtonSuffix.UseVisualStyleBackColor = true;
            this.radioButtonSuffix.CheckedChanged += new System.EventHandler(this.radioButtonSuffix_CheckedChanged);
            // 
            // textBoxOutput
            // 
            resources.ApplyResources(this.textBoxOutput, "textBoxOutput");
            this.textBoxOutput.Name = "textBoxOutput";
            // 
            // textBoxSuffix
            // 
            resources.ApplyResources(this.textBoxSuffix, "textBoxSuffix");
            this.textBoxSuffix.Name = "textBoxSuffix";
            // 
            // radioButtonOverwrite
            // 
            resources.ApplyResources(this.radioButtonOverwrite, "radioButtonOverwrite");
            this.radioButtonOverwrite.Name = "radioButtonOverwrite";
            this.radioButtonOverwrite.TabStop = true;
            this.radioButtonOverwrite.UseVisualStyleBackColor = true;
            this.radioButtonOverwrite.CheckedChanged += new System.EventHandler(this.radioButtonOverwrite_CheckedChanged);
            // 
            // radioButtonFolder
            // 
            resources.ApplyResources(this.radioButtonFolder, "radioButtonFolder");
            this.radioButtonFolder.Name = "radioButtonFolder";
            this.radioButtonFolder.TabStop = true;
            this.radioButtonFolder.UseVisualStyleBackColor = true;
            this.radioButtonFolder.CheckedChanged += new System.EventHandler(this.radioButtonFolder_CheckedChanged);
            // 
            // resizingPanelMain
            // 
            this.resizingPanelMain.AllowVerticalresize = false;
            resources.ApplyResources(this.resizingPanelMain, "resizingPanelMain");
            this.resizingPanelMain.Controls.Add(this.checkBoxDuplicateResources);
            this.resizingPanelMain.Controls.Add(this.checkBoxResourcesCompressionUncompressed);
            this.resizingPanelMain.Controls.Add(this.checkBoxResourcesCompressionLzw);
            this.resizingPanelMain.Controls.Add(this.checkBoxResourcesCompressionAll);
            this.resizingPanelMain.Controls.Add(this.buttonDepth);
            this.resizingPanelMain.Controls.Add(this.comboBoxDepth);
            this.resizingPanelMain.Controls.Add(this.checkBoxDepth);
            this.resizingPanelMain.Controls.Add(this.label5);
            this.resizingPanelMain.Controls.Add(this.label3);
            this.resizingPanelMain.Controls.Add(this.label2);
            this.resizingPanelMain.Controls.Add(this.checkBoxRemoveAtts);
            this.resizingPanelMain.Controls.Add(this.checkBoxRemoveInfo);
            this.resizingPanelMain.Controls.Add(this.checkBoxRemoveAnnotations);
            this.resizingPanelMain.Controls.Add(this.checkBoxRemoveMetadata);
            this.resizingPanelMain.Controls.Add(this.checkBoxRemoveBookmarks);
            this.resizingPanelMain.Controls.Add(this.checkBoxBinary);
            this.resizingPanelMain.Controls.Add(this.checkBoxXref);
            this.resizingPanelMain.Controls.Add(this.comboBoxFormat);
            this.resizingPanelMain.Controls.Add(this.label1);
            this.resizingPanelMain.Controls.Add(this.checkBoxEmbeddedThumbs);
            this.resizingPanelMain.Controls.Add(this.checkBoxParallel);
            this.resizingPanelMain.Controls.Add(this.buttonCompressImages);
            this.resizingPanelMain.Controls.Add(this.labelMemory);
            this.resizingPanelMain.Controls.Add(this.comboBoxCompressImages);
            this.resizingPanelMain.Controls.Add(this.numericUpDownMemory);
            this.resizingPanelMain.Controls.Add(this.checkBoxCompressImages);
            this.resizingPanelMain.Controls.Add(this.checkBoxDefault);
            this.resizingPanelMain.Controls.Add(this.checkBoxSubsetFonts);
            this.resizingPanelMain.Controls.Add(this.checkBoxInvalidBookmarks);
            this.resizingPanelMain.Controls.Add(this.checkBoxResourcesCompression);
            this.resizingPanelMain.Controls.Add(this.checkBoxInvalidLinks);
            this.resizingPanelMain.Controls.Add(this.checkBoxUnusedPages);
            this.resizingPanelMain.Controls.Add(this.checkBoxUnusedNames);
            this.resizingPanelMain.Controls.Add(this.checkBoxUnusedResources);
            this.resizingPanelMain.Name = "resizingPanelMain";
            // 
            // checkBoxDuplicateResources
            // 
            this.checkBoxDuplicateResources.Checked = true;
            this.checkBoxDuplicateResources.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.checkBoxDuplicateResources, "checkBoxDuplicateResources");
            this.checkBoxDuplicateResources.Name = "checkBoxDuplicateResources";
            this.checkBoxDuplicateResources.UseVisualStyleBackColor = true;
            // 
            // checkBoxResourcesCompressionUncompressed
            // 
            resources.ApplyResources(this.checkBoxResourcesCompressionUncompressed, "checkBoxResourcesCompressionUncompressed");
            this.checkBoxResourcesCompressionUncompressed.Name = "checkBoxResourcesCompressionUncompressed";
            this.checkBoxResourcesCompressionUncompressed.UseVisualStyleBackColor = true;
            this.checkBoxResourcesCompressionUncompressed.CheckedChanged += new System.EventHandler(this.checkBoxResourcesCompressionUncompressed_CheckedChanged);
            // 
            // checkBoxResourcesCompressionLzw
            // 
            resources.ApplyResources(this.checkBoxResourcesCompressionLzw, "checkBoxResourcesCompressionLzw");
            this.checkBoxResourcesCompressionLzw.Name = "checkBoxResourcesCompressionLzw";
            this.checkBoxResourcesCompressionLzw.UseVisualStyleBackColor = true;
            this.checkBoxResourcesCompressionLzw.CheckedChanged += new System.EventHandler(this.checkBoxResourcesCompressionLzw_CheckedChanged);
            // 
            // checkBoxResourcesCompressionAll
            // 
            resources.ApplyResources(this.checkBoxResourcesCompressionAll, "checkBoxResourcesCompressionAll");
            this.checkBoxResourcesCompressionAll.Checked = true;
            this.checkBoxResourcesCompressionAll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxResourcesCompressionAll.Name = "checkBoxResourcesCompressionAll";
            this.checkBoxResourcesCompressionAll.UseVisualStyleBackColor = true;
            this.checkBoxResourcesCompressionAll.CheckedChanged += new System.EventHandler(this.checkBoxResourcesCompressionAll_CheckedChanged);
            // 
            // buttonDepth
            // 
            resources.ApplyResources(this.buttonDepth, "buttonDepth");
            this.buttonDepth.Name = "buttonDepth";
            this.buttonDepth.UseVisualStyleBackColor = true;
            this.buttonDepth.Click += new System.EventHandler(this.buttonDepth_Click);
            // 
            // comboBoxDepth
            // 
            this.comboBoxDepth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDepth.FormattingEnabled = true;
            this.comboBoxDepth.Items.AddRange(new object[] {
            resources.GetString("comboBoxDepth.Items"),
            resources.GetString("comboBoxDepth.Items1")});
            resources.ApplyResources(this.comboBoxDepth, "comboBoxDepth");
            this.comboBoxDepth.Name = "comboBoxDepth";
            this.comboBoxDepth.SelectedIndexChanged += new System.EventHandler(this.comboBoxDepth_SelectedIndexChanged);
            // 
            // checkBoxDepth
            // 
            resources.ApplyResources(this.checkBoxDepth, "checkBoxDepth");
            this.checkBoxDepth.Checked = true;
            this.checkBoxDepth.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxDepth.Name = "checkBoxDepth";
            this.checkBoxDepth.UseVisualStyleBackColor = true;
            this.checkBoxDepth.CheckedChanged += new System.EventHandler(this.checkBoxDepth_CheckedChanged);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label5.Name = "label5";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label2.Name = "label2";
            // 
            // checkBoxRemoveAtts
            // 
            resources.ApplyResources(this.checkBoxRemoveAtts, "checkBoxRemoveAtts");
            this.checkBoxRemoveAtts.Name = "checkBoxRemoveAtts";
            this.checkBoxRemoveAtts.UseVisualStyleBackColor = true;
            // 
            // checkBoxRemoveInfo
            // 
            resources.ApplyResources(this.checkBoxRemoveInfo, "checkBoxRemoveInfo");
            this.checkBoxRemoveInfo.Name = "checkBoxRemoveInfo";
            this.checkBoxRemoveInfo.UseVisualStyleBackColor = true;
            // 
            // checkBoxRemoveAnnotations
            // 
            resources.ApplyResources(this.checkBoxRemoveAnnotations, "checkBoxRemoveAnnotations");
            this.checkBoxRemoveAnnotations.Name = "checkBoxRemoveAnnotations";
            this.checkBoxRemoveAnnotations.UseVisualStyleBackColor = true;
            // 
            // checkBoxRemoveMetadata
            // 
            resources.ApplyResources(this.checkBoxRemoveMetadata, "checkBoxRemoveMetadata");
            this.checkBoxRemoveMetadata.Name = "checkBoxRemoveMetadata";
            this.checkBoxRemoveMetadata.UseVisualStyleBackColor = true;
            // 
            // checkBoxRemoveBookmarks
            // 
            resources.ApplyResources(this.checkBoxRemoveBookmarks, "checkBoxRemoveBookmarks");
            this.checkBoxRemoveBookmarks.Name = "checkBoxRemoveBookmarks";
            this.checkBoxRemoveBookmarks.UseVisualStyleBackColor = true;
            // 
            // checkBoxBinary
            // 
            resources.ApplyResources(this.checkBoxBinary, "checkBoxBinary");
            this.checkBoxBinary.Name = "checkBoxBinary";
            this.checkBoxBinary.UseVisualStyleBackColor = true;
            // 
            // checkBoxXref
            // 
            resources.ApplyResources(this.checkBoxXref, "checkBoxXref");
            this.checkBoxXref.Checked = true;
            this.checkBoxXref.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxXref.Name = "checkBoxXref";
            this.checkBoxXref.UseVisualStyleBackColor = true;
            // 
            // comboBoxFormat
            // 
            this.comboBoxFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFormat.FormattingEnabled = true;
            this.comboBoxFormat.Items.AddRange(new object[] {
            resources.GetString("comboBoxFormat.Items"),
            resources.GetString("comboBoxFormat.Items1"),
            resources.GetString("comboBoxFormat.Items2"),
            resources.GetString("comboBoxFormat.Items3"),
            resources.GetString("comboBoxFormat.Items4"),
            resources.GetString("comboBoxFormat.Items5")});
            resources.ApplyResources(this.comboBoxFormat, "comboBoxFormat");
            this.comboBoxFormat.Name = "comboBoxFormat";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // checkBoxEmbeddedThumbs
            // 
            resources.ApplyResources(this.checkBoxEmbeddedThumbs, "checkBoxEmbeddedThumbs");
            this.checkBoxEmbeddedThumbs.Checked = true;
            this.checkBoxEmbeddedThumbs.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxEmbeddedThumbs.Name = "checkBoxEmbeddedThumbs";
            this.checkBoxEmbeddedThumbs.UseVisualStyleBackColor = true;
            // 
            // checkBoxParallel
            // 
            resources.ApplyResources(this.checkBoxParallel, "checkBoxParallel");
            this.checkBoxParallel.Name = "checkBoxParallel";
            this.checkBoxParallel.UseVisualStyleBackColor = true;
            this.checkBoxParallel.CheckedChanged += new System.EventHandler(this.checkBoxParallel_CheckedChanged);
            // 
            // buttonCompressImages
            // 
            resources.ApplyResources(this.buttonCompressImages, "buttonCompressImages");
            this.buttonCompressImages.Name = "buttonCompressImages";
            this.buttonCompressImages.UseVisualStyleBackColor = true;
            this.buttonCompressImages.Click += new System.EventHandler(this.buttonCompressImages_Click);
            // 
            // labelMemory
            // 
            resources.ApplyResources(this.labelMemory, "labelMemory");
            this.labelMemory.Name = "labelMemory";
            // 
            // comboBoxCompressImages
            // 
            this.comboBoxCompressImages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCompressImages.FormattingEnabled = true;
            this.comboBoxCompressImages.Items.AddRange(new object[] {
            resources.GetString("comboBoxCompressImages.Items"),
            resources.GetString("comboBoxCompressImages.Items1")});
            resources.ApplyResources(this.comboBoxCompressImages, "comboBoxCompressImages");
            this.comboBoxCompressImages.Name = "comboBoxCompressImages";
            this.comboBoxCompressImages.SelectedIndexChanged += new System.EventHandler(this.comboBoxCompressImages_SelectedIndexChanged);
            // 
            // numericUpDownMemory
            // 
            resources.ApplyResources(this.numericUpDownMemory, "numericUpDownMemory");
            this.numericUpDownMemory.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDownMemory.Name = "numericUpDownMemory";
            // 
            // checkBoxCompressImages
            // 
            resources.ApplyResources(this.checkBoxCompressImages, "checkBoxCompressImages");
            this.checkBoxCompressImages.Checked = true;
            this.checkBoxCompressImages.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCompressImages.Name = "checkBoxCompressImages";
            this.checkBoxCompressImages.UseVisualStyleBackColor = true;
            this.checkBoxCompressImages.CheckedChanged += new System.EventHandler(this.checkBoxCompressImages_CheckedChanged);
            // 
            // checkBoxDefault
            // 
            resources.ApplyResources(this.checkBoxDefault, "checkBoxDefault");
            this.checkBoxDefault.Checked = true;
            this.checkBoxDefault.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxDefault.Name = "checkBoxDefault";
            this.checkBoxDefault.UseVisualStyleBackColor = true;
            this.checkBoxDefault.CheckedChanged += new System.EventHandler(this.checkBoxDefault_CheckedChanged);
            // 
            // checkBoxSubsetFonts
            // 
            resources.ApplyResources(this.checkBoxSubsetFonts, "checkBoxSubsetFonts");
            this.checkBoxSubsetFonts.Checked = true;
            this.checkBoxSubsetFonts.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSubsetFonts.Name = "checkBoxSubsetFonts";
            this.checkBoxSubsetFonts.UseVisualStyleBackColor = true;
            // 
            // checkBoxInvalidBookmarks
            // 
            resources.ApplyResources(this.checkBoxInvalidBookmarks, "checkBoxInvalidBookmarks");
            this.checkBoxInvalidBookmarks.Checked = true;
            this.checkBoxInvalidBookmarks.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxInvalidBookmarks.Name = "checkBoxInvalidBookmarks";
            this.checkBoxInvalidBookmarks.UseVisualStyleBackColor = true;
            // 
            // checkBoxResourcesCompression
            // 
            resources.ApplyResources(this.checkBoxResourcesCompression, "checkBoxResourcesCompression");
            this.checkBoxResourcesCompression.Checked = true;
            this.checkBoxResourcesCompression.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxResourcesCompression.Name = "checkBoxResourcesCompression";
            this.checkBoxResourcesCompression.UseVisualStyleBackColor = true;
            this.checkBoxResourcesCompression.CheckedChanged += new System.EventHandler(this.checkBoxResourcesCompression_CheckedChanged);
            // 
            // checkBoxInvalidLinks
            // 
            resources.ApplyResources(this.checkBoxInvalidLinks, "checkBoxInvalidLinks");
            this.checkBoxInvalidLinks.Checked = true;
            this.checkBoxInvalidLinks.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxInvalidLinks.Name = "checkBoxInvalidLinks";
            this.checkBoxInvalidLinks.UseVisualStyleBackColor = true;
            // 
            // checkBoxUnusedPages
            // 
            resources.ApplyResources(this.checkBoxUnusedPages, "checkBoxUnusedPages");
            this.checkBoxUnusedPages.Checked = true;
            this.checkBoxUnusedPages.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxUnusedPages.Name = "checkBoxUnusedPages";
            this.checkBoxUnusedPages.UseVisualStyleBackColor = true;
            // 
            // checkBoxUnusedNames
            // 
            resources.ApplyResources(this.checkBoxUnusedNames, "checkBoxUnusedNames");
            this.checkBoxUnusedNames.Checked = true;
            this.checkBoxUnusedNames.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxUnusedNames.Name = "checkBoxUnusedNames";
            this.checkBoxUnusedNames.UseVisualStyleBackColor = true;
            // 
            // checkBoxUnusedResources
            // 
            resources.ApplyResources(this.checkBoxUnusedResources, "checkBoxUnusedResources");
            this.checkBoxUnusedResources.Checked = true;
            this.checkBoxUnusedResources.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxUnusedResources.Name = "checkBoxUnusedResources";
            this.checkBoxUnusedResources.UseVisualStyleBackColor = true;
            // 
            // resizingPanelToolstrip
            // 
            this.resizingPanelToolstrip.AllowVerticalresize = false;
            this.resizingPanelToolstrip.Controls.Add(this.toolStripMain);
            resources.ApplyResources(this.resizingPanelToolstrip, "resizingPanelToolstrip");
            this.resizingPanelToolstrip.Name = "resizingPanelToolstrip";
            // 
            // toolStripMain
            // 
            this.toolStripMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel2,
            this.toolStripComboBoxProfiles,
            this.toolStripButtonRefresh,
            this.toolStripSeparator2,
            this.toolStripButtonNew,
            this.toolStripButtonCopy,
            this.toolStripButtonRename,
            this.toolStripButtonDelete,
            this.toolStripButtonAbout,
            this.toolStripSeparator1,
            this.toolStripButtonImport,
            this.toolStripButtonExport,
            this.toolStripButtonExportAll});
            resources.ApplyResources(this.toolStripMain, "toolStripMain");
            this.toolStripMain.Name = "toolStripMain";
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            resources.ApplyResources(this.toolStripLabel2, "toolStripLabel2");
            // 
            // toolStripComboBoxProfiles
            // 
            this.toolStripComboBoxProfiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxProfiles.DropDownWidth = 220;
            this.toolStripComboBoxProfiles.Name = "toolStripComboBoxProfiles";
            resources.ApplyResources(this.toolStripComboBoxProfiles, "toolStripComboBoxProfiles");
            this.toolStripComboBoxProfiles.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxProfiles_SelectedIndexChanged);
            // 
            // toolStripButtonRefresh
            // 
            this.toolStripButtonRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonRefresh, "toolStripButtonRefresh");
            this.toolStripButtonRefresh.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
            this.toolStripButtonRefresh.Click += new System.EventHandler(this.toolStripButtonRefresh_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripButtonNew
            // 
            this.toolStripButtonNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonNew, "toolStripButtonNew");
            this.toolStripButtonNew.Name = "toolStripButtonNew";
            this.toolStripButtonNew.Click += new System.EventHandler(this.toolStripButtonNew_Click);
            // 
            // toolStripButtonCopy
            // 
            this.toolStripButtonCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonCopy, "toolStripButtonCopy");
            this.toolStripButtonCopy.Name = "toolStripButtonCopy";
            this.toolStripButtonCopy.Click += new System.EventHandler(this.toolStripButtonCopy_Click);
            // 
            // toolStripButtonRename
            // 
            this.toolStripButtonRename.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonRename, "toolStripButtonRename");
            this.toolStripButtonRename.Name = "toolStripButtonRename";
            this.toolStripButtonRename.Click += new System.EventHandler(this.toolStripButtonRename_Click);
            // 
            // toolStripButtonDelete
            // 
            this.toolStripButtonDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonDelete, "toolStripButtonDelete");
            this.toolStripButtonDelete.Name = "toolStripButtonDelete";
            this.toolStripButtonDelete.Click += new System.EventHandler(this.toolStripButtonDelete_Click);
            // 
            // toolStripButtonAbout
            // 
            this.toolStripButtonAbout.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButtonAbout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonAbout, "toolStripButtonAbout");
            this.toolStripButtonAbout.Name = "toolStripButtonAbout";
            this.toolStripButtonAbout.Click += new System.EventHandler(this.toolStripButtonAbout_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripButtonImport
            // 
            this.toolStripButtonImport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonImport, "toolStripButtonImport");
            this.toolStripButtonImport.Name = "toolStripButtonImport";
            this.toolStripButtonImport.Click += new System.EventHandler(this.toolStripButtonImport_Click);
            // 
            // toolStripButtonExport
            // 
            this.toolStripButtonExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonExport, "toolStripButtonExport");
            this.toolStripButtonExport.Name = "toolStripButtonExport";
            this.toolStripButtonExport.Click += new System.EventHandler(this.toolStripButtonExport_Click);
            // 
            // toolStripButtonExportAll
            // 
            this.toolStripButtonExportAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonExportAll, "toolStripButtonExportAll");
            this.toolStripButtonExportAll.Name = "toolStripButtonExportAll";
            this.toolStripButtonExportAll.Click += new System.EventHandler(this.toolStripButtonExportAll_Click);
            // 
            // ProfilesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.verticalFlowPanel1);
            this.MinimumSize = new System.Drawing.Size(550, 590);
            this.Name = "ProfilesControl";
            this.verticalFlowPanel1.ResumeLayout(false);
            this.resizingPanelResults.ResumeLayout(false);
            this.resizingPanelResults.PerformLayout();
            this.resizingPanelDrop.ResumeLayout(false);
            this.resizingPanelDrop.PerformLayout();
            this.resizingPanelMain.ResumeLayout(false);
            this.resizingPanelMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMemory)).EndInit();
            this.resizingPanelToolstrip.ResumeLayout(false);
            this.resizingPanelToolstrip.PerformLayout();
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button buttonClear;
        private System.Windows.Forms.TextBox textBoxResults;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBoxSuffix;
        private System.Windows.Forms.Label labelDrop;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxProfiles;
        private System.Windows.Forms.ToolStripButton toolStripButtonRefresh;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButtonNew;
        private System.Windows.Forms.ToolStripButton toolStripButtonCopy;
        private System.Windows.Forms.ToolStripButton toolStripButtonRename;
        private System.Windows.Forms.ToolStripButton toolStripButtonDelete;
        private System.Windows.Forms.ToolStripButton toolStripButtonAbout;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonImport;
        private System.Windows.Forms.ToolStripButton toolStripButtonExport;
        private System.Windows.Forms.ToolStripButton toolStripButtonExportAll;
        private System.Windows.Forms.Button buttonOutput;
        private System.Windows.Forms.TextBox textBoxOutput;
        private System.Windows.Forms.RadioButton radioButtonOverwrite;
        private System.Windows.Forms.RadioButton radioButtonFolder;
        private System.Windows.Forms.RadioButton radioButtonSuffix;
        private System.Windows.Forms.CheckBox checkBoxParallel;
        public System.Windows.Forms.ToolStrip toolStripMain;
        private System.Windows.Forms.Label labelMemory;
        private System.Windows.Forms.NumericUpDown numericUpDownMemory;
        private System.Windows.Forms.CheckBox checkBoxDefault;
        private System.Windows.Forms.CheckBox checkBoxSubsetFonts;
        private System.Windows.Forms.CheckBox checkBoxInvalidBookmarks;
        private System.Windows.Forms.CheckBox checkBoxUnusedPages;
        private System.Windows.Forms.CheckBox checkBoxInvalidLinks;
        private System.Windows.Forms.CheckBox checkBoxUnusedNames;
        private System.Windows.Forms.CheckBox checkBoxUnusedResources;
        private System.Windows.Forms.CheckBox checkBoxResourcesCompression;
        private System.Windows.Forms.Button buttonCompressImages;
        private System.Windows.Forms.ComboBox comboBoxCompressImages;
        private System.Windows.Forms.CheckBox checkBoxCompressImages;
        private System.Windows.Forms.CheckBox checkBoxEmbeddedThumbs;
        private VerticalFlow.VerticalFlowPanel verticalFlowPanel1;
        private VerticalFlow.ResizingPanel resizingPanelResults;
        private VerticalFlow.ResizingPanel resizingPanelDrop;
        private VerticalFlow.ResizingPanel resizingPanelMain;
        private VerticalFlow.ResizingPanel resizingPanelToolstrip;
        private System.Windows.Forms.CheckBox checkBoxBinary;
        private System.Windows.Forms.CheckBox checkBoxXref;
        private System.Windows.Forms.ComboBox comboBoxFormat;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkBoxRemoveBookmarks;
        private System.Windows.Forms.CheckBox checkBoxRemoveMetadata;
        private System.Windows.Forms.CheckBox checkBoxRemoveAnnotations;
        private System.Windows.Forms.CheckBox checkBoxRemoveInfo;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox checkBoxRemoveAtts;
        private System.Windows.Forms.Button buttonDepth;
        private System.Windows.Forms.ComboBox comboBoxDepth;
        private System.Windows.Forms.CheckBox checkBoxDepth;
        private System.Windows.Forms.CheckBox checkBoxResourcesCompressionUncompressed;
        private System.Windows.Forms.CheckBox checkBoxResourcesCompressionLzw;
        private System.Windows.Forms.CheckBox checkBoxResourcesCompressionAll;
        private System.Windows.Forms.CheckBox checkBoxDuplicateResources;
        private System.Windows.Forms.BindingSource bindingSource1;
    }
}
