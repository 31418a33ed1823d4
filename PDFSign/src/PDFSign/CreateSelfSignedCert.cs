/*
 * Collects the subject details, validity dates, key size and signature algorithm for a self-signed
 * certificate. On Create it builds the certificate with SignLib's SelfSignedCertificate and either
 * installs it in a Windows certificate store or writes it to a password-protected PFX file. Every
 * input change runs EnableControls, which keeps Create disabled until the name, date range and,
 * for PFX output, password checks pass. After a successful create the result is kept in
 * CertificateInfo and saved under the current user's certificate key, and the typed details go
 * under a separate selfsigned key. The constructor reads those details back only when the remember
 * flag, written on each close, was set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using Microsoft.Win32;
using SignLib.Certificates;

namespace PDFSign
{
    /// <summary>
    /// A dialog that builds a self-signed signing certificate from the entered details and either
    /// installs it in the Windows store or saves it as a PFX file.
    /// </summary>
    public class CreateSelfSignedCert : Form
    {
        private RadioButton radioButtonMs;
        private RadioButton radioButtonPfx;
        private ComboBox comboBoxC;
        private TextBox textBoxMail;
        private TextBox textBoxTitle;
        private TextBox textBoxUnit;
        private TextBox textBoxOrg;
        private TextBox textBoxName;
        private Label label7;
        private Label label6;
        private Label label5;
        private Label label4;
        private Label label3;
        private Label label2;
        private TextBox textBoxFriendly;
        private Label label8;
        private Label label10;
        private DateTimePicker dateTimePickerFrom;
        private Label label11;
        private DateTimePicker dateTimePickerTo;
        private Label label12;
        private ComboBox comboBoxRsa;
        private ComboBox comboBoxAlg;
        private Label label13;
        private Button buttonCreate;
        private Button buttonCancel;
        private Label label14;
        private Label labelPw;
        private TextBox textBoxPw;
        private TextBox textBoxPwc;
        private Label labelPwc;
        private PictureBox pictureBoxPw;
        private PictureBox pictureBoxPwc;
        /// <summary>
        /// Decides only whether the next constructor run fills the fields from the registry. The
        /// details themselves are saved regardless.
        /// </summary>
        private CheckBox checkBoxRemember;
        private CheckBox checkBoxRoot;

        /// <summary>
        /// Holds the settings of the certificate created by this dialog. It stays null until a
        /// certificate is actually installed or saved.
        /// </summary>
        private CertificateSettings certificateInfo = null;
        /// <summary>
        /// Callers read this after the dialog returns OK. It is null if no certificate was
        /// installed or saved.
        /// </summary>
        public CertificateSettings CertificateInfo
        {
            get { return certificateInfo; }
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Checks whether the current Windows user is in the built-in Administrators role.
        /// </summary>
        static bool IsAdministrator()
        {
            // Under UAC a process that is not elevated usually gets false here, even for an
            // administrator account.
            var identity = System.Security.Principal.WindowsIdentity.GetCurrent();
            var principal = new System.Security.Principal.WindowsPrincipal(identity);
            return principal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);
        }

        public CreateSelfSignedCert()
        {
            // Must run first, because it creates the controls and hooks the change handlers that
            // the lines below rely on.
            InitializeComponent();

            // Only this branch shows and ticks the root checkbox. For other users it keeps its
            // designer state.
            if (IsAdministrator())
            {
                this.checkBoxRoot.Visible = true;
                this.checkBoxRoot.Checked = true;
            }
            // Setting the pickers raises ValueChanged, which runs EnableControls. Between these
            // two lines From can equal or pass To, so Create may be briefly disabled until To is
            // moved a year ahead.
            this.dateTimePickerFrom.Value = DateTime.Now;
            this.dateTimePickerTo.Value = DateTime.Now.AddYears(1);
            // The default selections are set before the stored values are read. With DropDownList
            // style, stored text that matches no item leaves these defaults in place.
            this.comboBoxRsa.SelectedIndex = 0;
            this.comboBoxAlg.SelectedIndex = 0;

            // CreateSubKey opens the key or creates it if absent, so rk is usable even on a first
            // run.
            using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(@"Software\PDFSign\selfsigned"))
            {
                // A missing value reads as "no", so a first run starts with empty fields.
                checkBoxRemember.Checked = (rk.GetValue("remember", "no").ToString() == "yes");

                if (checkBoxRemember.Checked)
                {
                    // Assigning Text here raises TextChanged, so EnableControls rechecks the
                    // loaded name.
                    this.textBoxName.Text = rk.GetValue("name", "").ToString();
                    this.textBoxOrg.Text = rk.GetValue("org", "").ToString();
                    this.textBoxUnit.Text = rk.GetValue("unit", "").ToString();
                    this.textBoxTitle.Text = rk.GetValue("title", "").ToString();
                    this.textBoxMail.Text = rk.GetValue("email", "").ToString();
                    // comboBoxC keeps the default editable style, so stored text shows even if it
                    // matches none of its items.
                    this.comboBoxC.Text = rk.GetValue("c", "").ToString();
                    this.textBoxFriendly.Text = rk.GetValue("friendly", "").ToString();
                    this.comboBoxRsa.Text = rk.GetValue("rsa", "").ToString();
                    this.comboBoxAlg.Text = rk.GetValue("alg", "").ToString();
                }
            }
        }

        /// <summary>
        /// Trims the inputs, creates and saves the certificate, stores the details, then closes the
        /// dialog. Any exception from CreateCert leaves the form open.
        /// </summary>
        private void buttonCreate_Click(object sender, EventArgs e)
        {
            // Trimming is written back into the boxes so the certificate and the saved registry
            // values both get the trimmed text.
            textBoxName.Text = textBoxName.Text.Trim();
            textBoxOrg.Text = textBoxOrg.Text.Trim();
            textBoxUnit.Text = textBoxUnit.Text.Trim();
            textBoxMail.Text = textBoxMail.Text.Trim();
            textBoxTitle.Text = textBoxTitle.Text.Trim();
            textBoxFriendly.Text = textBoxFriendly.Text.Trim();

            // Only an administrator ever gets the root checkbox shown and pre-checked, so for
            // other users this is normally false and the certificate goes to the personal store.
            CreateCert(checkBoxRoot.Enabled && checkBoxRoot.Checked);
            // The details are written on every successful create, whether or not "remember" is
            // checked. The remember flag only decides whether the constructor loads them back. If
            // CreateCert throws, this block and the dialog result are skipped, and the dialog
            // stays open.
            using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(@"Software\PDFSign\selfsigned"))
            {
                rk.SetValue("name", textBoxName.Text);
                rk.SetValue("org", textBoxOrg.Text);
                rk.SetValue("unit", textBoxUnit.Text);
                rk.SetValue("title", textBoxTitle.Text);
                rk.SetValue("email", textBoxMail.Text);
                rk.SetValue("c", comboBoxC.Text);
                rk.SetValue("friendly", textBoxFriendly.Text);
                rk.SetValue("rsa", comboBoxRsa.Text);
                rk.SetValue("alg", comboBoxAlg.Text);
            }

            // This closes the modal dialog with OK even when the user cancelled the PFX save
            // dialog. In that case CertificateInfo is still null, so callers must check it.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Runs on every close path: Create, Cancel and the title-bar close button.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(@"Software\PDFSign\selfsigned"))
            {
                // The remember flag is stored on every close, including Cancel, so unticking it
                // and cancelling still stops the details from loading next time.
                rk.SetValue("remember", checkBoxRemember.Checked ? "yes" : "no");
            }

            // Raises the FormClosing event for any other subscribers after the flag is stored.
            base.OnFormClosing(e);
        }

        /// <summary>
        /// Called from every change handler. It recomputes the Create button state and the password
        /// controls from the current inputs.
        /// </summary>
        private void EnableControls()
        {
            // Starts true, and each failing check clears it, so Create is enabled only when all
            // checks pass.
            bool enabled = true;

            // A name of only spaces counts as empty, matching the trim applied later in the click
            // handler.
            if (textBoxName.Text.Trim().Length == 0)
                enabled = false;

            // The start must be strictly earlier than the end. Equal dates disable Create.
            if (dateTimePickerFrom.Value >= dateTimePickerTo.Value)
                enabled = false;

            // The password is required only for PFX output. A whitespace-only password counts as
            // empty, but the confirmation must match it exactly, spaces included.
            if (radioButtonPfx.Checked)
                if (textBoxPw.Text.Trim().Length == 0 || textBoxPw.Text != textBoxPwc.Text)
                        enabled = false;

            // The warning icons mirror the two password conditions above and are hidden in store
            // mode.
            pictureBoxPw.Visible = (radioButtonPfx.Checked && textBoxPw.Text.Trim().Length == 0);
            // For example, "abc" and "abc " differ, so this icon shows even though the trimmed
            // texts match.
            pictureBoxPwc.Visible = (radioButtonPfx.Checked && textBoxPw.Text != textBoxPwc.Text);

            // The chained assignment gives all four controls the same state as the PFX radio
            // button.
            labelPw.Enabled = labelPwc.Enabled = textBoxPw.Enabled = textBoxPwc.Enabled = radioButtonPfx.Checked;

            buttonCreate.Enabled = enabled;
        }

        /// <summary>
        /// Replaces each character Windows forbids in file names with '_', for use as the suggested
        /// PFX name. For example "A/B:C" becomes "A_B_C".
        /// </summary>
        private string TrimNA(string name)
        {
            // Holds the nine characters Windows forbids in file names.
            string chars = "\\/:*?\"<>|";

            foreach (char c in chars)
            {
                // Each pass returns a new string with one forbidden character replaced, so the
                // nine passes cover all of them.
                name = name.Replace(c, '_');
            }

            return name;
        }

        /// <summary>
        /// The root flag selects the machine's root store when installing. It does not affect the
        /// PFX path.
        /// </summary>
        private void CreateCert(bool root)
        {
            // The subject fields and options are copied onto this object before either save call.
            SelfSignedCertificate cert = new SelfSignedCertificate();

            cert.CN = textBoxName.Text;
            cert.O = textBoxOrg.Text;
            cert.OU = textBoxUnit.Text;
            cert.T = textBoxTitle.Text;
            cert.E = textBoxMail.Text;
            cert.C = comboBoxC.Text;
            cert.FriendlyName = textBoxFriendly.Text;

            // The picker values are passed unchanged, including their time-of-day part.
            cert.ValidFrom = dateTimePickerFrom.Value;
            cert.ValidTo = dateTimePickerTo.Value;

            // Anything other than "1024" gives a 2048-bit key.
            if (comboBoxRsa.Text == "1024")
                cert.KeySize = SignLib.Certificates.KeySize.KeySize1024Bit;
            else
                cert.KeySize = SignLib.Certificates.KeySize.KeySize2048Bit;

            // Any text other than the first two names selects SHA512WithRSA.
            if (comboBoxAlg.Text == "SHA1WithRSA")
                cert.Algorithm = SignLib.Certificates.SignatureAlgorithm.SHA1WithRSA;
            else if (comboBoxAlg.Text == "SHA256WithRSA")
                cert.Algorithm = SignLib.Certificates.SignatureAlgorithm.SHA256WithRSA;
            else
                cert.Algorithm = SignLib.Certificates.SignatureAlgorithm.SHA512WithRSA;

            // Store mode installs the certificate. Otherwise it is saved as a password-protected
            // PFX file.
            if (radioButtonMs.Checked)
            {
                try
                {
                    // A failure here happens before certificateInfo is assigned, so the property
                    // stays null.
                    cert.SaveInStore(root);
                }
                catch (Exception x)
                {
                    // Only the inner message is kept, and the exception propagates out of the
                    // click handler.
                    throw new Exception("Cannot install certificate: " + x.Message);
                }

                // The store recorded here follows the same root flag passed to SaveInStore.
                certificateInfo = new CertificateSettings((root) ? CertificateSettings.CertificateStore.root : CertificateSettings.CertificateStore.currentUser, 
                    cert.CN, "", "", dateTimePickerFrom.Value, dateTimePickerTo.Value);
                if (root)
                    certificateInfo.Store = CertificateSettings.CertificateStore.root;

                // The created certificate's settings are saved under a separate key from the form
                // details.
                using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(@"Software\PDFSign\certificate"))
                {
                    certificateInfo.SaveToRegistry(rk);
                }
            }
            else
            {
                // Only reached in PFX mode, where EnableControls has already required a non-blank,
                // confirmed password.
                SaveFileDialog dlg = new SaveFileDialog();

                dlg.AddExtension = true;
                dlg.Filter = "PFX certificates (*.pfx)|*.pfx";
                dlg.Title = "Save the PFX certificate";
                // The suggested name comes from the common name, for example "A/B" gives
                // "A_B.pfx". The name check keeps it from being blank.
                dlg.FileName = TrimNA(cert.CN) + ".pfx";

                // If the user cancels the save dialog, nothing is written and certificateInfo
                // stays null.
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        cert.SaveAsPfx(dlg.FileName, textBoxPw.Text);
                    }
                    catch (Exception x)
                    {
                        // Wrapped like the store case, with only the inner message kept.
                        throw new Exception("Cannot save certificate: " + x.Message);
                    }

                    // The settings record the chosen path and the password used to protect the
                    // file.
                    certificateInfo = new CertificateSettings(dlg.FileName, textBoxPw.Text);
                    using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(@"Software\PDFSign\certificate"))
                    {
                        certificateInfo.SaveToRegistry(rk);
                    }
                }
            }
        }

        /// <summary>
        /// The change handlers below all just rerun EnableControls, so the Create button state
        /// follows every edit.
        /// </summary>
        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void dateTimePickerFrom_ValueChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void dateTimePickerTo_ValueChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void radioButtonMs_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Wired to radioButtonPfx's CheckedChanged. Switching modes raises CheckedChanged on both
        /// radio buttons, so EnableControls runs twice with the same result.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void textBoxPw_TextChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void textBoxPwc_TextChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            // The base Form disposal also disposes the child controls created in
            // InitializeComponent.
            base.Dispose( disposing );
        }

                #region Windows Form Designer генерируемый код

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateSelfSignedCert));
            this.radioButtonMs = new System.Windows.Forms.RadioButton();
            this.radioButtonPfx = new System.Windows.Forms.RadioButton();
            this.comboBoxC = new System.Windows.Forms.ComboBox();
            this.textBoxMail = new System.Windows.Forms.TextBox();
            this.textBoxTitle = new System.Windows.Forms.TextBox();
            this.textBoxUnit = new System.Windows.Forms.TextBox();
            this.textBoxOrg = new System.Windows.Forms.TextBox();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxFriendly = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.dateTimePickerFrom = new System.Windows.Forms.DateTimePicker();
            this.label11 = new System.Windows.Forms.Label();
            this.dateTimePickerTo = new System.Windows.Forms.DateTimePicker();
            this.label12 = new System.Windows.Forms.Label();
            this.comboBoxRsa = new System.Windows.Forms.ComboBox();
            this.comboBoxAlg = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.buttonCreate = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.label14 = new System.Windows.Forms.Label();
            this.labelPw = new System.Windows.Forms.Label();
            this.textBoxPw = new System.Windows.Forms.TextBox();
            this.textBoxPwc = new System.Windows.Forms.TextBox();
            this.labelPwc = new System.Windows.Forms.Label();
            this.pictureBoxPw = new System.Windows.Forms.PictureBox();
            this.pictureBoxPwc = new System.Windows.Forms.PictureBox();
            this.checkBoxRemember = new System.Windows.Forms.CheckBox();
            this.checkBoxRoot = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPw)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPwc)).BeginInit();
            this.SuspendLayout();
            // 
            // radioButtonMs
            // 
            resources.ApplyResources(this.radioButtonMs, "radioButtonMs");
            this.radioButtonMs.Name = "radioButtonMs";
            this.radioButtonMs.TabStop = true;
            this.radioButtonMs.UseVisualStyleBackColor = true;
            this.radioButtonMs.CheckedChanged += new System.EventHandler(this.radioButtonMs_CheckedChanged);
            // 
            // radioButtonPfx
            // 
            resources.ApplyResources(this.radioButtonPfx, "radioButtonPfx");
            this.radioButtonPfx.Name = "radioButtonPfx";
            this.radioButtonPfx.TabStop = true;
            this.radioButtonPfx.UseVisualStyleBackColor = true;
            this.radioButtonPfx.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // comboBoxC
            // 
            resources.ApplyResources(this.comboBoxC, "comboBoxC");
            this.comboBoxC.FormattingEnabled = true;
            this.comboBoxC.Items.AddRange(new object[] {
            resources.GetString("comboBoxC.Items"),
            resources.GetString("comboBoxC.Items1"),
            resources.GetString("comboBoxC.Items2"),
            resources.GetString("comboBoxC.Items3"),
            resources.GetString("comboBoxC.Items4"),
            resources.GetString("comboBoxC.Items5"),
            resources.GetString("comboBoxC.Items6"),
            resources.GetString("comboBoxC.Items7"),
            resources.GetString("comboBoxC.Items8"),
            resources.GetString("comboBoxC.Items9"),
            resources.GetString("comboBoxC.Items10"),
            resources.GetString("comboBoxC.Items11"),
            resources.GetString("comboBoxC.Items12"),
            resources.GetString("comboBoxC.Items13"),
            resources.GetString("comboBoxC.Items14"),
            resources.GetString("comboBoxC.Items15"),
            resources.GetString("comboBoxC.Items16"),
            resources.GetString("comboBoxC.Items17"),
            resources.GetString("comboBoxC.Items18"),
            resources.GetString("comboBoxC.Items19"),
            resources.GetString("comboBoxC.Items20"),
            resources.GetString("comboBoxC.Items21"),
            resources.GetString("comboBoxC.Items22"),
            resources.GetString("comboBoxC.Items23"),
            resources.GetString("comboBoxC.Items24"),
            resources.GetString("comboBoxC.Items25"),
            resources.GetString("comboBoxC.Items26"),
            resources.GetString("comboBoxC.Items27"),
            resources.GetString("comboBoxC.Items28"),
            resources.GetString("comboBoxC.Items29"),
            resources.GetString("comboBoxC.Items30"),
            resources.GetString("comboBoxC.Items31"),
            resources.GetString("comboBoxC.Items32"),
            resources.GetString("comboBoxC.Items33"),
            resources.GetString("comboBoxC.Items34"),
            resources.GetString("comboBoxC.Items35"),
            resources.GetString("comboBoxC.Items36"),
            resources.GetString("comboBoxC.Items37"),
            resources.GetString("comboBoxC.Items38"),
            resources.GetString("comboBoxC.Items39"),
            resources.GetString("comboBoxC.Items40"),
            resources.GetString("comboBoxC.Items41"),
            resources.GetString("comboBoxC.Items42"),
            resources.GetString("comboBoxC.Items43"),
            resources.GetString("comboBoxC.Items44"),
            resources.GetString("comboBoxC.Items45"),
            resources.GetString("comboBoxC.Items46"),
            resources.GetString("comboBoxC.Items47"),
            resources.GetString("comboBoxC.Items48"),
            resources.GetString("comboBoxC.Items49"),
            resources.GetString("comboBoxC.Items50"),
            resources.GetString("comboBoxC.Items51"),
            resources.GetString("comboBoxC.Items52"),
            resources.GetString("comboBoxC.Items53"),
            resources.GetString("comboBoxC.Items54"),
            resources.GetString("comboBoxC.Items55"),
            resources.GetString("comboBoxC.Items56"),
            resources.GetString("comboBoxC.Items57"),
            resources.GetString("comboBoxC.Items58"),
            resources.GetString("comboBoxC.Items59"),
            resources.GetString("comboBoxC.Items60"),
            resources.GetString("comboBoxC.Items61"),
            resources.GetString("comboBoxC.Items62"),
            resources.GetString("comboBoxC.Items63"),
            resources.GetString("comboBoxC.Items64"),
            resources.GetString("comboBoxC.Items65"),
            resources.GetString("comboBoxC.Items66"),
            resources.GetString("comboBoxC.Items67"),
            resources.GetString("comboBoxC.Items68"),
            resources.GetString("comboBoxC.Items69"),
            resources.GetString("comboBoxC.Items70"),
            resources.GetString("comboBoxC.Items71"),
            resources.GetString("comboBoxC.Items72"),
            resources.GetString("comboBoxC.Items73"),
            resources.GetString("comboBoxC.Items74"),
            resources.GetString("comboBoxC.Items75"),
            resources.GetString("comboBoxC.Items76"),
            resources.GetString("comboBoxC.Items77"),
            resources.GetString("comboBoxC.Items78"),
            resources.GetString("comboBoxC.Items79"),
            resources.GetString("comboBoxC.Items80"),
            resources.GetString("comboBoxC.Items81"),
            resources.GetString("comboBoxC.Items82"),
            resources.GetString("comboBoxC.Items83"),
            resources.GetString("comboBoxC.Items84"),
            resources.GetString("comboBoxC.Items85"),
            resources.GetString("comboBoxC.Items86"),
            resources.GetString("comboBoxC.Items87"),
            resources.GetString("comboBoxC.Items88"),
            resources.GetString("comboBoxC.Items89"),
            resources.GetString("comboBoxC.Items90"),
            resources.GetString("comboBoxC.Items91"),
            resources.GetString("comboBoxC.Items92"),
            resources.GetString("comboBoxC.Items93"),
            resources.GetString("comboBoxC.Items94"),
            resources.GetString("comboBoxC.Items95"),
            resources.GetString("comboBoxC.Items96"),
            resources.GetString("comboBoxC.Items97"),
            resources.GetString("comboBoxC.Items98"),
            resources.GetString("comboBoxC.Items99"),
            resources.GetString("comboBoxC.Items100"),
            resources.GetString("comboBoxC.Items101"),
            resources.GetString("comboBoxC.Items102"),
            resources.GetString("comboBoxC.Items103"),
            resources.GetString("comboBoxC.Items104"),
            resources.GetString("comboBoxC.Items105"),
            resources.GetString("comboBoxC.Items106"),
            resources.GetString("comboBoxC.Items107"),
            resources.GetString("comboBoxC.Items108"),
            resources.GetString("comboBoxC.Items109"),
            resources.GetString("comboBoxC.Items110"),
            resources.GetString("comboBoxC.Items111"),
            resources.GetString("comboBoxC.Items112"),
            resources.GetString("comboBoxC.Items113"),
            resources.GetString("comboBoxC.Items114"),
            resources.GetString("comboBoxC.Items115"),
            resources.GetString("comboBoxC.Items116"),
            resources.GetString("comboBoxC.Items117"),
            resources.GetString("comboBoxC.Items118"),
            resources.GetString("comboBoxC.Items119"),
            resources.GetString("comboBoxC.Items120"),
            resources.GetString("comboBoxC.Items121"),
            resources.GetString("comboBoxC.Items122"),
            resources.GetString("comboBoxC.Items123"),
            resources.GetString("comboBoxC.Items124"),
            resources.GetString("comboBoxC.Items125"),
            resources.GetString("comboBoxC.Items126"),
            resources.GetString("comboBoxC.Items127"),
            resources.GetString("comboBoxC.Items128"),
            resources.GetString("comboBoxC.Items129"),
            resources.GetString("comboBoxC.Items130"),
            resources.GetString("comboBoxC.Items131"),
            resources.GetString("comboBoxC.Items132"),
            resources.GetString("comboBoxC.Items133"),
            resources.GetString("comboBoxC.Items134"),
            resources.GetString("comboBoxC.Items135"),
            resources.GetString("comboBoxC.Items136"),
            resources.GetString("comboBoxC.Items137"),
            resources.GetString("comboBoxC.Items138"),
            resources.GetString("comboBoxC.Items139"),
            resources.GetString("comboBoxC.Items140"),
            resources.GetString("comboBoxC.Items141"),
            resources.GetString("comboBoxC.Items142"),
            resources.GetString("comboBoxC.Items143"),
            resources.GetString("comboBoxC.Items144"),
            resources.GetString("comboBoxC.Items145"),
            resources.GetString("comboBoxC.Items146"),
            resources.GetString("comboBoxC.Items147"),
            resources.GetString("comboBoxC.Items148"),
            resources.GetString("comboBoxC.Items149"),
            resources.GetString("comboBoxC.Items150"),
            resources.GetString("comboBoxC.Items151"),
            resources.GetString("comboBoxC.Items152"),
            resources.GetString("comboBoxC.Items153"),
            resources.GetString("comboBoxC.Items154"),
            resources.GetString("comboBoxC.Items155"),
            resources.GetString("comboBoxC.Items156"),
            resources.GetString("comboBoxC.Items157"),
            resources.GetString("comboBoxC.Items158"),
            resources.GetString("comboBoxC.Items159"),
            resources.GetString("comboBoxC.Items160"),
            resources.GetString("comboBoxC.Items161"),
            resources.GetString("comboBoxC.Items162"),
            resources.GetString("comboBoxC.Items163"),
            resources.GetString("comboBoxC.Items164"),
            resources.GetString("comboBoxC.Items165"),
            resources.GetString("comboBoxC.Items166"),
            resources.GetString("comboBoxC.Items167"),
            resources.GetString("comboBoxC.Items168"),
            resources.GetString("comboBoxC.Items169"),
            resources.GetString("comboBoxC.Items170"),
            resources.GetString("comboBoxC.Items171"),
            resources.GetString("comboBoxC.Items172"),
            resources.GetString("comboBoxC.Items173"),
            resources.GetString("comboBoxC.Items174"),
            resources.GetString("comboBoxC.Items175"),
            resources.GetString("comboBoxC.Items176"),
            resources.GetString("comboBoxC.Items177"),
            resources.GetString("comboBoxC.Items178"),
            resources.GetString("comboBoxC.Items179"),
            resources.GetString("comboBoxC.Items180"),
            resources.GetString("comboBoxC.Items181"),
            resources.GetString("comboBoxC.Items182"),
            resources.GetString("comboBoxC.Items183"),
            resources.GetString("comboBoxC.Items184"),
            resources.GetString("comboBoxC.Items185"),
            resources.GetString("comboBoxC.Items186"),
            resources.GetString("comboBoxC.Items187"),
            resources.GetString("comboBoxC.Items188"),
            resources.GetString("comboBoxC.Items189"),
            resources.GetString("comboBoxC.Items190"),
            resources.GetString("comboBoxC.Items191"),
            resources.GetString("comboBoxC.Items192"),
            resources.GetString("comboBoxC.Items193"),
            resources.GetString("comboBoxC.Items194"),
            resources.GetString("comboBoxC.Items195"),
            resources.GetString("comboBoxC.Items196"),
            resources.GetString("comboBoxC.Items197"),
            resources.GetString("comboBoxC.Items198"),
            resources.GetString("comboBoxC.Items199"),
            resources.GetString("comboBoxC.Items200"),
            resources.GetString("comboBoxC.Items201"),
            resources.GetString("comboBoxC.Items202"),
            resources.GetString("comboBoxC.Items203"),
            resources.GetString("comboBoxC.Items204"),
            resources.GetString("comboBoxC.Items205"),
            resources.GetString("comboBoxC.Items206"),
            resources.GetString("comboBoxC.Items207"),
            resources.GetString("comboBoxC.Items208"),
            resources.GetString("comboBoxC.Items209"),
            resources.GetString("comboBoxC.Items210"),
            resources.GetString("comboBoxC.Items211"),
            resources.GetString("comboBoxC.Items212"),
            resources.GetString("comboBoxC.Items213"),
            resources.GetString("comboBoxC.Items214"),
            resources.GetString("comboBoxC.Items215"),
            resources.GetString("comboBoxC.Items216"),
            resources.GetString("comboBoxC.Items217"),
            resources.GetString("comboBoxC.Items218"),
            resources.GetString("comboBoxC.Items219"),
            resources.GetString("comboBoxC.Items220"),
            resources.GetString("comboBoxC.Items221"),
            resources.GetString("comboBoxC.Items222"),
            resources.GetString("comboBoxC.Items223"),
            resources.GetString("comboBoxC.Items224"),
            resources.GetString("comboBoxC.Items225"),
            resources.GetString("comboBoxC.Items226"),
            resources.GetString("comboBoxC.Items227"),
            resources.GetString("comboBoxC.Items228"),
            resources.GetString("comboBoxC.Items229"),
            resources.GetString("comboBoxC.Items230"),
            resources.GetString("comboBoxC.Items231"),
            resources.GetString("comboBoxC.Items232"),
            resources.GetString("comboBoxC.Items233"),
            resources.GetString("comboBoxC.Items234"),
            resources.GetString("comboBoxC.Items235"),
            resources.GetString("comboBoxC.Items236"),
            resources.GetString("comboBoxC.Items237"),
            resources.GetString("comboBoxC.Items238"),
            resources.GetString("comboBoxC.Items239"),
            resources.GetString("comboBoxC.Items240"),
            resources.GetString("comboBoxC.Items241"),
            resources.GetString("comboBoxC.Items242"),
            resources.GetString("comboBoxC.Items243"),
            resources.GetString("comboBoxC.Items244"),
            resources.GetString("comboBoxC.Items245"),
            resources.GetString("comboBoxC.Items246"),
            resources.GetString("comboBoxC.Items247"),
            resources.GetString("comboBoxC.Items248")});
            this.comboBoxC.Name = "comboBoxC";
            // 
            // textBoxMail
            // 
            resources.ApplyResources(this.textBoxMail, "textBoxMail");
            this.textBoxMail.Name = "textBoxMail";
            // 
            // textBoxTitle
            // 
            resources.ApplyResources(this.textBoxTitle, "textBoxTitle");
            this.textBoxTitle.Name = "textBoxTitle";
            // 
            // textBoxUnit
            // 
            resources.ApplyResources(this.textBoxUnit, "textBoxUnit");
            this.textBoxUnit.Name = "textBoxUnit";
            // 
            // textBoxOrg
            // 
            resources.ApplyResources(this.textBoxOrg, "textBoxOrg");
            this.textBoxOrg.Name = "textBoxOrg";
            // 
            // textBoxName
            // 
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // textBoxFriendly
            // 
            resources.ApplyResources(this.textBoxFriendly, "textBoxFriendly");
            this.textBoxFriendly.Name = "textBoxFriendly";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // dateTimePickerFrom
            // 
            resources.ApplyResources(this.dateTimePickerFrom, "dateTimePickerFrom");
            this.dateTimePickerFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerFrom.Name = "dateTimePickerFrom";
            this.dateTimePickerFrom.ValueChanged += new System.EventHandler(this.dateTimePickerFrom_ValueChanged);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // dateTimePickerTo
            // 
            resources.ApplyResources(this.dateTimePickerTo, "dateTimePickerTo");
            this.dateTimePickerTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerTo.Name = "dateTimePickerTo";
            this.dateTimePickerTo.ValueChanged += new System.EventHandler(this.dateTimePickerTo_ValueChanged);
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // comboBoxRsa
            // 
            resources.ApplyResources(this.comboBoxRsa, "comboBoxRsa");
            this.comboBoxRsa.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRsa.FormattingEnabled = true;
            this.comboBoxRsa.Items.AddRange(new object[] {
            resources.GetString("comboBoxRsa.Items"),
            resources.GetString("comboBoxRsa.Items1")});
            this.comboBoxRsa.Name = "comboBoxRsa";
            // 
            // comboBoxAlg
            // 
            resources.ApplyResources(this.comboBoxAlg, "comboBoxAlg");
            this.comboBoxAlg.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAlg.FormattingEnabled = true;
            this.comboBoxAlg.Items.AddRange(new object[] {
            resources.GetString("comboBoxAlg.Items"),
            resources.GetString("comboBoxAlg.Items1"),
            resources.GetString("comboBoxAlg.Items2")});
            this.comboBoxAlg.Name = "comboBoxAlg";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // buttonCreate
            // 
            resources.ApplyResources(this.buttonCreate, "buttonCreate");
            this.buttonCreate.Name = "buttonCreate";
            this.buttonCreate.UseVisualStyleBackColor = true;
            this.buttonCreate.Click += new System.EventHandler(this.buttonCreate_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // labelPw
            // 
            resources.ApplyResources(this.labelPw, "labelPw");
            this.labelPw.Name = "labelPw";
            // 
            // textBoxPw
            // 
            resources.ApplyResources(this.textBoxPw, "textBoxPw");
            this.textBoxPw.Name = "textBoxPw";
            this.textBoxPw.UseSystemPasswordChar = true;
            this.textBoxPw.TextChanged += new System.EventHandler(this.textBoxPw_TextChanged);
            // 
            // textBoxPwc
            // 
            resources.ApplyResources(this.textBoxPwc, "textBoxPwc");
            this.textBoxPwc.Name = "textBoxPwc";
            this.textBoxPwc.UseSystemPasswordChar = true;
            this.textBoxPwc.TextChanged += new System.EventHandler(this.textBoxPwc_TextChanged);
            // 
            // labelPwc
            // 
            resources.ApplyResources(this.labelPwc, "labelPwc");
            this.labelPwc.Name = "labelPwc";
            // 
            // pictureBoxPw
            // 
            resources.ApplyResources(this.pictureBoxPw, "pictureBoxPw");
            this.pictureBoxPw.Name = "pictureBoxPw";
            this.pictureBoxPw.TabStop = false;
            // 
            // pictureBoxPwc
            // 
            resources.ApplyResources(this.pictureBoxPwc, "pictureBoxPwc");
            this.pictureBoxPwc.Name = "pictureBoxPwc";
            this.pictureBoxPwc.TabStop = false;
            // 
            // checkBoxRemember
            // 
            resources.ApplyResources(this.checkBoxRemember, "checkBoxRemember");
            this.checkBoxRemember.Name = "checkBoxRemember";
            this.checkBoxRemember.UseVisualStyleBackColor = true;
            // 
            // checkBoxRoot
            // 
            resources.ApplyResources(this.checkBoxRoot, "checkBoxLm");
            this.checkBoxRoot.Name = "checkBoxLm";
            this.checkBoxRoot.UseVisualStyleBackColor = true;
            // 
            // CreateSelfSignedCert
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBoxRoot);
            this.Controls.Add(this.checkBoxRemember);
            this.Controls.Add(this.comboBoxC);
            this.Controls.Add(this.pictureBoxPwc);
            this.Controls.Add(this.textBoxMail);
            this.Controls.Add(this.pictureBoxPw);
            this.Controls.Add(this.textBoxTitle);
            this.Controls.Add(this.textBoxPwc);
            this.Controls.Add(this.textBoxUnit);
            this.Controls.Add(this.labelPwc);
            this.Controls.Add(this.textBoxOrg);
            this.Controls.Add(this.textBoxPw);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.labelPw);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.buttonCreate);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comboBoxAlg);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.comboBoxRsa);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.dateTimePickerTo);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.dateTimePickerFrom);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.textBoxFriendly);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.radioButtonPfx);
            this.Controls.Add(this.radioButtonMs);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateSelfSignedCert";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPw)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPwc)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
                #endregion
    }

}
