namespace eDocPluginPdfSign
{
    partial class FConfigShort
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FConfigShort));
            PDFSign.PDFSign pdfSign1 = new PDFSign.PDFSign();
            PDFSign.AppearanceSettings appearanceSettings1 = new PDFSign.AppearanceSettings();
            PDFSign.CertificateSettings certificateSettings1 = new PDFSign.CertificateSettings();
            PDFSign.SecuritySettings securitySettings1 = new PDFSign.SecuritySettings();
            PDFSign.TimeStampSettings timeStampSettings1 = new PDFSign.TimeStampSettings();
            this.pdfSignUI1 = new PDFSign.PDFSignUI();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // pdfSignUI1
            // 
            this.pdfSignUI1.BackColor = System.Drawing.SystemColors.ButtonFace;
            resources.ApplyResources(this.pdfSignUI1, "pdfSignUI1");
            this.pdfSignUI1.Name = "pdfSignUI1";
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
            appearanceSettings1.Right2LeftText = false;
            appearanceSettings1.SignatureBox = PDFSign.AppearanceSettings.signatureBox.Signer | PDFSign.AppearanceSettings.signatureBox.Date | PDFSign.AppearanceSettings.signatureBox.Reason | PDFSign.AppearanceSettings.signatureBox.Location;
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
            certificateSettings1.IssuerOrPath = "C:\\ProgramData\\PDFSign\\Certificates\\Test - Certificate for PDFSign.pfx";
            certificateSettings1.Location = PDFSign.CertificateSettings.CertificateLocation.File;
            certificateSettings1.Password = "<certificate-password>";
            certificateSettings1.Pin = "";
            certificateSettings1.SN = "";
            certificateSettings1.Store = PDFSign.CertificateSettings.CertificateStore.LocalMachine;
            certificateSettings1.To = new System.DateTime(2027, 1, 1, 16, 34, 4, 0);
            pdfSign1.CertificateSettings = certificateSettings1;
            pdfSign1.CertifyDocument = PDFSign.PDFSign.CertifyRights.None;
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
            pdfSign1.Reason = "Ich bin der Author des Dokuments";
            securitySettings1.AllowAccesibility = false;
            securitySettings1.AllowCopy = false;
            securitySettings1.Change = PDFSign.SecuritySettings.ChangePermissions.None;
            securitySettings1.Description = "";
            securitySettings1.Email = "";
            securitySettings1.Level = PDFSign.SecuritySettings.EncLevel.AES_128;
            securitySettings1.MasterPassword = "";
            securitySettings1.OpenPassword = "";
            securitySettings1.Print = PDFSign.SecuritySettings.PrintPermissions.None;
            securitySettings1.Profile = "default";
            pdfSign1.SecuritySettings = securitySettings1;
            pdfSign1.Service = false;
            pdfSign1.SignatureVisible = true;
            pdfSign1.SignedAction = PDFSign.PDFSign.Action.Open;
            pdfSign1.Suffix = "-signed";
            timeStampSettings1.Algorythm = "SHA1";
            timeStampSettings1.Authentication = false;
            timeStampSettings1.Nonce = false;
            timeStampSettings1.Password = "";
            timeStampSettings1.Policy = "";
            timeStampSettings1.Url = "http://ca.signfiles.com/TSAServer.aspx";
            timeStampSettings1.User = "";
            pdfSign1.TimeStampSettings = timeStampSettings1;
            pdfSign1.UserData = null;
            this.pdfSignUI1.PDFSign = pdfSign1;
            this.pdfSignUI1.RenderMode = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
            this.pdfSignUI1.ShowAction = false;
            this.pdfSignUI1.ShowDropZone = false;
            // 
            // btOK
            // 
            resources.ApplyResources(this.btOK, "btOK");
            this.btOK.Name = "btOK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btCancel, "btCancel");
            this.btCancel.Name = "btCancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // FConfigShort
            // 
            this.AcceptButton = this.btOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.pdfSignUI1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FConfigShort";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FConfig_FormClosing);
            this.Load += new System.EventHandler(this.FConfig_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private PDFSign.PDFSignUI pdfSignUI1;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btCancel;
    }
}
