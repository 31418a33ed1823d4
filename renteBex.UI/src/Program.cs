/*
 * Starts the program in client or server mode from the command line. It handles the setup
 * relaunch, the reset of stored data, and the config and process-file options, then enforces one
 * instance per mode unless a file is being printed or a restart is requested. It configures
 * logging and runs a renteBexContext, which builds the client or server main form. In client mode
 * with a file to process, the context hands the file over and schedules the exit. ForegroundWindow
 * wraps the user32 calls used to bring a window to the front.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace renteBex.UI
{
    static class Program
    {
        /// <summary>
        /// IsClient is set once in Main from the absence of the server option and copied into the
        /// core application. IsService is passed on as InstalledAsService.
        /// </summary>
        public static bool IsClient { get; set; }
        public static bool IsService { get; set; }

        public static string ConfigFilePath { get; set; }
        public static bool ConfigFileReadOnly { get; set; }

        /// <summary>
        /// Set in Main when the client was started with /fromsetup2 and the port is not in wait
        /// mode.
        /// </summary>
        public static bool fromSetup2 = false;


        #region SetToLanguage
        /// <summary>
        /// Force language to de-DE
        /// </summary>
        private static void SetToGerman()
        {
            // Sets both the formatting culture and the UI culture of the current thread, so
            // resource lookups and number or date formats both follow.
            System.Globalization.CultureInfo newCulture = new System.Globalization.CultureInfo("de-DE");
            System.Threading.Thread.CurrentThread.CurrentCulture = newCulture;
            System.Threading.Thread.CurrentThread.CurrentUICulture = newCulture;
        }

        /// <summary>
        /// Force language to en-US
        /// </summary>
        private static void SetToEnglish()
        {
            System.Globalization.CultureInfo newCulture = new System.Globalization.CultureInfo("en-US");
            System.Threading.Thread.CurrentThread.CurrentCulture = newCulture;
            System.Threading.Thread.CurrentThread.CurrentUICulture = newCulture;
        }
        #endregion SetToLanguage

        #region Main()
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            { 
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                ConfigFilePath = "";
                ConfigFileReadOnly = false;

                DebugLog.Name = "renteBexClient";

                NETCommon.App.CommandLine cmd = new NETCommon.App.CommandLine(args);
                // Started with /server, the program runs as the server with its hot folders;
                // otherwise as the client.
                IsClient = !cmd.IsOptionExists("server");

                // The first argument is compared case-insensitively. A failure to start the new
                // process is ignored, and this process exits either way.
                if (IsClient && args != null && args.Length > 0 && args[0].ToUpper() == "/FROMSETUP")   // SetupMe says we have to start from a different user, so we start the /fromsetup2 option
                {
                    try
                    {
                        string p = NETCommon.Shell.Folders.GetCurrentProcessPath();
                        System.Diagnostics.Process process = new System.Diagnostics.Process();
                        process.StartInfo = new System.Diagnostics.ProcessStartInfo(p, "/fromsetup2");
                        process.StartInfo.UseShellExecute = true;
                        process.Start();
                    }
                    catch
                    {
                    }
                    return;
                }

                // Client logging starts here. Server logging waits until the config, with its log
                // folder, is loaded further down.
                if (IsClient)
                {
                    Log.Init<Actions.renteBexLogEntry>("renteBex.NET");
                }
                Core.Application.InstalledAsService = IsService;
                // Keeps the server or service quiet until the config levels are applied after the
                // application loads.
                if (!IsClient || IsService)
                {
                    Log.LogErrors = false;
                    Log.LogWarnings = false;
                    Log.LogInformation = false;
                }

                // configreadonly counts only when its value is exactly 1. A config path that is
                // empty or names a missing file clears both settings, and a missing process file
                // is dropped the same way.
                ConfigFilePath = cmd.GetString("configfile", "");
                ConfigFileReadOnly = cmd.GetInt32("configreadonly", 0) == 1;

                string processFilePath = cmd.GetString("processfile", "");
                if (!String.IsNullOrEmpty(processFilePath) && !NETCommon.Shell.FileName.SafeFileExists(processFilePath))
                {
                    processFilePath = "";
                }

                if (String.IsNullOrEmpty(ConfigFilePath) || !NETCommon.Shell.FileName.SafeFileExists(ConfigFilePath))
                {
                    ConfigFilePath = "";
                    ConfigFileReadOnly = false;
                }

                // Removes the stored data folders under four name variants, in both the user and
                // the common application data folders.
                if (cmd.IsOptionExists("reset"))
                {
                    // delete old release data
                    string path;
                    path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    NETCommon.Shell.FileName.SafeDeleteFolder(path + "\\renteBex.NET", true);
                    NETCommon.Shell.FileName.SafeDeleteFolder(path + "\\renteBex.NET-Server", true);
                    NETCommon.Shell.FileName.SafeDeleteFolder(path + "\\renteBex.NET Server", true);
                    NETCommon.Shell.FileName.SafeDeleteFolder(path + "\\renteBex", true);

                    path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                    NETCommon.Shell.FileName.SafeDeleteFolder(path + "\\renteBex.NET", true);
                    NETCommon.Shell.FileName.SafeDeleteFolder(path + "\\renteBex.NET-Server", true);
                    NETCommon.Shell.FileName.SafeDeleteFolder(path + "\\renteBex.NET Server", true);
                    NETCommon.Shell.FileName.SafeDeleteFolder(path + "\\renteBex", true);
                }


                renteBex.Core.Application.IsClient = IsClient;
                renteBex.Core.Application.CustomConfigFile = ConfigFilePath;
                renteBex.Core.Application.CustomConfigFileReadOnly = ConfigFileReadOnly;

                if (IsClient)
                {
                    NETCommon.UI.Utils.AppMessageBox.Caption = "renteBex.NET";
                    NETCommon.App.NETApplication.ApplicationName = "renteBex.NET";
                }
                else
                {
                    NETCommon.UI.Utils.AppMessageBox.Caption = "renteBex.NET Server";
                    NETCommon.App.NETApplication.ApplicationName = "renteBex.NET Server";
                }

                // The one-instance check is skipped when the client gets a file to process or when
                // the only argument is /restart, so those starts run alongside an open instance.
                // Otherwise, this start ends when ActivateAnotherInstance reports true. Client and
                // server use different instance names, so one of each can run at a time.
                bool isPrinting = IsClient && !String.IsNullOrEmpty(processFilePath);
                bool checkUserSession = args.Length == 1 && args[0].ToLower() == "/restart";
                if (!isPrinting && !checkUserSession)
                {
                    if (NETCommon.App.OneInstance.ActivateAnotherInstance(IsClient ? "renteBex_NET_Client" : "renteBex_NET_Server", IntPtr.Zero, false))
                    {
                        return;
                    }
                }

                Core.Application application = null;
                try
                {
                    application = Core.Application.Current;

                    try
                    {
                        // A failed save does not stop start-up.
                        application.SaveConfig();
                    }
                    catch
                    {
                    }

                    if (args != null)
                    {
                        try
                        {
                            if (IsClient && args.Length > 0 && args[0].ToLower() == "/fromsetup2")   // setupme action 
                            {
                                // When the port reports wait mode, the /fromsetup2 start ends here
                                // without showing any UI.
                                if (application.Port.GetWaitMode()) return;
                                fromSetup2 = true;
                            }
                        }
                        catch { }
                    }

                    if (!IsClient)
                    {
                        if (!Log.IsInitialized())
                        {
                            Log.LogFilePath = Path.Combine(Core.Application.Current.Config.LogFolder, "renteBex.log");
                            Log.Init<Actions.renteBexLogEntry>("renteBex.NET-Server");
                        }
                    }
                    // Applies to both modes: errors and warnings follow ErrorLog, and information
                    // follows Debug.
                    Log.LogErrors = Core.Application.Current.Config.ErrorLog;
                    Log.LogWarnings = Core.Application.Current.Config.ErrorLog;
                    Log.LogInformation = Core.Application.Current.Config.Debug;

                    Application.Run(new renteBexContext(application, processFilePath));
                }
                finally
                {
                }
			}
            catch (Exception ex)
            {
                // Any start-up exception is shown with its message, detail text and stack trace.
                MessageBox.Show(ex.Message + "\r\n" + NETCommon.Utils.GetExceptionMessage(ex) + "\r\n" + ex.StackTrace);
            }
        }
        #endregion Main()
    }

        #region renteBexContext
    /// <summary>
    /// MainForm is never assigned, so closing the form alone does not end the message loop that
    /// Application.Run started with this context.
    /// </summary>
    class renteBexContext : ApplicationContext
    {
        public Core.Application Application { get; private set; }
        public Form Form { get; private set; }


        /// <summary>
        /// In client mode with a file, the file is processed from the constructor and
        /// ExitApplication(false) is scheduled through ABitLater with a delay of 100. The early
        /// return skips GC.KeepAlive; the Form property still references the form.
        /// </summary>
        public renteBexContext(Core.Application app, string processFilePath)
        {
            Application = app;

            if (Program.IsClient)
            {

                MainFormClient frmClient = new MainFormClient();
                this.Form = frmClient;
                frmClient.StartUp();

                if (!String.IsNullOrEmpty(processFilePath))
                {
                    frmClient.ProcessFile(processFilePath);
                    NETCommon.ABitLater.Execute((s, e2) =>
                    {
                        frmClient.ExitApplication(false);
                    }, 100);
                    return;
                }
            }
            else
            {
                MainFormServer frmServer = new MainFormServer();
                this.Form = frmServer;
                frmServer.FirstStart();
            }

            // GC.KeepAlive only ensures the form stays reachable up to this call; the lasting
            // reference is the Form property.
            GC.KeepAlive(this.Form);
        }
    }
    #endregion renteBexContext

    #region ForegroundWindow
    /// <summary>
    /// Defines a windows handle to use with the static SetForegroundWindow API
    /// </summary>
    internal class ForegroundWindow : System.Windows.Forms.IWin32Window
    {
        /// <summary>
        /// A zero handle makes Handle look up the foreground window on its first read.
        /// </summary>
        public ForegroundWindow() 
            : this(IntPtr.Zero)
        {
        }

        /// <summary>
        /// Creates a new ForegroundWindow instance with the specific handle.
        /// </summary>
        /// <param name="handle">The current foreground window handle</param>
        public ForegroundWindow(IntPtr handle)
        {
            this.handle = handle;
        }

        /// <summary>
        /// Gets the window handle
        /// </summary>
        public IntPtr Handle
        {
            // Caches the first non-zero result, so later reads return the same handle even after
            // another window comes to the front. A zero result is looked up again on the next
            // read.
            get
            {
                // there is no set method since we presume the handle
                // this calls a Win32 method to get the handle for the
                // current foreground window
                if (this.handle == IntPtr.Zero)
                {
                    this.handle = GetForegroundWindow();
                }
                return this.handle;
            }
        }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();

        /// <summary>
        /// Static, so callers such as ProcessClientForm pass any handle, for example their own
        /// form's, without creating an instance.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        public static extern int SetForegroundWindow(IntPtr handle);

        /// <summary>
        /// Gets a ForegroundWindow instance representing the current foreground window.
        /// </summary>
        /// <returns>The ForegroundWindow instance</returns>
        public static ForegroundWindow GetCurrent()
        {
            // The returned instance captures the foreground window when Handle is first read, not
            // at this call.
            return new ForegroundWindow();
        }

        IntPtr handle;  // the window handle
    }
    #endregion ForegroundWindow
}
