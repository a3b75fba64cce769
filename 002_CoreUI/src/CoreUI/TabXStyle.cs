/*
 * Groups everything a tab is painted with: the normal and selected backgrounds, the fire, loading
 * and default icons, the close button's colors, and the text color and font. The parameterless
 * constructor builds a full default set. The other constructor takes all eight parts from the
 * caller.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CoreUI
{
    //拥有独立风格样式的Tab，
    [Serializable]
    public class TabXStyle
    {
        /// <summary>
        /// Field initialisers run before this body, so FontColor and FontPELVILIA set here replace the
        /// values given at their declarations.
        /// </summary>
        public TabXStyle()
        {
            TabStyle = new HighPanelStyle();

            TabStyleSel = new HighPanelStyle();

            //TabFireStyle
            TabFireStyle = new IcoStylt();
            // The fire icon takes its image from the tbFire resource, with ImgStart (6, 0) and
            // ImgEnd (122, 26).
            TabFireStyle.ImgStart = new Point(6, 0);
            TabFireStyle.ImgEnd = new Point(122, 26);
            TabFireStyle._Img = Properties.Resources.tbFire;

            //TabClose
            TabClose = new ButtionStylt();
            // The close button gets three opaque reds, one each for the normal, over and down
            // states.
            TabClose.ImgColor = new ARGB((Byte)255, (Byte)215, (Byte)29, (Byte)29);
            TabClose.ImgOverColor = new ARGB((Byte)255, (Byte)251, (Byte)117, (Byte)117);
            TabClose.ImgDownColor = new ARGB((Byte)255, (Byte)191, (Byte)0, (Byte)0);

            TabLoad = new IcoStylt();
            TabDef = new IcoStylt();

            // Only the selected background gets new top and bottom colors. TabStyle keeps whatever
            // HighPanelStyle sets by default.
            TabStyleSel.TopColor = new ARGB((Byte)255, (Byte)229, (Byte)244, (Byte)255);
            TabStyleSel.BottomColor = new ARGB((Byte)255, (Byte)8, (Byte)50, (Byte)180);

            FontColor = new ARGB(255, 207, 207, 207);

            FontPELVILIA = new PELVILIAFont();
            FontPELVILIA.style = PELVILIAFontStyle.Standard;
        }
        /// <summary>
        /// Each argument is stored as given, with no null checks, so a null part stays null here.
        /// </summary>
        public TabXStyle(HighPanelStyle TabStyle, HighPanelStyle TabStyleSel, IcoStylt TabFireStyle, ButtionStylt TabClose,
                         IcoStylt TabLoad, IcoStylt TabDef, ARGB FontColor, PELVILIAFont FontPELVILIA)
        {
            this.TabStyle = TabStyle;
            this.TabStyleSel = TabStyleSel;
            this.TabFireStyle = TabFireStyle;
            this.TabClose = TabClose;
            this.TabLoad = TabLoad;
            this.TabDef = TabDef;
            this.FontColor = FontColor;
            this.FontPELVILIA = FontPELVILIA;
        }
        /*文字外观参数设定*/
        public HighPanelStyle TabStyle;		//正常背景
        public HighPanelStyle TabStyleSel;	//选定Tab的背景
        public IcoStylt TabFireStyle;		//正常状态下右侧火焰图标
        public ButtionStylt TabClose;	  	//关闭图标
        public IcoStylt TabLoad;			//加载中的图标
        public IcoStylt TabDef;				//正常状态下的图标

        public ARGB FontColor = new ARGB(255, 69, 69, 69);  //正常文字
        public PELVILIAFont FontPELVILIA = new PELVILIAFont();				//正常文字XYZ字体
    }
}
