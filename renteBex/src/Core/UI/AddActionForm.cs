/*
 * A modal picker that lists the actions held by the application's action manager, each shown by
 * its display name, and exposes the chosen action's name after an OK close. The list is filled in
 * OnLoad, so the two Ignore flags take effect only if they are set before the form is shown.
 * Closing with OK while nothing is selected is refused, and the dialog stays open.
 */
namespace renteBex.Core.UI
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using renteBex.Actions;

    /// <summary>
    /// Lists the loaded action plug-ins that can be added to an action list; the stationery action
    /// and the variables extraction are left out when asked.
    /// </summary>
    public class AddActionForm : Form
    {
        private ListBox lstActions;
        private Button btnOK;
        private Button btnCancel;

        public bool IgnoreStationeryAction { get; set; }

        public bool IgnoreVars { get; set; }

        /// <summary>
        /// Null unless the form closed with OK and an action was selected.
        /// </summary>
        public string SelectedActionName { get; private set; }

        public AddActionForm()
        {
            lstActions = new ListBox { Location = new Point(12, 12), Size = new Size(300, 210), DisplayMember = "DisplayName" };
            btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(156, 232) };
            btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(237, 232) };
            // Setting DialogResult on a modal form closes it, so a double click on an item acts
            // like OK.
            lstActions.DoubleClick += (s, e) => { if (lstActions.SelectedItem != null) DialogResult = DialogResult.OK; };
            Controls.AddRange(new Control[] { lstActions, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(324, 267);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Add action";
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            foreach (IAction action in Core.Application.Current.ActionManager.Actions)
            {
                if (IgnoreStationeryAction && action.Name.ToLower() == "stationery")
                    continue;
                // Both sides are lowercased, so a name spelled ExtractVars in any casing is
                // skipped, just as any casing of "stationery" is above.
                if (IgnoreVars && action.Name.ToLower() == "ExtractVars".ToLower())
                    continue;
                lstActions.Items.Add(action);
            }
            // With at least one item, the first is preselected, so Enter confirms at once. An
            // empty list leaves nothing selected, and OK is then refused in OnFormClosing.
            if (lstActions.Items.Count > 0)
                lstActions.SelectedIndex = 0;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            IAction action = lstActions.SelectedItem as IAction;
            if (DialogResult == DialogResult.OK)
            {
                if (action == null)
                    e.Cancel = true;
                else
                    SelectedActionName = action.Name;
            }
            base.OnFormClosing(e);
        }
    }
}
