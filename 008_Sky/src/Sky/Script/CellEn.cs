using CSScriptLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using SuperExcel.ExcelCore;

namespace Sky.Script
{
    /// <summary>
    /// excel操作类
    /// </summary>
    public class CellEn
    {
        private NxOp _op;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="xls"></param>
        public CellEn(NxOp xls)
        {
            // xls is stored without a null check. Every method goes through _op.cell, so a null
            // here fails on the first call, not at construction.
            this._op = xls;
        }

        /// <summary>
        /// 赋值指定行与列的单元格值
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列码</param>
        /// <param name="Row">行数</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        public bool Write(int sheet, string Column, int Row, object value)
        {
            // Every single-cell operation uses a 1 by 1 span, so only the cell at Column and Row
            // is addressed. A null result from GetCell is reported as false rather than thrown.
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = (CellObj)this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            // A null value is written as an empty string, so passing null clears the text instead
            // of handing null to SetValue.
            a.SetValue(value ?? "");
            return true;
        }
        /// <summary>
        /// 赋值指定行与列的单元格值
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列数</param>
        /// <param name="Row">行数</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        public bool Write(int sheet, int Column, int Row, object value)
        {
            // Numeric-column overload. It writes the same way, with null turned into an empty
            // string.
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = (CellObj)this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            a.SetValue(value ?? "");
            return true;
        }
        /// <summary>
        /// 赋值指定行与列的单元格值
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列码</param>
        /// <param name="Row">行数</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        public bool Write(string sheet, string Column, int Row, object value)
        {
            // String-sheet overload. The sheet is picked by name instead of by number.
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            a.SetValue(value ?? "");
            return true;
        }
        /// <summary>
        /// 赋值指定行与列的单元格值
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列数</param>
        /// <param name="Row">行数</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        public bool Write(string sheet, int Column, int Row, object value)
        {
            // String-sheet, numeric-column overload. Null becomes an empty string here as well.
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            a.SetValue(value ?? "");
            return true;
        }

        /// <summary>
        /// 读取指定值
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列码</param>
        /// <param name="Row">行数</param>
        /// <returns></returns>
        public string Read(int sheet, string Column, int Row)
        {
            // Returns null when the cell cannot be found, so a null result is not the same as an
            // empty cell.
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = (CellObj)this._op.cell.GetCell(p, true, true);
            if (a == null) return null;
            return (string)a.Value;
        }
        /// <summary>
        /// 读取指定值
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列数</param>
        /// <param name="Row">行数</param>
        /// <returns></returns>
        public string Read(int sheet, int Column, int Row)
        {
            // Numeric-column read. A missing cell gives null, as in the other overloads.
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = (CellObj)this._op.cell.GetCell(p, true, true);
            if (a == null) return null;
            return (string)a.Value;
        }
        /// <summary>
        /// 读取指定值
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列码</param>
        /// <param name="Row">行数</param>
        /// <returns></returns>
        public string Read(string sheet, string Column, int Row)
        {
            // String-sheet read. The value is cast to string the same way.
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = this._op.cell.GetCell(p, true, true);
            if (a == null) return null;
            return (string)a.Value;
        }
        /// <summary>
        /// 读取指定值
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列数</param>
        /// <param name="Row">行数</param>
        /// <returns></returns>
        public string Read(string sheet, int Column, int Row)
        {
            // String-sheet, numeric-column read. This is the only overload that returns Value
            // without an explicit cast.
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = this._op.cell.GetCell(p, true, true);
            if (a == null) return null;
            return a.Value;
        }


