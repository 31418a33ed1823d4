/*
 * Holds one named engine profile as a serializable data contract and moves it between memory, XML
 * strings and XML files in the profiles folder. The constructor fills defaults from the current UI
 * culture and from App.SupportedExtensions, and maps each extension to a MIME type. Saving writes
 * Description, Locale, WebCallback, LangProf and a nested PDFSign element, and loading reads the
 * same fields back. The file-based variants also set Name and FilePath from the file path. The
 * static helpers build a profile path from a name, reject paths that fall outside the profiles
 * folder, and create default.xml if it is missing before listing profiles or fetching the default.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using PDFSign;
using System.IO;
using System.Runtime.Serialization;
using System.Threading;
using System.Globalization;
using NETCommon.DataAccessLayer;
using NETCommon.Shell;

namespace WebService.Core
{
	[DataContract]
	public class EngineSettings
	{
		/// <summary>
		/// Maps the UI culture to a language profile name: "de-DE" gives "German", while "en-US" or
		/// any other culture, including the invariant culture whose Name is empty, gives "English".
		/// </summary>
		internal static string GetDefaultLangProf()
		{
			CultureInfo ci = Thread.CurrentThread.CurrentUICulture;
			if (ci.Name.StartsWith("en-"))
				return "English";
			else if (ci.Name.StartsWith("de-"))
				return "German";
			else
				return "English";

		}
		internal static string GetDefaultLocale()
		{
			return Thread.CurrentThread.CurrentUICulture.Name;
		}
		/// <summary>
		/// Path to profile's XML file
		/// </summary>
		internal string FilePath { get; set; }
		/// <summary>
		/// Set by SaveToXmlFile so that Save and WriteProfile can report the outcome, because
		/// SaveToXmlFile returns nothing and swallows its own errors.
		/// </summary>
		internal bool lastSaveSucceeded;
		[DataMember]
		public string EngineName { get { return Name; } set { } }
		[DataMember]
		public string SettingsName { get { return Name; } set { Name = value; } }
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public string Description {get;set;}
		[DataMember]
		public string Locale { get; set; }
		[DataMember]
		public string WebCallback { get; set; }
		[DataMember]
		public string LangProf { get; set; }

		[DataMember]
		public string[] AdditionalOutput { get; set; }
		[DataMember]
		public string[] InputFormats { get; set; }
		[DataMember]
		public string[] OutputFormats { get; set; }
		[DataMember]
		public string[] InputFormatsMT { get; set; }
		[DataMember]
		public string[] OutputFormatsMT { get; set; }
		[DataMember]
		internal PDFSign.PDFSign PDFSign { get; set; }

		public EngineSettings()
		{
			Locale = GetDefaultLocale();
			FilePath = "";
			Name = "";
			Description = "";
			// These empty arrays are placeholders; InputFormats, OutputFormats and both MIME type
			// lists are replaced further down.
			AdditionalOutput = new string[0];
			InputFormats = new string[0];
			OutputFormats = new string[0];
			OutputFormatsMT = new string[0];
			InputFormatsMT = new string[0];

            
            InputFormats = App.SupportedExtensions;
            OutputFormats = new string[]{"pdf"};
            
			PDFSign = new PDFSign.PDFSign();
            PDFSign.Service = true;

            // Each input extension is looked up in the MIME map, and extensions with no known type
            // are left out, so InputFormatsMT can be shorter than InputFormats and is not
            // index-aligned with it.
            List<string> mtInput = new List<string>();
            foreach (string res in InputFormats)
            {
                string mt = WSTApp.Mt2ExtMap.FindMimeType(res);
                if (!string.IsNullOrEmpty(mt))
                    mtInput.Add(mt);
            }
            InputFormatsMT = mtInput.ToArray();
            OutputFormatsMT = new string[] { "application/pdf" };
            WebCallback = "";
			LangProf = GetDefaultLangProf();
		}
        
        
		/// <summary>
		/// Returns the profile as an XML string, or an empty string if anything fails while
		/// writing; Name and FilePath are not part of the output.
		/// </summary>
		public string SaveToXml()
		{
			try
			{
                StringBuilder sbres = new StringBuilder();
                XmlWriter w = ElementRW.CreateWriter(sbres, false);

                w.WriteStartDocument();
                SaveToXmlRW(w);
                w.WriteEndDocument();
                w.Flush();
                w.Close();
                return sbres.ToString();

                
			}
			catch
			{
				return "";
			}
		}
		/// <summary>
		/// Save profile to XML file, this file will become "profile file"
		/// </summary>
		/// <param name="file">XML file name</param>
		public void SaveToXmlFile(string file)
		{
			try
			{
                XmlWriter w = ElementRW.CreateWriter(file, false);

				w.WriteStartDocument();
				SaveToXmlRW(w);
				w.WriteEndDocument();
				w.Flush();
				w.Close();

				// Name and FilePath change only after the write completes: saving to
				// "C:\p\default.xml" makes Name "default". A failed write leaves both as they
				// were.
				Name = Path.GetFileNameWithoutExtension(file);
				FilePath = file;
				lastSaveSucceeded = true;
			}
			catch
			{
				lastSaveSucceeded = false;
			}

		}
		/// <summary>
		/// Rewrites the profile to the file it was loaded from or last saved to, and returns false
		/// without writing when no file is associated.
		/// </summary>
		public bool Save()
		{
			if (!string.IsNullOrEmpty(FilePath))
			{
				SaveToXmlFile(FilePath);
				return lastSaveSucceeded;
			}
			else return false;
		}
		/// <summary>
		/// Delete profile's XML file
		/// </summary>
		/// <returns>true if succeeded</returns>
		public bool Delete()
		{
			// The default profile can't be deleted, whatever the case of its name; any other
			// profile reports true only if its file existed before the delete call.
			if (Name.ToLower() == "default") return false;
			else if (!string.IsNullOrEmpty(FilePath) && FileName.SafeFileExists(FilePath))
			{
				FileName.SafeDeleteFile(FilePath);
				return true;
			}
			else return false;
		}
		/// <summary>
		/// Writes an EngineSettings element with four string children, then the PDFSign settings.
		/// Those are serialized into a scratch XmlDocument whose root is PDFSign, and its outer XML
		/// is written raw inside the still-open element.
		/// </summary>
		private void SaveToXmlRW(XmlWriter w)
		{
			using (ElementRW rw = new ElementRW(w, "EngineSettings"))
			{
				rw.WriteString("Description", Description);
				rw.WriteString("Locale", Locale);
				rw.WriteString("WebCallback", WebCallback);
				rw.WriteString("LangProf", LangProf);

                XmlDocument z = new XmlDocument();
                z.LoadXml("<PDFSign />");
				PDFSign.SaveProfile(z.DocumentElement);
                w.WriteRaw(z.DocumentElement.OuterXml);
				rw.Dispose();
			}
		}
		/// <summary>
		/// Load profile from XML file. This file will become "profile file".
		/// </summary>
		/// <param name="file">XML file name</param>
		/// <returns>true if succeeded</returns>
		public bool LoadFromXmlFile(string file)
		{
			try
			{
                if (!FileName.SafeFileExists(file)) return false;

				XmlDocument doc = new XmlDocument();
				doc.Load(file);
				// Name and FilePath are updated only when parsing succeeds, so a failed load
				// leaves them unchanged.
				if (LoadFromXmlElement(doc.DocumentElement))
				{
					Name = Path.GetFileNameWithoutExtension(file);
					FilePath = file;
					return true;
				}
				return false;

			}
			catch
			{
				return false;
			}

		}
		public bool LoadFromXml(string xml)
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(xml);
				return LoadFromXmlElement(doc.DocumentElement);
			}
			catch
			{
				return false;
			}
		}
		/// <summary>
		/// A missing Locale or LangProf falls back to the current culture defaults, and a missing
		/// WebCallback falls back to empty. PDFSign keeps its constructor settings when the element
		/// has no PDFSign child.
		/// </summary>
		public bool LoadFromXmlElement(XmlElement el)
		{
			try
			{
				ElementRW rw = new ElementRW(el);
				Description = rw.GetString("Description");
				Locale = rw.GetString("Locale", GetDefaultLocale());
				WebCallback = rw.GetString("WebCallback", "");
				LangProf = rw.GetString("LangProf", GetDefaultLangProf());
				if (el["PDFSign"] != null)
				{
					PDFSign.LoadProfile(el["PDFSign"]);
				}
				return true;
			}
			catch
			{
				return false;
			}
		}
		/// <summary>
		/// Gets all profiles
		/// </summary>
		/// <returns></returns>
		internal static EngineSettings[] GetProfiles()
		{
            // Creates default.xml first, so the default profile appears in the list whenever it
            // can be written and read. Files that fail to load are skipped rather than failing the
            // whole listing.
            EngineSettings.CreateDefaultProfile();
			List<EngineSettings> res = new List<EngineSettings>();
            foreach(string file in Directory.GetFiles(WSTApp.ProfilesFolder, "*.xml"))
            {
                EngineSettings es = new EngineSettings();
                if (es.LoadFromXmlFile(file))
                    res.Add(es);
            }
			return res.ToArray();
		}
        /// <summary>
        /// Writes a fresh default only when no file is there; an existing default.xml is left as it
        /// is.
        /// </summary>
        internal static void CreateDefaultProfile()
        {
            string file = Path.Combine(WSTApp.ProfilesFolder, "default.xml");
            if (!FileName.SafeFileExists(file))
            {
                EngineSettings es = new EngineSettings() { Description = "" };
                es.SaveToXmlFile(file);
            }
        }
        internal static EngineSettings GetDefaultProfile()
        {
            EngineSettings.CreateDefaultProfile();
            return GetProfile("default");
        }
        /// <summary>
        /// The name is joined into a path, which is rejected if it resolves outside the profiles
        /// folder, so names such as "..\x" or "sub\x" give null. A missing or unreadable file also
        /// gives null.
        /// </summary>
        internal static EngineSettings GetProfile(string name)
        {
            string file = Path.Combine(WSTApp.ProfilesFolder, name + ".xml");
            if (!IsInProfilesFolder(file))
                return null;
            EngineSettings es = new EngineSettings();
            if (es.LoadFromXmlFile(file))
                return es;
            else
                return null;
        }
        /// <summary>
        /// The uploaded XML must parse as a profile before anything is written. The name argument,
        /// not anything inside the XML, becomes the profile name through the file name.
        /// </summary>
        internal static bool WriteProfile(string name, string xml)
        {
            string file = Path.Combine(WSTApp.ProfilesFolder, name + ".xml");
            if (!IsInProfilesFolder(file))
                return false;
            EngineSettings es = new EngineSettings();
            if (es.LoadFromXml(xml))
            {
                es.SaveToXmlFile(file);
                return es.lastSaveSucceeded;
            }
            else
                return false;
        }

        /// <summary>
        /// Compares the fully resolved directory of the file with the resolved profiles folder,
        /// ignoring case and trailing separators. Only files directly inside that folder pass;
        /// files in subfolders, and any path whose resolution throws, fail.
        /// </summary>
        private static bool IsInProfilesFolder(string file)
        {
            try
            {
                // Combining with "." and resolving normalizes the base path; a null folder is
                // treated as an empty path.
                string baseDir = Path.GetFullPath(Path.Combine(WSTApp.ProfilesFolder ?? "", "."))
                    .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                string fileDir = Path.GetDirectoryName(Path.GetFullPath(file));
                if (fileDir == null)
                    return false;
                fileDir = fileDir.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                return string.Equals(baseDir, fileDir, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }

		public override string ToString()
		{
			return Name;
		}
	}
} 
