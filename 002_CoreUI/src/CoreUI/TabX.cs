/*
 * A tab control that draws nothing of its own at run time. After Init gives it a TabXStyle, its
 * first paint outside the designer passes the current style's bitmap to SX.CreateControlRegion.
 * IsFocus switches between the normal and selected styles and repaints.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using CoreSYS;

namespace CoreUI {

    public class TabX
        : Control
    {   
        private TabXStyle TabStyleOnly;
        private HighPanelStyle private_style;
        private bool mFocus = false;

        /// <summary>
        /// Acts only on a real change, and setting it before Init dereferences a null TabStyleOnly.
        /// </summary>
        public bool IsFocus { get { return mFocus; } set { if (mFocus == value) return; else
                {   this.mFocus = value; if (mFocus){this.private_style = TabStyleOnly.TabStyleSel;} else { this.private_style = TabStyleOnly.TabStyle; }   this.Refresh(); } } }
        public ClickType ClickType;
        private Boolean IsInit = false;

        public TabX()
            : base()
        {
            // Selectable lets the tab take focus, and the other three route all painting through
            // OnPaint with double buffering.
            this.SetStyle(ControlStyles.Selectable, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        public void Init(TabXStyle TabXStyle)
        {
            this.TabStyleOnly = TabXStyle;
            this.private_style = TabXStyle.TabStyle;
            // The height follows the normal style even when the tab is later selected.
            this.Height = TabXStyle.TabStyle.GetHeight();
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            if (OSEnvironment.IsInDesignMode())
            {
                SX.DrawMode(e.Graphics, this.Name, this);
                return;
            }
            if (this.TabStyleOnly == null) return;
            if (this.ClickType == ClickType.BoxC) return;
            // The region is built only once, so later style swaps through IsFocus do not rebuild
            // it.
            if (this.IsInit) return;

            if (this.private_style.GetBitMap() == null) return;
            SX.CreateControlRegion(this, this.private_style.GetBitMap());
            this.IsInit = true;
        }

        protected override void OnResize(EventArgs e)
        {
            this.Invalidate();
        }
    }

    public class MousePoint
    {
        public int x = 0;
        public int y = 0;
        public MousePoint(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
