/*
 * Event handlers and helpers of the template editor control: file and folder browsing, option
 * toggles, barcode types per barcode item, database table and column binding, OCR language choice
 * and inserting text from context menus. Most handlers end in SetDirty, so almost any edit marks
 * the template as changed. The entries of comboBoxBc (BcItem) each hold their own list of barcode
 * types. GetBarcodeData and SetBarcodeData copy those lists to and from a BarcodeData, while
 * ShowBarcodes mirrors the selected item's list into checkedListBoxTypes with skipCheckEvent set,
 * so its own checks are not written back. Database settings are read again from DbParams.xml on
 * each RefreshDb or column edit.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using PDFmdxHelper;
using RalveLia.Properties;
using Vintasoft.Barcode;
using PDFmdxCore;
using PDFCompress;
using PDFSign;
using VintaPlugin;

namespace PDFmdx
{
    public partial class TemplateControl : UserControl
    {
        /// <summary>
        /// The layout is open.
        /// </summary>
        /// <param name="layout">Layout.</param>
        public delegate void OpenLayoutDelegate(string layout);

        /// <summary>
        /// Jump to multi button click.
        /// </summary>
        private void buttonMultiSta_Click(object sender, EventArgs e)
        {
            // The dialog is disposed by the using block; the filter pairs the localized label from
            // Resources.pdf with the *.pdf pattern.
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = Resources.pdf + "|*.pdf";
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // The path is replaced only on OK; cancelling keeps the text that was there.
                    textBoxMultiPath.Text = openFileDialog.FileName;
                }
            }
        }

        /// <summary>
        /// Jump to error button click.
        /// </summary>
        private void buttonMultiError_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
            {
                // The dialog starts in the current folder only when the text is non-empty and
                // names an existing directory; otherwise it opens at its default location.
                if (textBoxMultiError.Text.Length > 0)
                {
                    // Any exception from checking or assigning the path is swallowed, so a
                    // malformed path still lets the dialog open.
                    try
                    {
                        if (Directory.Exists(textBoxMultiError.Text))
                        {
                            folderBrowserDialog.SelectedPath = textBoxMultiError.Text;
                        }
                    }
                    catch { }
                }
                if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    textBoxMultiError.Text = folderBrowserDialog.SelectedPath;
                }
            }
        }

        /// <summary>
        /// Stamp value changed.
        /// </summary>
        private void textBoxStationeryValue_TextChanged(object sender, EventArgs e)
        {
            // While allowMultiUpdate is false, a text change neither runs UpdateMulti nor marks
            // the template dirty.
            if (allowMultiUpdate)
            {
                UpdateMulti();
                SetDirty();
            }
        }

        /// <summary>
        /// Error value changed.
        /// </summary>
        private void textBoxMultiError_TextChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        /// <summary>
        /// Percent context menu item clicked.
        /// </summary>
        private void contextMenuStripPerc_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                // The target text box comes from the menu's Tag, so whoever opens the menu must
                // set Tag first; if Tag is not a TextBox, the exception that follows is swallowed
                // by the empty catch and the click does nothing.
                TextBox textBox = contextMenuStripPerc.Tag as TextBox;
                string insertionString = e.ClickedItem.Text;
                // The inserted text is the clicked item's text after it passes through
                // PDFmdxHelper.TrimPerc.
                insertionString = PDFmdxHelper.TrimPerc(insertionString);
                int selStart = textBox.SelectionStart;
                int selLength = textBox.SelectionLength;
                // A negative selection start is treated as no caret, so the text is appended at
                // the end instead of replacing a selection.
                if (selStart < 0)
                {
                    // no focus
                    selStart = textBox.Text.Length;
                    selLength = 0;
                }
                // The current selection is replaced by the inserted text; for "abcdef" with
                // selStart 2 and selLength 2, inserting "%X%" gives "ab%X%ef".
                textBox.Text = textBox.Text.Substring(0, selStart) + insertionString + textBox.Text.Substring(selStart + selLength);
                // The caret is placed just after the inserted text; in the example above that is
                // position 5.
                textBox.SelectionStart = selStart + insertionString.Length;
                textBox.Focus();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Hides the controls.
        /// </summary>
        public void HideControls()
        {
            // A control is hidden when its name is label4, comboBoxQuality or buttonLanguages,
            // when its TabIndex is below checkBoxRemove's, or when its TabIndex lies between
            // labelOcrRes and comboBoxOCRLanguage inclusive; this depends on the designer tab
            // order. Every other control moves 300 pixels up, and each further call moves them up
            // again.
            foreach (Control control in tabPage1.Controls)
            {
                if (control.Name == "label4"
                    || control.Name == "comboBoxQuality"
                    || control.Name == "buttonLanguages"
                    || control.TabIndex < checkBoxRemove.TabIndex
                    || (control.TabIndex >= labelOcrRes.TabIndex && (control.TabIndex <= comboBoxOCRLanguage.TabIndex))
                    )
                {
                    control.Visible = false;
                }
                else
                {
                    control.Top -= 300;
                }
            }

            // hide special tabs
            tabControl1.TabPages.Remove(tabPage5);
            // The special tab pages are removed from the tab control rather than hidden, so they
            // no longer appear in tabControl1.TabPages.
            tabControl1.TabPages.Remove(tabPage6);
            tabControl1.TabPages.Remove(tabPage7);
            tabControl1.TabPages.Remove(tabPage8);
            tabControl1.TabPages.Remove(tabPage9);
            tabControl1.TabPages.Remove(tabPage10);

            // When the tab title contains " / ", only the part after it is kept: "Barcode /
            // Output" has the separator at index 7, so Substring(10) leaves "Output". A separator
            // at index 0 is left in place.
            int index = tabPage4.Text.IndexOf(" / ");
            if (index > 0)
            {
                tabPage4.Text = tabPage4.Text.Substring(index + 3);
            }

            // hide specific fields
            checkBoxMerge.Visible = false;
            buttonMerge.Visible = false;
            checkBoxStop.Visible = false;
            checkBoxSplitError.Visible = false;

            // hide fields on other controls
            labelRef.Visible = true;
            // Hiding continues inside the conditions editor and the field properties editor
            // through their own HideControls.
            conditionsEditor1.HideControls();
            fieldProps1.HideControls();
        }

        /// <summary>
        /// Hides the OCR controls.
        /// </summary>
        /// <param name="hide"><b>true</b> to hide controls; otherwise, <b>false</b>.</param>
        internal void HideOcr(bool hide)
        {
            // When hiding, the OCR choice is reset to its first entry before the combo box is
            // disabled, so the hidden state never keeps a different selection.
            if (hide)
            {
                comboBoxOcr.SelectedIndex = 0;
            }
            // The OCR combo box stays visible but disabled, while the resolution and language
            // label/combo pairs are hidden.
            comboBoxOcr.Enabled = !hide;
            labelOcrRes.Visible = !hide;
            comboBoxOCRRes.Visible = !hide;
            labelOcrLang.Visible = !hide;
            comboBoxOCRLanguage.Visible = !hide;
        }

        /// <summary>
        /// Sets the layouts.
        /// </summary>
        /// <param name="layouts">Layouts.</param>
        public void SetLayouts(string[] layouts)
        {
            // set conditions
            conditionsEditor1.SetLayouts(layouts);

            // set filters
            filtersEditor1.SetLayouts(layouts);
        }

        /// <summary>
        /// Page change.
        /// </summary>
        private void numericUpDownPages_ValueChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        /// <summary>
        /// toggle stamp.
        /// </summary>
        private void checkBoxStamp_CheckedChanged(object sender, EventArgs e)
        {
            // Only a selected field is updated; the list item is cast to BrimelorField, so the
            // list must hold only such objects.
            if (listBoxFields.SelectedIndex >= 0)
            {
                this.Cursor = Cursors.WaitCursor;
                BrimelorField f = (BrimelorField)listBoxFields.Items[listBoxFields.SelectedIndex];
                f.StampType = checkBoxStamp.Checked;
                // Exactly one of the stamp editor and the field editor is shown, depending on the
                // stamp check box.
                stampProps1.Visible = checkBoxStamp.Checked;
                fieldProps1.Visible = !checkBoxStamp.Checked;
                // UpdateFields runs under a wait cursor, and the cursor is restored only if it
                // returns normally.
                UpdateFields();
                this.Cursor = Cursors.Default;
            }
            // The template is marked dirty even when no field is selected.
            SetDirty();
        }

        /// <summary>
        /// check all barcodes.
        /// </summary>
        private void buttonAll_Click(object sender, EventArgs e)
        {
            // Each SetItemChecked raises ItemCheck, so unless skipCheckEvent is set,
            // checkedListBoxTypes_ItemCheck rebuilds the selected BcItem's list once per item.
            for (int i = 0; i < checkedListBoxTypes.Items.Count; i++)
            {
                checkedListBoxTypes.SetItemChecked(i, true);
            }
            SetDirty();
        }

        /// <summary>
        /// clear all barcodes.
        /// </summary>
        private void buttonClear_Click(object sender, EventArgs e)
        {
            ClearBarcodes();
        }

        /// <summary>
        /// clear all barcodes.
        /// </summary>
        private void ClearBarcodes()
        {
            for (int i = 0; i < checkedListBoxTypes.Items.Count; i++)
            {
                // Clearing leaves one entry checked, the one whose text lowercased is "code39",
                // which matches the default that SetBarcodeData gives to items with no stored
                // list.
                checkedListBoxTypes.SetItemChecked(i, checkedListBoxTypes.Items[i].ToString().ToLower() == "code39");
            }
            SetDirty();
        }

        /// <summary>
        /// Gets the barcode data.
        /// </summary>
        public void GetBarcodeData(BarcodeData bc)
        {
            // The dictionary is emptied first, so the ContainsKey check matters only when two
            // items have the same ToString; the later item's codes then replace the earlier ones
            // through the Clear below.
            bc.Barcodes.Clear();
            foreach (BcItem item in comboBoxBc.Items)
            {
                if (!bc.Barcodes.ContainsKey(item.ToString()))
                {
                    bc.Barcodes[item.ToString()] = new List<BarcodeType>();
                }
                bc.Barcodes[item.ToString()].Clear();
                foreach (BarcodeType bct in item.Codes)
                {
                    // Types are added in the order of the item's list, so the stored order matches
                    // the order in which checkedListBoxTypes_ItemCheck built it.
                    bc.Barcodes[item.ToString()].Add(bct);
                }
            }
        }

        /// <summary>
        /// Sets the barcode data.
        /// </summary>
        /// <param name="bc">bcData</param>
        public void SetBarcodeData(BarcodeData bc)
        {
            // Items are matched to dictionary keys by ToString; keys with no matching item are
            // ignored.
            foreach (BcItem item in comboBoxBc.Items)
            {
                if (bc.Barcodes.ContainsKey(item.ToString()))
                {
                    item.Codes.Clear();
                    // AddRange copies the elements into the item's own list, so later edits to
                    // item.Codes leave the dictionary's list unchanged.
                    item.Codes.AddRange(bc.Barcodes[item.ToString()]);
                }
                else
                {
                    item.Codes.Clear();
                    // An item with no stored entry falls back to Code39 only.
                    item.Codes.Add(BarcodeType.Code39);
                }
            }
            // The checklist is refreshed for the currently selected item.
            ShowBarcodes();
        }

        /// <summary>
        /// barcodes list changed
        /// </summary>
        private void checkedListBoxTypes_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // prevent serie of events
            if (skipCheckEvent)
            {
                // ShowBarcodes sets skipCheckEvent while it sets the check boxes, so those
                // programmatic checks do not rewrite the item's list.
                return;
            }

            // Nothing is stored and the template is not marked dirty when no barcode item is
            // selected.
            if (comboBoxBc.SelectedIndex >= 0)
            {
                BcItem bcItem = comboBoxBc.SelectedItem as BcItem;
                // ItemCheck is raised before the check state changes, so the list is rebuilt from
                // scratch, taking e.NewValue for the item being changed and the current state for
                // all others.
                bcItem.Codes.Clear();
                for (int i = 0; i < checkedListBoxTypes.Items.Count; i++)
                {
                    if (e.Index == i)
                    {
                        if (e.NewValue == CheckState.Checked)
                        {
                            // The checklist items are cast straight to BarcodeType. Example: with
                            // A checked and the user checking C at index 2, Codes becomes [A, C].
                            bcItem.Codes.Add((BarcodeType)checkedListBoxTypes.Items[i]);
                        }
                    }
                    else
                    {
                        // Only fully Checked entries count; Indeterminate entries are left out.
                        if (checkedListBoxTypes.GetItemCheckState(i) == CheckState.Checked)
                        {
                            bcItem.Codes.Add((BarcodeType)checkedListBoxTypes.Items[i]);
                        }
                    }
                }
                SetDirty();
            }
        }

        /// <summary>
        /// Map toggle changed.
        /// </summary>
        private void checkBoxMap_CheckedChanged(object sender, EventArgs e)
        {
            // Only a selected field's MapType is updated, but the template is marked dirty in
            // either case.
            if (listBoxFields.SelectedIndex >= 0)
            {
                this.Cursor = Cursors.WaitCursor;
                BrimelorField f = (BrimelorField)listBoxFields.Items[listBoxFields.SelectedIndex];
                f.MapType = checkBoxMap.Checked;
                this.Cursor = Cursors.Default;
            }
            SetDirty();
        }

        /// <summary>
        /// Shows the barcodes.
        /// </summary>
        private void ShowBarcodes()
        {
            // prevent serie of events
            skipCheckEvent = true;

            // With no barcode items the checklist falls back to the Code39-only default;
            // skipCheckEvent is already set, so the item check handler does nothing, but
            // ClearBarcodes still calls SetDirty.
            if (comboBoxBc.Items.Count == 0)
            {
                // barcode options
                ClearBarcodes();
            }
            else
            {
                // The selected item decides which boxes are checked, so some item must be selected
                // once items exist.
                BcItem bcItem = (BcItem)comboBoxBc.SelectedItem;
                for (int i = 0; i < checkedListBoxTypes.Items.Count; i++)
                {
                    // Checklist text and barcode type names are compared in lower case, so the
                    // match ignores case.
                    string barcode = checkedListBoxTypes.Items[i].ToString().ToLower();
                    bool check = false;
                    foreach (BarcodeType bType in bcItem.Codes)
                    {
                        if (bType.ToString().ToLower() == barcode)
                        {
                            check = true;
                            break;
                        }
                    }
                    // A box is checked only if its type is in the item's list; all others are
                    // unchecked.
                    checkedListBoxTypes.SetItemChecked(i, check);
                }
            }

            // prevent serie of events
            skipCheckEvent = false;
        }

        /// <summary>
        /// Bc change.
        /// </summary>
        private void comboBoxBc_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Switching barcode items only redraws the checklist and does not mark the template
            // dirty.
            ShowBarcodes();
        }

        /// <summary>
        /// Browse for the replacement file.
        /// </summary>
        private void buttonReplacement_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                // The filter has two entries, text files first and then all files.
                openFileDialog.Filter = "*.txt|*txt|*.*|*.*";
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // The file name is written to the text box only on OK, and that change raises
                    // textBoxReplacement_TextChanged.
                    textBoxReplacement.Text = openFileDialog.FileName;
                }
            }
        }

        /// <summary>
        /// Toggle replacement.
        /// </summary>
        private void checkBoxReplacement_CheckedChanged(object sender, EventArgs e)
        {
            // The chained assignment enables or disables the label, text box and browse button
            // together, following the check box.
            labelReplacement.Enabled = textBoxReplacement.Enabled = buttonReplacement.Enabled = checkBoxReplacement.Checked;
            SetDirty();
        }

        /// <summary>
        /// Toggle neg.
        /// </summary>
        private void checkBoxNegative_CheckedChanged(object sender, EventArgs e)
        {
            // Same pattern as the replacement file: the three negative-file controls follow the
            // check box.
            labelNegative.Enabled = textBoxNegative.Enabled = buttonNegative.Enabled = checkBoxNegative.Checked;
            SetDirty();
        }

        /// <summary>
        /// Browse for the negative file.
        /// </summary>
        private void buttonNegative_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "*.txt|*txt|*.*|*.*";
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Accepting the dialog changes the text, which then marks the template dirty
                    // through textBoxNegative_TextChanged.
                    textBoxNegative.Text = openFileDialog.FileName;
                }
            }
        }

        /// <summary>
        /// Replacement text changed.
        /// </summary>
        private void textBoxReplacement_TextChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        /// <summary>
        /// Negative text changed.
        /// </summary>
        private void textBoxNegative_TextChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        /// <summary>
        /// Remove changed.
        /// </summary>
        private void checkBoxRemove_CheckedChanged(object sender, EventArgs e)
        {
            // The page count can be edited only while removal is checked.
            numericUpDownRemove.Enabled = checkBoxRemove.Checked;
            SetDirty();
        }

        /// <summary>
        /// Remove pages changed.
        /// </summary>
        private void numericUpDownRemove_ValueChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        /// <summary>
        /// Blank text changed.
        /// </summary>
        private void checkBoxBlankText_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        /// <summary>
        /// Ignore pages changed.
        /// </summary>
        private void checkBoxIgnore_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        /// <summary>
        /// Convert barcodes changed.
        /// </summary>
        private void checkBoxConvert_CheckedChanged(object sender, EventArgs e)
        {
            // Checking selects the first conversion entry and unchecking clears the selection to
            // -1, so a disabled combo box never holds a stale choice.
            if (checkBoxConvert.Checked)
            {
                comboBoxConvert.SelectedIndex = 0;
            }
            else
            {
                comboBoxConvert.SelectedIndex = -1;
            }
            comboBoxConvert.Enabled = checkBoxConvert.Checked;
            SetDirty();
        }

        /// <summary>
        /// Embeded changed.
        /// </summary>
        private void radioButtonEmbedAll_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        /// <summary>
        /// Embeded changed.
        /// </summary>
        private void radioButtonEmbedLocal_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        /// <summary>
        /// Bulk check changed.
        /// </summary>
        private void checkBoxBulk_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        /// <summary>
        /// Sheet changed.
        /// </summary>
        private void textBoxSheet_TextChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        /// <summary>
        /// Handle resizing to limit the checkbox text space
        /// </summary>
        private void TemplateControl_Resize(object sender, EventArgs e)
        {
            // The full text is restored first, so a wider control can show more of it again after
            // a shrink.
            checkBoxBulk.Text = bulkText;
            string s1 = bulkText;
            while (true)
            {
                // The loop stops once the check box ends more than 6 pixels left of
                // checkBoxSendEmail; it relies on checkBoxBulk.Right shrinking as its text gets
                // shorter.
                if (checkBoxBulk.Right < checkBoxSendEmail.Left - 6)
                {
                    break;
                }
                // The length check ends the loop even if no truncation fits, leaving the text as
                // "...".
                if (s1.Length < 1)
                {
                    break;
                }
                // One character is removed per pass and "..." is appended, so "Bulk mode" becomes
                // "Bulk mod...", then "Bulk mo...", and so on.
                s1 = s1.Substring(0, (s1.Length - 1));
                checkBoxBulk.Text = s1 + "...";
            }
            // A tooltip with the full text is set only when the text was shortened; otherwise it
            // is cleared.
            if (checkBoxBulk.Text == bulkText)
            {
                toolTip1.SetToolTip(checkBoxBulk, "");
            }
            else
            {
                toolTip1.SetToolTip(checkBoxBulk, bulkText);
            }
        }

        /// <summary>
        /// Refreshes the database.
        /// </summary>
        public void RefreshDb()
        {
            // Connection settings are read from PDFmdx\DbParams.xml under the common application
            // data folder on every refresh.
            DBParams dbParams = new DBParams();
            dbParams.LoadFromXml(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PDFmdx\DbParams.xml");

            // get tables list
            bool enabled = false;
            // The table name shown before the refresh is saved, because clearing the items and
            // setting dbParams.tbName below would overwrite it.
            string t = comboBoxTable.Text;
            comboBoxTable.Items.Clear();
            // The helper is disposed by the using block even when connecting or listing tables
            // throws.
            using (DBHelper db = new DBHelper())
            {
                try
                {
                    // Any exception in Connect or GetTables is swallowed, so enabled stays false
                    // and checkBoxDb is disabled; the list may then be empty or only partly
                    // filled.
                    if (db.Connect(dbParams.dbSource, dbParams.dbName, dbParams.integrated, dbParams.dbUser, dbParams.dbPassword))
                    {
                        foreach (string s in db.GetTables())
                        {
                            comboBoxTable.Items.Add(s);
                        }
                        comboBoxTable.Text = dbParams.tbName;
                        enabled = true;
                    }
                }
                catch
                {
                }
            }
            checkBoxDb.Enabled = enabled;
            // After a successful connection the table name typed before the refresh wins over
            // dbParams.tbName, which was set just before.
            if (enabled)
            {
                comboBoxTable.Text = t;
            }
        }

        /// <summary>
        /// Exports button click.
        /// </summary>
        private void buttonExports_Click(object sender, EventArgs e)
        {
            using (RalveLia.Exports exp = new RalveLia.Exports())
            {
                // The export settings are given to the dialog, and pdfExport is replaced only when
                // the user confirms.
                exp.PdfExport = pdfExport;
                if (exp.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    pdfExport = exp.PdfExport;
                }
            }
        }

        /// <summary>
        /// Enables the db.
        /// </summary>
        private void EnableDb()
        {
            // All three controls first follow checkBoxDb; the next line then further requires a
            // selected table for the columns button.
            labelTable.Enabled = comboBoxTable.Enabled = buttonColumns.Enabled = checkBoxDb.Checked;
            buttonColumns.Enabled = checkBoxDb.Checked && comboBoxTable.SelectedIndex >= 0;
        }

        /// <summary>
        /// Db is checked.
        /// </summary>
        private void checkBoxDb_CheckedChanged(object sender, EventArgs e)
        {
            EnableDb();
        }

        /// <summary>
        /// Split error toggle.
        /// </summary>
        private void checkBoxSplitError_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        /// <summary>
        /// Table select.
        /// </summary>
        private void comboBoxTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableDb();
        }

        /// <summary>
        /// Columns click.
        /// </summary>
        private void buttonColumns_Click(object sender, EventArgs e)
        {
            // get fields and menu columns
            List<string> menuColumns = new List<string>();
            // The texts of the file-name menu items are passed to the columns dialog, taken from
            // each item's ToString.
            foreach (ToolStripItem item in contextMenuStripFile.Items)
            {
                menuColumns.Add(item.ToString());
            }
            List<string> fields = new List<string>();
            Dictionary<string, string> columns = new Dictionary<string, string>();

            // get columns
            using (DBHelper db = new DBHelper())
            {
                try
                {
                    // Settings are loaded from the same DbParams.xml path that RefreshDb uses.
                    DBParams dbParams = new DBParams();
                    dbParams.LoadFromXml(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PDFmdx\DbParams.xml");

                    if (db.Connect(dbParams.dbSource, dbParams.dbName, dbParams.integrated, dbParams.dbUser, dbParams.dbPassword))
                    {
                        // Each column of the table named in comboBoxTable gets its stored value
                        // from crtTemplate.ColumnsValues, or an empty string when none is stored.
                        foreach (string column in db.GetColumns(comboBoxTable.Text))
                        {
                            string value = "";
                            if (crtTemplate.ColumnsValues.ContainsKey(column))
                            {
                                value = crtTemplate.ColumnsValues[column];
                            }
                            columns[column] = value;
                        }
                    }
                    // A non-empty last error ends the handler without showing the dialog; an
                    // exception does the same. If Connect fails without an error text, the dialog
                    // still opens with no columns.
                    if (db.GetLasterror().Length > 0)
                    {
                        return;
                    }
                }
                catch
                {
                    return;
                }
            }

            // The names of the template's fields are offered to the dialog along with the columns.
            foreach (object item in listBoxFields.Items)
            {
                fields.Add(item.ToString());
            }

            // show database columns
            using (ColumnsValues form = new ColumnsValues(menuColumns, fields, columns))
            {
                // On cancel, ColumnsValues stays as it was and the template is not marked dirty.
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // Stored values are replaced when the dialog is confirmed, and keys not returned
                // by the form are dropped.
                crtTemplate.ColumnsValues.Clear();
                foreach (string column in form.Columns.Keys)
                {
                    crtTemplate.ColumnsValues[column] = form.Columns[column];
                }
            }

            SetDirty();
        }

        /// <summary>
        /// Output selected.
        /// </summary>
        private void comboBoxOutput_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the output marks the template dirty and then refreshes control states
            // through EnableControls1.
            SetDirty();
            EnableControls1();
        }

        /// <summary>
        /// Languages button clicked.
        /// </summary>
        private void buttonLanguages_Click(object sender, EventArgs e)
        {
            using (RalveLia.Languages languages = new RalveLia.Languages())
            {
                // The combo box Tag holds the selected language ids separated by ';' and must not
                // be null here.
                languages.SelectedLanguages = comboBoxOCRLanguage.Tag.ToString();
                if (languages.ShowDialog() == DialogResult.OK)
                {
                    comboBoxOCRLanguage.Tag = languages.SelectedLanguages;
                    // RemoveEmptyEntries drops the empty piece after a trailing ';': "eng;" gives
                    // ["eng"] and "eng;deu;" gives two ids.
                    string[] rLangs = languages.SelectedLanguages.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    // With exactly one id, the matching language entry is selected; if no entry
                    // has that id, the selection stays as it was.
                    if (rLangs.Length == 1)
                    {
                        for (int i = 0; i < comboBoxOCRLanguage.Items.Count; i++)
                        {
                            Language lang = (Language)comboBoxOCRLanguage.Items[i];
                            if (lang.Id == rLangs[0])
                            {
                                // select the only one 
                                comboBoxOCRLanguage.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // With zero or several ids the first entry is selected. When the index
                        // changes, comboBoxOCRLanguage_SelectedIndexChanged runs and keeps Tag
                        // only if that entry's text starts with "<".
                        comboBoxOCRLanguage.SelectedIndex = 0;
                    }
                    SetDirty();
                }
            }
        }

        /// <summary>
        /// Language is selected
        /// </summary>
        private void comboBoxOCRLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An entry whose text starts with "<" keeps the id list in Tag and enables the
            // languages dialog button.
            if (comboBoxOCRLanguage.Text.StartsWith("<"))
            {
                buttonLanguages.Enabled = true;
            }
            else
            {
                buttonLanguages.Enabled = false;
                // Any other entry must be a Language. Its id followed by ';' becomes Tag, for
                // example "eng" gives "eng;", which is the format the dialog and the Split above
                // read.
                Language lang = (Language)comboBoxOCRLanguage.SelectedItem;
                comboBoxOCRLanguage.Tag = lang.Id + ";";
            }
            SetDirty();
        }

        /// <summary>
        /// Stamp skip text changed.
        /// </summary>
        private void checkBoxSSkip_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        /// <summary>
        /// Raises the open layout event.
        /// </summary>
        private void conditionsEditor1_OpenLayout(string layout)
        {
            // The event from the conditions editor is passed on to this control's OpenLayout
            // subscribers, and is skipped when there are none.
            if (OpenLayout != null)
            {
                OpenLayout(layout);
            }
        }

        /// <summary>
        /// Compress checked.
        /// </summary>
        private void checkBoxCompress_CheckedChanged(object sender, EventArgs e)
        {
            // The compression profiles can be edited only while compression is checked.
            profilesControlCompress.Enabled = checkBoxCompress.Checked;
            SetDirty();
        }

        /// <summary>
        /// Sign checked.
        /// </summary>
        private void checkBoxSign_CheckedChanged(object sender, EventArgs e)
        {
            // The signing settings panel is enabled only while signing is checked.
            pdfSignUI1.Enabled = checkBoxSign.Checked;
            SetDirty();
        }

        /// <summary>
        /// SignSkip changed.
        /// </summary>
        private void checkBoxSSSkip_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        /// <summary>
        /// Filters checked.
        /// </summary>
        private void checkBoxFilters_CheckedChanged(object sender, EventArgs e)
        {
            // The filters editor is enabled or disabled with the check box.
            filtersEditor1.Enabled = checkBoxFilters.Checked;
        }

        /// <summary>
        /// Show the name fields context menu.
        /// </summary>
        private void buttonDataName_Click(object sender, EventArgs e)
        {
            // The menu's Tag records textBoxName as the text box that receives the insertion.
            contextMenuStripFile.Tag = textBoxName;
            // The first 18 menu items are kept as the fixed entries, and anything after them is
            // removed so that repeated clicks do not pile up old field entries.
            while (contextMenuStripFile.Items.Count > 18)
            {
                contextMenuStripFile.Items.RemoveAt(contextMenuStripFile.Items.Count - 1);
            }
            // A Resources.cnt entry and a separator are added, followed by one entry per field.
            contextMenuStripFile.Items.Add(Resources.cnt);
            contextMenuStripFile.Items.Add(new System.Windows.Forms.ToolStripSeparator());
            // The fixed entry at index 11 is hidden for this menu.
            contextMenuStripFile.Items[11].Visible = false;
            foreach (object item in listBoxFields.Items)
            {
                // Each field adds an entry such as "%AREA-Invoice%" for a field named Invoice.
                contextMenuStripFile.Items.Add("%AREA-" + item.ToString() + "%");
            }
            // The menu opens just below buttonFilePerc, not below the button that was clicked.
            contextMenuStripFile.Show(buttonFilePerc.PointToScreen(new Point(0, buttonFilePerc.Height)));
        }

        /// <summary>
        /// Notifies that the filters editor is dirty.
        /// </summary>
        private void filtersEditor1_Dirty()
        {
            // Changes in the filters editor mark the whole template dirty.
            SetDirty();
        }

        /// <summary>
        /// Releases the unmanaged resources used by the Control and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Only when disposing through Dispose(true) are the designer components released, and
            // then base disposal runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
