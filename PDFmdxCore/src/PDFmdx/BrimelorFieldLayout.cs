/*
 * Holds one field's placement for a layout, such as its value, page range, anchor options and
 * rectangles, and reads or writes it as attributes of a single XML element. LoadXml overwrites
 * only what the element supplies, so anything missing keeps the value the instance already held,
 * which starts as the field defaults. Rectangle coordinates are divided by 25.4 on load and
 * multiplied by 25.4 on save, while the page size is stored unscaled. Floats go through the
 * invariant culture in both directions. Both methods replace a blank page range with "1-$" when
 * search anchoring is on.
 */
using System;
using System.Globalization;
using System.Drawing;
using System.Xml;

namespace PDFmdx
{
    /// <summary>
    /// Field info for specified layout.
    /// </summary>
    public class BrimelorFieldLayout
    {
        string val = "";
        public string Value
        {
            get { return val; }
            set { val = value; }
        }

        string name = "";
        public string Name
        {
            get { return name; }
            set { name = value.Trim(); }
        }
        
        /// <summary>
        /// Defaults to "1-$" and is kept as text. The only rule applied here is that a blank value
        /// becomes "1-$" when searchAnchor is set.
        /// </summary>
        string pages = "1-$";
        public string Pages
        {
            get { return pages; }
            set { pages = value; }
        }
        
        string anchor = "";
        public string Anchor
        {
            get { return anchor; }
            set { anchor = value; }
        }

        bool pageAnchor = false;
        public bool PageAnchor
        {
            get { return pageAnchor; }
            set { pageAnchor = value; }
        }

        bool searchAnchor = false;
        public bool SearchAnchor
        {
            get { return searchAnchor; }
            set { searchAnchor = value; }
        }

        string anchorText = "";
        public string AnchorText
        {
            get { return anchorText; }
            set { anchorText = value; }
        }
        
        bool anchorWild = false;
        public bool AnchorWild
        {
            get { return anchorWild; }
            set { anchorWild = value; }
        }

        bool anchorZoom = false;
        public bool AnchorZoom
        {
            get { return anchorZoom; }
            set { anchorZoom = value; }
        }

        /// <summary>
        /// Defaults to 10. LoadXml reads it with int.Parse and SaveXml always writes it back.
        /// </summary>
        int anchorPerc = 10;
        public int AnchorPerc
        {
            get { return anchorPerc; }
            set { anchorPerc = value; }
        }
        
        bool anchorToler = false;
        public bool AnchorToler
        {
            get { return anchorToler; }
            set { anchorToler = value; }
        }
        
        /// <summary>
        /// Defaults to 2 and is exposed as AnchorDistance. It is stored in XML under the attribute
        /// name distance.
        /// </summary>
        int distance = 2;
        public int AnchorDistance
        {
            get { return distance; }
            set { distance = value; }
        }

        int anchorInst = 0;
        public int AnchorInst
        {
            get { return anchorInst; }
            set { anchorInst = value; }
        }

        /// <summary>
        /// Stays RectangleF.Empty until LoadXml finds all four of left, top, width and height.
        /// </summary>
        RectangleF rect = RectangleF.Empty;
        public RectangleF Rect
        {
            get { return rect; }
            set { rect = value; }
        }

        RectangleF anchorRect = RectangleF.Empty;
        public RectangleF AnchorRect
        {
            get { return anchorRect; }
            set { anchorRect = value; }
        }

        /// <summary>
        /// Unlike the rectangles, the page size is read and written without the 25.4 scaling.
        /// </summary>
        SizeF pageSize = SizeF.Empty;
        public SizeF PageSize
        {
            get { return pageSize; }
            set { pageSize = value; }
        }

        int page = 0;
        public int Page
        {
            get { return page; }
            set { page = value; }
        }

