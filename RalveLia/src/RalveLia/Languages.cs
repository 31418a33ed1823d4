/*
 * A dialog that lists every language VintaEngine.GetLanguages returns as a checkable item.
 * SelectedLanguages turns the check marks into a ';'-terminated id string and back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VintaPlugin;

namespace RalveLia
{
    /// <summary>
    /// Chooses the OCR languages of a template among those the engine offers. The choice is a list
    /// of language ids, each followed by ';'.
    /// </summary>
    public class Languages : Form
    {
        CheckedListBox checkedListBoxLanguages;

        public Languages()
        {
            InitializeComponent();
            foreach (Language lang in VintaEngine.GetLanguages())
            {
                checkedListBoxLanguages.Items.Add(lang);
            }
        }

        /// <summary>
        /// The checked language ids, e.g. "eng;deu;".
        /// </summary>
        public string SelectedLanguages
        {
            get
            {
                // The ids follow the list's order, not the order they were set in, and the result
                // is "" when nothing is checked.
                return string.Concat(checkedListBoxLanguages.CheckedItems.Cast<Language>().Select(l => l.Id + ";"));
            }
            set
            {
                // A null value counts as empty, and empty entries are dropped, so "eng;;deu"
                // checks two items. Ids the engine does not offer are lost, so a read-back holds
                // only offered languages.
                HashSet<string> ids = new HashSet<string>((value ?? "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
                for (int i = 0; i < checkedListBoxLanguages.Items.Count; i++)
                {
                    checkedListBoxLanguages.SetItemChecked(i, ids.Contains(((Language)checkedListBoxLanguages.Items[i]).Id));
                }
            }
        }

        private void InitializeComponent()
        {
            checkedListBoxLanguages = new CheckedListBox { Location = new Point(12, 12), Size = new Size(260, 300), CheckOnClick = true, IntegralHeight = false };
            Button buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(116, 322) };
            Button buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(197, 322) };

            Text = "OCR languages";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            ClientSize = new Size(284, 357);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            Controls.AddRange(new Control[] { checkedListBoxLanguages, buttonOK, buttonCancel });
        }
    }
}
