/*
 * Makes a control accept dropped files and reports those that pass an extension filter through the
 * Drop event. The constructor turns AllowDrop on and hooks DragEnter and DragDrop, and both
 * handlers go through GetFiles. As a result, the copy cursor shows exactly when a drop would
 * deliver at least one file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace NETCommon
{
	public class DragDropHandlerEventArgs : EventArgs
	{
		public IEnumerable<string> Files { get; private set; }

		public DragDropHandlerEventArgs(IEnumerable<string> files)
		{
			Files = files;
		}
	}

	/// <summary>
	/// Accepts files dropped on a control when their extension is one of the given ones (all
	/// files when none is given).
	/// </summary>
	public class DragDropHandler
	{
		private readonly string[] extensions;

		public event EventHandler<DragDropHandlerEventArgs> Drop;

		public DragDropHandler(Control control, string[] extensions)
		{
			this.extensions = extensions ?? new string[0];
			control.AllowDrop = true;
			control.DragEnter += control_DragEnter;
			control.DragDrop += control_DragDrop;
		}

		private List<string> GetFiles(IDataObject data)
		{
			List<string> files = new List<string>();
			string[] dropped = data.GetData(DataFormats.FileDrop) as string[];
			if (dropped == null) return files;
			foreach (string f in dropped)
			{
				// Extensions are compared without the leading dot and ignoring case, so "PDF",
				// ".pdf" and "pdf" all match "a.Pdf"; a file with no extension gives an empty ext.
				string ext = Path.GetExtension(f).TrimStart('.');
				if (extensions.Length == 0 || Array.Exists(extensions, x => string.Equals(x.TrimStart('.'), ext, StringComparison.OrdinalIgnoreCase)))
					files.Add(f);
			}
			return files;
		}

		private void control_DragEnter(object sender, DragEventArgs e)
		{
			e.Effect = GetFiles(e.Data).Count > 0 ? DragDropEffects.Copy : DragDropEffects.None;
		}

		private void control_DragDrop(object sender, DragEventArgs e)
		{
			List<string> files = GetFiles(e.Data);
			if (files.Count > 0 && Drop != null) Drop(this, new DragDropHandlerEventArgs(files));
		}
	}
}
