using System;
using System.ComponentModel;
using System.Windows.Forms;
using HTMLEditor.HtmlEditorControl.Domain.BOs;
using HTMLEditor.HtmlEditorControl.Domain.BOs.UserOptions;
using HTMLEditor.HtmlEditorControl.Domain.Dialogs;
using HTMLEditor.WinHTMLEditor.WinForm;

namespace HTMLEditor.HtmlEditorControl.Algorithms.SpellCheck
{
    /// <summary>
    /// Runs the editor's spell checks with its current options. The word list is read on the
    /// first check.
    /// </summary>
    internal class SpellCheckerService : Component
    {
        private readonly EditorLimitedMembers _editorMembers;
        private readonly ISpellCheckerDialog _spellCheckerDialog;
        private readonly InlineSpellChecker _inlineSpellChecker;
        private SpellCheckerCore _spellCheckerCore;

        /// <summary>
        /// A null dialog uses the editor's default spell-check dialog; a null inline checker means
        /// no inline marking to keep in step.
        /// </summary>
        public SpellCheckerService(IContainer container, EditorLimitedMembers editorMembers, ISpellCheckerDialog spellCheckerDialog, InlineSpellChecker inlineSpellChecker)
        {
            if (container != null)
                container.Add(this);
            _editorMembers = editorMembers;
            _spellCheckerDialog = spellCheckerDialog;
            _inlineSpellChecker = inlineSpellChecker;
        }

        public event EventHandler<SpellCheckCompletedEventArgs> SpellCheckCompleted;

        public SpellCheckerOptions SpellCheckerOptions { get; set; }

        /// <summary>
        /// Checks the editor's document word by word in the spell-check dialog.
        /// </summary>
        public void ShowSpellCheckerDialog(WebBrowser editor)
        {
            if (_spellCheckerCore == null)
                _spellCheckerCore = new SpellCheckerCore(SpellCheckerOptions.DictionaryFile);

            var dialog = _spellCheckerDialog ?? new DialogService(_editorMembers).SpellCheckerDialog;
            using (var checker = new InteractiveSpellChecker(editor, _spellCheckerCore, SpellCheckerOptions, dialog, _inlineSpellChecker))
            {
                checker.SpellCheckCompleted += (sender, e) =>
                {
                    if (SpellCheckCompleted != null)
                        SpellCheckCompleted(this, e);
                };
                checker.SpellCheck();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _inlineSpellChecker != null)
                _inlineSpellChecker.Dispose();
            base.Dispose(disposing);
        }
    }
}
