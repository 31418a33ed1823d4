// Stands in for the Vintasoft imaging SDK: viewers and visual tools as plain WinForms controls.
// The viewer shows the focused image of its collection, scaled as SizeMode says, with the square
// annotations of a PDF page drawn over it; the tools select, move and search as their callers need.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Vintasoft.Imaging.Pdf.Content.TextExtraction;
using Vintasoft.Imaging.Pdf.Tree;
using Vintasoft.Imaging.Pdf.Tree.Annotations;
using Vintasoft.Imaging.UI;
using Vintasoft.Imaging.UI.VisualTools;
using Vintasoft.Imaging.UI.VisualTools.UserInteraction;

namespace Vintasoft.Imaging.Utils
{
    public class WinFormsSystemClipboard
    {
    }
}

namespace Vintasoft.Imaging.Codecs.Decoders
{
    public class RenderingSettings
    {
    }
}

namespace Vintasoft.Imaging.UI
{
    public enum ImageSizeMode
    {
        Normal,
        BestFit,
        FitToWidth,
        FitToHeight,
        PixelToPixel,
        Zoom,
        FitWidth = FitToWidth,
        FitHeight = FitToHeight,
        ActualSize = PixelToPixel,
    }

    public class FocusedIndexChangedEventArgs : EventArgs
    {
        internal FocusedIndexChangedEventArgs(int oldValue, int newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public int OldValue { get; private set; }
        public int NewValue { get; private set; }
    }

    public class ViewerState
    {
        internal ViewerState(RectangleF visible)
        {
            ImageVisibleRect = visible;
        }

        /// <summary>The part of the image in view, in image pixels.</summary>
        public RectangleF ImageVisibleRect { get; private set; }
    }

    public class ImageViewer : UserControl
    {
        int focusedIndex = -1;
        ImageSizeMode sizeMode = ImageSizeMode.BestFit;
        int zoom = 100;
        VisualTool visualTool;

        public ImageViewer()
        {
            AutoScroll = true;
            DoubleBuffered = true;
            BackColor = SystemColors.AppWorkspace;
            Images.Changed += (s, e) =>
            {
                FocusedIndex = Images.Count == 0 ? -1 : Math.Max(0, Math.Min(focusedIndex, Images.Count - 1));
                UpdateLayout();
            };
        }

        public ImageCollection Images { get; } = new ImageCollection();
        public bool CatchVisualToolExceptions { get; set; }
        public Utils.WinFormsSystemClipboard Clipboard { get; set; }
        public Codecs.Decoders.RenderingSettings ImageRenderingSettings { get; set; }
        /// <summary>
        /// The rotation angle is only stored here and is never applied when painting or mapping
        /// points, unlike the real viewer, which shows the image turned by this angle.
        /// </summary>
        public int ImageRotationAngle { get; set; }
        public bool CenterImage { get; set; }

        public event EventHandler<FocusedIndexChangedEventArgs> FocusedIndexChanged;
        public event KeyEventHandler DeleteKeyPressed;
        public event KeyEventHandler CopyKeyPressed;
        public event KeyEventHandler SelectAllKeyPressed;

        public VintasoftImage Image
        {
            get { return focusedIndex >= 0 && focusedIndex < Images.Count ? Images[focusedIndex] : null; }
        }

        public int FocusedIndex
        {
            get { return focusedIndex; }
            set
            {
                if (value == focusedIndex)
                    return;
                int old = focusedIndex;
                focusedIndex = value;
                UpdateLayout();
                if (FocusedIndexChanged != null)
                    FocusedIndexChanged(this, new FocusedIndexChangedEventArgs(old, value));
                if (visualTool != null)
                    visualTool.FocusedImageChanged();
            }
        }

        public ImageSizeMode SizeMode
        {
            get { return sizeMode; }
            set { sizeMode = value; UpdateLayout(); }
        }

        public int Zoom
        {
            get { return (int)Math.Round(Scale * 100); }
            set { zoom = value; UpdateLayout(); }
        }

        public VisualTool VisualTool
        {
            get { return visualTool; }
            set
            {
                if (visualTool != null)
                    visualTool.Viewer = null;
                visualTool = value;
                if (visualTool != null)
                    visualTool.Viewer = this;
                Invalidate();
            }
        }

