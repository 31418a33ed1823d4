using System.Collections.Generic;
using System.Xml;

namespace PDFmdx
{
    /// <summary>
    /// Merge by key: parts of a split document whose Split field reads the same are joined into
    /// one PDF. Fields name the values that nest and order the parts inside it; each Value is the
    /// order: 0 text ascending, 1 text descending, 2 number ascending, 3 number descending,
    /// -1 by file time.
    /// </summary>
    public class MergeSettings
    {
        string split = "";
        public string Split
        {
            get { return split; }
            set { split = value; }
        }

        KeyValuePair<string, int>[] fields = new KeyValuePair<string, int>[0];
        public KeyValuePair<string, int>[] Fields
        {
            get { return fields; }
            set { fields = value; }
        }

        /// <summary>
        /// Resets to no merge. addedNew tells a new template from a loaded one; both start empty.
        /// </summary>
        public void Clear(bool addedNew)
        {
            split = "";
            fields = new KeyValuePair<string, int>[0];
        }

        public void ToXml(XmlElement e)
        {
            e.SetAttribute("split", split);
            foreach (KeyValuePair<string, int> field in fields)
            {
                XmlElement f = e.OwnerDocument.CreateElement("field");
                f.SetAttribute("name", field.Key);
                f.SetAttribute("order", field.Value.ToString());
                e.AppendChild(f);
            }
        }

        public void FromXml(XmlElement e)
        {
            Clear(false);
            split = e.GetAttribute("split");
            List<KeyValuePair<string, int>> list = new List<KeyValuePair<string, int>>();
            foreach (XmlNode node in e.ChildNodes)
            {
                XmlElement f = node as XmlElement;
                if (f != null && f.Name == "field")
                {
                    int order = 0;
                    int.TryParse(f.GetAttribute("order"), out order);
                    list.Add(new KeyValuePair<string, int>(f.GetAttribute("name"), order));
                }
            }
            fields = list.ToArray();
        }
    }
}
