/*
 * Picks a SourceGrid view for a grid cell from this instance's backType and isRed settings. All
 * eight views are static, built together on the first SetCellView call from any instance, then
 * assigned by reference, so cells with matching settings share one view object.
 */
using SourceGrid.Cells.Views;
using System.Drawing;

namespace SuperExcel.NOPI
{
    public class ColorConfig
    {
        public static Cell 浅红背景;

        public static Cell 浅黄背景;

        public static Cell 浅红错误;

        public static Cell 浅黄错误;

        public static Cell 红字;

        public static Cell 普通;

        public static ColumnHeader 序号普通;

        public static ColumnHeader 序号错误;

        public backType backType;

        public bool isRed;

        public void SetCellView(SourceGrid.Cells.ICell cell, bool isHead = false)
        {
            // Only 浅红背景 is tested because all eight views are created in this one block.
            if (ColorConfig.浅红背景 == null)
            {
                浅红背景 = new Cell();
                浅红背景.BackColor = Color.FromArgb(255, 191, 193);
                浅黄背景 = new Cell();
                浅黄背景.BackColor = Color.FromArgb(255, 228, 200);
                浅红错误 = new Cell();
                // Same back color as 浅红背景 plus red text, so an error cell keeps its background.
                浅红错误.BackColor = Color.FromArgb(255, 191, 193);
                浅红错误.ForeColor = Color.Red;
                浅黄错误 = new Cell();
                浅黄错误.BackColor = Color.FromArgb(255, 228, 200);
                浅黄错误.ForeColor = Color.Red;
                红字 = new Cell();
                红字.ForeColor = Color.Red;
                普通 = new Cell();
                序号普通 = new ColumnHeader();
                序号错误 = new ColumnHeader();
                序号错误.ForeColor = Color.Red;
            }
            // Header cells ignore backType; only isRed picks the view.
            if (isHead)
            {                
                if (isRed)
                {
                    cell.View = 序号错误;
                }
                else
                {
                    cell.View = 序号普通;
                }
            }
            else if(backType == backType.浅红背景 && isRed)
            {
                cell.View = 浅红错误;
            }
            else if(backType == backType.浅红背景 && !isRed)
            {
                cell.View = 浅红背景;
            }
            else if (backType == backType.浅黄背景 && isRed)
            {
                cell.View = 浅黄错误;
            }
            else if (backType == backType.浅黄背景 && !isRed)
            {
                cell.View = 浅黄背景;
            }
            else if ((backType == backType.普通 || backType == backType.无) && isRed)
            {
                cell.View = 红字;
            }
            else if ((backType == backType.普通 || backType == backType.无) && !isRed)
            {
                cell.View = 普通;
            }
        }
    }
}
