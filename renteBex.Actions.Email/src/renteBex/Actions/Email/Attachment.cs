using System.IO;
using System.Xml;
using NETCommon.DataAccessLayer;

namespace renteBex.Actions.Email
{
	/// <summary>
	/// A file sent with the message. Path and display name may hold variables.
	/// </summary>
	public class Attachment : XmlDataObject
	{
		public string DisplayName { get; set; }
		public string FilePath { get; set; }

		public Attachment()
		{
			DisplayName = FilePath = "";
		}

		/// <summary>
		/// The name the attachments grid shows: the display name, or the file's name when none is
		/// set.
		/// </summary>
		public string RealDisplayName
		{
			get { return string.IsNullOrEmpty(DisplayName) ? Path.GetFileName(FilePath) : DisplayName; }
		}

		public override void ReadFromXml(XmlElement el)
		{
			ElementRW rw = new ElementRW(el);
			DisplayName = rw.GetString("name");
			FilePath = rw.GetString("path");
		}

		public override void WriteToXml(XmlWriter writer, bool writeElement)
		{
			using (ElementRW rw = new ElementRW(writer, writeElement ? "attachment" : ""))
			{
				rw.WriteString("name", DisplayName);
				rw.WriteString("path", FilePath);
			}
		}
	}
}
