using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace renteBex.UI
{
	/// <summary>
	/// Shows a processed preview of a document; its caption names the original file and the
	/// stationery it was previewed with.
	/// </summary>
	public class PdfViewerForm : Form
	{
		private renteBex.Core.UI.PdfViewerControl pdfViewer;

		private PdfViewerForm(string previewFile, string filePath, string formName, string subtype)
		{
			pdfViewer = new renteBex.Core.UI.PdfViewerControl { Dock = DockStyle.Fill };
			pdfViewer.ConfigureContextMenu();
			Controls.Add(pdfViewer);
			Size = new Size(700, 900);
			StartPosition = FormStartPosition.CenterScreen;
			Text = Path.GetFileName(filePath) + (string.IsNullOrEmpty(formName) ? "" : " - " + formName + (string.IsNullOrEmpty(subtype) ? "" : " " + subtype));
			pdfViewer.OpenDocument(previewFile);
		}

		public static void ViewPdf(string previewFile, string filePath, string formName, string subtype)
		{
			using (PdfViewerForm frm = new PdfViewerForm(previewFile, filePath, formName, subtype))
			{
				frm.ShowDialog();
			}
		}
	}
}
