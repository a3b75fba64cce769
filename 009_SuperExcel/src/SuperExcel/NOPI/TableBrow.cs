/*
 * Shows a DataTable in a SourceGrid grid: row 0 holds column headers, column 0 holds row numbers,
 * and grid cell (r, c) maps to table cell (r-1, c-1). Each column header's Tag can hold a check
 * script; the UpCheck methods run it over that column's cells through CoreSYS.TextYZ.YZ and record
 * the result in each cell's ColorConfig Tag. The Find and Set methods write the same ColorConfig
 * objects, and UpView then repaints from them. The mouse handlers store the clicked header and its
 * Position in selHeader and poi. The context menu handler later reads them to open the script
 * dialog and recheck that column.
 */
using System;
using System.Collections.Generic;
using SourceGrid;
using CoreSYS;
using System.Drawing;
using System.Windows.Forms;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;


namespace SuperExcel.NOPI
{
    public class TableBrow : UserControl
    {
        public TableBrow()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The table passed to init; tb_Validated writes edited cell values back into it.
        /// </summary>
        private System.Data.DataTable tab;
        /// <summary>
        /// Called last in tb_Validated, after the edit is stored and every column has been
        /// rechecked.
        /// </summary>
        public EditOkFun editFun;
        public delegate void LoadTabEvent();
        public delegate void EditOkFun();
        public delegate void HeadClick(SourceGrid.Cells.Header header);
        public delegate void HeadClick2(SourceGrid.Cells.ColumnHeader header);
        /// <summary>
        /// Set on right-click of a column header and passed to CheckGZForm by the context menu
        /// handler.
        /// </summary>
        public SourceGrid.Cells.ColumnHeader selHeader;
        /// <summary>
        /// Position of the header last entered or pressed; the menu handler rechecks the column
        /// poi.Column, so it must be set by a right-click first.
        /// </summary>
        public Position poi;
        /// <summary>
        /// While true, hovering shows no tooltip and right-click opens no menu; left clicks still
        /// raise the events.
        /// </summary>
        public bool 禁用检查=true;

        /// <summary>
        /// Raised with the clicked column header on a left mouse press.
        /// </summary>
        public event HeadClick2 EventHeadTop;

        /// <summary>
        /// Raised with the clicked row header on a left mouse press.
        /// </summary>
        public event HeadClick EventHeadClick;

        /// <summary>
        /// 载入数据表
        /// </summary>
        /// <param name="tab"></param>
        public void init(System.Data.DataTable tab)
        {
            this.tab = tab;
            // The null table is still stored, but the grid is left as it was.
            if (tab == null) return;
            grid.BorderStyle = BorderStyle.FixedSingle;
            // Shrinking to 0x0 first drops every cell of an earlier table before the new size is
            // built.
            grid.Redim(0, 0);
            // One extra row and column for the headers; a 3x2 table gives a 4x3 grid.
            grid.Redim(tab.Rows.Count+1, tab.Columns.Count+1);//定义几行几列            
            grid.FixedRows = 1;
            grid.FixedColumns = 1;
            grid.SelectionMode = GridSelectionMode.Column;

            grid.Font = new System.Drawing.Font("宋体", 9);

            // A single controller is shared by all column headers; it carries the tooltip and menu
            // handlers.
            var te = new CustomEvents();
            te.MouseDown += new MouseEventHandler(te_MouseDown);
            te.MouseEnter += new EventHandler(te_MouseEnter);
            grid[0, 0] = new SourceGrid.Cells.ColumnHeader("行");
            int i, j;
            
            for (i = 0; i < tab.Columns.Count; i++)
            {
                grid[0, i + 1] = new SourceGrid.Cells.ColumnHeader(tab.Columns[i].ColumnName);
                grid[0, i + 1].Controller.AddController(te);
            }
            // One editor instance serves every data cell, so its Validated handler fires for an
            // edit in any cell.
            SourceGrid.Cells.Editors.TextBox tb = new SourceGrid.Cells.Editors.TextBox(typeof(string));//编辑框控件
            tb.Validated += new SourceGrid.CellContextEventHandler(tb_Validated);//验证
            var te2 = new CustomEvents();
            te2.MouseDown += new MouseEventHandler(te2_MouseDown);
            for (j = 0; j < tab.Rows.Count; j++)
            {
                grid[j + 1, 0] = new SourceGrid.Cells.Header(j + 1);
                // Row headers also get a ColorConfig so FindRow and FindVoid can mark column 0 and
                // UpView can paint it.
                grid[j + 1, 0].Tag = new ColorConfig();
                grid[j + 1, 0].Controller.AddController(te2);
                for (i = 0; i < tab.Columns.Count; i++)
                {
                    string zzv = tab.Rows[j][i].ToString();   
                    SourceGrid.Cells.Cell cell = new SourceGrid.Cells.Cell(zzv);                 
                    cell.Tag = new ColorConfig();
                    cell.Editor = tb;
                    grid[j + 1, i + 1] = cell;
                }
            }
            grid.AutoSizeCells();
            // Widths are clamped after auto-size: 200 becomes 128, 10 becomes 24, 60 is kept.
            for (i = 0; i < grid.Columns.Count; i++)
            {
                int hj = grid.Columns[i].Width;
                if (hj > 128) hj = 128;
                if (hj < 24) hj = 24;

                grid.Columns[i].Width = hj;
            }
            grid.RecalcCustomScrollBars();
        }

