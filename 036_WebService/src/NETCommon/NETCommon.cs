using System.Windows.Forms;

namespace NETCommon
{
    public enum FileFolderBrowserExtensionType
    {
        OpenFile,
        SaveFile,
        BrowseFolder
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
