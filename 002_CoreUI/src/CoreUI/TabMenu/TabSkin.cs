/*
 * Builds the default look of the tab strip: normal and selected tab panels, window and close
 * icons, the add-tab button, a background colour and the layout numbers kept in TabConf. Outside
 * the designer the images come from files in a TablePageSkin\TabIco folder under the run
 * directory. In the designer they come from embedded resources instead. All the work happens in
 * the constructor, and callers then read the public fields.
 */
using System;
using CoreSYS;


namespace CoreUI.TabMenu {
    public class TabSkin
    {
        /// <summary>
        /// Holds the normal and selected panels, the icons, the text colour and the font, built in
        /// one of two ways in the constructor.
        /// </summary>
        public TabXStyle TabXStyle;
        public TabConf tabConf;
        public ARGB TabColorBack;
        public ButtionStylt ButtionTabAdd;

        public TabSkin()
        {
            // The trailing backslash lets each TabIco\ file name be appended directly, and the
            // path uses Windows separators only.
            String DefSkinDir = OSEnvironment.RunPath_Dir() + "\\TablePageSkin\\";
            // IsInDesignMode picks the image source. Both branches pass arguments in the same
            // order: normal panel, selected panel, open icon, close button with three icons (the
            // second flagged true), reduce icon, max icon, black, and the font.
            if (!OSEnvironment.IsInDesignMode())this.TabXStyle = new TabXStyle(new HighPanelStyle(DefSkinDir + "TabIco\\TabBack.png", DefSkinDir + "TabIco\\lab_light.png", DefSkinDir + "TabIco\\lab_dark.png", ImgStylt.Tile),
                                                                               new HighPanelStyle(DefSkinDir + "TabIco\\Select_TabBack.png", DefSkinDir + "TabIco\\Select_lab_light.png", DefSkinDir + "TabIco\\Select_lab_dark.png", ImgStylt.Tile), 
                                                                               new IcoStylt(DefSkinDir + "TabIco\\OpenWM.png"),
                                                                                new ButtionStylt(new IcoStylt(DefSkinDir + "TabIco\\CloseTxt.png"),
                                                                                                  new IcoStylt(DefSkinDir + "TabIco\\Close.png", true),
                                                                                                  new IcoStylt(DefSkinDir + "TabIco\\CloseUp.png"),
                                                                                                ClickType.PixeYes,"KKJing"),
                                                                                new IcoStylt(DefSkinDir + "TabIco\\ReduceWM.png"),
                                                                                new IcoStylt(DefSkinDir + "TabIco\\MaxWM.png"),
                                                                                new ARGB(0, 0, 0), new PELVILIAFont("KKJing", 10));
            else this.TabXStyle = new TabXStyle(new HighPanelStyle(Properties.Resources._TabBack(), Properties.Resources._lab_light(), Properties.Resources._lab_dark(), ImgStylt.Tile),
                                                                               new HighPanelStyle(Properties.Resources._Select_TabBack(), Properties.Resources._Select_lab_light(), Properties.Resources._Select_lab_dark(), ImgStylt.Tile),
                                                                               new IcoStylt(Properties.Resources._OpenWM(), false),
                                                                                new ButtionStylt(new IcoStylt(Properties.Resources._CloseTxt(), false),
                                                                                                  new IcoStylt(Properties.Resources._Close(), true),
                                                                                                  new IcoStylt(Properties.Resources._CloseUp(), false),
                                                                                                ClickType.PixeYes, "KKJing"),
                                                                                new IcoStylt(Properties.Resources._ReduceWM(), false),
                                                                                new IcoStylt(Properties.Resources._MaxWM(), false),
                                                                                new ARGB(0, 0, 0),new PELVILIAFont("KKJing", 10));
            // Default width 205, py offset -12 and add-button offset -4, set the same way whether
            // or not the designer is running.
            tabConf = new TabConf(205,-12,-4);
            // The first icon always comes from resources, while the second and third take the same
            // AddTable1.png path whether or not the designer is running.
            ButtionTabAdd = new ButtionStylt(new IcoStylt(Properties.Resources._AddTable()),
                                              new IcoStylt(DefSkinDir + "TabIco\\AddTable1.png"),
                                               new IcoStylt(DefSkinDir + "TabIco\\AddTable1.png"), ClickType.PixeYes, "AddTable");
            // Red 82, green 129, blue 210, in the same three-argument ARGB form used for black
            // above.
            TabColorBack = new ARGB(82, 129, 210);
        }
    }


    /// <summary>
    /// Marked serializable so that the three layout integers can be stored and restored together.
    /// </summary>
    [Serializable()]
    public class TabConf
    {
        public int defWidth = 0;//默认Table宽度
        public int py = 0;//UI偏移
        public int AddButPy = 0;//UI偏移
        public TabConf() { }

        public TabConf(int defWidth, int py, int AddButPy)
        {
            this.defWidth = defWidth;
            this.py = py;
            this.AddButPy = AddButPy;
        }
    }

}
