using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;

namespace PDFSign
{
    /// <summary>
    /// The signing settings panel: a profile bar over a grid that edits the PDFSign object, with
    /// the certificate, self-signed certificate and signature position dialogs.
    /// </summary>
    public class PDFSignUI : UserControl
    {
        private readonly ToolStrip toolStrip = new ToolStrip();
        private readonly ToolStripComboBox comboProfiles = new ToolStripComboBox();
        private readonly ToolStripButton buttonSave;
        private readonly ToolStripButton buttonDelete;
        private readonly ToolStripButton buttonSelfSigned;
        private readonly ToolStripButton buttonAbout;
        private readonly PropertyGrid grid = new PropertyGrid();
        private PDFSign pdfSign = new PDFSign();
        private PDFSign described = null;
        private bool runtimeVisible = false;
        private bool showProfiles = true;
        private bool showCreateSelfSigned = true;
        private bool aboutVisible = true;

        static PDFSignUI()
        {
            // The settings objects open as branches of the grid.
            foreach (Type t in new[] { typeof(AppearanceSettings), typeof(CertificateSettings), typeof(SecuritySettings), typeof(TimeStampSettings), typeof(SearchSettings) })
                TypeDescriptor.AddAttributes(t, new TypeConverterAttribute(typeof(ExpandableObjectConverter)));
        }

        public PDFSignUI()
        {
            // A name typed into the box and saved makes a new profile.
            comboProfiles.SelectedIndexChanged += (o, e) => LoadSelection();
            buttonSave = new ToolStripButton("Save", null, (o, e) => SaveProfile(""));
            buttonDelete = new ToolStripButton("Delete", null, (o, e) => Run(DeleteProfile));
            ToolStripButton buttonCertificate = new ToolStripButton("Certificate...", null, (o, e) => Run(SelectCertificate));
            buttonSelfSigned = new ToolStripButton("Self-signed...", null, (o, e) => Run(CreateSelfSigned));
            ToolStripButton buttonPosition = new ToolStripButton("Position...", null, (o, e) => Run(ShowLayout));
            buttonAbout = new ToolStripButton("About", null, (o, e) => MessageBox.Show("PDFSign " + GetType().Assembly.GetName().Version, "PDFSign"));
            buttonAbout.Alignment = ToolStripItemAlignment.Right;
            toolStrip.Items.AddRange(new ToolStripItem[] { comboProfiles, buttonSave, buttonDelete, new ToolStripSeparator(),
                buttonCertificate, buttonSelfSigned, buttonPosition, buttonAbout });
            grid.Dock = DockStyle.Fill;
            grid.ToolbarVisible = false;
            Controls.Add(grid);
            Controls.Add(toolStrip);
            Size = new Size(420, 360);
            ToControls();
        }

        /// <summary>
        /// The settings the panel edits.
        /// </summary>
        public PDFSign PDFSign
        {
            get { return pdfSign; }
            set
            {
                pdfSign = value ?? new PDFSign();
                ToControls();
            }
        }

        /// <summary>
        /// The folder of the profiles; an empty value keeps the current one.
        /// </summary>
        public string ProfilesFolder
        {
            get { return global::PDFSign.PDFSign.ProfilesFolder; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                    global::PDFSign.PDFSign.ProfilesFolder = value;
            }
        }

        /// <summary>
        /// The name of the current profile. Setting it loads that profile.
        /// </summary>
        public string Selection
        {
            get { return comboProfiles.Text; }
            set
            {
                if (!comboProfiles.Items.Contains(value))
                    RefreshProfiles();
                comboProfiles.SelectedItem = value;
                LoadSelection();
            }
        }

        /// <summary>
        /// Remembers the current profile for the current user and selects it again next time.
        /// </summary>
        public bool CacheRegistry { get; set; } = false;

        public bool ShowProfiles { get { return showProfiles; } set { showProfiles = value; UpdateControls(); } }
        public bool ShowCreateSelfSigned { get { return showCreateSelfSigned; } set { showCreateSelfSigned = value; UpdateControls(); } }
        public bool AboutVisible { get { return aboutVisible; } set { aboutVisible = value; UpdateControls(); } }

        /// <summary>
        /// Whether the grid offers the output action (SignedAction, Suffix, OutputFolder).
        /// </summary>
        public bool ShowAction { get; set; } = true;
        public bool ShowAskPassword { get; set; } = true;
        public bool ShowAskSecurityProfile { get; set; } = true;

        /// <summary>
        /// This panel has no drop zone and no activation part; the flags stay for the callers
        /// that switch them off.
        /// </summary>
        public bool ShowDropZone { get; set; } = false;
        public bool ShowActivation { get; set; } = false;

        public ToolStripRenderMode RenderMode
        {
            get { return toolStrip.RenderMode; }
            set { toolStrip.RenderMode = value; }
        }

        /// <summary>
        /// Lets the position dialog offer the choice of placing the signature while signing.
        /// </summary>
        public void SetRuntimeVisible()
        {
            runtimeVisible = true;
        }

        /// <summary>
        /// Fills the profile list from the profiles folder and selects the current profile again,
        /// else the remembered one, else the first.
        /// </summary>
        public void RefreshProfiles()
        {
            string selection = Selection;
            if (selection.Length == 0 && CacheRegistry)
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\PDFSign"))
                    selection = key.GetValue("profile", "").ToString();
            comboProfiles.Items.Clear();
            comboProfiles.Items.AddRange(global::PDFSign.PDFSign.GetProfiles());
            comboProfiles.SelectedItem = comboProfiles.Items.Contains(selection) ? selection : comboProfiles.Items[0];
        }

