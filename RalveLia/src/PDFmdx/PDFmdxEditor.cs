using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Vintasoft.Imaging;
using System.IO;

using System.Runtime.InteropServices;

using Vintasoft.Imaging.Pdf.Tree.Annotations;
using Vintasoft.Imaging.Pdf.UI;
using Vintasoft.Imaging.Pdf.UI.Annotations;
using Vintasoft.Imaging.Pdf.Content.TextExtraction;
using Vintasoft.Imaging.UI;
using Vintasoft.Imaging.UI.VisualTools;
using Vintasoft.Imaging.UI.VisualTools.UserInteraction;
using Vintasoft.Imaging.Pdf;
using Vintasoft.Imaging.Pdf.Tree;

namespace PDFmdx
{
    /// <summary>
    /// Maintenance for mass document processing -- Editor object.
    /// </summary>
    public class PDFmdxEditor : UserControl, IMessageFilter
    {
        /// <summary>
        /// Signature of AddEmpty, which the area context menu raises with the field name, the text
        /// currently shown as extracted and the layout name.
        /// </summary>
        public delegate void AddEmptyDelegate(string name, string value, string layout);

        public delegate void CategoryChangedDelegate(EventArgs e);

        /// <summary>
        /// Signature of DirtyChanged. SetDirty raises it with no arguments, so handlers read the
        /// Dirty property for the new state.
        /// </summary>
        public delegate void DirtyChangedDelegate();

        /// <summary>
        /// Signature of GetTemplate, through which the host returns its current template. Most
        /// callers treat a missing handler or a null result as nothing to do.
        /// </summary>
        public delegate BrimelorTemplate GetTemplateDelegate();

        /// <summary>
        /// Signature of GetCondition. AlignFields reads the field names used by the returned
        /// condition to decide how much margin each aligned area keeps.
        /// </summary>
        public delegate BrimelorCondition BrimelorConditionDelegate();

        public delegate void PrototypeSelectedDelegate(object sender, PrototypeEventArgs e);

        /// <summary>
        /// Signature of SaveTemplate, which is raised by Save, by PrepareCoverage, and by Test
        /// unless Test runs in delete-only mode.
        /// </summary>
        public delegate void SaveTemplateDelegate();

        /// <summary>
        /// Windows API call used by areasControl1_LabelMoved to synthesise a left-button release
        /// and press at the current cursor position. dx and dy are passed as 0 because no move flag
        /// is given, so the cursor stays where it is.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "mouse_event")]
        private static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint dwData, UIntPtr dwExtraInfo);

        #region Private data

        /// <summary>
        /// The layout of the PDFmdx editor.
        /// </summary>
        private BrimelorLayout layout = null;
        /// <summary>
        /// The conditions and attributes of the editor.
        /// </summary>
        private BrimelorTemplate template = null;
        /// <summary>
        /// Contains a list of field layouts.
        /// </summary>
        private List<BrimelorFieldLayout> areas = new List<BrimelorFieldLayout>();
        /// <summary>
        /// Indicates whether the PDFmdx editor has slideable fields or not.
        /// </summary>
        private bool hasSliding = false;
        /// <summary>
        /// The path of the PDF file to be processed.
        /// </summary>
        private string pdfPath = "";
        /// <summary>
        /// A memory stream that contains the PDF file to be processed.
        /// </summary>
        private MemoryStream pdfStream = new MemoryStream();
        /// <summary>
        /// The PDF select test form.
        /// </summary>
        private TestForm testForm = null;
        /// <summary>
        /// The PDF prototype file text selector tool.
        /// </summary>
        private PdfTextSelectionTool textSelectionTool = null;
        /// <summary>
        /// The tool for handling the PDF prototype annotations and forms.
        /// </summary>
        private PdfAnnotationTool annotationTool = null;
        /// <summary>
        /// The tool for handling user interactions with visual tools.
        /// </summary>
        private UserInteractionVisualTool interactionTool = null;
        /// <summary>
        /// The tool for handling the pan and zoom operations.
        /// </summary>
        private PanTool panTool = new PanTool();
        /// <summary>
        /// The composite visual tool, which is used as the default visual tool for the image viewer control.
        /// </summary>
        private CompositeVisualTool compositeTool = null;

        // the path and name of the template folder
        private string templatesFolder = "";
        // the ratio between the viewer and the preview panels
        private int splitterDistance = 0;
        
        /// <summary>
        /// The OCR resolution in dpi.
        /// </summary>
        private int ocrRes = 300;
        /// <summary>
        /// The OCR quality.
        /// </summary>
        private int ocrQual = 0;
        /// <summary>
        /// The OCR confidence in percent.
        /// </summary>
        private int confidence = 90;
        /// <summary>
        /// The language used for the OCR in the current culture.
        /// </summary>
        private string[] ocrLanguages = new string[] {System.Threading.Thread.CurrentThread.CurrentCulture.Name.ToLower().StartsWith("de-") ? "deu" : "eng"};
        /// <summary>
        /// The settings used for the OCR.
        /// </summary>
        private int ocrSettings = 0;
        /// <summary>
        /// The OCR engine used.
        /// </summary>
        private VintaPlugin.VintaEngine textEngine = null;
        /// <summary>
        /// The minimum height in millimeters of characters to be detected as text by the OCR engine.
        /// </summary>
        private float minHeight = 0;

        /// <summary>
        /// The horizontal position of the stamp.
        /// </summary>
        private TemplatePosition horzPosition = TemplatePosition.center;
        /// <summary>
        /// The vertical position of the stamp.
        /// </summary>
        private TemplatePosition vertPosition = TemplatePosition.center;
        
        /// <summary>
        /// The color used to fill the whole background, or a region.
        /// </summary>
        private Color fillColor = Color.Yellow;
        /// <summary>
        /// The color used to frame the whole background or region.
        /// </summary>
        private Color borderColor = Color.DarkBlue;
        /// <summary>
        /// Returned unchanged through Transparency. The annotations drawn by this control use a
        /// fixed opacity of 0.4 instead.
        /// </summary>
        private int transparency = 50;

        /// <summary>
        /// Indicates whether an underlay PDF file is supplied or not.
        /// </summary>
        private bool useUnderlay = false;
        /// <summary>
        /// The path of the underlay PDF file supplied.
        /// </summary>
        private string underlayPath = "";
        /// <summary>
        /// Indicates whether an overlay PDF file is supplied or not.
        /// </summary>
        private bool useOverlay = false;
        /// <summary>
        /// The path of the overlay PDF file supplied.
        /// </summary>
        private string overlayPath = "";

        /// <summary>
        /// Indicates whether the supplied underlay/overlay PDF files are moved or copied to the desired position in the resulting file.
        /// </summary>
        private int stationeryMethod = 2;

        /// <summary>
        /// Indicates whether the resulting file is signed or not.
        /// </summary>
        private bool signDocument = false;
        /// <summary>
        /// The PDFsign profile used for signature.
        /// </summary>
        private string signProfile = "";

        /// <summary>
        /// The title metadata used for the resulting file.
        /// </summary>
        private string metaTitle = "%SOURCE-METADATA%";
        /// <summary>
        /// The author metadata used for the resulting file.
        /// </summary>
        private string metaAuthor = "%SOURCE-METADATA%";
        /// <summary>
        /// The subject metadata used for the resulting file.
        /// </summary>
        private string metaSubject = "%SOURCE-METADATA%";
        /// <summary>
        /// The keywords metadata used for the resulting file.
        /// </summary>
        private string metaKeywords = "%SOURCE-METADATA%";
        /// <summary>
        /// The creator metadata used for the resulting file.
        /// </summary>
        private string metaCreator = "%SOURCE-METADATA%";

        /// <summary>
        /// Ascending zoom steps in percent. Only the first and last entries are read, as the 25 and
        /// 400 bounds in ZoomIn, ZoomOut, ZoomChanged and UpdateUI, so the list must stay sorted if
        /// it is changed.
        /// </summary>
        private int[] zooms = { 25, 33, 50, 75, 100, 125, 150, 200, 300, 400 };

        private Point initialLocation = Point.Empty;

        /// <summary>
        /// Indicates whether the selection is allowed or not.
        /// </summary>
        private bool allowSelect = true;

        /// <summary>
        /// Indicates whether the PDF file is changed or not.
        /// </summary>
        private bool dirty = false;

        /// <summary>
        /// Re-entry guard for areasControl1_LabelMoved. It is set while a dropped field label is
        /// turned into an annotation and cleared before each return, so a second drop that arrives
        /// during that work is refused.
        /// </summary>
        private bool annotationMoving = false;

        /// <summary>
        /// Re-entry guard for AnnotationChanged. It is set only around NormalizeAnnotation, and
        /// while it is set any nested AnnotationChanged call returns an empty string at once
        /// without touching the layout.
        /// </summary>
        private bool annotationChanging = false;

        /// <summary>
        /// Set while toolbar Checked states are changed from code. The Center and TopLeft click
        /// handlers return at once while it is set, so setting one button from code does not toggle
        /// the other one back.
        /// </summary>
        private bool preventLoop = false;

        /// <summary>
        /// Number of upcoming viewer cursor changes that imageViewer1_CursorChanged rewrites to the
        /// move cursor. areasControl1_LabelMoved sets it to 3 after the simulated click, and each
        /// rewritten cursor lowers it by one, down to 0.
        /// </summary>
        private int cursorChange = 0;
        #endregion

        /// <summary>
        /// Fires when the editor content is marked as changed.
        /// </summary>
        public event DirtyChangedDelegate DirtyChanged = null;

        /// <summary>
        /// Raised when the host side must hold the current template: by Save, by PrepareCoverage,
        /// and by Test when deleteOnly is false.
        /// </summary>
        public event SaveTemplateDelegate SaveTemplate = null;

        /// <summary>
        /// Host callback for the template being edited. ComputeShiftPages, AreaSettings, Test and
        /// RemoveArea stop or skip their template work when no handler is attached or the handler
        /// returns null.
        /// </summary>
        public event GetTemplateDelegate GetTemplate = null;

        /// <summary>
        /// Raised from the area context menu item. The host gets the field name, the extracted text
        /// in textBoxRes and the current layout name.
        /// </summary>
        public event AddEmptyDelegate AddEmpty = null;

        /// <summary>
        /// Host callback for the template condition. AlignFields does nothing when no handler is
        /// attached.
        /// </summary>
        public event BrimelorConditionDelegate GetCondition = null;

        /// <summary>
        /// Registers the control as an application-wide message filter, so PreFilterMessage sees
        /// keys for its child controls. It also creates the single TestForm that the Test button
        /// shows and hides for the lifetime of the control.
        /// </summary>
        public PDFmdxEditor()
        {
            // Must run first, because the rest of the class uses the toolbar, viewer and
            // field-list controls it creates.
            InitializeComponent();
            Application.AddMessageFilter(this);
            testForm = new TestForm(this);
            testForm.Parent = this.ParentForm;
        }

        /// <summary>
        /// Sets the path of the template folder.
        /// </summary>
        public string TemplatesFolder
        {
            set
            {
                // Passed on as the templates folder to Test by ComputeShiftPages, and to the test
                // form each time it is opened.
                templatesFolder = value;
            }
        }

        /// <summary>
        /// Gets the splitter distance value.
        /// </summary>
        /// <returns>The used splitter distance value in pixels.</returns>
        public int GetSplitterDistance()
        {
            // Returns the live splitter position, not a value that SetSplitterDistance stored and
            // that has not yet been applied.
            return splitContainer1.SplitterDistance;
        }

        /// <summary>
        /// Sets the splitter distance value.
        /// </summary>
        /// <param name="d">The used splitter distance value in pixels.</param>
        public void SetSplitterDistance(int d)
        {
            // Only stored here; OnPaint applies it at the next paint. A value of 0 or less is
            // never applied, so 0 means keep the current position.
            splitterDistance = d;
        }

        /// <summary>
        /// Gets or sets whether the image is centered or aligned to top left in the viewer control.
        /// </summary>
        public bool Center
        {
            get
            {
                return imageViewer1.CenterImage;
            }
            set
            {
                // preventLoop stops the button click handlers from toggling again while the states
                // are set from code. This setter changes only the buttons, not
                // imageViewer1.CenterImage.
                preventLoop = true;
                toolStripButtonCenter.Checked = value;
                toolStripButtonTopLeft.Checked = !value;
                preventLoop = false;
            }
        }

