using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CoreSYS;
using CoreSYS.IO;
using CoreUI.Cons.baseCon;
using HelpEditLib;
using LANRIVEX.Frame;
using PublicLib;
using SuperExcel.NOPI;
using Xunit;
using static MainWindowTests;

public class CoreUIDialogTests : TempDirTests
{
    static void Key(Control con, Keys key)
    {
        Raise(con, "KeyDown", new KeyEventArgs(key));
    }

    // runs act on the first open form that matches, from inside the dialog's own message loop
    internal static void WhenOpen(Func<Form, bool> match, Action<Form> act)
    {
        Timer look = new Timer { Interval = 100 };
        look.Tick += (s, e) =>
        {
            Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(match);
            if (f == null || !f.Visible) return;
            look.Dispose();
            act(f);
        };
        look.Start();
    }

    // the framework's file and folder dialogs: Mono shows them as a form that knows its dialog
    static void AnswerDialog(Action<CommonDialog> act)
    {
        WhenOpen(f => f.GetType().Name == "DialogForm", f => act(Field<CommonDialog>(f, "owner")));
    }

    static void Press(FileDialog d, string file)
    {
        ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(d)).Text = file;
        typeof(FileDialog).GetMethod("OnClickOpenSaveButton", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(d, new object[] { null, EventArgs.Empty });
    }

    static HelpTextBox Box(string name, string rule)
    {
        HelpTextBox box = new HelpTextBox { Name = name };
        box.hdd = new HelpDat(new HelpTextOp(), rule, name, false);
        return box;
    }

    [Fact]
    public void A_help_box_filters_its_suggestions_while_typing_picks_with_the_keys_and_reds_a_failed_rule()
    {
        using (Form form = new Form { ClientSize = new Size(400, 300) })
        {
            HelpTextBox city = new HelpTextBox { Location = new Point(10, 10), Size = new Size(300, 27) };
            HelpTextBox amount = new HelpTextBox { Location = new Point(10, 60), Size = new Size(300, 27) };
            form.Controls.AddRange(new Control[] { city, amount });
            city.init(new HelpDat(new HelpTextOp(new[] { new HelpTextDat("北京", "010"), new HelpTextDat("北海", "0779"), new HelpTextDat("上海", "021") }), "", "城市", true), form);
            amount.init(form, "金额", "<<100");
            form.Show();
            Pump(200);

            city.textBox1.Text = "北";
            Assert.True(city.listbox.Visible);
            Assert.Equal(new[] { "北京 010", "北海 0779" }, city.listbox.Items.Cast<string>());
            Key(city.textBox1, Keys.Down);
            Key(city.textBox1, Keys.Return);
            Assert.False(city.listbox.Visible);
            Assert.Equal("北海", city.Value);
            Assert.Equal("0779", city.BSM);
            city.Value = "";
            Key(city.textBox1, Keys.Up);   // on an empty box a closed list opens whole
            Assert.True(city.listbox.Visible);
            Assert.Equal(3, city.listbox.Items.Count);
            Key(city.textBox1, Keys.Escape);
            Assert.False(city.listbox.Visible);

            amount.textBox1.Text = "50";
            Assert.Equal(Color.FromArgb(255, 0, 0), amount.textBox1.ForeColor);
            amount.textBox1.Text = "150";
            Assert.Equal(Color.FromArgb(0, 0, 0), amount.textBox1.ForeColor);

            // the title is drawn with the required marker, and the input starts after it
            amount.Refresh();
            using (Graphics g = amount.CreateGraphics())
                Assert.Equal((int)g.MeasureString("金额必填*", amount.font.GetFont()).Width + 4, amount.textBox1.Left);
        }
    }

    [Fact]
    public void A_suggestion_held_twice_is_listed_once()
    {
        HelpTextOp hop = new HelpTextOp(new[] { new HelpTextDat("甲"), new HelpTextDat("甲"), new HelpTextDat("乙") });
        using (ListBox lb = new ListBox())
        {
            Assert.True(hop.Find("", lb));
            Assert.Equal(new[] { "甲", "乙" }, lb.Items.Cast<string>());
        }
    }

    static void Sweep(AutoHTView view)
    {
        Mouse(view, "MouseMove", 1, 5);
        Mouse(view, "MouseMove", view.Width - 1, 5);
    }

