using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using CADZD;
using CoreSYS;
using CoreSYS.IO;
using CoreUI;
using PublicLib;

namespace HelpEditLib
{
    //文本编辑框
    public class HelpTextBox : UserControl
    {
        public delegate void TextOn(HelpTextBox st);

        public PELVILIAFont font;
        public ARGB TileColor;
        public ARGB TileColorError;
        public ARGB ValueColor;
        public ARGB ValueErrorColor;
        public ARGB ColorBK;
        public ARGB backFireColor;
        public ARGB backColor;
        public HelpDat hdd;
        public TextYZ el;
        public SkyListBox listbox;
        public Control parCon;
        public int listboxHeight = 120;

        Font font2;
        StringFormat drawformat;

        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.TextBox textBox1;

        public HelpTextBox()
        {
            this.font = new CoreUI.PELVILIAFont("Arial", 10);
            TileColor = new ARGB(130, 0, 0);
            TileColorError = new ARGB(130, 0, 0);
            ValueColor = new ARGB(0, 0, 0);
            ValueErrorColor = new ARGB(255, 0, 0);
            font2 = new System.Drawing.Font("Microsoft YaHei UI", 12);
            ColorBK = new ARGB(200, 200, 200);
            backFireColor = new ARGB(255, 255, 255);
            backColor = new ARGB(255, 255, 255);
            this.el = new TextYZ();
            listbox = new CADZD.SkyListBox();

            InitializeComponent();
            this.textBox1.MouseWheel += new MouseEventHandler(textBox1_MouseWheel);
            this.SizeChanged += new System.EventHandler(this.DesControls_SizeChanged);
            this.textBox1.LostFocus += textBox1_LostFocus;

            hdd = HelpDat.ForTextList(this.Name, true);
        }

        /// <summary>
        /// Builds a HelpDat from a title, a rule and suggestion strings. With no suggestion
        /// strings, the text-list flag mul is false, so IsYzOk checks only the rule.
        /// </summary>
        public void init(Control par, string name, string yz, params string[] help)
        {
            hdd = HelpDat.ForTextList(this.Name, true);

            List<HelpDat> lh = new List<HelpDat>();

            foreach (string h in help)
                lh.Add(new HelpDat());

            List<HelpTextDat> ltd = new List<HelpTextDat>();
            string[] helpmc = help;

            foreach (string c in helpmc)
            {
                ltd.Add(new HelpTextDat(c));
            }

            HelpTextOp hop = new HelpTextOp(ltd.ToArray());
            bool mul = true;
            if (help.Length == 0)
                mul = false;

            HelpDat hd = new HelpDat(hop, yz, name, mul);

            init(hd, par);
        }

        /// <summary>
        /// Fills in a default only while the box is empty, so text the user already entered is
        /// kept.
        /// </summary>
        public string DefValue
        {
            set
            {
                if (textBox1.Text == "")
                    textBox1.Text = value;
            }
        }

        /// <summary>
        /// The list stays open when focus moves into it, so a click on an item can still be
        /// applied.
        /// </summary>
        void textBox1_LostFocus(object sender, EventArgs e)
        {
            if (listbox != null)
            {
                if (listbox.Focused == false)
                {
                    listbox.Visible = false;
                }
            }
        }

        public string zTitle
        {
            get
            {
                return hdd.TileText;
            }
            set
            {
                hdd.TileText = value;
                this.Refresh();
            }
        }

        public bool zMultiline
        {
            get
            {
                return textBox1.Multiline;
            }
            set
            {
                textBox1.Multiline = value;
                this.Refresh();
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return this.textBox1.ReadOnly;
            }
            set
            {
                this.textBox1.ReadOnly = value;

                // ReadOnly also sets both background colours, so a read-only field is drawn in the
                // system control colour whether it has focus or not.
                if (value)
                {
                    backColor = new ARGB(SystemColors.Control);
                    backFireColor = backColor;
                    this.textBox1.BackColor = SystemColors.Control;
                }
                else
                {
                    backColor = new ARGB(Color.White);
                    backFireColor = backColor;
                    this.textBox1.BackColor = Color.White;
                }
            }
        }

        public ARGB GetBackColor
        {
            get
            {
                if (textBox1.Focused)
                    return backFireColor;
                else
                    return backColor;
            }
        }

