/*
 * Edits the PDF/A-3 attachment settings in Application.Current.Config as a modal dialog. OnLoad
 * copies each config value into the controls, parses the stored file list into listFiles, and then
 * sets loaded so selection events begin filling the edit boxes. The CheckedChanged handlers enable
 * only the panels that match the chosen mode and options. BtnOk_Click writes the controls back
 * into the same config object and then sets DialogResult to OK; within this form, the config
 * changes only there.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using renteBex.Core;

namespace renteBex.UI
{
    public partial class AttsForm : Form
    {
        /// <summary>
        /// Stays false until OnLoad has filled the controls, and until then
        /// ListFiles_SelectedIndexChanged returns at once.
        /// </summary>
        private bool loaded = false;

        public AttsForm()
        {
            InitializeComponent();
            // All panels start disabled and are enabled by the CheckedChanged handlers when OnLoad
            // sets the boxes. panelAttachments stays disabled if the attachment option loads
            // unchecked, because then no change event fires.
            panelPredefinedFolder.Enabled = false;
            panelAttachFiles.Enabled = false;
            panelAttachments.Enabled = false;
            rSelectAtts.Checked = true;

            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            // None stops the OK button from closing the form by itself, so BtnOk_Click can write
            // the config first and then close by setting DialogResult.
            btnOk.DialogResult = DialogResult.None;
            btnCancel.DialogResult = DialogResult.Cancel;

            btnOk.Click += new EventHandler(BtnOk_Click);
            listFiles.SelectedIndexChanged +=new EventHandler(ListFiles_SelectedIndexChanged);
        }

        private void ListFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!loaded) return;
            var selection = listFiles.SelectedItems;
            // Picking a row copies its name and description into the edit boxes, so btnPlus_Click
            // can overwrite that row. Losing the selection clears the boxes.
            if (selection.Count == 0)
            {
                txtDescription.Text = txtFileName.Text = "";
            }
            else
            {
                txtDescription.Text = selection[0].SubItems[1].Text;
                txtFileName.Text = selection[0].Text;
            }
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            renteBexConfig c = renteBex.Core.Application.Current.Config;

            c.PdfA3AttachmentsEnable = this.chkPdfAtt.Checked;
            // Maps rSelectAtts to 0, rFolderAndFilter to 1 and rAttachFiles to 2, and falls back
            // to 0 when none is checked.
            if (rSelectAtts.Checked) c.PdfA3AttachmentsSelectType = 0;
            else if (rFolderAndFilter.Checked)  c.PdfA3AttachmentsSelectType = 1;
            else if(rAttachFiles.Checked) c.PdfA3AttachmentsSelectType = 2;
            else c.PdfA3AttachmentsSelectType = 0;
            
            c.PdfA3AttachmentsFolder = txtFolder.Text.Trim();
            c.PdfA3AttachmentsExtFilter = txtExtFilter.Text.Trim();
            c.PdfA3AttachmentsFolderSilent = chkSilent.Checked;
            c.PdfA3AttachmentsDelete1 = chkDeleteEmbeddedFiles1.Checked;
            c.PdfA3AttachmentsDelete2 = chkDeleteEmbeddedFiles2.Checked;
            c.PdfA3AttachmentsExtFilterEnabled = this.chkExtFilter.Checked;

            if (c.PdfA3AttachmentsSelectType == 1)
            {
                if(string.IsNullOrEmpty(c.PdfA3AttachmentsExtFilter) && c.PdfA3AttachmentsExtFilterEnabled)
                {
                    c.PdfA3AttachmentsExtFilter = "";
                }
            }

            // Flattens the list into name|description| pairs. For example, rows (a.xml, Invoice)
            // and (b.txt, Notes) give a.xml|Invoice|b.txt|Notes|, the format that OnLoad splits
            // back.
            string buf = "";
            foreach (ListViewItem v in listFiles.Items)
            {
                buf += v.Text + "|" + v.SubItems[1].Text + "|";
            }
            c.PdfA3AttachmentsFiles = buf;

            c.PdfA3Zip = chkZipAttachments.Checked;
            c.PdfA3ZipNoUseFolder = chkDoNotUseFolderZip.Checked;
            c.PdfA3ZipFileName = txtZipName.Text.Trim();

            // Zipping is switched off when no zip file name is given.
            if (c.PdfA3Zip && string.IsNullOrEmpty(c.PdfA3ZipFileName))
            {
                c.PdfA3Zip = false;
            }

            this.DialogResult = DialogResult.OK;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            renteBexConfig c = renteBex.Core.Application.Current.Config;
            chkPdfAtt.Checked = c.PdfA3AttachmentsEnable;
            // The constructor already checked rSelectAtts, so a stored value outside 0 to 2 leaves
            // that default.
            switch (c.PdfA3AttachmentsSelectType)
            {
                case 0:
                    rSelectAtts.Checked = true;
                    rFolderAndFilter.Checked = false;
                    rAttachFiles.Checked = false;
                    break;
                case 1:
                    rFolderAndFilter.Checked = true;
                    rSelectAtts.Checked = false;
                    rAttachFiles.Checked = false;
                    break;
                case 2:
                    rSelectAtts.Checked = false;
                    rFolderAndFilter.Checked = false;
                    rAttachFiles.Checked = true;
                    break;
            }

            txtFolder.Text = c.PdfA3AttachmentsFolder;
            txtExtFilter.Text = c.PdfA3AttachmentsExtFilter;
            chkSilent.Checked = c.PdfA3AttachmentsFolderSilent;
            chkDeleteEmbeddedFiles1.Checked = c.PdfA3AttachmentsDelete1;
            chkDeleteEmbeddedFiles2.Checked = c.PdfA3AttachmentsDelete2;
            chkExtFilter.Checked  = c.PdfA3AttachmentsExtFilterEnabled;

            if (!String.IsNullOrEmpty(c.PdfA3AttachmentsFiles))
            {
                // Reads name and description in pairs. The trailing separator written by
                // BtnOk_Click leaves an empty last element: a.xml|Invoice| splits into three
                // parts, and at i = 2 the empty part is skipped, so parts[i + 1] is not read past
                // the end.
                string[] parts = c.PdfA3AttachmentsFiles.Split('|');
                if (parts.Length >= 2)
                {
                    for (int i = 0; i < parts.Length; i += 2)
                    {
                        if (!String.IsNullOrEmpty(parts[i]))
                        {
                            listFiles.Items.Add(parts[i]).SubItems.Add(parts[i + 1]);
                        }
                    }
                }
            }

            chkZipAttachments.Checked = c.PdfA3Zip;
            chkDoNotUseFolderZip.Checked = c.PdfA3ZipNoUseFolder;
            txtZipName.Text = c.PdfA3ZipFileName;

            // Enables the selection handler only now that the controls hold the config values.
            loaded = true;
        }

        private void chkPdfAtt_CheckedChanged(object sender, EventArgs e)
        {
            panelAttachments.Enabled = chkPdfAtt.Checked;
        }

        private void rSelectAtts_CheckedChanged(object sender, EventArgs e)
        {
            // The three radio handlers share this body and read both relevant buttons, so the
            // panels end up right whichever button raised the event.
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

        private void btnPlus_Click(object sender, EventArgs e)
        {
            string name = txtFileName.Text.Trim();
            string descr = txtDescription.Text.Trim();
            // An empty name is ignored. With a row selected, that entry is edited in place instead
            // of a new one being added.
            if (string.IsNullOrEmpty(name)) return;
            var selection = listFiles.SelectedItems;
            if (selection.Count == 0)
            {
                listFiles.Items.Add(name).SubItems.Add(descr);
            }
            else
            {
                var item = selection[0];
                item.Text = name;
                item.SubItems[1].Text = descr;
                // Clearing the selection raises SelectedIndexChanged, which also empties the
                // boxes; the next line empties them in either case.
                listFiles.SelectedItems.Clear();
            }
            txtFileName.Text = txtDescription.Text = "";
        }

        private void btnMinus_Click(object sender, EventArgs e)
        {
            var selection = listFiles.SelectedItems;
            if (selection.Count == 0) return;

            // MultiSelect is false, so the first selected item is the only one.
            listFiles.Items.Remove(selection[0]);
        }

        private void fileFolderBrowserExtension1_FileFolderSelected(object sender, EventArgs e)
        {
            try
            {
                // Defaults the description to the chosen file's name without its folder, and
                // clears it if Path.GetFileName throws.
                txtDescription.Text = Path.GetFileName(txtFileName.Text);
            }
            catch
            {
                txtDescription.Text = "";
            }
        }
    }
}
