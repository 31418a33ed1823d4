/*
 * Relays browser document events as this control's own events and switches the editor between
 * three views: a source text box, a design browser and a preview browser. changeEditorMode does
 * most of the work. It reads the HTML from the view being left, passes it through
 * HtmlDOMLib.GetXHTML filters, clears that view, and loads the text into the new one, pumping
 * messages with Application.DoEvents while a browser loads. _lastEditorModeWithBrowser records
 * which browser last held the full document, so that body-only source text can be merged back into
 * the right page. Other helpers attach element click and mouse-down handlers, rebuild the spell
 * checker, add up toolbar sizes and apply a base URL whose setting was put off until setup.
 */
using System;
using System.IO;
using HTMLEditor.HtmlEditorControl.FrameworkExtensions;
using HTMLEditor.HtmlEditorControl.FrameworkExtensions.ZeroBorderTableUtils;
using HTMLEditor.HtmlEditorControl.FrameworkExtensions.Models;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using HTMLEditor.HtmlEditorControl.Domain.BOs;
using HTMLEditor.HtmlEditorControl.Domain.BOs.EditorEventArgs;
using HTMLEditor.HtmlEditorControl.Algorithms.SpellCheck;

namespace HTMLEditor.WinHTMLEditor.WinForm
{
    public partial class WinFormHtmlEditor : UserControl
    {
        #region Events
        /// <summary>
        /// Each relay in this region re-raises a document or service event as the control's own
        /// event. The null check skips raising it when nothing is subscribed.
        /// </summary>
        void Document_OnSelectionChanging(object sender, EventArgs e)
        {
            if (SelectingElement != null)
                SelectingElement(this, EventArgs.Empty);
        }
        /// <summary>
        /// As with the other document relays, the sender becomes this control and the incoming args
        /// are replaced by EventArgs.Empty.
        /// </summary>
        void Document_OnMouseWheelRotated(object sender, EventArgs e)
        {
            if (MouseWheel != null)
                MouseWheel(this, EventArgs.Empty);
        }
        void Document_OnSelectionStart(object sender, EventArgs e)
        {
            if (SelectionStart != null)
                SelectionStart(this, EventArgs.Empty);
        }

        /// <summary>
        /// tasksBeforeSelectionChangedEvent runs before SelectionChanged is raised, so subscribers
        /// see state that has already been refreshed.
        /// </summary>
        void Document_OnSelectionChange(object sender, EventArgs e)
        {
            tasksBeforeSelectionChangedEvent();

            if (SelectionChanged != null)
                SelectionChanged(this, EventArgs.Empty);

            // When the new selection is an image or a table, a synthetic button release and press
            // are injected at the current cursor position through the Win32 mouse_event call.
            if (StateQuery.IsImage() || StateQuery.IsTable())
            {
                // left button up, then left button down
                mouse_event(0x0004, Cursor.Position.X, Cursor.Position.Y, 0, 0);
                mouse_event(0x0002, Cursor.Position.X, Cursor.Position.Y, 0, 0);
            }
        }
        /// <summary>
        /// Unlike the document relays, this keeps the clicked element as sender and wraps it with
        /// the browser args; the cast gives null if the sender is not an HtmlElement.
        /// </summary>
        void editorHtmlElement_Click(object sender, HtmlElementEventArgs e)
        {
            if (HtmlElementClicked != null)
                HtmlElementClicked(sender, new HtmlElementClickedEventArgs(sender as HtmlElement, e));
        }

        /// <summary>
        /// Mouse-down counterpart of the click relay, with the same sender and wrapping.
        /// </summary>
        void editorHtmlElement_MouseDown(object sender, HtmlElementEventArgs e)
        {
            if (HtmlElementMouseDown != null)
                HtmlElementMouseDown(sender, new HtmlElementClickedEventArgs(sender as HtmlElement, e));
        }

