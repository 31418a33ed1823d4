using System.Text.RegularExpressions;

namespace renteBex.SplitByText
{
    /// <summary>
    /// Matches text against a wildcard pattern: "*" stands for any run of characters, "?" for one
    /// character, and the pattern must cover the whole text. Case is ignored.
    /// </summary>
    internal static class Wildcard
    {
        public static bool CheckString(string text, string pattern)
        {
            if (text == null || pattern == null)
                return false;
            string regex = "^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$";
            return Regex.IsMatch(text, regex, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }
    }
}