        public ViewerState ViewerState
        {
            get
            {
                PointF a = PointToImageF(Point.Empty), b = PointToImageF(new Point(ClientSize.Width, ClientSize.Height));
                return new ViewerState(RectangleF.FromLTRB(a.X, a.Y, b.X, b.Y));
            }
        }

        /// <summary>Screen pixels per image pixel.</summary>
        new float Scale
        {
            get
            {
                VintasoftImage image = Image;
                if (image == null)
                    return zoom / 100f;
                float w = Math.Max(1, ClientSize.Width), h = Math.Max(1, ClientSize.Height);
                switch (sizeMode)
                {
                    case ImageSizeMode.BestFit: return Math.Min(w / image.Width, h / image.Height);
                    case ImageSizeMode.FitToWidth: return w / image.Width;
                    case ImageSizeMode.FitToHeight: return h / image.Height;
                    case ImageSizeMode.Zoom: return zoom / 100f;
                    default: return 1;
                }
            }
        }

        RectangleF ImageBounds
        {
            get
            {
                VintasoftImage image = Image;
                if (image == null)
                    return RectangleF.Empty;
                float s = Scale, w = image.Width * s, h = image.Height * s;
                float x = CenterImage || sizeMode == ImageSizeMode.BestFit ? Math.Max(0, (ClientSize.Width - w) / 2) : 0;
                float y = CenterImage || sizeMode == ImageSizeMode.BestFit ? Math.Max(0, (ClientSize.Height - h) / 2) : 0;
                return new RectangleF(x + AutoScrollPosition.X, y + AutoScrollPosition.Y, w, h);
            }
        }

        void UpdateLayout()
        {
            VintasoftImage image = Image;
            AutoScrollMinSize = image == null ? Size.Empty : new Size((int)(image.Width * Scale), (int)(image.Height * Scale));
            Invalidate();
        }

        public PointF PointToImageF(Point p)
        {
            RectangleF b = ImageBounds;
            float s = Scale;
            return new PointF((p.X - b.X) / s, (p.Y - b.Y) / s);
        }

        public PointF PointToControl(PointF p)
        {
            RectangleF b = ImageBounds;
            float s = Scale;
            return new PointF(b.X + p.X * s, b.Y + p.Y * s);
        }

        public void ScrollToPoint(PointF imagePoint)
        {
            float s = Scale;
            AutoScrollPosition = new Point((int)(imagePoint.X * s - ClientSize.Width / 2), (int)(imagePoint.Y * s - ClientSize.Height / 2));
            Invalidate();
        }

        public void ScrollToCenter()
        {
            VintasoftImage image = Image;
            if (image != null)
                ScrollToPoint(new PointF(image.Width / 2f, image.Height / 2f));
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateLayout();
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            VintasoftImage image = Image;
            if (image == null)
                return;
            e.Graphics.DrawImage(image.Bitmap, ImageBounds);
            if (visualTool != null)
                visualTool.Paint(e.Graphics);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (visualTool != null)
                Run(() => visualTool.MouseDown(e));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (visualTool != null)
                Run(() => visualTool.MouseMove(e));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (visualTool != null)
                Run(() => visualTool.MouseUp(e));
        }

        void Run(Action a)
        {
            try
            {
                a();
            }
            catch when (CatchVisualToolExceptions)
            {
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Delete && DeleteKeyPressed != null)
                DeleteKeyPressed(this, e);
            if (e.Control && e.KeyCode == Keys.C && CopyKeyPressed != null)
                CopyKeyPressed(this, e);
            if (e.Control && e.KeyCode == Keys.A && SelectAllKeyPressed != null)
                SelectAllKeyPressed(this, e);
        }

        /// <summary>A rectangle in page units (origin bottom left) on the control.</summary>
        internal RectangleF PageToControl(PdfPage page, RectangleF r)
        {
            VintasoftImage image = Image;
            float sx = image.Width / page.Size.Width, sy = image.Height / page.Size.Height;
            PointF a = PointToControl(new PointF(r.Left * sx, (page.Size.Height - r.Bottom) * sy));
            PointF b = PointToControl(new PointF(r.Right * sx, (page.Size.Height - r.Top) * sy));
            return RectangleF.FromLTRB(a.X, a.Y, b.X, b.Y);
        }

