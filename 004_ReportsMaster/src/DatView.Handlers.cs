using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CoreSYS;
using ScriptEditor;
using Sky.Script;
using SourceGrid;
using SuperExcel.ExcelCore;
using SuperExcel.MdbCore;
using SuperExcel.NOPI;

namespace ReportsMaster
{
    /// <summary>
    /// 主界面：左边是数据目录里的文件和表、选中表的字段和行、脚本；右边是脚本写出的报表和选中表的明细
    /// </summary>
    public partial class DatView
    {
        DataTable table;//选中的表
        TreeNode tableNode;//选中的表在树上的节点
        int row;//数据表格里选中的行
        CP cp;//编译过的脚本
        string reportFile = "";//脚本写出的工作簿
        ExcelOp excelOp;
        readonly TableBrow tableBrow = new TableBrow { 禁用检查 = false };
        readonly SourceGrid.Cells.Controllers.CustomEvents rowEvents = new SourceGrid.Cells.Controllers.CustomEvents();

        public DatView()
        {
            InitializeComponent();
            SkyCodeControl.InitCode();
            scriptEditView.CompileEvent += Compile;
            scriptEditView.RunEvent += Run;
            skyTree1.AfterSelect += skyTree1_AfterSelect;
            skyTree1.KeyPress += skyTree1_KeyPress;
            reportButton.Click += reportButton_Click;
            // 消息面板盖住树，点一下回到树
            infoPanel.Click += (sender, e) => infoPanel.SendToBack();
            infoLabel.Click += (sender, e) => infoPanel.SendToBack();
            rowEvents.MouseDown += (sender, e) => row = ((CellContext)sender).Position.Row;
            // 标题栏下面：上边一行字段，下边数据
            headerGrid.SetBounds(1, gridTitlePanel.TitleHeight, gridTitlePanel.Width - 2, 44);
            dataGrid.SetBounds(1, headerGrid.Bottom, gridTitlePanel.Width - 2, gridTitlePanel.Height - headerGrid.Bottom - 1);
            headerGrid.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            dataGrid.Anchor = headerGrid.Anchor | AnchorStyles.Bottom;
            gridBackButton.Visible = gridLeftButton.Visible = gridRightButton.Visible = true;
            gridTitlePanel.Visible = false;
            detailTitlePanel.SetALLCon(tableBrow);

            string dir = OSEnvironment.RunPath_Dir() + OSEnvironment.PathSeparator() + "Data";
            if (!Directory.Exists(dir))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(dir, "*.mdb").Concat(Directory.GetFiles(dir, "*.xls")))
            {
                DatEngine eng = new DatEngine();
                TreeNode node = skyTree1.Nodes.Add(Path.GetFileName(file));
                node.Tag = eng;
                if (eng.Open(file))
                {
                    foreach (string name in eng.tab.GetTbName())
                    {
                        node.Nodes.Add(name).Tag = eng;
                    }
                }
            }
        }

