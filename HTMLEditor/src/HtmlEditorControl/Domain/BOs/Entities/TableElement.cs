/*
 * Models an MSHTML table as editable properties and writes them back into the same DOM element.
 * The constructor reads a live table's attributes, inline style, border values, size, caption and
 * cell contents into fields; without a table it seeds a 3x3 grid with a 1 solid black border.
 * ToHtmlString and ToHtmlStringEx push the properties back into TheActiveHTMLElement and return
 * its outerHTML. The write-back rebuilds the inline style from the original CSSStyle plus the
 * managed properties, then adds or removes rows and columns. New cells get the styles and
 * attributes that every existing cell shares.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using mshtml;
using System.Windows.Forms.Design;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Globalization;
using HTMLEditor.HtmlEditorControl.FrameworkExtensions;
using HTMLEditor.HtmlEditorControl.FrameworkExtensions.ZeroBorderTableUtils;
using HTMLEditor.HtmlEditorControl.Domain.BOs.DTOs;
using HTMLEditor.HtmlEditorControl.Domain.Dialogs;

namespace HTMLEditor.HtmlEditorControl.Domain.BOs.Entities
{
	public partial class TableElement : IHtmlEditorElement
	{
		private string _backGround;
		private bool _borders;
		/// <summary>
		/// False while the constructor and ResetValues() assign properties, true afterwards;
		/// ResetValues() restores whatever value it found on entry.
		/// </summary>
		private bool _initialized;
		private string _bgColor;
		/// <summary>
		/// Null, false and true are all possible; only true is emitted, as
		/// border-collapse:collapse.
		/// </summary>
		private bool? _borderCollapse;
		private string _borderColor;
		private string _borderStyle;
		/// <summary>
		/// CSS border-width as a bare number, kept apart from _borderAttr, which mirrors the HTML
		/// border attribute.
		/// </summary>
		private int? _borderWidth;
		private string _caption;
		private int? _cellPadding;
		private int? _cellSpacing;
		private string _cssClassName;
		private int? _height;
		private string _heightUnit;
		private string _id;
		private string _name;
		private string _onClickJavascript;
		private string _summaryDescription;
		private string _title;
		private int? _width;
		private string _widthUnit;
		private int? _borderAttr;
		/// <summary>
		/// When set, GetFirstCellElement returns it instead of building a new wrapper, and
		/// UpdateTheActiveHtmlElement pushes its changes before resizing the table.
		/// </summary>
		public TableCellElement CellElement { private get; set; }
		/// <summary>
		/// Inner HTML of every cell, one array per row, in the order getRows visits rows: body rows
		/// first, then head rows.
		/// </summary>
		private List <string[]> AllRowsContentHtml { get; set; }
		/// <summary>
		/// Cell data for the rows of the table head only.
		/// </summary>
		private List <TableData[]> AllRowsContentTableData { get; set; }
		/// <summary>
		/// Cell data for body rows, or for all rows when the table has no tbody.
		/// </summary>
		private List<TableData[]> AllRowsContentTableBodyData { get; set; }
		/// <summary>
		/// Reused by every buildCSSStyle call; FillCssBuilder reseeds it from CSSStyle each time,
		/// so earlier output does not carry over.
		/// </summary>
		private readonly CSSStyleBuilder _CSSStyleBuilder = new CSSStyleBuilder();

		public TableElement(IHTMLElement theIHtmlElement)
		{
			// ResetValues runs with _initialized false, then every property starts from null or
			// empty before the element is read.
			_initialized = false;
			ResetValues();
			// Only a table element is parsed; null or any other tag falls through to the default
			// 3x3 grid.
			if (theIHtmlElement != null && theIHtmlElement.tagName.Equals("table", StringComparison.OrdinalIgnoreCase))
			{
				var strHTML = theIHtmlElement.outerHTML;
				// Must be set before the zero-border checks and getHeightWidth, which read
				// TheActiveHTMLElement rather than the parameter.
				TheActiveHTMLElement = theIHtmlElement;
				var summary = theIHtmlElement.getAttribute("summary", 0);
				if (summary != null && summary.ToString() != string.Empty)
					SummaryDescription = summary.ToString();

				var onClickAttr = theIHtmlElement.getAttribute("onclick", 0);
				if ((onClickAttr != null) && (onClickAttr.ToString() != string.Empty))
                    OnClickJavascript = onClickAttr.ToString();

				var className = theIHtmlElement.className;
				if (!String.IsNullOrEmpty(className))
					CSSClassName = className;

				// For a table carrying the zero-border marker, the pre-marker style is kept as
				// CSSStyle and the element is reverted before the style reads below, so those
				// reads see the reverted element.
				if (ZeroBorderTableService.IsMarkedAsZeroBorderTable(TheActiveHTMLElement))
				{
					if (theIHtmlElement.style != null && !string.IsNullOrEmpty(theIHtmlElement.style.cssText))
					    CSSStyle = ZeroBorderTableService.GetTableOriginalStyle(theIHtmlElement);
					ZeroBorderTableService.RevertZeroBorderStyle(TheActiveHTMLElement);
				}
				else if (theIHtmlElement.style != null && !string.IsNullOrEmpty(theIHtmlElement.style.cssText))
					CSSStyle = theIHtmlElement.style.cssText;

				var title = theIHtmlElement.getAttribute("title", 0);
				if (title != null && title.ToString() != string.Empty)
					Title = title.ToString();

				var id = theIHtmlElement.getAttribute("id", 0);
				if (id != null && id.ToString() != string.Empty)
					ID = id.ToString();

				var attrName = theIHtmlElement.getAttribute("name", 0);
				if (attrName != null && attrName.ToString() != string.Empty)
					Name = attrName.ToString();

				// Takes the first run of digits from the style's border width, e.g. "3px solid"
				// gives 3; text without digits leaves BorderWidth null.
				if (theIHtmlElement.style.borderWidth != null)
				{
					string conv = Regex.Match(theIHtmlElement.style.borderWidth, @"\d+").ToString();
					int parsedBorderWidth;
					if (Int32.TryParse(conv, out parsedBorderWidth))
						BorderWidth = parsedBorderWidth;
				}
				
				// Despite its name, the flag records whether a border value was found. Sources are
				// tried in order: the border attribute (into BorderAttr), then a table border
				// parsed from outerHTML, then a td border. A later source overwrites the
				// style-derived BorderWidth. For example, border="0" sets BorderAttr to 0 and
				// skips both helpers.
				bool foundTableWidth = false;
				var border = theIHtmlElement.getAttribute("border", 0);
				if (border != null)
				{
					int borderAttrVal;
					if (Int32.TryParse(border.ToString(), out borderAttrVal))
					{
						BorderAttr = borderAttrVal;
						foundTableWidth = true;
					}
				}
				if (!foundTableWidth)
				{
					var tableWidthFromTableBorder = TableLogicUtils.GetTableWidthBasedOnTableBorder(TheActiveHTMLElement.outerHTML);
					if (tableWidthFromTableBorder.HasValue)
					{
						BorderWidth = tableWidthFromTableBorder;
						foundTableWidth = true;
					}
				}
				if (!foundTableWidth)
				{
					var tableWidthFromTdBorder = TableLogicUtils.GetTableWidthBasedOnTdBorder(TheActiveHTMLElement.outerHTML);
					if (tableWidthFromTdBorder.HasValue)
					{
						BorderWidth = tableWidthFromTdBorder;
					}
				}

				var cellPadding = theIHtmlElement.getAttribute("cellpadding", 0);
				if (cellPadding != null)
				{
					int n;
					if (Int32.TryParse(cellPadding.ToString(), out n))
						CellPadding = n;
				}

				var cellSpacing = theIHtmlElement.getAttribute("cellspacing", 0);
				if (cellSpacing != null)
				{
					int n;
					if (Int32.TryParse(cellSpacing.ToString(), out n))
						CellSpacing = n;
				}
				getHeightWidth();
				
				var background = theIHtmlElement.getAttribute("background", 0);
				if (background != null && background.ToString() != string.Empty)
					BackGround = background.ToString();

				// Columns starts as the widest row counting colspans and rowspans; getRows can
				// only raise it, to a row's raw cell count.
				var table = (theIHtmlElement as IHTMLTable);
				if (table != null)
				{
					Rows = table.rows.length;
					Columns = GetNumOfColumnsForTable(table);
					AllRowsContentHtml = new List<string[]>();
					AllRowsContentTableData = new List<TableData[]>();
					AllRowsContentTableBodyData = new List<TableData[]>();
					if (table.tBodies.length > 0)
					{
						// When tbodies exist, body rows are gathered first and head rows second;
						// rows outside both are not visited.
						foreach (IHTMLTableSection tHead in table.tBodies)
							getRows(theIHtmlElement, AllRowsContentTableBodyData, tHead.rows);
						if (table.tHead != null)
							getRows(theIHtmlElement, AllRowsContentTableData, table.tHead.rows);
					}
					else
						getRows(theIHtmlElement, AllRowsContentTableBodyData, table.rows);
				}

                if (theIHtmlElement.style.backgroundColor != null)
					BgColor = theIHtmlElement.style.backgroundColor.ToString();

				if (theIHtmlElement.style.borderColor != null)
					BorderColor = theIHtmlElement.style.borderColor;

				if (theIHtmlElement.style.borderStyle != null)
					BorderStyle = theIHtmlElement.style.borderStyle;

				// Takes the first caption written exactly as <caption> with no attributes. Since
				// Singleline is off, the text must sit on one line. For example, "<CAPTION> Sales
				// </CAPTION>" gives "Sales".
				var caption = Regex.Match(theIHtmlElement.innerHTML,
												 "<caption>(.*?)</caption>",
												 RegexOptions.IgnoreCase | RegexOptions.Multiline |
												 RegexOptions.IgnorePatternWhitespace).Groups[1].Value.Trim();

				if (!string.IsNullOrEmpty(caption))
					Caption = caption;

				if (theIHtmlElement.style.cssText != null)
				{
					// Captures the text between "border-collapse" and the next ';', e.g. ":
					// collapse" from "border-collapse: collapse;". A declaration with no following
					// semicolon does not match.
					var bcElement = Regex.Match(theIHtmlElement.style.cssText,
													 "border-collapse(.*?);",
													 RegexOptions.IgnoreCase | RegexOptions.Multiline |
													 RegexOptions.IgnorePatternWhitespace).Groups[1].Value.Trim();

					if (bcElement.Contains("collapse"))
						BorderCollapse = true;
				}
			}
			else
			{
				// Defaults for a new table; the border values feed FillCssBuilder when the table
				// is first written.
				_initialized = true;
				Rows = 3;
				Columns = 3;
				BorderWidth = 1;
				BorderStyle = "solid";
				BorderColor = "black";
			}
			_initialized = true;
		}

		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}
		/// <summary>
		/// Returns empty when no DOM element is attached; otherwise the element is updated first,
		/// so the markup reflects the current properties.
		/// </summary>
		public string ToHtmlString()
		{
			if (TheActiveHTMLElement == null)
				return string.Empty;

			UpdateTheActiveHtmlElement();
			return TheActiveHTMLElement.outerHTML;
		}

		/// <summary>
		/// Like ToHtmlString, but the dialog is passed through so ApplyBorders can update the first
		/// cell from it.
		/// </summary>
		public string ToHtmlStringEx(ITableDialog tpd)
		{
			if (TheActiveHTMLElement == null)
				return string.Empty;

			UpdateTheActiveHtmlElement(tpd);
			return TheActiveHTMLElement.outerHTML;
		}

		public string CSSStyle { get; set; }
		public string CSSClassName { get { return _cssClassName; } set { _cssClassName = value; } }
		public string OnClickJavascript { get { return _onClickJavascript; } set { _onClickJavascript = value; } }
		public IHTMLElement TheActiveHTMLElement { get; set; }
		public string ID { get { return _id; } set { _id = value; } }
		public string Name { get { return _name; } set { _name = value; } }
		public int Rows { get; set; }
		public int Columns { get; set; }
		public int? CellPadding { get { return _cellPadding; } set { _cellPadding = value; } }
		public int? CellSpacing { get { return _cellSpacing; } set { _cellSpacing = value; } }
		public int? BorderAttr { get { return _borderAttr; } set { _borderAttr = value; } }
		public int? BorderWidth { get { return _borderWidth; } set { _borderWidth = value; } }
		public int? Width { get { return _width; } set { _width = value; } }
		public string WidthUnit { get { return _widthUnit; } set { _widthUnit = value; } }
		public int? Height { get { return _height; } set { _height = value; } }
		public string HeightUnit { get { return _heightUnit; } set { _heightUnit = value; } }
		public string BorderColor { get { return _borderColor; } set { _borderColor = value; } }
		public string BorderStyle { get { return _borderStyle; } set { _borderStyle = value; } }
		public string BgColor { get { return _bgColor; } set { _bgColor = value; } }
		public bool? BorderCollapse { get { return _borderCollapse; } set { _borderCollapse = value; } }
		public string SummaryDescription { get { return _summaryDescription; } set { _summaryDescription = value; } }
		public string Caption { get { return _caption; } set { _caption = value; } }
		
		private string TableCellAttributeText { get; set; }
		/// <summary>
		/// When true, ApplyBorders copies the table's border colour, style and width onto every
		/// cell.
		/// </summary>
		public bool BorderToAll
		{
			get
			{
				return _borders;
			}
			set
			{
				_borders = value;
			}
		}
		public string BackGround
		{
			get
			{
				return _backGround;
			}
			set
			{
				_backGround = value;
			}
		}
		/// <summary>
		/// Returns the cached CellElement if any, else a new wrapper around cell (0,0) flagged to
		/// apply to all cells. The new wrapper is not stored, so each call builds another one.
		/// Returns null for a table with no rows or an empty first row.
		/// </summary>
		public TableCellElement GetFirstCellElement()
		{
			if (this.CellElement != null)
				return this.CellElement;

			if (this.TheActiveHTMLElement != null)
			{
				var table = TheActiveHTMLElement as IHTMLTable;
				if (table != null && table.rows.length > 0)
				{
					IHTMLTableRow row = (IHTMLTableRow)table.rows.item(0);
					if (row.cells.length > 0)
					{
						IHTMLElement cell = (IHTMLElement)row.cells.item(0);
						TableCellElement tce = new TableCellElement(cell)
						                       	{
						                       		OverrideSettingsToAllCells = true
						                       	};
						return tce;
					} 
				}
			}
			return null;
		}

		/// <summary>
		/// Writes the properties back in a fixed order: inline style, attributes, caption and
		/// summary, pending cell changes, then rows before columns, and borders last. This order
		/// lets newly added cells also receive the border settings. Elements that are not both
		/// IHTMLTable and IHTMLTable3 are left untouched.
		/// </summary>
		public void UpdateTheActiveHtmlElement(ITableDialog itd)
		{            
			if (this.TheActiveHTMLElement != null)
			{
				var element = TheActiveHTMLElement;
				var table = element as IHTMLTable;
				var table3 = element as IHTMLTable3;
				if (table == null || table3 == null)
					return;
				
				
				// Null-valued properties below remove their attribute, so clearing a property in
				// the model deletes it from the markup.
				element.style.cssText = buildCSSStyle();
				if (this.BackGround != null)
					table.background = this.BackGround;
				else
					element.removeAttribute("background", 1);

				ApplyCaption(table);

				if (this.CellPadding != null)
					table.cellPadding = CellPadding;
				else
					element.removeAttribute("cellpadding", 1);
				if (this.CellSpacing != null)
					table.cellSpacing = CellSpacing;
				else
					element.removeAttribute("cellspacing", 1);
				// Class and id are always assigned, even when empty.
				element.className = this.CSSClassName;
				element.id = this.ID;
				if (!string.IsNullOrEmpty(this.Name))
					element.setAttribute("name", this.Name, 1);
				else
					element.removeAttribute("name", 1);
				if (this.OnClickJavascript != null) element.onclick = OnClickJavascript;
				else element.removeAttribute("onclick", 1);

				ApplySummary(element, table3);

				if (this.Title != null)
					element.title = Title;
				else
					element.removeAttribute("title", 1);

				// Pending cell edits are applied before rows and columns change, while the cell
				// still sits in its original place.
				if (this.CellElement != null) {
					this.CellElement.UpdateTheActiveHtmlElement();
				}

				// Rows first: new rows get the last old row's column count, and ApplyColumns then
				// measures the whole table, new rows included.
				ApplyRows(element, table);
				ApplyColumns(table);

				//Border Width
				if (this.BorderAttr != null)
					table.border = BorderAttr;
				else
					element.removeAttribute("border", 1);

				//Borders
				ApplyBorders(itd);

			}

		}

		/// <summary>
		/// No-op unless BorderToAll is set and a first cell exists. The dialog updates the cell
		/// first, then the table's border values overwrite the cell's before they spread to every
		/// cell.
		/// </summary>
		private void ApplyBorders(ITableDialog itd)
		{
			if (BorderToAll)
			{
				var cellElement = this.GetFirstCellElement();
				if (cellElement == null)
					return;

				itd.UpdateElement(cellElement);
				cellElement.BorderColor = BorderColor;
				cellElement.BorderStyle = BorderStyle;
				cellElement.BorderWidth = BorderWidth;
				cellElement.OverrideSettingsToAllCells = true;
				cellElement.ApplyBorderStylesToAllCells();
			}
		}

		/// <summary>
		/// Grows or shrinks to Rows; a negative count throws and an equal count changes nothing.
		/// </summary>
		private void ApplyRows(IHTMLElement element, IHTMLTable table)
		{
			int oldRows = table.rows.length;
			int newRows = Rows;
			if (newRows < 0)
				throw new ArgumentOutOfRangeException(HTMLEditor.WinHTMLEditor.WinForm.Properties.Resources.number);
			if (oldRows == newRows)
				return;

			if (oldRows < newRows)
				extendTableRows(element, table, newRows);
			else
				ShrinkTableRows(table, newRows);
		}
		/// <summary>
		/// Deletes from the end (-1 is the last row), e.g. 5 rows to 3 removes the last two.
		/// </summary>
		private static void ShrinkTableRows(IHTMLTable table, int newRows)
		{
			int oldRows = table.rows.length;
			for (int i = 0; i < oldRows - newRows; i++)
				table.deleteRow(-1);
		}

		/// <summary>
		/// Common styles and attributes are taken from the existing cells before insertion and
		/// copied onto each new cell.
		/// </summary>
		private static void extendTableRows(IHTMLElement element, IHTMLTable table, int newRows)
		{
			//copy common cell styles
			var commonStyles = GetCommonStyles(element as IHTMLTable);
			var commonAttributes = GetCommonAttributes(element as IHTMLTable);

			int oldRows = table.rows.length;

			for (int i = oldRows; i < newRows; i++)
				table.insertRow(i);

			// In a table that had no rows, the new rows stay without cells, since there is no old
			// row to size them from.
			if (oldRows <= 0)
				return;

			int[] rowsColumnsMap = GetRowsColumnsMap(table);
			// Each new row gets as many cells as the last old row spans. For example, a last row
			// of a colspan-2 cell plus one plain cell gives 3 new cells per row.
			int colOld = rowsColumnsMap[oldRows - 1];
			foreach (IHTMLTableRow row in table.rows)
			{
				if (row == null)
					continue;
				if (row.rowIndex < oldRows)
					continue;
				for (int i = 0; i < colOld; i++)
				{
					var insertedCell = row.insertCell(-1);
					ApplyCommonStyles(insertedCell as IHTMLElement, commonStyles);
					ApplyCommonAttributes(insertedCell as IHTMLElement, commonAttributes);
				}
			}
		}

		/// <summary>
		/// oldCols is the widest row counting spans, so a table whose rows differ in width is
		/// compared by its widest row.
		/// </summary>
		private void ApplyColumns(IHTMLTable table)
		{
			int oldCols = GetNumOfColumnsForTable(table);
			int newCols = Columns;
			if (newCols < 0)
				throw new ArgumentOutOfRangeException(HTMLEditor.WinHTMLEditor.WinForm.Properties.Resources.number);
			if (oldCols == newCols)
				return;

			if (oldCols < newCols)
				ExtendTableCols(table, newCols, oldCols);
			else
				ShrinkTableCols(table, newCols);
		}

		/// <summary>
		/// Maximum entry of the row map; 0 for a table with no rows.
		/// </summary>
		private static int GetNumOfColumnsForTable(IHTMLTable table)
		{
			int colsOld = 0;
			foreach (int sum in GetRowsColumnsMap(table))
				colsOld = colsOld>sum?colsOld:sum;

			return colsOld;
		}

		/// <summary>
		/// Columns occupied per row, adding colSpan to every row a cell's rowSpan covers, clipped
		/// at the last row. For example, row 0 holds a rowSpan=2 cell plus a colSpan=2 cell, so row
		/// 0 gets 3. Row 1 gets 1 from above plus its own colSpan=2 cell, so 3.
		/// </summary>
		private static int[] GetRowsColumnsMap(IHTMLTable table)
		{
			
			int[] columnsSumPerRow = new int[table.rows.length];
			for (int row = 0; row < columnsSumPerRow.Length; row++)
				columnsSumPerRow[row] = 0;

			foreach (IHTMLTableRow row in table.rows)
			{
				if (row == null)
					continue;
				
				int currentRowIndex = row.rowIndex;
				foreach (IHTMLTableCell cell in row.cells)
				{
					if (cell == null)
						continue;

					for (int i = currentRowIndex; i < currentRowIndex + cell.rowSpan && i < columnsSumPerRow.Length; i++)
						columnsSumPerRow[i] += cell.colSpan;
					
				}
			}
			return columnsSumPerRow;
		}

		/// <summary>
		/// Per row, keeps cells until their span sum reaches colsNew, deletes the rest, and narrows
		/// the last kept cell. The dictionary carries colSpans of cells spanning down from earlier
		/// rows into the lower rows' starting totals.
		/// </summary>
		private static void ShrinkTableCols(IHTMLTable table, int colsNew)
		{
			var original = new Dictionary<int, int>();
			foreach (IHTMLTableRow row in table.rows)
			{
				if (row == null)
					continue;
				int originalCellsRestored = 0;
				if (original.ContainsKey(row.rowIndex))
					originalCellsRestored += original[row.rowIndex];
				int cellsInHtmlRow = row.cells.length;
				// A target of zero empties every row but keeps the rows themselves.
				if (colsNew == 0)
				{
					for (int i = 0; i < cellsInHtmlRow; i++)
						row.deleteCell(-1);
					continue;
				}

				IHTMLTableCell lastCell = null;
				foreach (object cellObj in row.cells)
				{
					lastCell = cellObj as IHTMLTableCell;
					if (lastCell == null)
						continue;
					// Records this cell's colSpan for each lower row its rowSpan covers, so those
					// rows start counting from it.
					for (int i = row.rowIndex + 1; i < row.rowIndex + lastCell.rowSpan;i++)
					{
						if (original.ContainsKey(i))
							original[i] += lastCell.colSpan;
						else
							original.Add(i, lastCell.colSpan);
					}

					originalCellsRestored += lastCell.colSpan;
					if (originalCellsRestored >= colsNew)
						break;
				}
				if (lastCell == null)
					continue;

				// Deletes from the end as many cells as follow the last kept cell in the row's
				// original count.
				for(int i = lastCell.cellIndex+1 ; i < cellsInHtmlRow; i++)
					row.deleteCell(-1);
				// Trims the span to fit. For example, with colsNew=2 and spans [1,3,1], the loop
				// stops on the second cell at sum 4, the third cell is deleted, and the colSpan
				// becomes 2-(4-3)=1.
				if (lastCell.colSpan > 1)
					lastCell.colSpan = colsNew - (originalCellsRestored - lastCell.colSpan);
			}
		}

		/// <summary>
		/// Pads only rows whose span total equals the old width; narrower rows stay as they are.
		/// For example, going from 3 to 5 with row totals [3,2,3] adds two cells to rows 0 and 2.
		/// </summary>
		private static void ExtendTableCols(IHTMLTable table, int colsNew, int colsOld)
		{
			var commonStyles = GetCommonStyles(table);
			var commonAttributes = GetCommonAttributes(table);

			var rowsColumnsMap = GetRowsColumnsMap(table);
			foreach (IHTMLTableRow row in table.rows)
			{
				if (row == null)
					continue;

				if (rowsColumnsMap[row.rowIndex] != colsOld)
					continue;
				for (int i = colsOld; i < colsNew; i++)
				{
					var insertedCell = row.insertCell(-1);
					ApplyCommonStyles(insertedCell as IHTMLElement, commonStyles);
					ApplyCommonAttributes(insertedCell as IHTMLElement, commonAttributes);
				}
			}
		}
		/// <summary>
		/// Pairs a readable, writable IHTMLStyle property, found by reflection, with the value
		/// shared by all cells.
		/// </summary>
		private class StyleProperty
		{
			public PropertyInfo PropertyInfo { get; set;}
			public object Value { get; set; }
		}
		/// <summary>
		/// Skips attributes whose current value already matches as a string; the rest are set from
		/// the shared attribute's value.
		/// </summary>
		private static void ApplyCommonAttributes(IHTMLElement element, IEnumerable<IHTMLDOMAttribute> commonAttributes)
		{
			foreach (IHTMLDOMAttribute attr in commonAttributes)
			{
				var curValue = element.getAttribute(attr.nodeName, 0);
				var styleValue = attr.nodeValue;
                if (curValue != null && styleValue != null && curValue.ToString() == styleValue.ToString())
					continue;

				element.setAttribute(attr.nodeName, attr.nodeValue);
			}
		}
		/// <summary>
		/// Writes each shared style property through reflection, skipping ones already equal by
		/// their string form.
		/// </summary>
		private static void ApplyCommonStyles(IHTMLElement element, IEnumerable<StyleProperty> commonStyles)
		{
			IHTMLStyle style = element.style;
			foreach(StyleProperty sp in commonStyles)
			{
			    var curValue = sp.PropertyInfo.GetValue(style, null);
				var styleValue = sp.Value;
				if (curValue!=null && styleValue != null && curValue.ToString() == styleValue.ToString())
					continue;
				
				sp.PropertyInfo.SetValue(style, sp.Value, null);
			}
		}
		/// <summary>
		/// Intersection over all cells: the first cell seeds the list, and each later cell drops
		/// properties it lacks or holds with a different value, ignoring case. For example, cells
		/// {color red, width 10px} and {color RED} keep only color. A table without cells yields an
		/// empty list.
		/// </summary>
		private static IList<StyleProperty> GetCommonStyles(IHTMLTable table)
		{
			List<StyleProperty> styleProperties = null;

			foreach (IHTMLTableRow row in table.rows)
			{
				if (row == null)
					continue;

				foreach (IHTMLTableCell cell in row.cells)
				{
					IHTMLElement element = cell as IHTMLElement;
					if (element == null)
						continue;

					IHTMLStyle style = element.style;
					if (styleProperties == null)
					{
						styleProperties = InitCommonStyles(style);
					}
					else
					{
						var toBeRemoved = new List<StyleProperty>();
						foreach (StyleProperty sp in styleProperties)
						{
							var styleValue = sp.PropertyInfo.GetValue(style, null);
							if (styleValue == null || string.Compare(styleValue.ToString(), sp.Value.ToString(), StringComparison.OrdinalIgnoreCase) != 0)
								toBeRemoved.Add(sp);
						}
						foreach (StyleProperty sp in toBeRemoved)
							styleProperties.Remove(sp);
					}
				}
			}
			return styleProperties??new List<StyleProperty>();
		}

		/// <summary>
		/// Collects every readable and writable IHTMLStyle property with a non-null value on this
		/// style; the font property is excluded.
		/// </summary>
		private static List<StyleProperty> InitCommonStyles(IHTMLStyle style)
		{
			var properties = new List<StyleProperty>();
			Type type = typeof(IHTMLStyle);
			foreach (PropertyInfo pi in type.GetProperties())
			{
				if (!pi.CanRead)
					continue;
				if (!pi.CanWrite)
					continue;
				if (pi.Name == "font")
					continue;
				var value = pi.GetValue(style, null);
				if (value == null )
					continue;

				properties.Add(new StyleProperty
				               	{
				               		PropertyInfo = pi, Value = value
				               	});
			}
			return properties;
		}

		/// <summary>
		/// Same intersection as GetCommonStyles, for attributes: the first cell's attribute objects
		/// are kept when every other cell has the same value, ignoring case.
		/// </summary>
		private static IList<IHTMLDOMAttribute> GetCommonAttributes(IHTMLTable table)
		{
			List<IHTMLDOMAttribute> attributes = null;

			foreach (IHTMLTableRow row in table.rows)
			{
				if (row == null)
					continue;

				foreach (IHTMLTableCell cell in row.cells)
				{
					IHTMLElement element = cell as IHTMLElement;
					if (element == null)
						continue;

					if (attributes == null)
						attributes = InitCommonAttributes(element as IHTMLDOMNode);
					else
					{
						var toBeRemoved = new List<IHTMLDOMAttribute>();
						foreach (IHTMLDOMAttribute attr in attributes)
						{
							var curValue = element.getAttribute(attr.nodeName, 0);
							if (curValue == null || attr.nodeValue == null ||
								string.Compare(curValue.ToString(), attr.nodeValue.ToString(), StringComparison.OrdinalIgnoreCase) != 0)
								toBeRemoved.Add(attr);
						}
						foreach (IHTMLDOMAttribute attr in toBeRemoved)
							attributes.Remove(attr);
					}
				}
			}
			return attributes ?? new List<IHTMLDOMAttribute>();
		}

		/// <summary>
		/// Keeps only attributes marked specified, i.e. written on the element, not the defaults
		/// MSHTML also lists in the collection.
		/// </summary>
		private static List<IHTMLDOMAttribute> InitCommonAttributes(IHTMLDOMNode htmldomNode)
		{
			var attrs = new List<IHTMLDOMAttribute>();
			foreach(IHTMLDOMAttribute attr in (IHTMLAttributeCollection)htmldomNode.attributes)
				if (attr.specified)
					attrs.Add(attr);
			return attrs;
		}
		
		/// <summary>
		/// A null summary removes the attribute and a non-empty one is written. An empty string is
		/// written only when the element already reports a summary; otherwise the attribute is
		/// removed.
		/// </summary>
		private void ApplySummary(IHTMLElement element, IHTMLTable3 table3)
		{
			if (this.SummaryDescription == null)
				element.removeAttribute("summary", 1);
			else if (table3.summary != null || this.SummaryDescription != string.Empty)
				table3.summary = this.SummaryDescription;
			if (this.SummaryDescription != null && (this.SummaryDescription != string.Empty || table3.summary != null))
				table3.summary = SummaryDescription;
			else
				element.removeAttribute("summary", 1);
		}
		/// <summary>
		/// Null deletes the caption; any other value, empty included, reuses or creates the caption
		/// element and sets its text.
		/// </summary>
		private void ApplyCaption(IHTMLTable table)
		{
			if (this.Caption == null)
			{
				table.deleteCaption();
				return;
			}
				var caption = table.caption ?? table.createCaption();
				var captionElement = caption as IHTMLElement;
				if (captionElement != null)
					captionElement.innerText = this.Caption;
		}
		/// <summary>
		/// Splits style width and height into number and unit. For example, "50%" gives 50 and "%",
		/// while "12.5em" gives 12 and no unit, because the digits must be followed directly by a
		/// listed unit. Values without digits, such as "auto", leave the properties unchanged.
		/// </summary>
		private void getHeightWidth()
		{
			if (this.TheActiveHTMLElement.style.width != null)
			{
				string widthInString = Regex.Match(TheActiveHTMLElement.style.width.ToString(), @"([\d]+)(.*)", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline).Groups[1].Value;
				if (!String.IsNullOrEmpty(widthInString))
				{
					try
					{
						int width;
						if (Int32.TryParse(widthInString, out width))
							this.Width = width;

						string unit = Regex.Match(TheActiveHTMLElement.style.width.ToString(), @"([\d]+)((px|%|pt|pc|mm|cm|in|em|ex){0,1})", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline).Groups[2].Value;
						if (!string.IsNullOrEmpty(unit))
							this.WidthUnit = unit;
					}
					catch
					{
					}
				}
			}
			if (this.TheActiveHTMLElement.style.height != null)
			{
				string heightInString = Regex.Match(TheActiveHTMLElement.style.height.ToString(), @"([\d]+)(.*)", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline).Groups[1].Value;
				if (!String.IsNullOrEmpty(heightInString))
				{
					try
					{
						int height;
						if (Int32.TryParse(heightInString, out height))
							this.Height = height;

						string unit = Regex.Match(TheActiveHTMLElement.style.height.ToString(), @"([\d]+)((px|%|pt|pc|mm|cm|in|em|ex){0,1})", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline).Groups[2].Value;
						if (!string.IsNullOrEmpty(unit))
							this.HeightUnit = unit;
					}
					catch
					{
					}
				}
			}
		}

		/// <summary>
		/// For each row, stores each cell's inner HTML and a TableData with spans, header flag
		/// (outerHTML starting with &lt;th) and inline style. Each row's array goes to
		/// AllRowsContentHtml and to the given list.
		/// </summary>
		private void getRows(IHTMLElement theIHtmlElement, ICollection<TableData[]> lstTableData,  IEnumerable rows)
		{
			foreach (object rowObj in rows)
			{
				var row = rowObj as IHTMLTableRow;
				if (row != null)
				{
					if (this.Columns < row.cells.length)
						this.Columns = row.cells.length;
					string[] strArryContent = new string[row.cells.length];
					TableData[] tds = new TableData[row.cells.length];
					for (int i = 0; i < row.cells.length; i++)
					{
						var cell = row.cells.item(i, Type.Missing) as IHTMLTableCell;
						if (cell != null)
						{
							var cellElement = (IHTMLElement)cell;
							strArryContent[i] = cellElement.innerHTML;
							bool isHeader = Regex.IsMatch(cellElement.outerHTML, @"^<th", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);
							tds[i] = new TableData(strArryContent[i])
							         	{
							         		RowSpan = cell.rowSpan,
							         		ColSpan = cell.colSpan,
							         		IsHeader = isHeader,
											Style = cellElement.style.cssText
							         	};

							// Captured once, from the table's first "<td" tag.
							// IgnorePatternWhitespace drops the spaces in the pattern, so it
							// matches "<td(.*?)>". For example, <TD class=x> gives "class=x".
							if (string.IsNullOrEmpty(TableCellAttributeText ))
							TableCellAttributeText = Regex.Match(theIHtmlElement.innerHTML,
											 "<td (.*?) >",
											 RegexOptions.IgnoreCase | RegexOptions.Multiline |
											 RegexOptions.IgnorePatternWhitespace).Groups[1].Value.Trim();
						}
					}
					AllRowsContentHtml.Add(strArryContent);
					lstTableData.Add(tds);
				}
			}
		}
		/// <summary>
		/// Returns the text of the shared builder after FillCssBuilder has refilled it.
		/// </summary>
		private string buildCSSStyle()
		{
			
			var sb = _CSSStyleBuilder;
			FillCssBuilder(sb);

			return sb.CSSText;
		}

		/// <summary>
		/// Starts from the element's original inline style and overwrites the managed properties;
		/// an empty value stands for unset. Width 50 with unit "%" becomes "50%". BorderWidth is
		/// written as a bare number such as "2", and BorderCollapse false writes nothing.
		/// </summary>
		private void FillCssBuilder(CSSStyleBuilder cssStyleBuilder)
		{
			
			cssStyleBuilder.Initialize(CSSStyle);
			cssStyleBuilder.SetStyleValue("width", Width.HasValue ? string.Format("{0}{1}", Width.Value, WidthUnit) : string.Empty);
			cssStyleBuilder.SetStyleValue("height", Height.HasValue ? string.Format("{0}{1}", Height.Value, HeightUnit) : string.Empty);
			cssStyleBuilder.SetStyleValue("background-color",
			                              string.IsNullOrEmpty(BgColor) ? string.Empty : BgColor);
			cssStyleBuilder.SetStyleValue("border-color",
			                              string.IsNullOrEmpty(BorderColor) ? string.Empty : BorderColor);
			cssStyleBuilder.SetStyleValue("border-style",
			                              string.IsNullOrEmpty(BorderStyle) ? string.Empty : BorderStyle);
			cssStyleBuilder.SetStyleValue("border-width",
			                              BorderWidth.HasValue
			                              	? BorderWidth.Value.ToString(CultureInfo.InvariantCulture)
			                              	: String.Empty);
			cssStyleBuilder.SetStyleValue("border-collapse",
			                              BorderCollapse.HasValue && BorderCollapse.Value
			                              	? "collapse"
			                              	: String.Empty);
		}

		/// <summary>
		/// Clears the properties to null or empty. BorderCollapse ends as false because it is
		/// assigned again after being nulled. Rows, Columns, BorderAttr, OnClickJavascript and
		/// BorderToAll are not touched.
		/// </summary>
		private void ResetValues()
		{
			var oldInitialized = _initialized;
			_initialized = false;

			this.BorderWidth = null;
			this.CellPadding = null;
			this.CellSpacing = null;
			this.Width = null;
			this.WidthUnit = null;
			this.Height = null;
			this.HeightUnit = null;
			this.Caption = null;
			this.BorderColor = String.Empty;
			this.BorderStyle = null;
			this.BorderCollapse = null;
			this.BorderWidth = null;
			this.BgColor = String.Empty;
			this.SummaryDescription = null;
			this.BorderCollapse = false;
			this.ID = String.Empty;
			this.Name = String.Empty;
			this.CSSClassName = String.Empty;
			this.CSSStyle = String.Empty;
			this.BackGround = null;
			this.Title = null;


			
			this._initialized = oldInitialized;
		}
		/// <summary>
		/// Maps property names to the inline-style properties FillCssBuilder writes; null marks
		/// properties kept outside the style.
		/// </summary>
		private static readonly Dictionary<string, string> _propertyNameComponentsMap = new Dictionary<string, string>
			{
				{"Rows", null},
				{"Cols", null},
				{"Width", "width"},
				{"Height", "height"},
				{"Caption", null},
				{"BorderWidth", "border-width"},
				{"CellPadding", null},
				{"CellSpacing", null},
				{"BorderColor", "border-color"},
				{"BorderStyle", "border-style"},
				{"BgColor", "background-color"},
				{"BorderCollapse", "border-collapse"},
				{"SummaryDescription", null},
				{"ID", null},
				{"Name", null},
				{"CSSClassName", null},
				{"BackGround", null}
			};

		/// <summary>
		/// Uses a fresh builder, so the shared one is unaffected. Unknown names and names mapped to
		/// null are ignored. For example, ["Width","Caption"] removes only width.
		/// </summary>
		public string GetCssStyleWithoutProperties(IEnumerable<string> propertiesToExclude)
		{
			var cssBuilder = new CSSStyleBuilder();
			FillCssBuilder(cssBuilder);

			foreach (var exprop in propertiesToExclude)
			{
				string styleNamePart;
				if (!_propertyNameComponentsMap.TryGetValue(exprop, out styleNamePart))
					continue;;
				if (String.IsNullOrEmpty(styleNamePart))
					continue;
				cssBuilder.SetStyleValue(styleNamePart, null);
			}
			return cssBuilder.CSSText;
		}

		/// <summary>
		/// Each name must match a public property exactly; for an unknown name GetProperty returns
		/// null and the call throws.
		/// </summary>
		public void ResetValues(IEnumerable<string> propertiesAffected)
		{
			foreach (var expAffected in propertiesAffected)
				GetType().GetProperty(expAffected).SetValue(this, null, null);
		}
	}
}
