/*
 * Holds an action's type, read from the "type" value of an XML element; WriteToXml has an empty
 * body, so it writes nothing.
 */
using System;
using System.Xml;
using NETCommon.DataAccessLayer;

namespace renteBex.Actions
{
	/// <summary>
	/// Describes an action.
	/// </summary>
	public class Action : XmlDataObject
	{
		public Action() : base()
		{
			Type = "";
		}

		public string Type { get; set; }


		public override void ReadFromXml(XmlElement el)
		{
			var rw = new ElementRW(el);
			Type = rw.GetString("type");
		}

		public override void WriteToXml(XmlWriter writer, bool writeElement)
		{
		}
	}
}
