using System;

namespace PDFSign
{
    internal class ProfilesComparer : System.Collections.Generic.IComparer<string>
    {
        /// <summary>
        /// -1, если x==default (1, если y==default; 0, если оба)
        /// при остальных случаях - как и было
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public int Compare(string x, string y)
        {
            if (x.ToLower() == "default")
                return y.ToLower() == "default" ? 0 : -1;
            else if (y.ToLower() == "default")
                return 1;
            else return x.CompareTo(y);
        }
    }
}
