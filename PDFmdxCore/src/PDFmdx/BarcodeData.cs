/*
 * Keeps a map from field name to a list of barcode types and round-trips it through an XML
 * element. LoadXml rebuilds the map from the association children of an associations element.
 * SaveXml writes one association per field and type pair back in the same shape. Neither method
 * removes duplicates, so one field can list the same type twice.
 */
using System;
using System.Collections.Generic;
using Vintasoft.Barcode;

namespace PDFmdx
{
    /// <summary>
    /// Stores barcode-to-field associations.
    /// </summary>
    public class BarcodeData
    {
        /// <summary>
        /// Keyed by the field-name attribute. Each list keeps types in the order their association
        /// elements appear.
        /// </summary>
        public Dictionary<string, List<BarcodeType>> Barcodes { get; set; }

        public BarcodeData()
        {
            Barcodes = new Dictionary<string, List<BarcodeType>>();
        }

        public void LoadXml(System.Xml.XmlElement xe)
        {
            // Clearing first means a null element, or one without associations, leaves the map
            // empty instead of keeping earlier entries.
            Barcodes.Clear();

            if (xe != null)
            {
                System.Xml.XmlElement elassociations = xe["associations"];
                if (elassociations != null)
                {
                    // Each child node is cast to XmlElement, so the associations element should
                    // hold only elements. Entries with another name, or missing either attribute,
                    // are skipped.
                    foreach (System.Xml.XmlElement elassoc in elassociations.ChildNodes)
                    {
                        if (elassoc.Name == "association")
                        {
                            if (elassoc.HasAttribute("field-name") && elassoc.HasAttribute("code-name"))
                            {
                                string fieldname = elassoc.Attributes["field-name"].Value;
                                BarcodeType code = default(BarcodeType);
                                // If the code name does not parse, TryParse leaves code at
                                // default(BarcodeType), and that value is still added.
                                Enum.TryParse(elassoc.Attributes["code-name"].Value, out code);

                                if (!Barcodes.ContainsKey(fieldname))
                                    Barcodes[fieldname] = new List<BarcodeType>();
                                Barcodes[fieldname].Add(code);
                            }
                        }
                    }
                }
            }
        }

        public void SaveXml(System.Xml.XmlElement xe)
        {
            if (xe != null)
            {
                System.Xml.XmlElement elassociations = xe["associations"];
                // An existing associations element is emptied with RemoveAll, which also drops its
                // attributes, so the saved list replaces the old one.
                if (elassociations == null)
                {
                    elassociations = xe.OwnerDocument.CreateElement("associations");
                    xe.AppendChild(elassociations);
                }
                else elassociations.RemoveAll();

                foreach (string field in Barcodes.Keys)
                    foreach (BarcodeType bcode in Barcodes[field])
                    {
                        System.Xml.XmlElement elassoc = xe.OwnerDocument.CreateElement("association");

                        System.Xml.XmlAttribute att = xe.OwnerDocument.CreateAttribute("field-name");
                        att.Value = field;
                        elassoc.Attributes.Append(att);

                        System.Xml.XmlAttribute att2 = xe.OwnerDocument.CreateAttribute("code-name");
                        att2.Value = bcode.ToString();
                        elassoc.Attributes.Append(att2);

                        elassociations.AppendChild(elassoc);
                    }
            }
        }

    }
}
