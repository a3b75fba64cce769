/*
 * Reads a worksheet laid out sideways into a DataTable through an NxOp handle: field names run
 * down one column and each column to its right holds one record. Open creates or reuses the handle
 * for path, and every table method reads through e, so Open must succeed first. GetTable builds
 * the columns from GetTableZD, gets the matching rows from GetTableYH, then calls GetRowValue once
 * per data column until a column comes back fully empty. Cell text is cleaned on the way: outer
 * spaces trimmed, full-width digits made ASCII and a leading apostrophe dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Data;


namespace Sky.Script
{
    /// <summary>
    /// Spreadsheet source for DBbase in which fields are rows and records are columns.
    /// </summary>
    [Serializable]
    public class ExcelPar : DBbase
    {
        public string path;
        /// <summary>
        /// Column number whose cells hold the field names; record data starts one column to its
        /// right.
        /// </summary>
        public int 字段所在列;//<列号
        public NxOp e;
        public override bool Open()
        {
            // A handle already opened on the same path is reused without reopening the file.
            if (e != null && e.file == path)
            {
                return true;
            }
            if (e == null)
            {
                e = new NxOp();
            }
            if (File.Exists(path))
            {
                bool opened = e.Open(path);
                if (!opened)
                {
                    SetError("打开失败");
                }
                return opened;
            }
            SetError("不存在该路径");
            return false;
        }

        public override bool IsOpen()
        {
            // Only the handle's isOen flag is checked; the path is not compared.
            if (e != null && e.isOen) return true;
            return false;
        }
        public override bool Close()
        {
            // Releases nothing; the handle in e stays in place.
            return true;
        }

        /// <summary>
        /// 检查  是否包含全部名称
        /// </summary>
        /// <param name="names"></param>
        /// <returns></returns>
        public bool IsWorkNameCon(params string[] names)
        {
            List<string> li = GetTableNames();
            // Every given name must be a sheet name; with no names the result is true.
            foreach (var name in names)
            {
                string v = name;
                if (li.Where(t => t == v).Count() == 0)
                {
                    return false;
                }
            }
            return true;
        }

        #region 表
        public override List<string> GetTableNames()
        {
            return e.sheet.SheetNames;
        }
        public override List<string> GetTableZD(string table)
        {
            List<string> zds = new List<string>();//<字段名列表
            int t1 = e.sheet.NameToNum(table);
            // NameToNum returns 0 for a sheet it cannot find, which gives an empty list.
            if (t1 == 0) return zds;
            int y = 1;
            while (true)
            {
                var c = e.cell.GetCell(new SheetCellPar(t1, y, 字段所在列, 1, 1), true, false);
                if (c == null || c.Value.Trim() == "")
                {
                    break;
                }
                zds.Add(c.Value);
                // Steps down by the cell's Xrange rather than by one, so with Xrange 2 at row 1
                // the next read is row 3.
                y += c.par.Xrange;
            }
            return zds;
        }
        public List<string> GetTableZD_中括号(string table)
        {
            List<string> zds = GetTableZD(table);//<字段名列表
            for (int i = 0; i < zds.Count; i++)
            {
                // Example: field Name becomes [Name].
                zds[i] = "[" + zds[i] + "]";
            }
            return zds;
        }
        /// <summary>
        /// 获取表字段对应的行号
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        List<int> GetTableYH(string table)
        {
            List<int> yhs = new List<int>();//<字段名列表
            int t1 = e.sheet.NameToNum(table);
            if (t1 == 0) return yhs;
            int y = 1;
            while (true)
            {
                // Walks the same rows with the same Xrange steps as GetTableZD, so entry i is the
                // row of field i.
                var c = e.cell.GetCell(new SheetCellPar(t1, y, 字段所在列, 1, 1), true, true);
                if (c.Value.Trim() == "")
                {
                    break;
                }
                yhs.Add(y);
                y += c.par.Xrange;
            }
            return yhs;
        }
        public static string Trim空格(string str)
        {
            string LeftTrim(string str1)
            {
                string t1 = "";
                bool isEnd = false;
                for (int i = 0; i < str.Length; i++)
                {
                    // Skips leading ASCII spaces and char 12288, the ideographic space, until the
                    // first other character.
                    if ((str[i] == ' ' || str[i] == 12288) && !isEnd) continue;
                    else
                    {
                        isEnd = true;
                    }
                    if (isEnd)
                        t1 += str[i];
                }
                return t1;

            }
            string RightTrim(string astr)
            {
                string t1 = "";
                bool b = false;
                int len = astr.Length;
                for (int i = len - 1; i >= 0; i--)
                {
                    var c = astr[i];
                    if ((astr[i] == ' ' || astr[i] == 12288) && !b) continue;
                    else
                    {
                        b = true;
                    }
                    if (b)
                        t1 = c + t1;
                }
                return t1;

            }
            str = LeftTrim(str);
            str = RightTrim(str);
            return str;
        }
        /// <summary>
        /// 读取一列中各字段对应的值
        /// </summary>
        /// <param name="col">列号</param>
        /// <param name="yhs">字段所在的行号</param>
        /// <param name="sheet">表序号</param>
        /// <param name="isAllEmpty">是否全部为空</param>
        /// <returns>值</returns>
        List<string> GetRowValue(int col, List<int> yhs, int sheet, out bool isAllEmpty)
        {
            List<string> ts = new List<string>();
            isAllEmpty = true;
            for (int i = 0; i < yhs.Count; i++)
            {
                // The row comes from the field list and the column from col, so one call reads one
                // record.
                var cellV = e.cell.GetCell(new SheetCellPar(sheet, yhs[i], col, 1, 1), true, false);
                if (cellV == null)
                {
                    ts.Add("");
                    continue;
                }
                var text = cellV.Value;
                text = Trim空格(text);
                //全角转半角
                text = 数字全角转半角(text);
                // Runs after trimming, so " '０１" becomes "01".
                if (text.Length > 0 && text[0] == '\'')//文本标识清除
                {
                    text = text.Substring(1, text.Length - 1);
                }
                // isAllEmpty stays true only if every field's cleaned text is empty, which
                // GetTable uses to stop.
                if (text != "")
                {
                    ts.Add(text);
                    isAllEmpty = false;
                }
                else
                {
                    ts.Add("");
                }
            }
            return ts;
        }
        //全角转半角
        public static string 数字全角转半角(string input)
        {
            string[] Str_SBC = new string[] { "１", "２", "３", "４", "５", "６", "７", "８", "９", "０" },
                Str_DBC = new string[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "0" };
            for (int i = 0; i < Str_SBC.Length; i++)
            {
                input = input.Replace(Str_SBC[i], Str_DBC[i]);
            }
            return input;
        }
        public override DataTable GetTable(string tabName)
        {
            int sheet = e.sheet.NameToNum(tabName);
            DataTable dt = new DataTable();
            var fieldNames = GetTableZD(tabName);
            List<string> ns = new List<string>();
            if (fieldNames.Count == 0)
            {
                return dt;
            }
            for (int i = 0; i < fieldNames.Count; i++)
            {
                string curName = fieldNames[i];
                int j = 0;
                while (true)
                {
                    // Duplicate names get the first free numeric suffix: A, A, A become A, A1, A2,
                    // and A, A1, A become A, A1, A2.
                    if (j != 0) curName = fieldNames[i] + j;
                    if (ns.Where(t => t == curName).Count() == 0)
                    {
                        ns.Add(curName);
                        break;
                    }
                    j++;
                }
            }
            fieldNames = ns;
            for (int i = 0; i < fieldNames.Count; i++)
            {
                dt.Columns.Add(new System.Data.DataColumn(fieldNames[i]));
            }
            int fi = 字段所在列 + 1;//第1开始
            var yhs = GetTableYH(tabName);
            // With no field rows the table keeps its columns but gets no rows.
            if (yhs.Count == 0) return dt;
            while (true)
            {
                bool empty;
                List<string> r = GetRowValue(fi, yhs, sheet, out empty);//从字段所在列的下一列开始读取数据
                // The first column with no value in any field row ends the table; gaps before it
                // are not skipped.
                if (empty) return dt;
                // Each record holds one value per field row, in the order of the columns added
                // above.
                dt.Rows.Add(r.ToArray());
                fi++;
            }
        }
        #endregion

    }
}
