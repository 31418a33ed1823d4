/*
 * Moves a BrimelorTemplate's settings into the TemplateControl's widgets and back again.
 * FromTemplate fills the controls from the template and remembers it in crtTemplate and its merge
 * settings in mergeResult. It then calls UpdateFields to rebuild the lists derived from the field
 * list box, and returns the template's layouts as an array. ToTemplate writes controls back; when
 * given tab pages, it writes only the groups whose key control TestControl finds on those pages,
 * so a template can be saved page by page. The other handlers open folder pickers and menus that
 * splice %AREA-name% and other tokens into text boxes, then raise Dirty through SetDirty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VintaPlugin;
using System.Net.Mail;
using System.Security.Cryptography.X509Certificates;
using Vintasoft.Imaging.Annotation.Comments;
using System.IO;
using System.Media;
using Vintasoft.Imaging;
using System.Security.Cryptography.Pkcs;
using Vintasoft.Imaging.Pdf.Annotations.ExportFields;
using Vintasoft.Imaging.Pdf.Security.Cms;

namespace PDFmdx
{
    public partial class TemplateControl : UserControl
    {
        /// <summary>
        /// Loads the template into the controls and returns its layouts as an array. The template
        /// is kept in crtTemplate, which ToTemplate later compares against when copying column
        /// values.
        /// </summary>
        public BrimelorLayout[] FromTemplate(BrimelorTemplate template)
        {
            crtTemplate = template;
            // disableCheckEvent is raised only while the merge, stop and split-error check boxes
            // are set, so a check-changed handler that tests it can tell a load from a user click.
            // It is lowered before the remaining controls are filled.
            disableCheckEvent = true;
            textBoxFolder.Text = template.OutputFolder;
            mergeResult = template.MergeResult;
            // The merge box is checked exactly when the stored split string is non-empty.
            // ToTemplate clears Split when the box is unchecked, so the two directions agree.
            checkBoxMerge.Checked = (mergeResult.Split.Length > 0);
            checkBoxStop.Checked = template.StopOnError;
            checkBoxSplitError.Checked = template.SkipErrorSplittingPage;
            disableCheckEvent = false;
            textBoxData.Text = template.DataFolder;
            textBoxDate.Text = template.DateFormat;
            textBoxTime.Text = template.TimeFormat;
            textBoxFile.Text = template.FileName;
            textBoxIdx.Text = template.IdxSyntax;
            textBoxExt.Text = template.IdxExt;
            textBoxSep.Text = template.IdxSep;
            textBoxString.Text = template.IdxDelim;
            checkBoxHeader.Checked = template.IdxHeader;
            textBoxSheet.Text = template.SheetName;
            // Maps the stored link string to a combo index: XLS is 0, IDX 1, CSV 2, anything else
            // 3. ToTemplate maps index 3 back to "NONE", so an unknown string such as "TXT" is
            // saved as "NONE".
            if (template.OutputLink == "IDX")
                comboBoxOutput.SelectedIndex = 1;
            else if (template.OutputLink == "CSV")
                comboBoxOutput.SelectedIndex = 2;
            else if (template.OutputLink == "XLS")
                comboBoxOutput.SelectedIndex = 0;
            else
                comboBoxOutput.SelectedIndex = 3;

            checkBoxXml.Checked = template.OutputXml;
            // The database choice and table are loaded only while the database check box is
            // enabled. Otherwise the box is forced off and the table name is left as it was.
            if (checkBoxDb.Enabled)
            {
                checkBoxDb.Checked = template.OutputDb;
                comboBoxTable.Text = template.DbTable;
            }
            else
                checkBoxDb.Checked = false;
            checkBoxRemove.Checked = template.White;
            // Percentages outside 0.1 to 10 are replaced by 0.5 before reaching the numeric
            // control. For example, a stored 12 shows as 0.5, and so does a stored 0.05.
            float per = template.Perc;
            if (per < 0.1 || per > 10)
                per = 0.5f;
            numericUpDownRemove.Value = (Decimal)per;
            checkBoxSingle.Checked = template.SingleCsv;
            textBoxName.Text = template.CsvName;
            // A blank or whitespace-only CSV name falls back to the template name.
            if (textBoxName.Text.Trim().Length == 0)
                textBoxName.Text = template.Name;

            int idx = -1;
            comboBoxOCRRes.Text = template.OcrResolution.ToString();
            comboBoxQuality.SelectedIndex = template.OcrQuality;
            // The full semicolon-separated language list is kept in the combo's Tag, which
            // ToTemplate saves back; the visible selection is only a view of it.
            comboBoxOCRLanguage.Tag = template.OcrLanguages;
            string[] langs = template.OcrLanguages.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            // Only a single language selects its matching entry by Id. Two or more languages, such
            // as "eng;deu", or none at all select entry 0. A single Id with no matching item
            // leaves the selection unchanged.
            if (langs.Length == 1)
            {
                for (int i = 0; i < comboBoxOCRLanguage.Items.Count; i++)
                {
                    VintaPlugin.Language ln = (VintaPlugin.Language)comboBoxOCRLanguage.Items[i];
                    if (ln.Id == langs[0])
                    {
                        comboBoxOCRLanguage.SelectedIndex = i;
                        break;
                    }
                }
            }
            else
                comboBoxOCRLanguage.SelectedIndex = 0;

            checkBoxSkip.Checked = template.SkipGroup;
            checkBoxSSkip.Checked = template.SkipSubGroup;
            checkBoxSSSkip.Checked = template.SkipSubSubGroup;
            checkBoxKeepInfo.Checked = template.KeepInfo;
            checkBoxKeepDate.Checked = template.KeepDate;
            checkBoxOverwrite.Checked = template.Overwrite;
            comboBoxHorz.SelectedIndex = template.HorzPosition;
            comboBoxVert.SelectedIndex = template.VertPosition;
            // A tolerance above 999 means tolerance is switched off, and the numeric control is
            // then left untouched. ToTemplate writes 1000 for the off state, which lands back in
            // this branch.
            if (template.Tolerance > 999.0f)
                checkBoxToler.Checked = false;
            else
            {
                numericUpDownTolerance.Value = (decimal)template.Tolerance;
                checkBoxToler.Checked = true;
            }
            checkBoxBlankText.Checked = template.CheckText;
            checkBoxRotate.Checked = template.Autorotate;
            numericUpDownMinHeight.Value = (decimal)template.MinHeight;
            checkBoxUnder.Checked = template.UseUnderlay;
            textBoxUnder.Text = template.UnderlayPath;
            checkBoxOver.Checked = template.UseOverlay;
            textBoxOver.Text = template.OverlayPath;
            comboBoxMethod.SelectedIndex = template.StationeryMethod;
            numericUpDownPages.Value = (decimal)template.StationeryPages;
            checkBoxSign.Checked = template.SignDocument;
            pdfSignUI1.Selection = template.SignProfile;
            // Pdfa 0 unchecks conversion and sets the combo index to -1, clearing its selection.
            // ToTemplate stores SelectedIndex + 1, so a cleared combo saves as 0 again and index 2
            // saves as 3.
            checkBoxConvert.Checked = template.Pdfa > 0;
            comboBoxConvert.SelectedIndex = template.Pdfa - 1;

            textBoxTitle.Text = template.MetaTitle;
            textBoxAuthor.Text = template.MetaAuthor;
            textBoxSubject.Text = template.MetaSubject;
            // A leading "PDFmdx" is stripped before display, so "PDFmdx Scan" shows as " Scan".
            // ToTemplate trims the box and prefixes "PDFmdx ", so saving gives "PDFmdx Scan"
            // again.
            string ct = template.MetaCreator;
            if (ct.Length >= 6)
            {
                if (ct.Substring(0, 6) == "PDFmdx")
                    ct = ct.Substring(6);
            }
            textBoxCreator.Text = ct;
            textBoxKeywords.Text = template.MetaKeywords;
            // The counter is stored outside the template, keyed by template name. A value above
            // the control's maximum restarts at 1, because assigning an out-of-range Value to a
            // NumericUpDown throws.
            Decimal cnt = (Decimal)BrimelorCounter.GetCounter(template.Name);
            if (cnt > numericUpDownCounter.Maximum)
                cnt = 1;
            numericUpDownCounter.Value = cnt;

            // The percent menu is cut back to its fixed items first. Then one "%AREA-name%" entry
            // is appended per non-stamp field, in template field order.
            listBoxFields.Items.Clear();
            ClearMenuFields();
            foreach (BrimelorField fld in template.GetFields(true, true))
            {
                listBoxFields.Items.Add(fld);
                if (!(fld.StampType))
                {
                    contextMenuStripPerc.Items.Add("%AREA-" + fld.Name + "%");
                }
            }
            // With no fields there is nothing to select, so the field name box and both property
            // editors are emptied through ClearField instead.
            if (listBoxFields.Items.Count > 0)
                listBoxFields.SelectedIndex = 0;
            else
                ClearField();

            comboBoxOcr.SelectedIndex = template.OcrSettings;
            comboBoxDecimal.SelectedIndex = template.DecimalSeparator;
            comboBoxTh.SelectedIndex = template.ThousandsSeparator;

            if (template.MultiStationery)
                radioButtonMultiStationery.Checked = true;
            else
                radioButtonSingleStationery.Checked = true;
            // Each grid row shows the stationery's file path and keeps the MultiStationery object
            // itself in Tag. UpdateFields and ToTemplate read that object back from the Tag.
            dataGridViewStationeries.Rows.Clear();
            foreach (MultiStationery sta in template.MultiStationaries)
            {
                DataGridViewRow row = new DataGridViewRow();
                row.CreateCells(dataGridViewStationeries);
                row.Cells[0].Value = sta.FilePath;
                row.Tag = sta;
                dataGridViewStationeries.Rows.Add(row);
            }
            textBoxMultiError.Text = template.MultiError;
            checkBoxIgnore.Checked = template.MultiIgnore;

            // UpdateFields runs only after listBoxFields is filled. The condition and filter
            // editors, stationery field combo and barcode combo it rebuilds are all derived from
            // that list.
            UpdateFields();
            SetBarcodeData(template.GetBarcodeData());
            conditionsEditor1.SetCondition(template.Condition, null);
            conditionsEditor1.SplitDocument = template.SplitDocument;
            conditionsEditor1.RemoveBlank = template.RemoveBlank;

            conditionsEditor1.RemovePages = template.RemovePages;
            conditionsEditor1.Pages = template.Pages;
            conditionsEditor1.SplitPages = template.SplitPages;
            conditionsEditor1.SplitOnChange = template.SplitOnChange;
            conditionsEditor1.SplitOnCondition = template.SplitOnCondition;
            conditionsEditor1.SplitCount = template.SplitCount;
            conditionsEditor1.SplitArea = template.SplitArea;

            filtersEditor1.SetFilter(template.Filter, null);

            EnableFrom();
            checkBoxFrom.Checked = template.EmailSettings.CustomFrom;
            textBoxFrom.Text = template.EmailSettings.From;
            // Address lists are joined with ";" after each entry, so {"a@x", "b@x"} becomes
            // "a@x;b@x;". ToTemplate splits with empty entries removed, which drops the trailing
            // separator again; a null list shows as an empty box.
            if (template.EmailSettings.To != null)
            {
                string other = "";
                foreach (string s in template.EmailSettings.To)
                    other = other + s + ";";
                textBoxTo.Text = other;
            }
            else
                textBoxTo.Text = "";
            if (template.EmailSettings.Cc != null)
            {
                string other = "";
                foreach (string s in template.EmailSettings.Cc)
                    other = other + s + ";";
                textBoxCc.Text = other;
            }
            else
                textBoxCc.Text = "";
            if (template.EmailSettings.Bcc != null)
            {
                string other = "";
                foreach (string s in template.EmailSettings.Bcc)
                    other = other + s + ";";
                textBoxBcc.Text = other;
            }
            else
                textBoxBcc.Text = "";
            textBoxEmailSubj.Text = template.EmailSettings.Subject;
            this.winFormHtmlEditorBody.DocumentHtml = template.EmailSettings.HtmlBody;
            listBoxAtt.Items.Clear();
            if (template.EmailSettings.Attachments != null)
                foreach (string s in template.EmailSettings.Attachments)
                    listBoxAtt.Items.Add(s);
            checkBoxSendEmail.Checked = template.EmailSettings.EnableEmail;
            if (template.EmailSettings.EmbedAll)
                radioButtonEmbedAll.Checked = true;
            else
                radioButtonEmbedLocal.Checked = true;
            checkBoxBulk.Checked = template.EmailSettings.Bulk;
            checkBoxReplacement.Checked = template.EmailSettings.ReplaceAddresses;
            textBoxReplacement.Text = template.EmailSettings.ReplacementFile;
            checkBoxNegative.Checked = template.EmailSettings.NegativeList;
            textBoxNegative.Text = template.EmailSettings.NegativeFile;

            // pdfExport holds the export settings until ToTemplate writes them back, which happens
            // when the exports button is on a saved page.
            pdfExport = template.Exports;
            checkBoxCompress.Checked = template.Compress;
            profilesControlCompress.CurrentProfile = template.CompressProfile;
            checkBoxFilters.Checked = template.EnableFilters;

            // Enabling and disabling of dependent controls happens last, once every check box and
            // combo holds the loaded state.
            EnableControls();
            EnableControls1();
            return template.Layouts.ToArray();
        }

        /// <summary>
        /// Removes items from the end of the percent menu until only its first menuItemsCount
        /// entries remain. When the menu has menuItemsCount items or fewer, nothing changes.
        /// </summary>
        void ClearMenuFields()
        {
            while (contextMenuStripPerc.Items.Count > menuItemsCount)
                contextMenuStripPerc.Items.RemoveAt(contextMenuStripPerc.Items.Count - 1);
        }

        /// <summary>
        /// Rebuilds everything derived from listBoxFields: the condition and filter field lists,
        /// the stationery field combo and row conditions, the area lists of the stamp and field
        /// editors, and the barcode combo. It also edits stamp texts in place, so it changes field
        /// objects, not just their views.
        /// </summary>
        internal void UpdateFields()
        {
            List<string> lst = new List<string>();
            List<string> mul = new List<string>();
            List<BrimelorField> flds = new List<BrimelorField>();
            // Composite fields are left out of the condition and filter editors. Multiple fields
            // are also collected in mul for the barcode combo below.
            foreach (BrimelorField fld in listBoxFields.Items)
                if (!(fld.Type == BrimelorFieldType.Composite))
                {
                    lst.Add(fld.ToString());
                    flds.Add(fld);
                    if (fld.Type == BrimelorFieldType.Multiple)
                        mul.Add(fld.ToString());
                }
            conditionsEditor1.SetFields(lst.ToArray());
            filtersEditor1.SetFields(flds.ToArray());

            // The current text is kept so the same field can be reselected after the combo is
            // refilled, compared case-insensitively. The combo lists every field, composite ones
            // included.
            string fl = comboBoxStationeryField.Text;
            comboBoxStationeryField.Items.Clear();
            foreach (object o in listBoxFields.Items)
                comboBoxStationeryField.Items.Add(o.ToString());

            for (int i = 0; i < comboBoxStationeryField.Items.Count; i++)
                if (comboBoxStationeryField.Items[i].ToString().ToLower() == fl.ToLower())
                {
                    comboBoxStationeryField.SelectedIndex = i;
                    break;
                }

            // A stationery row whose condition names no current field, compared
            // case-insensitively, has its condition cleared, so a removed or renamed field leaves
            // no stale reference.
            foreach (DataGridViewRow row in dataGridViewStationeries.Rows)
            {
                MultiStationery sta = (MultiStationery)row.Tag;
                bool ex = true;
                foreach (object o in comboBoxStationeryField.Items)
                    if (o.ToString().ToLower() == sta.Condition.ToLower())
                    {
                        ex = false;
                        break;
                    }
                if (ex)
                    sta.Condition = "";
            }

            List<string> areas = new List<string>();

            List<string> patt;
            foreach (BrimelorField f in listBoxFields.Items)
            {
                if (f.StampType)
                {
                    patt = new List<string>(); //areas used
                    // Scans StampText for "%AREA-name%" tokens. For "A%AREA-X%B", i is 1 and the
                    // closing "%" is searched from i + 7 = 8 and found at 8, so the name is
                    // Substring(7, 1) = "X". The next search starts at i + 8, and Math.Min keeps
                    // start indexes within the string.
                    for (int i = f.StampText.IndexOf("%AREA-"); i >= 0; i = f.StampText.IndexOf("%AREA-", Math.Min(i + 8, f.StampText.Length)))
                    {
                        int k = f.StampText.IndexOf("%", Math.Min(i + 7, f.StampText.Length));
                        if (k > i)
                        {
                            patt.Add(f.StampText.Substring(i + 6, k - i - 6));
                        }
                    }

                    // Tokens naming another stamp field are removed from the stamp text, matched
                    // by exact case-sensitive name, so a stamp refers only to non-stamp areas.
                    // Only the first field carrying a given name is checked.
                    List<string> deleted = new List<string>();
                    foreach (string s in patt) //all areas used by stamp
                    {
                        foreach (BrimelorField g in listBoxFields.Items)
                        {
                            if (g.Name == s) //found area
                            {
                                if (g.StampType)  //area is stamp
                                    deleted.Add(s);
                                break;
                            }
                        }
                    }
                    foreach (string s in deleted)
                    {
                        f.StampText = f.StampText.Replace("%AREA-" + s + "%", "");
                    }
                }
                else
                    areas.Add(f.Name);
            }
            stampProps1.SetAreas(areas.ToArray());
            fieldProps1.SetAreas(areas.ToArray());

            // A barcode entry is kept when its text matches a Multiple field case-insensitively,
            // or when its Field begins with "<". Entries to drop are collected first and removed
            // after the loop, not while the items are being enumerated.
            List<BcItem>  rem = new List<BcItem>();
            bool found;
            string nm;
            foreach (BcItem o in comboBoxBc.Items)
            {
                found = false;
                nm = o.ToString().ToLower();
                foreach (string m in mul)
                {
                    if (m.ToLower() == nm)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found && (!o.Field.StartsWith("<")))
                    rem.Add(o);
            }
            foreach (BcItem o in rem)
                comboBoxBc.Items.Remove(o);
            // Each Multiple field with no matching entry then gets a new BcItem. Because the
            // search includes entries added in earlier passes, the same name is not added twice.
            foreach(string m in mul)
            {
                found = false;
                foreach (BcItem o in comboBoxBc.Items)
                {
                    if (o.ToString().ToLower() == m.ToLower())
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                    comboBoxBc.Items.Add(new BcItem(m));
            }
            // An empty selection moves to the first entry when there is one. The clear, all and
            // type list controls are usable only while the combo has entries.
            if (comboBoxBc.SelectedIndex < 0)
            {
                if (comboBoxBc.Items.Count > 0)
                    comboBoxBc.SelectedIndex = 0;
            }

            buttonClear.Enabled = buttonAll.Enabled = checkedListBoxTypes.Enabled = (comboBoxBc.Items.Count > 0);
            ShowMulti();
        }

        /// <summary>
        /// Empties the field name box and both property editors. FromTemplate uses it when the
        /// template has no fields to select.
        /// </summary>
        void ClearField()
        {
            textBoxField.Clear();
            fieldProps1.ClearFields();
            stampProps1.ClearFields();
        }

        /// <summary>
        /// Tells whether ctrl sits directly on one of the pages or one container level below it; a
        /// null page list accepts every control. A control inside a panel inside a group box on the
        /// page is two levels down, so it is not found.
        /// </summary>
        public bool TestControl(Control ctrl, TabPage[] pages)
        {
            if (pages == null)
                return true;
            foreach (TabPage pg in pages)
                foreach (Control x in pg.Controls)
                {
                    if (x == ctrl)
                        return true;
                    foreach (Control y in x.Controls)
                        if (y == ctrl)
                            return true;
                }
            return false;
        }

        /// <summary>
        /// Copies control values into the template. With no pages, every group is written. With
        /// pages, each group is written only if TestControl finds its key control on them, and
        /// grouped values (such as vertical position and tolerance under comboBoxHorz) travel with
        /// that key control.
        /// </summary>
        public void ToTemplate(BrimelorTemplate template, TabPage[] pages = null)
        {
            // Barcode data is read back when saving everything, or when a page named "tabPage3" is
            // among the pages.
            bool isAttachments = false;
            if (pages == null)
                isAttachments = true;
            else
            {
                foreach (TabPage p in pages)
                    if (p.Name == "tabPage3")
                    {
                        isAttachments = true;
                        break;
                    }
            }
            if (isAttachments)
            {
                GetBarcodeData(template.GetBarcodeData());
            }
            if (TestControl(textBoxFolder, pages))
                template.OutputFolder = textBoxFolder.Text.Trim();
            // An unchecked merge box clears mergeResult.Split. mergeResult itself is assigned to
            // the template whatever pages were given.
            if (TestControl(checkBoxMerge, pages))
            {
                if (!checkBoxMerge.Checked)
                    mergeResult.Split = "";
            }
            if (TestControl(checkBoxStop, pages))
                template.StopOnError = checkBoxStop.Checked;
            if (TestControl(checkBoxSplitError, pages))
                template.SkipErrorSplittingPage = checkBoxSplitError.Checked;
            template.MergeResult = mergeResult;

            if (TestControl(textBoxData, pages))
                template.DataFolder = textBoxData.Text.Trim();
            if (TestControl(textBoxDate, pages))
                template.DateFormat = textBoxDate.Text;
            if (TestControl(textBoxTime, pages))
                template.TimeFormat = textBoxTime.Text;
            if (TestControl(textBoxFile, pages))
                template.FileName = textBoxFile.Text;

            // Resolution, quality and languages are saved together when the resolution combo is on
            // a saved page. A null Tag saves the language list as "eng".
            if (TestControl(comboBoxOCRRes, pages))
            {
                int res = 300;
                int.TryParse(comboBoxOCRRes.Text, out res);
                template.OcrResolution = res;
                template.OcrQuality = comboBoxQuality.SelectedIndex;
                if (comboBoxOCRLanguage.Tag == null)
                    template.OcrLanguages = "eng";
                else
                    template.OcrLanguages = comboBoxOCRLanguage.Tag.ToString();
            }
            // Reverse of the mapping in FromTemplate: index 0 is XLS, 1 is IDX, 2 is CSV, and 3 or
            // no selection is "NONE".
            if (TestControl(comboBoxOutput, pages))
            {
                if (comboBoxOutput.SelectedIndex == 1)
                    template.OutputLink = "IDX";
                else if (comboBoxOutput.SelectedIndex == 2)
                    template.OutputLink = "CSV";
                else if (comboBoxOutput.SelectedIndex == 0)
                    template.OutputLink = "XLS";
                else
                    template.OutputLink = "NONE";
            }
            if (TestControl(checkBoxXml, pages))
                template.OutputXml = checkBoxXml.Checked;
            // When saving into a template other than the one last loaded, its column values are
            // replaced, key by key, with the loaded template's entries.
            if (TestControl(comboBoxTable, pages))
            {
                template.DbTable = comboBoxTable.Text;
                if (template != this.crtTemplate && this.crtTemplate != null)
                {
                    template.ColumnsValues.Clear();
                    foreach (string s in this.crtTemplate.ColumnsValues.Keys)
                        template.ColumnsValues[s] = this.crtTemplate.ColumnsValues[s];
                }
            }
            if (TestControl(checkBoxDb, pages))
                template.OutputDb = checkBoxDb.Checked;
            if (TestControl(checkBoxRemove, pages))
                template.White = checkBoxRemove.Checked;
            if (TestControl(numericUpDownRemove, pages))
                template.Perc = (float)numericUpDownRemove.Value;
            if (TestControl(textBoxIdx, pages))
                template.IdxSyntax = textBoxIdx.Text.Trim();
            if (TestControl(textBoxSheet, pages))
                template.SheetName = textBoxSheet.Text.Trim();
            if (TestControl(textBoxString, pages))
                template.IdxDelim = textBoxString.Text;
            if (TestControl(textBoxSep, pages))
                template.IdxSep = textBoxSep.Text;
            if (TestControl(textBoxExt, pages))
                template.IdxExt = textBoxExt.Text;
            if (TestControl(checkBoxHeader, pages))
                template.IdxHeader = checkBoxHeader.Checked;
            if (TestControl(textBoxSheet, pages))
                template.SheetName = textBoxSheet.Text;
            if (TestControl(checkBoxSingle, pages))
                template.SingleCsv = checkBoxSingle.Checked;
            if (TestControl(textBoxName, pages))
                template.CsvName = textBoxName.Text;

            // The counter goes to BrimelorCounter under the template name, not into the template.
            if (TestControl(numericUpDownCounter, pages))
                BrimelorCounter.SetCounter(template.Name, (int)numericUpDownCounter.Value);

            // The template's fields are replaced by the list box's fields, in list order.
            if (TestControl(listBoxFields, pages))
            {
                template.ClearFields();
                foreach (BrimelorField fld in listBoxFields.Items)
                    template.AddField(fld);
            }
            if (TestControl(comboBoxOcr, pages))
                template.OcrSettings = comboBoxOcr.SelectedIndex;

            if (TestControl(checkBoxSkip, pages))
                template.SkipGroup = checkBoxSkip.Checked;
            if (TestControl(checkBoxSSkip, pages))
                template.SkipSubGroup = checkBoxSSkip.Checked;
            if (TestControl(checkBoxSSSkip, pages))
                template.SkipSubSubGroup = checkBoxSSSkip.Checked;
            if (TestControl(checkBoxKeepInfo, pages))
                template.KeepInfo = checkBoxKeepInfo.Checked;
            if (TestControl(checkBoxKeepDate, pages))
                template.KeepDate = checkBoxKeepDate.Checked;
            if (TestControl(checkBoxOverwrite, pages))
                template.Overwrite = checkBoxOverwrite.Checked;
            // Vertical position and tolerance are saved with the horizontal combo. An unchecked
            // tolerance box stores 1000, which FromTemplate reads back as off because it is above
            // 999.
            if (TestControl(comboBoxHorz, pages))
            {
                template.HorzPosition = comboBoxHorz.SelectedIndex;
                template.VertPosition = comboBoxVert.SelectedIndex;
                if (checkBoxToler.Checked)
                    template.Tolerance = (float)numericUpDownTolerance.Value;
                else
                    template.Tolerance = 1000.0f;
            }
            if (TestControl(numericUpDownMinHeight, pages))
                template.MinHeight = (float)numericUpDownMinHeight.Value;
            if (TestControl(checkBoxBlankText, pages))
                template.CheckText = checkBoxBlankText.Checked;
            if (TestControl(checkBoxRotate, pages))
                template.Autorotate = checkBoxRotate.Checked;

            // The stationery mode, the error text, the ignore flag and the MultiStationery objects
            // held in the grid rows' Tags are saved together, the objects in row order.
            if (TestControl(radioButtonMultiStationery,pages))
            {
                template.MultiStationery = radioButtonMultiStationery.Checked;
                template.MultiStationaries.Clear();
                foreach (DataGridViewRow row in dataGridViewStationeries.Rows)
                    template.MultiStationaries.Add((MultiStationery)row.Tag);
                template.MultiError = textBoxMultiError.Text;
                template.MultiIgnore = checkBoxIgnore.Checked;
            }

            if (TestControl(checkBoxUnder, pages))
            {
                template.UseUnderlay = checkBoxUnder.Checked;
                template.UnderlayPath = textBoxUnder.Text;
                template.UseOverlay = checkBoxOver.Checked;
                template.OverlayPath = textBoxOver.Text;
            }

            if (TestControl(comboBoxConvert, pages))
            {
                template.Pdfa = comboBoxConvert.SelectedIndex + 1;
            }
            if (TestControl(comboBoxMethod, pages))
                template.StationeryMethod = comboBoxMethod.SelectedIndex;
            if (TestControl(numericUpDownPages, pages))
                template.StationeryPages = (int)numericUpDownPages.Value;
            if (TestControl(checkBoxSign, pages))
                template.SignDocument = checkBoxSign.Checked;
            if (TestControl(pdfSignUI1, pages))
                template.SignProfile = pdfSignUI1.Selection;

            if (TestControl(textBoxTitle, pages))
            {
                template.MetaTitle = textBoxTitle.Text;
                template.MetaAuthor = textBoxAuthor.Text;
                template.MetaSubject = textBoxSubject.Text;
                template.MetaKeywords = textBoxKeywords.Text;
                // The creator is saved with "PDFmdx " before the trimmed box text, undoing the
                // prefix removal in FromTemplate.
                template.MetaCreator = "PDFmdx " + textBoxCreator.Text.Trim();
            }

            if (TestControl(comboBoxDecimal, pages))
            {
                template.DecimalSeparator = comboBoxDecimal.SelectedIndex;
                template.ThousandsSeparator = comboBoxTh.SelectedIndex;
            }
            // The condition collection is cleared and refilled by the editor, followed by the
            // split and page-removal settings the editor holds.
            if (TestControl(conditionsEditor1, pages))
            {
                template.Condition.Clear();
                conditionsEditor1.GetCondition(template.Condition, null);

                template.SplitDocument = conditionsEditor1.SplitDocument;
                template.RemoveBlank = conditionsEditor1.RemoveBlank;
                template.RemovePages = conditionsEditor1.RemovePages;
                template.Pages = conditionsEditor1.Pages;
                template.SplitPages = conditionsEditor1.SplitPages;
                template.SplitOnChange = conditionsEditor1.SplitOnChange;
                template.SplitOnCondition = conditionsEditor1.SplitOnCondition;
                template.SplitCount = conditionsEditor1.SplitCount;
                template.SplitArea = conditionsEditor1.SplitArea;
            }

            if (TestControl(filtersEditor1, pages))
            {
                template.Filter.Clear();
                filtersEditor1.GetFilter(template.Filter, null);
                template.EnableFilters = checkBoxFilters.Checked;
            }

            if (TestControl(checkBoxFrom, pages))
            {
                template.EmailSettings.CustomFrom = checkBoxFrom.Checked;
                template.EmailSettings.From = textBoxFrom.Text;
                // Each address box is split on ";" with empty entries dropped, so "a@x;;b@x;"
                // gives {"a@x", "b@x"}. A box with no entries is stored as null, which
                // FromTemplate shows as an empty box.
                string []s = textBoxTo.Text.Split(new char[] {';'}, StringSplitOptions.RemoveEmptyEntries);
                if (s.Length > 0)
                    template.EmailSettings.To = s;
                else
                    template.EmailSettings.To = null;
                s = textBoxCc.Text.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                if (s.Length > 0)
                    template.EmailSettings.Cc = s;
                else
                    template.EmailSettings.Cc = null;
                s = textBoxBcc.Text.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                if (s.Length > 0)
                    template.EmailSettings.Bcc = s;
                else
                    template.EmailSettings.Bcc = null;
                template.EmailSettings.Bulk = checkBoxBulk.Checked;
                template.EmailSettings.Subject = textBoxEmailSubj.Text;
                // Both the HTML body and a plain-text body taken from the editor content are
                // stored.
                template.EmailSettings.HtmlBody = this.winFormHtmlEditorBody.DocumentHtml;
                template.EmailSettings.TextBody = this.winFormHtmlEditorBody.Content.GetBodyText();
                List<string> att = new List<string>();
                foreach (object o in listBoxAtt.Items)
                    att.Add(o.ToString());
                template.EmailSettings.Attachments = att.ToArray();
                template.EmailSettings.EnableEmail = checkBoxSendEmail.Checked;
                template.EmailSettings.EmbedAll = radioButtonEmbedAll.Checked;

                template.EmailSettings.ReplaceAddresses = checkBoxReplacement.Checked;
                template.EmailSettings.ReplacementFile = textBoxReplacement.Text;
                template.EmailSettings.NegativeList = checkBoxNegative.Checked;
                template.EmailSettings.NegativeFile = textBoxNegative.Text;
            }
            if (TestControl(buttonExports, pages))
            {
                template.Exports = pdfExport;
            }
            if (TestControl(checkBoxCompress, pages))
            {
                template.Compress = checkBoxCompress.Checked;
                template.CompressProfile = this.profilesControlCompress.CurrentProfile;
            }

            // The filter switch is written on every call, whatever pages were given.
            template.EnableFilters = checkBoxFilters.Checked;

        }

        /// <summary>
        /// Opens a folder picker that starts at the current output folder when that folder exists.
        /// Errors from that check are ignored, and the box changes only when the dialog returns OK.
        /// </summary>
        private void buttonFolder_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                if (textBoxFolder.Text.Length > 0)
                {
                    try
                    {
                        if (System.IO.Directory.Exists(textBoxFolder.Text))
                            dlg.SelectedPath = textBoxFolder.Text;
                    }
                    catch { }
                }
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    textBoxFolder.Text = dlg.SelectedPath;
            }
        }

        /// <summary>
        /// Rebuilds the destination menu: the first 13 items are kept and one "%AREA-name%" item is
        /// added per field, stamps included. Show returns without waiting for a click, so the Tag
        /// set afterwards is in place when the click handler reads it to find the target box.
        /// </summary>
        private void buttonFolderPerc_Click(object sender, EventArgs e)
        {
            while (contextMenuStripDest.Items.Count > 13)
                contextMenuStripDest.Items.RemoveAt(contextMenuStripDest.Items.Count - 1);
            foreach (object o in listBoxFields.Items)
            {
                contextMenuStripDest.Items.Add("%AREA-" + o.ToString() + "%");
            }
            if (contextMenuStripDest.Items.Count > 0)
            {
                contextMenuStripDest.Show(buttonFolderPerc.PointToScreen(new Point(0, buttonFolderPerc.Height)));
                contextMenuStripDest.Tag = textBoxFolder;
            }
        }

        /// <summary>
        /// Prepares the shared file menu for the file name box. The first 18 items are kept, the
        /// counter resource entry and a separator are appended, item 11 is hidden, and one
        /// "%AREA-name%" item per field follows. Items 9 and 10 keep whatever visibility
        /// buttonIdx_Click last gave them.
        /// </summary>
        private void buttonFilePerc_Click(object sender, EventArgs e)
        {
            contextMenuStripFile.Tag = textBoxFile;
            while (contextMenuStripFile.Items.Count > 18)
                contextMenuStripFile.Items.RemoveAt(contextMenuStripFile.Items.Count - 1);
            contextMenuStripFile.Items.Add(RalveLia.Properties.Resources.cnt);
            contextMenuStripFile.Items.Add(new ToolStripSeparator());
            contextMenuStripFile.Items[11].Visible = false;
            foreach (object o in listBoxFields.Items)
            {
                contextMenuStripFile.Items.Add("%AREA-" + o.ToString() + "%");
            }
            contextMenuStripFile.Show(buttonFilePerc.PointToScreen(new Point(0, buttonFilePerc.Height)));
        }

        /// <summary>
        /// Same menu rebuild as for the output folder, with the data folder box as the insert
        /// target.
        /// </summary>
        private void buttonDataPerc_Click(object sender, EventArgs e)
        {
            while (contextMenuStripDest.Items.Count > 13)
                contextMenuStripDest.Items.RemoveAt(contextMenuStripDest.Items.Count - 1);
            foreach (object o in listBoxFields.Items)
            {
                contextMenuStripDest.Items.Add("%AREA-" + o.ToString() + "%");
            }
            if (contextMenuStripDest.Items.Count > 0)
            {
                contextMenuStripDest.Show(buttonDataPerc.PointToScreen(new Point(0, buttonDataPerc.Height)));
                contextMenuStripDest.Tag = textBoxData;
            }
        }

        /// <summary>
        /// Folder picker for the data folder, with the same preselection and OK handling as for the
        /// output folder.
        /// </summary>
        private void buttonData_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                if (textBoxData.Text.Length > 0)
                {
                    try
                    {
                        if (System.IO.Directory.Exists(textBoxData.Text))
                            dlg.SelectedPath = textBoxData.Text;
                    }
                    catch { }
                }
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    textBoxData.Text = dlg.SelectedPath;
            }
        }

        /// <summary>
        /// Reuses the file menu for the index syntax box. It appends the record-level resource
        /// entry instead of the counter and makes items 9 to 11 visible.
        /// </summary>
        private void buttonIdx_Click(object sender, EventArgs e)
        {
            contextMenuStripFile.Tag = textBoxIdx;
            while (contextMenuStripFile.Items.Count > 18)
                contextMenuStripFile.Items.RemoveAt(contextMenuStripFile.Items.Count - 1);
            contextMenuStripFile.Items.Add(RalveLia.Properties.Resources.recLevel);
            contextMenuStripFile.Items.Add(new ToolStripSeparator());
            contextMenuStripFile.Items[9].Visible = true;
            contextMenuStripFile.Items[10].Visible = true;
            contextMenuStripFile.Items[11].Visible = true;
            foreach (object o in listBoxFields.Items)
            {
                contextMenuStripFile.Items.Add("%AREA-" + o.ToString() + "%");
            }
            contextMenuStripFile.Show(buttonIdx.PointToScreen(new Point(0, buttonIdx.Height)));
        }

        /// <summary>
        /// Raises Dirty when a handler is attached; otherwise nothing happens.
        /// </summary>
        public void SetDirty()
        {
            if (Dirty != null)
                Dirty();
        }

        /// <summary>
        /// Inserts the clicked item's text, passed through PDFmdxHelper.TrimPerc, into the box
        /// stored in the menu's Tag, replacing the current selection. Clearing Tag makes any later
        /// click without a fresh open do nothing.
        /// </summary>
        private void contextMenuStripDest_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (contextMenuStripDest.Tag == null)
                return;
            TextBox txt = (TextBox)contextMenuStripDest.Tag;
            contextMenuStripDest.Tag = null;
            string s = e.ClickedItem.Text;
            s = PDFmdxHelper.TrimPerc(s);
            // With text "abcd", SelectionStart 1, SelectionLength 2 and inserted "X", the result
            // is "aXd" and the caret moves to 2, right after the insert. A negative start is
            // treated as the end of the text.
            int tst = txt.SelectionStart;
            int sln = txt.SelectionLength;
            if (tst < 0)
            {
                tst = txt.Text.Length;
                sln = 0;
            }

            txt.Text = txt.Text.Substring(0, tst) + s + txt.Text.Substring(tst + sln);
            txt.SelectionStart = tst + s.Length;
            txt.Focus();
            SetDirty();
        }

        /// <summary>
        /// Same insertion as for the destination menu, but Tag is neither checked nor cleared. The
        /// target therefore stays the box that last opened the file menu.
        /// </summary>
        private void contextMenuStripFile_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            TextBox txt = (TextBox)contextMenuStripFile.Tag;
            string s = e.ClickedItem.Text;
            s = PDFmdxHelper.TrimPerc(s);
            int tst = txt.SelectionStart;
            int sln = txt.SelectionLength;
            if (tst < 0)
            {
                tst = txt.Text.Length;
                sln = 0;
            }

            txt.Text = txt.Text.Substring(0, tst) + s + txt.Text.Substring(tst + sln);
            txt.SelectionStart = tst + s.Length;
            txt.Focus();
            SetDirty();
        }

        /// <summary>
        /// Any edit of the output folder marks the control dirty.
        /// </summary>
        private void textBoxFolder_TextChanged(object sender, EventArgs e)
        {
            SetDirty();
        }
    }
}
