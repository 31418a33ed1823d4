/*
 * Exercises the template engine through its object model. Each test builds a template in code and
 * saves it as inv.pmdx in a fresh test folder. It then either asks PDFmdxHelper which template and
 * layout match a generated PDF, or runs the file through ProcessFile and inspects the out folder.
 * Test PDFs are 595 by 842 points, one string per page with lines split on newlines, so field
 * areas given in inches fall on known text lines. Page-size mismatch, AND/OR conditions, page
 * splitting, CSV output and per-page test data each have a test.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using PDFmdx;
using renteBex.Tests.PdfLibs;
using Xunit;
using Helper = PDFmdx.PDFmdxHelper;

namespace renteBex.Tests.PdfMdx
{
    /// <summary>
    /// The PDFmdx engine on templates built through its model and PDFs written here (A4, text
    /// lines 100 and 120 points from the top).
    /// </summary>
    public class PdfMdxTests
    {
        static BrimelorTemplate NewTemplate(params string[] layouts)
        {
            BrimelorTemplate t = new BrimelorTemplate();
            t.Clear(true);
            t.Name = "inv";
            // Each name becomes a layout; AddField later gives every layout its own area for the
            // field.
            foreach (string l in layouts) t.Layouts.Add(new BrimelorLayout(l));
            return t;
        }

        /// <summary>A field read on page 1 from the first (top) or second text line; areas are in inches.</summary>
        static void AddField(BrimelorTemplate t, string name, int line)
        {
            t.AddField(new BrimelorField(name));
            foreach (BrimelorLayout l in t.Layouts)
            {
                BrimelorFieldLayout a = l.GetArea(name);
                a.Page = 1;
                a.Rect = new RectangleF(0.9f, line == 1 ? 1.15f : 1.45f, 3f, 0.3f);
            }
        }

        static MatchingResult Match(string folder, string pdf, params string[] layouts)
        {
            // Matching works on the templates saved in folder, so every test saves its template
            // before calling this. An empty cache dictionary is passed for each call.
            return Helper.GetMatchingTemplate(folder, new FileContent(pdf, null), layouts, 1, pdf, new Dictionary<string, BrimelorTemplate>(), 0, 1);
        }

        /// <summary>Runs a file through ProcessFile as a licensed job; its outputs go to folder/out.</summary>
        static string Run(string folder, BrimelorTemplate t, string pdf)
        {
            // The output folder is set before Save, so the saved template carries it.
            t.OutputFolder = Path.Combine(folder, "out");
            t.Save(Path.Combine(folder, "inv.pmdx"));
            bool stop = false;
            // One pair maps template "inv" to its first layout. The result is an error text, which
            // the tests expect to be empty on success.
            return Helper.ProcessFile(new PDFmdxRunner(), new[] { new KeyValuePair<string, string>("inv", t.Layouts[0].Name) }, new FileContent(pdf, null),
                Path.Combine(folder, "err"), Path.Combine(folder, "err.csv"), true, folder, false, false, false,
                pdf, null, null, "", "", "", SplitOption.None, 1, false, "", null, false, false, "", false, true,
                false, true, ref stop, false, null, null, false, folder, new FileData(), true, "", false, null);
        }

        [Fact]
        public void TemplateMatchesAndReadsField()
        {
            string folder = TestPdf.Folder();
            string pdf = TestPdf.Make(folder, "in.pdf", 595, 842, "Invoice 4711\nTotal 99.50");
            BrimelorTemplate t = NewTemplate("A");
            AddField(t, "Number", 1);
            t.Save(Path.Combine(folder, "inv.pmdx"));

            MatchingResult r = Match(folder, pdf, "A");
            // Template and layout are joined so one assertion checks both.
            Assert.Equal("inv/A", r.TemplateName + "/" + r.LayoutName);
            Assert.Equal("Invoice 4711", r.MatchingValues.Single(v => v.FieldName == "Number").ProcessedValue);
        }

        [Fact]
        public void ATemplateMadeForAnotherPageSizeDoesNotMatch()
        {
            string folder = TestPdf.Folder();
            string pdf = TestPdf.Make(folder, "in.pdf", 595, 842, "Invoice 4711\nTotal 99.50");
            BrimelorTemplate t = NewTemplate("A");
            AddField(t, "Number", 1);
            t.Tolerance = 2;
            // The area now expects a page size that differs from the generated page by more than
            // Tolerance 2. Matching then yields an empty TemplateName rather than a wrong
            // template.
            t.Layouts[0].GetArea("Number").PageSize = new SizeF(215.9f, 279.4f);
            t.Save(Path.Combine(folder, "inv.pmdx"));

            Assert.Equal("", Match(folder, pdf, "A").TemplateName);
        }

        static BrimelorCondition Group(string name, params BrimelorCondition[] children)
        {
            // A named grouping node; its children are added in order.
            BrimelorCondition c = new BrimelorCondition(false, "", name, "", "", "", false, "", false, 2);
            foreach (BrimelorCondition child in children) c.AddCondition(child);
            return c;
        }

        static BrimelorCondition Leaf(string layout, string field, string text, bool not = false)
        {
            // Tests one field of one layout against the given text, negated when not is set.
            return new BrimelorCondition(not, "D", "Condition", text, "1", field, true, layout, false, 2);
        }

        [Fact]
        public void AndOrConditionPicksLayout()
        {
            string folder = TestPdf.Folder();
            string pdf = TestPdf.Make(folder, "in.pdf", 595, 842, "Invoice 4711\nCredit note");
            BrimelorTemplate t = NewTemplate("Invoice", "Credit");
            AddField(t, "Number", 1);
            AddField(t, "Kind", 2);
            t.Condition.AddCondition(Group("OR",
                Group("AND", Leaf("Invoice", "Number", "Invoice*"), Leaf("Invoice", "Kind", "Credit*", true)),
                Group("AND", Leaf("Credit", "Number", "Invoice*"), Leaf("Credit", "Kind", "Credit*"))));
            t.Save(Path.Combine(folder, "inv.pmdx"));

            Assert.Equal("Credit", Match(folder, pdf, "Invoice", "Credit").LayoutName);
        }

        [Fact]
        public void SplitsEveryTwoPages()
        {
            string folder = TestPdf.Folder();
            // Five pages split every two give parts of 2, 2 and 1 pages. The first part keeps the
            // input name and the others get _1 and _2.
            string pdf = TestPdf.Make(folder, "in.pdf", 595, 842, "Page 1", "Page 2", "Page 3", "Page 4", "Page 5");
            BrimelorTemplate t = NewTemplate("A");
            t.SplitDocument = true;
            t.SplitPages = true;
            t.SplitCount = 2;

            Assert.Equal("", Run(folder, t, pdf));
            string[] parts = { "in.pdf", "in_1.pdf", "in_2.pdf" };
            // Sorted, because GetFiles returns files in no fixed order.
            Assert.Equal(parts, Directory.GetFiles(Path.Combine(folder, "out")).Select(Path.GetFileName).OrderBy(f => f));
            Assert.Equal(new[] { "Page 1|Page 2", "Page 3|Page 4", "Page 5" },
                parts.Select(p => string.Join("|", TestPdf.Read(Path.Combine(folder, "out", p)).Select(s => s.Split('\n')[0]))));
        }

        [Fact]
        public void CsvHoldsFieldValues()
        {
            string folder = TestPdf.Folder();
            string pdf = TestPdf.Make(folder, "in.pdf", 595, 842, "Invoice 4711\nTotal 99.50");
            BrimelorTemplate t = NewTemplate("A");
            AddField(t, "Number", 1);
            AddField(t, "Total", 2);
            t.OutputLink = "CSV";
            // Each area value is written quoted, and every value is followed by the separator.
            t.IdxSyntax = "%AREA-Number%;%AREA-Total%";
            t.IdxExt = "csv";
            t.IdxSep = ";";

            Assert.Equal("", Run(folder, t, pdf));
            Assert.Contains("\"Invoice 4711\";\"Total 99.50\";", File.ReadAllText(Path.Combine(folder, "out", "in.csv")));

            // One index for all files, named through the file-name placeholder.
            t.SingleCsv = true;
            t.CsvName = "list-%FILENAME%";
            Assert.Equal("", Run(folder, t, TestPdf.Make(folder, "next.pdf", 595, 842, "Invoice 4712")));
            Assert.Contains("\"Invoice 4712\";", File.ReadAllText(Path.Combine(folder, "out", "list-next.csv")));
        }

        [Fact]
        public void PageDataOfAFieldOnANewPageLeavesThePreviousPagesValue()
        {
            // Page data is kept per page; adding data for page 2 leaves page 1's value in place.
            TestResult test = new TestResult(false);
            test.AddPageData(1, "Number", "Invoice 1", "1", RectangleF.Empty);
            test.AddPageData(2, "Number", "Invoice 2", "2", RectangleF.Empty);
            Assert.Equal("1", test.GetPage(1).GetTriades().Single().TestValue);
            Assert.Equal("2", test.GetPage(2).GetTriades().Single().TestValue);
        }
    }
}
