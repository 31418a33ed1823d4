/*
 * Defines the program's persistent settings on top of the ConfigFile base. InitConfig declares
 * four named sections and, in each, the keys with their value types and defaults. The public
 * properties read and write those entries by key through StringValue, IntValue, BoolValue and
 * RectValue. The section fields are assigned only in InitConfig, so every property that indexes a
 * section depends on that method having run first, or it dereferences null. Save and Load pass
 * straight to the base class, and AdjustRectangle is a separate helper that pulls a window
 * rectangle back inside the primary screen's working area.
 */
using System;
using System.ServiceModel;
using System.Security.Cryptography;
using System.Net.Mail;

using System.ServiceModel.Web;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.IO;
using System.Runtime.Serialization.Json;
using AppConfig;

namespace WebService.Core
{
    public class AppSettings : ConfigFile
    {
        /// <summary>
        /// General section. The key strings used by the properties must match the AddProperty names
        /// exactly, and several differ from the property names: ClearTempFolderDays reads
        /// TempFolderDays, and Language reads Lang.
        /// </summary>
        private ConfigSection generalSection;
        private ConfigSection emailSection;
        /// <summary>
        /// WebServices section. It declares its own MaxThreads and Port keys, so WCFMaxThreads and
        /// MaxThreads are two separate values even though both default to 5, and WCFPort is
        /// unrelated to SmtpPort.
        /// </summary>
        private ConfigSection wcfSection;

        /// <summary>
        /// Section created in InitConfig with no properties and handed out only through MtSection.
        /// </summary>
        private ConfigSection mtSection;
        
        /// <summary>
        /// IntValue unboxes the stored object, so a property with no Value attribute throws here
        /// instead of returning 0.
        /// </summary>
        public int MaxThreads
		{
			// Reads General's MaxThreads, not the WebServices entry behind WCFMaxThreads.
			get { return generalSection["MaxThreads"].IntValue; }
			set { generalSection["MaxThreads"].IntValue = value; }
		}

        public string LogFolder
        {
            get { return generalSection["LogFolder"].StringValue; }
            set { generalSection["LogFolder"].StringValue = value; }
        }

        public string WorkFolder
        {
            get { return generalSection["WorkFolder"].StringValue; }
            set { generalSection["WorkFolder"].StringValue = value; }
        }

        public int LogLevel
        {
            get { return generalSection["LogLevel"].IntValue; }
            set { generalSection["LogLevel"].IntValue = value; }
        }

        public int Language
        {
            // The stored key is Lang, with a default of 0.
            get { return generalSection["Lang"].IntValue; }
            set { generalSection["Lang"].IntValue = value; }
        }

        public int ClearWorkFolderDays
        {
            // Default of 5 from InitConfig.
            get { return generalSection["ClearWorkFolderDays"].IntValue; }
            set { generalSection["ClearWorkFolderDays"].IntValue = value; }
        }

        public int ClearTempFolderDays
        {
            // The key is TempFolderDays, not ClearTempFolderDays, with a default of 2.
            get { return generalSection["TempFolderDays"].IntValue; }
            set { generalSection["TempFolderDays"].IntValue = value; }
        }

        public bool MinimizeToTray
        {
            // Defaults to true, so the flag is on until a stored value says otherwise.
            get { return generalSection["MinimizeToTray"].BoolValue; }
            set { generalSection["MinimizeToTray"].BoolValue = value; }
        }

        /// <summary>
        /// Stored as a string property in "left,top,width,height" form. The empty default reads
        /// back as Rectangle.Empty.
        /// </summary>
        public System.Drawing.Rectangle MainWindow
        {
            get { return generalSection["MainWindow"].RectValue; }
            set { generalSection["MainWindow"].RectValue = value; }
        }

        public System.Drawing.Rectangle LogWindow
        {
            get { return generalSection["LogWindow"].RectValue; }
            set { generalSection["LogWindow"].RectValue = value; }
        }

        /// <summary>
        /// Nothing is set up here, because all sections and defaults are declared in the InitConfig
        /// override.
        /// </summary>
        public AppSettings()
        {
        }

