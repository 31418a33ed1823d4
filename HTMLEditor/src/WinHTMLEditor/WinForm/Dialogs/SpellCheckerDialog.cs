/*
 * Shows the document text read-only with the current word selected, lists that word's suggestions,
 * and turns each action button's click into a SpellingActionRequested event carrying the current
 * node and its word range. The caller fills DocumentText and moves the dialog from word to word
 * with SetCurrentNode. DialogLoaded is raised from OnShown, so the caller can start checking once
 * the form is on screen. Clicking a suggestion copies it into the replacement box, whose text goes
 * out with Change and Change All.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using HTMLEditor.HtmlEditorControl.Domain.BOs.Entities.SpellCheck;
using HTMLEditor.HtmlEditorControl.Domain.BOs.UserOptions;
using HTMLEditor.HtmlEditorControl.Domain.Dialogs;
using mshtml;

namespace HTMLEditor.WinHTMLEditor.WinForm.Dialogs
{
    /// <summary>
    /// The interactive spell-check dialog: the document text with the current word selected, its
    /// suggestions, and the buttons that answer for it.
    /// </summary>
    public class SpellCheckerDialog : Form, ISpellCheckerDialog
    {
        private readonly RichTextBox _text = new RichTextBox { ReadOnly = true, Dock = DockStyle.Fill };
        private readonly TextBox _replacement = new TextBox { Dock = DockStyle.Top };
        private readonly ListBox _suggestions = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly Label _status = new Label { Dock = DockStyle.Bottom, Height = 20 };
        /// <summary>
        /// The word last passed to SetCurrentNode and its range; each action's event args carry
        /// them back unchanged.
        /// </summary>
        private SpellCheckerNode _node;
        private IHTMLTxtRange _range;

        public SpellCheckerDialog()
        {
            Text = "Spell Check";
            ClientSize = new Size(520, 300);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Right, Width = 120, FlowDirection = FlowDirection.TopDown };
            addButton(buttons, "Ignore", SpellingActionType.Ignore);
            addButton(buttons, "Ignore All", SpellingActionType.IgnoreAll);
            addButton(buttons, "Add", SpellingActionType.AddToDictionary);
            addButton(buttons, "Change", SpellingActionType.Replace);
            addButton(buttons, "Change All", SpellingActionType.ReplaceAll);
            addButton(buttons, "Delete", SpellingActionType.Delete);
            var cancel = new Button { Text = "Cancel", Width = 110, DialogResult = DialogResult.Cancel };
            buttons.Controls.Add(cancel);
            CancelButton = cancel;

            // A docked control added later is laid out first, so the Top box takes its strip and
            // the list fills the rest.
            var suggestionPanel = new Panel { Dock = DockStyle.Bottom, Height = 120 };
            suggestionPanel.Controls.Add(_suggestions);
            suggestionPanel.Controls.Add(_replacement);
            _suggestions.SelectedIndexChanged += (s, e) =>
            {
                if (_suggestions.SelectedItem != null)
                    _replacement.Text = _suggestions.SelectedItem.ToString();
            };

            // The Fill text box is added first, so it is laid out last and gets what the right
            // buttons and bottom panels leave.
            Controls.Add(_text);
            Controls.Add(suggestionPanel);
            Controls.Add(_status);
            Controls.Add(buttons);
        }

        public ISpellCheckerOption Options { get; set; }

        public string DocumentText
        {
            get { return _text.Text; }
            set { _text.Text = value; }
        }

        public int WordCount
        {
            // Write-only; it only updates the status line, e.g. 42 gives "42 words".
            set { _status.Text = value + " words"; }
        }

        public event EventHandler DialogLoaded;

        public event EventHandler<SpellingActionEventArgs> SpellingActionRequested;

        public void SetCurrentNode(SpellCheckerNode node, IHTMLTxtRange currentWordRange)
        {
            _node = node;
            _range = currentWordRange;
            // The selection is skipped when the position is -1 or runs past the text, e.g.
            // position 10 with a 5-letter word in 12 characters (15 > 12); the suggestions still
            // load.
            if (node.TextPosition >= 0 && node.TextPosition + node.Word.Length <= _text.TextLength)
            {
                _text.Select(node.TextPosition, node.Word.Length);
                _text.ScrollToCaret();
            }
            _suggestions.Items.Clear();
            foreach (var suggestion in node.Suggestions)
                _suggestions.Items.Add(suggestion);
            // With no suggestions the box holds the word itself, so Change then writes the word
            // back unless the user edits it.
            _replacement.Text = node.Suggestions.Count > 0 ? node.Suggestions[0] : node.Word;
        }

        public void Close(bool canceled)
        {
            // The caller reads this result back: Cancel when canceled, otherwise OK.
            DialogResult = canceled ? DialogResult.Cancel : DialogResult.OK;
            Close();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (DialogLoaded != null)
                DialogLoaded(this, EventArgs.Empty);
        }

        private void addButton(FlowLayoutPanel panel, string text, SpellingActionType action)
        {
            var button = new Button { Text = text, Width = 110 };
            button.Click += (s, e) =>
            {
                // Clicks before the first SetCurrentNode, or with no handler attached, do nothing.
                if (_node == null || SpellingActionRequested == null)
                    return;
                // Only the two change actions carry the replacement box's text.
                var args = action == SpellingActionType.Replace || action == SpellingActionType.ReplaceAll
                    ? new ReplaceActionEventArgs(action, _node, _range, _replacement.Text)
                    : new SpellingActionEventArgs(action, _node, _range);
                SpellingActionRequested(this, args);
            };
            panel.Controls.Add(button);
        }
    }
}
