/*
 * Keeps a list of MIME type and file extension pairs that is read from and written to XML,
 * searched in either direction and seeded with built-in defaults. It also holds a dictionary that
 * translates English field labels. Map lookups walk entries in list order and compare
 * case-insensitively, so the first match wins. LanguageDictionary holds one DataTable whose
 * columns are profile names, with "English" as the lookup column. That table is stored with its
 * schema in languageprofiles.xml.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Cryptography;
using NETCommon.DataAccessLayer;

namespace WebService.Core
{
	/// <summary>
	/// Both values start as "" so the map's lookups can call ToLower on them without a null check.
	/// </summary>
	public class MimeType2Ext : XmlDataObject
	{
		public string MimeType { get; set; }
		public string Ext { get; set; }
		public MimeType2Ext()
		{
			MimeType = Ext = "";
		}
		#region IXmlDataObject Members

		public override void ReadFromXml(XmlElement el)
		{
			using(ElementRW rw = new ElementRW(el))
			{
				Ext = rw.GetString("Ext");
				MimeType = rw.GetString("MT");
			}
		}

		/// <summary>
		/// writeElement true wraps the values in an Mt2ext element, the name the map's ReadFromXml
		/// looks for.
		/// </summary>
		public override void WriteToXml(XmlWriter writer, bool writeElement)
		{
			using(ElementRW rw = new ElementRW(writer, writeElement ? "Mt2ext" : ""))
			{
				rw.WriteString("Ext", Ext);
				rw.WriteString("MT", MimeType);
			}
		}
		#endregion
	}
	public class MimeType2ExtMap: XmlDataObjectCollection<MimeType2Ext>, IListSource
	{
		public MimeType2ExtMap()
		{
		}
		#region IListSource Members

		/// <summary>
		/// With this false, data binding uses the map itself, returned by GetList, as a flat list.
		/// </summary>
		public bool ContainsListCollection
		{
			get {
				return false;
			}
		}

		public IList GetList ()
		{
			return (IList)this;
		}
		#endregion

		/// <summary>
		/// Splits on commas, dropping empty entries without trimming, then drops types with no
		/// match. With the defaults, "application/pdf,,tif,foo/bar" gives ["PDF","tif"].
		/// </summary>
		public string[] FindExtensions(string mimeTypes)
		{
			List<string> result = new List<string>();
			foreach(string type in mimeTypes.Split(new char[]{','},StringSplitOptions.RemoveEmptyEntries))
			{
				string str = FindExtension(type);
				if(string.IsNullOrEmpty(str))
					continue;
				result.Add(str);
			}
			return result.ToArray();
		}

		/// <summary>
		/// A value without "/" is taken as an extension already and returned as given. Otherwise
		/// the first entry with the same MIME type, ignoring case, supplies the extension; "" means
		/// no match.
		/// </summary>
		public string FindExtension(string mimeType)
		{
			if (mimeType.IndexOf('/')<0) return mimeType;
			foreach(MimeType2Ext m2e in this)
			{
				if(mimeType.ToLower() == m2e.MimeType.ToLower())
				{
					return m2e.Ext;
				}
			}
			return "";
		}
		/// <summary>
		/// Several entries can share an extension, so the first in list order wins. After defaults
		/// on an empty map, "dwg" gives "application/x-acad".
		/// </summary>
		public string FindMimeType(string extension)
		{
			foreach(MimeType2Ext m2e in this)
			{
				if(m2e.Ext.ToLower() == extension.ToLower()) return m2e.MimeType;
			}
			return "";
		}
		/// <summary>
		/// Both parts must match, ignoring case; returns null, not "", when none does.
		/// </summary>
		public MimeType2Ext Find(string mimeType, string ext)
		{
			foreach(MimeType2Ext m2e in this)
			{
				if(m2e.MimeType.ToLower() == mimeType.ToLower() && m2e.Ext.ToLower() == ext.ToLower())
					return m2e;
			}
			return null;
		}


		#region IXmlDataObject Members

		/// <summary>
		/// Replaces the current contents. Only direct child elements named Mt2ext become entries.
		/// </summary>
		public override void ReadFromXml(XmlElement el)
		{
			Clear();
			foreach(XmlNode node in el.ChildNodes)
			{
				if(node.NodeType == XmlNodeType.Element && node.Name == "Mt2ext")
				{
					MimeType2Ext item = new MimeType2Ext();
					item.ReadFromXml(node as XmlElement);
					Add(item);
				}
			}
		}

		public override void WriteToXml(XmlWriter writer, bool writeElement)
		{
			using(ElementRW rw = new ElementRW(writer, writeElement ? "Mt2extMap" : ""))
			{
				foreach(MimeType2Ext m in this)
				{
					m.WriteToXml(writer, true);
				}
			}
		}
		/// <summary>
		/// Each entry is "EXT;mimetype", split at the semicolon. An empty map gets every entry in
		/// order, so an extension listed with several MIME types gets several rows. A non-empty map
		/// gets an entry only if FindMimeType finds no mapping for its extension. Because rows
		/// added in this loop count, only the first listed type of a missing extension is added,
		/// and existing extensions keep their mappings. A map holding only PDF gains DWG with
		/// "application/x-acad" alone.
		/// </summary>
		internal void AddDefault()
		{
			string[] exts =
			{
				"DOC;application/msword",
				"DOCX;application/vnd.openxmlformats-officedocument.wordprocessingml.document",
				"DOCM;application/vnd.ms-word.document.macroEnabled.12",
				"XLS;application/vnd.ms-excel",
				"XLSX;application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
				"XLSM;application/vnd.ms-excel.sheet.macroEnabled.12",
				"XLSB;application/vnd.ms-excel.sheet.binary.macroEnabled.12",
				"PDF;application/pdf",
				"XFDF;application/vnd.adobe.xfdf",
				"PNG;image/png",
				"RTF;text/rtf",
				"TXT;text/plain",
				"JPG;image/jpeg",
				"BMP;image/bmp",
				"FDF;application/vnd-fdf",
				"PPT;application/vnd.ms-powerpoint",
				"PPS;application/vnd.ms-powerpoint",
				"PPTX;application/vnd.openxmlformats-officedocument.presentationml.presentation",
				"PPSX;application/vnd.openxmlformats-officedocument.presentationml.presentation",
				"TIFF;image/tiff",
				"ZIP;application/zip",
				"7Z;application/x-7z-compressed",
				"GIF;image/gif",
				"RAR;application/x-rar-compressed",
				"HTM;text/html",
				"MSG;application/vnd.ms-outlook",
				"EML;message/rfc822",
				"MHT;multipart/related",
				"PMTX;application/vnd.xkey.pmtx+zip",
				"XML;text/xml",
				"DWG;application/x-acad",
				"ODT;application/vnd.oasis.opendocument.text",
				"TIF;image/tif",
				"DWG;application/dwg",
				"RAR;application/rar",
				"DOCM;application/vnd.ms-word.template.macroEnabled.12",
				"XLSM;application/vnd.ms-excel.template.macroEnabled.12",
				"DXF;application/dxf",        
				"ODT;application/vnd.oasis.opendocument.text",
				"ODS;application/vnd.oasis.opendocument.spreadsheet",
				"ODP;application/vnd.oasis.opendocument.presentation",
				"OTT;application/vnd.oasis.opendocument.text-template",
				"ODM;application/vnd.oasis.opendocument.text-master",
				"ODG;application/vnd.oasis.opendocument.graphics",
				"OTG;application/vnd.oasis.opendocument.graphics-template",
				"ODP;application/vnd.oasis.opendocument.presentation",
				"OTP;application/vnd.oasis.opendocument.presentation-template",
				"ODF;application/vnd.oasis.opendocument.formula",
				"OTS;application/vnd.oasis.opendocument.spreadsheet-template",
				"DOTX;application/vnd.openxmlformats-officedocument.wordprocessingml.template",
				"XLTX;application/vnd.openxmlformats-officedocument.spreadsheetml.template",
				"POTX;application/vnd.openxmlformats-officedocument.presentationml.template",
				"PPSX;application/vnd.openxmlformats-officedocument.presentationml.slideshow",
				"PPTM;application/vnd.ms-powerpoint.presentation.macroEnabled.12",
				"POTM;application/vnd.ms-powerpoint.template.macroEnabled.12",
				"PPSM;application/vnd.ms-powerpoint.slideshow.macroEnabled.12",
				"PPAM;application/vnd.ms-powerpoint.addin.macroEnabled.12",
				"DXF;application/x-autocad",
				"DXF;application/x-dxf",
				"DXF;drawing/x-dxf",
				"DXF;image/vnd.dxf",
				"DXF;image/x-autocad",
				"DXF;image/x-dxf",
				"DXF;application/acad",
				"DWG;application/autocad_dwg",
				"DWG;image/x-dwg",
				"DWG;application/x-dwg",
				"DWG;image/vnd.dwg",
				"DWG;drawing/dwg",
				"VSD;application/vnd.visio",
				"VSDX;application/vnd.visio",
				"VSS;application/vnd.visio",
				"VST;application/vnd.visio",
				"VSX;application/vnd.visio",
				"VTX;application/vnd.visio",
				"VDW;application/vnd.visio",
				"VDX;application/vnd.visio",
				"VSSX;application/vnd.visio",
				"VSTX;application/vnd.visio",
				"PUB;application/x-mspublisher"
			};
			if(this.Count == 0)
			{
				foreach(string s in exts)
				{
					string[] segs = s.Split(new char[]{';'});
					Add(new MimeType2Ext(){Ext = segs[0], MimeType = segs[1]});
				}
			}
			else
			{
				foreach(string s in exts)
				{
					string[] segs = s.Split(new char[]{';'});
					if(FindMimeType(segs[0]) == "")
					{
						Add(new MimeType2Ext(){Ext = segs[0], MimeType = segs[1]});
					}
				}
				
			}
		}

		#endregion
	}
	public class LanguageDictionary
	{
		private System.Data.DataTable table;
		public System.Data.DataTable GetDataTable()
		{
			return table;
		}
		private string path = "";
		/// <summary>
		/// The file path is fixed here; the table has no columns until CreateDefault or Load fills
		/// it.
		/// </summary>
		public LanguageDictionary()
		{
			table = new System.Data.DataTable("profiles");
			path = App.GetConfigFileFolder();
			path = Path.Combine(path, "languageprofiles.xml");
		}
		/// <summary>
		/// Does nothing if the file exists. Otherwise adds English and German columns with fixed
		/// label rows and writes the file with its schema, so Load can recreate the columns.
		/// </summary>
		public void CreateDefault()
		{
			if(File.Exists(path)) return;
			table.Clear();
			table.Columns.Add("English", typeof(string));
			table.Columns.Add("German", typeof(string));
			table.Rows.Add(new object[]{"From","Von"});
			table.Rows.Add(new object[]{"Date","Datum"});
			table.Rows.Add(new object[]{"To","An"});
			table.Rows.Add(new object[]{"Subject","Betreff"});
			table.Rows.Add(new object[]{"Attachments","Anhänge"});
			table.Rows.Add(new object[]{"Cc","Cc"});
			table.Rows.Add(new object[]{"Bcc","Bcc"});
			table.Rows.Add(new object[]{"Body","Nachricht"});
			table.Rows.Add(new object[]{"Internet Headers","Internet Detail-Info"});
			
			table.WriteXml(path, System.Data.XmlWriteMode.WriteSchema);
		}
		/// <summary>
		/// Clear removes rows only. ReadXml then needs the file, which CreateDefault or Save must
		/// have written first.
		/// </summary>
		public void Load()
		{
			table.Clear();
			table.ReadXml(path);
		}
		public void Save()
		{
			table.WriteXml(path, System.Data.XmlWriteMode.WriteSchema);
		}
		/// <summary>
		/// A null profile becomes "", which makes the lookup return the English text.
		/// </summary>
		public string Find(string english, EngineSettings profile)
		{
			return Find(english, profile != null ? profile.LangProf : "");
		}
		/// <summary>
		/// Lists every column name, including "English" itself.
		/// </summary>
		public string[] EnumProfiles()
		{
			List<string> result = new List<string>();
			foreach(System.Data.DataColumn col in table.Columns) result.Add(col.ColumnName);
			return result.ToArray();
		}
		/// <summary>
		/// Trims the label and sets one trailing colon aside before matching the English column
		/// ignoring case, then restores the colon: "Subject:" with "German" gives "Betreff:". An
		/// empty profile, unknown column, missing row or empty translation returns the original
		/// text untrimmed.
		/// </summary>
		public string Find(string english, string profileName)
		{
			if(string.IsNullOrEmpty(profileName)) return english;
			if(table.Columns[profileName] == null) return english;
			string eng = english.Trim();
			bool hasColon = false;
			if(eng.EndsWith(":"))
			{
				eng = eng.Substring(0, eng.Length - 1);
				hasColon = true;
			}
			foreach(System.Data.DataRow row in table.Rows)
			{
				if(row["English"].ToString().ToLower() == eng.ToLower())
				{
					string result = row[profileName].ToString();
					if(string.IsNullOrEmpty(result)) return english;
					if(hasColon) result += ":";
					return result;
				}
			}
			return english;
		}
	}
}
