/*
 * Copies a processed document to a folder and file name built from variables, as one configurable
 * action. The settings live in the settings panel and are reached through the properties, so panel
 * edits, ReadFromXml and SetProperty change the same values. Run applies a batch's action
 * definition first. Save then solves the target path, can let the user choose it in a dialog,
 * creates the folder, picks a free name unless Overwrite is set, and copies the file. The source
 * file stays where it is and unchanged, and the path written to is logged after the copy. Every
 * failure is logged and rethrown.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using NETCommon;
using NETCommon.DataAccessLayer;
using NETCommon.Variables;

namespace renteBex.Actions.SaveAs
{
    /// <summary>
    /// Saves the processed document as FolderPath\FileName, both with variables solved. The
    /// settings live in the settings control.
    /// </summary>
    [Action]
    public class SaveAsAction : IAction, IDisposable
    {
        const string strDisplayName = "Save As";

        /// <summary>
        /// Holds FolderPath, FileName, Overwrite and ShowSaveAs. It is created in the constructor,
        /// before anything reads those properties.
        /// </summary>
        private SettingsControl full;

        public SaveAsAction()
        {
            full = new SettingsControl();
            Enabled = true;
            DisplayName = strDisplayName;
            DisabledOptions = new DisabledOptions();
        }

        #region IAction Members

        public int SortOrder
        {
            get { return 58; }
        }

        public bool ModifyDocument
        {
            get { return false; }
        }

        public string RelevantInfo
        {
            // Gives the unsolved folder setting as the action's detail.
            get { return FolderPath; }
        }

        public string DisplayName { get; set; }

        public bool Enabled { get; set; }

        public Guid Guid
        {
            get { return new Guid("{2C5FBF20-E3D9-4F82-962E-770BF4B07792}"); }
        }

        public string Name
        {
            get { return "SaveAs"; }
        }

        public string Description
        {
            get { return "Save the document in a folder"; }
        }

        public Control ReducedUI
        {
            get { return null; }
        }

        public Control FullUI
        {
            get { return full; }
        }

        public void Init()
        {
        }

        /// <summary>
        /// The definition is applied before Save reads any setting. The path that Save returns
        /// fills the {0} of the log entry that follows.
        /// </summary>
        public void Run(string filePath, ActionContext context)
        {
            try
            {
                Log.Information(new renteBexLogEntry { FilePath = filePath, Format = "SaveAs" });
                // In a batch the definition replaces the panel's settings before the save.
                if (context.IsBatch && !string.IsNullOrEmpty(context.ActionDefinition))
                {
                    XmlElement el = context.CreateActionDefinitionElement();
                    if (el == null)
                        throw new ActionException("The action definition could not be read.");
                    ReadFromXml(el);
                }
                string saved = Save(filePath, context);
                Log.Information(new renteBexLogEntry { FilePath = filePath, Format = "After SaveAs: {0}", Params = new object[] { saved } });
            }
            catch (Exception ex)
            {
                Log.Error(new renteBexLogEntry { FilePath = filePath, Format = "SaveAs failed", Exception = ex });
                // Rethrown unchanged, so an ActionException raised in Save reaches the caller with
                // its message after being logged.
                throw;
            }
        }

        public void Done()
        {
        }

        public void SetProperty(string name, object value)
        {
            // The name reaches a property of this object by reflection, for example "Overwrite".
            new Reflection(this)[name] = value;
        }

        public object GetProperty(string name)
        {
            return new Reflection(this)[name];
        }

        #endregion IAction Members

        #region IXmlSerializer Members

        public bool TryReadFromXml(XmlElement el)
        {
            // Compares without regard to case, so "SAVEAS" and "saveas" both match; an element
            // with no type element is refused.
            return el["type"] != null && el["type"].InnerText.ToLower() == Name.ToLower();
        }

        public void ReadFromXml(XmlElement el)
        {
            ElementRW r = new ElementRW(el);
            // Missing elements fall back to defaults: enabled is true and the display name is
            // "Save As". The folder, the file name and both flags take the reader's own defaults.
            Enabled = r.GetBool("enabled", true);
            DisplayName = r.GetString("displayname", strDisplayName);
            FolderPath = r.GetString("folderpath");
            FileName = r.GetString("filename");
            Overwrite = r.GetBool("overwrite");
            ShowSaveAs = r.GetBool("showsaveas");

            if (el["disabled-options"] != null)
                DisabledOptions.ReadFromXml(el["disabled-options"]);
            // Runs even when there is no disabled-options element, so the panel always matches
            // DisabledOptions.
            full.DisableControls(DisabledOptions);
        }

        public void WriteToXml(XmlWriter writer, bool writeElement)
        {
            using (ElementRW r = new ElementRW(writer, writeElement ? "action" : ""))
            {
                // Written in lower case, which TryReadFromXml accepts because it lowers both
                // sides.
                r.WriteString("type", Name.ToLower());
                r.WriteBool("enabled", Enabled);
                r.WriteString("displayname", DisplayName);
                r.WriteString("folderpath", FolderPath);
                r.WriteString("filename", FileName);
                r.WriteBool("overwrite", Overwrite);
                r.WriteBool("showsaveas", ShowSaveAs);
                DisabledOptions.WriteToXml(writer, true);
            }
        }

        #endregion IXmlSerializer Members

        public void Dispose()
        {
            // Any exception from disposing the panel is swallowed, so Dispose itself never throws.
            try { full.Dispose(); } catch { }
        }

        #region Public Properties

        public string FolderPath
        {
            get { return full.FolderPath; }
            set { full.FolderPath = value; }
        }

        /// <summary>
        /// The name of the saved file, e.g. %ORIGNAME%.%ORIGEXT%.
        /// </summary>
        public string FileName
        {
            get { return full.FileName; }
            set { full.FileName = value; }
        }

        /// <summary>
        /// When false, an existing file is kept and the document gets a numbered name beside it.
        /// </summary>
        public bool Overwrite
        {
            get { return full.Overwrite; }
            set { full.Overwrite = value; }
        }

        /// <summary>
        /// Asks for the path in a save dialog, outside a batch.
        /// </summary>
        public bool ShowSaveAs
        {
            get { return full.ShowSaveAs; }
            set { full.ShowSaveAs = value; }
        }

        #endregion Public Properties

        /// <returns>The path the document was saved to.</returns>
        private string Save(string filePath, ActionContext context)
        {
            // Built-in variables are set first and context variables after them, so a context
            // value with the same name wins. For D:\Jobs\invoice.pdf, ORIGNAME and FILENAME are
            // invoice and ORIGEXT is pdf, so a FileName of %ORIGNAME%.%ORIGEXT% solves to
            // invoice.pdf.
            VariableSolver vars = new VariableSolver(true);
            vars["FILE"] = filePath;
            vars["ORIGNAME"] = Path.GetFileNameWithoutExtension(filePath);
            vars["ORIGEXT"] = Path.GetExtension(filePath).TrimStart('.');
            vars["FILENAME"] = Path.GetFileNameWithoutExtension(filePath);
            if (context.Variables != null)
                foreach (Variable v in context.Variables)
                    vars[v.Name] = v.Value;

            // Action variables are solved before environment variables are expanded. A null folder
            // becomes empty, and Path.Combine with an empty folder returns just the name, which is
            // a path relative to the current directory.
            string folder = Environment.ExpandEnvironmentVariables(vars.Solve(FolderPath ?? ""));
            string name = vars.Solve(FileName, "_", true);
            // If the name solves to empty, the source file's own name and extension are kept, for
            // example invoice.pdf.
            if (string.IsNullOrEmpty(name))
                name = Path.GetFileName(filePath);
            string target = Path.Combine(folder, name);

            // The dialog is shown only when ShowSaveAs is set, outside a batch, and in the client
            // application; in every other case the solved path is used as it is.
            if (ShowSaveAs && !context.IsBatch && renteBex.Core.Application.IsClient)
            {
                using (SaveFileDialog dlg = new SaveFileDialog())
                {
                    dlg.InitialDirectory = folder;
                    dlg.FileName = name;
                    dlg.Filter = "PDF (*.pdf)|*.pdf|*.*|*.*";
                    // With Overwrite on, the dialog itself asks before replacing an existing file.
                    dlg.OverwritePrompt = Overwrite;
                    // Cancelling throws, so nothing is copied and Run logs the cancel as a
                    // failure.
                    if (dlg.ShowDialog() != DialogResult.OK)
                        throw new ActionException("Saving was cancelled by the user.");
                    target = dlg.FileName;
                }
            }

            // Creates the folder of the final target before copying, which covers both a path
            // chosen in the dialog and a folder just built from variables.
            NETCommon.Shell.FileName.SafeCreateFolder(Path.GetDirectoryName(target));
            // Runs after the dialog, so even a path the user chose is replaced by a free one when
            // a file already exists there and Overwrite is off.
            if (!Overwrite)
                target = NETCommon.Shell.FileName.GetUniquePath(target);
            try
            {
                NETCommon.Shell.FileName.VerySafeCopyFileThrowOnError(filePath, target);
            }
            catch (Exception ex)
            {
                // A copy failure is wrapped with the target path, for the log and for the caller.
                throw new ActionException("The document could not be saved as " + target + ".", ex);
            }
            // This is the path actually written. It can differ from the solved path after the
            // dialog or the unique-name step.
            return target;
        }

        public DisabledOptions DisabledOptions { get; private set; }

        public void DisableClientFeatures()
        {
            // Passed on to the panel, where the settings' controls live.
            full.DisableClientFeatures();
        }
    }
}
