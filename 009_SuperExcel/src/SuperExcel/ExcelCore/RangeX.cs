/*
 * Serializable settings for a cell range: width, height, border, Windows Forms horizontal and
 * vertical alignment, text wrapping and colour index, with no behaviour.
 */
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace SuperExcel.ExcelCore
{
    /// <summary>
    /// 单元格区域配置
    /// </summary>
    [System.Serializable]
    public class RangeX
    {
        public double width;
        public double height;
        public BorderAround BorderAround;
        public HorizontalAlignment HorizontalAlignment;
        public VerticalAlignment VerticalAlignment;
        public bool WrapText;
        public ColorIndex ColorIndex;
    }
}
