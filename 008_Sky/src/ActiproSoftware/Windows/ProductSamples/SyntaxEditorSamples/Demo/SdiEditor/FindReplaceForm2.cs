/*
 * Provides a reusable find-and-replace dialog that copies its controls into a FindReplaceOptions
 * object and runs find, mark-all, replace and replace-all on the SyntaxEditor's selected view.
 * Each action handler first calls _ConfigureOptions to push control values into the options, then
 * checks the editor, raises StatusChanged where it applies, and calls the matching FindReplace
 * method. _SetFormStateFromOptions works the other way, refreshing the controls at construction,
 * when Options is set and each time the form becomes visible. Closing is cancelled and the form is
 * hidden instead, so the same instance can be shown again.
 */
using ActiproSoftware.WinUICore;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;

namespace ActiproSoftware.Windows.ProductSamples.SyntaxEditorSamples.Demo.SdiEditor
{

	/// <summary>
	/// A form to find and replace SyntaxEditor document text.
	/// </summary>
	public class FindReplaceForm2 : System.Windows.Forms.Form
	{
		
		/// <summary>
		/// Held by reference, so the caller's object is the one written on every action and reread
		/// whenever the form is shown.
		/// </summary>
		private ActiproSoftware.SyntaxEditor.FindReplaceOptions options;
		/// <summary>
		/// May be null. The action handlers then return early, and _CheckEnableState keeps the
		/// replace buttons disabled.
		/// </summary>
		private ActiproSoftware.SyntaxEditor.SyntaxEditor syntaxEditor;
		private System.Windows.Forms.TextBox _txtFind;
		private System.Windows.Forms.Button _btnFindNext;
		private System.Windows.Forms.Label labelFind;
		private System.Windows.Forms.CheckBox _chkUse;
		private System.Windows.Forms.ComboBox _cmbSearchType;
		private System.Windows.Forms.CheckBox _chkMatchCase;
		private System.Windows.Forms.CheckBox _chkMatchWholeWord;
		private System.Windows.Forms.CheckBox _chkSearchUp;
		private System.Windows.Forms.Button _btnReplace;
		private System.Windows.Forms.Button _btnReplaceAll;
		private System.Windows.Forms.Button _btnFindAll;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Label labelReplace;
		private System.Windows.Forms.TextBox _txtReplace;
		private System.Windows.Forms.CheckBox _chkMarkDefault;
		private System.Windows.Forms.CheckBox _chkSearchSelection;
		private System.Windows.Forms.CheckBox _chkSearchHidden;
		private System.Windows.Forms.Button _btnMark;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		/// <summary>
		/// Raised through OnStatusChanged with the Find, Replace, PastDocumentEnd or Ready types.
		/// The mark-all and replace-all handlers do not raise it.
		/// </summary>
		[Description("Occurs when there is a status change.")]
		[Category("Action")]
        public event FindReplaceStatusChangeEventHandler StatusChanged;

