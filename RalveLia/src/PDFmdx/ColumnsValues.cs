/*
 * The context menu is filled from menuColumns plus an %AREA-name% entry for each field, and the
 * grid from the columns dictionary, one row per column. The name column is read-only and rows
 * cannot be added or deleted, so Columns can only return names the caller passed in. The caller
 * reads Columns after the dialog closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PDFmdx
{
    /// <summary>
    /// Edits what is written to each column of the template's database table: a text with
    /// placeholders (such as %DATE% or %AREA-name%), inserted from a menu at the caret.
    /// </summary>
    internal class ColumnsValues : Form
    {
        DataGridView dataGridViewColumns;
        ContextMenuStrip contextMenuStripPerc;

        public ColumnsValues(List<string> menuColumns, List<string> fields, Dictionary<string, string> columns)
        {
            InitializeComponent();
            foreach (string item in menuColumns)
            {
                contextMenuStripPerc.Items.Add(item);
            }
            // A field is skipped when menuColumns already holds exactly its %AREA-name% text, so
            // it is not listed twice.
            foreach (string field in fields)
            {
                if (!menuColumns.Contains("%AREA-" + field + "%"))
                {
                    contextMenuStripPerc.Items.Add("%AREA-" + field + "%");
                }
            }
            foreach (KeyValuePair<string, string> column in columns)
            {
                dataGridViewColumns.Rows.Add(column.Key, column.Value);
            }
        }

        /// <summary>
        /// Column name to value, for the columns given a value.
        /// </summary>
        public Dictionary<string, string> Columns
        {
            get
            {
                Dictionary<string, string> columns = new Dictionary<string, string>();
                foreach (DataGridViewRow row in dataGridViewColumns.Rows)
                {
                    // Convert.ToString gives an empty string for a null cell, so untouched, blank
                    // or all-space values are left out of the result.
                    string value = Convert.ToString(row.Cells[1].Value).Trim();
                    if (value.Length > 0)
                    {
                        columns[Convert.ToString(row.Cells[0].Value)] = value;
                    }
                }
                return columns;
            }
        }

        void contextMenuStripPerc_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            DataGridViewCell cell = dataGridViewColumns.CurrentRow == null ? null : dataGridViewColumns.CurrentRow.Cells[1];
            if (cell == null)
            {
                return;
            }
            string s = PDFmdxHelper.TrimPerc(e.ClickedItem.Text);
            TextBox txt = dataGridViewColumns.EditingControl as TextBox;
            // While the cell is being edited, its text lives in the editing TextBox and not yet in
            // cell.Value. The inserted text therefore replaces the current selection and the caret
            // moves past it: "abcd" with the caret at 2 and "X" gives "abXcd" with the caret at 3.
            // Otherwise the text is appended to the end of the stored value.
            if (txt != null && dataGridViewColumns.CurrentCell == cell)
            {
                int tst = txt.SelectionStart;
                txt.Text = txt.Text.Substring(0, tst) + s + txt.Text.Substring(tst + txt.SelectionLength);
                txt.SelectionStart = tst + s.Length;
            }
            else
            {
                cell.Value = Convert.ToString(cell.Value) + s;
            }
        }

        private void InitializeComponent()
        {
            contextMenuStripPerc = new ContextMenuStrip();
            contextMenuStripPerc.ItemClicked += contextMenuStripPerc_ItemClicked;
            dataGridViewColumns = new DataGridView
            {
                Location = new Point(12, 12),
                Size = new Size(460, 300),
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                ContextMenuStrip = contextMenuStripPerc
            };
            dataGridViewColumns.Columns.Add("column", "Column");
            dataGridViewColumns.Columns.Add("value", "Value");
            dataGridViewColumns.Columns[0].ReadOnly = true;
            Button buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(397, 322) };

            Text = "Column values";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            ClientSize = new Size(484, 357);
            AcceptButton = buttonOK;
            Controls.AddRange(new Control[] { dataGridViewColumns, buttonOK });
        }
    }
}
