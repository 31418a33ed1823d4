/*
 * Implements a document action that signs a PDF in place through the signing panel of
 * SettingsControl, which it creates and owns. Its settings are the enabled flag, display name,
 * variables, disabled options, profile name and profiles folder. WriteToXml saves them, and
 * ReadFromXml reads them back and moves the control to the stored profile. Run logs around each
 * call; in batch mode with an action definition it first reloads those settings from the context.
 * ExecuteAction then hands the file to SettingsControl.SignFile.
 */
using System;
using System.Text;
using PDFSign;
using renteBex.Core;

namespace renteBex.Actions.Sign2
{
    using NETCommon;
    using global::NETCommon.DataAccessLayer;
    using renteBex.Actions.Sign2.Properties;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Xml;
    using System.IO;

    [Action]
    public class Sign2Action : IAction, IDisposable
    {
        /// <summary>
        /// The settings control is created here, so FullUI, persistence and signing all share this
        /// one instance and its profile state for the action's lifetime.
        /// </summary>
        public Sign2Action()
        {
            full = new SettingsControl();
            variables = new VariableCollection();
            Enabled = true;
            DisplayName = Resources.strDisplayName;
            this.DisabledOptions = new global::renteBex.Actions.DisabledOptions();
        }
        #region IActionModifyDocument Members
        public int SortOrder
        {
            get
            {
                return 40;
            }
        }

        public bool ModifyDocument
        {
            get
            {
                return false;
            }
        }

        public string RelevantInfo
        {
            get { return @"Apply Digital Signature"; }
        }

        public string DisplayName { get; set; }
        public bool Enabled { get; set; }

        public Guid Guid
        {
            get
            {
                // A new Guid is built from the same literal on each call, so the identifier is
                // identical across calls and instances.
                return new Guid("{0964F4BE-C4F3-4276-9311-1A9E46E984D8}");
            }
        }

        public string Name => "Sign2";
        public string Description => Resources.strDescr;

        public Control ReducedUI
        {
            get
            {
                return null;
            }
        }

        public Control FullUI
        {
            get
            {
                return full;
            }
        }

        SettingsControl full;
        private VariableCollection variables;
        public void Init()
        {
        }

        public void Run(string filePath, ActionContext context)
        {
            try
            {
                Log.Information(new renteBexLogEntry()
                {
                    Format = "Sign2",
                    FilePath = filePath
                });

                // In batch mode with a definition, settings are reread from the context's XML
                // before every file, so the stored profile rather than what the UI last showed
                // drives the signing. A null element aborts with an ActionException.
                if (context.IsBatch && !string.IsNullOrEmpty(context.ActionDefinition))
                {
                    Log.Information("IsBatch and ActionDefinition is not null");
                    System.Xml.XmlElement el = context.CreateActionDefinitionElement();
                    if (el == null)
                        throw new ActionException(Resources.strErrActionDefinition);
                    this.ReadFromXml(el);

                    Log.Information("Before Sign2");
                    ExecuteAction(filePath, context, false);
                    Log.Information(new renteBexLogEntry()
                    {
                        Format = "After Sign2",
                        FilePath = filePath
                    });
                }
                else
                {
                    Log.Information("Normal action, no batch");
                    Log.Information("Before Sign2");
                    ExecuteAction(filePath, context, false);
                    Log.Information(new renteBexLogEntry()
                    {
                        Format = "After Sign2 : {0}",
                        Params = new object[] { filePath },
                        FilePath = filePath
                    });
                }
            }
            catch (Exception a)
            {
                Log.Error(new renteBexLogEntry()
                {
                    Format = "Sign2 failed",
                    FilePath = filePath,
                    Exception = a
                });
                // The failure is logged here and then passed on to the caller.
                throw a;
            }
        }

        public void Done()
        {
        }

        /// <summary>
        /// Gets and sets properties of this action by name through the Reflection helper.
        /// </summary>
        public void SetProperty(string name, object value)
        {
            new Reflection(this)[name] = value;
        }

        public object GetProperty(string name)
        {
            return new Reflection(this)[name];
        }

        public bool IsSecurityEnabled
        {
            get
            {
                return full.IsSecurityEnabled;
            }
        }
        #endregion
        public bool TryReadFromXml(XmlElement el)
        {
            // Matches case-insensitively against the lowercase type written by WriteToXml, so an
            // element with type SIGN2 or sign2 is accepted; a missing type element returns false.
            return el["type"] != null && el["type"].InnerText.ToLower() == Name.ToLower();
        }

