/*
 * A read-only dialog showing five values that the caller sets and reads as plain strings through
 * the properties, each backed by one text box. InitializeComponent builds the rows through AddRow
 * at tops 28 pixels apart. The last row is 80 pixels high, which makes it the only multiline box.
 * The single Close button is both AcceptButton and CancelButton, so Enter, Escape and the button
 * all close the dialog with Cancel.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PDFmdx
{
    /// <summary>
    /// Shows where an area lies (page and rectangle in millimetres), the text extracted from it,
    /// and the template and output folder it belongs to.
    /// </summary>
    internal class AreaSettings : Form
    {
        TextBox textBoxCat;
        TextBox textBoxFolder;
        TextBox textBoxPage;
        TextBox textBoxRect;
        TextBox textBoxExtracted;

        public AreaSettings()
        {
            InitializeComponent();
        }

        public string Cat { get { return textBoxCat.Text; } set { textBoxCat.Text = value; } }

        public string Folder { get { return textBoxFolder.Text; } set { textBoxFolder.Text = value; } }

        public string Page { get { return textBoxPage.Text; } set { textBoxPage.Text = value; } }

        public string Rect { get { return textBoxRect.Text; } set { textBoxRect.Text = value; } }

        public string Extracted { get { return textBoxExtracted.Text; } set { textBoxExtracted.Text = value; } }

        /// <summary>
        /// Places the label 3 pixels below the box top so its text lines up with the box's text;
        /// every box starts at x 110, whatever the label's width.
        /// </summary>
        TextBox AddRow(string label, int top, int height)
        {
            Controls.Add(new Label { Text = label, Location = new Point(12, top + 3), AutoSize = true });
            // Only a height above 20 turns a box multiline; the one-line rows pass exactly 20.
            TextBox box = new TextBox { Location = new Point(110, top), Size = new Size(310, height), ReadOnly = true, Multiline = height > 20 };
            if (box.Multiline)
            {
                box.ScrollBars = ScrollBars.Vertical;
            }
            Controls.Add(box);
            return box;
        }

        private void InitializeComponent()
        {
            Text = "Area settings";
            textBoxCat = AddRow("Template:", 12, 20);
            textBoxFolder = AddRow("Output folder:", 40, 20);
            textBoxPage = AddRow("Page:", 68, 20);
            textBoxRect = AddRow("Rectangle (mm):", 96, 20);
            textBoxExtracted = AddRow("Extracted text:", 124, 80);
            Button buttonClose = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Location = new Point(345, 216) };
            Controls.Add(buttonClose);

            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            ClientSize = new Size(432, 251);
            AcceptButton = CancelButton = buttonClose;
        }
    }
}
