/*
 * A control that shows a Table, turns mouse-wheel steps into changes of the table's scroll
 * fraction, and repaints. conf and table must both be set before anything is drawn or scrolled.
 * The parameterless init sets conf and then builds sample data, while the overloads only replace
 * the table.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace CoreUI.TableDraw
{
    /// <summary>
    /// 表格核心绘制类
    /// </summary>
    public class TableDrw : SkyCon
    {
        public TableConfig conf;
        /// <summary>
        /// 构造表格数据
        /// </summary>
        public void CreateTestDat()
        {
            // Needs conf set first. Each row's first cell is overwritten, so conf.heade must have
            // at least one entry.
            table = new Table();
            table.header = new TabHeader();
            table.header.header = new List<Cell>();
            table.TabY = new List<TabX>();
            cellFormat eg = new cellFormat(CC.Text1, CC.Cdow1, CC.font1, AliType.中, AliType.中);
            eg.bkColor = CC.Cdow1;
            // Adds one header cell per configured column, all with the same text and format.
            conf.heade.ForEach(a =>
            {
                Cell u = new Cell(StaticHelper.转+StaticHelper.换器+"行"+StaticHelper.版, eg);
                table.header.header.Add(u);
            });
            cellFormat def = new cellFormat(CC.back, CC.Text1, CC.font1, AliType.中, AliType.中);
            // Builds 100 rows. Each cell shows its column entry's text, except the first cell,
            // which shows the row number 1 to 100.
            for (int i = 1; i <= 100; i++)
            {
                System.Collections.Generic.List<Cell> cells = new List<Cell>();
                conf.heade.ForEach(
                        a =>
                        {
                            Cell u = new Cell(a.ToString(), def);
                            cells.Add(u);
                        }//创建单元格
                       );
                cells[0].text = i.ToString();
                table.TabY.Add(new TabX(cells));
            }
        }
        public Table table;
        public void init()
        {
            conf = TableConfig.CreateTrade(StaticHelper.签股股结签期);

            CreateTestDat();
        }

        public void init(TabHeader header)
        {
            table = new Table { header = header, format = new cellFormat(CC.Text3, CC.back, CC.font1,AliType.上或左,AliType.中) };

            
        }
        /// <summary>
        /// Same as the overload above, except the caller supplies the default cell format.
        /// </summary>
        public void init(TabHeader header,cellFormat defFormat)
        {
            table = new Table { header = header, format = defFormat };
        }
        /// <summary>
        /// 实例
        /// </summary>
        public TableDrw()
        {

            // Double buffering is set here, and Table.draw also composes the frame off-screen.
            SetStyle(ControlStyles.DoubleBuffer, true);
            this.MouseWheel += (a, b) =>
                {
                    if (table == null || conf == null)
                    {
                        return;
                    }
                    int span = table.Count * conf.CellHeight - Height;
                    // Rows that fit in the view still scroll under a visible header, which hides one row
                    // (as Table.draw counts it).
                    if (span <= 0 && conf.headeIsVis)
                        span += conf.CellHeight;
                    if (span <= 0)
                    {
                        return;
                    }
                    // ssw is the scroll fraction for one row. With span 1700 and rows 20 high it
                    // is about 0.0118. Delta/120 is integer division, so a standard notch of 120
                    // moves one row, and a positive delta (wheel up) lowers move toward the top.
                    double ssw = (double)conf.CellHeight / (double)span;
                    table.move = table.move + ssw * -(b.Delta/120);
                    Invalidate();
                };
            this.MouseMove += (a, b) =>
                {
                    // Wheel events go to the focused control, so hovering gives this control
                    // focus. When it sits on a Panel, the Panel is focused first.
                    if (Parent is Panel)
                    {
                        Parent.Focus();
                        Focus();
                    }
                    else
                    {
                        Focus();
                    }
                };

        }


        protected override void OnPaint(PaintEventArgs e)
        {

            if (table == null)
            {
                return;
            }
            draw(e.Graphics);
            // Draws a one-pixel border over the finished table.
            Dr.DrawRectangle(new Rectangle(0, 0, Width - 1, Height - 1), e.Graphics, CC.back);
        }

        private void draw(Graphics a)
        {
            table.draw(a, conf, this);
        }



    }
}