        private void ExecuteAction(string filePath, ActionContext context, bool showSaveAs)
        {
            try
            {
                NETCommon.Variables.VariableSolver vars = new NETCommon.Variables.VariableSolver(true);
                // Later assignments win: the action's stored variables go in first, the context's
                // variables override them, and the file variables override both. For
                // C:\in\report.pdf, ORIGNAME and FILENAME become report and ORIGEXT becomes pdf.
                foreach (Variable v in variables)
                    vars[v.Name] = v.Value;
                if (context.Variables != null)
                    foreach (Variable v in context.Variables)
                        vars[v.Name] = v.Value;
                vars["FILE"] = filePath;
                vars["ORIGNAME"] = System.IO.Path.GetFileNameWithoutExtension(filePath);
                vars["ORIGEXT"] = System.IO.Path.GetExtension(filePath).TrimStart('.');
                vars["FILENAME"] = System.IO.Path.GetFileNameWithoutExtension(filePath);
                // Any PDF/A level above zero in the context makes SignFile switch off encryption
                // and force PDF/A output.
                full.SignFile(filePath, context.PdfANeededLevel > 0);
            }
            catch (Exception a)
            {
                // Every failure is wrapped in an ActionException that keeps the original exception
                // as its inner exception.
                throw new ActionException(Resources.strErrFailedToExecuteAction, a);
            }
        }

        #region IRead Members

        public void ReadFromXml(System.Xml.XmlElement el)
        {
            ElementRW erw = new ElementRW(el);
            Enabled = erw.GetBool("enabled", true);
            DisplayName = erw.GetString("displayname", Resources.strDisplayName);

            // The collection is replaced only when a variables element is present; otherwise the
            // variables from earlier reads or from the constructor stay.
            if (el["variables"] != null)
            {
                variables = new VariableCollection();
                variables.ReadFromXml(el["variables"]);
            }

            if (el["disabled-options"] != null)
                DisabledOptions.ReadFromXml(el["disabled-options"]);

            // The folder falls back to the global SignProfiles setting. The control is moved only
            // when a profile name is stored, so a definition without one keeps the control's
            // current folder and selection.
            string profileName = erw.GetString("profile-name");
            string profilesFolder = erw.GetString("profiles-folder", SettingsControl.GetProfilesFolder());

            if (!string.IsNullOrEmpty(profileName))
                full.SetCurrentProfileName(profileName, profilesFolder);
            full.DisableControls(DisabledOptions);
        }

        #endregion

        #region IWrite Members

        public void WriteToXml(System.Xml.XmlWriter writer, bool writeElement)
        {
            using (ElementRW erw = new ElementRW(writer, writeElement ? "action" : ""))
            {
                // The selected profile is saved through the panel first, so the profile name
                // written below refers to settings the panel has already saved.
                full.SaveThings();
                erw.WriteBool("enabled", Enabled);
                erw.WriteString("displayname", DisplayName);
                erw.WriteString("type", Name.ToLower());
                erw.WriteString("profile-name", full.GetCurrentProfileName());
                erw.WriteString("profiles-folder", full.GetCurrentProfilesFolder());
                DisabledOptions.WriteToXml(writer, true);
            }
        }

        #endregion
        public DisabledOptions DisabledOptions { get; private set; }

        #region IDisposable Members

        public void Dispose()
        {
            try
            {
                // Disposing the control also disposes its signing panel, through the handler
                // registered in the SettingsControl constructor.
                full.Dispose();
            }
            catch
            {
            }
        }

        #endregion

        public void DisableClientFeatures()
        {
            full.DisableClientFeatures();
        }
    }

    /// <summary>
    /// Wraps a window handle so it can be passed where an IWin32Window is expected. The two static
    /// imports call user32 to read and set the foreground window, independently of any instance.
    /// </summary>
    class ForegroundWindow : System.Windows.Forms.IWin32Window
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        public static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        public static extern int SetForegroundWindow(IntPtr handle);

        public ForegroundWindow() : this(IntPtr.Zero)
        {
        }


        public ForegroundWindow(IntPtr handle)
        {
            this.handle = handle;
        }


        public static ForegroundWindow GetCurrent()
        {
            return new ForegroundWindow();
        }

        #region IWin32Window Members

        public IntPtr Handle
        {
            get { return handle; }
        }

        #endregion

        private IntPtr handle;
    }
}
