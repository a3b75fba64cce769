/*
 * Sets up the static code resolver once, moves the selection for the member list, sets static
 * defaults, and holds a long run of small static helpers. Each helper casts its object arguments
 * to one Windows Forms, SyntaxEditor, delegate or string type and does a single property read or
 * write, call or event subscription. A wrong argument type throws InvalidCastException, and a null
 * receiver throws NullReferenceException. The static fields projectResolver, codeSnippetFolder,
 * codeLoaded and defCode are shared by every instance. Disposal goes from DisposeContainer through
 * DisposeBase to the UserControl Dispose.
 */
namespace ScriptEditor
{
    using ActiproSoftware.SyntaxEditor;
    using ActiproSoftware.SyntaxEditor.Addons.DotNet.Dom;
    using CoreSYS;
    using NPinyin;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Forms;

    public partial class SkyCodeControl : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InitializeResolver()
        {
            // The order here is the order the resolver is filled.
            string cachePath = string.Concat((string)GetTempPath(), "");
            SetCachePath(projectResolver, cachePath);
            projectResolver.AddExternalReferenceForMSCorLib();

            // Paths are built from the run directory and the runtime directory; the loop registers
            // them in list order and passes repeated entries through unfiltered.
            List<string> references = new List<string>();
            references.Add(string.Concat(OSEnvironment.RunPath_Dir(), ""));
            references.Add((string)ConcatStrings(GetRuntimeDirectory(), ""));
            references.Add((string)ConcatStrings(OSEnvironment.RunPath_Dir(), ""));
            references.Add(string.Concat((string)GetRuntimeDirectory(), ""));
            references.Add((string)ConcatStrings(GetRuntimeDirectory(), ""));
            references.Add(string.Concat(OSEnvironment.RunPath_Dir(), ""));
            references.Add(string.Concat((string)GetRuntimeDirectory(), ""));
            references.Add((string)ConcatStrings(GetRuntimeDirectory(), ""));
            references.Add((string)ConcatStrings(GetRuntimeDirectory(), ""));
            references.Add("");
            references.Add("");
            references.Add("");
            references.Add("");
            references.Add("");
            references.Add("");
            references.Add("");

            foreach (string reference in references)
            {
                // One AddExternalReference call per list entry, so a list of sixteen entries gives
                // sixteen calls.
                AddExternalReference(projectResolver, reference);
            }

            // The folder is kept in the static codeSnippetFolder field, so it is shared across
            // instances with the resolver it is added to.
            codeSnippetFolder = new CodeSnippetFolder("", (string)ConcatStrings(RunPath_Dir(), ""));
            AddSnippetFolder(projectResolver.CodeSnippetFolders, codeSnippetFolder);
        }

        /// <summary>
        /// Moves the selection start one position forward, then opens the member list for the
        /// language at the new context.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AdvanceSelectionAndShowMemberList()
        {
            object selection = GetSelection(GetSelectedView(syntaxEditor));
            // Reads the offset and writes it back plus one, so a start of 10 becomes 11.
            SetStartOffset(selection, GetStartOffset(selection) + 1);
            // The selected view is fetched again rather than reused, and the bool that
            // ShowMemberList returns is discarded.
            ShowMemberList(((EditorView)GetSelectedView(syntaxEditor)).GetCurrentLanguageForContext(), syntaxEditor);
        }

        /// <summary>
        /// Runs once per AppDomain before SkyCodeControl is first used, resetting the shared load
        /// flag, resolver and default code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static SkyCodeControl()
        {
            codeLoaded = false;
            projectResolver = null;
            defCode = "";
        }

