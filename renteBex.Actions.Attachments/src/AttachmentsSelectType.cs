namespace renteBex.Actions.Attachments
{
    /// <summary>
    /// How the files to attach are chosen; the values are the ones stored in
    /// Attachments.PdfA3AttachmentsSelectType (XML "pdfatt-select-type").
    /// </summary>
    public enum AttachmentsSelectType
    {
        SelectSpecificAttachment = 0,
        SelectAllInFolderWFilter = 1,
        SelectAttachmentsFromDocument = 2
    }
}
