/*
 * Holds a table's header cells and lays them out in one row before painting. GetRect splits the
 * space between the shrink bar's width on the left and the scroll bar plus ShriWidth on the right,
 * using the fractions in TableConfig.heade. draw paints each cell into its rectangle, and only
 * when the config marks the header visible.
 */
using System;
using System.Drawing;

using System.Collections.Generic;
namespace CoreUI.TableDraw
{
    public class TabHeader
    {

        public List<Cell> header;


        public Cell this[int a]
        {
            get
            {

                // An index at or past the end returns null instead of throwing; a negative index
                // still reaches the list and throws.
                if (a>= header.Count)
                {
                    return null;
                }
                else
                    return header[a];
            }


        }



    

        public List<Rectangle> GetRect(TableConfig conf,TableDrw td)
        {
            int left = conf.exp.width;
            int right = td.Width - conf.bar.width- conf.exp.ShriWidth;
            int width = right - left;

            // With the header hidden, the row is placed one cell height above y zero.
            int he = -conf.CellHeight;
            if (conf.headeIsVis)
            {
                he = 0;
            }



            List<Rectangle> rect = new List<Rectangle>();

            int eve = left;

            // Every cell but the last takes its fraction of width; for example, width 500 and
            // fraction 0.3 gives 150 pixels. heade therefore needs at least header.Count minus one
            // entries.
            for (int i = 0; i < header.Count - 1; i++)
            {
                int wi = (int)(conf.heade[i] * width);

                Rectangle rt = new Rectangle(eve, he, wi, conf.CellHeight);
                rect.Add(rt);

                eve += wi;
            }

            // The last cell takes whatever remains up to one pixel before right, so it absorbs
            // truncation loss. The list always ends with header.Count rectangles.
            Rectangle r = new Rectangle(eve, he, right - eve - 1, conf.CellHeight);

            rect.Add(r);




            return rect;

        }



        public void draw(Graphics g,TableConfig conf,TableDrw td)
        {

            if (conf.headeIsVis)
            {
                List<Rectangle> rect = GetRect(conf, td); ;

                for (int i = 0; i < header.Count; i++)
                {
                    Cell cell = header[i];
                    cell.draw(g, rect[i]);

                }
            }

        }

    }


}
