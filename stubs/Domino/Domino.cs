// Stands in for Domino, the COM interop of the Lotus Notes/Domino client. Only the members the
// e-mail action's Notes engine calls are declared. Notes can't run here, so the session behaves as
// on a machine without Notes: creating it fails with the COM "class not registered" error.
using System.Runtime.InteropServices;

namespace Domino
{
	public enum EMBED_TYPE
	{
		EMBED_ATTACHMENT
	}

	public class NotesSessionClass
	{
		private static COMException NotRegistered()
		{
			return new COMException("Lotus Notes is not installed: class not registered.", unchecked((int)0x80040154));
		}

		public NotesSessionClass()
		{
			throw NotRegistered();
		}

		public void Initialize(string Password)
		{
			throw NotRegistered();
		}

		public NotesDatabase GetDatabase(string Server, string Dbfile, bool CreateOnFail)
		{
			throw NotRegistered();
		}
	}

	public interface NotesDatabase
	{
		bool IsOpen { get; }
		bool Open();
		NotesDocument CreateDocument();
	}

	public interface NotesDocument
	{
		bool SaveMessageOnSend { get; set; }
		object ReplaceItemValue(string ItemName, object Value);
		object GetItemValue(string ItemName);
		NotesRichTextItem CreateRichTextItem(string ItemName);
		void Send(bool AttachForm, ref object Recipients);
		bool Save(bool Force, bool CreateResponse, bool MarkRead);
	}

	public interface NotesRichTextItem
	{
		object AppendText(string Text);
		EmbeddedObject EmbedObject(EMBED_TYPE Type, string Class, string Source, string Name);
	}

	public interface EmbeddedObject
	{
	}
}
