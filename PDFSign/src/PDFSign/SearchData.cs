/*
 * A plain holder for one search setup, kept in public mutable fields: a text, page numbers, a
 * rectangle, an on/off flag and an X/Y offset.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using Vintasoft.Imaging.Pdf;
using Vintasoft.Imaging.Pdf.UI.TextMarkup;
using Vintasoft.Imaging.Pdf.Tree;
using Vintasoft.Imaging.Pdf.Writer;
using System.Windows.Forms;
using Vintasoft.Imaging.Pdf.Tree.InteractiveForms;
using Vintasoft.Imaging.Pdf.UI.InteractiveForms;
using Vintasoft.Imaging.Pdf.Tree.Content.Text;
using Vintasoft.Imaging.Pdf.Tree.Content;


namespace PDFSign
{
    public class SearchData
    {
        public String Text = "";
        /// <summary>
        /// A new instance starts with no pages, an empty Rect and Enabled false.
        /// </summary>
        public List<int> Pages = new List<int>();
        public RectangleF Rect = RectangleF.Empty;
        public bool Enabled = false;
        public float OffsetX = 0;
        public float OffsetY = 0;

    }
}
