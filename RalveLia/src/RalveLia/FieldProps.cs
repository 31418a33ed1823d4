/*
 * Edits the properties of one field object from a parent template control. SetParent must be
 * called first: until then, and whenever parent.GetBrimelorField() returns null, the handlers
 * write nothing. SetValues copies a field into the controls while the enableEvents flag is false,
 * so the change handlers return early instead of writing the same values back. After that, each
 * handler copies one control's value into the field returned by the parent and calls SetDirty.
 * EnableControls recomputes what is visible and enabled from the field type and the checkboxes.
 * The replacement grid is copied into the field as a whole by ChangeRep, and the custom text box
 * takes "%name%" placeholders built from the names given to SetAreas.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace RalveLia
{
    public partial class FieldProps : UserControl
    {
        /// <summary>
        /// Template control that supplies the edited field through GetBrimelorField and receives
        /// SetDirty and UpdateFields calls; null until SetParent is called.
        /// </summary>
        PDFmdx.TemplateControl parent = null;
        /// <summary>
        /// Designer position of the sliding label, saved by the constructor so that EnableControls
        /// can put it back after the custom-text type has moved it to the type row.
        /// </summary>
        Point labelLoc = Point.Empty;
        /// <summary>
        /// Designer position of the sliding combo box, kept for the same reason as labelLoc.
        /// </summary>
        Point comboLoc = Point.Empty;

        /// <summary>
        /// Names passed to SetAreas; buttonCustom_Click and comboBoxSliding_SelectedIndexChanged
        /// each pass them to parent.GetBrimelorField(name) to look up other fields.
        /// </summary>
        string[] areas = null;

        /// <summary>
        /// Stores the names and enables the custom button only for a non-null, non-empty array; an
        /// empty array disables it.
        /// </summary>
        public void SetAreas(string[] areas)
        {
            this.areas = areas;
            buttonCustom.Enabled = areas != null && areas.Length > 0;
        }

        public FieldProps()
        {
            InitializeComponent();
            // Tag holds the reverse flag and must be a bool before UpdateReverse runs, because
            // UpdateReverse casts it.
            buttonReverse.Tag = false;
            UpdateReverse();

            // Every control whose name ends in "Custom" moves up by the gap between the custom and
            // regex text boxes. For example, with textBoxCustom.Top 200 and textBoxRex.Top 40, the
            // gap is 160 and each Custom control moves up 160. The custom controls then sit where
            // the regex row is, and EnableControls shows only one of the two groups at a time.
            int diff = textBoxCustom.Top - textBoxRex.Top;
            foreach (Control c in Controls)
            {
                if (c.Name.EndsWith("Custom"))
                    c.Location = new Point(c.Location.X, c.Location.Y - diff);
            }

            // Taken after the shift above so that EnableControls restores these exact designer
            // positions.
            labelLoc = labelSliding.Location;
            comboLoc = comboBoxSliding.Location; 
        }
        public void SetParent(PDFmdx.TemplateControl parent) { this.parent = parent; }
        /// <summary>
        /// Resets the controls to their defaults. enableEvents is not cleared here, so each change
        /// fires its handler, and that handler writes to the parent's current field whenever the
        /// parent returns one.
        /// </summary>
        public void ClearFields()
        {
            checkBoxMatch.Checked = false;
            numericUpDownMatch.Value = 1;
            checkBoxRex.Checked = false;
            textBoxRex.Clear();
            comboBoxType.SelectedIndex = 0;
            checkBoxSubstr.Checked = false;
            numericUpDownFrom.Value = 1;
            numericUpDownTo.Value = 1;
            buttonReverse.Tag = false;
            UpdateReverse();
            checkBoxSpace.Checked = false;
            checkBoxZero.Checked = false;
            textBoxAdditional.Clear();
            checkBoxAdditional.Checked = false;
            textBoxRemove.Clear();
            checkBoxRemove.Checked = false;
            textBoxTrimStart.Clear();
            comboBoxLeft.SelectedIndex = 0;
            textBoxTrimEnd.Clear();
            comboBoxRight.SelectedIndex = 0;
            // Default input and output date format strings shown after a reset.
            textBoxDateIn.Text = "dd.mm.yyyy";
            textBoxDateOut.Text = "yyyymmdd";
            dataGridViewRep.Rows.Clear();
        }
        /// <summary>
        /// Set to false while SetValues fills the controls, so that the change handlers return at
        /// once and the load does not mark the template dirty.
        /// </summary>
        bool enableEvents = true;
        public void SetValues(PDFmdx.BrimelorField a)
        {
            enableEvents = false;
            // The combo index and the enum value are used interchangeably here and in
            // comboBoxType_SelectedIndexChanged, so the combo items must stay in enum order.
            comboBoxType.SelectedIndex = (int)a.Type;
            textBoxAdditional.Text = a.Additional;
            textBoxRemove.Text = a.Remove;
            textBoxDefValue.Text = a.DefValue;
            checkBoxInvert.Checked = a.Invert;
            // A non-empty Regex checks the regex box. A Match of 0 means no match number: the
            // match box is unchecked and the up-down shows 1, its minimum. For example, Match 3
            // checks the box and shows 3.
            if (a.Regex.Length > 0)
            {
                textBoxRex.Text = a.Regex;
                checkBoxRex.Checked = true;
                checkBoxMatch.Checked = a.Match > 0;
                numericUpDownMatch.Value = a.Match == 0 ? 1 : a.Match;
            }
            else
            {
                // An empty Regex leaves the match checkbox and up-down as they were.
                textBoxRex.Text = "";
                checkBoxRex.Checked = false;
            }
            comboBoxSliding.SelectedIndex = (int)a.Sliding;
            textBoxTrimStart.Text = a.TrimStart;
            textBoxTrimEnd.Text = a.TrimEnd;
            // A true BlockStart or BlockEnd maps to index 1 and false to index 0; the combo
            // handlers read the value back as SelectedIndex == 1.
            comboBoxLeft.SelectedIndex = a.BlockStart ? 1 : 0;
            comboBoxRight.SelectedIndex = a.BlockEnd ? 1 : 0;
            checkBoxAdditional.Checked = a.IgnoreCase;
            checkBoxRemove.Checked = a.IgnoreRemove;
            checkBoxZero.Checked = a.RemoveZero;
            checkBoxPers.Checked = a.Persistent;
            checkBoxExpand.Checked = a.Expandable;
            comboBoxExp.SelectedIndex = a.Separator;
            checkBoxSpace.Checked = a.RemoveSpaces;
            checkBoxSubstr.Checked = a.Substring;
            // NumericUpDown accepts only values inside its range, and the designer sets the
            // minimum to 1, so SubstringFrom and SubstringTo are expected to be at least 1.
            numericUpDownFrom.Value = a.SubstringFrom;
            numericUpDownTo.Value = a.SubstringTo;
            // The reverse flag is kept in the button's Tag, and UpdateReverse redraws the button's
            // image from it.
            buttonReverse.Tag = a.SubstringReverse;
            UpdateReverse();
            textBoxDateIn.Text = a.DateIn;
            textBoxDateOut.Text = a.DateOut;
            textBoxCustom.Text = a.CustomText;
            // The grid is rebuilt from the Replace keys in the order they enumerate: one row per
            // key, with its value in the second column.
            dataGridViewRep.Rows.Clear();
            foreach (string s in a.Replace.Keys)
                dataGridViewRep.Rows.Add(new object[] { s, a.Replace[s] });
            // Both calls run while events are still off, so any checkbox or text that
            // EnableControls resets here is not written back into the field.
            EnableControls();
            EnableRep();
            enableEvents = true;
        }

        /// <summary>
        /// Hides the sliding row. EnableControls skips these two controls when it sets visibility,
        /// so they stay hidden.
        /// </summary>
        public void HideControls()
        {
            labelSliding.Visible = false;
            comboBoxSliding.Visible = false;
        }

        /// <summary>
        /// Derives visibility and enabled state from the parent's current field, its type and the
        /// checkbox states. The checkbox and combo handlers call it again after each change.
        /// </summary>
        public void EnableControls()
        {
            PDFmdx.BrimelorField f = null;

            // f stays null when there is no parent or the parent returns no field; the branch
            // further down then disables and clears the editors.
            if (parent != null)
                f = parent.GetBrimelorField();

            bool isCustom = f != null && f.Type == PDFmdx.BrimelorFieldType.tpCustomText;

            // Apart from the type and sliding rows, a control is shown only when its name ending
            // in "Custom" matches isCustom. The custom-text type therefore shows just the Custom
            // controls, and every other type hides them.
            foreach (Control c in Controls)
            {
                if (c == labelType || c == comboBoxType || c==labelSliding || c==comboBoxSliding) continue;
                c.Visible = c.Name.EndsWith("Custom") == isCustom;
            }

            // The custom layout has the regex rows hidden, so the sliding row moves up to the type
            // row's height.
            if (isCustom)
            {
                labelSliding.Location = new System.Drawing.Point(labelSliding.Location.X, labelType.Location.Y);
                comboBoxSliding.Location = new System.Drawing.Point(comboBoxSliding.Location.X, comboBoxType.Location.Y);
            }
            else
            {
                labelSliding.Location = labelLoc;
                comboBoxSliding.Location = comboLoc;
            }

            // The substring range and the reverse button need both a field and the substring
            // checkbox.
            labelFr.Enabled = f != null && checkBoxSubstr.Checked;
            numericUpDownFrom.Enabled = f != null && checkBoxSubstr.Checked;
            labelTo.Enabled = f != null && checkBoxSubstr.Checked;
            numericUpDownTo.Enabled = f != null && checkBoxSubstr.Checked;
            buttonReverse.Enabled = f != null && checkBoxSubstr.Checked;
            labelTexts.Enabled = f != null;
            dataGridViewRep.Enabled = f != null;
            buttonAddText.Enabled = f != null;
            buttonDeleteText.Enabled = f != null;
            buttonMoveTextUp.Enabled = f != null;
            buttonMoveTextDown.Enabled = f != null;
            labelType.Enabled = f != null;

            // With no field, the editors are disabled and their values cleared, so no stale values
            // remain on screen.
            if (f == null)
            {
                checkBoxSubstr.Enabled = false;
                checkBoxSpace.Enabled = false;
                checkBoxRex.Enabled = false;
                checkBoxRex.Checked = false;
                textBoxRex.Enabled = false;
                textBoxRex.Text = "";
                comboBoxType.Enabled = false;
                // An index of -1 clears the selection; the date controls below are then disabled
                // as well.
                comboBoxType.SelectedIndex = -1;
                comboBoxSliding.Enabled = false;
                labelAdditional.Enabled = false;
                checkBoxAdditional.Enabled = false;
                labelRemove.Enabled = false;
                textBoxAdditional.Enabled = false;
                textBoxRemove.Enabled = false;
                textBoxAdditional.Text = "";
                labelStart.Enabled = false;
                textBoxTrimStart.Enabled = false;
                textBoxDefValue.Enabled = false;
                textBoxTrimStart.Text = "";
                labelEnd.Enabled = false;
                textBoxTrimEnd.Enabled = false;
                textBoxTrimEnd.Text = "";
                buttonAddText.Enabled = false;
                dataGridViewRep.Rows.Clear();
                comboBoxLeft.Enabled = false;
                comboBoxLeft.SelectedIndex = -1;
                comboBoxRight.Enabled = false;
                comboBoxRight.SelectedIndex = -1;
                checkBoxAdditional.Enabled = false;
                checkBoxAdditional.Checked = false;
                checkBoxRemove.Enabled = false;
                checkBoxRemove.Checked = false;
                checkBoxZero.Enabled = false;
                checkBoxPers.Checked = false;
            }
            else
            {
                // on is true when a type is selected that is neither index 1 nor tpDatetime. For
                // example, index 1 gives on == false, which unchecks the regex, substring, remove,
                // additional and match boxes and clears the trim, remove and additional texts.
                int ind = comboBoxType.SelectedIndex;
                bool on = ind >= 0 && ind != 1 && ind != (int)PDFmdx.BrimelorFieldType.tpDatetime;
                labelAdditional.Enabled = on;
                textBoxAdditional.Enabled = on;
                checkBoxAdditional.Enabled = on;
                // Outside SetValues these resets fire their handlers, which write the unchecked
                // states and empty texts into the field, so the field loses those settings.
                if (!on)
                {
                    checkBoxRex.Checked = false;
                    checkBoxSubstr.Checked = false;
                    checkBoxRemove.Checked = false;
                    checkBoxAdditional.Checked = false;
                    checkBoxMatch.Checked = false;

                    textBoxTrimStart.Clear();
                    textBoxTrimEnd.Clear();
                    textBoxRemove.Clear();
                    textBoxAdditional.Clear();
                }
                checkBoxRex.Enabled = on;
                checkBoxSubstr.Enabled = on;
                checkBoxRemove.Enabled = on;
                checkBoxAdditional.Enabled = on;
                checkBoxMatch.Enabled = on;
                textBoxTrimStart.Enabled = on;
                textBoxTrimEnd.Enabled = on;
                textBoxRemove.Enabled = on;
                textBoxAdditional.Enabled = on;

                // The regex checkbox decides whether the regex text and match box can be used.
                // This overrides the earlier match assignment, and the up-down is editable only
                // while match is checked.
                if (checkBoxRex.Checked)
                {
                    checkBoxMatch.Enabled = true;
                    numericUpDownMatch.Enabled = checkBoxMatch.Checked;
                    textBoxRex.Enabled = true;
                }
                else
                {
                    checkBoxMatch.Enabled = false;
                    numericUpDownMatch.Enabled = false;
                    textBoxRex.Enabled = false;
                }
                checkBoxSpace.Enabled = true;
                buttonAddText.Enabled = true;
                comboBoxType.Enabled = true;
                comboBoxSliding.Enabled = true;
                labelRemove.Enabled = on;
                labelStart.Enabled = on;
                textBoxTrimStart.Enabled = on;
                textBoxDefValue.Enabled = true;
                labelEnd.Enabled = on;
                textBoxTrimEnd.Enabled = on;
                comboBoxLeft.Enabled = on;
                comboBoxRight.Enabled = on;
                checkBoxZero.Enabled = on;
                checkBoxPers.Enabled = true;
            }
            // The date format boxes are enabled only for the tpDatetime index, and stay disabled
            // whenever the selection is -1.
            labelDateIn.Enabled = comboBoxType.SelectedIndex == (int)PDFmdx.BrimelorFieldType.tpDatetime;
            labelDateOut.Enabled = comboBoxType.SelectedIndex == (int)PDFmdx.BrimelorFieldType.tpDatetime;
            textBoxDateIn.Enabled = comboBoxType.SelectedIndex == (int)PDFmdx.BrimelorFieldType.tpDatetime;
            textBoxDateOut.Enabled = comboBoxType.SelectedIndex == (int)PDFmdx.BrimelorFieldType.tpDatetime;
        }
        /// <summary>
        /// Stores the chosen type and asks the parent to refresh its fields before marking it
        /// dirty. EnableControls runs even without a field, so the layout still follows the combo.
        /// </summary>
        private void comboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField f = parent.GetBrimelorField();
                if (f != null)
                {
                    f.Type = (PDFmdx.BrimelorFieldType)comboBoxType.SelectedIndex;
                    parent.UpdateFields();
                    parent.SetDirty();
                }
            }
            EnableControls();
        }
        /// <summary>
        /// Like most handlers below, it returns while SetValues is loading, copies one control
        /// value into the parent's current field and marks the template dirty.
        /// </summary>
        private void textBoxDefValue_TextChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField f = parent.GetBrimelorField();
                if (f != null)
                {
                    f.DefValue = textBoxDefValue.Text;
                    parent.SetDirty();
                }
            }
        }
        /// <summary>
        /// Checking copies the current regex text and match number into the field. Unchecking
        /// empties Regex, which SetValues reads as "no regex", and resets the match controls; those
        /// resets fire the match handlers, which also write f.Match.
        /// </summary>
        private void checkBoxRex_CheckedChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField f = parent.GetBrimelorField();
                if (f != null)
                {
                    if (checkBoxRex.Checked)
                    {
                        f.Regex = textBoxRex.Text;
                        f.Match = checkBoxMatch.Checked ? (int)numericUpDownMatch.Value : 0;
                    }
                    else
                    {
                        f.Regex = "";
                        checkBoxMatch.Checked = false;
                        numericUpDownMatch.Value = 1;
                    }
                    EnableControls();
                    parent.SetDirty();
                }
            }
        }
        /// <summary>
        /// Writes the text whatever the checkbox state; EnableControls keeps the box disabled while
        /// the regex checkbox is unchecked.
        /// </summary>
        private void textBoxRex_TextChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField f = parent.GetBrimelorField();
                if (f != null)
                {
                    f.Regex = textBoxRex.Text;
                    parent.SetDirty();
                }
            }
        }
        /// <summary>
        /// Stores the flag, then EnableControls enables or disables the From/To range and the
        /// reverse button.
        /// </summary>
        private void checkBoxSubstr_CheckedChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField f = parent.GetBrimelorField();
                if (f != null)
                {
                    f.Substring = checkBoxSubstr.Checked;
                    EnableControls();
                    parent.SetDirty();
                }
            }
        }
        /// <summary>
        /// The up-down has no decimals configured, so the cast to int keeps the displayed value.
        /// </summary>
        private void numericUpDownFrom_ValueChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField f = parent.GetBrimelorField();
                if (f != null)
                {
                    f.SubstringFrom = (int)numericUpDownFrom.Value;
                    parent.SetDirty();
                }
            }
        }
        private void numericUpDownTo_ValueChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField f = parent.GetBrimelorField();
                if (f != null)
                {
                    f.SubstringTo = (int)numericUpDownTo.Value;
                    parent.SetDirty();
                }
            }
        }
        private void textBoxTrimStart_TextChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField f = parent.GetBrimelorField();
                if (f != null)
                {
                    f.TrimStart = textBoxTrimStart.Text;
                    parent.SetDirty();
                }
            }
        }
        /// <summary>
        /// The second item means true; any other index, including -1, stores false.
        /// </summary>
        private void comboBoxLeft_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField f = parent.GetBrimelorField();
                if (f != null)
                {
                    f.BlockStart = comboBoxLeft.SelectedIndex == 1;
                    parent.SetDirty();
                }
            }
        }
        private void textBoxTrimEnd_TextChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField f = parent.GetBrimelorField();
                if (f != null)
                {
                    f.TrimEnd = textBoxTrimEnd.Text;
                    parent.SetDirty();
                }
            }
        }
        private void comboBoxRight_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField f = parent.GetBrimelorField();
                if (f != null)
                {
                    f.BlockEnd = comboBoxRight.SelectedIndex == 1;
                    parent.SetDirty();
                }
            }
        }
        private void textBoxAdditional_TextChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField f = parent.GetBrimelorField();
                if (f != null)
                {
                    f.Additional = textBoxAdditional.Text;
                    parent.SetDirty();                    
                }
            }
        }
        /// <summary>
        /// The designer binds this handler to checkBoxAdditional, and its state is stored as
        /// IgnoreCase.
        /// </summary>
        private void checkBoxIgnore_CheckedChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField f = parent.GetBrimelorField();
                if (f != null)
                {
                    f.IgnoreCase = checkBoxAdditional.Checked;
                    parent.SetDirty();
                }
            }
        }        
        private void checkBoxSpace_CheckedChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField f = parent.GetBrimelorField();
                if (f != null)
                {
                    f.RemoveSpaces = checkBoxSpace.Checked;
                    parent.SetDirty();
                }
            }
        }
        private void checkBoxZero_CheckedChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField f = parent.GetBrimelorField();
                if (f != null)
                {
                    f.RemoveZero = checkBoxZero.Checked;
                    parent.SetDirty();
                }
            }
        }
        private void textBoxDateIn_TextChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField f = parent.GetBrimelorField();
                if (f != null)
                {
                    f.DateIn = textBoxDateIn.Text;
                    parent.SetDirty();
                }
            }
        }
        private void textBoxDateOut_TextChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField f = parent.GetBrimelorField();
                if (f != null)
                {
                    f.DateOut = textBoxDateOut.Text;
                    parent.SetDirty();
                }
            }
        }
        /// <summary>
        /// Runs when a cell starts editing, so that the delete and move buttons are disabled while
        /// a cell is in edit mode.
        /// </summary>
        private void dataGridViewRep_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            EnableRep();
        }

        /// <summary>
        /// Every button needs a selected row and no cell in edit mode. Up also needs the row not to
        /// be first, and down needs it not to be last. For example, with 3 rows and index 2
        /// selected, delete and up are enabled and down is disabled.
        /// </summary>
        private void EnableRep()
        {
            buttonDeleteText.Enabled = dataGridViewRep.SelectedRows.Count > 0 && !dataGridViewRep.IsCurrentCellInEditMode;
            buttonMoveTextUp.Enabled = dataGridViewRep.SelectedRows.Count > 0 && dataGridViewRep.SelectedRows[0].Index > 0 && !dataGridViewRep.IsCurrentCellInEditMode;
            buttonMoveTextDown.Enabled = dataGridViewRep.SelectedRows.Count > 0
            && dataGridViewRep.SelectedRows[0].Index < (dataGridViewRep.Rows.Count - 1) && !dataGridViewRep.IsCurrentCellInEditMode;

        }
        /// <summary>
        /// Rebuilds Replace from the grid in row order, taking the old text from the first column
        /// as the key and the new text from the second as the value.
        /// </summary>
        private void ChangeRep()
        {
            if (parent != null)
            {
                PDFmdx.BrimelorField f = parent.GetBrimelorField();
                if (f != null)
                {
                    f.Replace.Clear();
                    for (int i = 0; i < dataGridViewRep.Rows.Count; i++)
                        f.Replace.Add(dataGridViewRep.Rows[i].Cells[0].Value.ToString(), dataGridViewRep.Rows[i].Cells[1].Value.ToString());
                }
            }
        }
        private void dataGridViewRep_SelectionChanged(object sender, EventArgs e)
        {
            EnableRep();
        }
        /// <summary>
        /// Leaving the old-text cell moves to the new-text cell of the same row and starts editing
        /// it, so a pair is typed in one pass. A failure to move is ignored. The grid is then
        /// copied into the field. Unlike the other handlers, this one does not check enableEvents.
        /// </summary>
        private void dataGridViewRep_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 0)
                try
                {
                    dataGridViewRep.CurrentCell = dataGridViewRep.Rows[e.RowIndex].Cells[1];
                    dataGridViewRep.BeginEdit(false);
                }
                catch { }
            ChangeRep();
            EnableRep();
            parent.SetDirty();
        }
        /// <summary>
        /// Reuses the first row whose old text is empty instead of adding another row; that path
        /// returns before SetDirty. Otherwise it appends an empty pair and edits its first cell.
        /// The pair reaches Replace only when CellEndEdit calls ChangeRep.
        /// </summary>
        private void buttonAddText_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow r in dataGridViewRep.Rows)
                if (r.Cells[0].Value.ToString().Length == 0)
                {
                    r.Selected = true;
                    dataGridViewRep.CurrentCell = r.Cells[0];
                    dataGridViewRep.BeginEdit(false);
                    return;
                }
            int i=dataGridViewRep.Rows.Add(new object[] { "", "" });
            dataGridViewRep.CurrentCell = dataGridViewRep.Rows[i].Cells[0];
            dataGridViewRep.BeginEdit(false);
            EnableRep();
            parent.SetDirty();
        }
        /// <summary>
        /// Swaps the cell values with the row above instead of moving row objects, then selects the
        /// upper row so that repeated clicks keep moving the same pair. For example, index 2 swaps
        /// with index 1 and leaves index 1 selected.
        /// </summary>
        private void buttonMoveTextUp_Click(object sender, EventArgs e)
        {
            if (dataGridViewRep.SelectedRows.Count > 0)
            {
                int i = dataGridViewRep.SelectedRows[0].Index;
                if (i > 0)
                {
                    string s1 = dataGridViewRep.Rows[i].Cells[0].Value.ToString();
                    string s2 = dataGridViewRep.Rows[i].Cells[1].Value.ToString();

                    dataGridViewRep.Rows[i].Cells[0].Value = dataGridViewRep.Rows[i - 1].Cells[0].Value;
                    dataGridViewRep.Rows[i].Cells[1].Value = dataGridViewRep.Rows[i - 1].Cells[1].Value;
                    dataGridViewRep.Rows[i - 1].Cells[0].Value = s1;
                    dataGridViewRep.Rows[i - 1].Cells[1].Value = s2;

                    dataGridViewRep.CurrentCell = dataGridViewRep.Rows[i - 1].Cells[0];
                    dataGridViewRep.Rows[i - 1].Selected = true;
                    ChangeRep();
                }
            }
            EnableRep();
            parent.SetDirty();
        }
        /// <summary>
        /// Mirror of the move-up handler: it swaps with the row below, and is limited to rows
        /// before the last.
        /// </summary>
        private void buttonMoveTextDown_Click(object sender, EventArgs e)
        {
            if (dataGridViewRep.SelectedRows.Count > 0)
            {
                int i = dataGridViewRep.SelectedRows[0].Index;
                if (i < dataGridViewRep.Rows.Count - 1)
                {
                    string s1 = dataGridViewRep.Rows[i].Cells[0].Value.ToString();
                    string s2 = dataGridViewRep.Rows[i].Cells[1].Value.ToString();

                    dataGridViewRep.Rows[i].Cells[0].Value = dataGridViewRep.Rows[i + 1].Cells[0].Value;
                    dataGridViewRep.Rows[i].Cells[1].Value = dataGridViewRep.Rows[i + 1].Cells[1].Value;
                    dataGridViewRep.Rows[i + 1].Cells[0].Value = s1;
                    dataGridViewRep.Rows[i + 1].Cells[1].Value = s2;

                    dataGridViewRep.CurrentCell = dataGridViewRep.Rows[i + 1].Cells[0];
                    dataGridViewRep.Rows[i + 1].Selected = true;
                    ChangeRep();
                }
            }
            EnableRep();
            parent.SetDirty();
        }
        /// <summary>
        /// Removes the selected row, then rebuilds Replace from the remaining rows.
        /// </summary>
        private void buttonDeleteText_Click(object sender, EventArgs e)
        {
            if (dataGridViewRep.SelectedRows.Count > 0)
            {
                dataGridViewRep.Rows.Remove(dataGridViewRep.SelectedRows[0]);
                ChangeRep();
            }
            EnableRep();
            parent.SetDirty();
        }
        /// <summary>
        /// Match holds the chosen number while checked and 0 otherwise; SetValues reads 0 as "no
        /// match". EnableControls then toggles the up-down.
        /// </summary>
        private void checkBoxMatch_CheckedChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField f = parent.GetBrimelorField();
                if (f != null)
                {
                    f.Match = checkBoxMatch.Checked ? (int)numericUpDownMatch.Value : 0;
                    parent.SetDirty();
                }
            }
            EnableControls();
        }
        /// <summary>
        /// Writes the number directly, whether or not the match checkbox is checked.
        /// </summary>
        private void numericUpDownMatch_ValueChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField f = parent.GetBrimelorField();
                if (f != null)
                {
                    f.Match = (int)numericUpDownMatch.Value;
                    parent.SetDirty();
                }
            }
        }
        private void checkBoxRemove_CheckedChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField f = parent.GetBrimelorField();
                if (f != null)
                {
                    f.IgnoreRemove = checkBoxRemove.Checked;
                    parent.SetDirty();
                }
            }
        }
        private void textBoxRemove_TextChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField f = parent.GetBrimelorField();
                if (f != null)
                {
                    f.Remove = textBoxRemove.Text;
                    parent.SetDirty();
                }
            }
        }
        private void checkBoxPers_CheckedChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField f = parent.GetBrimelorField();
                if (f != null)
                {
                    f.Persistent = checkBoxPers.Checked;
                    parent.SetDirty();
                }
            }
        }
        /// <summary>
        /// Builds a menu of "%name%" placeholders, one per named field that is not custom text and
        /// whose Sliding does not exceed this control's sliding choice. For example, with index 1
        /// selected, fields with Sliding 0 or 1 are listed and fields with 2 are skipped. A
        /// separator and "%RECORD_LEVEL%" always follow, and the menu opens just below the button.
        /// </summary>
        private void buttonCustom_Click(object sender, EventArgs e)
        {
            contextMenuStripPerc.Items.Clear();
            if (parent != null)
            {
                PDFmdx.BrimelorField f = parent.GetBrimelorField();
                if (f != null)
                {
                    if (areas != null)
                        foreach (string s in areas)
                        {
                            PDFmdx.BrimelorField f2 = parent.GetBrimelorField(s);
                            if (f2.Type == PDFmdx.BrimelorFieldType.tpCustomText) continue;
                            // Enum values compare by their underlying numbers, which match the
                            // sliding combo indexes.
                            if (f2.Sliding > (PDFmdx.SlidingType)comboBoxSliding.SelectedIndex) continue;
                            contextMenuStripPerc.Items.Add("%"+s+"%");
                        }
                    contextMenuStripPerc.Items.Add(new ToolStripSeparator());
                    contextMenuStripPerc.Items.Add("%RECORD_LEVEL%");
                    contextMenuStripPerc.Show(buttonCustom.PointToScreen(new System.Drawing.Point(0, buttonCustom.Height)));
                }
            }
        }
        /// <summary>
        /// Replaces the current selection in the custom text with the clicked item's text and puts
        /// the caret after it. For example, "AB" with the caret at 1 and nothing selected becomes
        /// "A%X%B" with the caret at 4. A negative start appends at the end, and any exception is
        /// ignored. Setting Text fires textBoxCustom_TextChanged, which stores the result.
        /// </summary>
        private void contextMenuStripPerc_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string txt = e.ClickedItem.Text;
                int i = textBoxCustom.SelectionStart;
                int n = textBoxCustom.SelectionLength;
                if (i < 0)
                {
                    i = textBoxCustom.Text.Length;
                    n = 0;
                }
                textBoxCustom.Text = textBoxCustom.Text.Substring(0, i) + txt + textBoxCustom.Text.Substring(i + n);
                textBoxCustom.SelectionStart = i + txt.Length;
                textBoxCustom.Focus();
            }
            catch { }
        }
        /// <summary>
        /// Joins the box's lines with single spaces and removes trailing spaces, typed ones
        /// included. For example, the lines "A" and "B" are stored as "A B".
        /// </summary>
        private void textBoxCustom_TextChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField f = parent.GetBrimelorField();
                if (f != null)
                {
                    string s = "";
                    foreach (string s2 in textBoxCustom.Lines)
                        s += s2 + " ";
                    s = s.TrimEnd(' ');
                    f.CustomText = s;
                    parent.SetDirty();

                }
            }
        }
        /// <summary>
        /// The expand options are enabled only for sliding index 1; any other index disables them
        /// and unchecks expand. That part runs before the enableEvents check, so SetValues updates
        /// it too.
        /// </summary>
        private void comboBoxSliding_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxSliding.SelectedIndex == 1)
                comboBoxExp.Enabled = labelExp.Enabled = checkBoxExpand.Enabled = true;
            else
            {
                comboBoxExp.Enabled = labelExp.Enabled = checkBoxExpand.Enabled = false;
                checkBoxExpand.Checked = false;
            }
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField f = parent.GetBrimelorField();
                if (f != null)
                {
                    // On a real change, drops the placeholders the custom menu would no longer
                    // offer: those of custom-text fields and of fields whose Sliding exceeds the
                    // new index. For example, switching to 0 removes "%X%" when field X has
                    // Sliding 1. f.Sliding still holds the old value here and is replaced only
                    // afterwards.
                    if ((int)f.Sliding != comboBoxSliding.SelectedIndex)
                    {
                        string s = textBoxCustom.Text;
                        if (areas != null)
                        {
                            foreach (string a in areas)
                            {
                                PDFmdx.BrimelorField field = parent.GetBrimelorField(a);
                                if (field.Type == PDFmdx.BrimelorFieldType.tpCustomText)
                                    s = s.Replace("%" + a + "%", "");
                                if ((int)field.Sliding > comboBoxSliding.SelectedIndex)
                                    s = s.Replace("%" + a + "%", "");
                            }
                        }
                        // Setting the text fires textBoxCustom_TextChanged, which stores the
                        // cleaned text in the field.
                        textBoxCustom.Text = s.Trim();

                    }
                    f.Sliding = (PDFmdx.SlidingType)comboBoxSliding.SelectedIndex;
                    parent.SetDirty();
                }
            }
        }
        /// <summary>
        /// Picks the reverse or direct image from the bool in the button's Tag.
        /// </summary>
        private void UpdateReverse()
        {
            buttonReverse.Image = (bool)buttonReverse.Tag ? Properties.Resources.reverse : Properties.Resources.direct;
        }
        /// <summary>
        /// Flips the flag in Tag, copies it into SubstringReverse when there is a field, and then
        /// redraws the image.
        /// </summary>
        private void buttonReverse_Click(object sender, EventArgs e)
        {
            buttonReverse.Tag = !(bool)buttonReverse.Tag;
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField f = parent.GetBrimelorField();
                if (f != null)
                {
                    f.SubstringReverse = (bool)buttonReverse.Tag;
                    parent.SetDirty();
                }
            }
            UpdateReverse();
        }
        /// <summary>
        /// Stores the invert checkbox state in the field.
        /// </summary>
        private void checkBoxInvert_CheckedChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField f = parent.GetBrimelorField();
                if (f != null)
                {
                    f.Invert = checkBoxInvert.Checked;
                    parent.SetDirty();
                }
            }
        }
        /// <summary>
        /// Stores the expand checkbox state. The sliding handler unchecks this box for any index
        /// other than 1, which also clears Expandable.
        /// </summary>
        private void CheckBoxExpand_CheckedChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField f = parent.GetBrimelorField();
                if (f != null)
                {
                    f.Expandable = checkBoxExpand.Checked;
                    parent.SetDirty();
                }
            }
        }

        /// <summary>
        /// Stores the selected index itself as the Separator value; SetValues selects the item the
        /// same way.
        /// </summary>
        private void ComboBoxExp_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!enableEvents) return;
            if (parent != null)
            {
                PDFmdx.BrimelorField f = parent.GetBrimelorField();
                if (f != null)
                {
                    f.Separator = comboBoxExp.SelectedIndex;
                    parent.SetDirty();
                }
            }
        }
    }
}
