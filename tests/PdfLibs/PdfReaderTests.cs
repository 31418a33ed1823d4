/*
 * Checks that the PdfLL reader, on a two-page PDF from TestPdf, returns one string per page with a
 * newline after each drawn line, and joins two text pieces set apart on one line with a space.
 */
using System.Collections.Generic;
using Xunit;

namespace renteBex.Tests.PdfLibs
{
    public class PdfReaderTests
    {
        [Fact]
        public void ReaderGivesBackTheLinesOfEachPage()
        {
            string folder = TestPdf.Folder();
            try
            {
                // "Lee" is placed apart from "Ann" with no space drawn between them.
                string pdf = TestPdf.Make(folder, "v.pdf", 595, 842, "@@BEGIN_VAR@@\nname{Ann) Tj 60 0 Td (Lee}@@", "<batch> </batch>@@END_VAR@@");
                List<string> pages = TestPdf.Read(pdf);
                Assert.Equal("@@BEGIN_VAR@@\nname{Ann Lee}@@\n", pages[0]);
                Assert.Equal("<batch> </batch>@@END_VAR@@\n", pages[1]);
            }
            finally
            {
                System.IO.Directory.Delete(folder, true);
            }
        }
    }
}
