using System;
using System.Collections.Generic;
using System.Xml;
using System.Collections;

using System.IO;
using NETCommon.Shell;

namespace AppConfig
{
    /// <summary>
    /// Objects of this class are configuration files or parts of configuration files
    /// that can be used from anywhere in the application.
    /// </summary>
    public class ConfigFile : IEnumerable
    {
        /// <summary>
        /// One XML document backs every section and property. Setting a property writes straight
        /// into it, so Save only serialises this document.
        /// </summary>
        private XmlDocument _XmlDoc = new XmlDocument();
        private List<ConfigSection> _Sections = new List<ConfigSection>();
        private Dictionary<string, ConfigSection> _SectionMap = new Dictionary<string, ConfigSection>();

        /// <summary>
        /// Notifies when Save is called before actually saving the file.
        /// </summary>
        public event EventHandler Saving;

        /// <summary>
        /// Notifies when Save is called when returning from actually saving the file.
        /// </summary>
        public event EventHandler Saved;

        /// <summary>
        /// Notifies when Load is called before actually loading.
        /// </summary>
        public event EventHandler Loading;

        /// <summary>
        /// Notifies when Load is called when returning from actually loading the file.
        /// </summary>
        public event EventHandler Loaded;

        /// <summary>
        /// Constructor for the class.
        /// </summary>
        public ConfigFile()
        {
            // The root element must exist before InitConfig, because AddSection appends each
            // section under DocumentElement.
            _XmlDoc.LoadXml("<Config />");
            InitConfig();
        }

        /// <summary>
        /// Sections found in the loaded document take their values from it. Sections missing from
        /// it are rebuilt inside the loaded document with the current in-memory values, so the next
        /// Save writes them back.
        /// </summary>
        private void ReadFromXml(XmlElement e)
        {
            List<ConfigSection> badSections = new List<ConfigSection>();

            // Read sections from the XML doc
            foreach (ConfigSection section in _Sections)
            {
                if (e[section.Name] != null)
                {
                    section.ReadFromXml((XmlElement) e[section.Name]);
                }
                else
                {
                    badSections.Add(section);
                }
            }

            // Re-add the sections that are missing from the XML
            while (badSections.Count > 0)
            {
                ConfigSection badSection = badSections[0];
                _Sections.Remove(badSection);
                _SectionMap.Remove(badSection.Name);
                // A rebuilt section goes through the short AddSection overload, so it loses its
                // description and is not machine dependent.
                ConfigSection newSection = AddSection(badSection.Name);
                foreach (ConfigProperty prop in badSection)
                    newSection.AddProperty(prop.Name, prop.Type, prop.Value);
                badSections.RemoveAt(0);
            }
        }

        /// <summary>
        /// Parses every property value that ReadFromXml would read, without changing any state.
        /// </summary>
        private void CheckXml(XmlElement e)
        {
            foreach (ConfigSection section in _Sections)
            {
                XmlElement s = e[section.Name];
                if (s == null)
                    continue;
                foreach (ConfigProperty prop in section)
                    if (s[prop.Name] != null)
                        new ConfigProperty(s[prop.Name]);
            }
        }

        /// <summary>
        /// This protected routine should be overridden to initialize the sections and
        /// properties of the derived class.
        /// </summary>
        protected virtual void InitConfig()
        {
        }

        /// <summary>
        /// This function can be used to remove a given section. Currently used when
        /// upgrading software from a previous version to remove a section from the 
        /// previous version of the software.
        /// </summary>
        protected void RemoveSection(string sectionName)
        {
            // The name indexer reads from a Dictionary, so an unknown name throws
            // KeyNotFoundException rather than returning null.
            ConfigSection section = this[sectionName];
            if (section == null)
                return;
            // The element is detached as well, so the section is not written by the next Save.
            _XmlDoc.DocumentElement.RemoveChild(section.XmlElement);
            _Sections.Remove(section);
            _SectionMap.Remove(section.Name);
        }

