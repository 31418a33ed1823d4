namespace PDFmdxCore
{
    partial class FiltersEditor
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FiltersEditor));
            this.comboBoxArea = new System.Windows.Forms.ComboBox();
            this.labelArea = new System.Windows.Forms.Label();
            this.textBoxText = new System.Windows.Forms.TextBox();
            this.labelText = new System.Windows.Forms.Label();
            this.buttonCompact = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonFilter = new System.Windows.Forms.Button();
            this.buttonAnd = new System.Windows.Forms.Button();
            this.buttonOr = new System.Windows.Forms.Button();
            this.treeViewFilters = new System.Windows.Forms.TreeView();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.labelLayout = new System.Windows.Forms.Label();
            this.comboBoxLayouts = new System.Windows.Forms.ComboBox();
            this.contextMenuStripTree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyConditionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cutConditionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteConditionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.removeConditionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.moveTopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveBottomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pictureBoxClip = new System.Windows.Forms.PictureBox();
            this.comboBoxMode = new System.Windows.Forms.ComboBox();
            this.labelMode = new System.Windows.Forms.Label();
            this.checkBoxCase = new System.Windows.Forms.CheckBox();
            this.buttonLoad = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.checkBoxNot = new System.Windows.Forms.CheckBox();
            this.comboBoxSliding = new System.Windows.Forms.ComboBox();
            this.labelSliding = new System.Windows.Forms.Label();
            this.labelOpt = new System.Windows.Forms.Label();
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenuStripTree.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClip)).BeginInit();
            this.SuspendLayout();
            // 
            // comboBoxArea
            // 
            resources.ApplyResources(this.comboBoxArea, "comboBoxArea");
            this.comboBoxArea.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxArea.FormattingEnabled = true;
            this.comboBoxArea.Items.AddRange(new object[] {
            resources.GetString("comboBoxArea.Items"),
            resources.GetString("comboBoxArea.Items1")});
            this.comboBoxArea.Name = "comboBoxArea";
            this.comboBoxArea.Sorted = true;
            this.comboBoxArea.SelectedIndexChanged += new System.EventHandler(this.comboBoxArea_SelectedIndexChanged);
            // 
            // labelArea
            // 
            resources.ApplyResources(this.labelArea, "labelArea");
            this.labelArea.Name = "labelArea";
            // 
            // textBoxText
            // 
            resources.ApplyResources(this.textBoxText, "textBoxText");
            this.textBoxText.Name = "textBoxText";
            this.textBoxText.TextChanged += new System.EventHandler(this.textBoxText_TextChanged);
            // 
            // labelText
            // 
            resources.ApplyResources(this.labelText, "labelText");
            this.labelText.Name = "labelText";
            // 
            // buttonCompact
            // 
            resources.ApplyResources(this.buttonCompact, "buttonCompact");
            this.buttonCompact.Name = "buttonCompact";
            this.buttonCompact.UseVisualStyleBackColor = true;
            this.buttonCompact.Click += new System.EventHandler(this.buttonCompact_Click);
            // 
            // buttonDelete
            // 
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonFilter
            // 
            resources.ApplyResources(this.buttonFilter, "buttonFilter");
            this.buttonFilter.Name = "buttonFilter";
            this.buttonFilter.UseVisualStyleBackColor = true;
            this.buttonFilter.Click += new System.EventHandler(this.buttonFilter_Click);
            // 
            // buttonAnd
            // 
            resources.ApplyResources(this.buttonAnd, "buttonAnd");
            this.buttonAnd.Name = "buttonAnd";
            this.buttonAnd.UseVisualStyleBackColor = true;
            this.buttonAnd.Click += new System.EventHandler(this.buttonAnd_Click);
            // 
            // buttonOr
            // 
            this.buttonOr.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.buttonOr, "buttonOr");
            this.buttonOr.Name = "buttonOr";
            this.buttonOr.UseVisualStyleBackColor = true;
            this.buttonOr.Click += new System.EventHandler(this.buttonOr_Click);
            // 
            // treeViewFilters
            // 
            resources.ApplyResources(this.treeViewFilters, "treeViewFilters");
            this.treeViewFilters.HideSelection = false;
            this.treeViewFilters.Name = "treeViewFilters";
            this.treeViewFilters.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("treeViewFilters.Nodes")))});
            this.treeViewFilters.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeViewFilters_AfterLabelEdit);
            this.treeViewFilters.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewFilters_AfterSelect);
            this.treeViewFilters.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewFilters_NodeMouseClick);
            this.treeViewFilters.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeViewFilters_KeyDown);
            // 
            // labelLayout
            // 
            resources.ApplyResources(this.labelLayout, "labelLayout");
            this.labelLayout.Name = "labelLayout";
            // 
            // comboBoxLayouts
            // 
            resources.ApplyResources(this.comboBoxLayouts, "comboBoxLayouts");
            this.comboBoxLayouts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLayouts.FormattingEnabled = true;
            this.comboBoxLayouts.Items.AddRange(new object[] {
            resources.GetString("comboBoxLayouts.Items")});
            this.comboBoxLayouts.Name = "comboBoxLayouts";
            this.comboBoxLayouts.Sorted = true;
            this.comboBoxLayouts.SelectedIndexChanged += new System.EventHandler(this.comboBoxLayouts_SelectedIndexChanged);
            // 
            // contextMenuStripTree
            // 
            this.contextMenuStripTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyConditionToolStripMenuItem,
            this.cutConditionToolStripMenuItem,
            this.pasteConditionToolStripMenuItem,
            this.toolStripMenuItem1,
            this.removeConditionToolStripMenuItem,
            this.toolStripMenuItem3,
            this.moveTopToolStripMenuItem,
            this.moveUpToolStripMenuItem,
            this.moveDownToolStripMenuItem,
            this.moveBottomToolStripMenuItem,
            this.toolStripMenuItem2,
            this.renameToolStripMenuItem});
            this.contextMenuStripTree.Name = "contextMenuStripTree";
            resources.ApplyResources(this.contextMenuStripTree, "contextMenuStripTree");
            this.contextMenuStripTree.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripTree_Opening);
            // 
            // copyConditionToolStripMenuItem
            // 
            resources.ApplyResources(this.copyConditionToolStripMenuItem, "copyConditionToolStripMenuItem");
            this.copyConditionToolStripMenuItem.Name = "copyConditionToolStripMenuItem";
            this.copyConditionToolStripMenuItem.Click += new System.EventHandler(this.copyConditionToolStripMenuItem_Click);
            // 
            // cutConditionToolStripMenuItem
            // 
            resources.ApplyResources(this.cutConditionToolStripMenuItem, "cutConditionToolStripMenuItem");
            this.cutConditionToolStripMenuItem.Name = "cutConditionToolStripMenuItem";
            this.cutConditionToolStripMenuItem.Click += new System.EventHandler(this.cutConditionToolStripMenuItem_Click);
            // 
            // pasteConditionToolStripMenuItem
            // 
            resources.ApplyResources(this.pasteConditionToolStripMenuItem, "pasteConditionToolStripMenuItem");
            this.pasteConditionToolStripMenuItem.Name = "pasteConditionToolStripMenuItem";
            this.pasteConditionToolStripMenuItem.Click += new System.EventHandler(this.pasteConditionToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // removeConditionToolStripMenuItem
            // 
            resources.ApplyResources(this.removeConditionToolStripMenuItem, "removeConditionToolStripMenuItem");
            this.removeConditionToolStripMenuItem.Name = "removeConditionToolStripMenuItem";
            this.removeConditionToolStripMenuItem.Click += new System.EventHandler(this.removeConditionToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            // 
            // moveTopToolStripMenuItem
            // 
            resources.ApplyResources(this.moveTopToolStripMenuItem, "moveTopToolStripMenuItem");
            this.moveTopToolStripMenuItem.Name = "moveTopToolStripMenuItem";
            this.moveTopToolStripMenuItem.Click += new System.EventHandler(this.moveTopToolStripMenuItem_Click);
            // 
            // moveUpToolStripMenuItem
            // 
            resources.ApplyResources(this.moveUpToolStripMenuItem, "moveUpToolStripMenuItem");
            this.moveUpToolStripMenuItem.Name = "moveUpToolStripMenuItem";
            this.moveUpToolStripMenuItem.Click += new System.EventHandler(this.moveUpToolStripMenuItem_Click);
            // 
            // moveDownToolStripMenuItem
            // 
            resources.ApplyResources(this.moveDownToolStripMenuItem, "moveDownToolStripMenuItem");
            this.moveDownToolStripMenuItem.Name = "moveDownToolStripMenuItem";
            this.moveDownToolStripMenuItem.Click += new System.EventHandler(this.moveDownToolStripMenuItem_Click);
            // 
            // moveBottomToolStripMenuItem
            // 
            resources.ApplyResources(this.moveBottomToolStripMenuItem, "moveBottomToolStripMenuItem");
            this.moveBottomToolStripMenuItem.Name = "moveBottomToolStripMenuItem";
            this.moveBottomToolStripMenuItem.Click += new System.EventHandler(this.moveBottomToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // renameToolStripMenuItem
            // 
            resources.ApplyResources(this.renameToolStripMenuItem, "renameToolStripMenuItem");
            this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
            this.renameToolStripMenuItem.Click += new System.EventHandler(this.renameToolStripMenuItem_Click);
            // 
            // pictureBoxClip
            // 
            resources.ApplyResources(this.pictureBoxClip, "pictureBoxClip");
            this.pictureBoxClip.BackColor = System.Drawing.SystemColors.Window;
            this.pictureBoxClip.Name = "pictureBoxClip";
            this.pictureBoxClip.TabStop = false;
            // 
            // comboBoxMode
            // 
            resources.ApplyResources(this.comboBoxMode, "comboBoxMode");
            this.comboBoxMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMode.FormattingEnabled = true;
            this.comboBoxMode.Items.AddRange(new object[] {
            resources.GetString("comboBoxMode.Items"),
            resources.GetString("comboBoxMode.Items1"),
            resources.GetString("comboBoxMode.Items2"),
            resources.GetString("comboBoxMode.Items3"),
            resources.GetString("comboBoxMode.Items4")});
            this.comboBoxMode.Name = "comboBoxMode";
            this.comboBoxMode.SelectedIndexChanged += new System.EventHandler(this.comboBoxMode_SelectedIndexChanged);
            // 
            // labelMode
            // 
            resources.ApplyResources(this.labelMode, "labelMode");
            this.labelMode.Name = "labelMode";
            // 
            // checkBoxCase
            // 
            resources.ApplyResources(this.checkBoxCase, "checkBoxCase");
            this.checkBoxCase.Name = "checkBoxCase";
            this.checkBoxCase.UseVisualStyleBackColor = true;
            this.checkBoxCase.CheckedChanged += new System.EventHandler(this.checkBoxCase_CheckedChanged);
            // 
            // buttonLoad
            // 
            resources.ApplyResources(this.buttonLoad, "buttonLoad");
            this.buttonLoad.Name = "buttonLoad";
            this.buttonLoad.UseVisualStyleBackColor = true;
            this.buttonLoad.Click += new System.EventHandler(this.buttonLoad_Click);
            // 
            // buttonSave
            // 
            resources.ApplyResources(this.buttonSave, "buttonSave");
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // checkBoxNot
            // 
            resources.ApplyResources(this.checkBoxNot, "checkBoxNot");
            this.checkBoxNot.Name = "checkBoxNot";
            this.checkBoxNot.UseVisualStyleBackColor = true;
            this.checkBoxNot.CheckedChanged += new System.EventHandler(this.checkBoxNot_CheckedChanged);
            // 
            // comboBoxSliding
            // 
            resources.ApplyResources(this.comboBoxSliding, "comboBoxSliding");
            this.comboBoxSliding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSliding.FormattingEnabled = true;
            this.comboBoxSliding.Items.AddRange(new object[] {
            resources.GetString("comboBoxSliding.Items"),
            resources.GetString("comboBoxSliding.Items1"),
            resources.GetString("comboBoxSliding.Items2"),
            resources.GetString("comboBoxSliding.Items3")});
            this.comboBoxSliding.Name = "comboBoxSliding";
            this.comboBoxSliding.SelectedIndexChanged += new System.EventHandler(this.comboBoxSliding_SelectedIndexChanged);
            // 
            // labelSliding
            // 
            resources.ApplyResources(this.labelSliding, "labelSliding");
            this.labelSliding.Name = "labelSliding";
            // 
            // labelOpt
            // 
            resources.ApplyResources(this.labelOpt, "labelOpt");
            this.labelOpt.BackColor = System.Drawing.SystemColors.Info;
            this.labelOpt.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelOpt.ForeColor = System.Drawing.Color.Red;
            this.labelOpt.Name = "labelOpt";
            // 
            // FiltersEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelOpt);
            this.Controls.Add(this.comboBoxSliding);
            this.Controls.Add(this.labelSliding);
            this.Controls.Add(this.checkBoxNot);
            this.Controls.Add(this.buttonLoad);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.checkBoxCase);
            this.Controls.Add(this.labelMode);
            this.Controls.Add(this.comboBoxMode);
            this.Controls.Add(this.pictureBoxClip);
            this.Controls.Add(this.comboBoxLayouts);
            this.Controls.Add(this.labelLayout);
            this.Controls.Add(this.comboBoxArea);
            this.Controls.Add(this.labelArea);
            this.Controls.Add(this.textBoxText);
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.buttonCompact);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonFilter);
            this.Controls.Add(this.buttonAnd);
            this.Controls.Add(this.buttonOr);
            this.Controls.Add(this.treeViewFilters);
            this.Name = "FiltersEditor";
            this.contextMenuStripTree.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClip)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ComboBox comboBoxArea;
        private System.Windows.Forms.Label labelArea;
        private System.Windows.Forms.TextBox textBoxText;
        private System.Windows.Forms.Label labelText;
        private System.Windows.Forms.Button buttonCompact;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonFilter;
        private System.Windows.Forms.Button buttonAnd;
        private System.Windows.Forms.Button buttonOr;
        private System.Windows.Forms.TreeView treeViewFilters;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label labelLayout;
        private System.Windows.Forms.ComboBox comboBoxLayouts;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripTree;
        private System.Windows.Forms.ToolStripMenuItem copyConditionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cutConditionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteConditionToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem removeConditionToolStripMenuItem;
        private System.Windows.Forms.PictureBox pictureBoxClip;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem moveTopToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveUpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveDownToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveBottomToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem renameToolStripMenuItem;
        private System.Windows.Forms.ComboBox comboBoxMode;
        private System.Windows.Forms.Label labelMode;
        private System.Windows.Forms.CheckBox checkBoxCase;
        private System.Windows.Forms.Button buttonLoad;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.CheckBox checkBoxNot;
        private System.Windows.Forms.ComboBox comboBoxSliding;
        private System.Windows.Forms.Label labelSliding;
        private System.Windows.Forms.ToolTip toolTip2;
        private System.Windows.Forms.Label labelOpt;
    }
}
