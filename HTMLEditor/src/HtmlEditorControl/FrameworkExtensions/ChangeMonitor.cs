using System;
using HTMLEditor.WinHTMLEditor.WinForm;
using mshtml;

namespace HTMLEditor.HtmlEditorControl.FrameworkExtensions
{
    /// <summary>
    /// Receives the design document's change notices for an editor. While DoNotNotify is set (the
    /// editor moving content between its views), notices are not passed on.
    /// </summary>
    public class ChangeMonitor : IHTMLChangeSink
    {
        public ChangeMonitor(WinFormHtmlEditor editor)
        {
            Editor = editor;
        }

        public WinFormHtmlEditor Editor { get; private set; }

        public bool DoNotNotify { get; set; }

        /// <summary>Raised for each change notice while DoNotNotify is off.</summary>
        public event EventHandler Changed;

        public void Notify()
        {
            if (!DoNotNotify && Changed != null)
                Changed(Editor, EventArgs.Empty);
        }
    }
}
