using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CADZD;
using CoreSYS;
using CoreSYS.IO;
using CoreUI;
using CoreUI.Cons;
using CoreUI.Cons.baseCon;
using CoreUI.TabMenu;
using CoreUI.TableDraw;
using HelpEditLib;
using LANRIVEX.Frame;
using Xunit;
using static MainWindowTests;

public class CoreUIControlTests : TempDirTests
{
    // a three-frame 8x8 GIF: red, green, blue
    const string Gif = "R0lGODlhCAAIAPAAAP8AAAAAACH5BAACAAAAIf8LTkVUU0NBUEUyLjADAQAAACwAAAAACAAIAAACB4SPqcvtXQAAIfkEAAIAAAAsAAAAAAgACACAAP8AAAAAAgeEj6nL7V0AACH5BAACAAAALAAAAAAIAAgAgAAA/wAAAAIHhI+py+1dAAA7";

    internal static Form Host(params Control[] cons)
    {
        Form f = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(20, 20), Size = new Size(700, 500), TopMost = true };
        f.Controls.AddRange(cons);
        f.Show();
        Pump(200);
        return f;
    }

    // what the control shows on the screen
    internal static Bitmap Shot(Control c)
    {
        c.Refresh();
        Pump(100);
        Bitmap b = new Bitmap(c.Width, c.Height);
        using (Graphics g = Graphics.FromImage(b))
            g.CopyFromScreen(c.PointToScreen(Point.Empty), Point.Empty, c.Size);
        return b;
    }

    static Bitmap Fill(int w, int h, Color c)
    {
        Bitmap b = new Bitmap(w, h);
        using (Graphics g = Graphics.FromImage(b)) g.Clear(c);
        return b;
    }

    static void Invoke(Control c, string method, EventArgs e)
    {
        c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });
        Application.DoEvents();
    }

    // the held modifier keys as Mono's X11 keyboard reports them to Control.ModifierKeys
    static void Hold(Keys keys)
    {
        object kb = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("Keyboard", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        byte[] state = (byte[])kb.GetType().GetField("key_state_table", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(kb);
        state[0x10] = (byte)((keys & Keys.Shift) != 0 ? 0x80 : 0);
        state[0x11] = (byte)((keys & Keys.Control) != 0 ? 0x80 : 0);
    }

    [Fact]
    public void PsCheck_clicks_fire_the_row_check_and_menu_events()
    {
        PsCheck row = new PsCheck();
        using (Host(row))
        {
            List<string> got = new List<string>();
            row.ClickControlEvent += c => got.Add("row");
            row.CheckContrlEvent += c => got.Add("check " + c.checkBox1.Checked);
            row.MenuCheckClickEvent += (c, sel) => got.Add("menu " + sel);
            Click(row.label1, 5, 5);
            Click(row.skyPanel1, 2, 2);
            Invoke(row.checkBox1, "OnClick", EventArgs.Empty);
            row.IsMenu = true;
            Pump(100);
            Assert.False(row.checkBox1.Visible);
            // the user clicks where the toggle shows, at the row's right
            ButSelX toggle = Field<ButSelX>(row, "butSelX1");
            Click(row.GetChildAtPoint(new Point(toggle.Left + toggle.Width / 2, row.Height / 2)), 5, 5);
            Assert.True(row.MenChecked);
            row.checkBox1.Checked = false;   // hidden in menu mode: no event
            Assert.Equal(new[] { "row", "row", "check True", "menu True" }, got);
        }
    }

    [Fact]
    public void Buttons_change_state_click_on_their_shape_and_show_help()
    {
        // ButX: the left half of its picture is 0,0,0,0 and not part of the button
        Bitmap nor = Fill(20, 10, Color.Red), fire = Fill(20, 10, Color.Blue), dow = Fill(20, 10, Color.Lime);
        for (int x = 0; x < 10; x++)
            for (int y = 0; y < 10; y++)
                nor.SetPixel(x, y, Color.FromArgb(0, 0, 0, 0));
        ButX but = new ButX();
        ButImgX icon = new ButImgX { Location = new Point(0, 50) };
        ButSelX sel = new ButSelX { Location = new Point(0, 100), Size = new Size(60, 24) };
        Panel panel = new Panel { Location = new Point(100, 0), Size = new Size(200, 100) };
        HelpButtion help = new HelpButtion { Location = new Point(10, 10), HelpText = "the help" };
        panel.Controls.Add(help);
        but.Init(new ButtionStylt(nor, fire, dow, ClickType.PixeOFF, "tip"));
        string file = Path.Combine(dir, "icon.png");
        Fill(16, 16, Color.Gray).Save(file);
        icon.init(new Img(file), false, null, "icon");
        sel.init("", "");
        using (Host(but, icon, sel, panel))
        {
            Assert.Equal("tip", Field<ToolTip>(but, "toolTip").GetToolTip(but));
            Mouse(but, "MouseMove", 15, 5);
            Assert.Same(fire, Field<Bitmap>(but, "currentImage"));
            int clicks = 0, shaped = 0;
            but.OnClick += b => clicks++;
            but.MouseClick += (s, e) => shaped++;
            Mouse(but, "MouseDown", 15, 5);
            Assert.Same(dow, Field<Bitmap>(but, "currentImage"));
            Mouse(but, "MouseUp", 15, 5);
            Assert.Same(nor, Field<Bitmap>(but, "currentImage"));
            Mouse(but, "MouseClick", 15, 5);
            Mouse(but, "MouseClick", 5, 5);
            Assert.Equal(1, clicks);
            Assert.Equal(1, shaped);
            but.Refresh();
            Pump(100);
            Assert.False(but.Region.IsVisible(5, 5));
            Assert.True(but.Region.IsVisible(15, 5));

            Assert.Equal(new Size(16, 16), icon.Size);
            int iconClicks = 0;
            icon.OnClick += () => iconClicks++;
            Click(icon, 3, 3);
            Mouse(icon, "MouseUp", 3, 3);   // a release without a press is no click
            Assert.Equal(1, iconClicks);

            sel.IsSel = true;
            Assert.Equal(Color.FromArgb(255, 205, 69), Shot(sel).GetPixel(3, 3));
            sel.IsSel = false;
            Assert.Equal(Color.FromArgb(239, 239, 239), Shot(sel).GetPixel(3, 3));

            // HelpButtion hides itself and works on its parent's surface
            Assert.False(help.Visible);
            Mouse(panel, "MouseMove", 15, 15);
            Click(panel, 15, 15);
            Steep bubble = Application.OpenForms.OfType<Steep>().Single();
            Assert.Equal("the help", bubble.Controls[0].Text);
            bubble.Close();
        }
    }

    [Fact]
    public void Display_controls_play_show_and_wrap()
    {
        SkyGif gif = new SkyGif { Size = new Size(8, 8), gifImage = Image.FromStream(new MemoryStream(Convert.FromBase64String(Gif))) };
        SkyWaitImg wait = new SkyWaitImg { Location = new Point(0, 20), Size = new Size(120, 26), Text = "Wait", BackColor = Color.White };
        LabelTx wrap = new LabelTx { Location = new Point(0, 60), Width = 60, Text = "one two three four five six seven" };
        LabelTx line = new LabelTx { Location = new Point(100, 60), Width = 500, Text = "one" };
        SkyPanel panel = new SkyPanel { Location = new Point(0, 200), Size = new Size(100, 50), BackColor = Color.White };
        SkyTitlePanel title = new SkyTitlePanel { Location = new Point(150, 200), Size = new Size(200, 120), TitleHeight = 20, TitleText = "T", TitleFont = new PELVILIAFont("DejaVu Sans", 9), 字体颜色 = Color.Black, 标题填充颜色 = Color.FromArgb(10, 60, 110), 内容填充颜色 = Color.White, 边框颜色 = Color.Gray };
        SkyListBox list = new SkyListBox { Location = new Point(400, 0), Size = new Size(150, 100) };
        SkyRichTextBox rich = new SkyRichTextBox { Location = new Point(400, 200) };
        using (Host(gif, wait, wrap, line, panel, title, list, rich))
        {
            HashSet<Color> frames = new HashSet<Color>();
            gif.BackgroundImageChanged += (s, e) => frames.Add(((Bitmap)gif.BackgroundImage).GetPixel(1, 1));
            gif.play();
            Pump(500);
            gif.end();
            Assert.Equal(new[] { Color.Red, Color.Lime, Color.Blue }.Select(c => c.ToArgb()).OrderBy(c => c), frames.Select(c => c.ToArgb()).OrderBy(c => c));

            wait.IsSel = true;
            Bitmap shown = Shot(wait);
            Assert.Equal(Color.FromArgb(97, 136, 210), shown.GetPixel(5, 5));
            Assert.Contains(Enumerable.Range(32, 40).SelectMany(x => Enumerable.Range(4, 16).Select(y => shown.GetPixel(x, y))), c => c.R < 128);
            wait.IsSel = false;
            Assert.Equal(Color.FromArgb(200, 200, 204), Shot(wait).GetPixel(5, 5));

            Assert.True(wrap.Height >= 2 * line.Height);

            Assert.Equal(Color.FromArgb(180, 180, 180), Shot(panel).GetPixel(0, 25));

            Panel child = new Panel { BackColor = Color.White };
            title.SetALLCon(child);
            Assert.Equal(new Rectangle(1, 21, 198, 98), child.Bounds);
            Assert.Equal(Color.FromArgb(10, 60, 110), Shot(title).GetPixel(190, 10));

            list.Items.AddRange(new object[] { "a", "b", "c" });
            Assert.Equal(new Rectangle(0, 20, list.ClientSize.Width, 20), list.GetItemRectangle(1));
            Assert.Equal(Color.FromArgb(200, 200, 200), Shot(list).GetPixel(30, 20));
        }
    }

    [Fact]
    public void SkyTree_selects_siblings_with_ctrl_and_shift()
    {
        SkyTree tree = new SkyTree { Size = new Size(200, 300), isSels = true };
        TreeNode root = tree.Nodes.Add("root");
        TreeNode[] n = Enumerable.Range(0, 5).Select(i => root.Nodes.Add("n" + i)).ToArray();
        TreeNode other = tree.Nodes.Add("other");
        tree.ExpandAll();
        using (Host(tree))
        {
            Action<TreeNode, Keys> click = (node, keys) =>
            {
                Hold(keys);
                Mouse(tree, "MouseDown", node.Bounds.X + 2, node.Bounds.Y + 2);
                Hold(Keys.None);
            };
            click(n[1], Keys.None);
            click(n[3], Keys.Control);
            Assert.Equal(new[] { n[3], n[1] }, tree.SelectedNodes);
            click(n[1], Keys.Control);
            Assert.Equal(new[] { n[3] }, tree.SelectedNodes);
            click(n[0], Keys.Shift);
            Assert.Equal(new[] { n[0], n[2], n[1], n[3] }, tree.SelectedNodes);
            Assert.Equal(SystemColors.Highlight, n[2].BackColor);
            click(other, Keys.Shift);   // not a sibling: a new selection
            Assert.Equal(new[] { other }, tree.SelectedNodes);
            Assert.Equal(tree.BackColor, n[2].BackColor);

            tree.isSels = false;
            click(n[4], Keys.None);
            Assert.Equal(new[] { n[4] }, tree.SelectedNodes);
            Assert.Same(n[4], tree.SelectedNode);
        }
    }

    class Cells : SkyTitleCell
    {
        public override void initFun()
        {
            grid.Columns.Add(Create列("A", 50));
            grid.Columns.Add(Create列("B", 60));
        }
    }

    [Fact]
    public void SkyTitleCell_builds_columns_and_keeps_their_widths()
    {
        string name = "cells" + Guid.NewGuid().ToString("N");
        string file = Path.Combine(OSEnvironment.RunPath, name + ".xml");
        try
        {
            Cells first = new Cells { Name = name, grid = new SkyGrid() };
            first.init();
            Assert.Equal(new[] { "A", "B" }, first.grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
            Assert.Equal(60, first.grid.Columns[1].Width);
            first.grid.Columns[1].Width = 90;
            Assert.True(File.Exists(file));

            Cells next = new Cells { Name = name, grid = new SkyGrid() };
            next.init();
            Assert.Equal(new[] { 50, 90 }, next.grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Width));
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public void TableDrw_draws_the_given_rows_and_the_wheel_scrolls()
    {
        TableConfig conf = TableConfig.CreateTrade("t");
        conf.heade = new List<double> { 0.1, 0.3, 0.2, 0.1 };   // the last column takes the rest, 0.3
        TableDrw table = new TableDrw { Size = new Size(400, 100), conf = conf };
        cellFormat head = new cellFormat(CC.Text1, new ARGB(0, 0, 128), CC.font1, AliType.中, AliType.中);
        cellFormat body = new cellFormat(CC.Text1, new ARGB(90, 0, 0), CC.font1, AliType.中, AliType.中);
        table.init(new TabHeader { header = Enumerable.Range(0, 5).Select(i => new Cell("", head)).ToList() }, body);
        for (int r = 0; r < 20; r++)
            table.table.TabY.Add(new CoreUI.TableDraw.TabX(Enumerable.Range(0, 5).Select(i => new Cell("", body)).ToList()));
        using (Host(table))
        {
            List<Rectangle> cols = table.table.header.GetRect(conf, table);
            Rectangle last = cols[4];
            Bitmap shown = Shot(table);
            Assert.Equal(Color.FromArgb(0, 0, 128), shown.GetPixel(last.X + 5, 5));
            Assert.Equal(Color.FromArgb(90, 0, 0), shown.GetPixel(last.X + 5, 25));
            // each row ends in a separator line across all columns
            Assert.Equal(Color.FromArgb(0, 255, 255), shown.GetPixel(last.Right - 3, 2 * conf.CellHeight - 1));

            Invoke(table, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 10, -120));
            Assert.Equal((double)conf.CellHeight / (20 * conf.CellHeight - 100), table.table.move, 6);
            Invoke(table, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 10, 240));
            Assert.Equal(0, table.table.move);
        }
    }

    [Fact]
    public void TabConView_adds_selects_finds_and_closes_tabs_with_a_veto()
    {
        TabConView view = new TabConView();
        using (Host(view))
        {
            Panel a = new Panel(), b = new Panel();
            view.AddTab("A", a);
            view.AddTab("B", b, new ARGB(10, 20, 30), false);
            Pump(100);
            Assert.True(a.Visible);
            Assert.False(b.Visible);
            Assert.Equal(Color.FromArgb(10, 20, 30), b.BackColor);
            Assert.True(view.SelectTab("B"));
            Assert.True(b.Visible);
            Assert.False(a.Visible);
            Assert.False(view.SelectTab("C"));
            Assert.Same(b, view.GetPar("B").con);

            bool allow = false;
            view.TabCloseEvent += (i, t) => allow;
            TabConX strip = view.tabConX1;
            Point cross = CloseCross(strip, 1);
            Click(strip, cross.X, cross.Y);
            Assert.Equal(2, strip.TabList.Count);
            allow = true;
            Click(strip, cross.X, cross.Y);
            Assert.Single(strip.TabList);
            Assert.Null(view.GetPar("B"));
            Assert.Null(b.Parent);

            // a disabled × keeps its picture under the pointer and does not close its tab
            ButConX onlyClose = strip.TabList[0].ButX_TabClose;
            onlyClose.SetEnabled(false);
            Bitmap shown = onlyClose.bitmap;
            cross = CloseCross(strip, 0);
            Mouse(strip, "MouseMove", cross.X, cross.Y);
            Assert.Same(shown, onlyClose.bitmap);
            Click(strip, cross.X, cross.Y);
            Assert.Single(strip.TabList);
        }

        // tabs added without a selection: the first is shown, and a click on another selects it
        TabConView quiet = new TabConView();
        using (Host(quiet))
        {
            Panel c = new Panel(), d = new Panel();
            quiet.AddTab("C", c, null, false);
            quiet.AddTab("D", d, null, false);
            Pump(100);
            Assert.True(c.Visible);
            Rectangle r = quiet.tabConX1.TabList[1].rect;
            Click(quiet.tabConX1, r.X + r.Width / 3, r.Y + r.Height / 2);
            Assert.True(d.Visible);
        }
    }

    [Fact]
    public void The_named_help_sets_come_from_Data_kzOp_xml_and_fill_a_box()
    {
        string file = Path.Combine(OSEnvironment.RunPath, "Data", "kzOp.xml");
        kzOp saved = new kzOp();
        saved.sxs.Add(new KZSX { name = "units", names = new List<kzdat> { new kzdat("kg", "K"), new kzdat("g", "G") } });
        saved.sxs.Add(new KZSX { name = "mixed", names = new List<kzdat> { new kzdat("kg", "K"), new kzdat("g") } });
        XmlIO<kzOp>.ObjToXml(saved, file);
        try
        {
            kzOp.k = null;
            typeof(kzOp).TypeInitializer.Invoke(null, null);   // the program's first use
            HelpTextBox box = new HelpTextBox();
            kzOp.k.GetObj("units").SetHelpCon(box);
            box.Value = "kg";
            Assert.Equal("K", box.BSM);
            Assert.Equal(new[] { "kg K", "g G" }, box.hdd.hop.list.Select(h => h.ToString()));
            // one entry without a code: the whole set is shown by name only
            kzOp.k.GetObj("mixed").SetHelpCon(box);
            Assert.Null(box.BSM);
            Assert.Equal("mixed", box.hdd.tagText);
            Assert.Null(kzOp.k.GetObj("none"));
        }
        finally
        {
            File.Delete(file);
            kzOp.k = null;
            typeof(kzOp).TypeInitializer.Invoke(null, null);
        }
    }
}