	    /// <summary>
	    /// Read-only access, for code in the same assembly, to the section created in InitConfig;
	    /// it is null until that method has run.
	    /// </summary>
	    internal ConfigSection MtSection
	    {
		    get { return mtSection; }
	    }

	    /// <summary>
	    /// Supplies App.AppName to the ConfigFile base.
	    /// </summary>
	    protected override string ApplicationName
        {
            get
            {
                return App.AppName;
            }
        }

        /// <summary>
        /// Runs from the ConfigFile constructor, so the section fields below are set before the
        /// AppSettings constructor body runs. The values given here are the defaults that stay in
        /// effect when the file or a property is missing.
        /// </summary>
        protected override void InitConfig()
        {
            // The base declarations run before any section of this class is added.
            base.InitConfig();

            // The key strings declared from here on are the only ones the properties below index
            // by, so renaming a key here means renaming it in the matching property too.
            generalSection = AddSection("General", false, "General settings");
            generalSection.AddProperty("LogFolder", typeof(string), "");
            generalSection.AddProperty("WorkFolder", typeof(string), "");
            generalSection.AddProperty("MaxThreads", typeof(int), 5);
            generalSection.AddProperty("LogLevel", typeof(int), 0);
            generalSection.AddProperty("MinimizeToTray", typeof(bool), true);
            // Window positions are declared as strings because RectValue reads and writes them as
            // text.
            generalSection.AddProperty("MainWindow", typeof(string), "");
            generalSection.AddProperty("LogWindow", typeof(string), "");
            generalSection.AddProperty("Lang", typeof(int), 0);
            generalSection.AddProperty("ClearWorkFolderDays", typeof(int), 5);
            generalSection.AddProperty("TempFolderDays", typeof(int), 2);
            // Read and written through the InvalidLicBehav property near the end of the class.
            generalSection.AddProperty("InvalidLicBehav", typeof(int), 0);
            generalSection.AddProperty("WebCallbackUrl", typeof(string), "");
            generalSection.AddProperty("WebCallbackUser", typeof(string), "");
            generalSection.AddProperty("WebCallbackPass", typeof(string), "");
            // This default keeps the trailing separator that GetTempPath returns.
            generalSection.AddProperty("AppTempFolder", typeof(string), Path.GetTempPath());
            generalSection.AddProperty("GridLangProf", typeof(string), "");
            // Unlike MainWindow and LogWindow, this default is four zeros rather than an empty
            // string.
            generalSection.AddProperty("LangProfForm", typeof(string), "0,0,0,0");


            // SMTP defaults are port 25 with SSL off, and the server, credentials, sender and
            // error address are all empty.
            emailSection = AddSection("SmtpSettings", false, "SMPT server configuration used to send error messages");
            emailSection.AddProperty("Server", typeof(string), "");
            emailSection.AddProperty("Port", typeof(int), 25);
            emailSection.AddProperty("User", typeof(string), "");
            emailSection.AddProperty("Pass", typeof(string), "");
            emailSection.AddProperty("Sender", typeof(string), "");
            emailSection.AddProperty("SSL", typeof(bool), false);
            emailSection.AddProperty("Error", typeof(string), "");

            // WebServices defaults are host localhost, port 8006 for plain traffic and 8007 for
            // SSL, HTTP and admin off, and authentication on, since DisableAuth is false.
            wcfSection = AddSection("WebServices", true, "WebServices Settings");
            wcfSection.AddProperty("Host", typeof(string), "localhost");
            wcfSection.AddProperty("Port", typeof(int), 8006);
            wcfSection.AddProperty("PortSSL", typeof(int), 8007);
            wcfSection.AddProperty("JobsFolder", typeof(string), "");
            wcfSection.AddProperty("ProfilesFolder", typeof(string), "");
            wcfSection.AddProperty("DeleteJobsAfterDays", typeof(int), 5);
            wcfSection.AddProperty("DisableAuth", typeof(bool), false);
            // Same key name as General's MaxThreads but a separate entry, because it lives in a
            // different section.
            wcfSection.AddProperty("MaxThreads", typeof(int), 5);
            wcfSection.AddProperty("EnableHTTP", typeof(bool), false);
            wcfSection.AddProperty("EnableAdmin", typeof(bool), false);
            // Read through WCFProcessingTimeoutMinutes.
            wcfSection.AddProperty("ProcessingTimeout", typeof(int), 10);
            wcfSection.AddProperty("LabelMap", typeof(string), "");

	        // This section gets no properties here. The text is kept only as its Description
	        // attribute.
	        mtSection = AddSection("MtSection", true, "pdf=pdf;text=text;thumbnail=thumbnail;preview=preview;flash=flash");
        }

