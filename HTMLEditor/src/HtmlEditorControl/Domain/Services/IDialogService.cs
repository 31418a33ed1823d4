namespace HTMLEditor.HtmlEditorControl.Domain.Services
{
    /// <summary>
    /// Hands out the editor's dialogs.
    /// </summary>
    public interface IDialogService
    {
    }
}
