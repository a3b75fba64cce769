/*
 * Wraps one Jet OLE DB connection and a shared command object for an .mdb file, plus static
 * helpers that build SQL text. OpenMdb sets up Con and Com, treats a failed table-name lookup as a
 * failed open, then caches the table structure. The helper objects made in the constructor receive
 * this instance and work through its Com, Con and RunSQL. IsConnet gates both the reopen shortcut
 * and CloseMdb.
 */
namespace SuperExcel.MdbCore
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OleDb;
    using System.IO;
    using System.Linq;

    public class MdbOp
    {
        public OleDbCommand Com;
        public OleDbConnection Con;
        /// <summary>
        /// Set true only after OpenMdb passes the table check and loads the structure; CloseMdb and
        /// any failed open clear it.
        /// </summary>
        private bool IsConnet;
        public string error;
        private MdbDat strutc;
        public string file;

        public MdbOp()
        {
            zd = new ZDOp(this);
            tab = new TableOp(this);
            add = new AddOp(this);
            up = new UpOp(this);
            del = new DelOp(this);
            sel = new SelectOp(this);
        }

        public int RunSQL(string sql)
        {
            try
            {
                // Com is shared by every caller, so its text and connection are overwritten on
                // each run; Com is null until OpenMdb has run.
                this.Com.CommandText = sql;
                this.Com.Connection = this.Con;
                return this.Com.ExecuteNonQuery();
            }
            catch (Exception exception1)
            {
                // Any failure becomes an ArgumentException whose second argument, the
                // parameter-name slot, carries the original message.
                throw new ArgumentException("执行错误，请检查数据格式是否正确!", exception1.Message);
            }
        }

        public void up刷新表结构()
        {
            this.strutc = new MdbDat(this);
        }

        public bool IsOpenMdb
        {
            get
            {
                return this.IsConnet;
            }
        }

        public MdbDat Strutc
        {
            get
            {
                // Builds the structure cache on first read if OpenMdb has not already done so.
                if (this.strutc == null)
                {
                    this.up刷新表结构();
                }
                return this.strutc;
            }
        }
        public ZDOp zd;
        public TableOp tab;
        public AddOp add;
        public UpOp up;
        public DelOp del;
        public SelectOp sel;

        public bool OpenMdb(string FilePath)
        {
            // Reopening the same path while connected does nothing and returns true.
            if ((this.file == FilePath) && this.IsConnet)
            {
                return true;
            }
            if (this.IsConnet)
            {
                this.CloseMdb();
            }
            try
            {
                this.Con = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + FilePath);
                this.Com = new OleDbCommand();
                // file is set before Con.Open, so it keeps the attempted path even when opening
                // fails.
                this.file = FilePath;
                this.Con.Open();
                // A null table-name result counts as a failed open.
                if (this.tab.GetTbName() == null)
                {
                    this.IsConnet = false;
                    return false;
                }
                // The structure is loaded before IsConnet is set, so Strutc is already filled when
                // callers see the file as open.
                this.up刷新表结构();
                this.IsConnet = true;
                return true;
            }
            catch (Exception exception)
            {
                // Failures are reported through error instead of being thrown.
                this.error = exception.Message;
                this.IsConnet = false;
                return false;
            }
        }

        public bool CloseMdb()
        {
            // Returns true without doing anything when not connected, and returns false only if
            // Close or Dispose throws.
            if (this.IsConnet)
            {
                try
                {
                    this.Con.Close();
                    this.IsConnet = false;
                    this.Com.Dispose();
                }
                catch
                {
                    return false;
                }
            }
            return true;
        }

        public static bool CreateMDB(string file)
        {
            try
            {
                if (File.Exists(file))
                {
                    // An existing file is deleted first, so on success the path holds a new empty
                    // database. Any exception, including one from the delete, returns false.
                    File.Delete(file);
                }
                new ADOX.CatalogClass().Create("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + file + ";Jet OLEDB:Engine Type=5");
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static string EscapeSQL(string str)
        {
            // Doubles single quotes for use inside a quoted SQL literal, e.g. O'Neil becomes
            // O''Neil.
            return str.Replace("'", "''");
        }

        public static string ListToString(string[] zdList)
        {
            // Joins with commas and no spaces: {"a","b"} gives "a,b", and an empty array gives "".
            string str = "";
            for (int i = 0; i < zdList.Length; i++)
            {
                str = str + zdList[i];
                if (i < (zdList.Length - 1))
                {
                    str = str + ",";
                }
            }
            return str;
        }

        public static string[] ListToStrArray(string[] zdList)
        {
            // Each entry must be name=value, split at the first '=' only. Element 0 collects the
            // names and element 1 collects the escaped values: {"a=1","b=x'y"} gives "a,b" and
            // "1,x''y". An entry without '=' throws IndexOutOfRangeException, and an empty array
            // leaves both elements null.
            string[] strArray = new string[2];
            for (int i = 0; i < zdList.Length; i++)
            {
                strArray[0] = strArray[0] + zdList[i].Split(new char[] { '=' })[0];
                string str = EscapeSQL(zdList[i].Split(new char[] { '=' }, 2)[1]);
                strArray[1] = strArray[1] + str;
                if (i < (zdList.Length - 1))
                {
                    strArray[0] = strArray[0] + ",";
                    strArray[1] = strArray[1] + ",";
                }
            }
            return strArray;
        }

        public static bool IsTetYes(string TableName, List<string> tabs)
        {
            // Exact, case-sensitive comparison of TableName against every entry in tabs.
            if (Enumerable.Count<string>(Enumerable.Where<string>(tabs, delegate (string t) {
                return t == TableName;
            })) != 0)
            {
                return true;
            }
            return false;
        }
    }
}
