/*
 * Shows App.LanguageDictionary as a grid, lets the user add one string column for each new
 * language profile, and saves the dictionary. OnLoad binds the table, localizes the English and
 * German headers, and restores column widths and window bounds from App.Settings. btnSave_Click
 * saves the dictionary, writes the current widths and bounds back to those settings, and closes
 * with OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using NETCommon.UI.Utils;

namespace WebService.Core
{
    public partial class LanguageDictionaryForm : Form
    {
        public LanguageDictionaryForm()
        {
            InitializeComponent();

            this.CancelButton = this.btnCancel;
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;

        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            gridDict.DataSource = App.LanguageDictionary.GetDataTable();

            foreach (DataGridViewColumn col in gridDict.Columns)
            {
                if (col.Name == "English")
                    col.HeaderText = Properties.Resources.strEnglish;
                else if (col.Name == "German")
                    col.HeaderText = Properties.Resources.strGerman;
            }

            // Widths may be split by ',' or ';'; "120,abc,0,80" yields [120, 80], because "abc"
            // fails to parse and 0 lies outside 1–499.
            if (!string.IsNullOrEmpty(App.Settings.GridLangProf))
            {
                List<int> widths = new List<int>();
                foreach (string w in App.Settings.GridLangProf.Split(new char[] { ';', ',' }))
                {
                    try
                    {
                        int wi = int.Parse(w);
                        if (wi > 0 && wi < 500)
                            widths.Add(wi);
                    }
                    catch { }
                }

                // Widths are applied by position, so a dropped entry shifts later widths onto
                // earlier columns; columns past the list keep their default width.
                for (int i = 0; i < gridDict.Columns.Count; i++)
                {
                    if (i >= 0 && i < widths.Count)
                        gridDict.Columns[i].Width = widths[i];
                }
            }

            var rect = App.Settings.LangProfForm;
            // Saved bounds are used only when non-empty with a non-negative top-left corner and a
            // positive size; otherwise the designer's start position applies.
            if (!rect.IsEmpty && rect.Left >= 0 && rect.Top >= 0 && rect.Width > 0 && rect.Height > 0)
            {
                this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                this.DesktopBounds = rect;
            }

        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            string name = txtProfileName.Text.Trim();
            if (string.IsNullOrEmpty(name))
            {
                AppMessageBox.DisplayMessage(Properties.Resources.strLangProfileNameMissing);
                return;
            }

            foreach (DataGridViewColumn col in gridDict.Columns)
            {
                // Case is ignored, so "english" is rejected when an "English" column already
                // exists.
                if (col.Name.ToLower() == name.ToLower())
                {
                    AppMessageBox.DisplayMessage(Properties.Resources.strLangProfileExists);
                    return;
                }
            }

            DataTable dt = gridDict.DataSource as DataTable;

            // The column is added to the DataTable bound to the grid, and the grid shows it as a
            // new column.
            dt.Columns.Add(name, typeof(string));

            txtProfileName.Text = "";
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            App.LanguageDictionary.Save();

            string s = "";
            foreach (DataGridViewColumn col in gridDict.Columns)
            {
                s = s + col.Width.ToString() + ",";
            }

            // Drops the trailing comma; widths 100 and 150 are stored as "100,150".
            App.Settings.GridLangProf = s.Trim(new char[] { ',', ';' });
            App.Settings.LangProfForm = this.DesktopBounds;

            this.DialogResult = DialogResult.OK;


        }

    }
}
