/*
 * Builds and paints a horizontally stretchable panel background from three images: a left cap, a
 * right cap and a middle piece that is either stretched (Zoom) or filled with a texture brush.
 * Images come either from path strings opened through SX.openImg or from bitmaps passed in, and a
 * shared flag lets them be set only once per instance. Each Draw overload first composes the
 * pieces into a cached bitmap sized to the target rectangle, rebuilds it only when that size
 * changes, and then paints it at the rectangle's position. One overload also overlays a flash
 * bitmap at a mouse x position, limited to the panel's fully opaque pixels.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CoreUI
{
    [Serializable]
    /// <summary>
    /// 面板样式  
    /// </summary>
    public class HighPanelStyle
    {

        public string ImgLeftMap; //背景左部图
        public string ImgReghtMap;//背景右部图
        public string ImgCenMap; //背景填充图
        /// <summary>
        /// Read both when the brush is built and on every rebuild; any value other than Zoom makes
        /// the middle be painted with tbMax.
        /// </summary>
        public ImgStylt ImgCenType; //中部图片填充方式

        /// <summary>
        /// Size of the cached imgBak with X and Y forced to 0, compared on each draw to decide
        /// whether a rebuild is needed.
        /// </summary>
        System.Drawing.Rectangle SourtceRect;
        /// <summary>
        /// Last background rectangle seen by the four-argument Draw; a change here also forces a
        /// rebuild.
        /// </summary>
        System.Drawing.Rectangle SourtceRectBack;
        /// <summary>
        /// Cached composite; it is disposed and replaced whenever the size changes.
        /// </summary>
        Bitmap imgBak ; //背景图
        /// <summary>
        /// Scratch bitmaps and their Graphics for the mouse overlay, kept between calls and
        /// recreated together when imgBak changes size.
        /// </summary>
        Bitmap BitMapMouse;
        Graphics gMouse;
        Bitmap BitMapFlash;
        Graphics girs2; 
        /// <summary>
        /// Set after the first LoadImages or SetImages; both return early once it is true, so
        /// images are assigned at most once.
        /// </summary>
        bool UseImgCenTempBackimgAsMax = false;
        Bitmap ObjImgLeft; //背景左部图
        Bitmap ObjRImgReght;//背景右部图
        Bitmap ObjImgCenTempBackimgMax;
        TextureBrush tbMax;


        public HighPanelStyle()
        {
            
        }

        public ARGB TopColor, BottomColor; //渐变的上下颜色

        /// <summary>
        /// Stores the given bitmaps by reference.
        /// </summary>
        public HighPanelStyle(Bitmap BackImgLeft, Bitmap BackImgReght, Bitmap BackImgCen, ImgStylt ImgCenType)
        {
            // Must come before SetImages, because the brush wrap mode is picked from ImgCenType.
            this.ImgCenType = ImgCenType;
            SetImages(BackImgLeft, BackImgReght, BackImgCen);
        }

        /// <param name="BackImgLeft">左图片</param>
        /// <param name="BackImgReght">右图片</param>
        /// <param name="BackImgCen">中间图片</param>
        /// <param name="ImgCenType">中间填充方式</param>
        public HighPanelStyle(string BackImgLeft, string BackImgReght, string BackImgCen, ImgStylt ImgCenType)
        {
            this.ImgLeftMap = BackImgLeft;
            this.ImgReghtMap = BackImgReght;
            this.ImgCenMap = BackImgCen;
            this.ImgCenType = ImgCenType;
            // The path fields are filled first because LoadImages reads them.
            LoadImages();
        }

        /// <summary>
        /// 获得最小的宽度(返回左右两头图片的和)
        /// </summary>
        public int GetMinWidth()
        {
            // Needs both caps to be set; after the parameterless constructor they stay null until
            // GetHeight loads them.
            return ObjImgLeft.Width + ObjRImgReght.Width;
        }

        /// <summary>
        /// 获得右边的宽度(返回最右边的宽度)
        /// </summary>
        public int GetRightWidth()
        {
            return ObjRImgReght.Width;
        }

        /// <summary>
        /// Null until the first successful draw; a later size change disposes the returned bitmap
        /// and replaces it.
        /// </summary>
        public Bitmap GetBitMap()
        {
            return imgBak;
        }

        /// <summary>
        /// 根据目标矩形的大小来创建位图
        /// </summary>
        /// <param name="tileRect">主目标的大小</param>
        /// <param name="backRect">背景区域</param>
        private void CreateBitMap(System.Drawing.Rectangle tileRect, System.Drawing.Rectangle backRect)
        {
            // Position is zeroed so only the size is compared and cached, and the composite is
            // drawn from its own origin.
            tileRect.X = 0;
            tileRect.Y = 0;
            if (tileRect == SourtceRect && backRect == SourtceRectBack)
            {
                return;
            }
            // Missing images leave the cache and the stored sizes unchanged.
            if (ObjImgLeft == null || ObjImgCenTempBackimgMax == null || ObjRImgReght == null)
            {
                return;
            }
            SourtceRect = tileRect;
            SourtceRectBack = backRect;
            if (imgBak != null)
            {
                imgBak.Dispose();
            }
            // A zero size yields a 1x1 placeholder; the size was already stored, so repeated calls
            // with it return early.
            if (tileRect.Width == 0 || tileRect.Height == 0)
            {
                imgBak = new Bitmap(1, 1);
                return;
            }
            imgBak = new Bitmap(tileRect.Width, tileRect.Height);
            Graphics bakGraphics = Graphics.FromImage(imgBak);
            // Cleared to transparent so any area the caps and middle do not cover stays
            // see-through.
            bakGraphics.Clear(Color.FromArgb(0, 0, 0, 0));
            bakGraphics.DrawImage(ObjImgLeft, new Point(0, 0));
            // Middle fills the space between the caps; for width 200, left 10 and right 12 it is
            // (10, 0, 178, height) and the right cap lands at x 188.
            System.Drawing.Rectangle t = new System.Drawing.Rectangle(ObjImgLeft.Width, 0, tileRect.Width - ObjImgLeft.Width - ObjRImgReght.Width, tileRect.Height);
            if (ImgCenType == ImgStylt.Zoom)
            {
                bakGraphics.DrawImage(ObjImgCenTempBackimgMax, t);
            }
            else
            {
                bakGraphics.FillRectangle(tbMax, t);
            }
            bakGraphics.DrawImage(ObjRImgReght, new Point(t.X + t.Width, 0));
            bakGraphics.Dispose();
        }

        /// <summary>
        /// Same composition as the overload above, but keyed on size alone; it leaves
        /// SourtceRectBack untouched.
        /// </summary>
        private void CreateBitMap(System.Drawing.Rectangle SourtceRect)
        {
            SourtceRect.X = 0;
            SourtceRect.Y = 0;
            if (SourtceRect == this.SourtceRect)
            {
                return;
            }
            if (ObjImgLeft == null || ObjImgCenTempBackimgMax == null || ObjRImgReght == null)
            {
                return;
            }
            this.SourtceRect = SourtceRect;
            if (imgBak != null)
            {
                imgBak.Dispose();
            }
            if (SourtceRect.Width == 0 || SourtceRect.Height == 0)
            {
                imgBak = new Bitmap(1, 1);
                return;
            }
            imgBak = new Bitmap(SourtceRect.Width, SourtceRect.Height);
            Graphics bakGraphics = Graphics.FromImage(imgBak);
            bakGraphics.Clear(Color.FromArgb(0, 0, 0, 0));
            bakGraphics.DrawImage(ObjImgLeft, new Point(0, 0));
            System.Drawing.Rectangle t2 = new System.Drawing.Rectangle(ObjImgLeft.Width, 0, SourtceRect.Width - ObjImgLeft.Width - ObjRImgReght.Width, SourtceRect.Height);
            if (ImgCenType == ImgStylt.Zoom)
            {
                bakGraphics.DrawImage(ObjImgCenTempBackimgMax, t2);
            }
            else
            {
                bakGraphics.FillRectangle(tbMax, t2);
            }
            bakGraphics.DrawImage(ObjRImgReght, new Point(t2.X + t2.Width, 0));
            bakGraphics.Dispose();
        }

        /// <summary>
        /// Paints the backRect portion of backMap scaled into tileRect first, then the composite
        /// over it at native size.
        /// </summary>
        public void Draw(Graphics GS, System.Drawing.Rectangle tileRect, Bitmap backMap, System.Drawing.Rectangle backRect)
        {
            if (ObjImgCenTempBackimgMax == null || ObjImgLeft == null || ObjRImgReght == null)
            {
                return;
            }
            CreateBitMap(tileRect, backRect);
            if (backMap != null)
            {
                GS.DrawImage(backMap, tileRect, backRect.X, backRect.Y, backRect.Width, backRect.Height, GraphicsUnit.Pixel);
            }
            if (imgBak == null)
            {
                return;
            }
            GS.DrawImage(imgBak, new Point(tileRect.X, tileRect.Y));
        }
        public void Draw(Graphics GS, System.Drawing.Rectangle tileRect)
        {
            if (ObjImgCenTempBackimgMax == null || ObjImgLeft == null || ObjRImgReght == null)
            {
                return;
            }
            CreateBitMap(tileRect);
            if (imgBak != null)
            {
                GS.DrawImage(imgBak, new Point(tileRect.X, tileRect.Y));
            }
        }
        /// <summary>
        /// Draws the panel with a flash image over it, with mp.x taken in panel-local pixels.
        /// </summary>
        public void Draw(Graphics GS, System.Drawing.Rectangle tileRect, Bitmap FlashBitMap, MousePoint mp)
        {
            if (ObjImgCenTempBackimgMax == null || ObjImgLeft == null || ObjRImgReght == null)
            {
                return;
            }
            CreateBitMap(tileRect);
            if (imgBak == null)
            {
                return;
            }
            // Scratch bitmaps follow imgBak's size, so all four objects are disposed and rebuilt
            // together.
            if (BitMapMouse == null || BitMapMouse.Width != imgBak.Width || BitMapMouse.Height != imgBak.Height)
            {
                if (BitMapMouse != null)
                {
                    BitMapMouse.Dispose();
                    gMouse.Dispose();
                    BitMapFlash.Dispose();
                    girs2.Dispose();
                }
                BitMapMouse = new Bitmap(imgBak.Width, imgBak.Height);
                gMouse = Graphics.FromImage(BitMapMouse);
                BitMapFlash = new Bitmap(imgBak.Width, imgBak.Height);
                girs2 = Graphics.FromImage(BitMapFlash);
            }
            // The panel is copied first so the masked flash can be drawn on top of it.
            gMouse.Clear(Color.FromArgb(0, 0, 0, 0));
            gMouse.DrawImage(imgBak, 0, 0);

            Color color = Color.FromArgb(0, 0, 0, 0);
            girs2.Clear(color);
            // Flash is centred horizontally on mp.x and vertically on the panel; a 40x20 flash
            // with mp.x 100 on a 30-pixel-high panel is drawn at (80, 5).
            girs2.DrawImage(FlashBitMap, mp.x - FlashBitMap.Width / 2, imgBak.Height / 2 - FlashBitMap.Height / 2);
            // Clears the flash wherever the panel pixel is not fully opaque, so the glow shows
            // only over solid parts; this makes width times height GetPixel calls on every draw.
            for (int j = 0; j < imgBak.Width; j++)
            {
                for (int y = 0; y < imgBak.Height; y++)
                {
                    if (imgBak.GetPixel(j, y).A != 255)
                    {
                        BitMapFlash.SetPixel(j, y, color);
                    }
                }
            }
            gMouse.DrawImage(BitMapFlash, 0, 0);

            GS.DrawImage(BitMapMouse, new Point(tileRect.X, tileRect.Y));
        }
        /// <summary>
        /// Triggers loading from the path fields if no images were set yet, then reports the middle
        /// image's height, or 0 when it is missing.
        /// </summary>
        public virtual int GetHeight()
        {
            if (!UseImgCenTempBackimgAsMax)
            {
                LoadImages();
            }
            if (ObjImgCenTempBackimgMax == null)
            {
                return 0;
            }
            return ObjImgCenTempBackimgMax.Height;
        }
        private void LoadImages()
        {
            if (this.UseImgCenTempBackimgAsMax)
            {
                return;
            }
            // Results are cast to Bitmap, so SX.openImg must return a Bitmap or null for these
            // paths.
            this.ObjImgLeft = (Bitmap)SX.openImg(this.ImgLeftMap);
            this.ObjRImgReght = (Bitmap)SX.openImg(this.ImgReghtMap);
            this.ObjImgCenTempBackimgMax = (Bitmap)SX.openImg(this.ImgCenMap);
            if (this.ObjImgCenTempBackimgMax != null)
            {
                if (this.ImgCenType == ImgStylt.Zoom)
                {
                    // Clamp draws the image once without repeating; the Tile brush below repeats
                    // it across the middle area.
                    this.tbMax = new TextureBrush(this.ObjImgCenTempBackimgMax, WrapMode.Clamp, new System.Drawing.Rectangle(0, 0, this.ObjImgCenTempBackimgMax.Width, this.ObjImgCenTempBackimgMax.Height));
                }
                if (this.ImgCenType == ImgStylt.Tile)
                {
                    this.tbMax = new TextureBrush(this.ObjImgCenTempBackimgMax, WrapMode.Tile, new System.Drawing.Rectangle(0, 0, this.ObjImgCenTempBackimgMax.Width, this.ObjImgCenTempBackimgMax.Height));
                }
            }
            // Set even when loading produced nulls, so later calls do not try again.
            this.UseImgCenTempBackimgAsMax = true;
        }
        /// <summary>
        /// Takes ready bitmaps instead of paths and builds the brush the same way LoadImages does.
        /// </summary>
        private void SetImages(Bitmap TempImgLeft, Bitmap TempImgReight, Bitmap TempImgCenReal)
        {
            if (this.UseImgCenTempBackimgAsMax)
            {
                return;
            }
            this.ObjImgLeft = TempImgLeft;
            this.ObjRImgReght = TempImgReight;
            this.ObjImgCenTempBackimgMax = TempImgCenReal;
            if (this.ObjImgCenTempBackimgMax != null)
            {
                if (this.ImgCenType == ImgStylt.Zoom)
                {
                    this.tbMax = new TextureBrush(this.ObjImgCenTempBackimgMax, WrapMode.Clamp, new System.Drawing.Rectangle(0, 0, this.ObjImgCenTempBackimgMax.Width, this.ObjImgCenTempBackimgMax.Height));
                }
                if (this.ImgCenType == ImgStylt.Tile)
                {
                    this.tbMax = new TextureBrush(this.ObjImgCenTempBackimgMax, WrapMode.Tile, new System.Drawing.Rectangle(0, 0, this.ObjImgCenTempBackimgMax.Width, this.ObjImgCenTempBackimgMax.Height));
                }
            }
            this.UseImgCenTempBackimgAsMax = true;
        }
    }
}
