/*
 * Reads the root element of a legacy template's .cmx part into the public settings fields and a
 * list of field areas. FromXml copies each root attribute into its field, turning "yes" flags into
 * booleans and number text into integers. It then rebuilds the area list from the named "area"
 * children, parsing each through BrimelorField.FromXml and copying the result into a
 * BrimelorCatArea. GetAreas returns that list as a new array, which is empty until FromXml has
 * run.
 */
using System.Collections.Generic;
using System.Xml;

namespace PDFmdx
{
    /// <summary>
    /// The output and field settings of a legacy template (its .cmx part). The root carries the
    /// settings under the attribute names the template itself uses; each "area" child is one
    /// field, written as a template field is.
    /// </summary>
    public class BrimelorCat
    {
        public string OutputFolder = "";
        public string DataFolder = "";
        public string OutputLink = "";
        public bool OutputXml = false;
        public bool OutputDb = false;
        public string DbTable = "";
        public string IdxSyntax = "";
        public string SheetName = "";
        public string IdxExt = "";
        public string IdxSep = "";
        public string IdxDelim = "";
        public bool IdxHeader = false;
        public string CsvName = "";
        public bool SingleCsv = false;
        public string FileName = "";
        /// <summary>
        /// Only this setting keeps its default when its attribute is absent (see the HasAttribute
        /// check below); the other string settings become "" because GetAttribute returns an empty
        /// string for a missing attribute.
        /// </summary>
        public string DecimalSeparator = ".";
        public string ThousandsSeparator = "";
        public int OcrResolution = 0;
        public int OcrQuality = 0;
        public string OcrLanguages = "";

        /// <summary>
        /// Filled only by FromXml; each area's index is its position in this list.
        /// </summary>
        List<BrimelorCatArea> areas = new List<BrimelorCatArea>();

        public BrimelorCatArea[] GetAreas()
        {
            return areas.ToArray();
        }

        public void FromXml(XmlElement e)
        {
            OutputFolder = e.GetAttribute("output");
            DataFolder = e.GetAttribute("data");
            OutputLink = e.GetAttribute("output-link");
            OutputXml = e.GetAttribute("output-xml") == "yes";
            OutputDb = e.GetAttribute("output-database") == "yes";
            DbTable = e.GetAttribute("database-table");
            IdxSyntax = e.GetAttribute("idx-syntax");
            SheetName = e.GetAttribute("sheet-name");
            IdxExt = e.GetAttribute("idx-extension");
            IdxSep = e.GetAttribute("idx-separator");
            IdxDelim = e.GetAttribute("idx-delimiter");
            IdxHeader = e.GetAttribute("idx-header") == "yes";
            CsvName = e.GetAttribute("csv-name");
            SingleCsv = e.GetAttribute("single-csv") == "yes";
            FileName = e.GetAttribute("file");
            if (e.HasAttribute("decimal-separator"))
                DecimalSeparator = e.GetAttribute("decimal-separator");
            ThousandsSeparator = e.GetAttribute("thousands-separator");
            // TryParse leaves 0 in the field when the attribute is missing or not a plain integer,
            // so "300dpi" reads as 0.
            int.TryParse(e.GetAttribute("ocr-resolution"), out OcrResolution);
            int.TryParse(e.GetAttribute("ocr-quality"), out OcrQuality);
            OcrLanguages = e.GetAttribute("ocr-language");

            // Without this, a second FromXml call would append its areas after those of the first.
            areas.Clear();
            foreach (XmlNode node in e.ChildNodes)
            {
                XmlElement a = node as XmlElement;
                // Comments, text nodes, other elements and areas with no name attribute are all
                // skipped.
                if (a == null || a.Name != "area" || !a.HasAttribute("name"))
                    continue;
                BrimelorField f = BrimelorField.FromXml(a);
                // areas.Count before the Add gives the area's 0-based position among the areas
                // kept. The third kept area gets 2 even if a skipped element came before it.
                BrimelorCatArea area = new BrimelorCatArea(areas.Count, f.Name);
                area.Type = f.Type;
                area.Regex = f.Regex;
                area.Additional = f.Additional;
                area.Remove = f.Remove;
                area.TrimStart = f.TrimStart;
                area.TrimEnd = f.TrimEnd;
                area.BlockStart = f.BlockStart;
                area.BlockEnd = f.BlockEnd;
                area.IgnoreCase = f.IgnoreCase;
                area.IgnoreRemove = f.IgnoreRemove;
                area.RemoveZero = f.RemoveZero;
                area.Persistent = f.Persistent;
                area.RemoveSpaces = f.RemoveSpaces;
                area.Substring = f.Substring;
                area.SubstringFrom = f.SubstringFrom;
                area.SubstringTo = f.SubstringTo;
                area.SubstringReverse = f.SubstringReverse;
                area.DateIn = f.DateIn;
                area.DateOut = f.DateOut;
                // The replace pairs are copied one by one into the area's own Replace collection.
                foreach (KeyValuePair<string, string> r in f.Replace)
                    area.Replace.Add(r.Key, r.Value);
                areas.Add(area);
            }
        }
    }
}