        /// <summary>A control point in page units.</summary>
        internal PointF ControlToPage(PdfPage page, Point p)
        {
            VintasoftImage image = Image;
            PointF i = PointToImageF(p);
            return new PointF(i.X * page.Size.Width / image.Width, page.Size.Height - i.Y * page.Size.Height / image.Height);
        }
    }

    public class ThumbnailAppearance
    {
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public ButtonBorderStyle BorderStyle { get; set; }
        public int BorderWidth { get; set; }
    }

    public class ThumbnailCaption
    {
        public string CaptionFormat { get; set; }
        public bool IsVisible { get; set; }
        public PaddingF Padding { get; set; }
        public Color TextColor { get; set; }
    }

    public class ThumbnailPaintEventArgs : EventArgs
    {
        internal ThumbnailPaintEventArgs(int index, Graphics graphics)
        {
            ThumbnailIndex = index;
            Graphics = graphics;
        }

        public int ThumbnailIndex { get; private set; }
        public Graphics Graphics { get; private set; }
    }

    /// <summary>Small images of the master viewer's pages in a column; a click focuses the page there.</summary>
    public class ThumbnailViewer : UserControl
    {
        ImageViewer master;
        int focusedIndex = -1;

        public ThumbnailViewer()
        {
            AutoScroll = true;
            DoubleBuffered = true;
        }

        public Utils.WinFormsSystemClipboard Clipboard { get; set; }
        public ThumbnailAppearance FocusedThumbnailAppearance { get; set; }
        public ThumbnailAppearance HoveredThumbnailAppearance { get; set; }
        public ThumbnailAppearance NotReadyThumbnailAppearance { get; set; }
        public ThumbnailAppearance SelectedThumbnailAppearance { get; set; }
        public ThumbnailAppearance ThumbnailAppearance { get; set; }
        public ThumbnailCaption ThumbnailCaption { get; set; }
        public ContextMenuStrip ThumbnailContextMenuStrip { get; set; }
        public PaddingF ThumbnailImagePadding { get; set; }
        public Padding ThumbnailMargin { get; set; }
        public Size ThumbnailSize { get; set; } = new Size(100, 100);
        public int ImageRotationAngle { get; set; }
        /// <summary>
        /// MultiSelect is stored but has no effect in this stub: a click always replaces
        /// SelectedIndices with the one clicked index, unlike the real thumbnail viewer, which lets
        /// several thumbnails be selected when this is set.
        /// </summary>
        public bool MultiSelect { get; set; }
        public List<int> SelectedIndices { get; } = new List<int>();

        public event EventHandler<ThumbnailPaintEventArgs> ThumbnailPainted;

        public ImageViewer MasterViewer
        {
            get { return master; }
            set
            {
                master = value;
                if (master != null)
                {
                    master.Images.Changed += (s, e) => Relayout();
                    master.FocusedIndexChanged += (s, e) => { focusedIndex = e.NewValue; Invalidate(); };
                }
            }
        }

        public int FocusedIndex
        {
            get { return focusedIndex; }
            set
            {
                focusedIndex = value;
                if (master != null)
                    master.FocusedIndex = value;
                Invalidate();
            }
        }

        int Count
        {
            get { return master == null ? 0 : master.Images.Count; }
        }

        int Cell
        {
            get { return ThumbnailSize.Height + ThumbnailMargin.Vertical; }
        }

