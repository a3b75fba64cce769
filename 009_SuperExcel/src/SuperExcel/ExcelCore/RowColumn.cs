using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace SuperExcel.ExcelCore
{
    #region 行列类


    /// <summary>
    /// 行列类，主要实现Excel行列元素操作库功能，比如删除某行，删除某列，插入或删除整列整行.
    /// 注意：函数最后都没有保存操作，比如要实现删除后修改落实到文件，必须Save.
    /// 对处理多个文件的时候要格外小心，处理完一个后必须Close，以免出现问题.
    /// </summary>
    public class RowColumn : ExcelExpBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="exb"> 已经初始化的Excel操作基类 </param>
        public RowColumn(ExcelOp exb)
            : base(exb)
        {
        }

        /// <summary>
        /// 在指定的Excel页插入一行
        /// </summary>
        /// <param name="sheetNum">操作Excel中第几个sheet表,地1页为1,以此类推.</param>
        /// <param name="RowIndex">指定在第几行插入一行.</param>
        /// <returns>成功返回true,失败返回false.</returns>
        public bool InsertRow(int sheetNum, int RowIndex)
        {
            // Both the sheet lookup and the row lookup are inside the try, so an invalid sheetNum
            // or RowIndex gives false rather than an exception. Worksheets is indexed from 1, so
            // the first sheet is 1.
            try
            {
                // 定义工作表
                Excel.Worksheet sheet = (Excel.Worksheet)wb.Worksheets[sheetNum];
                // 获取选定行
                Excel.Range range = (Excel.Range)sheet.Rows[RowIndex];
                // 插入整行
                range.EntireRow.Insert(Type.Missing, Type.Missing);

                // The insert shifts the existing row RowIndex and everything below it down by one;
                // nothing is saved, so the caller must Save for the change to reach the file.
                return true;
            }
            catch
            {
                // The bare catch also swallows COM errors such as a protected sheet or a full row,
                // and the caller only sees false with no reason.
                return false;
            }
        }

        /// <summary>
        /// 在指定的Excel页插入一行
        /// </summary>
        /// <param name="sheetName">操作Excel中指定的sheet表.</param>
        /// <param name="RowIndex">指定在第几行插入一行.</param>
        /// <returns>成功返回true,失败返回false.</returns>
        public bool InsertRow(string sheetName, int RowIndex)
        {
            // 获取表单编号，转用行列接口编号插入行
            return InsertRow(exb.Sheet.GetSheetNum(sheetName), RowIndex);
        }

        /// <summary>
        /// 在指定的Excel表插入一个列
        /// </summary>
        /// <param name="sheetNum">操作Excel中第几个sheet表,地1页为1,以此类推.</param>
        /// <param name="ColumnIndex">指定在第几列插入一列.</param>
        /// <returns>成功返回true,失败返回false.</returns>
        public bool InsertColumn(int sheetNum, int ColumnIndex)
        {
            // 定义工作表
            Excel.Worksheet sheet = (Excel.Worksheet)wb.Worksheets[sheetNum];
            // The worksheet lookup sits outside the try, so a bad sheetNum throws to the caller
            // here instead of returning false as InsertRow and DeleteRow do.
            try
            {
                // 获取选定列
                Excel.Range range = (Excel.Range)sheet.Columns[ColumnIndex, Type.Missing];
                // 插入整列
                range.EntireColumn.Insert(Type.Missing, Type.Missing);

                // The existing column at ColumnIndex and every column to its right shift right by
                // one; the change stays in memory until the caller saves.
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 在指定的Excel表插入一个列
        /// </summary>
        /// <param name="sheetName">操作的Excel文件中的sheet表名.</param>
        /// <param name="ColumnIndex">指定在第几列插入一列.</param>
        /// <returns>成功返回true,失败返回false.</returns>
        public bool InsertColumn(string sheetName, int ColumnIndex)
        {
            // 获取表单编号，转用行列接口编号插入列
            return InsertColumn(exb.Sheet.GetSheetNum(sheetName), ColumnIndex);
        }

        /// <summary>
        /// 在  Excel 中指定的表位置上插入一列
        /// </summary>
        /// <param name="sheetNum">操作的Excel文件中的sheet表号.</param>
        /// <param name="ColumnIndex">指定在第几列插入一列.</param>
        /// <returns>成功返回true,失败返回false.</returns>
        public bool InsertColumn(int sheetNum, string ColumnIndex)
        {
            // 定义工作表
            Excel.Worksheet sheet = (Excel.Worksheet)wb.Worksheets[sheetNum];
            // Cell.ABCToNum turns the column letters into the column number, so a letter that it
            // cannot convert reaches Columns and fails inside this try, giving false; the sheet
            // lookup above still throws.
            try
            {
                // 获取选定列
                Excel.Range range = (Excel.Range)sheet.Columns[Cell.ABCToNum(ColumnIndex), Type.Missing];
                // 插入整列
                range.EntireColumn.Insert(Type.Missing, Type.Missing);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 在 Excel 中指定的表位置上插入一列
        /// </summary>
        /// <param name="sheetName">操作的Excel文件中的sheet表名.</param>
        /// <param name="ColumnIndex">指定在第几列插入一列.</param>
        /// <returns>成功返回true,失败返回false.</returns>
        public bool InsertColumn(string sheetName, string ColumnIndex)
        {
            // 获取表单编号，转用行列接口编号插入列
            return InsertColumn(exb.Sheet.GetSheetNum(sheetName), ColumnIndex);
        }

        /// <summary>
        /// 在 Excel 指定表上删除一行
        /// </summary>
        /// <param name="sheetNum">操作的Excel文件中的sheet表号.</param>
        /// <param name="RowIndex">指定删除第几行.</param>
        /// <returns>成功返回true,失败返回false.</returns>
        public bool DeleteRow(int sheetNum, int RowIndex)
        {
            // As in InsertRow, every step is inside the try, so an unknown sheet or row index
            // gives false.
            try
            {
                // 定义工作表
                Excel.Worksheet sheet = (Excel.Worksheet)wb.Worksheets[sheetNum];
                // 获取选定行
                Excel.Range range = (Excel.Range)sheet.Rows[RowIndex];
                // 删除整行
                range.EntireRow.Delete(Type.Missing);

                // Rows below RowIndex move up by one, so a caller deleting several rows in a loop
                // should go from the highest index downward, or each later index will point at a
                // shifted row.
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 在 Excel 指定表上删除一行
        /// </summary>
        /// <param name="sheetName">操作的Excel文件中的sheet表名.</param>
        /// <param name="RowIndex">指定删除第几行.</param>
        /// <returns>成功返回true,失败返回false.</returns>
        public bool DeleteRow(string sheetName, int RowIndex)
        {
            // 获取表单编号，转用行列接口编号删除行
            return DeleteRow(exb.Sheet.GetSheetNum(sheetName), RowIndex);
        }

        /// <summary>
        /// 在 Excel 指定表上删除一列
        /// </summary>
        /// <param name="sheetNum">操作的Excel文件中的sheet表号.</param>
        /// <param name="ColumnIndex">指定删除第几列.</param>
        /// <returns>成功返回true,失败返回false.</returns>
        public bool DeleteColumn(int sheetNum, int ColumnIndex)
        {
            // 定义工作表
            Excel.Worksheet sheet = (Excel.Worksheet)wb.Worksheets[sheetNum];
            // The sheet lookup above is outside the try, so an out-of-range sheetNum throws rather
            // than returning false; only the column lookup and delete are guarded.
            try
            {
                // 获取选定列
                Excel.Range range = (Excel.Range)sheet.Columns[ColumnIndex, Type.Missing];
                // 删除整列
                range.EntireColumn.Delete(Type.Missing);

                // Columns to the right of the deleted one move left by one, so later numeric
                // column indexes on this sheet change after this returns.
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 在 Excel 指定表上删除一列
        /// </summary>
        /// <param name="sheetName">操作的Excel文件中的sheet表名.</param>
        /// <param name="ColumnIndex">指定删除第几列.</param>
        /// <returns>成功返回true,失败返回false.</returns>
        public bool DeleteColumn(string sheetName, int ColumnIndex)
        {
            // 获取表单编号，转用行列接口编号删除列
            return DeleteColumn(exb.Sheet.GetSheetNum(sheetName), ColumnIndex);
        }

        /// <summary>
        /// 在 Excel 指定表上删除一列
        /// </summary>
        /// <param name="sheetNum">操作的Excel文件中的sheet表号.</param>
        /// <param name="ColumnIndex">指定删除第几列.</param>
        /// <returns>成功返回true,失败返回false.</returns>
        public bool DeleteColumn(int sheetNum, string ColumnIndex)
        {
            // 定义工作表
            Excel.Worksheet sheet = (Excel.Worksheet)wb.Worksheets[sheetNum];
            // Same split as the other lettered overload: a bad column string yields false, while a
            // bad sheetNum throws before the try.
            try
            {
                // 获取选定列
                Excel.Range range = (Excel.Range)sheet.Columns[Cell.ABCToNum(ColumnIndex), Type.Missing];
                // 删除整列
                range.EntireColumn.Delete(Type.Missing);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 在 Excel 指定表上删除一列
        /// </summary>
        /// <param name="sheetName">操作的Excel文件中的sheet表名.</param>
        /// <param name="ColumnIndex">指定删除第几列.</param>
        /// <returns>成功返回true,失败返回false.</returns>
        public bool DeleteColumn(string sheetName, string ColumnIndex)
        {
            // 获取表单编号，转用行列接口编号删除列
            return DeleteColumn(exb.Sheet.GetSheetNum(sheetName), ColumnIndex);
        }
    }

    #endregion
}
