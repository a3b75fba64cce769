using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CoreSYS;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using SuperExcel.ExcelCore;
using Xunit;
using static WorkbookTests;
using Excel = Microsoft.Office.Interop.Excel;

public class ExcelOpTests : TempDirTests
{
    string F(string name) => Path.Combine(dir, name);

    // a new .xls made with NPOI: sheet S1 holds the rows given from A1 (null for none), sheet S2 holds "two" in A1
    string Make(params string[][] rows)
    {
        HSSFWorkbook wb = new HSSFWorkbook();
        ISheet s = wb.CreateSheet("S1");
        for (int r = 0; r < rows.Length; r++)
            for (int c = 0; c < rows[r].Length; c++)
                if (rows[r][c] != null) (s.GetRow(r) ?? s.CreateRow(r)).CreateCell(c).SetCellValue(rows[r][c]);
        wb.CreateSheet("S2").CreateRow(0).CreateCell(0).SetCellValue("two");
        string f = F("t.xls");
        using (FileStream fs = File.Create(f)) wb.Write(fs);
        return f;
    }

    ExcelOp Open(params string[][] rows)
    {
        ExcelOp op = new ExcelOp();
        Assert.True(op.OpenFile(Make(rows)));
        return op;
    }

    static string Text(HSSFWorkbook wb, string sheet, int row, int col) => wb.GetSheet(sheet).GetRow(row)?.GetCell(col)?.ToString() ?? "";

    static SheetCell SC(int sheet, string col, int row) => new SheetCell(sheet, new Cell(col, row));

    [Fact]
    public void Open_save_save_as_save_copy_and_close()
    {
        ExcelOp op = Open(R("a", "b"));
        Assert.False(op.Saved);
        Assert.True(op.CellText.SetCellText(1, new Cell(2, 1), "changed"));
        Assert.True(op.Saved);
        Assert.True(op.SaveActiveWorkbook());
        Assert.Equal("changed", Text(Read(F("t.xls")), "S1", 0, 1));

        op.CellText.SetCellText("S2", 1, 1, "as");
        op.SaveActiveWorkbookAs(F("as.xls"));
        Assert.Equal((F("as.xls"), "as"), (op.file, Text(Read(F("as.xls")), "S2", 0, 0)));
        Assert.Equal("two", Text(Read(F("t.xls")), "S2", 0, 0));
        op.CellText.SetCellText(1, new Cell(1, 1), "copy");
        op.SaveCopyOfActiveWorksheetAs(F("copy.xls"));
        Assert.Equal(("copy", F("as.xls")), (Text(Read(F("copy.xls")), "S1", 0, 0), op.file));

        // closing with unsaved work saves it to a new file beside the program
        string[] before = Directory.GetFiles(OSEnvironment.RunPath_Dir(), "临时文档保存*.xls");
        op.CloseExcel();
        string[] temp = Directory.GetFiles(OSEnvironment.RunPath_Dir(), "临时文档保存*.xls").Except(before).ToArray();
        Assert.Single(temp);
        Assert.Equal("copy", Text(Read(temp[0]), "S1", 0, 0));
        File.Delete(temp[0]);
        Assert.Equal("", op.file);
        Assert.Null(op.wb);
        Assert.False(op.OpenFile(F("none.xls")));
        Assert.False(op.SaveActiveWorkbook());   // no workbook open
        op.CloseExcel();
    }

    [Fact]
    public void Cell_text_by_number_and_name_merged_replace_and_walk()
    {
        ExcelOp op = Open(R("a", "b"), R(null, "x-code-y"));
        CellText ct = op.CellText;
        Assert.Equal(("a", "b", "two"), (ct.GetCellText(1, new Cell(1, 1)), ct.GetCellText(SC(1, "B", 1)), ct.GetCellText("S2", 1, 1)));
        Assert.True(ct.SetCellText("S2", new Cell("B", 3), "名"));
        Assert.Equal("名", ct.GetCellText("S2", new Cell(2, 3)));
        Assert.False(ct.SetCellText("none", 1, 1, "x"));
        Assert.Equal("", ct.GetCellText(null));

        // a merged block answers and is written by its origin
        Assert.True(op.Merger.MergerCell(1, new Cell(1, 3), new Cell(2, 4)));
        Assert.True(ct.SetCellText(SC(1, "B", 4), "m"));
        Assert.Equal(("m", "m"), (ct.GetCellText(SC(1, "A", 3)), ct.GetCellText(SC(1, "B", 4))));

        Assert.True(ct.CellRe(SC(1, "B", 2), "code", "X"));
        Assert.True(ct.CellRe(SC(1, "A", 1), "a", "whole"));
        Assert.False(ct.CellRe(SC(1, "A", 1), "none", "X"));
        Assert.Equal(("x-X-y", "whole"), (ct.GetCellText(SC(1, "B", 2)), ct.GetCellText(SC(1, "A", 1))));

        List<string> seen = new List<string>();
        ct.WhileCell((c, t) => { if (t != "") seen.Add(c.ToString() + t); return true; });
        Assert.Equal(new[] { "[1][A|1]whole", "[1][A|3]m", "[1][A|4]m", "[1][B|1]b", "[1][B|2]x-X-y", "[1][B|3]m", "[1][B|4]m", "[2][A|1]two", "[2][B|3]名" }, seen);
        op.CloseExcel();
    }

