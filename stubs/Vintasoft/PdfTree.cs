// Stands in for the Vintasoft imaging SDK: pages, resources, bookmarks, actions and embedded
// files of a PDF, read from and written to the PDFsharp object tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using PdfSharp.Pdf.Advanced;
using Vintasoft.Imaging.Pdf.Content.ImageExtraction;
using Vintasoft.Imaging.Pdf.Content.TextExtraction;
using Vintasoft.Imaging.Pdf.Drawing;
using Vintasoft.Imaging.Pdf.Tree.Annotations;
using Sharp = PdfSharp.Pdf;

namespace Vintasoft.Imaging.Pdf.Tree
{
    public class PdfPage
    {
        internal Sharp.PdfPage Inner;
        PdfAnnotationList annotations;

        internal PdfPage(PdfDocument document, Sharp.PdfPage inner)
        {
            Document = document;
            Inner = inner;
        }

        public PdfDocument Document { get; private set; }

        internal int Index
        {
            get { return Document.Pages.IndexOf(this); }
        }

        /// <summary>The media box size in points, before the page's Rotate.</summary>
        public SizeF Size
        {
            get
            {
                var box = Inner.MediaBox;
                return new SizeF((float)box.Width, (float)box.Height);
            }
        }

        /// <summary>The size as the page is shown, with its Rotate applied.</summary>
        internal SizeF DisplaySize
        {
            get
            {
                SizeF s = Size;
                return (Rotate % 180 == 0) ? s : new SizeF(s.Height, s.Width);
            }
        }

        public int Rotate
        {
            get { return ((Inner.Rotate % 360) + 360) % 360; }
            set
            {
                Inner.Rotate = ((value % 360) + 360) % 360;
                Document.Changed();
            }
        }

        public float UserUnit
        {
            get
            {
                double u = Inner.Elements.GetReal("/UserUnit");
                return u > 0 ? (float)u : 1f;
            }
        }

        public Resolution DefaultResolution
        {
            get { return Document.RenderingSettings.Resolution; }
        }

        /// <summary>A point in page units (origin bottom left) to pixels of an image of the page.</summary>
        public void UnitsToPixels(ref PointF point, Resolution resolution)
        {
            point = new PointF(point.X * resolution.Horizontal / 72f, (Size.Height - point.Y) * resolution.Vertical / 72f);
        }

        public PdfTextRegion TextRegion
        {
            get { return Document.GetTextRegion(Index); }
        }

        public PdfMetadataResource Metadata
        {
            get
            {
                var d = Inner.Elements.GetDictionary("/Metadata");
                return d == null ? null : new PdfMetadataResource(Document, d);
            }
            set
            {
                if (value == null)
                    Inner.Elements.Remove("/Metadata");
                else
                    Inner.Elements.SetReference("/Metadata", value.Dictionary);
                Document.Changed();
            }
        }

        public PdfResource Thumbnail
        {
            get
            {
                var d = Inner.Elements.GetDictionary("/Thumb");
                return d == null ? null : new PdfResource(Document, d);
            }
            // Only null has an effect in this stub. A non-null value is dropped and the page's
            // /Thumb entry is left as it was, whereas the SDK's setter puts the given resource on
            // the page as its thumbnail.
            set
            {
                if (value == null)
                    Inner.Elements.Remove("/Thumb");
                Document.Changed();
            }
        }

        public PdfAnnotationList Annotations
        {
            get
            {
                if (annotations == null && Inner.Elements.GetArray("/Annots") != null)
                    annotations = PdfAnnotationList.Read(this);
                return annotations;
            }
            set { annotations = value; }
        }

        internal void Rebound(Sharp.PdfPage inner)
        {
            Inner = inner;
            annotations = null;
        }

        public PdfGraphics GetGraphics()
        {
            Document.Changed();
            return new PdfGraphics(this);
        }

        public ImageExtractor GetContentImageExtractor()
        {
            return new ImageExtractor(this);
        }

        internal Bitmap RenderBitmap(float dpiX, float dpiY)
        {
            return PageRenderer.Render(Document.GetBytes(), Index, DisplaySize, dpiX, dpiY);
        }

