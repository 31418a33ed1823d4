using System;
using mshtml;

namespace HTMLEditor.HtmlEditorControl.Domain.BOs.Entities.SpellCheck
{
    public enum SpellingActionType
    {
        Ignore,
        IgnoreAll,
        AddToDictionary,
        Replace,
        ReplaceAll,
        Delete
    }

    /// <summary>
    /// What the user chose in the spell-check dialog for the current word.
    /// </summary>
    public class SpellingActionEventArgs : EventArgs
    {
        public SpellingActionEventArgs(SpellingActionType action, SpellCheckerNode node, IHTMLTxtRange currentWordRange)
        {
            Action = action;
            Node = node;
            CurrentWordRange = currentWordRange;
        }

        public SpellingActionType Action { get; private set; }
        public SpellCheckerNode Node { get; private set; }
        public IHTMLTxtRange CurrentWordRange { get; private set; }
    }

    /// <summary>
    /// A Replace or ReplaceAll action, with the word to put in place of the current one.
    /// </summary>
    public class ReplaceActionEventArgs : SpellingActionEventArgs
    {
        public ReplaceActionEventArgs(SpellingActionType action, SpellCheckerNode node, IHTMLTxtRange currentWordRange, string replacementWord)
            : base(action, node, currentWordRange)
        {
            ReplacementWord = replacementWord;
        }

        public string ReplacementWord { get; private set; }
    }
}
