#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

using AppConfig;
using NETCommon.DataAccessLayer;
using System.Globalization;
using NETCommon.Shell;
using System.Threading;
using System.IO;

using renteBex.Actions.Stationery;

#endregion

namespace renteBex.Core
{
    /// <summary>
    /// renteBex's configuration class. 
    /// Physically, the configuration is stored in an xml file, which is the child of the ConfigFile class.
    /// </summary>
    public class renteBexConfig : ConfigFile
    {
        #region Properties

        /// <summary>
        /// Gets the configuration section for general settings.
        /// </summary>
        /// <value>The general section.</value>
        public ConfigSection GeneralSection { get; private set; }
        /// <summary>
        /// Gets the configuration section for monitored folders.
        /// </summary>
        /// <value>The folders section.</value>
        public ConfigSection FoldersSection { get; private set; }
        /// <summary>
        /// Gets the configuration section for stationeries.
        /// </summary>
        /// <value>The stationeries section.</value>
        public ConfigSection StationeriesSection { get; private set; }
        /// <summary>
        /// Gets the configuration section for actions.
        /// </summary>
        /// <value>The actions section.</value>
        public ConfigSection ActionsSection { get; private set; }
        /// <summary>
        /// Gets the UI section.
        /// </summary>
        /// <value>The UI section.</value>
        public ConfigSection UISection { get; private set; }
        /// <summary>
        /// Gets the options section.
        /// </summary>
        /// <value>The options section.</value>
        public ConfigSection Options { get; private set; }
        /// <summary>
        /// Gets the stationery refresh information section.
        /// </summary>
        /// <value>The stationery refresh section.</value>
        public ConfigSection StationeryRefresh { get; private set; }
        /// <summary>
        /// Gets the email configuration section.
        /// </summary>
        /// <value>The email configuration section.</value>
        public ConfigSection EmailConfig { get; private set; }

        /// <summary>
        /// Gets the renteBex application instance.
        /// </summary>
        /// <value>The renteBex application instance.</value>
        public Application Application { get; private set; }

        #endregion

