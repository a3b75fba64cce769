/*
 * Holds an icon bitmap together with the path it was read from, a clickable flag and a pair of
 * points, and can be serialized.
 */
using System;
using CoreSYS;
namespace  CoreUI
{
    /// <summary>
    /// 图标类型
    /// </summary>
    [Serializable()]
    public class IcoStylt
    {
        /// <summary>
        /// Leaves the path and the image null.
        /// </summary>
        public IcoStylt()
        {
        }
     

        /// <summary>
        /// 创建图片控件
        /// </summary>
        /// <param name="IcoPath"></param>
        public IcoStylt(string IcoPath)
        {
            this.IcoPath = IcoPath;

            // The bitmap is read from the path through SX.openImg.
            img = SX.openImg(IcoPath);
        }

        public IcoStylt(string IcoPath , bool isClick)
        {
            this.IcoPath = IcoPath;
            img = SX.openImg(IcoPath);
            this.isClick = isClick;
        }


        /// <summary>
        /// Chains to the two-argument constructor with isClick set to false.
        /// </summary>
        public IcoStylt(System.Drawing.Bitmap img) : this(img, false)
        {
        }

        public IcoStylt(System.Drawing.Bitmap img, bool isClick)
        {
            // IcoPath stays null when the icon is built from a bitmap.
            this.img = img;
            this.isClick = isClick;
        }

        /// <summary>
        /// 图标的起止位置
        /// </summary>
        public System.Drawing.Point ImgStart, ImgEnd;

        /// <summary>
        /// 直接设置图片
        /// </summary>
        public System.Drawing.Bitmap _Img
        {
            // Write-only and read-only access share the same img field through _Img and Img.
            set { img = value; }
        }

        /// <summary>
        /// 路径
        /// </summary>
        public string IcoPath;

         

        private System.Drawing.Bitmap img;

        public System.Drawing.Bitmap Img
        {
            get { return img; }

        }

        /// <summary>
        /// 是否是可以点击的图标
        /// </summary>
        public bool isClick = false;




    }
}
