namespace NETCommon.DataAccessLayer
{
	public enum DataPropertyType
	{
		String,
		Text,
		Check
	}

	/// <summary>
	/// One grid column: the item property it shows, its header and width, and how it is shown
	/// (Check as a check box, String and Text as text).
	/// </summary>
	public class XmlDataObjectViewColumn
	{
		public XmlDataObjectViewColumn(string propertyName, string header, int width, DataPropertyType type)
		{
			PropertyName = propertyName;
			Header = header;
			Width = width;
			Type = type;
		}

		public string PropertyName { get; private set; }
		public string Header { get; private set; }
		public int Width { get; private set; }
		public DataPropertyType Type { get; private set; }
	}

	public class XmlDataObjectView
	{
		public XmlDataObjectView(params XmlDataObjectViewColumn[] columns)
		{
			Columns = columns ?? new XmlDataObjectViewColumn[0];
		}

		public XmlDataObjectViewColumn[] Columns { get; private set; }
	}

	/// <summary>
	/// A collection that tells BasicDbGrid its columns.
	/// </summary>
	public interface IXmlDataObjectViewSource
	{
		XmlDataObjectView View { get; }
	}
}
