namespace eDocPluginPdfSign
{
    partial class FConfig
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FConfig));
            PDFSign.PDFSign pdfSign1 = new PDFSign.PDFSign();
            PDFSign.AppearanceSettings appearanceSettings1 = new PDFSign.AppearanceSettings();
            PDFSign.CertificateSettings certificateSettings1 = new PDFSign.CertificateSettings();
            PDFSign.SecuritySettings securitySettings1 = new PDFSign.SecuritySettings();
            PDFSign.TimeStampSettings timeStampSettings1 = new PDFSign.TimeStampSettings();
            this.cbSelectProfile = new System.Windows.Forms.CheckBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabProfiles = new System.Windows.Forms.TabPage();
            this.pdfSignUI1 = new PDFSign.PDFSignUI();
            this.tabAbout = new System.Windows.Forms.TabPage();
            this.LAppVers = new System.Windows.Forms.Label();
            this.pbLogo = new System.Windows.Forms.PictureBox();
            this.lkMay = new System.Windows.Forms.LinkLabel();
            this.lkAt = new System.Windows.Forms.LinkLabel();
            this.lAppNameV = new System.Windows.Forms.Label();
            this.BActivate = new System.Windows.Forms.Button();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabProfiles.SuspendLayout();
            this.tabAbout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // cbSelectProfile
            // 
            resources.ApplyResources(this.cbSelectProfile, "cbSelectProfile");
            this.cbSelectProfile.BackColor = System.Drawing.Color.Transparent;
            this.cbSelectProfile.Name = "cbSelectProfile";
            this.cbSelectProfile.UseVisualStyleBackColor = false;
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabProfiles);
            this.tabControl1.Controls.Add(this.tabAbout);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabProfiles
            // 
            this.tabProfiles.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tabProfiles.Controls.Add(this.pdfSignUI1);
            resources.ApplyResources(this.tabProfiles, "tabProfiles");
            this.tabProfiles.Name = "tabProfiles";
            // 
            // pdfSignUI1
            // 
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
            this.pdfSignUI1.ShowDropZone = false;
            // 
            // tabAbout
            // 
            this.tabAbout.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tabAbout.Controls.Add(this.LAppVers);
            this.tabAbout.Controls.Add(this.pbLogo);
            this.tabAbout.Controls.Add(this.lkMay);
            this.tabAbout.Controls.Add(this.lkAt);
            this.tabAbout.Controls.Add(this.lAppNameV);
            resources.ApplyResources(this.tabAbout, "tabAbout");
            this.tabAbout.Name = "tabAbout";
            // 
            // LAppVers
            // 
            resources.ApplyResources(this.LAppVers, "LAppVers");
            this.LAppVers.Name = "LAppVers";
            // 
            // pbLogo
            // 
            this.pbLogo.BackColor = System.Drawing.Color.Transparent;
            this.pbLogo.Image = global::eDocPluginPdfSign.Properties.Resources.eDocPrintPro_PDF_WS_transparent;
            resources.ApplyResources(this.pbLogo, "pbLogo");
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.TabStop = false;
            // 
            // lkMay
            // 
            resources.ApplyResources(this.lkMay, "lkMay");
            this.lkMay.BackColor = System.Drawing.Color.Transparent;
            this.lkMay.Name = "lkMay";
            this.lkMay.TabStop = true;
            this.lkMay.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkMay_LinkClicked_1);
            // 
            // lkAt
            // 
            resources.ApplyResources(this.lkAt, "lkAt");
            this.lkAt.BackColor = System.Drawing.Color.Transparent;
            this.lkAt.Name = "lkAt";
            this.lkAt.TabStop = true;
            this.lkAt.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkAt_LinkClicked_1);
            // 
            // lAppNameV
            // 
            resources.ApplyResources(this.lAppNameV, "lAppNameV");
            this.lAppNameV.BackColor = System.Drawing.Color.Transparent;
            this.lAppNameV.Name = "lAppNameV";
            // 
            // BActivate
            // 
            resources.ApplyResources(this.BActivate, "BActivate");
            this.BActivate.Name = "BActivate";
            this.BActivate.UseVisualStyleBackColor = true;
            this.BActivate.Click += new System.EventHandler(this.BActivate_Click_1);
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
            // FConfig
            // 
            this.AcceptButton = this.btOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.BActivate);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.cbSelectProfile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FConfig";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FConfig_FormClosing);
            this.Load += new System.EventHandler(this.FConfig_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabProfiles.ResumeLayout(false);
            this.tabAbout.ResumeLayout(false);
            this.tabAbout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox cbSelectProfile;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabProfiles;
        private System.Windows.Forms.TabPage tabAbout;
        private System.Windows.Forms.Label LAppVers;
        private System.Windows.Forms.PictureBox pbLogo;
        private System.Windows.Forms.LinkLabel lkMay;
        private System.Windows.Forms.LinkLabel lkAt;
        private System.Windows.Forms.Label lAppNameV;
        private System.Windows.Forms.Button BActivate;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btCancel;
        private PDFSign.PDFSignUI pdfSignUI1;
    }
}