        void Relayout()
        {
            AutoScrollMinSize = new Size(ThumbnailSize.Width, Count * Cell);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            for (int i = 0; i < Count; i++)
            {
                Rectangle cell = new Rectangle(ThumbnailMargin.Left, i * Cell + ThumbnailMargin.Top + AutoScrollPosition.Y, ThumbnailSize.Width, ThumbnailSize.Height);
                if (!e.ClipRectangle.IntersectsWith(cell))
                    continue;
                ThumbnailAppearance look = i == focusedIndex && FocusedThumbnailAppearance != null ? FocusedThumbnailAppearance : ThumbnailAppearance;
                if (look != null)
                    using (SolidBrush b = new SolidBrush(look.BackColor))
                        e.Graphics.FillRectangle(b, cell);
                VintasoftImage image = master.Images[i];
                float f = Math.Min((float)cell.Width / image.Width, (cell.Height - ThumbnailImagePadding.Bottom) / image.Height);
                e.Graphics.DrawImage(image.Bitmap, cell.X + (cell.Width - image.Width * f) / 2, cell.Y, image.Width * f, image.Height * f);
                if (ThumbnailCaption != null && ThumbnailCaption.IsVisible)
                    using (SolidBrush b = new SolidBrush(ThumbnailCaption.TextColor))
                        e.Graphics.DrawString((ThumbnailCaption.CaptionFormat ?? "").Replace("{PageNumber}", (i + 1).ToString()), Font, b, cell.X, cell.Bottom - Font.Height);
                if (ThumbnailPainted != null)
                    ThumbnailPainted(this, new ThumbnailPaintEventArgs(i, e.Graphics));
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            int i = (e.Y - AutoScrollPosition.Y) / Math.Max(1, Cell);
            if (i >= 0 && i < Count)
            {
                SelectedIndices.Clear();
                SelectedIndices.Add(i);
                FocusedIndex = i;
            }
        }
    }
}

namespace Vintasoft.Imaging.UI.VisualTools
{
    public abstract class VisualTool
    {
        ImageViewer viewer;

        public ImageViewer Viewer
        {
            get { return viewer; }
            internal set
            {
                viewer = value;
                Attached();
            }
        }

        internal virtual void Attached()
        {
        }

        internal virtual void FocusedImageChanged()
        {
        }

        internal virtual void Paint(Graphics g)
        {
        }

        internal virtual void MouseDown(MouseEventArgs e)
        {
        }

        internal virtual void MouseMove(MouseEventArgs e)
        {
        }

        internal virtual void MouseUp(MouseEventArgs e)
        {
        }
    }

    /// <summary>Hands every event to each of its tools in turn.</summary>
    public class CompositeVisualTool : VisualTool
    {
        readonly VisualTool[] tools;

        public CompositeVisualTool(params VisualTool[] tools)
        {
            this.tools = tools;
        }

        internal override void Attached()
        {
            foreach (VisualTool t in tools)
                t.Viewer = Viewer;
        }

        internal override void FocusedImageChanged() { foreach (VisualTool t in tools) t.FocusedImageChanged(); }
        internal override void Paint(Graphics g) { foreach (VisualTool t in tools) t.Paint(g); }
        internal override void MouseDown(MouseEventArgs e) { foreach (VisualTool t in tools) t.MouseDown(e); }
        internal override void MouseMove(MouseEventArgs e) { foreach (VisualTool t in tools) t.MouseMove(e); }
        internal override void MouseUp(MouseEventArgs e) { foreach (VisualTool t in tools) t.MouseUp(e); }
    }

    public class UserInteractionVisualTool : VisualTool
    {
    }

    /// <summary>Drags the view with the middle button.</summary>
    public class PanTool : VisualTool
    {
        Point? start;
        Point origin;

        internal override void MouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Middle)
                return;
            start = e.Location;
            origin = new Point(-Viewer.AutoScrollPosition.X, -Viewer.AutoScrollPosition.Y);
        }

        internal override void MouseMove(MouseEventArgs e)
        {
            if (start.HasValue)
            {
                Viewer.AutoScrollPosition = new Point(origin.X - (e.X - start.Value.X), origin.Y - (e.Y - start.Value.Y));
                Viewer.Invalidate();
            }
        }

        internal override void MouseUp(MouseEventArgs e)
        {
            start = null;
        }
    }
}

namespace Vintasoft.Imaging.UI.VisualTools.UserInteraction
{
    public class InteractionEventArgs : EventArgs
    {
        internal InteractionEventArgs(ImageViewer viewer)
        {
            Viewer = viewer;
        }

        public ImageViewer Viewer { get; private set; }
    }

    public interface IInteractionController
    {
        event EventHandler<InteractionEventArgs> InteractionFinished;
    }

