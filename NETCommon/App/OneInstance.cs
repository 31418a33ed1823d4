using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace NETCommon.App
{
	/// <summary>
	/// Keeps a program to one running instance per id and user. The running instance holds a
	/// lock on a file named after the id in the temp folder; the file tells its process id and
	/// window.
	/// </summary>
	public static class OneInstance
	{
		private const long LockOffset = 1024;
		private static readonly List<FileStream> lockFiles = new List<FileStream>();

		[DllImport("user32.dll")]
		private static extern bool SetForegroundWindow(IntPtr hWnd);

		[DllImport("user32.dll")]
		private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

		/// <summary>
		/// True when another instance runs, after bringing its window forward (restored first when
		/// showWindow is set); false when this is the only one, which then holds the id.
		/// </summary>
		public static bool ActivateAnotherInstance(string id, IntPtr hwnd, bool showWindow)
		{
			string path = Path.Combine(Path.GetTempPath(), id + ".instance");
			FileStream fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
			try
			{
				fs.Lock(LockOffset, 1);
			}
			catch (IOException)
			{
				string[] info = new StreamReader(fs).ReadToEnd().Split(';');
				fs.Dispose();
				Activate(info, showWindow);
				return true;
			}

			byte[] data = Encoding.ASCII.GetBytes(Process.GetCurrentProcess().Id + ";" + hwnd.ToInt64());
			fs.SetLength(0);
			fs.Write(data, 0, data.Length);
			fs.Flush();
			lockFiles.Add(fs);
			return false;
		}

		private static void Activate(string[] info, bool showWindow)
		{
			try
			{
				IntPtr window = info.Length > 1 ? new IntPtr(long.Parse(info[1])) : IntPtr.Zero;
				if (window == IntPtr.Zero)
					using (Process p = Process.GetProcessById(int.Parse(info[0])))
						window = p.MainWindowHandle;
				if (window == IntPtr.Zero) return;
				if (showWindow) ShowWindow(window, 9);
				SetForegroundWindow(window);
			}
			catch { }
		}
	}
}
