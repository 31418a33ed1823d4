/*
 * Holds one named output-form layout: an optional prototype file with its bytes, two sliding
 * values, optional per-page shifts and a list of per-field areas, with anchor links between areas.
 * Area lists are edited by name through the add, delete, rename and sync methods, which keep
 * anchor references consistent when an area disappears or is renamed. FromXml rebuilds the whole
 * state from an XML element, looking up prototype bytes in a supplied dictionary before falling
 * back to the file system. ToXml writes the same attributes back, appends an areas element and
 * hands back the prototype bytes for the caller to store.
 */
using System;
using System.IO;
using System.Xml;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;

namespace PDFmdx
{
    /// <summary>
    /// BrimelorLayout (positions and sizes of output-form fields) class
    /// </summary>
    public class BrimelorLayout
    {
        /// <summary>
        /// BrimelorLayout constructor
        /// </summary>
        /// <param name="name">Layout name</param>
        public BrimelorLayout(string name)
        {
            this.name = name;
        }

        private string name = "";
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }

        }
        private string prototype = "";
        public string Prototype
        {
            get
            {
                return this.prototype;
            }
            set
            {
                this.prototype = value;
            }
        }
        private byte[] prototypeData = null;
        public byte[] PrototypeData
        {
            get
            {
                return this.prototypeData;
            }
            set
            {
                this.prototypeData = value;
            }
        }
        /// <summary>
        /// Default used when the XML has no sliding-top attribute.
        /// </summary>
        private float slidingTop = 1;
        public float SlidingTop
        {
            get
            {
                return this.slidingTop;
            }
            set
            {
                this.slidingTop = value;
            }
        }
        /// <summary>
        /// Default used when the XML has no sliding-bottom attribute.
        /// </summary>
        private float slidingBottom = 5;
        public float SlidingBottom
        {
            get
            {
                return this.slidingBottom;
            }
            set
            {
                this.slidingBottom = value;
            }
        }

        /// <summary>
        /// Null means no page-shift values; FromXml sets it from a comma-separated integer list and
        /// ToXml writes it back the same way.
        /// </summary>
        private int[] pageShift = null;
        public int[] PageShifts
        {
            get
            {
                return this.pageShift;
            }
            set
            {
                this.pageShift = value;
            }
        }
        private List<BrimelorFieldLayout> areas = new List<BrimelorFieldLayout>();
        /// <summary>
        /// Linear search; returns the first area with the exact (case-sensitive) name, or null when
        /// none matches.
        /// </summary>
        public BrimelorFieldLayout GetArea(string name)
        {
            foreach (BrimelorFieldLayout field in areas)
                if (field.Name == name) return field;
            return null;
        }
            
        /// <summary>
        /// Does nothing if an area with this name already exists, so names added here stay unique.
        /// </summary>
        public void AddArea(string name)
        {
            foreach (BrimelorFieldLayout field in areas)
                if (field.Name == name) return;
            BrimelorFieldLayout layout = new BrimelorFieldLayout();
            layout.Name = name;
            areas.Add(layout);
        }

        /// <summary>
        /// Removes the first area with that name, then clears the Anchor of every remaining area
        /// that pointed at it, so no area is left anchored to a missing one.
        /// </summary>
        public void DeleteArea(string name)
        {
            BrimelorFieldLayout area = null;
            foreach (BrimelorFieldLayout field in areas)
                if (field.Name == name)
                {
                    area = field;
                    break;
                }
            if (area != null) areas.Remove(area);
            foreach (BrimelorFieldLayout field in areas)
                if (field.Anchor == name)
                    field.Anchor = "";

        }
        /// <summary>
        /// Renames every area called oldName and repoints every anchor reference to it; it does not
        /// check whether newName is already taken.
        /// </summary>
        public void RenameArea(string oldName, string newName)
        {
            foreach (BrimelorFieldLayout field in areas)
            {
                if (field.Name == oldName)
                {
                    field.Name = newName;
                }
                if (field.Anchor == oldName)
                {
                    field.Anchor = newName;
                }
            }
        }
        /// <summary>
        /// Rebuilds the list so it matches the fields: existing areas whose name matches a field
        /// are kept in their old order, and each field without an area gets a new default layout
        /// appended in field order. For example, areas {A, B} with fields {B, C} become {B, C}.
        /// Every area's Page is clamped to at most pages, including areas that are then dropped.
        /// </summary>
        public void UpdateAreas(BrimelorField[] fields, int pages)
        {
            List<BrimelorFieldLayout> ar = new List<BrimelorFieldLayout>();
            foreach (BrimelorFieldLayout field in areas)
            {
                
                foreach (BrimelorField f in fields)
                    if (f.Name == field.Name)
                    {
                        ar.Add(field);
                        break;
                    }
                if (field.Page > pages)
                    field.Page = pages;
            }
            foreach (BrimelorField f in fields)
            {
                bool f2 = false;
                foreach (BrimelorFieldLayout field in areas)
                    if (f.Name == field.Name)
                    {
                        f2 = true;
                        break;
                    }
                if (!f2)
                {
                    BrimelorFieldLayout lf = new BrimelorFieldLayout();
                    lf.Name = f.Name;
                    ar.Add(lf);
                }
            }
            areas = ar;
        }
        public List<BrimelorFieldLayout> Areas
        {
            get
            {
                return areas;
            }
        }
        /// <summary>
        /// Replaces this layout's state from xe. Returns true only when the prototype bytes were
        /// read from disk, and false when they came from layoutsData, when there is no prototype or
        /// when the read failed.
        /// </summary>
        public bool FromXml(XmlElement xe, Dictionary<string, byte[]> layoutsData)
        {
            bool ret = false;
            if (xe.HasAttribute("name"))
                name = xe.Attributes["name"].Value;
            if (xe.HasAttribute("prototype"))
            {
                prototype = xe.Attributes["prototype"].Value;
                if (prototype.Length > 0)
                {
                    // Builds the dictionary key: backslashes become slashes, one pass collapses
                    // double slashes, leading slashes go and the result is lowercased.
                    string path = prototype.Replace("\\", "/").Replace("//", "/").TrimStart(new char[] { '/' }).ToLower();
                    // A colon after the first character is treated as a drive prefix, and the
                    // colon and the following separator are cut off. For example, C:\Forms\a.pdf
                    // becomes c:/forms/a.pdf, i is 1, and the key is forms/a.pdf.
                    int i = prototype.IndexOf(':');
                    if (i > 0)
                        path = path.Substring(i + 2);
                    if (layoutsData.ContainsKey(path))
                        prototypeData = layoutsData[path];
                    else
                    {
                        try
                        {
                            // The file is read from the prototype string as written, not from the
                            // normalized key; any read error is swallowed and leaves prototypeData
                            // unchanged.
                            prototypeData = File.ReadAllBytes(prototype);
                            ret = true;
                        }
                        catch
                        {
                        }
                    }
                }
            }
            // A prototype name without loaded bytes is dropped, so it is not written back by
            // ToXml.
            if (prototypeData == null) prototype = "";
            if (xe.HasAttribute("sliding-top"))
                slidingTop = float.Parse(xe.Attributes["sliding-top"].Value, NumberStyles.Any, CultureInfo.InvariantCulture);
            if (xe.HasAttribute("sliding-bottom"))
                slidingBottom = float.Parse(xe.Attributes["sliding-bottom"].Value, NumberStyles.Any, CultureInfo.InvariantCulture);
            pageShift = null;
            if (xe.HasAttribute("page-shift"))
            {
                string sh = xe.Attributes["page-shift"].Value;
                if (sh.Length > 0)
                {
                    // Each comma-separated part must be an integer, or int.Parse throws; an empty
                    // attribute leaves pageShift null.
                    string[] ss = xe.Attributes["page-shift"].Value.Split(new char[] { ',' });
                    pageShift = new int[ss.Length];
                    for (int i = 0; i < ss.Length; i++)
                        pageShift[i] = int.Parse(ss[i]);
                }
            }
            // Existing areas are discarded; only area child elements of the areas element are
            // loaded.
            areas.Clear();
            XmlElement xaes = xe["areas"];
            if (xaes != null)
                foreach (XmlElement xa in xaes.ChildNodes)
                {
                    if (xa.Name == "area")
                    {
                        BrimelorFieldLayout field = new BrimelorFieldLayout();
                        field.LoadXml(xa);
                        areas.Add(field);
                    }

                }
            return ret;
        }
        /// <summary>
        /// Attributes are created if missing and always overwritten, so a reused element ends up
        /// with current values.
        /// </summary>
        public byte[] ToXml(XmlElement xe, BrimelorField[] fields)
        {
            if (!xe.HasAttribute("name")) xe.Attributes.Append(xe.OwnerDocument.CreateAttribute("name"));
            xe.Attributes["name"].Value = name;
            if (!xe.HasAttribute("prototype")) xe.Attributes.Append(xe.OwnerDocument.CreateAttribute("prototype"));
            xe.Attributes["prototype"].Value = prototype;
            if (!xe.HasAttribute("sliding-top")) xe.Attributes.Append(xe.OwnerDocument.CreateAttribute("sliding-top"));
            xe.Attributes["sliding-top"].Value = slidingTop.ToString(CultureInfo.InvariantCulture);
            if (!xe.HasAttribute("sliding-bottom")) xe.Attributes.Append(xe.OwnerDocument.CreateAttribute("sliding-bottom"));
            xe.Attributes["sliding-bottom"].Value = slidingBottom.ToString(CultureInfo.InvariantCulture);
            if (!xe.HasAttribute("page-shift")) xe.Attributes.Append(xe.OwnerDocument.CreateAttribute("page-shift"));
            xe.Attributes["page-shift"].Value = "";
            if (pageShift != null)
            {
                // Joins the shifts with a leading comma and trims it, so {0, 2} becomes "0,2"; a
                // null array leaves the attribute empty.
                string ss = "";
                foreach (int p in pageShift)
                {
                    ss += "," + p.ToString();
                }
                xe.Attributes["page-shift"].Value = ss.Trim(new char[] { ',' });
            }
            XmlElement xes = xe.OwnerDocument.CreateElement("areas");
            foreach (BrimelorFieldLayout field in this.areas)
            {
                // A barcode field cannot be a search or page anchor, so both flags are cleared and
                // every area anchored to it is detached before it is saved.
                if (field.SearchAnchor || field.PageAnchor)
                {
                    foreach (BrimelorField f in fields)
                    {
                        if (f.Name == field.Name)
                        {
                            if (f.Type == BrimelorFieldType.barcode)
                            {
                                field.SearchAnchor = false; field.PageAnchor = false;
                                foreach (BrimelorFieldLayout field2 in areas)
                                    if (field2.Anchor == field.Name)
                                        field2.Anchor = "";
                            }
                        }
                    }
                }
                XmlElement xef = xe.OwnerDocument.CreateElement("area");
                field.SaveXml(xef);
                xes.AppendChild(xef);
            }
            xe.AppendChild(xes);
            // The prototype bytes are not put into the XML; the caller gets them to store
            // separately.
            return prototypeData;
        }
        /// <summary>
        /// ToString
        /// </summary>
        public override string ToString()
        {
            return this.name;
        }


    }
}
