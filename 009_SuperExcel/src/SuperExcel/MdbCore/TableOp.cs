/*
 * Wraps table-level operations on an OLE DB database reached through the MdbOp given to the base
 * class. Create, copy, rename and drop each format a SQL statement with the given names and run it
 * through RunSQL. Each returns true, or false on any exception. A successful change clears
 * TableNames_, so the TableNames property lazily reloads the list from the schema on its next
 * read, and isTable searches that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.OleDb;

namespace SuperExcel.MdbCore
{
    // 表操作类
    public class TableOp : mdbExpBase
    {
        /// <summary>
        /// Cached user table names; null means not loaded yet or cleared by a change made through
        /// this class.
        /// </summary>
        public List<string> TableNames_;

        public TableOp(MdbOp aop) : base(aop) 
        {
        }

        // 创建表
        public bool CreatTable(String tableName) 
        {
            try 
            {
                string sq = String.Format(J378T0psKJNmEbmlIV.JN73ZXqd1vm7VqZcGc.Q9h1tHGHdx(998), tableName);
                aop.RunSQL(sq);
                // Cleared only after RunSQL succeeds, so a failed statement leaves the cache as it
                // was.
                TableNames_ = null;
                return true;
            }
            catch 
            {
                return false;
            }
        }

        // 复制表
        public bool CopyTable(String oldTableName, String newTableName) 
        {
            try 
            {
                string sql = String.Format(J378T0psKJNmEbmlIV.JN73ZXqd1vm7VqZcGc.Q9h1tHGHdx(1034), oldTableName, newTableName);
                aop.RunSQL(sql);
                TableNames_ = null;
                return true;
            }
            catch 
            {
                return false;
            }
        }

        // 修改表名
        public bool UpTable(String oldTableName, String newTableName) 
        {
            try 
            {
                // Renaming runs the same statement CopyTable uses with the old and new names, then
                // drops the old table.
                string sql = String.Format(J378T0psKJNmEbmlIV.JN73ZXqd1vm7VqZcGc.Q9h1tHGHdx(1034), oldTableName, newTableName);
                aop.RunSQL(sql);
                TableNames_ = null;
                // Reached only when the copy statement ran without an exception.
                DelTable(oldTableName);
                return true;
            }
            catch 
            {
                return false;
            }
        }

        // 删除表
        public bool DelTable(String tableName) 
        {
            try 
            {
                string sql = String.Format(J378T0psKJNmEbmlIV.JN73ZXqd1vm7VqZcGc.Q9h1tHGHdx(1090), tableName);
                aop.RunSQL(sql);
                TableNames_ = null;
                return true;
            }
            catch 
            {
                return false;
            }
        }

        // 是否存在表
        public bool isTable(String name) 
        {
            foreach (var item in TableNames)
            {
                // Comparison is ordinal and case-sensitive, so "Orders" does not match "orders".
                if (item == name) {
                    return true;
                }
            }
            return false;
        }

        // 获取表名
        public List<String> TableNames 
        {
            get 
            {
                // Loads on first read or after a change; if GetTbName fails it returns null and
                // the cache stays null.
                if (TableNames_ == null) 
                {
                    GetTbName();
                }
                return TableNames_;            
            }
        }
        
        // 获取表名
        public List<String> GetTbName() 
        {
            try
            {
                var Tables = new List<String>();
                // Null restrictions ask the provider for every table row it reports, including
                // system ones, which the loop below filters out.
                DataTable dtTb = aop.Con.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null); // 获得表名集合
                DataRow[] drTb = dtTb.Select();
                // 删除系统表
                for (int i = 0; i < drTb.Length; i++)
                {
                    // Any name containing MSys anywhere is skipped, for example both MSysObjects
                    // and a user table named OldMSysData.
                    if (!drTb[i]["TABLE_NAME"].ToString().Contains("MSys"))
                    {
                        Tables.Add(drTb[i]["TABLE_NAME"].ToString());
                    }
                }
                // The cache is replaced on every call; creating, copying or dropping tables
                // through this class clears it so the next read reloads it.
                TableNames_ = Tables;
                return Tables;
            }
            catch
            {
                // On failure the cache is left untouched and the caller gets null.
                return null;
            }

        }
    }
}
