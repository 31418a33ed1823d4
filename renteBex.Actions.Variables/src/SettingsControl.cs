/*
 * Edits an ExtractVariablesAction's settings through a two-column grid of names and defaults, text
 * boxes and buttons to add, overwrite or delete rows, and a checkbox that enables the file path
 * and delete option. LoadFrom copies the action into the controls, and SaveTo copies them back,
 * rebuilding VarDefs from the grid rows. Whenever rows are loaded, added or removed, the list of
 * "Var." names is republished in the AppDomain.
 */
namespace renteBex.Actions.Variables
{
    using NETCommon;
    using NETCommon.UI.Utils;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    public partial class SettingsControl : UserControl
    {
        public const int IDOK = 1;
        public const int IDCANCEL = 2;

        ExtractVariablesAction action;
        /// <summary>
        /// True while LoadFrom fills the controls; it is reset in a finally block so a failed load
        /// does not leave it set.
        /// </summary>
        bool isLoading;

        public SettingsControl()
        {
            InitializeComponent();

            this.colName.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colValue.SortMode = DataGridViewColumnSortMode.NotSortable;

            // Names stay fixed once added and change only through Add, while values can be edited
            // in place, overriding the designer's read-only setting.
            this.colName.ReadOnly = true;
            this.colValue.ReadOnly = false;

            this.grid.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;

            // Stays disabled until a loaded setting or the checkbox turns file reading on.
            panelVariables.Enabled = false;


            this.txtName.TextChanged += (x, y) => { EnableAddModify(); };
            this.txtValue.TextChanged += (x, y) => { EnableAddModify(); };
            this.grid.SelectionChanged += (x, y) =>
            {
                this.btnDelete.Enabled = this.grid.SelectedRows.Count == 1;
            };

            EnableAddModify();
        }

        /// <summary>
        /// Add needs both trimmed fields to be non-empty, and Delete needs exactly one selected
        /// row; this runs on each text change and after loads and adds.
        /// </summary>
        void EnableAddModify()
        {
            string name = txtName.Text.Trim();
            string value = txtValue.Text.Trim();

            this.btnAdd.Enabled = !string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(value);
            this.btnDelete.Enabled = this.grid.SelectedRows.Count == 1;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
        }


        void ProcessDisabledOptions()
        {
            if (action != null)
            {
                ProcessDisabledOptions(action);
            }
        }

        void ProcessDisabledOptions(ExtractVariablesAction a)
        {
        }

        /// <summary>
        /// Overwrites everything on screen with the action's state, including the grid rows, and
        /// then republishes the variable names.
        /// </summary>
        internal void LoadFrom(ExtractVariablesAction a)
        {
            isLoading = true;

            try
            {
                this.action = a;

                chkReadVariables.Checked = a.ReadVariables;
                txtVariablesFile.Text = a.VariablesPath;
                chkDeleteVariablesFile.Checked = a.DeleteVariables;
                panelVariables.Enabled = a.ReadVariables;

                // get rid of pre-defined variables
                grid.Rows.Clear();

                foreach (var v in a.VarDefs)
                {
                    grid.Rows.Add(new object[] { v.Name, v.Value });
                }
                
                this.ProcessDisabledOptions(a);

                this.UpdateVars();
                this.EnableAddModify();
            }
            finally
            {
                isLoading = false;
            }
        }

        /// <summary>
        /// An empty path forces reading off, both in the action and on screen. VarDefs is then
        /// rebuilt from the grid in row order, so the grid and the action hold the same list.
        /// </summary>
        internal void SaveTo(ExtractVariablesAction a)
        {
            this.action = a;

            a.ReadVariables = this.chkReadVariables.Checked;
            a.VariablesPath = this.txtVariablesFile.Text;
            a.DeleteVariables = this.chkDeleteVariablesFile.Checked;

            if(string.IsNullOrEmpty(a.VariablesPath))
            {
                chkReadVariables.Checked = false;
                a.ReadVariables = false;
                panelVariables.Enabled = false;
            }

            action.VarDefs.Clear();

            foreach (DataGridViewRow r in this.grid.Rows)
            {
                action.VarDefs.Add(new VarDef
                {
                    Name = r.Cells[0].Value.ToString(),
                    Value = r.Cells[1].Value.ToString()
                });
            }
        }

        /// <summary>
        /// Compares the name cell without regard to case and returns the first match, or null.
        /// </summary>
        DataGridViewRow FindRow(string varName)
        {
            foreach (DataGridViewRow r in this.grid.Rows)
            {
                if (r.Cells[0].Value.ToString().ToLower() == varName.ToLower())
                {
                    return r;
                }
            }

            return null;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            string name = txtName.Text.Trim();
            string varValue = txtValue.Text.Trim();

            if (string.IsNullOrEmpty(name))
                return;

            if (string.IsNullOrEmpty(varValue))
                return;

            // An existing name in any case is overwritten rather than duplicated: adding "Client"
            // when "client" exists replaces both the name's casing and its value.
            DataGridViewRow r = FindRow(name);

            if (r == null)
            {
                int i = grid.Rows.Add(new object[] { name, varValue });
                this.grid.Rows[i].Selected = true;
            }
            else
            {
                r.Cells[0].Value = name;
                r.Cells[1].Value = varValue;
                r.Selected = true;
            }

            // Clearing the boxes fires TextChanged, which disables Add until new text is typed.
            txtName.Text = txtValue.Text = "";
            txtName.Focus();

            this.UpdateVars();
            this.EnableAddModify();
        }

        /// <summary>
        /// Stores the grid's names, prefixed "Var." like the action's VariableNames, in the
        /// AppDomain slot "Var.Names", replacing any earlier array.
        /// </summary>
        void UpdateVars()
        {
            List<string> its = new List<string>();

            foreach (DataGridViewRow r in this.grid.Rows)
            {
                its.Add("Var." + r.Cells[0].Value.ToString());
            }

            AppDomain.CurrentDomain.SetData("Var.Names", its.ToArray());
        }

        /// <summary>
        /// Keeps the published names in step after any row removal, including the Delete button and
        /// the Rows.Clear in LoadFrom.
        /// </summary>
        private void grid_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            this.UpdateVars();
        }

        /// <summary>
        /// Confirms deletions the user makes with the keyboard in the grid; declining cancels the
        /// deletion.
        /// </summary>
        private void grid_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            if(AppMessageBox.AskYesNo( Properties.Resources.strAskDeleteVariable) != System.Windows.Forms.DialogResult.Yes)
            {
                e.Cancel = true;
            }
        }

        private void chkReadVariables_CheckedChanged(object sender, EventArgs e)
        {
            this.panelVariables.Enabled = chkReadVariables.Checked;
        }

        /// <summary>
        /// Asks for its own confirmation, since removing a row in code does not raise
        /// UserDeletingRow; RowsRemoved still republishes the names.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if(this.grid.SelectedRows.Count != 1)
                {
                    return;
                }
                if (AppMessageBox.AskYesNo(Properties.Resources.strAskDeleteVariable) != System.Windows.Forms.DialogResult.Yes)
                {
                    return;
                }

                DataGridViewRow r = this.grid.SelectedRows[0];

                this.grid.Rows.Remove(r);
            }
            catch
            {

            }
        }
    }
}
