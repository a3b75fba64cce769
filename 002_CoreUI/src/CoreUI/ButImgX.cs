/*
 * An image button that composes its picture over the matching slice of a shared background bitmap
 * in a reusable offscreen buffer, then copies the result to the screen in one draw. init must run
 * before the first paint, because it supplies the image and background and sizes the control to
 * the image. A press followed by a release on this control raises OnClick.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CoreUI
{
	public partial class ButImgX : SkyCon
	{
		private Img DImg = new Img();

		private AlphaBitmap g = new AlphaBitmap();

		private AlphaBitmap BackImg = null;
		
		private ToolTip tip = new ToolTip();

		public int BK = 0;

		public int TC = 0;

		public String HelpText
		{
			get
			{
				return tip.GetToolTip(this);
			}
			set
			{
				tip.SetToolTip(this, value);
			}
		}

		public void init(Img img, bool isAlpha, AlphaBitmap backImg, String helpText = "")
		{
			DImg = img;
			this.BackImg = backImg;

			tip.AutoPopDelay = 3000;
			tip.InitialDelay = 500;
			tip.ReshowDelay = 500;
			tip.ShowAlways = true;

			HelpText = helpText;

			if (isAlpha)
			{
				img.SetImgAlpha();
			}

			Size = new System.Drawing.Size(img.img.Width, img.img.Height);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			Dr.SetRender(g);

			if (CoreSYS.OSEnvironment.IsInDesignMode())
			{
				SX.DrawMode(g, Name, this);
			}
			else
			{
				g.Clear(System.Drawing.Color.White);
				// The buffer is reallocated only when the control's size differs from the
				// buffer's, so repeated paints at one size reuse the same bitmap.
				this.g.UpImg(Width, Height);

				if (BackImg != null)
				{
					// The source rectangle is the control's own Location. For example, a 24x24
					// button at (40,10) copies the background region from (40,10) to (64,34), so
					// the button shows what lies behind it.
					Dr.DrawImage(this.g.g, new Rectangle(0, 0, Width, Height), BackImg.img, new Rectangle(Location.X, this.Location.Y, Width, Height));
				}

				if (this.MouseInCon)
				{
					// BK and TC are each passed as the first argument of the two ARGB colours of
					// the hover outline.
					Dr.DrawRoundedRectangle(new Rectangle(0, 0, Width - 1, this.Height - 1), 3, this.g.g, new ARGB(BK, 0, 0, 0), new ARGB(TC, 255, 255, 255));
					if (isMouseLeftDown)
					{
						Dr.DrawImage(this.g.g, new Rectangle(0, 0, Width, this.Height), DImg.img);
					}
				}

				Dr.DrawImage(this.g.g, new Rectangle(0, 0, Width, Height), DImg.img);

				g.DrawImage(this.g.img, 0, 0);
			}
		}
		
		private bool isDown = false;

		public event OnClickHan OnClick;

		protected override void OnMouseDown(MouseEventArgs e)
		{
			isDown = true;
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// isDown makes a release count as a click only after a press was received here.
			if (isDown)
			{
				if (OnClick != null)
				{
					OnClick();
				}
				this.isDown = false;
			}

			base.OnMouseUp(e);
		}
	}

	public class AlphaBitmap
	{
		public Bitmap img;
		public Graphics g;

		public AlphaBitmap()
		{
			img = new Bitmap(16, 16);
			g = Graphics.FromImage(img);
		}

		/// <summary>
		/// The old Graphics is bound to the old bitmap, so both are disposed and recreated
		/// together.
		/// </summary>
		public void UpImg(int width, int height)
		{
			if (img != null)
			{
				if ((img.Width != width) || (img.Height != height))
				{
					img.Dispose();
					g.Dispose();

					img = new Bitmap(width, height);
					g = Graphics.FromImage(img);
				}
			}
			else
			{
				img = new Bitmap(width, height);
				g = Graphics.FromImage(img);
			}
		}
	}
}
