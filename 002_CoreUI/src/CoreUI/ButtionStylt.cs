/*
 * Describes how an image button looks: one IcoStylt for each state (pressed, hover, normal,
 * prohibit), a tooltip text, a ClickType, and ARGB colours for drawing without an image. The
 * constructors fill the state fields, the Img properties read each state's image back, and
 * ClickImg picks whichever state is flagged as clicked. Because the class is Serializable, a whole
 * style can be stored together with its states.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace CoreUI
{
    //图片按钮
    [Serializable]//可序列化属性
    public class ButtionStylt
    {
        //按钮的样式
        //按下状态样式
        public IcoStylt dowFile;
        //按钮属性
        public IcoStylt fireFile;
        public IcoStylt norFile;
    
        public IcoStylt ProhibitFile;
        public string toolText;//工具
        //提示条
        public ClickType isClickType;
        //按钮点击样式
        public ButtionStylt()
        {
        }
        /// <summary>
        /// Assigns all four states exactly as given, in the order pressed, hover, normal, prohibit.
        /// </summary>
        public ButtionStylt(
          //构造函数
          IcoStylt dowFile,//按下状态
          IcoStylt fireFile,
          IcoStylt norFile,//正常状态
          IcoStylt ProhibitFile,
          ClickType isClickType, string toolText)
        {
            this.dowFile = dowFile;
            this.fireFile = fireFile;
            this.norFile = norFile;
            this.ProhibitFile = ProhibitFile;
            this.isClickType = isClickType;
            this.toolText = toolText;
        }
        public ButtionStylt(//构造函数
          Bitmap img,//正常状态图片
          Bitmap fireFile,
          Bitmap dowImg,
          //按下图片
          ClickType isClickType, string toolText)//点击样式 //工具条

        {
            // Wraps each bitmap in an IcoStylt with false as the second argument, and builds
            // ProhibitFile from an empty string, since this overload takes no prohibit image.
            dowFile = new IcoStylt(dowImg, false);
            this.fireFile = new IcoStylt(fireFile, false);
            norFile = new IcoStylt(img, false);
            ProhibitFile = new IcoStylt("");
            this.isClickType = isClickType;
            this.toolText = toolText;
        }
        /// <summary>
        /// Takes the states in the order normal, hover, pressed, the reverse of the first overload,
        /// so callers must match this order.
        /// </summary>
        public ButtionStylt(IcoStylt norFile, IcoStylt fireFile, IcoStylt dowFile, ClickType isClickType, string toolText)
        {
            this.dowFile = dowFile;
            this.fireFile = fireFile;
            this.norFile = norFile;
            ProhibitFile = new IcoStylt("");
            this.isClickType = isClickType;
            this.toolText = toolText;
        }
        //无图片时的颜色：正常、鼠标经过、按下
        public ARGB ImgColor, ImgOverColor, ImgDownColor;
        //图片
        public Bitmap ImgNor//获取按钮正常状态的图片
        {
            // Reads norFile directly, so after the parameterless constructor the fields must be
            // assigned before this is used.
            get
            {
                return norFile.Img as Bitmap;
            }
        }
        public Bitmap ImgDow//按下状态
        {
            get
            {
                return dowFile.Img as Bitmap;
            }
        }
        public Bitmap ImgFire//鼠标投过去状态
        {
            get
            {
                return fireFile.Img as Bitmap;
            }
        }
        public Bitmap ImgProhibit
        {
            get
            {
                return ProhibitFile.Img;
            }
        }
        public Bitmap ClickImg
        {
            get
            {
                // Checks the flags in a fixed order: normal, then hover, then pressed. If fireFile
                // and dowFile are both flagged, the hover image wins; if none is flagged, the
                // normal image is returned.
                if (norFile.isClick)
                {
                    return norFile.Img as Bitmap;
                }
                if (fireFile.isClick)
                {
                    return fireFile.Img as Bitmap;
                }
                if (dowFile.isClick)
                {
                    return (dowFile.Img as Bitmap);
                }
                return norFile.Img;
            }
        }
    }
}
