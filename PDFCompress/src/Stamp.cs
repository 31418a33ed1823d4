/*
 * Draws multi-line text as a stamp onto one page of a PDF document. StampDocument finds a TrueType
 * file for the requested font through GetFontFile, which reads the Windows fonts registry key or
 * runs fc-match when that key is absent. It splits the text on CRLF into StampLine records,
 * measures each line, and lays the block out inside a rectangle given in millimetres, with left,
 * centre or right and top, middle or bottom alignment. Layout is worked out in inches measured
 * from the page top, then converted to points from the page bottom for drawing, with the block
 * rotated about its own centre. Rotate only measures how the rotated block's bounding box changes,
 * so edge-aligned text can be moved to match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Drawing;
using Vintasoft.Imaging;
using Vintasoft.Imaging.Pdf;
using Vintasoft.Imaging.Pdf.Tree;
using Vintasoft.Imaging.Pdf.Drawing;
using Vintasoft.Imaging.Pdf.Tree.Fonts;
using Microsoft.Win32;

namespace PDFCompress
{
     /// <summary>
     /// Holds one line of the stamp, with all sizes in inches. w is the width used for horizontal
     /// placement, and for left alignment it is overwritten with the widest line's width. w1 keeps
     /// the line's own measured width for sizing underline and strikeout bars. h is the measured
     /// height, and dy is the distance from the block top to the line's baseline position.
     /// </summary>
     class StampLine
    {
        internal string text;
        internal float w;
        internal float w1;
        internal float h;
        internal float dy;

        /// <summary>
        /// StampDocument calls this with zeros and fills in the real sizes after measuring.
        /// </summary>
        internal StampLine(string text, float w, float h, float dy)
        {
            this.text = text;
            this.w1 = this.w = w;
            this.h = h;
        }
    }

    class Stamp
    {
        /// <summary>
        /// Rotates point about center by angle degrees, counterclockwise in a y-up frame, using the
        /// standard matrix [cos −sin; sin cos] on the offset from the centre. Example: (1, 0) about
        /// (0, 0) by 90 gives about (0, 1).
        /// </summary>
        private static PointF Rotate(PointF point, PointF center, float angle)
        {
            angle = (float)(angle * Math.PI / 180.0f);

            float sinA = (float)Math.Sin(angle);
            float cosA = (float)Math.Cos(angle);

            float tx = point.X - center.X;
            float ty = point.Y - center.Y;

            return new PointF(cosA * tx - sinA * ty + center.X, sinA * tx + cosA * ty + center.Y);
        }

        /// <summary>
        /// Returns a full font file path, or an empty string when none is found. The registry value
        /// name is the family, then " Bold" and " Italic" as requested, then " (TrueType)", e.g.
        /// "Arial Bold Italic (TrueType)". If that style has no entry, the plain family entry is
        /// tried, so a missing bold or italic face falls back to the regular one. Registry values
        /// hold file names relative to the system Fonts folder.
        /// </summary>
        private static string GetFontFile(string familyName, bool bold, bool italic)
        {
            using (RegistryKey FontClass = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Fonts"))
            {
                string uiFont = familyName;
                if (bold)
                {
                    uiFont += " Bold";
                }
                if (italic)
                {
                    uiFont += " Italic";
                }
                uiFont += " (TrueType)";
                // Mono has no registry font list: fontconfig names the file that serves the family.
                if (FontClass == null)
                {
                    // Quotes the family name and appends the :bold and :italic style suffixes. The
                    // format -f %{file} prints only the file path, which is returned trimmed and
                    // may be empty.
                    ProcessStartInfo psi = new ProcessStartInfo("fc-match", "-f %{file} \"" + familyName + (bold ? ":bold" : "") + (italic ? ":italic" : "") + "\"");
                    psi.UseShellExecute = false;
                    psi.RedirectStandardOutput = true;
                    using (Process p = Process.Start(psi))
                        return p.StandardOutput.ReadToEnd().Trim();
                }
                string fontfile = FontClass.GetValue(uiFont, "").ToString();
                if (fontfile.Length == 0)
                {
                    fontfile = FontClass.GetValue(familyName + " (TrueType)", "").ToString();
                }
                if (fontfile.Length > 0)
                {
                    fontfile = Environment.GetFolderPath(Environment.SpecialFolder.Fonts) + "\\" + fontfile;
                }

                return fontfile;
            }
        }

        /// <summary>
        /// Stamps text on one page, counted from 1. rect is in millimetres and rotation in degrees.
        /// horzAlignment 0/1/2 means left/centre/right and vertAlignment 0/1/2 means
        /// top/middle/bottom; other values leave that axis at the rectangle's top-left origin.
        /// fontSize is in points, with 0 meaning automatic.
        /// </summary>
        internal static void StampDocument(PdfDocument pdf, int page, string text,
            string fontName, float fontSize, RectangleF rect, int horzAlignment, int vertAlignment,
            float rotation, Color foreColor, bool outline, bool bold, bool italic, bool underline, bool strikeout)
        {
            // A null document or a page number out of range ends the call without drawing.
            if (pdf == null || page < 1 || page > pdf.Pages.Count) return;
            // Converts millimetres to inches. Layout below stays in inches and multiplies by 72
            // only when drawing.
            rect.X /= 25.4f;
            rect.Y /= 25.4f;
            rect.Width /= 25.4f;
            rect.Height /= 25.4f;

            PdfFont font = null;

            string fontfile = GetFontFile(fontName, bold, italic);
            if (fontfile.Length == 0)
            {
                fontfile = GetFontFile("Arial", bold, italic);
            }
            // If neither the requested font nor Arial resolves to a file, nothing is drawn.
            if (fontfile.Length == 0) return;
            // A zero size becomes a tenth of the page's shorter side, e.g. 59.5 on a 595 × 842
            // page.
            if (fontSize == 0.0f)
            {
                fontSize = Math.Min(pdf.Pages[page - 1].Size.Width, pdf.Pages[page - 1].Size.Height) / 10.0f;
            }
            font = pdf.FontManager.CreateSimpleFontFromTrueTypeFont(fontfile);

            using (PdfGraphics graphics = pdf.Pages[page - 1].GetGraphics())
            {


                // Splits only on CRLF, so a bare LF stays inside a line. The piece after the last
                // CRLF becomes a line even when empty, so trailing empty lines are trimmed next.
                // Example: "A\r\n\r\n" gives ["A", "", ""], then ["A"].
                List<StampLine> textLines = new List<StampLine>();
                string str = text;
                while (true)
                {
                    int nextEnd = str.IndexOf("\r\n");
                    if (nextEnd < 0)
                    {
                        textLines.Add(new StampLine(str, 0, 0, 0));
                        break;
                    }
                    else
                    {
                        textLines.Add(new StampLine(str.Substring(0, nextEnd), 0, 0, 0));
                        str = str.Substring(nextEnd + 2);
                    }
                }
                while (textLines.Count > 0 && textLines[textLines.Count - 1].text.Length == 0)
                {
                    textLines.RemoveAt(textLines.Count - 1);
                }
                // When every line is empty nothing is drawn, and the using block still disposes
                // the graphics.
                if (textLines.Count == 0) return;

                float y = 0.0f;

                float hhh = 0.0f;
                for (int i = 0; i < textLines.Count; i++)
                {
                    float w = 0, h = 0;
                    string line = textLines[i].text;
                    // An empty inner line is measured as "a" so it still has height and keeps the
                    // spacing; its text stays empty when drawn.
                    if (line.Length == 0) line = "a";
                    graphics.MeasureString(line, font, fontSize, out w, out h);
                    // Measurements arrive in points and are stored in inches. hhh tracks the
                    // tallest line, which sets the spacing of all lines.
                    textLines[i].w1 = textLines[i].w = w / 72.0f;
                    textLines[i].h = h / 72.0f;
                    if (hhh < textLines[i].h) hhh = textLines[i].h;
                }

                float w0 = 0.0f;
                float h0 = 0.0f;
                // The first baseline sits one tallest-line height below the block top, and each
                // later one 1.25 of that height further down. h0, the block height, is the last
                // baseline's offset. Example with hhh = 0.2 in and three lines: dy = 0.2, 0.45,
                // 0.7 and h0 = 0.7.
                for (int i = 0; i < textLines.Count; i++)
                {
                    if (i == 0) y += hhh;
                    else y += hhh * 1.25f;
                    textLines[i].dy = y;
                    if (w0 < textLines[i].w) w0 = textLines[i].w;
                    h0 = y;
                }

                // Page height in inches, used to turn distances measured from the top into PDF's
                // bottom-up coordinates as ph − yy − dy.
                float ph = pdf.Pages[page - 1].Size.Height / 72.0f;

                float xx = rect.X;
                float yy = rect.Y;

                // For left alignment every w becomes the widest width, so the per-line offset used
                // when drawing is zero and all lines start at xx. Centre alignment shifts each
                // line by half its shortfall against w0; right alignment uses the full shortfall.
                if (horzAlignment == 0)
                {
                    foreach (StampLine s in textLines)
                    {
                        s.w = w0;
                    }
                }
                if (horzAlignment == 1)
                {
                    xx = rect.X + rect.Width / 2 - w0 / 2;
                }
                if (horzAlignment == 2)
                {
                    xx = rect.Right - w0;
                }

                // yy is the block top measured down from the page top; top alignment keeps rect.Y.
                if (vertAlignment == 1)
                {
                    yy = rect.Y + rect.Height / 2 - h0 / 2;
                }
                if (vertAlignment == 2)
                {
                    yy = rect.Bottom - h0;
                }

                // Rotates the four corners of the w0 × h0 block by the opposite angle in this
                // top-down frame. Only the extent of the result is used, and the extent does not
                // depend on the centre chosen.
                PointF pc = new PointF(0, ph);

                PointF r1 = Rotate(new PointF(xx, yy), pc, -rotation);
                PointF r2 = Rotate(new PointF(xx + w0, yy), pc, -rotation);
                PointF r3 = Rotate(new PointF(xx + w0, yy - h0), pc, -rotation);
                PointF r4 = Rotate(new PointF(xx, yy - h0), pc, -rotation);
                float minx = Math.Min(r1.X, r2.X);
                float maxx = Math.Max(r1.X, r2.X);
                float miny = Math.Min(r1.Y, r2.Y);
                float maxy = Math.Max(r1.Y, r2.Y);
                minx = Math.Min(minx, r3.X);
                maxx = Math.Max(maxx, r3.X);
                miny = Math.Min(miny, r3.Y);
                maxy = Math.Max(maxy, r3.Y);
                minx = Math.Min(minx, r4.X);
                maxx = Math.Max(maxx, r4.X);
                miny = Math.Min(miny, r4.Y);
                maxy = Math.Max(maxy, r4.Y);

                // dx and dy are half the difference between the rotated bounding box and the
                // unrotated block. Moving the block by them makes the rotated box, not the
                // unrotated block, meet the aligned edge. Example: a 4 × 1 in block turned 90° has
                // a 1 × 4 box, giving dx = −1.5 and dy = 1.5. Centred axes need no shift because
                // rotation is about the centre.
                float dx = (maxx - minx - w0) / 2;
                float dy = (maxy - miny - h0) / 2;

                if (horzAlignment == 0) xx += dx;
                if (horzAlignment == 2) xx -= dx;
                if (vertAlignment == 0) yy += dy;
                if (vertAlignment == 2) yy -= dy;

                {
                    // Rotates about the block centre in points: x = (xx + w0/2) × 72 and y = (ph −
                    // yy − h0/2) × 72. Every draw call after this uses the rotated transform.
                    AffineMatrix matrix = new AffineMatrix();
                    matrix.RotateAtPrepend(rotation,
                        (xx + w0 / 2) * 72, (ph - yy - h0 / 2) * 72);

                    graphics.MultiplyTransform(matrix);


                    // Outline mode sets stroke text rendering, so glyphs are drawn by the pen with
                    // no fill and the brush argument is null.
                    if (outline)
                    {
                        using (PdfPen pen = new PdfPen(foreColor))
                        {
                            graphics.SetTextRenderingMode(Vintasoft.Imaging.Pdf.Content.TextRenderingMode.Stroke);
                            graphics.SetPen(new PdfPen(foreColor));
                            for (int i = 0; i < textLines.Count; i++)
                            {
                                // Each line's x is xx plus its shortfall against w0: the full
                                // shortfall for right alignment, half otherwise, zero for left.
                                // Its y is the line's baseline converted to points from the page
                                // bottom.
                                if (horzAlignment == 2)
                                {
                                    graphics.DrawString(textLines[i].text, font, fontSize, null, new PointF(
                                        (xx - (textLines[i].w - w0)) * 72, (ph - yy - textLines[i].dy) * 72));
                                }
                                else
                                {
                                    graphics.DrawString(textLines[i].text, font, fontSize, null, new PointF(
                                        (xx - (textLines[i].w - w0) / 2) * 72, (ph - yy - textLines[i].dy) * 72));
                                }

                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < textLines.Count; i++)
                        {
                            if (horzAlignment == 2)
                            {
                                graphics.DrawString(textLines[i].text, font, fontSize, new PdfBrush(foreColor), new PointF(
                                    (xx - (textLines[i].w - w0)) * 72, (ph - yy - textLines[i].dy) * 72));
                            }
                            else
                            {
                                graphics.DrawString(textLines[i].text, font, fontSize, new PdfBrush(foreColor), new PointF(
                                    (xx - (textLines[i].w - w0) / 2) * 72, (ph - yy - textLines[i].dy) * 72));
                            }

                        }
                    }

                    // Underline and strikeout bars are fontSize/24 thick and are inset by
                    // fontSize/12 at each end of the line's own width w1. The underline sits a
                    // tenth of the tallest line height from the baseline point; the strikeout sits
                    // 7/15 of the line's own height from it.
                    if (underline || strikeout)
                    {
                        // Outline mode draws each bar as a thin rectangle outline.
                        if (outline)
                        {
                            using (PdfPen pen = new PdfPen(foreColor))
                            {
                                if (underline)
                                {
                                    for (int i = 0; i < textLines.Count; i++)
                                    {
                                        if (horzAlignment == 2)
                                        {
                                            graphics.DrawRectangle(pen, new RectangleF(
                                                (xx - (textLines[i].w - w0)) * 72 + fontSize / 12,
                                                (ph - yy - textLines[i].dy + hhh / 10) * 72,
                                                textLines[i].w1 * 72 - fontSize / 6, fontSize / 24));
                                        }
                                        else
                                        {
                                            graphics.DrawRectangle(pen, new RectangleF(
                                                (xx - (textLines[i].w - w0) / 2) * 72 + fontSize / 12,
                                                (ph - yy - textLines[i].dy + hhh / 10) * 72,
                                                textLines[i].w1 * 72 - fontSize / 6, fontSize / 24));
                                        }
                                    }
                                }
                                if (strikeout)
                                {
                                    for (int i = 0; i < textLines.Count; i++)
                                    {
                                        if (horzAlignment == 2)
                                        {
                                            graphics.DrawRectangle(pen, new RectangleF(
                                                (xx - (textLines[i].w - w0)) * 72 + fontSize / 12,
                                                (ph - yy - textLines[i].dy + 7 * textLines[i].h / 15) * 72,
                                                textLines[i].w1 * 72 - fontSize / 6, fontSize / 24));
                                        }
                                        else
                                        {
                                            graphics.DrawRectangle(pen, new RectangleF(
                                                (xx - (textLines[i].w - w0) / 2) * 72 + fontSize / 12,
                                                (ph - yy - textLines[i].dy + 7 * textLines[i].h / 15) * 72,
                                                textLines[i].w1 * 72 - fontSize / 6, fontSize / 24));
                                        }

                                    }
                                }
                            }
                        }
                        else
                        {
                            // Fill mode draws each bar as a line whose pen width equals the bar
                            // thickness.
                            using (PdfPen pen = new PdfPen(foreColor, fontSize / 24))
                            {
                                if (underline)
                                {
                                    for (int i = 0; i < textLines.Count; i++)
                                    {
                                        if (horzAlignment == 2)
                                        {
                                            graphics.DrawLine(pen,
                                                new PointF((xx - (textLines[i].w - w0)) * 72 + fontSize / 12, (ph - yy - textLines[i].dy + hhh / 10) * 72),
                                                new PointF((xx - (textLines[i].w - w0)) * 72 + textLines[i].w1 * 72 - fontSize / 12, (ph - yy - textLines[i].dy + hhh / 10) * 72));
                                        }
                                        else
                                        {
                                            graphics.DrawLine(pen,
                                                new PointF((xx - (textLines[i].w - w0) / 2) * 72 + fontSize / 12, (ph - yy - textLines[i].dy + hhh / 10) * 72),
                                                new PointF((xx - (textLines[i].w - w0) / 2) * 72 + textLines[i].w1 * 72 - fontSize / 12, (ph - yy - textLines[i].dy + hhh / 10) * 72));
                                        }
                                    }
                                }
                                if (strikeout)
                                {
                                    for (int i = 0; i < textLines.Count; i++)
                                    {
                                        if (horzAlignment == 2)
                                        {
                                            graphics.DrawLine(pen,
                                                new PointF((xx - (textLines[i].w - w0)) * 72 + fontSize / 12, (ph - yy - textLines[i].dy + 7 * textLines[i].h / 15) * 72),
                                                new PointF((xx - (textLines[i].w - w0)) * 72 + textLines[i].w1 * 72 - fontSize / 12, (ph - yy - textLines[i].dy + 7 * textLines[i].h / 15) * 72));
                                        }
                                        else
                                        {
                                            graphics.DrawLine(pen,
                                                new PointF((xx - (textLines[i].w - w0) / 2) * 72 + fontSize / 12, (ph - yy - textLines[i].dy + 7 * textLines[i].h / 15) * 72),
                                                new PointF((xx - (textLines[i].w - w0) / 2) * 72 + textLines[i].w1 * 72 - fontSize / 12, (ph - yy - textLines[i].dy + 7 * textLines[i].h / 15) * 72));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

    }
}
