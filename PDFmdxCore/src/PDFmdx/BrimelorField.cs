/*
 * Holds the settings of one named field and converts them to and from an XML element. FromXml
 * reads a field element's attributes and its layout-values, replace, substring and stamp children
 * into a new instance. Anything absent keeps the field initialiser's default. SaveXml writes the
 * same settings back: every attribute it knows, the layout-values, replace and substring children,
 * and the stamp child only when StampType is set. Per-layout values live in a dictionary keyed by
 * layout, and SetLayoutValue keeps blank values out of it. The remaining members are plain get/set
 * state that the two XML methods copy across.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Drawing;
using System.Globalization;

namespace PDFmdx
{
    /// <summary>
    /// Represents field in brimelor file.
    /// </summary>
    public class BrimelorField 
    {
        #region Layout values

        /// <summary>
        /// Maps a layout key to this field's value for that layout. Through SetLayoutValue only
        /// non-empty, trimmed values get stored, because a blank value removes the key instead of
        /// being saved.
        /// </summary>
        Dictionary<string, string> layoutValues = new Dictionary<string, string>();

        /// <summary>
        /// Trims the value first, then either stores it under the layout or, if nothing is left,
        /// removes the layout's entry. For example, "  A1 " is stored as "A1", while "   " deletes
        /// any entry already held for that layout. The value must not be null, because Trim is
        /// called on it before anything else.
        /// </summary>
        public void SetLayoutValue(string layout, string value)
        {
            value = value.Trim();
            if (value.Length == 0)
            {
                if (layoutValues.ContainsKey(layout))
                    layoutValues.Remove(layout);
            }
            else
                layoutValues[layout] = value;
        }

        /// <summary>
        /// Returns the live dictionary rather than a copy, so entries added or changed through it
        /// skip the trimming and blank removal done by SetLayoutValue.
        /// </summary>
        public Dictionary<string, string> LayoutValues
        {
            get { return layoutValues; }
        }

        /// <summary>
        /// Returns the stored value for the layout, or an empty string when the layout has no
        /// entry. Since SetLayoutValue never stores a blank, an empty result normally means the
        /// layout is absent.
        /// </summary>
        public string GetLayoutValue(string layout)
        {
            if (layoutValues.ContainsKey(layout))
                return layoutValues[layout];
            else
                return "";
        }

        #endregion

        #region Name

        string name;
        public string Name
        {
            get { return name; }
            // Trims on assignment, so a null value throws here. The constructor writes the backing
            // field directly and so keeps a name untrimmed.
            set { name = value.Trim(); }
        }

        #endregion
        #region Type
        
        /// <summary>
        /// Stays text unless FromXml finds a type attribute. That attribute is parsed by enum
        /// member name with Enum.Parse, which throws for a name that is not a member.
        /// </summary>
        BrimelorFieldType type = BrimelorFieldType.text;
        public BrimelorFieldType Type
        {
            get { return type; }
            set { type = value; }
        }

        #endregion
        #region DefValue
        
        string defValue = "";
        public string DefValue
        {
            get { return defValue; }
            set { defValue = value; }
        }

        #endregion
        #region Sliding

        /// <summary>
        /// Stays none unless FromXml reads one of the sliding values it recognises. SaveXml maps
        /// each value back to the matching attribute text.
        /// </summary>
        SlidingType sliding = SlidingType.none;
        public SlidingType Sliding
        {
            get { return sliding; }
            set { sliding = value; }
        }

        #endregion
        #region Delete
        
        bool delete = false;
        public bool Delete
        {
            get { return delete; }
            set { delete = value; }
        }

        #endregion
        #region ForceOCR
        
        bool forceOCR = false;
        public bool ForceOCR
        {
            get { return forceOCR; }
            set { forceOCR = value; }
        }

        #endregion
        #region Invert
        
        bool invert = false;
        public bool Invert
        {
            get { return invert; }
            set { invert = value; }
        }

        #endregion
        #region Regex
        
        string regex = "";
        public string Regex
        {
            get { return regex; }
            set { regex = value; }
        }

        #endregion
        #region Match
        
        int match = 0;
        public int Match
        {
            get { return match; }
            set { match = value; }
        }

        #endregion
        #region Additional
        
        string additional = "";
        public string Additional
        {
            get { return additional; }
            set { additional = value; }
        }

        #endregion
        #region Remove
        
        string remove = "";
        public string Remove
        {
            get { return remove; }
            set { remove = value; }
        }

        #endregion
        #region TrimStart
        
        string trimStart = "";
        public string TrimStart
        {
            get { return trimStart; }
            set { trimStart = value; }
        }

        #endregion
        #region BlockStart
        
        bool blockStart = false;
        public bool BlockStart
        {
            get { return blockStart; }
            set { blockStart = value; }
        }

        #endregion
        #region TrimEnd
        
        string trimEnd = "";
        public string TrimEnd
        {
            get { return trimEnd; }
            set { trimEnd = value; }
        }

        #endregion
        #region BlockEnd
        
        bool blockEnd = false;
        public bool BlockEnd
        {
            get { return blockEnd; }
            set { blockEnd = value; }
        }

        #endregion
        #region IgnoreCase
        
        bool ignoreCase = false;
        public bool IgnoreCase
        {
            get { return ignoreCase; }
            set { ignoreCase = value; }
        }

        #endregion
        #region IgnoreRemove
        
        bool ignoreRemove = false;
        public bool IgnoreRemove
        {
            get { return ignoreRemove; }
            set { ignoreRemove = value; }
        }

        #endregion
        #region RemoveZero
        
        bool removeZero = false;
        public bool RemoveZero
        {
            get { return removeZero; }
            set { removeZero = value; }
        }

        #endregion
        #region Persist
        
        bool persist = false;
        public bool Persistent
        {
            get { return persist; }
            set { persist = value; }
        }

        #endregion
        #region RemoveSpaces
        
        bool removeSpaces = false;
        public bool RemoveSpaces
        {
            get { return removeSpaces; }
            set { removeSpaces = value; }
        }

        #endregion
        #region Substring
        
        bool substring = false;
        public bool Substring
        {
            get { return substring; }
            set { substring = value; }
        }

        #endregion
        #region SubstringFrom
        
        /// <summary>
        /// Starts at 1. FromXml raises any value below 1 back to 1 when it reads a substring
        /// element, but this setter accepts any integer.
        /// </summary>
        int from = 1;
        public int SubstringFrom
        {
            get { return from; }
            set { from = value; }
        }

        #endregion
        #region SubstringTo
        
        /// <summary>
        /// Same rule as SubstringFrom: defaults to 1, and FromXml clamps anything below 1 up to 1
        /// when it reads a substring element.
        /// </summary>
        int to = 1;
        public int SubstringTo
        {
            get { return to; }
            set { to = value; }
        }

        #endregion
        #region SubstringReverse
        
        bool rev = false;
        public bool SubstringReverse
        {
            get { return rev; }
            set { rev = value; }
        }

        #endregion
        #region DateIn
        
        /// <summary>
        /// Kept as plain text. FromXml and SaveXml pass it through unchanged, and nothing in this
        /// class interprets the pattern.
        /// </summary>
        string dateIn = "dd.mm.yyyy";
        public string DateIn
        {
            get { return dateIn; }
            set { dateIn = value; }
        }

        #endregion
        #region DateOut
        
        string dateOut = "yyyymmdd";
        public string DateOut
        {
            get { return dateOut; }
            set { dateOut = value; }
        }

        #endregion
        #region Replace
        
        /// <summary>
        /// Holds the key/value pairs of the replace element. There is only a getter, so callers
        /// change the pairs in place, and FromXml clears the dictionary before filling it.
        /// </summary>
        Dictionary<string, string> replace = new Dictionary<string, string>();
        public Dictionary<string, string> Replace
        {
            get { return replace; }
        }

        #endregion

        #region MapType
        
        bool mapType = false;
        public bool MapType
        {
            get { return mapType; }
            set { mapType = value; }
        }

        #endregion
        #region Expandable

        bool expandable = false;
        public bool Expandable
        {
            get { return expandable; }
            set { expandable = value; }
        }

        #endregion
        #region Separator
        
        int separator = 0;
        public int Separator
        {
            get { return separator; }
            set { separator = value; }
        }
        #endregion

        #region CustomText
        
        string customText = "";
        public string CustomText
        {
            get { return customText; }
            set { customText = value; }
        }

        #endregion

        #region Stamp page

        /// <summary>
        /// Set from the stamp attribute. SaveXml writes the stamp child element, which carries all
        /// the rendering settings below, only when this flag is true, so those settings are not
        /// saved when it is false.
        /// </summary>
        bool stampType = false;
        public bool StampType
        {
            get { return stampType; }
            set { stampType = value; }
        }

        string stampText = "";
        public string StampText
        {
            get { return stampText; }
            set { stampText = value; }
        }
        string stampFont = "Arial";
        public string StampFont
        {
            get { return stampFont; }
            set { stampFont = value; }
        }

        int stampAngle = 0;
        public int StampAngle
        {
            get { return stampAngle; }
            set { stampAngle = value; }
        }

        float stampFontSize = 12;
        public float StampFontSize
        {
            get { return stampFontSize; }
            set { stampFontSize = value; }
        }

        /// <summary>
        /// Written to XML with ColorTranslator.ToHtml and read back with ColorTranslator.FromHtml.
        /// </summary>
        Color stampForeColor = Color.Black;
        public Color StampForeColor
        {
            get { return stampForeColor; }
            set { stampForeColor = value; }
        }

        bool stampOutline = false;
        public bool StampOutline
        {
            get { return stampOutline; }
            set { stampOutline = value; }
        }

        bool stampUnderline = false;
        public bool StampUnderline
        {
            get { return stampUnderline; }
            set { stampUnderline = value; }
        }

        bool stampStrikeout = false;
        public bool StampStrikeout
        {
            get { return stampStrikeout; }
            set { stampStrikeout = value; }
        }

        bool stampBold = false;
        public bool StampBold
        {
            get { return stampBold; }
            set { stampBold = value; }
        }

        bool stampItalic = false;
        public bool StampItalic
        {
            get { return stampItalic; }
            set { stampItalic = value; }
        }

        int stampAlign = 0;
        public int StampAlign
        {
            get { return stampAlign; }
            set { stampAlign = value; }
        }

        int stampVertAlign = 0;
        public int StampVertAlign
        {
            get { return stampVertAlign; }
            set { stampVertAlign = value; }
        }

        string stampBarCode = "";
        public string StampBarCode
        {
            get { return stampBarCode; }
            set { stampBarCode = value; }
        }

        int stampBarcodeFilter = 0;
        public int StampBarcodeFilter
        {
            get { return stampBarcodeFilter; }
            set { stampBarcodeFilter = value; }
        }

        /// <summary>
        /// Page selection for the stamp, kept as text. FromXml requires the pages attribute
        /// whenever a stamp element is present.
        /// </summary>
        string stampPages = "1";
        public string StampPages
        {
            get { return stampPages; }
            set { stampPages = value; }
        }

        #endregion

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public BrimelorField(string name)
        {
            // Assigns the backing field directly, bypassing the Trim in the Name setter.
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// Builds a field from an element whose name attribute is required; Attributes["name"] is
        /// null when it is missing, and reading Value then throws. Optional attributes are each
        /// guarded by HasAttribute. Boolean attributes become true only for the exact text "yes",
        /// so "Yes" or "true" read as false. Integer attributes go through int.Parse, which throws
        /// on text that is not a number.
        /// </summary>
        public static BrimelorField FromXml(XmlElement e)
        {
            BrimelorField field = new BrimelorField(e.Attributes["name"].Value);

            XmlElement eLayoutValues = e["layout-values"];
            if (eLayoutValues != null)
            {
                // Every child of layout-values must be an element that has both layout and value
                // attributes. Each pair goes through SetLayoutValue, so values that are blank
                // after trimming are dropped.
                foreach (XmlElement eLayoutValue in eLayoutValues.ChildNodes)
                {
                    field.SetLayoutValue(eLayoutValue.Attributes["layout"].Value,
                        eLayoutValue.Attributes["value"].Value);
                }
            }
            if(e.HasAttribute("type"))
                field.Type = (BrimelorFieldType)Enum.Parse(typeof(BrimelorFieldType), e.Attributes["type"].Value);
            if (e.HasAttribute("default-value"))
                field.DefValue = e.Attributes["default-value"].Value;
            if (e.HasAttribute("sliding"))
            {
                string slideDir = e.Attributes["sliding"].Value;
                // Both "yes" and "group" give group, and "data" gives subgroup. Any other text,
                // including "none", leaves the default none. SaveXml writes "group", so a field
                // loaded from "yes" saves back as "group".
                if (slideDir == "yes" || slideDir == "group")
                    field.sliding = SlidingType.group;
                if (slideDir == "data")
                    field.sliding = SlidingType.subgroup;
            }
            if (e.HasAttribute("delete"))
                field.Delete = e.Attributes["delete"].Value == "yes";
            if (e.HasAttribute("ocr"))
                field.ForceOCR = e.Attributes["ocr"].Value == "yes";
            if (e.HasAttribute("invert"))
                field.Invert = e.Attributes["invert"].Value == "yes";
            if (e.HasAttribute("additional-characters"))
                field.Additional = e.Attributes["additional-characters"].Value;
            if (e.HasAttribute("remove-characters"))
                field.Remove = e.Attributes["remove-characters"].Value;
            if (e.HasAttribute("regex"))
                field.Regex = e.Attributes["regex"].Value;
            if (e.HasAttribute("match"))
                field.Match = int.Parse(e.Attributes["match"].Value);
            if (e.HasAttribute("trim-start"))
                field.TrimStart = e.Attributes["trim-start"].Value;
            if (e.HasAttribute("trim-end"))
                field.TrimEnd = e.Attributes["trim-end"].Value;
            if (e.HasAttribute("block-start"))
                field.BlockStart = e.Attributes["block-start"].Value == "yes";
            if (e.HasAttribute("block-end"))
                field.BlockEnd = e.Attributes["block-end"].Value == "yes";
            if (e.HasAttribute("ignore-case"))
                field.IgnoreCase = e.Attributes["ignore-case"].Value == "yes";
            if (e.HasAttribute("remove-case"))
                field.IgnoreRemove = e.Attributes["remove-case"].Value == "yes";
            if (e.HasAttribute("remove-zero"))
                field.RemoveZero = e.Attributes["remove-zero"].Value == "yes";
            if (e.HasAttribute("persistent"))
                field.Persistent = e.Attributes["persistent"].Value == "yes";
            if (e.HasAttribute("remove-spaces"))
                field.RemoveSpaces = e.Attributes["remove-spaces"].Value == "yes";
            XmlElement rep = e["replace"];
            // Clears the dictionary first, so it ends up holding exactly the pairs found in this
            // element and nothing else.
            field.Replace.Clear();
            if (rep != null)
            {
                foreach (XmlElement childNode in rep.ChildNodes)
                {
                    // Dictionary.Add throws ArgumentException on a repeated key, so each key may
                    // appear only once inside the replace element.
                    field.Replace.Add(childNode.Attributes["key"].Value, childNode.Attributes["value"].Value);
                }
            }
            // Inside a substring element, enable, from and to are required, and reverse is
            // optional and defaults to false. After parsing, both bounds are clamped up to 1: for
            // example from="0" becomes 1 and to="-3" becomes 1.
            XmlElement ss = e["substring"];
            if (ss != null)
            {
                field.Substring = ss.Attributes["enable"].Value == "yes";
                field.SubstringFrom = int.Parse(ss.Attributes["from"].Value);
                field.SubstringTo = int.Parse(ss.Attributes["to"].Value);
                field.SubstringReverse = false;
                if (ss.HasAttribute("reverse"))
                    field.SubstringReverse = ss.Attributes["reverse"].Value == "yes";
                if (field.SubstringFrom < 1)
                    field.SubstringFrom = 1;
                if (field.SubstringTo < 1)
                    field.SubstringTo = 1;
            }
            if (e.HasAttribute("date-input"))
                field.DateIn = e.Attributes["date-input"].Value;
            if (e.HasAttribute("date-output"))
                field.DateOut = e.Attributes["date-output"].Value;

            // Stamp element
            if (e.HasAttribute("stamp"))
                field.StampType = e.Attributes["stamp"].Value == "yes";
            // Like the other flags, map, expandable and the attributes after them change their
            // property only when present, and the booleans are true only for "yes".
            if (e.HasAttribute("map"))
                field.MapType = e.Attributes["map"].Value == "yes";
            if (e.HasAttribute("expandable"))
                field.Expandable = e.Attributes["expandable"].Value == "yes";
            if (e.HasAttribute("separator"))
                field.Separator = int.Parse(e.Attributes["separator"].Value);
            if (e.HasAttribute("custom-text"))
                field.CustomText = e.Attributes["custom-text"].Value;
            // The stamp child element is separate from the stamp attribute above. StampType comes
            // only from the attribute, so this element is read even when the flag is off. Every
            // attribute here except angle must be present. When angle is missing, stampAngle keeps
            // its current value, which is 0 on a new field.
            XmlElement eStamp = e["stamp"];
            if (eStamp != null)
            {
                field.stampAlign = int.Parse(eStamp.Attributes["align"].Value);
                field.stampBarCode = eStamp.Attributes["barcode"].Value;
                field.stampBarcodeFilter = int.Parse(eStamp.Attributes["barcode-filter"].Value);
                field.stampBold = eStamp.Attributes["bold"].Value == "yes";
                field.stampFont = eStamp.Attributes["font"].Value;
                if (eStamp.HasAttribute("angle"))
                    field.stampAngle = int.Parse(eStamp.Attributes["angle"].Value);
                // Parsed with the invariant culture, so the decimal separator is always '.',
                // matching what SaveXml writes.
                field.stampFontSize = float.Parse(eStamp.Attributes["font-size"].Value, CultureInfo.InvariantCulture);
                // Accepts what ColorTranslator.ToHtml produced on save. For example, the default
                // Color.Black is written as "Black" and read back as Black.
                field.stampForeColor = ColorTranslator.FromHtml(eStamp.Attributes["color"].Value);
                field.stampItalic = eStamp.Attributes["italic"].Value == "yes";
                field.stampOutline = eStamp.Attributes["outline"].Value == "yes";
                field.stampText = eStamp.Attributes["text"].Value;
                field.stampUnderline = eStamp.Attributes["underline"].Value == "yes";
                field.stampStrikeout = eStamp.Attributes["strikeout"].Value == "yes";
                field.stampVertAlign = int.Parse(eStamp.Attributes["vertical-align"].Value);
                field.stampPages = eStamp.Attributes["pages"].Value;
            }

            return field;
        }

        /// <summary>
        /// Writes this field into e, creating every node through e.OwnerDocument. Child elements
        /// are appended rather than replaced, so e should start with no children. The children end
        /// up in this order: layout-values, replace, substring, and then stamp when it is enabled.
        /// </summary>
        public void SaveXml(XmlElement e)
        {
            // Written even when there are no layout values. FromXml reads an empty layout-values
            // element as no entries.
            XmlElement eLayouts = e.OwnerDocument.CreateElement("layout-values");
            e.AppendChild(eLayouts);
            foreach (string key in layoutValues.Keys)
            {
                XmlElement eLayout = e.OwnerDocument.CreateElement("layout-value");
                eLayouts.AppendChild(eLayout);
                XmlAttribute attrLayout = e.OwnerDocument.CreateAttribute("layout");
                attrLayout.Value = key;
                eLayout.Attributes.Append(attrLayout);
                XmlAttribute attrValue = e.OwnerDocument.CreateAttribute("value");
                attrValue.Value = layoutValues[key];
                eLayout.Attributes.Append(attrValue);
            }
            XmlAttribute attr = e.OwnerDocument.CreateAttribute("name");
            attr.Value = Name;
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("type");
            attr.Value = Type.ToString();
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("default-value");
            attr.Value = DefValue;
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("sliding");
            // Maps the enum back to text that FromXml recognises: subgroup becomes "data", group
            // becomes "group", and everything else becomes "none". FromXml reads "none" by leaving
            // the default.
            if (Sliding == SlidingType.subgroup)
                attr.Value = "data";
            else if (Sliding == SlidingType.group)
                attr.Value = "group";
            else
                attr.Value = "none";
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("delete");
            attr.Value = Delete ? "yes" : "no";
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("ocr");
            attr.Value = ForceOCR ? "yes" : "no";
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("invert");
            attr.Value = Invert ? "yes" : "no";
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("additional-characters");
            attr.Value = Additional;
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("remove-characters");
            attr.Value = Remove;
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("regex");
            attr.Value = Regex;
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("match");
            attr.Value = Match.ToString();
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("trim-start");
            attr.Value = TrimStart;
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("trim-end");
            attr.Value = TrimEnd;
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("block-start");
            attr.Value = BlockStart ? "yes" : "no";
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("block-end");
            attr.Value = BlockEnd ? "yes" : "no";
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("ignore-case");
            attr.Value = IgnoreCase ? "yes" : "no";
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("remove-case");
            attr.Value = IgnoreRemove ? "yes" : "no";
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("remove-zero");
            attr.Value = RemoveZero ? "yes" : "no";
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("persistent");
            attr.Value = Persistent ? "yes" : "no";
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("remove-spaces");
            attr.Value = RemoveSpaces ? "yes" : "no";
            e.Attributes.Append(attr);

            // The replace element is always written, even when empty. Because dictionary keys are
            // unique, reloading it never hits a duplicate key in Add.
            XmlElement _replace = e.OwnerDocument.CreateElement("replace");
            foreach (string key in Replace.Keys)
            {
                XmlElement _ePair = e.OwnerDocument.CreateElement("pair");
                XmlAttribute _attrKey = e.OwnerDocument.CreateAttribute("key");
                _attrKey.Value = key;
                _ePair.Attributes.Append(_attrKey);
                XmlAttribute _attrValue = e.OwnerDocument.CreateAttribute("value");
                _attrValue.Value = Replace[key];
                _ePair.Attributes.Append(_attrValue);
                _replace.AppendChild(_ePair);
            }
            e.AppendChild(_replace);

            // The substring element is built here but appended only after the date and stamp
            // attributes are set. As a child it still comes after replace. It is always written,
            // so reloading always takes the substring branch of FromXml, including the clamping of
            // from and to.
            XmlElement _ss = e.OwnerDocument.CreateElement("substring");
            XmlAttribute _attrEnable = e.OwnerDocument.CreateAttribute("enable");
            _attrEnable.Value = Substring ? "yes" : "no";
            _ss.Attributes.Append(_attrEnable);
            XmlAttribute _attrFrom = e.OwnerDocument.CreateAttribute("from");
            _attrFrom.Value = SubstringFrom.ToString();
            _ss.Attributes.Append(_attrFrom);
            XmlAttribute _attrTo = e.OwnerDocument.CreateAttribute("to");
            _attrTo.Value = SubstringTo.ToString();
            _ss.Attributes.Append(_attrTo);
            XmlAttribute _attrRev = e.OwnerDocument.CreateAttribute("reverse");
            _attrRev.Value = SubstringReverse ? "yes" : "no";
            _ss.Attributes.Append(_attrRev);
            attr = e.OwnerDocument.CreateAttribute("date-input");
            attr.Value = DateIn;
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("date-output");
            attr.Value = DateOut;
            e.Attributes.Append(attr);

            // Stamp element
            attr = e.OwnerDocument.CreateAttribute("stamp");
            attr.Value = StampType ? "yes" : "no";
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("map");
            attr.Value = MapType ? "yes" : "no";
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("expandable");
            attr.Value = Expandable ? "yes" : "no";
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("separator");
            attr.Value = Separator.ToString();
            e.Attributes.Append(attr);
            attr = e.OwnerDocument.CreateAttribute("custom-text");
            attr.Value = CustomText;
            e.Attributes.Append(attr);

            e.AppendChild(_ss);

            // When the flag is false, no stamp element is written, so a field loaded from this XML
            // gets default stamp settings.
            if (stampType)
            {
                XmlElement eStamp = e.OwnerDocument.CreateElement("stamp");
                attr = e.OwnerDocument.CreateAttribute("align");
                attr.Value = stampAlign.ToString();
                eStamp.Attributes.Append(attr);
                attr = e.OwnerDocument.CreateAttribute("barcode");
                attr.Value = stampBarCode;
                eStamp.Attributes.Append(attr);
                attr = e.OwnerDocument.CreateAttribute("barcode-filter");
                attr.Value = stampBarcodeFilter.ToString();
                eStamp.Attributes.Append(attr);
                attr = e.OwnerDocument.CreateAttribute("bold");
                attr.Value = stampBold ? "yes" : "no";
                eStamp.Attributes.Append(attr);
                attr = e.OwnerDocument.CreateAttribute("angle");
                attr.Value = stampAngle.ToString();
                eStamp.Attributes.Append(attr);
                attr = e.OwnerDocument.CreateAttribute("font");
                attr.Value = stampFont;
                eStamp.Attributes.Append(attr);
                attr = e.OwnerDocument.CreateAttribute("font-size");
                // Written with the invariant culture so that FromXml's float.Parse reads it back
                // the same way in any locale.
                attr.Value = stampFontSize.ToString(CultureInfo.InvariantCulture);
                eStamp.Attributes.Append(attr);
                attr = e.OwnerDocument.CreateAttribute("color");
                attr.Value = ColorTranslator.ToHtml(stampForeColor);
                eStamp.Attributes.Append(attr);
                attr = e.OwnerDocument.CreateAttribute("italic");
                attr.Value = stampItalic ? "yes" : "no";
                eStamp.Attributes.Append(attr);
                attr = e.OwnerDocument.CreateAttribute("outline");
                attr.Value = stampOutline ? "yes" : "no";
                eStamp.Attributes.Append(attr);
                attr = e.OwnerDocument.CreateAttribute("strikeout");
                attr.Value = stampStrikeout ? "yes" : "no";
                eStamp.Attributes.Append(attr);
                attr = e.OwnerDocument.CreateAttribute("text");
                attr.Value = stampText;
                eStamp.Attributes.Append(attr);
                attr = e.OwnerDocument.CreateAttribute("underline");
                attr.Value = stampUnderline ? "yes" : "no";
                eStamp.Attributes.Append(attr);
                attr = e.OwnerDocument.CreateAttribute("vertical-align");
                attr.Value = stampVertAlign.ToString();
                eStamp.Attributes.Append(attr);
                attr = e.OwnerDocument.CreateAttribute("pages");
                attr.Value = stampPages;
                eStamp.Attributes.Append(attr);
                e.AppendChild(eStamp);
            }
        }
    }
}
