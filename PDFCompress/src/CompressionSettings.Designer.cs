namespace PDFCompress
{
    partial class CompressionSettings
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompressionSettings));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageJpeg = new System.Windows.Forms.TabPage();
            this.buttonJpeg = new System.Windows.Forms.Button();
            this.checkBoxInvert = new System.Windows.Forms.CheckBox();
            this.checkBoxThumbnails = new System.Windows.Forms.CheckBox();
            this.numericUpDownThumbnail = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.checkBoxExif = new System.Windows.Forms.CheckBox();
            this.checkBoxUnknown = new System.Windows.Forms.CheckBox();
            this.checkBoxComments = new System.Windows.Forms.CheckBox();
            this.checkBoxSubsampling = new System.Windows.Forms.CheckBox();
            this.checkBoxHufmann = new System.Windows.Forms.CheckBox();
            this.checkBoxGray = new System.Windows.Forms.CheckBox();
            this.numericUpDownQuality = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxAnnotations = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPageJpeg2000 = new System.Windows.Forms.TabPage();
            this.label5 = new System.Windows.Forms.Label();
            this.buttonJpeg2000 = new System.Windows.Forms.Button();
            this.comboBoxFormat = new System.Windows.Forms.ComboBox();
            this.checkBoxWawelet = new System.Windows.Forms.CheckBox();
            this.checkBoxAlpha = new System.Windows.Forms.CheckBox();
            this.numericUpDownHeight = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.comboBoxProgression = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.numericUpDownWidth = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownLevels = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.checkBoxTiles = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.numericUpDownRatio = new System.Windows.Forms.NumericUpDown();
            this.comboBoxCompression = new System.Windows.Forms.ComboBox();
            this.tabPageJbig2 = new System.Windows.Forms.TabPage();
            this.buttonJbig2 = new System.Windows.Forms.Button();
            this.comboBoxDict = new System.Windows.Forms.ComboBox();
            this.checkBoxDict = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.checkBoxPrediction = new System.Windows.Forms.CheckBox();
            this.numericUpDownLossy = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.checkBoxLossy = new System.Windows.Forms.CheckBox();
            this.checkBoxMmr = new System.Windows.Forms.CheckBox();
            this.checkBoxRandom = new System.Windows.Forms.CheckBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPageJpeg.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownThumbnail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownQuality)).BeginInit();
            this.tabPageJpeg2000.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRatio)).BeginInit();
            this.tabPageJbig2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLossy)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabPageJpeg);
            this.tabControl1.Controls.Add(this.tabPageJpeg2000);
            this.tabControl1.Controls.Add(this.tabPageJbig2);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPageJpeg
            // 
            resources.ApplyResources(this.tabPageJpeg, "tabPageJpeg");
            this.tabPageJpeg.Controls.Add(this.buttonJpeg);
            this.tabPageJpeg.Controls.Add(this.checkBoxInvert);
            this.tabPageJpeg.Controls.Add(this.checkBoxThumbnails);
            this.tabPageJpeg.Controls.Add(this.numericUpDownThumbnail);
            this.tabPageJpeg.Controls.Add(this.label3);
            this.tabPageJpeg.Controls.Add(this.checkBoxExif);
            this.tabPageJpeg.Controls.Add(this.checkBoxUnknown);
            this.tabPageJpeg.Controls.Add(this.checkBoxComments);
            this.tabPageJpeg.Controls.Add(this.checkBoxSubsampling);
            this.tabPageJpeg.Controls.Add(this.checkBoxHufmann);
            this.tabPageJpeg.Controls.Add(this.checkBoxGray);
            this.tabPageJpeg.Controls.Add(this.numericUpDownQuality);
            this.tabPageJpeg.Controls.Add(this.label2);
            this.tabPageJpeg.Controls.Add(this.comboBoxAnnotations);
            this.tabPageJpeg.Controls.Add(this.label1);
            this.tabPageJpeg.Name = "tabPageJpeg";
            this.tabPageJpeg.UseVisualStyleBackColor = true;
            // 
            // buttonJpeg
            // 
            resources.ApplyResources(this.buttonJpeg, "buttonJpeg");
            this.buttonJpeg.Name = "buttonJpeg";
            this.buttonJpeg.UseVisualStyleBackColor = true;
            this.buttonJpeg.Click += new System.EventHandler(this.buttonJpeg_Click);
            // 
            // checkBoxInvert
            // 
            resources.ApplyResources(this.checkBoxInvert, "checkBoxInvert");
            this.checkBoxInvert.Name = "checkBoxInvert";
            this.checkBoxInvert.UseVisualStyleBackColor = true;
            // 
            // checkBoxThumbnails
            // 
            resources.ApplyResources(this.checkBoxThumbnails, "checkBoxThumbnails");
            this.checkBoxThumbnails.Name = "checkBoxThumbnails";
            this.checkBoxThumbnails.UseVisualStyleBackColor = true;
            this.checkBoxThumbnails.CheckedChanged += new System.EventHandler(this.checkBoxThumbnails_CheckedChanged);
            // 
            // numericUpDownThumbnail
            // 
            resources.ApplyResources(this.numericUpDownThumbnail, "numericUpDownThumbnail");
            this.numericUpDownThumbnail.Maximum = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this.numericUpDownThumbnail.Minimum = new decimal(new int[] {
            48,
            0,
            0,
            0});
            this.numericUpDownThumbnail.Name = "numericUpDownThumbnail";
            this.numericUpDownThumbnail.Value = new decimal(new int[] {
            160,
            0,
            0,
            0});
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // checkBoxExif
            // 
            resources.ApplyResources(this.checkBoxExif, "checkBoxExif");
            this.checkBoxExif.Name = "checkBoxExif";
            this.checkBoxExif.UseVisualStyleBackColor = true;
            // 
            // checkBoxUnknown
            // 
            resources.ApplyResources(this.checkBoxUnknown, "checkBoxUnknown");
            this.checkBoxUnknown.Name = "checkBoxUnknown";
            this.checkBoxUnknown.UseVisualStyleBackColor = true;
            // 
            // checkBoxComments
            // 
            resources.ApplyResources(this.checkBoxComments, "checkBoxComments");
            this.checkBoxComments.Name = "checkBoxComments";
            this.checkBoxComments.UseVisualStyleBackColor = true;
            // 
            // checkBoxSubsampling
            // 
            resources.ApplyResources(this.checkBoxSubsampling, "checkBoxSubsampling");
            this.checkBoxSubsampling.Name = "checkBoxSubsampling";
            this.checkBoxSubsampling.UseVisualStyleBackColor = true;
            // 
            // checkBoxHufmann
            // 
            resources.ApplyResources(this.checkBoxHufmann, "checkBoxHufmann");
            this.checkBoxHufmann.Name = "checkBoxHufmann";
            this.checkBoxHufmann.UseVisualStyleBackColor = true;
            // 
            // checkBoxGray
            // 
            resources.ApplyResources(this.checkBoxGray, "checkBoxGray");
            this.checkBoxGray.Name = "checkBoxGray";
            this.checkBoxGray.UseVisualStyleBackColor = true;
            // 
            // numericUpDownQuality
            // 
            resources.ApplyResources(this.numericUpDownQuality, "numericUpDownQuality");
            this.numericUpDownQuality.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownQuality.Name = "numericUpDownQuality";
            this.numericUpDownQuality.Value = new decimal(new int[] {
            70,
            0,
            0,
            0});
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // comboBoxAnnotations
            // 
            resources.ApplyResources(this.comboBoxAnnotations, "comboBoxAnnotations");
            this.comboBoxAnnotations.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAnnotations.FormattingEnabled = true;
            this.comboBoxAnnotations.Items.AddRange(new object[] {
            resources.GetString("comboBoxAnnotations.Items"),
            resources.GetString("comboBoxAnnotations.Items1"),
            resources.GetString("comboBoxAnnotations.Items2")});
            this.comboBoxAnnotations.Name = "comboBoxAnnotations";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tabPageJpeg2000
            // 
            resources.ApplyResources(this.tabPageJpeg2000, "tabPageJpeg2000");
            this.tabPageJpeg2000.Controls.Add(this.label5);
            this.tabPageJpeg2000.Controls.Add(this.buttonJpeg2000);
            this.tabPageJpeg2000.Controls.Add(this.comboBoxFormat);
            this.tabPageJpeg2000.Controls.Add(this.checkBoxWawelet);
            this.tabPageJpeg2000.Controls.Add(this.checkBoxAlpha);
            this.tabPageJpeg2000.Controls.Add(this.numericUpDownHeight);
            this.tabPageJpeg2000.Controls.Add(this.label4);
            this.tabPageJpeg2000.Controls.Add(this.label8);
            this.tabPageJpeg2000.Controls.Add(this.comboBoxProgression);
            this.tabPageJpeg2000.Controls.Add(this.label7);
            this.tabPageJpeg2000.Controls.Add(this.numericUpDownWidth);
            this.tabPageJpeg2000.Controls.Add(this.numericUpDownLevels);
            this.tabPageJpeg2000.Controls.Add(this.label10);
            this.tabPageJpeg2000.Controls.Add(this.checkBoxTiles);
            this.tabPageJpeg2000.Controls.Add(this.label6);
            this.tabPageJpeg2000.Controls.Add(this.label9);
            this.tabPageJpeg2000.Controls.Add(this.numericUpDownRatio);
            this.tabPageJpeg2000.Controls.Add(this.comboBoxCompression);
            this.tabPageJpeg2000.Name = "tabPageJpeg2000";
            this.tabPageJpeg2000.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // buttonJpeg2000
            // 
            resources.ApplyResources(this.buttonJpeg2000, "buttonJpeg2000");
            this.buttonJpeg2000.Name = "buttonJpeg2000";
            this.buttonJpeg2000.UseVisualStyleBackColor = true;
            this.buttonJpeg2000.Click += new System.EventHandler(this.buttonJpeg2000_Click);
            // 
            // comboBoxFormat
            // 
            resources.ApplyResources(this.comboBoxFormat, "comboBoxFormat");
            this.comboBoxFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFormat.FormattingEnabled = true;
            this.comboBoxFormat.Items.AddRange(new object[] {
            resources.GetString("comboBoxFormat.Items"),
            resources.GetString("comboBoxFormat.Items1")});
            this.comboBoxFormat.Name = "comboBoxFormat";
            // 
            // checkBoxWawelet
            // 
            resources.ApplyResources(this.checkBoxWawelet, "checkBoxWawelet");
            this.checkBoxWawelet.Name = "checkBoxWawelet";
            this.checkBoxWawelet.UseVisualStyleBackColor = true;
            this.checkBoxWawelet.CheckedChanged += new System.EventHandler(this.checkBoxWawelet_CheckedChanged);
            // 
            // checkBoxAlpha
            // 
            resources.ApplyResources(this.checkBoxAlpha, "checkBoxAlpha");
            this.checkBoxAlpha.Name = "checkBoxAlpha";
            this.checkBoxAlpha.UseVisualStyleBackColor = true;
            // 
            // numericUpDownHeight
            // 
            resources.ApplyResources(this.numericUpDownHeight, "numericUpDownHeight");
            this.numericUpDownHeight.Maximum = new decimal(new int[] {
            65536,
            0,
            0,
            0});
            this.numericUpDownHeight.Minimum = new decimal(new int[] {
            32,
            0,
            0,
            0});
            this.numericUpDownHeight.Name = "numericUpDownHeight";
            this.numericUpDownHeight.Value = new decimal(new int[] {
            512,
            0,
            0,
            0});
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // comboBoxProgression
            // 
            resources.ApplyResources(this.comboBoxProgression, "comboBoxProgression");
            this.comboBoxProgression.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProgression.FormattingEnabled = true;
            this.comboBoxProgression.Items.AddRange(new object[] {
            resources.GetString("comboBoxProgression.Items"),
            resources.GetString("comboBoxProgression.Items1"),
            resources.GetString("comboBoxProgression.Items2"),
            resources.GetString("comboBoxProgression.Items3"),
            resources.GetString("comboBoxProgression.Items4")});
            this.comboBoxProgression.Name = "comboBoxProgression";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // numericUpDownWidth
            // 
            resources.ApplyResources(this.numericUpDownWidth, "numericUpDownWidth");
            this.numericUpDownWidth.Maximum = new decimal(new int[] {
            65536,
            0,
            0,
            0});
            this.numericUpDownWidth.Minimum = new decimal(new int[] {
            32,
            0,
            0,
            0});
            this.numericUpDownWidth.Name = "numericUpDownWidth";
            this.numericUpDownWidth.Value = new decimal(new int[] {
            512,
            0,
            0,
            0});
            // 
            // numericUpDownLevels
            // 
            resources.ApplyResources(this.numericUpDownLevels, "numericUpDownLevels");
            this.numericUpDownLevels.Maximum = new decimal(new int[] {
            32,
            0,
            0,
            0});
            this.numericUpDownLevels.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownLevels.Name = "numericUpDownLevels";
            this.numericUpDownLevels.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // checkBoxTiles
            // 
            resources.ApplyResources(this.checkBoxTiles, "checkBoxTiles");
            this.checkBoxTiles.Name = "checkBoxTiles";
            this.checkBoxTiles.UseVisualStyleBackColor = true;
            this.checkBoxTiles.CheckedChanged += new System.EventHandler(this.checkBoxTiles_CheckedChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // numericUpDownRatio
            // 
            resources.ApplyResources(this.numericUpDownRatio, "numericUpDownRatio");
            this.numericUpDownRatio.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numericUpDownRatio.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownRatio.Name = "numericUpDownRatio";
            this.numericUpDownRatio.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // comboBoxCompression
            // 
            resources.ApplyResources(this.comboBoxCompression, "comboBoxCompression");
            this.comboBoxCompression.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCompression.FormattingEnabled = true;
            this.comboBoxCompression.Items.AddRange(new object[] {
            resources.GetString("comboBoxCompression.Items"),
            resources.GetString("comboBoxCompression.Items1")});
            this.comboBoxCompression.Name = "comboBoxCompression";
            // 
            // tabPageJbig2
            // 
            resources.ApplyResources(this.tabPageJbig2, "tabPageJbig2");
            this.tabPageJbig2.Controls.Add(this.buttonJbig2);
            this.tabPageJbig2.Controls.Add(this.comboBoxDict);
            this.tabPageJbig2.Controls.Add(this.checkBoxDict);
            this.tabPageJbig2.Controls.Add(this.label12);
            this.tabPageJbig2.Controls.Add(this.checkBoxPrediction);
            this.tabPageJbig2.Controls.Add(this.numericUpDownLossy);
            this.tabPageJbig2.Controls.Add(this.label11);
            this.tabPageJbig2.Controls.Add(this.checkBoxLossy);
            this.tabPageJbig2.Controls.Add(this.checkBoxMmr);
            this.tabPageJbig2.Controls.Add(this.checkBoxRandom);
            this.tabPageJbig2.Name = "tabPageJbig2";
            this.tabPageJbig2.UseVisualStyleBackColor = true;
            // 
            // buttonJbig2
            // 
            resources.ApplyResources(this.buttonJbig2, "buttonJbig2");
            this.buttonJbig2.Name = "buttonJbig2";
            this.buttonJbig2.UseVisualStyleBackColor = true;
            this.buttonJbig2.Click += new System.EventHandler(this.buttonJbig2_Click);
            // 
            // comboBoxDict
            // 
            resources.ApplyResources(this.comboBoxDict, "comboBoxDict");
            this.comboBoxDict.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDict.FormattingEnabled = true;
            this.comboBoxDict.Items.AddRange(new object[] {
            resources.GetString("comboBoxDict.Items"),
            resources.GetString("comboBoxDict.Items1"),
            resources.GetString("comboBoxDict.Items2"),
            resources.GetString("comboBoxDict.Items3"),
            resources.GetString("comboBoxDict.Items4")});
            this.comboBoxDict.Name = "comboBoxDict";
            // 
            // checkBoxDict
            // 
            resources.ApplyResources(this.checkBoxDict, "checkBoxDict");
            this.checkBoxDict.Name = "checkBoxDict";
            this.checkBoxDict.UseVisualStyleBackColor = true;
            this.checkBoxDict.CheckedChanged += new System.EventHandler(this.checkBoxDict_CheckedChanged);
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // checkBoxPrediction
            // 
            resources.ApplyResources(this.checkBoxPrediction, "checkBoxPrediction");
            this.checkBoxPrediction.Name = "checkBoxPrediction";
            this.checkBoxPrediction.UseVisualStyleBackColor = true;
            // 
            // numericUpDownLossy
            // 
            resources.ApplyResources(this.numericUpDownLossy, "numericUpDownLossy");
            this.numericUpDownLossy.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownLossy.Name = "numericUpDownLossy";
            this.numericUpDownLossy.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // checkBoxLossy
            // 
            resources.ApplyResources(this.checkBoxLossy, "checkBoxLossy");
            this.checkBoxLossy.Name = "checkBoxLossy";
            this.checkBoxLossy.UseVisualStyleBackColor = true;
            this.checkBoxLossy.CheckedChanged += new System.EventHandler(this.checkBoxLossy_CheckedChanged);
            // 
            // checkBoxMmr
            // 
            resources.ApplyResources(this.checkBoxMmr, "checkBoxMmr");
            this.checkBoxMmr.Name = "checkBoxMmr";
            this.checkBoxMmr.UseVisualStyleBackColor = true;
            // 
            // checkBoxRandom
            // 
            resources.ApplyResources(this.checkBoxRandom, "checkBoxRandom");
            this.checkBoxRandom.Name = "checkBoxRandom";
            this.checkBoxRandom.UseVisualStyleBackColor = true;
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
            // CompressionSettings
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CompressionSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.CompressionSettings_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPageJpeg.ResumeLayout(false);
            this.tabPageJpeg.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownThumbnail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownQuality)).EndInit();
            this.tabPageJpeg2000.ResumeLayout(false);
            this.tabPageJpeg2000.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevels)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRatio)).EndInit();
            this.tabPageJbig2.ResumeLayout(false);
            this.tabPageJbig2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLossy)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageJpeg;
        private System.Windows.Forms.TabPage tabPageJpeg2000;
        private System.Windows.Forms.TabPage tabPageJbig2;
        private System.Windows.Forms.ComboBox comboBoxAnnotations;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numericUpDownQuality;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox checkBoxGray;
        private System.Windows.Forms.CheckBox checkBoxHufmann;
        private System.Windows.Forms.CheckBox checkBoxSubsampling;
        private System.Windows.Forms.CheckBox checkBoxComments;
        private System.Windows.Forms.CheckBox checkBoxUnknown;
        private System.Windows.Forms.CheckBox checkBoxExif;
        private System.Windows.Forms.NumericUpDown numericUpDownThumbnail;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox checkBoxThumbnails;
        private System.Windows.Forms.CheckBox checkBoxInvert;
        private System.Windows.Forms.NumericUpDown numericUpDownWidth;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBoxFormat;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox comboBoxCompression;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown numericUpDownHeight;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox checkBoxTiles;
        private System.Windows.Forms.NumericUpDown numericUpDownLevels;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox checkBoxWawelet;
        private System.Windows.Forms.NumericUpDown numericUpDownRatio;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox comboBoxProgression;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.CheckBox checkBoxAlpha;
        private System.Windows.Forms.CheckBox checkBoxRandom;
        private System.Windows.Forms.CheckBox checkBoxMmr;
        private System.Windows.Forms.CheckBox checkBoxLossy;
        private System.Windows.Forms.NumericUpDown numericUpDownLossy;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.CheckBox checkBoxPrediction;
        private System.Windows.Forms.CheckBox checkBoxDict;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox comboBoxDict;
        private System.Windows.Forms.Button buttonJbig2;
        private System.Windows.Forms.Button buttonJpeg;
        private System.Windows.Forms.Button buttonJpeg2000;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
    }
}
