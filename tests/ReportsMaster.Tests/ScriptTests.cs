using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BorderStyle = NPOI.SS.UserModel.BorderStyle;
using HorizontalAlignment = NPOI.SS.UserModel.HorizontalAlignment;
using CoreSYS;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Sky.Script;
using Sky.Script.EXCEL;
using Xunit;

public class ScriptTests : TempDirTests
{
    // a script as a user writes it: class 脚本<key> in namespace cs, whose static method <key> holds the lines
    internal static string Script(string key, string parameters, params string[] lines) =>
        "using System.Collections.Generic;\nusing Sky.Script;\nusing Sky.Script.EXCEL;\n\nnamespace cs\n{\n    public class 脚本" + key +
        "\n    {\n        public static void " + key + "(" + parameters + ")\n        {\n            // 脚本标记\n" +
        string.Concat(lines.Select(l => "            " + l + "\n")) + "        }\n    }\n}\n";

    // compiles, loads and runs the script; the run's answer ("" when it went well)
    static string Run(CP cp, params object[] args)
    {
        Assert.Empty(cp.Com());
        Assert.True(cp.Load());
        try
        {
            return cp.Run(args);
        }
        finally
        {
            cp.UnLoad();
        }
    }

    // an .xls: sheet S1 holds a1 b1 / a2 b2 / a3 b3, sheet S2 one cell
    NxOp Book()
    {
        HSSFWorkbook wb = new HSSFWorkbook();
        ISheet s = wb.CreateSheet("S1");
        for (int r = 0; r < 3; r++)
        {
            IRow row = s.CreateRow(r);
            row.CreateCell(0).SetCellValue("a" + (r + 1));
            row.CreateCell(1).SetCellValue("b" + (r + 1));
        }
        wb.CreateSheet("S2").CreateRow(0).CreateCell(0).SetCellValue("two");
        string f = Path.Combine(dir, "book.xls");
        using (FileStream fs = File.Create(f)) wb.Write(fs);
        NxOp np = new NxOp();
        Assert.True(np.Open(f));
        return np;
    }

    HSSFWorkbook SaveAndRead(NxOp np, string name)
    {
        string f = Path.Combine(dir, name);
        Assert.True(np.Save(f));
        return WorkbookTests.Read(f);
    }

    static string Text(ISheet s, int row, int col) => s.GetRow(row)?.GetCell(col)?.ToString();

    [Fact]
    public void Compile_lists_errors_at_their_row_and_column_in_the_script()
    {
        CP good = CP.Create修改(Script("修改", "NxOp xls", "var 表 = new Sky.Script.修改(xls).表格;"));
        Assert.Empty(good.Com());
        Assert.True(good.Load());
        good.UnLoad();

        string bad = Script("修改", "NxOp xls", "var 表 = new Sky.Script.修改(xls).表格;", "int n = (1 + 2;", "表[\"1-A1\"].内容 = n.ToString();");
        CompileDat error = Assert.Single(CP.Create修改(bad).Com());
        string[] lines = bad.Split('\n');
        int row = Array.FindIndex(lines, l => l.Contains("(1 + 2;")) + 1;
        Assert.Equal(row, error.row);
        // at the ';' where a ')' is missing (mcs counts columns from 0, csc from 1)
        Assert.InRange(error.column, lines[row - 1].IndexOf(';'), lines[row - 1].IndexOf(';') + 1);
        Assert.StartsWith("CS", error.msg);
    }

    [Fact]
    public void Compile_refuses_a_script_without_its_marker_or_with_the_tag_first()
    {
        string script = Script("修改", "NxOp xls");
        CompileDat noMarker = Assert.Single(CP.Create提取(script).Com());
        Assert.Equal("非法脚本：脚本必须用脚本提取标识", noMarker.msg);
        CompileDat noTag = Assert.Single(CP.Create修改(script.Replace("脚本标记", "")).Com());
        Assert.Equal("非法脚本：必须使用脚本修改标签", noTag.msg);
        CompileDat tagFirst = Assert.Single(CP.Create修改("// 脚本标记\n" + script.Replace("// 脚本标记", "")).Com());
        Assert.Equal(0, tagFirst.row);
        Assert.False(CP.Create修改(script.Replace("脚本标记", "")).Load());
    }

