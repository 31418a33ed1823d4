/*
 * Edits encryption settings: two masked password boxes, then four drop-down lists for algorithm,
 * printing, changes and copying. The lists are built in one loop from three parallel arrays, so
 * the label, the option name and the item list at the same index belong to the same combo box. The
 * password boxes and the combo boxes are internal, so other code in this assembly reads them
 * directly. DisableControls turns off whichever controls a DisabledOptions set names.
 */
using System.Drawing;
using System.Windows.Forms;

namespace renteBex.Actions.Security
{
    /// <summary>
    /// The two passwords, then the algorithm, printing, changes and copying choices. The items of
    /// each list stand in the order of Pdf.Security's enum, so an index is its value.
    /// </summary>
    public class SettingsControl : UserControl
    {
        /// <summary>
        /// The three arrays must stay aligned by index, and Combos takes its length from labels, so
        /// adding a list means adding to all three at the same position.
        /// </summary>
        static readonly string[] labels = { "Encryption:", "Printing:", "Changes:", "Copying:" };
        static readonly string[] options = { "algorithm", "printing", "changes", "copying" };
        static readonly string[][] items =
        {
            new[] { "RC4 40 bits", "RC4 128 bits", "AES 128 bits", "AES 256 bits" },
            new[] { "Not allowed", "Low resolution", "High resolution" },
            new[] { "Not allowed", "Inserting, deleting and rotating pages", "Filling in form fields and signing",
                    "Commenting, filling in form fields and signing", "Any except extracting pages" },
            new[] { "Not allowed", "For accessibility only", "Allowed" },
        };

        internal readonly TextBox txtUserPassword = new TextBox { UseSystemPasswordChar = true };
        internal readonly TextBox txtOwnerPassword = new TextBox { UseSystemPasswordChar = true };
        internal readonly ComboBox[] Combos = new ComboBox[labels.Length];

        public SettingsControl()
        {
            Size = new Size(420, 180);
            AnchorStyles stretch = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            Controls.Add(new Label { Text = "Open password:", Location = new Point(8, 11), AutoSize = true });
            // The input column starts at 130 here, and 130 plus 282 ends at 412, leaving an
            // 8-pixel right margin.
            txtUserPassword.SetBounds(130, 8, 282, 20);
            Controls.Add(new Label { Text = "Owner password:", Location = new Point(8, 39), AutoSize = true });
            txtOwnerPassword.SetBounds(130, 36, 282, 20);
            txtUserPassword.Anchor = txtOwnerPassword.Anchor = stretch;
            Controls.AddRange(new Control[] { txtUserPassword, txtOwnerPassword });
            for (int i = 0; i < labels.Length; i++)
            {
                Controls.Add(new Label { Text = labels[i], Location = new Point(8, 67 + 28 * i), AutoSize = true });
                // DropDownList allows no typed text, so once set, the selection is always one of
                // the listed items.
                Combos[i] = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Anchor = stretch };
                Combos[i].SetBounds(130, 64 + 28 * i, 282, 21);
                // Items are added before the selection is set, because SelectedIndex must fall
                // inside the list; for the five Changes items the last index is 4.
                Combos[i].Items.AddRange(items[i]);
                // AES 128 bits, everything allowed: what a new Encryption allows.
                Combos[i].SelectedIndex = i == 0 ? 2 : items[i].Length - 1;
                Controls.Add(Combos[i]);
            }
        }

        /// <summary>
        /// Each option is named as its XML element; disabled controls are not enabled again.
        /// </summary>
        public void DisableControls(DisabledOptions disabled)
        {
            // The two passwords are disabled by their own option names, separately from the four
            // list options.
            if (disabled.Options.Contains("user-password"))
                txtUserPassword.Enabled = false;
            if (disabled.Options.Contains("owner-password"))
                txtOwnerPassword.Enabled = false;
            for (int i = 0; i < options.Length; i++)
                if (disabled.Options.Contains(options[i]))
                    Combos[i].Enabled = false;
        }
    }
}
