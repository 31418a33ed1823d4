/*
 * Reduced configuration dialog holding only the profile editor control with OK and Cancel. OnLoad
 * sets the control's Show flags, and FillConfigParams copies the profile folder and current
 * profile into it. OK writes the selected profile back into ConfigParams and calls SaveReg, and
 * every close saves the control's profile in FormClosing. Unlike FConfig, it has no checkbox,
 * version labels or printer title, and it does not call SetRuntimeVisible.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Diagnostics;

using PDFSign;
using eDocPluginPdfSign.Properties;

namespace eDocPluginPdfSign
{
    public partial class FConfigShort : Form
    {
        ConfigParams configParams;
        bool isConfig=true;
        bool isDirty = false;

        /// <summary>
        /// Parent attachment is best effort: any exception, including one from a null pparent, is
        /// swallowed and construction continues.
        /// </summary>
        public FConfigShort(IWin32Window pparent, ConfigParams configParams,bool isConfig)
        {
            try
            {
                if (pparent.Handle != IntPtr.Zero)
                {
                    this.Parent = Control.FromHandle(pparent.Handle);
                }
            }
            catch (System.Reflection.TargetException) { }
            catch (System.Security.SecurityException) { }
            catch (Exception) { }
            InitializeComponent();
            WindowState = FormWindowState.Normal;
            this.BringToFront();
            this.isConfig = isConfig;
            this.configParams = configParams;
        }

        /// <summary>
        /// The flags are set before FillConfigParams, and isDirty is cleared afterwards so that
        /// loading does not count as an edit.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pdfSignUI1.AboutVisible = false;
            pdfSignUI1.ShowCreateSelfSigned = true;
            pdfSignUI1.ShowAction = false;
            pdfSignUI1.ShowActivation = false;
            pdfSignUI1.ShowDropZone = false;
            pdfSignUI1.ShowProfiles = true;

            FillConfigParams();
            isDirty = false;
            WindowState = FormWindowState.Normal;
            this.BringToFront();
        }

        private void FConfig_Load(object sender, EventArgs e)
        {
        }

        void SaveDirty()
        {
            if (!isDirty) return;

            DialogResult dial = MessageBox.Show(Resources.SaveProfile, "eDoc Plugin PDF Sign", MessageBoxButtons.YesNo);
            if (dial == DialogResult.Yes)
            {
                SaveConfigValues();

            }
            isDirty = false;
        }

        /// <summary>
        /// The folder is read from the static Program.configParams; only the selected profile comes
        /// from the constructor's instance.
        /// </summary>
        void FillConfigParams()
        {
            if (configParams == null) return;
            
            pdfSignUI1.ProfilesFolder = Program.configParams.profilesFolder;
            pdfSignUI1.Selection = configParams.currentProfile;
            isDirty = false;
        }

        void SaveConfigValues()
        {
            if (configParams == null) return;
            configParams.currentProfile = pdfSignUI1.Selection;
        }

        /// <summary>
        /// Copies the selection before SaveReg persists it. DialogResult OK is set before Close so
        /// the caller sees it, and then FormClosing saves the profile.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SaveConfigValues();
            configParams.SaveReg();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Returns the version as major.minor.build, or an empty string if any step throws.
        /// </summary>
        static public string GetVersion()
        {
            try
            {
                return Assembly.GetEntryAssembly().GetName().Version.ToString(3);
            }
            catch (System.Reflection.TargetParameterCountException) { }
            catch (System.ArgumentException) { }
            catch (System.ExecutionEngineException) { }
            catch (System.Security.SecurityException) { }
            catch (System.IO.FileNotFoundException) { }
            catch (System.BadImageFormatException) { }
            catch (System.Reflection.TargetException) { }
            catch (System.MethodAccessException) { }
            catch (System.NullReferenceException) { }
            catch (Exception) { }
            return "";   
        }

        /// <summary>
        /// Builds the path by appending a backslash and LicMan.exe to the executing assembly's
        /// folder. A missing file brings up a message owned by the foreground window.
        /// </summary>
        private void bActivate_Click(object sender, EventArgs e)
        {
            string licmanDir = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string licmanDir2 = licmanDir + "\\LicMan.exe";

            if (!File.Exists(licmanDir2))
            {
                string licfile = Resources.LicManMissing;
                MessageBox.Show(new ForeWnd(), licfile);
            }
            else
                Process.Start(licmanDir2);

        }

        private void lkMay_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }

        private void lkAt_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }

        /// <summary>
        /// Runs on each close, OK or Cancel alike.
        /// </summary>
        private void FConfig_FormClosing(object sender, FormClosingEventArgs e)
        {
            pdfSignUI1.SaveProfile("");
        }
    }
}
