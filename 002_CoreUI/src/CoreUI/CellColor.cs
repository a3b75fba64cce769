/*
 * Holds a font and background color pair, paints it onto grid text cells, and checks whether a
 * cell shows exactly that pair.
 */
using System.Windows.Forms;
using System.Drawing;
namespace CoreUI
{
    public class CellColor
    {
        public Color fontColor;
        public Color backColor;
        public CellColor(Color col,int bh)
            : base()
        {
            fontColor = col;
            // One brightness value sets all three channels, so bh 200 gives gray 200,200,200; a
            // value outside 0–255 makes FromArgb throw.
            backColor = Color.FromArgb(bh, bh, bh);
        }
        public CellColor()
            : base()
        { 
        }
        public void SetCell(DataGridViewTextBoxCell celll)
        { 

            celll.Style.BackColor = this.backColor;
            celll.Style.ForeColor = this.fontColor;
        
        }
        public bool isEarCell(DataGridViewTextBoxCell celll)
        {
            if(celll.Style.BackColor==this.backColor && celll.Style.ForeColor==this.fontColor)
            {
                return true;
            }
            return false;

        }
    }
}
