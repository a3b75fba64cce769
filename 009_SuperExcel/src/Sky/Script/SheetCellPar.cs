using System;
using SuperExcel.ExcelCore;

namespace Sky.Script
{
    /// <summary>
    /// 单元格位置：列 x 与行 y 从 1 开始，Xrange/Yrange 为合并的列数与行数（含本格）。
    /// 列与行的换算（x, y, ABC, ABCToNum, NumToABC）即 ExcelCore 的 Cell。
    /// </summary>
    [Serializable]
    public class CellPar : Cell
    {
        public int Xrange = 1;

        public int Yrange = 1;

        public CellPar()
        {
        }

        public CellPar(int x, int y, int Xrange = 1, int Yrange = 1) : base(x, y)
        {
            this.Xrange = Xrange;
            this.Yrange = Yrange;
        }

        public CellPar(string xABC, int y, int Xrange = 1, int Yrange = 1) : base(xABC, y)
        {
            this.Xrange = Xrange;
            this.Yrange = Yrange;
        }

        public string xABC
        {
            get { return ABC; }
            set { ABC = value; }
        }

        /// <summary>
        /// 是否多于一个格子
        /// </summary>
        public bool isRange
        {
            get { return Xrange > 1 || Yrange > 1; }
        }
    }

    /// <summary>
    /// 工作表加单元格位置：工作表按名称（SheetNum_ 为 -1）或按从 1 开始的序号（sheetName 为 ""）给出。
    /// </summary>
    [Serializable]
    public class SheetCellPar : CellPar
    {
        public string sheetName = "";

        public int SheetNum_ = -1;

        public SheetCellPar()
        {
        }

        public SheetCellPar(string sheet, int x, int y, int Xrange = 1, int Yrange = 1) : base(x, y, Xrange, Yrange)
        {
            sheetName = sheet;
        }

        public SheetCellPar(string sheet, string xABC, int y, int Xrange = 1, int Yrange = 1) : base(xABC, y, Xrange, Yrange)
        {
            sheetName = sheet;
        }

        public SheetCellPar(int sheet, int x, int y, int Xrange = 1, int Yrange = 1) : base(x, y, Xrange, Yrange)
        {
            SheetNum_ = sheet;
        }

        public SheetCellPar(int sheet, string xABC, int y, int Xrange = 1, int Yrange = 1) : base(xABC, y, Xrange, Yrange)
        {
            SheetNum_ = sheet;
        }

        /// <summary>
        /// 工作表序号（从 1 开始），按名称给出时在工作簿中查找，找不到为 0
        /// </summary>
        public int SheetNum(NxOp np)
        {
            if (SheetNum_ != -1)
            {
                return SheetNum_;
            }
            return np.sheet.NameToNum(sheetName);
        }
    }

    /// <summary>
    /// CellOp.While 对每个单元格的回调
    /// </summary>
    public delegate void WhileCPU(CellObj cell);

    /// <summary>
    /// 复制模板行时询问：复制到 dst 的 src 是否清除值
    /// </summary>
    public delegate bool ifClear(CellObj src, SheetCellPar dst);
}