        /// <summary>
        /// The progress and cancel delegates are never called, so rendering can't be followed or
        /// stopped, unlike the SDK, which reports progress and checks for cancellation through
        /// them.
        /// </summary>
        public VintasoftImage Render(PdfRenderingSettings settings, object progressDelegate, object renderingCancelDelegate)
        {
            Resolution r = settings.Resolution;
            return new VintasoftImage(RenderBitmap(r.Horizontal * settings.Zoom, r.Vertical * settings.Zoom), r);
        }

        /// <summary>The page at 96 dpi times scale.</summary>
        public VintasoftImage Render(float scale)
        {
            return new VintasoftImage(RenderBitmap(96 * scale, 96 * scale), new Resolution(96 * scale, 96 * scale));
        }

        /// <summary>The page stretched to width by height pixels.</summary>
        public VintasoftImage Render(int width, int height)
        {
            SizeF s = DisplaySize;
            Bitmap b = RenderBitmap(width * 72f / s.Width, height * 72f / s.Height);
            return new VintasoftImage(b, new Resolution(b.HorizontalResolution, b.VerticalResolution));
        }

        /// <summary>
        /// A part of the page, given in page units before the page's Rotate, at the document's
        /// rendering resolution times scale.
        /// </summary>
        public VintasoftImage Render(RectangleF rect, float scale)
        {
            Resolution r = Document.RenderingSettings.Resolution;
            float rx = r.Horizontal * scale, ry = r.Vertical * scale;
            SizeF s = Size;
            PointF a = ToDisplay(rect.Left, rect.Bottom, s), b = ToDisplay(rect.Right, rect.Top, s);
            RectangleF d = RectangleF.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
            Rectangle px = Rectangle.Round(new RectangleF(d.X * rx / 72, d.Y * ry / 72, d.Width * rx / 72, d.Height * ry / 72));
            using (Bitmap page = RenderBitmap(rx, ry))
            {
                px.Intersect(new Rectangle(0, 0, page.Width, page.Height));
                if (px.Width <= 0 || px.Height <= 0)
                    px = new Rectangle(0, 0, 1, 1);
                Bitmap part = page.Clone(px, page.PixelFormat);
                part.SetResolution(rx, ry);
                return new VintasoftImage(part, new Resolution(rx, ry));
            }
        }

        /// <summary>A point of the unrotated page (origin bottom left) on the shown page (origin top left).</summary>
        PointF ToDisplay(float x, float y, SizeF s)
        {
            switch (Rotate)
            {
                case 90: return new PointF(y, x);
                case 180: return new PointF(s.Width - x, y);
                case 270: return new PointF(s.Height - y, s.Width - x);
                default: return new PointF(x, s.Height - y);
            }
        }
    }

    public class PdfPageCollection : IEnumerable<PdfPage>
    {
        readonly PdfDocument document;
        readonly List<PdfPage> pages = new List<PdfPage>();

        internal PdfPageCollection(PdfDocument document)
        {
            this.document = document;
        }

        /// <summary>Points the page objects at the pages of a newly read PDFsharp document.</summary>
        internal void Rebind()
        {
            var inner = document.Doc.Pages;
            for (int i = 0; i < inner.Count; i++)
            {
                if (i < pages.Count)
                    pages[i].Rebound(inner[i]);
                else
                    pages.Add(new PdfPage(document, inner[i]));
            }
            if (pages.Count > inner.Count)
                pages.RemoveRange(inner.Count, pages.Count - inner.Count);
        }

        public int Count
        {
            get { return pages.Count; }
        }

        public PdfPage this[int index]
        {
            get { return pages[index]; }
        }

        public int IndexOf(PdfPage page)
        {
            return pages.IndexOf(page);
        }

        public bool Contains(PdfPage page)
        {
            return pages.Contains(page);
        }

        public PdfPage[] ToArray()
        {
            return pages.ToArray();
        }

