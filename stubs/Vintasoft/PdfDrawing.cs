// Stands in for the Vintasoft imaging SDK: drawing on a PDF page in page units (origin bottom
// left, Y up) through PDFsharp's XGraphics (origin top left, Y down).
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using PdfSharp.Drawing;
using Vintasoft.Imaging.Pdf.Content;
using Vintasoft.Imaging.Pdf.Tree;
using Vintasoft.Imaging.Pdf.Tree.Fonts;

namespace Vintasoft.Imaging.Pdf.Drawing
{
    public class PdfPen : IDisposable
    {
        public PdfPen(Color color) : this(color, 1)
        {
        }

        public PdfPen(Color color, float width)
        {
            Color = color;
            Width = width;
        }

        public Color Color { get; private set; }
        public float Width { get; private set; }

        internal XPen ToXPen()
        {
            return new XPen(XColor.FromArgb(Color.A, Color.R, Color.G, Color.B), Width);
        }

        public void Dispose()
        {
        }
    }

    public class PdfBrush
    {
        public PdfBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; private set; }

        internal XBrush ToXBrush()
        {
            return new XSolidBrush(XColor.FromArgb(Color.A, Color.R, Color.G, Color.B));
        }
    }

    public class PdfGraphics : IDisposable
    {
        readonly PdfPage page;
        readonly XGraphics g;
        readonly int rotate;
        readonly float height;
        readonly Matrix transform = new Matrix();
        TextRenderingMode mode = TextRenderingMode.Fill;
        PdfPen pen = new PdfPen(Color.Black);

        /// <summary>Draws in the unrotated page space: the page's Rotate is set aside while XGraphics starts.</summary>
        internal PdfGraphics(PdfPage page)
        {
            this.page = page;
            rotate = page.Inner.Rotate;
            page.Inner.Rotate = 0;
            g = XGraphics.FromPdfPage(page.Inner, XGraphicsPdfPageOptions.Append);
            height = page.Size.Height;
        }

        /// <summary>The current transform seen from XGraphics' flipped space.</summary>
        XGraphicsState Begin()
        {
            XGraphicsState state = g.Save();
            float[] m = transform.Elements;
            g.MultiplyTransform(new XMatrix(m[0], -m[1], -m[2], m[3], m[2] * height + m[4], height - m[3] * height - m[5]), XMatrixOrder.Prepend);
            return state;
        }

        XPoint Flip(PointF p)
        {
            return new XPoint(p.X, height - p.Y);
        }

        static XFont ToXFont(PdfFont font, float size)
        {
            // The text is drawn with a face looked up by name, always in regular style, and
            // PDFsharp adds its own font resource for it. For a font read from a document this
            // name is its /BaseFont, and the font's own program is not used, unlike the SDK, which
            // draws with the given PdfFont.
            return new XFont(font.FaceName ?? font.FontName, size, XFontStyleEx.Regular);
        }

        public void MultiplyTransform(AffineMatrix matrix)
        {
            transform.Multiply(matrix.Matrix, MatrixOrder.Prepend);
        }

        public void SetTextRenderingMode(TextRenderingMode renderingMode)
        {
            mode = renderingMode;
        }

        public void SetPen(PdfPen pen)
        {
            this.pen = pen;
        }

        public void MeasureString(string text, PdfFont font, float size, out float width, out float height)
        {
            XSize s = g.MeasureString(text, ToXFont(font, size));
            width = (float)s.Width;
            height = (float)s.Height;
        }

        /// <summary>Text from its baseline origin; a null brush strokes the outline with the pen.</summary>
        public void DrawString(string text, PdfFont font, float size, PdfBrush brush, PointF location)
        {
            XFont f = ToXFont(font, size);
            XGraphicsState state = Begin();
            if (mode == TextRenderingMode.Invisible)
                g.DrawString(text, f, new XSolidBrush(XColor.FromArgb(0, 0, 0, 0)), Flip(location), XStringFormats.BaseLineLeft);
            else if (brush == null || mode == TextRenderingMode.Stroke)
            {
                // PDFsharp makes no glyph outlines: the text is drawn in PDF's stroke rendering mode with the pen.
                g.Internals.ContentStringBuilder.AppendFormat(CultureInfo.InvariantCulture, "1 Tr {0} {1} {2} RG {3} w\n", pen.Color.R / 255f, pen.Color.G / 255f, pen.Color.B / 255f, pen.Width);
                g.DrawString(text, f, new PdfBrush(pen.Color).ToXBrush(), Flip(location), XStringFormats.BaseLineLeft);
            }
            else
                g.DrawString(text, f, brush.ToXBrush(), Flip(location), XStringFormats.BaseLineLeft);
            g.Restore(state);
        }

        public void DrawString(string text, PdfFont font, float size, float x, float y)
        {
            DrawString(text, font, size, new PdfBrush(Color.Black), new PointF(x, y));
        }

        public void DrawRectangle(PdfPen pen, RectangleF rect)
        {
            XGraphicsState state = Begin();
            g.DrawRectangle(pen.ToXPen(), rect.X, height - rect.Y - rect.Height, rect.Width, rect.Height);
            g.Restore(state);
        }

        public void DrawLine(PdfPen pen, PointF p1, PointF p2)
        {
            XGraphicsState state = Begin();
            g.DrawLine(pen.ToXPen(), Flip(p1), Flip(p2));
            g.Restore(state);
        }

        public void FillPath(PdfBrush brush, GraphicsPath path)
        {
            XGraphicsPath xp = new XGraphicsPath();
            xp.FillMode = path.FillMode == FillMode.Winding ? XFillMode.Winding : XFillMode.Alternate;
            using (GraphicsPathIterator it = new GraphicsPathIterator(path))
            using (GraphicsPath sub = new GraphicsPath())
            {
                bool closed;
                while (it.NextSubpath(sub, out closed) > 0)
                {
                    PointF[] pts = sub.PathPoints;
                    XPoint[] xpts = new XPoint[pts.Length];
                    for (int i = 0; i < pts.Length; i++)
                        xpts[i] = Flip(pts[i]);
                    xp.AddPolygon(xpts);
                    xp.CloseFigure();
                }
            }
            XGraphicsState state = Begin();
            g.DrawPath(brush.ToXBrush(), xp);
            g.Restore(state);
        }

        public void Dispose()
        {
            g.Dispose();
            page.Inner.Rotate = rotate;
        }
    }
}

namespace Vintasoft.Imaging.Pdf.Content
{
    public enum TextRenderingMode
    {
        Fill = 0,
        Stroke = 1,
        Invisible = 3,
    }
}
