/*
 * Hands one or two command-line values to a running "renteBex.UI" process through files in a
 * per-user folder under the common application data directory, then waits for that process to
 * signal it read them. It writes the values to a data file, polls for a ".rd" file next to it as
 * the reply, and finally deletes both files. Every wait stops once the UI process is gone. All
 * errors are swallowed, so the program always exits quietly.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace renteBexHandler
{
    static class Program
    {
        /// <summary>
        /// Reports whether any process named "renteBex.UI" exists; any failure in the lookup counts
        /// as not running, so callers stop waiting.
        /// </summary>
        private static bool IsRenteBexRunning()
        {
            try
            {
                Process[] processes = Process.GetProcessesByName("renteBex.UI");
                bool result = processes.Length > 0;;
                // Process objects hold handles, so each is disposed; failures here cannot change
                // the answer already computed.
                try
                {
                    foreach (Process p in processes)
                    {
                        try { p.Dispose(); }
                        catch { }
                    }
                }
                catch { }
                return result;
            }
            catch { return false; }
        }

        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                if (args == null) return;
                // Any other argument count exits without writing anything.
                if (args.Length != 1 && args.Length != 2) return;

                // Without a reader the data file would never be consumed, so nothing is written.
                if (!IsRenteBexRunning()) return;

                string commonApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                commonApplicationData = Path.Combine(commonApplicationData, "renteBex.NET");
                commonApplicationData = Path.Combine(commonApplicationData, Environment.UserName);
                // A failure here is ignored; the write below then fails on each retry.
                try { Directory.CreateDirectory(commonApplicationData); }
                catch { }

                string data = args[0];
                string file = Path.Combine(commonApplicationData, "ipaperhandler.dat");
                string readyFile = Path.ChangeExtension(file, "rd");

                // A ready file left from an earlier run would otherwise end the wait below at
                // once.
                try { File.Delete(readyFile); }
                catch { }

                // Ten attempts 100 ms apart cover about one second of a locked file; if all fail,
                // the wait still runs.
                int retry = 10;
                while (retry-- > 0)
                {
                    try
                    {
                        string combineddata = data;
                        // The optional second value goes on its own line, separated by CRLF.
                        if (args.Length > 1) combineddata += "\r\n" + args[1];					
                        File.WriteAllText(file, combineddata);
                        break;
                    }
                    catch { try { System.Threading.Thread.Sleep(100); } catch { } }
                }

                // Polls every 10 ms until the reader creates the ready file or the UI process
                // exits.
                do
                {
                    try
                    {
                        if (File.Exists(readyFile)) break;
                    }
                    catch { }
                    try { System.Threading.Thread.Sleep(10); }
                    catch { }
                } while (IsRenteBexRunning());
            
                // Retried because the reader may still have the file open.
                do
                {
                    try
                    {
                        File.Delete(file);
                        break;
                    }
                    catch { }
                    try { System.Threading.Thread.Sleep(10); }
                    catch { }
                } while (IsRenteBexRunning());

                do
                {
                    try
                    {
                        File.Delete(readyFile);
                        break;
                    }
                    catch { }
                    try { System.Threading.Thread.Sleep(10); }
                    catch { }
                } while (IsRenteBexRunning());
            }
            catch { }
        }
    }
}
