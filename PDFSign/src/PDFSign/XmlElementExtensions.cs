using System.Xml;

namespace PDFSign
{
    /// <summary>
    /// The profile attribute helpers of PDFSign, called on the element.
    /// </summary>
    internal static class XmlElementExtensions
    {
        internal static void AddAttribute(this XmlElement el, string name, string value)
        {
            PDFSign.AddAttribute(el, name, value);
        }

        internal static string GetAttributeValue(this XmlElement el, string name, string def = "")
        {
            return PDFSign.GetAttributeValue(el, name, def);
        }
    }
}
