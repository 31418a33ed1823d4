using System.Windows.Forms;
using HTMLEditor.HtmlEditorControl.Domain.Dialogs;

namespace HTMLEditor.WinHTMLEditor.WinForm.Dialogs.StyleBuilder
{
    /// <summary>
    /// The style builder dialog, as DialogService builds it. Nothing in this build opens it.
    /// </summary>
    public class WinStyleBuilder : Form, IStyleBuilderDialog
    {
        public WinStyleBuilder()
        {
            Text = "Style Builder";
        }
    }
}
