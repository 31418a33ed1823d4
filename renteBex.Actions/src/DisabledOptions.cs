/*
 * Keeps a list of disabled option names, which are loaded from and saved to a single
 * comma-separated "options" value. Options hands out a copy of that list.
 */
using System.Collections.Generic;
using System.Xml;
using NETCommon.DataAccessLayer;

namespace renteBex.Actions
{
	/// <summary>
	/// The list of disabled options.
	/// </summary>
	public class DisabledOptions : XmlDataObject
	{
		public DisabledOptions()
		{
		}

		List<string> optionNames = new List<string>();

		public override void ReadFromXml(XmlElement el)
		{
			var rw = new ElementRW(el);
			optionNames.Clear();
			// Empty entries are dropped, so "a,,b," yields two names. Whitespace around a name is
			// kept.
			optionNames.AddRange(rw.GetString("options", "").Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries));
		}

		public override void WriteToXml(XmlWriter writer, bool writeElement)
		{
			string disOptions = "";
			foreach (var name in optionNames)
			{
				disOptions += name + ",";
			}
			// Removes the comma appended after the last name, so "a,b," becomes "a,b".
			disOptions = disOptions.Trim(new char[] { ',' });
			
			using (var rw = new ElementRW(writer, writeElement ? "disabled-options" : ""))
			{
				rw.WriteString("options", disOptions);
			}
		}

		public IList<string> Options
		{
			get
			{
				// Returns an array copy, so callers cannot change the stored list. Because an
				// array is fixed-size, calling Add through IList throws.
				return optionNames.ToArray();
			}
		}
	}
}
