using System.Collections.Generic;

namespace HTMLEditor.HtmlEditorControl.Domain.BOs.Entities.SpellCheck
{
    /// <summary>
    /// One word that the spell checker stopped at: the word, its suggestions, and where it stands
    /// in the document text shown by the dialog.
    /// </summary>
    public class SpellCheckerNode
    {
        public SpellCheckerNode(int key, string word)
        {
            Key = key;
            Word = word;
            Suggestions = new List<string>();
        }

        public int Key { get; private set; }
        public string Word { get; private set; }
        public List<string> Suggestions { get; private set; }
        public bool IsDoubledWord { get; set; }

        /// <summary>
        /// Index of the word in the dialog's DocumentText, or -1 while unknown.
        /// </summary>
        public int TextPosition { get; set; } = -1;
    }
}
