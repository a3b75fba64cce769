/*
 * A bitmap button that is painted onto a parent control rather than being a control itself. It
 * hooks the parent's MouseMove and MouseDown to switch the current image between the style's
 * normal, hover (ImgFire), pressed (ImgDow) and prohibit images, and it refreshes the parent only
 * when the image actually changes. The owner must forward mouse-up itself by calling
 * ParCon_MouseUp, which raises OnMouseClick, and must call Draw from its paint code.
 */
namespace CoreUI.TabMenu
{
    using System.Drawing;
    using System.Windows.Forms;

    public class ButConX
    {
        public ButtionStylt butStylt;
        public Control ParCon;
        public Point Location;
        /// <summary>
        /// Set false when no style is given; every mouse handler and Draw then do nothing.
        /// </summary>
        public bool Vislble;
        /// <summary>
        /// Only Draw checks this flag, so a button hidden by it still hit-tests and can raise
        /// clicks through ParCon_MouseUp.
        /// </summary>
        public bool isCloseVislble;
        /// <summary>
        /// The image currently shown; SetBitmap compares against it by reference to decide whether
        /// a repaint is needed.
        /// </summary>
        public Bitmap bitmap;

        private bool isEnabled = true;

        public ButConX(ButtionStylt butStylt, Control ParCon, Point Location)
        {
            this.Vislble = true;
            this.isCloseVislble = true;
            this.butStylt = butStylt;
            this.ParCon = ParCon;
            this.Location = Location;
            // With no style, the parent's events are not hooked and bitmap stays null.
            if (butStylt == null)
            {
                this.Vislble = false;
                return;
            }
            this.bitmap = butStylt.ImgNor;
            ParCon.MouseMove += new MouseEventHandler(this.ParCon_MouseMove);
            ParCon.MouseDown += new MouseEventHandler(this.ParCon_MouseDown);
        }

        public event MouseClickHandler OnMouseClick;

        private void RaiseMouseClick(ButConX sender, MouseEventArgs e)
        {
            if (this.OnMouseClick != null)
            {
                this.OnMouseClick(this, e);
            }
        }

        /// <summary>
        /// Swaps to the normal or prohibit image first and refreshes the parent only if that image
        /// differs from the current one.
        /// </summary>
        public void SetEnabled(bool Enabled)
        {
            if (Enabled)
            {
                if (this.SetBitmap(this.butStylt.ImgNor))
                {
                    this.ParCon.Refresh();
                }
            }
            else
            {
                if (this.SetBitmap(this.butStylt.ImgProhibit))
                {
                    this.ParCon.Refresh();
                }
            }
            // While disabled, the mouse handlers leave the image alone and raise no click.
            this.isEnabled = Enabled;
        }

        /// <summary>
        /// Returns true only when the release lands inside the hit area. The image then goes to the
        /// hover image, since the cursor is still over the button.
        /// </summary>
        public bool ParCon_MouseUp(MouseEventArgs e)
        {
            if (!this.Vislble || !this.isEnabled)
            {
                return false;
            }
            if (this.isInImg(e.X, e.Y))
            {
                if (this.SetBitmap(this.butStylt.ImgFire))
                {
                    this.ParCon.Refresh();
                }
                this.RaiseMouseClick(this, e);
                return true;
            }
            if (this.SetBitmap(this.butStylt.ImgNor))
            {
                this.ParCon.Refresh();
            }
            return false;
        }

        private void ParCon_MouseDown(object sender, MouseEventArgs e)
        {
            if (!this.Vislble || !this.isEnabled)
            {
                return;
            }
            if (!this.isInImg(e.X, e.Y))
            {
                return;
            }
            if (this.SetBitmap(this.butStylt.ImgDow))
            {
                this.ParCon.Refresh();
            }
        }

        private void ParCon_MouseMove(object sender, MouseEventArgs e)
        {
            if (!this.Vislble || !this.isEnabled)
            {
                return;
            }
            if (this.isInImg(e.X, e.Y))
            {
                if (this.SetBitmap(this.butStylt.ImgFire))
                {
                    this.ParCon.Refresh();
                }
            }
            else if (this.SetBitmap(this.butStylt.ImgNor))
            {
                this.ParCon.Refresh();
            }
        }

        /// <summary>
        /// Returns whether the shown image changed. A null image falls back to ImgNor, so a style
        /// with no pressed image shows the normal one.
        /// </summary>
        private bool SetBitmap(Bitmap image)
        {
            if (image == this.bitmap)
            {
                return false;
            }
            if (image == null)
            {
                this.bitmap = this.butStylt.ImgNor;
                return true;
            }
            this.bitmap = image;
            return true;
        }

        public void Draw(Graphics g)
        {
            if (!this.Vislble || this.bitmap == null || !this.isCloseVislble)
            {
                return;
            }
            // Drawn at the bitmap's own size, with no scaling.
            g.DrawImage(this.bitmap, new Rectangle(this.Location.X, this.Location.Y, this.bitmap.Width, this.bitmap.Height));
        }

        /// <summary>
        /// Bounds come from ClickImg, not the shown bitmap. With Location (10,5) and a 20x16
        /// ClickImg, X must be 10..29 and Y 5..20; the point (15,8) becomes the offset (5,3) for
        /// SX.isInImg.
        /// </summary>
        public bool isInImg(int X, int Y)
        {
            Bitmap clickImg = (Bitmap) this.butStylt.ClickImg;
            if (X < this.Location.X || Y < this.Location.Y)
            {
                return false;
            }
            if (X >= this.Location.X + clickImg.Width)
            {
                return false;
            }
            if (Y >= this.Location.Y + clickImg.Height)
            {
                return false;
            }
            int x = X - this.Location.X;
            int y = Y - this.Location.Y;
            return SX.isInImg(x, y, clickImg, this.butStylt.isClickType);
        }

        public delegate void MouseClickHandler(ButConX sender, MouseEventArgs e);
    }
}
