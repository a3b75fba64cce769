using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MiniblinkSharp.MiniBlinkAPI;
using MiniblinkSharp.SkyBrowserAPI;
using PELVILIA;
using PELVILIA.Browser;
using Xunit;
using static MainWindowTests;

public class BrowserTests : TempDirTests
{
    // the stand-in view's last input: mouse message, x, y, flags, wheel delta, key down, key press, key up, focus
    [DllImport("libnode.so")]
    static extern IntPtr wkeStandInInput(IntPtr view);

    static int[] Input(SkyBrowser browser)
    {
        int[] input = new int[9];
        Marshal.Copy(wkeStandInInput(browser.handle), input, 0, input.Length);
        return input;
    }

    static SkyBrowser Show(Form form, string url = "")
    {
        SkyBrowser browser = new SkyBrowser { Dock = DockStyle.Fill, Url = url };
        form.Size = new Size(400, 300);
        form.Controls.Add(browser);
        form.Show();
        Pump(200);
        return browser;
    }

    string Page(string name, string title)
    {
        string path = Path.Combine(dir, name);
        File.WriteAllText(path, "<html><head><title>" + title + "</title></head><body>" + name + "</body></html>");
        return new Uri(path).AbsoluteUri;
    }

    [Fact]
    public void SkyBrowser_loads_a_page_into_the_view_and_the_form_title_follows_the_page()
    {
        string first = Page("first.html", "月报 list"), second = Page("second page.html", "Second");
        using (Form form = new Form())
        {
            SkyBrowser browser = Show(form, first);
            Assert.True(browser.IsReady);
            Assert.Equal(first, browser.Url);
            Assert.Equal("月报 list", form.Text);

            browser.OpenUrl(second);
            Assert.Equal(second, browser.Url);
            Assert.Equal("Second", form.Text);
            browser.OpenUrl("http://127.0.0.1:8086/report");
            Assert.Equal("http://127.0.0.1:8086/report", form.Text);   // no title: the address

            // the view paints the control (the stand-in's page is white)
            Pump(200);
            Point at = browser.PointToScreen(new Point(200, 100));
            using (Bitmap screen = new Bitmap(1, 1))
            {
                using (Graphics g = Graphics.FromImage(screen))
                    g.CopyFromScreen(at, Point.Empty, new Size(1, 1));
                Assert.Equal(Color.FromArgb(255, 255, 255), screen.GetPixel(0, 0));
            }
        }
    }

    [Fact]
    public void Mouse_and_keys_on_SkyBrowser_reach_the_view()
    {
        using (Form form = new Form())
        {
            SkyBrowser browser = Show(form);
            Raise(browser, "MouseMove", new MouseEventArgs(MouseButtons.None, 0, 30, 40, 0));
            Assert.Equal(new[] { 512, 30, 40, 0 }, Input(browser).Take(4));
            Raise(browser, "MouseDown", new MouseEventArgs(MouseButtons.Right, 1, 31, 41, 0));
            Assert.Equal(new[] { 516, 31, 41, (int)wkeMouseFlags.WKE_RBUTTON }, Input(browser).Take(4));
            Raise(browser, "MouseUp", new MouseEventArgs(MouseButtons.Left, 1, 32, 42, 0));
            Assert.Equal(new[] { 514, 32, 42, (int)wkeMouseFlags.WKE_LBUTTON }, Input(browser).Take(4));
            Raise(browser, "MouseWheel", new MouseEventArgs(MouseButtons.None, 0, 33, 43, -120));
            Assert.Equal(-120, Input(browser)[4]);

            Raise(browser, "KeyDown", new KeyEventArgs(Keys.A));
            KeyPressEventArgs press = new KeyPressEventArgs('a');
            Raise(browser, "KeyPress", press);
            Raise(browser, "KeyUp", new KeyEventArgs(Keys.B));
            Assert.Equal(new[] { (int)Keys.A, 'a', (int)Keys.B }, Input(browser).Skip(5).Take(3));
            Assert.True(press.Handled);
            Raise(browser, "GotFocus", EventArgs.Empty);
            Assert.Equal(1, Input(browser)[8]);
            Raise(browser, "LostFocus", EventArgs.Empty);
            Assert.Equal(0, Input(browser)[8]);
        }
    }

    [Fact]
    public void CallJavaScript_calls_a_global_function_the_host_answers_and_others_answer_undefined()
    {
        using (Form form = new Form())
        {
            SkyBrowser browser = Show(form);
            Assert.Equal("undefined", browser.CallJavaScript(SkyBrowserHelper.FunctionApi, "{}"));   // no host yet
            List<string> calls = new List<string>();
            browser.ApiInvokeParser = (api, args) =>
            {
                calls.Add(api);
                return api == "sum" ? (args[0].ToInt() + args[1].ToInt()).ToString() : "got " + api;
            };
            Assert.Equal("got {\"id\":7}", browser.CallJavaScript(SkyBrowserHelper.FunctionApi, "{\"id\":7}"));

            // the page's FunctionApi("sum", "2", "40") through the engine's call
            IntPtr es = MiniBlink.wkeGlobalExec(browser.handle);
            long fn = MiniBlink.jsGetGlobal(es, SkyBrowserHelper.FunctionApi);
            long answer = browser.CallJavaScript(fn, new[] { MiniBlink.jsStringW(es, "sum"), MiniBlink.jsStringW(es, "2"), MiniBlink.jsStringW(es, "40") });
            Assert.Equal("42", Marshal.PtrToStringUni(MiniBlink.jsToTempStringW(es, answer)));
            Assert.Equal(new[] { "{\"id\":7}", "sum" }, calls);

            Assert.Equal("undefined", browser.CallJavaScript("reportTotals", "{}"));
        }
    }

