using System.Drawing;
using System.Windows.Forms;

namespace renteBex.Actions.Metadata
{
    /// <summary>
    /// One text box each for title, author, subject and keywords, in that order.
    /// </summary>
    public class SettingsControl : UserControl
    {
        static readonly string[] labels = { "Title:", "Author:", "Subject:", "Keywords:" };
        static readonly string[] options = { "title", "author", "subject", "keywords" };

        internal readonly TextBox[] Fields = new TextBox[labels.Length];

        public SettingsControl()
        {
            Size = new Size(420, 120);
            for (int i = 0; i < labels.Length; i++)
            {
                Controls.Add(new Label { Text = labels[i], Location = new Point(8, 11 + 28 * i), AutoSize = true });
                Fields[i] = new TextBox();
                Fields[i].SetBounds(100, 8 + 28 * i, 312, 20);
                Fields[i].Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                Controls.Add(Fields[i]);
            }
        }

        /// <summary>
        /// Each option is named as its XML element; disabled boxes are not enabled again.
        /// </summary>
        public void DisableControls(DisabledOptions disabled)
        {
            for (int i = 0; i < options.Length; i++)
                if (disabled.Options.Contains(options[i]))
                    Fields[i].Enabled = false;
        }
    }
}
