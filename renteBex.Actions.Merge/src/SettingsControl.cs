/*
 * A WinForms control with an insert row and an append row, each made of a checkbox, a path text
 * box and a browse button tied to a PDF file picker. A row's checkbox decides whether its text box
 * and button are enabled. After that, the stored DisabledOptions locks are applied again, so a
 * locked field stays disabled even when its box is checked. MergeAction reads and writes the
 * settings through the four public properties.
 */
using System;
using System.Windows.Forms;
using NETCommon.Shell;
using System.ComponentModel;
using System.Drawing;
   
namespace renteBex.Actions.Merge
{
    public class SettingsControl : UserControl
    {
        private IContainer components;
        private TextBox txtInsert;
        private CheckBox chkInsert;
        private CheckBox chkAppend;
        private TextBox txtAppend;
        private Button btnInsert;
        private Button btnAppend;
        private NETCommon.FileFolderBrowserExtension fdInsert;
        private NETCommon.FileFolderBrowserExtension fdAppend;

        internal DisabledOptions DisabledOptions { get; set; }

        /// <summary>
        /// Errors from InitializeComponent are swallowed. DisabledOptions is set to null before the
        /// two handler calls, so they only match each row's enabled state to its initial checkbox
        /// value and apply no locks.
        /// </summary>
        public SettingsControl()
        {
            try { InitializeComponent(); }
            catch { }
            this.DisabledOptions = null;
            chkInsert_CheckedChanged(chkInsert, EventArgs.Empty);
            chkAppend_CheckedChanged(chkAppend, EventArgs.Empty);
        }

        /// <summary>
        /// The option names match MergeAction's XML setting names. enableinsert locks the checkbox,
        /// insertfile locks the text box and button, and the append options work the same way. This
        /// method never re-enables anything: a locked checkbox stays disabled, and text boxes and
        /// buttons are re-enabled only by the checkbox handlers.
        /// </summary>
        internal void DisableControls(DisabledOptions DisabledOptions)
        {
            this.DisabledOptions = DisabledOptions;
            if (this.DisabledOptions is null) return;
            if (this.DisabledOptions.Options.Contains("enableinsert"))
            {
                chkInsert.Enabled = false;
            }
            if (this.DisabledOptions.Options.Contains("insertfile"))
            {
                txtInsert.Enabled = false;
                btnInsert.Enabled = false;
            }
            if (this.DisabledOptions.Options.Contains("enableappend"))
            {
                chkAppend.Enabled = false;
            }
            if (this.DisabledOptions.Options.Contains("appendfile"))
            {
                txtAppend.Enabled = false;
                btnAppend.Enabled = false;
            }
        }


