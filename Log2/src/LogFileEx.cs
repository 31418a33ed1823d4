using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Log2.Common
{
    /// <summary>
    /// The debug log kept beside the imaging work. Init(name) sends the process's trace output to
    /// "name.log" in the temp folder, but only when that file already exists: creating it turns
    /// the debug log on. Each name is opened once per process, whatever its case.
    /// </summary>
    public static class LogFileEx
    {
        static readonly HashSet<string> opened = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public static void Init(string name)
        {
            lock (opened)
            {
                if (!opened.Add(name)) return;
                string filePath = Path.Combine(Path.GetTempPath(), name + ".log");
                if (!File.Exists(filePath)) return;
                Trace.Listeners.Add(new TextWriterTraceListener(filePath, name));
                Trace.AutoFlush = true;
                Trace.WriteLine(string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} debug log opened by process {2}", DateTime.Now, name, Process.GetCurrentProcess().Id));
            }
        }
    }
}
