/*
 * Dialog where the user names an attachment, picks an action profile and a stationery, and edits
 * that stationery's settings, with every read and change going through the renteBexRemoteServer
 * created in the constructor. OnLoad fills both drop-down lists from the server and preselects the
 * server's current entries. Choosing a stationery loads its preview and settings into the group
 * box, and Save writes them back. The Select, Configure, Load and Save buttons act on the server
 * at once, whether the dialog later ends with OK or Cancel. Only OK's validated result and the two
 * public properties report back to the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using renteBex.Interface;

namespace SampleStationeryPlugin
{
    public partial class OptionsDialogForm : Form
    {
        renteBexRemoteServer remoteServer;
        internal string currentSationery = "";

        public OptionsDialogForm()
        {
            this.InitializeComponent();

            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;

            // With None, OK does not close the form by itself; btnOK_Click sets DialogResult.OK
            // only after its check passes.
            this.btnOK.DialogResult = DialogResult.None;

            remoteServer = new renteBexRemoteServer();
            // While Reg keeps its non-empty default names, this returns at once; otherwise it
            // takes them from the entry assembly.
            Reg.Initialize();
        }

        protected override void OnLoad(EventArgs e)
        {
            
            base.OnLoad(e);
            string[] sts = remoteServer.EnumStationeries();
            var currentStat = remoteServer.GetSelectedStationery();
            cmbStat.Items.AddRange(sts);
            // FindStringExact gives -1 when the server's current stationery is not listed, which
            // leaves nothing selected; a valid index raises SelectedIndexChanged, so the preview
            // and settings load here.
            var idx = cmbStat.FindStringExact(currentStat);
            cmbStat.SelectedIndex = idx;

            var actionProfiles = remoteServer.GetActionProfiles();
            var currentAP = remoteServer.GetCurrentActionProfile();
            cmbActionProfiles.Items.AddRange(actionProfiles);
            cmbActionProfiles.SelectedIndex = cmbActionProfiles.FindStringExact(currentAP);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // A name is required only when the ask-options box is unchecked, and a name of spaces
            // counts as empty.
            if (string.IsNullOrEmpty( this.txtAttachmentName.Text.Trim()) && !this.AskOptions)
            {
                MessageBox.Show("Please type in a name of the attachment!", "renteBex Options Plugin");
                return;
            }

            this.DialogResult = DialogResult.OK;
        }

        [System.ComponentModel.DesignerSerializationVisibility(
                              System.ComponentModel.DesignerSerializationVisibility.Hidden),
                              System.ComponentModel.Browsable(false)]
        public string AttachmentName
        {
            get {return this.txtAttachmentName.Text.Trim(); }
            set {this.txtAttachmentName.Text = value; }
        }

        [System.ComponentModel.DesignerSerializationVisibility(
                              System.ComponentModel.DesignerSerializationVisibility.Hidden),
                              System.ComponentModel.Browsable(false)]
        public bool AskOptions
        {
            get { return chkShowOptions.Checked; }
            set { chkShowOptions.Checked = value; }
        }

        private void btnSetStat_Click(object sender, EventArgs e)
        {
            remoteServer.SelectStationery(cmbStat.Text);
        }

        private void cmbStat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Configure is offered only for entries whose text starts with "Plugin:".
            btnConfigureStat.Enabled = cmbStat.Text.StartsWith("Plugin:");

            previewControl1.OpenDocument(remoteServer.GetStationeryPath(cmbStat.Text));

            // The settings group stays disabled while no stationery is selected.
            grpStatSettings.Enabled = cmbStat.Text != "";
            var rptLastN = remoteServer.GetStationeryRepeatLastPages(cmbStat.Text);
            chkRepeatLastNPages.Checked = rptLastN > 0;
            // The spinner's Minimum is 1, so values of 0 or less become 1 with the box unchecked;
            // for example 3 gives checked and 3, while -1 gives unchecked and 1.
            updRepeatLastNPages.Value = rptLastN > 0 ? rptLastN : 1;
            chkOverlay.Checked = remoteServer.GetStationeryIsOverlay(cmbStat.Text);
            chkDoNotApplyDifferentOrient.Checked = remoteServer.GetStationeryDoNotApplyDiffOrientation(cmbStat.Text);
            txtSkipPageRange.Text = remoteServer.GetStationerySkipPageRange(cmbStat.Text);
        }

        private void btnLoadActionsFromXML_Click(object sender, EventArgs e)
        {
            try
            {
                string fName = "";
                using (OpenFileDialog dlg = new OpenFileDialog())
                {
                    dlg.Filter = "XML|*.xml";
                    dlg.Multiselect = false;
                    dlg.CheckFileExists = true;

                    if (dlg.ShowDialog() != DialogResult.OK)
                        return;

                    // Multiselect is off, so FileNames holds just the chosen file.
                    fName = dlg.FileNames[0];
                    if (string.IsNullOrEmpty(fName))
                        return;
                }

                var doc = new System.Xml.XmlDocument();
                // With no resolver, Load does not fetch external resources the file refers to.
                doc.XmlResolver = null;
                doc.Load(fName);
                
                // Only the root element's markup is sent; a false reply is turned into an
                // exception so it shows the same message as read or parse errors.
                if (!remoteServer.LoadActionsFromXML(doc.DocumentElement.OuterXml))
                    throw new Exception();
            }
            catch
            {
                MessageBox.Show("Failed to load actions!");
            }
        }

        private void btnSelectActionProfile_Click(object sender, EventArgs e)
        {
            remoteServer.SetCurrentActionProfile(cmbActionProfiles.Text);
        }

        private void btnConfigureStat_Click(object sender, EventArgs e)
        {
            remoteServer.SelectStationery(cmbStat.Text);
            remoteServer.ConfigureStationeryPlugin();
            // Clearing the items also clears the selection. Each entry starting with "Plugin:" is
            // selected as it is added, so the last such entry ends up selected, and its
            // SelectedIndexChanged refreshes the preview and settings.
            cmbStat.Items.Clear();
            foreach (var item in remoteServer.EnumStationeries())
            {
                var idx = cmbStat.Items.Add(item);
                if (item.StartsWith("Plugin:"))
                    cmbStat.SelectedIndex = idx;
            }
        }

        private void btnSaveStatSettings_Click(object sender, EventArgs e)
        {
            var stat = cmbStat.Text;
            // An unchecked repeat box is saved as -1; otherwise the spinner value is saved, e.g.
            // 2.
            remoteServer.SetStationeryRepeatLastPages(stat, this.chkRepeatLastNPages.Checked ? (int)updRepeatLastNPages.Value : -1);
            remoteServer.SetStationeryIsOverlay(stat, this.chkOverlay.Checked);
            remoteServer.SetStationeryDoNotApplyDiffOrientation(stat, this.chkDoNotApplyDifferentOrient.Checked);
            remoteServer.SetStationerySkipPageRange(stat, this.txtSkipPageRange.Text);
        }
    }
}
