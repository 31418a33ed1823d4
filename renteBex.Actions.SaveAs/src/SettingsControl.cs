/*
 * Edits where a save-as step writes its file: a folder box with a browse button, a file name box,
 * and check boxes for overwriting and for showing the Save As dialog. Each public property reads
 * or writes its control directly, so the panel holds no copy of the values. DisableControls turns
 * off whichever controls a DisabledOptions set names, with "folderpath" covering both the folder
 * box and its button. DisableClientFeatures goes further for the dialog option, clearing its value
 * as well as locking it, so a setting loaded as true is not kept.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace renteBex.Actions.SaveAs
{
    /// <summary>
    /// Folder, file name, overwrite and save dialog of the action.
    /// </summary>
    public class SettingsControl : UserControl
    {
        private TextBox txtFolder = new TextBox();
        private Button btnBrowse = new Button();
        private TextBox txtFileName = new TextBox();
        private CheckBox chkOverwrite = new CheckBox();
        private CheckBox chkShowSaveAs = new CheckBox();

        public SettingsControl()
        {
            Size = new Size(420, 130);
            // Anchoring Left, Top and Right stretches the text boxes with the panel, while the
            // browse button, anchored Top and Right, follows the right edge.
            AnchorStyles stretch = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            Controls.Add(new Label { Text = "Folder:", Location = new Point(8, 11), AutoSize = true });
            txtFolder.SetBounds(100, 8, 276, 20);
            txtFolder.Anchor = stretch;
            // The folder box spans 100 to 376 and the button 382 to 412, leaving an 8-pixel right
            // margin in the 420-pixel panel.
            btnBrowse.SetBounds(382, 7, 30, 22);
            btnBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnBrowse.Text = "...";
            btnBrowse.Click += btnBrowse_Click;
            Controls.Add(new Label { Text = "File name:", Location = new Point(8, 39), AutoSize = true });
            txtFileName.SetBounds(100, 36, 312, 20);
            txtFileName.Anchor = stretch;
            chkOverwrite.SetBounds(100, 64, 312, 20);
            chkOverwrite.Text = "Overwrite an existing file";
            chkShowSaveAs.SetBounds(100, 90, 312, 20);
            chkShowSaveAs.Text = "Show the Save As dialog";
            Controls.AddRange(new Control[] { txtFolder, btnBrowse, txtFileName, chkOverwrite, chkShowSaveAs });
        }

        /// <summary>
        /// Kept out of the designer's property grid and generated code, since the value lives in
        /// the text box itself.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public string FolderPath
        {
            get { return txtFolder.Text; }
            set { txtFolder.Text = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public string FileName
        {
            get { return txtFileName.Text; }
            set { txtFileName.Text = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public bool Overwrite
        {
            get { return chkOverwrite.Checked; }
            set { chkOverwrite.Checked = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public bool ShowSaveAs
        {
            get { return chkShowSaveAs.Checked; }
            set { chkShowSaveAs.Checked = value; }
        }

        /// <summary>
        /// Each option is named as its XML element; disabled controls are not enabled again.
        /// </summary>
        public void DisableControls(DisabledOptions disabled)
        {
            // The browse button is disabled with the box so the folder cannot still be changed
            // through the dialog.
            if (disabled.Options.Contains("folderpath"))
                txtFolder.Enabled = btnBrowse.Enabled = false;
            if (disabled.Options.Contains("filename"))
                txtFileName.Enabled = false;
            if (disabled.Options.Contains("overwrite"))
                chkOverwrite.Enabled = false;
            if (disabled.Options.Contains("showsaveas"))
                chkShowSaveAs.Enabled = false;
        }

        /// <summary>
        /// A hot folder runs in the server, where no Save As dialog can be shown.
        /// </summary>
        internal void DisableClientFeatures()
        {
            // The chained assignment sets Enabled to false, then Checked to that same false, so a
            // true value is cleared and the box cannot be ticked again from the panel.
            chkShowSaveAs.Checked = chkShowSaveAs.Enabled = false;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                // The dialog opens at the current folder; on Cancel the folder box keeps its text.
                dlg.SelectedPath = FolderPath;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    FolderPath = dlg.SelectedPath;
            }
        }
    }
}
