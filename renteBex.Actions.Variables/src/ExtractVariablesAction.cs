/*
 * Supplies document variables to a host pipeline. Each configured name/default pair becomes a
 * variable keyed "Var.<name>" in the run's ActionContext, and its value can instead come from a
 * UTF-8 name=value file. Settings live in VarDefs and the three file properties, and they are read
 * from and written to an XML action element. They are also mirrored into a lazily created
 * SettingsControl: ReadFromXml refreshes it, and WriteToXml copies it back before writing. Run may
 * reload settings from the batch definition, then ExtractVars merges defaults with file values and
 * can delete the file afterwards.
 */
namespace renteBex.Actions.Variables
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Xml;
    using NETCommon;
    using NETCommon.DataAccessLayer;
    using NETCommon.Shell;
    using renteBex.Actions;
    using System.IO;
    using System.Text;
    using NETCommon.UI.Utils;

    [ActionAttribute]
    public class ExtractVariablesAction : IAction ,IDisposable
	{
        SettingsControl full;

        /// <summary>
        /// Creates the settings control on first access and reuses it afterwards; ReadFromXml and
        /// WriteToXml both pass through it, so loading or saving settings builds it.
        /// </summary>
        SettingsControl Full
        {
            get
            {
                if(full == null)
                {
                    full = new SettingsControl();
                }

                return full;
            }
        }
        
        /// <summary>
        /// Configured variables in order; names are kept without the "Var." prefix, which is added
        /// only when they become context variables or are listed in VariableNames.
        /// </summary>
        internal List<VarDef> VarDefs { get; set; } = new List<VarDef>();
        internal bool ReadVariables { get; set; }
        /// <summary>
        /// Path of the name=value file; it is consulted only while ReadVariables is true.
        /// </summary>
        internal string VariablesPath { get; set; } = "";
        /// <summary>
        /// The file is deleted only if ReadVariables is also true, and only after its values have
        /// been read.
        /// </summary>
        internal bool DeleteVariables { get; set; }
        /// <summary>
        /// Context of the last extraction, compared by reference, so a repeated run on the same
        /// context returns at once.
        /// </summary>
        ActionContext extracted;

        public ExtractVariablesAction()
        {
            this.DisplayName = Properties.Resources.strDisplayName;

            this.DisabledOptions = new DisabledOptions();

            this.Enabled = true;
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
            get { return ""; }
        }

        public string DisplayName { get; set; }

        public bool Enabled { get; set; }

        public Guid Guid
        {
            get { return new Guid("{8F3EF9B3-0E6A-4CC5-A96B-42113A91FFEC}"); }
        }

        public string Name
        {
            get { return "ExtractVars"; }
        }

        public string Description
        {
            get { return Properties.Resources.strDescr; }
        }


        public Control ReducedUI
        {
            get { return null; }
        }

        public Control FullUI
        {
            get { return Full; }
        }

        public void Init()
        {
        }

        /// <summary>
        /// In batch mode with a stored action definition, settings are reloaded from that XML
        /// before extracting, so the run uses the batch's own variables; otherwise the settings
        /// currently held are used.
        /// </summary>
        public void Run(string filePath, ActionContext context)
        {
            if(context.IsBatch && !string.IsNullOrEmpty(context.ActionDefinition))
            {
                XmlElement def = context.CreateActionDefinitionElement();

                // A definition string that yields no element stops the run with an error rather
                // than falling back to the current settings.
                if(def == null)
                {
                    throw new ActionException( Properties.Resources.strErrActionDef );
                }

                this.ReadFromXml(def);

                this.ExtractVars(filePath, context);
                return;
            }

            this.ExtractVars(filePath, context);
        }

        /// <summary>
        /// Returns the file's name=value pairs with case-insensitive names, or an empty map when
        /// reading is off, the file is absent or reading throws.
        /// </summary>
        Dictionary<string, string> ReadVariablesFile()
        {
            var d = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

            try
            {
                if (!this.ReadVariables)
                    return d;

                if (!FileName.SafeFileExists(this.VariablesPath))
                    return d;
              
                string[] lines = File.ReadAllLines(this.VariablesPath, Encoding.UTF8);
              
                foreach(var line in lines)
                {
                    // Splits at the first '=', so "a=b=c" gives name "a" and value "b=c"; neither
                    // side is trimmed, so "Client = X" yields name "Client " and value " X", and
                    // lines without '=' are skipped.
                    int p = line.IndexOf( '=' );

                    if(p >= 0)
                    {
                        // A repeated name overwrites the earlier entry, so the last line wins.
                        d[line.Substring(0, p)] = line.Substring(p + 1);
                    }
                }

                return d;
            }
            catch
            {
                return d;
            }
        }

        /// <summary>
        /// Writes one variable per VarDef into context.Variables, creating the collection if needed
        /// and updating an existing variable with the same key instead of adding a second one.
        /// </summary>
        void ExtractVars( string filePath, ActionContext context )
        {
            // Once per document: the core runs the action up to three times, and the file may be gone.
            if (extracted == context) return;
            extracted = context;
            if (context.Variables == null)
            {
                context.Variables = new VariableCollection();
            }

            var vars = this.ReadVariablesFile();

            if (context.Variables != null)
            {
                foreach (VarDef v in this.VarDefs)
                {
                    string key = "Var." + v.Name;
                    string val;

                    // The file value wins only when present and non-empty: for VarDef "Client"
                    // with default "X", the line "client=ABC" gives "ABC", while "client=" or no
                    // such line gives "X".
                    if(!vars.TryGetValue(v.Name, out val))
                    {
                        val = v.Value;
                    }

                    if(string.IsNullOrEmpty( val ))
                    {
                        val = v.Value;
                    }

                    Variable var = context.Variables.FindByName(key);

                    if (var == null)
                    {
                        var = new Variable { Name = key, Value = val };
                        context.Variables.Add(var);
                    }
                    else
                    {
                        var.Value = val;
                    }
                }
            }

            // Placed after all values are assigned, so the file's contents have already been used
            // when it is removed.
            if (this.ReadVariables && this.DeleteVariables)
            {
                FileName.SafeDeleteFile(this.VariablesPath);
            }
        }

        public void Done()
        {
        }

        public void SetProperty(string name, object value)
        {
            // Property access by name is delegated to a Reflection wrapper over this instance.
            new Reflection(this)[name] = value;
        }

        public object GetProperty(string name)
        {
            return new Reflection(this)[name];
        }

        /// <summary>
        /// Lists the same "Var." keys that ExtractVars creates, in VarDefs order.
        /// </summary>
        public string[] VariableNames
        {
            get
            {
                List<string> its = new List<string>();

                foreach (var def in VarDefs)
                {
                    its.Add("Var." + def.Name);
                }

                return its.ToArray();
            }
        }

        /// <summary>
        /// Matches the text of the child "type" element against Name ignoring case, so the
        /// lowercase "extractvars" that WriteToXml writes is recognised again.
        /// </summary>
        public bool TryReadFromXml(XmlElement el)
        {
            return el["type"] != null && el["type"].InnerText.ToLower() == Name.ToLower();
        }
        /// <summary>
        /// Replaces rather than merges the current settings: VarDefs is cleared and refilled,
        /// skipping variable elements without a name and using an empty value when none is given.
        /// The control is reloaded last so that it shows the result.
        /// </summary>
        public void ReadFromXml(XmlElement el)
        {
            var r = new ElementRW(el);

            this.Enabled = r.GetBool( "enabled", true);
            this.DisplayName = r.GetString( "displayname", Properties.Resources.strDisplayName);

            this.ReadVariables = r.GetBool("read-variables-file", false);
            this.VariablesPath = r.GetString("variables-file", "");
            this.DeleteVariables = r.GetBool("delete-variables-file", false);

            VarDefs.Clear();

            if(el["variables"] != null)
            {
                var elVars = el["variables"].GetElementsByTagName("variable");

                foreach(XmlElement v in elVars)
                {
                    string name = "";
                    string value = "";

                    if(v.HasAttribute("name"))
                    {
                        name = v.Attributes["name"].Value;
                    }

                    if(v.HasAttribute("value"))
                    {
                        value = v.Attributes["value"].Value;
                    }

                    if(!string.IsNullOrEmpty(name))
                    {
                        VarDefs.Add( new VarDef { Name = name, Value = value });
                    }
                }          
            }

            if(el["disabled-options"] != null)
            {
                this.DisabledOptions.ReadFromXml(el["disabled-options"]);
            }


            this.Full.LoadFrom(this);
        }

        /// <summary>
        /// Copies the control's state into the action first, so edits made on screen are written;
        /// SaveTo also turns ReadVariables off when the path is empty.
        /// </summary>
        public void WriteToXml(XmlWriter writer, bool writeElement)
        {
            this.Full.SaveTo(this);

            using (ElementRW w = new ElementRW(writer, writeElement ? "action" : ""))
            {
                w.WriteString("type", Name.ToLower());
                w.WriteBool("enabled", this.Enabled);
                w.WriteString("displayname", this.DisplayName);

                w.WriteBool("read-variables-file", this.ReadVariables);
                w.WriteString("variables-file", this.VariablesPath);
                w.WriteBool("delete-variables-file", this.DeleteVariables);
              
                // Each variable becomes a name/value attribute pair on a variable element, the
                // shape ReadFromXml reads back.
                writer.WriteStartElement("variables");

                foreach (var v in VarDefs)
                {
                    writer.WriteStartElement("variable");
                    {
                        writer.WriteAttributeString("name", v.Name);
                        writer.WriteAttributeString("value", v.Value);
                    }
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
          
                this.DisabledOptions.WriteToXml( writer, true);
            }
        }

        public void Dispose()
        {
        }

        public DisabledOptions DisabledOptions { get; private set; }

        public int SortOrder
        {
            get
            {
                return 5;
            }
        }

        public void DisableClientFeatures()
        {
        }
    }
}
