using HTMLEditor.HtmlEditorControl.Domain.BOs.Entities.SpellCheck;
using mshtml;

namespace HTMLEditor.HtmlEditorControl.Algorithms.SpellCheck
{
    /// <summary>
    /// What the checking loop does after a word has been handled.
    /// </summary>
    internal enum SpellCheckControlAction
    {
        Continue,
        SkipWord,
        Break
    }

    /// <summary>
    /// The word and its range, carried to the UI thread to update the spell-check dialog.
    /// </summary>
    internal class UpdateSpellCheckerDialogArgs
    {
        public UpdateSpellCheckerDialogArgs(SpellCheckerNode node, IHTMLTxtRange currentWordRange)
        {
            Node = node;
            CurrentWordRange = currentWordRange;
        }

        public SpellCheckerNode Node { get; private set; }
        public IHTMLTxtRange CurrentWordRange { get; private set; }
    }
}
