namespace RalveLia
{
    partial class BrimelorControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrimelorControl));
            this.toolStripMain = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBoxTemplates = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripButtonNewTemplate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRenameTemplate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCopyTemplate = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonImport = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonExportAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonDeleteTemplate = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBoxLayouts = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButtonAddLayout = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripButtonDeleteLayout = new System.Windows.Forms.ToolStripButton();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.templateControl1 = new PDFmdx.TemplateControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.pdFmdxEditor1 = new PDFmdx.PDFmdxEditor();
            this.toolStripMain.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripMain
            // 
            resources.ApplyResources(this.toolStripMain, "toolStripMain");
            this.toolStripMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripComboBoxTemplates,
            this.toolStripButtonNewTemplate,
            this.toolStripButtonRenameTemplate,
            this.toolStripButtonCopyTemplate,
            this.toolStripSeparator4,
            this.toolStripButtonImport,
            this.toolStripButtonExport,
            this.toolStripButtonExportAll,
            this.toolStripSeparator2,
            this.toolStripButtonDeleteTemplate,
            this.toolStripSeparator1,
            this.toolStripLabel2,
            this.toolStripComboBoxLayouts,
            this.toolStripSeparator3,
            this.toolStripDropDownButtonAddLayout,
            this.toolStripButtonDeleteLayout});
            this.toolStripMain.Name = "toolStripMain";
            // 
            // toolStripLabel1
            // 
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            this.toolStripLabel1.Name = "toolStripLabel1";
            // 
            // toolStripComboBoxTemplates
            // 
            resources.ApplyResources(this.toolStripComboBoxTemplates, "toolStripComboBoxTemplates");
            this.toolStripComboBoxTemplates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxTemplates.Name = "toolStripComboBoxTemplates";
            this.toolStripComboBoxTemplates.Sorted = true;
            this.toolStripComboBoxTemplates.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxTemplates_SelectedIndexChanged);
            // 
            // toolStripButtonNewTemplate
            // 
            resources.ApplyResources(this.toolStripButtonNewTemplate, "toolStripButtonNewTemplate");
            this.toolStripButtonNewTemplate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNewTemplate.Name = "toolStripButtonNewTemplate";
            this.toolStripButtonNewTemplate.Click += new System.EventHandler(this.toolStripButtonNewTemplate_Click);
            // 
            // toolStripButtonRenameTemplate
            // 
            resources.ApplyResources(this.toolStripButtonRenameTemplate, "toolStripButtonRenameTemplate");
            this.toolStripButtonRenameTemplate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRenameTemplate.Name = "toolStripButtonRenameTemplate";
            this.toolStripButtonRenameTemplate.Click += new System.EventHandler(this.toolStripButtonRenameTemplate_Click);
            // 
            // toolStripButtonCopyTemplate
            // 
            resources.ApplyResources(this.toolStripButtonCopyTemplate, "toolStripButtonCopyTemplate");
            this.toolStripButtonCopyTemplate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCopyTemplate.Name = "toolStripButtonCopyTemplate";
            this.toolStripButtonCopyTemplate.Click += new System.EventHandler(this.toolStripButtonCopyTemplate_Click);
            // 
            // toolStripSeparator4
            // 
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // toolStripButtonImport
            // 
            resources.ApplyResources(this.toolStripButtonImport, "toolStripButtonImport");
            this.toolStripButtonImport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonImport.Name = "toolStripButtonImport";
            this.toolStripButtonImport.Click += new System.EventHandler(this.toolStripButtonImport_Click);
            // 
            // toolStripButtonExport
            // 
            resources.ApplyResources(this.toolStripButtonExport, "toolStripButtonExport");
            this.toolStripButtonExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonExport.Name = "toolStripButtonExport";
            this.toolStripButtonExport.Click += new System.EventHandler(this.toolStripButtonExport_Click);
            // 
            // toolStripButtonExportAll
            // 
            resources.ApplyResources(this.toolStripButtonExportAll, "toolStripButtonExportAll");
            this.toolStripButtonExportAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonExportAll.Name = "toolStripButtonExportAll";
            this.toolStripButtonExportAll.Click += new System.EventHandler(this.toolStripButtonExportAll_Click);
            // 
            // toolStripSeparator2
            // 
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // toolStripButtonDeleteTemplate
            // 
            resources.ApplyResources(this.toolStripButtonDeleteTemplate, "toolStripButtonDeleteTemplate");
            this.toolStripButtonDeleteTemplate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeleteTemplate.Name = "toolStripButtonDeleteTemplate";
            this.toolStripButtonDeleteTemplate.Click += new System.EventHandler(this.toolStripButtonDeleteTemplate_Click);
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // toolStripLabel2
            // 
            resources.ApplyResources(this.toolStripLabel2, "toolStripLabel2");
            this.toolStripLabel2.Name = "toolStripLabel2";
            // 
            // toolStripComboBoxLayouts
            // 
            resources.ApplyResources(this.toolStripComboBoxLayouts, "toolStripComboBoxLayouts");
            this.toolStripComboBoxLayouts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxLayouts.Name = "toolStripComboBoxLayouts";
            this.toolStripComboBoxLayouts.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxLayouts_SelectedIndexChanged);
            // 
            // toolStripSeparator3
            // 
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // toolStripDropDownButtonAddLayout
            // 
            resources.ApplyResources(this.toolStripDropDownButtonAddLayout, "toolStripDropDownButtonAddLayout");
            this.toolStripDropDownButtonAddLayout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButtonAddLayout.Name = "toolStripDropDownButtonAddLayout";
            this.toolStripDropDownButtonAddLayout.DropDownOpening += new System.EventHandler(this.toolStripDropDownButtonAddLayout_DropDownOpening);
            this.toolStripDropDownButtonAddLayout.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripDropDownButtonAddLayout_DropDownItemClicked);
            // 
            // toolStripButtonDeleteLayout
            // 
            resources.ApplyResources(this.toolStripButtonDeleteLayout, "toolStripButtonDeleteLayout");
            this.toolStripButtonDeleteLayout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeleteLayout.Name = "toolStripButtonDeleteLayout";
            this.toolStripButtonDeleteLayout.Click += new System.EventHandler(this.toolStripButtonDeleteLayout_Click);
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Controls.Add(this.templateControl1);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // templateControl1
            // 
            resources.ApplyResources(this.templateControl1, "templateControl1");
            this.templateControl1.Name = "templateControl1";
            // 
            // tabPage2
            // 
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Controls.Add(this.pdFmdxEditor1);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // pdFmdxEditor1
            // 
            resources.ApplyResources(this.pdFmdxEditor1, "pdFmdxEditor1");
            this.pdFmdxEditor1.AllowSelect = true;
            this.pdFmdxEditor1.BackColor = System.Drawing.SystemColors.Control;
            this.pdFmdxEditor1.BorderColor = System.Drawing.Color.DarkBlue;
            this.pdFmdxEditor1.Center = false;
            this.pdFmdxEditor1.Confidence = 60;
            this.pdFmdxEditor1.Dirty = false;
            this.pdFmdxEditor1.FillColor = System.Drawing.Color.Yellow;
            this.pdFmdxEditor1.HorzPosition = PDFmdx.TemplatePosition.center;
            this.pdFmdxEditor1.MetaAuthor = "%SOURCE-METADATA%";
            this.pdFmdxEditor1.MetaCreator = "%SOURCE-METADATA%";
            this.pdFmdxEditor1.MetaKeywords = "%SOURCE-METADATA%";
            this.pdFmdxEditor1.MetaSubject = "%SOURCE-METADATA%";
            this.pdFmdxEditor1.MetaTitle = "%SOURCE-METADATA%";
            this.pdFmdxEditor1.MinHeight = 0F;
            this.pdFmdxEditor1.Name = "pdFmdxEditor1";
            this.pdFmdxEditor1.OverlayPath = "";
            this.pdFmdxEditor1.SignDocument = false;
            this.pdFmdxEditor1.StationeryMethod = 2;
            this.pdFmdxEditor1.Transparency = 50;
            this.pdFmdxEditor1.UnderlayPath = "";
            this.pdFmdxEditor1.UseOverlay = false;
            this.pdFmdxEditor1.UseUnderlay = false;
            this.pdFmdxEditor1.VertPosition = PDFmdx.TemplatePosition.center;
            this.pdFmdxEditor1.Zoom = 0;
            this.pdFmdxEditor1.ZoomText = "";
            this.pdFmdxEditor1.SaveTemplate += new PDFmdx.PDFmdxEditor.SaveTemplateDelegate(this.pdFmdxEditor1_SaveTemplate);
            this.pdFmdxEditor1.GetTemplate += new PDFmdx.PDFmdxEditor.GetTemplateDelegate(this.pdFmdxEditor1_GetTemplate);
            this.pdFmdxEditor1.AddEmpty += new PDFmdx.PDFmdxEditor.AddEmptyDelegate(this.pdFmdxEditor1_AddEmpty);
            // 
            // BrimelorControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.toolStripMain);
            this.MinimumSize = new System.Drawing.Size(690, 483);
            this.Name = "BrimelorControl";
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private PDFmdx.TemplateControl templateControl1;
        private PDFmdx.PDFmdxEditor pdFmdxEditor1;
        private System.Windows.Forms.ToolStrip toolStripMain;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxTemplates;
        private System.Windows.Forms.ToolStripButton toolStripButtonNewTemplate;
        private System.Windows.Forms.ToolStripButton toolStripButtonCopyTemplate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteTemplate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxLayouts;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteLayout;
        private System.Windows.Forms.ToolStripButton toolStripButtonRenameTemplate;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonAddLayout;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton toolStripButtonImport;
        private System.Windows.Forms.ToolStripButton toolStripButtonExport;
        private System.Windows.Forms.ToolStripButton toolStripButtonExportAll;
    }
}
