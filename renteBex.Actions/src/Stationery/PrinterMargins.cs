using NETCommon.DataAccessLayer;
using System.Xml;

namespace renteBex.Actions.Stationery
{
	/// <summary>
	/// Adjust the Bl/Bt/Br/Bb for printers.
	/// </summary>
	public class PrinterMargins : XmlDataObject
	{
		/// <summary>
		/// Adjust the Bl/Bt/Br/Bb for printers.
		/// </summary>
		public PrinterMargins() : base()
		{
			// Zero margins with Enabled false mean no adjustment is applied by default.
			Left = Top = Right = Bottom = 0;
			Enabled = false;			
		}
		
		/// <summary>
		/// Adjust the Bl/Bt/Br/Bb for printers.
		/// </summary>
		public float Left {get;set;}
		/// <summary>
		/// Adjust the Bl/Bt/Br/Bb for printers.
		/// </summary>
		public float Top {get;set;}
		/// <summary>
		/// Adjust the Bl/Bt/Br/Bb for printers.
		/// </summary>
		public float Right {get;set;}
		/// <summary>
		/// Adjust the Bl/Bt/Br/Bb for printers.
		/// </summary>
		public float Bottom {get;set;}
		/// <summary>
		/// Returns true if printer margins should be used.
		/// </summary>
		public bool Enabled{get;set;}
		
		/// <summary>
		/// Trivial.
		/// </summary>
		public override void ReadFromXml(XmlElement el)
		{
			var rw = new ElementRW(el);
			Left = rw.GetFloat("left");
			Top = rw.GetFloat("top");
			Right = rw.GetFloat("right");
			Bottom = rw.GetFloat("bottom");
			// Every field is read from the element, so an element written by WriteToXml
			// round-trips all five values.
			Enabled = rw.GetBool("enabled");
		}

		/// <summary>
		/// Trivial.
		/// </summary>
		public override void WriteToXml(XmlWriter writer, bool writeElement)
		{
			// With writeElement false no wrapping "printer-margins" element is written.
			using (ElementRW rw = new ElementRW(writer, writeElement ? "printer-margins" : ""))
			{
				rw.WriteFloat("left", Left);
				rw.WriteFloat("top", Top);
				rw.WriteFloat("right", Right);
				rw.WriteFloat("bottom", Bottom);
				rw.WriteBool("enabled", Enabled);
			}
		}
		
		
	}
}
