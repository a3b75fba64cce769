// Stand-in for System.Data.OleDb with the Jet provider (Microsoft.Jet.OLEDB.4.0), the Access engine: Mono's OleDb
// types throw. Compiled into the program itself (ReportsMaster.csproj), so these types win over System.Data's
// (warning CS0436). Only the members MdbCore calls. The database file holds a DataSet saved as XML; JetEngine carries
// out the SQL on it and writes the file back after every statement that changes it.
namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal DataSet data;
        internal string path;
        private readonly string connectionString;

        public OleDbConnection(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public void Open()
        {
            path = JetEngine.DataSource(connectionString);
            data = JetEngine.Load(path);
        }

        public void Close()
        {
            data = null;
        }

        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            if (schema != OleDbSchemaGuid.Tables)
                throw new ArgumentException("Only the Tables schema is kept.");
            DataTable dt = new DataTable("Tables");
            dt.Columns.Add("TABLE_CATALOG");
            dt.Columns.Add("TABLE_SCHEMA");
            dt.Columns.Add("TABLE_NAME");
            dt.Columns.Add("TABLE_TYPE");
            foreach (DataTable t in JetEngine.Opened(this).Tables)
                dt.Rows.Add(null, null, t.TableName, "TABLE");
            return dt;
        }
    }

    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
    }

    public class OleDbCommand
    {
        public string CommandText { get; set; }
        public OleDbConnection Connection { get; set; }

        public int ExecuteNonQuery()
        {
            object r = JetEngine.Run(Connection, CommandText);
            return r is int ? (int)r : -1;
        }

        public object ExecuteScalar()
        {
            DataTable dt = JetEngine.Run(Connection, CommandText) as DataTable;
            if (dt == null || dt.Rows.Count == 0 || dt.Columns.Count == 0)
                return null;
            return dt.Rows[0][0];
        }

        internal DataTable Query()
        {
            DataTable dt = JetEngine.Run(Connection, CommandText) as DataTable;
            if (dt == null)
                throw new InvalidOperationException("The command is not a query.");
            return dt;
        }

        public void Dispose()
        {
            Connection = null;
        }
    }

    public class OleDbDataAdapter
    {
        private readonly OleDbCommand command;

        public OleDbDataAdapter(OleDbCommand command)
        {
            this.command = command;
        }

        public int Fill(DataTable dataTable)
        {
            DataTable result = command.Query();
            if (dataTable.Columns.Count == 0)
                foreach (DataColumn c in result.Columns)
                    dataTable.Columns.Add(c.ColumnName, c.DataType);
            foreach (DataRow r in result.Rows)
                dataTable.Rows.Add(r.ItemArray);
            return result.Rows.Count;
        }
    }
}
