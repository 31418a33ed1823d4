/*
 * Install stops every running process named rentebex, then finds a prior renteBex installation
 * through its App Paths registry entry. If that folder holds both unwise.exe and install.log, it
 * runs unwise.exe against the log and waits a bounded time for it to finish. Every failure is
 * swallowed, so this step never makes the install fail.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Configuration.Install;
using Microsoft.Win32;
using System.IO;
using System.Diagnostics;

namespace renteBex.Setup.Uninstall1
{
    [RunInstaller(true)]
    public class renteBex1Uninstaller : Installer
    {
        public renteBex1Uninstaller ()
        {
        }

        /// <summary>
        /// Kills the rentebex
        /// </summary>
        private void KillRentebex()
        {
            // Nested handlers let one process that refuses to die not stop the rest from being
            // killed.
            try
            {
                Process[] processes = Process.GetProcessesByName("rentebex");
                foreach (Process process in processes)
                {
                    try
                    {
                        process.Kill();
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        public override void Install(IDictionary stateSaver)
        {
            base.Install (stateSaver);
            try
            {
                this.KillRentebex();
                // Registry.GetValue gives null when the key is missing and the "" default when the
                // value is missing, so both cases end in IsNullOrEmpty.
                string path = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\renteBex.exe", "Path", "") as string;
                if (string.IsNullOrEmpty(path))
                {
                    // Fall back to the key's default value when "Path" gives nothing.
                    path = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\renteBex.exe", "", "") as string;
                }

                if (string.IsNullOrEmpty(path))
                {
                    return;
                }

                // Example: "C:\Apps\renteBex\renteBex.exe" becomes "C:\Apps\renteBex".
                if (path.ToLower().EndsWith(".exe"))
                {
                    //It's the exe file...
                    path = Path.GetDirectoryName(path);
                }

                string unwiseFile = Path.Combine(path, "unwise.exe");
                string logFile = Path.Combine(path, "install.log");

                if (!File.Exists(unwiseFile))
                {
                    return;
                }

                if (!File.Exists(logFile))
                {
                    return;
                }

                // The log path is quoted so a folder with spaces stays one argument.
                Process process = System.Diagnostics.Process.Start(unwiseFile, string.Format("/S /Z \"{0}\"", logFile));

                // At most 3000 waits of 10 ms, about 30 seconds, after which Install returns even
                // if unwise.exe is still running.
                int timeout = 3000;
                while(timeout-- > 0)
                {
                    if (process.WaitForExit(10)) { break; }
                }



            }
            catch
            {
            }
        }
    }
}
