/*
 * Holds one tab's data (control, image, bounds, close button, mouse state), keeping the caption in
 * the control's own Text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CoreUI.TabMenu
{
    public class TabPar
    {
        /// <summary>实例标识</summary>
        public Guid guid;
        /// <summary>
        /// Reading or writing the caption needs con set first, since the parameterless constructor
        /// leaves it null.
        /// </summary>
        public String text
        {
            get => con.Text;
            set => con.Text = value;
        }
        public String url;
        public Bitmap img;
        public Rectangle rect;
        public ButConX ButX_TabClose;
        public MousePoint MouseFire;
        public Control con;
        public Object tag;

        public TabPar() { }
        public TabPar(String title, Control con)
        {
            // A null control drops the title and leaves con null.
            if (con != null)
            {
                con.Text = title;
                this.con = con;
            }
        }
        public TabPar(Control con) { this.con = con; }
    }
}