        /// <summary>
        /// Saves the settings as the named profile; an empty name saves the current profile.
        /// </summary>
        public void SaveProfile(string name)
        {
            FromControls();
            if (string.IsNullOrEmpty(name))
                name = Selection;
            if (name.Length > 0)
                pdfSign.SaveProfile(name);
        }

        /// <summary>
        /// Shows the settings in the grid, without the parts the Show flags leave out.
        /// </summary>
        public void ToControls()
        {
            if (described != pdfSign)
                TypeDescriptor.AddProvider(new SettingsProvider(this, pdfSign), pdfSign);
            described = pdfSign;
            grid.SelectedObject = pdfSign;
            UpdateControls();
        }

        /// <summary>
        /// The grid edits the PDFSign object itself, so its values are there already.
        /// </summary>
        public void FromControls()
        {
        }

        public void UpdateControls()
        {
            comboProfiles.Visible = buttonSave.Visible = buttonDelete.Visible = ShowProfiles;
            buttonSelfSigned.Visible = ShowCreateSelfSigned;
            buttonAbout.Visible = AboutVisible;
            grid.Refresh();
        }

        protected override void OnLoad(EventArgs e)
        {
            if (ShowProfiles && comboProfiles.Items.Count == 0)
                RefreshProfiles();
            base.OnLoad(e);
        }

        private void LoadSelection()
        {
            string name = comboProfiles.SelectedItem as string;
            if (string.IsNullOrEmpty(name))
                return;
            pdfSign.LoadProfile(name);
            if (CacheRegistry)
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\PDFSign"))
                    key.SetValue("profile", name);
            ToControls();
        }

        private void DeleteProfile()
        {
            if (Selection.Length == 0)
                return;
            global::PDFSign.PDFSign.DeleteProfile(Selection);
            comboProfiles.Text = "";
            RefreshProfiles();
        }

        private void SelectCertificate()
        {
            CertificateSettings c = pdfSign.CertificateSettings;
            using (SelectCert dlg = new SelectCert(c.Location, c.Store, c.IssuerOrPath, c.Password, c.SN))
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    pdfSign.CertificateSettings = dlg.CertificateInfo;
            grid.Refresh();
        }

        private void CreateSelfSigned()
        {
            using (CreateSelfSignedCert dlg = new CreateSelfSignedCert())
                if (dlg.ShowDialog(this) == DialogResult.OK && dlg.CertificateInfo != null)
                    pdfSign.CertificateSettings = dlg.CertificateInfo;
            grid.Refresh();
        }

        /// <summary>
        /// Places the signature on a sample page. The viewer starts from the unmoved position and
        /// returns the whole offset, as at signing time.
        /// </summary>
        private void ShowLayout()
        {
            AppearanceSettings a = pdfSign.AppearanceSettings;
            PointF offset = a.Offset;
            a.Offset = PointF.Empty;
            using (LayoutViewer lv = new LayoutViewer(a.PagesToSign, offset, pdfSign.Prototype, pdfSign, "", a.PageLevel, a.CustomFirst))
            {
                lv.RuntimeVisible = runtimeVisible;
                lv.RuntimeEnabled = pdfSign.RuntimeEnabled;
                lv.PagesOffset = a.PagesOffset;
                if (lv.ShowDialog(this) == DialogResult.OK)
                {
                    offset = lv.GetOffset();
                    a.PagesToSign = lv.GetPages();
                    a.PageLevel = lv.GetPageLevel();
                    a.PagesOffset = lv.PagesOffset;
                    pdfSign.Prototype = lv.Prototype;
                    pdfSign.RuntimeEnabled = lv.RuntimeEnabled;
                }
            }
            a.Offset = offset;
            grid.Refresh();
        }

        private void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "PDFSign");
            }
        }

        private bool Shows(string property)
        {
            if (property == "SignedAction" || property == "Suffix" || property == "OutputFolder")
                return ShowAction;
            if (property == "AskPassword" || property == "AskMasterPassword" || property == "Password")
                return ShowAskPassword;
            if (property == "AskSecurityProfile")
                return ShowAskSecurityProfile;
            return true;
        }

        /// <summary>
        /// Describes the edited PDFSign object to the grid without the properties the panel hides.
        /// </summary>
        private class SettingsProvider : TypeDescriptionProvider
        {
            private readonly PDFSignUI ui;

            public SettingsProvider(PDFSignUI ui, PDFSign pdfSign) : base(TypeDescriptor.GetProvider(pdfSign))
            {
                this.ui = ui;
            }

            public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
            {
                return new SettingsView(ui, base.GetTypeDescriptor(objectType, instance));
            }
        }

        private class SettingsView : CustomTypeDescriptor
        {
            private readonly PDFSignUI ui;

            public SettingsView(PDFSignUI ui, ICustomTypeDescriptor parent) : base(parent)
            {
                this.ui = ui;
            }

            public override PropertyDescriptorCollection GetProperties()
            {
                return GetProperties(null);
            }

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                return new PropertyDescriptorCollection(base.GetProperties(attributes).Cast<PropertyDescriptor>()
                    .Where(p => ui.Shows(p.Name)).ToArray());
            }
        }
    }
}
