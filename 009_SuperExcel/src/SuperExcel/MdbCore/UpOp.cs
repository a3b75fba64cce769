/*
 * Builds UPDATE statements from a table, values and, in Run, a where text, and runs them through
 * the base's MdbOp, returning RunSQL's result.
 */
using System.Collections.Generic;
using System.Reflection.Emit;

namespace SuperExcel.MdbCore
{
    public class UpOp:mdbExpBase
    {
        public UpOp(MdbOp aop):base(aop)
        {
        }
        public int Run(string tableName, string where, params object[] vals)
        {
            List<string> l1 = new List<string>(), l2 = new List<string>();
            // CpuPar receives both lists by ref along with aop.Strutc and the values; List2ToText
            // turns the two lists into the set clause.
            AddOp.CpuPar(aop.Strutc,tableName,ref l1,ref l2,vals);

            string sql = string.Format("update {0} set {1} where {2}", tableName, AddOp.List2ToText(l1,l2), where);
            return aop.RunSQL(sql);
        }
        public int RunAll(string tableName, params object[] vals)
        {
            List<string> l1 = new List<string>(), l2 = new List<string>();
            AddOp.CpuPar(aop.Strutc,tableName, ref l1, ref l2, vals);

            // Without a where clause, every row is updated.
            string sql = string.Format("update {0} set {1} ", tableName, AddOp.List2ToText(l1, l2));
            return aop.RunSQL(sql);
        }
    }
}
