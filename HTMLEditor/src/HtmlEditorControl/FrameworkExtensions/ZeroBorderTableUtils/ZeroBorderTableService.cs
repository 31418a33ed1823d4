using System;
using System.Windows.Forms;
using mshtml;

namespace HTMLEditor.HtmlEditorControl.FrameworkExtensions.ZeroBorderTableUtils
{
    /// <summary>
    /// Gives tables without a border a guideline style in the design view, so they can be seen,
    /// and keeps each table's own style in an attribute to put it back. HtmlDOMLib's
    /// FilterForZeroBorderTable removes the guideline from the output.
    /// </summary>
    public class ZeroBorderTableService
    {
        private readonly WebBrowser _browser;

        public ZeroBorderTableService(WebBrowser browser)
        {
            _browser = browser;
        }

        public void ShowGuidelineForZeroBorderTable(string guidelineCss)
        {
            if (_browser.Document == null)
                return;

            foreach (HtmlElement table in _browser.Document.GetElementsByTagName("table"))
            {
                var border = table.GetAttribute("border");
                if (!string.IsNullOrEmpty(border) && border != "0")
                    continue;
                var style = table.Style ?? string.Empty;
                if (style.IndexOf("border", StringComparison.OrdinalIgnoreCase) >= 0)
                    continue;

                table.SetAttribute(HtmlDOMLib.ZeroBorderStyleAttribute, style);
                table.Style = style.Length > 0 ? style.TrimEnd(';', ' ') + "; " + guidelineCss : guidelineCss;
            }
        }

        public static bool IsMarkedAsZeroBorderTable(IHTMLElement table)
        {
            return table.getAttribute(HtmlDOMLib.ZeroBorderStyleAttribute, 0) != null;
        }

        public static string GetTableOriginalStyle(IHTMLElement table)
        {
            var style = table.getAttribute(HtmlDOMLib.ZeroBorderStyleAttribute, 0);
            return style == null ? string.Empty : style.ToString();
        }

        public static void RevertZeroBorderStyle(IHTMLElement table)
        {
            table.style.cssText = GetTableOriginalStyle(table);
            table.removeAttribute(HtmlDOMLib.ZeroBorderStyleAttribute, 0);
        }
    }
}
