/*
 * A dialog whose properties the caller sets before showing it and reads back after OK; most string
 * getters trim what was typed. One handler, EnableControls, runs whenever the enable box, either
 * radio button or the key box changes, and once from the constructor, so the enabled state always
 * follows the current choices. Settings of the source not chosen stay in their controls and remain
 * readable through the properties; they are only disabled.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PDFmdx
{
    /// <summary>
    /// Where the recipients of a template's e-mail come from: the addresses found in the text of
    /// chosen pages (page mode, leaving out excluded addresses), or one field's value, which may
    /// be a key looked up in a workbook's first sheet (key column to e-mail column).
    /// </summary>
    internal class EMailExtraction : Form
    {
        CheckBox checkBoxEnable;
        RadioButton radioButtonPages;
        RadioButton radioButtonField;
        TextBox textBoxPages;
        ComboBox comboBoxOcr;
        TextBox textBoxExcluded;
        ComboBox comboBoxField;
        CheckBox checkBoxKey;
        TextBox textBoxPath;
        Button buttonPath;
        TextBox textBoxKeyCol;
        TextBox textBoxEmailCol;

        public EMailExtraction()
        {
            InitializeComponent();
            // The handlers fire only on change, so this call sets the first state; without it
            // every control would start enabled while the enable box starts unchecked.
            EnableControls(this, EventArgs.Empty);
        }

        public bool EnableExtraction { get { return checkBoxEnable.Checked; } set { checkBoxEnable.Checked = value; } }

        /// <summary>
        /// The pages whose text is searched, e.g. "1-$" ($ = the last page).
        /// </summary>
        public string PagesList { get { return textBoxPages.Text.Trim(); } set { textBoxPages.Text = value; } }

        /// <summary>
        /// Addresses never taken from the pages, one a line.
        /// </summary>
        public string[] Excluded
        {
            // Blank lines and surrounding spaces are dropped, so the array can be shorter than the
            // box's line count; setting null clears the box.
            get { return textBoxExcluded.Lines.Select(s => s.Trim()).Where(s => s.Length > 0).ToArray(); }
            set { textBoxExcluded.Lines = value ?? new string[0]; }
        }

        public bool PageMode
        {
            get { return radioButtonPages.Checked; }
            // Setting both buttons keeps exactly one of them checked for either value, and each
            // change runs EnableControls again.
            set { radioButtonPages.Checked = value; radioButtonField.Checked = !value; }
        }

        /// <summary>
        /// The template's field names, offered for EmailField.
        /// </summary>
        public string[] Fields
        {
            set
            {
                comboBoxField.Items.Clear();
                // Each set replaces the whole list. comboBoxField keeps the default editable
                // style, so EmailField may hold a name that is not in the list.
                comboBoxField.Items.AddRange(value);
            }
        }

        public string EmailField { get { return comboBoxField.Text; } set { comboBoxField.Text = value; } }

        public bool Key { get { return checkBoxKey.Checked; } set { checkBoxKey.Checked = value; } }

        public string KeyCol { get { return textBoxKeyCol.Text.Trim(); } set { textBoxKeyCol.Text = value; } }

        public string EmailCol { get { return textBoxEmailCol.Text.Trim(); } set { textBoxEmailCol.Text = value; } }

        /// <summary>
        /// How the pages are read: 0 text only, 1 OCR when a page has no text, 2 always OCR.
        /// </summary>
        public int OcrSettings { get { return comboBoxOcr.SelectedIndex; } set { comboBoxOcr.SelectedIndex = value; } }

        /// <summary>
        /// The workbook with the key and e-mail columns.
        /// </summary>
        public string Path { get { return textBoxPath.Text.Trim(); } set { textBoxPath.Text = value; } }

        void EnableControls(object sender, EventArgs e)
        {
            bool on = checkBoxEnable.Checked;
            radioButtonPages.Enabled = radioButtonField.Enabled = on;
            // Enabling has three levels: the radio buttons need only the enable box; the page
            // controls also need page mode; the workbook controls need field mode and the key box.
            // For example, enabled in field mode with the key box unchecked leaves the field list
            // and key box usable, but the workbook path and both column boxes are disabled.
            textBoxPages.Enabled = comboBoxOcr.Enabled = textBoxExcluded.Enabled = on && radioButtonPages.Checked;
            comboBoxField.Enabled = checkBoxKey.Enabled = on && radioButtonField.Checked;
            textBoxPath.Enabled = buttonPath.Enabled = textBoxKeyCol.Enabled = textBoxEmailCol.Enabled = on && radioButtonField.Checked && checkBoxKey.Checked;
        }

        void buttonPath_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "Excel workbooks (*.xlsx;*.xls)|*.xlsx;*.xls|All files (*.*)|*.*";
                // Prefills the dialog with the current path; textBoxPath changes only when the
                // user confirms with OK.
                dlg.FileName = textBoxPath.Text;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    textBoxPath.Text = dlg.FileName;
                }
            }
        }

        static Label NewLabel(string text, int x, int y)
        {
            return new Label { Text = text, Location = new Point(x, y + 3), AutoSize = true };
        }

        private void InitializeComponent()
        {
            checkBoxEnable = new CheckBox { Text = "Take the recipients from the document", Location = new Point(12, 12), AutoSize = true };
            radioButtonPages = new RadioButton { Text = "Addresses found on the pages", Location = new Point(12, 40), AutoSize = true, Checked = true };
            textBoxPages = new TextBox { Location = new Point(150, 66), Width = 100 };
            comboBoxOcr = new ComboBox { Location = new Point(150, 94), Width = 180, DropDownStyle = ComboBoxStyle.DropDownList };
            comboBoxOcr.Items.AddRange(new object[] { "Text only", "OCR when no text", "Always OCR" });
            comboBoxOcr.SelectedIndex = 0;
            textBoxExcluded = new TextBox { Location = new Point(150, 122), Size = new Size(270, 70), Multiline = true, ScrollBars = ScrollBars.Vertical };
            radioButtonField = new RadioButton { Text = "Address in a field", Location = new Point(12, 202), AutoSize = true };
            comboBoxField = new ComboBox { Location = new Point(150, 228), Width = 180 };
            checkBoxKey = new CheckBox { Text = "The field is a key to look up in a workbook", Location = new Point(32, 256), AutoSize = true };
            textBoxPath = new TextBox { Location = new Point(150, 282), Width = 236 };
            buttonPath = new Button { Text = "...", Location = new Point(392, 281), Size = new Size(28, 22) };
            textBoxKeyCol = new TextBox { Location = new Point(150, 310), Width = 180 };
            textBoxEmailCol = new TextBox { Location = new Point(150, 338), Width = 180 };
            Button buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(264, 376) };
            Button buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(345, 376) };

            checkBoxEnable.CheckedChanged += EnableControls;
            radioButtonPages.CheckedChanged += EnableControls;
            radioButtonField.CheckedChanged += EnableControls;
            checkBoxKey.CheckedChanged += EnableControls;
            buttonPath.Click += buttonPath_Click;

            Text = "E-mail addresses from the document";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            ClientSize = new Size(432, 411);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            Controls.AddRange(new Control[] {
                checkBoxEnable, radioButtonPages, NewLabel("Pages:", 32, 66), textBoxPages, NewLabel("Reading:", 32, 94), comboBoxOcr,
                NewLabel("Excluded addresses:", 32, 122), textBoxExcluded, radioButtonField, NewLabel("Field:", 32, 228), comboBoxField,
                checkBoxKey, NewLabel("Workbook:", 52, 282), textBoxPath, buttonPath, NewLabel("Key column:", 52, 310), textBoxKeyCol,
                NewLabel("E-mail column:", 52, 338), textBoxEmailCol, buttonOK, buttonCancel });
        }
    }
}
