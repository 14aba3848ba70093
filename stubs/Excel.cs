// Stand-in for Microsoft Excel's interop assembly (Microsoft.Office.Interop.Excel). Neither Excel nor COM
// exists here, so this assembly holds only the members Form1 calls and does the file work through NPOI:
// it reads the user's .xls (or .xlsx) and writes a saved workbook as an .xls file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlPlatform { xlWindows }

    public enum XlSaveAsAccessMode { xlNoChange }

    public enum XlFileFormat { xlExcel7 }

    public enum XlVAlign { xlVAlignCenter }

    public enum XlHAlign { xlHAlignCenter }

    /// <summary>
    /// Base of Application that holds its Application member, since a class can't have a member of its own name.
    /// </summary>
    public class _Application
    {
        public Application Application
        {
            get { return (Application)this; }
        }
    }

    public class Application : _Application
    {
        private readonly Workbooks workbooks = new Workbooks();

        /// <summary>
        /// The decimal separator of the current culture, which Excel takes from the system.
        /// </summary>
        public string DecimalSeparator
        {
            get { return CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator; }
        }

        public bool Visible { get; set; }

        public bool UserControl { get; set; }

        public Workbooks Workbooks
        {
            get { return workbooks; }
        }

        /// <summary>
        /// Nothing to end: no Excel process runs behind this object.
        /// </summary>
        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        /// <summary>
        /// Reads the workbook file named by filename; a missing or unreadable file throws.
        /// </summary>
        public Workbook Open(object filename, object updateLinks, object readOnly, object format, object password,
            object writeResPassword, object ignoreReadOnlyRecommended, object origin, object delimiter, object editable,
            object notify, object converter, object addToMru, object local, object corruptLoad)
        {
            using (FileStream stream = File.OpenRead((string)filename))
            {
                return new Workbook(WorkbookFactory.Create(stream));
            }
        }

        /// <summary>
        /// A new workbook with three sheets.
        /// </summary>
        public Workbook Add(object template)
        {
            HSSFWorkbook book = new HSSFWorkbook();
            for (int i = 1; i <= 3; i++)
            {
                book.CreateSheet("Sheet" + i);
            }

            return new Workbook(book);
        }
    }

    public class Workbook
    {
        internal readonly IWorkbook book;

        private readonly Dictionary<string, ICellStyle> styles = new Dictionary<string, ICellStyle>();

        /// <summary>
        /// The .xls palette is full from the start, so new colours take its entries from the last one down.
        /// </summary>
        private short nextColor = 63;

        internal Workbook(IWorkbook book)
        {
            this.book = book;
        }

        public Sheets Worksheets
        {
            get { return new Sheets(this); }
        }

        public void Close(object saveChanges, object filename, object routeWorkbook)
        {
            book.Close();
        }

        /// <summary>
        /// Writes the workbook as an .xls file at filename.
        /// </summary>
        public void SaveAs(object filename, object fileFormat, object password, object writeResPassword,
            object readOnlyRecommended, object createBackup, XlSaveAsAccessMode accessMode, object conflictResolution,
            object addToMru, object textCodepage, object textVisualLayout, object local)
        {
            using (FileStream stream = File.Create((string)filename))
            {
                book.Write(stream);
            }
        }

        internal short ColorIndex(int oleColor)
        {
            byte red = (byte)(oleColor & 0xFF);
            byte green = (byte)((oleColor >> 8) & 0xFF);
            byte blue = (byte)((oleColor >> 16) & 0xFF);
            HSSFPalette palette = ((HSSFWorkbook)book).GetCustomPalette();
            NPOI.HSSF.Util.HSSFColor color = palette.FindColor(red, green, blue);
            if (color != null)
            {
                return color.Indexed;
            }

            palette.SetColorAtIndex(nextColor, red, green, blue);
            return nextColor--;
        }

        /// <summary>
        /// Gives the cell its style changed by one setting. Cells that share a style and a setting share the
        /// result, since an .xls file holds only about 4000 styles.
        /// </summary>
        internal void Restyle(ICell cell, string setting, Action<ICellStyle> change)
        {
            string key = cell.CellStyle.Index + " " + setting;
            ICellStyle style;
            if (!styles.TryGetValue(key, out style))
            {
                style = book.CreateCellStyle();
                style.CloneStyleFrom(cell.CellStyle);
                change(style);
                styles[key] = style;
            }

            cell.CellStyle = style;
        }
    }

    public class Sheets
    {
        private readonly Workbook workbook;

        internal Sheets(Workbook workbook)
        {
            this.workbook = workbook;
        }

        /// <summary>
        /// The sheet at a 1-based index.
        /// </summary>
        public object get_Item(object index)
        {
            return new Worksheet(workbook, workbook.book.GetSheetAt(Convert.ToInt32(index) - 1));
        }
    }

    public class Worksheet
    {
        internal readonly Workbook workbook;

        internal readonly ISheet sheet;

        internal Worksheet(Workbook workbook, ISheet sheet)
        {
            this.workbook = workbook;
            this.sheet = sheet;
        }

        public string Name
        {
            set { workbook.book.SetSheetName(workbook.book.GetSheetIndex(sheet), value); }
        }

        /// <summary>
        /// A1 to the last used row and column.
        /// </summary>
        public Range UsedRange
        {
            get
            {
                int columns = 1;
                for (int row = 0; row <= sheet.LastRowNum; row++)
                {
                    IRow cells = sheet.GetRow(row);
                    if (cells != null)
                    {
                        columns = Math.Max(columns, cells.LastCellNum);
                    }
                }

                return new Range(this, 1, 1, sheet.LastRowNum + 1, columns);
            }
        }

        /// <summary>
        /// All cells of the sheet, the largest an .xls file holds.
        /// </summary>
        public Range Cells
        {
            get { return new Range(this, 1, 1, 65536, 256); }
        }

        /// <summary>
        /// A range given as "B3", "A5:A9", or two corners.
        /// </summary>
        public Range get_Range(object cell1, object cell2)
        {
            string reference = (string)cell1;
            if (cell2 is string)
            {
                reference += ":" + cell2;
            }

            CellRangeAddress area = CellRangeAddress.ValueOf(reference);
            return new Range(this, area.FirstRow + 1, area.FirstColumn + 1, area.LastRow + 1, area.LastColumn + 1);
        }
    }

    /// <summary>
    /// A block of cells, its rows and columns counted from 1 as in Excel.
    /// </summary>
    public class Range
    {
        private readonly Worksheet worksheet;

        private readonly int top, left, bottom, right;

        internal Range(Worksheet worksheet, int top, int left, int bottom, int right)
        {
            this.worksheet = worksheet;
            this.top = top;
            this.left = left;
            this.bottom = bottom;
            this.right = right;
            Count = (bottom - top + 1) * (right - left + 1);
        }

        /// <summary>
        /// The number of cells; of columns through Columns, of rows through Rows.
        /// </summary>
        public int Count { get; private set; }

        public Range Columns
        {
            get { return new Range(worksheet, top, left, bottom, right) { Count = right - left + 1 }; }
        }

        public Range Rows
        {
            get { return new Range(worksheet, top, left, bottom, right) { Count = bottom - top + 1 }; }
        }

        public Interior Interior
        {
            get { return new Interior(this); }
        }

        public string NumberFormat
        {
            set
            {
                short format = worksheet.workbook.book.CreateDataFormat().GetFormat(value);
                Restyle("format " + value, style => style.DataFormat = format);
            }
        }

        public XlHAlign HorizontalAlignment
        {
            set { Restyle("horizontal " + value, style => style.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center); }
        }

        public XlVAlign VerticalAlignment
        {
            set { Restyle("vertical " + value, style => style.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center); }
        }

        /// <summary>
        /// Writes a cell, counted from this range's top left. Text that reads as a number in the current culture
        /// is stored as a number, as Excel does on entry.
        /// </summary>
        public object this[object row, object column]
        {
            set
            {
                ICell cell = Cell(top + Convert.ToInt32(row) - 1, left + Convert.ToInt32(column) - 1);
                string text = value as string;
                double number;
                if (value == null)
                {
                    cell.SetCellType(CellType.Blank);
                }
                else if (value is bool)
                {
                    cell.SetCellValue((bool)value);
                }
                else if (text == null)
                {
                    cell.SetCellValue(Convert.ToDouble(value));
                }
                else if (double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number)
                    && !double.IsNaN(number) && !double.IsInfinity(number))
                {
                    cell.SetCellValue(number);
                }
                else
                {
                    cell.SetCellValue(text);
                }
            }
        }

        /// <summary>
        /// One cell's value, or a 1-based object[,] for more cells: numbers as double, text as string, empty
        /// cells as null.
        /// </summary>
        public object get_Value(object rangeValueDataType)
        {
            if (top == bottom && left == right)
            {
                return Read(top, left);
            }

            object[,] values = (object[,])Array.CreateInstance(typeof(object), new[] { bottom - top + 1, right - left + 1 }, new[] { 1, 1 });
            for (int row = top; row <= bottom; row++)
            {
                for (int column = left; column <= right; column++)
                {
                    values[row - top + 1, column - left + 1] = Read(row, column);
                }
            }

            return values;
        }

        public void Merge(object across)
        {
            if (Count > 1)
            {
                worksheet.sheet.AddMergedRegion(new CellRangeAddress(top - 1, bottom - 1, left - 1, right - 1));
            }
        }

        internal void Restyle(string setting, Action<ICellStyle> change)
        {
            for (int row = top; row <= bottom; row++)
            {
                for (int column = left; column <= right; column++)
                {
                    worksheet.workbook.Restyle(Cell(row, column), setting, change);
                }
            }
        }

        internal Workbook Workbook
        {
            get { return worksheet.workbook; }
        }

        private object Read(int row, int column)
        {
            IRow cells = worksheet.sheet.GetRow(row - 1);
            ICell cell = cells == null ? null : cells.GetCell(column - 1);
            if (cell == null)
            {
                return null;
            }

            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Numeric:
                    return cell.NumericCellValue;
                case CellType.String:
                    return cell.StringCellValue;
                case CellType.Boolean:
                    return cell.BooleanCellValue;
                default:
                    return null;
            }
        }

        private ICell Cell(int row, int column)
        {
            IRow cells = worksheet.sheet.GetRow(row - 1) ?? worksheet.sheet.CreateRow(row - 1);
            return cells.GetCell(column - 1) ?? cells.CreateCell(column - 1);
        }
    }

    public class Interior
    {
        private readonly Range range;

        internal Interior(Range range)
        {
            this.range = range;
        }

        /// <summary>
        /// An OLE colour (red in the lowest byte), saved as the cells' solid fill.
        /// </summary>
        public object Color
        {
            set
            {
                short index = range.Workbook.ColorIndex(Convert.ToInt32(value));
                range.Restyle("fill " + index, style =>
                {
                    style.FillForegroundColor = index;
                    style.FillPattern = FillPattern.SolidForeground;
                });
            }
        }
    }
}
