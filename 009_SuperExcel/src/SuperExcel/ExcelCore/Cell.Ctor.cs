namespace SuperExcel.ExcelCore
{
    public partial class Cell
    {
        /// <summary>
        /// 列字母与行号
        /// </summary>
        public Cell(string abc, int y)
        {
            ABC = abc;
            this.y = y;
        }
    }
}
