/*
 * Parses the raw markup with HtmlAgilityPack, applies each filter whose flag is set on the
 * parameter object in a fixed order, then serializes the whole tree. Each filter selects its nodes
 * by XPath through nodes, which returns a fixed array, so a filter can remove or move nodes while
 * it loops. Output is XML when GetAsXML is set.
 */
using System.Linq;
using HtmlAgilityPack;
using HTMLEditor.HtmlEditorControl.FrameworkExtensions.Models;

namespace HTMLEditor.HtmlEditorControl.FrameworkExtensions
{
    /// <summary>
    /// Turns the markup that a browser gives back into well-formed (XHTML) markup, removing the
    /// editor's own helper markup on request.
    /// </summary>
    public static class HtmlDOMLib
    {
        /// <summary>Class of the span that the inline spell checker puts round a misspelt word.</summary>
        internal const string MisspeltWordClass = "spellcheck-misspelt";
        /// <summary>Attribute that keeps a zero-border table's own style while the guideline shows.</summary>
        internal const string ZeroBorderStyleAttribute = "data-zeroborder-style";
        /// <summary>Attribute that marks a cell selected for merging.</summary>
        internal const string CellMergeAttribute = "data-cellmerge";
        /// <summary>Content of the generator meta tag that OutputMetaGenerator writes.</summary>
        internal const string Generator = "HTMLEditor";

        public static string GetXHTML(XHTMLFilterParam param)
        {
            // Null or empty input returns an empty string without parsing.
            if (string.IsNullOrEmpty(param.RawHtml))
                return string.Empty;

            // Empty elements are written closed, as in <br />, and elements still open at the end
            // are closed; this is what makes the output well-formed.
            var doc = new HtmlDocument
            {
                OptionWriteEmptyNodes = true,
                OptionAutoCloseOnEnd = true,
                OptionOutputAsXml = param.GetAsXML
            };
            doc.LoadHtml(param.RawHtml);
            var root = doc.DocumentNode;

            // The class is padded with spaces on both sides so only the whole class token matches:
            // class="x spellcheck-misspelt" matches, but "spellcheck-misspelt2" does not.
            if (param.FilterForInlineSpellCheck)
                foreach (var span in nodes(root, "//span[contains(concat(' ', @class, ' '), ' " + MisspeltWordClass + " ')]"))
                {
                    // ToList takes a fixed copy of the children, which are placed before the span
                    // in order so the word's text keeps its place when the span goes.
                    foreach (var child in span.ChildNodes.ToList())
                        span.ParentNode.InsertBefore(child, span);
                    span.Remove();
                }

            if (param.FilterForZeroBorderTable)
                foreach (var table in nodes(root, "//table[@" + ZeroBorderStyleAttribute + "]"))
                {
                    // The saved style is de-entitized and put back as the table's style. For
                    // example, data-zeroborder-style="color:red" becomes style="color:red". An
                    // empty saved value removes the style attribute altogether.
                    var style = HtmlEntity.DeEntitize(table.GetAttributeValue(ZeroBorderStyleAttribute, ""));
                    table.Attributes.Remove(ZeroBorderStyleAttribute);
                    if (style.Length > 0)
                        table.SetAttributeValue("style", style);
                    else
                        table.Attributes.Remove("style");
                }

            if (param.FilterForTableCellMerging)
                foreach (var cell in nodes(root, "//*[@" + CellMergeAttribute + "]"))
                    cell.Attributes.Remove(CellMergeAttribute);

            // Any existing target on a link is overwritten.
            if (param.SetHyperlinkTargetToBlank)
                foreach (var link in nodes(root, "//a[@href]"))
                    link.SetAttributeValue("target", "_blank");

            // Removes embed elements nested anywhere inside an object and keeps the object.
            if (param.FixFlashObjects)
                foreach (var embed in nodes(root, "//object//embed"))
                    embed.Remove();

            if (param.OutputMetaGenerator)
            {
                // The meta is added only when there is a head and it has no generator meta yet, so
                // running the filter again adds no duplicate. It becomes the first child of the
                // head.
                var head = root.SelectSingleNode("//head");
                if (head != null && head.SelectSingleNode("meta[@name='generator']") == null)
                {
                    var meta = doc.CreateElement("meta");
                    meta.SetAttributeValue("name", "generator");
                    meta.SetAttributeValue("content", Generator);
                    head.PrependChild(meta);
                }
            }

            if (param.OverrtrideWithDocType != null)
            {
                // Doctype declarations, which the parser keeps as comment nodes, are found by
                // their text among the root's direct children and removed before the new doctype
                // is put first.
                foreach (var docType in root.ChildNodes.Where(n => n.NodeType == HtmlNodeType.Comment && n.OuterHtml.TrimStart().StartsWith("<!DOCTYPE", System.StringComparison.OrdinalIgnoreCase)).ToList())
                    docType.Remove();
                root.PrependChild(HtmlNode.CreateNode(param.OverrtrideWithDocType));
            }

            return root.OuterHtml;
        }

        /// <summary>
        /// SelectNodes gives null when nothing matches; this turns that into an empty array, so
        /// callers can loop without a null check.
        /// </summary>
        private static HtmlNode[] nodes(HtmlNode root, string xpath)
        {
            var found = root.SelectNodes(xpath);
            return found == null ? new HtmlNode[0] : found.ToArray();
        }
    }
}