    /// <summary>Moves (and, where allowed, resizes) an object by its bounding rectangle.</summary>
    public class PointBasedObjectRectangularTransformer : IInteractionController
    {
        internal PointBasedObjectRectangularTransformer(object interactiveObject)
        {
            InteractiveObject = interactiveObject;
        }

        public object InteractiveObject { get; private set; }
        /// <summary>
        /// CanResize and CanRotate are only stored in this stub, which draws no grips and never
        /// resizes or rotates the object, unlike the real transformer, which offers resizing and
        /// rotation when these flags allow them.
        /// </summary>
        public bool CanResize { get; set; } = true;
        public bool CanRotate { get; set; } = true;

        public event EventHandler<InteractionEventArgs> InteractionFinished;

        internal void Finish(ImageViewer viewer)
        {
            if (InteractionFinished != null)
                InteractionFinished(this, new InteractionEventArgs(viewer));
        }
    }
}

namespace Vintasoft.Imaging.Pdf.UI
{
    public class PdfTextSearchedEventArgs : EventArgs
    {
        internal PdfTextSearchedEventArgs(PdfTextRegion region, int pageIndex, PdfPage page)
        {
            FoundTextRegion = region;
            PageIndex = pageIndex;
            Page = page;
        }

        public PdfTextRegion FoundTextRegion { get; private set; }
        public int PageIndex { get; private set; }
        public PdfPage Page { get; private set; }
    }

    /// <summary>Highlights the selected text of the focused page and searches the pages' text.</summary>
    public class PdfTextSelectionTool : VisualTool
    {
        public enum TextSearchMode
        {
            Default,
            WholeWord,
        }

        readonly Brush brush;
        int searchPage = -1;
        int searchPos = 0;

        public PdfTextSelectionTool(Brush selectionBrush)
        {
            brush = selectionBrush;
        }

        public PdfTextRegion SelectedRegion { get; set; }

        public event EventHandler<PdfTextSearchedEventArgs> TextSearched;

        PdfPage FocusedPage
        {
            get { return Viewer == null || Viewer.Image == null ? null : Viewer.Image.Page; }
        }

        public void ClearSelection()
        {
            SelectedRegion = null;
            if (Viewer != null)
                Viewer.Invalidate();
        }

        public void SelectAll()
        {
            SelectedRegion = FocusedPage == null ? null : FocusedPage.TextRegion;
            if (Viewer != null)
                Viewer.Invalidate();
        }

        /// <summary>Finds the next (or previous) match from the focused page on; raises TextSearched when found.</summary>
        public bool FindText(string text, bool matchCase, TextSearchMode searchMode, bool backward, bool allDocument)
        {
            PdfPage start = FocusedPage;
            if (start == null)
                return false;
            int count = start.Document.Pages.Count, index = start.Index;
            if (index != searchPage)
            {
                searchPage = index;
                searchPos = backward ? int.MaxValue : 0;
            }
            for (int n = 0; n < (allDocument ? count : 1); n++)
            {
                PdfPage page = start.Document.Pages[searchPage];
                PdfTextRegion region = page.TextRegion;
                int pos = Math.Min(searchPos, region.TextContent.Length);
                PdfTextRegion found;
                while ((found = region.FindText(text, matchCase, ref pos, backward)) != null)
                {
                    int at = backward ? pos : pos - text.Length;
                    bool whole = searchMode != TextSearchMode.WholeWord
                        || ((at == 0 || !char.IsLetterOrDigit(region.TextContent[at - 1]))
                            && (at + text.Length >= region.TextContent.Length || !char.IsLetterOrDigit(region.TextContent[at + text.Length])));
                    if (whole)
                    {
                        searchPos = pos;
                        SelectedRegion = found;
                        if (TextSearched != null)
                            TextSearched(this, new PdfTextSearchedEventArgs(found, searchPage, page));
                        Viewer.Invalidate();
                        return true;
                    }
                }
                searchPage = (searchPage + (backward ? count - 1 : 1)) % count;
                searchPos = backward ? int.MaxValue : 0;
            }
            return false;
        }