        public string Value
        {
            get
            {
                return this.textBox1.Text;
            }
            set
            {
                // The change handler is detached while the text is written and attached again
                // afterwards, so setting Value from code raises no OnHelpTextChange, recolouring
                // or suggestion refresh; typing runs textBox1_TextChanged.
                textBox1.TextChanged -= new EventHandler(textBox1_TextChanged);
                textBox1.Text = value;
                textBox1.TextChanged += new EventHandler(textBox1_TextChanged);
            }
        }

        /// <summary>
        /// Returns the value stored for the entry whose display text matches the box, or an empty
        /// string when none matches.
        /// </summary>
        public string BSM
        {
            get
            {
                HelpTextDat htd = hdd.hop.GetTextToObj(this.Value);

                if (htd != null)
                    return htd.value;

                return "";
            }
        }

        /// <summary>
        /// The rule text decides first. A null or empty YZText counts as valid without the list
        /// check. A failed rule returns false. If the rule passes and the field is a text list, the
        /// value must also be found in the list.
        /// </summary>
        public bool IsYzOk
        {
            get
            {
                bool yblt;

                if (hdd == null)
                    return false;

                if (hdd.YZText != null)
                {
                    if (hdd.YZText != "")
                    {
                        yblt = el.Run(this.Value, hdd.YZText);

                        if (yblt == false)
                            return false;
                    }
                    else
                        return true;
                }
                else
                    return true;

                // yblt is always assigned here, because every path where YZText is null or empty
                // has already returned.
                if (hdd.isTextList)
                {
                    if (hdd.hop.Find(this.Value))
                        return true;
                    else
                        return false;
                }
                else return yblt;
            }
        }

        public ARGB GetValueColor()
        {
            if (this.IsYzOk)
                return ValueColor;
            else
                return ValueErrorColor;
        }

