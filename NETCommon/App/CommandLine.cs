using System;
using System.Collections.Generic;

namespace NETCommon.App
{
	/// <summary>
	/// Options given as /name, /name=value or /name:value (a leading - works as well as /).
	/// Names are case-insensitive; a later option overrides an earlier one of the same name.
	/// </summary>
	public class CommandLine
	{
		private readonly Dictionary<string, string> options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		public CommandLine(string[] args)
		{
			if (args == null) return;
			foreach (string arg in args)
			{
				if (string.IsNullOrEmpty(arg) || (arg[0] != '/' && arg[0] != '-')) continue;
				string option = arg.Substring(1);
				int sep = option.IndexOfAny(new char[] { '=', ':' });
				if (sep < 0) options[option] = "";
				else options[option.Substring(0, sep)] = option.Substring(sep + 1).Trim('"');
			}
		}

		public bool IsOptionExists(string name)
		{
			return options.ContainsKey(name);
		}

		public string GetString(string name, string defaultValue)
		{
			string value;
			return options.TryGetValue(name, out value) ? value : defaultValue;
		}

		public int GetInt32(string name, int defaultValue)
		{
			int value;
			return int.TryParse(GetString(name, ""), out value) ? value : defaultValue;
		}
	}
}
