/*
 * Manages one watched input folder: its settings, its file watcher and the processing of each file
 * it picks up. ReadFromXml and WriteToXml load and save the settings under matching keys, and the
 * constructor sets the same defaults as the read fallbacks. Start creates an FSFolder watcher in
 * the private fs field, and Stop clears it; GetNextFile and GetTotalFilesInQueue read that field,
 * so they only return files or counts between Start and Stop. ProcessFile runs one file through a
 * batch of actions, taken from XML found in the file or built from the folder's own actions, and
 * applies PDF/A conversion if configured. It then hands the result to PostAction, which copies the
 * file to the output, archive or error folder, logs errors, may send an e-mail and deletes the
 * input files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using NETCommon.DataAccessLayer;
using NETCommon.FS;
using NETCommon.Shell;
using System.IO;
using renteBex.Core.Properties;
using NETCommon;
using renteBex.Actions;
using eDocPdfa;

namespace renteBex.Core
{
    /// <summary>
    /// Holds the settings of one watched folder and processes its files; Application must be set
    /// before ProcessFile runs, because processing, the e-mail check and the SMTP client all read
    /// from it.
    /// </summary>
    public class renteBexFolder : XmlDataObject
    {
        /// <summary>
        /// Null while stopped. Start creates the watcher and Stop sets it back to null, and
        /// IsStarted is derived from this field alone.
        /// </summary>
        private FSFolder fs;

        /// <summary>
        /// Any key that is absent takes the fallback given as the second argument. These fallbacks
        /// match the constructor's defaults, so loading an empty element leaves most settings as a
        /// new instance has them.
        /// </summary>
        public override void ReadFromXml(XmlElement el)
        {
            ElementRW e = new ElementRW(el);

            FolderPath = e.GetString("folderpath");
            ErrorFolder = e.GetString("errorfolder");

            ArchiveFolder = e.GetString("archivefolder");
            GeneralOutputFolder = e.GetString("general-output-folder");
            // A disabled folder can still be started, but GetNextFile then returns null and
            // GetTotalFilesInQueue returns 0, so its queued files are not handed out.
            Enabled = e.GetBool("enabled", true);
            Name = e.GetString("name");
            EnableArchive = e.GetBool("enablearchive", false);
            EnableGeneralOutput = e.GetBool("enable-general-output-folder", false);
            // The integer is cast straight to the enum: 0 gives Delete and 1 gives MoveToFolder.
            // Any other number matches neither member, so PostAction then makes no error copy and
            // only deletes the inputs.
            ErrorAction = (AfterFileProcessed)e.GetInt32("aftererror", 1);
            NrCopiesPrefix = e.GetString("nrcopies-prefix", "nrcopies_");
            ProcessSubfolders = e.GetBool("processsubfolders", false);
            DeleteBatchPages = e.GetBool("deletebatchpages", true);
            ProcessXmlFiles = e.GetBool("xmlfiles", false);
            ProcessPdfFiles = e.GetBool("pdffiles", true);
            StopOnFirstError = e.GetBool("stopfirsterror", true);
            SendErrorEmail = e.GetBool("send-error-email", false);
            EmailBody = e.GetString("email-body", "");
            AttachErrorFile = e.GetBool("attach-error-file", false);
            AttachErrorLog = e.GetBool("attach-error-log", false);
            AttachErrorXml = e.GetBool("attach-error-xml", false);
            EmailSubject = e.GetString("email-subject", "");
            EmailFrom = e.GetString("email-from", "");
            EmailTo = e.GetString("email-to", "");
            // 0 means no PDF/A conversion. ProcessFile converts only when the level is above 0 and
            // passes true to DoPDFA only for level 3.
            PdfALevel = e.GetInt32("pdfa-level", 0);
            PdfAConvertToImageIfFail = e.GetBool("pdfa-convert-image-if-fail", false);
            // Used as the image resolution when PDF/A conversion falls back to images; 200 is used
            // when the key is missing.
            PdfAImageRes = e.GetInt32("pdfa-image-res", 200);
            PdfAZugferd = e.GetBool("pdfa-zugferd", false);            
            PdfAZugferdXML = e.GetString("pdfa-zugferd-file", "");
            PdfAZugferdDelete = e.GetBool("pdfa-zugferd-delete", false);
            PdfA3AttachmentsEnable = e.GetBool("pdfa-zugferd-att", false);
            PdfA3AttachmentsSelectType = e.GetInt32("pdfa-zugferd-select-type", 1);
            PdfA3AttachmentsFolder = e.GetString("pdfa-zugferd-att-folder", "");
            PdfA3AttachmentsExtFilter = e.GetString("pdfa-zugferd-att-filter", "");
            PdfA3AttachmentsExtFilterEnabled = e.GetBool("pdfa-zugferd-att-filter-enabled", false);
            // This value is not read from or written to XML, so after loading it is always true.
            PdfA3AttachmentsFolderSilent = true;
            PdfA3AttachmentsDelete1 = e.GetBool("pdfa-zugferd-att-delete1", false);
            PdfA3AttachmentsDelete2 = e.GetBool("pdfa-zugferd-att-delete2", false);
            PdfA3AttachmentsFiles = e.GetString("pdfa-zugferd-att-files", "");
            PdfA3Zip = e.GetBool("pdfa-zugferd-zip", false);
            PdfA3ZipFileName = e.GetString("pdfa-zugferd-zip-filename", "");
            PdfA3ZipNoUseFolder = e.GetBool("pdfa-zugferd-no-folderinfo", false);
            // Used as the fallback when the key is missing, and the constructor sets the same
            // value.
            PdfAZugferdLevel = e.GetString("pdfa-zugferd-level", "BASIC");
            DeleteOldArchiveFiles = e.GetBool("delete-old-archive-files", false);
            DeleteOldArchiveFilesDays = e.GetInt32("delete-old-archive-files-days", 30);
            // Out-of-range values fall back to 30, e.g. 0 or 5000 -> 30.
            // ProcessDeleteOldArchiveFiles checks the same 1..3650 range.
            if(DeleteOldArchiveFilesDays<1 || DeleteOldArchiveFilesDays>3650)
            {
                DeleteOldArchiveFilesDays = 30;
            }
            // XML and PDF processing exclude each other, and XML wins. Start then builds the
            // filter "xml;" only.
            if (ProcessXmlFiles && ProcessPdfFiles)
            {
                ProcessPdfFiles = false;
            }
            // The actions element is optional. Without it, Actions keeps whatever it already
            // holds.
            if (el["actions"] != null)
            {
                // The collection is filled in place rather than replaced, so the ActionCollection
                // created by the constructor remains the one used.
                Actions.ReadFromXml(el["actions"]);
            }
        }

        /// <summary>
        /// Writes the same keys that ReadFromXml reads, so a write followed by a read restores the
        /// same values, apart from the adjustments ReadFromXml makes to the day count and the file
        /// types.
        /// </summary>
        public override void WriteToXml(System.Xml.XmlWriter writer, bool writeElement)
        {
            // When writeElement is false, an empty element name is passed to ElementRW.
            using (ElementRW e = new ElementRW(writer, writeElement ? "folder" : ""))
            {
                e.WriteString("folderpath", FolderPath);
                e.WriteString("errorfolder", ErrorFolder);
                e.WriteString("archivefolder", ArchiveFolder);
                e.WriteString("general-output-folder", GeneralOutputFolder);
                e.WriteBool("enable-general-output-folder", EnableGeneralOutput);
                e.WriteBool("enabled", Enabled);
                e.WriteString("name", Name);
                e.WriteBool("enablearchive", EnableArchive);
                e.WriteInt32("aftererror", (int)ErrorAction);
                e.WriteString("nrcopies-prefix", NrCopiesPrefix);
                e.WriteBool("processsubfolders", ProcessSubfolders);
                e.WriteBool("deletebatchpages", DeleteBatchPages);
                e.WriteBool("xmlfiles", ProcessXmlFiles);
                e.WriteBool("pdffiles", ProcessPdfFiles);
                e.WriteBool("stopfirsterror", StopOnFirstError);
                e.WriteBool("send-error-email", SendErrorEmail);
                e.WriteString("email-body", EmailBody);
                e.WriteBool("attach-error-file", AttachErrorFile);
                e.WriteBool("attach-error-log", AttachErrorLog);
                e.WriteBool("attach-error-xml", AttachErrorXml);
                e.WriteString("email-subject", EmailSubject);
                e.WriteString("email-from", EmailFrom);
                e.WriteString("email-to", EmailTo);
                e.WriteInt32("pdfa-level", PdfALevel);
                e.WriteBool("pdfa-convert-image-if-fail", PdfAConvertToImageIfFail);
                e.WriteInt32("pdfa-image-res", PdfAImageRes);                
                e.WriteBool("pdfa-zugferd", PdfAZugferd);
                e.WriteString("pdfa-zugferd-file", PdfAZugferdXML);
                e.WriteBool("pdfa-zugferd-delete", PdfAZugferdDelete);
                e.WriteBool("pdfa-zugferd-att", PdfA3AttachmentsEnable);
                e.WriteInt32("pdfa-zugferd-select-type", PdfA3AttachmentsSelectType);
                e.WriteString("pdfa-zugferd-att-folder", PdfA3AttachmentsFolder);
                e.WriteString("pdfa-zugferd-att-filter", PdfA3AttachmentsExtFilter);
                e.WriteBool("pdfa-zugferd-att-filter-enabled", PdfA3AttachmentsExtFilterEnabled);
                e.WriteBool("pdfa-zugferd-att-delete1", PdfA3AttachmentsDelete1);
                e.WriteBool("pdfa-zugferd-att-delete2", PdfA3AttachmentsDelete2);
                e.WriteString("pdfa-zugferd-att-files", PdfA3AttachmentsFiles);
                e.WriteBool("pdfa-zugferd-zip", PdfA3Zip);
                e.WriteString("pdfa-zugferd-zip-filename", PdfA3ZipFileName);
                e.WriteBool("pdfa-zugferd-no-folderinfo", PdfA3ZipNoUseFolder);                
                e.WriteString("pdfa-zugferd-level", PdfAZugferdLevel);
                e.WriteBool("delete-old-archive-files", DeleteOldArchiveFiles);
                e.WriteInt32("delete-old-archive-files-days", DeleteOldArchiveFilesDays);
                // The actions are written inside the using block, before e is disposed, under the
                // same "actions" name that ReadFromXml looks up.
                Actions.WriteToXml(writer, "actions");               
            }
        }

        /// <summary>
        /// Tells the UI of every action named exactly "Stationery" to reload its stationery list.
        /// The name test is an ordinal, case-sensitive comparison, and other actions are left
        /// alone.
        /// </summary>
        public void ReadStationeries()
        {
            foreach (IAction a in this.Actions)
            {
                if(a.Name == "Stationery")
                {
                    // FullUI is called by reflection because its concrete type is not known here.
                    // InvokeMember throws MissingMethodException if the UI has no public instance
                    // ReloadStationeries, and the exception is not caught.
                    a.FullUI.GetType().InvokeMember(
                                    "ReloadStationeries",
                                    System.Reflection.BindingFlags.InvokeMethod |
                                    System.Reflection.BindingFlags.Public |
                                    System.Reflection.BindingFlags.Instance,
                                    null,
                                    a.FullUI,
                                    new object[] { }
                                );
                }
            }
        }

        /// <summary>
        /// Supplied to the e-mail templates as FOLDER_NAME.
        /// </summary>
        public string Name { get; set; }
        public bool Enabled { get; set; }

        /// <summary>
        /// The watched folder. It is also the base folder passed to ChangeFolderOfFile when a
        /// file's path is mapped into the output, archive or error folder, and it is supplied to
        /// e-mails as FOLDER_PATH.
        /// </summary>
        public string FolderPath { get; set; }
        public string ErrorFolder { get; set; }
        public string ArchiveFolder { get; set; }
        public string GeneralOutputFolder { get; set; }
        public bool EnableGeneralOutput { get; set; }
        public bool ProcessSubfolders { get; set; }

        /// <summary>
        /// Read only when processing fails: MoveToFolder copies the file to ErrorFolder with a log
        /// and may send e-mail; any other value leaves only the deletion of the inputs.
        /// </summary>
        public AfterFileProcessed ErrorAction { get; set; }
        /// <summary>
        /// Null until set from outside. ProcessFile dereferences it for PDF extraction, repair,
        /// batch creation and stationeries, and PostAction reads its Config for SMTP settings.
        /// </summary>
        public Application Application { get; set; }
        public bool DeleteBatchPages { get; set; }
        public bool ProcessXmlFiles { get; set; }
        public bool ProcessPdfFiles { get; set; }
        /// <summary>
        /// Used only when a file carries no batch XML; the enabled actions are then written into a
        /// batch/group document.
        /// </summary>
        public ActionCollection Actions { get; set; }
        public bool SendErrorEmail { get; set; }
        public string EmailBody { get; set; }
        public bool AttachErrorFile { get; set; }
        public bool AttachErrorLog { get; set; }
        public bool AttachErrorXml { get; set; }
        public string EmailSubject { get; set; }
        public string EmailFrom { get; set; }
        public string EmailTo { get; set; }
        public bool StopOnFirstError { get; set; }
        public int PdfALevel { get; set; }
        public bool PdfAConvertToImageIfFail { get; set; }
        public int PdfAImageRes { get; set; }
        public bool PdfAZugferd { get; set; }
        public bool PdfASelectZugferd { get; set; }
        public string PdfAZugferdXML { get; set; }
        public bool PdfAZugferdDelete { get; set; }
        public bool PdfA3AttachmentsEnable { get; set; }
        public int PdfA3AttachmentsSelectType { get; set; }
        public string PdfA3AttachmentsFolder { get; set; }
        public string PdfA3AttachmentsExtFilter { get; set; }
        public bool PdfA3AttachmentsExtFilterEnabled { get; set; }
        public bool PdfA3AttachmentsFolderSilent { get; set; }
        public bool PdfA3AttachmentsDelete1 { get; set; }
        public bool PdfA3AttachmentsDelete2 { get; set; }
        public string PdfA3AttachmentsFiles { get; set; }
        public bool PdfA3Zip { get; set; }
        public string PdfA3ZipFileName { get; set; }
        public bool PdfA3ZipNoUseFolder { get; set; }
        public string PdfAZugferdLevel { get; set; }
        public bool EnableArchive { get; set; }
        /// <summary>
        /// Searched for in file names by ExtractNrCopies without regard to case; an empty prefix
        /// turns the copy count off, giving 1.
        /// </summary>
        public string NrCopiesPrefix { get; set; }
        public bool DeleteOldArchiveFiles { get; set; }
        /// <summary>
        /// Kept within 1..3650 by ReadFromXml and checked against that range again before any
        /// archive file is deleted.
        /// </summary>
        public int DeleteOldArchiveFilesDays { get; set; }

        /// <summary>
        /// PdfALevel and PdfAImageRes are not set here and keep the int default 0, so PDF/A is off
        /// until settings are loaded or set. The e-mail strings stay null, which
        /// ShouldAndCanSendEmail treats like empty.
        /// </summary>
        public renteBexFolder()
        {
            NrCopiesPrefix = "nrcopies_";
            Enabled = true;
            ErrorFolder = ArchiveFolder = FolderPath = "";
            GeneralOutputFolder = "";
            Application = null;
            EnableGeneralOutput = false;
            GeneralOutputFolder = "";
            EnableArchive = false;
            // Matches the fallback of 1 that ReadFromXml uses for "aftererror".
            ErrorAction = AfterFileProcessed.MoveToFolder;
            ProcessSubfolders = false;
            DeleteBatchPages = true;
            ProcessXmlFiles = false;
            ProcessPdfFiles = true;
            StopOnFirstError = true;
            Actions = new ActionCollection(false);
            PdfAZugferd = false;
            PdfAZugferdXML = "";
            PdfAZugferdDelete = false;
            PdfA3AttachmentsEnable = false;
            PdfA3AttachmentsSelectType = 1;
            PdfA3AttachmentsFolder = "";
            PdfA3AttachmentsExtFilter = "";
            PdfA3AttachmentsExtFilterEnabled = false;
            PdfA3AttachmentsFolderSilent = true;
            PdfA3AttachmentsDelete1 = false;
            PdfA3AttachmentsDelete2 = false;
            PdfA3AttachmentsFiles = "";
            PdfA3Zip = false;
            PdfA3ZipFileName = "";
            PdfA3ZipNoUseFolder = false;
            DeleteOldArchiveFiles = false;
            DeleteOldArchiveFilesDays = 30;
            PdfAZugferdLevel = "BASIC";
        }

        /// <summary>
        /// Returns the number of digits directly after NrCopiesPrefix, matched case-insensitively,
        /// within 1..200. Otherwise it returns 1. Example: "doc_nrcopies_12b" -&gt; "12" -&gt; 12;
        /// "doc_nrcopies_250" -&gt; 1. With no digits after the prefix, Int32.Parse throws and the
        /// catch returns 1. A null or empty prefix also returns 1.
        /// </summary>
        public int ExtractNrCopies(string filePath)
        {
            try
            {
                if (string.IsNullOrEmpty(NrCopiesPrefix))
                {
                    return 1;
                }
                
                // A null filePath makes GetFileNameWithoutExtension return null, and ToLower then
                // throws; the catch turns this into 1.
                string fileName = Path.GetFileNameWithoutExtension(filePath).ToLower();
                int index = fileName.IndexOf(NrCopiesPrefix.ToLower());
                if (index < 0) return 1;
                fileName = fileName.Substring(index+NrCopiesPrefix.Length);
                string nrCopiesText = "";
                int p = 0;
                while(p < fileName.Length && Char.IsDigit(fileName[p]))
                {
                    nrCopiesText += fileName[p].ToString();
                    p++;
                }
                // A digit run too long for an int, e.g. "nrcopies_99999999999", makes Parse throw
                // OverflowException, which the catch turns into 1.
                int nrCopies = Int32.Parse(nrCopiesText);
                if (nrCopies >= 1 && nrCopies <= 200) return nrCopies;                
                return 1;
            }
            catch
            {
                return 1;
            }
        }

        /// <summary>
        /// Builds and starts the watcher from the current settings, so later changes to FolderPath,
        /// ProcessSubfolders or the file-type flags take effect only after Stop and Start.
        /// </summary>
        public void Start()
        {
            // Calling Start repeatedly does nothing, because IsStarted only tests whether fs is
            // set.
            if (IsStarted) return;

            fs = new FSFolder();
            fs.MaxFilesToRead = 1000;
            fs.TrackingType = TrackingType.Interval;
            fs.FolderPath = FolderPath;
            fs.Subfolders = ProcessSubfolders;
            // The filter is a list separated by semicolons: PDF alone gives "pdf;". If both flags
            // are false, the filter stays empty.
            fs.Filter = "";
            if (ProcessPdfFiles) fs.Filter += "pdf;";
            if (ProcessXmlFiles) fs.Filter += "xml;";
            // Each Start creates a new queue, so files queued before an earlier Stop are not
            // carried over.
            fs.Queue = new FSFileQueue();

            // Tracking starts last, after the path, filter and queue are all set.
            fs.StartTracking();
        }

        /// <summary>
        /// Does nothing when the folder is already stopped.
        /// </summary>
        public void Stop()
        {
            if (!IsStarted) return;
            try
            {
                fs.StopTracking();
            }
            finally
            {
                // fs is cleared even if StopTracking throws, so IsStarted turns false and Start
                // can run again.
                fs = null;
            }
        }

        public bool IsStarted { get { return fs != null; } }

        /// <summary>
        /// Returns null in four cases: the folder is disabled, it is stopped, the queue is empty,
        /// or an exception is thrown. A disabled folder does not dequeue, so its files stay in the
        /// queue.
        /// </summary>
        public string GetNextFile()
        {
            try
            {
                if (!Enabled) return null;
                // The field is read once into a local variable, so a Stop that clears fs after the
                // null check cannot cause a null dereference here.
                FSFolder _fs = fs;
                if (_fs == null) return null;
                FSFile f = _fs.Queue.Dequeue();
                if (f == null) return null;
                return f.FilePath;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns 0 in the same cases as GetNextFile, and also when the queue itself is null.
        /// </summary>
        public int GetTotalFilesInQueue()
        {
            try
            {
                if (!Enabled) return 0;
                // The local copy serves the same purpose as in GetNextFile. Any failure reports an
                // empty queue.
                FSFolder _fs = fs;
                if (_fs == null) return 0;
                if (_fs.Queue == null) return 0;
                return _fs.Queue.SafeCount;
            }
            catch
            {
                return 0;
            }
            
        }

        //Copies the file to the output, archive or error folder and deletes the processed files.
        private void PostAction(string filePath, string xmlFile, bool ok, IList<ActionException> errors, string xml, string origFile, out string archPath, out string errPath, out string generalOutPath)
        {
            // All three out values start as "", so any branch not taken reports an empty path to
            // ProcessFile's log.
            errPath = archPath = "";
            generalOutPath = "";

            // General output is written only on success and only if the folder already exists. It
            // receives the processed filePath, while the archive receives origFile, the untouched
            // copy. generalOutPath stays "" if the copy fails.
            if (FileName.SafeFolderExists(GeneralOutputFolder) && EnableGeneralOutput && ok)
            {
                string generalOutputFolder = GeneralOutputFolder;
                // This creation call follows the existence check in the condition above, so the
                // folder normally exists already.
                FileName.SafeCreateFolder(generalOutputFolder);
                // The processed file's path is mapped from FolderPath into the output folder.
                string generalOutFilePath = FileName.ChangeFolderOfFile(filePath, FolderPath, generalOutputFolder);
                generalOutFilePath = FileName.GetUniquePath(generalOutFilePath);

                if(FileName.SafeCopyFile(filePath, generalOutFilePath, true))
                {
                    generalOutPath = generalOutFilePath;
                }                
            }

            // Archiving happens only on success. The original file from before processing is
            // archived, while the error branch below copies the processed file.
            if (ok)
            {
                if (EnableArchive)
                {
                    string arch = ArchiveFolder;
                    FileName.SafeCreateFolder(arch);
                    string arcFilePath = FileName.ChangeFolderOfFile(filePath, FolderPath, arch);
                    arcFilePath = FileName.GetUniquePath(arcFilePath);
                    // archPath is reported even if the copy below fails.
                    archPath = arcFilePath;
                    FileName.SafeCopyFile(origFile, arcFilePath, true);
                    if (!String.IsNullOrEmpty(xml))
                    {
                        try
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.LoadXml(xml);
                            // The batch XML is saved beside the archived file, e.g. arch\a.pdf ->
                            // arch\a.xml. Unparsable XML is ignored so archiving continues.
                            doc.Save(Path.ChangeExtension(arcFilePath, ".xml"));
                        }
                        catch
                        {
                        }
                    }
                }
            }
            else if (ErrorAction == AfterFileProcessed.MoveToFolder)
            {
                string err = ErrorFolder;
                // The error folder is created on demand, unlike the general output folder, which
                // must already exist.
                FileName.SafeCreateFolder(err);
                string erroFilePath = FileName.ChangeFolderOfFile(filePath, FolderPath, err);
                erroFilePath = FileName.GetUniquePath(erroFilePath);
                // errPath is set below whether or not this copy succeeds.
                FileName.SafeCopyFile(filePath, erroFilePath, true);
                errPath = erroFilePath;
                if (!String.IsNullOrEmpty(xml))
                {
                    try
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.LoadXml(xml);
                        // Stored beside the error copy, e.g. err\a.pdf -> err\a.xml. Unparsable
                        // XML is skipped, and the log is still written.
                        doc.Save(Path.ChangeExtension(erroFilePath, ".xml"));
                    }
                    catch
                    { 
                    }
                }

                int index = 1;
                // The log sits beside the error copy, e.g. err\a.pdf -> err\a.log. The file is
                // overwritten, and index numbers the entries from 1.
                string logFileName = Path.ChangeExtension(erroFilePath, ".log");
                using (StreamWriter log = new StreamWriter(logFileName, false))
                {
                    log.WriteLine("Failed to process file: {0}", filePath);
                    log.WriteLine("Errors: ");
                    log.WriteLine("--------------------------------------");

                    // The same header and errors also go to the application log, one entry per
                    // ActionException, so both records show the failure.
                    Log.Error(new renteBexLogEntry { Format = "Errors: " });

                    foreach (ActionException ex in errors)
                    {
                        log.WriteLine("Error {0}:", index++);
                        // Each entry is numbered, e.g. two errors give "Error 1:" and "Error 2:",
                        // and index is then 3 for any e-mail failure entry below.
                        string exMessage = Utils.GetExceptionMessage(ex);
                        
                        log.WriteLine(exMessage);
                        Log.Error(new renteBexLogEntry()
                        {
                            Exception = ex,
                            Format = "Error",
                        });
                    }
                }

                // E-mail is sent only for files moved to the error folder, and only when SMTP
                // server, sender and recipients are set.
                if (ShouldAndCanSendEmail())
                {
                    try
                    {
                        // Only errors that carry an action name are listed, so errors without a
                        // name add nothing to ACTION.
                        string actionsString = "";
                        foreach (ActionException e in errors)
                        {
                            if (!String.IsNullOrEmpty(e.ActionName))
                            {
                                actionsString += e.ActionName + ",";
                            }
                        }
                        // The trailing comma is removed, e.g. "Stamp,PdfA," -> "Stamp,PdfA".
                        actionsString = actionsString.Trim(new char[] { ',' });

                        // The variables are filled in before Solve runs, so both the subject and
                        // the body can refer to folder, file and error-path values.
                        NETCommon.Variables.VariableSolver varSolver = new NETCommon.Variables.VariableSolver(true);
                        varSolver["FOLDER_NAME"] = Name;
                        varSolver["FOLDER_PATH"] = FolderPath;
                        varSolver["FILENAME"] = Path.GetFileName(filePath);
                        varSolver["FILEPATH"] = filePath;
                        varSolver["ERROR_PATH"] = erroFilePath;
                        varSolver["ACTION"] = actionsString;
                        string solvedEmailSubject = varSolver.Solve(EmailSubject);
                        string solvedEmailBody = varSolver.Solve(EmailBody);

                        // Each part is added exactly as written. An empty part, e.g. from a
                        // trailing ';', makes Add throw, and the outer catch logs a failed send.
                        string[] recipients = EmailTo.Split(';');
                        using (System.Net.Mail.MailMessage mm = new System.Net.Mail.MailMessage())
                        {
                            // An invalid sender address throws here, before any attachment is
                            // opened, and ends in the same failure log entry.
                            mm.From = new System.Net.Mail.MailAddress(EmailFrom);
                            foreach (string recipient in recipients)
                            {
                                mm.To.Add(recipient);
                            }

                            mm.Subject = solvedEmailSubject;
                            mm.Body = solvedEmailBody;

                            // These are declared outside the try so the finally block can dispose
                            // them whether the send succeeds or fails.
                            StreamWriter streamWriter = null;
                            MemoryStream stream = null;

                            List<System.Net.Mail.Attachment> attachments = new List<System.Net.Mail.Attachment>();
                            try
                            {
                                // The attachment is the processed file in the input folder, not
                                // the error copy. It is still on disk, because the inputs are
                                // deleted only at the end of PostAction.
                                if (AttachErrorFile)
                                {
                                    System.Net.Mail.Attachment a = new System.Net.Mail.Attachment(filePath);
                                    attachments.Add(a);
                                }
                                if (AttachErrorLog)
                                {
                                    // The log was closed when its using block ended, so it can be
                                    // opened here as an attachment.
                                    System.Net.Mail.Attachment a = new System.Net.Mail.Attachment(logFileName);
                                    attachments.Add(a);
                                }
                                // The XML is attached from memory as "actions.xml", not from the
                                // .xml file saved in the error folder.
                                if (AttachErrorXml && !String.IsNullOrEmpty(xml))
                                {
                                    
                                    stream = new MemoryStream();
                                    streamWriter = new StreamWriter(stream);
                                    streamWriter.Write(xml);
                                    streamWriter.Flush();
                                    // The stream is rewound so the attachment reads the XML from
                                    // its first byte.
                                    stream.Seek(0, SeekOrigin.Begin);
                                    System.Net.Mail.Attachment a = new System.Net.Mail.Attachment(stream, "actions.xml");
                                    attachments.Add(a);
                                }
                                foreach (System.Net.Mail.Attachment a in attachments)
                                {
                                    mm.Attachments.Add(a);
                                }

                                // The server and port come from the application config.
                                // Credentials are set only when a user name is configured, and
                                // Send blocks until the message is handed over or an exception is
                                // thrown.
                                System.Net.Mail.SmtpClient sc = new System.Net.Mail.SmtpClient(Application.Config.SmtpServer, Application.Config.SmtpPort);
                                if (!string.IsNullOrEmpty(Application.Config.SmtpUser))
                                {
                                    sc.Credentials = new NetworkCredential(Application.Config.SmtpUser, Application.Config.SmtpPassword);
                                }
                                sc.Send(mm);
                            }
                            finally
                            {                                
                                // Disposing the attachments releases the handles on the error file
                                // and the log, so the deletions at the end of PostAction can
                                // succeed.
                                foreach (System.Net.Mail.Attachment a in attachments)
                                {
                                    // Each dispose has its own try, so one failure does not stop
                                    // the remaining attachments from being released.
                                    try { a.Dispose(); }
                                    catch { } 
                                }
                                try { if (streamWriter != null) streamWriter.Dispose(); } catch { }
                                try { if (stream != null) { try { stream.Close(); } catch { } stream.Dispose(); } } catch { }
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        // The log is opened for appending, so the error entries written above
                        // stay, and this entry continues their numbering.
                        using (StreamWriter log = new StreamWriter(logFileName, true))
                        {
                            log.WriteLine("Error {0}(exception): Failed to send e-mail." + Utils.GetExceptionMessage(ex), index++);

                            Log.Error(new renteBexLogEntry()
                            {
                                Exception=ex,
                                Format = "Failed to send e-mail.",
                            });
                        }
                    }
                }
            }

            // Both inputs are deleted whatever the outcome; the archive, output and error copies
            // have been made above.
            FileName.SafeDeleteFile(xmlFile);
            // For an XML job xmlFile is the .xml and filePath the matching .pdf, so both are
            // deleted. For a PDF job xmlFile is "".
            FileName.SafeDeleteFile(filePath);
        }

        /// <summary>
        /// Returns true only when the SMTP server, the sender and the recipient list are all
        /// non-empty; null counts as empty.
        /// </summary>
        private bool ShouldAndCanSendEmail()
        {
            // Only the SMTP server is required. User and password are optional, and credentials
            // are set only when a user is present.
            string[] essentialValues = new string[] { Application.Config.SmtpServer };
            foreach (string s in essentialValues)
            {
                if (String.IsNullOrEmpty(s)) return false;
            }

            if (String.IsNullOrEmpty(EmailFrom)) return false;
            else if (String.IsNullOrEmpty(EmailTo)) return false;
            else return true;
        }

        /// <summary>
        /// Any parse or build failure becomes null, which ProcessFile reports as
        /// strFailedToCreateBatchFromXml.
        /// </summary>
        private Batch CreateBatch(string xml)
        {
            try
            {
                // Application must be set; with a null Application the exception is caught here
                // too and also yields null.
                return Application.CreateBatchFromXml(xml);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The result of the copy is not checked, so the temporary path is returned even when
        /// nothing was copied.
        /// </summary>
        private static string CreateTmpCopy(string filePath)
        {
            string tmpFile = FileName.GetTempFile("pdf");
            FileName.SafeCopyFile(filePath, tmpFile, true);
            return tmpFile;

        }

        /// <summary>
        /// The page range is inclusive, e.g. 1..2 -&gt; pages {1, 2}. The pages are read from a
        /// temporary copy and written back over filePath, and the temporary copy is always deleted.
        /// Any exception returns false.
        /// </summary>
        internal static bool DeleteBatchPagesFromFile(string filePath, int startPage, int endPage)
        {
            try
            {
                string tmpCopy = CreateTmpCopy(filePath);
                try
                {
                    List<int> pages = new List<int>();
                    // The list is built from startPage up to endPage inclusive, so an end below
                    // the start, e.g. 3..1, gives no pages, and 0..0 gives the single page 0.
                    for (int i = startPage; i <= endPage; i++)
                    {
                        pages.Add(i);
                    }
                    // The temporary copy is the source and filePath the destination, so filePath
                    // is replaced by the output of RemovePages.
                    return PdfNET.PdfDocument.RemovePages(tmpCopy, filePath, pages.ToArray());
                }
                finally
                {
                    FileName.SafeDeleteFile(tmpCopy);
                }
            }
            catch
            {
                return false;
            }
        }

        private string GetXmlFromFile(string filePath)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // Only the root element's outer XML is returned, so the declaration and anything
                // outside the root are dropped.
                doc.Load(filePath);
                // Unreadable or malformed XML returns null, which is then handled like a file
                // without batch XML.
                return doc.DocumentElement.OuterXml;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Runs one file and returns true on success. Exceptions are not caught here: the finally
        /// block below removes the temporary copy, but PostAction is then skipped, so the inputs
        /// stay where they are.
        /// </summary>
        public bool ProcessFile(string filePath)
        {            
            bool ok = false;
            // The extension is lower-cased and its dot removed, so "A.XML" is treated as an XML
            // job.
            string extension = Path.GetExtension(filePath).ToLower().TrimStart(new char[] { '.' });
            bool isXML = (extension == "xml");
            string xmlFile = "";
            // A local copy, so the per-file changes below do not alter the folder's
            // DeleteBatchPages setting.
            bool deleteBatchPages = DeleteBatchPages;

            // For an XML job the PDF is expected beside it with the same name, e.g. in\a.xml ->
            // in\a.pdf. Batch pages are never deleted, because the batch comes from the XML file.
            if (isXML)
            {
                xmlFile = filePath;
                filePath = Path.ChangeExtension(filePath, ".pdf");
                deleteBatchPages = false;
            }

            //Keep a local copy of the original file for the archive.
            string localCopyOfFile = FileName.ChangeFolderOfFile(filePath, Path.GetTempPath().TrimEnd(new char[]{'\\'}));
            FileName.SafeCopyFile(filePath, localCopyOfFile, true);
                        
            Log.Information(new renteBexLogEntry { Format = "ProcessFile", FilePath = filePath });

            try
            {
                bool noBatchXml = false;
                List<ActionException> errors = new List<ActionException>();

                // Both stay 0 for XML jobs; for PDFs ExtractBatchFromPdf sets the page range where
                // it found the batch.
                int startBatchPage = 0, endBatchPage = 0;
                string xml;
                if(isXML)
                {                    
                    xml = GetXmlFromFile(xmlFile);
                }
                else
                {
                    xml = Application.ExtractBatchFromPdf(filePath, out startBatchPage, out endBatchPage);
                }                

                // There is no batch XML in the file, so a batch/group document is built from the
                // folder's enabled actions. Batch pages are not deleted because none were located.
                // noBatchXml stays true even when no action is enabled; xml is then emptied and
                // the later branch handles it.
                if (String.IsNullOrEmpty(xml))
                {
                    bool actionProvided = false;
                    deleteBatchPages = false;                    
                    if (Actions.Count > 0)
                    {
                        // The built document is <batch><group>, with each enabled action written
                        // inside as its own element.
                        XmlWriterSettings settings = new XmlWriterSettings();
                        settings.ConformanceLevel = ConformanceLevel.Document;
                        settings.Indent = true;
                        settings.OmitXmlDeclaration = true;
                        StringBuilder sb = new StringBuilder();
                        XmlWriter writer = XmlWriter.Create(sb, settings);

                        writer.WriteStartDocument();
                        writer.WriteStartElement("batch");
                        writer.WriteStartElement("group");
                        foreach (IAction action in Actions)
                        {                            
                            if (action.Enabled)
                            {                                
                                action.WriteToXml(writer,true);
                                actionProvided = true;
                            }
                        }

                        writer.WriteEndElement();
                        writer.WriteEndElement();
                        writer.WriteEndDocument();
                        writer.Flush();
                        // The writer is closed before sb is read, so all written content is in the
                        // string.
                        writer.Close();

                        xml = sb.ToString();
                    }

                    noBatchXml = true;
                    if (!actionProvided)
                    {
                        xml = "";
                    }
                }

                // Repair runs on every file before the batch is built, including files that end up
                // with no actions at all.
                Application.RepairPDF(filePath);
                if (!String.IsNullOrEmpty(xml))
                {
                    Batch batch = CreateBatch(xml);
                    if (batch != null)
                    {
                        //Remove the batch page(s) from the processed pdf document, before processing the file.
                        if (!deleteBatchPages || DeleteBatchPagesFromFile(filePath, startBatchPage, endBatchPage))
                        {                            
                            ActionContext context = new ActionContext();
                            context.IsBatch = true;
                            context.Stationeries = Application.Stationeries;
                            // Set to true when the batch was built from the folder's own actions
                            // and false when it came from XML in the file.
                            context.Props.WriteBool("EmailAddFileToAtt", noBatchXml);
                            context.StopOnFirstError = StopOnFirstError;
                            // Only the folder's PDF/A level is stored here; the conversion below
                            // uses pdfa_level, which a batch setting may override.
                            context.PdfANeededLevel = PdfALevel;
                            
                            // Example: "Invoice_NrCopies_3x.pdf" gives 3. A name without the
                            // prefix gives 1.
                            context.ContextData["NumCopies"] = ExtractNrCopies(filePath);

                            // When ProcessRefreshStationeries returns false, the file is stamped
                            // before the batch runs.
                            if (!Application.ProcessRefreshStationeries())
                            {
                                PdfNET.PdfDocument.Stamp(filePath);
                            }

                            //in order to apply PDF/A after the signature
                            bool pdfaConversionDone = true;
                            // A batch's own settings override the folder's PDF/A level, image
                            // fallback and resolution only where the matching *_defined flag is
                            // set. When batch.Settings is null, all three come from the folder.
                            int pdfa_level = batch.Settings != null && batch.Settings.PdfALevel_defined ? batch.Settings.PdfALevel : PdfALevel;
                            bool pdfa_convertImage = batch.Settings!=null && batch.Settings.PdfAConvertToImage_defined ? batch.Settings.PdfAConvertToImage : PdfAConvertToImageIfFail;
                            int pdfa_imageRes = batch.Settings != null && batch.Settings.PdfAConvertToImageRes_defined ? batch.Settings.PdfAConvertToImageRes : PdfAImageRes;


                            // Level 0 skips PDF/A entirely, and pdfaConversionDone stays true so
                            // the fallback after the run does nothing.
                            if ( pdfa_level > 0)
                            {
                                pdfaConversionDone = false;
                                // The handler sets pdfaConversionDone, so the fallback after
                                // batch.Run does not convert the file a second time. If the batch
                                // never raises AfterLastModifyEvent, the flag stays false and the
                                // fallback below does the conversion.
                                context.AfterLastModifyEvent += (object x, LastModifyActionEventArgs y) =>
                                {
                                    pdfaConversionDone = true;                                    
                                    List<string> Errors = new List<string>();
                                    // Only level 3 passes true. Any other positive level passes
                                    // false. ZUGFeRD processing runs only after a successful PDF/A
                                    // conversion, and its failure is added as a context error.
                                    y.Result = renteBexPDFA.DoPDFA(y.FilePath, pdfa_level == 3, Errors, pdfa_convertImage, pdfa_imageRes);
                                    if (!y.Result)
                                    {
                                        // The conversion messages are joined with CRLF under one
                                        // header, so a single ActionException carries all of them.
                                        context.Errors.Add(new ActionException("PDF/A conversion failed.\r\n" + String.Join("\r\n", Errors.ToArray())));
                                    }
                                    else
                                    {
                                        string error = "";
                                        // batch.Settings is passed as it is and may be null; the
                                        // error text returned is added as a context error.
                                        if (!Application.ZugferdServer(y.FilePath, this, batch.Settings, out error))
                                        {
                                            context.Errors.Add(new ActionException(error));
                                        }
                                    }                                    
                                };
                            }
                            // The batch modifies filePath in place, and the PDF/A handler above
                            // runs during this call if the event is raised.
                            batch.Run(filePath, context);

                            // This is the fallback for batches that raised no last-modify event.
                            // It has the same rules as the handler: convert, then apply ZUGFeRD
                            // only if the conversion succeeded.
                            if (!pdfaConversionDone && pdfa_level>0)
                            {                                
                                List<string> Errors = new List<string>();
                                if (!renteBexPDFA.DoPDFA(filePath, pdfa_level == 3, Errors, pdfa_convertImage, pdfa_imageRes))
                                {
                                    context.Errors.Add(new ActionException("PDF/A conversion failed.\r\n" + String.Join("\r\n", Errors.ToArray())));                                    
                                }
                                else
                                {
                                    string error = "";
                                    if (!Application.ZugferdServer(filePath, this, batch.Settings, out error))
                                    {
                                        context.Errors.Add(new ActionException(error));
                                    }
                                }
                            }

                            // Success means the context collected no errors; otherwise all context
                            // errors are passed to PostAction for the log and e-mail.
                            if (context.Errors.Count == 0)
                            {
                                ok = true;
                            }
                            else
                            {
                                errors.AddRange(context.Errors);
                            }
                        }
                        else
                        {
                            // Page removal failed, so no action runs and the file is treated as
                            // failed.
                            errors.Add(new ActionException(Resources.strFailedToDeleteBatchPages));
                        }
                    }
                    else
                    {
                        // CreateBatch returned null because the XML could not be turned into a
                        // batch.
                        errors.Add(new ActionException(Resources.strFailedToCreateBatchFromXml));
                    }
                }
                else
                {
                    if (noBatchXml)
                    {
                        errors.Add(new ActionException(Resources.strNoXMLActions));
                        // No actions counts as success even though a message is recorded. With ok
                        // true, PostAction does not write the errors list anywhere.
                        ok = true;
                        // Without a batch, the folder's own PDF/A settings are used directly and
                        // ZugferdServer receives null settings.
                        if(PdfALevel>0)
                        {
                            List<string> Errors = new List<string>();
                            if (!renteBexPDFA.DoPDFA(filePath, PdfALevel == 3, Errors, PdfAConvertToImageIfFail, PdfAImageRes))
                            {
                                // A failed conversion turns the earlier success into a failure, so
                                // PostAction moves the file to the error folder.
                                ok = false;
                                errors.Add(new ActionException("PDF/A conversion failed.\r\n" + String.Join("\r\n", Errors.ToArray())));
                            }
                            else
                            {
                                string error = "";
                                if (!Application.ZugferdServer(filePath, this, null, out error))
                                {
                                    ok = false;
                                    errors.Add(new ActionException(error));
                                }
                            }
                        }
                    }
                    else
                    {
                        errors.Add(new ActionException(Resources.strFailedToReadXMLfromPdf));
                    }
                }
                string archPath, errPath, generalOutPath;
                // Runs only after processing finished without an exception. It copies the file to
                // its output, archive or error folder and deletes the input file or files.
                PostAction(filePath, xmlFile, ok, errors, xml, localCopyOfFile, out archPath, out errPath, out generalOutPath);

                if (!ok)
                {
                    Log.Information(new renteBexLogEntry()
                    {
                        Format= "File was moved to",
                        FilePath = errPath,
                    });                    
                }
                else
                {
                    // The archive and output paths may be "" if archiving is off or the output
                    // folder did not exist; the log entry is still written.
                    if (EnableArchive)
                    {
                        Log.Information(new renteBexLogEntry()
                        {
                            Format = "The original file was moved to",
                            FilePath = archPath,
                        });
                    }
                    if (EnableGeneralOutput)
                    {
                        Log.Information(new renteBexLogEntry()
                        {
                            Format = "The processed file was moved to",
                            FilePath = generalOutPath,
                        });
                    }
                }
                // Logged in both cases before the finally block, which adds a blank line to
                // separate files.
                if (ok) Log.Information("Result: Success"); else Log.Information("Result: Fail");
            }
            finally
            {
                // The temporary original is removed whether processing succeeded, failed or threw.
                FileName.SafeDeleteFile(localCopyOfFile);
                Log.Information("");
            }

            // This runs after the finally block, so it is logged only when no exception escaped
            // processing.
            if(!ok && Application.Config.OnErrorStopService)
            {
                // This branch only writes a log line; no stop is made here.
                Log.Information("Service will stop because of processing error!");                
            }

            return ok;
        }

        /// <summary>
        /// When both dates are equal, d2 is returned.
        /// </summary>
        internal static DateTime Max(DateTime d1, DateTime d2)
        {
            if (d1 > d2) return d1;
            else return d2;
        }

        /// <summary>
        /// A file counts as old by the later of its creation and last-write times. Example: with 30
        /// days, a file last written 31 days ago is deleted. Only files directly in ArchiveFolder
        /// are checked. A failure on one file skips that file, and a failure of the whole scan is
        /// ignored.
        /// </summary>
        internal void ProcessDeleteOldArchiveFiles()
        {
            try
            {
                if (!DeleteOldArchiveFiles) return;
                // The range is checked again because the property can be set after loading,
                // bypassing the correction in ReadFromXml.
                if (DeleteOldArchiveFilesDays < 1 || DeleteOldArchiveFilesDays > 3650) return;
                if (!EnableArchive) return;
                if (!FileName.SafeFolderExists(ArchiveFolder)) return;
                string[] files = System.IO.Directory.GetFiles(ArchiveFolder);
                foreach (string file in files)
                {
                    try
                    {
                        FileInfo fi = new FileInfo(file);
                        DateTime d = Max(fi.CreationTime, fi.LastWriteTime);
                        // Local times are compared with fractional days, e.g. with 30 days a file
                        // 30.5 days old is deleted, while one exactly 30.0 days old is kept.
                        double diffInDays = (DateTime.Now - d).TotalDays;
                        if (diffInDays > DeleteOldArchiveFilesDays)
                        {
                            // A file that cannot be deleted, e.g. because it is locked, throws
                            // here; the catch skips it and moves on to the next file.
                            fi.Delete();
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

    }

    /// <summary>
    /// What a hot folder does with a file whose processing failed (XML "aftererror").
    /// </summary>
    public enum AfterFileProcessed
    {
        /// <summary>
        /// Makes no error copy, log or e-mail; PostAction only deletes the failed input files.
        /// </summary>
        Delete,
        /// <summary>
        /// Copies the failed file to ErrorFolder with a .log, the batch XML if it parses, and an
        /// e-mail if one is configured.
        /// </summary>
        MoveToFolder
    }
}
