namespace HTMLEditor.WinHTMLEditor.WinForm
{
    partial class WinFormHtmlEditor
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip toolbar1;
        private System.Windows.Forms.ToolStrip toolbar2;
        private System.Windows.Forms.ToolStrip toolbarFooter;
        private System.Windows.Forms.ToolStripComboBox _factoryCmbFontName;
        private System.Windows.Forms.ToolStripComboBox _factoryCmbFontSize;
        private System.Windows.Forms.ToolStripButton _factoryBtnSpellCheck;
        private System.Windows.Forms.ToolStripButton _factoryBtnWYSIWYGDesign;
        private System.Windows.Forms.ToolStripButton _factoryBtnEditSource;
        private System.Windows.Forms.ToolStripButton _factoryBtnHtmlPreview;
        private System.Windows.Forms.ToolStripSeparator toolbarFooterSeparator;
        private System.Windows.Forms.TextBox txtSourceEditor;
        private EditorWebBrowser webBrowserEditor;
        private System.Windows.Forms.WebBrowser webBrowserForPreview;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                destructSpellCheckService();
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolbar1 = new System.Windows.Forms.ToolStrip();
            this._factoryCmbFontName = new System.Windows.Forms.ToolStripComboBox();
            this._factoryCmbFontSize = new System.Windows.Forms.ToolStripComboBox();
            this.toolbar2 = new System.Windows.Forms.ToolStrip();
            this._factoryBtnSpellCheck = new System.Windows.Forms.ToolStripButton();
            this.toolbarFooter = new System.Windows.Forms.ToolStrip();
            this._factoryBtnWYSIWYGDesign = new System.Windows.Forms.ToolStripButton();
            this._factoryBtnEditSource = new System.Windows.Forms.ToolStripButton();
            this._factoryBtnHtmlPreview = new System.Windows.Forms.ToolStripButton();
            this.toolbarFooterSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.txtSourceEditor = new System.Windows.Forms.TextBox();
            this.webBrowserEditor = new EditorWebBrowser();
            this.webBrowserForPreview = new System.Windows.Forms.WebBrowser();
            this.toolbar1.SuspendLayout();
            this.toolbar2.SuspendLayout();
            this.toolbarFooter.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolbar1
            // 
            this.toolbar1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._factoryCmbFontName,
            this._factoryCmbFontSize});
            this.toolbar1.Name = "toolbar1";
            this.toolbar1.Visible = false;
            // 
            // _factoryCmbFontName
            // 
            this._factoryCmbFontName.Name = "_factoryCmbFontName";
            this._factoryCmbFontName.Size = new System.Drawing.Size(140, 25);
            this._factoryCmbFontName.ToolTipText = "Font";
            this._factoryCmbFontName.SelectedIndexChanged += new System.EventHandler(this._factoryCmbFontName_SelectedIndexChanged);
            // 
            // _factoryCmbFontSize
            // 
            this._factoryCmbFontSize.Items.AddRange(new object[] { "8", "10", "12", "14", "18", "24", "36" });
            this._factoryCmbFontSize.Name = "_factoryCmbFontSize";
            this._factoryCmbFontSize.Size = new System.Drawing.Size(50, 25);
            this._factoryCmbFontSize.ToolTipText = "Font size (pt)";
            this._factoryCmbFontSize.SelectedIndexChanged += new System.EventHandler(this._factoryCmbFontSize_SelectedIndexChanged);
            // 
            // toolbar2
            // 
            this.toolbar2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbar2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._factoryBtnSpellCheck});
            this.toolbar2.Name = "toolbar2";
            this.toolbar2.Visible = false;
            // 
            // _factoryBtnSpellCheck
            // 
            this._factoryBtnSpellCheck.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._factoryBtnSpellCheck.Name = "_factoryBtnSpellCheck";
            this._factoryBtnSpellCheck.Text = "Spelling";
            this._factoryBtnSpellCheck.Click += new System.EventHandler(this._factoryBtnSpellCheck_Click);
            // 
            // toolbarFooter
            // 
            this.toolbarFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolbarFooter.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbarFooter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._factoryBtnWYSIWYGDesign,
            this._factoryBtnEditSource,
            this._factoryBtnHtmlPreview,
            this.toolbarFooterSeparator});
            this.toolbarFooter.Name = "toolbarFooter";
            // 
            // _factoryBtnWYSIWYGDesign
            // 
            this._factoryBtnWYSIWYGDesign.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._factoryBtnWYSIWYGDesign.Name = "_factoryBtnWYSIWYGDesign";
            this._factoryBtnWYSIWYGDesign.Text = "Design";
            this._factoryBtnWYSIWYGDesign.Click += new System.EventHandler(this._factoryBtnWYSIWYGDesign_Click);
            // 
            // _factoryBtnEditSource
            // 
            this._factoryBtnEditSource.Checked = true;
            this._factoryBtnEditSource.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._factoryBtnEditSource.Name = "_factoryBtnEditSource";
            this._factoryBtnEditSource.Text = "HTML";
            this._factoryBtnEditSource.Click += new System.EventHandler(this._factoryBtnEditSource_Click);
            // 
            // _factoryBtnHtmlPreview
            // 
            this._factoryBtnHtmlPreview.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._factoryBtnHtmlPreview.Name = "_factoryBtnHtmlPreview";
            this._factoryBtnHtmlPreview.Text = "Preview";
            this._factoryBtnHtmlPreview.Click += new System.EventHandler(this._factoryBtnHtmlPreview_Click);
            // 
            // txtSourceEditor
            // 
            this.txtSourceEditor.AcceptsReturn = true;
            this.txtSourceEditor.AcceptsTab = true;
            this.txtSourceEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSourceEditor.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9F);
            this.txtSourceEditor.MaxLength = 0;
            this.txtSourceEditor.Multiline = true;
            this.txtSourceEditor.Name = "txtSourceEditor";
            this.txtSourceEditor.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtSourceEditor.WordWrap = false;
            // 
            // webBrowserEditor
            // 
            this.webBrowserEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowserEditor.Name = "webBrowserEditor";
            this.webBrowserEditor.Visible = false;
            // 
            // webBrowserForPreview
            // 
            this.webBrowserForPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowserForPreview.Name = "webBrowserForPreview";
            this.webBrowserForPreview.Visible = false;
            // 
            // WinFormHtmlEditor
            // 
            this.Controls.Add(this.txtSourceEditor);
            this.Controls.Add(this.webBrowserEditor);
            this.Controls.Add(this.webBrowserForPreview);
            this.Controls.Add(this.toolbarFooter);
            this.Controls.Add(this.toolbar2);
            this.Controls.Add(this.toolbar1);
            this.Name = "WinFormHtmlEditor";
            this.Size = new System.Drawing.Size(500, 300);
            this.toolbar1.ResumeLayout(false);
            this.toolbar1.PerformLayout();
            this.toolbar2.ResumeLayout(false);
            this.toolbar2.PerformLayout();
            this.toolbarFooter.ResumeLayout(false);
            this.toolbarFooter.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
