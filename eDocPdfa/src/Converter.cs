using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security;
using System.Text;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace eDocPdfa
{
	/// <summary>
	/// Embeds files into a PDF and marks it as PDF/A-3b: XMP metadata naming the part and
	/// conformance, and an sRGB output intent. The conformance picks what is written: a negative
	/// one only embeds the files, 100 (ZUGFeRD 1.0), 101 (ZUGFeRD 2.0) and 102 (Factur-X) add the
	/// invoice schema, with the first embedded file as the invoice; any other is plain PDF/A-3b.
	/// </summary>
	public class Converter
	{
		int conformance = -1;

		public void SetConformance(int conformance)
		{
			this.conformance = conformance;
		}

		/// <summary>
		/// The paths of the files to embed, joined by tabs.
		/// </summary>
		public string EmbeddedFiles { get; set; }

		/// <summary>
		/// The names the files take in the PDF, joined by tabs in the order of EmbeddedFiles; a
		/// file without one keeps its own name.
		/// </summary>
		public string FileNames { get; set; }

		/// <summary>
		/// The MIME types of the files, joined by tabs in the order of EmbeddedFiles.
		/// </summary>
		public string MimeTypes { get; set; }

		/// <summary>
		/// With ZipFiles 1 and a ZipFileName, the files (all but the invoice) are embedded as one
		/// zip of that name; ZipIncludeFolderInfo 1 keeps each file's folder path in the zip.
		/// </summary>
		public string ZipFileName { get; set; }
		public int ZipFiles { get; set; }
		public int ZipIncludeFolderInfo { get; set; }

		/// <summary>
		/// The invoice profile written to the invoice schema, such as BASIC.
		/// </summary>
		public string ZUGFeRDLevel { get; set; }

		bool IsInvoice
		{
			get { return conformance >= 100 && conformance <= 102; }
		}

		/// <summary>
		/// Converts the file in place; false when anything failed, the file then being unchanged.
		/// </summary>
		public bool Convert(string pdfPath)
		{
			try
			{
				List<Attachment> attachments = GetAttachments();
				byte[] result;
				using (PdfDocument doc = PdfReader.Open(new MemoryStream(File.ReadAllBytes(pdfPath)), PdfDocumentOpenMode.Modify))
				{
					for (int i = 0; i < attachments.Count; i++)
					{
						Embed(doc, attachments[i], IsInvoice && i == 0 ? "/Alternative" : "/Unspecified");
					}
					if (conformance >= 0)
					{
						doc.Version = 17;
						AddOutputIntent(doc);
					}

					MemoryStream ms = new MemoryStream();
					doc.Save(ms, false);
					result = ms.ToArray();
					if (conformance >= 0) result = ReplaceMetadata(doc, result, GetSchemas(attachments));
				}
				File.WriteAllBytes(pdfPath, result);
				return true;
			}
			catch
			{
				return false;
			}
		}

		class Attachment
		{
			public string Name;
			public string MimeType;
			public byte[] Data;
			public DateTime Modified;
		}

		static string[] Split(string list)
		{
			return string.IsNullOrEmpty(list) ? new string[0] : list.Split('\t');
		}

		List<Attachment> GetAttachments()
		{
			string[] paths = Split(EmbeddedFiles);
			string[] names = Split(FileNames);
			string[] types = Split(MimeTypes);
			List<Attachment> list = new List<Attachment>();
			List<int> zipped = new List<int>();
			bool zip = ZipFiles == 1 && !string.IsNullOrEmpty(ZipFileName);

			for (int i = 0; i < paths.Length; i++)
			{
				if (paths[i].Length == 0) continue;
				if (zip && !(IsInvoice && i == 0))
				{
					zipped.Add(i);
					continue;
				}
				Attachment a = new Attachment();
				a.Name = i < names.Length && names[i].Length > 0 ? names[i] : Path.GetFileName(paths[i]);
				a.MimeType = i < types.Length && types[i].Length > 0 ? types[i] : "application/octet-stream";
				a.Data = File.ReadAllBytes(paths[i]);
				a.Modified = File.GetLastWriteTime(paths[i]);
				list.Add(a);
			}

			if (zipped.Count > 0)
			{
				MemoryStream ms = new MemoryStream();
				using (ZipArchive archive = new ZipArchive(ms, ZipArchiveMode.Create, true))
				{
					foreach (int i in zipped)
					{
						string name = i < names.Length && names[i].Length > 0 ? names[i] : Path.GetFileName(paths[i]);
						if (ZipIncludeFolderInfo == 1)
						{
							string folder = Path.GetDirectoryName(Path.GetFullPath(paths[i]));
							folder = folder.Substring(Path.GetPathRoot(folder).Length);
							if (folder.Length > 0) name = folder.Replace('\\', '/') + "/" + name;
						}
						using (Stream entry = archive.CreateEntry(name).Open())
						{
							byte[] data = File.ReadAllBytes(paths[i]);
							entry.Write(data, 0, data.Length);
						}
					}
				}
				Attachment a = new Attachment();
				a.Name = ZipFileName;
				a.MimeType = "application/zip";
				a.Data = ms.ToArray();
				a.Modified = DateTime.Now;
				list.Add(a);
			}
			return list;
		}

		/// <summary>
		/// Adds the file to the EmbeddedFiles name tree (kept sorted) and to the catalog's AF list.
		/// </summary>
		static void Embed(PdfDocument doc, Attachment a, string relationship)
		{
			PdfDictionary file = new PdfDictionary(doc);
			file.Elements.SetName("/Type", "/EmbeddedFile");
			file.Elements.SetName("/Subtype", "/" + a.MimeType);
			PdfDictionary param = new PdfDictionary(doc);
			param.Elements.SetInteger("/Size", a.Data.Length);
			param.Elements.SetDateTime("/ModDate", a.Modified);
			file.Elements["/Params"] = param;
			file.CreateStream(a.Data);
			doc.Internals.AddObject(file);

			PdfDictionary refs = new PdfDictionary(doc);
			refs.Elements.SetReference("/F", file);
			refs.Elements.SetReference("/UF", file);
			PdfDictionary spec = new PdfDictionary(doc);
			spec.Elements.SetName("/Type", "/Filespec");
			spec.Elements["/F"] = new PdfString(a.Name);
			spec.Elements["/UF"] = new PdfString(a.Name, PdfStringEncoding.Unicode);
			spec.Elements["/Desc"] = new PdfString(a.Name, PdfStringEncoding.Unicode);
			spec.Elements["/EF"] = refs;
			spec.Elements.SetName("/AFRelationship", relationship);
			doc.Internals.AddObject(spec);

			PdfDictionary catalog = doc.Internals.Catalog;
			PdfDictionary names = GetDictionary(doc, catalog, "/Names");
			PdfDictionary tree = GetDictionary(doc, names, "/EmbeddedFiles");
			PdfArray entries = tree.Elements.GetArray("/Names");
			if (entries == null)
			{
				entries = new PdfArray(doc);
				tree.Elements["/Names"] = entries;
			}
			SortedList<string, PdfItem> sorted = new SortedList<string, PdfItem>(StringComparer.Ordinal);
			for (int i = 0; i + 1 < entries.Elements.Count; i += 2)
			{
				sorted[entries.Elements.GetString(i)] = entries.Elements[i + 1];
			}
			sorted[a.Name] = spec.Reference;
			entries.Elements.Clear();
			foreach (KeyValuePair<string, PdfItem> entry in sorted)
			{
				entries.Elements.Add(new PdfString(entry.Key, PdfStringEncoding.Unicode));
				entries.Elements.Add(entry.Value);
			}

			PdfArray af = catalog.Elements.GetArray("/AF");
			if (af == null)
			{
				af = new PdfArray(doc);
				catalog.Elements["/AF"] = af;
			}
			af.Elements.Add(spec.Reference);
		}

		static PdfDictionary GetDictionary(PdfDocument doc, PdfDictionary parent, string key)
		{
			PdfDictionary d = parent.Elements.GetDictionary(key);
			if (d == null)
			{
				d = new PdfDictionary(doc);
				parent.Elements[key] = d;
			}
			return d;
		}

		/// <summary>
		/// An sRGB output intent, unless the document has one already.
		/// </summary>
		static void AddOutputIntent(PdfDocument doc)
		{
			PdfDictionary catalog = doc.Internals.Catalog;
			if (catalog.Elements.GetArray("/OutputIntents") != null) return;

			MemoryStream icc = new MemoryStream();
			using (Stream s = typeof(PdfDocument).Assembly.GetManifestResourceStream("PdfSharp.Resources.sRGB2014.icc"))
			{
				s.CopyTo(icc);
			}
			PdfDictionary profile = new PdfDictionary(doc);
			profile.Elements.SetInteger("/N", 3);
			profile.CreateStream(icc.ToArray());
			doc.Internals.AddObject(profile);

			PdfDictionary intent = new PdfDictionary(doc);
			intent.Elements.SetName("/Type", "/OutputIntent");
			intent.Elements.SetName("/S", "/GTS_PDFA1");
			intent.Elements["/OutputConditionIdentifier"] = new PdfString("sRGB IEC61966-2.1");
			intent.Elements["/Info"] = new PdfString("sRGB IEC61966-2.1");
			intent.Elements.SetReference("/DestOutputProfile", profile);
			PdfArray intents = new PdfArray(doc);
			intents.Elements.Add(intent);
			catalog.Elements["/OutputIntents"] = intents;
		}

		/// <summary>
		/// The XMP descriptions added to the one the PDF library writes: the PDF/A identification
		/// and, for an invoice, its schema with the extension schema that declares it.
		/// </summary>
		string GetSchemas(List<Attachment> attachments)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("<rdf:Description rdf:about=\"\" xmlns:pdfaid=\"http://www.aiim.org/pdfa/ns/id/\">");
			sb.Append("<pdfaid:part>3</pdfaid:part><pdfaid:conformance>B</pdfaid:conformance></rdf:Description>\n");
			if (!IsInvoice || attachments.Count == 0) return sb.ToString();

			string ns = conformance == 100 ? "urn:ferd:pdfa:CrossIndustryDocument:invoice:1p0#"
				: conformance == 101 ? "urn:zugferd:pdfa:CrossIndustryDocument:invoice:2p0#"
				: "urn:factur-x:pdfa:CrossIndustryDocument:invoice:1p0#";
			string prefix = conformance == 100 ? "zf" : "fx";
			string level = string.IsNullOrEmpty(ZUGFeRDLevel) ? "BASIC" : ZUGFeRDLevel.ToUpperInvariant();

			sb.AppendFormat("<rdf:Description rdf:about=\"\" xmlns:{0}=\"{1}\">", prefix, ns);
			sb.AppendFormat("<{0}:DocumentType>INVOICE</{0}:DocumentType><{0}:DocumentFileName>{1}</{0}:DocumentFileName>", prefix, SecurityElement.Escape(attachments[0].Name));
			sb.AppendFormat("<{0}:Version>1.0</{0}:Version><{0}:ConformanceLevel>{1}</{0}:ConformanceLevel></rdf:Description>\n", prefix, SecurityElement.Escape(level));

			sb.Append("<rdf:Description rdf:about=\"\" xmlns:pdfaExtension=\"http://www.aiim.org/pdfa/ns/extension/\" ");
			sb.Append("xmlns:pdfaSchema=\"http://www.aiim.org/pdfa/ns/schema#\" xmlns:pdfaProperty=\"http://www.aiim.org/pdfa/ns/property#\">");
			sb.Append("<pdfaExtension:schemas><rdf:Bag><rdf:li rdf:parseType=\"Resource\">");
			sb.AppendFormat("<pdfaSchema:schema>Invoice schema</pdfaSchema:schema><pdfaSchema:namespaceURI>{0}</pdfaSchema:namespaceURI><pdfaSchema:prefix>{1}</pdfaSchema:prefix>", ns, prefix);
			sb.Append("<pdfaSchema:property><rdf:Seq>");
			foreach (string property in new string[] { "DocumentFileName", "DocumentType", "Version", "ConformanceLevel" })
			{
				sb.AppendFormat("<rdf:li rdf:parseType=\"Resource\"><pdfaProperty:name>{0}</pdfaProperty:name><pdfaProperty:valueType>Text</pdfaProperty:valueType>", property);
				sb.AppendFormat("<pdfaProperty:category>external</pdfaProperty:category><pdfaProperty:description>{0}</pdfaProperty:description></rdf:li>", property);
			}
			sb.Append("</rdf:Seq></pdfaSchema:property></rdf:li></rdf:Bag></pdfaExtension:schemas></rdf:Description>\n");
			return sb.ToString();
		}

		/// <summary>
		/// The PDF library writes its own XMP metadata, matching the document information, on
		/// every save. The schemas are added to it in an incremental update that replaces that
		/// metadata stream, so the saved bytes before it stay as they are.
		/// </summary>
		static byte[] ReplaceMetadata(PdfDocument doc, byte[] pdf, string schemas)
		{
			PdfDictionary metadata = (PdfDictionary)doc.Internals.Catalog.Elements.GetReference("/Metadata").Value;
			string xmp = Encoding.UTF8.GetString(metadata.Stream.Value);
			int end = xmp.LastIndexOf("</rdf:RDF>", StringComparison.Ordinal);
			byte[] packet = Encoding.UTF8.GetBytes(xmp.Substring(0, end) + schemas + xmp.Substring(end));

			string text = Encoding.GetEncoding(28591).GetString(pdf);
			int trailer = text.LastIndexOf("trailer", StringComparison.Ordinal);
			int startxref = text.LastIndexOf("startxref", StringComparison.Ordinal);
			string dict = text.Substring(trailer + 7, startxref - trailer - 7);
			dict = dict.Substring(0, dict.LastIndexOf(">>", StringComparison.Ordinal)).Trim();
			string prev = text.Substring(startxref + 9).Replace("%%EOF", "").Trim();

			MemoryStream ms = new MemoryStream();
			ms.Write(pdf, 0, pdf.Length);
			Write(ms, "\n");
			long offset = ms.Position;
			int number = metadata.Reference.ObjectNumber;
			Write(ms, string.Format("{0} {1} obj\n<</Type/Metadata/Subtype/XML/Length {2}>>\nstream\n", number, metadata.Reference.GenerationNumber, packet.Length));
			ms.Write(packet, 0, packet.Length);
			Write(ms, "\nendstream\nendobj\n");
			long xref = ms.Position;
			Write(ms, string.Format("xref\n{0} 1\n{1:0000000000} {2:00000} n \ntrailer\n{3}/Prev {4}>>\nstartxref\n{5}\n%%EOF\n",
				number, offset, metadata.Reference.GenerationNumber, dict, prev, xref));
			return ms.ToArray();
		}

		static void Write(Stream s, string text)
		{
			byte[] b = Encoding.ASCII.GetBytes(text);
			s.Write(b, 0, b.Length);
		}
	}
}
