/*
 * Runs the shared application's batch server end to end. A hot folder is configured from XML, a
 * generated PDF is dropped into it, and the tests check where the file and its products land.
 * Other tests call ZugferdServer directly, or open the server window on a thread of its own to
 * click View log. RunHotFolder registers its folder for one run only, then stops the processor and
 * removes the folder again.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml;
using renteBex.Core;
using renteBex.Tests.PdfLibs;
using Xunit;

namespace renteBex.Tests.Server
{
    /// <summary>
    /// The server's batch processor watching one hot folder of the shared application.
    /// </summary>
    public class ServerTests
    {
        /// <summary>
        /// Returns the files in the chosen subfolder (out or error) under a new temp root once the
        /// dropped PDF has appeared there. The PDF's first page reads Invoice 7, and its second
        /// page holds pageText.
        /// </summary>
        static string[] RunHotFolder(string pdfName, string pageText, string outputSubfolder)
        {
            Application app = renteBex.Tests.Core.CoreTests.App;
            string root = TestPdf.Folder();
            string pdf = TestPdf.Make(root, pdfName, 595, 842, "Invoice 7", pageText);
            XmlDocument doc = new XmlDocument();
            // The folder enables the general output folder and the archive, and has one enabled
            // metadata action whose title the first test looks for.
            doc.LoadXml("<folder><name>hot</name><enable-general-output-folder>true</enable-general-output-folder><enablearchive>true</enablearchive>" +
                "<actions><action><type>metadata</type><enabled>true</enabled><title>From the folder</title></action></actions></folder>");
            renteBexFolder folder = app.Folders.CreateElement();
            folder.ReadFromXml(doc.DocumentElement);
            foreach (string sub in new[] { "in", "out", "archive", "error" }) Directory.CreateDirectory(Path.Combine(root, sub));
            folder.FolderPath = Path.Combine(root, "in");
            folder.GeneralOutputFolder = Path.Combine(root, "out");
            folder.ArchiveFolder = Path.Combine(root, "archive");
            folder.ErrorFolder = Path.Combine(root, "error");
            app.Folders.Add(folder);
            try
            {
                app.BatchProcessor.Start();
                File.Copy(pdf, Path.Combine(folder.FolderPath, pdfName));
                string expected = Path.Combine(root, outputSubfolder, pdfName);
                // Polls every 100 ms for up to 600 tries, about a minute. A timeout is not
                // reported here but by the assertions that follow.
                for (int i = 0; i < 600 && !File.Exists(expected); i++) Thread.Sleep(100);
                // Half a second more lets files written after the watched one, such as the error
                // test's log, arrive before the listing is taken.
                Thread.Sleep(500);
                Assert.Empty(Directory.GetFiles(folder.FolderPath));
                return Directory.GetFiles(Path.Combine(root, outputSubfolder));
            }
            finally
            {
                app.BatchProcessor.Stop(5);
                // Removing the folder keeps it out of any later test that uses the same
                // application.
                app.Folders.Remove(folder);
            }
        }

        [Fact]
        public void PdfInAHotFolderIsProcessedByTheFolderActionsIntoItsOutputFolder()
        {
            string[] output = RunHotFolder("letter.pdf", "Dear reader", "out");
            string pdf = Assert.Single(output);
            // The single output keeps both pages and carries the title set by the folder's
            // metadata action.
            Assert.Equal("From the folder", PdfNET.PdfDocument.GetMetadata(pdf)["Title"]);
            Assert.Equal(2, PdfNET.PdfDocument.GetPageCount(pdf));
            // Two levels up from out/letter.pdf is the temp root, so this checks
            // root/archive/letter.pdf.
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(pdf)), "archive", "letter.pdf")));
        }

        [Fact]
        public void PdfWithABadBatchEndsInTheErrorFolderWithItsLog()
        {
            // The second page's text holds a batch whose tags do not nest. Both the PDF and a log
            // reporting the failure must end up in the error folder.
            string[] error = RunHotFolder("order.pdf", "<batch><group><action><type>metadata</group></batch>", "error");
            Assert.Contains(error, f => f.EndsWith("order.pdf"));
            string log = Assert.Single(error, f => f.EndsWith("order.log"));
            Assert.Contains("Failed to process file", File.ReadAllText(log));
        }

        [Fact]
        public void ZugferdEmbedsTheFolderAttachmentsOnlyWhenTheFolderEnablesThem()
        {
            string root = TestPdf.Folder();
            renteBexFolder folder = renteBex.Tests.Core.CoreTests.App.Folders.CreateElement();
            folder.PdfALevel = 3;
            folder.PdfAZugferd = true;
            folder.PdfAZugferdXML = Path.Combine(root, "invoice.xml");
            File.WriteAllText(folder.PdfAZugferdXML, "<invoice/>");
            folder.PdfA3AttachmentsFolder = Directory.CreateDirectory(Path.Combine(root, "atts")).FullName;
            File.WriteAllText(Path.Combine(folder.PdfA3AttachmentsFolder, "terms.txt"), "terms");
            // One folder is run twice, with attachments off and then on, each time on a new PDF
            // named False.pdf or True.pdf. ZugferdServer changes that file in place. The expected
            // count of embedded files is 1, or 2 once the attachments folder's single file is
            // added.
            foreach (bool enabled in new[] { false, true })
            {
                folder.PdfA3AttachmentsEnable = enabled;
                string pdf = TestPdf.Make(root, enabled + ".pdf", 595, 842, "Invoice 8");
                string error;
                // When ZugferdServer returns false, its error text becomes the assertion's
                // message.
                Assert.True(Application.ZugferdServer(pdf, folder, null, out error), error);
                using (var doc = UglyToad.PdfPig.PdfDocument.Open(File.ReadAllBytes(pdf)))
                {
                    System.Collections.Generic.IReadOnlyList<UglyToad.PdfPig.Content.EmbeddedFile> files;
                    Assert.True(doc.Advanced.TryGetEmbeddedFiles(out files));
                    Assert.Equal(enabled ? 2 : 1, files.Count);
                }
            }
        }

        /// <summary>
        /// The server window's View log hands the log file to xdg-open, here a script that
        /// writes down what it was given.
        /// </summary>
        [Fact]
        public void ViewLogOpensTheLogFileThroughXdgOpen()
        {
            string root = TestPdf.Folder(), seen = Path.Combine(root, "seen.txt"), path = Environment.GetEnvironmentVariable("PATH"), log = Log.LogFilePath;
            // The script writes its first argument into seen.txt. chmod makes it executable, and
            // putting root first on PATH makes it the xdg-open that is found.
            File.WriteAllText(Path.Combine(root, "xdg-open"), "#!/bin/sh\necho \"$1\" > '" + seen + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(root, "xdg-open")).WaitForExit();
            Environment.SetEnvironmentVariable("PATH", root + ":" + path);
            Log.LogFilePath = Path.Combine(root, "renteBex.log");
            File.WriteAllText(Log.LogFilePath, "entry");
            try
            {
                Thread ui = new Thread(() =>
                {
                    using (renteBex.UI.MainFormServer form = new renteBex.UI.MainFormServer())
                        ((System.Windows.Forms.ToolStripMenuItem)typeof(renteBex.UI.MainFormServer).GetField("mnuViewLog", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form)).PerformClick();
                });
                // WinForms needs a single-threaded apartment. The private mnuViewLog item is
                // fetched by reflection and clicked, and the form is disposed once the click
                // returns.
                ui.SetApartmentState(ApartmentState.STA);
                ui.Start();
                Assert.True(ui.Join(TimeSpan.FromMinutes(1)));
                // The script may finish after the click returns, so seen.txt is polled for up to
                // ten seconds. Trim drops the newline that echo adds.
                for (int i = 0; i < 100 && !File.Exists(seen); i++) Thread.Sleep(100);
                Assert.Equal(Log.LogFilePath, File.ReadAllText(seen).Trim());
            }
            finally
            {
                // PATH and the log path are process-wide, so both are put back for later tests.
                Environment.SetEnvironmentVariable("PATH", path);
                Log.LogFilePath = log;
            }
        }
    }
}
