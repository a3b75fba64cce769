// Stand-in for the Jet engine's SQL (Microsoft.Jet.OLEDB.4.0) behind the OleDb stand-in: carries out on the DataSet of
// a database file the statement shapes MdbCore and its callers send: create/drop table, alter table add/drop column,
// insert, update, delete and select (*, count(*) or a column list) with a WHERE, which goes to DataTable.Select.
// Values are literals ('text', numbers, #dates#, null, true/false); a failed statement leaves the data as it was.
namespace System.Data.OleDb
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Text;

    internal static class JetEngine
    {
        internal static string DataSource(string connectionString)
        {
            foreach (string part in connectionString.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0 && part.Substring(0, eq).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                    return part.Substring(eq + 1).Trim();
            }
            throw new ArgumentException("The connection string names no Data Source.");
        }

        internal static DataSet Load(string path)
        {
            if (!File.Exists(path))
                throw new FileNotFoundException("Could not find file '" + path + "'.", path);
            DataSet ds = new DataSet("Jet");
            ds.ReadXml(path, XmlReadMode.ReadSchema);
            ds.AcceptChanges();
            return ds;
        }

        internal static void Save(DataSet ds, string path)
        {
            ds.WriteXml(path, XmlWriteMode.WriteSchema);
        }

        internal static DataSet Opened(OleDbConnection con)
        {
            if (con == null || con.data == null)
                throw new InvalidOperationException("The connection is not open.");
            return con.data;
        }

        /// <summary>Runs one statement: a query gives a DataTable, anything else the rows affected (-1 for DDL).</summary>
        internal static object Run(OleDbConnection con, string sql)
        {
            DataSet ds = Opened(con);
            if (string.IsNullOrWhiteSpace(sql))
                throw new InvalidOperationException("Command text was not set for the command object.");
            Statement st = new Statement(ds, sql);
            object result;
            try
            {
                result = st.Run();
            }
            catch
            {
                ds.RejectChanges();
                throw;
            }
            if (!(result is DataTable))
            {
                ds.AcceptChanges();
                Save(ds, con.path);
            }
            return result;
        }

        private enum Kind { Word, Name, Text, Number, Date, Symbol }

        private class Tok
        {
            public Kind kind;
            public string text;
            public int pos;
        }

        private class Statement
        {
            private readonly DataSet ds;
            private readonly string sql;
            private readonly List<Tok> toks = new List<Tok>();
            private int p;

            public Statement(DataSet ds, string sql)
            {
                this.ds = ds;
                this.sql = sql;
                Lex();
            }

            public object Run()
            {
                if (Is("create")) { Take(); Expect("table"); return CreateTable(); }
                if (Is("drop")) { Take(); Expect("table"); return DropTable(); }
                if (Is("alter")) { Take(); Expect("table"); return AlterTable(); }
                if (Is("insert")) { Take(); Expect("into"); return Insert(); }
                if (Is("update")) { Take(); return Update(); }
                if (Is("delete")) { Take(); Expect("from"); return Delete(); }
                if (Is("select")) { Take(); return Select(); }
                throw Syntax();
            }

            private object CreateTable()
            {
                string name = Name();
                if (ds.Tables.Contains(name))
                    throw new InvalidOperationException("Table '" + name + "' already exists.");
                DataTable t = new DataTable(name);
                Expect("(");
                do
                {
                    t.Columns.Add(Column(Name()));
                } while (TakeIf(","));
                Expect(")");
                End(0);
                ds.Tables.Add(t);
                return -1;
            }

            private object DropTable()
            {
                DataTable t = Table(Name());
                End(0);
                ds.Tables.Remove(t);
                return -1;
            }

            private object AlterTable()
            {
                DataTable t = Table(Name());
                if (TakeIf("add"))
                {
                    TakeIf("column");
                    DataColumn c = Column(Name());
                    End(0);
                    t.Columns.Add(c);
                    if (c.AutoIncrement)
                        foreach (DataRow r in t.Rows)
                            r[c] = c.AutoIncrementSeed + t.Rows.IndexOf(r) * c.AutoIncrementStep;
                    return -1;
                }
                Expect("drop");
                TakeIf("column");
                DataColumn d = Col(t, Name());
                End(0);
                t.Columns.Remove(d);
                return -1;
            }

            private object Insert()
            {
                DataTable t = Table(Name());
                List<DataColumn> cols = new List<DataColumn>();
                if (TakeIf("("))
                {
                    do cols.Add(Col(t, Name())); while (TakeIf(","));
                    Expect(")");
                }
                else
                    foreach (DataColumn c in t.Columns) cols.Add(c);
                Expect("values");
                Expect("(");
                List<object> vals = new List<object>();
                do vals.Add(Literal()); while (TakeIf(","));
                Expect(")");
                End(0);
                if (vals.Count != cols.Count)
                    throw new InvalidOperationException("Number of query values and destination fields are not the same.");
                DataRow row = t.NewRow();
                for (int i = 0; i < cols.Count; i++)
                    row[cols[i]] = Cast(vals[i], cols[i]);
                t.Rows.Add(row);
                return 1;
            }

            private object Update()
            {
                DataTable t = Table(Name());
                Expect("set");
                List<DataColumn> cols = new List<DataColumn>();
                List<object> vals = new List<object>();
                do
                {
                    DataColumn c = Col(t, Name());
                    Expect("=");
                    cols.Add(c);
                    vals.Add(Cast(Literal(), c));
                } while (TakeIf(","));
                DataRow[] rows = Where(t);
                foreach (DataRow r in rows)
                    for (int i = 0; i < cols.Count; i++)
                        r[cols[i]] = vals[i];
                return rows.Length;
            }

            private object Delete()
            {
                DataTable t = Table(Name());
                DataRow[] rows = Where(t);
                foreach (DataRow r in rows)
                    r.Delete();
                return rows.Length;
            }

            private object Select()
            {
                bool count = false;
                List<string> names = new List<string>();
                if (TakeIf("*")) { }
                else if (Is("count"))
                {
                    Take(); Expect("("); Expect("*"); Expect(")");
                    count = true;
                }
                else
                    do names.Add(Name()); while (TakeIf(","));
                Expect("from");
                DataTable t = Table(Name());
                DataRow[] rows = Where(t);
                DataTable result = new DataTable(t.TableName);
                if (count)
                {
                    result.Columns.Add("Expr1000", typeof(int));
                    result.Rows.Add(rows.Length);
                    return result;
                }
                List<DataColumn> cols = new List<DataColumn>();
                if (names.Count == 0)
                    foreach (DataColumn c in t.Columns) cols.Add(c);
                foreach (string n in names)
                    cols.Add(Col(t, n));
                foreach (DataColumn c in cols)
                    result.Columns.Add(c.ColumnName, c.DataType);
                foreach (DataRow r in rows)
                {
                    object[] vals = new object[cols.Count];
                    for (int i = 0; i < cols.Count; i++)
                        vals[i] = r[cols[i]];
                    result.Rows.Add(vals);
                }
                return result;
            }

            // the rest of the statement: nothing, or WHERE and a condition in the DataTable.Select syntax
            private DataRow[] Where(DataTable t)
            {
                if (p == toks.Count)
                    return t.Select();
                Expect("where");
                if (p == toks.Count)
                    throw Syntax();
                return t.Select(sql.Substring(toks[p].pos));
            }

            private DataColumn Column(string name)
            {
                string type = Word().ToLowerInvariant();
                List<int> args = new List<int>();
                if (TakeIf("("))
                {
                    do args.Add(int.Parse(Expect(Kind.Number), CultureInfo.InvariantCulture)); while (TakeIf(","));
                    Expect(")");
                }
                DataColumn c;
                switch (type)
                {
                    case "text": case "char": case "varchar":
                        c = new DataColumn(name, typeof(string)) { MaxLength = args.Count > 0 ? args[0] : 255 };
                        break;
                    case "memo": case "longtext":
                        c = new DataColumn(name, typeof(string)); break;
                    case "byte": case "tinyint":
                        c = new DataColumn(name, typeof(byte)); break;
                    case "binary": case "varbinary": case "oleobject": case "longbinary":
                        c = new DataColumn(name, typeof(byte[])); break;
                    case "smallint": case "short":
                        c = new DataColumn(name, typeof(short)); break;
                    case "int": case "integer": case "long":
                        c = new DataColumn(name, typeof(int)); break;
                    case "autoincrement": case "counter":
                        c = new DataColumn(name, typeof(int)) { AutoIncrement = true, AutoIncrementSeed = args.Count > 0 ? args[0] : 1, AutoIncrementStep = args.Count > 1 ? args[1] : 1 };
                        break;
                    case "single": case "real":
                        c = new DataColumn(name, typeof(float)); break;
                    case "double": case "float":
                        c = new DataColumn(name, typeof(double)); break;
                    case "numeric": case "decimal": case "currency": case "money":
                        c = new DataColumn(name, typeof(decimal)); break;
                    case "datetime": case "date": case "time":
                        c = new DataColumn(name, typeof(DateTime)); break;
                    case "bit": case "yesno": case "logical":
                        c = new DataColumn(name, typeof(bool)); break;
                    default:
                        throw new InvalidOperationException("Syntax error in field definition: unknown type '" + type + "'.");
                }
                return c;
            }

            private DataTable Table(string name)
            {
                DataTable t = ds.Tables[name];
                if (t == null)
                    throw new InvalidOperationException("The Microsoft Jet database engine cannot find the input table or query '" + name + "'.");
                return t;
            }

            private static DataColumn Col(DataTable t, string name)
            {
                DataColumn c = t.Columns[name];
                if (c == null)
                    throw new InvalidOperationException("Unknown field name: '" + name + "'.");
                return c;
            }

            private static object Cast(object v, DataColumn c)
            {
                if (v == null)
                    return DBNull.Value;
                if (c.DataType == typeof(byte[]) || v.GetType() == c.DataType)
                    return v;
                return Convert.ChangeType(v, c.DataType, CultureInfo.InvariantCulture);
            }

            private object Literal()
            {
                bool minus = TakeIf("-");
                Tok t = Take();
                switch (t.kind)
                {
                    case Kind.Number:
                        decimal d = decimal.Parse(t.text, NumberStyles.Float, CultureInfo.InvariantCulture);
                        return minus ? -d : d;
                    case Kind.Text:
                        if (!minus) return t.text;
                        break;
                    case Kind.Date:
                        if (!minus) return DateTime.Parse(t.text, CultureInfo.InvariantCulture);
                        break;
                    case Kind.Word:
                        if (minus) break;
                        switch (t.text.ToLowerInvariant())
                        {
                            case "null": return null;
                            case "true": case "yes": return true;
                            case "false": case "no": return false;
                        }
                        break;
                }
                throw Syntax();
            }

            // ---- tokens

            private bool Is(string word)
            {
                return p < toks.Count && toks[p].kind != Kind.Name && toks[p].kind != Kind.Text
                    && toks[p].text.Equals(word, StringComparison.OrdinalIgnoreCase);
            }

            private Tok Take()
            {
                if (p == toks.Count)
                    throw Syntax();
                return toks[p++];
            }

            private bool TakeIf(string word)
            {
                if (!Is(word))
                    return false;
                p++;
                return true;
            }

            private void Expect(string word)
            {
                if (!TakeIf(word))
                    throw Syntax();
            }

            private string Expect(Kind kind)
            {
                Tok t = Take();
                if (t.kind != kind)
                    throw Syntax();
                return t.text;
            }

            private string Word()
            {
                return Expect(Kind.Word);
            }

            private string Name()
            {
                Tok t = Take();
                if (t.kind != Kind.Word && t.kind != Kind.Name)
                    throw Syntax();
                return t.text;
            }

            private object End(object result)
            {
                if (p != toks.Count)
                    throw Syntax();
                return result;
            }

            private Exception Syntax()
            {
                string near = p < toks.Count ? sql.Substring(toks[p].pos) : "the end";
                return new InvalidOperationException("Syntax error in SQL statement near '" + near + "'.");
            }

            private void Lex()
            {
                int i = 0;
                while (i < sql.Length)
                {
                    char c = sql[i];
                    if (char.IsWhiteSpace(c)) { i++; continue; }
                    Tok t = new Tok { pos = i };
                    StringBuilder sb = new StringBuilder();
                    if (c == '[' || c == '\'' || c == '#')
                    {
                        char close = c == '[' ? ']' : c;
                        t.kind = c == '[' ? Kind.Name : c == '\'' ? Kind.Text : Kind.Date;
                        i++;
                        while (true)
                        {
                            if (i >= sql.Length)
                                throw new InvalidOperationException("Syntax error: missing " + close + " in '" + sql.Substring(t.pos) + "'.");
                            if (sql[i] == close)
                            {
                                if (close != '#' && i + 1 < sql.Length && sql[i + 1] == close) { sb.Append(close); i += 2; continue; }
                                i++;
                                break;
                            }
                            sb.Append(sql[i++]);
                        }
                    }
                    else if (char.IsDigit(c) || (c == '.' && i + 1 < sql.Length && char.IsDigit(sql[i + 1])))
                    {
                        t.kind = Kind.Number;
                        while (i < sql.Length && (char.IsDigit(sql[i]) || sql[i] == '.' || ((sql[i] == 'e' || sql[i] == 'E') && i + 1 < sql.Length)
                            || ((sql[i] == '+' || sql[i] == '-') && (sql[i - 1] == 'e' || sql[i - 1] == 'E'))))
                            sb.Append(sql[i++]);
                    }
                    else if (char.IsLetter(c) || c == '_')
                    {
                        t.kind = Kind.Word;
                        while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_'))
                            sb.Append(sql[i++]);
                    }
                    else
                    {
                        t.kind = Kind.Symbol;
                        sb.Append(sql[i++]);
                        if (i < sql.Length && (c == '<' || c == '>') && (sql[i] == '=' || sql[i] == '>'))
                            sb.Append(sql[i++]);
                    }
                    t.text = sb.ToString();
                    toks.Add(t);
                }
            }
        }
    }
}
