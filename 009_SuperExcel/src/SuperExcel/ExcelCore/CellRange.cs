/*
 * Represents a rectangular block of cells on one sheet, given by a sheet number and two corner
 * Cells, and parses it from text of the form sheet-start:end. The constructor reorders the corners
 * when they are passed in reverse order, and parsing returns null instead of throwing.
 */
using System;

namespace SuperExcel.ExcelCore
{
    [Serializable]
    public class CellRange
    {
        public int sheetNum;
        public Cell startCell;
        public Cell endCell;

        /// <summary>
        /// Each read builds a new SheetCell from the current sheetNum and startCell, so later
        /// changes to those fields show up in later reads.
        /// </summary>
        public SheetCell GetStartSheetCell
        {
            get
            {
                return new SheetCell(sheetNum, startCell);
            }
        }

        public SheetCell GetEndSheetCell
        {
            get
            {
                return new SheetCell(sheetNum, endCell);
            }
        }
        public static bool IsSame(CellRange a, CellRange b)
        {
            // Two null ranges count as equal, and a null range never equals a non-null one.
            if (a == null && b == null) return true;
            if (a != null && b == null) return false;
            if (a == null && b != null) return false;
            if (a.sheetNum != b.sheetNum) return false;
            // Corners are compared by their coordinates, so two ranges built from separate but
            // equal Cell instances count as the same.
            if (!Cell.IsSame(a.startCell, b.startCell)) return false;
            if (!Cell.IsSame(a.endCell, b.endCell)) return false;
            return true;
        }

        public CellRange()
        {

        }
        /// <summary>
        /// 创建范围，会自动转换 cell 的范围
        /// </summary>
        /// <param name="startCell"></param>
        /// <param name="endCell"></param>
        public CellRange(int sheetNum, Cell startCell, Cell endCell)
        {
            this.sheetNum = sheetNum;
            // Order is kept when start.x < end.x, or failing that when start.y < end.y; otherwise
            // the corners are swapped, so (5,5) and (2,3) become start (2,3) and end (5,5).
            if (startCell.x < endCell.x)
            {
                this.startCell = startCell;
                this.endCell = endCell;
            }
            else if (startCell.y < endCell.y)
            {
                this.startCell = startCell;
                this.endCell = endCell;
            }
            else
            {
                this.startCell = endCell;
                this.endCell = startCell;
            }
        }
        /// <summary>
        /// 文本格式 表号-起始单元格:结束单元格
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static CellRange ForText(string text)
        {
            try
            {
                // The text before the first '-' is the sheet number, and the text after it is
                // split at ':' into the two corner texts; any further '-' or ':' pieces are
                // ignored.
                string[] ss = text.Split('-');
                string[] s = ss[1].Split(':');
                Cell startCell = Cell.ForText(s[0]), endCell = Cell.ForText(s[1]);
                return new CellRange(int.Parse(ss[0]), startCell, endCell);
            }
            catch
            {

            }
            // Reached when any step throws, such as a missing '-' or ':', a sheet number that is
            // not an integer, or a failure while parsing a corner.
            return null;
        }
    }
}
