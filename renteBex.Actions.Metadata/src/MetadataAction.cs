/*
 * Action that writes title, author, subject and keywords into a PDF and saves it over the input
 * file. The four values are not kept in fields: the properties read and write the text boxes of
 * the settings control, so the panel, XML loading and XML saving all share that state. Run can
 * first reload the settings from a batch definition, then solves variables in each non-empty
 * value, writes the values and logs before, after and on failure.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using NETCommon;
using NETCommon.DataAccessLayer;
using NETCommon.Variables;
using PdfNET;

namespace renteBex.Actions.Metadata
{
    /// <summary>
    /// Writes title, author, subject and keywords, with variables solved, into the document. An
    /// empty field keeps the document's own value. The settings live in the settings control.
    /// </summary>
    [Action]
    public class MetadataAction : IAction, IDisposable
    {
        const string strDisplayName = "Metadata";

        /// <summary>
        /// Owned by the action and disposed with it; its text boxes hold the four metadata values.
        /// </summary>
        private SettingsControl full;

        public MetadataAction()
        {
            full = new SettingsControl();
            Enabled = true;
            DisplayName = strDisplayName;
            DisabledOptions = new DisabledOptions();
        }

        #region IAction Members

        public int SortOrder
        {
            get { return 20; }
        }

        public bool ModifyDocument
        {
            get { return true; }
        }

        public string RelevantInfo
        {
            get { return Title; }
        }

        public string DisplayName { get; set; }

        public bool Enabled { get; set; }

        /// <summary>
        /// Built from a constant string, so every instance reports the same identifier.
        /// </summary>
        public Guid Guid
        {
            get { return new Guid("{53CDD12F-9A5A-4738-BFFB-32625215977E}"); }
        }

        public string Name
        {
            get { return "Metadata"; }
        }

        public string Description
        {
            get { return "Set the title, author, subject and keywords of the document"; }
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

        public void Run(string filePath, ActionContext context)
        {
            try
            {
                Log.Information(new renteBexLogEntry { FilePath = filePath, Format = "Metadata" });
                // In a batch the definition replaces the panel's settings first.
                if (context.IsBatch && !string.IsNullOrEmpty(context.ActionDefinition))
                {
                    XmlElement el = context.CreateActionDefinitionElement();
                    // A definition that cannot be turned into an element stops the run instead of
                    // falling back to the panel's settings.
                    if (el == null)
                        throw new ActionException("The action definition could not be read.");
                    ReadFromXml(el);
                }
                SetMetadata(filePath, context);
                Log.Information(new renteBexLogEntry { FilePath = filePath, Format = "After Metadata" });
            }
            catch (Exception ex)
            {
                // Every failure, including the ActionException from SetMetadata, is logged and
                // then rethrown unchanged to the caller.
                Log.Error(new renteBexLogEntry { FilePath = filePath, Format = "Metadata failed", Exception = ex });
                throw;
            }
        }

        public void Done()
        {
        }

        public void SetProperty(string name, object value)
        {
            // Property access by name goes through Reflection on this instance, so the name refers
            // to a member of this class such as Title.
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
            // Compares the type element with Name ignoring case; WriteToXml writes the lowercase
            // name, so the action recognises its own output.
            return el["type"] != null && el["type"].InnerText.ToLower() == Name.ToLower();
        }

        public void ReadFromXml(XmlElement el)
        {
            ElementRW r = new ElementRW(el);
            Enabled = r.GetBool("enabled", true);
            DisplayName = r.GetString("displayname", strDisplayName);
            Title = r.GetString("title");
            Author = r.GetString("author");
            Subject = r.GetString("subject");
            Keywords = r.GetString("keywords");

            // Disabled options are read only when the element is present, and DisableControls can
            // only switch boxes off, so boxes disabled by an earlier definition stay disabled.
            if (el["disabled-options"] != null)
                DisabledOptions.ReadFromXml(el["disabled-options"]);
            full.DisableControls(DisabledOptions);
        }

        public void WriteToXml(XmlWriter writer, bool writeElement)
        {
            using (ElementRW r = new ElementRW(writer, writeElement ? "action" : ""))
            {
                r.WriteString("type", Name.ToLower());
                r.WriteBool("enabled", Enabled);
                r.WriteString("displayname", DisplayName);
                r.WriteString("title", Title);
                r.WriteString("author", Author);
                r.WriteString("subject", Subject);
                r.WriteString("keywords", Keywords);
                DisabledOptions.WriteToXml(writer, true);
            }
        }

        #endregion IXmlSerializer Members

        public void Dispose()
        {
            // Errors from disposing the control are swallowed, so Dispose does not throw.
            try { full.Dispose(); } catch { }
        }

        #region Public Properties

        public string Title
        {
            // Indexes 0 to 3 follow the row order of SettingsControl: title, author, subject,
            // keywords.
            get { return full.Fields[0].Text; }
            set { full.Fields[0].Text = value; }
        }

        public string Author
        {
            get { return full.Fields[1].Text; }
            set { full.Fields[1].Text = value; }
        }

        public string Subject
        {
            get { return full.Fields[2].Text; }
            set { full.Fields[2].Text = value; }
        }

        public string Keywords
        {
            get { return full.Fields[3].Text; }
            set { full.Fields[3].Text = value; }
        }

        #endregion Public Properties

        private void SetMetadata(string filePath, ActionContext context)
        {
            VariableSolver vars = new VariableSolver(true);
            // For C:\out\report.pdf, FILE is the full path, ORIGNAME and FILENAME are both
            // "report", and ORIGEXT is "pdf" without the dot.
            vars["FILE"] = filePath;
            vars["ORIGNAME"] = Path.GetFileNameWithoutExtension(filePath);
            vars["ORIGEXT"] = Path.GetExtension(filePath).TrimStart('.');
            vars["FILENAME"] = Path.GetFileNameWithoutExtension(filePath);
            // Context variables are assigned after the built-in names, through the same indexer.
            if (context.Variables != null)
                foreach (Variable v in context.Variables)
                    vars[v.Name] = v.Value;

            try
            {
                using (PdfDocument doc = PdfDocument.Open(filePath, false))
                {
                    // Null leaves the document's value as it is.
                    PdfNET.Metadata m = doc.PdfExportSettings.Metadata;
                    m.Title = Solve(vars, Title);
                    m.Author = Solve(vars, Author);
                    m.Subject = Solve(vars, Subject);
                    m.Keywords = Solve(vars, Keywords);
                    doc.PdfExportSettings.KeepOriginalMetadata = false;
                    // The document is written back to the path it was opened from, replacing the
                    // input file.
                    doc.Save(filePath);
                }
            }
            catch (Exception ex)
            {
                // Any failure while opening, setting or saving is wrapped, with the original kept
                // as the inner exception.
                throw new ActionException("The metadata of the document could not be set.", ex);
            }
        }

        private static string Solve(VariableSolver vars, string text)
        {
            // A blank box yields null rather than an empty string, so it never clears the
            // document's existing value.
            return string.IsNullOrEmpty(text) ? null : vars.Solve(text);
        }

        public DisabledOptions DisabledOptions { get; private set; }

        public void DisableClientFeatures()
        {
        }
    }
}