		/// <summary>
		/// Throws ArgumentNullException for null options but accepts a null editor.
		/// InitializeComponent must run before _SetFormStateFromOptions, because that method writes
		/// to the controls it creates.
		/// </summary>
		public FindReplaceForm2(ActiproSoftware.SyntaxEditor.SyntaxEditor syntaxEditor, ActiproSoftware.SyntaxEditor.FindReplaceOptions options)
		{
			// Required designer support
			InitializeComponent();

			//
			// Set the editor for the form object
			//
			if (options == null) throw new ArgumentNullException(nameof(options));
			this.syntaxEditor = syntaxEditor;

			//
			// Link up form to the provided options
			//
			this.options = options;
			
			//
			// Initialize form state
			//
			this._SetFormStateFromOptions();
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._txtFind = new System.Windows.Forms.TextBox();
			this._btnFindNext = new System.Windows.Forms.Button();
			this.labelFind = new System.Windows.Forms.Label();
			this._chkUse = new System.Windows.Forms.CheckBox();
			this._cmbSearchType = new System.Windows.Forms.ComboBox();
			this._chkMatchCase = new System.Windows.Forms.CheckBox();
			this._chkMatchWholeWord = new System.Windows.Forms.CheckBox();
			this._chkSearchUp = new System.Windows.Forms.CheckBox();
			this._btnReplace = new System.Windows.Forms.Button();
			this._btnReplaceAll = new System.Windows.Forms.Button();
			this._btnFindAll = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.labelReplace = new System.Windows.Forms.Label();
			this._txtReplace = new System.Windows.Forms.TextBox();
			this._chkMarkDefault = new System.Windows.Forms.CheckBox();
			this._chkSearchSelection = new System.Windows.Forms.CheckBox();
			this._chkSearchHidden = new System.Windows.Forms.CheckBox();
			this._btnMark = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _txtFind
			// 
			this._txtFind.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this._txtFind.Location = new System.Drawing.Point(66, 9);
			this._txtFind.Name = "_txtFind";
			this._txtFind.Size = new System.Drawing.Size(282, 21);
			this._txtFind.TabIndex = 1;
			this._txtFind.TextChanged += new System.EventHandler(this._txtFind_TextChanged);
			
			// 
			// _btnFindNext
			// 
			this._btnFindNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnFindNext.Enabled = false;
			this._btnFindNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnFindNext.Location = new System.Drawing.Point(358, 9);
			this._btnFindNext.Name = "_btnFindNext";
			this._btnFindNext.Size = new System.Drawing.Size(90, 24);
			this._btnFindNext.TabIndex = 13;
			this._btnFindNext.Text = "&Find Next";
			this._btnFindNext.Click += new System.EventHandler(this._btnFindNext_Click);
			
			// 
			// labelFind
			// 
			this.labelFind.AutoSize = true;
			this.labelFind.Location = new System.Drawing.Point(27, 11);
			this.labelFind.Name = "labelFind";
			this.labelFind.Size = new System.Drawing.Size(35, 12);
			this.labelFind.TabIndex = 0;
			this.labelFind.Text = "F&ind:";
			
			// 
			// _chkUse
			// 
			this._chkUse.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._chkUse.Location = new System.Drawing.Point(13, 258);
			this._chkUse.Name = "_chkUse";
			this._chkUse.Size = new System.Drawing.Size(70, 26);
			this._chkUse.TabIndex = 8;
			this._chkUse.TabStop = false;
			this._chkUse.Text = "&Use:";
			this._chkUse.CheckedChanged += new System.EventHandler(this._chkUse_CheckedChanged);
			
			// 
			// _cmbSearchType
			// 
			this._cmbSearchType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cmbSearchType.Enabled = false;
			this._cmbSearchType.Items.AddRange(new object[] { "Regular expressions", "Wildcards" });
			this._cmbSearchType.SelectedIndex = 0;
			this._cmbSearchType.Location = new System.Drawing.Point(70, 259);
			this._cmbSearchType.Name = "_cmbSearchType";
			this._cmbSearchType.Size = new System.Drawing.Size(320, 20);
			this._cmbSearchType.TabIndex = 9;
			this._cmbSearchType.TabStop = false;
			
			// 
			// _chkMatchCase
			// 
			this._chkMatchCase.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._chkMatchCase.Location = new System.Drawing.Point(13, 187);
			this._chkMatchCase.Name = "_chkMatchCase";
			this._chkMatchCase.Size = new System.Drawing.Size(312, 25);
			this._chkMatchCase.TabIndex = 5;
			this._chkMatchCase.TabStop = false;
			this._chkMatchCase.Text = "M&atch case";
			
			// 
			// _chkMatchWholeWord
			// 
			this._chkMatchWholeWord.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._chkMatchWholeWord.Location = new System.Drawing.Point(13, 209);
			this._chkMatchWholeWord.Name = "_chkMatchWholeWord";
			this._chkMatchWholeWord.Size = new System.Drawing.Size(312, 26);
			this._chkMatchWholeWord.TabIndex = 6;
			this._chkMatchWholeWord.TabStop = false;
			this._chkMatchWholeWord.Text = "Match &whole word";
			
			// 
			// _chkSearchUp
			// 
			this._chkSearchUp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._chkSearchUp.Location = new System.Drawing.Point(13, 232);
			this._chkSearchUp.Name = "_chkSearchUp";
			this._chkSearchUp.Size = new System.Drawing.Size(312, 26);
			this._chkSearchUp.TabIndex = 7;
			this._chkSearchUp.TabStop = false;
			this._chkSearchUp.Text = "Support reverse searching";
			
			// 
			// _btnReplace
			// 
			this._btnReplace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnReplace.Enabled = false;
			this._btnReplace.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnReplace.Location = new System.Drawing.Point(358, 37);
			this._btnReplace.Name = "_btnReplace";
			this._btnReplace.Size = new System.Drawing.Size(90, 24);
			this._btnReplace.TabIndex = 14;
			this._btnReplace.Text = "Rep&lace";
			this._btnReplace.Click += new System.EventHandler(this._btnReplace_Click);
			
			// 
			// _btnReplaceAll
			// 
			this._btnReplaceAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnReplaceAll.Enabled = false;
			this._btnReplaceAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnReplaceAll.Location = new System.Drawing.Point(358, 66);
			this._btnReplaceAll.Name = "_btnReplaceAll";
			this._btnReplaceAll.Size = new System.Drawing.Size(90, 24);
			this._btnReplaceAll.TabIndex = 15;
			this._btnReplaceAll.Text = "Replace &All";
			this._btnReplaceAll.Click += new System.EventHandler(this._btnRelaceAll_Click);
			
			// 
			// _btnFindAll
			// 
			this._btnFindAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnFindAll.Enabled = false;
			this._btnFindAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnFindAll.Location = new System.Drawing.Point(205, 309);
			this._btnFindAll.Name = "_btnFindAll";
			this._btnFindAll.Size = new System.Drawing.Size(90, 25);
			this._btnFindAll.TabIndex = 16;
			this._btnFindAll.Text = "Find A&ll";
			this._btnFindAll.Visible = false;
			this._btnFindAll.Click += new System.EventHandler(this._btnFindAll_Click);
			
			// 
			// button2
			// 
			this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button2.Location = new System.Drawing.Point(358, 99);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(90, 25);
			this.button2.TabIndex = 17;
			this.button2.Text = "Cancel";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			
			// 
			// labelReplace
			// 
			this.labelReplace.AutoSize = true;
			this.labelReplace.Location = new System.Drawing.Point(15, 39);
			this.labelReplace.Name = "labelReplace";
			this.labelReplace.Size = new System.Drawing.Size(47, 12);
			this.labelReplace.TabIndex = 3;
			this.labelReplace.Text = "Re&place:";
			
			// 
			// _txtReplace
			// 
			this._txtReplace.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this._txtReplace.Location = new System.Drawing.Point(66, 36);
			this._txtReplace.Name = "_txtReplace";
			this._txtReplace.Size = new System.Drawing.Size(282, 21);
			this._txtReplace.TabIndex = 4;
			
			// 
			// _chkMarkDefault
			// 
			this._chkMarkDefault.Checked = true;
			this._chkMarkDefault.CheckState = System.Windows.Forms.CheckState.Checked;
			this._chkMarkDefault.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._chkMarkDefault.Location = new System.Drawing.Point(244, 232);
			this._chkMarkDefault.Name = "_chkMarkDefault";
			this._chkMarkDefault.Size = new System.Drawing.Size(104, 26);
			this._chkMarkDefault.TabIndex = 12;
			this._chkMarkDefault.TabStop = false;
			this._chkMarkDefault.Text = "Rep&lace Mode";
			this._chkMarkDefault.Visible = false;
			
			// 
			// _chkSearchSelection
			// 
			this._chkSearchSelection.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._chkSearchSelection.Location = new System.Drawing.Point(244, 209);
			this._chkSearchSelection.Name = "_chkSearchSelection";
			this._chkSearchSelection.Size = new System.Drawing.Size(104, 26);
			this._chkSearchSelection.TabIndex = 11;
			this._chkSearchSelection.TabStop = false;
			this._chkSearchSelection.Text = "Search selected text only";
			
			// 
			// _chkSearchHidden
			// 
			this._chkSearchHidden.Checked = true;
			this._chkSearchHidden.CheckState = System.Windows.Forms.CheckState.Checked;
			this._chkSearchHidden.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._chkSearchHidden.Location = new System.Drawing.Point(244, 187);
			this._chkSearchHidden.Name = "_chkSearchHidden";
			this._chkSearchHidden.Size = new System.Drawing.Size(104, 25);
			this._chkSearchHidden.TabIndex = 10;
			this._chkSearchHidden.TabStop = false;
			this._chkSearchHidden.Text = "Search hidden text";
			
			// 
			// _btnMark
			// 
			this._btnMark.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnMark.Enabled = false;
			this._btnMark.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnMark.Location = new System.Drawing.Point(150, 180);
			this._btnMark.Name = "_btnMark";
			this._btnMark.Size = new System.Drawing.Size(24, 23);
			this._btnMark.TabIndex = 2;
			this._btnMark.Text = "&Mark";
			this._btnMark.Visible = false;
			this._btnMark.Click += new System.EventHandler(this._btnMark_Click);
			
			// 
			// FindReplaceForm2
			// 
			this.AcceptButton = this._btnFindNext;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.button2;
			this.ClientSize = new System.Drawing.Size(457, 290);
			this.Controls.Add(this._btnMark);
			this.Controls.Add(this._chkSearchHidden);
			this.Controls.Add(this._chkSearchSelection);
			this.Controls.Add(this._chkMarkDefault);
			this.Controls.Add(this.labelReplace);
			this.Controls.Add(this.labelFind);
			this.Controls.Add(this._txtReplace);
			this.Controls.Add(this.button2);
			this.Controls.Add(this._btnFindAll);
			this.Controls.Add(this._btnReplaceAll);
			this.Controls.Add(this._btnReplace);
			this.Controls.Add(this._chkSearchUp);
			this.Controls.Add(this._chkMatchWholeWord);
			this.Controls.Add(this._chkMatchCase);
			this.Controls.Add(this._cmbSearchType);
			this.Controls.Add(this._chkUse);
			this.Controls.Add(this._btnFindNext);
			this.Controls.Add(this._txtFind);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FindReplaceForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Find and Replace Text";
			this.MouseEnter += new System.EventHandler(this.FindReplaceForm2_MouseEnter);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Find/Replace Event Hooks
		/// <summary>
		/// Finds the next instance of the find text in the active editor
		/// </summary>
		private void _btnFindNext_Click(object sender, System.EventArgs e)
		{
			// _ConfigureOptions runs before the null-editor check, so the options object is
			// updated even when no search can run.
			this._ConfigureOptions();
			if (this.syntaxEditor == null)
				return;

			// Subscribers receive Find before the search starts, together with the freshly
			// configured options.
			this.OnStatusChanged(new FindReplaceStatusChangeEventArgs(FindReplaceStatusChangeType.Find, this.options));

			FindReplaceResultSet resultSet = null;
			try
			{
				resultSet = this.syntaxEditor.SelectedView.FindReplace.Find(this.options);
			}
			catch (Exception)
			{
				// Any exception from Find ends the handler without a message or further events,
				// unlike the replace and mark handlers.
				return;
			}

			//
			// See if there was a wrap
			//
			if (resultSet.PastDocumentEnd)
				this.OnStatusChanged(new FindReplaceStatusChangeEventArgs(FindReplaceStatusChangeType.PastDocumentEnd, this.options));

			// The not-found notice needs both conditions: no match, and the search did not pass
			// its start offset. A wrapped search that finds nothing shows no notice here.
			if (!resultSet.PastSearchStartOffset && resultSet.Count == 0)
				CoreSYS.IO.Steep.SteepShowhd(_txtFind, "未找到匹配的文本");
		}
		
		/// <summary>
		/// Marks all the instances of the specified find string
		/// </summary>
		private void _btnFindAll_Click(object sender, System.EventArgs e)
		{
			this._ConfigureOptions();
			if (this.syntaxEditor == null)
				return;

			FindReplaceResultSet markAllResultSet;
			try
			{
				// _chkMarkDefault starts checked and hidden, so MarkAll uses its default form
				// unless code unchecks the box. When unchecked, RegularExpressionHitSelector is
				// passed as the type argument.
				if (this._chkMarkDefault.Checked)
					markAllResultSet = this.syntaxEditor.SelectedView.FindReplace.MarkAll(this.options);
				else
					markAllResultSet = this.syntaxEditor.SelectedView.FindReplace.MarkAll(this.options, typeof(ActiproSoftware.SyntaxEditor.RegularExpressionHitSelector));
			}
			catch (Exception ex)
			{
				// Show an error messagebox
				System.Windows.Forms.MessageBox.Show(this, "Error Marking Text:\r\n" + ex.Message, Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}

			// An empty result set is reported in a message box. A non-empty result shows nothing
			// more here.
			if (markAllResultSet.Count == 0)
				MessageBox.Show(this, "The specified text was not found.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		
		/// <summary>
		/// Replaces the next instance of the specified find string
		/// </summary>
		private void _btnReplace_Click(object sender, System.EventArgs e)
		{
			this._ConfigureOptions();
			// Replace is refused for a read-only document as well as a null editor, matching the
			// enable rule in _CheckEnableState.
			if (this.syntaxEditor == null || this.syntaxEditor.Document.ReadOnly)
				return;

			this.OnStatusChanged(new FindReplaceStatusChangeEventArgs(FindReplaceStatusChangeType.Replace, this.options));

			FindReplaceResultSet resultSet;
			try
			{
				resultSet = this.syntaxEditor.SelectedView.FindReplace.Replace(this.options);
			}
			catch (Exception ex)
			{
				// Show an error messagebox
				System.Windows.Forms.MessageBox.Show(this, "Error Replacing Text:\r\n" + ex.Message, Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}

			if (resultSet.PastDocumentEnd)
				this.OnStatusChanged(new FindReplaceStatusChangeEventArgs(FindReplaceStatusChangeType.PastDocumentEnd, this.options));

			// Report the result
			if (resultSet.Count == 0)
			{
				// When Count is 0, a replacement that still happened after wrapping past the
				// document end is reported as a replacement. Every other empty result is reported
				// as not found.
				if (resultSet.PastDocumentEnd && resultSet.ReplaceOccurred)
					MessageBox.Show(this, "Replaced next found string.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				else
					MessageBox.Show(this, "The specified text was not found.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Replaces all instances of the specified find string with the replace string
		/// </summary>
		private void _btnRelaceAll_Click(object sender, System.EventArgs e)
		{
			this._ConfigureOptions();
			// Same guard as single Replace: a null editor or a read-only document skips the
			// operation.
			if (this.syntaxEditor == null || this.syntaxEditor.Document.ReadOnly)
				return;

			FindReplaceResultSet resultSet;
			try
			{
				// Run the replace all
				resultSet = this.syntaxEditor.SelectedView.FindReplace.ReplaceAll(this.options);
			}
			catch (Exception)
			{
				// Exceptions end the handler silently, and this handler raises no StatusChanged
				// event in any case.
				return;
			}

			// A non-zero count is embedded in the message passed with _txtReplace to
			// CoreSYS.IO.Steep.SteepShowhd. For example, three replacements put 3 into the text. A
			// zero count sends the other message.
			if (resultSet.Count != 0)
				CoreSYS.IO.Steep.SteepShowhd(_txtReplace, $"替换所有成功 数量:{resultSet.Count}");
			else
                CoreSYS.IO.Steep.SteepShowhd(_txtReplace, $"替换所有失败");
		}
		#endregion
		
		/// <summary>
		/// Shows a menu of pattern tokens that can be inserted into the find text
		/// </summary>
		private void _btnMark_Click(object sender, EventArgs e)
		{
			OwnerDrawContextMenu menu = new OwnerDrawContextMenu();
			
			// The combo lists Regular expressions at index 0 and Wildcards at index 1, so any
			// index other than 0 gets the shorter wildcard list.
			if (this._cmbSearchType.SelectedIndex != 0)
			{
				// Wildcard tokens
				menu.MenuItems.Add(new OwnerDrawMenuItem(SR.GetString("WildcardMenuItem1"), -1, new EventHandler(this.contextClckHndl), Shortcut.None, "tag2"));
				menu.MenuItems.Add(new OwnerDrawMenuItem(SR.GetString("WildcardMenuItem2"), -1, new EventHandler(this.contextClckHndl), Shortcut.None, "tag14"));
				menu.MenuItems.Add(new OwnerDrawMenuItem(SR.GetString("WildcardMenuItem3"), -1, new EventHandler(this.contextClckHndl), Shortcut.None, "tag15"));
				menu.MenuItems.Add(new OwnerDrawMenuItem(SR.GetString("WildcardMenuItem4"), -1, new EventHandler(this.contextClckHndl), Shortcut.None, "tag9"));
				menu.MenuItems.Add(new OwnerDrawMenuItem(SR.GetString("WildcardMenuItem5"), -1, new EventHandler(this.contextClckHndl), Shortcut.None, "tag16"));
			}
			else
			{
				// Regular expression tokens
				menu.MenuItems.Add(new OwnerDrawMenuItem(SR.GetString("RegexMenuItem1"), -1, new EventHandler(this.contextClckHndl), Shortcut.None, "tag1"));
				menu.MenuItems.Add(new OwnerDrawMenuItem(SR.GetString("RegexMenuItem2"), -1, new EventHandler(this.contextClckHndl), Shortcut.None, "tag2"));
				menu.MenuItems.Add(new OwnerDrawMenuItem(SR.GetString("RegexMenuItem3"), -1, new EventHandler(this.contextClckHndl), Shortcut.None, "tag3"));
				menu.MenuItems.Add(new OwnerDrawMenuItem("-"));
				menu.MenuItems.Add(new OwnerDrawMenuItem(SR.GetString("RegexMenuItem4"), -1, new EventHandler(this.contextClckHndl), Shortcut.None, "tag4"));
				menu.MenuItems.Add(new OwnerDrawMenuItem(SR.GetString("RegexMenuItem5"), -1, new EventHandler(this.contextClckHndl), Shortcut.None, "tag5"));
				menu.MenuItems.Add(new OwnerDrawMenuItem(SR.GetString("RegexMenuItem6"), -1, new EventHandler(this.contextClckHndl), Shortcut.None, "tag6"));
				menu.MenuItems.Add(new OwnerDrawMenuItem(SR.GetString("RegexMenuItem7"), -1, new EventHandler(this.contextClckHndl), Shortcut.None, "tag7"));
				menu.MenuItems.Add(new OwnerDrawMenuItem(SR.GetString("RegexMenuItem8"), -1, new EventHandler(this.contextClckHndl), Shortcut.None, "tag8"));
				menu.MenuItems.Add(new OwnerDrawMenuItem("-"));
				menu.MenuItems.Add(new OwnerDrawMenuItem(SR.GetString("RegexMenuItem9"), -1, new EventHandler(this.contextClckHndl), Shortcut.None, "tag9"));
				menu.MenuItems.Add(new OwnerDrawMenuItem(SR.GetString("RegexMenuItem10"), -1, new EventHandler(this.contextClckHndl), Shortcut.None, "tag10"));
				menu.MenuItems.Add(new OwnerDrawMenuItem(SR.GetString("RegexMenuItem11"), -1, new EventHandler(this.contextClckHndl), Shortcut.None, "tag11"));
				menu.MenuItems.Add(new OwnerDrawMenuItem(SR.GetString("RegexMenuItem12"), -1, new EventHandler(this.contextClckHndl), Shortcut.None, "tag12"));
				menu.MenuItems.Add(new OwnerDrawMenuItem(SR.GetString("RegexMenuItem13"), -1, new EventHandler(this.contextClckHndl), Shortcut.None, "tag13"));
			}
			
			// The menu opens at the button's top-right corner, given in the button's client
			// coordinates.
			menu.Show(_btnMark, new Point(_btnMark.ClientRectangle.Right, _btnMark.ClientRectangle.Top));
		}
		
		/// <summary>
		/// Inserts the token of the clicked menu item into the find text
		/// </summary>
		private void contextClckHndl(object sender, EventArgs e)
		{
			// Each item's Tag holds the token to insert. Assigning SelectedText replaces the
			// current selection in the find box, or inserts at the caret when nothing is selected.
			// This also raises TextChanged, which refreshes the button state.
			this._txtFind.SelectedText = ((OwnerDrawMenuItem)sender).Tag.ToString();
		}
		
		#region Supporting Methods
		/// <summary>
		/// Sets the enabled state of appropriate buttons and controls
		/// </summary>
		private void _CheckEnableState()
		{
			// Check the enable state
			bool enabled = this._txtFind.Text.Length > 0;
			// Find Next and Find All need only non-empty find text.
			this._btnFindNext.Enabled = enabled;
			// Replace also needs an editor whose document is not read-only, and Replace All copies
			// this result.
			this._btnReplace.Enabled = enabled && this.syntaxEditor != null && !this.syntaxEditor.Document.ReadOnly;
			this._btnReplaceAll.Enabled = this._btnReplace.Enabled;
			this._btnFindAll.Enabled = enabled;
		}
		
		/// <summary>
		/// Configures the options values based on the dialogs value
		/// </summary>
		private void _ConfigureOptions()
		{
			// Configure the options
			options.FindText = this._txtFind.Text;
			options.ReplaceText = this._txtReplace.Text;
					
			options.SearchInSelection = this._chkSearchSelection.Checked;
			options.MatchCase = this._chkMatchCase.Checked;
			options.MatchWholeWord = this._chkMatchWholeWord.Checked;
			options.SearchUp = this._chkSearchUp.Checked;
			options.SearchHiddenText = this._chkSearchHidden.Checked;

			// When _chkUse is unchecked, the search is Normal whatever the combo shows. When it is
			// checked, index 0 maps to RegularExpression and any other index maps to Wildcard.
			options.SearchType = (!this._chkUse.Checked) ? FindReplaceSearchType.Normal : (this._cmbSearchType.SelectedIndex == 0) ? FindReplaceSearchType.RegularExpression : FindReplaceSearchType.Wildcard;
		}
		
		/// <summary>
		/// Updates the dialog controls from the options values
		/// </summary>
		private void _SetFormStateFromOptions()
		{
			// Assigning Text raises _txtFind_TextChanged when the text changes, which recomputes
			// the button enable state.
			this._txtFind.Text = options.FindText;
			this._txtReplace.Text = options.ReplaceText;
			this._chkMatchCase.Checked = options.MatchCase;
			this._chkMatchWholeWord.Checked = options.MatchWholeWord;
			this._chkSearchUp.Checked = options.SearchUp;
			this._chkSearchHidden.Checked = options.SearchHiddenText;
			this._chkSearchSelection.Checked = options.SearchInSelection;
			// Only whether the search type is non-Normal is restored. The combo index is not set
			// from the options, so a Wildcard option shows whatever index the combo already has.
			this._chkUse.Checked = options.SearchType != FindReplaceSearchType.Normal;
		}
		#endregion

		#region Event Hooks
		/// <summary>
		/// Updates the enabled state when the find text changes
		/// </summary>
		private void _txtFind_TextChanged(object sender, System.EventArgs e)
		{
			this._CheckEnableState();
		}
		
		/// <summary>
		/// Enables the search type controls when the checkbox is checked
		/// </summary>
		private void _chkUse_CheckedChanged(object sender, System.EventArgs e)
		{
			// The mark button follows the same flag as the combo, although it is created with
			// Visible set to false.
			this._btnMark.Enabled = this._chkUse.Checked;
			this._cmbSearchType.Enabled = this._chkUse.Checked;
		}
		
		/// <summary>
		/// Set the focus on the find text box when activated
		/// </summary>
		protected override void OnActivated(System.EventArgs e)
		{
			// _CheckEnableState runs on every activation, because the editor can be replaced
			// through the SyntaxEditor property while the form is inactive.
			base.OnActivated(e);
			
			//
			// Make sure the state is setup properly
			//
			this._CheckEnableState();

			//
			// Focus in on the find text
			//
			this._txtFind.Focus();
			// Selecting all of the previous find text lets typing overwrite it directly.
			this._txtFind.SelectAll();
		}

		/// <summary>
		/// Hides the window when closing
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			//
			// Fire status changed event with ready status
			//
			this.OnStatusChanged(new FindReplaceStatusChangeEventArgs(FindReplaceStatusChangeType.Ready, this.options));

			base.OnClosing(e);
			// Setting Cancel after the base call overrides any handler's decision, so closing
			// never disposes the form. It is hidden and can be shown again.
			e.Cancel = true;
			
			//
			// Refocus the owner
			//
			if (this.Owner != null)
				this.Owner.Activate();

			//
			// Hide the window
			//
			this.Hide();
		}
		
		/// <summary>
		/// Fires the StatusChanged event
		/// </summary>
		protected virtual void OnStatusChanged(FindReplaceStatusChangeEventArgs e)
		{
			// The null check skips the call when no handlers are attached.
			if (this.StatusChanged != null) StatusChanged(this, e);
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the FindReplaceOptions instance to use
		/// </summary>
		public FindReplaceOptions Options
		{
			get { return options; }
			set { 
			// Rejects null as the constructor does, then pushes the new options into the controls
			// straight away.
			if (value == null) throw new System.ArgumentNullException(nameof(value));
			options = value;
			this._SetFormStateFromOptions(); }
		}

		/// <summary>
		/// Gets or sets the parent syntax editor
		/// </summary>
		public ActiproSoftware.SyntaxEditor.SyntaxEditor SyntaxEditor
		{
			get { return this.syntaxEditor; }
			// Null is accepted here, and the handlers then return early. Enable state is not
			// recomputed until the next activation or find-text change.
			set { syntaxEditor = value; }
		}
		#endregion
		
		/// <summary>
		/// Rereads the options each time the form becomes visible, so changes made to the shared
		/// object while the form was hidden appear in the controls.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			
			//
			// Refresh the form state from the options when shown
			//
			if (this.Visible)
				this._SetFormStateFromOptions();
		}
		
		/// <summary>
		/// Closes the find and replace dialog
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e)
		{
			// Close goes through OnClosing, which cancels the close and hides the form instead.
			this.Close();
		}
		
		private void FindReplaceForm2_MouseEnter(object sender, System.EventArgs e)
		{
			// Moving the pointer over the form gives the form focus.
			this.Focus();
		}
	}
	

}
