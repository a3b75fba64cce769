using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Sky.Script;
using Xunit;

public class WorkbookTests : TempDirTests
{
    string F(string name) => Path.Combine(dir, name);

    NxOp Open(params string[][] rows)
    {
        NxOp np = new NxOp();
        Assert.True(np.Open(MakeRows(rows)));
        return np;
    }

    // an .xls made with NPOI: sheet S1 holds the rows given (cells from A1, null for none), then sheet S2
    string MakeRows(string[][] rows)
    {
        HSSFWorkbook wb = new HSSFWorkbook();
        ISheet s = wb.CreateSheet("S1");
        for (int r = 0; r < rows.Length; r++)
        {
            IRow row = s.CreateRow(r);
            for (int c = 0; c < rows[r].Length; c++)
                if (rows[r][c] != null) row.CreateCell(c).SetCellValue(rows[r][c]);
        }
        wb.CreateSheet("S2").CreateRow(0).CreateCell(0).SetCellValue("two");
        string f = F("t.xls");
        using (FileStream fs = File.Create(f)) wb.Write(fs);
        return f;
    }

    // a saved .xls as NPOI reads it
    internal static HSSFWorkbook Read(string f)
    {
        using (FileStream fs = File.OpenRead(f)) return new HSSFWorkbook(fs);
    }

    static CellObj C(NxOp np, string col, int row, string sheet = "S1") => np.cell.GetCell(new SheetCellPar(sheet, col, row));

    internal static string[] R(params string[] cells) => cells;

    HSSFWorkbook SaveAndRead(NxOp np)
    {
        string f = F("saved.xls");
        Assert.True(np.Save(f));
        return Read(f);
    }

    static string ZText(byte[] picture)
    {
        using (Bitmap bmp = new Bitmap(new MemoryStream(picture)))
            return new ZXing.BarcodeReader { Options = { TryHarder = true } }.Decode(bmp)?.Text;
    }

    [Fact]
    public void Open_change_save_and_read_back()
    {
        NxOp np = Open(R("a", "b"));
        C(np, "B", 1).Value = "changed";
        Assert.True(np.Save());
        Assert.Equal("changed", Read(F("t.xls")).GetSheet("S1").GetRow(0).GetCell(1).StringCellValue);

        NxOp missing = new NxOp();
        Assert.False(missing.Open(F("none.xls")));
        Assert.False(missing.isOen);
        Assert.False(missing.Save(F("x.xls")));
    }

    [Fact]
    public void Sheets_list_get_create_delete_rename_copy_and_sizes()
    {
        NxOp np = Open(R("a"));
        var sh = np.sheet;
        Assert.Equal(new[] { "S1", "S2" }, sh.SheetNames);
        Assert.Equal("S2", sh.GetSheet(2).SheetName);
        Assert.Null(sh.GetSheet(3));
        Assert.Equal(2, sh.NameToNum("S2"));
        Assert.Equal(0, sh.NameToNum("none"));
        Assert.Equal("S1", sh.NumToName(1));
        Assert.NotNull(sh.CreateSheet("N"));
        Assert.Null(sh.CreateSheet("N"));
        sh.RenName("N", "M");
        Assert.True(sh.CopySheet2("S1", "S1c"));
        Assert.Equal("a", sh.GetSheet("S1c").GetRow(0).GetCell(0).StringCellValue);
        Assert.True(sh.DelSheet("S2"));
        Assert.False(sh.DelSheet("S2"));
        Assert.Equal(new[] { "S1", "M", "S1c" }, sh.SheetNames);

        sh.SetRowHeight("S1", 3, 30);
        Assert.Equal(30, sh.GetRowHeight("S1", 3));
        Assert.Equal(sh.GetSheet("S1").DefaultRowHeightInPoints, sh.GetRowHeight("S1", 20));   // a row with no content yet
        sh.SetColumnWidth("S1", "C", 12);
        sh.SetColumnWidth(1, 2, 7);
        Assert.Equal(12, sh.GetColumnWidth("S1", 3));
        Assert.Equal(7 * 256, sh.GetSheet(1).GetColumnWidth(1));
        Assert.Equal(12 * 256, SaveAndRead(np).GetSheet("S1").GetColumnWidth(2));
    }

