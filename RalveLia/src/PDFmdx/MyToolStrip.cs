using System;
using System.Windows.Forms;

namespace PDFmdx
{
    /// <summary>
    /// The editor's tool strip. A click on it while its window is inactive both activates the
    /// window and reaches the button (a plain ToolStrip spends that click on the activation).
    /// </summary>
    internal class MyToolStrip : ToolStrip
    {
        const int WM_MOUSEACTIVATE = 0x21;
        const int MA_ACTIVATE = 1;
        const int MA_ACTIVATEANDEAT = 2;

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_MOUSEACTIVATE && m.Result == (IntPtr)MA_ACTIVATEANDEAT)
            {
                m.Result = (IntPtr)MA_ACTIVATE;
            }
        }
    }
}
