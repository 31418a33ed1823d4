/*
 * Modal dialog that edits the PDF/A-3 attachment settings of one renteBexFolder. OnLoad copies the
 * folder's values into the controls, the CheckedChanged handlers enable or disable panels to
 * match, and BtnOk_Click copies everything back and closes with OK, so Cancel leaves the folder
 * untouched. The attached-file list lives in a ListView and is stored on the folder as one
 * pipe-separated string of name/description pairs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using NETCommon;

namespace renteBex.UI
{
    public partial class AttsForm : Form
    {
        /// <summary>
        /// False until OnLoad finishes, so selection events raised while the list is filled are
        /// ignored.
        /// </summary>
        bool loaded = false;
        Core.renteBexFolder folder = null;

        /// <summary>
        /// Sets up a modal editor over the PDF/A-3 attachment settings of one renteBexFolder. The
        /// settings are written back only when OK is pressed.
        /// </summary>
        public AttsForm(Core.renteBexFolder folder)
        {
            InitializeComponent();
            this.folder = folder;
            // Panels start disabled; the CheckedChanged handlers enable them once OnLoad sets the
            // checkboxes.
            panelPredefinedFolder.Enabled = false;
            panelAttachFiles.Enabled = false;
            panelAttachments.Enabled = false;

            // This fires rFolderAndFilter_CheckedChanged, which enables panelPredefinedFolder,
            // though its parent panelAttachments stays disabled until chkPdfAtt is checked.
            rFolderAndFilter.Checked = true;

            this.AcceptButton = btnOk;
            this.CancelButton = btnCancel;
            // With None, OK does not close the form by itself; BtnOk_Click sets DialogResult.OK
            // after copying the values.
            btnOk.DialogResult = DialogResult.None;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnOk.Click += new EventHandler(BtnOk_Click);

            listFiles.SelectedIndexChanged += new EventHandler(ListFiles_SelectedIndexChanged);
        }

        void ListFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!loaded)
                return;
            ListView.SelectedListViewItemCollection items = listFiles.SelectedItems;
            if (items.Count == 0)
            {
                txtDescription.Text = txtFileName.Text = "";
                return;
            }
            // Fills the edit boxes from the selected row so that btnPlus can then overwrite that
            // row.
            txtDescription.Text = items[0].SubItems[1].Text;
            txtFileName.Text = items[0].Text;
        }

        void BtnOk_Click(object sender, EventArgs e)
        {
            Core.renteBexFolder f = folder;
            f.PdfA3AttachmentsEnable = chkPdfAtt.Checked;
            // Maps the radios to 1 for folder-and-filter and 2 for listed files; any other state
            // falls back to 1, as OnLoad does.
            if (rFolderAndFilter.Checked)
                f.PdfA3AttachmentsSelectType = 1;
            else if (rAttachFiles.Checked)
                f.PdfA3AttachmentsSelectType = 2;
            else
                f.PdfA3AttachmentsSelectType = 1;
            f.PdfA3AttachmentsFolder = txtFolder.Text.Trim();
            f.PdfA3AttachmentsExtFilter = txtExtFilter.Text.Trim();
            f.PdfA3AttachmentsFolderSilent = true;
            f.PdfA3AttachmentsDelete1 = chkDeleteEmbeddedFiles1.Checked;
            f.PdfA3AttachmentsDelete2 = chkDeleteEmbeddedFiles2.Checked;
            f.PdfA3AttachmentsExtFilterEnabled = chkExtFilter.Checked;
            if (f.PdfA3AttachmentsSelectType == 1)
            {
                if (string.IsNullOrEmpty(f.PdfA3AttachmentsExtFilter) && f.PdfA3AttachmentsExtFilterEnabled)
                {
                    f.PdfA3AttachmentsExtFilter = "";
                }
            }
            string files = "";
            foreach (ListViewItem item in listFiles.Items)
            {
                // For rows ("a.xml","Invoice") and ("b.txt","") the result is
                // "a.xml|Invoice|b.txt||", with a trailing pipe.
                files = files + item.Text + "|" + item.SubItems[1].Text + "|";
            }
            f.PdfA3AttachmentsFiles = files;
            f.PdfA3Zip = chkZipAttachments.Checked;
            f.PdfA3ZipNoUseFolder = chkDoNotUseFolderZip.Checked;
            f.PdfA3ZipFileName = txtZipName.Text.Trim();
            // Zipping is turned off when no zip name was given.
            if (f.PdfA3Zip && string.IsNullOrEmpty(f.PdfA3ZipFileName))
            {
                f.PdfA3Zip = false;
            }
            DialogResult = DialogResult.OK;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Core.renteBexFolder f = folder;
            chkPdfAtt.Checked = f.PdfA3AttachmentsEnable;
            switch (f.PdfA3AttachmentsSelectType)
            {
                case 1:
                    rFolderAndFilter.Checked = true;
                    rAttachFiles.Checked = false;
                    break;
                case 2:
                    rFolderAndFilter.Checked = false;
                    rAttachFiles.Checked = true;
                    break;
                default:
                    rFolderAndFilter.Checked = true;
                    rAttachFiles.Checked = false;
                    break;
            }
            txtFolder.Text = f.PdfA3AttachmentsFolder;
            txtExtFilter.Text = f.PdfA3AttachmentsExtFilter;
            chkDeleteEmbeddedFiles1.Checked = f.PdfA3AttachmentsDelete1;
            chkDeleteEmbeddedFiles2.Checked = f.PdfA3AttachmentsDelete2;
            chkExtFilter.Checked = f.PdfA3AttachmentsExtFilterEnabled;
            if (!string.IsNullOrEmpty(f.PdfA3AttachmentsFiles))
            {
                // Splitting "a.xml|Invoice|" gives ["a.xml","Invoice",""]; stepping by two adds
                // a.xml at i=0 and skips the empty entry at i=2.
                string[] ar = f.PdfA3AttachmentsFiles.Split('|');
                if (ar.Length >= 2)
                {
                    for(int i = 0; i < ar.Length; i += 2)
                    {
                        if (!string.IsNullOrEmpty(ar[i]))
                        {
                            listFiles.Items.Add(ar[i]).SubItems.Add(ar[i + 1]);
                        }
                    }
                }
            }
            chkZipAttachments.Checked = f.PdfA3Zip;
            chkDoNotUseFolderZip.Checked = f.PdfA3ZipNoUseFolder;
            txtZipName.Text = f.PdfA3ZipFileName;

            // Set last, so ListFiles_SelectedIndexChanged only reacts to user changes.
            loaded = true;
        }

        private void chkPdfAtt_CheckedChanged(object sender, EventArgs e)
        {
            // This one checkbox gates every attachment control below it.
            panelAttachments.Enabled = chkPdfAtt.Checked;
        }

        /// <summary>
        /// Each radio handler recomputes both panels from both radios, so whichever radio fires,
        /// exactly the panel of the checked radio is enabled.
        /// </summary>
        private void rSelectAtts_CheckedChanged(object sender, EventArgs e)
        {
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
            panelZip.Enabled = chkZipAttachments.Checked;
        }

        private void chkExtFilter_CheckedChanged(object sender, EventArgs e)
        {
            txtExtFilter.Enabled = chkExtFilter.Checked;
        }

        /// <summary>
        /// An empty name is ignored. With a row selected, that row is overwritten and deselected;
        /// otherwise a new row is appended, with no duplicate check.
        /// </summary>
        private void btnPlus_Click(object sender, EventArgs e)
        {
            string fileName = txtFileName.Text.Trim();
            string description = txtDescription.Text.Trim();
            if (string.IsNullOrEmpty(fileName))
                return;
            ListView.SelectedListViewItemCollection items = listFiles.SelectedItems;
            if (items.Count == 0)
            {
                listFiles.Items.Add(fileName).SubItems.Add(description);
            }
            else
            {
                items[0].Text = fileName;
                items[0].SubItems[1].Text = description;
                listFiles.SelectedItems.Clear();
            }
            txtFileName.Text = txtDescription.Text = "";
        }

        private void btnMinus_Click(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection items = listFiles.SelectedItems;
            if (items.Count == 0)
                return;
            // MultiSelect is off, so at most one row is selected and removed.
            listFiles.Items.Remove(items[0]);
        }

        private void fileFolderBrowserExtension1_FileFolderSelected(object sender, EventArgs e)
        {
            try
            {
                // After a file is picked, the description defaults to its name part, e.g.
                // "C:\docs\a.xml" gives "a.xml"; if that throws, the description is cleared.
                txtDescription.Text = Path.GetFileName(txtFileName.Text);
            }
            catch
            {
                txtDescription.Text = "";
            }
        }
    }
}
