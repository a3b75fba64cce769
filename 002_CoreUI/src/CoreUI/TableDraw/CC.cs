/*
 * Holds the shared colours and fonts for table drawing as public static fields, created once when
 * the class is first used. No field is readonly, so assigning a new value changes what every later
 * reader of that field gets.
 */
namespace CoreUI.TableDraw
{
    public class CC
    {
        /// <summary>
        /// butBack, butHight and butDow step from 50 to 100 to 128 on each of the three given
        /// channels.
        /// </summary>
        public static ARGB butBack = new ARGB(50, 50, 50);
        public static ARGB butHight = new ARGB(100, 100, 100);
        public static ARGB butDow = new ARGB(128, 128, 128);
        public static ARGB back = new ARGB(0, 0, 0);

        public static ARGB Back2 = new ARGB(50, 50, 50);
        public static ARGB Back3 = new ARGB(100, 100, 100);

        public static ARGB Text1 = new ARGB(255, 255, 255);
         
        public static ARGB Text2 = new ARGB(200, 200, 200);
        public static ARGB Text3 = new ARGB(150, 150, 150);


        public static ARGB CPin = new ARGB(150, 150, 150);
        /// <summary>
        /// CUp2 and Cdow2 pass the same three values as CUp1 and Cdow1, plus a leading 128, to the
        /// four-argument ARGB constructor.
        /// </summary>
        public static ARGB CUp1 = new ARGB(0, 255, 0);
        public static ARGB CUp2 = new ARGB(128, 0, 255, 0);
        public static ARGB CWarning = new ARGB(255, 255, 0);
        public static ARGB Cdow1 = new ARGB(255, 0, 0);
        public static ARGB Cdow2 = new ARGB(128, 255, 0, 0);

        public static PELVILIAFont font0 = new PELVILIAFont("微软雅黑", 9);
        public static PELVILIAFont font1 = new PELVILIAFont("微软雅黑", 10);
        /// <summary>
        /// The third argument is the only difference from font1. fon1C has the same arguments as
        /// fonTitl1C, and fon2C the same as fonTitl2C.
        /// </summary>
        public static PELVILIAFont fon1C = new PELVILIAFont("微软雅黑", 10,1);

        public static PELVILIAFont font2 = new PELVILIAFont("微软雅黑", 12);
        public static PELVILIAFont fon2C = new PELVILIAFont("微软雅黑", 12,1);

        public static PELVILIAFont fonTitl0 = new PELVILIAFont("微软雅黑", 9, 0);
        public static PELVILIAFont fonTitl1 = new PELVILIAFont("微软雅黑", 10,0);
        public static PELVILIAFont fonTitl1C = new PELVILIAFont("微软雅黑", 10,1);

        public static PELVILIAFont fonTitl2 = new PELVILIAFont("微软雅黑", 12, 0);
        public static PELVILIAFont fonTitl2C = new PELVILIAFont("微软雅黑", 12, 1);
    public static PELVILIAFont fonTitl3 = new PELVILIAFont("微软雅黑", 18, 0)  ;
    public static PELVILIAFont fonTitl3C = new PELVILIAFont("微软雅黑", 18, 1);
    }
 
}
