// Stands in for the Vintasoft imaging SDK: namespaces that the callers import but take no type from.
// Each holds an internal marker so that it exists in the assembly.
namespace Vintasoft.Imaging.Annotation.Comments { internal class NamespaceMarker { } }
namespace Vintasoft.Imaging.Codecs.Compression { internal class NamespaceMarker { } }
namespace Vintasoft.Imaging.ImageProcessing.Transforms { internal class NamespaceMarker { } }
namespace Vintasoft.Imaging.MathOperations { internal class NamespaceMarker { } }
namespace Vintasoft.Imaging.Pdf.Annotations.ExportFields { internal class NamespaceMarker { } }
namespace Vintasoft.Imaging.Pdf.Drawing.Displayable { internal class NamespaceMarker { } }
namespace Vintasoft.Imaging.Pdf.Drawing.Displayable.Wpf { internal class NamespaceMarker { } }
namespace Vintasoft.Imaging.Pdf.Drawing.DisplayableObjects { internal class NamespaceMarker { } }
namespace Vintasoft.Imaging.Pdf.Drawing.DisplayableObjects.Serializable { internal class NamespaceMarker { } }
namespace Vintasoft.Imaging.Pdf.PdfFonts { internal class NamespaceMarker { } }
namespace Vintasoft.Imaging.Pdf.Security.Cms { internal class NamespaceMarker { } }
namespace Vintasoft.Imaging.Pdf.Tree.Actions { internal class NamespaceMarker { } }
namespace Vintasoft.Imaging.Pdf.Tree.Content { internal class NamespaceMarker { } }
namespace Vintasoft.Imaging.Pdf.Tree.Content.Text { internal class NamespaceMarker { } }
namespace Vintasoft.Imaging.Pdf.Tree.DigitalSignatures { internal class NamespaceMarker { } }
namespace Vintasoft.Imaging.Pdf.Tree.Filters { internal class NamespaceMarker { } }
namespace Vintasoft.Imaging.Pdf.Tree.InteractiveForms { internal class NamespaceMarker { } }
namespace Vintasoft.Imaging.Pdf.Tree.Transcoders { internal class NamespaceMarker { } }
namespace Vintasoft.Imaging.Pdf.UI.InteractiveForms { internal class NamespaceMarker { } }
namespace Vintasoft.Imaging.Pdf.UI.TextMarkup { internal class NamespaceMarker { } }
namespace Vintasoft.Imaging.Pdf.Writer { internal class NamespaceMarker { } }
namespace Vintasoft.Imaging.Text { internal class NamespaceMarker { } }
