/*
 * Sets up and runs the service side of the application. Init settles logging, the job and profile
 * folders, the job database and the MIME map; StartHosts opens the host and starts one background
 * processing thread, which StopProcessing later signals and aborts. That thread shares the
 * semaphore and the stop event with the job calls it makes on each pass. Connected users live in a
 * locked dictionary with a 60-minute idle limit. Profile calls copy, zip, import and delete XML
 * files, and single-file paths must resolve inside the profiles folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO;
using System.Globalization;

using System.Diagnostics;
using Microsoft.Win32;
using System.Xml;
using NETCommon.Shell;

namespace WebService.Core
{
	public partial class WSTApp
	{
		/// <summary>
		/// Limits concurrent jobs; the processing thread creates it with MaxThreads slots and
		/// closes it when it ends.
		/// </summary>
		private static Semaphore semaphore;
		private static Thread thread;
		/// <summary>
		/// Acts as the stop signal: StopProcessing sets it and the processing loop leaves once it
		/// sees it set.
		/// </summary>
		private static ManualResetEvent eventStarted;

		internal static DbLog DbLog { get; private set; }


		public static MimeType2ExtMap Mt2ExtMap { get; private set; }

		/// <summary>
		/// Reads extension aliases from the config folder, creating the file with defaults when it
		/// is missing. Any read or write failure gives an empty map, so callers never see an
		/// exception.
		/// </summary>
		internal static Dictionary<string, string> GetFileExtAlias()
		{
			string configFolder = App.GetConfigFileFolder();

			string fileName = Path.Combine(configFolder, "fileextalias.txt");

			if (!App.FileExists(fileName))
			{
				try
				{
					File.WriteAllText(fileName, "log=txt\r\nini=txt");
				}
				catch
				{
					return new Dictionary<string, string>();
				}
			}

			try
			{
				Dictionary<string, string> map = new Dictionary<string, string>();
				foreach (string line in File.ReadAllLines(fileName))
				{
					// A line must split into exactly two pieces: "LOG=TXT" maps log to txt, while
					// "a=b=c" or a blank line is skipped. Pieces are lowered but not trimmed, and
					// a repeated key keeps its last value.
					string[] pcs = line.Split('=');
					if (pcs.Length != 2)
					{
						continue;
					}

					map[pcs[0].ToLower()] = pcs[1].ToLower();
				}
				return map;
			}
			catch
			{
				return new Dictionary<string, string>();
			}

		}

		internal static void InitDbLog()
		{
			// Runs once; later calls keep the existing DbLog.
			if (DbLog != null) return;

			string dbpath = Path.Combine(App.GetConfigFileFolder(), "jobs.sdf");
			string initialDbPath = Path.Combine(Folders.GetCurrentProcessFolder(), "jobs.sdf");

			// A missing database in the config folder is seeded from the copy beside the
			// executable, without overwriting.
			if (!FileName.SafeFileExists(dbpath))
			{
				App.CopyFile(initialDbPath, dbpath, false);
			}

			DbLog = new DbLog(dbpath);
			DbLog.CreateTables();
			DbLog.CreateJobsTable();
		}
		internal static void InitMimeTypes()
		{
			if (Mt2ExtMap != null) return;

			Mt2ExtMap = new MimeType2ExtMap();

			// Mappings stored in settings are loaded first and AddDefault runs after them.
			if (App.Settings.MtSection.XmlElement.InnerXml != "")
			{
				Mt2ExtMap.FromXml(App.Settings.MtSection.XmlElement.InnerXml);
			}

			Mt2ExtMap.AddDefault();
		}

		public static void Init()
		{
			App.InitForWST();
			// The Saving handler writes Mt2ExtMap back into settings, so it relies on
			// InitMimeTypes having run before any save.
			App.Settings.Saving += new EventHandler(Settings_Saving);

			string logPath = Path.Combine(App.Settings.LogFolder, App.AppName + ".log");
			Log.LogFilePath = logPath;
			FileName.SafeCreateFolder(App.Settings.LogFolder);
			Log.Init<LE>(App.AppName ?? "");

			// Level 0 turns all logging off, 1 keeps errors only, 2 logs errors, warnings and
			// information; any other value leaves the Log flags unchanged.
			switch (App.Settings.LogLevel)
			{
				case 0:
					Log.LogErrors = false;
					Log.LogWarnings = false;
					Log.LogInformation = false;
					break;
				case 1:
					Log.LogErrors = true;
					Log.LogWarnings = false;
					Log.LogInformation = false;
					break;
				case 2:
					Log.LogErrors = true;
					Log.LogWarnings = true;
					Log.LogInformation = true;
					break;

			}

			// An unset or missing jobs folder is replaced by WCFJobs under the config folder and
			// stored in settings; the profiles folder below follows the same rule.
			if (string.IsNullOrEmpty(App.Settings.WCFJobsFolder) || !FileName.SafeFolderExists(App.Settings.WCFJobsFolder))
			{
				string jobs = Path.Combine(App.GetConfigFileFolder(), "WCFJobs");
				App.Settings.WCFJobsFolder = jobs;
				FileName.SafeCreateFolder(jobs);
			}

			if (string.IsNullOrEmpty(App.Settings.WCFProfilesFolder) || !FileName.SafeFolderExists(App.Settings.WCFProfilesFolder))
			{
				string profiles = Path.Combine(App.GetConfigFileFolder(), "WCFProfiles");
				App.Settings.WCFProfilesFolder = profiles;
				FileName.SafeCreateFolder(profiles);
			}

			InitDbLog();

			InitMimeTypes();
			SolveDefaultPrinter();
		}

		/// <summary>
		/// Writes values under the local system account's hive (S-1-5-18) that make a fixed printer
		/// its default device; any failure is ignored.
		/// </summary>
		private static void SolveDefaultPrinter()
		{
			try
			{
				Registry.SetValue(@"HKEY_USERS\S-1-5-18\Software\Microsoft\Windows NT\CurrentVersion\Devices", "eDocPrintPro", "winspool,eDocPort");
				Registry.SetValue(@"HKEY_USERS\S-1-5-18\Software\Microsoft\Windows NT\CurrentVersion\PrinterPorts", "eDocPrintPro", "winspool,eDocPort");
				Registry.SetValue(@"HKEY_USERS\S-1-5-18\Software\Microsoft\Windows NT\CurrentVersion\Windows", "UserSelectedDefault", 0);
				Registry.SetValue(@"HKEY_USERS\S-1-5-18\Software\Microsoft\Windows NT\CurrentVersion\Windows", "Device", "eDocPrintPro,winspool,eDocPort");
			}
			catch { }
		}

		private static void Settings_Saving(object sender, EventArgs e)
		{
			App.Settings.MtSection.XmlElement.InnerXml = Mt2ExtMap.ToXml(ConformanceLevel.Auto, true);
		}

		/// <summary>
		/// Maps a user name to the time of its last accepted check; every access locks the
		/// dictionary itself.
		/// </summary>
		internal static Dictionary<string, DateTime> connectedUsers = new Dictionary<string, DateTime>();

		/// <summary>
		/// Ends processes of the given name that belong to the current user and still have no main
		/// window after a 4-second wait. Processes of other owners, or with a window, keep running;
		/// errors go to the event log and each handle is released.
		/// </summary>
		private static void KillProgram(string name)
		{
			try
			{

				var processes = System.Diagnostics.Process.GetProcessesByName(name);

				foreach (var process in processes)
					try
					{
						// StartInfo is empty for a process that this one did not start, so its owner
						// is asked of WMI.
						object[] owner = new object[2];
						using (var wmiProcess = new System.Management.ManagementObject("Win32_Process.Handle='" + process.Id + "'"))
						{
							wmiProcess.InvokeMethod("GetOwner", owner);
						}
						// Owner names compare without case; a null owner compares unequal, so that
						// process is skipped.
						if (StringComparer.InvariantCultureIgnoreCase.Compare(owner[0] as string, Environment.UserName) != 0)
						{
							continue;
						}

						if (process.MainWindowHandle == IntPtr.Zero)
						{
							Thread.Sleep(4000);

							// Refresh is needed because Process keeps the MainWindowHandle it read
							// before the pause.
							process.Refresh();
							if (process.MainWindowHandle == IntPtr.Zero)
							{
								process.Kill();
							}
						}

					}
					catch (Exception eError)
					{
						try
						{
							EventLog.WriteError(string.Format("Error stopping application: {0}, {1}", name, eError.Message));
						}
						catch { }
					}
					finally {
						try { process.Close(); }
						catch (Exception) { }
						try { process.Dispose(); }
						catch (Exception) { }
					}
			}
			catch { }

		}

		/// <summary>
		/// Housekeeping run on its own thread each loop pass; one try covers all steps, so the
		/// first failure skips the rest.
		/// </summary>
		private static void ClearingThread()
		{
			try
			{
				App.ClearWorkFolder();
				WSTService.ClearExpiredJobs(10);
				ServiceJob.DeleteJobs(App.Settings.WCFDeleteJobsAfterDays);
				WSTService.ClearProcessingJobs(10);
			}
			catch { }
		}

		/// <summary>
		/// Loops until the stop event is set: each pass hands the next job to WSTService with the
		/// semaphore, checks the stop event for 10 ms, handles timeouts, then runs ClearingThread
		/// and waits for it. Every step has its own catch so one failure does not end the loop.
		/// </summary>
		private static void ProcessingThreadProc()
		{
			// Fixes the thread culture so formatting here does not follow the machine locale.
			CultureInfo culture = new CultureInfo("en-US");
			Thread.CurrentThread.CurrentCulture = culture;
			Thread.CurrentThread.CurrentUICulture = culture;

			EventLog.WriteInfo("Processing started. Threads: " + MaxThreads.ToString());
			semaphore = new Semaphore(MaxThreads, MaxThreads);
			try
			{
				while (true)
				{
					try
					{
						try
						{
							WSTService.ProcessNextJob(MaxThreads, semaphore, eventStarted);
						}
						catch { }

						try
						{
							// WaitOne(10) returns true once StopProcessing has set the event,
							// which ends the loop.
							if (eventStarted.WaitOne(10))
								break;
						}
						catch { }

						try
						{
							WSTService.ProcessTimeout(App.Settings.WCFProcessingTimeoutMinutes);
							Thread.Sleep(100);
						}
						catch { }

						// Join makes the loop wait for the whole cleanup before it takes the next
						// job.
						Thread t = new Thread(ClearingThread);
						try
						{

							t.IsBackground = true;
							t.Start();
							Thread.Sleep(100);
							t.Join();
						}
						catch
						{
							try
							{
								t.Abort();
							}
							catch { }
						}
						finally
						{
						}

						// When App.CanContinue reports false the whole process ends, not just this
						// thread.
						if (!App.CanContinue()) {
							Process.GetCurrentProcess().Kill();
						}

					}
					catch { }
				}

			}
			catch (ThreadAbortException)
			{
				// The abort from StopProcessing lands here; the finally still closes the
				// semaphore.
				return;
			}
			finally
			{
				try
				{
					semaphore.Close();
				}
				catch { }
			}
		}

		public static void StartProcessing()
		{
			// Only one processing thread runs: while thread is set, a second call returns at once.
			if (thread != null) return;

			thread = new Thread(ProcessingThreadProc);
			thread.IsBackground = true;

			// The event exists before Start because the new thread reads it on its first pass.
			eventStarted = new ManualResetEvent(false);

			thread.Start();
			GC.KeepAlive(thread);
		}
		/// <summary>
		/// Sets the stop event, gives the loop 5 seconds to leave on its own, then aborts the
		/// thread anyway and closes the event. If StartProcessing never ran, the null event throws
		/// inside the catches and nothing else happens.
		/// </summary>
		public static void StopProcessing()
		{
			try
			{
				try
				{
					eventStarted.Set();
					try
					{
						Thread.Sleep(5000);
					}
					catch { }

					if (thread != null)
					{
						thread.Abort();
					}
				}
				catch { }
			}
			finally
			{
				// Clearing thread lets a later StartProcessing create a new one.
				thread = null;

				try
				{
					eventStarted.Close();
				}
				catch { }
			}
		}

		public static void StartHosts()
		{
			WCFHost.StartHost();
			EngineSettings.CreateDefaultProfile();

			StartProcessing();
		}

		public static void StartAdminHosts()
		{
			WCFHost.StartAdminHost();
		}

		/// <summary>
		/// Accepts a known user idle for at most 60 minutes and renews its time. Example: added at
		/// 10:00 and checked at 10:45 gives true and a new time of 10:45; a check at 11:50 is 65
		/// minutes later and gives false. Stale entries stay in the map, and a null name ends in
		/// the catch as false.
		/// </summary>
		internal static bool CheckConnectedUser(string user)
		{
			try
			{
				lock (connectedUsers)
				{
					DateTime dt;
					DateTime now = DateTime.Now;
					if (!connectedUsers.TryGetValue(user, out dt)) return false;
					if ((now - dt).TotalMinutes > 60) return false;
					connectedUsers[user] = now;
					return true;
				}
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Adds or renews a user with the current time; a null name also yields false through the
		/// catch.
		/// </summary>
		internal static bool AddConnectedUser(string user)
		{
			try
			{
				lock (connectedUsers)
				{
					connectedUsers[user] = DateTime.Now;
					return true;
				}
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Passes straight to settings; the fallback in Init only runs at startup, so a value set
		/// here is neither checked nor created.
		/// </summary>
		public static string ProfilesFolder
		{
			get
			{
				return App.Settings.WCFProfilesFolder;
			}
			set
			{
				App.Settings.WCFProfilesFolder = value;
			}
		}
		public static string JobsFolder
		{
			get
			{
				return App.Settings.WCFJobsFolder;
			}
			set
			{
				App.Settings.WCFJobsFolder = value;
			}
		}
		internal static int DeleteJobsAfterDays
		{
			get
			{
				return App.Settings.WCFDeleteJobsAfterDays;
			}
			set
			{
				App.Settings.WCFDeleteJobsAfterDays = value;
			}
		}
		internal static int MaxThreads
		{
			get
			{
				return App.Settings.WCFMaxThreads;
			}
			set
			{
				App.Settings.WCFMaxThreads = value;
			}
		}

		/// <summary>
		/// These three forward to ProEvent handlers and report false when none is attached.
		/// </summary>
		public static bool GetIsStarted()
		{
			return FireProEvent(WSTEventType.Status);
		}
		public static bool StartService()
		{
			return FireProEvent(WSTEventType.Start);
		}
		public static bool StopService()
		{
			return FireProEvent(WSTEventType.Stop);
		}

		internal static string GetUrl(bool ssl, bool rest, bool admin)
		{
			string ret = "";
			if (ssl) ret += "https://";
			else ret += "http://";

			string host = App.Settings.WCFHost;
			if (string.IsNullOrEmpty(host)) host = "localhost";
			ret += host;

			int port;
			if (ssl) port = App.Settings.WCFPortSSL;
			else port = App.Settings.WCFPort;

			ret += ":" + port.ToString();

			if (rest)
			{
				ret += "/" + App.AppName + "REST";
			}
			else
			{
				ret += "/" + App.AppName + "SOAP";
			}

			if (admin) ret += "/admin";
			return ret;
		}

		internal static bool IsAuthDisabled()
		{
			return App.Settings.WCFDisableAuth;
		}

		public static EngineSettings[] GetProfiles()
		{
			return EngineSettings.GetProfiles();
		}

		/// <summary>
		/// Result starts true, so a handler that leaves it alone reports success. All handlers
		/// share one WSTEvent, so the last one to set Result decides; a throwing handler gives
		/// false.
		/// </summary>
		private static bool FireProEvent(WSTEventType type)
		{
			try
			{
				EventHandler<WSTEvent> pp = ProEvent;
				if (pp != null)
				{
					WSTEvent e = new WSTEvent();
					e.Type = type;
					e.Result = true;
					pp(null, e);
					return e.Result;
				}

				return false;
			}
			catch
			{
				return false;
			}
		}

		public static bool CanStart()
		{
			m1.M1 protector = new m1.M1(App.AppID, 0, 4);
			return (int)protector.V() >= 2;
		}

		/// <summary>
		/// An empty or unknown profile name falls back to the default profile; only when none
		/// exists does it throw.
		/// </summary>
		public static void TestProcessFile(string src, string dst, string profile, out string errors)
		{
			EngineSettings settings = null;

			if (string.IsNullOrEmpty(profile))
			{
				settings = EngineSettings.GetDefaultProfile();
			}
			else
			{
				settings = EngineSettings.GetProfile(profile);
				if (settings == null) settings = EngineSettings.GetDefaultProfile();
			}
			if (settings == null) throw new InvalidOperationException("Profile");

			ServiceJob.ProcessFile(src, dst, settings, null, Guid.Empty, out errors);
		}

		/// <summary>
		/// Directory.GetFiles throws if the profiles folder is missing.
		/// </summary>
		public static string[] EnumProfiles()
		{
			List<string> r = new List<string>();
			foreach (string file in Directory.GetFiles(WSTApp.ProfilesFolder, "*.xml"))
			{
				r.Add(Path.GetFileNameWithoutExtension(file));
			}

			return r.ToArray();
		}

		private static void ExportProfile(EngineSettings settings, string destFolder)
		{
			string srcPath = Path.Combine(App.Settings.WCFProfilesFolder, settings.Name + ".xml");
			string dstPath = Path.Combine(destFolder, settings.Name + ".xml");
			FileName.SafeCopyFile(srcPath, dstPath, true);
		}

		/// <summary>
		/// A list of names returns a zip of the known profiles' XML; a single name returns that
		/// profile's raw XML. An empty name or unknown single profile gives an empty array.
		/// </summary>
		public static byte[] DownloadProfile(string profileName)
		{
			if (string.IsNullOrEmpty(profileName)) return new byte[0];

			// A separator must sit after the first character: ",a" contains one at index 0 and
			// goes to the single-name branch.
			if (profileName.IndexOfAny(new [] { ';', ','}) > 0)
			{
				string zipPath = App.GetTempFilePath("zip");

				string tempFolder = App.GetTempFolder();
				tempFolder = Path.Combine(tempFolder, Guid.NewGuid().ToString().Trim('{', '}'));
				FileName.SafeCreateFolder(tempFolder);

				try
				{
					// Unknown names are skipped, so the zip may hold fewer profiles than were
					// asked for, or none.
					foreach (string name in profileName.Split(new char[] { ';', ','}, StringSplitOptions.RemoveEmptyEntries))
					{
						EngineSettings settings = EngineSettings.GetProfile(name);
						if (settings == null)
						{
							continue;
						}
						ExportProfile(settings, tempFolder);
					}

					ICSharpCode.SharpZipLib.Zip.FastZip fz = new ICSharpCode.SharpZipLib.Zip.FastZip();
					fz.CreateZip(zipPath, tempFolder, true, "");

					return File.ReadAllBytes(zipPath);
				}
				finally
				{
					// Both temporary items are removed even when zipping or reading fails.
					FileName.SafeDeleteFile(zipPath);
					FileName.SafeDeleteFolder(tempFolder, true);
				}
			}
			else
			{
				EngineSettings settings = EngineSettings.GetProfile(profileName);

				if (settings == null) return new byte[0];

				try
				{

					string profilePath = Path.Combine(WSTApp.ProfilesFolder, profileName + ".xml");
					// A name such as "..\x" would resolve outside the profiles folder and is
					// refused.
					if (!IsInsideFolder(WSTApp.ProfilesFolder, profilePath)) return new byte[0];
					byte[] xml = File.ReadAllBytes(profilePath);

					return xml;
				}
				finally
				{
				}

			}

		}

		/// <summary>
		/// Unpacks a zip into a fresh temp folder and returns its top-level .pssx files, adding the
		/// folder to foldersFiles so the caller deletes it later. With no .pssx inside, it deletes
		/// the folder and returns the original file.
		/// </summary>
		private static string[] ExtractPssx(string file, List<string> foldersFiles)
		{
			string tempFolder = App.GetTempFolder();
			tempFolder = Path.Combine(tempFolder, Guid.NewGuid().ToString().Trim('{', '}'));

			FileName.SafeCreateFolder(tempFolder);

			ICSharpCode.SharpZipLib.Zip.FastZip fz = new ICSharpCode.SharpZipLib.Zip.FastZip();
			fz.ExtractZip(file, tempFolder, "");

			string[] pssxs = Directory.GetFiles(tempFolder, "*.pssx");
			if (pssxs.Length == 0)
			{
				FileName.SafeDeleteFolder(tempFolder, true);
				return new[] { file };
			}
			else 
			{
				foldersFiles.Add(tempFolder);
				return pssxs;
			}

		}

		/// <summary>
		/// With no name the upload is treated as an archive and each .pssx is imported under its
		/// own file name, with per-file failures ignored; otherwise the whole upload is imported
		/// under the given name. The temp file is deleted either way.
		/// </summary>
		public static void UploadProfile(string profileName, byte[] data)
		{
			string path = App.GetTempFilePath("zip");
			try
			{
				File.WriteAllBytes(path, data);
				if (string.IsNullOrEmpty(profileName))
				{
					List<string> folders = new List<string>();
					try
					{
						foreach (string eFile in ExtractPssx(path, folders))
						{
							string name = Path.GetFileNameWithoutExtension(eFile);
							try
							{
								ConversionProfileSettings.DoImport(eFile, name);
							}
							catch { }
						}
					}
					finally
					{
						foreach (string folder in folders)
						{
							FileName.SafeDeleteFolder(folder, true);
						}
					}
				}
				else
				{
					ConversionProfileSettings.DoImport(path, profileName);
				}
			}
			finally
			{
				FileName.SafeDeleteFile(path);
			}
		}

		public static bool DeleteProfile(string profileName)
		{
			try
			{
				if (string.IsNullOrEmpty(profileName)) return false;

				// The default profile cannot be deleted in any letter case.
				if (profileName.ToLower() == "default") return false;

				string wcfProfilesFolder = WSTApp.ProfilesFolder;
				
				string path = Path.Combine(wcfProfilesFolder, profileName + ".xml");

				if (!IsInsideFolder(wcfProfilesFolder, path)) return false;

				File.Delete(path);

				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// The trailing separator keeps "C:\P2\a.xml" from counting as inside "C:\P". Example:
		/// "C:\P\..\x.xml" resolves to "C:\x.xml", which lacks the prefix "C:\P\", so the result is
		/// false.
		/// </summary>
		private static bool IsInsideFolder(string folder, string path)
		{
			string baseFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
				.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			string full = Path.GetFullPath(path);
			return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
		}

	}
}
