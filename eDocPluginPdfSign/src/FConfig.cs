/*
 * Dialog that edits plugin settings through a profile editor control, a checkbox allowing profile
 * selection, an about tab and a button that starts LicMan.exe. OnLoad fills the labels and control
 * flags, then FillConfigParams copies the stored profile folder and selection into the control. OK
 * copies the checkbox and selection back into the shared ConfigParams and persists them with
 * SaveReg. Every close, OK or Cancel, then saves the control's profile in FormClosing. With
 * isConfig false, the activation button and the checkbox are hidden.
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
    public partial class FConfig : Form
    {
        ConfigParams configParams;
        bool isConfig=true;
        bool isDirty = false;

        /// <summary>
        /// Attaching to the caller's window is best effort: a null pparent or a failed Parent
        /// assignment ends in a swallowed exception, and the form is still built.
        /// </summary>
        public FConfig(IWin32Window pparent, ConfigParams configParams,bool isConfig)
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
        /// Runs after base.OnLoad has raised Load. The Show flags are set before SetRuntimeVisible
        /// and before FillConfigParams. isDirty is cleared last so that loading values does not
        /// count as an edit.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            lAppNameV.Text = "eDoc Plugin PDF Sign";

            string sapVers = GetVersion();
            if (sapVers.Length > 0)
            {
                LAppVers.Text = "v. " + sapVers;
            }
            else
            {
                LAppVers.Text = " ";
            }


            cbSelectProfile.Checked = configParams.bAllowSelectProfile;

            
            // For example, title T and printer P give the title T - P.
            if (MyUtils.argPrinter.Length > 0)
            {
                this.Text = this.Text + " - " + MyUtils.argPrinter;
            }

            if (!isConfig)
            {
                BActivate.Visible = false;
                cbSelectProfile.Visible = false;
            }

            pdfSignUI1.AboutVisible = false;
            pdfSignUI1.ShowCreateSelfSigned = true;
            pdfSignUI1.ShowAction = false;
            pdfSignUI1.ShowActivation = false;
            pdfSignUI1.ShowDropZone = false;
            pdfSignUI1.ShowProfiles = true;
            pdfSignUI1.SetRuntimeVisible();
            FillConfigParams();
            isDirty = false;

            WindowState = FormWindowState.Normal;
            this.BringToFront();

        }

        private void FConfig_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Asks Yes/No only when isDirty is set. Yes copies the control values into configParams
        /// without writing them to the registry, and either answer clears the flag.
        /// </summary>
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
        /// The profile folder comes from the static Program.configParams, while the checkbox and
        /// the selected profile come from the instance given to the constructor.
        /// </summary>
        void FillConfigParams()
        {
            if (configParams == null) return;
            cbSelectProfile.Checked = configParams.bAllowSelectProfile;
            
            pdfSignUI1.ProfilesFolder = Program.configParams.profilesFolder;
            pdfSignUI1.Selection = configParams.currentProfile;
            isDirty = false;
        }

        void SaveConfigValues()
        {
            if (configParams == null) return;
            configParams.bAllowSelectProfile = cbSelectProfile.Checked;
            configParams.currentProfile = pdfSignUI1.Selection;
        }

        /// <summary>
        /// Values are copied into configParams before SaveReg persists them. DialogResult is set to
        /// OK before Close so that a ShowDialog caller sees OK.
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

        private void bActivate_Click(object sender, EventArgs e)
        {
            string licmanDir = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string licmanDir2 = System.IO.Path.Combine(licmanDir, "LicMan.exe");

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
        /// Runs on every close, including Cancel, so the control's profile is saved even when the
        /// registry values are not.
        /// </summary>
        private void FConfig_FormClosing(object sender, FormClosingEventArgs e)
        {
            pdfSignUI1.SaveProfile("");
        }

        private void lkAt_LinkClicked_1(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (lkAt.Text.ToLower().IndexOf("http://") < 0)
                    Process.Start("http://" + lkAt.Text);
                else
                    Process.Start(lkAt.Text);
            }
            catch (Exception x)
            {
                MessageBox.Show(new ForeWnd(), x.Message, Resources.pluginTitle);
            }
        }

        private void lkMay_LinkClicked_1(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Follows the same pattern with the prefix mailto: followed by a space, matched
                // exactly against the lowercased text.
                if (lkMay.Text.ToLower().IndexOf("mailto: ") < 0)
                    Process.Start("mailto: " + lkMay.Text);
                else
                    Process.Start(lkMay.Text);
            }
            catch (Exception x)
            {
                MessageBox.Show(new ForeWnd(), x.Message, Resources.pluginTitle);
            }
        }

        /// <summary>
        /// Looks for LicMan.exe in the entry assembly's folder, trimming a trailing backslash
        /// before appending one so the path has a single separator. A failure while starting it is
        /// ignored.
        /// </summary>
        private void BActivate_Click_1(object sender, EventArgs e)
        {
            string licmanDir = System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location).TrimEnd(new char[] { '\\' });
            string licmanDir2 = licmanDir + "\\LicMan.exe";

            if (!File.Exists(licmanDir2))
            {
                string licfile = Resources.LicManMissing;
                MessageBox.Show(new ForeWnd(), licfile, Resources.pluginTitle);
            }
            else
            {
                try
                {
                    Process.Start(licmanDir2);
                }catch
                {
                    ;
                }
            }
        }
    }
}
