using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using HTMLEditor.HtmlEditorControl.Algorithms.SpellCheck;
using HTMLEditor.HtmlEditorControl.Domain.BOs;
using HTMLEditor.HtmlEditorControl.Domain.BOs.EditorEventArgs;
using HTMLEditor.HtmlEditorControl.Domain.BOs.UserOptions;
using HTMLEditor.HtmlEditorControl.FrameworkExtensions;
using HTMLEditor.HtmlEditorControl.FrameworkExtensions.Models;
using HTMLEditor.HtmlEditorControl.FrameworkExtensions.ZeroBorderTableUtils;

namespace HTMLEditor.WinHTMLEditor.WinForm
{
    public partial class WinFormHtmlEditor
    {
        #region Fields

        private EditorModes _editorMode = EditorModes.HTML_Edit;
        private EditorModes _lastEditorModeWithBrowser = EditorModes.WYSIWYG_Design;
        private readonly SelectionSynchronizer _selectionSynchronizer;
        private readonly HtmlCleaner _cleaner;
        private readonly TagNavigatorLogic _tagNavigatorLogic;
        private readonly EditorLimitedMembers _editorMembers;
        private ZeroBorderTableService _zeroBorderManager;
        private ChangeMonitor _changeMonitor;
        private uint _changeCookie;
        private SpellCheckerService _spellCheckerService;
        private string _oldDocumentHtml;
        private bool _pendingBaseUrlSetting;
        private string _baseUrl;
        private string _bodyStyle;
        private ContextMenuStrip _editorContextMenuStrip;
        private ContextMenuStrip _toolbarContextMenuStrip;

        // Font sizes offered in points, and the HTML font size (1 to 7) each stands for.
        private static readonly int[] HtmlFontSizePoints = { 8, 10, 12, 14, 18, 24, 36 };

        #endregion

        #region Events

        public event EventHandler SelectingElement;
        public new event EventHandler MouseWheel;
        public event EventHandler SelectionStart;
        public event EventHandler SelectionChanged;
        public event EventHandler<HtmlElementClickedEventArgs> HtmlElementClicked;
        public event EventHandler<HtmlElementClickedEventArgs> HtmlElementMouseDown;
        public event EventHandler<SpellCheckCompletedEventArgs> SpellCheckCompleted;
        public event EventHandler FTPUpload_Completed;
        public event EventHandler EditorModeChanged;

        #endregion

        public WinFormHtmlEditor()
        {
            InitializeComponent();

            Options = new EditorOptions();
            SpellCheckOptions = new SpellCheckerOptions();
            DefaultFontFamily = "Arial";
            DefaultFontSizeInPt = "10pt";
            _editorMembers = new EditorLimitedMembers
            {
                FlagValueGetterMethod = flag => flag == AppFlags.SpellCheckerOption ? SpellCheckOptions : null
            };
            _selectionSynchronizer = new SelectionSynchronizer(txtSourceEditor, webBrowserEditor);
            _cleaner = new HtmlCleaner(Options);
            _tagNavigatorLogic = new TagNavigatorLogic(toolbarFooter, Options);
            StateQuery = new EditorStateQuery(webBrowserEditor);
            Content = new EditorContent(this);

            foreach (var family in FontFamily.Families)
                _factoryCmbFontName.Items.Add(family.Name);

            // Both browsers start on a blank document, so there is a document to write into.
            webBrowserEditor.DocumentCompleted += (sender, e) => RepairBehaviors();
            webBrowserEditor.Navigate("about:blank");
            webBrowserForPreview.Navigate("about:blank");
        }

        /// <summary>
        /// Opens in the design view, where the browser can give one.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            updateUIBeforeSetupPerformed();
            if (!DesignMode)
                EditorMode = EditorModes.WYSIWYG_Design;
            updatePropertiesAfterSetupPerformed();
        }

        #region Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public EditorOptions Options { get; private set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SpellCheckerOptions SpellCheckOptions { get; private set; }

        [Browsable(false)]
        public EditorStateQuery StateQuery { get; private set; }

        [Browsable(false)]
        public EditorContent Content { get; private set; }

        [Browsable(false)]
        public EditorModes EditorMode
        {
            get { return _editorMode; }
            set { changeEditorMode(value); }
        }