    [Fact]
    public void Cell_values_formula_and_types()
    {
        NxOp np = Open(R("text"));
        Assert.Equal("text", C(np, "A", 1).Value);
        C(np, "B", 1).SetValue(12.5);
        C(np, "C", 1).SetValue(2.5f);
        C(np, "D", 1).SetValue(true);
        CellObj date = C(np, "E", 1);
        date.SetValue(new DateTime(2024, 3, 5, 14, 5, 9));
        ICellStyle ds = np.excel.CreateCellStyle();
        ds.DataFormat = np.excel.CreateDataFormat().GetFormat("yyyy-mm-dd");
        date.Cell.CellStyle = ds;
        C(np, "F", 1).SetValueFormula("B1*2");
        Assert.Equal(new[] { "12.5", "2.5", "True", "2024-3-5 14:5:9", "B1*2" }, new[] { "B", "C", "D", "E", "F" }.Select(c => C(np, c, 1).Value));
        Assert.Equal(CellType.Numeric, C(np, "B", 1).Cell.CellType);

        CellObj b = C(np, "B", 1);
        b.SetType_String();
        Assert.Equal(CellType.String, b.Cell.CellType);
        b.SetType_Blank();
        Assert.Equal(CellType.Blank, b.Cell.CellType);
        b.SetType_Numeric();
        Assert.Equal(CellType.Numeric, b.Cell.CellType);
        b.SetType_Boolean();
        Assert.Equal(CellType.Boolean, b.Cell.CellType);
        Assert.Equal(CellType.Formula, SaveAndRead(np).GetSheet("S1").GetRow(0).GetCell(5).CellType);
    }

    [Fact]
    public void Cell_styles_merge_copy_and_walk()
    {
        NxOp np = Open(R("a", "b"), R("c", null, "e"));
        C(np, "A", 1).SetFont("Arial", 14, true, 10);
        C(np, "B", 1).SetBackColor(13);
        C(np, "A", 2).SetDQFS(2, 1);
        C(np, "A", 2).SetBK(1, 12, true, true, false, false);
        ICellStyle st = np.excel.CreateCellStyle();
        st.WrapText = true;
        C(np, "C", 2).SetCellStyle(st, 40, 3000);
        // a range: B4:C5 merged, borders around it
        CellObj range = new CellObj(new SheetCellPar("S1", "B", 4, 2, 2), C(np, "B", 4).Cell, np);
        range.SetBK(2, 8, true, true, true, true);
        C(np, "A", 1).Copy(new SheetCellPar("S1", "D", 1));

        HSSFWorkbook wb = SaveAndRead(np);
        ISheet s = wb.GetSheet("S1");
        IFont f = s.GetRow(0).GetCell(0).CellStyle.GetFont(wb);
        Assert.Equal(("Arial", 14.0, FontUnderlineType.Single, (short)10), (f.FontName, f.FontHeightInPoints, f.Underline, f.Color));
        Assert.Equal((FillPattern.SolidForeground, (short)13), (s.GetRow(0).GetCell(1).CellStyle.FillPattern, s.GetRow(0).GetCell(1).CellStyle.FillForegroundColor));
        ICellStyle a2 = s.GetRow(1).GetCell(0).CellStyle;
        Assert.Equal((HorizontalAlignment.Center, VerticalAlignment.Center), (a2.Alignment, a2.VerticalAlignment));
        Assert.Equal((BorderStyle.Thin, BorderStyle.Thin, BorderStyle.None, (short)12), (a2.BorderTop, a2.BorderBottom, a2.BorderLeft, a2.TopBorderColor));
        Assert.True(s.GetRow(1).GetCell(2).CellStyle.WrapText);
        Assert.Equal((40f, 3000), (s.GetRow(1).HeightInPoints, s.GetColumnWidth(2)));
        Assert.Equal("B4:C5", s.GetMergedRegion(0).FormatAsString());
        Assert.Equal(BorderStyle.Medium, s.GetRow(4).GetCell(2).CellStyle.BorderRight);
        Assert.Equal(("a", "Arial"), (s.GetRow(0).GetCell(3).StringCellValue, s.GetRow(0).GetCell(3).CellStyle.GetFont(wb).FontName));

        // merge through CellOp: the merged origin reports its span; CanMergerCell removes the merge
        np.cell.MergerCell(new SheetCellPar("S1", "A", 7, 3, 1));
        Assert.Equal((1, 3), (C(np, "C", 7).par.x, C(np, "C", 7).par.Xrange));
        Assert.True(np.cell.CanMergerCell(new SheetCellPar("S1", "B", 7)));
        Assert.False(np.cell.CanMergerCell(new SheetCellPar("S1", "B", 7)));

        List<string> seen = new List<string>();
        np.cell.While(c => seen.Add(c.par.sheetName + c.par.xABC + c.par.y));
        Assert.Equal(new[] { "S1A1", "S1B1", "S1D1", "S1A2", "S1C2", "S2A1" }, seen);
        Assert.Equal(seen.Count, np.cell.GetAllCell().Count);
    }

