/*
 * Loads a table from the mdb or xls backend chosen by eng.datType, then appends ".1" to each
 * column whose name equals one of seven fixed key names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Sky.Script;
namespace SuperExcel.MdbCore   //数据引擎
{
    public class EngSel
    {
        public DatEngine eng;
        public DataTable GetTable(string tabName)
        {
            DataTable tab = null;
            if (eng.datType == DatType.mdb) tab = eng.mdb.sel.GetTable(tabName);
            if (eng.datType == DatType.xls) tab = eng.xls.GetTable(tabName);
            List<string>Names=new List<string>();
            Names.Add("编号");Names.Add("序号");Names.Add("代号");Names.Add("名称");Names.Add("备注");Names.Add("摘要");Names.Add("日期");
            List<string> ColNames = Names;
            int i=0;
            while (i < tab.Columns.Count) {
                List<string> temList = ColNames;
                // Only exact matches count: a column named 名称 becomes 名称.1, while 名称2 is left
                // alone. The key list has no duplicates, so a match always counts as 1.
                if (temList.Where(t => t == tab.Columns[i].ColumnName).Count() == 1) {
                    tab.Columns[i].ColumnName += ".1";
                }
                i++;
            }
            return tab;
        }
    }
}
