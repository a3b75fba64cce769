using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Dom;
using Sky.Script;

namespace ScriptEditor
{
    /// <summary> Saves the code; isShow is false when compile or run saves first </summary>
    public delegate void SaveFunctionEvent(string code, bool isShow);

    /// <summary> Compiles (or runs) the code; the errors, empty when it went well </summary>
    public delegate List<CompileDat> CompileFunction(string code);

    /// <summary> The number of line breaks in the code </summary>
    public delegate void LineFunctionEvent(int lineCount);

    public partial class SkyCodeControl : UserControl
    {
        public SkyCodeControl()
        {
            InitializeComponent();
            scriptHelper = new Polling.PollingTimer();
            findReplaceOptions = new FindReplaceOptions();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing && findReplaceForm != null)
            {
                findReplaceForm.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.toolStrip = new ToolStrip();
            this.toolStripButton1 = new ToolStripButton();
            this.toolStripButton2 = new ToolStripButton();
            this.toolStripButton3 = new ToolStripButton();
            this.toolStripMenuItem1 = new ToolStripMenuItem();
            this.toolStripMenuItem2 = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripButton4 = new ToolStripButton();
            this.toolStripButton5 = new ToolStripButton();
            this.toolStripButton6 = new ToolStripButton();
            this.toolStripDropDownButton = new ToolStripDropDownButton();
            this.toolStripMenuItem3 = new ToolStripMenuItem();
            this.toolStripMenuItem4 = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.toolStripButton7 = new ToolStripButton();
            this.toolStripButton8 = new ToolStripButton();
            this.editorSplitContainer = new SplitContainer();
            this.syntaxEditor = new SyntaxEditor();
            this.listView = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.editorSplitContainer.Panel1.SuspendLayout();
            this.editorSplitContainer.Panel2.SuspendLayout();
            this.editorSplitContainer.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip: save, compile (F6), run (F5), the batch items; undo, redo, find, edit (comment); reset, restore
            // 
            this.toolStrip.Items.AddRange(new ToolStripItem[] {
                this.toolStripButton1, this.toolStripButton2, this.toolStripButton3, this.toolStripMenuItem1, this.toolStripMenuItem2,
                this.toolStripSeparator1, this.toolStripButton4, this.toolStripButton5, this.toolStripButton6, this.toolStripDropDownButton,
                this.toolStripSeparator2, this.toolStripButton7, this.toolStripButton8 });
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStripButton1.Text = "保存";
            this.toolStripButton1.ToolTipText = "保存 (Alt+S)";
            this.toolStripButton1.Click += new EventHandler(this.SaveButton_Click);
            this.toolStripButton1.MouseDown += new MouseEventHandler(this.FocusToolBarOnMouse1);
            this.toolStripButton2.Text = "编译";
            this.toolStripButton2.ToolTipText = "编译 (F6)";
            this.toolStripButton2.Click += new EventHandler(this.CompileButton_Click);
            this.toolStripButton2.MouseDown += new MouseEventHandler(this.FocusToolBarOnMouse2);
            this.toolStripButton3.Text = "运行";
            this.toolStripButton3.ToolTipText = "运行 (F5)";
            this.toolStripButton3.Click += new EventHandler(this.RunButton_Click);
            this.toolStripButton3.MouseDown += new MouseEventHandler(this.FocusToolBarOnMouse3);
            this.toolStripMenuItem1.Text = "运行批处理";
            this.toolStripMenuItem1.Click += new EventHandler(this.BatchMenuItem_Click);
            this.toolStripMenuItem2.Text = "批处理";
            this.toolStripMenuItem2.Visible = false;
            this.toolStripButton4.Text = "撤销";
            this.toolStripButton4.Click += new EventHandler(this.UndoButton_Click);
            this.toolStripButton5.Text = "重做";
            this.toolStripButton5.Click += new EventHandler(this.RedoButton_Click);
            this.toolStripButton6.Text = "查找替换";
            this.toolStripButton6.Click += new EventHandler(this.FindButton_Click);
            this.toolStripButton6.MouseDown += new MouseEventHandler(this.FocusToolBarOnMouse4);
            this.toolStripDropDownButton.Text = "编辑";
            this.toolStripDropDownButton.DropDownItems.AddRange(new ToolStripItem[] { this.toolStripMenuItem3, this.toolStripMenuItem4 });
            this.toolStripMenuItem3.Text = "注释选中行";
            this.toolStripMenuItem3.Click += new EventHandler(this.CommentButton_Click);
            this.toolStripMenuItem4.Text = "取消注释";
            this.toolStripMenuItem4.Click += new EventHandler(this.UncommentButton_Click);
            this.toolStripButton7.Text = "重置";
            this.toolStripButton7.ToolTipText = "换回框架代码";
            this.toolStripButton7.Click += new EventHandler(this.ResetCodeButton_Click);
            this.toolStripButton7.MouseDown += new MouseEventHandler(this.FocusToolBarOnMouse5);
            this.toolStripButton8.Text = "恢复";
            this.toolStripButton8.ToolTipText = "换回重置前的代码";
            this.toolStripButton8.Click += new EventHandler(this.RestoreCodeButton_Click);
            // 
            // editorSplitContainer: the editor over the error list (shown while there are errors)
            // 
            this.editorSplitContainer.Dock = DockStyle.Fill;
            this.editorSplitContainer.Orientation = Orientation.Horizontal;
            this.editorSplitContainer.Size = new Size(600, 400);
            this.editorSplitContainer.SplitterDistance = 290;
            this.editorSplitContainer.Panel1.Controls.Add(this.syntaxEditor);
            this.editorSplitContainer.Panel2.Controls.Add(this.listView);
            this.editorSplitContainer.Panel2Collapsed = true;
            this.syntaxEditor.Dock = DockStyle.Fill;
            this.syntaxEditor.Name = "syntaxEditor";
            this.syntaxEditor.KeyTyping += new KeyTypingEventHandler(this.SyntaxEditor_KeyTyping);
            this.syntaxEditor.KeyTyped += new KeyTypedEventHandler(this.SyntaxEditor_KeyTyped);
            this.syntaxEditor.DocumentTextChanged += new DocumentModificationEventHandler(this.SyntaxEditor_DocumentTextChanged);
            this.syntaxEditor.IntelliPromptMemberListClosing += new CancelEventHandler(this.textBox1_KeyUp);
            this.syntaxEditor.TextChanged += new EventHandler(this.textBox1_TextChanged);
            this.syntaxEditor.MouseDown += new MouseEventHandler(this.SyntaxEditor_MouseEvent);
            this.columnHeader1.Text = "行";
            this.columnHeader2.Text = "列";
            this.columnHeader3.Text = "错误";
            this.columnHeader3.Width = 480;
            this.listView.Columns.AddRange(new ColumnHeader[] { this.columnHeader1, this.columnHeader2, this.columnHeader3 });
            this.listView.Dock = DockStyle.Fill;
            this.listView.FullRowSelect = true;
            this.listView.MultiSelect = false;
            this.listView.View = View.Details;
            this.listView.Name = "listView";
            this.listView.MouseDoubleClick += new MouseEventHandler(this.ErrorList_MouseDoubleClick);
            // 
            // SkyCodeControl
            // 
            this.Controls.Add(this.editorSplitContainer);
            this.Controls.Add(this.toolStrip);
            this.Name = "SkyCodeControl";
            this.Size = new Size(600, 425);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.editorSplitContainer.Panel1.ResumeLayout(false);
            this.editorSplitContainer.Panel2.ResumeLayout(false);
            this.editorSplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void BatchMenuItem_Click(object sender, EventArgs e)
        {
            // as Run: the host has the code from the save, the event names no code
            Save(false);
            if (compileFunction3 != null)
            {
                compileFunction3("");
            }
        }

        private void CommentButton_Click(object sender, EventArgs e)
        {
            syntaxEditor.SelectedView.CommentLines();
        }

        private void UncommentButton_Click(object sender, EventArgs e)
        {
            syntaxEditor.SelectedView.UncommentLines();
        }

        // Proxies for InitializeResolver and AdvanceSelectionAndShowMemberList: the folder the resolver caches in,
        // the framework's folder (the system references), and the resolver, snippet and selection calls. What the
        // references and the snippet folder add to these folders is hidden.
        internal static object GetTempPath()
        {
            return Path.GetTempPath();
        }

        internal static object GetRuntimeDirectory()
        {
            return RuntimeEnvironment.GetRuntimeDirectory();
        }

        internal static void SetCachePath(object e, object o)
        {
            ((DotNetProjectResolver)e).CachePath = (string)o;
        }

        internal static void AddExternalReference(object e, object o)
        {
            ((DotNetProjectResolver)e).AddExternalReference((string)o);
        }

        internal static void AddSnippetFolder(object e, object o)
        {
            ((CodeSnippetFolderCollection)e).Add((CodeSnippetFolder)o);
        }

        internal static void SetStartOffset(object e, int o)
        {
            ((Selection)e).StartOffset = o;
        }
    }
}
