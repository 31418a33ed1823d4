using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace RalveLia
{
    /// <summary>
    /// Asks for the name of a new, copied or renamed item (a compression profile or a template).
    /// The names are file names, so OK is enabled only for a name that is not blank, holds no
    /// character a file name can't, and differs (ignoring case) from every existing name.
    /// </summary>
    public class Name : Form
    {
        readonly string[] existing;
        Label labelName;
        TextBox textBoxName;
        Button buttonOK;

        /// <summary>
        /// Opens the dialog with a suggested name, a caption and the default label.
        /// </summary>
        public Name(string[] existing, string name, string caption)
            : this(existing, name, caption, "Name:")
        {
        }

        /// <summary>
        /// Opens the dialog with a suggested name, a caption and a label above the text box.
        /// </summary>
        public Name(string[] existing, string name, string caption, string label)
        {
            this.existing = existing ?? new string[0];
            InitializeComponent();
            Text = caption;
            labelName.Text = label;
            textBoxName.Text = name;
            textBoxName_TextChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// The name entered, without leading and trailing blanks.
        /// </summary>
        public string NewName
        {
            get { return textBoxName.Text.Trim(); }
        }

        void textBoxName_TextChanged(object sender, EventArgs e)
        {
            string name = NewName;
            // The characters Windows forbids in file names, and those of this system.
            buttonOK.Enabled = name.Length > 0 && name.IndexOfAny(Path.GetInvalidFileNameChars().Concat("\\/:*?\"<>|").ToArray()) < 0 &&
                !existing.Any(s => string.Equals(s, name, StringComparison.OrdinalIgnoreCase));
        }

        private void InitializeComponent()
        {
            labelName = new Label { Location = new Point(12, 12), AutoSize = true };
            textBoxName = new TextBox { Location = new Point(12, 34), Width = 296 };
            buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(152, 70) };
            Button buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(233, 70) };
            textBoxName.TextChanged += textBoxName_TextChanged;

            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            ClientSize = new Size(320, 106);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            Controls.AddRange(new Control[] { labelName, textBoxName, buttonOK, buttonCancel });
        }
    }
}