        // this is just a simple pass-through
        void OnSpellCheckCompleted(object sender, SpellCheckCompletedEventArgs e)
        {
            if (SpellCheckCompleted != null)
                SpellCheckCompleted(sender, e);
        }

        /// <summary>
        /// Passes sender and args through unchanged.
        /// </summary>
        void OnFtpUploadCompleted(object sender, EventArgs e)
        {
            if (FTPUpload_Completed != null)
                FTPUpload_Completed(sender, e);
        }
        #endregion

        #region Utils

        /// <summary>
        /// Switching to the mode already active does nothing. Otherwise the content moves from the
        /// view being left into the target view. EditorModeChanged fires only when the switch
        /// reaches the end; the early returns after the mode field is set skip it.
        /// </summary>
        void changeEditorMode(EditorModes value)
        {
            if (_editorMode == value)
                return;

            // Design and preview write through the browser's MSHTML document. Where the browser
            // gives none (Mono's WebBrowser has no engine), the waits below would never end, so
            // the editor stays in the mode it has, with its content.
            var targetBrowser = value == EditorModes.WYSIWYG_Design ? webBrowserEditor : webBrowserForPreview;
            // Source mode needs no browser document, so only the design and preview targets are
            // checked. Returning here leaves _editorMode and the toolbar buttons as they were,
            // because both are set only below.
            if (value != EditorModes.HTML_Edit && !(targetBrowser.Document != null && targetBrowser.Document.DomDocument is mshtml.IHTMLDocument2))
                return;

            // oldMode tells each case which view holds the current content.
            var oldMode = _editorMode;
            _editorMode = value;

            // Exactly one of the three mode buttons ends up checked.
            _factoryBtnEditSource.Checked = (value == EditorModes.HTML_Edit);
            _factoryBtnWYSIWYGDesign.Checked = (value == EditorModes.WYSIWYG_Design);
            _factoryBtnHtmlPreview.Checked = (value == EditorModes.ReadOnly_Preview);

            //If in source mode, hide the toolbar buttons for style etc.
            toolbar1.Visible = (value == EditorModes.WYSIWYG_Design);
            toolbar2.Visible = (value == EditorModes.WYSIWYG_Design);

            // html is shared by the design and preview cases; the source case uses its own html2.
            string html = null;

            switch (value)
            {
                case EditorModes.WYSIWYG_Design:
                    // The spell checker is rebuilt on every entry to design mode, and the previous
                    // instance is disposed.
                    initializeSpellCheckService();

                    // Selection sync is split around the load: Prepare runs before the text box
                    // content is read, and Finish runs after the new document has been written.
                    _selectionSynchronizer.PrepareSyncFromTextboxToWebBrowser();
                    // With BodyHtml the text box holds only body markup, so it is spliced into the
                    // full document of the browser that last showed content. For example, coming
                    // back from a source edit that followed preview keeps the preview's head and
                    // doctype. With DocumentHtml the text box already holds the whole document.
                    if (oldMode == EditorModes.HTML_Edit)
                    {
                        html = Options.DefaultHtmlType == HtmlContentTypes.BodyHtml ?
                            ((_lastEditorModeWithBrowser == EditorModes.ReadOnly_Preview) ? webBrowserForPreview.DocumentText : webBrowserEditor.DocumentText).SetBodyHtmlInDocumentHtml(txtSourceEditor.Text) :
                            txtSourceEditor.Text;

                        //Since we are copying the data back to the document, clear the html box.
                        txtSourceEditor.Text = string.Empty;
                    }
                    else
                    {
                        // Otherwise the preview browser's full document text is taken as it is,
                        // and its body is then emptied.
                        html = webBrowserForPreview.DocumentText;

                        //Since we are copying the data back to the document, clear the html box.
                        if ((webBrowserForPreview.Document != null) && (webBrowserForPreview.Document.Body != null))
                            webBrowserForPreview.Document.Body.InnerHtml = string.Empty;
                    }

                    // FixFlashObjects is requested only on this load path into design mode.
                    html = HtmlDOMLib.GetXHTML(new XHTMLFilterParam(html) { FixFlashObjects = true });
                    // The charset is read from the markup before it is written and applied to the
                    // DOM after close.
                    var encodingStr = html.ReadCharSetValueFromDocumentHtml();

                    //set the other webbrowser visible to false
                    txtSourceEditor.Visible = false;
                    webBrowserForPreview.Visible = false;

                    // set the new one visible.
                    webBrowserEditor.Visible = true;

                    // wait until original content is ready with new value.
                    while (!webBrowserEditor.IsReady)
                        Application.DoEvents();

                    // If the document or body is still missing after the wait, the method returns
                    // with _editorMode already changed and without raising EditorModeChanged.
                    if (webBrowserEditor.Document == null || webBrowserEditor.Document.Body == null)
                        return;

                    var domDoc = webBrowserEditor.Document != null ? webBrowserEditor.Document.DomDocument as mshtml.IHTMLDocument2 : null;

                    if (domDoc == null)
                        return;

                    // write followed by close replaces the entire MSHTML document. close ends the
                    // write stream so the document can finish parsing.
                    domDoc.write(new[] { html });
                    domDoc.close();

                    //set the encoding type.
                    if (!string.IsNullOrEmpty(encodingStr))
                        domDoc.charset = encodingStr;

                    // The zero-border manager is created once, on first need, and reused on later
                    // switches.
                    if (Options.ShowZeroBorderGuideline)
                    {
                        if (_zeroBorderManager == null)
                            _zeroBorderManager = new ZeroBorderTableService(webBrowserEditor);
                        _zeroBorderManager.ShowGuidelineForZeroBorderTable(Options.ZeroBorderTableGuidelineCSS);
                    }

                    // Runs after the write, so it works on the newly built DOM.
                    _cleaner.FixHtmlForUrlAndPaths(webBrowserEditor);

                    // In the designer host, focus, selection restore and undo clearing are
                    // skipped.
                    if (!DesignMode)
                    {
                        Focus();

                        _selectionSynchronizer.FinishSyncFromTextboxToWebBrowser();

                        if (webBrowserEditor.Document != null)
                        {
                            // DiscardFrom(null) empties the undo stack, so the load itself cannot
                            // be undone back to the old content.
                            var undoManager = OleUndoManagerBuilder.GetUndoManager(webBrowserEditor.Document.DomDocument);
                            if (undoManager != null)
                                undoManager.DiscardFrom(null);
                        }
                    }
                    // Behaviors and the table manipulator are set up again after each load, and
                    // the new manipulator is handed to StateQuery.
                    RepairBehaviors();

                    resetTableManipulator();

                    // Records design as the last browser view, which later source-to-browser
                    // merges rely on.
                    _lastEditorModeWithBrowser = EditorModes.WYSIWYG_Design;
                    break;
                // Moving to source mode extracts XHTML from whichever browser was showing and puts
                // the body or the whole document into the text box.
                case EditorModes.HTML_Edit:
                    _tagNavigatorLogic.ResetTagItems();

                    string html2;
                    try
                    {
                        // DoNotNotify silences the change monitor while markers are inserted and
                        // content is extracted. The finally block turns it back on even if
                        // extraction throws.
                        if (_changeMonitor != null)
                            _changeMonitor.DoNotNotify = true;

                        // Markers placed in the design DOM at the selection travel through the
                        // XHTML conversion and are stripped again before the text reaches the text
                        // box.
                        _selectionSynchronizer.InsertMarkersIntoWebBrowser();

                        if (oldMode == EditorModes.WYSIWYG_Design)
                        {
                            // In body mode only the body's inner HTML is taken, filtered for
                            // inline spell check, zero-border tables and merged cells; it is an
                            // empty string when there is no document. The whole-document branch
                            // also applies the meta generator and doctype options.
                            if (Options.DefaultHtmlType == HtmlContentTypes.BodyHtml)
                                html2 = webBrowserEditor.Document != null && webBrowserEditor.Document.Body != null ? HtmlDOMLib.GetXHTML(new XHTMLFilterParam(webBrowserEditor.Document.Body.InnerHtml) { FilterForInlineSpellCheck = true, FilterForZeroBorderTable = true, FilterForTableCellMerging = true }) : string.Empty;
                            else
                                html2 = HtmlDOMLib.GetXHTML(new XHTMLFilterParam(webBrowserEditor.DocumentText)
                                {
                                    FilterForInlineSpellCheck = true,
                                    FilterForTableCellMerging = true,
                                    FilterForZeroBorderTable = true,
                                    OutputMetaGenerator = Options.OutputMetaGenerator,
                                    OverrtrideWithDocType = Options.GetDocTypeValue()
                                });
                        }
                        else
                        {
                            // Coming from preview, none of the design-time filters are applied,
                            // because the preview markup was already filtered when it was loaded.
                            if (Options.DefaultHtmlType == HtmlContentTypes.BodyHtml)
                            {
                                string domRetrievedBodyHtml;
                                // If reading the preview DOM throws, the body is cut out of the
                                // browser's DocumentText instead.
                                try
                                {
                                    domRetrievedBodyHtml = webBrowserForPreview.Document != null && webBrowserForPreview.Document.Body != null ? webBrowserForPreview.Document.Body.InnerHtml : string.Empty;
                                }
                                catch (Exception)
                                {
                                    domRetrievedBodyHtml = webBrowserForPreview.DocumentText.GetBodyHtmlFromDocumentHtml(true);
                                }

                                html2 = domRetrievedBodyHtml.GetXHTML();
                            }
                            else
                                html2 = HtmlDOMLib.GetXHTML(new XHTMLFilterParam(webBrowserForPreview.DocumentText)
                                {
                                    OutputMetaGenerator = Options.OutputMetaGenerator,
                                    OverrtrideWithDocType = Options.GetDocTypeValue()
                                });

                            // The preview body is emptied once its markup has been captured.
                            var bodyElement = webBrowserForPreview.Document;

                            //Since we are copying the data back to the document, clear the html box.
                            if ((bodyElement != null) && (bodyElement.Body != null))
                                bodyElement.Body.InnerHtml = string.Empty;
                        }

                        // Trimming removes leading and trailing whitespace before the markers are
                        // located and removed.
                        html2 = html2.Trim();

                        Application.DoEvents();
                    }
                    finally
                    {
                        if (_changeMonitor != null)
                            _changeMonitor.DoNotNotify = false;
                    }

                    //Let's synchronize the HTML into the source mode;
                    webBrowserForPreview.Visible = false;
                    webBrowserEditor.Visible = false;
                    txtSourceEditor.Visible = true;

                    // The text shown and _oldDocumentHtml have the markers removed.
                    // SetSelectionInTextbox still receives html2 with its markers, so it can place
                    // the caret.
                    var bodyHtml = _selectionSynchronizer.RemoveMarkersFromHtml(html2);
                    _oldDocumentHtml = bodyHtml;
                    txtSourceEditor.Text = bodyHtml;

                    if (!DesignMode)
                        _selectionSynchronizer.SetSelectionInTextbox(html2);
                    break;
                // Moving to preview builds filtered HTML from source or design and loads it into
                // the preview browser.
                case EditorModes.ReadOnly_Preview:
                    _tagNavigatorLogic.ResetTagItems();

                    try
                    {
                        if (_changeMonitor != null)
                            _changeMonitor.DoNotNotify = true;

                        // if last content was from HTML source, copy it back to the body of document object model.
                        if (oldMode == EditorModes.HTML_Edit)
                        {
                            // The same body-into-document merge as on the design path, based on
                            // _lastEditorModeWithBrowser.
                            html = Options.DefaultHtmlType == HtmlContentTypes.BodyHtml ?
                                ((_lastEditorModeWithBrowser == EditorModes.ReadOnly_Preview) ? webBrowserForPreview.DocumentText : webBrowserEditor.DocumentText).SetBodyHtmlInDocumentHtml(txtSourceEditor.Text) :
                                txtSourceEditor.Text;

                            // Source text going to preview gets only the hyperlink-target filter,
                            // not the design-time filters.
                            html = HtmlDOMLib.GetXHTML(new XHTMLFilterParam(html) { SetHyperlinkTargetToBlank = Options.ConvertHyperlinkTargetsToBlankBeforePreview });

                            //Since we are assigning the same thing back, clear the html box.
                            txtSourceEditor.Text = string.Empty;
                        }
                        else
                        {
                            // The doctype is overridden only when whole documents are the default
                            // type; in body mode the design document's own doctype is kept.
                            string overwriteDocType = null;
                            if (Options.DefaultHtmlType == HtmlContentTypes.DocumentHtml)
                                overwriteDocType = Options.GetDocTypeValue();
                            html = HtmlDOMLib.GetXHTML(new XHTMLFilterParam(webBrowserEditor.DocumentText)
                            {
                                FilterForInlineSpellCheck = true,
                                FilterForTableCellMerging = true,
                                FilterForZeroBorderTable = true,
                                SetHyperlinkTargetToBlank = Options.ConvertHyperlinkTargetsToBlankBeforePreview,
                                OverrtrideWithDocType = overwriteDocType
                            });

                            //Since we are copying the data back to the document, clear the html box.
                            if ((webBrowserEditor.Document != null) && (webBrowserEditor.Document.Body != null))
                                webBrowserEditor.Document.Body.InnerHtml = string.Empty;
                        }

                        Application.DoEvents();
                    }
                    finally
                    {
                        if (_changeMonitor != null)
                            _changeMonitor.DoNotNotify = false;
                    }

                    //set the other textbox/webbrowser visible to false
                    txtSourceEditor.Visible = false;
                    webBrowserEditor.Visible = false;

                    //set the preview webbrowser visible to true.
                    webBrowserForPreview.Visible = true;

                    // Set URL to blank immediately, so it defaults to blank
                    if (webBrowserForPreview.Url == null || webBrowserForPreview.Url.AbsoluteUri != "about:blank")
                        webBrowserForPreview.Url = new Uri("about:blank", UriKind.Absolute);

                    //Don't allow drop inside the preview web
                    if (webBrowserForPreview.AllowWebBrowserDrop)
                        webBrowserForPreview.AllowWebBrowserDrop = false;

                    // Hide all dialog so they don't pop up
                    if (!webBrowserForPreview.ScriptErrorsSuppressed)
                        webBrowserForPreview.ScriptErrorsSuppressed = true;

                    // Unlike the attach helpers, which pump messages once, this loop keeps pumping
                    // until the preview is interactive or complete.
                    while (webBrowserForPreview.ReadyState != WebBrowserReadyState.Complete && webBrowserForPreview.ReadyState != WebBrowserReadyState.Interactive)
                    {
                        Application.DoEvents();
                    }
                    if (webBrowserForPreview.Document == null || webBrowserForPreview.Document.Body == null)
                        return;

                    var markupContainerPreview = webBrowserForPreview.Document != null ? webBrowserForPreview.Document.DomDocument as mshtml.IHTMLDocument2 : null;
                    if (markupContainerPreview == null)
                        return;

                    // The preview document is saved through IPersistStreamInit into a discarded
                    // memory stream before DocumentText is replaced. The true argument clears its
                    // dirty state.
                    var persistStreamInitPreview = (IPersistStreamInit)markupContainerPreview;
                    persistStreamInitPreview.Save(new ComStream(new MemoryStream()), true);

                    // Set HTML to the preview window
                    webBrowserForPreview.DocumentText = html;

                    // Runs on the preview browser once its new text has been assigned.
                    _cleaner.FixHtmlForUrlAndPaths(webBrowserForPreview);

                    // Records preview as the last browser view, so a later source edit merges into
                    // the preview's document.
                    _lastEditorModeWithBrowser = EditorModes.ReadOnly_Preview;
                    break;
            }

            if (EditorModeChanged != null)
                EditorModeChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Rebuilds the table manipulator in Content and gives the new instance to StateQuery, so
        /// both use the same one.
        /// </summary>
        void resetTableManipulator()
        {
            Content.ResetTableManipulator();
            StateQuery.SetTableManipulator(Content.TableAuthoringService.GetTableManipulator());
        }

        /// <summary>
        /// Each call creates a new ChangeMonitor. Registering it for dirty ranges on the design
        /// document stores a cookie in _changeCookie. If there is no markup container, the monitor
        /// exists but is never registered.
        /// </summary>
        void setNotifyMonitor()
        {
            _changeMonitor = new ChangeMonitor(this);

            var markupContainer = getMarkupContainer();
            if (markupContainer != null)
                markupContainer.RegisterForDirtyRange(_changeMonitor, out _changeCookie);
        }

        /// <summary>
        /// Queries the design DOM's IUnknown for the interface whose IID is held in
        /// _markupContainer2Guid and wraps the result as a managed object. Both raw pointers are
        /// released afterwards, because the wrapper holds its own reference.
        /// </summary>
        mshtml.IMarkupContainer2 getMarkupContainer()
        {
            if (webBrowserEditor == null || webBrowserEditor.Document == null)
                return null;

            var ocx = webBrowserEditor.Document.DomDocument;
            var iUnknownForObject = Marshal.GetIUnknownForObject(ocx);

            IntPtr ptr2;
            Marshal.QueryInterface(iUnknownForObject, ref _markupContainer2Guid, out ptr2);
            object markupContainer2 = Marshal.GetUniqueObjectForIUnknown(ptr2);
            Marshal.Release(iUnknownForObject);
            Marshal.Release(ptr2);

            return (mshtml.IMarkupContainer2)markupContainer2;
        }

        void setEditorHeight(int height)
        {
            Height = height;
        }

        void setEditorWidth(int width)
        {
            Width = width;
        }

        /// <summary>
        /// Only visible toolbars docked at the top or bottom add to the total. For example, a
        /// visible toolbar1 28 pixels tall docked at the top, with the others hidden, gives 28. The
        /// int is returned boxed as an object.
        /// </summary>
        object getToolbarsTotalHeight()
        {
            int totalHeight = 0;
            if (toolbar1.Visible && (toolbar1.Dock == DockStyle.Top || toolbar1.Dock == DockStyle.Bottom))
                totalHeight += toolbar1.Height;
            if (toolbar2.Visible && (toolbar2.Dock == DockStyle.Top || toolbar2.Dock == DockStyle.Bottom))
                totalHeight += toolbar2.Height;
            if (toolbarFooter.Visible && (toolbarFooter.Dock == DockStyle.Top || toolbarFooter.Dock == DockStyle.Bottom))
                totalHeight += toolbarFooter.Height;
            return totalHeight;
        }

        /// <summary>
        /// Width counterpart: only visible toolbars docked left or right add to it.
        /// </summary>
        object getToolbarsTotalWidth()
        {
            int totalWidth = 0;
            if (toolbar1.Visible && (toolbar1.Dock == DockStyle.Left || toolbar1.Dock == DockStyle.Right))
                totalWidth += toolbar1.Width;
            if (toolbar2.Visible && (toolbar2.Dock == DockStyle.Left || toolbar2.Dock == DockStyle.Right))
                totalWidth += toolbar2.Width;
            if (toolbarFooter.Visible && (toolbarFooter.Dock == DockStyle.Left || toolbarFooter.Dock == DockStyle.Right))
                totalWidth += toolbarFooter.Width;
            return totalWidth;
        }

        /// <summary>
        /// Does nothing in source mode. Design mode uses webBrowserEditor, and any other mode uses
        /// the preview browser.
        /// </summary>
        void attachHtmlElementClickedEvent(HtmlElementTypes elementType)
        {
            if (EditorMode == EditorModes.HTML_Edit)
                return;

            WebBrowser browser;
            switch (EditorMode)
            {
                case EditorModes.WYSIWYG_Design:
                    browser = webBrowserEditor;
                    break;
                default:
                    browser = webBrowserForPreview;
                    break;
            }
            // If the browser is not loaded, messages are pumped once rather than in a wait loop;
            // if the document is still missing, the method returns.
            if (browser.ReadyState != WebBrowserReadyState.Complete && browser.ReadyState != WebBrowserReadyState.Interactive)
            {
                Application.DoEvents();
            }
            if (browser.Document == null || browser.Document.Body == null)
                return;

            HtmlElementCollection elements;
            switch (elementType)
            {
                case HtmlElementTypes.Hyperlink:
                    elements = browser.Document.GetElementsByTagName("a");
                    break;
                case HtmlElementTypes.Div:
                    elements = browser.Document.GetElementsByTagName("div");
                    break;
                case HtmlElementTypes.Image:
                    elements = browser.Document.GetElementsByTagName("img");
                    break;
                case HtmlElementTypes.Paragraph:
                    elements = browser.Document.GetElementsByTagName("p");
                    break;
                case HtmlElementTypes.Span:
                    elements = browser.Document.GetElementsByTagName("span");
                    break;
                case HtmlElementTypes.Table:
                    elements = browser.Document.GetElementsByTagName("table");
                    break;
                case HtmlElementTypes.Input:
                    elements = browser.Document.GetElementsByTagName("input");
                    break;
                default:
                    // Types not listed fall back to every element under the body.
                    elements = browser.Document != null && browser.Document.Body != null ? browser.Document.Body.All : null;
                    break;
            }

            if (elements == null)
                return;

            for (int i = 0; i < elements.Count; i++)
            {
                var elementHtml = elements[i];
                // Removing the handler before adding it keeps one subscription per element when
                // this runs again on the same elements. Elements added to the page later get no
                // handler until it is called again.
                elementHtml.Click -= new HtmlElementEventHandler(editorHtmlElement_Click);
                elementHtml.Click += new HtmlElementEventHandler(editorHtmlElement_Click);
            }
        }

        /// <summary>
        /// Mouse-down counterpart of attachHtmlElementClickedEvent, with the same browser choice
        /// and element selection.
        /// </summary>
        void attachHtmlElementMouseDownEvent(HtmlElementTypes elementType)
        {
            if (EditorMode == EditorModes.HTML_Edit)
                return;

            WebBrowser browser;
            switch (EditorMode)
            {
                case EditorModes.WYSIWYG_Design:
                    browser = webBrowserEditor;
                    break;
                default:
                    browser = webBrowserForPreview;
                    break;
            }

            // Messages are pumped once, not in a wait loop.
            if (browser.ReadyState != WebBrowserReadyState.Complete && browser.ReadyState != WebBrowserReadyState.Interactive)
            {
                Application.DoEvents();
            }
            if (browser.Document == null || browser.Document.Body == null)
                return;

            HtmlElementCollection elements;
            switch (elementType)
            {
                case HtmlElementTypes.Hyperlink:
                    elements = browser.Document.GetElementsByTagName("a");
                    break;
                case HtmlElementTypes.Div:
                    elements = browser.Document.GetElementsByTagName("div");
                    break;
                case HtmlElementTypes.Image:
                    elements = browser.Document.GetElementsByTagName("img");
                    break;
                case HtmlElementTypes.Paragraph:
                    elements = browser.Document.GetElementsByTagName("p");
                    break;
                case HtmlElementTypes.Span:
                    elements = browser.Document.GetElementsByTagName("span");
                    break;
                case HtmlElementTypes.Table:
                    elements = browser.Document.GetElementsByTagName("table");
                    break;
                case HtmlElementTypes.Input:
                    elements = browser.Document.GetElementsByTagName("input");
                    break;
                default:
                    elements = browser.Document != null && browser.Document.Body != null ? browser.Document.Body.All : null;
                    break;
            }

            if (elements == null)
                return;

            for (int i = 0; i < elements.Count; i++)
            {
                var elementHtml = elements[i];
                // The same remove-then-add pattern avoids a duplicate MouseDown subscription.
                elementHtml.MouseDown -= new HtmlElementEventHandler(editorHtmlElement_MouseDown);
                elementHtml.MouseDown += new HtmlElementEventHandler(editorHtmlElement_MouseDown);
            }
        }

        /// <summary>
        /// The old service is unhooked and disposed before being replaced, so its completion event
        /// no longer reaches this control. The new one is added to components, and its options are
        /// taken from SpellCheckOptions each time.
        /// </summary>
        void initializeSpellCheckService()
        {
            if (_spellCheckerService != null)
            {
                _spellCheckerService.SpellCheckCompleted -= _spellCheckerService_SpellCheckCompleted;
                _spellCheckerService.Dispose();
            }

            _spellCheckerService = new SpellCheckerService(components, _editorMembers, null, null);
            _spellCheckerService.SpellCheckCompleted += _spellCheckerService_SpellCheckCompleted;
            _spellCheckerService.SpellCheckerOptions = SpellCheckOptions;
        }

        /// <summary>
        /// Unhooks the completion handler before disposing, so a late completion is not relayed.
        /// </summary>
        void destructSpellCheckService()
        {
            if (_spellCheckerService != null)
            {
                _spellCheckerService.SpellCheckCompleted -= _spellCheckerService_SpellCheckCompleted;
                _spellCheckerService.Dispose();
            }
        }

        /// <summary>
        /// Forwards the service's completion to OnSpellCheckCompleted, which raises the public
        /// SpellCheckCompleted event.
        /// </summary>
        void _spellCheckerService_SpellCheckCompleted(object sender, SpellCheckCompletedEventArgs e)
        {
            OnSpellCheckCompleted(sender, e);
        }

        /// <summary>
        /// Fills empty font combo boxes with the defaults. TrimEnd removes any trailing 'p' and 't'
        /// characters, so "10pt" becomes "10".
        /// </summary>
        void updateUIBeforeSetupPerformed()
        {
            if (_factoryCmbFontName.ComboBox != null)
                if ((string.IsNullOrEmpty(_factoryCmbFontName.ComboBox.Text)))
                    _factoryCmbFontName.ComboBox.Text = DefaultFontFamily;

            if (_factoryCmbFontSize.ComboBox != null)
                if ((string.IsNullOrEmpty(_factoryCmbFontSize.ComboBox.Text)))
                    _factoryCmbFontSize.ComboBox.Text = DefaultFontSizeInPt.TrimEnd('p', 't');
        }

        /// <summary>
        /// Skips the update when the browser for the current mode has been disposed. A base URL
        /// stored while setup was pending is applied once, and the flag is then cleared so later
        /// calls do not apply it again.
        /// </summary>
        void updatePropertiesAfterSetupPerformed()
        {
            if (EditorMode == EditorModes.WYSIWYG_Design && webBrowserEditor.IsDisposed)
                return;

            if (EditorMode == EditorModes.ReadOnly_Preview && webBrowserForPreview.IsDisposed)
                return;

            if (_pendingBaseUrlSetting)
            {
                Content.UpdateBaseUrl(_baseUrl);
                _pendingBaseUrlSetting = false;
            }
        }
        #endregion
    }
}
