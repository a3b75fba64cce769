/*
 * Sends table-listing and table-existence queries to the mdb or xls backend according to
 * eng.datType, so callers need not know which source is open.
 */
using System.Collections.Generic;
using Sky.Script;
namespace SuperExcel.MdbCore   //数据引擎
{
    public class EngTable
    {
        public DatEngine eng;
        public List<string> GetTbName()
        {
            if (eng.datType == DatType.mdb) return eng.mdb.tab.GetTbName();
            if (eng.datType == DatType.xls) return eng.xls.GetTableNames();
            return null;
        }
        /// <summary>
        /// For xls the single name is wrapped in an array. Any datType other than mdb or xls yields
        /// false here, and null from the two list members.
        /// </summary>
        public bool isTable(string name)
        { 
            if (eng.datType == DatType.mdb) return eng.mdb.tab.isTable(name);
            if (eng.datType == DatType.xls) return eng.xls.IsWorkNameCon(new string[] { name });
            return false;
        }
        public List<string> TableNames {
            get
            {
                if (eng.datType == DatType.mdb) return eng.mdb.tab.TableNames;
                if (eng.datType == DatType.xls) return eng.xls.GetTableNames();
                return null;
            }
        }

 
    }
}
