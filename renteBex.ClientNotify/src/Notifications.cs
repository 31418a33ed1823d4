/*
 * A COM-visible class lets other programs signal a running client through named system events and
 * launch its UI program. Each Notify method opens an existing named event, sets it once and
 * releases the handle; any failure, such as no process having created the event, is swallowed.
 * StartiPaper finds the install folder in the registry App Paths key and starts the program there,
 * returning false on any failure.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Security.AccessControl;
using Microsoft.Win32;

namespace renteBex.Client.Notify
{
    /// <summary>
    /// The fixed GUID and ProgId identify the class to COM clients, and AutoDispatch exposes it for
    /// late binding only.
    /// </summary>
    [Guid("40BAA6DF-A60A-40d4-959E-D9EFFD417796")]
    [ProgId("renteBex.ClientNotify")]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComVisible(true)]
    public class Notifications
    {
        public Notifications()
        {
        }

        public void NotifyStationeryRefresh()
        {
            try
            {
                // Modify rights are enough to call Set.
                using (EventWaitHandle evtRefreshStationery = EventWaitHandle.OpenExisting(@"renteBexNET_NotifyRefreshStationery", EventWaitHandleRights.Modify))
                {
                    evtRefreshStationery.Set();
                }
            }
            catch
            { }
        }

        public void NotifySuspendCapture()
        {
            try
            {
                using (EventWaitHandle evtSuspendCapture = EventWaitHandle.OpenExisting(@"renteBexNET_NotifySuspendCapture", EventWaitHandleRights.Modify))
                {
                    evtSuspendCapture.Set();
                }
            }
            catch
            { }
        }

        public void NotifyResumeCapture()
        {
            try
            {
                using (EventWaitHandle evtResumeCapture = EventWaitHandle.OpenExisting(@"renteBexNET_NotifyResumeCapture", EventWaitHandleRights.Modify))
                {
                    evtResumeCapture.Set();
                }
            }
            catch
            { }        
        }

        public bool StartiPaper()
        {
            try
            {
                // A missing key yields null, so Path.Combine throws and the catch returns false.
                string path = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\renteBex.UI.exe",
                                                @"Path",
                                                "")
                                                as string;

                // Disposing releases only the Process handle, and the started program keeps
                // running.
                using (Process p = Process.Start(Path.Combine(path, "renteBex.UI.exe")))
                {
                    return true;
                }
            }
            catch
            { return false; }
        }
    }
}
