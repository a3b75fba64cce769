using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using SuperExcel.MdbCore;
using Xunit;

public class AccessTests : TempDirTests
{
    string F(string name) => Path.Combine(dir, name);

    // a new database holding the table t (id autoincrement, n int, s text) as a new user makes it: CreatTable's SQL is
    // hidden, so the table comes from RunSQL and the fields from ZDOp
    MdbOp NewDb()
    {
        string f = F("new.mdb");
        Assert.True(MdbOp.CreateMDB(f));
        MdbOp mdb = new MdbOp();
        Assert.True(mdb.OpenMdb(f));
        mdb.RunSQL("create table t (id autoincrement)");
        Assert.True(mdb.zd.CreatZD("t", "n", ZDType.长整型));
        Assert.True(mdb.zd.CreatZD("t", "s", ZDType.文本));
        mdb.up刷新表结构();
        return mdb;
    }

    static string Rows(DataTable dt) => string.Join(";", dt.Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray)));

    [Fact]
    public void Create_open_run_and_close_a_database()
    {
        string f = F("a.mdb");
        Assert.True(MdbOp.CreateMDB(f));
        Assert.False(MdbOp.CreateMDB(F("none/a.mdb")));
        MdbOp mdb = new MdbOp();
        Assert.True(mdb.OpenMdb(f));
        Assert.True(mdb.IsOpenMdb);
        mdb.RunSQL("create table [表] ([名称] text(20), [数] int)");
        Assert.Equal(1, mdb.RunSQL("insert into [表] ([名称], [数]) values ('a', 1)"));
        Assert.Equal(1, mdb.RunSQL("insert into 表 ([名称], [数]) values ('b', 2)"));
        Assert.Equal(2, mdb.RunSQL("update 表 set 数=3"));
        ArgumentException ex = Assert.Throws<ArgumentException>(() => mdb.RunSQL("insert into [无] ([x]) values (1)"));
        Assert.Contains("无", ex.ParamName);
        Assert.Throws<ArgumentException>(() => mdb.RunSQL("insert into 表 ([数]) values ('x')"));
        Assert.True(mdb.CloseMdb());
        Assert.False(mdb.IsOpenMdb);
        Assert.Throws<ArgumentException>(() => mdb.RunSQL("delete from 表"));

        Assert.True(mdb.OpenMdb(f));
        Assert.Equal(2, mdb.RunSQL("delete from 表"));
        Assert.False(new MdbOp().OpenMdb(F("none.mdb")));
        File.WriteAllText(F("bad.mdb"), "not a database");
        MdbOp bad = new MdbOp();
        Assert.False(bad.OpenMdb(F("bad.mdb")));
        Assert.NotEmpty(bad.error);
    }

    [Fact]
    public void Fields_of_each_type_read_back_listed_and_dropped()
    {
        MdbOp mdb = NewDb();
        var types = Enum.GetValues(typeof(ZDType)).Cast<ZDType>().Skip(1).ToList();
        foreach (ZDType t in types)
            Assert.True(mdb.zd.CreatZD("t", "f" + (int)t, t), t.ToString());
        Assert.True(mdb.zd.CreatZD("t", "w", ZDType.文本, 3));
        Assert.True(mdb.zd.CreatZD("t", "d4", ZDType.小数型可设置小数位数, 4));
        Assert.False(mdb.zd.CreatZD("t", "x", ZDType.日期, 3));
        Assert.False(mdb.zd.CreatZD("t", "n", ZDType.文本));
        Assert.False(mdb.zd.CreatZD("t", "x", ZDType.失败));

        // binary and OLE fields read back as byte[], named OLE对象; currency reads as decimal
        var back = types.Select(t => mdb.zd.GetZdType("t", "f" + (int)t)).ToArray();
        Assert.Equal(new[] { ZDType.文本, ZDType.OLE对象, ZDType.字节, ZDType.整型, ZDType.长整型, ZDType.单精度, ZDType.双精度,
            ZDType.小数型可设置小数位数, ZDType.日期, ZDType.小数型可设置小数位数, ZDType.文本, ZDType.OLE对象, ZDType.长整型 }, back);
        Assert.Equal(ZDType.失败, mdb.zd.GetZdType("t", "none"));
        Assert.Equal(ZDType.失败, mdb.zd.GetZdType("none", "n"));

        Assert.True(mdb.zd.DelZD("t", "f1"));
        Assert.False(mdb.zd.DelZD("t", "f1"));
        List<string> names = mdb.zd.AllZdName("t");
        Assert.Equal(new[] { "id", "n", "s", "f2" }, names.Take(4));
        Assert.Equal(3, mdb.zd.ZdNameToIndex("t", "s"));
        Assert.Equal(-1, mdb.zd.ZdNameToIndex("t", "S"));
        Assert.Equal("s", mdb.zd.IndexToZdName("t", 3));
        Assert.Equal("", mdb.zd.IndexToZdName("t", 0));
        Assert.Null(mdb.zd.AllZdName("none"));

        mdb.up刷新表结构();
        Assert.True(mdb.add.Add("t", "f6", 1.5, "d4", "2.125", "w", "abc"));
        Assert.Equal("1.5,2.125,abc", Rows(mdb.sel.Run("select f6, d4, w from t")));
        Assert.False(mdb.add.Add("t", "w", "abcd"));
    }

    [Fact]
    public void Rows_added_updated_and_deleted()
    {
        MdbOp mdb = NewDb();
        List<string> names = new List<string>(), values = new List<string>();
        AddOp.CpuPar(mdb.Strutc, "t", ref names, ref values, "n", 12, "s", "007");
        Assert.Equal(new[] { "[n]", "[s]" }, names);
        Assert.Equal(new[] { "12", "'007'" }, values);

        Assert.True(mdb.add.Add("t", "n", 1, "s", "it's"));
        Assert.True(mdb.add.Add("t", "n", 2, "s", "b"));
        Assert.True(mdb.add.Add("t", "n", 3, "s", null));
        Assert.False(mdb.add.Add("t", "n", "x"));
        Assert.False(mdb.add.Add("none", "n", 1));
        Assert.Equal("1,1,it's;2,2,b;3,3,", Rows(mdb.sel.GetTable("t")));

        Assert.Equal(1, mdb.up.Run("t", "n=2", "s", "B", "n", 20));
        Assert.Equal(0, mdb.up.Run("t", "n=99", "s", "x"));
        Assert.Equal("1,1,it's;2,20,B;3,3,", Rows(mdb.sel.GetTable("t")));
        Assert.Equal(3, mdb.up.RunAll("t", "s", "all"));
        Assert.Throws<ArgumentException>(() => mdb.up.Run("t", "n=", "s", "x"));

        Assert.Equal(1, mdb.del.Run("t", "n>10"));
        Assert.Equal("1,1,all;3,3,all", Rows(mdb.sel.GetTable("t")));
        Assert.Equal(2, mdb.del.DelAll("t"));
        Assert.Equal(0, mdb.sel.GetTable("t").Rows.Count);
    }

    [Fact]
    public void Queries_to_a_table_a_value_and_a_count()
    {
        MdbOp mdb = NewDb();
        foreach (int i in new[] { 5, 6, 7 })
            mdb.add.Add("t", "n", i, "s", "v" + i);
        DataTable all = mdb.sel.Run("select * from t");
        Assert.Equal(new[] { "id", "n", "s" }, all.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
        Assert.Equal(typeof(int), all.Columns["n"].DataType);
        Assert.Equal("2,6,v6;3,7,v7", Rows(mdb.sel.Run("t", "n>5 and s like 'v%'")));
        Assert.Equal("v5", mdb.sel.RunOne("select s from t where n=5"));
        Assert.Null(mdb.sel.RunOne("select s from t where n=0"));
        Assert.Equal(2, mdb.sel.RunCout("select count(*) from t where n<>6"));
        Assert.Equal(3, mdb.sel.GetTable("t").Rows.Count);
        Assert.Null(mdb.sel.Run("select * from none"));
        Assert.Null(mdb.sel.Run("t", "n=="));
        Assert.Throws<ArgumentException>(() => mdb.sel.RunOne("select from t"));
    }

    [Fact]
    public void Tables_listed_but_created_copied_renamed_and_dropped_only_through_their_hidden_SQL()
    {
        MdbOp mdb = NewDb();
        mdb.RunSQL("create table u (a int)");
        Assert.Equal(new[] { "t", "u" }, mdb.tab.GetTbName());
        Assert.True(mdb.tab.isTable("u"));
        Assert.False(mdb.tab.isTable("U"));
        Assert.Equal(new[] { "t", "u" }, mdb.tab.TableNames);

        // the statements of these four are hidden (an empty text here), so each fails and nothing changes
        Assert.False(mdb.tab.CreatTable("v"));
        Assert.False(mdb.tab.CopyTable("t", "v"));
        Assert.False(mdb.tab.UpTable("u", "v"));
        Assert.False(mdb.tab.DelTable("u"));
        Assert.Equal(new[] { "t", "u" }, mdb.tab.GetTbName());
    }

    [Fact]
    public void DatEngine_opens_an_mdb_and_an_xls_and_lists_tables_fields_and_rows()
    {
        MdbOp mdb = NewDb();
        mdb.zd.CreatZD("t", "名称", ZDType.文本);
        mdb.up刷新表结构();
        mdb.add.Add("t", "n", 1, "名称", "甲");
        mdb.CloseMdb();

        DatEngine eng = new DatEngine();
        Assert.True(eng.Open(F("new.mdb")));
        Assert.True(eng.IsOpen);
        Assert.Equal(F("new.mdb"), eng.file);
        Assert.Equal(new[] { "t" }, eng.tab.GetTbName());
        Assert.True(eng.tab.isTable("t"));
        Assert.Equal(new[] { "id", "n", "s", "名称.1" }, eng.zd.AllZdName("t"));
        Assert.Equal(new[] { "id", "n", "s", "名称.1" }, eng.zd.GetCachZDnames("t"));
        DataTable dt = eng.sel.GetTable("t");
        Assert.Equal("名称.1", dt.Columns[3].ColumnName);
        Assert.Equal("1,1,,甲", Rows(dt));
        eng.Close();
        Assert.False(eng.IsOpen);

        HSSFWorkbook wb = new HSSFWorkbook();
        ISheet s = wb.CreateSheet("S1");
        string[][] cells = { new[] { "编号", "值" }, new[] { "1", "a" }, new[] { "2", "b" } };
        for (int r = 0; r < cells.Length; r++)
        {
            IRow row = s.CreateRow(r);
            for (int c = 0; c < 2; c++)
                row.CreateCell(c).SetCellValue(cells[r][c]);
        }
        wb.CreateSheet("S2");
        using (FileStream fs = File.Create(F("b.xls"))) wb.Write(fs);

        DatEngine x = new DatEngine();
        Assert.True(x.Open(F("b.xls")));
        Assert.Equal(new[] { "S1", "S2" }, x.tab.TableNames);
        Assert.True(x.tab.isTable("S2"));
        Assert.Equal(new[] { "编号.1", "值" }, x.zd.AllZdName("S1"));
        Assert.Equal("1,a;2,b", Rows(x.sel.GetTable("S1")));
        Assert.Equal("编号.1", x.sel.GetTable("S1").Columns[0].ColumnName);

        Assert.False(new DatEngine().Open(F("c.txt")));
        Assert.False(new DatEngine().Open(F("none.xls")));
    }
}
