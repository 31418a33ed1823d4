/*
 * Embeds extra files into an existing PDF through an eDocPdfa Converter, as one action the host
 * runs on each document. A run picks files in one of three ways, chosen by
 * PdfA3AttachmentsSelectType: an open-file dialog, the files of one folder filtered by extension,
 * or a stored list of path and name pairs. Each chosen file, unless it is an XML file whose root
 * is rsm:CrossIndustryDocument, adds its path, display name and MIME type to three parallel lists.
 * Those lists are joined with tabs and handed to the converter. The settings are public properties
 * that ReadFromXml and WriteToXml map to XML, and the lazily built SettingsControl loads from and
 * saves to them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using eDocPdfa;
using renteBex.Actions;
using renteBex.Actions.Attachments.Properties;
using MIMETypes;
using NETCommon;
using NETCommon.DataAccessLayer;
using NETCommon.Shell;
using NETCommon.UI;
using renteBex.Core.UI;

namespace renteBex.Actions.Attachments
{
    [ActionAttribute()]
    public class Attachments : IAction, IDisposable
    {
        /// <summary>
        /// The defaults match the ReadFromXml fallbacks except PdfA3AttachmentsFolderSilent, which
        /// starts true here but reads as false when its element is absent.
        /// </summary>
        public Attachments()
        {
            Enabled = true;
            PdfA3AttachmentsSelectType = 0;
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
            DisplayName = Properties.Resources.strDisplayName;
            DisabledOptions = new DisabledOptions();
        }

        /// <summary>
        /// 0 asks with an open-file dialog, 1 scans PdfA3AttachmentsFolder and 2 uses
        /// PdfA3AttachmentsFiles. Any other value selects no files, yet the PDF is still passed to
        /// the converter.
        /// </summary>
        public int PdfA3AttachmentsSelectType
        {
            get;
            set;
        }

        public string PdfA3AttachmentsFolder
        {
            get;
            set;
        }

        /// <summary>
        /// Extensions are separated by spaces, semicolons or commas, with or without a leading dot.
        /// For example, ".xml; CSV" yields the keys xml and CSV, which are matched without regard
        /// to case.
        /// </summary>
        public string PdfA3AttachmentsExtFilter
        {
            get;
            set;
        }

        /// <summary>
        /// Filtering applies only when this is true and the filter yields at least one extension;
        /// otherwise every file in the folder is taken.
        /// </summary>
        public bool PdfA3AttachmentsExtFilterEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// When true, mode 1 neither prompts for a missing folder nor shows the selection form, so
        /// a missing folder means no attachments.
        /// </summary>
        public bool PdfA3AttachmentsFolderSilent
        {
            get;
            set;
        }

        /// <summary>
        /// Delete1 applies to mode 1 and Delete2 to mode 2. The attached source files are deleted
        /// only after Convert returns true.
        /// </summary>
        public bool PdfA3AttachmentsDelete1
        {
            get;
            set;
        }

        public bool PdfA3AttachmentsDelete2
        {
            get;
            set;
        }

        /// <summary>
        /// Pipe-separated pairs of source path and embedded name. For example,
        /// "in\a.txt|a.txt|in\b.csv|data.csv" gives two attachments, and a pair is skipped when its
        /// path is empty or does not exist.
        /// </summary>
        public string PdfA3AttachmentsFiles
        {
            get;
            set;
        }

        /// <summary>
        /// Zip output is configured only when this is true and PdfA3ZipFileName is non-empty.
        /// </summary>
        public bool PdfA3Zip
        {
            get;
            set;
        }

        public string PdfA3ZipFileName
        {
            get;
            set;
        }

        /// <summary>
        /// True sets the converter's ZipIncludeFolderInfo to 0, and false sets it to 1.
        /// </summary>
        public bool PdfA3ZipNoUseFolder
        {
            get;
            set;
        }

        //=========================================================================
        // Interface IAction
        //=========================================================================

        public int SortOrder
        {
            get
            {
                return 15;
            }
        }

        public bool ModifyDocument
        {
            get
            {
                return true;
            }
        }

        public string RelevantInfo
        {
            get
            {
                return "";
            }
        }

        public string DisplayName
        {
            get;
            set;
        }

        #region  反射需要的属性
        public bool Enabled
        {
            get;
            set;
        }

        public System.Guid Guid
        {
            get
            {
                return new Guid("{46BE44FB-882B-48D1-876F-205B473BDC61}");
            }
        }

        public string Name
        {
            get
            {
                return "Attachments";
            }
        }

        public string Description
        {
            get
            {
                return Properties.Resources.strDescr;
            }
        }

        public System.Windows.Forms.Control ReducedUI
        {
            get
            {
                return null;
            }
        }

        SettingsControl full;
        /// <summary>
        /// Created on first access and then kept, so ReadFromXml, WriteToXml, AddAttachments and
        /// ClearAttFields all work on one control instance.
        /// </summary>
        SettingsControl Full
        {
            get
            {
                if (full == null)
                {
                    full = new SettingsControl();
                }

                return full;
            }
        }

        public System.Windows.Forms.Control FullUI
        {
            get
            {
                return Full;
            }
        }

        public void Init()
        {
        }

        /// <summary>
        /// A file is excluded only when its extension is .xml in any case and it parses with a root
        /// element whose qualified name is rsm:CrossIndustryDocument. Unreadable or malformed files
        /// land in the catch, count as not matching, and are therefore attached.
        /// </summary>
        static bool IsZugferdFile(string file)
        {
            try
            {
                if (Path.GetExtension(file).ToLower() != ".xml")
                {
                    return false;
                }
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(file);
                if (xmlDoc.DocumentElement.Name == "rsm:CrossIndustryDocument")
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true without touching the file when PdfANeededLevel is 1. Otherwise it gathers
        /// files, configures a Converter and converts filePath, returning Convert's result, or
        /// false on any exception.
        /// </summary>
        bool AddAttachments(string filePath, ActionContext context)
        {
            try
            {
                if (context.PdfANeededLevel == 1)
                {
                    return true;
                }
                // The three lists stay index-aligned, because each accepted file adds exactly one
                // entry to each of them.
                List<string> fileNames = new List<string>();
                List<string> filesToAttach = new List<string>();
                List<string> mimeTypes = new List<string>();
                bool attachmentDelete = false;
                
                // On a server installation, prompts are forced off and dialog mode 0 becomes
                // folder mode 1, so no dialog is shown. Both changes remain on the object's
                // properties after the run.
                if (Full.IsServerInstallation)
                {
                    PdfA3AttachmentsFolderSilent = true;
                    if (PdfA3AttachmentsSelectType == 0)
                    {
                        PdfA3AttachmentsSelectType = 1;
                    }
                }

                // Errors while collecting files are caught here, so files gathered before the
                // error are still embedded.
                try
                {
                    switch (PdfA3AttachmentsSelectType)
                    {
                        case 0:
                            // Several files may be picked, and each one gets the same exclusion
                            // check and MIME lookup as in the other modes, with its own file name
                            // as the embedded name.
                            string[] files = NETCommon.UI.Utils.FileFolderSelection.GetOpenFileNames("", "", "", true);
                            foreach (string file in files)
                            {
                                if (!IsZugferdFile(file))
                                {
                                    filesToAttach.Add(file);
                                    fileNames.Add(Path.GetFileName(file));

                                    // A file type with no match falls back to text/plain.
                                    MIMEType mt = MIMETypes.MIMETypes.FindMIMEType(file);
                                    if (mt != null)
                                    {
                                        mimeTypes.Add(mt.ToString());
                                    }
                                    else
                                    {
                                        mimeTypes.Add("text/plain");
                                    }
                                }
                            }

                            break;
                        case 1:

                            attachmentDelete = PdfA3AttachmentsDelete1;
                            // Keys are extensions without the leading dot, compared without regard
                            // to case. Repeated entries collapse into one key.
                            Dictionary<string, string> extensionsDict = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
                            string[] exts = PdfA3AttachmentsExtFilter.Split(new char[] { ' ', ';', ',' }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string ext0 in exts)
                            {
                                if (!string.IsNullOrEmpty(ext0))
                                {
                                    extensionsDict[ext0.TrimStart(new char[] { '.' })] = ext0;
                                }
                            }

                            string folder = PdfA3AttachmentsFolder;
                            // A missing or empty folder is asked for interactively only when not
                            // silent; otherwise it is cleared and this mode attaches nothing.
                            if (string.IsNullOrEmpty(folder) || !FileName.SafeFolderExists(folder))
                            {
                                if (!PdfA3AttachmentsFolderSilent)
                                {
                                    folder = NETCommon.UI.Utils.FileFolderSelection.SelectFolder();
                                }
                                else
                                {
                                    folder = "";
                                }
                            }

                            if (FileName.SafeFolderExists(folder))
                            {
                                List<string> selected = new List<string>();
                                // Only files directly in the folder are listed; subfolders are not
                                // searched.
                                string[] files3 = Directory.GetFiles(folder);
                                foreach (string f in files3)
                                {
                                    // For example, report.XML gives xml, which matches a filter
                                    // entry of .Xml.
                                    string ext = Path.GetExtension(f).TrimStart(new char[] { '.' }).ToLower();
                                    if (PdfA3AttachmentsExtFilterEnabled && extensionsDict.Count > 0 && !extensionsDict.ContainsKey(ext))
                                    {
                                        continue;
                                    }
                                    selected.Add(f);
                                }


                                // The form receives the pre-filtered list, and the list is cleared
                                // before the form is shown. Cancelling or choosing nothing
                                // therefore attaches no files from this folder.
                                if (!PdfA3AttachmentsFolderSilent)
                                {
                                    using (SelectAttachmentsForm form = new SelectAttachmentsForm(folder, selected.ToArray()))
                                    {
                                        selected.Clear();
                                        if (form.ShowDialog() == DialogResult.OK)
                                        {
                                            if (form.SelectedFiles != null && form.SelectedFiles.Length > 0)
                                            {
                                                selected.AddRange(form.SelectedFiles);
                                            }
                                        }
                                    }
                                }

                                foreach (string renamedFile in selected)
                                {
                                    // Exclusion is checked after the user's choice, so a chosen
                                    // rsm:CrossIndustryDocument XML file is still left out.
                                    if (!IsZugferdFile(renamedFile))
                                    {
                                        filesToAttach.Add(renamedFile);
                                        fileNames.Add(Path.GetFileName(renamedFile));
                                        MIMEType mt = MIMETypes.MIMETypes.FindMIMEType(renamedFile);
                                        if (mt != null)
                                        {
                                            mimeTypes.Add(mt.ToString());
                                        }
                                        else
                                        {
                                            mimeTypes.Add("text/plain");
                                        }
                                    }
                                }

                            }

                            break;
                        case 2:
                            attachmentDelete = PdfA3AttachmentsDelete2;
                            if (!string.IsNullOrEmpty(PdfA3AttachmentsFiles))
                            {
                                // The split yields path, name, path, name and so on. The loop
                                // steps by two and reads each embedded name at i + 1.
                                string[] parts = PdfA3AttachmentsFiles.Split('|');
                                if (parts.Length >= 2)
                                {
                                    for (int i = 0; i < parts.Length; i += 2)
                                    {
                                        if (!string.IsNullOrEmpty(parts[i]) && FileName.SafeFileExists(parts[i]) ) 
                                            
                                        {
                                            if (!IsZugferdFile(parts[i]))
                                            {
                                                filesToAttach.Add(parts[i]);
                                                fileNames.Add(parts[i + 1]);
                                                MIMEType mt = MIMETypes.MIMETypes.FindMIMEType(parts[i]);
                                                if (mt != null)
                                                {
                                                    mimeTypes.Add(mt.ToString());
                                                }
                                                else
                                                {
                                                    mimeTypes.Add("text/plain");
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                    }
                }
                catch
                {
                }

                Converter pdfaHandler = new Converter();
                // PdfANeededLevel 3 selects conformance 6, and every other level reaching this
                // point passes -1.
                if (context.PdfANeededLevel == 3)
                {
                    pdfaHandler.SetConformance(6);
                }
                else
                {
                    pdfaHandler.SetConformance(-1);
                }

                if (PdfA3Zip && !string.IsNullOrEmpty(PdfA3ZipFileName))
                {
                    // The zip name first passes through FileName.ReplaceNotAllowed with an empty
                    // replacement.
                    pdfaHandler.ZipFileName = FileName.ReplaceNotAllowed(PdfA3ZipFileName, "", true);
                    pdfaHandler.ZipFiles = 1;
                    pdfaHandler.ZipIncludeFolderInfo = PdfA3ZipNoUseFolder ? 0 : 1;
                }
                // Each converter property is one tab-separated string in list order, with no
                // trailing tab. For example, two files give EmbeddedFiles "a.pdf\tb.txt", with
                // names and MIME types in matching positions. With no files nothing is appended,
                // and Convert still runs.
                for (int i = 0; i < filesToAttach.Count; i++)
                {
                    pdfaHandler.EmbeddedFiles += filesToAttach[i];
                    pdfaHandler.FileNames += fileNames[i];

                    pdfaHandler.MimeTypes += mimeTypes[i];

                    if (i < filesToAttach.Count - 1)
                    {
                        pdfaHandler.EmbeddedFiles += "\t";
                        pdfaHandler.FileNames += "\t";
                        pdfaHandler.MimeTypes += "\t";
                    }
                }


                // Deletion happens only after a successful conversion, and only when the active
                // selection mode enabled it.
                if (pdfaHandler.Convert(filePath))
                {
                    if(attachmentDelete)
                    FileName.SafeDeleteFiles(filesToAttach.ToArray());

                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// In batch runs with a non-empty action definition, the settings are first reloaded from
        /// that XML, which also refreshes the settings control, and a null definition element
        /// raises ActionException. The boolean from AddAttachments is not checked here. Any
        /// exception is logged and thrown again.
        /// </summary>
        public void Run(string filePath, ActionContext context)
        {
            try
            {
                Log.Information(new renteBexLogEntry() { FilePath = filePath, Format = "RunAttachmentsAction" });
                if (context.IsBatch && !string.IsNullOrEmpty(context.ActionDefinition))
                {
                    Log.Information("IsBatch and ActionDefinition is not empty");
                    XmlElement def = context.CreateActionDefinitionElement();
                    if (def == null)
                    {
                        throw new ActionException(Properties.Resources.strErrActionDef);
                    }
                    ReadFromXml(def);
                    Log.Information("Before Attachments");

                    AddAttachments(filePath, context);
                    Log.Information(new renteBexLogEntry() { FilePath = filePath, Format = "After Attachments" });
                }
                else
                {
                    Log.Information("Is not batch, normal action");
                    Log.Information("Before Attachments");
                    AddAttachments(filePath, context);

                    Log.Information(new renteBexLogEntry() { FilePath = filePath, Format = "After Attachments" });
                }
            }
            catch(Exception ex)
            {
                Log.Error(new renteBexLogEntry() { Exception = ex, FilePath = filePath, Format = "RunAttachmentsAction error" });
                throw ex;
            }
        }

        public void Done()
        {
        }

        #endregion

        public void SetProperty(string name, object value)
        {
            // A new Reflection wrapper is built on each call, and the property is set by its name.
            Reflection r = new Reflection(this);

            r[name] = value;
        }

        public object GetProperty(string name)
        {
            Reflection r = new Reflection(this);

            return r[name];
        }
        #region  DataAccess

        #region  XmlSerializable
        public bool TryReadFromXml(XmlElement el)
        {
            // Matches when the element has a type child whose text equals Name without regard to
            // case; WriteToXml writes that value in lowercase.
            return el["type"] != null && el["type"].InnerText.ToLower() == Name.ToLower();
        }



        /// <summary>
        /// Missing child elements fall back to the given defaults. Afterwards the settings control
        /// is loaded from the new values, so the UI reflects the read configuration.
        /// </summary>
        public void ReadFromXml(XmlElement el)
        {
            ElementRW e = new ElementRW(el);
            Enabled = e.GetBool("enabled", true);
            DisplayName = e.GetString("displayname", Properties.Resources.strDisplayName);
            PdfA3AttachmentsSelectType = e.GetInt32("pdfatt-select-type", 0);
            PdfA3AttachmentsFolder = e.GetString("pdfatt-att-folder", "");
            PdfA3AttachmentsExtFilter = e.GetString("pdfatt-att-filter", "");
            PdfA3AttachmentsExtFilterEnabled = e.GetBool("pdfatt-att-filter-enabled", false);
            PdfA3AttachmentsFolderSilent = e.GetBool("pdf-att-folder-silent", false);
            PdfA3AttachmentsDelete1 = e.GetBool("pdfatt-att-delete1", false);
            PdfA3AttachmentsDelete2 = e.GetBool("pdfatt-att-delete2", false);
            PdfA3AttachmentsFiles = e.GetString("pdfatt-att-files", "");
            PdfA3Zip = e.GetBool("pdfatt-zip", false);
            PdfA3ZipFileName = e.GetString("pdfatt-zip-filename", "");
            PdfA3ZipNoUseFolder = e.GetBool("pdfatt-no-folderinfo", false);
            // DisabledOptions is updated only when a disabled-options child exists; otherwise it
            // keeps its current state.
            if (el["disabled-options"] != null)
            {
                DisabledOptions.ReadFromXml(el["disabled-options"]);
            }
            Full.LoadFrom(this);
        }

        public void WriteToXml(XmlWriter writer, bool writeElement)
        {
            // The control's state is copied into the properties first, so the written XML reflects
            // what the UI shows. When writeElement is false, ElementRW gets an empty element name.
            Full.SaveTo(this);
            using (ElementRW e = new ElementRW(writer, writeElement ? "action" : ""))
            {
                e.WriteString("type", Name.ToLower());
                e.WriteBool("enabled", Enabled);
                e.WriteString("displayname", DisplayName);
                e.WriteInt32("pdfatt-select-type", PdfA3AttachmentsSelectType);
                e.WriteString("pdfatt-att-folder", PdfA3AttachmentsFolder);
                e.WriteString("pdfatt-att-filter", PdfA3AttachmentsExtFilter);
                e.WriteBool("pdfatt-att-filter-enabled", PdfA3AttachmentsExtFilterEnabled);
                e.WriteBool("pdf-att-folder-silent", PdfA3AttachmentsFolderSilent);
                e.WriteBool("pdfatt-att-delete1", PdfA3AttachmentsDelete1);
                e.WriteBool("pdfatt-att-delete2", PdfA3AttachmentsDelete2);
                e.WriteString("pdfatt-att-files", PdfA3AttachmentsFiles);
                e.WriteBool("pdfatt-zip", PdfA3Zip);
                e.WriteString("pdfatt-zip-filename", PdfA3ZipFileName);
                e.WriteBool("pdfatt-no-folderinfo", PdfA3ZipNoUseFolder);

                // DisabledOptions is written inside the same ElementRW scope, before that scope is
                // disposed.
                DisabledOptions.WriteToXml(writer, true);
            }
        }

        #endregion

        #endregion

        #region IDisposable 成员

        public void Dispose()
        {
        }

        #endregion

        /// <summary>
        /// Created in the constructor and never replaced from outside; ReadFromXml updates it in
        /// place.
        /// </summary>
        public DisabledOptions DisabledOptions { get; private set; }

        public void DisableClientFeatures()
        {
        }

        public void ClearAttFields()
        {
            // Forwards to the settings control, creating it first if it does not exist yet.
            Full.ClearAttFields();
        }
    }
}
