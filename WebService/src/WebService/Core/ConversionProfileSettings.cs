/*
 * Edits one EngineSettings profile that is stored as "<name>.xml" in a profiles folder, and packs
 * profiles into or out of ".pssx" zip archives. OnLoad creates a blank profile when the caller
 * supplied none, then LoadProfile copies the profile into the text boxes and the signing control.
 * OK runs SaveProfile, which checks the name, copies the controls back into the profile and writes
 * the XML; the dialog closes with OK only when that succeeds. Export and import unzip or zip
 * through a GUID-named temp folder with FastZip, and the static DoExport and DoImport do the same
 * without the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using NETCommon;
using NETCommon.UI.Utils;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using NETCommon.Shell;

namespace WebService.Core
{
    public partial class ConversionProfileSettings : Form
    {
        /// <summary>
        /// Set by the caller before the dialog is shown; when it is left null, OnLoad creates a new
        /// one, and after OK it holds the edited values.
        /// </summary>
        public EngineSettings Profile { get; set; }
        /// <summary>
        /// True only when OnLoad created the profile, which makes SaveProfile check for a name
        /// clash even though the name is unchanged.
        /// </summary>
        bool isNew = false;
        /// <summary>
        /// Directory that FormatFilePath joins names onto; it starts as WSTApp.ProfilesFolder and
        /// is replaced by the second constructor.
        /// </summary>
        string profilesFolder = "";

        Dictionary<string, string> ocrEngineDict = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);


        public ConversionProfileSettings()
        {
            InitializeComponent();

            this.CancelButton = this.btnCancel;
            this.profilesFolder = WSTApp.ProfilesFolder;
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;

            this.AcceptButton = this.btnOK;
            // With None, clicking OK or pressing Enter does not close the form by itself;
            // btnOK_Click sets OK only after a successful save, while Cancel and Esc close at
            // once.
            btnOK.DialogResult = System.Windows.Forms.DialogResult.None;
        }

        public ConversionProfileSettings(string profilesFolder)
            : this()
        {
            // The parameterless constructor has already run, so this value replaces
            // WSTApp.ProfilesFolder.
            this.profilesFolder = profilesFolder;
        }

        private string FormatFilePath(string name)
        {
            // For example, folder "C:\P" and name "Invoices" give "C:\P\Invoices.xml"; SaveProfile
            // rejects invalid file name characters before it calls this.
            string profilePath = Path.Combine(profilesFolder, name + ".xml");
            return profilePath;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (Profile == null)
            {
                Profile = new EngineSettings();
                isNew = true;
            }
            else
            {
                // The match ignores case, so a profile named "Default" also gets its name box
                // locked against renaming.
                if (Profile.Name.ToLower() == "default")
                {
                    txtProfileName.Enabled = false;
                }
            }

            LoadProfile();

            // Focus is requested through ABitLater rather than directly, since in OnLoad the form
            // is not yet visible.
            ABitLater.Execute((sender, args) =>
            {
                txtProfileName.Focus();
            }, 100);
        }

        /// <summary>
        /// Used by OnLoad and again after an import to refresh every control from Profile; the
        /// signing control gets ToControls and then UpdateControls.
        /// </summary>
        void LoadProfile()
        {
            txtDescription.Text = Profile.Description;
            txtProfileName.Text = Profile.Name;

            pdfSignUI1.PDFSign = Profile.PDFSign;
            pdfSignUI1.ToControls();

            pdfSignUI1.UpdateControls();

            txtWebCallback.Text = Profile.WebCallback;

            string lng = Profile.LangProf;

            // Only a new profile picks its language from the UI culture, e.g. "de-AT" gives
            // "German"; other cultures keep the stored value.
            if (isNew)
            {
                System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                if (culture.Name.StartsWith("de-"))
                    lng = "German";
                else if (culture.Name.StartsWith("en-"))
                    lng = "English";
            }

            // Stored names are mapped to localized display strings here, and SaveProfile maps them
            // back before writing.
            if (lng == "English")
                lng = Properties.Resources.strEnglish;
            else if (lng == "German")
                lng = Properties.Resources.strGerman;

        }

        /// <summary>
        /// Returns false after showing a message when the name is empty, holds invalid file name
        /// characters, or clashes with an existing file; profilePath is then "". Once the file is
        /// written, profilePath is set even if the write failed.
        /// </summary>
        bool SaveProfile(out string profilePath)
        {
            profilePath = "";

            string name = txtProfileName.Text.Trim();
            if (string.IsNullOrEmpty(name))
            {
                AppMessageBox.DisplayError(Properties.Resources.strProfileNameMissing);
                return false;
            }

            if (name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                AppMessageBox.DisplayError(Properties.Resources.strEnumInvalidFileName);
                txtProfileName.SelectAll();
                txtProfileName.Focus();
                return false;
            }

            // The clash check runs only for a new profile or a real rename, compared without case,
            // so re-saving under the same name, or renaming "a" to "A", writes over its own file.
            if (isNew || Profile.Name.ToLower() != name.ToLower())
            {
                if (FileName.SafeFileExists(FormatFilePath(name)))
                {
                    AppMessageBox.DisplayError(Properties.Resources.strProfileNameExists);
                    return false;
                }
            }

            Profile.Description = txtDescription.Text.Trim();
            Profile.Name = name;
            Profile.WebCallback = txtWebCallback.Text;

            if (Profile.LangProf == Properties.Resources.strEnglish)
                Profile.LangProf = "English";
            else if (Profile.LangProf == Properties.Resources.strGerman)
                Profile.LangProf = "German";

            string path = FormatFilePath(Profile.Name);

            // Delete runs for every profile except "default", after Profile.Name has been set to
            // the new name and before the XML is written.
            if (Profile.Name.ToLower() != "default")
            {
                this.Profile.Delete();
            }

            // FromControls pulls the edits into the control's PDFSign object, which then replaces
            // the profile's.
            pdfSignUI1.FromControls();
            Profile.PDFSign = pdfSignUI1.PDFSign;

            Profile.SaveToXmlFile(path);
            profilePath = path;
            // SaveToXmlFile reports failure through this flag rather than by throwing.
            if (!Profile.lastSaveSucceeded)
                return false;

            return true;
        }



        private void btnOK_Click(object sender, EventArgs e)
        {
            string profilePath = "";
            if (!SaveProfile(out profilePath))
                return;

            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Turns every top-level control and allowClose on or off together, so while the form is
        /// disabled it refuses to close.
        /// </summary>
        void EnableAll(bool enable)
        {
            foreach (Control c in this.Controls)
                c.Enabled = enable;
            allowClose = enable;
        }

        bool allowClose = true;

        /// <summary>
        /// base.OnClosing raises the Closing event first, and e.Cancel is then overwritten from
        /// allowClose, so whatever a handler set is replaced.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            pdfSignUI1.SaveProfile("");
            base.OnClosing(e);

            if (!allowClose)
                e.Cancel = true;
            else
                e.Cancel = false;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // The target is chosen first; cancelling here returns before anything is saved.
            string zip = FileFolderSelection.GetSaveFileName("PDFSign Profiles|*.pssx", "", this.Profile.Name);

            if (string.IsNullOrEmpty(zip))
                return;

            string profilePath = "";
            // Saving first means the archive holds the current edits; a failed save stops the
            // export.
            if (!SaveProfile(out profilePath))
                return;

            // A fresh GUID-named folder holds only the one copied XML, which CreateZip then packs
            // recursively.
            string tempFolder = Path.Combine(App.GetTempFolder(), Guid.NewGuid().ToString().Trim(new char[] { '{', '}' }));

            FileName.SafeCreateFolder(tempFolder);

            FileName.SafeCopyFileToFolder(profilePath, tempFolder, true);

            FastZip fzip = new FastZip();

            fzip.CreateZip(zip, tempFolder, true, "");
        }

        /// <summary>
        /// Replaces the current Profile with the first top-level XML from the archive and refreshes
        /// the controls; nothing is written to the profiles folder until OK is pressed.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            string zip = FileFolderSelection.GetOpenFileName("PDFSign Profiles|*.pssx", "", "");

            if (string.IsNullOrEmpty(zip))
                return;

            string tempFolder = App.GetTempFolder();

            tempFolder = Path.Combine(tempFolder, Guid.NewGuid().ToString().Trim(new char[] { '{', '}' }));

            FileName.SafeCreateFolder(tempFolder);

            try
            {
                FastZip fzip = new FastZip();

                fzip.ExtractZip(zip, tempFolder, "");

                var files = Directory.GetFiles(tempFolder, "*.xml", SearchOption.TopDirectoryOnly);

                // An archive without a top-level .xml file loads nothing. With several,
                // whichever comes first is loaded, and the others are ignored.
                if (files.Length == 0)
                    return;

                string defaultFile = files[0];

                this.Profile.LoadFromXmlFile(defaultFile);

                this.LoadProfile();

            }
            finally
            {
                // Runs even when extraction or loading throws, so the temp folder is removed
                // either way.
                FileName.SafeDeleteFolder(tempFolder, true);
            }

        }

        /// <summary>
        /// Zips one profile file like the Export button, but without a dialog or a save, and
        /// removes the temp folder in finally.
        /// </summary>
        public static void DoExport(EngineSettings Profile, string profilePath, string zip)
        {
            string tempFolder = Path.Combine(App.GetTempFolder(), Guid.NewGuid().ToString().Trim(new char[] { '{', '}' }));

            FileName.SafeCreateFolder(tempFolder);

            FileName.SafeCopyFileToFolder(profilePath, tempFolder, true);

            try
            {
                FastZip fzip = new FastZip();

                fzip.CreateZip(zip, tempFolder, true, "");
            }
            finally
            {
                FileName.SafeDeleteFolder(tempFolder, true);
            }

        }


        /// <summary>
        /// With exactly one XML in the archive it is copied as "&lt;profileName&gt;.xml"; with
        /// several, each keeps its own file name and profileName is ignored; with none, nothing is
        /// copied. Errors are shown in a message box instead of being thrown.
        /// </summary>
        public static void DoImport(string zip, string profileName)
        {
            string tempFolder = App.GetTempFolder();

            tempFolder = Path.Combine(tempFolder, Guid.NewGuid().ToString().Trim(new char[] { '{', '}' }));

            FileName.SafeCreateFolder(tempFolder);

            try
            {
                FastZip fzip = new FastZip();

                fzip.ExtractZip(zip, tempFolder, "");

                var files = Directory.GetFiles(tempFolder, "*.xml", SearchOption.TopDirectoryOnly);
                string profilesFolder = Path.Combine(WSTApp.ProfilesFolder, profileName + ".xml");

                if (files.Length == 1)
                {
                    FileName.SafeCopyFile(files[0], profilesFolder, true);

                }
                else
                {
                    foreach (string path in files)
                    {
                        // Puts each file beside the profileName target, keeping its own file name,
                        // and overwrites any existing file.
                        FileName.SafeCopyFile(path, Path.GetDirectoryName(profilesFolder) + @"\" + Path.GetFileName(path), true);
                    }

                }

            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message);
            }
            finally
            {
                FileName.SafeDeleteFolder(tempFolder, true);
            }
        }
    }
}
