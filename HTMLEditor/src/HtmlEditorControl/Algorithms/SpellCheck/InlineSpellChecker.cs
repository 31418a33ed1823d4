using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using HTMLEditor.HtmlEditorControl.Domain.BOs.Entities.SpellCheck;
using HTMLEditor.HtmlEditorControl.Domain.BOs.UserOptions;
using HTMLEditor.HtmlEditorControl.FrameworkExtensions;
using mshtml;

namespace HTMLEditor.HtmlEditorControl.Algorithms.SpellCheck
{
    /// <summary>
    /// Marks every misspelt word of the document in place, with a span that underlines it, and
    /// goes on without waiting. HtmlDOMLib's FilterForInlineSpellCheck removes the spans from the
    /// output.
    /// </summary>
    internal sealed class InlineSpellChecker : SpellCheckerBase
    {
        private readonly string _underlineStyle;

        public InlineSpellChecker(WebBrowser editor, SpellCheckerCore spellCheckerCore, ISpellCheckerOption options, string curlyUnderlineImageFilePath = null)
            : base(editor, spellCheckerCore, options)
        {
            _underlineStyle = string.IsNullOrEmpty(curlyUnderlineImageFilePath)
                ? "text-decoration: underline wavy red"
                : "background: url('" + curlyUnderlineImageFilePath.Replace('\\', '/') + "') repeat-x bottom";
        }

        protected override SpellCheckerNode GetNode(IHTMLElement htmlElement)
        {
            return null;
        }

        protected override void OnNextMisspelledWordFound(SpellCheckerNode node, IHTMLTxtRange currentWordRange)
        {
            base.OnNextMisspelledWordFound(node, currentWordRange);

            var parent = currentWordRange.parentElement();
            if (parent != null && parent.className == HtmlDOMLib.MisspeltWordClass)
                return;
            currentWordRange.pasteHTML("<span class=\"" + HtmlDOMLib.MisspeltWordClass + "\" style=\"" + _underlineStyle + "\">" + WebUtility.HtmlEncode(node.Word) + "</span>");
        }

        /// <summary>
        /// Removes the marking from every occurrence of the word (after it was ignored, added or
        /// replaced everywhere).
        /// </summary>
        public void RevertAllOccurenciesOfWord(string word)
        {
            var document = DomDocument;
            if (document == null || document.body == null)
                return;

            var marked = new Regex("<span[^>]*\\b" + HtmlDOMLib.MisspeltWordClass + "\\b[^>]*>\\s*(" + Regex.Escape(WebUtility.HtmlEncode(word)) + ")\\s*</span>", RegexOptions.IgnoreCase);
            string html = document.body.innerHTML;
            string reverted = marked.Replace(html, "$1");
            if (reverted != html)
                document.body.innerHTML = reverted;
        }
    }
}
