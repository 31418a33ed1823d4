/*
 * Holds small data types and two helpers: stamp text lines with measured sizes, page coverage and
 * page size results, positioned page text, OCR language entries, and a file stream with timeouts.
 * Language maps three-letter codes to OcrLanguage values, shows an English or German name
 * depending on the current thread culture, and sorts the current UI language and its partner ahead
 * of all others. MyFileStream reads and writes in chunks of at most 4096 bytes and checks one
 * shared millisecond timeout between chunks.
 */
using System;
using System.IO;

using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

using System.Threading;

using Vintasoft.Imaging;

using Vintasoft.Imaging.Pdf;
using Vintasoft.Imaging.Ocr;
using Vintasoft.Imaging.Ocr.Tesseract;

using Vintasoft.Barcode;

using System.Resources;


namespace VintaPlugin
{
	class StampLine
    {
		internal string text=null;
		internal float w = 0;
		internal float w1 = 0;
		internal float h = 0;
		internal float dy = 0;

		internal StampLine(string text,float w,float h,float dy)
		{
			this.text = text;
			// Both widths start at the measured width, while dy keeps its default of 0 because the
			// constructor does not set it.
			this.w1 = this.w = w;
			this.h = h;
		}
	}

	public class PageCoverage
	{
		public float coverage=0;
		public bool detected=false;
		public bool hasText=false;

		public PageCoverage()
        {
        }
	}

	public class PageSize
	{
		public SizeF Size=SizeF.Empty;
		public int Rotation=0;

		public PageSize()
        {
        }

	}

	class PageText
	{
		internal RectangleF rect = Rectangle.Empty;
		internal string text = "";
		internal bool space = false;

		internal PageText(RectangleF rect,string text,bool space)
		{
			this.rect = rect;
			this.text = text;
			this.space = space;
		}
	}

	public class Language: IComparable
    {
		public string Id
		{
			get;
			set;
		}

		public string English
		{
			get;
			set;
		}

		public string German
		{
			get;
			set;
		}

		public Language(string id,string english,string german)
		{
			Id = id;
			English = english;
			German = german;
		}

		/// <summary>
		/// The culture name is lowercased before the prefix test, so "de-DE" and "de-AT" give
		/// German, while a neutral "de" has no hyphen and gives English.
		/// </summary>
		public override string ToString()
        {
			if(System.Threading.Thread.CurrentThread.CurrentCulture.Name.ToLower().StartsWith("de-"))
            {
				return German;
            }
			return English;
        }

		/// <summary>
		/// A code not listed, including null, reaches the default branch and returns the enum's
		/// zero value, so callers cannot tell an unknown code from the language that value stands
		/// for.
		/// </summary>
		public static OcrLanguage GetLangFromCode(string code)
		{
			switch (code)
			{
				default:
					return default(OcrLanguage);
				case "afr":
					return OcrLanguage.Afrikaans;
				case "ara":
					return OcrLanguage.Arabic;
				case "aze":
					return OcrLanguage.Azerbaijani;
				case "bel":
					return OcrLanguage.Belarusian;
				case "ben":
					return OcrLanguage.Bengali;
				case "bul":
					return OcrLanguage.Bulgarian;
				case "cat":
					return OcrLanguage.Catalan;
				case "ces":
					return OcrLanguage.Czech;
				case "chi_sim":
					return OcrLanguage.ChineseSimplified;
				case "chi_tra":
					return OcrLanguage.ChineseTraditional;
				case "chr":
					return OcrLanguage.Cherokee;
				case "dan":
					return OcrLanguage.Danish;
				case "deu":
					return OcrLanguage.German;
				case "eng":
					return OcrLanguage.English;
				case "est":
					return OcrLanguage.Estonian;
				case "eus":
					return OcrLanguage.Basque;
				case "fin":
					return OcrLanguage.Finnish;
				case "fra":
					return OcrLanguage.French;
				case "frk":
					return OcrLanguage.German_Frakturschrift;
				case "glg":
					return OcrLanguage.Galician;
				case "heb":
					return OcrLanguage.Hebrew;
				case "hin":
					return OcrLanguage.Hindi;
				case "hrv":
					return OcrLanguage.Croatian;
				case "hun":
					return OcrLanguage.Hungarian;
				case "ind":
					return OcrLanguage.Indonesian;
				case "isl":
					return OcrLanguage.Icelandic;
				case "ita":
					return OcrLanguage.Italian;
				case "jpn":
					return OcrLanguage.Japanese;
				case "kor":
					return OcrLanguage.Korean;
				case "lav":
					return OcrLanguage.Latvian;
				case "lit":
					return OcrLanguage.Lithuanian;
				case "mal":
					return OcrLanguage.Malayalam;
				case "mkd":
					return OcrLanguage.Macedonian;
				case "msa":
					return OcrLanguage.Malay;
				case "nld":
					return OcrLanguage.Dutch;
				case "nor":
					return OcrLanguage.Norwegian;
				case "pol":
					return OcrLanguage.Polish;
				case "por":
					return OcrLanguage.Portuguese;
				case "ron":
					return OcrLanguage.Romanian;
				case "rus":
					return OcrLanguage.Russian;
				case "slk":
					return OcrLanguage.Slovak;
				case "slv":
					return OcrLanguage.Slovenian;
				case "spa":
					return OcrLanguage.Spanish;
				case "sqi":
					return OcrLanguage.Albanian;
				case "srp":
					return OcrLanguage.Serbian;
				case "swa":
					return OcrLanguage.Swahili;
				case "swe":
					return OcrLanguage.Swedish;
				case "tam":
					return OcrLanguage.Tamil;
				case "tel":
					return OcrLanguage.Telugu;
				case "tgl":
					return OcrLanguage.Tagalog;
				case "tha":
					return OcrLanguage.Thai;
				case "tur":
					return OcrLanguage.Turkish;
				case "ukr":
					return OcrLanguage.Ukrainian;
				case "vie":
					return OcrLanguage.Vietnamese;
			}
		}
		