    [Fact]
    public void A_修改_script_writes_values_formats_and_merges_into_the_saved_workbook()
    {
        NxOp np = Book();
        string script = Script("修改", "NxOp xls",
            "表格 表 = new Sky.Script.修改(xls).表格;",
            "表[\"1-A1\"].内容 = \"标题\";",
            "单元格 格 = 表[\"S1\", \"B\", 2];",
            "格.字体(\"宋体\", 14, 颜色.红色, true);",
            "格.背景(颜色.黄色);",
            "格.边框(样式.细线, 颜色.蓝色);",
            "格.对齐(水平.居中, 垂直.靠下);",
            "格.列宽 = 20;",
            "格.行高 = 30;",
            "表[1, 1, 3].合并(2, 2);",
            "表.工作表.复制(\"S1\", \"副本\");",
            "表.工作表.插入行(\"副本\", 1, 2);",
            "new CellCn(xls).写(\"S2\", \"C\", 4, 42);",
            "new CellCn(xls).合并(2, 3, 1, 2, 1);");
        Assert.Equal("", Run(CP.Create修改(script), np));

        HSSFWorkbook wb = SaveAndRead(np, "out.xls");
        ISheet s1 = wb.GetSheet("S1");
        Assert.Equal("标题", Text(s1, 0, 0));
        ICell b2 = s1.GetRow(1).GetCell(1);
        IFont font = b2.CellStyle.GetFont(wb);
        Assert.Equal(("宋体", 14d, HSSFColor_Red, FontUnderlineType.Single), (font.FontName, font.FontHeightInPoints, font.Color, font.Underline));
        Assert.Equal(NPOI.HSSF.Util.HSSFColor.Yellow.Index, b2.CellStyle.FillForegroundColor);
        Assert.Equal((BorderStyle.Thin, NPOI.HSSF.Util.HSSFColor.Blue.Index), (b2.CellStyle.BorderLeft, b2.CellStyle.LeftBorderColor));
        Assert.Equal((HorizontalAlignment.Center, VerticalAlignment.Bottom), (b2.CellStyle.Alignment, b2.CellStyle.VerticalAlignment));
        Assert.Equal(20 * 256, s1.GetColumnWidth(1));
        Assert.Equal(30, s1.GetRow(1).HeightInPoints);
        Assert.Equal("A3:B4", s1.GetMergedRegion(0).FormatAsString());
        ISheet copy = wb.GetSheet("副本");
        Assert.Equal(new[] { "标题", "标题", "a2" }, new[] { 0, 1, 2 }.Select(r => Text(copy, r, 0)));
        ISheet s2 = wb.GetSheet("S2");
        Assert.Equal("42", Text(s2, 3, 2));
        Assert.Equal("C1:D1", s2.GetMergedRegion(0).FormatAsString());
    }

    const short HSSFColor_Red = NPOI.HSSF.Util.HSSFColor.Red.Index;

    [Fact]
    public void A_提取_script_collects_rows_and_GetExcel_writes_them_to_a_new_workbook()
    {
        NxOp np = Book();
        List<提取对象> slots = Enumerable.Range(0, 8).Select(i => new 提取对象()).ToList();
        string script = Script("提取", "NxOp xls, List<提取对象> oks",
            "var 提取 = new Sky.Script.提取(xls, oks);",
            "提取.提取槽1.添加(\"名称\", \"值\");",
            "提取.提取槽1.换行();",
            "for (int r = 2; r <= 3; r++) { 提取.提取槽1.添加(提取.表格[1, \"A\", r], 提取.表格[1, \"B\", r]); 提取.提取槽1.换行(); }",
            "提取.提取槽2.添加(new List<string> { \"x\", \"y\" });",
            "提取.提取槽2.添加(\"open\");");
        Assert.Equal("", Run(CP.Create提取(script), np, slots));

        string saved = Path.Combine(dir, "extract.xls");
        提取对象.GetExcel(slots, saved);
        HSSFWorkbook wb = WorkbookTests.Read(saved);
        ISheet first = wb.GetSheetAt(0), second = wb.GetSheetAt(1);
        Assert.Equal(new[] { "名称 值", "a2 b2", "a3 b3" }, new[] { 0, 1, 2 }.Select(r => Text(first, r, 0) + " " + Text(first, r, 1)));
        Assert.Equal(new[] { "x", "y", "open" }, new[] { Text(second, 0, 0), Text(second, 0, 1), Text(second, 1, 0) });
    }

