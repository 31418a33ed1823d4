/*
 * Tests PdfNET page removal and its demo stamp on test PDFs. They are made in a per-instance
 * folder that Dispose deletes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using PdfNET;
using Xunit;

namespace renteBex.Tests.PdfLibs
{
    public class PdfNetTests : IDisposable
    {
        readonly string folder = TestPdf.Folder();

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Reads the private static field demoText of PdfNET.PdfDemo by reflection, so the check
        /// uses the exact stamp text. The type name lookup ignores case.
        /// </summary>
        static string DemoText()
        {
            Type demo = typeof(PdfDocument).Assembly.GetType("PdfNET.PdfDemo", false, true);
            return (string)demo.GetField("demoText", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        }

        [Fact]
        public void RemovePagesKeepsTheOtherPages()
        {
            string src = TestPdf.Make(folder, "src.pdf", 595, 842, "p1", "p2", "p3");
            string rest = Path.Combine(folder, "rest.pdf");
            // Pages are given out of order as 3 and 1; only page 2 may remain.
            Assert.True(PdfDocument.RemovePages(src, rest, new[] { 3, 1 }));

            List<string> restText = TestPdf.Read(rest);
            Assert.Single(restText);
            // StartsWith, so text read after "p2" on the page does not fail the check.
            Assert.StartsWith("p2", restText[0]);
        }

        [Fact]
        public void LockedLibraryWritesTheDemoTextOncePerPage()
        {
            string file = TestPdf.Make(folder, "d.pdf", 595, 842, "content");

            // Both calls run on the same file, yet the page must end up with a single stamp.
            PdfDocument.Stamp(file);
            PdfDocument.InitDefaults(file);

            string text = TestPdf.Read(file)[0];
            // Spaces are stripped from both the stamp and the page text, so spacing in the
            // extracted text does not matter.
            string demo = DemoText().Replace(" ", "");
            int first = text.Replace(" ", "").IndexOf(demo, StringComparison.Ordinal);
            Assert.True(first >= 0, text);
            // A second search starting after the first match must find nothing.
            Assert.Equal(-1, text.Replace(" ", "").IndexOf(demo, first + 1, StringComparison.Ordinal));
        }
    }
}
