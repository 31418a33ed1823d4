/*
 * Holds the service's process-wide static state: the loaded AppSettings, the config file path, the
 * language dictionary and the set of accepted input extensions. Init must run before any member
 * that reads Settings. Init loads the settings, fills in default work and log folders beside the
 * config file, sets the culture and removes old files from the work and temp folders. The other
 * members are helpers built around that state: file and folder operations that report success as a
 * bool instead of throwing, collision-free temp and output names from timestamps and counters,
 * age-based folder cleanup, email notification and a machine-wide counter kept in the registry.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.Diagnostics;
using System.Xml;
using System.Threading;
using System.Globalization;

using Microsoft.Win32;


using System.Security.Cryptography.X509Certificates;
using System.Runtime.CompilerServices;
using NETCommon.Shell;

namespace WebService.Core
{
	public partial class App
	{
		//----------------------------------
		#region Constructor



		static App()
		{
			// Read once so TempFileName can include the process id without querying the process on
			// every call.
			using (Process proc = Process.GetCurrentProcess())
			{
				processId = proc.Id;
			}
			//--------------------------------------
			supportedExtensions = new Dictionary<string, string>();
			// Static field initializers run before this body, so _appSupportedIn already holds its
			// value here. Keys are upper-cased for case-insensitive lookup, and values keep the
			// original spelling, so 'pdf' gives the key 'PDF'.
			string s = _appSupportedIn;
			foreach(string ext in s.Split(new char[] {','}))
				supportedExtensions[ext.ToUpper()] = ext;
			//--------------------------------------
			// Add callback that accepts only server certificates without policy errors
			try {
				// The handler is added to the process-wide ServicePointManager, so it applies to
				// every HTTPS request in the process, including those from DownloadFile. A failure
				// to register it is ignored.
				System.Net.ServicePointManager.ServerCertificateValidationCallback += 
					delegate(
				         Object obj, System.Security.Cryptography.X509Certificates.X509Certificate certificate, 
				         System.Security.Cryptography.X509Certificates.X509Chain chain, 
				         System.Net.Security.SslPolicyErrors errors)
				{
					return(errors == System.Net.Security.SslPolicyErrors.None);
				}; 
			} catch {
			}
		}

		//----------------------------------
		private static int processId = 0;
		/// <summary>
		/// Shared by all threads and changed only through Interlocked in NextCounter.
		/// </summary>
		private static long counter = 0;

		/// <summary>
		/// Set by Init(string). CreateDefaultFolders, SaveSettings and ConfigPathExists all depend
		/// on it.
		/// </summary>
		private static string configFilePath = "";
		private static string profilesFolder = "";
		//----------------------------------

		#endregion

		//----------------------------------
		#region App variables & settings

		static string _appID = "2SN";
		static string _appName = "PDFSignService";
		static string _appWeb = "https://www.vendor.example/";
		static string _appEmail = "support@vendor.example";
		static string _appSvcName = "PDFSignService";
		static string _appProfExt = "pssx";
		static string _appSupportedIn = "pdf";

		public static string AppProfExt { get { return(_appProfExt); } }
		public static string AppServiceName { get { return(_appSvcName); } }

		public static string AppWeb { get { return(_appWeb); } }
		public static string AppEmail { get { return(_appEmail); } }

		public static string AppName 
		{
			get { return _appName; }
			set { _appName = value; }
		}

		public static string AppID 
		{
			get { return _appID; }
			set { _appID = value; }
		}

		/// <summary>
		/// Returns the upper-cased keys, such as 'PDF', in dictionary order.
		/// </summary>
		public static string[] SupportedExtensions {
			get {
				string[] exts= new string[supportedExtensions.Count];
				int i=0;
				foreach(KeyValuePair<string, string> kvp in supportedExtensions) {
					exts[i++] = kvp.Key;
				}
				return(exts);
			}
		}

		/// <summary>
		/// The argument is upper-cased first, so 'pdf' and 'PDF' both match. Pass the extension
		/// without a dot, because '.pdf' would look up '.PDF'.
		/// </summary>
		public static bool IsInputSupported(string ext) {
			return(supportedExtensions.ContainsKey(ext.ToUpper()));
		}

		#endregion

		//----------------------------------

		#region Licensing

		private static Dictionary<string, string> supportedExtensions = null;

		/// <summary>
		/// FileMode.CreateNew fails when the path already exists, so true means this call created a
		/// new empty file. The check and the creation happen in one step, which is how
		/// GetUniqueFilePath reserves a name.
		/// </summary>
		public static bool TryCreateFile(string path) {
			try {
				using (FileStream fs = new FileStream(path, FileMode.CreateNew, FileAccess.ReadWrite)) {
					fs.Close();
					return(true);
				}
			} catch {
				return(false);
			}
		}

		/// <summary>
		/// Holder that pairs an application name and ID with its list of licences.
		/// </summary>
		class Key
		{
			public string appName = "";
			public string appID = "";
			public List<Lic> lics = new List<Lic>();

		}

		class Lic
		{
			public keyType keyType = keyType.Invalid;
			public DateTime expiryDate = DateTime.MinValue;

			public string appKey = "";
			public bool unlimited = false;

			/// <summary>
			/// Ranks licences: unlimited ranks above any dated licence, two unlimited ones are
			/// equal, and otherwise the later expiry ranks higher. For example, unlimited against
			/// dated returns 1, and an earlier expiry against a later one returns -1.
			/// </summary>
			public int Compare(Lic another) {
				int result = 0;

				if (unlimited) {
					if (another.unlimited) result = 0; else result = 1;
				} else {
					if (another.unlimited) result = -1;
					else {
						if (expiryDate < another.expiryDate) result = -1;
						else if (expiryDate > another.expiryDate) result = 1; else result = 0;
					}
				}

				return(result);
			}
		}

		enum keyType
		{
			Invalid = 0,
			Valid = 1,
			Dirty = 2,
			Expired = 3
		}

		/// <summary>
		/// Always returns true.
		/// </summary>
		internal static bool CanContinue() {
			return(true);
		}
		#endregion

		#region File & Directory functions

		/// <summary>
		/// Tests write access by creating and then deleting a .dat file named after a new GUID, so
		/// it does not collide with existing files. Returns false if either step fails, so a folder
		/// that allows creating but not deleting counts as not writable.
		/// </summary>
		public static bool IsDirectoryWrittable(string path) {

			Guid guid = Guid.NewGuid();
			string unique = guid.ToString().TrimStart(new char[] {'{' }).TrimEnd(new char[] {'}'}) + ".dat";
			string file = System.IO.Path.Combine(path, unique);

			if (!TryCreateFile(file)) return false;

			return DeleteFile(file);

		}

		/// <summary>
		/// Returns true only when this call created the directory. An existing directory and a
		/// failure both give false.
		/// </summary>
		public static bool TryCreatedDirectory(string dir) {
			try {
				if (!Directory.Exists(dir)) {
					Directory.CreateDirectory(dir);
					return true;
				}
				return false;
			} catch {
				return false;
			}
		}

        /// <summary>
        /// Lets the caller count an already existing directory as success.
        /// </summary>
        public static bool TryCreatedDirectory(string dir, bool trueIfExists) {
            try {
                if (!Directory.Exists(dir)) {
                    Directory.CreateDirectory(dir);
                    return true;
                }
                return trueIfExists;
            } catch {
                return false;
            }
        }

		/// <summary>
		/// Creates the parent directory of dstFile if needed. Returns true when that directory
		/// exists afterwards, whether created now or before.
		/// </summary>
		public static bool CreateDirectoryForFile(string dstFile) {
			string dstDir = Path.GetDirectoryName(dstFile);
			return TryCreatedDirectory(dstDir, true);
		}

		/// <summary>
		/// Returns dir unchanged when no such directory exists; otherwise it tries sibling names
		/// with a numeric suffix and keeps any dotted extension. A trailing '_digits' counts as an
		/// existing counter and keeps its width: for 'C:\out\report_0007' it tries report_0007,
		/// which is taken, then report_0008. Without a suffix, 'report' becomes report_0001, and
		/// 'my_docs' keeps its underscore and becomes my_docs_0001. The path must contain a
		/// backslash.
		/// </summary>
		public static string GetUniqueDirPath(string dir, out bool renamed) {
			renamed = false;

			if (!Directory.Exists(dir)) return dir;
			renamed = true;

			string dirParent = dir;
			int nLastBash = dir.LastIndexOf('\\');
			dirParent = dir.Substring(0, nLastBash);

			string dirNameOnly = dir.Substring(nLastBash + 1);

			string ext = "";
			nLastBash = dirNameOnly.LastIndexOf('.');
			if (nLastBash > 0) {
				ext = dirNameOnly.Substring(nLastBash + 1);
				dirNameOnly = dirNameOnly.Substring(0, nLastBash);
			}
			int counter = 1;
			int digits = 4;

			string dirNameOnly2 = dirNameOnly;
			nLastBash = dirNameOnly2.LastIndexOf('_');
			if (nLastBash >= 0) {
				string sDigits = dirNameOnly2.Substring(nLastBash + 1);
				digits = sDigits.Length;
				int iDigits = 0;
				if (int.TryParse(sDigits, NumberStyles.Number, CultureInfo.InvariantCulture, out iDigits)) {
					dirNameOnly2 = dirNameOnly2.Substring(0, nLastBash);
					counter = iDigits;
				} else {
					counter = 1;
					digits = 4;
				}
			}

			while(true) {

				string uniqueName = dirNameOnly2 + "_" + counter.ToString().PadLeft(digits, '0');
				if (!string.IsNullOrEmpty(ext)) {
					uniqueName = uniqueName + "." + ext;
				}

				string uniqueDir = Path.Combine(dirParent, uniqueName);
				if (!Directory.Exists(uniqueDir)) return uniqueDir;

				counter++;
				// Widens the padding when the counter outgrows it; for example, going from 9999 to
				// 10000 moves to 5 digits.
				if (counter.ToString().Length > digits) digits = counter.ToString().Length;

			}

		}

		/// <summary>
		/// Unlike GetUniqueDirPath, this creates the chosen file as an empty placeholder, so the
		/// returned path is already reserved. renamed tells whether that path differs from file.
		/// Suffix rules match GetUniqueDirPath: if 'a_12.pdf' is taken it tries a_12.pdf, then
		/// a_13.pdf, with a width of 2.
		/// </summary>
		public static string GetUniqueFilePath(string file, out bool renamed) {

			renamed = false;

			if (TryCreateFile(file)) return file;
			renamed = true;

			string fileFolder = Path.GetDirectoryName(file);
			string fileNameOnly = Path.GetFileNameWithoutExtension(file);
			string ext = Path.GetExtension(file).TrimStart(new char[] {'.'});

			int counter = 1;
			int digits = 4;

			string fileNameOnly2 = fileNameOnly;
			int nLastBash = fileNameOnly2.LastIndexOf('_');
			if (nLastBash >= 0) {
				string sDigits = fileNameOnly2.Substring(nLastBash + 1);
				int iDigits = 0;
				if (int.TryParse(sDigits, NumberStyles.Number, CultureInfo.InvariantCulture, out iDigits)) {
					fileNameOnly2 = fileNameOnly2.Substring(0, nLastBash);
					counter = iDigits;
					digits = sDigits.Length;
				}
			}

			while(true) {

				string uniqueFileName = fileNameOnly2 + "_" + counter.ToString().PadLeft(digits, '0') + "." + ext;
				string uniquePath = Path.Combine(fileFolder, uniqueFileName);

				if (TryCreateFile(uniquePath)) return uniquePath;
				// If the create failed and no file exists, the cause is not a name clash (for
				// example a missing folder or denied access). Counting up would never succeed, so
				// this stops the loop.
				if (!FileExists(uniquePath)) throw new IOException("Cannot create file: " + uniquePath);

				counter++;
				if (counter.ToString().Length > digits) digits = counter.ToString().Length;

			}
		}

		/// <summary>
		/// -1 means any failure, such as a missing file; CopyFileCheck tests for this value.
		/// </summary>
		public static long GetFileSize(string file) {
			try {
				FileInfo fi = new FileInfo(file);
				return fi.Length;
			} catch {
				return -1L;
			}
		}

		/// <summary>
		/// Checks a copy only by comparing byte counts. True requires a readable source, a
		/// successful copy and equal sizes.
		/// </summary>
		public static bool CopyFileCheck(string src, string dst) {

			long srcSize = GetFileSize(src);
			if (srcSize == -1L) return false;

			if (!CopyFile(src, dst, false)) {
				return false;
			}

			long dstSize = GetFileSize(dst);
			if (dstSize == -1L) return false;

			return dstSize == srcSize;
		}

		/// <summary>
		/// Overwrites dst. With move set, the source is deleted afterwards, but the result of that
		/// delete is not used, so true only means the copy succeeded.
		/// </summary>
		public static bool CopyFile(string src, string dst, bool move) {
			try
			{
				File.Copy(src, dst, true);

				if (move)
				{
					DeleteFile(src);
				}

				return true;
			}
			catch {
			}
			return false;
		}

		public static bool FileExists(string file) {
			try 
			{
				return File.Exists(file);
			}
			catch {}
			return false;
		}

		public static void DeleteFiles(string[] files) {
			if (files == null || files.Length == 0) return;
			foreach(string file in files) DeleteFile(file);
		}

		/// <summary>
		/// True only when an existing file was deleted. A null or empty path, a missing file or any
		/// error gives false.
		/// </summary>
		public static bool DeleteFile(string filePath) {
			try {
				if (!string.IsNullOrEmpty(filePath))
				{
					if (File.Exists(filePath))
					{
						File.Delete(filePath);
						return true;
					}
				}
				return false;
			} catch {
				return false;
			}
		}

		#endregion

		//----------------------------------

		public static string TimeStamp() {
			// Local time as yyyyMMddHHmmss followed by the milliseconds padded to four digits (7
			// ms gives '0007'), 18 characters in all. Stamps of equal length sort in time order.
			DateTime dt = DateTime.Now;
			return dt.Year.ToString("0000") + 
				dt.Month.ToString("00") + 
				dt.Day.ToString("00") + 
				dt.Hour.ToString("00") + 
				dt.Minute.ToString("00") + 
				dt.Second.ToString("00") + 
				dt.Millisecond.ToString("0000");
		}

		/// <summary>
		/// Same layout without the date, 10 characters.
		/// </summary>
		public static string TimeStampOnly() {
			DateTime dt = DateTime.Now;
			return dt.Hour.ToString("00") + 
				dt.Minute.ToString("00") + 
				dt.Second.ToString("00") + 
				dt.Millisecond.ToString("0000");
		}

		public static long NextCounter() {
			// Interlocked keeps the values unique across threads; the first call returns 1.
			return Interlocked.Increment(ref counter);
		}

		/// <summary>
		/// Builds 'tmp_&lt;stamp&gt;_&lt;pid&gt;_&lt;thread&gt;_&lt;n&gt;.&lt;ext&gt;'. The counter
		/// alone separates calls from the same thread in the same millisecond. ext is given without
		/// a dot and defaults to 'tmp'.
		/// </summary>
		public static string TempFileName(string ext) {

			if (string.IsNullOrEmpty(ext))
				ext = "tmp";
				
			int threadID = System.Threading.Thread.CurrentThread.ManagedThreadId;

			return "tmp_" + TimeStamp() + "_" + processId.ToString() + "_" + threadID.ToString() + "_" + NextCounter().ToString() + "." + ext;

		}

		public static string GetTempFolder() {
			// After Init, CreateDefaultFolders has filled WorkFolder if it was empty, so the
			// system temp path is only a fallback.
			if (string.IsNullOrEmpty(Settings.WorkFolder)) return Path.GetTempPath();
			else return Settings.WorkFolder;
		}

		public static string GetTempFilePath(string extension) {
			return Path.Combine(GetTempFolder(), TempFileName(extension));
		}

		/// <summary>
		/// Downloads into a new temp file path and returns that path, or returns an empty string on
		/// any failure.
		/// </summary>
		public static string DownloadFile(string url, string ext) {
			try {
				using(System.Net.WebClient wc = new System.Net.WebClient()) {
					string tmp = GetTempFilePath(ext);
					wc.DownloadFile(url, tmp);
					return tmp;
				}
			} catch {
				return "";
			}
		}

		//----------------------------------

		#region Initialize application

		public static void Init(string configPath) {
			// Order matters here. Settings must exist before Load, and configFilePath must be set
			// before CreateDefaultFolders, which places its defaults beside the config file. The
			// dictionary's CreateDefault is called before its Load.
			Settings = new AppSettings();
			// Load settings
			Settings.Load(configPath);

			configFilePath = configPath;
			CreateDefaultFolders();
			LanguageDictionary = new LanguageDictionary();
			LanguageDictionary.CreateDefault();
			LanguageDictionary.Load();
		}

		//----------------------------------
		public static LanguageDictionary LanguageDictionary { get; private set; }
		#endregion


		/// <summary>
		/// Logs the message and emails it. The email is skipped unless ErrorEmail and the SMTP
		/// settings are set, so Settings must already be loaded.
		/// </summary>
		public static void DoError() {
			string errorMsg = "The " + AppName + " license is invalid. The service will stop.";
			EventLog.WriteError(errorMsg);
			SendEmailNotification(Settings.ErrorEmail, "Error: Failed to start service", errorMsg);
		}

		/// <summary>
		/// Service start-up. It reads config from &lt;common app
		/// data&gt;\&lt;AppName&gt;\config.xml, then sets the culture, removes old files and sets
		/// up MIME types. EventLog is set up first so the later steps can log.
		/// </summary>
		public static void Init() {

			EventLog.Init(AppName, "");

			string dir = Folders.GetCommonAppDataFolder();
			dir = Path.Combine(dir, AppName);
			dir = Path.Combine(dir, "config.xml");
			Init(dir);

			InitLang();

			ClearWorkFolder();

			WSTApp.InitMimeTypes();
		}

		internal static string ProfilesFolder { 
			get
			{
				return(profilesFolder);
			}
		}

		/// <summary>
		/// Same start-up as Init(), except that it skips the MIME types and instead sets
		/// FileName.TmpFolderPath to Settings.AppTempFolder.
		/// </summary>
		internal static void InitForWST() {

			EventLog.Init(AppName, "");

			string dir = Folders.GetCommonAppDataFolder();
			dir = Path.Combine(dir, AppName);
			dir = Path.Combine(dir, "config.xml");
			Init(dir);

			InitLang();

			ClearWorkFolder();
			FileName.TmpFolderPath = Settings.AppTempFolder;
		}

		//----------------------------------

		public static void ClearWorkFolder()
		{
			// Each cleanup has its own try, so one failing folder does not stop the rest. The work
			// folder uses ClearWorkFolderDays, and every temp location uses ClearTempFolderDays.
			try
			{
				ClearWorkFolder(Settings.ClearWorkFolderDays);
			}
			catch {}

			try
			{
				string tmp = Path.GetTempPath();

				// Fixed subfolders of the system temp path, pruned by age like the work folder.
				string ttmp = Path.Combine(tmp, "nc");

				string ttmp2 = Path.Combine(tmp, "pdfnet");

				string ttmp3 = Path.Combine(tmp, "ABBYY FineReader Engine 10");

				try {
					ClearFolder(ttmp, Settings.ClearTempFolderDays);
				}
				catch {}

				try {
					ClearFolder(ttmp2, Settings.ClearTempFolderDays);
				}
				catch {}

				try {
					ClearFolder(ttmp3, Settings.ClearTempFolderDays);
				}
				catch {}

				try {
					if (!string.IsNullOrEmpty(Settings.WCFProfilesFolder)) {
						// Each profile XML may have an OCREngineSettings element whose text is
						// itself an XML document. When that document's root is FRSettings, the
						// first TempFolder value, with environment variables expanded, is pruned
						// as well. A profile that fails to load or parse is skipped.
						foreach(string file in Directory.GetFiles(Settings.WCFProfilesFolder, "*.xml")) {
							try {
								XmlDocument settingsDoc = new XmlDocument();
								settingsDoc.Load(file);
								XmlElement ocrSettings = settingsDoc.DocumentElement["OCREngineSettings"];
								if (ocrSettings != null && !string.IsNullOrEmpty(ocrSettings.InnerText)) {
									XmlDocument frSetDoc = new XmlDocument();
									frSetDoc.LoadXml(ocrSettings.InnerText);
									if (frSetDoc.DocumentElement.Name == "FRSettings") {
										XmlNodeList lst = frSetDoc.DocumentElement.GetElementsByTagName("TempFolder");
										if (lst != null && lst.Count > 0) {
											string tmpFolder = lst[0].InnerText;
											tmpFolder = Environment.ExpandEnvironmentVariables(tmpFolder);
											if (!string.IsNullOrEmpty(tmpFolder)) {
												ClearFolder(tmpFolder, Settings.ClearTempFolderDays);
											}
										}
									}
								}
							}
							catch {}
						}
					}
				} 
				catch {}
			}
			catch {}
		}

		/// <summary>
		/// Removes only old *.tmp files, from the system temp folder and its old subfolders.
		/// </summary>
		public static void ClearSystempFolder() {
			try
			{
				string dir = Path.GetTempPath();
				ClearTmpFiles(dir, Settings.ClearTempFolderDays);
			}
			catch {}
		}

		/// <summary>
		/// Language 0 keeps the OS culture, 1 sets en-US and 2 sets de-DE; any other value acts
		/// like 0. The result is then limited to these two cultures: de-AT becomes de-DE and fr-FR
		/// becomes en-US. Only the current thread changes.
		/// </summary>
		public static void InitLang() {
			try {
				if (Settings.Language == 0) {
					// Match with OS
				} else if (Settings.Language == 1) {
					Thread.CurrentThread.CurrentUICulture =
						Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
				} else if (Settings.Language == 2) {
					Thread.CurrentThread.CurrentUICulture =
						Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
				}

				string lang = Thread.CurrentThread.CurrentCulture.Name.ToLower();

				if (lang != "en-us" && lang != "de-de") {
					if (lang.StartsWith("de-")) {
						Thread.CurrentThread.CurrentUICulture =
							Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
					} else {
						Thread.CurrentThread.CurrentUICulture =
							Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
					}
				}


			} catch {
			}
		}

		//----------------------------------

		public static AppSettings Settings { get; private set; }

		//----------------------------------

		public static void CreateDefaultFolders()
		{
			// Create default folders if none are configured
			string configDir = Path.GetDirectoryName(configFilePath);
			// Defaults are set only when the setting is empty and go beside the config file; a
			// config in C:\Data\App gives C:\Data\App\Work and C:\Data\App\Log.
			if (string.IsNullOrEmpty(Settings.WorkFolder)) {
				Settings.WorkFolder = Path.Combine(configDir, "Work");
				FileName.SafeCreateFolder(Settings.WorkFolder);
			}

			if (string.IsNullOrEmpty(Settings.LogFolder)) {
				Settings.LogFolder = Path.Combine(configDir, "Log");
				FileName.SafeCreateFolder(Settings.LogFolder);
			}
		}

		public static void Done() {
		}

		public static void SaveSettings() {
			// Saves to the same path Init loaded from.
			Settings.Save(configFilePath);
		}

		//----------------------------------

		public static bool SendEmailNotification(string to, string subject, string body) {
			// Returns true without sending when the recipient, server or sender is unset, and
			// false only when sending throws. Recipients separated by semicolons become the
			// comma-separated list that SmtpClient.Send takes.
			try {
				if (string.IsNullOrEmpty(to)) return true;
				if (string.IsNullOrEmpty(Settings.SmtpServer)) return true;
				if (string.IsNullOrEmpty(Settings.SmtpSender)) return true;

				System.Net.Mail.SmtpClient
					client = new System.Net.Mail.SmtpClient(Settings.SmtpServer, Settings.SmtpPort);

				client.Credentials = new System.Net.NetworkCredential(Settings.SmtpUser, Settings.SmtpPass);
				client.Send(Settings.SmtpSender, to.Replace(';', ','), subject, body);
				return true;
			} catch {
				return false;
			}
		}

		//----------------------------------
		[MethodImpl(MethodImplOptions.Synchronized)]
		public static int IncrementGlobalCounter(int startValue) {
			
			// Reads a machine-wide value named GlobalCounter under HKLM, using startValue when it
			// is missing. It returns the stored value and writes the next one, wrapping from
			// Int32.MaxValue to 1; a stored 41 returns 41 and stores 42. Synchronized locks only
			// within this process.
			object o = Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\GalviVel\"+AppName, "GlobalCounter", startValue);
			int current = o != null ? Convert.ToInt32(o) : startValue;
			int next;
			if (current < Int32.MaxValue) next = current + 1; else next = 1; 
			Registry.SetValue(@"HKEY_LOCAL_MACHINE\Software\GalviVel\"+AppName, "GlobalCounter", next);

			return(current);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public static int IncrementGlobalCounter() {
			// Calling the synchronized overload re-enters the same lock, which Monitor allows.
			return(IncrementGlobalCounter(1));
		}

		#region Work folder

		public static bool ConfigPathExists() {
			return(FileName.SafeFileExists(configFilePath));
		}

		public static void Start() {
			// Unlike ClearWorkFolder, no age limit is passed here.
			FileName.SafeClearFolder(Settings.WorkFolder);
		}

		/// <summary>
		/// Does nothing when no work folder is set.
		/// </summary>
		public static void ClearWorkFolder(int daysOld) {

			string dir = Settings.WorkFolder;
			if (!string.IsNullOrEmpty(dir))
			{
				ClearFolder(dir, daysOld);
			}
		}

		//----------------------------------
		private static void ClearTmpFiles(string folder, int daysOld) {
			try
			{
				// Same age rule as ClearFolder but removes only *.tmp files. Any other files left
				// in a subfolder stop it from being deleted.
				DateTime dtLimit = DateTime.Now.AddDays(-daysOld);

				try
				{
					foreach (string file in Directory.GetFiles(folder, "*.tmp", SearchOption.TopDirectoryOnly))
					{
						try
						{
							FileInfo fi = new FileInfo(file);
							if (fi.LastWriteTime < dtLimit)
							{
								fi.Delete();
							}
						}
						catch {}
					}
				}
				catch {}

				try
				{
					foreach (string subfolder in Directory.GetDirectories(folder))
					{
						try
						{
							DirectoryInfo di = new DirectoryInfo(subfolder);
							if (di.LastWriteTime < dtLimit)
							{
								ClearTmpFiles(subfolder, daysOld);

								try
								{
									if (IsDirectoryEmpty(subfolder))
									{
										Directory.Delete(subfolder);
									}
								}
								catch {}
							}
						}
						catch {}
					}
				}
				catch {}

			}
			catch {}
		
		}
		private static void ClearFolder(string folder, int daysOld) {
			try
			{
				// The cutoff is now minus daysOld, so 3 means three days ago and 0 makes nearly
				// every file old enough. Files last written before the cutoff are deleted.
				DateTime dtLimit = DateTime.Now.AddDays(-daysOld);

				try
				{
					foreach (string file in Directory.GetFiles(folder, "*.*", SearchOption.TopDirectoryOnly))
					{
						try
						{
							FileInfo fi = new FileInfo(file);
							if (fi.LastWriteTime < dtLimit)
							{
								fi.Delete();
							}
						}
						catch {}
					}
				}
				catch {}

				try
				{
					foreach (string subfolder in Directory.GetDirectories(folder))
					{
						try
						{
							DirectoryInfo di = new DirectoryInfo(subfolder);
							// A subfolder is entered only if its own last-write time is before the
							// cutoff, so a recently changed folder is left whole even if it holds
							// old files. After the recursion it is removed only if nothing is left
							// in it.
							if (di.LastWriteTime < dtLimit)
							{
								ClearFolder(subfolder, daysOld);

								try
								{
									if (IsDirectoryEmpty(subfolder))
									{
										Directory.Delete(subfolder);
									}
								}
								catch {}
							}
						}
						catch {}
					}
				}
				catch {}

			}
			catch {}
		}

		//----------------------------------
		public static bool IsDirectoryEmpty(string dir) {
			// Any access error returns false, so cleanup leaves alone folders it cannot inspect.
			try
			{
				// Verify only the total count of files + directories
				return Directory.GetFileSystemEntries(dir).Length == 0;

			}
			catch {
				return false;
			}
		}
		#endregion

		internal static string GetConfigFilePath() {
			return(configFilePath);
		}

		internal static string GetConfigFileFolder() {
			return(Path.GetDirectoryName(GetConfigFilePath()));
		}

		/// <summary>
		/// Sets the culture of the calling thread only. With Language 0, any culture name
		/// containing 'de' becomes de-DE and every other name becomes en-US, so de-CH gives de-DE
		/// and fr-FR gives en-US. Values outside 0 to 2 leave the culture unchanged.
		/// </summary>
		public static void SetupThreadLang() {
			try
			{
				switch(Settings.Language) {
				case 0:
					if (Thread.CurrentThread.CurrentCulture.Name.ToLower().IndexOf("de") < 0) {
						CultureInfo ci = new CultureInfo("en-US");
						Thread.CurrentThread.CurrentUICulture =
							Thread.CurrentThread.CurrentCulture = ci;
					} else {
						CultureInfo ci = new CultureInfo("de-DE");
						Thread.CurrentThread.CurrentUICulture =
							Thread.CurrentThread.CurrentCulture = ci;
					}
					break;
				case 1:
					{
						CultureInfo ci = new CultureInfo("en-US");
						Thread.CurrentThread.CurrentUICulture =
							Thread.CurrentThread.CurrentCulture = ci;
					}
					break;
				case 2:
					{
						CultureInfo ci = new CultureInfo("de-DE");
						Thread.CurrentThread.CurrentUICulture =
							Thread.CurrentThread.CurrentCulture = ci;
					}
					break;
				}
			}
			catch {}
		}
	}

}
