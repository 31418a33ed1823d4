/*
 * Declares two delegate types nested in TemplateControl, both returning void: DirtyDelegate takes
 * no arguments and OpenLayoutDelegate takes a single layout string.
 */
using System.Windows.Forms;
using Vintasoft.Imaging;
using Vintasoft.Imaging.Pdf;
using Vintasoft.Imaging.Pdf.Drawing.Displayable;
using Vintasoft.Imaging.Pdf.Drawing.Displayable.Wpf;
using Vintasoft.Imaging.Pdf.Tree;
using Vintasoft.Imaging.Pdf.Drawing.DisplayableObjects.Serializable;
using Vintasoft.Imaging.Pdf.Tree.DigitalSignatures;
using Vintasoft.Imaging.Pdf.UI;
using System.Drawing.Drawing2D;
using Vintasoft.Barcode;
using Article;
using WinHTMLEditor;

namespace PDFmdx
{
    /// <summary>
    /// Component for editing a PDF template.
    /// </summary>
    public partial class TemplateControl : UserControl
    {
        public delegate void DirtyDelegate();
        public delegate void OpenLayoutDelegate(string layout);
    }
}
