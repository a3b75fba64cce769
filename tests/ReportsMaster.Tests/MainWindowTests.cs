using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CoreUI;
using CoreUI.TabMenu;
using PublicLib.Reg;
using RegSoft;
using Xunit;

public class MainWindowTests
{
    // the user's mouse, through the control's own handlers
    internal static void Mouse(Control con, string what, int x, int y, int clicks = 1, MouseButtons button = MouseButtons.Left)
    {
        MouseEventArgs e = new MouseEventArgs(button, clicks, x, y, 0);
        con.GetType().GetMethod("On" + what, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { what == "DoubleClick" ? typeof(EventArgs) : typeof(MouseEventArgs) }, null).Invoke(con, new object[] { e });
        Application.DoEvents();
    }

    // the user's input, through the control's own handler On<what>(e)
    internal static void Raise(object con, string what, object e)
    {
        con.GetType().GetMethod("On" + what, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(con, new[] { e });
        Application.DoEvents();
    }

    internal static void Click(Control con, int x, int y)
    {
        Mouse(con, "MouseDown", x, y);
        Mouse(con, "MouseUp", x, y);
    }

    internal static void Pump(int ms)
    {
        Stopwatch sw = Stopwatch.StartNew();
        while (sw.ElapsedMilliseconds < ms) { Application.DoEvents(); Thread.Sleep(10); }
    }

    internal static T Field<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
    }

    [Fact]
    public void The_main_window_opens_skinned_with_one_tab()
    {
        using (TabForm form = ReportsMaster.Program.CreateMainForm())
        {
            form.Show();
            Pump(500);
            TabConX tabs = form.tabConX1;
            Assert.Single(tabs.TabList);
            Assert.True(tabs.TabList[0].con.Visible);
            Assert.Equal(form.BrowSerRect, tabs.TabList[0].con.Bounds);

            // the title band and the window buttons are painted from the skin's placeholder images
            using (Bitmap screen = new Bitmap(form.Width, form.Height))
            {
                using (Graphics g = Graphics.FromImage(screen))
                    g.CopyFromScreen(form.Location, Point.Empty, form.Size);
                ButX close = Field<ButX>(form, "butClose");
                Assert.Equal(form.skinConfig.ButtionClose.ImgNor.Size, close.Size);
                Assert.Equal(Color.FromArgb(110, 150, 220), screen.GetPixel(close.Left + 5, close.Top + 5));
                Assert.Equal(Color.FromArgb(82, 129, 210), screen.GetPixel(form.Width / 2, 8));
            }
        }
    }

    static Point Centre(Rectangle r)
    {
        return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
    }

    // the middle of a tab's × on the strip
    internal static Point CloseCross(TabConX strip, int tab)
    {
        return Centre(new Rectangle(strip.TabList[tab].ButX_TabClose.Location, strip.TabList[tab].ButX_TabClose.bitmap.Size));
    }