        internal override void Paint(Graphics g)
        {
            PdfPage page = FocusedPage;
            if (SelectedRegion == null || SelectedRegion.IsEmpty || page == null)
                return;
            foreach (PdfTextRegionSymbol s in SelectedRegion.Symbols)
                g.FillRectangle(brush, Viewer.PageToControl(page, s.Region.Bounds));
        }
    }
}

namespace Vintasoft.Imaging.Pdf.UI.Annotations
{
    public enum PdfAnnotationInteractionMode
    {
        Markup,
        CreateEditDelete,
    }

    public class PdfAnnotationPointsEditor
    {
        readonly ImageViewer viewer;

        internal PdfAnnotationPointsEditor(ImageViewer viewer)
        {
            this.viewer = viewer;
        }

        public void RefreshFigure()
        {
            if (viewer != null)
                viewer.Invalidate();
        }
    }

    public class PdfAnnotationView
    {
        internal PdfAnnotationView(PdfAnnotation annotation, ImageViewer viewer)
        {
            Annotation = annotation;
            PointsEditor = new PdfAnnotationPointsEditor(viewer);
        }

        internal static PdfAnnotationView Create(PdfAnnotation annotation, ImageViewer viewer)
        {
            if (annotation is PdfSquareAnnotation)
                return new PdfSquareAnnotationView((PdfSquareAnnotation)annotation, viewer);
            if (annotation is PdfWidgetAnnotation)
                return new PdfSignatureWidgetAnnotationView(annotation, viewer);
            return new PdfAnnotationView(annotation, viewer);
        }

        public PdfAnnotation Annotation { get; private set; }
        public PdfAnnotationPointsEditor PointsEditor { get; private set; }
    }

    public class PdfSquareAnnotationView : PdfAnnotationView
    {
        internal PdfSquareAnnotationView(PdfSquareAnnotation annotation, ImageViewer viewer) : base(annotation, viewer)
        {
        }

        public new PdfSquareAnnotation Annotation
        {
            get { return (PdfSquareAnnotation)base.Annotation; }
        }
    }

    public class PdfSignatureWidgetAnnotationView : PdfAnnotationView
    {
        internal PdfSignatureWidgetAnnotationView(PdfAnnotation annotation, ImageViewer viewer) : base(annotation, viewer)
        {
        }
    }

    public class PdfAnnotationViewChangedEventArgs : EventArgs
    {
        internal PdfAnnotationViewChangedEventArgs(PdfAnnotationView oldValue, PdfAnnotationView newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public PdfAnnotationView OldValue { get; private set; }
        public PdfAnnotationView NewValue { get; private set; }
    }

    /// <summary>
    /// Shows the annotations of the focused PDF page; a click focuses the one under the mouse and
    /// a drag moves it (its transformer then reports the interaction as finished).
    /// </summary>
    public class PdfAnnotationTool : VisualTool
    {
        readonly List<PdfAnnotationView> views = new List<PdfAnnotationView>();
        PdfAnnotationView focused;
        PointBasedObjectRectangularTransformer controller;
        PointF? dragStart;
        RectangleF dragRect;
        PdfPage page;

        public PdfAnnotationTool(bool fullAccess)
        {
        }

        public PdfAnnotationInteractionMode InteractionMode { get; set; }
        public bool AllowMultipleSelection { get; set; }
        public bool ChangeFocusedItemBeforeInteraction { get; set; }

        public event PropertyChangedEventHandler<IInteractionController> ActiveInteractionControllerChanged;
        public event EventHandler<PdfAnnotationViewChangedEventArgs> FocusedAnnotationViewChanged;
        public event EventHandler<ImageChangedEventArgs> ImageChanged;

        public PdfPage FocusedPage
        {
            get { return Viewer == null || Viewer.Image == null ? null : Viewer.Image.Page; }
        }

        public PdfAnnotationList AnnotationCollection
        {
            get { return FocusedPage == null ? null : FocusedPage.Annotations; }
        }

        public IEnumerable<PdfAnnotationView> AnnotationViewCollection
        {
            get
            {
                Sync();
                return views.ToArray();
            }
        }

