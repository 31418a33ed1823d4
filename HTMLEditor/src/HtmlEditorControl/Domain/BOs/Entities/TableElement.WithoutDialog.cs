using HTMLEditor.HtmlEditorControl.Domain.Dialogs;

namespace HTMLEditor.HtmlEditorControl.Domain.BOs.Entities
{
	public partial class TableElement
	{
		/// <summary>
		/// Writes the properties back to the table without a dialog: with BorderToAll the cells
		/// take the table's border settings and keep their other settings.
		/// </summary>
		public void UpdateTheActiveHtmlElement()
		{
			UpdateTheActiveHtmlElement(new NoCellSettingsDialog());
		}

		private class NoCellSettingsDialog : ITableDialog
		{
			public void UpdateElement(TableCellElement cellElement)
			{
			}
		}
	}
}
