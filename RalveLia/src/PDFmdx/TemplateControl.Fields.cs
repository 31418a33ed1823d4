/*
 * Event handlers and helpers for the template editor's tabs. Most of them respond to an edit by
 * calling SetDirty, and several recompute which controls are enabled from combo-box indexes and
 * check boxes. The field list box holds the template's BrimelorField objects. Adding, deleting and
 * renaming a field update that list and crtTemplate, and rewrite the matching %AREA-name% tokens
 * in the folder and file text boxes and in the conditions editor. Several buttons fill a context
 * menu with %AREA-name% tokens, and the menu's Tag records which box receives the clicked token.
 * The flags disableListEvent, allowMultiUpdate and disableCheckEvent mute handlers while code
 * fills controls, and keyPressed records that a field-name change came from typing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PDFmdxCore;
using PDFmdxHelper;
using System.IO;


namespace PDFmdx
{
    /// <summary>
    /// This control holds all the different other components. 
    /// </summary>
    public partial class TemplateControl : UserControl
    {
        #region File Name Tab

        /// <summary>
        /// Something changed in file so we need to set dirty.
        /// </summary>
        private void textBoxFile_TextChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        /// <summary>
        /// Something changed in Counter so we need to set dirty.
        /// </summary>
        private void numericUpDownCounter_KeyPress(object sender, KeyPressEventArgs e)
        {
            SetDirty();
        }

        /// <summary>
        /// Something changed in Counter so we need to set dirty.
        /// </summary>
        private void numericUpDownCounter_ValueChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        /// <summary>
        /// Something changed in Data so we need to set dirty.
        /// </summary>
        private void textBoxData_TextChanged(object sender, EventArgs e)
        {
            SetDirty();
        }
        /// <summary>
        /// Something changed in Index so we need to set dirty.
        /// </summary>
        private void textBoxIdx_TextChanged(object sender, EventArgs e)
        {
            SetDirty();
        }



        /// <summary>
        /// Every time a select index changed we need to enable or disable some controls.
        /// </summary>
        public void EnableControls1()
        {
            // Enabled in logical order
            checkBoxHeader.Enabled =
                checkBoxSingle.Enabled = comboBoxOutput.SelectedIndex < 3;
            // The first assignment of these six controls is replaced by the later one at the end
            // of the method, so only that later condition decides their state.
            labelExt.Enabled =
            textBoxExt.Enabled =
            labelSep.Enabled =
            textBoxSep.Enabled =
            labelString.Enabled =
            textBoxString.Enabled = comboBoxOutput.SelectedIndex < 3;

            // The sheet name applies only to output index 0; every other index, including -1 when
            // nothing is selected, disables it.
            labelSheet.Enabled =
            textBoxSheet.Enabled = comboBoxOutput.SelectedIndex == 0;

            // The data, index and name controls follow the same rule as the header and single
            // check boxes: enabled for indexes below 3, which includes -1, and disabled for 3 and
            // above.
            labelOutput.Enabled =
            textBoxData.Enabled =
            buttonData.Enabled =
            buttonDataPerc.Enabled =
            labelIdx.Enabled =
            textBoxIdx.Enabled =
            buttonIdx.Enabled =
            labelName.Enabled = textBoxName.Enabled = comboBoxOutput.SelectedIndex < 3;

            // This assignment settles the extension, separator and string controls. Worked
            // example: index 0 enables header, single, data, index, name and sheet but leaves
            // these six disabled; index 2 enables them and disables sheet; index 3 disables
            // everything in this method.
            labelExt.Enabled =
            textBoxExt.Enabled =
            labelSep.Enabled =
            textBoxSep.Enabled =
            labelString.Enabled =
            textBoxString.Enabled = comboBoxOutput.SelectedIndex == 1 || comboBoxOutput.SelectedIndex == 2;
        }

        #endregion

        private void checkBoxHeader_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        private void checkBoxSingle_CheckedChanged(object sender, EventArgs e)
        {
            // This handler and EnableControls1 both set the name controls. Whichever runs last
            // decides their state, so the name box can be enabled by the output index yet disabled
            // here while single is unchecked.
            textBoxName.Enabled = labelName.Enabled = checkBoxSingle.Checked;
            SetDirty();
        }

        private void checkBoxXml_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        private void textBoxExt_TextChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        private void textBoxSep_TextChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        private void textBoxString_TextChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        #region Main Fields

        /// <summary>
        /// Enables the percent buttons in case we have areas.
        /// </summary>
        private void EnablePerc()
        {
            // The percent buttons offer %AREA-name% tokens, so they are useful only when at least
            // one field exists. Deleting the last field disables all three.
            bool en = listBoxFields.Items.Count > 0;
            buttonFolderPerc.Enabled = en;
            buttonDataPerc.Enabled = en;
            buttonFilePerc.Enabled = en;
        }

        /// <summary>
        /// A new field is added.
        /// </summary>
        private void buttonAddField_Click(object sender, EventArgs e)
        {
            checkBoxMap.Checked = false;
            // Duplicate names are compared in lower case. For example, if "New Field" and "new
            // field 1" already exist, the loop below tries "new field 1", finds it taken, and
            // settles on "new field 2".
            string f = "new field";
            // look through fields with the same name
            // add a number if at least one exists.
            foreach (BrimelorField fi in listBoxFields.Items)
            {
                // The suffix search starts only after the base name is found to be taken. The
                // break after the while loop stops the outer scan once a free name has been
                // chosen.
                if (fi.Name.ToLower() == f)
                {
                    int i = 1;
                    while (true)
                    {
                        // test with i 
                        string ta = f + " " + i.ToString();
                        bool found = false;
                        foreach (BrimelorField fj in listBoxFields.Items)
                        {
                            if (fj.Name.ToLower() == ta)
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            f = ta;
                            break;
                        }

                        i++;
                    }

                    break;
                }
            }

            // The field is created and registered in the template first, then added to the list
            // box, so the template and the list hold the same object.
            BrimelorField area = crtTemplate.CreateField( f);

            crtTemplate.AddField(area);
            // Items.Add returns the new item's index. Selecting it raises
            // listBoxFields_SelectedIndexChanged, which loads the new field into the property
            // editors.
            listBoxFields.SelectedIndex = listBoxFields.Items.Add(area);
            SetDirty();
            EnablePerc();
            UpdateFields();
            // Focusing the name box lets the user type over the default name right away. Typed
            // keys set keyPressed, so the rename reaches the template and the conditions.
            textBoxField.Focus();
        }

        /// <summary>
        /// Every time a select index changed we need to enable or disable some controls.
        /// </summary>
        public void EnableControls()
        {
            // A field can be added only when a template is loaded, because buttonAddField_Click
            // calls crtTemplate.
            buttonAddField.Enabled = crtTemplate != null;

            labelField.Enabled = listBoxFields.SelectedIndex >= 0;

            // These controls are enabled regardless of the selection. In buttonDeleteField_Click,
            // EnablePerc runs after this method, so buttonFolderPerc ends up disabled again once
            // no fields remain.
            labelFolder.Enabled = true;
            textBoxFolder.Enabled = true;
            buttonFolder.Enabled = true;
            buttonFolderPerc.Enabled = true;
            textBoxData.Enabled = true;
            buttonData.Enabled = true;
            labelFields.Enabled = true;
            listBoxFields.Enabled = true;

            if (listBoxFields.SelectedIndex < 0)
            {
                textBoxField.Text = "";
                textBoxField.Enabled = false;
                checkBoxStamp.Enabled = false;
                checkBoxMap.Enabled = false;
                labelField.Enabled = false;
                buttonDeleteField.Enabled = false;
                buttonMoveFieldUp.Enabled = false;
                buttonMoveFieldDown.Enabled = false;
            }
            else
            {
                buttonDeleteField.Enabled = true;
                textBoxField.Enabled = true;
                checkBoxStamp.Enabled = true;
                checkBoxMap.Enabled = true;
                labelField.Enabled = true;
                // Move buttons depend on position. With three fields and index 0 selected, up is
                // disabled and down is enabled; with index 2 selected, up is enabled and down is
                // disabled.
                buttonMoveFieldUp.Enabled = listBoxFields.SelectedIndex > 0;
                buttonMoveFieldDown.Enabled = listBoxFields.SelectedIndex < listBoxFields.Items.Count - 1;
            }

            // The nested field property editor recomputes its own enabled state after this
            // control's state is set.
            fieldProps1.EnableControls();
        }

        /// <summary>
        /// The overlay text boxes and buttons are available only if the matching check box is checked.
        /// </summary>
        private void UpdateOverlay()
        {
            // Each overlay path box and its browse button follow their own check box, so the
            // underlay and overlay can be switched independently.
            textBoxUnder.Enabled = checkBoxUnder.Checked;
            buttonUnder.Enabled = checkBoxUnder.Checked;
            textBoxOver.Enabled = checkBoxOver.Checked;
            buttonOver.Enabled = checkBoxOver.Checked;
        }

        #region Fields

        private void buttonDeleteField_Click(object sender, EventArgs e)
        {
            if (listBoxFields.SelectedIndex >= 0)
            {
                // Clearing the map check box before the list changes follows the same step as
                // adding a field.
                checkBoxMap.Checked = false;
                // delete area from folder and file
                string area = listBoxFields.SelectedItem.ToString();
                // The selected item's display text is used as the name to remove. Its %AREA-name%
                // token is built so that every occurrence in the folder and file patterns can be
                // stripped below.
                string aw = "%AREA-" + area + "%";

                // The item is removed from the list before EnableControls and EnablePerc run, so
                // both see the reduced selection and item count.
                listBoxFields.Items.RemoveAt(listBoxFields.SelectedIndex);
                EnableControls();
                SetDirty();
                EnablePerc();
                crtTemplate.DeleteField( area);
                textBoxFolder.Text = textBoxFolder.Text.Replace(aw, "");
                textBoxFile.Text = textBoxFile.Text.Replace(aw, "");
                UpdateFields();
                // Passing an empty new name tells the conditions editor that the field no longer
                // exists under any name.
                conditionsEditor1.UpdateConditions(area, "");
            }
        }

        private void buttonMoveFieldUp_Click(object sender, EventArgs e)
        {
            if (listBoxFields.SelectedIndex > 0)
            {
                // The two neighbouring items are swapped in place. Only the list box order changes
                // here; the fields themselves are not altered.
                BrimelorField item1 = (BrimelorField)listBoxFields.Items[listBoxFields.SelectedIndex - 1],
                    item2 = (BrimelorField)listBoxFields.Items[listBoxFields.SelectedIndex];
                listBoxFields.Items[listBoxFields.SelectedIndex - 1] = item2;
                listBoxFields.Items[listBoxFields.SelectedIndex] = item1;
                // Moving the selection with the item keeps the same field selected, so repeated
                // clicks keep moving it.
                listBoxFields.SelectedIndex--;
                SetDirty();
            }
        }

        private void buttonMoveFieldDown_Click(object sender, EventArgs e)
        {
            if (listBoxFields.SelectedIndex < listBoxFields.Items.Count - 1)
            {
                BrimelorField item1 = (BrimelorField)listBoxFields.Items[listBoxFields.SelectedIndex + 1],
                    item2 = (BrimelorField)listBoxFields.Items[listBoxFields.SelectedIndex];
                listBoxFields.Items[listBoxFields.SelectedIndex + 1] = item2;
                listBoxFields.Items[listBoxFields.SelectedIndex] = item1;
                listBoxFields.SelectedIndex++;
                SetDirty();
            }
        }
        
        private void listBoxFields_SelectedIndexChanged(object sender, EventArgs e)
        {
            // disableListEvent is true while textBoxField_TextChanged stores the renamed item
            // back, so that write does not reload the editors mid-rename.
            if (!disableListEvent && listBoxFields.SelectedItem != null)
            {
                // Loading a field into the editors below raises their change handlers, which can
                // mark the template dirty. The flag is saved before and restored after, so
                // selecting a field leaves the template's dirty state as it was.
                bool dirty = crtTemplate.IsDirty();
                // Setting the name box here raises textBoxField_TextChanged. The text equals an
                // existing field's name, so that handler returns without renaming.
                textBoxField.Text = listBoxFields.SelectedItem.ToString();
                BrimelorField field = (BrimelorField)listBoxFields.Items[listBoxFields.SelectedIndex];
                fieldProps1.SetValues(field);
                stampProps1.SetValues(field);
                checkBoxStamp.Checked = field.StampType;
                checkBoxMap.Checked = field.MapType;
                crtTemplate.ResetDirty();
                if (dirty)
                {
                    crtTemplate.SetDirty();
                }
                EnableControls();
            }

        }

        /// <summary>
        /// Renames the selected field as its name box changes, then rewrites the %AREA-name% tokens
        /// that refer to it.
        /// </summary>
        private void textBoxField_TextChanged(object sender, EventArgs e)
        {
            string txt = textBoxField.Text;
            // Blank or whitespace-only text is ignored, so the field keeps its last non-blank name
            // while the box is cleared.
            if (txt.Trim().Length == 0) return;
            foreach (BrimelorField f in listBoxFields.Items)
            {
                // A name that matches any field, ignoring case and outer spaces, stops the rename;
                // this includes the selected field's own name. Example: with fields "Total" and
                // "Date", typing "date" into Total's box leaves Total unchanged until the text
                // differs from both.
                if (f.Name.ToLower().Trim() == txt.ToLower().Trim())
                {
                    return;
                }
            }
            if (listBoxFields.SelectedIndex >= 0)
            {
                // Writing the item back into the list below would otherwise run
                // listBoxFields_SelectedIndexChanged and reload the editors during the rename.
                disableListEvent = true;
                BrimelorField brimelorField = (BrimelorField)listBoxFields.Items[listBoxFields.SelectedIndex];
                string oldName = brimelorField.Name;
                string f = "%AREA-" + brimelorField.Name + "%";
                brimelorField.Name = txt;
                // Storing the same object back into its slot makes the list box redraw it under
                // the new name.
                listBoxFields.Items[listBoxFields.SelectedIndex] = brimelorField;
                string t = "%AREA-" + brimelorField.Name + "%";
                // Example: renaming "Total" to "Sum" turns "%AREA-Total%" into "%AREA-Sum%" in
                // both pattern boxes. Other text in those boxes is left as it is.
                textBoxFolder.Text = textBoxFolder.Text.Replace(f, t);
                textBoxFile.Text = textBoxFile.Text.Replace(f, t);
                SetDirty();
                disableListEvent = false;
                // Only typed changes are pushed to the conditions editor and the template. When a
                // typed name collides, the method returns before this point and keyPressed stays
                // set, so the next accepted change is pushed instead.
                if (keyPressed)
                {
                    UpdateFields();
                    conditionsEditor1.UpdateConditions(oldName, brimelorField.Name);
                    crtTemplate.RenameField( oldName, brimelorField.Name);
                    keyPressed = false;
                }
            }
        }

        private void textBoxField_KeyPress(object sender, KeyPressEventArgs e)
        {
            // These are the characters Windows forbids in file names. Marking the key as handled
            // drops it before it reaches the box, because field names are inserted into folder and
            // file patterns.
            string pur = "\\/:*?\"|<>";
            if (pur.IndexOf(e.KeyChar) >= 0)
            {
                e.Handled = true;
                return;
            }
            // Any other key, including backspace, marks the next text change as typed, so the
            // rename is pushed to the template and the conditions.
            keyPressed = true;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Something changed so we need to set dirty.
        /// </summary>
        private void comboBoxDecimal_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        /// <summary>
        /// Something changed so we need to set dirty.
        /// </summary>
        private void comboBoxTh_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        /// <summary>
        /// Something changed so we need to set dirty.
        /// </summary>
        private void comboBoxOcr_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        #endregion

        #region Overlay

        /// <summary>
        /// Something changed so we need to set dirty.
        /// </summary>
        private void checkBoxUnder_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
            UpdateOverlay();
        }

        /// <summary>
        /// Something changed so we need to set dirty.
        /// </summary>
        private void checkBoxOver_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
            UpdateOverlay();
        }

        /// <summary>
        /// Something changed so we need to set dirty.
        /// </summary>
        private void textBoxUnder_TextChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        /// <summary>
        /// Something changed so we need to set dirty.
        /// </summary>
        private void textBoxOver_TextChanged(object sender, EventArgs e)
        {
            SetDirty();
        }
        #endregion

        #region Method

        /// <summary>
        /// Show or hide selection box.
        /// </summary>
        private void comboBoxMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The page count box is shown only for method index 2; its value is kept while hidden.
            numericUpDownPages.Visible = comboBoxMethod.SelectedIndex == 2;
            SetDirty();
        }


        #endregion

        private void buttonUnder_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog of = new OpenFileDialog())
            {
                // The filter pairs a resource description with the *.pdf pattern. The path is
                // written only when the user confirms, and writing it raises the text box's change
                // handler, which sets dirty.
                of.Filter = RalveLia.Properties.Resources.pdf + "|*.pdf";
                if (of.ShowDialog() == DialogResult.OK)
                {
                    textBoxUnder.Text = of.FileName;
                }
            }
        }

        private void buttonOver_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog of = new OpenFileDialog())
            {
                of.Filter = RalveLia.Properties.Resources.pdf + "|*.pdf";
                if (of.ShowDialog() == DialogResult.OK)
                {
                    textBoxOver.Text = of.FileName;
                }
            }
        }

        #region Properties Change

        private void textBoxTitle_TextChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        private void textBoxAuthor_TextChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        private void textBoxSubject_TextChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        private void textBoxKeywords_TextChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        private void textBoxCreator_TextChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        /// <summary>
        /// Builds the %AREA-name% menu for a document-property box. The target text box is stored
        /// in the menu's Tag for the item-click handler to use.
        /// </summary>
        private void ShowPerc(Button b, TextBox t)
        {
            contextMenuStripPerc.Tag = t;
            // The first ten menu items are fixed. Anything after them is a field token left from
            // the previous opening, so the menu is trimmed back to ten before new tokens are
            // added.
            while (contextMenuStripPerc.Items.Count > 10)
            {
                contextMenuStripPerc.Items.RemoveAt(contextMenuStripPerc.Items.Count - 1);
            }
            // Item 8 is hidden by default and shown again as soon as one field token is added, so
            // it is visible only when tokens follow it.
            if (contextMenuStripPerc.Items.Count > 9)
            {
                contextMenuStripPerc.Items[8].Visible = false;
            }
            foreach (BrimelorField m in crtTemplate.GetFields(true, false))
            {
                contextMenuStripPerc.Items[8].Visible = true;
                contextMenuStripPerc.Items.Add("%AREA-" + m.Name + "%");
            }
            // The menu opens at the button's lower-left corner, converted to screen coordinates.
            contextMenuStripPerc.Show(b.PointToScreen(new Point(0, b.Height)));
        }

        private void buttonTitle_Click(object sender, EventArgs e)
        {
            ShowPerc(buttonTitle, textBoxTitle);
        }

        private void buttonAuthor_Click(object sender, EventArgs e)
        {
            ShowPerc(buttonAuthor, textBoxAuthor);
        }

        private void buttonSubject_Click(object sender, EventArgs e)
        {
            ShowPerc(buttonSubject, textBoxSubject);
        }

        private void buttonKeywords_Click(object sender, EventArgs e)
        {
            ShowPerc(buttonKeywords, textBoxKeywords);
        }

        private void buttonCreator_Click(object sender, EventArgs e)
        {
            ShowPerc(buttonCreator, textBoxCreator);
        }

        #endregion

        #region Signature

        /// <summary>
        /// Something changed so we need to set dirty.
        /// </summary>
        private void comboBoxHorz_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        /// <summary>
        /// Something changed so we need to set dirty.
        /// </summary>
        private void comboBoxVert_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        /// <summary>
        /// Something changed so we need to set dirty.
        /// </summary>
        private void numericUpDownTolerance_ValueChanged(object sender, EventArgs e)
        {
            SetDirty();
        }
        /// <summary>
        /// Something changed so we need to set dirty.
        /// </summary>
        private void numericUpDownMinHeight_ValueChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        #endregion

        #endregion

        private void EnableFrom()
        {
            textBoxFrom.Enabled = checkBoxFrom.Checked;
        }

        private void checkBoxFrom_CheckedChanged(object sender, EventArgs e)
        {
            EnableFrom();
            SetDirty();
        }

        private void textBoxFrom_TextChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        private void textBoxTo_TextChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        private void buttonDoc_Click(object sender, EventArgs e)
        {

            // Every e-mail setting is copied into the dialog, along with the current field names
            // in list order for it to offer.
            using (EMailExtraction f = new EMailExtraction())
            {
                f.EnableExtraction = crtTemplate.EmailSettings.EmailExtraction;
                f.PagesList = crtTemplate.EmailSettings.PagesList;
                f.Excluded = crtTemplate.EmailSettings.ExcludeList;
                f.PageMode = crtTemplate.EmailSettings.PageMode;
                List<string> fields = new List<string>();
                foreach (BrimelorField field in listBoxFields.Items)
                {
                    fields.Add(field.Name);
                }
                f.Fields = fields.ToArray();
                f.EmailField = crtTemplate.EmailSettings.Field;
                f.Key = crtTemplate.EmailSettings.Key;
                f.KeyCol = crtTemplate.EmailSettings.KeyCol;
                f.EmailCol = crtTemplate.EmailSettings.EmailCol;
                f.OcrSettings = crtTemplate.EmailSettings.OcrSettings;
                f.Path = crtTemplate.EmailSettings.EmailPath;
                // Settings are written back only on OK, so cancelling leaves the template's e-mail
                // settings exactly as they were.
                if (f.ShowDialog() == DialogResult.OK)
                {
                    crtTemplate.EmailSettings.EmailExtraction = f.EnableExtraction;
                    crtTemplate.EmailSettings.PagesList = f.PagesList;
                    crtTemplate.EmailSettings.ExcludeList = f.Excluded;
                    crtTemplate.EmailSettings.PageMode = f.PageMode;
                    crtTemplate.EmailSettings.Field = f.EmailField;
                    crtTemplate.EmailSettings.Key = f.Key;
                    crtTemplate.EmailSettings.KeyCol = f.KeyCol;
                    crtTemplate.EmailSettings.EmailCol = f.EmailCol;
                    crtTemplate.EmailSettings.OcrSettings = f.OcrSettings;
                    crtTemplate.EmailSettings.EmailPath = f.Path;
                }
            }
        }

        private void buttonTo_Click(object sender, EventArgs e)
        {
            List<string> fl = new List<string>();
            foreach (BrimelorField f in listBoxFields.Items)
            {
                fl.Add(f.Name);
            }
            // Tag 1 tells contextMenuStripArea_ItemClicked to append the clicked token to the To
            // box. The menu is rebuilt from the current field list each time it opens.
            contextMenuStripArea.Tag = 1;
            contextMenuStripArea.Items.Clear();
            if (fl != null)
            {
                foreach (string i in fl)
                {
                    contextMenuStripArea.Items.Add("%AREA-" + i + "%");
                }
            }
            contextMenuStripArea.Show(buttonTo.PointToScreen(new Point(0, buttonTo.Height)));
        }

        private void buttonCc_Click(object sender, EventArgs e)
        {
            List<string> fl = new List<string>();
            foreach (BrimelorField f in listBoxFields.Items)
            {
                fl.Add(f.Name);
            }
            Point pt = new Point(buttonCc.Right, buttonCc.Bottom);
            // Tag 2 routes the clicked token to the Cc box.
            contextMenuStripArea.Tag = 2;
            contextMenuStripArea.Items.Clear();
            if (fl != null)
            {
                foreach (string i in fl)
                {
                    contextMenuStripArea.Items.Add("%AREA-" + i + "%");
                }
            }
            contextMenuStripArea.Show(buttonCc.PointToScreen(new Point(0, buttonCc.Height)));
        }

        private void buttonBcc_Click(object sender, EventArgs e)
        {
            List<string> fl = new List<string>();
            foreach (BrimelorField f in listBoxFields.Items)
            {
                fl.Add(f.Name);
            }
            // Tag 3 routes the clicked token to the Bcc box.
            contextMenuStripArea.Tag = 3;
            contextMenuStripArea.Items.Clear();
            if (fl != null)
            {
                foreach (string i in fl)
                {
                    contextMenuStripArea.Items.Add("%AREA-" + i + "%");
                }
            }
            contextMenuStripArea.Show(buttonBcc.PointToScreen(new Point(0, buttonBcc.Height)));
        }

        private void buttonSubj_Click(object sender, EventArgs e)
        {
            List<string> fl = new List<string>();
            foreach (BrimelorField f in listBoxFields.Items)
            {
                fl.Add(f.Name);
            }
            // Tag 4 routes the clicked token to the e-mail subject.
            contextMenuStripArea.Tag = 4;
            contextMenuStripArea.Items.Clear();
            if (fl != null)
            {
                foreach (string i in fl)
                {
                    contextMenuStripArea.Items.Add("%AREA-" + i + "%");
                }
            }
            contextMenuStripArea.Show(buttonSubj.PointToScreen(new Point(0, buttonSubj.Height)));
        }

        private void buttonBody_Click(object sender, EventArgs e)
        {
            List<string> fl = new List<string>();
            foreach (BrimelorField f in listBoxFields.Items)
            {
                fl.Add(f.Name);
            }
            // Tag 5 routes the clicked token into the HTML body editor.
            contextMenuStripArea.Tag = 5;
            contextMenuStripArea.Items.Clear();
            if (fl != null)
            {
                foreach (string i in fl)
                {
                    contextMenuStripArea.Items.Add("%AREA-" + i + "%");
                }
            }
            contextMenuStripArea.Show(buttonBody.PointToScreen(new Point(0, buttonBody.Height)));
        }

        private void listBoxAtt_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any selection change enables deleting an attachment.
            buttonAttDel.Enabled = true;
        }

        private void buttonAttAdd_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog of = new OpenFileDialog())
            {
                if (of.ShowDialog() == DialogResult.OK)
                {
                    // The dialog has no filter, so any file can be listed as an attachment; the
                    // list stores its full path.
                    listBoxAtt.Items.Add(of.FileName);

                }
            }
        }

        private void buttonAttDel_Click(object sender, EventArgs e)
        {

            // With nothing selected the index is -1, and nothing is removed.
            if (listBoxAtt.SelectedIndex >= 0)
            {
                listBoxAtt.Items.RemoveAt(listBoxAtt.SelectedIndex);
                buttonRem.Enabled = false;
            }
        }

        private void textBoxCc_TextChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        private void textBoxBcc_TextChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        private void textBoxEmailSubj_TextChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        private void htmlEditorBody_HtmlChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        private void contextMenuStripArea_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The Tag must hold an int set by one of the five button handlers before the menu is
            // shown; the unboxing cast depends on it. Exactly one of the five branches matches.
            if ((int)contextMenuStripArea.Tag == 1)
            {
                // The address boxes are kept semicolon-separated. Spaces are trimmed first, then
                // end semicolons, then the token is appended between semicolons. Example: " a@x;"
                // becomes "a@x;%AREA-Name%;", and an empty box becomes ";%AREA-Name%;".
                string to = textBoxTo.Text;
                to = to.Trim();
                to = to.Trim(new char[] { ';' });
                to = to + ";" + e.ClickedItem.Text + ";";
                textBoxTo.Text = to;
                textBoxTo.Focus();
                // The caret is put after the inserted token so the user can keep typing at the
                // end.
                if (textBoxTo.Text.Length > 0) textBoxTo.Select(textBoxTo.Text.Length, 0);
            }
            if ((int)contextMenuStripArea.Tag == 2)
            {
                string cc = textBoxCc.Text;
                cc = cc.Trim();
                cc = cc.Trim(new char[] { ';' });
                cc = cc + ";" + e.ClickedItem.Text + ";";
                textBoxCc.Text = cc;
                textBoxCc.Focus();
                if (textBoxCc.Text.Length > 0) textBoxCc.Select(textBoxCc.Text.Length, 0);
            }
            if ((int)contextMenuStripArea.Tag == 3)
            {
                string bcc = textBoxBcc.Text;
                bcc = bcc.Trim();
                bcc = bcc.Trim(new char[] { ';' });
                bcc = bcc + ";" + e.ClickedItem.Text + ";";
                textBoxBcc.Text = bcc;
                textBoxBcc.Focus();
                if (textBoxBcc.Text.Length > 0) textBoxBcc.Select(textBoxBcc.Text.Length, 0);
            }
            if ((int)contextMenuStripArea.Tag == 4)
            {
                string subj = textBoxEmailSubj.Text;
                // The subject gets the token appended directly, with no separator, because it is
                // free text rather than an address list.
                subj += e.ClickedItem.Text;
                textBoxEmailSubj.Text = subj;
                textBoxEmailSubj.Focus();
                if (textBoxEmailSubj.Text.Length > 0) textBoxEmailSubj.Select(textBoxEmailSubj.Text.Length, 0);
            }
            if ((int)contextMenuStripArea.Tag == 5)
            {
                // The body token is passed to the HTML editor's InsertText, which places it in the
                // editor's content.
                winFormHtmlEditorBody.Content.InsertText(e.ClickedItem.Text);
                winFormHtmlEditorBody.Focus();
            }
        }


        /// <summary>
        /// Returns the field in tab Fields.
        /// </summary>
        public BrimelorField GetBrimelorField()
        {
            // Returns null when no field is selected, so callers must check for null.
            if (listBoxFields.SelectedIndex >= 0)
            {
                return (BrimelorField)listBoxFields.Items[listBoxFields.SelectedIndex];
            }
            return null;
        }
        /// <summary>
        /// Get a field from the list by name.
        /// </summary>
        public BrimelorField GetBrimelorField(string name)
        {
            // This lookup is exact and case-sensitive, unlike the duplicate checks in
            // buttonAddField_Click and textBoxField_TextChanged, which ignore case.
            foreach (BrimelorField field in listBoxFields.Items)
            {
                if (field.Name == name)
                {
                    return field;
                }
            }
            return null;
        }
        /// <summary>
        /// Get the list of fields
        /// </summary>
        public List<string> GetBrimelorFields()
        {
            // Names are returned in list order, which the move buttons can change.
            List<string> ret = new List<string>();
            foreach (BrimelorField field in listBoxFields.Items)
            {
                ret.Add(field.Name);
            }
            return ret;
        }

        private void conditionsEditor1_Dirty()
        {
            SetDirty();
        }

        private void checkBoxSkip_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        private void checkBoxToler_CheckedChanged(object sender, EventArgs e)
        {
            labelToler.Enabled = checkBoxToler.Checked;
            numericUpDownTolerance.Enabled = checkBoxToler.Checked;
            SetDirty();
        }

        private void checkBoxMerge_CheckedChanged(object sender, EventArgs e)
        {
            // The button and its border colour are synced before the disableCheckEvent test, so
            // they match the check box even when it is set by loading code.
            buttonMerge.Enabled = checkBoxMerge.Checked;
            buttonMerge.FlatAppearance.BorderColor = checkBoxMerge.Checked ? Color.Black : Color.Silver;
            // When code sets the check box, the merge dialog is not opened and nothing is marked
            // dirty.
            if (disableCheckEvent)
            {
                return;
            }
            if (checkBoxMerge.Checked)
            {
                EditMerge();
            }
            else
            {
                // Unchecking merge clears only the split setting; the rest of mergeResult is kept.
                mergeResult.Split = "";
            }
            SetDirty();
        }

        private void EditMerge()
        {
            // The dialog is offered every field's display text plus the page-number token, sorted
            // with the default string comparer.
            List<string> fields = new List<string>();
            foreach (object o in listBoxFields.Items)
            {
                fields.Add(o.ToString());
            }
            fields.Add("%PAGENUMBER%");
            fields.Sort();
            using (MergeDefinition def = new MergeDefinition(fields.ToArray()))
            {
                // The dialog starts from the current settings, and mergeResult is replaced only on
                // OK.
                def.MergeSettings = mergeResult;
                if (def.ShowDialog() == DialogResult.OK)
                {
                    mergeResult = def.MergeSettings;
                    SetDirty();
                }
            }
        }

        private void buttonMerge_Click(object sender, EventArgs e)
        {
            EditMerge();
        }


        private void checkBoxStop_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }




        // stationeries
        private void buttonAddStationery_Click(object sender, EventArgs e)
        {
            DataGridViewRow dgvrow = new DataGridViewRow();
            dgvrow.CreateCells(dataGridViewStationeries);
            // Each grid row carries its MultiStationery in Tag. The controls below the grid edit
            // that object, and cell 0 mirrors its file path.
            dgvrow.Tag = new MultiStationery();
            int rowIndex = dataGridViewStationeries.Rows.Add(dgvrow);
            // Selecting the new row raises the selection handler, which shows the blank stationery
            // in the editing controls.
            dataGridViewStationeries.Rows[rowIndex].Selected = true;
            SetDirty();
        }

        private void radioButtonSingleStationery_CheckedChanged(object sender, EventArgs e)
        {
            EnablePanels();
            SetDirty();
        }

        private void EnablePanels()
        {
            // Exactly one of the single and multiple stationery panels is usable, following the
            // radio buttons.
            panelSingle.Enabled = radioButtonSingleStationery.Checked;
            panelMulti.Enabled = radioButtonMultiStationery.Checked;
        }

        private void radioButtonMultiStationery_CheckedChanged(object sender, EventArgs e)
        {
            EnablePanels();
            SetDirty();
        }

        /// <summary>
        /// Selected Row changed so we present the new info.
        /// </summary>
        private void ShowMulti()
        {
            if (dataGridViewStationeries.SelectedRows.Count > 0)
            {
                // allowMultiUpdate is cleared while the controls are filled from the row.
                // Otherwise setting the path first would run UpdateMulti and write the previous
                // row's condition, mode and type into this row.
                allowMultiUpdate = false;
                MultiStationery ms = (MultiStationery)dataGridViewStationeries.SelectedRows[0].Tag;
                textBoxMultiPath.Text = ms.FilePath;
                // The condition combo is cleared first and then matched by item text. A condition
                // not found among the items leaves it at -1, and the next UpdateMulti stores an
                // empty condition.
                comboBoxStationeryField.SelectedIndex = -1;
                for (int i = 0; i < comboBoxStationeryField.Items.Count; i++)
                {
                    if (comboBoxStationeryField.Items[i].ToString() == ms.Condition)
                    {
                        comboBoxStationeryField.SelectedIndex = i;
                        break;
                    }
                }
                textBoxStationeryValue.Text = ms.Value;
                // The mode is shown by index, so the combo's item order must match the numeric
                // values of modeEnum.
                comboBoxStationeryMode.SelectedIndex = (int)ms.Mode;
                // Any type other than UnderlayPDF is shown as overlay.
                if (ms.Overlay == MultiStationery.typeEnum.UnderlayPDF)
                {
                    radioButtonTypeUnderlay.Checked = true;
                }
                else
                {
                    radioButtonTypeOverlay.Checked = true;
                }
                allowMultiUpdate = true;
            }
            else
            {
                ClearMulti();
            }
        }

        private void dataGridViewStationaries_SelectionChanged(object sender, EventArgs e)
        {
            // The row panel and the delete button are usable only while a row is selected. With no
            // selection, ShowMulti clears the editing controls.
            panelRow.Enabled = buttonDeleteStationery.Enabled = dataGridViewStationeries.SelectedRows.Count > 0;
            ShowMulti();
            textBoxMultiPath.Focus();
        }

        private void ClearMulti()
        {
            // The flag stops the change handlers from writing the blank values into a row while
            // the controls are reset.
            allowMultiUpdate = false;
            textBoxMultiPath.Text = "";
            textBoxStationeryValue.Text = "";
            comboBoxStationeryMode.SelectedIndex = 0;
            radioButtonTypeUnderlay.Checked = true;
            allowMultiUpdate = true;
        }

        private void buttonDeleteStationery_Click(object sender, EventArgs e)
        {
            if (dataGridViewStationeries.SelectedRows.Count > 0)
            {
                // Removing the selected row changes the selection, which refreshes or clears the
                // editing controls.
                dataGridViewStationeries.Rows.Remove(dataGridViewStationeries.SelectedRows[0]);
                SetDirty();
            }
        }

        private void buttonMultiPerc_Click(object sender, EventArgs e)
        {
            contextMenuStripSta.Items.Clear();
            foreach (object o in listBoxFields.Items)
            {
                contextMenuStripSta.Items.Add("%AREA-" + o + "%");
            }
            contextMenuStripSta.Show(buttonMultiPerc.PointToScreen(new Point(0, buttonIdx.Height)));
        }

        private void contextMenuStripSta_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The token replaces the current selection, or is inserted at the caret when nothing
            // is selected. Example: text "ab" with start 1 and length 1 becomes "a" + token. A
            // negative start is treated as the end of the text.
            int sel = textBoxMultiPath.SelectionStart;
            int len = textBoxMultiPath.SelectionLength;
            if (sel < 0)
            {
                sel = textBoxMultiPath.Text.Length;
                len = 0;
            }
            textBoxMultiPath.Text = textBoxMultiPath.Text.Substring(0, sel)
                + e.ClickedItem.Text
                + textBoxMultiPath.Text.Substring(sel + len);
            // The caret moves to just after the inserted token. Setting Text above also raises
            // textBoxMultiPath_TextChanged, which stores the path in the row when updates are
            // allowed.
            textBoxMultiPath.SelectionStart = sel + e.ClickedItem.Text.Length;
            textBoxMultiPath.Focus();
            SetDirty();
        }

        private void textBoxMultiPath_TextChanged(object sender, EventArgs e)
        {
            // Changes made by ShowMulti or ClearMulti are skipped; only user edits reach the
            // selected row.
            if (allowMultiUpdate)
            {
                UpdateMulti();
                SetDirty();
            }
        }

        /// <summary>
        /// Writes every editing control back into the selected row's MultiStationery, not only the
        /// control that changed, so the row always matches what is shown.
        /// </summary>
        private void UpdateMulti()
        {
            if (dataGridViewStationeries.SelectedRows.Count > 0)
            {
                // Cell 0 is the visible copy of the path; the row's Tag object keeps the same
                // value.
                dataGridViewStationeries.SelectedRows[0].Cells[0].Value = textBoxMultiPath.Text;
                MultiStationery ms = (MultiStationery)dataGridViewStationeries.SelectedRows[0].Tag;
                ms.FilePath = textBoxMultiPath.Text;
                if (comboBoxStationeryField.SelectedIndex >= 0)
                {
                    ms.Condition = comboBoxStationeryField.SelectedItem.ToString();
                }
                else
                {
                    // With no field chosen the condition is stored as an empty string.
                    ms.Condition = "";
                }
                ms.Value = textBoxStationeryValue.Text;
                // The combo index becomes the mode value, the reverse of the cast in ShowMulti.
                ms.Mode = (MultiStationery.modeEnum)comboBoxStationeryMode.SelectedIndex;
                ms.Overlay = radioButtonTypeUnderlay.Checked ? MultiStationery.typeEnum.UnderlayPDF : MultiStationery.typeEnum.OverlayPDF;
            }
        }

        private void textBoxMultiPath_EnabledChanged(object sender, EventArgs e)
        {
            // When the path box is disabled, for example because its panel is disabled, the
            // editing controls are blanked without touching any row.
            if (!textBoxMultiPath.Enabled)
            {
                ClearMulti();
            }
        }

        private void dataGridViewStationaries_EnabledChanged(object sender, EventArgs e)
        {
            if (!dataGridViewStationeries.Enabled)
            {
                // Clearing the selection raises the selection handler, which disables the row
                // panel and clears the editing controls.
                dataGridViewStationeries.ClearSelection();
            }
        }

        private void comboBoxStationeryField_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The same guard as the path box: only user changes to the condition are written to
            // the selected row.
            if (allowMultiUpdate)
            {
                UpdateMulti();
                SetDirty();
            }
        }

        private void comboBoxStationeryMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (allowMultiUpdate)
            {
                UpdateMulti();
                SetDirty();
            }
        }

        private void radioButtonTypeUnderlay_CheckedChanged(object sender, EventArgs e)
        {
            if (allowMultiUpdate)
            {
                UpdateMulti();
                SetDirty();
            }
        }

        private void radioButtonTypeOverlay_CheckedChanged(object sender, EventArgs e)
        {
            if (allowMultiUpdate)
            {
                UpdateMulti();
                SetDirty();
            }
        }


    }
}