    [Fact]
    public void Pictures_qr_and_bar_codes_decode_back()
    {
        NxOp np = Open(R("x"));
        CellObj c = C(np, "A", 1);
        c.SetValueImage(c.CreateQuickMark("https://example.org/报表", 200));
        c.SetValueImage(c.CreateBarCode("12345678", 300));
        Assert.Null(c.CreateBarCode("12a"));
        string jpg = F("p.jpg");
        using (Bitmap b = new Bitmap(20, 10)) b.Save(jpg, System.Drawing.Imaging.ImageFormat.Jpeg);
        Assert.True(C(np, "B", 2).SetValueImage(jpg));
        Assert.False(c.SetValueImage(F("none.png")));
        C(np, "C", 3).SetValueImage(File.ReadAllBytes(jpg), (int)PictureType.JPEG);

        var pics = SaveAndRead(np).GetAllPictures().Cast<HSSFPictureData>().ToList();
        Assert.Equal(new[] { "image/png", "image/png", "image/jpeg", "image/jpeg" }, pics.Select(p => p.MimeType));
        // the stored PNG ends with its IEND chunk: no buffer padding behind it
        Assert.Equal(new byte[] { 0xAE, 0x42, 0x60, 0x82 }, pics[0].Data.Skip(pics[0].Data.Length - 4));
        Assert.Equal("https://example.org/报表", ZText(pics[0].Data));
        // short content gains "01" for each digit it lacks of 12
        Assert.Equal("0101010112345678", ZText(pics[1].Data));
    }

    [Fact]
    public void Comments_and_text_boxes()
    {
        NxOp np = Open(R("x"));
        C(np, "A", 1).SetComment("old");
        C(np, "A", 1).SetComment("note");      // replaces the cell's comment
        Assert.Equal("note", C(np, "A", 1).GetComment());
        Assert.Equal("", C(np, "B", 1).GetComment());
        C(np, "B", 2).DrawTextBox("boxed", "Arial", 12, 10, 0, 0, 0, 0, true, 12);

        HSSFWorkbook wb = SaveAndRead(np);
        ISheet s = wb.GetSheet("S1");
        Assert.Equal("note", s.GetRow(0).GetCell(0).CellComment.String.String);
        HSSFTextbox box = ((HSSFPatriarch)s.DrawingPatriarch).Children.OfType<HSSFTextbox>().Single(t => !(t is HSSFComment));
        Assert.Equal(("boxed", 1, 1), (box.String.String, box.Anchor is HSSFClientAnchor a ? a.Col1 : -1, ((HSSFClientAnchor)box.Anchor).Row1));
    }

