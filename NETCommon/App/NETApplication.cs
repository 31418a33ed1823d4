using System;
using Microsoft.Win32;
using NETCommon.Shell;

namespace NETCommon.App
{
	public static class NETApplication
	{
		private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";

		/// <summary>
		/// The name the program is known by, e.g. its autostart entry.
		/// </summary>
		public static string ApplicationName { get; set; }

		private static RegistryKey OpenRunKey(bool currentUser, bool writable)
		{
			RegistryKey root = currentUser ? Registry.CurrentUser : Registry.LocalMachine;
			return writable ? root.CreateSubKey(RunKey) : root.OpenSubKey(RunKey);
		}

		/// <summary>
		/// Tells whether the program starts with Windows (per user or for all users); false when
		/// that can't be read.
		/// </summary>
		public static bool GetAutoStart(bool currentUser, ref bool enabled)
		{
			try
			{
				using (RegistryKey key = OpenRunKey(currentUser, false))
					enabled = key != null && key.GetValue(ApplicationName) != null;
				return true;
			}
			catch
			{
				return false;
			}
		}

		public static bool SetAutoStart(bool currentUser, bool enable, string arguments)
		{
			try
			{
				using (RegistryKey key = OpenRunKey(currentUser, true))
				{
					if (enable)
						key.SetValue(ApplicationName, ("\"" + Folders.GetCurrentProcessPath() + "\" " + arguments).Trim());
					else
						key.DeleteValue(ApplicationName, false);
				}
				return true;
			}
			catch
			{
				return false;
			}
		}
	}
}
