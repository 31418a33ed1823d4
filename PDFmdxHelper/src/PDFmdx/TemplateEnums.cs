/*
 * Declares a three-value placement enum and an internal three-kind column type enum.
 */
namespace PDFmdx
{
    public enum TemplatePosition { near, center, far };
    internal enum colType { text, number, date };
}
