// Stands in for the Vintasoft imaging SDK: page annotations. Annotations read from the PDF keep
// their dictionaries (removing one removes it from the page); ones made here live in the list.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Vintasoft.Imaging.Pdf.Tree;
using Sharp = PdfSharp.Pdf;

namespace Vintasoft.Imaging.Pdf.Tree.Annotations
{
    public class PdfAnnotationList : IEnumerable<PdfAnnotation>
    {
        readonly List<PdfAnnotation> items = new List<PdfAnnotation>();
        PdfPage page;

        /// <summary>
        /// The document argument is ignored in this stub, and the SDK's constructor makes the list
        /// for that document. Only a list built by Read is tied to a page, so removing from a list
        /// made here takes nothing out of any PDF.
        /// </summary>
        public PdfAnnotationList(PdfDocument document)
        {
        }

        internal static PdfAnnotationList Read(PdfPage page)
        {
            PdfAnnotationList list = new PdfAnnotationList(page.Document) { page = page };
            var annots = page.Inner.Elements.GetArray("/Annots");
            for (int i = 0; i < annots.Elements.Count; i++)
            {
                var d = annots.Elements.GetDictionary(i);
                if (d != null)
                    list.items.Add(PdfAnnotation.Create(page, d));
            }
            return list;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public PdfAnnotation this[int index]
        {
            get { return items[index]; }
        }

        public void Add(PdfAnnotation annotation)
        {
            items.Add(annotation);
        }

        public void Remove(PdfAnnotation annotation)
        {
            int i = items.IndexOf(annotation);
            if (i >= 0)
                RemoveAt(i);
        }

        public void RemoveAt(int index)
        {
            Drop(items[index]);
            items.RemoveAt(index);
        }

        public void Clear()
        {
            foreach (PdfAnnotation a in items)
                Drop(a);
            items.Clear();
        }

        void Drop(PdfAnnotation a)
        {
            if (page == null || a.Dictionary == null)
                return;
            var annots = page.Inner.Elements.GetArray("/Annots");
            for (int i = annots.Elements.Count - 1; i >= 0; i--)
                if (annots.Elements.GetDictionary(i) == a.Dictionary)
                    annots.Elements.RemoveAt(i);
            page.Document.Changed();
        }

        public IEnumerator<PdfAnnotation> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    [System.Flags]
    public enum PdfAnnotationFlags
    {
        None = 0,
        NoZoom = 8,
        NoRotate = 16,
    }

    public class PdfAnnotation
    {
        internal Sharp.PdfDictionary Dictionary;
        RectangleF rectangle;

        protected PdfAnnotation(PdfPage page)
        {
            Page = page;
            AppearanceGenerator = new PdfAnnotationAppearanceGenerator();
        }

        internal static PdfAnnotation Create(PdfPage page, Sharp.PdfDictionary d)
        {
            PdfAnnotation a;
            switch (d.Elements.GetName("/Subtype"))
            {
                case "/Link": a = new PdfLinkAnnotation(page); break;
                case "/Widget": a = new PdfWidgetAnnotation(page); break;
                case "/Square": a = new PdfSquareAnnotation(page); break;
                default: a = new PdfAnnotation(page); break;
            }
            a.Dictionary = d;
            var r = d.Elements.GetRectangle("/Rect");
            a.rectangle = RectangleF.FromLTRB((float)r.X1, (float)r.Y1, (float)r.X2, (float)r.Y2);
            a.Name = d.Elements.GetString("/NM");
            a.Flags = (PdfAnnotationFlags)d.Elements.GetInteger("/F");
            return a;
        }

        public PdfPage Page { get; private set; }
        public string Name { get; set; }
        public PdfAnnotationFlags Flags { get; set; }
        public PdfAnnotationAppearanceGenerator AppearanceGenerator { get; private set; }

        /// <summary>In page units, origin bottom left.</summary>
        public RectangleF Rectangle
        {
            get { return rectangle; }
            set { rectangle = value; }
        }

        /// <summary>
        /// The document argument is ignored, unlike the SDK, which copies the annotation into that
        /// document. The copy has no dictionary, so dropping it from a list leaves the PDF
        /// unchanged.
        /// </summary>
        public PdfAnnotation CreateCopy(PdfDocument document)
        {
            PdfAnnotation a = (PdfAnnotation)MemberwiseClone();
            a.Dictionary = null;
            return a;
        }
    }

    public class PdfAnnotationAppearanceGenerator
    {
        /// <summary>
        /// Empty in this stub, so no appearance is made; in the SDK this call creates the
        /// annotation's appearance.
        /// </summary>
        public void SetAppearance(PdfAnnotation annotation)
        {
        }
    }

    public class PdfSquareAnnotation : PdfAnnotation
    {
        public PdfSquareAnnotation(PdfPage page) : base(page)
        {
        }

        public Color Color { get; set; }
        public Color InteriorColor { get; set; }
        public float BorderWidth { get; set; }
        public float Opacity { get; set; } = 1;
    }

    public class PdfWidgetAnnotation : PdfAnnotation
    {
        internal PdfWidgetAnnotation(PdfPage page) : base(page)
        {
        }
    }

    public class PdfLinkAnnotation : PdfAnnotation
    {
        internal PdfLinkAnnotation(PdfPage page) : base(page)
        {
        }

        public string Title
        {
            get { return Dictionary == null ? "" : Dictionary.Elements.GetString("/Contents"); }
        }

        public PdfDestinationBase Destination
        {
            get
            {
                var d = Dictionary == null ? null : Dictionary.Elements["/Dest"];
                return d == null ? null : new PdfDestinationBase(Page.Document, d);
            }
        }

        public PdfAction ActivateAction
        {
            get { return Dictionary == null ? null : PdfAction.Read(Page.Document, Dictionary.Elements["/A"]); }
        }
    }
}
