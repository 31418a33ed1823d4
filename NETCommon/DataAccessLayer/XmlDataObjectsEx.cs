using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;

namespace NETCommon.DataAccessLayer
{
	/// <summary>
	/// A collection stored as a CollectionName element that holds one ElementName element per
	/// item; View describes its grid columns.
	/// </summary>
	public abstract class XmlDataObjectsEx<T> : XmlDataObjectCollection<T>, IXmlDataObjectViewSource where T : IXmlDataObject
	{
		protected abstract string ElementName { get; }
		protected abstract string CollectionName { get; }
		public abstract T CreateElement();

		public virtual XmlDataObjectView View
		{
			get { return new XmlDataObjectView(); }
		}

		/// <summary>
		/// Replaces the items by those of the element; the overridable Remove/Clear are not
		/// called, so a subclass's clean-up does not run for a reload.
		/// </summary>
		public override void ReadFromXml(XmlElement el)
		{
			items.Clear();
			if (el != null)
				foreach (XmlNode node in el.ChildNodes)
				{
					if (node.NodeType != XmlNodeType.Element || node.Name != ElementName) continue;
					T item = CreateElement();
					item.ReadFromXml((XmlElement)node);
					items.Add(item);
				}
			OnChanged();
		}

		/// <summary>
		/// Orders the items by the value of one of their properties.
		/// </summary>
		public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
		{
			List<T> sorted = new List<T>(items);
			sorted.Sort((a, b) => Comparer<object>.Default.Compare(property.GetValue(a), property.GetValue(b)) * (direction == ListSortDirection.Ascending ? 1 : -1));
			items.Clear();
			items.AddRange(sorted);
			OnChanged();
		}

		public override void WriteToXml(XmlWriter writer, bool writeElement)
		{
			using (ElementRW rw = new ElementRW(writer, writeElement ? CollectionName : ""))
			{
				foreach (T item in items)
					using (new ElementRW(writer, ElementName))
						item.WriteToXml(writer, false);
			}
		}
	}
}
