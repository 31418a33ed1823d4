/*
 * Each test runs the core directly, through the object App returns, on inputs it builds in a fresh
 * folder from TestPdf.Folder, then checks files, config values or returned data. The client tests
 * use the same App, so tests that change its config, queue or temp folder path restore them or
 * clear them before use.
 */
using System;
using System.IO;
using System.Xml;
using renteBex.Core;
using renteBex.Tests.PdfLibs;
using Xunit;

namespace renteBex.Tests.Core
{
    /// <summary>
    /// The core as the client starts it: Application.Current with its data under a temp home.
    /// </summary>
    public class CoreTests
    {
        /// <summary>
        /// Read on every use rather than stored, so each test sees whatever state
        /// Application.Current holds at that moment, including changes made by other tests.
        /// </summary>
        internal static Application App
        {
            get { return Application.Current; }
        }

        [Fact]
        public void ApplicationStartsWithItsFoldersAndTheDefaultActions()
        {
            Application app = App;
            // The stationery folder must resolve under the system temp path, so the test run keeps
            // its data out of the user's home.
            Assert.StartsWith(Path.GetTempPath(), app.Config.GetSolvedStationeryFolder());
            Assert.True(Directory.Exists(app.Config.GetSolvedStationeryFolder()));
            Assert.True(File.Exists(Path.Combine(app.Config.ActionProfileFolder, "default.xml")));
            // The loop checks that each of these seven action names can be looked up in a newly
            // built collection.
            ActionCollection defaults = new ActionCollection(true);
            foreach (string name in new[] { "metadata", "sign2", "security", "saveas", "email", "autoprint", "run" })
                Assert.NotNull(defaults[name]);
            Assert.True(app.ClientActions["saveas"].Enabled);
        }

        [Fact]
        public void ConfigSavedAndLoadedBackKeepsItsValues()
        {
            Application app = App;
            string path = Path.Combine(TestPdf.Folder(), "config.xml");
            bool askOptions = app.Config.AskOptions;
            // The flipped value and the folder path are saved, then reset in memory before Load,
            // so the asserts can pass only if Load reads them back from the file.
            app.Config.AskOptions = !askOptions;
            app.Config.ActionXmlFolder = "/tmp/batches";
            app.Config.Save(path);
            app.Config.AskOptions = askOptions;
            app.Config.ActionXmlFolder = "";

            app.Config.Load(path);
            Assert.Equal(!askOptions, app.Config.AskOptions);
            Assert.Equal("/tmp/batches", app.Config.ActionXmlFolder);
            // Restores the shared AskOptions for the tests that run after this one.
            app.Config.AskOptions = askOptions;
        }

        [Fact]
        public void BatchWrittenAsTextInAPdfIsExtracted()
        {
            string folder = TestPdf.Folder();
            // The batch XML is the second page's text, so extraction must report it as starting on
            // page 2 (pages counted from 1).
            string pdf = TestPdf.Make(folder, "doc.pdf", 595, 842, "Invoice 1", "<batch><group><action><type>saveas</type></action></group></batch>");
            int startPage, endPage;
            string xml = Application.ExtractBatchFromPdf(pdf, out startPage, out endPage);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            Assert.Equal("saveas", doc.SelectSingleNode("/batch/group/action/type").InnerText);
            Assert.Equal(2, startPage);
        }

        [Fact]
        public void TwoQueuedFilesMergeIntoOnePdfWithBookmarks()
        {
            Application app = App;
            string folder = TestPdf.Folder();
            // The queue is shared with the client tests, so it is emptied before the two imports.
            app.Q.Clear();
            app.Q.Import(TestPdf.Make(folder, "first.pdf", 595, 842, "One"), false);
            app.Q.Import(TestPdf.Make(folder, "second.pdf", 595, 842, "Two", "Three"), false);
            string firstFileName;
            // One page plus two pages gives the expected 3, with one bookmark per source file, and
            // merging must leave the queue empty.
            string merged = app.Q.MergeQueue("", true, out firstFileName);

            Assert.Equal(3, PdfNET.PdfDocument.GetPageCount(merged));
            var bookmarks = PdfNET.PdfDocument.GetSimpleBookmarks(merged);
            Assert.Equal(2, bookmarks.Count);
            Assert.Empty(app.Q);
        }

