namespace renteBex.Core.UI
{
    using System.Windows.Forms;
    using renteBex.Actions;

    /// <summary>
    /// A node of the action tree: shows one action by its display name, checked when it is enabled.
    /// </summary>
    public class ActionNode : TreeNode
    {
        public ActionNode(IAction action)
            : base(action.DisplayName)
        {
            Action = action;
            Checked = action.Enabled;
        }

        public IAction Action { get; private set; }
    }
}
