/*
 * Draws a 24-pixel help icon onto whatever control becomes its parent and turns a click on that
 * area into a help message. Once parented outside design mode, the control hides itself and hooks
 * the parent's mouse and paint events. Those handlers hit-test the last pointer position against
 * this control's bounds and redraw only the icon's rectangle. Releasing over the icon passes
 * HelpText to SteepShowhd on HelpCon, or on the button itself when HelpCon is unset.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CoreSYS;
using CoreSYS.IO;


namespace CoreUI.Cons.baseCon
{
    public class HelpButtion : Control
    {
        /// <summary>
        /// Parent whose events are hooked; whenever the parent changes, the old one is unhooked
        /// before this field is replaced.
        /// </summary>
        public Control parCon = null;
        /// <summary>
        /// Set by a press inside the icon and cleared by a release inside it; while set, dRect
        /// shifts the icon one pixel so it looks pressed.
        /// </summary>
        Boolean lockHelp = false;

        public HelpButtion()
        {
            init();
        }

        private void parCon_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Uses the position from the last MouseMove, not this event's coordinates.
            if (isIn())
                lockHelp = true;

            parCon.Invalidate(this.dRect());
        }
        private void parCon_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (!isIn())
                return;

            lockHelp = false;

            ShowHelp(this.HelpText);

            parCon.Invalidate(this.dRect());
        }
        /// <summary>
        /// Pointer position in the parent's client coordinates, written only by MouseMove and read
        /// by isIn.
        /// </summary>
        private int curX = 0;
        private int curY = 0;
        private void parCon_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            curX = e.X;
            curY = e.Y;

            Boolean isinNow = isIn();
            // Cursor and redraw change only when the pointer crosses the icon's edge, not on every
            // move.
            if (isinNow == isin)
                return;

            if (!isinNow)
                parCon.Cursor = Cursors.Default;
            else
                parCon.Cursor = Cursors.Hand;

            isin = isinNow;
            parCon.Invalidate(this.dRect());
        }
        public Rectangle dRect()
        {
            // With Location (10, 20) this yields (10, 20, 24, 24), or (11, 21, 24, 24) while
            // pressed.
            Rectangle rect = new Rectangle(this.Location.X, this.Location.Y, 24, 24);

            if (lockHelp)
                rect = new Rectangle(Location.X+1, Location.Y+1, 24, 24);

            return rect;

        }
        private void parCon_Paint(object sender, PaintEventArgs e)
        {
            Boolean isin = this.isIn();
            Bitmap normal = Properties.Resources._help();
            if (isin)
                normal = Properties.Resources._help_hover();

            Rectangle rect = this.dRect();
            e.Graphics.DrawImage(normal, rect.X, rect.Y);
        }

        #region ...


        private Boolean isIn()
        {
            Point p = this.Location;
            return Dr.RectInP(new Rectangle(p.X, this.Location.Y, this.Width, this.Height),
                        curX , curY);

        }
        private String _helpText = "";
        /// <summary>
        /// 单击帮助图标后显示的提示文本
        /// </summary>
        [Description("单击帮助按钮后显示的提示文本")]
        public String HelpText
        {
            get { return _helpText; }
            set { _helpText = value; }
        }
        private Control _hlepCon = null;
        /// <summary>
        /// 显示插入文本的控件
        /// </summary>
        [Description("提示文本显示在那个控件中间")]
        public Control HelpCon
        {
            get { return _hlepCon; }
            set { _hlepCon = value; }
        }
        public void ShowHelp(String text="")
        {
            // An empty argument falls back to HelpText, so the default call and an explicit empty
            // string behave the same.
            if (text == "")
                text = this.HelpText;

            if (this.HelpCon == null)
            {
                this.SteepShowhd(text);
                return;
            }
            this.HelpCon.SteepShowhd(text);
        }
        private Boolean isin = false;
        private void init()
        {
            this.Size = new Size(24, 24);
            this.ParentChanged += parCon_hadled;
            this.BackgroundImage = Properties.Resources._help();
        }
        private void parCon_hadled(object sender,EventArgs e)
        {
            // Unhooking the previous parent first keeps handlers from being attached twice or left
            // on an old parent.
            if (parCon != null)
                unregController();

            if (this.Parent == null)
            {
                parCon = null;
            }
            else
            {
                parCon = (Control)this.Parent;
                regController();
            }

            // With no parent, or in the designer, the control stays visible so it can be placed;
            // at runtime only the icon painted on the parent shows.
            if (parCon == null || OSEnvironment.IsInDesignMode())
            {
                this.Visible = true;
                return;
            }

            this.Visible = false;
        }
        private void regController()
        {
            parCon.MouseUp += parCon_MouseUp;
            parCon.MouseDown += parCon_MouseDown;
            parCon.MouseMove += parCon_MouseMove;
            parCon.Paint += parCon_Paint;
        }
        private void unregController()
        {
            parCon.MouseUp -= parCon_MouseUp;
            parCon.Paint -= parCon_Paint;
            parCon.MouseMove -= parCon_MouseMove;
            parCon.MouseDown -= parCon_MouseDown;
        }
        #endregion

    }
}
