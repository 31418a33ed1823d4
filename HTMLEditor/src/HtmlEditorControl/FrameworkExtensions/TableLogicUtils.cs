using System.Text.RegularExpressions;

namespace HTMLEditor.HtmlEditorControl.FrameworkExtensions
{
    /// <summary>
    /// Reads border widths out of a table's markup.
    /// </summary>
    public static class TableLogicUtils
    {
        // The width is the first number of a "border" or "border-width" declaration in a style
        // attribute, for example "border: 2px solid" or "border-width:3px".
        private static readonly Regex BorderWidthInStyle = new Regex(@"\bstyle\s*=\s*(""[^""]*""|'[^']*')", RegexOptions.IgnoreCase);
        private static readonly Regex BorderWidthValue = new Regex(@"(?:^|[;\s""'])border(?:-width)?\s*:\s*[^;""']*?(\d+)\s*px", RegexOptions.IgnoreCase);

        /// <summary>
        /// The border width set in the style of the table tag itself, or null.
        /// </summary>
        public static int? GetTableWidthBasedOnTableBorder(string tableOuterHtml)
        {
            return getBorderWidthOfFirstTag(tableOuterHtml, "table");
        }

        /// <summary>
        /// The border width set in the style of the table's first cell, or null.
        /// </summary>
        public static int? GetTableWidthBasedOnTdBorder(string tableOuterHtml)
        {
            return getBorderWidthOfFirstTag(tableOuterHtml, "td");
        }

        private static int? getBorderWidthOfFirstTag(string html, string tagName)
        {
            if (string.IsNullOrEmpty(html))
                return null;

            var tag = Regex.Match(html, "<" + tagName + @"\b[^>]*>", RegexOptions.IgnoreCase);
            if (!tag.Success)
                return null;

            var style = BorderWidthInStyle.Match(tag.Value);
            if (!style.Success)
                return null;

            var width = BorderWidthValue.Match(style.Groups[1].Value);
            int value;
            if (width.Success && int.TryParse(width.Groups[1].Value, out value))
                return value;
            return null;
        }
    }
}
