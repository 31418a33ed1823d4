using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Vintasoft.Imaging.Ocr;

namespace PDFmdx
{
	/// <summary>
	/// Returns the tesseract language ids for use in OCR
	/// </summary>
	public class Tesseract
	{
		private static bool german = false;
		private static Dictionary<String, String> languages = new Dictionary<String, String>();

		/// <summary>
		/// Returns the <c>VsOCR</c> subdirectory of the <c>GalviVel</c> folder. This folder
		/// is located inside the (x86) common program files directory
		/// </summary>
		/// <returns>Returns the path to the <c>VsOCR</c> subdirectory of the <c>GalviVel</c> folder</returns>
		public static String GetOCRDataFolder()
		{
			// The folder is rebuilt from environment variables on every call.
			return Path.Combine(GetGalviVelFolderX86(), "VsOCR");
		}

		/// <summary>
		/// Returns the common program files folder for 32-bit programs
		/// </summary>
		/// <returns>Returns the path to the (x86) common program files folder</returns>
		private static String CommonFilesx86Folder()
		{
			// A 64-bit process, or a 32-bit process under WOW64 (PROCESSOR_ARCHITEW6432 set), must
			// use CommonProgramFiles(x86); otherwise a 32-bit OS has only CommonProgramFiles,
			// which is already the 32-bit folder.
			if (8 == IntPtr.Size || !String.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432")))
				return Environment.GetEnvironmentVariable("CommonProgramFiles(x86)");
			else
				return Environment.GetEnvironmentVariable("CommonProgramFiles");
		}

		/// <summary>
		/// Returns the <c>GalviVel</c> folder
		/// </summary>
		/// <returns>Returns the path to the <c>GalviVel</c> folder</returns>
		public static String GetGalviVelFolderX86()
		{
			// The path is only composed; its existence is not checked here.
			string folder = Path.Combine(CommonFilesx86Folder(), "GalviVel");
			return folder;
		}

		/// <summary>
		/// Checks the current thread's language before initializing the names of the languages
		/// supported by <a href="http://code.google.com/p/tesseract-ocr/">Tesseract 2.0</a> as
		/// well as the mappings of this languages to their codenames, e.g. "German" (German Language),
		/// "English" will be associated with the respective codename from the <c>languages.dat</c>
		/// that is stored in the <c>VsOCR</c> subdirectory of the <c>GalviVel</c> folder
		/// </summary>
		static Tesseract()
		{
			string folder = GetOCRDataFolder();

			// Any culture whose name starts with "de" (de-DE, de-AT, de-CH, ...) selects German
			// names; the culture is read once, so later culture changes on any thread have no
			// effect.
			if (Thread.CurrentThread.CurrentCulture.ToString().ToLower().StartsWith("de"))
				german = true;

			String filePath = folder + @"\languages.dat";
			// If languages.dat is missing the dictionary stays empty, so GetLanguages returns an
			// empty array, GetId returns NotSpecified and GetName returns "".
			if (File.Exists(filePath))
			{
				foreach (String line in File.ReadAllLines(filePath))
				{
					// Each line is expected as "code=EnglishName/GermanName", e.g.
					// "deu=German/Deutsch" splits into three items; lines with any other number of
					// '=' or '/' separators are skipped.
					String[] items = line.Split('=', '/');
					if (items.Length == 3)
					{
						// A language is listed only if its traineddata file is present in the
						// tessdata subfolder, so the dictionary reflects installed data rather
						// than every line of languages.dat.
						if (File.Exists(folder + @"\tessdata\" + items[0] + ".traineddata"))
							languages[items[0]] = german ? items[2] : items[1];
					}
				}
			}
		}

		/// <summary>
		/// Returns the default language codename based on the system language
		/// </summary>
		public static String Default
		{
			get
			{
				// Returns the code even when that language's data file is not installed; the value
				// is not checked against the loaded languages.
				return german ? "deu" : "eng";
			}
		}

		/// <summary>
		/// Returns all languages supported by <a href="http://code.google.com/p/tesseract-ocr/">Tesseract 2.0</a>
		/// </summary>
		/// <returns>Returns all languages supported</returns>
		public static String[] GetLanguages()
		{
			List<String> names = new List<string>();
			foreach (string key in languages.Keys)
				names.Add(languages[key]);

			// Sorted by the displayed name, not by code, so the order differs between German and
			// English systems.
			names.Sort();
			return names.ToArray();
		}

		public static object VintaEngine { get; private set; }

		/// <summary>
		/// Returns the corresponding <c>OcrLanguage</c> for the given language
		/// </summary>
		/// <param name="code">The language for which the corresponding <c>OcrLanguage</c> is to be retrieved</param>
		/// <returns>Returns the <c>OcrLanguage</c> for the given language. If there's no corresponding <c>OcrLanguage</c>, <c>OcrLanguage.NotSpecified</c> is returned</returns>
		public static OcrLanguage GetLangFromCode(string code)
		{
			// Matching is exact and case-sensitive; a code loaded from languages.dat but absent
			// here yields NotSpecified.
			switch (code)
			{
				case "afr":
					return OcrLanguage.Afrikaans;
				case "ara":
					return OcrLanguage.Arabic;
				case "aze":
					return OcrLanguage.Azerbaijani;
				case "bel":
					return OcrLanguage.Belarussian;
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
					return OcrLanguage.GermanFraktur;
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
				default:
					return OcrLanguage.NotSpecified;
			}
		}

		/// <summary>
		/// Returns the <c>OcrLanguage</c> of the language that corresponds
		/// to the given languageID
		/// </summary>
		/// <param name="language">The languageID for which the corresponding <c>OcrLanguage</c> is to be retrieved</param>
		/// <returns>Returns the <c>OcrLanguage</c> corresponding to the given ID. If there's no corresponding <c>OcrLanguage</c>, <c>OcrLanguage.NotSpecified</c> is returned</returns>
		public static OcrLanguage GetId(String language)
		{
			// Looks up by displayed name in the current UI language; if two codes share a name,
			// whichever the dictionary enumerates first wins.
			foreach (string key in languages.Keys)
			{
				if (languages[key] == language)
					return GetLangFromCode(key);
			}

			return OcrLanguage.NotSpecified;
		}

		/// <summary>
		/// Returns the name of the language that is associated from the given
		/// language code
		/// <para>
		/// e.g. the languageID "eng" will return "English" if the software runs on an English system
		/// </para>
		/// <para>
		/// the languageID "deu" will return "Deutsch" if the software runs on a German system
		/// </para>
		/// </summary>
		/// <param name="languageId">The languageID for which the name of the associated language is to be retrieved</param>
		/// <returns>Returns the name of the associated language</returns>
		public static String GetName(String languageId)
		{
			// Returns "" rather than null when the code is unknown or its data file was not found.
			foreach (string key in languages.Keys)
			{
				if (key == languageId)
					return languages[key];
			}

			return "";
		}
	}
}
