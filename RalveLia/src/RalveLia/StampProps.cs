/*
 * Edits the stamp settings of the field that the parent template control returns from
 * GetBrimelorField: each event handler copies one control's value into that field and then calls
 * SetDirty on the parent. SetParent has to be called before edits reach any field. SetValues loads
 * a field into the controls, and ClearFields resets them to defaults. During both, the parent
 * reference is nulled (and in SetValues enableEvents is cleared), so the change events that the
 * assignments raise write nothing back. A context menu inserts placeholder tokens into the stamp
 * text, including one "%AREA-name%" token for each name passed to SetAreas.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Vintasoft.Barcode;
using Vintasoft.Imaging.Pdf.Tree;
using VintaPlugin;

namespace RalveLia
{
    public partial class StampProps : UserControl
    {
        /// <summary>
        /// Target of every write-back; while it is null, each handler skips the field update and
        /// SetDirty.
        /// </summary>
        private PDFmdx.TemplateControl parent = null;
        /// <summary>
        /// Area names turned into menu tokens each time the placeholder menu opens; null adds none.
        /// </summary>
        string[] areas = null;
        /// <summary>
        /// Cleared by SetValues so that no handler runs while the controls are being filled from a
        /// field.
        /// </summary>
        private bool enableEvents = true;
        /// <summary>
        /// Raised only around the angle assignment in SetValues, so the angle handler ignores that
        /// change.
        /// </summary>
        private bool maskAngle;

        public void SetAreas(string[] areas)
        {
            this.areas = areas;
        }

        public StampProps()
        {
            maskAngle = false;
            InitializeComponent();
            // Every installed font family is added after the designer's resource items, and the
            // combo's Sorted flag keeps the whole list alphabetical.
            foreach (FontFamily family in FontFamily.Families)
            {
                this.comboBoxStampFont.Items.Add(family.Name);
            }
            VintaEngine.GetBarcodes(true, true);

            this.colorComboBoxStampColor.InitColors();
            this.colorComboBoxStampColor.SelectedItem = Color.Black;
            // Runs while parent is still null, so the defaults go into the controls only.
            ClearFields();
        }
        public void SetParent(PDFmdx.TemplateControl parent)
        {
            this.parent = parent;
        }
        public void ClearFields()
        {
            // Nulling parent makes the handlers fired by the assignments below skip the
            // write-back, so a reset never overwrites the current field; enableEvents stays true,
            // so checkBoxBarcode_CheckedChanged still updates the enabled states.
            PDFmdx.TemplateControl save = parent;
            parent = null;
            textBoxText.Text = "";
            comboBoxStampFont.Text = "Arial";
            checkBoxStampBold.Checked = false;
            checkBoxStampItalic.Checked = false;
            checkBoxStampOutl.Checked = false;
            checkBoxStampUnderline.Checked = false;
            checkBoxStampStrikeout.Checked = false;
            colorComboBoxStampColor.SelectedItem = Color.Black;
            numericUpDownStampSize.Value = (decimal)10.0;
            comboBoxHorzAlign.SelectedIndex = 0;
            comboBoxVertAlign.SelectedIndex = 0;
            checkBoxBarcode.Checked = false;
            // Index -1 leaves no barcode selected, matching the unchecked barcode box.
            comboBoxBarcodes.SelectedIndex = -1;
            comboBoxFilter.SelectedIndex = 0;
            textBoxPages.Text = "1";
            numericUpDownAngle.Value = 0;
            parent = save;
        }
        public void SetValues(PDFmdx.BrimelorField f)
        {
            enableEvents = false;
            PDFmdx.TemplateControl save = parent;
            parent = null;
            // Line breaks are stored as the "(CR/LF)" marker, so "A(CR/LF)B" becomes the two lines
            // "A" and "B"; textBoxText_TextChanged builds the reverse.
            textBoxText.Lines = f.StampText.Split(new string[] { "(CR/LF)" }, StringSplitOptions.None);
            comboBoxStampFont.Text = f.StampFont;
            checkBoxStampBold.Checked = f.StampBold;
            checkBoxStampItalic.Checked = f.StampItalic;
            checkBoxStampOutl.Checked = f.StampOutline;
            checkBoxStampUnderline.Checked = f.StampUnderline;
            checkBoxStampStrikeout.Checked = f.StampStrikeout;
            colorComboBoxStampColor.SelectedItem = f.StampForeColor;
            numericUpDownStampSize.Value = (decimal)f.StampFontSize;
            comboBoxHorzAlign.SelectedIndex = f.StampAlign;
            comboBoxVertAlign.SelectedIndex = f.StampVertAlign;
            // An empty StampBarCode means no barcode; the same rule is used when
            // checkBoxBarcode_CheckedChanged writes "".
            checkBoxBarcode.Checked = f.StampBarCode.Length > 0;
            // The checkbox handler is suppressed here, so the dependent controls are enabled or
            // disabled directly.
            labelFilter.Enabled = checkBoxBarcode.Checked;
            comboBoxBarcodes.Enabled = checkBoxBarcode.Checked;
            comboBoxFilter.Enabled = checkBoxBarcode.Checked;
            // The filter must be set before LoadBarcodes, because the barcode list is built from
            // the filter index.
            comboBoxFilter.SelectedIndex = f.StampBarcodeFilter;
            // Clearing the selection first means LoadBarcodes keeps no earlier choice and, if the
            // box is checked, falls back to its default type.
            comboBoxBarcodes.SelectedIndex = -1;
            LoadBarcodes();
            this.maskAngle = true;
            this.numericUpDownAngle.Value = (decimal)f.StampAngle;
            this.maskAngle = false;
            // Selects the stored type by its ToString name; if that name is not in the filtered
            // list, the default chosen by LoadBarcodes stays selected.
            foreach (BarcodeType type in comboBoxBarcodes.Items)
            {
                if (type.ToString() == f.StampBarCode)
                {
                    comboBoxBarcodes.SelectedItem = type;
                    break;
                }
            }
            // Pages go last, and parent and events are restored only after every control holds the
            // field's values.
            textBoxPages.Text = f.StampPages;
            parent = save;
            enableEvents = true;
        }

        /// <summary>
        /// Rebuilds the barcode list for the current filter and keeps the previous selection if
        /// that type is still listed.
        /// </summary>
        private void LoadBarcodes()
        {
            BarcodeType selected = BarcodeType.None;
            if (comboBoxBarcodes.SelectedItem != null)
            {
                selected = (BarcodeType)this.comboBoxBarcodes.SelectedItem;
            }
            this.comboBoxBarcodes.Items.Clear();
            // Maps filter index 0 to (true, true), 1 to (true, false) and 2 to (false, true).
            BarcodeType[] array = VintaEngine.GetBarcodes(comboBoxFilter.SelectedIndex < 2, comboBoxFilter.SelectedIndex != 1);
            foreach (BarcodeType type in array)
            {
                this.comboBoxBarcodes.Items.Add(type);
            }
            this.comboBoxBarcodes.SelectedItem = selected;
            if (this.checkBoxBarcode.Checked)
            {
                // A checked box with nothing selected gets a default: "code39" for filters 0 and
                // 1, "qr-code" for filter 2, matched on the lowercased ToString. If neither is
                // found, nothing is selected.
                if (this.comboBoxBarcodes.SelectedIndex < 0 && this.comboBoxBarcodes.Items.Count > 0)
                {
                    if (this.comboBoxFilter.SelectedIndex != 2)
                    {
                        for (int i = 0; i < this.comboBoxBarcodes.Items.Count; i++)
                        {
                            if (comboBoxBarcodes.Items[i].ToString().ToLower() == "code39")
                            {
                                this.comboBoxBarcodes.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < this.comboBoxBarcodes.Items.Count; i++)
                        {
                            if (comboBoxBarcodes.Items[i].ToString().ToLower() == "qr-code")
                            {
                                this.comboBoxBarcodes.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                }
            }
        }

        private void comboBoxFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            // Any selection change made by LoadBarcodes raises
            // comboBoxBarcodes_SelectedIndexChanged, which updates StampBarCode before the filter
            // index is stored.
            LoadBarcodes();
            if (parent != null)
            {
                PDFmdx.BrimelorField field = parent.GetBrimelorField();
                if (field != null)
                {
                    field.StampBarcodeFilter = comboBoxFilter.SelectedIndex;
                    parent.SetDirty();
                }
            }
        }

        private void checkBoxBarcode_CheckedChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            comboBoxBarcodes.Enabled = checkBoxBarcode.Checked;
            labelFilter.Enabled = checkBoxBarcode.Checked;
            comboBoxFilter.Enabled = checkBoxBarcode.Checked;
            if (parent != null)
            {
                PDFmdx.BrimelorField field = parent.GetBrimelorField();
                if (field != null)
                {
                    // Unchecking stores "", the marker SetValues reads as "no barcode".
                    field.StampBarCode = checkBoxBarcode.Checked ? comboBoxBarcodes.Text : "";
                    parent.SetDirty();
                }
            }
            // The barcode is written before this automatic selection; choosing index 0 then raises
            // the barcode handler, which overwrites StampBarCode with that type's name.
            if (checkBoxBarcode.Checked)
            {
                if (this.comboBoxBarcodes.SelectedIndex < 0 && this.comboBoxBarcodes.Items.Count > 0)
                {
                    this.comboBoxBarcodes.SelectedIndex = 0;
                }
            }
        }

        private void textBoxText_TextChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField field = parent.GetBrimelorField();
                if (field != null)
                {
                    // Joins the lines with tabs and then turns the tabs into "(CR/LF)". For the
                    // lines "A", "B" and "" this gives "A\tB\t\t", trimmed to "A\tB", stored as
                    // "A(CR/LF)B"; trailing empty lines are dropped.
                    string text = "";
                    foreach (String s in textBoxText.Lines)
                    {
                        text += s + "\t";
                    }
                    text = text.TrimEnd(new char[] { '\t' });
                    field.StampText = text.Replace("\t", "(CR/LF)");
                    parent.SetDirty();
                }
            }
        }

        private void comboBoxStampFont_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField field = parent.GetBrimelorField();
                if (field != null)
                {
                    field.StampFont = comboBoxStampFont.Text;
                    parent.SetDirty();
                }
            }
        }

        private void checkBoxStampBold_CheckedChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField field = parent.GetBrimelorField();
                if (field != null)
                {
                    field.StampBold = checkBoxStampBold.Checked;
                    parent.SetDirty();
                }
            }
        }

        private void checkBoxStampItalic_CheckedChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField field = parent.GetBrimelorField();
                if (field != null)
                {
                    field.StampItalic = checkBoxStampItalic.Checked;
                    parent.SetDirty();
                }
            }
        }

        private void checkBoxStampOutl_CheckedChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField field = parent.GetBrimelorField();
                if (field != null)
                {
                    field.StampOutline = checkBoxStampOutl.Checked;
                    parent.SetDirty();
                }
            }
        }

        private void colorComboBoxStampColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField field = parent.GetBrimelorField();
                if (field != null)
                {
                    // The color combo holds Color items, which is why SelectedItem is cast
                    // directly.
                    field.StampForeColor = (Color)colorComboBoxStampColor.SelectedItem;
                    parent.SetDirty();
                }
            }
        }

        private void numericUpDownStampSize_ValueChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField field = parent.GetBrimelorField();
                if (field != null)
                {
                    // The designer sets the control's minimum at 1, so the stored size is at least
                    // 1.
                    field.StampFontSize = (float)(numericUpDownStampSize.Value);
                    parent.SetDirty();
                }
            }
        }

        private void comboBoxHorzAlign_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField field = parent.GetBrimelorField();
                if (field != null)
                {
                    // Stores the position in the three-item list rather than its text; SetValues
                    // restores it by the same index.
                    field.StampAlign = comboBoxHorzAlign.SelectedIndex;
                    parent.SetDirty();
                }
            }
        }

        private void comboBoxVertAlign_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField field = parent.GetBrimelorField();
                if (field != null)
                {
                    field.StampVertAlign = comboBoxVertAlign.SelectedIndex;
                    parent.SetDirty();
                }
            }
        }

        private void comboBoxBarcodes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField field = parent.GetBrimelorField();
                if (field != null)
                {
                    // Stores the type's display text, which SetValues later matches against each
                    // item's ToString.
                    field.StampBarCode = comboBoxBarcodes.Text;
                    parent.SetDirty();
                }
            }
        }

        private void textBoxPages_TextChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField field = parent.GetBrimelorField();
                if (field != null)
                {
                    field.StampPages = textBoxPages.Text;
                    parent.SetDirty();
                }
            }
        }

        private void checkBoxUnderline_CheckedChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField field = parent.GetBrimelorField();
                if (field != null)
                {
                    field.StampUnderline = checkBoxStampUnderline.Checked;
                    parent.SetDirty();
                }
            }
        }

        private void checkBoxStrikeout_CheckedChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField field = parent.GetBrimelorField();
                if (field != null)
                {
                    field.StampStrikeout = checkBoxStampStrikeout.Checked;
                    parent.SetDirty();
                }
            }
        }

        private void buttonPerc_Click(object sender, EventArgs e)
        {
            // Opens the placeholder menu just below the button's lower-left corner.
            contextMenuStripPerc.Show(buttonPerc.PointToScreen(new Point(0, buttonPerc.Height)));
        }
        /// <summary>
        /// Replaces the current text selection with the clicked item's text and puts the caret
        /// after it. Example: text "AB", caret at 1 with 1 character selected, item "X" gives "AX"
        /// with the caret at 2. Any exception is swallowed, so the text stays as it was.
        /// </summary>
        private void contextMenuStripPerc_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string data = e.ClickedItem.Text;
                int tp = textBoxText.SelectionStart;
                int ls = textBoxText.SelectionLength;
                // A negative caret position falls back to appending at the end.
                if (tp < 0) { tp = textBoxText.Text.Length; ls = 0; }
                textBoxText.Text = textBoxText.Text.Substring(0, tp) + data + textBoxText.Text.Substring(tp + ls);
                textBoxText.SelectionStart = tp + data.Length;
                textBoxText.Focus();
            }
            catch { }
        }

        private void contextMenuStripPerc_Opening(object sender, CancelEventArgs e)
        {
            // The first ten entries come from the designer; everything after them is an earlier
            // area token, removed so the list is rebuilt from the current areas.
            while (contextMenuStripPerc.Items.Count > 10)
            {
                contextMenuStripPerc.Items.RemoveAt(10);
            }
            if (areas != null)
            {
                foreach (string s in areas)
                {
                    // For example, an area named "Top" becomes the entry "%AREA-Top%".
                    contextMenuStripPerc.Items.Add("%AREA-" + s + "%");
                }
            }
        }

        /// <summary>
        /// The designer limits the angle to 0–359; the int cast drops any fractional part.
        /// </summary>
        private void numericUpDownAngle_ValueChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (!this.maskAngle)
            {
                if (parent != null)
                {
                    PDFmdx.BrimelorField field = parent.GetBrimelorField();
                    if (field != null)
                    {
                        field.StampAngle = (int)this.numericUpDownAngle.Value;
                        parent.SetDirty();
                    }
                }
            }
        }
    }
}
