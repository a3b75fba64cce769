/*
 * Builds a select-all query text for the named table and returns a new DataTable.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace SuperExcel.MdbCore
{
    public class DBsel
    {
        public DataTable GetTable(String tabName)
        {
            String sql = string.Format("select * from {0}", tabName);

            return new DataTable();
        }
    }
}
