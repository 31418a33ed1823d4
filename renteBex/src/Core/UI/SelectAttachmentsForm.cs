/*
 * A topmost modal checklist that shows the file names of the given paths, all checked at first,
 * with the folder as its title. SelectedFiles maps the checked rows back to the full paths.
 */
namespace renteBex.Core.UI
{
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Lets the user confirm which of the files found in a folder are attached; all are checked at
    /// first.
    /// </summary>
    public class SelectAttachmentsForm : Form
    {
        private CheckedListBox lstFiles;
        private string[] files;

        public string[] SelectedFiles
        {
            // Row i was added from files[i], so each index maps directly. With three files and the
            // second unchecked, the result is files[0] and files[2], in list order.
            get { return lstFiles.CheckedIndices.Cast<int>().Select(i => files[i]).ToArray(); }
        }

        public SelectAttachmentsForm(string folder, string[] files)
        {
            // The array is kept by reference, so later changes the caller makes to it show up in
            // SelectedFiles.
            this.files = files;
            lstFiles = new CheckedListBox { Location = new Point(12, 12), Size = new Size(360, 229), CheckOnClick = true };
            foreach (string file in files)
                lstFiles.Items.Add(Path.GetFileName(file), true);
            Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(216, 250) };
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(297, 250) };
            Controls.AddRange(new Control[] { lstFiles, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(384, 285);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            Text = folder;
        }
    }
}
