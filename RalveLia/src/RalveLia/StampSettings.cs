using System.Drawing;
using System.Windows.Forms;

namespace RalveLia
{
    /// <summary>
    /// Shows a stamp field: the text it stamps (lines joined by "(CR/LF)" in the template), the
    /// barcode type it stamps the text as, if any, and the pages it is stamped on.
    /// </summary>
    public class StampSettings : Form
    {
        public StampSettings(string name, string text, string barcode, string pages)
        {
            Text = "Stamp settings (\"" + name + "\")";
            AddRow("Text:", 12, 80, string.Join("\r\n", (text ?? "").Split(new string[] { "(CR/LF)" }, System.StringSplitOptions.None)));
            AddRow("Barcode:", 104, 20, barcode);
            AddRow("Pages:", 132, 20, pages);
            Button buttonClose = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Location = new Point(305, 164) };
            Controls.Add(buttonClose);

            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            ClientSize = new Size(392, 199);
            AcceptButton = CancelButton = buttonClose;
        }

        void AddRow(string label, int top, int height, string value)
        {
            Controls.Add(new Label { Text = label, Location = new Point(12, top + 3), AutoSize = true });
            TextBox box = new TextBox { Location = new Point(80, top), Size = new Size(300, height), ReadOnly = true, Multiline = height > 20, Text = value ?? "" };
            if (box.Multiline)
            {
                box.ScrollBars = ScrollBars.Vertical;
            }
            Controls.Add(box);
        }
    }
}
