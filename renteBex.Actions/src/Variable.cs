/*
 * Defines a name/value variable stored as XML, and a collection that writes each one as a
 * "variable" element inside "variables". The collection can be deep-copied and searched by name,
 * ignoring case.
 */
using System;
using System.Xml;
using NETCommon.DataAccessLayer;

namespace renteBex.Actions
{
	public class Variable : XmlDataObject
	{
		public string Name { get; set; }
		public string Value { get; set; }
		
		public Variable()
		{
			Name = Value = "";
		}
		
		public override void ReadFromXml(XmlElement el)
		{
			var rw = new ElementRW(el);
			Name = rw.GetString("name");
			Value = rw.GetString("value");
		}

		public override void WriteToXml(XmlWriter writer, bool writeElement)
		{
			using (ElementRW rw = new ElementRW(writer, writeElement ? "variable" : ""))
			{
				rw.WriteString("name", Name);
				rw.WriteString("value", Value);
			}
		}
	}
	
	
	public class VariableCollection : XmlDataObjectsEx<Variable>
	{
		public VariableCollection() : base()
		{
		}
		
		protected override string ElementName 
		{
			get {
				return "variable";
			}
		}
		
		
		protected override string CollectionName
		{
			get
			{
				return "variables";
			}
		}
		
		public override Variable CreateElement()
		{
			return new Variable();
		}
		
		/// <summary>
		/// Builds new Variable objects rather than sharing them, so editing the copy leaves the
		/// original untouched.
		/// </summary>
		public VariableCollection Clone()
		{
			var result = new VariableCollection();
			foreach (var variable in this)
			{
				result.Add(new Variable() { Name = variable.Name, Value = variable.Value});
			}
			return result;
		}
		
		
		
		/// <summary>
		/// Returns the first match after lowercasing both names, so "Path" finds "PATH", and
		/// returns null when nothing matches. A null name argument throws.
		/// </summary>
		public Variable FindByName(string name)
		{
			foreach (var v in this)
			{
				if (v.Name.ToLower() == name.ToLower())
					return v;
			}
			return null;
		}
		
	}
}