    [Fact]
    public void A_new_window_request_raises_newWindowsEvent_and_unclaimed_ones_load_in_the_view()
    {
        string start = Page("start.html", "Start"), popup = Page("popup.html", "Popup");
        using (Form form = new Form())
        {
            SkyBrowser browser = Show(form, start);
            List<string> asked = new List<string>();
            bool claim = true;
            browser.newWindowsEvent += url => { asked.Add(url); return claim; };

            browser.CallJavaScript("open", popup);   // the page's window.open
            Assert.Equal(new[] { popup }, asked);
            Assert.Equal("Start", form.Text);
            claim = false;
            browser.CallJavaScript("open", popup);
            Assert.Equal(2, asked.Count);
            Assert.Equal(popup, browser.Url);
            Assert.Equal("Popup", form.Text);
        }
    }

    // the drag itself is a Windows message (WM_SYSCOMMAND SC_MOVE), which does nothing under X11
    [Fact]
    public void A_press_in_the_caption_area_drags_the_form_instead_of_reaching_the_page()
    {
        using (Form form = new Form { FormBorderStyle = FormBorderStyle.None })
        {
            SkyBrowser browser = Show(form);
            browser.CaptionRect = new Rectangle(0, 0, browser.Width, 30);
            browser.ClipFromCaptionRectList.Add(new Rectangle(browser.Width - 40, 0, 40, 30));   // a button in the caption
            Raise(browser, "MouseMove", new MouseEventArgs(MouseButtons.None, 0, 10, 10, 0));
            Raise(browser, "MouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            Assert.Equal(512, Input(browser)[0]);
            Raise(browser, "MouseDown", new MouseEventArgs(MouseButtons.Left, 1, browser.Width - 20, 10, 0));
            Assert.Equal(new[] { 513, browser.Width - 20, 10 }, Input(browser).Take(3));
            Raise(browser, "MouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 31, 0));
            Assert.Equal(new[] { 513, 10, 31 }, Input(browser).Take(3));
        }
    }

    // Mono's WebBrowser has no engine here: navigation calls do nothing, so the engine's events are raised as it would
    [Fact]
    public void PELVILIABrowser_hands_on_navigation_calls_and_its_eight_events_reach_the_host()
    {
        using (Form form = new Form())
        {
            PELVILIABrowser browser = new PELVILIABrowser();
            form.Controls.Add(browser);
            form.Show();
            Pump(100);
            List<string> got = new List<string>();
            browser.Quit += () => got.Add("quit");
            browser.OnOpenNewWindow += (url, select, type, e) => { got.Add("new " + url + " " + select + " " + type); e.Cancel = true; };
            browser.OnStartNavigate += url => got.Add("start " + url);
            browser.OnTileChanged += title => got.Add("title " + title);
            browser.OnLoadOK += () => got.Add("loaded");
            browser.OnNavigate += () => got.Add("navigated");
            browser.OnStatusTextChanged += text => got.Add("status " + text);
            browser.OnProgressChanged += (cur, max, text) => got.Add("progress " + text);

            browser.OpenUrl("http://127.0.0.1:8086/");
            browser.Stop();
            browser.Refresh();
            browser.Back();
            browser.Forward();
            Assert.False(browser.isBack());

            ExtendedWebBrowser ie = browser.ieBrowser1;
            Uri uri = new Uri("http://127.0.0.1:8086/a.xls");
            Raise(ie, "StartNavigate", new BrowserExtendedNavigatingEventArgs(uri, null, UrlContext.None));
            BrowserExtendedNavigatingEventArgs window = new BrowserExtendedNavigatingEventArgs(uri, null, UrlContext._SAVE_WAIT_RUN);
            Raise(ie, "StartNewWindow", window);
            Raise(ie, "StartNewWindow", new BrowserExtendedNavigatingEventArgs(uri, null, UrlContext._DOWNLOAD));
            Raise(ie, "Navigated", new WebBrowserNavigatedEventArgs(uri));
            Raise(ie, "DocumentTitleChanged", EventArgs.Empty);
            Raise(ie, "DocumentCompleted", new WebBrowserDocumentCompletedEventArgs(uri));
            Raise(ie, "StatusTextChanged", EventArgs.Empty);
            foreach (long current in new long[] { -1, 0, 7, 512, 4096 })
                Raise(ie, "ProgressChanged", new WebBrowserProgressChangedEventArgs(current, 2048));
            ie.GetType().GetMethod("OnQuit", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ie, null);

            Assert.True(window.Cancel);
            Assert.Equal(new[]
            {
                "start " + uri, "new " + uri + " False 3", "new " + uri + " True 1", "navigated", "title Untitled", "loaded",
                "status ", "progress 00%", "progress 25%", "quit",
            }, got);
        }
    }
}
