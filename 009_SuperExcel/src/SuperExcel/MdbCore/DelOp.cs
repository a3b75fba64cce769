/*
 * Builds DELETE statements and runs them through the MdbOp given to the base, returning RunSQL's
 * result.
 */
using System.Linq;
using System.Reflection.Emit;

namespace SuperExcel.MdbCore
{
    public class DelOp:mdbExpBase
    {
        public DelOp(MdbOp aop):base(aop)
        {
        }
        public int Run(string tableName, string where)
        {
            string sql = string.Format("delete from {0} where {1}", tableName, where);
            return aop.RunSQL(sql);
        }

        public int DelAll(string tableName)
        {
            // With no where clause, every row of the table is deleted.
            string sql = string.Format("delete from {0} ", tableName);
            return aop.RunSQL(sql);
        }
    }
}