    [Fact]
    public void Merge_unmerge_and_merge_range()
    {
        ExcelOp op = Open(R("keep", "lost"), R("lost", "lost"));
        Merger m = op.Merger;
        Assert.Null(m.GetMergerRange(1, new Cell(1, 1)));
        Assert.True(m.MergerCell("S1", new Cell(1, 1), new Cell(2, 2)));
        CellRange r = m.GetMergerRange(SC(1, "B", 2));
        Assert.Equal((1, 1, 1, 2, 2), (r.sheetNum, r.startCell.x, r.startCell.y, r.endCell.x, r.endCell.y));
        op.SaveActiveWorkbook();
        HSSFWorkbook saved = Read(op.file);
        Assert.Equal(("A1:B2", "keep", ""), (saved.GetSheet("S1").GetMergedRegion(0).FormatAsString(), Text(saved, "S1", 0, 0), Text(saved, "S1", 0, 1)));

        Assert.True(m.MergerCellCancel(SC(1, "B", 1)));
        Assert.Null(m.GetMergerRange("S1", new Cell(1, 1)));
        Assert.False(m.MergerCellCancel(null));
        Assert.False(m.MergerCell(9, new Cell(1, 1), new Cell(2, 2)));
        op.CloseExcel();
    }

    [Fact]
    public void Cell_formats_sizes_alignment_colour_and_fonts()
    {
        ExcelOp op = Open(R("a", "bold part"));
        CellFormat cf = op.CellFormat;
        Assert.True(cf.SetBorderAround("S1", new Cell(1, 1), BorderAround.双线));
        Assert.True(cf.WidthAndHeight(SC(1, "A", 1), 20, 30));
        Assert.Equal((20.0, 30.0), (cf.GetWidth(1, new Cell(1, 1)), cf.GetHeight("S1", new Cell(1, 1))));
        Assert.True(cf.SetHorizontalAlignment(SC(1, "A", 1), XHAlign.居中));
        Assert.True(cf.SetVerticalAlignment(1, new Cell(1, 1), XVAlign.靠上));
        Assert.True(cf.SetIsWrap("S1", new Cell(1, 1), true));
        Assert.True(cf.SetCellColor(SC(1, "A", 1), ColorIndex.黄色));
        CellFormatRead f = cf.GetCellFormat(SC(1, "A", 1));
        Assert.Equal((BorderAround.双线, 20.0, 30.0, XHAlign.居中, XVAlign.靠上), (f.BorderAround, f.width, f.height, f.HorizontalAlignment, f.VerticalAlignment));

        // the format lands on the target's own sheet, the source sheet's cell stays as it was
        Assert.True(cf.CellFormatCopy(SC(1, "A", 1), SC(2, "C", 3)));
        Assert.Equal(XHAlign.居中, cf.GetCellFormat(SC(2, "C", 3)).HorizontalAlignment);
        Assert.Equal(XHAlign.常规, cf.GetCellFormat(SC(1, "C", 3)).HorizontalAlignment);
        f.width = 5;
        Assert.True(cf.SetCellFormat(SC(1, "B", 5), f));
        Assert.Equal(5.0, cf.GetWidth(SC(1, "B", 5)));

        // a merged cell: its block is set together and measured over all its columns
        op.Merger.MergerCell(1, new Cell(4, 1), new Cell(5, 1));
        Assert.Null(cf.GetCellFormat(SC(1, "E", 1)));
        Assert.True(cf.SetBorderAround(SC(1, "E", 1), BorderAround.实线));
        Assert.True(cf.WidthAndHeight(1, new Cell(4, 1), 7, 30));
        Assert.True(cf.WidthAndHeight(1, new Cell(5, 1), 8, 30));
        Assert.Equal((15.0, 15.0), (cf.GetWidth(1, new Cell(4, 1)), cf.GetWidth(1, new Cell(5, 1))));

        TextFormat tf = op.TextFormat;
        Assert.True(tf.SetCellFont(SC(1, "A", 1), new FontX("Arial", 14, Underline: true, ColorIndex: ColorIndex.红色)));
        FontX a = tf.GetCellFont("S1", new Cell(1, 1));
        Assert.Equal(("Arial", 14, true, false, ColorIndex.红色), (a.Name, a.Size, a.Underline, a.Bold, a.ColorIndex));
        // characters 2 to 4 (end not included) of "bold part" bold and blue
        Assert.True(tf.SetCellFont(SC(1, "B", 1), 2, 5, new FontX(Bold: true, ColorIndex: ColorIndex.蓝色)));
        Assert.Equal((true, ColorIndex.蓝色), (tf.GetCellFont_(SC(1, "B", 1), 4, 5).Bold, tf.GetCellFont_(1, new Cell(2, 1), 2, 3).ColorIndex));
        Assert.False(tf.GetCellFont_(SC(1, "B", 1), 5, 9).Bold || tf.GetCellFont_(SC(1, "B", 1), 1, 2).Bold);

        op.SaveActiveWorkbook();
        HSSFWorkbook wb = Read(op.file);
        ICell a1 = wb.GetSheet("S1").GetRow(0).GetCell(0), b1 = wb.GetSheet("S1").GetRow(0).GetCell(1);
        Assert.Equal((BorderStyle.Double, HorizontalAlignment.Center, true, (short)13), (a1.CellStyle.BorderLeft, a1.CellStyle.Alignment, a1.CellStyle.WrapText, a1.CellStyle.FillForegroundColor));
        Assert.Equal(BorderStyle.Thin, wb.GetSheet("S1").GetRow(0).GetCell(4).CellStyle.BorderTop);
        HSSFRichTextString rich = (HSSFRichTextString)b1.RichStringCellValue;
        Assert.True(wb.GetFontAt(rich.GetFontAtIndex(3)).IsBold);
        Assert.Equal(HorizontalAlignment.Center, wb.GetSheet("S2").GetRow(2).GetCell(2).CellStyle.Alignment);
        op.CloseExcel();
    }

