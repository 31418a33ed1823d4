using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf.IO;
using Sharp = PdfSharp.Pdf;

namespace PdfNET
{
	/// <summary>
	/// A PDF file opened for reading or changing. The whole file is read into memory first, so the
	/// document can be saved back over the path it came from while it is still open. Page numbers
	/// are 1-based throughout.
	/// </summary>
	public class PdfDocument : IDisposable
	{
		readonly byte[] source;
		readonly Sharp.PdfDocument doc;
		readonly bool readOnly;
		readonly Dictionary<object, XPdfForm> forms = new Dictionary<object, XPdfForm>();

		/// <summary>
		/// The creator written into a document that names none.
		/// </summary>
		static string DefaultCreator { get; set; } = "PdfNET";

		PdfDocument(byte[] source, bool readOnly)
		{
			this.source = source;
			this.readOnly = readOnly;
			// Pages can only be copied out of a document opened for import, so a read-only
			// document is opened that way and serves ExtractPages directly.
			doc = PdfReader.Open(new MemoryStream(source), readOnly ? PdfDocumentOpenMode.Import : PdfDocumentOpenMode.Modify);
			PdfExportSettings = new PdfExportSettings();
		}

		public static PdfDocument Open(string filePath, bool readOnly)
		{
			return new PdfDocument(File.ReadAllBytes(filePath), readOnly);
		}

		/// <summary>
		/// A MemoryStream is read whole without moving its position; any other stream is read from
		/// its current position.
		/// </summary>
		public static PdfDocument Open(Stream stream, bool readOnly)
		{
			MemoryStream ms = stream as MemoryStream;
			if (ms == null)
			{
				ms = new MemoryStream();
				stream.CopyTo(ms);
			}
			return new PdfDocument(ms.ToArray(), readOnly);
		}

		public static PdfDocument OpenWrite(string filePath)
		{
			return Open(filePath, false);
		}

		public PdfExportSettings PdfExportSettings { get; private set; }

		public int PageCount
		{
			get { return doc.PageCount; }
		}

		public static int GetPageCount(string filePath)
		{
			using (PdfDocument d = Open(filePath, true))
			{
				return d.PageCount;
			}
		}

		/// <summary>
		/// The media box of the page in millimetres; with rotated set, width and height are swapped
		/// for a page turned by 90 or 270 degrees.
		/// </summary>
		public SizeF GetPageSizeMM(int page, bool rotated = false)
		{
			Sharp.PdfPage p = doc.Pages[page - 1];
			double w = p.MediaBox.Width;
			double h = p.MediaBox.Height;
			if (rotated && Math.Abs(p.Rotate) % 180 == 90)
			{
				double t = w; w = h; h = t;
			}
			return new SizeF((float)(w * 25.4 / 72), (float)(h * 25.4 / 72));
		}

		/// <summary>
		/// Writes pages first to last (inclusive) to a new file, from the document as it was opened.
		/// </summary>
		public void ExtractPages(int firstPage, int lastPage, string outputFile)
		{
			Sharp.PdfDocument src = readOnly ? doc : PdfReader.Open(new MemoryStream(source), PdfDocumentOpenMode.Import);
			try
			{
				using (Sharp.PdfDocument dst = new Sharp.PdfDocument())
				{
					for (int i = firstPage; i <= lastPage; i++)
					{
						ImportPage(dst, src.Pages[i - 1]);
					}
					Write(dst, outputFile);
				}
			}
			finally
			{
				if (src != doc) src.Dispose();
			}
		}

		/// <summary>
		/// Writes sourceFile without the given pages to destinationFile.
		/// </summary>
		public static bool RemovePages(string sourceFile, string destinationFile, int[] pages)
		{
			using (PdfDocument d = Open(sourceFile, false))
			{
				List<int> sorted = new List<int>(pages);
				sorted.Sort();
				for (int i = sorted.Count - 1; i >= 0; i--)
				{
					int p = sorted[i];
					if (p < 1 || p > d.PageCount || (i > 0 && sorted[i - 1] == p)) continue;
					d.doc.Pages.RemoveAt(p - 1);
				}
				d.Save(destinationFile);
			}
			return true;
		}

		#region Overlay

		/// <summary>
		/// Lays page 1 of filePath on the pages of options.PageRange.
		/// </summary>
		public void AddOverlay(string filePath, OverlayOptions options)
		{
			AddOverlay(filePath, 1, options);
		}

