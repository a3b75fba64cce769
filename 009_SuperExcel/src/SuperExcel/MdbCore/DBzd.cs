/*
 * AllZdName returns a new, empty, non-null list for any table name given.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;

namespace SuperExcel.MdbCore
{
    public class DBzd
    {
        //获取表的字段名
        public List<String> AllZdName(string tableName)
        {
            return new List<String>();
        }
    }
}
