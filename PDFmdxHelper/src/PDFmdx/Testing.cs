/*
 * Models the outcome of testing a document against templates and applies filters to it. TestResult
 * keeps a map of TestPage objects sorted by page number. Each page holds field triades (field,
 * text, value and rectangles) and nested TestGroup objects, alongside deleted and blank page
 * lists, a page translation table and merge/split structures. TestTriade.Filter evaluates a
 * BrimelorFilter tree and records whether it matched and at what target level. ProcessFilters then
 * turns those results into ToSkip flags, so Filter must run on the triades first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using PDFmdxCore;
using System.Windows.Forms;
using Vintasoft.Barcode;
using VintaPlugin;
using System.Text.RegularExpressions;
using System.Xml.XPath;

namespace PDFmdx
{
    public class TestTriade
    {
        public string TestField
        {
            get { return testField; }
            set { testField = value; }
        }
        public string TestText
        {
            get { return testText; }
            set { testText = value; }
        }
        public string TestValue
        {
            get { return testValue; }
            set { testValue = value; }
        }
        public RectangleF GroupRect
        {
            get { return groupRect; }
            set { groupRect = value; }
        }
        public RectangleF AreaRect
        {
            get { return areaRect; }
            set { areaRect = value; }
        }
        public int Page
        {
            get { return page; }
        }
        public int Level
        {
            get { return level; }
        }

        public bool Filtered
        {
            get
            {
                return filtered;
            }
        }
        public float Y
        {
            get { return y; }
            set { y = value; }
        }

        /// <summary>
        /// Stores the result in Filtered. TargetLevel is not reset first, so it keeps its previous
        /// value unless a level selector or a successful leaf sets it.
        /// </summary>
        public void Filter(BrimelorFilter filter, string layout)
        {
            filtered = FilterTriade(filter, layout);
        }

        /// <summary>
        /// 0 is the default. Level selectors set 1, 2 or 3, and a successful leaf copies
        /// filter.Level; ProcessFilters reads the value to decide what gets skipped.
        /// </summary>
        public int TargetLevel = 0;

        /// <summary>
        /// Evaluates the tree recursively on lowercased filter names. root and or are true when any
        /// child is true and stop at the first such child, so an empty child list gives false. and
        /// is true when no child is false, so an empty list gives true. filter is a leaf, and any
        /// other name gives false. Since TargetLevel is set by leaves as they succeed, the last
        /// successful leaf evaluated decides it.
        /// </summary>
        private bool FilterTriade(BrimelorFilter filter, string layout)
        {
            bool ret = false;
            string xml = filter.Name.ToLower();
            //filter všeho
            if (xml == "root")
            {
                foreach (BrimelorFilter f in filter.Filters)
                {
                    if (FilterTriade(f, layout))
                    {
                        ret = true;
                        break;
                    }
                }
            }
            //filter or
            if (xml == "or")
            {
                foreach (BrimelorFilter f in filter.Filters)
                {
                    if (FilterTriade(f, layout))
                    {
                        ret = true;
                        break;
                    }
                }
            }
            if (xml == "and")
            {
                ret = true;
                foreach (BrimelorFilter f in filter.Filters)
                {
                    if (!FilterTriade(f, layout))
                    {
                        ret = false;
                        break;
                    }
                }
            }
            //jednotlivý filter
            if (xml == "filter")
            {
                //filtování úrovně
                if (filter.Field.StartsWith("<"))
                {
                    // A field starting with < makes the leaf a level selector. Text d, g or s in
                    // any case sets TargetLevel to 1, 2 or 3 and returns true at once, before Not
                    // is applied. Any other text falls through to the normal comparison below.
                    if (filter.Text.ToLower() == "d")
                    {
                        TargetLevel = 1;
                        return true;
                    }
                    if (filter.Text.ToLower() == "g")
                    {
                        TargetLevel = 2;
                        return true;
                    }
                    if (filter.Text.ToLower() == "s")
                    {
                        TargetLevel = 3;
                        return true;
                    }
                }

                // An empty filter field matches every triade field, and an empty filter layout
                // matches every layout; non-empty ones are compared case-sensitively.
                if (TestField == filter.Field || filter.Field.Length == 0)
                {
                    if (filter.Layout.Length == 0 || filter.Layout == layout)
                    {
                        // Both sides are trimmed and, with IgnoreCase, lowercased. For mode 1 with
                        // text " ABC " and value "xabcx", tcom becomes "abc", which the value
                        // contains, so the leaf is true.
                        string str = TestValue.Trim();
                        string tcom = filter.Text.Trim();
                        if (filter.IgnoreCase)
                        {
                            str = str.ToLower();
                            tcom = tcom.ToLower();
                        }
                        //přesná shoda
                        if (filter.Mode == 0)
                        {
                            if (str == tcom)
                            {
                                ret = true;
                            }
                        }
                        //obsahuje
                        if (filter.Mode == 1)
                        {
                            if (str.Contains(tcom))
                            {
                                ret = true;
                            }
                        }
                        //masky
                        if (filter.Mode == 2)
                        {
                            // The pattern is passed first, and any result above zero counts as a
                            // match.
                            ret = VintaEngine.MatchWild(tcom, str) > 0;
                        }
                        if (filter.Mode == 3)
                        {
                            // The filter text is used as a regular expression. With IgnoreCase the
                            // pattern is lowercased along with the value, and an invalid pattern
                            // makes Regex.IsMatch throw ArgumentException.
                            ret = Regex.IsMatch(str, tcom);
                        }
                        //prázdná hodnota
                        if (filter.Mode == 4)
                        {
                            // True for any non-blank value, whatever the filter text. Modes
                            // outside 0 to 4 leave ret false, which Not can still turn true.
                            ret = str.Trim().Length > 0;
                        }
                        //invert
                        if (filter.Not)
                        {
                            ret = !ret;
                        }
                        // Only a true result, after Not, copies the leaf's Level.
                        if (ret)
                        {
                            TargetLevel = filter.Level;
                        }
                    }
                }
            }
            return ret;
        }

        public TestTriade(string field, string text, string value, RectangleF groupRect, int p, RectangleF areaRect, int level)
        {
            testField = field;
            testText = text;
            testValue = value;
            this.groupRect = groupRect;
            this.page = p;
            this.areaRect = areaRect;
            this.level = level;
        }

        private string testField = "";
        private string testText = "";
        private string testValue = "";
        private RectangleF groupRect = RectangleF.Empty;
        private RectangleF areaRect = RectangleF.Empty;
        private int page = 0;
        private int level = 0;
        private bool filtered = false;
        private float y = 0;
    }

    public class TestGroup
    {
        public int Page 
        {
            get { return page; } 
        }
        List<TestTriade> triades = new List<TestTriade>();
        List<TestGroup> groups = new List<TestGroup>();
        private int page = 0;
        public int LastPage = 0;
        /// <summary>
        /// Bottom starts high and Top at zero so the first AddTriade replaces both; a group with no
        /// triades keeps 10000 and 0.
        /// </summary>
        public float Bottom = 10000;
        public float Top = 0;
        public bool ToSkip = false;
        public TestGroup(int page)
        {
            this.page = page;
            this.LastPage = page;
        }

        public TestTriade[] GetTriades()
        {
            return triades.ToArray();
        }

        public TestTriade[] GetTriades(int page)
        {
            List<TestTriade> ret = new List<TestTriade>();
            foreach (TestTriade triade in triades)
            {
                if (triade.Page == page)
                {
                    ret.Add(triade);
                }
            }
            return ret.ToArray();
        }

        public TestGroup[] GetGroups()
        {
            return groups.ToArray();
        }

        public bool HasGroups()
        {
            return groups != null && groups.Count > 0;
        }

        /// <summary>
        /// A group with neither triades nor subgroups is not added.
        /// </summary>
        public void AddGroup(TestGroup group)
        {
            if (group.triades.Count > 0 || group.groups.Count > 0)
            {
                groups.Add(group);
            }
        }

        /// <summary>
        /// Bottom keeps the smallest GroupRect.Bottom and Top the largest GroupRect.Top seen so
        /// far, so triades with bottoms 500 and 300 leave Bottom at 300.
        /// </summary>
        public void AddTriade(TestTriade triade)
        {
            triades.Add(triade);
            if (Bottom > triade.GroupRect.Bottom)
            {
                Bottom = triade.GroupRect.Bottom;
            }
            if (Top < triade.GroupRect.Top)
            {
                Top = triade.GroupRect.Top;
            }
        }

        /// <summary>
        /// For each filtered triade, TargetLevel 1 marks the page, 2 marks the enclosing group, 3
        /// marks this group when it is nested, and 0 marks all that apply. A top-level group has no
        /// parent, so levels 2 and 0 mark the group itself and level 3 marks nothing. In a
        /// subgroup, level 0 marks the page, the parent group and the subgroup. Subgroups are then
        /// processed with this group as their parent. Flags are only set, never cleared.
        /// </summary>
        internal void ProcessFilters(TestPage parentPage, TestGroup parentGroup)
        {
            foreach (TestTriade triade in triades)
            {
                if (triade.Filtered)
                {
                    if (triade.TargetLevel == 0 || triade.TargetLevel == 1)
                    {
                        parentPage.ToSkip = true;
                    }
                    if (triade.TargetLevel == 0 || triade.TargetLevel == 2)
                    {
                        if(parentGroup == null){
                            ToSkip = true;
                        }
                        else
                        {
                            parentGroup.ToSkip = true;
                        }
                    }
                    if ((triade.TargetLevel == 0 || triade.TargetLevel == 3) && parentGroup != null)
                    {
                        this.ToSkip = true;
                    }
                }
            }
            foreach (TestGroup tgroup in groups)
            {
                tgroup.ProcessFilters(parentPage, this);
            }
        }
    }


    public class TestPage
    {
        List<TestTriade> triades = new List<TestTriade>();
        int page = 0;
        public bool ToSkip = false;
        List<TestGroup> groups = new List<TestGroup>();

        public TestPage(int page)
        {
            this.page = page;
        }

        public int GetPage()
        {
            return page;
        }

        public TestTriade[] GetTriades()
        {
            return triades.ToArray();
        }

        /// <summary>
        /// Copies the array into a new list, so later changes to this page's list leave the source
        /// page's list as it was.
        /// </summary>
        public void SetTriades(TestTriade[] triades)
        {
            this.triades = new List<TestTriade>(triades);
        }

        /// <summary>
        /// Triades held directly by the page act only at TargetLevel 0, which marks the page.
        /// Levels 1 to 3 take effect only for triades inside groups, which TestGroup.ProcessFilters
        /// handles with no parent group.
        /// </summary>
        public void ProcessFilters()
        {
            
            foreach (TestTriade triade in triades)
            {
                if (triade.Filtered)
                {
                    if (triade.TargetLevel == 0)
                    {
                        ToSkip = true;
                    }
                }
            }
            foreach (TestGroup group in groups)
            {
                group.ProcessFilters(this, null);
            }
        }

        /// <summary>
        /// A triade whose field name is already on the page takes the old one's place in the list,
        /// so each page has at most one triade per field. The old object is left as it was, since
        /// a page copied from the previous one shares it.
        /// </summary>
        public void AddTriade(TestTriade triade)
        {
            foreach (TestTriade strip in triades)
            {
                if (strip.TestField == triade.TestField)
                {
                    triades[triades.IndexOf(strip)] = triade;
                    return;
                }
            }
            triades.Add(triade);
        }

        public void AddGroup(TestGroup group)
        {
            groups.Add(group);
        }

        public TestGroup[] GetGroups()
        {
            return groups.ToArray();
        }
    }

    public class TestSplit
    {
        public int[] GetPages()
        {
            return pages.ToArray();
        }
        public void AddPage(int page)
        {
            pages.Add(page);
        }
        List<int> pages = new List<int>();
    }

    /// <summary>
    /// Pairs a primary flag with an ordered list of TestSplit page lists; no checks are made on the
    /// pages.
    /// </summary>
    public class TestMerge
    {
        public bool IsPrimary()
        {
            return primary;
        }
        bool primary = false;
        List<TestSplit> splits = new List<TestSplit>();
        public TestMerge(bool primary)
        {
            this.primary = primary;
        }
        public void AddSplit(TestSplit split)
        {
            splits.Add(split);
        }
        public TestSplit[] GetSplits()
        {
            return splits.ToArray();
        }
    }


    public class TestResult
    {
        public bool FromTest
        {
            get
            {
                return fromTest;
            }
            set
            {
                fromTest = value;
            }
        }
        public bool Match
        {
            get
            {
                return match;
            }
            set
            {
                match = value;
            }
        }
        public string Template { get; set; }
        public string Layout { get; set; }
        public bool DeleteOnly
        {
            get
            {
                return deleteOnly;
            }
        }
        /// <summary>
        /// A page already listed is not added again, so each blank page appears once.
        /// </summary>
        public void AddBlankPage(int page)
        {
            bool found = false;
            foreach (int blank in blankPages)
            {
                if (blank == page)
                {
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                blankPages.Add(page);
            }
        }
        public bool IsBlank(int page)
        {
            foreach (int p in blankPages)
            {
                if (p == page)
                {
                    return true;
                }
            }
            return false;
        }

        bool fromTest = true;
        bool match = false;
        public bool ToSkip = false;
        bool deleteOnly = false;
        public TestResult(bool deleteOnly)
        {
            this.deleteOnly = deleteOnly;
            Template = "";
            Layout = "";
        }

        /// <summary>
        /// Sorted by page number, so GetPages returns the keys in ascending order.
        /// </summary>
        SortedDictionary<int, TestPage> pages = new SortedDictionary<int, TestPage>();
        /// <summary>
        /// Maps a 0-based index to a page number; TranslatePage reads it forward and OrigPage in
        /// reverse.
        /// </summary>
        List<int> translation = new List<int>();

        /// <summary>
        /// deletedB holds pages passed to DeletePage with before set, deleted holds the others, and
        /// neither list drops duplicates.
        /// </summary>
        List<int> deleted = new List<int>();
        List<int> deletedB = new List<int>();
        List<int> blankPages = new List<int>();

        public Dictionary<string, BrimelorTemplate> TemplatesCache = new Dictionary<string, BrimelorTemplate>();

        public Dictionary<string, string> NotPlaced = new Dictionary<string, string>();

        /// <summary>
        /// Maps a page number counted after deletions back to its number before them. It walks the
        /// sorted deleted pages and steps past each one at or below the running value. With deleted
        /// pages 2 and 4, page 3 becomes 4 at deleted page 2 and then 5 at deleted page 4. A page
        /// listed twice is counted twice.
        /// </summary>
        public int GetOrigPage(int page, bool before)
        {
            foreach (int n in GetDeletedPages(before))
            {
                if (n <= page)
                {
                    page++;
                }
            }
            return page;
        }

        public void DeletePage(int page, bool before)
        {
            if (before)
            {
                deletedB.Add(page);
            }
            else
            {
                deleted.Add(page);
            }
        }
        /// <summary>
        /// Sorts the stored list in place, then returns a copy.
        /// </summary>
        public int[] GetDeletedPages(bool before)
        {
            if (before)
            {
                deletedB.Sort();
                return deletedB.ToArray();
            }
            else
            {
                deleted.Sort();
                return deleted.ToArray();
            }
        }

        /// <summary>
        /// Union of both lists with duplicates removed, in ascending order. For example, deleted
        /// {5, 2} and deletedB {2, 7} give {2, 5, 7}.
        /// </summary>
        public int[] GetDeletedPages()
        {
            List<int> both = new List<int>();
            foreach (int a in deleted)
            {
                bool found = false;
                foreach (int b in both)
                {
                    if (a == b)
                    {
                        found = true;
                    }
                }
                if (!found)
                {
                    both.Add(a);
                }
            }
            foreach (int a in deletedB)
            {
                bool found = false;
                foreach (int b in both)
                {
                    if (a == b)
                    {
                        found = true;
                    }
                }
                if (!found)
                {
                    both.Add(a);
                }
            }
            both.Sort();
            return both.ToArray();
        }

        public void ClearTranslation()
        {
            translation.Clear();
        }
        public void AddTranslation(int page)
        {
            translation.Add(page);
        }
        /// <summary>
        /// Indexes outside the table fall back to page + 1. With translation {3, 5}, 1 gives 5 and
        /// 4 gives 5.
        /// </summary>
        public int TranslatePage(int page)
        {
            if (page < translation.Count && page >= 0)
            {
                return translation[page];
            }
            return page+1;
        }
        /// <summary>
        /// Returns the first index holding the page, or page - 1 when none does. With translation
        /// {3, 5}, 5 gives 1 and 7 gives 6; with an empty table this inverts TranslatePage.
        /// </summary>
        public int OrigPage(int page)
        {
            for (int i = 0; i < translation.Count; i++)
            {
                if (translation[i] == page)
                {
                    return i;
                }
            }
            return page-1;
        }

        /// <summary>
        /// An existing page is left untouched. The copy below happens only when a page is created,
        /// so adding page 4 before page 3 gives page 4 no inherited triades.
        /// </summary>
        public void AddPage(int page)
        {
            if (pages.ContainsKey(page))
            {
                return;
            }
            TestPage tpage = new TestPage(page);
            pages.Add(page, tpage);
            // A new page starts with a copy of the previous page's triade list, so fields carry
            // over from page to page. The triade objects themselves are shared; AddTriade replaces
            // them on its own page only.
            if (pages.ContainsKey(page - 1))
            {
                tpage.SetTriades(pages[page - 1].GetTriades());
            }
        }

        /// <summary>
        /// Creates the page as AddPage does when needed, then adds a triade with an empty group
        /// rectangle and level 0. A triade for the same field, inherited or added earlier, is
        /// replaced on this page only.
        /// </summary>
        public void AddPageData(int page, string field, string text, string value, RectangleF areaRect)
        {
            TestPage tpage = null;
            if (pages.ContainsKey(page))
            {
                tpage = pages[page];
            }
            else
            {
                tpage = new TestPage(page);
                pages.Add(page, tpage);
                if (pages.ContainsKey(page - 1))
                {
                    tpage.SetTriades(pages[page - 1].GetTriades());
                }
            }
            tpage.AddTriade(new TestTriade(field, text, value, RectangleF.Empty, page, areaRect, 0));
        }

        public void AddMerge(TestMerge merge)
        {
            merges.Add(merge);
        }

        public void ClearMerges()
        {
            merges.Clear();
        }

        /// <summary>
        /// A page created here starts empty, without the previous page's triades that AddPage and
        /// AddPageData would copy.
        /// </summary>
        public TestPage GetPage(int page)
        {
            if (pages.ContainsKey(page))
            {
                return pages[page];
            }
            TestPage tpage = new TestPage(page);
            pages.Add(page, tpage);
            return tpage;
        }

        public int[] GetPages()
        {
            List<int> pages = new List<int>();
            foreach (int i in this.pages.Keys)
            {
                pages.Add(i);
            }

            return pages.ToArray();
        }

        public TestMerge[] GetMerges()
        {
            return merges.ToArray();
        }

        List<TestMerge> merges = new List<TestMerge>();
    }
}
