/*
 * Objects implementing this read themselves from an XmlElement and write to an XmlWriter.
 */
using System.Xml;

namespace NETCommon.DataAccessLayer
{
    public interface IXmlDataObject
    {
        void ReadFromXml(XmlElement el);
        void WriteToXml(XmlWriter writer, bool writeElement);
    }
}
