// Stand-in for SourceGrid 4 (a WinForms grid control, not served here): a small working grid with the members
// 009's TableBrow and ColorConfig and 004's DatView call. It paints each cell through its view's colours (header views
// raised), keeps its fixed rows and columns in place while the rest scrolls, selects a cell, row or column, hands
// presses and entries to the cells' CustomEvents, and edits a cell's text in a box over it (double-click, F2 or a
// typed character starts; Enter or leaving keeps, Esc drops). EnableSort is kept but a header press does not sort.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SourceGrid.Cells;

namespace SourceGrid
{
    public enum GridSelectionMode { Cell, Row, Column }

    public enum CellOptimizeMode { Both, ForRows, ForColumns }

    public struct Position
    {
        public static readonly Position Empty = new Position(-1, -1);

        public Position(int row, int column)
        {
            Row = row;
            Column = column;
        }

        public int Row { get; }
        public int Column { get; }
    }

    public struct CellContext
    {
        public CellContext(Grid grid, Position position, ICell cell)
        {
            Grid = grid;
            Position = position;
            Cell = cell;
        }

        public Grid Grid { get; }
        public Position Position { get; }
        public ICell Cell { get; }
    }

    public class CellContextEventArgs : EventArgs
    {
        public CellContextEventArgs(CellContext context)
        {
            CellContext = context;
        }

        public CellContext CellContext { get; }
    }

    public delegate void CellContextEventHandler(object sender, CellContextEventArgs e);

    public class ColumnInfo
    {
        public int Width { get; set; } = 50;
    }

    // a Panel, not a UserControl: Mono's UserControl hands its focus on to its last active child, the hidden edit box
    public class Grid : Panel
    {
        ICell[,] cells = new ICell[0, 0];
        readonly List<int> heights = new List<int>();
        readonly HScrollBar hScroll = new HScrollBar { Dock = DockStyle.Bottom, Visible = false, SmallChange = 20 };
        readonly VScrollBar vScroll = new VScrollBar { Dock = DockStyle.Right, Visible = false, SmallChange = 20 };
        readonly System.Windows.Forms.TextBox editBox = new System.Windows.Forms.TextBox { Visible = false, BorderStyle = BorderStyle.None };
        Position focus = Position.Empty, hover = Position.Empty, editing = Position.Empty;

