/*
 * Merges and unmerges Excel worksheet cells through Office Interop and reports which merged block
 * contains a given cell. Each operation has an overload that takes a sheet number; the overloads
 * that take a sheet name look up its number through exb.Sheet and then call it. Sheets are taken
 * from the workbook wb held by the base class. Merge and unmerge return false when any exception
 * occurs, and the range lookup returns null.
 */
using System;

namespace SuperExcel.ExcelCore
{
    public class Merger : ExcelExpBase
    {
        public Merger(ExcelOp exb)
            : base(exb)
        {
        }
        /// <summary>
        /// 合并单元格
        /// </summary>
        /// <param name="startCell"></param>
        /// <param name="endCell"></param>
        /// <returns></returns>
        public bool MergerCell(int sheetNum, Cell starCell, Cell endCell)
        {
            try
            {
                Microsoft.Office.Interop.Excel.Worksheet ws = (Microsoft.Office.Interop.Excel.Worksheet)wb.Worksheets[sheetNum];
                string s;
                // Cells is indexed as [row, column], so y is the row and x is the column. The
                // loops cover the rectangle only when the start corner has the smaller
                // coordinates.
                for (int i = starCell.y; i <= endCell.y; i++)
                {
                    for (int ii = starCell.x; ii <= endCell.x; ii++)
                    {
                        if (i == starCell.y && ii == starCell.x)
                        {
                            // The top-left cell's displayed text is written back as its value, so
                            // it holds text rather than the original value once the cells are
                            // merged.
                            s = ((Microsoft.Office.Interop.Excel.Range)ws.Cells[starCell.y, starCell.x]).Text.ToString();
                            ((Microsoft.Office.Interop.Excel.Range)ws.Cells[starCell.y, starCell.x]).Value = s;
                            continue;
                        }
                        // Every other cell in the block is cleared, so only the top-left content
                        // remains after the merge.
                        ws.Cells[i, ii] = "";
                    }
                }
                // Merge is called even if the loops did not run.
                ws.get_Range(ws.Cells[starCell.y, starCell.x], ((Microsoft.Office.Interop.Excel.Range)ws.Cells[endCell.y, endCell.x])).Merge(System.Reflection.Missing.Value);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 合并单元格
        /// </summary>
        /// <param name="sheetName"></param>
        /// <param name="starCell"></param>
        /// <param name="endCell"></param>
        /// <returns></returns>
        public bool MergerCell(string sheetName, Cell starCell, Cell endCell)
        {
            return MergerCell(exb.Sheet.GetSheetNum(sheetName), starCell, endCell);
        }
        /// <summary>
        /// 取消单元格合并
        /// </summary>
        /// <param name="sheetNum"></param>
        /// <param name="cell"></param>
        /// <returns></returns>
        public bool MergerCellCancel(int sheetNum, Cell cell)
        {
            try
            {
                Microsoft.Office.Interop.Excel.Worksheet ws = (Microsoft.Office.Interop.Excel.Worksheet)wb.Worksheets[sheetNum];
                // The range covers only the one given cell.
                ws.get_Range(ws.Cells[cell.y, cell.x], ((Microsoft.Office.Interop.Excel.Range)ws.Cells[cell.y, cell.x])).UnMerge();
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 取消单元格合并
        /// </summary>
        /// <param name="sheetName"></param>
        /// <param name="cell"></param>
        /// <returns></returns>
        public bool MergerCellCancel(string sheetName, Cell cell)
        {
            return MergerCellCancel(exb.Sheet.GetSheetNum(sheetName), cell);
        }

        public bool MergerCellCancel(SheetCell sheetCell)
        {
            // A null SheetCell returns false without touching the workbook.
            if (sheetCell != null)
                return MergerCellCancel(sheetCell.sheetNum, sheetCell.cell);
            return false;
        }

        public CellRange GetMergerRange(int sheetNum, Cell cell)
        {
            try
            {
                Microsoft.Office.Interop.Excel.Worksheet ws = (Microsoft.Office.Interop.Excel.Worksheet)wb.Worksheets[sheetNum];
                Microsoft.Office.Interop.Excel.Range r = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Range)ws.Cells[cell.y, cell.x]).MergeArea;
                // A 1×1 merge area means the cell is not part of any merged block, so null is
                // returned.
                if (r.Rows.Count == 1)
                {
                    if (r.Columns.Count == 1)
                    {
                        return null;
                    }
                }
                // For a merge area B2:D3 (Row 2, Column 2, 2 rows, 3 columns), this builds
                // Cell(2,2) to Cell(4,3), with x as the column and y as the row.
                return new CellRange(sheetNum, new Cell(r.Column, r.Row), new Cell(r.Column + r.Columns.Count - 1, r.Row + r.Rows.Count - 1));
            }
            catch
            {
            }
            return null;
        }

        public CellRange GetMergerRange(string sheetName, Cell cell)
        {
            return GetMergerRange(exb.Sheet.GetSheetNum(sheetName), cell);
        }

        public CellRange GetMergerRange(SheetCell sheetCell)
        {
            return GetMergerRange(sheetCell.sheetNum ,sheetCell.cell);
        }
    }
}
