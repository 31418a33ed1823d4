/*
 * Builds minimal PDF files by hand and reads their text back through the PdfLL library. Make lays
 * out a catalog, a page tree, one Helvetica font, and a page plus content stream for each string.
 * It then writes a cross-reference table of byte offsets and a trailer. Read opens the file and
 * joins each page's text chunks. Folder gives each caller its own empty temp directory to write
 * into and delete.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace renteBex.Tests.PdfLibs
{
    /// <summary>
    /// Writes small PDFs for the tests: one page per string, each line of it in Helvetica.
    /// </summary>
    static class TestPdf
    {
        public static string Folder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pdflibs_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string Make(string folder, string name, int width, int height, params string[] pages)
        {
            List<string> objs = new List<string>();
            objs.Add("<</Type/Catalog/Pages 2 0 R>>");
            StringBuilder kids = new StringBuilder();
            // Object numbers are the list index plus one: catalog 1, pages 2, font 3, then page i
            // at 4 + 2i and its content at 5 + 2i, so two pages give Kids 4 0 R 6 0 R.
            for (int i = 0; i < pages.Length; i++) kids.Append(4 + 2 * i).Append(" 0 R ");
            objs.Add("<</Type/Pages/Count " + pages.Length + "/Kids[" + kids + "]>>");
            objs.Add("<</Type/Font/Subtype/Type1/BaseFont/Helvetica>>");
            for (int i = 0; i < pages.Length; i++)
            {
                StringBuilder content = new StringBuilder();
                int y = height - 100;
                foreach (string line in pages[i].Split('\n'))
                {
                    // Each line goes between the parentheses of a string operand without escaping,
                    // so a line may close the string itself and add operators, as the reader test
                    // does. With height 842 the lines start at y 742, then 722, then 702.
                    content.Append("BT /F1 12 Tf 72 " + y + " Td (" + line + ") Tj ET\n");
                    y -= 20;
                }
                objs.Add("<</Type/Page/Parent 2 0 R/MediaBox[0 0 " + width + " " + height + "]/Resources<</Font<</F1 3 0 R>>>>/Contents " + (5 + 2 * i) + " 0 R>>");
                // Length counts characters, which equals bytes only because the file is written as
                // ASCII.
                objs.Add("<</Length " + content.Length + ">>stream\n" + content + "endstream");
            }

            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            List<int> offsets = new List<int>();
            for (int i = 0; i < objs.Count; i++)
            {
                // The builder's length is the byte offset of the object, again because every
                // character is one ASCII byte; the xref table lists these offsets in object order.
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objs[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            // startxref must point at the xref keyword. Entry 0 is the head of the free list, so
            // Size is the object count plus one.
            pdf.Append("xref\n0 ").Append(objs.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (int o in offsets) pdf.Append(o.ToString("0000000000")).Append(" 00000 n \n");
            pdf.Append("trailer\n<</Size ").Append(objs.Count + 1).Append("/Root 1 0 R>>\nstartxref\n").Append(xref).Append("\n%%EOF\n");

            string path = Path.Combine(folder, name);
            File.WriteAllText(path, pdf.ToString(), Encoding.ASCII);
            return path;
        }

        /// <summary>
        /// The text of each page as the PdfLL reader gives it.
        /// </summary>
        public static List<string> Read(string path)
        {
            List<string> pages = new List<string>();
            using (PdfLL.PdfReader reader = new PdfLL.PdfReader(path))
            {
                foreach (PdfLL.PdfPage page in reader.GetPages())
                {
                    StringBuilder sb = new StringBuilder();
                    // Each chunk is appended through its string form, with nothing added between
                    // chunks.
                    foreach (PdfLL.TextChunk chunk in page.Contents.ExtractText(PdfLL.DecodeOptions.None).TextChunks) sb.Append(chunk);
                    pages.Add(sb.ToString());
                }
            }
            return pages;
        }
    }
}
