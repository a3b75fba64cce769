/*
 * Implements the toolbar behaviour of the script editor control, where save, compile, run, undo,
 * redo, find, reset and restore all act on the text in syntaxEditor. Saving, compiling and running
 * pass that text to delegates the host attaches through SaveEvent, CompileEvent and RunEvent, so
 * the control only routes text and shows results. Compile results go to ShowCompileResults, which
 * fills the error list, and a double-click on an entry moves the caret to the reported position.
 * The default code is z框架代码 when it is set and defCode otherwise, and both reset and the
 * empty-code check depend on that choice.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.Windows.ProductSamples.SyntaxEditorSamples.Demo.SdiEditor;
using CoreSYS.IO;
using Sky.Script;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ScriptEditor
{
	public partial class SkyCodeControl : UserControl
	{
		/// <summary>
		/// Removes every occurrence of four looked-up strings in turn, so two scripts that differ
		/// only in those strings become equal after cleaning.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string ClsScript(string txt)
		{
			txt = txt.Replace(Bs6CtcOBYGKtbd.jPfAcaeRaf(3168), "");
			txt = txt.Replace(Bs6CtcOBYGKtbd.jPfAcaeRaf(4114), "");
			txt = txt.Replace(Bs6CtcOBYGKtbd.jPfAcaeRaf(3174), "");
			txt = txt.Replace(Bs6CtcOBYGKtbd.jPfAcaeRaf(3180), "");
			return txt;
		}

		/// <summary>
		/// Returns true only for code that is non-null, not blank, differs from defCode once both
		/// are cleaned by ClsScript, and starts with both looked-up prefixes. The checks run in
		/// this order and the first one that fails returns false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isCodeRun(string code)
		{
			if (code == null)
			{
				return false;
			}
			if (code.Trim() == "")
			{
				return false;
			}
			if (ClsScript(code) == ClsScript(defCode))
			{
				return false;
			}
			if (!code.StartsWith(Bs6CtcOBYGKtbd.jPfAcaeRaf(4120)))
			{
				return false;
			}
			if (!code.StartsWith(Bs6CtcOBYGKtbd.jPfAcaeRaf(3396)))
			{
				return false;
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetDefCode()
		{
			syntaxEditor.Text = GetDefaultCode();
		}

		/// <summary>
		/// Prefers z框架代码 whenever it is non-null, even if it is empty, and falls back to defCode.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string GetDefaultCode()
		{
			if (z框架代码 != null)
			{
				return z框架代码;
			}
			return defCode;
		}

		/// <summary>
		/// Each of these five handlers moves keyboard focus to the toolbar when its mouse event
		/// fires.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FocusToolBarOnMouse1(object sender, MouseEventArgs e)
		{
			toolStrip.Focus();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FocusToolBarOnMouse2(object sender, MouseEventArgs e)
		{
			toolStrip.Focus();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FocusToolBarOnMouse3(object sender, MouseEventArgs e)
		{
			toolStrip.Focus();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FocusToolBarOnMouse4(object sender, MouseEventArgs e)
		{
			toolStrip.Focus();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FocusToolBarOnMouse5(object sender, MouseEventArgs e)
		{
			toolStrip.Focus();
		}

		public event SaveFunctionEvent SaveEvent
		{
			// Combines the handler with a snapshot of saveFunction and retries if another thread
			// replaced the field in between, so no concurrent subscription is lost. The other
			// event accessors in this class use the same compare-exchange loop.
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				SaveFunctionEvent saveFunctionEvent = saveFunction;
				SaveFunctionEvent saveFunctionEvent2;
				do
				{
					saveFunctionEvent2 = saveFunctionEvent;
					SaveFunctionEvent value2 = (SaveFunctionEvent)Delegate.Combine(saveFunctionEvent2, value);
					saveFunctionEvent = Interlocked.CompareExchange(ref saveFunction, value2, saveFunctionEvent2);
				}
				while ((object)saveFunctionEvent != saveFunctionEvent2);
			}
			// Uses the same retry loop as add, but removes the handler from the snapshot.
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				SaveFunctionEvent saveFunctionEvent = saveFunction;
				SaveFunctionEvent saveFunctionEvent2;
				do
				{
					saveFunctionEvent2 = saveFunctionEvent;
					SaveFunctionEvent value2 = (SaveFunctionEvent)Delegate.Remove(saveFunctionEvent2, value);
					saveFunctionEvent = Interlocked.CompareExchange(ref saveFunction, value2, saveFunctionEvent2);
				}
				while ((object)saveFunctionEvent != saveFunctionEvent2);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SaveButton_Click(object sender, EventArgs e)
		{
			Save();
		}

		/// <summary>
		/// Passes the current editor text and isShow to the save delegate and does nothing when
		/// there are no subscribers. Compile and run pass false, while the save button uses the
		/// default true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Save(bool isShow = true)
		{
			if (saveFunction != null)
			{
				saveFunction(syntaxEditor.Text, isShow);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void IgnoredEventHandler(object sender, EventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ResetCodeButton_Click(object sender, EventArgs e)
		{
			// Keeps the current text in fileName before replacing it, so RestoreCodeButton_Click
			// can put it back. Each reset overwrites the kept text.
			fileName = syntaxEditor.Document.Text;
			// When z框架代码 is null, SetDefCode writes defCode; otherwise the framework text is
			// written directly.
			if (z框架代码 == null)
			{
				SetDefCode();
			}
			else
			{
				syntaxEditor.Document.Text = z框架代码;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RestoreCodeButton_Click(object sender, EventArgs e)
		{
			// Does nothing when no text was kept, so restoring before any reset leaves the editor
			// unchanged.
			if (!string.IsNullOrEmpty(fileName))
			{
				syntaxEditor.Document.Text = fileName;
			}
		}

		public event CompileFunction CompileEvent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				CompileFunction compileFunction = compileFunction1;
				CompileFunction compileFunction2;
				do
				{
					compileFunction2 = compileFunction;
					CompileFunction value2 = (CompileFunction)Delegate.Combine(compileFunction2, value);
					compileFunction = Interlocked.CompareExchange(ref compileFunction1, value2, compileFunction2);
				}
				while ((object)compileFunction != compileFunction2);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				CompileFunction compileFunction = compileFunction1;
				CompileFunction compileFunction2;
				do
				{
					compileFunction2 = compileFunction;
					CompileFunction value2 = (CompileFunction)Delegate.Remove(compileFunction2, value);
					compileFunction = Interlocked.CompareExchange(ref compileFunction1, value2, compileFunction2);
				}
				while ((object)compileFunction != compileFunction2);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CompileButton_Click(object sender, EventArgs e)
		{
			Save(false);
			// Disables the compile button while the delegate runs so it cannot be started again;
			// every path that returns normally enables it again.
			toolStripButton2.Enabled = false;
			// With no compile subscriber, only the save happens and the button is enabled again.
			if (compileFunction1 != null)
			{
				Save(false);
				List<CompileDat> list = compileFunction1(syntaxEditor.Text);
				// A null result returns early after the compile button is enabled again.
				if (list == null)
				{
					toolStripButton2.Enabled = true;
					return;
				}
				ShowCompileResults(list);
			}
			toolStripButton2.Enabled = true;
		}

		public bool z是否为空代码
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Returns what CP.z代码是否相同 gives for the default code and the current editor text.
				// Both the run guard and the empty-result message read this value.
				return Sky.Script.CP.z代码是否相同(GetDefaultCode(), syntaxEditor.Text);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShowCompileResults(List<CompileDat> results, bool fromCompile = true)
		{
			// An empty list collapses the error panel and shows one of two messages, chosen by
			// whether the editor still holds the default code.
			if (results.Count == 0)
			{
				editorSplitContainer.Panel2Collapsed = true;
				if (z是否为空代码)
				{
					Steep.SteepShow((Bs6CtcOBYGKtbd.jPfAcaeRaf(4160)));
				}
				else
				{
					Steep.SteepShow((Bs6CtcOBYGKtbd.jPfAcaeRaf(4208)));
				}
			}
			else
			{
				// Otherwise the list is rebuilt. Each result becomes a row showing its row, column
				// and message, with the CompileDat kept in Tag for the double-click handler, and
				// then the panel is shown.
				listView.Items.Clear();
				for (int i = 0; i <= results.Count - 1; i++)
				{
					CompileDat compileDat = results[i];
					ListViewItem listViewItem = new ListViewItem(compileDat.row.ToString());
					listViewItem.Tag = compileDat;
					ListViewItem.ListViewSubItem listViewSubItem = new ListViewItem.ListViewSubItem(listViewItem, compileDat.column.ToString());
					ListViewItem.ListViewSubItem listViewSubItem2 = new ListViewItem.ListViewSubItem(listViewItem, compileDat.msg.ToString());
					listViewItem.SubItems.Add(listViewSubItem);
					listViewItem.SubItems.Add(listViewSubItem2);
					listView.Items.Add(listViewItem);
				}
				Steep.SteepShowhd(listView, string.Format(Bs6CtcOBYGKtbd.jPfAcaeRaf(4220)));
				editorSplitContainer.Panel2Collapsed = false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ErrorList_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (listView.SelectedItems.Count > 0)
			{
				CompileDat compileDat = listView.SelectedItems[0].Tag as CompileDat;
				if (compileDat.row > 0)
				{
					syntaxEditor.SelectedView.Selection.StartEditPosition = new EditPosition(compileDat.row - 1, compileDat.column - 1);
					syntaxEditor.Focus();
				}
			}
		}

		public event CompileFunction RunEvent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				CompileFunction compileFunction = this.compileFunction2;
				CompileFunction compileFunction2;
				do
				{
					compileFunction2 = compileFunction;
					CompileFunction value2 = (CompileFunction)Delegate.Combine(compileFunction2, value);
					compileFunction = Interlocked.CompareExchange(ref this.compileFunction2, value2, compileFunction2);
				}
				while ((object)compileFunction != compileFunction2);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				CompileFunction compileFunction = this.compileFunction2;
				CompileFunction compileFunction2;
				do
				{
					compileFunction2 = compileFunction;
					CompileFunction value2 = (CompileFunction)Delegate.Remove(compileFunction2, value);
					compileFunction = Interlocked.CompareExchange(ref this.compileFunction2, value2, compileFunction2);
				}
				while ((object)compileFunction != compileFunction2);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RunButton_Click(object sender, EventArgs e)
		{
			// Saves without showing anything, then refuses to run code that still matches the
			// default and shows a message instead.
			Save(false);
			if (z是否为空代码)
			{
				Steep.SteepShow((Bs6CtcOBYGKtbd.jPfAcaeRaf(4232)));
				return;
			}
			// The run delegate is reached only after a compile subscriber returns results, so when
			// compileFunction1 is null the button only saves.
			if (compileFunction2 == null)
			{
				return;
			}
			toolStripButton3.Enabled = false;
			try
			{
				if (compileFunction1 != null)
				{
					Save(false);
					List<CompileDat> list = compileFunction1(syntaxEditor.Text);
					if (list == null)
					{
						// A null compile result returns from inside the try after the run
						// button is enabled again.
						toolStripButton3.Enabled = true;
						return;
					}
					// Results are shown first. The run delegate is called with an empty string
					// only when compiling found nothing. Exceptions from compiling or running are
					// swallowed, so the button is always enabled again at the end.
					ShowCompileResults(list, false);
					if (list.Count == 0)
					{
						try
						{
							compileFunction2("");
						}
						catch (Exception)
						{
						}
						syntaxEditor.Focus();
					}
				}
			}
			catch (Exception)
			{
			}
			toolStripButton3.Enabled = true;
		}

		public bool z批处理菜单可视
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return toolStripMenuItem1.Visible;
			}
			// The getter reads only toolStripMenuItem1, and setting any value also hides
			// toolStripMenuItem2.
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				toolStripMenuItem1.Visible = value;
				toolStripMenuItem2.Visible = false;
			}
		}

		/// <summary>
		/// Redo and undo act on the currently selected view of the editor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RedoButton_Click(object sender, EventArgs e)
		{
			syntaxEditor.SelectedView.Redo();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UndoButton_Click(object sender, EventArgs e)
		{
			syntaxEditor.SelectedView.Undo();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FindButton_Click(object sender, EventArgs e)
		{
			// Creates the find form once and reuses it. A hidden form is shown with ownerForm as
			// its owner, and a visible one is activated.
			if (findReplaceForm == null)
			{
				findReplaceForm = new FindReplaceForm2(syntaxEditor, findReplaceOptions);
			}
			if (!findReplaceForm.Visible)
			{
				findReplaceForm.Show(ownerForm);
			}
			else
			{
				findReplaceForm.Activate();
			}
		}

		/// <summary>
		/// Subscribers are kept in compileFunction3 through the same compare-exchange accessors as
		/// the events above.
		/// </summary>
		public event CompileFunction z运行批处理事件
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				CompileFunction compileFunction = compileFunction3;
				CompileFunction compileFunction2;
				do
				{
					compileFunction2 = compileFunction;
					CompileFunction value2 = (CompileFunction)Delegate.Combine(compileFunction2, value);
					compileFunction = Interlocked.CompareExchange(ref compileFunction3, value2, compileFunction2);
				}
				while ((object)compileFunction != compileFunction2);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				CompileFunction compileFunction = compileFunction3;
				CompileFunction compileFunction2;
				do
				{
					compileFunction2 = compileFunction;
					CompileFunction value2 = (CompileFunction)Delegate.Remove(compileFunction2, value);
					compileFunction = Interlocked.CompareExchange(ref compileFunction3, value2, compileFunction2);
				}
				while ((object)compileFunction != compileFunction2);
			}
		}
	}
}
