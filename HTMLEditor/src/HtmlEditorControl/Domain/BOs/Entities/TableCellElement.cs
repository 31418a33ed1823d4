/*
 * Wraps an MSHTML table cell (td or th) as an editable object. The constructor copies the cell's
 * class, inline style, several attributes and noWrap into fields, and the property setters change
 * only those fields. UpdateTheActiveHtmlElement rebuilds an inline style from the fields through
 * CSSStyleBuilder. It writes that style, with noWrap and the class, to the active cell, or to
 * every cell of the enclosing table when OverrideSettingsToAllCells is set. ToHtmlString previews
 * the result by applying the settings to the active cell alone, capturing its outerHTML and
 * restoring the cell. ApplyBorderStylesToAllCells and GetCssStyleWithoutProperties reuse the same
 * builder to write border values or to produce a style with chosen properties taken out.
 */
using System;
using System.Collections.Generic;
using mshtml;
using HTMLEditor.HtmlEditorControl.FrameworkExtensions;

namespace HTMLEditor.HtmlEditorControl.Domain.BOs.Entities
{
    /// <summary>
    /// TheActiveHTMLElement is the state every method shares: the constructor reads from it, and
    /// each update, preview or border method writes back into the live document through it.
    /// </summary>
    public class TableCellElement : IHtmlEditorElement
    {
        /// <summary>
        /// Cleared while the constructor and ResetStyles run, and set to true when construction
        /// ends, including the early return for a null or non-cell element.
        /// </summary>
        private bool _initialized;
        private string _title;
        private string _cssStyle;
        private string _cssClassName;
        private string _bgColor;
        private string _borderStyle;
        private string _onClickJavascript;
        private string _id;
        private string _name;
        /// <summary>
        /// Null means no border width was parsed or set; ApplyBorderStylesToAllCells writes a
        /// non-null value with a "px" suffix.
        /// </summary>
        private int? _borderWidth;
        private string _borderWidthUnit;
        /// <summary>
        /// Paired with _widthUnit when the style is rebuilt, so 50 and "%" become "50%"; _height
        /// and _heightUnit pair up the same way.
        /// </summary>
        private int? _width;
        private string _widthUnit;
        private int? _height;
        private string _heightUnit;
        private string _borderColor;
        private string _horizontalAlign;
        private string _verticalAlign;
        private bool _noWrap;

