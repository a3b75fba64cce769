using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CoreSYS.IO;
using LANRIVEX.Frame;
using SourceGrid;
using SuperExcel.NOPI;
using Xunit;
using static CoreUIControlTests;
using static CoreUIDialogTests;
using static MainWindowTests;

public class TableBrowTests
{
    // a new user's table: code, name, count
    static DataTable Table()
    {
        DataTable t = new DataTable("货品");
        t.Columns.Add("编号");
        t.Columns.Add("名称");
        t.Columns.Add("数量", typeof(int));
        t.Rows.Add("A1", "苹果", 5);
        t.Rows.Add("A2", "梨", 0);
        t.Rows.Add("A1", "桃", 12);
        return t;
    }

    static Point Centre(TableBrow b, int row, int column)
    {
        Rectangle r = b.grid.PositionToRectangle(new Position(row, column));
        return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
    }

    static readonly Type xplat = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");

    // a key message (WM_KEYDOWN 0x100, WM_CHAR 0x102) to the control that holds Mono's keyboard focus, where an X
    // key press goes
    static void Key(int message, int key)
    {
        IntPtr focus = (IntPtr)xplat.GetMethod("GetFocus", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
        Type msg = xplat.Assembly.GetType("System.Windows.Forms.Msg");
        xplat.GetMethod("SendMessage", BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null)
            .Invoke(null, new object[] { focus, Enum.ToObject(msg, message), (IntPtr)key, IntPtr.Zero });
        Application.DoEvents();
    }

    // the user clicks a cell and types its new text (no text: F2 and Backspace clear it) and Enter; meanwhile comes
    // while the cleared cell's edit is under way
    static void Edit(TableBrow b, int row, int column, string text, Action meanwhile = null)
    {
        Point p = Centre(b, row, column);
        Click(b.grid, p.X, p.Y);
        if (text == "" || meanwhile != null)
        {
            Key(0x100, (int)Keys.F2);
            for (int i = 0; i < 8; i++) Key(0x102, '\b');
            meanwhile?.Invoke();
        }
        foreach (char c in text) Key(0x102, c);
        Key(0x100, (int)Keys.Enter);
    }

    static Color Pixel(TableBrow b, int row, int column)
    {
        Rectangle r = b.grid.PositionToRectangle(new Position(row, column));
        return Shot(b.grid).GetPixel(r.X + 3, r.Y + 3);
    }

    [Fact]
    public void A_table_shows_its_header_and_rows_and_an_edited_cell_goes_into_the_table()
    {
        DataTable t = Table();
        t.Rows[0]["名称"] = "红富士苹果(山东烟台,一级果,每箱十公斤)";
        t.Columns.Add("x");
        using (TableBrow b = new TableBrow())
        using (Form f = Host(b))
        {
            int edits = 0;
            b.editFun = () => edits++;
            b.init(t);
            Assert.Equal(new object[] { "行", "编号", "名称", "数量" }, Enumerable.Range(0, 4).Select(c => b.grid[0, c].Value));
            Assert.Equal(new object[] { 2, "A2", "梨", "0" }, Enumerable.Range(0, 4).Select(c => b.grid[2, c].Value));
            // autosized widths kept within 24..128
            Assert.Equal(new[] { 128, 24 }, new[] { b.grid.Columns[2].Width, b.grid.Columns[4].Width });
            Assert.Equal(SystemColors.Control.ToArgb(), Pixel(b, 0, 2).ToArgb());
            Assert.Equal(Color.White.ToArgb(), Pixel(b, 3, 3).ToArgb());

            Edit(b, 2, 3, "7");
            Assert.Equal(7, t.Rows[1]["数量"]);
            Assert.Equal("7", b.grid[2, 3].Value);
            Assert.Equal(1, edits);
            Edit(b, 1, 2, "Kiwi");    // typing into another cell starts an edit again
            Assert.Equal(("Kiwi", 2), (t.Rows[0]["名称"], edits));

            // a header bubble that closes by its timer leaves the edit under way
            b.禁用检查 = false;
            Point h = Centre(b, 0, 3);
            Mouse(b.grid, "MouseMove", h.X, h.Y);
            Edit(b, 3, 2, "Fig", () => { Pump(2700); Assert.Empty(Application.OpenForms.OfType<Steep>()); });
            Assert.Equal("Fig", t.Rows[2]["名称"]);
        }
    }

    [Fact]
    public void Column_checks_mark_failed_cells_red_and_repeats_light_red_until_they_are_fixed()
    {
        using (TableBrow b = new TableBrow())
        using (Form f = Host(b))
        {
            b.init(Table());
            b.SetZDCheckScript("数量", "<<1");   // more than 1
            b.SetZDCheckScript("编号", "??");    // no repeats
            b.UpCheckALL();
            Assert.Same(ColorConfig.红字, b.grid[2, 3].View);
            Assert.Same(ColorConfig.浅红背景, b.grid[1, 1].View);
            Assert.Same(ColorConfig.浅红背景, b.grid[3, 1].View);
            Assert.Same(ColorConfig.普通, b.grid[2, 1].View);
            Assert.Equal(Color.FromArgb(255, 191, 193), Pixel(b, 1, 1));

            Edit(b, 3, 1, "A3");
            Edit(b, 2, 3, "4");
            Assert.Equal(new[] { ColorConfig.普通 }, new[] { b.grid[1, 1].View, b.grid[3, 1].View, b.grid[2, 3].View }.Distinct());
            Assert.Equal(Color.White.ToArgb(), Pixel(b, 1, 1).ToArgb());

            // one column, then one cell, rechecked
            b.SetZDCheckScript("数量", ">>10");  // less than 10
            b.UpCheckZD(3);
            b.UpView();
            Assert.Same(ColorConfig.红字, b.grid[3, 3].View);
            b.UpCheckCell(3, 3, "<<10");
            b.UpView();
            Assert.Same(ColorConfig.普通, b.grid[3, 3].View);
        }
    }

    [Fact]
    public void Rows_values_and_misfits_are_found_in_the_shown_table()
    {
        using (TableBrow b = new TableBrow())
        using (Form f = Host(b))
        {
            b.init(Table());
            Assert.Equal(new[] { "编号", "名称", "数量" }, b.GetZDList());
            Assert.Equal("梨", b.GetValue("名称", 2));
            Assert.Equal(new[] { "5", "0", "12" }, b.GetColTexts("数量"));
            Assert.Equal(new[] { 1, 3 }, b.FindRow("A1", "编号"));
            // marking: the repeats' row numbers red, their rows light red
            Assert.Equal(new[] { 1, 3 }, b.FindRow("A1", "编号", true));
            b.UpView();
            Assert.Equal(new[] { ColorConfig.序号错误, ColorConfig.序号普通, ColorConfig.序号错误 }, new[] { b.grid[1, 0].View, b.grid[2, 0].View, b.grid[3, 0].View });
            Assert.Same(ColorConfig.浅红背景, b.grid[3, 2].View);

            Assert.Equal(new[] { 3 }, b.FindVoid("名称", new List<string> { "苹果", "梨" }));
            // a code's name must be the listed one; a listed note is reported apart
            var notes = new List<int>();
            Assert.Equal(new[] { 3 }, b.FindVoid2("编号", new List<string> { "A1", "A2" }, new List<string> { "苹果", "梨" }, new List<string> { "", "缺货" }, "名称", ref notes));
            Assert.Equal(new[] { 2 }, notes);
        }
    }

    [Fact]
    public void The_header_menu_edits_the_column_rule_in_the_rule_editor_and_the_column_is_rechecked()
    {
        KZSX units = new KZSX { name = "单位", names = new List<kzdat> { new kzdat("箱") } };
        kzOp.k.sxs.Add(units);
        try
        {
            using (TableBrow b = new TableBrow())
            using (Form f = Host(b))
            {
                b.init(Table());
                b.SetZDCheckScript("数量", "<<100");
                ContextMenuStrip menu = Field<ContextMenuStrip>(b, "hsc");
                Point h = Centre(b, 0, 3);
                Mouse(b.grid, "MouseDown", h.X, h.Y, 1, MouseButtons.Right);
                Assert.Null(b.selHeader);      // checking is off at first: no menu
                b.禁用检查 = false;
                Mouse(b.grid, "MouseMove", h.X, h.Y);
                Assert.Equal("验证公式:<<100 ", Application.OpenForms.OfType<Steep>().Last().Controls[0].Text);
                Mouse(b.grid, "MouseDown", h.X, h.Y, 1, MouseButtons.Right);
                Assert.Same(b.grid[0, 3], b.selHeader);

                CheckGZForm editor = null;
                string opened = null, inserted = null;
                WhenOpen(w => w is CheckGZForm, w =>
                {
                    editor = (CheckGZForm)w;
                    opened = editor.helpYZ;
                    TextBox rule = Field<TextBox>(w, "txtRule");
                    rule.Text = "";
                    Field<Button>(w, "btnRun").PerformClick();
                    Field<ComboBox>(w, "cmbSnippets").SelectedIndex = 0;
                    inserted = rule.Text;
                    rule.Text = "<<1\r\n[?]";
                    Field<ComboBox>(w, "cmbHelpText").SelectedItem = units;
                    Field<CheckBox>(w, "chkListItem").Checked = true;
                    Field<Button>(w, "btnOK").PerformClick();
                });
                menu.Items[0].PerformClick();
                Assert.Equal("<<100", opened);
                Assert.Equal("CardRun(,)  PaperRun()   item1", inserted);
                Assert.Equal(new object[] { "<<1", "单位", true }, new object[] { b.grid[0, 3].Tag, editor.helpText, editor.IsListItem });
                Assert.Equal(new[] { ColorConfig.普通, ColorConfig.红字, ColorConfig.普通 }, new[] { b.grid[1, 3].View, b.grid[2, 3].View, b.grid[3, 3].View });
            }
        }
        finally
        {
            kzOp.k.sxs.Remove(units);
        }
    }

    [Fact]
    public void A_cleared_cell_is_empty_to_the_table_the_lookups_and_the_repeat_marks()
    {
        DataTable t = Table();
        using (TableBrow b = new TableBrow())
        using (Form f = Host(b))
        {
            b.init(t);
            Edit(b, 2, 1, "");
            Assert.Equal(DBNull.Value, t.Rows[1]["编号"]);
            Assert.Equal("", b.GetValue("编号", 2));
            Assert.Equal(new[] { 2 }, b.FindRow("", "编号", true));
            Assert.Equal(new[] { 1, 3 }, b.FindRow("A1", "编号", true));
        }
    }

    [Fact]
    public void A_script_is_an_operator_and_a_rule_set_by_position_or_by_name_and_a_failed_rule_is_not_a_repeat()
    {
        DataTable t = Table();
        t.Rows[2]["数量"] = 5;
        using (TableBrow b = new TableBrow())
        using (Form f = Host(b))
        {
            b.init(t);
            b.SetZDCheckScriptPar("#?<<1", "");
            b.SetZDCheckScriptForText("数量,??<<1", "名称,a,b");  // a script holding a comma is skipped
            Assert.Equal(new[] { "编号,#?<<1", "名称,", "数量,??<<1" }, b.GetZDCheckScriptForText());
            b.UpCheckALL();
            // 5 and 5 pass and repeat; 0 fails only; the codes fail the number rule, their repeat is not looked for
            Assert.Equal(new[] { ColorConfig.浅红背景, ColorConfig.红字, ColorConfig.浅红背景 }, new[] { b.grid[1, 3].View, b.grid[2, 3].View, b.grid[3, 3].View });
            Assert.Same(ColorConfig.红字, b.grid[1, 1].View);
            Edit(b, 2, 3, "5");    // the failed 0 now passes and repeats: light red, its red text gone
            Assert.Equal(new[] { ColorConfig.浅红背景 }, new[] { b.grid[1, 3].View, b.grid[2, 3].View, b.grid[3, 3].View }.Distinct());
        }
    }
}
