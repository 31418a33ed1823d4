/*
 * Wraps the Windows Forms open, save and folder dialogs in static calls that return plain strings.
 * Each shorter overload passes null, or an empty string for folders, down to the fullest overload,
 * and a null argument leaves that dialog property at its default. A dialog closed with anything
 * but OK yields an empty array or an empty string, never null.
 */
using System.Windows.Forms;

namespace NETCommon.UI.Utils
{
	public static class FileFolderSelection
	{
		/// <summary>
		/// Returns every chosen path when multiselect is true, otherwise a one-element array.
		/// </summary>
		public static string[] GetOpenFileNames(string filter, string initialFolder, string initialFileName, bool multiselect)
		{
			var ofd = new OpenFileDialog();
			ofd.Multiselect = multiselect;
			if (initialFolder != null) ofd.InitialDirectory = initialFolder;
			if (initialFileName != null) ofd.FileName = initialFileName;
			if (filter != null) ofd.Filter = filter;

			if (ofd.ShowDialog() != DialogResult.OK) return new string[] { };
			else return ofd.FileNames;
		}

		public static string GetOpenFileName(string filter, string initialFolder, string initialFileName)
		{
			var names = GetOpenFileNames(filter, initialFolder, initialFileName, false);

			// Cancel maps to an empty string, so callers test for "" rather than null.
			return (names.Length == 0 ? "" : names[0]);
		}

		public static string GetOpenFileName(string filter, string initialFolder)
		{
			return GetOpenFileName(filter, initialFolder, null);
		}

		public static string GetOpenFileName(string filter)
		{
			return GetOpenFileName(filter, null);
		}

		public static string GetOpenFileName()
		{
			return GetOpenFileName(null);
		}

		public static string GetSaveFileName(string filter, string initialFolder, string initialFileName)
		{
			var sfd = new SaveFileDialog();
			if (filter != null) sfd.Filter = filter;
			if (initialFolder != null) sfd.InitialDirectory = initialFolder;
			if (initialFileName != null) sfd.FileName = initialFileName;
			// FileNames[0] is the single chosen path, since this dialog is not set to multiselect.
			if (sfd.ShowDialog() != DialogResult.OK)
				return "";
			else return sfd.FileNames[0];
		}

		public static string GetSaveFileName(string filter, string initialFolder)
		{
			return GetSaveFileName(filter, initialFolder, null);
		}

		public static string GetSaveFileName(string filter)
		{
			return GetSaveFileName(filter, null);
		}

		public static string GetSaveFileName()
		{
			return GetSaveFileName(null);
		}

		public static string SelectFolder(string inititalFolder)
		{
			var fbd = new FolderBrowserDialog();
			// An empty string is skipped as well as null, because SelectFolder() passes "" down.
			if (inititalFolder != null && inititalFolder != "") fbd.SelectedPath = inititalFolder;
			if (fbd.ShowDialog() != DialogResult.OK) return "";
			else return fbd.SelectedPath;
		}

		public static string SelectFolder()
		{
			return SelectFolder("");
		}
	}
}
