/*
 * Builds and stores a tree of conditions. A node whose Name is "condition" in any case is a leaf
 * that carries a test: type, text, pages, area, wildcards, layout, tolerance, distance and
 * negation. Every other node is a group, named by its uppercased XML element name, and a separator
 * group also holds a label text. LoadConditions turns an XML element into such a tree and
 * SaveConditions writes it back. The load uppercases group names and the save lowercases them, so
 * a group's Name survives a round trip. CopyTo makes a deep copy, and GetFields gathers the
 * distinct area names used anywhere in the tree.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace PDFmdx
{
    /// <summary>
    /// A condition can be made up of sub-conditions nested like LISP expressions.
    /// </summary>
    public class BrimelorCondition
    {
        /// <summary>
        /// These are the child nodes. Only AddCondition and Clear change the list.
        /// </summary>
        private List<BrimelorCondition> conditions = new List<BrimelorCondition>();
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

        private bool tagged = false;
        public bool Tagged
        {
            get
            {
                return tagged;
            }
            set
            {
                tagged = value;
            }
        }

        /// <summary>
        /// The constructor assigns every field, so the field initializers below (pages "1-$",
        /// distance 2) are always replaced by the arguments.
        /// </summary>
        public BrimelorCondition(bool not, string type, string name, string text, string pages, string area, bool wild, string layout, bool toler, int distance)
        {
            this.not = not;
            this.type = type;
            this.name = name;
            this.pages = pages;
            this.text = text;
            this.field = area;
            this.wild = wild;
            this.layout = layout;
            this.toler = toler;
            this.distance = distance;
        }
        private string type = "";
        public string Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }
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
        private string pages = "1-$";
        public string Pages
        {
            get
            {
                return pages;
            }
            set
            {
                pages = value;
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
        private bool wild = false;
        public bool Wild
        {
            get
            {
                return wild;
            }
            set
            {
                wild = value;
            }
        }

        private bool toler = false;
        public bool Toler
        {
            get
            {
                return toler;
            }
            set
            {
                toler = value;
            }
        }
        private int distance = 2;
        public int Distance
        {
            get
            {
                return distance;
            }
            set
            {
                distance = value;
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
        /// <summary>
        /// Each read returns a new array. Changing that array does not change this node, so add
        /// children with AddCondition.
        /// </summary>
        public BrimelorCondition[] Conditions
        {
            get
            {
                return conditions.ToArray();
            }
        }

        /// <summary>
        /// Walks the tree depth-first, this node before its children, so the field names come back
        /// in the order they first appear.
        /// </summary>
        public string[] GetFields()
        {
            List<string> fields = new List<string>();
            this.GetFields(this, fields);
            return fields.ToArray();
        }
        /// <summary>
        /// The check compares lowercased strings, so the first spelling seen wins. Adding "Date"
        /// and then "DATE" keeps only "Date". The check scans the list linearly on each call.
        /// </summary>
        private void AddToList(string s, List<String> list)
        {
            bool found = false;

            foreach (string f in list)
            {
                if (s.ToLower() == f.ToLower())
                {
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                list.Add(s);
            }
        }
        /// <summary>
        /// Nodes with an empty Field, such as groups, add nothing, but their children are still
        /// visited.
        /// </summary>
        private void GetFields(BrimelorCondition cond, List<string> fields)
        {
            if (cond.Field.Length > 0)
                this.AddToList(cond.Field, fields);

            foreach (BrimelorCondition c in cond.Conditions)
            {
                this.GetFields(c, fields);
            }
        }

        /// <summary>
        /// The target's own children are cleared first, so its old subtree is dropped rather than
        /// merged. Each child is rebuilt as a new node and copied recursively. The two trees
        /// therefore share no BrimelorCondition objects.
        /// </summary>
        public void CopyTo(BrimelorCondition cond)
        {
            cond.Clear();
            cond.Not = this.not;
            cond.Field = this.Field;
            cond.Name = this.name;
            cond.Pages = this.pages;
            cond.Text = this.text;
            cond.Type = this.type;
            cond.Wild = this.wild;
            cond.Toler = this.toler;
            cond.Distance = this.distance;
            cond.layout = this.layout;

            foreach (BrimelorCondition c in conditions)
            {
                BrimelorCondition cc = new BrimelorCondition(false, "", "", "", "", "", false, "", false, 2);
                c.CopyTo(cc);
                cond.AddCondition(cc);
            }
        }
        public void AddCondition(BrimelorCondition condition)
        {
            conditions.Add(condition);
        }

        public void Clear()
        {
            conditions.Clear();
        }

        /// <summary>
        /// Non-element children such as comments are skipped. Element names are compared in
        /// lowercase. A "condition" element becomes a leaf, a "separator" element becomes a
        /// labelled group, and any other element becomes a group that is filled by recursion.
        /// </summary>
        public static void LoadConditions(XmlElement el, BrimelorCondition cond)
        {
            foreach (XmlNode n in el.ChildNodes)
            {
                XmlElement child = n as XmlElement;
                if (child == null)
                    continue;

                if (child.Name.ToLower() == "condition")
                {
                    bool wild = false;
                    if (child.HasAttribute("wildcards"))
                    {
                        // Only the exact value "yes" turns wildcards on.
                        if (child.Attributes["wildcards"].Value == "yes")
                            wild = true;
                    }
                    string layout = "";
                    if (child.HasAttribute("layout"))
                    {
                        layout = child.Attributes["layout"].Value;
                    }

                    // A condition element missing any of type, text, pages or area is skipped
                    // silently, and no node is added for it.
                    if (child.HasAttribute("type") && child.HasAttribute("text") && child.HasAttribute("pages") && child.HasAttribute("area"))
                    {
                        bool toler = false;
                        int dist = 2;
                        // Tolerance and distance are read only when both attributes are present.
                        // If either is missing, the leaf gets false and 2.
                        if (child.HasAttribute("toler") && child.HasAttribute("distance"))
                        {
                            toler = child.Attributes["toler"].Value == "yes";
                            dist = int.Parse(child.Attributes["distance"].Value);
                        }

                        bool not = false;
                        if (child.HasAttribute("not"))
                            not = child.Attributes["not"].Value == "yes";

                        cond.AddCondition(new BrimelorCondition(not,
                            child.Attributes["type"].Value, 
                            child.Name, 
                            child.Attributes["text"].Value, 
                            child.Attributes["pages"].Value, 
                            child.Attributes["area"].Value, 
                            wild, layout, toler, dist));
                    }
                }
                else if (child.Name.ToLower() != "separator")
                {
                    // For example, <and> becomes a group named "AND".
                    BrimelorCondition c = new BrimelorCondition(false, "", child.Name.ToUpper(), "", "", "", false, "", false, 2);
                    cond.AddCondition(c);
                    LoadConditions(child, c);
                }
                else
                {
                    // If the separator has no text attribute, the label is this dashed line.
                    string s = "--------------------------------";
                    if (child.HasAttribute("text"))
                        s = child.Attributes["text"].Value;

                    BrimelorCondition c = new BrimelorCondition(false, "", child.Name.ToUpper(), s, "", "", false, "", false, 2);
                    cond.AddCondition(c);
                    LoadConditions(child, c);
                }
            }
        }

        /// <summary>
        /// Returns the text that follows keys[index], up to the first key after it in array order
        /// that occurs further on, or up to the end of s. A key that is found but has nothing after
        /// it returns a single space, so it can be told apart from a missing key, which returns "".
        /// For example, with keys {"name:", " size:"} and index 0, "name:Foo size:10" gives n=0 and
        /// m=8, so Substring(5, 3) is "Foo", while "name: size:10" gives " ".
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
                    // Later keys are searched only from n onward. The first of them found ends the
                    // value, even if a key further along the array occurs earlier in s.
                    if (j > 0)
                    {
                        m = j;
                        break;
                    }
                }

                s = s.Substring(n + key.Length, m - n - key.Length);
                if (s.Length == 0)
                    s = " ";
                return s;
            }

            return "";
        }

        public static void SaveConditions(XmlElement el, BrimelorCondition cond)
        {
            foreach (BrimelorCondition condition in cond.Conditions)
            {
                // A leaf is written with every attribute, so toler and distance are both present.
                // A later LoadConditions call therefore reads them back instead of using the
                // defaults.
                if (condition.Name.ToLower() == "condition")
                {
                    XmlElement xc = el.OwnerDocument.CreateElement("Condition");
                    XmlAttribute type = el.OwnerDocument.CreateAttribute("type");
                    type.Value = condition.Type.ToString();
                    xc.Attributes.Append(type);

                    XmlAttribute text = el.OwnerDocument.CreateAttribute("text");
                    text.Value = condition.Text;
                    xc.Attributes.Append(text);

                    XmlAttribute pages = el.OwnerDocument.CreateAttribute("pages");
                    pages.Value = condition.Pages;
                    xc.Attributes.Append(pages);

                    XmlAttribute area = el.OwnerDocument.CreateAttribute("area");
                    area.Value = condition.Field;
                    xc.Attributes.Append(area);

                    XmlAttribute wildcards = el.OwnerDocument.CreateAttribute("wildcards");
                    wildcards.Value = condition.Wild ? "yes" : "no" ;
                    xc.Attributes.Append(wildcards);

                    XmlAttribute toler = el.OwnerDocument.CreateAttribute("toler");
                    toler.Value = condition.Toler ? "yes" : "no";
                    xc.Attributes.Append(toler);

                    XmlAttribute distance = el.OwnerDocument.CreateAttribute("distance");
                    distance.Value = condition.Distance.ToString();
                    xc.Attributes.Append(distance);

                    XmlAttribute layout = el.OwnerDocument.CreateAttribute("layout");
                    layout.Value = condition.Layout;
                    xc.Attributes.Append(layout);

                    el.AppendChild(xc);
                    XmlAttribute not = el.OwnerDocument.CreateAttribute("not");
                    not.Value = condition.Not ? "yes" : "no";
                    xc.Attributes.Append(not);
                }
                else if (condition.Name.ToLower() != "separator")
                {
                    // The group is written under its lowercased name. LoadConditions uppercases it
                    // again on reading.
                    XmlElement c = el.OwnerDocument.CreateElement(condition.Name.ToLower());
                    el.AppendChild(c);
                    SaveConditions(c, condition);
                }
                else
                {
                    // A separator is written with only its text attribute.
                    XmlElement c = el.OwnerDocument.CreateElement("Separator");
                    XmlAttribute t = el.OwnerDocument.CreateAttribute("text");
                    t.Value = condition.Text;
                    c.Attributes.Append(t);
                    el.AppendChild(c);
                }
            }
        }
    }
}
