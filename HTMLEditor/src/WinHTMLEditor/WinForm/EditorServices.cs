using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using HtmlAgilityPack;
using HTMLEditor.HtmlEditorControl.Domain.BOs;
using HTMLEditor.HtmlEditorControl.Domain.BOs.UserOptions;
using HTMLEditor.HtmlEditorControl.FrameworkExtensions;
using mshtml;

namespace HTMLEditor.WinHTMLEditor.WinForm
{
    /// <summary>
    /// The design-view browser. It is ready once its document is at least interactive.
    /// </summary>
    internal class EditorWebBrowser : WebBrowser
    {
        public bool IsReady
        {
            get { return ReadyState == WebBrowserReadyState.Complete || ReadyState == WebBrowserReadyState.Interactive; }
        }

        /// <summary>
        /// The element that holds the browser's selection (the selected control, or the element
        /// round the selected text), or null.
        /// </summary>
        internal static IHTMLElement GetSelectedElement(WebBrowser browser)
        {
            var document = browser.Document != null ? browser.Document.DomDocument as IHTMLDocument2 : null;
            if (document == null || document.selection == null)
                return null;

            var range = document.selection.createRange();
            var controls = range as IHTMLControlRange;
            if (controls != null)
                return controls.length > 0 ? controls.item(0) : null;
            var text = range as IHTMLTxtRange;
            return text != null ? text.parentElement() : null;
        }
    }

    /// <summary>
    /// The editor's content operations (its Content property).
    /// </summary>
    public class EditorContent
    {
        private readonly WinFormHtmlEditor _editor;

        internal EditorContent(WinFormHtmlEditor editor)
        {
            _editor = editor;
            TableAuthoringService = new TableAuthoringService(editor.DesignBrowser);
        }

        public TableAuthoringService TableAuthoringService { get; private set; }

        /// <summary>
        /// Drops the table manipulator, so the next one works on the current document.
        /// </summary>
        public void ResetTableManipulator()
        {
            TableAuthoringService.Reset();
        }

        /// <summary>
        /// Points the design document's base element at the given address, so relative links and
        /// images resolve against it.
        /// </summary>
        public void UpdateBaseUrl(string baseUrl)
        {
            var document = _editor.DesignBrowser.Document;
            if (document == null)
                return;
            var heads = document.GetElementsByTagName("head");
            if (heads.Count == 0)
                return;

            var bases = document.GetElementsByTagName("base");
            var baseElement = bases.Count > 0 ? bases[0] : heads[0].AppendChild(document.CreateElement("base"));
            baseElement.SetAttribute("href", baseUrl);
        }

        /// <summary>
        /// The text of the document's body, with a line break for each br and after each block.
        /// </summary>
        public string GetBodyText()
        {
            var doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(_editor.DocumentHtml.GetBodyHtmlFromDocumentHtml(true));
            var text = new StringBuilder();
            appendText(doc.DocumentNode, text);
            return Regex.Replace(text.ToString(), @"(\r\n){3,}", "\r\n\r\n").Trim();
        }

        private static readonly string[] BlockElements = { "p", "div", "li", "tr", "table", "h1", "h2", "h3", "h4", "h5", "h6", "blockquote", "pre", "ul", "ol" };

        private static void appendText(HtmlNode node, StringBuilder text)
        {
            foreach (var child in node.ChildNodes)
            {
                if (child.NodeType == HtmlNodeType.Text)
                    text.Append(Regex.Replace(HtmlEntity.DeEntitize(child.InnerText), @"\s+", " "));
                else if (child.NodeType != HtmlNodeType.Element || child.Name == "script" || child.Name == "style" || child.Name == "head")
                    continue;
                else if (child.Name == "br")
                    text.Append("\r\n");
                else
                {
                    appendText(child, text);
                    if (BlockElements.Contains(child.Name))
                        text.Append("\r\n");
                }
            }
        }

        /// <summary>
        /// Puts the text in place of the selection: in the source box, or in the design document.
        /// The preview takes no input.
        /// </summary>
        public void InsertText(string text)
        {
            switch (_editor.EditorMode)
            {
                case EditorModes.HTML_Edit:
                    _editor.SourceEditor.SelectedText = text;
                    break;
                case EditorModes.WYSIWYG_Design:
                    var document = _editor.DesignBrowser.Document != null ? _editor.DesignBrowser.Document.DomDocument as IHTMLDocument2 : null;
                    var range = document != null && document.selection != null ? document.selection.createRange() as IHTMLTxtRange : null;
                    if (range != null)
                        range.text = text;
                    break;
            }
        }
    }

    /// <summary>
    /// Hands out the table manipulator for the current design document.
    /// </summary>
    public class TableAuthoringService
    {
        private readonly WebBrowser _browser;
        private TableManipulator _tableManipulator;

        internal TableAuthoringService(WebBrowser browser)
        {
            _browser = browser;
        }

        public TableManipulator GetTableManipulator()
        {
            return _tableManipulator ?? (_tableManipulator = new TableManipulator(_browser));
        }

        internal void Reset()
        {
            _tableManipulator = null;
        }
    }

    /// <summary>
    /// Finds the table that the design document's selection is in.
    /// </summary>
    public class TableManipulator
    {
        private readonly WebBrowser _browser;

        internal TableManipulator(WebBrowser browser)
        {
            _browser = browser;
        }

        public IHTMLElement GetSelectedTable()
        {
            var element = EditorWebBrowser.GetSelectedElement(_browser);
            while (element != null && !element.tagName.Equals("table", StringComparison.OrdinalIgnoreCase))
                element = element.parentElement;
            return element;
        }
    }

