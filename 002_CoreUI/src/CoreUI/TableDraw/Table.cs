/*
 * Draws a scrollable grid of rows into an off-screen bitmap the size of the owning control, then
 * copies the bitmap to the target graphics in one call. Table holds the rows (TabX, each a list of
 * Cell), a header and a scroll position move, kept as a fraction from 0 to 1 of the scrollable
 * height. Table.draw takes the column rectangles from the header, shifts them down one row height
 * at a time, and hands them to each visible row. Rows are painted first and the header and scroll
 * bar last, so those two stay on top of the rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
namespace CoreUI.TableDraw
{
    /// <summary>
    /// 表格核心类
    /// </summary>
    public class Table
    {
        /// <summary>
        /// Backing value for move, clamped by the setter.
        /// </summary>
        private double _move;
        /// <summary>
        /// 偏移量，指内容
        /// </summary>
        public double move
        {
            get { return _move; }
            // Out-of-range values are pinned rather than rejected, so repeated wheel steps past
            // either end stay at 0 or 1.
            set 
            {
                if (value < 0)
                {
                    _move = 0;
                    return;
                }
                if (value > 1)
                {
                    _move = 1;
                    return;
                }
                _move = value;
            }
        }
        /// <summary>
        /// 值列表
        /// </summary>
        public List<TabX> TabY = new List<TabX>();
        public int Count
        {
            get
            {
                return TabY.Count;
            }
        }

        /// <summary>
        /// 返回整列信息
        /// </summary>
        public TabX this[int y]
        {
            // Any row index outside 0 to Count-1 gives null.
            get
            {
                if (y >= TabY.Count || y < 0)
                {
                    return null;
                }
                return TabY[y];
            }
        }


        /// <summary>
        /// 取出单元格
        /// </summary>
        public Cell this[int x, int y]
        {
            // Gives null when y is at or past Count or when x is at or past that row's cell count.
            get
            {
                if (y >= TabY.Count)
                {
                    return null;
                }
                TabX tab = TabY[y];
                if (tab.cells.Count <= x)
                {
                    return null;
                }
                return tab.cells[x];
            }
        }
        /// <summary>
        /// 表头
        /// </summary>
        public TabHeader header;
        public cellFormat format;
        /// <summary>
        /// 是否滚动
        /// </summary>
        public bool IsScrollBar = false;
        /// <summary>
        /// Row height, line colour and the scroll bar come from conf, and the bitmap size comes
        /// from td.
        /// </summary>
        public void draw(System.Drawing.Graphics gc, TableConfig conf, TableDrw td)
        {
            using (Bitmap bit = new System.Drawing.Bitmap(td.Width, td.Height))
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bit))
            {
                List<Rectangle> rects = header.GetRect(conf, td);
                if (Count > 0)
                {
                    // The scroll range is the full row height minus the view height, plus one row
                    // when the header is visible. For example, 100 rows of 20 in a 300-high view
                    // with a header give 2000-300+20 = 1720.
                    double scrollRange = Count * conf.CellHeight - td.Height;

                    if (td.conf.headeIsVis)
                    {
                        scrollRange += conf.CellHeight;
                    }
                    // Splits the scrolled distance into whole rows (off) and a leftover pixel part
                    // (count2). With move 0.25 and the range above, 430 gives off = 21 and count2
                    // = (int)(20 * 0.5) = 10.
                    double _count = scrollRange * move;
                    int off = (int)(_count / conf.CellHeight);
                    int count2 = (int)(conf.CellHeight*(_count / conf.CellHeight - off));

                    // Moves the column rectangles down by one row height less the leftover. With
                    // count2 = 10 they move 10 pixels.
                    move2(rects, 0, conf.CellHeight - count2);
                    int ch = off;
                    // off is negative when all rows fit in the view, and drawing then starts at
                    // row 0.
                    while (ch < 0)
                    {
                        ch++;
                    }
                    while (ch < Count)
                    {
                        this[ch].draw(g, rects);
                        Rectangle rect2 = rects[0];
                        // Draws a separator along the bottom edge of the row just painted, from
                        // the first column's left edge to the last column's right edge.
                        Dr.DrawLine(
                            rect2.X,
                            rects[0].Y + rects[0].Height - 1,
                            rects[rects.Count - 1].Right,
                            rects[0].Y + rects[0].Height - 1,
                            conf.lineColor,
                            g);
                        move2(rects, 0, conf.CellHeight);
                        Rectangle middleRect = rects[0];
                        // Stops once the next row would start below the view, so only visible rows
                        // are painted.
                        if (middleRect.Y >= td.Height)
                        {
                            break;
                        }
                        ch++;
                    }
                }
                header.draw(g, conf, td);
                conf.bar.draw(g, conf, td);
                gc.DrawImage(bit, 0, 0);
            }
        }
        /// <summary>
        /// Rectangle is a value type, so each entry has to be replaced with a moved copy.
        /// </summary>
        private void move2(List<Rectangle> rects, int a, int b)
        {
            for (int i = 0; i < rects.Count; i++)
            {
                rects[i] = new Rectangle(rects[i].X + a, rects[i].Y + b, rects[i].Width, rects[i].Height);
            }
        }

    }
    /// <summary>
    /// 一行信息
    /// </summary>
    public class TabX
    {
        /// <summary>
        /// One row. Its cells are matched to the header's column rectangles by index.
        /// </summary>
        public List<Cell> cells = new List<Cell>();

        /// <summary>
        /// Uses the given list itself as the row's cells and gives each row a new Guid.
        /// </summary>
        public TabX(List<Cell> cells)
        {
            this.cells = cells;
            guid = Guid.NewGuid();
        }

        public Cell this[int a]
        {
            get
            {
                if (a >= cells.Count) return null;
                return cells[a];
            }
        }

        /// <summary>
        /// Pairs cell i with rectangle i. Columns without a cell stay blank, and cells beyond the
        /// last rectangle are not drawn.
        /// </summary>
        public void draw(Graphics g, List<Rectangle> rects)
        {
            for (int i = 0; i < rects.Count; i++)
            {
                if (cells != null && i < cells.Count)
                {
                    cells[i].draw(g, rects[i]);
                }
            }
        }
        /// <summary>
        /// 标识
        /// </summary>
        public Guid guid;
        /// <summary>
        /// 当前行是否为节点
        /// </summary>
        public bool isNode;
        /// <summary>
        /// 节点是否展开
        /// </summary>
        public bool isExp;
    }
}
