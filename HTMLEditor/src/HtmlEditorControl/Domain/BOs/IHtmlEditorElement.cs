namespace HTMLEditor.HtmlEditorControl.Domain.BOs
{
    /// <summary>
    /// An element of the edited document that a property dialog edits (a table or a table cell).
    /// </summary>
    public interface IHtmlEditorElement
    {
    }
}
