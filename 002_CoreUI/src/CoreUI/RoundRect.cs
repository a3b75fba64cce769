/*
 * Draws and fills rounded-corner rectangles on a GDI+ Graphics by cutting each corner with a
 * straight diagonal `round` pixels long, which gives an eight-sided shape. The integer-coordinate
 * overloads do the work: each clamps the radius, builds the same eight corner points, then either
 * strokes them as eight lines or fills them as one polygon. The Rectangle overloads only map
 * rectangle edges to those coordinates, with a default radius of 2. No state is kept between
 * calls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace CoreUI
{
    /// <summary>
    /// 矩形画图
    /// </summary>
    public class RoundRect
    {
        /// <summary>
        /// Upper limit for the corner cut; larger requested values are clamped down to 3, and
        /// negative ones are raised to 0.
        /// </summary>
        protected const int MaxRoundRadius = 3;
        /// <summary>
        /// When both width and height are below this, the radius becomes 1, even if the caller
        /// asked for 0 or 3.
        /// </summary>
        protected const int MinBorderLength = 20;

         [MethodImpl(MethodImplOptions.NoInlining)]  public RoundRect()
        {
        }

        /// <summary>
        /// Right and bottom are treated as inclusive, so those edges sit one pixel out at nRight +
        /// 1 and nBottom + 1. For example, with 0,0,30,30 and round 2, the top edge runs from (2,0)
        /// to (29,0) and the right edge at x = 31 runs from y = 2 to 28.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]  public static void DrawRoundRect(Graphics currentGraphicObject, Color lineColor, int nLeft, int nTop, int nRight, int nBottom, int round)
        {
            if (round > MaxRoundRadius)
            {
                round = MaxRoundRadius;
            }
            else if (round < 0)
            {
                round = 0;
            }

            if (Math.Abs(nRight - nLeft) < MinBorderLength && Math.Abs(nBottom - nTop) < MinBorderLength)
            {
                round = 1;
            }

            Point point1 = new Point(nLeft + round, nTop); //上边起始坐标
            Point point2 = new Point(nRight - round + 1, nTop); //上边结束坐标
            Point point3 = new Point(nLeft, nTop + round); //左边起始坐标
            Point point4 = new Point(nRight + 1, nTop + round); //右边起始坐标
            Point point5 = new Point(nLeft, nBottom - round); //左边结束坐标
            Point point6 = new Point(nRight + 1, nBottom - round); //右边结束坐标
            Point point7 = new Point(nLeft + round, nBottom + 1); //下边起始坐标
            Point point8 = new Point(nRight - round, nBottom + 1); //下边结束坐标

            // The four straight sides are drawn first: top, bottom, left, then right.
            currentGraphicObject.DrawLine(new Pen(lineColor), point1.X, point1.Y, point2.X, point2.Y);
            currentGraphicObject.DrawLine(new Pen(lineColor), point7.X, point7.Y, point8.X, point8.Y);
            currentGraphicObject.DrawLine(new Pen(lineColor), point3.X, point3.Y, point5.X, point5.Y);
            currentGraphicObject.DrawLine(new Pen(lineColor), point4.X, point4.Y, point6.X, point6.Y);
            //四个角
            currentGraphicObject.DrawLine(new Pen(lineColor), point1.X, point1.Y, point3.X, point3.Y);
            currentGraphicObject.DrawLine(new Pen(lineColor), point2.X, point2.Y, point4.X, point4.Y);
            currentGraphicObject.DrawLine(new Pen(lineColor), point5.X, point5.Y, point7.X, point7.Y);
            currentGraphicObject.DrawLine(new Pen(lineColor), point6.X, point6.Y, point8.X, point8.Y);
        }

       [MethodImpl(MethodImplOptions.NoInlining)]  public static void DrawRoundRect(Graphics currentGraphicObject, Color lineColor, Rectangle rect, int round)
        {
            // Rectangle.Right and Bottom are X + Width and Y + Height, so the outline reaches one
            // pixel past them after the +1 above.
            DrawRoundRect(currentGraphicObject, lineColor, rect.Left, rect.Top, rect.Right, rect.Bottom, round);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]  public static void DrawRoundRect(Graphics currentGraphicObject, Color lineColor, Rectangle rect)
        {
            // The fixed radius is 2, which is still lowered to 1 for rectangles under 20 pixels on
            // both sides.
            DrawRoundRect(currentGraphicObject, lineColor, rect.Left, rect.Top, rect.Right, rect.Bottom, 2);
        }

        /// <summary>
        /// Applies the same clamping and the same eight points as DrawRoundRect, so a fill and an
        /// outline made with equal arguments share their corner geometry.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]  public static void FillRoundRect(Graphics currentGraphicObject, Color fillColor, int nLeft, int nTop, int nRight, int nBottom, int round)
        {
            if (round > MaxRoundRadius)
            {
                round = MaxRoundRadius;
            }
            else if (round < 0)
            {
                round = 0;
            }

            if (Math.Abs(nRight - nLeft) < MinBorderLength && Math.Abs(nBottom - nTop) < MinBorderLength)
            {
                round = 1;
            }

            Point point1 = new Point(nLeft + round, nTop); //上边起始坐标
            Point point2 = new Point(nRight - round + 1, nTop); //上边结束坐标
            Point point3 = new Point(nLeft, nTop + round); //左边起始坐标
            Point point4 = new Point(nRight + 1, nTop + round); //右边起始坐标
            Point point5 = new Point(nLeft, nBottom - round); //左边结束坐标
            Point point6 = new Point(nRight + 1, nBottom - round); //右边结束坐标
            Point point7 = new Point(nLeft + round, nBottom + 1); //下边起始坐标
            Point point8 = new Point(nRight - round, nBottom + 1); //下边结束坐标

            // The points are listed in order around the shape: down the left side, across the
            // bottom, up the right side, and back along the top.
            currentGraphicObject.FillPolygon(new SolidBrush(fillColor), new[] { point1, point3, point5, point7, point8, point6, point4, point2 });
        }


        [MethodImpl(MethodImplOptions.NoInlining)]  public static void FillRoundRect(Graphics currentGraphicObject, Color lineColor, Rectangle rect, int indentSize, int round)
        {
            // The indent shrinks the rectangle on every side. For example, rect (0,0,40,20) with
            // indent 2 gives left 2, top 2, right 39 and bottom 19.
            FillRoundRect(currentGraphicObject, lineColor, rect.Left + indentSize, rect.Top + indentSize, rect.Right - indentSize + 1, rect.Bottom - indentSize + 1, round);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]  public static void FillRoundRect(Graphics currentGraphicObject, Color lineColor, Rectangle rect)
        {
            // Passing an indent of 0 with radius 2 fills the whole rectangle.
            FillRoundRect(currentGraphicObject, lineColor, rect, 0, 2);
        }
    }
}
