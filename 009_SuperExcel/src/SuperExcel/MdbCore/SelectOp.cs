/*
 * Runs queries through the Com command and Con connection inherited from mdbExpBase, setting both
 * before each execution. RunOne returns a single scalar and rethrows any failure as an
 * ArgumentException. Run fills a DataTable and returns null on failure, so callers must check for
 * null. The table-name overloads build their SELECT text and delegate to Run.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;

namespace SuperExcel.MdbCore
{
    public class SelectOp : mdbExpBase
    {
        public SelectOp(MdbOp aop) : base(aop)
        {
        }
        /// <summary>
        /// The unboxing cast throws unless the scalar is a boxed int, for example when the result
        /// is null or DBNull.
        /// </summary>
        public int RunCout(string sql)
        {
            return (int)RunOne(sql);
        }
        public object RunOne(string sql)
        {
            try
            {
                Com.CommandText = sql;
                Com.Connection = Con;
                object dobj = Com.ExecuteScalar();
                return dobj;
            }
            catch (Exception ex)
            {
                throw new ArgumentException("运行数据库时出错！", ex.Message);
            }
        }
        public DataTable Run(string sql)
        {
            try
            {
                DataTable dt = new DataTable();
                Com.CommandText = sql;
                Com.Connection = Con;
                OleDbDataAdapter oda = new OleDbDataAdapter(Com);
                oda.Fill(dt);
                return dt;
            }
            catch (Exception )
            {
                return null;
            }
        }
        /// <summary>
        /// The where text is inserted as given, after a literal "where", so it must not be empty.
        /// </summary>
        public DataTable Run(string tabName, string where)
        {
            string sql = String.Format("select * from {0} where {1}", tabName, where);
            return Run(sql);
        }
        public DataTable GetTable(string tabName)
        {
            string sql = string.Format("select * from {0}" ,tabName);
            return Run(sql);
        }

    }
}