        /// <summary>
        /// 复杂替换格式，指定行和列，替换指定单元格中的富文本，指定富文本代值，自定义富文本设置
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列码</param>
        /// <param name="Row">行数</param>
        /// <param name="codeValue">代值</param>
        /// <param name="newValue">新值</param>
        /// <returns></returns>
        public bool Replace(int sheet, string Column, int Row, object codeValue, object newValue)
        {
            // Null placeholders and null replacements become empty strings, so ToString below
            // never runs on null.
            if (codeValue == null) codeValue = "";
            if (newValue == null) newValue = "";
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = (CellObj)this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            // The third argument is always an empty string in every Replace overload, so all of
            // them give the same rich-text result.
            a.ReplaceRich(codeValue.ToString(), newValue.ToString(), "");
            return true;
        }
        /// <summary>
        /// 复杂替换格式，指定行和列，替换指定单元格中的富文本，指定富文本代值，自定义富文本设置
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列数</param>
        /// <param name="Row">行数</param>
        /// <param name="codeValue">代值</param>
        /// <param name="newValue">新值</param>
        /// <returns></returns>
        public bool Replace(int sheet, int Column, int Row, object codeValue, object newValue)
        {
            // Same null handling as the letter-column overload.
            if (codeValue == null) codeValue = "";
            if (newValue == null) newValue = "";
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = (CellObj)this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            a.ReplaceRich(codeValue.ToString(), newValue.ToString(), "");
            return true;
        }
        /// <summary>
        /// 复杂替换格式，指定行和列，替换指定单元格中的富文本，指定富文本代值，自定义富文本设置
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列码</param>
        /// <param name="Row">行数</param>
        /// <param name="codeValue">代值</param>
        /// <param name="newValue">新值</param>
        /// <returns></returns>
        public bool Replace(string sheet, string Column, int Row, object codeValue, object newValue)
        {
            // String-sheet overload. Nulls are turned into empty strings before the lookup.
            if (codeValue == null) codeValue = "";
            if (newValue == null) newValue = "";
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            a.ReplaceRich(codeValue.ToString(), newValue.ToString(), "");
            return true;
        }
        /// <summary>
        /// 复杂替换格式，指定行和列，替换指定单元格中的富文本，指定富文本代值，自定义富文本设置
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列数</param>
        /// <param name="Row">行数</param>
        /// <param name="codeValue">代值</param>
        /// <param name="newValue">新值</param>
        /// <returns></returns>
        public bool Replace(string sheet, int Column, int Row, object codeValue, object newValue)
        {
            // String-sheet, numeric-column overload. Nulls are turned into empty strings before
            // the lookup.
            if (codeValue == null) codeValue = "";
            if (newValue == null) newValue = "";
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            a.ReplaceRich(codeValue.ToString(), newValue.ToString(), "");
            return true;
        }

        /// <summary>
        /// 合并指定单元格区域
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列码</param>
        /// <param name="Row">行数</param>
        /// <param name="ColumnMergerNumber">合并X轴单元格个数</param>
        /// <param name="RowMergerNumber">合并Y轴单元格个数</param>
        /// <returns></returns>
        public int Merger(int sheet, string Column, int Row, int ColumnMergerNumber, int RowMergerNumber)
        {
            // The counts go straight in as the span of the area, counted from Column and Row.
            // MergerCell's int result is returned unchanged, with no lookup or check here.
            var p = new SheetCellPar(sheet, Column, Row, ColumnMergerNumber, RowMergerNumber);
            return this._op.cell.MergerCell(p);
        }
        /// <summary>
        /// 合并指定单元格区域
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列数</param>
        /// <param name="Row">行数</param>
        /// <param name="ColumnMergerNumber">合并X轴单元格个数</param>
        /// <param name="RowMergerNumber">合并Y轴单元格个数</param>
        /// <returns></returns>
        public int Merger(int sheet, int Column, int Row, int ColumnMergerNumber, int RowMergerNumber)
        {
            // Numeric-column merge. The span and the return value are passed through as they are.
            var p = new SheetCellPar(sheet, Column, Row, ColumnMergerNumber, RowMergerNumber);
            return this._op.cell.MergerCell(p);
        }
        /// <summary>
        /// 合并指定单元格区域
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列码</param>
        /// <param name="Row">行数</param>
        /// <param name="ColumnMergerNumber">合并X轴单元格个数</param>
        /// <param name="RowMergerNumber">合并Y轴单元格个数</param>
        /// <returns></returns>
        public int Merger(string sheet, string Column, int Row, int ColumnMergerNumber, int RowMergerNumber)
        {
            // String-sheet merge. The span and the return value are passed through as they are.
            var p = new SheetCellPar(sheet, Column, Row, ColumnMergerNumber, RowMergerNumber);
            return this._op.cell.MergerCell(p);
        }
        /// <summary>
        /// 合并指定单元格区域
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列数</param>
        /// <param name="Row">行数</param>
        /// <param name="ColumnMergerNumber">合并X轴单元格个数</param>
        /// <param name="RowMergerNumber">合并Y轴单元格个数</param>
        /// <returns></returns>
        public int Merger(string sheet, int Column, int Row, int ColumnMergerNumber, int RowMergerNumber)
        {
            // String-sheet, numeric-column merge. The span and the return value are passed through
            // as they are.
            var p = new SheetCellPar(sheet, Column, Row, ColumnMergerNumber, RowMergerNumber);
            return this._op.cell.MergerCell(p);
        }
        /// <summary>
        /// 取消合并指定单元格区域
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列码</param>
        /// <param name="Row">行数</param>
        /// <returns></returns>
        public bool CancelMerger(int sheet, string Column, int Row)
        {
            // Only the 1 by 1 span at Column and Row is passed. The bool that comes back is
            // whatever CanMergerCell returns for that span.
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            return this._op.cell.CanMergerCell(p);
        }
        /// <summary>
        /// 取消合并指定单元格区域
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列数</param>
        /// <param name="Row">行数</param>
        /// <returns></returns>
        public bool CancelMerger(int sheet, int Column, int Row)
        {
            // Numeric-column form. It passes the same 1 by 1 span.
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            return this._op.cell.CanMergerCell(p);
        }
        /// <summary>
        /// 取消合并指定单元格区域
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列码</param>
        /// <param name="Row">行数</param>
        /// <returns></returns>
        public bool CancelMerger(string sheet, string Column, int Row)
        {
            // String-sheet form. It passes the same 1 by 1 span.
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            return this._op.cell.CanMergerCell(p);
        }
        /// <summary>
        /// 取消合并指定单元格区域
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列数</param>
        /// <param name="Row">行数</param>
        /// <returns></returns>
        public bool CancelMerger(string sheet, int Column, int Row)
        {
            // String-sheet, numeric-column form. It passes the same 1 by 1 span.
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            return this._op.cell.CanMergerCell(p);
        }