    [Fact]
    public void The_English_API_does_what_the_Chinese_one_does()
    {
        string cn = Script("修改", "NxOp xls",
            "var 修改 = new Sky.Script.修改(xls);",
            "CellCn 格 = new CellCn(xls);",
            "格.写(\"S1\", \"C\", 1, \"new\");",
            "格.替换(1, \"A\", 2, \"a\", \"A\");",
            "格.合并(1, \"A\", 4, 2, 1);",
            "格.复制(\"S1\", \"B\", 1, \"S2\", \"B\", 2);",
            "修改.表格.工作表.重命名(\"S2\", \"Two\");",
            "修改.表格.工作表.删除行(1, 3);");
        string en = Script("修改", "NxOp xls",
            "var script = new Script(xls, null);",
            "script.cell.Write(\"S1\", \"C\", 1, \"new\");",
            "script.cell.Replace(1, \"A\", 2, \"a\", \"A\");",
            "script.cell.Merger(1, \"A\", 4, 2, 1);",
            "script.cell.Copy(\"S1\", \"B\", 1, \"S2\", \"B\", 2);",
            "script.sheet.Rename(\"S2\", \"Two\");",
            "script.sheet.DeleteRow(1, 3);");
        string[] results = new[] { cn, en }.Select((code, i) =>
        {
            NxOp np = Book();
            Assert.Equal("", Run(CP.Create修改(code), np));
            HSSFWorkbook wb = SaveAndRead(np, "lang" + i + ".xls");
            ISheet s1 = wb.GetSheet("S1"), two = wb.GetSheet("Two");
            return string.Join("|", Text(s1, 0, 2), Text(s1, 1, 0), Text(s1, 2, 0), s1.NumMergedRegions, s1.GetMergedRegion(0).FormatAsString(), Text(two, 1, 1));
        }).ToArray();
        Assert.Equal("new|A2||1|A4:B4|b1", results[0]);
        Assert.Equal(results[0], results[1]);
    }

    [Fact]
    public void A_run_that_is_not_loaded_or_throws_answers_with_its_message()
    {
        Assert.Equal("脚本编译错误未能执行", CP.Create修改(Script("修改", "NxOp xls")).Run((NxOp)null));
        string script = Script("修改", "NxOp xls", "new Sky.Script.修改(xls).表格.取单元格(\"A1\");");
        Assert.Equal(new ArgumentOutOfRangeException("A1 该工作表不存在").Message, Run(CP.Create修改(script), Book()));
    }

    [Fact]
    public void System_calls_enums_cell_positions_and_column_letters()
    {
        // 系统: the message box shows the lines, the hint a small window with the text
        string shown = null, hint = null;
        Timer t = new Timer { Interval = 100 };
        t.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
            {
                FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (text != null)
                {
                    shown = f.Text + ":" + text.GetValue(f);
                    f.Close();
                }
            }
        };
        t.Start();
        new 系统().提示框("一", "二");
        t.Stop();
        Assert.Equal("提示:一\n二", shown);
        new 系统().气泡框("气泡");
        Form steep = Application.OpenForms.OfType<CoreSYS.IO.Steep>().Single();
        hint = steep.Controls.OfType<Label>().Single().Text;
        steep.Close();
        Assert.Equal("气泡", hint);

        枚举 e1 = new 枚举();
        Assert.Equal("靠上,居中,靠下,两端对齐,分散对齐", string.Join(",", e1.取枚举(垂直.居中)));
        Assert.Equal(new[] { "无", "细线" }, e1.枚举转名称(样式.粗线).Take(2));
        Assert.Equal(颜色.红色, e1.名称转枚举<颜色>("红色"));
        Assert.Throws<ArgumentException>(() => e1.名称转枚举<颜色>("不是颜色"));

        NxOp np = Book();
        表格 book = new 表格(np);
        单元格 cell = book["S2", "C", 5];
        cell.背景("绿色");
        Assert.Equal(NPOI.HSSF.Util.HSSFColor.Green.Index, np.excel.GetSheet("S2").GetRow(4).GetCell(2).CellStyle.FillForegroundColor);
        单元格位置 at = cell.位置;
        Assert.Equal(("S2", 2, "C", 3, 5, false), (at.工作表_名称, at.工作表_序号, at.列名, at.列号, at.行号, at.是否合并));
        Assert.Equal("S2  C,5  ", at.ToString());
        单元格位置 byNumber = book["1-b3"].位置;
        Assert.Equal(("S1", 1, "B", 2, 3), (byNumber.工作表_名称, byNumber.工作表_序号, byNumber.列名, byNumber.列号, byNumber.行号));

        Assert.Equal(("AB", 28, "Z", 26), (book.列号转字母(28), book.字母转列号("AB"), new CellCn(np).列号转字母(26), new CellEn(np).ABCToNumber("Z")));
    }

    [Fact]
    public void PollingTimer_runs_its_callback_once_after_the_delay()
    {
        Type type = typeof(NxOp).Assembly.GetType("Polling.PollingTimer");
        object timer = Activator.CreateInstance(type, true);
        int calls = 0;
        Action step = () => calls++;
        Delegate callback = Delegate.CreateDelegate(type.GetNestedType("StepCallback"), step.Target, step.Method);
        DateTime start = DateTime.Now;
        type.GetMethod("StartPolling").Invoke(timer, new object[] { 200, callback });
        while (calls == 0 && DateTime.Now - start < TimeSpan.FromSeconds(5)) Application.DoEvents();
        Assert.True(DateTime.Now - start >= TimeSpan.FromMilliseconds(190));
        DateTime first = DateTime.Now;
        while (DateTime.Now - first < TimeSpan.FromMilliseconds(600)) Application.DoEvents();
        Assert.Equal(1, calls);
    }
}
