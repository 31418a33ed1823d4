namespace HTMLEditor.HtmlEditorControl.Domain.BOs.DTOs
{
    /// <summary>
    /// One cell of a table as read from the document: its inner markup, spans, header flag and
    /// inline style.
    /// </summary>
    public class TableData
    {
        public TableData(string content)
        {
            Content = content;
            RowSpan = 1;
            ColSpan = 1;
        }

        public string Content { get; private set; }
        public int RowSpan { get; set; }
        public int ColSpan { get; set; }
        public bool IsHeader { get; set; }
        public string Style { get; set; }
    }
}