    [Fact]
    public void Template_fill_with_markers_options_and_rich_fonts()
    {
        NxOp np = Open(R("姓名：{name}！", "{n}", "{f}"), R("{qr}", "{bar}", "{img}"), R("gone{x}_DHT"), R("key in key", "abcdef", "nokey"), R("{t}", null, "abcdef"));
        string png = F("i.png");
        using (Bitmap b = new Bitmap(8, 8)) b.Save(png, System.Drawing.Imaging.ImageFormat.Png);
        C(np, "A", 1).ReplaceRich("{name}", "张三", "");
        C(np, "B", 1).ReplaceRich("{n}", "42", "");
        C(np, "C", 1).ReplaceRich("{f}", "42", "xбFORMULA");
        C(np, "A", 2).ReplaceRich("{qr}", "QR-1", "xб生成二维码");
        C(np, "B", 2).ReplaceRich("{bar}", "123456789012", "xб生成条码");
        C(np, "C", 2).ReplaceRich("{img}", png, "xб插入图片");
        C(np, "A", 3).ReplaceRich(new List<RePar> { new RePar("{x}", "") }, null);
        C(np, "A", 1, "S2").ReplaceRich("two", "two_DSHT", "");
        C(np, "A", 4).SetKeyRich("key", "Arial", 16, 10);
        C(np, "B", 4).SetPointRich(2, 3, "Arial", 16, 10);
        C(np, "C", 4).SetKeyRich("zz", "Arial", 16, 10);
        C(np, "C", 4).SetPointRich(1, 99, "Arial", 16, 10);
        C(np, "A", 5).ReplaceRich(new List<RePar> { new RePar("{t}", "abc") { fontSize = 20 } }, "");
        C(np, "B", 5).SetKeyRich("k", "Arial", 16, 10);     // an empty cell: nothing to style
        C(np, "B", 5).SetPointRich(1, 2, "Arial", 16, 10);
        C(np, "C", 5).SetPointRich(3, -1, "Arial", 16, 10);  // -1: to the end

        HSSFWorkbook wb = SaveAndRead(np);
        ISheet s = wb.GetSheet("S1");
        Assert.Equal(1, wb.NumberOfSheets);
        Assert.Equal("姓名：张三！", s.GetRow(0).GetCell(0).StringCellValue);
        Assert.Equal((CellType.Numeric, 42.0), (s.GetRow(0).GetCell(1).CellType, s.GetRow(0).GetCell(1).NumericCellValue));
        Assert.Equal((CellType.String, "42"), (s.GetRow(0).GetCell(2).CellType, s.GetRow(0).GetCell(2).StringCellValue));
        var pics = wb.GetAllPictures().Cast<HSSFPictureData>().ToList();
        Assert.Equal(3, pics.Count);
        Assert.Equal(new[] { "QR-1", "123456789012" }, pics.Take(2).Select(p => ZText(p.Data)));
        Assert.Null(s.GetRow(2));
        HSSFRichTextString k = (HSSFRichTextString)s.GetRow(3).GetCell(0).RichStringCellValue;
        Func<HSSFRichTextString, int, double> pt = (t, i) => wb.GetFontAt(t.GetFontAtIndex(i)).FontHeightInPoints;
        Assert.Equal(new[] { 16.0, 16, 16, 10, 10, 10, 10, 16, 16, 16 }, Enumerable.Range(0, 10).Select(i => pt(k, i)));
        HSSFRichTextString p = (HSSFRichTextString)s.GetRow(3).GetCell(1).RichStringCellValue;
        Assert.Equal(new[] { 10.0, 16, 16, 10, 10, 10 }, Enumerable.Range(0, 6).Select(i => pt(p, i)));
        HSSFRichTextString all = (HSSFRichTextString)s.GetRow(3).GetCell(2).RichStringCellValue;
        Assert.Equal(("nokey", 16.0), (all.String, pt(all, 4)));
        HSSFRichTextString one = (HSSFRichTextString)s.GetRow(4).GetCell(0).RichStringCellValue;
        Assert.Equal(("abc", 20.0), (one.String, pt(one, 2)));
        HSSFRichTextString end = (HSSFRichTextString)s.GetRow(4).GetCell(2).RichStringCellValue;
        Assert.Equal(new[] { 10.0, 10, 16, 16, 16, 16 }, Enumerable.Range(0, 6).Select(i => pt(end, i)));
    }

    [Fact]
    public void Auto_fit_grows_height_and_width_and_shrinks_font()
    {
        string longText = new string('x', 60);
        NxOp np = Open(R(longText, longText, longText));
        CellObj a = C(np, "A", 1), b = C(np, "B", 1), c = C(np, "C", 1);
        double w0 = b.width, h0 = a.height;
        Assert.True(a.SetAutoHeight() > h0 * 4);
        Assert.True(a.isAutoWrap);
        // the wrap is A1's own: B1 and C1, which share its style, stay unwrapped
        Assert.True(b.SetAutoWidth() > w0 * 4);
        Assert.False(b.isAutoWrap);
        Assert.True(c.SetAutoFont() < 0.5);
        Assert.True(np.excel.GetFontAt(c.Cell.RichStringCellValue is HSSFRichTextString r ? r.GetFontAtIndex(0) : (short)0).FontHeightInPoints < 5);
        Assert.Equal(10, np.excel.GetFontAt(0).FontHeightInPoints);
        CellObj empty = C(np, "D", 1);
        empty.isAutoWrap = true;
        Assert.Equal(1, empty.SetAutoFont(1d, true));   // an empty text has no height to fit
    }

