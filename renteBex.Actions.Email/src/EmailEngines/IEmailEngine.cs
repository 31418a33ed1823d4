using System;

namespace EmailEngines
{
    /// <summary>
    /// A program that sends the message on the action's behalf (Outlook, Notes or the MAPI mail
    /// client). The action hands every message over through SendMessage.
    /// </summary>
    public interface IEmailEngine
    {
        string Name { get; }

        bool IsHtmlBody { get; set; }

        bool WaitForOutlook { get; set; }

        IntPtr HwndParent { get; set; }

        void SendMessage(bool silent, string from, string[] to, string[] cc, string[] bcc, string subject, string body, string[] attachments, string[] attDisplayNames);
    }
}
