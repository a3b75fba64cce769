/*
 * Groups the field, table and query helpers for one database file and remembers which file path
 * was given.
 */
using System;
using System.Data.OleDb;

namespace SuperExcel.MdbCore
{
    public class DBop
    {
        public DBzd zd;
        public DBtab tab;
        public DBsel sel;
        public bool IsOpenMdb;
        public string file;
        public String error;

        //OOP-连接数据库的数据库名 
        public bool OpenMdb(string txt)
        {
            // Only stores the path and reports success; IsOpenMdb and error are left unchanged.
            file = txt;
            return true;
        }

        //OOP--关闭数据库
        public bool CloseMdb()
        {
            // Returns true without touching file or any other field.
            return true;
        }
    }
}
