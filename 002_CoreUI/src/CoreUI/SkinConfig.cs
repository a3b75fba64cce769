/*
 * Holds the complete look of a window as public serializable fields: frame, title bar, window
 * buttons, toolbar buttons, tab strip and status bar. FormDefConf produces the built-in default
 * set. It first fixes SkinsPath under the program's run path, then builds every image-based style
 * by appending a file name to that path, so each image reference points inside the Default skin
 * folder. The constructor does nothing, so a SkinConfig is usable only after its fields are filled
 * by FormDefConf, by the caller or by deserialization.
 */
using System;
using System.Drawing;
using CoreSYS;

namespace CoreUI
{
	/// <summary>
	/// Binary serialization of this class also walks every field below, so each style type stored
	/// here has to be serializable as well, or serializing a SkinConfig fails.
	/// </summary>
	[Serializable]
    public class SkinConfig
    {
        #region 工具条属性
        public string SkinName;                 //皮肤名称
        public string SkinsPath;                //皮肤资源目录

        public FormStylt FormStylt;             //窗体样式
        public TileStylt TileStylt;             //标题样式

        public ButtionStylt ButtionMin;         //最小化按钮
        public ButtionStylt ButtionMax;         //最大化按钮
        public ButtionStylt ButtionMaxReset;    //窗口化按钮
        public ButtionStylt ButtionClose;       //关闭按钮
        public ButtionStylt ButtionCloseLabel;  //分屏页关闭按钮

        public HighPanelStyle ToolStylt;        //工具条样式

        public ButtionStylt ButtionTabAdd;      //新建分页按钮
        public ButtionStylt ButtionBack;        //上一页按钮
        public ButtionStylt ButtionAdvance;      //下一页按钮
        public ButtionStylt ButtionRefresh;      //刷新按钮
        public ButtionStylt ButtionStop;        //停止按钮
          public ButtionStylt ButtionHome;        //主页按钮
        public ButtionStylt ButtionConfig;      //设置按钮

        public TabXStyle TabXStyle;             //标签栏样式
        public TabMenu.TabConf tabConf;        //标签栏配置

