namespace SuperExcel.ExcelCore
{
    public partial class SheetCell
    {
        public SheetCell(int sheetNum, Cell cell)
        {
            this.sheetNum = sheetNum;
            this.cell = cell;
        }
    }
}
