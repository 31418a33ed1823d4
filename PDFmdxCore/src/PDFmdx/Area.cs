/*
 * Holds one named rectangle on a page, together with its text and the settings that belong to it:
 * default text, an OCR settings number, resolution, a regex, page size, a grouping value and a set
 * of stamp formatting values. The XmlElement constructor fills only the name, page, rectangle,
 * page size, has-area flag, default text, OCR settings and regex. Every other member keeps its
 * field initializer until a setter assigns it. The class is marked Serializable, so all of its
 * fields, including the stamp values, go into a serialized copy.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml;

namespace PDFmdx
{
    [Serializable]
    public class Area
    {
        /// <summary>
        /// Neither constructor sets the group, so an area read from XML stays at SlidingType.none
        /// until the property is assigned.
        /// </summary>
        private SlidingType group = SlidingType.none;
        public SlidingType Group
        {
            get
            {
                return group;
            }
            set
            {
                group = value;
            }
        }

        /// <summary>
        /// The name is set only by the "name" attribute or the Name setter. If neither runs, it
        /// stays null.
        /// </summary>
        private string name;

        private string text = "";
        public string Text
        {
            get 
            { 
                return text; 
            }
            set
            {
                text = value;
            }
        }
        private string defaultText = "";
        public string DefaultText
        {
            get
            {
                return defaultText;
            }
            set
            {
                defaultText = value;
            }
        }

        /// <summary>
        /// Only the exact attribute value "true" turns this on. "True", "yes" or "1" leave it
        /// false.
        /// </summary>
        private bool hasArea = false;
        public bool HasArea
        {
            get
            {
                return hasArea;
            }
            set
            {
                hasArea = value;
            }
        }

        /// <summary>
        /// This is an opaque integer. The XML constructor reads it with int.Parse, so a non-numeric
        /// "ocr-settings" value throws FormatException.
        /// </summary>
        private int ocrSettings = 0;
        public int OcrSettings
        {
            get
            {
                return ocrSettings;
            }
            set
            {
                ocrSettings = value;
            }
        }

        /// <summary>
        /// Defaults to 300. The XML constructor does not read a resolution, so loaded areas keep
        /// 300 until it is set.
        /// </summary>
        private int resolution = 300;
        public int Resolution
        {
            get
            {
                return resolution;
            }
            set
            {
                resolution = value;
            }
        }
        private string regex = "";
        public string Regex
        {
            get
            {
                return regex;
            }
            set
            {
                regex = value;
            }
        }

        /// <summary>
        /// The rectangle stays RectangleF.Empty unless the XML supplies all four rectangle
        /// attributes.
        /// </summary>
        private RectangleF rect = RectangleF.Empty;
        public RectangleF Rect
        {
            get 
            { 
                return rect; 
            }
            set
            {
                rect = value;
            }
        }
        /// <summary>
        /// The rectangle is moved through the field itself. Because RectangleF is a struct, calling
        /// Rect.Offset on the property would change only a returned copy. For example, (10, 20,
        /// 100, 50) offset by (5, -5) becomes (15, 15, 100, 50).
        /// </summary>
        public void Offset(float ox, float oy)
        {
            rect.Offset(ox, oy);
        }
        /// <summary>
        /// The page is zero-based here, while the XML value is one-based. page="1" is stored as 0,
        /// and page="0" would give -1, since the range is not checked.
        /// </summary>
        private int page = 0;
        public int Page
        {
            get 
            { 
                return page; 
            }
            set
            {
                page = value;
            }
        }

        public string Name
        {
            get 
            { 
                return name; 
            }
            set
            {
                name = value;
            }
        }
        /// <summary>
        /// The backing field pageSize is declared further down, just after the XML constructor.
        /// </summary>
        public SizeF PageSize
        {
            get
            {
                return pageSize;
            }
            set
            {
                pageSize = value;
            }
        }

        public Area()
        {
        }
        /// <summary>
        /// Each value is applied only when its attribute or child element is present. Otherwise the
        /// field initializers stay. Coordinates and sizes are parsed with the invariant culture, so
        /// "12.5" reads the same on any system locale. The page and ocr-settings integers use
        /// int.Parse with the current culture. A malformed number throws out of the constructor.
        /// </summary>
        public Area(XmlElement area)
        {
            XmlAttribute name = area.Attributes["name"];
            if (name != null)
                this.name = name.Value;

            XmlAttribute page = area.Attributes["page"];
            // For example, page="3" becomes 2.
            if (page != null)
                this.page = int.Parse(page.Value) - 1;

            XmlElement rectangle = area["rectangle"];
            if (rectangle != null)
            {
                XmlAttribute x = rectangle.Attributes["x"];
                XmlAttribute y = rectangle.Attributes["y"];
                XmlAttribute width = rectangle.Attributes["width"];
                XmlAttribute height = rectangle.Attributes["height"];
                // All four attributes must be present. If any one is missing, the whole rectangle
                // is ignored and Rect stays empty.
                if (x != null && y != null && width != null && height != null)
                {
                    this.rect = new RectangleF(
                        float.Parse(x.Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                        float.Parse(y.Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                        float.Parse(width.Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                        float.Parse(height.Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
                }
            }

            XmlElement pageSize = area["page-size"];
            if (pageSize != null)
            {
                XmlAttribute width = pageSize.Attributes["width"];
                XmlAttribute height = pageSize.Attributes["height"];
                // As with the rectangle, both width and height are needed. Otherwise PageSize
                // stays SizeF.Empty.
                if (width != null && height != null)
                    this.pageSize = new SizeF(
                        float.Parse(width.Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                        float.Parse(height.Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat)
                        );
            }

            XmlAttribute hasArea = area.Attributes["has-area"];
            if (hasArea != null && hasArea.Value == "true")
                this.hasArea = true;

            XmlAttribute defaultText = area.Attributes["default-text"];
            if (defaultText != null)
                this.defaultText = defaultText.Value;

            if (area.HasAttribute("ocr-settings"))
            {
                this.ocrSettings = int.Parse(area.Attributes["ocr-settings"].Value);
            }

            if (area.HasAttribute("regex"))
            {
                this.regex = area.Attributes["regex"].Value;
            }
        }

        private SizeF pageSize = SizeF.Empty;
        /// <summary>
        /// None of the stamp values below are read from XML. Their defaults are empty text and
        /// name, Arial at 12 in black, angle and both alignments 0, all style flags off, no barcode
        /// text, and pages "1".
        /// </summary>
        private string stampText = "";
        public string StampText
        {
            get
            {
                return stampText;
            }
            set
            {
                stampText = value;
            }
        }

        private string stampFont = "Arial";
        public string StampFont
        {
            get
            {
                return stampFont;
            }
            set
            {
                stampFont = value;
            }
        }
        private int stampAngle = 0;
        public int StampAngle
        {
            get
            {
                return stampAngle;
            }
            set
            {
                stampAngle = value;
            }
        }

        private float stampFontSize = 12;
        public float StampFontSize
        {
            get
            {
                return stampFontSize;
            }
            set
            {
                stampFontSize = value;
            }
        }

        private Color stampForeColor = Color.Black;
        public Color StampForeColor
        {
            get
            {
                return stampForeColor;
            }
            set
            {
                stampForeColor = value;
            }
        }

        private bool stampOutline = false;
        public bool StampOutline
        {
            get
            {
                return stampOutline;
            }
            set
            {
                stampOutline = value;
            }
        }
        private bool stampUnderline = false;
        public bool StampUnderline
        {
            get
            {
                return stampUnderline;
            }
            set
            {
                stampUnderline = value;
            }
        }
        private bool stampStrikeout = false;
        public bool StampStrikeout
        {
            get
            {
                return stampStrikeout;
            }
            set
            {
                stampStrikeout = value;
            }
        }
        private bool stampBold = false;
        public bool StampBold
        {
            get
            {
                return stampBold;
            }
            set
            {
                stampBold = value;
            }
        }
        private bool stampItalic = false;
        public bool StampItalic
        {
            get
            {
                return stampItalic;
            }
            set
            {
                stampItalic = value;
            }
        }
        private int stampAlign = 0;
        public int StampAlign
        {
            get
            {
                return stampAlign;
            }
            set
            {
                stampAlign = value;
            }
        }
        private string stampName = "";
        public string StampName
        {
            get
            {
                return stampName;
            }
            set
            {
                stampName = value;
            }
        }
        private int stampVertAlign = 0;
        public int StampVertAlign
        {
            get
            {
                return stampVertAlign;
            }
            set
            {
                stampVertAlign = value;
            }
        }
        private string stampBarCode = "";
        public string StampBarCode
        {
            get
            {
                return stampBarCode;
            }
            set
            {
                stampBarCode = value;
            }
        }
        /// <summary>
        /// The page selection is kept as text, not a number, and defaults to "1". Nothing in this
        /// class parses it.
        /// </summary>
        private string stampPages = "1";
        public string StampPages
        {
            get
            {
                return stampPages;
            }
            set
            {
                stampPages = value;
            }
        }
    }
}