        public string WebCallbackUrl
        {
            get { return generalSection["WebCallbackUrl"].StringValue; }
            set { generalSection["WebCallbackUrl"].StringValue = value; }
        }

        public string WebCallbackUser
        {
            get { return generalSection["WebCallbackUser"].StringValue; }
            set { generalSection["WebCallbackUser"].StringValue = value; }
        }

        public string WebCallbackPass
        {
            get { return generalSection["WebCallbackPass"].StringValue; }
            set { generalSection["WebCallbackPass"].StringValue = value; }
        }

        public string WCFLabelMap
        {
            get { return wcfSection["LabelMap"].StringValue; }
            set { wcfSection["LabelMap"].StringValue = value; }
        }

        public string GridLangProf
        {
            get { return generalSection["GridLangProf"].StringValue; }
            set { generalSection["GridLangProf"].StringValue = value; }

        }

        /// <summary>
        /// Reads the rectangle whose stored text defaults to "0,0,0,0".
        /// </summary>
        public System.Drawing.Rectangle LangProfForm
        {
            get { return generalSection["LangProfForm"].RectValue; }
            set {  generalSection["LangProfForm"].RectValue = value; }
        }


        public string SmtpServer
        {
            get { return emailSection["Server"].StringValue; }
            set { emailSection["Server"].StringValue = value; }
        }

        public int SmtpPort
        {
            // Defaults to 25 from InitConfig.
            get { return emailSection["Port"].IntValue; }
            set { emailSection["Port"].IntValue = value; }
        }

        public string SmtpUser
        {
            get { return emailSection["User"].StringValue; }
            set { emailSection["User"].StringValue = value; }
        }

        public string SmtpPass
        {
            get { return emailSection["Pass"].StringValue; }
            set { emailSection["Pass"].StringValue = value; }
        }

        public string SmtpSender
        {
            get { return emailSection["Sender"].StringValue; }
            set { emailSection["Sender"].StringValue = value; }
        }

        public bool EnableSSL
        {
            // Defaults to false.
            get { return emailSection["SSL"].BoolValue; }
            set { emailSection["SSL"].BoolValue = value; }
        }

        public string ErrorEmail
        {
            get { return emailSection["Error"].StringValue; }
            set { emailSection["Error"].StringValue = value; }
        }




        public string WCFHost
        {
            // Defaults to localhost.
            get { return wcfSection["Host"].StringValue; }
            set { wcfSection["Host"].StringValue = value; }
        }

        public int WCFPort
        {
            get { return wcfSection["Port"].IntValue; }
            set { wcfSection["Port"].IntValue = value; }
        }

        public int WCFPortSSL
        {
            get { return wcfSection["PortSSL"].IntValue; }
            set { wcfSection["PortSSL"].IntValue = value; }
        }

        public string WCFJobsFolder
        {
            get { return wcfSection["JobsFolder"].StringValue; }
            set { wcfSection["JobsFolder"].StringValue = value; }
        }


        /// <summary>
        /// When the stored value is empty, falls back to the system temp folder with the trailing
        /// backslash trimmed, so callers can append "\\" plus a name themselves.
        /// </summary>
        public string AppTempFolder
        {
            get
            {
                // The InitConfig default is non-empty, so the fallback below applies only when an
                // empty string has been stored, for example through this property's setter.
                string tempFolder = generalSection["AppTempFolder"].StringValue;
                if (tempFolder.Length == 0)
                {
                    // TrimEnd removes every trailing backslash, not just one, and leaves forward
                    // slashes in place.
                    tempFolder = System.IO.Path.GetTempPath().TrimEnd(new char[] { '\\' });
                }

                return tempFolder;
            }

            // Stores the text as given; storing an empty string turns the system temp fallback
            // back on.
            set { generalSection["AppTempFolder"].StringValue = value; }
        }

