using System.Windows.Forms;
using HTMLEditor.HtmlEditorControl.Domain.BOs.Entities;
using HTMLEditor.HtmlEditorControl.Domain.Dialogs;

namespace HTMLEditor.WinHTMLEditor.WinForm.Dialogs
{
    // The editor's property and insert dialogs, as DialogService builds them. Nothing in this
    // build opens them or reads their settings.

    public class TablePropertiesDialog : Form, ITableDialog
    {
        private readonly ITableCellDialog _tableCellDialog;

        public TablePropertiesDialog(ITableCellDialog tableCellDialog)
        {
            _tableCellDialog = tableCellDialog;
            Text = "Table Properties";
        }

        /// <summary>
        /// The dialog holds no cell settings of its own, so the cell keeps its values.
        /// </summary>
        public void UpdateElement(TableCellElement cellElement)
        {
        }
    }

    public class TableCellPropertiesDialog : Form, ITableCellDialog
    {
        public TableCellPropertiesDialog()
        {
            Text = "Cell Properties";
        }
    }

    public class ImageDialog : Form, IImageDialog
    {
        public ImageDialog()
        {
            Text = "Image";
        }
    }

    public class SymbolDialog : Form, ISymbolDialog
    {
        public SymbolDialog()
        {
            Text = "Symbol";
        }
    }

    public class SearchWindow : Form, ISearchDialog
    {
        public SearchWindow()
        {
            Text = "Find";
        }
    }

    public class YouTubeVideoInsertDialog : Form, IYouTubeVideoInsertDialog
    {
        public YouTubeVideoInsertDialog()
        {
            Text = "Insert Video";
        }
    }

    public class HyperLinkDialog : Form, IHyperlinkDialog
    {
        public HyperLinkDialog()
        {
            Text = "Hyperlink";
        }
    }
}
