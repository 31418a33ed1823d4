/*
 * Parses a page range such as "3" or "2-5" into 1-based bounds and tests whether a 0-based page
 * index falls inside them.
 */
using System;

namespace PDFmdxControl
{
    class RunnerPair
    {
        private int p1 = -1;
        private int p2 = -1;
        internal bool SetPair(string text)
        {
            string[] sp = text.Split(new char[] { '-' });
            if ((sp.Length < 1) || (sp.Length > 2))
                return false;
            if (!int.TryParse(sp[0], out p1))
                return false;
            if (p1 < 1)
                return false;
            // A single number selects one page, so "4" gives 4-4.
            if (sp.Length == 1)
                p2 = p1;
            else
            {
                if (!int.TryParse(sp[1], out p2))
                    return false;
                if (p2 < p1)
                    return false;
            }
            return true;
        }
        internal bool Check(int page)
        {
            // The page argument is 0-based, so page 0 matches a range starting at 1.
            return ((page + 1 >= p1) && (page + 1 <= p2));
        }
    }
}
