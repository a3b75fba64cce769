/*
 * Groups a workbook object, a data object and helper tools built around them, giving scripts one
 * entry point.
 */
using Sky.Script;
using CoreSYS;


namespace Sky.Script
{
    /// <summary>
    /// 表格,数据,自身对象以及所有工具库的类
    /// </summary>
    public class Script
    {
        NxOp excel;//Excel实例
        数据 data;//数据实例
        public CellEn cell;//单元格工具
        public SheetEn sheet;//工作簿工具
        public 数据 datLab;//数据工具
        public 系统 win;//系统工具

        public Script(NxOp xls, 数据 dat)
        {
            excel = xls;
            data = dat;
            cell = new CellEn(xls);
            sheet = new SheetEn(xls);
            // datLab shares the instance passed as dat.
            datLab = dat;
            win = new 系统();
        }
    }
}
