/*
 * Holds the styles used to paint a background and a line of text onto a Graphics. BackStylt keeps
 * a color, an image path and an image mode. Only its three-argument constructor loads the image
 * and builds a texture brush, so objects built with the other constructors paint color alone. Its
 * Draw methods layer, in order, an optional copy of a backdrop bitmap, the color fill and then the
 * image, so later layers cover earlier ones. FontStylt draws its text twice: an offset shadow
 * first, then the main text over it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CoreUI
{
    //背景风格
    [Serializable]
    public class BackStylt
    {
        public BackStylt()
        {
            BackColor = new ARGB();	//默认创建为透明色
            BackImage = "";
            ImgStylt = ImgStylt.Tile;
        }
        public BackStylt(ARGB BackColor)
        {
            this.BackColor = BackColor;
            this.BackImage = "";
            ImgStylt = ImgStylt.Tile;
        }
        public BackStylt(ARGB BackColor, string BackImage, ImgStylt BackImageType)
        {
            this.BackColor = BackColor;
            this.BackImage = BackImage;
            this.ImgStylt = BackImageType;
            checkImg();
        }
        private Bitmap iBmp;
        private TextureBrush iTextureBrush;
        /*颜色风格参数*/
        public ARGB BackColor;							//背景颜色
        public string BackImage;						//背景图片
        public ImgStylt ImgStylt = ImgStylt.Tile;	//背景风格

        private void checkImg()
        {
            // The result of SX.openImg is cast to Bitmap. A null result leaves both the bitmap and
            // the brush unset, and every draw method then skips the image layer.
            iBmp = (Bitmap)SX.openImg(this.BackImage);
            if (iBmp == null)
                return;
            // Zoom uses Clamp wrapping, so the image is not repeated past its edges. The brush's
            // source rectangle covers the whole bitmap.
            if (this.ImgStylt == ImgStylt.Zoom)
                iTextureBrush = new TextureBrush(iBmp, WrapMode.Clamp, new Rectangle(0, 0, iBmp.Width, iBmp.Height));
            if (this.ImgStylt != ImgStylt.Tile)
                return;
            iTextureBrush = new TextureBrush(iBmp, WrapMode.Tile, new Rectangle(0, 0, iBmp.Width, iBmp.Height));

        }
        public void Draw(Graphics GS, System.Drawing.Rectangle tileRect)
        {
            // A null backdrop and an empty Rectangle mean only the color and image layers are
            // painted.
            this.Draw(GS, tileRect, null, new Rectangle());
        }
        public void Draw(Graphics GS, System.Drawing.Rectangle tileRect,
                                    Bitmap backMap, Rectangle backRect)
        {
            //drawing back
            if (backMap != null && BackColor.a != 255)
            {
                // The backdrop can show only through a color that is not fully opaque. In that
                // case the region backRect of backMap is copied into tileRect first. With a = 255
                // the fill would hide the backdrop anyway, so the copy is skipped.
                GS.DrawImage(backMap, tileRect,
                    backRect.X, backRect.Y, backRect.Width, backRect.Height, GraphicsUnit.Pixel);
            }
            GS.FillRectangle(BackColor.GetBrush(), tileRect);
             
            //画图片
            if (iBmp != null)
            {
                // Tile mode draws the bitmap once, scaled to tileRect, and returns. Other modes
                // fill with the texture brush built by checkImg.
                if (ImgStylt == ImgStylt.Tile)
                {
                    GS.DrawImage(iBmp, tileRect);
                    return;
                }
                GS.FillRectangle(iTextureBrush, tileRect);
            }
        }

        //独立出来
        public void Draw(Graphics GS, System.Drawing.Rectangle tileRect,
                                     System.Drawing.Rectangle tileRectImg,
                                    Bitmap backMap, Rectangle backRect)
        {
            //画背景
            GS.DrawImage(backMap, tileRectImg,
                backRect.X, backRect.Y, backRect.Width, backRect.Height, GraphicsUnit.Pixel);
            // The backdrop above is drawn whatever the color's alpha, and into tileRectImg, which
            // may differ from tileRect, where the color and image go.
            GS.FillRectangle(BackColor.GetBrush(), tileRect);
            //画图片
            if (iBmp == null) { return; }
            if (ImgStylt == ImgStylt.Tile)
            {
                GS.DrawImage(iBmp, tileRect);
                return;
            }
            GS.FillRectangle(iTextureBrush, tileRect);
        }
        /// <summary>
        /// 画背景颜色
        /// </summary>
        /// <param name="GS"></param>
        /// <param name="tileRect"></param>
        /// <param name="backMap"></param>
        /// <param name="backRect"></param>
        public void DrawBackColor(Graphics GS, System.Drawing.Rectangle tileRect,
                                    Bitmap backMap, Rectangle backRect)
        {
            //画背景

            if (backMap == null)
            {
                // With no backdrop, the color is filled as it is, even when translucent.
                GS.FillRectangle(BackColor.GetBrush(), tileRect);
            }
            else if (BackColor.a == 255)
            {
                GS.FillRectangle(BackColor.GetBrush(), tileRect);
            }
            else
            {
                // For a translucent color with a backdrop, the backdrop is drawn into backRect and
                // the color fill is not painted here.
                GS.DrawImage(backMap, backRect);
            }
        }
        /// <summary>
        /// 画背景图
        /// </summary>
        /// <param name="GS"></param>
        /// <param name="tileRect"></param>
        /// <param name="backMap"></param>
        /// <param name="backRect"></param>
        public void DrawBackImg(Graphics GS, System.Drawing.Rectangle tileRect,
                                     Bitmap backMap, Rectangle backRect)
        {
            //画图片
            if (iBmp == null) { return; }
            // Paints only the image layer, with the same choice between a scaled DrawImage and the
            // texture brush as Draw.
            if (ImgStylt == ImgStylt.Tile)
            {
                GS.DrawImage(iBmp, tileRect);
            }
            else
            {
                GS.FillRectangle(iTextureBrush, tileRect);
            }
        }

    }

    //FontStylt
    [Serializable]
    public class FontStylt
    {
        public FontStylt()
        {
            FontColor = new ARGB();
            FontBackColor = new ARGB();
            FFont = new PELVILIAFont();
        }
        public FontStylt(ARGB FontColor, ARGB FontBackColor, PELVILIAFont FFont)
        {
            this.FontColor = FontColor;
            this.FontBackColor = FontBackColor;
            this.FFont = FFont;
        }
        /*文字颜色参数设定*/
        public ARGB FontColor;
        public ARGB FontBackColor;

        /*文字外观参数设定*/
        public PELVILIAFont FFont;
        public void Draw(Graphics GS, int x, int y, string text)
        {
            SX.SetTextRender(GS);

            //画背景色
            if (FontBackColor != null)
                GS.DrawString(text,
                    FFont.GetFont(),
                    FontBackColor.GetBrush(),
                    new PointF(x + 1, y + 1));

            //画正常文本
            if (FontColor == null)
                return;
            // This runs after the shadow pass above, which draws with FontBackColor at (x + 1, y +
            // 1). So this text covers all of the shadow but a one-pixel edge. Each pass is skipped
            // when its color is null.
            GS.DrawString(text,
                FFont.GetFont(),
                FontColor.GetBrush(),
                new PointF(x, y));
        }
    }
}
