/*
 * Wraps the workbook held by the shared NxOp object with sheet-level operations: listing, finding,
 * creating, deleting, renaming and copying sheets, reading and setting row heights and column
 * widths, and inserting, removing and copying rows. Sheet numbers, rows and columns are 1-based
 * here and are turned into NPOI's 0-based indices just before each call. Name and number lookups
 * go through Sheets, which rebuilds its list from the workbook on each read, so they see sheets
 * added or removed just before. Several methods reach sheets through np.sheet and cell contents
 * through np.cell instead of this instance. The row helpers build on each other: InsertAndCopyNew
 * opens space with InsertRowX, then fills it with CopyRowNew, which copies cell by cell through
 * CellObj.
 */
using Sky.Script;
using System;
using System.Collections.Generic;
using System.Linq;
using NPOI;
using NPOI.XSSF.UserModel;
using NPOI.XSSF;
using NPOI.SS;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.HSSF;


namespace SuperExcel.NOPI.Excel 
{
    public partial class Sheet:NpBase
    {
        public Sheet(NxOp np)
            :base(np)
        {
        }
        /// <summary>
        /// 获取所有的子表
        /// </summary>
        public List<HSSFSheet> Sheets
        {
            // Each sheet is cast to HSSFSheet, so a sheet of any other type makes the cast throw
            // InvalidCastException; a new list is built on every read.
            get 
            {
                List<HSSFSheet> allSheets = new List<HSSFSheet>();
                for (int i = 0; i < SheetCout; i++)
                {
                    allSheets.Add((HSSFSheet)np.excel.GetSheetAt(i));
                }
                return allSheets;
            }
        }
        /// <summary>
        /// Names come in workbook order, so the name at list index i belongs to sheet number i + 1
        /// in GetSheet(int) and NameToNum.
        /// </summary>
        public List<String> SheetNames 
        {
            get
            {
                List<String> ls = new List<string>();
                foreach (HSSFSheet s in Sheets)
                {
                    ls.Add(s.SheetName);
                }
                return ls;
            }
        }
        /// <summary>
        /// 子表的个数
        /// </summary>
        public int SheetCout
        {
            get
            {
                return np.excel.NumberOfSheets;
            }
        }
        /// <summary>
        /// Takes a 1-based sheet number, so table 1 maps to index 0; zero, negative numbers and
        /// numbers past the count return null instead of throwing.
        /// </summary>
        public HSSFSheet GetSheet(int table)
        {
            if (table < 1 || table > Sheets.Count)
            {
                return null;
            }
            else
            {
                table--;
                return Sheets[table];
            }


        }
        /// <summary>
        /// Exact, case-sensitive name match; the first match wins, and null means no sheet has that
        /// name.
        /// </summary>
        public HSSFSheet GetSheet(String name)
        {
            HSSFSheet sh = null;
            foreach (HSSFSheet s in Sheets)
            {
                if (s.SheetName == name)
                {
                    sh = s;
                    break;
                }
            }
            return sh;
        }
        /// <summary>
        /// Returns the 1-based position of the first sheet with exactly that name, or 0 when none
        /// matches, so 0 is the not-found result. Each Sheets access inside the loop rebuilds the
        /// list.
        /// </summary>
        public int NameToNum(string name)
        {
            int i = 0;
            while (i < Sheets.Count)
            {
                if (Sheets[i].SheetName == name)
                {
                    break;
                }
                else
                {
                    i++;
                }
            }
            if (i < Sheets.Count)
            {
                return i + 1;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Returns an empty string when the number is out of range, because GetSheet(int) then
        /// gives null.
        /// </summary>
        public string NumToName(int num)
        {
            HSSFSheet sh = GetSheet(num);
            if (sh != null)
            {
                return sh.SheetName;
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Returns null and creates nothing when the name is already taken; otherwise the new sheet
        /// is fetched back by name through GetSheet(string) rather than taken from the creation
        /// call.
        /// </summary>
        public HSSFSheet CreateSheet(string name)
        {
            NameFilter sp = new NameFilter();
            sp.name = name;
            if (SheetNames.Where(sp.Matches).Count() == 0)
            {
                np.excel.CreateSheet(sp.name);
            }
            else
            {
                return null;
            }
            return GetSheet(sp.name);
        }
        /// <summary>
        /// Holds the target name so that Matches can serve as the Where predicate; the comparison
        /// is exact string equality.
        /// </summary>
        private sealed class NameFilter
        {
            public bool Matches(string t) 
            {
                return t == name;
            }
            public String name;
        }
        /// <summary>
        /// Returns false without touching the workbook when no sheet has that name; otherwise it
        /// removes the sheet at NameToNum minus 1, the 0-based index NPOI expects.
        /// </summary>
        public bool DelSheet(String name)
        {
            HSSFSheet sh = null;

            sh = GetSheet(name);
            if(sh!=null)
            {
                np.excel.RemoveSheetAt(NameToNum(name)-1);
            }
            else
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Converts the 1-based position from NameToNum into the 0-based index SetSheetName
        /// expects.
        /// </summary>
        public void RenName(string name, string newName)
        {
            np.excel.SetSheetName(NameToNum(name) - 1, newName);
        }
        /// <summary>
        /// Copies through NPOI's HSSFSheet.CopySheet, then returns the copy by looking up newName,
        /// so the result is null if no sheet has that name afterwards.
        /// </summary>
        public HSSFSheet CopySheet(string name, string newName)
        {
            HSSFSheet ss=GetSheet(name);
            ss.CopySheet(newName);
            return GetSheet(newName);
        }
        /// <summary>
        /// Success means only that a sheet named newName was found after the copy.
        /// </summary>
        public Boolean CopySheet2(string name, string newName)
        {
            HSSFSheet sheet = CopySheet(name,newName);
            if(sheet==null)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Row y is 1-based. A missing row object is created first, because a height can only be
        /// set on an existing row. An unknown sheet name is ignored, and the double height is
        /// narrowed to float points.
        /// </summary>
        public void SetRowHeight(String tabName, int y, double height)
        {
            HSSFSheet table;
            IRow row;
            table = np.sheet.GetSheet(tabName);
            if (table == null)
            {
                return;
            }
            row = table.GetRow(y - 1);
            if (row != null)
            {
                row.HeightInPoints = (float)height;
            }
            else
            {
                row = table.CreateRow(y - 1);
                row.HeightInPoints = (float)height;
            }
        }
        /// <summary>
        /// Same as the name overload, but the sheet is picked by 1-based number; an out-of-range
        /// number returns without changing anything.
        /// </summary>
        public void SetRowHeight(int sheetIndex, int y, double height)
        {
            HSSFSheet table;
            IRow row;
            table = (HSSFSheet)np.sheet.GetSheet(sheetIndex);
            if (table == null)
            {
                return;
            }
            row = table.GetRow(y - 1);
            if (row != null)
            {
                row.HeightInPoints = (float)height;
            }
            else
            {
                row = table.CreateRow(y - 1);
                row.HeightInPoints = (float)height;
            }
        }
        /// <summary>
        /// This returns -1 when the sheet is not found. Rows are 1-based; a row with no content yet
        /// has the sheet's default height.
        /// </summary>
        public double GetRowHeight(String tabName, int y)
        {
            HSSFSheet table;
            table = np.sheet.GetSheet(tabName);
            if (table != null)
            {
                IRow row = table.GetRow(y - 1);
                return row != null ? row.HeightInPoints : table.DefaultRowHeightInPoints;
            }
            else
            {
                return -1;
            }
        }
        /// <summary>
        /// Same as the name overload: -1 for an unknown sheet number, and the sheet default for a
        /// row without a row object.
        /// </summary>
        public double GetRowHeight(int sheetIndex, int y)
        {
            HSSFSheet table;
            table = (HSSFSheet)np.sheet.GetSheet(sheetIndex);
            if (table != null)
            {
                IRow row = table.GetRow(y - 1);
                return row != null ? row.HeightInPoints : table.DefaultRowHeightInPoints;
            }
            else
            {
                return -1;
            }
        }
        /// <summary>
        /// Stores width times par as an integer, with the fraction truncated. At the default par of
        /// 256 the width is in characters, since NPOI counts column width in 1/256 of a character:
        /// width 10.5 becomes 2688, and 10.3 becomes 2636. Column x is 1-based.
        /// </summary>
        public void SetColumnWidth(String tabName, int x, double width, int par = 256)
        {
            HSSFSheet table;
            table = np.sheet.GetSheet(tabName);
            if(table!=null)
            {
                table.SetColumnWidth(x - 1, (int)(width * par));
            }
        }
        /// <summary>
        /// The letter column from CellPar.ABCToNum is passed on and treated as a 1-based column
        /// number.
        /// </summary>
        public void SetColumnWidth(String tabName, String xABC, double width, int par = 256)
        {
            SetColumnWidth(tabName, CellPar.ABCToNum(xABC), width, par);
        }
        /// <summary>
        /// Here y is the 1-based column, despite its name.
        /// </summary>
        public void SetColumnWidth(int sheetIndex, int y, double width, int par = 256)
        {
            HSSFSheet table;
            table = np.sheet.GetSheet(sheetIndex);
            if(table!=null)
            {
                table.SetColumnWidth(y - 1, (int)(width * par));
            }
        }
        public void SetColumnWidth(int sheetIndex, String xABC, int width, int par = 256)
        {
            SetColumnWidth(sheetIndex, CellPar.ABCToNum(xABC), width, par);
        }
        /// <summary>
        /// Divides by a fixed 256, so the result equals the width that was set only when par was
        /// left at 256; -1 means no sheet was found.
        /// </summary>
        public double GetColumnWidth(String tabName, int x)
        {
            HSSFSheet table=(HSSFSheet)np.sheet.GetSheet(tabName);
            if (table != null)
            {
                return table.GetColumnWidth(x - 1) / 256.0;
            }
            return -1;
        }
        public double GetColumnWidth(int sheetIndex, int x)
        {
            HSSFSheet table = np.sheet.GetSheet(sheetIndex);
            if (table != null)
            {
                return table.GetColumnWidth(x - 1) / 256.0;
            }
            return -1;
        }
        /// <summary>
        /// Despite its name, columnX is a 1-based row. Every row from there to the last row moves
        /// down by num, leaving num empty rows that start at columnX: columnX 3 with num 2 frees
        /// rows 3 and 4. If that row lies past the last row, nothing below it needs to move and
        /// nothing happens.
        /// </summary>
        public void InsertRowX(int sheet, int columnX, int num = 1)
        {
            HSSFSheet tab;
            int a;
            tab = GetSheet(sheet);
            a = columnX - 1;
            if (a <= tab.LastRowNum)
            {
                tab.ShiftRows(a, tab.LastRowNum, num, true, true, true);
            }
        }
        /// <summary>
        /// Removes the row object at 1-based row columnX without moving the rows below it up, so
        /// the row is left blank, not closed.
        /// </summary>
        public void DeleteRowX(int sheet, int columnX)
        {
            HSSFSheet tab;
            int a;
            tab = GetSheet(sheet);
            a = columnX - 1;
            // A row with no content has no row object, so there is nothing to remove.
            IRow row = tab.GetRow(a);
            if (row != null)
            {
                tab.RemoveRow(row);
            }
        }
        /// <summary>
        /// Copies 0-based row codeY - 1 to toY - 1 with NPOI's CopyRow. If isSetRowHeight is set,
        /// it then carries over the source height through the name-based height methods, which take
        /// 1-based rows.
        /// </summary>
        public void CopyRow(int sheet, int codeY, int toY, bool isSetRowHeight = true)
        {
            HSSFSheet tab;
            double height;
            tab = GetSheet(sheet);
            tab.CopyRow(codeY - 1, toY - 1);
            if(isSetRowHeight)
            {
                height = GetRowHeight(tab.SheetName, codeY);
                SetRowHeight(tab.SheetName, toY, height);
            }
        }
        /// <summary>
        /// Copies the same source row codeY into Num consecutive rows starting at toY. The loop
        /// ends only through the break, so a Num of 0 or less copies nothing. Example: codeY 2, toY
        /// 5 and Num 3 fill rows 5, 6 and 7 from row 2.
        /// </summary>
        public void CopyRows(int sheet, int codeY, int toY, int Num, bool isSetRowHeight = true)
        {
            int s;
            for (s = 0; s >= 0; s++)
            {
                if (s >= Num)
                {
                    break;
                }
                CopyRow(sheet, codeY, toY + s, isSetRowHeight);
            }
        }
        /// <summary>
        /// 拷贝行
        /// </summary>
        /// <param name="sheet">子表位置</param>
        /// <param name="codeY">模板行</param>
        /// <param name="curY">粘贴行</param>
        public void CopyRowNew(int sheet, int codeY, int curY, int num = 1)
        {
            CopyRowNew(sheet, codeY, curY, num, null);
        }
        /// <summary>
        /// Repeats one template row codeY into num rows starting at curY, cell by cell. Each source
        /// cell is read into a CellObj, the list is filtered, and each object is copied to the same
        /// column in every target row. When isClsfun is given, it decides for each target cell the
        /// second flag passed to CellObj.Copy; without it, that flag stays false.
        /// </summary>
        public void CopyRowNew(int sheet, int codeY, int curY, int num, ifClear isClsfun)
        {
            HSSFSheet sh;

            IRow iow;

            List<CellObj> ls = null;

            int i;

            SheetCellPar ps;

            CellObj a;

            bool b;

            int h;
            SheetCellPar p;
            sh = (HSSFSheet)np.sheet.GetSheet(sheet);
            iow = sh.GetRow(codeY - 1);

            // Creating an empty template row lets the cell-range reads below run on a row object,
            // but it also adds that row to the sheet.
            if (iow == null)
            {
                iow = sh.CreateRow(codeY - 1);
            }
            ls = new List<CellObj>();
            // LastCellNum is one past the last cell, so the loop covers FirstCellNum to
            // LastCellNum - 1. Each index is turned into a 1-based column for SheetCellPar. A row
            // with no cells reports -1 for both, so the loop does not run.
            for (i = iow.FirstCellNum; i < iow.LastCellNum; i++)
            {

                ps = new SheetCellPar(sheet, i + 1, codeY, 1, 1);

                a = np.cell.GetCell(ps, true, false);

                ls.Add(a);
            }
            // Before copying, the list is passed through LinqExp.SysDis, with each object's
            // ToString as the key.
            ls = LinqExp.SysDis(ls, n1 => n1.ToString()).ToList();
            foreach (var o in ls)
            {
                b = false;
                // Targets rows curY to curY + num - 1 in the source cell's column. b is reset for
                // each source cell and changes only when a callback is supplied.
                for (h = 0; h >= 0; h++)
                {

                    if (h >= num)
                    {
                        break;
                    }
                    p = new SheetCellPar(sheet, o.par.x, curY + h, 1, 1);
                    if (isClsfun != null)
                    {
                        b = isClsfun(o,p);
                    }
                    o.Copy(p, b, true, true);
                }
            }
        }

        /// <summary>
        /// 复制行(num范围内)
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="codeY">代码行</param>
        /// <param name="curY">当前行</param>
        /// <param name="num">行数</param>
        public void CopyRowNew2(int sheet, int codeY, int curY, int num, ifClear isClsfun)
        {
            int i;

            // Unlike CopyRowNew, which repeats one row, this copies a block: row codeY + i goes to
            // curY + i. Example: codeY 2, curY 10 and num 3 copy rows 2, 3 and 4 to rows 10, 11
            // and 12.
            for (i = 0; i >= 0; i++)
            {
                if (i >= num)
                {
                    break;
                }
                else
                {
                    CopyRowNew(sheet, codeY + i, curY + i, 1, isClsfun);
                }
            }
        }
        /// <summary>
        /// 插入复制行
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="codeY">代码行</param>
        /// <param name="toY">目的行</param>
        /// <param name="num">个数</param>
        public void InsertRowX(int sheet, int codeY, int toY, int num,bool isClear)
        {
            int i;
            // Despite its name, this shifts no rows. It repeats CopyRow of the single row codeY
            // into num rows starting at toY, copying heights as well.
            for (i = 0; i >= 0; i++)
            {
                if (i >= num)
                {
                    break;
                }
                else
                {
                    CopyRow(sheet, codeY, toY + i, true);
                }
            }
        }
        /// <summary>
        /// 一直复制的行
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="codeY"></param>
        /// <param name="toY"></param>
        /// <param name="num"></param>
        public void InsertRowX2(int sheet, int codeY, int toY, int num)
        {
            int i;
            // Block form: row codeY + i is copied, with its height, to toY + i for num rows;
            // nothing is shifted.
            for (i = 0; i >= 0; i++)
            {
                if (i >= num)
                {
                    break;
                }
                else
                {
                    CopyRow(sheet, codeY + i, toY + i, true);
                }
            }
        }
        /// <summary>
        /// copy前插入
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="codeY"></param>
        /// <param name="curY"></param>
        /// <param name="num"></param>
        public void InsertAndCopyNew(int sheet, int codeY, int curY, int num = 1)
        {
            InsertAndCopyNew(sheet, codeY, curY, num, null);
        }
        /// <summary>
        /// copy前插入
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="codeY"></param>
        /// <param name="curY"></param>
        /// <param name="num"></param>
        public void InsertAndCopyNew(int sheet, int codeY, int curY, int num, ifClear isClsfun)
        {
            // Opening space first keeps the copies from overwriting the rows already at curY. The
            // template is read after the shift, so if codeY is at or below curY, its content has
            // already moved down by num: with codeY 5, curY 3 and num 2, the old row 5 is now row
            // 7.
            InsertRowX(sheet, curY,num);
            CopyRowNew(sheet, codeY, curY,num,isClsfun);
        }
        /// <summary>
        /// 插入隔行复制
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="codeY"></param>
        /// <param name="curY"></param>
        /// <param name="num"></param>
        public void InsertAndCopyNew2(int sheet, int codeY, int curY, int num, ifClear isClsfun)
        {
            // Opens num rows at curY, then fills them row for row from the num-row block that
            // starts at codeY. The same shift applies to a template at or below curY.
            InsertRowX(sheet, curY, num);
            CopyRowNew2(sheet, codeY, curY, num, isClsfun);
        }
    }
}
