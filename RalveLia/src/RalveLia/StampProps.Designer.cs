namespace RalveLia
{
    partial class StampProps
    {
        /// <summary> 
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置受control管理的資源則為true，否則為false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 元件設計工具產生的程式碼

        /// <summary> 
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StampProps));
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxText = new System.Windows.Forms.TextBox();
            this.buttonPerc = new System.Windows.Forms.Button();
            this.checkBoxStampOutl = new System.Windows.Forms.CheckBox();
            this.labelStamp6 = new System.Windows.Forms.Label();
            this.checkBoxStampItalic = new System.Windows.Forms.CheckBox();
            this.checkBoxStampBold = new System.Windows.Forms.CheckBox();
            this.numericUpDownStampSize = new System.Windows.Forms.NumericUpDown();
            this.labelStamp5 = new System.Windows.Forms.Label();
            this.comboBoxStampFont = new System.Windows.Forms.ComboBox();
            this.labelStamp4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxHorzAlign = new System.Windows.Forms.ComboBox();
            this.comboBoxVertAlign = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.checkBoxBarcode = new System.Windows.Forms.CheckBox();
            this.comboBoxBarcodes = new System.Windows.Forms.ComboBox();
            this.labelFilter = new System.Windows.Forms.Label();
            this.comboBoxFilter = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxPages = new System.Windows.Forms.TextBox();
            this.checkBoxStampUnderline = new System.Windows.Forms.CheckBox();
            this.checkBoxStampStrikeout = new System.Windows.Forms.CheckBox();
            this.contextMenuStripPerc = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.currentPagePAGEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pageCountPAGESToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.label4 = new System.Windows.Forms.Label();
            this.numericUpDownAngle = new System.Windows.Forms.NumericUpDown();
            this.colorComboBoxStampColor = new ColorComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStampSize)).BeginInit();
            this.contextMenuStripPerc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAngle)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // textBoxText
            // 
            resources.ApplyResources(this.textBoxText, "textBoxText");
            this.textBoxText.Name = "textBoxText";
            this.textBoxText.TextChanged += new System.EventHandler(this.textBoxText_TextChanged);
            // 
            // buttonPerc
            // 
            this.buttonPerc.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            resources.ApplyResources(this.buttonPerc, "buttonPerc");
            this.buttonPerc.Name = "buttonPerc";
            this.buttonPerc.UseVisualStyleBackColor = true;
            this.buttonPerc.Click += new System.EventHandler(this.buttonPerc_Click);
            // 
            // checkBoxStampOutl
            // 
            resources.ApplyResources(this.checkBoxStampOutl, "checkBoxStampOutl");
            this.checkBoxStampOutl.Name = "checkBoxStampOutl";
            this.checkBoxStampOutl.UseVisualStyleBackColor = true;
            this.checkBoxStampOutl.CheckedChanged += new System.EventHandler(this.checkBoxStampOutl_CheckedChanged);
            // 
            // labelStamp6
            // 
            resources.ApplyResources(this.labelStamp6, "labelStamp6");
            this.labelStamp6.Name = "labelStamp6";
            // 
            // checkBoxStampItalic
            // 
            resources.ApplyResources(this.checkBoxStampItalic, "checkBoxStampItalic");
            this.checkBoxStampItalic.Name = "checkBoxStampItalic";
            this.checkBoxStampItalic.UseVisualStyleBackColor = true;
            this.checkBoxStampItalic.CheckedChanged += new System.EventHandler(this.checkBoxStampItalic_CheckedChanged);
            // 
            // checkBoxStampBold
            // 
            resources.ApplyResources(this.checkBoxStampBold, "checkBoxStampBold");
            this.checkBoxStampBold.Name = "checkBoxStampBold";
            this.checkBoxStampBold.UseVisualStyleBackColor = true;
            this.checkBoxStampBold.CheckedChanged += new System.EventHandler(this.checkBoxStampBold_CheckedChanged);
            // 
            // numericUpDownStampSize
            // 
            resources.ApplyResources(this.numericUpDownStampSize, "numericUpDownStampSize");
            this.numericUpDownStampSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownStampSize.Name = "numericUpDownStampSize";
            this.numericUpDownStampSize.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownStampSize.ValueChanged += new System.EventHandler(this.numericUpDownStampSize_ValueChanged);
            // 
            // labelStamp5
            // 
            resources.ApplyResources(this.labelStamp5, "labelStamp5");
            this.labelStamp5.Name = "labelStamp5";
            // 
            // comboBoxStampFont
            // 
            this.comboBoxStampFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxStampFont, "comboBoxStampFont");
            this.comboBoxStampFont.FormattingEnabled = true;
            this.comboBoxStampFont.Items.AddRange(new object[] {
            resources.GetString("comboBoxStampFont.Items"),
            resources.GetString("comboBoxStampFont.Items1"),
            resources.GetString("comboBoxStampFont.Items2")});
            this.comboBoxStampFont.Name = "comboBoxStampFont";
            this.comboBoxStampFont.Sorted = true;
            this.comboBoxStampFont.SelectedIndexChanged += new System.EventHandler(this.comboBoxStampFont_SelectedIndexChanged);
            // 
            // labelStamp4
            // 
            resources.ApplyResources(this.labelStamp4, "labelStamp4");
            this.labelStamp4.Name = "labelStamp4";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // comboBoxHorzAlign
            // 
            this.comboBoxHorzAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxHorzAlign.FormattingEnabled = true;
            this.comboBoxHorzAlign.Items.AddRange(new object[] {
            resources.GetString("comboBoxHorzAlign.Items"),
            resources.GetString("comboBoxHorzAlign.Items1"),
            resources.GetString("comboBoxHorzAlign.Items2")});
            resources.ApplyResources(this.comboBoxHorzAlign, "comboBoxHorzAlign");
            this.comboBoxHorzAlign.Name = "comboBoxHorzAlign";
            this.comboBoxHorzAlign.SelectedIndexChanged += new System.EventHandler(this.comboBoxHorzAlign_SelectedIndexChanged);
            // 
            // comboBoxVertAlign
            // 
            this.comboBoxVertAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVertAlign.FormattingEnabled = true;
            this.comboBoxVertAlign.Items.AddRange(new object[] {
            resources.GetString("comboBoxVertAlign.Items"),
            resources.GetString("comboBoxVertAlign.Items1"),
            resources.GetString("comboBoxVertAlign.Items2")});
            resources.ApplyResources(this.comboBoxVertAlign, "comboBoxVertAlign");
            this.comboBoxVertAlign.Name = "comboBoxVertAlign";
            this.comboBoxVertAlign.SelectedIndexChanged += new System.EventHandler(this.comboBoxVertAlign_SelectedIndexChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // checkBoxBarcode
            // 
            resources.ApplyResources(this.checkBoxBarcode, "checkBoxBarcode");
            this.checkBoxBarcode.Name = "checkBoxBarcode";
            this.checkBoxBarcode.UseVisualStyleBackColor = true;
            this.checkBoxBarcode.CheckedChanged += new System.EventHandler(this.checkBoxBarcode_CheckedChanged);
            // 
            // comboBoxBarcodes
            // 
            this.comboBoxBarcodes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxBarcodes, "comboBoxBarcodes");
            this.comboBoxBarcodes.FormattingEnabled = true;
            this.comboBoxBarcodes.Name = "comboBoxBarcodes";
            this.comboBoxBarcodes.Sorted = true;
            this.comboBoxBarcodes.SelectedIndexChanged += new System.EventHandler(this.comboBoxBarcodes_SelectedIndexChanged);
            // 
            // labelFilter
            // 
            resources.ApplyResources(this.labelFilter, "labelFilter");
            this.labelFilter.Name = "labelFilter";
            // 
            // comboBoxFilter
            // 
            this.comboBoxFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxFilter, "comboBoxFilter");
            this.comboBoxFilter.FormattingEnabled = true;
            this.comboBoxFilter.Items.AddRange(new object[] {
            resources.GetString("comboBoxFilter.Items"),
            resources.GetString("comboBoxFilter.Items1"),
            resources.GetString("comboBoxFilter.Items2")});
            this.comboBoxFilter.Name = "comboBoxFilter";
            this.comboBoxFilter.SelectedIndexChanged += new System.EventHandler(this.comboBoxFilter_SelectedIndexChanged);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // textBoxPages
            // 
            resources.ApplyResources(this.textBoxPages, "textBoxPages");
            this.textBoxPages.Name = "textBoxPages";
            this.toolTip1.SetToolTip(this.textBoxPages, resources.GetString("textBoxPages.ToolTip"));
            this.textBoxPages.TextChanged += new System.EventHandler(this.textBoxPages_TextChanged);
            // 
            // checkBoxStampUnderline
            // 
            resources.ApplyResources(this.checkBoxStampUnderline, "checkBoxStampUnderline");
            this.checkBoxStampUnderline.Name = "checkBoxStampUnderline";
            this.checkBoxStampUnderline.UseVisualStyleBackColor = true;
            this.checkBoxStampUnderline.CheckedChanged += new System.EventHandler(this.checkBoxUnderline_CheckedChanged);
            // 
            // checkBoxStampStrikeout
            // 
            resources.ApplyResources(this.checkBoxStampStrikeout, "checkBoxStampStrikeout");
            this.checkBoxStampStrikeout.Name = "checkBoxStampStrikeout";
            this.checkBoxStampStrikeout.UseVisualStyleBackColor = true;
            this.checkBoxStampStrikeout.CheckedChanged += new System.EventHandler(this.checkBoxStrikeout_CheckedChanged);
            // 
            // contextMenuStripPerc
            // 
            this.contextMenuStripPerc.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem3,
            this.toolStripMenuItem4,
            this.toolStripMenuItem5,
            this.toolStripMenuItem6,
            this.toolStripMenuItem8,
            this.toolStripMenuItem7,
            this.toolStripSeparator2,
            this.currentPagePAGEToolStripMenuItem,
            this.pageCountPAGESToolStripMenuItem,
            this.toolStripMenuItem1});
            this.contextMenuStripPerc.Name = "contextMenuStripDest";
            resources.ApplyResources(this.contextMenuStripPerc, "contextMenuStripPerc");
            this.contextMenuStripPerc.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripPerc_Opening);
            this.contextMenuStripPerc.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStripPerc_ItemClicked);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            resources.ApplyResources(this.toolStripMenuItem6, "toolStripMenuItem6");
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            resources.ApplyResources(this.toolStripMenuItem8, "toolStripMenuItem8");
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            resources.ApplyResources(this.toolStripMenuItem7, "toolStripMenuItem7");
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // currentPagePAGEToolStripMenuItem
            // 
            this.currentPagePAGEToolStripMenuItem.Name = "currentPagePAGEToolStripMenuItem";
            resources.ApplyResources(this.currentPagePAGEToolStripMenuItem, "currentPagePAGEToolStripMenuItem");
            // 
            // pageCountPAGESToolStripMenuItem
            // 
            this.pageCountPAGESToolStripMenuItem.Name = "pageCountPAGESToolStripMenuItem";
            resources.ApplyResources(this.pageCountPAGESToolStripMenuItem, "pageCountPAGESToolStripMenuItem");
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // numericUpDownAngle
            // 
            resources.ApplyResources(this.numericUpDownAngle, "numericUpDownAngle");
            this.numericUpDownAngle.Maximum = new decimal(new int[] {
            359,
            0,
            0,
            0});
            this.numericUpDownAngle.Name = "numericUpDownAngle";
            this.numericUpDownAngle.ValueChanged += new System.EventHandler(this.numericUpDownAngle_ValueChanged);
            // 
            // colorComboBoxStampColor
            // 
            this.colorComboBoxStampColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.colorComboBoxStampColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.colorComboBoxStampColor.FormattingEnabled = true;
            resources.ApplyResources(this.colorComboBoxStampColor, "colorComboBoxStampColor");
            this.colorComboBoxStampColor.Name = "colorComboBoxStampColor";
            this.colorComboBoxStampColor.SelectedIndexChanged += new System.EventHandler(this.colorComboBoxStampColor_SelectedIndexChanged);
            // 
            // StampProps
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.numericUpDownAngle);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.checkBoxStampStrikeout);
            this.Controls.Add(this.checkBoxStampUnderline);
            this.Controls.Add(this.textBoxPages);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.comboBoxFilter);
            this.Controls.Add(this.labelFilter);
            this.Controls.Add(this.comboBoxBarcodes);
            this.Controls.Add(this.checkBoxBarcode);
            this.Controls.Add(this.comboBoxVertAlign);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comboBoxHorzAlign);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.colorComboBoxStampColor);
            this.Controls.Add(this.checkBoxStampOutl);
            this.Controls.Add(this.labelStamp6);
            this.Controls.Add(this.checkBoxStampItalic);
            this.Controls.Add(this.checkBoxStampBold);
            this.Controls.Add(this.numericUpDownStampSize);
            this.Controls.Add(this.labelStamp5);
            this.Controls.Add(this.comboBoxStampFont);
            this.Controls.Add(this.labelStamp4);
            this.Controls.Add(this.buttonPerc);
            this.Controls.Add(this.textBoxText);
            this.Controls.Add(this.label1);
            this.Name = "StampProps";
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStampSize)).EndInit();
            this.contextMenuStripPerc.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAngle)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxText;
        private System.Windows.Forms.Button buttonPerc;
        private System.Windows.Forms.CheckBox checkBoxStampOutl;
        private System.Windows.Forms.Label labelStamp6;
        private System.Windows.Forms.CheckBox checkBoxStampItalic;
        private System.Windows.Forms.CheckBox checkBoxStampBold;
        private System.Windows.Forms.NumericUpDown numericUpDownStampSize;
        private System.Windows.Forms.Label labelStamp5;
        private System.Windows.Forms.ComboBox comboBoxStampFont;
        private System.Windows.Forms.Label labelStamp4;
        private ColorComboBox colorComboBoxStampColor;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxHorzAlign;
        private System.Windows.Forms.ComboBox comboBoxVertAlign;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox checkBoxBarcode;
        private System.Windows.Forms.ComboBox comboBoxBarcodes;
        private System.Windows.Forms.Label labelFilter;
        private System.Windows.Forms.ComboBox comboBoxFilter;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBoxPages;
        private System.Windows.Forms.CheckBox checkBoxStampUnderline;
        private System.Windows.Forms.CheckBox checkBoxStampStrikeout;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripPerc;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem currentPagePAGEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pageCountPAGESToolStripMenuItem;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown numericUpDownAngle;
    }
}
