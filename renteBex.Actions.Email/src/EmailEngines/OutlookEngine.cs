/*
 * Sends mail through Outlook automation. SendMessage starts an Outlook Application and creates a
 * MailItem with semicolon-separated To, CC and BCC, a subject, an HTML or plain body chosen by
 * IsHtmlBody, and attachments. It then either sends the item silently through Redemption's
 * SafeMailItem or displays it to the user. Both COM objects are released in finally, and errors
 * reach the caller as EmailEngineException.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Net.Mime;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using renteBex.Actions.Email.Properties;
using System.Xml.Xsl;
using System.Xml.XPath;
using Outlook = Microsoft.Office.Interop.Outlook;
using Redemption;

using renteBex.Actions.Email;

namespace EmailEngines
{
    class OutlookEngine : IEmailEngine
    {
        public void SendMessage(bool silent, string from, string[] to, string[] cc, string[] bcc, string subject, string body, string[] attachments, string[] attDisplayNames)
        {

            Microsoft.Office.Interop.Outlook.ApplicationClass oApp = null;
            Microsoft.Office.Interop.Outlook.MailItem oMsg = null;

            try
            {
                oApp = new Microsoft.Office.Interop.Outlook.ApplicationClass();

                oMsg = oApp.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem) as Microsoft.Office.Interop.Outlook.MailItem;

                bool foundrecipient = false;
                // Each list is joined with ';' and trimmed, so ["a@x","b@y"] gives "a@x;b@y"; a
                // null or empty list leaves its field unset.
                if (to != null && to.Length > 0)
                {
                    string recipients = "";
                    foreach (string recipient in to)
                    {
                        recipients += recipient + ";";
                    }

                    oMsg.To = recipients.Trim(';');
                    foundrecipient = true;
                }

                if (cc != null && cc.Length > 0)
                {
                    string recipients = "";
                    foreach (string recipient in cc)
                    {
                        recipients += recipient + ";";
                    }

                    oMsg.CC = recipients.Trim(';');
                    foundrecipient = true;
                }

                if (bcc != null && bcc.Length > 0)
                {
                    string recipients = "";
                    foreach (string recipient in bcc)
                    {
                        recipients += recipient + ";";
                    }

                    oMsg.BCC = recipients.Trim(';');
                    foundrecipient = true;
                }

                // A silent send with no recipients throws, while a displayed message lets the user
                // fill them in. This plain Exception is wrapped into EmailEngineException by the
                // catch below.
                if (!foundrecipient)
                {
                    if (silent)
                    {
                        throw new Exception(Resources.strRecipientMissing);
                    }
                }

                oMsg.Subject = subject;

                if (IsHtmlBody)
                {
                    oMsg.HTMLBody = body;
                }
                else
                {
                    oMsg.Body = body;
                }

                if (attachments != null && attachments.Length > 0)
                {
                    int attCounter = 0;
                    foreach (string attachment in attachments)
                    {
                        object source = attachment;
                        object displayName = Path.GetFileName(attachment);
                        // Display names are used only when their count equals the attachment
                        // count, taken in order; otherwise the file name from the path is shown.
                        if (attDisplayNames != null && attDisplayNames.Length == attachments.Length)
                        {
                            displayName = attDisplayNames[attCounter++];
                        }

                        // Type.Missing leaves the attachment type and position at Outlook's
                        // defaults.
                        object index = System.Type.Missing;
                        object type = System.Type.Missing;

                        var att = oMsg.Attachments.Add(source, type, index, displayName);
                        att.DisplayName = (string)displayName;

                        // Each attachment object is released straight away, so no COM reference is
                        // held per attachment.
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(att);
                    }
                }

                // Both the 32-bit and 64-bit Redemption DLL paths point into the folder
                // GetMAYComputerFolderX86 returns. They are set before RedemptionLoader creates
                // the SafeMailItem.
                RedemptionLoader.DllLocation32Bit = NETCommon.Shell.Folders.GetMAYComputerFolderX86() + "\\redemption.dll";
                RedemptionLoader.DllLocation64Bit = NETCommon.Shell.Folders.GetMAYComputerFolderX86() + "\\redemption64.dll";

                if (silent)
                {
                    // The send goes through the Redemption wrapper set around oMsg rather than
                    // through the MailItem itself.
                    Redemption.SafeMailItem oSafeItem = RedemptionLoader.new_SafeMailItem();
                    oSafeItem.Item = oMsg;
                    oSafeItem.Send();
                }
                else
                {
                    // WaitForOutlook is passed as the modal flag; it defaults to true, so the call
                    // blocks until the message window is closed.
                    oMsg.Display(WaitForOutlook);
                }
            }
            catch (EmailEngineException eex)
            {
                throw eex;
            }
            catch (Exception e)
            {
                throw new EmailEngineException(Resources.strFailedToSendMail, e);
            }
            finally
            {
                // The message is released before the application that created it.
                if (oMsg != null)
                {
                    System.Runtime.InteropServices.Marshal.FinalReleaseComObject(oMsg);
                }

                if (oApp != null)
                {
                    System.Runtime.InteropServices.Marshal.FinalReleaseComObject(oApp);
                }
            }
        }

        public string Name
        {
            get
            {
                return "Outlook";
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
        public bool WaitForOutlook
        {
            get;
            set;
        }
        = true;
    }
}
