// Stands in for the Vintasoft imaging SDK: document processing (clean-up, PDF/A conversion and
// verification). Conversion marks the document as PDF/A-1b/2b/3b through PDFsharp (XMP
// identification and an sRGB output intent); verification checks the identification, the output
// intent, encryption and font embedding.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using PdfSharp.Pdf.IO;
using Vintasoft.Imaging.Pdf.Tree;
using Vintasoft.Imaging.Pdf.Tree.Fonts;
using Vintasoft.Imaging.Processing;
using Sharp = PdfSharp.Pdf;

namespace Vintasoft.Imaging.Processing
{
    public class ProgressEventArgs : EventArgs
    {
        internal ProgressEventArgs(int progress)
        {
            Progress = progress;
        }

        public int Progress { get; private set; }
    }

    public class ProcessingState
    {
        public event EventHandler<ProgressEventArgs> Progress;

        internal void Report(int percent)
        {
            if (Progress != null)
                Progress(this, new ProgressEventArgs(percent));
        }
    }

    public class TriggerActivationResult
    {
        internal TriggerActivationResult(object target)
        {
            Target = target;
        }

        /// <summary>The page or document the rule failed on.</summary>
        public object Target { get; private set; }
    }

    public class ProcessingResult : IDisposable
    {
        internal ProcessingResult(string description, Dictionary<string, List<TriggerActivationResult>> triggers)
        {
            Description = description;
            ActivatedTriggers = triggers;
        }

        public string Description { get; private set; }

        /// <summary>Failed rules by name, each with what it failed on.</summary>
        public Dictionary<string, List<TriggerActivationResult>> ActivatedTriggers { get; private set; }

        public bool IsSuccessful
        {
            get { return ActivatedTriggers.Count == 0; }
        }

        public bool IsPassed
        {
            get { return ActivatedTriggers.Count == 0; }
        }

        public void Dispose()
        {
        }
    }
}

namespace Vintasoft.Imaging.Pdf.Processing
{
    public class PdfDocumentCleanupCommand
    {
        public bool RemoveInvalidBookmarks { get; set; }
        public bool RemoveInvalidLinks { get; set; }
        public bool RemoveUnusedPages { get; set; }
        public bool RemoveUnusedNames { get; set; }
        public bool RemoveDuplicateResources { get; set; }
        public bool RemoveUnusedNamedResources { get; set; }

        public ProcessingResult Execute(PdfDocument document)
        {
            if (RemoveUnusedPages)
                document.RemoveUnusedPages();
            if (RemoveUnusedNames)
                document.RemoveUnusedNames();
            if (RemoveDuplicateResources)
                document.RemoveDuplicateResources();
            if (RemoveUnusedNamedResources)
                document.RemoveUnusedNamedResources();
            if (RemoveInvalidLinks)
                foreach (PdfPage page in document.Pages)
                {
                    var list = page.Annotations;
                    for (int i = list == null ? 0 : list.Count - 1; i >= 0; i--)
                    {
                        var link = list[i] as Tree.Annotations.PdfLinkAnnotation;
                        if (link != null && link.Destination != null && link.Destination.Page == null)
                            list.RemoveAt(i);
                    }
                }
            if (RemoveInvalidBookmarks)
                RemoveBookmarks(document.Bookmarks);
            return new ProcessingResult("Document cleaned up.", new Dictionary<string, List<TriggerActivationResult>>());
        }

        static void RemoveBookmarks(PdfBookmarkCollection bookmarks)
        {
            for (int i = bookmarks == null ? 0 : bookmarks.Count - 1; i >= 0; i--)
            {
                PdfBookmark b = bookmarks[i];
                RemoveBookmarks(b.ChildBookmarks);
                if (b.Destination != null && b.Destination.Page == null)
                    b.Remove();
            }
        }
    }
}

namespace Vintasoft.Imaging.Pdf.Processing.PdfA
{
    public abstract class PdfAVerifier
    {
        readonly int part;

        protected PdfAVerifier(int part)
        {
            this.part = part;
        }

