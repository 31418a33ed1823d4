/*
 * Stores named values as strings. Booleans are written with bool.ToString and read back with
 * bool.TryParse, so a missing name or unparsable text returns the given default.
 */
using System.Collections.Generic;

namespace NETCommon.DataAccessLayer
{
	/// <summary>
	/// Named values passed between the actions of one run.
	/// </summary>
	public class PropertyDictionary
	{
		private readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public string ReadString(string name, string defaultValue)
		{
			string value;
			return values.TryGetValue(name, out value) ? value : defaultValue;
		}

		public void WriteString(string name, string value)
		{
			// Writing a name that already exists replaces its value.
			values[name] = value;
		}

		public bool ReadBool(string name, bool defaultValue)
		{
			bool value;
			return bool.TryParse(ReadString(name, ""), out value) ? value : defaultValue;
		}

		public void WriteBool(string name, bool value)
		{
			WriteString(name, value.ToString());
		}
	}
}
