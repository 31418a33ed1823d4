/*
 * Base for objects that serialize themselves as XML. Subclasses implement ReadFromXml and
 * WriteToXml, and the helpers here give them writers and documents for strings and files.
 */
namespace NETCommon.DataAccessLayer
{
	public abstract class XmlDataObject:System.MarshalByRefObject,IXmlDataObject
		{
		public abstract void  ReadFromXml(System.Xml.XmlElement el);
		public abstract void  WriteToXml(System.Xml.XmlWriter writer, bool writeElement);
		public virtual string  ToXml(System.Xml.ConformanceLevel confLevel, bool omitXmlDecl)
			{
			System.Text.StringBuilder _Buf = new System.Text.StringBuilder();
			// The writer buffers its output, so _Buf is read only after Flush and Close.
			System.Xml.XmlWriter _XML = System.Xml.XmlWriter.Create(_Buf, CreateXmlSettings(confLevel, omitXmlDecl));
			WriteToXml(_XML, true);
			_XML.Flush();
			_XML.Close();
			return _Buf.ToString();
			}
		public virtual void  ToFile(string filePath)
			{
			// Uses Document conformance and keeps the XML declaration; the file is created or
			// overwritten.
			System.Xml.XmlWriter _XML = System.Xml.XmlWriter.Create(filePath, CreateXmlSettings(System.Xml.ConformanceLevel.Document, false));
			WriteToXml(_XML, true);
			_XML.Flush();
			_XML.Close();
			}
		public virtual void  FromXml(string xml)
			{
			System.Xml.XmlDocument _Document = new System.Xml.XmlDocument();
			_Document.LoadXml(xml);
			// Only the root element is passed on, so nodes outside it are not read.
			ReadFromXml(_Document.DocumentElement);
			}
		public virtual void  FromFile(string filePath)
			{
			System.Xml.XmlDocument _Document = new System.Xml.XmlDocument();
			_Document.Load(filePath);
			ReadFromXml(_Document.DocumentElement);
			}
		protected virtual System.Xml.XmlWriterSettings CreateXmlSettings(System.Xml.ConformanceLevel confLevel, bool omitXmlDecl)
			{
			// CloseOutput makes Close also close the stream or file the writer writes to.
			System.Xml.XmlWriterSettings _Settings = new System.Xml.XmlWriterSettings();
			_Settings.ConformanceLevel = confLevel;
			_Settings.OmitXmlDeclaration = omitXmlDecl;
			_Settings.Indent = true;
			_Settings.CloseOutput = true;
			return _Settings;
			}
	}
}
