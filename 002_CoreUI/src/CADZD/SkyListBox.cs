/*
 * A list box that paints its own rows: each row gets its background, a one-pixel outline in
 * LineColor, its text centred vertically, then the focus rectangle. OnMeasureItem gives every row
 * the height ItemsHeight.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CoreUI;

namespace CADZD
{
    public class SkyListBox : ListBox
    {
        public ARGB LineColor;

        public int ItemsHeight;

        public SkyListBox()
        {
            LineColor = new ARGB(200, 200, 200);
            ItemsHeight = 20;
            SetStyle(ControlStyles.OptimizedDoubleBuffer
                     | ControlStyles.UserPaint
                     | ControlStyles.ResizeRedraw
                     | ControlStyles.AllPaintingInWmPaint, true);
            BorderStyle = BorderStyle.FixedSingle;
            // Variable owner-draw mode makes the control ask OnMeasureItem for each item's height.
            DrawMode = DrawMode.OwnerDrawVariable;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            e.Graphics.DrawRectangle(LineColor.GetPen(), e.Bounds);
            // With a 20-pixel row and a 13-pixel font, integer division gives (20-13)/2+1 = 4
            // pixels down.
            RectangleF rectangleF =
                new RectangleF(e.Bounds.X, e.Bounds.Y + (e.Bounds.Height - e.Font.Height)/ 2 + 1, e.Bounds.Width, e.Font.Height);
            // Index can be -1, for instance when the list is empty, so text is drawn only for a
            // real item.
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                e.Graphics.DrawString(Items[e.Index].ToString(), e.Font, new SolidBrush(e.ForeColor), rectangleF);
            }
            e.DrawFocusRectangle();
        }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            e.ItemHeight = ItemsHeight;
        }
    }
}
