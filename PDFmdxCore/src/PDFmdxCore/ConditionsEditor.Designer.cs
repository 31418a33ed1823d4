namespace PDFmdxCore
{
    partial class ConditionsEditor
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConditionsEditor));
            this.checkBoxWild = new System.Windows.Forms.CheckBox();
            this.comboBoxArea = new System.Windows.Forms.ComboBox();
            this.labelArea = new System.Windows.Forms.Label();
            this.textBoxPages = new System.Windows.Forms.TextBox();
            this.labelPages = new System.Windows.Forms.Label();
            this.textBoxText = new System.Windows.Forms.TextBox();
            this.labelText = new System.Windows.Forms.Label();
            this.buttonCompact = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonCond = new System.Windows.Forms.Button();
            this.buttonAnd = new System.Windows.Forms.Button();
            this.buttonOr = new System.Windows.Forms.Button();
            this.treeViewConditions = new System.Windows.Forms.TreeView();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pictureBoxArea = new System.Windows.Forms.PictureBox();
            this.pictureBoxConditions = new System.Windows.Forms.PictureBox();
            this.buttonSearchDown = new System.Windows.Forms.Button();
            this.buttonSearchUp = new System.Windows.Forms.Button();
            this.labelType = new System.Windows.Forms.Label();
            this.checkBoxDetection = new System.Windows.Forms.CheckBox();
            this.checkBoxSplit = new System.Windows.Forms.CheckBox();
            this.checkBoxSlid = new System.Windows.Forms.CheckBox();
            this.radioButtonCond = new System.Windows.Forms.RadioButton();
            this.radioButtonFix = new System.Windows.Forms.RadioButton();
            this.radioButtonArea = new System.Windows.Forms.RadioButton();
            this.checkBoxSplitDocument = new System.Windows.Forms.CheckBox();
            this.numericUpDownPages = new System.Windows.Forms.NumericUpDown();
            this.comboBoxSplitArea = new System.Windows.Forms.ComboBox();
            this.checkBoxDelete = new System.Windows.Forms.CheckBox();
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
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.openLayoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pictureBoxClip = new System.Windows.Forms.PictureBox();
            this.checkBoxSplitRemovePages = new System.Windows.Forms.CheckBox();
            this.numericUpDownRemovePages = new System.Windows.Forms.NumericUpDown();
            this.checkBoxBlank = new System.Windows.Forms.CheckBox();
            this.checkBoxToler = new System.Windows.Forms.CheckBox();
            this.numericUpDownToler = new System.Windows.Forms.NumericUpDown();
            this.buttonSep = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonLoad = new System.Windows.Forms.Button();
            this.checkBoxSub = new System.Windows.Forms.CheckBox();
            this.textBoxSearch = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxNot = new System.Windows.Forms.CheckBox();
            this.labelOpt = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxArea)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConditions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPages)).BeginInit();
            this.contextMenuStripTree.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRemovePages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownToler)).BeginInit();
            this.SuspendLayout();
            // 
            // checkBoxWild
            // 
            resources.ApplyResources(this.checkBoxWild, "checkBoxWild");
            this.checkBoxWild.Name = "checkBoxWild";
            this.toolTip1.SetToolTip(this.checkBoxWild, resources.GetString("checkBoxWild.ToolTip"));
            this.checkBoxWild.UseVisualStyleBackColor = true;
            this.checkBoxWild.CheckedChanged += new System.EventHandler(this.checkBoxWild_CheckedChanged);
            // 
            // comboBoxArea
            // 
            resources.ApplyResources(this.comboBoxArea, "comboBoxArea");
            this.comboBoxArea.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxArea.FormattingEnabled = true;
            this.comboBoxArea.Name = "comboBoxArea";
            this.comboBoxArea.Sorted = true;
            this.comboBoxArea.SelectedIndexChanged += new System.EventHandler(this.comboBoxArea_SelectedIndexChanged);
            // 
            // labelArea
            // 
            resources.ApplyResources(this.labelArea, "labelArea");
            this.labelArea.Name = "labelArea";
            // 
            // textBoxPages
            // 
            resources.ApplyResources(this.textBoxPages, "textBoxPages");
            this.textBoxPages.Name = "textBoxPages";
            this.toolTip1.SetToolTip(this.textBoxPages, resources.GetString("textBoxPages.ToolTip"));
            this.textBoxPages.TextChanged += new System.EventHandler(this.textBoxPages_TextChanged);
            // 
            // labelPages
            // 
            resources.ApplyResources(this.labelPages, "labelPages");
            this.labelPages.Name = "labelPages";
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
            // buttonCond
            // 
            resources.ApplyResources(this.buttonCond, "buttonCond");
            this.buttonCond.Name = "buttonCond";
            this.buttonCond.UseVisualStyleBackColor = true;
            this.buttonCond.Click += new System.EventHandler(this.buttonCond_Click);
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
            // treeViewConditions
            // 
            resources.ApplyResources(this.treeViewConditions, "treeViewConditions");
            this.treeViewConditions.HideSelection = false;
            this.treeViewConditions.Name = "treeViewConditions";
            this.treeViewConditions.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("treeViewConditions.Nodes")))});
            this.treeViewConditions.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeViewConditions_AfterLabelEdit);
            this.treeViewConditions.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewConditions_AfterSelect);
            this.treeViewConditions.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewConditions_NodeMouseClick);
            this.treeViewConditions.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeViewConditions_KeyDown);
            // 
            // pictureBoxArea
            // 
            resources.ApplyResources(this.pictureBoxArea, "pictureBoxArea");
            this.pictureBoxArea.Name = "pictureBoxArea";
            this.pictureBoxArea.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBoxArea, resources.GetString("pictureBoxArea.ToolTip"));
            // 
            // pictureBoxConditions
            // 
            resources.ApplyResources(this.pictureBoxConditions, "pictureBoxConditions");
            this.pictureBoxConditions.Name = "pictureBoxConditions";
            this.pictureBoxConditions.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBoxConditions, resources.GetString("pictureBoxConditions.ToolTip"));
            // 
            // buttonSearchDown
            // 
            resources.ApplyResources(this.buttonSearchDown, "buttonSearchDown");
            this.buttonSearchDown.Name = "buttonSearchDown";
            this.toolTip1.SetToolTip(this.buttonSearchDown, resources.GetString("buttonSearchDown.ToolTip"));
            this.buttonSearchDown.UseVisualStyleBackColor = true;
            this.buttonSearchDown.Click += new System.EventHandler(this.buttonSearchDown_Click);
            // 
            // buttonSearchUp
            // 
            resources.ApplyResources(this.buttonSearchUp, "buttonSearchUp");
            this.buttonSearchUp.Name = "buttonSearchUp";
            this.toolTip1.SetToolTip(this.buttonSearchUp, resources.GetString("buttonSearchUp.ToolTip"));
            this.buttonSearchUp.UseVisualStyleBackColor = true;
            this.buttonSearchUp.Click += new System.EventHandler(this.buttonSearchUp_Click);
            // 
            // labelType
            // 
            resources.ApplyResources(this.labelType, "labelType");
            this.labelType.Name = "labelType";
            // 
            // checkBoxDetection
            // 
            resources.ApplyResources(this.checkBoxDetection, "checkBoxDetection");
            this.checkBoxDetection.Name = "checkBoxDetection";
            this.checkBoxDetection.UseVisualStyleBackColor = true;
            this.checkBoxDetection.CheckedChanged += new System.EventHandler(this.checkBoxDetection_CheckedChanged);
            // 
            // checkBoxSplit
            // 
            resources.ApplyResources(this.checkBoxSplit, "checkBoxSplit");
            this.checkBoxSplit.Name = "checkBoxSplit";
            this.checkBoxSplit.UseVisualStyleBackColor = true;
            this.checkBoxSplit.CheckedChanged += new System.EventHandler(this.checkBoxSplit_CheckedChanged);
            // 
            // checkBoxSlid
            // 
            resources.ApplyResources(this.checkBoxSlid, "checkBoxSlid");
            this.checkBoxSlid.Name = "checkBoxSlid";
            this.checkBoxSlid.UseVisualStyleBackColor = true;
            this.checkBoxSlid.CheckedChanged += new System.EventHandler(this.checkBoxSlid_CheckedChanged);
            // 
            // radioButtonCond
            // 
            resources.ApplyResources(this.radioButtonCond, "radioButtonCond");
            this.radioButtonCond.Name = "radioButtonCond";
            this.radioButtonCond.UseVisualStyleBackColor = true;
            this.radioButtonCond.CheckedChanged += new System.EventHandler(this.radioButtonCond_CheckedChanged);
            // 
            // radioButtonFix
            // 
            resources.ApplyResources(this.radioButtonFix, "radioButtonFix");
            this.radioButtonFix.Checked = true;
            this.radioButtonFix.Name = "radioButtonFix";
            this.radioButtonFix.TabStop = true;
            this.radioButtonFix.UseVisualStyleBackColor = true;
            this.radioButtonFix.CheckedChanged += new System.EventHandler(this.radioButtonFix_CheckedChanged);
            // 
            // radioButtonArea
            // 
            resources.ApplyResources(this.radioButtonArea, "radioButtonArea");
            this.radioButtonArea.Name = "radioButtonArea";
            this.radioButtonArea.UseVisualStyleBackColor = true;
            this.radioButtonArea.CheckedChanged += new System.EventHandler(this.radioButtonArea_CheckedChanged);
            // 
            // checkBoxSplitDocument
            // 
            resources.ApplyResources(this.checkBoxSplitDocument, "checkBoxSplitDocument");
            this.checkBoxSplitDocument.Name = "checkBoxSplitDocument";
            this.checkBoxSplitDocument.UseVisualStyleBackColor = true;
            this.checkBoxSplitDocument.CheckedChanged += new System.EventHandler(this.checkBoxSplitDocument_CheckedChanged);
            // 
            // numericUpDownPages
            // 
            resources.ApplyResources(this.numericUpDownPages, "numericUpDownPages");
            this.numericUpDownPages.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownPages.Name = "numericUpDownPages";
            this.numericUpDownPages.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownPages.ValueChanged += new System.EventHandler(this.numericUpDownPages_ValueChanged);
            // 
            // comboBoxSplitArea
            // 
            this.comboBoxSplitArea.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxSplitArea, "comboBoxSplitArea");
            this.comboBoxSplitArea.FormattingEnabled = true;
            this.comboBoxSplitArea.Name = "comboBoxSplitArea";
            this.comboBoxSplitArea.Sorted = true;
            this.comboBoxSplitArea.SelectedIndexChanged += new System.EventHandler(this.comboBoxSplitArea_SelectedIndexChanged);
            // 
            // checkBoxDelete
            // 
            resources.ApplyResources(this.checkBoxDelete, "checkBoxDelete");
            this.checkBoxDelete.Name = "checkBoxDelete";
            this.checkBoxDelete.UseVisualStyleBackColor = true;
            this.checkBoxDelete.CheckedChanged += new System.EventHandler(this.checkBoxDelete_CheckedChanged);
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
            this.renameToolStripMenuItem,
            this.toolStripMenuItem4,
            this.openLayoutToolStripMenuItem});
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
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            // 
            // openLayoutToolStripMenuItem
            // 
            resources.ApplyResources(this.openLayoutToolStripMenuItem, "openLayoutToolStripMenuItem");
            this.openLayoutToolStripMenuItem.Name = "openLayoutToolStripMenuItem";
            this.openLayoutToolStripMenuItem.Click += new System.EventHandler(this.openLayoutToolStripMenuItem_Click);
            // 
            // pictureBoxClip
            // 
            resources.ApplyResources(this.pictureBoxClip, "pictureBoxClip");
            this.pictureBoxClip.BackColor = System.Drawing.SystemColors.Window;
            this.pictureBoxClip.Name = "pictureBoxClip";
            this.pictureBoxClip.TabStop = false;
            // 
            // checkBoxSplitRemovePages
            // 
            resources.ApplyResources(this.checkBoxSplitRemovePages, "checkBoxSplitRemovePages");
            this.checkBoxSplitRemovePages.Name = "checkBoxSplitRemovePages";
            this.checkBoxSplitRemovePages.UseVisualStyleBackColor = true;
            this.checkBoxSplitRemovePages.CheckedChanged += new System.EventHandler(this.checkBoxSplitRemovePages_CheckedChanged);
            // 
            // numericUpDownRemovePages
            // 
            resources.ApplyResources(this.numericUpDownRemovePages, "numericUpDownRemovePages");
            this.numericUpDownRemovePages.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownRemovePages.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownRemovePages.Name = "numericUpDownRemovePages";
            this.numericUpDownRemovePages.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownRemovePages.ValueChanged += new System.EventHandler(this.numericUpDownRemovePages_ValueChanged);
            // 
            // checkBoxBlank
            // 
            resources.ApplyResources(this.checkBoxBlank, "checkBoxBlank");
            this.checkBoxBlank.Name = "checkBoxBlank";
            this.checkBoxBlank.UseVisualStyleBackColor = true;
            this.checkBoxBlank.CheckedChanged += new System.EventHandler(this.checkBoxBlank_CheckedChanged);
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
            // buttonSep
            // 
            resources.ApplyResources(this.buttonSep, "buttonSep");
            this.buttonSep.Name = "buttonSep";
            this.buttonSep.UseVisualStyleBackColor = true;
            this.buttonSep.Click += new System.EventHandler(this.buttonSep_Click);
            // 
            // buttonSave
            // 
            resources.ApplyResources(this.buttonSave, "buttonSave");
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonLoad
            // 
            resources.ApplyResources(this.buttonLoad, "buttonLoad");
            this.buttonLoad.Name = "buttonLoad";
            this.buttonLoad.UseVisualStyleBackColor = true;
            this.buttonLoad.Click += new System.EventHandler(this.buttonLoad_Click);
            // 
            // checkBoxSub
            // 
            resources.ApplyResources(this.checkBoxSub, "checkBoxSub");
            this.checkBoxSub.Name = "checkBoxSub";
            this.checkBoxSub.UseVisualStyleBackColor = true;
            this.checkBoxSub.CheckedChanged += new System.EventHandler(this.checkBoxSub_CheckedChanged);
            // 
            // textBoxSearch
            // 
            resources.ApplyResources(this.textBoxSearch, "textBoxSearch");
            this.textBoxSearch.Name = "textBoxSearch";
            this.textBoxSearch.TextChanged += new System.EventHandler(this.textBoxSearch_TextChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // checkBoxNot
            // 
            resources.ApplyResources(this.checkBoxNot, "checkBoxNot");
            this.checkBoxNot.Name = "checkBoxNot";
            this.checkBoxNot.UseVisualStyleBackColor = true;
            this.checkBoxNot.CheckedChanged += new System.EventHandler(this.checkBoxNot_CheckedChanged);
            // 
            // labelOpt
            // 
            resources.ApplyResources(this.labelOpt, "labelOpt");
            this.labelOpt.BackColor = System.Drawing.SystemColors.Info;
            this.labelOpt.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelOpt.ForeColor = System.Drawing.Color.Red;
            this.labelOpt.Name = "labelOpt";
            // 
            // ConditionsEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelOpt);
            this.Controls.Add(this.checkBoxNot);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonSearchUp);
            this.Controls.Add(this.buttonSearchDown);
            this.Controls.Add(this.textBoxSearch);
            this.Controls.Add(this.checkBoxSub);
            this.Controls.Add(this.buttonLoad);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonSep);
            this.Controls.Add(this.checkBoxToler);
            this.Controls.Add(this.numericUpDownToler);
            this.Controls.Add(this.checkBoxBlank);
            this.Controls.Add(this.numericUpDownRemovePages);
            this.Controls.Add(this.checkBoxSplitRemovePages);
            this.Controls.Add(this.pictureBoxClip);
            this.Controls.Add(this.pictureBoxConditions);
            this.Controls.Add(this.pictureBoxArea);
            this.Controls.Add(this.comboBoxLayouts);
            this.Controls.Add(this.labelLayout);
            this.Controls.Add(this.checkBoxDelete);
            this.Controls.Add(this.radioButtonCond);
            this.Controls.Add(this.radioButtonFix);
            this.Controls.Add(this.radioButtonArea);
            this.Controls.Add(this.checkBoxSplitDocument);
            this.Controls.Add(this.numericUpDownPages);
            this.Controls.Add(this.comboBoxSplitArea);
            this.Controls.Add(this.checkBoxSlid);
            this.Controls.Add(this.checkBoxSplit);
            this.Controls.Add(this.checkBoxDetection);
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.checkBoxWild);
            this.Controls.Add(this.comboBoxArea);
            this.Controls.Add(this.labelArea);
            this.Controls.Add(this.textBoxPages);
            this.Controls.Add(this.labelPages);
            this.Controls.Add(this.textBoxText);
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.buttonCompact);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonCond);
            this.Controls.Add(this.buttonAnd);
            this.Controls.Add(this.buttonOr);
            this.Controls.Add(this.treeViewConditions);
            this.Name = "ConditionsEditor";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxArea)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConditions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPages)).EndInit();
            this.contextMenuStripTree.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRemovePages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownToler)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox checkBoxWild;
        private System.Windows.Forms.ComboBox comboBoxArea;
        private System.Windows.Forms.Label labelArea;
        private System.Windows.Forms.TextBox textBoxPages;
        private System.Windows.Forms.Label labelPages;
        private System.Windows.Forms.TextBox textBoxText;
        private System.Windows.Forms.Label labelText;
        private System.Windows.Forms.Button buttonCompact;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonCond;
        private System.Windows.Forms.Button buttonAnd;
        private System.Windows.Forms.Button buttonOr;
        private System.Windows.Forms.TreeView treeViewConditions;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label labelType;
        private System.Windows.Forms.CheckBox checkBoxDetection;
        private System.Windows.Forms.CheckBox checkBoxSplit;
        private System.Windows.Forms.CheckBox checkBoxSlid;
        private System.Windows.Forms.RadioButton radioButtonCond;
        private System.Windows.Forms.RadioButton radioButtonFix;
        private System.Windows.Forms.RadioButton radioButtonArea;
        private System.Windows.Forms.CheckBox checkBoxSplitDocument;
        private System.Windows.Forms.NumericUpDown numericUpDownPages;
        private System.Windows.Forms.ComboBox comboBoxSplitArea;
        private System.Windows.Forms.CheckBox checkBoxDelete;
        private System.Windows.Forms.Label labelLayout;
        private System.Windows.Forms.ComboBox comboBoxLayouts;
        private System.Windows.Forms.PictureBox pictureBoxArea;
        private System.Windows.Forms.PictureBox pictureBoxConditions;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripTree;
        private System.Windows.Forms.ToolStripMenuItem copyConditionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cutConditionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteConditionToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem removeConditionToolStripMenuItem;
        private System.Windows.Forms.PictureBox pictureBoxClip;
        private System.Windows.Forms.CheckBox checkBoxSplitRemovePages;
        private System.Windows.Forms.NumericUpDown numericUpDownRemovePages;
        private System.Windows.Forms.CheckBox checkBoxBlank;
        private System.Windows.Forms.CheckBox checkBoxToler;
        private System.Windows.Forms.NumericUpDown numericUpDownToler;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem moveTopToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveUpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveDownToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveBottomToolStripMenuItem;
        private System.Windows.Forms.Button buttonSep;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem renameToolStripMenuItem;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonLoad;
        private System.Windows.Forms.CheckBox checkBoxSub;
        private System.Windows.Forms.TextBox textBoxSearch;
        private System.Windows.Forms.Button buttonSearchDown;
        private System.Windows.Forms.Button buttonSearchUp;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem openLayoutToolStripMenuItem;
        private System.Windows.Forms.CheckBox checkBoxNot;
        private System.Windows.Forms.Label labelOpt;
    }
}
