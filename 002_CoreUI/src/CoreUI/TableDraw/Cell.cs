/*
 * Pairs a text string with a cellFormat and hands both to that format's draw routine, so all cell
 * painting is done by the format.
 */
using System.Windows.Forms;
using System.Drawing;

namespace CoreUI.TableDraw
{
    public class Cell
    {


        public string text;
        public cellFormat format;

        public Cell()
        {
        }

        public Cell(string text, cellFormat format)
        {
            this.text = text;
            this.format = format;
        }


        /// <summary>
        /// The format must be assigned before drawing, because the parameterless constructor leaves
        /// it null.
        /// </summary>
        public void draw(Graphics g,Rectangle rect)
        {

            format.draw(g, text, rect);

        }

    }
}
