/*
 * Pairs a sheet name with a Cell, and parses or prints that pair. ForText splits on '-' and passes
 * the second piece to Cell.ForText, so "Sheet1-B12" gives sheet "Sheet1" and cell B12, which
 * ToString prints as "[Sheet1][B|12]".
 */
namespace SuperExcel.ExcelCore
{
    /// <summary>
    /// 有sheet名字的单元格
    /// </summary>
    [System.Serializable]
    public class SheetNameCell
    {
        public string sheetName;
        public Cell cell;
        /// <summary>
        /// 例头和行头使用
        /// </summary>
        public SheetNameCell()
        {
        }
        public SheetNameCell(string sheetName,Cell cell)
        {
            this.sheetName = sheetName;
            this.cell = cell;
        }
        /// <summary>
        /// 解析成单元格格式
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static SheetNameCell ForText(string text)
        {
            string[] temp = text.Split('-');
            try
            {
                // Text without '-' throws on temp[1] and returns null, but a null from
                // Cell.ForText still yields an object whose cell is null.
                return new SheetNameCell(temp[0], Cell.ForText(temp[1]));
            }
            catch
            {
                return null;
            }
        }
        public override string ToString()
        {
            return string.Format("[{0}]{1}", sheetName, cell.ToString());
        }
    }
}