        /// <summary>
        /// 指定行和列复制
        /// </summary>
        /// <param name="codeSheet">源工作簿序号</param>
        /// <param name="codeColumn">源列数</param>
        /// <param name="codeRow">源行数</param>
        /// <param name="newSheet">目的工作簿序号</param>
        /// <param name="newColumn">目的列数</param>
        /// <param name="newRow">目的行数</param>
        /// <returns></returns>
        public bool Copy(int codeSheet, int codeColumn, int codeRow, int newSheet, int newColumn, int newRow)
        {
            // Only the source cell is checked. The result of Copy is not looked at, so true means
            // the source was found, not that the copy worked. This differs from Copys, which
            // treats a null Copy result as failure.
            var p = new SheetCellPar(codeSheet, codeColumn, codeRow, 1, 1);
            var a = (CellObj)this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            var p2 = new SheetCellPar(newSheet, newColumn, newRow, 1, 1);
            a.Copy(p2, false, true, true);
            return true;
        }
        /// <summary>
        /// 指定行和列复制
        /// </summary>
        /// <param name="codeSheet">源工作簿序号</param>
        /// <param name="codeColumn">源列码</param>
        /// <param name="codeRow">源行数</param>
        /// <param name="newSheet">目的工作簿序号</param>
        /// <param name="newColumn">目的列码</param>
        /// <param name="newRow">目的行数</param>
        /// <returns></returns>
        public bool Copy(int codeSheet, string codeColumn, int codeRow, int newSheet, string newColumn, int newRow)
        {
            // Letter-column form of the single copy. It returns false only when the source cell is
            // not found.
            var p = new SheetCellPar(codeSheet, codeColumn, codeRow, 1, 1);
            var a = (CellObj)this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            var p2 = new SheetCellPar(newSheet, newColumn, newRow, 1, 1);
            a.Copy(p2, false, true, true);
            return true;
        }
        /// <summary>
        /// 指定行和列复制
        /// </summary>
        /// <param name="codeSheet">源工作簿序号</param>
        /// <param name="codeColumn">源列数</param>
        /// <param name="codeRow">源行数</param>
        /// <param name="newSheet">目的工作簿序号</param>
        /// <param name="newColumn">目的列数</param>
        /// <param name="newRow">目的行数</param>
        /// <returns></returns>
        public bool Copy(string codeSheet, int codeColumn, int codeRow, string newSheet, int newColumn, int newRow)
        {
            // String-sheet form of the single copy. It uses the same Copy flags as every other
            // copy here, so all overloads behave alike.
            var p = new SheetCellPar(codeSheet, codeColumn, codeRow, 1, 1);
            var a = this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            var p2 = new SheetCellPar(newSheet, newColumn, newRow, 1, 1);
            a.Copy(p2, false, true, true);
            return true;
        }
        /// <summary>
        /// 指定行和列复制
        /// </summary>
        /// <param name="codeSheet">源工作簿序号</param>
        /// <param name="codeColumn">源列码</param>
        /// <param name="codeRow">源行数</param>
        /// <param name="newSheet">目的工作簿序号</param>
        /// <param name="newColumn">目的列码</param>
        /// <param name="newRow">目的行数</param>
        /// <returns></returns>
        public bool Copy(string codeSheet, string codeColumn, int codeRow, string newSheet, string newColumn, int newRow)
        {
            // String-sheet, letter-column form of the single copy.
            var p = new SheetCellPar(codeSheet, codeColumn, codeRow, 1, 1);
            var a = this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            var p2 = new SheetCellPar(newSheet, newColumn, newRow, 1, 1);
            a.Copy(p2, false, true, true);
            return true;
        }


