/*
 * Wraps the Windows event log in static helpers that write entries under one source name stored by
 * Init. Init records the source and log name, then registers the source if it does not exist yet.
 * Write methods do nothing until a non-empty source has been stored. Each public method swallows
 * exceptions, so logging failures never reach callers. The exception overloads flatten an
 * exception chain into text before writing it as an error.
 */
using System;
using System.Diagnostics;

namespace WebService.Core
{
    public static class EventLog
    {
        public static string Source { get; private set; }
        public static string LogName { get; private set; }
        public static void Init(string sourceAppName, string logNameCompany)
        {
            try
            {
                // Source is set before the existence check, so if registration throws, writes are
                // still attempted later and fail silently.
                Source = sourceAppName;
                LogName = logNameCompany;
                if (System.Diagnostics.EventLog.SourceExists(sourceAppName) == false)
                {
                    System.Diagnostics.EventLog.CreateEventSource(Source, LogName);
                }
            }
            catch {}
        }

        public static void WriteInfo(string message)
        {
            try
            {
                if (string.IsNullOrEmpty(Source) == false)
                {
                    System.Diagnostics.EventLog.WriteEntry(Source, message, EventLogEntryType.Information);
                }
            }
            catch { }
        }
        public static void WriteWarning(string message)
        {
            try
            {
                if (string.IsNullOrEmpty(Source) == false)
                {
                    System.Diagnostics.EventLog.WriteEntry(Source, message, EventLogEntryType.Warning);
                }
            }
            catch { }
        }
        public static void WriteError(string message)
        {
            try
            {
                if (string.IsNullOrEmpty(Source) == false)
                {
                    System.Diagnostics.EventLog.WriteEntry(Source, message, EventLogEntryType.Error);
                }
            }
            catch { }
        }
        /// <summary>
        /// Walks from the outer exception down each InnerException, adding its message and then its
        /// stack trace, each ending in CRLF. One exception with one inner gives four lines, outer
        /// first; a null ex gives an empty string.
        /// </summary>
        static string GetExceptionMessage(Exception ex)
        {
            string res = "";
            while (ex != null)
            {
                res += ex.Message + "\r\n";
                res += ex.StackTrace + "\r\n";
                ex = ex.InnerException;
            }
            return res;
        }
        public static void WriteError(string message, Exception ex)
        {
            try
            {
                if (string.IsNullOrEmpty(Source) == false)
                {
                    string s = message;
                    // The separator is added only after a non-empty message, so WriteError(ex)
                    // begins directly with the exception text.
                    if ((string.IsNullOrEmpty(s) == false)) 
                        s += "\r\n";
                    s += GetExceptionMessage(ex);
                    
                    System.Diagnostics.EventLog.WriteEntry(Source, s, EventLogEntryType.Error);
                }
            }
            catch { }
        }

        public static void WriteError(Exception ex)
        {
            try
            {
                WriteError("", ex);
            }
            catch { }
        }
    }
}
