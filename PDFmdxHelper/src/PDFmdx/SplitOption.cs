namespace PDFmdx
{
    /// <summary>
    /// Criteria for splitting a document: by pages, by text, or by a condition.
    /// The designer names them Together (by condition), SplitPages and SplitOnChange (on a
    /// change of text); None splits by no criterion.
    /// </summary>
    public enum SplitOption
    {
        pages, text, condition,
        SplitPages = pages,
        SplitOnChange = text,
        Together = condition,
        None
    };
}
