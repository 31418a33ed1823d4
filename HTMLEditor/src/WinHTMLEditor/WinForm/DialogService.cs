/*
 * Hands the editor its dialogs, creating each one on the first read of its property and caching it
 * in a backing field so later reads return the same instance. Each setter can swap in another
 * implementation, and setting null makes the next read build a fresh default. Only the spell
 * checker dialog depends on the editor member passed to the constructor. The table dialog is built
 * around the cached table cell dialog, so the two share one cell dialog instance.
 */
using System;
using HTMLEditor.HtmlEditorControl.Domain.BOs;
using HTMLEditor.HtmlEditorControl.Domain.BOs.DTOs;
using HTMLEditor.HtmlEditorControl.Domain.BOs.UserOptions;
using HTMLEditor.HtmlEditorControl.Domain.Dialogs;
using HTMLEditor.HtmlEditorControl.Domain.Services;
using HTMLEditor.WinHTMLEditor.WinForm.Dialogs;
using HTMLEditor.WinHTMLEditor.WinForm.Dialogs.StyleBuilder;

namespace HTMLEditor.WinHTMLEditor.WinForm
{
    public class DialogService : IDialogService, IDisposable
    {
        private IImageDialog _imageDialog;
        private IHyperlinkDialog _hyperlinkDialog;
        private IStyleBuilderDialog _styleBuilderDialog;
        private ISpellCheckerDialog _spellCheckerDialog;
        private ISymbolDialog _symbolDialog;
        private ITableDialog _tableDialog;
        private ITableCellDialog _tableCellDialog;
        private ISearchDialog _searchDialog;
        private IYouTubeVideoInsertDialog _youTubeVideoInsertDialog;
        /// <summary>
        /// Supplied once in the constructor and read only when the spell checker dialog is first
        /// built, to fetch its options.
        /// </summary>
        private readonly EditorLimitedMembers _editorMember;

        public DialogService(EditorLimitedMembers member)
        {
            _editorMember = member;
        }

        public ISpellCheckerDialog SpellCheckerDialog
        {
            get
            {
                // The options are read from the SpellCheckerOption flag only when this dialog is
                // first created. A dialog assigned through the setter keeps whatever options it
                // already has.
                return _spellCheckerDialog ?? (_spellCheckerDialog = new SpellCheckerDialog
                {
                    Options = (ISpellCheckerOption)_editorMember.FlagValueGetterMethod(AppFlags.SpellCheckerOption),

                }
                );
            }
            // Assigning null clears the cache, so the next get builds a new dialog with freshly
            // read options.
            set { _spellCheckerDialog = value; }
        }

        public ITableDialog TableDialog
        {
            // Going through the TableCellDialog property creates the cell dialog first if needed
            // and passes that cached instance in. A cell dialog set after this point does not
            // reach a table dialog that already exists.
            get { return _tableDialog ?? (_tableDialog = new TablePropertiesDialog(TableCellDialog)); }
            set { _tableDialog = value; }
        }
        public ITableCellDialog TableCellDialog
        {
            get
            {
                return _tableCellDialog ?? (_tableCellDialog = new TableCellPropertiesDialog());
            }
            set { _tableCellDialog = value; }
        }
        public IImageDialog ImageDialog
        {
            get { return _imageDialog ?? (_imageDialog = new ImageDialog()); }
            set { _imageDialog = value; }
        }

        public ISymbolDialog SymbolDialog
        {
            get { return _symbolDialog ?? (_symbolDialog = new SymbolDialog()); }
            set { _symbolDialog = value; }
        }

        public ISearchDialog SearchDialog
        {
            get { return _searchDialog ?? (_searchDialog = new SearchWindow()); }
            set { _searchDialog = value; }
        }

        public IYouTubeVideoInsertDialog YouTubeVideoInsertDialog
        {
            get { return _youTubeVideoInsertDialog ?? (_youTubeVideoInsertDialog = new YouTubeVideoInsertDialog()); }
            set { _youTubeVideoInsertDialog = value; }
        }

        public IHyperlinkDialog HyperlinkDialog
        {
            get { return _hyperlinkDialog ?? (_hyperlinkDialog = new HyperLinkDialog()); }
            set { _hyperlinkDialog = value; }
        }

        public IStyleBuilderDialog StyleBuilderDialog
        {
            get { return _styleBuilderDialog ?? (_styleBuilderDialog = new WinStyleBuilder()); }
            set { _styleBuilderDialog = value; }
        }

        public void Dispose()
        {
        }
    }
}
