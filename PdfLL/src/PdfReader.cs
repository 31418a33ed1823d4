using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using UglyToad.PdfPig.Content;
using Pig = UglyToad.PdfPig;

namespace PdfLL
{
    /// <summary>
    /// Reads the pages of a PDF file for their text. The file is read into memory when opened.
    /// </summary>
    public class PdfReader : IDisposable
    {
        readonly Pig.PdfDocument document;

        public PdfReader(string filePath)
        {
            document = Pig.PdfDocument.Open(File.ReadAllBytes(filePath));
        }

        /// <summary>
        /// The pages in order, each read when it is reached.
        /// </summary>
        public IEnumerable<PdfPage> GetPages()
        {
            foreach (Page page in document.GetPages())
            {
                yield return new PdfPage(page);
            }
        }

        public void Dispose()
        {
            document.Dispose();
        }
    }

    public class PdfPage
    {
        internal PdfPage(Page page)
        {
            Contents = new PageContents(page);
        }

        public PageContents Contents { get; private set; }
    }

    /// <summary>
    /// The content stream of a page.
    /// </summary>
    public class PageContents
    {
        readonly Page page;

        internal PageContents(Page page)
        {
            this.page = page;
        }

        /// <summary>
        /// The text of the page in the order it is drawn, one chunk per line: letters on one
        /// baseline join, a gap wider than a fifth of the font size becomes a space, and each
        /// chunk ends with a line feed. The letters are always decoded through their font's own
        /// encoding, so the options change nothing.
        /// </summary>
        public ExtractedContent ExtractText(DecodeOptions options)
        {
            List<TextChunk> chunks = new List<TextChunk>();
            StringBuilder text = new StringBuilder();
            RectangleF bounds = RectangleF.Empty;
            Letter prev = null;

            foreach (Letter letter in page.Letters)
            {
                double size = Math.Max(letter.PointSize, 1);
                if (prev != null)
                {
                    if (Math.Abs(letter.StartBaseLine.Y - prev.StartBaseLine.Y) > size / 2)
                    {
                        chunks.Add(new TextChunk(text.Append('\n').ToString(), bounds));
                        text.Clear();
                        bounds = RectangleF.Empty;
                    }
                    else if (letter.StartBaseLine.X - prev.EndBaseLine.X > size / 5 && letter.Value != " " && prev.Value != " ")
                    {
                        text.Append(' ');
                    }
                }

                text.Append(letter.Value);
                RectangleF box = new RectangleF((float)letter.GlyphRectangle.Left, (float)letter.GlyphRectangle.Bottom,
                    (float)letter.GlyphRectangle.Width, (float)letter.GlyphRectangle.Height);
                bounds = bounds.IsEmpty ? box : RectangleF.Union(bounds, box);
                prev = letter;
            }

            if (prev != null) chunks.Add(new TextChunk(text.Append('\n').ToString(), bounds));
            return new ExtractedContent(chunks);
        }
    }

    public class ExtractedContent
    {
        internal ExtractedContent(List<TextChunk> chunks)
        {
            TextChunks = chunks;
        }

        public IList<TextChunk> TextChunks { get; private set; }
    }

    /// <summary>
    /// A line of text and the box its letters cover, in PDF points from the bottom left corner of
    /// the page.
    /// </summary>
    public class TextChunk
    {
        internal TextChunk(string text, RectangleF bounds)
        {
            Text = text;
            Bounds = bounds;
        }

        public string Text { get; private set; }

        public RectangleF Bounds { get; private set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
