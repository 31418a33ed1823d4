namespace renteBex.Actions.AutoPrint2 {
    partial class SettingsControl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsControl));
            this.label1 = new System.Windows.Forms.Label();
            this.txtFolderPath = new System.Windows.Forms.TextBox();
            this.btnFolder = new System.Windows.Forms.Button();
            this.cmbPrinters = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.panelServerPrinting = new System.Windows.Forms.Panel();
            this.rServerPrinting = new System.Windows.Forms.RadioButton();
            this.rLocalPrinting = new System.Windows.Forms.RadioButton();
            this.panelLocalPrinting = new System.Windows.Forms.Panel();
            this.labelPaperTry = new System.Windows.Forms.Label();
            this.cmbTray = new System.Windows.Forms.ComboBox();
            this.cmbEngine = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.updTimeout = new System.Windows.Forms.NumericUpDown();
            this.labelTimeout = new System.Windows.Forms.Label();
            this.updMaxDPI = new System.Windows.Forms.NumericUpDown();
            this.labelMaxDPI = new System.Windows.Forms.Label();
            this.chkDefaultPrinter = new System.Windows.Forms.CheckBox();
            this.updScale = new System.Windows.Forms.NumericUpDown();
            this.labelPercent = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cmbMode = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbOrientation = new System.Windows.Forms.ComboBox();
            this.labelPrinter = new System.Windows.Forms.Label();
            this.cmbLocalPrinters = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.updDefNumberCopies = new System.Windows.Forms.NumericUpDown();
            this.fileFolderBrowserExtension1 = new NETCommon.FileFolderBrowserExtension();
            this.chkPrintPreview = new System.Windows.Forms.CheckBox();
            this.panelServerPrinting.SuspendLayout();
            this.panelLocalPrinting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.updTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.updMaxDPI)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.updScale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.updDefNumberCopies)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtFolderPath
            // 
            resources.ApplyResources(this.txtFolderPath, "txtFolderPath");
            this.txtFolderPath.Name = "txtFolderPath";
            this.txtFolderPath.ReadOnly = true;
            // 
            // btnFolder
            // 
            resources.ApplyResources(this.btnFolder, "btnFolder");
            this.btnFolder.Name = "btnFolder";
            this.btnFolder.UseVisualStyleBackColor = true;
            // 
            // cmbPrinters
            // 
            resources.ApplyResources(this.cmbPrinters, "cmbPrinters");
            this.cmbPrinters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPrinters.FormattingEnabled = true;
            this.cmbPrinters.Name = "cmbPrinters";
            this.cmbPrinters.SelectedIndexChanged += new System.EventHandler(this.cmbPrinters_SelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // panelServerPrinting
            // 
            resources.ApplyResources(this.panelServerPrinting, "panelServerPrinting");
            this.panelServerPrinting.Controls.Add(this.label1);
            this.panelServerPrinting.Controls.Add(this.label2);
            this.panelServerPrinting.Controls.Add(this.txtFolderPath);
            this.panelServerPrinting.Controls.Add(this.cmbPrinters);
            this.panelServerPrinting.Controls.Add(this.btnFolder);
            this.panelServerPrinting.Name = "panelServerPrinting";
            // 
            // rServerPrinting
            // 
            resources.ApplyResources(this.rServerPrinting, "rServerPrinting");
            this.rServerPrinting.Name = "rServerPrinting";
            this.rServerPrinting.TabStop = true;
            this.rServerPrinting.UseVisualStyleBackColor = true;
            this.rServerPrinting.CheckedChanged += new System.EventHandler(this.rServerPrinting_CheckedChanged);
            // 
            // rLocalPrinting
            // 
            resources.ApplyResources(this.rLocalPrinting, "rLocalPrinting");
            this.rLocalPrinting.Name = "rLocalPrinting";
            this.rLocalPrinting.TabStop = true;
            this.rLocalPrinting.UseVisualStyleBackColor = true;
            this.rLocalPrinting.CheckedChanged += new System.EventHandler(this.rLocalPrinting_CheckedChanged);
            // 
            // panelLocalPrinting
            // 
            resources.ApplyResources(this.panelLocalPrinting, "panelLocalPrinting");
            this.panelLocalPrinting.Controls.Add(this.chkPrintPreview);
            this.panelLocalPrinting.Controls.Add(this.labelPaperTry);
            this.panelLocalPrinting.Controls.Add(this.cmbTray);
            this.panelLocalPrinting.Controls.Add(this.cmbEngine);
            this.panelLocalPrinting.Controls.Add(this.label9);
            this.panelLocalPrinting.Controls.Add(this.label3);
            this.panelLocalPrinting.Controls.Add(this.updTimeout);
            this.panelLocalPrinting.Controls.Add(this.labelTimeout);
            this.panelLocalPrinting.Controls.Add(this.updMaxDPI);
            this.panelLocalPrinting.Controls.Add(this.labelMaxDPI);
            this.panelLocalPrinting.Controls.Add(this.chkDefaultPrinter);
            this.panelLocalPrinting.Controls.Add(this.updScale);
            this.panelLocalPrinting.Controls.Add(this.labelPercent);
            this.panelLocalPrinting.Controls.Add(this.label5);
            this.panelLocalPrinting.Controls.Add(this.cmbMode);
            this.panelLocalPrinting.Controls.Add(this.label4);
            this.panelLocalPrinting.Controls.Add(this.cmbOrientation);
            this.panelLocalPrinting.Controls.Add(this.labelPrinter);
            this.panelLocalPrinting.Controls.Add(this.cmbLocalPrinters);
            this.panelLocalPrinting.Name = "panelLocalPrinting";
            // 
            // labelPaperTry
            // 
            resources.ApplyResources(this.labelPaperTry, "labelPaperTry");
            this.labelPaperTry.Name = "labelPaperTry";
            // 
            // cmbTray
            // 
            resources.ApplyResources(this.cmbTray, "cmbTray");
            this.cmbTray.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTray.FormattingEnabled = true;
            this.cmbTray.Name = "cmbTray";
            // 
            // cmbEngine
            // 
            resources.ApplyResources(this.cmbEngine, "cmbEngine");
            this.cmbEngine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEngine.FormattingEnabled = true;
            this.cmbEngine.Items.AddRange(new object[] {
            resources.GetString("cmbEngine.Items"),
            resources.GetString("cmbEngine.Items1"),
            resources.GetString("cmbEngine.Items2")});
            this.cmbEngine.Name = "cmbEngine";
            this.cmbEngine.SelectedIndexChanged += new System.EventHandler(this.cmbEngine_SelectedIndexChanged);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // updTimeout
            // 
            resources.ApplyResources(this.updTimeout, "updTimeout");
            this.updTimeout.Maximum = new decimal(new int[] {
            1800,
            0,
            0,
            0});
            this.updTimeout.Name = "updTimeout";
            this.updTimeout.Value = new decimal(new int[] {
            120,
            0,
            0,
            0});
            // 
            // labelTimeout
            // 
            resources.ApplyResources(this.labelTimeout, "labelTimeout");
            this.labelTimeout.Name = "labelTimeout";
            // 
            // updMaxDPI
            // 
            resources.ApplyResources(this.updMaxDPI, "updMaxDPI");
            this.updMaxDPI.Maximum = new decimal(new int[] {
            1200,
            0,
            0,
            0});
            this.updMaxDPI.Name = "updMaxDPI";
            this.updMaxDPI.Value = new decimal(new int[] {
            300,
            0,
            0,
            0});
            // 
            // labelMaxDPI
            // 
            resources.ApplyResources(this.labelMaxDPI, "labelMaxDPI");
            this.labelMaxDPI.Name = "labelMaxDPI";
            // 
            // chkDefaultPrinter
            // 
            resources.ApplyResources(this.chkDefaultPrinter, "chkDefaultPrinter");
            this.chkDefaultPrinter.Name = "chkDefaultPrinter";
            this.chkDefaultPrinter.UseVisualStyleBackColor = true;
            this.chkDefaultPrinter.CheckedChanged += new System.EventHandler(this.chkDefaultPrinter_CheckedChanged);
            // 
            // updScale
            // 
            resources.ApplyResources(this.updScale, "updScale");
            this.updScale.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.updScale.Name = "updScale";
            this.updScale.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // labelPercent
            // 
            resources.ApplyResources(this.labelPercent, "labelPercent");
            this.labelPercent.Name = "labelPercent";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // cmbMode
            // 
            resources.ApplyResources(this.cmbMode, "cmbMode");
            this.cmbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMode.FormattingEnabled = true;
            this.cmbMode.Items.AddRange(new object[] {
            resources.GetString("cmbMode.Items"),
            resources.GetString("cmbMode.Items1"),
            resources.GetString("cmbMode.Items2"),
            resources.GetString("cmbMode.Items3")});
            this.cmbMode.Name = "cmbMode";
            this.cmbMode.SelectedIndexChanged += new System.EventHandler(this.cmbMode_SelectedIndexChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // cmbOrientation
            // 
            resources.ApplyResources(this.cmbOrientation, "cmbOrientation");
            this.cmbOrientation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOrientation.FormattingEnabled = true;
            this.cmbOrientation.Items.AddRange(new object[] {
            resources.GetString("cmbOrientation.Items"),
            resources.GetString("cmbOrientation.Items1"),
            resources.GetString("cmbOrientation.Items2")});
            this.cmbOrientation.Name = "cmbOrientation";
            // 
            // labelPrinter
            // 
            resources.ApplyResources(this.labelPrinter, "labelPrinter");
            this.labelPrinter.Name = "labelPrinter";
            // 
            // cmbLocalPrinters
            // 
            resources.ApplyResources(this.cmbLocalPrinters, "cmbLocalPrinters");
            this.cmbLocalPrinters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLocalPrinters.FormattingEnabled = true;
            this.cmbLocalPrinters.Name = "cmbLocalPrinters";
            this.cmbLocalPrinters.SelectedIndexChanged += new System.EventHandler(this.cmbLocalPrinters_SelectedIndexChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // updDefNumberCopies
            // 
            resources.ApplyResources(this.updDefNumberCopies, "updDefNumberCopies");
            this.updDefNumberCopies.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.updDefNumberCopies.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.updDefNumberCopies.Name = "updDefNumberCopies";
            this.updDefNumberCopies.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // fileFolderBrowserExtension1
            // 
            this.fileFolderBrowserExtension1.Button = this.btnFolder;
            this.fileFolderBrowserExtension1.Filter = "";
            this.fileFolderBrowserExtension1.TextBox = this.txtFolderPath;
            this.fileFolderBrowserExtension1.Type = NETCommon.FileFolderBrowserExtensionType.Folder;
            this.fileFolderBrowserExtension1.FileFolderSelected += new System.EventHandler(this.fileFolderBrowserExtension1_FileFolderSelected);
            // 
            // chkPrintPreview
            // 
            resources.ApplyResources(this.chkPrintPreview, "chkPrintPreview");
            this.chkPrintPreview.Name = "chkPrintPreview";
            this.chkPrintPreview.UseVisualStyleBackColor = true;
            // 
            // SettingsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.updDefNumberCopies);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.panelLocalPrinting);
            this.Controls.Add(this.rLocalPrinting);
            this.Controls.Add(this.rServerPrinting);
            this.Controls.Add(this.panelServerPrinting);
            this.Name = "SettingsControl";
            this.panelServerPrinting.ResumeLayout(false);
            this.panelServerPrinting.PerformLayout();
            this.panelLocalPrinting.ResumeLayout(false);
            this.panelLocalPrinting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.updTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.updMaxDPI)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.updScale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.updDefNumberCopies)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtFolderPath;
        private System.Windows.Forms.Button btnFolder;
        private System.Windows.Forms.ComboBox cmbPrinters;
        private System.Windows.Forms.Label label2;
        private NETCommon.FileFolderBrowserExtension fileFolderBrowserExtension1;
        private System.Windows.Forms.Panel panelServerPrinting;
        private System.Windows.Forms.RadioButton rServerPrinting;
        private System.Windows.Forms.RadioButton rLocalPrinting;
        private System.Windows.Forms.Panel panelLocalPrinting;
        private System.Windows.Forms.Label labelPrinter;
        private System.Windows.Forms.ComboBox cmbLocalPrinters;
        private System.Windows.Forms.ComboBox cmbOrientation;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cmbMode;
        private System.Windows.Forms.NumericUpDown updScale;
        private System.Windows.Forms.Label labelPercent;
        private System.Windows.Forms.CheckBox chkDefaultPrinter;
        private System.Windows.Forms.NumericUpDown updTimeout;
        private System.Windows.Forms.Label labelTimeout;
        private System.Windows.Forms.NumericUpDown updMaxDPI;
        private System.Windows.Forms.Label labelMaxDPI;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown updDefNumberCopies;
        private System.Windows.Forms.ComboBox cmbEngine;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label labelPaperTry;
        private System.Windows.Forms.ComboBox cmbTray;
        private System.Windows.Forms.CheckBox chkPrintPreview;
    }
}
