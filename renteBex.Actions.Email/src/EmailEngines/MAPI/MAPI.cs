/*
 * Wraps the Simple MAPI functions of MAPI32.DLL that log on to the mail client, resolve a name to
 * a recipient and send a message, and declares the ANSI structures that describe that message.
 * Each public wrapper takes the window handle as a uint and widens it to UIntPtr before calling
 * the private native import, so callers never pass pointer-sized window values themselves. A
 * message is a MapiMessage whose lpRecips and lpFileDesc point at arrays of MapiRecipient and
 * MapiFileDesc laid out one after another, with nRecipCount and nFileCount giving their lengths.
 */
using System;
using System.Runtime.InteropServices;

namespace EmailEngines.MAPI
{
    /// <summary>
    /// Simple MAPI of MAPI32.DLL, the mail client's interface. The window parameters are
    /// pointer-sized in the library; the methods take the window handle as the engine keeps it.
    /// </summary>
    internal static class MAPI
    {
        /// <summary>
        /// Return code of a Simple MAPI call that succeeded; failures come back as other nonzero
        /// codes.
        /// </summary>
        public const int SUCCESS_SUCCESS = 0;
        /// <summary>
        /// Flag asking the mail client to show its own dialog, so the user can edit the message
        /// before it is sent.
        /// </summary>
        public const int MAPI_DIALOG = 0x00000008;

        public static int MAPILogon(uint hwnd, string profileName, string password, int flags, int reserved, out IntPtr session)
        {
            return NativeLogon(new UIntPtr(hwnd), profileName, password, flags, reserved, out session);
        }

        public static int MAPIResolveName(IntPtr session, uint hwnd, string name, int flags, int reserved, out IntPtr recip)
        {
            return NativeResolveName(session, new UIntPtr(hwnd), name, flags, reserved, out recip);
        }

        public static uint MAPISendMail(IntPtr session, uint hwnd, ref MapiMessage message, int flags, int reserved)
        {
            return NativeSendMail(session, new UIntPtr(hwnd), ref message, flags, reserved);
        }

        /// <summary>
        /// Releases memory the library allocated, such as the recipient handed back through the out
        /// parameter of MAPIResolveName.
        /// </summary>
        [DllImport("MAPI32.DLL", EntryPoint = "MAPIFreeBuffer")]
        public static extern uint MAPIFreeBuffer(IntPtr buffer);

        [DllImport("MAPI32.DLL", EntryPoint = "MAPILogon", CharSet = CharSet.Ansi)]
        private static extern int NativeLogon(UIntPtr hwnd, string profileName, string password, int flags, int reserved, out IntPtr session);

        [DllImport("MAPI32.DLL", EntryPoint = "MAPIResolveName", CharSet = CharSet.Ansi)]
        private static extern int NativeResolveName(IntPtr session, UIntPtr hwnd, string name, int flags, int reserved, out IntPtr recip);

        [DllImport("MAPI32.DLL", EntryPoint = "MAPISendMail", CharSet = CharSet.Ansi)]
        private static extern uint NativeSendMail(IntPtr session, UIntPtr hwnd, ref MapiMessage message, int flags, int reserved);
    }

    /// <summary>
    /// Field order and types must match the native structure exactly, because the library reads it
    /// in place through the reference passed to MAPISendMail.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct MapiMessage
    {
        public uint ulReserved;
        public string lpszSubject;
        public string lpszNoteText;
        public string lpszMessageType;
        public string lpszDateReceived;
        public string lpszConversationID;
        public uint flFlags;
        public IntPtr lpOriginator;
        public uint nRecipCount;
        public IntPtr lpRecips;
        public uint nFileCount;
        public IntPtr lpFileDesc;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct MapiRecipient
    {
        public uint ulReserved;
        /// <summary>1 To, 2 Cc, 3 Bcc.</summary>
        public uint ulRecipClass;
        public string lpszName;
        public string lpszAddress;
        public uint ulEIDSize;
        public IntPtr lpEntryID;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct MapiFileDesc
    {
        public uint ulReserved;
        public uint flFlags;
        /// <summary>
        /// Character position in the body at which the client places the attachment.
        /// </summary>
        public uint nPosition;
        public string lpszPathName;
        /// <summary>
        /// Name shown for the attachment, while lpszPathName is the file that is actually read.
        /// </summary>
        public string lpszFileName;
        public IntPtr lpFileType;
    }
}
