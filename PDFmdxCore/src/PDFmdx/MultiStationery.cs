/*
 * Holds one stationery rule (a PDF path laid under or over pages, with a condition, a comparison
 * value and a match mode) and copies it to and from the attributes of an XML element. FromXml sets
 * only the fields whose attributes are present, so constructor defaults or earlier values stay in
 * place for the rest, while ToXml writes all five attributes back.
 */
using System;
using System.Xml;

namespace PDFmdx
{
    public class MultiStationery
    {
        /// <summary>
        /// The callers name the members in several ways; names of one meaning share a value.
        /// </summary>
        public enum typeEnum
        {
            underlay,
            overlay,
            Underlay = underlay,
            UnderlayPDF = underlay,
            Overlay = overlay,
            OverlayPDF = overlay
        }
        /// <summary>
        /// Each alias shares the value of a lower-case member, so parsing "StartsWith" yields
        /// strart and "Exact" yields match.
        /// </summary>
        public enum modeEnum
        {
            match,
            contains,
            strart,
            end,
            Exact = match,
            Contains = contains,
            StartsWith = strart,
            EndsWith = end
        }
        /// <summary>
        /// MultiStationery constructor
        /// </summary>
        public MultiStationery()
        {
            // The defaults give an underlay with exact matching and empty strings, so a rule read
            // from an element with no attributes still has non-null text.
            this.Overlay = MultiStationery.typeEnum.underlay;
            this.FilePath = "";
            this.Condition = "";
            this.Value = "";
            this.Mode = MultiStationery.modeEnum.match;
        }
        public typeEnum Overlay { get; set; }
        public string FilePath { get; set; }
        public string Condition { get; set; }
        public string Value { get; set; }
        public modeEnum Mode { get; set; }
        public void FromXml(XmlElement xe)
        {
            // Only the exact text "yes" selects overlay; "Yes", "true" or any other value sets
            // underlay.
            if (xe.HasAttribute("overlay"))
                Overlay = xe.Attributes["overlay"].Value == "yes" ? typeEnum.overlay : typeEnum.underlay;
            if (xe.HasAttribute("path"))
                FilePath = xe.Attributes["path"].Value;
            if (xe.HasAttribute("condition"))
                Condition = xe.Attributes["condition"].Value;
            if (xe.HasAttribute("value"))
                Value = xe.Attributes["value"].Value;
            // Enum.Parse here is case-sensitive, so "exact" throws ArgumentException while "Exact"
            // or "match" both give match.
            if (xe.HasAttribute("mode"))
                Mode = (modeEnum)Enum.Parse(typeof(modeEnum), xe.Attributes["mode"].Value);
        }
        /// <summary>
        /// Existing attributes are overwritten, not duplicated. Overlay is written as "yes" or "no"
        /// to match FromXml.
        /// </summary>
        public void ToXml(XmlElement xe)
        {
            XmlAttribute xa = xe.Attributes["overlay"];
            // CreateAttribute goes through OwnerDocument, so the element must belong to an
            // XmlDocument.
            if (xa == null) { xa = xe.OwnerDocument.CreateAttribute("overlay"); xe.Attributes.Append(xa); }
            xa.Value = Overlay == typeEnum.overlay ? "yes" : "no";
            xa = xe.Attributes["path"];
            if (xa == null) { xa = xe.OwnerDocument.CreateAttribute("path"); xe.Attributes.Append(xa); }
            xa.Value = FilePath;
            xa = xe.Attributes["condition"];
            if (xa == null) { xa = xe.OwnerDocument.CreateAttribute("condition"); xe.Attributes.Append(xa); }
            xa.Value = Condition;
            xa = xe.Attributes["value"];
            if (xa == null) { xa = xe.OwnerDocument.CreateAttribute("value"); xe.Attributes.Append(xa); }
            xa.Value = Value;
            xa = xe.Attributes["mode"];
            if (xa == null) { xa = xe.OwnerDocument.CreateAttribute("mode"); xe.Attributes.Append(xa); }
            // Written as the enum name, so it round-trips through Enum.Parse in FromXml.
            xa.Value = Mode.ToString();
        }
    }
}
