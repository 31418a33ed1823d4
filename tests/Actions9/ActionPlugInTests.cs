/*
 * Each test makes its PDFs with TestPdf in a folder from TestPdf.Folder, gets an action either
 * from a profile element through Load or by name from the shared ActionManager with SetProperty
 * calls, and runs it through ActionCollection, mostly via RunClient. Results are read back with
 * PdfPig, with TestPdf.Read (each page's text, of which the tests compare the first line) or from
 * the file system. The static Manager is shared by all tests, and the merge test sets a
 * process-wide environment variable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using renteBex.Actions;
using renteBex.Core;
using renteBex.SplitByText;
using renteBex.Tests.PdfLibs;
using Xunit;

namespace renteBex.Tests.Actions9
{
    /// <summary>
    /// The plug-ins 010, 011, 013, 014 and 017 as the program loads them: ActionManager finds
    /// renteBex.Actions.*.dll in the process folder (the test output folder), an action element of
    /// a profile picks its prototype and fills a new instance, and the client's ActionCollection
    /// runs it (or the action runs its batch definition, as BatchAction passes it).
    /// </summary>
    public class ActionPlugInTests
    {
        /// <summary>
        /// One manager for the whole class. Load and the tests that call CreateInstanceOf all take
        /// their instances from its list of prototypes.
        /// </summary>
        static readonly ActionManager Manager = new ActionManager();

        static IAction Load(string actionXml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(actionXml);
            // The first prototype whose TryReadFromXml accepts the element only picks the action
            // type. First throws when none accepts, so an unknown type fails the test here.
            IAction prototype = Manager.Actions.First(a => a.TryReadFromXml(doc.DocumentElement));
            // The settings are read into a fresh instance, not into the prototype that matched.
            IAction action = Manager.CreateInstanceOf(prototype.Name);
            action.ReadFromXml(doc.DocumentElement);
            return action;
        }

        /// <summary>
        /// The run must end with no recorded error. Tests that expect an error therefore call
        /// ActionCollection.Run themselves and inspect context.Errors.
        /// </summary>
        static ActionContext RunClient(string filePath, params IAction[] actions)
        {
            ActionContext context = new ActionContext();
            new ActionCollection(actions).Run(filePath, context, null);
            Assert.Empty(context.Errors);
            return context;
        }

        [Fact]
        public void AttachmentsEmbedsTheFolderFilesOfTheFilterAndDeletesThem()
        {
            string folder = TestPdf.Folder(), atts = Path.Combine(folder, "atts");
            Directory.CreateDirectory(atts);
            string pdf = TestPdf.Make(folder, "doc.pdf", 595, 842, "Document");
            File.WriteAllText(Path.Combine(atts, "notes.txt"), "notes");
            File.WriteAllText(Path.Combine(atts, "data.csv"), "a;b");
            File.WriteAllText(Path.Combine(atts, "invoice.xml"), "<rsm:CrossIndustryDocument xmlns:rsm=\"urn:x\"/>");

            // Set as the remote API sets them, on a new instance whose settings control was never made.
            IAction attach = Manager.CreateInstanceOf("attachments");
            attach.SetProperty("PdfA3AttachmentsSelectType", 1);
            attach.SetProperty("PdfA3AttachmentsFolder", atts);
            attach.SetProperty("PdfA3AttachmentsExtFilter", "txt; .XML");
            attach.SetProperty("PdfA3AttachmentsExtFilterEnabled", true);
            attach.SetProperty("PdfA3AttachmentsDelete1", true);
            // The filter is "txt; .XML" and deletion is on. The asserts below expect notes.txt to
            // be the only embedded file and the only one deleted. data.csv and invoice.xml stay in
            // the folder.
            RunClient(pdf, attach);

            using (var doc = UglyToad.PdfPig.PdfDocument.Open(pdf))
            {
                Assert.True(doc.Advanced.TryGetEmbeddedFiles(out var files));
                Assert.Equal("notes.txt", Assert.Single(files).Name);
                Assert.Equal("notes", System.Text.Encoding.ASCII.GetString(files[0].Bytes.ToArray()));
            }
            Assert.Equal(new[] { "data.csv", "invoice.xml" }, Directory.GetFiles(atts).Select(Path.GetFileName).OrderBy(f => f));
        }

        [Fact]
        public void AutoPrintDropsTheDocumentWithAJobFileForThePrintServer()
        {
            string folder = TestPdf.Folder();
            string pdf = TestPdf.Make(folder, "doc.pdf", 595, 842, "Document");
            // A doc.pdf already waits in the drop folder, so the new copy must take another name,
            // as the assert on NotEqual below checks.
            Directory.CreateDirectory(Path.Combine(folder, "renteBex"));
            File.WriteAllText(Path.Combine(folder, "renteBex", "doc.pdf"), "an earlier job");
            // is-local-printing false sends the job to folder-path: the action writes into its
            // renteBex subfolder instead of printing.
            IAction print = Load("<action><type>autoprint</type><printer><name>Office 2</name><folder-path>" + folder +
                "</folder-path><is-local-printing>false</is-local-printing></printer></action>");
            ActionContext context = new ActionContext();
            // Two copies make the job file hold its line twice. With a copy named X.pdf, that is
            // "X.pdf\tOffice 2\r\n" written two times.
            context.ContextData["NumCopies"] = 2;

            new ActionCollection(new[] { print }).Run(pdf, context, null);

            Assert.Empty(context.Errors);
            string job = Assert.Single(Directory.GetFiles(Path.Combine(folder, "renteBex"), "*.pcf"));
            // The job file and the PDF copy share a base name and differ only in extension.
            string copy = Path.ChangeExtension(job, "pdf");
            Assert.NotEqual("doc.pdf", Path.GetFileName(copy));
            Assert.Equal(File.ReadAllBytes(pdf), File.ReadAllBytes(copy));
            string line = Path.GetFileName(copy) + "\tOffice 2\r\n";
            Assert.Equal(line + line, File.ReadAllText(job));
        }

        /// <summary>
        /// Mono without CUPS lists no printer, and a printer it does not know cannot even be named
        /// (PrinterSettings.PrinterName throws), so local printing runs here up to its error path:
        /// 033's default engine fails and the action reports that as its error.
        /// </summary>
        [Fact]
        public void AutoPrintOnAnUnknownLocalPrinterFailsWithThePrintError()
        {
            string pdf = TestPdf.Make(TestPdf.Folder(), "doc.pdf", 595, 842, "Document");
            IAction print = Load("<action><type>autoprint</type><printer><local-printer-name>No such printer 9</local-printer-name>" +
                "<is-local-printing>true</is-local-printing></printer></action>");
            ActionContext context = new ActionContext();

            new ActionCollection(new[] { print }).Run(pdf, context, null);

            // The action's own error wraps the print engine's failure. Its InnerException carries
            // the print message.
            Assert.StartsWith("Failed to print document.", Assert.Single(context.Errors).InnerException.Message);
        }

        static string WrittenBack(IAction action)
        {
            var text = new StringWriter();
            // Fragment conformance lets the writer take what WriteToXml writes without one
            // document root. The using block disposes the writer, which flushes it before the text
            // is read.
            using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { ConformanceLevel = ConformanceLevel.Fragment }))
                action.WriteToXml(writer, true);
            return text.ToString();
        }

        [Fact]
        public void AutoPrintKeepsItsModeAndEngineWhenWrittenBack()
        {
            IAction print = Load("<action><type>autoprint</type><printer><print-mode>3</print-mode><print-engine>1</print-engine></printer></action>");
            // Print mode 3 must survive a read from XML and a write back.
            Assert.Contains("<print-mode>3</print-mode>", WrittenBack(print));
        }

        [Fact]
        public void AttachmentsZipWithoutAFileNameIsWrittenBackOff()
        {
            IAction attach = Load("<action><type>attachments</type><pdfatt-zip>true</pdfatt-zip><pdfatt-zip-filename /></action>");
            // Zipping is switched on, but its file name is empty, so the written setting is
            // expected to read False.
            Assert.Contains("<pdfatt-zip>False</pdfatt-zip>", WrittenBack(attach));
        }

        [Fact]
        public void MergeFileNamedThroughAnEnvironmentVariableIsInserted()
        {
            string folder = TestPdf.Folder();
            string pdf = TestPdf.Make(folder, "doc.pdf", 595, 842, "Doc 1");
            TestPdf.Make(folder, "insert.pdf", 595, 842, "Cover");
            // The variable is set for the whole process. The action expands
            // %RENTEBEX_MERGE_FOLDER% in insertfile to find insert.pdf.
            Environment.SetEnvironmentVariable("RENTEBEX_MERGE_FOLDER", folder);
            IAction merge = Load("<action><type>merge</type><enableinsert>true</enableinsert><insertfile>%RENTEBEX_MERGE_FOLDER%/insert.pdf</insertfile></action>");

            RunClient(pdf, merge);

            // The insert file's page comes before the document's own page.
            Assert.Equal(new[] { "Cover", "Doc 1" }, TestPdf.Read(pdf).Select(t => t.Split('\n')[0]));
        }

        [Fact]
        public void MergeInBatchPutsTheInsertFileBeforeAndTheAppendFileAfter()
        {
            string folder = TestPdf.Folder();
            string pdf = TestPdf.Make(folder, "doc.pdf", 595, 842, "Doc 1", "Doc 2");
            string insert = TestPdf.Make(folder, "insert.pdf", 595, 842, "Cover");
            string append = TestPdf.Make(folder, "append.pdf", 595, 842, "Terms");
            // In batch mode the action reads its settings from context.ActionDefinition. That is
            // why merge is created by name here and never loaded through Load.
            ActionContext context = new ActionContext { IsBatch = true };
            context.ActionDefinition = "<action><type>merge</type><enableinsert>true</enableinsert><insertfile>" + insert +
                "</insertfile><enableappend>true</enableappend><appendfile>" + append + "</appendfile></action>";

            using (IAction merge = Manager.CreateInstanceOf("merge"))
                merge.Run(pdf, context);

            // Result: the insert file's page, both original pages in order, then the append file's
            // page.
            Assert.Equal(new[] { "Cover", "Doc 1", "Doc 2", "Terms" }, TestPdf.Read(pdf).Select(t => t.Split('\n')[0]));
        }

        [Fact]
        public void PortraitTurnsLandscapePagesOnly()
        {
            string folder = TestPdf.Folder();
            string landscape = TestPdf.Make(folder, "wide.pdf", 842, 595, "Wide");
            string portrait = TestPdf.Make(folder, "tall.pdf", 595, 842, "Tall");
            string merged = Path.Combine(folder, "doc.pdf");
            // The merged file's first page is landscape (842 by 595) and its second is portrait.
            // Only the first should turn.
            PdfNET.PdfMerge m = new PdfNET.PdfMerge();
            m.Add(new PdfNET.PdfMergeFile(landscape));
            m.Add(new PdfNET.PdfMergeFile(portrait));
            m.Process(merged);

            RunClient(merged, Load("<action><type>portrait</type><cw>true</cw></action>"));

            using (var doc = UglyToad.PdfPig.PdfDocument.Open(merged))
            {
                // With cw true the landscape page gets a Rotate of 90, while the portrait page
                // keeps 0.
                Assert.Equal(90, doc.GetPage(1).Rotation.Value);
                Assert.Equal(0, doc.GetPage(2).Rotation.Value);
            }
        }

        /// <summary>
        /// The action is disabled, so only the core's "run variables first" pass (which looks for
        /// the name ExtractVars) can have set the variables.
        /// </summary>
        [Fact]
        public void VariablesAreSetFirstAndTakenFromTheKeyValueFile()
        {
            string folder = TestPdf.Folder();
            string pdf = TestPdf.Make(folder, "doc.pdf", 595, 842, "Document");
            string file = Path.Combine(folder, "vars.txt");
            // The file gives Customer a value, which replaces the profile's "nobody". Other is not
            // declared in the profile and is dropped. Ref is empty in the file, so the profile
            // value R-1 stays.
            File.WriteAllText(file, "Customer=ACME Ltd\nOther=ignored\nRef=\n");

            ActionContext context = RunClient(pdf, Load("<action><type>extractvars</type><enabled>false</enabled><read-variables-file>true</read-variables-file>" +
                "<variables-file>" + file + "</variables-file><delete-variables-file>true</delete-variables-file><variables>" +
                "<variable name=\"Customer\" value=\"nobody\"/><variable name=\"Ref\" value=\"R-1\"/></variables></action>"));

            // Variable names come out with the "Var." prefix, in the order the profile declares
            // them.
            Assert.Equal(new[] { "Var.Customer=ACME Ltd", "Var.Ref=R-1" }, context.Variables.Select(v => v.Name + "=" + v.Value));
            // delete-variables-file removed the file after it was read.
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void SplitByTextStartsASectionWhereTheTextAppearsInTheArea()
        {
            string folder = TestPdf.Folder();
            // Page 2 does contain the text, but only after ten blank lines. It lies below the
            // search area, so it does not start a section. Pages 1 and 3 do start one, which gives
            // 1-2 and 3-4.
            string pdf = TestPdf.Make(folder, "scan.pdf", 595, 842, "INVOICE 1", "more\n\n\n\n\n\n\n\n\n\nsee INVOICE 1", "INVOICE 2", "end");

            using (DocumentSplitter splitter = new DocumentSplitter { FilePath = pdf, OutputFolder = folder })
            {
                // The search text has wildcards on both ends. The expected split shows that
                // "invoice" matches "INVOICE" regardless of case.
                splitter.SearchOptions = new TextSearchOptions { Text = "*invoice*", Top = 0, Bottom = 60, Left = 0, Right = 210 };
                splitter.Process();

                Assert.Equal(new[] { "scanpage1-2.pdf", "scanpage3-4.pdf" }, splitter.ResultFiles.Select(Path.GetFileName));
                Assert.Equal(new[] { "INVOICE 2", "end" }, TestPdf.Read(splitter.ResultFiles[1]).Select(t => t.Split('\n')[0]));
            }
        }

        [Fact]
        public void PortraitDisabledInItsProfileLeavesThePageAsItIs()
        {
            string pdf = TestPdf.Make(TestPdf.Folder(), "wide.pdf", 842, 595, "Wide");

            // With enabled set to false, cw is never applied and the page keeps Rotate 0.
            RunClient(pdf, Load("<action><type>portrait</type><enabled>false</enabled><cw>true</cw></action>"));

            using (var doc = UglyToad.PdfPig.PdfDocument.Open(pdf))
                Assert.Equal(0, doc.GetPage(1).Rotation.Value);
        }

        /// <summary>
        /// The enabled action runs again in its own slot, after the file is gone.
        /// </summary>
        [Fact]
        public void VariablesFromAFileDeletedAfterReadingNameTheSavedFile()
        {
            string folder = TestPdf.Folder();
            string pdf = TestPdf.Make(folder, "doc.pdf", 595, 842, "Document");
            string file = Path.Combine(folder, "vars.txt");
            File.WriteAllText(file, "Customer=Globex\n");
            IAction save = Manager.CreateInstanceOf("saveas");
            save.SetProperty("FolderPath", Path.Combine(folder, "out"));
            // The saved file's name comes from the Customer variable at the time saveas runs.
            save.SetProperty("FileName", "%Var.Customer%.pdf");

            RunClient(pdf, Load("<action><type>extractvars</type><read-variables-file>true</read-variables-file><variables-file>" + file +
                "</variables-file><delete-variables-file>true</delete-variables-file><variables><variable name=\"Customer\" value=\"ACME\"/></variables></action>"), save);

            // The expected name is Globex, not ACME. So the action's second run, with the file
            // already deleted, must not put the profile value back.
            Assert.Equal(new[] { "Globex.pdf" }, Directory.GetFiles(Path.Combine(folder, "out")).Select(Path.GetFileName));
        }
    }
}
