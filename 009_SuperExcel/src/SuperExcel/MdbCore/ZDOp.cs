/*
 * Adds, drops and inspects columns of Access tables by building SQL text and running it through
 * the MdbOp held by the base class. Reads run "select * from [table]" through aop.sel.Run and look
 * only at the Columns of the returned DataTable. Writes build one "alter table … add/drop column"
 * statement. The public CreatZD overloads pass through a _CreatZD switch to one helper per type.
 * Every table and column name goes through QuoteName before it is formatted into SQL. Most methods
 * swallow exceptions and report failure as false, ZDType.失败, -1 or "". AllZdName has no try block,
 * so its exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using System.Data;
using ADOX;
using System.Windows.Forms;

namespace SuperExcel.MdbCore
{
    /// <summary>
    /// ZD类，通过该类对access中的字段属性进行操作
    /// </summary>
    public class ZDOp : mdbExpBase
    {
        /// <summary>
        /// Hands the MdbOp to the base class; the methods below reach it as aop.
        /// </summary>
        public ZDOp(MdbOp aop)
            : base(aop)
        {
        }

        /// <summary>
        /// 在表格中创建字段
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="zdName">字段名</param>
        /// <param name="zdType">字段类型</param>
        /// <returns>创建成功与否</returns>
        public bool CreatZD(string tableName, string zdName, ZDType zdType)
        {
            // Types that take a size get fixed defaults here: 小数型可设置小数位数 becomes Numeric(20,2) and
            // 文本 becomes text with no size given.
            return _CreatZD(tableName, zdName, zdType);
        }

        /// <summary>
        /// 在表格中创建可设置长度的字段，目前支持小数型（小数位数）和文本（长度）
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="zdName">字段名</param>
        /// <param name="zdType">字段类型</param>
        /// <param name="weiShu">小数位数或文本长度</param>
        /// <returns>创建成功与否</returns>
        public bool CreatZD(string tableName, string zdName, ZDType zdType, int weiShu)
        {
            // Only 小数型可设置小数位数 and 文本 use weiShu; any other type returns false without running a
            // statement, and does not fall back to the overload without a size.
            return _CreatZD(tableName, zdName, zdType, weiShu);
        }

        /// <summary>
        /// 获取数据字段类型，当数据字段的类型为货币时，返回小数型（与access中的小数型相对应）
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="zdName">字段名字</param>
        /// <returns>数据字段类型</returns>
        public ZDType GetZdType(string tableName, string zdName)
        {
            try
            {
                // The whole table is selected, but only the column schema of the result is used to
                // work out the type.
                string tableNameSQL = string.Format("select * from {0}", QuoteName(tableName));

                DataTable sqlTable = aop.sel.Run(tableNameSQL);
                if (sqlTable == null)
                    return ZDType.失败;

                // A name not found in the result makes the indexer give null, so reading DataType
                // throws and the catch returns 失败.
                Type dataType = sqlTable.Columns[zdName].DataType;
                string typeName = dataType.Name;

                // The match uses the lower-cased CLR type name. Both Int32 and Int64 map to 长整型.
                // Decimal maps to 小数型可设置小数位数, so a column created as 货币 (issued as decimal) reads
                // back as 小数型可设置小数位数, not 货币.
                switch (typeName.ToLower())
                {
                    case "string":
                        return ZDType.文本;
                    case "datetime":
                        return ZDType.日期;
                    case "decimal":
                        return ZDType.小数型可设置小数位数;
                    case "byte":
                        return ZDType.字节;
                    case "single":
                        return ZDType.单精度;
                    case "int64":
                    case "int32":
                        return ZDType.长整型;
                    case "int16":
                        return ZDType.整型;
                    case "double":
                        return ZDType.双精度;
                    // OLE object and binary columns read back as byte[].
                    case "byte[]":
                    case "object":
                        return ZDType.OLE对象;
                    // Any other CLR type, for example Boolean, ends here as 失败, just like a failed
                    // query.
                    default:
                        return ZDType.失败;
                }
            }
            catch
            {
                return ZDType.失败;
            }
        }

        /// <summary>
        /// 删除字段
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="zdName">字段名</param>
        /// <returns>删除成功与否</returns>
        public bool DelZD(string tableName, string zdName)
        {
            try
            {
                // Both the table and the column name are bracketed, so a name containing spaces
                // still forms a valid statement.
                string delZDex = string.Format("alter table {0} drop column {1}", QuoteName(tableName), QuoteName(zdName));
                aop.RunSQL(delZDex);
                // True only means no exception was thrown while running the statement.
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 查询表中全部的字段名
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <returns>表中全部的字段名</returns>
        public List<string> AllZdName(string tableName)
        {
            // There is no try block here, so a failing query or a bad name throws to the caller
            // instead of returning null.
            string tableNameSQL = string.Format("select * from {0}", QuoteName(tableName));

            DataTable dtable = aop.sel.Run(tableNameSQL);
            // Null means the query gave no table. A table with no rows still yields its full list
            // of column names.
            if (dtable == null)
                return null;

            List<string> lists = new List<string>();
            // Names are returned in the column order of the select result, which is the order
            // ZdNameToIndex and IndexToZdName count in.
            for (int i = 0; i < dtable.Columns.Count; i++)
                lists.Add(dtable.Columns[i].ToString());

            return lists;
        }

        /// <summary>
        /// 根据字段名查询其所在表中的位置，序号为从1开始排序的字段中的位置
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="zdName">字段名</param>
        /// <returns>序号</returns>
        public int ZdNameToIndex(string tableName, string zdName)
        {
            try
            {
                string tableNameSQL = string.Format("select * from {0}", QuoteName(tableName));

                DataTable sqlTable = aop.sel.Run(tableNameSQL);

                // -1 is the sentinel for a missing table, a missing column or any exception.
                int index = -1;

                if (sqlTable == null)
                    return index;
                else
                {
                    for (int i = 0; i < sqlTable.Columns.Count; i++)
                    {
                        // The comparison is exact and case-sensitive, and the first match wins.
                        if (sqlTable.Columns[i].ToString() == zdName)
                        {
                            // Positions are 1-based. For columns [ID, Name, Age], "Name" is found
                            // at i = 1, so the result is 2.
                            index = i + 1;
                            break;
                        }
                    }

                    return index;
                }
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// 根据序号查询字段名，序号为从1开始排序的字段中的位置
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="index">序号</param>
        /// <returns>字段名</returns>
        public string IndexToZdName(string tableName, int index)
        {
            try
            {
                string tableNameSQL = string.Format("select * from {0}", QuoteName(tableName));

                string zdName;
                DataTable sqlTable = aop.sel.Run(tableNameSQL);

                // A missing table gives an empty string rather than null.
                if (sqlTable == null)
                    zdName = "";
                else
                {
                    // The index is shifted to 0-based. Index 2 reads Columns[1], while 0 or a
                    // value above the column count throws, and the catch returns "".
                    zdName = sqlTable.Columns[index - 1].ToString();
                }

                return zdName;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// 将表名或字段名用方括号括起来
        /// </summary>
        private static string QuoteName(string name)
        {
            // Null and empty names come back unchanged, so they reach the SQL text as they are.
            if (string.IsNullOrEmpty(name))
                return name;
            // A name that starts with '[' and whose first ']' is its last character counts as
            // already quoted. "[Sheet1]" is kept, but "[a]b]" fails the test because its first ']'
            // is at position 2.
            if (name.Length > 1 && name[0] == '[' && name.IndexOf(']') == name.Length - 1)
                return name;
            // Each ']' is doubled before wrapping, so "a]b" becomes "[a]]b]" and the bracket
            // cannot end the identifier early.
            return "[" + name.Replace("]", "]]") + "]";
        }

        #region 新建字段各类型函数
        /// <summary>
        /// Maps each ZDType to the helper that issues its column definition. The outer try is a
        /// second guard, since each helper already catches its own exceptions.
        /// </summary>
        private bool _CreatZD(string a, string b, ZDType c)
        {
            try
            {
                switch (c)
                {
                    case ZDType.文本:
                        return _CreatZD_WB(a, b);
                    case ZDType.二进制:
                        return _CreatZD_EJZ(a, b);
                    case ZDType.字节:
                        return _CreatZD_ZJ(a, b);
                    case ZDType.整型:
                        return _CreatZD_ZX(a, b);
                    case ZDType.长整型:
                        return _CreatZD_CZX(a, b);
                    case ZDType.单精度:
                        return _CreatZD_DJD(a, b);
                    case ZDType.双精度:
                        return _CreatZD_SJD(a, b);
                    case ZDType.小数型可设置小数位数:
                        return _CreatZD_NHY(a, b);
                    case ZDType.日期:
                        return _CreatZD_RQ(a, b);
                    case ZDType.货币:
                        return _CreatZD_HB(a, b);
                    case ZDType.备注:
                        return _CreatZD_BZ(a, b);
                    case ZDType.OLE对象:
                        return _CreatZD_OLE(a, b);
                    case ZDType.自动编号:
                        return _CreatZD_AUT(a, b);
                    // 失败 and any value without a case land here and return false.
                    default:
                        return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// This dispatch covers only the two types that take a size or scale.
        /// </summary>
        private bool _CreatZD(string a, string b, ZDType c, int weiShu)
        {
            try
            {
                switch (c)
                {
                    case ZDType.小数型可设置小数位数:
                        return _CreatZD_NHY(a, b, weiShu);
                    case ZDType.文本:
                        return _CreatZD_WB(a, b, weiShu);
                    default:
                        return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 文本
        /// </summary>
        private bool _CreatZD_WB(string a, string b)
        {
            try
            {
                // Plain text with no length clause, so Access picks the size.
                string newZDEx = string.Format("alter table {0} add column {1} text", QuoteName(a), QuoteName(b));
                RunSQL(newZDEx);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 文本，设置长度
        /// </summary>
        private bool _CreatZD_WB(string a, string b, int length)
        {
            try
            {
                // The length goes in as written; weiShu 50 produces "text(50)".
                string newZDEx = string.Format("alter table {0} add column {1} text({2})", QuoteName(a), QuoteName(b), length);
                RunSQL(newZDEx);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 备注
        /// </summary>
        private bool _CreatZD_BZ(string a, string b)
        {
            try
            {
                // memo is the long-text column type, as opposed to sized text.
                string newZDEx = string.Format("alter table {0} add column {1} memo", QuoteName(a), QuoteName(b));
                RunSQL(newZDEx);
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// 字节
        /// </summary>
        private bool _CreatZD_ZJ(string a, string b)
        {
            try
            {
                string newZDEx = string.Format("alter table {0} add column {1} byte", QuoteName(a), QuoteName(b));
                RunSQL(newZDEx);
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// 二进制
        /// </summary>
        private bool _CreatZD_EJZ(string a, string b)
        {
            try
            {
                // Binary column. GetZdType reports a byte[] column as OLE对象, so this type does not
                // round-trip.
                string newZDEx = string.Format("alter table {0} add column {1} binary", QuoteName(a), QuoteName(b));
                RunSQL(newZDEx);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 整型
        /// </summary>
        private bool _CreatZD_ZX(string a, string b)
        {
            try
            {
                // smallint is the statement used for 整型, which GetZdType reads back from Int16.
                string newZDEx = string.Format("alter table {0} add column {1} smallint", QuoteName(a), QuoteName(b));
                RunSQL(newZDEx);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 长整型
        /// </summary>
        private bool _CreatZD_CZX(string a, string b)
        {
            try
            {
                // long is the statement used for 长整型.
                string newZDEx = string.Format("alter table {0} add column {1} long", QuoteName(a), QuoteName(b));
                RunSQL(newZDEx);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 单精度
        /// </summary>
        private bool _CreatZD_DJD(string a, string b)
        {
            try
            {
                string newZDEx = string.Format("alter table {0} add column {1} single", QuoteName(a), QuoteName(b));
                RunSQL(newZDEx);
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// 双精度
        /// </summary>
        private bool _CreatZD_SJD(string a, string b)
        {
            try
            {
                string newZDEx = string.Format("alter table {0} add column {1} double", QuoteName(a), QuoteName(b));
                RunSQL(newZDEx);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 小数型可设置小数位数
        /// </summary>
        private bool _CreatZD_NHY(string a, string b)
        {
            try
            {
                // A precision of 20 is fixed here, and only the scale changes between the two
                // overloads.
                int weiShu = 2;   //类型为小数型时，默认为2位小数
                string newZDEx = string.Format("alter table {0} add column {1} Numeric(20,{2})", QuoteName(a), QuoteName(b), weiShu);
                RunSQL(newZDEx);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 小数型可设置小数位数，设置小数位数
        /// </summary>
        private bool _CreatZD_NHY(string a, string b, int weiShu)
        {
            try
            {
                // weiShu is the scale, so weiShu 4 produces "Numeric(20,4)", four digits after the
                // point within 20 total.
                string newZDEx = string.Format("alter table {0} add column {1} Numeric(20,{2})", QuoteName(a), QuoteName(b), weiShu);
                RunSQL(newZDEx);
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// 日期
        /// </summary>
        private bool _CreatZD_RQ(string a, string b)
        {
            try
            {
                // datetime reads back as DateTime, which GetZdType maps to 日期.
                string newZDEx = string.Format("alter table {0} add column {1} datetime", QuoteName(a), QuoteName(b));
                RunSQL(newZDEx);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 货币，在access中的小数
        /// </summary>
        private bool _CreatZD_HB(string a, string b)
        {
            try
            {
                // The 货币 request is issued as decimal with no precision or scale given.
                string newZDEx = string.Format("alter table {0} add column {1} decimal", QuoteName(a), QuoteName(b));
                RunSQL(newZDEx);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// OLE对象
        /// </summary>
        private bool _CreatZD_OLE(string a, string b)
        {
            try
            {
                // OLE object column. GetZdType maps its byte[] or object CLR type back to OLE对象.
                string newZDEx = string.Format("alter table {0} add column {1} OLeObject", QuoteName(a), QuoteName(b));
                RunSQL(newZDEx);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 自动编号
        /// </summary>
        private bool _CreatZD_AUT(string a, string b)
        {
            try
            {
                // autoincrement makes Access fill in this column's values itself.
                string newZDEx = string.Format("alter table {0} add column {1} autoincrement", QuoteName(a), QuoteName(b));
                RunSQL(newZDEx);
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion
    }
}
