using System;
using System.Windows.Forms;

namespace HTMLEditor.HtmlEditorControl.Domain.BOs.EditorEventArgs
{
    /// <summary>
    /// The element that was clicked (or pressed) in the browser, with the browser's event data.
    /// </summary>
    public class HtmlElementClickedEventArgs : EventArgs
    {
        public HtmlElementClickedEventArgs(HtmlElement element, HtmlElementEventArgs eventArgs)
        {
            Element = element;
            BrowserEventArgs = eventArgs;
        }

        public HtmlElement Element { get; private set; }
        public HtmlElementEventArgs BrowserEventArgs { get; private set; }
    }
}
