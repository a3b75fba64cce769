/*
 * Reads and writes the formatting of single cells on the workbook's worksheets through Excel
 * interop: border line style, column width, row height, horizontal and vertical alignment, text
 * wrapping and fill color index. Most operations first look up the cell's MergeArea. An unmerged
 * cell is changed directly, while a merged cell has the setting applied to the rectangle spanning
 * its whole block, rebuilt from the block's top-left row and column and its row and column counts.
 * In each overload family, the sheet-name and SheetCell overloads forward to the sheet-number
 * overload, which holds the logic. Setters turn exceptions into false, and GetCellFormat turns
 * them into null, whereas GetWidth and GetHeight let exceptions reach the caller.
 */
using System;
using Microsoft.Office.Interop.Excel;
namespace SuperExcel.ExcelCore
{
    /// <summary>
    /// Excel格式操作类
    /// </summary>
    public class CellFormat : ExcelExpBase
    {
        /// <summary>
        /// wb and exb are used throughout without being declared in this class, so they come
        /// through ExcelExpBase, which this constructor seeds with the given ExcelOp.
        /// </summary>
        public CellFormat(ExcelOp exb) : base(exb) { }
        /// <summary>
        /// 获取表格格式
        /// </summary>
        /// <param name="sheetCell">工作表格坐标</param>
        /// <returns>表格格式</returns>
        public CellFormatRead GetCellFormat(SheetCell sheetCell)
        {
            try
            {
                // Worksheets is indexed by sheetNum and Cells takes (row, column), so cell.y is
                // the row and cell.x the column. A sheet number that does not exist throws into
                // the catch, and the method returns null.
                Worksheet wsh = (Worksheet)wb.Worksheets[sheetCell.sheetNum];
                CellFormatRead cfr = new CellFormatRead();
                // MergeArea of an unmerged cell is that cell alone, so a 1 by 1 result means the
                // cell is not merged. A cell inside a merged block such as B2:D3 takes the else
                // branch instead.
                Range range = wsh.Cells[sheetCell.cell.y, sheetCell.cell.x].MergeArea;
                if (range.Rows.Count == 1 && range.Columns.Count == 1)
                {
                    Range r = wsh.Cells[sheetCell.cell.y, sheetCell.cell.x];
                    // LineStyle, ColumnWidth, RowHeight and the alignments come back as object and
                    // are cast. Any value that fails its cast throws into the catch, so the whole
                    // read yields null rather than a partly filled object.
                    cfr.BorderAround = (BorderAround)r.Borders.LineStyle;
                    // ColumnWidth is measured in character widths of the standard font and
                    // RowHeight in points, and both describe the whole column and row the cell
                    // sits in.
                    cfr.width = (double)r.ColumnWidth;
                    cfr.height = (double)r.RowHeight;
                    cfr.HorizontalAlignment = (XHAlign)r.HorizontalAlignment;
                    cfr.VerticalAlignment = (XVAlign)r.VerticalAlignment;
                }
                else
                {
                    // A merged cell gives null here, the same value as a failure, so callers
                    // cannot tell the two apart from the result.
                    cfr = null;
                }
                return cfr;
            }
            catch { return null; }
        }
        /// <summary>
        /// 设置表格格式
        /// </summary>
        /// <param name="sheetCell">工作表格坐标</param>
        /// <param name="cfr">表格格式</param>
        /// <returns>操作成功与否</returns>
        public bool SetCellFormat(SheetCell sheetCell, CellFormatRead cfr)
        {
            try
            {
                // If cfr is null, the first read of one of its properties throws before any write,
                // so the method returns false with the sheet unchanged.
                Worksheet wsh = wb.Worksheets[sheetCell.sheetNum];
                Range r = wsh.Cells[sheetCell.cell.y, sheetCell.cell.x].MergeArea;
                // For an unmerged cell, ColumnWidth and RowHeight resize the entire column and
                // row, which also affects every other cell in them.
                if (r.Rows.Count == 1 && r.Columns.Count == 1)
                {
                    Range ran = wsh.Cells[sheetCell.cell.y, sheetCell.cell.x];
                    // The properties are written one at a time, so an exception partway through
                    // leaves the earlier ones applied while the method still returns false.
                    ran.Borders.LineStyle = cfr.BorderAround;
                    ran.ColumnWidth = cfr.width;
                    ran.RowHeight = cfr.height;
                    ran.HorizontalAlignment = cfr.HorizontalAlignment;
                    ran.VerticalAlignment = cfr.VerticalAlignment;
                }
                else
                {
                    // The range is rebuilt from the block's corner and size: B2:D3 has Row 2,
                    // Column 2, 2 rows and 3 columns, giving cells (2,2) to (3,4). Setting
                    // ColumnWidth there sets each of the three columns to cfr.width, so a width of
                    // 10 later reads back from GetWidth as 30.
                    wsh.Range[wsh.Cells[r.Row, r.Column], wsh.Cells[r.Row + r.Rows.Count - 1, r.Column + r.Columns.Count - 1]].Borders.LineStyle = cfr.BorderAround;
                    wsh.Range[wsh.Cells[r.Row, r.Column], wsh.Cells[r.Row + r.Rows.Count - 1, r.Column + r.Columns.Count - 1]].ColumnWidth = cfr.width;
                    wsh.Range[wsh.Cells[r.Row, r.Column], wsh.Cells[r.Row + r.Rows.Count - 1, r.Column + r.Columns.Count - 1]].RowHeight = cfr.height;
                    wsh.Range[wsh.Cells[r.Row, r.Column], wsh.Cells[r.Row + r.Rows.Count - 1, r.Column + r.Columns.Count - 1]].HorizontalAlignment = cfr.HorizontalAlignment;
                    wsh.Range[wsh.Cells[r.Row, r.Column], wsh.Cells[r.Row + r.Rows.Count - 1, r.Column + r.Columns.Count - 1]].VerticalAlignment = cfr.VerticalAlignment;
                }
                return true;
            }
            catch { return false; }
        }
        /// <summary>
        /// 单元格格式复制
        /// </summary>
        /// <param name="oldSheetCell">旧表格</param>
        /// <param name="newSheetCell">新表格</param>
        /// <returns>操作成功与否</returns>
        public bool CellFormatCopy(SheetCell oldSheetCell, SheetCell newSheetCell)
        {
            // The same sheet, row and column means source and target are one cell, so true is
            // returned with nothing copied. This check runs outside the try, so a null
            // oldSheetCell or newSheetCell throws to the caller rather than giving false.
            if (oldSheetCell.sheetNum != newSheetCell.sheetNum || oldSheetCell.cell.y != newSheetCell.cell.y || oldSheetCell.cell.x != newSheetCell.cell.x)
            {
                try
                {
                    Worksheet wsh = (Worksheet)wb.Worksheets[oldSheetCell.sheetNum];
                    Range oldr = wsh.Cells[oldSheetCell.cell.y, oldSheetCell.cell.x].MergeArea;
                    // Only an unmerged source is copied; a merged source goes to the else branch
                    // and returns false before anything is written.
                    if (oldr.Rows.Count == 1 && oldr.Columns.Count == 1)
                    {
                        Range oldc = wsh.Cells[oldSheetCell.cell.y, oldSheetCell.cell.x];
                        BorderAround ba = (BorderAround)oldc.Borders.LineStyle;
                        double width = (double)oldc.ColumnWidth;
                        double height = (double)oldc.RowHeight;
                        XHAlign xha = (XHAlign)oldc.HorizontalAlignment;
                        XVAlign xva = (XVAlign)oldc.VerticalAlignment;
                        // All source values are read before the target is touched, so a read
                        // failure leaves the target unchanged. The target is on its own sheet.
                        wsh = (Worksheet)wb.Worksheets[newSheetCell.sheetNum];
                        Range newr = wsh.Cells[newSheetCell.cell.y, newSheetCell.cell.x].MergeArea;
                        // The target may be merged. Then the copied values go to its whole block,
                        // and the copied width and height are set on every column and row of that
                        // block.
                        if (newr.Rows.Count == 1 && newr.Columns.Count == 1)
                        {
                            Range ran = wsh.Cells[newSheetCell.cell.y, newSheetCell.cell.x];
                            ran.Borders.LineStyle = ba;
                            ran.ColumnWidth = width;
                            ran.RowHeight = height;
                            ran.HorizontalAlignment = xha;
                            ran.VerticalAlignment = xva;
                        }
                        else
                        {
                            wsh.Range[wsh.Cells[newr.Row, newr.Column], wsh.Cells[newr.Row + newr.Rows.Count - 1, newr.Column + newr.Columns.Count - 1]].Borders.LineStyle = ba;
                            wsh.Range[wsh.Cells[newr.Row, newr.Column], wsh.Cells[newr.Row + newr.Rows.Count - 1, newr.Column + newr.Columns.Count - 1]].ColumnWidth = width;
                            wsh.Range[wsh.Cells[newr.Row, newr.Column], wsh.Cells[newr.Row + newr.Rows.Count - 1, newr.Column + newr.Columns.Count - 1]].RowHeight = height;
                            wsh.Range[wsh.Cells[newr.Row, newr.Column], wsh.Cells[newr.Row + newr.Rows.Count - 1, newr.Column + newr.Columns.Count - 1]].HorizontalAlignment = xha;
                            wsh.Range[wsh.Cells[newr.Row, newr.Column], wsh.Cells[newr.Row + newr.Rows.Count - 1, newr.Column + newr.Columns.Count - 1]].VerticalAlignment = xva;
                        }
                        return true;
                    }
                    else
                    {
                        // A merged source ends here with false, whatever the target is.
                        return false;
                    }
                }
                catch
                {
                    // Any interop failure, such as a missing sheet number or a value that cannot
                    // be cast, ends here with false, and writes done before the failure stay in
                    // place.
                    return false;
                }
            }
            else
            {
                // Copying a cell onto itself counts as success.
                return true;
            }
        }

