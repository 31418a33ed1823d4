namespace PDFmdx
{
    partial class AreasControl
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AreasControl));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkBoxPage = new System.Windows.Forms.CheckBox();
            this.checkBoxSearch = new System.Windows.Forms.CheckBox();
            this.labelText = new System.Windows.Forms.Label();
            this.textBoxText = new System.Windows.Forms.TextBox();
            this.checkBoxWild = new System.Windows.Forms.CheckBox();
            this.contextMenuStripArea = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addAreaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeAreaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.setLayoutDefaultValueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.setAsPageAnchorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setAsSearchAnchorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetPageAnchorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetSearchAnchorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.anchorToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.forceOCRToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.labelDefault = new System.Windows.Forms.Label();
            this.textBoxDefault = new System.Windows.Forms.TextBox();
            this.panelPages = new System.Windows.Forms.Panel();
            this.textBoxPages = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panelText = new System.Windows.Forms.Panel();
            this.panelValue = new System.Windows.Forms.Panel();
            this.panelInst = new System.Windows.Forms.Panel();
            this.checkBoxInst = new System.Windows.Forms.CheckBox();
            this.numericUpDownInst = new System.Windows.Forms.NumericUpDown();
            this.checkBoxZoom = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.numericUpDownScale = new System.Windows.Forms.NumericUpDown();
            this.panel3 = new System.Windows.Forms.Panel();
            this.checkBoxToler = new System.Windows.Forms.CheckBox();
            this.numericUpDownToler = new System.Windows.Forms.NumericUpDown();
            this.contextMenuStripArea.SuspendLayout();
            this.panelPages.SuspendLayout();
            this.panelText.SuspendLayout();
            this.panelValue.SuspendLayout();
            this.panelInst.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInst)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownScale)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownToler)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Name = "panel1";
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            this.panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            // 
            // checkBoxPage
            // 
            resources.ApplyResources(this.checkBoxPage, "checkBoxPage");
            this.checkBoxPage.Name = "checkBoxPage";
            this.checkBoxPage.UseVisualStyleBackColor = true;
            this.checkBoxPage.CheckedChanged += new System.EventHandler(this.checkBoxPage_CheckedChanged);
            // 
            // checkBoxSearch
            // 
            resources.ApplyResources(this.checkBoxSearch, "checkBoxSearch");
            this.checkBoxSearch.Name = "checkBoxSearch";
            this.checkBoxSearch.UseVisualStyleBackColor = true;
            this.checkBoxSearch.CheckedChanged += new System.EventHandler(this.checkBoxSearch_CheckedChanged);
            // 
            // labelText
            // 
            resources.ApplyResources(this.labelText, "labelText");
            this.labelText.Name = "labelText";
            // 
            // textBoxText
            // 
            resources.ApplyResources(this.textBoxText, "textBoxText");
            this.textBoxText.Name = "textBoxText";
            this.textBoxText.TextChanged += new System.EventHandler(this.textBoxText_TextChanged);
            // 
            // checkBoxWild
            // 
            resources.ApplyResources(this.checkBoxWild, "checkBoxWild");
            this.checkBoxWild.Name = "checkBoxWild";
            this.checkBoxWild.UseVisualStyleBackColor = true;
            this.checkBoxWild.CheckedChanged += new System.EventHandler(this.checkBoxWild_CheckedChanged);
            // 
            // contextMenuStripArea
            // 
            this.contextMenuStripArea.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addAreaToolStripMenuItem,
            this.removeAreaToolStripMenuItem,
            this.toolStripMenuItem2,
            this.setLayoutDefaultValueToolStripMenuItem,
            this.toolStripMenuItem1,
            this.setAsPageAnchorToolStripMenuItem,
            this.setAsSearchAnchorToolStripMenuItem,
            this.resetPageAnchorToolStripMenuItem,
            this.resetSearchAnchorToolStripMenuItem,
            this.anchorToToolStripMenuItem,
            this.toolStripMenuItem3,
            this.forceOCRToolStripMenuItem});
            this.contextMenuStripArea.Name = "contextMenuStripArea";
            resources.ApplyResources(this.contextMenuStripArea, "contextMenuStripArea");
            this.contextMenuStripArea.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripArea_Opening);
            // 
            // addAreaToolStripMenuItem
            // 
            resources.ApplyResources(this.addAreaToolStripMenuItem, "addAreaToolStripMenuItem");
            this.addAreaToolStripMenuItem.Name = "addAreaToolStripMenuItem";
            this.addAreaToolStripMenuItem.Click += new System.EventHandler(this.addAreaToolStripMenuItem_Click);
            // 
            // removeAreaToolStripMenuItem
            // 
            resources.ApplyResources(this.removeAreaToolStripMenuItem, "removeAreaToolStripMenuItem");
            this.removeAreaToolStripMenuItem.Name = "removeAreaToolStripMenuItem";
            this.removeAreaToolStripMenuItem.Click += new System.EventHandler(this.removeAreaToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // setLayoutDefaultValueToolStripMenuItem
            // 
            resources.ApplyResources(this.setLayoutDefaultValueToolStripMenuItem, "setLayoutDefaultValueToolStripMenuItem");
            this.setLayoutDefaultValueToolStripMenuItem.Name = "setLayoutDefaultValueToolStripMenuItem";
            this.setLayoutDefaultValueToolStripMenuItem.Click += new System.EventHandler(this.setLayoutDefaultValueToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // setAsPageAnchorToolStripMenuItem
            // 
            resources.ApplyResources(this.setAsPageAnchorToolStripMenuItem, "setAsPageAnchorToolStripMenuItem");
            this.setAsPageAnchorToolStripMenuItem.Name = "setAsPageAnchorToolStripMenuItem";
            this.setAsPageAnchorToolStripMenuItem.Click += new System.EventHandler(this.setAsPageAnchorToolStripMenuItem_Click);
            // 
            // setAsSearchAnchorToolStripMenuItem
            // 
            resources.ApplyResources(this.setAsSearchAnchorToolStripMenuItem, "setAsSearchAnchorToolStripMenuItem");
            this.setAsSearchAnchorToolStripMenuItem.Name = "setAsSearchAnchorToolStripMenuItem";
            this.setAsSearchAnchorToolStripMenuItem.Click += new System.EventHandler(this.setAsSearchAnchorToolStripMenuItem_Click);
            // 
            // resetPageAnchorToolStripMenuItem
            // 
            resources.ApplyResources(this.resetPageAnchorToolStripMenuItem, "resetPageAnchorToolStripMenuItem");
            this.resetPageAnchorToolStripMenuItem.Name = "resetPageAnchorToolStripMenuItem";
            this.resetPageAnchorToolStripMenuItem.Click += new System.EventHandler(this.resetPageAnchorToolStripMenuItem_Click);
            // 
            // resetSearchAnchorToolStripMenuItem
            // 
            resources.ApplyResources(this.resetSearchAnchorToolStripMenuItem, "resetSearchAnchorToolStripMenuItem");
            this.resetSearchAnchorToolStripMenuItem.Name = "resetSearchAnchorToolStripMenuItem";
            this.resetSearchAnchorToolStripMenuItem.Click += new System.EventHandler(this.resetSearchAnchorToolStripMenuItem_Click);
            // 
            // anchorToToolStripMenuItem
            // 
            resources.ApplyResources(this.anchorToToolStripMenuItem, "anchorToToolStripMenuItem");
            this.anchorToToolStripMenuItem.Name = "anchorToToolStripMenuItem";
            this.anchorToToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.anchorToToolStripMenuItem_DropDownItemClicked);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            // 
            // forceOCRToolStripMenuItem
            // 
            this.forceOCRToolStripMenuItem.Name = "forceOCRToolStripMenuItem";
            resources.ApplyResources(this.forceOCRToolStripMenuItem, "forceOCRToolStripMenuItem");
            this.forceOCRToolStripMenuItem.Click += new System.EventHandler(this.forceOCRToolStripMenuItem_Click);
            // 
            // labelDefault
            // 
            resources.ApplyResources(this.labelDefault, "labelDefault");
            this.labelDefault.Name = "labelDefault";
            // 
            // textBoxDefault
            // 
            resources.ApplyResources(this.textBoxDefault, "textBoxDefault");
            this.textBoxDefault.Name = "textBoxDefault";
            this.textBoxDefault.TextChanged += new System.EventHandler(this.textBoxDefault_TextChanged);
            // 
            // panelPages
            // 
            this.panelPages.Controls.Add(this.textBoxPages);
            this.panelPages.Controls.Add(this.label1);
            resources.ApplyResources(this.panelPages, "panelPages");
            this.panelPages.Name = "panelPages";
            // 
            // textBoxPages
            // 
            resources.ApplyResources(this.textBoxPages, "textBoxPages");
            this.textBoxPages.Name = "textBoxPages";
            this.textBoxPages.TextChanged += new System.EventHandler(this.textBoxPages_TextChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // panelText
            // 
            this.panelText.Controls.Add(this.labelText);
            this.panelText.Controls.Add(this.textBoxText);
            resources.ApplyResources(this.panelText, "panelText");
            this.panelText.Name = "panelText";
            // 
            // panelValue
            // 
            this.panelValue.Controls.Add(this.labelDefault);
            this.panelValue.Controls.Add(this.textBoxDefault);
            resources.ApplyResources(this.panelValue, "panelValue");
            this.panelValue.Name = "panelValue";
            // 
            // panelInst
            // 
            this.panelInst.Controls.Add(this.checkBoxInst);
            this.panelInst.Controls.Add(this.numericUpDownInst);
            resources.ApplyResources(this.panelInst, "panelInst");
            this.panelInst.Name = "panelInst";
            // 
            // checkBoxInst
            // 
            resources.ApplyResources(this.checkBoxInst, "checkBoxInst");
            this.checkBoxInst.Name = "checkBoxInst";
            this.checkBoxInst.UseVisualStyleBackColor = true;
            this.checkBoxInst.CheckedChanged += new System.EventHandler(this.checkBoxInst_CheckedChanged);
            // 
            // numericUpDownInst
            // 
            resources.ApplyResources(this.numericUpDownInst, "numericUpDownInst");
            this.numericUpDownInst.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownInst.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownInst.Name = "numericUpDownInst";
            this.numericUpDownInst.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownInst.ValueChanged += new System.EventHandler(this.numericUpDownInst_ValueChanged);
            // 
            // checkBoxZoom
            // 
            resources.ApplyResources(this.checkBoxZoom, "checkBoxZoom");
            this.checkBoxZoom.Name = "checkBoxZoom";
            this.checkBoxZoom.UseVisualStyleBackColor = true;
            this.checkBoxZoom.CheckedChanged += new System.EventHandler(this.checkBoxZoom_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.checkBoxZoom);
            this.panel2.Controls.Add(this.numericUpDownScale);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // numericUpDownScale
            // 
            resources.ApplyResources(this.numericUpDownScale, "numericUpDownScale");
            this.numericUpDownScale.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numericUpDownScale.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            -2147483648});
            this.numericUpDownScale.Name = "numericUpDownScale";
            this.numericUpDownScale.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownScale.ValueChanged += new System.EventHandler(this.numericUpDownScale_ValueChanged);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.checkBoxToler);
            this.panel3.Controls.Add(this.numericUpDownToler);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // checkBoxToler
            // 
            resources.ApplyResources(this.checkBoxToler, "checkBoxToler");
            this.checkBoxToler.Name = "checkBoxToler";
            this.checkBoxToler.UseVisualStyleBackColor = true;
            this.checkBoxToler.CheckedChanged += new System.EventHandler(this.checkBoxToler_CheckedChanged);
            // 
            // numericUpDownToler
            // 
            resources.ApplyResources(this.numericUpDownToler, "numericUpDownToler");
            this.numericUpDownToler.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownToler.Name = "numericUpDownToler";
            this.numericUpDownToler.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numericUpDownToler.ValueChanged += new System.EventHandler(this.numericUpDownToler_ValueChanged);
            // 
            // AreasControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelValue);
            this.Controls.Add(this.checkBoxPage);
            this.Controls.Add(this.checkBoxSearch);
            this.Controls.Add(this.panelText);
            this.Controls.Add(this.checkBoxWild);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panelInst);
            this.Controls.Add(this.panelPages);
            this.Name = "AreasControl";
            this.contextMenuStripArea.ResumeLayout(false);
            this.panelPages.ResumeLayout(false);
            this.panelPages.PerformLayout();
            this.panelText.ResumeLayout(false);
            this.panelText.PerformLayout();
            this.panelValue.ResumeLayout(false);
            this.panelValue.PerformLayout();
            this.panelInst.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInst)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownScale)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownToler)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox checkBoxPage;
        private System.Windows.Forms.CheckBox checkBoxSearch;
        private System.Windows.Forms.Label labelText;
        private System.Windows.Forms.TextBox textBoxText;
        private System.Windows.Forms.CheckBox checkBoxWild;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripArea;
        private System.Windows.Forms.ToolStripMenuItem addAreaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeAreaToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem setAsPageAnchorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setAsSearchAnchorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetPageAnchorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetSearchAnchorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem anchorToToolStripMenuItem;
        private System.Windows.Forms.Label labelDefault;
        private System.Windows.Forms.TextBox textBoxDefault;
        private System.Windows.Forms.Panel panelPages;
        private System.Windows.Forms.TextBox textBoxPages;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panelText;
        private System.Windows.Forms.Panel panelValue;
        private System.Windows.Forms.Panel panelInst;
        private System.Windows.Forms.NumericUpDown numericUpDownInst;
        private System.Windows.Forms.CheckBox checkBoxInst;
        private System.Windows.Forms.CheckBox checkBoxZoom;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.NumericUpDown numericUpDownScale;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.CheckBox checkBoxToler;
        private System.Windows.Forms.NumericUpDown numericUpDownToler;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem setLayoutDefaultValueToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem forceOCRToolStripMenuItem;
    }
}