        public Grid()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            hScroll.ValueChanged += (s, e) => Invalidate();
            vScroll.ValueChanged += (s, e) => Invalidate();
            editBox.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape) { EndEdit(e.KeyCode == Keys.Enter); Focus(); e.Handled = true; }
            };
            editBox.Leave += (s, e) => EndEdit(true);
            Controls.AddRange(new Control[] { hScroll, vScroll, editBox });
        }

        public int RowsCount => cells.GetLength(0);
        public int ColumnsCount => cells.GetLength(1);
        public int FixedRows { get; set; }
        public int FixedColumns { get; set; }
        public GridSelectionMode SelectionMode { get; set; }
        public CellOptimizeMode OptimizeMode { get; set; }
        public bool EnableSort { get; set; }
        public string ToolTipText { get; set; } = "";
        public List<ColumnInfo> Columns { get; } = new List<ColumnInfo>();

        public ICell this[int row, int column]
        {
            get { return cells[row, column]; }
            set { cells[row, column] = value; Invalidate(); }
        }

        /// <summary> New row and column counts; the cells inside both the old and the new size stay </summary>
        public void Redim(int rows, int columns)
        {
            EndEdit(false);
            ICell[,] old = cells;
            cells = new ICell[rows, columns];
            for (int r = 0; r < Math.Min(rows, old.GetLength(0)); r++)
                for (int c = 0; c < Math.Min(columns, old.GetLength(1)); c++)
                    cells[r, c] = old[r, c];
            while (Columns.Count > columns) Columns.RemoveAt(Columns.Count - 1);
            while (Columns.Count < columns) Columns.Add(new ColumnInfo());
            while (heights.Count > rows) heights.RemoveAt(heights.Count - 1);
            while (heights.Count < rows) heights.Add(20);
            focus = hover = Position.Empty;
            RecalcCustomScrollBars();
        }

        /// <summary> Each column as wide as its widest text, each row as high as the font </summary>
        public void AutoSizeCells()
        {
            for (int c = 0; c < ColumnsCount; c++)
            {
                int w = 0;
                for (int r = 0; r < RowsCount; r++)
                    if (cells[r, c] != null) w = Math.Max(w, TextRenderer.MeasureText(cells[r, c].ToString(), Font).Width);
                Columns[c].Width = w + 8;
            }
            for (int r = 0; r < RowsCount; r++) heights[r] = Font.Height + 6;
            RecalcCustomScrollBars();
        }

        /// <summary> Shows the scroll bars the cells need and repaints </summary>
        public void RecalcCustomScrollBars()
        {
            int[] xs = XEdges, ys = Edges(heights);
            int w = xs[ColumnsCount], h = ys[RowsCount], fw = xs[Math.Min(FixedColumns, ColumnsCount)], fh = ys[Math.Min(FixedRows, RowsCount)];
            bool v = h > ClientSize.Height, hz = w > ClientSize.Width - (v ? vScroll.Width : 0);
            v = h > ClientSize.Height - (hz ? hScroll.Height : 0);
            Fit(vScroll, v, h - fh, ClientSize.Height - (hz ? hScroll.Height : 0) - fh);
            Fit(hScroll, hz, w - fw, ClientSize.Width - (v ? vScroll.Width : 0) - fw);
            Invalidate();
        }

        static void Fit(ScrollBar bar, bool shown, int total, int page)
        {
            bar.Visible = shown;
            bar.Maximum = Math.Max(0, total);
            bar.LargeChange = Math.Max(1, page);
            bar.Value = shown ? Math.Min(bar.Value, Math.Max(0, total - bar.LargeChange + 1)) : 0;
        }

        // the edges of the columns (rows) before scrolling: edge i is where column (row) i starts
        static int[] Edges(IList<int> sizes)
        {
            int[] edges = new int[sizes.Count + 1];
            for (int i = 0; i < sizes.Count; i++) edges[i + 1] = edges[i] + sizes[i];
            return edges;
        }

        int[] XEdges => Edges(Columns.Select(c => c.Width).ToList());

        Rectangle CellRect(int[] xs, int[] ys, int r, int c)
        {
            return new Rectangle(xs[c] - (c >= FixedColumns ? hScroll.Value : 0), ys[r] - (r >= FixedRows ? vScroll.Value : 0), xs[c + 1] - xs[c], ys[r + 1] - ys[r]);
        }

        /// <summary> Where a cell is drawn, in the grid's client coordinates </summary>
        public Rectangle PositionToRectangle(Position p)
        {
            return CellRect(XEdges, Edges(heights), p.Row, p.Column);
        }

        // the column (row) at v: past the fixed ones the scrolled one
        static int Find(int[] edges, int fixedCount, int scrolled, int v)
        {
            if (v >= edges[Math.Min(fixedCount, edges.Length - 1)]) v += scrolled;
            for (int i = 0; i + 1 < edges.Length; i++)
                if (v >= edges[i] && v < edges[i + 1]) return i;
            return -1;
        }

        Position PointToPosition(Point pt)
        {
            int r = Find(Edges(heights), FixedRows, vScroll.Value, pt.Y), c = Find(XEdges, FixedColumns, hScroll.Value, pt.X);
            return r < 0 || c < 0 ? Position.Empty : new Position(r, c);
        }

        ICell At(Position p)
        {
            return p.Row < 0 || p.Row >= RowsCount || p.Column < 0 || p.Column >= ColumnsCount ? null : cells[p.Row, p.Column];
        }

        bool Selected(int r, int c)
        {
            // a fixed cell only when it was pressed itself
            if (r < FixedRows || c < FixedColumns || SelectionMode == GridSelectionMode.Cell)
                return focus.Row == r && focus.Column == c;
            return SelectionMode == GridSelectionMode.Row ? focus.Row == r : focus.Column == c;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            int[] xs = XEdges, ys = Edges(heights);
            // the scrolling cells first, then the fixed columns, the fixed rows, their corner; rows out of sight are passed over
            for (int pass = 0; pass < 4; pass++)
                for (int r = 0; r < RowsCount; r++)
                {
                    int top = ys[r] - (r >= FixedRows ? vScroll.Value : 0);
                    if (top + ys[r + 1] - ys[r] < 0 || top > ClientSize.Height) continue;
                    for (int c = 0; c < ColumnsCount; c++)
                        if ((r < FixedRows ? 2 : 0) + (c < FixedColumns ? 1 : 0) == pass && cells[r, c] != null)
                            DrawCell(e.Graphics, cells[r, c], CellRect(xs, ys, r, c), Selected(r, c));
                }
            base.OnPaint(e);
        }

        void DrawCell(Graphics g, ICell cell, Rectangle rect, bool selected)
        {
            Cells.Views.Cell view = cell.View ?? Cells.Views.Cell.Default;
            bool header = view is Cells.Views.ColumnHeader;
            using (SolidBrush back = new SolidBrush(view.BackColor))
                g.FillRectangle(back, rect);
            if (selected)
                using (SolidBrush sel = new SolidBrush(Color.FromArgb(60, SystemColors.Highlight)))
                    g.FillRectangle(sel, rect);
            if (header)
                ControlPaint.DrawBorder3D(g, rect, Border3DStyle.RaisedInner);
            else
                g.DrawRectangle(Pens.LightGray, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis
                | (header ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left);
            TextRenderer.DrawText(g, cell.ToString(), Font, Rectangle.Inflate(rect, -2, 0), view.ForeColor, flags);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            RecalcCustomScrollBars();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (vScroll.Visible)
                vScroll.Value = Math.Max(0, Math.Min(vScroll.Maximum - vScroll.LargeChange + 1, vScroll.Value - e.Delta / 120 * heights.FirstOrDefault() * 3));
            base.OnMouseWheel(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            Position p = PointToPosition(e.Location);
            if (!p.Equals(hover))
            {
                hover = p;
                ICell cell = At(p);
                if (cell != null)
                    foreach (var controller in cell.Controller.list) controller.OnMouseEnter(new CellContext(this, p, cell));
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            hover = Position.Empty;
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            EndEdit(true);
            Focus();
            Position p = PointToPosition(e.Location);
            ICell cell = At(p);
            if (cell != null)
            {
                focus = p;
                Invalidate();
                foreach (var controller in cell.Controller.list) controller.OnMouseDown(new CellContext(this, p, cell), e);
            }
            base.OnMouseDown(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            BeginEdit(null);
            base.OnDoubleClick(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2) BeginEdit(null);
            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar)) BeginEdit(e.KeyChar.ToString());
            base.OnKeyPress(e);
        }

        /// <summary> Opens the focused cell's editor, holding its text or the typed character </summary>
        void BeginEdit(string text)
        {
            ICell cell = At(focus);
            if (cell == null || cell.Editor == null) return;
            editing = focus;
            editBox.Font = Font;
            editBox.Bounds = Rectangle.Inflate(PositionToRectangle(focus), -1, -1);
            editBox.Text = text ?? cell.ToString();
            editBox.Visible = true;
            editBox.Focus();
            editBox.SelectionStart = editBox.Text.Length;
        }

        void EndEdit(bool keep)
        {
            if (editing.Row < 0) return;
            Position p = editing;
            editing = Position.Empty;
            editBox.Visible = false;
            ICell cell = At(p);
            if (keep && cell != null) cell.Editor.Apply(new CellContext(this, p, cell), editBox.Text);
            Invalidate();
        }
    }
}
