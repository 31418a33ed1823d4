/*
 * Holds export settings: which output formats to produce, a profile name and the success and error
 * flags, stored as attributes of a conversions child element. Save creates that element and any
 * missing attributes and overwrites the values. Load reads them back and leaves a property
 * unchanged when its attribute or the element is absent.
 */
using System;
using System.Xml;

namespace PDFmdx
{
    /// <summary>
    /// PDFExport class
    /// </summary>
    public class PDFExport
    {
        /// <summary>
        /// PDFExport constructor
        /// </summary>
        public PDFExport()
        {
        }
        public bool Docx { get; set; } = false;
        public bool Rtf { get; set; } = false;
        public bool Html { get; set; } = false;
        public bool Txt { get; set; } = false;
        public bool Xls { get; set; } = false;
        public bool Xml { get; set; } = false;
        public string ProfileName { get; set; } = "default";
        public bool Success { get; set; } = true;
        public bool Errors { get; set; } = false;
        public void Save(XmlElement parent)
        {
            XmlElement xec = parent["conversions"];
            if (xec == null)
            {
                xec = parent.OwnerDocument.CreateElement("conversions");
                parent.AppendChild(xec);
            }
            // Formats are always written in a fixed order with a trailing comma, which is trimmed
            // below; if no format is selected, the attribute is an empty string.
            string ss = "";
            if (Docx)
                ss += "docx,";
            if (Rtf)
                ss += "rtf,";
            if (Html)
                ss += "html,";
            if (Txt)
                ss += "txt,";
            if (Xls)
                ss += "xls,";
            if (Xml)
                ss += "xml,";
            // Existing attributes are reused, so repeated saves update one element instead of
            // adding duplicates.
            XmlAttribute xa = xec.Attributes["formats"];
            if (xa == null)
            {
                xa = parent.OwnerDocument.CreateAttribute("formats");
                xec.Attributes.Append(xa);
            }
            xa.Value = ss.TrimEnd(new char[] { ',' });
            xa = xec.Attributes["profile"];
            if (xa == null)
            {
                xa = parent.OwnerDocument.CreateAttribute("profile");
                xec.Attributes.Append(xa);
            }
            xa.Value = ProfileName;
            xa = xec.Attributes["errors"];
            if (xa == null)
            {
                xa = parent.OwnerDocument.CreateAttribute("errors");
                xec.Attributes.Append(xa);
            }
            // The flags are stored as yes and no; Load treats any value other than "yes" as false.
            xa.Value = Errors ? "yes" : "no";
            xa = xec.Attributes["success"];
            if (xa == null)
            {
                xa = parent.OwnerDocument.CreateAttribute("success");
                xec.Attributes.Append(xa);
            }
            xa.Value = Success ? "yes" : "no";
        }
        public void Load(XmlElement parent)
        {
            XmlElement xec = parent["conversions"];
            if (xec == null)
                return;
            XmlAttribute xa = xec.Attributes["formats"];
            if (xa != null)
            {
                // Each flag is set by substring search, not by splitting on commas, so the order
                // does not matter and every flag is overwritten whenever the attribute exists.
                string ss = xa.Value;
                Docx = ss.Contains("docx");
                Rtf = ss.Contains("rtf");
                Html = ss.Contains("html");
                Txt = ss.Contains("txt");
                Xls = ss.Contains("xls");
                Xml = ss.Contains("xml");
            }
            xa = xec.Attributes["profile"];
            if (xa != null)
            {
                ProfileName = xa.Value;
            }
            xa = xec.Attributes["errors"];
            if (xa != null)
            {
                Errors = xa.Value == "yes";
            }
            xa = xec.Attributes["success"];
            if (xa != null)
            {
                Success = xa.Value == "yes";
            }
        }
    }

}
