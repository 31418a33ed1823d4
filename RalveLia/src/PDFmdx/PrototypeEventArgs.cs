using System;

namespace PDFmdx
{
    /// <summary>
    /// Arguments of PDFmdxEditor.PrototypeSelectedDelegate, raised when a prototype PDF is selected.
    /// </summary>
    public class PrototypeEventArgs : EventArgs
    {
    }
}
