// Stand-in for ActiproSoftware.SyntaxEditor (Actipro's commercial code editor for Windows Forms, v4 API), which is not
// served here: a small working editor on a RichTextBox with the members SkyCodeControl and FindReplaceForm2 call.
// A typed key goes through KeyTyping, the edit (DocumentTextChanged), KeyTyped and then TextChanged, the end of the
// typing command. Enter keeps the line's indentation (one level more after '{'), Tab types four spaces, Ctrl+Z and
// Ctrl+Y undo and redo (a step an edit). Line breaks are kept as "\n". The one language is C# (Language.cs).
// No syntax colouring, outlining, snippets or parameter info.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    public enum DocumentModificationType { Typing }

    public delegate void KeyTypingEventHandler(object sender, KeyTypingEventArgs e);
    public delegate void KeyTypedEventHandler(object sender, KeyTypedEventArgs e);
    public delegate void DocumentModificationEventHandler(object sender, DocumentModificationEventArgs e);

    public class KeyTypingEventArgs : EventArgs
    {
        public KeyTypingEventArgs(Keys keyData) { KeyData = keyData; }
        public Keys KeyData { get; }
    }

    public class KeyTypedEventArgs : EventArgs
    {
        public KeyTypedEventArgs(Keys keyData, char keyChar) { KeyData = keyData; KeyChar = keyChar; }
        public Keys KeyData { get; }
        /// <summary> The typed character; 0 for Enter and Backspace </summary>
        public char KeyChar { get; }
    }

    public class DocumentModificationEventArgs : EventArgs { }

    /// <summary> A line and a character in it, both from 0 </summary>
    public struct EditPosition
    {
        public EditPosition(int line, int character) { Line = line; Character = character; }
        public int Line { get; }
        public int Character { get; }
    }

    public class SyntaxEditor : Control
    {
        internal readonly EditorBox box;
        readonly Stack<KeyValuePair<string, int>> undo = new Stack<KeyValuePair<string, int>>(), redo = new Stack<KeyValuePair<string, int>>();
        string shown = "";     // the text as the editor last saw it
        bool editing, typing;
        int anchor, caret;

        public SyntaxEditor()
        {
            box = new EditorBox(this) { Dock = DockStyle.Fill, Multiline = true, WordWrap = false, AcceptsTab = true, HideSelection = false, DetectUrls = false, ScrollBars = RichTextBoxScrollBars.Both, Font = new Font(FontFamily.GenericMonospace, 10f) };
            Document = new Document(this);
            SelectedView = new EditorView(this);
            IntelliPrompt = new IntelliPrompt(this);
            Controls.Add(box);
            box.TextChanged += (s, e) => { if (!editing) Changed(shown, box.SelectionStart); };
            box.MouseDown += (s, e) => { IntelliPrompt.MemberList.Close(true); OnMouseDown(e); };
        }

        public Document Document { get; }
        public EditorView SelectedView { get; }
        public IntelliPrompt IntelliPrompt { get; }

        public event KeyTypingEventHandler KeyTyping;
        public event KeyTypedEventHandler KeyTyped;
        public event DocumentModificationEventHandler DocumentTextChanged;
        public event CancelEventHandler IntelliPromptMemberListClosing;
        public event EventHandler IntelliPromptMemberListSelectedItemChanged;

        public override string Text
        {
            get { return box.Text; }
            set { Document.Text = value; }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            box.Focus();
        }

        // the selection: anchor and caret offsets, kept in step with the box's own (a click or an arrow key moves it)
        void Sync()
        {
            // Mono's box can report a selection one character past the end of the text
            int s = Math.Min(box.SelectionStart, box.TextLength), l = Math.Min(box.SelectionLength, box.TextLength - s);
            if (s != Math.Min(anchor, caret) || l != Math.Abs(caret - anchor))
            {
                anchor = s;
                caret = s + l;
            }
        }

        internal int Anchor { get { Sync(); return anchor; } }
        internal int Caret { get { Sync(); return caret; } }

        internal void Select(int a, int c)
        {
            int n = box.TextLength;
            anchor = Math.Max(0, Math.Min(a, n));
            caret = Math.Max(0, Math.Min(c, n));
            box.Select(Math.Min(anchor, caret), Math.Abs(caret - anchor));
        }

        /// <summary> Replaces length characters at start with text (an undo step) and puts the caret at caretAfter </summary>
        internal void Edit(int start, int length, string text, int caretAfter)
        {
            string before = box.Text;
            editing = true;
            try
            {
                box.Select(start, length);
                box.SelectedText = text.Replace("\r", "");
            }
            finally
            {
                editing = false;
            }
            Select(caretAfter, caretAfter);
            Changed(before, start);
        }

        /// <summary> The whole text anew: a load, so the undo steps go </summary>
        internal void Load(string text)
        {
            editing = true;
            try
            {
                box.Text = (text ?? "").Replace("\r", "");
            }
            finally
            {
                editing = false;
            }
            undo.Clear();
            redo.Clear();
            Select(0, 0);
            Changed(null, 0);
        }

        void Changed(string before, int at)
        {
            if (before != null)
            {
                undo.Push(new KeyValuePair<string, int>(before, at));
                redo.Clear();
            }
            shown = box.Text;
            DocumentTextChanged?.Invoke(this, new DocumentModificationEventArgs());
            if (!typing)
                OnTextChanged(EventArgs.Empty);
        }

        internal void UndoRedo(Stack<KeyValuePair<string, int>> from, Stack<KeyValuePair<string, int>> to)
        {
            if (from.Count == 0)
                return;
            KeyValuePair<string, int> step = from.Pop();
            to.Push(new KeyValuePair<string, int>(box.Text, Caret));
            editing = true;
            try
            {
                box.Text = step.Key;
            }
            finally
            {
                editing = false;
            }
            Select(step.Value, step.Value);
            shown = box.Text;
            DocumentTextChanged?.Invoke(this, new DocumentModificationEventArgs());
            OnTextChanged(EventArgs.Empty);
        }

        internal void Undo() { UndoRedo(undo, redo); }
        internal void Redo() { UndoRedo(redo, undo); }

        /// <summary> A key typed by the user: Enter, Backspace, Tab or a character </summary>
        internal void Type(Keys keyData, char ch)
        {
            IntelliPromptMemberList list = IntelliPrompt.MemberList;
            if (list.Visible && ch != 0 && !SyntaxLanguage.IsWordChar(ch))
                list.Close(true);
            KeyTyping?.Invoke(this, new KeyTypingEventArgs(keyData));
            if (Document.ReadOnly)
                return;
            string before = shown;
            typing = true;
            try
            {
                if (keyData == Keys.Back)
                    SelectedView.Backspace();
                else if (keyData == Keys.Return)
                {
                    int at = Math.Min(Anchor, Caret);
                    string line = box.Text.Substring(0, at);
                    line = line.Substring(line.LastIndexOf('\n') + 1);
                    string indent = line.Substring(0, line.Length - line.TrimStart(' ', '\t').Length);
                    if (line.TrimEnd().EndsWith("{"))
                        indent += "    ";
                    SelectedView.Replace("\n" + indent);
                }
                else
                    SelectedView.Replace(keyData == Keys.Tab ? "    " : ch.ToString());
                if (list.Visible && Caret < list.start)
                    list.Close(true);
                KeyTyped?.Invoke(this, new KeyTypedEventArgs(keyData, keyData == Keys.Tab ? '\t' : ch));
            }
            finally
            {
                typing = false;
            }
            if (shown != before)
                OnTextChanged(EventArgs.Empty);
        }

        internal void OnMemberListClosing(CancelEventArgs e) { IntelliPromptMemberListClosing?.Invoke(this, e); }
        internal void OnMemberListSelectedItemChanged() { IntelliPromptMemberListSelectedItemChanged?.Invoke(this, EventArgs.Empty); }
    }

    /// <summary> The text box under the editor: typing goes to the editor, other keys (arrows, clipboard) to the box </summary>
    internal class EditorBox : RichTextBox
    {
        readonly SyntaxEditor editor;
        Keys down;

        public EditorBox(SyntaxEditor editor) { this.editor = editor; }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            down = e.KeyData;
            if (e.Handled)
                return;
            IntelliPromptMemberList list = editor.IntelliPrompt.MemberList;
            bool handled = true;
            if (list.Visible && (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down))
                list.Move(e.KeyCode == Keys.Up ? -1 : 1);
            else if (list.Visible && e.KeyCode == Keys.Escape)
                list.Close(true);
            else if (list.Visible && (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.Home || e.KeyCode == Keys.End))
            {
                list.Close(true);
                handled = false;
            }
            else if (list.Visible && list.SelectedItem != null && (e.KeyCode == Keys.Return || e.KeyCode == Keys.Tab))
                list.Commit();
            else if (e.KeyData == Keys.Return || e.KeyData == Keys.Back || e.KeyData == Keys.Tab)
                editor.Type(e.KeyData, '\0');
            else if (e.KeyData == Keys.Delete)
                editor.SelectedView.Delete();
            else if (e.KeyData == (Keys.Control | Keys.Z))
                editor.Undo();
            else if (e.KeyData == (Keys.Control | Keys.Y))
                editor.Redo();
            else
                handled = false;
            if (handled)
                e.Handled = e.SuppressKeyPress = true;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || char.IsControl(e.KeyChar))
                return;
            e.Handled = true;
            // Alt+key and Ctrl+key are commands (the form's Alt+S), not typing; AltGr (both) types
            Keys modifiers = down & (Keys.Alt | Keys.Control);
            if (modifiers != Keys.Alt && modifiers != Keys.Control)
                editor.Type(down, e.KeyChar);
        }
    }

    public class Document
    {
        readonly SyntaxEditor editor;

        internal Document(SyntaxEditor editor) { this.editor = editor; }

        public string Text
        {
            get { return editor.box.Text; }
            set { editor.Load(value); }
        }

        public DocumentLineCollection Lines => new DocumentLineCollection(Text.Split('\n'));

        /// <summary> The language's data: the DotNetProjectResolver the C# member list takes its types from </summary>
        public object LanguageData { get; set; }

        public bool ReadOnly
        {
            get { return editor.box.ReadOnly; }
            set { editor.box.ReadOnly = value; }
        }
    }

    public class DocumentLineCollection
    {
        readonly string[] lines;

        internal DocumentLineCollection(string[] lines) { this.lines = lines; }

        public DocumentLine this[int index] => new DocumentLine(lines[index]);
        public int Count => lines.Length;
    }

    public class DocumentLine
    {
        internal DocumentLine(string text) { Text = text; }
        public string Text { get; }
    }

    public class Selection
    {
        readonly SyntaxEditor editor;

        internal Selection(SyntaxEditor editor) { this.editor = editor; }

        /// <summary> Where the selection starts (its anchor); set, it leaves the caret where it is </summary>
        public int StartOffset
        {
            get { return editor.Anchor; }
            set { editor.Select(value, editor.Caret); }
        }

        public int EndOffset => editor.Caret;

        /// <summary> The anchor's position; set, the selection is empty there (the caret moves) </summary>
        public EditPosition StartEditPosition
        {
            get { return Position(editor.Anchor); }
            set
            {
                int offset = Offset(value);
                editor.IntelliPrompt.MemberList.Close(true);
                editor.Select(offset, offset);
                editor.box.ScrollToCaret();
            }
        }

        /// <summary> The caret's position </summary>
        public EditPosition EndPosition => Position(editor.Caret);

        EditPosition Position(int offset)
        {
            string before = editor.box.Text.Substring(0, offset);
            int lineStart = before.LastIndexOf('\n') + 1;
            int line = 0;
            foreach (char c in before)
                if (c == '\n')
                    line++;
            return new EditPosition(line, offset - lineStart);
        }

        int Offset(EditPosition p)
        {
            string[] lines = editor.box.Text.Split('\n');
            int line = Math.Max(0, Math.Min(p.Line, lines.Length - 1)), offset = 0;
            for (int i = 0; i < line; i++)
                offset += lines[i].Length + 1;
            return offset + Math.Max(0, Math.Min(p.Character, lines[line].Length));
        }
    }

    public class EditorView
    {
        readonly SyntaxEditor editor;

        internal EditorView(SyntaxEditor editor)
        {
            this.editor = editor;
            Selection = new Selection(editor);
            FindReplace = new FindReplace(editor);
        }

        public Selection Selection { get; }
        public FindReplace FindReplace { get; }

        internal void Replace(string text)
        {
            int start = Math.Min(editor.Anchor, editor.Caret);
            editor.Edit(start, Math.Abs(editor.Caret - editor.Anchor), text, start + text.Length);
        }

        /// <summary> Deletes the selection, or the character after the caret </summary>
        public void Delete()
        {
            int start = Math.Min(editor.Anchor, editor.Caret), length = Math.Abs(editor.Caret - editor.Anchor);
            if (length == 0 && start < editor.box.TextLength)
                length = 1;
            if (length > 0 && !editor.Document.ReadOnly)
                editor.Edit(start, length, "", start);
        }

        /// <summary> Deletes the selection, or the character before the caret </summary>
        public void Backspace()
        {
            int start = Math.Min(editor.Anchor, editor.Caret), length = Math.Abs(editor.Caret - editor.Anchor);
            if (length == 0 && start > 0)
            {
                start--;
                length = 1;
            }
            if (length > 0 && !editor.Document.ReadOnly)
                editor.Edit(start, length, "", start);
        }

        /// <summary> Puts prefix before and suffix after the selection, which stays between them </summary>
        public void InsertSurroundingText(DocumentModificationType type, string prefix, string suffix, bool keepSelection)
        {
            int start = Math.Min(editor.Anchor, editor.Caret), end = Math.Max(editor.Anchor, editor.Caret);
            string selected = editor.box.Text.Substring(start, end - start);
            editor.Edit(start, end - start, prefix + selected + suffix, start + prefix.Length);
            editor.Select(start + prefix.Length, start + prefix.Length + selected.Length);
        }

        public SyntaxLanguage GetCurrentLanguage() { return SyntaxLanguage.CSharp; }
        public SyntaxLanguage GetCurrentLanguageForContext() { return SyntaxLanguage.CSharp; }

        public void Undo() { editor.Undo(); }
        public void Redo() { editor.Redo(); }

        // the lines the selection touches: first line's start, end of the last
        void SelectedLines(out int from, out int to)
        {
            string text = editor.box.Text;
            int start = Math.Min(editor.Anchor, editor.Caret), end = Math.Max(editor.Anchor, editor.Caret);
            if (end > start && text[end - 1] == '\n')
                end--;
            from = text.LastIndexOf('\n', Math.Max(0, start - 1)) + 1;
            if (start == 0)
                from = 0;
            to = text.IndexOf('\n', end);
            if (to < 0)
                to = text.Length;
        }

        void EditLines(Func<string, string> each)
        {
            int from, to;
            SelectedLines(out from, out to);
            string[] lines = editor.box.Text.Substring(from, to - from).Split('\n');
            string result = string.Join("\n", Array.ConvertAll(lines, l => each(l)));
            editor.Edit(from, to - from, result, from);
            editor.Select(from, from + result.Length);
        }

        /// <summary> Puts "//" at the start of each selected line </summary>
        public void CommentLines() { EditLines(l => "//" + l); }

        /// <summary> Takes the first "//" (after the indentation) off each selected line that has one </summary>
        public void UncommentLines()
        {
            EditLines(l =>
            {
                int indent = l.Length - l.TrimStart(' ', '\t').Length;
                return string.CompareOrdinal(l, indent, "//", 0, 2) == 0 ? l.Remove(indent, 2) : l;
            });
        }
    }

    public class IntelliPrompt
    {
        internal IntelliPrompt(SyntaxEditor editor) { MemberList = new IntelliPromptMemberList(editor); }
        public IntelliPromptMemberList MemberList { get; }
    }

    public class IntelliPromptMemberListItem
    {
        public IntelliPromptMemberListItem(string text, int imageIndex) { Text = text; ImageIndex = imageIndex; }
        public string Text { get; }
        public int ImageIndex { get; }
        public override string ToString() { return Text; }
    }

    /// <summary> The completion list: a list box under the word it completes; Enter or Tab (or a double click) puts the
    /// selected item in place of the word, Escape closes it </summary>
    public class IntelliPromptMemberList : IEnumerable
    {
        readonly SyntaxEditor editor;
        readonly List<IntelliPromptMemberListItem> items = new List<IntelliPromptMemberListItem>();
        readonly ListBox view = new ListBox { Visible = false, IntegralHeight = false, Width = 260, Height = 150 };
        IntelliPromptMemberListItem selected;
        int updating;
        internal int start;   // where the completed word starts

        internal IntelliPromptMemberList(SyntaxEditor editor)
        {
            this.editor = editor;
            editor.Controls.Add(view);
            view.SelectedIndexChanged += (s, e) => { if (updating == 0 && view.SelectedIndex >= 0) SelectedItem = items[view.SelectedIndex]; };
            view.DoubleClick += (s, e) => { if (selected != null) Commit(); };
        }

        public IntelliPromptMemberListItem SelectedItem
        {
            get { return selected; }
            set
            {
                if (value == selected)
                    return;
                selected = value;
                if (updating == 0)
                    Refresh();
                editor.OnMemberListSelectedItemChanged();
            }
        }

        public int Count => items.Count;
        internal bool Visible => view.Visible;

        public void BeginUpdate() { updating++; }

        public void EndUpdate()
        {
            if (updating > 0 && --updating == 0)
                Refresh();
        }

        public void Clear()
        {
            items.Clear();
            selected = null;
            if (updating == 0)
                Refresh();
        }

        public void AddRange(IntelliPromptMemberListItem[] range)
        {
            items.AddRange(range);
            if (updating == 0)
                Refresh();
        }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }

        /// <summary> Shows the selected item's text as the list's tip </summary>
        public void UpdateDescriptionTip() { Refresh(); }

        // the list box shows the items and the selection
        void Refresh()
        {
            updating++;
            view.BeginUpdate();
            view.Items.Clear();
            view.Items.AddRange(items.ToArray());
            view.SelectedIndex = selected == null ? -1 : items.IndexOf(selected);
            view.EndUpdate();
            updating--;
            if (view.Visible && items.Count == 0)
                view.Visible = false;
        }

        internal void Show(int wordStart)
        {
            start = wordStart;
            Point p = editor.box.GetPositionFromCharIndex(wordStart);
            view.Location = new Point(Math.Max(0, Math.Min(p.X, editor.Width - view.Width)), p.Y + editor.box.Font.Height + 2);
            view.Visible = true;
            view.BringToFront();
        }

        internal void Move(int by)
        {
            if (items.Count > 0)
                SelectedItem = items[Math.Max(0, Math.Min(items.Count - 1, (selected == null ? -1 : items.IndexOf(selected)) + by))];
        }

        internal void Close(bool cancel)
        {
            if (!view.Visible)
                return;
            editor.OnMemberListClosing(new CancelEventArgs(cancel));
            view.Visible = false;
            editor.box.Focus();
        }

        internal void Commit()
        {
            IntelliPromptMemberListItem item = selected;
            int end = editor.Caret;
            Close(false);
            editor.Edit(start, Math.Max(0, end - start), item.Text, start + item.Text.Length);
        }
    }
}
