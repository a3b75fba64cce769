/*
 * A WinForms control pairing a path text box with a "..." button. Clicking the button opens a
 * file-open, file-save or folder dialog, chosen by otype, and writes any non-empty result into the
 * box. Each text change raises PathChangeEvent with the path and whether it exists.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace CoreUI.Cons.baseCon
{
	public partial class SkyFileDialog : UserControl
	{
		private string title;
		private System.ComponentModel.IContainer components;
		private TextBox textBoxPath;
		private Button buttonBrowse;
		private OpenFileType openType;
		private string filter;
		private string defName;

		public OpenFileType otype
		{
			get
			{
				return openType;
			}

			set
			{
				openType = value;
			}
		}

		public string Title
		{
			get
			{
				return title;
			}

			set
			{
				title = value;
			}
		}

		public string Text
		{
			get
			{
				return textBoxPath.Text;
			}

			set
			{
				textBoxPath.Text = value;
			}
		}

		/// <summary>
		/// Sets file to Text and returns true only when Text names an existing file. Otherwise it
		/// shows a message and leaves file untouched, so a directory fails even in 打开目录 mode.
		/// </summary>
		public bool YZ( ref string file)
		{
			if (  File.Exists( Text))
			{
				file = Text;
				return true;
			}

			CoreSYS.IO.Steep.SteepShowhd(  this, "文件不存在");
			return false;
		}

		public string KZMALL
		{
			get
			{
				return filter;
			}

			set
			{
				filter = value;
			}
		}

		public string DefName
		{
			get
			{
				return defName;
			}

			set
			{
				defName = value;
			}
		}

		public SkyFileDialog()
		{
			InitializeComponent();
			Title = "请选择文件";
			// textBoxPath only exists after InitializeComponent, so this subscription must come
			// after it.
			textBoxPath.TextChanged += new EventHandler(textBoxPath_TextChanged);
		}

		public event PathChange PathChangeEvent;

		private void textBoxPath_TextChanged( object sender, EventArgs e)
		{
			// With no subscribers, the file-system checks are skipped.
			if (  PathChangeEvent == null)
			{
				return;
			}

			bool exists = false;

			// Outside 打开目录 mode, an existing file or, through the else branch, an existing
			// directory counts; in 打开目录 mode only a directory counts.
			if (  otype != OpenFileType.打开目录 &&  File.Exists(  textBoxPath.Text))
			{
				exists = true;
			}else if (  Directory.Exists(  textBoxPath.Text))
			{
				exists = true;
			}

			PathChangeEvent.Invoke(  this, textBoxPath.Text, exists);
		}

		private void buttonBrowse_Click( object sender, EventArgs e)
		{
			string  path = "";

			if (  otype == OpenFileType.打开文件)
			{
				path = CoreSYS.OSEnvironment.OpenFileDialogOne( title, KZMALL);
			}

			if (  otype == OpenFileType.保存文件)
			{
				path = CoreSYS.OSEnvironment.SaveFileDialog( title, KZMALL, DefName, "");
			}

			if (  otype == OpenFileType.打开目录)
			{
				path = NorvaFen.Dop.OpenDir( title, "");
			}

			// An empty result, including an otype matching no branch, leaves the text and raises
			// no change event.
			if (  path != "")
			{
				textBoxPath.Text = path;
			}
		}

		protected override void  Dispose( bool disposing)
		{
			if (disposing && ( components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing);
		}

		private void InitializeComponent()
		{
			textBoxPath = new TextBox();
			buttonBrowse = new Button();
			SuspendLayout();
			textBoxPath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			textBoxPath.Location = new System.Drawing.Point( 3, 5);
			textBoxPath.Name = "textBoxPath";
			textBoxPath.Size = new System.Drawing.Size( 312, 21);
			textBoxPath.TabIndex = 1;
			buttonBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			buttonBrowse.Location = new System.Drawing.Point( 318, 4);
			buttonBrowse.Name = "buttonBrowse";
			buttonBrowse.Size = new System.Drawing.Size( 31, 23);
			buttonBrowse.TabIndex = 2;
			buttonBrowse.Text = "...";
			buttonBrowse.UseVisualStyleBackColor = true;
			buttonBrowse.Click += new EventHandler(buttonBrowse_Click);
			AutoScaleDimensions = new System.Drawing.SizeF( 6F, 12F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(textBoxPath);
			Controls.Add(buttonBrowse);
			Name = "SkyFileDialog";
			Size = new System.Drawing.Size( 351, 30);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