        public PdfAnnotationView FocusedAnnotationView
        {
            get { return focused; }
            set
            {
                if (focused == value)
                    return;
                PdfAnnotationView old = focused;
                focused = value;
                SetController(value == null ? null : new PointBasedObjectRectangularTransformer(value));
                if (FocusedAnnotationViewChanged != null)
                    FocusedAnnotationViewChanged(this, new PdfAnnotationViewChangedEventArgs(old, value));
                if (Viewer != null)
                    Viewer.Invalidate();
            }
        }

        void SetController(PointBasedObjectRectangularTransformer value)
        {
            PointBasedObjectRectangularTransformer old = controller;
            controller = value;
            if (ActiveInteractionControllerChanged != null)
                ActiveInteractionControllerChanged(this, new PropertyChangedEventArgs<IInteractionController>(old, value));
        }

        /// <summary>Keeps one view per annotation of the focused page.</summary>
        void Sync()
        {
            PdfPage p = FocusedPage;
            if (p != page)
            {
                PdfPage oldPage = page;
                page = p;
                views.Clear();
                FocusedAnnotationView = null;
                if (ImageChanged != null && Viewer != null)
                    ImageChanged(this, new ImageChangedEventArgs(null, Viewer.Image));
            }
            var list = p == null ? null : p.Annotations;
            var current = list == null ? new List<PdfAnnotation>() : list.ToList();
            views.RemoveAll(v => !current.Contains(v.Annotation));
            foreach (PdfAnnotation a in current)
                if (!views.Any(v => v.Annotation == a))
                    views.Add(PdfAnnotationView.Create(a, Viewer));
        }

        internal override void FocusedImageChanged()
        {
            Sync();
        }

        public PdfAnnotationView AddAnnotation(PdfAnnotation annotation)
        {
            PdfPage p = FocusedPage;
            if (p.Annotations == null)
                p.Annotations = new PdfAnnotationList(p.Document);
            p.Annotations.Add(annotation);
            Sync();
            if (Viewer != null)
                Viewer.Invalidate();
            return views.First(v => v.Annotation == annotation);
        }

        public void PerformSelection(PdfAnnotationView[] selection)
        {
            FocusedAnnotationView = selection.Length > 0 ? selection[0] : null;
        }

        public void InvalidateAnnotations(PdfAnnotationList annotations)
        {
            Sync();
            if (Viewer != null)
                Viewer.Invalidate();
        }

        internal override void Paint(Graphics g)
        {
            Sync();
            if (page == null)
                return;
            foreach (PdfAnnotationView v in views)
            {
                RectangleF r = Viewer.PageToControl(page, v.Annotation.Rectangle);
                PdfSquareAnnotation sq = v.Annotation as PdfSquareAnnotation;
                Color border = sq != null ? sq.Color : Color.Blue;
                if (sq != null && sq.InteriorColor.A > 0)
                    using (SolidBrush b = new SolidBrush(Color.FromArgb((int)(255 * Math.Max(0, Math.Min(1, sq.Opacity))), sq.InteriorColor)))
                        g.FillRectangle(b, r);
                using (Pen pen = new Pen(border, v == focused ? 2 : 1))
                    g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
            }
        }

        internal override void MouseDown(MouseEventArgs e)
        {
            Sync();
            if (page == null || e.Button != MouseButtons.Left)
                return;
            PointF p = Viewer.ControlToPage(page, e.Location);
            PdfAnnotationView hit = views.LastOrDefault(v => v.Annotation.Rectangle.Contains(p));
            FocusedAnnotationView = hit;
            if (hit != null)
            {
                dragStart = p;
                dragRect = hit.Annotation.Rectangle;
            }
        }

        internal override void MouseMove(MouseEventArgs e)
        {
            if (!dragStart.HasValue || focused == null)
                return;
            PointF p = Viewer.ControlToPage(page, e.Location);
            RectangleF r = dragRect;
            r.Offset(p.X - dragStart.Value.X, p.Y - dragStart.Value.Y);
            focused.Annotation.Rectangle = r;
            Viewer.Invalidate();
        }

        internal override void MouseUp(MouseEventArgs e)
        {
            if (dragStart.HasValue && controller != null)
                controller.Finish(Viewer);
            dragStart = null;
        }
    }
}
