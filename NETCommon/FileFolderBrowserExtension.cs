/*
 * Ties a browse button to a text box. A click opens a file or folder dialog that starts from the
 * text box value, writes the choice back and raises FileFolderSelected. Setting Button moves the
 * Click handler from the old button to the new one, so only one button is wired at a time.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using NETCommon.UI.Utils;

namespace NETCommon
{
	/// <summary>
	/// Lets a button pick a file or folder for a text box: the dialog starts from the text box
	/// value and a chosen path is written back into it.
	/// </summary>
	public class FileFolderBrowserExtension : Component
	{
		private Button button;

		public FileFolderBrowserExtension()
		{
			Filter = "";
		}

		public FileFolderBrowserExtension(IContainer container) : this()
		{
			container.Add(this);
		}

		public event EventHandler FileFolderSelected;

		public TextBox TextBox { get; set; }
		public string Filter { get; set; }
		public FileFolderBrowserExtensionType Type { get; set; }

		public Button Button
		{
			get { return button; }
			set
			{
				if (button != null) button.Click -= button_Click;
				button = value;
				if (button != null) button.Click += button_Click;
			}
		}

		private void button_Click(object sender, EventArgs e)
		{
			string current = TextBox != null ? TextBox.Text : "";
			string folder = null, file = null;
			try
			{
				// An existing folder opens as is; other non-empty text is split into folder and
				// name, e.g. C:\Out\a.pdf gives C:\Out and a.pdf. Path text that throws here is
				// ignored, and the dialog opens with whatever was already set.
				if (Directory.Exists(current)) folder = current;
				else if (current != "")
				{
					folder = Path.GetDirectoryName(current);
					file = Path.GetFileName(current);
				}
			}
			catch { }

			string selected;
			switch (Type)
			{
				case FileFolderBrowserExtensionType.SaveFile:
					selected = FileFolderSelection.GetSaveFileName(Filter, folder, file);
					break;
				case FileFolderBrowserExtensionType.BrowseFolder:
				case FileFolderBrowserExtensionType.FolderModern:
					selected = FileFolderSelection.SelectFolder(current);
					break;
				default:
					selected = FileFolderSelection.GetOpenFileName(Filter, folder, file);
					break;
			}
			// An empty result is taken as a cancelled dialog: the text box keeps its value and no
			// event is raised.
			if (selected == "") return;

			if (TextBox != null) TextBox.Text = selected;
			if (FileFolderSelected != null) FileFolderSelected(this, EventArgs.Empty);
		}
	}
}
