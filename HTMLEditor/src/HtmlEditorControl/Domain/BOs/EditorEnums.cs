namespace HTMLEditor.HtmlEditorControl.Domain.BOs
{
    /// <summary>
    /// The three views of the editor: the HTML source box, the design browser and the read-only
    /// preview browser.
    /// </summary>
    public enum EditorModes
    {
        HTML_Edit,
        WYSIWYG_Design,
        ReadOnly_Preview
    }

    /// <summary>
    /// Whether the source box and the filters work on the body alone or on the whole document.
    /// </summary>
    public enum HtmlContentTypes
    {
        BodyHtml,
        DocumentHtml
    }

    /// <summary>
    /// Element kinds whose click and mouse-down events the editor can pass on. Any other value
    /// hooks every element of the body.
    /// </summary>
    public enum HtmlElementTypes
    {
        All,
        Hyperlink,
        Div,
        Image,
        Paragraph,
        Span,
        Table,
        Input
    }

    /// <summary>
    /// Settings that the editor hands to its services on request.
    /// </summary>
    public enum AppFlags
    {
        SpellCheckerOption
    }
}
