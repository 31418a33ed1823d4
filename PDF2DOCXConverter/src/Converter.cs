using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml;
using ClosedXML.Excel;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using UglyToad.PdfPig;
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;

namespace PDF2DOCXConverter
{
    /// <summary>
    /// Converts the text of a PDF, page by page and line by line, into another format. A profile
    /// (ProfilesFolder\name.pdx) tells whether each PDF page starts a new page of the output.
    /// </summary>
    public class Converter
    {
        public enum Format { Docx, Rtf, Html, XML, XLSX, TXT }

        static bool unlocked = false;

        /// <summary>
        /// Takes the program's licence result: without it Convert refuses to work.
        /// </summary>
        public static void Unlock(bool licensed)
        {
            unlocked = licensed;
        }

        public static string ProfilesFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "PDF2DOCX"); }
        }

        public const string ProfilesExtension = ".pdx";

        public Format OutputFormat { get; set; }

        public bool PageBreaks { get; set; }

        public Converter()
        {
            OutputFormat = Format.Docx;
            PageBreaks = true;
        }

        /// <summary>
        /// Reads a profile by name from ProfilesFolder, or by path; a missing one keeps the defaults.
        /// </summary>
        public void LoadProfile(string name)
        {
            string path = File.Exists(name) ? name : Path.Combine(ProfilesFolder, name + ProfilesExtension);
            if (!File.Exists(path))
                return;
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            PageBreaks = doc.DocumentElement.GetAttribute("page-breaks") != "no";
        }

        public void SaveProfile(string path)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("pdf2docx-profile");
            root.SetAttribute("page-breaks", PageBreaks ? "yes" : "no");
            doc.AppendChild(root);
            doc.Save(path);
        }

        public void Convert(string source, string destination, string password)
        {
            if (!unlocked)
                throw new InvalidOperationException("The converter is not licensed");

            List<string[]> pages = ReadPages(source, password);
            switch (OutputFormat)
            {
                case Format.Docx: WriteDocx(pages, destination); break;
                case Format.Rtf: File.WriteAllText(destination, ToRtf(pages), Encoding.ASCII); break;
                case Format.Html: File.WriteAllText(destination, ToHtml(pages), Encoding.UTF8); break;
                case Format.XML: WriteXml(pages, destination); break;
                case Format.XLSX: WriteXlsx(pages, destination); break;
                default: File.WriteAllText(destination, ToText(pages), Encoding.UTF8); break;
            }
        }

        static List<string[]> ReadPages(string source, string password)
        {
            List<string[]> pages = new List<string[]>();
            ParsingOptions options = new ParsingOptions();
            if (!string.IsNullOrEmpty(password))
                options.Password = password;
            using (PdfDocument pdf = PdfDocument.Open(source, options))
            {
                foreach (var page in pdf.GetPages())
                {
                    string text = ContentOrderTextExtractor.GetText(page);
                    pages.Add(text.Replace("\r", "").Split('\n'));
                }
            }
            return pages;
        }

        void WriteDocx(List<string[]> pages, string destination)
        {
            using (WordprocessingDocument doc = WordprocessingDocument.Create(destination, WordprocessingDocumentType.Document))
            {
                MainDocumentPart main = doc.AddMainDocumentPart();
                Body body = new Body();
                for (int p = 0; p < pages.Count; p++)
                {
                    if (p > 0 && PageBreaks)
                        body.AppendChild(new Paragraph(new Run(new Break() { Type = BreakValues.Page })));
                    foreach (string line in pages[p])
                        body.AppendChild(new Paragraph(new Run(new Text(line) { Space = SpaceProcessingModeValues.Preserve })));
                }
                main.Document = new Document(body);
                main.Document.Save();
            }
        }

        string ToRtf(List<string[]> pages)
        {
            StringBuilder sb = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs20" + "\r\n");
            for (int p = 0; p < pages.Count; p++)
            {
                if (p > 0 && PageBreaks)
                    sb.Append(@"\page" + "\r\n");
                foreach (string line in pages[p])
                {
                    foreach (char c in line)
                    {
                        if (c == '\\' || c == '{' || c == '}') sb.Append('\\').Append(c);
                        else if (c > 127) sb.Append(@"\u" + (short)c + "?");
                        else sb.Append(c);
                    }
                    sb.Append(@"\par" + "\r\n");
                }
            }
            return sb.Append("}").ToString();
        }

        string ToHtml(List<string[]> pages)
        {
            StringBuilder sb = new StringBuilder("<!DOCTYPE html>\r\n<html>\r\n<head><meta charset=\"utf-8\"></head>\r\n<body>\r\n");
            for (int p = 0; p < pages.Count; p++)
            {
                sb.Append(PageBreaks && p > 0 ? "<div style=\"page-break-before: always\">\r\n" : "<div>\r\n");
                foreach (string line in pages[p])
                    sb.Append("<p>").Append(SecurityElement.Escape(line)).Append("</p>\r\n");
                sb.Append("</div>\r\n");
            }
            return sb.Append("</body>\r\n</html>\r\n").ToString();
        }

        static void WriteXml(List<string[]> pages, string destination)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("document");
            doc.AppendChild(root);
            for (int p = 0; p < pages.Count; p++)
            {
                XmlElement page = doc.CreateElement("page");
                page.SetAttribute("number", (p + 1).ToString());
                foreach (string line in pages[p])
                {
                    XmlElement l = doc.CreateElement("line");
                    l.InnerText = line;
                    page.AppendChild(l);
                }
                root.AppendChild(page);
            }
            doc.Save(destination);
        }

        /// <summary>
        /// One worksheet per page, one row per line.
        /// </summary>
        static void WriteXlsx(List<string[]> pages, string destination)
        {
            using (XLWorkbook book = new XLWorkbook())
            {
                for (int p = 0; p < pages.Count; p++)
                {
                    IXLWorksheet sheet = book.AddWorksheet("Page " + (p + 1));
                    for (int i = 0; i < pages[p].Length; i++)
                        sheet.Cell(i + 1, 1).Value = pages[p][i];
                }
                if (pages.Count == 0)
                    book.AddWorksheet("Page 1");
                book.SaveAs(destination);
            }
        }

        static string ToText(List<string[]> pages)
        {
            return string.Concat(pages.Select(p => string.Join("\r\n", p) + "\r\n"));
        }
    }
}
