using System;
using System.Collections.Generic;
using System.Text;
using NETCommon.Shell;

namespace NETCommon.Variables
{
	/// <summary>
	/// Replaces %NAME% variables in a text. Names are case-insensitive; an unknown variable stays
	/// as written unless its name is listed in SolveToEmpty, then it becomes empty.
	/// </summary>
	public class VariableSolver
	{
		private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Variables that solve to an empty string when nobody set them.
		/// </summary>
		public static string[] SolveToEmpty { get; set; }

		/// <summary>
		/// With systemVariables, DATE, TIME, WSNAME and NTUSER are set to the current values.
		/// </summary>
		public VariableSolver(bool systemVariables)
		{
			if (!systemVariables) return;
			DateTime now = DateTime.Now;
			values["DATE"] = now.ToString("yyyy-MM-dd");
			values["TIME"] = now.ToString("HH-mm-ss");
			values["WSNAME"] = Environment.MachineName;
			values["NTUSER"] = Environment.UserName;
		}

		public string this[string name]
		{
			get
			{
				string value;
				return values.TryGetValue(name, out value) ? value : null;
			}
			set { values[name] = value; }
		}

		public string Solve(string text)
		{
			return Solve(text, null, false);
		}

		/// <summary>
		/// With isFileName, characters a file name can't hold are replaced by replaceWith in the
		/// variable values put into the text.
		/// </summary>
		public string Solve(string text, string replaceWith, bool isFileName)
		{
			if (string.IsNullOrEmpty(text)) return text;
			StringBuilder result = new StringBuilder();
			int pos = 0;
			while (pos < text.Length)
			{
				int start = text.IndexOf('%', pos);
				int end = start < 0 ? -1 : text.IndexOf('%', start + 1);
				if (end < 0)
				{
					result.Append(text, pos, text.Length - pos);
					break;
				}
				result.Append(text, pos, start - pos);
				string name = text.Substring(start + 1, end - start - 1);
				string value;
				if (!values.TryGetValue(name, out value) && !IsSolvedToEmpty(name))
				{
					// Not a variable: the first % stays text and the second may open one.
					result.Append('%');
					pos = start + 1;
					continue;
				}
				value = value ?? "";
				if (isFileName) value = FileName.ReplaceNotAllowed(value, replaceWith ?? "", true);
				result.Append(value);
				pos = end + 1;
			}
			return result.ToString();
		}

		private static bool IsSolvedToEmpty(string name)
		{
			string[] names = SolveToEmpty;
			return names != null && Array.Exists(names, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
		}
	}
}
