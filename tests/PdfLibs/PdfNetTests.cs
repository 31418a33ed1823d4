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

        static string DemoText()
        {
            Type demo = typeof(PdfDocument).Assembly.GetType("PdfNET.PdfDemo", false, true);
            return (string)demo.GetField("demoText", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        }

        [Fact]
        public void MergeJoinsPagesInOrderAndBookmarksEachFile()
        {
            string a = TestPdf.Make(folder, "a.pdf", 595, 842, "a1", "a2");
            string b = TestPdf.Make(folder, "b.pdf", 595, 842, "b1");
            string output = Path.Combine(folder, "out.pdf");

            PdfMerge merge = new PdfMerge();
            merge.Add(new PdfMergeFile(a));
            merge.Add(new PdfMergeFile("Second", b));
            merge.PdfExportSettings.Metadata.Title = "Merged";
            merge.Process(output);

            Assert.Equal(3, PdfDocument.GetPageCount(output));
            Assert.StartsWith("b1", TestPdf.Read(output)[2]);
            List<Dictionary<string, object>> bms = PdfDocument.GetSimpleBookmarks(output);
            Assert.Single(bms);
            Assert.Equal("Second", bms[0]["Title"]);
            Assert.Equal(3, bms[0]["Page"]);
            Assert.Equal("Merged", PdfDocument.GetMetadata(output)["Title"]);
        }

        [Fact]
        public void ExtractAndRemovePagesKeepTheRightPages()
        {
            string src = TestPdf.Make(folder, "src.pdf", 595, 842, "p1", "p2", "p3");
            string part = Path.Combine(folder, "part.pdf");
            string rest = Path.Combine(folder, "rest.pdf");

            string first = Path.Combine(folder, "first.pdf");
            using (PdfDocument doc = PdfDocument.Open(src, true))
            {
                doc.ExtractPages(2, 3, part);
                doc.ExtractPages(1, 1, first);
            }
            Assert.True(PdfDocument.RemovePages(src, rest, new[] { 3, 1 }));

            List<string> partText = TestPdf.Read(part);
            Assert.Equal(2, partText.Count);
            Assert.StartsWith("p2", partText[0]);
            Assert.StartsWith("p3", partText[1]);
            Assert.StartsWith("p1", TestPdf.Read(first)[0]);
            List<string> restText = TestPdf.Read(rest);
            Assert.Single(restText);
            Assert.StartsWith("p2", restText[0]);
        }

        [Fact]
        public void OverlayAddsTheStationeryPageAndSkipsOtherOrientation()
        {
            string doc = TestPdf.Make(folder, "doc.pdf", 595, 842, "body1", "body2");
            string stat = TestPdf.Make(folder, "stat.pdf", 595, 842, "letterhead");
            string wide = TestPdf.Make(folder, "wide.pdf", 842, 595, "wide");
            string output = Path.Combine(folder, "out.pdf");

            using (PdfDocument dest = PdfDocument.Open(doc, false))
            {
                OverlayOptions ops = new OverlayOptions(true, 100) { PageRange = new[] { 2 } };
                dest.AddOverlay(stat, ops);
                OverlayOptions skip = new OverlayOptions(false, 100) { SkipDifferentOrientation = true };
                dest.AddOverlay(wide, 1, skip);
                Assert.Equal(new[] { 1, 2 }, skip.GetSkippedDifferentOrientation());
                dest.Save(output);
            }

            List<string> text = TestPdf.Read(output);
            Assert.DoesNotContain("letterhead", text[0]);
            Assert.Contains("letterhead", text[1]);
            Assert.Contains("body2", text[1]);
            Assert.DoesNotContain("wide", text[0] + text[1]);
        }

        [Fact]
        public void MetadataAndBookmarksAreWrittenAndReadBack()
        {
            string file = TestPdf.Make(folder, "m.pdf", 595, 842, "one", "two");

            using (PdfDocument doc = PdfDocument.OpenWrite(file))
            {
                Metadata m = doc.GetMetadata();
                m.Title = "Title 1";
                m.Author = "Ann";
                m.GetType().InvokeMember("SetProducer", BindingFlags.Instance | BindingFlags.InvokeMethod | BindingFlags.NonPublic, null, m, new object[] { "Maker 2" });
                doc.PdfExportSettings.Metadata = m;
                doc.PdfExportSettings.KeepOriginalMetadata = false;
                doc.Save(file);
            }
            var bookmarks = new List<Dictionary<string, object>> {
                new Dictionary<string, object> { { "Title", "Two" }, { "Page", 2 }, { "Kids", new List<Dictionary<string, object>> {
                    new Dictionary<string, object> { { "Title", "One" }, { "Page", 1 } } } } } };
            PdfDocument.SetSimpleBookmarks(file, bookmarks);

            Dictionary<string, string> meta = PdfDocument.GetMetadata(file);
            Assert.Equal("Title 1", meta["Title"]);
            Assert.Equal("Ann", meta["Author"]);
            Assert.Contains("Maker 2", meta["Producer"]);
            Assert.Equal("", meta["Subject"]);
            var read = PdfDocument.GetSimpleBookmarks(file);
            Assert.Equal("Two", read[0]["Title"]);
            Assert.Equal(2, read[0]["Page"]);
            var kid = ((List<Dictionary<string, object>>)read[0]["Kids"])[0];
            Assert.Equal("One", kid["Title"]);
            Assert.Equal(1, kid["Page"]);
        }

        [Fact]
        public void LockedLibraryWritesTheDemoTextOncePerPage()
        {
            string file = TestPdf.Make(folder, "d.pdf", 595, 842, "content");

            PdfDocument.Stamp(file);
            PdfDocument.InitDefaults(file);

            string text = TestPdf.Read(file)[0];
            string demo = DemoText().Replace(" ", "");
            int first = text.Replace(" ", "").IndexOf(demo, StringComparison.Ordinal);
            Assert.True(first >= 0, text);
            Assert.Equal(-1, text.Replace(" ", "").IndexOf(demo, first + 1, StringComparison.Ordinal));
        }
    }
}
