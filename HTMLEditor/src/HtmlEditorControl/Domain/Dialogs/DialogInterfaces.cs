using System;
using System.Windows.Forms;
using HTMLEditor.HtmlEditorControl.Domain.BOs.Entities;
using HTMLEditor.HtmlEditorControl.Domain.BOs.Entities.SpellCheck;
using HTMLEditor.HtmlEditorControl.Domain.BOs.UserOptions;
using mshtml;

namespace HTMLEditor.HtmlEditorControl.Domain.Dialogs
{
    /// <summary>
    /// The dialog of the interactive spell check: it shows the text and the current word, and
    /// reports the user's choice through SpellingActionRequested.
    /// </summary>
    public interface ISpellCheckerDialog
    {
        ISpellCheckerOption Options { get; set; }
        bool Visible { get; }
        string DocumentText { get; set; }
        int WordCount { set; }
        event EventHandler DialogLoaded;
        event EventHandler<SpellingActionEventArgs> SpellingActionRequested;
        DialogResult ShowDialog();
        void SetCurrentNode(SpellCheckerNode node, IHTMLTxtRange currentWordRange);
        /// <summary>Closes the dialog; ShowDialog then returns Cancel if canceled, else OK.</summary>
        void Close(bool canceled);
    }

    public interface ITableDialog
    {
        /// <summary>Copies the dialog's cell settings into the cell element.</summary>
        void UpdateElement(TableCellElement cellElement);
    }

    public interface ITableCellDialog
    {
    }

    public interface IImageDialog
    {
    }

    public interface IHyperlinkDialog
    {
    }

    public interface IStyleBuilderDialog
    {
    }

    public interface ISymbolDialog
    {
    }

    public interface ISearchDialog
    {
    }

    public interface IYouTubeVideoInsertDialog
    {
    }
}
