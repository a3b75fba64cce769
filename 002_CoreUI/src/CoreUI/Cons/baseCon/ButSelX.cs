/*
 * Draws a flat button-like control that can show text, an image or both, and can be switched into
 * a selected state. Either init overload should run once the control has its final size, because
 * both record Width and Height and OnPaint keeps forcing Height back to the recorded value.
 * OnPaint combines the colour fields, the selection flag and the mouse state from the base class
 * to choose a background, then places the image at the left and the text to its right. Setting
 * IsSel repaints the control at once.
 */
using System.Drawing;
using System.Windows.Forms;
using CoreSYS;
using CoreUI;

namespace CoreUI.Cons.baseCon
{
    /// <summary>
    /// 这个东西会自动改变
    /// </summary>
    public class ButSelX : SkyCon
    {
        /// <summary>
        /// 是否是选中的状态
        /// </summary>
        public bool IsSel { 
            set
            { 
                // The field is stored before refreshing so that the repaint already sees the new
                // state.
                isSel = value;
                this.Refresh();
            }
            get
            { 
                return isSel;
            } 
        }

        public delegate void butMouseUpFun(object sender, MouseEventArgs  EventArg);


        /// <summary>
        /// 按下按键的方法~
        /// </summary>
        private butMouseUpFun butMouseUp_;
        /// <summary>
        /// Handlers are kept in butMouseUp_ through explicit accessors rather than a field-like
        /// event.
        /// </summary>
        public event butMouseUpFun butMouseUp{
            add{
                // The new handler is placed first in the combined delegate, so handlers added
                // later run before earlier ones.
                butMouseUp_ = (butMouseUpFun)(value + butMouseUp_);
            }
            remove{ butMouseUp_ = (butMouseUpFun)(butMouseUp_ - value); }
        }


        /// <summary>
        /// 按下按键的方法~
        /// </summary>
        void butMouseUpHandler(object sender , MouseEventArgs e )
        {
             // Does nothing when no handler is attached.
             if (butMouseUp_ != null)
                 butMouseUp_(sender, e);
        }

        /// <summary>
        /// 背景颜色
        /// </summary>
        public ARGB backColor;

        /// <summary>
        /// 火红
        /// </summary>
        public ARGB fireColor;

        /// <summary>
        /// 按下时候的颜色背景 ， 这里取代了backColor
        /// </summary>
        public ARGB dowColor;

        /// <summary>
        /// 选择的颜色
        /// </summary>
        public ARGB selColor;

        /// <summary>
        /// 边界颜色
        /// </summary>
        public ARGB bkColor;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="Text"></param>
        /// <param name="HelpText"></param>
        /// <param name="isDrawColor"></param>
        public void init(string Text , string HelpText , bool isDrawColor = true)
        {

             // If init runs while Height is still zero, OnPaint will keep resetting the height to
             // zero.
             tempWidth = Width; 
             

             tempHeight = Height;

            //内容
            this.Text = Text;
            // Only an empty string skips the help text; any other value, including null, is passed
            // to SetHelpText.
            if (HelpText != "")
                SetHelpText(HelpText);//设置帮助文字-


            dowColor = new ARGB(255 , 255 , 255);

            // When false, OnPaint paints only backColor and ignores the selected, hover and
            // pressed colours.
            this.isDrawColor = isDrawColor;
            fireColor = new ARGB(220, 220, 220);
            bkColor = new ARGB(204  , 204 , 204);//边界颜色
            backColor = new ARGB(239 , 239 , 239);//默认颜色

            selColor = new ARGB(255, 205, 69);

        }




        /// <summary>
        /// This overload of init never touches the flag, so image buttons keep the default of false
        /// and show only backColor unless the flag is set elsewhere.
        /// </summary>
        public bool isDrawColor= false;


