/*
 * Pairs a field name with a list of barcode types, and that list starts with Code128. ToString
 * returns the field name, so list controls show the item by its field.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Vintasoft.Imaging;
using Vintasoft.Imaging.Pdf;
using Vintasoft.Imaging.Pdf.Drawing;
using Vintasoft.Imaging.Pdf.Drawing.Displayable;
using Vintasoft.Imaging.Pdf.Drawing.Displayable.Wpf;
using Vintasoft.Imaging.Pdf.Tree;
using Vintasoft.Imaging.Pdf.Drawing.DisplayableObjects;

namespace PDFmdx
{
    internal class BcItem
    {
        List<Vintasoft.Barcode.BarcodeType> codes = new List<Vintasoft.Barcode.BarcodeType>();
        /// <summary>
        /// Returns the live list, so callers can add or remove barcode types on the item itself.
        /// </summary>
        internal List<Vintasoft.Barcode.BarcodeType> Codes
        {
            get { return codes; }
        }

        string field = "";
        internal string Field
        {
            get { return field; }
        }

        internal BcItem(string field)
        {
            this.field = field;
            codes.Add(Vintasoft.Barcode.BarcodeType.Code128);
        }

        public override string ToString()
        {
            return field;
        }
    }
}