        public TableCellElement(IHTMLElement theIHtmlElement)
        {
            _initialized = false;
            // Runs before anything is read, so every field not found on the element keeps a known
            // default: empty or null strings, null sizes, NoWrap false and
            // OverrideSettingsToAllCells false.
            ResetStyles();

            // Do not continue if the IHtmlElement passed is null or the element is not a TableCellElement
            if (theIHtmlElement == null
                || (!(theIHtmlElement.tagName.Equals("td", StringComparison.OrdinalIgnoreCase)
                      || theIHtmlElement.tagName.Equals("th", StringComparison.OrdinalIgnoreCase))))
            {
                // The object keeps its defaults and TheActiveHTMLElement stays null, so
                // GetElementsForUpdating yields nothing and the update methods change no element.
                _initialized = true;
                return;
            }

            // Stored first so the class name is read through this property and so later updates
            // write to this same element.
            TheActiveHTMLElement = theIHtmlElement;

            // Class Name
            if (!String.IsNullOrEmpty(TheActiveHTMLElement.className))
                CSSClassName = TheActiveHTMLElement.className;

            // CSS Style
            if (theIHtmlElement.style != null && !String.IsNullOrEmpty(theIHtmlElement.style.cssText))
                CSSStyle = theIHtmlElement.style.cssText;

            // Title
            object theTitleObj = theIHtmlElement.getAttribute("title", 0);
            // An attribute that comes back null or as empty text counts as absent, leaving the
            // default from ResetStyles; the reads below follow the same rule.
            if (theTitleObj != null && theTitleObj.ToString() != String.Empty)
                Title = theTitleObj.ToString();

            // ID
            object idObj = theIHtmlElement.getAttribute("id", 0);
            if (idObj != null && idObj.ToString() != String.Empty)
                ID = idObj.ToString();

            // Name
            object nameObj = theIHtmlElement.getAttribute("name", 0);
            if (nameObj != null && nameObj.ToString() != String.Empty)
                Name = nameObj.ToString();

            // Align
            object alignObj = theIHtmlElement.getAttribute("align", 0);
            // The Align setter stores nothing, so this value leaves no trace in the object; the
            // valign read below works the same way.
            if (alignObj != null && alignObj.ToString() != String.Empty)
                Align = alignObj.ToString();

            // OnClick
            object onClickObj = theIHtmlElement.getAttribute("onclick", 0);
            if (onClickObj != null && onClickObj.ToString() != String.Empty)
                OnClickJavascript = onClickObj.ToString();

            // VAlign  - strange here. considered a property, attribute
            object valignObj = theIHtmlElement.getAttribute("valign", 0);
            if (valignObj != null && valignObj.ToString() != String.Empty)
                VAlign = valignObj.ToString();

            // Border
            // Border Width
            if (!String.IsNullOrEmpty(theIHtmlElement.style.borderWidth))
            {
                int id;
                // Only a plain pixel number parses: "2px" gives BorderWidth 2, while "thin",
                // "1.5px" or "1px 2px" fail TryParse and leave BorderWidth null.
                if (int.TryParse(theIHtmlElement.style.borderWidth.Replace("px", String.Empty), out id))
                    BorderWidth = id;
            }

            // Border Color
            if (!String.IsNullOrEmpty(theIHtmlElement.style.borderColor))
                BorderColor = theIHtmlElement.style.borderColor;

            // Border Style
            if (!String.IsNullOrEmpty(theIHtmlElement.style.borderStyle))
                BorderStyle = theIHtmlElement.style.borderStyle;

            // BGColor
            if (theIHtmlElement.style.backgroundColor != null
                && theIHtmlElement.style.backgroundColor.ToString() != String.Empty)
            {
                // backgroundColor is an object, so its text form is stored as given, for example
                // "#ff0000".
                BgColor = theIHtmlElement.style.backgroundColor.ToString();
            }

            //CellPadding - This is actually a TableElement propert pushed down to each cell
            if (!String.IsNullOrEmpty(theIHtmlElement.style.padding))
            {
                // Parsed like the border width, but the CellPadding setter stores nothing.
                int id;
                if (int.TryParse(theIHtmlElement.style.padding.Replace("px", String.Empty), out id))
                    CellPadding = id;
            }

            // Width 
            if (theIHtmlElement.style.width != null)
            {
                // A "%" width is taken as a percentage and every other width as pixels, both parsed
                // through TryParse, so a failed parse such as "12.5%" keeps the unit with Width null.
                if (theIHtmlElement.style.width.ToString().Contains("%"))
                {
                    WidthUnit = "%";
                    int pct;
                    if (int.TryParse(theIHtmlElement.style.width.ToString().Replace("%", String.Empty), out pct))
                        Width = pct;
                }
                else
                {
                    // Any width without "%", including one that does not parse such as "auto",
                    // sets the unit to "px". "120px" gives Width 120, and "auto" gives Width null.
                    WidthUnit = "px";
                    int val;
                    if (int.TryParse(theIHtmlElement.style.width.ToString().Replace("px", String.Empty), out val))
                        Width = val;
                }
            }

            // Height 
            if (theIHtmlElement.style.height != null)
            {
                // Height follows the same rule as width: "30%" gives HeightUnit "%" and Height 30,
                // and "12.5%" keeps HeightUnit "%" with Height null.
                if (theIHtmlElement.style.height.ToString().Contains("%"))
                {
                    HeightUnit = "%";
                    int pct;
                    if (int.TryParse(theIHtmlElement.style.height.ToString().Replace("%", String.Empty), out pct))
                        Height = pct;
                }
                else
                {
                    // Same as width: "40px" gives HeightUnit "px" and Height 40.
                    HeightUnit = "px";
                    int val;
                    if (int.TryParse(theIHtmlElement.style.height.ToString().Replace("px", String.Empty), out val))
                        Height = val;
                }
            }

            // HorizontalAlign
            if (!String.IsNullOrEmpty(theIHtmlElement.style.textAlign))
                HorizontalAlign = theIHtmlElement.style.textAlign;

            // VerticalAlign
            if (theIHtmlElement.style.verticalAlign != null)
                VerticalAlign = theIHtmlElement.style.verticalAlign.ToString();

            // BorderColor
            if (theIHtmlElement.style.borderColor != null)
                BorderColor = theIHtmlElement.style.borderColor.ToString();

            // NoWrap
            IHTMLTableCell theTableCell = TheActiveHTMLElement as IHTMLTableCell;
            // noWrap is only reachable through the IHTMLTableCell interface, so an element that
            // does not expose it keeps NoWrap false.
            if (theTableCell != null)
                NoWrap = theTableCell.noWrap;

            // Inner Html
            InnerHtml = theIHtmlElement.innerHTML;

            // Marks construction as complete.
            _initialized = true;
        }