    /// <summary>
    /// Answers what the design document's selection is (the editor's StateQuery property).
    /// </summary>
    public class EditorStateQuery
    {
        private readonly WebBrowser _browser;
        private TableManipulator _tableManipulator;

        internal EditorStateQuery(WebBrowser browser)
        {
            _browser = browser;
        }

        public bool IsImage()
        {
            var element = EditorWebBrowser.GetSelectedElement(_browser);
            return element != null && element.tagName.Equals("img", StringComparison.OrdinalIgnoreCase);
        }

        public bool IsTable()
        {
            return _tableManipulator != null && _tableManipulator.GetSelectedTable() != null;
        }

        public void SetTableManipulator(TableManipulator tableManipulator)
        {
            _tableManipulator = tableManipulator;
        }
    }

    /// <summary>
    /// Keeps the caret in about the same place when the editor moves between its source box and
    /// its design browser.
    /// </summary>
    internal class SelectionSynchronizer
    {
        // A comment is kept as it is by the browser and by the XHTML filter.
        private const string Marker = "<!--editor-selection-->";
        private readonly TextBox _textBox;
        private readonly WebBrowser _browser;
        private int _textBeforeCaretLength = -1;

        public SelectionSynchronizer(TextBox textBox, WebBrowser browser)
        {
            _textBox = textBox;
            _browser = browser;
        }

        /// <summary>
        /// Notes how much body text stands before the source box's caret.
        /// </summary>
        public void PrepareSyncFromTextboxToWebBrowser()
        {
            var before = _textBox.Text.Substring(0, Math.Min(_textBox.SelectionStart, _textBox.TextLength));
            var doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(before.GetBodyHtmlFromDocumentHtml(true));
            _textBeforeCaretLength = Regex.Replace(HtmlEntity.DeEntitize(doc.DocumentNode.InnerText), @"\s+", " ").TrimStart().Length;
        }

        /// <summary>
        /// Puts the browser's caret after as much body text as stood before the source caret.
        /// </summary>
        public void FinishSyncFromTextboxToWebBrowser()
        {
            var document = _browser.Document != null ? _browser.Document.DomDocument as IHTMLDocument2 : null;
            var body = document != null ? document.body as IHTMLBodyElement : null;
            if (body == null || _textBeforeCaretLength < 0)
                return;
            var range = body.createTextRange();
            range.collapse(true);
            range.moveStart("character", _textBeforeCaretLength);
            range.collapse(true);
            range.select();
        }

        public void InsertMarkersIntoWebBrowser()
        {
            var document = _browser.Document != null ? _browser.Document.DomDocument as IHTMLDocument2 : null;
            var range = document != null && document.selection != null ? document.selection.createRange() as IHTMLTxtRange : null;
            if (range == null)
                return;
            range.collapse(true);
            range.pasteHTML(Marker);
        }

        public string RemoveMarkersFromHtml(string html)
        {
            return html.Replace(Marker, string.Empty);
        }

        /// <summary>
        /// Puts the source box's caret where the marker stands in the marked markup.
        /// </summary>
        public void SetSelectionInTextbox(string markedHtml)
        {
            int index = markedHtml.IndexOf(Marker, StringComparison.Ordinal);
            if (index < 0)
                return;
            _textBox.SelectionStart = Math.Min(index, _textBox.TextLength);
            _textBox.SelectionLength = 0;
            _textBox.ScrollToCaret();
        }
    }

    /// <summary>
    /// Rewrites the addresses of a loaded document: with ConvertFileUrlsToLocalPaths, file: links
    /// and images get their local paths.
    /// </summary>
    internal class HtmlCleaner
    {
        private readonly EditorOptions _options;

        public HtmlCleaner(EditorOptions options)
        {
            _options = options;
        }

        public void FixHtmlForUrlAndPaths(WebBrowser browser)
        {
            if (!_options.ConvertFileUrlsToLocalPaths || browser.Document == null)
                return;

            foreach (var tagAndAttribute in new[] { new[] { "img", "src" }, new[] { "a", "href" } })
                foreach (HtmlElement element in browser.Document.GetElementsByTagName(tagAndAttribute[0]))
                {
                    var url = element.GetAttribute(tagAndAttribute[1]);
                    Uri uri;
                    if (!string.IsNullOrEmpty(url) && Uri.TryCreate(url, UriKind.Absolute, out uri) && uri.IsFile)
                        element.SetAttribute(tagAndAttribute[1], uri.LocalPath);
                }
        }
    }

    /// <summary>
    /// Shows the path of tags from the body to the selected element in the footer toolbar, after
    /// the footer's own items.
    /// </summary>
    internal class TagNavigatorLogic
    {
        private const string TagItemMark = "tag";
        private readonly ToolStrip _footer;
        private readonly EditorOptions _options;

        public TagNavigatorLogic(ToolStrip footer, EditorOptions options)
        {
            _footer = footer;
            _options = options;
        }

        public void ResetTagItems()
        {
            foreach (var item in _footer.Items.Cast<ToolStripItem>().Where(i => TagItemMark.Equals(i.Tag)).ToList())
            {
                _footer.Items.Remove(item);
                item.Dispose();
            }
        }

        public void ShowTagsOf(IHTMLElement element)
        {
            ResetTagItems();
            int insertAt = _footer.Items.Count;
            for (; element != null && !element.tagName.Equals("body", StringComparison.OrdinalIgnoreCase); element = element.parentElement)
            {
                var label = new ToolStripLabel("<" + element.tagName.ToLowerInvariant() + ">") { Tag = TagItemMark, ForeColor = _options.FooterTagNavigatorTextColor };
                if (_options.FooterTagNavigatorFont != null)
                    label.Font = _options.FooterTagNavigatorFont;
                _footer.Items.Insert(insertAt, label);
            }
        }
    }
}
