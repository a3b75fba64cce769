using System;
using System.Collections.Generic;
using CoreSYS;


namespace Sky.Script
{
    /// <summary>
    /// 公开表格,数据的类脚本
    /// </summary>
    public class 脚本
    {
        NxOp excel;//Excel实例
        public 表格 表格;//表格工具
        public 数据 数据;//数据工具
        public 系统 系统;//系统工具

        public 脚本(NxOp xls, 数据 dat)
        {


            表格 = new 表格(xls);
            excel = xls;
            数据 = dat;
            系统 = new 系统();
        }
    }

    /// <summary>
    /// 公开表格的类脚本
    /// </summary>
    public class 修改
    {
        NxOp excel;//Excel实例
        public 表格 表格;//表格工具
        public 系统 系统;//系统工具
        /// <summary>
        /// A null xls leaves 表格 and excel null; 系统 is always created.
        /// </summary>
        public 修改(NxOp xls)
        {
            if (xls != null)
            {
                表格 = new 表格(xls);
                excel = xls;
            }
            系统 = new 系统();
        }

    }

    /// <summary>
    /// 动态编译为内存执行的类脚本
    /// </summary>
    public class 提取对象 : MarshalByRefObject
    {
        List<List<string>> rows = new List<List<string>>();
        /// <summary>
        /// Cells accumulate here until 换行 closes the row; GetExcel also writes an unclosed row.
        /// </summary>
        List<string> currentRow = new List<string>();


        public override object InitializeLifetimeService()
        { return null; }//解决远程对象定时过期引起的错误

        /// <summary>
        /// 添加多个单元格(字符串)
        /// </summary>
        public void 添加(params string[] 内容)
        {
            for (int i = 0; i < 内容.Length; i++)
            {
                currentRow.Add(内容[i]);
            }
        }

        /// <summary>
        /// 添加多个单元格(单元格对象)
        /// </summary>
        public void 添加(params 单元格[] 单元格)
        {
            for (int i = 0; i < 单元格.Length; i++)
            {
                currentRow.Add(单元格[i].内容);
            }
        }

        /// <summary>
        /// 添加一行数据
        /// </summary>
        public void 添加(List<string> 内容)
        {
            // Cells already pending from the params overloads join this row before it closes.
            currentRow.AddRange(内容);
            换行();
        }

        /// <summary>
        /// 批量添加数据
        /// </summary>
        public void 添加(List<List<string>> 内容)
        {
            // The first list merges with any pending cells; an empty outer list closes no row.
            for (int i = 0; i < 内容.Count; i++)
            {
                currentRow.AddRange(内容[i]);
                换行();
            }
        }

        public void 换行()
        {
            // The stored list is replaced, not cleared, so saved rows stay intact; with nothing
            // pending it saves an empty row.
            rows.Add(currentRow);
            currentRow = new List<string>();
        }

        public static void GetExcel(List<提取对象> oks, string savePath)
        {
            NxOp xls = new NxOp();
            xls.Open(OSEnvironment.RunPath_Dir() + OSEnvironment.PathSeparator() + "Sky_Data" + OSEnvironment.PathSeparator() + "提取对象.xls");
            for (int i = 0; i < oks.Count; i++)
            {
                提取对象 oj = oks[i];
                // -1 when there are no stored rows, so an unclosed row lands right after them: 3
                // rows put it at row 4, none at row 1.
                int 行数 = -1;
                for (int i2 = 0; i2 < oj.rows.Count; i2++)
                {
                    List<string> rs = oj.rows[i2];
                    行数 = i2;
                    for (int i3 = 0; i3 < rs.Count; i3++)
                    {
                        CellObj ce = xls.cell.GetCell(new SheetCellPar(i + 1, i3 + 1, i2 + 1, 1, 1), true, true);
                        ce.Value = rs[i3];
                    }
                }
                if (oj.currentRow.Count > 0)
                {
                    行数 = 行数 + 1;
                    for (int i4 = 0; i4 < oj.currentRow.Count; i4++)
                    {
                        CellObj ce = xls.cell.GetCell(new SheetCellPar(i + 1, i4 + 1, 行数 + 1, 1, 1), true, true);
                        ce.Value = oj.currentRow[i4];
                    }
                }
            }
            xls.Save(savePath);
        }

    }

    /// <summary>
    /// 动态编译为内存执行提取的类脚本
    /// </summary>
    public class 提取
    {
        NxOp excel;//Excel实例
        public 表格 表格;//表格工具
        public 系统 系统;//系统工具


        提取对象 slot1;
        提取对象 slot2;
        提取对象 slot3;
        提取对象 slot4;
        提取对象 slot5;
        提取对象 slot6;
        提取对象 slot7;
        提取对象 slot8;

        public 提取对象 提取槽1 { get { return slot1; } }
        public 提取对象 提取槽2 { get { return slot2; } }
        public 提取对象 提取槽3 { get { return slot3; } }
        public 提取对象 提取槽4 { get { return slot4; } }
        public 提取对象 提取槽5 { get { return slot5; } }
        public 提取对象 提取槽6 { get { return slot6; } }
        public 提取对象 提取槽7 { get { return slot7; } }
        public 提取对象 提取槽8 { get { return slot8; } }


        /// <summary>
        /// oks needs at least eight entries or indexing throws; only the first eight are used, held
        /// by reference so GetExcel on the same list sees scripted rows.
        /// </summary>
        public 提取(NxOp xls, List<提取对象> oks)
        {
            excel = xls;
            表格 = new 表格(xls);
            系统 = new 系统();

            slot1 = oks[0];
            slot2 = oks[1];
            slot3 = oks[2];
            slot4 = oks[3];
            slot5 = oks[4];
            slot6 = oks[5];
            slot7 = oks[6];
            slot8 = oks[7];
        }
    }
}
