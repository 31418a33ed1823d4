namespace PDFmdx
{
    /// <summary>
    /// One part of a split document: its 1-based first page and its page count.
    /// </summary>
    public class ActiveSplit
    {
        public int Page;
        public int Count;

        public ActiveSplit(int page, int count)
        {
            Page = page;
            Count = count;
        }
    }
}