        public string DefaultFontFamily { get; set; }

        /// <summary>For example "10pt".</summary>
        public string DefaultFontSizeInPt { get; set; }

        /// <summary>
        /// The edited document. In the source view it is the source text (merged into the last
        /// browser document when the source holds the body only); in the design view the design
        /// document without the editor's helper markup; in the preview the preview's document.
        /// Set, it goes into the current view, with BodyStyle on a body that has no style.
        /// </summary>
        public string DocumentHtml
        {
            get
            {
                switch (EditorMode)
                {
                    case EditorModes.HTML_Edit:
                        return Options.DefaultHtmlType == HtmlContentTypes.BodyHtml ?
                            ((_lastEditorModeWithBrowser == EditorModes.ReadOnly_Preview) ? webBrowserForPreview.DocumentText : webBrowserEditor.DocumentText).SetBodyHtmlInDocumentHtml(txtSourceEditor.Text) :
                            txtSourceEditor.Text;
                    case EditorModes.WYSIWYG_Design:
                        return HtmlDOMLib.GetXHTML(new XHTMLFilterParam(webBrowserEditor.DocumentText)
                        {
                            FilterForInlineSpellCheck = true,
                            FilterForTableCellMerging = true,
                            FilterForZeroBorderTable = true,
                            OutputMetaGenerator = Options.OutputMetaGenerator,
                            OverrtrideWithDocType = Options.GetDocTypeValue()
                        });
                    default:
                        return webBrowserForPreview.DocumentText;
                }
            }
            set
            {
                var html = applyBodyStyle(value ?? string.Empty);
                switch (EditorMode)
                {
                    case EditorModes.HTML_Edit:
                        if (Options.DefaultHtmlType == HtmlContentTypes.BodyHtml)
                        {
                            // The head stays in the design browser's document for the merge back.
                            webBrowserEditor.DocumentText = html;
                            _lastEditorModeWithBrowser = EditorModes.WYSIWYG_Design;
                            html = html.GetBodyHtmlFromDocumentHtml(true);
                        }
                        txtSourceEditor.Text = html;
                        // A set caret keeps the box from selecting all of the text when it first
                        // gets the focus, where an inserted text would replace it.
                        txtSourceEditor.Select(0, 0);
                        _oldDocumentHtml = html;
                        break;
                    case EditorModes.WYSIWYG_Design:
                        webBrowserEditor.DocumentText = html;
                        break;
                    default:
                        webBrowserForPreview.DocumentText = html;
                        break;
                }
            }
        }

        /// <summary>
        /// Inline style given to a document's body when it has none, for example
        /// "FONT-FAMILY: Calibri".
        /// </summary>
        public string BodyStyle
        {
            get { return _bodyStyle; }
            set { _bodyStyle = value; }
        }

        /// <summary>
        /// Id of the style element in the document's head that holds the page styles.
        /// </summary>
        public string HeaderStyleContentElementID { get; set; }

        public ContextMenuStrip EditorContextMenuStrip
        {
            get { return _editorContextMenuStrip; }
            set
            {
                _editorContextMenuStrip = value;
                txtSourceEditor.ContextMenuStrip = value;
                webBrowserEditor.IsWebBrowserContextMenuEnabled = value == null;
                webBrowserEditor.ContextMenuStrip = value;
            }
        }

