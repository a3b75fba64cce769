using System;
using SuperExcel.ExcelCore;
using SuperExcel.NOPI.Excel;

namespace Sky.Script
{
    /// <summary>
    /// 单元格位置
    /// </summary>
    public class 单元格位置 : MarshalByRefObject
    {
        /// <summary>
        /// 工作表名字
        /// </summary>
        public string 工作表_名称;
        /// <summary>
        /// 工作表序号
        /// </summary>
        public int 工作表_序号;
        /// <summary>
        /// 列名
        /// </summary>
        public string 列名;
        /// <summary>
        /// 列号
        /// </summary>
        public int 列号;
        /// <summary>
        /// 行号
        /// </summary>
        public int 行号;
        /// <summary>
        /// 合并单元格的列数
        /// 1 为未合并
        /// </summary>
        public int 合并列数;
        /// <summary>
        /// 合并单元格的行数
        /// 1 为未合并
        /// </summary>
        public int 合并行数;

        /// <summary>
        /// 初始化
        /// </summary>
        public override object InitializeLifetimeService()
        {
            // A null lease keeps this object alive for as long as its remote host lives, so script
            // callers never hit a released object.
            return null;
        }

        /// <summary>
        /// 是否合并
        /// </summary>
        public bool 是否合并
        {
            get
            {
                // A size of 1 by 1 means a single unmerged cell; any larger span counts as merged.
                if (合并列数 == 1 && 合并行数 == 1) return false;
                return true;
            }
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="xls">工作簿对象</param>
        /// <param name="cellObj">单元格对象</param>
        public 单元格位置(NxOp xls,CellObj cellObj)
        {
            //表名称
            if (cellObj.par.sheetName != "")
            {
                工作表_名称 = cellObj.par.sheetName;
                // A sheet name, when given, wins over the index, and the index is looked up from
                // it.
                工作表_序号 = xls.sheet.NameToNum(工作表_名称);
            }
            else
            {
                // With no name given, the index is used and the name is looked up from it.
                工作表_序号 = cellObj.par.SheetNum_;
                工作表_名称 = xls.sheet.NumToName(工作表_序号);
            }
            列名 = ( (CellPar)cellObj.par ).xABC;
            // The column number is derived from the column letters, so the two always agree.
            列号 = Cell.ABCToNum(列名);
            行号 = ( (CellPar)cellObj.par ).y;
            合并列数 = cellObj.par.Xrange;
            合并行数 = cellObj.par.Yrange;
        }

        /// <summary>
        /// 信息显示: 工作表 列名 行号
        /// </summary>
        public override string ToString()
        {
            // The text has the form sheet, two spaces, then column and row joined by a comma.
            return string.Format("{0}  {1},{2}  ", 工作表_名称, 列名, 行号);
        }
    }
}
