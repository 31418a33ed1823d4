/*
 * Adds a page-orientation step to the action pipeline. Run logs the file. For a batch run with a
 * non-empty action definition, it first loads that XML into the action's settings, then calls
 * renteBex.Core.Application.PortraitPDF with the clockwise flag. The clockwise setting is stored
 * only in the SettingsControl built by the constructor, so the UI, CW and the XML methods all read
 * and write that one control. Every failure is logged and rethrown, and rotation errors arrive
 * wrapped in an ActionException.
 */
using renteBex.Actions;
using System;
using System.Xml;
using NETCommon.DataAccessLayer;
using System.Runtime.CompilerServices;
using NETCommon;
using System.Reflection.Emit;
using NETCommon.Variables;
using System.Windows.Forms;
using System.Text;

namespace renteBex.Actions.PortraitDocument
{
    [Action]
    public class PortraitDocumentAction : IAction, IDisposable
    {
        #region Private Variables

        /// <summary>
        /// The only store for the rotation direction: CW reads and writes this control's combo box,
        /// so there is no separate bool field.
        /// </summary>
        private SettingsControl full;

        private VariableSolver variableSolver = new VariableSolver(true);
        private VariableCollection variables = new VariableCollection();

        #endregion Private Variables

        public PortraitDocumentAction()
            : base()
        {
            // Created first because CW and ReadFromXml both go through this control, and its
            // constructor starts the selection at clockwise.
            full = new SettingsControl();

            this.Enabled = true;
            this.DisplayName = Properties.Resources.strDisplayName;

            // Must be assigned before ReadFromXml runs, since that method calls
            // DisabledOptions.ReadFromXml and passes this object to the control; a null here would
            // throw there.
            DisabledOptions = new DisabledOptions();
        }

        #region IAction Members

        public int SortOrder
        {
            get { return 55; }
        }

        //this action does not modify the document
        public bool ModifyDocument
        {
            get { return false; }
        }

        public string RelevantInfo
        {
            get { return ""; }
        }

        public string DisplayName { get; set; }

        public bool Enabled { get; set; }

        public Guid Guid
        {
            // A fixed GUID, so every instance and every run reports the same identity.
            get { return new Guid("{3EEB8F36-27A7-4D07-B92E-0743F13AB352}"); }
        }

        public string Name
        {
            // TryReadFromXml compares against this value ignoring case, so the lowercase
            // "portrait" that WriteToXml emits is recognised.
            get { return "Portrait"; }
        }

        public string Description
        {
            get { return Properties.Resources.strDescr; }
        }

        public System.Windows.Forms.Control ReducedUI
        {
            get { return null; }
        }

        public System.Windows.Forms.Control FullUI
        {
            get { return this.full; }
        }

        public void Init()
        {

        }

        public void Run(string filePath, ActionContext context)
        {
            try
            {                
                Log.Information(new renteBexLogEntry { FilePath = filePath, Format = "Portrait" });
                // Only a batch run with a non-empty definition reloads settings from XML; any
                // other run rotates using whatever CW the control currently holds.
                if (context.IsBatch && !String.IsNullOrEmpty(context.ActionDefinition))
                {
                    Log.Information("IsBatch and ActionDefinition is not null");

                    //action definition must be in xml format
                    XmlElement el = context.CreateActionDefinitionElement();
                    // A definition that yields no element stops the run before any rotation is
                    // attempted.
                    if (el == null)
                        throw new ActionException(Properties.Resources.strErrActionDef);
                    ReadFromXml(el);

                    Log.Information("Before Portrait");
                    PortraitPDF(filePath, context);
                    Log.Information(new renteBexLogEntry { FilePath = filePath, Format = "Afer Portrait" });
                }
                else
                {
                    Log.Information("Normal action, no batch");

                    Log.Information("before Portrait");
                    PortraitPDF(filePath, context);
                    Log.Information(new renteBexLogEntry { FilePath = filePath, Format = "after Portrait" });
                }
            }
            catch (Exception ex)
            {
                Log.Error(new renteBexLogEntry { FilePath = filePath, Format = "Portrait failed", Exception = ex });
                // A bare throw keeps the original exception and stack trace, so callers receive
                // the same ActionException raised for a bad definition or by PortraitPDF.
                throw;
            }
        }

        public void Done()
        {
        }

        public void SetProperty(string name, object value)
        {
            // Each call builds a new NETCommon.Reflection wrapper over this instance and indexes
            // it by the given name.
            NETCommon.Reflection r = new NETCommon.Reflection(this);
            r[name] = value;
        }

        public object GetProperty(string name)
        {
            NETCommon.Reflection r = new NETCommon.Reflection(this);
            return r[name];
        }

        #endregion IAction Members

        #region IXmlSerializer Members

        public bool TryReadFromXml(System.Xml.XmlElement el)
        {
            // Example: a "type" child containing "PORTRAIT" returns true, while a missing "type"
            // child returns false without touching InnerText.
            if (el["type"] == null) return false;
            if (el["type"].InnerText.ToLower() != this.Name.ToLower()) return false;

            return true;
        }

        public void ReadFromXml(System.Xml.XmlElement el)
        {
            ElementRW r = new ElementRW(el);
            // A missing "enabled" element defaults to true, and a missing "displayname" falls back
            // to the resource display name.
            this.Enabled = r.GetBool("enabled", true);
            CW = r.GetBool("cw");
            DisplayName = r.GetString("displayname",Properties.Resources.strDisplayName);

            #region variables
            if (el["variables"] != null)
            {
                // Cleared first so variables from an earlier definition don't pile up; when the
                // element is absent, the existing variables are kept.
                variables.Clear();
                variables.ReadFromXml(el["variables"]);
            }
            #endregion variables

            if (el["disabled-options"] != null)
            {
                DisabledOptions.ReadFromXml(el["disabled-options"]);
            }
            // Runs even when no disabled-options element is present, re-applying whichever options
            // are already held.
            this.full.DisableControls(DisabledOptions);
        }

        public void WriteToXml(System.Xml.XmlWriter writer, bool writeElement)
        {
            using (ElementRW r = new ElementRW(writer, writeElement ? "action" : ""))
            {
                r.WriteString("type", "portrait");
                r.WriteBool("enabled", this.Enabled);
                // Variables are not read back by ReadFromXml, so only enabled, cw, displayname
                // and disabled options round-trip.
                r.WriteBool("cw", CW);
                r.WriteString("displayname", DisplayName);

                this.DisabledOptions.WriteToXml(writer, true);

            }
        }

        #endregion IXmlSerializer Members



        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion IDisposable Members

        #region Public Properties

        /// <summary>
        /// Gets or sets whether the rotation is clockwise
        /// </summary>
        public bool CW
        {
            // Passes through to the control, which reports true when the first combo item is
            // selected.
            get { return this.full.CW; }
            set { this.full.CW = value; }
        }


        #endregion Public Properties

        
        #region Helper Methods
        private void PortraitPDF(string filePath, ActionContext context)
        {
            try
            {
                // A false return is turned into an exception, so both a false result and a thrown
                // error end up as one ActionException with the resource message and the cause as
                // inner exception.
                if(!renteBex.Core.Application.PortraitPDF(filePath, CW))
                    throw new Exception();
            }
            catch (Exception ex)
            {
                throw new ActionException(Properties.Resources.strErrFailedToExecuteAction, ex);
            }
        }
        #endregion Helper Methods

        #region IAction Members

        
        public DisabledOptions DisabledOptions { get; private set; }

        public void DisableClientFeatures()
        {

            this.full.DisableClientActions();
        }

        #endregion

    }
}
