using System.Xml;
using NETCommon.DataAccessLayer;

namespace renteBex.Actions.Email
{
	public enum RecipientType
	{
		To,
		Cc,
		Bcc,
		From
	}

	/// <summary>
	/// One address of the message. The address may hold variables and may have the form
	/// "Name &lt;address&gt;".
	/// </summary>
	public class Recipient : XmlDataObject
	{
		public string Address { get; set; }
		public RecipientType Type { get; set; }

		public Recipient()
		{
			Address = "";
			Type = RecipientType.To;
		}

		/// <summary>
		/// The name part of "Name &lt;address&gt;", without quotes; empty for a bare address.
		/// </summary>
		public string GetDisplayName()
		{
			int lt = Address.IndexOf('<');
			if (lt <= 0)
				return "";
			return Address.Substring(0, lt).Trim().Trim('"');
		}

		public override void ReadFromXml(XmlElement el)
		{
			ElementRW rw = new ElementRW(el);
			Address = rw.GetString("address");
			Type = (RecipientType)rw.GetInt32("type", 0);
		}

		public override void WriteToXml(XmlWriter writer, bool writeElement)
		{
			using (ElementRW rw = new ElementRW(writer, writeElement ? "recipient" : ""))
			{
				rw.WriteString("address", Address);
				rw.WriteInt32("type", (int)Type);
			}
		}
	}

	/// <summary>
	/// Stored in XML as a "recipients" element holding one "recipient" element per entry.
	/// </summary>
	public class RecipientCollection : XmlDataObjectsEx<Recipient>
	{
		protected override string ElementName
		{
			get { return "recipient"; }
		}

		protected override string CollectionName
		{
			get { return "recipients"; }
		}

		public override Recipient CreateElement()
		{
			return new Recipient();
		}

		/// <summary>
		/// True when at least one To, Cc or Bcc address is given; From alone is no destination.
		/// </summary>
		public bool HasDestination()
		{
			foreach (Recipient rec in this)
				if (rec.Type != RecipientType.From && !string.IsNullOrEmpty(rec.Address))
					return true;
			return false;
		}
	}
}