    [Fact]
    public void The_layout_view_is_edited_by_mouse_and_keys_saved_on_leaving_and_applied_next_time()
    {
        string name = "view" + Guid.NewGuid().ToString("N");
        string saved = Path.Combine(OSEnvironment.RunPath_Dir(), "Data", name + ".xml");
        try
        {
            using (Form form = new Form { ClientSize = new Size(420, 200) })
            {
                AutoHTView view = new AutoHTView { Name = name, Size = new Size(410, 90) };
                form.Controls.Add(view);
                HelpTextBox a = Box("a", ""), b = Box("b", ""), c = Box("c", "<<100");
                view.init(a, b, c);
                foreach (HelpTextBox box in new[] { a, b, c }) box.init(box.hdd, form);
                form.Show();
                Pump(200);
                // two columns of rows 45 high; the odd last box spans both
                Assert.Equal(new Rectangle(5, 0, 200, 46), a.Bounds);
                Assert.Equal(new Rectangle(204, 0, 200, 46), b.Bounds);
                Assert.Equal(new Rectangle(5, 45, 399, 46), c.Bounds);

                c.textBox1.Text = "50";
                c.textBox1.Focus();
                Assert.False(view.YZ());
                Assert.True(c.textBox1.Focused);    // the hint leaves the focus where it was
                c.textBox1.Text = "150";
                Assert.True(view.YZ());

                Sweep(view);
                Assert.False(a.textBox1.Visible);
                Mouse(a, "MouseDown", 10, 10);
                Mouse(a, "MouseMove", 15, 13);
                Mouse(b, "MouseDown", 10, 10, 1, MouseButtons.Right);
                Mouse(b, "MouseMove", 30, 20, 1, MouseButtons.Right);
                Key(c, Keys.D);
                Key(c, Keys.S);
                Sweep(view);

                Assert.True(File.Exists(saved));
                Assert.True(a.textBox1.Visible);
                c.textBox1.Text = "5";
                Assert.Equal(Color.FromArgb(255, 0, 0), c.textBox1.ForeColor);
            }
            using (Form form = new Form { ClientSize = new Size(420, 200) })
            {
                AutoHTView view = new AutoHTView { Name = name, Size = new Size(410, 90) };
                form.Controls.Add(view);
                HelpTextBox a = Box("a", ""), b = Box("b", ""), c = Box("c", "");
                view.init(a, b, c);
                Assert.Equal(new Rectangle(10, 3, 200, 46), a.Bounds);
                Assert.Equal(new Rectangle(204, 0, 220, 56), b.Bounds);
                Assert.Equal(new Point(6, 46), c.Location);
                Assert.Equal("<<100", c.hdd.YZText);
            }
        }
        finally
        {
            File.Delete(saved);
        }
    }

    [Fact]
    public void In_edit_mode_T_opens_the_order_dialog_and_E_the_rule_dialog_whose_list_name_is_applied_next_time()
    {
        string name = "view" + Guid.NewGuid().ToString("N");
        KZSX cities = new KZSX { name = "cities" + name, names = new List<kzdat> { new kzdat("北京", "010"), new kzdat("上海", "021") } };
        kzOp.k.sxs.Add(cities);
        try
        {
            using (Form form = new Form { ClientSize = new Size(420, 200) })
            {
                AutoHTView view = new AutoHTView { Name = name, Size = new Size(410, 90) };
                form.Controls.Add(view);
                HelpTextBox a = Box("a", "<<1"), b = Box("b", "");
                Button other = new Button { Visible = false };   // a child that is no box
                view.Controls.Add(other);
                view.init(a, b);
                form.Show();
                Pump(200);
                Sweep(view);

                WhenOpen(f => f is CheckGZForm, f =>
                {
                    Assert.Equal("<<1", ((CheckGZForm)f).helpYZ);
                    Field<TextBox>(f, "txtRule").Text = "<<5\r\n&>>9";
                    Field<ComboBox>(f, "cmbHelpText").Text = cities.name;
                    Field<CheckBox>(f, "chkListItem").Checked = true;
                    Field<Button>(f, "btnOK").PerformClick();
                });
                Key(a, Keys.E);
                Assert.Equal("<<5&>>9", a.hdd.YZText);
                Key(other, Keys.E);   // no rule dialog for it

                Key(a, Keys.T);
                UIdevForm order = Application.OpenForms.OfType<UIdevForm>().Single();
                Assert.Equal(new object[] { a, b }, order.cons);
                Field<TextBox>(order, "rowsTextBox").Text = "1";
                Field<Button>(order, "rowsButton").PerformClick();
                Field<Button>(order, "okButton").PerformClick();
                // a, 1, b, 1: one box a row, rows Height / (1 + 2) + 1 high, overlapping by 1 px
                Assert.Equal(new Rectangle(5, 0, 400, 31), a.Bounds);
                Assert.Equal(new Rectangle(5, 30, 400, 31), b.Bounds);
                Sweep(view);
            }
            AutoHTView next = new AutoHTView { Name = name };
            HelpTextBox again = Box("a", "");
            next.init(again);
            Assert.Equal(new[] { "北京 010", "上海 021" }, again.hdd.hop.list.Select(d => d.ToString()));
            Assert.True(again.hdd.isTextList);
            next.Dispose();
        }
        finally
        {
            kzOp.k.sxs.Remove(cities);
            File.Delete(Path.Combine(OSEnvironment.RunPath_Dir(), "Data", name + ".xml"));
        }
    }

