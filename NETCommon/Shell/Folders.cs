using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;

namespace NETCommon.Shell {
	public static class Folders {
		public static string GetEntryAssemblyPath() {
			// CodeBase is a file URI, so LocalPath turns it back into a local path with unescaped
			// characters. A host without an entry assembly (a test runner) counts this library's.
			return new Uri((Assembly.GetEntryAssembly() ?? typeof(Folders).Assembly).GetName().CodeBase).LocalPath;
		}

		public static string GetEntryAssemblyFolder() {
			return Path.GetDirectoryName(GetEntryAssemblyPath());
		}
		public static string GetCurrentProcessFolder() {
			// Under Mono the process module is the mono binary; the program's folder is the
			// application base.
			return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
		}

		public static string GetCurrentProcessPath() {
			// Unlike GetEntryAssemblyPath, this gives the host executable, which can differ when
			// the code is loaded by another process. Under Mono that host is the mono binary, so
			// the entry assembly stands for the program there.
			if (Type.GetType("Mono.Runtime") != null && Assembly.GetEntryAssembly() != null) return GetEntryAssemblyPath();
			return Process.GetCurrentProcess().MainModule.FileName;
		}

		public static string GetAppDataFolder() {
			return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
		}
		public static string GetCommonAppDataFolder() {
			return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
		}
		public static string GetMyDocumentsFolder() {
			return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
		}
		public static string GetDesktopFolder() {
			return Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
		}
		/// <summary>
		/// When create is true the folder is made if it does not exist yet; the path is returned
		/// either way.
		/// </summary>
		public static string GetGalviVelFolder(bool create) {
			string p = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) + @"\MAYComputer";
			if (create && !Directory.Exists(p)) Directory.CreateDirectory(p);
			return p;
		}
		public static string GetGalviVelFolder() {
			return GetGalviVelFolder(false);
		}
		
		private static string CommonFilesx86Folder()
		{
			// A 64-bit process, or a 32-bit process running under WOW64 (which sets
			// PROCESSOR_ARCHITEW6432), reads the x86 variable; a plain 32-bit system has only
			// CommonProgramFiles.
			if (8 == IntPtr.Size ||
				!String.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432")))
			{
				return Environment.GetEnvironmentVariable("CommonProgramFiles(x86)") ?? Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
			}

			return Environment.GetEnvironmentVariable("CommonProgramFiles") ?? Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
		}
		public static string GetGalviVelFolderX86() {
			string p = Path.Combine(CommonFilesx86Folder(), "GalviVel");
			return p;
		}
		public static string GetMAYComputerFolderX86() {
			return GetGalviVelFolderX86();
		}

		public static string GetTempFolder() {
			return Path.GetTempPath();
		}

		/// <summary>
		/// Tokens are matched case-sensitively and each is replaced everywhere it occurs; unknown
		/// tokens stay as written. Every folder is looked up on each call, even when the template
		/// holds no tokens.
		/// </summary>
		public static string ReplaceFolderVars(string template) {
			return template
				.Replace("%PROCESS_PATH%", GetCurrentProcessPath())
				.Replace("%PROCESS_FOLDER%", GetCurrentProcessFolder())
				.Replace("%USER_APPDATA_FOLDER%", GetAppDataFolder())
				.Replace("%COMMON_APPDATA_FOLDER%", GetCommonAppDataFolder())
				.Replace("%MYDOCUMENTS_FOLDER%", GetMyDocumentsFolder())
				.Replace("%DESKTOP_FOLDER%", GetDesktopFolder())
				.Replace("%GALVIVEL_FOLDER%", GetGalviVelFolder())
				.Replace("%TEMP_FOLDER%", GetTempFolder())
				.Replace("%PROGRAM_FILES_FOLDER%", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles))
				;
		}
	}
}
