using System;
using Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;

namespace SuperExcel.ExcelCore
{
    /// <summary>
    /// 单元格图片
    /// </summary>
    public class Picture : ExcelExpBase
    {
        public Picture(ExcelOp exb)
            : base(exb)
        {
        }

        /// <summary>
        /// 插入图片，铺满单元格（合并单元格时铺满合并区域）
        /// </summary>
        /// <param name="sheetNum">工作表序号</param>
        /// <param name="cell">单元格</param>
        /// <param name="file">图片文件</param>
        /// <returns>操作成功与否</returns>
        public bool InsertPicture(int sheetNum, Cell cell, string file)
        {
            try
            {
                Excel.Worksheet ws = (Excel.Worksheet)wb.Worksheets[sheetNum];
                Excel.Range r = ((Excel.Range)ws.Cells[cell.y, cell.x]).MergeArea;
                ws.Shapes.AddPicture(file, MsoTriState.msoFalse, MsoTriState.msoTrue, (float)(double)r.Left, (float)(double)r.Top, (float)(double)r.Width, (float)(double)r.Height);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool InsertPicture(string sheetName, Cell cell, string file)
        {
            return InsertPicture(exb.Sheet.GetSheetNum(sheetName), cell, file);
        }

        public bool InsertPicture(SheetCell sheetCell, string file)
        {
            if (sheetCell == null)
            {
                return false;
            }
            return InsertPicture(sheetCell.sheetNum, sheetCell.cell, file);
        }
    }
}
