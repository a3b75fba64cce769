/*
 * Static GDI+ drawing helpers that check their input before calling Graphics. Colors come as ARGB
 * objects, and a null color or one whose a is 0 makes most methods draw nothing. Coordinates are
 * checked against the shared min and max bounds through numok or PointYZ, and anything out of
 * range is skipped without an error. Overloads that take Point, Rectangle, RectangleF or double
 * values convert them and forward to an int version, which does the checks and the drawing. The
 * static constructor sets the shared colors, the font and the bounds before any member is used.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.CompilerServices;

namespace CoreUI
{
    public static class Dr
    {
        /// <summary>
        /// Shared public instances. They can be reassigned, and a new value is seen by every
        /// caller.
        /// </summary>
        public static ARGB White;
        public static ARGB Red;
        public static ARGB Black;
        public static PELVILIAFont Song;

        /// <summary>
        /// Coordinate bounds used by numok, with strict limits, and by PointYZ, with inclusive
        /// limits. For example, numok(90000) is false but PointYZ(90000, 0) is true.
        /// </summary>
        public static double max;
        public static double min;

        /// <summary>
        /// 打开控件的双缓冲绘制
        /// </summary>
        public static void DoubleBuffering(this System.Windows.Forms.Control con)
        {
            // Control.DoubleBuffered is protected, so reflection with NonPublic | Instance is
            // needed to set it from outside the control.
            typeof(System.Windows.Forms.Control).GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(con, true, null);
        }

        /// <summary>
        /// The two tile colors that DrawAlpha alternates between.
        /// </summary>
        static ARGB alphaDark;
        static ARGB alphaLight;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static Dr()
        {
            White = new ARGB(255, 255, 255, 255);
            Red = new ARGB(Color.Red);
            Black = new ARGB(Color.Black);
            Song = new PELVILIAFont("FONT_NAME", 12);
            max = 90000d;
            min = -90000d;
            alphaDark = new ARGB(204, 204, 204);
            alphaLight = new ARGB(255, 255, 255);
        }

        /// <summary>
        /// Strict range test. Int arguments widen to double, and NaN always fails because every
        /// comparison with NaN is false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool numok(double num)
        {
            if (num > min && num < max) return true;
            return false;
        }
        /// <summary>
        /// Inclusive range test, unlike numok, so a point exactly on min or max passes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool PointYZ(Point p)
        {
            if (p.X < min || p.X > max || p.Y < min || p.Y > max)
                return false;
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RectangleF rectToRectF(Rectangle rect)
        {
            return new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
        }
        /// <summary>
        /// Each field is truncated toward zero on its own, so the right edge can move. For example,
        /// X 0.6 and Width 0.6 become X 0 and Width 0, even though the float right edge was 1.2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Rectangle rectFToRect(RectangleF rect)
        {
            return new Rectangle((int)rect.X, (int)rect.Y, (int)rect.Width, (int)rect.Height);
        }
        /// <summary>
        /// Strict test, so edge points are excluded. For the rectangle (0,0,10,10), both x=0 and
        /// x=10 return false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool RectInP(Rectangle rect, int x, int y)
        {
            if (x > rect.X &&
                x < rect.X + rect.Width &&
                y > rect.Y &&
                y < rect.Y + rect.Height)
                return true;
            return false;
        }
        /// <summary>
        /// Inclusive test, unlike the Rectangle overload. For the rectangle (0,0,10,10), both x=0
        /// and x=10 return true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool RectInP(RectangleF rect, int x, int y)
        {
            if (x >= rect.X &&
                x <= rect.X + rect.Width &&
                y >= rect.Y &&
                y <= rect.Y + rect.Height)
                return true;
            return false;
        }
        /// <summary>
        /// Builds the overlap of the two rectangles and returns true only if it has positive width
        /// and height. Rectangles that only touch do not count: for (0,0,10,10) and (10,0,5,5), x1
        /// = x2 = 10, so the result is false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool RectInRect(Rectangle mina, Rectangle minb)
        {
            int x1, x2, w, y1, y2, h;

            y1 = Math.Max(mina.Y, minb.Y);
            y2 = Math.Min(mina.Y + mina.Height, minb.Y + minb.Height);

            x1 = Math.Max(mina.X, minb.X);
            x2 = Math.Min(mina.X + mina.Width, minb.X + minb.Width);

            if (x1 >= x2 || y1 >= y2)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool PointYZ(double X, double Y)
        {
            if (X < min || X > max || Y < min || Y > max)
                return false;
            return true;
        }
        /// <summary>
        /// These forwarding overloads send all line drawing through the int versions, which do the
        /// checks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawLine(Point a, Point b, ARGB color, Graphics g)
        {
            DrawLine(a.X, a.Y, b.X, b.Y, color, g);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawLine(Point a, Point b, Pen color, Graphics g)
        {
            DrawLine(a.X, a.Y, b.X, b.Y, color, g);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawLine(int x1, int y1, int x2, int y2, ARGB color, Graphics g)
        {
            // Skips the call when the color is null, the color is fully transparent, or any
            // endpoint is outside the numok range.
            if (color != null && color.a != 0 && numok(x1) && numok(y1) && numok(x2) && numok(y2))
                g.DrawLine(color.GetPen(), x1, y1, x2, y2);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawLine(int x1, int y1, int x2, int y2, Pen color, Graphics g)
        {
            // Only the coordinates are checked here; the pen is passed to Graphics as it is.
            if (numok(x1) && numok(y1) && numok(x2) && numok(y2))
                g.DrawLine(color, x1, y1, x2, y2);
        }
        /// <summary>
        /// Draws a plus sign centred on the truncated point, with arms that reach size pixels each
        /// way. For x=10.9, y=5 and size 3, the horizontal arm runs from 7 to 13 at y 5.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawCros(double x, double y, int size, Graphics g, ARGB p)
        {
            if (numok(x) && numok(y) && numok(size) && PointYZ(x, y))
            {
                int X, Y, H;
                X = (int)x;
                Y = (int)y;
                H = size;
                g.DrawLine(p.GetPen(), X - H, Y, X + H, Y);
                g.DrawLine(p.GetPen(), X, Y - H, X, Y + H);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawEllipse(double x, double y, int size, Graphics g, ARGB bk, ARGB tc)
        {
            if (numok(x) && numok(y) && numok(size))
            {
                // Adding size/2 here and subtracting size below puts the box at x - size/2. For
                // x=100 and size 10, the box spans 95 to 105, centred on 100. Odd sizes lose half
                // a pixel to integer division.
                var X = (int)x + size / 2;
                var Y = (int)y + size / 2;
                var H = size;
                // The fill comes first so that the outline is drawn on top of it. Neither color's
                // alpha is checked here.
                if (tc != null)
                    g.FillEllipse(tc.GetBrush(), X - H, Y - H, size, size);
                if (bk != null)
                    g.DrawEllipse(bk.GetPen(), X - H, Y - H, size, size);
            }
        }
        /// <summary>
        /// Orders the pair so that n1 &lt;= n2 afterwards. Equal values are left as they are.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SawpMinToMax(ref int n1, ref int n2)
        {
            if (n1 > n2)
            {
                var bf = n1;
                n1 = n2;
                n2 = bf;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawPaintRect(PaintEventArgs e)
        {
            // Width and Height are reduced by 1 because a GDI+ rectangle outline covers Width + 1
            // pixels. The reduction keeps the frame inside the clip area.
            DrawRectangle(
                new Rectangle(e.ClipRectangle.X, e.ClipRectangle.Y, e.ClipRectangle.Width - 1, e.ClipRectangle.Height - 1),
                e.Graphics, ARGB.GetARGB());
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawRectangleBKorTC(Rectangle rect, Graphics g, ARGB bk, ARGB tc)
        {
            Rectangle rectTC = new Rectangle();
            // Rectangle is a struct, so rect is copied and the caller's rectangle is not enlarged.
            rectTC = rect;
            // The fill grows by 1 in each direction to cover the same pixels as the outline drawn
            // by DrawRectangle. The outline is then drawn over the fill.
            rectTC.Width += 1;
            rectTC.Height += 1;
            DrawRectangleFill(rectTC, g, tc);
            DrawRectangle(rect, g, bk);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawRectangle(Rectangle rect, Graphics g, ARGB p)
        {
            // Converts to corner form for the int overload.
            DrawRectangle(rect.X, rect.Y, rect.X + rect.Width, rect.Y + rect.Height, g, p);
        }
        /// <summary>
        /// False for a null color or one with alpha 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool isDraw(ARGB p) { return (((p == null) || (p.a == 0)) ? false : true); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawRectangle(double x1, double y1, double x2, double y2, Graphics g, ARGB p)
        {
            // Casting truncates each corner toward zero.
            DrawRectangle((int)x1, (int)y1, (int)x2, (int)y2, g, p);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawRectangle(int x1, int y1, int x2, int y2, Graphics g, ARGB p)
        {
            if (p == null)
                return;

            // Reordering the corners lets reversed corners still draw. For example, (10,20,2,5)
            // becomes x from 2 to 10 and y from 5 to 20, giving width 8 and height 15.
            SawpMinToMax(ref x1, ref x2);
            SawpMinToMax(ref y1, ref y2);

            if (!isDraw(p))
                return;

            if (numok(x1) && numok(y1) && numok(x2) && numok(y2))
                g.DrawRectangle(p.GetPen(), x1, y1, x2 - x1, y2 - y1);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawRectangleFill(RectangleF rect, Graphics g, ARGB p)
        {
            // The right and bottom edges are computed in float before truncation, unlike
            // rectFToRect. So X 0.6 with Width 0.6 gives x1 0 and x2 1.
            DrawRectangleFill((int)rect.X, (int)rect.Y, (int)(rect.X + rect.Width), (int)(rect.Y + rect.Height), g, p);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawRectangleFill(Rectangle rect, Graphics g, ARGB p)
        {
            DrawRectangleFill(rect.X, rect.Y, rect.X + rect.Width, rect.Y + rect.Height, g, p);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawRectangleFill(double x1, double y1, double x2, double y2, Graphics g, ARGB p)
        {
            DrawRectangleFill((int)x1, (int)y1, (int)x2, (int)y2, g, p);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawRectangleFill(int x1, int y1, int x2, int y2, Graphics g, ARGB p)
        {
            // Same null, order, alpha and range rules as DrawRectangle, but the shape is filled
            // with the brush.
            if (p == null)
                return;
            SawpMinToMax(ref x1, ref x2);
            SawpMinToMax(ref y1, ref y2);

            if (p.a == 0)
                return;

            if (numok(x1) && numok(y1) && numok(x2) && numok(y2))
                g.FillRectangle(p.GetBrush(), x1, y1, x2 - x1, y2 - y1);
        }
        /// <summary>
        /// Builds a normalized rectangle from any two corners. For example, GetRect(10,10,0,0)
        /// returns (0,0,10,10).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Rectangle GetRect(int x1, int y1, int x2, int y2)
        {
            SawpMinToMax(ref x1, ref x2);
            SawpMinToMax(ref y1, ref y2);
            return new Rectangle(x1, y1, x2 - x1, y2 - y1);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawRoundedRectangle(int x1, int y1, int x2, int y2, int radius,
            Graphics g, ARGB bkCol, ARGB FillCol)
        {
            DrawRoundedRectangle(GetRect(x1, y1, x2, y2), radius, g, bkCol, FillCol);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawRoundedRectangle(RectangleF rect, int radius,
            Graphics g, ARGB bkCol, ARGB FillCol)
        {
            // Each field is truncated toward zero, the same as in rectFToRect.
            DrawRoundedRectangle(new Rectangle((int)rect.X, (int)rect.Y, (int)rect.Width, (int)rect.Height), radius, g, bkCol, FillCol);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawRoundedRectangle(Rectangle rect, int radius, 
            Graphics g, ARGB bkCol, ARGB FillCol)
        {
            GraphicsPath gp = GetRoundedRectangle(rect, radius);

            // The fill comes before the outline so the border stays visible. Each part is skipped
            // if its color is null or fully transparent.
            if (FillCol != null && FillCol.a != 0)
                g.FillPath(FillCol.GetBrush(), gp);

            if (bkCol != null && bkCol.a != 0)
                g.DrawPath(bkCol.GetPen(), gp);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static GraphicsPath GetRoundedRectangle(Rectangle rect, int cornerRadius)
        {
            // Goes clockwise from the top-left corner. Each corner arc uses a square box of side
            // cornerRadius*2, and the four corners start at 180, 270, 0 and 90 degrees. Within one
            // figure, GraphicsPath joins each added segment to the end of the previous one.
            // CloseFigure then joins the last line back to the first arc.
            GraphicsPath path = new GraphicsPath();
            path.AddArc(rect.X, rect.Y, cornerRadius * 2, cornerRadius * 2, 180, 90);
            path.AddLine(rect.X + cornerRadius, rect.Y, rect.Right - cornerRadius * 2, rect.Y);
            path.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y, cornerRadius * 2, cornerRadius * 2, 270, 90);
            path.AddLine(rect.Right, rect.Y + cornerRadius * 2, rect.Right, rect.Y + rect.Height - cornerRadius * 2);
            path.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y + rect.Height - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 0, 90);
            path.AddLine(rect.Right - cornerRadius * 2, rect.Bottom, rect.X + cornerRadius * 2, rect.Bottom);
            path.AddArc(rect.X, rect.Bottom - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 90, 90);
            path.AddLine(rect.X, rect.Bottom - cornerRadius * 2, rect.X, rect.Y + cornerRadius * 2);
            path.CloseFigure();
            return path;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawString(string text, PELVILIAFont font, ARGB color, RectangleF rect, Graphics g, bool xCen, bool yCen)
        {
            // Empty text, a null or transparent color, a non-positive size, or a negative origin
            // all mean that nothing is drawn. If no centring is requested, StringFormat's default
            // alignment applies.
            if (color == null || color.a == 0)
                return;
            if (text == "")
                return;

            StringFormat st = new StringFormat();

            if (rect.Width <= 0)
                return;
            if (rect.Height <= 0)
                return;
            if (rect.X < 0 || rect.Y < 0)
                return;

            if (xCen)
                st.Alignment = StringAlignment.Center;
            if (yCen)
                st.LineAlignment = StringAlignment.Center;
            g.DrawString(text, font.Font, color.Brush, rect, st);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawString(string text, PELVILIAFont font, ARGB color, float x1, float y1, float x2, float y2, Graphics g, bool xCen, bool yCen)
        {
            if (color == null || color.a == 0)
                return;

            StringFormat st = new StringFormat();
            // The text box is moved 1 pixel right and down and keeps its size. No range or size
            // checks are done here.
            int ypy = 1;

            if (text == "")
                return;
            if (xCen)
                st.Alignment = StringAlignment.Center;
            if (yCen)
                st.LineAlignment = StringAlignment.Center;

            g.DrawString(text, font.Font, color.Brush,
                new RectangleF(x1 + ypy, y1 + ypy, x2 - x1, y2 - y1), st);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawString(string text, PELVILIAFont font, ARGB color, float x1, float y1, float x2, float y2, Graphics g, AliType x, AliType y)
        {
            StringFormat st = new StringFormat();
            if (text == "")
                return;
            if (color == null) return;
            if (color.a == 0) return;
            // The cast maps AliType values directly onto StringAlignment, whose values are Near 0,
            // Center 1 and Far 2.
            st.Alignment = (StringAlignment)x;
            st.LineAlignment = (StringAlignment)y;
            g.DrawString(text, font.Font, color.Brush, new RectangleF(x1, y1, x2 - x1, y2 - y1), st);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawString(string text, PELVILIAFont font, ARGB color, Rectangle rect, Graphics g, AliType x, AliType y, int ypy=0, StringFormatFlags sff = StringFormatFlags.NoWrap)
        {

            StringFormat st = new StringFormat();
            // ypy moves only the vertical position. For example, with ypy 2 the rectangle
            // (0,10,50,20) becomes (0,12,50,20).
            if (ypy != 0)
            {
                rect = new Rectangle(rect.X, rect.Y+ypy, rect.Width, rect.Height);
            }
            st.LineAlignment = (StringAlignment)y;
            st.Alignment = (StringAlignment)x;
            if (text == "")
                return;
            if (!isDraw(color))
                return;
            // The default NoWrap keeps the text on one line unless the caller passes other flags.
            st.FormatFlags = sff;
            g.DrawString(text, font.Font, color.Brush, new RectangleF(rect.X, rect.Y, rect.Width, rect.Height), st);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawString(string text, PELVILIAFont font, ARGB color, RectangleF rect, Graphics g, AliType x, AliType y)
        {
            // Same alignment mapping as the other AliType overloads, but the rectangle is used as
            // given, with no size or origin checks.
            StringFormat st = new StringFormat();
            if (color == null || color.a == 0)
                return;
            if (text == "")
                return;

            st.Alignment = (StringAlignment)x;
            st.LineAlignment = (StringAlignment)y;

            g.DrawString(text, font.Font, color.Brush, rect, st);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawImage(Graphics g, Rectangle drawRect, Bitmap img)
        {
            // Scales the whole bitmap into drawRect.
            DrawImage(g, drawRect, img, new Rectangle(0, 0, img.Width, img.Height));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawImage(Graphics g, Rectangle drawRect, Bitmap img, Rectangle imgRect)
        {
            g.DrawImage(img, drawRect, imgRect, GraphicsUnit.Pixel);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawAlpha(Graphics g, int width, int height)
        {
            // Paints a checkerboard of 8-pixel tiles from (0,0). A zero or negative size draws
            // nothing, and the last row and column can extend past width and height.
            if (!numok(width) || !numok(height))
                return;

            const int wth = 8;

            var mkColor0 = alphaDark;
            var mkColor1 = alphaLight;

            for (int y = 0, i = 1; y < height; y += wth, i++)
            {
                for (int x = 0, j = 1; x < width; x += wth, j++)
                {
                    // i and j count rows and columns from 1. Row 1, column 1 gets the light color,
                    // and the colors swap at each step in either direction. So the tile at (8,0)
                    // is dark and the tile at (0,8) is dark.
                    ARGB c = i % 2 == 1 ? mkColor0 : mkColor1;
                    if (j % 2 == 1)
                        c = i % 2 == 1 ? mkColor1 : mkColor0;
                    g.FillRectangle(c.GetBrush(), new Rectangle(x, y, wth, wth));
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetRender(Graphics g)
        {
            // This only changes how the given Graphics renders text and shapes, so call it before
            // drawing.
            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            g.SmoothingMode = SmoothingMode.AntiAlias;
        }

    }
}
