/*
 * Lets the user pick a PDF as a Stationery's alternate file, preview it, and accept or clear the
 * choice. The caller assigns Stat before showing the form. OnLoad fills the path box, opens the
 * file in a PdfViewerControl inside panelCont, and shows an ErrorProvider warning when the first
 * page reports rotation. Browsing, clearing and OK all work on the text in txtAltFilePath, and
 * only OK writes it back to Stat.
 */
using System;
using System.Windows.Forms;
using renteBex.Core;
using NETCommon.UI.Utils;
using renteBex.Core.UI;
using System.IO;
using System.Drawing.Drawing2D;
using System.Drawing;
using renteBex.Actions.Stationery.Properties;

namespace renteBex.Actions.Stationery
{
    public partial class AltStatForm : Form
    {
        private PdfViewerControl pdfViewer;

        public Stationery Stat { get; set; }

        public AltStatForm()
        {
            InitializeComponent();
            Stat = null;
            // Cancel closes the dialog through its DialogResult. OK has none, so btnOK_Click can
            // keep the form open when validation fails.
            btnCancel.DialogResult = DialogResult.Cancel;
            CancelButton = btnCancel;
            AcceptButton = btnOK;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pdfViewer = new PdfViewerControl();
            pdfViewer.Size = panelCont.Size;
            pdfViewer.Dock = DockStyle.Fill;
            panelCont.Controls.Add(pdfViewer);
            // Stat must be non-null here. A stationery without an alternate file leaves the box
            // empty and the viewer blank.
            if (Stat.HasAltFilePath())
            {
                txtAltFilePath.Text = Stat.AlternateFilePath;
                pdfViewer.OpenDocument(Stat.AlternateFilePath);
                if (GetIsRotated(Stat.AlternateFilePath))
                {
                    error.SetError(txtAltFilePath, Resources.strErrOrient);
                }
                else
                {
                    error.SetError(txtAltFilePath, "");
                }                
            }            
        }

        
        protected override void OnClosed(EventArgs e)
        {
            pdfViewer.CloseDocument();
            base.OnClosed(e);
        }
        
        
        private void fileFolderBrowserExtension1_FileFolderSelected(object sender, EventArgs e)
        {
            // Closing first means that a new pick which is empty or missing leaves no stale
            // preview.
            pdfViewer.CloseDocument();
            // The browser extension writes the chosen path into txtAltFilePath, so the path is
            // read from there.
            string filePath = txtAltFilePath.Text.Trim();
            if (!string.IsNullOrEmpty(filePath))
            {
                if (NETCommon.Shell.FileName.SafeFileExists(filePath))
                {
                    pdfViewer.OpenDocument(filePath);
                    if (GetIsRotated(filePath))
                    {
                        error.SetError(txtAltFilePath, Resources.strErrOrient);
                    }
                    else
                    { 
                        error.SetError(txtAltFilePath, "");
                    }
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            
            
            string filePath = txtAltFilePath.Text.Trim();
            if(!string.IsNullOrEmpty(filePath))
            {
                // An empty path passes and is stored as "", which removes the alternate file. A
                // non-empty path must exist, or the dialog stays open.
                if (!NETCommon.Shell.FileName.SafeFileExists(filePath))
                {
                    AppMessageBox.DisplayError("File not found!");
                    return;
                }
            }

            Stat.AlternateFilePath = filePath;
            DialogResult = DialogResult.OK;
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            pdfViewer.CloseDocument();            
            txtAltFilePath.Text = "";
            error.SetError(txtAltFilePath, "");
        }


        private bool GetIsRotated(string filePath)
        {
            bool rotated = false;
            GetStatSize(filePath, out rotated);            
            return rotated;
        }

        private SizeF GetStatSize(string filePath, out bool rotated)
        {
            rotated = false;
            try
            {
                using (PdfNET.PdfDocument document =
                    PdfNET.PdfDocument.Open(filePath, true))
                {
                    SizeF origSize = document.GetPageSizeMM(1);

                    SizeF rotSizeF = document.GetPageSizeMM(1, true);
                    // Page 1 is measured twice, the second time with true as the extra argument.
                    // Any difference in width or height counts as rotated, e.g. 210 x 297 against
                    // 297 x 210.
                    if (origSize.Width != rotSizeF.Width ||
                        origSize.Height != rotSizeF.Height)
                    {
                        rotated = true;
                    }

                    return origSize;
                }
            }
            catch
            {
                // Any failure to open or read the file gives an empty size with rotated still
                // false, so an unreadable file shows no orientation warning.
                return Size.Empty;
            }                    
        }
    }
}