        /// <summary>
        /// 指定行和列范围批量复制
        /// </summary>
        /// <param name="codeSheet">源工作簿序号</param>
        /// <param name="codeColumn">源列数</param>
        /// <param name="codeRow">源行数</param>
        /// <param name="newSheet">目的工作簿序号</param>
        /// <param name="newColumn">目的列数</param>
        /// <param name="newRow">目的行数</param>
        /// <param name="ColumnNumber">列的个数</param>
        /// <param name="RowNumber">行的个数</param>
        /// <returns></returns>
        public bool Copys(int codeSheet, int codeColumn, int codeRow, int newSheet, int newColumn, int newRow, int ColumnNumber, int RowNumber)
        {
            // Copies a ColumnNumber by RowNumber block, walking column by column and, inside each
            // column, row by row. If either count is zero or negative, nothing is copied and true
            // is returned. b becomes false when a source cell is not found or its Copy returns
            // null, but the loop still goes on, so false can mean the block was partly copied. e
            // holds a key for each source cell already copied.
            var b = true; var e = new List<string>();
            for (int i = 0; i < ColumnNumber; i++)
            {
                for (int j = 0; j < RowNumber; j++)
                {
                    var p = new SheetCellPar(codeSheet, codeColumn + i, codeRow + j, 1, 1);
                    var a = (CellObj)this._op.cell.GetCell(p, true, true);
                    if (a == null) { b = false; continue; }
                    var p2 = new SheetCellPar(newSheet, newColumn + i, newRow + j, 1, 1);
                    // The key is built from the cell GetCell returned, not from the position asked
                    // for. If GetCell hands back the same cell for more than one position in the
                    // block, that cell is copied only once, to the first target position reached
                    // in loop order. This overload keys on SheetNum_.
                    var cellName = string.Format("{0}_{1}_{2}", a.par.SheetNum_, ((CellPar)a.par).x, ((CellPar)a.par).y);
                    // Repeated source cells are skipped before Copy runs, so they neither copy
                    // twice nor change b.
                    if (e.Where(t => t == cellName).Count() != 0) continue;
                    var b2 = a.Copy(p2, false, true, true);
                    if (b2 == null) b = false;
                    // The key is added even when Copy returned null, so a failed cell is not tried
                    // again later in the same block.
                    e.Add(cellName);
                }
            }
            return b;
        }
        /// <summary>
        /// 指定行和列范围批量复制
        /// </summary>
        /// <param name="codeSheet">源工作簿序号</param>
        /// <param name="codeColumn">源列码</param>
        /// <param name="codeRow">源行数</param>
        /// <param name="newSheet">目的工作簿序号</param>
        /// <param name="newColumn">目的列码</param>
        /// <param name="newRow">目的行数</param>
        /// <param name="ColumnNumber">列的个数</param>
        /// <param name="RowNumber">行的个数</param>
        /// <returns></returns>
        public bool Copys(int codeSheet, string codeColumn, int codeRow, int newSheet, string newColumn, int newRow, int ColumnNumber, int RowNumber)
        {
            // Same walk as the numeric overload. The letter columns are turned into numbers first,
            // so the block can be offset by whole columns.
            var b = true; var e = new List<string>();
            for (int i = 0; i < ColumnNumber; i++)
            {
                for (int j = 0; j < RowNumber; j++)
                {
                    // i is added after ABCToNum has run. For example, with i = 2 the source is two
                    // columns to the right of codeColumn's converted number. The letters
                    // themselves are never stepped.
                    var p = new SheetCellPar(codeSheet, CellPar.ABCToNum(codeColumn) + i, codeRow + j, 1, 1);
                    // The target is worked out before the source cell is looked up. It is built
                    // even when the lookup then fails.
                    var p2 = new SheetCellPar(newSheet, CellPar.ABCToNum(newColumn) + i, newRow + j, 1, 1);
                    var a = (CellObj)this._op.cell.GetCell(p, true, true);
                    if (a == null) { b = false; continue; }
                    // Keyed on SheetNum_, so cells from the same sheet number match across
                    // iterations.
                    var cellName = string.Format("{0}_{1}_{2}", a.par.SheetNum_, ((CellPar)a.par).x, ((CellPar)a.par).y);
                    if (e.Where(t => t == cellName).Count() != 0) continue;
                    var b2 = a.Copy(p2, false, true, true);
                    if (b2 == null) b = false;
                    e.Add(cellName);
                }
            }
            return b;
        }
        /// <summary>
        /// 指定行和列范围批量复制
        /// </summary>
        /// <param name="codeSheet">源工作簿序号</param>
        /// <param name="codeColumn">源列数</param>
        /// <param name="codeRow">源行数</param>
        /// <param name="newSheet">目的工作簿序号</param>
        /// <param name="newColumn">目的列数</param>
        /// <param name="newRow">目的行数</param>
        /// <param name="ColumnNumber">列的个数</param>
        /// <param name="RowNumber">行的个数</param>
        /// <returns></returns>
        public bool Copys(string codeSheet, int codeColumn, int codeRow, string newSheet, int newColumn, int newRow, int ColumnNumber, int RowNumber)
        {
            // String-sheet variant of the block copy. It has the same rules for zero counts,
            // missing cells and partial copies.
            var b = true; var e = new List<string>();
            for (int i = 0; i < ColumnNumber; i++)
            {
                for (int j = 0; j < RowNumber; j++)
                {
                    var p = new SheetCellPar(codeSheet, codeColumn + i, codeRow + j, 1, 1);
                    var p2 = new SheetCellPar(newSheet, newColumn + i, newRow + j, 1, 1);
                    var a = (CellObj)this._op.cell.GetCell(p, true, true);
                    if (a == null) { b = false; continue; }
                    // This overload keys on sheetName instead of SheetNum_. Keys only need to
                    // match within this one call, which always uses one source sheet.
                    var cellName = string.Format("{0}_{1}_{2}", a.par.sheetName, ((CellPar)a.par).x, ((CellPar)a.par).y);
                    if (e.Where(t => t == cellName).Count() != 0) continue;
                    var b2 = a.Copy(p2, false, true, true);
                    if (b2 == null) b = false;
                    e.Add(cellName);
                }
            }
            return b;
        }
        /// <summary>
        /// 指定行和列范围批量复制
        /// </summary>
        /// <param name="codeSheet">源工作簿序号</param>
        /// <param name="codeColumn">源列码</param>
        /// <param name="codeRow">源行数</param>
        /// <param name="newSheet">目的工作簿序号</param>
        /// <param name="newColumn">目的列码</param>
        /// <param name="newRow">目的行数</param>
        /// <param name="ColumnNumber">列的个数</param>
        /// <param name="RowNumber">行的个数</param>
        /// <returns></returns>
        public bool Copys(string codeSheet, string codeColumn, int codeRow, string newSheet, string newColumn, int newRow, int ColumnNumber, int RowNumber)
        {
            // String-sheet, letter-column variant. The letters are converted once per cell, and i
            // and j are added to the numbers.
            var b = true; var e = new List<string>();
            for (int i = 0; i < ColumnNumber; i++)
            {
                for (int j = 0; j < RowNumber; j++)
                {
                    var p = new SheetCellPar(codeSheet, CellPar.ABCToNum(codeColumn) + i, codeRow + j, 1, 1);
                    var p2 = new SheetCellPar(newSheet, CellPar.ABCToNum(newColumn) + i, newRow + j, 1, 1);
                    var a = (CellObj)this._op.cell.GetCell(p, true, true);
                    if (a == null) { b = false; continue; }
                    // Keyed on sheetName, the same as the other string-sheet overload.
                    var cellName = string.Format("{0}_{1}_{2}", a.par.sheetName, ((CellPar)a.par).x, ((CellPar)a.par).y);
                    if (e.Where(t => t == cellName).Count() != 0) continue;
                    var b2 = a.Copy(p2, false, true, true);
                    if (b2 == null) b = false;
                    e.Add(cellName);
                }
            }
            return b;
        }


