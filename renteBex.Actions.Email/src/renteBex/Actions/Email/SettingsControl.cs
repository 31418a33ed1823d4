/*
 * A user control that edits one email action: recipients, read receipt, subject, body, encoding,
 * attachments and the sending engine with its SMTP or Notes settings. Most public properties read
 * and write the child controls directly, so values exist only while the control lives. Load/Save
 * methods move recipient and attachment collections in and out of the text boxes and grid, and
 * NotifySave validates the address fields and returns false at the first bad one. Changing the
 * engine combo shows or hides the SMTP fields, the test group and the Notes sub-control, and can
 * force plain text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using renteBex.Actions.Email.Properties;
using NETCommon;
using NETCommon.DataAccessLayer;
using NETCommon.UI.Utils;
using Attachment = renteBex.Actions.Email.Attachment;
using System.Net.Mail;
using System.Net;

namespace renteBex.Actions.Email
{
    internal partial class SettingsControl : UserControl
    {
        /// <summary>
        /// Created in the constructor and placed on tab page 5 at the SMTP server's height;
        /// cmbEmail_SelectedIndexChanged shows it only while the Notes engine is selected.
        /// </summary>
        public NotesSettingsControl NotesSettingsControl { get; private set; }

        public SettingsControl()
        {
            InitializeComponent();
            radioPlainText.Checked = true; radioHtml.Checked = false;
            MessageText = SignatureText = "";
            MessageHtml = SignatureHtml = "";
            SignatureEnabled = false;

            // Must exist before cmbEmail.SelectedIndex is set below, because that raises
            // cmbEmail_SelectedIndexChanged, which sets NotesSettingsControl.Visible.
            NotesSettingsControl = new NotesSettingsControl();

            // Width leaves a 7-pixel margin on each side (a 400-pixel tab gives 386) and height
            // runs from the server box's top to 25 pixels above the tab's bottom.
            int p = 7;
            NotesSettingsControl.Location = new Point(p, txtServer.Location.Y);
            NotesSettingsControl.Size = new Size((tabPage5.Width - 2*p), (tabPage5.Height - txtServer.Location.Y - 25));
            NotesSettingsControl.Anchor =AnchorStyles.Left |AnchorStyles.Right |AnchorStyles.Top;
            this.tabPage5.Controls.Add(NotesSettingsControl);

            this.cmbEncoding.SelectedIndex = 1;
            this.cmbEmail.SelectedIndex = 2;

            // The handlers are run directly with null arguments so enabled and visible states are
            // synced even when the assignments above raise no change event.
            chkSignature_CheckedChanged(null, null);
            cmbEmail_SelectedIndexChanged(null, null);
            chkReadRecipient_CheckedChanged(null, null);
            // Plain text is the default, so embedding images starts disabled;
            // radioHtml_CheckedChanged re-enables it.
            this.chkEmbedImages.Enabled = false;
        }
        #region --- Public properties ---
        /// <summary>
        /// Casts the combo index, so EmailEngineType values must match the order of cmbEmail's
        /// items; with no selection the cast yields -1.
        /// </summary>
        public EmailEngineType EngineType
        {
            get { return (EmailEngineType)this.cmbEmail.SelectedIndex; }
            set { this.cmbEmail.SelectedIndex = (int)value; }
        }
        public string SmtpServer
        { get { return txtServer.Text; } set { txtServer.Text = value; } }

        /// <summary>
        /// Falls back to 25 when the trimmed text is not an integer: " 587 " gives 587, "abc" or ""
        /// gives 25.
        /// </summary>
        public int SmtpPort
        { get { int p; if (int.TryParse(txtPort.Text.Trim(), out p)) { return p; } else return 25; }
            set { { txtPort.Text = value.ToString(); } }
        }

        public string SmtpUser
        { get { return txtUserName.Text; } set { txtUserName.Text = value; } }

        public string SmtpPassword
        {  get { return txtPassword.Text; }   set { txtPassword.Text = value; } }

        public string SmtpSender
        {  get { return txtSenderAddres.Text; }   set { txtSenderAddres.Text = value; } }

        #region tabPage1-Message ---

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool RequestReadReciptient
        { get { return chkReadRecipient.Checked; } set { chkReadRecipient.Checked = value; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string ReadRecipient
        { get { return txtReadRecipient.Text; } set { txtReadRecipient.Text = value; } }

        #endregion ---

        private void chkSignature_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Joins addresses of each type with ';' and trims the trailing separator, so To entries a
        /// and b become "a;b". For From only the last From recipient is kept.
        /// </summary>
        public void LoadRecipients(RecipientCollection recips)
        {
            string to = ""; string cc = ""; string bcc = ""; string from = ""; 

            foreach (Recipient recip in recips)
            {
                switch (recip.Type)
                {
                    case RecipientType.To:
                        to += recip.Address + ";"; break;
                    case RecipientType.Cc:
                        cc += recip.Address + ";"; break;
                    case RecipientType.Bcc:
                        bcc += recip.Address + ";"; break;
                    case RecipientType.From:
                        from = recip.Address; break ;
                }
            }
            txtTo.Text = to.Trim(';'); txtCc.Text = cc.Trim(';'); txtBcc.Text = bcc.Trim(';'); txtFrom.Text = from.Trim(';');
        }

        /// <summary>
        /// Splits on ',' and ';', trims each entry and adds one Recipient per non-empty entry,
        /// choosing its type by which text box was passed. For the From box it returns after the
        /// first entry, so "a@x;b@x" yields only a@x as sender.
        /// </summary>
        private void AddRecipientsFrom(TextBox tx, RecipientCollection recips)
        {
            string[] ps = tx.Text.Trim().Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string p in ps)
            {
                string addr = p.Trim();
                if (!string.IsNullOrEmpty(addr))
                {
                    Recipient recip = new Recipient() { Address = addr }; recips.Add(recip);
                    if (tx == txtFrom) { recip.Type = RecipientType.From; return; }
                    if (tx == txtTo) { recip.Type = RecipientType.To; }
                    else if (tx == txtCc) { recip.Type = RecipientType.Cc; }
                    else if (tx == txtBcc) { recip.Type = RecipientType.Bcc; }
                }
            }
        }
        /// <summary>
        /// Clears first, so the collection ends up holding exactly what the four boxes contain, in
        /// the order From, To, Cc, Bcc.
        /// </summary>
        public void SaveRecipients(RecipientCollection recips)
        {
            recips.Clear();
            TextBox[] boxes = new TextBox [] {txtFrom, txtTo, txtCc, txtBcc};
            foreach(TextBox tx in boxes)
            {
                AddRecipientsFrom(tx, recips);
            }
        }
        public void LoadAttachments(AttachmentCollection atts)
        {
            this.gridAtt.Init(atts); this.gridAtt.SetObjects(atts);
        }

        /// <summary>
        /// If the grid is bound to the same collection that was passed, it already holds the edits;
        /// clearing it would also empty the grid's source, so the method returns. Otherwise the
        /// collection is cleared and refilled from the grid's collection, or left empty when the
        /// grid has no binding.
        /// </summary>
        public void SaveAttachments(AttachmentCollection atts)
        {
            AttachmentCollection  tempAtts = null;
            if (gridAtt.BindingSource != null)
            {
                tempAtts = gridAtt.BindingSource.DataSource as AttachmentCollection;
                if (tempAtts == atts) { return;  }
            }
            atts.Clear(); 
            if (tempAtts != null)
            {
                atts.AddRange(tempAtts.ToArray());
            }
        }
        public bool SignatureEnabled { get; set; }
        public string SignatureText { get; set; }
        public string SignatureHtml { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool EmbedImages
        {
            get
            { return this.chkEmbedImages.Checked; }
            set { this.chkEmbedImages.Checked = value;  }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool IsHtml
        {
            get { return this.radioHtml.Checked; }
            // Sets both radios so that the two stay mutually exclusive even when IsHtml is set to
            // false.
            set { this.radioHtml.Checked = value; this.radioPlainText.Checked = !radioHtml.Checked; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string MessageText { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string MessageHtml { get; set; }

        public string Subject
        {
            get { return txtSubject.Text; }
            set { txtSubject.Text = value; }
        }

        public string AttName
        {
            get { return txtAttName.Text; }
            set { txtAttName.Text = value; }
        }

        public bool Silent
        {
            get { return chkEmailSilent.Checked; }
            set { chkEmailSilent.Checked = value; }
        }
        /// <summary>
        /// Returns the shown item text, not an index, so SetEncoding must be given the same text to
        /// restore it.
        /// </summary>
        public string GetEncoding()
        {
            return this.cmbEncoding.Text;
        }
        /// <summary>
        /// An unmatched name falls back to index 1, the same default the constructor uses; for
        /// example "xyz" selects item 1.
        /// </summary>
        public void SetEncoding(string encoding)
        {
            int h = this.cmbEncoding.FindStringExact(encoding);
            if (h < 0) { h = 1; }
            this.cmbEncoding.SelectedIndex = h;
        }
        public bool WaitForOutlook { get { return this.chkWaitForOutlook.Checked; } set { this.chkWaitForOutlook.Checked = value; } }

        #endregion

        /// <summary>
        /// SMTP fields and the test group are visible only for Smtp, Wait-for-Outlook is enabled
        /// only for Client, and the Notes panel only shows for Notes. Redemption forces plain text
        /// and disables the HTML choice, which through radioPlainText_CheckedChanged also disables
        /// embedding images.
        /// </summary>
        private void cmbEmail_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool smtp = (cmbEmail.SelectedIndex == (int)EmailEngineType.Smtp);
            bool notes = (cmbEmail.SelectedIndex == (int)EmailEngineType.Notes);
            bool redemption = (cmbEmail.SelectedIndex == (int)EmailEngineType.Redemption);
            bool client = (cmbEmail.SelectedIndex == (int)EmailEngineType.Client);
            Control[] controls = new Control[] { labelSMTPServer, txtServer, labelSMTPUserName, txtUserName, labelSMTPPassword, txtPassword, labelSMTPPort, txtPort, 
                labelSMTPSender, txtSenderAddres, labelTestTo, groupTest, txtTestTo, btnTest};

            foreach (Control  c in controls) {c.Visible = smtp; }
            // Runs on every engine change, so it re-enables the silent option each time the engine
            // changes.
            chkEmailSilent.Enabled = true;
            chkWaitForOutlook.Enabled = client;

            NotesSettingsControl.Visible = notes;

            if (redemption)
            {
                radioPlainText.Checked = true; radioHtml.Enabled = false;
            }
            else
            {
                radioHtml.Enabled = true;
            }
        }

        /// <summary>
        /// Each option string present in disabled.Options disables its group of controls; nothing
        /// here enables them again.
        /// </summary>
        public void DisableControls(DisabledOptions disabled)
        {
            if (disabled.Options.Contains("from")) { labelFrom.Enabled = txtFrom.Enabled = false; }
            if (disabled.Options.Contains("to")) { labelTo.Enabled = txtTo.Enabled = false; }
            if (disabled.Options.Contains("cc")) { labelCc.Enabled = txtCc.Enabled = false; }
            if (disabled.Options.Contains("bcc")) { labelBcc.Enabled = txtBcc.Enabled = false; }
            if (disabled.Options.Contains("subject")) { labelSubject.Enabled = txtSubject.Enabled = btnSubject.Enabled = false; }
            if (disabled.Options.Contains("body")) { this.groupBody.Enabled = false; }
            bool disableSig = disabled.Options.Contains("signature");
            if (disabled.Options.Contains("attachment")) { labelAttachment.Enabled = txtAttName.Enabled = btnAttName.Enabled = false; }
            if (disabled.Options.Contains("email-settings"))
            {
                labelEmailEngine.Enabled = false; cmbEmail.Enabled = false; chkEmailSilent.Enabled = false;
                labelSMTPServer.Enabled = txtServer.Enabled = false; labelSMTPSender.Enabled = txtSenderAddres.Enabled = false;
                labelSMTPUserName.Enabled = txtUserName.Enabled = false; labelSMTPPassword.Enabled = txtPassword.Enabled = false;
                labelSMTPPort.Enabled = txtPort.Enabled = false;
            }
            if (disabled.Options.Contains("reqread"))
            {
                chkReadRecipient.Enabled = false; txtReadRecipient.Enabled = false;
            }
        }

        internal void DisableClientFeatures()
        {
            // Selects engine index 2, the constructor's default, which raises
            // cmbEmail_SelectedIndexChanged if the index changes.
            this.cmbEmail.SelectedIndex = 2;
        }

        private void btnAddAtt_Click(object sender, EventArgs e)
        {
            // The grid needs a bound collection before Add can be used, so an empty one is created
            // when nothing was loaded.
            if (this.gridAtt.BindingSource == null) 
                { this.gridAtt.Init(new AttachmentCollection()); }
            string[] names = FileFolderSelection.GetOpenFileNames("All files|*.*", "", "", true);
            // A cancelled dialog gives null or no names and leaves the grid unchanged.
            if (names == null || names.Length == 0) { return; }
            foreach(string an in names)
            {
                Attachment att = new Attachment() { FilePath = an };
                this.gridAtt.Add(att);
            }
        }

        private void btnRemoveAtt_Click(object sender, EventArgs e)
        {
            if (gridAtt.GetSelectedObject() != null)
            {
                gridAtt.RemoveCurrent();
            }
        }

        /// <summary>
        /// Reads the text boxes directly: a non-numeric port makes int.Parse throw, which ends in
        /// the error box instead of using SmtpPort's fallback of 25. Credentials are set only when
        /// a user name is given.
        /// </summary>
        private void btnTest_Click(object sender, EventArgs e)
        {
            try
            {
                SmtpClient cl = new SmtpClient(txtServer.Text, int.Parse(txtPort.Text));
                if (!string.IsNullOrEmpty(this.txtUserName.Text))
                {
                    cl.Credentials = new NetworkCredential(this.txtUserName.Text, this.txtPassword.Text);
                }
                cl.Send(this.txtSenderAddres.Text, this.txtTestTo.Text, "Test", "test");
                AppMessageBox.DisplayMessage(Resources.strTestEmailSuccess);
            }
            catch (Exception exc)
            {
                AppMessageBox.DisplayError(Resources.strTestEmailFailed, exc);
            }
        }

        private void variableExtension2_VariableSelected(object sender, VariableExtensionEventArgs e)
        {
        }
        #region exception handling

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
        }
        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
        }

        #endregion exception

        internal void ReinitControls()
        {
            try
            {
                // Shows the first tab again; any exception from the tab control is ignored.
                this.customTabControl1.SelectedIndex = 0;
            }
            catch (Exception exc) { }
        }

        /// <summary>
        /// Opens the HTML or plain text editor according to IsHtml; only on OK are the body,
        /// signature and signature flag copied back. SignatureEnabled is shared by both modes, so
        /// changing it in one editor also affects the other.
        /// </summary>
        private void btnEditBody_Click(object sender, EventArgs e)
        {
            if (IsHtml)
            {
                EmailHtmlBodySignatureEditorForm form = new EmailHtmlBodySignatureEditorForm(MessageHtml , SignatureHtml, SignatureEnabled);
                if (form.ShowDialog() != DialogResult.OK) { return; }
                MessageHtml = form.BodyText; 
                SignatureHtml = form.SignatureText; 
                SignatureEnabled = form.EnableSignature;
            }
            else
            {
                EmailTextSignatureEditorForm form = new EmailTextSignatureEditorForm(MessageText, SignatureText, SignatureEnabled);
                if (form.ShowDialog() != DialogResult.OK) { return; }
                MessageText = form.BodyText;
                SignatureText = form.SignatureText;
                SignatureEnabled = form.EnableSignature;
            }
        }

        private void chkReadRecipient_CheckedChanged(object sender, EventArgs e)
        {
            this.txtReadRecipient.Enabled = chkReadRecipient.Checked;
            if (chkReadRecipient.Checked) 
                { if (!string.IsNullOrEmpty(txtFrom.Text) && string.IsNullOrEmpty(txtReadRecipient.Text)) { txtReadRecipient.Text = txtFrom.Text; } }
        }

        /// <summary>
        /// Addresses are split and trimmed as saving does, on ',' and ';'. Entries starting
        /// with '%' are accepted as variables without checking the address. Empty input is valid
        /// and returns an empty firstInvalid.
        /// </summary>
        internal bool ValidateAddresses(string addresses, out string firstInvalid)
        {
            firstInvalid = "";
            addresses = addresses.Trim();
            if (string.IsNullOrEmpty(addresses)) { return true; }
            string[] ads = addresses.Split(new char[]{',', ';'}, StringSplitOptions.RemoveEmptyEntries);
            foreach(string ad in ads)
            {
                string a = ad.Trim();
                if (a.Length == 0) { continue; }
                if (!(a.StartsWith("%") || Utils.ValidateEmail(a))) {firstInvalid = a; return false;}
            }
            return true;
        }

        /// <summary>
        /// Checks To, Cc and Bcc in that order and warns about only the first invalid entry found.
        /// From is validated as one whole string, so a list of senders fails unless it starts with
        /// '%'. The read-receipt address is checked only when requested and non-empty, and gets no
        /// '%' exemption.
        /// </summary>
        internal bool NotifySave()
        {
            string s = "";
            if (!ValidateAddresses(this.txtTo.Text, out s)) {AppMessageBox.DisplayWarning(Resources.strInvalidEmail + " '" + s + "'."); return false; }
            s = "";
            if (!ValidateAddresses(this.txtCc.Text, out s)) { AppMessageBox.DisplayWarning(Resources.strInvalidEmail + " '" + s + "'."); return false; }
            s = "";
            if (!ValidateAddresses(this.txtBcc.Text, out s)) { AppMessageBox.DisplayWarning(Resources.strInvalidEmail + " '" + s + "'."); return false; }
            if (!string.IsNullOrEmpty(this.txtFrom.Text) && !this.txtFrom.Text.StartsWith("%") && !Utils.ValidateEmail(this.txtFrom.Text)) 
                { AppMessageBox.DisplayWarning(Resources.strInvalidEmail + " '" + this.txtFrom.Text + "'."); return false; }
            if (this.chkReadRecipient.Checked)
            {
                if (!string.IsNullOrEmpty(this.ReadRecipient) && !Utils.ValidateEmail(this.ReadRecipient))
                {
                    AppMessageBox.DisplayWarning(Resources.strInvalidEmail + " '" + this.ReadRecipient + "'."); return false; 
                }
            }
            return true;
        }

        /// <summary>
        /// Offers the names stored in the application domain under "ExtrVar.Names" first, then
        /// "Var.Names"; either may be missing. Any exception, such as a failed cast, leaves
        /// e.Variables as it was.
        /// </summary>
        private void variableExtensionSubject_AddingCustomVariables(object sender, CustomVariablesEventArgs e)
        {
            try
            {
                string[] multiVars = (string[])AppDomain.CurrentDomain.GetData("ExtrVar.Names");
                string[] singleVars = (string[])AppDomain.CurrentDomain.GetData("Var.Names");
                List<string> vars = new List<string>();
                if (multiVars != null)
                {
                    vars.AddRange(multiVars);
                }
                if (singleVars != null)
                {
                    vars.AddRange(singleVars);
                }
                e.Variables = vars.ToArray();
            }
            catch (Exception exc) { }
        }

        /// <summary>
        /// Same lookup and ordering as for the subject variables, for the attachment name box.
        /// </summary>
        private void variableExtensionAttName_AddingCustomVariables(object sender, CustomVariablesEventArgs e)
        {
            try
            {
                string[] multiVars = (string[])AppDomain.CurrentDomain.GetData("ExtrVar.Names");
                string[] singleVars = (string[])AppDomain.CurrentDomain.GetData("Var.Names");
                List<string> vars = new List<string>();
                if (multiVars != null)
                {
                    vars.AddRange(multiVars);
                }
                if (singleVars != null)
                {
                    vars.AddRange(singleVars);
                }
                e.Variables = vars.ToArray();
            }
            catch (Exception exc) { }
        }

        /// <summary>
        /// Wired by the designer to the From, Cc and Bcc extensions as well, so all four address
        /// boxes offer the same custom variables.
        /// </summary>
        private void variableExtensionTo_AddingCustomVariables(object sender, CustomVariablesEventArgs e)
        {
            try
            {
                string[] multiVars = (string[])AppDomain.CurrentDomain.GetData("ExtrVar.Names");
                string[] singleVars = (string[])AppDomain.CurrentDomain.GetData("Var.Names");
                List<string> vars = new List<string>();
                if (multiVars != null)
                {
                    vars.AddRange(multiVars);
                }
                if (singleVars != null)
                {
                    vars.AddRange(singleVars);
                }
                e.Variables = vars.ToArray();
            }
            catch (Exception exc) { }
        }

        private void txtPort_TextChanged(object sender, EventArgs e)
        {

        }
        public void EnableSmtpOnly()
        {
            // Setting the index first matters: it raises cmbEmail_SelectedIndexChanged, which
            // re-enables the silent option, and only then is it disabled.
            this.cmbEmail.SelectedIndex = (int)EmailEngineType.Smtp;
            this.chkEmailSilent.Checked = true;
            this.cmbEmail.Enabled = false;
            this.chkEmailSilent.Enabled = false;
        }

        private void radioHtml_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio handlers read radioHtml, so whichever radio raises its event, images can
            // be embedded only in HTML mode.
            this.chkEmbedImages.Enabled = radioHtml.Checked;
        }

        private void radioPlainText_CheckedChanged(object sender, EventArgs e)
        {
            this.chkEmbedImages.Enabled = radioHtml.Checked;
        }

    }
}
