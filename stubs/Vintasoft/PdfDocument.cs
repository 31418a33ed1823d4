// Stands in for the Vintasoft imaging SDK: a PDF document held by PDFsharp. PDFsharp writes a
// document once, so every write goes through a fresh copy (Commit), which also feeds text
// extraction (PdfPig) and rendering.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using PdfSharp.Pdf.IO;
using Vintasoft.Imaging.Pdf.Content.TextExtraction;
using Vintasoft.Imaging.Pdf.Security;
using Vintasoft.Imaging.Pdf.Tree;
using Vintasoft.Imaging.Pdf.Tree.Fonts;
using Vintasoft.Imaging.Pdf.Tree.Annotations;
using Sharp = PdfSharp.Pdf;

namespace Vintasoft.Imaging.Pdf
{
    public class PdfDocument : IDisposable
    {
        internal Sharp.PdfDocument Doc;
        Stream sourceStream;
        string sourcePath;
        string password;
        EncryptionSystem encryption;
        byte[] bytes;
        bool dirty = true;
        Sharp.PdfDocument importCopy;
        UglyToad.PdfPig.PdfDocument textDoc;
        readonly Dictionary<int, PdfTextRegion> textRegions = new Dictionary<int, PdfTextRegion>();
        PdfPageCollection pages;
        PdfFontManager fontManager;
        PdfRenderingSettings renderingSettings = new PdfRenderingSettings();
        readonly Dictionary<Sharp.PdfDictionary, PdfResource.Handle> handles = new Dictionary<Sharp.PdfDictionary, PdfResource.Handle>();

        static PdfDocument()
        {
            StandInFontResolver.Install();
        }

        public PdfDocument() : this(PdfFormat.Pdf_14)
        {
        }

        public PdfDocument(PdfFormat format)
        {
            Doc = new Sharp.PdfDocument();
            Doc.Version = format.VersionNumber;
            pages = new PdfPageCollection(this);
            AuthorizationResult = AuthorizationResult.Authorized;
        }

        public PdfDocument(string filename) : this(filename, false)
        {
        }

        public PdfDocument(string filename, bool readOnly)
        {
            sourcePath = filename;
            Load(File.ReadAllBytes(filename));
        }

        public PdfDocument(Stream stream) : this(stream, false)
        {
        }

        public PdfDocument(Stream stream, bool readOnly)
        {
            sourceStream = stream;
            MemoryStream ms = new MemoryStream();
            stream.Position = 0;
            stream.CopyTo(ms);
            Load(ms.ToArray());
        }

        void Load(byte[] data)
        {
            bytes = data;
            pages = new PdfPageCollection(this);
            AuthorizationResult = TryOpen(null) ? AuthorizationResult.Authorized : AuthorizationResult.UserPasswordIsRequired;
            if (Doc == null)
                Doc = new Sharp.PdfDocument();
        }

        bool TryOpen(string pwd)
        {
            try
            {
                Sharp.PdfDocument d = pwd == null
                    ? PdfReader.Open(new MemoryStream(bytes), PdfDocumentOpenMode.Modify, args => args.Abort = true)
                    : PdfReader.Open(new MemoryStream(bytes), pwd, PdfDocumentOpenMode.Modify);
                Doc = d;
                password = pwd;
                dirty = false;
                pages.Rebind();
                return true;
            }
            catch (PdfReaderException e)
            {
                if (e.Message.IndexOf("password", StringComparison.OrdinalIgnoreCase) < 0)
                    throw;
                return false;
            }
        }

        public AuthorizationResult AuthorizationResult { get; private set; }

        public AuthorizationResult Authenticate(string pwd)
        {
            if (TryOpen(pwd))
                AuthorizationResult = AuthorizationResult.Authorized;
            return AuthorizationResult;
        }

        internal PdfResource.Handle HandleOf(Sharp.PdfDictionary dictionary)
        {
            PdfResource.Handle h;
            if (!handles.TryGetValue(dictionary, out h))
                handles[dictionary] = h = new PdfResource.Handle { Dictionary = dictionary };
            return h;
        }

        /// <summary>Marks the document changed, so the next read of its bytes writes it anew.</summary>
        internal void Changed()
        {
            dirty = true;
        }

