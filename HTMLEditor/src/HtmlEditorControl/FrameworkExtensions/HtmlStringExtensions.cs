using System.Text.RegularExpressions;
using HTMLEditor.HtmlEditorControl.FrameworkExtensions.Models;

namespace HTMLEditor.HtmlEditorControl.FrameworkExtensions
{
    /// <summary>
    /// Text operations on whole documents and their bodies. They cut at the body tags and leave
    /// the rest of the text as it is.
    /// </summary>
    public static class HtmlStringExtensions
    {
        private static readonly Regex BodyStart = new Regex(@"<body\b[^>]*>", RegexOptions.IgnoreCase);
        private static readonly Regex BodyEnd = new Regex(@"</body\s*>", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
        private static readonly Regex CharSet = new Regex(@"<meta\b[^>]*charset\s*=\s*[""']?([\w.:-]+)", RegexOptions.IgnoreCase);

        /// <summary>
        /// The markup made well-formed, with no filter applied.
        /// </summary>
        public static string GetXHTML(this string html)
        {
            return HtmlDOMLib.GetXHTML(new XHTMLFilterParam(html));
        }

        /// <summary>
        /// The charset named by the document's meta tags, or null.
        /// </summary>
        public static string ReadCharSetValueFromDocumentHtml(this string documentHtml)
        {
            if (string.IsNullOrEmpty(documentHtml))
                return null;
            var match = CharSet.Match(documentHtml);
            return match.Success ? match.Groups[1].Value : null;
        }

        /// <summary>
        /// The inner markup of the body. Text without a body tag is returned whole when
        /// textWithoutBodyIsBody is set (it is taken to be body markup already), else as empty.
        /// </summary>
        public static string GetBodyHtmlFromDocumentHtml(this string documentHtml, bool textWithoutBodyIsBody)
        {
            if (string.IsNullOrEmpty(documentHtml))
                return string.Empty;

            var start = BodyStart.Match(documentHtml);
            if (!start.Success)
                return textWithoutBodyIsBody ? documentHtml : string.Empty;

            int from = start.Index + start.Length;
            var end = BodyEnd.Match(documentHtml);
            int to = end.Success && end.Index >= from ? end.Index : documentHtml.Length;
            return documentHtml.Substring(from, to - from);
        }

        /// <summary>
        /// The document with its body's inner markup replaced. A text without a body tag gets a
        /// plain html/head/body frame round the new body.
        /// </summary>
        public static string SetBodyHtmlInDocumentHtml(this string documentHtml, string bodyHtml)
        {
            var start = string.IsNullOrEmpty(documentHtml) ? Match.Empty : BodyStart.Match(documentHtml);
            if (!start.Success)
                return "<html><head></head><body>" + bodyHtml + "</body></html>";

            int from = start.Index + start.Length;
            var end = BodyEnd.Match(documentHtml);
            int to = end.Success && end.Index >= from ? end.Index : documentHtml.Length;
            return documentHtml.Substring(0, from) + bodyHtml + documentHtml.Substring(to);
        }
    }
}
