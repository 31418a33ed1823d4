namespace PDFmdx
{
    /// <summary>
    /// Criteria for splitting a document: by pages, by text, or by a condition.
    /// </summary>
    public enum SplitOption { pages, text, condition };
}
