using System.Globalization;
using System.Text;
using Sharp = PdfSharp.Pdf;

namespace PdfNET
{
	/// <summary>
	/// Until the program unlocks the library, every document it writes carries the demo text.
	/// The program calls Unlock only after its own licence check has passed.
	/// </summary>
	public static class License
	{
		static bool unlocked;

		/// <summary>
		/// Unlocks the library for a desktop program.
		/// </summary>
		public static void Unlock()
		{
			unlocked = true;
		}

		/// <summary>
		/// Unlocks the library for a program that runs as a service.
		/// </summary>
		public static void UnlockService()
		{
			unlocked = true;
		}

		internal static bool IsUnlocked
		{
			get { return unlocked; }
		}
	}

	/// <summary>
	/// Writes the demo text at the top left of each page of a document written while the library
	/// is locked, in Helvetica, one of the fonts every PDF reader has. A page keeps a mark once it
	/// carries the text, so it is not written twice.
	/// </summary>
	static class PdfDemo
	{
		static string demoText = "PdfNET DEMO";

		const string Mark = "/PdfNETDemo";
		const string FontName = "/PdfNETHelv";

		internal static void Apply(Sharp.PdfDocument doc)
		{
			if (License.IsUnlocked || string.IsNullOrEmpty(demoText)) return;
			string text = demoText.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
			Sharp.PdfDictionary font = null;
			foreach (Sharp.PdfPage page in doc.Pages)
			{
				if (page.Elements.ContainsKey(Mark)) continue;
				if (font == null)
				{
					font = new Sharp.PdfDictionary(doc);
					font.Elements.SetName("/Type", "/Font");
					font.Elements.SetName("/Subtype", "/Type1");
					font.Elements.SetName("/BaseFont", "/Helvetica");
					font.Elements.SetName("/Encoding", "/WinAnsiEncoding");
					doc.Internals.AddObject(font);
				}
				Sharp.PdfDictionary fonts = page.Resources.Elements.GetDictionary("/Font");
				if (fonts == null)
				{
					fonts = new Sharp.PdfDictionary(doc);
					page.Resources.Elements["/Font"] = fonts;
				}
				fonts.Elements.SetReference(FontName, font);

				// The page's own content is put between q and Q, so whatever state it leaves does
				// not move the text.
				Sharp.PdfRectangle box = page.MediaBox;
				page.Contents.PrependContent().CreateStream(Encoding.ASCII.GetBytes("q\n"));
				string stamp = string.Format(CultureInfo.InvariantCulture, "Q\nq BT {0} 10 Tf 1 0 0 rg {1:0.##} {2:0.##} Td ({3}) Tj ET Q\n",
					FontName, box.X1 + 20, box.Y2 - 20, text);
				page.Contents.AppendContent().CreateStream(Encoding.GetEncoding(28591).GetBytes(stamp));
				page.Elements.SetBoolean(Mark, true);
			}
		}

		/// <summary>
		/// A page copied to another document keeps only some entries, so the mark is copied over.
		/// </summary>
		internal static void CopyMark(Sharp.PdfPage from, Sharp.PdfPage to)
		{
			if (from.Elements.ContainsKey(Mark)) to.Elements.SetBoolean(Mark, true);
		}
	}
}
