/*
 * Window owner whose handle is whatever window is in the foreground each time Handle is read;
 * message boxes use it as their owner.
 */
using System;

namespace eDocPluginPdfSign
{
    class ForeWnd : System.Windows.Forms.IWin32Window
    {
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        #region IWin32Window Members
        public IntPtr Handle
        {
            get
            {
                return GetForegroundWindow();
            }
        }

        #endregion
    }
}
