using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Win32;
using System.Drawing;
using System.Xml;

namespace PDFSign
{
    /// <summary>
    /// Signature (visual) appearance settings
    /// </summary>
    public class AppearanceSettings
    {
        #region [.constructor.]
        /// <summary>
        /// Constructor.
        /// </summary>
        public AppearanceSettings()
        {
            // The search settings object is created before anything else so that LoadFromRegistry
            // and LoadFromXmlElement can always call into it without a null check.
            Search = new SearchSettings();

            // reset search feature
            UseSearch = false;

            // reset the position
            Position = PagePosition.topRight;
            CustomFirst = false;

            // reset the rectangle
            CustomPosition = Rectangle.Empty;

            // reset the offset
            Offset = PointF.Empty;

            // do not use large box
            LargeBox = false;

            // use no image
            ImagePath = "";

            // Visible elements of the signature = signer, location, reason, date
            SignatureBox = signatureBox.signer | signatureBox.location | signatureBox.reason | signatureBox.date;

            // Date format form signatures
            DateFormat = "yyyy.MM.dd";

            // padding of the text
            Border = 15f;

            ImageTextRelation = imageTextRelation.imageAndText;
            ImageZoom = true;
            ImageAlign = 1; // center

            StatusImage = false;

            // default font settings
            CustomFont = false;
            FontName = "Helvetica";
            FontSize = 8f;
            Right2LeftText = false;

            // default custom text
            CustomText = "";
            UseCustomText = false;

            // default labels
            Labels = false;
            LabelSigner = Properties.Resources.signedBy;
            LabelLocation = Properties.Resources.location;
            LabelReason = Properties.Resources.reas;
            LabelDate = Properties.Resources.date;

            TextAlign = SignatureTextAlign.left;
        }
        #endregion

        #region [.per page signer.]
        /// <summary>
        /// Custom page settings
        /// </summary>
        public Dictionary<int, PointF> PagesOffset { get; set; } = new Dictionary<int, PointF>();
        #endregion

        #region [.signature pages.]
        public string PagesToSign { get; set; } = "1";

        /// <summary>
        /// The page that Pages = pages.CurrentPage signs.
        /// </summary>
        public int Page { get; set; } = 1;

        /// <summary>
        /// The page choice of older profiles. It sets PagesToSign the way LoadFromRegistry maps the
        /// older "pages" value.
        /// </summary>
        public pages Pages
        {
            get { return pagesChoice; }
            set
            {
                pagesChoice = value;
                PagesToSign = value == pages.First ? "1" : Page.ToString();
            }
        }
        private pages pagesChoice = pages.First;
        #endregion

        #region [.position, shape & offset.]
        public bool CustomFirst { get; set; } = false;

        /// <summary>
        /// Gets or sets position of the signature.
        /// </summary>
        public PagePosition Position { get; set; }

        /// <summary>
        /// Custom rectangle of the signature
        /// </summary>
        public RectangleF CustomPosition { get; set; }

        /// <summary>
        /// Gets or sets offset of the rectangle in which signature stands from the edge of the page the signature lies on.
        /// </summary>
        public PointF Offset { get; set; }

        /// <summary>
        /// Gets or sets if the signature bar should be the complete height.
        /// </summary>
        public bool LargeBox { get; set; }

        /// <summary>
        /// Put signature to page level incl maximum page change.
        /// </summary>
        public bool PageLevel { get; set; } = false;

        public float Border { get; set; }
        #endregion

        #region [.image.]
        public string ImagePath { get; set; }

        public imageTextRelation ImageTextRelation { get; set; }

        public bool ImageZoom { get; set; } = true;

        /// <summary>
        /// 0=left, 1=center, 2=right
        /// </summary>
        public int ImageAlign { get; set; } = 1;

        public bool StatusImage { get; set; } = false;
        #endregion

        #region [.font.]
        public bool CustomFont { get; set; }
        public string FontName { get; set; }
        public string CustomFontName { get; set; }
        public Color FontColor { get; set; }
        public float FontSize { get; set; }
        public bool Right2LeftText { get; set; }
        #endregion

