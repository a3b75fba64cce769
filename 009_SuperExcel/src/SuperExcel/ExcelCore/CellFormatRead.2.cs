/*
 * A plain property bag holding a cell's border line style, width, height, horizontal and vertical
 * alignment and fill color index, used by CellFormat's read and write calls.
 */
using Microsoft.Office.Interop.Excel;
namespace SuperExcel.ExcelCore
{
    /// <summary>
    /// 单元格外边框，内颜色样式
    /// </summary>
    public class CellFormatRead
    {
        public BorderAround BorderAround { get; set; }
        public double width { get; set; }
        public double height { get; set; }
        public XHAlign HorizontalAlignment { get; set; }
        public XVAlign VerticalAlignment { get; set; }
        public ColorIndex CellColor { get; set; }
    }
}
