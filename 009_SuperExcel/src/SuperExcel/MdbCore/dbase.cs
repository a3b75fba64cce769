/*
 * Abstract base whose subclasses must return table names and one table's field names as string
 * arrays; only subclasses can call its constructor.
 */
using System;
using System.Data.OleDb;

namespace SuperExcel.MdbCore
{
    public abstract class Dbase
    {
        protected Dbase()
        {
        }

        //获取表名
        public abstract String[] GetTableNames();

        //获取表的字段名
        public abstract String[] GetTableZD(String table);
    }
}