        /// <summary>
        /// Turns a pixel value into a number: "15px" or 15 gives 15, while null, empty text or an
        /// unparsable value such as "auto" gives null.
        /// </summary>
        private static int? GetWidthForObj(object widthObj)
        {
            int? width = null;
            if (widthObj != null && !String.IsNullOrEmpty(widthObj.ToString()))
            {
                int val;
                if (int.TryParse(widthObj.ToString().Replace("px", String.Empty), out val))
                    width = val;
            }
            return width;
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public string CSSStyle
        {
            get { return _cssStyle; }
            set { _cssStyle = value; }
        }

        public string CSSClassName
        {
            get { return _cssClassName; }
            set { _cssClassName = value; }
        }

        public string OnClickJavascript
        {
            get { return _onClickJavascript; }
            set { _onClickJavascript = value; }
        }

        /// <summary>
        /// The element all updates target; null when the constructor received null or a non-cell
        /// element.
        /// </summary>
        public IHTMLElement TheActiveHTMLElement { get; set; }

        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Holds the cell's inner HTML read by the constructor and has no public access.
        /// </summary>
        private string InnerHtml { get; set; }

        /// <summary>
        /// The setter discards its value.
        /// </summary>
        private string Align { set { } }

        /// <summary>
        /// The setter discards its value, so the assignment in ResetStyles has no effect.
        /// </summary>
        private string VAlign { set { } }

        public int? BorderWidth
        {
            get { return _borderWidth; }
            set { _borderWidth = value; }
        }

        public string BorderWidthUnit
        {
            // The getter is private. ApplyBorderStylesToAllCells writes border width with a
            // literal "px" and does not read this value.
            private get { return _borderWidthUnit; }
            set { _borderWidthUnit = value; }
        }

        /// <summary>
        /// The setter discards its value.
        /// </summary>
        private int? CellPadding { set { } }

        public int? Width
        {
            get { return _width; }
            set { _width = value; }
        }

        public string WidthUnit
        {
            get { return _widthUnit; }
            set { _widthUnit = value; }
        }

        public int? Height
        {
            get { return _height; }
            set { _height = value; }
        }

        public string HeightUnit
        {
            get { return _heightUnit; }
            set { _heightUnit = value; }
        }

        public string BorderColor
        {
            get { return _borderColor; }
            set { _borderColor = value; }
        }

        public string BorderStyle
        {
            get { return _borderStyle; }
            set { _borderStyle = value; }
        }

        public string BgColor
        {
            get { return _bgColor; }
            set { _bgColor = value; }
        }

        public string HorizontalAlign
        {
            get { return _horizontalAlign; }
            set { _horizontalAlign = value; }
        }

        public string VerticalAlign
        {
            get { return _verticalAlign; }
            set { _verticalAlign = value; }
        }

        public Boolean NoWrap
        {
            get { return _noWrap; }
            set { _noWrap = value; }
        }

        /// <summary>
        /// When true, GetElementsForUpdating returns every cell of the nearest enclosing table
        /// instead of just the active cell.
        /// </summary>
        public Boolean OverrideSettingsToAllCells { get; set; }

        /// <summary>
        /// The style text is built once from this object's fields and then written into each
        /// target. With the override set, every cell's inline style is replaced by the same text,
        /// including width and height, and every cell gets the same noWrap and class.
        /// </summary>
        public void UpdateTheActiveHtmlElement()
        {
            string styleProperties = GetStyleProperties();
            foreach (IHTMLElement curHtmlElement in GetElementsForUpdating())
            {
                DoUpdateElement(curHtmlElement, styleProperties);
            }
        }

        /// <summary>
        /// Writes this object's border colour, style and width into each cell's own inline style,
        /// keeping the cell's other style properties.
        /// </summary>
        public void ApplyBorderStylesToAllCells()
        {
            foreach (IHTMLElement curHtmlElement in GetElementsForUpdating())
            {
                // A fresh wrapper reads each cell's own inline style, so that cell's other style
                // properties survive. Only the three border values are taken from this object, so
                // a cell styled "width: 50px" keeps its width and gains border-width "2px" when
                // BorderWidth is 2.
                TableCellElement theCell = new TableCellElement(curHtmlElement);
                theCell.BorderColor = BorderColor;
                theCell.BorderStyle = BorderStyle;
                theCell.BorderWidth = BorderWidth;
                CSSStyleBuilder cssStyleBuilder = new CSSStyleBuilder();
                cssStyleBuilder.Initialize(theCell.CSSStyle);
                cssStyleBuilder.SetStyleValue("border-color", !String.IsNullOrEmpty(theCell.BorderColor) ? theCell.BorderColor : String.Empty);
                cssStyleBuilder.SetStyleValue("border-style", !String.IsNullOrEmpty(theCell.BorderStyle) ? theCell.BorderStyle : String.Empty);
                SetWidthForAttribute(cssStyleBuilder, "border-width", theCell.BorderWidth, "px");
                curHtmlElement.style.cssText = cssStyleBuilder.CSSText;
            }
        }

        /// <summary>
        /// Lazy iterator. It yields nothing when there is no active element or the element is not
        /// an IHTMLTableCell. It yields the active cell alone unless the override flag is set.
        /// </summary>
        private IEnumerable<IHTMLElement> GetElementsForUpdating()
        {
            IHTMLElement theIHtmlElement = TheActiveHTMLElement;
            if (theIHtmlElement == null)
                yield break;

            IHTMLTableCell theTableCell = theIHtmlElement as IHTMLTableCell;
            if (theTableCell == null)
                yield break;

            if (!OverrideSettingsToAllCells)
            {
                yield return theIHtmlElement;
                yield break;
            }

            //Find the table
            IHTMLElement theTableElement = theIHtmlElement;
            // Walks up the parents to the nearest table, stopping at body. If body is reached
            // first, the cast below fails and nothing is yielded.
            while (theTableElement != null && !(theTableElement.tagName.Equals("table", StringComparison.OrdinalIgnoreCase) || theTableElement.tagName.Equals("body", StringComparison.OrdinalIgnoreCase)))
                theTableElement = theTableElement.parentElement;

            IHTMLTable theTable = theTableElement as IHTMLTable;
            if (theTable == null)
                yield break;

            // rows and cells are COM collections enumerated as plain objects, so each item is cast
            // and any item that does not match is skipped.
            foreach (object curElement in theTable.rows)
            {
                IHTMLTableRow curRowElement = curElement as IHTMLTableRow;
                if (curRowElement == null)
                    continue;

                foreach (object curCellElement in curRowElement.cells)
                {
                    IHTMLElement curElem = curCellElement as IHTMLElement;
                    if (curElem == null)
                        continue;

                    yield return curElem;
                }
            }
        }

        /// <summary>
        /// Replaces the whole inline style with the prepared text instead of merging. It also
        /// assigns the class even when CSSClassName is empty, which clears the cell's class.
        /// </summary>
        private void DoUpdateElement(IHTMLElement theHtmlElement, string styleProperties)
        {
            IHTMLTableCell theTableCell = theHtmlElement as IHTMLTableCell;
            if (theTableCell == null)
                return;

            theHtmlElement.style.cssText = styleProperties;
            theTableCell.noWrap = NoWrap;
            theHtmlElement.className = CSSClassName;
        }

        /// <summary>
        /// Applies the settings to the active cell alone and returns its outer HTML, then restores
        /// the inner HTML, style, noWrap and class it had before.
        /// </summary>
        public string ToHtmlString()
        {
            // The element's state is saved first because UpdateTheActiveHtmlElement writes into
            // the live document, and the values are put back after the HTML is captured.
            string oldHtml = TheActiveHTMLElement.innerHTML;
            string oldStyle = TheActiveHTMLElement.style.cssText;
            string oldClassName = TheActiveHTMLElement.className;
            IHTMLTableCell theTableCell = TheActiveHTMLElement as IHTMLTableCell;
            // A cell that does not expose IHTMLTableCell records false and is not restored.
            bool oldNoWrap = theTableCell != null && theTableCell.noWrap;

            Boolean overrideToAllCellsTemp = OverrideSettingsToAllCells;
            // The override is turned off so that only the active cell changes, matching the single
            // cell that is restored; the caller's setting is put back afterwards.
            OverrideSettingsToAllCells = false;
            UpdateTheActiveHtmlElement();
            string newHtml = TheActiveHTMLElement.outerHTML;
            OverrideSettingsToAllCells = overrideToAllCellsTemp;
            
            TheActiveHTMLElement.innerHTML = oldHtml;
            // The ?? fallbacks write empty text rather than null when the cell had no style or
            // class before.
            TheActiveHTMLElement.style.cssText = oldStyle ?? String.Empty;
            TheActiveHTMLElement.className = oldClassName ?? String.Empty;
            if (theTableCell != null)
                theTableCell.noWrap = oldNoWrap;
            return newHtml;
        }

        /// <summary>
        /// Resets the style-related fields only; Title, ID, Name, OnClickJavascript and
        /// BorderWidthUnit keep their values. _initialized is saved and restored around the resets
        /// so its value is unchanged afterwards.
        /// </summary>
        private void ResetStyles()
        {
            Boolean initializedBackup = _initialized;
            _initialized = false;

            BgColor = null;
            CSSClassName = String.Empty;
            CSSStyle = String.Empty;

            Width = null;
            WidthUnit = String.Empty;
            Height = null;
            HeightUnit = String.Empty;
            HorizontalAlign = String.Empty;
            VerticalAlign = String.Empty;
            VAlign = String.Empty;
            NoWrap = false;
            OverrideSettingsToAllCells = false;

            BorderColor = null;
            BorderStyle = null;
            BorderWidth = null;

            _initialized = initializedBackup;
        }

        private string GetStyleProperties()
        {
            CSSStyleBuilder cssStyleBuilder = new CSSStyleBuilder();
            // The builder starts from CSSStyle, and the five field values then override their
            // entries, so CSS properties this object does not model stay as they were.
            FillCssBuilder(cssStyleBuilder);

            return cssStyleBuilder.CSSText;
        }

        private void FillCssBuilder(CSSStyleBuilder cssStyleBuilder)
        {
            cssStyleBuilder.Initialize(CSSStyle);

            cssStyleBuilder.SetStyleValue("background-color", !String.IsNullOrEmpty(BgColor) ? BgColor : String.Empty);
            // Width 120 with WidthUnit "px" gives "120px". If WidthUnit is still empty because no
            // width was read, Width 120 gives "120". A null Width passes empty text.
            cssStyleBuilder.SetStyleValue("width", Width != null ? string.Format("{0}{1}", Width, WidthUnit) : String.Empty);
            cssStyleBuilder.SetStyleValue("height", Height != null ? string.Format("{0}{1}", Height, HeightUnit) : String.Empty);
            cssStyleBuilder.SetStyleValue("text-align", !String.IsNullOrEmpty(HorizontalAlign) ? HorizontalAlign : String.Empty);
            cssStyleBuilder.SetStyleValue("vertical-align", !String.IsNullOrEmpty(VerticalAlign) ? VerticalAlign : String.Empty);
        }

        private static void SetWidthForAttribute(CSSStyleBuilder cssStyleBuilder, string styleName, int? width, string unit)
        {
            // The unit is appended to the format, so width 2 with "px" gives "2px"; null passes
            // empty text.
            cssStyleBuilder.SetStyleValue(styleName, width != null ? string.Format("{0}" + unit, width.Value) : String.Empty);
        }

        /// <summary>
        /// Builds the same style text as GetStyleProperties and then removes the CSS entries that
        /// belong to the named properties.
        /// </summary>
        public string GetCssStyleWithoutProperties(IEnumerable<string> propertiesToExclude)
        {
            // Names mapped to null have no inline-style entry of their own and are skipped. The
            // dictionary uses the default case-sensitive comparer, so "width" does not match
            // "Width".
            Dictionary<string, string> propertyStyleMapping = new Dictionary<string, string>
            {
                {"BgColor", "background-color"},
                {"CSSClassName", null},
                {"Width", "width"},
                {"WidthUnit", null},
                {"Height", "height"},
                {"HeightUnit", null},
                {"HorizontalAlign", "text-align"},
                {"VerticalAlign", "vertical-align"},
                {"NoWrap", null}
            };

            CSSStyleBuilder cssStyleBuilder = new CSSStyleBuilder();
            FillCssBuilder(cssStyleBuilder);
            foreach (string propertyAffected in propertiesToExclude)
            {
                string styleName;
                // Unknown names are ignored. For example, {"Width", "NoWrap", "Foo"} passes null
                // to SetStyleValue for "width" only.
                if (!propertyStyleMapping.TryGetValue(propertyAffected, out styleName))
                    continue;

                if (String.IsNullOrEmpty(styleName))
                {
                    continue;
                }

                cssStyleBuilder.SetStyleValue(styleName, null);
            }

            return cssStyleBuilder.CSSText;
        }

        /// <summary>
        /// Sets each named public property to null through reflection, so each name must exactly
        /// match a property of this type. "Width" or "BgColor" becomes null through its normal
        /// setter.
        /// </summary>
        public void ResetStyles(IEnumerable<string> propertiesAffected)
        {
            foreach (var propertyName in propertiesAffected)
                GetType().GetProperty(propertyName).SetValue(this, null, null);
        }
    }
}
