/*
 * Declares a disposable plugin contract with a settable attachment name and options flag, and a
 * call that processes a file path for a native parent window handle.
 */
namespace renteBex.StationeryInterface
{
    using System;

    public interface IOptionsPlugin : IDisposable
    {
        string AttachmentName { get; set; }

        bool AskOptions { get; set; }

        bool Process(string filePath, IntPtr parentWindowHandle);
    }
}
