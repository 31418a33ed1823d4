// Stands in for the Vintasoft imaging SDK: the text of a page with the position and colour of
// every symbol, read by PdfPig. Words are ordered in lines from the top; the text content joins
// a line's words with spaces and the lines with line breaks.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using UglyToad.PdfPig.Content;

namespace Vintasoft.Imaging.Pdf.Content.TextExtraction
{
    public class PdfTextRegion
    {
        readonly List<List<PdfTextRegionSymbol>> words;
        readonly List<PdfTextRegionSymbol> symbols = new List<PdfTextRegionSymbol>();
        readonly List<int> symbolAt = new List<int>();
        readonly string text;

        /// <summary>Words in reading order; a null entry stands for a line break.</summary>
        PdfTextRegion(List<List<PdfTextRegionSymbol>> words)
        {
            this.words = words;
            StringBuilder sb = new StringBuilder();
            bool lineStart = true;
            foreach (var w in words)
            {
                if (w == null)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append('\n');
                        symbolAt.Add(-1);
                    }
                    lineStart = true;
                    continue;
                }
                if (!lineStart)
                {
                    sb.Append(' ');
                    symbolAt.Add(-1);
                }
                foreach (var s in w)
                {
                    sb.Append(s.TextSymbol.Symbol);
                    symbolAt.Add(symbols.Count);
                    symbols.Add(s);
                }
                lineStart = false;
            }
            text = sb.ToString();
        }

        internal static PdfTextRegion FromPage(Page page)
        {
            var list = new List<Word>(page.GetWords());
            var lines = new List<List<Word>>();
            foreach (Word w in list.OrderByDescending(w => w.BoundingBox.Bottom))
            {
                var line = lines.FirstOrDefault(l => Math.Abs(l[0].BoundingBox.Bottom - w.BoundingBox.Bottom) < Math.Max(1, Math.Min(l[0].BoundingBox.Height, w.BoundingBox.Height)) / 2);
                if (line == null)
                    lines.Add(line = new List<Word>());
                line.Add(w);
            }
            var result = new List<List<PdfTextRegionSymbol>>();
            foreach (var line in lines)
            {
                if (result.Count > 0)
                    result.Add(null);
                foreach (Word w in line.OrderBy(w => w.BoundingBox.Left))
                {
                    var word = new List<PdfTextRegionSymbol>();
                    foreach (Letter l in w.Letters)
                        foreach (char c in l.Value)
                            if (!char.IsWhiteSpace(c))
                                word.Add(new PdfTextRegionSymbol(c, l));
                    if (word.Count > 0)
                        result.Add(word);
                }
            }
            return new PdfTextRegion(result);
        }

        public string TextContent
        {
            get { return text; }
        }

        public bool IsEmpty
        {
            get { return symbols.Count == 0; }
        }

        public PdfTextRegionSymbol[] Symbols
        {
            get { return symbols.ToArray(); }
        }

        /// <summary>The union of the symbols' boxes, in page units with the origin at the bottom left.</summary>
        public RectangleF Rectangle
        {
            get
            {
                RectangleF r = RectangleF.Empty;
                foreach (var s in symbols)
                    r = r.IsEmpty ? s.Region.Bounds : RectangleF.Union(r, s.Region.Bounds);
                return r;
            }
        }

        public PdfTextRegion[] GetWords()
        {
            return words.Where(w => w != null).Select(w => new PdfTextRegion(new List<List<PdfTextRegionSymbol>> { w })).ToArray();
        }

        /// <summary>Splits at white space; each delimiter is a word of its own.</summary>
        public PdfTextRegion[] GetWords(Predicate<char> isWordCharacter, Predicate<char> isWordDelimiter, Predicate<char> isWhiteSpace)
        {
            var result = new List<PdfTextRegion>();
            foreach (var w in words)
            {
                if (w == null)
                    continue;
                var current = new List<PdfTextRegionSymbol>();
                foreach (var s in w)
                {
                    char c = s.TextSymbol.Symbol;
                    if (isWhiteSpace(c) || isWordDelimiter(c))
                    {
                        if (current.Count > 0)
                            result.Add(new PdfTextRegion(new List<List<PdfTextRegionSymbol>> { current }));
                        current = new List<PdfTextRegionSymbol>();
                        if (isWordDelimiter(c) && !isWhiteSpace(c))
                            result.Add(new PdfTextRegion(new List<List<PdfTextRegionSymbol>> { new List<PdfTextRegionSymbol> { s } }));
                    }
                    else
                        current.Add(s);
                }
                if (current.Count > 0)
                    result.Add(new PdfTextRegion(new List<List<PdfTextRegionSymbol>> { current }));
            }
            return result.ToArray();
        }

        /// <summary>
        /// Finds text in the text content from startIndex (backward: before it) and moves startIndex
        /// past the match. Returns null when the text is not found.
        /// </summary>
        public PdfTextRegion FindText(string value, bool matchCase, ref int startIndex, bool backward)
        {
            StringComparison cmp = matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            int i;
            if (backward)
                i = startIndex <= 0 ? -1 : text.LastIndexOf(value, Math.Min(startIndex - 1, text.Length - 1), cmp);
            else
                i = startIndex >= text.Length ? -1 : text.IndexOf(value, Math.Max(0, startIndex), cmp);
            if (i < 0 || value.Length == 0)
                return null;
            startIndex = backward ? i : i + value.Length;
            var found = new List<PdfTextRegionSymbol>();
            for (int k = i; k < i + value.Length; k++)
                if (symbolAt[k] >= 0)
                    found.Add(symbols[symbolAt[k]]);
            return new PdfTextRegion(new List<List<PdfTextRegionSymbol>> { found });
        }
    }

    public class PdfTextRegionSymbol
    {
        internal PdfTextRegionSymbol(char c, Letter letter)
        {
            var box = letter.GlyphRectangle;
            RectangleF bounds = new RectangleF((float)box.Left, (float)box.Bottom, (float)box.Width, (float)box.Height);
            if (bounds.Width <= 0 || bounds.Height <= 0)
                bounds = new RectangleF((float)letter.StartBaseLine.X, (float)letter.StartBaseLine.Y, (float)Math.Max(letter.Width, 0.1), (float)Math.Max(letter.PointSize, 0.1));
            Region = new PdfTextSymbolRegion(bounds);
            TextSymbol = new PdfTextSymbol(c, letter.FontName);
            FontSize = (float)letter.PointSize;
            Color = System.Drawing.Color.Black;
            if (letter.Color != null)
            {
                var rgb = letter.Color.ToRGBValues();
                int r = (int)Math.Round(rgb.Item1 * 255), g = (int)Math.Round(rgb.Item2 * 255), b = (int)Math.Round(rgb.Item3 * 255);
                Color = r == 255 && g == 255 && b == 255 ? System.Drawing.Color.White : System.Drawing.Color.FromArgb(r, g, b);
            }
        }

        public Color Color { get; private set; }
        public float FontSize { get; private set; }
        public PdfTextSymbol TextSymbol { get; private set; }
        public PdfTextSymbolRegion Region { get; private set; }
    }

    public class PdfTextSymbol
    {
        internal PdfTextSymbol(char symbol, string fontName)
        {
            Symbol = symbol;
            Font = new PdfTextFont(fontName);
        }

        public char Symbol { get; private set; }
        public PdfTextFont Font { get; private set; }
    }

    public class PdfTextFont
    {
        internal PdfTextFont(string fontName)
        {
            FontName = fontName;
        }

        public string FontName { get; private set; }
    }

    public class PdfTextSymbolRegion
    {
        internal PdfTextSymbolRegion(RectangleF bounds)
        {
            Bounds = bounds;
        }

        public RectangleF Bounds { get; private set; }
    }
}
