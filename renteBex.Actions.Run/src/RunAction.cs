/*
 * Runs an outside program on a processed document as one configurable action. The settings panel
 * holds every setting, and the properties read and write it directly, so panel edits, ReadFromXml
 * and SetProperty all change the same values. Run first lets a batch's action definition overwrite
 * those values. StartProgram then solves variables in the program path and the arguments, starts
 * the process, and waits for it if asked. A failure is logged with the file path and then
 * rethrown, so the caller still gets the error. ReadFromXml and WriteToXml use the same names for
 * the scalar settings, so a written definition reads back into the same values.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using NETCommon;
using NETCommon.DataAccessLayer;
using NETCommon.Variables;

namespace renteBex.Actions.Run
{
    /// <summary>
    /// Starts a program with the processed document, e.g. Arguments "%FILE%", waiting for it to
    /// end when Wait is set. The settings live in the settings control.
    /// </summary>
    [Action]
    public class RunAction : IAction, IDisposable
    {
        const string strDisplayName = "Run";

        /// <summary>
        /// The only store of Program, Arguments and Wait; the action keeps no copies of its own.
        /// </summary>
        private SettingsControl full;

        public RunAction()
        {
            // Must be created before Arguments is assigned below, because that setter writes
            // straight into this control.
            full = new SettingsControl();
            Enabled = true;
            DisplayName = strDisplayName;
            // The path is quoted, so after %FILE% is solved a path containing spaces reaches the
            // program as one argument.
            Arguments = "\"%FILE%\"";
            DisabledOptions = new DisabledOptions();
        }

        #region IAction Members

        public int SortOrder
        {
            get { return 70; }
        }

        public bool ModifyDocument
        {
            // False because the action only passes the document's path to another program and does
            // not rewrite the file itself.
            get { return false; }
        }

        public string RelevantInfo
        {
            // Gives the program setting as written, before variables are solved, as the action's
            // detail.
            get { return Program; }
        }

        public string DisplayName { get; set; }

        public bool Enabled { get; set; }

        public Guid Guid
        {
            get { return new Guid("{65F86E91-C467-4F86-BE4A-D427768EEAB3}"); }
        }

        public string Name
        {
            get { return "Run"; }
        }

        public string Description
        {
            get { return "Start a program with the document"; }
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
        /// The definition is applied before StartProgram, so the program, the arguments and the
        /// wait flag come from the definition and not from the panel. Every exception, including
        /// those from StartProgram, is logged with the file path and then rethrown.
        /// </summary>
        public void Run(string filePath, ActionContext context)
        {
            try
            {
                Log.Information(new renteBexLogEntry { FilePath = filePath, Format = "Run" });
                // In a batch the definition replaces the panel's settings first.
                if (context.IsBatch && !string.IsNullOrEmpty(context.ActionDefinition))
                {
                    XmlElement el = context.CreateActionDefinitionElement();
                    // A definition that is not empty but yields no element stops the run; the
                    // action does not fall back to the panel's settings.
                    if (el == null)
                        throw new ActionException("The action definition could not be read.");
                    ReadFromXml(el);
                }
                StartProgram(filePath, context);
                Log.Information(new renteBexLogEntry { FilePath = filePath, Format = "After Run" });
            }
            catch (Exception ex)
            {
                Log.Error(new renteBexLogEntry { FilePath = filePath, Format = "Run failed", Exception = ex });
                // A bare throw keeps the original exception and its stack trace, so the log entry
                // is only a record and the caller still handles the failure.
                throw;
            }
        }

        public void Done()
        {
        }

        public void SetProperty(string name, object value)
        {
            // The name reaches a property of this object by reflection, for example "Wait", so it
            // must match a property name here.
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
            // Compares without regard to case, so a type of "RUN" or "run" is accepted; an element
            // with no type element is refused.
            return el["type"] != null && el["type"].InnerText.ToLower() == Name.ToLower();
        }

        public void ReadFromXml(XmlElement el)
        {
            ElementRW r = new ElementRW(el);
            // Missing elements fall back to defaults: enabled is true, the display name is "Run"
            // and the arguments are the quoted %FILE%. Program and Wait take the reader's own
            // defaults.
            Enabled = r.GetBool("enabled", true);
            DisplayName = r.GetString("displayname", strDisplayName);
            Program = r.GetString("program");
            Arguments = r.GetString("arguments", "\"%FILE%\"");
            Wait = r.GetBool("wait");

            if (el["disabled-options"] != null)
                DisabledOptions.ReadFromXml(el["disabled-options"]);
            // Runs even when there is no disabled-options element, so the panel always reflects
            // what DisabledOptions currently holds.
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
                r.WriteString("program", Program);
                r.WriteString("arguments", Arguments);
                r.WriteBool("wait", Wait);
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

        public string Program
        {
            get { return full.Program; }
            set { full.Program = value; }
        }

        /// <summary>
        /// The command line given to the program, with variables.
        /// </summary>
        public string Arguments
        {
            get { return full.Arguments; }
            set { full.Arguments = value; }
        }

        /// <summary>
        /// Whether the action waits for the program to end.
        /// </summary>
        public bool Wait
        {
            get { return full.Wait; }
            set { full.Wait = value; }
        }

        #endregion Public Properties

        private void StartProgram(string filePath, ActionContext context)
        {
            // Built-in variables are set first and context variables after them, so a context
            // variable with the same name, such as FILE, replaces the built-in one. For
            // C:\In\report.pdf, FILE is the full path, ORIGNAME and FILENAME are report, and
            // ORIGEXT is pdf without the dot.
            VariableSolver vars = new VariableSolver(true);
            vars["FILE"] = filePath;
            vars["ORIGNAME"] = Path.GetFileNameWithoutExtension(filePath);
            vars["ORIGEXT"] = Path.GetExtension(filePath).TrimStart('.');
            vars["FILENAME"] = Path.GetFileNameWithoutExtension(filePath);
            if (context.Variables != null)
                foreach (Variable v in context.Variables)
                    vars[v.Name] = v.Value;

            // Action variables are solved first and Windows environment variables are expanded
            // after. A null Program counts as empty and is rejected below.
            string program = Environment.ExpandEnvironmentVariables(vars.Solve(Program ?? ""));
            if (string.IsNullOrEmpty(program))
                throw new ActionException("No program to run is set.");
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo(program, vars.Solve(Arguments ?? ""));
                // With the shell turned off, the program path has to name an executable; a
                // document path would not open in its associated application.
                psi.UseShellExecute = false;
                // Process.Start can return null, so the wait happens only when there is a process
                // object. Disposing the Process releases only its handle, so without Wait the
                // action returns while the program keeps running.
                using (Process p = Process.Start(psi))
                {
                    if (Wait && p != null)
                        p.WaitForExit();
                }
            }
            catch (Exception ex)
            {
                // Any failure to start or wait is wrapped with the solved program path; Run then
                // logs it and rethrows.
                throw new ActionException("The program " + program + " could not be started.", ex);
            }
        }

        public DisabledOptions DisabledOptions { get; private set; }

        public void DisableClientFeatures()
        {
        }
    }
}
