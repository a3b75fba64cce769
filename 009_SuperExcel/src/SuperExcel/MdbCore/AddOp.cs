/*
 * Builds and runs INSERT statements from alternating column-name and value arguments. Add passes
 * the arguments to CpuPar, which brackets each name, escapes each value and quotes it unless the
 * schema snapshot in MdbDat marks the column numeric and the text parses as a decimal. ListToText
 * then joins both lists with commas, and Add1 formats the statement and runs it through RunSQL,
 * reporting any failure as false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SuperExcel.MdbCore
{
    public class AddOp : mdbExpBase
    {
        public AddOp(MdbOp aop):base(aop)
        {

        }
        /// <summary>
        /// Even indexes of vals are column names and odd indexes are their values, so ("Id", 5,
        /// "Name", "Bob") gives names [Id],[Name] and values 5,'Bob' when Id is numeric; a null
        /// name throws, while a null value becomes an empty string that is then quoted as ''.
        /// </summary>
        public static bool CpuPar(MdbDat mdbdat, string tableName, ref List<string> names, ref List<string> values,params object[] vals)
        {
            for (int i = 0; i < vals.Length; i++)
            {
                if ((i + 1) % 2 == 1)
                {
                    names.Add("[" + vals[i].ToString() + "]");
                }
                else
                {
                    string txt = "";
                    if (vals[i] != null)
                    {
                        txt = vals[i].ToString();
                    }
                    values.Add(MdbOp.EscapeSQL(txt));
                }
            }  
           for (int j = 0; j < values.Count; j++)
            {
                // The brackets added above are stripped for the schema lookup; an unknown table or
                // column counts as non-numeric, so its value is quoted.
                if (!mdbdat.GetZDIsNum(tableName, names[j].Substring(1, names[j].Length - 2)) || !IsNumberText(values[j])) 
                {
                    values[j] = "'" + values[j] + "'";
                } 
            }
           return true;
        }
        private static bool IsNumberText(string txt)
        {
            decimal parsed;
            // The Float style with the invariant culture accepts "1.5", "-3" and "2e3" but rejects
            // "1,5" and "1,000".
            return decimal.TryParse(txt, NumberStyles.Float, CultureInfo.InvariantCulture, out parsed);
        }
        /// <summary>
        /// Appends the separator after every item and then trims the final one, so ["a","b"]
        /// becomes "a,b" and an empty list gives "".
        /// </summary>
        public static string ListToText(List<string> strs, string fgf = ",")
        {
            string txt = "";
            for (int i = 0; i < strs.Count; i++)
            {
                txt = txt + strs[i] + fgf;
            }
            if (txt != "")
            {
                txt = txt.Substring(0, txt.Length - fgf.Length);
            }
            return txt;
        }
        /// <summary>
        /// Pairs items only up to the shorter list, so names [A],[B] with values 1 give "[A]=1".
        /// </summary>
        public static string List2ToText(List<string> names, List<string> vals, string cenFGF = "=", string EndFGF = ",")
        {
            int countmin = Math.Min(names.Count, vals.Count);
            string txt = "";
            for (int i = 0; i < countmin; i++)
            {
                txt = txt +names[i] + cenFGF + vals[i] + EndFGF;
            }
            if (txt != "")
            {
                txt = txt.Substring(0, txt.Length - EndFGF.Length);
            }
            return txt;
        }

        /// <summary>
        /// Exceptions raised inside CpuPar escape from here, because only Add1 catches exceptions.
        /// </summary>
        public bool Add(string tableName, params object[] vals)
        {
            List<string> names =null, values=null;
            names = new List<string>();
            values = new List<string>();
            CpuPar(aop.Strutc, tableName, ref names, ref values, vals);
            return Add1(tableName, ListToText(names,","), ListToText(values,","));
        }
        public bool Add1(string tableName,string  zdName, string text)
        {
            try
            {
                // The column list and value list are inserted verbatim, so they must already be
                // bracketed and quoted as CpuPar does.
                string sql = string.Format("insert into [{0}] ({1}) values ({2})", tableName, zdName, text);
                RunSQL(sql);
                return true;
            }
            catch 
            {
                return false;
            }
        }
    }
}
