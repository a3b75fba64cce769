/*
 * A WinForms user control that wraps a SyntaxEditor for script code. It exposes the editor text
 * through Code, and it starts shared .NET resolver setup on a background thread once per process.
 * Keystrokes are handled in two phases: KeyTyping records state before the key changes the
 * document, and KeyTyped then uses that state to remove orphaned closing characters, move the
 * caret after Enter between braces and add closers for typed openers. Any other character goes to
 * HandleTypedCharacter, which may open the member list. Text changes report a newline count to
 * CodeLineNumberChange subscribers.
 */
namespace ScriptEditor
{
    using ActiproSoftware.SyntaxEditor;
    using ActiproSoftware.SyntaxEditor.Addons.DotNet.Dom;
    using ActiproSoftware.Windows.ProductSamples.SyntaxEditorSamples.Demo.SdiEditor;
    using CoreSYS;
    using CoreUI;
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;

    public partial class SkyCodeControl : UserControl
    {
        private Polling.PollingTimer scriptHelper;
        private Thread workerThread;
        /// <summary>
        /// Static, so every instance shares one resolver and one initialization thread; InitCode
        /// uses projectResolver being non-null as its marker that setup has already started.
        /// </summary>
        private static bool codeLoaded;
        private static DotNetProjectResolver projectResolver;
        private static CodeSnippetFolder codeSnippetFolder;
        private static Thread initThread;
        private string lastTypedChar;
        /// <summary>
        /// Holds the caret line's text as captured in KeyTyping just before a Backspace is applied;
        /// KeyTyped compares it with the edited line to find which character was removed.
        /// </summary>
        private string currentLineText;
        private int currentLine;
        private bool isCompleting;
        private bool memberListShown;
        private string pendingInput;
        private bool initialized;
        private Control parentControl;
        private Form ownerForm;
        public static string defCode;
        private SaveFunctionEvent saveFunction;
        private string fileName;
        public string z框架代码;
        private CompileFunction compileFunction1;
        private CompileFunction compileFunction2;
        private FindReplaceForm2 findReplaceForm;
        private FindReplaceOptions findReplaceOptions;
        private CompileFunction compileFunction3;
        private CompileFunction compileFunction4;
        private IContainer components;
        private SplitContainer mainSplitContainer;
        private TreeView treeView;
        private SplitContainer editorSplitContainer;
        private SyntaxEditor syntaxEditor;
        private ListView listView;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ImageList imageList;
        private ToolStrip toolStrip;
        private ToolStripButton toolStripButton1;
        private ToolStripDropDownButton toolStripDropDownButton;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripButton toolStripButton2;
        private ToolStripButton toolStripButton3;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButton4;
        private ToolStripButton toolStripButton5;
        private ToolStripButton toolStripButton6;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton toolStripButton7;
        private ToolStripButton toolStripButton8;
        private Label statusLabel;
        private static ThreadStart initThreadStart;

        /// <summary>
        /// Win32 import from user32.dll that synthesizes a keyboard event.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "keybd_event", SetLastError = true)]
        public static extern void keybd_event(Keys bVk, byte bScan, uint dwFlags, uint dwExtraInfo);

        /// <summary>
        /// Raised after each document change with the number of '\n' characters in the text, but
        /// only when a handler is attached.
        /// </summary>
        public event LineFunctionEvent CodeLineNumberChange;

        public string Code
        {
            get
            {
                return this.syntaxEditor.Text;
            }
            set
            {
                this.syntaxEditor.Text = value;
            }
        }

        /// <summary>
        /// The resolver object is created synchronously, so any later call sees it and returns at
        /// once. The rest of the setup runs on initThread and does not block the caller.
        /// </summary>
        public static void InitCode()
        {
            if (projectResolver == null)
            {
                projectResolver = new DotNetProjectResolver();
                if (initThreadStart == null)
                {
                    initThreadStart = new ThreadStart(InitializeResolver);
                }
                // OSEnvironment's static constructor makes file dialogs: under Mono, window-system objects made on
                // the loader thread while this thread draws crash the process, so it runs here first.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(CoreSYS.OSEnvironment).TypeHandle);
                initThread = new Thread(initThreadStart);
                initThread.Start();
            }
        }

