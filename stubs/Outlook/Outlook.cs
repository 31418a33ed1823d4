// Stands in for Microsoft.Office.Interop.Outlook, the COM interop of the Microsoft Outlook program.
// Only the members the e-mail action's Outlook engine calls are declared. Outlook can't run here,
// so the application behaves as on a machine without Outlook: creating it fails with the COM
// "class not registered" error.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
	public enum OlItemType
	{
		olMailItem
	}

	public class ApplicationClass
	{
		internal static COMException NotRegistered()
		{
			return new COMException("Outlook is not installed: class not registered.", unchecked((int)0x80040154));
		}

		public ApplicationClass()
		{
			throw NotRegistered();
		}

		public object CreateItem(OlItemType ItemType)
		{
			throw NotRegistered();
		}
	}

	public interface MailItem
	{
		string To { get; set; }
		string CC { get; set; }
		string BCC { get; set; }
		string Subject { get; set; }
		string HTMLBody { get; set; }
		string Body { get; set; }
		Attachments Attachments { get; }
		void Display(object Modal);
	}

	public interface Attachments
	{
		Attachment Add(object Source, object Type, object Position, object DisplayName);
	}

	public interface Attachment
	{
		string DisplayName { get; set; }
	}
}