        /// <summary>
        /// 适应高度
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列数</param>
        /// <param name="Row">行数</param>
        /// <param name="Offset">偏移高度</param>
        /// <param name="isForcibly">强制刷新</param>
        /// <returns></returns>
        public bool AutoHeight(int sheet, int Column, int Row, double Offset = 0, bool isForcibly = false)
        {
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = (CellObj)this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            // Offset and isForcibly are passed through unchanged. False only means the cell was
            // not found.
            a.SetAutoHeight(Offset, isForcibly);
            return true;
        }
        /// <summary>
        /// 适应高度
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列码</param>
        /// <param name="Row">行数</param>
        /// <param name="Offset">偏移高度</param>
        /// <param name="isForcibly">强制刷新</param>
        /// <returns></returns>
        public bool AutoHeight(int sheet, string Column, int Row, double Offset = 0, bool isForcibly = false)
        {
            // Letter-column form. It has the same defaults: zero offset and no forcing.
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = (CellObj)this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            a.SetAutoHeight(Offset, isForcibly);
            return true;
        }
        /// <summary>
        /// 适应高度
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列数</param>
        /// <param name="Row">行数</param>
        /// <param name="Offset">偏移高度</param>
        /// <param name="isForcibly">强制刷新</param>
        /// <returns></returns>
        public bool AutoHeight(string sheet, int Column, int Row, double Offset = 0, bool isForcibly = false)
        {
            // String-sheet form. It passes its arguments through unchanged.
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            a.SetAutoHeight(Offset, isForcibly);
            return true;
        }
        /// <summary>
        /// 适应高度
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列码</param>
        /// <param name="Row">行数</param>
        /// <param name="Offset">偏移高度</param>
        /// <param name="isForcibly">强制刷新</param>
        /// <returns></returns>
        public bool AutoHeight(string sheet, string Column, int Row, double Offset = 0, bool isForcibly = false)
        {
            // String-sheet, letter-column form. It passes its arguments through unchanged.
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            a.SetAutoHeight(Offset, isForcibly);
            return true;
        }