        void DesControls_SizeChanged(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        void textBox1_MouseWheel(object sender, MouseEventArgs e)        //滚动条,鼠标
        {
            if (listbox == null)
                return;

            if (listbox.Visible == false)
                return;

            bool thumb = false;

            if (e.Delta < 0)
                thumb = true;

            int del = Math.Abs(e.Delta);

            Steep_T(thumb);
        }

        /// <summary>
        /// The list is added to parCon rather than to this control, so it can extend past this
        /// control's bounds. A click anywhere on parCon hides it. A null hdd falls back to
        /// HelpDat.FormDef().
        /// </summary>
        public void init(HelpDat hdd, Control parCon)
        {
            if (hdd == null)
            {
                hdd = HelpDat.FormDef();
            }

            this.hdd = hdd;
            this.BackColor = Color.White;
            textBox1.Font = font.GetFont();
            textBox1.ForeColor = ValueColor.GetColor();

            // A new list is made on each call. One made earlier in the constructor or by an
            // earlier init is not added to parCon here.
            listbox = new CADZD.SkyListBox();
            listbox.Height = listboxHeight;
            listbox.Visible = false;
            this.parCon = parCon;

            parCon.Controls.Add(listbox);
            parCon.MouseDown += new MouseEventHandler(parCon_MouseDown);

            listbox.Leave += new EventHandler(listbox_Leave);
            listbox.MouseUp += new MouseEventHandler(listbox_MouseUp);
        }

        void listbox_MouseUp(object sender, MouseEventArgs e)
        {
            this.Steep_Lb(false);
        }

        /// <summary>
        /// Closes the list and copies the display text of the selected item into the box, with the
        /// caret at the end. When a is true (Enter), a single-line box moves focus on with a TAB
        /// keystroke. Otherwise (mouse up on the list) focus goes back to the box so typing can go
        /// on.
        /// </summary>
        void Steep_Lb(bool a)
        {
            if (this.listbox == null)
                return;

            if (this.listbox.Visible)
            {
                this.listbox.Visible = false;

                if (this.listbox.SelectedItem != null)
                    textBox1.Text = hdd.hop.GetText(this.listbox.SelectedItem.ToString()).Text;

                // The caret is placed after the last character: a Value of length 5 gives
                // Select(5, 0).
                textBox1.Select(this.Value.Length, 0);
            }

            if (a)
            {
                if (textBox1.Multiline == false)
                    SendKeys.Send("{TAB}");
            }
            else
            {
                textBox1.Focus();
            }
        }

        void listbox_Leave(object sender, EventArgs e)
        {
            if (this.textBox1.Focused == false)
                listbox.Visible = false;
        }

        void parCon_MouseDown(object sender, MouseEventArgs e)
        {
            this.listbox.Visible = false;
        }

        /// <summary>
        /// Removes the list that init placed on parCon. It needs parCon to be set, so it can only
        /// be called after init.
        /// </summary>
        protected void Dispose()
        {
            parCon.Controls.Remove(listbox);
        }

        /// <summary>
        /// Layout happens here. The title width measured each time sets where the box starts, so a
        /// title or font change moves the box on the next paint.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.FillRectangle(GetBackColor.GetBrush(), new Rectangle(0, 0, this.Width, this.Height));
            e.Graphics.DrawRectangle(ColorBK.GetPen(), new Rectangle(0, 0, this.Width - 1, this.Height - 1));

            string simp = "";

            if (hdd != null)
            {
                simp = hdd.TileText;
            }

            // A non-empty title gets the required marker appended. An empty title stays empty, so
            // it takes no width and the box starts near the left edge.
            if (simp != "")
            {
                simp = simp + "必填*";
            }

            System.Drawing.SizeF ls = e.Graphics.MeasureString(simp, font.GetFont());

            int nh = 0;

            // A single-line box is centred vertically, for example (27 * 0.5 - 16 * 0.5) gives 5.
            // A multiline box starts at the top.
            if (!this.textBox1.Multiline)
            {
                nh = (int)(this.Height * 0.5 - textBox1.Height * 0.5);
            }

            if (IsYzOk)
                e.Graphics.DrawString(simp, font.GetFont(), TileColor.GetBrush(), 3, nh + 1);
            else
                e.Graphics.DrawString(simp, font.GetFont(), TileColorError.GetBrush(), 3, nh + 1);

            textBox1.Font = font.GetFont();

            if (this.textBox1.Multiline)
            {
                textBox1.Location = new System.Drawing.Point((int)ls.Width + 6, 0);
                textBox1.Size = new System.Drawing.Size(this.Width - textBox1.Location.X, this.Height - 1);
                textBox1.BorderStyle = BorderStyle.Fixed3D;
                textBox1.ScrollBars = ScrollBars.Vertical;
            }
            else
            {
                textBox1.Location = new System.Drawing.Point((int)ls.Width + 4, nh + 1);
                textBox1.Size = new System.Drawing.Size(this.Width - textBox1.Location.X - 2, textBox1.Height);
                textBox1.BorderStyle = BorderStyle.None;
                textBox1.ScrollBars = ScrollBars.None;
            }

            base.OnPaint(e);

            // The box takes the focused or unfocused background, so it matches the rectangle
            // filled above.
            textBox1.BackColor = GetBackColor.GetColor();

            if (drawformat == null)
            {
                drawformat = new StringFormat();
                drawformat.Alignment = StringAlignment.Center;
                drawformat.LineAlignment = StringAlignment.Center;
            }

            // The warning text is drawn only when the inner box is hidden.
            if (textBox1.Visible)
                return;

            string msg = "文本框不可见";

            if (this.textBox1.Multiline)
                msg = "多行文本框不可见";

            e.Graphics.DrawString(msg, font2, Pens.Red.Brush, new RectangleF(0, 0, this.Width, this.Height), drawformat);
        }

        public event TextOn OnHelpTextChange;

        void textBox1_TextChanged(object sender, EventArgs e)
        {
            this.Invalidate();

            UpTextValue();

            if (OnHelpTextChange != null)
                OnHelpTextChange(this);

            DesShowText();
        }

        public void UpTextValue()
        {
            textBox1.ForeColor = this.GetValueColor().GetColor();
        }

        public void showHelp(bool ShowNull)
        {
            Point location;

            if (this.listbox == null)
                return;

            // An empty box hides the list unless ShowNull asks for the full list, as with arrow
            // keys or a double-click on an empty box.
            if (textBox1.Text == "" && ShowNull == false)
            {
                listbox.Visible = false;
                return;
            }

            listbox.Width = this.Width - textBox1.Location.X;
            // The point under the box is turned into screen coordinates and then into parCon
            // coordinates, because the list is a child of parCon and not of this control.
            location = textBox1.PointToScreen(new Point(0, textBox1.Height));
            location = parCon.PointToClient(location);

            // If the list would run past the bottom of parCon, it is placed above the box. The
            // extra 3 pixels leave a gap. Otherwise it sits 4 pixels below the box.
            if (location.Y + listbox.Height + this.Height > parCon.Height)
            {
                location.Y = location.Y - listbox.Height - textBox1.Height - 3;
            }
            else
            {
                location.Y += 4;
            }

            listbox.Location = location;
            listbox.BringToFront();
            listbox.Parent.Invalidate();

            // The list is filled after it is positioned, using the text typed so far.
            this.hdd.hop.Find(textBox1.Text, this.listbox);
        }

