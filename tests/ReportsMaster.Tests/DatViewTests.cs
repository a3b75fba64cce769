using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CoreSYS;
using CoreUI;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using ReportsMaster;
using Sky.Script;
using SourceGrid;
using SuperExcel.ExcelCore;
using SuperExcel.MdbCore;
using SuperExcel.NOPI;
using Xunit;
using static MainWindowTests;

/// <summary>
/// The program's screen in the main window's tab, over a data folder beside the program holding 库存.mdb (货品: 名称, 数量;
/// 仓库: 地址) and 客户.xls (sheet 客户: 姓名, 城市)
/// </summary>
public class DatViewTests : IDisposable
{
    static readonly string run = OSEnvironment.RunPath_Dir() + OSEnvironment.PathSeparator();
    static readonly string data = run + "Data" + OSEnvironment.PathSeparator();
    readonly TabForm form;
    readonly DatView view;

    public DatViewTests()
    {
        Directory.CreateDirectory(data);
        Assert.True(MdbOp.CreateMDB(data + "库存.mdb"));
        MdbOp mdb = new MdbOp();
        Assert.True(mdb.OpenMdb(data + "库存.mdb"));
        mdb.RunSQL("create table [货品] ([名称] text(20), [数量] int)");
        mdb.RunSQL("insert into [货品] ([名称], [数量]) values ('螺丝', 5)");
        mdb.RunSQL("insert into [货品] ([名称], [数量]) values ('螺母', 7)");
        mdb.RunSQL("create table [仓库] ([地址] text(20))");
        mdb.RunSQL("insert into [仓库] ([地址]) values ('北门')");
        mdb.CloseMdb();
        HSSFWorkbook wb = new HSSFWorkbook();
        ISheet sheet = wb.CreateSheet("客户");
        string[][] rows = { new[] { "姓名", "城市" }, new[] { "张三", "上海" } };
        for (int r = 0; r < rows.Length; r++)
            for (int c = 0; c < 2; c++)
                (sheet.GetRow(r) ?? sheet.CreateRow(r)).CreateCell(c).SetCellValue(rows[r][c]);
        using (FileStream fs = File.Create(data + "客户.xls")) wb.Write(fs);

        form = ReportsMaster.Program.CreateMainForm();
        form.Show();
        Pump(300);
        view = (DatView)form.tabConX1.TabList[0].con;
    }

    public void Dispose()
    {
        form.Dispose();
        File.Delete(data + "库存.mdb");
        File.Delete(data + "客户.xls");
        if (Directory.Exists(run + "报表")) Directory.Delete(run + "报表", true);
    }

    T F<T>(string name) => Field<T>(view, name);

    SkyTree Tree => F<SkyTree>("skyTree1");