        public ProcessingResult Verify(PdfDocument document, ProcessingState state)
        {
            var triggers = new Dictionary<string, List<TriggerActivationResult>>();
            Action<string, object> fail = (rule, target) =>
            {
                if (!triggers.ContainsKey(rule))
                    triggers[rule] = new List<TriggerActivationResult>();
                triggers[rule].Add(new TriggerActivationResult(target));
            };
            var catalog = document.Doc.Internals.Catalog;
            var metadata = catalog.Elements.GetDictionary("/Metadata");
            string xmp = metadata == null ? "" : Encoding.UTF8.GetString(StreamCodec.Decode(metadata));
            if (!xmp.Contains("<pdfaid:part>" + part + "</pdfaid:part>") && !xmp.Contains("pdfaid:part=\"" + part + "\""))
                fail("PDF/A-" + part + " identification is missing in the XMP metadata", document);
            if (catalog.Elements.GetArray("/OutputIntents") == null)
                fail("Output intent is missing", document);
            if (document.Doc.SecuritySettings.IsEncrypted)
                fail("Document is encrypted", document);
            for (int i = 0; i < document.Pages.Count; i++)
            {
                PdfPage page = document.Pages[i];
                var fonts = page.Inner.Resources.Elements.GetDictionary("/Font");
                if (fonts != null)
                    foreach (string key in fonts.Elements.Keys)
                    {
                        var f = fonts.Elements.GetDictionary(key);
                        if (f != null && !new PdfFont(f).IsFullyDefined)
                        {
                            fail("Font is not embedded", page);
                            break;
                        }
                    }
                if (state != null)
                    state.Report((i + 1) * 100 / document.Pages.Count);
            }
            return new ProcessingResult(triggers.Count == 0 ? "Document is PDF/A-" + part + "b." : "Document is not PDF/A-" + part + "b.", triggers);
        }
    }

    public class PdfA1bVerifier : PdfAVerifier
    {
        public PdfA1bVerifier() : base(1)
        {
        }
    }

    public class PdfA2bVerifier : PdfAVerifier
    {
        public PdfA2bVerifier() : base(2)
        {
        }
    }

    public class PdfA3bVerifier : PdfAVerifier
    {
        public PdfA3bVerifier() : base(3)
        {
        }
    }

    /// <summary>
    /// Writes the document marked as PDF/A (XMP identification, output intent) and checks the
    /// result with the verifier of the same part.
    /// </summary>
    public abstract class PdfAConverter
    {
        readonly int part;

        protected PdfAConverter(int part)
        {
            this.part = part;
        }

        /// <summary>
        /// These four settings are stored but never read in this stub: Convert only rewrites the
        /// XMP identification and the file version. The Vintasoft converter uses its default RGB
        /// and CMYK ICC profiles to convert device colours, and the output intent profile for the
        /// output intent.
        /// </summary>
        public byte[] DefaultCmykIccProfile { get; set; }
        public byte[] DefaultRgbIccProfile { get; set; }
        public byte[] OutputIntentDestIccProfile { get; set; }
        public PdfCompression LzwFixupCompression { get; set; }

        public ProcessingResult Convert(string source, string destination, ProcessingState state)
        {
            byte[] result = Convert(File.ReadAllBytes(source));
            File.WriteAllBytes(destination, result);
            return Check(result, state);
        }

        public ProcessingResult Convert(Stream source, Stream destination, ProcessingState state)
        {
            MemoryStream ms = new MemoryStream();
            source.Position = 0;
            source.CopyTo(ms);
            byte[] result = Convert(ms.ToArray());
            destination.Write(result, 0, result.Length);
            return Check(result, state);
        }

        ProcessingResult Check(byte[] result, ProcessingState state)
        {
            PdfAVerifier verifier = part == 1 ? (PdfAVerifier)new PdfA1bVerifier() : part == 2 ? (PdfAVerifier)new PdfA2bVerifier() : new PdfA3bVerifier();
            using (PdfDocument doc = new PdfDocument(new MemoryStream(result)))
                return verifier.Verify(doc, state);
        }

        byte[] Convert(byte[] data)
        {
            var doc = PdfReader.Open(new MemoryStream(data), PdfDocumentOpenMode.Modify);
            doc.SetPdfA();
            MemoryStream ms = new MemoryStream();
            doc.Save(ms, false);
            doc = PdfReader.Open(new MemoryStream(ms.ToArray()), PdfDocumentOpenMode.Modify);
            var metadata = doc.Internals.Catalog.Elements.GetDictionary("/Metadata");
            if (metadata != null)
            {
                string xmp = Encoding.UTF8.GetString(StreamCodec.Decode(metadata))
                    .Replace("<pdfaid:part>1</pdfaid:part>", "<pdfaid:part>" + part + "</pdfaid:part>")
                    .Replace("<pdfaid:conformance>A</pdfaid:conformance>", "<pdfaid:conformance>B</pdfaid:conformance>");
                metadata.Elements.Remove("/Filter");
                metadata.Stream.Value = Encoding.UTF8.GetBytes(xmp);
            }
            doc.Version = part == 1 ? 14 : 17;
            ms = new MemoryStream();
            doc.Save(ms, false);
            return ms.ToArray();
        }
    }

    public class PdfA1bConverter : PdfAConverter
    {
        public PdfA1bConverter() : base(1)
        {
        }
    }

    public class PdfA2bConverter : PdfAConverter
    {
        public PdfA2bConverter() : base(2)
        {
        }
    }

    public class PdfA3bConverter : PdfAConverter
    {
        public PdfA3bConverter() : base(3)
        {
        }
    }
}
