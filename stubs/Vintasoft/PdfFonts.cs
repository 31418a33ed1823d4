// Stands in for the Vintasoft imaging SDK: fonts of a PDF, and TrueType files to draw with
// (PDFsharp embeds the glyphs it uses when the document is written).
using System.IO;
using Sharp = PdfSharp.Pdf;

namespace Vintasoft.Imaging.Pdf.Tree.Fonts
{
    public enum PdfFontType
    {
        Unknown,
        Type1,
        Type3,
        TrueType,
        CIDFontType0,
        CIDFontType2,
    }

    public class PdfFont
    {
        readonly Sharp.PdfDictionary dictionary;
        internal readonly string FaceName;

        internal PdfFont(Sharp.PdfDictionary dictionary)
        {
            this.dictionary = dictionary;
        }

        internal PdfFont(string faceName, string fontName)
        {
            FaceName = faceName;
            fontName_ = fontName;
        }

        readonly string fontName_;

        public string FontName
        {
            get { return dictionary == null ? fontName_ : dictionary.Elements.GetName("/BaseFont").TrimStart('/'); }
        }

        public int ObjectNumber
        {
            get { return dictionary == null || dictionary.Reference == null ? 0 : dictionary.Reference.ObjectNumber; }
        }

        Sharp.PdfDictionary Descendant
        {
            get
            {
                var d = dictionary.Elements.GetArray("/DescendantFonts");
                return d == null || d.Elements.Count == 0 ? null : d.Elements.GetDictionary(0);
            }
        }

        public PdfFontType FontType
        {
            get
            {
                if (dictionary == null)
                    return PdfFontType.TrueType;
                string subtype = dictionary.Elements.GetName("/Subtype");
                if (subtype == "/Type0" && Descendant != null)
                    subtype = Descendant.Elements.GetName("/Subtype");
                switch (subtype)
                {
                    case "/Type1": return PdfFontType.Type1;
                    case "/Type3": return PdfFontType.Type3;
                    case "/TrueType": return PdfFontType.TrueType;
                    case "/CIDFontType0": return PdfFontType.CIDFontType0;
                    case "/CIDFontType2": return PdfFontType.CIDFontType2;
                    default: return PdfFontType.Unknown;
                }
            }
        }

        /// <summary>True when the font program is embedded.</summary>
        public bool IsFullyDefined
        {
            get
            {
                if (dictionary == null)
                    return true;
                var d = FontType == PdfFontType.CIDFontType0 || FontType == PdfFontType.CIDFontType2 ? Descendant : dictionary;
                var fd = d == null ? null : d.Elements.GetDictionary("/FontDescriptor");
                return fd != null && (fd.Elements.ContainsKey("/FontFile") || fd.Elements.ContainsKey("/FontFile2") || fd.Elements.ContainsKey("/FontFile3"));
            }
        }
    }

    public class PdfFontManager
    {
        internal PdfFontManager(PdfDocument document)
        {
        }

        /// <summary>Subsetting an embedded font is not done here; the font stays as it is.</summary>
        public bool PackFont(PdfFont font)
        {
            return false;
        }

        public PdfFont CreateSimpleFontFromTrueTypeFont(string filename)
        {
            if (!File.Exists(filename))
                throw new FileNotFoundException("Font file not found.", filename);
            return new PdfFont(StandInFontResolver.Register(filename), Path.GetFileNameWithoutExtension(filename));
        }

        public PdfFont CreateCIDFontFromTrueTypeFont(string filename)
        {
            // Unlike the SDK, which builds a composite CID font from the TrueType file, this stub
            // returns the same simple font object as CreateSimpleFontFromTrueTypeFont. Its
            // FontType is therefore TrueType, never CIDFontType2.
            return CreateSimpleFontFromTrueTypeFont(filename);
        }
    }
}