        /// <summary>
        /// 适应宽度
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列数</param>
        /// <param name="Row">行数</param>
        /// <param name="Offset">偏移宽度</param>
        /// <param name="isForcibly">强制刷新</param>
        /// <returns></returns>
        public bool AutoWidth(int sheet, int Column, int Row, double Offset = 0, bool isForcibly = false)
        {
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = (CellObj)this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            // Offset and isForcibly are passed through unchanged. False only means the cell was
            // not found.
            a.SetAutoWidth(Offset, isForcibly);
            return true;
        }
        /// <summary>
        /// 适应宽度
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列码</param>
        /// <param name="Row">行数</param>
        /// <param name="Offset">偏移宽度</param>
        /// <param name="isForcibly">强制刷新</param>
        /// <returns></returns>
        public bool AutoWidth(int sheet, string Column, int Row, double Offset = 0, bool isForcibly = false)
        {
            // Letter-column form. It has the same defaults: zero offset and no forcing.
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = (CellObj)this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            a.SetAutoWidth(Offset, isForcibly);
            return true;
        }
        /// <summary>
        /// 适应宽度
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列数</param>
        /// <param name="Row">行数</param>
        /// <param name="Offset">偏移宽度</param>
        /// <param name="isForcibly">强制刷新</param>
        /// <returns></returns>
        public bool AutoWidth(string sheet, int Column, int Row, double Offset = 0, bool isForcibly = false)
        {
            // String-sheet form. It passes its arguments through unchanged.
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            a.SetAutoWidth(Offset, isForcibly);
            return true;
        }
        /// <summary>
        /// 适应宽度
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列码</param>
        /// <param name="Row">行数</param>
        /// <param name="Offset">偏移宽度</param>
        /// <param name="isForcibly">强制刷新</param>
        /// <returns></returns>
        public bool AutoWidth(string sheet, string Column, int Row, double Offset = 0, bool isForcibly = false)
        {
            // String-sheet, letter-column form. It passes its arguments through unchanged.
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = (CellObj)this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            a.SetAutoWidth(Offset, isForcibly);
            return true;
        }