        public ContextMenuStrip ToolbarContextMenuStrip
        {
            get { return _toolbarContextMenuStrip; }
            set
            {
                _toolbarContextMenuStrip = value;
                toolbar1.ContextMenuStrip = toolbar2.ContextMenuStrip = toolbarFooter.ContextMenuStrip = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ToolStrip ToolbarFooter
        {
            get { return toolbarFooter; }
        }

        /// <summary>
        /// The control scrolls in its views, not itself: the designer's null for these is taken
        /// and nothing changes.
        /// </summary>
        [Browsable(false)]
        public new HScrollProperties HorizontalScroll
        {
            get { return base.HorizontalScroll; }
            set { }
        }

        [Browsable(false)]
        public new VScrollProperties VerticalScroll
        {
            get { return base.VerticalScroll; }
            set { }
        }

        /// <summary>
        /// Written by the forms designer; nothing reads it.
        /// </summary>
        [Browsable(false)]
        public bool z__ignore { get; set; }

        internal TextBox SourceEditor
        {
            get { return txtSourceEditor; }
        }

        internal WebBrowser DesignBrowser
        {
            get { return webBrowserEditor; }
        }

        #endregion

        /// <summary>
        /// Unlocks the licensed control with a licence key. No licence data is held in this build,
        /// so no key unlocks it: it stays unlicensed and false is returned.
        /// </summary>
        public bool Unlock(bool unlockForAllInstances, string licenseKey)
        {
            return false;
        }

        #region Utils

        [DllImport("user32.dll")]
        private static extern void mouse_event(int dwFlags, int dx, int dy, int dwData, int dwExtraInfo);

        private string applyBodyStyle(string html)
        {
            if (string.IsNullOrEmpty(BodyStyle))
                return html;
            var body = Regex.Match(html, @"<body\b([^>]*)>", RegexOptions.IgnoreCase);
            if (!body.Success || Regex.IsMatch(body.Groups[1].Value, @"\bstyle\s*=", RegexOptions.IgnoreCase))
                return html;
            return html.Substring(0, body.Index) + "<body" + body.Groups[1].Value + " style=\"" + BodyStyle.Replace("\"", "&quot;") + "\">" + html.Substring(body.Index + body.Length);
        }

        /// <summary>
        /// Shows the tag path of the new selection in the footer.
        /// </summary>
        void tasksBeforeSelectionChangedEvent()
        {
            _tagNavigatorLogic.ShowTagsOf(EditorWebBrowser.GetSelectedElement(webBrowserEditor));
        }

        /// <summary>
        /// Sets up the design document after it was replaced: editing on, and the document events
        /// that the editor passes on.
        /// </summary>
        void RepairBehaviors()
        {
            var document = webBrowserEditor.Document;
            if (document == null)
                return;

            var domDocument = document.DomDocument as mshtml.IHTMLDocument2;
            if (domDocument != null)
                domDocument.designMode = "On";

            document.DetachEventHandler("oncontrolselect", Document_OnSelectionChanging);
            document.AttachEventHandler("oncontrolselect", Document_OnSelectionChanging);
            document.DetachEventHandler("onmousewheel", Document_OnMouseWheelRotated);
            document.AttachEventHandler("onmousewheel", Document_OnMouseWheelRotated);
            document.DetachEventHandler("onselectstart", Document_OnSelectionStart);
            document.AttachEventHandler("onselectstart", Document_OnSelectionStart);
            document.DetachEventHandler("onselectionchange", Document_OnSelectionChange);
            document.AttachEventHandler("onselectionchange", Document_OnSelectionChange);
        }

        private void _factoryBtnWYSIWYGDesign_Click(object sender, EventArgs e)
        {
            EditorMode = EditorModes.WYSIWYG_Design;
        }

        private void _factoryBtnEditSource_Click(object sender, EventArgs e)
        {
            EditorMode = EditorModes.HTML_Edit;
        }

        private void _factoryBtnHtmlPreview_Click(object sender, EventArgs e)
        {
            EditorMode = EditorModes.ReadOnly_Preview;
        }

        private void _factoryBtnSpellCheck_Click(object sender, EventArgs e)
        {
            if (_spellCheckerService != null)
                _spellCheckerService.ShowSpellCheckerDialog(webBrowserEditor);
        }

        private void _factoryCmbFontName_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (webBrowserEditor.Document != null && _factoryCmbFontName.SelectedItem != null)
                webBrowserEditor.Document.ExecCommand("FontName", false, _factoryCmbFontName.SelectedItem.ToString());
        }

        private void _factoryCmbFontSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            int points;
            if (webBrowserEditor.Document == null || _factoryCmbFontSize.SelectedItem == null || !int.TryParse(_factoryCmbFontSize.SelectedItem.ToString(), out points))
                return;
            int htmlSize = Array.IndexOf(HtmlFontSizePoints, points) + 1;
            if (htmlSize > 0)
                webBrowserEditor.Document.ExecCommand("FontSize", false, htmlSize.ToString());
        }

        #endregion
    }
}
