/*
 * Supplies a table's field-name lists from the mdb or xls backend and keeps the last list read for
 * each table in a small cache. AllZdName always reads from the backend and refreshes the cache.
 * GetCachZDnames serves from the cache and falls back to AllZdName on a miss. Both pass the result
 * through MarkKeyNames, which renames the seven key names in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sky.Script;
namespace SuperExcel.MdbCore   //数据引擎
{
    public class EngZD
    {
        private class ZdCacheItem
        {
            public string TableName;
            public List<string> ZdNames;
            public ZdCacheItem(string tableName, List<string> zdNames)
            {
                TableName = "";
                ZdNames =new List<string>();
                this.TableName = tableName;
                this.ZdNames = zdNames;
            }
        }
        private class ZdCache
        {
            public List<EngZD.ZdCacheItem> Items = new List<EngZD.ZdCacheItem>();
            /// <summary>
            /// Keeps at most one entry per table name. Earlier entries are removed before the new
            /// one is appended, and i steps back after each removal so no entry is skipped.
            /// </summary>
            public void Set(string tableName, List<string> zdNames)
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    if (Items[i].TableName == tableName)
                    {
                        Items.RemoveAt(i);
                        i--;
                    }
                }
                Items.Add(new EngZD.ZdCacheItem(tableName, zdNames));
            }
            public List<string> Get(string tableName)
            {
                foreach (EngZD.ZdCacheItem item in this.Items)
                {
                    if (item.TableName == tableName)
                    {
                        return item.ZdNames;
                    }
                }
                return null;
            }
        }
        public DatEngine eng;
        private EngZD.ZdCache zdCache;
        /// <summary>
        /// Edits the given list in place, so the list held by the cache is renamed too. A second
        /// pass then finds 编号.1 instead of 编号 and appends nothing more.
        /// </summary>
        private List<string> MarkKeyNames(List<string> zds)
        {
            if (zds == null)
            {
                return null;
            }
            List<string> keyNames = new List<string>
			{
				"编号",
				"序号",
				"代号",
				"名称",
				"备注",
				"摘要",
				"日期"
			};
            int i = 0;
            Func<string, bool> func = null;
            while (i < zds.Count)
            {
                List<string> keyNameList = keyNames;
                if (func == null)
                {
                    // The lambda is built once but captures i, so it always compares against the
                    // current element.
                    func = ((string t) => t == zds[i]);
                }
                if (Enumerable.Count<string>(keyNameList.Where(func)) == 1)
                {
                    zds[i] += ".1";
                }
                i++;
            }
            return zds;
        }
        public List<string> AllZdName(string tableName)
        {
            List<string> zdNames = null;
            if (eng.datType == DatType.mdb)
            {
                zdNames = eng.mdb.zd.AllZdName(tableName);
            }
            if (eng.datType == DatType.xls)
            {
                zdNames = eng.xls.GetTableZD(tableName);
            }
            this.zdCache.Set(tableName, zdNames);
            return this.MarkKeyNames(zdNames);
        }
        public List<string> GetCachZDnames(string tableName)
        {
            List<string> cachedNames = this.zdCache.Get(tableName);
            if (cachedNames == null)
            {
                List<string> zdNames = this.AllZdName(tableName);
                // A null list is still stored in the cache, and Get then returns null, so the next
                // call misses again. The caller instead gets a one-item list holding a message
                // that names the table.
                if (zdNames == null)
                {
                    zdNames = new List<string>
					{
						"没有读取[" + tableName + "]的字段！"
					};
                }
                return zdNames;
            }
            return this.MarkKeyNames(cachedNames);
        }
        public EngZD(DatEngine eng)
        {
            this.zdCache = new EngZD.ZdCache();
            this.eng = eng;
        }
    }
}