        /// <summary>
        /// 指定单元格添加图片
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列数</param>
        /// <param name="Row">行数</param>
        /// <param name="file">图片路径</param>
        /// <returns></returns>
        public bool Image(int sheet, int Column, int Row, string file)
        {
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = (CellObj)this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            // Every Image overload passes the same four zeros, so pictures from a file and from a
            // Bitmap are placed the same way. The file path is not checked here.
            a.SetValueImage(file, 0, 0, 0, 0);
            return true;
        }
        /// <summary>
        /// 指定单元格添加图片
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列码</param>
        /// <param name="Row">行数</param>
        /// <param name="file">图片路径</param>
        /// <returns></returns>
        public bool Image(int sheet, string Column, int Row, string file)
        {
            // Letter-column form of adding a picture from a file.
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            a.SetValueImage(file, 0, 0, 0, 0);
            return true;
        }
        /// <summary>
        /// 指定单元格添加图片
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列码</param>
        /// <param name="Row">行数</param>
        /// <param name="file">图片路径</param>
        /// <returns></returns>
        public bool Image(string sheet, string Column, int Row, string file)
        {
            // String-sheet, letter-column form of adding a picture from a file.
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            a.SetValueImage(file, 0, 0, 0, 0);
            return true;
        }
        /// <summary>
        /// 指定单元格添加图片
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列数</param>
        /// <param name="Row">行数</param>
        /// <param name="file">图片路径</param>
        /// <returns></returns>
        public bool Image(string sheet, int Column, int Row, string file)
        {
            // String-sheet, numeric-column form of adding a picture from a file.
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            a.SetValueImage(file, 0, 0, 0, 0);
            return true;
        }

        /// <summary>
        /// 指定单元格添加图片
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列数</param>
        /// <param name="Row">行数</param>
        /// <param name="bitmap">图片</param>
        /// <returns></returns>
        public bool Image(int sheet, int Column, int Row, System.Drawing.Bitmap bitmap)
        {
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = (CellObj)this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            // The Bitmap is handed to the cell as it is. It is not disposed here.
            a.SetValueImage(bitmap, 0, 0, 0, 0);
            return true;
        }
        /// <summary>
        /// 指定单元格添加图片
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列码</param>
        /// <param name="Row">行数</param>
        /// <param name="bitmap">图片</param>
        /// <returns></returns>
        public bool Image(int sheet, string Column, int Row, System.Drawing.Bitmap bitmap)
        {
            // Letter-column form of adding a picture from a Bitmap.
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            a.SetValueImage(bitmap, 0, 0, 0, 0);
            return true;
        }
        /// <summary>
        /// 指定单元格添加图片
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列码</param>
        /// <param name="Row">行数</param>
        /// <param name="bitmap">图片</param>
        /// <returns></returns>
        public bool Image(string sheet, string Column, int Row, System.Drawing.Bitmap bitmap)
        {
            // String-sheet, letter-column form of adding a picture from a Bitmap.
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            a.SetValueImage(bitmap, 0, 0, 0, 0);
            return true;
        }
        /// <summary>
        /// 指定单元格添加图片
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列数</param>
        /// <param name="Row">行数</param>
        /// <param name="bitmap">图片</param>
        /// <returns></returns>
        public bool Image(string sheet, int Column, int Row, System.Drawing.Bitmap bitmap)
        {
            // String-sheet, numeric-column form of adding a picture from a Bitmap.
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            a.SetValueImage(bitmap, 0, 0, 0, 0);
            return true;
        }