    [Fact]
    public void Tabs_are_added_selected_and_closed_and_the_strip_follows()
    {
        using (TabForm form = ReportsMaster.Program.CreateMainForm())
        {
            form.Show();
            Pump(200);
            TabConX tabs = form.tabConX1;
            var changes = new System.Collections.Generic.List<int>();
            form.OnTabChane += (i, t) => changes.Add(i);
            bool allowClose = false;
            form.OnTabClose += (i, t) => allowClose;

            Click(form.butAdd, 5, 5);
            Click(form.butAdd, 5, 5);
            Assert.Equal(3, tabs.TabList.Count);
            Assert.Equal(2, tabs.SelectTab);
            Assert.Equal(new[] { false, false, true }, tabs.TabList.Select(t => t.con.Visible));
            // each tab overlaps the one before by the skin's offset, and the + button follows the last
            TabConf conf = tabs.tabSkin.tabConf;
            for (int i = 1; i < 3; i++)
                Assert.Equal(tabs.TabList[i - 1].rect.Right + conf.py, tabs.TabList[i].rect.X);
            Assert.Equal(tabs.Left + tabs.TabList[2].rect.Right + conf.AddButPy, form.butAdd.Left);

            Point first = Centre(tabs.TabList[0].rect);
            Mouse(tabs, "MouseDown", first.X, first.Y);
            Mouse(tabs, "MouseUp", first.X, first.Y);
            Assert.Equal(0, tabs.SelectTab);
            Assert.Equal(0, changes.Last());
            Assert.True(tabs.TabList[0].con.Visible);

            // the × of the last tab: a handler that answers false keeps it
            Point cross = CloseCross(tabs, 2);
            Click(tabs, cross.X, cross.Y);
            Assert.Equal(3, tabs.TabList.Count);
            allowClose = true;
            Control closed = tabs.TabList[2].con;
            Click(tabs, cross.X, cross.Y);
            Assert.Equal(2, tabs.TabList.Count);
            Assert.False(form.Controls.Contains(closed));
            Assert.Equal(tabs.Left + tabs.TabList[1].rect.Right + conf.AddButPy, form.butAdd.Left);
        }
    }

    // Mono 6.8 never sends WM_SIZE (so WindowStateChanged stays silent) and reads a maximised window back as Normal;
    // maximising needs a window manager on the display (.ci/run starts one)
    [Fact]
    public void The_window_buttons_and_a_double_click_on_the_strip_maximise_minimise_and_close()
    {
        TabForm form = ReportsMaster.Program.CreateMainForm();
        form.Show();
        Pump(300);
        Rectangle screen = Screen.GetWorkingArea(form);
        Assert.NotEqual(screen.Size, form.Size);
        TabConX tabs = form.tabConX1;
        Mouse(tabs, "MouseMove", tabs.Width - 5, 5);
        Mouse(tabs, "DoubleClick", tabs.Width - 5, 5, 2);
        Pump(500);
        Assert.Equal(screen.Size, form.Size);

        Click(Field<ButX>(form, "butMin"), 5, 5);
        Pump(300);
        Assert.Equal(FormWindowState.Minimized, form.WindowState);
        Click(Field<ButX>(form, "butClose"), 5, 5);
        Pump(200);
        Assert.True(form.IsDisposed);

        using (TabForm other = ReportsMaster.Program.CreateMainForm())
        {
            other.Show();
            Pump(300);
            Click(Field<ButX>(other, "butMax"), 5, 5);
            Pump(500);
            Assert.Equal(screen.Size, other.Size);
        }
    }

    [Fact]
    public void Without_a_licence_the_monitor_shows_the_licence_dialog_over_the_main_window()
    {
        TabForm form = ReportsMaster.Program.CreateMainForm();
        form.Show();
        Authorize authorize = UserReg.GetRegAuthorize();
        string message = "";
        authorize.IsReg(ReportsMaster.Program.ProductID, ref message);
        KeyForm shown = null;
        string code = null;
        System.Windows.Forms.Timer look = new System.Windows.Forms.Timer { Interval = 200 };
        look.Tick += (s, e) =>
        {
            shown = Application.OpenForms.OfType<KeyForm>().FirstOrDefault();
            if (shown == null) return;
            look.Stop();
            code = shown.Controls["codeBox"].Text;
            Assert.Same(form, shown.Owner);
            shown.Close();
        };
        look.Start();
        authorize.initKey(form);
        Pump(9000);
        Assert.Null(shown);   // three failed checks come first
        Stopwatch sw = Stopwatch.StartNew();
        while (code == null && sw.ElapsedMilliseconds < 8000) Pump(100);
        Thread monitor = Field<Thread>(authorize, "keyThread");
        monitor.Abort();
        monitor.Join(5000);
        form.Dispose();
        Assert.Equal(UserReg.GetCode(ReportsMaster.Program.ProductID), code);
    }
}