        /// <summary>
        /// Lets the static DisposeContainer reach the base Dispose, which a static member cannot
        /// call through base directly.
        /// </summary>
        private void DisposeBase(bool disposing)
        {
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetText(object e)
        {
            return ((Control)e).Text;
        }

        /// <summary>
        /// Always returns true and reads no state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ConditionTrue()
        {
            return true;
        }

        /// <summary>
        /// Always returns false and reads no state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ConditionFalse()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetText(object e, object o)
        {
            ((Control)e).Text = (string)o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartThread(object e)
        {
            ((Thread)e).Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFont(object e, object o)
        {
            ((Control)e).Font = (Font)o;
        }

        /// <summary>
        /// Each call adds one more subscription, so calling it twice with the same handler makes
        /// that handler run twice per KeyTyped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddKeyTyped(object e, object o)
        {
            ((SyntaxEditor)e).KeyTyped += (KeyTypedEventHandler)o;
        }

        /// <summary>
        /// A handler added here can set Cancel on its CancelEventArgs, which IsCancelled reads
        /// back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddMemberListClosing(object e, object o)
        {
            ((SyntaxEditor)e).IntelliPromptMemberListClosing += (CancelEventHandler)o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDocument(object e)
        {
            return ((SyntaxEditor)e).Document;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddMouseDoubleClick(object e, object o)
        {
            ((Control)e).MouseDoubleClick += (MouseEventHandler)o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetItemVisible(object e, bool o)
        {
            ((ToolStripItem)e).Visible = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSelectedView(object e)
        {
            return ((SyntaxEditor)e).SelectedView;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSelection(object e)
        {
            return ((EditorView)e).Selection;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static EditPosition GetStartEditPosition(object e)
        {
            return ((Selection)e).StartEditPosition;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLine(object e, int o)
        {
            return ((DocumentLineCollection)e)[o];
        }

        /// <summary>
        /// Substring(o, t) takes t characters from index o, so ("abcdef", 2, 3) gives "cde"; a
        /// range past the end throws ArgumentOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSubstring(object e, int o, int t)
        {
            return ((string)e).Substring(o, t);
        }

        /// <summary>
        /// Reads KeyData from the typing (before) event arguments; GetTypedKeyData reads the same
        /// flags from the typed (after) event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Keys GetTypingKeyData(object e)
        {
            return ((KeyTypingEventArgs)e).KeyData;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLineText(object e)
        {
            return ((DocumentLine)e).Text;
        }

        /// <summary>
        /// KeyData includes modifier flags, so Ctrl+Space gives Space | Control here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Keys GetTypedKeyData(object e)
        {
            return ((KeyTypedEventArgs)e).KeyData;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLines(object e)
        {
            return ((Document)e).Lines;
        }

        /// <summary>
        /// Throws IndexOutOfRangeException when o is negative or not less than the length.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static char GetCharAt(object e, int o)
        {
            return ((string)e)[o];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetLength(object e)
        {
            return ((string)e).Length;
        }

        /// <summary>
        /// string.Concat treats a null argument as empty, so (null, "x") gives "x".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object e, object o)
        {
            return string.Concat((string)e, (string)o);
        }

        /// <summary>
        /// Compares by value, and two nulls compare equal; StringNotEquals returns the opposite
        /// result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringEquals(object e, object o)
        {
            return (((string)e) == ((string)o));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetStartOffset(object e)
        {
            return ((Selection)e).StartOffset;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Backspace(object e)
        {
            ((EditorView)e).Backspace();
        }

        /// <summary>
        /// Removes leading and trailing white space only; inner spaces stay.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object TrimString(object e)
        {
            return ((string)e).Trim();
        }

        /// <summary>
        /// Replaces every occurrence; an empty search string throws ArgumentException, and a null
        /// replacement removes the matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReplaceString(object e, object o, object t)
        {
            return ((string)e).Replace((string)o, (string)t);
        }

        /// <summary>
        /// SendKeys.Send sends keystrokes to the active window and reads +, ^, % and ~ as Shift,
        /// Ctrl, Alt and Enter, so literal characters of that kind need braces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SendKeyString(object e)
        {
            SendKeys.Send((string)e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static char GetTypedKeyChar(object e)
        {
            return ((KeyTypedEventArgs)e).KeyChar;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentLanguage(object e)
        {
            return ((EditorView)e).GetCurrentLanguageForContext();
        }

        /// <summary>
        /// Returns the bool from ShowIntelliPromptMemberList for the given editor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ShowMemberList(object e, object o)
        {
            return ((SyntaxLanguage)e).ShowIntelliPromptMemberList((SyntaxEditor)o);
        }

        /// <summary>
        /// Delegate.Remove takes out the last matching invocation and returns null once nothing is
        /// left, so a caller must store the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RemoveDelegate(object e, object o)
        {
            return Delegate.Remove((Delegate)e, (Delegate)o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsCancelled(object e)
        {
            return ((CancelEventArgs)e).Cancel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetItemImageIndex(object e)
        {
            return ((IntelliPromptMemberListItem)e).ImageIndex;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringNotEquals(object e, object o)
        {
            return (((string)e) != ((string)o));
        }

        /// <summary>
        /// Returns the zero-based index of the first match, or -1 when the character is absent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int IndexOfChar(object e, char o)
        {
            return ((string)e).IndexOf(o);
        }

        /// <summary>
        /// Unlike ConcatStrings, takes any objects and uses their ToString text, with null treated
        /// as empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatObjects(object e, object o)
        {
            return string.Concat(e, o);
        }

        /// <summary>
        /// Removing a handler that was never added leaves the event unchanged and throws nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveMemberListSelectedItemChanged(object e, object o)
        {
            ((SyntaxEditor)e).IntelliPromptMemberListSelectedItemChanged -= (EventHandler)o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateDescriptionTip(object e)
        {
            ((IntelliPromptMemberList)e).UpdateDescriptionTip();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMemberList(object e)
        {
            return ((IntelliPrompt)e).MemberList;
        }

        /// <summary>
        /// The returned enumerator has to be advanced with MoveNext before its first item can be
        /// read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMemberListEnumerator(object e)
        {
            return ((IntelliPromptMemberList)e).GetEnumerator();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MoveNext(object e)
        {
            return ((IEnumerator)e).MoveNext();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetMemberListCount(object e)
        {
            return ((IntelliPromptMemberList)e).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetItemText(object e)
        {
            return ((IntelliPromptMemberListItem)e).Text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSelectedItem(object e, object o)
        {
            ((IntelliPromptMemberList)e).SelectedItem = (IntelliPromptMemberListItem)o;
        }

        /// <summary>
        /// Counts the items in a typed item list, not in the live member list that
        /// GetMemberListCount reads.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetItemListCount(object e)
        {
            return ((List<IntelliPromptMemberListItem>)e).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddMemberListSelectedItemChanged(object e, object o)
        {
            ((SyntaxEditor)e).IntelliPromptMemberListSelectedItemChanged += (EventHandler)o;
        }

        /// <summary>
        /// Passes the character to CNLan unchanged and returns its result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TestChar(char e)
        {
            return CNLan(e);
        }

        /// <summary>
        /// Converts through the NPinyin library's Pinyin.GetPinyin.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPinyin(object e)
        {
            return Pinyin.GetPinyin((string)e);
        }

        /// <summary>
        /// ToUpper uses the current culture, so the result can depend on the machine's locale.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToUpperString(object e)
        {
            return ((string)e).ToUpper();
        }

        /// <summary>
        /// IndexOf with a string argument is culture-sensitive and returns 0 for an empty search
        /// string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int IndexOfString(object e, object o)
        {
            return ((string)e).IndexOf((string)o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRunPathFile(object e)
        {
            return RunPath_File(e);
        }

        /// <summary>
        /// Location is the file path the assembly was loaded from, and is empty for an assembly
        /// loaded from bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAssemblyLocation(object e)
        {
            return ((Assembly)e).Location;
        }

        /// <summary>
        /// KeyCode has the modifiers removed, so Ctrl+S gives Keys.S while IsControlPressed reports
        /// the Ctrl part.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Keys GetKeyCode(object e)
        {
            return ((KeyEventArgs)e).KeyCode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsControlPressed(object e)
        {
            return ((KeyEventArgs)e).Control;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetParent(object e)
        {
            return ((Control)e).Parent;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddKeyDown(object e, object o)
        {
            ((Control)e).KeyDown += (KeyEventHandler)o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLanguageData(object e, object o)
        {
            ((Document)e).LanguageData = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateScript(object e)
        {
            return ClsScript((string)e);
        }

        /// <summary>
        /// Contains compares ordinally, unlike IndexOfString; a null argument throws
        /// ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringContains(object e, object o)
        {
            return ((string)e).Contains((string)o);
        }

        /// <summary>
        /// Returns false when the control cannot take focus, for example while it is hidden or
        /// disabled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FocusControl(object e)
        {
            return ((Control)e).Focus();
        }

        /// <summary>
        /// Delegate.Combine returns the other argument when one side is null, so starting from a
        /// null field works.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CombineDelegate(object e, object o)
        {
            return Delegate.Combine((Delegate)e, (Delegate)o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDocumentText(object e)
        {
            return ((Document)e).Text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetListItemTag(object e)
        {
            return ((ListViewItem)e).Tag;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetItemEnabled(object e, bool o)
        {
            ((ToolStripItem)e).Enabled = o;
        }

        /// <summary>
        /// Counts the compile entries in the list it is given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetCompileDataCount(object e)
        {
            return ((List<Sky.Script.CompileDat>)e).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CommentLines(object e)
        {
            ((EditorView)e).CommentLines();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UncommentLines(object e)
        {
            ((EditorView)e).UncommentLines();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowSteep(object e)
        {
            CoreSYS.IO.Steep.SteepShow((string)e);
        }

        /// <summary>
        /// Calls Dispose through IDisposable, so it accepts any disposable object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object e)
        {
            ((IDisposable)e).Dispose();
        }

        /// <summary>
        /// Casts to SkyCodeControl and forwards the disposing flag to DisposeBase, which ends in
        /// UserControl.Dispose.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeContainer(object e, bool o)
        {
            ((SkyCodeControl)e).DisposeBase(o);
        }

        /// <summary>
        /// Resolves a metadata token against this class's module; a token that names no type there
        /// makes ResolveType throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle GetTypeHandle(int token)
        {
            return typeof(SkyCodeControl).Module.ResolveType(token).TypeHandle;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPanel1(object e)
        {
            return ((SplitContainer)e).Panel1;
        }

        /// <summary>
        /// Layout stays suspended until a matching ResumeLayout call on the same control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SuspendControlLayout(object e)
        {
            ((Control)e).SuspendLayout();
        }

        /// <summary>
        /// Pairs with an EndInit call on the same component, which ends its initialization batch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BeginInitialize(object e)
        {
            ((ISupportInitialize)e).BeginInit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPanel2(object e)
        {
            return ((SplitContainer)e).Panel2;
        }
    }
}
