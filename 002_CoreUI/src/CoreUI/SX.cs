/*
 * Static helpers for WinForms drawing: shaping a control or borderless form to a bitmap's
 * non-transparent pixels, filling rounded rectangles, loading image files as bitmaps, setting text
 * rendering, drawing a centered label and hit-testing a point against a bitmap's pixels.
 * CreateControlRegion resizes the control to the bitmap, then builds its Region from GetRegions,
 * which scans each row into one-pixel-high rectangles. FillRoundRectangle gets its outline from
 * GetRoundRectPath. The class keeps no state between calls.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Drawing.Imaging;


namespace CoreUI
{
    /// <summary>
    /// 窗口特效(设置不规则窗体)
    /// </summary>
    public class SX
    {
        /// <summary>
        /// 根据图片控件的透明度进行不规则窗体
        /// </summary>
        /// <param name="control"></param>
        /// <param name="bitmap"></param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]public static void CreateControlRegion(System.Windows.Forms.Control control, System.Drawing.Bitmap bitmap)
        {
            if (control == null || bitmap == null)
            {
                return;
            }
            // The control takes the bitmap's size before the region is set, so that bitmap pixel
            // coordinates map directly onto control coordinates.
            control.Width = bitmap.Width;
            control.Height = bitmap.Height;
            if (control is System.Windows.Forms.Form)
            {
                Form form = (Form)control;
                form.Width = control.Width;
                form.Height = control.Height;
                // Removing the border puts the background image at the window's origin, where the
                // region's pixel coordinates start.
                form.FormBorderStyle = FormBorderStyle.None;
                form.BackgroundImage = bitmap;
                GraphicsPath p = CoreUI.SX.GetRegions(bitmap);
                form.Region = new System.Drawing.Region(p);
            }
            else
            {
                GraphicsPath graphicsPath = SX.GetRegions(bitmap);
                control.Region = new System.Drawing.Region(graphicsPath);
            }
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]private static System.Drawing.Drawing2D.GraphicsPath GetRegions(System.Drawing.Bitmap bp)
        {
            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
            // Only pixels exactly equal to ARGB (0,0,0,0) are excluded. A pixel with alpha 0 but a
            // nonzero color still becomes part of the region.
            System.Drawing.Color quote = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            int xx = 0, x = 0, y = 0, r = 0;
            for (y = 0; y < bp.Height; y++)
            {
                for (x = 0; x < bp.Width; x++)
                {
                    if (bp.GetPixel(x, y) == quote)
                    {
                        continue;
                    }
                    xx = x;
                    r = xx;
                    // Extends the run until the first excluded pixel or the row end. For example,
                    // if pixels 2 through 5 are kept and pixel 6 is excluded, the run adds the
                    // rectangle (2, y, 4, 1) and r ends at 6.
                    while (r < bp.Width && bp.GetPixel(r, y) != quote)
                    {
                        ++r;
                    }
                    gp.AddRectangle(new Rectangle(xx, y, r - xx, 1));
                    // r is an excluded pixel or the width, so the for loop's increment can step
                    // past it without losing a kept pixel.
                    x = r;
                }
            }
            return gp;
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]public static void FillRoundRectangle(Graphics g, Rectangle rectangle, Color backColor,int r)
        {
            // Shrinking by one keeps the right and bottom edges on the last pixel inside the
            // original rectangle rather than one past it.
            rectangle = new Rectangle(rectangle.X, rectangle.Y, rectangle.Width - 1, rectangle.Height - 1);
            Brush brush = new SolidBrush(backColor);
            g.FillPath(brush, CoreUI.SX.GetRoundRectPath(rectangle, r));
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]private static GraphicsPath GetRoundRectPath(Rectangle a, int b)
        {
            // b is the corner radius and c the arc diameter. The path runs clockwise from the top
            // edge: top line, top-right arc starting at 270°, right line, then the bottom-right,
            // bottom, bottom-left, left and top-left segments.
            int c = 2 * b;
            System.Drawing.Drawing2D.GraphicsPath d = new System.Drawing.Drawing2D.GraphicsPath();
            d.AddLine(new Point(a.X + b, a.Y), new Point(a.Right - b, a.Y));
            d.AddArc(new Rectangle(a.Right - c, a.Y, c, c), 270, 90);
            d.AddLine(new Point(a.Right, a.Y + b), new Point(a.Right, a.Bottom - b));
            d.AddArc(new Rectangle(a.Right - c, a.Bottom - c, c, c), 0, 90);
            d.AddLine(new Point(a.Right - b, a.Bottom), new Point(a.X + b, a.Bottom));
            d.AddArc(new Rectangle(a.X, a.Bottom - c, c, c), 90, 90);
            d.AddLine(new Point(a.X, a.Bottom - b), new Point(a.X, a.Y + b));
            d.AddArc(new Rectangle(a.X, a.Y, c, c), 180, 90);
            return d;
        }

        /// <summary>
        /// 将图片转换为Bitmap类型
        /// </summary>
        /// <param name="imgUrl"></param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]public static Bitmap openImg(string imgUrl)
        {
            // Backslashes become the platform separator. A null path stays null, File.Exists
            // returns false for it, and the method returns null.
            imgUrl = imgUrl?.Replace('\\', Path.DirectorySeparatorChar);
            if (File.Exists(imgUrl))
            {
                try
                {
                    Image img = System.Drawing.Image.FromFile(imgUrl);
                    // Returns a Bitmap built from the decoded image. Any load error is caught and
                    // gives null, the same result as a missing file.
                    return new Bitmap(img);
                }
                catch (Exception e)
                {
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// 文字抗锯齿处理
        /// </summary>
        /// <param name="GS"></param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]public static void SetTextRender(Graphics GS)
        {
            GS.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
        }
        /// <summary>
        /// 绘制模式
        /// </summary>
        /// <param name="g"></param>
        /// <param name="name">模式名字</param>
        /// <param name="con">COnTROL</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]public static void DrawMode(Graphics g, string name, Control con)
        {
            // Draws black text on a white background, centered on the control's size. For example,
            // a 100×30 control and a 40×12 text give the origin (30, 9).
            g.Clear(System.Drawing.Color.FromArgb(255, 255, 255));
            ARGB argb = new ARGB(0, 0, 0);
            PELVILIAFont font = new PELVILIAFont("FONT_NAME", 9);
            System.Drawing.SizeF size = g.MeasureString(name, font.GetFont());
            float x = con.Width * 0.5f - size.Width * 0.5f;
            float y = con.Height * 0.5f - size.Height * 0.5f;
            g.DrawString(name, font.GetFont(), argb.GetBrush(), new System.Drawing.PointF(x, y));
        }



        /// <summary>
        /// 图片命中测试(关键函数,支持半透明图片处理)
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="bit_"></param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]public static bool isInImg(int X, int Y, System.Drawing.Bitmap bit_,ClickType isClickType)
        {
            // A null bitmap or a point outside its bounds always counts as a miss.
            if (bit_ == null)
            {
                return false;
            }
            if (X < 0 || Y < 0)
            {
                return false;
            }
            if (X >= bit_.Width || Y >= bit_.Height)
            {
                return false;
            }
            System.Drawing.Color c = bit_.GetPixel(X, Y);
            // PixeON hits only fully opaque pixels. UNPixel hits any pixel except fully
            // transparent black, so (A=0, R=10) hits. Any other ClickType hits every in-bounds
            // pixel.
            if (isClickType == ClickType.PixeON)
            {
                return c.A == 255;
            }
            if (isClickType != ClickType.UNPixel)
            {
                return true;
            }
            if (c.A != 0)
            {
                return true;
            }
            return c.R != 0 || c.G != 0 || c.B != 0;
        }

    }
}