        private void te_MouseEnter(object sender, EventArgs e)
        {
            if (禁用检查) return;
            var ce = (CellContext)sender;
            poi = ce.Position;
            var hh = (ce.Cell as SourceGrid.Cells.ColumnHeader);
            string tip = "未设置验证公式";
            // A tag like "??abc" shows formula "abc" plus the no-duplicates note; "x?abc" shows
            // "abc" alone; "abc" shows "abc".
            if (hh.Tag != null && hh.Tag.ToString() != "")
            {
                string op = "#";
                string zz = hh.Tag.ToString();
                if (zz.Length >= 2 && zz[1] == '?')
                {
                    op = zz[0].ToString();
                    zz = zz.Substring(2, zz.Length - 2);
                }
                string extra = "";
                if (op == "?") extra = "不允许重复";
                tip = string.Format("验证公式:{0} {1}", zz, extra);
            }
            var rect = grid.PositionToRectangle(poi);
            // The tooltip is anchored at the header's centre, converted from grid to screen
            // coordinates.
            var pt = grid.PointToScreen(new System.Drawing.Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2));
            CoreSYS.IO.Steep.SteepShowXY(tip, pt.X, pt.Y);
        }

        private void te_MouseDown(object sender, MouseEventArgs e)
        {
            var ce = (CellContext)sender;
            poi = ce.Position;
            var hh = (ce.Cell as SourceGrid.Cells.ColumnHeader);
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Left press only forwards the header; it works even while 禁用检查 is true.
                if (EventHeadTop != null) EventHeadTop(hh);
            }
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                if (禁用检查) return;
                this.selHeader = hh;
                // The menu opens 15 pixels below the cursor; its item handler relies on selHeader
                // and poi set just above.
                hsc.Show(MousePosition.X, MousePosition.Y + 15);
            }
        }
        
        void te2_MouseDown(object sender, MouseEventArgs e)
        {
            var ce = (CellContext)sender;
            var hh = (ce.Cell as SourceGrid.Cells.Header);
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if (EventHeadClick != null) EventHeadClick(hh);
            }
        }

        /// <summary>
        /// 表格项改变审核
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void tb_Validated(object sender, CellContextEventArgs e)
        {
            // The edited value goes back into the loaded table (grid row/column minus the header ones).
            var p = e.CellContext.Position;
            // A null cell value is stored as DBNull.Value so the DataRow accepts it.
            tab.Rows[p.Row - 1][p.Column - 1] = e.CellContext.Cell.Value ?? DBNull.Value;
            // Every column is rechecked, not only the edited one, because a change can create or
            // remove duplicates elsewhere.
            UpCheckALL();
            this.UpView();
            if (editFun != null) editFun();
        }
        
        /// <summary>
        /// 比较设计
        /// </summary>
        public void SetZDCheckScript(string name, string script)
        {
            // Starts at 1 to skip the row-number column; every header with that name gets the
            // script, not only the first.
            for (int i = 1; i < grid.ColumnsCount; i++)
            {
                var zd = grid[0, i].Value.ToString();
                if (zd == name)
                {
                    grid[0, i].Tag = script;
                }

            }
        }
        /// <summary>
        /// 参数列表
        /// </summary>
        public void SetZDCheckScriptPar(params string[] scrs)
        {
            // Scripts are assigned by position: the first one goes to the first data column. Extra
            // scripts are ignored, and columns past the end keep their tags.
            for (int i = 1; i < grid.ColumnsCount; i++)
            {
                var ii = i - 1;
                if (ii >= scrs.Length) break;
                grid[0, i].Tag = scrs[ii];
            }

        }
        /// <summary>
        /// 给文本的
        /// </summary>
        public List<string> GetZDCheckScriptForText()
        {
            // The list holds one entry per data column, "name,script", or "" when a column has no
            // script, so positions line up with columns.
            var ln=new List<string>();
            for (int i = 1; i < grid.ColumnsCount; i++)
            {
                if (grid[0, i].Tag != null)
                {
                    ln.Add(string.Format("{0},{1}", grid[0, i].Value.ToString(), grid[0, i].Tag.ToString()));
                }
                else
                {
                    ln.Add("");
                }
               
            }
            return ln;
        }
        /// <summary>
        /// 给文本的
        /// </summary>
        /// <param name="nameOrScr"></param>
        public void SetZDCheckScriptForText(params string[] nameOrScr)
        {
            foreach (var item in nameOrScr)
            {
                var aa=item.Split(',');
                // Empty entries and scripts that contain a comma split into other than two parts
                // and are skipped.
                if (aa.Length != 2) continue;
                SetZDCheckScript(aa[0], aa[1]);
            }

        }
        /// <summary>
        /// 升级cell验证函数
        /// </summary>
        public void UpCheckALL()
        {

            for (int i = 1; i < grid.ColumnsCount; i++)
            {
                UpCheckZD(i);
            }
            UpView();

        }

        /// <summary>
        /// 升级cell验证函数
        /// </summary>
        public void UpCheckZD(int x)
        {
            // The script is read once here and passed to each cell, so UpCheckCell does not reread
            // the header.
            string script="";
            if (grid[0, x].Tag != null) script = grid[0, x].Tag.ToString();

            for (int y = 1; y < grid.RowsCount; y++)
            {
                UpCheckCell(y, x, script);
            }
        }
        /// <summary>
        /// 升级cell验证脚本
        /// </summary>
        /// <param name="y"></param>
        /// <param name="x"></param>
        public void UpCheckCell(int y, int x, string script = null)
        {
            // op stays "#" unless the script's second character is '?', in which case the first
            // character becomes op.
            string name = "", op = "#", zz;
            if (script == null)
            {
                script = "";
                if (grid[0, x].Tag != null) script = grid[0, x].Tag.ToString();
            }
            if (grid[y, x].Value != null) { name = grid[y, x].Value.ToString(); }
            zz = script;
            // For "??abc" the formula is "abc" and op is "?", which turns on the duplicate check
            // below.
            if (script.Length >= 2 && script[1] == '?')
            {
                zz = script.Substring(2, script.Length - 2);
                op = script[0].ToString();
            }
            // The background is reset first so a cell that stopped being a duplicate loses its
            // earlier highlight.
            SetCellBack(y, x, backType.无);
            // A failed check marks the font and returns, so a failing cell is never tested for
            // duplicates.
            if (!CoreSYS.TextYZ.YZ(name, zz))
            {
                SetCellFont(y, x, true);
                return;
            }
            if (op != "?")
            {
                SetCellFont(y, x, false);
                return;
            }
            // This binds to the two-argument FindRow, which only counts matches and leaves
            // row-header fonts alone.
            var cel = FindRow(name, grid[0, x].Value.ToString());
            SetCellFont(y, x, false);
            // Each duplicate cell is highlighted when its own row is checked; UpCheckZD visits all
            // rows, so all copies are marked.
            if (cel.Count > 1)
            {
                SetCellBack(y, x, backType.浅红背景);
            }
        }
        void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            CheckGZForm frm = new CheckGZForm(selHeader);
            frm.ShowDialog();
            // The column is rechecked only when the dialog reports success.
            if (!frm.isOK) return;
            UpCheckZD(poi.Column);
            this.UpView();
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grid = new SourceGrid.Grid();
            this.hsc = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.hsc.SuspendLayout();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grid.BackColor = System.Drawing.Color.White;
            this.grid.EnableSort = true;
            this.grid.Location = new System.Drawing.Point(1, 1);
            this.grid.Name = "grid";
            this.grid.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.grid.SelectionMode = SourceGrid.GridSelectionMode.Row;
            this.grid.Size = new System.Drawing.Size(623, 480);
            this.grid.TabIndex = 1;
            this.grid.TabStop = true;
            this.grid.ToolTipText = "";
            // 
            // hsc
            // 
            this.hsc.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1});
            this.hsc.Name = "contextMenuStrip1";
            this.hsc.Size = new System.Drawing.Size(149, 26);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(148, 22);
            this.toolStripMenuItem1.Text = "设置分析公式";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // 表格浏览
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightGray;
            this.Controls.Add(this.grid);
            this.Name = "表格浏览";
            this.Size = new System.Drawing.Size(625, 482);
            this.hsc.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        protected override void Dispose(bool disposing)
        {
            // Releases the context menu and other members of components together with the control.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip hsc;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        public SourceGrid.Grid grid;


        /// <summary>
        /// 获取字段列表
        /// </summary>
        /// <returns></returns>
        public List<string> GetZDList()
        {
            List<string> ZDlist = new List<string>();
            for (int i = 1; i < grid.ColumnsCount; i++)
            {
                // Assumes every header in row 0 has a non-null Value; init sets all of them.
                ZDlist.Add(grid[0, i].Value.ToString());
            }
            return ZDlist;
        }
        /// <summary>
        /// 获取字段所在的列号
        /// </summary>
        /// <returns></returns>
        public int ZDNameToP(string name)
        {
            // Returns the first matching data column, or -1; column 0 is never matched.
            for (int i = 1; i < grid.ColumnsCount; i++)
            {
                if (grid[0, i].Value.ToString() == name)
                {
                    return i;
                }

            }
            return -1;
        }

        /// <summary>
        /// 获取指定列的值
        /// </summary>
        /// <returns></returns>
        public string GetValue(string name,int y)
        {
            int pos;
            pos = ZDNameToP(name);
            // An unknown column name and a null cell both give "".
            if (pos == -1 ) return "";
            if(grid[y,pos].Value !=null) return grid[y, pos].Value.ToString();
            return "";
        }

        /// <summary>
        /// 获取指定列的值
        /// </summary>
        /// <returns></returns>
        public List<string> GetColTexts(string name)
        {
            // One entry per data row, in grid order; an unknown column gives a list of "".
            var sz = new List<string>();
            for (int i = 1; i < grid.RowsCount; i++)
            {
                sz.Add(GetValue(name,i));
            }
            return sz;

        }
        /// <summary>
        /// 通过相应列找指定行
        /// </summary>
        /// <param name="key"></param>
        /// <param name="ZDName"></param>
        /// <returns></returns>
        public List<int> FindRow(string key, string ZDName,bool isBack=false)
        {
            // Matching uses Convert.ToString, so a null cell matches only an empty key.
            List<int> sz = new List<int>();
            int pos = ZDNameToP(ZDName);
            for (int i = 1; i < grid.RowsCount; i++)
            {
                if (Convert.ToString(grid[i, pos].Value) == key)
                {
                    sz.Add(i);
                }
                // Every row header font is reset first, then only rows in a group of two or more
                // matches are marked.
                SetCellFont(i, 0, false);
            }
            if (sz.Count > 1)
            {
                foreach (var item in sz)
                {
                    SetCellFont(item, 0, true);
                    if (isBack) SetRowBack(item, backType.浅红背景);
                }
            }
            
            return sz;

        }
        /// <summary>
        /// 通过相应列找指定行
        /// </summary>
        /// <param name="key"></param>
        /// <param name="ZDName"></param>
        /// <returns></returns>
        public List<int> FindRow(string key, string ZDName)
        {
            List<int> sz = new List<int>();
            int pos = ZDNameToP(ZDName);

            for (int i = 1; i < grid.RowsCount; i++)
            {
                string zz = "";
                if (grid[i, pos].Value != null) { zz = grid[i, pos].Value.ToString(); }
                if (zz == key)
                {
                    sz.Add(i);
                }
            }

            return sz;

        }

        /// <summary>
        /// 寻找相应列里和字符不匹配的项目
        /// </summary>
        /// <param name="ZDname"></param>
        /// <returns></returns>
        public List<int> FindVoid(string ZDname, List<string> bh, bool isUpAll = false, bool isBack = false)
        {
            // Returns rows whose value in the column equals none of the strings in bh; an empty bh
            // reports every row.
            List<int> sz = new List<int>();
            int pos = this.ZDNameToP(ZDname);
            string dd;
            for (int i = 1; i < grid.RowsCount; i++)
            {
                bool isre = false;
                foreach (var aa in bh)
                {
                    dd = ""; if (grid[i, pos].Value != null) {dd= grid[i, pos].Value.ToString();}
                    if (aa == dd ) { isre = true; }
                }
                if (!isre)
                {
          
                    SetCellFont(i, 0, true);
                    // Reported rows get a red row-header font and, when isBack is set, a yellow
                    // background on their data cells.
                    if (isBack) SetRowBack(i, backType.浅黄背景);
                    sz.Add(i);
                }
                else
                {
                    // With isUpAll, matching rows have their row-header font reset, clearing marks
                    // from an earlier call.
                    if (isUpAll)
                    {
                        SetCellFont(i, 0, false);
                    }
                }
            }

            return sz;
        }
        
        
        /// <summary>
        /// 获取名字列,挥着集合列
        /// 寻找相应列里和字符不匹配的项目（再次比较数据和一组数据的相等比对项目）
        /// </summary>
        /// <param name="ZDname">行名</param>
        /// <param name="bh">锁定值</param>
        /// <param name="b2">对应该锁定的晶企业产品名称</param>
        /// <returns>返回不相等的行</returns>
        public List<int> FindVoid2(string ZDname, List<string> bh, List<string> b2,
            List<string> gx, string name2,  ref List<int> gxerror)
        {
            // bh, b2 and gx are parallel lists: b2[j] is the name expected in column name2 when
            // column ZDname holds bh[j].
            List<int> sz = new List<int>();
            int pos = this.ZDNameToP(ZDname);
            int pos2 = this.ZDNameToP(name2);

            for (int i = 1; i < grid.RowsCount; i++)
            {
                bool isre = false;
                int indexOfbh = -1;
                // The loop does not stop at a match, so if bh holds the same value twice, the last
                // index wins.
                for (int j = 0; j < bh.Count; j++)
                {
                    var find_bh = bh[j];
                    string myk_value = ""; if (grid[i, pos].Value != null) { myk_value = grid[i, pos].Value.ToString(); }
                    if (find_bh == myk_value) { indexOfbh = j; isre = true; }
                }
                if (isre)
                {
                    string mykValue_name = ""; if (grid[i, pos2].Value != null) { mykValue_name = grid[i, pos2].Value.ToString(); }
                    // Example: bh = ["A1"], b2 = ["Pen"]; a row with "A1" and name "Ink" is
                    // returned, and a row with "A1" and name "Pen" is not.
                    if (b2[indexOfbh] != mykValue_name)
                    {


                        sz.Add(i);
                    }
                    else if(gx[indexOfbh]!="")
                    {
                        gxerror.Add(i);
                    }
                   
                }
            }

            return sz;
        }
        /// <summary>
        /// 纠正视图
        /// </summary>
        public void UpView()
        {
            for (int i = 1; i < grid.RowsCount; i++)
            {
                for (int j = 0; j < grid.ColumnsCount; j++)
                {
                    // Column 0 (row headers) is painted with the second argument true, data cells
                    // with false.
                    bool isAllRedTu = j == 0;
                    var self = grid[i, j];
                    var model = self.Tag as ColorConfig;
                    // Cells without a ColorConfig Tag are skipped.
                    if (model == null) continue;
                    model.SetCellView(self, isAllRedTu);
                }
            }
            // Refresh is needed because the Set methods change only ColorConfig and do not
            // repaint.
            grid.Refresh();
        }
        /// <summary>
        /// 设置整行的背景
        /// </summary>
        /// <param name="y"></param>
        /// <param name="b"></param>
        public void SetRowBack(int y, backType b)
        {
            // Row 0 and out-of-range rows are ignored; column 0 is left unchanged.
            if (y <= 0 || y >= grid.RowsCount) return;
            for (int i = 1; i < grid.ColumnsCount; i++)
            {
                var cell = grid[y, i] as SourceGrid.Cells.Cell;
                var dd = cell.Tag as ColorConfig;
                dd.backType = b;
            }

        }
        /// <summary>
        /// 设置整行的字体
        /// </summary>
        /// <param name="y"></param>
        /// <param name="isRed"></param>
        public void SetRowFont(int y, bool isRed)
        {
            // Same bounds as SetRowBack; only the data cells' ColorConfig flag changes.
            if (y <= 0 || y >= grid.RowsCount) return;
            for (int i = 1; i < grid.ColumnsCount; i++)
            {
                var cell = grid[y, i] as SourceGrid.Cells.Cell;
                var dd = cell.Tag as ColorConfig;
                dd.isRed = isRed;
            }

        }
        /// <summary>
        /// 设置单元格的背景
        /// </summary>
        /// <param name="y"></param>
        /// <param name="x"></param>
        /// <param name="b"></param>
        public void SetCellBack(int y, int x, backType b)
        {

            // No bounds check here: the caller must pass a cell whose Tag is a ColorConfig.
            var cell = grid[y, x] as SourceGrid.Cells.Cell;
            var dd = cell.Tag as ColorConfig;
            dd.backType = b;


        }
        /// <summary>
        /// 设置单元格的字体
        /// </summary>
        /// <param name="y"></param>
        /// <param name="x"></param>
        /// <param name="isRed"></param>
        public void SetCellFont(int y, int x, bool isRed)
        {

            // Like SetCellBack, this only sets the flag; the colour shows after UpView.
            var cell = grid[y, x] as SourceGrid.Cells.Cell;
            var dd = cell.Tag as ColorConfig;
            dd.isRed = isRed;
        }
    }
}
