/*
 * Holds every setting of one document-processing template and stores it as a .pmdx file in a
 * folder shared by all users. Save builds one XML document through SaveXml and writes it into a
 * zip archive together with each layout's prototype PDF bytes. Load reads either that zip or a
 * bare XML file back through LoadXml, retrying when the file cannot be read. Import turns a legacy
 * zip of separate parts into this model through SetXml and then saves it in the current format.
 * The field list, the default layout and the named layouts share field names, so AddField,
 * DeleteField and RenameField update all of them together.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Media;
using System.Globalization;
using PDFmdxCore.Properties;
using System.Linq;
using Microsoft.Win32;
using System.IO.Compression;
using System.Windows.Forms;
using System.Threading;

namespace PDFmdx
{
    /// <summary>
    /// Owns one flat list of fields, one default layout and any number of named layouts, each
    /// layout holding one area per field. Nearly every setting is a plain field with a get/set
    /// property and no validation, so ranges are enforced only by the parsing code in LoadXml and
    /// SetXml, or not at all.
    /// </summary>
    public class BrimelorTemplate
    {
        /// <summary>
        /// Returns the barcodeData field itself; SaveXml writes it under a "barcodes" child
        /// element, and LoadXml refills it only when that element exists, so a template without one
        /// keeps whatever barcodes were already loaded.
        /// </summary>
        public BarcodeData GetBarcodeData()
        {
            return barcodeData;
        }

        /// <summary>
        /// Barcode settings, serialised as the "barcodes" child element; Clear empties its Barcodes
        /// list rather than replacing the object.
        /// </summary>
        BarcodeData barcodeData = new BarcodeData();
        /// <summary>
        /// Export settings, read from and written to attributes of the root element itself; Clear
        /// replaces this object instead of resetting it.
        /// </summary>
        PDFExport pdfExport = new PDFExport();
        /// <summary>
        /// Column name to value pairs; dictionary keys are unique, so when the XML repeats a name
        /// the later value overwrites the earlier one. LoadXml and SetXml both clear it before
        /// refilling.
        /// </summary>
        Dictionary<string, string> columnsValues = new Dictionary<string, string>();
        /// <summary>
        /// E-mail settings, stored as the "e-mail" child element; a legacy import fills them from
        /// the optional .etx and .ebx parts instead.
        /// </summary>
        EmailSettings emailSettings = new EmailSettings();

        /// <summary>
        /// Empty only until the constructor runs, which reads both formats from the registry; Save
        /// writes them back, so the formats of the last saved template become the starting formats
        /// of every new instance for that user.
        /// </summary>
        string dateFormat = "";
        string timeFormat = "";

        /// <summary>
        /// Field initialisers have already run when this body starts, so DefaultSeparators
        /// overrides the zero separator defaults and the registry values override the empty format
        /// strings.
        /// </summary>
        public BrimelorTemplate()
        {
            DefaultSeparators();

            // CreateSubKey opens the key when it exists and creates it otherwise, so the reads
            // below also work on a first run; the key lives under the current user, not the
            // machine.
            using (RegistryKey rkey = Registry.CurrentUser.CreateSubKey("Software\\PDFmdx"))
            {
                // The second argument is returned when the value is missing, and ToString turns
                // the returned object into a string; a value of another registry type is converted
                // the same way.
                dateFormat = rkey.GetValue("date-format", "yyyy_mm_dd").ToString();
                timeFormat = rkey.GetValue("time-format", "hh_mm_ss").ToString();
            }
        }

        /// <summary>
        /// The setter lets a caller swap in another export object; Clear also replaces it, so a
        /// reference taken before Clear keeps pointing at the old object.
        /// </summary>
        public PDFExport Exports
        {
            get { return pdfExport; }
            set { pdfExport = value; }
        }

        /// <summary>
        /// Read-only reference; callers add and remove entries directly on the returned dictionary.
        /// </summary>
        public Dictionary<string, string> ColumnsValues
        {
            get { return columnsValues; }
        }

        public EmailSettings EmailSettings
        {
            get { return emailSettings; }
        }

        public string DateFormat
        {
            get { return dateFormat; }
            set { dateFormat = value; }
        }

        public string TimeFormat
        {
            get { return timeFormat; }
            set { timeFormat = value; }
        }

        /// <summary>
        /// The default layout is created once and never replaced: Clear and LoadXml clear the named
        /// layouts but only refill this one from a "default-layout" element when one is present.
        /// </summary>
        BrimelorLayout defaultLayout = new BrimelorLayout("<DEFAULT>");
        public BrimelorLayout DefaultLayout
        {
            get { return defaultLayout; }
        }

        /// <summary>
        /// Named layouts; AddField, DeleteField and RenameField walk this list so that each
        /// layout's areas follow the field list.
        /// </summary>
        List<BrimelorLayout> layouts = new List<BrimelorLayout>();
        public List<BrimelorLayout> Layouts
        {
            get { return layouts; }
        }

        /// <summary>
        /// Root of the condition tree; the property has no setter, so loaders clear this node and
        /// add children to it rather than replacing it.
        /// </summary>
        BrimelorCondition condition = new BrimelorCondition(false, "", "Root", "", "", "", false, "", false, 2);
        public BrimelorCondition Condition
        {
            get { return condition; }
        }

        bool enableFilters = false;
        public bool EnableFilters
        {
            get { return enableFilters; }
            set { enableFilters = value; }
        }

        /// <summary>
        /// Root filter node, kept for the object's lifetime like the condition root; LoadXml clears
        /// it and refills it from a "filters" element.
        /// </summary>
        BrimelorFilter filter = new BrimelorFilter(false, "Root", "", "", 1, "", 0, true);
        public BrimelorFilter Filter
        {
            get { return filter; }
        }

        /// <summary>
        /// Unsaved-change flag: SetDirty sets it, and so does LoadXml when a layout's FromXml
        /// returns true; Save without a path, ResetDirty and Clear reset it.
        /// </summary>
        bool dirty = false;
        public bool IsDirty()
        {
            return dirty;
        }

        public void SetDirty()
        {
            dirty = true;
        }

        public void ResetDirty()
        {
            dirty = false;
        }

        /// <summary>
        /// Template name without folder or extension; every file method builds the path as
        /// GetFolder() + name + ".pmdx", and Delete and Clear set it to empty.
        /// </summary>
        string name = "";
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        bool skipGroup = false;
        public bool SkipGroup
        {
            get { return skipGroup; }
            set { skipGroup = value; }
        }

        bool skipSubGroup = false;
        public bool SkipSubGroup
        {
            get { return skipSubGroup; }
            set { skipSubGroup = value; }
        }

        bool skipSubSubGroup = false;
        public bool SkipSubSubGroup
        {
            get { return skipSubSubGroup; }
            set { skipSubSubGroup = value; }
        }

        bool keepInfo = false;
        public bool KeepInfo
        {
            get { return keepInfo; }
            set { keepInfo = value; }
        }

        bool keepDate = false;
        public bool KeepDate
        {
            get { return keepDate; }
            set { keepDate = value; }
        }

        bool overwrite = false;
        public bool Overwrite
        {
            get { return overwrite; }
            set { overwrite = value; }
        }

        /// <summary>
        /// A template converted to text shows only its name, and an unnamed template becomes an
        /// empty string.
        /// </summary>
        public override string ToString()
        {
            return name;
        }

        int ocrSettings = 0;
        public int OcrSettings
        {
            get { return ocrSettings; }
            set { ocrSettings = value; }
        }

        /// <summary>
        /// Default 1000; SaveXml writes it with invariant culture, and LoadXml keeps the current
        /// value when the attribute is missing.
        /// </summary>
        float tolerance = 1000;
        public float Tolerance
        {
            get { return tolerance; }
            set { tolerance = value; }
        }

        bool autorotate = false;
        public bool Autorotate
        {
            get { return autorotate; }
            set { autorotate = value; }
        }

        bool checkText = false;
        public bool CheckText
        {
            get { return checkText; }
            set { checkText = value; }
        }

        float minHeight = 0;
        public float MinHeight
        {
            get { return minHeight; }
            set { minHeight = value; }
        }

        /// <summary>
        /// Position index 0, 1 or 2, as produced by SetXml from legacy left/right text; SaveXml
        /// stores it as "template-horz-position".
        /// </summary>
        int horzPosition = 0;
        public int HorzPosition
        {
            get { return horzPosition; }
            set { horzPosition = value; }
        }

        /// <summary>
        /// Same 0 to 2 index scheme as HorzPosition, taken from top/bottom text on import and saved
        /// as "template-vert-position".
        /// </summary>
        int vertPosition = 0;
        public int VertPosition
        {
            get { return vertPosition; }
            set { vertPosition = value; }
        }

        bool useUnderlay = false;
        public bool UseUnderlay
        {
            get { return useUnderlay; }
            set { useUnderlay = value; }
        }

        /// <summary>
        /// Unlike most flags, LoadXml resets this and the other multi-stationery settings to their
        /// defaults when the attribute is missing, so they never carry over from a previously
        /// loaded template.
        /// </summary>
        bool multiStationery = false;
        public bool MultiStationery
        {
            get { return multiStationery; }
            set { multiStationery = value; }
        }

        string multiError = "";
        public string MultiError
        {
            get { return multiError; }
            set { multiError = value; }
        }

        bool multiIgnore = false;
        public bool MultiIgnore
        {
            get { return multiIgnore; }
            set { multiIgnore = value; }
        }

        /// <summary>
        /// The setter can replace the list, while LoadXml clears and refills whichever list is
        /// current at that time.
        /// </summary>
        List<MultiStationery> multiStationaries = new List<MultiStationery>();
        public List<MultiStationery> MultiStationaries
        {
            get { return multiStationaries; }
            set { multiStationaries = value; }
        }

        string underlayPath = "";
        public string UnderlayPath
        {
            get { return underlayPath; }
            set { underlayPath = value; }
        }

        bool useOverlay = false;
        public bool UseOverlay
        {
            get { return useOverlay; }
            set { useOverlay = value; }
        }

        string overlayPath = "";
        public string OverlayPath
        {
            get { return overlayPath; }
            set { overlayPath = value; }
        }

        int stationeryMethod = 0;
        public int StationeryMethod
        {
            get { return stationeryMethod; }
            set { stationeryMethod = value; }
        }

        /// <summary>
        /// Starts at 1; the legacy import's TryParse can set it to 0 when the attribute is present
        /// but not a number.
        /// </summary>
        int stationeryPages = 1;
        public int StationeryPages
        {
            get { return stationeryPages; }
            set { stationeryPages = value; }
        }

        bool signDocument = false;
        public bool SignDocument
        {
            get { return signDocument; }
            set { signDocument = value; }
        }

        string signProfile = "";
        public string SignProfile
        {
            get { return signProfile; }
            set { signProfile = value; }
        }

        /// <summary>
        /// Saved and loaded as a plain integer with int.Parse, so a non-numeric "pdfa" attribute
        /// makes a load attempt throw.
        /// </summary>
        int pdfa = 0;
        public int Pdfa
        {
            get { return pdfa; }
            set { pdfa = value; }
        }

        string metaTitle = "";
        public string MetaTitle
        {
            get { return metaTitle; }
            set { metaTitle = value; }
        }

        string metaAuthor = "";
        public string MetaAuthor
        {
            get { return metaAuthor; }
            set { metaAuthor = value; }
        }
        
        string metaSubject = "";
        public string MetaSubject
        {
            get { return metaSubject; }
            set { metaSubject = value; }
        }
       
        string metaKeywords = "";
        public string MetaKeywords
        {
            get { return metaKeywords; }
            set { metaKeywords = value; }
        }

        /// <summary>
        /// Unlike the other metadata strings, this is a public field as well as a property, so
        /// callers can write it directly; Clear restores the same starting text.
        /// </summary>
        public string metaCreator = "PDFmdx";
        public string MetaCreator
        {
            get { return metaCreator; }
            set { metaCreator = value; }
        }

        bool splitDocument = false;
        public bool SplitDocument
        {
            get { return splitDocument; }
            set { splitDocument = value; }
        }
        
        bool removeBlank = false;
        public bool RemoveBlank
        {
            get { return removeBlank; }
            set { removeBlank = value; }
        }
        
        bool removePages = false;
        public bool RemovePages
        {
            get { return removePages; }
            set { removePages = value; }
        }

        /// <summary>
        /// Starts at 1; saved as "pages" and read with int.Parse both on load and on legacy import.
        /// </summary>
        int pages = 1;
        public int Pages
        {
            get { return pages; }
            set { pages = value; }
        }

        bool splitPages = false;
        public bool SplitPages
        {
            get { return splitPages; }
            set { splitPages = value; }
        }
        
        bool splitOnChange = false;
        public bool SplitOnChange
        {
            get { return splitOnChange; }
            set { splitOnChange = value; }
        }
        
        bool splitOnCondition = false;
        public bool SplitOnCondition
        {
            get { return splitOnCondition; }
            set { splitOnCondition = value; }
        }

        /// <summary>
        /// Starts at 1; the current format saves it as "split-count", while the legacy import read
        /// it from "split-page-count".
        /// </summary>
        int splitCount = 1;
        public int SplitCount
        {
            get { return splitCount; }
            set { splitCount = value; }
        }

        /// <summary>
        /// Copied verbatim from the "split-area" attribute with no check against the field names.
        /// </summary>
        string splitArea = "";
        public string SplitArea
        {
            get { return splitArea; }
            set { splitArea = value; }
        }

        /// <summary>
        /// Returns "" on success, or an error text otherwise. The name is set before the file is
        /// checked, so even a failed or missing load renames this object.
        /// </summary>
        public string Load(string templateName, string path)
        {
            this.Name = templateName;
            string result = "";

            // The path must not be null; an empty string selects the shared template folder and
            // the template's own name, for example GetFolder() + "Invoices" + ".pmdx".
            if (path.Length == 0)
            {
                path = GetFolder() + this.Name + ".pmdx";
            }

            // A missing file returns the resource message at once, without any retry.
            if (File.Exists(path))
            {
                // A template file can still be locked by another process, so the load is tried up
                // to 20 times, 500 ms apart; the last exception message is what gets returned if
                // every try fails.
                for (int loop = 0; loop < 20; loop++)
                {
                    try
                    {
                        // Check whether the file is a zip.
                        bool zip = false;
                        // The first byte decides the format: 'P' starts a zip archive (current
                        // format), '<' starts a bare XML document. Any other byte returns an error
                        // at once, with no retry.
                        using (FileStream fso = new FileStream(path, FileMode.Open, FileAccess.Read))
                        {
                            // ReadByte returns -1 on an empty file, which matches neither 'P' nor
                            // '<', so an empty file is reported as an invalid format.
                            int bt = fso.ReadByte();
                            if (bt == Convert.ToInt32('P'))
                            {
                                zip = true;
                            }
                            else
                            {
                                if (bt != Convert.ToInt32('<'))
                                {
                                    // Returning from inside the using block still closes the
                                    // stream, and the retry loop is left.
                                    return "Invalid template format";
                                }
                            }

                            // The format check consumed one byte, so the stream goes back to the
                            // start before the zip reader or XML parser reads it.
                            fso.Seek(0, SeekOrigin.Begin);

                            if (zip)
                            {
                                // The zip reader works on the same open stream, so the file stays
                                // open until the archive and the stream are both disposed.
                                using (ZipStorer zipper = ZipStorer.Open(fso, FileAccess.Read))
                                {
                                    List<ZipStorer.ZipFileEntry> entries = zipper.ReadCentralDir();

                                    // PDF bytes keyed by entry name; this dictionary is handed to
                                    // each layout's FromXml to resolve its prototype.
                                    Dictionary<string, byte[]> layoutsData = new Dictionary<string, byte[]>();
                                    XmlDocument doc = new XmlDocument();

                                    // If the archive holds more than one .pmd entry, each one
                                    // replaces the document loaded before it, so only the last one
                                    // counts. With none, the document stays empty and LoadXml gets
                                    // a null element.
                                    foreach (ZipStorer.ZipFileEntry entry in entries)
                                    {
                                        string extension = Path.GetExtension(entry.FilenameInZip);
                                        // Extensions are compared lower-cased, so an entry named
                                        // "TEMPLATE.PMD" is found the same way as "template.pmd".
                                        if (extension.ToLower() == ".pmd")
                                        {
                                            using (MemoryStream stream = new MemoryStream())
                                            {
                                                zipper.ExtractFile(entry, stream);

                                                // The entry is decoded as UTF-8 text before parsing,
                                                // which matches the encoding XmlDocument.Save uses
                                                // by default when writing to a stream.
                                                string xml = Encoding.UTF8.GetString(stream.ToArray());
                                                doc.LoadXml(xml);
                                            }
                                        }

                                        if (extension.ToLower() == ".pdf")
                                        {
                                            using (MemoryStream stream = new MemoryStream())
                                            {
                                                zipper.ExtractFile(entry, stream);

                                                byte[] ba = stream.ToArray();

                                                string file = entry.FilenameInZip.ToLower();

                                                // Several PDF entries can lower-case to the same
                                                // name. Later ones get "_1", "_2" and so on added,
                                                // so none overwrite an earlier one in the
                                                // dictionary.
                                                int num = 1;
                                                string zname = file;
                                                while (layoutsData.ContainsKey(zname))
                                                {
                                                    // Each candidate is built from the original name, so
                                                    // suffixes do not stack: a second "a.pdf" becomes
                                                    // "a_1.pdf", and a third becomes "a_2.pdf" once
                                                    // "a_1.pdf" is taken.
                                                    zname = Path.Combine(Path.GetDirectoryName(file), Path.GetFileNameWithoutExtension(file) + "_" + num.ToString() + Path.GetExtension(file));
                                                    num++;
                                                }

                                                layoutsData.Add(zname, ba);
                                            }
                                        }
                                    }

                                    // Layouts look up their prototype PDFs by lower-cased entry
                                    // name, so the keys built above must use the same casing as
                                    // the names stored in the layout XML.
                                    LoadXml(doc.DocumentElement, layoutsData);
                                }
                            }
                            else
                            {
                                XmlDocument doc = new XmlDocument();
                                // Because of the seek above, the parser reads the file from its
                                // first byte, including the '<' already checked.
                                doc.Load(fso);

                                // A bare XML template carries no PDF entries, so layouts receive
                                // an empty dictionary and cannot resolve any prototype bytes.
                                LoadXml(doc.DocumentElement, new Dictionary<string, byte[]>());
                            }
                        }

                        // The error text is cleared only after a successful pass, so an earlier
                        // retry's message is not returned.
                        result = "";
                    }
                    catch (Exception ex)
                    {
                        // Any exception from opening, unzipping, parsing or LoadXml lands here;
                        // with 20 tries at 500 ms, a stubborn failure holds the caller for about
                        // ten seconds.
                        result = ex.Message;
                        Thread.Sleep(500);
                        continue;
                    }

                    // Reached only after a pass with no exception.
                    break;
                }
            }
            else
            {
                return Resources.missingTemp;
            }

            // Either "" after a successful pass, or the message of the last of 20 failed attempts.
            return result;
        }

        /// <summary>
        /// Overwrites path with a fresh archive holding one XML entry plus one PDF entry per layout
        /// that has prototype bytes; the separate XML root also receives the full settings through
        /// SaveXml.
        /// </summary>
        public void Save(string path, bool withoutLayouts = false)
        {
            List<MemoryStream> buffers = new List<MemoryStream>();
            bool saved;

            using (RegistryKey rkey = Registry.CurrentUser.CreateSubKey("Software\\PDFmdx"))
            {
                // The registry write runs once per call, before any archive attempt, so the
                // formats are stored even if every attempt then fails.
                rkey.SetValue("date-format", this.dateFormat);
                rkey.SetValue("time-format", this.timeFormat);
            }

            saved = false;
            // The whole archive is rewritten on each attempt, up to 10 times, 200 ms apart. An
            // exception is shown to the user and the loop tries again, so it never reaches the
            // caller.
            for (int loop = 0; loop < 10; loop++)
            {
                try
                {
                    // ZipStorer.Create writes to the path directly, so a failed attempt can leave
                    // a partial file until the next attempt replaces it.
                    using (ZipStorer zipper = ZipStorer.Create(path, "PDFmdx template"))
                    {
                        MemoryStream mso = new MemoryStream();

                        XmlDocument doc = new XmlDocument();
                        // LoadXml reads from whatever the document element is and never checks
                        // this root name.
                        XmlElement xe = doc.CreateElement("brimelor-template");
                        doc.AppendChild(xe);

                        this.SaveXml(xe, withoutLayouts);

                        // Saving leaves the stream positioned at its end, so the seek below is
                        // needed or AddStream would read no bytes.
                        doc.Save(mso);
                        mso.Seek(0, SeekOrigin.Begin);

                        // The XML entry takes the template's own path with the extension changed
                        // to .pmd. Load picks it out by that extension, whatever the folder part
                        // of the name is.
                        string filename = Path.ChangeExtension(path, ".pmd");
                        zipper.AddStream(ZipStorer.Compression.Deflate, filename, mso, DateTime.Now, "xml");
                        
                        // Each memory stream is kept until the zip is closed, because the archive
                        // may read its source streams up to that point. They are disposed only
                        // after the using block ends.
                        buffers.Add(mso);

                        foreach (BrimelorLayout layout in this.Layouts)
                        {
                            // Layouts without prototype bytes add no PDF entry; their prototype
                            // name is still written into the layout XML.
                            if (layout.PrototypeData != null)
                            {
                                MemoryStream lso = new MemoryStream();

                                // Bytes are copied into a stream and rewound so the archive can
                                // read them from the start.
                                lso.Write(layout.PrototypeData, 0, layout.PrototypeData.Length);
                                lso.Seek(0, SeekOrigin.Begin);

                                // Each PDF entry is named by the layout's Prototype string. Load
                                // then keys these bytes by the lower-cased entry name, so two
                                // layouts with the same prototype name produce two entries that
                                // load under suffixed keys.
                                zipper.AddStream(ZipStorer.Compression.Deflate, layout.Prototype, lso, DateTime.Now, "pdf");
                                buffers.Add(lso);
                            }
                        }
                    }

                    // Runs only after the zip's using block has finished, once the archive no
                    // longer needs its source streams.
                    foreach (MemoryStream ms in buffers)
                    {
                        ms.Close();
                        ms.Dispose();
                    }

                    
                    // A save counts as done only if the file exists with a non-zero length. An
                    // empty file leads to another attempt.
                    FileInfo fio = new FileInfo(path);
                    // FileInfo.Length throws when the file does not exist, and that exception is
                    // caught and shown like any other failure.
                    if (fio.Length > 0)
                    {
                        saved = true;
                    }
                }
                catch (Exception ex)
                {
                    // Every failed attempt shows a dialog, so a persistent failure can show up to
                    // ten message boxes in turn.
                    MessageBox.Show(ex.Message);
                }

                if (saved)
                {
                    return;
                }

                // After the tenth failure the method simply returns; the file's existence and
                // length are the only trace of whether it was written.
                Thread.Sleep(200);
            }
        }

        /// <summary>
        /// Returns "" both on success and when the template has no name; in the latter case nothing
        /// is written.
        /// </summary>
        public string Save(bool withoutLayouts = false)
        {
            string error = "";

            if (this.Name.Length > 0)
            {
                // The target is always the shared folder, whatever path the template was
                // originally loaded from.
                string path = GetFolder() + this.Name + ".pmdx";

                // Save(path) handles its own exceptions, so this outer retry sees only exceptions
                // thrown before or after its inner loop. The dirty flag is cleared even if no
                // attempt succeeded.
                for (int loop = 0; loop < 20; loop++)
                {
                    try
                    {
                        this.Save(path, withoutLayouts);

                        error = "";
                    }
                    catch (Exception ex)
                    {
                        error = ex.Message;
                        Thread.Sleep(500);
                        continue;
                    }

                    break;
                }

                // Dirty is reset only when the template has a name; an unnamed template is never
                // written and keeps its flag.
                dirty = false;
            }

            return error;
        }

        /// <summary>
        /// Both paths are built in the shared folder; the result is "" on success or the exception
        /// message.
        /// </summary>
        public string Rename(string newName)
        {
            string oldPath = GetFolder() + this.Name + ".pmdx";
            string newPath = GetFolder() + newName + ".pmdx";

            try
            {
                // File.Move fails if newName already exists. The name changes only after the move
                // succeeds, so a failure leaves the object pointing at the old file.
                File.Move(oldPath, newPath);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            // Only the in-memory name changes here; the file contents are not rewritten.
            this.Name = newName;
            return "";
        }

        /// <summary>
        /// Copies the stored file, not the in-memory state, so unsaved changes are not part of the
        /// copy until the next save.
        /// </summary>
        public string Copy(string newName)
        {
            string oldPath = GetFolder() + this.Name + ".pmdx";
            string newPath = GetFolder() + newName + ".pmdx";

            try
            {
                // Copy overwrites any existing template with the target name. Afterwards this
                // object refers to the copy, not the original.
                File.Copy(oldPath, newPath, true);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            this.Name = newName;
            return "";
        }

        /// <summary>
        /// File.Delete does not throw for a file that does not exist, so deleting a template that
        /// was never saved still succeeds and clears the name.
        /// </summary>
        public string Delete()
        {
            string path = GetFolder() + this.Name + ".pmdx";
            try
            {
                File.Delete(path);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            // The name is cleared only after a successful delete, so a failed delete leaves the
            // object bound to its file.
            this.Name = "";
            return "";
        }

        /// <summary>
        /// Only ".pmdx" and ".zip" files are handled; any other extension does nothing and returns
        /// "". The error variable never changes, so only an exception produces a message.
        /// </summary>
        public string Import(string filePath, string name)
        {
            string error = "";
            // Target path of the imported template in the shared folder, named by the name
            // argument rather than the source file name.
            string path = GetFolder() + name + ".pmdx";

            try
            {
                if (Path.GetExtension(filePath).ToLower() == ".pmdx")
                {
                    // A .pmdx import copies the file into the template folder, overwriting any
                    // template with the same name, and then loads it. Load's error text is not
                    // passed back.
                    File.Copy(filePath, path, true);

                    // Load sets Name to the import name and reads the copied file, not the source.
                    Load(name, path);
                }

                if (Path.GetExtension(filePath).ToLower() == ".zip")
                {
                    // Legacy imports are unpacked into a shared temp folder. It is emptied first
                    // so files from an earlier import cannot be picked up as this template's
                    // parts. Locked files are skipped silently.
                    string tmp = Path.GetTempPath().Trim('\\') + "\\PDFmdx imports";
                    Directory.CreateDirectory(tmp);

                    foreach (string s in Directory.GetFiles(tmp))
                    {
                        try
                        {
                            File.Delete(s);
                        }
                        catch
                        {
                        }
                    }

                    string importPdfPath = "";

                    // The legacy archive is opened straight from its path; the parts are copied to
                    // disk and not held in memory.
                    using (ZipStorer zipper = ZipStorer.Open(filePath, FileAccess.Read))
                    {
                        List<ZipStorer.ZipFileEntry> entries = zipper.ReadCentralDir();

                        foreach (ZipStorer.ZipFileEntry entry in entries)
                        {
                            string extension = Path.GetExtension(entry.FilenameInZip);
                            // Extension tests are lower-cased, so upper-case legacy part names are
                            // recognised too.
                            if (extension.ToLower() == ".cmx")
                            {
                                // Each legacy part is renamed to the import name with its own
                                // extension. The .pmx and .cmx parts must be present because they
                                // are loaded below without checks. The .etx and .ebx parts are
                                // optional.
                                zipper.ExtractFile(entry, tmp + "\\" + name + ".cmx");
                            }

                            if (extension.ToLower() == ".pmx")
                            {
                                zipper.ExtractFile(entry, tmp + "\\" + name + ".pmx");
                            }

                            if (extension.ToLower() == ".etx")
                            {
                                zipper.ExtractFile(entry, tmp + "\\" + name + ".etx");
                            }

                            if (extension.ToLower() == ".ebx")
                            {
                                zipper.ExtractFile(entry, tmp + "\\" + name + ".ebx");
                            }

                            if (extension.ToLower() == ".pdf")
                            {
                                // The prototype PDF goes to a PDFmdx folder under the user's
                                // documents, not to the temp folder, because the imported layout
                                // keeps pointing at this path after the import.
                                importPdfPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal).Trim('\\') + "\\PDFmdx";
                                Directory.CreateDirectory(importPdfPath);

                                // The PDF is named after the import name, so importing again under
                                // the same name targets the same file.
                                importPdfPath = importPdfPath + "\\" + name + ".pdf";

                                try
                                {
                                    // Any earlier PDF with the same name is removed first. A
                                    // failure is ignored, and extraction then hits the existing
                                    // file.
                                    File.Delete(importPdfPath);
                                }
                                catch
                                {
                                }

                                zipper.ExtractFile(entry, importPdfPath);
                            }
                        }
                    }

                    // Clear(false) resets everything, including the name, before the legacy
                    // settings are applied. That is why the name is set again afterwards.
                    this.Clear(false);
                    this.Name = name;

                    XmlDocument doc = new XmlDocument();
                    // A missing .pmx part throws here, and the exception message becomes the
                    // import result.
                    doc.Load(tmp + "\\" + name + ".pmx");

                    BrimelorCat srcCat = new BrimelorCat();

                    XmlDocument docCat = new XmlDocument();
                    docCat.Load(tmp + "\\" + name + ".cmx");
                    // The .cmx root is handed to the category as it stands; its element name is
                    // not checked here.
                    srcCat.FromXml(docCat.DocumentElement);

                    // The .pmx holds the layout and split settings, while the .cmx holds output
                    // and field-processing settings. SetXml merges both into one imported layout.
                    SetXml(doc.DocumentElement, srcCat, importPdfPath);

                    if (File.Exists(tmp + "\\" + name + ".etx"))
                    {
                        XmlDocument etx = new XmlDocument();
                        etx.Load(tmp + "\\" + name + ".etx");

                        // The .etx part is applied only when its root is "email-template". Other
                        // roots are ignored and the e-mail settings stay cleared.
                        if (etx.DocumentElement.Name == "email-template")
                        {
                            // Loading these settings happens after Clear(false) has already
                            // emptied the e-mail settings.
                            emailSettings.LoadXml(etx.DocumentElement);
                        }
                    }

                    if (File.Exists(tmp + "\\" + name + ".ebx"))
                    {
                        // A separate .ebx body is read after the .etx settings, so it replaces any
                        // HTML body those settings held.
                        emailSettings.HtmlBody = File.ReadAllText(tmp + "\\" + name + ".ebx");
                    }

                    // The converted template is saved at once in the current format, so later
                    // loads use the zip path and not the legacy parts.
                    Save(false);
                }
            }
            catch (Exception ex)
            {
                // Whatever was applied before the exception stays in the object; nothing is rolled
                // back.
                return ex.Message;
            }

            return error;
        }

        /// <summary>
        /// Converts a legacy "PDFmdx-template" element into this model. Any other root name leaves
        /// the template unchanged except for what the caller already set.
        /// </summary>
        void SetXml(XmlElement el, BrimelorCat category, string pdf)
        {
            // Expects to run right after Clear(false), because the split flags are only ever set
            // to true here and rely on being false beforehand.
            if (el.Name == "PDFmdx-template")
            {
                // An empty anchorage is kept when the element is missing, so no areas become
                // anchors or anchored.
                Anchorage anch = new Anchorage();
                List<Area> areaList = new List<Area>();

                // A new layout is added on each call; since Clear(false) ran first, an import ends
                // with exactly this one named layout.
                BrimelorLayout layout = new BrimelorLayout("Imported");
                // All legacy areas go into one layout named "Imported", and its prototype is the
                // extracted PDF path. That path stays empty if the archive had no PDF.
                this.Layouts.Add(layout);

                if (el["anchorage"] != null)
                {
                    anch.Load(el["anchorage"]);
                }

                // All split settings are optional; when the element is missing they keep their
                // cleared defaults, for example Pages = 1 and SplitCount = 1.
                XmlElement exe = el["split"];
                if (exe != null)
                {
                    XmlAttribute attr;

                    attr = exe.Attributes["split-document"];
                    if (attr != null)
                    {
                        // Legacy flags are strings. Only "true" sets them, and absence or any
                        // other value leaves them at their cleared default of false.
                        if (attr.Value == "true") SplitDocument = true;
                    }

                    attr = exe.Attributes["remove-blank"];
                    if (attr != null)
                    {
                        if (attr.Value == "true") RemoveBlank = true;
                    }

                    attr = exe.Attributes["remove-pages"];
                    if (attr != null)
                    {
                        if (attr.Value == "true") RemovePages = true;
                    }

                    attr = exe.Attributes["pages"];
                    if (attr != null)
                    {
                        // int.Parse throws on a malformed value. The exception leaves the import
                        // half applied and is returned by Import as its error message.
                        Pages = int.Parse(attr.Value);
                    }

                    attr = exe.Attributes["split-pages"];
                    if (attr != null)
                    {
                        if (attr.Value == "true") SplitPages = true;
                    }

                    attr = exe.Attributes["split-on-change"];
                    if (attr != null)
                    {
                        if (attr.Value == "true") SplitOnChange = true;
                    }

                    attr = exe.Attributes["split-on-condition"];
                    if (attr != null)
                    {
                        if (attr.Value == "true") SplitOnCondition = true;
                    }

                    attr = exe.Attributes["split-area"];
                    if (attr != null)
                    {
                        // Copied verbatim, without checking that an area of that name exists.
                        SplitArea = attr.Value;
                    }

                    attr = exe.Attributes["split-page-count"];
                    if (attr != null)
                    {
                        // int.Parse throws on a non-numeric value in the same way as the pages
                        // attribute.
                        SplitCount = int.Parse(attr.Value);
                    }
                }

                // Without a properties element the positions and tolerance stay at their cleared
                // values 0, 0 and 1000 and do not get the legacy defaults 1, 1 and 1.
                XmlElement prop = el["properties"];
                if (prop != null)
                {
                    XmlAttribute a0;

                    a0 = prop.Attributes["horz-position"];
                    if (a0 != null)
                    {
                        string value = a0.Value;
                        // Legacy text positions become indices: left/top → 0, right/bottom → 2.
                        // Anything else, including a missing attribute, becomes 1.
                        if (value.ToLower() == "left")
                        {
                            HorzPosition = 0;
                        }
                        else if (value.ToLower() == "right")
                        {
                            HorzPosition = 2;
                        }
                        else
                        {
                            HorzPosition = 1;
                        }
                    }
                    else
                    {
                        HorzPosition = 1;
                    }

                    a0 = prop.Attributes["vert-position"];
                    if (a0 != null)
                    {
                        string value = a0.Value;
                        if (value.ToLower() == "top")
                        {
                            VertPosition = 0;
                        }
                        else if (value.ToLower() == "bottom")
                        {
                            VertPosition = 2;
                        }
                        else
                        {
                            VertPosition = 1;
                        }
                    }
                    else
                    {
                        VertPosition = 1;
                    }

                    a0 = prop.Attributes["tolerance"];
                    if (a0 != null)
                    {
                        // This overload also allows thousands separators, and the invariant group
                        // separator is a comma, so "2,5" is read as 25 rather than 2.5.
                        Tolerance = float.Parse(a0.Value, CultureInfo.InvariantCulture.NumberFormat);
                    }
                    else
                    {
                        // A legacy template without a tolerance gets 1, not the 1000 that Clear
                        // and the field initialiser use.
                        Tolerance = 1;
                    }

                    a0 = prop.Attributes["min-height"];
                    if (a0 != null)
                    {
                        // Parsed the same way as the tolerance, so the same comma rule applies.
                        MinHeight = float.Parse(a0.Value, CultureInfo.InvariantCulture.NumberFormat);
                    }
                    else
                    {
                        MinHeight = 0;
                    }
                }

                XmlElement filtersElem = el["filters"];
                if (filtersElem != null)
                {
                    // Fills the filter root that Clear(false) emptied earlier.
                    BrimelorFilter.LoadFilters(filtersElem, this.Filter);
                }

                // Plain and split conditions are both collected under one "OR" node.
                // SetConditionType first tags every leaf with "D" or "S" so the two kinds can
                // still be told apart after they are merged.
                BrimelorCondition norm = new BrimelorCondition(false, "", "OR", "", "", "", false, "", false, 2);
                // Cleared before adding the OR node, so the root has that node as its only child
                // during loading.
                this.Condition.Clear();
                this.Condition.AddCondition(norm);

                XmlElement el0 = el["conditions"];
                if (el0 != null)
                {
                    // The type attributes are added to the legacy XML document itself before
                    // LoadConditions reads it, so the tags travel into the loaded conditions.
                    SetConditionType(el0, "D");
                    BrimelorCondition.LoadConditions(el0, norm);
                }

                el0 = el["split-conditions"];
                if (el0 != null)
                {
                    SetConditionType(el0, "S");
                    BrimelorCondition.LoadConditions(el0, norm);
                }

                el0 = el["sliding-conditions"];
                if (el0 != null)
                {
                    // Sliding conditions get the tag "G" and are loaded under the same OR node.
                    SetConditionType(el0, "G");
                    BrimelorCondition.LoadConditions(el0, norm);
                }

                // The OR wrapper is dropped when no plain, split or sliding conditions were found.
                if (norm.Conditions.Length == 0)
                {
                    this.Condition.Clear();
                }

                layout.Prototype = pdf;

                XmlElement ele = el["areas"];
                if (ele != null)
                {
                    // The loop casts every child to XmlElement, so a comment among the area
                    // elements throws InvalidCastException and ends the import with that message.
                    foreach (XmlElement e2 in ele.ChildNodes)
                    {
                        if (e2.Name == "area")
                        {
                            XmlAttribute name = e2.Attributes["name"];
                            if (name != null)
                            {
                                // Areas without a name attribute are skipped because they could
                                // never be matched to a category area.
                                Area a = new Area(e2);
                                areaList.Add(a);
                            }
                        }
                    }
                }

                XmlAttribute fattr;

                fattr = el.Attributes["e-mail"];
                // In contrast to the split flags, these root attributes use "yes"/"no". Only "yes"
                // turns an option on.
                if (fattr != null) EmailSettings.EnableEmail = (fattr.Value == "yes");
                
                fattr = el.Attributes["use-underlay"];
                if (fattr != null) UseUnderlay = (fattr.Value == "yes");

                fattr = el.Attributes["underlay-path"];
                if (fattr != null) UnderlayPath = fattr.Value;

                fattr = el.Attributes["use-overlay"];
                if (fattr != null) UseOverlay = (fattr.Value == "yes");

                fattr = el.Attributes["overlay-path"];
                if (fattr != null) OverlayPath = fattr.Value;

                fattr = el.Attributes["stationery-method"];
                if (fattr != null)
                {
                    int ival = 0;
                    // TryParse writes 0 on failure, so an unreadable stationery value becomes 0
                    // instead of failing the import.
                    int.TryParse(fattr.Value, out ival);
                    StationeryMethod = ival;
                }

                fattr = el.Attributes["stationery-pages"];
                if (fattr != null)
                {
                    int ival = 0;
                    int.TryParse(fattr.Value, out ival);
                    StationeryPages = ival;
                }

                fattr = el.Attributes["sign-document"];
                if (fattr != null) SignDocument = (fattr.Value == "yes");

                fattr = el.Attributes["pdfa"];
                // Unlike the stationery values, pdfa uses int.Parse, so a non-numeric value throws
                // and the import fails.
                if (fattr != null) Pdfa = int.Parse(fattr.Value);

                fattr = el.Attributes["meta-author"];
                if (fattr != null) MetaAuthor = fattr.Value;

                fattr = el.Attributes["meta-subject"];
                if (fattr != null) MetaSubject = fattr.Value;

                fattr = el.Attributes["meta-keywords"];
                if (fattr != null) MetaKeywords = fattr.Value;

                fattr = el.Attributes["meta-creator"];
                if (fattr != null) MetaCreator = fattr.Value;

                fattr = el.Attributes["meta-title"];
                if (fattr != null) MetaTitle = fattr.Value;

                fattr = el.Attributes["group-top"];
                if (fattr != null)
                {
                    // The starting value is overwritten either way, so when the attribute is
                    // present the old SlidingTop never survives.
                    int number = (int)layout.SlidingTop;
                    // TryParse resets the starting value to 0 when parsing fails, so the old
                    // SlidingTop is not kept for a bad value. For example, 254 becomes 254 / 25.4
                    // = 10.
                    int.TryParse(fattr.Value, out number);

                    layout.SlidingTop = number / 25.4f;
                }

                fattr = el.Attributes["group-bottom"];
                if (fattr != null)
                {
                    int number = (int)layout.SlidingBottom;
                    int.TryParse(fattr.Value, out number);

                    // The bottom edge is scaled like group-top.
                    layout.SlidingBottom = number / 25.4f;
                }

                fattr = el.Attributes["skip-group"];
                if (fattr != null) this.SkipGroup = (fattr.Value == "yes");

                fattr = el.Attributes["skip-subgroup"];
                if (fattr != null) this.SkipSubGroup = (fattr.Value == "yes");

                fattr = el.Attributes["skip-sub-subgroup"];
                if (fattr != null) this.SkipSubSubGroup = (fattr.Value == "yes");

                // Empty by default; RectangleF.Empty contains only an empty rectangle, so with no
                // group-rect no area rectangle can be contained in it.
                RectangleF groupRect = RectangleF.Empty;
                fattr = el.Attributes["group-rect"];
                if (fattr != null)
                {
                    // The group rectangle is "x;y;width;height" in invariant numbers. A wrong part
                    // count or an unparsable part leaves it empty, and then no field becomes
                    // sliding.
                    string[] parts = fattr.Value.Split(';');
                    if (parts.Length == 4)
                    {
                        float x, y, width, height;

                        // NumberStyles.Any with invariant culture allows signs, spaces and a dot
                        // as decimal point, so "10.5; 20 ;30;40" parses into four values.
                        if (float.TryParse(parts[0], NumberStyles.Any, CultureInfo.InvariantCulture, out x) &&
                            float.TryParse(parts[1], NumberStyles.Any, CultureInfo.InvariantCulture, out y) &&
                            float.TryParse(parts[2], NumberStyles.Any, CultureInfo.InvariantCulture, out width) &&
                            float.TryParse(parts[3], NumberStyles.Any, CultureInfo.InvariantCulture, out height))
                        {
                            groupRect = new RectangleF(x, y, width, height);
                        }
                    }
                }

                // Cleared even when the legacy file has no columns element, so an import never
                // keeps earlier column values.
                this.ColumnsValues.Clear();

                XmlElement el2 = el["columns"];
                if (el2 != null)
                {
                    foreach (XmlElement column in el2.ChildNodes)
                    {
                        if (column.Name == "column")
                        {
                            if (column.HasAttribute("name") && column.HasAttribute("value"))
                            {
                                // A repeated column name keeps the last value. Columns without
                                // both a name and a value are skipped.
                                columnsValues[column.Attributes["name"].Value] = column.Attributes["value"].Value;
                            }
                        }
                    }
                }

                // The output settings come from the category, overwriting the defaults that
                // Clear(false) set before.
                this.OutputFolder = category.OutputFolder;
                this.DataFolder = category.DataFolder;
                this.OutputLink = category.OutputLink;
                this.OutputXml = category.OutputXml;
                this.OutputDb = category.OutputDb;
                this.DbTable = category.DbTable;
                this.IdxSyntax = category.IdxSyntax;
                this.SheetName = category.SheetName;
                this.IdxExt = category.IdxExt;
                this.IdxSep = category.IdxSep;
                this.IdxDelim = category.IdxDelim;
                this.IdxHeader = category.IdxHeader;
                this.CsvName = category.CsvName;
                this.SingleCsv = category.SingleCsv;
                this.FileName = category.FileName;
                // Separator characters from the category become indices: decimal "," → 1, anything
                // else → 0; thousands "," → 2, "." → 1, anything else → 0.
                this.DecimalSeparator = (category.DecimalSeparator == ",") ? 1 : 0;
                this.ThousandsSeparator = (category.ThousandsSeparator == ",") ? 2 : ((category.ThousandsSeparator == ".") ? 1 : 0);
                this.OcrResolution = category.OcrResolution;
                this.OcrQuality = category.OcrQuality;
                this.OcrLanguages = category.OcrLanguages;

                // A field is created only for names present in both the category and the .pmx
                // areas. Areas missing from either side are dropped, and a name that repeats in
                // the areas adds the field once for each repeat.
                foreach (BrimelorCatArea area in category.GetAreas())
                {
                    foreach (Area zone in areaList)
                    {
                        if (zone.Name == area.Name)
                        {
                            // The field takes the legacy area's name; processing options come from
                            // the category area, and only the default text comes from the .pmx
                            // area.
                            BrimelorField mf = new BrimelorField(zone.Name);
                            mf.Additional = area.Additional;
                            mf.Remove = area.Remove;
                            mf.BlockEnd = area.BlockEnd;
                            mf.BlockStart = area.BlockStart;
                            mf.DateIn = area.DateIn;
                            mf.DateOut = area.DateOut;
                            mf.DefValue = zone.DefaultText;
                            mf.IgnoreCase = area.IgnoreCase;
                            mf.IgnoreRemove = area.IgnoreRemove;
                            mf.Regex = area.Regex;
                            mf.RemoveSpaces = area.RemoveSpaces;
                            mf.RemoveZero = area.RemoveZero;
                            mf.Persistent = area.Persistent;
                            foreach (String s in area.Replace.Keys)
                            {
                                mf.Replace.Add(s, area.Replace[s]);
                            }

                            // A field is sliding only when the group rectangle fully contains its
                            // area. With an empty group rectangle no field qualifies.
                            mf.Sliding = (groupRect.Contains(zone.Rect)) ? SlidingType.ModernCenter : SlidingType.None;
                            mf.Substring = area.Substring;
                            mf.SubstringFrom = area.SubstringFrom;
                            mf.SubstringTo = area.SubstringTo;
                            mf.TrimEnd = area.TrimEnd;
                            mf.TrimStart = area.TrimStart;
                            mf.Type = area.Type;
                            // AddField must come before GetArea, because it creates this field's
                            // area entry in every layout, including the one just added.
                            this.AddField(mf);

                            // Returns the area that AddField just created in the imported layout,
                            // and the anchor and position settings below are applied to it.
                            BrimelorFieldLayout mfl = layout.GetArea(mf.Name);

                            // An area that other areas are anchored to is marked as a search
                            // anchor. An area anchored to another takes that anchor's settings
                            // instead and is not a search anchor itself.
                            foreach (Anchor pg in anch.SearchAnchors)
                            {
                                if (pg.Area == mf.Name)
                                {
                                    mfl.SearchAnchor = true;
                                }

                                foreach (string anchored in pg.Anchored)
                                {
                                    if (anchored == mf.Name)
                                    {
                                        mfl.Anchor = pg.Area;
                                        mfl.AnchorText = pg.Text;
                                        mfl.AnchorWild = pg.AnchorWild;
                                        mfl.AnchorZoom = pg.AnchorZoom;
                                        mfl.AnchorToler = pg.AnchorToler;
                                        mfl.AnchorDistance = pg.Distance;
                                        mfl.AnchorPerc = pg.AnchorPerc;
                                        mfl.AnchorInst = pg.AnchorInst;
                                        mfl.AnchorInst = pg.AnchorInst;
                                        mfl.Pages = pg.Pages;

                                        mfl.SearchAnchor = false;
                                        break;
                                    }
                                }
                            }

                            // Set again from the legacy area name, so the area's name matches the
                            // zone exactly.
                            mfl.Name = zone.Name;

                            // Areas without a positive size keep the layout defaults. Legacy pages
                            // are zero-based, so 1 is added.
                            if (zone.Rect.Width > 0 && zone.Rect.Height > 0)
                            {
                                // A legacy area on page 0 becomes page 1 here.
                                mfl.Page = zone.Page + 1;
                                // Exactly one area, the one named by the anchorage page area,
                                // becomes the page anchor and takes the page text as its anchor
                                // text, replacing any text set above.
                                mfl.PageAnchor = (mfl.Name == anch.PageArea);
                                if (mfl.PageAnchor)
                                {
                                    mfl.AnchorText = anch.PageText;
                                }
                                mfl.PageSize = new SizeF(zone.PageSize.Width, zone.PageSize.Height);
                                // Legacy rectangle values are divided by 25.4, millimetres per
                                // inch: an area at x = 50.8 is stored at 2. Page size is copied
                                // unscaled.
                                mfl.Rect = new RectangleF(zone.Rect.X / 25.4f, zone.Rect.Y / 25.4f, zone.Rect.Width / 25.4f, zone.Rect.Height / 25.4f);
                            }
                        }
                    }
                }

                // Export settings are read from the legacy root into the fresh export object that
                // Clear(false) created.
                this.pdfExport.Load(el);
            }
        }

        /// <summary>
        /// Adds the type attribute to every "condition" element at any depth and recurses into all
        /// other elements. It assumes every child node is an element, so text or comment nodes
        /// would cause a null dereference.
        /// </summary>
        void SetConditionType(XmlElement el, string type)
        {
            // Changes the XML in place; the caller's document keeps the added attributes.
            foreach (XmlNode node in el.ChildNodes)
            {
                XmlElement e = node as XmlElement;

                // Names are compared lower-cased, and recursion stops at a condition element, so
                // conditions nested inside another condition are not tagged.
                if (e.Name.ToLower() == "condition")
                {
                    XmlAttribute a = el.OwnerDocument.CreateAttribute("type");
                    a.Value = type;
                    e.Attributes.Append(a);
                }
                else
                {
                    SetConditionType(e, type);
                }
            }
        }

        /// <summary>
        /// Copies the stored file, overwriting any file at filePath; unsaved in-memory changes are
        /// not exported.
        /// </summary>
        public string Export(string filePath)
        {
            string error = "";
            string path = GetFolder() + this.Name + ".pmdx";

            try
            {
                File.Copy(path, filePath, true);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            return error;
        }

        /// <summary>
        /// Root attributes use "yes"/"no" for booleans and invariant culture for floats, matching
        /// what LoadXml reads. Attribute names here must stay in step with LoadXml.
        /// </summary>
        private void SaveXml(XmlElement xe, bool withoutLayouts = false)
        {
            // Child elements and attributes are added to the same root; attribute order has no
            // meaning for LoadXml, which looks each one up by name.
            XmlElement barcodesElem = xe.OwnerDocument.CreateElement("barcodes");
            this.barcodeData.SaveXml(barcodesElem);
            xe.AppendChild(barcodesElem);

            // Stored as the "e-mail" element that LoadXml looks for.
            XmlElement emailSettingsElem = xe.OwnerDocument.CreateElement("e-mail");
            this.emailSettings.SaveXml(emailSettingsElem);
            xe.AppendChild(emailSettingsElem);

            // Stored as "output"; LoadXml reads it back into outputFolder when present.
            XmlAttribute out1 = xe.OwnerDocument.CreateAttribute("output");
            out1.Value = outputFolder;
            xe.Attributes.Append(out1);

            // Appended before it is filled, so the merge settings write into an element already
            // placed in the document.
            XmlElement mergeElem = xe.OwnerDocument.CreateElement("merge-settings");
            xe.AppendChild(mergeElem);
            mergeResult.ToXml(mergeElem);

            XmlAttribute out2 = xe.OwnerDocument.CreateAttribute("date-format");
            out2.Value = dateFormat;
            xe.Attributes.Append(out2);

            XmlAttribute out3 = xe.OwnerDocument.CreateAttribute("time-format");
            out3.Value = timeFormat;
            xe.Attributes.Append(out3);

            XmlAttribute out4 = xe.OwnerDocument.CreateAttribute("data");
            out4.Value = dataFolder;
            xe.Attributes.Append(out4);

            XmlAttribute out5 = xe.OwnerDocument.CreateAttribute("output-link");
            out5.Value = outputLink;
            xe.Attributes.Append(out5);

            XmlAttribute out6 = xe.OwnerDocument.CreateAttribute("output-xml");
            out6.Value = outputXml ? "yes" : "no";
            xe.Attributes.Append(out6);

            XmlAttribute out7 = xe.OwnerDocument.CreateAttribute("output-database");
            out7.Value = outputDb ? "yes" : "no";
            xe.Attributes.Append(out7);

            XmlAttribute out8 = xe.OwnerDocument.CreateAttribute("database-table");
            out8.Value = dbTable;
            xe.Attributes.Append(out8);

            XmlAttribute out9 = xe.OwnerDocument.CreateAttribute("remove-white");
            out9.Value = white ? "yes" : "no";
            xe.Attributes.Append(out9);

            XmlAttribute out10 = xe.OwnerDocument.CreateAttribute("perc-white");
            // Written with invariant culture, so 5 becomes "5" and 2.5 becomes "2.5", which
            // LoadXml's decimal-point-only parse accepts.
            out10.Value = perc.ToString(CultureInfo.InvariantCulture);
            xe.Attributes.Append(out10);

            XmlAttribute out11 = xe.OwnerDocument.CreateAttribute("idx-syntax");
            out11.Value = idxSyntax;
            xe.Attributes.Append(out11);

            XmlAttribute out12 = xe.OwnerDocument.CreateAttribute("sheet-name");
            out12.Value = sheetName;
            xe.Attributes.Append(out12);

            XmlAttribute out13 = xe.OwnerDocument.CreateAttribute("ocr-settings");
            // Integers are written with the current culture's default format, which for int is
            // plain digits that int.Parse reads back.
            out13.Value = ocrSettings.ToString();
            xe.Attributes.Append(out13);

            XmlAttribute out14 = xe.OwnerDocument.CreateAttribute("idx-extension");
            out14.Value = idxExt;
            xe.Attributes.Append(out14);

            XmlAttribute out15 = xe.OwnerDocument.CreateAttribute("idx-separator");
            out15.Value = idxSep;
            xe.Attributes.Append(out15);

            XmlAttribute out16 = xe.OwnerDocument.CreateAttribute("idx-delimiter");
            out16.Value = idxDelim;
            xe.Attributes.Append(out16);

            XmlAttribute out17 = xe.OwnerDocument.CreateAttribute("idx-header");
            out17.Value = idxHeader ? "yes" : "no";
            xe.Attributes.Append(out17);

            XmlAttribute out18 = xe.OwnerDocument.CreateAttribute("single-csv");
            out18.Value = singleCsv ? "yes" : "no";
            xe.Attributes.Append(out18);

            XmlAttribute out19 = xe.OwnerDocument.CreateAttribute("csv-name");
            out19.Value = csvName;
            xe.Attributes.Append(out19);

            XmlAttribute out20 = xe.OwnerDocument.CreateAttribute("file");
            out20.Value = fileName;
            xe.Attributes.Append(out20);

            XmlAttribute out21 = xe.OwnerDocument.CreateAttribute("decimal-separator");
            // The separators are saved as indices, not characters, for example 1 for a comma
            // decimal separator.
            out21.Value = decimalSeparator.ToString();
            xe.Attributes.Append(out21);

            XmlAttribute out22 = xe.OwnerDocument.CreateAttribute("thousands-separator");
            out22.Value = thousandsSeparator.ToString();
            xe.Attributes.Append(out22);

            XmlAttribute out23 = xe.OwnerDocument.CreateAttribute("ocr-resolution");
            out23.Value = ocrResolution.ToString();
            xe.Attributes.Append(out23);

            XmlAttribute out24 = xe.OwnerDocument.CreateAttribute("ocr-quality");
            out24.Value = ocrQuality.ToString();
            xe.Attributes.Append(out24);

            XmlAttribute out25 = xe.OwnerDocument.CreateAttribute("ocr-language");
            // Saved as "ocr-language", singular, which is the name LoadXml reads.
            out25.Value = ocrLanguages.ToString();
            xe.Attributes.Append(out25);

            XmlAttribute out26 = xe.OwnerDocument.CreateAttribute("stop-on-error");
            out26.Value = stopOnError ? "yes" : "no";
            xe.Attributes.Append(out26);

            XmlAttribute out27 = xe.OwnerDocument.CreateAttribute("skip-on-error");
            out27.Value = skipErrorSplittingPage ? "yes" : "no";
            xe.Attributes.Append(out27);
         
            XmlAttribute out28 = xe.OwnerDocument.CreateAttribute("tolerance");
            // Invariant culture keeps the dot as decimal separator, for example 0.75 becomes
            // "0.75" whatever the user's locale.
            out28.Value = tolerance.ToString(CultureInfo.InvariantCulture);
            xe.Attributes.Append(out28);

            XmlAttribute out29 = xe.OwnerDocument.CreateAttribute("check-text");
            out29.Value = checkText ? "yes" : "no";
            xe.Attributes.Append(out29);

            XmlAttribute out30 = xe.OwnerDocument.CreateAttribute("autorotate");
            out30.Value = autorotate ? "yes" : "no";
            xe.Attributes.Append(out30);

            XmlAttribute out31 = xe.OwnerDocument.CreateAttribute("min-height");
            out31.Value = minHeight.ToString(CultureInfo.InvariantCulture);
            xe.Attributes.Append(out31);

            XmlAttribute out32 = xe.OwnerDocument.CreateAttribute("template-horz-position");
            // The current format uses the "template-" prefix, while legacy files used
            // "horz-position" inside a properties element.
            out32.Value = horzPosition.ToString();
            xe.Attributes.Append(out32);

            XmlAttribute out33 = xe.OwnerDocument.CreateAttribute("template-vert-position");
            out33.Value = vertPosition.ToString();
            xe.Attributes.Append(out33);

            XmlAttribute out34 = xe.OwnerDocument.CreateAttribute("compress");
            out34.Value = compress ? "yes" : "no";
            xe.Attributes.Append(out34);

            XmlAttribute out35 = xe.OwnerDocument.CreateAttribute("compress-profile");
            out35.Value = compressProfile;
            xe.Attributes.Append(out35);

            XmlAttribute out36 = xe.OwnerDocument.CreateAttribute("enable-filters");
            out36.Value = enableFilters ? "yes" : "no";
            xe.Attributes.Append(out36);

            // The document is always new when called from Save, so the lookup finds nothing and a
            // fresh element is appended. The RemoveAll branch matters only if the element is
            // reused.
            XmlElement e0 = xe["columns"];
            if (e0 == null)
            {
                e0 = xe.OwnerDocument.CreateElement("columns");
                xe.AppendChild(e0);
            }
            else e0.RemoveAll();
            // Written in the dictionary's enumeration order, with one column element per key.
            foreach (string key in this.ColumnsValues.Keys)
            {
                XmlElement column = xe.OwnerDocument.CreateElement("column");

                XmlAttribute attr1 = xe.OwnerDocument.CreateAttribute("name");
                attr1.Value = key;
                column.Attributes.Append(attr1);

                XmlAttribute attrValue = xe.OwnerDocument.CreateAttribute("value");
                attrValue.Value = this.ColumnsValues[key];
                column.Attributes.Append(attrValue);

                e0.AppendChild(column);
            }

            // Group flags are written as "yes"/"no", and LoadXml treats any value other than
            // exactly "yes" as false.
            XmlAttribute attrGroup = xe.OwnerDocument.CreateAttribute("skip-group");
            attrGroup.Value = skipGroup ? "yes" : "no";
            xe.Attributes.Append(attrGroup);

            XmlAttribute attrSubGroup = xe.OwnerDocument.CreateAttribute("skip-subgroup");
            attrSubGroup.Value = skipSubGroup ? "yes" : "no";
            xe.Attributes.Append(attrSubGroup);

            XmlAttribute attrSubSubGroup = xe.OwnerDocument.CreateAttribute("skip-sub-subgroup");
            attrSubSubGroup.Value = skipSubSubGroup ? "yes" : "no";
            xe.Attributes.Append(attrSubSubGroup);

            XmlAttribute info = xe.OwnerDocument.CreateAttribute("keep-info");
            info.Value = keepInfo ? "yes" : "no";
            xe.Attributes.Append(info);

            XmlAttribute date = xe.OwnerDocument.CreateAttribute("keep-date");
            date.Value = keepDate ? "yes" : "no";
            xe.Attributes.Append(date);

            // LoadXml resets overwrite to false when this attribute is missing, so older files
            // load with it off.
            XmlAttribute ow = xe.OwnerDocument.CreateAttribute("overwrite");
            ow.Value = overwrite ? "yes" : "no";
            xe.Attributes.Append(ow);
            
            XmlAttribute uu = xe.OwnerDocument.CreateAttribute("use-underlay");
            uu.Value = this.useUnderlay ? "yes" : "no";
            xe.Attributes.Append(uu);

            XmlAttribute uo = xe.OwnerDocument.CreateAttribute("use-overlay");
            uo.Value = this.useOverlay ? "yes" : "no";
            xe.Attributes.Append(uo);

            XmlAttribute sd = xe.OwnerDocument.CreateAttribute("sign-document");
            sd.Value = this.signDocument ? "yes" : "no";
            xe.Attributes.Append(sd);

            XmlAttribute sp = xe.OwnerDocument.CreateAttribute("sign-profile");
            sp.Value = this.signProfile;
            xe.Attributes.Append(sp);

            XmlAttribute pdfa = xe.OwnerDocument.CreateAttribute("pdfa");
            pdfa.Value = this.pdfa.ToString();
            xe.Attributes.Append(pdfa);

            // The certificate-visible attribute is written with no value.
            XmlAttribute cv = xe.OwnerDocument.CreateAttribute("certificate-visible");
            xe.Attributes.Append(cv);

            XmlAttribute ms = xe.OwnerDocument.CreateAttribute("multi-stationery");
            ms.Value = multiStationery ? "yes" : "no";
            xe.Attributes.Append(ms);

            XmlAttribute me = xe.OwnerDocument.CreateAttribute("multi-error");
            me.Value = multiError;
            xe.Attributes.Append(me);

            XmlAttribute mi = xe.OwnerDocument.CreateAttribute("multi-ignore");
            mi.Value = multiIgnore ? "yes" : "no";
            xe.Attributes.Append(mi);

            // Each stationery entry writes itself into its own "multistationery" element; LoadXml
            // reads every child back, whatever its name.
            XmlElement me0 = xe.OwnerDocument.CreateElement("multistationaries");
            xe.AppendChild(me0);
            foreach (MultiStationery mst in multiStationaries)
            {
                XmlElement el0 = xe.OwnerDocument.CreateElement("multistationery");
                mst.ToXml(el0);
                me0.AppendChild(el0);
            }

            XmlAttribute up = xe.OwnerDocument.CreateAttribute("underlay-path");
            up.Value = this.underlayPath;
            xe.Attributes.Append(up);

            XmlAttribute xp = xe.OwnerDocument.CreateAttribute("overlay-path");
            xp.Value = this.overlayPath;
            xe.Attributes.Append(xp);

            // The current format prefixes these with "metadata-", while the legacy import reads
            // "meta-" names.
            XmlAttribute mt = xe.OwnerDocument.CreateAttribute("metadata-title");
            mt.Value = this.metaTitle;
            xe.Attributes.Append(mt);

            XmlAttribute ma = xe.OwnerDocument.CreateAttribute("metadata-author");
            ma.Value = this.metaAuthor;
            xe.Attributes.Append(ma);

            XmlAttribute msubj = xe.OwnerDocument.CreateAttribute("metadata-subject");
            msubj.Value = this.metaSubject;
            xe.Attributes.Append(msubj);

            XmlAttribute mk = xe.OwnerDocument.CreateAttribute("metadata-keywords");
            mk.Value = this.metaKeywords;
            xe.Attributes.Append(mk);

            XmlAttribute mc = xe.OwnerDocument.CreateAttribute("metadata-creator");
            mc.Value = this.metaCreator;
            xe.Attributes.Append(mc);

            // Saved as integer text and read back with int.Parse.
            XmlAttribute sm = xe.OwnerDocument.CreateAttribute("stationery-method");
            sm.Value = this.stationeryMethod.ToString();
            xe.Attributes.Append(sm);

            XmlAttribute sms = xe.OwnerDocument.CreateAttribute("stationery-pages");
            sms.Value = this.stationeryPages.ToString();
            xe.Attributes.Append(sms);

            // Fields are written in list order as direct children. LoadXml keeps the first of any
            // names that match after trimming and ignoring case.
            foreach (BrimelorField fld in fieldList)
            {
                XmlElement el = xe.OwnerDocument.CreateElement("brimelor-field");
                fld.SaveXml(el);
                xe.AppendChild(el);
            }

            // Filters and conditions are written from their root nodes, and LoadXml clears both
            // roots before reading them back.
            XmlElement filters = xe["filters"];
            if (filters == null)
            {
                filters = xe.OwnerDocument.CreateElement("filters");
                xe.AppendChild(filters);
            }
            else filters.RemoveAll();
            BrimelorFilter.SaveFilters(filters, this.Filter);

            XmlElement cond = xe["conditions"];
            if (cond == null)
            {
                cond = xe.OwnerDocument.CreateElement("conditions");
                xe.AppendChild(cond);
            }
            else cond.RemoveAll();
            BrimelorCondition.SaveConditions(cond, this.condition);

            // Unlike the other containers there is no clearing branch here, because ToXml is
            // always called on the element that is found or created.
            XmlElement dl = xe["default-layout"];
            if (dl == null)
            {
                dl = xe.OwnerDocument.CreateElement("default-layout");
                xe.AppendChild(dl);
            }
            // The default layout always receives the full field list, even when withoutLayouts
            // drops the per-layout elements.
            this.defaultLayout.ToXml(dl, this.fieldList.ToArray());

            XmlElement ll = xe["layouts"];
            if (ll == null)
            {
                ll = xe.OwnerDocument.CreateElement("layouts");
                xe.AppendChild(ll);
            }
            else ll.RemoveAll();

            // With withoutLayouts the layouts element is written empty. Save still stores their
            // PDFs in the archive.
            if (!withoutLayouts)
            {
                foreach (BrimelorLayout layout in this.Layouts)
                {
                    XmlElement el = xe.OwnerDocument.CreateElement("layout");
                    // Each layout gets the full field array, so its XML covers every field name.
                    layout.ToXml(el, this.fieldList.ToArray());
                    ll.AppendChild(el);
                }
            }

            // The split-document flag is saved under the short name "split".
            XmlAttribute attrSplit = xe.OwnerDocument.CreateAttribute("split");
            attrSplit.Value = splitDocument ? "yes" : "no";
            xe.Attributes.Append(attrSplit);

            XmlAttribute attr = xe.OwnerDocument.CreateAttribute("remove-blank");
            attr.Value = this.removeBlank ? "yes" : "no";
            xe.Attributes.Append(attr);

            XmlAttribute attr2 = xe.OwnerDocument.CreateAttribute("remove-pages");
            attr2.Value = this.removePages ? "yes" : "no";
            xe.Attributes.Append(attr2);

            XmlAttribute attr3 = xe.OwnerDocument.CreateAttribute("pages");
            attr3.Value = this.pages.ToString();
            xe.Attributes.Append(attr3);

            XmlAttribute attr4 = xe.OwnerDocument.CreateAttribute("split-pages");
            attr4.Value = this.splitPages ? "yes" : "no";
            xe.Attributes.Append(attr4);

            // The split flags are written as "split-changes" and "split-condition", which are the
            // names LoadXml reads, not the legacy import names.
            XmlAttribute attr5 = xe.OwnerDocument.CreateAttribute("split-changes");
            attr5.Value = this.splitOnChange ? "yes" : "no";
            xe.Attributes.Append(attr5);

            XmlAttribute attr6 = xe.OwnerDocument.CreateAttribute("split-condition");
            attr6.Value = this.splitOnCondition ? "yes" : "no";
            xe.Attributes.Append(attr6);

            // Saved as "split-count", which differs from the legacy "split-page-count" name read
            // on import.
            XmlAttribute attr7 = xe.OwnerDocument.CreateAttribute("split-count");
            attr7.Value = this.splitCount.ToString();
            xe.Attributes.Append(attr7);

            XmlAttribute attr8 = xe.OwnerDocument.CreateAttribute("split-area");
            attr8.Value = this.splitArea;
            xe.Attributes.Append(attr8);

            // The export object writes onto the root element itself, which is where LoadXml's
            // pdfExport.Load reads.
            pdfExport.Save(xe);
        }

        /// <summary>
        /// Attributes that are missing keep their current value, except overwrite and the
        /// multi-stationery settings, which fall back to defaults. Loading over a used instance can
        /// therefore carry earlier settings forward.
        /// </summary>
        private void LoadXml(XmlElement xe, Dictionary<string, byte[]> layoutsData)
        {
            // Without a "barcodes" element the barcodes already in memory are kept.
            XmlElement barcodesElem = xe["barcodes"];
            if (barcodesElem != null)
            {
                this.barcodeData.LoadXml(barcodesElem);
            }

            // Cleared unconditionally, so a file without a columns element ends with no column
            // values.
            this.ColumnsValues.Clear();

            XmlElement e0 = xe["columns"];
            if (e0 != null)
            {
                // The foreach casts every child node, so a comment or other non-element node
                // inside "columns" throws and the attempt is retried.
                foreach (XmlElement column in e0.ChildNodes)
                {
                    if (column.Name == "column")
                    {
                        if (column.HasAttribute("name") && column.HasAttribute("value"))
                        {
                            columnsValues[column.Attributes["name"].Value] = column.Attributes["value"].Value;
                        }
                    }
                }
            }

            // Without an "e-mail" element the current e-mail settings are kept.
            XmlElement emailSettingsElem = xe["e-mail"];
            if (emailSettingsElem != null)
            {
                emailSettings.LoadXml(emailSettingsElem);
            }

            if (xe.HasAttribute("output"))
            {
                outputFolder = xe.Attributes["output"].Value;
            }

            XmlElement mergeElem = xe["merge-settings"];
            if (mergeElem != null)
            {
                // The merge settings read their own element; any exception there fails the whole
                // load attempt.
                mergeResult.FromXml(mergeElem);
            }
            else
            {
                // A template without merge settings resets them to the plain defaults.
                mergeResult.Clear(true);
            }

            if (xe.HasAttribute("date-format"))
            {
                dateFormat = xe.Attributes["date-format"].Value;
            }
            if (xe.HasAttribute("time-format"))
            {
                timeFormat = xe.Attributes["time-format"].Value;
            }
            if (xe.HasAttribute("data"))
            {
                this.dataFolder = xe.Attributes["data"].Value;
            }

            if (xe.HasAttribute("output-link"))
            {
                outputLink = xe.Attributes["output-link"].Value.ToString();
                // Any output link other than XLS, IDX or CSV becomes "NONE".
                if (outputLink != "XLS" && outputLink != "IDX" && outputLink != "CSV" && outputLink != "XLS")
                {
                    // The comparison is case-sensitive, so "xls" in a file becomes "NONE".
                    outputLink = "NONE";
                }
            }

            if (xe.HasAttribute("output-database"))
            {
                // Only the exact text "yes" gives true, so "Yes" or "true" load as false.
                outputDb = (xe.Attributes["output-database"].Value == "yes");
            }

            if (xe.HasAttribute("database-table"))
            {
                dbTable = xe.Attributes["database-table"].Value;
            }

            if (xe.HasAttribute("output-xml"))
            {
                outputXml = (xe.Attributes["output-xml"].Value == "yes");
            }

            if (xe.HasAttribute("remove-white"))
            {
                white = (xe.Attributes["remove-white"].Value == "yes");
            }

            if (xe.HasAttribute("perc-white"))
            {
                // AllowDecimalPoint alone rejects signs and thousands separators, so "-1" or
                // "1,000" throws and the load is retried.
                perc = float.Parse(xe.Attributes["perc-white"].Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
            }

            if (xe.HasAttribute("idx-syntax"))
            {
                idxSyntax = xe.Attributes["idx-syntax"].Value;
            }

            if (xe.HasAttribute("sheet-name"))
            {
                sheetName = xe.Attributes["sheet-name"].Value;
            }

            if (xe.HasAttribute("ocr-settings"))
            {
                // int.Parse throws on a non-numeric value; Load then retries the whole file and,
                // after 20 failures, returns this message.
                ocrSettings = int.Parse(xe.Attributes["ocr-settings"].Value);
            }

            if (xe.HasAttribute("idx-extension"))
            {
                idxExt = xe.Attributes["idx-extension"].Value;
            }

            if (xe.HasAttribute("idx-separator"))
            {
                idxSep = xe.Attributes["idx-separator"].Value;
            }

            if (xe.HasAttribute("idx-delimiter"))
            {
                idxDelim = xe.Attributes["idx-delimiter"].Value;
            }

            if (xe.HasAttribute("idx-header"))
            {
                idxHeader = (xe.Attributes["idx-header"].Value == "yes");
            }

            if (xe.HasAttribute("single-csv"))
            {
                singleCsv = (xe.Attributes["single-csv"].Value == "yes");
            }

            if (xe.HasAttribute("csv-name"))
            {
                csvName = xe.Attributes["csv-name"].Value;
            }

            if (xe.HasAttribute("file"))
            {
                fileName = xe.Attributes["file"].Value;
            }

            if (xe.HasAttribute("decimal-separator"))
            {
                // Read back as the index that SaveXml wrote, for example "1" for a comma decimal
                // separator.
                decimalSeparator = int.Parse(xe.Attributes["decimal-separator"].Value);
            }
            
            if (xe.HasAttribute("thousands-separator"))
            {
                thousandsSeparator = int.Parse(xe.Attributes["thousands-separator"].Value);
            }

            if (xe.HasAttribute("ocr-resolution"))
            {
                ocrResolution = int.Parse(xe.Attributes["ocr-resolution"].Value);
            }

            if (xe.HasAttribute("ocr-quality"))
            {
                ocrQuality = int.Parse(xe.Attributes["ocr-quality"].Value);
            }

            if (xe.HasAttribute("ocr-language"))
            {
                ocrLanguages = xe.Attributes["ocr-language"].Value;
            }

            if (xe.HasAttribute("stop-on-error"))
            {
                stopOnError = (xe.Attributes["stop-on-error"].Value == "yes");
            }

            if (xe.HasAttribute("skip-on-error"))
            {
                skipErrorSplittingPage = (xe.Attributes["skip-on-error"].Value == "yes");
            }

            if (xe.HasAttribute("check-text"))
            {
                checkText = (xe.Attributes["check-text"].Value == "yes");
            }

            if (xe.HasAttribute("autorotate"))
            {
                autorotate = (xe.Attributes["autorotate"].Value == "yes");
            }

            // NumberStyles.Any with invariant culture accepts "1,000.5" and similar. The tolerance
            // is kept unchanged when the attribute is missing.
            if (xe.HasAttribute("tolerance"))
            {
                tolerance = float.Parse(xe.Attributes["tolerance"].Value, NumberStyles.Any, CultureInfo.InvariantCulture);
            }

            if (xe.HasAttribute("min-height"))
            {
                minHeight = float.Parse(xe.Attributes["min-height"].Value, NumberStyles.Any, CultureInfo.InvariantCulture);
            }

            if (xe.HasAttribute("template-horz-position"))
            {
                // Read as the index written under the "template-" name; the legacy name is not
                // consulted here.
                horzPosition = int.Parse(xe.Attributes["template-horz-position"].Value);
            }

            if (xe.HasAttribute("template-vert-position"))
            {
                vertPosition = int.Parse(xe.Attributes["template-vert-position"].Value);
            }

            if (xe.HasAttribute("skip-group"))
            {
                skipGroup = (xe.Attributes["skip-group"].Value == "yes");
            }

            if (xe.HasAttribute("skip-subgroup"))
            {
                skipSubGroup = (xe.Attributes["skip-subgroup"].Value == "yes");
            }

            if (xe.HasAttribute("skip-sub-subgroup"))
            {
                skipSubSubGroup = (xe.Attributes["skip-sub-subgroup"].Value == "yes");
            }

            if (xe.HasAttribute("keep-info"))
            {
                keepInfo = (xe.Attributes["keep-info"].Value == "yes");
            }

            if (xe.HasAttribute("keep-date"))
            {
                this.keepDate = (xe.Attributes["keep-date"].Value == "yes");
            }

            // Missing means off here, not "keep the previous value".
            if (xe.HasAttribute("overwrite"))
            {
                this.overwrite = (xe.Attributes["overwrite"].Value == "yes");
            }
            else
            {
                this.overwrite = false;
            }

            if (xe.HasAttribute("multi-stationery"))
            {
                this.multiStationery = (xe.Attributes["multi-stationery"].Value == "yes");
            }
            else
            {
                this.multiStationery = false;
            }

            if (xe.HasAttribute("multi-error"))
            {
                this.multiError = xe.Attributes["multi-error"].Value;
            }
            else
            {
                this.multiError = "";
            }

            if (xe.HasAttribute("multi-ignore"))
            {
                this.multiIgnore = (xe.Attributes["multi-ignore"].Value == "yes");
            }
            else
            {
                this.multiIgnore = false;
            }

            // The list is cleared even without a multistationaries element, so stationery entries
            // never carry over from a previous load.
            this.multiStationaries.Clear();
            XmlElement el0 = xe["multistationaries"];
            if (el0 != null)
            {
                // Every child element is taken as a stationery entry, whatever its name.
                foreach (XmlElement el in el0.ChildNodes)
                {
                    MultiStationery mst = new MultiStationery();
                    mst.FromXml(el);
                    this.multiStationaries.Add(mst);
                }
            }

            if (xe.HasAttribute("use-underlay"))
            {
                this.useUnderlay = (xe.Attributes["use-underlay"].Value == "yes");
            }

            if (xe.HasAttribute("use-overlay"))
            {
                this.useOverlay = (xe.Attributes["use-overlay"].Value == "yes");
            }

            if (xe.HasAttribute("sign-document"))
            {
                this.signDocument = (xe.Attributes["sign-document"].Value == "yes");
            }

            if (xe.HasAttribute("sign-profile"))
            {
                this.signProfile = xe.Attributes["sign-profile"].Value;
            }

            if (xe.HasAttribute("pdfa"))
            {
                // Parsed with int.Parse, so a non-numeric value fails the attempt.
                this.pdfa = int.Parse(xe.Attributes["pdfa"].Value);
            }

            if (xe.HasAttribute("underlay-path"))
            {
                this.underlayPath = xe.Attributes["underlay-path"].Value;
            }

            if (xe.HasAttribute("overlay-path"))
            {
                this.overlayPath = xe.Attributes["overlay-path"].Value;
            }

            if (xe.HasAttribute("metadata-title"))
            {
                this.metaTitle = xe.Attributes["metadata-title"].Value;
            }

            if (xe.HasAttribute("metadata-author"))
            {
                this.metaAuthor = xe.Attributes["metadata-author"].Value;
            }

            if (xe.HasAttribute("metadata-subject"))
            {
                this.metaSubject = xe.Attributes["metadata-subject"].Value;
            }

            if (xe.HasAttribute("metadata-keywords"))
            {
                this.metaKeywords = xe.Attributes["metadata-keywords"].Value;
            }

            if (xe.HasAttribute("metadata-creator"))
            {
                this.metaCreator = xe.Attributes["metadata-creator"].Value;
            }

            if (xe.HasAttribute("stationery-method"))
            {
                // Stationery values use int.Parse here, unlike the TryParse used by the legacy
                // import.
                this.stationeryMethod = int.Parse(xe.Attributes["stationery-method"].Value);
            }

            if (xe.HasAttribute("stationery-pages"))
            {
                this.stationeryPages = int.Parse(xe.Attributes["stationery-pages"].Value);
            }

            if (xe.HasAttribute("compress"))
            {
                this.compress = (xe.Attributes["compress"].Value == "yes");
            }

            if (xe.HasAttribute("compress-profile"))
            {
                this.compressProfile = xe.Attributes["compress-profile"].Value;
            }

            if (xe.HasAttribute("enable-filters"))
            {
                this.enableFilters = (xe.Attributes["enable-filters"].Value == "yes");
            }

            // Fields are rebuilt only from direct "brimelor-field" children of the root, which is
            // where SaveXml places them.
            this.fieldList.Clear();

            foreach (XmlNode node in xe.ChildNodes)
            {
                if (node.Name == "brimelor-field")
                {
                    // The name test comes first, so only nodes named "brimelor-field" are cast;
                    // other children such as comments are skipped safely here.
                    XmlElement el = node as XmlElement;

                    BrimelorField fld = BrimelorField.FromXml(el);

                    // Field names are compared trimmed and ignoring case. The first one wins, and
                    // later duplicates are dropped without notice.
                    bool ek = false;
                    foreach (BrimelorField f in this.fieldList)
                    {
                        // Names are trimmed and lower-cased before comparing, so " Amount" and
                        // "amount " count as one field and the second is dropped.
                        if (f.Name.ToLower().Trim() == fld.Name.ToLower().Trim())
                        {
                            ek = true;
                            break;
                        }
                    }

                    if (!ek)
                    {
                        this.fieldList.Add(fld);
                    }
                }
            }

            // The filter root is cleared before loading, so a file without "filters" ends up with
            // no filters.
            this.filter.Clear();
            XmlElement el2 = xe["filters"];
            if (el2 != null)
            {
                BrimelorFilter.LoadFilters(el2, this.Filter);
            }

            // The condition root is cleared before loading, so a file without "conditions" ends up
            // with none.
            this.condition.Clear();
            XmlElement el1 = xe["conditions"];
            if (el1 != null)
            {
                BrimelorCondition.LoadConditions(el1, this.condition);
            }

            // Without this element the default layout keeps its existing areas and prototype from
            // before the load.
            XmlElement el3 = xe["default-layout"];
            if (el3 != null)
            {
                this.defaultLayout.FromXml(el3, layoutsData);
            }

            // Named layouts are always rebuilt from the file; a file without "layouts" ends up
            // with none.
            this.layouts.Clear();
            XmlElement el4 = xe["layouts"];
            if (el4 != null)
            {
                foreach (XmlElement el in el4.ChildNodes)
                {
                    if (el.Name == "layout")
                    {
                        // A layout element needs a name attribute, or this line throws and the
                        // load is retried.
                        BrimelorLayout layout = new BrimelorLayout(el.Attributes["name"].Value);

                        // A true result from FromXml marks the template dirty, so the caller sees
                        // that loading changed its contents.
                        if (layout.FromXml(el, layoutsData))
                        {
                            dirty = true;
                        }

                        // Layouts keep the order of their elements in the file.
                        this.layouts.Add(layout);
                    }
                }
            }

            // The split settings keep their current values when missing, so loading over a used
            // instance can carry them forward.
            if (xe.HasAttribute("split"))
            {
                this.splitDocument = (xe.Attributes["split"].Value == "yes");
            }

            if (xe.HasAttribute("remove-blank"))
            {
                this.removeBlank = (xe.Attributes["remove-blank"].Value == "yes");
            }

            if (xe.HasAttribute("remove-pages"))
            {
                this.removePages = (xe.Attributes["remove-pages"].Value == "yes");
            }

            if (xe.HasAttribute("pages"))
            {
                // int.Parse throws on a non-numeric value and fails this attempt.
                pages = int.Parse(xe.Attributes["pages"].Value);
            }

            if (xe.HasAttribute("split-pages"))
            {
                splitPages = (xe.Attributes["split-pages"].Value == "yes");
            }

            if (xe.HasAttribute("split-changes"))
            {
                // Read from "split-changes", the name SaveXml writes, not from the legacy
                // "split-on-change".
                this.splitOnChange = (xe.Attributes["split-changes"].Value == "yes");
            }

            if (xe.HasAttribute("split-condition"))
            {
                this.splitOnCondition = (xe.Attributes["split-condition"].Value == "yes");
            }

            if (xe.HasAttribute("split-count"))
            {
                splitCount = int.Parse(xe.Attributes["split-count"].Value);
            }

            if (xe.HasAttribute("split-area"))
            {
                splitArea = xe.Attributes["split-area"].Value;
            }

            // Export settings are read from the same root element, after the layouts.
            pdfExport.Load(xe);
        }

        /// <summary>
        /// Resets to the defaults of a new template. addedNew is passed only to the merge settings,
        /// and a new PDFExport object replaces the old one, so earlier references to Exports no
        /// longer see changes.
        /// </summary>
        public void Clear(bool addedNew)
        {
            // Only the barcode list is cleared; other barcode settings on the object are left as
            // they are.
            barcodeData.Barcodes.Clear();

            // Clearing the name means a following Save(bool) writes nothing until a new name is
            // set.
            this.Name = "";
            this.skipGroup = false;
            this.skipSubGroup = false;
            this.skipSubSubGroup = false;
            this.keepInfo = false;
            this.keepDate = false;
            this.multiStationery = false;
            this.stationeryPages = 1;
            this.compress = false;
            this.enableFilters = false;
            this.ocrSettings = 0;
            // Same starting tolerance as the field initialiser, unlike the legacy import's
            // fallback value.
            this.tolerance = 1000;
            this.minHeight = 0;
            this.horzPosition = 0;
            this.vertPosition = 0;
            this.fieldList.Clear();
            this.dirty = false;
            this.outputFolder = "";
            this.dataFolder = "";
            // Reset to "NONE", while the field initialiser starts at "XLS", so a fresh instance
            // and a cleared one differ here.
            this.outputLink = "NONE";
            this.outputXml = false;
            this.outputDb = false;
            this.dbTable = "";
            this.white = false;
            this.idxSyntax = "";
            this.sheetName = "PDFmdx";
            this.idxExt = "csv";
            this.idxSep = ";";
            this.idxDelim = "\"";
            // Both CSV options reset to true, while singleCsv's field initialiser is false.
            this.idxHeader = true;
            this.csvName = "";
            this.singleCsv = true;
            this.fileName = "%FILENAME%";
            this.ocrResolution = 300;
            this.ocrQuality = 0;
            // The OCR language follows the UI culture here but the current culture in the field
            // initialiser, so the two can differ.
            this.ocrLanguages = Thread.CurrentThread.CurrentUICulture.ToString().StartsWith("de") ?  "deu" : "eng";

            // Empties the field list, which the line setting the defaults above already cleared.
            this.ClearFields();
            // Resets both separators and then reapplies the culture rule for the decimal
            // separator.
            DefaultSeparators();

            // Named layouts are removed, but the default layout and its areas are not touched.
            this.layouts.Clear();

            this.condition.Clear();

            this.filter.Clear();

            this.pdfa = 0;

            this.useUnderlay = false;
            this.underlayPath = "";

            this.useOverlay = false;
            this.overlayPath = "";

            this.stationeryMethod = 0;

            this.signDocument = false;

            this.metaTitle = "";
            this.metaAuthor = "";
            this.metaSubject = "";
            this.metaKeywords = "";
            this.metaCreator = "PDFmdx";

            // E-mail settings are reset in place, so references to EmailSettings stay valid.
            this.emailSettings.Clear();

            this.splitDocument = false;
            this.removeBlank = false;
            this.removePages = false;
            this.pages = 1;
            this.splitPages = false;
            this.splitOnChange = false;
            autorotate = false;
            this.splitOnCondition = false;
            this.splitCount = 1;
            this.splitArea = "";

            // The merge settings are the only part that receives addedNew; Import passes false.
            mergeResult.Clear(addedNew);

            this.pdfExport = new PDFExport();

            checkText = false;
        }

        /// <summary>
        /// Decimal separator index 1 is chosen only for cultures whose name starts with "de".
        /// </summary>
        private void DefaultSeparators()
        {
            decimalSeparator = 0;
            thousandsSeparator = 0;
            // Any German-language culture, for example de-DE, de-AT or de-CH, gives "de" and
            // selects decimal index 1; the thousands index stays 0 for every culture.
            string s = Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName;
            if (s == "de")
            {
                decimalSeparator = 1;
            }
        }

        public BrimelorField CreateField(string name)
        {
            // Only creates and trims the field; it is not added to the list until AddField is
            // called with it.
            return new BrimelorField(name.Trim());
        }

        /// <summary>
        /// Clears only the list; areas already in the layouts keep their names.
        /// </summary>
        public void ClearFields()
        {
            this.fieldList.Clear();
        }

        /// <summary>
        /// Each layout and the default layout get an area for the new field, so field and area
        /// names stay in step.
        /// </summary>
        public void AddField(BrimelorField field)
        {
            // No duplicate check is made, so adding the same name twice adds a second field and a
            // second area per layout.
            this.fieldList.Add(field);

            foreach (BrimelorLayout layout in this.Layouts)
            {
                layout.AddArea(field.Name);
            }

            defaultLayout.AddArea(field.Name);
        }

        /// <summary>
        /// Matching is exact and case-sensitive. Only the first field with that name is removed,
        /// along with its areas.
        /// </summary>
        public void DeleteField(string name)
        {
            // Names are compared exactly here, unlike LoadXml's trimmed, lower-cased comparison.
            BrimelorField result = null;
            foreach (BrimelorField field in this.fieldList)
            {
                if (field.Name == name)
                {
                    result = field;
                    break;
                }
            }

            if (result != null)
            {
                // Removes the field from the list first, then the areas with the same name from
                // every layout.
                this.fieldList.Remove(result);

                foreach (BrimelorLayout layout in this.Layouts)
                {
                    layout.DeleteArea(result.Name);
                }

                defaultLayout.DeleteArea(result.Name);
            }
        }

        /// <summary>
        /// Layouts without a prototype take the default's. Areas with an empty rectangle copy page
        /// and rectangle from the default area of the same name.
        /// </summary>
        public void UseDefault()
        {
            // Fills gaps in the named layouts from the default layout without changing areas that
            // already have a rectangle.
            foreach (BrimelorLayout layout in this.Layouts)
            {
                if (layout.Prototype.Length == 0)
                {
                    layout.Prototype = defaultLayout.Prototype;
                }

                foreach (BrimelorFieldLayout mfl in layout.Areas)
                {
                    // RectangleF.IsEmpty is true when width or height is zero or less, so a
                    // zero-width area also copies the default position.
                    if (mfl.Rect.IsEmpty)
                    {
                        foreach (BrimelorFieldLayout mda in defaultLayout.Areas)
                        {
                            // The first default area with the same exact name is used, and the
                            // search stops there.
                            if (mfl.Name == mda.Name)
                            {
                                mfl.Page = mda.Page;
                                mfl.Rect = mda.Rect;

                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Renames the first exact match only, and renames the layout areas to match. No check is
        /// made for an existing field with the new name.
        /// </summary>
        public void RenameField(string oldName, string newName)
        {
            // The field object is renamed in place, so references to it see the new name.
            foreach (BrimelorField field in this.fieldList)
            {
                if (field.Name == oldName)
                {
                    field.Name = newName;

                    foreach (BrimelorLayout layout in this.Layouts)
                    {
                        layout.RenameArea(oldName, newName);
                    }

                    defaultLayout.RenameArea(oldName, newName);
                    break;
                }
            }
        }

        public static string GetFolder()
        {
            // Templates are shared by all users in the common application data folder, and the
            // trailing backslash lets callers append the name directly.
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\PDFmdx\\";
        }

        /// <summary>
        /// Creates the shared folder on first use and returns full file paths, not template names.
        /// </summary>
        public static string[] GetTemplates()
        {
            string folder = GetFolder();
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }        

            // Only files ending in ".pmdx" are listed; the legacy import parts are never kept in
            // this folder.
            return Directory.GetFiles(folder, "*.pmdx");
        }

        /// <summary>
        /// Copied from the category on legacy import and saved as the "output" attribute.
        /// </summary>
        string outputFolder = "";
        public string OutputFolder
        {
            get { return outputFolder; }
            set { outputFolder = value; }
        }

        /// <summary>
        /// The setter can replace the merge settings, and LoadXml and Clear then work on whichever
        /// object is current.
        /// </summary>
        MergeSettings mergeResult = new MergeSettings();
        public MergeSettings MergeResult
        {
            get { return mergeResult; }
            set { mergeResult = value; }
        }

        string dataFolder = "";
        public string DataFolder
        {
            get { return dataFolder; }
            set { dataFolder = value; }
        }
        /// <summary>
        /// Starts at "XLS", but both LoadXml's mapping and Clear can turn it into "NONE".
        /// </summary>
        string outputLink = "XLS";
        public string OutputLink
        {
            get { return outputLink; }
            set { outputLink = value; }
        }

        bool outputXml = false;
        public bool OutputXml
        {
            get { return outputXml; }
            set { outputXml = value; }
        }

        bool outputDb = false;
        public bool OutputDb
        {
            get { return outputDb; }
            set { outputDb = value; }
        }

        string dbTable = "";
        public string DbTable
        {
            get { return dbTable; }
            set { dbTable = value; }
        }

        /// <summary>
        /// Saved as "remove-white"; loaded only when the attribute exists.
        /// </summary>
        bool white = false;
        public bool White
        {
            get { return white; }
            set { white = value; }
        }

        /// <summary>
        /// Starts at 5; saved as "perc-white" and parsed back with only a decimal point allowed.
        /// </summary>
        float perc = 5;
        public float Perc
        {
            get { return perc; }
            set { perc = value; }
        }

        string idxSyntax = "";
        public string IdxSyntax
        {
            get { return idxSyntax; }
            set { idxSyntax = value; }
        }

        /// <summary>
        /// The index-file settings start as "csv", ";" and a double quote, and Clear restores the
        /// same three values.
        /// </summary>
        string idxExt = "csv";
        public string IdxExt
        {
            get { return idxExt; }
            set { idxExt = value; }
        }

        string idxSep = ";";
        public string IdxSep
        {
            get { return idxSep; }
            set { idxSep = value; }
        }

        string idxDelim = "\"";
        public string IdxDelim
        {
            get { return idxDelim; }
            set { idxDelim = value; }
        }

        string sheetName = "PDFmdx";
        public string SheetName
        {
            get { return sheetName; }
            set { sheetName = value; }
        }

        bool idxHeader = true;
        public bool IdxHeader
        {
            get { return idxHeader; }
            set { idxHeader = value; }
        }

        string csvName = "";
        public string CsvName
        {
            get { return csvName; }
            set { csvName = value; }
        }

        /// <summary>
        /// Starts false here, but Clear sets it to true.
        /// </summary>
        bool singleCsv = false;
        public bool SingleCsv
        {
            get { return singleCsv; }
            set { singleCsv = value; }
        }

        string fileName = "%FILENAME%";
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        /// <summary>
        /// The constructor's DefaultSeparators call sets this again, so 0 holds only for non-German
        /// cultures.
        /// </summary>
        int decimalSeparator = 0;
        public int DecimalSeparator
        {
            get { return decimalSeparator; }
            set { decimalSeparator = value; }
        }

        int thousandsSeparator = 0;
        public int ThousandsSeparator
        {
            get { return thousandsSeparator; }
            set { thousandsSeparator = value; }
        }

        int ocrResolution = 300;
        public int OcrResolution
        {
            get { return ocrResolution; }
            set { ocrResolution = value; }
        }

        int ocrQuality = 0;
        public int OcrQuality
        {
            get { return ocrQuality; }
            set { ocrQuality = value; }
        }

        /// <summary>
        /// Uses the lower-cased culture name with a "de-" prefix, so "de-DE" gives "deu" while the
        /// neutral culture "de" gives "eng".
        /// </summary>
        string ocrLanguages = Thread.CurrentThread.CurrentCulture.Name.ToLower().StartsWith("de-") ? "deu" : "eng";
        public string OcrLanguages
        {
            get { return ocrLanguages; }
            set { ocrLanguages = value; }
        }

        bool compress = false;
        public bool Compress
        {
            get { return compress; }
            set { compress = value; }
        }

        string compressProfile = "";
        public string CompressProfile
        {
            get { return compressProfile; }
            set { compressProfile = value; }
        }

        /// <summary>
        /// The one list of fields; every layout keeps an area per name through AddField,
        /// DeleteField and RenameField.
        /// </summary>
        List<BrimelorField> fieldList = new List<BrimelorField>();
        /// <summary>
        /// Stamp fields are included when stamp is true, and other fields when regular is true.
        /// With both false the result is empty.
        /// </summary>
        public BrimelorField[] GetFields(bool regular, bool stamp)
        {
            List<BrimelorField> list = new List<BrimelorField>();

            foreach (BrimelorField field in fieldList)
            {
                // && binds tighter than ||, so a stamp field is included when stamp is true and
                // any other field when regular is true.
                if (field.StampType && stamp || !field.StampType && regular)
                {
                    list.Add(field);
                }
            }

            // Returns a new array, so changing the array does not change fieldList.
            return list.ToArray();
        }

        /// <summary>
        /// Saved as "stop-on-error" and loaded only when present.
        /// </summary>
        bool stopOnError = false;
        public bool StopOnError
        {
            get { return stopOnError; }
            set { stopOnError = value; }
        }

        /// <summary>
        /// Stored under the shorter attribute name "skip-on-error" by both SaveXml and LoadXml.
        /// </summary>
        bool skipErrorSplittingPage = false;
        public bool SkipErrorSplittingPage
        {
            get { return skipErrorSplittingPage; }
            set { skipErrorSplittingPage = value; }
        }
    }
}
