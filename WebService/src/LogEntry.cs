/*
 * Logs to a text file asynchronously: callers put entries on a shared queue under a lock, and a
 * background thread drains it about every 10 ms into the file. Init<T> must run first; it picks
 * the entry type that the format-string overloads create, resolves the file path and starts the
 * writer thread, and until then every logging call returns without doing anything. Each line comes
 * from a template whose placeholders are filled per entry, with extra columns gathered by
 * reflection from members marked LogEntryField. LE is one such entry type, adding path, size,
 * exception and status columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.IO;
using System.Threading;
using System.Diagnostics;

/// <summary>
/// Marks a property whose value goes into the %fields% part of a log line. Lower Order comes first.
/// GetFields reads both properties and fields.
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public class LogEntryFieldAttribute : Attribute
{
    /// <summary>
    /// Sort key for the column; lower values appear further left within %fields%.
    /// </summary>
    public int Order { get; set; }

    public LogEntryFieldAttribute()
    {
        Order = 0;
    }

    public LogEntryFieldAttribute(int order)
    {
        Order = order;
    }
}



public class LogEntry
{
    /// <summary>
    /// The Log methods overwrite this, so a value set on an entry before queuing it is replaced by
    /// the level of the method called.
    /// </summary>
    public LogEntryType EntryType { get; internal set; }
    public string Format { get; set; }
    public object[] Params { get; set; }
    /// <summary>
    /// Set when the entry is constructed; the %time% column is taken from the clock when the writer
    /// thread writes the line, not from this property.
    /// </summary>
    public DateTime TimeStamp { get; internal set; }

    public LogEntry()
    {
        EntryType = LogEntryType.Information;
        TimeStamp = DateTime.Now;
    }

    /// <summary>
    /// Collects the public properties and fields of the runtime type that carry LogEntryField,
    /// reads each value and returns their strings sorted by Order. A member whose read throws, or
    /// whose value is null, contributes ""; any other failure returns an empty array, so the line
    /// still gets written.
    /// </summary>
    internal String[] GetFields()
    {
        try
        {
            List<Field> lst = new List<Field>();
            List<MemberInfo> props = new List<MemberInfo>(GetType().GetProperties());
            props.AddRange(GetType().GetFields());

            foreach (MemberInfo pr in props)
            {
                foreach (object att in pr.GetCustomAttributes(typeof(LogEntryFieldAttribute), true))
                {
                    LogEntryFieldAttribute lf = att as LogEntryFieldAttribute;
                    if (lf != null)
                    {
                        object val = null;
                        try
                        {
                            val = (pr is PropertyInfo) ? ((PropertyInfo)pr).GetValue(this, null) : ((FieldInfo)pr).GetValue(this);
                        }
                        catch { }

                        String v = val != null ? val.ToString() : "";
                        lst.Add(new Field() { Name = pr.Name, Order = ((LogEntryFieldAttribute)att).Order, Value = v });
                    }
                }
            }

            // List.Sort is not stable, so members sharing the same Order may appear in either
            // order; for LE the result is FilePath, FileSize, ExceptionMessage, ErrorStatus.
            lst.Sort(new Comparison<Field>((f1, f2) => { return f1.Order.CompareTo(f2.Order); }));
            List<String> r = new List<string>();
            foreach (Field fff in lst) r.Add(fff.Value);

            return r.ToArray();

        }
        catch { return new string[] {}; }
    }

    /// <summary>
    /// With no Params the text is returned as is, so braces in a plain message are not treated as
    /// placeholders; otherwise Format "Saved {0}" with Params {3} gives "Saved 3". A placeholder
    /// with no matching argument throws FormatException, which the writer loop catches, dropping
    /// that entry.
    /// </summary>
    internal String FormattedMessage
    {
        get
        {
            if (Params == null || Params.Length == 0) return Format;
            else
            {
                return String.Format(Format, Params);
            }
        }
    }


    /// <summary>
    /// One collected column: its member name, sort order and string value.
    /// </summary>
    private class Field
    {
        public Field()
        {
            Order = 0;
            Value = "";
        }

        public int Order { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }
}

public static class Log
{
    /// <summary>
    /// Only the file name; FormatLogPath joins it to a per-user folder.
    /// </summary>
    private static string _logFileName = "log.txt";
    private static char _fieldSep = ';';
    /// <summary>
    /// Template for each line; each placeholder is replaced as text, and any that is missing simply
    /// produces nothing.
    /// </summary>
    private static string _lineFormat = "%time%;%processid%;%type%;%message%;%fields%";

    /// <summary>
    /// Shared between every caller thread and the writer thread; each access locks on the queue
    /// itself.
    /// </summary>
    private static Queue<LogEntry> _entries = new Queue<LogEntry>();
    private static Thread _thread = null;
    /// <summary>
    /// An empty value means not initialized (see IsInitialized).
    /// </summary>
    private static string _filePath = "";
    private static int _processId = 0;
    private static Type _entryType = null;



    /// <summary>
    /// By default errors and warnings are written and information entries are dropped.
    /// </summary>
    static Log()
    {
        LogErrors = true;
        LogWarnings = true;
        LogInformation = false;
        LogInSysEventLog = false;
    }

    /// <summary>
    /// Replaces each character that is invalid in a file name (or in a path, when isFile is false)
    /// with replaceWith, so on Windows "My:App" becomes "My_App".
    /// </summary>
    private static string ReplaceNotAllowed(string fileName, string replaceWith, bool isFile)
    {
        string replaced = fileName;
        char[] notAllowed = isFile ? Path.GetInvalidFileNameChars() : Path.GetInvalidPathChars();
        foreach (char na in notAllowed)
        {
            if (na == '.') continue;
            replaced = replaced.Replace(na.ToString(), replaceWith);
        }
        return replaced;
    }


    /// <summary>
    /// Builds CommonApplicationData\&lt;appName&gt;\logs\&lt;user name&gt;\&lt;LogFileName&gt;,
    /// with both names cleaned first, and creates the folders. A failure to create them throws out
    /// of here and, during Init, is wrapped by Init.
    /// </summary>
    public static string FormatLogPath(string appName)
    {
        string userName = ReplaceNotAllowed(Environment.UserName, "_", true);

        string res = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        appName = ReplaceNotAllowed(appName, "_", true);
        res = Path.Combine(res, appName);
        res = Path.Combine(res, "logs");
        res = Path.Combine(res, userName);
        Directory.CreateDirectory(res);
        // The base folder is shared between accounts, so the current account is given full control
        // over its own log folder; failures are ignored.
        AllowAccessCurrentUserDirectory(res);
        return Path.Combine(res, _logFileName);
    }


    /// <summary>
    /// Adds an allow rule giving the current Windows account full control of the file; any failure,
    /// such as a missing file or lacking rights, is ignored.
    /// </summary>
    private static void AllowAccessCurrentUserFile(string filePath)
    {
        try
        {
            System.Security.AccessControl.FileSecurity fileSecurity = System.IO.File.GetAccessControl(filePath);
            var user = System.Security.Principal.WindowsIdentity.GetCurrent().User;
            System.Security.Principal.NTAccount ntAccount = user.Translate(typeof(System.Security.Principal.NTAccount)) as System.Security.Principal.NTAccount;
            fileSecurity.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(ntAccount.ToString(), System.Security.AccessControl.FileSystemRights.FullControl, System.Security.AccessControl.AccessControlType.Allow));
            System.IO.File.SetAccessControl(filePath, fileSecurity);
        }
        catch { }
    }


    private static void AllowAccessCurrentUserDirectory(string filePath)
    {
        try
        {
            System.Security.AccessControl.DirectorySecurity directorySecurity = System.IO.Directory.GetAccessControl(filePath);
            var user = System.Security.Principal.WindowsIdentity.GetCurrent().User;
            System.Security.Principal.NTAccount ntAccount = user.Translate(typeof(System.Security.Principal.NTAccount)) as System.Security.Principal.NTAccount;
            directorySecurity.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(ntAccount.ToString(), System.Security.AccessControl.FileSystemRights.FullControl, System.Security.AccessControl.AccessControlType.Allow));
            System.IO.Directory.SetAccessControl(filePath, directorySecurity);
        }
        catch { }
    }


    /// <summary>
    /// Runs for the life of the process. On each pass it opens the file for appending, takes a
    /// snapshot of the queue, writes every entry whose level is enabled, closes the file and
    /// sleeps. The file is opened on every pass, even when the queue is empty.
    /// </summary>
    private static void WriterThread()
    {
        while (true)
        {
            try
            {
                // Read again on every pass, so a change to LineFormat takes effect from the next
                // pass.
                bool wantFields = _lineFormat.IndexOf("%fields%") >= 0;

                // The queue is emptied only once the file is open, so entries wait for the next
                // pass while the file cannot be opened.
                using (StreamWriter sw = new StreamWriter(_filePath, true))
                {
                    LogEntry[] lst = new LogEntry[] { };
                    // The lock is held only while copying, so callers are not blocked while the
                    // file is being written.
                    lock (_entries)
                    {
                        lst = _entries.ToArray();
                        _entries.Clear();
                    }

                    // Entries of a disabled level are discarded for good here, because the queue
                    // was already cleared; enabling the level later does not bring them back.
                    foreach (LogEntry le in lst)
                    {
                        try
                        {
                            // apply "level filtering"
                            if (le.EntryType == LogEntryType.Error && !LogErrors) continue;
                            if (le.EntryType == LogEntryType.Information && !LogInformation) continue;
                            if (le.EntryType == LogEntryType.Warning && !LogWarnings) continue;



                            // write entry
                            string la = _lineFormat;
                            // Placeholders are replaced one after another on the growing line, so
                            // message text containing "%fields%" would also be expanded, while
                            // "%time%" inside a message stays literal.
                            la = la.Replace("%time%", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
                            la = la.Replace("%processid%", _processId.ToString());
                            la = la.Replace("%type%", le.EntryType.ToString());
                            la = la.Replace("%message%", le.FormattedMessage);
                            // With LE the columns come out as path;Size: 2.00 KB;Access denied.
                            // ;status, joined with the configured separator.
                            la = la.Replace("%fields%", wantFields ? String.Join(_fieldSep.ToString(), le.GetFields()) : "");

                            sw.WriteLine(la);
                        }
                        catch { }
                    }
                }


            }
            catch { /* swallow */ }

            try
            {
                // Sets the polling rate and the delay before an entry reaches the file.
                Thread.Sleep(10);
            }
            catch { }
        }
    }


    // public

    public static bool IsInitialized()
    {
        // Both conditions are needed; setting LogFilePath to empty after Init makes every logging
        // call a no-op while the thread keeps running.
        return !String.IsNullOrEmpty(_filePath) &&
            _thread != null;
    }

    /// <summary>
    /// T needs a public parameterless constructor, because CreateLogEntry builds entries with
    /// Activator.CreateInstance; this is not checked here, so a missing constructor fails at the
    /// first format-string logging call instead. Calling Init again starts another writer thread.
    /// </summary>
    public static void Init<T>(string appName) where T : LogEntry
    {
        try
        {
            _entryType = typeof(T);

            // A path set through LogFilePath before Init is kept; otherwise the path is derived
            // from appName.
            if (String.IsNullOrEmpty(_filePath))
            {
                _filePath = FormatLogPath(appName);
            }

            // test by creating a file
            try
            {
                // Creates the file if it is missing, so that the access rule below has a file to
                // apply to; failures are ignored and left to the writer loop.
                using (StreamWriter sw = new StreamWriter(_filePath, true))
                {
                    sw.Close();
                }
            }
            catch { }

            AllowAccessCurrentUserFile(_filePath);


            using (Process pro = Process.GetCurrentProcess())
            {
                _processId = pro.Id;
            }
            _thread = new Thread(WriterThread);
            _thread.SetApartmentState(ApartmentState.STA);
            // A background thread does not keep the process alive, so entries still queued when
            // the process exits are not written.
            _thread.IsBackground = true;
            _thread.Start();
        }
        catch (Exception exc)
        {
            // Resets state so IsInitialized stays false and logging remains a no-op, then reports
            // the cause wrapped in a new exception.
            _entryType = null;
            _thread = null;
            _filePath = "";
            _processId = 0;
            throw new Exception("Failed to initialize the log system.", exc);
        }
    }

    private static LogEntry CreateLogEntry()
    {
        // Creates an instance of the type chosen in Init.
        return Activator.CreateInstance(_entryType) as LogEntry;
    }

    public static String LineFormat
    {
        get { return _lineFormat; }
        set { _lineFormat = value; }
    }

    /// <summary>
    /// Separates only the %fields% values from each other; the template's own separators are part
    /// of LineFormat.
    /// </summary>
    public static Char CustomFieldsSeparator
    {
        get { return _fieldSep; }
        set { _fieldSep = value; }
    }

    public static bool LogErrors { get; set; }
    public static bool LogWarnings { get; set; }
    public static bool LogInformation { get; set; }
    public static bool LogInSysEventLog { get; set; }
    /// <summary>
    /// Read only by FormatLogPath, so a new name must be set before Init to have any effect.
    /// </summary>
    public static string LogFileName
    {
        get { return _logFileName; }
        set { _logFileName = value; }
    }

    /// <summary>
    /// The arguments are stored unformatted and formatted only when the writer thread writes the
    /// line, so a mutable argument changed in the meantime shows its later state.
    /// </summary>
    public static void Information(string format, params object[] par)
    {
        if (!IsInitialized()) return;

        LogEntry le = CreateLogEntry();
        le.EntryType = LogEntryType.Information;
        le.Format = format;
        le.Params = par;

        lock (_entries)
        {
            _entries.Enqueue(le);
        }
    }

    public static void Warning(string format, params object[] par)
    {
        if (!IsInitialized()) return;

        LogEntry le = CreateLogEntry();
        le.EntryType = LogEntryType.Warning;
        le.Format = format;
        le.Params = par;
        lock (_entries)
        {
            _entries.Enqueue(le);
        }
    }

    public static void Error(string format, params object[] par)
    {
        if (!IsInitialized()) return;

        LogEntry le = CreateLogEntry();
        le.EntryType = LogEntryType.Error;
        le.Format = format;
        le.Params = par;
        lock (_entries)
        {
            _entries.Enqueue(le);
        }
    }

    /// <summary>
    /// The entry is queued by reference, so changes made to it before the writer drains the queue
    /// appear in the line; a null entry throws.
    /// </summary>
    public static void Information(LogEntry le)
    {
        if (!IsInitialized()) return;

        le.EntryType = LogEntryType.Information;
        lock (_entries)
        {
            _entries.Enqueue(le);
        }
    }

    public static void Warning(LogEntry le)
    {
        if (!IsInitialized()) return;

        le.EntryType = LogEntryType.Warning;
        lock (_entries)
        {
            _entries.Enqueue(le);
        }
    }


    public static void Error(LogEntry le)
    {
        if (!IsInitialized()) return;

        le.EntryType = LogEntryType.Error;
        lock (_entries)
        {
            _entries.Enqueue(le);
        }
    }

    /// <summary>
    /// The writer reads this on every pass, so setting it after Init sends later lines to the new
    /// file.
    /// </summary>
    public static string LogFilePath
    {
        get { return _filePath; }
        set { _filePath = value; }
    }

    /// <summary>
    /// Tries up to 100 times, 50 ms apart (about 5 seconds), to delete the log file, stopping once
    /// the file is gone or there is nothing to delete. Retries cover moments when the writer thread
    /// holds the file open; the writer creates the file again on its next pass.
    /// </summary>
    public static void Clear()
    {
        try
        {
            // will try to clear log file
            int by = 100;
            while (by-- > 0)
            {
                try
                {
                    if (!String.IsNullOrEmpty(_filePath) && File.Exists(_filePath))
                    {
                        File.Delete(_filePath);
                        break;
                    }
                    break;
                }
                catch { }
                Thread.Sleep(50);
            }
        }
        catch { }
    }
}

