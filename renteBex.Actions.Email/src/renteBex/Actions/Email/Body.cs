/*
 * Reads and writes an email action's body and signature settings as XML but stores none of the
 * values itself, since every property reads or writes the shared SettingsControl. Signature reuses
 * Body's read and write logic. Because TemplateText and TemplateHtml are virtual, that same code
 * reaches the signature fields instead of the message fields. IsHtml and Encoding are not
 * overridden, so a body and a signature on one control share them.
 */
using System.Xml;
using NETCommon.DataAccessLayer;
using System.Windows.Forms;
using System.Drawing.Design;

namespace renteBex.Actions.Email
{
	public class Body : XmlDataObject
	{
		/// <summary>
		/// Left null by the parameterless constructors, so it must be set before any property,
		/// ReadFromXml or WriteToXml is used.
		/// </summary>
		internal SettingsControl SettingsControl;

		public bool IsHtml
		{
			get { return SettingsControl.IsHtml; }
			set { SettingsControl.IsHtml = value; }
		}

		public string Encoding
		{
			get { return SettingsControl.GetEncoding(); }
			set { SettingsControl.SetEncoding(value); }
		}

		public Body()
		{
		}

		public override void ReadFromXml(XmlElement el)
		{
			ElementRW e = new ElementRW(el);
			// Any format other than "html", including a missing one, reads as plain text.
			IsHtml = e.GetString("format") == "html";
			TemplateText = e.GetString("template");
			TemplateHtml = e.GetString("template-html");
			Encoding = e.GetString("encoding", "UTF8");
		}

		public override void WriteToXml(XmlWriter writer, bool writeElement)
		{
			// An empty name writes the fields into the caller's open element, which is how
			// Signature nests them in "signature".
			using (ElementRW e = new ElementRW(writer, writeElement ? "body" : ""))
			{
				e.WriteString("format", IsHtml ? "html" : "text");
				e.WriteString("encoding", Encoding);
				e.WriteString("template", TemplateText);
				e.WriteString("template-html", TemplateHtml);
			}
		}

		#region Body
		internal Body(SettingsControl settingsControl)
		{
			SettingsControl = settingsControl;
			// These go through the property setters, and TemplateText is virtual, so in a
			// Signature this clears the signature text, not the message text.
			IsHtml = false;
			TemplateText = "";
		}

		public virtual string TemplateText
		{
			get { return SettingsControl.MessageText; }
			set { SettingsControl.MessageText = value; }
		}

		public virtual string TemplateHtml
		{
			get { return SettingsControl.MessageHtml; }
			set { SettingsControl.MessageHtml = value; }
		}
		#endregion

	}

	public class Signature : Body
	{
		public bool Enabled
		{
			get { return SettingsControl.SignatureEnabled; }
			set { SettingsControl.SignatureEnabled = value; }
		}

		public Signature()
		{
		}

		public override void ReadFromXml(XmlElement el)
		{
			base.ReadFromXml(el);

			ElementRW e = new ElementRW(el);
			Enabled = e.GetBool("enabled");
		}

		public override void WriteToXml(XmlWriter writer, bool writeElement)
		{
			using (ElementRW e = new ElementRW(writer, writeElement ? "signature" : ""))
			{
				e.WriteBool("enabled", Enabled);
				base.WriteToXml(writer, false);
			}
		}

		#region Signature
		internal Signature(SettingsControl settings)
			: base(settings)
		{
			Enabled = false;
		}

		public override string TemplateText
		{
			get { return SettingsControl.SignatureText; }
			set { SettingsControl.SignatureText = value; }
		}

		public override string TemplateHtml
		{
			get { return SettingsControl.SignatureHtml; }
			set { SettingsControl.SignatureHtml = value; }
		}
		#endregion

	}

}