        private void DesShowText()
        {
            this.showHelp(false);
        }

        void textBox1_DoubleClick(object sender, EventArgs e)
        {
            if (textBox1.Text != "")
                textBox1.SelectAll();
            else
                showHelp(true);
        }

        public event TextOn OnHelpTextEnter;

        void textBox1_MouseEnter(object sender, EventArgs e)
        {
            if (listbox == null)
                return;

            this.BringToFront();

            if (OnHelpTextEnter != null)
                OnHelpTextEnter(this);
        }

        /// <summary>
        /// The list is hidden only when none of the list, the box or this control has focus.
        /// </summary>
        void HelpTextBox_MouseLeave(object sender, EventArgs e)
        {
            if (listbox == null)
                return;

            if (listbox.Focused)
                return;

            if (textBox1.Focused)
                return;

            if (this.Focused == false)
                listbox.Visible = false;
        }

        void textBox1_Click(object sender, EventArgs e)
        {
            textBox1.Focus();
        }

        void textBox1_MouseDown(object sender, MouseEventArgs e)
        {
        }

        void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                listbox.Visible = false;
            }

            // When the list is closed, Up and Down only open it and do not move the selection.
            if (e.KeyCode == Keys.Up)
            {
                if (listbox.Visible)
                {
                    Steep_T(false);
                }
                else
                {
                    showHelp(true);
                    return;
                }
            }

            if (e.KeyCode == Keys.Down)
            {
                if (listbox.Visible)
                {
                    Steep_T(true);
                }
                else
                {
                    showHelp(true);
                    return;
                }
            }

            if (e.KeyCode == Keys.Return)
            {
                Steep_Lb(true);
            }

            // F1 passes the validation rule text to Steep.SteepShowhd for a plain field. With no
            // hdd, or for a text-list field, it passes a BACKSPACE keystroke instead.
            if (e.KeyCode == Keys.F1)
            {
                if (hdd == null)
                {
                    Steep.SteepShowhd(textBox1.Handle, "{BACKSPACE}");
                }
                else if (hdd.isTextList)
                {
                    Steep.SteepShowhd(textBox1.Handle, "{BACKSPACE}");
                }
                else
                {
                    Steep.SteepShowhd(textBox1.Handle, hdd.YZText);
                }
            }
        }

        /// <summary>
        /// Moves the list selection one step, wrapping at both ends. a true moves down: the last
        /// index goes to 0. a false moves up: 0 goes to Count - 1. When nothing is selected, the
        /// first press only selects item 0. An empty list is left unchanged.
        /// </summary>
        private void Steep_T(bool a)            //滚动条,上或者下
        {
            if (listbox.SelectedItem == null)
            {
                if (listbox.Items.Count > 0)
                {
                    listbox.SelectedItem = listbox.Items[0];
                    return;
                }
            }

            if (listbox.Items.Count == 0)
                return;

            if (a)
            {
                if (listbox.SelectedIndex == listbox.Items.Count - 1)
                    listbox.SelectedIndex = 0;
                else
                    listbox.SelectedIndex = listbox.SelectedIndex + 1;
            }
            else
            {
                if (listbox.SelectedIndex == 0)
                    listbox.SelectedIndex = listbox.Items.Count - 1;
                else
                    listbox.SelectedIndex = listbox.SelectedIndex - 1;
            }
        }

        void HelpTextBox_MouseEnter(object sender, System.EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Font = new System.Drawing.Font("Microsoft YaHei UI", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox1.Location = new System.Drawing.Point(3, 8);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 16);
            this.textBox1.TabIndex = 1;
            this.textBox1.DoubleClick += new System.EventHandler(this.textBox1_DoubleClick);
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            this.textBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.textBox1_MouseDown);
            this.textBox1.MouseEnter += new System.EventHandler(this.textBox1_MouseEnter);
            // 
            // HelpTextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBox1);
            this.Name = "HelpTextBox";
            this.Size = new System.Drawing.Size(225, 27);
            this.MouseEnter += new System.EventHandler(this.HelpTextBox_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.HelpTextBox_MouseLeave);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
