using System.Collections;
using System.Collections.Generic;
using System.IO;
using PdfSharp.Pdf.IO;
using Sharp = PdfSharp.Pdf;

namespace PdfNET
{
	/// <summary>
	/// One input of a merge; a non-empty Bookmark becomes a bookmark on its first page.
	/// </summary>
	public class PdfMergeFile
	{
		public PdfMergeFile(string filePath)
			: this("", filePath)
		{
		}

		public PdfMergeFile(string bookmark, string filePath)
		{
			Bookmark = bookmark;
			FilePath = filePath;
		}

		public string Bookmark { get; set; }

		internal string FilePath { get; private set; }
	}

	/// <summary>
	/// Joins the pages of several PDF files, in the order added, into one file.
	/// </summary>
	public class PdfMerge : IEnumerable<PdfMergeFile>
	{
		readonly List<PdfMergeFile> files = new List<PdfMergeFile>();

		public PdfMerge()
		{
			PdfExportSettings = new PdfExportSettings();
		}

		/// <summary>
		/// Its Metadata is the information of the merged file.
		/// </summary>
		public PdfExportSettings PdfExportSettings { get; private set; }

		public void Add(PdfMergeFile file)
		{
			files.Add(file);
		}

		/// <summary>
		/// The inputs are read whole first, so outputFile may be one of them.
		/// </summary>
		public void Process(string outputFile)
		{
			List<Sharp.PdfDocument> sources = new List<Sharp.PdfDocument>();
			try
			{
				using (Sharp.PdfDocument merged = new Sharp.PdfDocument())
				{
					foreach (PdfMergeFile file in files)
					{
						Sharp.PdfDocument src = PdfReader.Open(new MemoryStream(File.ReadAllBytes(file.FilePath)), PdfDocumentOpenMode.Import);
						sources.Add(src);
						Sharp.PdfPage first = null;
						foreach (Sharp.PdfPage page in src.Pages)
						{
							Sharp.PdfPage added = PdfDocument.ImportPage(merged, page);
							if (first == null) first = added;
						}
						if (!string.IsNullOrEmpty(file.Bookmark) && first != null) merged.Outlines.Add(file.Bookmark, first);
					}
					PdfExportSettings.Metadata.WriteTo(merged.Info);
					PdfDocument.Write(merged, outputFile);
				}
			}
			finally
			{
				foreach (Sharp.PdfDocument src in sources) src.Dispose();
			}
		}

		public IEnumerator<PdfMergeFile> GetEnumerator()
		{
			return files.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