        #region [.values.]
        /// <summary>
        /// signature box visible values
        /// </summary>
        public signatureBox SignatureBox { get; set; }

        public string DateFormat { get; set; }

        public string CustomText { get; set; }
        public bool UseCustomText { get; set; }

        public bool Labels { get; set; }
        public string LabelSigner { get; set; }
        public string LabelLocation { get; set; }
        public string LabelReason { get; set; }
        public string LabelDate { get; set; }

        public SignatureTextAlign TextAlign { get; set; }
        #endregion

        #region [.PDF search.]
        public bool UseSearch { get; set; }
        public SearchSettings Search { get; set; }
        #endregion

        #region [.helpers.]
        /// <summary>
        /// float to string conversion function
        /// </summary>
        /// <param name="f"></param>
        /// <returns></returns>
        public string FloatToString(float f)
        {
            return f.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// string to float converstion function
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public float StringToFloat(string s)
        {
            float value = 0;
            float.TryParse(s, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
              CultureInfo.InvariantCulture, out value);
            return value;
        }
        #endregion

        #region [.Registry.]
        /// <summary>
        /// "save" the settings to registry
        /// </summary>
        public void SaveToRegistry(RegistryKey rk)
        {
            // The "pages-offset" value is written only when at least one page has its own offset,
            // and an empty dictionary removes any older value from the key. The format is
            // "page,x,y" entries joined by '|', for example {2:(10.5,-3)} becomes "2,10.5,-3".
            if (PagesOffset.Count > 0)
            {
                string s = "";
                foreach (int p in PagesOffset.Keys)
                {
                    s += p.ToString() + ",";
                    PointF pnt = PagesOffset[p];
                    // Invariant culture keeps '.' as the decimal separator so that ',' stays free
                    // as the field separator. On a German locale 10.5 would otherwise become
                    // "10,5" and split into four fields.
                    s += pnt.X.ToString(CultureInfo.InvariantCulture) + ",";
                    s += pnt.Y.ToString(CultureInfo.InvariantCulture) + "|";
                }
                // Only the trailing '|' is removed, so the loader never sees an empty last entry.
                s = s.TrimEnd('|');
                rk.SetValue("pages-offset", s);
            }
            else
                rk.DeleteValue("pages-offset", false);

            // search
            rk.SetValue("use-search", UseSearch ? "yes" : "no");

            // page level
            rk.SetValue("page-level", PageLevel ? "yes" : "no");

            // pages to sign
            rk.SetValue("pages-to-sign", PagesToSign);

            // position of the signature on the page
            rk.SetValue("position", (int)Position);
            // The yes/no strings here are read back by comparing with "yes", so any other text
            // loads as false.
            rk.SetValue("custom-first", CustomFirst ? "yes" : "no");

            // text align
            rk.SetValue("align", (int)TextAlign);

            // border
            rk.SetValue("border", FloatToString(Border));

            // custom position
            rk.SetValue("custom-position", FloatToString(CustomPosition.Left) + ";"
                + FloatToString(CustomPosition.Top) + ";" + FloatToString(CustomPosition.Width) + ";"
                + FloatToString(CustomPosition.Height));

            // signature padding from the edge
            rk.SetValue("offset", FloatToString(Offset.X) + ";" + FloatToString(Offset.Y));

            // fill the signature band to the top and bottom
            rk.SetValue("large-box", LargeBox ? "yes" : "no");

            // image path
            rk.SetValue("image-path", ImagePath);

            // image + text relation
            rk.SetValue("image-text", (int)ImageTextRelation);
            // ImageAlign is stored as a registry DWORD, and LoadFromRegistry casts it straight
            // back to int.
            rk.SetValue("image-zoom", ImageZoom ? "yes" : "no");
            rk.SetValue("image-align", ImageAlign);

            // image variant as status image
            rk.SetValue("status-image", StatusImage ? "yes" : "no");

            // font
            rk.SetValue("custom-font", CustomFont ? "yes" : "no");
            rk.SetValue("font-name", FontName);
            rk.SetValue("custom-font-name", CustomFontName ?? "");
            // ColorTranslator.ToHtml gives a name such as "Black" for known colors and "#RRGGBB"
            // for others, and FromHtml accepts both when loading.
            rk.SetValue("font-color", System.Drawing.ColorTranslator.ToHtml(FontColor));
            rk.SetValue("font-size", FloatToString(FontSize));
            rk.SetValue("right-to-left", Right2LeftText ? "yes" : "no");

            // signature box visible values
            rk.SetValue("content", (int)SignatureBox);

            rk.SetValue("date-format", DateFormat);
            rk.SetValue("custom-text", CustomText);
            rk.SetValue("use-custom-text", UseCustomText ? "yes" : "no");
            rk.SetValue("labels", Labels ? "yes" : "no");
            rk.SetValue("label-signer", LabelSigner);
            rk.SetValue("label-location", LabelLocation);
            rk.SetValue("label-reason", LabelReason);
            rk.SetValue("label-date", LabelDate);

            // Search writes into the same key. Its "pages" and "offset-x"/"offset-y" names differ
            // from the "pages-to-sign" and "offset" used here, so the values do not overwrite each
            // other.
            Search.SaveToRegistry(rk);
        }

        /// <summary>
        /// read the settings from the registry
        /// </summary>
        public void LoadFromRegistry(RegistryKey rk)
        {
            // pages offset
            PagesOffset.Clear();
            // Entries that do not have exactly three fields are skipped. A non-numeric field in an
            // entry that does have three throws, because int.Parse and float.Parse are used here
            // rather than StringToFloat.
            string po = rk.GetValue("pages-offset", "").ToString();
            if (po.Length > 0)
            {
                string[] pop = po.Split('|');
                foreach (string pp in pop)
                {
                    string[] ppp = pp.Split(',');
                    if (ppp.Length == 3)
                    {
                        int pg = int.Parse(ppp[0]);
                        float pox = float.Parse(ppp[1], CultureInfo.InvariantCulture.NumberFormat);
                        float poy = float.Parse(ppp[2], CultureInfo.InvariantCulture.NumberFormat);
                        // The indexer is used rather than Add, so a page listed twice keeps its
                        // last offset instead of throwing.
                        PagesOffset[pg] = new PointF(pox, poy);
                    }
                }
            }

            // signature pages
            PagesToSign = rk.GetValue("pages-to-sign", "").ToString();
            // If "pages-to-sign" is missing, the older numeric "pages" value is mapped to a page
            // expression: 0 gives "1", 1 gives "$", 2 gives the single page stored in "page", and
            // 3 gives "1-$". The casts assume those values are DWORDs.
            if (PagesToSign.Length == 0)
            {
                int pages = (int)rk.GetValue("pages", -1);
                if (pages == 0)
                    PagesToSign = "1";
                if (pages == 1)
                    PagesToSign = "$";
                if (pages == 2)
                {
                    // "pages" is reused here to hold the page number.
                    pages = (int)rk.GetValue("page", 0);
                    if (pages > 0)
                        PagesToSign = pages.ToString();
                }
                else if (pages == 3)
                    PagesToSign = "1-$";
            }

            // An absent or unmappable value falls back to signing page 1.
            if (PagesToSign.Length == 0)
                PagesToSign = "1";

            // position of the signature on the page
            Position = (PagePosition)rk.GetValue("position", 0);
            // Enum values are cast from the stored DWORD without any range check, so an
            // out-of-range number becomes an unnamed enum value.
            CustomFirst = rk.GetValue("custom-first", "no").ToString() == "yes";

            // text align
            TextAlign = (SignatureTextAlign)rk.GetValue("align", 0);

            // border
            Border = this.StringToFloat(rk.GetValue("border", "15").ToString());

            // custom position
            CustomPosition = Rectangle.Empty;
            // The value is split on ';' into left, top, width and height. If there are not exactly
            // four parts, the rectangle stays empty, and StringToFloat turns each unparsable part
            // into 0.
            string rect = rk.GetValue("custom-position", "").ToString();
            if (rect.Length > 0)
            {
                string[] r = rect.Split(';');
                if (r.Length == 4)
                    CustomPosition = new RectangleF(StringToFloat(r[0]), StringToFloat(r[1]), StringToFloat(r[2]), StringToFloat(r[3]));
            }

            // signature padding from the edge
            string pnt = rk.GetValue("offset", "").ToString();
            // When the value is missing or malformed, Offset keeps whatever it held before this
            // call.
            if (pnt.Length > 0)
            {
                string[] p = pnt.Split(';');
                if (p.Length == 2)
                    Offset = new PointF(StringToFloat(p[0]), StringToFloat(p[1]));
            }

            // page level
            PageLevel = rk.GetValue("page-level", "no").ToString() == "yes";

            // fill the signature band to the top and bottom
            LargeBox = rk.GetValue("large-box", "no").ToString() == "yes";

            // visible signature image
            ImagePath = rk.GetValue("image-path", "").ToString();
            ImageTextRelation = (imageTextRelation)rk.GetValue("image-text", 0);
            ImageZoom = rk.GetValue("image-zoom", "yes").ToString() == "yes";
            ImageAlign = (int)rk.GetValue("image-align", 1);

            // set image file for status image
            StatusImage = rk.GetValue("status-image", "no").ToString() == "yes";

            // signature text font
            CustomFont = rk.GetValue("custom-font", "no").ToString() == "yes";
            FontName = rk.GetValue("font-name", "Helvetica").ToString();
            // If no value is stored, this falls back to "Helvetica", while the XML loader falls
            // back to "Arial".
            CustomFontName = rk.GetValue("custom-font-name", "Helvetica").ToString();
            FontColor = System.Drawing.ColorTranslator.FromHtml(rk.GetValue("font-color", "Black").ToString());
            FontSize = StringToFloat(rk.GetValue("font-size", "8").ToString());
            Right2LeftText = rk.GetValue("right-to-left", "no").ToString() == "yes";

            // Visible elements of the signature
            SignatureBox = (signatureBox)rk.GetValue("content", 15);

            // Date format form signatures
            DateFormat = rk.GetValue("date-format", "yyyy.MM.dd").ToString();

            CustomText = rk.GetValue("custom-text", "").ToString();
            UseCustomText = rk.GetValue("use-custom-text", "no").ToString() == "yes";
            Labels = rk.GetValue("labels", "no").ToString() == "yes";
            LabelSigner = rk.GetValue("label-signer", "Signed by").ToString();
            LabelLocation = rk.GetValue("label-location", "Location").ToString();
            LabelReason = rk.GetValue("label-reason", "Reason").ToString();
            LabelDate = rk.GetValue("label-date", "Date").ToString();

            // Search.LoadFromRegistry calls Clear first, so stored search values replace the old
            // ones instead of merging with them.
            Search.LoadFromRegistry(rk);
            UseSearch = rk.GetValue("use-search", "no").ToString() == "yes";
        }
        #endregion

        #region [.XmlElement.]
        /// <summary>
        /// "save" the settings to XML element
        /// </summary>
        public void SaveToXmlElement(XmlElement parent)
        {
            // An existing "appearance" child is reused, and attributes are added to it.
            XmlElement xe = parent["appearance"];
            if (xe == null)
            {
                xe = parent.OwnerDocument.CreateElement("appearance");
                parent.AppendChild(xe);
            }

            // border
            PDFSign.AddAttribute(xe, "border", FloatToString(Border));

            // pages offset
            XmlElement oldxep;
            while ((oldxep = xe["pages-offset"]) != null)
                xe.RemoveChild(oldxep);
            if (PagesOffset.Count > 0)
            {
                // A fresh "pages-offset" element is appended on every save, replacing any earlier one.
                XmlElement xep = parent.OwnerDocument.CreateElement("pages-offset");
                xe.AppendChild(xep);
                foreach (int p in PagesOffset.Keys)
                {
                    PointF pnt = PagesOffset[p];
                    XmlElement xes = parent.OwnerDocument.CreateElement("page-offset");
                    xep.AppendChild(xes);
                    PDFSign.AddAttribute(xes, "page", p.ToString());
                    PDFSign.AddAttribute(xes, "x", pnt.X.ToString(CultureInfo.InvariantCulture.NumberFormat));
                    PDFSign.AddAttribute(xes, "y", pnt.Y.ToString(CultureInfo.InvariantCulture.NumberFormat));
                }
            }

            // signature pages
            PDFSign.AddAttribute(xe, "pages-to-sign", PagesToSign);

            // position of the signature on the page
            PDFSign.AddAttribute(xe, "position", ((int)Position).ToString());
            PDFSign.AddAttribute(xe, "custom-first", CustomFirst ? "yes" : "no");

            // text align
            PDFSign.AddAttribute(xe, "align", ((int)TextAlign).ToString());

            // custom position
            PDFSign.AddAttribute(xe, "custom-position", FloatToString(CustomPosition.Left) + ";"
              + FloatToString(CustomPosition.Top) + ";" + FloatToString(CustomPosition.Width) + ";"
              + FloatToString(CustomPosition.Height));

            // signature padding from the edge
            PDFSign.AddAttribute(xe, "offset", FloatToString(Offset.X) + ";" + FloatToString(Offset.Y));

            // fill the signature band to the top and bottom
            PDFSign.AddAttribute(xe, "large-box", LargeBox ? "yes" : "no");

            // page level
            PDFSign.AddAttribute(xe, "page-level", PageLevel ? "yes" : "no");

            // visible signature image
            PDFSign.AddAttribute(xe, "image-zoom", ImageZoom ? "yes" : "no");
            PDFSign.AddAttribute(xe, "image-align", ImageAlign.ToString());
            PDFSign.AddAttribute(xe, "image-path", ImagePath);
            PDFSign.AddAttribute(xe, "image-text", ((int)ImageTextRelation).ToString());
            PDFSign.AddAttribute(xe, "status-image", StatusImage ? "yes" : "no");

            // signature text font
            PDFSign.AddAttribute(xe, "custom-font", CustomFont ? "yes" : "no");
            PDFSign.AddAttribute(xe, "font-name", FontName);
            PDFSign.AddAttribute(xe, "custom-font-name", CustomFontName);
            PDFSign.AddAttribute(xe, "font-color", System.Drawing.ColorTranslator.ToHtml(FontColor));
            PDFSign.AddAttribute(xe, "font-size", FloatToString(FontSize));
            PDFSign.AddAttribute(xe, "right-to-left", Right2LeftText ? "yes" : "no");

            // Visible elements of the signature
            PDFSign.AddAttribute(xe, "content", ((int)SignatureBox).ToString());

            // Date format form signatures
            PDFSign.AddAttribute(xe, "date-format", DateFormat);

            PDFSign.AddAttribute(xe, "custom-text", CustomText);
            PDFSign.AddAttribute(xe, "use-custom-text", UseCustomText ? "yes" : "no");
            PDFSign.AddAttribute(xe, "labels", Labels ? "yes" : "no");
            PDFSign.AddAttribute(xe, "label-signer", LabelSigner);
            PDFSign.AddAttribute(xe, "label-location", LabelLocation);
            PDFSign.AddAttribute(xe, "label-reason", LabelReason);
            PDFSign.AddAttribute(xe, "label-date", LabelDate);

            // A new "search" child is always appended in place of any earlier one.
            XmlElement oldxes1;
            while ((oldxes1 = xe["search"]) != null)
                xe.RemoveChild(oldxes1);
            XmlElement xes1 = xe.OwnerDocument.CreateElement("search");
            xe.AppendChild(xes1);
            Search.SaveToXmlElement(xes1);
            PDFSign.AddAttribute(xe, "use-search", UseSearch ? "yes" : "no");
        }

        /// <summary>
        /// read the settings from XML file
        /// </summary>
        public void LoadFromXmlElement(XmlElement parent)
        {
            XmlElement xe = parent["appearance"];
            if (xe != null)
            {
                // pages offset
                PagesOffset.Clear();
                XmlElement xep = xe["pages-offset"];
                if (xep != null)
                {
                    // Casting every child node to XmlElement assumes the element holds no comments
                    // or text nodes.
                    foreach (XmlElement xes in xep.ChildNodes)
                    {
                        if (xes.Name == "page-offset")
                        {
                            int pg = int.Parse(PDFSign.GetAttributeValue(xes, "page", "0"));
                            // Page 0 is the fallback when the attribute is missing, and such
                            // entries are dropped. A non-numeric page throws.
                            if (pg != 0)
                            {
                                float pox = StringToFloat(PDFSign.GetAttributeValue(xes, "x", "0"));
                                float poy = StringToFloat(PDFSign.GetAttributeValue(xes, "y", "0"));
                                PagesOffset[pg] = new PointF(pox, poy);
                            }
                        }
                    }
                }

                // signature pages
                PagesToSign = PDFSign.GetAttributeValue(xe, "pages-to-sign", "");
                // The same fallback from the older "pages"/"page" numbers as in LoadFromRegistry.
                if (PagesToSign.Length == 0)
                {
                    int pages = int.Parse(PDFSign.GetAttributeValue(xe, "pages", "-1"));
                    if (pages == 0)
                        PagesToSign = "1";
                    if (pages == 1)
                        PagesToSign = "$";
                    if (pages == 2)
                    {
                        pages = int.Parse(PDFSign.GetAttributeValue(xe, "page", "0"));
                        if (pages > 0)
                            PagesToSign = pages.ToString();
                    }
                    else if (pages == 3)
                        PagesToSign = "1-$";
                }

                if (PagesToSign.Length == 0)
                    PagesToSign = "1";

                // position of the signature on the page
                Position = (PagePosition)int.Parse(PDFSign.GetAttributeValue(xe, "position", "0"));
                CustomFirst = PDFSign.GetAttributeValue(xe, "custom-first", "no") == "yes";

                // text align
                TextAlign = (SignatureTextAlign)int.Parse(PDFSign.GetAttributeValue(xe, "align", "0"));

                // custom position
                CustomPosition = Rectangle.Empty;
                string rect = PDFSign.GetAttributeValue(xe, "custom-position", "").ToString();
                if (rect.Length > 0)
                {
                    string[] r = rect.Split(';');
                    if (r.Length == 4)
                        CustomPosition = new RectangleF(StringToFloat(r[0]), StringToFloat(r[1]),
                          StringToFloat(r[2]), StringToFloat(r[3]));
                }

                // signature padding from the edge
                string pnt = PDFSign.GetAttributeValue(xe, "offset", "").ToString();
                if (pnt.Length > 0)
                {
                    string[] p = pnt.Split(';');
                    if (p.Length == 2)
                        Offset = new PointF(StringToFloat(p[0]), StringToFloat(p[1]));
                }

                // border
                Border = StringToFloat(PDFSign.GetAttributeValue(xe, "border", "15"));

                // fill the signature band to the top and bottom
                LargeBox = PDFSign.GetAttributeValue(xe, "large-box", "no") == "yes";

                // page level
                PageLevel = PDFSign.GetAttributeValue(xe, "page-level", "no") == "yes";

                // visible signature image
                ImagePath = PDFSign.GetAttributeValue(xe, "image-path", "").ToString();
                // int.Parse throws on a non-numeric attribute, and the caller sees the exception.
                ImageTextRelation = (imageTextRelation)int.Parse(PDFSign.GetAttributeValue(xe, "image-text", "0"));
                ImageZoom = PDFSign.GetAttributeValue(xe, "image-zoom", "yes") == "yes";
                ImageAlign = int.Parse(PDFSign.GetAttributeValue(xe, "image-align", "1"));

                // set image file for status image
                StatusImage = PDFSign.GetAttributeValue(xe, "status-image", "no") == "yes";

                // signature text font
                CustomFont = PDFSign.GetAttributeValue(xe, "custom-font", "no") == "yes";
                FontName = PDFSign.GetAttributeValue(xe, "font-name", "Helvetica");
                // The fallback here is "Arial", which differs from the registry default
                // "Helvetica".
                CustomFontName = PDFSign.GetAttributeValue(xe, "custom-font-name", "Arial");
                FontColor = System.Drawing.ColorTranslator.FromHtml(PDFSign.GetAttributeValue(xe, "font-color", "Black"));
                FontSize = StringToFloat(PDFSign.GetAttributeValue(xe, "font-size", "8"));
                Right2LeftText = PDFSign.GetAttributeValue(xe, "right-to-left", "no") == "yes";

                // Visible elements of the signature
                SignatureBox = (signatureBox)int.Parse(PDFSign.GetAttributeValue(xe, "content", "15"));

                // Date format form signatures
                DateFormat = PDFSign.GetAttributeValue(xe, "date-format", "yyyy.MM.dd");

                CustomText = PDFSign.GetAttributeValue(xe, "custom-text", "");
                UseCustomText = PDFSign.GetAttributeValue(xe, "use-custom-text", "no") == "yes";
                Labels = PDFSign.GetAttributeValue(xe, "labels", "no") == "yes";
                LabelSigner = PDFSign.GetAttributeValue(xe, "label-signer", "Signed by");
                LabelLocation = PDFSign.GetAttributeValue(xe, "label-location", "Location");
                LabelReason = PDFSign.GetAttributeValue(xe, "label-reason", "Reason");
                LabelDate = PDFSign.GetAttributeValue(xe, "label-date", "Date");

                // If there is no "search" child, the search settings are reset to their defaults
                // instead of keeping earlier values.
                XmlElement xef = xe["search"];
                if (xef != null)
                {
                    Search.LoadFromXmlElement(xef);
                }
                else
                {
                    Search.Clear();
                }

                UseSearch = PDFSign.GetAttributeValue(xe, "use-search", "no") == "yes";
            }
        }
        #endregion

        #region [.enums.]
        public enum PagePosition
        {
            /// <summary>
            /// The signature will be placed at the top-right corner of the page.
            /// </summary>
            topRight = 0,

            /// <summary>
            /// The signature will be placed at the top-middle of the page.
            /// </summary>
            topMiddle = 1,

            /// <summary>
            /// The signature will be placed at the top-left corner of the page.
            /// </summary>
            topLeft = 2,

            /// <summary>
            /// The signature will be placed at the bottom-right corner of the page.
            /// </summary>
            bottomRight = 3,

            /// <summary>
            /// The signature will be placed at the bottom-middle of the page.
            /// </summary>
            bottomMiddle = 4,

            /// <summary>
            /// The signature will be placed at the bottom-left corner of the page.
            /// </summary>
            bottomLeft = 5,

            /// <summary>
            /// Position 6 means CustomPosition holds the rectangle to use.
            /// </summary>
            custom = 6,
        }

        /// <summary>
        /// Position names of older profiles
        /// </summary>
        public static class position
        {
            public const PagePosition BottomLeft = PagePosition.bottomLeft;
            public const PagePosition BottomRight = PagePosition.bottomRight;
        }

        /// <summary>
        /// The page choice of older profiles, with the numbers of the older "pages" value
        /// </summary>
        public enum pages
        {
            First = 0,
            CurrentPage = 2
        }

        /// <summary>
        /// Specifies text align options for the text
        /// </summary>
        public enum SignatureTextAlign
        {
            left = 0,
            center = 1,
            right = 2,
            justify = 3,
            Left = left,
            Right = right
        }

        /// <summary>
        /// Visible signature image and text relation for the text
        /// </summary>
        public enum imageTextRelation
        {
            imageAndText = 0,	   // text and image are visible
            imageAsBackground = 1,  // text in front, image stretched as background
            imageOnly = 2,		   // only the image is visible
            ImageLeft = imageAndText,
            TextBelowLogo = imageAndText
        }

        /// <summary>
        /// Available elements of the signature box.
        /// </summary>
        [Flags]
        public enum signatureBox
        {
            /// <summary>
            /// These are bit flags and are stored as their combined int.
            /// </summary>
            signer = 1,

            location = 2,

            reason = 4,

            date = 8,

            subject = 16,

            custom = 32,

            Signer = signer,
            SignedBy = signer,
            Location = location,
            Reason = reason,
            Date = date,

            /// <summary>
            /// Set by older profiles; it adds nothing to the signature text.
            /// </summary>
            LoadImage = 64,
        }
        #endregion
    }
}