    [Fact]
    public void Sheets_count_names_new_rename_copy_delete_move_activate()
    {
        ExcelOp op = Open(R("one"));
        Sheet sh = op.Sheet;
        Assert.Equal((2, -1), (sh.GetSheetCount(), sh.GetSheetNum("none")));
        Assert.True(sh.NewSheet("N"));
        // a name in use: false, and the sheet added for it goes again; nothing is moved
        Assert.False(sh.NewSheet("S2"));
        Assert.False(sh.NewSheet("S1", 1));
        Assert.True(sh.NewSheet("First", 2));
        Assert.True(sh.ChangeSheetName("N", "M"));
        Assert.False(sh.ChangeSheetName(1, "S1"));
        Assert.Equal(new[] { "M", "First", "S1", "S2" }, sh.GetAllSheetNames());

        // a copy takes the position asked for, later or earlier than its source
        Assert.True(sh.CopySheet("S1", 5));
        Assert.Equal(("S1 (2)", "one"), (sh.GetSheetName(5), op.CellText.GetCellText(5, new Cell(1, 1))));
        Assert.True(sh.CopySheet(2, 1));
        Assert.Equal("First (2)", sh.GetSheetName(1));
        Assert.False(sh.CopySheet(1, 0));

        Assert.True(sh.DelSheet("First (2)"));
        Assert.False(sh.DelSheet("none"));
        Assert.True(sh.MoveSheet("First", 4));
        Assert.True(sh.MoveSheet(5, 1));
        Assert.False(sh.MoveSheet(1, 0));
        Assert.Equal(new[] { "S1 (2)", "M", "S1", "S2", "First" }, sh.GetAllSheetNames());
        Assert.True(sh.SetActivationSheet("M"));
        Assert.Equal(("M", 2), (sh.ActivationSheetName, sh.ActivationSheetNum));
        Assert.False(sh.SetActivationSheet(99));

        op.SaveActiveWorkbook();
        HSSFWorkbook wb = Read(op.file);
        Assert.Equal(sh.GetAllSheetNames(), Enumerable.Range(0, wb.NumberOfSheets).Select(wb.GetSheetName));
        Assert.Equal("M", wb.GetSheetName(wb.ActiveSheetIndex));
        op.CloseExcel();
    }

