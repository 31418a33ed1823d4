/*
 * Shows one IAction as a checkable list row: checked from Enabled, caption from DisplayName or
 * else Name, and a second column from RelevantInfo.
 */
using System;
using renteBex.Actions;

namespace renteBex.UI
{
    public class ActionItem : System.Windows.Forms.ListViewItem
    {
        public IAction Action { get; private set; }

        public ActionItem(IAction action)
            : base(action.Name)
        {
            Action = action;
            this.Checked = action.Enabled;

            if (!String.IsNullOrEmpty(action.DisplayName))
            {
                Text = action.DisplayName;
            }
            SubItems.Add(Action.RelevantInfo); 
        }



    }
}