		public void AddOverlay(string filePath, int page, OverlayOptions options)
		{
			AddOverlay(GetForm(filePath, null), page, options);
		}

		public void AddOverlay(PdfDocument document, int page, OverlayOptions options)
		{
			AddOverlay(GetForm(document, document.source), page, options);
		}

		/// <summary>
		/// Draws page of form on every page of the range (all pages when none is given), at X/Y
		/// millimetres from the top left corner, behind the content for an underlay. A page whose
		/// orientation differs from the form's takes the same page of AlternateStatFile when that
		/// file exists; if the orientation still differs and SkipDifferentOrientation is set, the
		/// page is left as it is and listed in the options.
		/// </summary>
		void AddOverlay(XPdfForm form, int page, OverlayOptions options)
		{
			int[] range = options.PageRange;
			if (range == null)
			{
				range = new int[doc.PageCount];
				for (int i = 0; i < range.Length; i++) range[i] = i + 1;
			}

			foreach (int p in range)
			{
				if (p < 1 || p > doc.PageCount) continue;
				Sharp.PdfPage target = doc.Pages[p - 1];
				bool landscape = IsLandscape(target.MediaBox.Width, target.MediaBox.Height, target.Rotate);

				XPdfForm f = form;
				f.PageNumber = page;
				if (IsLandscape(f.PointWidth, f.PointHeight, 0) != landscape)
				{
					if (!string.IsNullOrEmpty(options.AlternateStatFile) && File.Exists(options.AlternateStatFile))
					{
						f = GetForm(options.AlternateStatFile, null);
						f.PageNumber = Math.Min(page, f.PageCount);
					}
					if (IsLandscape(f.PointWidth, f.PointHeight, 0) != landscape && options.SkipDifferentOrientation)
					{
						options.Skipped.Add(p);
						continue;
					}
				}

				using (XGraphics gfx = XGraphics.FromPdfPage(target, options.Underlay ? XGraphicsPdfPageOptions.Prepend : XGraphicsPdfPageOptions.Append))
				{
					gfx.DrawImage(f, options.X * 72 / 25.4, options.Y * 72 / 25.4, f.PointWidth, f.PointHeight);
				}
			}
		}

		static bool IsLandscape(double width, double height, int rotate)
		{
			return (Math.Abs(rotate) % 180 == 90) ? height > width : width > height;
		}

		/// <summary>
		/// One form per overlay source, so a source laid on many pages is stored once.
		/// </summary>
		XPdfForm GetForm(object key, byte[] data)
		{
			XPdfForm form;
			if (!forms.TryGetValue(key, out form))
			{
				form = XPdfForm.FromStream(new MemoryStream(data ?? File.ReadAllBytes((string)key)));
				forms[key] = form;
			}
			return form;
		}

		#endregion

		#region Metadata and bookmarks

		public Metadata GetMetadata()
		{
			return Metadata.From(doc.Info);
		}

		/// <summary>
		/// Title, Subject, Author, Keywords, Creator and Producer, empty when the file has none.
		/// </summary>
		public static Dictionary<string, string> GetMetadata(string filePath)
		{
			using (PdfDocument d = Open(filePath, true))
			{
				Metadata m = d.GetMetadata();
				Dictionary<string, string> r = new Dictionary<string, string>();
				r["Title"] = m.Title;
				r["Subject"] = m.Subject;
				r["Author"] = m.Author;
				r["Keywords"] = m.Keywords;
				r["Creator"] = m.Creator;
				r["Producer"] = m.Producer;
				return r;
			}
		}

		/// <summary>
		/// The outline tree: each bookmark is a dictionary with "Title" (string), "Page" (int, 0
		/// when it leads to no page of the document) and, when it has children, "Kids".
		/// </summary>
		public static List<Dictionary<string, object>> GetSimpleBookmarks(string filePath)
		{
			using (PdfDocument d = Open(filePath, false))
			{
				return d.ReadBookmarks(d.doc.Outlines);
			}
		}

		List<Dictionary<string, object>> ReadBookmarks(Sharp.PdfOutlineCollection outlines)
		{
			List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
			foreach (Sharp.PdfOutline o in outlines)
			{
				Dictionary<string, object> bm = new Dictionary<string, object>();
				bm["Title"] = o.Title;
				int page = 0;
				for (int i = 0; o.DestinationPage != null && i < doc.PageCount; i++)
				{
					if (doc.Pages[i].Reference == o.DestinationPage.Reference) page = i + 1;
				}
				bm["Page"] = page;
				if (o.Outlines.Count > 0) bm["Kids"] = ReadBookmarks(o.Outlines);
				list.Add(bm);
			}
			return list;
		}

