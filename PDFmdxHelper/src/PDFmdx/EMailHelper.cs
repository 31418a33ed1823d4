using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace PDFmdx
{
    /// <summary>
    /// Finds and checks e-mail addresses in text read from documents.
    /// </summary>
    public static class EMailHelper
    {
        const string Address = @"[A-Za-z0-9._%+\-]+@[A-Za-z0-9.\-]+\.[A-Za-z]{2,}";

        /// <summary>
        /// Every address in the text, in the order found, each once.
        /// </summary>
        public static string[] ExtractAddresses(string text)
        {
            List<string> result = new List<string>();
            foreach (Match m in Regex.Matches(text ?? "", Address))
            {
                if (!result.Contains(m.Value))
                    result.Add(m.Value);
            }
            return result.ToArray();
        }

        public static bool ValidateAddress(string address)
        {
            return address != null && Regex.IsMatch(address.Trim(), "^" + Address + "$");
        }
    }
}
