/*
 * Keeps a cached list of table names: TableNames calls GetTbName while the field is null and then
 * returns the field, and isTable searches the field.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;

namespace SuperExcel.MdbCore
{
    public class DBtab
    {
        private List<String> _tableNames;

        public List<string> TableNames
        {
            get
            {
                if (_tableNames == null)
                {
                    GetTbName();
                }
                return _tableNames;
            }
        }

        public bool isTable(string name)
        {
            bool res = false;
            // Reads the field rather than TableNames, so GetTbName is not called; if _tableNames
            // is null the foreach throws NullReferenceException.
            foreach (var tableName in _tableNames)
            {
                // String == is ordinal and case-sensitive, so "Sheet1" does not match "sheet1".
                if (tableName == name)
                {
                    res = true;
                    break;
                }
            }
            return res;
        }

        //方法--获取表名 
        public List<string> GetTbName()
        {
            // Returns the cached field as it is, null included.
            return _tableNames;
        }
    }
}
