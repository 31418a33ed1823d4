using System;
using System.Windows.Forms;
using mshtml;
// ReSharper disable LocalizableElement

#pragma warning disable 649


namespace HTMLEditor.WinHTMLEditor.WinForm
{
    /// <summary>
    /// Main class for this Html Editor control.
    /// </summary>
    public partial class WinFormHtmlEditor : UserControl
    {
        #region Fields

        /// <summary>
        /// Interface identifier of IMarkupContainer2, read from its COM interop type once for the
        /// whole process.
        /// </summary>
        private static Guid _markupContainer2Guid = typeof (IMarkupContainer2).GUID;

        #endregion
    }
}