        public string WCFProfilesFolder
        {
            get { return wcfSection["ProfilesFolder"].StringValue; }
            set { wcfSection["ProfilesFolder"].StringValue = value; }
        }

        public int WCFDeleteJobsAfterDays
        {
            // Defaults to 5.
            get { return wcfSection["DeleteJobsAfterDays"].IntValue; }
            set { wcfSection["DeleteJobsAfterDays"].IntValue = value; }
        }

        public bool WCFDisableAuth
        {
            // Defaults to false, so authentication stays on unless the stored value turns it off.
            get { return wcfSection["DisableAuth"].BoolValue; }
            set { wcfSection["DisableAuth"].BoolValue = value; }
        }

        public int WCFMaxThreads
        {
            get { return wcfSection["MaxThreads"].IntValue; }
            set { wcfSection["MaxThreads"].IntValue = value; }
        }

        public bool WCFEnableHttp
        {
            get { return wcfSection["EnableHTTP"].BoolValue; }
            set { wcfSection["EnableHTTP"].BoolValue = value; }
        }

        public bool WCFEnableAdmin
        {
            get { return wcfSection["EnableAdmin"].BoolValue; }
            set { wcfSection["EnableAdmin"].BoolValue = value; }
        }

        /// <summary>
        /// The stored value is taken as minutes, with a default of 10.
        /// </summary>
        public int WCFProcessingTimeoutMinutes
        {
            get { return wcfSection["ProcessingTimeout"].IntValue; }
            set { wcfSection["ProcessingTimeout"].IntValue = value; }
        }

        public int InvalidLicBehav
        {
            // Defaults to 0.
            get { return generalSection["InvalidLicBehav"].IntValue; }
            set { generalSection["InvalidLicBehav"].IntValue = value; }
        }

        public override void Save(String filePath)
        {
            // Passes the path straight to the base implementation with no extra steps.
            base.Save(filePath);
        }

        /// <summary>
        /// Moves a saved window rectangle back onto the screen. Negative coordinates are clamped to
        /// 0. A coordinate past the working area's width or height is moved so the far edge sits 10
        /// pixels inside. For example, with a working width of 1920, x = 2000 and width = 800 give
        /// x = 1920 - 800 - 10 = 1110. A rectangle that starts inside the area but runs past its
        /// edge is returned unchanged, and width and height are never altered.
        /// </summary>
        public System.Drawing.Rectangle AdjustRectangle(System.Drawing.Rectangle rect)
         {
            // Works on copies of the four values, so the caller's rectangle is left untouched.
            int x = rect.X;
            int y = rect.Y;
            int width = rect.Width;
            int height = rect.Height;

            // Clamping comes before the overflow checks below, so a rectangle that is both
            // negative and oversized ends with the value from the later check.
            if (x < 0)
                x = 0;

            if (y < 0)
                y = 0;

            // The working area is read from the primary display, so the test is against its width
            // and height, not its right or bottom edge.
            if (x > System.Windows.Forms.SystemInformation.WorkingArea.Width)
                x = System.Windows.Forms.SystemInformation.WorkingArea.Width - width - 10;

            // For example, with a working height of 1040, y = 1200 and height = 600 give y = 1040
            // - 600 - 10 = 430.
            if (y > System.Windows.Forms.SystemInformation.WorkingArea.Height)
                y = System.Windows.Forms.SystemInformation.WorkingArea.Height - height - 10;

            // Width and height pass through unchanged. If a rectangle is wider than the working
            // area, the subtraction above gives a negative x; with a width of 1920, x = 2000 and
            // width = 2000 give x = -90.
            return new System.Drawing.Rectangle(x, y, width, height);
        }

        public override void Load(String filePath)
        {
            // Passes the path straight to the base implementation with no extra steps.
            base.Load(filePath);
        }


    }
}
