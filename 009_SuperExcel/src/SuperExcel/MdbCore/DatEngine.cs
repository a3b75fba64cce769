/*
 * Sends open, close and status calls to one of two backends, chosen by the value
 * OSEnvironment.GetKZM returns for the path: an MdbOp for ".mdb" or an ExcelPar for ".xls". Open
 * sets datType, and IsOpen, error, file and Close all branch on that field, so they only reflect
 * the backend chosen by the last recognised path.
 */
namespace SuperExcel.MdbCore
{
    using CoreSYS;
    using Sky.Script;

    public class DatEngine
    {
        public DatType datType;
        public EngSel sel;
        public EngTable tab;
        public EngZD zd;
        public ExcelPar xls;

        public DatEngine()
        {
            // sel and tab get a back-reference to this engine; mdb and xls stay null until Open
            // picks a backend.
            sel = new EngSel { eng = this };
            tab = new EngTable { eng = this };
            zd = new EngZD(this);
        }

        public bool IsOpen
        {
            get
            {
                if (this.datType == DatType.mdb)
                {
                    return this.mdb.IsOpenMdb;
                }
                // When no backend has been chosen, this returns false without reading a null
                // field.
                return ((this.datType == DatType.xls) && this.xls.IsOpen());
            }
        }

        public string error
        {
            get
            {
                if (this.datType == DatType.mdb)
                {
                    return this.mdb.error;
                }
                if (this.datType == DatType.xls)
                {
                    if (this.xls.IsOpen())
                    {
                        return "";
                    }
                    return "没有打开";
                }
                return "没有打开";
            }
        }

        public string file
        {
            get
            {
                if (this.datType == DatType.mdb)
                {
                    return this.mdb.file;
                }
                if (this.datType == DatType.xls)
                {
                    return this.xls.path;
                }
                return "";
            }
        }
        public MdbOp mdb;

        public void Close()
        {
            if (this.datType == DatType.mdb)
            {
                this.mdb.CloseMdb();
            }
            else if (this.datType == DatType.xls)
            {
                // The xls backend is released by replacing it with a fresh ExcelPar rather than by
                // calling a close method.
                this.xls = new ExcelPar();
            }
        }

        public bool Open(string FilePath)
        {
            // The GetKZM result, with a dot prefixed, is compared exactly against ".mdb" and
            // ".xls". Anything else returns false and leaves datType and both backends as they
            // were.
            string kzm = "." + OSEnvironment.GetKZM(FilePath);
            if (kzm == ".mdb")
            {
                this.datType = DatType.mdb;
                // A new MdbOp is built on every mdb open, so MdbOp's same-file shortcut does not
                // carry across calls made here.
                this.mdb = new MdbOp();
                return this.mdb.OpenMdb(FilePath);
            }
            if (kzm == ".xls")
            {
                this.datType = DatType.xls;
                this.xls = new ExcelPar {
                    path = FilePath,
                    字段所在列 = 1
                };
                return this.xls.Open();
            }
            return false;
        }
    }
}
