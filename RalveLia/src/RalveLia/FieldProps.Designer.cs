namespace RalveLia
{
    partial class FieldProps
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FieldProps));
            this.textBoxDefValue = new System.Windows.Forms.TextBox();
            this.label30 = new System.Windows.Forms.Label();
            this.labelTexts = new System.Windows.Forms.Label();
            this.buttonMoveTextDown = new System.Windows.Forms.Button();
            this.buttonMoveTextUp = new System.Windows.Forms.Button();
            this.buttonDeleteText = new System.Windows.Forms.Button();
            this.buttonAddText = new System.Windows.Forms.Button();
            this.textBoxRex = new System.Windows.Forms.TextBox();
            this.checkBoxRex = new System.Windows.Forms.CheckBox();
            this.textBoxDateOut = new System.Windows.Forms.TextBox();
            this.textBoxDateIn = new System.Windows.Forms.TextBox();
            this.labelDateOut = new System.Windows.Forms.Label();
            this.labelDateIn = new System.Windows.Forms.Label();
            this.labelTo = new System.Windows.Forms.Label();
            this.numericUpDownTo = new System.Windows.Forms.NumericUpDown();
            this.labelFr = new System.Windows.Forms.Label();
            this.numericUpDownFrom = new System.Windows.Forms.NumericUpDown();
            this.checkBoxSubstr = new System.Windows.Forms.CheckBox();
            this.dataGridViewRep = new System.Windows.Forms.DataGridView();
            this.OldText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NewText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.checkBoxSpace = new System.Windows.Forms.CheckBox();
            this.comboBoxRight = new System.Windows.Forms.ComboBox();
            this.checkBoxZero = new System.Windows.Forms.CheckBox();
            this.labelType = new System.Windows.Forms.Label();
            this.comboBoxLeft = new System.Windows.Forms.ComboBox();
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.checkBoxAdditional = new System.Windows.Forms.CheckBox();
            this.textBoxAdditional = new System.Windows.Forms.TextBox();
            this.textBoxTrimEnd = new System.Windows.Forms.TextBox();
            this.labelStart = new System.Windows.Forms.Label();
            this.labelEnd = new System.Windows.Forms.Label();
            this.textBoxTrimStart = new System.Windows.Forms.TextBox();
            this.checkBoxMatch = new System.Windows.Forms.CheckBox();
            this.numericUpDownMatch = new System.Windows.Forms.NumericUpDown();
            this.checkBoxRemove = new System.Windows.Forms.CheckBox();
            this.textBoxRemove = new System.Windows.Forms.TextBox();
            this.checkBoxPers = new System.Windows.Forms.CheckBox();
            this.labelCustom = new System.Windows.Forms.Label();
            this.textBoxCustom = new System.Windows.Forms.TextBox();
            this.buttonCustom = new System.Windows.Forms.Button();
            this.contextMenuStripPerc = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.labelSliding = new System.Windows.Forms.Label();
            this.comboBoxSliding = new System.Windows.Forms.ComboBox();
            this.buttonReverse = new System.Windows.Forms.Button();
            this.labelAdditional = new System.Windows.Forms.Label();
            this.labelRemove = new System.Windows.Forms.Label();
            this.checkBoxInvert = new System.Windows.Forms.CheckBox();
            this.checkBoxExpand = new System.Windows.Forms.CheckBox();
            this.labelExp = new System.Windows.Forms.Label();
            this.comboBoxExp = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMatch)).BeginInit();
            this.SuspendLayout();
            // 
            // textBoxDefValue
            // 
            resources.ApplyResources(this.textBoxDefValue, "textBoxDefValue");
            this.textBoxDefValue.Name = "textBoxDefValue";
            this.textBoxDefValue.TextChanged += new System.EventHandler(this.textBoxDefValue_TextChanged);
            // 
            // label30
            // 
            resources.ApplyResources(this.label30, "label30");
            this.label30.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.label30.Name = "label30";
            // 
            // labelTexts
            // 
            resources.ApplyResources(this.labelTexts, "labelTexts");
            this.labelTexts.Name = "labelTexts";
            // 
            // buttonMoveTextDown
            // 
            resources.ApplyResources(this.buttonMoveTextDown, "buttonMoveTextDown");
            this.buttonMoveTextDown.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.buttonMoveTextDown.Name = "buttonMoveTextDown";
            this.buttonMoveTextDown.UseVisualStyleBackColor = true;
            this.buttonMoveTextDown.Click += new System.EventHandler(this.buttonMoveTextDown_Click);
            // 
            // buttonMoveTextUp
            // 
            resources.ApplyResources(this.buttonMoveTextUp, "buttonMoveTextUp");
            this.buttonMoveTextUp.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.buttonMoveTextUp.Name = "buttonMoveTextUp";
            this.buttonMoveTextUp.UseVisualStyleBackColor = true;
            this.buttonMoveTextUp.Click += new System.EventHandler(this.buttonMoveTextUp_Click);
            // 
            // buttonDeleteText
            // 
            resources.ApplyResources(this.buttonDeleteText, "buttonDeleteText");
            this.buttonDeleteText.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.buttonDeleteText.Name = "buttonDeleteText";
            this.buttonDeleteText.UseVisualStyleBackColor = true;
            this.buttonDeleteText.Click += new System.EventHandler(this.buttonDeleteText_Click);
            // 
            // buttonAddText
            // 
            resources.ApplyResources(this.buttonAddText, "buttonAddText");
            this.buttonAddText.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.buttonAddText.Name = "buttonAddText";
            this.buttonAddText.UseVisualStyleBackColor = true;
            this.buttonAddText.Click += new System.EventHandler(this.buttonAddText_Click);
            // 
            // textBoxRex
            // 
            resources.ApplyResources(this.textBoxRex, "textBoxRex");
            this.textBoxRex.Name = "textBoxRex";
            this.textBoxRex.TextChanged += new System.EventHandler(this.textBoxRex_TextChanged);
            // 
            // checkBoxRex
            // 
            resources.ApplyResources(this.checkBoxRex, "checkBoxRex");
            this.checkBoxRex.Name = "checkBoxRex";
            this.checkBoxRex.UseVisualStyleBackColor = true;
            this.checkBoxRex.CheckedChanged += new System.EventHandler(this.checkBoxRex_CheckedChanged);
            // 
            // textBoxDateOut
            // 
            resources.ApplyResources(this.textBoxDateOut, "textBoxDateOut");
            this.textBoxDateOut.Name = "textBoxDateOut";
            this.textBoxDateOut.TextChanged += new System.EventHandler(this.textBoxDateOut_TextChanged);
            // 
            // textBoxDateIn
            // 
            resources.ApplyResources(this.textBoxDateIn, "textBoxDateIn");
            this.textBoxDateIn.Name = "textBoxDateIn";
            this.textBoxDateIn.TextChanged += new System.EventHandler(this.textBoxDateIn_TextChanged);
            // 
            // labelDateOut
            // 
            resources.ApplyResources(this.labelDateOut, "labelDateOut");
            this.labelDateOut.Name = "labelDateOut";
            // 
            // labelDateIn
            // 
            resources.ApplyResources(this.labelDateIn, "labelDateIn");
            this.labelDateIn.Name = "labelDateIn";
            // 
            // labelTo
            // 
            resources.ApplyResources(this.labelTo, "labelTo");
            this.labelTo.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.labelTo.Name = "labelTo";
            // 
            // numericUpDownTo
            // 
            resources.ApplyResources(this.numericUpDownTo, "numericUpDownTo");
            this.numericUpDownTo.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownTo.Name = "numericUpDownTo";
            this.numericUpDownTo.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownTo.ValueChanged += new System.EventHandler(this.numericUpDownTo_ValueChanged);
            // 
            // labelFr
            // 
            resources.ApplyResources(this.labelFr, "labelFr");
            this.labelFr.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.labelFr.Name = "labelFr";
            // 
            // numericUpDownFrom
            // 
            resources.ApplyResources(this.numericUpDownFrom, "numericUpDownFrom");
            this.numericUpDownFrom.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownFrom.Name = "numericUpDownFrom";
            this.numericUpDownFrom.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownFrom.ValueChanged += new System.EventHandler(this.numericUpDownFrom_ValueChanged);
            // 
            // checkBoxSubstr
            // 
            resources.ApplyResources(this.checkBoxSubstr, "checkBoxSubstr");
            this.checkBoxSubstr.Name = "checkBoxSubstr";
            this.checkBoxSubstr.UseVisualStyleBackColor = true;
            this.checkBoxSubstr.CheckedChanged += new System.EventHandler(this.checkBoxSubstr_CheckedChanged);
            // 
            // dataGridViewRep
            // 
            resources.ApplyResources(this.dataGridViewRep, "dataGridViewRep");
            this.dataGridViewRep.AllowUserToAddRows = false;
            this.dataGridViewRep.AllowUserToDeleteRows = false;
            this.dataGridViewRep.AllowUserToResizeColumns = false;
            this.dataGridViewRep.AllowUserToResizeRows = false;
            this.dataGridViewRep.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewRep.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewRep.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewRep.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.OldText,
            this.NewText});
            this.dataGridViewRep.MultiSelect = false;
            this.dataGridViewRep.Name = "dataGridViewRep";
            this.dataGridViewRep.RowHeadersVisible = false;
            this.dataGridViewRep.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewRep.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridViewRep_CellBeginEdit);
            this.dataGridViewRep.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewRep_CellEndEdit);
            this.dataGridViewRep.SelectionChanged += new System.EventHandler(this.dataGridViewRep_SelectionChanged);
            // 
            // OldText
            // 
            resources.ApplyResources(this.OldText, "OldText");
            this.OldText.Name = "OldText";
            this.OldText.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // NewText
            // 
            this.NewText.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.NewText, "NewText");
            this.NewText.Name = "NewText";
            this.NewText.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // checkBoxSpace
            // 
            resources.ApplyResources(this.checkBoxSpace, "checkBoxSpace");
            this.checkBoxSpace.Name = "checkBoxSpace";
            this.checkBoxSpace.UseVisualStyleBackColor = true;
            this.checkBoxSpace.CheckedChanged += new System.EventHandler(this.checkBoxSpace_CheckedChanged);
            // 
            // comboBoxRight
            // 
            resources.ApplyResources(this.comboBoxRight, "comboBoxRight");
            this.comboBoxRight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRight.FormattingEnabled = true;
            this.comboBoxRight.Items.AddRange(new object[] {
            resources.GetString("comboBoxRight.Items"),
            resources.GetString("comboBoxRight.Items1")});
            this.comboBoxRight.Name = "comboBoxRight";
            this.comboBoxRight.SelectedIndexChanged += new System.EventHandler(this.comboBoxRight_SelectedIndexChanged);
            // 
            // checkBoxZero
            // 
            resources.ApplyResources(this.checkBoxZero, "checkBoxZero");
            this.checkBoxZero.Name = "checkBoxZero";
            this.checkBoxZero.UseVisualStyleBackColor = true;
            this.checkBoxZero.CheckedChanged += new System.EventHandler(this.checkBoxZero_CheckedChanged);
            // 
            // labelType
            // 
            resources.ApplyResources(this.labelType, "labelType");
            this.labelType.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.labelType.Name = "labelType";
            // 
            // comboBoxLeft
            // 
            resources.ApplyResources(this.comboBoxLeft, "comboBoxLeft");
            this.comboBoxLeft.DisplayMember = "\\";
            this.comboBoxLeft.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLeft.FormattingEnabled = true;
            this.comboBoxLeft.Items.AddRange(new object[] {
            resources.GetString("comboBoxLeft.Items"),
            resources.GetString("comboBoxLeft.Items1")});
            this.comboBoxLeft.Name = "comboBoxLeft";
            this.comboBoxLeft.ValueMember = "=-0897542=43987uisaZazM,XVCZ=--/*/*-/+]";
            this.comboBoxLeft.SelectedIndexChanged += new System.EventHandler(this.comboBoxLeft_SelectedIndexChanged);
            // 
            // comboBoxType
            // 
            resources.ApplyResources(this.comboBoxType, "comboBoxType");
            this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxType.FormattingEnabled = true;
            this.comboBoxType.Items.AddRange(new object[] {
            resources.GetString("comboBoxType.Items"),
            resources.GetString("comboBoxType.Items1"),
            resources.GetString("comboBoxType.Items2"),
            resources.GetString("comboBoxType.Items3"),
            resources.GetString("comboBoxType.Items4"),
            resources.GetString("comboBoxType.Items5"),
            resources.GetString("comboBoxType.Items6"),
            resources.GetString("comboBoxType.Items7")});
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
            // 
            // checkBoxAdditional
            // 
            resources.ApplyResources(this.checkBoxAdditional, "checkBoxAdditional");
            this.checkBoxAdditional.Name = "checkBoxAdditional";
            this.checkBoxAdditional.UseVisualStyleBackColor = true;
            this.checkBoxAdditional.CheckedChanged += new System.EventHandler(this.checkBoxIgnore_CheckedChanged);
            // 
            // textBoxAdditional
            // 
            resources.ApplyResources(this.textBoxAdditional, "textBoxAdditional");
            this.textBoxAdditional.Name = "textBoxAdditional";
            this.textBoxAdditional.TextChanged += new System.EventHandler(this.textBoxAdditional_TextChanged);
            // 
            // textBoxTrimEnd
            // 
            resources.ApplyResources(this.textBoxTrimEnd, "textBoxTrimEnd");
            this.textBoxTrimEnd.Name = "textBoxTrimEnd";
            this.textBoxTrimEnd.TextChanged += new System.EventHandler(this.textBoxTrimEnd_TextChanged);
            // 
            // labelStart
            // 
            resources.ApplyResources(this.labelStart, "labelStart");
            this.labelStart.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.labelStart.Name = "labelStart";
            // 
            // labelEnd
            // 
            resources.ApplyResources(this.labelEnd, "labelEnd");
            this.labelEnd.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.labelEnd.Name = "labelEnd";
            // 
            // textBoxTrimStart
            // 
            resources.ApplyResources(this.textBoxTrimStart, "textBoxTrimStart");
            this.textBoxTrimStart.Name = "textBoxTrimStart";
            this.textBoxTrimStart.TextChanged += new System.EventHandler(this.textBoxTrimStart_TextChanged);
            // 
            // checkBoxMatch
            // 
            resources.ApplyResources(this.checkBoxMatch, "checkBoxMatch");
            this.checkBoxMatch.Name = "checkBoxMatch";
            this.checkBoxMatch.UseVisualStyleBackColor = true;
            this.checkBoxMatch.CheckedChanged += new System.EventHandler(this.checkBoxMatch_CheckedChanged);
            // 
            // numericUpDownMatch
            // 
            resources.ApplyResources(this.numericUpDownMatch, "numericUpDownMatch");
            this.numericUpDownMatch.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.numericUpDownMatch.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownMatch.Name = "numericUpDownMatch";
            this.numericUpDownMatch.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownMatch.ValueChanged += new System.EventHandler(this.numericUpDownMatch_ValueChanged);
            // 
            // checkBoxRemove
            // 
            resources.ApplyResources(this.checkBoxRemove, "checkBoxRemove");
            this.checkBoxRemove.Name = "checkBoxRemove";
            this.checkBoxRemove.UseVisualStyleBackColor = true;
            this.checkBoxRemove.CheckedChanged += new System.EventHandler(this.checkBoxRemove_CheckedChanged);
            // 
            // textBoxRemove
            // 
            resources.ApplyResources(this.textBoxRemove, "textBoxRemove");
            this.textBoxRemove.Name = "textBoxRemove";
            this.textBoxRemove.TextChanged += new System.EventHandler(this.textBoxRemove_TextChanged);
            // 
            // checkBoxPers
            // 
            resources.ApplyResources(this.checkBoxPers, "checkBoxPers");
            this.checkBoxPers.Name = "checkBoxPers";
            this.checkBoxPers.UseVisualStyleBackColor = true;
            this.checkBoxPers.CheckedChanged += new System.EventHandler(this.checkBoxPers_CheckedChanged);
            // 
            // labelCustom
            // 
            resources.ApplyResources(this.labelCustom, "labelCustom");
            this.labelCustom.Name = "labelCustom";
            // 
            // textBoxCustom
            // 
            resources.ApplyResources(this.textBoxCustom, "textBoxCustom");
            this.textBoxCustom.Name = "textBoxCustom";
            this.textBoxCustom.TextChanged += new System.EventHandler(this.textBoxCustom_TextChanged);
            // 
            // buttonCustom
            // 
            resources.ApplyResources(this.buttonCustom, "buttonCustom");
            this.buttonCustom.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.buttonCustom.Name = "buttonCustom";
            this.buttonCustom.UseVisualStyleBackColor = true;
            this.buttonCustom.Click += new System.EventHandler(this.buttonCustom_Click);
            // 
            // contextMenuStripPerc
            // 
            resources.ApplyResources(this.contextMenuStripPerc, "contextMenuStripPerc");
            this.contextMenuStripPerc.Name = "contextMenuStripDest";
            this.contextMenuStripPerc.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStripPerc_ItemClicked);
            // 
            // labelSliding
            // 
            resources.ApplyResources(this.labelSliding, "labelSliding");
            this.labelSliding.Name = "labelSliding";
            // 
            // comboBoxSliding
            // 
            resources.ApplyResources(this.comboBoxSliding, "comboBoxSliding");
            this.comboBoxSliding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSliding.FormattingEnabled = true;
            this.comboBoxSliding.Items.AddRange(new object[] {
            resources.GetString("comboBoxSliding.Items"),
            resources.GetString("comboBoxSliding.Items1"),
            resources.GetString("comboBoxSliding.Items2")});
            this.comboBoxSliding.Name = "comboBoxSliding";
            this.comboBoxSliding.SelectedIndexChanged += new System.EventHandler(this.comboBoxSliding_SelectedIndexChanged);
            // 
            // buttonReverse
            // 
            resources.ApplyResources(this.buttonReverse, "buttonReverse");
            this.buttonReverse.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.buttonReverse.Name = "buttonReverse";
            this.buttonReverse.UseVisualStyleBackColor = true;
            this.buttonReverse.Click += new System.EventHandler(this.buttonReverse_Click);
            // 
            // labelAdditional
            // 
            resources.ApplyResources(this.labelAdditional, "labelAdditional");
            this.labelAdditional.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.labelAdditional.Name = "labelAdditional";
            // 
            // labelRemove
            // 
            resources.ApplyResources(this.labelRemove, "labelRemove");
            this.labelRemove.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.labelRemove.Name = "labelRemove";
            // 
            // checkBoxInvert
            // 
            resources.ApplyResources(this.checkBoxInvert, "checkBoxInvert");
            this.checkBoxInvert.Name = "checkBoxInvert";
            this.checkBoxInvert.UseVisualStyleBackColor = true;
            this.checkBoxInvert.CheckedChanged += new System.EventHandler(this.checkBoxInvert_CheckedChanged);
            // 
            // checkBoxExpand
            // 
            resources.ApplyResources(this.checkBoxExpand, "checkBoxExpand");
            this.checkBoxExpand.Name = "checkBoxExpand";
            this.checkBoxExpand.UseVisualStyleBackColor = true;
            this.checkBoxExpand.CheckedChanged += new System.EventHandler(this.CheckBoxExpand_CheckedChanged);
            // 
            // labelExp
            // 
            resources.ApplyResources(this.labelExp, "labelExp");
            this.labelExp.Name = "labelExp";
            // 
            // comboBoxExp
            // 
            resources.ApplyResources(this.comboBoxExp, "comboBoxExp");
            this.comboBoxExp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxExp.FormattingEnabled = true;
            this.comboBoxExp.Items.AddRange(new object[] {
            resources.GetString("comboBoxExp.Items"),
            resources.GetString("comboBoxExp.Items1"),
            resources.GetString("comboBoxExp.Items2")});
            this.comboBoxExp.Name = "comboBoxExp";
            this.comboBoxExp.SelectedIndexChanged += new System.EventHandler(this.ComboBoxExp_SelectedIndexChanged);
            // 
            // FieldProps
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboBoxExp);
            this.Controls.Add(this.labelExp);
            this.Controls.Add(this.checkBoxExpand);
            this.Controls.Add(this.checkBoxInvert);
            this.Controls.Add(this.buttonReverse);
            this.Controls.Add(this.comboBoxSliding);
            this.Controls.Add(this.labelSliding);
            this.Controls.Add(this.buttonCustom);
            this.Controls.Add(this.textBoxCustom);
            this.Controls.Add(this.labelCustom);
            this.Controls.Add(this.checkBoxPers);
            this.Controls.Add(this.checkBoxRemove);
            this.Controls.Add(this.labelRemove);
            this.Controls.Add(this.textBoxRemove);
            this.Controls.Add(this.numericUpDownMatch);
            this.Controls.Add(this.checkBoxMatch);
            this.Controls.Add(this.textBoxDefValue);
            this.Controls.Add(this.label30);
            this.Controls.Add(this.labelTexts);
            this.Controls.Add(this.buttonMoveTextDown);
            this.Controls.Add(this.buttonMoveTextUp);
            this.Controls.Add(this.buttonDeleteText);
            this.Controls.Add(this.buttonAddText);
            this.Controls.Add(this.textBoxRex);
            this.Controls.Add(this.checkBoxRex);
            this.Controls.Add(this.textBoxDateOut);
            this.Controls.Add(this.textBoxDateIn);
            this.Controls.Add(this.labelDateOut);
            this.Controls.Add(this.labelDateIn);
            this.Controls.Add(this.labelTo);
            this.Controls.Add(this.numericUpDownTo);
            this.Controls.Add(this.labelFr);
            this.Controls.Add(this.numericUpDownFrom);
            this.Controls.Add(this.checkBoxSubstr);
            this.Controls.Add(this.dataGridViewRep);
            this.Controls.Add(this.checkBoxSpace);
            this.Controls.Add(this.comboBoxRight);
            this.Controls.Add(this.checkBoxZero);
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.comboBoxLeft);
            this.Controls.Add(this.comboBoxType);
            this.Controls.Add(this.checkBoxAdditional);
            this.Controls.Add(this.labelAdditional);
            this.Controls.Add(this.textBoxAdditional);
            this.Controls.Add(this.textBoxTrimEnd);
            this.Controls.Add(this.labelStart);
            this.Controls.Add(this.labelEnd);
            this.Controls.Add(this.textBoxTrimStart);
            this.Name = "FieldProps";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMatch)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox textBoxDefValue;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label labelTexts;
        private System.Windows.Forms.Button buttonMoveTextDown;
        private System.Windows.Forms.Button buttonMoveTextUp;
        private System.Windows.Forms.Button buttonDeleteText;
        private System.Windows.Forms.Button buttonAddText;
        private System.Windows.Forms.TextBox textBoxRex;
        private System.Windows.Forms.CheckBox checkBoxRex;
        private System.Windows.Forms.TextBox textBoxDateOut;
        private System.Windows.Forms.TextBox textBoxDateIn;
        private System.Windows.Forms.Label labelDateOut;
        private System.Windows.Forms.Label labelDateIn;
        private System.Windows.Forms.Label labelTo;
        private System.Windows.Forms.NumericUpDown numericUpDownTo;
        private System.Windows.Forms.Label labelFr;
        private System.Windows.Forms.NumericUpDown numericUpDownFrom;
        private System.Windows.Forms.CheckBox checkBoxSubstr;
        private System.Windows.Forms.DataGridView dataGridViewRep;
        private System.Windows.Forms.CheckBox checkBoxSpace;
        private System.Windows.Forms.ComboBox comboBoxRight;
        private System.Windows.Forms.CheckBox checkBoxZero;
        private System.Windows.Forms.Label labelType;
        private System.Windows.Forms.ComboBox comboBoxLeft;
        private System.Windows.Forms.ComboBox comboBoxType;
        private System.Windows.Forms.CheckBox checkBoxAdditional;
        private System.Windows.Forms.TextBox textBoxAdditional;
        private System.Windows.Forms.TextBox textBoxTrimEnd;
        private System.Windows.Forms.Label labelStart;
        private System.Windows.Forms.Label labelEnd;
        private System.Windows.Forms.TextBox textBoxTrimStart;
        private System.Windows.Forms.DataGridViewTextBoxColumn OldText;
        private System.Windows.Forms.DataGridViewTextBoxColumn NewText;
        private System.Windows.Forms.CheckBox checkBoxMatch;
        private System.Windows.Forms.NumericUpDown numericUpDownMatch;
        private System.Windows.Forms.CheckBox checkBoxRemove;
        private System.Windows.Forms.TextBox textBoxRemove;
        private System.Windows.Forms.CheckBox checkBoxPers;
        private System.Windows.Forms.Label labelCustom;
        private System.Windows.Forms.TextBox textBoxCustom;
        private System.Windows.Forms.Button buttonCustom;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripPerc;
        private System.Windows.Forms.Label labelSliding;
        private System.Windows.Forms.ComboBox comboBoxSliding;
        private System.Windows.Forms.Button buttonReverse;
        private System.Windows.Forms.Label labelAdditional;
        private System.Windows.Forms.Label labelRemove;
        private System.Windows.Forms.CheckBox checkBoxInvert;
        private System.Windows.Forms.CheckBox checkBoxExpand;
        private System.Windows.Forms.Label labelExp;
        private System.Windows.Forms.ComboBox comboBoxExp;
    }
}
