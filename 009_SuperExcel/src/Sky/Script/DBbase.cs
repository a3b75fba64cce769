/*
 * Abstract database access: subclasses open and close the connection and list table names, a
 * table's field names and its data, while the base keeps the last error text and checks whether a
 * table or field exists.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Sky.Script
{
    [Serializable]
    public abstract class DBbase
    {
        /// <summary>
        /// Last text given to SetError; null until then.
        /// </summary>
        string error;


        public abstract bool Open();
        public abstract bool Close();
        public abstract bool IsOpen();

        public abstract List<string> GetTableNames();

        public abstract List<string> GetTableZD(string table);

        public abstract DataTable GetTable(string tabName);

        public void SetError(string error)
        {
            this.error = error;
        }
        

        public string GetError()
        {
            return error;
        }

        public bool isTable(string table)
        {
            List<string> tabs = GetTableNames();
            // A null name list counts as empty, so isTable returns false.
            if (tabs == null)
            {
                tabs = new List<string>();
            }
            foreach (string tab in tabs)
            {
                if (tab == table)
                {
                    return true;
                }
            }
            return false;
        }
        public bool IsTableZD(string table, string name)
        {
            List<string> zds;
            // Checking the table first means GetTableZD only runs for a listed table; matches use
            // exact, case-sensitive equality.
            if (!isTable(table))
            {
                return false;
            }
            zds = GetTableZD(table);
            foreach (string tab in zds)
            {
                if (tab == name)
                {
                    return true;
                }
            }
            return false;
        }

       
    }
}