    [Fact]
    public void The_order_dialog_moves_spaces_deletes_and_hands_back_the_new_order()
    {
        Control a = new Label { Name = "a", TabIndex = 0 }, b = new Label { Name = "b", TabIndex = 1, Left = 100 }, c = new Label { Name = "c", TabIndex = 2, Top = 30, Height = 25 };
        List<object> handed = null;
        UIdevForm form = new UIdevForm(new List<Control> { c, a, b }, objs => handed = objs);
        form.Show();
        Pump(100);
        TreeView tree = Field<TreeView>(form, "controlTree");
        Action<int> select = i => tree.SelectedNode = tree.Nodes[i];
        Action<string> press = button => Field<Button>(form, button).PerformClick();
        Func<object[]> order = () => tree.Nodes.Cast<TreeNode>().Select(n => n.Tag).ToArray();
        Assert.Equal(new object[] { a, b, 1.2, c }, order());

        select(3); press("moveToTopButton");
        Assert.Equal(new object[] { c, a, b, 1.2 }, order());
        select(2); press("moveUpButton");
        Assert.Equal(new object[] { c, b, a, 1.2 }, order());
        press("moveDownButton");
        Assert.Equal(new object[] { c, a, b, 1.2 }, order());
        select(0); press("moveToBottomButton");
        Assert.Equal(new object[] { a, b, 1.2, c }, order());
        select(0); Field<ToolStripMenuItem>(form, "spacing05MenuItem").PerformClick();
        select(3); Field<ToolStripMenuItem>(form, "deleteMenuItem").PerformClick();
        Assert.Equal(new object[] { a, 0.5, b, c }, order());
        Field<TextBox>(form, "rowsTextBox").Text = "2";
        press("rowsButton");
        Assert.Equal(new object[] { a, b, 1.0, c }, order());

        press("okButton");
        Assert.Equal(new object[] { a, b, 1.0, c }, handed);
        Assert.True(form.IsDisposed);
    }

    [Fact]
    public void The_two_button_box_answers_which_button_was_pressed_or_0_when_closed()
    {
        WhenOpen(f => f is SelBox, f => Field<Button>(f, "OkBt").PerformClick());
        Assert.Equal(1, SelBox.Show("保存", "放弃", "保存改动？", "提示"));
        WhenOpen(f => f is SelBox, f =>
        {
            Assert.Equal("放弃", Field<Button>(f, "CancelBt").Text);
            Field<Button>(f, "CancelBt").PerformClick();
        });
        Assert.Equal(2, SelBox.Show("保存", "放弃", "保存改动？"));
        WhenOpen(f => f is SelBox, f => f.Close());
        Assert.Equal(0, SelBox.Show("保存", "放弃", "保存改动？"));
    }

    [Fact]
    public void The_path_box_opens_saves_and_picks_a_folder_and_reports_the_path_and_whether_it_exists()
    {
        string file = Path.Combine(dir, "a.txt"), newFile = Path.Combine(dir, "b.txt");
        File.WriteAllText(file, "x");
        using (Form form = new Form())
        {
            SkyFileDialog box = new SkyFileDialog();
            form.Controls.Add(box);
            form.Show();
            var changes = new List<Tuple<string, bool>>();
            box.PathChangeEvent += (s, path, exists) => changes.Add(Tuple.Create(path, exists));
            Button browse = Field<Button>(box, "buttonBrowse");

            box.otype = OpenFileType.打开文件;
            AnswerDialog(d => Press((FileDialog)d, file));
            browse.PerformClick();
            box.otype = OpenFileType.保存文件;
            AnswerDialog(d => Press((FileDialog)d, newFile));
            browse.PerformClick();
            box.otype = OpenFileType.打开目录;
            AnswerDialog(d =>
            {
                ((FolderBrowserDialog)d).SelectedPath = dir;
                typeof(FolderBrowserDialog).GetMethod("OnClickOKButton", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(d, new object[] { null, EventArgs.Empty });
            });
            browse.PerformClick();
            Assert.Equal(new[] { Tuple.Create(file, true), Tuple.Create(newFile, false), Tuple.Create(dir, true) }, changes);

            string chosen = null;
            box.Text = newFile;
            Assert.False(box.YZ(ref chosen));
            Assert.Null(chosen);
            Assert.Contains(Application.OpenForms.OfType<Steep>(), s => s.Controls[0].Text == "文件不存在");
            box.Text = file;
            Assert.True(box.YZ(ref chosen));
            Assert.Equal(file, chosen);
        }
    }
}