        private void skyTree1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Parent == null)
            {
                return;
            }
            tableNode = e.Node;
            table = ((DatEngine)e.Node.Tag).sel.GetTable(e.Node.Text);
            row = 0;
            headerGrid.Redim(1, table.Columns.Count);
            dataGrid.Redim(table.Rows.Count, table.Columns.Count);
            for (int x = 0; x < table.Columns.Count; x++)
            {
                headerGrid[0, x] = new SourceGrid.Cells.ColumnHeader(table.Columns[x].ColumnName);
                for (int y = 0; y < table.Rows.Count; y++)
                {
                    dataGrid[y, x] = new SourceGrid.Cells.Cell(table.Rows[y][x]);
                    dataGrid[y, x].Controller.AddController(rowEvents);
                }
            }
            headerGrid.AutoSizeCells();
            dataGrid.AutoSizeCells();
            for (int x = 0; x < table.Columns.Count; x++)
            {
                headerGrid.Columns[x].Width = dataGrid.Columns[x].Width = Math.Max(headerGrid.Columns[x].Width, dataGrid.Columns[x].Width);
            }
            headerGrid.RecalcCustomScrollBars();
            dataGrid.RecalcCustomScrollBars();
            gridTitlePanel.Visible = true;
            scriptButton.Visible = true;
            tableBrow.init(table);
            tableBrow.UpCheckALL();
        }

        /// <summary>
        /// 在树上打字就是查找
        /// </summary>
        private void skyTree1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar))
            {
                searchTextBox.Text += e.KeyChar;
                searchTextBox.Focus();
                searchTextBox.SelectionStart = searchTextBox.TextLength;
                e.Handled = true;
            }
        }

        private void searchTextBox_TextChanged(object sender, EventArgs e)
        {
            // 查找时结果占用表格的地方，框空了就收起
            searchSplitContainer.Panel2Collapsed = searchTextBox.Text == "";
            treeSplitContainer.Panel2Collapsed = !searchSplitContainer.Panel2Collapsed;
            searchResultTree.Nodes.Clear();
            if (searchTextBox.Text == "")
            {
                skyTree1.Focus();
                return;
            }
            searchSplitContainer.SplitterDistance = searchSplitContainer.Panel1MinSize;
            foreach (TreeNode node in TreeNodes().Where(n => n.Text.Contains(searchTextBox.Text)))
            {
                searchResultTree.Nodes.Add(node.FullPath).Tag = node;
            }
        }

        /// <summary>
        /// 树上的文件，各自后面跟着它的表
        /// </summary>
        IEnumerable<TreeNode> TreeNodes()
        {
            return skyTree1.Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>()));
        }

        private void searchResultTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            skyTree1.SelectedNode = (TreeNode)e.Node.Tag;
            searchTextBox.Text = "";
        }

        private void gridBackButton_Click(object sender, EventArgs e)
        {
            gridTitlePanel.Visible = false;
        }

        private void gridLeftButton_Click(object sender, EventArgs e)
        {
            if (tableNode.PrevNode != null)
            {
                skyTree1.SelectedNode = tableNode.PrevNode;
            }
        }

        private void gridRightButton_Click(object sender, EventArgs e)
        {
            if (tableNode.NextNode != null)
            {
                skyTree1.SelectedNode = tableNode.NextNode;
            }
        }

        private void scriptButton_Click(object sender, EventArgs e)
        {
            if (Compile(scriptEditView.Code).Count == 0)
            {
                Run("");
            }
        }

        /// <summary>
        /// 编译脚本：错误列表，消息面板显示第一个错误
        /// </summary>
        List<CompileDat> Compile(string code)
        {
            cp = new CP(code, "", "");
            List<CompileDat> errors = cp.Com();
            if (errors.Count > 0)
            {
                Info(string.Format("{0},{1} {2}", errors[0].row, errors[0].column, errors[0].msg));
            }
            return errors;
        }

        /// <summary>
        /// 运行编译过的脚本 脚本(NxOp xls, 数据 dat)：它写的工作簿存到 报表\表名.xls 并显示在报表面板，消息面板显示存的文件或运行的错误
        /// </summary>
        List<CompileDat> Run(string code)
        {
            string dir = OSEnvironment.RunPath_Dir() + OSEnvironment.PathSeparator();
            NxOp xls = new NxOp();
            xls.Open(dir + "Sky_Data" + OSEnvironment.PathSeparator() + "提取对象.xls");
            xls.savePath = dir + "报表" + OSEnvironment.PathSeparator() + tableNode.Text + ".xls";
            cp.Load();
            string result = cp.Run(xls, new 表数据(this));
            cp.UnLoad();
            if (result == "")
            {
                // Excel 打开着旧的报表时不能覆盖它
                excelOp?.CloseExcel();
                xls.Save(xls.savePath);
                reportFile = result = xls.savePath;
                reportButton_Click(null, null);
            }
            Info(result);
            return new List<CompileDat>();
        }

        void Info(string text)
        {
            infoLabel.Text = text;
            infoPanel.BringToFront();
        }

        private void reportButton_Click(object sender, EventArgs e)
        {
            if (reportFile == "")
            {
                return;
            }
            if (excelOp == null)
            {
                excelOp = new ExcelOp();
                reportTitlePanel.SetALLCon(excelOp);
            }
            excelOp.CloseExcel();
            excelOp.OpenFile(reportFile);
        }

        private void detailButton_Click(object sender, EventArgs e)
        {
            tableBrow.Visible = !tableBrow.Visible;
        }

        private void reportToolStrip_MouseEnter(object sender, EventArgs e)
        {
            reportToolStrip.Focus();
        }

        // 以下菜单项和按钮的用途代码里看不出（它们的文字都是空的），留空
        private void reportSplitButton_ButtonClick(object sender, EventArgs e)
        {
        }

        private void reportSplitButton_DropDownClosed(object sender, EventArgs e)
        {
        }

        private void reportSplitButton_DropDownOpening(object sender, EventArgs e)
        {
        }

        private void reportMenuItem1_Click(object sender, EventArgs e)
        {
        }

        private void reportMenuItem2_Click(object sender, EventArgs e)
        {
        }

        private void reportMenuItem3_Click(object sender, EventArgs e)
        {
        }

        private void reportToolButton_Click(object sender, EventArgs e)
        {
        }

        private void itemMenuItem1_Click(object sender, EventArgs e)
        {
        }

        private void itemMenuItem2_Click(object sender, EventArgs e)
        {
        }

        private void itemMenuItem3_Click(object sender, EventArgs e)
        {
        }

        private void panelMenuItem1_Click(object sender, EventArgs e)
        {
        }

        private void panelMenuItem2_Click(object sender, EventArgs e)
        {
        }

        private void panelMenuItem3_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 脚本的数据：选中的表（取1 当前行的字段，取2 一列，取3 同一文件里一个表的各行），取数据集 树上的一个文件或表
        /// </summary>
        class 表数据 : 数据
        {
            readonly DatView view;

            public 表数据(DatView view)
            {
                this.view = view;
            }

            public override string 取1(string 主表数据标签)
            {
                return view.table.Rows[view.row][主表数据标签].ToString();
            }

            public override List<string> 取2(string 子表数据标签)
            {
                return view.table.Rows.Cast<DataRow>().Select(r => r[子表数据标签].ToString()).ToList();
            }

            public override List<List<string>> 取3(string 子子表数据标签)
            {
                return Rows(((DatEngine)view.tableNode.Tag).sel.GetTable(子子表数据标签));
            }

            /// <summary>
            /// 路径如 "a.mdb\表1"：表的内容是字段名，子项是各行；文件的内容是表名，子项是各表
            /// </summary>
            public override 数据集 取数据集(string 表项路径)
            {
                TreeNode node = view.TreeNodes().FirstOrDefault(n => n.FullPath == 表项路径);
                return node == null ? null : Set(node);
            }

            数据集 Set(TreeNode node)
            {
                数据集 set = new 数据集 { 子项 = new List<数据集>() };
                if (node.Parent == null)
                {
                    foreach (TreeNode child in node.Nodes)
                    {
                        set.内容.Add(child.Text);
                        set.子项.Add(Set(child));
                    }
                    return set;
                }
                DataTable tab = ((DatEngine)node.Tag).sel.GetTable(node.Text);
                set.内容.AddRange(tab.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                foreach (List<string> values in Rows(tab))
                {
                    数据集 item = new 数据集();
                    item.内容.AddRange(values);
                    set.子项.Add(item);
                }
                return set;
            }

            static List<List<string>> Rows(DataTable tab)
            {
                return tab.Rows.Cast<DataRow>().Select(r => r.ItemArray.Select(v => v.ToString()).ToList()).ToList();
            }
        }
    }
}