        /// <summary>
        /// While initialized is false, every mouse event on the editor runs init, so the editor is
        /// prepared before the first keystroke.
        /// </summary>
        private void SyntaxEditor_MouseEvent(object sender, MouseEventArgs e)
        {
            if (!this.initialized)
            {
                this.init();
            }
        }

        /// <summary>
        /// Returns the caret line's text up to the caret column, using the selection start as the
        /// caret. For example, on the line "abcdef" with the caret at column 4 it returns "abcd".
        /// </summary>
        private string GetTextBeforeCaret()
        {
            string text = this.syntaxEditor.Document.Lines[this.syntaxEditor.SelectedView.Selection.StartEditPosition.Line].Text;
            return text.Substring(0, this.syntaxEditor.SelectedView.Selection.StartEditPosition.Character);
        }

        /// <summary>
        /// This runs before the key edits the document. That is why the Backspace line is captured
        /// here: once the key is applied, the deleted character is gone.
        /// </summary>
        private void SyntaxEditor_KeyTyping(object sender, KeyTypingEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                this.pendingInput = "";
            }
            if (e.KeyData == Keys.Back)
            {
                this.currentLineText = this.syntaxEditor.Document.Lines[this.syntaxEditor.SelectedView.Selection.StartEditPosition.Line].Text;
            }
            this.init();
        }

        private void SyntaxEditor_KeyTyped(object sender, KeyTypedEventArgs e)
        {
            if (e.KeyData == Keys.Back)
            {
                string lineText = this.syntaxEditor.Document.Lines[this.syntaxEditor.SelectedView.Selection.StartEditPosition.Line].Text;
                EditPosition position = this.syntaxEditor.SelectedView.Selection.StartEditPosition;
                int character = position.Character;
                char deletedChar = '?';
                // After Backspace the caret sits where the deleted character was, so
                // currentLineText at that column is the removed character; '?' remains when the
                // column is past the old line's end. Example: old line "a[]" with the caret at 2;
                // after Backspace the caret is at 1, the deleted character is '[' and the next one
                // is ']', which gives the pair "[]".
                if (character < this.currentLineText.Length)
                {
                    deletedChar = this.currentLineText[character];
                }
                if (lineText.Length != 0 && character < lineText.Length)
                {
                    char nextChar = lineText[character];
                    string pair = deletedChar.ToString() + nextChar.ToString();
                    if (pair == "[]" || pair == "''" || pair == "" || pair == "" || pair == "{}")
                    {
                        // Extends the selection one character forward so that Delete removes the
                        // closer left behind by the deleted opener.
                        Selection selection = this.syntaxEditor.SelectedView.Selection;
                        selection.StartOffset = selection.StartOffset + 1;
                        this.syntaxEditor.SelectedView.Delete();
                    }
                }
            }
            this.isCompleting = false;
            if (e.KeyData == Keys.Return)
            {
                this.pendingInput = "";
                EditPosition caret = this.syntaxEditor.SelectedView.Selection.StartEditPosition;
                string lineText = this.syntaxEditor.Document.Lines[caret.Line].Text;
                int character = caret.Character;
                int line = caret.Line;
                // Matches Enter pressed between a brace pair: the caret now sits before '}' on the
                // new line, and the line above, ignoring outer whitespace, ends with '{'.
                if (lineText.Length != 0 && character < lineText.Length && lineText[character] == '}' && line - 1 >= 0)
                {
                    string previousLine = this.syntaxEditor.Document.Lines[line - 1].Text.Trim();
                    if (previousLine.Length >= 1 && previousLine[previousLine.Length - 1] == '{')
                    {
                        string rawPreviousLine = this.syntaxEditor.Document.Lines[line - 1].Text;
                        int index = rawPreviousLine.Length - 1;
                        // Scans back for the last '{' in the untrimmed line so the column matches
                        // the document; the trimmed check above guarantees such a brace exists.
                        while (index >= 0 && rawPreviousLine[index] != '{')
                        {
                            index--;
                        }
                        this.syntaxEditor.SelectedView.Selection.StartEditPosition = new EditPosition(line - 1, index);
                        string statement = previousLine.Trim().Replace(" ", "").Replace(";", "");
                        if (statement != "")
                        {
                            SendKeys.Send("LButtonDown");
                        }
                        SendKeys.Send("LPressed");
                        SendKeys.Send("LButtonDown");
                    }
                }
            }
            // The typed opener is already in the document, so the last character of the text
            // before the caret is dropped to see what came before it.
            if (e.KeyChar == '(' || e.KeyChar == '{' || e.KeyChar == '"' || e.KeyChar == '\'' || e.KeyChar == '[')
            {
                string textBefore = this.GetTextBeforeCaret();
                textBefore = textBefore.Substring(0, textBefore.Length - 1);
                // No closer is added when the opener starts the line or repeats the character just
                // before it. For example, typing a second '(' right after '(' inserts nothing
                // extra.
                if (textBefore.Length <= 0 || textBefore[textBefore.Length - 1] == e.KeyChar)
                {
                    return;
                }
                // Maps each opener to its closer, for example '(' to ')' and '[' to ']'; both
                // quote characters map to themselves.
                char closing = e.KeyChar;
                if (e.KeyChar == '(')
                {
                    closing = ')';
                }
                if (e.KeyChar == '{')
                {
                    closing = '}';
                }
                if (e.KeyChar == '"')
                {
                    closing = '"';
                }
                if (e.KeyChar == '\'')
                {
                    closing = '\'';
                }
                if (e.KeyChar == '[')
                {
                    closing = ']';
                }
                // Inserts the closer after the caret with an empty prefix and records the edit as
                // a typing modification.
                this.syntaxEditor.SelectedView.InsertSurroundingText(DocumentModificationType.Typing, "", closing.ToString(), true);
                return;
            }
            this.HandleTypedCharacter(e.KeyChar);
        }

