using System;
using System.Reflection;

namespace NETCommon
{
	/// <summary>
	/// Reads and writes properties of an object by name, public or not (action settings pages set
	/// their action's properties this way).
	/// </summary>
	public class Reflection
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
		private readonly object target;

		public Reflection(object target)
		{
			this.target = target;
		}

		public object this[string name]
		{
			get { return GetProperty(name).GetValue(target, null); }
			set { GetProperty(name).SetValue(target, value, null); }
		}

		private PropertyInfo GetProperty(string name)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				PropertyInfo p = t.GetProperty(name, Flags | BindingFlags.DeclaredOnly);
				if (p != null) return p;
			}
			throw new MissingMemberException(target.GetType().FullName, name);
		}
	}
}
