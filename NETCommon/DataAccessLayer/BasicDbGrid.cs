using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NETCommon.DataAccessLayer
{
	/// <summary>
	/// A grid of the items of a collection, one row each, with the columns the collection's View
	/// gives. Rows are selected whole.
	/// </summary>
	public class BasicDbGrid : DataGridView
	{
		private bool resetPending;

		public BasicDbGrid()
		{
			AutoGenerateColumns = false;
			AllowUserToAddRows = false;
			AllowUserToDeleteRows = false;
			ReadOnly = true;
			RowHeadersVisible = false;
			SelectionMode = DataGridViewSelectionMode.FullRowSelect;
		}

		public BindingSource BindingSource { get; private set; }

		public void Init(object list)
		{
			Columns.Clear();
			IXmlDataObjectViewSource source = list as IXmlDataObjectViewSource;
			if (source != null)
				foreach (XmlDataObjectViewColumn c in source.View.Columns)
				{
					DataGridViewColumn column = c.Type == DataPropertyType.Check ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
					column.Name = column.DataPropertyName = c.PropertyName;
					column.HeaderText = c.Header;
					column.Width = c.Width;
					Columns.Add(column);
				}
			BindingSource = new BindingSource();
			SetObjects(list);
			DataSource = BindingSource;
		}

		/// <summary>
		/// Shows another list with the same columns; the grid follows its changes.
		/// </summary>
		public void SetObjects(object list)
		{
			IChangingList old = BindingSource.DataSource as IChangingList;
			if (old != null) old.Changed -= list_Changed;
			BindingSource.DataSource = list;
			IChangingList changing = list as IChangingList;
			if (changing != null) changing.Changed += list_Changed;
		}

		private void list_Changed(object sender, EventArgs e)
		{
			// Deferred, so a change made through the BindingSource finishes its own notice first.
			if (resetPending || !IsHandleCreated) return;
			resetPending = true;
			BeginInvoke(new MethodInvoker(() =>
			{
				resetPending = false;
				if (BindingSource != null) BindingSource.ResetBindings(false);
			}));
		}

		public void Add(object item)
		{
			BindingSource.Add(item);
		}

		public int GetSelectedCount()
		{
			return SelectedRows.Count;
		}

		public object GetSelectedObject()
		{
			return SelectedRows.Count > 0 ? SelectedRows[0].DataBoundItem : null;
		}

		public IEnumerable GetSelectedObjects()
		{
			List<object> result = new List<object>();
			foreach (DataGridViewRow row in SelectedRows)
				result.Add(row.DataBoundItem);
			return result;
		}

		public void RefreshCurrentItem(object item)
		{
			int index = BindingSource.IndexOf(item);
			if (index >= 0) BindingSource.ResetItem(index);
		}

		public void RemoveCurrent()
		{
			BindingSource.RemoveCurrent();
		}
	}
}