        /// <summary>
        /// This function adds a section. 
        /// </summary>
        /// <param name="sectionName">The section name</param>
        /// <param name="machineDependent">Bool to state whether this section is machine dependent or not</param>
        /// <param name="description">Helpful description of what this section is for</param>
        /// <returns>A reference to the new section class that was just create.</returns>
        protected ConfigSection AddSection(string sectionName, bool machineDependent, string description)
        {
            // Section names become XML element names, so they must be valid XML names.
            XmlElement e = _XmlDoc.CreateElement(sectionName);
            _XmlDoc.DocumentElement.AppendChild(e);
            ConfigSection section = new ConfigSection(e);

            _Sections.Add(section);
            // Dictionary.Add throws on a duplicate section name. The element has already been
            // appended at that point.
            _SectionMap.Add(sectionName, section);

            section.IsMachineDependent = machineDependent;
            section.Description = description;

            return section;
        }

        /// <summary>
        /// This function can be used to add subsections or sections that are not machine or  descriptive.
        /// </summary>
        protected ConfigSection AddSection(string sectionName)
        {
            return AddSection(sectionName, false, "");
        }
        
        /// <summary>
        /// This property should be overridden if LoadFromAppData or SaveToAppData
        /// methods are to be used.
        /// </summary>
        protected virtual string ApplicationName
        {
            get { return ""; }
        }

        /// <summary>
        /// Number of sections in the configuration file.
        /// </summary>
        public int Count
        {
            get    { return _Sections.Count; }
        }

        /// <summary>
        /// This property returns a reference to a child section.
        /// </summary>
        public ConfigSection this[string sectionName]
        {
            get 
            {
                return (ConfigSection) _SectionMap[sectionName];
            }
        }

        /// <summary>
        /// This property returns a reference to a child section by its index.
        /// </summary>
        public ConfigSection this[int index]
        {
            get
            {
                return (ConfigSection)_Sections[index];
            }
        }

        /// <summary>
        /// This property is used to set / get the machine name where the configuration files are located / saved.
        /// </summary>
        public string MachineName
        {
            get 
            {
                return _XmlDoc.DocumentElement.HasAttribute("MachineName") ? 
                    _XmlDoc.DocumentElement.Attributes["MachineName"].Value : 
                    "";
            }
            set
            {
                if (_XmlDoc.DocumentElement.HasAttribute("MachineName"))
                    _XmlDoc.DocumentElement.Attributes["MachineName"].Value = value;
                else
                {
                    XmlAttribute attr = _XmlDoc.CreateAttribute("MachineName");
                    attr.Value = value;
                    _XmlDoc.DocumentElement.Attributes.Append(attr);
                }
            }
        }

        /// <summary>
        /// This property returns whether there are any machine dependent sections in the 
        /// configuration file.
        /// </summary>
        public bool HasMachineDependentSections
        {
            get { return GetMachineDependentSections().Length != 0; }
        }

        /// <summary>
        /// This function returns the list of machine dependent sections in the configuration file.
        /// </summary>
        public ConfigSection[] GetMachineDependentSections()
        {
            List<ConfigSection> list = new List<ConfigSection>();
            foreach (ConfigSection section in _Sections)
                if (section.IsMachineDependent) list.Add(section);
            return list.ToArray();
        }



        /// <summary>
        /// This function can be used to load the configuration file
        /// from the path specified.
        /// </summary>
        public virtual void Load(string filePath)
        {
            // Every failure is swallowed, including a missing or unreadable file, bad XML, a bad
            // property value and handler exceptions. On such a failure the previous settings stay
            // in effect and Loaded is not raised.
            try
            {
                try
                {
                    if (Loading != null)
                        Loading(this, new EventArgs());
                }
                catch
                {
                }
                
                XmlDocument xmldoc = new XmlDocument();
                // When no file exists, the defaults from InitConfig are kept and only the machine
                // name is filled in.
                if (File.Exists(filePath))
                {
                    xmldoc.Load(filePath);
                    CheckXml(xmldoc.DocumentElement);
                    // The new document replaces the old one before ReadFromXml runs, so any
                    // missing sections are re-added to the document just loaded.
                    _XmlDoc = xmldoc;
                    ReadFromXml(xmldoc.DocumentElement);
                }

                // A file without a MachineName attribute takes the current machine's name.
                if (MachineName == "")
                    MachineName = Environment.MachineName;

                try
                {
                    if (Loaded != null)
                        Loaded(this, new EventArgs());
                }
                catch
                {
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// This function is used to save the configuration to the 
        /// file path specified.
        /// </summary>
        public virtual void Save(string filePath)
        {
            // Exceptions from Saving and Saved handlers are ignored. A failure of the file write
            // itself reaches the caller, which is not the case for Load.
            try
            {
                if (Saving != null)
                    Saving(this, new EventArgs());
            }
            catch
            {
            }

            if (MachineName == "")
                MachineName = Environment.MachineName;

            _XmlDoc.Save(filePath);

            try
            {
                if (Saved != null)
                    Saved(this, new EventArgs());
            }
            catch
            {
            }
        }

        /// <summary>
        /// This returns the current user's AppData folder.
        /// </summary>
        public static string AppData
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData); }
        }

