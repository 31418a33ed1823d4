/*
 * Builds and stores a tree of filters, much like BrimelorCondition. A leaf takes its Name from the
 * "name" attribute and carries text, area, mode, layout, level, case flag and negation. A group
 * node takes its Name from the uppercased element name. LoadFilters turns an XML element into the
 * tree, SaveFilters writes it back, and CopyTo makes a deep copy. GetParam cuts a keyed value out
 * of a string, returning "" when the value is empty.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace PDFmdx
{
    /// <summary>
    /// Defines a filter used in the naming and catalog field filling functions.
    /// 
    /// A filter can be made up of nested sub-filters.
    /// 
    /// A filter can be a sub-filter of another filter.
    /// </summary>
    public class BrimelorFilter
    {
        private string name = "";
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        /// <summary>
        /// Force is set only through its property. The constructor, CopyTo, LoadFilters and
        /// SaveFilters do not read or write it.
        /// </summary>
        public bool Force
        {
            get;
            set; 
        } = false;

        private string layout = "";
        public string Layout
        {
            get
            {
                return layout;
            }
            set
            {
                layout = value;
            }
        }

        private string text = "";
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }
        private string field = "";
        public string Field
        {
            get
            {
                return field;
            }
            set
            {
                field = value;
            }
        }
        /// <summary>
        /// Mode is an opaque integer. It defaults to 1 for new and group nodes and is read from XML
        /// with int.Parse.
        /// </summary>
        private int mode = 1;
        public int Mode
        {
            get
            {
                return mode;
            }
            set
            {
                mode = value;
            }
        }
        private int level = 0;
        public int Level
        {
            get
            {
                return level;
            }
            set
            {
                level = value;
            }
        }
        /// <summary>
        /// Defaults to true for new and group nodes. From XML, only "yes" gives true.
        /// </summary>
        private bool ignoreCase = true;
        public bool IgnoreCase
        {
            get
            {
                return ignoreCase;
            }
            set
            {
                ignoreCase = value;
            }
        }
        private bool not = false;
        public bool Not
        {
            get
            {
                return not;
            }
            set
            {
                not = value;
            }
        }
        private List<BrimelorFilter> filters = new List<BrimelorFilter>();
        /// <summary>
        /// Each read returns a new array, so use AddFilter to change the children.
        /// </summary>
        public BrimelorFilter[] Filters
        {
            get
            {
                return filters.ToArray();
            }
        }
        public BrimelorFilter(bool not, string name, string text, string area, int mode, string layout, int level, bool ignoreCase)
        {
            this.not = not;
            this.name = name;
            this.text = text;
            this.field = area;
            this.mode = mode;
            this.layout = layout;
            this.level = level;
            this.ignoreCase = ignoreCase;
        }
        /// <summary>
        /// The target's old children are cleared first. Each child is then copied into a new node
        /// recursively, so the copy shares no filter objects with this tree.
        /// </summary>
        public void CopyTo(BrimelorFilter filter)
        {
            filter.Clear();
            filter.Not = this.not;
            filter.Name = this.name;
            filter.Field = this.Field;
            filter.Text = this.text;
            filter.Mode = this.mode;
            filter.Layout = this.layout;
            filter.Level = this.level;
            filter.IgnoreCase = this.ignoreCase;

            foreach (BrimelorFilter sub in filters)
            {
                BrimelorFilter f = new BrimelorFilter(false, "", "", "", 1, "", 0, true);
                sub.CopyTo(f);
                filter.AddFilter(f);
            }
        }
        public void AddFilter(BrimelorFilter filter)
        {
            filters.Add(filter);
        }
        public void Clear()
        {
            filters.Clear();
        }

        /// <summary>
        /// Loads a filter by parsing the filter xml element.
        /// </summary>
        /// <param name="el">The filter xml element.</param>
        /// <param name="filter">[out] The BrimelorFilter object.</param>
        public static void LoadFilters(XmlElement el, BrimelorFilter filter)
        {
            // The loop casts each child node to XmlElement, so a comment or other non-element
            // child throws InvalidCastException instead of being skipped.
            foreach (XmlElement child in el.ChildNodes)
            {
                // The match is case-sensitive. Only "filter" is read as a leaf, and any other
                // element, such as "Filter", "or" or "separator", becomes a group.
                if (child.Name == "filter")
                {
                    bool not = false;
                    if (child.HasAttribute("not"))
                        not = child.Attributes["not"].Value == "yes";

                    int level = 0;
                    if (child.HasAttribute("level"))
                    {
                        // A non-numeric level throws FormatException.
                        level = int.Parse(child.Attributes["level"].Value);
                    }
                    // name, text, area, mode, layout and ignore-case are required; level and not
                    // are optional. A leaf's Name comes from its name attribute. SaveFilters
                    // writes a node as a filter element when its Name is "filter" in any case, or
                    // when it has no sub-filters and is no OR, AND or separator node; otherwise the
                    // node is saved as a group element.
                    filter.AddFilter(new BrimelorFilter(not, child.Attributes["name"].Value, child.Attributes["text"].Value, child.Attributes["area"].Value, int.Parse(child.Attributes["mode"].Value), child.Attributes["layout"].Value, level, child.Attributes["ignore-case"].Value == "yes"));
                }
                else
                {
                    // Group nodes get fixed defaults: empty text, area and layout, mode 1, level 0
                    // and ignore case on. Attributes on a group element are not read.
                    BrimelorFilter f = new BrimelorFilter(false, child.Name.ToUpper(), "", "", 1, "", 0, true);
                    filter.AddFilter(f);
                    LoadFilters(child, f);
                }
            }
        }
        /// <summary>
        /// Same as BrimelorCondition.GetParam, except an empty value is returned as "". A found key with
        /// no value and a missing key therefore look alike.
        /// </summary>
        public static string GetParam(string s, string[] keys, int index)
        {
            string key = keys[index];
            int n = s.IndexOf(key);
            if (n >= 0)
            {
                int m = s.Length;
                for (int i = index + 1; i < keys.Length; ++i)
                {
                    int j = s.IndexOf(keys[i], n);
                    if (j > 0)
                    {
                        m = j;
                        break;
                    }
                }

                // With keys {"name:", " size:"} and index 0, "name:Foo size:10" gives "Foo", and
                // "name: size:10" gives "".
                return s.Substring(n + key.Length, m - n - key.Length);
            }

            return "";
        }
        /// <summary>
        /// Each leaf is written with all eight attributes, so every attribute that LoadFilters
        /// requires is present when the file is read back. Each group becomes an element named by
        /// its lowercased Name and is filled by recursion.
        /// </summary>
        public static void SaveFilters(XmlElement el, BrimelorFilter filter)
        {
            foreach (BrimelorFilter af in filter.Filters)
            {
                if (af.Name.ToLower() == "filter" || (af.Filters.Length == 0 && af.Name.ToLower() != "or" && af.Name.ToLower() != "and" && af.Name.ToLower() != "separator"))
                {
                    XmlElement f = el.OwnerDocument.CreateElement("filter");
                    XmlAttribute name = el.OwnerDocument.CreateAttribute("name");
                    name.Value = af.Name;
                    f.Attributes.Append(name);

                    XmlAttribute text = el.OwnerDocument.CreateAttribute("text");
                    text.Value = af.Text;
                    f.Attributes.Append(text);

                    XmlAttribute area = el.OwnerDocument.CreateAttribute("area");
                    area.Value = af.Field;
                    f.Attributes.Append(area);

                    XmlAttribute mode = el.OwnerDocument.CreateAttribute("mode");
                    mode.Value = af.Mode.ToString();
                    f.Attributes.Append(mode);

                    XmlAttribute layout = el.OwnerDocument.CreateAttribute("layout");
                    layout.Value = af.Layout;
                    f.Attributes.Append(layout);

                    XmlAttribute level = el.OwnerDocument.CreateAttribute("level");
                    level.Value = af.Level.ToString();
                    f.Attributes.Append(level);

                    XmlAttribute ignoreCase = el.OwnerDocument.CreateAttribute("ignore-case");
                    ignoreCase.Value = af.IgnoreCase ? "yes" : "no";
                    f.Attributes.Append(ignoreCase);

                    XmlAttribute not = el.OwnerDocument.CreateAttribute("not");
                    not.Value = af.Not ? "yes" : "no";
                    f.Attributes.Append(not);

                    el.AppendChild(f);
                }
                else
                {
                    XmlElement a = el.OwnerDocument.CreateElement(af.Name.ToLower());
                    el.AppendChild(a);
                    SaveFilters(a, af);
                }
            }
        }
    }
}