        public StatusStyle statusStyle;         //状态栏样式
        #endregion
        #region 构造，默认，属性赋值
        /// <summary>
        /// Nothing is set here: SkinName and SkinsPath stay null and every style field keeps its
        /// default value until FormDefConf or the caller assigns it.
        /// </summary>
        public SkinConfig()
		{ }
        /// <summary>
        /// 表单的默认配置
        /// </summary>
        public static SkinConfig FormDefConf()
        {

            SkinConfig s = new SkinConfig();
            s.SkinName = "Default";
            // SkinsPath must be set before any style below, because each image path is built by
            // appending a file name to it at that moment. Assigning a new SkinsPath later leaves
            // the paths already handed to these styles unchanged. For example, a RunPath of C:\App
            // gives C:\App\Skins\Default\ and the close icon C:\App\Skins\Default\WinClose.png.
            s.SkinsPath = OSEnvironment.RunPath + @"\Skins\Default\";
            //窗体样式
            s.FormStylt = new FormStylt(Back: new BackStylt(new ARGB(246, 246, 247)),
                                        color: new ARGB(73, 73, 73),
                                        GripColor: new ARGB(97, 136, 210),
                                        LineColor: new ARGB(59, 101, 181),
                                        shadowColor: new ARGB(46, 79, 140));
            //标题栏样式
            BackStylt titleBack = new BackStylt(new ARGB(82, 129, 210), s.SkinsPath + "Tile.gif", ImgStylt.Tile);
            FontStylt titleFont = new FontStylt(new ARGB(0, 0, 0), new ARGB(100, 100, 100, 100), new PELVILIAFont("微软雅黑", 10, FontStyle.Regular));
            s.TileStylt = new TileStylt(36, 20, titleBack, 4, 5, titleFont);
            //窗口按钮
            s.ButtionMin = new ButtionStylt(new IcoStylt(s.SkinsPath + "WinMin.png"), new IcoStylt(s.SkinsPath + "WinMinH.png"), new IcoStylt(s.SkinsPath + "WinMinP.png"), ClickType.BoxC, "最小化");
            s.ButtionMax = new ButtionStylt(new IcoStylt(s.SkinsPath + "WinMax.png"), new IcoStylt(s.SkinsPath + "WinMaxH.png"), new IcoStylt(s.SkinsPath + "WinMaxP.png"), ClickType.BoxC, "最大化");
            s.ButtionMaxReset = new ButtionStylt(new IcoStylt(s.SkinsPath + "WinMaxReset.png"), new IcoStylt(s.SkinsPath + "WinMaxResetH.png"), new IcoStylt(s.SkinsPath + "WinMaxResetP.png"), ClickType.BoxC, "还原");
            s.ButtionClose = new ButtionStylt(new IcoStylt(s.SkinsPath + "WinClose.png"), new IcoStylt(s.SkinsPath + "WinCloseH.png"), new IcoStylt(s.SkinsPath + "WinCloseP.png"), ClickType.BoxC, "关闭");
            s.ButtionCloseLabel = new ButtionStylt(new IcoStylt(s.SkinsPath + "Sclose.png"), new IcoStylt(s.SkinsPath + "SCloseH.png"), new IcoStylt(s.SkinsPath + "SCloseP.png"), ClickType.BoxC, "关闭当前页");

            //工具条样式
            s.ToolStylt = new HighPanelStyle(s.SkinsPath + "homeIco.png", s.SkinsPath + "ToolbarLine.gif", s.SkinsPath + "secondLink.gif", ImgStylt.Tile);
            //分页功能按钮
            s.ButtionTabAdd = new ButtionStylt(new IcoStylt(s.SkinsPath + "TabAdd.png"), new IcoStylt(s.SkinsPath + "TabAddP.png"), new IcoStylt(s.SkinsPath + "TabAddH.png"), ClickType.PixeYes, "新建标签页(Ctrl+T)");
            // Back and Advance use the four-icon constructor: the base image is passed twice,
            // followed by the h and x variants.
            s.ButtionBack = new ButtionStylt(new IcoStylt(s.SkinsPath + "return.png"), new IcoStylt(s.SkinsPath + "return.png"), new IcoStylt(s.SkinsPath + "returnh.png"), new IcoStylt(s.SkinsPath + "returnx.png"), ClickType.BoxC, "后退(ALT +Left)");
            s.ButtionAdvance = new ButtionStylt(new IcoStylt(s.SkinsPath + "advance.png"), new IcoStylt(s.SkinsPath + "advance.png"), new IcoStylt(s.SkinsPath + "advanceh.png"), new IcoStylt(s.SkinsPath + "advancex.png"), ClickType.BoxC, "前进(ALT +Right)");
            // Refresh, Stop, Home and Config use the three-icon form with the base image repeated,
            // so only the third icon differs from the first.
            s.ButtionRefresh = new ButtionStylt(new IcoStylt(s.SkinsPath + "refresh.png"), new IcoStylt(s.SkinsPath + "refresh.png"), new IcoStylt(s.SkinsPath + "refreshh.png"), ClickType.BoxC, "重新加载当前页(F5)");
            s.ButtionStop = new ButtionStylt(new IcoStylt(s.SkinsPath + "stop.png"), new IcoStylt(s.SkinsPath + "stop.png"), new IcoStylt(s.SkinsPath + "stoph.png"), ClickType.BoxC, "停止加载当前页(F5)");
            s.ButtionHome = new ButtionStylt(new IcoStylt(s.SkinsPath + "home.png"), new IcoStylt(s.SkinsPath + "home.png"), new IcoStylt(s.SkinsPath + "homeh.png"), ClickType.BoxC, "主页");
            s.ButtionConfig = new ButtionStylt(new IcoStylt(s.SkinsPath + "config.png"), new IcoStylt(s.SkinsPath + "config.png"), new IcoStylt(s.SkinsPath + "configh.png"), ClickType.BoxC, "设置功能");
            //分页标签样式
            s.TabXStyle = new TabXStyle(new HighPanelStyle(s.SkinsPath + "label.gif", s.SkinsPath + "labelh.gif", s.SkinsPath + "labelx.gif", ImgStylt.Tile),
                                        new HighPanelStyle(s.SkinsPath + "ActLabel.gif", s.SkinsPath + "ActLabelh.gif", s.SkinsPath + "ActLabelx.gif", ImgStylt.Tile),
                                        new IcoStylt(s.SkinsPath + "BoxAdd.png"),
                                        new ButtionStylt(new IcoStylt(s.SkinsPath + "close.png"), new IcoStylt(s.SkinsPath + "closeh.png", true), new IcoStylt(s.SkinsPath + "closex.png"), ClickType.PixeYes, "关闭本标签"),
                                        new IcoStylt(s.SkinsPath + "Bexline.png"),
                                        new IcoStylt(s.SkinsPath + "downList.png"),
                                        new ARGB(0, 0, 0),
                                        new PELVILIAFont("微软雅黑", 10));
            //标签配置样式
            s.tabConf = new TabMenu.TabConf(205, -12, -4);
            //底部状态栏样式
            s.statusStyle = new StatusStyle(0.7, new PELVILIAFont("微软雅黑", 9), new ARGB(188, 188, 188), new ARGB(0, 0, 0));
            // Each call builds a new SkinConfig with newly constructed styles, so a caller can
            // change the result without touching another caller's copy.
            return s;
        }
        #endregion
    }
}
