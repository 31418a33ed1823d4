using System;
using System.Text.RegularExpressions;

namespace NETCommon
{
	public static class Utils
	{
		/// <summary>
		/// The messages of the exception and of every inner exception, one per line.
		/// </summary>
		public static string GetExceptionMessage(this Exception ex)
		{
			string res = "";
			while (ex != null)
			{
				if (res != "") res += "\r\n";
				res += ex.Message;
				ex = ex.InnerException;
			}
			return res;
		}

		/// <summary>
		/// A single address of the form name@domain.tld, without display name or spaces.
		/// </summary>
		public static bool ValidateEmail(string email)
		{
			if (string.IsNullOrEmpty(email)) return false;
			return Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
		}
	}
}