        /// <summary>
        /// Gets or sets whether the page in the viewer control fits to width, fits to height, or is shown at its actual size.
        /// </summary>
        public string ZoomText
        {
            // Returns the one-letter codes "b", "w", "h" and "a" for best fit, fit width, fit
            // height and actual size, checked in that order, or else the zoom box text without its
            // percent sign. The setter accepts the same forms, so a saved value can be restored as
            // it was read.
            get
            {
                if (toolStripButtonBestFit.Checked)
                {
                    return "b";
                }
                else if (toolStripButtonFitWidth.Checked)
                {
                    return "w";
                }
                else if (toolStripButtonFitHeight.Checked)
                {
                    return "h";
                }
                else if (toolStripButtonActual.Checked)
                {
                    return "a";
                }
                else return toolStripTextBoxZoom.Text.TrimEnd('%');
            }
            set
            {
                if (value == "b")
                {
                    FitAll();
                }
                else if (value == "w")
                {
                    FitWidth();
                }
                else if (value == "h")
                {
                    FitHeight();
                }
                else if (value == "a")
                {
                    ActualView();
                }
                else
                {
                    // Any other text goes through the zoom box and ZoomChanged. For example, "150"
                    // gives 150 %, "1000" is clamped to 400 %, and text that is not a number
                    // leaves the zoom unchanged.
                    toolStripTextBoxZoom.Text = value;
                    ZoomChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the zoom percentage value of the viewer control.
        /// </summary>
        public int Zoom
        {
            // In Zoom mode the viewer's percentage is returned, for example 150 at 150 %, while
            // the fit modes and actual size return their codes 1 to 3 and 0.
            get
            {
                int value = imageViewer1.Zoom;
                if (imageViewer1.SizeMode == ImageSizeMode.PixelToPixel)
                {
                    // Zoom values 0 to 3 are reserved for the size modes, so real zoom percentages
                    // below 4 cannot be set or read through this property.
                    value = 0; // public representation of 'ActualSize'
                }
                if (imageViewer1.SizeMode == ImageSizeMode.BestFit)
                {
                    value = 1; // public representation of 'BestFit'
                }
                if (imageViewer1.SizeMode == ImageSizeMode.FitToWidth)
                {
                    value = 2; // public representation of 'FitToWidth'
                }
                if (imageViewer1.SizeMode == ImageSizeMode.FitToHeight)
                {
                    value = 3; // public representation of 'FitToHeight'
                }
                return value;
            }
            set
            {
                if (value == 0)
                {
                    imageViewer1.SizeMode = ImageSizeMode.PixelToPixel;
                }
                else if (value == 1)
                {
                    imageViewer1.SizeMode = ImageSizeMode.BestFit;
                }
                else if (value == 2)
                {
                    imageViewer1.SizeMode = ImageSizeMode.FitToWidth;
                }
                else if (value == 3)
                {
                    imageViewer1.SizeMode = ImageSizeMode.FitToHeight;
                }
                else
                {
                    // Any other value switches to Zoom mode with that percentage as given. Unlike
                    // ZoomChanged, no clamping to 25-400 is applied here.
                    imageViewer1.SizeMode = ImageSizeMode.Zoom;
                    imageViewer1.Zoom = value;
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The stored splitter distance is applied once, at the first paint, when the control
            // has its final size, and is then cleared.
            if (splitterDistance > 0)
            {
                splitContainer1.SplitterDistance = splitterDistance;
                splitterDistance = 0;
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// Lets ComputeShiftPages run the page-deletion test only when the template has a condition
        /// that can delete pages. The test is case-insensitive, so type "d" and type "D" both
        /// count.
        /// </summary>
        private bool TestDelete(BrimelorCondition c)
        {
            // The condition tree is searched depth-first. Any node whose type contains "D", in any
            // case, means the template can delete pages.
            if (c.Type.ToUpper().Contains("D"))
            {
                return true;
            }
            else
            {
                foreach (BrimelorCondition s in c.Conditions)
                {
                    if (TestDelete(s))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Computes the PDF components' page shift values and save their values as an array of integers.
        /// </summary>
        public void ComputeShiftPages()
        {
            // Needs a loaded layout and a prototype path in the toolbar box that exists on disk.
            // Without them PageShifts is left unchanged.
            if(layout != null && toolStripTextBoxPdf.Text.Length > 0 && File.Exists(toolStripTextBoxPdf.Text))
            {
                BrimelorTemplate template = null;
                if (GetTemplate != null)
                {
                    template = GetTemplate();
                }
                if (template == null)
                {
                    return;
                }
                // PageShifts is reset before the test, so it stays null when no condition can
                // delete pages, when the test returns null, or when no page is deleted. Code that
                // reads PageShifts must therefore handle null.
                layout.PageShifts = null;
                if(TestDelete(template.Condition))
                {
                    FileContent file = new FileContent(toolStripTextBoxPdf.Text, pdfStream);
                    // A text with a backslash is treated as a full path, and fileData is dropped
                    // so the test reads from disk. Otherwise the in-memory stream is used.
                    if(toolStripTextBoxPdf.Text.Contains("\\"))
                    {
                        file.fileData = null;
                    }
                    // Runs with deleteOnly true, so SaveTemplate is not raised, and passes only
                    // this layout's name. Conditions are not skipped.
                    TestResult res = Test(
                        file,
                        templatesFolder, true,
                        new string[] {layout.Name},
                        this.ParentForm, false);
                    if(res != null)
                    {
                        // cnt is the page count of the prototype as loaded in the viewer, so the
                        // map covers exactly those pages.
                        int cnt = imageViewer1.Images.Count;
                        int[] d = res.GetDeletedPages(false);
                        if(d != null && d.Length != 0)
                        {
                            // PageShifts has one slot per page plus an unused slot 0, so it can be
                            // indexed by 1-based page number. Each slot holds that page's number
                            // after the deleted pages are removed, or 0 when the page itself is
                            // deleted.
                            layout.PageShifts = new int[cnt + 1];
                            layout.PageShifts[0] = 0;
                            for (int i = 1; i <= cnt; i++)
                            {
                                // default
                                int sh = i;
                                // reduce by every page deleted before
                                for (int j = 0; j < d.Length; j++)
                                {
                                    // The deleted page numbers in d are compared against i - 1, so
                                    // they are treated as 0-based indexes. For example, with cnt =
                                    // 4 and d = {1}, the pages map to 1, 0, 2, 3: page 2 is
                                    // deleted and every later page moves down by one.
                                    if (d[j] == i - 1)
                                    {
                                        sh = 0;
                                        break;
                                    }
                                    if (d[j] < i)
                                    {
                                        sh--;
                                    }
                                }
                                layout.PageShifts[i] = sh;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the PDFmdxEditor context.
        /// </summary>
        /// <param name="template">The PDFmdxEditor context's <see cref="BrimelorTemplate"></see> instance as its template.</param>
        /// <param name="layout">The PDFmdxEditor context's <see cref="BrimelorLayout"/> instance as its layout.</param>
        /// <param name="areas">Fields of the <paramref name="layout"/> instance.</param>
        public void SetContext(BrimelorTemplate template, BrimelorLayout layout, BrimelorField[] areas, VintaPlugin.VintaEngine textEngine)
        {
            // A null layout only clears the viewer. The template, layout and area fields keep
            // their previous values.
            if (layout == null)
            {
                ClearPrototype();
            }
            else
            {
                imageViewer1.VisualTool = annotationTool;
                // ParentForm is dereferenced here, so SetContext needs the editor to be placed on
                // a form.
                this.ParentForm.Cursor = Cursors.WaitCursor;
                this.textEngine = textEngine;
                this.template = template;
                this.layout = layout;
                // The prototype is loaded before UpdateAreas, so the page count passed on is that
                // of the new prototype.
                SetPrototype(layout.Prototype, layout.PrototypeData, template.Autorotate);
                layout.UpdateAreas(areas, imageViewer1.Images.Count);
                areasControl1.Areas.Clear();
                // The field list gets the full field set, while this.areas is refilled from what
                // SetAreas returns for the layout. SetAnnotations draws only the entries of
                // this.areas.
                areasControl1.Areas.AddRange(areas);
                this.areas.Clear();
                this.areas.AddRange(areasControl1.SetAreas(layout));
                // Sliding limit bars are drawn only when at least one field slides as a group.
                // Other sliding types do not set the flag.
                hasSliding = false;
                foreach (BrimelorField a in areas)
                {
                    if (a.Sliding == SlidingType.Group)
                    {
                        hasSliding = true;
                        break;
                    }
                }
                areasControl1.ClearContent();
                // Must come after this.areas is refilled, because SetAnnotations builds its
                // annotations from that list.
                SetAnnotations();
                this.ParentForm.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Rebuilds every annotation of the loaded prototype from the layout. All page lists are
        /// emptied, one square is added for each placed area, and the limit bars follow when group
        /// sliding is used. It returns quietly before OnLoad has created the annotation tool, or
        /// while no page is focused.
        /// </summary>
        private void SetAnnotations()
        {
            if (annotationTool == null || annotationTool.FocusedPage == null)
            {
                return;
            }
            toolStripButtonSelection.Checked = false;
            annotationTool.InteractionMode = PdfAnnotationInteractionMode.Markup;
            // Emptying every page first means that repeated calls do not stack duplicate
            // annotations.
            for (int p = 0; p < annotationTool.FocusedPage.Document.Pages.Count; p++)
            {
                if (annotationTool.FocusedPage.Document.Pages[p].Annotations != null)
                {
                    annotationTool.FocusedPage.Document.Pages[p].Annotations.Clear();
                }
            }
            foreach (BrimelorFieldLayout l in this.areas)
            {
                // Areas with page 0 or an empty size have never been placed, so they get no
                // annotation.
                if (l.Page > 0 && l.Rect.Width > 0 && l.Rect.Height > 0)
                {
                    // The matching field supplies the fill colour, and the first name match wins.
                    foreach (BrimelorField a in areasControl1.Areas)
                    {
                        // Only areas whose page exists in the loaded prototype are drawn, because
                        // Pages[l.Page - 1] would otherwise be out of range.
                        if (a.Name == l.Name && l.Page <= imageViewer1.Images.Count)
                        {
                            PdfPage p = annotationTool.FocusedPage.Document.Pages[l.Page - 1];
                            PdfSquareAnnotation annot = new PdfSquareAnnotation(p);
                            float h = p.Size.Height;
                            // Area rectangles are stored in inches with a top-left origin, while
                            // PDF annotations use points with a bottom-left origin, so each value
                            // is multiplied by 72 and Y is flipped. For example, a 1 in high area
                            // at Y = 2 in on an 842 pt page gets Y = 842 - 144 - 72 = 626 pt.
                            annot.Rectangle = new RectangleF(l.Rect.X * 72F, h - l.Rect.Y * 72F - l.Rect.Height * 72F, l.Rect.Width * 72F, l.Rect.Height * 72F);
                            // The fill colour depends on the field's sliding, stamp and map types.
                            // Every area gets a red border of width 1 and an opacity of 0.4.
                            Color c = areasControl1.GetColor(a.Sliding, a.StampType, a.MapType);
                            annot.Color = Color.Red;
                            annot.BorderWidth = 1;
                            annot.InteriorColor = c;
                            annot.Opacity = 0.4f;
                            annot.Name = a.Name;
                            if (p.Annotations == null)
                            {
                                // A page with no annotation list gets a new one bound to the same
                                // document before the square is added.
                                p.Annotations = new PdfAnnotationList(annotationTool.FocusedPage.Document);
                            }
                            p.Annotations.Add(annot);
                            break;
                        }
                    }
                }
            }
            annotationTool.InvalidateAnnotations(annotationTool.FocusedPage.Annotations);
            // When any field slides as a group, every page gets two 3.6 pt high red bars that mark
            // the sliding top and bottom limits. Their names are wrapped in "$$$" so the rest of
            // the editor can tell them apart from field areas.
            if (hasSliding)
            {
                for (int p = 1; p <= imageViewer1.Images.Count; p++)
                {
                    // Example for rotation 0: with SlidingTop = 1 in on an 842 pt page, Y = 842 -
                    // 0.95 × 72 = 773.6 pt, so the 3.6 pt bar covers 0.90 to 0.95 in from the top
                    // edge.
                    float topPos = layout.SlidingTop;
                    float bottomPos = layout.SlidingBottom;

                    // w7 is the page width in inches. It is multiplied by 72 again below, so the
                    // bar spans the full page width in points.
                    float w7 = annotationTool.FocusedPage.Document.Pages[p - 1].Size.Width / 72F;
                    float h7 = annotationTool.FocusedPage.Document.Pages[p - 1].Size.Height / 72F;
                    PdfPage pg = annotationTool.FocusedPage.Document.Pages[p - 1];
                    PdfSquareAnnotation annot = new PdfSquareAnnotation(pg);
                    float h = pg.Size.Height;
                    // NormalizeRotation maps negative values into range but leaves 360 unchanged,
                    // so a page rotated by 360 matches none of the four cases and keeps the
                    // default rectangle.
                    int r = NormalizeRotation(pg.Rotate);
                    // Top
                    if (r == 0)
                    {
                        // SlidingTop is in inches measured from the top edge. It is converted to
                        // points and flipped into PDF space, and the 0.05 in offset places the bar
                        // just above the stored position.
                        annot.Rectangle = new RectangleF(0, h - (topPos - 0.05F) * 72F, w7 * 72F, 3.6F);
                    }
                    if (r == 90)
                    {
                        // At 90 and 270 degrees the bar is vertical: it is 3.6 pt wide at the
                        // stored position along X and as tall as the page width in points.
                        annot.Rectangle = new RectangleF((topPos - 0.05F) * 72F, 0, 3.6f, w7 * 72F);
                    }
                    if (r == 180)
                    {
                        // At 180 degrees the position is measured from the PDF bottom edge without
                        // flipping, and the offset is added instead of subtracted.
                        annot.Rectangle = new RectangleF(0, (topPos + 0.05F) * 72F, w7 * 72F, 3.6F);
                    }
                    if (r == 270)
                    {
                        annot.Rectangle = new RectangleF((topPos - 0.05F) * 72F, 0, 3.6f, w7 * 72F);
                    }
                    annot.Color = Color.Red;
                    annot.BorderWidth = 1;
                    annot.InteriorColor = Color.Red;
                    annot.Opacity = 0.4f;
                    annot.Name = "$$$-top-$$$";
                    if (pg.Annotations == null)
                    {
                        pg.Annotations = new PdfAnnotationList(annotationTool.FocusedPage.Document);
                    }
                    pg.Annotations.Add(annot);
                    // Clamping keeps a bar whose stored position lies off the page within the page
                    // bounds.
                    NormalizeAnnotation(annot);
                    // Bottom
                    annot = new PdfSquareAnnotation(pg);
                    if (r == 0)
                    {
                        annot.Rectangle = new RectangleF(0, h - (bottomPos - 0.05F) * 72F, w7 * 72F, 3.6F);
                    }
                    if (r == 90)
                    {
                        annot.Rectangle = new RectangleF((bottomPos - 0.05F) * 72F, 0, 3.6f, w7 * 72F);
                    }
                    if (r == 180)
                    {
                        annot.Rectangle = new RectangleF(0, (bottomPos + 0.05F) * 72F, w7 * 72F, 3.6F);
                    }
                    if (r == 270)
                    {
                        annot.Rectangle = new RectangleF((bottomPos - 0.05F) * 72F, 0, 3.6f, w7 * 72F);
                    }
                    annot.Color = Color.Red;
                    annot.BorderWidth = 1;
                    annot.InteriorColor = Color.Red;
                    annot.Opacity = 0.4f;
                    annot.Name = "$$$-bottom-$$$";
                    if (pg.Annotations == null)
                    {
                        pg.Annotations = new PdfAnnotationList(annotationTool.FocusedPage.Document);
                    }
                    pg.Annotations.Add(annot);
                    NormalizeAnnotation(annot);
                }
            }
        }

        /// <summary>
        /// Loads a prototype from bytes; the path is only shown and remembered. The bytes go into
        /// the shared pdfStream, which is reused rather than replaced, so the test form and Save
        /// see the same instance.
        /// </summary>
        private void SetPrototype(string pdfPath, byte[] pdfData, bool autorotate)
        {
            try
            {
                if (pdfData != null && pdfData.Length != 0)
                {
                    try
                    {
                        toolStripTextBoxPdf.Text = pdfPath;
                        toolStripTextBoxPdf.ToolTipText = toolStripTextBoxPdf.Text;
                        // Position and length are reset before the write, so a shorter new file
                        // leaves no bytes of the previous one behind.
                        pdfStream.Position = 0;
                        pdfStream.SetLength(0);
                        pdfStream.Write(pdfData, 0, pdfData.Length);
                        // Without a text engine the viewer is not reloaded. Only the path, the
                        // stored stream and the text boxes change.
                        if (textEngine != null)
                        {
                            // The engine opens the stream, with optional autorotation, before the
                            // viewer loads it, so the page rotation and text extraction come from
                            // the same data.
                            PdfDocument doc = textEngine.Open(pdfStream, autorotate);
                            // The existing page images are disposed before the stream is added
                            // again.
                            imageViewer1.Images.ClearAndDisposeItems();
                            imageViewer1.Images.Add(pdfStream);
                            // Pending window messages are processed before the page count and
                            // rotation labels are read.
                            Application.DoEvents();
                            toolStripTextBoxPage.Text = "1";
                            toolStripLabelPages.Text = "/" + imageViewer1.Images.Count.ToString();
                            toolStripLabelRot.Text = doc.Pages[0].Rotate.ToString();
                        }
                        this.pdfPath = pdfPath;
                        // Switches back to the combined annotation and pan tool and leaves text
                        // selection mode.
                        imageViewer1.VisualTool = compositeTool;
                        textBoxCoords.Clear();
                        textBoxRes.Clear();
                    }
                    catch (Exception e)
                    {
                        // A load error is shown to the user and the prototype is cleared, so no
                        // partly loaded document stays in the viewer.
                        MessageBox.Show(e.Message);
                        ClearPrototype();
                    }
                }
                else
                {
                    ClearPrototype();
                }
                // Called on both the load path and the clear path, so the toolbar matches the new
                // page count.
                UpdateUI();
            }
            catch { }
        }

        /// <summary>
        /// Clears the PDF prototype.
        /// </summary>
        public void ClearPrototype()
        {
            // Clearing the box raises its TextChanged handler, which disables the Test and Save
            // buttons.
            toolStripTextBoxPdf.Text = toolStripTextBoxPdf.ToolTipText = "";
            try
            {
                // Failures while disposing pages or clearing annotations are ignored, so the path,
                // the stream and the flag below are reset in every case.
                imageViewer1.Images.ClearAndDisposeItems();
                if (annotationTool != null)
                {
                    try
                    {
                        if (annotationTool.AnnotationCollection != null)
                        {
                            annotationTool.AnnotationCollection.Clear();
                        }
                    }
                    catch { }
                }
            }
            catch { }
            pdfPath = "";
            if (pdfStream != null)
            {
                // The stream is emptied rather than replaced, because the same instance is shared
                // with the test form.
                pdfStream.Position = 0;
                pdfStream.SetLength(0);
            }
            // The flag is reset directly, without raising DirtyChanged.
            dirty = false;
        }

        /// <summary>
        /// Sets the OCR Resolution used for the engine.
        /// </summary>
        public int OcrResolution
        {
            set
            {
                // Used as the resolution argument of every text extraction and anchor search in
                // this control.
                ocrRes = value;
            }
        }

        /// <summary>
        /// Gets or sets the OCR quality used for the engine.
        /// </summary>
        public int OcrQuality
        {
            get
            {
                return ocrQual;
            }
            set
            {
                // Passed to the text engine as the quality argument for area text, anchor search
                // and rectangle fitting.
                ocrQual = value;
            }
        }

        /// <summary>
        /// Gets or sets the OCR confidence used for the engine.
        /// </summary>
        public int Confidence
        {
            get
            {
                return confidence;
            }
            set
            {
                // Passed to the engine as the minimum confidence on each extraction.
                confidence = value;
            }
        }

        /// <summary>
        /// Gets or sets the language used for the OCR engine.
        /// </summary>
        public string[] OcrLanguages
        {
            get
            {
                // The array itself is returned and stored, so later changes the caller makes to
                // its elements also reach the editor. The default holds "deu" under a German
                // culture and "eng" otherwise.
                return ocrLanguages;
            }
            set
            {
                ocrLanguages = value;
            }
        }

        /// <summary>
        /// Sets the settings used for the OCR engine.
        /// </summary>
        public int OcrSettings
        {
            set
            {
                // Base settings value. AnnotationChanged derives a per-field value from it, while
                // anchor searches and rectangle fitting use it unchanged.
                ocrSettings = value;
            }
        }

        /// <summary>
        /// Gets or sets the minimum height in millimeters of characters or area to be detected by the OCR engine as text.
        /// </summary>
        public float MinHeight
        {
            get
            {
                return minHeight;
            }
            set
            {
                // Passed to the engine for area text and anchor search. The rectangle fitting in
                // GetRectangle passes 0 instead.
                minHeight = value;
            }
        }

        /// <summary>
        /// This value and the colour, transparency, underlay, overlay, stationery, signing and
        /// metadata properties below are only kept and handed back to the host. No method in this
        /// control reads them.
        /// </summary>
        public TemplatePosition HorzPosition
        {
            get
            {
                return horzPosition;
            }
            set
            {
                horzPosition = value;
            }
        }

        public TemplatePosition VertPosition
        {
            get
            {
                return vertPosition;
            }
            set
            {
                vertPosition = value;
            }
        }

        public Color FillColor
        {
            get
            {
                return fillColor;
            }
            set
            {
                fillColor = value;
            }
        }

        public Color BorderColor
        {
            get
            {
                return borderColor;
            }
            set
            {
                borderColor = value;
            }
        }

        public int Transparency
        {
            get
            {
                return transparency;
            }
            set
            {
                transparency = value;
            }
        }

        public bool UseUnderlay
        {
            get
            {
                return useUnderlay;
            }
            set
            {
                useUnderlay = value;
            }
        }

        public string UnderlayPath
        {
            get
            {
                return underlayPath;
            }
            set
            {
                underlayPath = value;
            }
        }

        public bool UseOverlay
        {
            get
            {
                return useOverlay;
            }
            set
            {
                useOverlay = value;
            }
        }

        public string OverlayPath
        {
            get
            {
                return overlayPath;
            }
            set
            {
                overlayPath = value;
            }
        }

        /// <summary>
        /// Gets or sets an option to determine whether the supplied underlay/overlay PDF files 
        /// are moved or copied to the desired position in the resulting file.
        /// </summary>
        public int StationeryMethod
        {
            get
            {
                return stationeryMethod;
            }
            set
            {
                stationeryMethod = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the resulting file is signed or not.
        /// </summary>
        public bool SignDocument
        {
            get
            {
                return signDocument;
            }
            set
            {
                signDocument = value;
            }
        }

        /// <summary>
        /// Gets or sets the PDFsign profile for signing the resulting file.
        /// </summary>
        public string SignProfile
        {
            get
            {
                return signProfile;
            }
            set
            {
                signProfile = value;
            }
        }

        /// <summary>
        /// Gets or sets the title metadata of the resulting file.
        /// </summary>
        public string MetaTitle
        {
            get
            {
                return metaTitle;
            }
            set
            {
                metaTitle = value;
            }
        }

        /// <summary>
        /// Gets or sets the author metadata of the resulting file.
        /// </summary>
        public string MetaAuthor
        {
            get
            {
                return metaAuthor;
            }
            set
            {
                metaAuthor = value;
            }
        }

        /// <summary>
        /// Gets or sets the subject metadata of the resulting file.
        /// </summary>
        public string MetaSubject
        {
            get
            {
                return metaSubject;
            }
            set
            {
                metaSubject = value;
            }
        }

        /// <summary>
        /// Gets or sets the keywords metadata of the resulting file.
        /// </summary>
        public string MetaKeywords
        {
            get
            {
                return metaKeywords;
            }
            set
            {
                metaKeywords = value;
            }
        }

        /// <summary>
        /// Gets or sets the creator metadata of the resulting file.
        /// </summary>
        public string MetaCreator
        {
            get
            {
                return metaCreator;
            }
            set
            {
                metaCreator = value;
            }
        }

        /// <summary>
        /// Gets or sets the value indicating whether the annotation is selectable or not.
        /// </summary>
        public bool AllowSelect
        {
            get
            {
                return allowSelect;
            }
            set
            {
                allowSelect = value;
            }
        }

        /// <summary>
        /// Gets or sets the value indicating whether the PDF file is changed or not.
        /// </summary>
        public bool Dirty
        {
            get
            {
                return dirty;
            }
            set
            {
                // Setting the property changes the flag without raising DirtyChanged; SetDirty
                // does both.
                dirty = value;
            }
        }

        /// <summary>
        /// Raises DirtyChanged on every call, even when the value does not change.
        /// </summary>
        private void SetDirty(bool value)
        {
            dirty = value;
            if (DirtyChanged != null)
            {
                DirtyChanged();
            }
        }

        /// <summary>
        /// Returns the machine-wide application data folder with "\PDFmdx" appended. No folder is
        /// created here.
        /// </summary>
        public static string GetBrimelorPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\PDFmdx";
        }

        #region Handling Events

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The tools are built here, and only at run time, not on the design surface.
            // Everything that uses annotationTool, textSelectionTool or compositeTool needs OnLoad
            // to have run first.
            if (!this.DesignMode)
            {
                // The alpha value 100 * 255 / 255 is 100, so the selection is drawn in
                // semi-transparent blue.
                textSelectionTool = new PdfTextSelectionTool(new SolidBrush(Color.FromArgb(100 * 255 / 255, Color.Blue)));
                annotationTool = new PdfAnnotationTool(true);
                interactionTool = new UserInteractionVisualTool();
                // The composite tool lets one active tool both edit area annotations and pan the
                // page. SetPrototype, areasControl1_SelectArea and the selection toggle switch the
                // viewer back to it.
                compositeTool = new CompositeVisualTool(
                    new VisualTool[] {
                        annotationTool, 
                        panTool}
                                );
                // These handlers keep the field list, the result boxes and the layout in step with
                // annotation focus and with drag operations.
                annotationTool.ActiveInteractionControllerChanged += AnnotationTool_ActiveInteractionControllerChanged;
                annotationTool.FocusedAnnotationViewChanged += new EventHandler<PdfAnnotationViewChangedEventArgs>(AnnotationTool_FocusedAnnotationViewChanged);
                textSelectionTool.TextSearched += new EventHandler<PdfTextSearchedEventArgs>(TextSelectionTool_TextSearched);
            }
        }
        
        /// <summary>
        /// A region counts as visible only when both of its corners lie inside the visible part of
        /// the image, so a match that is only partly visible still causes a scroll.
        /// </summary>
        private bool IsTextRegionVisibleInViewer(PdfPage p, PdfTextRegion region)
        {
            // get text region rectangle
            PointF ulpOfTextBounds = region.Rectangle.Location;
            PointF brpOfTextbounds = new PointF(region.Rectangle.X + region.Rectangle.Width, region.Rectangle.Y + region.Rectangle.Height);
            // converts point coordinates from PDF units to pixels
            p.UnitsToPixels(ref ulpOfTextBounds, imageViewer1.Image.Resolution);
            p.UnitsToPixels(ref brpOfTextbounds, imageViewer1.Image.Resolution);
            // get visible rectangle of image viewer
            RectangleF visibleRect = imageViewer1.ViewerState.ImageVisibleRect;
            return (visibleRect.Contains(ulpOfTextBounds) && visibleRect.Contains(brpOfTextbounds));
        }
        
        /// <summary>
        /// Scrolls the viewer to the middle of the found region, using the same unit conversion as
        /// IsTextRegionVisibleInViewer.
        /// </summary>
        private void ScrollToRegion(PdfPage p, PdfTextRegion region)
        {
            // get text region rectangle
            PointF ulpOfTextBounds = region.Rectangle.Location;
            PointF brpOfTextbounds = new PointF(region.Rectangle.X + region.Rectangle.Width, region.Rectangle.Y + region.Rectangle.Height);
            // converts region location from PDF units to pixels
            p.UnitsToPixels(ref ulpOfTextBounds, imageViewer1.Image.Resolution);
            p.UnitsToPixels(ref brpOfTextbounds, imageViewer1.Image.Resolution);
            // scroll to the center of region
            imageViewer1.ScrollToPoint(new PointF((ulpOfTextBounds.X + brpOfTextbounds.X) / 2, (ulpOfTextBounds.Y + brpOfTextbounds.Y) / 2));
        }
    
        private void TextSelectionTool_TextSearched(object sender, PdfTextSearchedEventArgs e)
        {
            // Resets the wait cursor that TextSearch set before searching.
            Cursor = Cursors.Default;
            if (e.FoundTextRegion == null)
            {
                // if text is not found
                MessageBox.Show(RalveLia.Properties.Resources.up);
                // The search text is selected so the user can type a new term straight away.
                toolStripTextBoxSearch.SelectAll();
                textSelectionTool.ClearSelection();
            }
            else
            {
                // if text is found
                imageViewer1.FocusedIndex = e.PageIndex;
                // select the region with found text
                textSelectionTool.SelectedRegion = e.FoundTextRegion;

                if (!IsTextRegionVisibleInViewer(e.Page, e.FoundTextRegion))
                {
                    ScrollToRegion(e.Page, e.FoundTextRegion);
                }
            }
        }

        private void AnnotationTool_FocusedAnnotationViewChanged(object sender, PdfAnnotationViewChangedEventArgs e)
        {
            // Only loss of focus is handled here. A newly focused area is shown by
            // NewValue_InteractionFinished or areasControl1_SelectArea.
            if(e.NewValue == null)
            {
                textBoxRes.Text = "";
                textBoxCoords.Text = "";
                areasControl1.SelectAnnotation("");
                toolStripButtonAreaSettings.Enabled = false;
            }
        }

        /// <summary>
        /// Moves the InteractionFinished handler from the previous interaction controller to the
        /// new one, so that only the active controller reports finished drags.
        /// </summary>
        private void AnnotationTool_ActiveInteractionControllerChanged(
            object sender,
            PropertyChangedEventArgs<IInteractionController> e)
        {
            // if old interactive object is specified
            if (e.OldValue != null)
            {
                // detach the InteractionFinished event handler from the previous interaction controller
                e.OldValue.InteractionFinished -= NewValue_InteractionFinished;
            }

            // if new interactive object is specified
            if (e.NewValue != null)
            {
                // The exact runtime type is compared, so subclasses of the transformer or of the
                // view do not match.
                if(e.NewValue.GetType() == typeof(PointBasedObjectRectangularTransformer))
                {
                    PointBasedObjectRectangularTransformer i = (PointBasedObjectRectangularTransformer)e.NewValue;
                    if (i.InteractiveObject != null)
                    {
                        if (i.InteractiveObject.GetType() == typeof(PdfSquareAnnotationView))
                        {
                            PdfSquareAnnotationView v = (PdfSquareAnnotationView)i.InteractiveObject;
                            if (v.Annotation != null)
                            {
                                string name = v.Annotation.Name;
                                // Names that start and end with "$$$" belong to the sliding-limit
                                // bars. Resizing is switched off for them so they can only be
                                // moved, and their 3.6 pt thickness stays fixed.
                                if (name.StartsWith("$$$") && name.EndsWith("$$$"))
                                {
                                    i.CanResize = false;
                                }
                            }
                        }
                    }
                }
                // detach the InteractionFinished event handler (if it was not detached previously)
                e.NewValue.InteractionFinished -= this.NewValue_InteractionFinished;
                // attach the InteractionFinished event handler to the interaction controller
                e.NewValue.InteractionFinished += this.NewValue_InteractionFinished;
            }
        }

        /// <summary>
        /// Runs after each drag or resize. AnnotationChanged with displayOnly false can remove the
        /// annotation when it was dropped on the field list, so focus is checked again before its
        /// name is selected in the list.
        /// </summary>
        private void NewValue_InteractionFinished(
            object sender,
            InteractionEventArgs e)
        {
            if(annotationTool.FocusedAnnotationView != null && annotationTool.FocusedAnnotationView.Annotation != null)
            {
                AnnotationChanged(annotationTool.FocusedAnnotationView.Annotation, false);
                if (annotationTool.FocusedAnnotationView != null && annotationTool.FocusedAnnotationView.Annotation != null)
                {
                    areasControl1.SelectAnnotation(annotationTool.FocusedAnnotationView.Annotation.Name);
                    toolStripButtonAreaSettings.Enabled = true;
                }
            }
            else
            {
                areasControl1.SelectAnnotation("");
                toolStripButtonAreaSettings.Enabled = false;
            }
        }

        #endregion

        #region UI Methods

        /// <summary>
        /// Recomputes every toolbar and menu state from the viewer. Call it after any page, zoom or
        /// prototype change so that the controls stay in step.
        /// </summary>
        private void UpdateUI()
        {
            int p = imageViewer1.Images.Count;
            int i = imageViewer1.FocusedIndex + 1;
            int zoom = imageViewer1.Zoom;
            toolStripTextBoxPage.Enabled = p > 0;
            // Previous and first are enabled past page 1, and next and last before the last page.
            // For example, on page 3 of 3 only previous and first are enabled.
            menuPrevPage.Enabled = menuFirstPage.Enabled = toolStripButtonPrev.Enabled = i > 1;
            menuLastPage.Enabled = menuNextPage.Enabled = toolStripButtonNext.Enabled = i < p;
            toolStripTextBoxPage.Text = p <= 0 ? "" : i.ToString();
            // At 25 % zoom-out is disabled and at 400 % zoom-in is disabled, which matches the
            // clamping in ZoomIn and ZoomOut.
            menuZoomOut.Enabled = toolStripButtonZoomOut.Enabled = p > 0 && zoom > zooms[0];
            menuZoomIn.Enabled = toolStripButtonZoomIn.Enabled = p > 0 && zoom < zooms[zooms.Length - 1];
            toolStripTextBoxZoom.Enabled = p > 0;
            toolStripSplitButtonZoom.Enabled = p > 0;
            toolStripButtonBestFit.Enabled = p > 0;
            toolStripButtonFitWidth.Enabled = p > 0;
            toolStripButtonFitHeight.Enabled = p > 0;
            toolStripButtonActual.Enabled = p > 0;
            toolStripButtonCenter.Enabled = p > 0;
            toolStripButtonTopLeft.Enabled = p > 0;
            toolStripButtonSelection.Enabled = p > 0;
            toolStripLabelSearch.Enabled = p > 0;
            toolStripTextBoxSearch.Enabled = p > 0;
            toolStripButtonSearch.Enabled = p > 0 && toolStripTextBoxSearch.Text.Trim().Length > 0;
            toolStripButtonSearchUp.Enabled = p > 0 && toolStripTextBoxSearch.Text.Trim().Length > 0;
            // textEngine is set whenever pages are shown, because SetPrototype fills the viewer
            // only when an engine is present.
            if (p > 0)
            {
                // The rotation shown comes from the text engine for the focused page, not from the
                // viewer image.
                toolStripLabelRot.Text = textEngine.GetPageRotation(imageViewer1.FocusedIndex).ToString();
                toolStripTextBoxZoom.Text = zoom.ToString() + "%";
                menuBestFit.Checked = toolStripButtonBestFit.Checked = imageViewer1.SizeMode == ImageSizeMode.BestFit;
                menuFitWidth.Checked = toolStripButtonFitWidth.Checked = imageViewer1.SizeMode == ImageSizeMode.FitToWidth;
                menuFitHeight.Checked = toolStripButtonFitHeight.Checked = imageViewer1.SizeMode == ImageSizeMode.FitToHeight;
                toolStripButtonActual.Checked = menuActualView.Checked = imageViewer1.SizeMode == ImageSizeMode.PixelToPixel;
            }
            else
            {
                toolStripLabelRot.Text = "0";
                toolStripTextBoxZoom.Text = "";
                menuBestFit.Checked = toolStripButtonBestFit.Checked = false;
                menuFitWidth.Checked = toolStripButtonFitWidth.Checked = false;
                menuFitHeight.Checked = toolStripButtonFitHeight.Checked = false;
                toolStripButtonActual.Checked = menuActualView.Checked = false;
                toolStripLabelPage.Enabled = false;
                toolStripLabelZoom.Enabled = false;
            }
        }

        /// <summary>
        /// FocusedIndex is the 0-based current page, which is also the 1-based number of the
        /// previous page. On page 1, SelectPage clamps the value to 1, so nothing changes.
        /// </summary>
        private void PageUp()
        {
            int h = imageViewer1.HorizontalScroll.Value;
            int v = imageViewer1.VerticalScroll.Value;
            // SelectPage takes a 1-based number, so FocusedIndex is the previous page. The scroll
            // position is restored afterwards so the view keeps its place.
            SelectPage(imageViewer1.FocusedIndex);
            imageViewer1.AutoScrollPosition = new Point(h, v);
            UpdateUI();
            ClearSelection();
        }

        private void toolStripButtonPrev_Click(object sender, EventArgs e)
        {
            PageUp();
        }

        private void PageDown()
        {
            int h = imageViewer1.HorizontalScroll.Value;
            int v = imageViewer1.VerticalScroll.Value;
            // FocusedIndex + 2 is the 1-based number of the next page. SelectPage clamps it to the
            // page count.
            SelectPage(imageViewer1.FocusedIndex + 2);
            UpdateUI();
            ClearSelection();
        }

        /// <summary>
        /// Jumps to page 1 and then assigns the scroll position that was read before the jump.
        /// </summary>
        private void PageFirst()
        {
            Point ptCurrent = imageViewer1.AutoScrollPosition;
            imageViewer1.FocusedIndex = 0;
            imageViewer1.AutoScrollPosition = ptCurrent;
            UpdateUI();
            ClearSelection();
        }

        /// <summary>
        /// Jumps to the last page in the same way as PageFirst.
        /// </summary>
        private void PageLast()
        {
            Point ptCurrent = imageViewer1.AutoScrollPosition;
            imageViewer1.FocusedIndex = imageViewer1.Images.Count - 1;
            imageViewer1.AutoScrollPosition = ptCurrent;
            UpdateUI();
            ClearSelection();
        }

        private void toolStripButtonNext_Click(object sender, EventArgs e)
        {
            PageDown();
        }

        /// <summary>
        /// Only the field-list selection and the settings button are reset. Annotation focus in the
        /// viewer is left as it is.
        /// </summary>
        private void ClearSelection()
        {
            areasControl1.SelectAnnotation("");
            toolStripButtonAreaSettings.Enabled = false;
        }

        private void SelectPage(int p)
        {
            // Example: with 5 pages, p = 7 becomes 5 and gives FocusedIndex 4, while p = 0 becomes
            // 1.
            if (p < 1) p = 1;
            // With no images the page is clamped to 0, which leaves FocusedIndex at -1.
            if (p > imageViewer1.Images.Count) p = imageViewer1.Images.Count;
            imageViewer1.FocusedIndex = p - 1;
        }

        /// <summary>
        /// Text that does not parse leaves the page unchanged, and the box keeps the typed text
        /// until UpdateUI next rewrites it.
        /// </summary>
        private void PageChanged()
        {
            int p;
            if (int.TryParse(toolStripTextBoxPage.Text, out p))
            {
                SelectPage(p);
                ClearSelection();
            }
        }

        private void toolStripTextBoxPage_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter applies the number. Control characters such as backspace pass through, and
            // every other character that is not a digit is swallowed, so only digits can be typed.
            if (e.KeyChar == '\r')
            {
                PageChanged();
                e.Handled = true;
            }
            if (e.KeyChar < 32)
            {
                // control characters
            }
            else
            {
                if (e.KeyChar < '0' || e.KeyChar > '9')
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Percentage items set the zoom box and apply it. The fit items are recognised by
        /// comparing their text with the context menu's fit items, so both menus' resource texts
        /// must stay identical for these branches to match.
        /// </summary>
        private void toolStripSplitButtonZoom_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            string t = e.ClickedItem.Text;
            if (t.EndsWith("%"))
            {
                toolStripTextBoxZoom.Text = e.ClickedItem.Text;
                ZoomChanged();
            }
            if (t == menuBestFit.Text)
            {
                FitAll();
            }
            if (t == menuFitWidth.Text)
            {
                FitWidth();
            }
            if (t == menuFitHeight.Text)
            {
                FitHeight();
            }
        }

        /// <summary>
        /// Text that does not parse leaves the zoom unchanged, and UpdateUI then rewrites the box
        /// with the current value.
        /// </summary>
        private void ZoomChanged()
        {
            int zoom;
            if (int.TryParse(toolStripTextBoxZoom.Text.TrimEnd('%'), out zoom))
            {
                // Typed zoom values are clamped to the 25-400 range of zooms.
                if (zoom < zooms[0])
                {
                    zoom = zooms[0];
                }
                if (zoom > zooms[zooms.Length - 1])
                {
                    zoom = zooms[zooms.Length - 1];
                }
                // Applying a number leaves the fit modes even when a fit mode was active before.
                imageViewer1.SizeMode = ImageSizeMode.Zoom;
                imageViewer1.Zoom = zoom;
            }
            UpdateUI();
        }

        private void toolStripTextBoxZoom_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same filter as the page box: Enter applies, and only digits and control characters
            // get through, so a typed percent sign is dropped.
            if (e.KeyChar == '\r')
            {
                ZoomChanged();
                e.Handled = true;
            }
            if (e.KeyChar < 32)
            {
                // control characters
            }
            else
            {
                if (e.KeyChar < '0' || e.KeyChar > '9')
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Fits the whole page into the viewer. UpdateUI then checks the matching button and menu
        /// item.
        /// </summary>
        private void FitAll()
        {
            imageViewer1.SizeMode = ImageSizeMode.BestFit;
            UpdateUI();
        }

        private void toolStripButtonBestFit_Click(object sender, EventArgs e)
        {
            FitAll();
        }

        private void FitWidth()
        {
            imageViewer1.SizeMode = ImageSizeMode.FitToWidth;
            UpdateUI();
        }

        private void toolStripButtonFitWidth_Click(object sender, EventArgs e)
        {
            FitWidth();
        }

        private void FitHeight()
        {
            imageViewer1.SizeMode = ImageSizeMode.FitToHeight;
            UpdateUI();
        }

        private void toolStripButtonFitHeight_Click(object sender, EventArgs e)
        {
            FitHeight();
        }

        private void ZoomIn()
        {
            // Zoom mode is set first, so a step taken from a fit mode starts from the zoom the
            // viewer reports at that moment.
            imageViewer1.SizeMode = ImageSizeMode.Zoom;
            float n = imageViewer1.Zoom * 1.25F;
            if (n > zooms[zooms.Length - 1])
            {
                n = zooms[zooms.Length - 1];
            }
            // ZoomIn multiplies the current zoom by 1.25 and caps it at the largest entry of
            // zooms. For example, 100 becomes 125 and 320 becomes 400, the cap. The cast
            // truncates, so 33 becomes 41 rather than 41.25.
            imageViewer1.Zoom = (int)n;
            UpdateUI();
        }

        private void toolStripButtonZoomIn_Click(object sender, EventArgs e)
        {
            ZoomIn();
        }

        private void ZoomOut()
        {
            imageViewer1.SizeMode = ImageSizeMode.Zoom;
            float n = imageViewer1.Zoom * 0.8F;
            if (n < zooms[0])
            {
                n = zooms[0];
            }
            // ZoomOut multiplies the zoom by 0.8, the inverse of ZoomIn's 1.25, so one step in and
            // one step out return to the same zoom apart from integer truncation. For example, 100
            // becomes 80 and then 100 again, while 33 becomes 26.4, is truncated to 26, and is
            // then raised to the 25 floor.
            imageViewer1.Zoom = (int)n;
            UpdateUI();
        }

        private void toolStripButtonZoomOut_Click(object sender, EventArgs e)
        {
            ZoomOut();
        }

        private void menuBestFit_Click(object sender, EventArgs e)
        {
            FitAll();
        }

        public bool PreFilterMessage(ref Message m)
        {
            try
            {
                // Messages for windows that are not WinForms controls give null and are ignored.
                Control ctrl = Control.FromHandle(m.HWnd);
                if (ctrl != null)
                {
                    // The walk starts at the parent, so messages sent to the editor itself, rather
                    // than to a control inside it, are ignored.
                    Control c = ctrl.Parent;
                    bool inDialog = false;
                    // Only messages for controls nested inside this editor are handled. Since the
                    // filter is global to the application, other windows are left alone.
                    while (c != null)
                    {
                        if (c == this)
                        {
                            inDialog = true;
                            break;
                        }
                        c = c.Parent;
                    }
                    if (inDialog == false)
                    {
                        return false;
                    }
                    // 0x0100 is WM_KEYDOWN. The paging keys act for any control inside this
                    // editor.
                    if (m.Msg == 0x0100)
                    { // Keydown event.
                        if ((int)m.WParam == (int)Keys.PageDown)
                        { // Page Down key.
                            PageDown();
                        }
                        if ((int)m.WParam == (int)Keys.PageUp)
                        { // Page Up key.
                            PageUp();
                        }
                        if ((int)m.WParam == (int)Keys.Home)
                        { // Home key.
                            PageFirst();
                        }
                        if ((int)m.WParam == (int)Keys.End)
                        { // End key.
                            PageLast();
                        }
                    }
                    // 0x0102 is WM_CHAR. The zoom, fit and delete shortcuts are ignored while a
                    // text box has focus, so that typing there is not taken as a command.
                    if (m.Msg == 0x0102)
                    { // KeyChar event.
                        if (ctrl != null)
                        {
                            // The type-name test matches TextBox and any other control type whose
                            // name contains "textbox" in any case, such as the control inside a
                            // ToolStripTextBox.
                            if (!ctrl.GetType().ToString().ToLower().Contains("textbox"))
                            {
                                if ((int)m.WParam == '+')
                                { // Zoom In
                                    ZoomIn();
                                }
                                if ((int)m.WParam == '-')
                                { // Zoom Out
                                    ZoomOut();
                                }
                                if ((int)m.WParam == 'A' || (int)m.WParam == 'a')
                                { // Actual view
                                    ActualView();
                                }
                                if ((int)m.WParam == 'B' || (int)m.WParam == 'b')
                                { // Fit all
                                    FitAll();
                                }
                                if ((int)m.WParam == 'W' || (int)m.WParam == 'w')
                                { // Fit width
                                    FitWidth();
                                }
                                if ((int)m.WParam == 'H' || (int)m.WParam == 'h')
                                { // Fit height
                                    FitHeight();
                                }
                                // The space key deletes the selected area through DeleteArea.
                                if ((int)m.WParam == ' ')
                                { // Delete area
                                    DeleteArea();
                                }
                            }
                        }
                    }
                }
            }
            catch { }
            // The filter never consumes a message, so every key still reaches its target control.
            return false; // Process all keypresses.
        }

        private void toolStripTextBoxPage_Leave(object sender, EventArgs e)
        {
            // Applies a typed page when focus leaves the box, so a number takes effect without
            // Enter.
            PageChanged();
        }

        private void toolStripTextBoxZoom_Leave(object sender, EventArgs e)
        {
            // Applies a typed zoom when focus leaves the box, in the same way as the page box.
            ZoomChanged();
        }

        /// <summary>
        /// Pixel-to-pixel display, which the Zoom property reports as 0 and ZoomText as "a".
        /// </summary>
        private void ActualView()
        {
            imageViewer1.SizeMode = ImageSizeMode.PixelToPixel;
            UpdateUI();
        }

        private void toolStripButtonActual_Click(object sender, EventArgs e)
        {
            ActualView();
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

        /// <summary>
        /// Opens the settings dialog for the focused area. Stamp fields get the stamp dialog; other
        /// fields get the area dialog, filled with the page, the rectangle in millimetres, the
        /// extracted text, the template name and the output folder.
        /// </summary>
        private void AreaSettings()
        {
            List<BrimelorFieldLayout> areaLayouts = GetFieldLayouts();
            BrimelorTemplate template = null;
            if (GetTemplate != null)
            {
                template = GetTemplate();
            }
            if (template == null)
            {
                return;
            }
            // The filter is removed while a settings dialog is open, so keys typed in the dialog
            // do not page or zoom the viewer. It is only added back at the end of the method, so
            // the early returns below leave it removed.
            Application.RemoveMessageFilter(this);
            if(annotationTool.FocusedAnnotationView != null && annotationTool.FocusedAnnotationView.Annotation != null)
            {
                string name = annotationTool.FocusedAnnotationView.Annotation.Name;
                foreach (BrimelorFieldLayout z in areaLayouts)
                {
                    // The layout name must match exactly, while the template field below is found
                    // case-insensitively.
                    if (z.Name == name)
                    {
                        BrimelorField fld = null;
                        foreach (BrimelorField f in template.GetFields(true, true))
                        {
                            if (f.Name.ToLower() == z.Name.ToLower())
                            {
                                fld = f;
                                break;
                            }
                        }
                        if (fld == null)
                        {
                            return;
                        }
                        if (fld.StampType)
                        {
                            using (RalveLia.StampSettings target = new RalveLia.StampSettings(fld.Name, fld.StampText, fld.StampBarCode, fld.StampPages))
                            {
                                target.ShowDialog();
                            }
                        }
                        else
                        {
                            List<string> layoutNames = new List<string>();
                            using (AreaSettings target = new AreaSettings())
                            {
                                Application.RemoveMessageFilter(this);
                                target.Page = z.Page.ToString();
                                // Layout rectangles are stored in inches, and multiplying by 25.4
                                // gives millimetres, so 2 in becomes 50.8 mm. The dialog receives
                                // the string form of the RectangleF.
                                RectangleF rf = new RectangleF(
                                    z.Rect.Left * (float)25.4F,
                                    z.Rect.Top * (float)25.4F,
                                    z.Rect.Width * (float)25.4F,
                                    z.Rect.Height * (float)25.4F);
                                target.Rect = rf.ToString();
                                target.Extracted = textBoxRes.Text;
                                target.Cat = template.Name;
                                target.Folder = template.OutputFolder;
                                target.ShowDialog();
                            }
                        }
                    }
                }
            }
            Application.AddMessageFilter(this);
        }

        private void toolStripButtonAreaSettings_Click(object sender, EventArgs e)
        {
            AreaSettings();
            // After either settings command, AllowSelect is switched on again.
            AllowSelect = true;
        }

        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AreaSettings();
            AllowSelect = true;
        }

        /// <summary>
        /// Shows the extraction for the focused annotation. displayOnly true skips the drop-on-list
        /// check and the clamping, but the layout values are still written and the dirty flag is
        /// still set.
        /// </summary>
        private void DisplayContent()
        {
            if(annotationTool.FocusedAnnotationView != null)
            {
                PdfAnnotation ca = annotationTool.FocusedAnnotationView.Annotation;
                if (ca != null)
                {
                    AnnotationChanged(ca, true);
                }
            }
        }

        /// <summary>
        /// Copies the condition tree from src into dst. Leaves named "Condition" are copied value
        /// by value, and other nodes become groups with default values that the recursion then
        /// fills.
        /// </summary>
        private void FillCondition(BrimelorCondition src, BrimelorCondition dst)
        {
            foreach (BrimelorCondition c in src.Conditions)
            {
                if (c.Name == "Condition")
                {
                    // Leaf nodes named "Condition" are copied with all their values. Any other
                    // node becomes an empty group that is filled recursively.
                    dst.AddCondition(new BrimelorCondition(c.Not, c.Type, c.Name, c.Text, c.Pages, c.Field, c.Wild, c.Layout, c.Toler, c.Distance));
                }
                else
                {
                    BrimelorCondition cg = new BrimelorCondition(false, "", c.Name, "", "", "", false, "", false, 2);
                    dst.AddCondition(cg);
                    FillCondition(c, cg);
                }
            }
        }

        private void toolStripButtonPdf_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog target = new OpenFileDialog())
            {
                target.Filter = RalveLia.Properties.Resources.pdf + "|*.pdf";
                if (target.ShowDialog() == DialogResult.OK)
                {
                    // The whole file is read into memory. The layout keeps both the path and the
                    // bytes, so SetContext can later load the prototype again from PrototypeData.
                    byte[] pdfData = File.ReadAllBytes(target.FileName);
                    // This dereferences template, so SetContext must have been called before a
                    // file is chosen.
                    SetPrototype(target.FileName, pdfData, template.Autorotate);
                    if (layout != null)
                    {
                        layout.Prototype = target.FileName;
                        layout.PrototypeData = pdfData;
                        foreach (var a in layout.Areas)
                        {
                            // Areas placed on pages beyond the new prototype's page count are
                            // moved back to the field list.
                            if (a.Page > imageViewer1.Images.Count)
                            {
                                areasControl1.RestoreArea(a.Name);
                            }
                        }
                    }
                    // The annotations are rebuilt for the new page count before the change is
                    // flagged.
                    SetAnnotations();
                    SetDirty(true);
                }
            }
        }

        private void toolStripTextBoxPdf_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
                string s = toolStripTextBoxPdf.Text.Trim();
                // Only an existing path ending in ".pdf", in any case, is loaded. Otherwise the
                // Test button is disabled.
                if (s.ToLower().EndsWith(".pdf") && File.Exists(s))
                {
                    toolStripButtonTest.Enabled = true;
                    SetPrototype(s, File.ReadAllBytes(s), template.Autorotate);
                    if (layout != null)
                    {
                        layout.Prototype = s;
                        foreach (var a in layout.Areas)
                        {
                            if (a.Page > imageViewer1.Images.Count)
                            {
                                areasControl1.RestoreArea(a.Name);
                            }
                        }
                    }
                    SetDirty(true);
                }
                else
                {
                    toolStripButtonTest.Enabled = false;
                }
            }
        }

        private void toolStripTextBoxZoom_Enter(object sender, EventArgs e)
        {
            // SelectAll is delayed by 100 ms because a click into the box would otherwise clear
            // the selection straight after Enter. The timer stops and disposes itself on its first
            // tick.
            Timer t = new Timer();
            t.Interval = 100;
            t.Tick += t_Tick;
            t.Start();
        }

        private void t_Tick(object sender, EventArgs e)
        {
            Timer t = (Timer)sender;
            t.Stop();
            t.Dispose();
            toolStripTextBoxZoom.SelectAll();
        }

        /// <summary>
        /// Exact, case-sensitive lookup in the field list. A null result means the annotation is
        /// not a field area, which is how AnnotationChanged recognises the sliding limit bars.
        /// </summary>
        private BrimelorField GetArea(string name)
        {
            foreach (BrimelorField f in areasControl1.Areas)
            {
                if (f.Name == name)
                {
                    return f;
                }
            }
            return null;
        }

        /// <summary>
        /// Searches the annotation views that the tool currently holds, and returns null when no
        /// view carries that name.
        /// </summary>
        private PdfAnnotationView FindView(PdfAnnotationTool tool, string name)
        {
            if (tool.AnnotationViewCollection != null)
            {
                foreach (PdfAnnotationView v in tool.AnnotationViewCollection)
                {
                    if (v.Annotation != null && v.Annotation.Name == name)
                    {
                        return v;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Selects and focuses the view. With bringIn true it also scrolls by the smallest amount
        /// that brings the area into view. A null view does nothing.
        /// </summary>
        private void SelectAnnotation(string name, bool bringIn, PdfAnnotationView view)
        {
            if (view != null)
            {
                annotationTool.PerformSelection(new PdfAnnotationView[] { view }); // select annotation used by tool
                annotationTool.FocusedAnnotationView = view;
                if (bringIn)
                {
                    RectangleF r = view.Annotation.Rectangle;
                    SizeF m = view.Annotation.Page.Size;
                    Size z = imageViewer1.AutoScrollMinSize;
                    // The annotation rectangle is mapped from PDF points to scroll space by the
                    // ratio of the scroll size to the page size, with Y flipped. The view then
                    // scrolls just far enough to bring the area into the client rectangle.
                    Rectangle t = new Rectangle(
                        (int)(r.X * z.Width / m.Width) + imageViewer1.AutoScrollPosition.X,
                        (int)((m.Height - r.Y - r.Height) * z.Height / m.Height) + imageViewer1.AutoScrollPosition.Y,
                        (int)(r.Width * z.Width / m.Width),
                        (int)(r.Height * z.Height / m.Height));

                    int x = 0;
                    int y = 0;
                    // Example: an area whose right edge lands at 900 px in an 800 px wide client
                    // needs x = 100, and one whose top lies at -30 px needs y = -30.
                    if (t.Right > imageViewer1.ClientRectangle.Width)
                    {
                        x = t.Right - imageViewer1.ClientRectangle.Width;
                    }
                    if (t.Left < 0)
                    {
                        x = t.Left;
                    }
                    if (t.Bottom > imageViewer1.ClientRectangle.Height)
                    {
                        y = t.Bottom - imageViewer1.ClientRectangle.Height;
                    }
                    if (t.Top < 0)
                    {
                        y = t.Top;
                    }
                    if (x != 0 || y != 0)
                    {
                        // As with WinForms scrollable controls, the AutoScrollPosition getter
                        // returns negative offsets and the setter takes positive ones. So with the
                        // current position at (-200, -50) and x = 100, the new position is (300,
                        // 50).
                        imageViewer1.AutoScrollPosition = new Point(x - imageViewer1.AutoScrollPosition.X, y - imageViewer1.AutoScrollPosition.Y);
                    }
                }
            }
        }

        /// <summary>
        /// Called when a field label from the list is dropped on or added to the viewer. Returns
        /// true when a new area annotation was created on the focused page, and false otherwise.
        /// </summary>
        private bool areasControl1_LabelMoved(Point currentPoint, string area)
        {
            if (annotationMoving)
            {
                return false;
            }
            if (imageViewer1.FocusedIndex < 0)
            {
                return false;
            }
            annotationMoving = true;
            bool center = false;
            if (currentPoint.IsEmpty)
            {
                // An empty point means the field was added without a drop position, so the new
                // area is placed at the centre of the viewer and selected without simulating a
                // drag.
                currentPoint = imageViewer1.PointToScreen(new Point(imageViewer1.Size.Width / 2, imageViewer1.Size.Height / 2));
                center = true;
            }
            // A field may have only one area in the document. If an annotation with this name
            // already exists on any page, nothing is added.
            for (int p = 0; p < annotationTool.FocusedPage.Document.Pages.Count; p++)
            {
                if (annotationTool.FocusedPage.Document.Pages[p].Annotations != null)
                {
                    foreach (PdfAnnotation a in annotationTool.FocusedPage.Document.Pages[p].Annotations)
                    {
                        if (a.Name == area)
                        {
                            annotationMoving = false;
                            return false;
                        }
                    }
                }
            }
            // The drop point must lie inside the viewer's client area, and the two are compared in
            // screen coordinates.
            var a2 = imageViewer1.RectangleToScreen(imageViewer1.ClientRectangle);
            if (a2.Contains(currentPoint))
            {
                var field = GetArea(area);
                if (field != null)
                {
                    PdfPage focusedPage = annotationTool.FocusedPage;
                    Point scr = currentPoint;
                    scr = imageViewer1.PointToClient(scr);
                    PointF viewerPoint = imageViewer1.PointToImageF(scr);
                    // Viewer image coordinates are in pixels at the page's default resolution.
                    // Dividing by resolution/72 turns them into PDF points.
                    viewerPoint.X = viewerPoint.X / ((float)focusedPage.DefaultResolution.Horizontal / 72F);
                    viewerPoint.Y = viewerPoint.Y / ((float)focusedPage.DefaultResolution.Vertical / 72F);
                    PdfSquareAnnotation annotation = new PdfSquareAnnotation(focusedPage);
                    Color stampColor = areasControl1.GetColor(field.Sliding, field.StampType, field.MapType);
                    annotation.Color = Color.Red;
                    annotation.BorderWidth = 1;
                    annotation.InteriorColor = stampColor;
                    annotation.Opacity = 0.4f;
                    annotation.Name = field.Name;
                    // create annotation view with this annotation
                    PdfAnnotationView view = annotationTool.AddAnnotation(annotation);
                    
                    // The live cursor position is used for the final placement. It is saved so it
                    // can be restored before the simulated click.
                    Point p = Cursor.Position;
                    int r = focusedPage.Rotate % 360;
                    Point final = imageViewer1.PointToClient(p);
                    if(center)
                    {
                        final = scr;
                    }
                    // The position is computed again from the final client point, which is either
                    // the live cursor or the centre.
                    viewerPoint = imageViewer1.PointToImageF(final);
                    viewerPoint.X = viewerPoint.X / ((float)focusedPage.DefaultResolution.Horizontal / 72F);
                    viewerPoint.Y = viewerPoint.Y / ((float)focusedPage.DefaultResolution.Vertical / 72F);
                    // At 90 degrees the drop point is taken as a fraction of the distance between
                    // the control positions of the image's far corner and its origin, scaled to
                    // the page size in points. The 20 x 100 pt size is turned to match the rotated
                    // view.
                    if (r == 90)
                    {
                        PointF viewerZero = imageViewer1.PointToControl(new PointF(0, 0));
                        PointF viewerMax = imageViewer1.PointToControl(new PointF(imageViewer1.Image.Width, imageViewer1.Image.Height));
                        float relativeY = focusedPage.Size.Height * (final.Y - viewerMax.Y) / (viewerZero.Y - viewerMax.Y);
                        float relativeX = focusedPage.Size.Width * (final.X - viewerMax.X) / (viewerZero.X - viewerMax.X);
                        annotation.Rectangle = new RectangleF(
                            focusedPage.Size.Height - relativeY - 10,
                            focusedPage.Size.Width - relativeX - 50,
                            20,
                            100);
                    }
                    else if (r == 180)
                    {
                        // At 180 degrees X is mirrored across the page width, and Y is used
                        // without flipping.
                        annotation.Rectangle = new RectangleF(
                            focusedPage.Size.Width - viewerPoint.X - 50,
                            viewerPoint.Y - 10,
                            100,
                            20);
                    }
                    else if (r == 270)
                    {
                        PointF viewerZero = imageViewer1.PointToControl(new PointF(0, 0));
                        PointF viewerMax = imageViewer1.PointToControl(new PointF(imageViewer1.Image.Width, imageViewer1.Image.Height));
                        float relativeY = focusedPage.Size.Height * (final.Y - viewerMax.Y) / (viewerZero.Y - viewerMax.Y);
                        float relativeX = focusedPage.Size.Width * (final.X - viewerMax.X) / (viewerZero.X - viewerMax.X);
                        annotation.Rectangle = new RectangleF(
                            relativeY - 10,
                            relativeX - 50,
                            20,
                            100);
                    }
                    else
                    {
                        // At rotation 0, the new 100 x 20 pt area is centred on the drop point,
                        // with Y flipped into PDF space.
                        annotation.Rectangle = new RectangleF(
                            viewerPoint.X - 50,
                            focusedPage.Size.Height - viewerPoint.Y - 10,
                            100,
                            20);
                    }
                    // The field's layout entry is added to this.areas and given the focused page
                    // as its 1-based page number.
                    foreach (BrimelorFieldLayout l in layout.Areas)
                    {
                        if (l.Name == field.Name)
                        {
                            areas.Add(l);
                            l.Page = imageViewer1.FocusedIndex + 1;
                            break;
                        }
                    }

                    SelectAnnotation(field.Name, false, view);
                    if (!center)
                    {
                        Cursor.Position = p; // reset mouse cursor to old position
                        // Releasing and pressing the left button again at the cursor position
                        // hands the ongoing drag to the new annotation, so the user keeps moving
                        // it without a new click. cursorChange makes the next three resize-type
                        // cursors show as a move cursor.
                        mouse_event((uint)MouseEventFlags.LEFTUP, 0, 0, 0, UIntPtr.Zero); // release left mouse button
                        mouse_event((uint)MouseEventFlags.LEFTDOWN, 0, 0, 0, UIntPtr.Zero); // press left mouse button
                        cursorChange = 3;
                        if (annotationTool.FocusedAnnotationView.PointsEditor != null)
                        {
                            annotationTool.FocusedAnnotationView.PointsEditor.RefreshFigure();
                        }
                        annotation.AppearanceGenerator.SetAppearance(annotation);
                    }
                    else
                    {
                        if (annotationTool.FocusedAnnotationView.PointsEditor != null)
                        {
                            annotationTool.FocusedAnnotationView.PointsEditor.RefreshFigure();
                        }
                        // In the centre case the position is stored at once through
                        // AnnotationChanged, because no drag follows that would end in
                        // NewValue_InteractionFinished.
                        annotation.AppearanceGenerator.SetAppearance(annotation);
                        AnnotationChanged(annotation, true);
                    }
                    annotationMoving = false;
                    return true;
                }
            }
            annotationMoving = false;
            return false;
        }

        /// <summary>
        /// Clamps the annotation rectangle to the page in PDF points. Example: on a 595 pt wide
        /// page, a rectangle at X = 550 with width 100 has Right = 650, so X becomes 495.
        /// </summary>
        private void NormalizeAnnotation(PdfAnnotation a)
        {
            float w7 = a.Page.Size.Width;
            float h7 = a.Page.Size.Height;
            int r = a.Page.Rotate % 360;
            if (r == 90 || r == 270)
            {
                w7 = a.Page.Size.Height;
                h7 = a.Page.Size.Width;
            }
            RectangleF r7 = a.Rectangle;
            // The area is clamped to the page, using swapped width and height when the page is
            // rotated by 90 or 270. The size is limited first, then the origin is moved to at
            // least 0, and then the rectangle is shifted back inside if it overflows the far edge.
            if (r7.Width > w7)
            {
                r7.Width = w7;
            }
            if (r7.Height > h7)
            {
                r7.Height = h7;
            }
            if (r7.X < 0)
            {
                r7.X = 0F;
            }
            if (r7.Y < 0)
            {
                r7.Y = 0F;
            }
            if (r7.Right > w7)
            {
                r7.X -= r7.Right - w7;
            }
            if (r7.Bottom > h7)
            {
                r7.Y -= r7.Bottom - h7;
            }
            // The appearance is rebuilt only on a real change, which avoids needless redraws.
            if (a.Rectangle != r7)
            {
                a.Rectangle = r7;
                if (annotationTool.FocusedAnnotationView != null && annotationTool.FocusedAnnotationView.PointsEditor != null)
                {
                    annotationTool.FocusedAnnotationView.PointsEditor.RefreshFigure();
                }
                a.AppearanceGenerator.SetAppearance(a);
            }
        }

        private int NormalizeRotation(int rot)
        {
            while (rot < 0)
            {
                rot += 360;
            }
            // Values of exactly 360 are kept, so callers that test for 0, 90, 180 or 270 see 360
            // as none of them.
            while (rot > 360)
            {
                rot -= 360;
            }
            return rot;
        }

        /// <summary>
        /// Returns the text read from the area, or the stamp text for stamp fields. It returns an
        /// empty string while blocked by annotationChanging, for a null annotation, when the area
        /// was dropped onto the field list, and for sliding limit bars.
        /// </summary>
        private string AnnotationChanged(PdfAnnotation a, bool displayOnly)
        {
            if (annotationChanging)
            {
                return "";
            }
            if(a == null)
            {
                textBoxRes.Text = "";
                textBoxCoords.Text = "";
                return "";
            }
            if (!displayOnly)
            {
                // If the drag finished over the field list, the area is dropped back into the list
                // and its annotation is removed from the page instead of being stored.
                Point p = areasControl1.PointToClient(Cursor.Position);
                if (areasControl1.ClientRectangle.Contains(p))
                {
                    areasControl1.RestoreArea(a.Name);
                    a.Page.Annotations.Remove(a);
                    return "";
                }
                // The flag blocks re-entry while NormalizeAnnotation changes the rectangle,
                // because that change can raise further change notifications.
                annotationChanging = true;
                NormalizeAnnotation(a);
                annotationChanging = false;
            }
            // The rotation is used only for the sliding limit bars below.
            int r = NormalizeRotation(a.Page.Rotate);
            string result = "";
            string resultText = "";
            BrimelorField fl = GetArea(a.Name);
            if (fl != null)
            {
                Cursor old = this.Cursor;
                this.Cursor = Cursors.WaitCursor;
                // The OCR settings start from the global value. ForceOCR replaces them with 1, and
                // Invert adds 10, so both flags can be combined in one number.
                int os = ocrSettings;
                if (fl.ForceOCR)
                {
                    os = 1;
                }
                if (fl.Invert)
                {
                    os += 10;
                }
                // The annotation rectangle is converted from PDF points with a bottom-left origin
                // to millimetres with a top-left origin, because the text engine and the
                // coordinate display work in that form. For example, 72 pt becomes 25.4 mm.
                RectangleF location = new RectangleF(
                    a.Rectangle.Left * 25.4F / 72F,
                    (a.Page.Size.Height - a.Rectangle.Top - a.Rectangle.Height) * 25.4F / 72F,
                    a.Rectangle.Width * 25.4F / 72F,
                    a.Rectangle.Height * 25.4F / 72F);
                // The values use the ".00" format, so 0.5 shows as ".50" and 12.3 as "12.30".
                resultText =
                    RalveLia.Properties.Resources.left + "=" + location.Left.ToString(".00") + ", " +
                    RalveLia.Properties.Resources.top + "=" + location.Top.ToString(".00") + ", " +
                    RalveLia.Properties.Resources.width + "=" + location.Width.ToString(".00") + ", " +
                    RalveLia.Properties.Resources.height + "=" + location.Height.ToString(".00");
                if (fl.StampType)
                {
                    result = fl.StampText;
                }
                else
                {
                    // Text is read from the viewer's focused page with the area in millimetres.
                    // For barcode fields the expected barcode types come from the template's
                    // barcode data under this field's name, and number fields are flagged
                    // separately.
                    result = textEngine.GetText(
                        imageViewer1.FocusedIndex,
                        new RectangleF(
                            location.X,
                            location.Y,
                            location.Width,
                            location.Height),
                        false,
                        minHeight,
                        OcrLanguages,
                        os,
                        confidence,
                        ocrRes,
                        ocrQual,
                        fl.Type == BrimelorFieldType.Number,
                        fl.Type == BrimelorFieldType.BarCode ? template.GetBarcodeData().Barcodes[fl.Name].ToArray() : null);
                    if (result.Length > 0 && fl.Type == BrimelorFieldType.BarCode)
                    {
                        // The barcode type is appended only when the engine reports a non-zero
                        // type for the last read.
                        if((ulong)textEngine.LastBarcode != 0)
                        {
                            result = result + "(" + textEngine.LastBarcode.ToString() + ")";
                        }
                    }
                }
                // The annotation's page index is found by reference in its own document.
                int fp = -1;
                for (int p = 0; p < a.Page.Document.Pages.Count; p++)
                {
                    if (a.Page.Document.Pages[p] == a.Page)
                    {
                        fp = p;
                        break;
                    }
                }
                BrimelorFieldLayout fla = layout.GetArea(fl.Name);
                // fp is -1 if the page is not found in its own document, which would store page 0,
                // the value that marks an unplaced area.
                fla.Page = fp + 1;
                // The layout stores area rectangles in inches, so the millimetre values are
                // divided by 25.4. The page size is stored in millimetres.
                fla.Rect = new RectangleF(
                    (location.Left) / 25.4F,
                    (location.Top) / 25.4F,
                    (location.Width) / 25.4F,
                    (location.Height) / 25.4F);
                // Example: a 595 x 842 pt page is stored as about 209.9 x 297.0 mm.
                fla.PageSize = new SizeF(
                        a.Page.Size.Width / 72F * 25.4F,
                        a.Page.Size.Height / 72F * 25.4F);
                // For anchor areas, the engine locates the extracted text around the area, using
                // the unmodified ocrSettings rather than the per-field value. One argument is 0.4
                // when ocrSettings is 1 and 0.2 otherwise. The returned zone in millimetres is
                // stored in inches.
                if (fla.SearchAnchor || fla.PageAnchor)
                {
                    if (!(fp < 0))
                    {

                        RectangleF zone = textEngine.GetRectangle(
                            result,
                            fp,
                            location,
                            location,
                            minHeight,
                            OcrLanguages,
                            ocrSettings,
                            confidence,
                            ocrRes,
                            OcrQuality,
                            fl.Type == BrimelorFieldType.Number,
                            false,
                            ocrSettings == 1 ? 160.0F / 400.0F : 80.0F / 400.0F,
                            false,
                            2);
                        fla.AnchorRect = new RectangleF(
                            (zone.X) / 25.4F,
                            (zone.Y) / 25.4F,
                            (zone.Width) / 25.4F,
                            (zone.Height) / 25.4F);
                    }
                }
                this.Cursor = old;
            }
            else
            {
                // sliding
                if (a.Name == "$$$-top-$$$")
                {
                    // Example: on an 842 pt page, a bar drawn for SlidingTop = 1 in has Y = 773.6
                    // and height 3.6, which gives (842 - 773.6 + 3.6) / 72 = 1.0 in, so drawing
                    // and reading back agree.
                    if (r == 0)
                    {
                        // This reverses the mapping used when the bar was drawn and gives
                        // SlidingTop in inches from the top edge.
                        layout.SlidingTop = (a.Page.Size.Height - a.Rectangle.Top + a.Rectangle.Height) / 72F;
                    }
                    if (r == 90)
                    {
                        layout.SlidingTop = (a.Rectangle.Left + a.Rectangle.Width) / 72F;
                    }
                    if (r == 180)
                    {
                        layout.SlidingTop = (a.Rectangle.Top - a.Rectangle.Height) / 72F;
                    }
                    if (r == 270)
                    {
                        layout.SlidingTop = (a.Rectangle.Left + a.Rectangle.Width) / 72F;
                    }
                    // The top bar must be in the same place on every page, so the moved rectangle
                    // is copied to the matching bar on each other page.
                    foreach (var p in a.Page.Document.Pages)
                    {
                        if (p == a.Page)
                        {
                            continue;
                        }
                        foreach (var an in p.Annotations)
                        {
                            if (an.Name == "$$$-top-$$$")
                            {
                                an.Rectangle = a.Rectangle;
                            }
                        }
                    }
                    // Shown in millimetres, so 1.0 in appears as "25.40".
                    resultText = (layout.SlidingTop * 25.4F).ToString(".00");
                }
                if (a.Name == "$$$-bottom-$$$")
                {
                    if (r == 0)
                    {
                        layout.SlidingBottom = (a.Page.Size.Height - a.Rectangle.Top + a.Rectangle.Height) / 72F;
                    }
                    if (r == 90)
                    {
                        layout.SlidingBottom = (a.Rectangle.Left + a.Rectangle.Width) / 72F;
                    }
                    if (r == 180)
                    {
                        layout.SlidingBottom = (a.Rectangle.Top - a.Rectangle.Height) / 72F;
                    }
                    if (r == 270)
                    {
                        layout.SlidingBottom = (a.Rectangle.Left + a.Rectangle.Width) / 72F;
                    }
                    foreach (var p in a.Page.Document.Pages)
                    {
                        if (p == a.Page)
                        {
                            continue;
                        }
                        foreach (var an in p.Annotations)
                        {
                            if (an.Name == "$$$-bottom-$$$")
                            {
                                an.Rectangle = a.Rectangle;
                            }
                        }
                    }
                    resultText = (layout.SlidingBottom * 25.4F).ToString(".00");
                }
            }
            // The results are shown and the dirty flag is set on every call that gets this far,
            // including display-only calls.
            textBoxRes.Text = result;
            textBoxCoords.Text = resultText;
            SetDirty(true);
            return result;
        }

        /// <summary>
        /// Selects a field's area when it is picked in the field list. An unknown name clears the
        /// viewer focus.
        /// </summary>
        private void areasControl1_SelectArea(string name)
        {
            if (layout == null)
            {
                return;
            }
            BrimelorFieldLayout m = layout.GetArea(name);
            if (m == null)
            {
                annotationTool.FocusedAnnotationView = null;
            }
            else
            {
                // An area on page 0 is not placed yet, so the page stays as it is.
                if (imageViewer1.FocusedIndex + 1 != m.Page)
                {
                    // select proper page in diagram ...
                    if (m.Page != 0)
                    {
                        imageViewer1.FocusedIndex = (m.Page - 1);
                    }
                    UpdateUI();
                }
                // The view is looked up after the page switch, because the tool holds the views
                // for the focused page.
                SelectAnnotation(name, true, FindView(annotationTool, name));
                DisplayContent();
                toolStripButtonSelection.Checked = false;
                textSelectionTool.ClearSelection();
                // Leaves text selection mode so the area can be edited.
                imageViewer1.VisualTool = compositeTool;
            }
        }

        private void areasControl1_RemoveArea()
        {
            RemoveArea();
        }

        private void areasControl1_SetDirty()
        {
            SetDirty(true);
        }

        private void zoomToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            toolStripTextBoxZoom.Text = e.ClickedItem.Text;
            ZoomChanged();
        }

        /// <summary>
        /// Returns the host's template, or null when no GetTemplate handler is attached.
        /// </summary>
        public BrimelorTemplate GetCurrentTemplate()
        {
            if (GetTemplate != null)
            {
                return GetTemplate();
            }
            return null;
        }

        public string GetLayoutName()
        {
            // Needs a layout that was set through SetContext, because the layout is dereferenced
            // without a check.
            return layout.Name;
        }

        /// <summary>
        /// Saves the template, if possible, and returns its coverage percent.
        /// </summary>
        /// <returns>The coverage percent.</returns>
        public float PrepareCoverage()
        {
            if (SaveTemplate != null)
            {
                SaveTemplate();
            }
            // This assumes a GetTemplate handler is attached and returns a template.
            return GetTemplate().Perc;
        }

        /// <summary>
        /// Tests the PDF file.
        /// </summary>
        /// <param name="pdfFile">The PDF file to be tested.</param>
        /// <param name="deleteOnly">Indicates whether only the deleted pages are determined.</param>
        /// <param name="layouts">The file's layout.</param>
        /// <param name="skipConditions">Skip the match conditions when indicated.</param>
        /// <returns>The chain output values.</returns>
        public TestResult Test(FileContent pdfFile, string templateFoder, bool deleteOnly, string[] layouts, Form parent, bool skipConditions)
        {
            if (SaveTemplate != null && !deleteOnly)
            {
                SaveTemplate();
            }
            BrimelorTemplate template = null;
            if (GetTemplate != null)
            {
                template = GetTemplate();
            }
            if (template == null)
            {
                return new TestResult(false);
            }

            MemoryStream ms = null;
            if (pdfFile.fileData != null)
            {
                ms = new MemoryStream();
                // The caller's stream is copied before the run and written back afterwards, so
                // processing cannot leave its content or position changed.
                pdfFile.fileData.Seek(0, SeekOrigin.Begin);
                pdfFile.fileData.WriteTo(ms);
            }
            // This local array shadows the layout field. Each entry pairs the template name with
            // one requested layout name, and this.layout is used below for the current layout's
            // own name.
            KeyValuePair<string, string>[] layout = new KeyValuePair<string, string>[layouts.Length];
            for (int i = 0; i < layouts.Length; i++)
            {
                layout[i] = new KeyValuePair<string, string>(template.Name, layouts[i]);
            }
            PDFmdxRunner dw = new PDFmdxRunner();
            bool flag = false;
            TestResult dc = new TestResult(deleteOnly);
            // SplitOnChange takes priority over SplitPages when both are set.
            SplitOption s = SplitOption.Together;
            if (template.SplitPages)
            {
                s = SplitOption.SplitPages;
            }
            if (template.SplitOnChange)
            {
                s = SplitOption.SplitOnChange;
            }
            try
            {
                // The arguments are positional, so their order must match the ProcessFile
                // signature exactly.
                PDFmdxHelper.ProcessFile(
                    dw, layout, pdfFile, "", "",
                    true, "",
                    skipConditions,
                    false, false,
                    "", null, null, "",
                    template.Name, this.layout.Name, s,
                    template.SplitCount, template.SplitOnChange, template.SplitArea,
                    null, false, false, null,
                    true, true, false, true,
                    ref flag,
                    false, dc, null, false, templateFoder, new FileData(),
                    true,
                    "",
                    true, null, false, 0, 0, 0);
            }
            catch (Exception e)
            {
                // Errors from the run are shown to the user, and the result collected so far is
                // still returned.
                MessageBoxCenterHelper mh = new MessageBoxCenterHelper();
                mh.Prep(testForm);
                MessageBox.Show(this, e.Message, ParentForm.Text);
            }
            if (ms != null)
            {
                pdfFile.fileData.Seek(0, SeekOrigin.Begin);
                ms.Seek(0, SeekOrigin.Begin);
                ms.WriteTo(pdfFile.fileData);
                pdfFile.fileData.Seek(0, SeekOrigin.Begin);
                ms.Dispose();
            }
            return dc;
        }

        public void Save()
        {
            // Lets the host persist the template. Nothing happens when no SaveTemplate handler is
            // attached.
            if (SaveTemplate != null)
            {
                SaveTemplate();
            }
        }

        public void CloseTest()
        {
            // Only unchecks the Test button. The test form itself is left as it is.
            toolStripButtonTest.Checked = false;
        }

        private void toolStripButtonTest_Click_1(object sender, EventArgs e)
        {
            // The button is toggled in code. When it is checked, the test form gets the current
            // path and the shared pdfStream, so it tests the bytes loaded here.
            toolStripButtonTest.Checked = !toolStripButtonTest.Checked;
            if (toolStripButtonTest.Checked)
            {
                testForm.Owner = ParentForm;
                testForm.TemplatesFolder = templatesFolder;
                testForm.ShowTest(pdfPath, pdfStream);
            }
            else
            {
                testForm.HideTest();
            }
        }

        private void toolStripMenuItemAreaSettings_Click(object sender, EventArgs e)
        {
            AreaSettings();
        }

        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            // The Tag holds the layout entry of the right-clicked area, which
            // imageViewer1_MouseClick sets.
            BrimelorFieldLayout a = contextMenuStripArea.Tag as BrimelorFieldLayout;
            if (AddEmpty != null)
            {
                AddEmpty(a.Name, textBoxRes.Text, this.layout.Name);
            }
        }

        /// <summary>
        /// Removes the focused area: its field goes back to the list, its annotation is taken off
        /// the focused page, and its entry is removed from this.areas. The template is marked
        /// changed through its own SetDirty, and DirtyChanged is not raised here.
        /// </summary>
        private void RemoveArea()
        {
            if(annotationTool.FocusedAnnotationView != null && annotationTool.FocusedAnnotationView.Annotation != null)
            {
                string name = annotationTool.FocusedAnnotationView.Annotation.Name;
                areasControl1.RestoreArea(name);
                annotationTool.FocusedPage.Annotations.Remove(annotationTool.FocusedAnnotationView.Annotation);
                BrimelorFieldLayout a = null;
                foreach (BrimelorFieldLayout aa in this.areas)
                {
                    if (aa.Name == name)
                    {
                        a = aa;
                        break;
                    }
                }
                if (a != null)
                {
                    areas.Remove(a);
                }
                BrimelorTemplate template = null;
                if (GetTemplate != null)
                {
                    template = GetTemplate();
                }
                if (template != null)
                {
                    template.SetDirty();
                }
            }
        }

        private void removeAreaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RemoveArea();
        }

        public List<BrimelorFieldLayout> GetFieldLayouts()
        {
            return areasControl1.GetFieldLayouts();
        }

        /// <summary>
        /// Acts only when the field list removes its selected entry, and then drops the matching
        /// entry of this.areas. Returns true only when such an entry was found.
        /// </summary>
        public bool DeleteArea()
        {
            if (areasControl1.RemoveSelected())
            {
                BrimelorField sel = areasControl1.GetSelectedArea();
                if (sel != null)
                {
                    BrimelorFieldLayout a = null;
                    foreach (BrimelorFieldLayout aa in this.areas)
                    {
                        if (aa.Name == sel.Name)
                        {
                            a = aa;
                            break;
                        }
                    }
                    if (a != null)
                    {
                        areas.Remove(a);
                        return true;
                    }
                }
            }
            return false;
        }

        private void toolStripButtonSave_Click(object sender, EventArgs e)
        {
            if (pdfStream != null)
            {
                using (SaveFileDialog sfd = new SaveFileDialog())
                {
                    sfd.Filter = RalveLia.Properties.Resources.pdf + "|*.pdf";
                    // A null layout gives the default name ".pdf".
                    sfd.FileName = layout?.ToString() + ".pdf";
                    if (sfd.ShowDialog() == DialogResult.OK)
                    {
                        File.WriteAllBytes(sfd.FileName, pdfStream.ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// Turns repeat brackets into regex counts. For example, "[#,3]" becomes "#{3}", which
        /// MatchWild later makes "[0-9]{3}"; "[x,2,4]" becomes "x{2,4}"; and "[x,,5]" becomes
        /// "x{1,5}".
        /// </summary>
        private string ProcessRepeaters(string key)
        {
            // Literal braces are escaped first, so that the braces added for the repeaters below
            // are the only quantifiers left in the regex.
            key = key.Replace("{", "\\{");
            key = key.Replace("}", "\\}");
            for (int i = 0; i < key.Length; )
            {
                var n = key.IndexOf('[', i);
                if (n < 0)
                {
                    break;
                }
                var m = key.IndexOf(']', n + 1);
                if (m > n)
                {
                    var z = key.Substring(n + 1, m - n - 1);
                    var p = z.Split(',');
                    // A "[c,n]" part becomes "c{n}" and a "[c,a,b]" part becomes "c{a,b}". The
                    // first part must be a single character. A missing a defaults to 1 and a
                    // missing b to 999, and the values must satisfy 0 < a < b < 1000. The first
                    // malformed bracket stops the processing, and it and everything after it stay
                    // as they are.
                    if (p.Length == 2 || p.Length == 3)
                    {
                        if (p[0].Length == 1)
                        {
                            int a = 1;
                            int b = 999;
                            if (p.Length == 2)
                            {
                                if (p[1].Length > 0)
                                {
                                    if (int.TryParse(p[1], out b))
                                    {
                                        // The two-part form accepts counts from 1 to 998, while
                                        // the three-part form allows an upper bound of up to 999.
                                        if (b > 0 && b < 999)
                                        {
                                            key = key.Substring(0, n) + p[0] + "{" + p[1] + "}" + key.Substring(m + 1);
                                            // The scan resumes just after the inserted "c{n}",
                                            // which is 3 characters plus the digits of n, so the
                                            // new braces are not scanned again.
                                            i = n + 3 + p[1].Length;
                                            continue;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (p[1].Length > 0 || p[2].Length > 0)
                                {
                                    if (p[1].Length == 0)
                                    {
                                        p[1] = "1";
                                    }
                                    if (p[2].Length == 0)
                                    {
                                        p[2] = "999";
                                    }
                                    if (int.TryParse(p[1], out a) && int.TryParse(p[2], out b))
                                    {
                                        if (a > 0 && b < 1000 && a < b)
                                        {
                                            key = key.Substring(0, n) + p[0] + "{" + p[1] + "," + p[2] + "}" + key.Substring(m + 1);
                                            // For "x{2,4}" the scan skips 4 characters plus the
                                            // digits of both bounds, which is 6 characters here.
                                            i = n + 4 + p[1].Length + p[2].Length;
                                            continue;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                break;
            }
            return key;
        }

        /// <summary>
        /// Turns a wildcard key into an anchored regular expression in which "?" matches one
        /// character, "*" any run and "#" one digit, while "[c,n]" repeats c. Example: "inv-####"
        /// becomes "^inv\-[0-9][0-9][0-9][0-9]$", which matches "inv-0042" but not "inv-42".
        /// Matching is case-sensitive.
        /// </summary>
        private int MatchWild(string key, string text)
        {
            string key2 = ProcessRepeaters(key);
            key2 = key2.Replace(".", "\\.");
            // This order matters. "++" is turned into a literal "*" before "*" is expanded to
            // ".*", and "." is escaped before "?" is turned into the wildcard ".", so the wildcard
            // is not escaped. "#" is expanded last to a digit class, after the brackets have been
            // escaped.
            key2 = key2.Replace("++", "*");
            key2 = key2.Replace("?", ".");
            key2 = key2.Replace("*", ".*");
            key2 = key2.Replace("^", "\\^");
            key2 = key2.Replace("$", "\\$");
            key2 = key2.Replace("[", "\\[");
            key2 = key2.Replace("]", "\\]");
            key2 = key2.Replace("(", "\\(");
            key2 = key2.Replace(")", "\\)");
            key2 = key2.Replace("+", "\\+");
            key2 = key2.Replace("|", "\\|");
            key2 = key2.Replace("<", "\\<");
            key2 = key2.Replace(">", "\\>");
            key2 = key2.Replace("&", "\\&");
            key2 = key2.Replace("-", "\\-");
            key2 = key2.Replace("#", "[0-9]");
            // The pattern is anchored at both ends, so the result is 1 for a full match and 0
            // otherwise.
            Regex re = new Regex("^" + key2 + "$");
            return re.Matches(text).Count;
        }

        /// <summary>
        /// Without wildcards, counts occurrences that do not overlap, from left to right. For
        /// example, "abab" with key "ab" gives 2, and "aaa" with key "aa" gives 1.
        /// </summary>
        private int MatchText(string text, string key, bool wild)
        {
            if (wild)
            {
                return MatchWild(key, text);
            }
            else
            {
                int a = 0;
                for (; ; )
                {
                    var n = text.IndexOf(key);
                    // An empty key counts as no match, which prevents an endless loop on
                    // IndexOf("").
                    if (n < 0 || key.Length == 0)
                    {
                        break;
                    }
                    a++;
                    text = text.Substring(n + key.Length);
                }
                return a;
            }
        }

        /// <summary>
        /// Runs a case-sensitive whole-word search from the focused page in the given direction,
        /// switching the viewer to the text selection tool first. TextSelectionTool_TextSearched
        /// handles the outcome.
        /// </summary>
        private void TextSearch(bool up)
        {
            this.Cursor = Cursors.WaitCursor;
            toolStripButtonSelection.Checked = true;
            if (imageViewer1.VisualTool != textSelectionTool)
            {
                imageViewer1.VisualTool = textSelectionTool;
            }
            int idx = imageViewer1.FocusedIndex;
            textSelectionTool.FindText(
        toolStripTextBoxSearch.Text, // string searchText
        true, // bool matchCase - do case sensitive search
        PdfTextSelectionTool.TextSearchMode.WholeWord, // TextSearchMode searchMode - search whole words
        up, //bool searchBackward - perform text searching backward
        false); // bool searchAllDocument - do not search in all document
            // The toolbar is refreshed only when the search moved to another page.
            if (idx != imageViewer1.FocusedIndex)
            {
                UpdateUI();
            }
            this.Cursor = Cursors.Default;
        }

        private void toolStripButtonSearch_Click(object sender, EventArgs e)
        {
            TextSearch(false);
        }

        /// <summary>
        /// Shrinks rf to the tightest rectangle on the focused page whose text still matches key as
        /// a wildcard pattern, or returns RectangleF.Empty when the full rectangle does not match.
        /// The text is lowercased before matching, so the key should be lower case.
        /// </summary>
        private RectangleF GetRectangle(string key, RectangleF rf, RectangleF[] excludes, bool number)
        {
            var rf2 = rf;
            int p = imageViewer1.FocusedIndex + 1;
            string s = textEngine.GetTextEx(p, rf, true, 0F, OcrLanguages, ocrSettings, confidence, ocrRes, ocrQual, number, excludes).ToLower();
            if (MatchText(s, key, true) == 0)
            {
                return RectangleF.Empty;
            }
            // The search shrinks the rectangle from each side with step sizes of a third, a ninth
            // and so on, down to 0.1. A cut is kept while the wildcard key still matches the text,
            // and each matching step is tried twice. The sides are done in order: bottom, right,
            // top, left.
            for (float i = rf2.Height / 3.0F; i > 0.1F; i /= 3.0F)
            {
                // Example: for a height of 30 the steps are 10, 3.33, 1.11, 0.37 and 0.12, and the
                // next step, 0.04, is below 0.1 and ends the loop. Each pass takes its step sizes
                // from rf2's size when the pass starts.
                var rf4 = rf2;
                rf4.Height -= i;
                var s2 = textEngine.GetTextEx(p, rf4, true, 0F, OcrLanguages, ocrSettings, confidence, ocrRes, ocrQual, number, excludes).ToLower();
                if (MatchText(s2, key, true) > 0)
                {
                    rf2 = rf4;
                    rf4 = rf2;
                    rf4.Height -= i;
                    s2 = textEngine.GetTextEx(p, rf4, true, 0F, OcrLanguages, ocrSettings, confidence, ocrRes, ocrQual, number, excludes).ToLower();
                    if (MatchText(s2, key, true) > 0)
                    {
                        rf2 = rf4;
                    }
                }
            }
            // The width steps are derived from the width that remains after the height pass.
            for (float i = rf2.Width / 3.0F; i > 0.1F; i /= 3.0F)
            {
                var rf4 = rf2;
                rf4.Width -= i;
                var s2 = textEngine.GetTextEx(p, rf4, true, 0F, OcrLanguages, ocrSettings, confidence, ocrRes, ocrQual, number, excludes).ToLower();
                if (MatchText(s2, key, true) > 0)
                {
                    rf2 = rf4;
                    rf4 = rf2;
                    rf4.Width -= i;
                    s2 = textEngine.GetTextEx(p, rf4, true, 0F, OcrLanguages, ocrSettings, confidence, ocrRes, ocrQual, number, excludes).ToLower();
                    if (MatchText(s2, key, true) > 0)
                    {
                        rf2 = rf4;
                    }
                }
            }
            for (float i = rf2.Height / 3.0F; i > 0.1F; i /= 3.0F)
            {
                var rf4 = rf2;
                rf4.Height -= i;
                rf4.Y += i;
                var s2 = textEngine.GetTextEx(p, rf4, true, 0F, OcrLanguages, ocrSettings, confidence, ocrRes, ocrQual, number, excludes).ToLower();
                if (MatchText(s2, key, true) > 0)
                {
                    rf2 = rf4;
                    rf4 = rf2;
                    rf4.Height -= i;
                    rf4.Y += i;
                    s2 = textEngine.GetTextEx(p, rf4, true, 0F, OcrLanguages, ocrSettings, confidence, ocrRes, ocrQual, number, excludes).ToLower();
                    if (MatchText(s2, key, true) > 0)
                    {
                        rf2 = rf4;
                    }
                }
            }
            for (float i = rf2.Width / 3.0F; i > 0.1F; i /= 3.0F)
            {
                var rf4 = rf2;
                rf4.Width -= i;
                rf4.X += i;
                var s2 = textEngine.GetTextEx(p, rf4, true, 0F, OcrLanguages, ocrSettings, confidence, ocrRes, ocrQual, number, excludes).ToLower();
                if (MatchText(s2, key, true) > 0)
                {
                    rf2 = rf4;
                    rf4 = rf2;
                    rf4.Width -= i;
                    rf4.X += i;
                    s2 = textEngine.GetTextEx(p, rf4, true, 0F, OcrLanguages, ocrSettings, confidence, ocrRes, ocrQual, number, excludes).ToLower();
                    if (MatchText(s2, key, true) > 0)
                    {
                        rf2 = rf4;
                    }
                }
            }
            return rf2;
        }

        private void toolStripTextBoxSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter searches forward, and SuppressKeyPress stops the key from also reaching the
            // text box.
            if (e.KeyData == (Keys.Enter))
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                TextSearch(false);
            }
        }

        private void alignFieldsToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void toolStripButtonSearchUp_Click(object sender, EventArgs e)
        {
            TextSearch(true);
        }

        private void gdViewer1_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// The two buttons are toggled in code and end in opposite states. The viewer's CenterImage
        /// follows the Center button, and a loaded page is scrolled to its centre or to its
        /// top-left corner.
        /// </summary>
        private void toolStripButtonTopLeft_Click(object sender, EventArgs e)
        {
            if (preventLoop)
            {
                return;
            }
            preventLoop = true;
            toolStripButtonTopLeft.Checked = !toolStripButtonTopLeft.Checked;
            toolStripButtonCenter.Checked = !toolStripButtonTopLeft.Checked;
            imageViewer1.CenterImage = toolStripButtonCenter.Checked;
            if (imageViewer1.Images.Count > 0)
            {
                if (!toolStripButtonCenter.Checked)
                {
                    imageViewer1.ScrollToPoint(new PointF(0, 0));
                }
                else
                {
                    imageViewer1.ScrollToCenter();
                }
            }
            preventLoop = false;
        }

        /// <summary>
        /// Works like the top-left handler with the roles of the two buttons swapped.
        /// </summary>
        private void toolStripButtonCenter_Click(object sender, EventArgs e)
        {
            if (preventLoop)
            {
                return;
            }
            preventLoop = true;
            toolStripButtonCenter.Checked = !toolStripButtonCenter.Checked;
            toolStripButtonTopLeft.Checked = !toolStripButtonCenter.Checked;
            imageViewer1.CenterImage = toolStripButtonCenter.Checked;
            if (imageViewer1.Images.Count > 0)
            {
                if (!toolStripButtonCenter.Checked)
                {
                    imageViewer1.ScrollToPoint(new PointF(0, 0));
                }
                else
                {
                    imageViewer1.ScrollToCenter();
                }
            }
            preventLoop = false;
        }

        /// <summary>
        /// Right-clicking with a focused area first stores its position as after a finished drag,
        /// then opens the area menu; for stamp fields the extra item and its separator are hidden.
        /// If the focused annotation matches no entry in this.areas, such as a limit bar, no menu
        /// opens.
        /// </summary>
        private void imageViewer1_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {

                if (annotationTool.FocusedAnnotationView != null && annotationTool.FocusedAnnotationView.Annotation != null)
                {
                    AnnotationChanged(annotationTool.FocusedAnnotationView.Annotation, false);
                    foreach (BrimelorFieldLayout f in areas)
                    {
                        if (annotationTool.FocusedAnnotationView.Annotation.Name.ToLower() == f.Name.ToLower())
                        {
                            contextMenuStripArea.Tag = f;
                            bool st = GetArea(f.Name).StampType;
                            toolStripMenuItem4.Visible = !st;
                            toolStripMenuItem17.Visible = !st;
                            contextMenuStripArea.Show(Cursor.Position);
                            return;
                        }
                    }
                }
                else
                {
                    contextMenuStripViewer.Show(Cursor.Position);
                }
            }
        }

        /// <summary>
        /// Toggles between text selection and the combined annotation and pan tool. Leaving
        /// selection mode also clears the selected text.
        /// </summary>
        private void toolStripButtonSelection_Click(object sender, EventArgs e)
        {
            toolStripButtonSelection.Checked = !toolStripButtonSelection.Checked;
            if (toolStripButtonSelection.Checked)
            {
                imageViewer1.VisualTool = textSelectionTool;
            }
            else
            {
                textSelectionTool.ClearSelection();
                imageViewer1.VisualTool = compositeTool;
            }
        }

        /// <summary>
        /// Ctrl+C in the viewer copies the selected text in selection mode, and the key is marked
        /// handled in either case.
        /// </summary>
        private void imageViewer1_CopyKeyPressed(object sender, KeyEventArgs e)
        {
            CopyText();
            e.Handled = true;
        }

        /// <summary>
        /// Example: the words "Total\n" and "12,50" give "Total\n 12,50 ", then "Total  12,50 ",
        /// and finally "Total 12,50". Only acts in selection mode.
        /// </summary>
        private void CopyText()
        {
            if (toolStripButtonSelection.Checked)
            {
                string s = "";
                // Words are joined with single spaces, line breaks are flattened, and repeated
                // spaces are collapsed, so the clipboard gets one line of text.
                foreach (PdfTextRegion tr in textSelectionTool.SelectedRegion.GetWords())
                {
                    s += tr.TextContent + " ";
                }
                s = s.Replace("\n", " ").Replace("\r", " ");
                while (true)
                {
                    if (s.IndexOf("  ") < 0)
                    {
                        break;
                    }
                    s = s.Replace("  ", " ");
                }
                s = s.Trim();
                Clipboard.SetText(s);
            }
        }

        private void imageViewer1_SelectAllKeyPressed(object sender, KeyEventArgs e)
        {
            // Select-all acts only in selection mode.
            if (toolStripButtonSelection.Checked)
            {
                textSelectionTool.SelectAll();
            }
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyText();
        }

        private void contextMenuStripViewer_Opening(object sender, CancelEventArgs e)
        {
            // Copy is offered only in selection mode and only when the selection is not empty.
            copyToolStripMenuItem.Enabled = toolStripButtonSelection.Checked && textSelectionTool.SelectedRegion != null && !textSelectionTool.SelectedRegion.IsEmpty;
        }

        private void imageViewer1_CursorChanged(object sender, EventArgs e)
        {
            if (cursorChange > 0)
            {
                // Each resize-type or cross cursor shown while cursorChange is positive is
                // replaced with the move cursor, for the simulated drag that LabelMoved started.
                if (imageViewer1.Cursor == Cursors.SizeAll || imageViewer1.Cursor == Cursors.SizeNESW || imageViewer1.Cursor == Cursors.SizeNS || imageViewer1.Cursor == Cursors.SizeNWSE || imageViewer1.Cursor == Cursors.SizeWE || imageViewer1.Cursor == Cursors.Cross)
                {
                    cursorChange--;
                    imageViewer1.Cursor = Cursors.SizeAll;
                }
            }
        }

        private void imageViewer1_DeleteKeyPressed(object sender, KeyEventArgs e)
        {
            // The key is marked handled, and the selected area is deleted.
            e.Handled = true;
            DeleteArea();
        }

        /// <summary>
        /// Arrow keys act on key release, so each press and release moves or resizes the focused
        /// area by one step. The new position is then stored through DisplayContent, which does not
        /// clamp it to the page, and the dirty flag is set. For example, Shift+Left moves the area
        /// 5 pt to the left.
        /// </summary>
        private void imageViewer1_KeyUp(object sender, KeyEventArgs e)
        {
            if(annotationTool.FocusedAnnotationView != null && annotationTool.FocusedAnnotationView.Annotation != null)
            {
                PdfAnnotation a = annotationTool.FocusedAnnotationView.Annotation;
                bool ctrl = false;
                if ((ModifierKeys & Keys.Control) == Keys.Control)
                {
                    ctrl = true;
                }
                // Arrow keys move the focused area by 1 pt, or 5 pt with Shift. With Ctrl they
                // resize it instead and shift it by half the amount, so the area changes size
                // around its centre. Up raises Y because PDF Y grows upward.
                float amount = 1.0F;
                if ((ModifierKeys & Keys.Shift) == Keys.Shift)
                {
                    amount *= 5;
                }
                RectangleF a3 = a.Rectangle;
                if (e.KeyCode == Keys.Down)
                {
                    if (ctrl)
                    {
                        a3.Height -= amount;
                        a3.Y -= amount / 2;
                    }
                    else
                    {
                        a3.Y -= amount;
                    }
                    a.Rectangle = a3;
                    if (annotationTool.FocusedAnnotationView.PointsEditor != null)
                    {
                        annotationTool.FocusedAnnotationView.PointsEditor.RefreshFigure();
                    }
                    a.AppearanceGenerator.SetAppearance(a);
                    DisplayContent();
                    SetDirty(true);
                }
                if (e.KeyCode == Keys.Up)
                {
                    if (ctrl)
                    {
                        a3.Height += amount;
                        a3.Y += amount / 2;
                    }
                    else
                    {
                        a3.Y += amount;
                    }
                    a.Rectangle = a3;
                    if (annotationTool.FocusedAnnotationView.PointsEditor != null)
                    {
                        annotationTool.FocusedAnnotationView.PointsEditor.RefreshFigure();
                    }
                    a.AppearanceGenerator.SetAppearance(a);
                    DisplayContent();
                    SetDirty(true);
                }
                if (e.KeyCode == Keys.Left)
                {
                    if (ctrl)
                    {
                        a3.Width -= amount;
                        a3.X -= amount / 2;
                    }
                    else
                    {
                        a3.X -= amount;
                    }
                    a.Rectangle = a3;
                    if (annotationTool.FocusedAnnotationView.PointsEditor != null)
                    {
                        annotationTool.FocusedAnnotationView.PointsEditor.RefreshFigure();
                    }
                    a.AppearanceGenerator.SetAppearance(a);
                    DisplayContent();
                    SetDirty(true);
                }
                if (e.KeyCode == Keys.Right)
                {
                    if (ctrl)
                    {
                        a3.Width += amount;
                        a3.X += amount / 2;
                    }
                    else
                    {
                        a3.X += amount;
                    }
                    a.Rectangle = a3;
                    if (annotationTool.FocusedAnnotationView.PointsEditor != null)
                    {
                        annotationTool.FocusedAnnotationView.PointsEditor.RefreshFigure();
                    }
                    a.AppearanceGenerator.SetAppearance(a);
                    DisplayContent();
                    SetDirty(true);
                }
            }
        }

        private void imageViewer1_FocusedIndexChanged(object sender, FocusedIndexChangedEventArgs e)
        {
        }

        private void toolStripTextBoxSearch_TextChanged(object sender, EventArgs e)
        {
            // Same rule as in UpdateUI: searching needs loaded pages and search text that is not
            // blank.
            toolStripButtonSearch.Enabled = imageViewer1.Images.Count > 0 && toolStripTextBoxSearch.Text.Trim().Length > 0;
            toolStripButtonSearchUp.Enabled = imageViewer1.Images.Count > 0 && toolStripTextBoxSearch.Text.Trim().Length > 0;
        }

        private void centerToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void topleftToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void toolStripTextBoxPdf_TextChanged(object sender, EventArgs e)
        {
            // Test and Save are available only while a prototype path is shown.
            if (toolStripTextBoxPdf.Text.Trim().Length > 0)
            {
                toolStripButtonTest.Enabled = true;
                toolStripButtonSave.Enabled = true;
            }
            else
            {
                toolStripButtonTest.Enabled = false;
                toolStripButtonSave.Enabled = false;
            }
        }

        /// <summary>
        /// Each alignment menu item passes its sliding level to AlignFields.
        /// </summary>
        private void documentLevelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AlignFields(SlidingType.Document);
        }

        /// <summary>
        /// Fits an area's height to its text. The first AnnotationChanged call gives the reference
        /// text, and an edge is moved inward in 0.1 pt steps until the extracted text differs, so
        /// the fifth step moves it by 0.5 pt. Each step runs a full extraction through
        /// AnnotationChanged.
        /// </summary>
        private void AdjustArea(string area, bool large)
        {
            var view = FindView(annotationTool, area);
            if (view != null)
            {
                string s = AnnotationChanged(view.Annotation, true);
                if (s.Length > 0)
                {
                    RectangleF v2 = view.Annotation.Rectangle;
                    int cou1 = 1;
                    float he1;
                    RectangleF v0;
                    string v1;
                    for (; ; )
                    {
                        // Both ternary branches give the same value, so `large` has no effect
                        // here. The top edge is moved down 0.1 pt at a time until the extracted
                        // text changes, and then 0.2 pt is added back along with 0.4 pt of height.
                        he1 = cou1 * (large ? 0.1F : 0.1F);
                        v0 = new RectangleF(v2.Left, v2.Top + he1, v2.Width, v2.Height - he1);
                        view.Annotation.Rectangle = v0;
                        v1 = AnnotationChanged(view.Annotation, true);
                        if (v1.Trim() != s)
                        {
                            v0.Y -= (large ? 0.2F : 0.2F);
                            v0.Height += (large ? 0.4F : 0.4F);
                            view.Annotation.Rectangle = v0;
                            AnnotationChanged(view.Annotation, true);
                            break;
                        }
                        cou1++;
                    }
                    v2 = view.Annotation.Rectangle;
                    int cou2 = 1;
                    // The bottom is then trimmed the same way. Finally the area is inflated by a
                    // quarter of its height, or a sixth when `large` is false, on each side to
                    // leave some margin.
                    for (; ; )
                    {
                        float he = cou2 * (large ? 0.1F : 0.1F);
                        v0 = new RectangleF(v2.Left, v2.Top, v2.Width, v2.Height - he);
                        view.Annotation.Rectangle = v0;
                        string v3 = AnnotationChanged(view.Annotation, true);
                        if (v3.Trim() != s)
                        {
                            v0.Height += (large ? 0.2F : 0.2F);
                            view.Annotation.Rectangle = v0;
                            AnnotationChanged(view.Annotation, true);
                            break;
                        }
                        cou2++;
                    }
                    v2 = view.Annotation.Rectangle;
                    // For example, a 20 pt high area with large = true grows by 5 pt at the top
                    // and at the bottom, to 30 pt.
                    v2.Inflate(0, v2.Height / (large ? 4 : 6));
                    view.Annotation.Rectangle = v2;
                    AnnotationChanged(view.Annotation, true);
                    if (view.PointsEditor != null)
                    {
                        view.PointsEditor.RefreshFigure();
                    }
                }
            }
        }

        private void groupLevelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AlignFields(SlidingType.Group);
        }

        private void subgroupLevelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AlignFields(SlidingType.Subgroup);
        }

        /// <summary>
        /// Aligns the areas of the fields with the given sliding type, or of all fields for
        /// NoSlidingNoGroup. Each area goes through AdjustArea with large set to true unless its
        /// field is used by the condition or is an anchor.
        /// </summary>
        private void AlignFields(SlidingType st)
        {
            if (GetCondition == null)
            {
                return;
            }
            PdfAnnotationView oldView = annotationTool.FocusedAnnotationView;
            List<string> all = new List<string>();
            foreach (BrimelorField brimelorArea in areasControl1.Areas)
            {
                if (brimelorArea.Sliding == st || st == SlidingType.NoSlidingNoGroup)
                {
                    // Barcode, image and stamp fields are skipped because their areas are not
                    // fitted to extracted text.
                    if (brimelorArea.Type == BrimelorFieldType.BarCode || brimelorArea.Type == BrimelorFieldType.Image || brimelorArea.StampType)
                    {
                        continue;
                    }
                    all.Add(brimelorArea.Name);
                }
            }
            // Names are compared case-insensitively against the condition's fields.
            string[] cond = GetCondition().GetFields();
            foreach (string ca in all)
            {
                bool dp = true;
                foreach (string cc in cond)
                {
                    if (cc.ToLower() == ca.ToLower())
                    {
                        dp = false;
                        break;
                    }
                }
                if (dp)
                {
                    BrimelorFieldLayout m = layout.GetArea(ca);
                    // Fields used by conditions or as anchors get the tighter margin, because
                    // AdjustArea is called with `large` false for them.
                    if (m.SearchAnchor || m.PageAnchor)
                    {
                        dp = false;
                    }
                }
                AdjustArea(ca, dp);
            }
            // The results of the previously focused area are shown again, because AdjustArea left
            // the boxes showing the last adjusted area.
            if (oldView != null)
            {
                AnnotationChanged(oldView.Annotation, true);
            }

            // Repaints the viewer so every changed rectangle is drawn.
            imageViewer1.Refresh();
        }

        private void allFieldsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AlignFields(SlidingType.NoSlidingNoGroup);
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the split view with the field list on the left and the viewer on the right, the
        /// toolbar, the viewer and area context menus and the result panel, applies their resource
        /// values, and wires the event handlers used above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PDFmdxEditor));
            Vintasoft.Imaging.Utils.WinFormsSystemClipboard winFormsSystemClipboard1 = new Vintasoft.Imaging.Utils.WinFormsSystemClipboard();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.areasControl1 = new AreasControl();
            this.imageViewer1 = new Vintasoft.Imaging.UI.ImageViewer();
            this.panelHide = new System.Windows.Forms.Panel();
            this.contextMenuStripViewer = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuFirstPage = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPrevPage = new System.Windows.Forms.ToolStripMenuItem();
            this.menuNextPage = new System.Windows.Forms.ToolStripMenuItem();
            this.menuLastPage = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuActualView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuBestFit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFitWidth = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFitHeight = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuZoomIn = new System.Windows.Forms.ToolStripMenuItem();
            this.menuZoomOut = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem15 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem18 = new System.Windows.Forms.ToolStripSeparator();
            this.centerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.topleftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem19 = new System.Windows.Forms.ToolStripSeparator();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.textBoxRes = new System.Windows.Forms.TextBox();
            this.textBoxCoords = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.contextMenuStripArea = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemAreaSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem16 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem17 = new System.Windows.Forms.ToolStripSeparator();
            this.removeAreaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.alignFieldsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.documentLevelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupLevelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.subgroupLevelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem20 = new System.Windows.Forms.ToolStripSeparator();
            this.allFieldsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new MyToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxPdf = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripButtonPdf = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonAreaSettings = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabelPage = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxPage = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripButtonPrev = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNext = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabelPages = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabelZoom = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButtonZoomIn = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonZoomOut = new System.Windows.Forms.ToolStripButton();
            this.toolStripTextBoxZoom = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSplitButtonZoom = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripMenuItem25 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem33 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem50 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem75 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem100 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem125 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem150 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem200 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem300 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem400 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemBestFit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemFitWidth = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemFitHeight = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonBestFit = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFitWidth = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFitHeight = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonActual = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonTest = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCenter = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonTopLeft = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonSelection = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabelRotl = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabelRot = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabelSearch = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxSearch = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripButtonSearch = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSearchUp = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.contextMenuStripViewer.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.contextMenuStripArea.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            this.splitContainer1.Panel1.Controls.Add(this.areasControl1);
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.splitContainer1.Panel2.Controls.Add(this.imageViewer1);
            this.splitContainer1.Panel2.Controls.Add(this.panelHide);
            this.splitContainer1.TabStop = false;
            // 
            // areasControl1
            // 
            resources.ApplyResources(this.areasControl1, "areasControl1");
            this.areasControl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.areasControl1.Name = "areasControl1";
            this.areasControl1.RemoveArea += new AreasControl.RemoveAreaDelegate(this.areasControl1_RemoveArea);
            this.areasControl1.SetDirty += new AreasControl.SetDirtyDelegate(this.areasControl1_SetDirty);
            this.areasControl1.LabelMoved += new AreasControl.LabelMovedDelegate(this.areasControl1_LabelMoved);
            this.areasControl1.SelectArea += new AreasControl.SelectAreaDelegate(this.areasControl1_SelectArea);
            // 
            // imageViewer1
            // 
            resources.ApplyResources(this.imageViewer1, "imageViewer1");
            this.imageViewer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.imageViewer1.CatchVisualToolExceptions = true;
            this.imageViewer1.Clipboard = winFormsSystemClipboard1;
            this.imageViewer1.Name = "imageViewer1";
            this.imageViewer1.FocusedIndexChanged += new System.EventHandler<Vintasoft.Imaging.UI.FocusedIndexChangedEventArgs>(this.imageViewer1_FocusedIndexChanged);
            this.imageViewer1.DeleteKeyPressed += new System.Windows.Forms.KeyEventHandler(this.imageViewer1_DeleteKeyPressed);
            this.imageViewer1.CopyKeyPressed += new System.Windows.Forms.KeyEventHandler(this.imageViewer1_CopyKeyPressed);
            this.imageViewer1.SelectAllKeyPressed += new System.Windows.Forms.KeyEventHandler(this.imageViewer1_SelectAllKeyPressed);
            this.imageViewer1.CursorChanged += new System.EventHandler(this.imageViewer1_CursorChanged);
            this.imageViewer1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.imageViewer1_KeyUp);
            this.imageViewer1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.imageViewer1_MouseClick);
            // 
            // panelHide
            // 
            resources.ApplyResources(this.panelHide, "panelHide");
            this.panelHide.Name = "panelHide";
            // 
            // contextMenuStripViewer
            // 
            resources.ApplyResources(this.contextMenuStripViewer, "contextMenuStripViewer");
            this.contextMenuStripViewer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFirstPage,
            this.menuPrevPage,
            this.menuNextPage,
            this.menuLastPage,
            this.toolStripMenuItem1,
            this.menuActualView,
            this.menuBestFit,
            this.menuFitWidth,
            this.menuFitHeight,
            this.toolStripMenuItem2,
            this.menuZoomIn,
            this.menuZoomOut,
            this.zoomToolStripMenuItem,
            this.toolStripMenuItem18,
            this.centerToolStripMenuItem,
            this.topleftToolStripMenuItem,
            this.toolStripMenuItem19,
            this.copyToolStripMenuItem});
            this.contextMenuStripViewer.Name = "contextMenuStripViewer";
            this.contextMenuStripViewer.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripViewer_Opening);
            // 
            // menuFirstPage
            // 
            resources.ApplyResources(this.menuFirstPage, "menuFirstPage");
            this.menuFirstPage.Name = "menuFirstPage";
            this.menuFirstPage.Click += new System.EventHandler(this.menuFirstPage_Click);
            // 
            // menuPrevPage
            // 
            resources.ApplyResources(this.menuPrevPage, "menuPrevPage");
            this.menuPrevPage.Name = "menuPrevPage";
            this.menuPrevPage.Click += new System.EventHandler(this.menuPrevPage_Click);
            // 
            // menuNextPage
            // 
            resources.ApplyResources(this.menuNextPage, "menuNextPage");
            this.menuNextPage.Name = "menuNextPage";
            this.menuNextPage.Click += new System.EventHandler(this.menuNextPage_Click);
            // 
            // menuLastPage
            // 
            resources.ApplyResources(this.menuLastPage, "menuLastPage");
            this.menuLastPage.Name = "menuLastPage";
            this.menuLastPage.Click += new System.EventHandler(this.menuLastPage_Click);
            // 
            // toolStripMenuItem1
            // 
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            // 
            // menuActualView
            // 
            resources.ApplyResources(this.menuActualView, "menuActualView");
            this.menuActualView.Name = "menuActualView";
            this.menuActualView.Click += new System.EventHandler(this.menuActualView_Click);
            // 
            // menuBestFit
            // 
            resources.ApplyResources(this.menuBestFit, "menuBestFit");
            this.menuBestFit.Name = "menuBestFit";
            this.menuBestFit.Click += new System.EventHandler(this.menuBestFit_Click);
            // 
            // menuFitWidth
            // 
            resources.ApplyResources(this.menuFitWidth, "menuFitWidth");
            this.menuFitWidth.Name = "menuFitWidth";
            this.menuFitWidth.Click += new System.EventHandler(this.menuFitWidth_Click);
            // 
            // menuFitHeight
            // 
            resources.ApplyResources(this.menuFitHeight, "menuFitHeight");
            this.menuFitHeight.Name = "menuFitHeight";
            this.menuFitHeight.Click += new System.EventHandler(this.menuFitHeight_Click);
            // 
            // toolStripMenuItem2
            // 
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            // 
            // menuZoomIn
            // 
            resources.ApplyResources(this.menuZoomIn, "menuZoomIn");
            this.menuZoomIn.Name = "menuZoomIn";
            this.menuZoomIn.Click += new System.EventHandler(this.menuZoomIn_Click);
            // 
            // menuZoomOut
            // 
            resources.ApplyResources(this.menuZoomOut, "menuZoomOut");
            this.menuZoomOut.Name = "menuZoomOut";
            this.menuZoomOut.Click += new System.EventHandler(this.menuZoomOut_Click);
            // 
            // zoomToolStripMenuItem
            // 
            resources.ApplyResources(this.zoomToolStripMenuItem, "zoomToolStripMenuItem");
            this.zoomToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem5,
            this.toolStripMenuItem14,
            this.toolStripMenuItem6,
            this.toolStripMenuItem7,
            this.toolStripMenuItem8,
            this.toolStripMenuItem9,
            this.toolStripMenuItem10,
            this.toolStripMenuItem11,
            this.toolStripMenuItem12,
            this.toolStripMenuItem13,
            this.toolStripMenuItem15});
            this.zoomToolStripMenuItem.Name = "zoomToolStripMenuItem";
            this.zoomToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.zoomToolStripMenuItem_DropDownItemClicked);
            // 
            // toolStripMenuItem5
            // 
            resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            // 
            // toolStripMenuItem14
            // 
            resources.ApplyResources(this.toolStripMenuItem14, "toolStripMenuItem14");
            this.toolStripMenuItem14.Name = "toolStripMenuItem14";
            // 
            // toolStripMenuItem6
            // 
            resources.ApplyResources(this.toolStripMenuItem6, "toolStripMenuItem6");
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            // 
            // toolStripMenuItem7
            // 
            resources.ApplyResources(this.toolStripMenuItem7, "toolStripMenuItem7");
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            // 
            // toolStripMenuItem8
            // 
            resources.ApplyResources(this.toolStripMenuItem8, "toolStripMenuItem8");
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            // 
            // toolStripMenuItem9
            // 
            resources.ApplyResources(this.toolStripMenuItem9, "toolStripMenuItem9");
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            // 
            // toolStripMenuItem10
            // 
            resources.ApplyResources(this.toolStripMenuItem10, "toolStripMenuItem10");
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            // 
            // toolStripMenuItem11
            // 
            resources.ApplyResources(this.toolStripMenuItem11, "toolStripMenuItem11");
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            // 
            // toolStripMenuItem12
            // 
            resources.ApplyResources(this.toolStripMenuItem12, "toolStripMenuItem12");
            this.toolStripMenuItem12.Name = "toolStripMenuItem12";
            // 
            // toolStripMenuItem13
            // 
            resources.ApplyResources(this.toolStripMenuItem13, "toolStripMenuItem13");
            this.toolStripMenuItem13.Name = "toolStripMenuItem13";
            // 
            // toolStripMenuItem15
            // 
            resources.ApplyResources(this.toolStripMenuItem15, "toolStripMenuItem15");
            this.toolStripMenuItem15.Name = "toolStripMenuItem15";
            // 
            // toolStripMenuItem18
            // 
            resources.ApplyResources(this.toolStripMenuItem18, "toolStripMenuItem18");
            this.toolStripMenuItem18.Name = "toolStripMenuItem18";
            // 
            // centerToolStripMenuItem
            // 
            resources.ApplyResources(this.centerToolStripMenuItem, "centerToolStripMenuItem");
            this.centerToolStripMenuItem.Name = "centerToolStripMenuItem";
            this.centerToolStripMenuItem.Click += new System.EventHandler(this.centerToolStripMenuItem_Click);
            // 
            // topleftToolStripMenuItem
            // 
            resources.ApplyResources(this.topleftToolStripMenuItem, "topleftToolStripMenuItem");
            this.topleftToolStripMenuItem.Name = "topleftToolStripMenuItem";
            this.topleftToolStripMenuItem.Click += new System.EventHandler(this.topleftToolStripMenuItem_Click);
            // 
            // toolStripMenuItem19
            // 
            resources.ApplyResources(this.toolStripMenuItem19, "toolStripMenuItem19");
            this.toolStripMenuItem19.Name = "toolStripMenuItem19";
            // 
            // copyToolStripMenuItem
            // 
            resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.textBoxRes);
            this.panel1.Controls.Add(this.textBoxCoords);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Name = "panel1";
            // 
            // textBoxRes
            // 
            resources.ApplyResources(this.textBoxRes, "textBoxRes");
            this.textBoxRes.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxRes.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxRes.Name = "textBoxRes";
            this.textBoxRes.ReadOnly = true;
            // 
            // textBoxCoords
            // 
            resources.ApplyResources(this.textBoxCoords, "textBoxCoords");
            this.textBoxCoords.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxCoords.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxCoords.Name = "textBoxCoords";
            this.textBoxCoords.ReadOnly = true;
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Name = "panel3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.SystemColors.Control;
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.Name = "label1";
            // 
            // contextMenuStripArea
            // 
            resources.ApplyResources(this.contextMenuStripArea, "contextMenuStripArea");
            this.contextMenuStripArea.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAreaSettings,
            this.toolStripMenuItem16,
            this.toolStripMenuItem4,
            this.toolStripMenuItem17,
            this.removeAreaToolStripMenuItem,
            this.toolStripSeparator4,
            this.alignFieldsToolStripMenuItem});
            this.contextMenuStripArea.Name = "contextMenuStripViewer";
            // 
            // toolStripMenuItemAreaSettings
            // 
            resources.ApplyResources(this.toolStripMenuItemAreaSettings, "toolStripMenuItemAreaSettings");
            this.toolStripMenuItemAreaSettings.Name = "toolStripMenuItemAreaSettings";
            this.toolStripMenuItemAreaSettings.Click += new System.EventHandler(this.toolStripMenuItemAreaSettings_Click);
            // 
            // toolStripMenuItem16
            // 
            resources.ApplyResources(this.toolStripMenuItem16, "toolStripMenuItem16");
            this.toolStripMenuItem16.Name = "toolStripMenuItem16";
            // 
            // toolStripMenuItem4
            // 
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
            // 
            // toolStripMenuItem17
            // 
            resources.ApplyResources(this.toolStripMenuItem17, "toolStripMenuItem17");
            this.toolStripMenuItem17.Name = "toolStripMenuItem17";
            // 
            // removeAreaToolStripMenuItem
            // 
            resources.ApplyResources(this.removeAreaToolStripMenuItem, "removeAreaToolStripMenuItem");
            this.removeAreaToolStripMenuItem.Name = "removeAreaToolStripMenuItem";
            this.removeAreaToolStripMenuItem.Click += new System.EventHandler(this.removeAreaToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // alignFieldsToolStripMenuItem
            // 
            resources.ApplyResources(this.alignFieldsToolStripMenuItem, "alignFieldsToolStripMenuItem");
            this.alignFieldsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.documentLevelToolStripMenuItem,
            this.groupLevelToolStripMenuItem,
            this.subgroupLevelToolStripMenuItem,
            this.toolStripMenuItem20,
            this.allFieldsToolStripMenuItem});
            this.alignFieldsToolStripMenuItem.Name = "alignFieldsToolStripMenuItem";
            this.alignFieldsToolStripMenuItem.Click += new System.EventHandler(this.alignFieldsToolStripMenuItem_Click);
            // 
            // documentLevelToolStripMenuItem
            // 
            resources.ApplyResources(this.documentLevelToolStripMenuItem, "documentLevelToolStripMenuItem");
            this.documentLevelToolStripMenuItem.Name = "documentLevelToolStripMenuItem";
            this.documentLevelToolStripMenuItem.Click += new System.EventHandler(this.documentLevelToolStripMenuItem_Click);
            // 
            // groupLevelToolStripMenuItem
            // 
            resources.ApplyResources(this.groupLevelToolStripMenuItem, "groupLevelToolStripMenuItem");
            this.groupLevelToolStripMenuItem.Name = "groupLevelToolStripMenuItem";
            this.groupLevelToolStripMenuItem.Click += new System.EventHandler(this.groupLevelToolStripMenuItem_Click);
            // 
            // subgroupLevelToolStripMenuItem
            // 
            resources.ApplyResources(this.subgroupLevelToolStripMenuItem, "subgroupLevelToolStripMenuItem");
            this.subgroupLevelToolStripMenuItem.Name = "subgroupLevelToolStripMenuItem";
            this.subgroupLevelToolStripMenuItem.Click += new System.EventHandler(this.subgroupLevelToolStripMenuItem_Click);
            // 
            // toolStripMenuItem20
            // 
            resources.ApplyResources(this.toolStripMenuItem20, "toolStripMenuItem20");
            this.toolStripMenuItem20.Name = "toolStripMenuItem20";
            // 
            // allFieldsToolStripMenuItem
            // 
            resources.ApplyResources(this.allFieldsToolStripMenuItem, "allFieldsToolStripMenuItem");
            this.allFieldsToolStripMenuItem.Name = "allFieldsToolStripMenuItem";
            this.allFieldsToolStripMenuItem.Click += new System.EventHandler(this.allFieldsToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripTextBoxPdf,
            this.toolStripButtonPdf,
            this.toolStripButtonSave,
            this.toolStripSeparator7,
            this.toolStripButtonAreaSettings,
            this.toolStripSeparator2,
            this.toolStripLabelPage,
            this.toolStripTextBoxPage,
            this.toolStripButtonPrev,
            this.toolStripButtonNext,
            this.toolStripLabelPages,
            this.toolStripSeparator1,
            this.toolStripLabelZoom,
            this.toolStripButtonZoomIn,
            this.toolStripButtonZoomOut,
            this.toolStripTextBoxZoom,
            this.toolStripSplitButtonZoom,
            this.toolStripButtonBestFit,
            this.toolStripButtonFitWidth,
            this.toolStripButtonFitHeight,
            this.toolStripButtonActual,
            this.toolStripButtonTest,
            this.toolStripSeparator5,
            this.toolStripButtonCenter,
            this.toolStripButtonTopLeft,
            this.toolStripSeparator3,
            this.toolStripButtonSelection,
            this.toolStripSeparator6,
            this.toolStripLabelRotl,
            this.toolStripLabelRot,
            this.toolStripSeparator8,
            this.toolStripLabelSearch,
            this.toolStripTextBoxSearch,
            this.toolStripButtonSearch,
            this.toolStripButtonSearchUp});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            this.toolStripLabel1.Name = "toolStripLabel1";
            // 
            // toolStripTextBoxPdf
            // 
            this.toolStripTextBoxPdf.AcceptsReturn = true;
            resources.ApplyResources(this.toolStripTextBoxPdf, "toolStripTextBoxPdf");
            this.toolStripTextBoxPdf.Name = "toolStripTextBoxPdf";
            this.toolStripTextBoxPdf.ReadOnly = true;
            this.toolStripTextBoxPdf.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.toolStripTextBoxPdf_KeyPress);
            this.toolStripTextBoxPdf.TextChanged += new System.EventHandler(this.toolStripTextBoxPdf_TextChanged);
            // 
            // toolStripButtonPdf
            // 
            resources.ApplyResources(this.toolStripButtonPdf, "toolStripButtonPdf");
            this.toolStripButtonPdf.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPdf.Name = "toolStripButtonPdf";
            this.toolStripButtonPdf.Click += new System.EventHandler(this.toolStripButtonPdf_Click);
            // 
            // toolStripButtonSave
            // 
            resources.ApplyResources(this.toolStripButtonSave, "toolStripButtonSave");
            this.toolStripButtonSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSave.Name = "toolStripButtonSave";
            this.toolStripButtonSave.Click += new System.EventHandler(this.toolStripButtonSave_Click);
            // 
            // toolStripSeparator7
            // 
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            // 
            // toolStripButtonAreaSettings
            // 
            resources.ApplyResources(this.toolStripButtonAreaSettings, "toolStripButtonAreaSettings");
            this.toolStripButtonAreaSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAreaSettings.Name = "toolStripButtonAreaSettings";
            this.toolStripButtonAreaSettings.Click += new System.EventHandler(this.toolStripButtonAreaSettings_Click);
            // 
            // toolStripSeparator2
            // 
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // toolStripLabelPage
            // 
            resources.ApplyResources(this.toolStripLabelPage, "toolStripLabelPage");
            this.toolStripLabelPage.Name = "toolStripLabelPage";
            // 
            // toolStripTextBoxPage
            // 
            resources.ApplyResources(this.toolStripTextBoxPage, "toolStripTextBoxPage");
            this.toolStripTextBoxPage.Name = "toolStripTextBoxPage";
            this.toolStripTextBoxPage.Leave += new System.EventHandler(this.toolStripTextBoxPage_Leave);
            this.toolStripTextBoxPage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.toolStripTextBoxPage_KeyPress);
            // 
            // toolStripButtonPrev
            // 
            resources.ApplyResources(this.toolStripButtonPrev, "toolStripButtonPrev");
            this.toolStripButtonPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPrev.Name = "toolStripButtonPrev";
            this.toolStripButtonPrev.Click += new System.EventHandler(this.toolStripButtonPrev_Click);
            // 
            // toolStripButtonNext
            // 
            resources.ApplyResources(this.toolStripButtonNext, "toolStripButtonNext");
            this.toolStripButtonNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNext.Name = "toolStripButtonNext";
            this.toolStripButtonNext.Click += new System.EventHandler(this.toolStripButtonNext_Click);
            // 
            // toolStripLabelPages
            // 
            resources.ApplyResources(this.toolStripLabelPages, "toolStripLabelPages");
            this.toolStripLabelPages.Name = "toolStripLabelPages";
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // toolStripLabelZoom
            // 
            resources.ApplyResources(this.toolStripLabelZoom, "toolStripLabelZoom");
            this.toolStripLabelZoom.Name = "toolStripLabelZoom";
            // 
            // toolStripButtonZoomIn
            // 
            resources.ApplyResources(this.toolStripButtonZoomIn, "toolStripButtonZoomIn");
            this.toolStripButtonZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonZoomIn.Name = "toolStripButtonZoomIn";
            this.toolStripButtonZoomIn.Click += new System.EventHandler(this.toolStripButtonZoomIn_Click);
            // 
            // toolStripButtonZoomOut
            // 
            resources.ApplyResources(this.toolStripButtonZoomOut, "toolStripButtonZoomOut");
            this.toolStripButtonZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonZoomOut.Name = "toolStripButtonZoomOut";
            this.toolStripButtonZoomOut.Click += new System.EventHandler(this.toolStripButtonZoomOut_Click);
            // 
            // toolStripTextBoxZoom
            // 
            resources.ApplyResources(this.toolStripTextBoxZoom, "toolStripTextBoxZoom");
            this.toolStripTextBoxZoom.Name = "toolStripTextBoxZoom";
            this.toolStripTextBoxZoom.Enter += new System.EventHandler(this.toolStripTextBoxZoom_Enter);
            this.toolStripTextBoxZoom.Leave += new System.EventHandler(this.toolStripTextBoxZoom_Leave);
            this.toolStripTextBoxZoom.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.toolStripTextBoxZoom_KeyPress);
            // 
            // toolStripSplitButtonZoom
            // 
            resources.ApplyResources(this.toolStripSplitButtonZoom, "toolStripSplitButtonZoom");
            this.toolStripSplitButtonZoom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSplitButtonZoom.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem25,
            this.toolStripMenuItem33,
            this.toolStripMenuItem50,
            this.toolStripMenuItem75,
            this.toolStripMenuItem100,
            this.toolStripMenuItem125,
            this.toolStripMenuItem150,
            this.toolStripMenuItem200,
            this.toolStripMenuItem300,
            this.toolStripMenuItem400,
            this.toolStripMenuItem3,
            this.toolStripMenuItemBestFit,
            this.toolStripMenuItemFitWidth,
            this.toolStripMenuItemFitHeight});
            this.toolStripSplitButtonZoom.Name = "toolStripSplitButtonZoom";
            this.toolStripSplitButtonZoom.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripSplitButtonZoom_DropDownItemClicked);
            // 
            // toolStripMenuItem25
            // 
            resources.ApplyResources(this.toolStripMenuItem25, "toolStripMenuItem25");
            this.toolStripMenuItem25.Name = "toolStripMenuItem25";
            // 
            // toolStripMenuItem33
            // 
            resources.ApplyResources(this.toolStripMenuItem33, "toolStripMenuItem33");
            this.toolStripMenuItem33.Name = "toolStripMenuItem33";
            // 
            // toolStripMenuItem50
            // 
            resources.ApplyResources(this.toolStripMenuItem50, "toolStripMenuItem50");
            this.toolStripMenuItem50.Name = "toolStripMenuItem50";
            // 
            // toolStripMenuItem75
            // 
            resources.ApplyResources(this.toolStripMenuItem75, "toolStripMenuItem75");
            this.toolStripMenuItem75.Name = "toolStripMenuItem75";
            // 
            // toolStripMenuItem100
            // 
            resources.ApplyResources(this.toolStripMenuItem100, "toolStripMenuItem100");
            this.toolStripMenuItem100.Name = "toolStripMenuItem100";
            // 
            // toolStripMenuItem125
            // 
            resources.ApplyResources(this.toolStripMenuItem125, "toolStripMenuItem125");
            this.toolStripMenuItem125.Name = "toolStripMenuItem125";
            // 
            // toolStripMenuItem150
            // 
            resources.ApplyResources(this.toolStripMenuItem150, "toolStripMenuItem150");
            this.toolStripMenuItem150.Name = "toolStripMenuItem150";
            // 
            // toolStripMenuItem200
            // 
            resources.ApplyResources(this.toolStripMenuItem200, "toolStripMenuItem200");
            this.toolStripMenuItem200.Name = "toolStripMenuItem200";
            // 
            // toolStripMenuItem300
            // 
            resources.ApplyResources(this.toolStripMenuItem300, "toolStripMenuItem300");
            this.toolStripMenuItem300.Name = "toolStripMenuItem300";
            // 
            // toolStripMenuItem400
            // 
            resources.ApplyResources(this.toolStripMenuItem400, "toolStripMenuItem400");
            this.toolStripMenuItem400.Name = "toolStripMenuItem400";
            // 
            // toolStripMenuItem3
            // 
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            // 
            // toolStripMenuItemBestFit
            // 
            resources.ApplyResources(this.toolStripMenuItemBestFit, "toolStripMenuItemBestFit");
            this.toolStripMenuItemBestFit.Name = "toolStripMenuItemBestFit";
            // 
            // toolStripMenuItemFitWidth
            // 
            resources.ApplyResources(this.toolStripMenuItemFitWidth, "toolStripMenuItemFitWidth");
            this.toolStripMenuItemFitWidth.Name = "toolStripMenuItemFitWidth";
            // 
            // toolStripMenuItemFitHeight
            // 
            resources.ApplyResources(this.toolStripMenuItemFitHeight, "toolStripMenuItemFitHeight");
            this.toolStripMenuItemFitHeight.Name = "toolStripMenuItemFitHeight";
            // 
            // toolStripButtonBestFit
            // 
            resources.ApplyResources(this.toolStripButtonBestFit, "toolStripButtonBestFit");
            this.toolStripButtonBestFit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonBestFit.Name = "toolStripButtonBestFit";
            this.toolStripButtonBestFit.Click += new System.EventHandler(this.toolStripButtonBestFit_Click);
            // 
            // toolStripButtonFitWidth
            // 
            resources.ApplyResources(this.toolStripButtonFitWidth, "toolStripButtonFitWidth");
            this.toolStripButtonFitWidth.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFitWidth.Name = "toolStripButtonFitWidth";
            this.toolStripButtonFitWidth.Click += new System.EventHandler(this.toolStripButtonFitWidth_Click);
            // 
            // toolStripButtonFitHeight
            // 
            resources.ApplyResources(this.toolStripButtonFitHeight, "toolStripButtonFitHeight");
            this.toolStripButtonFitHeight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFitHeight.Name = "toolStripButtonFitHeight";
            this.toolStripButtonFitHeight.Click += new System.EventHandler(this.toolStripButtonFitHeight_Click);
            // 
            // toolStripButtonActual
            // 
            resources.ApplyResources(this.toolStripButtonActual, "toolStripButtonActual");
            this.toolStripButtonActual.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonActual.Name = "toolStripButtonActual";
            this.toolStripButtonActual.Click += new System.EventHandler(this.toolStripButtonActual_Click);
            // 
            // toolStripButtonTest
            // 
            resources.ApplyResources(this.toolStripButtonTest, "toolStripButtonTest");
            this.toolStripButtonTest.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButtonTest.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonTest.Name = "toolStripButtonTest";
            this.toolStripButtonTest.Click += new System.EventHandler(this.toolStripButtonTest_Click_1);
            // 
            // toolStripSeparator5
            // 
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            // 
            // toolStripButtonCenter
            // 
            resources.ApplyResources(this.toolStripButtonCenter, "toolStripButtonCenter");
            this.toolStripButtonCenter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCenter.Name = "toolStripButtonCenter";
            this.toolStripButtonCenter.Click += new System.EventHandler(this.toolStripButtonCenter_Click);
            // 
            // toolStripButtonTopLeft
            // 
            resources.ApplyResources(this.toolStripButtonTopLeft, "toolStripButtonTopLeft");
            this.toolStripButtonTopLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonTopLeft.Name = "toolStripButtonTopLeft";
            this.toolStripButtonTopLeft.Click += new System.EventHandler(this.toolStripButtonTopLeft_Click);
            // 
            // toolStripSeparator3
            // 
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // toolStripButtonSelection
            // 
            resources.ApplyResources(this.toolStripButtonSelection, "toolStripButtonSelection");
            this.toolStripButtonSelection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSelection.Name = "toolStripButtonSelection";
            this.toolStripButtonSelection.Click += new System.EventHandler(this.toolStripButtonSelection_Click);
            // 
            // toolStripSeparator6
            // 
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            // 
            // toolStripLabelRotl
            // 
            resources.ApplyResources(this.toolStripLabelRotl, "toolStripLabelRotl");
            this.toolStripLabelRotl.Name = "toolStripLabelRotl";
            // 
            // toolStripLabelRot
            // 
            resources.ApplyResources(this.toolStripLabelRot, "toolStripLabelRot");
            this.toolStripLabelRot.Name = "toolStripLabelRot";
            // 
            // toolStripSeparator8
            // 
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            // 
            // toolStripLabelSearch
            // 
            resources.ApplyResources(this.toolStripLabelSearch, "toolStripLabelSearch");
            this.toolStripLabelSearch.Name = "toolStripLabelSearch";
            // 
            // toolStripTextBoxSearch
            // 
            this.toolStripTextBoxSearch.AcceptsReturn = true;
            resources.ApplyResources(this.toolStripTextBoxSearch, "toolStripTextBoxSearch");
            this.toolStripTextBoxSearch.Name = "toolStripTextBoxSearch";
            this.toolStripTextBoxSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.toolStripTextBoxSearch_KeyDown);
            this.toolStripTextBoxSearch.TextChanged += new System.EventHandler(this.toolStripTextBoxSearch_TextChanged);
            // 
            // toolStripButtonSearch
            // 
            resources.ApplyResources(this.toolStripButtonSearch, "toolStripButtonSearch");
            this.toolStripButtonSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSearch.Name = "toolStripButtonSearch";
            this.toolStripButtonSearch.Click += new System.EventHandler(this.toolStripButtonSearch_Click);
            // 
            // toolStripButtonSearchUp
            // 
            resources.ApplyResources(this.toolStripButtonSearchUp, "toolStripButtonSearchUp");
            this.toolStripButtonSearchUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSearchUp.Name = "toolStripButtonSearchUp";
            this.toolStripButtonSearchUp.Click += new System.EventHandler(this.toolStripButtonSearchUp_Click);
            // 
            // PDFmdxEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.panel1);
            this.Name = "PDFmdxEditor";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.contextMenuStripViewer.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.contextMenuStripArea.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ContextMenuStrip contextMenuStripViewer;
        private System.Windows.Forms.ToolStripMenuItem menuFirstPage;
        private System.Windows.Forms.ToolStripMenuItem menuPrevPage;
        private System.Windows.Forms.ToolStripMenuItem menuNextPage;
        private System.Windows.Forms.ToolStripMenuItem menuLastPage;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem menuActualView;
        private System.Windows.Forms.ToolStripMenuItem menuBestFit;
        private System.Windows.Forms.ToolStripMenuItem menuFitWidth;
        private System.Windows.Forms.ToolStripMenuItem menuFitHeight;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem menuZoomIn;
        private System.Windows.Forms.ToolStripMenuItem menuZoomOut;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Read-only box with the text read from the selected area. AnnotationChanged fills it, and
        /// AreaSettings and the AddEmpty menu item read it.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxRes;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// Field list in the left panel. Its drop, select, remove and dirty events are wired to
        /// this editor.
        /// </summary>
        private AreasControl areasControl1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        /// <summary>
        /// Shows the prototype path. Its text decides whether Test and Save are enabled, and
        /// ComputeShiftPages reads it as the file to test.
        /// </summary>
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxPdf;
        private System.Windows.Forms.ToolStripButton toolStripButtonPdf;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton toolStripButtonAreaSettings;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripLabel toolStripLabelPage;
        private System.Windows.Forms.ToolStripButton toolStripButtonPrev;
        private System.Windows.Forms.ToolStripButton toolStripButtonNext;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxPage;
        private System.Windows.Forms.ToolStripLabel toolStripLabelPages;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel toolStripLabelZoom;
        private System.Windows.Forms.ToolStripButton toolStripButtonZoomIn;
        private System.Windows.Forms.ToolStripButton toolStripButtonZoomOut;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxZoom;
        /// <summary>
        /// Zoom drop-down whose percentage and fit items are handled by
        /// toolStripSplitButtonZoom_DropDownItemClicked.
        /// </summary>
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButtonZoom;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem25;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem33;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem50;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem75;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem100;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem125;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem150;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem200;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem300;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem400;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemBestFit;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemFitWidth;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemFitHeight;
        private System.Windows.Forms.ToolStripButton toolStripButtonBestFit;
        private System.Windows.Forms.ToolStripButton toolStripButtonFitWidth;
        private System.Windows.Forms.ToolStripButton toolStripButtonFitHeight;
        private System.Windows.Forms.ToolStripButton toolStripButtonActual;
        private MyToolStrip toolStrip1;
        private System.Windows.Forms.Panel panelHide;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Read-only box with the area position in millimetres, or the sliding position for a limit
        /// bar.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxCoords;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ToolStripMenuItem zoomToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem10;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem11;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem12;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem13;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem14;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem15;
        /// <summary>
        /// Toggle that shows or hides the test form.
        /// </summary>
        private System.Windows.Forms.ToolStripButton toolStripButtonTest;
        /// <summary>
        /// Context menu for areas. Its Tag holds the layout entry of the right-clicked area.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStripArea;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAreaSettings;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem16;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem17;
        private System.Windows.Forms.ToolStripMenuItem removeAreaToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxSearch;
        private System.Windows.Forms.ToolStripButton toolStripButtonSearch;
        private System.Windows.Forms.ToolStripButton toolStripButtonSearchUp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem alignFieldsToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonTopLeft;
        /// <summary>
        /// The page viewer. Its images are loaded from pdfStream, and its annotations are the field
        /// areas and limit bars.
        /// </summary>
        private Vintasoft.Imaging.UI.ImageViewer imageViewer1;
        private System.Windows.Forms.ToolStripButton toolStripButtonCenter;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton toolStripButtonSelection;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem18;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripLabel toolStripLabelSearch;
        private System.Windows.Forms.ToolStripMenuItem centerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem topleftToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem19;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripLabel toolStripLabelRotl;
        /// <summary>
        /// Shows the rotation of the focused page as reported by the text engine.
        /// </summary>
        private System.Windows.Forms.ToolStripLabel toolStripLabelRot;
        private System.Windows.Forms.ToolStripMenuItem documentLevelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem groupLevelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem subgroupLevelToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem20;
        private System.Windows.Forms.ToolStripMenuItem allFieldsToolStripMenuItem;

        #endregion
    }
}
