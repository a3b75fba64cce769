/*
 * Plain data holder for a cell's border, width, height and horizontal and vertical alignment,
 * filled and read as public fields.
 */
using Microsoft.Office.Interop.Excel;

namespace SuperExcel.ExcelCore
{
    public class CellFormatRead
    {
        public BorderAround BorderAround;
        public double width;
        public double height;
        public XHAlign HorizontalAlignment;
        public XVAlign VerticalAlignment;
    }
}
