namespace SuperExcel.ExcelCore
{
    /// <summary>
    /// 有sheet的单元格
    /// </summary>
    [System.Serializable]
    public partial class SheetCell
    {
        public int sheetNum;
        public Cell cell;
        /// <summary>
        /// 例头和行头使用
        /// </summary>
        public SheetCell()
        {
        }
        /// <summary>
        /// 判断是否是同一个单元格
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool IsSame(SheetCell a, SheetCell b)
        {
            // Compares the cells' column and row, so separately parsed cells with equal coordinates
            // are the same.
            return (a == null && b == null) ||
                ((a != null && b != null) && Cell.IsSame(a.cell, b.cell) && a.sheetNum == b.sheetNum);
        }
        /// <summary>
        /// 解析成单元格格式
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static SheetCell ForText(string text)
        {
            // Expects "sheetNumber-cell", such as "2-AB5"; extra '-' parts are ignored, and a
            // missing part or bad number returns null.
            string[] temp = text.Split('-');
            try
            {
                return new SheetCell(int.Parse(temp[0]), Cell.ForText(temp[1]));
            }
            catch
            {
                return null;
            }
        }
        public override string ToString()
        {
            // Throws when cell is null.
            return string.Format("[{0}]{1}", sheetNum, cell.ToString());
        }
    }
}
