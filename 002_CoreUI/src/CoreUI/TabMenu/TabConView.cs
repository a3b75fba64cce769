/*
 * Hosts a strip of tabs above a panel and keeps only the selected tab's control visible in that
 * panel. AddTab sizes each control to the panel, adds it there and registers a TabPar with
 * tabConX1. From then on, the strip's change and close events decide which control is visible.
 * Every lookup, selection and paint pass walks the strip's TabList by index.
 */
namespace CoreUI.TabMenu {
	using System;
	using System.Text;
	using System.Windows.Forms;
	using System.Drawing;

	public class TabConView : UserControl {
		private System.ComponentModel.IContainer components;
		private Panel m_Pal;
		public TabConX tabConX1;
		public delegate bool TabCloseFun(int a, TabPar t);
		/// <summary>
		/// A handler returning false vetoes the close, so the tab's control stays in the panel.
		/// </summary>
		public event TabCloseFun TabCloseEvent;
		public int TabPYL = 1;
		bool isFirstAdd = true;
		public ARGB bkColor = new ARGB(59, 99, 171);
		public ARGB tcColor = new ARGB(248, 249, 248);
		PELVILIAFont xf;
		ARGB gray = new ARGB(200, 200, 200);
		public int widthPYL;
		public int heightPYL;

		public TabConView() {
			xf = new PELVILIAFont(Encoding.UTF32.GetString(new byte[] {24, 251, 0, 0}), 48);
			widthPYL = 40;
			heightPYL = 85;
			InitializeComponent();
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SizeChanged += delegate {
				this.Invalidate();
			};
			// Visibility follows the index passed by the strip, so only the control at that index
			// stays visible.
			this.tabConX1.OnTabChane += delegate(int index, TabPar t) {
				int a = 0;
				while (a < this.tabConX1.TabList.Count) {
					if (a == index) {
						this.tabConX1.TabList[a].con.Visible = true;
					} else {
						this.tabConX1.TabList[a].con.Visible = false;
					}
					a++;
				}
			};
			// With no handler attached, the close always proceeds.
			this.tabConX1.OnTabClose += delegate(int a, TabPar b) {
				bool isClose = true;

				if (TabCloseEvent != null) {
					isClose = TabCloseEvent(a, b);
				}

				if (isClose) {
					this.m_Pal.Controls.Remove(b.con);

					if (this.tabConX1.TabList.Count == 1) {
						this.tabConX1.Visible = false;
					} else {
						this.tabConX1.Visible = true;
					}
				}

				// This runs even after a veto, which re-syncs visibility to the strip's current
				// selection.
				ShowSelectedCon();
				return isClose;
			};
			this.tabConX1.Visible = false;
			this.tabConX1.Height = 25;
		}

		public void AddTab(string title, Control con, ARGB backColor = null, bool isSel = true) {
			// The first add moves the panel just under the 25-pixel strip and stretches it down to
			// the bottom; for example, a height of 451 gives a panel 426 high.
			if (isFirstAdd) {
				this.m_Pal.Location = new Point(0, 25);
				this.m_Pal.Height = this.Height - this.m_Pal.Location.Y;
				isFirstAdd = false;
			}

			this.tabConX1.Height = 25;
			tabConX1.Refresh();

			if (backColor == null) {
				con.BackColor = Color.FromArgb(248, 248, 248);
			} else {
				con.BackColor = backColor.Color;
			}

			// The control starts hidden, and ShowSelectedCon shows it only if the strip selected
			// it.
			con.Visible = false;
			SetALLCon(con);
			this.m_Pal.Controls.Add(con);
			tabConX1.AddTab(new TabPar(title, con), isSel, -1);
			con.BringToFront();
			ShowSelectedCon();

			if (!tabConX1.Visible) {
				tabConX1.Visible = true;
			}

			this.Invalidate();
		}

		public void SetALLCon(Control con) {
			this.SuspendLayout();
			con.Location = new Point(0, 0);
			con.Size = new Size(m_Pal.Width, m_Pal.Height);

			if (this.Controls.Contains(con) == false) {
				this.m_Pal.Controls.Add(con);
			}

			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Titles are matched in list order, so the first of any duplicate titles wins; returns
		/// null when nothing matches.
		/// </summary>
		public TabPar GetPar(string title) {
			int a = 0;

			while (a < this.tabConX1.TabList.Count) {
				if (this.tabConX1.TabList[a].text == title) {
					return this.tabConX1.TabList[a];
				}

				a++;
			}

			return null;
		}

		/// <summary>
		/// When no title matches, this returns false and leaves the selection untouched.
		/// </summary>
		public bool SelectTab(string title) {
			int index = 0;

			while (index < this.tabConX1.TabList.Count) {
				if (this.tabConX1.TabList[index].text == title) {
					this.tabConX1.SelectTab_ = index;
					ShowSelectedCon();
					return true;
				}

				index++;
			}

			return false;
		}

		private void ShowSelectedCon() {
			int a = 0;

			while (a < this.tabConX1.TabList.Count) {
				if (a == tabConX1.SelectTab) {
					this.tabConX1.TabList[a].con.Visible = true;
				} else {
					this.tabConX1.TabList[a].con.Visible = false;
				}

				a++;
			}
		}

		private void InitializeComponent() {
			this.m_Pal = new System.Windows.Forms.Panel();
			tabConX1 = new TabConX();
			this.SuspendLayout();
			this.m_Pal.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			m_Pal.Location = new System.Drawing.Point(1, 24);
			this.m_Pal.Name = Encoding.UTF32.GetString(new byte[] {68, 251, 0, 0});
			this.m_Pal.Size = new System.Drawing.Size(718, 426);
			this.m_Pal.TabIndex = 3;
			this.tabConX1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.tabConX1.Location = new System.Drawing.Point(0, 0);
			this.tabConX1.Name = Encoding.UTF32.GetString(new byte[] {52, 251, 0, 0});
			this.tabConX1.SelectTab_ = 0;
			this.tabConX1.Size = new System.Drawing.Size(720, 25);
			this.tabConX1.TabIndex = 2;
			this.tabConX1.Text = Encoding.UTF32.GetString(new byte[] {52, 251, 0, 0});
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoScroll = true;
			this.BackColor = Color.White;
			this.Controls.Add(this.m_Pal);
			this.Controls.Add(tabConX1);
			this.Name = Encoding.UTF32.GetString(new byte[] {56, 251, 0, 0});
			this.Size = new System.Drawing.Size(720, 451);
			this.ResumeLayout(false);
		}

		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Draws the background and a centred string, then resizes controls.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e) {
			Rectangle rect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
			#region Paint
			{
				Dr.DrawRectangleBKorTC(rect, e.Graphics, bkColor, tcColor);
			}
			#endregion
			Dr.DrawString(Encoding.UTF32.GetString(new byte[] {252, 97, 0, 0}), xf, this.gray, rect, e.Graphics, AliType.中, AliType.中, 0, StringFormatFlags.NoWrap);
			int a = 0;

			while (a < tabConX1.TabList.Count) {
				Size palSize = m_Pal.Size;
				Size sh = tabConX1.TabList[a].con.Size;

				// Size is assigned only on a mismatch, so an unchanged control is not resized on
				// every paint.
				if (sh.Width != palSize.Width || sh.Height != palSize.Height) {
					tabConX1.TabList[a].con.Size = palSize;
				}

				a++;
			}
		}
	}
}
