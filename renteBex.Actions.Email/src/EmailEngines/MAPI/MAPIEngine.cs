/*
 * Sends mail through Simple MAPI. SendMessage logs on and resolves each To, CC and BCC address
 * with MAPIResolveName. It copies the resolved recipients and attachment descriptors into
 * unmanaged arrays referenced by a MapiMessage and hands it to MAPISendMail, showing the mail
 * client's dialog unless silent is set. Unmanaged memory is released in the inner finally and the
 * session is logged off in the outer one, whatever the outcome. Failures surface as
 * EmailEngineException, with other exceptions wrapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.IO;
using Redemption;

namespace EmailEngines.MAPI
{
    class MAPIEngine : IEmailEngine
    {
        public string Name
        {
            get
            {
                return "MAPI";
            }
        }

        public bool IsHtmlBody
        {
            get;
            set;
        }

        public IntPtr HwndParent
        {
            get;
            set;
        }

        public bool WaitForOutlook {
            get;
            set;
            }

        [DllImport("MAPI32.DLL")]
        private static extern uint MAPILogoff(IntPtr lhSession, IntPtr ulUIParam, uint flFlags, uint ulReserved);
        public void SendMessage(bool silent, string from, string[] to, string[] cc, string[] bcc, string subject, string body, string[] attachments, string[] attDisplayNames)
        {
            List<IntPtr> MapiRecipientHandle = new List<IntPtr>();
            List<IntPtr> MapiFileDescHandle = new List<IntPtr>();
            List<IntPtr> MapiAllocatedRecipients = new List<IntPtr>();

            IntPtr session = IntPtr.Zero;
            uint hWndParent = (uint)HwndParent;

            try
            {
                // MAPI_LOGON_UI | MAPI_NEW_SESSION
                int res = MAPI.MAPILogon(hWndParent, null, null, 3, 0, out session);
                // A non-zero result is a MAPI error code, formatted into the exception message.
                if (res != 0)
                {
                    throw new EmailEngineException(String.Format(renteBex.Actions.Email.Properties.Resources.strFmtFailedToSendMail, res));
                }


                MapiMessage message = new MapiMessage();
                message.lpszNoteText = body;
                message.lpszSubject = subject;

                try
                {
                    //Prepare recipients
                    int recipientCount = 0;
                    if (to != null)
                    {
                        recipientCount += to.Length;
                    }

                    if (cc != null)
                    {
                        recipientCount += cc.Length;
                    }

                    if (bcc != null)
                    {
                        recipientCount += bcc.Length;
                    }

                    // This first holds the number of requested addresses, used to size the buffer;
                    // it is reset below to the number actually resolved.
                    message.nRecipCount = (uint)recipientCount;

                    uint ret;
                    if (message.nRecipCount > 0)
                    {
                        int size = Marshal.SizeOf(typeof(MapiRecipient));
                        // One block holds all recipients back to back, size bytes apart, and ptr
                        // walks through it.
                        message.lpRecips = Marshal.AllocHGlobal(size * recipientCount);
                        int ptr = (int)message.lpRecips;

                        int i = 1;
                        // i is 1 for the to list, 2 for cc and 3 for bcc, matching Simple MAPI's
                        // MAPI_TO, MAPI_CC and MAPI_BCC. It advances even when a list is null, so
                        // the classes stay aligned.
                        foreach (string[] recipients in new string[][] { to, cc, bcc })
                        {
                            if (recipients != null)
                            {
                                foreach (string recipient in recipients)
                                {
                                    IntPtr t;
                                    // A name that fails to resolve is skipped without error, so
                                    // three addresses with one unknown fill two slots and
                                    // nRecipCount becomes 2. The buffer MAPI returns is kept for
                                    // MAPIFreeBuffer, and its structure is copied into the block
                                    // with the class overwritten.
                                    if (MAPI.MAPIResolveName(session, hWndParent, recipient, silent ? 0 : MAPI.MAPI_DIALOG, 0, out t) == MAPI.SUCCESS_SUCCESS)
                                    {
                                        MapiAllocatedRecipients.Add(t);
                                        MapiRecipient rec = (MapiRecipient)Marshal.PtrToStructure(t, typeof(MapiRecipient));


                                        rec.ulRecipClass = (uint)i;

                                        Marshal.StructureToPtr(rec, (IntPtr)ptr, false);
                                        MapiRecipientHandle.Add((IntPtr)ptr);
                                        ptr += size;
                                    }
                                }

                            }

                            i++;
                        }

                        message.nRecipCount = (uint)MapiRecipientHandle.Count;
                    }
                    message.nFileCount = (uint)(attachments != null ? attachments.Length : 0);
                    if (message.nFileCount > 0)
                    {
                        int size = Marshal.SizeOf(typeof(MapiFileDesc));
                        message.lpFileDesc = Marshal.AllocHGlobal(size * (attachments.Length));
                        int ptr = (int)message.lpFileDesc;

                        int index = 0;

                        foreach (string attachment in attachments)
                        {
                            MapiFileDesc fileDesc = new MapiFileDesc();

                            fileDesc.lpszFileName = System.IO.Path.GetFileName(attachment);
                            // Display names apply only when their count equals the attachment
                            // count, taken in order. Otherwise the file name is shown, so
                            // "C:\docs\report.pdf" appears as "report.pdf".
                            if (attDisplayNames != null && attDisplayNames.Length == attachments.Length)
                            {
                                fileDesc.lpszFileName = attDisplayNames[index++];
                            }
                            fileDesc.lpszPathName = attachment;
                            // -1 tells MAPI not to place the attachment at a position in the body
                            // text.
                            fileDesc.nPosition = unchecked((uint)-1);

                            Marshal.StructureToPtr(fileDesc, (IntPtr)ptr, false);
                            MapiFileDescHandle.Add((IntPtr)ptr);
                            ptr += size;
                        }
                    }


                    // This checks the requested count, not the resolved one. In silent mode no
                    // addresses means an exception; with the dialog the user can still add
                    // recipients, so sending goes on.
                    if (recipientCount == 0)
                    {
                        if (silent)
                        {
                            throw new EmailEngineException(renteBex.Actions.Email.Properties.Resources.strRecipientMissing);
                        }
                    }

                    ret = MAPI.MAPISendMail(session, hWndParent,
                        ref message,
                        silent ? 0 : MAPI.MAPI_DIALOG, 0);

                    if (ret != 0)
                    {
                        throw new EmailEngineException(String.Format(renteBex.Actions.Email.Properties.Resources.strFmtFailedToSendMail1, ret));

                    }
                }
                finally
                {
                    // DestroyStructure frees the strings StructureToPtr allocated inside each
                    // copied entry. The blocks holding those entries are freed next, and the
                    // buffers from MAPIResolveName last.
                    foreach (IntPtr recHandle in MapiRecipientHandle)
                    {
                        Marshal.DestroyStructure(recHandle, typeof(MapiRecipient));
                    }

                    foreach (IntPtr fileHandle in MapiFileDescHandle)
                    {
                        Marshal.DestroyStructure(fileHandle, typeof(MapiFileDesc));
                    }

                    if (message.lpRecips != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(message.lpRecips);
                    }

                    if (message.lpFileDesc != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(message.lpFileDesc);
                    }


                    foreach (IntPtr resolvedRecipient in MapiAllocatedRecipients)
                    {
                        MAPI.MAPIFreeBuffer(resolvedRecipient);
                    }
                }
            }
            catch (EmailEngineException emailEngineException)
            {
                // Engine exceptions pass through as they are, while any other exception is wrapped
                // with a generic message.
                throw emailEngineException;
            }
            catch (Exception exception)
            {
                throw new EmailEngineException(renteBex.Actions.Email.Properties.Resources.strFailedToSendMail, exception);
            }
            finally
            {
                // Logs off only when logon produced a session handle.
                if (session != IntPtr.Zero)
                {
                    MAPILogoff(session, HwndParent, 0, 0);
                }
            }
        }
    }
}
