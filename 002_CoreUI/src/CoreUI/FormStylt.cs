/*
 * Paints a form's background and, when the form is not maximized, a four-ring border with small
 * corner touch-ups. It also reports how thick that border is for the current window state. Both
 * Draw overloads first fill the whole form with BackStylt, then return early if the form is
 * maximized. Otherwise they draw four nested one-pixel rectangles in FrameColor1 to FrameColor4,
 * from the outside in. The overloads differ only in how corner pixels are set: on the Graphics
 * through short lines, or on a Bitmap pixel by pixel.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System;

namespace CoreUI
{
	[Serializable]
	public class FormStylt
	{
		public BackStylt BackStylt = new BackStylt();
		
		public  ARGB FrameColor1= new ARGB(-8355712);
		public  ARGB FrameColor2 =new ARGB( 1879048192);
		public  ARGB FrameColor3 =new ARGB( -8355712);
		public  ARGB FrameColor4 =new ARGB( -6250336);

		public FormStylt()
		{
		}

		public FormStylt(BackStylt Back, ARGB color, ARGB GripColor, ARGB LineColor, ARGB shadowColor)
		{
			BackStylt = Back;
			FrameColor1 = color;
			FrameColor2 = GripColor;
			FrameColor3 = LineColor;
			FrameColor4 = shadowColor;
		}

		/// <summary>
		/// Normal forms report 4, which matches the four rings Draw paints; a maximized form
		/// reports 2 here but 0 for width, though Draw paints no rings in that state.
		/// </summary>
		public int GetFarameHeight(Form form)
		{
			if (form.WindowState == FormWindowState.Maximized)
			{
				return 2;
			}
			return 4;
		}
		
		public int GetFarameWidth(Form form)
		{
			if (form.WindowState == FormWindowState.Maximized)
			{
				return 0;
			}
			return 4;
		}

		public void Draw(Graphics GS, Form form)
		{
			BackStylt.Draw(GS, new Rectangle (0,0,form.Width,form.Height));
			if (form.WindowState == FormWindowState.Maximized)
			{
				return;
			}
			int width = form.Width;
			int height = form.Height;

			// Each ring is inset one more pixel and shrunk by 2; for a 200-px-wide form, ring one
			// spans x 0..199 and ring four spans x 3..196.
			GS.DrawRectangle(FrameColor1.GetPen(),new Rectangle(0, 0, width - 1, height - 1));
			GS.DrawRectangle(FrameColor2.GetPen(),new Rectangle(1, 1, width - 3, height - 3));
			GS.DrawRectangle(FrameColor3.GetPen(),new Rectangle(2, 2, width - 5, height - 5));
			GS.DrawRectangle(FrameColor4.GetPen(),new Rectangle(3, 3, width - 7, height - 7));

			// Corner touch-ups: at each corner the pixels just inside the outer ring get
			// FrameColor1, and the two top corners also get one FrameColor2 pixel.
			GS.DrawLine(FrameColor1.GetPen(),2, 1, 2, 2);
			DrawDot(2, 1, FrameColor1, GS);

			DrawDot(1, 2, FrameColor1, GS);
			DrawDot(2, 2, FrameColor2, GS);
			DrawDot(width - 3, 1, FrameColor1, GS);

			DrawDot(width - 2, 2, FrameColor1, GS);
			DrawDot(width - 3, 2, FrameColor2, GS);

			DrawDot(width - 2, height - 3, FrameColor1, GS);
			DrawDot(width - 3, height - 2, FrameColor1, GS);

			DrawDot(1, height - 3, FrameColor1, GS);
			DrawDot(2, height - 2, FrameColor1, GS);
		}

		public void Draw(Graphics GS, Bitmap bitmap, Form form) 
		{
			BackStylt.Draw(GS, new Rectangle (0,0,form.Width,form.Height));
			if (form.WindowState == FormWindowState.Maximized)
			{
				return;
			}
			int width = form.Width;
			int height = form.Height;

			GS.DrawRectangle(FrameColor1.GetPen(), new Rectangle(0, 0, width - 1, height - 1));
			GS.DrawRectangle(FrameColor2.GetPen(), new Rectangle(1, 1, width - 3, height - 3));
			GS.DrawRectangle(FrameColor3.GetPen(),new Rectangle(2, 2, width - 5, height - 5));
			GS.DrawRectangle(FrameColor4.GetPen(),new Rectangle(3, 3, width - 7, height - 7));

			// SetPixel writes single exact pixels, and it throws if a point lies outside the
			// bitmap, so the bitmap must be at least form.Width-1 by form.Height-1.
			bitmap.SetPixel(2, 1, FrameColor1.GetColor());
			bitmap.SetPixel(1, 2, FrameColor1.GetColor());
			bitmap.SetPixel(2, 2, FrameColor2.GetColor());
			bitmap.SetPixel(width - 3, 1, FrameColor1.GetColor());
			bitmap.SetPixel(width - 2, 2, FrameColor1.GetColor());
			bitmap.SetPixel(width - 3, 2, FrameColor2.GetColor());
			bitmap.SetPixel(width - 2, height - 3, FrameColor1.GetColor());
			bitmap.SetPixel(width - 3, height - 2, FrameColor1.GetColor());
			bitmap.SetPixel(1, height - 3, FrameColor1.GetColor());
			bitmap.SetPixel(2, height - 2, FrameColor1.GetColor());
		}

		/// <summary>
		/// Draws a short diagonal from (x,y) to (x+1,y+1) with the colour's pen, so one call can
		/// touch more than one pixel.
		/// </summary>
		private void DrawDot(int x, int y, ARGB color, Graphics graphics)
		{
			graphics.DrawLine(color.GetPen(),x, y, x + 1, y + 1);
		}
	}
}
