/*
 * Base for helpers that share one MdbOp; Com and Con are read from it on every access, so they
 * follow whatever connection OpenMdb last created.
 */
namespace SuperExcel.MdbCore
{
    using System.Data.OleDb;

    public class mdbExpBase
    {
        public MdbOp aop;

        public mdbExpBase(MdbOp aop)
        {
            this.aop = aop;
        }

        public System.Data.OleDb.OleDbCommand Com
        {
            get
            {
                return this.aop.Com;
            }
        }

        public System.Data.OleDb.OleDbConnection Con
        {
            get
            {
                return this.aop.Con;
            }
        }

        /// <summary>
        /// SQL errors surface as MdbOp.RunSQL's ArgumentException.
        /// </summary>
        public int RunSQL(string sql)
        {
            return this.aop.RunSQL(sql);
        }
    }
}
