/*
 * Panel that, while IsDrawBK is set, draws a one-pixel border in ColorBK, gray 180 by default. The
 * color is stored as channel values and rebuilt on read, and each size change forces a repaint so
 * the border tracks the edges.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace CoreUI
{
    public class SkyPanel : Panel
    {

        ARGB ColorBKARGB;
        public SkyPanel()
            :base()
        {
            IsDrawBK = true;
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SizeChanged += new EventHandler(SkyPanel_SizeChanged);
            ColorBK = Color.FromArgb(180, 180, 180);
        }

        void SkyPanel_SizeChanged(object sender, EventArgs e)
        {
            base.Refresh();
        }


        public Color ColorBK
        {
            get { return Color.FromArgb(ColorBKARGB.a, ColorBKARGB.r, ColorBKARGB.g, ColorBKARGB.b); }
            set { ColorBKARGB = new ARGB(value); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (IsDrawBK)
            {
                if (this.Height == 0)
                {
                    // With no height there is no rectangle to outline, so only a top line is
                    // drawn.
                    e.Graphics.DrawLine((Pen)ColorBKARGB.GetPen(), 0, 0, this.Width, 0);
                    return;
                }
                // The outline reaches one pixel past its width and height, so a 100x50 panel uses
                // 99x49 and its border sits at columns 0 and 99 and rows 0 and 49.
                e.Graphics.DrawRectangle((Pen)ColorBKARGB.GetPen(), new Rectangle(0, 0, this.Width - 1, this.Height - 1));
                return;
            }
        }

        public bool IsDrawBK;
    }
}