    [Fact]
    public void Reading_runs_right_and_down()
    {
        NxOp np = Open(R("a", "b", "c"), R("d", null, "f"), R("g", "h", "i"));
        Assert.Equal(new[] { "b", "c" }, C(np, "B", 1).Get向右取值());
        Assert.Equal(new[] { "d", "", "f", "" }, C(np, "A", 2).Get向右取值(4));
        Assert.Equal(new[] { "a", "d", "g" }, C(np, "A", 1).Get向下取值());
        Assert.Equal(new[] { "b" }, C(np, "B", 1).Get向下取值(1));
        var block = C(np, "B", 2).Get向右下取值(2);
        Assert.Equal(new[] { "|f", "h|i" }, block.Select(r => string.Join("|", r)));
        np.cell.MergerCell(new SheetCellPar("S1", "A", 3, 2, 1));
        Assert.Equal(new[] { "g", "i" }, C(np, "A", 3).Get向右取值());
    }

    [Fact]
    public void Template_rows_insert_delete_copy()
    {
        NxOp np = Open(R("t1", "t2"), R("end"));
        var sh = np.sheet;
        sh.SetRowHeight(1, 1, 25);
        sh.InsertAndCopyNew(1, 1, 2, 2, (src, dst) => src.par.x == 2);
        Assert.Equal(new[] { "t1|t2", "t1|", "t1|", "end|" }, Rows(np, 4));
        sh.CopyRow(1, 1, 6);
        sh.CopyRows(1, 1, 7, 2);
        sh.CopyRowNew(1, 1, 9, 1);
        Assert.Equal(new[] { "t1|t2", "t1|t2", "t1|t2", "t1|t2" }, Rows(np, 9).Skip(5));
        Assert.Equal(25, sh.GetRowHeight(1, 7));
        sh.InsertRowX(1, 2, 1);
        Assert.Equal(new[] { "t1|t2", "|", "t1|" }, Rows(np, 3));
        sh.DeleteRowX(1, 1);
        Assert.Null(sh.GetSheet(1).GetRow(0));
        sh.DeleteRowX(1, 1);   // a row with no content
    }

    static string[] Rows(NxOp np, int n) => Enumerable.Range(1, n).Select(y => C(np, "A", y).Value + "|" + C(np, "B", y).Value).ToArray();

    [Fact]
    public void Sheet_as_table()
    {
        MakeRows(new[] { R("名", "名", "名", "值", " ", "after"), R("a", "b", "c", "1"), R("d", "", "", "2"), R(), R("x") });
        ExcelPar ep = new ExcelPar { path = F("t.xls"), 字段所在列 = 1 };
        Assert.True(ep.Open());
        Assert.Equal(new[] { "S1", "S2" }, ep.GetTableNames());
        Assert.Equal(new[] { "名", "名", "名", "值" }, ep.GetTableZD("S1"));
        Assert.Empty(ep.GetTableZD("none"));
        var dt = ep.GetTable("S1");
        Assert.Equal(new[] { "名", "名1", "名2", "值" }, dt.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
        Assert.Equal(new[] { "a,b,c,1", "d,,,2" }, dt.Rows.Cast<System.Data.DataRow>().Select(r => string.Join(",", r.ItemArray)));
        Assert.False(new ExcelPar { path = F("none.xls") }.Open());
    }

    [Fact]
    public void Export_pdf_and_one_image_a_page()
    {
        string xls = MakeRows(new[] { R("Report", "42") });
        Assert.True(NxOp.ToPDF(xls, F("out/r.pdf")));
        string pdf = File.ReadAllText(F("out/r.pdf"), System.Text.Encoding.GetEncoding("ISO-8859-1"));
        Assert.StartsWith("%PDF", pdf);
        Assert.Contains("(Report) Tj", pdf);
        Assert.Contains("/Count 2", pdf);

        string img = F("img") + "/";
        Assert.True(NxOp.ToImage(xls, img, -1, 96, "png"));
        Assert.Equal(new[] { "pt-1.png", "pt-2.png" }, Directory.GetFiles(img).Select(Path.GetFileName).OrderBy(n => n));
        Assert.Equal(0x89, File.ReadAllBytes(img + "pt-1.png")[0]);
        Assert.True(NxOp.ToImage(xls, img, 2, 96, "jpg"));
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, File.ReadAllBytes(img + "pt-1.jpg").Take(2));
        Assert.False(NxOp.ToImage(xls, img, 3));
    }
}
