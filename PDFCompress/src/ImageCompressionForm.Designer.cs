namespace PDFCompress
{
    partial class ImageCompressionForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageCompressionForm));
            this.checkBoxColor = new System.Windows.Forms.CheckBox();
            this.checkBoxGray = new System.Windows.Forms.CheckBox();
            this.checkBoxBw = new System.Windows.Forms.CheckBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.imageCompressionBw = new PDFCompress.ImageCompression();
            this.imageCompressionGray = new PDFCompress.ImageCompression();
            this.imageCompressionColor = new PDFCompress.ImageCompression();
            this.SuspendLayout();
            // 
            // checkBoxColor
            // 
            resources.ApplyResources(this.checkBoxColor, "checkBoxColor");
            this.checkBoxColor.Name = "checkBoxColor";
            this.checkBoxColor.UseVisualStyleBackColor = true;
            this.checkBoxColor.CheckedChanged += new System.EventHandler(this.checkBoxColor_CheckedChanged);
            // 
            // checkBoxGray
            // 
            resources.ApplyResources(this.checkBoxGray, "checkBoxGray");
            this.checkBoxGray.Name = "checkBoxGray";
            this.checkBoxGray.UseVisualStyleBackColor = true;
            this.checkBoxGray.CheckedChanged += new System.EventHandler(this.checkBoxGray_CheckedChanged);
            // 
            // checkBoxBw
            // 
            resources.ApplyResources(this.checkBoxBw, "checkBoxBw");
            this.checkBoxBw.Name = "checkBoxBw";
            this.checkBoxBw.UseVisualStyleBackColor = true;
            this.checkBoxBw.CheckedChanged += new System.EventHandler(this.checkBoxBw_CheckedChanged);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // imageCompressionBw
            // 
            resources.ApplyResources(this.imageCompressionBw, "imageCompressionBw");
            this.imageCompressionBw.Color = false;
            this.imageCompressionBw.IsDefault = true;
            this.imageCompressionBw.Jbig2Settings = null;
            this.imageCompressionBw.Jpeg2000Settings = null;
            this.imageCompressionBw.Jpeg2000SettingsGray = null;
            this.imageCompressionBw.JpegSettings = null;
            this.imageCompressionBw.Name = "imageCompressionBw";
            // 
            // imageCompressionGray
            // 
            resources.ApplyResources(this.imageCompressionGray, "imageCompressionGray");
            this.imageCompressionGray.Color = true;
            this.imageCompressionGray.IsDefault = true;
            this.imageCompressionGray.Jbig2Settings = null;
            this.imageCompressionGray.Jpeg2000Settings = null;
            this.imageCompressionGray.Jpeg2000SettingsGray = null;
            this.imageCompressionGray.JpegSettings = null;
            this.imageCompressionGray.Name = "imageCompressionGray";
            // 
            // imageCompressionColor
            // 
            resources.ApplyResources(this.imageCompressionColor, "imageCompressionColor");
            this.imageCompressionColor.Color = true;
            this.imageCompressionColor.IsDefault = true;
            this.imageCompressionColor.Jbig2Settings = null;
            this.imageCompressionColor.Jpeg2000Settings = null;
            this.imageCompressionColor.Jpeg2000SettingsGray = null;
            this.imageCompressionColor.JpegSettings = null;
            this.imageCompressionColor.Name = "imageCompressionColor";
            // 
            // ImageCompressionForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.checkBoxBw);
            this.Controls.Add(this.imageCompressionBw);
            this.Controls.Add(this.checkBoxGray);
            this.Controls.Add(this.imageCompressionGray);
            this.Controls.Add(this.checkBoxColor);
            this.Controls.Add(this.imageCompressionColor);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "ImageCompressionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private PDFCompress.ImageCompression imageCompressionColor;
        private System.Windows.Forms.CheckBox checkBoxColor;
        private System.Windows.Forms.CheckBox checkBoxGray;
        private PDFCompress.ImageCompression imageCompressionGray;
        private System.Windows.Forms.CheckBox checkBoxBw;
        private PDFCompress.ImageCompression imageCompressionBw;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
    }
}
