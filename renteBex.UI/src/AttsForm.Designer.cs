namespace renteBex.UI
{
    partial class AttsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AttsForm));
            this.chkPdfAtt = new System.Windows.Forms.CheckBox();
            this.panelAttachments = new System.Windows.Forms.Panel();
            this.panelZip = new System.Windows.Forms.Panel();
            this.chkDoNotUseFolderZip = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtZipName = new System.Windows.Forms.TextBox();
            this.chkZipAttachments = new System.Windows.Forms.CheckBox();
            this.panelAttachFiles = new System.Windows.Forms.Panel();
            this.btnMinus = new System.Windows.Forms.Button();
            this.btnPlus = new System.Windows.Forms.Button();
            this.listFiles = new System.Windows.Forms.ListView();
            this.colFileName = new System.Windows.Forms.ColumnHeader();
            this.colDescr = new System.Windows.Forms.ColumnHeader();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.chkDeleteEmbeddedFiles2 = new System.Windows.Forms.CheckBox();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.btnFileName = new System.Windows.Forms.Button();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.rAttachFiles = new System.Windows.Forms.RadioButton();
            this.panelPredefinedFolder = new System.Windows.Forms.Panel();
            this.chkDeleteEmbeddedFiles1 = new System.Windows.Forms.CheckBox();
            this.chkSilent = new System.Windows.Forms.CheckBox();
            this.txtExtFilter = new System.Windows.Forms.TextBox();
            this.chkExtFilter = new System.Windows.Forms.CheckBox();
            this.btnFolder = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtFolder = new System.Windows.Forms.TextBox();
            this.rFolderAndFilter = new System.Windows.Forms.RadioButton();
            this.rSelectAtts = new System.Windows.Forms.RadioButton();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.fileFolderBrowserExtension1 = new NETCommon.FileFolderBrowserExtension();
            this.fileFolderBrowserExtension2 = new NETCommon.FileFolderBrowserExtension();
            this.panelAttachments.SuspendLayout();
            this.panelZip.SuspendLayout();
            this.panelAttachFiles.SuspendLayout();
            this.panelPredefinedFolder.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkPdfAtt
            // 
            resources.ApplyResources(this.chkPdfAtt, "chkPdfAtt");
            this.chkPdfAtt.Name = "chkPdfAtt";
            this.chkPdfAtt.UseVisualStyleBackColor = true;
            this.chkPdfAtt.CheckedChanged += new System.EventHandler(this.chkPdfAtt_CheckedChanged);
            // 
            // panelAttachments
            // 
            resources.ApplyResources(this.panelAttachments, "panelAttachments");
            this.panelAttachments.Controls.Add(this.panelZip);
            this.panelAttachments.Controls.Add(this.chkZipAttachments);
            this.panelAttachments.Controls.Add(this.panelAttachFiles);
            this.panelAttachments.Controls.Add(this.rAttachFiles);
            this.panelAttachments.Controls.Add(this.panelPredefinedFolder);
            this.panelAttachments.Controls.Add(this.rFolderAndFilter);
            this.panelAttachments.Controls.Add(this.rSelectAtts);
            this.panelAttachments.Name = "panelAttachments";
            // 
            // panelZip
            // 
            resources.ApplyResources(this.panelZip, "panelZip");
            this.panelZip.Controls.Add(this.chkDoNotUseFolderZip);
            this.panelZip.Controls.Add(this.label4);
            this.panelZip.Controls.Add(this.txtZipName);
            this.panelZip.Name = "panelZip";
            // 
            // chkDoNotUseFolderZip
            // 
            resources.ApplyResources(this.chkDoNotUseFolderZip, "chkDoNotUseFolderZip");
            this.chkDoNotUseFolderZip.Name = "chkDoNotUseFolderZip";
            this.chkDoNotUseFolderZip.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // txtZipName
            // 
            resources.ApplyResources(this.txtZipName, "txtZipName");
            this.txtZipName.Name = "txtZipName";
            // 
            // chkZipAttachments
            // 
            resources.ApplyResources(this.chkZipAttachments, "chkZipAttachments");
            this.chkZipAttachments.Name = "chkZipAttachments";
            this.chkZipAttachments.UseVisualStyleBackColor = true;
            this.chkZipAttachments.CheckedChanged += new System.EventHandler(this.chkZipAttachments_CheckedChanged);
            // 
            // panelAttachFiles
            // 
            resources.ApplyResources(this.panelAttachFiles, "panelAttachFiles");
            this.panelAttachFiles.Controls.Add(this.btnMinus);
            this.panelAttachFiles.Controls.Add(this.btnPlus);
            this.panelAttachFiles.Controls.Add(this.listFiles);
            this.panelAttachFiles.Controls.Add(this.label3);
            this.panelAttachFiles.Controls.Add(this.label2);
            this.panelAttachFiles.Controls.Add(this.chkDeleteEmbeddedFiles2);
            this.panelAttachFiles.Controls.Add(this.txtDescription);
            this.panelAttachFiles.Controls.Add(this.btnFileName);
            this.panelAttachFiles.Controls.Add(this.txtFileName);
            this.panelAttachFiles.Name = "panelAttachFiles";
            // 
            // btnMinus
            // 
            resources.ApplyResources(this.btnMinus, "btnMinus");
            this.btnMinus.Name = "btnMinus";
            this.btnMinus.UseVisualStyleBackColor = true;
            this.btnMinus.Click += new System.EventHandler(this.btnMinus_Click);
            // 
            // btnPlus
            // 
            resources.ApplyResources(this.btnPlus, "btnPlus");
            this.btnPlus.Name = "btnPlus";
            this.btnPlus.UseVisualStyleBackColor = true;
            this.btnPlus.Click += new System.EventHandler(this.btnPlus_Click);
            // 
            // listFiles
            // 
            resources.ApplyResources(this.listFiles, "listFiles");
            this.listFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colFileName,
            this.colDescr});
            this.listFiles.FullRowSelect = true;
            this.listFiles.MultiSelect = false;
            this.listFiles.Name = "listFiles";
            this.listFiles.UseCompatibleStateImageBehavior = false;
            this.listFiles.View = System.Windows.Forms.View.Details;
            // 
            // colFileName
            // 
            resources.ApplyResources(this.colFileName, "colFileName");
            // 
            // colDescr
            // 
            resources.ApplyResources(this.colDescr, "colDescr");
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // chkDeleteEmbeddedFiles2
            // 
            resources.ApplyResources(this.chkDeleteEmbeddedFiles2, "chkDeleteEmbeddedFiles2");
            this.chkDeleteEmbeddedFiles2.Name = "chkDeleteEmbeddedFiles2";
            this.chkDeleteEmbeddedFiles2.UseVisualStyleBackColor = true;
            // 
            // txtDescription
            // 
            resources.ApplyResources(this.txtDescription, "txtDescription");
            this.txtDescription.Name = "txtDescription";
            // 
            // btnFileName
            // 
            resources.ApplyResources(this.btnFileName, "btnFileName");
            this.btnFileName.Name = "btnFileName";
            this.btnFileName.UseVisualStyleBackColor = true;
            // 
            // txtFileName
            // 
            resources.ApplyResources(this.txtFileName, "txtFileName");
            this.txtFileName.Name = "txtFileName";
            // 
            // rAttachFiles
            // 
            resources.ApplyResources(this.rAttachFiles, "rAttachFiles");
            this.rAttachFiles.Name = "rAttachFiles";
            this.rAttachFiles.TabStop = true;
            this.rAttachFiles.UseVisualStyleBackColor = true;
            this.rAttachFiles.CheckedChanged += new System.EventHandler(this.rAttachFiles_CheckedChanged);
            // 
            // panelPredefinedFolder
            // 
            resources.ApplyResources(this.panelPredefinedFolder, "panelPredefinedFolder");
            this.panelPredefinedFolder.Controls.Add(this.chkDeleteEmbeddedFiles1);
            this.panelPredefinedFolder.Controls.Add(this.chkSilent);
            this.panelPredefinedFolder.Controls.Add(this.txtExtFilter);
            this.panelPredefinedFolder.Controls.Add(this.chkExtFilter);
            this.panelPredefinedFolder.Controls.Add(this.btnFolder);
            this.panelPredefinedFolder.Controls.Add(this.label1);
            this.panelPredefinedFolder.Controls.Add(this.txtFolder);
            this.panelPredefinedFolder.Name = "panelPredefinedFolder";
            // 
            // chkDeleteEmbeddedFiles1
            // 
            resources.ApplyResources(this.chkDeleteEmbeddedFiles1, "chkDeleteEmbeddedFiles1");
            this.chkDeleteEmbeddedFiles1.Name = "chkDeleteEmbeddedFiles1";
            this.chkDeleteEmbeddedFiles1.UseVisualStyleBackColor = true;
            // 
            // chkSilent
            // 
            resources.ApplyResources(this.chkSilent, "chkSilent");
            this.chkSilent.Name = "chkSilent";
            this.chkSilent.UseVisualStyleBackColor = true;
            // 
            // txtExtFilter
            // 
            resources.ApplyResources(this.txtExtFilter, "txtExtFilter");
            this.txtExtFilter.Name = "txtExtFilter";
            // 
            // chkExtFilter
            // 
            resources.ApplyResources(this.chkExtFilter, "chkExtFilter");
            this.chkExtFilter.Name = "chkExtFilter";
            this.chkExtFilter.UseVisualStyleBackColor = true;
            this.chkExtFilter.CheckedChanged += new System.EventHandler(this.chkExtFilter_CheckedChanged);
            // 
            // btnFolder
            // 
            resources.ApplyResources(this.btnFolder, "btnFolder");
            this.btnFolder.Name = "btnFolder";
            this.btnFolder.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtFolder
            // 
            resources.ApplyResources(this.txtFolder, "txtFolder");
            this.txtFolder.Name = "txtFolder";
            // 
            // rFolderAndFilter
            // 
            resources.ApplyResources(this.rFolderAndFilter, "rFolderAndFilter");
            this.rFolderAndFilter.Name = "rFolderAndFilter";
            this.rFolderAndFilter.TabStop = true;
            this.rFolderAndFilter.UseVisualStyleBackColor = true;
            this.rFolderAndFilter.CheckedChanged += new System.EventHandler(this.rFolderAndFilter_CheckedChanged);
            // 
            // rSelectAtts
            // 
            resources.ApplyResources(this.rSelectAtts, "rSelectAtts");
            this.rSelectAtts.Name = "rSelectAtts";
            this.rSelectAtts.TabStop = true;
            this.rSelectAtts.UseVisualStyleBackColor = true;
            this.rSelectAtts.CheckedChanged += new System.EventHandler(this.rSelectAtts_CheckedChanged);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // fileFolderBrowserExtension1
            // 
            this.fileFolderBrowserExtension1.Button = this.btnFileName;
            this.fileFolderBrowserExtension1.Filter = "";
            this.fileFolderBrowserExtension1.TextBox = this.txtFileName;
            this.fileFolderBrowserExtension1.Type = NETCommon.FileFolderBrowserExtensionType.File;
            this.fileFolderBrowserExtension1.FileFolderSelected += new System.EventHandler(this.fileFolderBrowserExtension1_FileFolderSelected);
            // 
            // fileFolderBrowserExtension2
            // 
            this.fileFolderBrowserExtension2.Button = this.btnFolder;
            this.fileFolderBrowserExtension2.Filter = "";
            this.fileFolderBrowserExtension2.TextBox = this.txtFolder;
            this.fileFolderBrowserExtension2.Type = NETCommon.FileFolderBrowserExtensionType.Directory;
            // 
            // AttsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.panelAttachments);
            this.Controls.Add(this.chkPdfAtt);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AttsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.panelAttachments.ResumeLayout(false);
            this.panelAttachments.PerformLayout();
            this.panelZip.ResumeLayout(false);
            this.panelZip.PerformLayout();
            this.panelAttachFiles.ResumeLayout(false);
            this.panelAttachFiles.PerformLayout();
            this.panelPredefinedFolder.ResumeLayout(false);
            this.panelPredefinedFolder.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox chkPdfAtt;
        private System.Windows.Forms.Panel panelAttachments;
        private System.Windows.Forms.Panel panelPredefinedFolder;
        private System.Windows.Forms.Button btnFolder;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtFolder;
        private System.Windows.Forms.RadioButton rFolderAndFilter;
        private System.Windows.Forms.RadioButton rSelectAtts;
        private System.Windows.Forms.Panel panelZip;
        private System.Windows.Forms.CheckBox chkDoNotUseFolderZip;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtZipName;
        private System.Windows.Forms.CheckBox chkZipAttachments;
        private System.Windows.Forms.Panel panelAttachFiles;
        private System.Windows.Forms.Button btnMinus;
        private System.Windows.Forms.Button btnPlus;
        private System.Windows.Forms.ListView listFiles;
        private System.Windows.Forms.ColumnHeader colFileName;
        private System.Windows.Forms.ColumnHeader colDescr;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox chkDeleteEmbeddedFiles2;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Button btnFileName;
        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.RadioButton rAttachFiles;
        private System.Windows.Forms.CheckBox chkDeleteEmbeddedFiles1;
        private System.Windows.Forms.CheckBox chkSilent;
        private System.Windows.Forms.TextBox txtExtFilter;
        private System.Windows.Forms.CheckBox chkExtFilter;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private NETCommon.FileFolderBrowserExtension fileFolderBrowserExtension1;
        private NETCommon.FileFolderBrowserExtension fileFolderBrowserExtension2;
    }
}
