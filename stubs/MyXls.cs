// Stand-in for the org.in2bits.MyXls library, which no package registry serves. It offers only
// the members that directPacking's Order calls and hands the work on to NPOI's HSSF (.xls)
// workbook. Rows and columns count from 1, as Order writes and reads them.
using System;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace org.in2bits.MyXls
{
    public class XlsDocument
    {
        internal readonly HSSFWorkbook book;

        public string FileName;
        public Workbook Workbook;

        public XlsDocument()
        {
            book = new HSSFWorkbook();
            Workbook = new Workbook(this);
        }

        /// <summary>
        /// Opens the .xls file at path.
        /// </summary>
        public XlsDocument(string path)
        {
            using (FileStream stream = File.OpenRead(path))
                book = new HSSFWorkbook(stream);
            FileName = Path.GetFileName(path);
            Workbook = new Workbook(this);
        }

        public XF NewXF()
        {
            return new XF(this);
        }

        /// <summary>
        /// Writes folder/FileName; an existing file is replaced only when overwrite is true.
        /// </summary>
        public void Save(string folder, bool overwrite)
        {
            string path = Path.Combine(folder, FileName);
            if (!overwrite && File.Exists(path))
                throw new IOException("文件已存在: " + path);
            using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
                book.Write(stream);
        }
    }

    public class Workbook
    {
        public Worksheets Worksheets;

        internal Workbook(XlsDocument doc)
        {
            Worksheets = new Worksheets(doc);
        }
    }

    public class Worksheets
    {
        private readonly XlsDocument doc;

        internal Worksheets(XlsDocument doc)
        {
            this.doc = doc;
        }

        public Worksheet this[int index]
        {
            get { return new Worksheet(doc.book.GetSheetAt(index)); }
        }

        public Worksheet Add(string name)
        {
            return new Worksheet(doc.book.CreateSheet(name));
        }
    }

    public class Worksheet
    {
        private readonly ISheet sheet;

        public Cells Cells;
        public Rows Rows;

        internal Worksheet(ISheet sheet)
        {
            this.sheet = sheet;
            Cells = new Cells(sheet);
            Rows = new Rows(sheet);
        }

        public void AddMergeArea(MergeArea area)
        {
            sheet.AddMergedRegion(new CellRangeAddress(area.RowMin - 1, area.RowMax - 1, area.ColMin - 1, area.ColMax - 1));
        }

        /// <summary>
        /// Locks the sheet against editing, with no password.
        /// </summary>
        public bool Protected
        {
            get { return sheet.Protect; }
            set
            {
                sheet.ProtectSheet(value ? "" : null);
            }
        }
    }

    public class MergeArea
    {
        public int RowMin, RowMax, ColMin, ColMax;

        public MergeArea(int rowMin, int rowMax, int colMin, int colMax)
        {
            RowMin = rowMin;
            RowMax = rowMax;
            ColMin = colMin;
            ColMax = colMax;
        }
    }

    public class Cells
    {
        private readonly ISheet sheet;

        internal Cells(ISheet sheet)
        {
            this.sheet = sheet;
        }

        public Cell Add(int row, int col, object value)
        {
            IRow r = sheet.GetRow(row - 1) ?? sheet.CreateRow(row - 1);
            ICell cell = r.CreateCell(col - 1);
            if (value is string || value == null)
                cell.SetCellValue((string)value);
            else
                cell.SetCellValue(Convert.ToDouble(value));
            return new Cell(cell);
        }

        public Cell Add(int row, int col, object value, XF xf)
        {
            Cell cell = Add(row, col, value);
            cell.cell.CellStyle = xf.GetStyle();
            return cell;
        }
    }

    public class Rows
    {
        private readonly ISheet sheet;

        internal Rows(ISheet sheet)
        {
            this.sheet = sheet;
        }

        public Row this[ushort row]
        {
            get { return new Row(sheet.GetRow(row - 1)); }
        }

        /// <summary>
        /// The number of the last row; rows below it may be empty.
        /// </summary>
        public ushort MaxRow
        {
            get { return (ushort)(sheet.LastRowNum + 1); }
        }
    }

    public class Row
    {
        private readonly IRow row;

        internal Row(IRow row)
        {
            this.row = row;
        }

        public Cell GetCell(ushort col)
        {
            ICell cell = row.GetCell(col - 1);
            return cell == null ? null : new Cell(cell);
        }
    }

    public class Cell
    {
        internal readonly ICell cell;

        internal Cell(ICell cell)
        {
            this.cell = cell;
        }

        /// <summary>
        /// A number as double, anything else as its text.
        /// </summary>
        public object Value
        {
            get
            {
                if (cell.CellType == CellType.Numeric)
                    return cell.NumericCellValue;
                return cell.StringCellValue;
            }
        }
    }

    public class XF
    {
        private readonly XlsDocument doc;
        private ICellStyle style;

        public XfFont Font = new XfFont();

        internal XF(XlsDocument doc)
        {
            this.doc = doc;
        }

        internal ICellStyle GetStyle()
        {
            if (style == null)
            {
                IFont font = doc.book.CreateFont();
                font.FontName = Font.FontName;
                font.Boldweight = (short)(Font.Bold ? FontBoldWeight.Bold : FontBoldWeight.Normal);
                style = doc.book.CreateCellStyle();
                style.SetFont(font);
            }
            return style;
        }
    }

    public class XfFont
    {
        public string FontName;
        public bool Bold;
    }
}