        /// <summary>The document as bytes; a changed document is written and read back first.</summary>
        internal byte[] GetBytes()
        {
            if (dirty || bytes == null)
            {
                MemoryStream ms = new MemoryStream();
                // A reopened document lost its encryption: it is set again, as the SDK keeps it.
                if (encryption != null)
                    encryption.Apply(Doc);
                Doc.Save(ms, false);
                bytes = ms.ToArray();
                HashSet<Sharp.PdfObject> written = new HashSet<Sharp.PdfObject>(Doc.Internals.AllObjects);
                Doc = password == null
                    ? PdfReader.Open(new MemoryStream(bytes), PdfDocumentOpenMode.Modify)
                    : PdfReader.Open(new MemoryStream(bytes), password, PdfDocumentOpenMode.Modify);
                // Saving numbered the written objects as in the copy, so handed-out resources move to theirs.
                List<PdfResource.Handle> moved = new List<PdfResource.Handle>(handles.Values);
                handles.Clear();
                foreach (PdfResource.Handle h in moved)
                {
                    Sharp.PdfDictionary d = written.Contains(h.Dictionary) ? Doc.Internals.GetObject(h.Dictionary.Reference.ObjectID) as Sharp.PdfDictionary : null;
                    if (d != null)
                        handles[h.Dictionary = d] = h;
                }
                dirty = false;
                pages.Rebind();
                if (importCopy != null)
                    importCopy.Dispose();
                importCopy = null;
                if (textDoc != null)
                    textDoc.Dispose();
                textDoc = null;
                textRegions.Clear();
                // PDFsharp's own Flate streams lack zlib's checksum: mended, the copy is written again.
                if (StreamCodec.Mend(Doc))
                {
                    dirty = true;
                    return GetBytes();
                }
            }
            return bytes;
        }

        /// <summary>A copy opened for import, since PDFsharp copies pages only out of such a document.</summary>
        internal Sharp.PdfDocument GetImportCopy()
        {
            byte[] data = GetBytes();
            if (importCopy == null)
                importCopy = password == null
                    ? PdfReader.Open(new MemoryStream(data), PdfDocumentOpenMode.Import)
                    : PdfReader.Open(new MemoryStream(data), password, PdfDocumentOpenMode.Import);
            return importCopy;
        }

        internal UglyToad.PdfPig.Content.Page GetPigPage(int pageIndex)
        {
            GetBytes();
            if (textDoc == null)
                textDoc = password == null
                    ? UglyToad.PdfPig.PdfDocument.Open(bytes)
                    : UglyToad.PdfPig.PdfDocument.Open(bytes, new UglyToad.PdfPig.ParsingOptions { Password = password });
            return textDoc.GetPage(pageIndex + 1);
        }

        internal PdfTextRegion GetTextRegion(int pageIndex)
        {
            if (dirty || !textRegions.ContainsKey(pageIndex))
                textRegions[pageIndex] = PdfTextRegion.FromPage(GetPigPage(pageIndex));
            return textRegions[pageIndex];
        }

        public PdfPageCollection Pages
        {
            get { return pages; }
        }

        public PdfFormat Format
        {
            get { return new PdfFormat((Doc.Version / 10) + "." + (Doc.Version % 10), false, true); }
        }

        public PdfRenderingSettings RenderingSettings
        {
            get { return renderingSettings; }
            set { renderingSettings = value; }
        }

        public PdfFontManager FontManager
        {
            get
            {
                if (fontManager == null)
                    fontManager = new PdfFontManager(this);
                return fontManager;
            }
        }

        public PdfDocumentInformation DocumentInformation
        {
            get { return new PdfDocumentInformation(this); }
            set
            {
                // Here a non-null value is ignored and only null clears the Info entries, whereas
                // the SDK property stores the information it is given.
                if (value == null)
                    Doc.Info.Elements.Clear();
                Changed();
            }
        }

        public PdfMetadataResource Metadata
        {
            get
            {
                var s = Doc.Internals.Catalog.Elements.GetDictionary("/Metadata");
                return s == null ? null : new PdfMetadataResource(this, s);
            }
            set
            {
                if (value == null)
                    Doc.Internals.Catalog.Elements.Remove("/Metadata");
                else
                    Doc.Internals.Catalog.Elements.SetReference("/Metadata", value.Dictionary);
                Changed();
            }
        }

        public PdfEmbeddedFileSpecificationDictionary EmbeddedFiles
        {
            get { return PdfEmbeddedFileSpecificationDictionary.Read(this); }
        }

