using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace NETCommon.FS
{
	public enum TrackingType
	{
		Interval
	}

	public class FSFile
	{
		public FSFile(string filePath)
		{
			FilePath = filePath;
		}

		public string FilePath { get; private set; }
	}

	public class FSFileQueue : ThreadSafeQueue<FSFile>
	{
	}

	/// <summary>
	/// Watches a folder by looking into it every Interval milliseconds. Each file that matches
	/// Filter (extensions separated by ';', empty for all) is queued once, until it is gone from
	/// the folder; at most MaxFilesToRead files are queued per look. A file is queued only when
	/// its size and write time are the same as at the look before, so one still being copied in
	/// is left for a later look.
	/// </summary>
	public class FSFolder
	{
		private Timer timer;
		private readonly HashSet<string> known = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		private readonly Dictionary<string, string> seen = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		private int busy;

		public FSFolder()
		{
			MaxFilesToRead = 1000;
			Interval = 2000;
			Filter = "";
		}

		public string FolderPath { get; set; }
		public bool Subfolders { get; set; }
		public string Filter { get; set; }
		public int MaxFilesToRead { get; set; }
		public int Interval { get; set; }
		public TrackingType TrackingType { get; set; }
		public FSFileQueue Queue { get; set; }

		public void StartTracking()
		{
			if (Queue == null) Queue = new FSFileQueue();
			timer = new Timer(s => ReadFolder(), null, 0, Interval);
		}

		public void StopTracking()
		{
			Timer t = timer;
			timer = null;
			if (t != null) t.Dispose();
		}

		private void ReadFolder()
		{
			if (Interlocked.Exchange(ref busy, 1) == 1) return;
			try
			{
				if (!Directory.Exists(FolderPath)) return;
				string[] extensions = (Filter ?? "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
				HashSet<string> present = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
				int added = 0;
				foreach (string file in Directory.GetFiles(FolderPath, "*", Subfolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
				{
					string ext = Path.GetExtension(file).TrimStart('.');
					if (extensions.Length > 0 && !Array.Exists(extensions, x => string.Equals(x.Trim().TrimStart('.'), ext, StringComparison.OrdinalIgnoreCase)))
						continue;
					present.Add(file);
					if (known.Contains(file) || added >= MaxFilesToRead) continue;
					FileInfo info = new FileInfo(file);
					string stamp = info.Length + "/" + info.LastWriteTimeUtc.Ticks, last;
					bool settled = seen.TryGetValue(file, out last) && last == stamp;
					seen[file] = stamp;
					if (!settled) continue;
					seen.Remove(file);
					known.Add(file);
					Queue.Enqueue(new FSFile(file), false);
					added++;
				}
				known.IntersectWith(present);
				foreach (string gone in new List<string>(seen.Keys))
					if (!present.Contains(gone)) seen.Remove(gone);
			}
			catch { }
			finally
			{
				busy = 0;
			}
		}
	}
}