        /// <summary>
        /// Loads the state from xml record.
        /// </summary>
        public void LoadXml(XmlElement e)
        {
            // Each attribute is read only when present, so calling this on an instance that
            // already holds data merges the XML into it. The name is assigned to the backing
            // field, skipping the Trim in the Name setter. Booleans are true only for "yes", and
            // integers use int.Parse, which throws on text that is not a number.
            if (e.HasAttribute("name"))
                name = e.Attributes["name"].Value;
            if (e.HasAttribute("value"))
                val = e.Attributes["value"].Value;
            if (e.HasAttribute("pages"))
                pages = e.Attributes["pages"].Value;
            if (e.HasAttribute("anchor"))
                anchor = e.Attributes["anchor"].Value;
            if (e.HasAttribute("page-anchor"))
                pageAnchor = e.Attributes["page-anchor"].Value == "yes";
            if (e.HasAttribute("search-anchor"))
                searchAnchor = e.Attributes["search-anchor"].Value == "yes";
            if (e.HasAttribute("anchor-text"))
                anchorText = e.Attributes["anchor-text"].Value;
            if (e.HasAttribute("anchor-wild"))
                anchorWild = e.Attributes["anchor-wild"].Value == "yes";
            if (e.HasAttribute("anchor-perc"))
                anchorPerc = int.Parse(e.Attributes["anchor-perc"].Value);
            if (e.HasAttribute("zoom"))
                anchorZoom = e.Attributes["zoom"].Value == "yes";
            if (e.HasAttribute("tolerance"))
                anchorToler = e.Attributes["tolerance"].Value == "yes";
            if (e.HasAttribute("distance"))
                distance = int.Parse(e.Attributes["distance"].Value);
            if (e.HasAttribute("anchor-inst"))
                anchorInst = int.Parse(e.Attributes["anchor-inst"].Value);
            if (e.HasAttribute("page"))
                page = int.Parse(e.Attributes["page"].Value);
            // All four attributes must be present, or rect keeps its current value. Each one is
            // divided by 25.4, the number of millimetres per inch, so left="50.8" becomes 2. Any
            // value that cannot be parsed becomes 0 through GetFloatAttribute.
            if (e.HasAttribute("left") && e.HasAttribute("top") && e.HasAttribute("width") && e.HasAttribute("height"))
            {
                rect = new RectangleF(
                    GetFloatAttribute(e, "left") / 25.4f,
                    GetFloatAttribute(e, "top") / 25.4f,
                    GetFloatAttribute(e, "width") / 25.4f,
                    GetFloatAttribute(e, "height") / 25.4f);
            }
            if (e.HasAttribute("anchor-left") && e.HasAttribute("anchor-top") &&
                e.HasAttribute("anchor-width") && e.HasAttribute("anchor-height"))
            {
                anchorRect = new RectangleF(
                    GetFloatAttribute(e, "anchor-left") / 25.4f,
                    GetFloatAttribute(e, "anchor-top") / 25.4f,
                    GetFloatAttribute(e, "anchor-width") / 25.4f,
                    GetFloatAttribute(e, "anchor-height") / 25.4f);
            }
            if (e.HasAttribute("page-width") && e.HasAttribute("page-height"))
            {
                pageSize = new SizeF(
                    GetFloatAttribute(e, "page-width"),
                    GetFloatAttribute(e, "page-height"));
            }
            // Runs after pages has been read, so a blank or whitespace-only page range from the
            // XML becomes "1-$" when searching by anchor. Without search anchoring, a blank range
            // stays as it is.
            if (searchAnchor)
            {
                if (pages.Trim().Length == 0)
                    pages = "1-$";
            }
        }

        /// <summary>
        /// Formats with the invariant culture so the decimal separator is '.', which
        /// GetFloatAttribute parses back.
        /// </summary>
        void AddFloatAttribute(XmlElement e, string name, float value)
        {
            XmlAttribute attr = e.OwnerDocument.CreateAttribute(name);
            attr.Value = value.ToString(CultureInfo.InvariantCulture);
            e.Attributes.Append(attr);
        }
        

        /// <summary>
        /// Returns 0 when the attribute is missing or cannot be parsed, because TryParse sets res
        /// to 0 on failure. NumberStyles.Any with the invariant culture also accepts thousands
        /// separators and exponents, so "1,000" reads as 1000.
        /// </summary>
        float GetFloatAttribute(XmlElement e, string name)
        {
            float res = 0;
            if (e.HasAttribute(name))
            {
                float.TryParse(e.Attributes[name].Value, System.Globalization.NumberStyles.Any,
                    CultureInfo.InvariantCulture, out res);
            }
            return res;
        }

        /// <summary>
        /// Saves state to xml record.
        /// </summary>
        public void SaveXml(XmlElement e)
        {
            // Changes the stored pages before writing, so after a save the instance itself holds
            // "1-$", not only the XML.
            if (searchAnchor)
            {
                if (pages.Trim().Length == 0)
                    pages = "1-$";
            }
            // Every attribute is written without conditions, so LoadXml can read back the full
            // state. XmlAttributeCollection.Append replaces an attribute of the same name that e
            // already has.
            XmlAttribute attr = e.OwnerDocument.CreateAttribute("name");
            attr.Value = name;
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("value");
            attr.Value = val;
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("pages");
            attr.Value = pages;
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("anchor");
            attr.Value = anchor;
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("page-anchor");
            attr.Value = pageAnchor ? "yes" : "no";
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("search-anchor");
            attr.Value = searchAnchor ? "yes" : "no";
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("anchor-text");
            attr.Value = anchorText;
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("anchor-perc");
            attr.Value = anchorPerc.ToString();
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("anchor-wild");
            attr.Value = anchorWild ? "yes" : "no";
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("zoom");
            attr.Value = anchorZoom ? "yes" : "no";
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("tolerance");
            attr.Value = anchorToler ? "yes" : "no";
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("distance");
            attr.Value = distance.ToString();
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("anchor-inst");
            attr.Value = anchorInst.ToString();
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("page");
            attr.Value = page.ToString();
            e.Attributes.Append(attr);
            // Multiplying by 25.4 reverses LoadXml's division, so a Left of 2 is written as
            // "50.8". An Empty rectangle writes four zeros, and reloading them gives a zero
            // rectangle, which equals RectangleF.Empty.
            AddFloatAttribute(e, "left", rect.Left * 25.4f);
            AddFloatAttribute(e, "top", rect.Top * 25.4f);
            AddFloatAttribute(e, "width", rect.Width * 25.4f);
            AddFloatAttribute(e, "height", rect.Height * 25.4f);
            AddFloatAttribute(e, "anchor-left", anchorRect.Left * 25.4f);
            AddFloatAttribute(e, "anchor-top", anchorRect.Top * 25.4f);
            AddFloatAttribute(e, "anchor-width", anchorRect.Width * 25.4f);
            AddFloatAttribute(e, "anchor-height", anchorRect.Height * 25.4f);
            // Written unscaled, matching how LoadXml reads page-width and page-height.
            AddFloatAttribute(e, "page-width", pageSize.Width);
            AddFloatAttribute(e, "page-height", pageSize.Height);
        }
    }
}