        /// <summary>
        /// Hidden from designer serialization and the property grid, so these values are set only
        /// from code such as MergeAction.ReadFromXml.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public bool InsertEnabled
        {
            get { return chkInsert.Checked; }
            set { chkInsert.Checked = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public string InsertFilePath
        {
            // The getter trims surrounding whitespace but the setter stores text as given, so "
            // a.pdf " reads back as "a.pdf".
            get { return txtInsert.Text.Trim(); }
            set { txtInsert.Text = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public bool AppendEnabled
        {
            get { return chkAppend.Checked; }
            set
            {
                chkAppend.Checked = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public string AppendFilePath
        {
            get { return txtAppend.Text.Trim(); }
            set { txtAppend.Text = value; }
        }

        internal void DisableClientActions()
        {
            if (!(this.DisabledOptions is null))
            {
                this.DisableControls(this.DisabledOptions);
            }
        }

        private void txtAppend_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Enabled state follows the checkbox first, then DisableClientActions turns locked
        /// controls back off; in the opposite order, a checked box would re-enable a locked path.
        /// </summary>
        private void chkAppend_CheckedChanged(object sender, EventArgs e)
        {
            this.btnAppend.Enabled = this.txtAppend.Enabled = this.chkAppend.Checked;
            this.DisableClientActions();
        }

        private void fdInsert_FileFolderSelected(object sender, EventArgs e)
        {

        }

        private void fdAppend_FileFolderSelected(object sender, EventArgs e)
        {

        }

        private void chkInsert_CheckedChanged(object sender, EventArgs e)
        {
            this.btnInsert.Enabled = this.txtInsert.Enabled = this.chkInsert.Checked;
            this.DisableClientActions();
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.

        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsControl));
            this.txtInsert = new System.Windows.Forms.TextBox();
            this.chkInsert = new System.Windows.Forms.CheckBox();
            this.chkAppend = new System.Windows.Forms.CheckBox();
            this.txtAppend = new System.Windows.Forms.TextBox();
            this.btnInsert = new System.Windows.Forms.Button();
            this.btnAppend = new System.Windows.Forms.Button();
            this.fdInsert = new NETCommon.FileFolderBrowserExtension();
            this.fdAppend = new NETCommon.FileFolderBrowserExtension();
            this.SuspendLayout();
            // 
            // txtInsert
            // 
            this.txtInsert.AccessibleDescription = null;
            this.txtInsert.AccessibleName = null;
            resources.ApplyResources(this.txtInsert, "txtInsert");
            this.txtInsert.BackgroundImage = null;
            this.txtInsert.Font = null;
            this.txtInsert.Name = "txtInsert";
            // 
            // chkInsert
            // 
            this.chkInsert.AccessibleDescription = null;
            this.chkInsert.AccessibleName = null;
            resources.ApplyResources(this.chkInsert, "chkInsert");
            this.chkInsert.BackgroundImage = null;
            this.chkInsert.Font = null;
            this.chkInsert.Name = "chkInsert";
            this.chkInsert.UseVisualStyleBackColor = true;
            this.chkInsert.CheckedChanged += new System.EventHandler(this.chkInsert_CheckedChanged);
            // 
            // chkAppend
            // 
            this.chkAppend.AccessibleDescription = null;
            this.chkAppend.AccessibleName = null;
            resources.ApplyResources(this.chkAppend, "chkAppend");
            this.chkAppend.BackgroundImage = null;
            this.chkAppend.Font = null;
            this.chkAppend.Name = "chkAppend";
            this.chkAppend.UseVisualStyleBackColor = true;
            this.chkAppend.CheckedChanged += new System.EventHandler(this.chkAppend_CheckedChanged);
            // 
            // txtAppend
            // 
            this.txtAppend.AccessibleDescription = null;
            this.txtAppend.AccessibleName = null;
            resources.ApplyResources(this.txtAppend, "txtAppend");
            this.txtAppend.BackgroundImage = null;
            this.txtAppend.Font = null;
            this.txtAppend.Name = "txtAppend";
            this.txtAppend.TextChanged += new System.EventHandler(this.txtAppend_TextChanged);
            // 
            // btnInsert
            // 
            this.btnInsert.AccessibleDescription = null;
            this.btnInsert.AccessibleName = null;
            resources.ApplyResources(this.btnInsert, "btnInsert");
            this.btnInsert.BackgroundImage = null;
            this.btnInsert.Font = null;
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.UseVisualStyleBackColor = true;
            // 
            // btnAppend
            // 
            this.btnAppend.AccessibleDescription = null;
            this.btnAppend.AccessibleName = null;
            resources.ApplyResources(this.btnAppend, "btnAppend");
            this.btnAppend.BackgroundImage = null;
            this.btnAppend.Font = null;
            this.btnAppend.Name = "btnAppend";
            this.btnAppend.UseVisualStyleBackColor = true;
            // 
            // fdInsert
            // 
            this.fdInsert.Button = this.btnInsert;
            this.fdInsert.Filter = "PDF (*.PDF)|*.PDF";
            this.fdInsert.TextBox = this.txtInsert;
            this.fdInsert.Type = NETCommon.FileFolderBrowserExtensionType.File;
            this.fdInsert.FileFolderSelected += new System.EventHandler(this.fdInsert_FileFolderSelected);
            // 
            // fdAppend
            // 
            this.fdAppend.Button = this.btnAppend;
            this.fdAppend.Filter = "PDF (*.PDF)|*.PDF";
            this.fdAppend.TextBox = this.txtAppend;
            this.fdAppend.Type = NETCommon.FileFolderBrowserExtensionType.File;
            this.fdAppend.FileFolderSelected += new System.EventHandler(this.fdAppend_FileFolderSelected);
            // 
            // SettingsControl
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.btnAppend);
            this.Controls.Add(this.btnInsert);
            this.Controls.Add(this.chkAppend);
            this.Controls.Add(this.txtAppend);
            this.Controls.Add(this.chkInsert);
            this.Controls.Add(this.txtInsert);
            this.Name = "SettingsControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            // The base disposal runs whether or not disposing is true.
            base.Dispose(disposing);
        }
        #endregion
    }
}
