/*
 * Options plugin that shows OptionsDialogForm as a modal dialog over a window handle given by the
 * host. It seeds the dialog with the current attachment name and ask-options flag. It copies them
 * back only when the dialog returns OK.
 */
using System;
using System.Windows.Forms;

using renteBex.StationeryInterface;

namespace SampleStationeryPlugin
{
    [OptionsPluginAttribute]
    public class OptionsPluginSample : IOptionsPlugin
    {
        public string AttachmentName { get; set; } = "";

        public void Dispose()
        {
            
        }


        public bool AskOptions
        {
            get;
            set;
        }

        public bool Process(string filePath, IntPtr parentWindowHandle)
        {
            using (var frm = new OptionsDialogForm())
            {
                frm.TopMost = true;
                frm.AttachmentName = AttachmentName;
                frm.AskOptions = AskOptions;

                // On Cancel or close, both properties keep their old values and false is returned.
                if (frm.ShowDialog(new FW(parentWindowHandle)) != DialogResult.OK)
                    return false;

                AttachmentName = frm.AttachmentName;
                AskOptions = frm.AskOptions;

                return true;
            }
        }
    }

    /// <summary>
    /// Wraps a raw window handle as an IWin32Window so ShowDialog can use it as owner.
    /// </summary>
    class FW : IWin32Window
    {
        public IntPtr Handle { get; private set; }

        public FW(IntPtr windowHandle)
        {
            Handle = windowHandle;
        }
    }
}
