/*
 * Sends mail through Lotus Notes/Domino COM. SendMessage opens a session with the password from
 * notesSettings, opens the configured database, and creates a document with comma-joined To, CC
 * and BCC, a subject, and a rich-text body carrying file attachments. It then sends or saves the
 * document according to notesSettings.SendingOption. The rich-text item, document and session are
 * released in finally, and exceptions reach the caller unchanged.
 */
using System;
using System.Linq;
using Domino;
using System.Runtime.InteropServices;

using renteBex.Actions.Email;

namespace EmailEngines
{
    class LotusEngine : IEmailEngine
    {
        /// <summary>
        /// Must be assigned before SendMessage, which reads the password, server name, database
        /// file and sending option from it.
        /// </summary>
        internal NotesSettings notesSettings;

        public string Name
        {
            get
            {
                return "Lotus";
            }
        }

        public bool IsHtmlBody
        {
            get;
            set;
        }
        public bool WaitForOutlook
        {
            get;
            set;
        }
        public IntPtr HwndParent
        {
            get;
            set;
        }



        /// <summary>
        /// Joins the entries with sep and trims sep from both ends, so ["a@x","b@y"] with ',' gives
        /// "a@x,b@y" and an empty array gives "".
        /// </summary>
        private string BuildAddresses(string[] addresses, char sep)
        {
            string tmp = "";
            foreach (string address in addresses)
            {
                tmp += address + sep;
            }

            return tmp.Trim(sep);
        }

        public void SendMessage(bool silent, string from, string[] to, string[] cc, string[] bcc, string subject, string bodyText, string[] attachments, string[] attDisplayNames)
        {

            NotesSessionClass _session = null;
            NotesDocument _doc = null;
            NotesDatabase _db = null;
            NotesRichTextItem _bodyRT = null;

            try
            {
                _session = new NotesSessionClass();
                _session.Initialize(notesSettings.Password);

                _db = _session.GetDatabase(notesSettings.ServerName, notesSettings.DatabaseFile, false);

                if (!_db.IsOpen)
                {
                    _db.Open();
                }

                _doc = _db.CreateDocument() as NotesDocument;

                char csep = ',';

                string tos = BuildAddresses(to, csep);

                string ccs = BuildAddresses(cc, csep);

                string bccs = BuildAddresses(bcc, csep);

                _doc.ReplaceItemValue("SendTo", tos);
                _doc.ReplaceItemValue("CopyTo", ccs);
                _doc.ReplaceItemValue("BlindCopyTo", bccs);
                _doc.ReplaceItemValue("Subject", subject);
                // The body goes in as plain text in the "Body" rich-text item, and attachments are
                // embedded into that same item after the text.
                _bodyRT = _doc.CreateRichTextItem("Body");
                _bodyRT.AppendText(bodyText);

                if (attachments != null && attachments.Length > 0)
                {
                    for (int i = 0; i < attachments.Length; i++)
                    {
                        string att = attachments[i];

                        EmbeddedObject eobject = _bodyRT.EmbedObject(EMBED_TYPE.EMBED_ATTACHMENT, "", att, "");
                    }
                }

                // Send takes the recipients by ref, so the SendTo value just written to the
                // document is read back to pass in.
                object sendTo = _doc.GetItemValue("SendTo");

                // Option 0 sends and keeps a copy. Option 1 saves without force, response or
                // mark-read, and option 2 saves marked as read. Any other value neither sends nor
                // saves.
                switch (this.notesSettings.SendingOption)
                {
                    case 0:
                        _doc.SaveMessageOnSend = true;
                        _doc.Send(false, ref sendTo);
                        break;

                    case 1:
                        _doc.Save(false, false, false);
                        break;

                    case 2:
                        _doc.Save(false, false, true);
                        break;

                }

            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
                // Each release sits in its own try, so one failing release neither stops the
                // others nor replaces the exception being thrown.
                try
                {
                    if (_bodyRT != null)
                        Marshal.FinalReleaseComObject(_bodyRT);
                }
                catch { }

                try
                {
                    if (_doc != null)
                        Marshal.FinalReleaseComObject(_doc);
                }
                catch { }

                try
                {
                    if (_session != null)
                        Marshal.FinalReleaseComObject(_session);
                }
                catch { }
            }

        }
    }
}