        public void RemoveAt(int index)
        {
            document.Doc.Pages.RemoveAt(index);
            pages.RemoveAt(index);
            document.Changed();
        }

        PdfPage Added(Sharp.PdfPage inner)
        {
            PdfPage p = new PdfPage(document, inner);
            pages.Add(p);
            document.Changed();
            return p;
        }

        /// <summary>Adds a copy of a page; a page of another document is imported.</summary>
        public PdfPage Add(PdfPage page)
        {
            if (page.Document == document)
                return Added(document.Doc.AddPage(page.Inner));
            int index = page.Index;
            return Added(document.Doc.AddPage(page.Document.GetImportCopy().Pages[index]));
        }

        public void AddRange(PdfPage[] items)
        {
            foreach (PdfPage p in items)
                Add(p);
        }

        public PdfPage Add(SizeF size)
        {
            Sharp.PdfPage p = document.Doc.AddPage();
            p.Width = PdfSharp.Drawing.XUnit.FromPoint(size.Width);
            p.Height = PdfSharp.Drawing.XUnit.FromPoint(size.Height);
            return Added(p);
        }

        /// <summary>
        /// The paper size argument is ignored, and every page gets the A4 size in points (595.276
        /// by 841.89). The SDK instead sizes the new page by the kind it is given.
        /// </summary>
        public PdfPage Add(PaperSizeKind size)
        {
            return Add(new SizeF(595.276f, 841.89f));
        }

        /// <summary>A page of the image's size at its resolution, the image filling it.</summary>
        public PdfPage Add(VintasoftImage image)
        {
            Resolution r = image.Resolution;
            float dx = r.Horizontal > 0 ? r.Horizontal : 96, dy = r.Vertical > 0 ? r.Vertical : 96;
            PdfPage page = Add(new SizeF(image.Width * 72f / dx, image.Height * 72f / dy));
            MemoryStream ms = new MemoryStream();
            image.Bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
            ms.Position = 0;
            using (var g = PdfSharp.Drawing.XGraphics.FromPdfPage(page.Inner, PdfSharp.Drawing.XGraphicsPdfPageOptions.Append))
            using (var x = PdfSharp.Drawing.XImage.FromStream(ms))
                g.DrawImage(x, 0, 0, page.Size.Width, page.Size.Height);
            return page;
        }

        public IEnumerator<PdfPage> GetEnumerator()
        {
            return pages.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return pages.GetEnumerator();
        }
    }

    public enum PaperSizeKind
    {
        A4,
    }

    /// <summary>A stream or dictionary object of the document.</summary>
    public class PdfResource
    {
        /// <summary>The object behind a resource; the document moves it to its copy when it writes itself anew.</summary>
        internal sealed class Handle
        {
            internal Sharp.PdfDictionary Dictionary;
        }

        readonly Handle handle;

        internal Sharp.PdfDictionary Dictionary
        {
            get { return handle.Dictionary; }
        }

        internal PdfResource(PdfDocument document, Sharp.PdfDictionary dictionary)
        {
            Document = document;
            handle = document.HandleOf(dictionary);
        }

        public PdfDocument Document { get; private set; }

        public int ObjectNumber
        {
            get { return Dictionary.Reference == null ? 0 : Dictionary.Reference.ObjectNumber; }
        }

        public PdfMetadataResource Metadata
        {
            get
            {
                var d = Dictionary.Elements.GetDictionary("/Metadata");
                return d == null ? null : new PdfMetadataResource(Document, d);
            }
            // As with the page thumbnail, a non-null value is dropped here and only null removes
            // the /Metadata entry, whereas the SDK's setter attaches the given metadata to the
            // resource.
            set
            {
                if (value == null)
                    Dictionary.Elements.Remove("/Metadata");
                Document.Changed();
            }
        }

