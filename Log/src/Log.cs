using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Globalization;
using System.Diagnostics;
using System.Security.Principal;
using System.Security.AccessControl;

/// <summary>
/// This class represents the log type
/// </summary>
public enum LogEntryType
{
  /// <summary>
  /// The log entry is an information
  /// </summary>
  Information,
  /// <summary>
  /// The log entry is a warning
  /// </summary>
  Warning,
  /// <summary>
  /// The log entry is an error
  /// </summary>
  Error
}

/// <summary>
/// This class is used to write to a simple log file
/// </summary>
public static class Log
{
  static string _logFileName;
  static char _fieldSep;
  static string _lineFormat;
  static Queue<LogEntry> _entries;
  static Thread _thread;
  static string _filePath;
  static int _processId;
  static Type _entryType;

  /// <summary>
  /// This is the class constructor
  /// </summary>
  static Log()
  {
    _logFileName = "log.txt";
    _fieldSep = ';';
    _lineFormat = "%time%;%processid%;%type%;%message%;%fields%";

    _entries = new Queue<LogEntry>();
    _thread = null;
    _filePath = "";
    _processId = 0;
    _entryType = null;

    LogErrors = true;
    LogWarnings = true;
    LogInformation = false;
    LogInSysEventLog = false;
  }

  static string ReplaceNotAllowed(string fileName, string replaceWith, bool isFile)
  {
    string result = fileName;

    char[] invalid = (isFile ? Path.GetInvalidFileNameChars() : Path.GetInvalidPathChars());

    foreach (char c in invalid)
    {
      if (c != '.')
        result = result.Replace(c.ToString(), replaceWith);
    }

    return result;
  }

  /// <summary>
  /// Formats a log path
  /// </summary>
  /// <param name="appName">the application Name, will be used as subdirectory for logs</param>
  /// <returns>the formatted path for the log file</returns>
  public static string FormatLogPath(string appName)
  {
    string userName = ReplaceNotAllowed(Environment.UserName, "_", isFile: true);
    string allAppData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
    appName = ReplaceNotAllowed(appName, "_", isFile:true);

    string dirToSave = Path.Combine(
      Path.Combine(
      Path.Combine(allAppData, appName), "logs"), userName);

    Directory.CreateDirectory(dirToSave);
    AllowAccessCurrentUserDirectory(dirToSave);

    return Path.Combine(dirToSave, _logFileName);
  }

  private static void AllowAccessCurrentUserFile(string filePath)
  {
    try
    {
      FileSecurity fSecurity = File.GetAccessControl(filePath);
      NTAccount user = WindowsIdentity.GetCurrent().User.
        Translate(typeof(System.Security.Principal.NTAccount)) as NTAccount;
      fSecurity.AddAccessRule(new FileSystemAccessRule(user.ToString(), FileSystemRights.Modify, AccessControlType.Allow));

      File.SetAccessControl(filePath, fSecurity);
    }
    catch { }
  }

  private static void AllowAccessCurrentUserDirectory(string filePath)
  {
    try
    {
      DirectorySecurity fSecurity = Directory.GetAccessControl(filePath);
      NTAccount user = WindowsIdentity.GetCurrent().User.
        Translate(typeof(NTAccount)) as NTAccount;
      fSecurity.AddAccessRule(new FileSystemAccessRule(user.ToString(),
        FileSystemRights.Modify, AccessControlType.Allow));

      Directory.SetAccessControl(filePath, fSecurity);
    }
    catch { }
  }