		/// <summary>
		/// The argument must be a Language because it is cast directly. Under a "de-" culture,
		/// "deu" sorts first and "eng" second; otherwise "eng" is first and "deu" second. For
		/// example, in an English culture, comparing "fra" with "deu" returns 1, so German comes
		/// before French.
		/// </summary>
		public int CompareTo(object obj)
		{
			Language t = (Language)obj;
			if (System.Threading.Thread.CurrentThread.CurrentCulture.Name.ToLower().StartsWith("de-"))
			{
				if (this.Id == "deu")
					return t.Id == "deu" ? 0 : -1;
				if (this.Id == "eng")
				{
					if (t.Id == "deu")
						return 1;
					return t.Id == "eng" ? 0 : -1;
				}
				if (t.Id == "deu")
					return 1;
				if (t.Id == "eng")
				{
					if (this.Id == "deu")
						return -1;
					return 1;
				}
			}
			else
			{
				if (this.Id == "eng")
					return t.Id == "eng" ? 0 : -10;
				if (this.Id == "deu")
				{
					if (t.Id == "eng")
						return 1;
					return t.Id == "deu" ? 0 : -1;
				}
				if (t.Id == "eng")
					return 1;
				if (t.Id == "deu")
				{
					if (this.Id == "eng")
						return -1;
					return 1;
				}
			}
			// Languages other than the two pinned ones are ordered by their displayed name, which
			// comes from ToString in the current culture, so the order can change when the culture
			// changes.
			return this.ToString().CompareTo(t.ToString());
		}
	}
	public class MyFileStream: FileStream
	{
		/// <summary>
		/// Milliseconds. A value of zero or less turns the check off, and ReadTimeout and
		/// WriteTimeout both read and set this one field.
		/// </summary>
		int timeout = 0;
		string path = "";

		public override int ReadTimeout
		{
			get { return timeout; }
			set { timeout = value; }
		}

		public override int WriteTimeout
		{
			get { return timeout; }
			set { timeout = value; }
		}

		
		public MyFileStream(string path, FileMode mode) : base(path, mode)
		{
			this.path = path;
		}

		public MyFileStream(string path, FileMode mode, FileAccess access): base(path, mode, access)
		{
			this.path = path;
		}
		/// <summary>
		/// Unlike a single base read, this loops until count bytes are read or the base stream
		/// returns 0 at end of file. For example, with count 10000 it reads 4096, 4096 and 1808
		/// bytes. The result can be smaller than count only at end of file.
		/// </summary>
		public override int Read(byte[] array, int offset, int count)
		{
			DateTime dt = DateTime.Now;
			int total = 0;
			while (count > 0)
			{
				// Elapsed time is counted from the start of the call and checked only before each
				// chunk, so a base read that blocks is not interrupted.
				if (timeout > 0 && (DateTime.Now-dt).TotalMilliseconds > timeout)
                {
					throw new Exception("Read timeout file \"" + path + @"\");
				}
				int c = count;
				if (c > 4096) c = 4096;
				int n = base.Read(array, offset, c);
				if (n <= 0) break;
				total += n;
				count -= n;
				offset += n;
			}
			return total;
		}
		/// <summary>
		/// The data goes out in chunks of at most 4096 bytes. Each chunk counts as fully written,
		/// and the timeout is checked before the next chunk in the same way as in Read.
		/// </summary>
		public override void Write(byte[] array, int offset, int count)
		{
			DateTime dt = DateTime.Now;
			while (count > 0)
			{
				if (timeout > 0 && (DateTime.Now - dt).TotalMilliseconds > timeout)
				{
					throw new Exception("Write timeout file \"" + path + @"\");
				}
				int c = count;
				if (c > 4096) c = 4096;
				base.Write(array, offset, c);
				count -= c;
				offset += c;
			}
		}
	}
}