        public void init(string HelpText, Bitmap img, Bitmap selImg = null ,  ARGB dowColor = null, ARGB backColor = null, ARGB fireColor = null, bool   IsSel = false)
        {

            if (HelpText != "")
                SetHelpText(HelpText);//设置帮助文字-

            this.img =  img;
            this.selImg = selImg;
            // A null argument keeps the current field; on a new control these fields are still
            // null, and OnPaint then clears to the parent's background instead.
            if(backColor != null)
              this.backColor = backColor;
            if (fireColor != null)
                this.fireColor = fireColor;
            if(dowColor != null)
                this.dowColor = dowColor;

            // Assigned through the property so the control repaints with the new selection.
            this.IsSel = IsSel;

            tempWidth = Width;

            tempHeight = Height;

        }

        /// <summary>
        /// 存储图像。 当没有选择的。或者没有按下去
        /// </summary>
        public Bitmap img;

        /// <summary>
        /// 选择的图片
        /// </summary>
        public Bitmap selImg;

 
        /// <summary>
        /// 选择的
        /// </summary>
        bool isSel = false;

        /// <summary>
        /// 初始化时的宽度
        /// </summary>
        private int tempWidth;

        /// <summary>
        /// 初始化时的高度
        /// </summary>
        private int tempHeight;


        /// <summary>
        /// 图像和文字间隔。只有在有图像然后又有文字时候有效
        /// </summary>
        public int pyl = 0 ;


        /// <summary>
        /// 覆盖绘制方法
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {

            #region 设置初始值

            //如果是在设计状态
            if (OSEnvironment.IsInDesignMode())
            {
                // In the designer the control shows only its Name on a fixed colour, so the layout
                // below is skipped.
                e.Graphics.Clear(System.Drawing.Color.YellowGreen);
                //写图形
                Dr.DrawString(Name, defFont, defColor, new RectangleF(0, 0, Width, Height), e.Graphics, AliType.中, AliType.中);
                return;
            }

            //保持初始化时的高度
            if (Height != tempHeight)
                Height = tempHeight;

            //在图像上绘图

            Graphics g = e.Graphics;


            #endregion

            bool mouseIn = MouseInCon;

            // Later checks take precedence: for a selected button under the mouse with no button
            // pressed, selColor is replaced by fireColor.
            ARGB drawColor = backColor;

            if (isDrawColor)
            {
                if (IsSel)
                    drawColor = selColor;

                if (mouseIn) //当鼠标在里边的时候
                {
                    if (isMouseLeftDown && dowColor != null)//鼠标左键按下的时候
                        drawColor = dowColor;
                    else if (fireColor != null)
                        drawColor = fireColor;
                }
            }
           //绘制
            if (drawColor != null)
                g.Clear(drawColor.Color);
            else if (Parent != null)
                g.Clear(Parent.BackColor);

            // selImg replaces img only while selected and only if one was given.
            Bitmap bmp = img;
            if (IsSel && selImg != null)
                bmp = selImg;

            //得到图像的绘制范围
            Rectangle rect = new Rectangle(0, 0, Width, Height);

            if (bmp != null)
            {
                // The left margin equals the vertical margin: for Height 30 and a 16x16 image both
                // are 15 - 8 = 7, giving the rectangle (7, 7, 16, 16).
                rect = new Rectangle((int)(Height * 0.5 - bmp.Height * 0.5), (int)(Height * 0.5 - bmp.Height * 0.5), bmp.Width, bmp.Height);
                if (isMouseLeftDown)
                    rect.Offset(1, 1);
                Dr.DrawImage(g, rect, bmp);
            }

            if (Text != "")
            {
                //得到文字的绘制范围
                Rectangle textRect = rect;
                if (bmp != null)
                    textRect = new Rectangle(rect.X + rect.Width + pyl, 0, Width - rect.X - rect.Width - pyl, Height);
                if (isMouseLeftDown)//鼠标左键按下的时候
                {
                    textRect.Offset(1, 1);
                }

                Dr.DrawString(Text, defFont, defColor, textRect, g, AliType.中, AliType.中, 1, StringFormatFlags.NoWrap);
            }



            if (bkColor != null)
            {
                // Width - 1 and Height - 1 keep the right and bottom edges of the border inside
                // the control.
                Dr.DrawRectangle(new System.Drawing.Rectangle(0, 0, Width - 1, Height - 1), g, bkColor);

            }

        }



      

    }
}