        public PdfCompression Compression
        {
            get
            {
                var f = Dictionary.Elements["/Filter"];
                string name = f is Sharp.PdfArray && ((Sharp.PdfArray)f).Elements.Count > 0 ? ((Sharp.PdfArray)f).Elements[0].ToString() : (f == null ? "" : f.ToString());
                switch (name)
                {
                    case "": return PdfCompression.None;
                    case "/FlateDecode": return PdfCompression.Zip;
                    case "/LZWDecode": return PdfCompression.Lzw;
                    case "/RunLengthDecode": return PdfCompression.RunLength;
                    case "/CCITTFaxDecode": return PdfCompression.CcittFax;
                    case "/JBIG2Decode": return PdfCompression.Jbig2;
                    case "/DCTDecode": return PdfCompression.Jpeg;
                    case "/JPXDecode": return PdfCompression.Jpeg2000;
                    default: return PdfCompression.Undefined;
                }
            }
            set
            {
                if (value == PdfCompression.Zip && Dictionary.Stream != null && Compression == PdfCompression.None)
                {
                    Dictionary.Stream.Value = StreamCodec.Zip(Dictionary.Stream.Value);
                    Dictionary.Elements.SetName("/Filter", "/FlateDecode");
                    Document.Changed();
                }
            }
        }

        /// <summary>Re-encodes a stream without loss: only Flate over undecoded or Flate data is written.</summary>
        public void CompressLossless(PdfCompression compression, PdfCompressionSettings settings, bool fast)
        {
            Compression = compression;
        }

        internal static void Collect(PdfDocument document, Sharp.PdfDictionary resources, HashSet<Sharp.PdfDictionary> seen, List<PdfResource> result)
        {
            if (resources == null)
                return;
            var xobjects = resources.Elements.GetDictionary("/XObject");
            if (xobjects == null)
                return;
            foreach (string key in xobjects.Elements.Keys)
            {
                var x = xobjects.Elements.GetDictionary(key);
                if (x == null || !seen.Add(x))
                    continue;
                if (x.Elements.GetName("/Subtype") == "/Image")
                    result.Add(new PdfImageResource(document, x));
                else
                {
                    result.Add(new PdfResource(document, x));
                    Collect(document, x.Elements.GetDictionary("/Resources"), seen, result);
                }
            }
        }

        public override bool Equals(object obj)
        {
            return obj is PdfResource && ((PdfResource)obj).handle == handle;
        }

        public override int GetHashCode()
        {
            return handle.GetHashCode();
        }
    }

    public class PdfMetadataResource : PdfResource
    {
        internal PdfMetadataResource(PdfDocument document, Sharp.PdfDictionary dictionary) : base(document, dictionary)
        {
        }

        public PdfMetadataResource(PdfDocument document, byte[] data) : base(document, NewStream(document, data))
        {
        }

        static Sharp.PdfDictionary NewStream(PdfDocument document, byte[] data)
        {
            var d = new Sharp.PdfDictionary(document.Doc);
            d.Elements.SetName("/Type", "/Metadata");
            d.Elements.SetName("/Subtype", "/XML");
            d.CreateStream(data);
            document.Doc.Internals.AddObject(d);
            return d;
        }

        public byte[] GetBytes()
        {
            return StreamCodec.Decode(Dictionary);
        }
    }

    public class PdfEmbeddedFileSpecification
    {
        internal readonly Sharp.PdfDictionary Dictionary;
        readonly PdfDocument document;

        internal PdfEmbeddedFileSpecification(PdfDocument document, Sharp.PdfDictionary dictionary)
        {
            this.document = document;
            Dictionary = dictionary;
        }

        public string Filename
        {
            get
            {
                string s = Dictionary.Elements.GetString("/UF");
                return s.Length > 0 ? s : Dictionary.Elements.GetString("/F");
            }
        }

        public PdfEmbeddedFile EmbeddedFile
        {
            get
            {
                var ef = Dictionary.Elements.GetDictionary("/EF");
                var f = ef == null ? null : ef.Elements.GetDictionary("/F");
                return f == null ? null : new PdfEmbeddedFile(f);
            }
            set
            {
                var ef = new Sharp.PdfDictionary(document.Doc);
                ef.Elements.SetReference("/F", value.Dictionary);
                Dictionary.Elements["/EF"] = ef;
                document.Changed();
            }
        }
    }