        public PdfBookmarkCollection Bookmarks
        {
            get { return Doc.Outlines.Count == 0 ? null : new PdfBookmarkCollection(this, Doc.Outlines); }
            set
            {
                // A non-null collection is ignored in this stub and only null removes the outline
                // tree, unlike the SDK setter, which puts the given bookmarks into the document.
                if (value == null)
                {
                    Doc.Outlines.Clear();
                    Doc.Internals.Catalog.Elements.Remove("/Outlines");
                }
                Changed();
            }
        }

        public PdfAction OpenAction
        {
            get { return PdfAction.Read(this, Doc.Internals.Catalog.Elements["/OpenAction"]); }
            set
            {
                // Only null has an effect here, removing the catalog's /OpenAction; a non-null
                // action is ignored, whereas the SDK sets it as the document's open action.
                if (value == null)
                    Doc.Internals.Catalog.Elements.Remove("/OpenAction");
                Changed();
            }
        }

        public PdfImageResource[] GetImages()
        {
            List<PdfImageResource> res = new List<PdfImageResource>();
            foreach (PdfResource r in GetResources())
                if (r is PdfImageResource)
                    res.Add((PdfImageResource)r);
            return res.ToArray();
        }

        /// <summary>The image and form XObjects that the pages use, each once.</summary>
        public PdfResource[] GetResources()
        {
            List<PdfResource> res = new List<PdfResource>();
            HashSet<Sharp.PdfDictionary> seen = new HashSet<Sharp.PdfDictionary>();
            foreach (Sharp.PdfPage p in Doc.Pages)
                PdfResource.Collect(this, p.Elements.GetDictionary("/Resources"), seen, res);
            return res.ToArray();
        }

        public PdfFont[] GetFonts()
        {
            List<PdfFont> res = new List<PdfFont>();
            HashSet<Sharp.PdfDictionary> seen = new HashSet<Sharp.PdfDictionary>();
            foreach (Sharp.PdfPage p in Doc.Pages)
            {
                var fonts = p.Resources.Elements.GetDictionary("/Font");
                if (fonts == null)
                    continue;
                foreach (string key in fonts.Elements.Keys)
                {
                    var f = fonts.Elements.GetDictionary(key);
                    if (f != null && seen.Add(f))
                        res.Add(new PdfFont(f));
                }
            }
            return res.ToArray();
        }

        /// <summary>Pages outside the page tree do not survive a PDFsharp write; none are counted.</summary>
        public int RemoveUnusedPages()
        {
            return 0;
        }

        /// <summary>Drops named destinations and name-tree entries that point nowhere.</summary>
        public int RemoveUnusedNames()
        {
            var names = Doc.Internals.Catalog.Elements.GetDictionary("/Names");
            // The stub removes /Names only when that dictionary is empty, giving 1. It never looks
            // at named destinations or name-tree entries, so a filled /Names gives 0, whereas the
            // SDK drops the unused names themselves.
            if (names == null || names.Elements.Count > 0)
                return 0;
            Doc.Internals.Catalog.Elements.Remove("/Names");
            Changed();
            return 1;
        }

        /// <summary>Unreferenced objects are left out when PDFsharp writes the document.</summary>
        public void RemoveUnusedNamedResources()
        {
            Changed();
        }

        public void RemoveDuplicateResources()
        {
            // Nothing is merged here: the call only marks the document changed, so identical
            // resources stay separate, unlike the SDK method, which merges duplicates.
            Changed();
        }

        public void Optimize(PdfOptimizeSettings settings)
        {
            // Only ContentCompression is read here, and only to switch content compression on or
            // off. ResourceCompression and ImageCompression are ignored, whereas the SDK applies
            // all three settings.
            Doc.Options.CompressContentStreams = settings.ContentCompression != PdfCompression.None;
            Doc.Options.NoCompression = false;
            Changed();
        }

        void Write(Stream stream, PdfFormat format)
        {
            if (format != null)
                Doc.Version = format.VersionNumber;
            Doc.Options.CompressContentStreams = true;
            Changed();
            byte[] data = GetBytes();
            stream.Write(data, 0, data.Length);
            stream.Flush();
        }

        void WriteTo(string path, PdfFormat format)
        {
            MemoryStream ms = new MemoryStream();
            Write(ms, format);
            File.WriteAllBytes(path, ms.ToArray());
        }

