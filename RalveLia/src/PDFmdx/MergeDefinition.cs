/*
 * A dialog that edits a MergeSettings: one combo box picks the key field and a grid lists the
 * ordering fields, each with a sort order. The constructor offers the given field names in both
 * places. The setter loads existing settings into the controls, and the getter builds settings
 * back from them. Sort orders are kept in the grid as text and turned into numbers by their index
 * in orders minus one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PDFmdx
{
    /// <summary>
    /// Defines merge by key: the field whose value joins documents into one, and the fields, in
    /// level order, that order the documents inside it, each with its sort order.
    /// </summary>
    internal class MergeDefinition : Form
    {
        /// <summary>
        /// The sort orders, at the index of their MergeSettings value plus one (-1 is by file time).
        /// </summary>
        static readonly string[] orders = { "File time", "Text ascending", "Text descending", "Number ascending", "Number descending" };

        ComboBox comboBoxSplit;
        DataGridView dataGridViewFields;

        public MergeDefinition(string[] fields)
        {
            InitializeComponent();
            // The empty first item stands for no key, so a Split of "" selects it in the setter.
            comboBoxSplit.Items.Add("");
            comboBoxSplit.Items.AddRange(fields);
            ((DataGridViewComboBoxColumn)dataGridViewFields.Columns[0]).Items.AddRange(fields);
        }

        /// <summary>
        /// Set before the dialog opens; read, after OK, as new settings (the ones set stay as they were).
        /// </summary>
        public MergeSettings MergeSettings
        {
            get
            {
                MergeSettings settings = new MergeSettings();
                settings.Split = comboBoxSplit.Text;
                List<KeyValuePair<string, int>> fields = new List<KeyValuePair<string, int>>();
                foreach (DataGridViewRow row in dataGridViewFields.Rows)
                {
                    string name = Convert.ToString(row.Cells[0].Value);
                    // A blank cell reads as "", which is not in orders, so IndexOf gives -1 and
                    // the order is stored as 0 (Text ascending), matching the cell's NullValue;
                    // "Text descending" is index 2 and is stored as 1.
                    int order = Array.IndexOf(orders, Convert.ToString(row.Cells[1].Value));
                    // This skips the grid's empty new row and any row with no field name.
                    if (!row.IsNewRow && name.Length > 0)
                    {
                        fields.Add(new KeyValuePair<string, int>(name, order < 0 ? 0 : order - 1));
                    }
                }
                settings.Fields = fields.ToArray();
                return settings;
            }
            set
            {
                // The list style can only select an item it holds, so a key missing from the
                // offered fields is added first.
                if (value.Split.Length > 0 && !comboBoxSplit.Items.Contains(value.Split))
                {
                    comboBoxSplit.Items.Add(value.Split);
                }
                comboBoxSplit.SelectedItem = value.Split;
                dataGridViewFields.Rows.Clear();
                DataGridViewComboBoxColumn fieldColumn = (DataGridViewComboBoxColumn)dataGridViewFields.Columns[0];
                foreach (KeyValuePair<string, int> pair in value.Fields)
                {
                    // A grid combo cell whose value is not among its column's items is invalid, so
                    // an unknown field name is added to the column.
                    if (!fieldColumn.Items.Contains(pair.Key))
                    {
                        fieldColumn.Items.Add(pair.Key);
                    }
                    // The order is clamped into the table: -1 gives index 0 ("File time"), 3 gives
                    // 4 ("Number descending"), and 9 is also clamped to 4.
                    dataGridViewFields.Rows.Add(pair.Key, orders[Math.Min(Math.Max(pair.Value + 1, 0), orders.Length - 1)]);
                }
            }
        }

        private void InitializeComponent()
        {
            comboBoxSplit = new ComboBox { Location = new Point(120, 12), Width = 220, DropDownStyle = ComboBoxStyle.DropDownList };
            DataGridViewComboBoxColumn fieldColumn = new DataGridViewComboBoxColumn { HeaderText = "Order by", FlatStyle = FlatStyle.Flat };
            DataGridViewComboBoxColumn orderColumn = new DataGridViewComboBoxColumn { HeaderText = "Order", FlatStyle = FlatStyle.Flat };
            orderColumn.Items.AddRange(orders);
            fieldColumn.DefaultCellStyle.NullValue = "";
            orderColumn.DefaultCellStyle.NullValue = orders[1];
            dataGridViewFields = new DataGridView
            {
                Location = new Point(12, 44),
                Size = new Size(400, 200),
                RowHeadersVisible = true,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            dataGridViewFields.Columns.AddRange(new DataGridViewColumn[] { fieldColumn, orderColumn });
            Button buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(256, 256) };
            Button buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(337, 256) };

            Text = "Merge by key";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            ClientSize = new Size(424, 291);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            Controls.AddRange(new Control[] { new Label { Text = "Merge by:", Location = new Point(12, 15), AutoSize = true }, comboBoxSplit, dataGridViewFields, buttonOK, buttonCancel });
        }
    }
}
