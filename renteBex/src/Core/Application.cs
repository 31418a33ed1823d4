/*
 * Runs one application instance for a PDF-processing tool in client or server mode. Current
 * creates it on first access, and Initialize loads the XML config, fills in default folders and
 * action profiles, reads stationeries and activates an optional stationery plugin. For the client,
 * Initialize also sets up the port, the drop-zone watcher and a local service host. ProcessClient
 * takes one file through variable actions, stationery, optional PDF/A and ZUGFeRD conversion and
 * the remaining client actions, all on one ActionContext. Settings are shared through Config and a
 * few AppDomain data slots, and most setup steps read values that earlier steps loaded, so the
 * order of steps in Initialize matters.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.IO;
using System.Xml;
using System.Drawing;
using NETCommon;

using PdfNET;


using System.ServiceModel;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;

namespace renteBex.Core
{
	/// <summary>
	/// Holds all per-process state behind the Current singleton. IsClient and IsService are static
	/// so they can be set before Current is first read; Initialize, GetName and GetAppDataFolder
	/// branch on them while the instance is built.
	/// </summary>
	public class Application : IDisposable
	{
		#region Application variables

        public static bool IsClient { get; set; }
        public static bool IsService { get; set; }
        public static bool InstalledAsService { get; set; }
        /// <summary>
        /// When non-empty, GetConfigFilePath returns this path instead of renteBex.xml in the
        /// app-data folder. SaveConfig skips writing it when CustomConfigFileReadOnly is also true.
        /// </summary>
        public static string CustomConfigFile { get; set; }
        public static bool CustomConfigFileReadOnly { get; set; }

        public renteBex.Actions.ActionManager ActionManager { get; private set; }
        public renteBexFolderCollection Folders { get; private set; }
        public renteBexConfig Config { get; private set; }
        public BatchProcessor BatchProcessor { get; private set; }
		public renteBex.Actions.Stationery.StationeryCollection Stationeries { get; private set; }
		public ActionCollection ClientActions { get; private set; }

		/// <summary>
		/// Created near the end of Initialize, after the port setup, so it is still null while the
		/// earlier initialization steps run.
		/// </summary>
		public FileQueue Q { get; private set; }

		#endregion		

		#region .ctors and Dtors

		/// <summary>
		/// Kept static so that the host opened on RegisterWebService's background thread, and its
		/// single service instance, stay referenced after that method has returned.
		/// </summary>
		static System.ServiceModel.ServiceHost serviceHost = null;
		static renteBexWebService serviceInstance = null;
		
		static Application()
		{
			IsClient = false;
			IsService = false;
			InstalledAsService = false;
		}

		private Application()
		{
		}

		public static string GetName()
		{
			// Also names the app-data and log subfolders, so client and server keep separate
			// config folders: renteBex.NET for the client and renteBex.NET-Server otherwise.
			return IsClient ? "renteBex.NET" : "renteBex.NET-Server";
		}

		#endregion

		#region Drop zone monitoring functions

		/// <summary>
		/// Drop-zone worker state. The worker clears the thread field itself when it exits, polls
		/// dropThreadCancel in its loop, and sets the event on exit so that StopMonitorDropZone can
		/// wait for it.
		/// </summary>
		System.Threading.Thread dropZoneThread = null;
		bool dropThreadCancel = false;
		System.Threading.ManualResetEvent dropZoneEvent = null;

        /// <summary>
        /// Raised on the drop-zone worker thread, not the thread that started monitoring, with one
        /// file path per event.
        /// </summary>
        public event EventHandler<MonitoredDropZoneEventArgs> MonitoredDropZoneEvent = null;

		#endregion		

		/// <summary>
		/// The active stationery plugin and the path it was loaded from. ActivateStationeryPlugin
		/// compares that path with the configured one to decide whether the old plugin has to be
		/// disposed before a new one is loaded.
		/// </summary>
		renteBex.StationeryInterface.IStationeryPlugin _stationeryPlugin = null;
		string lastPluginPath = "";

		#region Methods

		/// <summary>
		/// Snapshot of PDF/A and ZUGFeRD settings taken by SavePDFASettings. Whether
		/// saved_PdfALevel has a value is what tells RestorePDFASettings that a snapshot is
		/// present.
		/// </summary>
		int? saved_PdfALevel = null;
		bool? saved_PdfAConvertToImage = null;
		int? saved_PdfAConvertImageRes = null;
        bool? saved_PdfaZugferd;
        string saved_PdfAZugferdFile;
        bool? saved_PdfaZugferdDelete;
        string saved_PdfaZugferdLevel;
        string saved_PdfaZugferdVersion;

		#region renteBex Interaction

		/// <summary>
		/// Re-reads the stationery files from the current folder and re-selects the previously
		/// selected form by name. Assigning SelectedStationery runs OnStationeryChanged, which
		/// updates the port paper size. The saved subtype is put back whenever it was non-empty,
		/// without checking that the reloaded form has it.
		/// </summary>
		public void RefreshStationeries()
		{
            // Captured before ReadFiles, because the selection is looked up by name in the same
            // collection that is about to be re-read.
            string formName = SelectedStationery != null ? SelectedStationery.FormName : "";
            string subType = SelectedStationery != null ? SelectedStationery.Subtype : "";

			Stationeries.ReadFiles(this.Config.CreateStationeryDefaults());
			this.SelectedStationery = Stationeries.FindByName(formName);

            if (this.SelectedStationery != null)
            {
                if (!string.IsNullOrEmpty(subType))
                {
                    this.SelectedStationery.Subtype = subType;
                }
            }
		}

		public event EventHandler StationeryChanged = null;
        public event EventHandler AutoRefreshStationery = null;

		/// <summary>
		/// Like RefreshStationeries, but can also switch folders. A non-empty newfolder that
		/// differs from the current one replaces both the stored folder setting and the collection;
		/// an empty or equal folder just re-reads the files. The previous subtype is restored only
		/// if the re-found form reports it through HasSubtype.
		/// </summary>
		public void ReloadStationeries(string newfolder)
		{
            string formName = SelectedStationery != null ? SelectedStationery.FormName : "";
            string subType = SelectedStationery != null ? SelectedStationery.Subtype : "";

			if (!string.IsNullOrEmpty(newfolder))
            {
            	// Compared with the path returned by GetSolvedStationeryFolder using IsPathEqual.
            	// An equal path keeps the existing collection object and only refreshes its files
            	// below.
            	if (!NETCommon.Shell.FileName.IsPathEqual(Config.GetSolvedStationeryFolder(), newfolder))
                {
					Config.StationeryFolder = newfolder;
					Stationeries = new renteBex.Actions.Stationery.StationeryCollection(newfolder);
				}
            }

			Stationeries.ReadFiles(this.Config.CreateStationeryDefaults());
			this.SelectedStationery = Stationeries.FindByName(formName);

            if (this.SelectedStationery != null && !string.IsNullOrEmpty(subType))
            {
                if (this.SelectedStationery.HasSubtype(subType)) this.SelectedStationery.Subtype = subType;
            }
		}

		public void DefinePluginStationery()
		{
			Stationeries.AddPluginStationery();
		}

		#endregion		

		#region IDisposable Members

		/// <summary>
		/// Writes the config back on dispose, except in service mode, where nothing is saved from
		/// here.
		/// </summary>
		public void Dispose()
		{
			if (!IsService)
			{
				SaveConfig();
			}
		}

		#endregion

        /// <summary>
        /// Writes Config to the path from GetConfigFilePath. Nothing is written before Initialize
        /// has created Config, or for a custom config file flagged read-only.
        /// </summary>
        public void SaveConfig()
        {
            if (Config != null)
            {
                if (IsCustomConfigFile && CustomConfigFileReadOnly) return;
                Config.Save(GetConfigFilePath());
            }
        }

        public static bool IsCustomConfigFile
        {
            get
            {
                return !string.IsNullOrEmpty(Application.CustomConfigFile);
            }
        }

		/// <summary>
		/// Applies the configured culture to both CurrentCulture and CurrentUICulture of the
		/// calling thread only; other threads keep their own culture. A null culture from Config
		/// leaves both unchanged.
		/// </summary>
		public void ChangeLanguage()
		{
			System.Globalization.CultureInfo ci = Config.GetCulture();
			if (ci != null)
			{
				System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture = ci;
			}
		}

		/// <summary>
		/// Uses per-user application data for the client and common application data otherwise,
		/// each with a GetName() subfolder that is created if missing. Example: a client gets
		/// &lt;user app data&gt;\renteBex.NET and the server gets &lt;common app
		/// data&gt;\renteBex.NET-Server.
		/// </summary>
		private string GetAppDataFolder()
		{
			// Get path to "Application Data" folder
            string folder = NETCommon.Shell.Folders.GetAppDataFolder();
			if (!IsClient) folder = NETCommon.Shell.Folders.GetCommonAppDataFolder();			
			folder = Path.Combine(folder, string.Format("{0}", GetName()));

			NETCommon.Shell.FileName.SafeCreateFolder(folder);

			return folder;
		}

		/// <summary>
		/// A custom config path is returned as given. Otherwise the result is renteBex.xml in the
		/// GetAppDataFolder folder, which this call creates if needed.
		/// </summary>
		public string GetConfigFilePath()
		{
            if (IsCustomConfigFile) return CustomConfigFile;
            else
            {
                string folder = GetAppDataFolder();
                return Path.Combine(folder, "renteBex.xml");
            }
		}

		/// <summary>
		/// First source for a missing client config: the renteBex.xml that sits beside the entry
		/// assembly.
		/// </summary>
		string GetInstallConfigFilePathClient()
		{
			string folder = NETCommon.Shell.Folders.GetEntryAssemblyFolder();		
			folder = Path.Combine(folder, "renteBex.xml");
			return folder;
		}

		/// <summary>
		/// Second source for a missing client config: the client-named folder under common
		/// application data. It is used only when the copy in the install folder does not exist.
		/// </summary>
		string GetCommonConfigFilePathClient()
		{
			string folder = NETCommon.Shell.Folders.GetCommonAppDataFolder();
			folder = Path.Combine(folder, @"renteBex.NET\renteBex.xml");
			return folder;
		}

		/// <summary>
		/// Sets the non-public static DefaultCreator property of PdfDocument by reflection. Any
		/// failure, such as the property not existing, is swallowed so that startup continues.
		/// </summary>
		private static void SetDefaults()
		{
			try
			{
				Type t = typeof(PdfDocument);
				t.InvokeMember(
					"DefaultCreator", 
					System.Reflection.BindingFlags.Static | 
					System.Reflection.BindingFlags.NonPublic | 
					System.Reflection.BindingFlags.SetProperty, 
					null, null, 
					new object[] { "renteBex.NET - www.docvendor.example" });
			}
			catch {}
		}

        /// <summary>
        /// Lists profile names as the *.xml file names, without extension, found in the action
        /// profile folder. A missing or unreadable folder yields an empty array instead of an
        /// exception.
        /// </summary>
        public string[] GetActionProfiles()
        {
            List<string> r = new List<string>();
            try
            {
                foreach (string s in Directory.GetFiles(this.Config.ActionProfileFolder, "*.xml"))
                {
                    r.Add(Path.GetFileNameWithoutExtension(s));
                }
            }
            catch { }
            return r.ToArray();
        }

        /// <summary>
        /// A profile whose root element is &lt;batch&gt; counts as the old format, which Initialize
        /// overwrites. An unreadable or missing file counts as not old, so it is left untouched.
        /// </summary>
        private static bool IsOldProfile(string filePath)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(filePath);
                if (doc.DocumentElement.Name == "batch") return true;
                return false;
            }
            catch
            {
                return false;
            }
        }

		/// <summary>
		/// Builds the instance in a fixed order, because each block below reads settings that
		/// earlier blocks loaded or filled in. The config must be loaded before folders get
		/// defaults, folders before stationeries and profiles, and Config and Stationeries before
		/// the port and drop zone use them. Reinitialize assigns current before calling this
		/// method, so any code reached from here that reads Application.Current gets this partly
		/// built instance instead of starting another initialization.
		/// </summary>
		private void Initialize()
		{
			// These two variable names resolve to empty text. GetVariableNames lists the same two
			// names first.
			NETCommon.Variables.VariableSolver.SolveToEmpty = new string[] { "template", "layout" };

            // When the license test passes, the PdfNET library is unlocked; otherwise
            // RefreshAllStationeries runs. Test caches its result, so later calls reuse this
            // outcome.
            if (Application.Test()) { PdfNET.License.Unlock(); PdfNET.License.UnlockService(); }
            else RefreshAllStationeries();

            // Publishes the client or server app ID in AppDomain data under a fixed key, for code
            // that reads it from there.
            AppDomain.CurrentDomain.SetData("renteBex_APPID", GetAppID());

			try
			{
				// The Sign folder sits beside the config file, so a custom config path moves it
				// too. An error while creating it only skips the GlobalProperties entry.
				string folder = System.IO.Path.GetDirectoryName(GetConfigFilePath());
				folder = System.IO.Path.Combine(folder, "Sign");
				NETCommon.Shell.FileName.SafeCreateFolder(folder);
				NETCommon.GlobalProperties.Set("SignProfiles", folder);
			}
			catch {}

			SetDefaults();

			// Create core objects                        

            ActionManager = new renteBex.Actions.ActionManager();
			// Config is constructed with this instance but loaded from file only further down, so
			// the steps between here and Config.Load do not read any config values.
			ClientActions = new ActionCollection(true);			
			Folders = new renteBexFolderCollection(this);
			Config = new renteBexConfig(this);

			// Copy config XML file

			string file = GetConfigFilePath();
			// A client that has no config of its own gets one copied from the install folder or,
			// failing that, from common application data. The copy does not overwrite, and if
			// neither source exists, Config.Load below is given a path with no file behind it.
			if (IsClient)
			{
				if (!NETCommon.Shell.FileName.SafeFileExists(file))
				{
					string srcFile = GetInstallConfigFilePathClient();
					if (NETCommon.Shell.FileName.SafeFileExists(srcFile))
					{
						NETCommon.Shell.FileName.SafeCopyFile(srcFile, file, false);
					}
					else
					{
						srcFile = GetCommonConfigFilePathClient();
						if (NETCommon.Shell.FileName.SafeFileExists(srcFile))
						{
							NETCommon.Shell.FileName.SafeCopyFile(srcFile, file, false);
						}
					}
				}
			}

            if (NETCommon.Shell.FileName.SafeFileExists(file))
            {
            }

			// The culture, date format and time format that follow are taken from the loaded
			// config, so they have to come after this call.
			Config.Load(file);
			ChangeLanguage();

			// Stored in AppDomain data so that other code can read the formats by key without
			// holding a reference to Config.
			AppDomain.CurrentDomain.SetData("DateFormat", Config.DateFormat);
			AppDomain.CurrentDomain.SetData("TimeFormat", Config.TimeFormat);

            // An empty stationery folder setting defaults to Stationeries under the app-data
            // folder and is stored back. A folder that is already set is only created on disk,
            // through its solved path.
            if (string.IsNullOrEmpty(Config.StationeryFolder))
            {
                string folder = GetAppDataFolder();
                folder = Path.Combine(folder, "Stationeries");
                NETCommon.Shell.FileName.SafeCreateFolder(folder);
                Config.StationeryFolder = folder;
            }
            else NETCommon.Shell.FileName.SafeCreateFolder(Config.GetSolvedStationeryFolder());

			// Runs only when no profile folder is configured. The folder defaults to
			// ActionProfiles under app data, and default.xml is written there if it is missing or
			// in the old <batch> format; errors while writing it are ignored.
			if (string.IsNullOrEmpty(Config.ActionProfileFolder))
			{
				Config.ActionProfileFolder = GetAppDataFolder();
				Config.ActionProfileFolder = Path.Combine(Config.ActionProfileFolder, "ActionProfiles");
				NETCommon.Shell.FileName.SafeCreateFolder(Config.ActionProfileFolder);

                try
                {
                    string filePath = Path.Combine(Config.ActionProfileFolder, "default.xml");
                    if (!NETCommon.Shell.FileName.SafeFileExists(filePath) || IsOldProfile(filePath))
                    {
                        // The default profile disables run, email, autoprint, metadata, security
                        // and sign2. It enables saveas to the user's documents folder with the
                        // original name and extension, overwrite on and the Save As dialog shown.
                        // The email engine and silent properties are preset while email stays
                        // disabled.
                        ActionCollection actionsList = new ActionCollection(true);
                        actionsList["run"].Enabled = false;
                        actionsList["email"].Enabled = false;
                        actionsList["autoprint"].Enabled = false;
						actionsList["email"].SetProperty("EngineTypeInt", 2);
						actionsList["email"].SetProperty("Silent", false);
						actionsList["metadata"].Enabled = false;
						actionsList["security"].Enabled = false;
						actionsList["sign2"].Enabled = false;
                        renteBex.Actions.IAction a2 = actionsList["saveas"];
                        a2.Enabled = true;
						a2.SetProperty("FolderPath", NETCommon.Shell.Folders.GetMyDocumentsFolder());
						a2.SetProperty("FileName", "%ORIGNAME%.%ORIGEXT%");
						a2.SetProperty("Overwrite", true);
						a2.SetProperty("ShowSaveAs", true);
                        actionsList.SaveToFile(filePath);
                    }
                }
                catch
                {
                }
			}

			// Both modes copy the bundled stationeries once. Only the client also copies
			// stationeries from renteBex\Stationery under per-user app data.
			if (IsClient)
            {
            	SyncStats();
            	SyncStatsPdfa();
				MigrateStationeries();
			}
			else
			{
				SyncStats();
				SyncStatsPdfa();
			}

            // A client with no drop-zone folder gets DropZone under app data, created on disk and
            // stored in the config; the server gets no default here.
            if (IsClient)
            {
                string folder = Config.MonitoredFolder;
                if (string.IsNullOrEmpty(folder))
                {
                    folder = Path.Combine(GetAppDataFolder(), "DropZone");
                    NETCommon.Shell.FileName.SafeCreateFolder(folder);
                    Config.MonitoredFolder = folder;
                }
            }

            // Called before the stationery collection is built, so the plugin, or null, is already
            // published in AppDomain data when ReadFiles runs below.
            ActivateStationeryPlugin();

			// For a fresh instance, Stationeries is still null up to this line, so none of the
			// earlier steps may use the stationery members.
			this.Stationeries = new renteBex.Actions.Stationery.StationeryCollection(Config.GetSolvedStationeryFolder());

            // Load stationeries
            XmlElement node = Config.StationeriesSection.XmlElement["stationeries"];
            // Stationery entries stored in the config are read first, and the folder's files are
            // read on top of them. Without the config section, only the files are read.
            if (node != null)
            {
                ((NETCommon.DataAccessLayer.XmlDataObject)Stationeries).ReadFromXml(node);
                Stationeries.ReadFiles(this.Config.CreateStationeryDefaults());
            }
            else
            {
                Stationeries.ReadFiles(this.Config.CreateStationeryDefaults());
            }

			// Load global action lists
			string defProfile = Path.Combine(this.Config.ActionProfileFolder, "default.xml");
			// The global action list comes from the config's action-list section when that exists,
			// otherwise from the same defaults as the default profile. In both cases default.xml
			// is written from the list when that file is missing or in the old format.
			node = Config.ActionsSection.XmlElement["action-list"];
			if (node != null)
			{
                ClientActions.ReadFromXml(node);
                if (!System.IO.File.Exists(defProfile) || IsOldProfile(defProfile)) ClientActions.SaveToFile(defProfile);
				
			}
			else
			{
				ClientActions["run"].Enabled = false;
				ClientActions["email"].Enabled = false;
				ClientActions["autoprint"].Enabled = false;
				ClientActions["email"].SetProperty("EngineTypeInt", 2);
				ClientActions["email"].SetProperty("Silent", false);
				ClientActions["metadata"].Enabled = false;
				ClientActions["security"].Enabled = false;
				ClientActions["sign2"].Enabled = false;
				renteBex.Actions.IAction a2 = ClientActions["saveas"];
                a2.Enabled = true;
				a2.SetProperty("FolderPath", NETCommon.Shell.Folders.GetMyDocumentsFolder());
                a2.SetProperty("FileName", "%ORIGNAME%.%ORIGEXT%");
                a2.SetProperty("Overwrite", true);
                a2.SetProperty("ShowSaveAs", true);
                if (!System.IO.File.Exists(defProfile) || IsOldProfile(defProfile)) ClientActions.SaveToFile(defProfile);
			}

			// The current profile is loaded on top of the list. If its file is missing,
			// default.xml is used instead and the setting is reset. Example: CurrentActionProfile
			// "invoices" with no invoices.xml loads default.xml and stores "default".
			string curProfileFile = System.IO.Path.Combine(Config.ActionProfileFolder, Config.CurrentActionProfile + ".xml");
			if (!System.IO.File.Exists(curProfileFile))
			{
				curProfileFile = defProfile;
				Config.CurrentActionProfile = "default";
			}
            ClientActions.LoadFromFile(curProfileFile, true);

			// Stationery is applied separately through AddStationery, so an action named
			// Stationery that a loaded profile brought in is removed from the client list.
			renteBex.Actions.IAction stat = ClientActions.FindByName("Stationery");
			if (stat != null)
			{
				ClientActions.Remove(stat);
			}

			// Load renteBexFolders
			Config.LoadFolders();

			// Ensure some settings

			if (string.IsNullOrEmpty(this.Config.LogFolder))
			{
				// When unset, the log folder defaults to the GetName() folder under common
				// application data, in both modes.
				string folder = NETCommon.Shell.Folders.GetCommonAppDataFolder();
				folder = Path.Combine(folder, GetName());
				NETCommon.Shell.FileName.SafeCreateFolder(folder);
				this.Config.LogFolder = folder;
			}

			if (string.IsNullOrEmpty(this.Config.FileCaptureFolder))
			{
				// Uses the per-user app data folder directly instead of GetAppDataFolder. As a
				// result, even the server defaults FileCapture into a per-user GetName() folder.
				this.Config.FileCaptureFolder = Path.Combine(NETCommon.Shell.Folders.GetAppDataFolder(), string.Format(@"{0}\FileCapture", GetName()));
				NETCommon.Shell.FileName.SafeCreateFolder(Config.FileCaptureFolder);
			}

			// Only the server configures the log here, and an already initialized log keeps its
			// path. Errors and warnings are logged whenever ErrorLog is set; information entries
			// only when both Debug and ErrorLog are set.
			if (!IsClient)
			{
			    if (!Log.IsInitialized())
			    {
			        Log.LogFilePath = System.IO.Path.Combine(this.Config.LogFolder, "renteBex.log");
			        Log.Init<renteBex.Actions.renteBexLogEntry>("renteBex.NET-Server");
			    }

			    Log.LogErrors = this.Config.ErrorLog;
				Log.LogWarnings = this.Config.ErrorLog;
				Log.LogInformation = this.Config.Debug && this.Config.ErrorLog;
			}

            // The action XML file defaults to renteBexActions.xml, and its folder to the app-data
            // folder, when either is unset.
            if (string.IsNullOrEmpty(this.Config.ActionXmlFileName))
            {
                this.Config.ActionXmlFileName = "renteBexActions.xml";
            }

            if (string.IsNullOrEmpty(this.Config.ActionXmlFolder))
            {
                this.Config.ActionXmlFolder = GetAppDataFolder();
            }

            // Init BatchProcessor
            this.BatchProcessor = new BatchProcessor(this);

            // Init Port
            Port = new renteBexPort(this);

			// Client only. When Port.Init succeeds, the port is configured with monitoring on
			// exactly when wait mode is off; then the selected stationery's paper size is pushed
			// and the refresh task is set up. OnStationeryChanged runs even if Init failed, and it
			// returns early when no port exists.
			if (IsClient)
			{
			    if (Port.Init())
			    {
			        Port.ConfigurePort();
			        Port.ConfigurePortMonitoring(Port.GetWaitMode() ? false : true);
			    }
			    OnStationeryChanged(SelectedStationery);

			    InitStationeryRefreshTask();
                    
                Log.Information("Initialize() 32");
			}

			Q = new FileQueue();

            // The drop-zone worker starts here only for a client with monitoring enabled;
            // StartMonitorDropZone can also be called later.
            if (IsClient)
            {
                if (Config.MonitoredFolderEnabled)
                {
                    StartMonitorDropZone();
                }
            }

            try
            {
                // The local service is hosted only for a client with ClientApi on.
                // RegisterWebService starts its own thread and reports host errors through the
                // log, so this catch only sees errors from starting that thread.
                if (IsClient && Config.ClientApi) RegisterWebService();
            }
            catch { }

		}

		
        /// <summary>
        /// Opens a ServiceHost around one renteBexWebService instance on local TCP port 14321,
        /// running on a background STA thread. The endless sleep loop keeps that thread alive, and
        /// because it is a background thread it does not keep the process from exiting. A failure
        /// while creating or opening the host is logged with its stack trace and ends the thread.
        /// </summary>
        public static void RegisterWebService()
        {
            try
            {
                System.Threading.Thread th = new System.Threading.Thread(delegate ()
                {
                    try
                    {
						string s = System.Diagnostics.Process.GetCurrentProcess().Id.ToString();
                        
                        serviceInstance = new renteBexWebService();

                        //Create the URI address where the service will run
                        Uri serviceURI = new Uri("net.tcp://localhost:14321/renteBexNET");

                        //Create the ServiceHost
                        serviceHost = new ServiceHost(serviceInstance, serviceURI);

                        //Open the ServiceHost to start listening for messages.
                        serviceHost.Open();

                        while (true)
                        {
                            System.Threading.Thread.Sleep(10);
                        }
                    }
                    catch (Exception ex)
                    {
                        try
                        {
                            System.Diagnostics.StackTrace dd = new System.Diagnostics.StackTrace(ex, true);
                            string s = ex.Message + "\r\n" + dd.ToString();
                            if (!string.IsNullOrEmpty(s))
                            {
                                Log.Error(s);
                            }
                        }
                        catch { }
                    }
                });
                th.SetApartmentState(System.Threading.ApartmentState.STA);
                th.IsBackground = true;
                th.Start();
            }
            catch { }
        }

        // Packs custom files for stationeries
        private static void PackFiles(XmlDocument docu, string elementName, string destFolder)
        {
            // Each element with the given tag holds a file path as its text. Files that exist are
            // copied into destFolder, which is created on first use, under the path returned by
            // GetUniquePath, with overwrite on. Paths that do not exist are skipped without
            // notice.
            foreach (XmlElement e in docu.DocumentElement.GetElementsByTagName(elementName))
            {
                string file = e.InnerText;
                if (NETCommon.Shell.FileName.SafeFileExists(file))
                {
                    NETCommon.Shell.FileName.SafeCreateFolder(destFolder);

                    string destFile = System.IO.Path.Combine(destFolder, System.IO.Path.GetFileName(file));
                    destFile = NETCommon.Shell.FileName.GetUniquePath(destFile);

                    NETCommon.Shell.FileName.SafeCopyFile(file, destFile, true);
                }
            }
        }

        /// <summary>
        /// Packs the whole config folder into a zip. It saves the config, adds an external
        /// stationery folder and the files referenced by appendfile, insertfile, background-pdf and
        /// pdfatt-att-files, builds the zip, and then removes the staging folders OtherFiles and
        /// Atts. On any exception it returns false with errorMessage set and no zip file.
        /// ImportServerConfig reads this layout back.
        /// </summary>
        public bool SaveServerConfig(out string zipFile, string extension, out string errorMessage)
        {
            zipFile = "";
            errorMessage = "";

            try
            {
                // Save base config
                SaveConfig();

                // Pack config file
                string srcIniFile = GetConfigFilePath();
                string srcFolder = System.IO.Path.GetDirectoryName(srcIniFile);

                // Runs only when the stationery folder is not the config folder's own Stationeries
                // subfolder, compared case-insensitively with trailing backslashes ignored. Its
                // top-level files are copied into Stationeries\$OtherStationeries so that the zip
                // carries them. Example: D:\Forms\a.pdf is packed as
                // Stationeries\$OtherStationeries\a.pdf and imported as Stationeries\a.pdf.
                string statSrcFolder = this.Config.GetSolvedStationeryFolder().TrimEnd('\\');
                string statDestFolder = System.IO.Path.Combine(srcFolder, "Stationeries").TrimEnd('\\');
                if (StringComparer.InvariantCultureIgnoreCase.Compare(statSrcFolder, statDestFolder) != 0)
                {
                    string x = System.IO.Path.Combine(statDestFolder, "$OtherStationeries");
                    NETCommon.Shell.FileName.SafeCreateFolder(x);
                    foreach (string f in System.IO.Directory.GetFiles(statSrcFolder))
                    {
                        NETCommon.Shell.FileName.SafeCopyFileToFolder(f, x, true);
                    }
                }

                XmlDocument doc = new XmlDocument();
                doc.Load(srcIniFile);

                string otherFilesFolder = System.IO.Path.Combine(srcFolder, "OtherFiles");
                string attsFolder = System.IO.Path.Combine(srcFolder, "Atts");

                try
                {
                    PackFiles(doc, "appendfile", otherFilesFolder);
                    PackFiles(doc, "insertfile", otherFilesFolder);
                    PackFiles(doc, "background-pdf", otherFilesFolder);

                    // Attachment files are collected only when exactly one pdfatt-att-files
                    // element exists. Its text is pipe-separated pairs, a path followed by a name,
                    // so only the even indexes are paths. Example: "C:\a.txt|A|C:\b.txt|B" copies
                    // a.txt and b.txt into Atts.
                    XmlNodeList nodes = doc.DocumentElement.GetElementsByTagName("pdfatt-att-files");
                    if (nodes != null)
                    {
                        if (nodes.Count == 1)
                        {
                            string s = nodes[0].InnerText;

                            if (!string.IsNullOrEmpty(s))
                            {
                                string[] vars = s.Split('|');

                                for (int i = 0; i < vars.Length; i += 2)
                                {
                                    try
                                    {
                                        string x = vars[i];
                                        if (NETCommon.Shell.FileName.SafeFileExists(x))
                                        {
                                            NETCommon.Shell.FileName.SafeCreateFolder(attsFolder);
                                            NETCommon.Shell.FileName.SafeCopyFileToFolder(x, attsFolder, true);
                                        }
                                    }
                                    catch { }
                                }
                            }
                        }
                    }

                    // The zip gets a fresh temp name with the requested extension and is built
                    // recursively from the config folder, so it includes OtherFiles and Atts
                    // before the finally block removes them.
                    zipFile = NETCommon.Shell.FileName.GetTempFile(extension);

                    ICSharpCode.SharpZipLib.Zip.FastZip fz = new ICSharpCode.SharpZipLib.Zip.FastZip();
                    fz.CreateZip(zipFile, srcFolder, true, "");
                    return true;
                }
                finally
                {
                    // Runs on both success and failure, so the staging folders are cleared and
                    // removed from the config folder either way.
                    NETCommon.Shell.FileName.SafeClearFolder(otherFilesFolder);
                    NETCommon.Shell.FileName.SafeClearFolder(attsFolder);

                    NETCommon.Shell.FileName.SafeDeleteFolder(attsFolder, false);
                    NETCommon.Shell.FileName.SafeDeleteFolder(otherFilesFolder, false);
                }
            }
            catch (System.Exception ex)
            {
                // A zip file that was already created before the failure is deleted, so the caller
                // gets no partial file.
                if (!string.IsNullOrEmpty(zipFile)) NETCommon.Shell.FileName.SafeDeleteFile(zipFile);
                zipFile = "";
                errorMessage = NETCommon.Utils.GetExceptionMessage(ex);
                return false;
            }
        }

        /// <summary>
        /// Replaces the contents of the app-data config folder with a zip made by SaveServerConfig,
        /// then rewrites the paths inside renteBex.xml to point into that folder. Any exception
        /// returns false. Once clearing has started, a later failure can leave the folder only
        /// partly replaced.
        /// </summary>
        public bool ImportServerConfig(string fileName)
        {
            try
            {
                // Extraction goes into a fresh GUID-named folder under temp, so the extracted
                // files are not mixed with other files.
                string fz = System.IO.Path.Combine(NETCommon.Shell.Folders.GetTempFolder(), System.Guid.NewGuid().ToString().Trim('{', '}'));

                ICSharpCode.SharpZipLib.Zip.FastZip fz2 = new ICSharpCode.SharpZipLib.Zip.FastZip();
                fz2.ExtractZip(fileName, fz, "");

                string destFolder = GetAppDataFolder();
                string otherFilesFolder = System.IO.Path.Combine(destFolder, "OtherFiles");
                string attsFolder = System.IO.Path.Combine(destFolder, "Atts");

                // The archive must hold a readable config before the current one is cleared.
                new XmlDocument().Load(System.IO.Path.Combine(fz, "renteBex.xml"));

                // All files in the target folder are cleared and every subfolder is deleted; a
                // subfolder that cannot be deleted is skipped.
                NETCommon.Shell.FileName.SafeClearFolder(destFolder);

                foreach (string s in System.IO.Directory.GetDirectories(destFolder))
                {
                    try
                    {
                        System.IO.Directory.Delete(s, true);
                    }
                    catch { }
                }

                // Copies every extracted file to the same relative path under the target folder.
                // Example: <temp>\<guid>\Stationeries\$OtherStationeries\a.pdf gives the relative
                // path Stationeries\$OtherStationeries\a.pdf, and removing the $OtherStationeries
                // segment places the file at Stationeries\a.pdf.
                foreach (string s in System.IO.Directory.GetFiles(fz, "*.*", System.IO.SearchOption.AllDirectories))
                {
                    int lastSepIdx = fz.LastIndexOf('\\');
                    string relFolder = fz.Substring(lastSepIdx + 1);

                    string relFile = s.Replace(fz, "").TrimStart('\\', System.IO.Path.DirectorySeparatorChar);
                    string destFile = System.IO.Path.Combine(destFolder, relFile);

                    destFile = destFile.Replace(System.IO.Path.DirectorySeparatorChar + "$OtherStationeries", "");

                    string f = System.IO.Path.GetDirectoryName(destFile);
                    NETCommon.Shell.FileName.SafeCreateFolder(f);

                    NETCommon.Shell.FileName.SafeCopyFile(s, destFile, true);
                }

                // Update config file
                string sConfigFile = System.IO.Path.Combine(destFolder, "renteBex.xml");

                // Top-level settings in renteBex.xml are stored as a Value attribute on elements
                // inside sections, which is the XmlSetter default. The stationery, file-capture
                // and drop-zone folders are pointed at the new folder, and the log folder at the
                // folder itself.
                XmlSetter setter = new XmlSetter(sConfigFile);

                string statFolder = System.IO.Path.Combine(destFolder, "Stationeries");
                setter.SetValue("general", "stationeryfolder", statFolder);

                string f2 = System.IO.Path.Combine(destFolder, "FileCapture");
                NETCommon.Shell.FileName.SafeCreateFolder(f2);
                setter.SetValue("general", "filecapturefolder", f2);

                string f3 = System.IO.Path.Combine(destFolder, "DropZone");
                NETCommon.Shell.FileName.SafeCreateFolder(f3);
                setter.SetValue("general", "monitored-folder", f3);

                setter.SetValue("general", "logfolder", destFolder);

                // A configured action XML folder is created only when it is a local path; a path
                // starting with \\ is left alone.
                string s2 = setter.GetValue("general", "actionxmlfolder");
                if (!string.IsNullOrEmpty(s2))
                {
                    if (!s2.StartsWith(@"\\"))
                    {
                        NETCommon.Shell.FileName.SafeCreateFolder(s2);
                    }
                }

                // The actions in the global list store their file settings as element text, so
                // UseAttribute is turned off. Depending on the action type, the referenced paths
                // are moved into the folders the zip restored: stationery file names into
                // Stationeries, merge and background files into OtherFiles, and attachments into
                // Atts.
                XmlElement docEl = setter.Element["actions"];
                if (docEl != null && docEl["action-list"] != null)
                {
                    foreach (XmlElement e in docEl["action-list"].GetElementsByTagName("action"))
                    {
                        XmlSetter filter = new XmlSetter(e);
                        filter.UseAttribute = false;

                        switch (filter.GetValue("type"))
                        {
                            case "stationery":
                                {
                                    string file = filter.GetValue("stationery", "filepath");
                                    file = System.IO.Path.Combine(statFolder, System.IO.Path.GetFileName(file));
                                    filter.SetValue("stationery", "filepath", file);
                                }
                                break;
                            case "merge":
                                {
                                    string file = filter.GetValue("appendfile");
                                    if (!string.IsNullOrEmpty(file))
                                    {
                                        file = NETCommon.Shell.FileName.ChangeFolderOfFile(file, otherFilesFolder);
                                        filter.SetValue("appendfile", file);
                                    }

                                    file = filter.GetValue("insertfile");
                                    if (!string.IsNullOrEmpty(file))
                                    {
                                        file = NETCommon.Shell.FileName.ChangeFolderOfFile(file, otherFilesFolder);
                                        filter.SetValue("insertfile", file);
                                    }
                                }
                                break;
                            case "background pages":
                                {
                                    string file = filter.GetValue("background-pdf");
                                    if (!string.IsNullOrEmpty(file))
                                    {
                                        file = NETCommon.Shell.FileName.ChangeFolderOfFile(file, otherFilesFolder);
                                        filter.SetValue("background-pdf", file);
                                    }
                                }
                                break;
                            case "attachments":
                                {
                                    string files = filter.GetValue("pdfatt-att-files");
                                    // An empty attachment list skips to the next action element
                                    // without writing, because continue applies to the enclosing
                                    // foreach and not to the switch.
                                    if (string.IsNullOrEmpty(files)) continue;
                                    string[] arr = files.Split('|');
                                    string newVal = "";

                                    // Rebuilds the pipe list with each path moved into Atts and
                                    // its paired value kept. Example: "C:\x\a.txt|A|" splits into
                                    // three items and becomes "<app data>\Atts\a.txt|A|". The
                                    // trailing empty item has no partner, so reading its pair
                                    // throws and the catch drops it.
                                    for (int i = 0; i < arr.Length; i += 2)
                                    {
                                        try
                                        {
                                            string item = NETCommon.Shell.FileName.ChangeFolderOfFile(arr[i], attsFolder);
                                            string overrideVal = arr[i + 1];
                                            newVal += item + "|";
                                            newVal += overrideVal + "|";
                                        }
                                        catch { }
                                    }
                                    filter.SetValue("pdfatt-att-files", newVal);
                                }
                                break;
                        }
                    }
                }

                // The same rewriting runs for the actions nested in each configured folder under
                // folders/folders.
                XmlElement docEl2 = setter.Element["folders"];
                if (docEl2 != null && docEl2["folders"] != null)
                {
                    foreach (XmlElement e2 in docEl2["folders"].GetElementsByTagName("folder"))
                    {
                        foreach (XmlElement e in e2.GetElementsByTagName("action"))
                        {
                            XmlSetter filter = new XmlSetter(e);
                            filter.UseAttribute = false;

                            switch (filter.GetValue("type"))
                            {
                                case "stationery":
                                    {
                                        string file = filter.GetValue("stationery", "filepath");
                                        file = System.IO.Path.Combine(statFolder, System.IO.Path.GetFileName(file));
                                        filter.SetValue("stationery", "filepath", file);
                                    }
                                    break;
                                case "merge":
                                    {
                                        string file = filter.GetValue("appendfile");
                                        if (!string.IsNullOrEmpty(file))
                                        {
                                            file = NETCommon.Shell.FileName.ChangeFolderOfFile(file, otherFilesFolder);
                                            filter.SetValue("appendfile", file);
                                        }

                                        file = filter.GetValue("insertfile");
                                        if (!string.IsNullOrEmpty(file))
                                        {
                                            file = NETCommon.Shell.FileName.ChangeFolderOfFile(file, otherFilesFolder);
                                            filter.SetValue("insertfile", file);
                                        }
                                    }
                                    break;
                                case "background pages":
                                    {
                                        string file = filter.GetValue("background-pdf");
                                        if (!string.IsNullOrEmpty(file))
                                        {
                                            file = NETCommon.Shell.FileName.ChangeFolderOfFile(file, otherFilesFolder);
                                            filter.SetValue("background-pdf", file);
                                        }
                                    }
                                    break;
                                case "attachments":
                                    {
                                        string files = filter.GetValue("pdfatt-att-files");
                                        if (string.IsNullOrEmpty(files)) continue;
                                        string[] arr = files.Split('|');
                                        string newVal = "";

                                        for (int i = 0; i < arr.Length; i += 2)
                                        {
                                            try
                                            {
                                                string item = NETCommon.Shell.FileName.ChangeFolderOfFile(arr[i], attsFolder);
                                                string overrideVal = arr[i + 1];
                                                newVal += item + "|";
                                                newVal += overrideVal + "|";
                                            }
                                            catch { }
                                        }
                                        filter.SetValue("pdfatt-att-files", newVal);
                                    }
                                    break;
                            }
                        }
                    }
                }

                // Finally, every stationery element anywhere in the document has its filepath
                // moved into Stationeries, which also covers entries outside the action lists.
                foreach (XmlElement e in setter.Element.GetElementsByTagName("stationery"))
                {
                    XmlSetter filter = new XmlSetter(e);
                    filter.UseAttribute = false;

                    string file = filter.GetValue("filepath");
                    file = NETCommon.Shell.FileName.ChangeFolderOfFile(file, statFolder);
                    filter.SetValue("filepath", file);
                }

                // The element-based setters changed this same document in place, so this one save
                // writes all the edits.
                setter.SaveDocument(sConfigFile);

                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// Reads and writes settings held in child elements of Element, either through their Value
        /// attribute (the default) or through their inner text. A missing element or attribute
        /// makes GetValue return an empty string and SetValue do nothing, because the resulting
        /// exception is caught.
        /// </summary>
        class XmlSetter
        {
            XmlDocument Doc = null;
            public XmlElement Element = null;
            public bool UseAttribute = true;

            public void SaveDocument(string filePath)
            {
                if (Doc != null)
                {
                    Doc.Save(filePath);
                }
            }

            public XmlSetter(string xmlFile)
            {
                Doc = new XmlDocument();
                Doc.Load(xmlFile);
                Element = Doc.DocumentElement;
            }

            /// <summary>
            /// Wraps an element of a document that is already loaded. Doc stays null, so
            /// SaveDocument does nothing and the changes are saved through the document that owns
            /// the element.
            /// </summary>
            public XmlSetter(XmlElement rootElement)
            {
                Element = rootElement;
            }

            public string GetValue(string settingName)
            {
                return GetValue("", settingName);
            }

            public void SetValue(string settingName, string settingValue)
            {
                SetValue("", settingName, settingValue);
            }

            /// <summary>
            /// An empty section name addresses Element[settingName] directly; otherwise
            /// Element[sectionName][settingName] is used. Only nodes that already exist are
            /// changed; none are created.
            /// </summary>
            public void SetValue(string sectionName, string settingName, string settingValue)
            {
                try
                {
                    if (string.IsNullOrEmpty(sectionName))
                    {
                        if (this.UseAttribute) Element[settingName].Attributes["Value"].Value = settingValue;
                        else Element[settingName].InnerText = settingValue;
                    }
                    else
                    {
                        if (this.UseAttribute) Element[sectionName][settingName].Attributes["Value"].Value = settingValue;
                        else Element[sectionName][settingName].InnerText = settingValue;
                    }
                }
                catch { }
            }

            public string GetValue(string sectionName, string settingName)
            {
                try
                {
                    if (string.IsNullOrEmpty(sectionName))
                    {
                        if (this.UseAttribute) return Element[settingName].Attributes["Value"].Value;
                        return Element[settingName].InnerText;
                    }
                    else
                    {
                        if (this.UseAttribute) return Element[sectionName][settingName].Attributes["Value"].Value;
                        return Element[sectionName][settingName].InnerText;
                    }
                }
                catch { return ""; }
            }
        }

        /// <summary>
        /// Worker loop for the drop zone. In real-time mode (MonitorMode 0) it collects created or
        /// changed PDF names from a watcher and fires once the folder has been quiet long enough;
        /// otherwise it polls the folder. Settings are read once at start, so a change takes effect
        /// only when the worker is restarted. An exception such as a missing folder ends the thread
        /// without any report.
        /// </summary>
        private void DropZoneThreadProc(object data)
        {
            try
            {
                try
                {
                    bool real_Time_Monitoring = Current.Config.MonitorMode == 0;

                    string monitoredDropzone = Current.Config.MonitoredFolder;
                    // Expand env variables
                    monitoredDropzone = NETCommon.Shell.FileName.ExpandENV(monitoredDropzone);

                    using (System.IO.FileSystemWatcher watcher = new System.IO.FileSystemWatcher(monitoredDropzone, "*.pdf"))
                    {
                        // The watcher times out after 100 ms, and a batch is released once every
                        // recorded file is older than 1.5 s. dic maps each lower-cased name to the
                        // name as reported, and dic2 maps it to when it was last seen.
                        int timeOutMilliseconds = 100;
                        double waitTime = 1.5;
                        DateTime lastFileDetectedTime = DateTime.Now;
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        Dictionary<string, DateTime> dic2 = new Dictionary<string, DateTime>();

                        while (!dropThreadCancel)
                        {
                            if (real_Time_Monitoring)
                            {
                                // Wait until a new change occurs
                                try
                                {
                                    // Wait
                                    System.IO.WaitForChangedResult changeResult = watcher.WaitForChanged(
                                        System.IO.WatcherChangeTypes.Created | 
                                        System.IO.WatcherChangeTypes.Changed, 
                                        timeOutMilliseconds);

                                    // Check for timeout
                                    if (changeResult.TimedOut)
                                    {
                                        // On each timeout, counts the recorded files that have
                                        // been quiet for more than 1.5 s; the batch fires only
                                        // when all of them are. With nothing recorded both counts
                                        // are zero, so the dictionaries are cleared and nothing
                                        // fires. Example: a.pdf seen at 0.0 s and b.pdf at 1.0 s
                                        // still wait at 1.6 s, when only a is quiet, and fire at
                                        // the first timeout after 2.5 s.
                                        int l = 0;
                                        DateTime now = DateTime.Now;
                                        foreach (KeyValuePair<string, DateTime> kv in dic2)
                                        {
                                            double s = (now - kv.Value).TotalSeconds;
                                            if (s > waitTime) l++;
                                        }

                                        if (l == dic2.Count)
                                        {
                                            List<string> files = new List<string>();
                                            foreach (KeyValuePair<string, string> kv in dic) files.Add(System.IO.Path.Combine(monitoredDropzone, kv.Value));
                                            dic.Clear();
                                            dic2.Clear();

                                            if (files.Count > 0)
                                            {
                                                // Fire event
                                                try
                                                {
                                                    // Fires one event for each PDF currently in the
                                                    // folder, not only for the recorded names. The
                                                    // recorded names are used only if listing the folder
                                                    // fails.
                                                    string[] files2 = System.IO.Directory.GetFiles(monitoredDropzone, "*.pdf");
                                                    foreach (string f in files2) FireMonitoredDropZoneEvent(new string[] { f });
                                                }
                                                catch { foreach (string f in files) FireMonitoredDropZoneEvent(new string[] { f }); }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Keyed by lower-case name, so repeated events for one
                                        // file, in any letter case, update a single entry and push
                                        // back its quiet time.
                                        string s = changeResult.Name.ToLower();

                                        lastFileDetectedTime = DateTime.Now;
                                        dic[s] = changeResult.Name;
                                        dic2[s] = lastFileDetectedTime;
                                    }
                                }
                                catch
                                {
                                    // A watcher error pauses 100 ms and the loop retries, instead
                                    // of ending the loop.
                                    System.Threading.Thread.Sleep(100);
                                }
                            }
                            else
                            {
                                // Check if new, wait 2 sec
                                try
                                {
                                    // Polling mode fires only for the first listed PDF after a 2 s
                                    // pause and then lists again, so other files wait for later
                                    // passes.
                                    List<string> files = new List<string>(System.IO.Directory.GetFiles(monitoredDropzone, "*.pdf"));
                                    if (files.Count > 0)
                                    {
                                        System.Threading.Thread.Sleep(2000); // Wait - important
                                        // Fire event
                                        FireMonitoredDropZoneEvent(new string[] { files[0] });
                                    }
                                }
                                catch
                                {
                                    // A listing error, such as a missing folder, pauses 1 s before
                                    // the next attempt.
                                    System.Threading.Thread.Sleep(1000);
                                }
                            }
                        }
                    }
                }
                catch { }
            }
            finally
            {
                // Cleared on every exit from the worker, so StartMonitorDropZone can start a new
                // one; the event is set so that the wait in StopMonitorDropZone returns.
                dropZoneThread = null;
                try
                {
                    if (dropZoneEvent != null)
                    {
                        dropZoneEvent.Set();
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Copies the delegate before the null check, so a handler removed in the meantime is not
        /// called through a null reference. Handler exceptions are swallowed and do not stop the
        /// worker loop.
        /// </summary>
        protected virtual void OnMonitoredDropZoneEvent(MonitoredDropZoneEventArgs e)
        {
            try
            {
                EventHandler<MonitoredDropZoneEventArgs> x = MonitoredDropZoneEvent;
                if (x != null) x(this, e);
            }
            catch { }
        }

        private void FireMonitoredDropZoneEvent(string[] files)
        {
            // Fire event
            OnMonitoredDropZoneEvent(new MonitoredDropZoneEventArgs(files));
        }

        /// <summary>
        /// Does nothing while a worker exists. Otherwise the cancel flag is reset and a new
        /// unsignalled event is made before the background thread starts. The event is also passed
        /// as the start argument, though the worker uses the field. Returns after a 100 ms pause.
        /// </summary>
        public void StartMonitorDropZone()
        {
            if (dropZoneThread != null) return;

            dropThreadCancel = false;
            dropZoneEvent = new System.Threading.ManualResetEvent(false);
            this.dropZoneThread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(DropZoneThreadProc));
            dropZoneThread.IsBackground = true;
            dropZoneThread.Start(dropZoneEvent);

            System.Threading.Thread.Sleep(100);
        }

        /// <summary>
        /// Sets the cancel flag and waits at most 1 s for the worker to signal its exit; it neither
        /// waits longer nor aborts the thread. A worker still inside its 2 s polling pause can
        /// therefore outlive this call.
        /// </summary>
        public void StopMonitorDropZone()
        {
            if (this.dropZoneThread == null) return;

            try
            {
                try
                {
                    dropThreadCancel = true;
                    dropZoneEvent.WaitOne(1000, true);
                }
                catch { }
            }
            finally
            {
            }

        }

        /// <summary>
        /// For a client with monitoring enabled, returns the drop-zone PDFs oldest first by last
        /// write time; otherwise, or on any error, an empty array. Example: a file written 5 s ago
        /// comes before one written 2 s ago.
        /// </summary>
        public string[] GetFilesFromDropZone()
        {
            string[] files;

            if (IsClient && Config.MonitoredFolderEnabled)
            {
                try
                {
                    List<System.IO.FileInfo> fileList = new List<System.IO.FileInfo>();

                    string[] files2 = System.IO.Directory.GetFiles(Config.MonitoredFolder, "*.pdf");
                    foreach (string f in files2)
                    {
                        System.IO.FileInfo fi = new System.IO.FileInfo(f);
                        fileList.Add(fi);
                    }

                    fileList.Sort(delegate(System.IO.FileInfo f1, System.IO.FileInfo f2)
                    {
                        return f1.LastWriteTime.CompareTo(f2.LastWriteTime);
                    });

                    List<string> fileList2 = new List<string>();
                    foreach (System.IO.FileInfo fi in fileList) fileList2.Add(fi.FullName);
                    files = fileList2.ToArray();
                }
                catch
                {
                    files = new string[0];
                }
            }
            else files = new string[0];

            return files;
        }

		public renteBex.StationeryInterface.IStationeryPlugin StationeryPlugin
		{
			get
			{
				return _stationeryPlugin;
			}
		}

        /// <summary>
        /// Loads the configured options plugin assembly and returns a new instance of the first
        /// type that carries exactly OptionsPluginAttribute. Returns null when the plugin is
        /// disabled, the file is missing, loading fails or the instance does not implement
        /// IOptionsPlugin. Each call creates a new instance.
        /// </summary>
        public renteBex.StationeryInterface.IOptionsPlugin GetOptionsPlugin()
        {
            if (Config.EnableOptionsPlugin)
            {
                if (NETCommon.Shell.FileName.SafeFileExists(Config.OptionsPluginPath))
                {
                    try
                    {
                        System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFrom(Config.OptionsPluginPath);

                        foreach (Type t in assembly.GetTypes())
                        {
                            try
                            {
                                foreach (Attribute attr in t.GetCustomAttributes(false))
                                {
                                    if (attr.GetType() == typeof(renteBex.StationeryInterface.OptionsPluginAttribute))
                                    {

                                        renteBex.StationeryInterface.IOptionsPlugin p = assembly.CreateInstance(t.FullName) as renteBex.StationeryInterface.IOptionsPlugin;
                                        return p;
                                    }
                                }
                            }
                            catch
                            { }

                        }
                    }
                    catch { }
                }
            }
            return null;
        }

		/// <summary>
		/// Disposes the current plugin when the configured path has changed or the plugin is
		/// disabled, then drops the reference in every case. If the plugin is enabled and the file
		/// exists, each type marked with StationeryPluginAttribute whose instance implements the
		/// interface is created and initialized, and the last one to succeed is kept. The result,
		/// possibly null, is published as StationeryPluginInterface in AppDomain data.
		/// </summary>
		public void ActivateStationeryPlugin()
		{
            // Example: the plugin was loaded from A.dll and the config now names B.dll, so the A
            // instance is disposed before B is loaded. With the same path and the plugin enabled,
            // the old instance is not disposed here but is still replaced below.
            if (StringComparer.InvariantCultureIgnoreCase.Compare(this.lastPluginPath, Config.StationeryPluginPath) != 0)
            {
                try
                {
                    if (_stationeryPlugin != null)
                    {
                        _stationeryPlugin.Dispose();
                    }
                }
                catch { }
            }

            if (!Config.EnableStationeryPlugin)
            {
                try
                {
                    if (_stationeryPlugin != null)
                    {
                        _stationeryPlugin.Dispose();
                    }
                }
                catch { }
            }

			_stationeryPlugin = null;
            if (Config.EnableStationeryPlugin)
            {
                if (NETCommon.Shell.FileName.SafeFileExists(Config.StationeryPluginPath))
                {
                    try
                    {
                        System.Reflection.Assembly assembly =
                            System.Reflection.Assembly.LoadFrom(Config.StationeryPluginPath);

                        foreach (Type t in assembly.GetTypes())
                        {
                            try
                            {
                                foreach (Attribute attr in t.GetCustomAttributes(false))
                                {
                                    if (attr.GetType() == typeof(renteBex.StationeryInterface.StationeryPluginAttribute))
                                    {

                                        renteBex.StationeryInterface.IStationeryPlugin p = assembly.CreateInstance(t.FullName) as renteBex.StationeryInterface.IStationeryPlugin;
                                        p.Init();
                                        _stationeryPlugin = p;
                                        this.lastPluginPath = Config.StationeryPluginPath;
                                    }
                                }
                            }
                            catch
                            { }

                        }
                    }
                    catch { }
                }
            }
            else this.lastPluginPath = "";
            AppDomain.CurrentDomain.SetData("StationeryPluginInterface", _stationeryPlugin);
		}

        /// <summary>
        /// Loads the file with Assembly.LoadFile and returns true as soon as a type with
        /// StationeryPluginAttribute yields an IStationeryPlugin instance; that instance is
        /// disposed without Init. A load error or no matching type gives false.
        /// </summary>
        public bool ValidateStationeryPlugin(string filePath)
        {
            try
            {
                System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFile(filePath);

                foreach (Type t in assembly.GetTypes())
                {
                    try
                    {
                        foreach (Attribute attr in t.GetCustomAttributes(false))
                        {
                            if (attr.GetType() == typeof(renteBex.StationeryInterface.StationeryPluginAttribute))
                            {

                                renteBex.StationeryInterface.IStationeryPlugin p = assembly.CreateInstance(t.FullName) as renteBex.StationeryInterface.IStationeryPlugin;
                                if (p != null)
                                {
                                    p.Dispose();
                                    return true;
                                }
                            }
                        }
                    }
                    catch
                    { }
                }
                return false;
            }
            catch { return false; }
        }

		#endregion

		#region Singleton stuff

		static Application current = null;
		/// <summary>
		/// Creates and initializes the instance on first access. Reinitialize replaces it with a
		/// newly initialized instance without disposing the previous one.
		/// </summary>
		public static Application Current
		{
			get
			{
				if (current == null)
				{
					Reinitialize();
				}
				return current;
			}
		}

		public static void Reinitialize()
		{
			current = new Application();
			current.Initialize();
		}

		#endregion

		#region renteBexNET Protector

		/// <summary>
		/// Copies the PDFs from the Stationeries folder beside the running executable into the
		/// stationery folder, without overwriting files already there. CopyDefStat is set in
		/// finally, so even a failed copy is not retried while the flag stays set.
		/// </summary>
		void SyncStats()
		{
            if (!IsProtected) return;
            if (Config.CopyDefStat) return;

            try
            {
                try
                {
                    string srcFolder = System.IO.Path.Combine(NETCommon.Shell.Folders.GetCurrentProcessFolder(), @"Stationeries");
                    string destFolder = this.Config.GetSolvedStationeryFolder();
                    foreach (string file in System.IO.Directory.GetFiles(srcFolder, "*.pdf"))
                    {
                        string destFile = System.IO.Path.Combine(destFolder, System.IO.Path.GetFileName(file));
                        NETCommon.Shell.FileName.SafeCopyFile(file, destFile, false);
                    }
                }
                catch { }
            }
            finally
            {
                Config.CopyDefStat = true;
            }
		}

        /// <summary>
        /// Does the same copy for the pdfa-1b and pdfa-3b subfolders, creating them under the
        /// stationery folder. One try block covers both, so a missing pdfa-1b source also skips
        /// pdfa-3b, and CopyDefStatPdfa is still set.
        /// </summary>
        void SyncStatsPdfa()
        {
			if (!IsProtected) return;
            if (Config.CopyDefStatPdfa) return;
            try
            {
                try
                {
                    string srcFolder = System.IO.Path.Combine(NETCommon.Shell.Folders.GetCurrentProcessFolder(), @"Stationeries\pdfa-1b");
                    string destFolder = this.Config.GetSolvedStationeryFolder();
                    destFolder = System.IO.Path.Combine(destFolder, @"pdfa-1b");
                    NETCommon.Shell.FileName.SafeCreateFolder(destFolder);
                    foreach (string file in System.IO.Directory.GetFiles(srcFolder, "*.pdf"))
                    {
                        string destFile = System.IO.Path.Combine(destFolder, System.IO.Path.GetFileName(file));
                        NETCommon.Shell.FileName.SafeCopyFile(file, destFile, false);
                    }

                    srcFolder = System.IO.Path.Combine(NETCommon.Shell.Folders.GetCurrentProcessFolder(), @"Stationeries\pdfa-3b");
                    destFolder = this.Config.GetSolvedStationeryFolder();
                    destFolder = System.IO.Path.Combine(destFolder, @"pdfa-3b");
                    NETCommon.Shell.FileName.SafeCreateFolder(destFolder);
                    foreach (string file in System.IO.Directory.GetFiles(srcFolder, "*.pdf"))
                    {
                        string destFile = System.IO.Path.Combine(destFolder, System.IO.Path.GetFileName(file));
                        NETCommon.Shell.FileName.SafeCopyFile(file, destFile, false);
                    }
				}
                catch { }
            }
            finally
            {
                Config.CopyDefStatPdfa = true;
            }
        }
        /// <summary>
        /// Snapshots the PDF/A and ZUGFeRD settings of Current.Config so that a caller can change
        /// them temporarily and undo the change with RestorePDFASettings.
        /// </summary>
        public void SavePDFASettings()
        {
            this.saved_PdfALevel = Current.Config.PdfALevel;
            this.saved_PdfAConvertToImage = Current.Config.PdfAConvertToImage;
            this.saved_PdfAConvertImageRes = Current.Config.PdfAConvertImageRes;
            this.saved_PdfaZugferd = Current.Config.PdfAZugferd;
            this.saved_PdfAZugferdFile = Current.Config.PdfAZugferdXML;
            this.saved_PdfaZugferdDelete = Current.Config.PdfAZugferdDelete;
            this.saved_PdfaZugferdLevel = Current.Config.ZUGFeRDLevel;
            this.saved_PdfaZugferdVersion = Current.Config.ZUGFeRDVersion;
        }

        /// <summary>
        /// Writes the snapshot back and clears it, so a second call without a new snapshot stops at
        /// the first check.
        /// </summary>
        public void RestorePDFASettings()
        {
            if (!this.saved_PdfALevel.HasValue) return;
            Current.Config.PdfALevel = this.saved_PdfALevel.Value;
            Current.Config.PdfAConvertToImage = this.saved_PdfAConvertToImage.Value;
            Current.Config.PdfAConvertImageRes = this.saved_PdfAConvertImageRes.Value;
            Current.Config.PdfAZugferd = this.saved_PdfaZugferd.Value;
            Current.Config.PdfAZugferdXML = this.saved_PdfAZugferdFile;
            Current.Config.PdfAZugferdDelete = this.saved_PdfaZugferdDelete.Value;
            Current.Config.ZUGFeRDLevel = this.saved_PdfaZugferdLevel;
            Current.Config.ZUGFeRDVersion = this.saved_PdfaZugferdVersion;

            this.saved_PdfALevel = null;
            this.saved_PdfAConvertToImage = null;
            this.saved_PdfAConvertImageRes = null;
            this.saved_PdfaZugferd = null;
            this.saved_PdfAZugferdFile = "";
            this.saved_PdfaZugferdDelete = null;
            this.saved_PdfaZugferdLevel = null;
            this.saved_PdfaZugferdVersion = null;
        }

        /// <summary>
        /// An .xml file, in any letter case, whose root element name contains CrossIndustryDocument
        /// or CrossIndustryInvoice counts as ZUGFeRD; a file that cannot be read counts as not
        /// ZUGFeRD.
        /// </summary>
        static bool IsZugferdFile(string file)
        {
            try
            {
                if (System.IO.Path.GetExtension(file).ToLower() != ".xml") return false;
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.Load(file);
                if (doc.DocumentElement.Name.Contains("CrossIndustryDocument") ||
                    doc.DocumentElement.Name.Contains("CrossIndustryInvoice"))
                {
                    return true;
                }
                return false;
            }
            catch { return false; }
        }

		/// <summary>
		/// Embeds a ZUGFeRD invoice XML and optional attachments into filePath using the converter.
		/// Returns true without changes when ZUGFeRD is off or the PDF/A level is not 3. With
		/// settings, the values come from the batch and no dialogs open; with null settings they
		/// come from Config and the user may be asked for files. Returns false when the conversion
		/// fails or anything throws.
		/// </summary>
		public static bool Zugferd(string filePath, BatchSettings settings)
		{
			try
			{
				// Get ZUGFeRD file (if any)
				if (settings != null)
				{
					if (!settings.PdfAZugferd) return true;
					if (settings.PdfALevel != 3) return true;
				}
				else
				{
					if (!Application.Current.Config.PdfAZugferd) { return true; }
					if (Application.Current.Config.PdfALevel != 3) return true;
				}

				// Source of the invoice XML: the batch setting or, interactively, either a file
				// dialog or the configured path. Cancelling the dialog returns true, which skips
				// ZUGFeRD.
				string zugFerdFile = "";
				if (settings != null)
				{
					zugFerdFile = settings.PdfAZugferdFile;
				}
				else
				{
                    if (Application.Current.Config.PdfASelectZugferd)
                    {
						zugFerdFile = NETCommon.UI.Utils.FileFolderSelection.GetOpenFileName("ZUGFeRD|*.xml");
						if (string.IsNullOrEmpty(zugFerdFile)) return true;
                    }
                    else
                    {
                        zugFerdFile = Application.Current.Config.PdfAZugferdXML;
                    }
				}

				// Interactive only: a missing or non-ZUGFeRD file asks the user. No returns true
				// without converting; Yes continues with no invoice, which later selects the
				// conformance 6 branch.
				if (settings == null)
				{
					if (!NETCommon.Shell.FileName.SafeFileExists(zugFerdFile))
					{
						if (NETCommon.UI.Utils.AppMessageBox.AskYesNo(renteBex.Core.Properties.Resources.strZugferdFileNotExists) != DialogResult.Yes) return true;
						zugFerdFile = "";
					}
                    else if (!IsZugferdFile(zugFerdFile))
                    {
                        if (NETCommon.UI.Utils.AppMessageBox.AskYesNo(renteBex.Core.Properties.Resources.strZugferdFileInvalid) != DialogResult.Yes) return true;
                        zugFerdFile = "";
                    }
                }

				// Attachments
				System.Collections.Generic.List<string> attFiles = new System.Collections.Generic.List<string>();
				// Three parallel lists with one entry per attachment at the same index, later
				// joined with tabs into the converter's EmbeddedFiles, FileNames and MimeTypes.
				System.Collections.Generic.List<string> attFileNames = new System.Collections.Generic.List<string>();
				System.Collections.Generic.List<string> attMimeTypes = new System.Collections.Generic.List<string>();
				// Attachment source files are deleted only in the folder and fixed-list modes, and
				// only after a successful conversion; the invoice XML has its own delete flag.
				bool delFiles = false;

				bool delZugFrdFile = (settings != null) ? settings.PdfAZugferdDelete : Application.Current.Config.PdfAZugferdDelete;

				try
				{
                    if (settings == null)
                    {
                        // Attachments apply only interactively and when enabled: mode 0 asks for
                        // files, mode 1 takes them from a folder and mode 2 uses a fixed list. In
                        // each mode, XML files that look like ZUGFeRD are skipped so the invoice
                        // is not embedded a second time. A file without a known MIME type is
                        // labelled text/plain.
                        if (Application.Current.Config.PdfA3AttachmentsEnable)
                        {
                            switch (Application.Current.Config.PdfA3AttachmentsSelectType)
                            {
                                case 0:
                                    string[] files = NETCommon.UI.Utils.FileFolderSelection.GetOpenFileNames("", "", "", true);
                                    foreach (string file in files)
                                    {
                                        if (IsZugferdFile(file)) continue;
                                        attFiles.Add(file);
                                        attFileNames.Add(System.IO.Path.GetFileName(file));
                                        MIMETypes.MIMEType mimeType = MIMETypes.MIMETypes.FindMIMEType(file);
                                        if (mimeType != null) attMimeTypes.Add(mimeType.ToString());
                                        else attMimeTypes.Add("text/plain");
                                    }
                                    break;
                                case 1:
                                    
                                    {
                                        delFiles = Application.Current.Config.PdfA3AttachmentsDelete1;

                                        // The extension filter is split on spaces, semicolons or
                                        // commas, leading dots are removed, and entries are
                                        // compared case-insensitively. Example: ".pdf; XML,txt"
                                        // admits a.PDF, b.xml and c.txt. The filter is applied
                                        // only when it is enabled and non-empty.
                                        Dictionary<string, string> exts = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
                                        foreach (string ext in Application.Current.Config.PdfA3AttachmentsExtFilter.Split(' ', ';', ','))
                                        {
                                            if (!string.IsNullOrEmpty(ext)) exts[ext.TrimStart('.')] = ext;
                                        }

                                        // A folder that is missing or unset prompts the user for
                                        // one, unless the silent flag is set; in that case no
                                        // folder files are attached.
                                        string folder = Application.Current.Config.PdfA3AttachmentsFolder;
                                        if (string.IsNullOrEmpty(folder) || !NETCommon.Shell.FileName.SafeFolderExists(folder))
                                        {
                                            if (!Application.Current.Config.PdfA3AttachmentsFolderSilent)
                                            {
                                                folder = NETCommon.UI.Utils.FileFolderSelection.SelectFolder();
                                            }
                                            else folder = "";
                                        }

                                        if (NETCommon.Shell.FileName.SafeFolderExists(folder))
                                        {
                                            System.Collections.Generic.List<string> files2 = new System.Collections.Generic.List<string>();
                                            foreach (string f in System.IO.Directory.GetFiles(folder))
                                            {
                                                string ext = System.IO.Path.GetExtension(f).TrimStart('.').ToLower();
                                                if (Application.Current.Config.PdfA3AttachmentsExtFilterEnabled && exts.Count > 0)
                                                {
                                                    if (!exts.ContainsKey(ext))
                                                    {
                                                        continue;
                                                    }
                                                }
                                                files2.Add(f);
                                            }

                                            // In non-silent mode the user picks from the filtered
                                            // files; cancelling or picking nothing leaves the list
                                            // empty.
                                            if (!Application.Current.Config.PdfA3AttachmentsFolderSilent)
                                            {
                                                using (renteBex.Core.UI.SelectAttachmentsForm frm = new UI.SelectAttachmentsForm(folder, files2.ToArray()))
                                                {
                                                    files2.Clear();
                                                    if (frm.ShowDialog() == DialogResult.OK)
                                                    {
                                                        if (frm.SelectedFiles != null && frm.SelectedFiles.Length > 0)
                                                        {
                                                            files2.AddRange(frm.SelectedFiles);
                                                        }
                                                    }
                                                }
                                            }

                                            foreach (string f in files2)
                                            {
                                                if (IsZugferdFile(f)) continue;
                                                attFiles.Add(f);
                                                attFileNames.Add(System.IO.Path.GetFileName(f));
                                                MIMETypes.MIMEType mimeType = MIMETypes.MIMETypes.FindMIMEType(f);
                                                if (mimeType != null) attMimeTypes.Add(mimeType.ToString());
                                                else attMimeTypes.Add("text/plain");
                                            }
                                        }
                                    }
                                    break;
                                case 2:
                                    {
                                        delFiles = Application.Current.Config.PdfA3AttachmentsDelete2;
                                        if (!string.IsNullOrEmpty(Application.Current.Config.PdfA3AttachmentsFiles))
                                        {
                                            // The configured list is pipe-separated pairs: a
                                            // source path, then the name stored in the PDF.
                                            // Example: "C:\t\a.csv|Data.csv" attaches a.csv under
                                            // the name Data.csv. Missing source files are skipped.
                                            // A trailing path without its name throws out of the
                                            // loop, and the surrounding catch keeps what was
                                            // already collected so the conversion continues.
                                            string[] data2 = Application.Current.Config.PdfA3AttachmentsFiles.Split('|');
                                            if (data2.Length >= 2)
                                            {
                                                for (int i = 0; i < data2.Length; i += 2)
                                                {
                                                    if (!string.IsNullOrEmpty(data2[i]))
                                                    {
                                                        if (!NETCommon.Shell.FileName.SafeFileExists(data2[i])) continue;
                                                        if (IsZugferdFile(data2[i])) continue;
                                                        attFiles.Add(data2[i]);
                                                        attFileNames.Add(data2[i + 1]);
                                                        MIMETypes.MIMEType mimeType = MIMETypes.MIMETypes.FindMIMEType(data2[i]);
                                                        if (mimeType != null) attMimeTypes.Add(mimeType.ToString());
                                                        else attMimeTypes.Add("text/plain");
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    break;
                            }
                        }
                    }
				}
				catch { }

				eDocPdfa.Converter conv = new eDocPdfa.Converter();
				// Conformance and embedded file name come from the ZUGFeRD version (the batch
				// setting if defined, else Config), tested in order: "2.0" gives 101 with
				// zugferd-invoice.xml, "1.0" gives 100 with ZUGFeRD-invoice.xml, "-x" in any case
				// gives 102 with factur-x.xml, and anything else gives 100. Example: "Factur-X
				// 1.0" contains "1.0", so it takes the 100 branch before the "-x" test is reached.
				if (!string.IsNullOrEmpty(zugFerdFile))
				{
                    if (settings != null && settings.PdfAZugferdVersion_defined)
                    {
                        if (settings.PdfAZugferdVersion.IndexOf("2.0") >= 0)
                        {
                            conv.SetConformance(101);
                            conv.FileNames = "zugferd-invoice.xml";
                        }
                        else if (settings.PdfAZugferdVersion.IndexOf("1.0") >= 0)
                        {
                            conv.SetConformance(100);
                            conv.FileNames = "ZUGFeRD-invoice.xml";
                        }
                        else if (settings.PdfAZugferdVersion.ToLower().IndexOf("-x") >= 0)
                        {
                            conv.SetConformance(102);
                            conv.FileNames = "factur-x.xml";
                        }
                        else conv.SetConformance(100);
                    }
                    else
                    {
						if (Application.Current.Config.ZUGFeRDVersion.IndexOf("2.0") >= 0)
						{
							conv.SetConformance(101);
							conv.FileNames = "zugferd-invoice.xml";
						}
						else if (Application.Current.Config.ZUGFeRDVersion.IndexOf("1.0") >= 0)
						{
							conv.SetConformance(100);
							conv.FileNames = "ZUGFeRD-invoice.xml";
						}
						else if (Application.Current.Config.ZUGFeRDVersion.ToLower().IndexOf("-x") >= 0)
						{
							conv.SetConformance(102);
							conv.FileNames = "factur-x.xml";
						}
						else conv.SetConformance(100);
					}

					// The invoice comes first in the tab-joined lists. FileNames falls back to
					// ZUGFeRD-invoice.xml when no version branch set a name.
					conv.EmbeddedFiles = zugFerdFile;
                    if (string.IsNullOrEmpty(conv.FileNames)) conv.FileNames = "ZUGFeRD-invoice.xml";
					conv.MimeTypes = "text/xml";

					conv.ZUGFeRDLevel = (settings != null && settings.PdfAZugferdLevel_defined) ? settings.PdfAZugferdLevel : Application.Current.Config.ZUGFeRDLevel;
				}
				else
				{
					conv.SetConformance(6); // PdfA-3b
				}

				if (settings == null)
				{
					// Interactive only: when zipping is on and a zip name is configured,
					// disallowed file-name characters are removed from the name and the converter
					// is told to zip. Folder info is included unless PdfA3ZipNoUseFolder is set.
					if (Application.Current.Config.PdfA3Zip && !string.IsNullOrEmpty(Application.Current.Config.PdfA3ZipFileName))
					{
						conv.ZipFileName = NETCommon.Shell.FileName.ReplaceNotAllowed(Application.Current.Config.PdfA3ZipFileName, "", true);
						conv.ZipFiles = 1;
						conv.ZipIncludeFolderInfo = Application.Current.Config.PdfA3ZipNoUseFolder ? 0 : 1;
					}
				}

				// Appends each attachment to all three lists with a tab separator, so that entries
				// at the same position stay together.
				for (int i = 0; i < attFiles.Count; i++)
                {
                    conv.EmbeddedFiles += "\t" + attFiles[i];
                    conv.FileNames += "\t" + attFileNames[i];
                    conv.MimeTypes += "\t" + attMimeTypes[i];
                }

				// Source files are deleted only after a successful conversion; a failed conversion
				// leaves them in place and returns false.
				if (conv.Convert(filePath))
				{
					if (delZugFrdFile)
					{
						NETCommon.Shell.FileName.SafeDeleteFile(zugFerdFile);
					}
					if (delFiles)
					{
						NETCommon.Shell.FileName.SafeDeleteFiles(attFiles.ToArray());
					}
					return true;
				}
				else return false;
			}
			catch { return false; }
		}

        /// <summary>
        /// Server counterpart of Zugferd, with no dialogs: each setting comes from the batch when
        /// its _defined flag is set, otherwise from the folder. A missing invoice file is an error
        /// here (false with a message) and not a reason to skip. The conformance is always 100 with
        /// ZUGFeRD-invoice.xml, whatever the version, and attachments are collected only when
        /// settings is null.
        /// </summary>
        public static bool ZugferdServer(string filePath, renteBexFolder iFolder, BatchSettings settings, out string error)
        {
            error = "";

            try
            {
                // Get ZUGFeRD file (if any)
                if (settings != null)
                {
                    if (settings.PdfAZugferd_defined)
                    {
                        if (!settings.PdfAZugferd) { return true; }
                    }
                    else
                    {
                        if (!iFolder.PdfAZugferd) { return true; }
                    }

                    if (settings.PdfALevel_defined)
                    {
                        if (settings.PdfALevel != 3) return true;
                    }
                    else
                    {
                        if (iFolder.PdfALevel != 3) return true;
                    }
                }
                else
                {
                    if (!iFolder.PdfAZugferd) { return true; }
                    if (iFolder.PdfALevel != 3) return true;
                }

                string zugFerdFile = (settings != null && settings.PdfAZugferdFile_defined) ? settings.PdfAZugferdFile : iFolder.PdfAZugferdXML;

                if (!NETCommon.Shell.FileName.SafeFileExists(zugFerdFile))
                {
                    error = "ZUGFeRD file not found: " + zugFerdFile;
                    return false;
                }

                // Attachments
                System.Collections.Generic.List<string> attFiles = new System.Collections.Generic.List<string>();
                System.Collections.Generic.List<string> attFileNames = new System.Collections.Generic.List<string>();
                System.Collections.Generic.List<string> attMimeTypes = new System.Collections.Generic.List<string>();
                bool delFiles = false;

                bool delZugFrdFile = (settings != null && settings.PdfAZugferdDelete_defined) ? settings.PdfAZugferdDelete : iFolder.PdfAZugferdDelete;

                string zugFerdLevel = (settings != null && settings.PdfAZugferdLevel_defined) ? settings.PdfAZugferdLevel : iFolder.PdfAZugferdLevel;

                try
                {
                    // Handles only modes 1 and 2; mode 0 needs a file dialog and has no branch
                    // here. The folder is used only when it exists, with the same extension filter
                    // as the client.
                    if (settings == null && iFolder.PdfA3AttachmentsEnable)
                    {
						switch (iFolder.PdfA3AttachmentsSelectType)
                        {
                            case 1:
                                {
                                    delFiles = iFolder.PdfA3AttachmentsDelete1;

                                    Dictionary<string, string> exts = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
                                    foreach (string ext in iFolder.PdfA3AttachmentsExtFilter.Split(' ', ';', ','))
                                    {
                                        if (!string.IsNullOrEmpty(ext)) exts[ext.TrimStart('.')] = ext;
                                    }

                                    string folder = iFolder.PdfA3AttachmentsFolder;

                                    if (NETCommon.Shell.FileName.SafeFolderExists(folder))
                                    {
                                        System.Collections.Generic.List<string> files2 = new System.Collections.Generic.List<string>();
                                        foreach (string f in System.IO.Directory.GetFiles(folder))
                                        {
                                            string ext = System.IO.Path.GetExtension(f).TrimStart('.').ToLower();
                                            if (iFolder.PdfA3AttachmentsExtFilterEnabled && exts.Count > 0)
                                            {
                                                if (!exts.ContainsKey(ext))
                                                {
                                                    continue;
                                                }
                                            }
                                            files2.Add(f);
                                        }

                                        foreach (string f in files2)
                                        {
                                            if (IsZugferdFile(f)) continue;
                                            attFiles.Add(f);
                                            attFileNames.Add(System.IO.Path.GetFileName(f));
                                            MIMETypes.MIMEType mimeType = MIMETypes.MIMETypes.FindMIMEType(f);
                                            if (mimeType != null) attMimeTypes.Add(mimeType.ToString());
                                            else attMimeTypes.Add("text/plain");
                                        }
                                    }
                                }
                                break;
                            case 2:
                                {
                                    delFiles = iFolder.PdfA3AttachmentsDelete2;
                                    if (!string.IsNullOrEmpty(iFolder.PdfA3AttachmentsFiles))
                                    {
                                        string[] data2 = iFolder.PdfA3AttachmentsFiles.Split('|');
                                        if (data2.Length >= 2)
                                        {
                                            for (int i = 0; i < data2.Length; i += 2)
                                            {
                                                if (!string.IsNullOrEmpty(data2[i]))
                                                {
                                                    if (!NETCommon.Shell.FileName.SafeFileExists(data2[i])) continue;
                                                    if (IsZugferdFile(data2[i])) continue;
                                                    attFiles.Add(data2[i]);
                                                    attFileNames.Add(data2[i + 1]);
                                                    MIMETypes.MIMEType mimeType = MIMETypes.MIMETypes.FindMIMEType(data2[i]);
                                                    if (mimeType != null) attMimeTypes.Add(mimeType.ToString());
                                                    else attMimeTypes.Add("text/plain");
                                                }
                                            }
                                        }
                                    }
								}
								break;
                        }
                    }
                }
                catch { }

                eDocPdfa.Converter conv = new eDocPdfa.Converter();
                conv.SetConformance(100);

                conv.EmbeddedFiles = zugFerdFile;
                conv.FileNames = "ZUGFeRD-invoice.xml";
                conv.MimeTypes = "text/xml";

                conv.ZUGFeRDLevel = zugFerdLevel;

                if (settings == null)
                {
                    if (iFolder.PdfA3Zip && !string.IsNullOrEmpty(iFolder.PdfA3ZipFileName))
                    {
                        conv.ZipFileName = NETCommon.Shell.FileName.ReplaceNotAllowed(iFolder.PdfA3ZipFileName, "", true);
                        conv.ZipFiles = 1;
                        conv.ZipIncludeFolderInfo = iFolder.PdfA3ZipNoUseFolder ? 0 : 1;
                    }
                }

                for (int i = 0; i < attFiles.Count; i++)
                {
                    conv.EmbeddedFiles += "\t" + attFiles[i];
                    conv.FileNames += "\t" + attFileNames[i];
                    conv.MimeTypes += "\t" + attMimeTypes[i];
                }

                if (conv.Convert(filePath))
                {
                    if (delZugFrdFile)
                    {
                        NETCommon.Shell.FileName.SafeDeleteFile(zugFerdFile);
                    }
                    if (delFiles)
                    {
                        NETCommon.Shell.FileName.SafeDeleteFiles(attFiles.ToArray());
                    }
                    return true;
                }
                else
                {
                    error = "Falied to convert to ZUGFeRD.";
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                error = "Falied to convert to ZUGFeRD." + ex.Message + "."; return false;
            }
        }

        public static string GetPDFAAttachWarning()
        {
            return renteBex.Core.Properties.Resources.strPDFAAttachWarning;
        }

        public static string GetPDFASecurityWarning()
        {
            return
            renteBex.Core.Properties.Resources.strSecurityPDFAWarning;
        }

		/// <summary>
		/// Processes one file for the client on a single ActionContext. Variable actions run first,
		/// then stationery (or the default PDF setup when there is none), then PDF/A and ZUGFeRD
		/// conversion if a PDF/A level is configured, then the client action list. Errors are
		/// collected in ctx.Errors instead of being thrown, and the context is returned for the
		/// caller to inspect.
		/// </summary>
		public renteBex.Actions.ActionContext ProcessClient(
            string filePath, renteBex.Actions.Stationery.Stationery stat, string subtype, bool[] enabled, int numCopies)
		{
			renteBex.Actions.ActionContext ctx = new renteBex.Actions.ActionContext();
			ctx.Init(filePath);

			ctx.IsBatch = false;
			ctx.Stationeries = this.Stationeries;
            ctx.PdfANeededLevel = Current.Config.PdfALevel;
			ctx.ContextData["NumCopies"] = numCopies;

			// When PDF/A is required, the conversion is attached to the context's last-modify
			// event so it runs when the actions raise that event, and the flag records whether
			// that happened. The level-3 test result is passed to DoPDFA, and ZUGFeRD is attempted
			// only after a successful PDF/A step.
			bool pdfaConversionDone = true;
			if (ctx.PdfANeededLevel > 0)
            {
                pdfaConversionDone = false;

				ctx.AfterLastModifyEvent += delegate(object x, renteBex.Actions.LastModifyActionEventArgs y)
                {
                    pdfaConversionDone = true;

					List<string> errors = new List<string>();

					// *** STEP 3 ***: Convert to PDF/A
					y.Result = renteBexPDFA.DoPDFA(y.FilePath, ctx.PdfANeededLevel == 3, errors, Current.Config.PdfAConvertToImage, Current.Config.PdfAConvertImageRes);

                    if (!y.Result)
                    {
                        ctx.Errors.Add(new renteBex.Actions.ActionException("PDF/A conversion failed.\r\n" + string.Join("\r\n", errors.ToArray())));						
                    }
                    else
                    {
						// *** STEP 4 ***: Convert to ZUGFeRD (if needed)
						if (!Zugferd(y.FilePath, null))
						{
							ctx.Errors.Add(new renteBex.Actions.ActionException("ZUGFeRD conversion failed."));
						}
                    }
                };
			}
			ClientActions.RunVars(filePath, ctx, enabled);

            if (stat != null)
            {
                AddStationery(filePath, ctx, stat, subtype);
            }
            else
            {
                AddStationery(filePath, ctx, stat, "");
                // Without stationery, the stationery action still runs with null, and InitDefaults
                // is then applied to the file.
                PdfDocument.InitDefaults(filePath);
            }

			// If no action has raised the last-modify event by this point, PDF/A and ZUGFeRD run
			// here, after stationery and before the main action run.
			if (!pdfaConversionDone)
            {

			    List<string> errors = new List<string>();

			    // *** STEP 3 ***: Convert to PDF/A
			    if (!renteBexPDFA.DoPDFA(filePath, ctx.PdfANeededLevel == 3, errors, Current.Config.PdfAConvertToImage,
                    Current.Config.PdfAConvertImageRes))
			    {
			        ctx.Errors.Add(new renteBex.Actions.ActionException("PDF/A conversion failed.\r\n" + string.Join("\r\n", errors.ToArray())));
			    }
			    else
			    {
			        // *** STEP 4 ***: Convert to ZUGFeRD (if needed)
			        if (!Zugferd(filePath, null))
			        {
			            ctx.Errors.Add(new renteBex.Actions.ActionException("ZUGFeRD conversion failed."));
			        }
			    }
            }

            ClientActions.Run(filePath, ctx, enabled);

			return ctx;
		}

		/// <summary>
		/// Overload that passes no subtype override and one copy, so the stationery keeps its own
		/// subtype.
		/// </summary>
		public renteBex.Actions.ActionContext ProcessClient(
			string filePath, renteBex.Actions.Stationery.Stationery stat, bool[] enabled)
        {
			return ProcessClient(filePath, stat, null, enabled, 1);			
		}

		public renteBex.Actions.ActionContext ProcessClient(string filePath, renteBex.Actions.Stationery.Stationery stat)
		{
			return ProcessClient(filePath, stat, null);
		}

        public static renteBex.SplitByText.TextSearchOptions SplitTextOptions { get; set; }

		public void AddStationery(string filePath, renteBex.Actions.ActionContext context, renteBex.Actions.Stationery.Stationery stat)
		{
			AddStationery(filePath, context, stat, null);
		}

		public void AddStationery(string filePath, renteBex.Actions.Stationery.Stationery stat)
		{
			AddStationery(filePath, stat, null);
		}

        /// <summary>
        /// Applies stationery outside ProcessClient on a new non-batch context, after running the
        /// variable actions with a null enablement array. Returns true when no error was recorded.
        /// </summary>
        public bool AddStationery(string filePath, renteBex.Actions.Stationery.Stationery stat, string subtype)
        {
            renteBex.Actions.ActionContext ctx = new renteBex.Actions.ActionContext();
            ctx.IsBatch = false;
            ctx.Stationeries = this.Stationeries;
            ClientActions.RunVars(filePath, ctx, null);
            AddStationery(filePath, ctx, stat, subtype);
            return ctx.Errors.Count == 0;
        }
		
		/// <summary>
		/// Runs a new stationery action instance with the given stationery. A non-empty subtype is
		/// set on stat only for this run and the previous value is restored in finally. Example:
		/// stat has subtype "Copy" and the call passes "Original", so the action sees Original and
		/// stat is back to Copy afterwards. Action exceptions go into context.Errors, and Done runs
		/// before the action is disposed.
		/// </summary>
		public void AddStationery(string filePath, renteBex.Actions.ActionContext context, renteBex.Actions.Stationery.Stationery stat, string subtype)
		{
			string st = (stat != null) ? stat.Subtype : "";
			if (!string.IsNullOrEmpty(subtype))
            {
                if (stat != null) stat.Subtype = subtype;
            }
			
            try
            {
                // Add stationery
                using (renteBex.Actions.IAction statAction = ActionManager.CreateInstanceOf("stationery"))
                {
                    statAction.Init();

                    try
                    {
                        try
                        {
                            statAction.SetProperty("Stationery", stat);
                            statAction.Run(filePath, context);
                        }
                        catch (Exception ex)
                        {
                            context.Errors.Add(new renteBex.Actions.ActionException(string.Format(renteBex.Core.Properties.Resources.strFmtErrorExecutingAction, statAction.Name), ex));
                        }
                    }
                    finally
                    {
                        statAction.Done();
                    }
                }
            }
            finally
            {
                if (!string.IsNullOrEmpty(subtype))
                {
                    if (stat != null) stat.Subtype = st;
                }
            }
		}
        /// <summary>
        /// Public entry for ProcessMigrateStat; Initialize calls it for the client only.
        /// </summary>
        public void MigrateStationeries()
        {
            ProcessMigrateStat();
        }
		/// <summary>
		/// Copies the PDFs from renteBex\Stationery under per-user app data into the stationery
		/// folder, without overwriting. MigrateStat is cleared in finally, so this runs at most
		/// once while the flag stays cleared, even when the source folder is missing.
		/// </summary>
		public void ProcessMigrateStat()
		{
            if (!Config.MigrateStat) return;
            try
            {
                // Get path to "Application Data" folder
                string folder = NETCommon.Shell.Folders.GetAppDataFolder();
                folder = System.IO.Path.Combine(folder, @"renteBex\Stationery");
                if (!NETCommon.Shell.FileName.SafeFolderExists(folder)) return;

                foreach (string f in System.IO.Directory.GetFiles(folder, "*.pdf"))
                {
                    string destFile = NETCommon.Shell.FileName.ChangeFolderOfFile(f, this.Config.GetSolvedStationeryFolder());
                    NETCommon.Shell.FileName.SafeCopyFile(f, destFile, false);
                }
            }
            finally
            {
                Config.MigrateStat = false;
            }
		}

		#endregion

		#region Used by renteBex Windows Service only

        /// <summary>
        /// Opens the file as a zip, extracts only its first entry to a temp .xml file and returns
        /// that path. Returns an empty string when the file is not a readable zip or has no
        /// entries.
        /// </summary>
        static string ExtractPdfBrimelorTemplate(string file)
        {
            try
            {
                using (System.IO.Compression.ZipStorer zippy = System.IO.Compression.ZipStorer.Open(file, System.IO.FileAccess.Read))
                {
                    List<System.IO.Compression.ZipStorer.ZipFileEntry> dir = zippy.ReadCentralDir();

                    foreach (System.IO.Compression.ZipStorer.ZipFileEntry entry in dir)
                    {
                        string s = NETCommon.Shell.FileName.GetTempFile("xml");

                        zippy.ExtractFile(entry, s);
                        return s;
                    }
                    zippy.Close();
                }
                return "";
            }
            catch { return ""; }
        }

        /// <summary>
        /// Starts with template and layout, then adds ExtrVar.&lt;name&gt; for each brimelor-field
        /// element in the stationery folder's .pmdx files, without duplicates. A .pmdx that is not
        /// a zip is parsed directly as XML. Example: a field named Total adds ExtrVar.Total once,
        /// however many files define it. Unreadable files are skipped.
        /// </summary>
        public string[] GetVariableNames()
        {
            List<string> r = new List<string>();
            r.Add("template");
            r.Add("layout");
            try
            {
                foreach (string pmdxFile in System.IO.Directory.GetFiles(Config.GetSolvedStationeryFolder(), "*.pmdx"))
                {
                    try
                    {
                        string s = ExtractPdfBrimelorTemplate(pmdxFile);
                        try
                        {
                            XmlDocument doc = new XmlDocument();

                            if (string.IsNullOrEmpty(s))
                            {
                                doc.Load(pmdxFile);
                            }
                            else
                            {
                                doc.Load(s);
                            }

                            foreach (XmlElement el in doc.DocumentElement.GetElementsByTagName("brimelor-field"))
                            {
                                string x = "ExtrVar." + el.Attributes["name"].Value;

                                if (!r.Contains(x))
                                    r.Add(x);
                            }
                        }
                        catch { }
                        finally
                        {
                            // Deletes the extracted temp XML; when nothing was extracted, the path
                            // passed here is empty.
                            NETCommon.Shell.FileName.SafeDeleteFile(s);
                        }

                    }
                    catch { }
                }
            }
            catch { }
            return r.ToArray();
        }

        /// <summary>
        /// Creates a batch from an XML file
        /// </summary>
        public Batch CreateBatchFromFile(string filePath)
        {
            // Exceptions from loading or parsing the file are not caught and reach the caller.
            Batch batch = new Batch(this);
            XmlDocument doc = new XmlDocument();
            doc.Load(filePath);
            batch.ReadFromXml(doc.DocumentElement);
            return batch;
        }

        /// <summary>
        /// Creates a batch from an XML string
        /// </summary>
        public Batch CreateBatchFromXml(string xml)
        {
            Batch batch = new Batch(this);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            batch.ReadFromXml(doc.DocumentElement);
            return batch;
        }

        /// <summary>
        /// Deletes the pages holding an renteBex batch from a PDF file
        /// </summary>
        public static void DeleteBatchPages(string filePath, int startPage, int endPage)
        {
            renteBex.Core.renteBexFolder.DeleteBatchPagesFromFile(filePath, startPage, endPage);
        }

        /// <summary>
        /// Extracts the variables block from a PDF file into a dictionary
        /// </summary>
		public static Dictionary<string, string> ExtractVariablesFromPdf(
            string pdfPath, out int startPage, out int endPage)
        {
            // Joins the page text in order until @@END_VAR@@ appears, recording the 1-based page
            // where @@BEGIN_VAR@@ was first seen (startPage) and the page with the end marker
            // (endPage). Returns null when either marker is missing, when reading fails, or when
            // the end marker comes before the begin marker, because Substring then throws.
            string s = "";

            startPage = -1;
            endPage = -1;

            try
            {
                using (PdfLL.PdfReader pdfReader = new PdfLL.PdfReader(pdfPath))
                {
                    bool ok_Start = false;
                    int pg = 1;
                    int index1 = -1;
                    int index2 = -1;

                    foreach (PdfLL.PdfPage page in pdfReader.GetPages())
                    {
                        PdfLL.ExtractedContent pageContent = page.Contents.ExtractText(PdfLL.DecodeOptions.None);
                        string s2 = "";
                        foreach (PdfLL.TextChunk textChunk in pageContent.TextChunks)
                        {
                            s2 += textChunk.ToString();
                        }

                        s += s2;

                        // The begin index is searched for only until it is found, because the text
                        // only grows and the earlier position stays valid.
                        if (!ok_Start)
                        {
                            index1 = s.IndexOf("@@BEGIN_VAR@@");
                            if (index1 >= 0)
                            {
                                ok_Start = true;
                                startPage = pg;
                            }
                        }

                        index2 = s.IndexOf("@@END_VAR@@");
                        if (index2 >= 0)
                        {
                            endPage = pg;
                            break;
                        }
                        pg++;
                    }

                    if (index1 == -1 || index2 == -1) return null;
                    s = s.Substring(index1, index2 - index1 + "@@END_VAR@@".Length);
                }

                // Inside the block, entries have the form name{value} and are separated by @@.
                // Example: "@@BEGIN_VAR@@a{1}@@b{x}y}@@END_VAR@@" becomes "a{1}|b{x}y}|", which
                // gives a=1 and b=x}y because a value runs to the last closing brace. The empty
                // trailing piece has no braces and is skipped.
                s = s.Replace("@@BEGIN_VAR@@", "").Replace("@@END_VAR@@", "").Replace("@@", "|");

                Dictionary<string, string> vars = new Dictionary<string, string>();
                foreach (string s2 in s.Split('|'))
                {
                    string s3 = s2.Trim('\n', '\r').Trim('\r', '\n').Trim();
                    int idx1 = s3.IndexOf('{');
                    int idx2 = s3.LastIndexOf('}');
                    // Pieces without a '{' before their last '}' are ignored, and a later entry
                    // with the same name overwrites the earlier value.
                    if (!(idx1 < idx2)) continue;
                    string s4 = s3.Substring(0, idx1);
                    string s5 = s3.Substring(idx1 + 1, idx2 - idx1 - 1);
                    vars[s4] = s5;
                }
                return vars;
            }
            catch { return null; }
        }

		/// <summary>
		/// Extracts an renteBex batch from a PDF file into a string
		/// </summary>
        public static string ExtractBatchFromPdf(string pdfPath, out int startPage, out int endPage)
        {
            // Uses the same page scan as ExtractVariablesFromPdf, but the block starts at <batch>,
            // or at <?xml when no <batch> has been seen yet, and ends after </batch>. Returns the
            // raw text for CreateBatchFromXml, or null when the start or end marker is missing or
            // reading fails.
            string s = "";
            
            startPage = -1;
            endPage = -1;

			try
			{
				using (PdfLL.PdfReader pdfReader = new PdfLL.PdfReader(pdfPath))
                {
                    bool ok_Start = false;
                    int pg = 1;
                    int index1 = -1;
                    int index2 = -1;

                    foreach (PdfLL.PdfPage page in pdfReader.GetPages())
                    {
                        PdfLL.ExtractedContent pageContent = page.Contents.ExtractText(PdfLL.DecodeOptions.None);
                        string s2 = "";
                        foreach (PdfLL.TextChunk textChunk in pageContent.TextChunks)
                        {
                            s2 += textChunk.ToString();
                        }

                        s += s2;

                        if (!ok_Start)
                        {
                            // <batch> is checked first: if both appear in the text so far, the
                            // block starts at <batch> and the declaration is left out. Example: a
                            // page reading "<?xml ...?><batch>...</batch>" yields
                            // "<batch>...</batch>".
                            index1 = s.IndexOf("<batch>");
                            if (index1 >= 0)
                            {
                                ok_Start = true;
                                startPage = pg;
                            }
                            else
                            {
                                index1 = s.IndexOf("<?xml");
                                if (index1 >= 0)
                                {
                                    ok_Start = true;
                                    startPage = pg;
                                }
                            }
                        }

                        index2 = s.IndexOf("</batch>");
                        if (index2 >= 0)
                        {
                            endPage = pg;
                            break;
                        }
                        pg++;
                    }

                    if (index1 == -1 || index2 == -1) return null;
                    s = s.Substring(index1, index2 - index1 + "</batch>".Length);
                }
			
				return s;
			}
			catch { return null; }
        }

		#endregion

        #region renteBexPort Instance

        public renteBexPort Port { get; private set; }

        /// <summary>
        /// Stored only as a name in Config; SelectedStationery looks it up in the collection on
        /// each read.
        /// </summary>
        public string SelectedStationeryName
        {
            get { return Config.SelectedStationery; }
            set { Config.SelectedStationery = value; }
        }

        /// <summary>
        /// Runs for the client only and only when the port exists. It pushes the stationery's paper
        /// size and printer margins to the port, or the application paper size when there is no
        /// stationery or its size is empty, then raises StationeryChanged. Without a port the
        /// method returns before raising the event.
        /// </summary>
        protected void OnStationeryChanged(renteBex.Actions.Stationery.Stationery stationery)
        {
            if (IsClient)
            {
                if (!Port.IsPortExists()) return;

                if (stationery != null)
				{
					SizeF size = stationery.GetStationerySize();
					if (size != SizeF.Empty)
                    {
                        string s =
                            size.Width.ToString("N2", System.Globalization.CultureInfo.InvariantCulture).Replace(",", "") + " x " +
                            size.Height.ToString("N2", System.Globalization.CultureInfo.InvariantCulture).Replace(",", "") + " x " +
                            stationery.PrinterMargins.Left.ToString("N2", System.Globalization.CultureInfo.InvariantCulture).Replace(",", "") + " x " +
                            stationery.PrinterMargins.Top.ToString("N2", System.Globalization.CultureInfo.InvariantCulture).Replace(",", "") + " x " +
                            stationery.PrinterMargins.Right.ToString("N2", System.Globalization.CultureInfo.InvariantCulture).Replace(",", "") + " x " +
                            stationery.PrinterMargins.Bottom.ToString("N2", System.Globalization.CultureInfo.InvariantCulture).Replace(",", "");

						Port.ChangePaperSize(
							size.Width, size.Height, stationery.PrinterMargins.Left, stationery.PrinterMargins.Top,
							stationery.PrinterMargins.Right, stationery.PrinterMargins.Bottom,
							(stationery.SkipDifferentOrientation || stationery.HasAltFilePath()));
                    }
                    else Port.UseApplicationPaperSize();
                }
                else
                {
                    Port.UseApplicationPaperSize();
                }
				try
				{
					EventHandler evt = StationeryChanged;
					if (evt != null)
					{
						evt(this, new EventArgs());
					}
				}
				catch { }
            }
        }

        public renteBex.Actions.Stationery.Stationery SelectedStationery
        {
            // Looks the name up on every read, so the result reflects the collection as it is now,
            // not when the name was set.
            get { return Stationeries.FindByName(this.SelectedStationeryName); }
            set
            {
                // Setting null clears the stored name; either way, OnStationeryChanged then
                // updates the port.
                if (value == null) this.SelectedStationeryName = "";
                else this.SelectedStationeryName = value.FormName;

                OnStationeryChanged(value);
            }
        }

        public void SelectStationeryByName(string name)
        {
            SelectedStationery = Stationeries.FindByName(name);
        }

        #endregion

        #region AutoRefreshStationery event
        /// <summary>
        /// Copies the delegate before the null check; exceptions thrown by handlers are swallowed.
        /// </summary>
        protected virtual void OnAutoRefreshStationery(EventArgs e)
        {
            try
            {
                EventHandler x = AutoRefreshStationery;
                if (x != null) x(this, e);
            }
            catch { }
        }

        internal void FireAutoRefreshStationery()
        {
            // Fire event
            OnAutoRefreshStationery(new EventArgs());
        }
        #endregion

        #region Stationery Refresh Task

        public StationeryRefreshTask StationeryRefreshTask { get; private set; }

        /// <summary>
        /// Client only. The task starts disabled, takes its settings, including Enabled, from the
        /// stationery-refresh config section when that section exists, and starts only if those
        /// settings enable it. Three named notifications are wired: one refreshes stationeries, and
        /// two suspend and resume capture through the static CaptureEnabled flag.
        /// </summary>
        private void InitStationeryRefreshTask()
        {
            StationeryRefreshTask = new StationeryRefreshTask();
            StationeryRefreshTask.Enabled = false;
            // Load settings
            if (Config.StationeryRefresh.XmlElement["stationery-refresh"] != null)
            {
                StationeryRefreshTask.ReadFromXml(Config.StationeryRefresh.XmlElement["stationery-refresh"]);
            }

            StationeryRefreshTask.Application = this;

            StationeryRefreshTask.InitEvent("renteBexNET_NotifyRefreshStationery", StationeryRefreshHandler);
            StationeryRefreshTask.InitEvent("renteBexNET_NotifySuspendCapture", SuspendCaptureHandler);
            StationeryRefreshTask.InitEvent("renteBexNET_NotifyResumeCapture", ResumeCaptureHandler);
            if (StationeryRefreshTask.Enabled)
            {
                StationeryRefreshTask.Start();
            }
        }

        void StationeryRefreshHandler(object sender, EventArgs e)
        {
            StationeryRefreshTask.RefreshStationeryHandler();
        }

        void SuspendCaptureHandler(object sender, EventArgs e)
        {
            captureEnabled = false;
        }

        void ResumeCaptureHandler(object sender, EventArgs e)
        {
            captureEnabled = true;
        }

        /// <summary>
        /// Static, so the flag survives Reinitialize. It starts true and is changed only by the
        /// suspend and resume handlers.
        /// </summary>
        static bool captureEnabled = true;
        public static bool CaptureEnabled
        {
            get
            {
                return captureEnabled;
            }
        }

        #endregion

        /// <summary>
        /// Clears the cached license result so that the next Test call checks again, and resets the
        /// PDF/A feature state.
        /// </summary>
        public static void ResetRefreshStationeries()
        {
            tested = null;
            renteBexPDFA.ResetFeatures();
        }

        /// <summary>
        /// Cached result of the first successful Test call; null means no result yet. Client and
        /// server share this one cache.
        /// </summary>
        static bool? tested = null;

        /// <summary>
        /// Calls SysInfo.CheckInfoEx once and afterwards returns the cached value, whatever
        /// arguments later calls pass. An exception returns false without caching anything.
        /// </summary>
        static bool Test(string appID, int i0, int i1)
        {
            try
            {
                if (tested == null)
                {
                    tested = SysInfo.CheckInfoEx(appID, i0, i1);
                }
                return tested.Value;
            }
            catch { return false; }
        }

        internal static bool TestClient()
        {
            return Test("2IC", 0, 4);
        }

        internal static bool TestServer()
        {
            return Test("2IV", 0, 4);
        }

        /// <summary>
        /// Same client/server split as Test; Initialize stores the result in AppDomain data.
        /// </summary>
        public static string GetAppID()
        {
            return IsClient ? "2IC" : "2IV";
        }

        internal static bool Test()
        {
            return IsClient ? TestClient() : TestServer();
        }

        /// <summary>
        /// Sets a non-public static field on a PdfNET type by reflection; Initialize calls this
        /// when the license test fails. Errors, including the type not being found, are ignored.
        /// </summary>
        internal static void RefreshAllStationeries()
        {
            try
            {
                System.Reflection.Assembly assembly = System.Reflection.Assembly.Load("PdfNET");
                Type type = assembly.GetType("PdfNET.PdfDemo", false, true);
                type.InvokeMember
                    (
                        "demoText", System.Reflection.BindingFlags.Static |
                        System.Reflection.BindingFlags.NonPublic |
                        System.Reflection.BindingFlags.SetField,
                        null,
                        null,
                        new object[] { "renteBex.NET DEMO - www.docvendor.example" }
                    );
            }
            catch { }
        }

        /// <summary>
        /// Unlocks PdfNET when the cached or fresh license test passes, and returns the test
        /// result.
        /// </summary>
        public bool ProcessRefreshStationeries()
        {
            if (Test())
            {
                PdfNET.License.Unlock();
                PdfNET.License.UnlockService();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Always true, so SyncStats and SyncStatsPdfa go on to check their own config flags.
        /// </summary>
        public bool IsProtected
        {
            get { return true; }
        }

        HttpChannel channel = null;
        public int port = 8890;

        /// <summary>
        /// Registers an HTTP remoting channel on this.port, bound to the loopback address, and
        /// exposes renteBexServerRemoting there as one shared object. Errors are swallowed, in
        /// which case GetRemotingClient has no server to reach.
        /// </summary>
        public void RegisterServer()
        {
            try
            {
                System.Collections.Hashtable props = new System.Collections.Hashtable();
                props["port"] = this.port;
                props["bindTo"] = System.Net.IPAddress.Loopback.ToString();
                channel = new HttpChannel(props, null, null);
                ChannelServices.RegisterChannel(channel, false);
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(renteBexServerRemoting), "renteBexServerRemoting", WellKnownObjectMode.Singleton);
            }
            catch { }
        }

        public void UnregisterServer()
        {
            try
            {
                ChannelServices.UnregisterChannel(channel);
            }
            catch { }
        }

        /// <summary>
        /// Returns a remoting proxy for the object that RegisterServer publishes on the same port.
        /// Creating the proxy does not contact the server, so a missing server only shows up on the
        /// first call through it.
        /// </summary>
        public renteBexServerRemoting GetRemotingClient()
        {
            string url = string.Format("http://localhost:{0}/renteBexServerRemoting", this.port);            
            return Activator.GetObject(typeof(renteBexServerRemoting), url) as renteBexServerRemoting;
        }

        /// <summary>
        /// Rotates each landscape page (width greater than height) by 90 degrees, clockwise when cw
        /// is true, added to its existing rotation, and does the same recursively for embedded
        /// PDFs. Example: an 842 x 595 page with rotation 0 gets 90 when cw is true and -90
        /// otherwise, while a 595 x 842 page is untouched. Saves only when something changed, and
        /// returns false on any error.
        /// </summary>
        public static bool PortraitPDF(string pdfFile, bool cw)
        {
            System.Collections.Generic.List<string> tempFiles = new System.Collections.Generic.List<string>();

            try
            {
                Log2.Common.LogFileEx.Init("debug_log2");

                using (Vintasoft.Imaging.Pdf.PdfDocument doc = new Vintasoft.Imaging.Pdf.PdfDocument(pdfFile))
                {
                    bool modified = false;
                    
                    for (int i = 0; i < doc.Pages.Count; i++)
                    {
                        Vintasoft.Imaging.Pdf.Tree.PdfPage p = doc.Pages[i];

                        System.Drawing.SizeF size = p.Size;
                        if (size.Width > size.Height)
                        {
                            int r = p.Rotate;
                            if (cw) r += 90; else r -= 90;
                            p.Rotate = r;

                            modified = true;
                        }
                    }

                    if (doc.EmbeddedFiles != null)
                    {
                        if (doc.EmbeddedFiles.Count > 0)
                        {
                            Dictionary<string, Vintasoft.Imaging.Pdf.Tree.PdfEmbeddedFile> replaceValues = 
                                new Dictionary<string, Vintasoft.Imaging.Pdf.Tree.PdfEmbeddedFile>();

                            // Embedded files whose names end in .pdf are written to temp files and
                            // passed to this method. Each one that returns true is re-embedded
                            // from its temp file, which counts as a change even if none of its
                            // pages was rotated. The replacements are applied after the loop,
                            // outside the enumeration.
                            foreach (KeyValuePair<string, Vintasoft.Imaging.Pdf.Tree.PdfEmbeddedFileSpecification> kv in doc.EmbeddedFiles)
                            {
                                if (kv.Value.Filename.ToLower().EndsWith(".pdf"))
                                {
                                    string tempFile = NETCommon.Shell.FileName.GetTempFile("pdf");
                                    tempFiles.Add(tempFile);

                                    kv.Value.EmbeddedFile.Save(tempFile);

                                    if (PortraitPDF(tempFile, cw))
                                    {
                                        replaceValues[kv.Key] = new Vintasoft.Imaging.Pdf.Tree.PdfEmbeddedFile(doc, tempFile);
                                    }
                                }
                            }

                            foreach (KeyValuePair<string, Vintasoft.Imaging.Pdf.Tree.PdfEmbeddedFile> kv in replaceValues)
                            {
                                doc.EmbeddedFiles[kv.Key].EmbeddedFile = kv.Value;
                                modified = true;
                            }
                        }
                    }



                    if (modified)
                    {
                        doc.SaveChanges();
                    }
                }

                return true;
            }
            catch { return false; }
            finally
            {
                // The temp copies made for embedded PDFs are deleted whether the call succeeded or
                // failed.
                NETCommon.Shell.FileName.SafeDeleteFiles(tempFiles.ToArray());
            }
        }

        /// <summary>
        /// Optimizes with automatic compression and saves, but only when the document's Creator
        /// contains a fixed reporting-server name, compared case-insensitively. Other files are
        /// left unchanged, and errors are swallowed.
        /// </summary>
        public static void RepairPDF(string pdfFile)
        {
            try
            {
                Log2.Common.LogFileEx.Init("debug_log2");

                using (Vintasoft.Imaging.Pdf.PdfDocument doc = new Vintasoft.Imaging.Pdf.PdfDocument(pdfFile))
                {
                    if (doc.DocumentInformation.Creator.ToLower().IndexOf("Microsoft Reporting Services".ToLower()) >= 0)
                    {
                        doc.Optimize(new Vintasoft.Imaging.Pdf.PdfOptimizeSettings(Vintasoft.Imaging.Pdf.PdfCompression.Auto, Vintasoft.Imaging.Pdf.PdfCompression.Auto,
                            Vintasoft.Imaging.Pdf.PdfCompression.Auto));

                        doc.SaveChanges();
                    }
                }
            }
            catch { }
        }
    }
}