        void WriteToSource(PdfFormat format)
        {
            if (sourceStream != null)
            {
                sourceStream.Position = 0;
                sourceStream.SetLength(0);
                Write(sourceStream, format);
            }
            else if (sourcePath != null)
            {
                WriteTo(sourcePath, format);
            }
            else
            {
                throw new InvalidOperationException("The document has no source to write to.");
            }
        }

        void Encrypt(EncryptionSystem encryption)
        {
            if (encryption == null)
                return;
            encryption.Apply(Doc);
            this.encryption = encryption;
            password = encryption.AppliedOwnerPassword;
        }

        public void Pack(string filename)
        {
            WriteTo(filename, null);
        }

        public void Pack(Stream stream)
        {
            Write(stream, null);
        }

        public void Pack(Stream stream, PdfFormat format)
        {
            Write(stream, format);
        }

        public void Pack(PdfFormat format, EncryptionSystem encryption)
        {
            Encrypt(encryption);
            WriteToSource(format);
        }

        public void Pack(string filename, PdfFormat format, EncryptionSystem encryption)
        {
            Encrypt(encryption);
            WriteTo(filename, format);
        }

        public void Save(Stream stream)
        {
            Write(stream, null);
        }

        public void Save(string filename)
        {
            WriteTo(filename, null);
        }

        /// <summary>Writes the changes back into the file or stream the document came from.</summary>
        public void SaveChanges()
        {
            WriteToSource(null);
        }

        public void Dispose()
        {
            if (importCopy != null)
                importCopy.Dispose();
            if (textDoc != null)
                textDoc.Dispose();
            importCopy = null;
            textDoc = null;
        }
    }

    public class PdfFormat
    {
        public static readonly PdfFormat Pdf_14 = new PdfFormat("1.4", false, true);

        /// <summary>PDFsharp writes a classic cross-reference table in binary form; both flags are kept only.</summary>
        public PdfFormat(string version, bool compressedCrossReferenceTable, bool binaryFormat)
        {
            // Both flags are dropped and only the version string is stored. The Format property
            // therefore always reports false and true whatever the file holds.
            Version = version;
        }

        public string Version { get; private set; }

        internal int VersionNumber
        {
            get
            {
                string[] p = Version.Split('.');
                int major, minor;
                if (p.Length == 2 && int.TryParse(p[0], out major) && int.TryParse(p[1], out minor))
                    return major * 10 + minor;
                return 14;
            }
        }
    }

    [Flags]
    public enum PdfCompression
    {
        Undefined = 0,
        None = 1,
        AsciiHex = 2,
        Ascii85 = 4,
        Lzw = 8,
        Zip = 16,
        Flate = 16,
        RunLength = 32,
        CcittFax = 64,
        Jbig2 = 128,
        Jpeg = 256,
        Jpeg2000 = 512,
        Auto = 1024,
    }

    public class PdfOptimizeSettings
    {
        public PdfOptimizeSettings(PdfCompression contentCompression, PdfCompression resourceCompression, PdfCompression imageCompression)
        {
            ContentCompression = contentCompression;
            ResourceCompression = resourceCompression;
            ImageCompression = imageCompression;
        }

        public PdfCompression ContentCompression { get; private set; }
        public PdfCompression ResourceCompression { get; private set; }
        public PdfCompression ImageCompression { get; private set; }
    }

    public class PdfRenderingSettings
    {
        public Resolution Resolution { get; set; } = new Resolution(96, 96);
        public float Zoom { get; set; } = 1;
        public System.Drawing.Drawing2D.InterpolationMode InterpolationMode { get; set; }
        public System.Drawing.Drawing2D.SmoothingMode SmoothingMode { get; set; }
        public Rendering.PdfRenderingMode RenderingMode { get; set; }
        public bool UsePageRotateProperty { get; set; } = true;
    }

    public class PdfDocumentInformation
    {
        readonly PdfDocument document;

        internal PdfDocumentInformation(PdfDocument document)
        {
            this.document = document;
        }

        public string Creator
        {
            get { return document.Doc.Info.Creator; }
            set { document.Doc.Info.Creator = value; document.Changed(); }
        }

        public string Producer
        {
            get { return document.Doc.Info.Producer; }
            set { document.Doc.Info.Elements.SetString("/Producer", value); document.Changed(); }
        }
    }
}

namespace Vintasoft.Imaging.Pdf.Rendering
{
    public enum PdfRenderingMode
    {
        Normal,
        HighSpeed,
        HighQualityVector,
    }
}
