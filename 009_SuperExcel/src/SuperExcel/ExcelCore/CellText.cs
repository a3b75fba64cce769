/*
 * Reads and writes cell text in the workbook held by the base class. Merged cells are resolved to
 * the top-left cell of their merge area, where Excel keeps the block's value. A Cell gives x as
 * the column and y as the row, and sheets are 1-based indexes or names looked up through
 * exb.Sheet.GetSheetNum. The name and SheetCell overloads all lead to the index-based methods.
 * WhileCell passes each cell's text in a fixed block to a callback, and CellRe uses the get and
 * set methods to replace text.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
namespace SuperExcel.ExcelCore
{
    /// <summary>
    /// 单元格文本
    /// </summary>
        public class CellText : ExcelExpBase
    {
        public CellText(ExcelOp exb)
            : base(exb)
        {
        }
        /// <summary>
        /// Returns the cell itself, or the top-left cell of its merge area if the cell is merged.
        /// </summary>
        public Excel.Range GetRange(SheetCell sheetCell)
        {
            return GetRange(sheetCell.sheetNum, sheetCell.cell);
        }
        public Excel.Range GetRange(int sheetNum, Cell cell)
        {
            Excel.Worksheet xSheet = (Excel.Worksheet)wb.Worksheets[sheetNum];//第sheetNum个工作表
            Excel.Range xRange;
            // Cells takes row then column, so y is the row and x the column; an unmerged cell's
            // MergeArea is the cell alone, 1 row by 1 column.
            xRange = ((Excel.Range)xSheet.Cells[cell.y, cell.x]).MergeArea;
            if (xRange.Rows.Count == 1 && xRange.Columns.Count == 1)
            {//单元格未合并
                return (Excel.Range)xSheet.Cells[cell.y, cell.x];
            }
            // For a merged block B2:D3, any cell inside it resolves to B2.
            return (Excel.Range)xSheet.Cells[xRange.Row, xRange.Column];
        }
        public string GetCellText(int sheetNum, Cell cell)
        {
            Excel.Worksheet xSheet = (Excel.Worksheet)wb.Worksheets[sheetNum];//第sheetNum个工作表
            Excel.Range mergerange = ((Excel.Range)xSheet.Cells[cell.y, cell.x]).MergeArea;
            if (mergerange.Rows.Count == 1 && mergerange.Columns.Count == 1)
            {//单元格未合并
                // Text is the displayed, formatted string, such as "1.50" for a cell formatted to
                // two decimals, not the raw value.
                return ((Excel.Range)xSheet.Cells[cell.y, cell.x]).Text.ToString();
            }
            return ((Excel.Range)xSheet.Cells[mergerange.Row, mergerange.Column]).Text.ToString();

        }
        /// <summary>
        /// Callback that receives a cell position and that cell's current text.
        /// </summary>
        public delegate bool FuncellCpu(SheetCell cell, string text);
        public void WhileCell(FuncellCpu funcellCpu)
        {
            for (int sheetnum = 1; sheetnum <= wb.Worksheets.Count; sheetnum++)
            {
                Excel.Worksheet xSheet = (Excel.Worksheet)wb.Worksheets[sheetnum];//第sheetnum个工作表
                int x = 1, y = 1;
                // Visits columns 1 to 14 (A to N) and rows 1 to 25 of each sheet; cells outside
                // this block are not visited.
                for (x = 1; x < 15; x++)
                {
                    for (y = 1; y < 26; y++)
                    {
                        SheetCell sheetCell = new SheetCell(sheetnum, new Cell(x, y));
                        funcellCpu(sheetCell, exb.CellText.GetCellText(sheetCell));
                    }
                }
            }
        }
        /// <summary>
        /// Takes text already read for r, so a WhileCell callback can pass on the text it was given
        /// without reading the cell again.
        /// </summary>
        public bool CellRe(SheetCell r, string cellText, string code, string text)
        {
            if (cellText == code)
            {//默认整句完全替换
                exb.CellText.SetCellText(r, text);
                return true;
            }
            // On a partial match every occurrence is replaced, e.g. "Total: {N}" with code "{N}"
            // and text "42" becomes "Total: 42".
            if (cellText.IndexOf(code) != -1)
            {
                exb.CellText.SetCellText(r, cellText.Replace(code, text));
                return true;
            }
            // false means the cell was left unchanged.
            return false;
        }
        public bool CellRe(SheetCell r, string code, string text)
        {
            string cellText = exb.CellText.GetCellText(r);
            return CellRe(r, cellText, code, text);
        }

        #region 单元格文本 名称
        public string GetCellText(string sheetName, Cell cell)
        {
            return GetCellText(exb.Sheet.GetSheetNum(sheetName), cell);
        }
        public string GetCellText(string sheetName, int x, int y)
        {
            Cell cell = new Cell(x, y);
            return GetCellText(exb.Sheet.GetSheetNum(sheetName), cell);
        }
        public string GetCellText(SheetCell sheetCell)
        {
            if (sheetCell == null)
            {
                // A null position yields empty text rather than an exception.
                return "";
            }
            return GetCellText(sheetCell.sheetNum, sheetCell.cell);
        }

        #endregion
        #region 单元格内容
        /// <summary>
        /// 设置单元格内容
        /// </summary>
        /// <param name="sheetNum"></param>
        /// <param name="cell"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public bool SetCellText(int sheetNum, Cell cell, string text)
        {
            // Any exception, such as a sheet index out of range, becomes a false result instead of
            // being thrown.
            try
            {
                Excel.Worksheet xSheet = (Excel.Worksheet)wb.Worksheets[sheetNum];//第sheetNum个工作表
                Excel.Range xRange;
                xRange = ((Excel.Range)xSheet.Cells[cell.y, cell.x]).MergeArea;
                if (xRange.Rows.Count == 1 && xRange.Columns.Count == 1)
                {//单元格未合并
                    xSheet.Cells[cell.y, cell.x] = text;
                }
                else
                {
                    // Writing to the top-left cell sets the value shown for the whole merged
                    // block.
                    xSheet.Cells[xRange.Row, xRange.Column] = text;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        public bool SetCellText(string sheetName, Cell cell, string text)
        {
            return SetCellText(exb.Sheet.GetSheetNum(sheetName), cell, text);
        }
        public bool SetCellText(string sheetName, int x, int y, string text)
        {
            Cell cell = new Cell(x, y);
            return SetCellText(exb.Sheet.GetSheetNum(sheetName), cell, text);
        }
        public bool SetCellText(SheetCell sheetCell, string text)
        {
            if (sheetCell == null)
            {
                return false;
            }
            return SetCellText(sheetCell.sheetNum, sheetCell.cell, text);
        }


        #endregion
    }
}