        /// <summary>
        /// This returns the common AppData folder.
        /// </summary>
        public static string CommonAppData
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData); }
        }

        /// <summary>
        /// This function can be used to load the configuration file from
        /// the user's AppData folder.
        /// </summary>
        /// <param name="commonAppData">True to use the common AppData directory, false for the local user's AppData</param>
        /// <param name="filename">The configuration filename</param>
        public void LoadFromAppData(bool commonAppData, string filename)
        {
            // Without an override, ApplicationName is empty and there is no folder to use.
            if (ApplicationName == "")
                throw new Exception("Please override the ApplicationName property");

            // For example, this gives "<AppData>\\<ApplicationName>", and the folder is created
            // when missing.
            String folder = (commonAppData ? 
                CommonAppData.TrimEnd(new char[]{'\\'}) : 
                AppData.TrimEnd(new char[] {'\\'}))
                + "\\" + ApplicationName;
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);

            string configFile = folder + "\\" + filename;
            Load(configFile);
        }

        /// <summary>
        /// This function can be used to save the configuration file to
        /// the user's AppData folder.
        /// </summary>
        /// <param name="commonAppData">True to use the common AppData directory, false for the local user's AppData</param>
        /// <param name="filename">The configuration filename</param>
        public void SaveToAppData(bool commonAppData, string filename)
        {
            if (ApplicationName == "")
                throw new Exception("Please override the ApplicationName property");

            String folder = (commonAppData ? 
                CommonAppData.TrimEnd(new char[] { '\\' }) : 
                AppData.TrimEnd(new char[] { '\\' }))
                + "\\" + ApplicationName;
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);

            string configFile = folder + "\\" + filename;
            Save(configFile);
        }

        /// <summary>
        /// This function can be used to load the configuration file from
        /// the user's AppData folder.
        /// </summary>
        public void LoadFromAppData()
        {
            // The default file name is the application name followed by ".exe.xml".
            LoadFromAppData(false, ApplicationName + ".exe.xml");
        }

        /// <summary>
        /// This function can be used to save the configuration file to
        /// the user's AppData folder.
        /// </summary>
        public void SaveToAppData()
        {
            SaveToAppData(false, ApplicationName + ".exe.xml");
        }

        /// <summary>
        /// This function loads the configuration file from the current application's folder.
        /// </summary>
        public void LoadFromAppDirectory()
        {
            string folder = Folders.GetCurrentProcessFolder();
            string configFile = Path.Combine(folder, ApplicationName + ".exe.xml");
            Load(configFile);
        }

        /// <summary>
        /// This function saves the configuration file to the current application's folder.
        /// </summary>
        public void SaveToAppDirectory()
        {
            string folder = Folders.GetCurrentProcessFolder();
            string configFile = Path.Combine(folder, ApplicationName + ".exe.xml");
            Save(configFile);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _Sections.GetEnumerator();
        }
    }

    /// <summary>
    /// This class represents a config file property.
    /// </summary>
    public class ConfigProperty
    {
        private String _Name = "";
        private Type _Type = null;
        private Object _Value = null;
        private XmlElement _Element = null;

        /// <summary>
        /// Reads the name, type and value from an element that must carry a Type attribute.
        /// </summary>
        internal ConfigProperty(XmlElement e)
        {
            ReadFromXml(e);
        }

        /// <summary>
        /// Every assignment is mirrored into the XML element at once. Null removes the Value
        /// attribute.
        /// </summary>
        internal object Value
        {
            get { return _Value; }
            set
            {
                _Value = value;
                Save();
            }
        }

        internal void Save()
        {
            if (_Value == null)
            {
                if (_Element.HasAttribute("Value"))
                    _Element.RemoveAttribute("Value");
            }
            else
            {
                if (!_Element.HasAttribute("Value"))
                {
                    XmlAttribute attr =_Element.OwnerDocument.CreateAttribute("Value");
                    _Element.Attributes.Append(attr);
                }
                
                // The value is stored through ToString(). ReadFromXml only parses it back for
                // string, int, long, double and bool.
                _Element.Attributes["Value"].Value = _Value.ToString();
            }
        }

        internal void ReadFromXml(XmlElement e)
        {
            _Name = e.Name;
            // The Type attribute holds type.ToString(), such as "System.Int32", and Type.GetType
            // resolves core types from that name. A missing attribute throws here.
            _Type = Type.GetType(e.Attributes["Type"].Value);
            if (!e.HasAttribute("Value"))
                _Value = null;
            else
            {
                String valstr = e.Attributes["Value"].Value;
                // A parse failure throws. During Load this is swallowed and the load stops.
                if (_Type == typeof(string))
                    _Value = valstr;
                else if (_Type == typeof(int))
                    _Value = Int32.Parse(valstr);
                else if (_Type == typeof(long))
                    _Value = Int64.Parse(valstr);
                else if (_Type == typeof(double))
                    _Value = Double.Parse(valstr);
                else if (_Type == typeof(bool))
                    _Value = bool.Parse(valstr);
            }

            _Element = e;
        }


        /// <summary>
        /// Property Name
        /// </summary>
        public string Name
        {
            get { return _Name; }
        }

        /// <summary>
        /// Property Type
        /// </summary>
        public Type Type
        {
            get { return _Type; }
        }

        /// <summary>
        /// Typecast the value to an int
        /// </summary>
        public int IntValue
        {
            get { return (int)Value; }
            set { Value = value; }
        }

        /// <summary>
        /// Typecast the value to a string
        /// </summary>
        public String StringValue
        {
            get { return (string)Value; }
            set { Value = value; }
        }

        /// <summary>
        /// Typecast the value to a bool
        /// </summary>
        public bool BoolValue
        {
            // A missing value reads as false. IntValue and StringValue have no such default.
            get { return HasValue ? (bool)Value : false; }
            set { Value = value; }
        }

        /// <summary>
        /// Returns whether a value has been assigned
        /// </summary>
        public bool HasValue
        {
            get { return _Value != null; }
        }

        /// <summary>
        /// Text form is "left,top,width,height", for example "10,20,800,600". An empty string, a
        /// count of parts other than four, or any non-integer part gives Rectangle.Empty.
        /// </summary>
        public System.Drawing.Rectangle RectValue
        {
            get
            {
                string str = this.StringValue;
                if (String.IsNullOrEmpty(str))
                    return System.Drawing.Rectangle.Empty;
                string[] split = str.Split(new char[] { ',' });
                if (split.Length != 4)
                    return System.Drawing.Rectangle.Empty;
                int left, top, width, height;
                if (!int.TryParse(split[0], out left) || !int.TryParse(split[1], out top) || !int.TryParse(split[2], out width) || !int.TryParse(split[3], out height))
                    return System.Drawing.Rectangle.Empty;
                return new System.Drawing.Rectangle(left, top, width, height);
            }
            set
            {
                string str = String.Format("{0},{1},{2},{3}", value.Left, value.Top, value.Width, value.Height);
                this.StringValue = str;
            }
        }
    }

    /// <summary>
    /// This class represents a section in a config file.
    /// </summary>
    public class ConfigSection : IEnumerable
    {
        private string _SectionName = "";
        private List<ConfigProperty> _Properties = new List<ConfigProperty>();
        private Dictionary<string, ConfigProperty> _PropMap = new Dictionary<string, ConfigProperty>();
        private XmlElement _Element = null;

        /// <summary>
        /// Constructor for the class
        /// </summary>
        internal ConfigSection(XmlElement e)
        {
            ReadFromXml(e);
        }

        /// <summary>
        /// The same rule as ConfigFile.ReadFromXml applies one level down: properties missing from
        /// the element are recreated with their current values.
        /// </summary>
        internal void ReadFromXml(XmlElement e)
        {
            _SectionName = e.Name;
            List<ConfigProperty> badProperties = new List<ConfigProperty>();

            // Read properties from the XML doc
            foreach (ConfigProperty prop in _Properties)
            {
                if (e[prop.Name] != null)
                {
                    prop.ReadFromXml((XmlElement)e[prop.Name]);
                }
                else
                {
                    badProperties.Add(prop);
                }
            }

            // This must be assigned before the missing properties are re-added, because
            // AddProperty appends to _Element.
            _Element = e;

            // Re-add the properties that are missing from the XML
            while (badProperties.Count > 0)
            {
                ConfigProperty badProp = badProperties[0];
                _Properties.Remove(badProp);
                _PropMap.Remove(badProp.Name);
                AddProperty(badProp.Name, badProp.Type, badProp.Value);
                badProperties.RemoveAt(0);
            }
        }

        /// <summary>
        /// Property Accessor by Index
        /// </summary>
        public ConfigProperty this[int index]
        {
            get
            {
                return (ConfigProperty) _Properties[index];
            }
        }

        /// <summary>
        /// Property Accessor by Name
        /// </summary>
        public ConfigProperty this[string propName]
        {
            get
            {
                return (ConfigProperty) _PropMap[propName];
            }
        }

        /// <summary>
        /// Number of properties in this section
        /// </summary>
        public int Count
        {
            get
            {
                return _Properties.Count;
            }
        }

        /// <summary>
        /// Section Name
        /// </summary>
        public string Name
        {
            get { return _SectionName; }
        }

        /// <summary>
        /// Whether this section is machine dependent or not.
        /// </summary>
        public bool IsMachineDependent
        {
            get
            {
                bool val = false;
                // A missing or unparsable attribute counts as false.
                return (_Element.HasAttribute("IsMachineDependent") &&
                        Boolean.TryParse(_Element.Attributes["IsMachineDependent"].Value, out val)) &&
                    val;
            }
            set
            {
                if (_Element.HasAttribute("IsMachineDependent"))
                    _Element.Attributes["IsMachineDependent"].Value = value.ToString();
                else
                {
                    XmlAttribute attr = _Element.OwnerDocument.CreateAttribute("IsMachineDependent");
                    attr.Value = value.ToString();
                    _Element.Attributes.Append(attr);
                }
            }
        }

        /// <summary>
        /// Helpful description for this section.
        /// </summary>
        public string Description
        {
            get
            {
                return _Element.HasAttribute("Description") ?
                    _Element.Attributes["Description"].Value :
                    "";
            }
            set
            {
                if (_Element.HasAttribute("Description"))
                    _Element.Attributes["Description"].Value = value;
                else
                {
                    XmlAttribute attr = _Element.OwnerDocument.CreateAttribute("Description");
                    attr.Value = value;
                    _Element.Attributes.Append(attr);
                }
            }
        }

        /// <summary>
        /// Returns the XML representation of this section.
        /// </summary>
        public XmlElement XmlElement
        {
            get
            {
                return _Element;
            }
        }

        /// <summary>
        /// Returns the XML document that contains this section's XML representation.
        /// </summary>
        public XmlDocument XmlDocument
        {
            get
            {
                return _Element.OwnerDocument;
            }
        }

        /// <summary>
        /// This function adds a new property to this section.
        /// </summary>
        /// <param name="name">Name of the property</param>
        /// <param name="type">Type of property value (type.ToString() works fine)</param>
        /// <param name="value">The value of the property (its ToString() function should produce the value you want to store in the configuration file.</param>
        public void AddProperty(String name, Type type, Object value)
        {
            // The property name becomes an element name. Dictionary.Add below throws on a
            // duplicate name after the element has been appended.
            XmlElement e = _Element.OwnerDocument.CreateElement(name);
            _Element.AppendChild(e);
            
            XmlAttribute attr1 = _Element.OwnerDocument.CreateAttribute("Type");
            attr1.Value = type.ToString();
            // A null value adds no Value attribute, and the property then reports HasValue as
            // false.
            XmlAttribute attr2 = value != null ? _Element.OwnerDocument.CreateAttribute("Value") : null;
            if (attr2 != null) attr2.Value = value.ToString();
            
            e.Attributes.Append(attr1);
            if (attr2 != null) e.Attributes.Append(attr2);

            ConfigProperty p = new ConfigProperty(e);
            _Properties.Add(p);
            _PropMap.Add(p.Name, p);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _Properties.GetEnumerator();
        }
    }
}