    [Fact]
    public void Rows_and_columns_insert_and_delete()
    {
        ExcelOp op = Open(R("a1", "b1", "c1"), R("a2", "b2", "c2"));
        RowColumn rc = op.RowColumn;
        string T(string c, int y) => op.CellText.GetCellText(1, new Cell(c, y));
        Assert.True(rc.InsertRow(1, 1));
        Assert.Equal(("", "a1", "a2"), (T("A", 1), T("A", 2), T("A", 3)));
        Assert.True(rc.InsertColumn("S1", 1));
        Assert.Equal(("", "a1"), (T("A", 2), T("B", 2)));
        Assert.True(rc.InsertColumn(1, "C"));
        Assert.Equal(("a1", "", "b1", "c1"), (T("B", 2), T("C", 2), T("D", 2), T("E", 2)));
        Assert.True(rc.DeleteRow("S1", 1));
        Assert.Equal("a1", T("B", 1));
        Assert.True(rc.DeleteColumn(1, 1));
        Assert.True(rc.DeleteColumn("S1", "B"));
        Assert.Equal(("a1", "b1", "c2"), (T("A", 1), T("B", 1), T("C", 2)));
        Assert.False(rc.InsertRow("none", 1));
        op.SaveActiveWorkbook();
        Assert.Equal("a2 b2 c2", string.Join(" ", Read(op.file).GetSheet("S1").GetRow(1).Cells.Select(c => c.ToString())));
        op.CloseExcel();
    }

    [Fact]
    public void Print_to_files_and_by_a_saved_print_conf()
    {
        // a page break after row 2 gives sheet 1 two pages
        string f = Make(R("p0"), R("p1"), R("p2"), R("p3"));
        HSSFWorkbook b = Read(f);
        b.GetSheetAt(0).SetRowBreak(1);
        using (FileStream fs = File.Create(f)) b.Write(fs);
        ExcelOp op = new ExcelOp();
        Assert.True(op.OpenFile(f));
        string printer = F("printer.txt");
        string Printed() => File.ReadAllText(printer).Replace("\n", "|");

        op.Print.Printf(printer, "S1", 1, 2, 2, false, false);
        Assert.Equal("p0|p1|\fp0|p1|\fp2|p3|\fp2|p3|", Printed());
        op.Print.Printf(printer, 1, 2, false, true);
        Assert.Equal("p0|p1|\fp2|p3|\fp0|p1|\fp2|p3|", Printed());
        op.Print.PrintfAllSheets(printer, 1, false, true);
        Assert.Equal("p0|p1|\fp2|p3|\ftwo|", Printed());
        op.Print.PrintfAllSheets(printer, 2, 3, 1, false, true);
        Assert.Equal("p2|p3|\ftwo|", Printed());

        string cwd = Environment.CurrentDirectory;
        try
        {
            Environment.CurrentDirectory = dir;
            op.Print.PrintfMyName("any printer", 2, 1, false, true);
            Assert.Equal("two\n", File.ReadAllText(F("t_2")));

            // a PrintConf saved and read back through XmlIO: every sheet to its own file
            PrintConf pc = PrintConf.Read(F("print.xml"));
            pc.defPrintName = "any printer";
            pc.workName = "全部分表";
            pc.fenNum = 1;
            pc.Save();
            File.Delete(F("t_2"));
            op.Print.ShowPrintConfig(PrintConf.Read(F("print.xml")));
            Assert.Equal(("p0\np1\n\fp2\np3\n", "two\n"), (File.ReadAllText(F("t_1")), File.ReadAllText(F("t_2"))));
            Assert.Equal(f, op.file);
            Assert.Empty(Directory.GetFiles(Path.Combine(OSEnvironment.RunPath, "打印表")));

            pc.workName = "2";
            pc.defPrintName = printer;
            op.Print.ShowPrintConfig(pc);
            Assert.Equal("two|", Printed());
            // one sheet in page-range mode: its second page only
            pc.workName = "1";
            pc.pageType = PageType.页码范围;
            pc.sPage = pc.ePage = "2";
            op.Print.ShowPrintConfig(pc);
            Assert.Equal("p2|p3|", Printed());
        }
        finally
        {
            Environment.CurrentDirectory = cwd;
        }
        op.CloseExcel();
    }

    [Fact]
    public void Selecting_cells_raises_the_select_event()
    {
        ExcelOp op = Open(R("a"));
        List<string> got = new List<string>();
        op.OnSelectCellEvent += (c, n) => got.Add(string.Join(" ", c.Select(x => x.ToString())) + " / " + string.Join(" ", n.Select(x => x.ToString())));
        ((Excel.Worksheet)op.wb.Worksheets[2]).get_Range("B3").Select();
        // an area that is not one cell is answered by the first area's top-left cell
        ((Excel.Worksheet)op.wb.Worksheets["S1"]).get_Range("C2,D4:E5").Select();
        Assert.Equal(new[] { "[2][B|3] / [S2][B|3]", "[1][C|2] [1][C|2] / [S1][C|2] [S1][C|2]" }, got);
        Assert.Equal(2, op.sheetCellList.Count);

        Excel.Worksheet s1 = (Excel.Worksheet)op.wb.Worksheets[1];
        op.CloseExcel();
        s1.get_Range("A1").Select();
        Assert.Equal(2, got.Count);
    }
}
