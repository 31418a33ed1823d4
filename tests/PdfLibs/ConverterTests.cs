/*
 * Runs eDocPdfa.Converter on a one-page test PDF, embedding an XML invoice and a text file. The
 * embedded files and XMP metadata are then read back with PdfPig. Each test instance gets its own
 * folder, which Dispose deletes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UglyToad.PdfPig.Content;
using Xunit;

namespace renteBex.Tests.PdfLibs
{
    public class ConverterTests : IDisposable
    {
        readonly string folder = TestPdf.Folder();

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Reads the file into memory before opening it. Returns the embedded files and the XMP
        /// text, or an empty string when the document has no XMP.
        /// </summary>
        static IReadOnlyList<EmbeddedFile> Embedded(string pdf, out string xmp)
        {
            using (var doc = UglyToad.PdfPig.PdfDocument.Open(File.ReadAllBytes(pdf)))
            {
                IReadOnlyList<EmbeddedFile> files;
                Assert.True(doc.Advanced.TryGetEmbeddedFiles(out files));
                UglyToad.PdfPig.Content.XmpMetadata meta;
                xmp = doc.TryGetXmpMetadata(out meta) ? Encoding.UTF8.GetString(meta.GetXmlBytes().ToArray()) : "";
                return files;
            }
        }

        [Fact]
        public void ZipKeepsTheInvoiceOutsideAndMissingFileFails()
        {
            string pdf = TestPdf.Make(folder, "inv.pdf", 595, 842, "invoice");
            string xml = Path.Combine(folder, "i.xml");
            string a = Path.Combine(folder, "a.txt");
            File.WriteAllText(xml, "<x/>");
            File.WriteAllText(a, "A");

            var conv = new eDocPdfa.Converter();
            conv.SetConformance(102);
            // Tab-separated lists matched by position: the first path becomes factur-x.xml as
            // text/xml, the second a.txt as text/plain.
            conv.EmbeddedFiles = xml + "\t" + a;
            conv.FileNames = "factur-x.xml\ta.txt";
            conv.MimeTypes = "text/xml\ttext/plain";
            conv.ZipFileName = "all.zip";
            conv.ZipFiles = 1;
            conv.ZipIncludeFolderInfo = 0;
            // Convert changes the PDF in place; the checks below read the same file.
            Assert.True(conv.Convert(pdf));

            string xmp;
            var files = Embedded(pdf, out xmp);
            // Only all.zip and factur-x.xml are embedded, so the invoice XML stays outside the
            // zip.
            Assert.Equal(new[] { "all.zip", "factur-x.xml" }, files.Select(f => f.Name).OrderBy(n => n).ToArray());
            using (var zip = new ICSharpCode.SharpZipLib.Zip.ZipFile(new MemoryStream(files.First(f => f.Name == "all.zip").Bytes.ToArray())))
            {
                // With ZipIncludeFolderInfo at 0, the entry name carries no folder part.
                Assert.Equal("a.txt", zip[0].Name);
                Assert.Equal(1, zip.Count);
            }
            Assert.Contains("<fx:DocumentFileName>factur-x.xml</fx:DocumentFileName>", xmp);

            // A second run with a missing file must return false and leave the file byte for byte
            // unchanged.
            byte[] before = File.ReadAllBytes(pdf);
            conv.EmbeddedFiles = Path.Combine(folder, "missing.txt");
            Assert.False(conv.Convert(pdf));
            Assert.Equal(before, File.ReadAllBytes(pdf));
        }
    }
}
