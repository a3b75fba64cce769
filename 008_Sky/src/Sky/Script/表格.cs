/*
 * Wraps one NxOp workbook handle so script code can look up cells by sheet number or name, column
 * letters or number, and row, and can copy rectangular ranges. The constructor stores the handle
 * and builds a 工作表 over the same handle. Every indexer forwards to the matching 取单元格 overload, and
 * the text form "1-A1" is parsed, then passed to the sheet-number and column-letter overload. Each
 * lookup asks excel.cell.GetCell for a CellObj and wraps it in a new 单元格 bound to the same handle.
 * When nothing comes back, it throws ArgumentOutOfRangeException. The four 区域复制 overloads walk the
 * range cell by cell and report overall success as a bool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SuperExcel.ExcelCore;

namespace Sky.Script
{
    public class 表格
    {
        /// <summary>
        /// Built from the same NxOp passed to the constructor, so sheet operations and the cell
        /// lookups here act on one workbook.
        /// </summary>
        public 工作表 工作表;
        private NxOp excel;
        /// <summary>
        /// 轻松导出Xls表格
        /// </summary>
        public 表格(NxOp xls)
        {
            工作表 = new 工作表(xls);
            excel = xls;
        }

        /// <summary>
        /// 取单元格对象(实例:"1-A1")
        /// </summary>
        public 单元格 this[string 单元格名称]
        {
            get
            {
                return 取单元格(单元格名称);
            }
        }

        /// <summary>
        /// 取单元格对象
        /// </summary>
        public 单元格 this[string 工作表名称, string 单元格列名, int 单元格行号]
        {
            get
            {
                return 取单元格(工作表名称, 单元格列名, 单元格行号);
            }
        }

        /// <summary>
        /// 取单元格对象
        /// </summary>
        public 单元格 this[string 工作表名称, int 单元格列号, int 单元格行号]
        {
            get
            {
                return 取单元格(工作表名称, 单元格列号, 单元格行号);
            }
        }

        /// <summary>
        /// 取单元格对象
        /// </summary>
        public 单元格 this[int 工作表序号, string 单元格列名, int 单元格行号]
        {
            get
            {
                return 取单元格(工作表序号, 单元格列名, 单元格行号);
            }
        }

        /// <summary>
        /// 取单元格对象
        /// </summary>
        public 单元格 this[int 工作表序号, int 单元格列号, int 单元格行号]
        {
            get
            {
                return 取单元格(工作表序号, 单元格列号, 单元格行号);
            }
        }

        /// <summary>
        /// 文件路径
        /// </summary>
        public string 文件路径
        {
            get
            {
                return excel.savePath;
            }
        }

        /// <summary>
        /// 文件名
        /// </summary>
        public string 文件名
        {
            get
            {
                // Passes the stored save path to CoreSYS.OSEnvironment.GetDirName and returns
                // whatever that gives; excel.savePath is read again on each access, not cached.
                return CoreSYS.OSEnvironment.GetDirName(excel.savePath);
            }
        }


        /// <summary>
        /// 获取所有单元格
        /// </summary>
        public List<单元格> 全部单元格
        {
            get
            {
                // Each read queries the workbook again and wraps every returned CellObj in a new
                // 单元格, so two reads give two distinct lists whose wrappers share the same handle.
                // An empty workbook gives an empty list.
                List<CellObj> allcell = excel.cell.GetAllCell();
                List<单元格> cl = new List<单元格>();
                foreach (CellObj var in allcell)
                {
                    cl.Add(new 单元格(excel, var));
                }
                return cl;
            }
        }
        /// <summary>
        /// Always throws and never returns; the 单元格 return type only lets the parser write return
        /// sheetNotFind(...) on each failure path. The formatted text is the exception's single
        /// string argument.
        /// </summary>
        private 单元格 sheetNotFind(string 单元格位置)
        {
            string str = string.Format("{0} 该工作表不存在", 单元格位置);
            throw new ArgumentOutOfRangeException(str);
        }

        ///取单元格对象
        /// <summary>
        /// 取单元格对象
        /// </summary>
        /// <param name="单元格位置"> 单元格位置(实例:"1-A1"),没p命令序号默认为0</param>
        public 单元格 取单元格(string 单元格位置)
        {
            // Null and blank input are rejected before Split, which cannot be called on null; both
            // cases end in sheetNotFind.
            if (单元格位置 == null)
            {
                return sheetNotFind(单元格位置);
            }
            单元格位置 = 单元格位置.Trim();
            if (单元格位置 == "")
            {
                return sheetNotFind(单元格位置);
            }

            // Exactly one '-' is accepted, and the part before it must parse as an integer above
            // zero. So "0-A1", "A1" and "1-A-1" all fall through to the throw at the end.
            string[] list = 单元格位置.Split(new char[] { '-' });
            int rnum = 0;

            if (list.Length == 2 && int.TryParse(list[0], out rnum) && rnum > 0)
            {
                //分离列字母和行号
                bool isNum = false;
                string tempstr = "";
                string strnum = "";
                // Leading letters go into tempstr. The first non-letter sets isNum, after which
                // digits go into strnum, and the first non-digit ends the scan. Letters after the
                // digits are never read as column letters, so "1-A1B" reads as column A, row 1,
                // and trailing characters are ignored.
                for (int i = 0; i < list[1].Length; i++)
                {
                    if (CoreSYS.YZ.isABC(list[1][i]) && !isNum)
                    {
                        tempstr += list[1][i];
                        continue;
                    }

                    isNum = true;
                    if (!CoreSYS.YZ.CharIsNum(list[1][i]))
                    {
                        break;
                    }
                    strnum += list[1][i];
                }

                //转换数字到行
                if (isNum && strnum != "")
                {
                    // A digit run longer than an int can hold makes int.Parse throw
                    // OverflowException rather than ArgumentOutOfRangeException. Input with no
                    // digits, such as "1-AB" or "1-A!", leaves strnum empty and reaches the final
                    // throw.
                    int intCode = int.Parse(strnum);

                    //判断行合法

                    if (intCode > 0)
                    {

                        // Worked case: "1-b12" gives rnum 1, tempstr "b" upper-cased to "B", and
                        // intCode 12, so the call is 取单元格(1, "B", 12); row 0 is rejected just
                        // above. A part with no letters, such as "1-12", still reaches this call,
                        // with an empty column string.
                        return 取单元格(rnum, tempstr.ToUpper(), intCode);
                    }

                }

            }

            return sheetNotFind(单元格位置);
        }


        ///取单元格对象
        /// <summary>
        /// 取单元格对象 
        /// </summary>
        /// <param name="工作表名称"> 工作表名称(实例:"sheet1")</param>
        /// <param name="单元格列名">单元格列字母(实例:"A")</param>
        /// <param name="单元格行号">单元格行号(实例:1 )</param>
        public 单元格 取单元格(string 工作表名称, string 单元格列名, int 单元格行号)
        {
            //转换获取代码的格式
            SheetCellPar par = new SheetCellPar(工作表名称, 单元格列名, 单元格行号, 1, 1);
            //获取单元格
            CellObj co = (CellObj)excel.cell.GetCell(par, true, true);
            // GetCell is called with the same two true flags in every lookup here. A null result
            // becomes an ArgumentOutOfRangeException naming the sheet, column and row, so callers
            // never receive null.
            if (co == null)
            {
                throw new ArgumentOutOfRangeException(string.Format("{0},{1},{2} 取单元格失败", 工作表名称, 单元格列名, 单元格行号));
            }
            else
            {
                // The new wrapper gets the found CellObj together with the same NxOp handle this
                // object holds.
                return new 单元格(excel, co);
            }

        }


        /// <summary>
        /// 取单元格对象
        /// </summary>
        /// <param name="工作表名称"> 工作表名称(实例:"sheet1")</param>
        /// <param name="单元格列号">单元格列号(实例:1)</param>
        /// <param name="单元格行号">单元格行号(实例:1)</param>
        public 单元格 取单元格(string 工作表名称, int 单元格列号, int 单元格行号)
        {
            //转换获取代码的格式
            SheetCellPar par = new SheetCellPar(工作表名称, 单元格列号, 单元格行号, 1, 1);

            // Same lookup as the column-letter overload, but the column is a number, and a failure
            // reports the numeric column.
            CellObj co = excel.cell.GetCell(par, true, true);
            if (co == null)
            {
                throw new ArgumentOutOfRangeException(string.Format("{0},{1},{2} 取单元格失败", 工作表名称, 单元格列号, 单元格行号));
            }
            else
            {
                return new 单元格(excel, co);
            }
        }


        /// <summary>
        /// 取单元格对象
        /// </summary>
        /// <param name="工作表序号">工作表序号(实例: 0 )</param>
        /// <param name="单元格列名">单元格列名(实例: "A" ) </param>
        /// <param name="单元格行号">单元格行号(实例: 1 )</param>
        public 单元格 取单元格(int 工作表序号, string 单元格列名, int 单元格行号)
        {
            //转换获取代码的格式
            SheetCellPar par = new SheetCellPar(工作表序号, 单元格列名, 单元格行号, 1, 1);

            // This is where the text-form parser lands: the sheet is chosen by number and the
            // column by letters.
            CellObj co = (CellObj)excel.cell.GetCell(par, true, true);
            if (co == null)
            {
                throw new ArgumentOutOfRangeException(string.Format("{0},{1},{2} 取单元格失败", 工作表序号, 单元格列名, 单元格行号));
            }
            else
            {
                return new 单元格(excel, co);
            }
        }

        /// <summary>
        /// 取单元格对象
        /// </summary>
        /// <param name="工作表序号"> 工作表序号(实例: 0 )</param>
        /// <param name="单元格列号"> 单元格列号(实例: 1 )</param>
        /// <param name="单元格行号"> 单元格行号(实例: 1 )</param>

        public 单元格 取单元格(int 工作表序号, int 单元格列号, int 单元格行号)
        {
            //转换获取代的格式
            SheetCellPar par = new SheetCellPar(工作表序号, 单元格列号, 单元格行号, 1, 1);
            // Fully numeric lookup, reached through the [int, int, int] indexer.
            CellObj co = (CellObj)excel.cell.GetCell(par, true, true);
            if (co == null)
            {
                throw new ArgumentOutOfRangeException(string.Format("{0},{1},{2} 取单元格失败", 工作表序号, 单元格列号, 单元格行号));
            }
            else
            {
                return new 单元格(excel, co);
            }
        }


        /// <summary>
        /// 列号转字母
        /// </summary>
        public string 列号转字母(int 列号)
        {
            // The conversion is left to the library's Cell.NumToABC; no range check is done here.
            return SuperExcel.ExcelCore.Cell.NumToABC(列号);
        }


        /// <summary>
        /// 字母转列号
        /// </summary>
        public int 字母转列号(string 字母)
        {
            // The conversion is left to the library's Cell.ABCToNum; the letters are passed as
            // given, with no trimming or upper-casing.
            return SuperExcel.ExcelCore.Cell.ABCToNum(字母);
        }


        /// <summary>
        /// 区域单元格复制
        /// </summary>
        public bool 区域复制(int codeSheet, int codeColumn, int codeRow, int newSheet, int newColumn, int newRow, int ColumnNumber, int RowNumber,
                           bool 是否复制行高列宽 = true)
        {

            // Holds keys of source cells already handled, built from the sheet number and the x, y
            // of the CellObj that GetCell returned. If GetCell hands back a cell whose coordinates
            // were seen before, that cell is copied once only.
            List<string> ss = new List<string>();
            // Starts true and can only turn false. A missing source cell or a null result from
            // Copy clears it, but the loop still runs over the rest of the range.
            bool _bool = true;
            // The outer loop runs over columns and the inner over rows, so offset (i, j) maps
            // source (codeColumn+i, codeRow+j) to target (newColumn+i, newRow+j). Example: source
            // column 2, row 3, target column 10, row 1, size 2 by 3; at i=1, j=2, column 3 row 5
            // goes to column 11 row 3. Zero or negative counts skip the loops and return true.
            for (int i = 0; i < ColumnNumber; i++)
            {
                for (int j = 0; j < RowNumber; j++)
                {
                    SheetCellPar c = new SheetCellPar(codeSheet, codeColumn + i, codeRow + j, 1, 1);
                    SheetCellPar cc11 = new SheetCellPar(newSheet, newColumn + i, newRow + j, 1, 1);
                    CellObj cellObje = (CellObj)excel.cell.GetCell(c, true, true);


                    if (cellObje != null)
                    {

                        string cellName = string.Format("{0}-{1}-{2}", cellObje.par.SheetNum_, ((CellPar)cellObje.par).x, ((CellPar)cellObje.par).y);

                        if (ss.Where(t => t == cellName).Count() != 0)
                        {
                            continue;
                        }


                        // Both trailing flags take 是否复制行高列宽. A copy that returns null still
                        // records its key, so that cell is not tried again in this call.
                        CellObj cellObj = (CellObj)cellObje.Copy(cc11, false, 是否复制行高列宽, 是否复制行高列宽);
                        if (cellObj == null)
                        {

                            _bool = false;
                        }
                        ss.Add(cellName);


                    }
                    else
                    {
                        _bool = false;
                    }



                }

            }
            // True only if every position in the range yielded a source cell and each copy that
            // was tried returned a cell.
            return _bool;
        }

        /// <summary>
        /// 区域单元格复制
        /// </summary>
        public bool 区域复制(int codeSheet, string codeColumn, int codeRow, int newSheet, string newColumn, int newRow, int ColumnNumber, int RowNumber, bool 是否复制行高列宽 = true)
        {
            List<string> ss = new List<string>();
            bool _bool = true;
            int intColumn;
            // Same walk as the all-numeric overload, except both column letter strings are turned
            // into numbers with CellPar.ABCToNum before the offsets are added.
            for (int i = 0; i < ColumnNumber; i++)
            {
                for (int j = 0; j < RowNumber; j++)
                {
                    //转换获取代的格式

                    SheetCellPar c = new SheetCellPar(codeSheet, CellPar.ABCToNum(codeColumn) + i, codeRow + j, 1, 1);

                    // The target column letters are converted again on every pass, though the
                    // value never changes within the call.
                    intColumn = CellPar.ABCToNum(newColumn);

                    SheetCellPar cc11 = new SheetCellPar(newSheet, intColumn + i, newRow + j, 1, 1);

                    CellObj cellObje = (CellObj)excel.cell.GetCell(c, true, true);

                    if (cellObje != null)
                    {

                        string cellName = string.Format("{0}-{1}-{2}", cellObje.par.SheetNum_, ((CellPar)cellObje.par).x, ((CellPar)cellObje.par).y);

                        if (ss.Where(t => t == cellName).Count() != 0)
                        {
                            continue;
                        }

                        CellObj cellObj = (CellObj)cellObje.Copy(cc11, false, 是否复制行高列宽, 是否复制行高列宽);
                        if (cellObj == null)
                        {

                            _bool = false;
                        }
                        ss.Add(cellName);


                    }
                    else
                    {
                        _bool = false;
                    }



                }

            }

            return _bool;
        }

        /// <summary>
        /// 区域单元格复制
        /// </summary>
        public bool 区域复制(string codeSheet, int codeColumn, int codeRow, string newSheet, int newColumn, int newRow, int ColumnNumber, int RowNumber, bool 是否复制行高列宽 = true)
        {
            List<string> ss = new List<string>();
            bool _bool = true;
            for (int i = 0; i < ColumnNumber; i++)
            {
                for (int j = 0; j < RowNumber; j++)
                {
                    //转换获取代的格式

                    SheetCellPar c = new SheetCellPar(codeSheet, codeColumn + i, codeRow + j, 1, 1);

                    SheetCellPar cc11 = new SheetCellPar(newSheet, newColumn + i, newRow + j, 1, 1);

                    CellObj cellObje = (CellObj)excel.cell.GetCell(c, true, true);

                    if (cellObje != null)
                    {

                        // Because sheets are given by name here, the duplicate key uses the cell's
                        // sheetName instead of its sheet number.
                        string cellName = string.Format("{0}-{1}-{2}", cellObje.par.sheetName, ((CellPar)cellObje.par).x, ((CellPar)cellObje.par).y);

                        if (ss.Where(t => t == cellName).Count() != 0)
                        {
                            continue;
                        }

                        CellObj cellObj = (CellObj)cellObje.Copy(cc11, false, 是否复制行高列宽, 是否复制行高列宽);
                        if (cellObj == null)
                        {

                            _bool = false;
                        }
                        ss.Add(cellName);


                    }
                    else
                    {
                        _bool = false;
                    }



                }

            }
            return _bool;
        }

        /// <summary>
        /// 区域单元格复制
        /// </summary>
        public bool 区域复制(string codeSheet, string codeColumn, int codeRow, string newSheet, string newColumn, int newRow, int ColumnNumber, int RowNumber, bool 是否复制行高列宽 = true)
        {
            List<string> ss = new List<string>();
            bool _bool = true;
            // Sheet names plus column letters; both letter strings are converted inside the loop,
            // and the walk, key and result rules match the overloads above.
            for (int i = 0; i < ColumnNumber; i++)
            {
                for (int j = 0; j < RowNumber; j++)
                {
                    //转换获取代的格式

                    SheetCellPar c = new SheetCellPar(codeSheet, CellPar.ABCToNum(codeColumn) + i, codeRow + j, 1, 1);

                    int intColumn = CellPar.ABCToNum(newColumn);
                    SheetCellPar cc11 = new SheetCellPar(newSheet, intColumn + i, newRow + j, 1, 1);

                    CellObj cellObje = (CellObj)excel.cell.GetCell(c, true, true);

                    if (cellObje != null)
                    {

                        string cellName = string.Format("{0}-{1}-{2}", cellObje.par.sheetName, ((CellPar)cellObje.par).x, ((CellPar)cellObje.par).y);

                        if (ss.Where(t => t == cellName).Count() != 0)
                        {
                            continue;
                        }

                        CellObj cellObj = (CellObj)cellObje.Copy(cc11, false, 是否复制行高列宽, 是否复制行高列宽);
                        if (cellObj == null)
                        {

                            _bool = false;
                        }
                        ss.Add(cellName);


                    }
                    else
                    {
                        _bool = false;
                    }



                }

            }
            // As in the other overloads, positions skipped as duplicates leave the result
            // unchanged.
            return _bool;
        }
    }
}
