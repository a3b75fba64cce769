/*
 * Describes a title bar: its height in the normal and maximized states, its background, its font
 * and a text offset. Draw lays out a bar rectangle inset 2 px, or flush when maximized, and fills
 * it with the background colour. It then draws two separator lines below the bar, using frame
 * colours passed in by the caller. The background image is drawn after the lines and may cover
 * them. The form's caption is drawn last.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace CoreUI
{
	
	[Serializable]
	public class TileStylt
	{
		public int TileHeight_;

		public int TileMaxHeight_;

		public BackStylt TileBack;
		 
		public int TileTextX;
		
		public int TileTextY;
		
		public FontStylt TileFont; 

		public TileStylt()
		{
			TileBack = new BackStylt();
			TileFont = new FontStylt();
		}
		public TileStylt(int TileHeight, int TileMaxHeight, BackStylt TileBack, int TileTextX, int TileTextY, FontStylt TileFont)
		{
			TileHeight_ = TileHeight;
			TileMaxHeight_ = TileMaxHeight;
			this.TileBack = TileBack;
			this.TileTextX = TileTextX;
			this.TileTextY = TileTextY;
			this.TileFont = TileFont;
		}
		/// <summary>
		/// Maximized forms use TileMaxHeight_; all other window states use TileHeight_.
		/// </summary>
		public int GetTileHeight(Form form )
		{
			if (form.WindowState == FormWindowState.Maximized)
			{
				return TileMaxHeight_;
			}
			return TileHeight_;
		}
		
		public void Draw(Graphics GS,Form form, ARGB FrameColor3, ARGB FrameColor4, bool isDrawTileText)
		{
			int height = GetTileHeight(form);
			int top = 2;
			int left = 2;
			int heightTrim = 0;
			if (form.WindowState == FormWindowState.Maximized)
			{
				left = 0;
				top = 0;
				heightTrim = -2;
			}

			// Not maximized: inset 2 px, height+2 tall. Maximized: starts at 0 and is height+2
			// tall because heightTrim is -2.
			Rectangle tileRect = new Rectangle (left,top, form.Width-left*2, top+height-heightTrim);
			TileBack.DrawBackColor(GS, tileRect, null, default(Rectangle));

			// The separator sits just below the bar: with height 24 and a normal form, the bar
			// covers y 2..27 and the lines land at y 28 and 29.
			int lineY = top + height + 2;
			// For a 300-px-wide normal form, the first line runs from x 2 to 297 and the second
			// from x 3 to 296.
			GS.DrawLine(FrameColor3.GetPen(), new Point(left, lineY), new Point(form.Width - left * 2 + 1, lineY));
			lineY++;

			int lineOffset = 1;
			if (form.WindowState == FormWindowState.Maximized)
			{
				lineOffset = 0;
			}
			GS.DrawLine(FrameColor4.GetPen(), new Point(left + lineOffset, lineY), new Point(form.Width - left * 2, lineY));

			TileBack.DrawBackImg(GS, tileRect, null, default(Rectangle));

			// A caption that is an empty string is skipped; the text x is fixed at 4, and only the
			// y offset comes from TileTextY.
			if (form.Text != "") 
			{
				if(isDrawTileText)
				TileFont.Draw(GS, 4, TileTextY, form.Text);
			}
		}
		
	}
}
