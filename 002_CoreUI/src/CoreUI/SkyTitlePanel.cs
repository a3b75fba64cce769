/*
 * Paints a panel as a title strip plus a content area, each filled with its own color and outlined
 * in a border color, with the strip on top or on the left depending on direction. SetALLCon places
 * a child control inside the content area, and SetALLConNo parks one at the right edge at 1×1
 * size. On the first paint only, when 是否自动颜色 is set, AllCon is laid out and child back colors are
 * set to the content color. Resizing repaints the panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CoreUI
{
    /// <summary>
    /// 面板控件，可以在上面加标题头，需要有1px作为背景的
    /// </summary>
    public partial class SkyTitlePanel : Panel
    {
        /// <summary>
        /// 标题的字体颜色
        /// </summary>
        public ARGB TitleFontColor;
        /// <summary>
        /// 标题的字体
        /// </summary>
        public PELVILIAFont TitleFont;
        public ARGB ColorTitleTC;
        /// <summary>
        /// 内容填充的颜色
        /// </summary>
        public ARGB ColorConTC;
        /// <summary>
        /// 边框的颜色
        /// </summary>
        public ARGB bkColor;
        /// <summary>
        /// Lets the auto layout and recolor in OnPaint run once. Nothing here resets it, so later
        /// changes to AllCon or the children are not reapplied.
        /// </summary>
        private bool Drawed = false;
        /// <summary>
        /// 标题高度
        /// </summary>
        public int TitleHeight { get; set; }
        public AliType aliType { get; set; }
        public Direction direction { get; set; }
        /// <summary>
        /// 字体颜色
        /// </summary>
        public Color 字体颜色
        {
            // Each color property wraps the Color in a new ARGB and reads it back through .Color.
            set { TitleFontColor = new ARGB(value); }
            get { return TitleFontColor.Color; }
        }
        public String TitleText { get; set; }
        /// <summary>
        /// 标题头的背景颜色
        /// </summary>
        public Color 标题填充颜色
        {
            set { ColorTitleTC = new ARGB(value); }
            get { return ColorTitleTC.Color; }
        }
        /// <summary>
        /// 内容背景颜色
        /// </summary>
        public Color 内容填充颜色
        {
            set { ColorConTC = new ARGB(value); }
            get { return ColorConTC.Color; }
        }
        /// <summary>
        /// 边颜色
        /// </summary>
        public Color 边框颜色
        {
            get { return bkColor.Color; }
            set { bkColor = new ARGB(value); }
        }
        /// <summary>
        /// 将控件缩成1像素并移到面板右上角
        /// </summary>
        /// <param name="con">控件</param>
        public void SetALLConNo(Control con)
        {
            SuspendLayout();
            // x = Width puts the 1×1 control just outside the client area, for example at (200,0)
            // when Width is 200. The Top|Right anchor keeps it there when the panel resizes.
            con.Location = new Point(Width, 0);
            con.Size = new Size(1, 1);
            con.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            ResumeLayout(false);
            PerformLayout();
        }
        /// <summary>
        /// 设置控件的自动
        /// </summary>
        /// <param name="con">设置</param>
        /// <param name="fun">设置TAG容器</param>
        public void SetALLCon(Control con,AllConFun fun=null)
        {
            // Returns before SuspendLayout, so a null AllCon from OnPaint leaves no unmatched
            // suspend.
            if (con == null)
            {
                return;
            }
            SuspendLayout();
            if (direction == Direction.横向)
            {
                if (con is SkyTitlePanel)
                {
                    // A nested SkyTitlePanel overlaps by one pixel so that its border lines up
                    // with this one. For example, TitleHeight 30 and Height 200 give location
                    // (0,29) and height 171.
                    con.Location = new Point(0, TitleHeight - 1);
                    con.Size = new Size(Width, Height - TitleHeight + 1);
                }
                else
                {
                    // Other controls sit 1px inside the border. For example, Width 200, Height 200
                    // and TitleHeight 30 give (1,31) and 198×168.
                    con.Location = new Point(1, TitleHeight + 1);
                    con.Size = new Size(this.Width - 2,Height- TitleHeight - 2);
                }
            }
            else
            {
                if (con is SkyTitlePanel)
                {
                    con.Location = new Point(TitleHeight - 1, 0);
                    con.Size = new Size(Width - TitleHeight + 1, this.Height);
                }
                else
                {
                    // For example, Width 200, Height 100 and TitleHeight 30 give (30,1) and
                    // 169×98.
                    con.Location = new Point(TitleHeight, 1);
                    con.Size = new Size(Width - TitleHeight - 1, this.Height - 2);
                }
            }
            // fun runs after the bounds are set but before the anchor is assigned, so any anchor
            // it sets is overwritten.
            if (fun != null)
            {
                fun(con);
            }
            con.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // Repeated calls only reposition the control; the check prevents adding it twice.
            if (!Controls.Contains(con))
            {
                Controls.Add(con);
            }
            this.ResumeLayout(false);
            PerformLayout();
        }
        /// <summary>
        /// 是否背景显示
        /// </summary>
        public bool BodyNoBackColor
        {
            get;
            set;
        }
        /// <summary>
        /// 是否自动颜色
        /// </summary>
        public bool 是否自动颜色
        {
            get;
            set;
        }
        /// <summary>
        /// 内容填充的控件
        /// </summary>
        public Control AllCon
        {
            set;
            get;
        }
        public SkyTitlePanel()
        {
            // The ResizeRedraw style invalidates the panel on resize, and the SizeChanged handler
            // also calls Refresh, which repaints at once.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SizeChanged += new EventHandler(SkyTitlePanel_SizeChanged);
        }
        void SkyTitlePanel_SizeChanged(object sender, EventArgs e)
        {
            Refresh();
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            if (Drawed == false)
            {
                if (是否自动颜色)
                {
                    // AllCon is placed first, so once it is in Controls the loop gives it the
                    // content color.
                    SetALLCon(AllCon);
                    foreach (Control A in Controls)
                    {
                        // Skips children whose Tag text equals this type-name string. All other
                        // children get the content color unless BodyNoBackColor is true.
                        if (A.Tag != null && A.Tag.ToString() == "System.Windows.Forms.Button")
                        {
                            continue;
                        }
                        if (BodyNoBackColor == false)
                        {
                            A.BackColor = ColorConTC.Color;
                        }
                    }
                }
                Drawed = true;
            }
            if (direction == Direction.横向)
            {
                Rectangle title = new Rectangle(0, 0, Width, TitleHeight);
                Rectangle content = new Rectangle(0, TitleHeight, Width, Height - TitleHeight);
                e.Graphics.FillRectangle(ColorTitleTC.Brush, title);
                e.Graphics.FillRectangle(ColorConTC.Brush, content);
                // The outlines are one pixel narrower than the fills because DrawRectangle covers
                // width+1 pixels. With Width 200 the lines span x 0 to 199, and the title's bottom
                // edge shares y = TitleHeight with the content's top edge.
                Rectangle g = new Rectangle(0, 0, Width - 1, TitleHeight);
                Rectangle i = new Rectangle(0, TitleHeight, Width - 1, Height - TitleHeight - 1);
                e.Graphics.DrawRectangle(bkColor.GetPen(), g);
                e.Graphics.DrawRectangle(bkColor.GetPen(), i);
                // Rectangle is a struct, so the offset moves only this copy used for the text, two
                // pixels down. The fills are already done.
                title.Offset(0, 2);
                Dr.DrawString(TitleText, TitleFont, TitleFontColor, title, e.Graphics, aliType, AliType.中, 0, StringFormatFlags.NoWrap);
            }
            else
            {
                //竖状
                //标题题
                Rectangle title = new Rectangle(0, 0, TitleHeight,Height);
                e.Graphics.FillRectangle(ColorTitleTC.Brush, title);
                //内容
                Rectangle content = new Rectangle(TitleHeight, 0, this.Width - TitleHeight,Height);
                e.Graphics.FillRectangle(ColorConTC.Brush, content);
                // Height-1 keeps the bottom border line inside the client area, for the same
                // reason as the horizontal outlines.
                e.Graphics.DrawRectangle(bkColor.GetPen(), new Rectangle(0, 0, TitleHeight, Height - 1));
                e.Graphics.DrawRectangle(bkColor.GetPen(), new Rectangle(TitleHeight, 0, this.Width - TitleHeight - 1, this.Height - 1));
                //绘制文字
                title.Offset(0, 2);
                Dr.DrawString(TitleText, TitleFont, TitleFontColor, title, e.Graphics, aliType, AliType.中, 0, (StringFormatFlags.DirectionVertical));
            }
            // Called after the custom drawing, so Paint event handlers draw on top of it.
            base.OnPaint(e);
        }
    }
}