    public class PdfEmbeddedFile
    {
        internal readonly Sharp.PdfDictionary Dictionary;

        internal PdfEmbeddedFile(Sharp.PdfDictionary dictionary)
        {
            Dictionary = dictionary;
        }

        public PdfEmbeddedFile(PdfDocument document, string filename)
        {
            Dictionary = new Sharp.PdfDictionary(document.Doc);
            Dictionary.Elements.SetName("/Type", "/EmbeddedFile");
            Dictionary.CreateStream(StreamCodec.Zip(File.ReadAllBytes(filename)));
            Dictionary.Elements.SetName("/Filter", "/FlateDecode");
            document.Doc.Internals.AddObject(Dictionary);
            document.Changed();
        }

        public void Save(string filename)
        {
            File.WriteAllBytes(filename, StreamCodec.Decode(Dictionary));
        }
    }

    /// <summary>The entries of the document's EmbeddedFiles name tree.</summary>
    public class PdfEmbeddedFileSpecificationDictionary : Dictionary<string, PdfEmbeddedFileSpecification>
    {
        PdfDocument document;

        internal static PdfEmbeddedFileSpecificationDictionary Read(PdfDocument document)
        {
            var names = document.Doc.Internals.Catalog.Elements.GetDictionary("/Names");
            var tree = names == null ? null : names.Elements.GetDictionary("/EmbeddedFiles");
            if (tree == null)
                return null;
            var result = new PdfEmbeddedFileSpecificationDictionary { document = document };
            result.ReadNode(tree);
            return result;
        }

        void ReadNode(Sharp.PdfDictionary node)
        {
            var list = node.Elements.GetArray("/Names");
            if (list != null)
            {
                for (int i = 0; i + 1 < list.Elements.Count; i += 2)
                {
                    string key = list.Elements.GetString(i);
                    var spec = list.Elements.GetDictionary(i + 1);
                    if (spec != null)
                        this[key] = new PdfEmbeddedFileSpecification(document, spec);
                }
            }
            var kids = node.Elements.GetArray("/Kids");
            if (kids != null)
                for (int i = 0; i < kids.Elements.Count; i++)
                    ReadNode(kids.Elements.GetDictionary(i));
        }

        /// <summary>Removes every embedded file from the document too.</summary>
        public new void Clear()
        {
            var names = document.Doc.Internals.Catalog.Elements.GetDictionary("/Names");
            if (names != null)
                names.Elements.Remove("/EmbeddedFiles");
            document.Changed();
            base.Clear();
        }
    }

    public enum PdfActionType
    {
        Unknown,
        Goto,
    }

    public class PdfAction
    {
        internal PdfAction(PdfActionType type)
        {
            ActionType = type;
        }

        public PdfActionType ActionType { get; private set; }

        /// <summary>A destination array is read as a go-to action, like a GoTo action dictionary.</summary>
        internal static PdfAction Read(PdfDocument document, Sharp.PdfItem item)
        {
            item = Resolve(item);
            if (item == null)
                return null;
            if (item is Sharp.PdfArray || item is Sharp.PdfString || item is Sharp.PdfName)
                return new PdfGotoAction(new PdfDestinationBase(document, item));
            var d = item as Sharp.PdfDictionary;
            if (d == null)
                return null;
            if (d.Elements.GetName("/S") == "/GoTo")
                return new PdfGotoAction(new PdfDestinationBase(document, d.Elements["/D"]));
            // Every action other than GoTo, such as a URI or Launch action, comes back as a bare
            // Unknown action in this stub, while the SDK reads each of those types into its own
            // action class.
            return new PdfAction(PdfActionType.Unknown);
        }

        internal static Sharp.PdfItem Resolve(Sharp.PdfItem item)
        {
            var r = item as PdfReference;
            return r != null ? r.Value : item;
        }
    }

    public class PdfGotoAction : PdfAction
    {
        internal PdfGotoAction(PdfDestinationBase destination) : base(PdfActionType.Goto)
        {
            Destination = destination;
        }

        public PdfDestinationBase Destination { get; private set; }
    }

