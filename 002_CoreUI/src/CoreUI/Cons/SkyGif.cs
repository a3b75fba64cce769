/*
 * Shows an animated GIF by creating an AnimateImage from gifImage on the first play call. Each
 * frame change sets that frame as the control's background and refreshes it. Stopping and
 * resetting go through the same AnimateImage.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using CoreSYS;

namespace CoreUI.Cons
{
	public class SkyGif : SkyCon
	{
        [DllImport("user32",EntryPoint="SendMessage")]
        private static extern int SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);

        public static void BeginPaint(Control con)
        {
            SendMessage(con.Handle, 11, 0, IntPtr.Zero);
        }

        public static void EndPaint(Control con)
        {
           SendMessage(con.Handle, 11, 1, IntPtr.Zero);
           con.Refresh();
        }
        /// <summary>
        /// GIF动态图
        /// </summary>
        public AnimateImage gif = null;

        private Image gifImg = null;
        public Image gifImage
        {
            get {
                return gifImg;
            }
            set {
                gifImg = value;
            }
        }
        public SkyGif() { }

		public void play()
		{
            // The AnimateImage is built only once, so assigning gifImage after the first play does
            // not change what is animated.
            if (gif == null)
            {
                gif = new AnimateImage(gifImage);
                gif.OnFrameChanged += new AnimateImage.OnFrameChangedFunction(gif_OnFrameChanged);
            }
            // Clearing isEnd lets a replay after an earlier end loop frames again instead of
            // holding the last one.
            gif.isEnd = false;
			gif.Play();    //开始播放
		}

		private void gif_OnFrameChanged(Image im, int iIndex)
		{
            this.BackgroundImage = im;
            this.Refresh();
		}

        /// <summary>
        /// 结束gif
        /// </summary>
        public void end()
        {
            // Requires an earlier play call, because gif is only created there.
            gif.Stop();
            gif.Reset();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
            if (OSEnvironment.IsInDesignMode())
			{
				SX.DrawMode(e.Graphics, this.Name, this);
			}
		}
	}
}
