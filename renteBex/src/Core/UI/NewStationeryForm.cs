/*
 * A modal dialog that takes a name and a PDF file and, on OK, copies the file into the resolved
 * stationery folder under that name. Browsing fills in the path and, if no name has been typed
 * yet, takes the name from the file. The OK button carries no DialogResult, so the dialog closes
 * with OK only after the copy succeeds. A missing name or file, a declined overwrite or an error
 * keeps it open.
 */
namespace renteBex.Core.UI
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using NETCommon.UI.Utils;

    /// <summary>
    /// Creates a stationery: the chosen PDF is copied into the stationery folder as FormName.pdf.
    /// </summary>
    public class NewStationeryForm : Form
    {
        private TextBox txtFormName;
        private TextBox txtFilePath;
        private Button btnBrowse;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// Trimmed, so a name of only spaces counts as empty, and " Invoice " becomes the target
        /// Invoice.pdf.
        /// </summary>
        public string FormName { get { return txtFormName.Text.Trim(); } }

        public NewStationeryForm()
        {
            txtFormName = new TextBox { Location = new Point(100, 12), Size = new Size(260, 20) };
            txtFilePath = new TextBox { Location = new Point(100, 40), Size = new Size(224, 20) };
            btnBrowse = new Button { Text = "...", Location = new Point(330, 38), Size = new Size(30, 23) };
            btnOK = new Button { Text = "OK", Location = new Point(204, 74) };
            btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(285, 74) };
            btnBrowse.Click += (s, e) =>
            {
                string file = FileFolderSelection.GetOpenFileName("PDF|*.pdf");
                if (!string.IsNullOrEmpty(file))
                {
                    txtFilePath.Text = file;
                    // An existing name is kept. With an empty name, choosing C:\forms\Letter.pdf
                    // fills in "Letter".
                    if (FormName.Length == 0)
                        txtFormName.Text = Path.GetFileNameWithoutExtension(file);
                }
            };
            btnOK.Click += btnOK_Click;
            Controls.AddRange(new Control[] {
                new Label { Text = "Name", Location = new Point(12, 15), AutoSize = true },
                new Label { Text = "PDF file", Location = new Point(12, 43), AutoSize = true },
                txtFormName, txtFilePath, btnBrowse, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(372, 109);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "New stationery";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // No message is given here; the dialog simply stays open until both a name and an
                // existing file are supplied.
                if (FormName.Length == 0 || !File.Exists(txtFilePath.Text))
                    return;
                string target = Path.Combine(Core.Application.Current.Config.GetSolvedStationeryFolder(), FormName + ".pdf");
                if (File.Exists(target) && MessageBox.Show(this, target, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
                // Overwrite must be allowed, because an existing target reaches this line only
                // after the user answered Yes.
                File.Copy(txtFilePath.Text, target, true);
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // Any exception from resolving the folder, building the path or copying the file
                // is shown, and the dialog stays open.
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
