using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using ScriptEditor;
using Sky.Script;
using Xunit;
using static MainWindowTests;

public class ScriptEditorTests : IDisposable
{
    readonly Form form = new Form { KeyPreview = true, Width = 800, Height = 500 };
    readonly SkyCodeControl code = new SkyCodeControl { Dock = DockStyle.Fill };
    readonly SyntaxEditor editor;
    readonly RichTextBox box;

    public ScriptEditorTests()
    {
        SkyCodeControl.InitCode();
        ((Thread)typeof(SkyCodeControl).GetField("initThread", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Join();
        form.Controls.Add(code);
        form.Show();
        editor = Field<SyntaxEditor>(code, "syntaxEditor");
        box = editor.Controls.OfType<RichTextBox>().Single();
        Click(box, 5, 5);   // the first click hooks the form's keys
    }

    public void Dispose()
    {
        form.Dispose();
    }

    // the user's typing: '\n' is Enter, '\b' Backspace
    void Type(string keys)
    {
        foreach (char c in keys)
        {
            Raise(box, "KeyDown", new KeyEventArgs(c == '\n' ? Keys.Return : c == '\b' ? Keys.Back : Keys.None));
            if (c != '\n' && c != '\b')
                Raise(box, "KeyPress", new KeyPressEventArgs(c));
        }
        Pump(150);
    }

    // the caret at the end of the line
    void EndOf(int line)
    {
        editor.SelectedView.Selection.StartEditPosition = new EditPosition(line, int.MaxValue);
    }

    string[] Members => editor.IntelliPrompt.MemberList.Cast<IntelliPromptMemberListItem>().Select(i => i.Text).ToArray();
    bool ListShown => editor.Controls.OfType<ListBox>().Single().Visible;
    string Line(int i) => editor.Document.Lines[i].Text;
    void Press(string item) => Field<ToolStripItem>(code, item).PerformClick();

    // a 修改 script whose body holds the line
    static string Script(string line) =>
        "namespace cs\n{\n    public class 脚本修改\n    {\n        public static void 修改(Sky.Script.NxOp xls)\n        {\n            // 脚本标记\n            " + line + "\n        }\n    }\n}\n";

    [Fact]
    public void Typing_pairs_brackets_indents_and_the_member_list_filters_by_letters_and_pinyin()
    {
        code.Code = "using System;\nclass A\n{\n    int 表格数据;\n    void F() {\n";
        EndOf(4);
        Type("\nx[");
        Assert.Equal("        x[]", Line(5));
        Type("\bf(1");
        Assert.Equal("        xf(1)", Line(5));

        EndOf(5);
        Type("\nMath.");
        Assert.True(ListShown);
        Assert.Contains("Abs", Members);
        Type("ma");
        Assert.Equal(new[] { "Max", "IEEERemainder" }, Members);
        Type("\n");
        Assert.Equal("        Math.Max", Line(6));

        EndOf(6);
        Type(";\nbg");
        Assert.Equal(new[] { "表格数据" }, Members);
        Type("\n");
        Assert.Equal("        表格数据", Line(7));
    }

    [Fact]
    public void Compile_fills_the_error_list_and_a_double_click_puts_the_caret_on_the_line()
    {
        List<string> compiled = new List<string>();
        code.CompileEvent += text => { compiled.Add(text); return CP.Create修改(text).Com(); };
        code.Code = Script("int n = (1 + 2;");
        Press("toolStripButton2");
        ListView errors = Field<ListView>(code, "listView");
        ListViewItem error = Assert.Single(errors.Items.Cast<ListViewItem>());
        Assert.Equal("8", error.Text);
        Assert.Equal(code.Code, Assert.Single(compiled));

        error.Selected = true;
        Mouse(errors, "MouseDoubleClick", 5, 5, 2);
        Assert.Equal(7, editor.SelectedView.Selection.EndPosition.Line);

        code.Code = Script("int n = (1 + 2);");
        Raise(form, "KeyDown", new KeyEventArgs(Keys.F6));
        Assert.Equal(2, compiled.Count);
        Assert.True(Field<SplitContainer>(code, "editorSplitContainer").Panel2Collapsed);
    }

    [Fact]
    public void Run_follows_only_a_clean_compile_and_the_batch_item_raises_its_event()
    {
        int runs = 0, batches = 0;
        code.CompileEvent += text => CP.Create修改(text).Com();
        code.RunEvent += text => { runs++; return new List<CompileDat>(); };
        code.z运行批处理事件 += text => { batches++; return null; };
        code.Code = Script("int n = (1 + 2;");
        Press("toolStripButton3");
        Assert.Equal(0, runs);
        Assert.Single(Field<ListView>(code, "listView").Items);

        code.Code = Script("int n = (1 + 2);");
        Press("toolStripButton3");
        Raise(form, "KeyDown", new KeyEventArgs(Keys.F5));
        Assert.Equal(2, runs);
        Press("toolStripMenuItem1");
        Assert.Equal(1, batches);
    }

    [Fact]
    public void Save_reset_restore_undo_redo_and_comments()
    {
        List<string> saved = new List<string>();
        code.SaveEvent += (text, show) => saved.Add(text + "|" + show);
        code.z框架代码 = "template";
        code.Code = "mine\nmore";
        Raise(form, "KeyDown", new KeyEventArgs(Keys.Alt | Keys.S));
        Assert.Equal(new[] { "mine\nmore|True" }, saved);

        Press("toolStripButton7");
        Assert.Equal("template", code.Code);
        Press("toolStripButton8");
        Assert.Equal("mine\nmore", code.Code);

        EndOf(0);
        Type("s");
        Press("toolStripButton4");
        Assert.Equal("mine\nmore", code.Code);
        Press("toolStripButton5");
        Assert.Equal("mines\nmore", code.Code);

        box.SelectAll();
        Press("toolStripMenuItem3");
        Assert.Equal("//mines\n//more", code.Code);
        Press("toolStripMenuItem4");
        Assert.Equal("mines\nmore", code.Code);
    }

    [Fact]
    public void Find_replace_finds_next_replaces_and_replaces_all_with_case_word_upward_and_regex()
    {
        code.Code = "Alpha alphabet alpha\nalpha";
        Press("toolStripButton6");
        Form find = Field<Form>(code, "findReplaceForm");
        Assert.True(find.Visible);
        Func<string, Control> c = name => find.Controls[name];
        Action<string> click = name => ((Button)c(name)).PerformClick();
        Func<string> selected = () => box.SelectedText;

        c("_txtFind").Text = "alpha";
        ((CheckBox)c("_chkMatchCase")).Checked = true;
        ((CheckBox)c("_chkMatchWholeWord")).Checked = true;
        click("_btnFindNext");
        Assert.Equal(15, box.SelectionStart);
        click("_btnFindNext");
        Assert.Equal(21, box.SelectionStart);

        ((CheckBox)c("_chkSearchUp")).Checked = true;
        click("_btnFindNext");
        Assert.Equal(15, box.SelectionStart);
        c("_txtReplace").Text = "beta";
        click("_btnReplace");
        Assert.Equal("Alpha alphabet beta\nalpha", code.Code);
        Assert.Equal("alpha", selected());

        ((CheckBox)c("_chkSearchUp")).Checked = false;
        ((CheckBox)c("_chkMatchCase")).Checked = false;
        ((CheckBox)c("_chkUse")).Checked = true;
        c("_txtFind").Text = @"al(p)ha\b";
        c("_txtReplace").Text = "[$1]";
        click("_btnReplaceAll");
        Assert.Equal("[p] alphabet beta\n[p]", code.Code);
    }

    [Fact]
    public void Filtering_goes_on_after_a_key_with_no_list_and_restore_before_a_reset_keeps_the_code()
    {
        code.Code = "using System;\nx";
        EndOf(1);
        Type(" ");
        Assert.False(ListShown);
        Type("Math.ro");
        Assert.Equal(new[] { "Round" }, Members);

        Press("toolStripButton8");
        Assert.Equal("using System;\nx Math.ro", code.Code);
    }
}