        [Fact]
        public void HotFolderReadsItsActionListFromXml()
        {
            Application app = App;
            XmlDocument doc = new XmlDocument();
            // aftererror 0 must map to Delete, and the n_ prefix makes the name doc_n_3.pdf give 3
            // copies.
            doc.LoadXml("<folder><name>in</name><folderpath>/tmp/in</folderpath><aftererror>0</aftererror><nrcopies-prefix>n_</nrcopies-prefix>" +
                "<actions><action><type>metadata</type><enabled>true</enabled><Title>T</Title></action>" +
                "<action><type>saveas</type><enabled>false</enabled></action></actions></folder>");
            renteBexFolder folder = app.Folders.CreateElement();
            folder.ReadFromXml(doc.DocumentElement);

            Assert.Equal(AfterFileProcessed.Delete, folder.ErrorAction);
            Assert.Equal(3, folder.ExtractNrCopies("/tmp/in/doc_n_3.pdf"));
            Assert.Equal(2, folder.Actions.Count);
            Assert.Equal("Metadata", folder.Actions[0].Name);
            Assert.False(folder.Actions[1].Enabled);
        }

        [Fact]
        public void ADisabledActionOfABatchDoesNotRun()
        {
            string pdf = TestPdf.Make(TestPdf.Folder(), "doc.pdf", 595, 842, "Invoice 9");
            // The title Off would be written only if the disabled metadata action ran anyway.
            App.CreateBatchFromXml("<batch><group><action><type>metadata</type><enabled>false</enabled><title>Off</title></action></group></batch>").Run(pdf);
            string title;
            PdfNET.PdfDocument.GetMetadata(pdf).TryGetValue("Title", out title);
            Assert.NotEqual("Off", title);
        }

        [Fact]
        public void AnArchiveWithoutAConfigIsRefusedAndTheCurrentConfigStays()
        {
            Application app = App;
            // Saving first makes the config file exist, so the last assert shows the refused
            // import left it in place.
            app.SaveConfig();
            string content = TestPdf.Folder();
            File.WriteAllText(Path.Combine(content, "readme.txt"), "no config");
            string zip = Path.Combine(TestPdf.Folder(), "other.ipccx");
            // The archive holds only readme.txt, with no config file in it.
            new ICSharpCode.SharpZipLib.Zip.FastZip().CreateZip(zip, content, false, "");

            Assert.False(app.ImportServerConfig(zip));
            Assert.True(File.Exists(app.GetConfigFilePath()));
        }

        [Fact]
        public void ARepeatingTaskWithoutAnIntervalDoesNotHangItsStart()
        {
            // A daily task that began two days ago, with no interval set; Start must return within
            // 10 seconds on its background thread and leave the task not started.
            var task = new TaskScheduler.Task { Repeat = TaskScheduler.RepeatTask.Daily, StartDate = DateTime.Now.AddDays(-2) };
            var thread = new System.Threading.Thread(task.Start) { IsBackground = true };
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromSeconds(10)));
            Assert.False(task.IsStarted());
        }

        [Fact]
        public void ASavedTaskIsReadBackAndAFileOfAnotherTypeIsRefused()
        {
            string folder = TestPdf.Folder();
            string path = Path.Combine(folder, "a.task");
            new TaskScheduler.Task { Name = "refresh" }.ToFile(path);
            Assert.Equal("refresh", TaskScheduler.Task.FromFile(path).Name);

            string other = Path.Combine(folder, "b.task");
            // A binary-serialized ArrayList holding the same name must be rejected with a
            // SerializationException instead of being read as a task.
            using (FileStream fs = File.Create(other))
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(fs, new System.Collections.ArrayList { "refresh" });
            Assert.Throws<System.Runtime.Serialization.SerializationException>(() => TaskScheduler.Task.FromFile(other));
        }

        /// <summary>
        /// Every attempt of a PDF/A conversion, up to the pages turned into images, works on temp
        /// files; none is left behind, whether the conversion succeeds or not.
        /// </summary>
        [Fact]
        public void PdfAConversionLeavesNoTempFile()
        {
            // The shared temp folder path is pointed at an empty folder of this test, so any file
            // the conversion leaves there is seen; the old path is restored in finally.
            string folder = TestPdf.Folder(), temp = Directory.CreateDirectory(Path.Combine(folder, "temp")).FullName, kept = NETCommon.Shell.FileName.TmpFolderPath;
            string pdf = TestPdf.Make(folder, "in.pdf", 595, 842, "Invoice 9");
            NETCommon.Shell.FileName.TmpFolderPath = temp;
            try
            {
                renteBexPDFA.DoPDFA(pdf, false, new System.Collections.Generic.List<string>(), true, 100);
                // GetFiles looks only at the top level of the temp folder.
                Assert.Empty(Directory.GetFiles(temp));
            }
            finally
            {
                NETCommon.Shell.FileName.TmpFolderPath = kept;
            }
        }
    }
}
