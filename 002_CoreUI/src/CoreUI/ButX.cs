/*
 * A button drawn entirely from bitmaps. Init stores a style and sizes the control to its normal
 * image. The mouse handlers then switch currentImage among the style's normal, hover, pressed and
 * disabled bitmaps, and PaintButton draws whichever one is current. Hit testing against the
 * style's click image decides whether the pointer counts as over the button. OnClick subscribers
 * run on mouse up after a mouse down. SetEnabled reads the style without checking it, so Init must
 * have run before it.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CoreSYS;
namespace CoreUI
{
    public partial class ButX : SkyCon
    {
        private ToolTip toolTip;
        private ButtionStylt buttonStyle;
        private Bitmap currentImage;
        /// <summary>
        /// Set by every mouse down, even outside the hit area, and cleared by every mouse up.
        /// </summary>
        private bool isPressed = false;
        private OnClickHan clickHandler;
        private Graphics graphics;
        /// <summary>
        /// The bitmap the control region was last built from, so the region is rebuilt only when
        /// the displayed image changes.
        /// </summary>
        private Bitmap regionImage;
        public ButX()
        {
            this.toolTip = new ToolTip();
        }
        public void SetEnabled(bool Enabled)
        {
            if (Enabled)
            {
                if (this.currentImage != this.buttonStyle.ImgNor)
                {
                    this.currentImage = this.buttonStyle.ImgNor;
                    this.Invalidate();
                }
            }
            else
            {
                // With no disabled image in the style, disabling leaves the current image as it is
                // and only clears Enabled.
                if (this.buttonStyle.ImgProhibit != null && this.currentImage != this.buttonStyle.ImgProhibit)
                {
                    this.currentImage = this.buttonStyle.ImgProhibit;
                    this.Invalidate();
                }
            }
            this.Enabled = Enabled;
        }
        public void Init(ButtionStylt butStylt)
        {
            this.buttonStyle = butStylt;
            this.ApplyStyle();
        }
        private void ApplyStyle()
        {
            this.currentImage = (Bitmap)this.buttonStyle.ImgNor;
            // If the style has no normal image, the control keeps its size and no tooltip is set.
            if (this.currentImage != null)
            {
                this.Width = this.buttonStyle.ImgNor.Width;
                this.Height = this.buttonStyle.ImgNor.Height;
                this.ApplyToolTip(this.buttonStyle.toolText);
            }
        }
        /// <summary>
        /// Uses a fresh ToolTip for any control, with a 6000 ms display time against the 3000 ms
        /// used by ApplyToolTip.
        /// </summary>
        public static void SetToolTip(Control con, string toolText)
        {
            ToolTip toolTip = new ToolTip();
            toolTip.AutoPopDelay = 6000;
            toolTip.InitialDelay = 500;
            toolTip.ReshowDelay = 500;
            toolTip.ShowAlways = true;
            toolTip.SetToolTip(con, toolText);
        }
        private void ApplyToolTip(string text)
        {
            this.toolTip.AutoPopDelay = 3000;
            this.toolTip.InitialDelay = 500;
            this.toolTip.ReshowDelay = 500;
            this.toolTip.ShowAlways = true;
            this.toolTip.SetToolTip(this, text);
        }
        public event OnClickHan OnClick
        {
            add
            {
                // Lock-free subscribe: the combined delegate is stored only if clickHandler still
                // holds the value read, otherwise the loop retries with the newer value.
                OnClickHan original;
                OnClickHan current = this.clickHandler;
                do
                {
                    original = current;
                    OnClickHan combined = (OnClickHan)Delegate.Combine(original, value);
                    current = Interlocked.CompareExchange<OnClickHan>(ref this.clickHandler, combined, original);
                }
                while (original != current);
            }
            remove
            {
                // Same retry pattern as add, so a concurrent add or remove is never lost.
                OnClickHan original;
                OnClickHan current = this.clickHandler;
                do
                {
                    original = current;
                    OnClickHan reduced = (OnClickHan)Delegate.Remove(original, value);
                    current = Interlocked.CompareExchange<OnClickHan>(ref this.clickHandler, reduced, original);
                }
                while (original != current);
            }
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (this.buttonStyle == null)
            {
                return;
            }
            if (this.isInRegion(e.X, e.Y))
            {
                // While the pressed image shows, moving inside the hit area keeps it instead of
                // switching to the hover image.
                if (this.currentImage == this.buttonStyle.ImgDow)
                {
                    return;
                }
                Bitmap bitmap;
                if (this.buttonStyle.ImgFire != null)
                {
                    bitmap = (Bitmap)this.buttonStyle.ImgFire;
                }
                else
                {
                    bitmap = (Bitmap)this.buttonStyle.ImgNor;
                }
                if (bitmap != this.currentImage)
                {
                    this.currentImage = bitmap;
                    this.Invalidate();
                }
            }
            else
            {
                // Points outside the hit area, such as transparent corners under PixeON, restore
                // the normal image.
                if (this.currentImage != this.buttonStyle.ImgNor)
                {
                    this.currentImage = (Bitmap)this.buttonStyle.ImgNor;
                    this.Invalidate();
                }
            }
            base.OnMouseMove(e);
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // After a press the tooltip no longer shows while the form is inactive.
            this.toolTip.ShowAlways = false;
            if (this.isInRegion(e.X, e.Y))
            {
                if (this.currentImage != this.buttonStyle.ImgDow)
                {
                    this.currentImage = (Bitmap)this.buttonStyle.ImgDow;
                    this.Invalidate();
                }
            }
            this.isPressed = true;
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // OnMouseLeave is the override above, so this resets the pressed image to normal. The
            // click then fires for any release after a press, wherever the pointer is.
            this.OnMouseEnter(e);
            this.OnMouseLeave(e);
            if (this.clickHandler != null && this.isPressed)
            {
                this.clickHandler(this);
            }
            this.isPressed = false;
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            if (this.buttonStyle == null)
            {
                return;
            }
            if (this.currentImage != this.buttonStyle.ImgNor)
            {
                this.currentImage = (Bitmap)this.buttonStyle.ImgNor;
                this.Invalidate();
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            this.PaintButton(e.Graphics);
        }
        private void PaintButton(Graphics g)
        {
            if (OSEnvironment.IsInDesignMode())
            {
                SX.DrawMode(g, this.Name, this);
                return;
            }
            g.Clear(this.BackColor);
            if (this.buttonStyle == null)
            {
                return;
            }
            // For any click type but BoxC, the current image is passed to SX.CreateControlRegion,
            // and only when it differs from the one used last time.
            if (this.buttonStyle.isClickType != ClickType.BoxC)
            {
                if (this.regionImage == null || this.regionImage != this.currentImage)
                {
                    SX.CreateControlRegion(this, this.currentImage);
                    this.regionImage = this.currentImage;
                }
            }
            if (this.currentImage != null)
            {
                // Drawn at native size from the top left, so a control larger than the image shows
                // BackColor beyond it.
                g.DrawImage(this.currentImage, new Rectangle(0, 0, this.currentImage.Width, this.currentImage.Height));
            }
        }
        protected override void OnResize(EventArgs e)
        {
            // Only repaints; the base resize handling is not called.
            this.Invalidate();
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            // The base Click logic runs only for clicks inside the hit area.
            if (this.isInRegion(e.X, e.Y))
            {
                base.OnMouseClick(e);
            }
        }
        private bool isInRegion(int x, int y)
        {
            return this.buttonStyle != null && this.isInRegion(x, y, this.buttonStyle.ClickImg);
        }
        private bool isInRegion(int x, int y, Bitmap image)
        {
            if (image == null)
            {
                // Without a click image every point on the control counts as inside.
                return true;
            }
            // Coordinates are checked against the click image, not the control: for a 40×20 image,
            // (40, 5) is outside.
            if (x >= image.Width || y >= image.Height || x < 0 || y < 0)
            {
                return false;
            }
            Color pixel = image.GetPixel(x, y);
            // PixeON hits only fully opaque pixels, so alpha 254 misses. PixeOFF misses only
            // pixels with all four channels zero. Any other type accepts every in-bounds point.
            if (this.buttonStyle.isClickType == ClickType.PixeON)
            {
                return pixel.A == 255;
            }
            if (this.buttonStyle.isClickType == ClickType.PixeOFF)
            {
                return pixel.A != 0 || pixel.R != 0 || pixel.G != 0 || pixel.B != 0;
            }
            return true;
        }
    }
}
