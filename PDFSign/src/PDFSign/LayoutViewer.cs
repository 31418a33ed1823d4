/*
 * A dialog for choosing where a signature appearance sits on a PDF's pages and which pages carry
 * it. LoadPdf copies the prototype file's pages, or a single A4 page when no file exists, into the
 * image viewer. It also passes a one-page blank document through PDFSign.Sign and keeps the first
 * annotation of the result as a template. On every focus change, FocusedChanged takes the placed
 * copy off the previous page and puts a fresh one on the new page if that page is flagged in the
 * pages array. Dragging it updates either the shared Offset or a per-page entry, in millimetres,
 * and GetPages rebuilds a page list string from the flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using Vintasoft.Imaging;
using Vintasoft.Imaging.Pdf;
using Vintasoft.Imaging.Pdf.Tree;
using Vintasoft.Imaging.Pdf.Tree.Annotations;
using Vintasoft.Imaging.UI;
using Vintasoft.Imaging.Pdf.Security;
using Vintasoft.Imaging.UI.VisualTools;
using Vintasoft.Imaging.UI.VisualTools.UserInteraction;
using Vintasoft.Imaging.Pdf.UI.Annotations;
using Vintasoft.Imaging.Pdf.UI;
using Vintasoft.Imaging.Codecs.Decoders;

namespace PDFSign
{
    public partial class LayoutViewer : Form, IMessageFilter
    {
        /// <summary>
        /// Page list text handed to SignLib's GetSignaturePages in LoadPdf to decide which pages
        /// start flagged.
        /// </summary>
        private string Pages = "1";
        /// <summary>
        /// Filled through the ref argument of GetSignaturePages. Pages whose 1-based number is at
        /// or above it are written relative to the end in GetPages and stored under negative keys
        /// in pagesOffset.
        /// </summary>
        private int dollar = 0;
        /// <summary>
        /// Signature position in millimetres, added to the template widget's own origin in
        /// CreateAnnotation. Every page uses it unless page-level placement is on and the page has
        /// its own entry.
        /// </summary>
        private PointF Offset = PointF.Empty;
        public string Prototype
        {
            // Reads the path straight from the read-only path box, so LoadPdf always works on
            // whatever file the box shows at that moment.
            get { return toolStripTextBoxPdf.Text; }
        }
        private string Password = "";
        /// <summary>
        /// Document reopened from the signed blank stream. The first annotation on its first page
        /// is the template copied onto viewer pages.
        /// </summary>
        private PdfDocument blancPdf = null;
        /// <summary>
        /// Holds the signed blank document for as long as blancPdf reads from it, so the two are
        /// released together.
        /// </summary>
        private MemoryStream blancStream = null;
        /// <summary>
        /// Per-page positions in millimetres, used when page-level placement is on. Keys are
        /// 1-based page numbers for pages below dollar and negative end-relative values otherwise:
        /// with 10 pages, index 9 gives 9 - 10 = -1.
        /// </summary>
        private Dictionary<int, PointF> pagesOffset = new Dictionary<int, PointF>();
        /// <summary>
        /// After LoadPdf, the in-memory copy of the prototype pages that the viewer displays.
        /// </summary>
        private MemoryStream protoStream = null;
        /// <summary>
        /// One flag per viewer page, true where the signature is to appear. The thumbnail marks,
        /// the annotation placed on focus and GetPages all read it.
        /// </summary>
        private bool[] pages = null;
        /// <summary>
        /// Position of the placed annotation in millimetres. CreateAnnotation sets it, and each
        /// drag is added to the offsets as the difference from it.
        /// </summary>
        private float crtX = 50f;
        private float crtY = 50f;
        /// <summary>
        /// When set, the next CreateAnnotation replaces Offset with a default near the top left of
        /// the page and clears the flag, so this happens only once.
        /// </summary>
        private bool customFirst = false;
        /// <summary>
        /// Viewer index of the page that currently holds the placed annotation, so FocusedChanged
        /// can remove it before moving on.
        /// </summary>
        private int oldIndex = 0;
        /// <summary>
        /// Exposes the dictionary instance itself, so the caller and this dialog see each other's
        /// later edits; the setter replaces it wholesale.
        /// </summary>
        public Dictionary<int, PointF> PagesOffset
        {
            get
            {
                return pagesOffset;
            }
            set
            {
                pagesOffset = value;
            }
        }
        public bool RuntimeVisible
        {
            get
            {
                return checkBoxRuntime.Visible;
            }
            set
            {
                checkBoxRuntime.Visible = value;
            }
        }
        public bool RuntimeEnabled
        {
            get
            {
                return checkBoxRuntime.Checked;
            }
            set
            {
                checkBoxRuntime.Checked = value;
            }
        }
        /// <summary>
        /// Returns only the shared offset; per-page entries come from PagesOffset.
        /// </summary>
        public PointF GetOffset()
        {
            return Offset;
        }
        /// <summary>
        /// Groups flagged pages into runs and writes each run as a number or a range. Example: 10
        /// pages, dollar 9, flags at indices 0..2 and 8..9 yield "1-3,($-1)-$".
        /// </summary>
        public string GetPages()
        {
            string txt = "";
            List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>();
            KeyValuePair<int, int> kvp = new KeyValuePair<int, int>(-1, -1);
            for (int i = 0; i < pages.Length; i++)
            {
                if (pages[i])
                {
                    // A run grows while indices are consecutive. It is also broken at the page
                    // equal to dollar, so plain numbers and end-relative ones never share one
                    // range.
                    if (kvp.Key < 0)
                        kvp = new KeyValuePair<int, int>(i, i);
                    else
                        if (kvp.Value + 1 == i && i + 1 != dollar)
                        kvp = new KeyValuePair<int, int>(kvp.Key, i);
                    else
                    {
                        list.Add(kvp);
                        kvp = new KeyValuePair<int, int>(i, i);
                    }
                }
            }
            // The last open run is only closed after the loop.
            list.Add(kvp);
            foreach (KeyValuePair<int, int> o in list)
            {
                // Runs starting at or after page dollar are counted from the end. For 10 pages,
                // indices 8..9 give i1 = 1 and i2 = 0, written as ($-1)-$.
                if (o.Key + 1 >= dollar)
                {
                    if (o.Key == o.Value)
                    {
                        int i = pages.Length - o.Key - 1;
                        if (i == 0)
                            txt += "$,";
                        else
                            txt += "$-" + i.ToString() + ",";
                    }
                    else
                    {
                        int i1 = pages.Length - o.Key - 1;
                        int i2 = pages.Length - o.Value - 1;
                        txt += "($-" + i1.ToString() + ")-";
                        if (i2 == 0)
                            txt += "$,";
                        else
                            txt += "($-" + i2.ToString() + "),";
                    }
                }
                else
                {
                    // Earlier runs use plain 1-based numbers, so indices 0..2 become 1-3.
                    if (o.Key == o.Value)
                        txt += (o.Key + 1).ToString() + ",";
                    else
                        txt += (o.Key + 1).ToString() + "-" + (o.Value + 1).ToString() + ",";
                }
            }
            // Each entry ended with a comma, so the trailing one is removed.
            txt = txt.TrimEnd(new char[] { ',' });
            return txt;
        }
        /// <summary>
        /// Relabels the document caption from resources and hides the browse button, so the
        /// prototype can no longer be changed from the toolbar.
        /// </summary>
        public void SetRuntime()
        {
            toolStripLabelDoc.Text = Properties.Resources.doc;
            toolStripButtonPdf.Visible = false;
        }
        public bool GetPageLevel()
        {
            return checkBoxPage.Checked;
        }
        PDFSign PdfSign = null;
        PdfAnnotationTool annotationTool = null;
        PanTool panTool = null;
        CompositeVisualTool compositeTool = null;

        /// <summary>
        /// Controls must exist before the fields below write to them. The path box must hold the
        /// prototype before LoadPdf, because Prototype reads it from there.
        /// </summary>
        public LayoutViewer(string pages, PointF offset, string prototype, PDFSign pdfSign, string password, bool pageLevel, bool customFirst)
        {
            InitializeComponent();

            checkBoxPage.Checked = pageLevel;

            this.customFirst = customFirst;

            
            Pages = pages;
            Offset = offset;
            toolStripTextBoxPdf.Text = prototype;
            PdfSign = pdfSign;
            Password = password;

            // The annotation tool lets the user create, edit and delete annotations, one selected
            // at a time. It moves focus to the item under the pointer before an interaction
            // starts.
            annotationTool = new PdfAnnotationTool(true);
            annotationTool.InteractionMode = PdfAnnotationInteractionMode.CreateEditDelete;
            annotationTool.AllowMultipleSelection = false;
            annotationTool.ChangeFocusedItemBeforeInteraction = true;

            panTool = new PanTool();

            // Annotation editing and panning are both active on the viewer through the composite
            // tool.
            compositeTool = new CompositeVisualTool(
                annotationTool,
                panTool
                );

            imageViewer1.VisualTool = compositeTool;

            // Only the controller change handler does work; the other two handlers are empty.
            annotationTool.ActiveInteractionControllerChanged += new PropertyChangedEventHandler<Vintasoft.Imaging.UI.VisualTools.UserInteraction.IInteractionController>(AnnotationTool_ActiveInteractionControllerChanged);
            annotationTool.FocusedAnnotationViewChanged += new EventHandler<PdfAnnotationViewChangedEventArgs>(AnnotationTool_FocusedAnnotationViewChanged);
            annotationTool.ImageChanged += new EventHandler<Vintasoft.Imaging.ImageChangedEventArgs>(AnnotationTool_ImageChanged);

            // The visual tool must already be attached, because CreateAnnotation works through
            // annotationTool.FocusedPage.
            LoadPdf();
            // The filter is application-wide and is removed again in OnHandleDestroyed.
            Application.AddMessageFilter(this);
            toolStripLabelPage.ToolTipText = pages;

            // Reads the value that OnFormClosed saved, 0 when absent. The values 1 to 4 pick a fit
            // mode and 10 or more is a zoom percent; 5 to 9 are ignored.
            int v = (int)Application.UserAppDataRegistry.GetValue("zoom-settings", 0);
            if (v > 0)
            {
                if (v == 1)
                    FitAll();
                else
                    if (v == 2)
                    FitWidth();
                else
                    if (v == 3)
                    FitHeight();
                else
                    if (v == 4)
                    ActualView();
                else
                    if (v >= 10)
                {
                    toolStripTextBoxZoom.Text = v.ToString();
                    ZoomChanged();
                }
            }
        }
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // A parsed percent is stored unless a fit button is checked, in which case that
            // button's code overrides it: 150% with Fit Width checked saves 2.
            int v = 0;
            int.TryParse(toolStripTextBoxZoom.Text.Replace("%", ""), out v);
            if (toolStripButtonBestFit.Checked)
                v = 1;
            if (toolStripButtonFitWidth.Checked)
                v = 2;
            if (toolStripButtonFitHeight.Checked)
                v = 3;
            if (toolStripButtonActual.Checked)
                v = 4;
            Application.UserAppDataRegistry.SetValue("zoom-settings", v);

            base.OnFormClosed(e);
        }
        void AnnotationTool_ImageChanged(object sender, Vintasoft.Imaging.ImageChangedEventArgs e)
        {

        }
        void AnnotationTool_FocusedAnnotationViewChanged(object sender, PdfAnnotationViewChangedEventArgs e)
        {
        }

        /// <summary>
        /// When a rectangular transformer takes over the placed signature widget, resizing and
        /// rotation are switched off so only its position can change.
        /// </summary>
        void AnnotationTool_ActiveInteractionControllerChanged(object sender, PropertyChangedEventArgs<Vintasoft.Imaging.UI.VisualTools.UserInteraction.IInteractionController> e)
        {
            if (e.NewValue != null)
            {
                if (e.NewValue.GetType() == typeof(PointBasedObjectRectangularTransformer))
                {
                    PointBasedObjectRectangularTransformer t = (PointBasedObjectRectangularTransformer)e.NewValue;
                    if (t.InteractiveObject != null)
                    {
                        if (t.InteractiveObject.GetType() == typeof(PdfSignatureWidgetAnnotationView))
                        {
                            PdfSignatureWidgetAnnotationView view = (PdfSignatureWidgetAnnotationView)t.InteractiveObject;

                            if (view.Annotation.Name == "PDFSecureSign")
                            {
                                t.CanResize = false;
                                t.CanRotate = false;

                            }
                        }
                    }
                }

                // Removing the handler first keeps it attached only once when the same controller
                // becomes active again. Removing a handler that is not attached does nothing.
                e.NewValue.InteractionFinished -= new EventHandler<Vintasoft.Imaging.UI.VisualTools.UserInteraction.InteractionEventArgs>(NewValue_InteractionFinished);
                e.NewValue.InteractionFinished += new EventHandler<Vintasoft.Imaging.UI.VisualTools.UserInteraction.InteractionEventArgs>(NewValue_InteractionFinished);
            }
        }

        /// <summary>
        /// After an interaction, keeps the focused annotation inside its page, converts its origin
        /// to millimetres and adds the movement since crtX/crtY to the shared or per-page offset.
        /// </summary>
        void NewValue_InteractionFinished(object sender, Vintasoft.Imaging.UI.VisualTools.UserInteraction.InteractionEventArgs e)
        {
            if (annotationTool.FocusedAnnotationView != null && annotationTool.FocusedAnnotationView.Annotation != null)
            {
                RectangleF rect = annotationTool.FocusedAnnotationView.Annotation.Rectangle;
                PdfPage page = annotationTool.FocusedAnnotationView.Annotation.Page;
                // Overflow past the right and top edges is pulled back first, then negative
                // origins are pushed to zero. For example, page width 595, X 560 and Width 100
                // move X to 495.
                if (rect.X + rect.Width > page.Size.Width)
                {
                    rect.Offset(page.Size.Width - rect.X - rect.Width, 0);
                }

                if (rect.Y + rect.Height > page.Size.Height)
                {
                    rect.Offset(0, page.Size.Height - rect.Y - rect.Height);
                }
                if (rect.X < 0)
                {
                    rect.Offset(-rect.X, 0);
                }
                if (rect.Y < 0)
                {
                    rect.Offset(0, -rect.Y);
                }
                annotationTool.FocusedAnnotationView.Annotation.Rectangle = rect;
                // Points to millimetres: 144 pt gives 50.8 mm.
                float x = rect.X * 25.4f / 72.0f;
                float y = rect.Y * 25.4f / 72.0f;
                if (checkBoxPage.Checked)
                {
                    PointF pf = Offset;

                    // Pages at or after dollar store under the same negative end-relative key that
                    // CreateAnnotation looks up; earlier pages use their 1-based number.
                    if (e.Viewer.FocusedIndex + 1 >= dollar)
                    {
                        int index = e.Viewer.FocusedIndex - annotationTool.FocusedPage.Document.Pages.Count;
                        // An existing entry receives the delta, while a new entry starts from the
                        // shared Offset plus the delta.
                        if (pagesOffset.ContainsKey(index))
                        {
                            pf = pagesOffset[index];
                            pf.X += x - crtX;
                            pf.Y += y - crtY;
                            pagesOffset[index] = pf;
                        }
                        else
                        {
                            pf.X += x - crtX;
                            pf.Y += y - crtY;
                            pagesOffset[index] = pf;
                        }
                    }
                    else
                    {
                        if (pagesOffset.ContainsKey(e.Viewer.FocusedIndex + 1))
                        {
                            pf = pagesOffset[e.Viewer.FocusedIndex + 1];
                            pf.X += x - crtX;
                            pf.Y += y - crtY;
                            pagesOffset[e.Viewer.FocusedIndex + 1] = pf;
                        }
                        else
                        {
                            pf.X += x - crtX;
                            pf.Y += y - crtY;
                            pagesOffset[e.Viewer.FocusedIndex + 1] = pf;
                        }
                    }
                }
                else
                {
                    // Without page-level placement the delta goes to the shared Offset: a move
                    // from 50 mm to 60 mm adds 10.
                    Offset.X += x - crtX;
                    Offset.Y += y - crtY;
                }
                // The new position becomes the base for the next drag, so a movement is never
                // counted twice.
                crtX = x;
                crtY = y;
            }
        }
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The application-wide filter would otherwise keep calling into this form after it is
            // gone.
            Application.RemoveMessageFilter(this);
            if (protoStream != null)
            {
                protoStream.Dispose();
                protoStream = null;
            }
            if (blancPdf != null)
                blancPdf.Dispose();
            if (blancStream != null)
                blancStream.Dispose();
            base.OnHandleDestroyed(e);
        }
        private void LoadPdf()
        {
            try
            {
                
                // Streams and documents from an earlier load are released first, since the browse
                // button can call this again.
                if (protoStream != null)
                {
                    protoStream.Dispose();
                    protoStream = null;
                }
                if (blancPdf != null)
                {
                    blancPdf.Dispose();
                    blancPdf = null;
                }
                if (blancStream != null)
                {
                    blancStream.Dispose();
                    blancStream = null;
                }

                // The viewer is emptied and oldIndex reset, because the page that held the
                // previous annotation no longer exists.
                imageViewer1.Images.ClearAndDisposeItems();
                oldIndex = 0;

                int count = 0;
                SizeF blanc = SizeF.Empty;
                int focus = 0;
                MemoryStream newProto = new MemoryStream();
                // Without an existing prototype file, the viewer shows a single A4 page and flags
                // it.
                if (Prototype.Length == 0 || !File.Exists(Prototype))
                {
                    using (PdfDocument pd = new PdfDocument())
                    {
                        pd.Pages.Add(PaperSizeKind.A4);
                        blanc = pd.Pages[0].Size;
                        count = 1;
                        pages = new bool[1];
                        pages[0] = true;
                        SignLib.Pdf.PdfSignature.GetSignaturePages(Pages, count, ref dollar);
                        pd.Save(newProto);
                    }
                }
                else
                {
                    // The file is read whole into memory, and the document is opened from that
                    // copy.
                    protoStream = new MemoryStream(File.ReadAllBytes(Prototype));

                    using (PdfDocument proto = new PdfDocument(protoStream, false))
                    {
                        // The stored password is used only when the document reports that a user
                        // password is required.
                        if (proto.AuthorizationResult == AuthorizationResult.UserPasswordRequired)
                        {
                            proto.Authenticate(Password);
                        }
                        count = proto.Pages.Count;
                        toolStripLabelTPages.Text = "/" + count.ToString();
                        pages = new bool[count];

                        for (int i = 0; i < pages.Length; i++)
                            pages[i] = false;

                        dollar = 0;
                        // The returned numbers are 1-based. The first one sets the blank page size
                        // and the initial focus, and each one sets its flag.
                        int[] indx = SignLib.Pdf.PdfSignature.GetSignaturePages(Pages, count, ref dollar);
                        foreach (int i in indx)
                        {
                            if (blanc.IsEmpty)
                            {
                                blanc = proto.Pages[i - 1].Size;
                                focus = i - 1;
                            }
                            pages[i - 1] = true;
                        }
                        // Only the page objects are copied into a new document saved to newProto,
                        // which becomes the viewer's source.
                        using (PdfDocument old = new PdfDocument())
                        {
                            old.Pages.AddRange(proto.Pages.ToArray());
                            old.Save(newProto);
                        }
                    }
                    protoStream.Dispose();
                }
                protoStream = newProto;

                //blanc
                blancStream = new MemoryStream();
                // The blank page has the size of the first selected page, or A4 without a
                // prototype.
                using (blancPdf = new PdfDocument())
                {
                    blancPdf.Pages.Add(blanc);
                    blancPdf.Save(blancStream);
                }
                // Signing reads the blank document from the start of the stream and writes the
                // signed one into a new stream.
                blancStream.Seek(0, SeekOrigin.Begin);
                MemoryStream signedStream = new MemoryStream();
                // The first annotation on page 0 of the result becomes the template that
                // CreateAnnotation copies.
                bool tic = PdfSign.Sign(blancStream, signedStream, "", this.ParentForm);
                blancStream.Dispose();
                blancStream = signedStream;
                blancStream.Seek(0, SeekOrigin.Begin);
                blancPdf.Dispose();
                // blancStream must stay open while blancPdf reads from it.
                blancPdf = new PdfDocument(blancStream);

                // Setting the focus and calling FocusedChanged places the first annotation on the
                // first selected page.
                imageViewer1.Images.Add(protoStream);
                imageViewer1.FocusedIndex = focus;
                FocusedChanged();

                UpdateUI();
            }
            catch (Exception x)
            {
                // Any failure is reported in a message box, and the toolbar still reflects
                // whatever the viewer holds.
                MessageBox.Show(x.Message);
                UpdateUI();
            }
        }
        /// <summary>
        /// Removes every annotation named PDFSecureSign from the page at index. They are collected
        /// first because the list cannot change while it is enumerated.
        /// </summary>
        private void RemoveAnnotation(int index)
        {
            if (annotationTool.FocusedPage != null)
            {
                PdfPage page = annotationTool.FocusedPage.Document.Pages[index];
                if (page.Annotations != null)
                {
                    List<PdfAnnotation> rem = new List<PdfAnnotation>();
                    foreach (PdfAnnotation a in page.Annotations)
                    {
                        if (a.Name == "PDFSecureSign")
                        {
                            rem.Add(a);
                        }
                    }
                    foreach (PdfAnnotation a in rem)
                        page.Annotations.Remove(a);
                }
            }
        }
        /// <summary>
        /// Places a copy of the template widget on the page at pageIndex and records its position
        /// in crtX/crtY. It does nothing until the annotation tool has a focused page.
        /// </summary>
        private void CreateAnnotation(int pageIndex)
        {
            if (annotationTool == null || annotationTool.FocusedPage == null)
                return;
            PdfPage page = annotationTool.FocusedPage.Document.Pages[pageIndex];
            PdfWidgetAnnotation aw = (PdfWidgetAnnotation)blancPdf.Pages[0].Annotations[0].CreateCopy(page.Document);

            if(customFirst)
            {
                customFirst = false;
                // Default position: one tenth of the width from the left, with the widget's top at
                // nine tenths of the height, in millimetres. For an A4 width of 595 pt, X is 59.5
                // pt, about 21 mm.
                Offset.X = page.Size.Width / 10.0f * 25.4f / 72.0f;
                Offset.Y = (page.Size.Height * 9.0f / 10.0f - aw.Rectangle.Height) * 25.4f / 72.0f;
            }

            PointF offset = Offset;
            // With page-level placement on, a page's own entry wins over the shared Offset; the
            // key rule matches NewValue_InteractionFinished.
            if (checkBoxPage.Checked)
            {
                if (pageIndex + 1 < dollar)
                {
                    if (pagesOffset.ContainsKey(pageIndex + 1))
                    {
                        offset = pagesOffset[pageIndex + 1];
                    }
                }
                else
                {
                    int index = pageIndex - annotationTool.FocusedPage.Document.Pages.Count;
                    if (pagesOffset.ContainsKey(index))
                    {
                        offset = pagesOffset[index];
                    }
                }
            }

            // The offset is converted from millimetres back to points and added to the template
            // origin, so 10 mm adds about 28.35 pt.
            aw.Rectangle = new RectangleF(aw.Rectangle.X + offset.X * 72.0f / 25.4f, aw.Rectangle.Y + offset.Y * 72.0f / 25.4f, aw.Rectangle.Width, aw.Rectangle.Height);
            crtX = aw.Rectangle.X * 25.4f / 72.0f;
            crtY = aw.Rectangle.Y * 25.4f / 72.0f;
            if (page.Annotations == null)
            {
                page.Annotations = new PdfAnnotationList(annotationTool.FocusedPage.Document);
            }
            // The name is how RemoveAnnotation and the controller handler find this widget again.
            aw.Flags = PdfAnnotationFlags.NoZoom | PdfAnnotationFlags.NoRotate;
            aw.Name = "PDFSecureSign";
            page.Annotations.Add(aw);

            annotationTool.InvalidateAnnotations(annotationTool.FocusedPage.Annotations);
        }
        /// <summary>
        /// Syncs the toolbar and context menu with the viewer. Typing a page needs more than one
        /// image, and the check marks mirror the viewer's SizeMode.
        /// </summary>
        private void UpdateUI()
        {
            toolStripLabelPage.Enabled = imageViewer1.Images.Count > 0;
            toolStripTextBoxPage.Enabled = imageViewer1.Images.Count > 1;
            toolStripButtonPrev.Enabled = (imageViewer1.FocusedIndex > 0);
            toolStripButtonNext.Enabled = (imageViewer1.FocusedIndex < imageViewer1.Images.Count - 1);

            toolStripButtonActual.Enabled = toolStripButtonZoomOut.Enabled = toolStripButtonZoomIn.Enabled = toolStripLabelZoom.Enabled = imageViewer1.Images.Count > 0;
            toolStripButtonFitWidth.Enabled = toolStripButtonFitHeight.Enabled = toolStripButtonBestFit.Enabled = toolStripTextBoxZoom.Enabled = toolStripSplitButtonZoom.Enabled = imageViewer1.Images.Count > 0;

            int zoom = imageViewer1.Zoom;
            if (imageViewer1.Images.Count > 0)
            {
                toolStripTextBoxZoom.Text = zoom.ToString() + "%";
                toolStripButtonBestFit.Checked = menuBestFit.Checked = (imageViewer1.SizeMode == ImageSizeMode.BestFit);
                toolStripButtonFitWidth.Checked = menuFitWidth.Checked = (imageViewer1.SizeMode == ImageSizeMode.FitWidth);
                toolStripButtonFitHeight.Checked = menuFitHeight.Checked = (imageViewer1.SizeMode == ImageSizeMode.FitHeight);
                toolStripButtonActual.Checked = menuActualView.Checked = (imageViewer1.SizeMode == ImageSizeMode.ActualSize);
            }
            else
            {
                toolStripTextBoxZoom.Text = "";
                toolStripButtonBestFit.Checked = menuBestFit.Checked = false;
                toolStripButtonFitWidth.Checked = menuFitWidth.Checked = false;
                toolStripButtonFitHeight.Checked = menuFitHeight.Checked = false;
                toolStripButtonActual.Checked = menuActualView.Checked = false;
                toolStripLabelZoom.Enabled = false;
            }
        }
        private void toolStripTextBoxPage_Leave(object sender, EventArgs e)
        {
            PageChanged();
        }

        private void toolStripTextBoxPage_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter applies the typed page number. Other control characters such as backspace pass
            // through, and any character that is not a digit is swallowed.
            if (e.KeyChar == '\r')
            {
                PageChanged();
                e.Handled = true;
            }
            if (e.KeyChar < 32)
            {
                return;
            }

            else if (e.KeyChar < '0' || e.KeyChar > '9')
            {
                e.Handled = true;
            }
        }
        private void toolStripButtonZoomIn_Click(object sender, EventArgs e)
        {
            ZoomIn();
        }
        private void toolStripButtonZoomOut_Click(object sender, EventArgs e)
        {
            ZoomOut();
        }
        private void toolStripTextBoxZoom_Enter(object sender, EventArgs e)
        {
            // The selection is deferred by a one-shot 100 ms timer so it runs after entering the
            // box completes; the tick stops and disposes the timer.
            Timer t = new Timer();
            t.Interval = 100;
            t.Tick += new EventHandler(t_Tick);
            t.Start();
        }
        void t_Tick(object sender, EventArgs e)
        {
            Timer t = (Timer)sender;
            t.Stop();
            t.Dispose();

            toolStripTextBoxZoom.SelectAll();
        }
        private void toolStripTextBoxZoom_Leave(object sender, EventArgs e)
        {
            ZoomChanged();
        }
        /// <summary>
        /// Fit modes appear as one letter: b best fit, w fit width, h fit height, a actual size.
        /// Otherwise the value is the percent without its % sign, and the setter accepts the same
        /// forms.
        /// </summary>
        public string ZoomText
        {
            get
            {
                if (toolStripButtonBestFit.Checked)
                    return "b";
                else
                    if (toolStripButtonFitWidth.Checked)
                    return "w";
                else
                    if (toolStripButtonFitHeight.Checked)
                    return "h";
                else
                    if (toolStripButtonActual.Checked)
                    return "a";
                else
                    return toolStripTextBoxZoom.Text.TrimEnd(new char[] { '%' });
            }
            set
            {
                if (value == "b")
                    FitAll();
                else
                    if (value == "w")
                    FitWidth();
                else
                    if (value == "h")
                    FitHeight();
                else
                    if (value == "a")
                    ActualView();
                else
                {
                    toolStripTextBoxZoom.Text = value;
                    ZoomChanged();
                }
            }
        }
        private void ZoomChanged()
        {
            int zoom;
            // Text that does not parse leaves the zoom unchanged. A parsed value is clamped to
            // 25..400 and switches the viewer to manual zoom, so 600% becomes 400.
            if (int.TryParse(toolStripTextBoxZoom.Text.TrimEnd(new char[] { '%' }), out zoom))
            {
                if (zoom < 25)
                    zoom = 25;
                if (zoom > 400)
                    zoom = 400;
                imageViewer1.SizeMode = ImageSizeMode.Normal;
                imageViewer1.Zoom = zoom;
            }
            UpdateUI();
            imageViewer1.Focus();
        }
        private void toolStripTextBoxZoom_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                ZoomChanged();
                e.Handled = true;
            }
            if (e.KeyChar < 32)
            {
                return;
            }

            else if (e.KeyChar < '0' || e.KeyChar > '9')
            {
                e.Handled = true;
            }
        }
        private void toolStripButtonBestFit_Click(object sender, EventArgs e)
        {
            FitAll();
        }
        private void toolStripButtonFitWidth_Click(object sender, EventArgs e)
        {
            FitWidth();
        }
        private void toolStripButtonFitHeight_Click(object sender, EventArgs e)
        {
            FitHeight();
        }
        private void toolStripButtonActual_Click(object sender, EventArgs e)
        {
            ActualView();
        }
        private void toolStripButtonPdf_Click_1(object sender, EventArgs e)
        {
            // Choosing a file replaces the path and reloads everything, so previous flags and the
            // placed annotation are rebuilt from the Pages text.
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = Properties.Resources.pdf + "(*.pdf)|*.pdf";
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    toolStripTextBoxPdf.Text = ofd.FileName;
                    LoadPdf();
                }
            }
        }
        private void FitAll()
        {
            imageViewer1.SizeMode = ImageSizeMode.BestFit;
            UpdateUI();
        }
        private void FitWidth()
        {
            imageViewer1.SizeMode = ImageSizeMode.FitWidth;
            UpdateUI();
        }
        private void FitHeight()
        {
            imageViewer1.SizeMode = ImageSizeMode.FitHeight;
            UpdateUI();
        }
        private void ActualView()
        {
            imageViewer1.SizeMode = ImageSizeMode.ActualSize;
            UpdateUI();
        }
        /// <summary>
        /// Takes a 1-based page number and clamps it into range: with 5 pages, 0 becomes 1 and 9
        /// becomes 5.
        /// </summary>
        void SelectPage(int p)
        {
            if (p < 1)
                p = 1;
            if (p > imageViewer1.Images.Count)
                p = imageViewer1.Images.Count;

            imageViewer1.FocusedIndex = p - 1;
            UpdateUI();
            imageViewer1.Focus();
        }
        private void ZoomIn()
        {
            imageViewer1.SizeMode = ImageSizeMode.Normal;
            // Each step multiplies the zoom by 1.25, capped at 400: 100 becomes 125, then 156
            // after truncation.
            float zoom1 = imageViewer1.Zoom * 1.25f;
            if (zoom1 > 400)
                zoom1 = 400;
            imageViewer1.Zoom = (int)zoom1;
            UpdateUI();
        }
        private void ZoomOut()
        {
            imageViewer1.SizeMode = ImageSizeMode.Normal;
            // Each step multiplies the zoom by 0.8, floored at 25: 100 becomes 80, then 64.
            float zoom1 = imageViewer1.Zoom * 0.8f;
            if (zoom1 < 25)
                zoom1 = 25;
            imageViewer1.Zoom = (int)zoom1;
            UpdateUI();
        }
        private void PageUp()
        {
            int hor = imageViewer1.HorizontalScroll.Value;
            int ver = imageViewer1.VerticalScroll.Value;
            // SelectPage is 1-based, so passing FocusedIndex moves one page back. The scroll
            // position is restored afterwards.
            SelectPage(imageViewer1.FocusedIndex + 0);
            imageViewer1.AutoScrollPosition = new Point(hor, ver);
            UpdateUI();
        }
        private void PageDown()
        {
            int hor = imageViewer1.HorizontalScroll.Value;
            int ver = imageViewer1.VerticalScroll.Value;
            // FocusedIndex + 2 in 1-based terms is the next page.
            SelectPage(imageViewer1.FocusedIndex + 2);
            UpdateUI();
        }
        private void PageFirst()
        {
            // The scroll position is kept across the jump.
            Point p = imageViewer1.AutoScrollPosition;
            imageViewer1.FocusedIndex = 0;
            imageViewer1.AutoScrollPosition = p;
            UpdateUI();
        }
        private void PageLast()
        {
            Point p = imageViewer1.AutoScrollPosition;
            imageViewer1.FocusedIndex = imageViewer1.Images.Count - 1;
            imageViewer1.AutoScrollPosition = p;
            UpdateUI();
        }
        private void toolStripButtonPrev_Click_1(object sender, EventArgs e)
        {
            PageUp();
        }
        private void toolStripButtonNext_Click_1(object sender, EventArgs e)
        {
            PageDown();
        }
        private void FocusedChanged()
        {
            // The annotation moves with the focus: it is taken off oldIndex and placed on the
            // newly focused page only if that page is flagged.
            if (imageViewer1.FocusedIndex < 0)
                return;
            toolStripTextBoxPage.Text = (imageViewer1.FocusedIndex + 1).ToString();
            RemoveAnnotation(oldIndex);
            oldIndex = imageViewer1.FocusedIndex;
            // pages is still null if LoadPdf failed before filling it.
            if (pages != null && pages[imageViewer1.FocusedIndex])
                CreateAnnotation(imageViewer1.FocusedIndex);
            // The thumbnail focus follows the viewer, and selection is cleared so only the focus
            // mark shows.
            thumbnailViewer1.FocusedIndex = imageViewer1.FocusedIndex;
            thumbnailViewer1.SelectedIndices.Clear();
            thumbnailViewer1.Refresh();
        }
        private void imageViewer1_FocusedIndexChanged(object sender, FocusedIndexChangedEventArgs e)
        {
            FocusedChanged();
        }

        void PageChanged()
        {
            int page;
            // Text that does not parse is ignored.
            if (int.TryParse(toolStripTextBoxPage.Text, out page))
                SelectPage(page);
        }
        #region CMenu
        private void toolStripTextBoxPage_KeyPress_1(object sender, KeyPressEventArgs e)
        {

        }
        private void menuFirstPage_Click(object sender, EventArgs e)
        {
            PageFirst();
        }
        private void menuPrevPage_Click(object sender, EventArgs e)
        {
            PageUp();
        }
        private void menuNextPage_Click(object sender, EventArgs e)
        {
            PageDown();
        }
        private void menuLastPage_Click(object sender, EventArgs e)
        {
            PageLast();
        }
        private void menuActualView_Click(object sender, EventArgs e)
        {
            ActualView();
        }
        private void menuBestFit_Click(object sender, EventArgs e)
        {
            FitAll();
        }
        private void menuFitWidth_Click(object sender, EventArgs e)
        {
            FitWidth();
        }
        private void menuFitHeight_Click(object sender, EventArgs e)
        {
            FitHeight();
        }
        private void menuZoomIn_Click(object sender, EventArgs e)
        {
            ZoomIn();
        }
        private void menuZoomOut_Click(object sender, EventArgs e)
        {
            ZoomOut();
        }
        private void zoomToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The item's text, such as a percent, goes through the same parsing and clamping as
            // typed zoom.
            toolStripTextBoxZoom.Text = e.ClickedItem.Text;
            ZoomChanged();
        }
        #endregion
        private void toolStripSplitButtonZoom_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            string s = e.ClickedItem.Text;
            // Percent items set the zoom, while the fit items are recognised by comparing their
            // text with the context menu's fit items.
            if (s.EndsWith("%"))
            {
                toolStripTextBoxZoom.Text = e.ClickedItem.Text;
                ZoomChanged();
            }
            if (s == menuBestFit.Text)
                FitAll();
            if (s == menuFitWidth.Text)
                FitWidth();
            if (s == menuFitHeight.Text)
                FitHeight();
        }

        public bool PreFilterMessage(ref Message m)
        {
            try
            {
                // Typing in the toolbar's own text boxes is never treated as a shortcut.
                Control thwnd = Control.FromHandle(m.HWnd);
                if(thwnd != null)
                {
                    if (thwnd.GetType() == typeof(ToolStripTextBox))
                        return false;
                }

                // For messages numbered 256, WParam is compared with the paging keys, unless focus
                // is in a control whose type name contains textbox.
                if (m.Msg == 256)
                {
                    if (thwnd != null)
                    {
                        if (!thwnd.GetType().ToString().ToLower().Contains("textbox"))
                        {
                            if (m.WParam == (IntPtr)System.Windows.Forms.Keys.PageDown)
                                PageDown();
                            if (m.WParam == (IntPtr)System.Windows.Forms.Keys.PageUp)
                                PageUp();
                            if (m.WParam == (IntPtr)System.Windows.Forms.Keys.Home)
                                PageFirst();
                            if (m.WParam == (IntPtr)System.Windows.Forms.Keys.End)
                                PageLast();
                        }
                    }
                }
                // For messages numbered 258, WParam is a character: + and - zoom, and A, B, W or H
                // in either case pick a view. Adding 32 to an uppercase letter's code gives its
                // lowercase form.
                if (m.Msg == 258)
                {
                    if (thwnd != null)
                    {
                        if (!thwnd.GetType().ToString().ToLower().Contains("textbox"))
                        {
                            if (m.WParam == (IntPtr)'+')
                                ZoomIn();
                            if (m.WParam == (IntPtr)'-')
                                ZoomOut();
                            if (m.WParam == (IntPtr)System.Windows.Forms.Keys.A || m.WParam == (IntPtr)System.Windows.Forms.Keys.A + 32)
                                ActualView();
                            if (m.WParam == (IntPtr)System.Windows.Forms.Keys.B || m.WParam == (IntPtr)System.Windows.Forms.Keys.B + 32)
                                FitAll();
                            if (m.WParam == (IntPtr)System.Windows.Forms.Keys.W || m.WParam == (IntPtr)System.Windows.Forms.Keys.W + 32)
                                FitWidth();
                            if (m.WParam == (IntPtr)System.Windows.Forms.Keys.H || m.WParam == (IntPtr)System.Windows.Forms.Keys.H + 32)
                                FitHeight();
                        }
                    }
                }
            }
            catch { }
            // The filter always returns false, so every message still reaches its control after
            // any shortcut has run.
            return false;
        }

        private void thumbnailViewer1_ThumbnailPainted(object sender, ThumbnailPaintEventArgs e)
        {
            // Flagged pages get a 24 by 24 icon with a grey frame in the thumbnail's top-left
            // corner. The graphics modes are restored afterwards for the rest of the painting.
            if (pages[e.ThumbnailIndex])
            {
                var mode1 = e.Graphics.InterpolationMode;
                e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                var mode2 = e.Graphics.SmoothingMode;
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

                e.Graphics.DrawImage(
                 Properties.Resources.sign1, 0, 0, 24, 24);

                e.Graphics.DrawRectangle(Pens.DarkGray, 0, 0, 24, 24);

                e.Graphics.InterpolationMode = mode1;
                e.Graphics.SmoothingMode = mode2;
                
            }
        }

        private void contextMenuStripThumb_Opening(object sender, CancelEventArgs e)
        {
            // The first item adds a flag and the second removes one. Removing is offered only
            // while another page stays flagged: with flags T,F,T and focus 0 the count is 1, so it
            // is enabled.
            if (imageViewer1.FocusedIndex >= 0 && imageViewer1.FocusedIndex < pages.Length)
            {
                if (pages[imageViewer1.FocusedIndex])
                {
                    contextMenuStripThumb.Items[0].Enabled = false;
                    //remove from another page is enough
                    int cnt = 0;
                    for (int i = 0; i < pages.Length; i++)
                    {
                        if (i == imageViewer1.FocusedIndex)
                            continue;
                        if (pages[i])
                            cnt++;
                    }
                    contextMenuStripThumb.Items[1].Enabled = cnt > 0;
                }
                else
                {
                    contextMenuStripThumb.Items[0].Enabled = true;
                    contextMenuStripThumb.Items[1].Enabled = false;
                }
            }
            else
            {
                // No valid focused page, so the menu does not open.
                e.Cancel = true;
            }
        }

        private void contextMenuStripThumb_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (imageViewer1.FocusedIndex >= 0 && imageViewer1.FocusedIndex < pages.Length)
            { 
                if(e.ClickedItem == contextMenuStripThumb.Items[0])
                {
                    pages[imageViewer1.FocusedIndex] = true;
                }
                else
                {
                    pages[imageViewer1.FocusedIndex] = false;
                }
                // oldIndex equals the focused index here, so FocusedChanged takes the annotation
                // off this page and puts it back only if the page is still flagged.
                FocusedChanged();
            }
            thumbnailViewer1.Update();
        }

        private void contextMenuStripThumb_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Clears the selection the right click left behind, keeping only the focus mark.
            thumbnailViewer1.SelectedIndices.Clear();

        }

        private void checkBoxPage_CheckedChanged(object sender, EventArgs e)
        {
            // Turning page-level placement off drops every per-page entry. The shared Offset takes
            // the last placed position in millimetres.
            if(!checkBoxPage.Checked)
            {
                pagesOffset.Clear();
                Offset = new PointF(crtX, crtY);
            }
        }
    }
}
