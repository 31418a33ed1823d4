/*
 * Handles PDF export settings files named by profile, each kept as "<name>.xml" in one folder
 * beside the config file. App works with byte arrays, and WSTService passes its calls through,
 * turning the bytes into streams. An empty name maps to the path "", which each App method treats
 * as having no file.
 */
using System.Collections.Generic;
using System.IO;

namespace WebService.Core
{
	/// <summary>
	/// PDF export settings are files kept by name in the PdfExportSettings folder beside
	/// config.xml; clients list, download, upload and delete them as they do profiles.
	/// </summary>
	public partial class App
	{
		internal static string PdfExportSettingsFolder
		{
			get { return Path.Combine(GetConfigFileFolder(), "PdfExportSettings"); }
		}

		/// <summary>
		/// The file of a named settings, or "" for an empty name.
		/// </summary>
		private static string PdfExportSettingsPath(string profileName)
		{
			if (string.IsNullOrEmpty(profileName)) return "";
			return Path.Combine(PdfExportSettingsFolder, profileName + ".xml");
		}

		public static string[] EnumPdfExportSettingsForWCF()
		{
			List<string> names = new List<string>();
			if (Directory.Exists(PdfExportSettingsFolder))
			{
				// Only the folder itself is searched, and each name is the file name without
				// ".xml", the form the other methods take.
				foreach (string file in Directory.GetFiles(PdfExportSettingsFolder, "*.xml"))
					names.Add(Path.GetFileNameWithoutExtension(file));
			}
			return names.ToArray();
		}

		public static byte[] DownloadPdfExportSettings(string profileName)
		{
			string path = PdfExportSettingsPath(profileName);
			// An empty name or a missing file gives an empty array instead of an error, so a
			// client downloads an empty stream.
			return path != "" && File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
		}

		public static void UploadPdfExportSettings(string profileName, byte[] data)
		{
			string path = PdfExportSettingsPath(profileName);
			// An empty name is ignored silently.
			if (path == "") return;
			// This creates the folder on the first upload and does nothing when it already exists.
			Directory.CreateDirectory(PdfExportSettingsFolder);
			// An existing file of the same name is overwritten.
			File.WriteAllBytes(path, data);
		}

		public static bool DeletePdfExportSettings(string profileName)
		{
			string path = PdfExportSettingsPath(profileName);
			// The result is false when there is nothing to delete and true only when a file was
			// removed.
			if (path == "" || !File.Exists(path)) return false;
			File.Delete(path);
			return true;
		}
	}

	public partial class WSTService
	{
		public string[] EnumPdfExportSettings()
		{
			return App.EnumPdfExportSettingsForWCF();
		}

		public Stream DownloadPdfExportSettings(string profileName)
		{
			return new MemoryStream(App.DownloadPdfExportSettings(profileName));
		}

		public void UploadPdfExportSettings(string profileName, Stream stm)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				// The whole upload is read into memory first, because App stores a byte array.
				stm.CopyTo(ms);
				App.UploadPdfExportSettings(profileName, ms.ToArray());
			}
		}

		public bool DeletePdfExportSettings(string profileName)
		{
			return App.DeletePdfExportSettings(profileName);
		}
	}
}
