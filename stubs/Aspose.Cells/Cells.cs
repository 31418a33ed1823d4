// Stand-in for Aspose.Cells, the commercial spreadsheet library: the members PDFmdx calls (a
// workbook read from or saved as XLSX, its worksheets and their cells by 0-based row and column),
// doing the work through ClosedXML.
using System;
using System.IO;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public enum SaveFormat { Xlsx = 6 }

    public class Workbook
    {
        readonly XLWorkbook book;

        public Workbook()
        {
            book = new XLWorkbook();
            book.AddWorksheet("Sheet1");
            Worksheets = new WorksheetCollection(book);
        }

        /// <summary>
        /// Read into memory first: a workbook loaded from a path goes back to that file when
        /// saved, and the callers save over it.
        /// </summary>
        public Workbook(string file)
        {
            book = new XLWorkbook(new MemoryStream(File.ReadAllBytes(file)));
            Worksheets = new WorksheetCollection(book);
        }

        public WorksheetCollection Worksheets { get; private set; }

        public void Save(Stream stream, SaveFormat format)
        {
            book.SaveAs(stream);
        }
    }

    public class WorksheetCollection
    {
        readonly XLWorkbook book;

        internal WorksheetCollection(XLWorkbook book)
        {
            this.book = book;
        }

        public Worksheet this[int index]
        {
            get { return new Worksheet(book.Worksheet(index + 1)); }
        }
    }

    public class Worksheet
    {
        readonly IXLWorksheet sheet;

        internal Worksheet(IXLWorksheet sheet)
        {
            this.sheet = sheet;
            Cells = new Cells(sheet);
        }

        public string Name
        {
            get { return sheet.Name; }
            set { sheet.Name = value; }
        }

        public Cells Cells { get; private set; }

        public void AutoFitColumns()
        {
            sheet.Columns().AdjustToContents();
        }
    }

    public class Cells
    {
        readonly IXLWorksheet sheet;

        internal Cells(IXLWorksheet sheet)
        {
            this.sheet = sheet;
        }

        public Cell this[int row, int column]
        {
            get { return new Cell(sheet.Cell(row + 1, column + 1)); }
        }

        /// <summary>
        /// The last row and column holding anything, 0-based; -1 on an empty sheet.
        /// </summary>
        public int MaxRow
        {
            get
            {
                IXLRow row = sheet.LastRowUsed();
                return row == null ? -1 : row.RowNumber() - 1;
            }
        }

        public int MaxDataRow
        {
            get { return MaxRow; }
        }

        public int MaxColumn
        {
            get
            {
                IXLColumn column = sheet.LastColumnUsed();
                return column == null ? -1 : column.ColumnNumber() - 1;
            }
        }
    }

    public class Cell
    {
        readonly IXLCell cell;

        internal Cell(IXLCell cell)
        {
            this.cell = cell;
        }

        /// <summary>
        /// Null for an empty cell, else its text, number, date or truth value.
        /// </summary>
        public object Value
        {
            get
            {
                XLCellValue v = cell.Value;
                if (v.IsBlank) return null;
                if (v.IsNumber) return v.GetNumber();
                if (v.IsBoolean) return v.GetBoolean();
                if (v.IsDateTime) return v.GetDateTime();
                return v.ToString();
            }
            set
            {
                if (value == null) cell.Clear();
                else if (value is string) cell.Value = (string)value;
                else if (value is DateTime) cell.Value = (DateTime)value;
                else if (value is bool) cell.Value = (bool)value;
                else cell.Value = Convert.ToDouble(value);
            }
        }
    }
}