        /// <summary>
        /// 设置外边框样式
        /// </summary>
        /// <param name="sheetNum">工作表序号</param>
        /// <param name="cell">表格坐标</param>
        /// <param name="BorderAround">外边框样式</param>
        /// <returns>操作成功与否</returns>
        public bool SetBorderAround(int sheetNum, Cell cell, BorderAround BorderAround)
        {
            try
            {
                // The merge handling matches SetCellFormat: an unmerged cell gets the line style
                // directly, a merged one on the rectangle covering its whole block.
                Worksheet wsh = (Worksheet)wb.Worksheets[sheetNum];
                Range r = wsh.Cells[cell.y, cell.x].MergeArea;
                if (r.Rows.Count == 1 && r.Columns.Count == 1)
                {
                    Range ran = wsh.Cells[cell.y, cell.x];
                    ran.Borders.LineStyle = BorderAround;
                }
                else
                {
                    wsh.Range[wsh.Cells[r.Row, r.Column], wsh.Cells[r.Row + r.Rows.Count - 1, r.Column + r.Columns.Count - 1]].Borders.LineStyle = BorderAround;
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, including one from an unknown sheet number, becomes false, and
                // the exception itself is discarded.
                return false;
            }
        }
        /// <summary>
        /// 设置外边框样式
        /// </summary>
        /// <param name="sheetName">工作表名称</param>
        /// <param name="cell">表格坐标</param>
        /// <param name="BorderAround">外边框样式</param>
        /// <returns>操作成功与否</returns>
        public bool SetBorderAround(string sheetName, Cell cell, BorderAround BorderAround)
        {
            // GetSheetNum is called outside any try in this method, so an exception it raises
            // reaches the caller instead of becoming false.
            return SetBorderAround(exb.Sheet.GetSheetNum(sheetName), cell, BorderAround);
        }
        /// <summary>
        /// 设置外边框样式
        /// </summary>
        /// <param name="sheetCell">工作表格坐标</param>
        /// <param name="BorderAround">外边框样式</param>
        /// <returns>操作成功与否</returns>
        public bool SetBorderAround(SheetCell sheetCell, BorderAround BorderAround)
        {
            // A null SheetCell returns false without touching the workbook; otherwise its sheet
            // number and cell go to the numeric overload.
            if (sheetCell == null)
            {
                return false;
            }
            else
            {
                return SetBorderAround(sheetCell.sheetNum, sheetCell.cell, BorderAround);
            }
        }

        /// <summary>
        /// 设置大小
        /// </summary>
        /// <param name="sheetNum">工作表序号</param>
        /// <param name="cell">表格坐标</param>
        /// <param name="width">宽度</param>
        /// <param name="height">高度</param>
        /// <returns>操作成功与否</returns>
        public bool WidthAndHeight(int sheetNum, Cell cell, double width, double height)
        {
            try
            {
                // Unlike the other setters, this method does not consult MergeArea. For a cell in
                // column C of a merged block B2:D3, only column C and that cell's own row are
                // resized, not the whole block.
                Worksheet wsh = (Worksheet)wb.Worksheets[sheetNum];
                Range r = wsh.Cells[cell.y, cell.x];
                // Width is set before height, so if setting the height fails, the new column width
                // stays while false is returned.
                r.ColumnWidth = width;
                r.RowHeight = height;
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 设置大小
        /// </summary>
        /// <param name="sheetName">工作表名称</param>
        /// <param name="cell">表格坐标</param>
        /// <param name="width">宽度</param>
        /// <param name="height">高度</param>
        /// <returns>操作成功与否</returns>
        public bool WidthAndHeight(string sheetName, Cell cell, double width, double height)
        {
            // As in the other name overloads, an exception from GetSheetNum is not caught here.
            return WidthAndHeight(exb.Sheet.GetSheetNum(sheetName), cell, width, height);
        }
        /// <summary>
        /// 设置大小
        /// </summary>
        /// <param name="sheetCell">工作表格坐标</param>
        /// <param name="width">宽度</param>
        /// <param name="height">高度</param>
        /// <returns>操作成功与否</returns>
        public bool WidthAndHeight(SheetCell sheetCell, double width, double height)
        {
            // A null SheetCell gives false without any lookup.
            if (sheetCell == null)
            {
                return false;
            }
            else
            {
                return WidthAndHeight(sheetCell.sheetNum, sheetCell.cell, width, height);
            }
        }
        /// <summary>
        /// 获取列宽
        /// </summary>
        /// <param name="sheetNum">工作表序号</param>
        /// <param name="cell">表格坐标</param>
        /// <returns>列宽</returns>
        public double GetWidth(int sheetNum, Cell cell)
        {
            // There is no try here. A bad sheet number, a cell that cannot be resolved or a value
            // that fails the double cast throws to the caller instead of producing a sentinel
            // value.
            Worksheet wsh = (Worksheet)wb.Worksheets[sheetNum];
            Range r = wsh.Cells[cell.y, cell.x].MergeArea;
            double width = 0;
            if (r.Rows.Count == 1 && r.Columns.Count == 1)
            {
                // An unmerged cell reports the width of its own column.
                width = (double)wsh.Cells[cell.y, cell.x].ColumnWidth;
            }
            else
            {
                // For a merged cell the width is the sum over its columns, e.g. three columns of
                // 8.43 give 25.29, starting at the block's first column.
                for (int i = 0; i < r.Columns.Count; i++)
                {
                    width = width + (double)wsh.Cells[r.Row, r.Column + i].ColumnWidth;
                }
            }
            return width;
        }
        /// <summary>
        /// 获取列宽
        /// </summary>
        /// <param name="sheetName">工作表名称</param>
        /// <param name="cell">表格坐标</param>
        /// <returns>列宽</returns>
        public double GetWidth(string sheetName, Cell cell)
        {
            return GetWidth(exb.Sheet.GetSheetNum(sheetName), cell);
        }
        /// <summary>
        /// 获取列宽
        /// </summary>
        /// <param name="sheetCell">工作表格坐标</param>
        /// <returns>列宽</returns>
        public double GetWidth(SheetCell sheetCell)
        {
            // There is no null check, so a null sheetCell throws NullReferenceException, unlike
            // the SheetCell overloads of the setters, which return false.
            return GetWidth(sheetCell.sheetNum, sheetCell.cell);
        }
        /// <summary>
        /// 获取行高
        /// </summary>
        /// <param name="sheetNum">工作表序号</param>
        /// <param name="cell">表格坐标</param>
        /// <returns>行高 单位磅</returns>
        public double GetHeight(int sheetNum, Cell cell)
        {
            // This mirrors GetWidth for rows, with the same absence of exception handling, and the
            // sum is in points.
            Worksheet wsh = (Worksheet)wb.Worksheets[sheetNum];
            Range r = wsh.Cells[cell.y, cell.x].MergeArea;
            double height = 0;
            if (r.Rows.Count == 1 && r.Columns.Count == 1)
            {
                // An unmerged cell reports the height of its own row.
                height = (double)wsh.Cells[cell.y, cell.x].RowHeight;
            }
            else
            {
                // For a merged cell the height is the sum over its rows, starting at the block's
                // first row, e.g. two rows of 15 points give 30.
                for (int i = 0; i < r.Rows.Count; i++)
                {
                    height = height + (double)wsh.Cells[r.Row + i, r.Column].RowHeight;
                }
            }
            return height;
        }
        /// <summary>
        /// 获取行高
        /// </summary>
        /// <param name="sheetName">工作表名称</param>
        /// <param name="cell">表格坐标</param>
        /// <returns>行高 单位磅</returns>
        public double GetHeight(string sheetName, Cell cell)
        {
            // An exception from GetSheetNum reaches the caller, as does any from the numeric
            // overload.
            return GetHeight(exb.Sheet.GetSheetNum(sheetName), cell);
        }
        /// <summary>
        /// 获取行高
        /// </summary>
        /// <param name="sheetCell">工作表格坐标</param>
        /// <returns>行高 单位磅</returns>
        public double GetHeight(SheetCell sheetCell)
        {
            // As in GetWidth, a null sheetCell throws rather than returning a value.
            return GetHeight(sheetCell.sheetNum, sheetCell.cell);
        }
        /// <summary>
        /// 设置单元格横向对齐规则
        /// </summary>
        /// <param name="sheetNum">工作表序号</param>
        /// <param name="cell">表格坐标</param>
        /// <param name="HorizontalAlignment">横向对齐规则</param>
        /// <returns>操作成功与否</returns>
        public bool SetHorizontalAlignment(int sheetNum, Cell cell, XHAlign HorizontalAlignment)
        {
            try
            {
                Worksheet wsh = (Worksheet)wb.Worksheets[sheetNum];
                // For a merged block, the XHAlign value is applied to the rectangle spanning the
                // block, so every cell in it carries the same alignment.
                Range r = wsh.Cells[cell.y, cell.x].MergeArea;
                if (r.Rows.Count == 1 && r.Columns.Count == 1)
                {
                    Range ran = wsh.Cells[cell.y, cell.x];
                    // The XHAlign value is handed to Excel as it stands, so its underlying numbers
                    // are what Excel receives.
                    ran.HorizontalAlignment = HorizontalAlignment;
                }
                else
                {
                    wsh.Range[wsh.Cells[r.Row, r.Column], wsh.Cells[r.Row + r.Rows.Count - 1, r.Column + r.Columns.Count - 1]].HorizontalAlignment = HorizontalAlignment;
                }
                return true;
            }
            catch
            {
                // Any failure, including one from an unknown sheet number, becomes false.
                return false;
            }
        }
        /// <summary>
        /// 设置单元格横向对齐规则
        /// </summary>
        /// <param name="sheetName">工作表名称</param>
        /// <param name="cell">表格坐标</param>
        /// <param name="HorizontalAlignment">横向对齐规则</param>
        /// <returns>操作成功与否</returns>
        public bool SetHorizontalAlignment(string sheetName, Cell cell, XHAlign HorizontalAlignment)
        {
            return SetHorizontalAlignment(exb.Sheet.GetSheetNum(sheetName), cell, HorizontalAlignment);
        }
        /// <summary>
        /// 设置单元格横向对齐规则
        /// </summary>
        /// <param name="sheetCell">工作表格坐标</param>
        /// <param name="HorizontalAlignment">横向对齐规则</param>
        /// <returns>操作成功与否</returns>
        public bool SetHorizontalAlignment(SheetCell sheetCell, XHAlign HorizontalAlignment)
        {
            if (sheetCell == null)
            {
                return false;
            }
            else
            {
                // This forwards the SheetCell's sheet number and cell unchanged to the numeric
                // overload.
                return SetHorizontalAlignment(sheetCell.sheetNum, sheetCell.cell, HorizontalAlignment);
            }
        }
        /// <summary>
        /// 设置单元格纵向对齐规则
        /// </summary>
        /// <param name="sheetNum">工作表序号</param>
        /// <param name="cell">表格坐标</param>
        /// <param name="VerticalAlignment">纵向对齐规则</param>
        /// <returns>操作成功与否</returns>
        public bool SetVerticalAlignment(int sheetNum, Cell cell, XVAlign VerticalAlignment)
        {
            try
            {
                Worksheet wsh = (Worksheet)wb.Worksheets[sheetNum];
                // This follows the same merge handling as SetHorizontalAlignment, acting on
                // VerticalAlignment with an XVAlign value.
                Range r = wsh.Cells[cell.y, cell.x].MergeArea;
                if (r.Rows.Count == 1 && r.Columns.Count == 1)
                {
                    Range ran = wsh.Cells[cell.y, cell.x];
                    ran.VerticalAlignment = VerticalAlignment;
                }
                else
                {
                    wsh.Range[wsh.Cells[r.Row, r.Column], wsh.Cells[r.Row + r.Rows.Count - 1, r.Column + r.Columns.Count - 1]].VerticalAlignment = VerticalAlignment;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 设置单元格纵向对齐规则
        /// </summary>
        /// <param name="sheetName">工作表名称</param>
        /// <param name="cell">表格坐标</param>
        /// <param name="VerticalAlignment">纵向对齐规则</param>
        /// <returns>操作成功与否</returns>
        public bool SetVerticalAlignment(string sheetName, Cell cell, XVAlign VerticalAlignment)
        {
            // An exception from GetSheetNum is not caught here and reaches the caller.
            return SetVerticalAlignment(exb.Sheet.GetSheetNum(sheetName), cell, VerticalAlignment);
        }
        /// <summary>
        /// 设置单元格纵向对齐规则
        /// </summary>
        /// <param name="sheetCell">工作表格坐标</param>
        /// <param name="VerticalAlignment">纵向对齐规则</param>
        /// <returns>操作成功与否</returns>
        public bool SetVerticalAlignment(SheetCell sheetCell, XVAlign VerticalAlignment)
        {
            if (sheetCell == null)
            {
                return false;
            }
            else
            {
                // This is reached only for a non-null SheetCell.
                return SetVerticalAlignment(sheetCell.sheetNum, sheetCell.cell, VerticalAlignment);
            }
        }
        /// <summary>
        /// 设置是否自动换行
        /// </summary>
        /// <param name="sheetNum">工作表序号</param>
        /// <param name="cell">表格坐标</param>
        /// <param name="isWrap">是否自动换行</param>
        /// <returns>操作成功与否</returns>
        public bool SetIsWrap(int sheetNum, Cell cell, bool isWrap)
        {
            try
            {
                Worksheet wsh = (Worksheet)wb.Worksheets[sheetNum];
                // WrapText is set from isWrap on the cell or, if it is merged, on its whole block.
                // When true, text wraps within the cell's width.
                Range r = wsh.Cells[cell.y, cell.x].MergeArea;
                if (r.Rows.Count == 1 && r.Columns.Count == 1)
                {
                    Range ran = wsh.Cells[cell.y, cell.x];
                    ran.WrapText = isWrap;
                }
                else
                {
                    wsh.Range[wsh.Cells[r.Row, r.Column], wsh.Cells[r.Row + r.Rows.Count - 1, r.Column + r.Columns.Count - 1]].WrapText = isWrap;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 设置是否自动换行
        /// </summary>
        /// <param name="sheetName">工作表名称</param>
        /// <param name="cell">表格坐标</param>
        /// <param name="isWrap">是否自动换行</param>
        /// <returns>操作成功与否</returns>
        public bool SetIsWrap(string sheetName, Cell cell, bool isWrap)
        {
            // This resolves the name through GetSheetNum and forwards it, with no exception
            // handling of its own.
            return SetIsWrap(exb.Sheet.GetSheetNum(sheetName), cell, isWrap);
        }
        /// <summary>
        /// 设置是否自动换行
        /// </summary>
        /// <param name="sheetCell">工作表格坐标</param>
        /// <param name="isWrap">是否自动换行</param>
        /// <returns>操作成功与否</returns>
        public bool SetIsWrap(SheetCell sheetCell, bool isWrap)
        {
            // A null SheetCell gives false before any workbook access.
            if (sheetCell == null)
            {
                return false;
            }
            else
            {
                return SetIsWrap(sheetCell.sheetNum, sheetCell.cell, isWrap);
            }
        }
        /// <summary>
        /// 设置表格填充色
        /// </summary>
        /// <param name="sheetNum">工作表序号</param>
        /// <param name="cell">表格坐标</param>
        /// <param name="ColorIndex">填充颜色</param>
        /// <returns>操作成功与否</returns>
        public bool SetCellColor(int sheetNum, Cell cell, ColorIndex ColorIndex)
        {
            try
            {
                Worksheet wsh = (Worksheet)wb.Worksheets[sheetNum];
                // Interior.ColorIndex takes the ColorIndex value as given, so the enum's
                // underlying numbers are what Excel receives as palette indexes. A merged block is
                // filled across its whole rectangle.
                Range r = wsh.Cells[cell.y, cell.x].MergeArea;
                if (r.Rows.Count == 1 && r.Columns.Count == 1)
                {
                    Range ran = wsh.Cells[cell.y, cell.x];
                    ran.Interior.ColorIndex = ColorIndex;
                }
                else
                {
                    wsh.Range[wsh.Cells[r.Row, r.Column], wsh.Cells[r.Row + r.Rows.Count - 1, r.Column + r.Columns.Count - 1]].Interior.ColorIndex = ColorIndex;
                }
                return true;
            }
            catch
            {
                // Any failure, such as a sheet number that does not exist, becomes false.
                return false;
            }
        }
        /// <summary>
        /// 设置表格填充色
        /// </summary>
        /// <param name="sheetName">工作表名称</param>
        /// <param name="cell">表格坐标</param>
        /// <param name="ColorIndex">填充颜色</param>
        /// <returns>操作成功与否</returns>
        public bool SetCellColor(string sheetName, Cell cell, ColorIndex ColorIndex)
        {
            // An exception from GetSheetNum is not caught here.
            return SetCellColor(exb.Sheet.GetSheetNum(sheetName), cell, ColorIndex);
        }
        /// <summary>
        /// 设置表格填充色
        /// </summary>
        /// <param name="sheetCell">工作表格坐标</param>
        /// <param name="ColorIndex">填充颜色</param>
        /// <returns>操作成功与否</returns>
        public bool SetCellColor(SheetCell sheetCell, ColorIndex ColorIndex)
        {
            if (sheetCell == null)
            {
                return false;
            }
            else
            {
                // This forwards the sheet number and cell of the non-null SheetCell.
                return SetCellColor(sheetCell.sheetNum, sheetCell.cell, ColorIndex);
            }
        }
    }
}
