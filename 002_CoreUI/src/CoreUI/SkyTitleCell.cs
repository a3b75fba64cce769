/*
 * Hosts a DataGridView in a titled panel, styles it dark, builds text cells and columns, and keeps
 * each column's width across sessions in a SkyTitleCellConfig read by the control's Name. init
 * runs in a fixed order: it unhooks width saving, clears the grid, applies the base style, lets a
 * subclass add columns in initFun, restores saved widths, and then hooks ColumnWidthChanged so
 * later resizes are saved. Unless isOnSelect is true, any selection is cleared at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace CoreUI
{
    public class SkyTitleCell : SkyTitlePanel
    {
        /// <summary>
        /// -1代表无限制 格子是12 需要填13行
        /// </summary>
        public int maxCol;

        public SkyGrid grid;

        /// <summary>
        /// 配置
        /// </summary>
        public SkyTitleCellConfig config;

        /// <summary>
        /// 是否可以进行选中 默认为false
        /// </summary>
        public bool isOnSelect = false;

        /// <summary>
        /// 列宽变化事件是否已注册
        /// </summary>
        private bool isRegSaved;

        /// <summary>
        /// 移除最大列数之后的行
        /// </summary>
        public void RemoveMaxCol()
        {
            // Nothing is removed unless the row count is more than twice maxCol (and never when
            // maxCol is -1, unlimited).
            if (maxCol != -1 && grid.Rows.Count > maxCol * 2)
            {
                // Integer division keeps maxCol / 2 rows; with maxCol 12 and 30 rows, 30 - 6 = 24
                // rows are removed and 6 remain.
                int count = grid.Rows.Count - (maxCol / 2);
                for (int index = 0; index < count; index++)
                {
                    // Rows are removed from the end, so the first rows are kept.
                    grid.Rows.RemoveAt(grid.Rows.Count - 1);
                }
            }
        }

        /// <summary>
        /// 获取一个区域格子
        /// </summary>
        public static DataGridViewTextBoxCell GetCell(
            string text,
            Color fontColor,
            Color backColor,
            DataGridViewContentAlignment alignment = DataGridViewContentAlignment.MiddleLeft,
            object tag = null)
        {
            // Colors and alignment go on the cell's own Style, which overrides the grid's defaults
            // for this cell only.
            DataGridViewTextBoxCell item = new DataGridViewTextBoxCell();

            item.Style.ForeColor = fontColor;
            item.Style.Alignment = alignment;
            item.Style.BackColor = backColor;

            if (tag != null)
                item.Tag = tag;

            item.Value = text;

            return item;
        }

        /// <summary>
        /// 获取一个区域格子
        /// </summary>
        public static DataGridViewTextBoxCell GetCell(
            string text,
            CellColor color,
            DataGridViewContentAlignment alignment = DataGridViewContentAlignment.MiddleLeft,
            object tag = null)
        {
            // Same as the overload above, but both colors come from one CellColor.
            DataGridViewTextBoxCell item = new DataGridViewTextBoxCell();

            item.Style.ForeColor = color.fontColor;
            item.Style.Alignment = alignment;
            item.Style.BackColor = color.backColor;

            if (tag != null)
                item.Tag = tag;

            item.Value = text;

            return item;
        }

        /// <summary>
        /// 取的一个列
        /// </summary>
        public static DataGridViewTextBoxColumn Create列(string title, int width, DataGridViewContentAlignment alignment = DataGridViewContentAlignment.MiddleLeft)
        {
            // A column that can't be sorted keeps the row order the code inserted; the alignment
            // and the gray-on-black colors apply to the header cell only, not to the body cells.
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();

            column.HeaderText = title;
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            column.Width = width;
            column.HeaderCell.Style.ForeColor = Color.FromArgb(100, 100, 100);
            column.HeaderCell.Style.Alignment = alignment;
            column.HeaderCell.Style.BackColor = Color.FromArgb(0, 0, 0);

            return column;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public static void InitBase(DataGridView grid)
        {
            // Using the same value for R, G and B gives dark gray grid lines (35, 35, 35).
            int color = 35;

            grid.BackgroundColor = Color.FromArgb(0, 0, 0);
            // Header borders are removed except the right one, which leaves a single divider
            // between columns.
            grid.AdvancedColumnHeadersBorderStyle.All = DataGridViewAdvancedCellBorderStyle.None;
            grid.AdvancedColumnHeadersBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.Single;
            grid.AdvancedCellBorderStyle.All = DataGridViewAdvancedCellBorderStyle.None;
            grid.AllowUserToAddRows = false;
            grid.RowHeadersVisible = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.GridColor = Color.FromArgb(color, color, color);
            grid.AllowUserToResizeRows = false;
            // Columns are dropped here so that initFun can add fresh ones on every init.
            grid.Columns.Clear();
        }

        /// <summary>
        /// 清除
        /// </summary>
        public static void Clear(DataGridView grid)
        {
            grid.Rows.Clear();
            grid.Columns.Clear();
        }

        public void Clear()
        {
            Clear(grid);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void init()
        {
            // Unhooking comes first: otherwise the first width restored in UpConfigDat would fire
            // the handler, which would overwrite the saved list with current widths before the
            // later columns are restored.
            CanRegSave();

            //清空
            Clear();

            InitBase(grid);
            // Runs after InitBase and before UpConfigDat, so the subclass's columns exist when
            // saved widths are applied.
            initFun();

            //读取配置
            UpConfigDat();

            //////事件注册
            grid.SelectionChanged += new EventHandler(grid_SelectionChanged);
        }

        /// <summary>
        /// 选中事件
        /// </summary>
        private void grid_SelectionChanged(object sender, EventArgs e)
        {
            if (!isOnSelect)
            {
                grid.ClearSelection();
            }
        }

        /// <summary>
        /// 子类重写
        /// </summary>
        public virtual void initFun() { }

        /// <summary>
        /// 更改改变宽度的时候触发的东西
        /// </summary>
        private void grid_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // The config is loaded lazily, keyed by the control's Name.
            if (config == null)
                config = (SkyTitleCellConfig)SkyTitleCellConfig.Read(this.Name);

            // The list is replaced as a whole, so entry i always holds the width of column i.
            config.cellWidths = new List<int>();

            for (int index = 0; index < grid.Columns.Count; index++)
            {
                config.cellWidths.Add(grid.Columns[index].Width);
            }

            config.RowHeadersWidth = grid.RowHeadersWidth;
            config.Save();
        }

        /// <summary>
        /// 更新配置数据
        /// </summary>
        public void UpConfigDat()
        {
            if (config == null)
                config = (SkyTitleCellConfig)SkyTitleCellConfig.Read(this.Name);

            // With no saved list, an empty one is stored and the columns keep the widths that
            // initFun gave them.
            if (config.cellWidths == null)
            {
                config.cellWidths = new List<int>();
                config.Save();
            }
            else
            {
                for (int index = 0; index < grid.Columns.Count; index++)
                {
                    // If fewer widths are saved than there are columns, the rest keep their own
                    // widths; with 5 columns and 3 saved, only columns 0–2 change. Extra saved
                    // entries are ignored.
                    if (index >= config.cellWidths.Count)
                        break;

                    grid.Columns[index].Width = config.cellWidths[index];
                }

                // A stored 0 means no row-header width was saved, so the current width stays.
                if (config.RowHeadersWidth != 0)
                    grid.RowHeadersWidth = config.RowHeadersWidth;
            }

            // Hooking only after the restore keeps the restore itself from triggering saves.
            regSave();
        }

        public void regSave()
        {
            grid.ColumnWidthChanged += new DataGridViewColumnEventHandler(grid_ColumnWidthChanged);
            // The flag lets CanRegSave unhook only when the handler is attached.
            isRegSaved = true;
        }

        public void CanRegSave()
        {
            if (isRegSaved)
            {
                // A new delegate instance can remove the handler, because delegates compare equal
                // when they have the same target and method.
                grid.ColumnWidthChanged -= new DataGridViewColumnEventHandler(grid_ColumnWidthChanged);
                isRegSaved = false;
            }
        }
    }
}
