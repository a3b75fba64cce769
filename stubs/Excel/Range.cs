// Stand-in for Microsoft.Office.Interop.Excel's Range and its Font, Borders, Interior and Characters (see Excel.cs):
// one or more rectangular areas of a sheet, 1-based, read and written straight on the sheet's NPOI cells. Values,
// merges, borders, sizes, alignment, wrap, fill and fonts (of cells and of character runs) are NPOI's own, so they are
// kept in the saved .xls. A font that matches is reused, and a style once changed the same way.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace Microsoft.Office.Interop.Excel
{
    public partial class Worksheet
    {
        // sizes in points of the 1-based column and row
        internal double ColumnPoints(int c) { return sh.GetColumnWidthInPixels(c - 1) * 0.75; }
        internal double RowPoints(int r) { IRow row = sh.GetRow(r - 1); return row != null ? row.HeightInPoints : sh.DefaultRowHeightInPoints; }

        internal ICell Cell(int r, int c, bool create)
        {
            IRow row = sh.GetRow(r - 1) ?? (create ? sh.CreateRow(r - 1) : null);
            if (row == null) return null;
            return row.GetCell(c - 1) ?? (create ? row.CreateCell(c - 1) : null);
        }
    }

    public class Range
    {
        internal enum Kind { Cells, Rows, Columns }

        internal readonly Worksheet ws;
        readonly List<int[]> areas;
        readonly Kind kind;

        internal Range(Worksheet ws, int r1, int c1, int r2, int c2, Kind kind) : this(ws, new List<int[]> { new[] { r1, c1, r2, c2 } }, kind) { }

        Range(Worksheet ws, List<int[]> areas, Kind kind)
        {
            this.ws = ws;
            this.areas = areas;
            this.kind = kind;
        }

        /// <summary>"A1", "A1:B2" or areas joined by commas, "$" allowed.</summary>
        internal static Range Parse(Worksheet ws, string address)
        {
            List<int[]> areas = new List<int[]>();
            foreach (string area in address.Replace("$", "").Split(','))
            {
                string[] ends = area.Trim().Split(':');
                int[] a = Ref(ends[0]), b = Ref(ends[ends.Length - 1]);
                areas.Add(new[] { Math.Min(a[0], b[0]), Math.Min(a[1], b[1]), Math.Max(a[0], b[0]), Math.Max(a[1], b[1]) });
            }
            return new Range(ws, areas, Kind.Cells);
        }

        static int[] Ref(string text)
        {
            CellReference r = new CellReference(text.ToUpperInvariant());
            if (r.Row < 0 || r.Col < 0) throw new COMException("Bad reference " + text);
            return new[] { r.Row + 1, r.Col + 1 };
        }

        internal int LastRow { get { return areas[0][2]; } }
        internal int LastColumn { get { return areas[0][3]; } }
        Workbook wb { get { return ws.wb; } }

        public int Row { get { return areas[0][0]; } }
        public int Column { get { return areas[0][1]; } }

        /// <summary>Cells: the cell at (row, column) from the range's corner, or the n-th cell; Rows/Columns: the n-th row/column.</summary>
        public dynamic this[object RowIndex, object ColumnIndex = null]
        {
            get
            {
                int i = Convert.ToInt32(RowIndex);
                if (kind == Kind.Rows) return new Range(ws, Row + i - 1, Column, Row + i - 1, LastColumn, Kind.Rows);
                if (kind == Kind.Columns) return new Range(ws, Row, Column + i - 1, LastRow, Column + i - 1, Kind.Columns);
                int r, c;
                if (Application.Given(ColumnIndex))
                {
                    r = Row + i - 1;
                    c = Column + Convert.ToInt32(ColumnIndex) - 1;
                }
                else
                {
                    int width = LastColumn - Column + 1;
                    r = Row + (i - 1) / width;
                    c = Column + (i - 1) % width;
                }
                return new Range(ws, r, c, r, c, Kind.Cells);
            }
            set { ((Range)this[RowIndex, ColumnIndex]).Value = value; }
        }

        public Range Rows { get { return new Range(ws, areas, Kind.Rows); } }
        public Range Columns { get { return new Range(ws, areas, Kind.Columns); } }
        public Range EntireRow { get { return new Range(ws, Row, 1, LastRow, Worksheet.MaxColumn, Kind.Rows); } }
        public Range EntireColumn { get { return new Range(ws, 1, Column, Worksheet.MaxRow, LastColumn, Kind.Columns); } }

        public int Count
        {
            get
            {
                return areas.Sum(a => kind == Kind.Rows ? a[2] - a[0] + 1 : kind == Kind.Columns ? a[3] - a[1] + 1 : (a[2] - a[0] + 1) * (a[3] - a[1] + 1));
            }
        }

        IEnumerable<ICell> Each(bool create)
        {
            foreach (int[] a in areas)
                for (int r = a[0]; r <= a[2]; r++)
                    for (int c = a[1]; c <= a[3]; c++)
                    {
                        ICell cell = ws.Cell(r, c, create);
                        if (cell != null) yield return cell;
                    }
        }

        ICell First(bool create) { return ws.Cell(Row, Column, create); }

        /// <summary>The merged area holding the range's first cell, or the range itself.</summary>
        public Range MergeArea
        {
            get
            {
                for (int i = 0; i < ws.sh.NumMergedRegions; i++)
                {
                    CellRangeAddress m = ws.sh.GetMergedRegion(i);
                    if (m.IsInRange(Row - 1, Column - 1))
                        return new Range(ws, m.FirstRow + 1, m.FirstColumn + 1, m.LastRow + 1, m.LastColumn + 1, Kind.Cells);
                }
                return this;
            }
        }

        public void Merge(object Across = null)
        {
            UnMerge();
            foreach (int[] a in areas)
                ws.sh.AddMergedRegion(new CellRangeAddress(a[0] - 1, a[2] - 1, a[1] - 1, a[3] - 1));
            wb.Saved = false;
        }

        public void UnMerge()
        {
            for (int i = ws.sh.NumMergedRegions - 1; i >= 0; i--)
            {
                CellRangeAddress m = ws.sh.GetMergedRegion(i);
                if (areas.Any(a => m.FirstRow <= a[2] - 1 && m.LastRow >= a[0] - 1 && m.FirstColumn <= a[3] - 1 && m.LastColumn >= a[1] - 1))
                    ws.sh.RemoveMergedRegion(i);
            }
            wb.Saved = false;
        }

        public string get_Address(object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1,
            object External = null, object RelativeTo = null)
        {
            bool ra = !(RowAbsolute is bool) || (bool)RowAbsolute, ca = !(ColumnAbsolute is bool) || (bool)ColumnAbsolute;
            Func<int, int, string> one = (r, c) => new CellReference(r - 1, c - 1, ra, ca).FormatAsString();
            return string.Join(",", areas.Select(a => a[0] == a[2] && a[1] == a[3] ? one(a[0], a[1]) : one(a[0], a[1]) + ":" + one(a[2], a[3])));
        }

        /// <summary>Makes the range the selection of its sheet, which becomes the active one.</summary>
        public object Select()
        {
            ws.Activate();
            wb.app.Select(this);
            return true;
        }

        /// <summary>The first cell's text as shown (number formats applied).</summary>
        public object Text
        {
            get { return new DataFormatter(CultureInfo.CurrentCulture).FormatCellValue(First(false), new HSSFFormulaEvaluator(wb.hw)); }
        }

        /// <summary>Text that reads as a number is stored as one, "" empties the cell, as Excel does.</summary>
        public object Value
        {
            get
            {
                ICell cell = First(false);
                if (cell == null) return null;
                switch (cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType)
                {
                    case CellType.Numeric: return cell.NumericCellValue;
                    case CellType.String: return cell.StringCellValue;
                    case CellType.Boolean: return cell.BooleanCellValue;
                    default: return null;
                }
            }
            set
            {
                foreach (ICell cell in Each(true))
                {
                    double d;
                    if (value == null || value as string == "") cell.SetCellType(CellType.Blank);
                    else if (value is bool) cell.SetCellValue((bool)value);
                    else if (value is string && double.TryParse((string)value, NumberStyles.Float, CultureInfo.CurrentCulture, out d)) cell.SetCellValue(d);
                    else if (value is string) cell.SetCellValue((string)value);
                    else cell.SetCellValue(Convert.ToDouble(value));
                }
                wb.Saved = false;
            }
        }

        /// <summary>Whole rows or columns only: the ones after them move down or right.</summary>
        public object Insert(object Shift = null, object CopyOrigin = null)
        {
            if (kind == Kind.Rows)
            {
                int n = LastRow - Row + 1;
                if (Row - 1 <= ws.sh.LastRowNum)
                    ws.sh.ShiftRows(Row - 1, ws.sh.LastRowNum, n, true, false);
            }
            else if (kind == Kind.Columns)
                ShiftColumns(Column, LastColumn - Column + 1);
            else
                throw new NotImplementedException("Insert of part of a row or column");
            wb.Saved = false;
            return true;
        }

        /// <summary>Whole rows or columns only: the ones after them move up or left.</summary>
        public object Delete(object Shift = null)
        {
            int n = kind == Kind.Rows ? LastRow - Row + 1 : LastColumn - Column + 1;
            for (int i = ws.sh.NumMergedRegions - 1; i >= 0; i--)
            {
                CellRangeAddress m = ws.sh.GetMergedRegion(i);
                if (kind == Kind.Rows ? m.FirstRow >= Row - 1 && m.LastRow <= LastRow - 1 : m.FirstColumn >= Column - 1 && m.LastColumn <= LastColumn - 1)
                    ws.sh.RemoveMergedRegion(i);
            }
            if (kind == Kind.Rows)
            {
                for (int r = Row - 1; r <= LastRow - 1; r++)
                {
                    IRow row = ws.sh.GetRow(r);
                    if (row != null) ws.sh.RemoveRow(row);
                }
                if (LastRow <= ws.sh.LastRowNum)
                    ws.sh.ShiftRows(LastRow, ws.sh.LastRowNum, -n, true, false);
            }
            else if (kind == Kind.Columns)
            {
                for (int r = 0; r <= ws.sh.LastRowNum; r++)
                {
                    IRow row = ws.sh.GetRow(r);
                    for (int c = Column - 1; row != null && c <= LastColumn - 1; c++)
                        if (row.GetCell(c) != null) row.RemoveCell(row.GetCell(c));
                }
                ShiftColumns(LastColumn + 1, -n);
            }
            else
                throw new NotImplementedException("Delete of part of a row or column");
            wb.Saved = false;
            return true;
        }

        // moves the cells, widths and merges of columns from the 1-based column on by n (n < 0: left, over emptied columns)
        void ShiftColumns(int from, int n)
        {
            ISheet sh = ws.sh;
            for (int r = 0; r <= sh.LastRowNum; r++)
            {
                IRow row = sh.GetRow(r);
                if (row == null || row.LastCellNum < from) continue;
                List<ICell> cells = row.Cells.Where(x => x.ColumnIndex >= from - 1).OrderBy(x => n > 0 ? -x.ColumnIndex : x.ColumnIndex).ToList();
                foreach (ICell cell in cells)
                {
                    ICell to = row.CreateCell(cell.ColumnIndex + n);
                    to.CellStyle = cell.CellStyle;
                    switch (cell.CellType)
                    {
                        case CellType.Numeric: to.SetCellValue(cell.NumericCellValue); break;
                        case CellType.String: to.SetCellValue(cell.RichStringCellValue); break;
                        case CellType.Boolean: to.SetCellValue(cell.BooleanCellValue); break;
                        case CellType.Formula: to.SetCellFormula(cell.CellFormula); break;
                    }
                    row.RemoveCell(cell);
                }
            }
            List<int> widths = Enumerable.Range(0, Worksheet.MaxColumn).Select(sh.GetColumnWidth).ToList();
            for (int c = from - 1; c < Worksheet.MaxColumn; c++)
                if (c + n >= 0 && c + n < Worksheet.MaxColumn) sh.SetColumnWidth(c + n, widths[c]);
            if (n > 0)
                for (int c = from - 1; c < from - 1 + n; c++) sh.SetColumnWidth(c, sh.DefaultColumnWidth * 256);
            for (int i = sh.NumMergedRegions - 1; i >= 0; i--)
            {
                CellRangeAddress m = sh.GetMergedRegion(i);
                if (m.FirstColumn < from - 1) continue;
                sh.RemoveMergedRegion(i);
                sh.AddMergedRegion(new CellRangeAddress(m.FirstRow, m.LastRow, m.FirstColumn + n, m.LastColumn + n));
            }
        }

        // changes one style property (CellUtil's names) of every cell in the range; a style changed so once is reused
        internal void Style(string property, object value)
        {
            foreach (ICell cell in Each(true))
            {
                string key = cell.CellStyle.Index + " " + property + "=" + value;
                short index;
                if (!wb.derived.TryGetValue(key, out index))
                {
                    ICellStyle s = wb.hw.CreateCellStyle();
                    s.CloneStyleFrom(cell.CellStyle);
                    switch (property)
                    {
                        case CellUtil.ALIGNMENT: s.Alignment = (NPOI.SS.UserModel.HorizontalAlignment)value; break;
                        case CellUtil.VERTICAL_ALIGNMENT: s.VerticalAlignment = (NPOI.SS.UserModel.VerticalAlignment)value; break;
                        case CellUtil.WRAP_TEXT: s.WrapText = (bool)value; break;
                        case CellUtil.BORDER_TOP: s.BorderTop = (BorderStyle)value; break;
                        case CellUtil.BORDER_BOTTOM: s.BorderBottom = (BorderStyle)value; break;
                        case CellUtil.BORDER_LEFT: s.BorderLeft = (BorderStyle)value; break;
                        case CellUtil.BORDER_RIGHT: s.BorderRight = (BorderStyle)value; break;
                        case CellUtil.FILL_FOREGROUND_COLOR: s.FillForegroundColor = (short)value; break;
                        case CellUtil.FILL_PATTERN: s.FillPattern = (FillPattern)value; break;
                        case CellUtil.FONT: s.SetFont(wb.hw.GetFontAt((short)value)); break;
                    }
                    wb.derived[key] = index = s.Index;
                }
                cell.CellStyle = wb.hw.GetCellStyleAt(index);
            }
            wb.Saved = false;
        }

        ICellStyle FirstStyle { get { ICell c = First(false); return c != null ? c.CellStyle : wb.hw.GetCellStyleAt(0); } }

        /// <summary>Width in characters (1/256 of NPOI's unit); a range of mixed widths gives null.</summary>
        public object ColumnWidth
        {
            get
            {
                double[] w = Enumerable.Range(Column, LastColumn - Column + 1).Select(c => ws.sh.GetColumnWidth(c - 1) / 256.0).Distinct().ToArray();
                return w.Length == 1 ? (object)w[0] : null;
            }
            set
            {
                for (int c = Column; c <= LastColumn; c++)
                    ws.sh.SetColumnWidth(c - 1, (int)Math.Round(Convert.ToDouble(value) * 256));
                wb.Saved = false;
            }
        }

        /// <summary>Height in points; a range of mixed heights gives null.</summary>
        public object RowHeight
        {
            get
            {
                double[] h = Enumerable.Range(Row, LastRow - Row + 1).Select(ws.RowPoints).Distinct().ToArray();
                return h.Length == 1 ? (object)h[0] : null;
            }
            set
            {
                for (int r = Row; r <= LastRow; r++)
                    (ws.sh.GetRow(r - 1) ?? ws.sh.CreateRow(r - 1)).HeightInPoints = (float)Convert.ToDouble(value);
                wb.Saved = false;
            }
        }

        public double Left { get { return Enumerable.Range(1, Column - 1).Sum(ws.ColumnPoints); } }
        public double Top { get { return Enumerable.Range(1, Row - 1).Sum(ws.RowPoints); } }
        public double Width { get { return Enumerable.Range(Column, LastColumn - Column + 1).Sum(ws.ColumnPoints); } }
        public double Height { get { return Enumerable.Range(Row, LastRow - Row + 1).Sum(ws.RowPoints); } }

        static readonly int[] HAligns = { 1, -4131, -4108, -4152, 5, -4130, 7, -4117 };
        static readonly NPOI.SS.UserModel.HorizontalAlignment[] NpoiHAligns = { NPOI.SS.UserModel.HorizontalAlignment.General, NPOI.SS.UserModel.HorizontalAlignment.Left, NPOI.SS.UserModel.HorizontalAlignment.Center,
            NPOI.SS.UserModel.HorizontalAlignment.Right, NPOI.SS.UserModel.HorizontalAlignment.Fill, NPOI.SS.UserModel.HorizontalAlignment.Justify, NPOI.SS.UserModel.HorizontalAlignment.CenterSelection, NPOI.SS.UserModel.HorizontalAlignment.Distributed };
        static readonly int[] VAligns = { -4160, -4108, -4107, -4130, -4117 };
        static readonly NPOI.SS.UserModel.VerticalAlignment[] NpoiVAligns = { NPOI.SS.UserModel.VerticalAlignment.Top, NPOI.SS.UserModel.VerticalAlignment.Center, NPOI.SS.UserModel.VerticalAlignment.Bottom,
            NPOI.SS.UserModel.VerticalAlignment.Justify, NPOI.SS.UserModel.VerticalAlignment.Distributed };

        /// <summary>An XlHAlign value.</summary>
        public object HorizontalAlignment
        {
            get { return HAligns[Array.IndexOf(NpoiHAligns, FirstStyle.Alignment)]; }
            set { Style(CellUtil.ALIGNMENT, NpoiHAligns[Array.IndexOf(HAligns, Convert.ToInt32(value))]); }
        }

        /// <summary>An XlVAlign value.</summary>
        public object VerticalAlignment
        {
            get { return VAligns[Math.Max(0, Array.IndexOf(NpoiVAligns, FirstStyle.VerticalAlignment))]; }
            set { Style(CellUtil.VERTICAL_ALIGNMENT, NpoiVAligns[Array.IndexOf(VAligns, Convert.ToInt32(value))]); }
        }

        public object WrapText
        {
            get { return FirstStyle.WrapText; }
            set { Style(CellUtil.WRAP_TEXT, Convert.ToBoolean(value)); }
        }

        public Borders Borders { get { return new Borders(this); } }
        public Interior Interior { get { return new Interior(this); } }
        public Font Font { get { return new Font(this, 0, -1); } }
        public Characters Characters { get { return new Characters(this, 1, -1); } }

        internal ICell FirstCell(bool create) { return First(create); }
        internal ICellStyle StyleOfFirst { get { return FirstStyle; } }
        internal HSSFWorkbook Hw { get { return wb.hw; } }
        internal void Changed() { wb.Saved = false; }
    }

    public class Borders
    {
        readonly Range r;

        internal Borders(Range r) { this.r = r; }

        static readonly int[] Styles = { -4142, 1, -4115, 4, 5, -4118, -4119, 13 };
        static readonly BorderStyle[] NpoiStyles = { BorderStyle.None, BorderStyle.Thin, BorderStyle.Dashed, BorderStyle.DashDot,
            BorderStyle.DashDotDot, BorderStyle.Dotted, BorderStyle.Double, BorderStyle.SlantedDashDot };

        static int Of(BorderStyle b)
        {
            switch (b)
            {
                case BorderStyle.Medium: case BorderStyle.Thick: case BorderStyle.Hair: return 1;
                case BorderStyle.MediumDashed: return -4115;
                case BorderStyle.MediumDashDot: return 4;
                case BorderStyle.MediumDashDotDot: return 5;
                default: return Styles[Array.IndexOf(NpoiStyles, b)];
            }
        }

        /// <summary>An XlLineStyle value for all edges of every cell; edges that differ give null.</summary>
        public object LineStyle
        {
            get
            {
                ICellStyle s = r.StyleOfFirst;
                int[] all = new[] { s.BorderTop, s.BorderBottom, s.BorderLeft, s.BorderRight }.Select(Of).Distinct().ToArray();
                return all.Length == 1 ? (object)all[0] : null;
            }
            set
            {
                BorderStyle b = NpoiStyles[Array.IndexOf(Styles, Convert.ToInt32(value))];
                foreach (string edge in new[] { CellUtil.BORDER_TOP, CellUtil.BORDER_BOTTOM, CellUtil.BORDER_LEFT, CellUtil.BORDER_RIGHT })
                    r.Style(edge, b);
            }
        }
    }

    public class Interior
    {
        readonly Range r;

        internal Interior(Range r) { this.r = r; }

        /// <summary>Excel's palette index (HSSF's less 7); no fill is xlColorIndexNone (-4142).</summary>
        public object ColorIndex
        {
            get
            {
                ICellStyle s = r.StyleOfFirst;
                return s.FillPattern == FillPattern.NoFill ? -4142 : s.FillForegroundColor - 7;
            }
            set
            {
                int i = Convert.ToInt32(value);
                if (i == -4142)
                    r.Style(CellUtil.FILL_PATTERN, FillPattern.NoFill);
                else
                {
                    r.Style(CellUtil.FILL_FOREGROUND_COLOR, (short)(i + 7));
                    r.Style(CellUtil.FILL_PATTERN, FillPattern.SolidForeground);
                }
            }
        }
    }

    public class Characters
    {
        readonly Range r;
        readonly int start, length;

        internal Characters(Range r, int start, int length)
        {
            this.r = r;
            this.start = start;
            this.length = length;
        }

        /// <summary>Characters[Start, Length] of the first cell's text, both from 1.</summary>
        public Characters this[object Start, object Length = null]
        {
            get { return new Characters(r, Convert.ToInt32(Start), Application.Given(Length) ? Convert.ToInt32(Length) : -1); }
        }

        public Font Font { get { return new Font(r, start, length); } }
    }

    /// <summary>The font of every cell of a range, or (start &gt; 0) of a run of characters in its first cell.</summary>
    public class Font
    {
        readonly Range r;
        readonly int start, length;

        internal Font(Range r, int start, int length)
        {
            this.r = r;
            this.start = start;
            this.length = length;
        }

        const short Automatic = 0x7FFF;

        IFont Current
        {
            get
            {
                ICell cell = r.FirstCell(false);
                short index = r.StyleOfFirst.FontIndex;
                if (start > 0 && cell != null && cell.CellType == CellType.String)
                {
                    HSSFRichTextString text = (HSSFRichTextString)cell.RichStringCellValue;
                    short run = start - 1 < text.Length ? text.GetFontAtIndex(start - 1) : HSSFRichTextString.NO_FONT;
                    if (run != HSSFRichTextString.NO_FONT) index = run;
                }
                return r.Hw.GetFontAt(index);
            }
        }

        class Spec
        {
            public short Weight, Color; public double Height; public string Name; public bool Italic, Strike;
            public FontSuperScript Offset; public FontUnderlineType Underline;
        }

        // a font like the current one with one change, found in the workbook or made
        void Set(Action<Spec> change)
        {
            HSSFWorkbook hw = r.Hw;
            IFont cur = Current;
            Spec w = new Spec { Weight = cur.Boldweight, Color = cur.Color, Height = cur.FontHeight, Name = cur.FontName, Italic = cur.IsItalic,
                Strike = cur.IsStrikeout, Offset = cur.TypeOffset, Underline = cur.Underline };
            change(w);
            IFont font = hw.FindFont(w.Weight, w.Color, (short)w.Height, w.Name, w.Italic, w.Strike, w.Offset, w.Underline);
            if (font == null)
            {
                font = hw.CreateFont();
                font.Boldweight = w.Weight; font.Color = w.Color; font.FontHeight = w.Height; font.FontName = w.Name;
                font.IsItalic = w.Italic; font.IsStrikeout = w.Strike; font.TypeOffset = w.Offset; font.Underline = w.Underline;
                font.Charset = cur.Charset;
            }
            ICell cell = r.FirstCell(true);
            if (start > 0 && cell.CellType == CellType.String)
            {
                HSSFRichTextString text = (HSSFRichTextString)cell.RichStringCellValue;
                int end = length < 0 ? text.Length : Math.Min(text.Length, start - 1 + length);
                if (start - 1 < end) text.ApplyFont(start - 1, end, font.Index);
                cell.SetCellValue(text);
                r.Changed();
            }
            else
                r.Style(CellUtil.FONT, font.Index);
        }

        public object Bold { get { return Current.IsBold; } set { Set(f => f.Weight = Convert.ToBoolean(value) ? (short)FontBoldWeight.Bold : (short)FontBoldWeight.Normal); } }
        public object Italic { get { return Current.IsItalic; } set { Set(f => f.Italic = Convert.ToBoolean(value)); } }
        public object Strikethrough { get { return Current.IsStrikeout; } set { Set(f => f.Strike = Convert.ToBoolean(value)); } }
        public object Size { get { return Current.FontHeightInPoints; } set { Set(f => f.Height = Convert.ToDouble(value) * 20); } }
        public object Name { get { return Current.FontName; } set { Set(f => f.Name = (string)value); } }

        /// <summary>Excel's palette index (HSSF's less 7); automatic is xlColorIndexAutomatic (-4105).</summary>
        public object ColorIndex
        {
            get { short c = Current.Color; return c == Automatic ? -4105 : c - 7; }
            set { int i = Convert.ToInt32(value); Set(f => f.Color = i == -4105 ? Automatic : (short)(i + 7)); }
        }

        /// <summary>An XlUnderlineStyle value; true sets a single line, false none.</summary>
        public object Underline
        {
            get
            {
                switch (Current.Underline)
                {
                    case FontUnderlineType.None: return (int)XlUnderlineStyle.xlUnderlineStyleNone;
                    case FontUnderlineType.Double: return (int)XlUnderlineStyle.xlUnderlineStyleDouble;
                    case FontUnderlineType.SingleAccounting: return (int)XlUnderlineStyle.xlUnderlineStyleSingleAccounting;
                    case FontUnderlineType.DoubleAccounting: return (int)XlUnderlineStyle.xlUnderlineStyleDoubleAccounting;
                    default: return (int)XlUnderlineStyle.xlUnderlineStyleSingle;
                }
            }
            set
            {
                int u = value is bool ? ((bool)value ? 2 : -4142) : Convert.ToInt32(value);
                FontUnderlineType t = u == -4142 ? FontUnderlineType.None : u == -4119 ? FontUnderlineType.Double
                    : u == 4 ? FontUnderlineType.SingleAccounting : u == 5 ? FontUnderlineType.DoubleAccounting : FontUnderlineType.Single;
                Set(f => f.Underline = t);
            }
        }
    }
}