    TreeNode Node(string path) => Tree.Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>())).Single(n => n.FullPath == path);

    // the user clicks a node
    static void Pick(SkyTree tree, TreeNode node)
    {
        node.EnsureVisible();
        Click(tree, node.Bounds.X + 2, node.Bounds.Y + 2);
    }

    static string[] Texts(Grid grid, int row) => Enumerable.Range(0, grid.ColumnsCount).Select(c => grid[row, c].ToString()).ToArray();

    void Press(string button) => Raise(F<Button>(button), "Click", EventArgs.Empty);

    [Fact]
    public void The_tab_lists_the_data_files_and_their_tables_and_shows_a_picked_tables_fields_and_rows()
    {
        Assert.Equal(new[] { "库存.mdb", "客户.xls" }, Tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
        Assert.Equal(new[] { "仓库", "货品" }, Tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(t => t));
        SkyTitlePanel grids = F<SkyTitlePanel>("gridTitlePanel");
        Assert.False(grids.Visible);

        Pick(Tree, Node("客户.xls\\客户"));
        Assert.True(grids.Visible);
        Assert.Equal(new[] { "姓名", "城市" }, Texts(F<Grid>("headerGrid"), 0));
        Assert.Equal(new[] { "张三", "上海" }, Texts(F<Grid>("dataGrid"), 0));

        // the arrows go to the file's next and previous table, the back button to the tree's hint
        TreeNode first = Tree.Nodes[0].Nodes[0], second = Tree.Nodes[0].Nodes[1];
        Pick(Tree, first);
        Press("gridRightButton");
        Assert.Same(second, Tree.SelectedNode);
        Press("gridRightButton");
        Assert.Same(second, Tree.SelectedNode);
        Press("gridLeftButton");
        Assert.Same(first, Tree.SelectedNode);
        Assert.Equal(first.Text == "货品" ? new[] { "名称.1", "数量" } : new[] { "地址" }, Texts(F<Grid>("headerGrid"), 0));
        Press("gridBackButton");
        Assert.False(grids.Visible);
    }

    [Fact]
    public void Typing_in_the_tree_searches_the_names_and_a_picked_result_selects_its_node()
    {
        SplitContainer search = F<SplitContainer>("searchSplitContainer");
        SkyTree results = F<SkyTree>("searchResultTree");
        Raise(Tree, "KeyPress", new KeyPressEventArgs('库'));
        Assert.False(search.Panel2Collapsed);
        Assert.Equal("库", F<TextBox>("searchTextBox").Text);
        Assert.Equal(new[] { "库存.mdb", "库存.mdb\\仓库" }, results.Nodes.Cast<TreeNode>().Select(n => n.Text));

        // the results take the grids' room while the box has text; a picked table shows in the grids
        F<TextBox>("searchTextBox").Text = "货";
        Assert.True(F<SplitContainer>("treeSplitContainer").Panel2Collapsed);
        Assert.Equal(new[] { "库存.mdb\\货品" }, results.Nodes.Cast<TreeNode>().Select(n => n.Text));
        Pick(results, results.Nodes[0]);
        Assert.Same(Node("库存.mdb\\货品"), Tree.SelectedNode);
        Assert.True(search.Panel2Collapsed);
        Assert.False(F<SplitContainer>("treeSplitContainer").Panel2Collapsed);
        Assert.Equal(new[] { "螺丝", "5" }, Texts(F<Grid>("dataGrid"), 0));
    }

    // the script 脚本(NxOp xls, 数据 dat) as a user types it into the editor, run with the script button
    string RunScript(params string[] lines)
    {
        F<ScriptEditor.SkyCodeControl>("scriptEditView").Code = ScriptTests.Script("脚本", "NxOp xls, 数据 dat", lines);
        Press("scriptButton");
        return F<Label>("infoLabel").Text;
    }

    [Fact]
    public void The_script_runs_on_the_picked_table_and_writes_a_workbook_or_shows_its_first_error()
    {
        Pick(Tree, Node("库存.mdb\\货品"));
        Grid rows = F<Grid>("dataGrid");
        Rectangle second = rows.PositionToRectangle(new Position(1, 1));
        Click(rows, second.X + 2, second.Y + 2);
        string file = RunScript(
            "var 本 = new Sky.Script.脚本(xls, dat);",
            "本.表格[\"1-A1\"].内容 = 本.数据.取1(\"名称.1\");",
            "本.表格[\"1-A2\"].内容 = string.Join(\",\", 本.数据.取2(\"数量\"));",
            "本.表格[\"1-A3\"].内容 = 本.数据.取3(\"仓库\")[0][0];",
            "数据集 集 = 本.数据.取数据集(\"库存.mdb\\\\货品\");",
            "本.表格[\"1-A4\"].内容 = string.Join(\",\", 集.内容) + \";\" + string.Join(\",\", 集.子项[1].内容);",
            "本.表格[\"1-A5\"].内容 = 本.表格.文件路径;");
        Assert.Equal(run + "报表" + OSEnvironment.PathSeparator() + "货品.xls", file);
        ISheet s = WorkbookTests.Read(file).GetSheetAt(0);
        Assert.Equal(new[] { "螺母", "5,7", "北门", "名称.1,数量;螺母,7", file }, Enumerable.Range(0, 5).Select(r => s.GetRow(r).GetCell(0).ToString()));

        // the message panel covers the tree until it is clicked
        SkyPanel info = F<SkyPanel>("infoPanel");
        Assert.Equal(0, info.Parent.Controls.GetChildIndex(info));
        Raise(info, "Click", EventArgs.Empty);
        Assert.Equal(1, info.Parent.Controls.GetChildIndex(info));
        Assert.Matches("^\\d+,\\d+ CS", RunScript("int n = (1 + 2;"));
        Assert.Contains("无此字段", RunScript("new Sky.Script.脚本(xls, dat).数据.取1(\"无此字段\");"));
    }

    [Fact]
    public void The_report_panel_holds_the_written_workbook_and_the_detail_panel_the_picked_table_with_its_checks()
    {
        Pick(Tree, Node("库存.mdb\\货品"));
        string file = RunScript("new Sky.Script.脚本(xls, dat).表格[\"1-B2\"].内容 = \"合计\";");
        ExcelOp excel = F<SkyTitlePanel>("reportTitlePanel").Controls.OfType<ExcelOp>().Single();
        Assert.Equal(file, excel.file);
        Assert.Equal("合计", excel.CellText.GetCellText(1, new Cell(2, 2)));
        excel.CloseExcel();
        Press("reportButton");
        Assert.Equal(file, excel.file);

        TableBrow detail = F<SkyTitlePanel>("detailTitlePanel").Controls.OfType<TableBrow>().Single();
        Assert.Equal(new[] { "行", "名称.1", "数量" }, Texts(detail.grid, 0));
        Assert.Equal(new[] { "2", "螺母", "7" }, Texts(detail.grid, 2));
        Rectangle header = detail.grid.PositionToRectangle(new Position(0, 2));
        Mouse(detail.grid, "MouseDown", header.X + 2, header.Y + 2, 1, MouseButtons.Right);
        Assert.Same(detail.grid[0, 2], detail.selHeader);      // the header menu sets a column's check
        Press("detailButton");
        Assert.False(detail.Visible);
        Press("detailButton");
        Assert.True(detail.Visible);
    }
}
