/*
 * Keeps an email action's attachments as a collection of Attachment items, each named "attachment"
 * inside "attachments", and describes how they appear in a grid.
 */
using System;
using NETCommon.DataAccessLayer;


namespace renteBex.Actions.Email
{
	public class AttachmentCollection : XmlDataObjectsEx<Attachment>
	{
		public AttachmentCollection()
		{
		}

		protected override string ElementName
		{
			get { return "attachment"; }
		}

		protected override string CollectionName
		{
			get { return "attachments"; }
		}

		public override Attachment CreateElement()
		{
			return new Attachment();
		}



		public override XmlDataObjectView View
		{
			get
			{
				// Each read builds a new view with two 200-wide string columns: display name, then
				// file path.
				return new XmlDataObjectView(
					new[]
					{
						new XmlDataObjectViewColumn("RealDisplayName", renteBex.Actions.Email.Properties.Resources.strAttName, 200, DataPropertyType.String),
						new XmlDataObjectViewColumn("FilePath", renteBex.Actions.Email.Properties.Resources.strAttPath, 200, DataPropertyType.String)
					});
			}
		}
	}
}
