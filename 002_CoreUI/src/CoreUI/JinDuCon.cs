/*
 * Progress bar that, after the normal painting, draws its Text centred over the bar through a
 * device context for the whole window obtained from user32. The text colour depends on whether
 * Value has reached half of Maximum. TextColor and TextFont store their value and call Invalidate,
 * so the new value is used on the next paint. The text is centred using the size measured with
 * textFont, but it is drawn with the font field's Font.
 */
using CoreUI;
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;

namespace CoreUI
{
    /// <summary>
    /// 进度条控件
    /// </summary>
    public class JinDuCon : ProgressBar
    {
        public PELVILIAFont font = new PELVILIAFont(Core.SYS.Constant.SourceHanSans, 10);
        /// <summary>
        /// Brush colour used while Value is below half of Maximum; color2 is used from the halfway
        /// point on.
        /// </summary>
        public ARGB color = new ARGB(0, 0, 0);
        public ARGB color2 = new ARGB(255, 255, 255);
        Color textcolor = Color.FromArgb(0, 0, 0);//文本颜色
        Font textFont = new Font(Core.SYS.Constant.SourceHanSans, 9F);//文本字体

        /// <summary>
        /// Returns a DC that covers the whole window, including the non-client area; each DC
        /// obtained in WndProc is released with ReleaseDC once drawing ends.
        /// </summary>
        [DllImport("user32.dll ", EntryPoint = "GetWindowDC")]
        private static extern IntPtr GetWindowDC(IntPtr hwnd);

        [DllImport("user32.dll ", EntryPoint = "ReleaseDC")]
        private static extern int ReleaseDC(IntPtr hwnd, IntPtr hdc);
        public JinDuCon()
        {
            // With both styles set, the control paints only in WM_PAINT, through a buffer, which
            // reduces flicker.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }
        /// <summary>
        /// 获取或者设置进度条上面文字颜色
        /// </summary>
        public Color TextColor
        {
            get
            {
                return this.textcolor;
            }
            set
            {
                this.textcolor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 获取或者设置进度条上面文字字体
        /// </summary>
        public Font TextFont
        {
            get
            {
                return this.textFont;
            }
            set
            {
                this.textFont = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 自绘进度条文字
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // The base handler runs first, so the bar is fully painted before the text is drawn
            // over it.
            base.WndProc(ref m);
            // 15 is WM_PAINT; the text is also drawn after message 307.
            if ((m.Msg == 15) || (m.Msg == 307))
            {
                IntPtr hdc = GetWindowDC(m.HWnd);
                if (hdc == IntPtr.Zero)
                {
                    return;
                }
                using (Graphics mygraphics = Graphics.FromHdc(hdc))
                {
                    SolidBrush TextBrush = new SolidBrush(textcolor);

                    //////////////写文字
                    SizeF fontSize = mygraphics.MeasureString(this.Text, textFont);
                    float X;
                    //文字水平位置 
                    X = (Width - fontSize.Width) / 2;
                    float Y;
                    //文字垂直位置
                    Y = (Height - fontSize.Height) / 2;
                    //绘制
                    if (this.Value < Maximum / 2)
                    {
                        mygraphics.DrawString(Text, font.Font, color.GetBrush(), X, (Y));
                    }
                    else
                    {
                        mygraphics.DrawString((string)this.Text, (Font)this.font.Font, this.color2.GetBrush(), X, Y);
                    }
                }

                // The DC is released only after the Graphics wrapping it has been disposed.
                m.Result = IntPtr.Zero;
                ReleaseDC(m.HWnd, hdc);
            }
        }
    }
}
