/*
 * Styling for one table cell and the routine that paints it: a fill, then a border, then the text
 * on a single unwrapped line placed by the two alignment settings.
 */
using System.Drawing;


namespace CoreUI.TableDraw
{
    public class cellFormat
    {

        public ARGB backColor;
        public ARGB bkColor;
        public ARGB fontColor;
        public PELVILIAFont font;

        public AliType xAliType;
        public AliType yAliType;



        public void draw(Graphics g, string text, Rectangle rect)
        {


            Dr.DrawRectangleFill(rect, g, backColor);

            Dr.DrawRectangle(rect, g, bkColor);

            // Rectangle is a struct passed by value, so this one-pixel downward shift of the text
            // leaves the caller's rectangle unchanged.
            rect.Offset(0, 1);




            Dr.DrawString(text, font, fontColor, rect, g, xAliType, yAliType, 0, StringFormatFlags.NoWrap);

        }




        /// <summary>
        /// bkColor, the border color, is not set here and keeps its default.
        /// </summary>
        public cellFormat(ARGB fontColor, ARGB backColor, PELVILIAFont font, AliType xAliType, AliType yAliType)
        {
            this.fontColor = fontColor;

            this.backColor = backColor;

            this.font = font;

            this.xAliType = xAliType;
            this.yAliType = yAliType;

        }
        public cellFormat()
        {


        }
        /// <summary>
        /// Copies every field except bkColor, and shares the same font object.
        /// </summary>
        public cellFormat Copy()
        {
            cellFormat format = new cellFormat();
            format.font = this.font;
            format.backColor = this.backColor;
            format.fontColor = this.fontColor;
            format.yAliType = this.yAliType;
            format.xAliType = this.xAliType;

            return format;

        }
    }

}
