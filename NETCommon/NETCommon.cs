/*
 * Shared enumerations for file and folder dialog kinds, measurement units and image alignment.
 */
using System.Windows.Forms;

namespace NETCommon
{
    public enum FileFolderBrowserExtensionType
    {
        OpenFile,
        SaveFile,
        BrowseFolder,
        File = OpenFile,
        Folder = BrowseFolder,
        Directory = BrowseFolder,
        /// <summary>
        /// Takes value 3, one past Directory, so it differs from every alias above.
        /// </summary>
        FolderModern
    }
    public enum Unit
    {
        Inch,
        Cm,
        Mm
    }
}
namespace NETCommon.UI.Controls
{
    public enum ImageAlignEnum
    {
        Left,
        Right
    }
}