  static void WriterThread()
  {
    while (true)
    {
      try
      {
        bool customFields = (_lineFormat.IndexOf("%fields%") >= 0);

        using (StreamWriter sw = new StreamWriter(_filePath, true))
        {
          LogEntry[] entries = new LogEntry[] { };
          lock (_entries)
          {
            entries = _entries.ToArray();
            _entries.Clear();
          }

          foreach (LogEntry e in entries)
          {
            try
            {
              if (e.EntryType == LogEntryType.Error &&
                !LogErrors)
                continue;

              if (e.EntryType == LogEntryType.Information &&
                !LogInformation)
                continue;

              if (e.EntryType == LogEntryType.Warning &&
                !LogWarnings)
                continue;

              string line = _lineFormat;
              line = line.Replace("%time%", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture)).
              Replace("%processid%", _processId.ToString()).
              Replace("%type%", e.EntryType.ToString()).
              Replace("%message%", e.FormattedMessage).
              Replace("%fields%", (customFields ? string.Join(_fieldSep.ToString(), e.GetFields()) : ""));

              sw.WriteLine(line);
            }
            catch
            {}
          }
        }
      }
      catch { }
      try { Thread.Sleep(10); }
      catch { }
    }
  }

  /// <summary>
  /// Returns true if the Logging subsystem is initialized
  /// </summary>
  /// <returns>true if initialized</returns>
  public static bool IsInitialized()
  {
    return (!string.IsNullOrEmpty(_filePath) && _thread != null);
  }

  /// <summary>
  /// Initializes the log.
  /// </summary>
  /// <typeparam name="T">the type of the class that is instantiated when a new 
  /// log entry is added</typeparam>
  /// <param name="appName">Name of the application, log file will be placed in logs directory
  /// CommonApplicationData special folder</param>
  public static void Init<T>(string appName) where T : LogEntry
  {
    try
    {
      // store the entry type
      _entryType = typeof(T);

      // if the filepath is not specified, calculate a standard one
      if (string.IsNullOrEmpty(_filePath))
        _filePath = Log.FormatLogPath(appName);

      // Force log file creation
      try
      {
        using (StreamWriter sw = new StreamWriter(_filePath, true))
        {
          sw.Close();
        }
      }
      catch { }

      // Make sure the current user has read and write access
      AllowAccessCurrentUserFile(_filePath);

      // get the current process ID
      using (Process process = Process.GetCurrentProcess())
      {
        _processId = process.Id;
      }

      // start the thread to write entries on file
      _thread = new Thread(WriterThread);
      // it's better if we do not use the MTA aparment type
      _thread.SetApartmentState(ApartmentState.STA);
      _thread.IsBackground = true;
      _thread.Start();
    }
    catch (Exception e)
    {
      // initialization failed
      _entryType = null;
      _thread = null;
      _filePath = "";
      _processId = 0;
      throw new System.Exception("Failed to initialize the log system.", e);
    }
  }

  static LogEntry CreateLogEntry()
  {
    return (LogEntry)Activator.CreateInstance(_entryType);
  }

  /// <summary>
  /// Gets or sets the format of a log line
  /// </summary>
  public static string LineFormat
  {
    get
    {
      return _lineFormat;
    }
    set
    {
      _lineFormat = value;
    }
  }

  /// <summary>
  /// Gets or sets the char used as separator for log custom fields
  /// </summary>
  public static char CustomFieldsSeparator
  {
    get
    {
      return _fieldSep;
    }
    set
    {
      _fieldSep = value;
    }
  }

  /// <summary>
  /// Gets or sets if to log errors or not
  /// </summary>
  public static bool LogErrors { get; set; }

  /// <summary>
  /// Gets or sets if to log warning or not
  /// </summary>
  public static bool LogWarnings { get; set; }

  /// <summary>
  /// Gets or sets if to log information entries or not
  /// </summary>
  public static bool LogInformation { get; set; }

  /// <summary>
  /// Gets or sets the system event log flag
  /// </summary>
  public static bool LogInSysEventLog { get; set; }

  /// <summary>
  /// Gets or sets a string representing the log file name, the full path for the
  /// log file will be generated
  /// </summary>
  public static string LogFileName
  {
    get
    {
      return _logFileName;
    }
    set
    {
      _logFileName = value;
    }
  }

  /// <summary>
  /// This function writes a string to the log file
  /// </summary>
  /// <param name="format">the format of the string to write</param>
  /// <param name="par">the format parameters</param>
  public static void Information(string format, params object[] par)
  {
    // if the log was not correctly initialized, exit
    if (!IsInitialized()) return;

    LogEntry le = CreateLogEntry();
    le.EntryType = LogEntryType.Information;
    le.Format = format;
    le.Params = par;

    lock (_entries)
      _entries.Enqueue(le);
  }

  /// <summary>
  /// This function writes a warning to the log file
  /// </summary>
  /// <param name="format">the format of the warning to write</param>
  /// <param name="par">the format parameters</param>
  public static void Warning(string format, params object[] par)
  {
    // if the log was not correctly initialized, exit
    if (!IsInitialized()) return;

    LogEntry le = CreateLogEntry();
    le.EntryType = LogEntryType.Warning;
    le.Format = format;
    le.Params = par;

    lock (_entries)
      _entries.Enqueue(le);
  }

  /// <summary>
  /// This function writes an error to the log file
  /// </summary>
  /// <param name="format">the format of the error to write</param>
  /// <param name="par">the format parameters</param>
  public static void Error(string format, params object[] par)
  {
    // if the log was not correctly initialized, exit
    if (!IsInitialized()) return;

    LogEntry le = CreateLogEntry();
    le.EntryType = LogEntryType.Error;
    le.Format = format;
    le.Params = par;

    lock (_entries)
      _entries.Enqueue(le);
  }

  /// <summary>
  /// Log a keyed information entry into log
  /// </summary>
  /// <param name="le">the entry to log</param>
  public static void Information(LogEntry le)
  {
    // if the log was not correctly initialized, exit
    if (!IsInitialized()) return;

    le.EntryType = LogEntryType.Information;
    lock (_entries)
      _entries.Enqueue(le);
  }

  /// <summary>
  /// Log a keyed warning entry into log
  /// </summary>
  /// <param name="le">the entry to log</param>
  public static void Warning(LogEntry le)
  {
    // if the log was not correctly initialized, exit
    if (!IsInitialized()) return;

    le.EntryType = LogEntryType.Warning;
    lock (_entries)
      _entries.Enqueue(le);
  }

  /// <summary>
  /// Log a keyed error entry into log
  /// </summary>
  /// <param name="le">the entry to log</param>
  public static void Error(LogEntry le)
  {
    // if the log was not correctly initialized, exit
    if (!IsInitialized()) return;

    le.EntryType = LogEntryType.Error;
    lock (_entries)
      _entries.Enqueue(le);
  }

  /// <summary>
  /// Gets or sets the full path name of the log file
  /// </summary>
  public static string LogFilePath
  {
    get
    {
      return _filePath;
    }
    set
    {
      _filePath = value;
    }
  }

  /// <summary>
  /// Clears the log file. 100 attempts are made.
  /// </summary>
  static public void Clear()
  {
    try
    {
      int c = 100;
      while (c-- > 0)
      {
        try
        {
          if (!string.IsNullOrEmpty(_filePath) &&
            File.Exists(_filePath))
            File.Delete(_filePath);

          break;
        }
        catch { }
        Thread.Sleep(50);
      }
    }
    catch { }
  }
}
