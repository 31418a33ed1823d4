namespace RalveLia
{
    partial class Exports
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Exports));
            this.profilesControl1 = new PDF2DOCXConverter.ProfilesControl();
            this.checkBoxDocx = new System.Windows.Forms.CheckBox();
            this.checkBoxRtf = new System.Windows.Forms.CheckBox();
            this.checkBoxHtml = new System.Windows.Forms.CheckBox();
            this.checkBoxXml = new System.Windows.Forms.CheckBox();
            this.checkBoxTxt = new System.Windows.Forms.CheckBox();
            this.checkBoxXls = new System.Windows.Forms.CheckBox();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.checkBoxError = new System.Windows.Forms.CheckBox();
            this.checkBoxSuccess = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // profilesControl1
            // 
            this.profilesControl1.AboutVisible = false;
            resources.ApplyResources(this.profilesControl1, "profilesControl1");
            this.profilesControl1.Application = "";
            this.profilesControl1.CreateDefaultProfile = false;
            this.profilesControl1.CurrentProfile = "def";
            this.profilesControl1.DropZoneVisible = false;
            this.profilesControl1.Name = "profilesControl1";
            this.profilesControl1.ProfilesExtension = ".pdx";
            this.profilesControl1.ProfilesFolder = "C:\\ProgramData\\PDF2DOCX";
            this.profilesControl1.ResultsVisible = false;
            this.profilesControl1.SelectionVisible = false;
            this.profilesControl1.ToolstripVisible = true;
            // 
            // checkBoxDocx
            // 
            resources.ApplyResources(this.checkBoxDocx, "checkBoxDocx");
            this.checkBoxDocx.Name = "checkBoxDocx";
            this.checkBoxDocx.UseVisualStyleBackColor = true;
            // 
            // checkBoxRtf
            // 
            resources.ApplyResources(this.checkBoxRtf, "checkBoxRtf");
            this.checkBoxRtf.Name = "checkBoxRtf";
            this.checkBoxRtf.UseVisualStyleBackColor = true;
            // 
            // checkBoxHtml
            // 
            resources.ApplyResources(this.checkBoxHtml, "checkBoxHtml");
            this.checkBoxHtml.Name = "checkBoxHtml";
            this.checkBoxHtml.UseVisualStyleBackColor = true;
            // 
            // checkBoxXml
            // 
            resources.ApplyResources(this.checkBoxXml, "checkBoxXml");
            this.checkBoxXml.Name = "checkBoxXml";
            this.checkBoxXml.UseVisualStyleBackColor = true;
            // 
            // checkBoxTxt
            // 
            resources.ApplyResources(this.checkBoxTxt, "checkBoxTxt");
            this.checkBoxTxt.Name = "checkBoxTxt";
            this.checkBoxTxt.UseVisualStyleBackColor = true;
            // 
            // checkBoxXls
            // 
            resources.ApplyResources(this.checkBoxXls, "checkBoxXls");
            this.checkBoxXls.Name = "checkBoxXls";
            this.checkBoxXls.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // checkBoxError
            // 
            resources.ApplyResources(this.checkBoxError, "checkBoxError");
            this.checkBoxError.Name = "checkBoxError";
            this.checkBoxError.UseVisualStyleBackColor = true;
            // 
            // checkBoxSuccess
            // 
            resources.ApplyResources(this.checkBoxSuccess, "checkBoxSuccess");
            this.checkBoxSuccess.Name = "checkBoxSuccess";
            this.checkBoxSuccess.UseVisualStyleBackColor = true;
            // 
            // Exports
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.checkBoxSuccess);
            this.Controls.Add(this.checkBoxError);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.checkBoxXls);
            this.Controls.Add(this.checkBoxTxt);
            this.Controls.Add(this.checkBoxXml);
            this.Controls.Add(this.checkBoxHtml);
            this.Controls.Add(this.checkBoxRtf);
            this.Controls.Add(this.checkBoxDocx);
            this.Controls.Add(this.profilesControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Exports";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private PDF2DOCXConverter.ProfilesControl profilesControl1;
        private System.Windows.Forms.CheckBox checkBoxDocx;
        private System.Windows.Forms.CheckBox checkBoxRtf;
        private System.Windows.Forms.CheckBox checkBoxHtml;
        private System.Windows.Forms.CheckBox checkBoxXml;
        private System.Windows.Forms.CheckBox checkBoxTxt;
        private System.Windows.Forms.CheckBox checkBoxXls;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.CheckBox checkBoxError;
        private System.Windows.Forms.CheckBox checkBoxSuccess;
    }
}
