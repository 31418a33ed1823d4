namespace renteBex.Actions.Variables
{
    partial class SettingsControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsControl));
            this.txtName = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtValue = new System.Windows.Forms.TextBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.grid = new System.Windows.Forms.DataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.txtVariablesFile = new System.Windows.Forms.TextBox();
            this.chkReadVariables = new System.Windows.Forms.CheckBox();
            this.chkDeleteVariablesFile = new System.Windows.Forms.CheckBox();
            this.panelVariables = new System.Windows.Forms.Panel();
            this.btnVariables = new System.Windows.Forms.Button();
            this.fileFolderBrowserExtension1 = new NETCommon.FileFolderBrowserExtension();
            this.btnDelete = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.panelVariables.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtName
            // 
            resources.ApplyResources(this.txtName, "txtName");
            this.txtName.Name = "txtName";
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtValue
            // 
            resources.ApplyResources(this.txtValue, "txtValue");
            this.txtValue.Name = "txtValue";
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Image = global::renteBex.Actions.Variables.Properties.Resources.add;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // grid
            // 
            this.grid.AllowUserToAddRows = false;
            resources.ApplyResources(this.grid, "grid");
            this.grid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colValue});
            this.grid.MultiSelect = false;
            this.grid.Name = "grid";
            this.grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.grid_RowsRemoved);
            this.grid.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.grid_UserDeletingRow);
            // 
            // colName
            // 
            resources.ApplyResources(this.colName, "colName");
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            // 
            // colValue
            // 
            this.colValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colValue, "colValue");
            this.colValue.Name = "colValue";
            this.colValue.ReadOnly = true;
            // 
            // txtVariablesFile
            // 
            resources.ApplyResources(this.txtVariablesFile, "txtVariablesFile");
            this.txtVariablesFile.Name = "txtVariablesFile";
            // 
            // chkReadVariables
            // 
            resources.ApplyResources(this.chkReadVariables, "chkReadVariables");
            this.chkReadVariables.Name = "chkReadVariables";
            this.chkReadVariables.UseVisualStyleBackColor = true;
            this.chkReadVariables.CheckedChanged += new System.EventHandler(this.chkReadVariables_CheckedChanged);
            // 
            // chkDeleteVariablesFile
            // 
            resources.ApplyResources(this.chkDeleteVariablesFile, "chkDeleteVariablesFile");
            this.chkDeleteVariablesFile.Name = "chkDeleteVariablesFile";
            this.chkDeleteVariablesFile.UseVisualStyleBackColor = true;
            // 
            // panelVariables
            // 
            resources.ApplyResources(this.panelVariables, "panelVariables");
            this.panelVariables.Controls.Add(this.btnVariables);
            this.panelVariables.Controls.Add(this.txtVariablesFile);
            this.panelVariables.Controls.Add(this.chkDeleteVariablesFile);
            this.panelVariables.Name = "panelVariables";
            // 
            // btnVariables
            // 
            resources.ApplyResources(this.btnVariables, "btnVariables");
            this.btnVariables.Name = "btnVariables";
            this.btnVariables.UseVisualStyleBackColor = true;
            // 
            // fileFolderBrowserExtension1
            // 
            this.fileFolderBrowserExtension1.Button = this.btnVariables;
            this.fileFolderBrowserExtension1.Filter = "|*.var;*.txt";
            this.fileFolderBrowserExtension1.TextBox = this.txtVariablesFile;
            this.fileFolderBrowserExtension1.Type = NETCommon.FileFolderBrowserExtensionType.OpenFile;
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Image = global::renteBex.Actions.Variables.Properties.Resources.delete;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // SettingsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.panelVariables);
            this.Controls.Add(this.chkReadVariables);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtValue);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.txtName);
            this.Name = "SettingsControl";
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.panelVariables.ResumeLayout(false);
            this.panelVariables.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtValue;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.DataGridView grid;
        private System.Windows.Forms.TextBox txtVariablesFile;
        private System.Windows.Forms.CheckBox chkReadVariables;
        private System.Windows.Forms.CheckBox chkDeleteVariablesFile;
        private System.Windows.Forms.Panel panelVariables;
        private System.Windows.Forms.Button btnVariables;
        private NETCommon.FileFolderBrowserExtension fileFolderBrowserExtension1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValue;
        private System.Windows.Forms.Button btnDelete;
    }
}
