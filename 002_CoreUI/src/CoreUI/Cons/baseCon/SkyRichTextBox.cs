/*
 * Rich text box that calls DoubleBuffering on itself when created.
 */
using System.Windows.Forms;

namespace CoreUI.Cons.baseCon
{
    public class SkyRichTextBox:RichTextBox
    {
        public SkyRichTextBox()
            : base()
        { 
            this.DoubleBuffering();
        }

    }
}