        /// <summary>
        /// 指定单元格添加二维码
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列数</param>
        /// <param name="Row">行数</param>
        /// <param name="txt">二维码内容</param>
        /// <returns></returns>
        public bool QRcode(int sheet, int Column, int Row, string txt)
        {
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = (CellObj)this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            // The code image is made by the cell itself and then placed with the same four zeros
            // as Image. Every QRcode overload passes 512, so the images match across overloads.
            a.SetValueImage((System.Drawing.Bitmap)a.CreateQuickMark(txt, 512), 0, 0, 0, 0);
            return true;
        }
        /// <summary>
        /// 指定单元格添加二维码
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列码</param>
        /// <param name="Row">行数</param>
        /// <param name="txt">二维码内容</param>
        /// <returns></returns>
        public bool QRcode(int sheet, string Column, int Row, string txt)
        {
            // Letter-column form. It uses the same 512 and the same placement.
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            a.SetValueImage((System.Drawing.Bitmap)a.CreateQuickMark(txt, 512), 0, 0, 0, 0);
            return true;
        }
        /// <summary>
        /// 指定单元格添加二维码
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列数</param>
        /// <param name="Row">行数</param>
        /// <param name="txt">二维码内容</param>
        /// <returns></returns>
        public bool QRcode(string sheet, int Column, int Row, string txt)
        {
            // String-sheet form. It passes CreateQuickMark's result without the Bitmap cast that
            // the other overloads use.
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = (CellObj)this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            a.SetValueImage(a.CreateQuickMark(txt, 512), 0, 0, 0, 0);
            return true;
        }
        /// <summary>
        /// 指定单元格添加二维码
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列码</param>
        /// <param name="Row">行数</param>
        /// <param name="txt">二维码内容</param>
        /// <returns></returns>
        public bool QRcode(string sheet, string Column, int Row, string txt)
        {
            // String-sheet, letter-column form. It uses the same 512 and the same placement.
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            a.SetValueImage((System.Drawing.Bitmap)a.CreateQuickMark(txt, 512), 0, 0, 0, 0);
            return true;
        }


        /// <summary>
        /// 指定单元格添加条形码
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列数</param>
        /// <param name="Row">行数</param>
        /// <param name="txt">条形码内容</param>
        /// <returns></returns>
        public bool BarCode(int sheet, int Column, int Row, string txt)
        {
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = (CellObj)this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            // Barcode counterpart of QRcode. It also passes 512 in every overload, and the image
            // is made by the cell.
            a.SetValueImage(a.CreateBarCode(txt, 512), 0, 0, 0, 0);
            return true;
        }
        /// <summary>
        /// 指定单元格添加条形码
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列码</param>
        /// <param name="Row">行数</param>
        /// <param name="txt">条形码内容</param>
        /// <returns></returns>
        public bool BarCode(int sheet, string Column, int Row, string txt)
        {
            // Letter-column form. It casts the result to Bitmap before placing it.
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            a.SetValueImage((System.Drawing.Bitmap)a.CreateBarCode(txt, 512), 0, 0, 0, 0);
            return true;
        }
        /// <summary>
        /// 指定单元格添加条形码
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列数</param>
        /// <param name="Row">行数</param>
        /// <param name="txt">条形码内容</param>
        /// <returns></returns>
        public bool BarCode(string sheet, int Column, int Row, string txt)
        {
            // String-sheet form. It uses the same 512 and the same placement.
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            a.SetValueImage((System.Drawing.Bitmap)a.CreateBarCode(txt, 512), 0, 0, 0, 0);
            return true;
        }
        /// <summary>
        /// 指定单元格添加条形码
        /// </summary>
        /// <param name="sheet">工作簿序号</param>
        /// <param name="Column">列码</param>
        /// <param name="Row">行数</param>
        /// <param name="txt">条形码内容</param>
        /// <returns></returns>
        public bool BarCode(string sheet, string Column, int Row, string txt)
        {
            // String-sheet, letter-column form. It uses the same 512 and the same placement.
            var p = new SheetCellPar(sheet, Column, Row, 1, 1);
            var a = this._op.cell.GetCell(p, true, true);
            if (a == null) return false;
            a.SetValueImage((System.Drawing.Bitmap)a.CreateBarCode(txt, 512), 0, 0, 0, 0);
            return true;
        }

        /// <summary>
        /// 数字转换字母
        /// </summary>
        /// <param name="number">数字</param>
        /// <returns></returns>
        public string NumberToABC(int number) { return SuperExcel.ExcelCore.Cell.NumToABC(number); }
        /// <summary>
        /// 字母转换数字
        /// </summary>
        /// <param name="ABC">字母</param>
        /// <returns></returns>
        public int ABCToNumber(string ABC) { return SuperExcel.ExcelCore.Cell.ABCToNum(ABC); }
    }
}
