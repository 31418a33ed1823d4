/*
 * A dialog that shows each given path's file name without extension and preselects the entry
 * matching currentDisplayName. OK, or a double-click on an entry, closes it, and SelectedStat then
 * gives the chosen display name.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace SampleStationeryPlugin
{
    /// <summary>
    /// Lists the stationery files by display name (file name without extension) and returns the
    /// chosen one in SelectedStat.
    /// </summary>
    public class SelectStationeryForm : Form
    {
        private ListBox lstStats;
        private Button btnOK;
        private Button btnCancel;

        public SelectStationeryForm(string[] stats, string currentDisplayName)
        {
            this.InitializeComponent();

            if (stats != null)
            {
                foreach (string stat in stats)
                    lstStats.Items.Add(Path.GetFileNameWithoutExtension(stat));
            }
            // FindStringExact gives -1 when nothing matches, which leaves no entry selected. The
            // match ignores case.
            lstStats.SelectedIndex = lstStats.FindStringExact(currentDisplayName);
        }

        public string SelectedStat
        {
            // When nothing is selected this is "" rather than null.
            get { return lstStats.SelectedItem as string ?? ""; }
        }

        private void InitializeComponent()
        {
            this.lstStats = new ListBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lstStats.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstStats.Location = new System.Drawing.Point(12, 12);
            this.lstStats.Size = new System.Drawing.Size(260, 199);
            this.lstStats.DoubleClick += new EventHandler(this.lstStats_DoubleClick);
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(116, 222);
            this.btnOK.Text = "OK";
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(197, 222);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(284, 257);
            this.Controls.Add(this.lstStats);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Select stationery";
            this.ResumeLayout(false);
        }

        private void lstStats_DoubleClick(object sender, EventArgs e)
        {
            // A double-click with no selection does not close the dialog, so OK is never returned
            // from it without a choice.
            if (lstStats.SelectedIndex >= 0)
                this.DialogResult = DialogResult.OK;
        }
    }
}
