/*
 * A dialog for editing one text value, with the area name in quotes appended to its title. The
 * button opens a menu just below itself. Clicking a menu item inserts that item's text, or only
 * the part inside its last parentheses, at the caret, replacing any selection. GetValue returns
 * the edited text.
 */
using System;
using System.Windows.Forms;

namespace RalveLia
{
    public partial class DefVal : Form
    {
        public DefVal(string area, string val)
        {
            InitializeComponent();
            this.Text = this.Text + " (\"" + area + "\")";
            textBoxVal.Text = val;
        }

        private void buttonPerc_Click(object sender, EventArgs e)
        {
            // Point (0, Height) in button coordinates is its bottom-left corner, so the menu drops
            // down under the button.
            contextMenuStripPerc.Show(buttonPerc.PointToScreen(new System.Drawing.Point(0, buttonPerc.Height)));
        }

        internal string GetValue()
        {
            return textBoxVal.Text;
        }

        string TrimPerc(string text)
        {
            int pos1 = text.LastIndexOf('(');
            int pos2 = text.LastIndexOf(')');
            // pos1 must be above 0, so text starting with '(' stays whole; "Name (X)" becomes "X".
            if (0 < pos1 && pos1 < pos2)
            {
                text = text.Substring(pos1 + 1, pos2 - pos1 - 1);
            }
            return text;
        }

        private void contextMenuStripPerc_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            string text = e.ClickedItem.Text;
            text = TrimPerc(text);

            int selectionStart = textBoxVal.SelectionStart;
            int NumberOfSelectedChars = textBoxVal.SelectionLength;

            if (selectionStart < 0)
            {
                selectionStart = textBoxVal.Text.Length;
                NumberOfSelectedChars = 0;
            }
            // Replaces the selection: "abcd" with start 1, length 2 and insert "X" gives "aXd",
            // caret at 2.
            textBoxVal.Text = textBoxVal.Text.Substring(0, selectionStart) + text + textBoxVal.Text.Substring(selectionStart + NumberOfSelectedChars);
            textBoxVal.SelectionStart = selectionStart + text.Length;
            textBoxVal.SelectionLength = 0;
            textBoxVal.Focus();
        }
    }
}