        /// <summary>
        /// Records the character, then returns without doing anything for the null character or for
        /// any character in the fixed string. Otherwise it runs init and, if the current language
        /// supports a member list, sets memberListShown and shows the list.
        /// </summary>
        private void HandleTypedCharacter(char ch)
        {
            string str = "\"ìíÐìíÜÑðÓÆîñÒîïÒöÚÚ×ÌàäòûöñãòÐÑòùÛòÜÖÛöÒÓÐÜß×àå××ÍàÊõ×ÚÒàÛÎðõûïàÒÑéßìéÍÑìóîïóàÏâËöÛæÚçÐÒôÌîÖÝÔÜìÊöóõèÝäóííàÒâîÑýÜôºÞ";
            this.lastTypedChar = ch.ToString();
            if (ch == 0)
            {
                return;
            }
            if (str.IndexOf(ch) != -1)
            {
                return;
            }
            this.init();
            this.lastTypedChar = ch.ToString();
            SyntaxLanguage language = this.syntaxEditor.SelectedView.GetCurrentLanguage();
            if (language.IntelliPromptMemberListSupported)
            {
                this.memberListShown = true;
                language.ShowIntelliPromptMemberList(this.syntaxEditor);
            }
        }

        private void SyntaxEditor_DocumentTextChanged(object sender, DocumentModificationEventArgs e)
        {
            // Without a subscriber the text scan is skipped entirely.
            if (this.CodeLineNumberChange == null)
            {
                return;
            }
            string text = this.syntaxEditor.Text;
            int lineCount = 0;
            // Counts only '\n', so a document of N lines reports N-1. For example, "a\nb\nc"
            // reports 2, and each "\r\n" ending counts once.
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\n')
                {
                    lineCount++;
                }
            }
            this.CodeLineNumberChange(lineCount);
        }
    }
}
