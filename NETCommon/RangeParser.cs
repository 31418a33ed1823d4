using System;
using System.Collections.Generic;

namespace NETCommon
{
	/// <summary>
	/// Parses page ranges such as "1,3-5,8-": numbers are kept within Min..Max, an open end runs
	/// to Max, and each number comes once, in the order given.
	/// </summary>
	public class RangeParser
	{
		private readonly string range;

		public RangeParser(string range)
		{
			this.range = range ?? "";
			Min = 1;
			Max = int.MaxValue;
		}

		public int Min { get; set; }
		public int Max { get; set; }

		public IEnumerable<int> Parse()
		{
			List<int> result = new List<int>();
			foreach (string part in range.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string p = part.Trim();
				int dash = p.IndexOf('-');
				int from, to;
				if (dash < 0)
					from = to = int.Parse(p);
				else
				{
					string a = p.Substring(0, dash).Trim(), b = p.Substring(dash + 1).Trim();
					from = a == "" ? Min : int.Parse(a);
					to = b == "" ? Max : int.Parse(b);
				}
				for (int i = Math.Max(from, Min); i <= Math.Min(to, Max); i++)
					if (!result.Contains(i)) result.Add(i);
			}
			return result;
		}
	}
}