/// <summary>
/// Log entry that adds four columns in this order: file path, file size, exception messages and
/// error status.
/// </summary>
public class LE : LogEntry
{
    /// <summary>
    /// Records the file size as kilobytes with two decimals: 1572864 bytes gives 1536.0, formatted
    /// as "1,536.00", and with the group separator removed becomes "1536.00 KB". If the file cannot
    /// be read, the previous value (empty at first) stays.
    /// </summary>
    private void InitFilePathSize()
    {
        try
        {
            try
            {
                if (String.IsNullOrEmpty(_filePath)) return;
                FileInfo fi = new FileInfo(_filePath);
                double dLen = fi.Length / 1024.0f;
                _fileSize = dLen.ToString("N2", System.Globalization.CultureInfo.InvariantCulture).Replace(",", "") + " KB";
            }
            catch { }
        }
        finally { }
    }



    private string _filePath = "";
    private string _fileSize = "";
    private Exception _ex = null;
    private string _errorStatus = "";


    public LE() { }

    [LogEntryField(1)]
    public string FilePath
    {
        get { return _filePath; }
        set
        {
            _filePath = value;
            // The size is captured when the path is set, not when the line is written.
            InitFilePathSize();
        }
    }

    [LogEntryField(2)]
    public string FileSize
    {
        get
        {
            // Always prefixed, so an unknown size is written as "Size: ".
            return "Size: " + _fileSize;
        }
    }

    [LogEntryField(3)]
    public string ExceptionMessage
    {
        // Joins the messages of the exception and all its inner exceptions, so an outer "Copy
        // failed" with an inner "Access denied" gives "Copy failed. Access denied. ". Line breaks
        // become spaces so the entry stays on one log line; "\r\n" is replaced first so it becomes
        // one space, not two.
        get
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                Exception cur = _ex;
                for (; cur != null; cur = cur.InnerException)
                {
                    sb.Append(cur.Message);
                    sb.Append(". ");
                }


                String res = sb.ToString();

                res = res.Replace("\r\n", " ");
                res = res.Replace("\r", " ");
                res = res.Replace("\n", " ");

                return res;
            }
            catch { return ""; }
        }
    }

    [LogEntryField(4)]
    public string ErrorStatus
    {
        get { return _errorStatus; }
        set { _errorStatus = value; }
    }

    /// <summary>
    /// Not a column itself; it feeds ExceptionMessage.
    /// </summary>
    public Exception Ex
    {
        get { return _ex; }
        set { _ex = value; }
    }

}
