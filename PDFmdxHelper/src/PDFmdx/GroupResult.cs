using System.Collections.Generic;
using System.Drawing;

namespace PDFmdx
{
    /// <summary>
    /// The values read for one record of a sliding group: per area name the trimmed and the raw
    /// text, the rectangle read last, and where the record was found (page, top Y, bottom Y1).
    /// </summary>
    public class GroupResult
    {
        public Dictionary<string, KeyValuePair<string, string>> Data = new Dictionary<string, KeyValuePair<string, string>>();
        public RectangleF Rect = RectangleF.Empty;
        public int Page;
        public float Y;
        public float Y1;

        public GroupResult(int page)
        {
            Page = page;
        }
    }
}
