/*
 * Runs the shipped default actions the way the program gets them, by name from one ActionManager,
 * against a one-page PDF made in a fresh temporary folder for each test. Each test sets an
 * action's properties, runs it on that PDF and checks the files on disk. Dispose removes the
 * folder again. One test passes the settings of one action, written as XML, to a second instance
 * through a batch ActionContext. The Save As dialog test runs on an STA thread of its own, where a
 * timer dismisses the modal dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using PdfSharp.Pdf.IO;
using renteBex.Actions;
using renteBex.Tests.PdfLibs;
using Xunit;

namespace renteBex.Tests.Actions
{
    /// <summary>
    /// The default actions, created by name as the program does: ActionManager finds them as
    /// renteBex.Actions.*.dll in the process folder, which is the test output.
    /// </summary>
    public class DefaultActionsTests : IDisposable
    {
        /// <summary>
        /// Static, so it is built once and shared by every test, although xUnit makes a new class
        /// instance for each test.
        /// </summary>
        static readonly ActionManager manager = new ActionManager();
        readonly string folder = TestPdf.Folder();
        readonly string pdf;

        public DefaultActionsTests()
        {
            // The page carries the text Hello; the tests here check only file bytes, metadata and
            // page counts.
            pdf = TestPdf.Make(folder, "doc.pdf", 595, 842, "Hello");
        }

        public void Dispose()
        {
            // Recursive, so whatever an action wrote under the folder, such as the out subfolder,
            // goes with it.
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// A batch context holding the action's own XML, as BatchAction hands it over.
        /// </summary>
        static ActionContext BatchContext(IAction action)
        {
            StringBuilder sb = new StringBuilder();
            // The using disposes the writer before sb is read, which flushes the XML into the
            // builder; read earlier, the definition could be incomplete.
            using (XmlWriter w = XmlWriter.Create(sb))
                action.WriteToXml(w, true);
            return new ActionContext { IsBatch = true, ActionDefinition = sb.ToString() };
        }

        [Fact]
        public void SaveAsWritesTheNamedFileAndKeepsAnExistingOne()
        {
            string target = Path.Combine(folder, "out", "doc-copy.pdf");
            using (IAction a = manager.CreateInstanceOf("saveas"))
            using (IAction b = manager.CreateInstanceOf("saveas"))
            {
                a.SetProperty("FolderPath", Path.Combine(folder, "out"));
                // For doc.pdf this expands to doc-copy.pdf, the target checked below.
                a.SetProperty("FileName", "%ORIGNAME%-copy.%ORIGEXT%");
                a.SetProperty("Overwrite", false);
                a.Run(pdf, new ActionContext());
                // Identical bytes show that Save As copies the PDF unchanged.
                Assert.Equal(File.ReadAllBytes(pdf), File.ReadAllBytes(target));

                // A fresh instance takes the settings from the batch definition.
                File.WriteAllText(target, "kept");
                b.Run(pdf, BatchContext(a));
                Assert.Equal("kept", File.ReadAllText(target));
                // With Overwrite false taken from a's definition, b leaves the existing
                // doc-copy.pdf as it is and writes doc-copy (1).pdf beside it.
                Assert.True(File.Exists(Path.Combine(folder, "out", "doc-copy (1).pdf")));
            }
        }

        [Fact]
        public void MetadataSetsTheTitle()
        {
            using (IAction a = manager.CreateInstanceOf("metadata"))
            {
                a.SetProperty("Title", "%ORIGNAME% report");
                a.Run(pdf, new ActionContext());
            }
            // %ORIGNAME% for doc.pdf gives doc, so the title becomes "doc report".
            Assert.Equal("doc report", PdfNET.PdfDocument.GetMetadata(pdf)["Title"]);
        }

        [Fact]
        public void SecurityGivesAPdfThatOpensOnlyWithItsPassword()
        {
            using (IAction a = manager.CreateInstanceOf("security"))
            {
                a.SetProperty("UserPassword", "secret");
                a.SetProperty("OwnerPassword", "owner");
                a.Run(pdf, new ActionContext());
            }
            // Opening without a password must fail; ThrowsAny accepts any exception type, not just
            // one.
            Assert.ThrowsAny<Exception>(() => PdfReader.Open(pdf, PdfDocumentOpenMode.Import).Dispose());
            using (var doc = PdfReader.Open(pdf, "secret", PdfDocumentOpenMode.Import))
                Assert.Equal(1, doc.PageCount);
        }

        [Fact]
        public void SecurityWithItsDefaultEmptyPasswordsGivesAPdfThatOpens()
        {
            using (IAction a = manager.CreateInstanceOf("security"))
                a.Run(pdf, new ActionContext());
            // Even with empty passwords the file is encrypted, as the /Encrypt key in its raw text
            // shows, yet it opens with the empty user password.
            Assert.Contains("/Encrypt", File.ReadAllText(pdf));
            using (var doc = PdfReader.Open(pdf, "", PdfDocumentOpenMode.Import))
                Assert.Equal(1, doc.PageCount);
        }

        [Fact]
        public void RunStartsTheCommandWithTheFile()
        {
            string copy = Path.Combine(folder, "ran.pdf");
            using (IAction a = manager.CreateInstanceOf("run"))
            {
                a.SetProperty("Program", "/bin/sh");
                // %FILE% is replaced by the PDF's path. Wait makes Run return only after cp has
                // finished, so the copy exists when it is compared.
                a.SetProperty("Arguments", "-c \"cp '%FILE%' '" + copy + "'\"");
                a.SetProperty("Wait", true);
                a.Run(pdf, new ActionContext());
            }
            Assert.Equal(File.ReadAllBytes(pdf), File.ReadAllBytes(copy));
        }

        /// <summary>
        /// An interactive run asks for the path in the Save As dialog, which the user cancels
        /// here; the same action in a hot folder (client features off) saves without asking.
        /// </summary>
        [Fact]
        public void SaveAsShowsItsDialogOnlyOutsideAHotFolder()
        {
            Exception asked = null, hotFolder = null;
            // The Save As dialog needs an STA thread with a message loop. The modal dialog's loop
            // runs the timer, whose tick closes the first modal form, which counts as the user
            // cancelling.
            Thread ui = new Thread(() =>
            {
                using (IAction a = manager.CreateInstanceOf("saveas"))
                using (System.Windows.Forms.Timer cancel = new System.Windows.Forms.Timer { Interval = 200 })
                {
                    a.SetProperty("FolderPath", Path.Combine(folder, "out"));
                    a.SetProperty("ShowSaveAs", true);
                    cancel.Tick += (s, e) => System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().FirstOrDefault(f => f.Modal)?.Close();
                    cancel.Start();
                    asked = Record.Exception(() => a.Run(pdf, new ActionContext()));
                    a.DisableClientFeatures();
                    // After DisableClientFeatures the same instance, still set to ShowSaveAs,
                    // saves without a dialog, and no exception is expected.
                    hotFolder = Record.Exception(() => a.Run(pdf, new ActionContext()));
                }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            // The one-minute limit keeps a dialog that never closes from hanging the run;
            // IsBackground lets the process end even then.
            Assert.True(ui.Join(TimeSpan.FromMinutes(1)));
            Assert.Contains("cancelled", Assert.IsType<ActionException>(asked).Message);
            Assert.Null(hotFolder);
            // The hot-folder run saved under the source's own name, doc.pdf, in the out folder.
            Assert.True(File.Exists(Path.Combine(folder, "out", "doc.pdf")));
        }
    }
}
