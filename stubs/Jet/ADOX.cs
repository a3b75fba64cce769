// Stand-in for ADOX (Microsoft ADO Ext., COM): CatalogClass.Create makes a new, empty Jet database file, here an
// empty DataSet saved as XML (see OleDb.cs). Compiled into the program itself, like the OleDb stand-in.
namespace ADOX
{
    using System.Data;
    using System.Data.OleDb;
    using System.IO;

    public class CatalogClass
    {
        public void Create(string ConnectString)
        {
            string path = JetEngine.DataSource(ConnectString);
            if (File.Exists(path))
                throw new IOException("Database already exists.");
            JetEngine.Save(new DataSet("Jet"), path);
        }
    }
}
