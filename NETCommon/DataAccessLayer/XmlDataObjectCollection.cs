/*
 * Keeps the items in a plain List<T> that a bound grid can edit through both the generic and the
 * non-generic list interfaces. Each member that changes the list updates the shared items list and
 * then calls OnChanged, so listeners can redraw; the read-only members pass straight through to
 * the list. The non-generic IList members cast to T and call the generic Add, Insert and Remove,
 * so overrides of those also run for grid edits.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace NETCommon.DataAccessLayer
{
	/// <summary>
	/// A list that is also an XmlDataObject. Changes made through it raise Changed, so a grid
	/// bound to it can follow.
	/// </summary>
	public abstract class XmlDataObjectCollection<T> : XmlDataObject, IList<T>, IList, IChangingList
	{
		/// <summary>
		/// Derived classes may write to items directly, as a reload does, and then raise no Changed
		/// unless they call OnChanged themselves.
		/// </summary>
		protected readonly List<T> items = new List<T>();

		public event EventHandler Changed;

		protected void OnChanged()
		{
			if (Changed != null) Changed(this, EventArgs.Empty);
		}

		public int Count { get { return items.Count; } }

		public T this[int index]
		{
			get { return items[index]; }
			set { items[index] = value; OnChanged(); }
		}

		public virtual void Add(T item)
		{
			items.Add(item);
			OnChanged();
		}

		public void AddRange(T[] range)
		{
			items.AddRange(range);
			OnChanged();
		}

		public virtual void Insert(int index, T item)
		{
			items.Insert(index, item);
			OnChanged();
		}

		public virtual bool Remove(T item)
		{
			bool removed = items.Remove(item);
			// Changed is raised even when the item was not found and removed is false.
			OnChanged();
			return removed;
		}

		public virtual void RemoveAt(int index)
		{
			items.RemoveAt(index);
			OnChanged();
		}

		public virtual void Clear()
		{
			items.Clear();
			OnChanged();
		}

		public int IndexOf(T item) { return items.IndexOf(item); }
		public bool Contains(T item) { return items.Contains(item); }
		public T[] ToArray() { return items.ToArray(); }
		public void CopyTo(T[] array, int arrayIndex) { items.CopyTo(array, arrayIndex); }
		public IEnumerator<T> GetEnumerator() { return items.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
		bool ICollection<T>.IsReadOnly { get { return false; } }

		/// <summary>
		/// The index reported is Count - 1, the slot Add appends to; e.g. three items before the
		/// call gives index 3.
		/// </summary>
		int IList.Add(object value) { Add((T)value); return items.Count - 1; }
		/// <summary>
		/// A value of another type, or null, fails the is test, so the result is false rather than
		/// an invalid cast.
		/// </summary>
		bool IList.Contains(object value) { return value is T && Contains((T)value); }
		int IList.IndexOf(object value) { return value is T ? IndexOf((T)value) : -1; }
		void IList.Insert(int index, object value) { Insert(index, (T)value); }
		void IList.Remove(object value) { if (value is T) Remove((T)value); }
		object IList.this[int index] { get { return this[index]; } set { this[index] = (T)value; } }
		bool IList.IsReadOnly { get { return false; } }
		bool IList.IsFixedSize { get { return false; } }
		void ICollection.CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return ((ICollection)items).SyncRoot; } }
	}

	public interface IChangingList
	{
		event EventHandler Changed;
	}
}
