namespace renteBex.Actions.Stationery
{
	partial class StationerySelectionControl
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StationerySelectionControl));
			this.cmbForms = new System.Windows.Forms.ComboBox();
			this.labelFormName = new System.Windows.Forms.Label();
			this.labelSubtype = new System.Windows.Forms.Label();
			this.cmbSubtype = new System.Windows.Forms.ComboBox();
			this.labelPageSize = new System.Windows.Forms.Label();
			this.chkUseSecondPage = new System.Windows.Forms.CheckBox();
			this.chkOverlay = new System.Windows.Forms.CheckBox();
			this.chkSkipDifferentOrientation = new System.Windows.Forms.CheckBox();
			this.txtSkipRange = new System.Windows.Forms.TextBox();
			this.label1SkipPages = new System.Windows.Forms.Label();
			this.label2SkipPages = new System.Windows.Forms.Label();
			this.chkUsePageMarginsFile = new System.Windows.Forms.CheckBox();
			this.chkSpitByText = new System.Windows.Forms.CheckBox();
			this.btnConfigureSplit = new System.Windows.Forms.Button();
			this.btnConfigVar = new System.Windows.Forms.Button();
			this.btnAlternateOrient = new System.Windows.Forms.Button();
			this.txtSize = new System.Windows.Forms.Label();
			this.errorOrient = new System.Windows.Forms.ErrorProvider(this.components);
			this.chkAutoSelect = new System.Windows.Forms.CheckBox();
			this.chkUseLastPage = new System.Windows.Forms.CheckBox();
			this.updLastNPages = new System.Windows.Forms.NumericUpDown();
			this.labelLastNPages = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.settingsControl = new SettingsControl();
			((System.ComponentModel.ISupportInitialize)(this.errorOrient)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.updLastNPages)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmbForms
			// 
			resources.ApplyResources(this.cmbForms, "cmbForms");
			this.cmbForms.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbForms.FormattingEnabled = true;
			this.cmbForms.Name = "cmbForms";
			this.cmbForms.SelectedIndexChanged += new System.EventHandler(this.cmbForms_SelectedIndexChanged);
			// 
			// labelFormName
			// 
			resources.ApplyResources(this.labelFormName, "labelFormName");
			this.labelFormName.Name = "labelFormName";
			// 
			// labelSubtype
			// 
			resources.ApplyResources(this.labelSubtype, "labelSubtype");
			this.labelSubtype.Name = "labelSubtype";
			// 
			// cmbSubtype
			// 
			this.cmbSubtype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSubtype.FormattingEnabled = true;
			resources.ApplyResources(this.cmbSubtype, "cmbSubtype");
			this.cmbSubtype.Name = "cmbSubtype";
			this.cmbSubtype.SelectedIndexChanged += new System.EventHandler(this.cmbSubtype_SelectedIndexChanged);
			// 
			// labelPageSize
			// 
			resources.ApplyResources(this.labelPageSize, "labelPageSize");
			this.labelPageSize.Name = "labelPageSize";
			// 
			// chkUseSecondPage
			// 
			resources.ApplyResources(this.chkUseSecondPage, "chkUseSecondPage");
			this.chkUseSecondPage.Name = "chkUseSecondPage";
			this.chkUseSecondPage.UseVisualStyleBackColor = true;
			this.chkUseSecondPage.CheckedChanged += new System.EventHandler(this.chkUseSecondPage_CheckedChanged);
			// 
			// chkOverlay
			// 
			resources.ApplyResources(this.chkOverlay, "chkOverlay");
			this.chkOverlay.Name = "chkOverlay";
			this.chkOverlay.UseVisualStyleBackColor = true;
			this.chkOverlay.CheckedChanged += new System.EventHandler(this.chkOverlay_CheckedChanged);
			// 
			// chkSkipDifferentOrientation
			// 
			resources.ApplyResources(this.chkSkipDifferentOrientation, "chkSkipDifferentOrientation");
			this.chkSkipDifferentOrientation.Name = "chkSkipDifferentOrientation";
			this.chkSkipDifferentOrientation.UseVisualStyleBackColor = true;
			this.chkSkipDifferentOrientation.CheckedChanged += new System.EventHandler(this.chkSkipDifferentOrientation_CheckedChanged);
			// 
			// txtSkipRange
			// 
			resources.ApplyResources(this.txtSkipRange, "txtSkipRange");
			this.txtSkipRange.Name = "txtSkipRange";
			this.txtSkipRange.TextChanged += new System.EventHandler(this.txtSkipRange_TextChanged);
			// 
			// label1SkipPages
			// 
			resources.ApplyResources(this.label1SkipPages, "label1SkipPages");
			this.label1SkipPages.Name = "label1SkipPages";
			// 
			// label2SkipPages
			// 
			resources.ApplyResources(this.label2SkipPages, "label2SkipPages");
			this.label2SkipPages.Name = "label2SkipPages";
			// 
			// chkUsePageMarginsFile
			// 
			resources.ApplyResources(this.chkUsePageMarginsFile, "chkUsePageMarginsFile");
			this.chkUsePageMarginsFile.Name = "chkUsePageMarginsFile";
			this.chkUsePageMarginsFile.UseVisualStyleBackColor = true;
			// 
			// chkSpitByText
			// 
			resources.ApplyResources(this.chkSpitByText, "chkSpitByText");
			this.chkSpitByText.Name = "chkSpitByText";
			this.chkSpitByText.UseVisualStyleBackColor = true;
			this.chkSpitByText.CheckedChanged += new System.EventHandler(this.chkSpitByText_CheckedChanged);
			// 
			// btnConfigureSplit
			// 
			resources.ApplyResources(this.btnConfigureSplit, "btnConfigureSplit");
			this.btnConfigureSplit.Name = "btnConfigureSplit";
			this.btnConfigureSplit.UseVisualStyleBackColor = true;
			this.btnConfigureSplit.Click += new System.EventHandler(this.btnConfigureSplit_Click);
			// 
			// btnConfigVar
			// 
			resources.ApplyResources(this.btnConfigVar, "btnConfigVar");
			this.btnConfigVar.Name = "btnConfigVar";
			this.btnConfigVar.UseVisualStyleBackColor = true;
			this.btnConfigVar.Click += new System.EventHandler(this.btnConfigVar_Click);
			// 
			// btnAlternateOrient
			// 
			resources.ApplyResources(this.btnAlternateOrient, "btnAlternateOrient");
			this.btnAlternateOrient.Name = "btnAlternateOrient";
			this.btnAlternateOrient.UseVisualStyleBackColor = true;
			this.btnAlternateOrient.Click += new System.EventHandler(this.btnAlternateOrient_Click);
			// 
			// txtSize
			// 
			resources.ApplyResources(this.txtSize, "txtSize");
			this.txtSize.BackColor = System.Drawing.SystemColors.Control;
			this.txtSize.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.txtSize.Name = "txtSize";
			// 
			// errorOrient
			// 
			this.errorOrient.ContainerControl = this;
			// 
			// chkAutoSelect
			// 
			resources.ApplyResources(this.chkAutoSelect, "chkAutoSelect");
			this.chkAutoSelect.Name = "chkAutoSelect";
			this.chkAutoSelect.UseVisualStyleBackColor = true;
			this.chkAutoSelect.CheckedChanged += new System.EventHandler(this.chkAutoSelect_CheckedChanged);
			// 
			// chkUseLastPage
			// 
			resources.ApplyResources(this.chkUseLastPage, "chkUseLastPage");
			this.chkUseLastPage.Name = "chkUseLastPage";
			this.chkUseLastPage.UseVisualStyleBackColor = true;
			this.chkUseLastPage.CheckedChanged += new System.EventHandler(this.chkUseLastPage_CheckedChanged);
			// 
			// updLastNPages
			// 
			resources.ApplyResources(this.updLastNPages, "updLastNPages");
			this.updLastNPages.Maximum = 99;
			this.updLastNPages.Minimum = 1;
			this.updLastNPages.Name = "updLastNPages";
			this.updLastNPages.Value = 1;
			this.updLastNPages.ValueChanged += new System.EventHandler(this.updLastNPages_ValueChanged);
			// 
			// labelLastNPages
			// 
			resources.ApplyResources(this.labelLastNPages, "labelLastNPages");
			this.labelLastNPages.Name = "labelLastNPages";
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this.chkAutoSelect);
			this.groupBox1.Controls.Add(this.chkSpitByText);
			this.groupBox1.Controls.Add(this.btnConfigureSplit);
			this.groupBox1.Controls.Add(this.btnConfigVar);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// settingsControl
			// 
			resources.ApplyResources(this.settingsControl, "settingsControl");
			this.settingsControl.BottomMargin = 0F;
			this.settingsControl.HorzAlign = HAlign.Center;
			this.settingsControl.HorzOffset = 0F;
			this.settingsControl.IsModified = false;
			this.settingsControl.LeftMargin = 0F;
			this.settingsControl.Name = "settingsControl";
			this.settingsControl.RightMargin = 0F;
			this.settingsControl.TopMargin = 0F;
			this.settingsControl.VertAlign = VAlign.Center;
			this.settingsControl.VertOffset = 0F;
			// 
			// StationerySelectionControl
			// 
			this.AllowDrop = true;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.labelLastNPages);
			this.Controls.Add(this.updLastNPages);
			this.Controls.Add(this.chkUseLastPage);
			this.Controls.Add(this.txtSize);
			this.Controls.Add(this.btnAlternateOrient);
			this.Controls.Add(this.chkUsePageMarginsFile);
			this.Controls.Add(this.label2SkipPages);
			this.Controls.Add(this.label1SkipPages);
			this.Controls.Add(this.txtSkipRange);
			this.Controls.Add(this.chkSkipDifferentOrientation);
			this.Controls.Add(this.settingsControl);
			this.Controls.Add(this.chkOverlay);
			this.Controls.Add(this.chkUseSecondPage);
			this.Controls.Add(this.labelPageSize);
			this.Controls.Add(this.labelSubtype);
			this.Controls.Add(this.cmbSubtype);
			this.Controls.Add(this.labelFormName);
			this.Controls.Add(this.cmbForms);
			this.Name = "StationerySelectionControl";
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.StationerySelectionControl_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.StationerySelectionControl_DragEnter);
			((System.ComponentModel.ISupportInitialize)(this.errorOrient)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.updLastNPages)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.ComboBox cmbForms;
		private System.Windows.Forms.Label labelFormName;
		private System.Windows.Forms.Label labelSubtype;
		private System.Windows.Forms.ComboBox cmbSubtype;
		private System.Windows.Forms.Label labelPageSize;
		private System.Windows.Forms.CheckBox chkUseSecondPage;
		private System.Windows.Forms.CheckBox chkOverlay;
		private SettingsControl settingsControl;
		private System.Windows.Forms.CheckBox chkSkipDifferentOrientation;
		private System.Windows.Forms.TextBox txtSkipRange;
		private System.Windows.Forms.Label label1SkipPages;
		private System.Windows.Forms.Label label2SkipPages;
		private System.Windows.Forms.CheckBox chkUsePageMarginsFile;
		private System.Windows.Forms.CheckBox chkSpitByText;
		private System.Windows.Forms.Button btnConfigureSplit;
		private System.Windows.Forms.Button btnConfigVar;
		private System.Windows.Forms.Button btnAlternateOrient;
		private System.Windows.Forms.Label txtSize;
		private System.Windows.Forms.ErrorProvider errorOrient;
		private System.Windows.Forms.CheckBox chkAutoSelect;
		private System.Windows.Forms.CheckBox chkUseLastPage;
		private System.Windows.Forms.Label labelLastNPages;
		private System.Windows.Forms.NumericUpDown updLastNPages;
		private System.Windows.Forms.GroupBox groupBox1;
	}
}
