using System;

namespace HTMLEditor.HtmlEditorControl.Domain.BOs
{
    /// <summary>
    /// The part of the editor that its services and dialogs may reach, so they need no reference
    /// to the control itself.
    /// </summary>
    public class EditorLimitedMembers
    {
        /// <summary>
        /// Returns the editor's current value for a flag, for example its spell-checker options.
        /// </summary>
        public Func<AppFlags, object> FlagValueGetterMethod { get; set; }
    }
}