		/// <summary>
		/// Replaces the bookmarks of the file with those GetSimpleBookmarks gave; a bookmark whose
		/// page the file lacks is dropped with its children.
		/// </summary>
		public static void SetSimpleBookmarks(string filePath, List<Dictionary<string, object>> bookmarks)
		{
			using (PdfDocument d = Open(filePath, false))
			{
				d.doc.Outlines.Clear();
				d.WriteBookmarks(d.doc.Outlines, bookmarks);
				d.Save(filePath);
			}
		}

		void WriteBookmarks(Sharp.PdfOutlineCollection outlines, List<Dictionary<string, object>> bookmarks)
		{
			if (bookmarks == null) return;
			foreach (Dictionary<string, object> bm in bookmarks)
			{
				int page = (int)bm["Page"];
				if (page < 1 || page > doc.PageCount) continue;
				Sharp.PdfOutline o = outlines.Add((string)bm["Title"], doc.Pages[page - 1]);
				object kids;
				if (bm.TryGetValue("Kids", out kids)) WriteBookmarks(o.Outlines, (List<Dictionary<string, object>>)kids);
			}
		}

		#endregion

		/// <summary>
		/// Writes pdfFile with attachmentFile embedded (under its own name, of type mimeType) to
		/// outputFile, beside the files it has embedded already.
		/// </summary>
		public static void EmbeedFile(string pdfFile, string outputFile, string attachmentFile, string mimeType)
		{
			using (PdfDocument d = Open(pdfFile, false))
			{
				d.Save(outputFile);
			}
			eDocPdfa.Converter converter = new eDocPdfa.Converter();
			converter.EmbeddedFiles = attachmentFile;
			converter.FileNames = Path.GetFileName(attachmentFile);
			converter.MimeTypes = mimeType;
			if (!converter.Convert(outputFile))
			{
				File.Delete(outputFile);
				throw new IOException("Cannot embed " + attachmentFile);
			}
		}

		/// <summary>
		/// Writes the demo text on the pages of the file, unless the library is unlocked.
		/// </summary>
		public static void Stamp(string filePath)
		{
			if (License.IsUnlocked) return;
			using (PdfDocument d = Open(filePath, false))
			{
				d.Save(filePath);
			}
		}

		/// <summary>
		/// Writes the file again, which gives it the default creator when it names none.
		/// </summary>
		public static void InitDefaults(string filePath)
		{
			using (PdfDocument d = Open(filePath, false))
			{
				d.Save(filePath);
			}
		}

		/// <summary>
		/// Unless KeepOriginalMetadata is set, the metadata of PdfExportSettings replaces the
		/// document's own. The file is written whole only after the document was put together.
		/// </summary>
		public void Save(string filePath)
		{
			MemoryStream ms = new MemoryStream();
			Save(ms);
			File.WriteAllBytes(filePath, ms.ToArray());
		}

		public void Save(Stream stream)
		{
			if (!PdfExportSettings.KeepOriginalMetadata) PdfExportSettings.Metadata.WriteTo(doc.Info);
			Prepare(doc);
			doc.Save(stream, false);
		}

		internal static void Write(Sharp.PdfDocument document, string filePath)
		{
			Prepare(document);
			MemoryStream ms = new MemoryStream();
			document.Save(ms, false);
			File.WriteAllBytes(filePath, ms.ToArray());
		}

		static void Prepare(Sharp.PdfDocument document)
		{
			if (string.IsNullOrEmpty(document.Info.Creator)) document.Info.Creator = DefaultCreator;
			PdfDemo.Apply(document);
		}

		/// <summary>
		/// Copies a page into another document, keeping the mark of a demo text already on it.
		/// </summary>
		internal static Sharp.PdfPage ImportPage(Sharp.PdfDocument target, Sharp.PdfPage page)
		{
			Sharp.PdfPage added = target.AddPage(page);
			PdfDemo.CopyMark(page, added);
			return added;
		}

		public void Dispose()
		{
			foreach (XPdfForm form in forms.Values) form.Dispose();
			forms.Clear();
			doc.Dispose();
		}
	}
}
