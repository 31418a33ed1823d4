/*
 * Edits the settings of an Attachments action. LoadFrom copies the action's properties into the
 * radio buttons, check boxes, text boxes and file list, and SaveTo writes the current control
 * state back with a few corrections. Three radio buttons choose where attachments come from, and
 * their handlers enable only the panel for the chosen mode. The file list is stored on the action
 * as one pipe-separated string of name and description pairs. When the message box caption matches
 * the server name, silent mode is forced on and the specific-attachment mode is replaced by folder
 * mode, both when loading and when saving.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NETCommon.UI.Utils;

namespace renteBex.Actions.Attachments
{
    public partial class SettingsControl : UserControl
    {
        /// <summary>
        /// The Attachments object last passed to LoadFrom or SaveTo; the parameterless
        /// ProcessDisabledOptions reads it.
        /// </summary>
        private Attachments action;

        public SettingsControl()
        {
            InitializeComponent();			
		}

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // A visibility change drops any row selection, so the next btnPlus click appends a new
            // row instead of overwriting a stale one.
            listFiles.SelectedItems.Clear();
        }

        internal void ClearAttFields()
        {
            // Clearing the selection first ensures the emptied fields are not tied to a row that
            // btnPlus would then overwrite.
            listFiles.SelectedItems.Clear();
            txtFileName.Text = txtDescription.Text = "";
        }

        private void ProcessDisabledOptions()
        {
            // The overload is called only after LoadFrom or SaveTo has set an action.
            if (action != null)
            {
                ProcessDisabledOptions(action);
            }
        }

        private void ProcessDisabledOptions(Attachments a)
        {
        }

        /// <summary>
        /// Stays false while LoadFrom fills the controls, so listFiles_SelectedIndexChanged ignores
        /// selection events raised during loading.
        /// </summary>
        bool loaded = false;
        internal bool IsServerInstallation
        {
            // Both sides are lowercased, so the caption check ignores case.
            get { return NETCommon.UI.Utils.AppMessageBox.Caption.ToLower() == ("renteBex.NET Server").ToLower(); }
        }

        internal void LoadFrom(Attachments a)
        {
            loaded = false;
            try
            {
                action = a;

                // A stored value outside the three cases leaves the radio buttons in whatever
                // state they already had.
                switch (a.PdfA3AttachmentsSelectType)
                {
                    case (int)AttachmentsSelectType.SelectSpecificAttachment:
                        rSelectAtts.Checked = true;
                        rFolderAndFilter.Checked = false;
                        rAttachFiles.Checked = false;
                        break;
                    case (int)AttachmentsSelectType.SelectAllInFolderWFilter:
                        rFolderAndFilter.Checked = true;
                        rSelectAtts.Checked = false;
                        rAttachFiles.Checked = false;
                        break;
                    case (int)AttachmentsSelectType.SelectAttachmentsFromDocument:
                        rSelectAtts.Checked = false;
                        rFolderAndFilter.Checked = false;
                        rAttachFiles.Checked = true;
                        break;
                }

                txtFolder.Text = a.PdfA3AttachmentsFolder;
                txtExtFilter.Text = a.PdfA3AttachmentsExtFilter;
                chkSilent.Checked = a.PdfA3AttachmentsFolderSilent;
                chkDeleteEmbeddedFiles1.Checked = a.PdfA3AttachmentsDelete1;
                chkDeleteEmbeddedFiles2.Checked = a.PdfA3AttachmentsDelete2;
                chkExtFilter.Checked = a.PdfA3AttachmentsExtFilterEnabled;

                if (!String.IsNullOrEmpty(a.PdfA3AttachmentsFiles))
                {
                    // SaveTo writes "a.pdf|Invoice|b.xml|Data|", which splits into five parts; the
                    // loop visits indexes 0, 2 and 4, and the empty part at index 4 is skipped, so
                    // the trailing separator adds no row.
                    string[] s1 = a.PdfA3AttachmentsFiles.Split('|');
                    if (s1.Length >= 2)
                    {
                        for (int i = 0; i < s1.Length; i += 2)
                        {
                            if (!String.IsNullOrEmpty(s1[i]))
                                listFiles.Items.Add(s1[i]).SubItems.Add(s1[i + 1]);
                        }
                    }
                }

                chkZipAttachments.Checked = a.PdfA3Zip;
                chkDoNotUseFolderZip.Checked = a.PdfA3ZipNoUseFolder;
                txtZipName.Text = a.PdfA3ZipFileName;

                // Server mode disables the silent option and checks it, disables the
                // specific-attachment option, and moves a selected specific-attachment mode to
                // folder mode.
                if (IsServerInstallation)
                {
                    chkSilent.Enabled = false;
                    chkSilent.Checked = true;
                    rSelectAtts.Enabled = false;
                    if (rSelectAtts.Checked)
                    {
                        rSelectAtts.Checked = false;
                        rFolderAndFilter.Checked = true;
                    }
                    rSelectAtts.Enabled = false;
                }
                           
                loaded = true;

                ProcessDisabledOptions(a);

            }
            finally
            {
                // Set again in finally so that list selection handling resumes even if loading
                // throws.
                loaded = true;
            }
        }

        internal void SaveTo(Attachments a)
        {
            action = a;

            // If no radio button is checked, the code falls back to the specific-attachment mode.
            if (rSelectAtts.Checked)
            {
                a.PdfA3AttachmentsSelectType = (int)AttachmentsSelectType.SelectSpecificAttachment;
            }
            else if (rFolderAndFilter.Checked)
            {
                a.PdfA3AttachmentsSelectType = (int)AttachmentsSelectType.SelectAllInFolderWFilter;
            }
            else if (rAttachFiles.Checked)
            {
                a.PdfA3AttachmentsSelectType = (int)AttachmentsSelectType.SelectAttachmentsFromDocument;
            }
            else
            {
                a.PdfA3AttachmentsSelectType = (int)AttachmentsSelectType.SelectSpecificAttachment;
            }
            a.PdfA3AttachmentsFolder = txtFolder.Text.Trim();
            a.PdfA3AttachmentsExtFilter = txtExtFilter.Text.Trim();
            a.PdfA3AttachmentsFolderSilent = chkSilent.Checked;
            a.PdfA3AttachmentsDelete1 = chkDeleteEmbeddedFiles1.Checked;
            a.PdfA3AttachmentsDelete2 = chkDeleteEmbeddedFiles2.Checked;
            a.PdfA3AttachmentsExtFilterEnabled = chkExtFilter.Checked;

            if (a.PdfA3AttachmentsSelectType == (int)AttachmentsSelectType.SelectAllInFolderWFilter && String.IsNullOrEmpty(a.PdfA3AttachmentsExtFilter) && a.PdfA3AttachmentsExtFilterEnabled)
            {
                a.PdfA3AttachmentsExtFilter = "";
            }

            string s = "";
            // Each row appends "name|description|", so rows (a, x) and (b, y) give "a|x|b|y|", and
            // an empty list gives "".
            foreach (ListViewItem item in listFiles.Items)
			{
                s += item.Text + "|" + item.SubItems[1].Text + "|";
			}
            a.PdfA3AttachmentsFiles = s;

            a.PdfA3Zip = chkZipAttachments.Checked;
            a.PdfA3ZipNoUseFolder = chkDoNotUseFolderZip.Checked;
            a.PdfA3ZipFileName = txtZipName.Text.Trim();

            // Zipping is switched off when no zip file name is given, so a saved action never has
            // zipping on with an empty name.
            if (a.PdfA3Zip && String.IsNullOrEmpty(a.PdfA3ZipFileName))
            {
                a.PdfA3Zip = false;
            }

            // These overrides run after the control values are copied, so on a server they take
            // effect whatever the user selected.
            if(IsServerInstallation)
            {
                a.PdfA3AttachmentsFolderSilent=true;
                if (a.PdfA3AttachmentsSelectType == (int)AttachmentsSelectType.SelectSpecificAttachment)
                {
                    a.PdfA3AttachmentsSelectType = (int)AttachmentsSelectType.SelectAllInFolderWFilter;
                }
                rSelectAtts.Enabled = false;
            }
        }

        private void listFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // If nothing is selected, both edit fields are cleared; otherwise they are filled from
            // the first selected row.
            if (!loaded) return;
            ListView.SelectedListViewItemCollection c=listFiles.SelectedItems;
            if(c.Count==0)
            {
                txtDescription.Text = txtFileName.Text = "";
                return;
            }
            txtDescription.Text = c[0].SubItems[1].Text;
            txtFileName.Text = c[0].Text;
        }

        private void rSelectAtts_CheckedChanged(object sender, EventArgs e)
        {
            // All three radio handlers recompute both panels from the current radio states,
            // because switching fires CheckedChanged on both the button being cleared and the
            // button being set. Choosing rSelectAtts disables both panels.
            panelPredefinedFolder.Enabled = rFolderAndFilter.Checked;
            panelAttachFiles.Enabled = rAttachFiles.Checked;
        }

        private void rFolderAndFilter_CheckedChanged(object sender, EventArgs e)
        {
            panelPredefinedFolder.Enabled = rFolderAndFilter.Checked;
            panelAttachFiles.Enabled = rAttachFiles.Checked;
        }

        private void rAttachFiles_CheckedChanged(object sender, EventArgs e)
        {
            panelPredefinedFolder.Enabled = rFolderAndFilter.Checked;
            panelAttachFiles.Enabled = rAttachFiles.Checked;
        }

        private void chkZipAttachments_CheckedChanged(object sender, EventArgs e)
        {
            // The zip name and folder options can be edited only while zipping is checked.
            panelZip.Enabled=chkZipAttachments.Checked;
        }

        private void chkExtFilter_CheckedChanged(object sender, EventArgs e)
        {
            txtExtFilter.Enabled = chkExtFilter.Checked;
        }

        private void btnPlus_Click(object sender, EventArgs e)
        {
            string filename = txtFileName.Text.Trim();
            string descr = txtDescription.Text.Trim();

            // A blank file name after trimming does nothing, so empty rows are never added.
            if (String.IsNullOrEmpty(filename)) return;

            ListView.SelectedListViewItemCollection ls=listFiles.SelectedItems;

            // With no row selected a new row is appended; otherwise the selected row is edited in
            // place and then deselected.
            if (ls.Count == 0)
            {
                listFiles.Items.Add(filename).SubItems.Add(descr);
            }
            else
            {
                var l = ls[0];
                l.Text = filename;
                l.SubItems[1].Text=descr;
                listFiles.SelectedItems.Clear();
            }

            // Clears the edit fields for the next entry.
            txtFileName.Text = txtDescription.Text = "";
        }

        private void btnMinus_Click(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection ls = listFiles.SelectedItems;
            // MultiSelect is off, so at most one row is selected and removed.
            if (ls.Count == 0) return;
            listFiles.Items.Remove(ls[0]);
        }

        private void fileFolderBrowserExtension1_FileFolderSelected(object sender, EventArgs e)
        {
            try
            {
                // After the browser fills txtFileName, the description defaults to the name part
                // of the path, for example "C:\docs\report.pdf" gives "report.pdf"; if GetFileName
                // throws, the description is left empty.
                txtDescription.Text = System.IO.Path.GetFileName(txtFileName.Text);
            }
            catch
            {
                txtDescription.Text = "";
            }
        }
    }
}
