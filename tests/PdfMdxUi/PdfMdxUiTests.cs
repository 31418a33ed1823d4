/*
 * Covers the stationery action and the template designer against the running client from
 * CoreTests.App. Stationery tests write a uniquely named letterhead PDF into the configured
 * stationery folder and register it with the app. They lay it under a generated document, then
 * unregister and delete it in finally before reading the result pages back. The stamp test saves a
 * template into the same folder and calls the action's private stamp method by reflection. The
 * designer test drives BrimelorControl on its own STA thread, answering its Name dialog with a
 * WinForms timer; others check filter renaming, filter deletion and a template with an open stamp
 * token.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PDFmdx;
using RalveLia;
using renteBex.Actions.Stationery;
using renteBex.Tests.Core;
using renteBex.Tests.PdfLibs;
using Xunit;

namespace renteBex.Tests.PdfMdxUi
{
    /// <summary>
    /// The stationery action (016) as the client runs it, and the template designer (024).
    /// </summary>
    public class PdfMdxUiTests
    {
        [Fact]
        public void StationeryIsLaidUnderEveryPageOfTheDocument()
        {
            var app = CoreTests.App;
            string folder = TestPdf.Folder();
            // A unique name keeps this stationery from clashing with others in the shared
            // stationery folder.
            string name = "Letterhead" + Guid.NewGuid().ToString("N");
            string doc = TestPdf.Make(folder, "doc.pdf", 595, 842, "Page one", "Page two");
            Stationery stat = new Stationery(TestPdf.Make(app.Config.GetSolvedStationeryFolder(), name + ".pdf", 595, 842, "Northwind letterhead"));
            app.Stationeries.Add(stat);
            try
            {
                // The document is changed in place and read back after the stationery is removed.
                Assert.True(app.AddStationery(doc, stat, null));
            }
            finally
            {
                app.Stationeries.Remove(stat);
                File.Delete(stat.FilePath);
            }

            var pages = TestPdf.Read(doc);
            Assert.Equal(2, pages.Count);
            // Every page carries the letterhead text, and page two still holds its own text on top
            // of it.
            Assert.All(pages, p => Assert.Contains("Northwind letterhead", p));
            Assert.Contains("Page two", pages[1]);
        }

        [Fact]
        public void TheLastStationeryPagesRepeatOverALongerDocument()
        {
            var app = CoreTests.App;
            string folder = TestPdf.Folder();
            string name = "Letterhead" + Guid.NewGuid().ToString("N");
            string doc = TestPdf.Make(folder, "doc.pdf", 595, 842, "P1", "P2", "P3", "P4", "P5");
            Stationery stat = new Stationery(TestPdf.Make(app.Config.GetSolvedStationeryFolder(), name + ".pdf", 595, 842, "S1", "S2", "S3"));
            // With 5 document pages and 3 stationery pages, pages 1 to 3 take S1 to S3. Pages 4
            // and 5 repeat the last two, S2 and S3.
            stat.UseLastPage = true;
            stat.UseLastNPages = 2;
            stat.ForcePageMargins = true;
            app.Stationeries.Add(stat);
            try
            {
                Assert.True(app.AddStationery(doc, stat, null));
            }
            finally
            {
                app.Stationeries.Remove(stat);
                File.Delete(stat.FilePath);
            }

            var pages = TestPdf.Read(doc);
            string[] expected = { "S1", "S2", "S3", "S2", "S3" };
            Assert.Equal(5, pages.Count);
            for (int i = 0; i < 5; i++)
                Assert.Contains(expected[i], pages[i]);
        }

        /// <summary>
        /// The action's stamp step (behind its licence check) on a template in the stationery
        /// folder whose stamp field prints the value read from the document.
        /// </summary>
        [Fact]
        public void StampStepStampsTheReadValueIntoTheDocument()
        {
            string name = "Stamped" + Guid.NewGuid().ToString("N");
            string doc = TestPdf.Make(TestPdf.Folder(), "doc.pdf", 595, 842, "Invoice 4711");
            BrimelorTemplate t = new BrimelorTemplate();
            t.Clear(true);
            t.Name = name;
            t.Layouts.Add(new BrimelorLayout("A"));
            t.AddField(new BrimelorField("Number"));
            // The stamp text takes the value read from the Number area, which covers the first
            // text line on page 1.
            t.AddField(new BrimelorField("Paid") { StampType = true, StampText = "Paid: %AREA-Number%" });
            t.Layouts[0].GetArea("Number").Rect = new System.Drawing.RectangleF(0.9f, 1.15f, 3f, 0.3f);
            t.Layouts[0].GetArea("Paid").Rect = new System.Drawing.RectangleF(1f, 5f, 4f, 0.5f);
            t.Layouts[0].GetArea("Number").Page = 1;
            // Saved in the stationery folder under the same unique name that is passed to the
            // stamp method below.
            t.Save(Path.Combine(CoreTests.App.Config.GetSolvedStationeryFolder(), name + ".pmdx"));

            // Called with the document, the template name and layout "A"; true is expected on
            // success.
            Assert.True((bool)typeof(StationeryAction).GetMethod("ApplyBrimelorStampFields", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(new StationeryAction(), new object[] { doc, name, "A" }));
            Assert.Contains("Paid: Invoice 4711", TestPdf.Read(doc)[0]);
        }

        [Fact]
        public void TemplateMadeInTheDesignerIsSavedAsPmdxAndReadBack()
        {
            string folder = TestPdf.Folder();
            Exception error = null;
            // A thread of its own, as the program's: no quit message of an earlier test waits there.
            System.Threading.Thread ui = new System.Threading.Thread(() =>
            {
            try
            {
            // The designer is hosted in a plain form shown on this thread, so its controls exist
            // before the handlers run.
            using (Form form = new Form())
            {
                BrimelorControl designer = new BrimelorControl { Dock = DockStyle.Fill };
                form.Controls.Add(designer);
                // Sets the folder the template is saved to and the layout names offered for
                // adding.
                designer.SetNames(folder, new[] { "Letter" });
                form.Show();
                // Without a template, the editor and its Browse button are not usable yet.
                Control editor = (Control)typeof(BrimelorControl).GetField("pdFmdxEditor1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(designer);
                Assert.False(editor.Enabled);

                // The New template button asks for the name in the Name dialog.
                Timer answer = new Timer { Interval = 200 };
                answer.Tick += delegate
                {
                    Name dialog = Application.OpenForms.OfType<Name>().FirstOrDefault();
                    if (dialog == null) return;
                    answer.Stop();
                    dialog.Controls.OfType<TextBox>().Single().Text = "Invoices";
                    // Setting DialogResult closes the modal dialog with OK and the typed name.
                    dialog.DialogResult = DialogResult.OK;
                };
                answer.Start();
                Click(designer, "toolStripButtonNewTemplate_Click", EventArgs.Empty);
                // Adding a layout named "Letter" through the drop-down makes the editor usable.
                Click(designer, "toolStripDropDownButtonAddLayout_DropDownItemClicked", new ToolStripItemClickedEventArgs(new ToolStripMenuItem("Letter")));
                Assert.True(editor.Enabled);
                // Writes Invoices.pmdx into folder, which is loaded back after the thread ends.
                designer.Save();
            }
            }
            catch (Exception ex) { error = ex; }
            });
            // WinForms forms and modal dialogs need a single-threaded apartment.
            ui.SetApartmentState(System.Threading.ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            Assert.True(ui.Join(TimeSpan.FromMinutes(1)));
            // Any exception from the UI thread was captured there; none is expected.
            Assert.Null(error);

            BrimelorTemplate template = new BrimelorTemplate();
            template.Load("Invoices", Path.Combine(folder, "Invoices.pmdx"));
            Assert.Equal("Letter", Assert.Single(template.Layouts).Name);
        }

        [Fact]
        public void RenamingAndDeletingALayoutReachTheFiltersThatUseIt()
        {
            // The editor knows the layout "Letter" before a root filter with one child using it is
            // set.
            var editor = new PDFmdxCore.FiltersEditor();
            editor.AddLayout("Letter");
            var root = new BrimelorFilter(false, "Root", "", "", 1, "", 0, true);
            root.AddFilter(new BrimelorFilter(false, "Filter", "x", "", 1, "Letter", 0, true));
            editor.SetFilter(root, null);

            editor.RenameLayout("Letter", "Invoice");
            var back = new BrimelorFilter(false, "Root", "", "", 1, "", 0, true);
            // GetFilter fills a fresh root, so only what the editor holds is checked.
            editor.GetFilter(back, null);
            Assert.Equal("Invoice", Assert.Single(back.Filters).Layout);

            editor.DeleteLayout("Invoice");
            back = new BrimelorFilter(false, "Root", "", "", 1, "", 0, true);
            editor.GetFilter(back, null);
            // Deleting the layout also removes the filter that used it.
            Assert.Empty(back.Filters);
        }

        [Fact]
        public void ATemplateWhoseStampEndsInAnOpenAreaTokenOpensInTheDesigner()
        {
            BrimelorTemplate template = new BrimelorTemplate();
            // The stamp text ends inside an unclosed area token; loading it into the designer must
            // not throw.
            template.AddField(new BrimelorField("Paid") { StampType = true, StampText = "Paid: %AREA-" });
            Assert.Null(Record.Exception(() => new TemplateControl().FromTemplate(template)));
        }

        static void Click(BrimelorControl designer, string handler, EventArgs e)
        {
            // Invokes the private handler with the designer as sender, as a click on the control
            // would.
            typeof(BrimelorControl).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(designer, new object[] { designer, e });
        }
    }
}