    /// <summary>A destination; Page is null when it names no page of the document.</summary>
    public class PdfDestinationBase
    {
        readonly Sharp.PdfItem item;

        internal PdfDestinationBase(PdfDocument document, Sharp.PdfItem item)
        {
            Document = document;
            this.item = PdfAction.Resolve(item);
        }

        public PdfDocument Document { get; private set; }

        public PdfPage Page
        {
            get
            {
                var arr = item as Sharp.PdfArray;
                if (arr == null && item != null)
                    arr = Named(item is Sharp.PdfString ? ((Sharp.PdfString)item).Value : item.ToString().TrimStart('/'));
                if (arr == null || arr.Elements.Count == 0)
                    return null;
                var target = PdfAction.Resolve(arr.Elements[0]) as Sharp.PdfDictionary;
                foreach (PdfPage p in Document.Pages)
                    if (p.Inner == target || (p.Inner.Reference != null && target != null && p.Inner.Reference == target.Reference))
                        return p;
                return null;
            }
        }

        Sharp.PdfArray Named(string name)
        {
            var catalog = Document.Doc.Internals.Catalog;
            var dests = catalog.Elements.GetDictionary("/Dests");
            Sharp.PdfItem found = dests == null ? null : PdfAction.Resolve(dests.Elements["/" + name]);
            var names = catalog.Elements.GetDictionary("/Names");
            if (found == null && names != null)
                found = FindInTree(names.Elements.GetDictionary("/Dests"), name);
            var d = found as Sharp.PdfDictionary;
            return d != null ? PdfAction.Resolve(d.Elements["/D"]) as Sharp.PdfArray : found as Sharp.PdfArray;
        }

        static Sharp.PdfItem FindInTree(Sharp.PdfDictionary node, string name)
        {
            if (node == null)
                return null;
            var list = node.Elements.GetArray("/Names");
            if (list != null)
                for (int i = 0; i + 1 < list.Elements.Count; i += 2)
                    if (list.Elements.GetString(i) == name)
                        return PdfAction.Resolve(list.Elements[i + 1]);
            var kids = node.Elements.GetArray("/Kids");
            if (kids != null)
                for (int i = 0; i < kids.Elements.Count; i++)
                {
                    var f = FindInTree(kids.Elements.GetDictionary(i), name);
                    if (f != null)
                        return f;
                }
            return null;
        }
    }

    public class PdfBookmarkCollection
    {
        readonly PdfDocument document;
        readonly Sharp.PdfOutlineCollection outlines;

        internal PdfBookmarkCollection(PdfDocument document, Sharp.PdfOutlineCollection outlines)
        {
            this.document = document;
            this.outlines = outlines;
        }

        public int Count
        {
            get { return outlines.Count; }
        }

        public PdfBookmark this[int index]
        {
            get { return new PdfBookmark(document, outlines, outlines[index]); }
        }
    }

    public class PdfBookmark
    {
        readonly PdfDocument document;
        readonly Sharp.PdfOutlineCollection parent;
        readonly Sharp.PdfOutline outline;

        internal PdfBookmark(PdfDocument document, Sharp.PdfOutlineCollection parent, Sharp.PdfOutline outline)
        {
            this.document = document;
            this.parent = parent;
            this.outline = outline;
        }

        public string Title
        {
            get { return outline.Title; }
        }

        public PdfBookmarkCollection ChildBookmarks
        {
            get { return new PdfBookmarkCollection(document, outline.Outlines); }
        }

        public PdfAction Action
        {
            get { return PdfAction.Read(document, outline.Elements["/A"]); }
        }

        public PdfDestinationBase Destination
        {
            get
            {
                var d = outline.Elements["/Dest"];
                if (d == null && outline.DestinationPage != null)
                    return new PdfDestinationBase(document, new Sharp.PdfArray(document.Doc, outline.DestinationPage.Reference));
                return d == null ? null : new PdfDestinationBase(document, d);
            }
        }

        public void Remove()
        {
            parent.Remove(outline);
            document.Changed();
        }
    }
}
