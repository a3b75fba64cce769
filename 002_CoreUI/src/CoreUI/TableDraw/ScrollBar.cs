/*
 * Serializable settings for a table scroll bar; when isVis is true, draw fills a width-wide strip
 * down the full right edge of the TableDrw.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CoreUI.TableDraw
{
   [Serializable]
   public class ScrollBar
   {
       public bool isVis;
       public int width;
       public int height;

       public ARGB backColor;

       public ARGB ButColor;
       public ARGB ButFire;

       public void draw(Graphics g, TableConfig conf, TableDrw td)
       {
           if (isVis)
           {
               // For example, with td.Width 300 and width 12, the fill covers x 288 to 300 and y 0
               // to td.Height.
               Dr.DrawRectangleFill(new Rectangle(td.Width - width, 0, width, td.Height), g, backColor);
           }
       }
   }
}
