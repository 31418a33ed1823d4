using System.Collections.Generic;

namespace NETCommon
{
	/// <summary>
	/// Named values shared by the program and the plug-ins it loads into the same process.
	/// </summary>
	public static class GlobalProperties
	{
		private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static void Set(string name, object value)
		{
			lock (values) values[name] = value;
		}

		public static string GetString(string name, string defaultValue)
		{
			object value;
			lock (values)
				if (!values.TryGetValue(name, out value) || value == null) return defaultValue;
			return value.ToString();
		}
	}
}
