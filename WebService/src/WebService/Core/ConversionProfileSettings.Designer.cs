namespace WebService.Core
{
    partial class ConversionProfileSettings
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConversionProfileSettings));
            PDFSign.PDFSign pdfSign1 = new PDFSign.PDFSign();
            PDFSign.AppearanceSettings appearanceSettings1 = new PDFSign.AppearanceSettings();
            PDFSign.CertificateSettings certificateSettings1 = new PDFSign.CertificateSettings();
            PDFSign.SecuritySettings securitySettings1 = new PDFSign.SecuritySettings();
            PDFSign.TimeStampSettings timeStampSettings1 = new PDFSign.TimeStampSettings();
            this.txtProfileName = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtWebCallback = new System.Windows.Forms.TextBox();
            this.label45 = new System.Windows.Forms.Label();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.pdfSignUI1 = new PDFSign.PDFSignUI();
            this.groupHeaderControl1 = new NETCommon.UI.Controls.GroupHeaderControl();
            this.fileFolderBrowserExtension1 = new NETCommon.FileFolderBrowserExtension();
            this.fdPdfForms = new NETCommon.FileFolderBrowserExtension();
            this.fileFolderBrowserExtension2 = new NETCommon.FileFolderBrowserExtension();
            this.SuspendLayout();
            // 
            // txtProfileName
            // 
            resources.ApplyResources(this.txtProfileName, "txtProfileName");
            this.txtProfileName.Name = "txtProfileName";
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
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // txtDescription
            // 
            resources.ApplyResources(this.txtDescription, "txtDescription");
            this.txtDescription.Name = "txtDescription";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtWebCallback
            // 
            resources.ApplyResources(this.txtWebCallback, "txtWebCallback");
            this.txtWebCallback.Name = "txtWebCallback";
            // 
            // label45
            // 
            resources.ApplyResources(this.label45, "label45");
            this.label45.Name = "label45";
            // 
            // btnImport
            // 
            resources.ApplyResources(this.btnImport, "btnImport");
            this.btnImport.Name = "btnImport";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnExport
            // 
            resources.ApplyResources(this.btnExport, "btnExport");
            this.btnExport.Name = "btnExport";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // pdfSignUI1
            // 
            resources.ApplyResources(this.pdfSignUI1, "pdfSignUI1");
            ((System.Windows.Forms.Control)this.pdfSignUI1).Name = "pdfSignUI1";
            appearanceSettings1.CustomFont = false;
            appearanceSettings1.CustomFontName = "Arial";
            appearanceSettings1.CustomPosition = ((System.Drawing.RectangleF)(resources.GetObject("appearanceSettings1.CustomPosition")));
            appearanceSettings1.CustomText = "";
            appearanceSettings1.DateFormat = "yyyy.MM.dd";
            appearanceSettings1.FontColor = System.Drawing.Color.Black;
            appearanceSettings1.FontName = "Helvetica";
            appearanceSettings1.FontSize = 8F;
            appearanceSettings1.ImagePath = "";
            appearanceSettings1.ImageTextRelation = PDFSign.AppearanceSettings.imageTextRelation.ImageLeft;
            appearanceSettings1.LabelDate = "Date";
            appearanceSettings1.LabelLocation = "Location";
            appearanceSettings1.LabelReason = "Reason";
            appearanceSettings1.Labels = false;
            appearanceSettings1.LabelSigner = "Signed by";
            appearanceSettings1.LargeBox = false;
            appearanceSettings1.Page = 1;
            appearanceSettings1.Pages = PDFSign.AppearanceSettings.pages.First;
            appearanceSettings1.Position = PDFSign.AppearanceSettings.position.BottomRight;
            appearanceSettings1.Right2LeftText = false;
            appearanceSettings1.SignatureBox = PDFSign.AppearanceSettings.signatureBox.SignedBy | PDFSign.AppearanceSettings.signatureBox.Reason | PDFSign.AppearanceSettings.signatureBox.Location | PDFSign.AppearanceSettings.signatureBox.Date;
            appearanceSettings1.StatusImage = false;
            appearanceSettings1.TextAlign = PDFSign.AppearanceSettings.SignatureTextAlign.Left;
            appearanceSettings1.UseCustomText = false;
            pdfSign1.AppearanceSettings = appearanceSettings1;
            pdfSign1.Application = "";
            pdfSign1.ApplyTimeStamp = false;
            pdfSign1.AskMasterPassword = false;
            pdfSign1.AskPassword = false;
            pdfSign1.AskSecurityProfile = false;
            certificateSettings1.From = new System.DateTime(2017, 12, 21, 16, 34, 4, 0);
            certificateSettings1.IssuerOrPath = "C:\\ProgramData\\PDFSignService\\Test - Certificate for PDFSignService.pfx";
            certificateSettings1.Location = PDFSign.CertificateSettings.CertificateLocation.File;
            certificateSettings1.Password = "<CERTIFICATE_PASSWORD>";
            certificateSettings1.Pin = "";
            certificateSettings1.SN = "";
            certificateSettings1.Store = PDFSign.CertificateSettings.CertificateStore.CurrentUser;
            certificateSettings1.To = new System.DateTime(2027, 1, 1, 16, 34, 4, 0);
            pdfSign1.CertificateSettings = certificateSettings1;
            pdfSign1.CertifyDocument = PDFSign.PDFSign.CertifyRights.NoChanges;
            pdfSign1.EncryptDocument = false;
            pdfSign1.EncryptOnly = false;
            pdfSign1.HashAlgorithm = PDFSign.PDFSign.Hash.SHA512;
            pdfSign1.Location = "";
            pdfSign1.OutputFolder = "";
            pdfSign1.Password = "";
            pdfSign1.Pdfa = true;
            pdfSign1.PopupLocation = new System.Drawing.Point(0, 0);
            pdfSign1.Preprocess = true;
            pdfSign1.Producer = "";
            pdfSign1.Reason = "I am the author of this document";
            securitySettings1.AllowAccesibility = true;
            securitySettings1.AllowCopy = true;
            securitySettings1.Change = PDFSign.SecuritySettings.ChangePermissions.None;
            securitySettings1.Description = "";
            securitySettings1.Email = "";
            securitySettings1.Level = PDFSign.SecuritySettings.EncLevel.AES128;
            securitySettings1.MasterPassword = "<MASTER_PASSWORD>";
            securitySettings1.OpenPassword = "";
            securitySettings1.Print = PDFSign.SecuritySettings.PrintPermissions.None;
            securitySettings1.Profile = "default";
            pdfSign1.SecuritySettings = securitySettings1;
            pdfSign1.Service = true;
            pdfSign1.SignatureVisible = true;
            pdfSign1.SignedAction = PDFSign.PDFSign.Action.Open;
            pdfSign1.Suffix = "-signed";
            timeStampSettings1.Algorythm = "SHA1";
            timeStampSettings1.Authentication = false;
            timeStampSettings1.Nonce = false;
            timeStampSettings1.Password = "";
            timeStampSettings1.Policy = "";
            timeStampSettings1.Url = "http://ca.galnolix.com/TSAServer.aspx";
            timeStampSettings1.User = "";
            pdfSign1.TimeStampSettings = timeStampSettings1;
            pdfSign1.UserData = null;
            this.pdfSignUI1.PDFSign = pdfSign1;
            this.pdfSignUI1.RenderMode = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
            this.pdfSignUI1.ShowAction = false;
            this.pdfSignUI1.ShowAskPassword = false;
            this.pdfSignUI1.ShowAskSecurityProfile = false;
            this.pdfSignUI1.ShowDropZone = false;
            this.pdfSignUI1.ShowProfiles = false;
            // 
            // groupHeaderControl1
            // 
            resources.ApplyResources(this.groupHeaderControl1, "groupHeaderControl1");
            this.groupHeaderControl1.Name = "groupHeaderControl1";
            // 
            // fileFolderBrowserExtension1
            // 
            this.fileFolderBrowserExtension1.Button = null;
            this.fileFolderBrowserExtension1.Filter = "";
            this.fileFolderBrowserExtension1.TextBox = null;
            this.fileFolderBrowserExtension1.Type = NETCommon.FileFolderBrowserExtensionType.OpenFile;
            // 
            // fdPdfForms
            // 
            this.fdPdfForms.Button = null;
            this.fdPdfForms.Filter = "";
            this.fdPdfForms.TextBox = null;
            this.fdPdfForms.Type = NETCommon.FileFolderBrowserExtensionType.BrowseFolder;
            // 
            // fileFolderBrowserExtension2
            // 
            this.fileFolderBrowserExtension2.Button = null;
            this.fileFolderBrowserExtension2.Filter = "Applications (*.exe)|*.exe";
            this.fileFolderBrowserExtension2.TextBox = null;
            this.fileFolderBrowserExtension2.Type = NETCommon.FileFolderBrowserExtensionType.OpenFile;
            // 
            // ConversionProfileSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.txtWebCallback);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.label45);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtProfileName);
            this.Controls.Add(this.groupHeaderControl1);
            this.Controls.Add(this.pdfSignUI1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConversionProfileSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private NETCommon.UI.Controls.GroupHeaderControl groupHeaderControl1;
        private System.Windows.Forms.TextBox txtProfileName;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Label label1;
        private NETCommon.FileFolderBrowserExtension fileFolderBrowserExtension1;
        private NETCommon.FileFolderBrowserExtension fdPdfForms;
        private NETCommon.FileFolderBrowserExtension fileFolderBrowserExtension2;
        private System.Windows.Forms.TextBox txtWebCallback;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnExport;
        private PDFSign.PDFSignUI pdfSignUI1;
    }
}