        /// <summary>
        /// Set by Load and read by LoadFolders. It stays null until a file has been loaded, so
        /// LoadFolders does nothing before that.
        /// </summary>
        XmlElement foldersElement = null;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="renteBexConfig"/> class.
        /// </summary>
        /// <param name="app">The renteBex application instance.</param>
        internal renteBexConfig(Application app)
        {
            // Only the application is stored here. The section properties stay null until
            // InitConfig has run.
            Application = app;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initializes the configuration.
        /// </summary>
        protected override void InitConfig()
        {
            // Each section is registered under the name given here, and its XML element is looked
            // up by that name. Renaming a section leaves values saved under the old name unread.
            GeneralSection = AddSection("general", true, "General configuration settings");
            FoldersSection = AddSection("folders", true, "Monitored folders");
            StationeriesSection = AddSection("stationeries", true, "Stationeries");
            ActionsSection = AddSection("actions", true, "Actions");
            UISection = AddSection("ui", true, "UI settings");
            Options = AddSection("options", true, "enabled/disabled options");
            StationeryRefresh = AddSection("stationery-refresh", true, "");
            EmailConfig = AddSection("e-mail", true, "E-mail configuration");

            // Property names are the keys used by the typed accessors further down. A key renamed
            // here must be renamed in its accessor too, or the accessor will look up a missing
            // entry.
            GeneralSection.AddProperty("stationeryfolder", typeof(string), "");
            GeneralSection.AddProperty("logfolder", typeof(string), "");
            GeneralSection.AddProperty("autostartprocessing", typeof(bool), false);
            GeneralSection.AddProperty("filecapturefolder", typeof(string), "");
            GeneralSection.AddProperty("selectedstationery", typeof(string), "");
            GeneralSection.AddProperty("autostart", typeof(bool), false);
            GeneralSection.AddProperty("autostartmonitoring", typeof(bool), true);
            GeneralSection.AddProperty("askstationery", typeof(bool), true);
            GeneralSection.AddProperty("askattname", typeof(bool), false);
            GeneralSection.AddProperty("askactions", typeof(bool), false);
            // Default attachment name template. The %...% placeholders are kept as literal text in
            // the setting.
            GeneralSection.AddProperty("attname", typeof(string), "%DOCNAME%_%DATE%_%TIME%");
            GeneralSection.AddProperty("askoptions", typeof(bool), true);
            GeneralSection.AddProperty("savelastusedstat", typeof(bool), false);
            GeneralSection.AddProperty("deleteactionpages", typeof(bool), false);
            GeneralSection.AddProperty("deletetmpfiles", typeof(bool), true);
            // Works with deletetmpfiles. DeleteTmpFilesOlder exposes this value as a number of
            // days, with a default of 2.
            GeneralSection.AddProperty("deletetmpfilesolder", typeof(int), 2);
            GeneralSection.AddProperty("display-status", typeof(bool), true);
            GeneralSection.AddProperty("enable-filequeue", typeof(bool), false);
            GeneralSection.AddProperty("filequeue-options", typeof(int), 0);
            GeneralSection.AddProperty("showdropzone", typeof(bool), false);
            GeneralSection.AddProperty("migrate-stat", typeof(bool), true);
            GeneralSection.AddProperty("copydefstat", typeof(bool), false);
            GeneralSection.AddProperty("exclusiveact", typeof(bool), false);
            GeneralSection.AddProperty("copydefstat-pdfa", typeof(bool), false);
            GeneralSection.AddProperty("options-wnd-pos", typeof(string), "");
            GeneralSection.AddProperty("client-api", typeof(bool), false);
            GeneralSection.AddProperty("secondpage-default", typeof(bool), true);
            GeneralSection.AddProperty("overlay-default", typeof(bool), false);
            GeneralSection.AddProperty("horz-align-default", typeof(string), "center");
            GeneralSection.AddProperty("vert-align-default", typeof(string), "center");
            GeneralSection.AddProperty("horz-offset-default", typeof(int), 0);
            GeneralSection.AddProperty("vert-offset-default", typeof(int), 0);
            GeneralSection.AddProperty("margin-left-default", typeof(int), 0);
            GeneralSection.AddProperty("margin-right-default", typeof(int), 0);
            GeneralSection.AddProperty("margin-top-default", typeof(int), 0);
            GeneralSection.AddProperty("margin-bottom-default", typeof(int), 0);
            GeneralSection.AddProperty("use-pagemargins-default", typeof(bool), false);
            GeneralSection.AddProperty("searchactions", typeof(bool), false);
            GeneralSection.AddProperty("enableactionxml", typeof(bool), false);
            GeneralSection.AddProperty("keepactionxml", typeof(bool), false);
            GeneralSection.AddProperty("actionxmlfolder", typeof(string), "");
            GeneralSection.AddProperty("actionxmlfilename", typeof(string), "renteBexActions.xml");
            GeneralSection.AddProperty("autopreview", typeof(bool), true);
            GeneralSection.AddProperty("lang", typeof(string), "");
            GeneralSection.AddProperty("monitored-folder", typeof(string), "");
            GeneralSection.AddProperty("monitored-folder-enabled", typeof(bool), false);
            GeneralSection.AddProperty("debuglog", typeof(bool), false);
            GeneralSection.AddProperty("errorlog", typeof(bool), false);
            GeneralSection.AddProperty("monitor-folder-mode", typeof(int), 0);
            GeneralSection.AddProperty("autoselect-stationery", typeof(bool), false);
            GeneralSection.AddProperty("autodetect-document", typeof(bool), false);

            GeneralSection.AddProperty("pdfa-level", typeof(int), 0);
            GeneralSection.AddProperty("pdfa-convert-to-image", typeof(bool), false);
            GeneralSection.AddProperty("pdfa-convert-res", typeof(int), 200);
            GeneralSection.AddProperty("pdfa-zugferd", typeof(bool), false);
            GeneralSection.AddProperty("pdfa-zugferd-select", typeof(bool), true);
            GeneralSection.AddProperty("pdfa-zugferd-xml", typeof(string), "");
            GeneralSection.AddProperty("pdfa-zugferd-delete", typeof(bool), false);

            GeneralSection.AddProperty("pdfa3-attachments-enable", typeof(bool), false);
            GeneralSection.AddProperty("pdfa3-attachments-select", typeof(int), 0);
            GeneralSection.AddProperty("pdfa3-attachments-folder", typeof(string), "");
            GeneralSection.AddProperty("pdfa3-attachments-filter", typeof(string), "");
            GeneralSection.AddProperty("pdfa3-attachments-silent", typeof(bool), false);
            GeneralSection.AddProperty("pdfa3-attachments-del1", typeof(bool), false);
            GeneralSection.AddProperty("pdfa3-attachments-del2", typeof(bool), false);
            GeneralSection.AddProperty("pdfa3-attachments-files", typeof(string), "");

            GeneralSection.AddProperty("pdfa3-zip", typeof(bool), false);
            GeneralSection.AddProperty("pdfa3-zip-filename", typeof(string), "");
            GeneralSection.AddProperty("pdfa3-zip-nofolder", typeof(bool), false);

            GeneralSection.AddProperty("pdfa3-attachments-filter-enabled", typeof(bool), false);

            GeneralSection.AddProperty("action-profile-folder", typeof(string), "");
            // Matches the value that the CurrentActionProfile setter writes when the stored
            // profile is empty.
            GeneralSection.AddProperty("current-action-profile", typeof(string), "default");

            GeneralSection.AddProperty("zugferd-level", typeof(string), "BASIC");
            GeneralSection.AddProperty("zugferd-version", typeof(string), "ZUGFeRD 1.0");
            GeneralSection.AddProperty("date-format", typeof(string), "yyyy/MM/dd");
            GeneralSection.AddProperty("time-format", typeof(string), "HH:mm:ss");

            GeneralSection.AddProperty("stationery-plugin-path", typeof(string), "");
            GeneralSection.AddProperty("options-plugin-path", typeof(string), "");
            GeneralSection.AddProperty("stationery-plugin-enabled", typeof(bool), false);
            GeneralSection.AddProperty("options-plugin-enabled", typeof(bool), false);
            GeneralSection.AddProperty("onerror-stop-service", typeof(bool), false);

            // Separator placed between parts of the file name mask. The default is "$".
            GeneralSection.AddProperty("filename-sepchar", typeof(string), "$");
            
            UISection.AddProperty("previewrect", typeof(string), "");
            // -1 is the default for a splitter position that has never been stored.
            UISection.AddProperty("previewsplitter", typeof(int), -1);
            UISection.AddProperty("previewfit", typeof(int), 1);
            UISection.AddProperty("previewzoom", typeof(int), 100);
            UISection.AddProperty("previewsplitteroff", typeof(bool), false);
            UISection.AddProperty("queuerect", typeof(string), "");
            UISection.AddProperty("droprect", typeof(string), "");

            UISection.AddProperty("htmlbodyrect", typeof(string), "");
            UISection.AddProperty("textbodyrect", typeof(string), "");
            UISection.AddProperty("pdfmdxrect", typeof(string), "");

            // The Options section holds switches that lock parts of the user interface. Most of
            // their accessors below have no setter, so these values can only be changed in the
            // file itself.
            Options.AddProperty("allowaddremove", typeof(bool), true);
            Options.AddProperty("allowchangeorder", typeof(bool), true);
            Options.AddProperty("allowimport", typeof(bool), true);
            Options.AddProperty("hide-actions-tab", typeof(bool), false);
            Options.AddProperty("hide-general-tab", typeof(bool), false);
            Options.AddProperty("hide-dropzone-tab", typeof(bool), false);
            Options.AddProperty("disable-2ndpage", typeof(bool), false);
            Options.AddProperty("disable-overlay", typeof(bool), false);
            Options.AddProperty("disable-statfolder", typeof(bool), false);
            Options.AddProperty("disable-statrefresh", typeof(bool), false);
            Options.AddProperty("disable-newstat", typeof(bool), false);
            Options.AddProperty("disable-autorefr", typeof(bool), false);
            Options.AddProperty("disable-statsettings", typeof(bool), false);
            Options.AddProperty("disable-advanced", typeof(bool), false);
            Options.AddProperty("disable-differentorientation", typeof(bool), false);
            Options.AddProperty("disable-pagerange", typeof(bool), false);
            Options.AddProperty("disable-autoprev", typeof(bool), false);
            Options.AddProperty("disable-attname", typeof(bool), false);
            Options.AddProperty("disable-pagemargins", typeof(bool), false);
            Options.AddProperty("disable-printermargins", typeof(bool), false);

            Options.AddProperty("disable-position", typeof(bool), false);
            Options.AddProperty("disable-form", typeof(bool), false);

            EmailConfig.AddProperty("smtp-server", typeof(string), "");
            EmailConfig.AddProperty("smtp-port", typeof(int), 25);
            EmailConfig.AddProperty("smtp-user", typeof(string), "");
            EmailConfig.AddProperty("smtp-password", typeof(string), "");            
        }

        /// <summary>
        /// Creates the stationery defaults.
        /// </summary>
        /// <returns>The <see cref="StationeryDefaults"/> instance containing default settings for a stationery</returns>
        public StationeryDefaults CreateStationeryDefaults()
        {
            // Copies the current default values into a new object. Changing the configuration
            // later does not affect instances that were already created.
            return new StationeryDefaults
            {
                UseSecondPage = UseSecondPageDefault,
                UsePageMargins = UsePageMarginsDefault,
                Overlay = OverlayDefault,
                HorzAlign = HorzAlignDefault,
                VertAlign = VertAlignDefault,
                HorzOffset = HorzOffsetDefault,
                VertOffset = VertOffsetDefault,
                LeftMargin = MarginLeftDefault,
                RightMargin = MarginRightDefault,
                TopMargin = MarginTopDefault,
                BottomMargin = MarginBottomDefault
            };                    
        }

        /// <summary>
        /// Gets the application name.
        /// </summary>
        /// <value>The application name.</value>
        protected override string ApplicationName
        {
            // Needs the Application passed to the constructor to be non-null whenever the base
            // class reads the name.
            get { return Application.GetName(); }
        }

        /// <summary>
        /// Loads the monitored folders from the configuration file.
        /// </summary>
        internal void LoadFolders()
        {
            // Does nothing until Load has cached the folders element. Application.Folders must be
            // an XmlDataObject, or the cast throws InvalidCastException.
            if (foldersElement != null)
                ((XmlDataObject)Application.Folders).ReadFromXml(foldersElement);
        }

        /// <summary>
        /// Loads a configuration from the supplied file path.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        public override void Load(string filePath)
        {
            // base.Load must run first so that FoldersSection.XmlElement reflects the file just
            // read.
            base.Load(filePath);
            // The XmlNode indexer returns the first child element named "folders", or null if
            // there is none. A null result makes LoadFolders a no-op.
            foldersElement = FoldersSection.XmlElement["folders"];
        }

        /// <summary>
        /// Saves the configuration to the supplied file path.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        public override void Save(string filePath)
        {
            // The folder and stationery collections are written into their sections before
            // base.Save, so the file gets their current state. InnerXml replaces every existing
            // child node of the section.
            FoldersSection.XmlElement.InnerXml = ((XmlDataObject)Application.Folders).ToXml(ConformanceLevel.Document, true);
            StationeriesSection.XmlElement.InnerXml = ((XmlDataObject)Application.Stationeries).ToXml(ConformanceLevel.Document, true);
            // When there is no refresh task, the section keeps whatever content it already had,
            // for example what was loaded from the file.
            if (Application.StationeryRefreshTask != null)
            {
                StationeryRefresh.XmlElement.InnerXml = Application.StationeryRefreshTask.ToXml();
            }
            base.Save(filePath);
        }

        /// <summary>
        /// Gets the CultureInfo as configured.
        /// </summary>
        /// <remarks>
        /// If no configuration, returns the default .NET CurrentUICulture;
        /// </remarks>
        /// <returns></returns>
        public CultureInfo GetCulture()
        {
            try
            {
                // With no language configured, the UI culture of the calling thread is used.
                if (string.IsNullOrEmpty(Lang))
                    return Thread.CurrentThread.CurrentUICulture;

                // An unknown culture name throws. The catch below turns that into a null return,
                // so callers must handle null.
                return new CultureInfo(Lang);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Gets a list of installed CultureInfo.
        /// </summary>
        /// <remarks>
        /// Will returns a list of installed CultureInfo by reading the folder content in the application folder.
        /// Check the installed folders.
        /// </remarks>
        /// <returns></returns>
        public CultureInfo[] GetInstalledCultures()
        {
            List<CultureInfo> ci = new List<CultureInfo>();

            // Each subfolder of the entry assembly folder is treated as a possible culture name.
            // For example, "...\fr-FR" becomes "fr-FR".
            foreach (string dir in Directory.GetDirectories(Folders.GetEntryAssemblyFolder()))
            {
                // Only folders whose path contains a hyphen are considered, so a neutral folder
                // like "de" is skipped.
                if (dir.IndexOf('-') < 0)
                    continue;

                // GetDirectories returns full paths. The text after the last backslash is the
                // folder name.
                int pos = dir.LastIndexOf('\\');
                if (pos > 0)
                {
                    string name = dir.Substring(pos + 1);
                    try
                    {
                        // Folder names that are not valid cultures throw here. Those folders are
                        // skipped silently.
                        CultureInfo c = new CultureInfo(name);
                        ci.Add(c);
                    }
                    catch { }
                }
            }

            // Returns an empty array when no matching folder exists.
            return ci.ToArray();
        }

        #endregion

        #region Publics

        /// <summary>
        /// Gets or sets the selected language culture name.
        /// </summary>
        /// <value>The language.</value>
        public string Lang
        {
            get
            {
                string val = GeneralSection["lang"].StringValue;                
                return val;
            }
            set
            {
                GeneralSection["lang"].StringValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the stationery folder.
        /// </summary>
        /// <value>The stationery folder.</value>
        public string StationeryFolder
        {
            get
            {
                return GeneralSection["stationeryfolder"].StringValue;
            }
            set
            {
                GeneralSection["stationeryfolder"].StringValue = value;
            }
        }

        /// <summary>
        /// Gets the solved stationery folder, expanding the environment variables.
        /// </summary>
        /// <returns>Solved stationery folder</returns>
        public string GetSolvedStationeryFolder()
        {
            // An empty or null folder is returned unchanged, without expansion.
            string f = StationeryFolder;
            if (string.IsNullOrEmpty(f))
                return f;
            else
            {
                try
                {
                    // Expands variables in the folder path. For example, "%APPDATA%\Stat" becomes
                    // the expanded path; variables that are not defined stay as written.
                    f = System.Environment.ExpandEnvironmentVariables(f);
                    return f;
                }
                catch
                {
                    // On failure, the raw value is returned instead of throwing.
                    return StationeryFolder;
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the options WND pos.
        /// </summary>
        /// <value>The position of the options WND.</value>
        public Rectangle OptionsWndPos
        {
            // Stored as "Left,Top,Width,Height", for example "10,20,800,600". The getter below
            // parses it back.
            set { GeneralSection["options-wnd-pos"].StringValue = string.Format("{0},{1},{2},{3}", value.Left, value.Top, value.Width, value.Height); }
            get
            {
                try
                {
                    Rectangle rc = Rectangle.Empty;
                    string s = GeneralSection["options-wnd-pos"].StringValue;
                    if (!string.IsNullOrEmpty(s))
                    {
                        string[] vv = s.Split(',');
                        // Any count other than four parts gives Rectangle.Empty. A part that is
                        // not a number throws, and the catch also returns Rectangle.Empty.
                        if (vv.Length == 4)
                        {
                            rc = new Rectangle(int.Parse(vv[0]), int.Parse(vv[1]), int.Parse(vv[2]), int.Parse(vv[3]));
                        }
                    }
                    return rc;
                }
                catch
                {
                    return Rectangle.Empty;
                }
            }
        }

        /// <summary>
        /// Gets or sets the log folder.
        /// </summary>
        /// <value>The log folder.</value>
        public string LogFolder
        {
            get
            {
                return GeneralSection["logfolder"].StringValue;
            }
            set
            {
                GeneralSection["logfolder"].StringValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the current action profile, if null, defaults to 'default'.
        /// </summary>
        /// <value>The current action profile.</value>
        public string CurrentActionProfile
        {
            get
            {
                return GeneralSection["current-action-profile"].StringValue;
            }
            set
            {
                // A null or empty value does not clear the profile. It only writes "default" when
                // nothing is stored yet, so the profile name is never left empty through this
                // setter.
                if (string.IsNullOrEmpty(value))
                {
                    if (string.IsNullOrEmpty(GeneralSection["current-action-profile"].StringValue))
                        GeneralSection["current-action-profile"].StringValue = "default";
                }
                else
                {
                    GeneralSection["current-action-profile"].StringValue = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the action profile folder.
        /// </summary>
        /// <value>The action profile folder.</value>
        public string ActionProfileFolder
        {
            get
            {
                return GeneralSection["action-profile-folder"].StringValue;
            }
            set
            {
                GeneralSection["action-profile-folder"].StringValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [autoselect stationery].
        /// </summary>
        /// <value><c>true</c> if [autoselect stationery]; otherwise, <c>false</c>.</value>
        public bool AutoSelectStationery
        {
            get
            {
                return GeneralSection["autoselect-stationery"].BoolValue;
            }
            set
            {
                GeneralSection["autoselect-stationery"].BoolValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [autodetect document].
        /// </summary>
        /// <value><c>true</c> if [autodetect document]; otherwise, <c>false</c>.</value>
        public bool AutoDetectDocument
        {
            get
            {
                return GeneralSection["autodetect-document"].BoolValue;
            }
            set
            {
                GeneralSection["autodetect-document"].BoolValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether
        /// automatically start the processing on startup.
        /// </summary>
        /// <value>
        /// <c>true</c> if renteBex will automatically start processing on startup; otherwise, <c>false</c>.
        /// </value>
        public bool AutoStartProcessing
        {
            get
            {
                return GeneralSection["autostartprocessing"].BoolValue;
            }
            set
            {
                GeneralSection["autostartprocessing"].BoolValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the file capture folder.
        /// </summary>
        /// <value>The file capture folder.</value>
        public string FileCaptureFolder
        {
            get
            {
                return GeneralSection["filecapturefolder"].StringValue;
            }
            set
            {
                GeneralSection["filecapturefolder"].StringValue = value;
            }
        }

        /// <summary>
        /// Gets the solved file capture folder.
        /// </summary>
        /// <value>The solved file capture folder.</value>
        public string SolvedFileCaptureFolder
        {
            get
            {
                // Unlike GetSolvedStationeryFolder, this has no empty check or catch, so any
                // exception from the expansion reaches the caller.
                return System.Environment.ExpandEnvironmentVariables(FileCaptureFolder);
            }
        }

        /// <summary>
        /// Gets or sets the selected stationery.
        /// </summary>
        /// <value>The selected stationery.</value>
        public string SelectedStationery
        {
            get
            {
                return GeneralSection["selectedstationery"].StringValue;
            }
            set
            {
                GeneralSection["selectedstationery"].StringValue = value;
            }
        }

        /// <summary>
        /// Gets or sets whether monitoring is started on start
        /// </summary>
        /// <value><c>true</c> if monitoring is enabled on start; otherwise, <c>false</c>.</value>
        public bool AutoStartMonitoring
        {
            get
            {
                return GeneralSection["autostartmonitoring"].BoolValue;
            }
            set
            {
                GeneralSection["autostartmonitoring"].BoolValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to ask for the stationery to use.
        /// </summary>
        /// <value><c>true</c> to ask the user to select a stationery; otherwise, <c>false</c>.</value>
        public bool AskStationery
        {
            get
            {
                return GeneralSection["askstationery"].BoolValue;
            }
            set
            {
                GeneralSection["askstationery"].BoolValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to ask for attachment name.
        /// </summary>
        /// <value><c>true</c> to ask the user to set ths attachment name; otherwise, <c>false</c>.</value>
        public bool AskAttName
        {
            get
            {
                return GeneralSection["askattname"].BoolValue;
            }
            set
            {
                GeneralSection["askattname"].BoolValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to display a window for actions.
        /// </summary>
        /// <value><c>true</c> to ask the user to select actions; otherwise, <c>false</c>.</value>
        public bool AskActions
        {
            get
            {
                return GeneralSection["askactions"].BoolValue;
            }
            set
            {
                GeneralSection["askactions"].BoolValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the attachment name template.
        /// </summary>
        /// <value>The attachment name.</value>
        public string AttName
        {
            get
            {
                return GeneralSection["attname"].StringValue;
            }
            set
            {
                GeneralSection["attname"].StringValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to ask for options.
        /// </summary>
        /// <value><c>true</c> to ask the user to set any additional options; otherwise, <c>false</c>.</value>
        public bool AskOptions
        {
            get
            {
                return GeneralSection["askoptions"].BoolValue;
            }
            set
            {
                GeneralSection["askoptions"].BoolValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether save last used stationery options.
        /// </summary>
        /// <value><c>true</c> to save last used options; otherwise, <c>false</c>.</value>
        public bool SaveLastUsedStat
        {
            get
            {
                return GeneralSection["savelastusedstat"].BoolValue;
            }
            set
            {
                GeneralSection["savelastusedstat"].BoolValue = value;
            }
        }

        /// <summary>
        /// Gets or sets whether debug log was enabled
        /// </summary>
        /// <value>Logging option</value>
        public bool Debug
        {
            get
            {
                return GeneralSection["debuglog"].BoolValue;
            }
            set
            {
                GeneralSection["debuglog"].BoolValue = value;
            }
        }

        /// <summary>
        /// Gets or sets whether error log was enabled
        /// </summary>
        /// <value>Logging option</value>
        public bool ErrorLog
        {
            get
            {
                return GeneralSection["errorlog"].BoolValue;
            }
            set
            {
                GeneralSection["errorlog"].BoolValue = value;
            }
        }

        /// <summary>
        /// PDF A conversion
        /// </summary>
        /// <value>The PDF A level.</value>
        public int PdfALevel
        {
            get
            {
                return GeneralSection["pdfa-level"].IntValue;
            }
            set
            {
                GeneralSection["pdfa-level"].IntValue = value;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [PDF A convert to image].
        /// </summary>
        /// <value><c>true</c> if [PDF A convert to image]; otherwise, <c>false</c>.</value>
        public bool PdfAConvertToImage
        {
            get
            {
                return GeneralSection["pdfa-convert-to-image"].BoolValue;
            }
            set
            {
                GeneralSection["pdfa-convert-to-image"].BoolValue = value;
            }
        }
        /// <summary>
        /// Gets or sets the PDF A convert image res.
        /// </summary>
        /// <value>The PDF A convert image res.</value>
        public int PdfAConvertImageRes
        {
            get
            {
                return GeneralSection["pdfa-convert-res"].IntValue;
            }
            set
            {
                GeneralSection["pdfa-convert-res"].IntValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the client API mode.
        /// </summary>
        public bool ClientApi
        {
            get
            {
                return GeneralSection["client-api"].BoolValue;
            }
            set
            {
                GeneralSection["client-api"].BoolValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the ZUGFeRD level.
        /// </summary>
        /// <value>The ZUGFeRD level.</value>
        public string ZUGFeRDLevel
        {
            get
            {
                return GeneralSection["zugferd-level"].StringValue;
            }
            set
            {
                GeneralSection["zugferd-level"].StringValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the ZUGFeRD version.
        /// </summary>
        /// <value>The ZUGFeRD version.</value>
        public string ZUGFeRDVersion
        {
            get
            {
                return GeneralSection["zugferd-version"].StringValue;
            }
            set
            {
                GeneralSection["zugferd-version"].StringValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the filename separator character for each portion of the name mask.
        /// </summary>
        /// <value>The filename separator character.</value>
        public string FileNameSepChar
        {
            get
            {
                return GeneralSection["filename-sepchar"].StringValue;
            }
            set
            {
                GeneralSection["filename-sepchar"].StringValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [PDF A zugferd].
        /// </summary>
        /// <value><c>true</c> if [PDF A zugferd]; otherwise, <c>false</c>.</value>
        public bool PdfAZugferd
        {
            get
            {
                return GeneralSection["pdfa-zugferd"].BoolValue;
            }
            set
            {
                GeneralSection["pdfa-zugferd"].BoolValue = value;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [PDF A select zugferd].
        /// </summary>
        /// <value><c>true</c> if [PDF A select zugferd]; otherwise, <c>false</c>.</value>
        public bool PdfASelectZugferd
        {
            get
            {
                return GeneralSection["pdfa-zugferd-select"].BoolValue;
            }
            set
            {
                GeneralSection["pdfa-zugferd-select"].BoolValue = value;
            }
        }
        /// <summary>
        /// Gets or sets the PDF A zugferd XML file.
        /// </summary>
        /// <value>The PDF A zugferd XML.</value>
        public string PdfAZugferdXML
        {
            get
            {
                return GeneralSection["pdfa-zugferd-xml"].StringValue;
            }
            set
            {
                GeneralSection["pdfa-zugferd-xml"].StringValue = value;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [PDF A zugferd delete].
        /// </summary>
        /// <value><c>true</c> if [PDF A zugferd delete]; otherwise, <c>false</c>.</value>
        public bool PdfAZugferdDelete
        {
            get
            {
                return GeneralSection["pdfa-zugferd-delete"].BoolValue;
            }
            set
            {
                GeneralSection["pdfa-zugferd-delete"].BoolValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [PDF A3 attachments enable].
        /// </summary>
        /// <value><c>true</c> if [PDF A3 attachments enable]; otherwise, <c>false</c>.</value>
        public bool PdfA3AttachmentsEnable
        {
            get
            {
                return GeneralSection["pdfa3-attachments-enable"].BoolValue;
            }
            set
            {
                GeneralSection["pdfa3-attachments-enable"].BoolValue = value;
            }
        }
        /// <summary>
        /// Gets or sets the type of the PDF A3 attachments select.
        /// </summary>
        /// <value>The type of the PDF A3 attachments select.</value>
        public int PdfA3AttachmentsSelectType
        {
            get
            {
                return GeneralSection["pdfa3-attachments-select"].IntValue;
            }
            set
            {
                GeneralSection["pdfa3-attachments-select"].IntValue = value;
            }
        }
        /// <summary>
        /// Gets or sets the PDF A3 attachments folder.
        /// </summary>
        /// <value>The PDF A3 attachments folder.</value>
        public string PdfA3AttachmentsFolder
        {
            get
            {
                return GeneralSection["pdfa3-attachments-folder"].StringValue;
            }
            set
            {
                GeneralSection["pdfa3-attachments-folder"].StringValue = value;
            }
        }
        /// <summary>
        /// Gets or sets the PDF A3 attachments ext filter.
        /// </summary>
        /// <value>The PDF A3 attachments ext filter.</value>
        public string PdfA3AttachmentsExtFilter
        {
            get
            {
                return GeneralSection["pdfa3-attachments-filter"].StringValue;
            }
            set
            {
                GeneralSection["pdfa3-attachments-filter"].StringValue = value;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [PDF A3 attachments ext filter enabled].
        /// </summary>
        /// <value><c>true</c> if [PDF A3 attachments ext filter enabled]; otherwise, <c>false</c>.</value>
        public bool PdfA3AttachmentsExtFilterEnabled
        {
            get
            {
                return GeneralSection["pdfa3-attachments-filter-enabled"].BoolValue;
            }
            set
            {
                GeneralSection["pdfa3-attachments-filter-enabled"].BoolValue = value;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [PDF A3 attachments folder silent].
        /// </summary>
        /// <value><c>true</c> if [PDF A3 attachments folder silent]; otherwise, <c>false</c>.</value>
        public bool PdfA3AttachmentsFolderSilent
        {
            get
            {
                return GeneralSection["pdfa3-attachments-silent"].BoolValue;
            }
            set
            {
                GeneralSection["pdfa3-attachments-silent"].BoolValue = value;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [PDF A3 attachments delete1].
        /// </summary>
        /// <value><c>true</c> if [PDF A3 attachments delete1]; otherwise, <c>false</c>.</value>
        public bool PdfA3AttachmentsDelete1
        {
            get
            {
                return GeneralSection["pdfa3-attachments-del1"].BoolValue;
            }
            set
            {
                GeneralSection["pdfa3-attachments-del1"].BoolValue = value;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [PDF A3 attachments delete2].
        /// </summary>
        /// <value><c>true</c> if [PDF A3 attachments delete2]; otherwise, <c>false</c>.</value>
        public bool PdfA3AttachmentsDelete2
        {
            get
            {
                return GeneralSection["pdfa3-attachments-del2"].BoolValue;
            }
            set
            {
                GeneralSection["pdfa3-attachments-del2"].BoolValue = value;
            }
        }
        /// <summary>
        /// Gets or sets the PDF A3 attachments files.
        /// </summary>
        /// <value>The PDF A3 attachments files.</value>
        public string PdfA3AttachmentsFiles
        {
            get
            {
                return GeneralSection["pdfa3-attachments-files"].StringValue;
            }
            set
            {
                GeneralSection["pdfa3-attachments-files"].StringValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [PDF A3 zip].
        /// </summary>
        /// <value><c>true</c> if [PDF A3 zip]; otherwise, <c>false</c>.</value>
        public bool PdfA3Zip
        {
            get
            {
                return GeneralSection["pdfa3-zip"].BoolValue;
            }
            set
            {
                GeneralSection["pdfa3-zip"].BoolValue = value;
            }
        }
        /// <summary>
        /// Gets or sets the name of the PDF A3 zip file.
        /// </summary>
        /// <value>The name of the PDF A3 zip file.</value>
        public string PdfA3ZipFileName
        {
            get
            {
                return GeneralSection["pdfa3-zip-filename"].StringValue;
            }
            set
            {
                GeneralSection["pdfa3-zip-filename"].StringValue = value;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether on [PDF A3 zip no use folder].
        /// </summary>
        /// <value><c>true</c> if on [PDF A3 zip no use folder]; otherwise, <c>false</c>.</value>
        public bool PdfA3ZipNoUseFolder
        {
            get
            {
                return GeneralSection["pdfa3-zip-nofolder"].BoolValue;
            }
            set
            {
                GeneralSection["pdfa3-zip-nofolder"].BoolValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to stop the service when an error occurs and we are running as service.
        /// </summary>
        /// <value><c>true</c> if [on error stop service]; otherwise, <c>false</c>.</value>
        public bool OnErrorStopService
        {
            get
            {
                return GeneralSection["onerror-stop-service"].BoolValue;
            }
            set
            {
                GeneralSection["onerror-stop-service"].BoolValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to migrate the old stat structure.
        /// </summary>
        /// <value><c>true</c> if [migrate stat]; otherwise, <c>false</c>.</value>
        public bool MigrateStat
        {
            get
            {
                return GeneralSection["migrate-stat"].BoolValue;
            }
            set
            {
                GeneralSection["migrate-stat"].BoolValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to use the internal file queue.
        /// </summary>
        /// <value><c>true</c> if [enable file queue]; otherwise, <c>false</c>.</value>
        public bool EnableFileQueue
        {
            get
            {
                return GeneralSection["enable-filequeue"].BoolValue;
            }
            set
            {
                GeneralSection["enable-filequeue"].BoolValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the file queue options.
        /// </summary>
        /// <value>The file queue options.</value>
        public int FileQueueOptions
        {
            get
            {
                return GeneralSection["filequeue-options"].IntValue;
            }
            set
            {
                GeneralSection["filequeue-options"].IntValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show Drop Zone in the config UI.
        /// </summary>
        /// <value><c>true</c> if [show drop zone]; otherwise, <c>false</c>.</value>
        public bool ShowDropZone
        {
            get
            {
                return GeneralSection["showdropzone"].BoolValue;
            }
            set
            {
                GeneralSection["showdropzone"].BoolValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [search actions].
        /// </summary>
        /// <value><c>true</c> if [search actions]; otherwise, <c>false</c>.</value>
        public bool SearchActions
        {
            get
            {
                return GeneralSection["searchactions"].BoolValue;
            }
            set
            {
                GeneralSection["searchactions"].BoolValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [keep action files].
        /// </summary>
        /// <value><c>true</c> if [keep actions files]; otherwise, <c>false</c>.</value>
        public bool KeepActionXml
        {
            get
            {
                return GeneralSection["keepactionxml"].BoolValue;
            }
            set
            {
                GeneralSection["keepactionxml"].BoolValue = value;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [enable action XML generation].
        /// </summary>
        /// <value><c>true</c> if [enable action XML]; otherwise, <c>false</c>.</value>
        public bool EnableActionXml
        {
            get
            {
                return GeneralSection["enableactionxml"].BoolValue;
            }
            set
            {
                GeneralSection["enableactionxml"].BoolValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the action XML folder.
        /// </summary>
        /// <value>The action XML folder.</value>
        public string ActionXmlFolder
        {
            get
            {
                return GeneralSection["actionxmlfolder"].StringValue;
            }
            set
            {
                GeneralSection["actionxmlfolder"].StringValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the action XML file.
        /// </summary>
        /// <value>The name of the action XML file.</value>
        public string ActionXmlFileName
        {
            get
            {
                return GeneralSection["actionxmlfilename"].StringValue;
            }
            set
            {
                GeneralSection["actionxmlfilename"].StringValue = value;
            }
        }
        /// <summary>
        /// Gets or sets the size and position of the stationery preview window.
        /// </summary>
        /// <value>The size and position of the stationery preview window.</value>
        public Rectangle PreviewRectangle
        {
            // Converting between Rectangle and stored text is left to RectValue, unlike
            // OptionsWndPos, which does its own parsing.
            set { UISection["previewrect"].RectValue = value; }
            get
            {
                return UISection["previewrect"].RectValue;
            }
        }

        /// <summary>
        /// Gets or sets the queue rectangle.
        /// </summary>
        /// <value>The queue rectangle.</value>
        public Rectangle QueueRectangle
        {
            set { UISection["queuerect"].RectValue = value; }
            get
            {
                return UISection["queuerect"].RectValue;
            }
        }

        /// <summary>
        /// Gets or sets the drop rectangle.
        /// </summary>
        /// <value>The drop rectangle.</value>
        public Rectangle DropRectangle
        {
            set { UISection["droprect"].RectValue = value; }
            get
            {
                return UISection["droprect"].RectValue;
            }
        }

        /// <summary>
        /// Gets or sets the size of the htmlbody.
        /// </summary>
        /// <value>The size of the htmlbody.</value>
        public Rectangle HtmlBodyRect
        {
            set { UISection["htmlbodyrect"].RectValue = value; }
            get
            {
                return UISection["htmlbodyrect"].RectValue;
            }
        }

        /// <summary>
        /// Gets or sets the size of the textbody.
        /// </summary>
        /// <value>The size of the textbody.</value>
        public Rectangle TextBodyRect
        {
            set { UISection["textbodyrect"].RectValue = value; }
            get
            {
                return UISection["textbodyrect"].RectValue;
            }
        }

        /// <summary>
        /// Gets or sets the size of the pdf brimelor.
        /// </summary>
        /// <value>The size of the pdf brimelor.</value>
        public Rectangle PdfBrimelorRect
        {
            set { UISection["pdfmdxrect"].RectValue = value; }
            get
            {
                return UISection["pdfmdxrect"].RectValue;
            }
        }

        /// <summary>
        /// Gets or sets the preview splitter position.
        /// </summary>
        /// <value>The preview splitter position.</value>
        public int PreviewSplitter
        {
            set { UISection["previewsplitter"].IntValue = value; }
            get
            {
                return UISection["previewsplitter"].IntValue;
            }
        }

        /// <summary>
        /// Gets or sets the preview fit method.
        /// </summary>
        /// <value>The preview fit method.</value>
        public int PreviewFit
        {
            set { UISection["previewfit"].IntValue = value; }
            get
            {
                return UISection["previewfit"].IntValue;
            }
        }

        /// <summary>
        /// Gets or sets the preview zoom factor.
        /// </summary>
        /// <value>The preview zoom.</value>
        public int PreviewZoom
        {
            set { UISection["previewzoom"].IntValue = value; }
            get
            {
                return UISection["previewzoom"].IntValue;
            }
        }

        /// <summary>
        /// Gets or sets the preview splitter vertical off.
        /// </summary>
        /// <value>The preview splitter vertical off.</value>
        public bool PreviewSplitterOff
        {
            set { UISection["previewsplitteroff"].BoolValue = value; }
            get
            {
                return UISection["previewsplitteroff"].BoolValue;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to delete stationery pages after action has been applied.
        /// </summary>
        /// <value><c>true</c> to delete stationery pages after action has been applied; otherwise, <c>false</c>.</value>
        public bool DeleteActionPages
        {
            get
            {
                return GeneralSection["deleteactionpages"].BoolValue;
            }
            set
            {
                GeneralSection["deleteactionpages"].BoolValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether delete temp files after processing.
        /// </summary>
        /// <value><c>true</c> to delete temp files after processing; otherwise, <c>false</c>.</value>
        public bool DeleteTmpFiles
        {
            get
            {
                return GeneralSection["deletetmpfiles"].BoolValue;
            }
            set
            {
                GeneralSection["deletetmpfiles"].BoolValue = value;
            }
        }
        /// <summary>
        /// Gets or sets the delete temp files older than days.
        /// </summary>
        /// <value>The delete temp files older than days.</value>
        public int DeleteTmpFilesOlder
        {
            get
            {
                return GeneralSection["deletetmpfilesolder"].IntValue;
            }
            set
            {
                GeneralSection["deletetmpfilesolder"].IntValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [automatically generate preview after stationery processing].
        /// </summary>
        /// <value>
        /// 	<c>true</c> to generate a preview automatically after stationary processing; otherwise, <c>false</c>.
        /// </value>
        public bool AutoPreview
        {
            get
            {
                return GeneralSection["autopreview"].BoolValue;
            }
            set
            {
                GeneralSection["autopreview"].BoolValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to display a status window at the bottom right.
        /// </summary>
        /// <value><c>true</c> to display the status window; otherwise, <c>false</c>.</value>
        public bool DisplayStatus
        {
            get
            {
                return GeneralSection["display-status"].BoolValue;
            }
            set
            {
                GeneralSection["display-status"].BoolValue = value;
            }
        }

        /// <summary>
        /// forces allow changes folder content .
        /// </summary>
        /// <value><c>true</c>to allow changes/reorder folder content; otherwise, <c>false</c>.</value>
        public bool AllowAddRemove
        {
            // Read-only here. This switch can only be changed by editing the Options section of
            // the file.
            get
            {
                return Options["allowaddremove"].BoolValue;
            }
        }       
        /// <summary>
        /// forces allow changes on the order of folders.
        /// </summary>
        /// <value><c>true</c>to allow changing order; otherwise, <c>false</c>.</value>
        public bool AllowChangeOrder
        {
            get
            {
                return Options["allowchangeorder"].BoolValue;
            }
        }
        /// <summary>
        /// forces allow import and export to config file.
        /// </summary>
        /// <value><c>true</c>to allow actions on the import/export tab; otherwise, <c>false</c>.</value>
        public bool AllowImport
        {
            get
            {
                return Options["allowimport"].BoolValue;
            }
        }
        /// <summary>
        /// Gets a value indicating whether to hide the actions tab.
        /// </summary>
        /// <value><c>true</c> to hide actions tab; otherwise, <c>false</c>.</value>
        public bool HideActionsTab
        {
            get
            {
                return Options["hide-actions-tab"].BoolValue;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [hide general tab].
        /// </summary>
        /// <value><c>true</c> if [hide general tab]; otherwise, <c>false</c>.</value>
        public bool HideGeneralTab
        {
            get
            {
                return Options["hide-general-tab"].BoolValue;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [hide drop zone tab].
        /// </summary>
        /// <value><c>true</c> if [hide drop zone tab]; otherwise, <c>false</c>.</value>
        public bool HideDropZoneTab
        {
            get
            {
                return Options["hide-dropzone-tab"].BoolValue;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to disable use of 2nd page in stationery.
        /// </summary>
        /// <value><c>true</c> to hide use 2nd page in stationery; otherwise, <c>false</c>.</value>
        public bool Disable2ndPage
        {
            get
            {
                return Options["disable-2ndpage"].BoolValue;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to disallow use overlay in stationery.
        /// </summary>
        /// <value><c>true</c> to disable use overlay inthe stationery; otherwise, <c>false</c>.</value>
        public bool DisableOverlay
        {
            get
            {
                return Options["disable-overlay"].BoolValue;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to disable statfolder box.
        /// </summary>
        /// <value><c>true</c> to disable the stationery folder box; otherwise, <c>false</c>.</value>
        public bool DisableStatFolder
        {
            get
            {
                return Options["disable-statfolder"].BoolValue;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to disable stationery refresh.
        /// </summary>
        /// <value><c>true</c> to disable stationery refresh triggers; otherwise, <c>false</c>.</value>
        public bool DisableStatRefresh
        {
            get
            {
                return Options["disable-statrefresh"].BoolValue;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to disable new stationery button.
        /// </summary>
        /// <value><c>true</c> to disable the button; otherwise, <c>false</c>.</value>
        public bool DisableNewStat
        {
            get
            {
                return Options["disable-newstat"].BoolValue;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether to disable auto-refresh monitor.
        /// </summary>
        /// <value><c>true</c> to hide auto-refresh; otherwise, <c>false</c>.</value>
        public bool DisableAutoRefr
        {
            get
            {
                return Options["disable-autorefr"].BoolValue;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to disable stationery setting.
        /// </summary>
        /// <value><c>true</c> to disable use stationery setting; otherwise, <c>false</c>.</value>
        public bool DisableStatSettings
        {
            get
            {
                return Options["disable-statsettings"].BoolValue;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to disable advanced tab options.
        /// </summary>
        /// <value><c>true</c> to hide advanced tab;otherwise, <c>false</c>.</value>
        public bool DisableAdvanced
        {
            get
            {
                return Options["disable-advanced"].BoolValue;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to disable different orientation radio.
        /// </summary>
        /// <value><c>true</c> to disable the radio button for different orientation; otherwise, <c>false</c>.</value>
        public bool DisableDifferentOrientation
        {
            get
            {
                return Options["disable-differentorientation"].BoolValue;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to disable page range selection.
        /// </summary>
        /// <value><c>true</c> to disable the page range selector; otherwise, <c>false</c>.</value>
        public bool DisablePageRange
        {
            get
            {
                return Options["disable-pagerange"].BoolValue;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to disable auto-preview checkbox.
        /// </summary>
        /// <value><c>true</c> to disable the autopreview checkbox; otherwise, <c>false</c>.</value>
        public bool DisableAutoPreview
        {
            get
            {
                return Options["disable-autoprev"].BoolValue;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to disable attachment name mask entry.
        /// </summary>
        /// <value><c>true</c> to hide attachment names options; otherwise, <c>false</c>.</value>
        public bool DisableAttName
        {
            get
            {
                return Options["disable-attname"].BoolValue;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to disable use of margins.
        /// </summary>
        /// <value><c>true</c> to hide option to use page margins; otherwise, <c>false</c>.</value>
        public bool DisablePageMargins
        {
            get
            {
                return Options["disable-pagemargins"].BoolValue;
            }
            // One of the few Options switches that can also be set from code.
            set
            {
                Options["disable-pagemargins"].BoolValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to disable printer margins.
        /// </summary>
        /// <value><c>true</c> to hide printer margins; otherwise, <c>false</c>.</value>
        public bool DisablePrinterMargins
        {
            get
            {
                return Options["disable-printermargins"].BoolValue;
            }
            set
            {
                Options["disable-printermargins"].BoolValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to disable adjustment of position.
        /// </summary>
        /// <value><c>true</c> to disable position and overlay settings; otherwise, <c>false</c>.</value>
        public bool DisablePosition
        {
            get
            {
                return Options["disable-position"].BoolValue;
            }
            set
            {
                Options["disable-position"].BoolValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [disable form].
        /// </summary>
        /// <value><c>true</c> if [disable form]; otherwise, <c>false</c>.</value>
        public bool DisableForm
        {
            get
            {
                return Options["disable-form"].BoolValue;
            }
            set
            {
                Options["disable-form"].BoolValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the SMTP server.
        /// </summary>
        /// <value>The SMTP server.</value>
        public string SmtpServer
        {
            get
            {
                return EmailConfig["smtp-server"].StringValue;
            }
            set
            {
                EmailConfig["smtp-server"].StringValue = value;
            }
        }
        /// <summary>
        /// Gets or sets the SMTP port.
        /// </summary>
        /// <value>The SMTP port.</value>
        public int SmtpPort
        {
            get
            {
                return EmailConfig["smtp-port"].IntValue;
            }
            set
            {
                EmailConfig["smtp-port"].IntValue = value;
            }
        }
        /// <summary>
        /// Gets or sets the SMTP user.
        /// </summary>
        /// <value>The SMTP user.</value>
        public string SmtpUser
        {
            get
            {
                return EmailConfig["smtp-user"].StringValue;
            }
            set
            {
                EmailConfig["smtp-user"].StringValue = value;
            }
        }
        /// <summary>
        /// Gets or sets the SMTP password.
        /// </summary>
        /// <value>The SMTP password.</value>
        public string SmtpPassword
        {
            get
            {
                return EmailConfig["smtp-password"].StringValue;
            }
            set
            {
                EmailConfig["smtp-password"].StringValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to copy parameters from default stat.
        /// </summary>
        /// <value>True to copy the parameters of the default stationery.</value>
        public bool CopyDefStat
        {
            get
            {
                return GeneralSection["copydefstat"].BoolValue;
            }
            set
            {
                GeneralSection["copydefstat"].BoolValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to copy default stationery parameters (PDFA)
        /// </summary>
        /// <value>True to copy the PDF/A parameters of the default stationery.</value>
        public bool CopyDefStatPdfa
        {
            get
            {
                return GeneralSection["copydefstat-pdfa"].BoolValue;
            }
            set
            {
                GeneralSection["copydefstat-pdfa"].BoolValue = value;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether the next stat block will terminate at end of a block of exclusive actions
        /// </summary>
        /// <value>True if exclusive actions are enabled.</value>
        public bool ExclusiveAct
        {
            get
            {
                return GeneralSection["exclusiveact"].BoolValue;
            }
            set
            {
                GeneralSection["exclusiveact"].BoolValue = value;
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether to use the 2nd page in stationery by default.
        /// </summary>
        /// <value><c>true</c> to use second page in stationery; otherwise, <c>false</c>.</value>
        public bool UseSecondPageDefault
        {
            get
            {
                return GeneralSection["secondpage-default"].BoolValue;
            }
            set
            {
                GeneralSection["secondpage-default"].BoolValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to use overlays.
        /// </summary>
        /// <value><c>true</c> to use overlays; otherwise, <c>false</c>.</value>
        public bool OverlayDefault
        {
            get
            {
                return GeneralSection["overlay-default"].BoolValue;
            }
            set
            {
                GeneralSection["overlay-default"].BoolValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the default horizontal align.
        /// </summary>
        /// <value>The horizontal align.</value>
        public string HorzAlignDefault
        {
            get
            {
                return GeneralSection["horz-align-default"].StringValue;
            }
            set
            {
                GeneralSection["horz-align-default"].StringValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the default vertical align.
        /// </summary>
        /// <value>The vertical align.</value>
        public string VertAlignDefault
        {
            get
            {
                return GeneralSection["vert-align-default"].StringValue;
            }
            set
            {
                GeneralSection["vert-align-default"].StringValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the default horizontal offset (mm)
        /// </summary>
        /// <value>The default horizontal offset.</value>
        public int HorzOffsetDefault
        {
            get
            {
                return GeneralSection["horz-offset-default"].IntValue;
            }
            set
            {
                GeneralSection["horz-offset-default"].IntValue = value;
            }
        }
        /// <summary>
        /// Gets or sets the default vertical offset (mm)
        /// </summary>
        /// <value>The default vertical offset.</value>
        public int VertOffsetDefault
        {
            get
            {
                return GeneralSection["vert-offset-default"].IntValue;
            }
            set
            {
                GeneralSection["vert-offset-default"].IntValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the default left margin (mm)
        /// </summary>
        /// <value>The default margin left.</value>
        public int MarginLeftDefault
        {
            get
            {
                return GeneralSection["margin-left-default"].IntValue;
            }
            set
            {
                GeneralSection["margin-left-default"].IntValue = value;
            }
        }
        /// <summary>
        /// Gets or sets the default margin right (mm)
        /// </summary>
        /// <value>The default margin right.</value>
        public int MarginRightDefault
        {
            get
            {
                return GeneralSection["margin-right-default"].IntValue;
            }
            set
            {
                GeneralSection["margin-right-default"].IntValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the default margin top (mm)
        /// </summary>
        /// <value>The default margin top.</value>
        public int MarginTopDefault
        {
            get
            {
                return GeneralSection["margin-top-default"].IntValue;
            }
            set
            {
                GeneralSection["margin-top-default"].IntValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the default margin bottom (mm)
        /// </summary>
        /// <value>The default margin bottom.</value>
        public int MarginBottomDefault
        {
            get
            {
                return GeneralSection["margin-bottom-default"].IntValue;
            }
            set
            {
                GeneralSection["margin-bottom-default"].IntValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether by default use page margins.
        /// </summary>
        /// <value><c>true</c> to use page margins; otherwise, <c>false</c>.</value>
        public bool UsePageMarginsDefault
        {
            get
            {
                return GeneralSection["use-pagemargins-default"].BoolValue;
            }
            set
            {
                GeneralSection["use-pagemargins-default"].BoolValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the monitored folder
        /// </summary>
        /// <value>The monitored folder.</value>
        public string MonitoredFolder
        {
            get
            {
                return GeneralSection["monitored-folder"].StringValue;
            }
            set
            {
                GeneralSection["monitored-folder"].StringValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to monitor [monitored folder].
        /// </summary>
        /// <value><c>true</c> if [monitored folder is enabled]; otherwise, <c>false</c>.</value>
        public bool MonitoredFolderEnabled
        {
            get
            {
                return GeneralSection["monitored-folder-enabled"].BoolValue;
            }
            set
            {
                GeneralSection["monitored-folder-enabled"].BoolValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the monitor mode.
        /// </summary>
        /// <value>The monitor mode.</value>
        public int MonitorMode
        {
            // A plain int. The meaning of each value is decided by the code that reads it.
            get
            {
                return GeneralSection["monitor-folder-mode"].IntValue;
            }
            set
            {
                GeneralSection["monitor-folder-mode"].IntValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the date format.
        /// </summary>
        /// <value>The date format.</value>
        public string DateFormat
        {
            get
            {
                return GeneralSection["date-format"].StringValue;
            }
            set
            {
                GeneralSection["date-format"].StringValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the time format.
        /// </summary>
        /// <value>The time format.</value>
        public string TimeFormat
        {
            get
            {
                return GeneralSection["time-format"].StringValue;
            }
            set
            {
                GeneralSection["time-format"].StringValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the stationery plugin path.
        /// </summary>
        /// <value>The stationery plugin path.</value>
        public string StationeryPluginPath
        {
            get
            {
                return GeneralSection["stationery-plugin-path"].StringValue;
            }
            set
            {
                GeneralSection["stationery-plugin-path"].StringValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable stationery plugin].
        /// </summary>
        /// <value><c>true</c> if [enable stationery plugin]; otherwise, <c>false</c>.</value>
        public bool EnableStationeryPlugin
        {
            get
            {
                return GeneralSection["stationery-plugin-enabled"].BoolValue;
            }
            set
            {
                GeneralSection["stationery-plugin-enabled"].BoolValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the options plugin path.
        /// </summary>
        /// <value>The options plugin path.</value>
        public string OptionsPluginPath
        {
            get
            {
                return GeneralSection["options-plugin-path"].StringValue;
            }
            set
            {
                GeneralSection["options-plugin-path"].StringValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable options plugin].
        /// </summary>
        /// <value><c>true</c> if [enable options plugin]; otherwise, <c>false</c>.</value>
        public bool EnableOptionsPlugin
        {
            get
            {
                return GeneralSection["options-plugin-enabled"].BoolValue;
            }
            set
            {
                GeneralSection["options-plugin-enabled"].BoolValue = value;
            }
        }

        #endregion
    }
}
