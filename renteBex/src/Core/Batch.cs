/*
 * Reads a batch definition from XML into ordered groups of actions, batch-wide settings, an
 * optional file queue and variables, and runs the actions against one file. Batch.ReadFromXml
 * builds a BatchGroup for each "group" element, and each group wraps its "action" elements in
 * BatchAction objects that keep their raw XML. Batch.Run initialises one ActionContext, copies the
 * variables into it, runs the first ExtractVars action of each group, picks the action after which
 * the post-modify step runs, and then runs the groups in order. Every group and action shares that
 * context and its error list, which is how StopOnFirstError ends the run early. Variable
 * replacement works on a batch XML string before it is parsed, and only BatchSettings writes
 * anything back to XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NETCommon.DataAccessLayer;
using System.Xml;
using renteBex.Actions;
using NETCommon;
using Shell = NETCommon.Shell;
using System.IO;
using renteBex.Core.Properties;


namespace renteBex.Core
{
    public enum BatchMode { All, OnlyActions, OnlyLanguage }


    /// <summary>
    /// An ordered list of actions read from "action" child elements. Writing back to XML is not
    /// performed.
    /// </summary>
    public class BatchGroup : XmlDataObject
    {
        List<BatchAction> actions = new List<BatchAction>();

        public override void ReadFromXml(XmlElement el)
        {
            // Clearing first makes a second read replace the actions instead of appending to them.
            actions.Clear();
            foreach (XmlNode node in el.ChildNodes)
            {
                if (node.NodeType != XmlNodeType.Element) continue;
                // The name comparison is case-sensitive, so an element named "Action" is ignored.
                if (node.Name != "action") continue;
                // The action keeps its element's OuterXml and reads its type and enabled flag from
                // child elements. A missing "type" child gives an empty type.
                BatchAction action = new BatchAction(node as XmlElement);
                actions.Add(action);
            }
        }

        public override void WriteToXml(XmlWriter writer, bool writeElement)
        {
        }

        /// <summary>
        /// Exceptions that reach the catch below are logged and swallowed, so the caller sees
        /// neither an exception nor a new entry in context.Errors.
        /// </summary>
        public void Run(string filePath, ActionContext context)
        {
            try
            {
                renteBexLogEntry e = new renteBexLogEntry() { FilePath = filePath };
                e.Format = "BatchGroup:Run";
                Log.Information(e);


                foreach (BatchAction a in actions)
                {
                    if( a == null ) continue;
                    // ExtractVars actions are skipped here because Batch.Run already executes them
                    // before the groups run.
                    if( a.Type.ToLower() == "ExtractVars".ToLower() ) continue;

                    Log.Information("Before action.Run(): {0}", a.Type);
                    // BatchAction.Run records failures in context.Errors instead of throwing,
                    // which is why the check below reads the error list.
                    a.Run(filePath, context);
                    Log.Information("After action.Run(): {0}", a.Type);

                    // Errors accumulate in the shared context across groups. An error from an
                    // earlier group therefore also stops this group right after its first action
                    // when StopOnFirstError is set.
                    if (context.Errors.Count > 0 && context.StopOnFirstError) break;
                }

                Log.Information("End BatchGroup:Run");

            }
            catch(Exception er)
            {
                renteBexLogEntry e = new renteBexLogEntry() { Exception = er };
                e.Format = "BatchGroup:Run general error";
                Log.Error(e);
            }
        }



        /// <summary>
        /// The live list is returned, so changes made through it alter what Run executes.
        /// </summary>
        public List<BatchAction> Actions
        {
            get { return actions; }
        }
    }

    public class BatchSettings : XmlDataObject
    {
        /// <summary>
        /// These defaults apply only until ReadFromXml runs, because ReadFromXml sets every value
        /// again. PdfAZugferdVersion is not set here and stays null until then.
        /// </summary>
        public BatchSettings()
        {
            DeleteActionPages = false;
            DisplayStatus = false;
            AutoPreview = false;
            AskOptions = false;
            AllowAddRemove = true;
            AllowChangeOrder = true;
            AllowImport = true;
            DisableAdvanced = false;
            PdfALevel = 0;
            PdfAConvertToImage = false;
            PdfAConvertToImageRes = 200;
            PdfAZugferd = false;
            // The constructor defaults differ from the XML defaults for the ZUGFeRD level: ""
            // here, "BASIC" when read from an element with no "pdfa-zugferd-level".
            PdfAZugferdFile = "";
            PdfAZugferdDelete = false;
            PdfAZugferdLevel = "";
            PdfAZugferdLevel_defined = false;

        }

        public bool DeleteActionPages { get; set; }
        public bool AutoPreview { get; set; }
        public bool AskOptions { get; set; }
        public bool DisplayStatus { get; set; }
        public bool AllowAddRemove { get; set; }
        public bool AllowChangeOrder { get; set; }
        public bool AllowImport { get; set; }
        public bool DisableAdvanced { get; set; }

        /// <summary>
        /// These flags are set only by ReadFromXml, so they stay false on an instance that has
        /// never read XML.
        /// </summary>
        public bool IsDeleteActionPagesDefined { get; private set; }
        public bool IsDisplayStatusDefined { get; private set; }
        public bool IsAutoPreviewDefined { get; private set; }
        public bool IsAskOptionsDefined { get; private set; }
        public bool IsAllowAddRemoveDefined { get; private set; }
        public bool IsAllowChangeOrderDefined { get; private set; }
        public bool IsAllowImportDefined { get; private set; }
        public bool IsDisableAdvancedDefined { get; private set; }

        public int PdfALevel { get; private set; }
        public bool PdfAConvertToImage { get; private set; }
        /// <summary>
        /// Unlike the other PDF/A values, the resolution and its defined flag have public setters
        /// and can be changed after reading.
        /// </summary>
        public int PdfAConvertToImageRes { get; set; }
        public bool PdfAZugferd { get; private set; }
        public string PdfAZugferdFile { get; private set; }
        public bool PdfAZugferdDelete { get; private set; }
        public string PdfAZugferdLevel { get; private set; }
        public string PdfAZugferdVersion { get; private set; }

        public bool PdfALevel_defined { get; private set; }
        public bool PdfAConvertToImage_defined { get; private set; }
        public bool PdfAConvertToImageRes_defined { get; set; }
        public bool PdfAZugferd_defined { get; private set; }
        public bool PdfAZugferdFile_defined { get; private set; }
        public bool PdfAZugferdDelete_defined { get; private set; }
        public bool PdfAZugferdLevel_defined { get; private set; }
        public bool PdfAZugferdVersion_defined { get; private set; }




        /// <summary>
        /// The "defined" flags record whether each element was present, so callers can tell an
        /// explicit value from a default.
        /// </summary>
        public override void ReadFromXml(XmlElement el)
        {

            ElementRW elRw = new ElementRW(el);
            DeleteActionPages = elRw.GetBool("deleteactionpages", false);
            AutoPreview = elRw.GetBool("autopreview", false);
            AskOptions = elRw.GetBool("askoptions", false);
            // DisplayStatus defaults to true when read from XML, but the constructor sets it to
            // false.
            DisplayStatus = elRw.GetBool("display-status", true);

            // Example: pdfa-level 1 with pdfa-zugferd true gives PdfALevel 3, while
            // PdfALevel_defined is still true because the element exists.
            PdfALevel = elRw.GetInt32("pdfa-level", 0);
            PdfAConvertToImage = elRw.GetBool("pdfa-convert-image", false);
            PdfAConvertToImageRes = elRw.GetInt32("pdfa-convert-image-res", 200);
            PdfAZugferd = elRw.GetBool("pdfa-zugferd", false);
            PdfAZugferdFile = elRw.GetString("pdfa-zugferd-file", "");
            PdfAZugferdDelete = elRw.GetBool("pdfa-zugferd-delete", false);
            PdfAZugferdLevel = elRw.GetString("pdfa-zugferd-level", "BASIC");
            PdfAZugferdVersion = elRw.GetString("pdfa-zugferd-version", "ZUGFeRD 1.0");
            // Enabling ZUGFeRD forces the PDF/A level to 3 whatever pdfa-level says. The
            // pdfa-level defined flag still reflects only the XML.
            if (PdfAZugferd) PdfALevel = 3;

            AllowAddRemove = elRw.GetBool("allowaddremove", true);
            AllowChangeOrder = elRw.GetBool("allowchangeorder", true);
            AllowImport = elRw.GetBool("allowimport", true);
            DisableAdvanced = elRw.GetBool("disable-advanced", false);

            // The XmlElement indexer returns the first child element with that name, or null. An
            // element that is present but empty therefore still counts as defined.
            IsDeleteActionPagesDefined = el["deleteactionpages"] != null;
            IsAutoPreviewDefined = el["autopreview"] != null;
            IsAskOptionsDefined = el["askoptions"] != null;
            IsDisplayStatusDefined = el["display-status"] != null;
            IsAllowAddRemoveDefined = el["allowaddremove"] != null;
            IsAllowChangeOrderDefined = el["allowchangeorder"] != null;
            IsAllowImportDefined = el["allowimport"] != null;
            IsDisableAdvancedDefined = el["disable-advanced"] != null;

            PdfALevel_defined = el["pdfa-level"] != null;
            PdfAConvertToImage_defined = el["pdfa-convert-image"] != null;
            PdfAConvertToImageRes_defined = el["pdfa-convert-image-res"] != null;
            PdfAZugferd_defined = el["pdfa-zugferd"] != null;
            PdfAZugferdFile_defined = el["pdfa-zugferd-file"] != null;
            PdfAZugferdDelete_defined = el["pdfa-zugferd-delete"] != null;
            PdfAZugferdLevel_defined = el["pdfa-zugferd-level"] != null;
            PdfAZugferdVersion_defined = el["pdfa-zugferd-version"] != null;
        }

        /// <summary>
        /// Only deleteactionpages is written, so the other settings do not round-trip.
        /// </summary>
        public override void WriteToXml(XmlWriter writer, bool writeElement)
        {
            using (ElementRW elRw = new ElementRW(writer, writeElement ? "settings" : ""))
            {
                elRw.WriteBool("deleteactionpages", DeleteActionPages);
            }
        }
    }

    public class BatchQueue : XmlDataObject
    {

        public BatchQueue()
        {
            // Because a current document is created here, HasCurrentDocument is true before any
            // XML is read.
            this.Documents = new List<BatchQueueFile>();
            this.CurrentDocument = new BatchQueueFile() { IsCurrentDocument = true };
            this.ClearQueue = false;
        }

        public bool Enable { get; private set; }
        public bool Process { get; private set; }
        public bool DeleteOriginalFiles { get; private set; }
        public bool ClearQueue { get; private set; }

        public List<BatchQueueFile> Documents { get; private set; }
        public BatchQueueFile CurrentDocument { get; private set; }

        public bool HasCurrentDocument { get { return CurrentDocument != null; } }

        /// <summary>
        /// CurrentDocument becomes null unless a "currentdocument" element exists, although the
        /// constructor always creates one.
        /// </summary>
        public override void ReadFromXml(XmlElement el)
        {
            ElementRW elRw = new ElementRW(el);
            Enable = elRw.GetBool("enable", false);
            Process = elRw.GetBool("process", false);
            DeleteOriginalFiles = elRw.GetBool("delete-original", false);
            ClearQueue = elRw.GetBool("clear-queue", false);

            // Both are reset so that a second read replaces the earlier queue instead of adding to
            // it.
            Documents.Clear();
            CurrentDocument = null;

            if (el["currentdocument"] != null)
            {
                CurrentDocument = new BatchQueueFile() { IsCurrentDocument = true };
                CurrentDocument.ReadFromXml(el["currentdocument"]);
            }
            if (el["documents"] != null)
            {
                // GetElementsByTagName also matches nested "document" elements, not only direct
                // children.
                foreach (XmlElement docEl in el["documents"].GetElementsByTagName("document"))
                {
                    // IsCurrentDocument is false here, so ReadFromXml does not read "addcurrent"
                    // for queued documents.
                    BatchQueueFile doc = new BatchQueueFile() { IsCurrentDocument = false, AddCurrentDocument = false };
                    doc.ReadFromXml(docEl);
                    Documents.Add(doc);
                }
            }
        }

        public override void WriteToXml(XmlWriter writer, bool writeElement)
        {
        }



    }

    public class BatchQueueFile : XmlDataObject
    {
        public BatchQueueFile()
        {
            AddCurrentDocument = false;
            IsCurrentDocument = false;
        }

        /// <summary>
        /// This flag must be set before ReadFromXml, because ReadFromXml reads "addcurrent" only
        /// when it is true.
        /// </summary>
        public bool IsCurrentDocument { get; set; } // Read by code..

        public bool AddCurrentDocument { get; set; } // Read by batch...
        public string Bookmark { get; set; }
        public string Path { get; set; }

        /// <summary>
        /// True only for a non-empty path to an existing file.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // The file check happens on each access, so the result can change as files appear
                // or disappear.
                if (!string.IsNullOrEmpty(Path) && Shell.FileName.SafeFileExists(Path)) return true; else return false;
            }
        }

        /// <summary>
        /// An explicit bookmark wins. Otherwise the file name without its extension is used, or ""
        /// when the file does not exist.
        /// </summary>
        public string ComputedBookmark
        {
            get
            {
                // Example: with no bookmark and an existing file at Path "invoice.pdf", the
                // bookmark is "invoice". If that file is missing, the bookmark is "".
                if( !string.IsNullOrEmpty(Bookmark) ) return Bookmark;
                else if (!IsValid) return "";
                else return System.IO.Path.GetFileNameWithoutExtension(Path);
            }
        }


        public override void ReadFromXml(XmlElement el)
        {
            ElementRW elRw = new ElementRW(el);
            Bookmark = elRw.GetString("bookmark");
            Path = elRw.GetString("path");
            // "addcurrent" is read only for the current document. Set IsCurrentDocument before
            // calling this.
            if (IsCurrentDocument) AddCurrentDocument = elRw.GetBool("addcurrent", false);
        }

        public override void WriteToXml(XmlWriter writer, bool writeElement)
        {
        }
    }

    public class Batch : XmlDataObject
    {
        internal Batch()
        {
            // Settings stays null until ReadFromXml finds a "settings" element.
            Groups = new List<BatchGroup>();
            Queue = null;
            // This one collection is kept for the object's lifetime, and ReadFromXml refills it or
            // clears it rather than replacing it.
            Variables = new VariableCollection();
        }

        internal Batch(Application app)
            : this()
        {
            // The application supplies the stationeries that the one-argument Run puts into its
            // context.
            Application = app;
        }

        public IList<BatchGroup> Groups { get; private set; }

        public Application Application { get; private set; }

        public BatchSettings Settings { get; private set; }

        public BatchQueue Queue { get; private set; }

        public VariableCollection Variables { get; private set; }

        /// <summary>
        /// Instances are built from every group in order, disabled actions included. Actions whose
        /// definition is invalid or cannot be applied are dropped.
        /// </summary>
        public IAction[] CreateActions()
        {
            List<IAction> actions = new List<IAction>();
            foreach (BatchGroup group in Groups)
            {
                foreach (BatchAction action in group.Actions)
                {
                    IAction nAction = action.CreateAction();
                    if (nAction == null) continue;
                    actions.Add(nAction);
                }
            }
            return actions.ToArray();
        }

        #region variables replacement

        /// <summary>
        /// Plain substring replacement in enumeration order. A name that is a prefix of another
        /// name, or a value that contains a name, affects later replacements.
        /// </summary>
        private static string ReplaceVars( VariableCollection variables, string text)
        {
            // Example: if "$a" = "x" is enumerated before "$ab" = "y", the text "$ab" becomes "xb"
            // and "$ab" never matches.
            foreach (Variable v in variables)
            {
                // String.Replace is ordinal and case-sensitive. It treats a null value as empty
                // and throws ArgumentException for an empty name.
                text = text.Replace(v.Name, v.Value);
            }
            return text;
        }
      
        /// <summary>
        /// Attributes are replaced at every level. Text is replaced only in elements with no child
        /// elements, because setting InnerText would erase those children.
        /// </summary>
        private static void ReplaceBatchVars(XmlElement el, VariableCollection variables)
        {
           // The replaced text comes from the element's original InnerText, taken before the
           // children are changed. It is written back only when there are no child elements.
           string data = el.InnerText;
           data = ReplaceVars( variables, data );
           foreach (XmlAttribute a in el.Attributes)
           {
               a.Value = ReplaceVars(variables, a.Value);
           }

           // An element with both text and child elements (mixed content) keeps its own text
           // unreplaced, although its children are still processed.
           bool isAElement = false;
           foreach (XmlNode tNode in el.ChildNodes)
           {
               if (tNode.NodeType == XmlNodeType.Element)
               {
                   ReplaceBatchVars(tNode as XmlElement, variables);
                   isAElement = true;
               }
           }
           if (!isAElement)
           {
               // The InnerText setter escapes markup characters. A value containing "<" therefore
               // becomes text, not new elements.
               el.InnerText = data;
           }
        }

        public static string ReplaceBatchVars(string batchXML, VariableCollection variables)
        {
            XmlDocument doc = new XmlDocument();
            // Malformed XML throws XmlException here, and nothing in this method catches it.
            doc.LoadXml(batchXML);
            ReplaceBatchVars(doc.DocumentElement, variables);
            // Only the root element's markup is returned, so an XML declaration or comments
            // outside the root are dropped.
            return doc.DocumentElement.OuterXml;
        }
        #endregion




        /// <summary>
        /// Disabled actions and actions that would fail to create are counted too, so true does not
        /// mean anything will run.
        /// </summary>
        public bool AreActions()
        {
            int n = 0;
            foreach (BatchGroup bg in Groups) { n += bg.Actions.Count; }
            return n > 0;
        }


        /// <summary>
        /// Settings, Queue and Variables are reset when their elements are absent. Settings that
        /// fail to parse become null instead of throwing.
        /// </summary>
        public override void ReadFromXml(XmlElement el)
        {
            // Only direct "group" children are read, matched case-sensitively, and they keep
            // document order.
            Groups.Clear();
            foreach (XmlNode node in el.ChildNodes)
            {
                if (node.NodeType != XmlNodeType.Element) continue;
                if (node.Name != "group") continue;
                BatchGroup grp = new BatchGroup();
                grp.ReadFromXml(node as XmlElement);
                Groups.Add(grp);
            }

            if (el["settings"] != null)
            {
                try
                {
                    Settings = new BatchSettings();
                    // Any exception while reading the settings leaves Settings null, so callers
                    // must handle null whether or not the element exists.
                    Settings.ReadFromXml(el["settings"]);
                }
                catch { Settings = null; }
            }
            else
                Settings = null;

            // Queue is cleared before reading so that an earlier queue does not survive a
            // definition without one.
            Queue = null;
            if (el["queue"] != null)
            {
                Queue = new BatchQueue();
                Queue.ReadFromXml(el["queue"]);
            }

            if (el["variables"] != null)
            {
                Variables.ReadFromXml(el["variables"]);
            }
            else
            {
                Variables.Clear();
            }
        }

        public override void WriteToXml(XmlWriter writer, bool writeElement)
        {
        }

        /// <summary>
        /// The context must not be null, because it is used before any check. Errors are reported
        /// through context.Errors, and exceptions outside the actions are only logged.
        /// </summary>
        public void Run(string filePath, ActionContext context)
        {
            try
            {
                renteBexLogEntry e = new renteBexLogEntry() { FilePath = filePath };
                e.Format = "Batch:Run";
                Log.Information(e);

                // The context is initialised here even when it was already initialised by the
                // one-argument Run.
                context.Init(filePath);

                // When the PDF cannot be opened, one error is added and no action runs,
                // ExtractVars included.
                if (context.PdfOpenError)
                {
                    context.Errors.Add(new ActionException(Resources.strInvalidPDF));
                    return;
                }

                // Clone variables to runtime
                context.Variables = this.Variables.Clone();

                // Extract Vars only
                foreach (BatchGroup grp in this.Groups)
                {
                    // Only the first ExtractVars action in each group runs, and the break comes
                    // after it even if it throws. Its BatchAction.Enabled flag is not checked
                    // here.
                    foreach (BatchAction action in grp.Actions)
                    {
                        // This match ignores case, while the type checks for modifying actions
                        // below are exact.
                        if (action.Type.ToLower() == "ExtractVars".ToLower())
                        {
                            try
                            {
                                action.Run(filePath, context);
                            }
                            catch { }
                            break;
                        }
                    }
                }

                // Because the scan runs backwards, firstAction ends up holding the last enabled
                // action in document order.
                BatchAction lastAction = null;
                BatchAction firstAction = null;

                // Searches backwards for the last enabled action that modifies the PDF. If none is
                // found, the last enabled action is used. Example: for the groups [metadata,
                // saveas], lastAction is metadata.
                for (int iGroup = this.Groups.Count - 1; iGroup >= 0; iGroup--)
                {
                    BatchGroup grp = this.Groups[iGroup];
                    for (int iAction = grp.Actions.Count - 1; iAction >= 0; iAction--)
                    {
                        BatchAction action = grp.Actions[iAction];

                        if (!action.Enabled)
                        {
                            continue;
                        }

                        // For the groups [metadata, saveas], saveas is met first and becomes
                        // firstAction before metadata is found.
                        if (firstAction == null)
                        {
                            firstAction = action;
                        }

                        // These comparisons are exact and case-sensitive. "Portrait".ToLower() is
                        // "portrait", so a type written as "Metadata" does not count as a
                        // modifying action.
                        if (action.Type == "background pages"
                            || action.Type == "metadata"
                            || action.Type == "security"
                            || action.Type == "merge"
                            || action.Type == "stationery"
                            || action.Type == "attachments"
                            || action.Type == "Portrait".ToLower())
                        {
                            lastAction = action;
                            // This break leaves only the action loop. The check after that loop
                            // leaves the group loop.
                            break;
                        }
                    }
                    if (lastAction != null)
                    {
                        break;
                    }
                }

                // If no action is enabled, lastAction stays null. No BatchAction then matches
                // LastModifyAction, and only a saveas action would call the post-modify step.
                if (lastAction == null)
                {
                    lastAction = firstAction;
                }

                // context was already dereferenced above, so this check can never be false here.
                if (context != null)
                {
                    // BatchAction.Run compares itself with this value and calls
                    // CallAfterLastModify after running when they match.
                    context.LastModifyAction = lastAction;
                }

                foreach (BatchGroup grp in this.Groups)
                {
                    // Every group receives the same context, and BatchGroup.Run skips the
                    // ExtractVars actions that already ran above.
                    grp.Run(filePath, context);

                    // The error list is checked after every group, so an error in an earlier group
                    // also stops all later groups when StopOnFirstError is set.
                    if (context.Errors.Count > 0 && context.StopOnFirstError) break;
                }

                Log.Information("End Batch:Run" );

            }
            catch (Exception er)
            {
                // Exceptions caught here are not added to context.Errors, so the caller learns of
                // them only from the log.
                renteBexLogEntry e = new renteBexLogEntry() { Exception = er };
                e.Format = "Batch:Run general error";
                Log.Error(e);
            }
        }

        public void Run(string filePath)
        {
            ActionContext context = new ActionContext();
            context.Init(filePath);
            // IsBatch and the stationeries are set only on this path. The two-argument Run uses
            // whatever the caller put in its context.
            context.IsBatch = true;
            context.Stationeries = Application.Stationeries;

            // Unless the PDF fails to open, the two-argument Run replaces this copy with a fresh
            // clone before any action runs.
            context.Variables = Variables.Clone();

            this.Run(filePath, context);
        }

        /// <summary>
        /// Case-insensitive match that returns the first action found in group order, or null.
        /// </summary>
        public BatchAction FindByType(string type)
        {
            // Disabled actions are also matched. The first action found in group order wins, even
            // when later groups hold actions of the same type.
            foreach (BatchGroup grp in this.Groups)
            {
                foreach (BatchAction a in grp.Actions)
                {
                    if (a.Type.ToLower() == type.ToLower()) return a;
                }
            }
            return null;
        }

    }
}
